/*
 * Manages one shared modal window that displays a file, three title and input colors kept in
 * static fields, and a helper that builds a title strip on a panel. Each color setter stores or
 * resets its field, and CREETITREMENU reads the two title colors when it builds a title, falling
 * back to blue and white when they are Color.Empty. BOITEFICHIERAFFICHEGEN creates the window when
 * needed or disposes it. BOITEFICHIERAFFICHEICONE and BOITEFICHIERAFFICHE call it first, so a
 * disposed window is rebuilt before use. The static constructor forces several other classes'
 * static constructors to run before this class's own setup.
 */
using System;
using Borland.Delphi;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FfichierAffiche.Units
{
    public sealed class FfichierAffiche
    {
        /// <summary>
        /// Fenêtre modale d'affiche d'un fichier courant
        /// </summary>
        internal static FormFichierAffiche FormBoiteFichierAffiche = null;


        // paramétrage couleurs des boites
        internal static Color VG_GTitreBackColor = Color.Empty;
        /// <summary>
        /// Title text color read by CREETITREMENU; Color.Empty makes the title label fall back to
        /// white text.
        /// </summary>
        internal static Color VG_GTitreColor = Color.Empty;
        /// <summary>
        /// Input field background color, only stored and returned by its setter here; Color.Empty
        /// means no color has been configured.
        /// </summary>
        internal static Color VG_GInputBackColor = Color.Empty;

        /// <summary>
        /// Configure la couleur d'arrière-plan des champs input
        /// </summary>
        /// <param name="Mode">1=réinitialise  / 2=configure</param>
        /// <param name="InputBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITEFICHIERAFFICHEINPUTBACKCOLOR(byte Mode, Color InputBackColor)
        {
            // Mode 1 resets the field to Color.Empty and mode 2 stores the argument. Any other
            // mode leaves the field unchanged, so a call with mode 0 simply reads the current
            // value.
            switch (Mode)
            {
                case 1:
                    VG_GInputBackColor = Color.Empty;
                    break;
                case 2:
                    VG_GInputBackColor = InputBackColor;
                    break;
            }
            // The value returned is the field after the change, so a call with mode 1 always
            // returns Color.Empty.
            Color result = VG_GInputBackColor;
            return result;

        }


        /// <summary>
        /// Configure la couleur d'arrière-plan du titre.
        /// </summary>
        /// <param name="Mode">1=réinitialise / 2=configure</param> <param name="TitreBackColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITEFICHIERAFFICHETITREBACKCOLOR(byte Mode, Color TitreBackColor)
        {
            // Same mode rules as the input color setter: 1 resets, 2 stores, and any other value
            // only reads.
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
        /// Configure la couleur d'avant-plan du titre.
        /// </summary>
        /// <param name="Mode">1=réinitialise   / 2=configure</param>
        /// <param name="TitreColor">couleur</param>
        /// <returns>couleur configurée</returns>
        public static Color BOITEFICHIERAFFICHETITRECOLOR(byte Mode, Color TitreColor)
        {
            // Same mode rules: 1 resets to Color.Empty, 2 stores the argument, and other values
            // leave the title text color as it is.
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
        /// création ou libération de mémoire de l'instance du formulaire.
        /// </summary>
        ///  <param name="creation">si vrai création sinon destruction</param>
        /// <returns> résultat (vrai, faux)</returns> 
        public static bool BOITEFICHIERAFFICHEGEN(bool creation)
        {
            bool Result = false;
            bool fioktrue = true;

            // retour starts true and only the catch sets it to false. The method therefore reports
            // success whenever nothing threw, including when there was nothing to create or
            // dispose.
            bool retour = fioktrue;
            try
            {
                if (creation == fioktrue)
                {
                    // A new window is built when none exists yet or when the previous one was
                    // flagged as disposed. A live window is reused as it is and keeps its current
                    // state.
                    if (FormBoiteFichierAffiche == null)
                        FormBoiteFichierAffiche = new FormFichierAffiche();
                    else if (FormBoiteFichierAffiche.VG_FisDisposedCF == fioktrue)
                        FormBoiteFichierAffiche = new FormFichierAffiche();
                }
                else
                {
                    if ((FormBoiteFichierAffiche != null ) && (!FormBoiteFichierAffiche.VG_FisDisposedCF))
                    {
                        // The flag is set before Dispose, so a second call with false does nothing
                        // and the next call with true builds a fresh window.
                        FormBoiteFichierAffiche.VG_FisDisposedCF = true;
                        FormBoiteFichierAffiche.Dispose();
                    }
                }

            } //try
            catch (System.Exception E)
            {
                // A wrapped non-exception object is unwrapped and stored in fx, then fx is cleared
                // again. The caller only learns of the error through the false return value.
                Object FErr = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                Borland.Delphi.Units.System.fx = FErr;
                retour = false;
                Borland.Delphi.Units.System.fx = null;
            }
            Result = retour;

            return Result;
        }


        /// <summary>
        /// Affiche l'icône
        /// </summary>
        /// <param name="XIcon">icône</param>
        public static void BOITEFICHIERAFFICHEICONE(System.Drawing.Icon XIcon)
        {

            bool fioktrue = true;
            // The window is created first if needed, so an icon can be set before the first
            // display. A null icon returns at once without creating the window.
            if ((XIcon != null) && (BOITEFICHIERAFFICHEGEN(fioktrue) == fioktrue))
                FormBoiteFichierAffiche.Icon = XIcon;

        }


        /// <summary>
        /// Shows the shared window modally over the calling form. The position, menu number, line
        /// position and view flag are passed unchanged to AFFICHEFORM.
        /// </summary>
        public static void BOITEFICHIERAFFICHE(System.Windows.Forms.Form XformAppelante, int PanneauPosTop, char MenuNum, int PosLigfic, bool FicVisu)
        {
            bool fioktrue = true;
            if (BOITEFICHIERAFFICHEGEN(fioktrue) == fioktrue)
            {
                // The dialog opens only when AFFICHEFORM returns true, so a failed setup leaves
                // the window hidden.
                if (FormBoiteFichierAffiche.AFFICHEFORM(XformAppelante, PanneauPosTop, MenuNum, PosLigfic, FicVisu) == fioktrue)
                    FormBoiteFichierAffiche.ShowDialog();
            }
            // Processes pending window messages after the dialog closes, and also runs when the
            // window could not be created.
            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Permet d'afficher le titre du menu dans un label en haut avec un rectangle bleu au-dessus
        /// </summary>
        /// <param name="Xpanneau"> Panneau contenant la boite à agrandir</param>
        /// <param name="HauteurMax">taille en hauteur de la boite qui peut grandir selon le contenu du panneau</param>
        /// <param name="Titre">Titre du menu</param>
        /// <param name="AfficheCadre">Cadre de l'interface</param>
        /// <returns>Hauteur en pixels de la zone titre</returns>
        internal static int CREETITREMENU(System.Windows.Forms.Form Xform, System.Windows.Forms.Panel Xpanneau, System.Drawing.Font XpanneauFont,
                                                 int HauteurMax, string Titre, bool AfficheCadre)
        {
        
            // Returns the height of the title zone, made of the 3-pixel colored strip plus the
            // title label. It returns 0 when the panel is null, when the marker exists but no
            // title label is found, or when the search throws.
            bool fioktrue = true;
            int Result = 0;

            System.Windows.Forms.Label XlabelTitre;
            int SaCompteur;
            bool titreOk = false;

            System.Windows.Forms.Label xLabelouvert, XlabelREMPLTitre;
            int Max, XposTL;
            // Ybord is 1 when a frame is shown and 0 otherwise, and it is the margin kept on each
            // side of the panel.
            int Ybord;

            // Initialisation de la bordure
            if (AfficheCadre == fioktrue) Ybord = 1; else Ybord = 0;

            if (Xpanneau != null)
            {
                if (Xform != null)
                {
                    // The panel width fits the client width minus the frame on both sides. For
                    // example, a client width of 240 with a frame gives 238.
                    if (Xpanneau.Width != (Xform.ClientRectangle.Width - (2 * Ybord)))
                        Xpanneau.Width = Xform.ClientRectangle.Width - (2 * Ybord);
                }

                // Dimensionnement de la hauteur de la boite
                if (HauteurMax > 0)
                {
                    // A positive HauteurMax sets the panel height to HauteurMax minus one frame
                    // width. Zero or less makes the panel fill the client height minus both frame
                    // widths, but only when a form is given.
                    if (Xpanneau.Height != HauteurMax - Ybord) Xpanneau.Height = HauteurMax - Ybord;
                }
                else
                {
                    if (Xform != null)
                    {
                        if (Xpanneau.Height != (Xform.ClientRectangle.Height - (2 * Ybord)))
                            Xpanneau.Height = Xform.ClientRectangle.Height - (2 * Ybord);
                    }
                }

                // Remise en exacte position
                if (Xform != null)
                {
                    // The panel is moved to (Ybord, Ybord) only when a form is given.
                    if (Xpanneau.Top != Ybord) Xpanneau.Top = Ybord;
                    if (Xpanneau.Left != Ybord) Xpanneau.Left = Ybord;
                }

                // Recherche d'un ancien realignement
                titreOk = false;
                XposTL = 0;

                try
                {
                    // Scans the panel's labels for the marker left by an earlier call and for a
                    // label at Top 3, Left 0, where a created title label sits. The loop stops
                    // once both are found.
                    Max = Xpanneau.Controls.Count;
                    if (Max > 0)
                    {
                        for (SaCompteur = 0; SaCompteur <= Max - 1; SaCompteur++)
                        {
                            if (Xpanneau.Controls[SaCompteur] is System.Windows.Forms.Label)
                            {
                                // A label whose text gives 0 from ha against the marker text
                                // counts as the marker of an earlier call.
                                if (Borland.Delphi.Units.System.ha(Xpanneau.Controls[SaCompteur].Text, "TITREINIT") == 0)
                                {
                                    titreOk = true;
                                }
                                else
                                {
                                    // XposTL stays 0 when no such label is found, and the check
                                    // below treats 0 as "not found".
                                    if ((Xpanneau.Controls[SaCompteur].Top == 3) && (Xpanneau.Controls[SaCompteur].Left == 0))
                                        XposTL = SaCompteur;
                                }
                            }
                            if ((titreOk == fioktrue) && (XposTL != 0))
                                break;
                        }

                        // When the marker is present, the existing title label is renamed instead
                        // of adding new labels, so repeated calls on one panel do not stack
                        // titles. HauteurMax is then replaced by the title zone height.
                        if (titreOk)
                        {
                            HauteurMax = 0;
                            if (XposTL != 0)
                            {
                                Xpanneau.Controls[XposTL].Text = " " + Titre;
                                HauteurMax = 3 + Xpanneau.Controls[XposTL].Height;
                            }
                            else
                            {
                                // A marker with no title label at Top 3, Left 0 returns 0 here,
                                // before the panel's Update is called.
                                Borland.Delphi.Units.System.fx = null;
                                Result = HauteurMax;
                                return Result;
                            }
                        }

                    }
                } //try
                catch (System.Exception E)
                {
                    // Any exception during the search returns 0 and skips title creation entirely.
                    Object FErr = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                    Borland.Delphi.Units.System.fx = FErr;
                    HauteurMax = 0;
          
                    Borland.Delphi.Units.System.fx = null;
                    Result = HauteurMax;
                    return Result;                   
                }


                // When no marker was found, three labels are added. They are the hidden marker, a
                // 3-pixel colored strip at the very top, and the title label starting just below
                // it at Top 3.
                if ( ! titreOk )
                {
                    // creation du titre
                    Color Couleurfond;
                    // A Color.Empty title background means blue is used for both the strip and the
                    // title label.
                    if (VG_GTitreBackColor == Color.Empty)
                        Couleurfond = Color.Blue;
                    else Couleurfond = VG_GTitreBackColor;

                    xLabelouvert = new Label();
                    xLabelouvert.Width = 10;
                    xLabelouvert.Height = 10;
                    xLabelouvert.Top = 0;
                    xLabelouvert.Left = 0;
                    // pour réalignement ultérieur
                    xLabelouvert.Text = "TITREINIT";
                    // The marker stays hidden, because only its text matters to the search made by
                    // the next call.
                    xLabelouvert.Visible = false;
                    Xpanneau.Controls.Add(xLabelouvert);

                    XlabelREMPLTitre = new Label();
                    // The strip and the title take the panel width as adjusted above, so they span
                    // the panel as sized at creation time.
                    XlabelREMPLTitre.Width = Xpanneau.Width;
                    XlabelREMPLTitre.Height = 3;
                    XlabelREMPLTitre.Top = 0;
                    XlabelREMPLTitre.Left = 0;
                    XlabelREMPLTitre.BackColor = Couleurfond;
                    Xpanneau.Controls.Add(XlabelREMPLTitre);

                    XlabelTitre = new Label();
                    XlabelTitre.Width = Xpanneau.Width;
            
                    Font fonttempo;
                    // Without a font argument, a 9-point regular Tahoma font is tried. If it
                    // cannot be created, the label keeps its default font.
                    if (XpanneauFont == null)
                    {
                        try
                        {
                            fonttempo = new Font("Tahoma", 9, FontStyle.Regular);
                        }
                        catch (System.Exception E)
                        {
                            Object FErr = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                            Borland.Delphi.Units.System.fx = FErr;
                            fonttempo = null;
                            Borland.Delphi.Units.System.fx = null;
                        }
                        if (fonttempo != null) XlabelTitre.Font = fonttempo;
                    }
                    else
                    {
                        // A failure while assigning the given font is swallowed, and the label
                        // keeps its default font.
                        try
                        {
                            XlabelTitre.Font = XpanneauFont;
                        }
                        catch (System.Exception E)
                        {
                            Object FErr = (E is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                            Borland.Delphi.Units.System.fx = FErr;
                            Borland.Delphi.Units.System.fx = null;
                        }
                    }
                    // The title height is the measured height of "X" in the label font plus 1,
                    // with a floor of 20. For example, a measured 14 gives 15, which is raised to
                    // 20, so the method returns 3 + 20 = 23.
                    int valeurlargeur = fgeneral.Units.fgeneral.TAILLETEXTE("X", XlabelTitre.Font, true).Height + 1;
                    if (valeurlargeur < 20) valeurlargeur = 20;
                    XlabelTitre.Height = valeurlargeur;
                    XlabelTitre.Top = 3;
                    XlabelTitre.Left = 0;
                    XlabelTitre.BackColor = Couleurfond;

                    // A Color.Empty title text color gives white.
                    if (VG_GTitreColor == Color.Empty)
                        XlabelTitre.ForeColor = Color.White;
                    else XlabelTitre.ForeColor = VG_GTitreColor;

                    XlabelTitre.Text = " " + Titre;
                    Xpanneau.Controls.Add(XlabelTitre);

                    // The returned height counts only the strip and the title label, even when a
                    // positive HauteurMax was used to size the panel.
                    HauteurMax = 3 + XlabelTitre.Height;
                    fonttempo = null;
                }
 
                // Update is called before returning so that the invalidated area of the panel
                // repaints at once.
                Xpanneau.Update();
                Result = HauteurMax;
            }
            return Result;
        }






        private sealed class VariablesUnite
        {
            private FormFichierAffiche FormFichierAffiche;
        }


        //  ----------------  Constructeur statique de la classe


        /// <summary>
        /// Constructeur de la classe. Exécuté en première position     
        /// </summary>
        static FfichierAffiche()
        {
            // Forces the static constructors of these classes to run first, in this order, so
            // their static state exists before InitialisationUnite runs.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FboitesListe.Units.FboitesListe).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(Fproprietes.Units.Fproprietes).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FboitesAutres.Units.FboitesAutres).TypeHandle);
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
