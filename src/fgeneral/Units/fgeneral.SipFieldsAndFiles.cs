/*
 * Drives the PDA soft input panel, its button and the task bar through window handles and
 * rectangles that FSINIT looks up once and keeps in shared static fields. It also offers
 * separator-based field and trimming helpers on strings, plus small file helpers built on
 * FileInfo. FSINIT must run before the panel and task bar methods, which skip their work while a
 * handle is zero or FSDeskTopOk is false. SIPPOSTOGGLE and SIPPOSLTOGGLE find the focused text
 * box, SIPPOSL places the panel beside it using GETHWND for the box's handle, and SIP shows or
 * hides the panel and manages a style bit it may add. Most platform and file errors are caught,
 * parked in Borland.Delphi.Units.System.fx, cleared again and turned into a neutral result code.
 */
using System;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Borland.Delphi;

namespace fgeneral.Units
{
  public sealed partial class fgeneral
  {
    /// <summary>
    /// Forwards to BOITEBTNGEN with a null argument and blue as the colour, and returns its byte
    /// result unchanged.
    /// </summary>
    public static byte BOITEBTN(PictureBox Xpicturebox, int NoBtn, byte Mode, byte Rotation)
    {
      byte branch_ret;
      branch_ret = BOITEBTNGEN(Xpicturebox, NoBtn, Mode, Rotation, null, Color.Blue);
      return branch_ret;
    }



    /// <summary>
    /// Draws button number 1 in mode 1 with rotation 0 on the given picture box, dropping the
    /// result.
    /// </summary>
    public static void BOITESIP(PictureBox Xpicturebox)
    {
      BOITEBTN(Xpicturebox, 1, 1, 0);
    }



    /// <summary>
    /// Shows (true) or hides (false) the input panel, and only on a PDA. FSrtInputPanelBorder
    /// tracks the 8388608 style bit: 1 or 0 is what FSINIT found, 2 means SIP added it, and
    /// byte.MaxValue means unknown. The bit is added only from state 0 and removed only from state
    /// 2, so a panel that had the bit on its own, or whose state is unknown, keeps its style
    /// untouched.
    /// </summary>
    public static void SIP(bool onoff)
    {
      bool vrai;
      vrai = true;
      if (FMateriel.Units.FMateriel.M_PDA() == true)
      {
        if (onoff == vrai)
        {
          // The panel is asked to show before its style is changed; the style step is skipped when
          // FSINIT found no panel handle.
          SipShowIM(1);
          if (FShWndInputPanel != (IntPtr)0)
          {
            try
            {
              if (FSrtInputPanelBorder == 0)
              {
                WINDOWMODIFSTYLE(FShWndInputPanel, 8388608, 0);
                // Records that the bit now comes from this code, so the hide branch knows to take
                // it off again.
                FSrtInputPanelBorder = 2;
              }
            }
            catch (Exception ex)
            {
              object erreur;
              erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
              Borland.Delphi.Units.System.fx = erreur;
              Borland.Delphi.Units.System.fx = null;
            }
          }
        }
        else
        {
          // Hiding mirrors the show branch: the bit is cleared only when this code added it, and
          // the state goes back to 0 so the next show adds it again.
          SipShowIM(0);
          if (FShWndInputPanel != (IntPtr)0)
          {
            try
            {
              if (FSrtInputPanelBorder == 2)
              {
                 FSrtInputPanelBorder = 0;
                 WINDOWMODIFSTYLE(FShWndInputPanel, 0, 8388608);
              }
            }
            catch (Exception ex)
            {
              object erreur;
              erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
              Borland.Delphi.Units.System.fx = erreur;
              Borland.Delphi.Units.System.fx = null;
            }
            // Puts the panel back at the left and top recorded by FSINIT, undoing any move made by
            // SIPPOSL; this call sits outside the try, so its errors reach the caller.
            SetWindowPos(FShWndInputPanel, 0, FSrtInputPanel.Left, FSrtInputPanel.Top, 0, 0, 1);
          }
        }
        // On platform type 4 the panel button is hidden after both showing and hiding.
        if (TPPLATEFORME() == 4)
        {
          SIPBTNHIDE();
        }
      }
    }





