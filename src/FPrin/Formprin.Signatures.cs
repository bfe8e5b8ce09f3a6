/*
 * Validates a typed or scanned field value against per-field criteria, and runs signature capture
 * for menus 1 to 5. CONTROLECHAMP checks a value either as text (length, allowed characters,
 * difference from another field) or as a number (range and decimal count). It keeps the criteria
 * per menu slot in VG_GTabInfoMenu and reads them again only when the field in that slot changes.
 * ACTIVATIONSIGNATURE asks RECHERCHEMAJSIGNATURE, given the memorised date, whether any record is
 * flagged as different, opens the dialog through AFFICHERSIGNATURE, then saves with
 * ENREGFICSIGNATURE and stamps records with GENEREMAJSIGNATURE. The other methods open a keyboard
 * box, show a test signature dialog with the configured thresholds, and offer to delete numbered
 * import files.
 */
using System.Globalization;
using System.Windows.Forms;
using static Borland.Delphi.Units.System;
using static FDeclar.Units.FDeclar;
using static fgeneral.Units.fgeneral;
using static FboitesDiverses.Units.FboitesDiverses;
using static Fproprietes.Units.Fproprietes;
using static FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig;
using static FTouches.Units.FTouches;
using static FPrin.Units.FPrin;

namespace FPrin {
//===============================================================================

