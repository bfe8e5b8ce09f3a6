/*
 * Holds the program's shared static state and the routines that fill and use it: the program, data
 * and import folders, the working file names, eight import-file definitions, per-menu dates and
 * five colour themes. INITDECLAR has to run before the rest, because it reads the launch file,
 * chooses VG_GRepDat and VG_GRepImport, sets the file names and loads the menu dates, and the
 * other routines build their paths from those fields. CHARGEIMPORTERFICHIERSLIBELLE fills
 * VG_GTabInfoImportLib from stored properties, and the RECHFICHIER lookups then search the import
 * files that table describes. CONVERTIRFICHIERVARENFIXE turns a separated-field file into
 * fixed-width records through two temporary files. Smaller helpers keep "COM" records, a signature
 * index and theme choices on disk.
 */
using System;
using System.Text;
using System.IO;
using Borland.Delphi;
using Borland.Delphi.Units;
using FBase.Units;
using Fproprietes.Units;
using fgeneral.Units;

namespace FDeclar.Units
{
    public sealed partial class FDeclar
    {

        /// <summary>
        /// Nom Application  (qui sera le nom de Prog.exe)
        /// </summary>
        public static string VG_GNomAppli = "STOCK-in PDA";

        /// <summary>
        /// Répertoire des Programmes
        /// </summary>
        public static string VG_GRepProg;

        /// <summary>
        /// Répertoire des Fichiers de données
        /// </summary>
        public static string VG_GRepDat;

        /// <summary>
        /// Répertoire des Fichiers à importer
        /// </summary>
        public static string VG_GRepImport;

        /// <summary>
        /// Nom du Fichier de Paramétrage de l'application
        /// </summary>
        public static string VG_GNomFicIni;

        /// <summary>
        /// Nom du Fichier mémorisant les derniers choix de l'utilisateur
        /// (ainsi que le paramétrage)
        /// </summary>
        public static string VG_GNomFicPar;

        /// <summary>
        /// Nom du Fichier mémorisant les derniers choix de l'utilisateur
        /// </summary>
        public static string VG_GNomFicTel;

        /// <summary>
        /// Nom du Fichier de données à exploiter avec Vidage
        /// </summary>
        public static string VG_GNomFicDat;

        /// <summary>
        /// Nom du Fichier de données Résultat du 1er tri avec Vidage
        /// </summary>
        public static string VG_GNomFicLeu;

        /// <summary>
        /// Nom du Fichier de données Résultat du Tri
        /// Réalisé par le programme avec Vidage
        /// </summary>
        public static string VG_GNomFicExc;

        /// <summary>
        /// Nom du Fichier de données Résultat du Tri Complet
        /// Utilisé pour vérifier si fichier modifié avec Vidage
        /// </summary>
        public static string VG_GNomFicTri;

        /// <summary>
        /// Nom du Fichier Impression se trouvant dans les fichiers de données
        /// </summary>
        public static string VG_GNomficLst;

        /// <summary>
        /// Nom du Fichier de données en Erreur avec Vidage
        /// </summary>
        public static string VG_GNomficErr;

        /// <summary>
        /// Nom du Fichier indexé pour gérer la signature avec Vidage
        /// </summary>
        public static string VG_GNomficSix;

        /// <summary>
        /// Nom du Fichier de données à visualiser avec Vidage
        /// </summary>
        public static string VG_GNomficVis;

        /// <summary>
        /// Nom du Fichier Commun de Réception de Données (Chp. de Saisie 0 ou 1)
        /// </summary>
        public static string VG_GNomficCommun1Dat;
        /// <summary>
        /// Nom du Fichier Commun de Réception de Données (Chp. de Saisie 0)
        /// </summary>
        public static string VG_GNomficCommun2Dat;

        /// <summary>
        ///  Nom du Fichier Commun en mémoire (Chp. de Saisie 0 ou 1)
        /// </summary>
        public static string VG_GNomficCommun1Mem;
        /// <summary>
        /// Nom du Fichier Commun en mémoire  (Chp. de Saisie 0)
        /// </summary>
        public static string VG_GNomficCommun2Mem;

        /// <summary>
        /// Nom du Fichier de mémorisation des dates/heures du Menu0
        /// </summary>
        public static string VG_GNomficMem;

        /// <summary>
        /// Nom du Fichier de mémorisation du nom du thème courant
        /// </summary>
        public static string VG_GNomficThemeMem;

        /// <summary>
        /// Caractéristiques du Menu0
        /// </summary>
        public static TChampSaisie[] VG_GTabChampSaisie0 = new TChampSaisie[2];

        /// <summary>
        /// Caractéristiques du menu N
        /// </summary>
        public static TChampSaisie[] VG_GTabChampSaisieN = new TChampSaisie[5];

        /// <summary>
        /// Format des Colonnes du Menu0
        /// </summary>
        public static string VG_GFormatDefaut0;
        /// <summary>
        /// Format des Colonnes du menu N
        /// </summary>
        public static string VG_GFormatDefautN;

        /// <summary>
        /// Gestion ou non des terminaux Wedge
        /// </summary>
        public static bool VG_GWedge;

        /// <summary>
        /// Le Wedge est équipé d'un buzzer
        /// </summary>
        public static bool VG_GBeepWedge;

        /// <summary>
        /// Le Wedge est équipé d'un Laser
        /// </summary>
        public static bool VG_GLaserWedge;

        /// <summary>
        /// Valeur de Date/Heure courante gérée en Menu0
        /// </summary>
        public static string VG_GDateheure;

        /// <summary>
        /// Incrément de la valeur de Date/Heure courante gérée en Menu0
        /// (0 to 99  à partir de 0)
        /// </summary>
        public static byte VG_GDateheureincrement;

        /// <summary>
        /// Précédente valeur de Date/Heure courante gérée en Menu0
        /// </summary>
        public static string VG_GDateprec;

        /// <summary>
        /// Précédente valeur numérique de Date/Heure courante gérée en Menu0
        /// </summary>
        public static long VG_GDatepreci;

        /// <summary>
        /// Information des Menus
        /// </summary>
        public static TInfoMenu[] VG_GTabInfoMenu = new TInfoMenu[6];

        /// <summary>
        /// Définition des Fichiers d'Import
        /// </summary>
        public static TinfoImportLib[] VG_GTabInfoImportLib = new TinfoImportLib[8];

        /// <summary>
        /// Menu Spécial pour Voir les données sauvegardées ...
        /// </summary>
        public static char VG_GSpecialMenu;

        /// <summary>
        /// Signalisation si Suppression datas and/or Fichier Signatures
        /// </summary>
        public static int VG_GSpecialSignalSupp;

        /// <summary>
        /// Ordre d'écriture des champs à l'affichage en Menu0
        /// </summary>
        public static string VG_GOrdreAfficheMenu0;

        /// <summary>
        /// Pour la Désignation et le Remplacement des Colonnes de Menus
        /// </summary>
        public static TRegleCabInfos[] VG_GTabRegleCabInfosMenu0 = new TRegleCabInfos[5];
        /// <summary>
        /// Pour la Désignation et le Remplacement des Colonnes de Saisie
        /// </summary>
        public static TRegleCabInfos[] VG_GTabRegleCabInfosMenu1 = new TRegleCabInfos[5];
        /// <summary>
        /// Pour la Désignation et le Remplacement des Colonnes de Saisie des Quantités
        /// </summary>
        public static TRegleCabInfos[] VG_GTabRegleCabInfosMenu2 = new TRegleCabInfos[5];
        /// <summary>
        /// Pour la Désignation des Colonnes de Visualisation
        /// </summary>
        public static TRegleCabInfos[] VG_GTabRegleCabInfosMenu3 = new TRegleCabInfos[5];
        /// <summary>
        /// Pour la Désignation des Colonnes du Fichier de Données
        /// </summary>
        public static TRegleCabInfos[] VG_GTabRegleCabInfosMenu4 = new TRegleCabInfos[5];
        /// <summary>
        /// Pour la Désignation des Colonnes du Fichier à Visualiser
        /// </summary>
        public static TRegleCabInfos[] VG_GTabRegleCabInfosMenu5 = new TRegleCabInfos[5];

        /// <summary>
        /// Date de dernière action au Menu0
        /// </summary>
        public static string[] VG_GTabDateMem = new string[5];

        /// <summary>
        /// Pour gérer à quel menu correspondent les infos de TTabInfoMenu
        /// Attention on acquiert MenuNum de TRFc + Actif:=True
        /// </summary>
        public static TInfoMenuSig[] VG_GTabInfoMenuSig = new TInfoMenuSig[5];

        // Pour gérer l'interruption des conversions
        public static bool VG_GStopConversion = false;

        // Pour gérer la couleur Fond Général
        public static System.Drawing.Color VG_GGeneralFondLancement = System.Drawing.Color.Empty;

        // Couleurs par défaut pour les thèmes
        public static TTheme[] VG_GTabThemes;

        // Nom du Thème courant
        public static string VG_GNomThemeCourant = "";

        // Pour gérer les menus en Gradient
        public static bool VG_GMenusGradient = false;

        // Couleur de caractère de la Signature
        public static System.Drawing.Color VG_GSigCol;


        /// <summary>
        /// Builds one fixed-width record from the template LigSupport by handing up to three padded
        /// values to hg at their 1-based field positions. Each value first goes through B_BOURRAGE
        /// with its own side flag, fill character and field length. Every character of the result
        /// is then passed to hg with the zero-based index (posChp - 1) + I - 1, so a key at
        /// posChpClef 3 uses indexes 2, 3 and onward. The annex is handled only when posChpAnnexe
        /// is above zero, which CONVERTIRFICHIERVARENFIXE arranges by forcing it to 0 when the
        /// source has no annex.
        /// </summary>
        internal static string CREERFICHIERLIGNE(string LigSupport, string Clef, string Libelle, string Annexe, bool BDevantClef, bool BDevantLibelle, bool BDevantAnnexe,
                      char BCarClef, char BCarLibelle, char BCarAnnexe, int posChpClef, int lgChpClef, int posChpLibelle, int lgChpLibelle, int posChpAnnexe, int LgChpAnnexe)
        {
            int I, lg;
            string resultat = default;
            bool plusgrpgrand = false;

            Clef = FBase.Units.FBase.B_BOURRAGE(Clef, BDevantClef, BCarClef, lgChpClef, ref plusgrpgrand);
            // A null padded value gives a length of 0, so the loop below is skipped and nothing is
            // handed to hg for the key.
            lg = Clef?.Length ?? 0;
            int I_ = 1;
            I = I_;
            if (lg >= I)
            {
                lg++;
                do
                {
                    Borland.Delphi.Units.System.hg(ref LigSupport, (posChpClef - 1) + I - 1, Clef[I - 1]);
                    I++;
                } while (I != lg);
            }
            // The label goes through the same padding and placement as the key, with its own flag,
            // fill character and length. Its columns are not checked against the key's here;
            // CONVERTIRFICHIERVARENFIXE checks for overlap once, before any record is built.
            Libelle = FBase.Units.FBase.B_BOURRAGE(Libelle, BDevantLibelle, BCarLibelle, lgChpLibelle, ref plusgrpgrand);
            lg = Libelle?.Length ?? 0;
            int I_1 = 1;
            I = I_1;
            if (lg >= I)
            {
                lg++;
                do
                {
                    Borland.Delphi.Units.System.hg(ref LigSupport, (posChpLibelle - 1) + I - 1, Libelle[I - 1]);
                    I++;
                } while (I != lg);
            }
            // A posChpAnnexe of 0 or less skips the annex entirely, so Annexe is neither padded
            // nor placed, whatever text it holds.
            if (posChpAnnexe > 0)
            {
                Annexe = FBase.Units.FBase.B_BOURRAGE(Annexe, BDevantAnnexe, BCarAnnexe, LgChpAnnexe, ref plusgrpgrand);
                lg = Annexe?.Length ?? 0;
                int I_2 = 1;
                I = I_2;
                if (lg >= I)
                {
                    lg++;
                    do
                    {
                        Borland.Delphi.Units.System.hg(ref LigSupport, (posChpAnnexe - 1) + I - 1, Annexe[I - 1]);
                        I++;
                    } while (I != lg);
                }
            }
            // LigSupport is this method's own copy of the caller's string reference, so the ref
            // passed to hg cannot change the caller's variable. Each call therefore starts from
            // the same template the caller holds.
            resultat = LigSupport;
            return resultat;
        }

