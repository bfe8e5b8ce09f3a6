/*
 * Keeps the shared state behind a modal barcode list-entry dialog: one cached FormBoitesListeCab
 * instance, four colour settings, and flags for beep, automatic laser and a one-shot display
 * delay. Callers adjust the settings through the colour accessors and the AUTOLISTECAB* setters.
 * They then call BOITELISTECABDIV, or BOITELISTECABSIMPLE, which forwards to it, to show the
 * dialog. BOITELISTECABDIV uses BOITELISTECABGEN to create or reuse the form, hands every
 * parameter to its AFFICHEFORM and shows it modally. It returns the typed text, with the starting
 * line passed back through ligficdeb. TICKCOMPARE is a separate helper that keeps an error tick
 * pending for 100 ms.
 */
using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing;

namespace FBoitesListeCab.Units
{
    public sealed class FBoitesListeCab
    {
        /// <summary>
        /// Single form instance shared by every call; BOITELISTECABGEN replaces it with a new one
        /// when it is null or when its VG_FisDisposedCF flag is set.
        /// </summary>
        internal static FormBoitesListeCab FormBoiteListeCab;

        // Variables globales
        internal static bool VG_Gautobeepval;           // Indicateur valeur douteuse
        internal static bool VG_GautoLaser;             // Indicateur sortie auto du laser a la validation de la saisie
        /// <summary>
        /// Clamped to 5000 by AUTOLISTECABSOFTTRIGGER and set back to 0 by BOITELISTECABDIV after
        /// each display, so a delay applies to one dialog only.
        /// </summary>
        internal static int VG_GDelaiLct;              // Indicateur delai d'affichage en millisecondes (=0: aucun timer demarre)
        internal static bool VG_GPresentation;          // True: presentation
        /// <summary>
        /// Colour fields start as Color.Empty and change only through the BOITELISTECAB*COLOR
        /// accessors; Initialisation does not reset them.
        /// </summary>
        internal static System.Drawing.Color VG_GFondBackColor;
        internal static System.Drawing.Color VG_GInputBackColor;
        internal static System.Drawing.Color VG_GTitreBackColor;
        internal static System.Drawing.Color VG_GTitreColor;

