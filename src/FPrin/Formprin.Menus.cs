/*
 * Drives the form's menu tree, which is described as text in VG_FMenuListe. MENUAFFICHE draws the
 * menu whose dotted code (such as "0.2") is held in VG_FMenuCour, using MENURECHERCHE to parse
 * that menu's entry into a title and up to nine options, and registers MENUAPPEL as the callback
 * for the buttons. MENUAPPEL turns a button number into a child code, then either opens the
 * submenu or passes the option name to MENUACTION, which dispatches on the upper-cased name to the
 * matching dialog or task. A true result from MENUACTION means the form should close, and its
 * callers then run FERMEFORM; a false result leads to the menu being redrawn. MENUAFFICHEOBJET
 * opens a menu or option by name instead of by code, and dialogs that change settings set
 * VG_FModifProp so that ECRITINI later saves them to the ini file.
 */
using System;
using System.Windows.Forms;
using static FDeclar.Units.FDeclar;
using static fgeneral.Units.fgeneral;
using Borland.Delphi;
using Borland.Delphi.Units;
using static Borland.Delphi.Units.System;

namespace FPrin
{
    public partial class Formprin : Form
    {
        /// <summary>
        /// Runs the option named NomObjet and returns true only when the form should close
        /// afterwards, for example after a confirmed exit, a true return from MENUSAISIES0, or a
        /// CHOIXSORTIE of 2. All other branches return false so the caller redraws the menu. When
        /// MENUOPTCONFIG returns true for the name, nothing else runs and false is returned.
        /// </summary>
        internal bool MENUACTION(String NomObjet)
        {
            // affiche is a constant true that boolean results are compared against throughout the
            // method.
            bool affiche = true;
            // result starts false, so any branch that never assigns it, such as TransmettreTous
            // with nothing to send or optdest 0, returns false.
            bool result = false;
            if (MENUOPTCONFIG(NomObjet) == affiche)
            {
                result = false;
            }
            else
            {
                // renv, prostock and optdest are only filled by MENUOPTMENUABCDE_OPT through ref
                // and are only read in the switch on optdest further down.
                char renv = (char)0;
                char prostock = (char)0;
                int optdest = 0;
                // The name is upper-cased once here, and each test upper-cases its literal, so the
                // match ignores case: "menuopt_sortie" and "MenuOpt_Sortie" take the same branch.
                string lib = fgeneral.Units.fgeneral.MAJUS(NomObjet);
                if (lib == fgeneral.Units.fgeneral.MAJUS("MenuOpt_Lancement"))
                {
                    // Starting needs the configuration ini file in the program folder to have a
                    // size above zero; when TAILLEFIC returns zero or less, only an information
                    // box is shown and false is returned.
                    if (fgeneral.Units.fgeneral.TAILLEFIC(VG_GRepProg + "\\" + VG_GNomFicIni) <= 0)
                    {
                        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Définissez d'abord une Configuration", "", 0, 0);
                        result = false;
                    }
                    else
                    {
                        // LITETATDECODEUR and BACKLIGHT(true) run before MENUSAISIES0(true), and
                        // the return of MENUSAISIES0 is passed up as the close request.
                        LITETATDECODEUR();
                        fgeneral.Units.fgeneral.BACKLIGHT(true);
                        result = MENUSAISIES0(true);
                    }
                }
                else if (lib == MAJUS("MenuOpt_Sortie"))
                {
                    // The answer from SORTIEAPPLI is returned as is, so a confirmed exit makes the
                    // caller close the form.
                    result = SORTIEAPPLI();
                }
                else if (lib == MAJUS("MenuOpt_Apropos"))
                {
                    MENUAPROPOS();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_Communication"))
                {
                    // GENERERPOLLCOMPAR runs only when TPPDA() is false. The three POLLCO_FEN
                    // calls then run in either case, placing the window at the form's Left and at
                    // Top offset by VG_FMenuTop, which MENUAFFICHE stores, and giving it the
                    // parameter file path.
                    if (!fgeneral.Units.fgeneral.TPPDA())
                    {
                        FPrin.Units.FPrin.GENERERPOLLCOMPAR();
                    }
                    FpollPrincipal.Units.FpollPrincipal.POLLCO_FENBORDURE(5);
                    FpollPrincipal.Units.FpollPrincipal.POLLCO_FENTAILLEFIXE(1);
                    FpollPrincipal.Units.FpollPrincipal.POLLCO_FENPARAMETRES(Left, Top + VG_FMenuTop, VG_GRepProg + "\\" + VG_GNomFicPar);
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_Date"))
                {
                    DATEREGLAGE();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_Clavier"))
                {
                    TOUCHESCLAVIER();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_Themes"))
                {
                    // A true return from the colour dialog marks the settings as changed through
                    // VG_FModifProp, which ECRITINI tests before saving, and SAUVERINITHEME runs
                    // at once.
                    if (FCouleurs.Units.FCouleurs.BOITECOULEURS(this, 0) == affiche)
                    {
                        VG_FModifProp = true;
                        SAUVERINITHEME();
                    }
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_AttTouches"))
                {
                    // When AFFICHEOBJETS(5, ...) returns true, the settings are marked changed,
                    // and the function key and telephone assignments are recomputed so the new
                    // values take effect.
                    if (AFFICHEOBJETS(5, "Attributions") == affiche)
                    {
                        VG_FModifProp = true;
                        FPrin.Units.FPrin.AFFECTATIONTOUCHESFONCTION();
                        FPrin.Units.FPrin.AFFECTATIONTELEPHONE(this);
                    }
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_ParamSig"))
                {
                    // A true return from AFFICHEOBJETS(6, ...) marks the settings changed and
                    // reapplies AFFECTATIONSIGNATURE.
                    if (AFFICHEOBJETS(6, "Attributions") == affiche)
                    {
                        VG_FModifProp = true;
                        FPrin.Units.FPrin.AFFECTATIONSIGNATURE();
                    }
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_TestSig"))
                {
                    TESTSIGNATURE();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_Divers"))
                {
                    // A true return runs AFFECTEHOTKEYNOMCONFIG, and VG_FModifProp is then set so
                    // ECRITINI will save.
                    if (AFFICHEOBJETS(2, "") == affiche)
                    {
                        FPrin.Units.FPrin.AFFECTEHOTKEYNOMCONFIG();
                        VG_FModifProp = true;
                    }
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_FichierImportLib"))
                {
                    // This dialog only marks the settings changed; nothing is reapplied here.
                    if (AFFICHEOBJETS(61, "Paramétrage Fichiers Libellés") == affiche)
                    {
                        VG_FModifProp = true;
                    }
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_FichierImporterLib"))
                {
                    // This call passes an empty list with 'Z'. The import branches further down
                    // pass a file list together with '0' or renv.
                    IMPORTERFICHIERSLIBELLE("", 'Z');
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_FichierImportLibListe"))
                {
                    LISTEIMPORTFICHIERSLIBELLE();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_FichierImportLibSupprimer"))
                {
                    SUPPRIMERIMPORTFICHIERSLIBELLE(0);
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_ExporterConfig"))
                {
                    EXPORTERCONFIGURATION();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_ImporterConfig"))
                {
                    IMPORTERCONFIGURATION();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_ZeroConfig"))
                {
                    ZEROCONFIGURATION();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_InfoTerminal"))
                {
                    INFOTERMINAL();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_TestCodeABarres"))
                {
                    TESTCODEABARRES();
                    result = false;
                }
                else if (lib == MAJUS("MenuOpt_Licence"))
                {
                    // On TPPDA the licence box is reopened for as long as it returns true, and
                    // IMPORTERUNELISTEDELICENCES runs after each true return. A false return ends
                    // the loop. On other platforms only an information box is shown.
                    if (fgeneral.Units.fgeneral.TPPDA())
                    {
                        bool reload;
                        do
                        {
                            reload = Flicence.Units.Flicence.BOITELICENCE(this, 0);
                            if (reload == affiche)
                            {
                                IMPORTERUNELISTEDELICENCES();
                            }
                        } while (!(!reload));
                    }
                    else
                    {
                        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Emulation PC\n\nLicence active", "", 0, 1);
                    }

                    result = false;
                }
                else if (MAJUS(NomObjet) == MAJUS("MenuOpt_ReglesAttributs"))
                {
                    if (AFFICHEOBJETS(62, "Attributs des Règles") == affiche)
                    {
                        VG_FModifProp = true;
                    }
                    result = false;
                }
                else if (MAJUS(NomObjet) == MAJUS("MenuOpt_ReglesZones"))
                {
                    if (AFFICHEOBJETS(63, "Zones des Règles") == affiche)
                    {
                        VG_FModifProp = true;
                    }
                    result = false;
                }

                else if (lib == MAJUS("MenuOpt_TransmettreTous"))
                {
                    // LISTEFICTRANSMETTRETOUS(true, true) gives the files to send. When the list
                    // is empty, a message is shown; otherwise VIDAGELISTE receives the list.
                    // result is false on both paths.
                    String mij = LISTEFICTRANSMETTRETOUS(true, true);
                    if (string.IsNullOrEmpty(mij))
                    {
                        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Aucun fichier à transmettre", "", 0, 2);
                    }
                    else
                    {
                        VIDAGELISTE(mij, true);
                        result = false;
                    }
                }
                else if (lib == MAJUS("MenuOpt_ImporterTous"))
                {
                    // The '0' import list is imported only when TESTAUTORIMPORTS authorises it. On
                    // refusal, an empty messrefus only beeps, while a non-empty one is shown
                    // through TESTMSGREFUSAUTORIMPORTS.
                    String mij = LISTEFICIMPORTERTOUS('0');
                    if (string.IsNullOrEmpty(mij))
                    {
                        FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Aucune Importation disponible", "", 0, 2);
                    }
                    else
                    {
                        String messrefus = "";
                        if (FPrin.Units.FPrin.TESTAUTORIMPORTS(true, ref messrefus) == affiche)
                        {
                            IMPORTERFICHIERSLIBELLE(mij, '0');
                        }
                        else
                        {
                            if (string.IsNullOrEmpty(messrefus))
                            {
                                fgeneral.Units.fgeneral.BEEPERR3();
                            }
                            else
                            {
                                FPrin.Units.FPrin.TESTMSGREFUSAUTORIMPORTS(this, messrefus);
                            }
                        }
                    }
                    result = false;
                }
                else if (FPrin.Units.FPrin.MENUOPTMENUABCDE_OPT(lib, ref renv, ref prostock, ref optdest) == affiche)
                {
                    switch (optdest)
                    {
                        case 0:

                            break;
                        case 1:
                            string l;
                            int transdest;
                            // A non-empty message from TESTIMPORTLIBPRESENT blocks ENCHAINEMENTS.
                            // VG_FMenuEntree is set to 100 in that case, and to 200 after each
                            // ENCHAINEMENTS call.
                            l = FPrin.Units.FPrin.TESTIMPORTLIBPRESENT(renv);
                            if (!string.IsNullOrEmpty(l))
                            {
                                FPrin.Units.FPrin.VG_FMenuEntree = 100;
                                FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", l, "", 0, 2);
                            }
                            else
                            {
                                bool n;
                                // The loop repeats only when TESTPASSE refuses. A transdest of 0,
                                // 1 or 2 leaves n true and ends the loop at once. A transdest of
                                // 3, or one outside 0..3, calls TESTPASSE: true opens MenuOpt_Gen
                                // and ends the loop, while false sets n false and calls
                                // ENCHAINEMENTS again. For example, a return of 3 with TESTPASSE
                                // false repeats the call, and a following return of 1 ends the
                                // loop.
                                do
                                {
                                    n = affiche;
                                    transdest = ENCHAINEMENTS(renv, '0', "");
                                    FPrin.Units.FPrin.VG_FMenuEntree = 200;
                                    if (transdest == 3)
                                    {
                                        if (TESTPASSE() == affiche)
                                        {
                                            MENUAFFICHEOBJET("MenuOpt_Gen", 2);
                                        }
                                        else
                                        {
                                            n = false;
                                        }
                                        continue;
                                    }
                                    if (transdest > 3 || transdest < 0)
                                    {
                                        if (TESTPASSE() == affiche)
                                        {
                                            MENUAFFICHEOBJET("MenuOpt_Gen", 2);
                                        }
                                        else
                                        {
                                            n = false;
                                        }
                                    }
                                } while (!n);
                            }
                            break;
                        case 2:
                            VIDAGE(renv, prostock, true, true, true);
                            break;
                        case 3:
                            SUPPRIMERFICHIERINTERNE(renv, prostock);
                            break;
                        case 4:
                            VISUALISERFICHIER(renv, prostock);
                            break;
                        case 5:
                            // The import for renv runs only if TESTAUTORIMPORTSIFICINTERNE
                            // authorises it. Unlike the ImporterTous branch, a refusal always goes
                            // to TESTMSGREFUSAUTORIMPORTS, even with an empty messrefus.
                            String messrefus = "";
                            if (FPrin.Units.FPrin.TESTAUTORIMPORTSIFICINTERNE(renv, ref messrefus) == affiche)
                            {
                                String mij = LISTEFICIMPORTERTOUS(renv);
                                if (string.IsNullOrEmpty(mij))
                                {
                                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Aucun Importation disponible", "", 0, 2);
                                }
                                else
                                {
                                    IMPORTERFICHIERSLIBELLE(mij, renv);
                                }
                            }
                            else
                            {
                                FPrin.Units.FPrin.TESTMSGREFUSAUTORIMPORTS(this, messrefus);
                            }
                            break;
                        default:
                            break;
                    }
                }
                else if (lib == MAJUS("MenuOpt_RetourMenu0_Champ1") || lib == MAJUS("MenuOpt_RetourMenu0_Champ2") || lib == MAJUS("MenuOpt_RetourMenu0_Inter"))
                {
                    // The three return options differ only in the second ENCHAINEMENTS argument,
                    // '1', '2' or 'T'. VG_FMenuEntree is reset to 0 once the call returns.
                    int transdest;
                    if (lib == MAJUS("MenuOpt_RetourMenu0_Champ1"))
                    {
                        transdest = ENCHAINEMENTS('0', '1', "");
                    }
                    else if (lib == MAJUS("MenuOpt_RetourMenu0_Champ2"))
                    {
                        transdest = ENCHAINEMENTS('0', '2', "");
                    }
                    else
                    {
                        transdest = ENCHAINEMENTS('0', 'T', "");
                    }
                    FPrin.Units.FPrin.VG_FMenuEntree = 0;
                    switch (transdest)
                    {
                        // For transdest 0, CHOIXSORTIE chooses the next step: 1 opens MenuOpt_Gen,
                        // 2 makes the method return true so the form closes, and any other value
                        // returns whatever MENUSAISIES0(false) gives.
                        case 0:
                            switch (CHOIXSORTIE())
                            {
                                case 1:
                                    MENUAFFICHEOBJET("MenuOpt_Gen", 2);
                                    break;
                                case 2:
                                    result = true;
                                    break;
                                default:
                                    result = MENUSAISIES0(false);
                                    break;
                            }

                            break;
                        case 1:
                            int adest = 0;
                            // For transdest 1, the integer returned for Prop_Menu0_NbMenus picks
                            // the menu. 0 shows a message and opens MenuOpt_Gen. 1 opens
                            // MenuOpt_MenuA_seulRetour. Any other value reads
                            // Prop_Menu0_Demarrage: "P" opens MenuOpt_Menu0 with 1, and anything
                            // else opens MenuOpt_Menu0_Retour with 2. adest is reused as the ref
                            // argument for both reads.
                            int ret0menu = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Menu0_NbMenus", ref adest);
                            if (ret0menu == 0)
                            {
                                fgeneral.Units.fgeneral.MSGBOX("Anormal : pas de Menu actif");
                                MENUAFFICHEOBJET("MenuOpt_Gen", 2);
                            }
                            else
                            {
                                string dem = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu0_Demarrage", ref adest);
                                if (ret0menu == 1)
                                {
                                    MENUAFFICHEOBJET("MenuOpt_MenuA_seulRetour", 1);
                                }
                                else
                                {
                                    if (dem == "P")
                                    {
                                        MENUAFFICHEOBJET("MenuOpt_Menu0", 1);
                                    }
                                    else
                                    {
                                        MENUAFFICHEOBJET("MenuOpt_Menu0_Retour", 2);
                                    }
                                }
                            }
                            break;
                        case 2:
                            fgeneral.Units.fgeneral.MSGBOX("Anormal Menuaction : 2");
                            break;
                        default:
                            // Any other transdest shows its value. TESTPASSE then decides between
                            // opening MenuOpt_Gen and returning to MENUSAISIES0(false), whose
                            // result is returned.
                            fgeneral.Units.fgeneral.MSGBOX("Anormal Menuaction : erreur=" + transdest);
                            if (TESTPASSE() == affiche)
                            {
                                MENUAFFICHEOBJET("MenuOpt_Gen", 2);
                            }
                            else
                            {
                                result = MENUSAISIES0(false);
                            }
                            break;
                    }
                }
                else
                {
                    // Names that match no branch only show this message, and false is returned so
                    // the menu is redrawn.
                    MessageBox.Show("Option non implémentée \nObjet : " + NomObjet);
                }
            }
            return result;
        }
        /// <summary>
        /// Draws the menu whose code is in VG_FMenuCour and passes optprin on to BOUTONSMENUINIT
        /// and MENUACTIONAFFICHE. An optprin of zero or less first moves up one level. An empty
        /// VG_FMenuCour is reset to the root "0" with optprin 1.
        /// </summary>
        internal void MENUAFFICHE(int optprin)
        {
            bool affiche = true;
            bool entreevide = true;
            if (string.IsNullOrEmpty(FPrin.Units.FPrin.VG_FMenuCour))
            {
                entreevide = true;
                optprin = 1;
                FPrin.Units.FPrin.VG_FMenuCour = "0";
            }
            else
            {
                entreevide = false;
            }
            // Moving up scans the code from its end. Characters after the last dot go to o2, that
            // dot is dropped, and everything before it, earlier dots included, goes to o1. For
            // "0.2.3" this gives o1 "0.2" and o2 "3", so VG_FMenuCour becomes "0.2" and optprin 3.
            // Only a single digit 1..9 is kept, so "0.2.12" gives optprin 1. A code with no dot,
            // such as "5", leaves o1 empty, so VG_FMenuCour becomes "".
            if (optprin <= 0)
            {
                if (FPrin.Units.FPrin.VG_FMenuCour != "0")
                {
                    String o1 = "";
                    String o2 = "";
                    bool e1 = false;
                    int l = FPrin.Units.FPrin.VG_FMenuCour.Length;
                    if (l >= 1)
                    {
                        do
                        {
                            char carlu = FPrin.Units.FPrin.VG_FMenuCour[l - 1];
                            if (carlu == '.')
                            {
                                if (e1 == affiche)
                                {
                                    o1 = carlu + o1;
                                }
                                else
                                {
                                    e1 = true;
                                }
                            }
                            else
                            {
                                if (e1 == affiche)
                                {
                                    o1 = carlu + o1;
                                }
                                else
                                {
                                    o2 = carlu + o2;
                                }
                            }
                            l--;
                        } while (l != 0);
                    }
                    FPrin.Units.FPrin.VG_FMenuCour = o1;
                    if (o2 == "1")
                    {
                        optprin = 1;
                    }
                    else if (o2 == "2")
                    {
                        optprin = 2;
                    }
                    else if (o2 == "3")
                    {
                        optprin = 3;
                    }
                    else if (o2 == "4")
                    {
                        optprin = 4;
                    }
                    else if (o2 == "5")
                    {
                        optprin = 5;
                    }
                    else if (o2 == "6")
                    {
                        optprin = 6;
                    }
                    else if (o2 == "7")
                    {
                        optprin = 7;
                    }
                    else if (o2 == "8")
                    {
                        optprin = 8;
                    }
                    else if (o2 == "9")
                    {
                        optprin = 9;
                    }
                    else
                    {
                        optprin = 1;
                    }
                }
                else if (!entreevide)
                {
                    // At the root "0" there is no level above, so optprin becomes 0 and nothing is
                    // redrawn.
                    optprin = 0;
                }
                else
                {
                    optprin = 1;
                }
            }
            if (optprin > 0)
            {
                String NomObjet = "", titre = "", opt1 = "", opt2 = "", opt3 = "", opt4 = "", opt5 = "", Opt6 = "", Opt7 = "", Opt8 = "", Opt9 = "";
                // A found entry with an empty opt1 has no buttons to show and only produces a
                // message. Otherwise TITREMENUINIT returns the top position for the buttons, which
                // is kept in VG_FMenuTop, and MENUAPPEL is registered as the handler for the
                // buttons.
                if (MENURECHERCHE(FPrin.Units.FPrin.VG_FMenuCour, ref NomObjet, ref titre, ref opt1, ref opt2, ref opt3, ref opt4, ref opt5, ref Opt6, ref Opt7, ref Opt8, ref Opt9) == affiche)
                {
                    if (!string.IsNullOrEmpty(opt1))
                    {
                        int m = FboitesDiverses.Units.FboitesDiverses.TITREMENUINIT(this, Panneaumenu, LabelInfoBas.Top, titre, true);
                        VG_FMenuTop = m;
                        FboitesDiverses.Units.FboitesDiverses.BOUTONSMENUINIT(Panneaumenu, VG_FMenuTop, new FboitesDiverses.TPanelBoutonsProc(MENUAPPEL), optprin, opt1, opt2, opt3, opt4, opt5, Opt6, Opt7, Opt8, Opt9, 1, 1);
                        MENUACTIONAFFICHE(NomObjet, optprin);
                    }
                    else
                    {
                        MessageBox.Show("Objet sans option de Menu\nCode " + FPrin.Units.FPrin.VG_FMenuCour + "\n" + "Objet : " + NomObjet + "\nTitre : " + titre);
                    }
                }
                else
                {
                    // A failed lookup reports an error only for a non-empty code, so a code
                    // emptied by moving up from a code without a dot produces no message.
                    if (!string.IsNullOrEmpty(FPrin.Units.FPrin.VG_FMenuCour))
                    {
                        MessageBox.Show("Menu " + FPrin.Units.FPrin.VG_FMenuCour + " Inexistant");
                    }
                }
            }
        }
        /// <summary>
        /// Opens a menu or option by object name instead of by code. It finds "=NAME=" in the
        /// upper-case list, recovers the menu code written before it, and lets MENUOUOPTION decide
        /// between a menu (1) and an option (2). An empty name does nothing.
        /// </summary>
        internal void MENUAFFICHEOBJET(String NomObjet, int Optprin)
        {
            char caract;
            int pos1;
            byte entree;
            String optinter;
            bool RESULTQUITTER;
            bool affiche = true;
            if (!string.IsNullOrEmpty(NomObjet))
            {
                string lib = fgeneral.Units.fgeneral.MAJUS(NomObjet);
                // The position found in VG_FMenuListeMajus is used to index VG_FMenuListe, so both
                // lists must hold the same text at the same positions, differing only in letter
                // case. Pos is 1-based, and a value above 2 leaves room for the "M" and at least
                // one code character.
                pos1 = Pos("=" + lib + "=", FPrin.Units.FPrin.VG_FMenuListeMajus);
                if (pos1 > 2)
                {
                    optinter = "";
                    // The backward scan collects the code. For "M0.2=Stock=...", "=STOCK=" is
                    // found at 5, so l starts at 4 and reads '2', '.', '0', then stops at 'M',
                    // giving "0.2". A ';' from the previous entry also stops the scan.
                    int l = pos1 - 1;
                    if (l >= 1)
                    {
                        do
                        {
                            caract = FPrin.Units.FPrin.VG_FMenuListe[l - 1];
                            if (caract == ';' || caract == 'M')
                            {
                                break;
                            }
                            optinter = caract + optinter;
                            l--;
                        } while (l != 0);
                    }
                    if (!string.IsNullOrEmpty(optinter))
                    {
                        // MENUOUOPTION may replace NomObjet through ref before the Quitter test.
                        // Case 1 makes the code current and draws it with Optprin. Case 2 runs the
                        // option and closes the form on true. MenuOpt_Quitter closes without
                        // calling MENUACTION.
                        entree = FPrin.Units.FPrin.MENUOUOPTION(optinter, ref NomObjet);
                        switch (entree)
                        {
                            case 1:
                                FPrin.Units.FPrin.VG_FMenuCour = optinter;
                                MENUAFFICHE(Optprin);
                                break;
                            case 2:
                                if (NomObjet == "MenuOpt_Quitter")
                                {
                                    RESULTQUITTER = true;
                                }
                                else
                                {
                                    RESULTQUITTER = MENUACTION(NomObjet);
                                }
                                if (RESULTQUITTER == affiche)
                                {
                                    FERMEFORM();
                                }
                                break;
                            default:
                                MessageBox.Show("Entrée inexistante\nCode : " + optinter);
                                break;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("Objet inexistant\nObjet : " + NomObjet);
                }
            }
        }
        /// <summary>
        /// Looks up the entry "M"+Code+"=" in VG_FMenuListe and splits its text, up to ';', into a
        /// name, a title and up to nine options. All outputs are emptied first, so a missing entry
        /// returns false with no stale values left behind.
        /// </summary>
        internal bool MENURECHERCHE(String Code, ref String NomObjet, ref String titre, ref String opt1, ref String opt2, ref String opt3, ref String opt4, ref String opt5, ref String Opt6, ref String Opt7, ref String Opt8, ref String Opt9)
        {
            NomObjet = "";
            titre = "";
            opt1 = "";
            opt2 = "";
            opt3 = "";
            opt4 = "";
            opt5 = "";
            Opt6 = "";
            Opt7 = "";
            Opt8 = "";
            Opt9 = "";
            char caract;
            int adresse;
            int modif;
            int pos = Pos("M" + Code + "=", FPrin.Units.FPrin.VG_FMenuListe);
            if (pos > 0)
            {
                bool result = true;
                modif = 0;
                // e is the 1-based position just after the '='. For Code "0.2" found at 1, e =
                // 1+3+2 = 6, the first character after "M0.2=". A null Code counts as length 0.
                int e = pos + (Code == null ? 0 : Code.Length) + 2;
                int l = FPrin.Units.FPrin.VG_FMenuListe.Length;
                adresse = e;
                if (l >= adresse)
                {
                    // Incrementing l lets the loop read up to and including the last character,
                    // stopping when adresse reaches length+1 unless a ';' ends the entry first.
                    // When e lies beyond the end, the loop is skipped and all fields stay empty.
                    l++;
                    do
                    {
                        caract = FPrin.Units.FPrin.VG_FMenuListe[adresse - 1];
                        if (caract == ';')
                        {
                            break;
                        }
                        // Both ',' and '=' advance the field counter, so "Stock=Titre,A,B;" gives
                        // NomObjet "Stock", titre "Titre", opt1 "A" and opt2 "B". Characters in
                        // any field past the eleventh (counter above 10) are dropped.
                        switch (caract)
                        {
                            case ',':
                            case '=':
                                modif++;
                                break;
                            default:
                                switch (modif)
                                {
                                    case 0:
                                        NomObjet += caract;
                                        break;
                                    case 1:
                                        titre += caract;
                                        break;
                                    case 2:
                                        opt1 += caract;
                                        break;
                                    case 3:
                                        opt2 += caract;
                                        break;
                                    case 4:
                                        opt3 += caract;
                                        break;
                                    case 5:
                                        opt4 += caract;
                                        break;
                                    case 6:
                                        opt5 += caract;
                                        break;
                                    case 7:
                                        Opt6 += caract;
                                        break;
                                    case 8:
                                        Opt7 += caract;
                                        break;
                                    case 9:
                                        Opt8 += caract;
                                        break;
                                    case 10:
                                        Opt9 += caract;
                                        break;
                                }
                                break;
                        }
                        adresse++;
                    } while (adresse != l);
                }
                // MENUACTIONPREPARE receives the raw name. The title and options are returned only
                // after TRANSCODEOPTION, not as written in the list.
                MENUACTIONPREPARE(NomObjet);
                titre = FPrin.Units.FPrin.TRANSCODEOPTION(titre);
                opt1 = FPrin.Units.FPrin.TRANSCODEOPTION(opt1);
                opt2 = FPrin.Units.FPrin.TRANSCODEOPTION(opt2);
                opt3 = FPrin.Units.FPrin.TRANSCODEOPTION(opt3);
                opt4 = FPrin.Units.FPrin.TRANSCODEOPTION(opt4);
                opt5 = FPrin.Units.FPrin.TRANSCODEOPTION(opt5);
                Opt6 = FPrin.Units.FPrin.TRANSCODEOPTION(Opt6);
                Opt7 = FPrin.Units.FPrin.TRANSCODEOPTION(Opt7);
                Opt8 = FPrin.Units.FPrin.TRANSCODEOPTION(Opt8);
                Opt9 = FPrin.Units.FPrin.TRANSCODEOPTION(Opt9);
                return result;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Handles a press on a menu button, given as a number. 0 acts as escape on the current
        /// menu, 1..9 pick an entry of the current menu, 10 is ignored, and 11 opens the about box,
        /// but only on the root menu.
        /// </summary>
        internal void MENUAPPEL(int optprin)
        {
            string NomObjet = null, NomObjetaction2;
            string menuprec;
            byte entree;
            bool result = true;
            if (optprin != 0)
            {
                if (optprin >= 1 && optprin <= 9)
                {
                    // menuprec lets the code redraw the menu after an action only if VG_FMenuCour
                    // is unchanged. An action that opened another menu, for example through
                    // MENUAFFICHEOBJET, would otherwise have that menu drawn over by the old one.
                    menuprec = FPrin.Units.FPrin.VG_FMenuCour;
                    // The child code is the current code plus the button number, so current "0.2"
                    // and button 3 give "0.2.3".
                    NomObjetaction2 = menuprec + "." + optprin.ToString();
                    entree = FPrin.Units.FPrin.MENUOUOPTION(NomObjetaction2, ref NomObjet);
                    switch (entree)
                    {
                        case 1:
                            String objetspecial;
                            // A submenu whose MENUOBJETSPECIAL result is non-empty runs that name
                            // as an action instead of opening. Other submenus become VG_FMenuCour
                            // and are drawn with optprin 1.
                            objetspecial = FPrin.Units.FPrin.MENUOBJETSPECIAL(NomObjet);
                            if (!string.IsNullOrEmpty(objetspecial))
                            {
                                // The menu panel is disabled while MENUACTION runs, so its buttons
                                // cannot be used during the action. Any exception thrown when
                                // re-enabling it is ignored.
                                Panneaumenu.Enabled = false;
                                result = MENUACTION(objetspecial);
                                try
                                {
                                    Panneaumenu.Enabled = true;
                                }
                                catch (Exception)
                                {
                                }
                                if (result == false)
                                {
                                    if (FPrin.Units.FPrin.VG_FMenuCour == menuprec)
                                    {
                                        MENUAFFICHE(optprin);
                                    }
                                }
                                if (result == true)
                                {
                                    FERMEFORM();
                                }
                            }
                            else
                            {
                                FPrin.Units.FPrin.VG_FMenuCour = NomObjetaction2;
                                MENUAFFICHE(1);
                            }
                            break;
                        case 2:
                            result = false;
                            // When MENUOPTIONESCAPE is true, the option acts like escape on the
                            // current menu. MENUACTIONESC on that menu's name gives "Q" to close,
                            // "0" to go up one level, or another option name to run through
                            // MENUACTION.
                            if (MENUOPTIONESCAPE(NomObjet))
                            {
                                if (FPrin.Units.FPrin.MENUOUOPTION(FPrin.Units.FPrin.VG_FMenuCour, ref NomObjet) == 1)
                                {
                                    String ret1menu = MENUACTIONESC(NomObjet);
                                    if (!string.IsNullOrEmpty(ret1menu))
                                    {
                                        if (ret1menu == "Q")
                                        {
                                            result = true;
                                        }
                                        else if (ret1menu == "0")
                                        {
                                            MENUAFFICHE(0);
                                        }
                                        else
                                        {
                                            result = MENUACTION(ret1menu);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // Quitter closes the form directly. Any other option runs with the
                                // panel disabled, and the menu is redrawn afterwards only when the
                                // result is false and the menu code is unchanged.
                                if (NomObjet == "MenuOpt_Quitter")
                                {
                                    result = true;
                                }
                                else
                                {
                                    Panneaumenu.Enabled = false;
                                    result = MENUACTION(NomObjet);
                                    try
                                    {
                                        Panneaumenu.Enabled = true;
                                    }
                                    catch (Exception)
                                    {
                                    }
                                    if (result == false)
                                    {
                                        if (FPrin.Units.FPrin.VG_FMenuCour == menuprec)
                                        {
                                            MENUAFFICHE(optprin);
                                        }
                                    }
                                }
                            }
                            if (result == true)
                            {
                                FERMEFORM();
                            }
                            break;
                        default:
                            MessageBox.Show("Entrée inexistante\nCode : " + NomObjetaction2);
                            break;
                    }
                }
                else
                {
                    // Numbers above 9 are not entries: 11 shows the about box only when the root
                    // "0" is current and then calls FOCUSMENUINIT(1), and every other value does
                    // nothing.
                    switch (optprin)
                    {
                        case 10:
                            break;
                        case 11:
                            if (FPrin.Units.FPrin.VG_FMenuCour == "0")
                            {
                                Panneaumenu.Enabled = false;
                                MENUAPROPOS();
                                Panneaumenu.Enabled = true;
                                FboitesDiverses.Units.FboitesDiverses.FOCUSMENUINIT(1);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (FPrin.Units.FPrin.MENUOUOPTION(FPrin.Units.FPrin.VG_FMenuCour, ref NomObjet) == 1)
            {
                // Escape acts only when VG_FMenuCour names a menu according to MENUOUOPTION, and
                // it follows the same "Q", "0" or option-name rules as above. The form closes only
                // on "Q" or a true MENUACTION result.
                bool reload = false;
                string ret1menu = MENUACTIONESC(NomObjet);
                if (!string.IsNullOrEmpty(ret1menu))
                {
                    if (ret1menu == "Q")
                    {
                        reload = true;
                    }
                    else if (ret1menu == "0")
                    {
                        MENUAFFICHE(0);
                    }
                    else
                    {
                        reload = MENUACTION(ret1menu);
                    }
                }
                if (reload == true)
                {
                    FERMEFORM();
                }
            }
        }
        /// <summary>
        /// Returns whether to quit. When Prop_Autres_ConfirmeSortie reads as 1, the user must
        /// confirm in BOITEINFO; any other value quits without asking.
        /// </summary>
        internal bool SORTIEAPPLI()
        {
            bool result;
            int n = default;
            if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Autres_ConfirmeSortie", ref n) == 1)
            {
                result = FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 0, "Confirmation", "Quitter " + VG_GNomAppli + " ?", "Non", "Oui", 0, 0);
            }
            else
            {
                result = true;
            }
            return result;
        }
        /// <summary>
        /// Saves the settings only when VG_FModifProp is set. The flag is cleared before writing,
        /// so another call without new changes does nothing, even when this write failed.
        /// </summary>
        internal void ECRITINI()
        {
            bool affiche = true;
            if (VG_FModifProp == affiche)
            {
                VG_FModifProp = false;
                // AFFECTATIONLASERWEDGE runs before the panel is disabled and the save starts.
                FPrin.Units.FPrin.AFFECTATIONLASERWEDGE();
                Panneaumenu.Enabled = false;
                bool ret;
                String dateheure = fgeneral.Units.fgeneral.FORMATDATEHEURE('X', "J/M/SA h:m:s");
                // The current date and time are stored in Prop_Autres_GestionConfig_DateDernModif
                // before OBJET_ECRITINI runs.
                Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Autres_GestionConfig_DateDernModif", dateheure);
                // A message box stays open during the write and is closed by
                // BOITEMSGFERMEDELAI(250). The menu panel stays disabled until then.
                FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, Height - 100, "\nSauvegarde des paramètres", 0, 1, 1);
                ret = Fproprietes.Units.Fproprietes.OBJET_ECRITINI(VG_GRepProg + "\\" + VG_GNomFicIni, "StockInPDA 03/03/2017 V1.08");
                FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERMEDELAI(250);
                Panneaumenu.Enabled = true;
                // A false return from OBJET_ECRITINI shows an error naming the ini file. Nothing
                // else is undone or retried.
                if(ret == false)
                {
                    FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Erreur en écriture dans le fichier ini " + VG_GNomFicIni, "", 0, 0);
                }
            }
        }

    }
}