        // Au retour: si <>"" Erreur
        //            si ="" OK
        public static string CONVERTIRFICHIERVARENFIXE(System.Windows.Forms.Label labelinfo, bool SupFicSiErreur, string pathnomficvartmp, string pathnomficfixe, bool trier, bool supDoublons,
                               char carsep, int posClef, int posLibelle, int posAnnexe, int LgEnreg, int BChpClef, int BChpLibelle, int BChpAnnexe,
                               int posChpClef, int lgChpClef, int posChpLibelle, int lgChpLibelle, int posChpAnnexe, int LgChpAnnexe)
        {
            // The method works in stages, each gated on resultat still holding no message:
            // parameter checks, a column-overlap check, line-by-line conversion into nomficTriTmp,
            // then sort, duplicate extraction and rename into pathnomficfixe. On every path the
            // source pathnomficvartmp is handed to EFFACEFIC after the conversion stage, even when
            // an error was found. Both temporary names are handed to EFFACEFIC before returning.
            string Infolue = default;
            int cleflgNum = default;
            int annexelgNum = default;
            // Status of the source reader: 1 when opening fails and 2 when a read throws. After
            // the conversion it is reused for the sort result, where 0 leads on, 255 is reported
            // as a manual stop and anything else as a sort error.
            byte boolresultat = 0;
            int I = default;
            // First holds the annex end column for the length check. Just before the read loop it
            // is reset to 0 and reused as a counter that triggers a label refresh every 100 lines.
            int nouLgNum = 0;
            string nomficTriTmp, nomficDoublonsTmp;
            char charClef, charLibelle, charAnnexe;
            bool clefBourrage, libelleBourrage, annexeBourrage;
            StreamReader m_fic_lect;
            StreamWriter m_fic_ecri;
            // Status of the temporary output file: 1 when it cannot be created and 2 when a write
            // throws. Any nonzero value ends the read loop.
            byte errleccreerfic;
            string resultat = "";
            int resExtrait;

            // Pour éviter les actualisations répétées des LabelInfo
            int compteur = 0;

            string outputline, codemodifie;
            string valClef, valLibelle, valAnnexe;
            bool stopconvert = false;

            // Receive the size and position outputs of BF_RECHENREGPOSEXTRAITGEN; this method does
            // not read them back.
            int FicTailleDoublons = default, FicPosDoublons = default;

            // Pour la gestion des doublons
            int PosDoublons = default, DernierePosDoublons;
            // Starting "previous key" for duplicate extraction; it is rebuilt as lgChpClef NUL
            // characters before each extraction call.
            string codprec = "";
            int NumClefDoublons = default;
            int FicTaille;

            // When TPPDA returns true, the two temporary files are placed at the root "\\";
            // otherwise they go in the current folder ".\\". Their names are fixed, so every call
            // reuses, and finally hands to EFFACEFIC, the same two files.
            if (fgeneral.Units.fgeneral.TPPDA() == true)
            {
                nomficTriTmp = "\\" + "StockInPDA_ImportFixe.Tmp";
                nomficDoublonsTmp = "\\" + "StockInPDA_ImportFixeDoublons.Tmp";
            }
            else
            {
                nomficTriTmp = ".\\" + "StockInPDA_ImportFixe.Tmp";
                nomficDoublonsTmp = ".\\" + "StockInPDA_ImportFixeDoublons.Tmp";
            }

            // A code of 2 selects '0' as fill character with the padding flag true. Any other
            // code, including 0 or 1, selects a space with the flag false. The pair is handed to
            // CREERFICHIERLIGNE for every line.
            if (BChpClef == 2)
            {
                charClef = '0';
                clefBourrage = true;
            }
            else
            {
                charClef = ' ';
                clefBourrage = false;
            }

            // Same choice for the label field, made from BChpLibelle.
            if (BChpLibelle == 2)
            {
                charLibelle = '0';
                libelleBourrage = true;
            }
            else
            {
                charLibelle = ' ';
                libelleBourrage = false;
            }

            // Same choice for the annex field; it only matters when the annex is placed.
            if (BChpAnnexe == 2)
            {
                charAnnexe = '0';
                annexeBourrage = true;
            }
            else
            {
                charAnnexe = ' ';
                annexeBourrage = false;
            }

            // With no annex in the source (posAnnexe 0 or less), the annex output position is
            // forced to 0. CREERFICHIERLIGNE then skips the annex, and the annex position, length
            // and overlap checks below are bypassed.
            if (posAnnexe <= 0)
            {
                posChpAnnexe = 0;
            }

            // Valeur de fin de Clef de conversion
            cleflgNum = (posChpClef + lgChpClef) - 1;

            // Valeur de fin de Libellé de conversion
            annexelgNum = (posChpLibelle + lgChpLibelle) - 1;

            // Valeur de fin d'Annexe de conversion
            nouLgNum = (posChpAnnexe + LgChpAnnexe) - 1;

            // The three end columns above are inclusive and 1-based: a key at column 5 of length 4
            // ends at column 8. annexelgNum holds the label's end and nouLgNum the annex's end.
            // outputline becomes LgEnreg spaces and is the template for every record; when LgEnreg
            // is 0 or less it stays empty, and the length check below rejects the call.
            outputline = "";
            if (LgEnreg > 0)
            {
                while ((outputline?.Length ?? 0) < LgEnreg)
                {
                    outputline += " ";
                }
            }

            // BV_VERIFIC is called on the source path before its size is taken. A negative
            // TAILLEFIC result is reported as the file not found and 0 as an empty file. Only a
            // positive size goes on to the check on the output name.
            FBase.Units.FBase.BV_VERIFIC(pathnomficvartmp);
            FicTaille = fgeneral.Units.fgeneral.TAILLEFIC(pathnomficvartmp);
            if (FicTaille < 0)
            {
                resultat = "Fichier à convertir introuvable";
            }
            else if (FicTaille == 0)
            {
                resultat = "Fichier à convertir vide";
            }
            else
            {
                if (Borland.Delphi.Units.System.ha(pathnomficfixe, "") == 0)
                {
                    resultat = "Nom du Fichier de conversion vide";
                }
            }

            // Checks run in a fixed order and the first failure sets the message. The order is:
            // source field numbers for key and label, then record length, then output positions
            // and lengths of key and label. The annex position and length are checked only when
            // the source has an annex.
            if (Borland.Delphi.Units.System.ha(resultat, "") == 0)
            {
                if (posClef <= 0)
                {
                    resultat = "Position de Clef nulle";
                }
                else if (posLibelle <= 0)
                {
                    resultat = "Position de Libellé nulle";
                }
                if (Borland.Delphi.Units.System.ha(resultat, "") == 0)
                {
                    if (LgEnreg <= 0)
                    {
                        resultat = "Longueur de ligne nulle";
                    }
                    else if (posChpClef <= 0)
                    {
                        resultat = "Position de Clef de conversion nulle";
                    }
                    else if (lgChpClef <= 0)
                    {
                        resultat = "Longueur de Clef de conversion nulle";
                    }
                    else if (posChpLibelle <= 0)
                    {
                        resultat = "Position du Libellé de conversion nulle";
                    }
                    else if (lgChpLibelle <= 0)
                    {
                        resultat = "Longueur du Libellé de conversion nulle";
                    }
                    else
                    {
                        if (posAnnexe > 0)
                        {
                            if (posChpAnnexe <= 0)
                            {
                                resultat = "Position d'Annexe de conversion nulle";
                            }
                            else if (LgChpAnnexe <= 0)
                            {
                                resultat = "Longueur de l'Annexe de conversion nulle";
                            }
                        }
                    }
                }
                // Each end column must fit within LgEnreg. Example: with LgEnreg 20 and the label
                // at 15 with length 8, the end is 22, which exceeds 20 and gives the label
                // overflow message. The annex end is tested only when the source has an annex.
                if (Borland.Delphi.Units.System.ha(resultat, "") == 0)
                {
                    if (cleflgNum > LgEnreg)
                    {
                        resultat = "Dépassement en longueur de conversion sur la Clef";
                    }
                    else if (annexelgNum > LgEnreg)
                    {
                        resultat = "Dépassement en longueur de conversion sur le Libellé";
                    }
                    else
                    {
                        if (posAnnexe > 0)
                        {
                            if (nouLgNum > LgEnreg)
                            {
                                resultat = "Dépassement en longueur de conversion sur l'Annexe";
                            }
                        }
                    }
                }

                // The overlap test works on a copy of the blank template. The key columns are
                // handed to hg with 'C'. Each label column must still be a space before it is
                // handed to hg with 'L', and each annex column likewise before 'A'. With a key at
                // 1..5 and a label at 4..10, column 4 is reached by both loops, so the label loop
                // tests a column the key loop already passed to hg.
                if (Borland.Delphi.Units.System.ha(resultat, "") == 0)
                {
                    // on vas vérifier si il n'y a pas
                    // de débordements des positions de la nouvelle ligne
                    codemodifie = outputline;
                    int I_3 = posChpClef;
                    int I_5 = cleflgNum;
                    I = I_3;
                    if (I_5 >= I)
                    {
                        I_5++;
                        do
                        {
                            // The key is placed first, so its own columns are never tested; an
                            // overlap is only detected from the label's or the annex's side.
                            Borland.Delphi.Units.System.hg(ref codemodifie, I - 1, 'C');
                            I++;
                        } while (I != I_5);
                    }
                    int I_4 = posChpLibelle;
                    int I_6 = annexelgNum;
                    I = I_4;
                    if (I_6 >= I)
                    {
                        I_6++;
                        do
                        {
                            // break leaves only the do/while. resultat now carries the overlap
                            // message, which blocks the annex check and every later stage.
                            if (codemodifie[I - 1] != ' ')
                            {
                                resultat = "Chevauchement du Libellé en conversion";
                                break;
                            }
                            {
                                Borland.Delphi.Units.System.hg(ref codemodifie, I - 1, 'L');
                            }
                            I++;
                        } while (I != I_6);
                    }
                    // The annex is tested only when the label passed and the source has an annex
                    // column. It must then avoid both the key and the label columns.
                    if (Borland.Delphi.Units.System.ha(resultat, "") == 0 && posAnnexe > 0)
                    {
                        int I_7 = posChpAnnexe;
                        int I_8 = nouLgNum;
                        I = I_7;
                        if (I_8 >= I)
                        {
                            I_8++;
                            do
                            {
                                if (codemodifie[I - 1] != ' ')
                                {
                                    resultat = "Chevauchement de l'Annexe en conversion";
                                    break;
                                }
                                {
                                    Borland.Delphi.Units.System.hg(ref codemodifie, I - 1, 'A');
                                }
                                I++;
                            } while (I != I_8);
                        }
                    }
                }
            }

            // Conversion stage: the source is read one line at a time, and each line is split,
            // rebuilt as a fixed-width record and appended to the temporary file. This continues
            // until the end of the data, an error or a stop request.
            if (Borland.Delphi.Units.System.ha(resultat, "") == 0)
            {
                boolresultat = 0;
                errleccreerfic = 0;
                stopconvert = false;
                m_fic_lect = null;
                m_fic_ecri = null;
                try
                {
                    // Reader and writer both use Encoding.Default, so the output is written in the
                    // same encoding the source is read with.
                    m_fic_lect = new StreamReader(pathnomficvartmp, System.Text.Encoding.Default);
                }
                catch (Exception e)
                {
                    {
                        // The exception is not rethrown. It is unwrapped when it is a
                        // RuntimeWrappedException, assigned to fx, and fx is cleared again, so
                        // only status code 1 survives to choose the message after the loop. The
                        // other catch blocks in this class follow the same shape.
                        object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                        Borland.Delphi.Units.System.fx = _repmemexepttemp;
                        boolresultat = 1;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                // The loop runs only if the source opened; otherwise control goes straight to the
                // message switch with boolresultat at 1.
                if (boolresultat == 0)
                {
                    compteur = 0;
                    // nouLgNum is free from here on and counts the lines read since the last label
                    // refresh.
                    nouLgNum = 0;
                    // Boucle Lecture du Fichier à convertir
                    while ((boolresultat == 0) && (errleccreerfic == 0) && stopconvert == false && m_fic_lect.Peek() >= 0)
                    {
                        // The loop continues while no read or write error is recorded, no stop was
                        // requested and Peek reports more data. stopconvert is copied from
                        // VG_GStopConversion at the end of each pass, so a request set during
                        // DoEvents ends the loop after the current line has been handled.
                        try
                        {
                            Infolue = m_fic_lect.ReadLine();
                            compteur++;
                            // The label is cleared on the first line read, so earlier text does
                            // not stay visible during the conversion.
                            if (compteur == 1)
                            {
                                // Effacement Label
                                if (labelinfo != null)
                                {
                                    labelinfo.Text = "";
                                    labelinfo.Update();
                                }
                            }
                            nouLgNum++;
                            // Every 100 lines, the label shows the running count and DoEvents lets
                            // the UI process pending messages. This is where other handlers get a
                            // chance to run and set VG_GStopConversion.
                            if (nouLgNum == 100)
                            {
                                nouLgNum = 0;
                                if (labelinfo != null)
                                {
                                    labelinfo.Text = compteur.ToString() + " Lignes Converties";
                                    labelinfo.Update();
                                }
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                        catch (Exception e)
                        {
                            {
                                object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                                Borland.Delphi.Units.System.fx = _repmemexepttemp;
                                boolresultat = 2;
                                Borland.Delphi.Units.System.fx = null;
                            }
                        }
                        // A read that threw sets boolresultat to 2, so this line is skipped and
                        // the loop ends at its next test.
                        if (boolresultat == 0)
                        {
                            // Init Clef, Libelle et Annexe
                            valClef = fgeneral.Units.fgeneral.RENVCHAMP(Infolue, carsep, posClef);
                            // Key and label are taken by RENVCHAMP from the fields numbered
                            // posClef and posLibelle, with carsep as separator. Without a source
                            // annex the annex value is empty, and CREERFICHIERLIGNE does not place
                            // it anyway.
                            valLibelle = fgeneral.Units.fgeneral.RENVCHAMP(Infolue, carsep, posLibelle);
                            if (posAnnexe > 0)
                            {
                                valAnnexe = fgeneral.Units.fgeneral.RENVCHAMP(Infolue, carsep, posAnnexe);
                            }
                            else
                            {
                                valAnnexe = "";
                            }
                            // Every record starts from the same outputline template, so values
                            // from one source line cannot leak into the next record.
                            codemodifie = CREERFICHIERLIGNE(outputline, valClef, valLibelle, valAnnexe, clefBourrage, libelleBourrage,
                                            annexeBourrage, charClef, charLibelle, charAnnexe, posChpClef, lgChpClef, posChpLibelle, lgChpLibelle, posChpAnnexe, LgChpAnnexe);

                            // Ouvrir Fichier nouveau si pas déjà fait
                            if (m_fic_ecri == null)
                            {
                                // The output is created on the first converted line, with append
                                // set to false, so an existing file of that name is overwritten.
                                // If no line is read, the loop never creates nomficTriTmp.
                                try
                                {
                                    m_fic_ecri = new StreamWriter(nomficTriTmp, false, System.Text.Encoding.Default);
                                }
                                catch (Exception e)
                                {
                                    {
                                        object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                                        Borland.Delphi.Units.System.fx = _repmemexepttemp;
                                        errleccreerfic = 1;
                                        Borland.Delphi.Units.System.fx = null;
                                    }
                                }
                            }
                            if (errleccreerfic == 0)
                            {
                                // Ecrire dans Nouveau Fichier
                                try
                                {
                                    // Write adds no line terminator, so records follow one another
                                    // with only their fixed width to separate them. The sort and
                                    // extraction below are given LgEnreg as the record length to
                                    // match.
                                    m_fic_ecri.Write(codemodifie);
                                }
                                catch (Exception e)
                                {
                                    {
                                        object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                                        Borland.Delphi.Units.System.fx = _repmemexepttemp;
                                        errleccreerfic = 2;
                                        Borland.Delphi.Units.System.fx = null;
                                    }
                                }
                            }
                        }
                        // The global flag is picked up after each line and is not reset here. A
                        // stop therefore still holds for the next conversion until other code
                        // clears VG_GStopConversion.
                        stopconvert = VG_GStopConversion;
                    } // Fin Boucle Lecture

                    if (labelinfo != null)
                    {
                        // On an error the label is cleared rather than left with a partial count.
                        // On success or a manual stop it shows the final total.
                        if ((boolresultat > 0) || (errleccreerfic > 0))
                        {
                            labelinfo.Text = "";
                        }
                        else
                        {
                            labelinfo.Text = compteur.ToString() + " Lignes Converties";
                        }
                        labelinfo.Update();
                    }

                    // Fermer Fichier Lecture
                    try
                    {
                        // The reader is closed whether or not the loop ended on an error; a
                        // failure to close is swallowed.
                        m_fic_lect.Close();
                    }
                    catch (Exception e)
                    {
                        {
                            object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                            Borland.Delphi.Units.System.fx = _repmemexepttemp;
                            Borland.Delphi.Units.System.fx = null;
                        }
                    }

                    // Fermer Fichier Ecriture
                    if (m_fic_ecri != null)
                    {
                        // The writer can still be null when no line was read or its creation
                        // failed, hence the null test.
                        try
                        {
                            m_fic_ecri.Close();
                        }
                        catch (Exception e)
                        {
                            {
                                object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                                Borland.Delphi.Units.System.fx = _repmemexepttemp;
                                Borland.Delphi.Units.System.fx = null;
                            }
                        }
                    }
                } // Fin Ouverture Lecture

                // Sortie d'erreur si problème
                switch (boolresultat)
                {
                    case 1:
                        resultat = "Erreur en Ouverture du fichier à convertir";
                        break;
                    case 2:
                        resultat = "Erreur en Lecture du fichier à convertir";
                        break;
                }
                // Messages are chosen by priority: a reader error masks a writer error, and either
                // masks a manual stop, so only one cause is returned.
                if (Borland.Delphi.Units.System.ha(resultat, "") == 0)
                {
                    switch (errleccreerfic)
                    {
                        case 1:
                            resultat = "Erreur en Ouverture du fichier de conversion";
                            break;
                        case 2:
                            resultat = "Erreur en Ecriture dans le fichier de conversion";
                            break;
                    }
                }
                if ((Borland.Delphi.Units.System.ha(resultat, "") == 0) && (stopconvert == true))
                {
                    resultat = "Arrêt Manuel de Conversion";
                }

            } // Fin recherche erreurs

            // Effacement du fichier à convertir
            fgeneral.Units.fgeneral.EFFACEFIC(pathnomficvartmp);

            if (Borland.Delphi.Units.System.ha(resultat, "") == 0)
            {
                // When sorting, BF_TRIBULLESFIC orders the temporary file as records of LgEnreg
                // characters, keyed at posChpClef for lgChpClef characters. A result of 0 leads on
                // to extraction or rename, 255 is a manual stop and any other value is a sort
                // error.
                if (trier == true)
                {
                    boolresultat = FBase.Units.FBase.BF_TRIBULLESFIC(nomficTriTmp, "", LgEnreg, false, posChpClef, lgChpClef, labelinfo);
                    if (boolresultat == 0)
                    {
                        if (supDoublons == true)
                        {
                            if (labelinfo != null)
                            {
                                labelinfo.Text = "Extraction des Doublons...";
                                labelinfo.Update();
                                System.Windows.Forms.Application.DoEvents();
                            }
                            // Extraction starts at position 0 with key number -1 and a previous
                            // key of lgChpClef NUL characters. With lgChpClef 6, the loop grows
                            // codprec from one NUL to six. The result is written to
                            // nomficDoublonsTmp.
                            PosDoublons = 0;
                            DernierePosDoublons = 0;
                            codprec = "\0";
                            while ((codprec?.Length ?? 0) < lgChpClef)
                            {
                                codprec += "\0";
                            }
                            NumClefDoublons = -1;
                            resExtrait = FBase.Units.FBase.BF_RECHENREGPOSEXTRAITGEN(nomficTriTmp, LgEnreg, ref PosDoublons, DernierePosDoublons, codprec, posChpClef, false, nomficDoublonsTmp, ref NumClefDoublons,
                                            false, false, 0, 0, "", "", 0, ref FicTailleDoublons, ref FicPosDoublons);

                            // A positive extraction result leads to renaming nomficDoublonsTmp to
                            // pathnomficfixe. A result of 0 or below is reported with its number
                            // appended. The label is cleared either way.
                            if (resExtrait > 0)
                            {
                                if (fgeneral.Units.fgeneral.RENOMMEFIC(nomficDoublonsTmp, pathnomficfixe) == false)
                                {
                                    resultat = "Erreur en Renommage après Extraction de doublons";
                                }
                            }
                            else
                            {
                                resultat = "Erreur en Extraction de Doublons : " + resExtrait.ToString();
                            }
                            if (labelinfo != null)
                            {
                                labelinfo.Text = "";
                                labelinfo.Update();
                                System.Windows.Forms.Application.DoEvents();
                            }
                        }
                        else
                        {
                            // No Supp Doublons
                            if (fgeneral.Units.fgeneral.RENOMMEFIC(nomficTriTmp, pathnomficfixe) == false)
                            {
                                // Without duplicate removal, the sorted temporary file itself is
                                // renamed to the output name.
                                resultat = "Erreur en Renommage après Tri du Fichier de conversion";
                            }
                        }
                    }
                    else if (boolresultat == 255)
                    {
                        resultat = "Arrêt manuel du Tri";
                    }
                    else
                    {
                        resultat = "Erreur en Tri après conversion";
                    }
                }
                else
                {

                    // Without sorting, duplicate extraction runs on the records in the order they
                    // were read, with the same starting values as in the sorted branch.
                    if (supDoublons == true)
                    {
                        if (labelinfo != null)
                        {
                            labelinfo.Text = "Extraction des Doublons...";
                            labelinfo.Update();
                            System.Windows.Forms.Application.DoEvents();
                        }
                        PosDoublons = 0;
                        DernierePosDoublons = 0;
                        codprec = "\0";
                        while ((codprec?.Length ?? 0) < lgChpClef)
                        {
                            codprec += "\0";
                        }
                        NumClefDoublons = -1;
                        resExtrait = FBase.Units.FBase.BF_RECHENREGPOSEXTRAITGEN(nomficTriTmp, LgEnreg, ref PosDoublons, DernierePosDoublons, codprec, posChpClef, false, nomficDoublonsTmp, ref NumClefDoublons,
                                        false, false, 0, 0, "", "", 0, ref FicTailleDoublons, ref FicPosDoublons);

                        if (resExtrait > 0)
                        {
                            if (fgeneral.Units.fgeneral.RENOMMEFIC(nomficDoublonsTmp, pathnomficfixe) == false)
                            {
                                resultat = "Erreur en Renommage après Extraction de doublons";
                            }
                        }
                        else
                        {
                            resultat = "Erreur en Extraction de Doublons : " + resExtrait.ToString();
                        }
                        if (labelinfo != null)
                        {
                            labelinfo.Text = "";
                            labelinfo.Update();
                            System.Windows.Forms.Application.DoEvents();
                        }
                    }
                    else
                    {
                        // No Supp Doublons
                        // Pour Mettre à Jour Fichier résultat
                        if (fgeneral.Units.fgeneral.RENOMMEFIC(nomficTriTmp, pathnomficfixe) == false)
                        {
                            // Neither sort nor extraction: the temporary file is renamed to the
                            // output exactly as written.
                            resultat = "Erreur en Renommage après génération du Fichier de conversion";
                        }
                    }
                }
            }

            // Effacer Scorie des Fichiers de travail d'extraction de doublons
            fgeneral.Units.fgeneral.EFFACEFIC(nomficTriTmp);
            // Both temporary names are handed to EFFACEFIC on every path, success or failure, so
            // the next call starts without them.
            fgeneral.Units.fgeneral.EFFACEFIC(nomficDoublonsTmp);

            // When SupFicSiErreur is true, any error also hands pathnomficfixe to EFFACEFIC. This
            // covers a file left there by an earlier call as well as one produced before a later
            // stage failed.
            if ((Borland.Delphi.Units.System.ha(resultat, "") != 0) && (SupFicSiErreur == true))
            {
                fgeneral.Units.fgeneral.EFFACEFIC(pathnomficfixe);
            }
            return resultat;
        }

        /// <summary>
        /// Maps menu character '1' or '2' to its common .Dat file in VG_GRepDat and hands it to
        /// EFFACEFIC; any other character does nothing. The .Mem copy that
        /// EFFACEIMPORTSICOMMUNMEMCHANGE reads is not touched.
        /// </summary>
        public static void EFFACEFICCOMMUNDAT(char ChampMenu0Num)
        {
            switch (ChampMenu0Num)
            {
                case '1':
                    fgeneral.Units.fgeneral.EFFACEFIC(VG_GRepDat + "\\" + VG_GNomficCommun1Dat);
                    break;
                case '2':
                    fgeneral.Units.fgeneral.EFFACEFIC(VG_GRepDat + "\\" + VG_GNomficCommun2Dat);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Covers both common .Dat files, '1' then '2'.
        /// </summary>
        public static void EFFACEFICCOMMUNSDAT()
        {
            EFFACEFICCOMMUNDAT('1');
            EFFACEFICCOMMUNDAT('2');
        }

        // Si FicDat=True (Lecture dans fic Dat) sinon dans fic Mem
        // True si OK 
        internal static bool LITFICCOMMMUNDATOUMEM(bool FicDat, char ChampMenu0Num,
                              ref string ChampValeur, ref int ChampSel, ref string ChampSelValeur,
                              ref string ChampRappel, ref string Champlibelle)
        {
            // Parses the one-line record written by ECRITFICCOMMUNDATOUMEM: "COM" followed by five
            // values, each introduced by a NUL. The file is the .Dat one when FicDat is true and
            // the .Mem one otherwise, and only menus '1' and '2' select a file. The result is true
            // only when the line starts with "COM", six values are closed and ge accepts the
            // selection number as non-negative. On any failure every output is reset to "" or 0.
            string LigneForm = default;
            char cb;
            bool bresultat = false;
            ChampValeur = "";
            ChampSel = 0;
            ChampSelValeur = "";
            ChampRappel = "";
            Champlibelle = "";
            string fichierDat;
            switch (ChampMenu0Num)
            {
                case '1':
                    if (FicDat == true)
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun1Dat;
                    }
                    else
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun1Mem;
                    }
                    break;
                case '2':
                    if (FicDat == true)
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun2Dat;
                    }
                    else
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun2Mem;
                    }
                    break;
                default:
                    fichierDat = "";
                    break;
            }

            int x, nbca, lgphrase, cpt;
            int erreurConv = 0;
            string bufferTemp;
            if (Borland.Delphi.Units.System.ha(fichierDat, "") != 0)
            {
                // LITLIGFIC supplies the line to parse. A result without "COM" at position 1
                // leaves bresultat false.
                LigneForm = fgeneral.Units.fgeneral.LITLIGFIC(fichierDat, "", "", 0, true, "", "", "");
                if (Borland.Delphi.Units.System.ha(LigneForm, "") != 0)
                {
                    if (Borland.Delphi.Units.System.Pos("COM", LigneForm) == 1)
                    {
                        bresultat = true;
                        bufferTemp = "";
                        cpt = 0;
                        // A character of code 1 is appended as end marker unless the line already
                        // ends with one, so the last value is closed like the others; the writer
                        // never adds this marker. The Pos test above guarantees at least three
                        // characters, so reading the last one is in range.
                        if (LigneForm[(LigneForm?.Length ?? 0) - 1] != (char)1)
                        {
                            LigneForm += ((char)1);
                        }
                        int I_ = 1;
                        lgphrase = (LigneForm)?.Length ?? 0;
                        x = I_;
                        if (lgphrase >= x)
                        {
                            lgphrase++;
                            do
                            {
                                cb = LigneForm[x - 1];
                                // Any character below code 2 (a NUL or code 1) closes the current
                                // value. cpt counts closed values: 1 is the "COM" tag, 2 is
                                // ChampValeur, 3 the selection number, 4 ChampSelValeur, 5
                                // ChampRappel and 6 Champlibelle. Values beyond the sixth are read
                                // and dropped.
                                if (cb < 2)
                                {
                                    cpt++;
                                    switch (cpt)
                                    {
                                        case 2:
                                            ChampValeur = bufferTemp;
                                            break;
                                        case 3:
                                            // An empty third value gives selection 0. Otherwise
                                            // the value goes through ge, and a nonzero erreurConv
                                            // or a negative result makes the whole record invalid.
                                            if (Borland.Delphi.Units.System.ha(bufferTemp, "") == 0)
                                            {
                                                ChampSel = 0;
                                            }
                                            else
                                            {
                                                nbca = Borland.Delphi.Units.System.ge(bufferTemp, ref erreurConv);
                                                if ((erreurConv != 0) || (nbca < 0))
                                                {
                                                    bresultat = false;
                                                }
                                                else
                                                {
                                                    ChampSel = nbca;
                                                }
                                            }
                                            break;
                                        case 4:
                                            ChampSelValeur = bufferTemp;
                                            break;
                                        case 5:
                                            ChampRappel = bufferTemp;
                                            break;
                                        case 6:
                                            Champlibelle = bufferTemp;
                                            break;
                                    }
                                    bufferTemp = "";
                                }
                                else
                                {
                                    bufferTemp += Borland.Delphi.Units.System.hj(cb);
                                }
                                // The first invalid value stops the scan at once.
                                if (!bresultat)
                                {
                                    break;
                                }
                                x++;
                            } while (x != lgphrase);
                        }
                        // A record that closes fewer than six values is rejected. Example: "COM",
                        // a NUL, then "ABC", plus the appended end marker, closes only two values,
                        // so cpt is 2 and the result is false.
                        if ((bresultat == true) && (cpt < 6))
                        {
                            bresultat = false;
                        }
                    }
                }
            }
            // Outputs are cleared on failure, so callers never see values from a partly parsed
            // record.
            if (!bresultat)
            {
                ChampValeur = "";
                ChampSel = 0;
                ChampSelValeur = "";
                ChampRappel = "";
                Champlibelle = "";
            }
            return bresultat;
        }

        // Lecture dans fic Dat
        // True si OK 
        public static bool LITFICCOMMMUNDAT(char ChampMenu0Num,
                              ref string ChampValeur, ref int ChampSel, ref string ChampSelValeur,
                              ref string ChampRappel, ref string Champlibelle)
        {
            // Public entry that reads the .Dat variant only.
            bool resultat = LITFICCOMMMUNDATOUMEM(true, ChampMenu0Num, ref ChampValeur, ref ChampSel, ref ChampSelValeur, ref ChampRappel, ref Champlibelle);
            return resultat;
        }

        // Si FicDat=True (Ecriture dans fic Dat) sinon dans fic Mem
        internal static void ECRITFICCOMMUNDATOUMEM(bool FicDat, char ChampMenu0Num,
                              string ChampValeur, int ChampSel, string ChampSelValeur,
                              string ChampRappel, string Champlibelle)
        {
            // A negative selection is stored as 0, which keeps it acceptable to the reader, since
            // the reader rejects negative numbers. The record is "COM" and the five values, each
            // preceded by a NUL, without an end marker. For example, value "A", selection 3 and
            // three empty values give "COM", NUL, "A", NUL, "3", NUL, NUL, NUL.
            if (ChampSel < 0)
            {
                ChampSel = 0;
            }
            string fichierDat;
            string FormIni = "COM\0" + ChampValeur + "\0" + (ChampSel).ToString() +
                             "\0" + ChampSelValeur + "\0" + ChampRappel + "\0" + Champlibelle;

            switch (ChampMenu0Num)
            {
                case '1':
                    if (FicDat == true)
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun1Dat;
                    }
                    else
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun1Mem;
                    }
                    break;
                case '2':
                    if (FicDat == true)
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun2Dat;
                    }
                    else
                    {
                        fichierDat = VG_GRepDat + "\\" + VG_GNomficCommun2Mem;
                    }
                    break;
                default:
                    fichierDat = "";
                    break;
            }
            if (Borland.Delphi.Units.System.ha(fichierDat, "") != 0)
            {
                // The record goes to ECRITINFOFIC only for menu '1' or '2'; any other character
                // writes nothing.
                fgeneral.Units.fgeneral.ECRITINFOFIC(fichierDat, FormIni, true, false);
            }
        }

