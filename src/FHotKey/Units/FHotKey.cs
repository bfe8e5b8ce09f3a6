/*
 * Takes a snapshot of the main form's screen area, keeping only the windows whose top-left corner
 * lies inside it, and sends the image to the clipboard or to a PNG file. COPIEECRAN drives the
 * flow: it sets the search rectangle from the form and calls RECHERCHEFENETRES, whose EnumWindows
 * callback LITFENETRES gathers window rectangles and widens the capture bounds. It then copies
 * that screen area with COPIEPARTIEECRAN and paints everything outside the gathered windows white
 * with BLANCHIREZONES. The result is handed to COPIEVERSCLIPBOARD or COPIEVERSFICHIER through the
 * shared static VGF_Bitmap. Two global hotkeys are registered with global atoms as their ids.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Microsoft.WindowsCE.Forms;
using Borland.Delphi;
using Borland.Delphi.Units;

using FHotKey.Units;

namespace FHotKey.Units
{
     public sealed class FHotKey
     {
          /// <summary>
          /// Atom returned by GlobalAddAtom, also used as the id of the clipboard hotkey; zero
          /// means no hotkey is currently registered under it.
          /// </summary>
          internal static IntPtr VGF_atomCopyEcranClipBoard;
          /// <summary>
          /// Same role as the clipboard atom, for the save-to-file hotkey; zero means not
          /// registered.
          /// </summary>
          internal static IntPtr VGF_atomCopyEcranFichier;
          /// <summary>
          /// STA thread started for each clipboard copy; the reference is replaced on each capture
          /// and the thread is never joined.
          /// </summary>
          internal static Thread VGF_ThreadClipboard;
          /// <summary>
          /// Folder name under the current working directory where snapshots are saved; an empty
          /// value disables saving to file.
          /// </summary>
          internal static string VGF_PathSnapShots;
          /// <summary>
          /// Subfolder under the snapshot folder; an empty value also disables saving to file.
          /// </summary>
          internal static String VGF_NomConfig;
          internal static string VGF_DernSnapShot;

          internal static MessageWin VGF_messageWin;
          internal static FormInvisible VGF_forminvisible;

          /// <summary>
          /// Form whose on-screen bounds define the capture area; it is set once by ACTIVEHOTKEY.
          /// </summary>
          internal static System.Windows.Forms.Form VGF_FormPrincipale;
          /// <summary>
          /// Search rectangle in screen coordinates: a window is kept only if its top-left corner
          /// falls inside it, bounds included.
          /// </summary>
          internal static TRect VGF_RectRech;
          /// <summary>
          /// Capture rectangle: it starts as a copy of the search rectangle, and LITFENETRES only
          /// ever grows its Right and Bottom edges.
          /// </summary>
          internal static TRect VGF_RectRechResu;
          /// <summary>
          /// Bitmap passed from the capture step to the clipboard or file step; both of those free
          /// it once they have used it.
          /// </summary>
          internal static System.Drawing.Bitmap VGF_Bitmap;
          /// <summary>
          /// Screen rectangles of the windows found by the last enumeration; BLANCHIREZONES reads
          /// them and then resets the array to empty.
          /// </summary>
          internal static System.Drawing.Rectangle[] VGF_TabfenRech;

          //#############################################################################################################################


          [DllImport("User32.Dll", EntryPoint = "RegisterHotKey", CharSet = CharSet.Auto)]
          internal static extern bool RegisterHotKey(IntPtr hwnd, int id, int Modifiers, int key);

          [DllImport("User32.Dll", EntryPoint = "UnregisterHotKey", CharSet = CharSet.Auto)]
          internal static extern bool UnregisterHotKey(IntPtr hwnd, int id);

          [DllImport("kernel32.dll", EntryPoint = "GlobalAddAtom", CharSet = CharSet.Auto)]
          internal static extern IntPtr GlobalAddAtom(string lpString);

          [DllImport("kernel32.dll", EntryPoint = "GlobalDeleteAtom", CharSet = CharSet.Auto)]
          internal static extern IntPtr GlobalDeleteAtom(IntPtr nAtom);

          [DllImport("User32.Dll", EntryPoint = "GetWindowRect", CharSet = CharSet.Auto)]
          internal static extern bool GetWindowRect(IntPtr hwndFen, ref TRect lpRect);

          /// <summary>
          /// The callback is called once per top-level window and enumeration stops as soon as it
          /// returns false.
          /// </summary>
          [DllImport("User32.Dll", EntryPoint = "EnumWindows", CharSet = CharSet.Auto)]
          internal static extern bool EnumWindows(TCallbackProc lpEnumFunc, int lParam);

          [DllImport("User32.Dll", EntryPoint = "GetDC", CharSet = CharSet.Auto)]
          internal static extern IntPtr GetDC(IntPtr hWndfen);

          [DllImport("Gdi32.dll", EntryPoint = "CreateCompatibleDC", CharSet = CharSet.Auto)]
          internal static extern IntPtr CreateCompatibleDC(IntPtr hDC);

          [DllImport("Gdi32.dll", EntryPoint = "DeleteDC", CharSet = CharSet.Auto)]
          internal static extern bool DeleteDC(IntPtr hDC);

          [DllImport("Gdi32.dll", EntryPoint = "CreateCompatibleBitmap", CharSet = CharSet.Auto)]
          internal static extern IntPtr CreateCompatibleBitmap(IntPtr hDC, int nWidth, int nHeight);

          [DllImport("Gdi32.dll", EntryPoint = "SelectObject", CharSet = CharSet.Auto)]
          internal static extern IntPtr SelectObject(IntPtr hDC, IntPtr hgObj);

          [DllImport("Gdi32.dll", EntryPoint = "DeleteObject", CharSet = CharSet.Auto)]
          internal static extern bool DeleteObject(IntPtr hObject);

          [DllImport("Gdi32.dll", EntryPoint = "BitBlt", CharSet = CharSet.Auto)]
          internal static extern bool BitBlt(IntPtr hdc, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

          [DllImport("User32.Dll", EntryPoint = "IsWindowVisible", CharSet = CharSet.Auto)]
          internal static extern bool IsWindowVisible(IntPtr hwndFen);

          [DllImport("User32.Dll", EntryPoint = "GetActiveWindow", CharSet = CharSet.Auto)]
          internal static extern IntPtr GetActiveWindow();



          //#############################################################################################################################

          static FHotKey()
          {
               // Puts the atoms at zero and the path strings at empty before any other static
               // member is used.
               INITIALISEVARIABLES();
          }

          //#############################################################################################################################

          internal static bool LITFENETRES(IntPtr Hwnd, int lParam)
          {
               // EnumWindows callback: returning true lets the enumeration continue, and false
               // stops it.
               bool Result;

               bool Vrai;
               TRect RectFen = new TRect();

               Vrai = true;
               // A zero handle ends the enumeration.
               if (Hwnd == IntPtr.Zero)
               {
                    Result = false;
               }
               else
               {
                    // Hidden windows, and windows whose rectangle cannot be read, are skipped but
                    // the enumeration still goes on.
                    if (IsWindowVisible(Hwnd) == Vrai &&
                         GetWindowRect(Hwnd, ref RectFen) == Vrai)
                         if (RectFen.Left >= VGF_RectRech.Left && RectFen.Left <= VGF_RectRech.Right &&
                             RectFen.Top >= VGF_RectRech.Top && RectFen.Top <= VGF_RectRech.Bottom)
                         {
                              // Only the right and bottom edges are extended, because accepted
                              // windows start inside the search rectangle. Example: search 100,100
                              // to 500,400 with a window at 450,350 to 700,600 makes the capture
                              // rectangle 100,100 to 700,600.
                              if (RectFen.Right > VGF_RectRechResu.Right)
                              {
                                   VGF_RectRechResu.Right = RectFen.Right;
                              }
                              if (RectFen.Bottom > VGF_RectRechResu.Bottom)
                              {
                                   VGF_RectRechResu.Bottom = RectFen.Bottom;
                              }
                              // The array grows by one slot per accepted window, so a long
                              // enumeration reallocates it once per match.
                              Array.Resize(ref VGF_TabfenRech, (VGF_TabfenRech == null ? 0 : VGF_TabfenRech.Length) + 1);
                              // The Win32 left/top/right/bottom rectangle is turned into a
                              // System.Drawing rectangle that keeps absolute screen coordinates.
                              VGF_TabfenRech[VGF_TabfenRech.Length - 1] = Rectangle.FromLTRB(RectFen.Left, RectFen.Top, RectFen.Right, RectFen.Bottom);
                         }
                    Result = true;
               }

               return Result;
          }

          //#############################################################################################################################

          internal static int RECHERCHEFENETRES()
          {
               int Result;

               int Param;

               Param = 0;

               // The previous result is cleared so that the count covers this enumeration only;
               // LITFENETRES also widens VGF_RectRechResu as a side effect.
               VGF_TabfenRech = new System.Drawing.Rectangle[0];
               // The lParam value of zero is not read by LITFENETRES.
               EnumWindows(new TCallbackProc(LITFENETRES), Param);
               // The count is the number of visible windows whose top-left corner lies in the
               // search rectangle; COPIEECRAN skips the capture when it is zero.
               Result = VGF_TabfenRech == null ? 0 : VGF_TabfenRech.Length;

               return Result;
          }

          //#############################################################################################################################

          internal static System.Drawing.Bitmap COPIEPARTIEECRAN(TRect RectCopie)
          {
               System.Drawing.Bitmap Result;

               IntPtr DCEcran, DCMemoire, HBitmap;
               IntPtr AncienObjet;

               System.Drawing.Rectangle RectDepuisDC = new System.Drawing.Rectangle();

               System.Drawing.Bitmap FUNCTIONRESULTTEMP1;
               try
               {
                    // The left/top/right/bottom rectangle becomes position plus size. Example:
                    // 100,100 to 700,600 gives a 600 by 500 copy taken from 100,100.
                    RectDepuisDC.X = RectCopie.Left;
                    RectDepuisDC.Y = RectCopie.Top;
                    RectDepuisDC.Height = RectCopie.Bottom - RectCopie.Top;
                    RectDepuisDC.Width = RectCopie.Right - RectCopie.Left;

                    // A zero window handle gives the device context of the whole screen, so the
                    // offsets below are screen coordinates.
                    DCEcran = GetDC(IntPtr.Zero);
                    DCMemoire = CreateCompatibleDC(DCEcran);
                    HBitmap = CreateCompatibleBitmap(DCEcran, RectDepuisDC.Width, RectDepuisDC.Height);
                    // The bitmap must be selected into the memory DC for BitBlt to draw into it;
                    // the previous object is kept so it can be put back.
                    AncienObjet = SelectObject(DCMemoire, HBitmap);
                    BitBlt(DCMemoire, 0, 0, RectDepuisDC.Width, RectDepuisDC.Height, DCEcran, RectDepuisDC.X, RectDepuisDC.Y, 13369376 /* SRCCOPY */);
                    // The original object is restored so the bitmap is no longer selected when the
                    // DC is deleted and the bitmap is converted.
                    SelectObject(DCMemoire, AncienObjet);
                    DeleteDC(DCMemoire);
                    DeleteDC(DCEcran);

                    // FromHbitmap builds a separate managed bitmap, which is why the GDI bitmap
                    // can be deleted right after.
                    Result = Image.FromHbitmap(HBitmap);
                    DeleteObject(HBitmap);
                    GC.Collect();
                    FUNCTIONRESULTTEMP1 = Result;
               }
               catch (Exception)
               {
                    // Any exception during the capture yields null, and COPIEECRAN then stops
                    // without copying anything.
                    Result = null;
                    FUNCTIONRESULTTEMP1 = Result;
               }
               return FUNCTIONRESULTTEMP1;

          }

          //#############################################################################################################################

          internal static void COPIEVERSCLIPBOARD()
          {
               // Runs on the STA thread started by COPIEECRAN, because the Windows Forms clipboard
               // needs a single-threaded apartment.
               if (VGF_Bitmap != null)
               {
                    try
                    {
                         System.Windows.Forms.DataObject Data = new System.Windows.Forms.DataObject();
                         Data.SetData(System.Windows.Forms.DataFormats.Bitmap, (System.Drawing.Bitmap)VGF_Bitmap);
                         // Passing true asks for the data to stay on the clipboard after this
                         // process exits.
                         System.Windows.Forms.Clipboard.SetDataObject(Data, true);
                         TObjectHelper.Free(VGF_Bitmap);
                    }
                    catch (Exception)
                    {
                    }
                    try
                    {
                         TObjectHelper.Free(VGF_Bitmap);
                    }
                    catch (Exception)
                    {
                    }
               }
          }

          //#############################################################################################################################

          internal static System.Drawing.Bitmap BLANCHIREZONES(System.Drawing.Bitmap unBitmap, TRect RectRechResu)
          {
               // Returns a bitmap of the same size as the input, showing only the collected
               // windows on a white background. The input bitmap is freed.
               System.Drawing.Bitmap Result;

               int Indice;
               int Borne;
               System.Drawing.Region RegionZonesFermees;
               int DecalageX_V1, DecalageY_V1;
               System.Drawing.Rectangle RelatifPetiteFenetre = new System.Drawing.Rectangle();

               System.Drawing.Rectangle RectBitmap = new System.Drawing.Rectangle();
               int DecalageX, DecalageY;
               System.Drawing.Bitmap Resultat;
               System.Drawing.Graphics context;

               if (unBitmap != null)
               {
                    // Bitmap coordinates start at 0,0, whereas the window rectangles are in screen
                    // coordinates.
                    RectBitmap = System.Drawing.Rectangle.FromLTRB(0, 0, unBitmap.Width, unBitmap.Height);
                    // The capture origin is subtracted from each window position below, to move
                    // that window into bitmap coordinates.
                    DecalageX = RectRechResu.Left;
                    DecalageY = RectRechResu.Top;

                    // The region starts as the whole bitmap, and each window area is removed from
                    // it in the loop.
                    RegionZonesFermees = new System.Drawing.Region(RectBitmap);

                    Resultat = new System.Drawing.Bitmap(RectBitmap.Width, RectBitmap.Height);
                    context = System.Drawing.Graphics.FromImage(Resultat);

                    // White is the color left behind wherever no window is drawn.
                    context.FillRectangle(System.Drawing.Brushes.White, RectBitmap);

                    Indice = 0;
                    {
                         // Borne is the last index, or -1 when the array is null, so an empty list
                         // never enters the loop.
                         Borne = (VGF_TabfenRech == null ? -1 : VGF_TabfenRech.Length - 1);
                         if (Borne >= Indice)
                         {
                              // After the increment, Borne equals the number of windows and serves
                              // as the exclusive end of the loop.
                              Borne++;
                              for (; ; )
                              {
                                   // Example: capture origin 100,100 and a window at 150,120 of
                                   // size 200 by 100 give the relative rectangle 50,20,200,100.
                                   DecalageX_V1 = (VGF_TabfenRech[Indice].X - DecalageX);
                                   DecalageY_V1 = (VGF_TabfenRech[Indice].Y - DecalageY);
                                   RelatifPetiteFenetre = new System.Drawing.Rectangle(DecalageX_V1, DecalageY_V1, VGF_TabfenRech[Indice].Width, VGF_TabfenRech[Indice].Height);

                                   RegionZonesFermees.Exclude(RelatifPetiteFenetre);

                                   Indice++;
                                   if (Indice == Borne)
                                        break;
                              }
                         }
                    }
                    // The complement inside the bitmap bounds is what was removed, that is the
                    // union of all window rectangles within the bitmap.
                    RegionZonesFermees.Complement(RectBitmap);
                    // With this clip, DrawImage paints only the window areas, and the rest keeps
                    // the white fill.
                    context.Clip = RegionZonesFermees;
                    context.DrawImage(unBitmap, RectBitmap, RectBitmap, GraphicsUnit.Pixel);
                    // The window list is emptied so the next capture starts from nothing.
                    VGF_TabfenRech = new System.Drawing.Rectangle[0];
                    RegionZonesFermees.Dispose();
                    TObjectHelper.Free(unBitmap);
                    context.Dispose();
                    Result = Resultat;
               }
               else
               {
                    // A null input gives null back, without touching the window list.
                    Result = unBitmap;
               }
               return Result;
          }

          //#############################################################################################################################

          internal static string RENVDATEHEURE()
          {
               // Builds a timestamp from the local clock in the form
               // year_month_day_hourminutesecond. Each part except the year is padded to two
               // digits.
               string Result;

               string Annee, Mois, Jours, Heures, minutes, secondes;

               System.DateTime Year = new System.DateTime();

               ushort An = 0, MOIS = 0, Jour = 0, Heure = 0, Minute = 0, Seconde = 0;

               Year = System.DateTime.Now;
               An = (ushort)(Year.Year);
               MOIS = (ushort)(Year.Month);
               Jour = (ushort)(Year.Day);
               Heure = (ushort)(Year.Hour);
               Minute = (ushort)(Year.Minute);
               Seconde = (ushort)(Year.Second);

               Annee = Convert.ToString(An);
               Mois = Convert.ToString(MOIS);
               // Pads with a leading zero. Example: month 3, day 7, at 9:05:02 gives "03", "07"
               // and "090502" after the year.
               while (Mois.Length < 2)
               {
                    Mois = "0" + Mois;
               }
               Jours = Convert.ToString(Jour);
               while (Jours.Length < 2)
               {
                    Jours = "0" + Jours;
               }
               Heures = Convert.ToString(Heure);
               while (Heures.Length < 2)
               {
                    Heures = "0" + Heures;
               }
               minutes = Convert.ToString(Minute);
               while (minutes.Length < 2)
               {
                    minutes = "0" + minutes;
               }
               secondes = Convert.ToString(Seconde);
               while (secondes.Length < 2)
               {
                    secondes = "0" + secondes;
               }
               // No separator is placed between hours, minutes and seconds; seconds are the finest
               // unit, so two captures in the same second get the same name.
               Result = Annee + "_" + Mois + "_" + Jours + "_" + Heures + minutes + secondes;

               return Result;
          }

          //#############################################################################################################################

          internal static void COPIEVERSFICHIER()
          {
               string NomFic, Nomdir;
               System.Drawing.Imaging.ImageFormat Format;
               bool Creer_V1;

               // Nothing happens and the bitmap is not freed unless there is a bitmap and both
               // folder names are set.
               if (VGF_Bitmap != null && !string.IsNullOrEmpty(VGF_PathSnapShots) && !string.IsNullOrEmpty(VGF_NomConfig))
               {
                    // The file name is the timestamp followed by a fixed suffix with a PNG
                    // extension.
                    NomFic = RENVDATEHEURE() + "_2000.Png";
                    // The path is relative, so it is resolved against the process's current
                    // working directory.
                    Nomdir = "." + @"\" + VGF_PathSnapShots;
                    Creer_V1 = true;
                    // The two folder levels are created one at a time, and a failure at either
                    // level skips the save.
                    if (Directory.Exists(Nomdir) == false)
                    {
                         try
                         {
                              Directory.CreateDirectory(Nomdir);
                         }
                         catch (Exception)
                         {
                              Creer_V1 = false;
                         }
                    }
                    if (Creer_V1)
                    {
                         // The second level is the configuration name inside the snapshot folder.
                         Nomdir = "." + @"\" + VGF_PathSnapShots + @"\" + VGF_NomConfig;
                         Creer_V1 = true;
                         if (Directory.Exists(Nomdir) == false)
                         {
                              try
                              {
                                   Directory.CreateDirectory(Nomdir);
                              }
                              catch (Exception)
                              {
                                   Creer_V1 = false;
                              }
                         }
                         if (Creer_V1)
                         {
                              try
                              {
                                   Format = System.Drawing.Imaging.ImageFormat.Png;
                                   // Save errors are swallowed, so a failed write leaves no file
                                   // and gives no error.
                                   VGF_Bitmap.Save(Nomdir + @"\" + NomFic, Format);
                              }
                              catch (Exception)
                              {
                              }
                         }
                    }
                    try
                    {
                         // The bitmap is freed whether the save worked or not.
                         TObjectHelper.Free(VGF_Bitmap);
                    }
                    catch (Exception)
                    {
                    }
               }
          }

          //#############################################################################################################################

          internal static void COPIEECRAN(bool Fichier)
          {
               // Entry point for a capture: true saves to a file and false copies to the
               // clipboard.
               int NbFenetres;
               IntPtr FenActive;
               TRect RectActive = new TRect();

               // No capture is made while the main form is missing, minimized or hidden.
               if (VGF_FormPrincipale != null && VGF_FormPrincipale.WindowState != System.Windows.Forms.FormWindowState.Minimized && IsWindowVisible(VGF_FormPrincipale.Handle))
               {
                    // The search rectangle is set to the main form's screen bounds.
                    VGF_RectRech.Left = VGF_FormPrincipale.Left;
                    VGF_RectRech.Top = VGF_FormPrincipale.Top;
                    VGF_RectRech.Bottom = VGF_FormPrincipale.Bottom;
                    VGF_RectRech.Right = VGF_FormPrincipale.Right;
                    // The capture rectangle starts equal to the search rectangle, and LITFENETRES
                    // may then grow it right and down.
                    VGF_RectRechResu = VGF_RectRech;
                    // GetActiveWindow only returns a window owned by the calling thread's message
                    // queue, or zero.
                    FenActive = GetActiveWindow();
                    if (FenActive != IntPtr.Zero)
                         if (GetWindowRect(FenActive, ref RectActive))
                         {
                              // The capture goes on only if the active window's top-left corner
                              // lies within the main form's bounds; otherwise the handle is
                              // cleared.
                              if (RectActive.Left < VGF_RectRech.Left || RectActive.Left > VGF_RectRech.Right || RectActive.Top < VGF_RectRech.Top || RectActive.Top > VGF_RectRech.Bottom)
                                   FenActive = IntPtr.Zero;
                         }
                         else
                         {
                              FenActive = IntPtr.Zero;
                         }
                    if (FenActive != IntPtr.Zero)
                    {
                         // Enumeration must come before the screen copy, because it sets the
                         // capture rectangle and fills the window list that BLANCHIREZONES uses.
                         NbFenetres = RECHERCHEFENETRES();
                         if (NbFenetres > 0)
                         {
                              VGF_Bitmap = COPIEPARTIEECRAN(VGF_RectRechResu);
                              if (VGF_Bitmap != null)
                              {
                                   // The raw screen copy is swapped for the version where
                                   // non-window areas are white; the raw one is freed inside
                                   // BLANCHIREZONES.
                                   VGF_Bitmap = BLANCHIREZONES(VGF_Bitmap, VGF_RectRechResu);
                                   if (!Fichier)
                                   {
                                        try
                                        {
                                             VGF_ThreadClipboard = new Thread(new ThreadStart(COPIEVERSCLIPBOARD));
                                             // The apartment state must be set before Start,
                                             // because the clipboard call needs STA.
                                             VGF_ThreadClipboard.ApartmentState = System.Threading.ApartmentState.STA;
                                             VGF_ThreadClipboard.Start();
                                        }
                                        catch (Exception)
                                        {
                                        }
                                   }
                                   else
                                   {
                                        // Saving to file runs on the calling thread, unlike the
                                        // clipboard copy.
                                        COPIEVERSFICHIER();
                                   }
                              }
                         }
                    }
               }
          }

          //#############################################################################################################################

     internal static void ENREGISTREHOTKEYCOPYECRANCLIPBOARD(IntPtr Hwnd) {
			// A zero handle leaves the hotkey unregistered and the atom unchanged.
			if(Hwnd==IntPtr.Zero)
          {
               return;
          }
			bool hre;
			// The tick count makes the atom name differ between registrations.
			string Message="CopieEcranClipboard_" + Environment.TickCount;
          try
          {
               VGF_atomCopyEcranClipBoard = GlobalAddAtom(Message);
			} catch ( Exception ) {
				Message="";
			}
          // A zero atom means none was created, and the empty message then skips registration.
          if(VGF_atomCopyEcranClipBoard == IntPtr.Zero)
			Message="";
			if(!string.IsNullOrEmpty(Message))
			{
               try
               { 
                    // The atom value is the hotkey id; the modifier value 2 is the Control flag
                    // and 82 is the virtual-key code of R.
                    hre=RegisterHotKey(Hwnd,((int)VGF_atomCopyEcranClipBoard),2,82);
               }catch(Exception)
               {
                    hre=false;
               }
                    // If registration fails, the atom is deleted and reset to zero, so
                    // DETRUITHOTKEYCOPYECRANCLIPBOARD returns early.
                    if(hre==false)
					{
                         try
                         {
                              GlobalDeleteAtom(VGF_atomCopyEcranClipBoard);
                         }catch(Exception)
                         {
                         }
					VGF_atomCopyEcranClipBoard=IntPtr.Zero;
					}
			}

		}

    //#############################################################################################################################

    internal static void DETRUITHOTKEYCOPYECRANCLIPBOARD(IntPtr hwnd) {
			
			// Nothing to undo when the window handle is zero.
			if(hwnd==IntPtr.Zero)
          {
               return;
          }
			// A zero atom means the hotkey was never registered or was already cleared.
			if(VGF_atomCopyEcranClipBoard==IntPtr.Zero)
          {
               return;
          }
          try
          {
               // The hotkey is unregistered with the same window handle and the same id that were
               // used to register it.
               UnregisterHotKey(hwnd,((int)VGF_atomCopyEcranClipBoard));
          }catch(Exception)
			{
                    try
                    {
                         GlobalDeleteAtom(VGF_atomCopyEcranClipBoard);
                    }catch(Exception)
               {
               }

			}

     }

    //#############################################################################################################################

    internal static void ENREGISTREHOTKEYCOPYECRANFICHIER(IntPtr Hwnd) {
			// Same sequence as the clipboard hotkey, with its own atom and key, so the two hotkeys
			// are independent.
			if(Hwnd==IntPtr.Zero)
          {
               return;
          }
			bool hre;
			// The name prefix differs from the clipboard atom, and the tick count keeps names
			// apart between registrations.
			string Message="CopieEcranFichier_" + Environment.TickCount;
          try
          {
               VGF_atomCopyEcranFichier = GlobalAddAtom(Message);
			} catch ( Exception ) {
				Message="";
			}
          // A zero atom means none was created, and the empty message then skips registration.
          if(VGF_atomCopyEcranFichier == IntPtr.Zero)
			Message="";
			if(!string.IsNullOrEmpty(Message))
			{
                    try
                    {
                         // Control modifier (2) with virtual-key code 84, the T key.
                         hre=RegisterHotKey(Hwnd,((int)VGF_atomCopyEcranFichier),2,84);
                    }catch(Exception)
               {
                    hre=false;
               }
                    // If registration fails, the atom is deleted and reset to zero, so the
                    // matching DETRUIT method returns early.
                    if(hre==false)
					{
                    try
                    {
                    GlobalDeleteAtom(VGF_atomCopyEcranFichier);
                    }catch(Exception)
                    {
                    }
					VGF_atomCopyEcranFichier=IntPtr.Zero;
					}
			}
		}

    //#############################################################################################################################

          internal static void DETRUITHOTKEYCOPYECRANFICHIER(IntPtr hwnd) {
			
          // A zero handle or a zero atom means there is nothing to unregister.
          if(hwnd==IntPtr.Zero)
          {
          return;
          }
          if(VGF_atomCopyEcranFichier==IntPtr.Zero)
          {
          return;
          }
          try
          {
          // The hotkey is unregistered with the id taken from the file atom.
          UnregisterHotKey(hwnd,((int)VGF_atomCopyEcranFichier));
          }catch(Exception)
			{
                    try
                    {
                         GlobalDeleteAtom(VGF_atomCopyEcranFichier);
                    }catch(Exception)
               {
               }

			}

     }

    //#############################################################################################################################



    public static void ACTIVEHOTKEY(System.Windows.Forms.Form FormPrincipale)
    {
    
         // Only the first call has any effect, because later calls find the invisible form already
         // created.
         if(VGF_messageWin==null && VGF_forminvisible==null)
         {
         // The form is stored before the invisible form is built, so the main form is already set
         // when FormInvisible's constructor runs.
         VGF_FormPrincipale=FormPrincipale;
              VGF_forminvisible= new FormInvisible( );
         }
    }


    /// <summary>
    /// Sets the two folder levels used by COPIEVERSFICHIER; an empty value for either one disables
    /// saving to file.
    /// </summary>
    public static void ACTIVEHOTKEYREPNOMCONFIG(string PathSnapShots, string NomConfig)
    {
    VGF_PathSnapShots=PathSnapShots;
    VGF_NomConfig=NomConfig;
    
    }



    //#############################################################################################################################

     public static void INITIALISEVARIABLES()
          {
         // Zero atoms mark both hotkeys as unregistered, and the DETRUIT methods return early on
         // them. Calling this after registering therefore loses the ids needed to unregister.
         VGF_atomCopyEcranClipBoard = IntPtr.Zero;
         VGF_atomCopyEcranFichier = IntPtr.Zero;
         VGF_ThreadClipboard = null;
         // Empty folder names leave saving to file disabled until ACTIVEHOTKEYREPNOMCONFIG is
         // called.
         VGF_PathSnapShots = "";
         VGF_NomConfig = "";
         VGF_DernSnapShot = "";
         }
    }
}