    public partial class Formprin: Form {
        /// <summary>
        /// Checks CabPrec for field ChampNum of menu MenuNum and may clear it when it fails;
        /// MenuNumi picks the cache slot and must be a valid index into VG_GTabInfoMenu. It returns
        /// 0 when the value is accepted, 1 when it is rejected, and 2 when the field type is
        /// neither 1 (text) nor 2 (number). The key outputs (NumClef, ClefObligatoire and the rest)
        /// are set from the criteria, but they are reset to neutral values whenever CabPrec ends up
        /// empty.
        /// </summary>
        internal int CONTROLECHAMP(int MenuNumi, char MenuNum, char ChampNum, ref string CabPrec, ref int NumClef, ref bool ClefActualise, ref string ListecarAutor, ref int NbCar_Min, ref int NbCar_Max, ref int ClefObligatoire, ref string Clefintrouvable, ref bool ValeurFixe, ref string ClefObligpasse, ref int NumClefBis, ref int ClefRechdeb, ref int ClefRechNb, ref char ClefRechSep) {
            int result = 0;
            int tmpMOK = 0;
            // Outputs are reset first, so a caller never gets the values of the previous call,
            // even when the criteria read leaves some of them unset.
            NumClef = 0;
            ClefActualise = false;
            ClefObligatoire = 1;
            Clefintrouvable = "";
            ListecarAutor = "";
            NbCar_Min = 0;
            NbCar_Max = 0;
            ValeurFixe = false;
            ClefObligpasse = "";
            NumClefBis = 0;
            int CMinimum = 0;
            int CMaximum = 0;
            int NbLgCab = 0;
            bool Majuscules = false;
            string Ch = null;
            int Typeprop = 0;
            double fCMaximum = 0;
            int NbDecimales = 0;
            int i = 0;
            int VLg = 0;
            int VPosDePt = 0;
            int VLgDecimales = 0;
            int VI = 0;
            double VD = 0;
            char ChampIdem = '0';
            ClefRechdeb = 1;
            ClefRechNb = 0;
            ClefRechSep = '\0';
            // CACHE POUR LIRE QUE 1 SEULE FOIS PAR LANCEMENT
            Ch = "M" + MenuNum + "N" + ChampNum;
            // Each menu slot caches one field at a time, keyed as "M" + menu + "N" + field.
            // Checking field 1 and then field 2 of the same menu reads the criteria again each
            // time; repeated checks of the same field reuse the slot.
            if (VG_GTabInfoMenu[MenuNumi].Xchamp != Ch) {
                VG_GTabInfoMenu[MenuNumi].Xchamp = Ch;
                CRITERESCHAMP(MenuNum, ChampNum, ref Typeprop, ref NbCar_Min, ref NbCar_Max, ref CMinimum, ref CMaximum, ref NbDecimales, ref NumClef, ref ListecarAutor, ref Majuscules, ref ClefActualise, ref ClefObligatoire, ref Clefintrouvable, ref ValeurFixe, ref ClefObligpasse, ref NumClefBis, ref ChampIdem, ref ClefRechdeb, ref ClefRechNb, ref ClefRechSep);
                // Clamps the freshly read lengths to 0..60, turns a maximum of 0 into 60, and
                // raises the maximum to the minimum. Example: Min 70 and Max 0 become Max 60, then
                // Min 60, so only 60-character values pass. Cached values are stored after
                // clamping, so the cached path needs no clamping.
                if (NbCar_Min<0)
                    NbCar_Min = 0;
                if (NbCar_Max<0)
                    NbCar_Max = 0;
                if (NbCar_Max==0)
                    NbCar_Max = 60;
                if (NbCar_Max>60)
                    NbCar_Max = 60;
                if (NbCar_Min>60)
                    NbCar_Min = 60;
                if (NbCar_Max<NbCar_Min)
                    NbCar_Max = NbCar_Min;
                // A maximum below the minimum is raised to the minimum, so a range of 5..3 becomes
                // the single value 5.
                if (CMaximum<CMinimum)
                    CMaximum = CMinimum;
                if (NbDecimales<0)
                    NbDecimales = 0;
                // Every criterion is written to the slot, including the ones this method only
                // passes back through ref, so the else branch can restore them all without calling
                // CRITERESCHAMP.
                VG_GTabInfoMenu[MenuNumi].Xtypeprop = Typeprop;
                VG_GTabInfoMenu[MenuNumi].XNbCar_Min = NbCar_Min;
                VG_GTabInfoMenu[MenuNumi].XNbCar_Max = NbCar_Max;
                VG_GTabInfoMenu[MenuNumi].XVal_Min = CMinimum;
                VG_GTabInfoMenu[MenuNumi].XVal_Max = CMaximum;
                VG_GTabInfoMenu[MenuNumi].XNbdecimales = NbDecimales;
                VG_GTabInfoMenu[MenuNumi].XListeCarAutor = ListecarAutor;
                VG_GTabInfoMenu[MenuNumi].Xmajuscules = Majuscules;
                VG_GTabInfoMenu[MenuNumi].XNumClef = NumClef;
                VG_GTabInfoMenu[MenuNumi].XClefActualise = ClefActualise;
                VG_GTabInfoMenu[MenuNumi].XClefObligatoire = ClefObligatoire;
                VG_GTabInfoMenu[MenuNumi].Xclefintrouvable = Clefintrouvable;
                VG_GTabInfoMenu[MenuNumi].XValeurFixe = ValeurFixe;
                VG_GTabInfoMenu[MenuNumi].XClefObligPasse = ClefObligpasse;
                VG_GTabInfoMenu[MenuNumi].XNumClefBis = NumClefBis;
                VG_GTabInfoMenu[MenuNumi].XChampIdem = ChampIdem;
                VG_GTabInfoMenu[MenuNumi].XClefRechDeb = ClefRechdeb;
                VG_GTabInfoMenu[MenuNumi].XClefRechNb = ClefRechNb;
                VG_GTabInfoMenu[MenuNumi].XClefRechSep = ClefRechSep;
            } else {
                // Cache hit: these are the same clamped values that were stored when the key was
                // set.
                Typeprop = VG_GTabInfoMenu[MenuNumi].Xtypeprop;
                NbCar_Min = VG_GTabInfoMenu[MenuNumi].XNbCar_Min;
                NbCar_Max = VG_GTabInfoMenu[MenuNumi].XNbCar_Max;
                CMinimum = VG_GTabInfoMenu[MenuNumi].XVal_Min;
                CMaximum = VG_GTabInfoMenu[MenuNumi].XVal_Max;
                NbDecimales = VG_GTabInfoMenu[MenuNumi].XNbdecimales;
                ListecarAutor = VG_GTabInfoMenu[MenuNumi].XListeCarAutor;
                Majuscules = VG_GTabInfoMenu[MenuNumi].Xmajuscules;
                NumClef = VG_GTabInfoMenu[MenuNumi].XNumClef;
                ClefActualise = VG_GTabInfoMenu[MenuNumi].XClefActualise;
                ClefObligatoire = VG_GTabInfoMenu[MenuNumi].XClefObligatoire;
                Clefintrouvable = VG_GTabInfoMenu[MenuNumi].Xclefintrouvable;
                ValeurFixe = VG_GTabInfoMenu[MenuNumi].XValeurFixe;
                ClefObligpasse = VG_GTabInfoMenu[MenuNumi].XClefObligPasse;
                NumClefBis = VG_GTabInfoMenu[MenuNumi].XNumClefBis;
                ChampIdem = VG_GTabInfoMenu[MenuNumi].XChampIdem;
                ClefRechdeb = VG_GTabInfoMenu[MenuNumi].XClefRechDeb;
                ClefRechNb = VG_GTabInfoMenu[MenuNumi].XClefRechNb;
                ClefRechSep = VG_GTabInfoMenu[MenuNumi].XClefRechSep;
            }
            // FIN CACHE POUR LIRE QUE 1 SEULE FOIS PAR LANCEMENT
            if (Typeprop==1) {
                // Upper-casing happens before the length and character checks, so both checks
                // apply to the transformed text.
                if (Majuscules==true) {
                    CabPrec = MAJUS(CabPrec);
                }
                // A null CabPrec counts as length 0. i keeps this length as the upper bound of the
                // character loop below.
                int tmpSV00 = CabPrec?.Length ?? 0;
                i = tmpSV00;
                // After clamping, NbCar_Max is at least 1, so this test always runs. Example: with
                // bounds 3..10, "AB" (length 2) fails and "ABCD" passes.
                if (NbCar_Min!=0 || NbCar_Max!=0) {
                    if (i<NbCar_Min) {
                        tmpMOK = 1;
                    } else {
                        if (NbCar_Max>0 && i>NbCar_Max) {
                            tmpMOK = 1;
                        }
                    }
                }
                if (tmpMOK>0)
                    CabPrec = "";
                // Walks the characters from 1 to the length (Delphi-style 1-based, hence
                // CabPrec[i-1]). The first character for which TESTUNCAR returns true rejects the
                // whole value. The loop is skipped when the length check has already cleared
                // CabPrec or when no character list is set.
                if (!string.IsNullOrEmpty(CabPrec) && !string.IsNullOrEmpty(ListecarAutor)) {
                    int Opti0 = 1;
                    int i_end = i;
                    int i_delta = +1;
                    int i_begin = Opti0;
                    i = i_begin;
                    while (i!=i_end+i_delta) {
                        if (TESTUNCAR(CabPrec[i-1], false, "", ListecarAutor, 0)==true) {
                            tmpMOK = 1;
                            break;
                        }
                        i+=i_delta;
                    }
                }
                if (tmpMOK==0) {
                    // When a ChampIdem field is configured, a value equal to that field's current
                    // value is rejected, with null compared as "". If the other field's label can
                    // be read, an "Idem" box names it. An empty value with an empty other field is
                    // also rejected here.
                    if (ChampIdem!='0') {
                        if ((CabPrec ?? "") == (XL_VALEURSIDEFINI(MenuNum, ChampIdem) ?? "")) {
                            Ch = OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + ChampIdem + "Menu" + MenuNum + "_Libelle", ref VI);
                            if (!string.IsNullOrEmpty(Ch)) {
                                BOITESIMPLE(this, 0, "Information", "Idem " + Ch, "", 0u, 0);
                            }
                            tmpMOK = 1;
                        }
                    }
                }
                if (tmpMOK>0)
                    CabPrec = "";
            } else if (Typeprop==2) {
                // A numeric field carries no key settings, so these outputs are cleared whatever
                // the cached criteria say.
                NumClef = 0;
                ValeurFixe = false;
                ClefActualise = false;
                ClefObligatoire = 1;
                Clefintrouvable = "";
                NumClefBis = 0;
                ClefObligpasse = "";
                if (!string.IsNullOrEmpty(CabPrec)) {
                    // REMPLACEMENT DE LA VIRGULE PAR UN POINT
                    NbLgCab = Pos(",", CabPrec);
                    // Pos returns a 1-based index, so only the first comma is replaced: "1,5"
                    // becomes "1.5", while "1,5,0" becomes "1.5,0" and then fails to parse.
                    if (NbLgCab>0) {
                        CabPrec = CabPrec.Substring(0, NbLgCab-1) + "." + CabPrec.Substring(NbLgCab);
                    }
                    // Parsing uses the invariant culture, so only '.' is accepted as the decimal
                    // mark at this point. Unparseable text gives tmpMOK 1 and an empty value.
                    tmpMOK = double.TryParse(CabPrec, NumberStyles.Float, CultureInfo.InvariantCulture, out VD) ? 0 : 1;
                    if (tmpMOK>0) {
                        CabPrec = "";
                    } else {
                        fCMaximum = CMaximum;
                        // The upper bound is widened by the allowed decimal places, so CMaximum
                        // acts as an inclusive whole-number bound. Example: CMaximum 10 with 2
                        // decimals allows up to 10.99 and rejects 10.995. Three or more decimals
                        // all use +0.999.
                        if (NbDecimales>0) {
                            // le = prend compte des décimales
                            if (NbDecimales==1) {
                                fCMaximum = fCMaximum+0.9;
                            } else if (NbDecimales==2) {
                                fCMaximum = fCMaximum+0.99;
                            } else {
                                fCMaximum = fCMaximum+0.999;
                            }
                        }
                        // A range of 0..0 means no range check; any parsed number passes this
                        // step.
                        if ((CMinimum!=0) || (fCMaximum!=0)) {
                            if (VD<CMinimum) {
                                CabPrec = "";
                            } else {
                                if (VD>fCMaximum) {
                                    CabPrec = "";
                                }
                            }
                        }
                        // The value is rewritten from the parsed double with the current culture's
                        // ToString, and the culture separator returned by CARSEPDECIMAL is turned
                        // back into '.'. Trailing zeros vanish: "1,50" becomes "1.5" and counts 1
                        // decimal.
                        if (CabPrec != "") {
                            CabPrec = VD.ToString();
                            NbLgCab = Pos(CARSEPDECIMAL().ToString(), CabPrec);
                            if (NbLgCab>0) {
                                CabPrec = CabPrec.Substring(0, NbLgCab-1) + "." + CabPrec.Substring(NbLgCab);
                            }
                            // controle du nb de décimales
                            NbLgCab = Pos(".", CabPrec);
                            // The decimal count is the length after the point. Example: "12.345"
                            // has length 6 with the point at 3, so it has 3 decimals and is
                            // cleared when NbDecimales is 2.
                            if (NbLgCab>0) {
                                string tmpSV01 = CabPrec;
                                int tmpSV02 = tmpSV01.Length;
                                VLg = tmpSV02;
                                VPosDePt = NbLgCab;
                                VLgDecimales = VLg-VPosDePt;
                            } else {
                                VLgDecimales = 0;
                            }
                            if (VLgDecimales>NbDecimales) {
                                CabPrec = "";
                            }
                        }
                    }
                }
                // For a number, any empty result counts as rejected, including empty input. For
                // text, an empty input that passes the checks still returns 0.
                if (string.IsNullOrEmpty(CabPrec))
                    tmpMOK = 1;
            } else {
                // An unknown field type clears the value and returns 2, which callers can tell
                // apart from an ordinary rejection (1).
                tmpMOK = 2;
                CabPrec = "";
                ValeurFixe = false;
            }
            // This reset happens after both branches, so a text value cleared by the length,
            // character or ChampIdem checks also drops its key settings.
            if (string.IsNullOrEmpty(CabPrec)) {
                // RAZ
                NumClef = 0;
                ClefActualise = false;
                ClefObligatoire = 1;
                Clefintrouvable = "";
                NumClefBis = 0;
                ClefObligpasse = "";
            }
            result = tmpMOK;
            return result;
        }
        internal void TOUCHESCLAVIER() {
            // Opens the key box with this form as owner.
            BOITETOUCHES(this, 0);
        }
        /// <summary>
        /// Shows the signature dialog in test mode with the three thresholds as its comment text.
        /// The captured signature in VSig is not used.
        /// </summary>
        internal void TESTSIGNATURE() {
            string VSig = null;
            int VSensibilite = 0;
            int VSigniDessinDeltaPointsMin = 0;
            int VSigniDessinDeltaPointsMax = 0;
            int VI = 0;
            string VCh = null;
            // sensibilité par défaut 0=rect et non 3
            VSensibilite = OBJET_LITVALEURPROPRIETEINTEGER("Prop_SigDelta", ref VI);
            // A nonzero status returned in VI makes the default apply: sensitivity 0, then 40 and
            // 400 points.
            if (VI!=0)
                VSensibilite = 0;
            VSigniDessinDeltaPointsMin = OBJET_LITVALEURPROPRIETEINTEGER("Prop_SigPoints_Val_Min", ref VI);
            if (VI!=0)
                VSigniDessinDeltaPointsMin = 40;
            VSigniDessinDeltaPointsMax = OBJET_LITVALEURPROPRIETEINTEGER("Prop_SigPoints_Val_Max", ref VI);
            if (VI!=0)
                VSigniDessinDeltaPointsMax = 400;
            VCh = "Sensibilité=" + VSensibilite + "\n" + "Nbre de Points Mini=" + VSigniDessinDeltaPointsMin + "\n" + "Nbre de Points Maxi=" + VSigniDessinDeltaPointsMax + "\n";
            // The test flag is set only around the dialog call and is cleared as soon as the
            // dialog returns.
            BOITESAISIECABTEST(true);
            BOITESAISIECABSIG(this, 0, "", VCh, "", "!", 0u, 1, ref VSig);
            BOITESAISIECABTEST(false);
            return;
        }
        /// <summary>
        /// Looks for StockInPDA_ImportLib_1.Dat to _8.Dat in VG_GRepImport and hands the found
        /// numbers to IMPORTLIBSUPPRIME, but only when the user confirms. Mode 1 offers deletion
        /// after a configuration change and says nothing when no file is found. Any other mode asks
        /// for confirmation and reports when no file exists.
        /// </summary>
        internal void SUPPRIMERIMPORTFICHIERSLIBELLE(byte Mode) {
            int VNb = 0;
            int VI = 0;
            string VCh0 = null;
            string VCh = null;
            string VListeFic = null;
            VNb = 0;
            VListeFic = "";
            VI = 1;
            // The loop stops when VI reaches 9, so numbers 1 to 8 are checked. A non-negative
            // TAILLEFIC result counts as present, and each found number is appended as one digit:
            // files 2 and 5 give "25".
            do {
                VCh0 = VI.ToString();
                VCh = "StockInPDA_ImportLib" + "_" + VCh0 + ".Dat";
                if (TAILLEFIC(VG_GRepImport + "\\" + VCh)>=0) {
                    VListeFic = VListeFic + VCh0;
                    VNb++;
                }
                VI++;
            } while(!(VI==9));
            if (VListeFic != "") {
                if (Mode==1) {
                    // Deletion runs only when BOITEINFO returns true. The count shown is VNb, the
                    // number of files found.
                    if (true==BOITEINFO(this, 0, "Proposition", "Des fichiers Importés (" + VNb + ") liés à la configuration précédente ont été détectés" + "\n" + "Voulez-vous les supprimer ?", "Non", "Oui", 0u, 2)) {
                        IMPORTLIBSUPPRIME(VListeFic);
                    }
                } else {
                    if (true==BOITEINFO(this, 0, "Confirmation", "Supprimer tous les fichiers d'Import (" + VNb + ") ?", "Non", "Oui", 0u, 2)) {
                        IMPORTLIBSUPPRIME(VListeFic);
                    }
                }
            } else {
                if (Mode!=1) {
                    BOITESIMPLE(this, 0, "Information", "Aucun Fichier d'Import présent", "", 0u, 1);
                }
            }
        }
        /// <summary>
        /// Runs one signature cycle for MenuNumi; only values 1 to 5 do anything, and they map to
        /// index MenuNumi-1 of VG_GTabInfoMenuSig. It returns the AFFICHERSIGNATURE code (1
        /// cancelled, 2 entered), or 0 when no dialog was shown. When RAZ is set,
        /// ECRITFICDATEMEMVIDEI clears the memorised date. This happens when signing does not apply
        /// (inactive menu, field number outside 1..5, activation other than 2 or 3), when no record
        /// is flagged, or after records are stamped successfully.
        /// </summary>
        internal int ACTIVATIONSIGNATURE(bool InitLct, int MenuNumi, bool RappelChampsCommuns, string OrdreDem0) {
            int result = 0;
            int VResult = 0;
            bool RAZ = false;
            string VDateMem = null;
            bool VMenuActif = false;
            int VSigChampNum = 0;
            int VActivation = 0;
            byte VOK = 0;
            string VSigDate = null;
            string VSignataire = null;
            string VSigInfoGPS = null;
            bool VSaisieValide = false;
            if ((MenuNumi>0) && (MenuNumi<6)) {
                VDateMem = LITETATDATEMEM(MenuNumi);
                // With no memorised date, nothing is checked or cleared.
                if (!string.IsNullOrEmpty(VDateMem)) {
                    // LA DATE DE MEMO EST AFFICHEE
                    RAZ = false;
                    VMenuActif = VG_GTabInfoMenuSig[MenuNumi-1].MenuActif;
                    if (VMenuActif==false) {
                        RAZ = true;
                    } else {
                        VSigChampNum = VG_GTabInfoMenuSig[MenuNumi-1].SigChampNum;
                        if ((VSigChampNum<=0) || (VSigChampNum>5)) {
                            RAZ = true;
                        } else {
                            VActivation = VG_GTabInfoMenuSig[MenuNumi-1].SigActivation;
                            // Activation 3 leaves the memorised date in place and shows nothing.
                            if (VActivation==3) {
                                // rien
                            } else if (VActivation==2) {
                                // RECHERCHEMAJSIGNATURE returns 1 when some record is flagged, 0
                                // when none is (or there are no records), and 2 on error. An error
                                // keeps the memorised date so the cycle can run again later.
                                VOK = RECHERCHEMAJSIGNATURE(MenuNumi, VDateMem, true);
                                if (VOK==1) {
                                    // At program start (InitLct), a cancel (1) reopens the dialog
                                    // until something other than a cancel comes back. A result of
                                    // 0 (field not set up as a signature) also ends the loop, and
                                    // in that case nothing is saved.
                                    do {
                                        VSignataire = "";
                                        VSigInfoGPS = "";
                                        VResult = AFFICHERSIGNATURE(InitLct, MenuNumi, VSigChampNum, RappelChampsCommuns, ref VSignataire, ref VSigInfoGPS, OrdreDem0);
                                        VSaisieValide = true;
                                        if (InitLct && VResult==1) {
                                            VSaisieValide = false;
                                            BOITESIMPLE(this, 0, "Information", "Vous devez obligatoirement valider vos informations de Signature", "", 0u, 0);
                                            // repassage
                                        }
                                    } while(!VSaisieValide);
                                    if (VResult==2) {
                                        // The signature is written first; only when
                                        // ENREGFICSIGNATURE succeeds and supplies VSigDate are the
                                        // records stamped. A GENEREMAJSIGNATURE result of 0 clears
                                        // the memorised date; 2 is reported and keeps it.
                                        if (ENREGFICSIGNATURE(MenuNumi, VSignataire, VSigInfoGPS, ref VSigDate)==true) {
                                            VOK = GENEREMAJSIGNATURE(MenuNumi, VSigChampNum, VDateMem, VSigDate, true);
                                            if (VOK==0) {
                                                RAZ = true;
                                            } else if (VOK==2) {
                                                MSGBOX("GENEREMAJSIGNATURE=2 MenuNum=" + MenuNumi);
                                            }
                                        } else {
                                            MSGBOX("ENREGFICSIGNATURE=false MenuNum=" + MenuNumi);
                                        }
                                    }
                                } else if (VOK==2) {
                                    MSGBOX("RECHERCHEMAJSIGNATURE=2 MenuNum=" + MenuNumi);
                                } else {
                                    RAZ = true;
                                }
                            } else {
                                RAZ = true;
                            }
                        }
                    }
                    if (RAZ==true)
                        ECRITFICDATEMEMVIDEI(MenuNumi);
                }
            }
            result = VResult;
            return result;
        }
        /// <summary>
        /// Reads the properties of field ChampNumi of menu MenuNumi and, when the field has type 5,
        /// opens the signature dialog. It returns 1 when the signer text comes back as the single
        /// NUL string, 2 otherwise, and 0 when the field has no properties or another type. In that
        /// 0 case, signataire stays "\0" and signature stays "".
        /// </summary>
        internal int AFFICHERSIGNATURE(bool InitLct, int MenuNumi, int ChampNumi, bool RappelChampsCommuns, ref string signataire, ref string signature, string OrdreDem0) {
            int result = 0;
            int VResult = 0;
            signature = "";
            // A char plus an empty string gives the one-character string "\0", the same marker
            // tested after the dialog to detect a cancel.
            signataire = '\0' + "";
            Fproprietes.Units.Fproprietes.TUnObjetPropriete[] VListePropriete = null;
            int n = 0;
            int i = 0;
            Fproprietes.Units.Fproprietes.TUnObjetPropriete TrS = default (Fproprietes.Units.Fproprietes.TUnObjetPropriete);
            string VNomPropriete = null;
            string VLibelle = null;
            string VInfo = null;
            string ChComment = null;
            string VChSig = null;
            string VSignataire = null;
            string VCommentaire = null;
            string VSaisiePrec = null;
            string VPrompt = null;
            string VBtnOK = null;
            string VBtnAnnuler = null;
            string VOrdre = null;
            string VLigne = null;
            int TypeChamp = 0;
            int NbMini = 0;
            int NbMaxi = 0;
            string ListeCarAutor = null;
            bool Majuscules = false;
            bool VSaisieCab = false;
            bool VRappel = false;
            int VDelaiLct = 0;
            int VSigSaisie = 0;
            int VSigOblig = 0;
            uint VOptions = 0;
            byte VNiveau = 0;
            char VCarFin = '\0';
            char VChampCar = '\0';
            // Only the first digit of each number's decimal text is used, so the numbers are
            // expected to be 0 to 9. For example, 12 would give '1'.
            char ChampNum = ChampNumi.ToString()[0];
            char MenuNum = MenuNumi.ToString()[0];
            VListePropriete = OBJET_ENUMPROPRIETE("PropLst_Champ" + ChampNum + "Menu" + MenuNum);
            n = VListePropriete != null ? VListePropriete.Length : 0;
            if (n>0) {
                TypeChamp = 0;
                VLibelle = "";
                NbMini = 0;
                NbMaxi = 0;
                ListeCarAutor = "";
                VSaisieCab = false;
                VPrompt = "";
                VInfo = "";
                VBtnOK = "";
                VBtnAnnuler = "";
                ChComment = "";
                // These are the defaults when a property is absent: recall of common fields on,
                // upper case on, signature-only mode (1), and signature required (1).
                VRappel = true;
                Majuscules = true;
                VDelaiLct = 0;
                VSigSaisie = 1;
                VSigOblig = 1;
                for (i = 0; i < n; i++) {
                    TrS = VListePropriete[i];
                    // Each name is upper-cased and tested with PROPRECH against the suffixes in
                    // this order. Only the first matching branch of the else-if chain takes the
                    // value.
                    VNomPropriete = MAJUS(TrS.NomProp);
                    if (PROPRECH("_LIBELLE", VNomPropriete)) {
                        VLibelle = TrS.Valeurcours;
                    } else if (PROPRECH("_TYPE", VNomPropriete)) {
                        TypeChamp = TrS.Valeurcouri;
                    } else if (PROPRECH("_NBCAR_MIN", VNomPropriete)) {
                        NbMini = TrS.Valeurcouri;
                    } else if (PROPRECH("_NBCAR_MAX", VNomPropriete)) {
                        NbMaxi = TrS.Valeurcouri;
                    } else if (PROPRECH("_LISTECARAUTOR", VNomPropriete)) {
                        ListeCarAutor = OBJET_RECHERCHEOPT(TrS.InterneProp, TrS.Valeurcouri);
                    } else if (PROPRECH("_SAISIECAB", VNomPropriete)) {
                        VSaisieCab = TrS.Valeurcourb;
                    } else if (PROPRECH("_PROMPT", VNomPropriete)) {
                        VPrompt = TrS.Valeurcours;
                    } else if (PROPRECH("_INFO", VNomPropriete)) {
                        VInfo = TrS.Valeurcours;
                    } else if (PROPRECH("_BTNOK", VNomPropriete)) {
                        VBtnOK = TrS.Valeurcours;
                    } else if (PROPRECH("_BTNANNULER", VNomPropriete)) {
                        VBtnAnnuler = TrS.Valeurcours;
                    } else if (PROPRECH("_COMMENTAIRE", VNomPropriete)) {
                        ChComment = OBJET_TRANSFORMEPIPE(TrS.Valeurcours);
                    } else if (PROPRECH("_RAPPEL", VNomPropriete)) {
                        VRappel = TrS.Valeurcourb;
                    } else if (PROPRECH("_MAJUSCULES", VNomPropriete)) {
                        Majuscules = TrS.Valeurcourb;
                    } else if (PROPRECH("_DELAILCT", VNomPropriete)) {
                        VDelaiLct = TrS.Valeurcouri;
                    } else if (PROPRECH("_SIGSAISIE", VNomPropriete)) {
                        VSigSaisie = TrS.Valeurcouri;
                    } else if (PROPRECH("_SIGOBLIG", VNomPropriete)) {
                        VSigOblig = TrS.Valeurcouri;
                    }
                }
                // At program start, the cancel button text is forced to "!" and the recall of
                // common fields is forced on, whatever the properties say.
                if (TypeChamp==5) {
                    if (InitLct) {
                        VBtnAnnuler = "!";
                        VRappel = true;
                    }
                    VCommentaire = "";
                    if (VRappel==true) {
                        // The recall lists the fields of menu 0 in the order given by VOrdre, one
                        // line per non-empty field, joined with "\n". At start the lines come from
                        // the common-fields file and the order from OrdreDem0; later they come
                        // from menu 0 and VG_GOrdreAfficheMenu0. Menu '0' itself never recalls its
                        // own fields.
                        if (MenuNum!='0' && RappelChampsCommuns==true) {
                            if (!InitLct) {
                                VOrdre = VG_GOrdreAfficheMenu0;
                            } else {
                                VOrdre = OrdreDem0;
                            }
                            if (!string.IsNullOrEmpty(VOrdre)) {
                                for (i = 0; i < VOrdre.Length; i++) {
                                    VChampCar = VOrdre[i];
                                    if (InitLct==true) {
                                        VLigne = LITINFOAFFCHAMPFICCOMMUN(VChampCar);
                                    } else {
                                        VLigne = LITINFOAFFCHAMP('0', VChampCar);
                                    }
                                    if (!string.IsNullOrEmpty(VLigne)) {
                                        if (string.IsNullOrEmpty(VCommentaire)) {
                                            VCommentaire = VLigne;
                                        } else {
                                            VCommentaire = VCommentaire + "\n" + VLigne;
                                        }
                                    }
                                }
                            }
                        }
                        VCommentaire = OBJET_TRANSFORMEPIPE(VCommentaire);
                    }
                    // The configured comment goes above the recalled lines. A "\n" is added
                    // between them only when the comment does not already end with one.
                    if (!string.IsNullOrEmpty(ChComment)) {
                        if (!string.IsNullOrEmpty(VCommentaire)) {
                            if (ChComment[ChComment.Length-1] != '\n') {
                                VCommentaire = ChComment + "\n" + VCommentaire;
                            } else {
                                VCommentaire = ChComment + VCommentaire;
                            }
                        } else {
                            VCommentaire = ChComment;
                        }
                    }
                    XI_RAZ(MenuNum, ChampNum);
                    VSaisiePrec = "";
                    VSignataire = "";
                    VChSig = "";
                    // In wedge mode, the automatic trigger delay is forced to 0. The delay also
                    // reaches AUTOCABSIGSOFTTRIGGER only when typed entry (2) and scan entry are
                    // both enabled.
                    if (VG_GWedge==true) {
                        VDelaiLct = 0;
                    }
                    if (VSigSaisie==2 && VSaisieCab==true) {
                        AUTOCABSIGSOFTTRIGGER(VDelaiLct);
                    } else {
                        AUTOCABSIGSOFTTRIGGER(0);
                    }
                    // The option mask starts at 17. Typed entry adds 32 and 256, plus 2 when upper
                    // case is on, and a required signature adds 128. Example: typed entry, upper
                    // case and required signature give 17+2+32+256+128 = 435.
                    VNiveau = 1;
                    VOptions = 17u;
                    if (VSigSaisie==2) {
                        if (Majuscules==true) {
                            VOptions = VOptions + 2u + 32u + 256u;
                        } else {
                            VOptions = VOptions + 32u + 256u;
                        }
                    }
                    if (VSigOblig==1) {
                        VOptions += 128u;
                    }
                    // Signature-only mode (1) always uses BOITESAISIECABSIG. Typed entry uses the
                    // prompt dialog. In wedge mode with scanning, and when scanning is off,
                    // AUTOCABSIGLASER(false) is called before the prompt dialog and
                    // AUTOCABSIGLASER(true) after it. XACTIVELASER is set true around the dialog
                    // only in wedge mode with scanning, and set false before it when scanning is
                    // off.
                    if (VSaisieCab==true) {
                        if (!VG_GWedge) {
                            if (VSigSaisie==1) {
                                VSignataire = BOITESAISIECABSIG(this, 0, VLibelle, VCommentaire, VBtnAnnuler, VBtnOK, VOptions, VNiveau, ref VChSig);
                            } else {
                                VSignataire = BOITESAISIECABSIGPROMPTTYPE(this, 0, VLibelle, VCommentaire, VPrompt, VBtnAnnuler, VBtnOK, VSaisiePrec, ListeCarAutor, NbMini, NbMaxi, VOptions, VNiveau, ref VCarFin, ref VChSig);
                            }
                        } else {
                            if (VSigSaisie==1) {
                                VSignataire = BOITESAISIECABSIG(this, 0, VLibelle, VCommentaire, VBtnAnnuler, VBtnOK, VOptions, VNiveau, ref VChSig);
                            } else {
                                AUTOCABSIGLASER(false);
                                XACTIVELASER(true);
                                VSignataire = BOITESAISIECABSIGPROMPTTYPE(this, 0, VLibelle, VCommentaire, VPrompt, VBtnAnnuler, VBtnOK, VSaisiePrec, ListeCarAutor, NbMini, NbMaxi, VOptions, VNiveau, ref VCarFin, ref VChSig);
                                XACTIVELASER(false);
                                AUTOCABSIGLASER(true);
                            }
                        }
                    } else {
                        if (VSigSaisie==1) {
                            VSignataire = BOITESAISIECABSIG(this, 0, VLibelle, VCommentaire, VBtnAnnuler, VBtnOK, VOptions, VNiveau, ref VChSig);
                        } else {
                            AUTOCABSIGLASER(false);
                            XACTIVELASER(false);
                            VSignataire = BOITESAISIECABSIGPROMPTTYPE(this, 0, VLibelle, VCommentaire, VPrompt, VBtnAnnuler, VBtnOK, VSaisiePrec, ListeCarAutor, NbMini, NbMaxi, VOptions, VNiveau, ref VCarFin, ref VChSig);
                            AUTOCABSIGLASER(true);
                        }
                    }
                    // The dialog's return value is compared with the NUL marker to tell a cancel
                    // (1) from an entry (2). On cancel, the captured signature data is dropped.
                    if (VSignataire == "\0") {
                        VResult = 1;
                    } else {
                        VResult = 2;
                    }
                    signataire = VSignataire;
                    if (VResult==1) {
                        signature = "";
                    } else {
                        signature = VChSig;
                    }
                }
            }
            result = VResult;
            return result;
        }
        /// <summary>
        /// Stamps the records of menu MenuNumi with the signature data through
        /// FICINTERNE_MAJSIGNATURE. It returns 0 on success or when there are no records, and 2
        /// when the record count is negative or the update reports a nonzero flag. With BoiteAuto
        /// and more than 50 records, a progress box is opened around the update and closed with a
        /// 1000 delay value.
        /// </summary>
        internal byte GENEREMAJSIGNATURE(int MenuNumi, int ChampNumi, string DateMem, string InfoSig, bool BoiteAuto) {
            byte result = 0;
            byte VResult = 0;
            int VI = 0;
            byte SuperFlag = 0;
            VI = FICHIERINTERNENBENREG(MenuNumi.ToString()[0]);
            VResult = 0;
            if (VI<0) {
                VResult = 2;
            } else if (VI>0) {
                if ((true==BoiteAuto) && (VI>50)) {
                    BOITEMSGOUVRE(this, 0, "\n" + "Mise à jour des Enregistrements", 0, 1u, 1);
                }
                SuperFlag = FICINTERNE_MAJSIGNATURE(MenuNumi, ChampNumi, DateMem, InfoSig);
                if (SuperFlag!=0) {
                    VResult = 2;
                } else {
                    VResult = 0;
                }
                if ((true==BoiteAuto) && (VI>50)) {
                    BOITEMSGFERMEDELAI(1000);
                }
            }
            result = VResult;
            return result;
        }
        /// <summary>
        /// Counts records in the same way as GENEREMAJSIGNATURE and asks FICINTERNE_NBMAJSIGNATURE
        /// whether any record is flagged as different for DateMem. It returns 1 if so and 0 if not
        /// or if there are no records. It returns 2 when the count is negative or the lookup
        /// reports a nonzero flag, in which case EnregistrementDifferent is ignored. The progress
        /// box follows the same over-50 rule as GENEREMAJSIGNATURE.
        /// </summary>
        internal byte RECHERCHEMAJSIGNATURE(int MenuNumi, string DateMem, bool BoiteAuto) {
            byte result = 0;
            byte VResult = 0;
            int VI = 0;
            bool EnregistrementDifferent = false;
            byte SuperFlag = 0;
            VI = FICHIERINTERNENBENREG(MenuNumi.ToString()[0]);
            VResult = 0;
            if (VI<0) {
                VResult = 2;
            } else if (VI>0) {
                if ((true==BoiteAuto) && (VI>50)) {
                    BOITEMSGOUVRE(this, 0, "\n" + "Recherche des Enregistrements Modifiés", 0, 1u, 1);
                }
                SuperFlag = FICINTERNE_NBMAJSIGNATURE(MenuNumi, DateMem, ref EnregistrementDifferent);
                if (SuperFlag!=0) {
                    VResult = 2;
                } else {
                    if (EnregistrementDifferent==true) {
                        VResult = 1;
                    } else {
                        VResult = 0;
                    }
                }
                if ((true==BoiteAuto) && (VI>50)) {
                    BOITEMSGFERMEDELAI(1000);
                }
            }
            result = VResult;
            return result;
        }
    }
}