    /// <summary>
    /// Places the input panel next to the given text box and then shows it. PosfenLeft is the
    /// wanted left edge in screen pixels, -1 asks for automatic placement, and anything below -1 is
    /// treated as 0. The panel size comes from the rectangle saved by FSINIT, not from a fresh
    /// read. If the object is not a TextBox, its handle is zero or a size is unusable, the panel is
    /// not moved but is still shown by the final SIP(true).
    /// </summary>
    public static void SIPPOSL(int PosfenLeft, object Formobjet)
    {
      bool vrai;
      int hauteurSip, hauteurCtrl, hautCtrl, largeurSip, gaucheCtrl, largeurCtrl, posTop, hauteurEcran, largeurEcran;
      IntPtr hwndCtrl;
      TRect rectCtrl = default(TRect);

      vrai = true;
      if (FMateriel.Units.FMateriel.M_PDA() == true)
      {
        if (FShWndInputPanel != (IntPtr)0 && FSDeskTopOk == vrai)
        {
          if (PosfenLeft < -1)
          {
            PosfenLeft = 0;
          }

          // These -1 markers stay in place when no control rectangle is read, which makes the test
          // further down skip the move.
          hauteurCtrl = -1;
          hautCtrl = -1;
          largeurCtrl = -1;
          gaucheCtrl = -1;

          hauteurSip = FSrtInputPanel.Bottom - FSrtInputPanel.Top;
          largeurSip = FSrtInputPanel.Right - FSrtInputPanel.Left;
          if (hauteurSip > 0)
          {
            // Only text boxes are measured; GETHWND gives the native handle whose screen rectangle
            // supplies the control's top, left, width and height.
            if (Formobjet is TextBox)
            {
              hwndCtrl = GETHWND(Formobjet);
              if (hwndCtrl != (IntPtr)0)
              {
                GetWindowRect(hwndCtrl, ref rectCtrl);
                hauteurCtrl = rectCtrl.Bottom - rectCtrl.Top;
                hautCtrl = rectCtrl.Top;
                gaucheCtrl = rectCtrl.Left;
                largeurCtrl = rectCtrl.Right - rectCtrl.Left;
              }
            }
            if (hauteurCtrl > 0 && hautCtrl >= 0)
            {
              hauteurEcran = Screen.PrimaryScreen.Bounds.Height;
              largeurEcran = Screen.PrimaryScreen.Bounds.Width;

              if (PosfenLeft == -1)//si on a demandé en lieu et place de spécifier un emplacement informatisé
              {
                // Tries in turn: the panel's left edge on the control's left edge, then its right
                // edge on the control's right edge, then 0 for an over-wide panel, then centring.
                // Example: screen 480, panel 240, control at left 300 and 150 wide: 540 overflows,
                // so left becomes 300 + 150 - 240 = 210 and both right edges sit at 450.
                if (gaucheCtrl + largeurSip <= largeurEcran)
                {
                  PosfenLeft = gaucheCtrl;
                }
                else if (gaucheCtrl + largeurCtrl - largeurSip >= 0)
                {
                  PosfenLeft = gaucheCtrl + largeurCtrl - largeurSip;
                }
                else if (largeurSip > largeurEcran)
                {
                  PosfenLeft = 0;
                }
                else if (largeurSip < largeurEcran)
                {
                  PosfenLeft = (int)Borland.Delphi.Units.System.fz((largeurEcran - largeurSip) / 2d);
                }
                else
                {
                  // A panel exactly as wide as the screen ends at 0, the same as an over-wide one.
                  PosfenLeft = 0;
                }
              }
              else
              // Sinon, si on a demandé de se placer a une position donnée on bricole un peu pour voir ou est-ce pas trop étriqué.
              {
                // A requested left edge is kept when the panel fits; otherwise the same over-wide,
                // centred or zero rule applies. Example: screen 240, panel 200, asked 100: 300
                // overflows, so left becomes fz of 20.0, the centred offset.
                if (PosfenLeft + largeurSip > largeurEcran)
                {
                  if (largeurSip > largeurEcran)
                  {
                    PosfenLeft = 0;
                  }
                  else if (largeurSip < largeurEcran)
                  {
                    PosfenLeft = (int)Borland.Delphi.Units.System.fz((largeurEcran - largeurSip) / 2d);
                  }
                  else
                  {
                    PosfenLeft = 0;
                  }
                }
              }
              // Recadre verticalement
              posTop = -1;
              // The panel goes right below the control if it fits, otherwise right above it; if
              // neither fits, posTop stays -1 and nothing moves. Example: screen 320, panel 80,
              // control top 200 and 20 high: 300 < 320, so top is 220; with control top 240, 340
              // does not fit and 240 > 80 gives top 160.
              if (hauteurEcran > hauteurCtrl + hauteurSip)
              {
                if (hautCtrl + hauteurCtrl + hauteurSip < hauteurEcran)
                {
                  posTop = hautCtrl + hauteurCtrl;
                }
                else if (hautCtrl > hauteurSip)
                {
                  posTop = hautCtrl - hauteurSip;
                }
                if (posTop >= 0)
                {
                  // The horizontal result is applied only here, together with a valid top; zero
                  // width and height are passed with flag 1.
                  SetWindowPos(FShWndInputPanel, 0, PosfenLeft, posTop, 0, 0, 1);
                }
              }

            }
          }
        }
        // Runs on every PDA call, so the panel is shown even when no placement was done.
        SIP(true);
      }
    }

