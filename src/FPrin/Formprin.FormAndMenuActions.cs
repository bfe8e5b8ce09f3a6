/*
 * Manages the main form's lifetime and its menu-driven actions, relying on static units for
 * screen, dialog, property and decoder services. INITIALISEFORM sizes and lays out the form for a
 * PDA or a desktop run and switches on the shared dialog units. FERMEFORM switches those same
 * units off, restores the taskbar and scanner, and closes the form. The menu handlers upper-case
 * object names such as MENUOPT_MENU plus a letter, or MENUOPT_CONFIGMENU plus a number and a
 * suffix, then route them to AFFICHEOPTIONS, AFFICHEOBJETS, dossier display or simulated key
 * presses. Handlers share state through globals such as VG_FModifProp, VG_FTabNomObjetEscape and
 * FPrin.Units.FPrin.VG_FMenuEntree, and MENUACTIONAFFICHE clears the last of these after every
 * call.
 */
using System;
using Borland.Delphi;
using fgeneral;
using FPrin;
using System.Windows.Forms;
using System.Drawing;
using Microsoft.WindowsCE.Forms;
using Borland.Delphi.Units;

namespace FPrin
{
    public partial class Formprin : Form
    {
        /// <summary>
        /// Undoes the setup made by INITIALISEFORM in this order: key capture, the asynchronous
        /// keyboard, the dialog units, the taskbar and the SIP, then barcode reading. It then
        /// closes the form, and on a non-PDA run it also ends the application.
        /// </summary>
        internal void FERMEFORM()
        {
            bool FermeForme;
            // FermeForme is always true here and serves only as the value that the two wedge flags
            // are compared with below.
            FermeForme = true;
            if (
            fgeneral.Units.fgeneral.TPPDA()
            )
            {
                // Key capture is toggled only for platform values 3 and 4, matching the
                // ACTIVEALLKEYS(true) call in INITIALISEFORM, so both methods must keep the same
                // platform test.
                if (
                fgeneral.Units.fgeneral.TPPLATEFORME() == 3 || fgeneral.Units.fgeneral.TPPLATEFORME() == 4
                )
                {
                    fgeneral.Units.fgeneral.ACTIVEALLKEYS(false);
                }

            }
            FClavierAsync.Units.FClavierAsync.KEYASYNCARRETE();
            // Each Gen(false) call releases a dialog unit that INITIALISEFORM enabled with
            // Gen(true); a unit added there needs a matching call here, or it stays enabled after
            // the form closes.
            FListeChoix.Units.FListeChoix.BOITELISTECHOIXGEN(false);
            FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGGEN(false);
            FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHEGEN(false);
            fdateheure.Units.fdateheure.DATEHEUREGEN(false);
            FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSESGEN(false);
            FboitesAutres.Units.FboitesAutres.BOITEAUTRESGEN(false);
            FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABGEN(false);
            FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABGEN(false);
            FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERME();
            // Showing the taskbar and hiding the SIP button reverses BARRETACHEACTIVE(false) and
            // SIPBTNCACHE(true) from INITIALISEFORM.
            fgeneral.Units.fgeneral.BARRETACHEACTIVE(true);
            fgeneral.Units.fgeneral.SIP(false);
            fgeneral.Units.fgeneral.SIPBTNCACHE(false);
            // Barcode reading is switched back on in two cases: VG_GWedge is false, or both
            // VG_GWedge and VG_GLaserWedge are true. With VG_GWedge true and VG_GLaserWedge false,
            // reading is left untouched.
            if (
            FDeclar.Units.FDeclar.VG_GWedge == FermeForme
            )
            {
                if (
                FDeclar.Units.FDeclar.VG_GLaserWedge == FermeForme
                )
                {
                    FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(true, FDecodeurGen.TypeDeDevice.Barcode);
                }

            }
            else
            {
                FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(true, FDecodeurGen.TypeDeDevice.Barcode);
            }

            FERMERCABDECODEUR();
            Close();
            // On a desktop run Application.Exit follows Close, so the process ends; on a PDA only
            // this form is closed.
            if (
            !fgeneral.Units.fgeneral.TPPDA()
            )
            {
                Application.Exit();
            }

            return;
        }