        // Prévu pour en Menu0, Raz prélevés importés si on change le nom du fichier dans l'écran de
        // FormVariante ou lors d'un REC effacement de la valeur prélevée ...
        internal static void EFFACEIMPORTSICOMMUNMEMCHANGE(char ChampMenu0Num, string ChampValeurNew, int ChampSelNew, string ChampSelValeurNew,
                                   string ChampRappelNew, string ChamplibelleNew)
        {
            // Compares the new common values with those held in the .Mem file of the same menu.
            // When they differ, or the stored record cannot be read, the matching import files are
            // purged and the new values are written to .Mem. Only ChampValeur, ChampSel and
            // ChampSelValeur are compared, so a change to ChampRappel or Champlibelle alone gives
            // choix 0: no purge and no .Mem rewrite.
            int I, choix;
            bool oktraite;
            string ChampSelValeur = default, ChampRappel = default, Champlibelle = default;
            int ChampSel = default;
            string outvar, suiteCherch;
            string ChampValeur = default;

            if ((ChampMenu0Num == '1') || (ChampMenu0Num == '2'))
            {
                if (ChampSel < 0)
                {
                    ChampSel = 0;
                }

                // Lire Valeurs en mémoire
                if (LITFICCOMMMUNDATOUMEM(false, ChampMenu0Num, ref ChampValeur,
                        ref ChampSel, ref ChampSelValeur, ref ChampRappel, ref Champlibelle) == true)
                {
                    // choix 1 means at least one compared value differs from the stored one; 0
                    // means the three compared values match.
                    if (Borland.Delphi.Units.System.ha(ChampValeur, ChampValeurNew) != 0 || ChampSel != ChampSelNew || Borland.Delphi.Units.System.ha(ChampSelValeur, ChampSelValeurNew) != 0)
                    {
                        choix = 1;
                    }
                    else
                    {
                        choix = 0;
                    }
                }
                else
                {
                    // choix 2 covers a .Mem record that is missing or fails to parse; it is
                    // treated like a change.
                    choix = 2;
                }
                if (choix > 0)
                {
                    // Il y a modif des valeurs en mémoire
                    suiteCherch = "%" + Borland.Delphi.Units.System.hj(ChampMenu0Num) + "C%";
                    // The purge looks, in the upper-cased NomRep and NomFic of each slot, for "%"
                    // followed by hj of the menu character and then "C%" or "L%".
                    string suiteCherchL = "%" + Borland.Delphi.Units.System.hj(ChampMenu0Num) + "L%";
                    for (I = 1; I <= 8; I++)
                    {
                        // Only active slots with AutoSupp equal to 1 are considered. Their file is
                        // VG_GRepImport plus NomficClef, which CHARGEIMPORTERFICHIERSLIBELLE sets
                        // to a non-empty name only for active slots.
                        if ((VG_GTabInfoImportLib[I - 1].Actif == true) && (VG_GTabInfoImportLib[I - 1].AutoSupp == 1))
                        {
                            outvar = VG_GRepImport + "\\" + VG_GTabInfoImportLib[I - 1].NomficClef;
                            string nomrep = VG_GTabInfoImportLib[I - 1].NomRep;
                            string nomficavir = VG_GTabInfoImportLib[I - 1].NomFic;
                            nomrep = nomrep.ToUpper();
                            nomficavir = nomficavir.ToUpper();
                            oktraite = false;
                            // A match by any of the four Pos tests, in directory or file name and
                            // for either letter, marks the slot's import file for EFFACEFIC.
                            if (Borland.Delphi.Units.System.Pos(suiteCherch, nomrep) > 0)
                            {
                                oktraite = true;
                            }
                            else
                                if (Borland.Delphi.Units.System.Pos(suiteCherchL, nomrep) > 0)
                                {
                                    oktraite = true;
                                }
                                else
                                    if (Borland.Delphi.Units.System.Pos(suiteCherch, nomficavir) > 0)
                                    {
                                        oktraite = true;
                                    }
                                    else
                                        if (Borland.Delphi.Units.System.Pos(suiteCherchL, nomficavir) > 0)
                                        {
                                            oktraite = true;
                                        }
                            if (oktraite)
                            {
                                fgeneral.Units.fgeneral.EFFACEFIC(outvar);
                            }
                        }
                    }

                    // The .Mem record is rewritten after the purge, so the next comparison is made
                    // against the values just applied.
                    ECRITFICCOMMUNDATOUMEM(false, ChampMenu0Num, ChampValeurNew, ChampSelNew,
                        ChampSelValeurNew, ChampRappelNew, ChamplibelleNew);
                }
            }
        }