    /// <summary>
    /// Toggles the panel: a visible panel is hidden; otherwise the direct children of a Form or
    /// Panel are searched in order for the first enabled, focused control whose exact type is
    /// TextBox, and SIPPOSL places and shows the panel for it. Subclasses of TextBox and controls
    /// inside nested containers are not matched; when nothing matches, or the object is neither a
    /// Form nor a Panel, the panel stays hidden.
    /// </summary>
    public static void SIPPOSLTOGGLE(int PosfenLeft, object FormObjet)
    {
      bool vrai;
      if (FMateriel.Units.FMateriel.M_PDA() == true)
      {
        if (FShWndInputPanel != (IntPtr)0)
        {
          int index;
          Form form;
          Panel panel;
          bool visible;
          // Visibility is read from the window itself, so the toggle follows the panel's actual
          // state even if something else showed or hid it.
          visible = IsWindowVisible(FShWndInputPanel);
          vrai = true;

          if (visible == vrai)
          {
            SIP(false);
          }
          else
          {
            int nbControles;
            if (FormObjet is Form)
            {
              form = (Form)FormObjet;
              nbControles = form.Controls.Count;
              if (nbControles > 0)
              {
                int debut = 0;
                int dernier = nbControles - 1;
                index = debut;
                if (dernier >= index)
                {
                  do
                  {
                    if (form.Controls[index].Enabled == vrai && form.Controls[index].Focused == vrai &&
                        object.Equals(form.Controls[index].GetType(), typeof(TextBox)))
                    {
                      SIPPOSL(PosfenLeft, form.Controls[index]);
                      break;
                    }
                    index += 1;
                  } while (index != dernier + 1);
                }
              }
            }
            // A Form is not a Panel, so at most one of the two searches runs.
            if (FormObjet is Panel)
            {
              panel = (Panel)FormObjet;
              nbControles = panel.Controls.Count;
              if (nbControles > 0)
              {
                int debut = 0;
                int dernier = nbControles - 1;
                index = debut;
                if (dernier >= index)
                {
                  do
                  {
                    if (panel.Controls[index].Enabled == vrai && panel.Controls[index].Focused == vrai &&object.Equals(panel.Controls[index].GetType(), typeof(TextBox)))
                    {
                      SIPPOSL(PosfenLeft, panel.Controls[index]);
                      break;
                    }
                    index += 1;
                  } while (index != dernier + 1);
                }
              }
            }
          }
        }
      }
    }




    /// <summary>
    /// Toggles with automatic placement (-1) beside the focused text box.
    /// </summary>
    public static void SIPPOSTOGGLE(object FormObjet)
    {
      SIPPOSLTOGGLE(-1, FormObjet);
    }




    /// <summary>
    /// Resets every handle to zero, FSDeskTopOk to false and the border state to byte.MaxValue
    /// (unknown). Then, on a PDA, it looks up the desktop, input panel, panel button and task bar
    /// windows and records their rectangles. The panel, button and task bar are looked up only when
    /// the SystemParametersInfo call succeeds; otherwise they stay zero and the methods that depend
    /// on them do nothing. Each lookup has its own try, so one failure zeroes only that handle.
    /// </summary>
    internal static void FSINIT()
    {
      bool vrai;
      int valeur;
      FSEtatCourant = false;
      FSDeskTopOk = false;
      FShWndInputPanel = (IntPtr)0;
      FShWndSipButton = (IntPtr)0;
      FShWndTaskBar = (IntPtr)0;
      FShWndDesktop = (IntPtr)0;
      FSrtInputPanelBorder = byte.MaxValue;

      if (FMateriel.Units.FMateriel.M_PDA())
      {
        try
        {
          FShWndDesktop = FindWindowW("DesktopExplorerWindow", null);

        }
        catch (Exception ex)
        {
          object erreur;
          erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
          Borland.Delphi.Units.System.fx = erreur;
          FShWndDesktop = (IntPtr)0;
          Borland.Delphi.Units.System.fx = null;
        }
        try
        {
          // Action 48 fills FSrtDesktop, which SIPBTNCACHE(false) later hands back. On success
          // FSrtNewDesktop is set to the full screen, from 0,0 to width,height, for
          // SIPBTNCACHE(true).
          if (SystemParametersInfo(48, 0, ref FSrtDesktop, 0) == true)
          {
            vrai = true;
            FSrtNewDesktop.Left = 0;
            FSrtNewDesktop.Top = 0;
            FSrtNewDesktop.Right = ECRANLARGEUR();
            FSrtNewDesktop.Bottom = ECRANHAUTEUR();
            FSDeskTopOk = vrai;
          }
        }
        catch (Exception ex)
        {
          object erreur;
          erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
          Borland.Delphi.Units.System.fx = erreur;
          Borland.Delphi.Units.System.fx = null;
        }
        if (FSDeskTopOk == true)
        {
          try
          {
            FShWndInputPanel = FindWindowW("SipWndClass", null);
            if (FShWndInputPanel != (IntPtr)0)
            {
              // The panel rectangle is captured once here; SIP and SIPPOSL later use it as the
              // home position and size.
              GetWindowRect(FShWndInputPanel, ref FSrtInputPanel);
              try
              {
                // Reads the window value at index -16 and records whether the 8388608 bit is
                // already set (1) or not (0), the starting state that SIP relies on.
                valeur = GetWindowLong(FShWndInputPanel, -16);
                if ((valeur & 8388608) == 8388608)
                {
                  FSrtInputPanelBorder = 1;
                }
                else
                {
                  FSrtInputPanelBorder = 0;
                }
              }
              catch (Exception ex)
              {
                object erreur;
                erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
                Borland.Delphi.Units.System.fx = erreur;
                FSrtInputPanelBorder = byte.MaxValue;
                Borland.Delphi.Units.System.fx = null;
              }
            }
          }
          catch (Exception ex)
          {
            object erreur;
            erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
            Borland.Delphi.Units.System.fx = erreur;
            FShWndInputPanel = (IntPtr)0;
            Borland.Delphi.Units.System.fx = null;
          }
          try
          {
            FShWndSipButton = FindWindowW("MS_SIPBUTTON", null);
            if (FShWndSipButton != (IntPtr)0)
            {
              GetWindowRect(FShWndSipButton, ref FSrtSipButton);
            }
          }
          catch (Exception ex)
          {
            object erreur;
            erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
            Borland.Delphi.Units.System.fx = erreur;
            FShWndSipButton = (IntPtr)0;
            Borland.Delphi.Units.System.fx = null;
          }
          try
          {
            FShWndTaskBar = FindWindowW("HHTaskBar", null);
            if (FShWndTaskBar != (IntPtr)0)
            {
              GetWindowRect(FShWndTaskBar, ref FSrtTaskBar);

              // A task bar reporting a top of -1000 is moved, in the stored rectangle only, to the
              // bottom of the screen with its height kept. Example: top -1000 and bottom -974 give
              // height 26; on a screen 320 high the stored rect becomes 294 to 320.
              if (FSrtTaskBar.Top == -1000)
              {
                valeur = FSrtTaskBar.Bottom - FSrtTaskBar.Top;
                FSrtTaskBar.Top = ECRANHAUTEUR() - valeur;
                FSrtTaskBar.Bottom = FSrtTaskBar.Top + valeur;
              }

            }
          }
          catch (Exception ex)
          {
            object erreur;
            erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
            Borland.Delphi.Units.System.fx = erreur;
            FShWndTaskBar = (IntPtr)0;
            Borland.Delphi.Units.System.fx = null;
          }

        }
      }
    }