        /// <summary>
        /// Derives the form size from the screen and taskbar, applies the theme colour, lays out
        /// the launch labels and picture, enables the dialog units and key capture, and positions
        /// the bottom bar and the hidden progress panel. Everything enabled here is disabled again
        /// by FERMEFORM.
        /// </summary>
        internal void INITIALISEFORM()
        {
            int ScreenHeight;
            int ScreenWidth;
            int TopDecalage = 0;
            byte TacheStatus = 0;

            bool RetBool;
            bool Vrai;
            Vrai = true;


            if (
            fgeneral.Units.fgeneral.TPPDA()
            )
            {
                // On a PDA the caption is a single space instead of the application name.
                Text = " ";
            }
            else
            {
                Text = FDeclar.Units.FDeclar.VG_GNomAppli;
            }

            ScreenWidth = fgeneral.Units.fgeneral.ECRANLARGEUR();
            ScreenHeight = fgeneral.Units.fgeneral.ECRANHAUTEUR();
            // BARRETACHEETAT returns the taskbar status and vertical offset through the ref
            // arguments, and its bool result says whether those values can be used; every later
            // branch checks RetBool before trusting them.
            RetBool = fgeneral.Units.fgeneral.BARRETACHEETAT(ref TacheStatus, ref TopDecalage);
            if (
            RetBool == Vrai
            )
            {
                // A status other than 1 or 2 is normalised to 1, and a zero or negative offset
                // becomes 26, so when RetBool is true the later code sees status 1 or 2 and a
                // positive offset.
                if (
                TacheStatus != 1 && TacheStatus != 2
                )
                {
                    TacheStatus = 1;
                }

                if (
                TopDecalage <= 0
                )
                {
                    TopDecalage = 26;
                }

            }
            else
            {
                // Without taskbar data the status is 0, which later selects the unshifted centring
                // call.
                TacheStatus = 0;
            }

            // Worked example: a 320-pixel-wide screen is at most 324, so the form spans the full
            // 320; a 480-pixel-wide screen gets the fixed 240.
            if (
            ScreenWidth <= 240 + 84
            )
            {
                Width = ScreenWidth;
            }
            else
            {
                Width = 240;
            }

            if (
            fgeneral.Units.fgeneral.TPPDA()
            )
            {
                if (
                RetBool == Vrai
                )
                {
                    // An offset of exactly 5 on platform 1 counts as no offset, so the form keeps
                    // the full screen height.
                    if (
                    TopDecalage == 5 && fgeneral.Units.fgeneral.TPPLATEFORME() == 1
                    )
                    {
                        TopDecalage = 0;
                    }

                    // Worked example: a screen 320 pixels high with the default offset of 26 gives
                    // 320 - 26 = 294, which equals the fixed height used for taller screens; a
                    // 480-pixel-high screen gets 294 directly.
                    if (
                    ScreenHeight <= 240 + 84
                    )
                    {
                        Height = ScreenHeight - TopDecalage;
                    }
                    else
                    {
                        Height = 240 + 54;
                    }

                }
                else
                {
                    // Without taskbar data on a short PDA screen the form takes the whole screen
                    // height, with no offset subtracted.
                    if (
                    ScreenHeight <= 240 + 84
                    )
                    {
                        Height = ScreenHeight;
                    }
                    else
                    {
                        Height = 240 + 54;
                    }

                }

            }
            else
            {
                // Desktop runs always use the fixed height of 240 + 54 = 294 pixels, whatever the
                // screen size.
                Height = 240 + 54;
            }

            fgeneral.Units.fgeneral.LABELHAUTEUR(LabelInfoHaut, 1);
            LabelInfoHaut.Left = 5;
            LabelInfoHaut.Top = 10;
            LabelInfoHaut.Width = Width - 10;
            LabelInfoHaut.Text = FDeclar.Units.FDeclar.VG_GNomAppli + "(c) V" + "1.08";
            fgeneral.Units.fgeneral.LABELHAUTEUR(LabelLectureIni, 4);
            LabelLectureIni.Left = 5;
            LabelLectureIni.Top = LabelInfoHaut.Top + LabelInfoHaut.Height;
            LabelLectureIni.Width = Width - 10;

            // The form's starting background is saved in a global before INITTHEMES runs. The
            // colour returned by LITTHEMEMEM replaces it on the form, the three labels and the
            // menu panel, but only when that colour is not Color.Empty.
            FDeclar.Units.FDeclar.VG_GGeneralFondLancement = BackColor;
            FDeclar.Units.FDeclar.INITTHEMES();
            Color color = Color.Empty;
            color = FPrin.Units.FPrin.LITTHEMEMEM();
            if (
            color != Color.Empty
            )
            {
                BackColor = color;
                LabelInfoHaut.BackColor = color;
                LabelLectureIni.BackColor = color;
                LabelInfoBas.BackColor = color;
                Panneaumenu.BackColor = color;
            }
            
            FPrin.Units.FPrin.CHARGEIMAGEPICTUREBOXTRANSPARENT(this, PictureBoxLancement, "cyvilix-dalnevo-223x86-transparent.bmp");
            // The launch picture's last positioning argument is the bottom edge of
            // LabelLectureIni, which places the picture directly below the two header labels.
            fgeneral.Units.fgeneral.CENTREROBJET(
                (object)(PictureBoxLancement), -1, (LabelLectureIni.Top + LabelLectureIni.Height));



            // CENTRERFORM receives the taskbar offset only on a PDA whose taskbar status is 2.
            // Other PDA cases pass 0 and 0, and desktop runs pass -1 and -1.
            if (
            fgeneral.Units.fgeneral.TPPDA()
            )
            {
                if (
                RetBool == Vrai && TacheStatus == 2
                )
                {
                    fgeneral.Units.fgeneral.CENTRERFORM(this, null, TopDecalage, 0);
                }
                else
                {
                    fgeneral.Units.fgeneral.CENTRERFORM(this, null, 0, 0);
                }

            }
            else
            {
                fgeneral.Units.fgeneral.CENTRERFORM(this, null, -1, -1);
            }


            // The progress panel starts hidden; VIDAGEFICDAT shows it only while its routine runs.
            // DoEvents processes the queued window messages so the layout set so far is drawn
            // before the remaining setup.
            BtnArretPollcom.BackColor = SystemColors.Control;
            PanneauPollcom.Visible = false;
            Application.DoEvents();


            // Hiding the SIP button, enabling keys on platforms 3 and 4, and deactivating the
            // taskbar are each reversed in FERMEFORM.
            fgeneral.Units.fgeneral.SIPBTNCACHE(true);
            if (
            fgeneral.Units.fgeneral.TPPDA()
            )
            {
                if (
                fgeneral.Units.fgeneral.TPPLATEFORME() == 3 || fgeneral.Units.fgeneral.TPPLATEFORME() == 4
                )
                {
                    fgeneral.Units.fgeneral.ACTIVEALLKEYS(true);
                }
            }


            fgeneral.Units.fgeneral.BARRETACHEACTIVE(false);
            // This switches on the same set of dialog units that FERMEFORM switches off with
            // false.
            FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSESGEN(
                                            true);
            FboitesAutres.Units.FboitesAutres.BOITEAUTRESGEN(true);
            FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABGEN(
                                                   true);
            FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABGEN(
                                            true);
            fdateheure.Units.fdateheure.DATEHEUREGEN(
                                       true);
            FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHEGEN(
                                                true);
            FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGGEN(
                                                    true);
            FListeChoix.Units.FListeChoix.BOITELISTECHOIXGEN(true);
            // Icons are set only on desktop runs. CHARGEMAINICONE must run first, because every
            // following call passes the form's Icon so that all dialog units share it.
            if (
            !fgeneral.Units.fgeneral.TPPDA()
            )
            {
                FPrin.Units.FPrin.CHARGEMAINICONE(this);
                FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSESICONE(
                    Icon);
                FboitesAutres.Units.FboitesAutres.BOITEAUTRESICONE(
                    Icon);
                FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABICONE(
                    Icon);
                fdateheure.Units.fdateheure.DATEHEUREICONE(
                    Icon);
                FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHEICONE(
                    Icon);
                FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABICONE(
                    Icon);
                FTouches.Units.FTouches.TOUCHESCLAVIERICONE(
                    Icon);
                FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGICONE(
                    Icon);
                FListeChoix.Units.FListeChoix.BOITELISTECHOIXICONE(
                    Icon);
                FCouleurs.Units.FCouleurs.COULEURSCLAVIERICONE(
                    Icon);

            }



            fgeneral.Units.fgeneral.LABELHAUTEUR(LabelInfoBas, 1);

            // The dossier picture starts hidden and disabled and sits in the bottom-right corner,
            // 4 pixels from the right edge and 5 from the bottom. Worked example: on a
            // 240-pixel-wide form with a 16-pixel-wide picture, Left is 240 - 4 - 16 = 220.
            PictureBoxDossier.Visible = false;
            FPrin.Units.FPrin.CHARGEIMAGEPICTUREBOXTRANSPARENT(this, PictureBoxDossier, "Dossier16x16.bmp");
            PictureBoxDossier.Enabled = false;
            PictureBoxDossier.Left = Width - 4 - PictureBoxDossier.Width;
            PictureBoxDossier.Top = Height - PictureBoxDossier.Height - 5;

            LabelInfoBas.Left = 5;
            LabelInfoBas.Top = Height - LabelInfoBas.Height - 2;
            // The bottom label fills the space to the left of the picture; with the picture at 220
            // its width is 210.
            LabelInfoBas.Width = PictureBoxDossier.Left - 10;


            // The progress panel fills the form inside a 1-pixel margin, so a 240 x 294 form gives
            // a 238 x 292 panel.
            PanneauPollcom.Top = 1;
            PanneauPollcom.Left = 1;
            PanneauPollcom.Width = Width - 2;
            PanneauPollcom.Height = Height - 2;
            PanneauPollcom.Top = 1;

            fgeneral.Units.fgeneral.LABELHAUTEUR(LabelCompteurPollcom, 2);
            fgeneral.Units.fgeneral.LABELHAUTEUR(LabelInfoPollcom, 4);
            fgeneral.Units.fgeneral.LABELHAUTEUR(LabelEnCoursPollcom, 2);

            // The panel's controls stack downward. Each CENTREROBJET call takes as its last
            // argument the bottom of the control placed before it, adding 10-pixel gaps before the
            // counter and the progress bar. The info label's argument is the panel height minus
            // its own height, which pins it to the panel bottom.
            fgeneral.Units.fgeneral.CENTREROBJET(
                                        LabelEnCoursPollcom,
                                        0,
                                        10);
            fgeneral.Units.fgeneral.CENTREROBJET(
                                BtnArretPollcom,
                                        Width - 80,
                                        LabelEnCoursPollcom.Top + LabelEnCoursPollcom.Height);
            fgeneral.Units.fgeneral.CENTREROBJET(
                                        LabelCompteurPollcom,
                                        0,
                                        BtnArretPollcom.Top + BtnArretPollcom.Height + 10);
            fgeneral.Units.fgeneral.CENTREROBJET(
                        ProgressBarCompteurPollcom,
                                        BtnArretPollcom.Width,
                                        LabelCompteurPollcom.Top + LabelCompteurPollcom.Height + 10);
            fgeneral.Units.fgeneral.CENTREROBJET(
                                        LabelInfoPollcom,
                                        0,
                                        PanneauPollcom.Height - LabelInfoPollcom.Height);
            // Automatic beeps are turned off for both barcode entry units.
            FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.AUTOCABBEEPVAL(
                                                 false);
            FBoitesListeCab.Units.FBoitesListeCab.AUTOLISTECABBEEPVAL(
                                        false);

            return;
        }