        // **** ECRITURE MEMOIRE ( et ) FICHIER **** dans Fichier Dat
        public static void ECRITFICCOMMUNDAT(char ChampMenu0Num,
                              string ChampValeur, int ChampSel, string ChampSelValeur,
                              string ChampRappel, string Champlibelle)
        {
            // Order matters here. The .Mem comparison runs first, purging imports and updating
            // .Mem when needed, and only then is the .Dat record written. Both calls receive the
            // selection already raised to at least 0.
            if (ChampSel < 0)
            {
                ChampSel = 0;
            }
            EFFACEIMPORTSICOMMUNMEMCHANGE(ChampMenu0Num, ChampValeur, ChampSel, ChampSelValeur, ChampRappel, Champlibelle);
            ECRITFICCOMMUNDATOUMEM(true, ChampMenu0Num, ChampValeur, ChampSel, ChampSelValeur, ChampRappel, Champlibelle);
        }

        /// <summary>
        /// Returns the stored date of menu 1 to 5 only while that menu's _Data&lt;n&gt;.Dat file
        /// has a positive TAILLEFIC size. Otherwise the entry is cleared in the table (the date
        /// file is not rewritten) and "" is returned. Numbers outside 1 to 5 also return "".
        /// </summary>
        public static string LITETATDATEMEM(int MenuNumi)
        {
            string resultat;
            string Info = "";
            if ((MenuNumi > 0) && (MenuNumi <= 5))
            {
                if (Borland.Delphi.Units.System.ha(VG_GTabDateMem[MenuNumi - 1], "") != 0)
                {
                    // Controler si Fichier de données associé existe
                    if (fgeneral.Units.fgeneral.TAILLEFIC(VG_GRepDat + "\\" + "StockInPDA" + "_Data" + MenuNumi.ToString() + ".Dat") <= 0)
                    {
                        VG_GTabDateMem[MenuNumi - 1] = "";
                    }
                    else
                    {
                        Info = VG_GTabDateMem[MenuNumi - 1];
                    }
                }
            }
            resultat = Info;
            return resultat;
        }