    /// <summary>
    /// Calls ShowWindow with 0 on the panel button found by FSINIT; nothing happens off a PDA or
    /// without a handle.
    /// </summary>
    public static void SIPBTNHIDE()
    {
      if (FMateriel.Units.FMateriel.M_PDA() == true)
      {
        try
        {
          if (FShWndSipButton != (IntPtr)0)
          {
            ShowWindow(FShWndSipButton, 0);
          }
        }
        catch (Exception ex)
        {
          object erreur;
          erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
          Borland.Delphi.Units.System.fx = erreur;
          Borland.Delphi.Units.System.fx = null;
        }
      }
    }



    /// <summary>
    /// With true, it passes the full-screen FSrtNewDesktop to SystemParametersInfo action 47 and
    /// moves the panel button, at its own size, to x 0 and y equal to the screen height, just below
    /// the visible area. With false, it passes back the FSrtDesktop read at init and returns the
    /// button to its recorded rectangle. It needs FSDeskTopOk, so FSINIT must have succeeded.
    /// </summary>
    public static void SIPBTNCACHE(bool onoff)
    {
      bool vrai;
      vrai = true;

      if (FMateriel.Units.FMateriel.M_PDA() == true && FSDeskTopOk == true)
      {
        if (onoff == vrai)
        {
          try
          {
            // If this call throws, the button move is skipped; a failing move is caught on its
            // own.
            SystemParametersInfo(47, 0, ref FSrtNewDesktop, 1);
            try
            {
              if (FShWndSipButton != (IntPtr)0)
              {
                MoveWindow(FShWndSipButton, 0, FSrtNewDesktop.Bottom, FSrtSipButton.Right - FSrtSipButton.Left,
                   FSrtSipButton.Bottom - FSrtSipButton.Top, false);
              }
            }
            catch (Exception ex)
            {
              object erreur;
              erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
              Borland.Delphi.Units.System.fx = erreur;
              Borland.Delphi.Units.System.fx = null;
            }
          }
          catch (Exception ex)
          {
            object erreur;
            erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
            Borland.Delphi.Units.System.fx = erreur;
            Borland.Delphi.Units.System.fx = null;
          }
        }
        else
        {
          try
          {
            SystemParametersInfo(47, 0, ref FSrtDesktop, 1);
            try
            {
              if (FShWndSipButton != (IntPtr)0)
              {
                MoveWindow(FShWndSipButton, FSrtSipButton.Left, FSrtSipButton.Top, FSrtSipButton.Right - FSrtSipButton.Left,
                    FSrtSipButton.Bottom - FSrtSipButton.Top, false);
              }
            }
            catch (Exception ex)
            {
              object erreur;
              erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
              Borland.Delphi.Units.System.fx = erreur;
              Borland.Delphi.Units.System.fx = null;
            }
          }
          catch (Exception ex)
          {
            object erreur;
            erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
            Borland.Delphi.Units.System.fx = erreur;
            Borland.Delphi.Units.System.fx = null;
          }
        }
      }
    }