        /// <summary>
        /// Replaces the menu panel with the progress panel and runs one synchronous routine:
        /// VIDAGEFICEXECGO when ExecSeul is true, so the remote-file, mode, message and
        /// PremFic/DernFic arguments go unused, otherwise VIDAGEFICDATGO. Any returned text appears
        /// in an information box, then the menu panel comes back. The result is the FControlC flag,
        /// which starts false and can only be set by the routine through its ref argument.
        /// </summary>
        internal bool VIDAGEFICDAT(bool ExecSeul,
        String NomRepDistant,
        String NomFicDistant,
        int FicModeVidage,
        String FicPresenceMsg,
        String NomExec,
        String RepExec,
        String ParametresExec,
        String RepExecTravail,
        bool PremFic,
        bool DernFic)
        {
            bool RetBool;
            String TempStr;
            bool FControlC = false;


            // The labels and progress bar are reset so nothing from an earlier run is shown while
            // the routine starts.
            LabelEnCoursPollcom.Text = "";
            LabelInfoPollcom.Text = "";
            LabelCompteurPollcom.Text = "";
            ProgressBarCompteurPollcom.Visible = false;
            ProgressBarCompteurPollcom.Value = 0;
            Panneaumenu.Visible = false;
            BtnArretPollcom.Visible = true;
            BtnArretPollcom.Enabled = true;
            PanneauPollcom.Visible = true;
            // The stop button takes focus, and DoEvents paints the panel before the synchronous
            // call below takes over the thread.
            BtnArretPollcom.Focus();
            Application.DoEvents();
            if (
            ExecSeul
            )
            {
                TempStr = FPrin.Units.FPrin.VIDAGEFICEXECGO(ref FControlC,
                                                            NomExec,
                                                            RepExec,
                                                            ParametresExec,
                                                            RepExecTravail);
            }
            else
            {
                TempStr = FPrin.Units.FPrin.VIDAGEFICDATGO(NomRepDistant,
                                                             NomFicDistant,
                                                                ref FControlC,
                                                                    FicModeVidage,
                                                                    FicPresenceMsg,
                                                                    NomExec,
                                                                    RepExec,
                                                                    ParametresExec,
                                                                    RepExecTravail,
                                                                    PremFic,
                                                                    DernFic);
            }


            // The stop button is hidden as soon as the routine returns, before any result box
            // appears.
            BtnArretPollcom.Visible = false;
            // An empty result string means there is nothing to report and no box is shown.
            if (
            System.String.Compare(TempStr, "", true) != 0
            )
            {
                FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(
                    this, 0,
                    "Information",
                    TempStr,
                    "",
                    0,
                    0);
            }


            Panneaumenu.Visible = true;
            PanneauPollcom.Visible = false;


            // The form's panels are restored at this point, whatever the routine returned, so the
            // return value only tells the caller what happened to FControlC.
            RetBool = FControlC;
            return RetBool;
        }

        /// <summary>
        /// Builds the about box from configuration properties. An empty company name, version or
        /// last-save date adds nothing to the message, while an empty or unreadable configuration
        /// name falls back to a fixed default.
        /// </summary>
        internal void MENUAPROPOS()
        {
            string Titre;

            string TitreInfo;
            string TitreSq;
            string MsgDernSauvegarde;
            string MsgNomSociete;
            string NomAppli;
            int TempInt = 0;
            // TempInt is a shared status output that each property read overwrites; only the
            // result of the configuration-name read is ever tested.
            MsgNomSociete = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(
                            "Prop_Autres_GestionConfig_NomSociete", ref TempInt);
            if (
            System.String.Compare(MsgNomSociete, "", true) != 0
            )
            {
                // A non-empty company name gets a trailing newline so that it sits on its own line
                // above the configuration name.
                MsgNomSociete = MsgNomSociete + "\n";
            }

            NomAppli = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(
                            "Prop_Autres_GestionConfig_NomConfig", ref TempInt);
            // The fallback applies when the read reports a non-zero status or returns an empty
            // string.
            if (
            TempInt != 0 || System.String.Compare(NomAppli, "", true) == 0
            )
            {
                NomAppli = "StockInPDA";
            }

            TitreSq = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(
                            "Prop_Autres_GestionConfig_VersionConfig", ref TempInt);
            if (
            System.String.Compare(TitreSq, "", true) != 0
            )
            {
                TitreSq = "Version " + TitreSq + "\n";
            }

            MsgDernSauvegarde = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(
                                "Prop_Autres_GestionConfig_DateDernModif", ref TempInt);
            if (
            System.String.Compare(MsgDernSauvegarde, "", true) != 0
            )
            {
                MsgDernSauvegarde = "Dernière Sauvegarde : \n" + MsgDernSauvegarde;
            }

            // When VINFO returns true, the box title changes from "Information" to the
            // unlicensed-version wording.
            if (
            VINFO()
            )
            {
                TitreInfo = "Version sans licence";
            }
            else
            {
                TitreInfo = "Information";
            }


            // When the global application name equals the fixed product name that already begins
            // the message, Titre is left empty so that name does not appear twice.
            if (
            System.String.CompareOrdinal(FDeclar.Units.FDeclar.VG_GNomAppli, "STOCK-in PDA") == 0
            )
            {
                Titre = "";
            }
            else
            {
                Titre = FDeclar.Units.FDeclar.VG_GNomAppli;
            }


            // Line order in the message is: fixed header, optional title, fixed credit lines, a
            // blank line, then company, configuration name, version and last-save lines, each
            // present only when non-empty.
            FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(
                this, 0,
                TitreInfo,
                "STOCK-in PDA (c) V1.08 03/03/2017"
                + "\n" + Titre + "\n" + "CYVILIX - DALNEVO Group" + "\n" + "www.dalnevo.example" + "\n" + "\n" + MsgNomSociete + NomAppli + "\n"
                + TitreSq + MsgDernSauvegarde,
                "",
                0,
                1);

            return;
        }

