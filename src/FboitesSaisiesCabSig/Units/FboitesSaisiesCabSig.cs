/*
 * Static settings and entry points for one shared modal form that reads typed or scanned text, a
 * signature, or both. Setter methods store colours, signature point limits, a read delay and flags
 * in static fields. BOITESAISIECABSIGGENFONT creates, reuses or disposes the single form instance.
 * BOITESAISIECABSIGDIV shows that form modally, maps its outcome back through the return value and
 * ref parameters under bit flags in extra, and then resets the barcode reader state through
 * FDecodeurGen and FRegles. Helpers draw signature points and lines on a PictureBox, convert bytes
 * to and from two hex characters, and test whether a stored tick is less than 100 ms old; the
 * static constructor runs the dependent units' class constructors before Initialisation sets the
 * defaults.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using fgeneral.Units;
using FDecodeurGen.Units;
using FRegles.Units;
using Microsoft.WindowsCE.Forms;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;
using System.Diagnostics.CodeAnalysis;

namespace FboitesSaisiesCabSig
{
    namespace Units
    {
        /// <summary>
        /// Holds only static members, so every caller in the process shares the one form and one
        /// set of settings.
        /// </summary>
        public sealed class FboitesSaisiesCabSig
        {
            /// <summary>
            /// The single dialog instance: null until first created, and rebuilt when its
            /// VG_FisDisposedCF flag is set; disposing it does not reset this field to null.
            /// </summary>
            internal static FormboitesSaisiesCabSig FormboitesSaisiesCabSigGen = null;

            /// <summary>
            /// Module-wide flags and limits; Initialisation gives them their defaults when the
            /// static constructor runs.
            /// </summary>
            internal static bool VG_GEnterValide;
            internal static bool VG_Gautobeepval;
            /// <summary>
            /// When true, BOITESAISIECABSIGDIV turns barcode reading off after a text-mode dialog
            /// (ModeAff 0) closes; AUTOCABSIGLASER sets it.
            /// </summary>
            internal static bool VG_GautoLaser;
            /// <summary>
            /// Read delay kept in the range 0 to 5000 by AUTOCABSIGSOFTTRIGGER, and reset to 0 at
            /// the end of every BOITESAISIECABSIGDIV call.
            /// </summary>
            internal static int VG_GDelaiLct;
            /// <summary>
            /// True only when the last set delay was positive and its last decimal digit was 9.
            /// </summary>
            internal static bool VG_GPresentation;
            /// <summary>
            /// Signature point settings: delta 0 to 9, minimum at least 10, maximum at most 500 and
            /// above the minimum, as enforced by BOITESAISECABSIGDEFAUT.
            /// </summary>
            internal static int VG_GDeltaSigPoints;
            internal static int VG_GMinSigPoints;
            internal static int VG_GMaxSigPoints;
            internal static bool VG_GTest;
            /// <summary>
            /// Color.Empty means no custom colour is set; each Mode 1 call below puts a colour back
            /// to Empty.
            /// </summary>
            internal static Color VG_GFondBackColor = Color.Empty;
            internal static Color VG_GBoutonsBackColor = Color.Empty;
            internal static Color VG_GInputBackColor = Color.Empty;
            internal static Color VG_GTitreBackColor = Color.Empty;
            internal static Color VG_GTitreColor = Color.Empty;
            internal static Color VG_GSigColor = Color.Empty;
            /******************************************************************************
            *                      PERSONNALISATION de la BOITE de SAISIE de CARACTERE et SIGNATURE
            ******************************************************************************/

            // CA5 --> fond de la fenetre principale (dans la div panneau) si mode = 2
            //          effacement du fond de la fenetre principale  si mode = 1
            public static Color BOITESAISIECABSIGTITREBACKCOLOR(byte Mode, Color TitreBackColor)
            {
                // Mode 1 clears the stored colour and Mode 2 stores the argument; any other mode,
                // for example 0, changes nothing and only returns the current value, so the
                // argument is ignored.
                if (Mode == 1)
                {
                    VG_GTitreBackColor = Color.Empty;
                }
                else if (Mode == 2)
                {
                    VG_GTitreBackColor = TitreBackColor;
                }
                Color Result = VG_GTitreBackColor;
                return Result;
            }
            // CA5 --> fond de la fenetre principale (dans la div panneau) si mode = 2
            //          effacement du fond de la fenetre principale  si mode = 1
            public static Color BOITESAISIECABSIGTITRECOLOR(byte Mode, Color TitreColor)
            {
                // Same Mode rule as the title background setter, applied to the title text colour.
                if (Mode == 1)
                {
                    VG_GTitreColor = Color.Empty;
                }
                else if (Mode == 2)
                {
                    VG_GTitreColor = TitreColor;
                }
                Color Result = VG_GTitreColor;
                return Result;
            }
            // CA5 --> fond de la fenetre principale (dans la div panneau) si mode = 2
            //          effacement du fond de la fenetre principale  si mode = 1
            public static Color BOITESAISIECABSIGINPUTBACKCOLOR(byte Mode, Color InputBackColor)
            {
                // Same Mode rule, applied to the input field background colour.
                if (Mode == 1)
                {
                    VG_GInputBackColor = Color.Empty;
                }
                else if (Mode == 2)
                {
                    VG_GInputBackColor = InputBackColor;
                }
                Color Result = VG_GInputBackColor;
                return Result;
            }
            // CA5 --> Couleur et memorisation couleur du trace (mode=1 ,mode =2 )
            public static Color BOITESAISIECABSIGCOLOR(byte Mode, Color SigColor)
            {
                // Same Mode rule for the signature stroke colour; Mode 0 is a plain read.
                if (Mode == 1)
                {
                    VG_GSigColor = Color.Empty;
                }
                else if (Mode == 2)
                {
                    VG_GSigColor = SigColor;
                }
                Color Result = VG_GSigColor;
                return Result;
            }
            // CA5 --> fond des boutons(dans la div panneau) si mode = 2
            //          effacement du fond des boutons   si mode = 1
            public static Color BOITESAISIECABSIGBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
            {
                // Same Mode rule, applied to the button background colour.
                if (Mode == 1)
                {
                    VG_GBoutonsBackColor = Color.Empty;
                }
                else if (Mode == 2)
                {
                    VG_GBoutonsBackColor = BtnBackColor;
                }
                Color Result = VG_GBoutonsBackColor;
                return Result;
            }
            // CA5 --> fond de la fenetre principale si mode = 2
            //          effacement du fond de la fenetre principale  si mode = 1
            public static Color BOITESAISIECABSIGFONDBACKCOLOR(byte Mode, Color FondBackColor)
            {
                // Same Mode rule, applied to the main window background colour.
                if (Mode == 1)
                {
                    VG_GFondBackColor = Color.Empty;
                }
                else if (Mode == 2)
                {
                    VG_GFondBackColor = FondBackColor;
                }
                Color Result = VG_GFondBackColor;
                return Result;
            }
            /******************************************************************************
            *              TEST
            *
            *              si VG_GTest = false       Formule orignale
            *              sinon                     Formule de TEST
            ******************************************************************************/
            public static void BOITESAISIECABTEST(bool active)
            {
                // Stores the flag as given; Initialisation starts it at false.
                VG_GTest = active;
            }
            /******************************************************************************
            *                      SIGNATURE = DETECTION  ("trace sur l'EA90")
            ******************************************************************************/
            public static bool BOITESAISECABSIGDEFAUT(bool Assigne,
                                    ref int DeltaSigpoints, ref int MinSigPoints, ref int MaxSigPoints)
            {
                // *****   CA5 --> facteur de nettoyage des valeurs X ou Y du tableau Points
                //              x ou y est supprim? si il ne diff?re pas assez
                //                                       = le point pr?c?dent ?
                //              à 0, utilis? dans la BOITE Signature de saisie
                //           -- rentr?e en mode     ---   VG_GDeltaSigPoints := Val <- ?ventuellement assign? par un programme de Param?trage
                //                                     minima  --- si (Assigne = false)      --- alors Val := VG_GDeltaSigPoints     sinon VG_GDeltaSigPoints := Val -
                bool Result = true;
                // ok stays true only if no argument had to be clamped; clamped values are still
                // stored and written back through the refs even when the method returns false.
                bool ok = true;
                // Assigne true validates and stores the three values; false only copies the stored
                // values out to the caller and returns true.
                if (Assigne)
                {
                    // A zero or negative delta becomes 0 without counting as a failure.
                    if ((DeltaSigpoints <= 0))
                    {
                        DeltaSigpoints = 0;
                    }
                    // A delta above 9 is cut to 9 and reported as a failure; the global is
                    // assigned again after all checks, so both branches end with the clamped value
                    // stored.
                    if ((DeltaSigpoints > 9))
                    {
                        DeltaSigpoints = 9;
                        ok = false;
                    }
                    else
                    {
                        VG_GDeltaSigPoints = DeltaSigpoints;
                    }
                    // A zero or negative minimum or maximum silently takes the default 40 or 400,
                    // without failure.
                    if ((MinSigPoints <= 0))
                    {
                        MinSigPoints = 40;
                    }
                    if ((MaxSigPoints <= 0))
                    {
                        MaxSigPoints = 400;
                    }
                    // A minimum from 1 to 9 is raised to 10 and reported as a failure.
                    if ((MinSigPoints < 10))
                    {
                        ok = false;
                        MinSigPoints = 10;
                    }
                    // A maximum above 500 is lowered to 500 and reported as a failure.
                    if ((MaxSigPoints > 500))
                    {
                        ok = false;
                        MaxSigPoints = 500;
                    }
                    // Checked after the clamps above: Min 600 with Max 0 first gives Max 400, then
                    // Min 600 is not below Max, so both reset to 40 and 400 and the method returns
                    // false.
                    if ((MinSigPoints >= MaxSigPoints))
                    {
                        ok = false;
                        MinSigPoints = 40;
                        MaxSigPoints = 400;
                    }
                    VG_GDeltaSigPoints = DeltaSigpoints;
                    VG_GMinSigPoints = MinSigPoints;
                    VG_GMaxSigPoints = MaxSigPoints;
                }
                else
                {
                    // Read mode, used to fetch the current limits without changing them.
                    DeltaSigpoints = VG_GDeltaSigPoints;
                    MinSigPoints = VG_GMinSigPoints;
                    MaxSigPoints = VG_GMaxSigPoints;
                }
                Result = ok;
                return Result;
            }

            public static void AUTOCABSIGSOFTTRIGGER(int DelaiLct)
            {
                // Only a positive delay is stored and can turn presentation on.
                if ((DelaiLct > 0))
                {
                    // The decimal text of the delay chooses the flag: 1509 sets VG_GPresentation
                    // true and 1500 sets it false.
                    string S = Convert.ToString(DelaiLct);
                    if ((S[S.Length - 1] == '9'))
                    {
                        VG_GPresentation = true;
                    }
                    else
                    {
                        VG_GPresentation = false;
                    }
                    // The cap is applied after the digit test, so 9999 keeps presentation true and
                    // stores a delay of 5000.
                    if ((DelaiLct > 5000))
                    {
                        DelaiLct = 5000;
                    }
                }
                else
                {
                    // Zero or negative input turns the delay and presentation both off.
                    DelaiLct = 0;
                    VG_GPresentation = false;
                }
                VG_GDelaiLct = DelaiLct;
            }

            public static void AUTOCABSIGLASER(bool actif)
            {
                VG_GautoLaser = actif;
            }
            /******************************************************************************
            *                      BOITE DE SAISIE APROPRIEE aux CHARACTERE et SIGNATURES
            ******************************************************************************/
            /******  CA5    ************************************************/

            public static bool BOITESAISIECABSIGGENFONT(bool creation, Font Xfont)
            {
                bool Result = true;
                bool ok = true;
                try
                {
                    // Creation builds a new form only when none exists or the last one was flagged
                    // as disposed; a live form is reused as it is, and Xfont is then ignored.
                    if (creation)
                    {
                        if ((FormboitesSaisiesCabSigGen == null))
                        {
                            FormboitesSaisiesCabSigGen = new FormboitesSaisiesCabSig(Xfont);
                        }
                        else if ((FormboitesSaisiesCabSigGen.VG_FisDisposedCF))
                        {
                            FormboitesSaisiesCabSigGen = new FormboitesSaisiesCabSig(Xfont);
                        }
                    }
                    else
                    {
                        // Destroy sets the flag before Dispose so that the next creation call
                        // builds a fresh form; calling destroy again does nothing.
                        if (((FormboitesSaisiesCabSigGen != null) && !FormboitesSaisiesCabSigGen.VG_FisDisposedCF))
                        {
                            FormboitesSaisiesCabSigGen.VG_FisDisposedCF = true;
                            FormboitesSaisiesCabSigGen.Dispose();
                        }
                    }
                }
                catch (Exception E)
                {
                    // Any exception, including a non-Exception object wrapped by the runtime, is
                    // published to the Delphi ExceptObject and cleared at once; the only lasting
                    // effect is a false return.
                    object TempObject = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
                    Borland.Delphi.Units.System.ExceptObject = TempObject;
                    ok = false;
                    Borland.Delphi.Units.System.ExceptObject = null;
                }
                Result = ok;
                return Result;
            }

            public static bool BOITESAISIECABSIGGEN(bool creation)
            {
                // Default-font path: passes null as the font when a new form has to be built.
                bool Result = BOITESAISIECABSIGGENFONT(creation, null);
                return Result;
            }

            public static void BOITESAISIECABSIGICONE(Icon XIcon)
            {
                bool ok = true;
                // A null icon does nothing; otherwise the form is created if needed, which is a
                // side effect of setting an icon, and the icon is applied only if creation
                // succeeded (ok is the constant true).
                if (((XIcon != null) && (BOITESAISIECABSIGGEN(true) == ok)))
                {
                    FormboitesSaisiesCabSigGen.Icon = XIcon;
                }
            }
            /******************************************************************************
            *                      FENETRE GENERIQUE DE SAISIE CABSIG  AVEC FOND
            *
            *                  APPEL PAR FonctionCab --->>>>  BOITESAISIECABSIG
            *                        par MessageBoxSaisiCab  ---> BOITESAISIECABSIGPROMPTTYPE
            *                  APPEL PAR FonctionSig --->>>>  BOITESAISIECABSIG
            *                        par MessageBoxSigPV     ---> BOITESAISIECABSIGPROMPTTYPE
            *                                                  -->  BOITESAISIECABSIG
            ******************************************************************************/

            internal static string BOITESAISIECABSIGDIV(System.Windows.Forms.Form XformAppelante, int PanneauPosTop,
                                    byte ModeAff,
                                    string infotitre, string infolabel, string TexteASaisir,
                                    string textebtnAnnuler, string textebtnOk,
                                    string saisie, string listecarautorise,
                                    int lgmin, int lgmax,
                                    uint extra, byte bip, ref char TypeCabLu, ref string Signature)
            {
                // ok is never changed here; it is only compared with the success value of the form
                // creation.
                bool ok = true;
                string Result;
                if (BOITESAISIECABSIGGEN(true) == ok)
                {
                    // The original text and signature are kept so they can be returned instead of
                    // the form's values when bits 64 or 512 of extra are set.
                    string saisieInit = saisie;
                    string signatureInit = Signature;
                    // AFFICHEFORM loads every display and input setting into the form first;
                    // ShowDialog below then blocks until the form closes.
                    FormboitesSaisiesCabSigGen.AFFICHEFORM(XformAppelante, PanneauPosTop, ModeAff, infotitre, infolabel,
                                                         TexteASaisir, textebtnAnnuler, textebtnOk,
                                                         saisie, listecarautorise, lgmin, lgmax, extra, bip, Signature);
                    if (FormboitesSaisiesCabSigGen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The scanned code type is cleared first and is taken from the form only
                        // when non-empty text is returned from it.
                        TypeCabLu = '\0';
                        // Bit 64 returns the caller's own saisie and ignores whatever was entered,
                        // so TypeCabLu stays '\0'.
                        if ((extra & 64) == 64)
                        {
                            Result = saisieInit;
                        }
                        else
                        {
                            Result = FormboitesSaisiesCabSigGen.VG_FTexteSaisi;
                            if ((Borland.Delphi.Units.System.StrCompare(Result, "") != 0))
                            {
                                TypeCabLu = FormboitesSaisiesCabSigGen.VG_FtypeCabLu;
                            }
                        }
                        // Always_valide ?
                        if (TypeCabLu == 255)
                        {
                            TypeCabLu = '\0';
                        }
                        // Signature ?
                        if ((extra & 512) == 512)
                        {
                            Signature = signatureInit;
                        }
                        else
                        {
                            Signature = FormboitesSaisiesCabSigGen.VG_FSigSaisie;
                        }
                        // On OK, a signature of "\0" is returned as an empty string, so "\0" only
                        // comes back to the caller on cancel or failure.
                        if ((Borland.Delphi.Units.System.StrCompare(Signature, "\0") == 0))
                        {
                            Signature = "";
                        }
                    }
                    else
                    {
                        // Cancel path: Signature becomes "\0", and with bit 1 of extra the result
                        // is "\0" too, so the caller can tell cancel apart from an empty confirmed
                        // entry; without bit 1 both give "".
                        TypeCabLu = '\0';
                        Signature = "\0";
                        if ((extra & 1) == 1)
                        {
                            Result = "\0";
                        }
                        else
                        {
                            Result = "";
                        }
                    }
                    // The form's read-delay timer is stopped whatever button closed the dialog.
                    FormboitesSaisiesCabSigGen.TIMERDELAILCTSTOP();
                    // Only text-entry mode (ModeAff 0) with auto laser on turns barcode reading
                    // off; signature mode (ModeAff 1) leaves it as it is.
                    if (((ModeAff == 0) && (VG_GautoLaser == ok)))
                    {
                        FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(false, FDecodeurGen.TypeDeDevice.Barcode);
                    }
                }
                else
                {
                    // If the form could not be created, the caller gets the same values as on
                    // cancel.
                    Signature = "\0";
                    TypeCabLu = '\0';
                    if ((extra & 1) == 1)
                    {
                        Result = "\0";
                    }
                    else
                    {
                        Result = "";
                    }
                }
                // Runs on every path: rules are reactivated, the stored delay returns to 0 so the
                // next dialog needs a new AUTOCABSIGSOFTTRIGGER call, and the reader soft trigger
                // is called with zero values.
                FRegles.Units.FRegles.REGLECABACTIVE();
                VG_GDelaiLct = 0;
                FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0, 0);
                return Result;
            }

            /******************************************************************************
            *                      FENETRES SAISIES  TexteSaisi
            ******************************************************************************/

            public static string BOITESAISIECABSIGPROMPTTYPE(System.Windows.Forms.Form XformAppelante, int PanneauPosTop,
                       string infotitre, string infolabel, string texteAsaisir,
                       string textebtnAnnuler, string textebtnOk,
                       string saisie, string listecarautorise,
                       int lgmin, int lgmax,
                       uint extra, byte bip, ref char TypeCab, ref string Signature)
            {
                // ModeAff 0 selects the text and barcode entry layout; all inputs go straight
                // through to the shared dialog routine.
                string Result = BOITESAISIECABSIGDIV(XformAppelante, PanneauPosTop, 0, infotitre, infolabel, texteAsaisir,
                                                   textebtnAnnuler, textebtnOk, saisie, listecarautorise,
                                                   lgmin, lgmax, extra, bip, ref TypeCab, ref Signature);
                // Processes pending window messages after the modal form has closed, before
                // control goes back to the caller.
                System.Windows.Forms.Application.DoEvents();
                return Result;
            }
            /******************************************************************************
            *                          FENETRES SIGNATURES
            ******************************************************************************/
            public static string BOITESAISIECABSIG(System.Windows.Forms.Form XformAppelante, int PanneauPosTop,
                                                   string infotitre, string infolabel,
                                                   string textebtnAnnuler, string textebtnOk,
                                                   uint extra, byte bip, ref string Signature)
            {
                string Result;
                // The code type read is discarded in signature mode, so a local receives it.
                char temp = '\0';
                // ModeAff 1 with an empty prompt, empty text, no allowed character list and zero
                // lengths gives a signature-only dialog; the return follows the same extra flags
                // as text mode.
                Result = BOITESAISIECABSIGDIV(XformAppelante, PanneauPosTop, 1,
                                              infotitre, infolabel, "",
                                              textebtnAnnuler, textebtnOk, "", "",
                                              0, 0, extra, bip, ref temp, ref Signature);
                System.Windows.Forms.Application.DoEvents();
                return Result;
            }
            /******************************************************************************
            *                          SIGNATURE  GRAPHIQUE    --->    CA5
            *
            *
            ******************************************************************************/

            internal static bool DESSINERUNPOINT(PictureBox XPictureBox, int Ox, int Oy,
                     Color CouleurFond, Color CouleurTrait)
            {
                SolidBrush MonPinceau = null;
                Graphics MonDessin = null;
                bool ok;
                // A null PictureBox returns false without drawing anything.
                if (XPictureBox != null)
                {
                    ok = true;
                    MonDessin = null;
                    MonPinceau = null;
                    try
                    {
                        // The bitmap is created on the first point, sized to the box and filled
                        // with CouleurFond; after that, CouleurFond is ignored and drawing adds to
                        // the existing image.
                        if ((XPictureBox.Image == null))
                        {
                            XPictureBox.Image = new Bitmap(XPictureBox.Width, XPictureBox.Height);
                            MonPinceau = new SolidBrush(CouleurFond);
                            MonDessin = Graphics.FromImage(XPictureBox.Image);
                            MonDessin.FillRectangle(MonPinceau, 0, 0, XPictureBox.Width, XPictureBox.Height);
                            // The background brush is disposed and set to null so that the cleanup
                            // below does not dispose it a second time.
                            MonPinceau.Dispose();
                            MonPinceau = null;
                        }
                        else
                        {
                            MonDessin = Graphics.FromImage(XPictureBox.Image);
                        }
                        MonPinceau = new SolidBrush(CouleurTrait);
                        // A 3 by 3 square centred on the point: (10,20) fills x 9 to 11 and y 19
                        // to 21.
                        MonDessin.FillRectangle(MonPinceau, Ox - 1, Oy - 1, 3, 3);
                        // The image is changed in memory, so the box has to be invalidated before
                        // it repaints the new point.
                        XPictureBox.Invalidate();
                    }
                    catch (Exception E)
                    {
                        // Drawing errors only turn into a false return; the cleanup after the
                        // catch still runs because the exception is swallowed.
                        object TempObject2 = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
                        Borland.Delphi.Units.System.ExceptObject = TempObject2;
                        ok = false;
                        Borland.Delphi.Units.System.ExceptObject = null;
                    }
                    if (MonDessin != null)
                    {
                        MonDessin.Dispose();
                    }
                    if (MonPinceau != null)
                    {
                        MonPinceau.Dispose();
                    }
                }
                else
                {
                    ok = false;
                }
                bool Result = ok;
                return Result;
            }

            /// <summary>
            /// Draws one signature segment from (Oxp,Oyp) to (Ox,Oy), creating and filling the
            /// bitmap on first use in the same way as DESSINERUNPOINT.
            /// </summary>
            internal static bool DESSINERUNELIGNE(PictureBox XPictureBox, int Oxp, int Oyp, int Ox, int Oy,
                                        Color CouleurFond, Color CouleurTrait)
            {
                bool Result;
                Graphics MonDessin = null;
                Pen MonPinceau = null;
                bool ok;
                if (XPictureBox != null)
                {
                    ok = true;
                    MonDessin = null;
                    MonPinceau = null;
                    // Background brush, set only when the bitmap is created here, and disposed
                    // after the try block.
                    SolidBrush PourFond = null;
                    try
                    {
                        if ((XPictureBox.Image == null))
                        {
                            XPictureBox.Image = new Bitmap(XPictureBox.Width, XPictureBox.Height);
                            PourFond = new SolidBrush(CouleurFond);
                            MonDessin = Graphics.FromImage(XPictureBox.Image);
                            MonDessin.FillRectangle(PourFond, 0, 0, XPictureBox.Width, XPictureBox.Height);
                        }
                        else
                        {
                            MonDessin = Graphics.FromImage(XPictureBox.Image);
                        }
                        // One-pixel pen: the segment is drawn nine times, at its own position and
                        // shifted by one pixel in each of the eight directions, giving a stroke
                        // about three pixels thick; (0,0) to (10,0) is also drawn at y -1 and y
                        // +1.
                        MonPinceau = new Pen(CouleurTrait);
                        MonDessin.DrawLine(MonPinceau, Oxp, Oyp, Ox, Oy);
                        MonDessin.DrawLine(MonPinceau, Oxp - 1, Oyp - 1, Ox - 1, Oy - 1);
                        MonDessin.DrawLine(MonPinceau, Oxp + 1, Oyp - 1, Ox + 1, Oy - 1);
                        MonDessin.DrawLine(MonPinceau, Oxp - 1, Oyp + 1, Ox - 1, Oy + 1);
                        MonDessin.DrawLine(MonPinceau, Oxp + 1, Oyp + 1, Ox + 1, Oy + 1);
                        MonDessin.DrawLine(MonPinceau, Oxp,     Oyp - 1, Ox,     Oy - 1);
                        MonDessin.DrawLine(MonPinceau, Oxp,     Oyp + 1, Ox,     Oy + 1);
                        MonDessin.DrawLine(MonPinceau, Oxp - 1, Oyp,     Ox - 1, Oy);
                        MonDessin.DrawLine(MonPinceau, Oxp + 1, Oyp,     Ox + 1, Oy);
                        // The image is changed in memory, so the box has to be invalidated before
                        // it repaints the new segment.
                        XPictureBox.Invalidate();
                    }
                    catch (Exception E)
                    {
                        object TempObject4 = ((E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E);
                        Borland.Delphi.Units.System.ExceptObject = TempObject4;
                        ok = false;
                        Borland.Delphi.Units.System.ExceptObject = null;
                    }
                    // Graphics, background brush and pen are disposed here, after the try/catch,
                    // whether or not drawing succeeded.
                    if (MonDessin != null)
                    {
                        MonDessin.Dispose();
                    }
                    if (PourFond != null)
                    {
                        PourFond.Dispose();
                    }
                    if (MonPinceau != null)
                    {
                        MonPinceau.Dispose();
                    }
                }
                else
                {
                    ok = false;
                }
                Result = ok;
                return Result;
            }

            /// <summary>
            /// Returns two uppercase hex characters for 0 to 255 and sets ok; out-of-range input
            /// returns "00" with ok false.
            /// </summary>
            internal static string CONVBYTETOHEX(int cari, ref bool ok)
            {
                string Result;
                if (((cari < 0) || (cari > 255)))
                {
                    ok = false;
                    Result = "00";
                }
                else
                {
                    ok = true;
                    // The two ends of the range are returned directly.
                    if (cari == 255)
                    {
                        Result = "FF";
                    }
                    else if (cari == 0)
                    {
                        Result = "00";
                    }
                    else
                    {
                        // High nibble: the value divided by 16, truncated; 171 gives 10, that is
                        // 'A'.
                        int premier = (int)Borland.Delphi.Units.System.Trunc((double)((double)cari / (double)16));
                        char p;
                        switch (premier)
                        {
                            case 0:
                                p = '0';
                                break;
                            case 1:
                                p = '1';
                                break;
                            case 2:
                                p = '2';
                                break;
                            case 3:
                                p = '3';
                                break;
                            case 4:
                                p = '4';
                                break;
                            case 5:
                                p = '5';
                                break;
                            case 6:
                                p = '6';
                                break;
                            case 7:
                                p = '7';
                                break;
                            case 8:
                                p = '8';
                                break;
                            case 9:
                                p = '9';
                                break;
                            case 10:
                                p = 'A';
                                break;
                            case 11:
                                p = 'B';
                                break;
                            case 12:
                                p = 'C';
                                break;
                            case 13:
                                p = 'D';
                                break;
                            case 14:
                                p = 'E';
                                break;
                            case 15:
                                p = 'F';
                                break;
                            default:
                                p = '0';
                                break;
                        };
                        // An exact multiple of 16 has a zero low nibble, so "0" is appended: 160
                        // gives "A0".
                        if (((premier * Math.Pow(2, 4)) == cari))
                        {
                            Result = Borland.Delphi.Units.System.CharToStr(p) + "0";
                        }
                        else
                        {
                            Result = Borland.Delphi.Units.System.CharToStr(p);
                            // Low nibble is the remainder after the high nibble: 171 - 160 = 11,
                            // giving 'B' and the result "AB".
                            int deux = cari - (int)Borland.Delphi.Units.System.Trunc(16.0 * premier);
                            char d;
                            switch (deux)
                            {
                                case 0:
                                    d = '0';
                                    break;
                                case 1:
                                    d = '1';
                                    break;
                                case 2:
                                    d = '2';
                                    break;
                                case 3:
                                    d = '3';
                                    break;
                                case 4:
                                    d = '4';
                                    break;
                                case 5:
                                    d = '5';
                                    break;
                                case 6:
                                    d = '6';
                                    break;
                                case 7:
                                    d = '7';
                                    break;
                                case 8:
                                    d = '8';
                                    break;
                                case 9:
                                    d = '9';
                                    break;
                                case 10:
                                    d = 'A';
                                    break;
                                case 11:
                                    d = 'B';
                                    break;
                                case 12:
                                    d = 'C';
                                    break;
                                case 13:
                                    d = 'D';
                                    break;
                                case 14:
                                    d = 'E';
                                    break;
                                case 15:
                                    d = 'F';
                                    break;
                                default:
                                    d = '0';
                                    break;
                            };
                            Result = Borland.Delphi.Units.System.CharToStr(p) + Borland.Delphi.Units.System.CharToStr(d);
                        }
                    }
                }
                return Result;
            }

            /// <summary>
            /// Parses exactly two uppercase hex characters into a byte; on any failure it returns 0
            /// with ok false.
            /// </summary>
            internal static byte CONVHEXTOBYTE(string DeuxCarHexa, ref bool ok)
            {
                // ok starts false so that null or wrong-length input fails without entering the
                // loop.
                ok = false;
                byte Result = 0;
                if (((DeuxCarHexa == null ? 0 : DeuxCarHexa.Length) == 2))
                {
                    ok = true;
                    // i runs over 1 and 2: the first character is weighted by 16 and the second by
                    // 1; the largest sum, 15*16+15, is 255 and fits the byte casts.
                    int i = 1;
                    do
                    {
                        byte facteur;
                        if ((i == 1))
                        {
                            facteur = 16;
                        }
                        else
                        {
                            facteur = 1;
                        }
                        // Only '0' to '9' and 'A' to 'F' are accepted: "1F" gives 16+15 = 31,
                        // while "1f" stops at the second character and returns 0 with ok false.
                        switch (DeuxCarHexa[i - 1])
                        {
                            case '1':
                                // "1"
                                Result = (byte)(Result + (1 * facteur));
                                break;
                            case '2':
                                // "2"
                                Result = (byte)(Result + (2 * facteur));
                                break;
                            case '3':
                                // "3"
                                Result = (byte)(Result + (3 * facteur));
                                break;
                            case '4':
                                // "4"
                                Result = (byte)(Result + (4 * facteur));
                                break;
                            case '5':
                                // "5"
                                Result = (byte)(Result + (5 * facteur));
                                break;
                            case '6':
                                // "6"
                                Result = (byte)(Result + (6 * facteur));
                                break;
                            case '7':
                                // "7"
                                Result = (byte)(Result + (7 * facteur));
                                break;
                            case '8':
                                // "8"
                                Result = (byte)(Result + (8 * facteur));
                                break;
                            case '9':
                                // "9"
                                Result = (byte)(Result + (9 * facteur));
                                break;
                            case 'A':
                                // "A"
                                Result = (byte)(Result + (10 * facteur));
                                break;
                            case 'B':
                                // "B"
                                Result = (byte)(Result + (11 * facteur));
                                break;
                            case 'C':
                                // "C"
                                Result = (byte)(Result + (12 * facteur));
                                break;
                            case 'D':
                                // "D"
                                Result = (byte)(Result + (13 * facteur));
                                break;
                            case 'E':
                                // "E"
                                Result = (byte)(Result + (14 * facteur));
                                break;
                            case 'F':
                                // "F"
                                Result = (byte)(Result + (15 * facteur));
                                break;
                            case '0':
                                break;
                            default:
                                ok = false;
                                break;
                        };
                        // An invalid character ends the loop at once, and the partial sum is
                        // replaced by 0 below.
                        if (!ok)
                        {
                            break;
                        }
                        i++;
                    } while (!(i == 3));
                }
                if (!ok)
                {
                    Result = 0;
                }
                return Result;
            }

            /// <summary>
            /// Returns the current tick if the stored tick is recent enough, else 0, so a caller
            /// can store the result and pass it back as its next argument.
            /// </summary>
            internal static int TICKCOMPARE(int DernierTickErreur)
            {
                int Result;
                // 0 means no tick is stored and is returned unchanged.
                if ((DernierTickErreur != 0))
                {
                    Result = Environment.TickCount;
                    // A tick count of exactly 0 is bumped to 1 so that a live result is never
                    // taken for no tick.
                    if ((Result == 0))
                    {
                        Result = 1;
                    }
                    // Widened to long so that adding 100 to a stored tick near int.MaxValue cannot
                    // overflow.
                    long NouvDernierTickErreur = DernierTickErreur;
                    // Both ticks negative: with stored -5000, now -4950 returns -4950; now -5100
                    // is earlier and returns 0; stored -50 gives -50 + 100 = 50, which is not
                    // negative, so the result is 0.
                    if ((Result < 0))
                    {
                        if ((NouvDernierTickErreur < 0))
                        {
                            if ((Result > NouvDernierTickErreur))
                            {
                                NouvDernierTickErreur = NouvDernierTickErreur + 100;
                                if ((NouvDernierTickErreur >= 0))
                                {
                                    DernierTickErreur = 0;
                                }
                                else
                                {
                                    if ((Result > NouvDernierTickErreur))
                                    {
                                        DernierTickErreur = 0;
                                    }
                                    else
                                    {
                                        DernierTickErreur = Result;
                                    }
                                }
                            }
                            else if ((Result == NouvDernierTickErreur))
                            {
                                DernierTickErreur = Result;
                            }
                            else
                            {
                                DernierTickErreur = 0;
                            }
                        }
                        else
                        {
                            DernierTickErreur = 0;
                        }
                    }
                    else if ((NouvDernierTickErreur < 0))
                    {
                        DernierTickErreur = 0;
                    }
                    else
                    {
                        // Both non-negative: with stored 5000, now 5050 returns 5050, while now
                        // 5100 or later returns 0 because the test is strictly less than.
                        NouvDernierTickErreur = NouvDernierTickErreur + 100;
                        if ((Result < NouvDernierTickErreur))
                        {
                            DernierTickErreur = Result;
                        }
                        else
                        {
                            DernierTickErreur = 0;
                        }
                    }
                }
                Result = DernierTickErreur;
                return Result;
            }
            public static void Initialisation()
            {
                // Defaults: enter and auto beep flags on, auto laser on, no read delay,
                // presentation and test off.
                VG_GEnterValide = true;
                VG_Gautobeepval = true;
                VG_GautoLaser = true;
                VG_GDelaiLct = 0;
                VG_GPresentation = false;
                VG_GTest = false;
                // Passes the globals themselves in assign mode; on the first run they are all 0,
                // so this stores delta 0, minimum 40 and maximum 400, and a later call checks the
                // current values again.
                BOITESAISECABSIGDEFAUT(true, ref VG_GDeltaSigPoints, ref VG_GMinSigPoints, ref VG_GMaxSigPoints);
            }
            /// <summary>
            /// Runs the class constructors of the units this one calls before Initialisation, so
            /// their static state is ready first.
            /// </summary>
            static FboitesSaisiesCabSig()
            {
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FRegles.Units.FRegles).TypeHandle);
                Initialisation();
            }
        }
    }
}