    /// <summary>
    /// Reports where the task bar is: EnBas 2 at the top, 1 at the bottom, 0 elsewhere, and hauteur
    /// its height in pixels. It returns true only when the bar is at the top or bottom and visible.
    /// Off a PDA it returns the fixed values 1 and 26 with true; on a PDA a zero task bar handle
    /// gives 0, 0 and false.
    /// </summary>
    public static bool BARRETACHEETAT(ref byte EnBas, ref int hauteur)
    {
      bool Result = false;
      bool vrai, ok;
      int gauche, haut;
      TRect rect = default(TRect);

      if (FMateriel.Units.FMateriel.M_PDA() == false)
      {
        EnBas = 1;//defaut pc
        hauteur = 26;//defaut pc
        ok = true;
      }
      else
      {
        EnBas = 0;
        hauteur = 0;
        ok = false;
        if (FShWndTaskBar != (IntPtr)0)
        {
          gauche = 0;
          haut = 0;
          try
          {
            // The rectangle is read fresh rather than taken from FSrtTaskBar, so the -1000
            // adjustment made in FSINIT does not apply here.
            GetWindowRect(FShWndTaskBar, ref rect);
            gauche = rect.Left;
            haut = rect.Top;
            hauteur = rect.Bottom - rect.Top;
            ok = true;
          }
          catch (Exception ex)
          {
            object erreur;
            erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
            Borland.Delphi.Units.System.fx = erreur;
            ok = false;
            Borland.Delphi.Units.System.fx = null;
          }
          vrai = true;

          if (ok == vrai)
          {
            int hauteurEcran;
            if (hauteur > 0)
            {
              hauteurEcran = Screen.PrimaryScreen.Bounds.Height;
              // Example: screen 320 high, rect left 0, top 294, bottom 320: hauteur is 26 and 320
              // - 26 = 294 matches, so EnBas is 1. A bar that does not start at x 0 counts as
              // elsewhere.
              if (gauche == 0)
              {
                if (haut == 0)
                {
                  EnBas = 2;
                }
                else if (hauteurEcran - hauteur == haut)
                {
                  EnBas = 1;
                }
                else
                {
                  EnBas = 0;
                }
              }
              else
              {
                EnBas = 0;
              }
              if (EnBas != 0)
              {
                try
                {
                  ok = IsWindowVisible(FShWndTaskBar);
                }
                catch (Exception ex)
                {
                  object erreur;
                  erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
                  Borland.Delphi.Units.System.fx = erreur;
                  ok = false;
                  Borland.Delphi.Units.System.fx = null;
                }
              }
              else
              {
                // With EnBas 0 the result is false, but hauteur keeps the measured height.
                ok = false;
              }
            }
            else
            {
              hauteur = 0;
              ok = false;
            }
          }
        }
      }

      Result = ok;
      return Result;
    }






    /// <summary>
    /// Enables or disables the task bar window with EnableWindow, only on a PDA with a task bar
    /// handle.
    /// </summary>
    public static void BARRETACHEACTIVE(bool active)
    {
      if (FMateriel.Units.FMateriel.M_PDA() == true && FShWndTaskBar != (IntPtr)0)
      {
        try
        {
          EnableWindow(FShWndTaskBar, active);
        }
        catch (Exception ex)
        {
          object erreur;
          erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
          Borland.Delphi.Units.System.fx = erreur;
          Borland.Delphi.Units.System.fx = null;
        }
      }
    }




    /// <summary>
    /// Gets a control's native window handle by setting Capture on it, reading the capturing window
    /// with GetCapture on a PDA or GetCapturePC otherwise, and then releasing capture. It handles
    /// ListBox, ListView, TreeView, Form, TextBox, Button and NumericUpDown, including their
    /// subclasses; any other type, or null, returns zero. The handle is read while the control
    /// holds capture, so the three steps must stay in this order.
    /// </summary>
    public static IntPtr GETHWND(object Formobjet)
    {
      ListBox listBox;
      ListView listView;
      TreeView treeView;
      Form form;
      IntPtr retour;
      IntPtr Result = (IntPtr)0;

      if (Formobjet != null)
      {
        if (Formobjet is ListBox)
        {
          listBox = (ListBox)Formobjet;
          listBox.Capture = true;
          if (FMateriel.Units.FMateriel.M_PDA())
          {
            Result = GetCapture();
          }
          else
          {
            Result = GetCapturePC();
          }
          listBox.Capture = false;
        }
        else if (Formobjet is ListView)
        {
          listView = (ListView)Formobjet;
          listView.Capture = true;
          if (FMateriel.Units.FMateriel.M_PDA())
          {
            Result = GetCapture();
          }
          else
          {
            Result = GetCapturePC();
          }
          listView.Capture = false;
        }
        else if (Formobjet is TreeView)
        {
          treeView = (TreeView)Formobjet;
          treeView.Capture = true;
          if (FMateriel.Units.FMateriel.M_PDA())
          {
            Result = GetCapture();
          }
          else
          {
            Result = GetCapturePC();
          }
          treeView.Capture = false;
        }
        else if (Formobjet is Form)
        {
          form = (Form)Formobjet;
          form.Capture = true;
          if (FMateriel.Units.FMateriel.M_PDA())
          {
            Result = GetCapture();
          }
          else
          {
            Result = GetCapturePC();
          }
          form.Capture = false;
        }
        else if (Formobjet is TextBox)
        {
          TextBox textBox = (TextBox)Formobjet;
          textBox.Capture = true;
          if (FMateriel.Units.FMateriel.M_PDA())
          {
            Result = GetCapture();
          }
          else
          {
            Result = GetCapturePC();
          }
          textBox.Capture = false;
        }
        else if (Formobjet is Button)
        {
          Button button = (Button)Formobjet;
          button.Capture = true;
          if (FMateriel.Units.FMateriel.M_PDA())
          {
            Result = GetCapture();
          }
          else
          {
            Result = GetCapturePC();
          }
          button.Capture = false;
        }
        else if (Formobjet is NumericUpDown)
        {
          NumericUpDown upDown = (NumericUpDown)Formobjet;
          upDown.Capture = true;
          if (FMateriel.Units.FMateriel.M_PDA())
          {
            Result = GetCapture();
          }
          else
          {
            Result = GetCapturePC();
          }
          upDown.Capture = false;
        }
      }

      retour = Result;
      return retour;
    }