        /// <summary>
        /// Lists the objects of group GroupeObj that have both a name and a label, and lets the
        /// user open them one after another with AFFICHEOPTIONS until the list is dismissed. It
        /// returns true if at least one AFFICHEOPTIONS call returned true. A group with no objects,
        /// or with none having both a name and a label, produces a message box and returns false.
        /// </summary>
        internal bool AFFICHEOBJETS(int GroupeObj,
            String Libelle)
        {
            bool TrouveUn;
            bool Vrai;
            Vrai = true;

            bool AfficheRetBool;
            Fproprietes.Units.Fproprietes.TUnObjetDef[] TabObjet;
            int Indice,
            ICount,
            EnumCuboucle,
            FinBoucle;
            bool TrouveRetBool;
            Fproprietes.Units.Fproprietes.TUnObjetDef ObjetDef;
            String LstOption,
            TempStr,
            ListeLibelles,
            Message;
            String[] TabNomObjet;
            String NomObjCourant;
            TabNomObjet = null;
            Message = "";
            TrouveUn = false;
            // A null result from OBJET_ENUMOBJ counts as zero objects and leads to the "sans
            // objet" message.
            TabObjet = Fproprietes.Units.Fproprietes.OBJET_ENUMOBJ(GroupeObj);
            ICount = (
            TabObjet != null ? TabObjet.Length: 0
            );
            if (
            ICount > 0
            )
            {
                TabNomObjet = null;
                LstOption = "";
                // The loop bound is set to count minus one and then incremented, so Indice runs
                // from 0 to ICount - 1. The do-while depends on the guard above, which always
                // passes here because ICount > 0.
                EnumCuboucle = ICount - 1;
                Indice = 0;
                if (
                EnumCuboucle >= Indice
                )
                {
                    EnumCuboucle++;
                    do
                    {
                        ObjetDef = TabObjet[Indice];
                        NomObjCourant = ObjetDef.NomObj;
                        // Objects that lack a name or a label are skipped. This keeps LstOption
                        // entries and TabNomObjet slots aligned with each other, though not with
                        // TabObjet indices.
                        if (
                        String.Compare(NomObjCourant, "", true) != 0 && String.Compare(ObjetDef.LibelleObj, "", true) != 0
                        )
                        {
                            // The displayed text is TRANSCODEOPTION's result, or the raw label
                            // when that result is empty; each entry ends with a semicolon.
                            TempStr = FPrin.Units.FPrin.TRANSCODEOPTION(ObjetDef.LibelleObj);
                            if (
                            String.Compare(TempStr, "", true) == 0
                            )
                            {
                                TempStr = ObjetDef.LibelleObj;
                            }

                            LstOption = LstOption + TempStr + ";";
                            // TabNomObjet grows by one slot for each kept object: a new array of
                            // length + 1 is made, the old names are copied into it, and the
                            // current name goes into the last slot. Worked example: with names A
                            // and B already kept, a third object gives a three-element array
                            // ending in its own name.
                            string[] AncienTab = TabNomObjet;
                            int NouvLongueur = (TabNomObjet != null ? TabNomObjet.Length : 0) + 1;
                            string[] NouvTab = null;
                            if (NouvLongueur < 0)
                            {
                                NouvLongueur = 0;
                            }
                            NouvTab = new string[NouvLongueur];
                            string[] CopieTab = NouvTab;
                            if (NouvLongueur > 0 && AncienTab != null)
                            {
                                int TempInt;
                                if ((TempInt = AncienTab.Length) > NouvLongueur)
                                {
                                    TempInt = NouvLongueur;
                                }
                                if (TempInt > 0)
                                {
                                    Array.Copy(AncienTab, CopieTab, TempInt);
                                }
                            }
                            TabNomObjet = NouvTab;
                            TabNomObjet[(TabNomObjet != null ? TabNomObjet.Length : 0) - 1] = ObjetDef.NomObj;
                        }

                        Indice = Indice + 1;
                    }
                    while (
                    Indice != EnumCuboucle
                    );
                }

                if (
                String.Compare(LstOption, "", true) != 0
                )
                {
                    // The leading semicolon gives the list form expected by BOITEINFOLISTE. Worked
                    // example: kept labels L1 and L2 give ";L1;L2;".
                    LstOption = ";" + LstOption;
                    // EnumCuboucle now holds a 1-based list position. It starts at 1, is passed to
                    // BOITEINFOLISTE and replaced by its return value, and a value of zero or less
                    // ends the loop.
                    EnumCuboucle = 1;
                    if (
                    String.Compare(Libelle, "", true) == 0
                    )
                    {
                        Libelle = "Liste des paramètres";
                    }

                    do
                    {
                        // The list box is shown only when at least two names exist. With a single
                        // name, EnumCuboucle stays 1, so that object opens directly, and the check
                        // at the bottom then forces 0, so it opens only once.
                        if (
                        (
                        TabNomObjet != null ? TabNomObjet.Length: 0
                        ) > 1
                        )
                        {
                            EnumCuboucle = FboitesDiverses.Units.FboitesDiverses.BOITEINFOLISTE(
                                                    this,
                                                    0,
                                                    Libelle,
                                                    "",
                                                    "Fermer",
                                                    "",
                                                    EnumCuboucle,
                                                    LstOption,
                                                    1,
                                                    1);
                        }

                        if (
                        EnumCuboucle > 0
                        )
                        {
                            // Positions beyond the number of names are ignored. Because &&
                            // short-circuits, AFFICHEOPTIONS runs only when the index
                            // TabNomObjet[EnumCuboucle - 1] is valid.
                            if (
                            EnumCuboucle <= (
                            TabNomObjet != null ? TabNomObjet.Length: 0
                            ) && AFFICHEOPTIONS(TabNomObjet[EnumCuboucle - 1]) ==
                            Vrai
                            )
                            {
                                // After AFFICHEOPTIONS returns true, labels are reread through
                                // OBJET_LITOBJETLIBELLE so that the list reflects any edits. If
                                // any transcoded label comes back empty, the rebuild is dropped
                                // and the previous LstOption is kept, because this pass has no
                                // raw-label fallback.
                                ListeLibelles = "";
                                Indice = 0;
                                FinBoucle = (
                                TabNomObjet != null ? TabNomObjet.Length: 0
                                ) - 1;
                                ICount = Indice;
                                if (
                                FinBoucle >= ICount
                                )
                                {
                                    FinBoucle++;
                                    do
                                    {
                                        TempStr = FPrin.Units.FPrin.TRANSCODEOPTION(Fproprietes.Units.Fproprietes.OBJET_LITOBJETLIBELLE(TabNomObjet[ICount]));
                                        if (
                                        String.Compare(TempStr, "", true) == 0
                                        )
                                        {
                                            ListeLibelles = "";
                                            break;
                                        }

                                        ListeLibelles = ListeLibelles + TempStr + ";";
                                        ICount = ICount + 1;
                                    }
                                    while (
                                    ICount != FinBoucle
                                    );
                                }

                                if (
                                String.Compare(ListeLibelles, "", true) != 0
                                )
                                {
                                    LstOption = ";" + ListeLibelles;
                                }

                                // TrouveUn becomes true only here, after an AFFICHEOPTIONS call
                                // returned true; merely viewing objects leaves it false.
                                TrouveUn = true;
                            }
                        }

                        if (
                        (
                        TabNomObjet != null ? TabNomObjet.Length: 0
                        ) == 1
                        )
                        {
                            EnumCuboucle = 0;
                        }
                    }
                    while (
                    EnumCuboucle > 0
                    );
                }
                else
                {
                    Message = "Groupe d'index " + GroupeObj.ToString() + " sans objet accessible";
                }

                TabNomObjet = null;
            }
            else
            {
                Message = "Groupe d'index " + GroupeObj.ToString() + " sans objet";
            }

            // A message box appears only for the two empty-group cases set above, never after the
            // user has browsed a list.
            TrouveRetBool = TrouveUn;
            if (
            String.Compare(Message, "", true) != 0
            )
            {
                MessageBox.Show(Message);
            }

            AfficheRetBool = TrouveRetBool;
            return AfficheRetBool;
        }

