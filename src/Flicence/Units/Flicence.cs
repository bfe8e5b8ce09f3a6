/*
 * Groups the license dialog's support code: five color settings held in static fields, key
 * handling, writing the license file, reading a device identifier, and showing the license dialog.
 * Each color setter resets, stores or just reads its field according to a mode byte.
 * ECRITLICENCELIC normalizes and length-checks two strings before replacing the license file with
 * one line. LITIDENTIFIANT tries up to two sources for an identifier and reports which one
 * succeeded through a status byte. BOITELICENCE builds a fresh dialog on each call, shows it
 * modally and disposes it afterwards.
 */
using System;
using Borland.Delphi;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using fgeneral.Units;

namespace Flicence.Units
{
    public sealed class Flicence
    {
        // Valeurs de couleurs dans la boite licence
        // paramétrage couleurs des boites
        internal static Color VG_GFondBackColor = Color.Empty;
        /// <summary>
        /// Each color starts as Color.Empty and changes only through its setter method below.
        /// </summary>
        internal static Color VG_GBoutonsBackColor = Color.Empty;
        internal static Color VG_GInputBackColor = Color.Empty;
        internal static Color VG_GTitreBackColor = Color.Empty;
        internal static Color VG_GTitreColor = Color.Empty;

        /// <summary>
        /// Configure la couleur d'arrière-plan du titre
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="TitreBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITELICENCETITREBACKCOLOR(byte Mode, Color TitreBackColor)
        {
            // Mode 1 resets the field to Color.Empty and mode 2 stores the argument. Other modes
            // change nothing, and the current value is returned in every case.
            switch (Mode)
            {
                case 1:
                    VG_GTitreBackColor = Color.Empty;
                    break;
                case 2:
                    VG_GTitreBackColor = TitreBackColor;
                    break;
            }
            Color result = VG_GTitreBackColor;
            return result;

        }

        /// <summary>
        /// Configure la couleur d'avant-plan du titre
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="TitreColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITELICENCETITRECOLOR(byte Mode, Color TitreColor)
        {
            // Same mode rules as the title background setter.
            switch (Mode)
            {
                case 1:
                    VG_GTitreColor = Color.Empty;
                    break;
                case 2:
                    VG_GTitreColor = TitreColor;
                    break;
            }
            Color result = VG_GTitreColor;
            return result;

        }

        /// <summary>
        /// Configure la couleur d'arrière-plan des champs input
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="InputBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITELICENCEINPUTBACKCOLOR(byte Mode, Color InputBackColor)
        {
            // Same mode rules: 1 resets, 2 stores, and any other value only reads.
            switch (Mode)
            {
                case 1:
                    VG_GInputBackColor = Color.Empty;
                    break;
                case 2:
                    VG_GInputBackColor = InputBackColor;
                    break;
            }
            Color result = VG_GInputBackColor;
            return result;

        }


        /// <summary>
        /// Configure la couleur d'arrière-plan des zones de boutons 
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="BtnBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITELICENCEBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
        {
            switch (Mode)
            {
                case 1:
                    VG_GBoutonsBackColor = Color.Empty;
                    break;
                case 2:
                    VG_GBoutonsBackColor = BtnBackColor;
                    break;
            }
            Color result = VG_GBoutonsBackColor;
            return result;
        }


        /// <summary>
        /// Configure la couleur d'arrière-plan de la fenêtre
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="FondBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITELICENCEFONDBACKCOLOR(byte Mode, Color FondBackColor)
        {
            switch (Mode)
            {
                case 1:
                    VG_GFondBackColor = Color.Empty;
                    break;
                case 2:
                    VG_GFondBackColor = FondBackColor;
                    break;
            }
            Color result = VG_GFondBackColor;
            return result;

        }

        /// <summary>
        /// Contrôle des touches spéciales
        /// </summary>
        /// <param name="carcode"> touche pressée</param> 
        /// <param name="btn">form ou bouton</param>
        internal static bool TOUCHEX(ushort carcode, bool btn)
        {
            bool Result = false;
            // TOUCHEACTION turns the key code into an action number. Only actions 2, 3 and 4 can
            // lead to a character being sent, and the result tells whether one was sent.
            byte Action = fgeneral.Units.fgeneral.TOUCHEACTION(carcode);

            switch (Action)
            {
                case 2: // echap
                    Result = true;
                    // Sends the escape character.
                    fgeneral.Units.fgeneral.ENVOITOUCHE('\u001B');
                    break;
                case 3: // maj + tab
                    // Action 3 sends a backspace only when btn is false. On a button it returns
                    // false and sends nothing.
                    if (!btn)
                    {
                        Result = true;
                        fgeneral.Units.fgeneral.ENVOITOUCHE('\b');
                    }
                    break;
                case 4:
                    Result = true;
                    // Action 4 sends a tab character.
                    fgeneral.Units.fgeneral.ENVOITOUCHE('\t');
                    break;
            }
            bool TOUCHEX = Result;

            return TOUCHEX;


        }