    /// <summary>
    /// Counts the fields in ligana split by carsep, which is one more than the number of
    /// separators. Example: "a;b;;c" with ';' holds 3 separators and gives 4, since empty fields
    /// count. When ha reports ligana equal to the empty literal, the loop is skipped and the result
    /// stays 1.
    /// </summary>
    public static int NBCHAMPS(char carsep, string ligana)
    {
      int longueur, index;
      int Result = 1;
      if (Borland.Delphi.Units.System.ha(ligana, "") != 0)
      {
        int debut = 1;
        longueur = ligana == null?0:ligana.Length;
        index = debut;
        if (longueur >= index)
        {
          do
          {
            // The loop index is 1-based, so index - 1 addresses the character.
            if (ligana[index - 1] == carsep)
            {
              Result++;
            }
            index += 1;
          } while (index != longueur + 1);
        }
      }

      int retour;
      retour = Result;
      return retour;
    }

    /// <summary>
    /// Returns field number position (1-based) of chainex split by carsep. Position 0 returns the
    /// whole string; negative positions and fields past the end return empty. The scan stops at the
    /// separator that closes the wanted field; if the scan runs out first, the text after the last
    /// separator is the wanted field only when position is exactly one past the separator count.
    /// </summary>
    public static string RENVCHAMP(string chainex, char carsep, int position)
    {
      int dernier, index, nbSep, debutChamp, longueurChamp;
      string Result;
      if (position < 0)
      {
        Result = "";
      }
      else if (position == 0)
      {
        Result = chainex;
      }
      else if (Borland.Delphi.Units.System.ha(chainex, "") == 0)
      {
         Result = "";
      }
      else
      {
        bool trouve;
        char[] caracteres;
        int nbCar;
        trouve = false;
        nbSep = 0;
        caracteres = chainex.ToCharArray();
        nbCar = caracteres == null?0:caracteres.Length;
        debutChamp = 0;
        longueurChamp = 0;
        dernier = nbCar - 1;
        index = 0;
        if (dernier >= index)
        {
          do
          {
            // Example: for "ab;cd;ef" and position 2, the separator at index 2 is the first, so
            // the field restarts at index 3; c and d give length 2, and the separator at index 5
            // is the second, so hd gets start 4 and length 2, the span holding cd.
            if (caracteres[index] == carsep)
            {
              nbSep++;
              if (nbSep == position)
              {
                trouve = true;
                break;
              }
              debutChamp = index + 1;
              longueurChamp = 0;
            }
            else
            {
              longueurChamp++;
            }
            index += 1;
          } while (index != dernier + 1);
        }
        // Example: "ab;cd" with position 3 ends with one separator, and 3 is not 2, so the result
        // is empty.
        if (!trouve)
        {
          if (position == nbSep + 1)
          {
            trouve = true;
          }
        }
        if (trouve)
        {
          // An empty field, between two separators or at either end, returns empty without calling
          // hd.
          if (longueurChamp == 0)
          {
            Result = "";
          }
          else
          {
            Result = Borland.Delphi.Units.System.hd(chainex, debutChamp + 1, longueurChamp);
          }
        }
        else
        {
          Result = "";
        }
      }
      return Result;
    }

    /// <summary>
    /// Removes leading copies of car. premier becomes the 1-based position of the first other
    /// character, or stays 0 when every character is car. Example: "  ab" with a space gives
    /// premier 3 and keeps 4 - 3 + 1 = 2 characters from there.
    /// </summary>
    internal static string SUPCARDEVANT(char car, string Lig)
    {
      int index, nbCar, premier, longueur;
      string Result;
      if ((Lig == null?0:Lig.Length) > 0)
      {
        char[] caracteres = Lig.ToCharArray();
        nbCar = caracteres == null?0:caracteres.Length;
        index = 0;
        premier = 0;
        if (index < nbCar)
        {
          do
          {
            if (caracteres[index] != car)
            {
              premier = index + 1;
              // Setting index to nbCar ends the loop at the first non-matching character.
              index = nbCar;//break
            }
            else
            {
              index++;
            }
          } while (index < nbCar);
        }

        // 0 means only car was present, so the result is empty; 1 means there is nothing to strip
        // and the same string is returned.
        switch (premier)
        {
          case 0:
            Result = "";
            break;

          case 1:
            Result = Lig;
            break;

          default:
            longueur = nbCar - premier + 1;
            Result = Borland.Delphi.Units.System.hd(Lig, premier, longueur);
            break;
        }
      }
      else
      {
        Result = "";
      }

      return Result;
    }

    /// <summary>
    /// Removes trailing copies of car by scanning from the end; dernier becomes the 1-based
    /// position of the last other character, which is also the kept length. Example: "ab  " finds b
    /// at index 1, so dernier is 2 and the first 2 characters are kept.
    /// </summary>
    internal static string SUPCARDERRIERE(char car, string Lig)
    {
      int index, dernier, nbCar;
      string Result;

      if ((Lig == null?0:Lig.Length) > 0)
      {
        char[] caracteres = Lig.ToCharArray();
        nbCar = caracteres == null?0:caracteres.Length;
        index = nbCar;
        dernier = 0;
        if (index > 0)
        {
          do
          {
            index--;
            if (caracteres[index] != car)
            {
              dernier = index + 1;
              index = 0;
            }
          } while (index > 0);
        }

        // An unchanged length returns the original string; 0 means the string held only car.
        if (dernier == nbCar)
        {
          Result = Lig;
        }
        else if (dernier == 0) //seul des espace dedans
        {
          Result = "";
        }
        else
        {
          Result = Borland.Delphi.Units.System.hd(Lig, 1, dernier);
        }
      }
      else
      {
        Result = "";
      }
      return Result;
    }

