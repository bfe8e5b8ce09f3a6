using System;
using Borland.Delphi;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using fgeneral.Units;

namespace FboitesAutres.Units
{
    public sealed class FboitesAutres
    {

        /// <summary>
        /// instance principale du formulaire général.
        /// </summary>
        internal static FormBoitesAutres formBoitesAutresGen = null;

        /// <summary>
        /// instance du formulaire pour la boite "affiche message timer".
        /// </summary>
        internal static FormBoitesAutres formdivmsg = null;

        /// <summary>
        /// empêche une nouvelle exécution de la fonction timer si elle a réussi à
        /// entrer alors que la fonction n'a pas finie son travail.
        /// </summary>
        internal static bool VG_GFormdivmsgtimerencours = false;

        /// <summary>
        /// Indique si l'aiguillage sur un bouton de la boite "avec menu" est valide
        /// ou non.
        /// </summary>
        internal static bool VG_GEnterValide = false;

        /// <summary>
        /// paramétrage couleurs des boites
        /// </summary>
        internal static Color VG_GFondBackColor = Color.Empty;
        /// <summary>
        /// Color.Empty in any of these settings means the caller has set nothing, and the box then
        /// falls back to its own default colour.
        /// </summary>
        internal static Color VG_GBoutonsBackColor = Color.Empty;
        internal static Color VG_GTitreBackColor = Color.Empty;
        internal static Color VG_GTitreColor = Color.Empty;

        /// <summary>
        /// Configure la couleur d'arrière-plan du titre
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="TitreBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITEAUTRESTITREBACKCOLOR(byte Mode, Color TitreBackColor)
        {
            // Mode 1 resets to Color.Empty and mode 2 stores the given colour. Any other value
            // leaves the setting as it is, so the call only reads the current colour back.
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
        public static Color BOITEAUTRESTITRECOLOR(byte Mode, Color TitreColor)
        {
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
        /// Configure la couleur d'arrière-plan des zones de boutons 
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="BtnBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITEAUTRESBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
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
        public static Color BOITEAUTRESFONDBACKCOLOR(byte Mode, Color FondBackColor)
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
        ///      création ou libération de mémoire de l'instance du formulaire.
        /// </summary>
        /// <param name="creation">si vrai création sinon destruction</param>
        ///<param name="Xfont"> font du formulaire</param>
        /// <returns> résultat (vrai, faux)</returns>     
        public static bool BOITEAUTRESGENFONT(bool creation, System.Drawing.Font Xfont)
        {
            // The method returns true after a creation or release that threw nothing, and false
            // when the try block threw.
            bool Result = false;
            bool fioknook = true;

            bool retour = fioknook;
            try
            {
                // Creation reuses the live form and rebuilds it only when it is null or has
                // already been flagged as disposed. Repeated calls therefore keep one shared
                // instance.
                if (creation == fioknook)
                {
                    if (formBoitesAutresGen == null)
                        formBoitesAutresGen = new FormBoitesAutres(Xfont);
                    else if (formBoitesAutresGen.VG_FisDisposedCF == fioknook)
                        formBoitesAutresGen = new FormBoitesAutres(Xfont);
                }
                else
                {
                    // The flag is set before Dispose so that the next creation request sees the
                    // instance as gone, even if Dispose throws partway.
                    if ((formBoitesAutresGen != null) && (!formBoitesAutresGen.VG_FisDisposedCF))
                    {
                        formBoitesAutresGen.VG_FisDisposedCF = true;
                        formBoitesAutresGen.Dispose();
                    }
                }

            }
            catch (System.Exception E)
            {
                // Exceptions thrown as non-Exception objects come wrapped in
                // RuntimeWrappedException, so the inner object is unwrapped. It is stored in fx
                // and then cleared, and the failure reaches the caller only as a false result.
                Object FErr = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                Borland.Delphi.Units.System.fx = FErr;
                retour = false;
                Borland.Delphi.Units.System.fx = null;
            }
            Result = retour;

            return Result;
        }

        public static bool BOITEAUTRESGEN(bool creation)
        {
            // A null font is passed through to the form constructor. Callers that need a specific
            // font use BOITEAUTRESGENFONT instead.
            bool Result = BOITEAUTRESGENFONT(creation, null);
            return Result;
        }

        public static void BOITEAUTRESICONE(System.Drawing.Icon XIcon)
        {
            bool fioktrue = true;
            // The icon is applied only when it is non-null and the shared form exists or could be
            // created. Otherwise the call does nothing.
            if ((XIcon != null) && (BOITEAUTRESGEN(fioktrue) == fioktrue))
                formBoitesAutresGen.Icon = XIcon;
        }


        /// <summary>
        /// This shows a single-button box in mode 3, with only the OK text filled in and the other
        /// button texts left empty. Nothing is returned because there is no choice to report.
        /// </summary>
        public static void BOITEASIMPLE(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnOk, uint extra, byte bip)
        {
            bool fioktrue = true;
            if (BOITEAUTRESGEN(fioktrue) == fioktrue)
            {
                formBoitesAutresGen.AFFICHEFORM(XformAppelante, 3, PanneauPosTop, infotitre,
                infolabel, "", "", textebtnOk, "", "", 0, 0, 0, 0, extra, bip);
                formBoitesAutresGen.ShowDialog();
            }
            // DoEvents lets pending messages, such as repainting the caller beneath the closed
            // dialog, run before control returns to the caller.
            System.Windows.Forms.Application.DoEvents();
        }


        //-----------------------------------------------------------------
        public static bool BOITEAINFO(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, uint extra, byte bip)
        {
            bool fioktrue = true;
            bool Result = true;
            if (BOITEAUTRESGEN(fioktrue) == fioktrue)
            {
                formBoitesAutresGen.AFFICHEFORM(XformAppelante, 1, PanneauPosTop, infotitre,
                       infolabel, "", textebtnAnnuler, textebtnOk, "", "", 0, 0, 0, 0, extra, bip);
                if (formBoitesAutresGen.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    Result = true;
                else
                    Result = false;
            }
            else Result = false;
            System.Windows.Forms.Application.DoEvents();
            return Result;
        }






        private sealed class VariablesUnite
        {
            private FormBoitesAutres FormBoitesAutres;
        }


        //-----------------------------------------------------------------------------

        /// <summary>
        /// Constructeur de la classe. Exécuté en première position
        /// </summary>
        static FboitesAutres()
        {
            // The Delphi runtime unit and fgeneral get their static constructors run first, so
            // their state is initialised before this unit's own initialisation runs.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
      
            InitialisationUnite();
      
        }

        
        /// <summary>
        /// Constructeur de la classe pour gérer l'initialisation de paramétrage pour
        /// obtenir un "lancer automatique" en début de procédure qui exécute bien les
        /// actions spécifiques de l'unit. Implémenté dans le constructeur statique.
        /// </summary>
        public static void InitialisationUnite()
        {
            // Enter validation on menu buttons is on by default from the moment this unit is
            // loaded.
            VG_GEnterValide = true;

        }


    }
}