        /// <summary>
        /// Parses upper-cased names of the form MENUOPT_CONFIGMENU, then a number, then a suffix,
        /// and dispatches on the suffix. It returns true whenever the prefix, a suffix and a valid
        /// number are all present, whether or not anything changed. VG_FModifProp is set when the
        /// chosen handler reports a change.
        /// </summary>
        internal bool MENUOPTCONFIG(String MenuOpt_ConfigMenu)
        {
            int TempInt;
            int TempInt2;
            int TempInt3;
            int ValNum;
            bool AffichRetBool;
            bool TabConfigExiste;
            TempInt = 0;
            MenuOpt_ConfigMenu = fgeneral.Units.fgeneral.MAJUS(MenuOpt_ConfigMenu);
            // Pos is 1-based and returns 0 when the text is absent, so requiring 1 means the name
            // must begin with the prefix.
            TempInt3 = Borland.Delphi.Units.System.Pos(
                            "MENUOPT_CONFIGMENU", MenuOpt_ConfigMenu);
            TabConfigExiste = false;
            if (
            TempInt3 == 1
            )
            {
                // Suffixes are tested in the order _DEFS, _CHAMPS, _SEQUENCES, _FICHIERS,
                // _SUPPFICHIER, _MENUINTER, _MENUPRIN. The first one found sets TempInt to a value
                // from 1 to 7, and TempInt2 keeps that suffix's position.
                TempInt2 = Borland.Delphi.Units.System.Pos(
                                "_DEFS", MenuOpt_ConfigMenu);
                if (
                TempInt2 > 0
                )
                {
                    TempInt = 1;
                }
                else
                {
                    TempInt2 = Borland.Delphi.Units.System.Pos(
                                    "_CHAMPS", MenuOpt_ConfigMenu);
                    if (
                    TempInt2 > 0
                    )
                    {
                        TempInt = 2;
                    }
                    else
                    {
                        TempInt2 = Borland.Delphi.Units.System.Pos(
                                        "_SEQUENCES", MenuOpt_ConfigMenu);
                        if (
                        TempInt2 > 0
                        )
                        {
                            TempInt = 3;
                        }
                        else
                        {
                            TempInt2 = Borland.Delphi.Units.System.Pos(
                                            "_FICHIERS", MenuOpt_ConfigMenu);
                            if (
                            TempInt2 > 0
                            )
                            {
                                TempInt = 4;
                            }
                            else
                            {
                                TempInt2 = Borland.Delphi.Units.System.Pos(
                                                "_SUPPFICHIER", MenuOpt_ConfigMenu);
                                if (
                                TempInt2 > 0
                                )
                                {
                                    TempInt = 5;
                                }
                                else
                                {
                                    TempInt2 = Borland.Delphi.Units.System.Pos(
                                                    "_MENUINTER", MenuOpt_ConfigMenu);
                                    if (
                                    TempInt2 > 0
                                    )
                                    {
                                        TempInt = 6;
                                    }
                                    else
                                    {
                                        TempInt2 = Borland.Delphi.Units.System.Pos(
                                                        "_MENUPRIN", MenuOpt_ConfigMenu);
                                        if (
                                        TempInt2 > 0
                                        )
                                        {
                                            TempInt = 7;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                if (
                TempInt > 0
                )
                {
                    int PosDebut;
                    // The prefix is 18 characters long. Worked example: for
                    // "MENUOPT_CONFIGMENU3_DEFS", PosDebut is 19 and _DEFS starts at 20, so Copy
                    // takes one character, "3".
                    PosDebut = TempInt3 + ("MENUOPT_CONFIGMENU").Length;
                    // When no character sits between the prefix and the suffix, as in
                    // "MENUOPT_CONFIGMENU_DEFS", PosDebut equals TempInt2 and the name is
                    // rejected.
                    if (
                    PosDebut < TempInt2
                    )
                    {
                        MenuOpt_ConfigMenu = Borland.Delphi.Units.System.Copy(MenuOpt_ConfigMenu, PosDebut, TempInt2 - PosDebut);
                        // A Val code of 0 means the whole substring parsed as a number; text such
                        // as "3X" gives a non-zero code and the method returns false.
                        ValNum = (int)Borland.Delphi.Units.System.Val(MenuOpt_ConfigMenu, ref TempInt3);
                        if (
                        TempInt3 == 0
                        )
                        {
                            TabConfigExiste = true;
                            bool Modiff;
                            Modiff = false;
                            switch (TempInt)
                            {
                                case 1:
                                    // The property name is built from the number text rather than
                                    // ValNum, so "03" produces "PropLst_Menu03", not
                                    // "PropLst_Menu3".
                                    Modiff =
                                    AFFICHEOPTIONS("PropLst_Menu" + MenuOpt_ConfigMenu);

                                    break;
                                case 2:
                                    // Field groups are numbered 10 plus the number, so _CHAMPS
                                    // with 3 opens group 13; file groups use 40 plus the number.
                                    Modiff =
                                    AFFICHEOBJETS(10 + ValNum, "Liste des champs");

                                    break;
                                case 3:
                                    Modiff =
                                    AFFICHEOPTIONS("PropLst_SequenceMenu" + MenuOpt_ConfigMenu);

                                    break;
                                case 4:
                                    Modiff =
                                    AFFICHEOBJETS(40 + ValNum, "Fichiers");

                                    break;
                                case 5:
                                    // Only numbers 1 to 5 are acted on. The first character of the
                                    // number text is passed together with 'Z', and Modiff stays
                                    // false, so this case never sets VG_FModifProp.
                                    if (
                                    ValNum > 0 && ValNum <= 5
                                    )
                                    {
                                        SUPPRIMERFICHIERINTERNE(
                                                                MenuOpt_ConfigMenu[0], 'Z');
                                    }

                                    break;
                                case 6:
                                    // _MENUINTER and _MENUPRIN are handled only with the number 0;
                                    // any other number still returns true but does nothing.
                                    if (
                                    ValNum == 0
                                    )
                                    {
                                        Modiff =
                                        AFFICHEOPTIONS("PropLst_MenuInter");
                                    }

                                    break;
                                case 7:
                                    if (
                                    ValNum == 0
                                    )
                                    {
                                        Modiff =
                                        AFFICHEOPTIONS("PropLst_MenuPrin");
                                    }

                                    break;
                            }
                            // VG_FModifProp is only ever set here, never cleared.
                            if (
                            Modiff
                            )
                            {
                                VG_FModifProp =
                                true;
                            }

                        }

                    }

                }

            }

            AffichRetBool = TabConfigExiste;
            return AffichRetBool;
        }

        /// <summary>
        /// Decides what Escape does for the menu object NomObjet and returns a code string. "0" is
        /// the default, "" comes from a failed return test or signature check or a cancelled exit
        /// choice, "Q" comes from exit choice 2, and one of three MenuOpt_RetourMenu0 names comes
        /// from the Prop_Menu0_Escape property. MenuOpt_Config only writes the ini file and returns
        /// "0".
        /// </summary>
        internal String MENUACTIONESC(String NomObjet)
        {
            int TempInt;
            bool RetourMenuPrin;
            bool Vrai;

            bool DansConfig;
            char TempChar;
            string ResultatEsc;
            int TempInt2 = 0;
            String ResMenuActEscape;
            String NomObjetMaj;
            String TempStr;
            int RetBool;
            Vrai = true;

            int ChoixSortie;

            ResMenuActEscape = "0";
            NomObjetMaj = fgeneral.Units.fgeneral.MAJUS(NomObjet);
            if (
            String.Compare(NomObjetMaj, fgeneral.Units.fgeneral.MAJUS("MenuOpt_Config"), true) == 0
            )
            {
                ECRITINI();
            }
            else
            {
                TempChar = '?';
                RetourMenuPrin = false;
                int LongMenu;
                LongMenu = ("MENUOPT_MENU").Length;
                // Three name shapes are recognised. MenuOpt_MenuA_Seul, with or without Retour,
                // yields letter 'A' plus the main-menu handling. MenuOpt_Menu0, with or without
                // _Retour, runs the signature check plus the main-menu handling. MENUOPT_MENU
                // followed by a letter, optionally followed by _RETOUR, yields that letter only.
                if (
                String.Compare(NomObjetMaj, fgeneral.Units.fgeneral.MAJUS("MenuOpt_MenuA_Seul"), true) == 0 || String.Compare(NomObjetMaj,
                fgeneral.Units.fgeneral.MAJUS("MenuOpt_MenuA_SeulRetour"), true) == 0
                )
                {
                    RetourMenuPrin = true;

                    TempChar = 'A';
                }
                else if (
                String.Compare(NomObjetMaj, fgeneral.Units.fgeneral.MAJUS("MenuOpt_Menu0"), true) == 0 || String.Compare(NomObjetMaj,
                fgeneral.Units.fgeneral.MAJUS("MenuOpt_Menu0_Retour"), true) == 0
                )
                {
                    RetourMenuPrin = true;

                    // A signature result of 1 sets the result to "", which also skips the
                    // return-to-main block below because that block requires "0".
                    RetBool = ACTIVATIONSIGNATUREMENUPRINCIPAL(false, "");


                    if (
                    RetBool == 1
                    )
                    {
                        ResMenuActEscape = "";
                    }
                }
                else if (
                (
                NomObjetMaj != null ? NomObjetMaj.Length: 0
                ) > LongMenu
                )
                {
                    // Position 13 is the 1-based index of the character after the 12-character
                    // "MENUOPT_MENU", which is index 12 in the string. Worked example:
                    // "MENUOPT_MENUB_RETOUR" yields 'B', while "MENUOPT_MENUB_X" matches neither
                    // shape and keeps '?'.
                    TempInt = 13;
                    if (
                    Borland.Delphi.Units.System.Pos(
                                    "MENUOPT_MENU", NomObjetMaj) == 1
                    )
                    {
                        if (
                        (
                        NomObjetMaj != null ? NomObjetMaj.Length: 0
                        ) == TempInt
                        )
                        {
                            TempChar = NomObjetMaj[TempInt - 1];
                        }
                        else if (String.Compare(NomObjetMaj, "MENUOPT_MENU" + NomObjetMaj[TempInt - 1] + "_RETOUR", true) == 0
                        )
                        {
                            TempChar = NomObjetMaj[TempInt - 1];
                        }

                    }
                }


                // If TESTRETOUR refuses the letter, the result becomes "". Otherwise a menu index
                // from 1 to 5 returned by MENUNUMI_SURLETTRE has its DernPosEnreg reset to 0, and
                // the result stays "0".
                if (
                String.Compare(ResMenuActEscape, "0", true) == 0 && TempChar !=
                '?'
                )
                {
                    if (
                    !TESTRETOUR(TempChar)
                    )
                    {
                        ResMenuActEscape = "";
                    }
                    else
                    {
                        TempInt = FPrin.Units.FPrin.MENUNUMI_SURLETTRE(
                                                    TempChar);
                        if (
                        TempInt > 0 && TempInt <= 5
                        )
                        {
                            FDeclar.Units.FDeclar.VG_GTabInfoMenu[TempInt
                            ].DernPosEnreg = 0;
                        }

                    }

                }


                if (
                String.Compare(ResMenuActEscape, "0", true) == 0 && RetourMenuPrin ==
                Vrai
                )
                {
                    DansConfig = false;
                    // Only the exact strings "1", "2" and "T" are matched, with ordinal
                    // case-sensitive comparison, so "t" falls through to the CHOIXSORTIE prompt.
                    TempStr = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(
                                   "Prop_Menu0_Escape", ref TempInt2);
                    if (
                    String.CompareOrdinal(TempStr, "1") == 0
                    )
                    {
                        ResMenuActEscape = "MenuOpt_RetourMenu0_Champ1";

                        DansConfig = true;
                    }
                    else if (
                    String.CompareOrdinal(TempStr, "2") == 0
                    )
                    {
                        ResMenuActEscape = "MenuOpt_RetourMenu0_Champ2";

                        DansConfig = true;
                    }
                    else if (
                    String.CompareOrdinal(TempStr, "T") == 0
                    )
                    {
                        ResMenuActEscape = "MenuOpt_RetourMenu0_Inter";

                        DansConfig = true;
                    }

                    if (
                    !DansConfig
                    )
                    {
                        ChoixSortie = CHOIXSORTIE();
                        // Exit choice 1 keeps "0", choice 2 gives "Q", and any other value gives
                        // "".
                        switch (ChoixSortie)
                        {
                            case 1:
                                ResMenuActEscape = "0";

                                break;
                            case 2:
                                ResMenuActEscape = "Q";

                                break;
                            default:
                                ResMenuActEscape = "";

                                break;
                        }
                    }

                    // The dossier display returns to '0' for every outcome except "Q", including
                    // the "" outcome.
                    if (
                    String.Compare(ResMenuActEscape, "Q", true) != 0
                    )
                    {
                        AFFICHEDOSSIER('0');
                    }

                }

            }

            ResultatEsc = ResMenuActEscape;
            return ResultatEsc;
        }

        /// <summary>
        /// Returns true for the exact name "MenuOpt_Escape", compared ordinally and
        /// case-sensitively, or when the upper-cased NomObjet equals an entry of
        /// VG_FTabNomObjetEscape. The table comparison is also ordinal, so only entries stored in
        /// upper case can ever match.
        /// </summary>
        internal bool MENUOPTIONESCAPE(String NomObjet)
        {
            int EnumCuboucle;
            bool TrouveUn;
            bool Vrai;
            Vrai = true;

            int ICount;
            TrouveUn = false;
            if (
            String.CompareOrdinal(NomObjet, "MenuOpt_Escape") == 0
            )
            {
                TrouveUn = Vrai;
            }
            else
            {
                int Indice;
                String[] TempTable;
                // A null or empty escape table returns false for every name except the exact
                // MenuOpt_Escape.
                TempTable = VG_FTabNomObjetEscape;
                Indice = (
                TempTable != null ? TempTable.Length: 0
                );
                if (
                Indice > 0
                )
                {
                    NomObjet = fgeneral.Units.fgeneral.MAJUS(NomObjet);
                    EnumCuboucle = 0;
                    ICount = Indice - 1;
                    Indice = EnumCuboucle;
                    if (
                    ICount >= Indice
                    )
                    {
                        ICount++;
                        do
                        {
                            if (
                            String.CompareOrdinal(VG_FTabNomObjetEscape[Indice], NomObjet) == 0
                            )
                            {
                                TrouveUn = Vrai;
                                break;
                            }

                            Indice = Indice + 1;
                        }
                        while (
                        Indice != ICount
                        );
                    }

                }

            }

            return TrouveUn;
        }

        /// <summary>
        /// Uses the same lookup as MENUOPTIONESCAPE, but overwrites the first matching table entry
        /// with "SUPPESCAPE", so later MENUOPTIONESCAPE calls for that name return false. The exact
        /// name "MenuOpt_Escape" returns true without changing the table.
        /// </summary>
        internal bool MENUOPTIONSUPPESCAPE(String NomObjet)
        {
            int EnumCuboucle;
            bool TrouveUn;
            bool Vrai;
            Vrai = true;

            int ICount;
            TrouveUn = false;
            if (
            String.CompareOrdinal(NomObjet, "MenuOpt_Escape") == 0
            )
            {
                TrouveUn = Vrai;
            }
            else
            {
                int Indice;
                String[] TempTable;
                TempTable = VG_FTabNomObjetEscape;
                Indice = (
                TempTable != null ? TempTable.Length: 0
                );
                if (
                Indice > 0
                )
                {
                    NomObjet = fgeneral.Units.fgeneral.MAJUS(NomObjet);
                    EnumCuboucle = 0;
                    ICount = Indice - 1;
                    Indice = EnumCuboucle;
                    if (
                    ICount >= Indice
                    )
                    {
                        ICount++;
                        do
                        {
                            if (
                            String.CompareOrdinal(VG_FTabNomObjetEscape[Indice], NomObjet) == 0
                            )
                            {
                                // Only the first match is replaced; a duplicate entry later in the
                                // table keeps matching.
                                VG_FTabNomObjetEscape[Indice] = "SUPPESCAPE";
                                TrouveUn = Vrai;
                                break;
                            }

                            Indice = Indice + 1;
                        }
                        while (
                        Indice != ICount
                        );
                    }

                }

            }

            return TrouveUn;
        }

        /// <summary>
        /// For the main menu names only, rewrites the label of the menu item named by
        /// Prop_Menu0_Transmettre, choosing the present or absent wording depending on whether
        /// LISTEFICTRANSMETTRETOUS returns any text. Worked example: with Prop_Menu0_Transmettre
        /// set to "B", a non-empty list and no custom label, the property "Prop_MenuB_Libelle" is
        /// set to "TRANSMETTRE".
        /// </summary>
        internal void MENUACTIONPREPARE(String NomObjet)
        {
            int WVal = 0;
            string NomObjetMaj;
            NomObjetMaj = fgeneral.Units.fgeneral.MAJUS(NomObjet);
            if (
            String.Compare(NomObjetMaj, "MENUOPT_MENU0", true) == 0 || String.Compare(NomObjetMaj, "MENUOPT_MENU0_RETOUR", true) ==
            0
            )
            {
                String Prop_Menu0_Transmettre = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(
                                    "Prop_Menu0_Transmettre", ref WVal);
                // WVal is tested only after this first read. The label reads below overwrite it,
                // but only their empty results decide the fallback text.
                if (
                WVal == 0 && String.Compare(Prop_Menu0_Transmettre, "", true) != 0
                )
                {
                    string ListeFic = LISTEFICTRANSMETTRETOUS(true, true);
                    string Libelle;
                    if (String.Compare(ListeFic, "", true) == 0)
                    {
                        Libelle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuPrin_Transmettre_AbsentLibelle",
                                    ref WVal);
                        if (String.Compare(Libelle, "", true) == 0)
                        {
                            Libelle = "Aucun Fichier";
                        }
                    }
                    else
                    {
                        Libelle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuPrin_Transmettre_Libelle",
                                    ref WVal);
                        if (String.Compare(Libelle, "", true) == 0)
                        {
                            Libelle = "TRANSMETTRE";
                        }

                    }

                    Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + Prop_Menu0_Transmettre
                                + "_Libelle", Libelle);
                }

            }

            return;
        }

        /// <summary>
        /// Updates the bottom label and dossier for a menu object. When OptPrin is 1, it may also
        /// simulate key presses, depending on VG_FMenuEntree and MENUENTREESORTIEAUTO.
        /// VG_FMenuEntree is reset to 0 on every path, so a value set by a caller affects one call
        /// only.
        /// </summary>
        internal void MENUACTIONAFFICHE(String NomObjet,
        int OptPrin)
        {
            int TempInt;
            char Lettmenu;
            char NumMenu;
            String NomObjetMaj;
            NomObjetMaj = fgeneral.Units.fgeneral.MAJUS(NomObjet);
            if (
            String.Compare(NomObjetMaj, "MENUOPT_GEN", true) == 0
            )
            {
                // Update repaints the cleared label at once rather than waiting for the next paint
                // cycle.
                LabelInfoBas.Text = "";
                LabelInfoBas.Update();
            }
            else
            {
                int LongMin;
                LongMin = ("MENUOPT_MENU").Length + 1;
                // The 13-character minimum guarantees index 12 exists before Lettmenu is read.
                // Worked example: "MenuOpt_MenuC" gives 'C'.
                if ((
                NomObjet != null ? NomObjet.Length: 0
                ) >= LongMin && Borland.Delphi.Units.System.Pos(
                                    "MENUOPT_MENU", NomObjetMaj) == 1
                )
                {
                    LabelInfoBas.Text = FPrin.Units.FPrin.LITINFOAFFBAS();
                    TempInt = 13;
                    Lettmenu = NomObjetMaj[TempInt - 1];
                    // Letter '0' only shows the main dossier, with no key handling.
                    if (
                    Lettmenu == '0'
                    )
                    {
                        AFFICHEDOSSIER('0');
                    }
                    else
                    {
                        NumMenu = FPrin.Units.FPrin.MENUNUM_SURLETTRE(Lettmenu);
                        // A '?' result from MENUNUM_SURLETTRE skips everything else, so only the
                        // bottom label text has changed.
                        if (
                        NumMenu != '?'
                        )
                        {
                            AFFICHEDOSSIER(NumMenu);
                            if (
                            OptPrin == 1
                            )
                            {
                                // With VG_FMenuEntree at 200, only plain and _RETOUR names
                                // qualify, and an Escape character (0x1B) is sent when
                                // MENUENTREESORTIEAUTO(false, ...) is true. A value of 100 sends
                                // nothing. Any other value also accepts _SEULRETOUR and tests
                                // MENUENTREESORTIEAUTO(true, ...).
                                if (
                                FPrin.Units.FPrin.VG_FMenuEntree == 200
                                )
                                {
                                    if ((String.Compare(NomObjetMaj, "MENUOPT_MENU" + Lettmenu, true) == 0 ||
                                    String.Compare(NomObjetMaj, "MENUOPT_MENU" + Lettmenu + "_RETOUR", true) == 0
                                    ) && FPrin.Units.FPrin.MENUENTREESORTIEAUTO(false,
                                    NumMenu)
                                    )
                                    {
                                        fgeneral.Units.fgeneral.ENVOITOUCHE('\u001B');
                                    }

                                }
                                else if (FPrin.Units.FPrin.VG_FMenuEntree != 100)
                                {
                                    if ((String.Compare(NomObjetMaj, "MENUOPT_MENU" + Lettmenu, true) == 0 ||
                                    String.Compare(NomObjetMaj, "MENUOPT_MENU" + Lettmenu + "_RETOUR", true) == 0 ||
                                    String.Compare(NomObjetMaj, "MENUOPT_MENU" + Lettmenu + "_SEULRETOUR", true) == 0
                                    ) && FPrin.Units.FPrin.MENUENTREESORTIEAUTO(true
                                    , NumMenu)
                                    )
                                    {
                                        String MsgLib;
                                        // A non-empty message from TESTIMPORTLIBPRESENT is shown,
                                        // followed by Escape unless the name is _SEULRETOUR or
                                        // MENUENTREESORTIEAUTO(false, ...) is false. An empty
                                        // message sends the '1' key instead.
                                        MsgLib = FPrin.Units.FPrin.TESTIMPORTLIBPRESENT(
                                                                            NumMenu);
                                        if (String.Compare(MsgLib, "", true) != 0
                                        )
                                        {
                                            FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(
                                                this,
                                                0,
                                                "Information",
                                                MsgLib,
                                                "",
                                                0,
                                                2);
                                            if (String.Compare(NomObjetMaj, "MENUOPT_MENU" + Lettmenu + "_SEULRETOUR", true) != 0 &&
                                            FPrin.Units.FPrin.MENUENTREESORTIEAUTO(false,
                                            NumMenu))
                                            {
                                                fgeneral.Units.fgeneral.ENVOITOUCHE('\u001B');
                                            }

                                        }
                                        else
                                        {
                                            fgeneral.Units.fgeneral.ENVOITOUCHE('1');
                                        }

                                    }

                                }

                            }

                        }

                    }

                }

            }

            // Resetting VG_FMenuEntree here keeps the 200 and 100 cases from carrying over to the
            // next menu display.
            FPrin.Units.FPrin.VG_FMenuEntree = 0;
            return;
        }

        /// <summary>
        /// Returns true unless the password flag is on and a non-empty password is configured, in
        /// which case the BOITEMOTDEPASSESAV dialog result decides. A flag set with an empty
        /// password therefore grants access.
        /// </summary>
        internal bool TESTPASSE()
        
        {
            bool TestpasseRetBool;
            bool AutorisOK;
            bool Vrai;
            Vrai = true;

            bool TempBool;
            String MotPasse;
            int TempInt = 0;
            AutorisOK = true;
            // Only the boolean value read is used here; the status written into TempInt is not
            // checked, and the next read overwrites it.
            if (
            Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Autres_MotDePasseActif",
            ref TempInt) ==
            Vrai
            )
            {
                MotPasse = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(
                        "Prop_Autres_MotDePasse", ref TempInt);
                if (
                String.Compare(MotPasse, "", true) != 0
                )
                {
                    AutorisOK =
                    FboitesDiverses.Units.FboitesDiverses.BOITEMOTDEPASSESAV(
                        this,
                        0,
                        "Mot de Passe",
                        "",
                        "",
                        MotPasse,
                        "portable",
                        0,
                        2);
                }

            }

            TempBool = AutorisOK;
            TestpasseRetBool = TempBool;
            return TestpasseRetBool;
        }
    }
}