    /// <summary>
    /// Removes car from both ends. The forward scan sets premier as in SUPCARDEVANT and the
    /// backward scan sets dernier as in SUPCARDERRIERE; when premier equals nbCar only the last
    /// character differs, so the backward scan is skipped. Example: "  ab " gives premier 3 and
    /// dernier 4, so 4 - 3 + 1 = 2 characters are taken from position 3.
    /// </summary>
    internal static string SUPCARDEVANTDERRIERE(char car, string Lig)
    {
      int index, dernier, nbCar, premier;
      string Result;

      if ((Lig == null?0:Lig.Length) > 0)
      {
        char[] caracteres = Lig.ToCharArray();
        nbCar = caracteres == null?0:caracteres.Length;
        index = 0;
        premier = 0;
        if (index < nbCar)
        {
          do
          {
            if (caracteres[index] != car)
            {
              premier = index + 1;
              index = nbCar;//break
            }
            else
            {
              index++;
            }
          } while (index < nbCar);
        }

        if (premier == 0)
        {
          dernier = 0;
        }
        else if (premier == nbCar)
        {
          dernier = nbCar;
        }
        else
        {
          index = nbCar;
          dernier = 0;
          if (index > 0)
          {
            do
            {
              index--;
              if (caracteres[index] != car)
              {
                dernier = index + 1;
                index = 0;
              }
            } while (index > 0);
          }
        }

        if (premier == 0)  //seul des espaces dans l'original
        {
          Result = "";
        }
        else
        {
          int longueur = dernier - premier + 1;
          // A length of nbCar happens only when neither end had car, so the original string is
          // returned.
          if (longueur == nbCar)
          {
            Result = Lig;
          }
          else
          {
            Result = Borland.Delphi.Units.System.hd(Lig, premier, longueur);
          }
        }
      }
      else
      {
        Result = "";
      }

      return Result;
    }

    /// <summary>
    /// DevDer 1 trims the start, 2 the end, and any other value both ends.
    /// </summary>
    public static string SUPCAR(char car, string Lig, byte DevDer)
    {
      string Result;
      switch (DevDer)
      {
        case 1:
          Result = SUPCARDEVANT(car, Lig);
          break;

        case 2:
          Result = SUPCARDERRIERE(car, Lig);
          break;

        default:
          Result = SUPCARDEVANTDERRIERE(car, Lig);
          break;
      }
      return Result;
    }

    /// <summary>
    /// Same as SUPCAR with a space as the character.
    /// </summary>
    public static string SUPESPACE(string Lig, byte DevDer)
    {
      string Result = SUPCAR(' ', Lig, DevDer);
      return Result;
    }