        /// <summary>
        /// Colours are cleared first, then RunClassConstructor forces the static constructors of
        /// the listed units to run in this order, so those units are initialised before
        /// Initialisation sets the flags here.
        /// </summary>
        static FBoitesListeCab()
        {
            VG_GFondBackColor = System.Drawing.Color.Empty;
            VG_GInputBackColor = System.Drawing.Color.Empty;
            VG_GTitreBackColor = System.Drawing.Color.Empty;
            VG_GTitreColor = System.Drawing.Color.Empty;

            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FboitesListe.Units.FboitesListe).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FboitesAutres.Units.FboitesAutres).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FMateriel.Units.FMateriel).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FRegles.Units.FRegles).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FListeChoix.Units.FListeChoix).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FBase.Units.FBase).TypeHandle);

            Initialisation();
        }

        /// <summary>
        /// Mode 1 resets the title background to Color.Empty, Mode 2 stores TitreBackColor, and any
        /// other mode leaves it unchanged, so Mode 0 simply reads it; the value in force after the
        /// call is returned. The three accessors below apply the same Mode rule to their own field.
        /// </summary>
        public static System.Drawing.Color BOITELISTECABTITREBACKCOLOR(byte Mode, System.Drawing.Color TitreBackColor)
        {
            if (Mode == 1)
            {
                VG_GTitreBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GTitreBackColor = TitreBackColor;
            }
            return VG_GTitreBackColor;
        }

        public static System.Drawing.Color BOITELISTECABTITRECOLOR(byte Mode, System.Drawing.Color TitreColor)
        {
            if (Mode == 1)
            {
                VG_GTitreColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GTitreColor = TitreColor;
            }
            return VG_GTitreColor;
        }

        public static System.Drawing.Color BOITELISTECABINPUTBACKCOLOR(byte Mode, System.Drawing.Color InputBackColor)
        {
            if (Mode == 1)
            {
                VG_GInputBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GInputBackColor = InputBackColor;
            }
            return VG_GInputBackColor;
        }

        public static System.Drawing.Color BOITELISTECABFONDBACKCOLOR(byte Mode, System.Drawing.Color FondBackColor)
        {
            if (Mode == 1)
            {
                VG_GFondBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GFondBackColor = FondBackColor;
            }
            return VG_GFondBackColor;
        }

        /// <summary>
        /// Sets the delay for the next display. A positive value whose last decimal digit is 9 also
        /// turns presentation mode on, and that digit is tested before the clamp to 5000. Example:
        /// 1509 gives delay 1509 with presentation on, 7009 gives 5000 with presentation on, 2000
        /// gives 2000 with presentation off, and 0 or a negative value gives 0 with presentation
        /// off.
        /// </summary>
        public static void AUTOLISTECABSOFTTRIGGER(int DelaiLct)
        {
            string ch;

            if (DelaiLct > 0)
            {
                // ch is built from a positive number, so it is never null or empty, and the index
                // always picks its last digit.
                ch = "" + DelaiLct;
                if (ch[(ch != null ? ch.Length : 0) - 1] == '9')
                {
                    VG_GPresentation = true;
                }
                else
                {
                    VG_GPresentation = false;
                }
                if (DelaiLct > 5000)
                {
                    DelaiLct = 5000;
                }
            }
            else
            {
                DelaiLct = 0;
                VG_GPresentation = false;
            }
            VG_GDelaiLct = DelaiLct;
        }

        public static void AUTOLISTECABBEEPVAL(bool actif)
        {
            VG_Gautobeepval = actif;
        }

        /// <summary>
        /// BOITELISTECABDIV reads this flag to switch barcode reading on before a display and off
        /// again afterwards.
        /// </summary>
        public static void AUTOLISTECABLASER(bool actif)
        {
            VG_GautoLaser = actif;
        }

        // Gestion DernierTickErreur
        internal static int TICKCOMPARE(int DernierTickErreur)
        {
            // Returns 0 when DernierTickErreur is 0 or its 100 ms window has passed, otherwise the
            // current tick count. Example with non-negative ticks: stored 1000, now 1050 returns
            // 1050 (still waiting); now 1100 returns 0. The nonzero value returned is the current
            // tick, not the stored one.
            int result = 0;
            long val;

            if (DernierTickErreur != 0)
            {
                result = Environment.TickCount;
                // A tick of 0 is moved to 1 because 0 is the value meaning no pending error.
                if (result == 0)
                {
                    result = 1;
                }
                val = DernierTickErreur;
                // Environment.TickCount is a signed int that turns negative after about 24.9 days
                // of uptime; whenever the current and stored ticks have different signs, the
                // result is 0.
                if (result < 0)
                {
                    if (val < 0)
                    {
                        // Both ticks negative and current later than stored: waiting continues
                        // only while current is at most stored + 100, e.g. stored -200, now -150
                        // returns -150, now -50 returns 0.
                        if (result > val)
                        {
                            val += 100;
                            if (val >= 0)
                            {
                                DernierTickErreur = 0;                             // Annulation message transite + Retour message tout de suite
                            }
                            else
                            {
                                if (result > val)
                                {
                                    DernierTickErreur = 0;                         // Annulation message transite + Retour message tout de suite
                                }
                                else
                                {
                                    DernierTickErreur = result;                    // Attente false
                                }
                            }
                        }
                        else if (result == val)
                        {
                            DernierTickErreur = result;                         // Attente false
                        }
                        else
                        {
                            // Reached when the current negative tick is below the stored one.
                            DernierTickErreur = 0;                              // Annulation message transite + Retour message tout de suite
                        }
                    }
                    else
                    {
                        DernierTickErreur = 0;                                  // Annulation message transite + Retour message tout de suite
                    }
                }
                else if (val < 0)
                {
                    DernierTickErreur = 0;                                      // Annulation message transite + Retour message tout de suite
                }
                else
                {
                    // Both ticks non-negative: with stored 1000 the result stays nonzero up to
                    // tick 1099.
                    val += 100;
                    if (result < val)
                    {
                        DernierTickErreur = result;                             // Attente true
                    }
                    else
                    {
                        DernierTickErreur = 0;                                  // Annulation message transite + Retour message tout de suite
                    }
                }
            }
            result = DernierTickErreur;
            return result;
        }

        /// <summary>
        /// With creation true, builds the shared form if none is usable. With false, marks the
        /// existing form disposed and disposes it; a second false call does nothing, because the
        /// flag is tested first. Returns false only when an exception is caught.
        /// </summary>
        public static bool BOITELISTECABGEN(bool creation)
        {
            // Boite de listes sur code barre
            bool result = true;
            try
            {
                if (creation == true)
                {
                    if (FormBoiteListeCab == null)
                    {
                        FormBoiteListeCab = new FormBoitesListeCab();
                    }
                    else if (FormBoiteListeCab.VG_FisDisposedCF)
                    {
                        FormBoiteListeCab = new FormBoitesListeCab();
                    }
                }
                else if ((FormBoiteListeCab != null) && (!FormBoiteListeCab.VG_FisDisposedCF))
                {
                    // The flag is set before Dispose, so a later creation call sees the form as
                    // gone and builds a new one.
                    FormBoiteListeCab.VG_FisDisposedCF = true;
                    FormBoiteListeCab.Dispose();
                }
            }
            catch (Exception tmpU)
            {
                // Throwables that are not Exception arrive wrapped in RuntimeWrappedException and
                // are unwrapped; the object sits in fx only briefly and is cleared before false is
                // returned.
                object e = tmpU is RuntimeWrappedException ? ((RuntimeWrappedException)tmpU).WrappedException : tmpU;
                Borland.Delphi.Units.System.fx = e;
                result = false;
                Borland.Delphi.Units.System.fx = null;
            }
            return result;
        }

        /// <summary>
        /// A null icon is ignored; a non-null icon is applied to the shared form, which is created
        /// first if needed.
        /// </summary>
        public static void BOITELISTECABICONE(System.Drawing.Icon XIcon)
        {
            if (XIcon != null && BOITELISTECABGEN(true) == true)
            {
                FormBoiteListeCab.Icon = XIcon;
            }
        }

        // Procedure principale
        internal static string BOITELISTECABDIV(System.Windows.Forms.Form XformAppelante, byte PanneauType, int PanneauPosTop, string Infotitre, string InfoLabel, string saisie, string TexteASaisir, string PathNomFic, string StructFic, string CouleurscolFic, int EchoColFic, int LgenregFic, int PosLigFic, int PosCarLigFic, int LgCarLigFic, int TypeCarFic, string listecarautorise, int lgmin, int lgmax, string PathNomFicRech, string ListeColFicRech, int LgEnregFicRech, int PosCarLigFicRech, int LgCarLigFicRech, int PosExtLigFicRech, int LgExtLigFicRech, int TypeCarFicRech, int ModeFicRech, string MsgErr, uint extra, byte bip, ref string ligficdeb)
        {
            // Every failure or cancel returns the same value. When bit 0 of extra is set it is a
            // one-character string holding '\0', otherwise an empty string, so a cancel differs
            // from an accepted empty entry only in that mode. The reset steps at the end run on
            // every path.
            string result;
            if (BOITELISTECABGEN(true) == true)
            {
                if (FormBoiteListeCab.AFFICHEFORM(XformAppelante, PanneauType, PanneauPosTop, Infotitre, InfoLabel, saisie, TexteASaisir, PathNomFic, StructFic, CouleurscolFic, EchoColFic, LgenregFic, PosLigFic, PosCarLigFic, LgCarLigFic, TypeCarFic, listecarautorise, lgmin, lgmax, PathNomFicRech, ListeColFicRech, LgEnregFicRech, PosCarLigFicRech, LgCarLigFicRech, PosExtLigFicRech, LgExtLigFicRech, TypeCarFicRech, ModeFicRech, MsgErr, extra, bip) == true)
                {
                    // With auto laser on, barcode reading is switched on for panel types 2 and 3
                    // and explicitly off for every other type before the dialog is shown.
                    if (VG_GautoLaser == true)
                    {
                        if (PanneauType == 2 || PanneauType == 3)
                        {
                            FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(true, FDecodeurGen.TypeDeDevice.Barcode);
                        }
                        else
                        {
                            FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(false, FDecodeurGen.TypeDeDevice.Barcode);
                        }
                    }
                    // A pending delay turns the backlight on and starts the form's timer only for
                    // panel types 2 and 3, but it is cleared for every panel type so it never
                    // carries into the next call.
                    if (VG_GDelaiLct > 0)
                    {
                        if (PanneauType == 2 || PanneauType == 3)
                        {
                            fgeneral.Units.fgeneral.BACKLIGHT(true);
                            FormBoiteListeCab.TIMERDELAILCTDEMARRE(VG_GDelaiLct);
                        }
                        VG_GDelaiLct = 0;
                    }
                    // On OK the typed text and the starting line come from the form's fields; any
                    // other dialog result is treated as a cancel.
                    if (FormBoiteListeCab.ShowDialog() == DialogResult.OK)
                    {
                        ligficdeb = FormBoiteListeCab.VG_Fligficdeb;
                        result = FormBoiteListeCab.VG_Ftextesaisi;
                    }
                    else
                    {
                        ligficdeb = "";
                        if ((extra & 1) == 1)
                        {
                            result = '\0'.ToString();
                        }
                        else
                        {
                            result = "";
                        }
                    }
                    // Runs after the dialog closes, whatever its result. SIP is called with false,
                    // barcode reading is switched off again when auto laser is on, and
                    // TIMERDELAILCTSTOP is called even when no timer was started.
                    fgeneral.Units.fgeneral.SIP(false);
                    if (VG_GautoLaser == true)
                    {
                        FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(false, FDecodeurGen.TypeDeDevice.Barcode);
                    }
                    FormBoiteListeCab.TIMERDELAILCTSTOP();
                }
                else
                {
                    // AFFICHEFORM returned false, so the dialog is never shown and the cancel
                    // value is returned.
                    ligficdeb = "";
                    if ((extra & 1) == 1)
                    {
                        result = '\0'.ToString();
                    }
                    else
                    {
                        result = "";
                    }
                }
            }
            else
            {
                // The form could not be created, so the cancel value is returned.
                ligficdeb = "";
                if ((extra & 1) == 1)
                {
                    result = '\0'.ToString();
                }
                else
                {
                    result = "";
                }
            }
            // Runs on every path, including failures: REGLECABACTIVE, a delay reset and a
            // DCDSOFTTRIGGER call with zeros. DoEvents then lets pending window messages run
            // before the result is returned.
            FRegles.Units.FRegles.REGLECABACTIVE();
            VG_GDelaiLct = 0;
            FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0, 0);
            Application.DoEvents();
            return result;
        }

        // Procedures secondaires
        public static string BOITELISTECABSIMPLE(System.Windows.Forms.Form XformAppelante, byte PanneauType, int PanneauPosTop, string Infotitre, string InfoLabel, string saisie, string TexteASaisir, string PathNomFic, string StructFic, string CouleurscolFic, int EchoColFic, int LgenregFic, int PosLigFic, int PosCarLigFic, int LgCarLigFic, int TypeCarFic, string listecarautorise, int lgmin, int lgmax, string ListeColFicRech, int ModeFicRech, string MsgErr, uint extra, byte bip, ref string ligficdeb)
        {
            // Uses the main file as the search file as well. PathNomFic, LgenregFic and TypeCarFic
            // fill their Rech counterparts, and PosCarLigFic and LgCarLigFic fill both the
            // character and the extension position and length slots.
            string result = BOITELISTECABDIV(XformAppelante, PanneauType, PanneauPosTop, Infotitre, InfoLabel, saisie, TexteASaisir, PathNomFic, StructFic, CouleurscolFic, EchoColFic, LgenregFic, PosLigFic, PosCarLigFic, LgCarLigFic, TypeCarFic, listecarautorise, lgmin, lgmax, PathNomFic, ListeColFicRech, LgenregFic, PosCarLigFic, LgCarLigFic, PosCarLigFic, LgCarLigFic, TypeCarFic, ModeFicRech, MsgErr, extra, bip, ref ligficdeb);
            return result;
        }

        /// <summary>
        /// Sets the flag defaults: beep and auto laser on, no delay, presentation off; colours and
        /// the shared form are left as they are. Called by the static constructor, and it can be
        /// called again to restore these defaults.
        /// </summary>
        public static void Initialisation()
        {
            // Valeurs initiales

            VG_Gautobeepval = true;
            VG_GautoLaser = true;
            VG_GDelaiLct = 0;
            VG_GPresentation = false;
        }
    }
}