        internal static byte ECRITLICENCELIC(string infoversion, string infocode)
        {

            byte Result;
            // Both strings pass through SUPESPACE and then MAJUS before their lengths are checked.
            infoversion = fgeneral.Units.fgeneral.SUPESPACE(infoversion, 0);
            infocode = fgeneral.Units.fgeneral.SUPESPACE(infocode, 0);
            infoversion = fgeneral.Units.fgeneral.MAJUS(infoversion);
            infocode = fgeneral.Units.fgeneral.MAJUS(infocode);
            // A null string counts as length 0. The version is checked first, so when both strings
            // are wrong the result is 1.
            if ((infoversion?.Length ?? 0) != 8)
            {
                Result = 1;
            } // ERREUR PAS 8 CARACTERES
            else if ((infocode?.Length ?? 0) != 10)
            {
                Result = 2;
            } // ERREUR PAS 10 CARACTERES
            else
            {
                Result = 0;
                // The license file sits in the directory held in VG_GRepProg. It is deleted first
                // so that the single line written next replaces any earlier content.
                string LicenceFichier = FDeclar.Units.FDeclar.VG_GRepProg + @"\" + "StockInPDA" + ".Lic";
                fgeneral.Units.fgeneral.EFFACEFIC(LicenceFichier);
                // The line is the fixed prefix, the version and the code joined by hyphens. For
                // example, version ABCDEFGH and code 0123456789 give the prefix followed by
                // -ABCDEFGH-0123456789.
                fgeneral.Units.fgeneral.ECRITLIGFIC(LicenceFichier, "STKPDA" + "-" + infoversion + "-" + infocode);
            }

            byte ECRITLICENCELIC = Result;
            return ECRITLICENCELIC;
        }

        internal static byte LITIDENTIFIANT(ref string identifiant)
        {
            byte Result;
            // identifiant is cleared first, so every path that ends without success leaves it
            // empty.
            identifiant = "";

            // Returns 0 when TPPDA is false and 100 when TPIDENTITE yields 65535. Otherwise it
            // returns 1 when TPNOSERIE supplied the identifier, 2 when LITUUID did, and 101 when
            // neither gave a value.
            if (fgeneral.Units.fgeneral.TPPDA())
            {
                if (fgeneral.Units.fgeneral.TPIDENTITE() != 65535)
                {
                    string identifiantx;
                    // When TPCONSTRUCTEUR returns 2, an empty result from TPNOSERIE falls back to
                    // LITUUID. Otherwise TPNOSERIE is the only source.
                    if (fgeneral.Units.fgeneral.TPCONSTRUCTEUR() == 2)
                    {
                        Result = 1;
                        identifiantx = fgeneral.Units.fgeneral.TPNOSERIE();
                        if (string.IsNullOrEmpty(identifiantx))
                        {
                            Result = 2;
                            identifiantx = fgeneral.Units.fgeneral.LITUUID();
                        }
                    }
                    else
                    {
                        Result = 1;
                        identifiantx = fgeneral.Units.fgeneral.TPNOSERIE();
                    }
                    // A null or empty final value gives 101 and leaves identifiant empty.
                    if (string.IsNullOrEmpty(identifiantx)) Result = 101;
                    else
                        identifiant = identifiantx;
                }
                else
                {
                    Result = 100;
                }
            }
            else
            {
                Result = 0;
            }

            byte LITIDENTIFIANT = Result;
            return LITIDENTIFIANT;
        }


        /// <summary>
        /// Always returns an empty string.
        /// </summary>
        public static string VINFOV()
        {
            string Result = "";
          
            return Result;
        } 

        /// <summary>
        /// Ignores the incoming values, sets datelimite to empty and msg to a fixed text, and
        /// always returns 0.
        /// </summary>
        internal static byte RECHERCHELICENCE(ref string datelimite, ref string msg)
        {
            datelimite = "";
            msg = "Licence sous Emulation PC";
            byte Result = 0;
            return Result;
        }


        //-----------------------------------------------------------------
        public static bool BOITELICENCE(System.Windows.Forms.Form XformAppelante, int panneautop)
        {
            // A new dialog is built on every call and disposed at the end, rather than being kept
            // in a static field.
            FormLicence BLicence;
            bool Result;
            try
            {
                BLicence = new FormLicence();
                BLicence.CREERFORM(XformAppelante, panneautop);
                BLicence.ShowDialog();

                // Only an OK dialog result gives true; closing the dialog any other way gives
                // false.
                if (BLicence.DialogResult == System.Windows.Forms.DialogResult.OK)
                {
                    Result = true;
                }
                else
                    Result = false;

                // SIP(false) and DoEvents run after the dialog closes and before it is disposed.
                fgeneral.Units.fgeneral.SIP(false);
                System.Windows.Forms.Application.DoEvents();

                BLicence.Dispose();
                TObjectHelper.Free( BLicence);
            }
            catch (System.Exception E)
            {
                // Any exception during creation, display or disposal makes the method return
                // false.
                Object FErr = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                Borland.Delphi.Units.System.fx = FErr;
                Result = false;
                Borland.Delphi.Units.System.fx = null;
            }

            return Result;
        }


        private sealed class VariablesUnite
        {
            private FormLicence FormLicence;
        }

        //  ----------------   Constructeur statique de la classe

        /// <summary>
        /// Constructeur de la classe. Exécuté en première position
        /// </summary>
        static Flicence()
        {
            // Forces these classes' static constructors to run first, in this order, so their
            // static state is ready before InitialisationUnite runs.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FboitesDiverses.Units.FboitesDiverses).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FMateriel.Units.FMateriel).TypeHandle);
            InitialisationUnite();

        }

        /// <summary>
        /// Constructeur de la classe pour gérer l'initialisation de paramétrage pour
        /// obtenir un "lancer automatique" en début de procédure qui exécute bien les
        /// actions spécifiques de l'unit. Implémenté dans le constructeur statique.
        /// </summary>
        public static void InitialisationUnite()
        {

        }
    }
}