    /// <summary>
    /// Reports a file's read-only flag: 1 for read-only, 0 for writable, and 2 when the FileInfo or
    /// its Length cannot be read, as for a missing file.
    /// </summary>
    public static byte LITLECTSEULEFIC(string PathNomfic)
    {
      System.IO.FileInfo fichier;
      byte Result = 2;
      int taille;

      try
      {
        fichier = new System.IO.FileInfo(PathNomfic);
        // Reading Length makes the call throw for a path with no file, which leaves the result at
        // 2.
        taille = (int)fichier.Length;
        if (taille >= 0)
        {
          if ((fichier.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
          {
            Result = 1;
          }
          else
          {
            Result = 0;
          }
        }
        Borland.Delphi.TObjectHelper.Free(fichier);
      }
      catch (Exception ex)
      {
        object erreur;
        erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
        Borland.Delphi.Units.System.fx = erreur;
        Borland.Delphi.Units.System.fx = null;
      }

      byte retour;
      retour = Result;
      return retour;
    }







    /// <summary>
    /// Sets or clears a file's read-only flag and returns the state before the change: 0 writable,
    /// 1 read-only, 2 when the file cannot be read, 3 when changing the attribute throws. The
    /// attributes are written only when the flag must change, so a file already in the requested
    /// state is left as it is.
    /// </summary>
    public static byte ECRITLECTSEULEFIC(string PathNomfic, bool LectSeule)
    {
      bool vrai;
      System.IO.FileInfo fichier = null;
      System.IO.FileAttributes attributs = System.IO.FileAttributes.Normal;
      byte Result = 2;
      int taille;

      try
      {
        fichier = new System.IO.FileInfo(PathNomfic);
        taille = (int)fichier.Length;
        if (taille >= 0)
        {
          // Copies the listed attribute flags from the file and leaves ReadOnly out; writing this
          // set back clears read-only without touching the other listed flags.
          attributs = fichier.Attributes & System.IO.FileAttributes.Hidden;
          attributs |= fichier.Attributes & System.IO.FileAttributes.System;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Directory;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Archive;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Device;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Normal;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Temporary;
          attributs |= fichier.Attributes & System.IO.FileAttributes.SparseFile;
          attributs |= fichier.Attributes & System.IO.FileAttributes.ReparsePoint;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Compressed;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Offline;
          attributs |= fichier.Attributes & System.IO.FileAttributes.NotContentIndexed;
          attributs |= fichier.Attributes & System.IO.FileAttributes.Encrypted;
          if ((fichier.Attributes & System.IO.FileAttributes.ReadOnly) == System.IO.FileAttributes.ReadOnly)
          {
            Result = 1;
          }
          else
          {
            Result = 0;
          }
        }
        else
        {
          Borland.Delphi.TObjectHelper.Free(fichier);
        }
      }
      catch (Exception ex)
      {
        object erreur;
        erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
        Borland.Delphi.Units.System.fx = erreur;
        Borland.Delphi.Units.System.fx = null;
      }

      // Runs only when the first step read the file, so fichier is set here.
      if (Result != 2)
      {
        try
        {
          vrai = true;
          if (LectSeule == vrai)
          {
            if (Result == 0)
            {
              fichier.Attributes = fichier.Attributes | System.IO.FileAttributes.ReadOnly;
            }
          }
          else if (Result == 1)
          {
            fichier.Attributes = attributs;
          }
          Borland.Delphi.TObjectHelper.Free(fichier);
        }
        catch (Exception ex)
        {
          object erreur;
          erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
          Borland.Delphi.Units.System.fx = erreur;
          Result = 3;
          Borland.Delphi.Units.System.fx = null;
        }
      }

      byte retour;
      retour = Result;
      return retour;
    }

    /// <summary>
    /// Returns the file size as an int, or -1 when the file cannot be read or the cast gives a
    /// negative number.
    /// </summary>
    public static int TAILLEFIC(string pathnomfic)
    {
      int taille;
      System.IO.FileInfo fichier;
      int Result;

      try
      {
        fichier = new System.IO.FileInfo(pathnomfic);
        taille = (int)fichier.Length;
        if (taille < 0)
        {
          taille = -1;
        }
        Borland.Delphi.TObjectHelper.Free(fichier);
      }
      catch (Exception ex)
      {
        Borland.Delphi.Units.System.fx = ex;
        taille = -1;
        Borland.Delphi.Units.System.fx = null;
      }

      Result = taille;
      return Result;
    }

    /// <summary>
    /// Deletes a file after resetting its attributes to Normal, which lets a read-only file be
    /// removed. Returns false only when the file exists but the reset or the delete throws; a path
    /// whose Length cannot be read, such as a missing file, returns true because there is nothing
    /// to remove.
    /// </summary>
    public static bool EFFACEFIC(string pathnomfic)
    {
      bool Result;
      System.IO.FileInfo fichier = null;
      int taille;
      try
      {
        fichier = new System.IO.FileInfo(pathnomfic);
        taille = (int)fichier.Length;
      }
      catch (Exception ex)
      {
        Borland.Delphi.Units.System.fx = ex;
        taille = -1;
        Borland.Delphi.Units.System.fx = null;
      }
      if (taille >= 0)
      {
        try
        {
          fichier.Attributes = System.IO.FileAttributes.Normal;
          fichier.Delete();
          Borland.Delphi.TObjectHelper.Free(fichier);
        }
        catch (Exception ex)
        {
          Borland.Delphi.Units.System.fx = ex;
          taille = -2;
          Borland.Delphi.Units.System.fx = null;
        }
        if (taille == -2)
        {
          Result = false;
        }
        else
        {
          Result = true;
        }
      }
      else
      {
        Result = true;
      }
      return Result;
    }

    /// <summary>
    /// Renames or moves a file and returns true only after File.Move succeeds; a source whose
    /// Length cannot be read returns false without touching the target.
    /// </summary>
    public static bool RENOMMEFIC(string pathnomficorig, string pathnomficnew)
    {
      System.IO.FileInfo fichier;
      int taille;
      bool Result = false;
      fichier = null;
      try
      {
        fichier = new System.IO.FileInfo(pathnomficorig);
        taille = (int)fichier.Length;
        Borland.Delphi.TObjectHelper.Free(fichier);
      }
      catch (Exception ex)
      {
        Borland.Delphi.Units.System.fx = ex;
        taille = -1;
        Borland.Delphi.Units.System.fx = null;
      }

      if (taille >= 0)
      {
        // A target that is a different file is removed first because File.Move throws when the
        // destination exists. If that delete fails, the move fails and false is returned.
        if (!MEMEFIC(pathnomficorig, pathnomficnew))
        {
          EFFACEFIC(pathnomficnew);
        }
        try
        {
          System.IO.File.Move(pathnomficorig, pathnomficnew);
          Result = true;
        }
        catch (Exception ex)
        {
          object erreur;
          erreur = ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex;
          Borland.Delphi.Units.System.fx = erreur;
          Borland.Delphi.Units.System.fx = null;
        }
      }

      bool retour;
      retour = Result;
      return retour;
    }

    /// <summary>
    /// Returns true when both paths resolve to the same full path, ignoring letter case.
    /// </summary>
    private static bool MEMEFIC(string chemin1, string chemin2)
    {
      try
      {
        return string.Equals(new System.IO.FileInfo(chemin1).FullName, new System.IO.FileInfo(chemin2).FullName, StringComparison.OrdinalIgnoreCase);
      }
      catch (Exception)
      {
        // Any path FileInfo rejects makes the pair count as different, so RENOMMEFIC then deletes
        // the target before the move.
        return false;
      }
    }
  }
}