        /// <summary>
        /// Loads the five menu dates from VG_GNomficMem in VG_GRepDat. Every slot is cleared first,
        /// then lines fill the slots in order after SUPESPACE, and lines beyond the fifth are
        /// ignored. Slots whose menu data file has no positive size are then cleared, and all five
        /// slots are written back through ECRITINFOFIC.
        /// </summary>
        internal static void LITFICDATEMEM()
        {
            StreamReader m_fic_lec;
            byte erreur = 0;
            int I = 1;
            do
            {
                VG_GTabDateMem[I - 1] = "";
                I++;
            } while (I != 6);
            I = 0;
            try
            {
                m_fic_lec = new StreamReader(VG_GRepDat + "\\" + VG_GNomficMem, System.Text.Encoding.Default);
            }
            catch (Exception e)
            {
                {
                    object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                    Borland.Delphi.Units.System.fx = _repmemexepttemp;
                    m_fic_lec = null;
                    erreur = 1;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            // m_fic_lec is null when opening failed, and erreur 1 keeps the loop from touching it.
            // A read error sets erreur 2 and ends the loop, keeping the slots read so far.
            while ((erreur == 0) && (m_fic_lec.Peek() >= 0))
            {
                try
                {
                    string tempLigne = m_fic_lec.ReadLine();
                    // Supprimer les ESPACES
                    tempLigne = fgeneral.Units.fgeneral.SUPESPACE(tempLigne, 0);
                    I++;
                    if (I <= 5)
                    {
                        // A stored date must be exactly 15 characters after SUPESPACE, the same
                        // length ECRITFICDATEMEM accepts; any other line leaves its slot empty.
                        if ((tempLigne?.Length ?? 0) != 15)
                        {
                            tempLigne = "";
                        }
                        VG_GTabDateMem[I - 1] = tempLigne;
                    }
                }
                catch (Exception e)
                {
                    {
                        object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                        Borland.Delphi.Units.System.fx = _repmemexepttemp;
                        erreur = 2;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
            try
            {
                m_fic_lec.Close();
            }
            catch (Exception e)
            {
                {
                    object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                    Borland.Delphi.Units.System.fx = _repmemexepttemp;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            // A date is kept only while the _Data<n>.Dat file of the same menu has a positive
            // size, the same rule LITETATDATEMEM applies.
            I = 1;
            do
            {
                if (Borland.Delphi.Units.System.ha(VG_GTabDateMem[I - 1], "") != 0)
                {
                    // Controler si Fichier de données associé existe
                    if (fgeneral.Units.fgeneral.TAILLEFIC(VG_GRepDat + "\\" + "StockInPDA" + "_Data" + I.ToString() + ".Dat") <= 0)
                    {
                        VG_GTabDateMem[I - 1] = "";
                    }
                }
                I++;
            } while (I != 6);

            // Et à l'écriture idem
            I = 1;
            // Slot 1 goes to ECRITINFOFIC with false as last argument and slots 2 to 5 with true,
            // the same sequence ECRITFICDATEMEM uses.
            do
            {
                if (I == 1)
                {
                    fgeneral.Units.fgeneral.ECRITINFOFIC(VG_GRepDat + "\\" + VG_GNomficMem, VG_GTabDateMem[I - 1], true, false);
                }
                else
                {
                    fgeneral.Units.fgeneral.ECRITINFOFIC(VG_GRepDat + "\\" + VG_GNomficMem, VG_GTabDateMem[I - 1], true, true);
                }
                I++;
            } while (I != 6);
        }

        /// <summary>
        /// Updates one menu's date and rewrites the date file only when the table changed. An empty
        /// Dateheure clears a stored date. A 15-character value is stored only when the slot is
        /// empty, so the first date after a clear is kept and later ones are ignored. Any other
        /// length, or a menu outside 1 to 5, changes nothing.
        /// </summary>
        public static void ECRITFICDATEMEM(int MenuNumi, string Dateheure)
        {
            if ((MenuNumi > 0) && (MenuNumi <= 5))
            {
                int I;
                bool ecrire = false;
                if (Borland.Delphi.Units.System.ha(Dateheure, "") == 0)
                {
                    if (Borland.Delphi.Units.System.ha(VG_GTabDateMem[MenuNumi - 1], "") != 0)
                    {
                        VG_GTabDateMem[MenuNumi - 1] = "";
                        ecrire = true;
                    }
                }
                else
                    if (((Dateheure)?.Length ?? 0) == 15)
                    {
                        // Vérif si info Déjà écrite
                        if (Borland.Delphi.Units.System.ha(VG_GTabDateMem[MenuNumi - 1], "") == 0)
                        {
                            // The date is taken only when the menu's data file has a positive
                            // size, so no date is recorded for a menu without data.
                            if (fgeneral.Units.fgeneral.TAILLEFIC(VG_GRepDat + "\\" + "StockInPDA" + "_Data" + MenuNumi.ToString() + ".Dat") > 0)
                            {
                                VG_GTabDateMem[MenuNumi - 1] = Dateheure;
                                ecrire = true;
                            }
                        }
                    }
                if (ecrire == true)
                {
                    I = 1;
                    do
                    {
                        if (I == 1)
                        {
                            fgeneral.Units.fgeneral.ECRITINFOFIC(VG_GRepDat + "\\" + VG_GNomficMem, VG_GTabDateMem[I - 1], true, false);
                        }
                        else
                        {
                            fgeneral.Units.fgeneral.ECRITINFOFIC(VG_GRepDat + "\\" + VG_GNomficMem, VG_GTabDateMem[I - 1], true, true);
                        }
                        I++;
                    } while (I != 6);
                }
            }

        }

        /// <summary>
        /// Clears the date of the menu given as a number, through the empty-value branch of
        /// ECRITFICDATEMEM.
        /// </summary>
        public static void ECRITFICDATEMEMVIDEI(int MenuNumi)
        {
            ECRITFICDATEMEM(MenuNumi, "");
        }

        /// <summary>
        /// The menu character goes through hj and then ge. Only when ge leaves auxE at 0 is the
        /// number passed on, and ECRITFICDATEMEM then ignores numbers outside 1 to 5.
        /// </summary>
        public static void ECRITFICDATEMEMVIDE(char MenuNum)
        {
            int i, auxE = default;
            i = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hj(MenuNum), ref auxE);
            if (auxE == 0)
            {
                ECRITFICDATEMEM(i, "");
            }
        }

        // Traduit Liste d'index ORDRE en ListeEcrit
        public static string TRADUITINDEXORDRE(string ListeNoLigne, ref string ListeEcrit)
        {
            // Translates a "|"-separated list of codes into display letters and returns them.
            // ListeEcrit receives the same letters completed with any that are missing. The
            // branches for "1" to "7" append V, W, 1, 2, 3, 4 and 5; any other token adds nothing.
            char car;
            int I, lgListe;
            string resultat = default;
            string resuOut = "";
            if (Borland.Delphi.Units.System.ha(ListeNoLigne, "") != 0)
            {
                // A trailing "|" is added when missing, so the last token is closed by the same
                // branch as the others.
                if (ListeNoLigne[(ListeNoLigne?.Length ?? 0) - 1] != '|')
                {
                    ListeNoLigne += "|";
                }
                int I_ = 1;
                I = ListeNoLigne?.Length ?? 0;
                lgListe = I_;
                // Characters other than "|" accumulate in resultat, which serves as the token
                // buffer and is emptied after each separator.
                if (I >= lgListe)
                {
                    I++;
                    do
                    {
                        car = ListeNoLigne[lgListe - 1];
                        if (car == '|')
                        {
                            if (Borland.Delphi.Units.System.ha(resultat, "1") == 0)
                            {
                                resuOut += "V";
                            }
                            else if (Borland.Delphi.Units.System.ha(resultat, "2") == 0)
                            {
                                resuOut += "W";
                            }
                            else if (Borland.Delphi.Units.System.ha(resultat, "3") == 0)
                            {
                                resuOut += "1";
                            }
                            else if (Borland.Delphi.Units.System.ha(resultat, "4") == 0)
                            {
                                resuOut += "2";
                            }
                            else if (Borland.Delphi.Units.System.ha(resultat, "5") == 0)
                            {
                                resuOut += "3";
                            }
                            else if (Borland.Delphi.Units.System.ha(resultat, "6") == 0)
                            {
                                resuOut += "4";
                            }
                            else if (Borland.Delphi.Units.System.ha(resultat, "7") == 0)
                            {
                                resuOut += "5";
                            }
                            resultat = "";
                        }
                        else
                        {
                            resultat += Borland.Delphi.Units.System.hj(car);
                        }
                        lgListe++;
                    } while (lgListe != I);
                }
            }

            // Tri en ListeEcrit dans l'ordre classique de Visualisation Dat et Erreur dans le StockRel
            if (Borland.Delphi.Units.System.ha(resuOut, "") == 0)
            {
                // With no recognised token, the full default order "VW12345" is used.
                ListeEcrit = "VW12345";
            }
            else
            {
                // Otherwise the recognised letters keep their given order, and each of V, W, 1, 2,
                // 3, 4 and 5 that Pos does not find is appended in that order. Example: "1V"
                // becomes "1VW2345". A letter repeated in resuOut stays repeated.
                ListeEcrit = resuOut;
                if (Borland.Delphi.Units.System.Pos("V", resuOut) == 0)
                {
                    ListeEcrit += "V";
                }
                if (Borland.Delphi.Units.System.Pos("W", resuOut) == 0)
                {
                    ListeEcrit += "W";
                }
                if (Borland.Delphi.Units.System.Pos("1", resuOut) == 0)
                {
                    ListeEcrit += "1";
                }
                if (Borland.Delphi.Units.System.Pos("2", resuOut) == 0)
                {
                    ListeEcrit += "2";
                }
                if (Borland.Delphi.Units.System.Pos("3", resuOut) == 0)
                {
                    ListeEcrit += "3";
                }
                if (Borland.Delphi.Units.System.Pos("4", resuOut) == 0)
                {
                    ListeEcrit += "4";
                }
                if (Borland.Delphi.Units.System.Pos("5", resuOut) == 0)
                {
                    ListeEcrit += "5";
                }
            }

            // The return value holds only the recognised letters, while ListeEcrit holds the
            // completed order; callers pick the one they need.
            return resuOut;
        }

        /// <summary>
        /// Reads and checks the settings of the eight import slots, named
        /// "Prop_FichierImportLib&lt;n&gt;_...", and stores slot n at index n - 1 of
        /// VG_GTabInfoImportLib. NbClefActives counts the slots still active after the checks. The
        /// returned text has one line per rejected slot and is empty when none is rejected. Every
        /// slot is written, active or not.
        /// </summary>
        public static string CHARGEIMPORTERFICHIERSLIBELLE(ref int NbClefActives)
        {
            int err = 0;
            int NumClef;
            string NGEcrit;
            bool actif, exclus, dichot;
            char charsep, charsepConv;
            int BChampClef, AutoSupp, lgenreg, posChpClef, lglgChpClef;
            int posChpLibelle, lgChpLibelle;
            int posChpAnnexe, lgChpAnnexe;
            string bResultat = "";
            byte choix;
            int posClefNum, posLibelleNum, posAnnexeNum;
            bool annexeActif, annexeLibelleActif, typeFic;
            string nomfic_NumClef;
            NbClefActives = 0;
            for (NumClef = 1; NumClef <= 8; NumClef++)
            {
                // Caractéristiques du Fichier d'import avec Controle
                NGEcrit = NumClef.ToString();
                choix = 0;
                string nomclef = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib" + NGEcrit + "_NomClef", ref err);
                // An empty name falls back to "Clef No " followed by the slot number; that name
                // also labels the slot's error line.
                if (Borland.Delphi.Units.System.ha(nomclef, "") == 0)
                {
                    nomclef = "Clef No " + NGEcrit;
                }
                actif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_Actif", ref err);
                string nomrepertoire = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib" + NGEcrit + "_NomRep", ref err);
                string nomficavir = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierImportLib" + NGEcrit + "_NomFic", ref err);
                AutoSupp = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_AutoSupp", ref err);
                lgenreg = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_LgEnreg", ref err);
                posChpClef = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ClefPos", ref err);
                lglgChpClef = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ClefLg", ref err);
                posChpLibelle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_LibellePos", ref err);
                lgChpLibelle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_LibelleLg", ref err);
                posChpAnnexe = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_AnnexePos", ref err);
                lgChpAnnexe = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_AnnexeLg", ref err);
                BChampClef = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ClefBourrage", ref err);
                annexeActif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_AnnexeActif", ref err);
                annexeLibelleActif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_AnnexeLibelle", ref err);
                exclus = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_Exclus", ref err);
                typeFic = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_TypeFic", ref err);
                dichot = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_Dichot", ref err);
                // dichot is forced to true when err is nonzero at this point. err is one variable
                // passed by ref to every read and is not reset inside the loop, so whatever the
                // calls have left in it decides.
                if (err != 0)
                {
                    dichot = true;
                }
                int ConvTypeFic = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ConvTypeFic", ref err);
                int ConvClefPosNum = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ConvClefPosNum", ref err);
                int ConvLibellePosNum = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ConvLibellePosNum", ref err);
                int ConvAnnexePosNum = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ConvAnnexePosNum", ref err);
                int ConvSeparateur = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ConvSeparateur", ref err);
                // Convertir en char
                if (ConvSeparateur == 2)
                {
                    charsepConv = ';';
                }
                else if (ConvSeparateur == 3)
                {
                    charsepConv = (char)9;
                }
                else
                {
                    charsepConv = ',';
                }
                bool ConvTri = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_ConvTri", ref err);
                bool ConvSupDoublons = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + NGEcrit + "_ConvSupDoublons", ref err);

                posClefNum = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_ClefPosNum", ref err);
                posLibelleNum = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_LibellePosNum", ref err);
                posAnnexeNum = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_AnnexePosNum", ref err);
                int Separateur = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_FichierImportLib" + NGEcrit + "_Separateur", ref err);
                // Convertir en char
                if (Separateur == 2)
                {
                    charsep = ';';
                }
                else if (Separateur == 3)
                {
                    charsep = (char)9;
                }
                else
                {
                    charsep = ',';
                }
                    // An active slot is rejected with choix 1 when either name is empty, or when
                    // any position, length, field number, AutoSupp or ConvTypeFic is 0 or less.
                    // The annex and conversion values are required even when the annex is off.
                    if (actif == true)
                    {
                        // Verifier Validité du registrement
                        if ((Borland.Delphi.Units.System.ha(nomrepertoire, "") == 0) || (Borland.Delphi.Units.System.ha(nomficavir, "") == 0) ||
                            (AutoSupp <= 0) ||
                            (lgenreg <= 0) || (posChpClef <= 0) || (lglgChpClef <= 0) ||
                            (posChpLibelle <= 0) || (lgChpLibelle <= 0) ||
                            (posChpAnnexe <= 0) || (lgChpAnnexe <= 0)
                            || (posClefNum <= 0) || (posLibelleNum <= 0) || (posAnnexeNum <= 0)
                            || (ConvClefPosNum <= 0) || (ConvLibellePosNum <= 0) || (ConvAnnexePosNum <= 0)
                            || (ConvTypeFic <= 0)
                            )
                        {
                            choix = 1;
                        }
                        else if (typeFic == false)
                        {
                            if ((posChpClef + lglgChpClef) - 1 > lgenreg)
                            {
                                choix = 2;
                            }
                            else if ((posChpLibelle + lgChpLibelle) - 1 > lgenreg)
                            {
                                choix = 3;
                            }
                            if (choix == 0 && annexeActif == true && (posChpAnnexe + lgChpAnnexe) - 1 > lgenreg)
                            {
                                choix = 4;
                            }
                        }
                        // Each rejected slot adds one line naming it. The code stays in choix and
                        // is stored as ErreurParam, so 0 there means the slot passed.
                        switch (choix)
                        {
                            case 0:
                                break;
                            case 1:
                                bResultat = bResultat + "Err Appli Clef :" + nomclef + "\n";
                                break;
                            case 2:
                                bResultat = bResultat + "Err Clef Position Clef :" + nomclef + "\n";
                                break;
                            case 3:
                                bResultat = bResultat + "Err Libelle Position Clef :" + nomclef + "\n";
                                break;
                            case 4:
                                bResultat = bResultat + "Err Annexe Position Clef :" + nomclef + "\n";
                                break;
                        }
                        // dans le cas d'une erreur on met toutes les actions à false.
                        if (choix > 0)
                        {
                            // A rejected slot is switched off together with its annex, so lookups
                            // treat it as inactive.
                            actif = false;
                            annexeActif = false;
                        }
                    }
                    // Counted after the checks, so NbClefActives never includes a rejected slot.
                    if (actif == true)
                    {
                        NbClefActives++;
                    }
                    // Written for every slot, so a slot that was active in an earlier load but is
                    // now off or rejected gets Actif false in the table.
                    VG_GTabInfoImportLib[NumClef - 1].Actif = actif;
                    VG_GTabInfoImportLib[NumClef - 1].Exclus = exclus;
                    VG_GTabInfoImportLib[NumClef - 1].NomClef = nomclef;
                    VG_GTabInfoImportLib[NumClef - 1].NomRep = nomrepertoire;
                    VG_GTabInfoImportLib[NumClef - 1].NomFic = nomficavir;
                    VG_GTabInfoImportLib[NumClef - 1].AutoSupp = AutoSupp;
                    VG_GTabInfoImportLib[NumClef - 1].AnnexeActif = annexeActif;
                    VG_GTabInfoImportLib[NumClef - 1].AnnexeLibelle = annexeLibelleActif;
                    VG_GTabInfoImportLib[NumClef - 1].TypeFic = typeFic;
                    VG_GTabInfoImportLib[NumClef - 1].Dichot = dichot;
                    VG_GTabInfoImportLib[NumClef - 1].LgEnreg = lgenreg;
                    VG_GTabInfoImportLib[NumClef - 1].Clefpos = posChpClef;
                    VG_GTabInfoImportLib[NumClef - 1].Cleflg = lglgChpClef;
                    VG_GTabInfoImportLib[NumClef - 1].ClefBourrage = BChampClef;
                    VG_GTabInfoImportLib[NumClef - 1].LibellePos = posChpLibelle;
                    VG_GTabInfoImportLib[NumClef - 1].Libellelg = lgChpLibelle;
                    VG_GTabInfoImportLib[NumClef - 1].AnnexePos = posChpAnnexe;
                    VG_GTabInfoImportLib[NumClef - 1].AnnexeLg = lgChpAnnexe;
                    VG_GTabInfoImportLib[NumClef - 1].ClefposNum = posClefNum;
                    VG_GTabInfoImportLib[NumClef - 1].LibellePosNum = posLibelleNum;
                    VG_GTabInfoImportLib[NumClef - 1].AnnexePosNum = posAnnexeNum;
                    VG_GTabInfoImportLib[NumClef - 1].Separateur = charsep;
                    VG_GTabInfoImportLib[NumClef - 1].ErreurParam = choix;
                    // Only active slots get the lookup file name "…_ImportLib_<n>.Dat"; inactive
                    // ones get "". The conversion file name is set for every slot.
                    if (actif == true)
                    {
                        nomfic_NumClef = "StockInPDA_ImportLib_" + NGEcrit + ".Dat";
                    }
                    else
                    {
                        nomfic_NumClef = "";
                    }
                    VG_GTabInfoImportLib[NumClef - 1].NomficClef = nomfic_NumClef;
                    VG_GTabInfoImportLib[NumClef - 1].ConvNomficClef = "StockInPDA_ImportLibConv_" + NGEcrit + ".Dat";
                    VG_GTabInfoImportLib[NumClef - 1].ConvTypeFic = ConvTypeFic;
                    VG_GTabInfoImportLib[NumClef - 1].ConvClefPosNum = ConvClefPosNum;
                    VG_GTabInfoImportLib[NumClef - 1].ConvLibellePosNum = ConvLibellePosNum;
                    VG_GTabInfoImportLib[NumClef - 1].ConvAnnexePosNum = ConvAnnexePosNum;
                    VG_GTabInfoImportLib[NumClef - 1].ConvSeparateur = charsepConv;
                    VG_GTabInfoImportLib[NumClef - 1].ConvTri = ConvTri;
                    VG_GTabInfoImportLib[NumClef - 1].ConvSupDoublons = ConvSupDoublons;
            }
            return bResultat;
        }

        // Recherche de inforecherche dans le fichier d'import de la Clef NumClef
        // Au retour Infolue contient la valeur de Clef trouvée
        internal static bool RECHFICHIERINFOCOMPLET(int NumClef, string inforecherche, ref string Infolue,
            ref string ClefLibelle, ref string ClefAnnexe, bool SupprimeEspace, ref bool ClefActive, ref bool AnnexeActive, ref bool AnnexeLibelleActif)
        {
            // Looks up inforecherche in the import file of slot NumClef and, on a hit, returns the
            // key field in Infolue, the label and, when the slot's annex is on, the annex.
            // ClefActive and AnnexeActive are copied from the table even when no search runs, so
            // callers can tell an inactive slot from a key that was not found. Fixed-width files
            // use BF_RECHENREGDICHOT or BF_RECHENREG, separated-field files BV_RECHENREGDICHOT or
            // BV_RECHENREG, chosen by Dichot.
            int z, LongFCle, w;
            int PosRech = default, derPosRech = default, numClefTrouve = default;
            string valchamptrouve = default;
            bool resultat = false;
            ClefActive = false;
            AnnexeActive = false;
            AnnexeLibelleActif = false;
            ClefLibelle = "";
            ClefAnnexe = "";
            Infolue = "";
            bool Parmctick = false;
            byte boolresultat, boolreserr, v, retour;
            int FicTaille;
            // A slot number outside 1 to 8 returns false with every output reset and both activity
            // flags false.
            if (NumClef > 0 && NumClef <= 8)
            {
                ClefActive = VG_GTabInfoImportLib[NumClef - 1].Actif;
                AnnexeActive = VG_GTabInfoImportLib[NumClef - 1].AnnexeActif;
                if ((ClefActive == true) && (Borland.Delphi.Units.System.ha(inforecherche, "") != 0))
                {
                    string nomficavir = VG_GRepImport + "\\" + VG_GTabInfoImportLib[NumClef - 1].NomficClef;
                    int ClefBourrage = VG_GTabInfoImportLib[NumClef - 1].ClefBourrage;
                    bool TypeFic = VG_GTabInfoImportLib[NumClef - 1].TypeFic;
                    bool dichot = VG_GTabInfoImportLib[NumClef - 1].Dichot;
                    if (TypeFic == false)
                    {
                        z = VG_GTabInfoImportLib[NumClef - 1].LgEnreg;
                        w = VG_GTabInfoImportLib[NumClef - 1].Clefpos;
                        LongFCle = VG_GTabInfoImportLib[NumClef - 1].Cleflg;
                        // The search key is fitted to the key length: ClefBourrage 2 prefixes
                        // zeros and anything else appends spaces. With Cleflg 6, "42" becomes
                        // "000042" or "42" plus four spaces. A key longer than 6 is left as it is
                        // and fails the length test, so no search is made and the result is false.
                        if (ClefBourrage == 2)
                        {
                            while ((inforecherche?.Length ?? 0) < LongFCle)
                            {
                                inforecherche = "0" + inforecherche;
                            }
                        }
                        else
                        {
                            while ((inforecherche?.Length ?? 0) < LongFCle)
                            {
                                inforecherche += " ";
                            }
                        }
                        if ((inforecherche?.Length ?? 0) == LongFCle)
                        {
                            boolresultat = 0;
                            boolreserr = 0;
                            FicTaille = 1;
                            // The dichotomic search reports a hit with 1; the sequential search
                            // reports one with a positive return value.
                            if (dichot == true)
                            {
                                retour = FBase.Units.FBase.BF_RECHENREGDICHOT(nomficavir, z, inforecherche, w, boolresultat,
                                    boolreserr, ref FicTaille, ref PosRech, ref derPosRech, ref valchamptrouve);
                                if (retour == 1)
                                {
                                    Infolue = valchamptrouve;
                                }
                            }
                            else
                            {
                                FicTaille = FBase.Units.FBase.BF_RECHENREG(nomficavir, z, inforecherche, w, Parmctick, ref valchamptrouve);
                                if (FicTaille > 0)
                                {
                                    Infolue = valchamptrouve;
                                }
                            }

                            // The label is taken with hd at LibellePos for Libellelg characters,
                            // and the annex at AnnexePos for AnnexeLg. SupprimeEspace passes both
                            // through SUPESPACE. Infolue is finally replaced by the hd result at
                            // the key position and length, so the caller receives the key field
                            // rather than the whole record.
                            if (Borland.Delphi.Units.System.ha(Infolue, "") != 0)
                            {
                                ClefLibelle = Borland.Delphi.Units.System.hd(Infolue, VG_GTabInfoImportLib[NumClef - 1].LibellePos,
                                              VG_GTabInfoImportLib[NumClef - 1].Libellelg);
                                if (SupprimeEspace == true)
                                {
                                    ClefLibelle = fgeneral.Units.fgeneral.SUPESPACE(ClefLibelle, 0);
                                }
                                if (AnnexeActive == true)
                                {
                                    ClefAnnexe = Borland.Delphi.Units.System.hd(Infolue, VG_GTabInfoImportLib[NumClef - 1].AnnexePos,
                                                 VG_GTabInfoImportLib[NumClef - 1].AnnexeLg);
                                    if (SupprimeEspace == true)
                                    {
                                        ClefAnnexe = fgeneral.Units.fgeneral.SUPESPACE(ClefAnnexe, 0);
                                    }
                                    // AnnexeLibelleActif is copied only when the annex is on and
                                    // the key was found; otherwise it stays false.
                                    AnnexeLibelleActif = VG_GTabInfoImportLib[NumClef - 1].AnnexeLibelle;
                                }
                                Infolue = Borland.Delphi.Units.System.hd(Infolue, w, LongFCle);
                                resultat = true;
                            }
                        }
                    }
                    else
                    {
                        // For separated-field files, the key field number is ClefposNum and the
                        // separator comes from the slot. v is 1 for zero-padded keys (ClefBourrage
                        // 2) and 0 otherwise, and inforecherche is not fitted to any length. Both
                        // search variants report a hit with 1.
                        int posDIchampClef = VG_GTabInfoImportLib[NumClef - 1].ClefposNum;
                        char charsep = VG_GTabInfoImportLib[NumClef - 1].Separateur;
                        if (ClefBourrage == 2)
                        {
                            v = 1;
                        }
                        else
                        {
                            v = 0;
                        }
                        boolreserr = 0;
                        FicTaille = 1;
                        if (dichot == true)
                        {
                            retour = FBase.Units.FBase.BV_RECHENREGDICHOT(nomficavir, posDIchampClef, charsep, inforecherche, 1, v, boolreserr, ref FicTaille,
                                ref PosRech, ref derPosRech, ref numClefTrouve, ref valchamptrouve);
                            if (retour == 1)
                            {
                                Infolue = valchamptrouve;
                            }
                        }
                        else
                        {
                            retour = FBase.Units.FBase.BV_RECHENREG(nomficavir, posDIchampClef, charsep, inforecherche, 1, v, boolreserr, ref FicTaille,
                                ref PosRech, ref derPosRech, ref numClefTrouve, ref valchamptrouve);
                            if (retour == 1)
                            {
                                Infolue = valchamptrouve;
                            }
                        }

                        if (Borland.Delphi.Units.System.ha(Infolue, "") != 0)
                        {
                            // Label, annex and key are taken by RENVCHAMP from the found record by
                            // their field numbers, with the same optional SUPESPACE as in the
                            // fixed-width branch.
                            ClefLibelle = fgeneral.Units.fgeneral.RENVCHAMP(valchamptrouve, charsep, VG_GTabInfoImportLib[NumClef - 1].LibellePosNum);
                            if (SupprimeEspace == true)
                            {
                                ClefLibelle = fgeneral.Units.fgeneral.SUPESPACE(ClefLibelle, 0);
                            }
                            if (AnnexeActive == true)
                            {
                                ClefAnnexe = fgeneral.Units.fgeneral.RENVCHAMP(valchamptrouve, charsep, VG_GTabInfoImportLib[NumClef - 1].AnnexePosNum);
                                if (SupprimeEspace == true)
                                {
                                    ClefAnnexe = fgeneral.Units.fgeneral.SUPESPACE(ClefAnnexe, 0);
                                }
                                AnnexeLibelleActif = VG_GTabInfoImportLib[NumClef - 1].AnnexeLibelle;
                            }
                            Infolue = fgeneral.Units.fgeneral.RENVCHAMP(valchamptrouve, charsep, posDIchampClef);
                            resultat = true;
                        }
                    }
                }
            }
            return resultat;
        }

        // Retourne True si Valeur écrite
        public static bool RENVFICHIERINFO(int NumClef, bool EchoLibelle, byte ModeAffPrin, byte ModeAffRech,
                      ref string pathnomfic, ref string structfic, ref int EchoColFic, ref int lgenregfic, ref int PosCodefic, ref int lgCodefic,
                      ref int typeCodeFic, ref string ListeColFicRech, ref int modeFicrech, ref bool dichot)
        {
            // For an active fixed-width slot, builds the structure string structfic and the search
            // column list ListeColFicRech, and returns true only when the structure was built.
            // Every output is reset first. Separated-field slots, inactive slots and numbers
            // outside 1 to 8 return false, though dichot is still set for an active slot.
            // ModeAffPrin and ModeAffRech are value parameters, so the changes made to them here
            // only steer this call.
            bool resultat = false;
            dichot = false;
            pathnomfic = "";
            structfic = "";
            EchoColFic = 0;
            lgenregfic = 0;
            PosCodefic = 0;
            lgCodefic = 0;
            typeCodeFic = 0;
            ListeColFicRech = "";
            modeFicrech = 0;
            if ((NumClef > 0) && (NumClef <= 8))
            {
                bool actif = VG_GTabInfoImportLib[NumClef - 1].Actif;
                if (actif == true)
                {
                    bool typefic = VG_GTabInfoImportLib[NumClef - 1].TypeFic;
                    dichot = VG_GTabInfoImportLib[NumClef - 1].Dichot;
                    // Without dichotomic search, ModeAffRech drops to 0, which leaves
                    // ListeColFicRech empty.
                    if (dichot == false)
                    {
                        ModeAffRech = 0;
                    }
                    if (typefic == false)
                    {
                        pathnomfic = VG_GRepImport + "\\" + VG_GTabInfoImportLib[NumClef - 1].NomficClef;
                        int lg1 = VG_GTabInfoImportLib[NumClef - 1].ClefBourrage;
                        lgenregfic = VG_GTabInfoImportLib[NumClef - 1].LgEnreg;
                        PosCodefic = VG_GTabInfoImportLib[NumClef - 1].Clefpos;
                        lgCodefic = VG_GTabInfoImportLib[NumClef - 1].Cleflg;
                        bool ecranlibelle, pasecranlibelle;
                        int lg2 = VG_GTabInfoImportLib[NumClef - 1].LibellePos;
                        int lg3 = VG_GTabInfoImportLib[NumClef - 1].Libellelg;
                        // lg1 holds ClefBourrage: 2 sets both modeFicrech and typeCodeFic to 1,
                        // and any other value sets both to 0.
                        if (lg1 == 2)
                        {
                            modeFicrech = 1;
                            typeCodeFic = 1;
                        }
                        else
                        {
                            modeFicrech = 0;
                            typeCodeFic = 0;
                        }
                        // The key must lie inside the record; otherwise the result is false. The
                        // label counts as distinct (pasecranlibelle true) only when it has a
                        // positive position and length, fits the record, and lies wholly before
                        // the key or wholly after its end. Example: key 1..6 with label 8..27 is
                        // distinct, while key 1..6 with label 3..10 is not.
                        if ((lgenregfic > 0) && (PosCodefic > 0) && (lgCodefic > 0) && (((PosCodefic + lgCodefic) - 1) <= lgenregfic))
                        {
                            if ((lg2 > 0) && (lg3 > 0) && (((lg2 + lg3) - 1) <= lgenregfic))
                            {
                                if (lg2 < PosCodefic)
                                {
                                    // A label starting before the key is distinct only when its
                                    // last column also comes before the key's first column; label
                                    // 1..5 with key 4..9 is not distinct.
                                    if ((lg2 + lg3) - 1 < PosCodefic && (lg2 + lg3) - 1 < PosCodefic + lgCodefic - 1)
                                    {
                                        pasecranlibelle = true;
                                    }
                                    else
                                    {
                                        pasecranlibelle = false;
                                    }
                                }
                                else
                                    if (lg2 > PosCodefic + lgCodefic - 1)
                                {
                                    pasecranlibelle = true;
                                }
                                else
                                {
                                    pasecranlibelle = false;
                                }
                            }
                            else
                            {
                                pasecranlibelle = false;
                            }
                            ecranlibelle = true;
                            // When the label is not distinct, ModeAffPrin 4 gives no structure and
                            // a false result. Any other mode is turned into 3; ModeAffRech 4 then
                            // becomes 0 and any other nonzero value becomes 3.
                            if (pasecranlibelle == false)
                            {
                                if (ModeAffPrin == 4)
                                {
                                    ecranlibelle = false;
                                }
                                else
                                {
                                    ModeAffPrin = 3;
                                    if (ModeAffRech == 4)
                                    {
                                        ModeAffRech = 0;
                                    }
                                    else
                                        if (ModeAffRech != 0)
                                    {
                                        ModeAffRech = 3;
                                    }
                                }
                            }
                            if (ecranlibelle == true)
                            {

                                int PosPrem, PosIntermediare, PosDern;
                                string sssPrem, sssDern;
                                int premFpc, optFpc;
                                // Reconstituer une structure qui va bien
                                if (pasecranlibelle == true) // Libellé distinct du Code
                                {
                                    // Gestion des affichages selon options écran
                                    switch (ModeAffPrin)
                                    {
                                        case 2:
                                            premFpc = 1;
                                            optFpc = 2;
                                            break;
                                        case 3:
                                            premFpc = 0;
                                            optFpc = 1;
                                            break;
                                        case 4:
                                            premFpc = 1;
                                            optFpc = 0;
                                            break;
                                        default:
                                            optFpc = 1;
                                            premFpc = 2;
                                            break;
                                    }
                                    EchoColFic = premFpc; // Pour les tris dans les colonnes
                                    if (EchoLibelle == false)
                                    {
                                        EchoColFic = 0;
                                    }

                                    // Créer une structure écran qui va bien
                                    if (PosCodefic < lg2)
                                    {
                                        {
                                            // on met en premier Code puis Libelle
                                            if (PosCodefic > 1)
                                            {
                                                // Code first. PosPrem counts the columns before the
                                                // code, PosIntermediare those between code and
                                                // label, and PosDern those after the label. With
                                                // lgenregfic 40, code at 3 of length 6 and label at
                                                // 12 of length 20: PosPrem is 2, PosIntermediare is
                                                // 12 - 9 = 3 and PosDern is 40 - 31 = 9, and 2 + 6 +
                                                // 3 + 20 + 9 = 40.
                                                PosPrem = PosCodefic - 1;
                                            }
                                            else
                                            {
                                                PosPrem = 0;
                                            }
                                            // Each column description is the length, the fixed
                                            // text ",,0,,,", the mode number, ",2000,0" and the
                                            // column title.
                                            sssPrem = ((lgCodefic)).ToString() + ",,0,,," + (optFpc).ToString() + ",2000,0" + ",Code";
                                            if (PosCodefic + lgCodefic < lg2)
                                            {
                                                PosIntermediare = lg2 - (PosCodefic + lgCodefic);
                                            }
                                            else
                                            {
                                                PosIntermediare = 0;
                                            }
                                            sssDern = ((lg3)).ToString() + ",,0,,," + (premFpc).ToString() + ",2000,0" + ",Libellé";
                                            if ((lg2 + lg3) - 1 < lgenregfic)
                                            {
                                                PosDern = lgenregfic - ((lg2 + lg3) - 1);
                                            }
                                            else
                                            {
                                                PosDern = 0;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // on met en premier Libelle puis Code
                                        if (lg2 > 1)
                                        {
                                            // Label first, mirroring the code-first case. PosPrem
                                            // counts the columns before the label, PosIntermediare
                                            // those between the label end and the code, and
                                            // PosDern those after the code.
                                            PosPrem = lg2 - 1;
                                        }
                                        else
                                        {
                                            PosPrem = 0;
                                        }
                                        sssPrem = ((lg3)).ToString() + ",,0,,," + (premFpc).ToString() + ",2000,0" + ",Libellé";
                                        if (lg2 + lg3 < PosCodefic)
                                        {
                                            PosIntermediare = PosCodefic - (lg2 + lg3);
                                        }
                                        else
                                        {
                                            PosIntermediare = 0;
                                        }
                                        sssDern = ((lgCodefic)).ToString() + ",,0,,," + (optFpc).ToString() + ",2000,0" + ",Code";
                                        if (PosCodefic + lgCodefic - 1 < lgenregfic)
                                        {
                                            PosDern = lgenregfic - (PosCodefic + lgCodefic - 1);
                                        }
                                        else
                                        {
                                            PosDern = 0;
                                        }
                                    }
                                }
                                else
                                {
                                    // Que le code à créer pour écran Code
                                    if (PosCodefic > 1)
                                    {
                                        // Code only. The label gets no column, so its characters
                                        // fall into the filler counts before or after the code,
                                        // and EchoColFic is forced to 0.
                                        PosPrem = PosCodefic - 1;
                                    }
                                    else
                                    {
                                        PosPrem = 0;
                                    }
                                    sssPrem = ((lgCodefic)).ToString() + ",,0,,,1,2000,0" + ",Code";
                                    PosIntermediare = 0;
                                    sssDern = "";
                                    if (PosCodefic + lgCodefic - 1 < lgenregfic)
                                    {
                                        PosDern = lgenregfic - (PosCodefic + lgCodefic - 1);
                                    }
                                    else
                                    {
                                        PosDern = 0;
                                    }
                                    EchoColFic = 0;
                                }

                                // Construire structure pour ouverture fichier
                                structfic = "1|";
                                // structfic is "!1|" followed by the parts joined with "|". Zero
                                // counts and empty descriptions are dropped, and PosDern is added
                                // without a trailing "|". Continuing the example with ModeAffPrin
                                // 2: "!1|2|6,,0,,,2,2000,0,Code|3|20,,0,,,1,2000,0,Libellé|9".
                                if (PosPrem > 0)
                                {
                                    structfic = structfic + PosPrem.ToString() + "|";
                                }
                                if (Borland.Delphi.Units.System.ha(sssPrem, "") != 0)
                                {
                                    structfic = structfic + sssPrem + "|";
                                }
                                if (PosIntermediare > 0)
                                {
                                    structfic = structfic + PosIntermediare.ToString() + "|";
                                }
                                if (Borland.Delphi.Units.System.ha(sssDern, "") != 0)
                                {
                                    structfic = structfic + sssDern + "|";
                                }
                                if (PosDern > 0)
                                {
                                    structfic = structfic + PosDern.ToString();
                                }
                                structfic = "!" + structfic;

                                // Construire une structure liste de champ pour le Menu2
                                switch (ModeAffRech)
                                {
                                    // ModeAffRech selects the search columns, each written as
                                    // "title,2000,position,length;": 1 gives code then label, 2
                                    // label then code, 3 code only, 4 label only, and anything
                                    // else none. A non-empty list gets a leading "!". The result
                                    // is true even when the list stays empty.
                                    case 1:
                                        // Code en premier
                                        ListeColFicRech = "Code,2000,"
                                        + PosCodefic.ToString() + "," + lgCodefic.ToString() + ";" + "Libellé,2000,"
                                        + lg2.ToString() + "," + lg3.ToString() + ";";
                                        break;
                                    case 2:
                                        // Libellé en premier
                                        ListeColFicRech = "Libellé,2000,"
                                        + lg2.ToString() + "," + lg3.ToString() + ";" + "Code,2000,"
                                        + PosCodefic.ToString() + "," + lgCodefic.ToString() + ";";
                                        break;
                                    case 3:
                                        // Code seul
                                        ListeColFicRech = "Code,2000,"
                                        + PosCodefic.ToString() + "," + lgCodefic.ToString() + ";";
                                        break;
                                    case 4:
                                        // Libellé seul
                                        ListeColFicRech = "Libellé,2000,"
                                        + lg2.ToString() + "," + lg3.ToString() + ";";
                                        break;
                                    default:
                                        ListeColFicRech = "";
                                        break;
                                }
                                if (Borland.Delphi.Units.System.ha(ListeColFicRech, "") != 0)
                                {
                                    ListeColFicRech = "!" + ListeColFicRech;
                                }
                                resultat = true; // OK et renseigné
                            }
                        }
                    }
                }
            }

            return resultat;
        }

        // Renvoit le code Base en fonction de la position et
        // du caractère séparateur
        internal static string RENVCODERECH(string code, int PosCarRech, int NbCarRech, char SepCarRech)
        {
            // Extracts the part of a code used as search key. With a separator other than NUL, the
            // code is first cut to its first field by RENVCHAMP, where 'e' stands for a space. A
            // position of 0 or less becomes 1, and a count of 0 or less means up to the end.
            // Position 1 with count 0 keeps the code whole.
            int lg, lg2;
            string resultat;
            string cln = "";
            if (Borland.Delphi.Units.System.ha(code, "") != 0)
            {
                if (PosCarRech <= 0)
                {
                    PosCarRech = 1;
                }
                if (NbCarRech <= 0)
                {
                    NbCarRech = 0;
                }

                if (SepCarRech != '\0') // le séparateur n'est pas 'Aucun'
                {
                    if (SepCarRech == 'e')
                    {
                        SepCarRech = ' ';
                    }
                    code = fgeneral.Units.fgeneral.RENVCHAMP(code, SepCarRech, 1);
                }
                lg = (code)?.Length ?? 0;
                if (lg > 0)
                {
                    if ((PosCarRech == 1) && (NbCarRech == 0))
                    {
                        cln = code;
                    }
                    else
                    {
                        // The part is taken with hd only when the position lies within the code
                        // and the count fits what remains; otherwise "" is returned. Example:
                        // "ABC123" at position 4 leaves 3 characters, so count 0 becomes 3 and
                        // count 2 is kept, while count 5 gives "".
                        if (PosCarRech <= lg)
                        {
                            lg2 = (lg - PosCarRech) + 1;
                            if (NbCarRech <= lg2)
                            {
                                if (NbCarRech == 0)
                                {
                                    NbCarRech = lg2;
                                }
                                cln = Borland.Delphi.Units.System.hd(code, PosCarRech, NbCarRech);
                            }
                        }
                    }

                }
            }
            resultat = cln;
            return resultat;
        }

        internal static string VERIFLIBELLEINFOLUE(string InfoSaisie, string Infolue,
                                string ListecarAutor, int NbCarMin, int NbCarMax)
        {
            // Returns Infolue in place of InfoSaisie when the found text passes the checks;
            // otherwise InfoSaisie comes back unchanged. Length limits apply when either bound is
            // nonzero: a text shorter than NbCarMin, or longer than a positive NbCarMax, is
            // cleared. Then any character for which TESTUNCAR returns true against ListecarAutor
            // clears it too. A cleared text triggers BEEPERR3.
            bool succes = true;
            int lg, I;
            if (Borland.Delphi.Units.System.ha(InfoSaisie, "") != 0 && Borland.Delphi.Units.System.ha(Infolue, "") != 0)
            {
                lg = (Infolue)?.Length ?? 0;
                if (NbCarMin != 0 || NbCarMax != 0)
                {
                    // Vérifier la longueur du libellé
                    if (lg < NbCarMin)
                    {
                        Infolue = "";
                    }
                    else
                    {
                        if ((NbCarMax > 0) && (lg > NbCarMax))
                        {
                            Infolue = "";
                        }
                    }
                }
                if (Borland.Delphi.Units.System.ha(Infolue, "") != 0 && Borland.Delphi.Units.System.ha(ListecarAutor, "") != 0)
                {
                    int I_ = 1;
                    // lg is the length taken before the length checks. The character loop is
                    // reached only when the text was not cleared by those checks.
                    int I_1 = lg;
                    I = I_;
                    if (I_1 >= I)
                    {
                        I_1++;
                        do
                        {
                            if (fgeneral.Units.fgeneral.TESTUNCAR(Infolue[I - 1], false, "", ListecarAutor, 0) == succes)
                            {
                                Infolue = "";
                                break;
                            }
                            I++;
                        } while (I != I_1);
                    }
                }
                if (Borland.Delphi.Units.System.ha(Infolue, "") == 0)
                {
                    fgeneral.Units.fgeneral.BEEPERR3();
                }
                else
                {
                    InfoSaisie = Infolue;
                }
            }
            return InfoSaisie;
        }



        // Le Registrement de Sortie est modifié pour préparer la suite
        public static bool RECHFICHIERLIBELLEOUBIS(string Code, int NumClef, int NumClefBis, int PosCarRech, int NbCarRech, char SepCarRech,
            string ListecarAutor, bool ClefActualise, int NbCar_Min, int NbCar_Max, ref string ClefLibelle, ref string ClefAnnexeBis, ref string CodeRemplace)
        {
            // Resolves Code into a label through import slot NumClef, with a fallback through
            // NumClefBis. The searched key comes from RENVCODERECH; when it is not the whole Code,
            // ClefActualise is turned off for this call, so the found key never replaces the code.
            // The result is true when the key was found, directly or through the fallback, and
            // ClefLibelle is cleared otherwise.
            CodeRemplace = Code;
            ClefLibelle = "";
            ClefAnnexeBis = "";
            bool resultat = false;
            // Valeurs du fichier de recherche lues non utilisées
            bool Champann1ref = default, Champann2ref = default, Champann3ref = default;
            bool Combriref = default;
            string lib1ude = default, lib2ude = default, lib3ude = default, annexeude = default;
            if (Borland.Delphi.Units.System.ha(Code, "") == 0)
            {
                return false;
            }
            string codecherch = RENVCODERECH(Code, PosCarRech, NbCarRech, SepCarRech);
            if (Borland.Delphi.Units.System.ha(codecherch, Code) != 0)
            {
                ClefActualise = false;
            }
            bool BTrouve = false;
            RECHFICHIERINFOCOMPLET(NumClef, codecherch, ref lib1ude, ref ClefLibelle, ref annexeude, true, ref Combriref, ref Champann1ref,
                ref Champann3ref);
            if (Borland.Delphi.Units.System.ha(lib1ude, "") != 0)
            {
                if (ClefActualise == true)
                {
                    // Supprimer les espaces avant
                    lib1ude = fgeneral.Units.fgeneral.SUPESPACE(lib1ude, 0);
                    if (Borland.Delphi.Units.System.ha(lib1ude, "") != 0)
                    {
                        // The verified text replaces Code only when VERIFLIBELLEINFOLUE accepts
                        // it; otherwise Code stays. BTrouve is true either way, because the key
                        // was found.
                        Code = VERIFLIBELLEINFOLUE(Code, lib1ude, ListecarAutor, NbCar_Min, NbCar_Max);
                        BTrouve = true;
                        CodeRemplace = Code;
                    }

                }
                else
                {
                    BTrouve = true;
                    CodeRemplace = Code;
                }
            }
            else if (Combriref == true)
            {
                // Rechercher le code s'il y a un lien avec la Clef
                if (NumClefBis >= 0)
                {
                    // Fallback, reached only when the NumClef slot is active but missed: the whole
                    // Code, not the cut key, is looked up in NumClefBis. Its annex is kept only
                    // when that slot's AnnexeLibelle flag came back true. When that slot is active
                    // and returned both a key and a label, the label is searched as a code in
                    // NumClef.
                    RECHFICHIERINFOCOMPLET(NumClefBis, Code, ref lib2ude, ref lib3ude, ref ClefAnnexeBis, true, ref Champann2ref, ref Champann1ref, ref Champann3ref);
                    if (Champann3ref == false)
                    {
                        ClefAnnexeBis = "";
                    }
                    if (Borland.Delphi.Units.System.ha(lib2ude, "") != 0 &&
                         Borland.Delphi.Units.System.ha(lib3ude, "") != 0 && Champann2ref == true)
                    {
                        RECHFICHIERINFOCOMPLET(NumClef, lib3ude, ref lib1ude, ref ClefLibelle, ref annexeude, true, ref Combriref, ref Champann1ref, ref Champann3ref);
                        if (Borland.Delphi.Units.System.ha(lib1ude, "") != 0)
                        {
                            if (ClefActualise == true)
                            {
                                // Supprimer les espaces avant
                                lib1ude = fgeneral.Units.fgeneral.SUPESPACE(lib1ude, 0);
                                if (Borland.Delphi.Units.System.ha(lib1ude, "") != 0)
                                {
                                    // The "NOTOK" marker shows whether VERIFLIBELLEINFOLUE
                                    // accepted the found key, since it returns its first argument
                                    // on rejection. Any other return means acceptance, and
                                    // CodeRemplace then takes the key found in NumClef.
                                    string verif = VERIFLIBELLEINFOLUE("NOTOK", lib1ude, ListecarAutor, NbCar_Min, NbCar_Max);
                                    if (Borland.Delphi.Units.System.ha(verif, "NOTOK") != 0)
                                    {
                                        BTrouve = true;
                                        // on met le code de la Clef trouvée
                                        CodeRemplace = lib1ude;
                                    }
                                }
                            }
                            else
                            {
                                // Without ClefActualise, a hit through the fallback counts as
                                // found, but CodeRemplace keeps the original Code.
                                BTrouve = true;
                            }
                        }
                    }
                }
            }
            if (!BTrouve)
            {
                ClefLibelle = "";
            }
            resultat = BTrouve;
            return resultat;
        }

        // la même fonc mais sans message d'erreur et sans actualisation
        public static string RECHFICHIERLIBELLEOUBISSIMPLE(string Code, int NumClef, int NumClefBis, int PosCarRech, int NbCarRech, char SepCarRech, ref string ClefAnnexeBis)
        {
            // Same two-level search without verification, replacement or beeps, returning only the
            // trimmed label. When the direct search misses in an active slot, the label of the
            // NumClefBis hit is searched in NumClef and that search's label is returned. If any
            // step fails the result is "", because each miss resets the label output.
            // ClefAnnexeBis carries the bis annex only when that slot's AnnexeLibelle flag is
            // true.
            string resultat;
            string lib1 = "";
            bool Combri = default, Champann1 = default, Champann2 = default, Champann3 = default;
            ClefAnnexeBis = "";
            // Valeurs du fichier de recherche lues non utilisées
            string lib2 = default, lib3 = default, lib4 = default, lib5 = default, libannexe = default;
            if (Borland.Delphi.Units.System.ha(Code, "") != 0)
            {
                string codecherch = RENVCODERECH(Code, PosCarRech, NbCarRech, SepCarRech);
                RECHFICHIERINFOCOMPLET(NumClef, codecherch, ref lib2, ref lib1, ref libannexe, true, ref Combri, ref Champann2, ref Champann3);
                if (Borland.Delphi.Units.System.ha(lib2, "") == 0 && Combri == true)
                {
                    // Rechercher le code s'il y a un lien avec la Clef
                    if (NumClefBis >= 0)
                    {
                        RECHFICHIERINFOCOMPLET(NumClefBis, Code, ref lib3, ref lib4, ref ClefAnnexeBis, true, ref Champann1, ref Champann2, ref Champann3);
                        if (Champann3 == false)
                        {
                            ClefAnnexeBis = "";
                        }
                        if (Borland.Delphi.Units.System.ha(lib3, "") != 0 && Borland.Delphi.Units.System.ha(lib4, "") != 0 && Champann1 == true)
                        {
                            RECHFICHIERINFOCOMPLET(NumClef, lib4, ref lib5, ref lib1, ref libannexe, true, ref Combri, ref Champann2, ref Champann3);
                        }
                    }
                }
                resultat = lib1;
            }
            else
            {
                resultat = "";
            }
            return resultat;
        }

        // la même fonc mais sans message d'erreur et sans actualisation mais en Brut
        public static bool RECHFICHIERLIBELLEOUBISSIMPLEBRUT(string Code, int NumClef, int NumClefBis, int PosCarRech, int NbCarRech, char SepCarRech,
                                  ref string ClefLibelle, ref string ClefAnnexe, ref string ClefAnnexeBis)
        {
            // Like the simple variant, but the NumClef searches keep spaces (SupprimeEspace false)
            // and also return the annex; the bis search still trims. On a miss, ClefLibelle and
            // ClefAnnexe are both cleared and false is returned.
            bool resultat = false;
            ClefAnnexeBis = "";
            bool Combri = default, Champann1 = default, Champann2 = default, Champann3 = default, Champann4 = default, Champann5 = default;
            // Valeurs du fichier de recherche lues non utilisées
            string lib2 = default, lib3 = default, lib4 = default, lib5 = default;
            if (Borland.Delphi.Units.System.ha(Code, "") != 0)
            {
                string codecherch = RENVCODERECH(Code, PosCarRech, NbCarRech, SepCarRech);
                resultat = RECHFICHIERINFOCOMPLET(NumClef, codecherch, ref lib2, ref ClefLibelle, ref ClefAnnexe, false, ref Combri, ref Champann3, ref Champann4);
                if (resultat == false && Combri == true)
                {
                    // Rechercher le code s'il y a un lien avec la Clef
                    if (NumClefBis >= 0)
                    {
                        RECHFICHIERINFOCOMPLET(NumClefBis, Code, ref lib4, ref lib5, ref ClefAnnexeBis, true, ref Champann1, ref Champann5, ref Champann2);
                        if (Champann2 == false)
                        {
                            ClefAnnexeBis = "";
                        }
                        if (Borland.Delphi.Units.System.ha(lib4, "") != 0 && Borland.Delphi.Units.System.ha(lib5, "") != 0 && Champann1 == true)
                        {
                            resultat = RECHFICHIERINFOCOMPLET(NumClef, lib5, ref lib3, ref ClefLibelle, ref ClefAnnexe, false,
                                ref Combri, ref Champann3, ref Champann4);
                        }
                    }
                }
            }
            if (!resultat)
            {
                ClefLibelle = "";
                ClefAnnexe = "";
            }
            return resultat;
        }

        public static bool FICINDEXSIGNATUREECRITIMAGE(string SigInfos)
        {
            // Adds a signature string to the index file VG_GNomficSix unless it is already there.
            // A string shorter than five characters is skipped and returns true, as is one whose
            // five characters taken by hd from position lgval - 4 give 0 through ha against
            // "-SIGE". Other strings are fitted to 60 characters by FORMATDAT and searched by
            // BF_RECHENREGDICHOT with the key at column 1. A hit (1) returns false, codes 0 to 3
            // insert the record, and higher codes leave the file alone.
            int lgval;
            byte retour;
            int posLg;
            string valtrouvee = default;
            int PosRech2 = default, derPosRech2 = default;
            bool resultat = true;
            lgval = (SigInfos)?.Length ?? 0;
            if (lgval >= 5 && Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hd(SigInfos, lgval - 4, 5), "-SIGE") != 0)
            {
                int lg = 60;
                SigInfos = FORMATDAT(SigInfos, lg);
                string nomficRech = VG_GRepDat + "\\" + VG_GNomficSix;
                posLg = 0;
                retour = FBase.Units.FBase.BF_RECHENREGDICHOT(nomficRech, lg, SigInfos, 1, 0, 0, ref posLg, ref PosRech2, ref derPosRech2, ref valtrouvee);
                if (retour == 1)
                {
                    resultat = false;
                }
                else
                {
                    if (retour <= 3)
                    {
                        int auxE;
                        // Insertion uses the last position the search reached when it returned 0,
                        // and position 0 for codes 2 and 3.
                        if (retour == 0)
                        {
                            auxE = derPosRech2;
                        }
                        else
                        {
                            auxE = 0;
                        }
                        int difsearchaptr = 1;
                        FBase.Units.FBase.BF_INSEREENREGBIS(nomficRech, lg, ref auxE, ref difsearchaptr, SigInfos, 0, false);
                    }
                }
            }
            return resultat;
        }

        public static void FICINDEXSIGNATURESUPP()
        {
            // Effacer le fichier Index
            fgeneral.Units.fgeneral.EFFACEFIC(VG_GRepDat + "\\" + VG_GNomficSix);
        }

        // Pour creer raccourci sur Bureau Pocket et Menu Programmes
        internal static void CREERSHORTCUT(string PNomIcone)
        {

            // Runs only when TPPDA returns true and the MAJUS form of VG_GRepProg does not give 0
            // through ha against "\\TESTS". An empty PNomIcone takes VG_GNomAppli. Each shortcut
            // file holds the length of the quoted program path, character 35, then the quoted
            // path: a 20-character quoted path gives "20", character 35, then the path.
            if (fgeneral.Units.fgeneral.TPPDA() == true)
            {
                if (Borland.Delphi.Units.System.ha(PNomIcone, "") == 0)
                {
                    PNomIcone = VG_GNomAppli;
                }
                if (Borland.Delphi.Units.System.ha(fgeneral.Units.fgeneral.MAJUS(VG_GRepProg), "\\TESTS") != 0)
                {
                    // on est sur Pocket
                    string nomficlnk2, valentree;
                    int mylnkpoolen;
                    // Le raccourci est mis sur le Bureau
                    string tempos = fgeneral.Units.fgeneral.RENVSPECIALDIR(0);
                    // When RENVSPECIALDIR(0) returns nothing usable, "\\Windows\\Desktop" is used;
                    // this first shortcut is written without checking that the folder exists.
                    if (Borland.Delphi.Units.System.ha(tempos, "") == 0)
                    {
                        tempos = "\\Windows\\Desktop";
                    }
                    nomficlnk2 = tempos + "\\" + PNomIcone + ".lnk";

                    // creer le raccourci sur le Bureau Pocket
                    valentree = "\"" + VG_GRepProg + "\\" + fgeneral.Units.fgeneral.NOMEXE() + ".exe\"";
                    mylnkpoolen = valentree?.Length ?? 0;
                    fgeneral.Units.fgeneral.ECRITINFOFIC(nomficlnk2, (mylnkpoolen).ToString() + ((char)35) + valentree, false, false);

                    // on crée aussi une entree dans le menu pgms de WindowsCE
                    string nomficpgmentree = fgeneral.Units.fgeneral.RENVSPECIALDIR(2);
                    if (Borland.Delphi.Units.System.ha(nomficpgmentree, "") == 0)
                    {
                        nomficpgmentree = "\\Windows\\Programs";
                    }
                    // The second shortcut goes to the folder from RENVSPECIALDIR(2), or
                    // "\\Windows\\Programs", and is written only when Directory.Exists confirms
                    // that folder.
                    if (Directory.Exists(nomficpgmentree))
                    {
                        nomficlnk2 = nomficpgmentree + "\\" + PNomIcone + ".lnk";
                        fgeneral.Units.fgeneral.ECRITINFOFIC(nomficlnk2, (mylnkpoolen).ToString() + ((char)35) + valentree, false, false);
                    }
                }
            }
        }

        /// <summary>
        /// Fits Valeur into LgChamp characters. A shorter value gets a NUL and then spaces, a
        /// longer one is cut with hd at LgChamp, a value of equal length is returned as it is
        /// without a NUL, and a width of 0 or less gives "". Example: "ABC" at 6 becomes "ABC", a
        /// NUL and two spaces, and FORMATDAT("", 60) is a NUL followed by 59 spaces.
        /// </summary>
        public static string FORMATDAT(string Valeur, int LgChamp)
        {
            int LgChampVal;
            if (LgChamp > 0)
            {
                LgChampVal = Valeur?.Length ?? 0;
                if (LgChampVal < LgChamp)
                {
                    Valeur += "\0";
                    while ((Valeur?.Length ?? 0) < LgChamp)
                    {
                        Valeur += " ";
                    }
                }
                else
                {
                    if (LgChampVal > LgChamp)
                    {
                        Valeur = Borland.Delphi.Units.System.hd(Valeur, 1, LgChamp);
                    }
                }
            }
            else
            {
                Valeur = "";
            }
            string resultat = Valeur;
            return resultat;

        }

        /// <summary>
        /// Reverses FORMATDAT's padding by finding the first NUL with Pos. A NUL in first place
        /// gives "", and a later one keeps the posNull - 1 characters hd takes from position 1. A
        /// value without a NUL, such as one FORMATDAT cut or left at full width, comes back
        /// unchanged.
        /// </summary>
        public static string DEFORMATDAT(string Valeur)
        {
            int posNull;

            // PAS DE DEFORMATAGE SI VIDE
            if (Borland.Delphi.Units.System.ha(Valeur, "") != 0)
            {
                posNull = Borland.Delphi.Units.System.Pos("\0", Valeur);
                if (posNull > 0)
                {
                    if (posNull == 1)
                    {
                        Valeur = "";
                    }
                    else
                    {
                        Valeur = Borland.Delphi.Units.System.hd(Valeur, 1, posNull - 1);
                    }
                }
            }
            string resultat = Valeur;
            return resultat;
        }

        public static void INITTHEMES()
        {
            // Resets the current theme name, the signature colour and the gradient flag. It then
            // builds a new five-slot VG_GTabThemes, copies up to five old entries into it, and
            // sets all five slots below. Slot 0 is the default theme that RECHERCHEUNTHEME returns
            // when no name matches.
            VG_GNomThemeCourant = "Thème par défaut";
            VG_GSigCol = System.Drawing.Color.Blue;
            VG_GMenusGradient = false;
            // TTheme is filled field by field on an unassigned local, which C# allows only for
            // structs. Each slot therefore receives its own copy, and reusing tth for the next
            // theme leaves the earlier slots intact.
            TTheme tth;

            TTheme[] tableautemp1 = VG_GTabThemes;
            TTheme[] tabutil = new TTheme[5];
            TTheme[] tableauTemp = tabutil;
            if (tableautemp1 != null)
            {
                int i;
                if ((i = tableautemp1.Length) > 5)
                {
                    // At most five old entries are copied, matching the length of the new array.
                    i = 5;
                }
                if (i > 0)
                {
                    Array.Copy(tableautemp1, 0, tableauTemp, 0, i);
                }
            }
            VG_GTabThemes = tabutil;

            // THEME PAR DEFAUT INITIALISATION Reserver 0
            tth.nom = "Thème par défaut";
            tth.GeneralFond = System.Drawing.SystemColors.Control;
            tth.MenusFond = System.Drawing.SystemColors.Control;
            tth.MenusLabelCol = System.Drawing.Color.Blue;
            tth.SaisiesFond = System.Drawing.Color.LightBlue;
            tth.SaisiesBoutons = System.Drawing.SystemColors.Control;
            tth.InputFond = System.Drawing.Color.Cornsilk;
            tth.TitreFond = System.Drawing.Color.Blue;
            tth.TitreCol = System.Drawing.Color.White;
            // The ref local points into the new array, so the assignment stores the copy of tth
            // straight into slot 0.
            ref TTheme VG_GTabThemesTemp_1 = ref VG_GTabThemes[0];
            VG_GTabThemesTemp_1 = tth;

            //****** Couleurs nappe Verte/Jaune Chlorophylle ******//
            tth.nom = "Chlorophylle";
            tth.GeneralFond = System.Drawing.Color.FromArgb(247, 231, 164);
            tth.MenusFond = System.Drawing.Color.FromArgb(153, 193, 151);
            tth.MenusLabelCol = System.Drawing.Color.DarkGreen;
            tth.SaisiesFond = System.Drawing.Color.FromArgb(160, 236, 191);
            tth.SaisiesBoutons = System.Drawing.Color.FromArgb(153, 193, 151);
            tth.InputFond = System.Drawing.Color.LightYellow;
            tth.TitreFond = System.Drawing.Color.FromArgb(0, 180, 0);
            tth.TitreCol = System.Drawing.Color.White;
            ref TTheme VG_GTabThemesTemp_2 = ref VG_GTabThemes[1];
            VG_GTabThemesTemp_2 = tth;

            //****** Couleurs nappe Bleue/Jaune des Sables ******//
            tth.nom = "Sables";
            tth.GeneralFond = System.Drawing.Color.FromArgb(242, 206, 142);
            tth.MenusFond = System.Drawing.Color.FromArgb(134, 198, 236);
            tth.MenusLabelCol = System.Drawing.Color.Blue;
            tth.SaisiesFond = System.Drawing.Color.FromArgb(228, 184, 142);
            tth.SaisiesBoutons = System.Drawing.Color.FromArgb(134, 198, 236);
            tth.InputFond = System.Drawing.Color.FromArgb(255, 249, 211);
            tth.TitreFond = System.Drawing.Color.Blue;
            tth.TitreCol = System.Drawing.Color.White;
            ref TTheme VG_GTabThemesTemp_3 = ref VG_GTabThemes[2];
            VG_GTabThemesTemp_3 = tth;

            //****** Couleurs nappe Mauve/Jaune Parme ******//
            tth.nom = "Parme";
            tth.GeneralFond = System.Drawing.Color.FromArgb(252, 235, 198);
            tth.MenusFond = System.Drawing.Color.FromArgb(218, 188, 204);
            tth.MenusLabelCol = System.Drawing.Color.FromArgb(97, 47, 109);
            tth.SaisiesFond = System.Drawing.Color.FromArgb(248, 214, 170);
            // SaisiesBoutons reuses the MenusFond value just set for this theme.
            tth.SaisiesBoutons = tth.MenusFond;
            tth.InputFond = System.Drawing.Color.FromArgb(255, 247, 250);
            tth.TitreFond = System.Drawing.Color.FromArgb(171, 71, 120);
            tth.TitreCol = System.Drawing.Color.White;
            ref TTheme VG_GTabThemesTemp_4 = ref VG_GTabThemes[3];
            VG_GTabThemesTemp_4 = tth;

            //****** Couleurs nappe Rouge/Jaune Crimson ******//
            tth.nom = "Crimson";
            tth.GeneralFond = System.Drawing.Color.FromArgb(246, 207, 168);
            tth.MenusFond = System.Drawing.Color.FromArgb(220, 135, 124);
            tth.MenusLabelCol = System.Drawing.Color.FromArgb(124, 12, 78);
            tth.SaisiesFond = System.Drawing.Color.FromArgb(249, 192, 117);
            tth.SaisiesBoutons = tth.MenusFond;
            tth.InputFond = System.Drawing.Color.FromArgb(252, 240, 214);
            tth.TitreFond = System.Drawing.Color.FromArgb(135, 30, 18);
            tth.TitreCol = System.Drawing.Color.White;
            ref TTheme VG_GTabThemesTemp_5 = ref VG_GTabThemes[4];
            VG_GTabThemesTemp_5 = tth;
        }


        // RECHERCHE un THEME RETOUR du NOM et l'ID dans le tableau des Themes (-1 si pas trouvé)
        public static TTheme RECHERCHEUNTHEME(string NomTheme, ref int postheme)
        {
            // Finds a theme by name, passing both sides through MAJUS, and returns the first match
            // with its index in postheme. When none matches, slot 0 is returned and postheme is
            // -1. VG_GTabThemes[0] is read before the null test on the array, so INITTHEMES must
            // have run first.
            TTheme resultat;
            int i, nb;
            TTheme THemeutile = VG_GTabThemes[0]; // Valeur par Défaut
            postheme = -1; // par Défaut Pas trouvé
            NomTheme = fgeneral.Units.fgeneral.MAJUS(NomTheme);
            nb = VG_GTabThemes != null ? VG_GTabThemes.Length : 0;
            int I_ = 0;
            int I_1 = nb - 1;
            i = I_;
            if (I_1 >= i)
            {
                I_1++;
                do
                {
                    TTheme formel_Theme = VG_GTabThemes[i];
                    if (Borland.Delphi.Units.System.ha(fgeneral.Units.fgeneral.MAJUS(formel_Theme.nom), NomTheme) == 0)
                    {
                        postheme = i;
                        THemeutile = formel_Theme;
                        break;
                    }
                    i++;
                } while (i != I_1);
            }
            resultat = THemeutile;
            return resultat;
        }

        // Ecriture du nom du Thème courant en Memoire pour prochain lancement
        public static void ECRITTHEMEMEM(string NomTheme)
        {
            // The theme name is kept in the program folder VG_GRepProg, not in the data folder
            // used by the other memory files.
            fgeneral.Units.fgeneral.ECRITLIGFICDEB(VG_GRepProg + "\\" + VG_GNomficThemeMem, NomTheme);
        }

        internal static void LITFICDEM(string pathnomficDem, ref string PNomIcone, ref byte PRedirDat, ref byte PRedirImport)
        {
            // Reads the launch file as "key=value" lines. The key is matched at the start of the
            // upper-cased line, so NomIcone and NOMICONE are the same key. The value is the text
            // after the first "=" passed through SUPESPACE, and lines without "=" or with other
            // keys are ignored. A file that cannot be opened leaves every value at its default,
            // and a read error keeps the values parsed so far.
            StreamReader sr;
            int I;
            string laLigne, ValMAJ;
            int gcTemp_1 = 0;
            string chaineutile;
            PNomIcone = "";
            string NomAppli = "";
            string Redirdat = "";
            string Redirimport = "";
            try
            {
                sr = new StreamReader(pathnomficDem, System.Text.Encoding.Default);
            }
            catch (Exception e)
            {
                {
                    object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                    Borland.Delphi.Units.System.fx = _repmemexepttemp;
                    sr = null;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            if (sr != null)
            {
                #region
                try
                {
                    while (sr.Peek() >= 0)
                    {
                        laLigne = sr.ReadLine();
                        ValMAJ = laLigne.ToUpper();
                        I = Borland.Delphi.Units.System.Pos("=", laLigne);
                        if (I > 0)
                        {
                            // An "=" as the last character gives an empty value, which then falls
                            // back to the default below.
                            if (I == (laLigne?.Length ?? 0))
                            {
                                chaineutile = "";
                            }
                            else
                            {
                                chaineutile = Borland.Delphi.Units.System.hd(laLigne, I + 1, (laLigne?.Length ?? 0) - I);
                            }
                            if (Borland.Delphi.Units.System.Pos("NOMICONE=", ValMAJ) == 1)
                            {
                                PNomIcone = fgeneral.Units.fgeneral.SUPESPACE(chaineutile, 0);
                            }
                            else if (Borland.Delphi.Units.System.Pos("NOMAPPLI=", ValMAJ) == 1)
                            {
                                NomAppli = fgeneral.Units.fgeneral.SUPESPACE(chaineutile, 0);
                            }
                            else if (Borland.Delphi.Units.System.Pos("REDIRDAT=", ValMAJ) == 1)
                            {
                                Redirdat = fgeneral.Units.fgeneral.SUPESPACE(chaineutile, 0);
                            }
                            else if (Borland.Delphi.Units.System.Pos("REDIRIMPORT=", ValMAJ) == 1)
                            {
                                Redirimport = fgeneral.Units.fgeneral.SUPESPACE(chaineutile, 0);
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    {
                        object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                        Borland.Delphi.Units.System.fx = _repmemexepttemp;
                        Borland.Delphi.Units.System.fx = null;
                    }
                } // End try sr.Read
                try
                {
                    sr.Close();
                }
                catch (Exception e)
                {
                    {
                        object _repmemexepttemp = e is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e).WrappedException : (Exception)e;
                        Borland.Delphi.Units.System.fx = _repmemexepttemp;
                        Borland.Delphi.Units.System.fx = null;
                    }
                } // End try sr.Close
                #endregion
            } // End SR!=nill
            // VG_GNomAppli and PNomIcone fall back to the built-in name when the file gave none.
            if (Borland.Delphi.Units.System.ha(NomAppli, "") == 0)
            {
                VG_GNomAppli = "STOCK-in PDA";
            }
            else
            {
                VG_GNomAppli = NomAppli;
            }
            if (Borland.Delphi.Units.System.ha(PNomIcone, "") == 0)
            {
                PNomIcone = "STOCK-in PDA";
            }
            // A redirection value for which gc sets its error flag, or that comes out above 1,
            // becomes 2, and a missing one is 2 as well. Both outputs therefore end as 0, 1 or 2,
            // and INITDECLAR treats only 1 as a redirection request.
            if (Borland.Delphi.Units.System.ha(Redirdat, "") != 0)
            {
                PRedirDat = Borland.Delphi.Units.System.gc(Redirdat, ref gcTemp_1);
                if (gcTemp_1 != 0)
                {
                    PRedirDat = 2;
                }
                if (PRedirDat > 1)
                {
                    PRedirDat = 2;
                }
            }
            else
            {
                PRedirDat = 2;
            }
            if (Borland.Delphi.Units.System.ha(Redirimport, "") != 0)
            {
                PRedirImport = Borland.Delphi.Units.System.gc(Redirimport, ref gcTemp_1);
                if (gcTemp_1 != 0)
                {
                    PRedirImport = 2;
                }
                if (PRedirImport > 1)
                {
                    PRedirImport = 2;
                }
            }
            else
            {
                PRedirImport = 2;
            }
        }

        // Initialisations diverses au départ
        public static void INITDECLAR()
        {
            // Sets the start-up values and the folders that every other routine builds paths from.
            // VG_GRepProg comes from REPEXE, and the launch file "….Dem" is read from it. When
            // TPPDA returns true, a shortcut is made and the data and import folders are chosen;
            // otherwise both are REPEXE. The file names are set next, and the date file is loaded
            // last, because LITFICDATEMEM needs VG_GRepDat and VG_GNomficMem.
            bool succes = true;
            VG_GSpecialMenu = '?';
            VG_GSpecialSignalSupp = 0;
            VG_GDateheure = "";
            VG_GDateheureincrement = 0;
            VG_GDateprec = "";
            VG_GDatepreci = 0;
            VG_GWedge = true;
            VG_GBeepWedge = false;
            VG_GLaserWedge = false;
            VG_GRepProg = fgeneral.Units.fgeneral.REPEXE();
            string rep, nomficDem, chaineutile;
            string PIcon = default;
            byte Redirdat, Redirimport;
            PIcon = "STOCK-in PDA";
            Redirdat = 2;
            Redirimport = 2;

            nomficDem = "StockInPDA" + ".Dem";
            LITFICDEM(VG_GRepProg + "\\" + nomficDem, ref PIcon, ref Redirdat, ref Redirimport);


            // Data are redirected into a folder beside the program when RedirDat is 1 or a "….Red"
            // marker file sits in VG_GRepProg. Otherwise they go under the RENVSPECIALDIR(38)
            // folder, or "\\Program Files" when that is empty. In both cases VG_GRepDat takes
            // REPAPP when INITDIRAPP succeeds and REPEXE when it fails.
            if (fgeneral.Units.fgeneral.TPPDA() == succes)
            {
                // Creation de ShortCut sur Bureau
                CREERSHORTCUT(PIcon);

                // Préparer les deux fichiers données et Imports
                rep = fgeneral.Units.fgeneral.RENVSPECIALDIR(38);
                if (Borland.Delphi.Units.System.ha(rep, "") == 0)
                {
                    rep = "\\Program Files";
                }
                if (Redirdat == 1 || File.Exists(VG_GRepProg + "\\" + "StockInPDA" + ".Red") == succes)
                {
                    chaineutile = VG_GRepProg + "\\" + "StockInPDA";
                    if (fgeneral.Units.fgeneral.INITDIRAPP(chaineutile) == succes)
                    {
                        VG_GRepDat = fgeneral.Units.fgeneral.REPAPP();
                    }
                    else
                    {
                        VG_GRepDat = fgeneral.Units.fgeneral.REPEXE();
                    }
                    // With data redirected, an import redirection (RedirImport 1 or a "….Rei"
                    // marker file) puts imports in the data folder. Without one, CREERDIR is tried
                    // under the base folder, falling back to the data folder.
                    if (Redirimport == 1 || File.Exists(VG_GRepProg + "\\" + "StockInPDA" + ".Rei") == succes)
                    {
                        VG_GRepImport = VG_GRepDat;
                    }
                    else
                    {
                        chaineutile = rep + "\\" + "StockInPDA";
                        if (fgeneral.Units.fgeneral.CREERDIR(chaineutile) == succes)
                        {
                            VG_GRepImport = chaineutile;
                        }
                        else
                        {
                            VG_GRepImport = VG_GRepDat;
                        }
                    }
                }
                else
                {
                    chaineutile = rep + "\\" + "StockInPDA";
                    if (fgeneral.Units.fgeneral.INITDIRAPP(chaineutile) == succes)
                    {
                        VG_GRepDat = fgeneral.Units.fgeneral.REPAPP();
                    }
                    else
                    {
                        VG_GRepDat = fgeneral.Units.fgeneral.REPEXE();
                    }
                    // Without data redirection the import rule is reversed: a redirection tries
                    // CREERDIR beside the program, falling back to the data folder, and no
                    // redirection keeps imports in the data folder.
                    if (Redirimport == 1 || File.Exists(VG_GRepProg + "\\" + "StockInPDA" + ".Rei") == succes)
                    {
                        chaineutile = VG_GRepProg + "\\" + "StockInPDA";
                        if (fgeneral.Units.fgeneral.CREERDIR(chaineutile) == succes)
                        {
                            VG_GRepImport = chaineutile;
                        }
                        else
                        {
                            VG_GRepImport = VG_GRepDat;
                        }
                    }
                    else
                    {
                        VG_GRepImport = VG_GRepDat;
                    }
                }
            }
            else
            {
                VG_GRepDat = fgeneral.Units.fgeneral.REPEXE();
                VG_GRepImport = VG_GRepDat;
            }

            // Chemin des Fichiers
            VG_GNomFicIni = "StockInPDA" + ".Ini";
            // These are bare names. The routines here join them with VG_GRepDat, except the theme
            // memory, which is joined with VG_GRepProg.
            VG_GNomFicPar = "StockInPDA" + ".Par";
            VG_GNomFicTel = "StockInPDA" + ".Tel";
            VG_GNomFicDat = "StockInPDA" + "_DataVidage.Dat";
            VG_GNomFicLeu = "StockInPDA" + "_DataVidage.Leu";
            VG_GNomFicExc = "StockInPDA" + "_DataVidage.Exc";
            VG_GNomFicTri = "StockInPDA" + "_DataVidage.Tri";
            VG_GNomficLst = "StockInPDA" + ".Lst";
            VG_GNomficErr = "StockInPDA" + "_DataVidage.Err";
            VG_GNomficSix = "StockInPDA" + "_DataVidage.Six";
            VG_GNomficVis = "StockInPDA" + "_DataVidage.Vis";
            // Both default column formats are FORMATDAT("", 60): a NUL followed by 59 spaces.
            VG_GFormatDefaut0 = FORMATDAT("", 60);
            VG_GFormatDefautN = FORMATDAT("", 60);

            VG_GNomficCommun1Dat = "StockInPDA" + "_DataCommon1.Dat"; // Fichier Commun avec Chp 0 ou 1
            VG_GNomficCommun2Dat = "StockInPDA" + "_DataCommon2.Dat";
            VG_GNomficCommun1Mem = "StockInPDA" + "_DataCommon1.Mem"; // Fichier Commun Chp 0 ou 1
            VG_GNomficCommun2Mem = "StockInPDA" + "_DataCommon2.Mem";
            VG_GNomficMem = "StockInPDA" + "_DataDate.Mem";
            VG_GNomficThemeMem = "StockInPDA" + "_Theme.Mem";

            // Chargement Fichier de mémoire dates
            LITFICDATEMEM();
        }


    }

}
