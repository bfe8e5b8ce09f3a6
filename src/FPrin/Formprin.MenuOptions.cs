/*
 * Covers menu tasks on the main form: hot key setup, viewing a special menu's internal file and
 * reconciling its stored position afterwards, checking a field entry against lookup and index
 * rules, running an intermediate button menu, building transmit and import lists from property
 * settings, running the dump sequence, and checking a repeated ("Idem") field. The methods share
 * static FDeclar state, mainly VG_GTabInfoMenu (indexed by menu slot 1 to 5) and VG_GSpecialMenu,
 * and read settings through Fproprietes property names built from menu prefixes. APPELMENUINTER
 * drives LISTEFICTRANSMETTRETOUS, LISTEFICIMPORTERTOUS and VIDAGELISTE, rebuilding its buttons
 * after each action. Menus travel as characters '0' to '5' (plus 'Y'), converted to integer slots
 * where the table is indexed.
 */
using System.Windows.Forms;
using Borland.Delphi; //Pascal Delphi strings
using Borland.Delphi.Units;


namespace FPrin
{
public partial class Formprin : System.Windows.Forms.Form {

/// <summary>
/// Runs only when TPPDA() is false: hot keys are activated on this form, then the "SnapShots" entry
/// is registered under NomConfig after SUPESPACE, with "StockInPDA" used when ha against "" gives
/// 0.
/// </summary>
internal void AFFECTEHOTKEY(string NomConfig)
{
if (!fgeneral.Units.fgeneral.TPPDA()) {
        FHotKey.Units.FHotKey.ACTIVEHOTKEY(this);
        NomConfig = fgeneral.Units.fgeneral.SUPESPACE(NomConfig, 0);
        if (Borland.Delphi.Units.System.ha(NomConfig,"")==0) {
            NomConfig = "StockInPDA";
            }
        FHotKey.Units.FHotKey.ACTIVEHOTKEYREPNOMCONFIG("SnapShots", NomConfig);
        }
    }

/// <summary>
/// Views the file of the special menu, then repairs the slot's DernPosEnreg and refreshes the
/// display if the file changed. Only VG_GSpecialMenu '1' to '5' does anything; any other value
/// leaves MenuNumi at 0 and the method ends after resetting VG_GSpecialSignalSupp. The 'by' flag
/// records a change; when set, counters and labels are refreshed, VG_GSpecialSignalSupp becomes
/// 1234 and the Escape character is sent.
/// </summary>
internal void VISUALISERSPECIAL()
{
    bool by;
    bool @do = true;
    // Reset first, so any caller sees 0 unless the change path at the end runs.
    FDeclar.Units.FDeclar.VG_GSpecialSignalSupp = 0;
    int MenuNumi;
    switch (FDeclar.Units.FDeclar.VG_GSpecialMenu)  {
        case '1' : MenuNumi = 1; 
        break;case '2' : MenuNumi = 2; 
        break;case '3' : MenuNumi = 3; 
        break;case '4' : MenuNumi = 4; 
        break;case '5' : MenuNumi = 5; 
        break;default: MenuNumi = 0; 
        break;}
    if (MenuNumi > 0) {
        string NomficOrdi;
        char MenuLettre = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].MenuLettre;
        by = false;
        int dNberEnregTot = FPrin.Units.FPrin.FICHIERINTERNENBENREG(FDeclar.Units.FDeclar.VG_GSpecialMenu);
        // A negative position becomes 0, and a position beyond the count from
        // FICHIERINTERNENBENREG also becomes 0; for example, a count of 10 with a stored 12 gives
        // 0.
        if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg < 0) 
			FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = 0;
        if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg > dNberEnregTot) {
            FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = 0;
        }
        int dDebCom = 0;
        int dFinCom = 0;
        byte RetourRechIndex;
        // With a count of 0 or less the index search is skipped, and RetourRechIndex 0 sends it
        // through the whole-file branch below.
        if (dNberEnregTot <= 0) {
            RetourRechIndex = 0;
            dDebCom = 0;
            dFinCom = 0;
        }
        else {
            RetourRechIndex = FPrin.Units.FPrin.RECHINDEXCOMMUNSPOSDEBFINENREG(MenuNumi, ref dDebCom, ref dFinCom);
        }
        int dNberAffiche;
        bool affilesvide;
        int dNberAffisuite;
        // RetourRechIndex 0 views the whole file. The internal index counts only when
        // IndexInterneActif is true and ha reports ListeIndexInterne as not matching "". Without
        // it, the start value is the full count and the position is cleared.
        if (RetourRechIndex == 0) {
            affilesvide = false;
            dNberAffisuite = 0;
            bool IndexActif;
            if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].IndexInterneActif==@do && Borland.Delphi.Units.System.ha(FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].ListeIndexInterne, "")!=0)  {
                IndexActif = true;
                }
            else {
                IndexActif = false;
                }
            if (!IndexActif) {
				dNberAffiche = dNberEnregTot;
                FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = 0;
                }
            else if (dDebCom > 0) {
                // With an active index and dDebCom 5, a stored 3 is cleared and 5 is used, while a
                // stored 7 is kept as 7.
                if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg < dDebCom) {
                    FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = 0;
                    dNberAffiche = dDebCom;
                    }
                else 
					dNberAffiche = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg;
            }
            else 
				dNberAffiche = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg;
        }
        else {
            // A nonzero index result views only the common range, so the start value is made
            // relative to dDebCom. For example, dDebCom 5 and dFinCom 4 cover 5 to 8: a stored 6
            // gives 6 - 5 + 1 = 2, and a stored 4 or 9 gives 0.
            affilesvide = true;
            dNberAffisuite = dFinCom;
            if (dDebCom > 0 && dFinCom > 0) {
                if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg <= 0) 
					dNberAffiche = 0;
                else if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg >= dDebCom) {
                    if (FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg < dDebCom + dFinCom) {
                        dNberAffiche = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg - dDebCom + 1;
                        }
                    else 
						dNberAffiche = 0;
                }
                else {
                    dNberAffiche = 0;
                    }
            }
            else {
                dNberAffiche = 0;
                }
            // Any position outside the range is cleared, so the next view starts fresh.
            if (dNberAffiche == 0)
                FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = 0;
        }
        FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHE(this, -1, FDeclar.Units.FDeclar.VG_GSpecialMenu, dNberAffiche, affilesvide);
        // After a range view, the record count of the view file VG_GRepDat\VG_GNomficVis is
        // compared with dFinCom. A different count means it changed, so it is copied over the
        // slot's PathNomficInterne with dDebCom passed by ref and 'by' is set. An equal count only
        // deletes the view file.
        if (affilesvide == @do && dNberAffisuite > 0) {
            NomficOrdi = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomficVis;
            int dNberEnregMaxVisu = FPrin.Units.FPrin.FICHIERVISUNBENREG();
            if (dNberAffisuite != dNberEnregMaxVisu) {
                by = true;
                string NomficSauve = FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].PathNomficInterne;
                FBase.Units.FBase.BF_COPIEFICVERSFICDIFF(NomficOrdi, NomficSauve, 435, 435, ref dDebCom, dFinCom, 0, 0, "", "", true);
                }
            else 
				fgeneral.Units.fgeneral.EFFACEFIC(NomficOrdi);
        }
        // The count is read again after viewing; any difference marks a change. When nothing is
        // left, the signature removal, the empty-date write, the flag update and the label refresh
        // run in that order.
        if (dNberEnregTot > 0) {
            int diffbe = FPrin.Units.FPrin.FICHIERINTERNENBENREG(FDeclar.Units.FDeclar.VG_GSpecialMenu);
            if (dNberEnregTot != diffbe) 
				by = true;
            if (diffbe <= 0) {
                FPrin.Units.FPrin.EFFACEFICSIGNATURE(FDeclar.Units.FDeclar.VG_GSpecialMenu);
                FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDE(FDeclar.Units.FDeclar.VG_GSpecialMenu);
                FPrin.Units.FPrin.POSITIONNERFLAGFICHIERINTERNE(FDeclar.Units.FDeclar.VG_GSpecialMenu);
                FPrin.Units.FPrin.RAFRAICHIRLIBELLESFICHIER(FDeclar.Units.FDeclar.VG_GSpecialMenu, MenuLettre);
                }
            }
        else 
			FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = 0;
        // The counter, the count display and the folder display are updated before the position is
        // cleared and the Escape character ends the current view.
        if (by == @do) {
            FPrin.Units.FPrin.COMPTEURAFFECTE(MenuNumi);
            AFFICHENBENREG(MenuNumi);
            AFFICHEDOSSIER(FDeclar.Units.FDeclar.VG_GSpecialMenu);
            FDeclar.Units.FDeclar.VG_GTabInfoMenu[MenuNumi].DernPosEnreg = 0;
            FDeclar.Units.FDeclar.VG_GSpecialSignalSupp = 1234;
            fgeneral.Units.fgeneral.ENVOITOUCHE('\u001b');
            }
        }
    }

/// <summary>
/// Sets PictureBoxDossier for a menu character. 'X' shows it only when ha reports Text as not
/// matching "", and hides it otherwise. 'Z' always hides it. '0' shows it when internal file '1',
/// '2', '3', '4' or '5' is present, testing in that order and stopping at the first hit. Any other
/// character stores itself in Text, and visibility follows that menu's file.
/// </summary>
internal void AFFICHEDOSSIER(char MenuNum)
{
	bool OkVisu;
	switch (MenuNum) {
		case 'X':
			// The current Visible value is read so that an already shown picture is not set again.
			OkVisu = PictureBoxDossier.Visible;
			if (Borland.Delphi.Units.System.ha(PictureBoxDossier.Text,"")!=0)  {
				if (!OkVisu) 
					PictureBoxDossier.Visible = true;
				}
			else 
				PictureBoxDossier.Visible = false;
			break;
		case 'Z':
			PictureBoxDossier.Visible = false;
			break;
		case '0':
			PictureBoxDossier.Text = Borland.Delphi.Units.System.hj(MenuNum);
			OkVisu = false;
			if (FPrin.Units.FPrin.FICHIERINTERNEPRESENT('1')) {
				OkVisu = true;
				}
			else if (FPrin.Units.FPrin.FICHIERINTERNEPRESENT('2')) {
				OkVisu = true;
				}
			else if (FPrin.Units.FPrin.FICHIERINTERNEPRESENT('3')) {
				OkVisu = true;
				}
			else if (FPrin.Units.FPrin.FICHIERINTERNEPRESENT('4')) {
				OkVisu = true;
				}
			else if (FPrin.Units.FPrin.FICHIERINTERNEPRESENT('5')) {
				OkVisu = true;
				}
			PictureBoxDossier.Visible = OkVisu;
			break;
		default:
			PictureBoxDossier.Text = Borland.Delphi.Units.System.hj(MenuNum);
			OkVisu = FPrin.Units.FPrin.FICHIERINTERNEPRESENT(MenuNum);
			PictureBoxDossier.Visible = OkVisu;
			break;
		}
	}


/// <summary>
/// Returns 0 when the entry is accepted, CONTROLECHAMP's nonzero code unchanged, 3 when a fixed end
/// value is refused, or 4 when the lookup and index rules refuse it. Every nonzero return clears
/// CabPrec. ClefLibelle starts as "" and is filled only by a lookup. When a lookup finds an entry,
/// CabPrec is replaced by the value it returns.
/// </summary>
internal int CONTROLECHAMPLIBELLE(bool beepentree, int MenuNumi, char MenuNum, char ChampNum, ref string CabPrec, bool RefuserValeurFixe, ref string ClefLibelle) {
	bool jj = true;
	char Letch = '\0';
	string AffichageMotdepasse = null;
	string Vraicle = null;
	int RefuserSaisie;
	bool TrouveEntreeRecopieChampFixe;
	string dtypAss = null;
	int dErrRetassoc = 0;
	string VraicleAdd;
	bool Optdallonge = false;
	int LngCabMax = 0;
	string NomficOptdallonge = null;
	int MinCharQuill = 0;
	int MaxCharQuill = 0;
	int MaxCaraint = 0;
	bool FixeValeurDeFin = false;
	int LngClef = 0;
	int Typetri = 0;
	int Typetriinverse = 0;
	string ChampGroqueGauche = null;
	ClefLibelle = "";
	int ControleChampLibelle;
	// CONTROLECHAMP supplies through ref every setting used below: lengths, sort modes, the lookup
	// file, the password text and the ChampGroqueGauche message.
	int ControleChamp = CONTROLECHAMP(MenuNumi, MenuNum, ChampNum, ref CabPrec, ref LngCabMax, ref Optdallonge, ref NomficOptdallonge, ref LngClef, ref Typetri, ref Typetriinverse, ref ChampGroqueGauche, ref FixeValeurDeFin, ref AffichageMotdepasse, ref MinCharQuill, ref MaxCharQuill, ref MaxCaraint, ref Letch);
	if (ControleChamp != 0) {
		CabPrec = "";
		ControleChampLibelle = ControleChamp;
		}
	else {
		ControleChampLibelle = 0;
		// Refusal code 3 applies only when CONTROLECHAMP set FixeValeurDeFin and the caller asked
		// for fixed values to be refused.
		if (FixeValeurDeFin == jj && RefuserValeurFixe != false) {
			fgeneral.Units.fgeneral.BEEPERR();
			CabPrec = "";
			ControleChampLibelle = 3;
			}
		else {
			if (beepentree) {
				FPrin.Units.FPrin.XBEEPVAL();
				}
			TrouveEntreeRecopieChampFixe = false;
			// The lookup runs only for a non-empty entry; an empty entry skips it with dtypAss set
			// to "".
			if (Borland.Delphi.Units.System.ha(CabPrec,"")!=0) {
				TrouveEntreeRecopieChampFixe = FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBIS(CabPrec, LngCabMax, MinCharQuill, MaxCharQuill, MaxCaraint, Letch, NomficOptdallonge, Optdallonge, LngClef, Typetri, ref ClefLibelle, ref dtypAss, ref Vraicle);
				}
			else {
				dtypAss = "";
				}
			if (TrouveEntreeRecopieChampFixe) {
				CabPrec = Vraicle;
				}
			else {
				// Typetriinverse 2 or 3 selects that mode. Any other value gives mode 1 when a
				// ChampGroqueGauche message exists and 0 otherwise. Modes 1 and 3 are dropped when
				// FICINTERNE_VALCHAMPINDEXEXISTE finds the value already in the index.
				switch (Typetriinverse)  {
					case 2 : RefuserSaisie = 2; 
					break;case 3 : RefuserSaisie = 3; 
					break;default:
						if (Borland.Delphi.Units.System.ha(ChampGroqueGauche,"")!=0) 
							RefuserSaisie = 1;
						else 
							RefuserSaisie = 0; 
					break;}
				if (RefuserSaisie == 1 || RefuserSaisie == 3) {
					if (FPrin.Units.FPrin.FICINTERNE_VALCHAMPINDEXEXISTE(CabPrec, MenuNumi, MenuNum, ChampNum))
						RefuserSaisie = 0;
					}
				if (RefuserSaisie != 0) {
					// With a message, mode 3 asks for confirmation: a password box when
					// AffichageMotdepasse is set, a yes/no box otherwise; a true answer accepts.
					// Modes 1 and 2 only show the message, through BOITEMSGOUVRE when
					// RETIREINTERROGATION set dErrRetassoc negative. Mode 3 with no message is
					// refused with no box.
					if (Borland.Delphi.Units.System.ha(ChampGroqueGauche,"")!=0) {
						VraicleAdd = FPrin.Units.FPrin.RETIREINTERROGATION(ChampGroqueGauche, ref dErrRetassoc);
						if (RefuserSaisie == 3) {
							if (Borland.Delphi.Units.System.ha(AffichageMotdepasse,"")!=0) {
								if (FboitesDiverses.Units.FboitesDiverses.BOITEMOTDEPASSEGEN(this, 0, "Confirmation", CabPrec + "\n" + ChampGroqueGauche + "\n" + dtypAss, "Mot de Passe", "", "", AffichageMotdepasse, "", 0, 0) == jj) {
									RefuserSaisie = 0;
									}
								}
							else {
								if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 0, "Confirmation", CabPrec + "\n" + ChampGroqueGauche + "\n" + dtypAss, "Non", "Oui", 0, 0) == jj) {
									RefuserSaisie = 0;
									}
								}
							}
						else {
							if (dErrRetassoc >= 0) {
								FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", CabPrec + "\n" + VraicleAdd + "\n" + dtypAss, "", 0, 0);
								}
							else {
								FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, 0, "\n" + CabPrec + "\n" + VraicleAdd + "\n" + dtypAss, dErrRetassoc, 0, 0);
								}
							}
						}
					else if (RefuserSaisie == 2) {
						// Mode 2 without a message refuses with a system beep.
						fgeneral.Units.fgeneral.BEEPSYSTEME(2);
						}
					// Mode 1 only informs, so the entry is still accepted after its message.
					if (RefuserSaisie == 1) 
						RefuserSaisie = 0;
					}
				if (RefuserSaisie != 0) {
					CabPrec = "";
					ControleChampLibelle = 4;
					}
				}
			}
		}
	return ControleChampLibelle;
	}


/// <summary>
/// Shows the intermediate menu on a borderless form over this form and loops until the user leaves
/// or continues. It returns false when the user leaves (tb 0 or the return button) and true on
/// "Suite" when TESTIMPORTLIBPRESENT('T') gives no message. Transmit and import buttons act and
/// then show the menu again.
/// </summary>
internal bool APPELMENUINTER(string OrdreAffiche) {
	bool kg = true;
	int tb;
	int Finmenu;
	Form FormMenuInter;
	bool LaRet;
	string boutonn;
	string boutonu;
	string boutonv;
	string boutonw;
	string boutonx;
	string boutony;
	string boutonaa;
	string boutonas;
	string boutonby;
	string boutoncb;
	string boutoncy;
	uint fonte;
	int dDebCom;
	string EtiquettePourr;
	char MemoOrdre;
	string RetourLip;
	int memb;
	int memu;
	int TotBout;
	string libtitre;
	string libretourlib;
	string libsuite;
	string libtransmettre;
	string libtransmettreAbsent;
	string libimporterlep;
	string Messreimport = null;
	bool pmtransmettretous;
	bool pmimportertous;
	bool pmenumcommun;
	int dIndex = 0;
	
	libtitre = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Libelle", ref dIndex);	
	libsuite = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Suite", ref dIndex);	
	libretourlib = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Retour", ref dIndex);	
	libtransmettre = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Transmettre_Libelle", ref dIndex);	
	libtransmettreAbsent = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Transmettre_AbsentLibelle", ref dIndex);	
	libimporterlep = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Importer_Libelle", ref dIndex);	
	pmtransmettretous = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenuInter_Transmettre_Actif", ref dIndex);
	pmimportertous = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenuInter_Importer_Actif", ref dIndex);
	pmenumcommun = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenuInter_RappelCommuns", ref dIndex);
	// Only these four labels get defaults. libtitre may stay empty, and an empty libretourlib
	// selects the layout with no return button.
	if (Borland.Delphi.Units.System.ha(libsuite,"")==0) 
		libsuite = "SUITE";
	if (Borland.Delphi.Units.System.ha(libtransmettre,"")==0) 
		libtransmettre = "TRANSMETTRE";
	if (Borland.Delphi.Units.System.ha(libtransmettreAbsent,"")==0) 
		libtransmettreAbsent = "Aucun Fichier";
	if (Borland.Delphi.Units.System.ha(libimporterlep,"")==0) 
		libimporterlep = "IMPORTER";
	boutonu = "";
	string boutonv_ = "";
	// The transmit button exists only when transmission is enabled. Its label depends on whether
	// any listed file is present now: with list "135" and only file 3 present, the filtered list
	// is "3", so libtransmettre is used.
	if (pmtransmettretous==kg) {
		boutonv_ = LISTEFICTRANSMETTRETOUS(false, true);
		if (Borland.Delphi.Units.System.ha(boutonv_,"")!=0) {
			boutonu = libtransmettre;
			}
		else {
			boutonu = libtransmettreAbsent;
			}
		}
	string boutonw_;
	if (pmimportertous==kg) 
		boutonw_ = LISTEFICIMPORTERTOUS('Y');
	else 
		boutonw_ = "";
	EtiquettePourr = "";
	// Each character of OrdreAffiche is looked up as a menu '0' field. Non-empty results are
	// joined with line breaks and passed to OBJET_TRANSFORMEPIPE. finordre is raised by one so the
	// equality test ends the loop after the last character: for "AB", tordre takes 1 and 2 and
	// stops at 3.
	if (pmenumcommun==kg && Borland.Delphi.Units.System.ha(OrdreAffiche,"")!=0) {
		int tordre = 1;
		int finordre = OrdreAffiche?.Length ?? 0;
		if (finordre>=tordre) {
			finordre++;
			do {
				MemoOrdre = OrdreAffiche[tordre - 1];
				RetourLip = FPrin.Units.FPrin.LITINFOAFFCHAMP('0', MemoOrdre);
				if (Borland.Delphi.Units.System.ha(RetourLip,"")!=0) {
					if (Borland.Delphi.Units.System.ha(EtiquettePourr,"")==0) 
						EtiquettePourr = RetourLip;
					else 
						EtiquettePourr += "\n" + RetourLip;
					}
				tordre++;
				} while (!(tordre==finordre));
			}
		EtiquettePourr = Fproprietes.Units.Fproprietes.OBJET_TRANSFORMEPIPE(EtiquettePourr);
		}
	// The form matches this form's position, width and colour, and ends 10 pixels above
	// LabelInfoBas.
	FormMenuInter = new Form();
	FormMenuInter.FormBorderStyle = FormBorderStyle.None;
	FormMenuInter.Top = Top;
	FormMenuInter.Left = Left;
	FormMenuInter.Width = Width;
	FormMenuInter.Height = LabelInfoBas.Top - 10;
	FormMenuInter.BackColor = BackColor;
	fonte = 112;
	tb = 0;
	int dRet;
	// Labels and button positions are rebuilt on every pass because a transmission can change
	// boutonu. memu and memb return to 0 when their button is absent; tb 0 is tested first as an
	// exit, so they never match.
	do {
		boutonn = "";
		boutonv = "";
		boutonw = "";
		boutonx = "";
		boutony = "";
		boutonaa = "";
		boutonas = "";
		boutonby = "";
		boutoncb = "";
		memb = 0;
		memu = 0;
		if (Borland.Delphi.Units.System.ha(libretourlib,"")!=0) {
			// With a leading '!' or '?', there is no return button and that character is passed as
			// boutoncy: Suite is 1, transmit 2, import 2 or 3, and Finmenu 0 leaves only dismissal
			// as the exit. Otherwise the return button takes 1 as Finmenu, Suite 2, transmit 3,
			// and import 3 or 4.
			if (libretourlib[0]=='!' || libretourlib[0]=='?') {
				Finmenu = 0;
				boutoncy = Borland.Delphi.Units.System.hj(libretourlib[0]);
				if (tb==0) 
					tb = 1;
				boutonn = libsuite;
				dDebCom = 1;
				TotBout = 1;
				if (Borland.Delphi.Units.System.ha(boutonu,"")!=0) {
					boutonv = boutonu;
					memu = 2;
					TotBout = 2;
					if (pmimportertous==kg) {
						boutonw = libimporterlep;
						memb = 3;
						TotBout = 3;
						}
					}
				else if (pmimportertous==kg) {
					boutonv = libimporterlep;
					memb = 2;
					TotBout = 2;
					}
				}
			else {
				Finmenu = 1;
				boutonn = libretourlib;
				boutoncy = "!";
				if (tb==0) 
					tb = 2;
				boutonv = libsuite;
				dDebCom = 2;
				TotBout = 2;
				if (Borland.Delphi.Units.System.ha(boutonu,"")!=0) {
					boutonw = boutonu;
					memu = 3;
					TotBout = 3;
					if (pmimportertous==kg) {
						boutonx = libimporterlep;
						memb = 4;
						TotBout = 4;
						}
					}
				else if (pmimportertous==kg) {
					boutonw = libimporterlep;
					memb = 3;
					TotBout = 3;
					}
				}
			}
		else {
			Finmenu = 0;
			boutoncy = "!";
			if (tb==0) 
				tb = 1;
			boutonn = libsuite;
			dDebCom = 1;
			TotBout = 1;
			if (Borland.Delphi.Units.System.ha(boutonu,"")!=0) {
				boutonv = boutonu;
				memu = 2;
				TotBout = 2;
				if (pmimportertous==kg) {
					boutonw = libimporterlep;
					memb = 3;
					TotBout = 3;
					}
				}
			else if (pmimportertous==kg) {
				boutonv = libimporterlep;
				memb = 2;
				TotBout = 2;
				}
			}
		// tb carries the last choice into the next pass as the preselected button and is capped
		// when buttons disappear. For example, import chosen at 4 becomes 3 once the transmit
		// button is gone.
		if (tb>TotBout) 
			tb = TotBout;
		dRet = 0;
		tb = FboitesDiverses.Units.FboitesDiverses.BOITEBOUTONSLABEL(FormMenuInter, -3, libtitre, EtiquettePourr, boutoncy, tb, boutonn, boutonv, boutonw, boutonx, boutony, boutonaa, boutonas, boutonby, boutoncb, fonte, 1);
		// Any number not matched below resets the selection to Suite.
		if (tb==0) 
			dRet = 1;
		else if (tb==Finmenu) 
			dRet = 1;
		else if (tb==dDebCom) {
			string Messimpo = FPrin.Units.FPrin.TESTIMPORTLIBPRESENT('T');
			if (Borland.Delphi.Units.System.ha(Messimpo,"")!=0) {
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", Messimpo, "", 0, 2);
				}
			else {
				dRet = 2;
				}
			}
		else if (tb==memu) {
			// The list is built again at click time, run through VIDAGELISTE, then built once more
			// to relabel the button.
			boutonv_ = LISTEFICTRANSMETTRETOUS(false, true);
			if (Borland.Delphi.Units.System.ha(boutonv_,"")!=0) {
				VIDAGELISTE(boutonv_, false);
				boutonv_ = LISTEFICTRANSMETTRETOUS(false, true);
				if (Borland.Delphi.Units.System.ha(boutonv_,"")!=0) {
					boutonu = libtransmettre;
					}
				else {
					boutonu = libtransmettreAbsent;
					}
				}
			else {
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Aucun fichier à transmettre", "", 0, 2);
				}
			}
		else if (tb==memb) {
			// Import runs only when the 'Y' list is not empty and TESTAUTORIMPORTS allows it. A
			// refusal without a message only beeps; with a message, it is shown over
			// FormMenuInter.
			boutonw_ = LISTEFICIMPORTERTOUS('Y');
			if (Borland.Delphi.Units.System.ha(boutonw_,"")==0) {
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Aucune Importation disponible", "", 0, 2);
				}
			else {
				if (FPrin.Units.FPrin.TESTAUTORIMPORTS(false, ref Messreimport) == kg) 
					IMPORTERFICHIERSLIBELLE(boutonw_, 'Y');
				else {
					if (Borland.Delphi.Units.System.ha(Messreimport,"")==0) 
						fgeneral.Units.fgeneral.BEEPERR3();
					else 
						FPrin.Units.FPrin.TESTMSGREFUSAUTORIMPORTS(FormMenuInter, Messreimport);
					}
				}
			}
		else {
			tb = dDebCom;
			}
		} while (!(dRet != 0));
	// dRet is 1 or 2 here, since the loop ends only when it is nonzero.
	FormMenuInter.Dispose();
	if (dRet == 1)
		LaRet = false;
	else
		LaRet = true;
	return LaRet;
}


/// <summary>
/// Chooses the Prop_MenuPrin or Prop_MenuInter transmit settings. Returns "" when they are not
/// enabled or the list is empty. With TestSiExistants, only characters whose internal file is
/// present are kept, in list order. Otherwise the list is returned unchanged.
/// </summary>
internal string LISTEFICTRANSMETTRETOUS(bool MenuPrin, bool TestSiExistants) {
	bool aa = true;
	bool OkgbActifs;
	string Path;
	int totfin;
	int t;
	char NomNum;
	int pdebcom = 0;
	string RetourRet = "";
	if (MenuPrin == aa)
		OkgbActifs = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenuPrin_Transmettre_Actif", ref pdebcom);
	else
		OkgbActifs = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenuInter_Transmettre_Actif", ref pdebcom);
	if (OkgbActifs == aa) {
		if (MenuPrin == aa)
			Path = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuPrin_Transmettre_Liste", ref pdebcom);
		else
			Path = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Transmettre_Liste", ref pdebcom);
		if (Borland.Delphi.Units.System.ha(Path,"")!=0) {
			if (TestSiExistants == aa) {
				t = 1;
				totfin = Path?.Length ?? 0;
				if (t<=totfin)  {
					totfin++;
					do {
						NomNum = Path[t - 1];
						if (FPrin.Units.FPrin.FICHIERINTERNEPRESENT(NomNum)) {
							RetourRet += Borland.Delphi.Units.System.hj(NomNum);
							}
						t++;
						} while (!(t==totfin));
					}
				}
			else {
				RetourRet = Path;
				}
			}
		}
	string fLISTEFICTRANSMETTRETOUS = RetourRet;
	return fLISTEFICTRANSMETTRETOUS;
	}


/// <summary>
/// Maps '0' to MenuPrin, '1' to '5' to Menu1 to Menu5 and 'Y' to MenuInter; any other character
/// returns "". Each character c of the enabled import list is kept only when
/// Prop_FichierImportLib&lt;c&gt;_Actif is true. For example, 'Y' with list "12" and only lib 2
/// active returns "2".
/// </summary>
internal string LISTEFICIMPORTERTOUS(char MenuNum) {
	int dindex = 0;
	bool bb = true;
	char NomNum;
	int t;
	int totfin;
	bool OkActif;
	bool OkAct;
	string Path;
	string RetourRet = "";
	string SuiteMenuAff = "";
	switch (MenuNum)  {
		case '0' : SuiteMenuAff = "MenuPrin"; 
		break;case '1' : 
		case '2' : 
		case '3' : 
		case '4' : 
		case '5' : SuiteMenuAff = "Menu" + Borland.Delphi.Units.System.hj(MenuNum); 
		break;case 'Y' : SuiteMenuAff = "MenuInter"; 
		break;}
	if (Borland.Delphi.Units.System.ha(SuiteMenuAff,"")!=0) {
		OkAct = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_" + SuiteMenuAff + "_Importer_Actif", ref dindex);
		if (OkAct == bb) {
			Path = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_" + SuiteMenuAff + "_Importer_Liste", ref dindex);
			if (Borland.Delphi.Units.System.ha(Path,"")!=0) {
				t = 1;
				totfin = Path?.Length ?? 0;
				if (t<=totfin) {
					totfin++;
					do {
						NomNum = Path[t - 1];
						OkActif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierImportLib" + Borland.Delphi.Units.System.hj(NomNum) + "_Actif", ref dindex);
						if (OkActif == bb) 
							RetourRet += Borland.Delphi.Units.System.hj(NomNum);
						t++;
						} while (!(t==totfin));
					}
				}
			}
		}
	string fLISTEFICIMPORTERTOUS = RetourRet;
	return fLISTEFICIMPORTERTOUS;
	}


/// <summary>
/// Dumps the menus named in Liste. It first finds which of them also appear in the
/// Prop_FichierExec0 list and checks that executable's settings. Any settings error is shown
/// instead of dumping. Otherwise each menu from '1' to '5' is dumped in turn, stopping at the first
/// failure. The general executable then runs when needed.
/// </summary>
internal void VIDAGELISTE(string Liste, bool MenuPrin) {
	bool bb = true;
	char bz;
	int t;
	int totfin;
	int n;
	string MessTot = "";
	int dParamVal = 0;
	bool GBvis;
	string copiliste;
	string parammess = "";
	string TrouveoupasPath = "";
	string LISTEDATFAIL = "";
	string Fin = "";
	string NomFicMessunelignefin = "";
	char NomNum;
	bool MettreUneExtensionLibelle;
	bool DernierVidage;
	string NomFicComplet;
	bool cb_2;
	string NomcompletTmp;
	string NomicopiedilTravail = "";
	string Liste2cc2;
	string libvalochamp2cc2;
	string libimporterlep;
	bool cb_4;
	
	if (Borland.Delphi.Units.System.ha(Liste,"")!=0) {
		GBvis = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_FichierExec0_Actif", ref dParamVal);
		if (GBvis == bb) {
			copiliste = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec0_Liste", ref dParamVal);
			if (Borland.Delphi.Units.System.ha(copiliste,"")!=0) {
				t = 1;
				totfin = copiliste?.Length ?? 0;
				if (t <= totfin) {
					totfin++;
					do {
						// Characters are taken in copiliste order; Pos above 0 means the character
						// occurs in Liste.
						if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(copiliste[t - 1]), Liste) > 0)
							NomicopiedilTravail += Borland.Delphi.Units.System.hj(copiliste[t - 1]);
						t++;
						} while (!(t==totfin));
					}
				}
			if (Borland.Delphi.Units.System.ha(NomicopiedilTravail,"")!=0) {
				TrouveoupasPath = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec0_NomFic", ref dParamVal);
				LISTEDATFAIL = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec0_NomRep", ref dParamVal);
				Fin = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec0_TravailRep", ref dParamVal);
				NomFicMessunelignefin = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec0_Parametres", ref dParamVal);
				parammess = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_FichierExec0_Consignes", ref dParamVal);
				// Quotes and other marks are removed and trailing slashes are trimmed. An empty
				// working folder falls back to the executable's folder.
				TrouveoupasPath = FPrin.Units.FPrin.RETIREDIVERS(TrouveoupasPath);
				TrouveoupasPath = FPrin.Units.FPrin.RETIREGUILL(TrouveoupasPath);
				LISTEDATFAIL = fgeneral.Units.fgeneral.SUPSLASHFIN(FPrin.Units.FPrin.RETIREGUILL(LISTEDATFAIL));
				Fin = fgeneral.Units.fgeneral.SUPSLASHFIN(FPrin.Units.FPrin.RETIREGUILL(Fin));
				if (Borland.Delphi.Units.System.ha(Fin,"")==0)
					Fin = LISTEDATFAIL;
				if (Borland.Delphi.Units.System.ha(TrouveoupasPath,"")==0) 
					MessTot = "Le Nom de l'exécutable général de vidage ne peut être vide";
				else if (Borland.Delphi.Units.System.ha(LISTEDATFAIL,"")==0) 
					MessTot = "Le répertoire de l'exécutable général de vidage ne peut être vide";
				else {
					// The name is uppercased and the three extensions are searched as substrings
					// anywhere in it.
					NomcompletTmp = fgeneral.Units.fgeneral.MAJUS(TrouveoupasPath);
					if (Borland.Delphi.Units.System.Pos(".EXE", NomcompletTmp) == 0
						&& Borland.Delphi.Units.System.Pos(".COM", NomcompletTmp) == 0
						&& Borland.Delphi.Units.System.Pos(".BAT", NomcompletTmp) == 0) {
						MessTot = "Le Nom de l'exécutable général de vidage ne peut être qu'un Exe, Com ou Bat";
						}
					// Each option digit missing from the Consignes string adds a prefix: with ""
					// and "V.EXE" the result is "<>V.EXE", and with "1" it is "<V.EXE".
					if (Borland.Delphi.Units.System.Pos("1", parammess) == 0)
						TrouveoupasPath = ">" + TrouveoupasPath;
					if (Borland.Delphi.Units.System.Pos("2", parammess) == 0)
						TrouveoupasPath = "<" + TrouveoupasPath;
					}
				}
			}
		// MessTot is also empty when Exec0 is disabled, so dumping then goes ahead without the
		// general executable.
		if (Borland.Delphi.Units.System.ha(MessTot,"")==0) {
			Liste2cc2 = "";
			libvalochamp2cc2 = "";
			t = 1;
			totfin = Liste?.Length ?? 0;
			n = t;
			if (totfin>=n) {
				totfin++;
				do {
					NomNum = Liste[n - 1];
					t = 1;
					// Only characters '1' to '5' are kept, each paired with
					// VG_GTabInfoMenu[t].MenuLettre; for example, "2x5" gives "25" plus the
					// letters of slots 2 and 5.
					do {
						if (Borland.Delphi.Units.System.ha(t.ToString(), Borland.Delphi.Units.System.hj(NomNum))==0) {
							Liste2cc2 += Borland.Delphi.Units.System.hj(NomNum);
							libvalochamp2cc2 += Borland.Delphi.Units.System.hj(FDeclar.Units.FDeclar.VG_GTabInfoMenu[t].MenuLettre);
							break;
							}
						t++;
						} while (!(t==6));
					n++;
					} while (!(n==totfin));
				}
			int Tpol = Liste2cc2?.Length ?? 0; //LongueurTotalPoll
			// The true call is made only for more than one menu, but the false call below runs for
			// any non-empty list.
			if (Tpol > 1) {
				FpollPrincipal.Units.FpollPrincipal.POLLCO_DEBDHFIGE(true);
				}
			if (Borland.Delphi.Units.System.ha(Liste2cc2,"")!=0) {
				if (MenuPrin == bb) {
					libimporterlep = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuPrin_Transmettre_Confirmer", ref dParamVal);
					}
				else {
					libimporterlep = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuInter_Transmettre_Confirmer", ref dParamVal);
					}
				// cb_4 is the stop flag. It turns true when the confirmation box returns false,
				// and the box appears only when a Transmettre_Confirmer text is set.
				if (Borland.Delphi.Units.System.ha(libimporterlep,"")!=0)
					cb_4 = !FboitesAutres.Units.FboitesAutres.BOITEAINFO(this, 0, "Confirmation", libimporterlep, "Non", "Oui", 0, 2);
				else
					cb_4 = false;
				if (cb_4 == false) {
					MettreUneExtensionLibelle = true;
					DernierVidage = false;
					int i = 1;
					int t5 = Liste2cc2?.Length ?? 0;
					n = i;
					if (t5>=n) {
						t5++;
						do {
							// DernierVidage is true only on the last menu and only when no general
							// executable run follows. MettreUneExtensionLibelle is true only for
							// the first VIDAGE call.
							if (n == Liste2cc2.Length && Borland.Delphi.Units.System.ha(NomicopiedilTravail, "")==0) {
								DernierVidage = true;
								}
							NomNum = Liste2cc2[n - 1];
							bz = libvalochamp2cc2[n - 1];
							if (cb_4 == false) {
								cb_4 = !VIDAGE(NomNum, bz, MettreUneExtensionLibelle, DernierVidage, false);
								}
							MettreUneExtensionLibelle = false;
							if (cb_4 == bb)
								break;
							n++;
							} while (!(n==t5));
						}
					// The general executable runs only if every VIDAGE call succeeded. It also
					// needs at least one StockInPDA_Data<c>.Dat of the selected characters to have
					// TAILLEFIC 0 or less. Afterwards LabelInfoBas is cleared and repainted.
					if (cb_4 == false && Borland.Delphi.Units.System.ha(NomicopiedilTravail,"")!=0) {
						cb_2 = false;
						int J = 1;
						int s = NomicopiedilTravail?.Length ?? 0;
						t = J;
						if (s>=t) {
							s++;
							do {
								NomFicComplet = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA_Data" + Borland.Delphi.Units.System.hj(NomicopiedilTravail[t - 1]) + ".Dat";
								if (fgeneral.Units.fgeneral.TAILLEFIC(NomFicComplet) <= 0) {
									cb_2 = true;
									break;
									}
								t++;
								} while (!(t==s));
							}
						if (cb_2 == bb) {
							VIDAGEFICDAT(true, "", "", 0, "", TrouveoupasPath, LISTEDATFAIL, NomFicMessunelignefin, Fin, false, true);
							LabelInfoBas.Text = "";
							LabelInfoBas.Update();
							}
						}
					}
				FpollPrincipal.Units.FpollPrincipal.POLLCO_DEBDHFIGE(false);
				}
			}
		else {
			FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", MessTot + "\n", "", 0, 0);
			}
		}
	}  


/// <summary>
/// Returns 1 after an "Idem &lt;label&gt;" message when proptype is 1, propIdem is not empty, and
/// its first character is not '0'. ha must also give 0 for inforet against XL_VALEURSIDEFINI of
/// that field. The label comes from Prop_Champ&lt;c&gt;Menu&lt;m&gt;_Libelle, with "Champ
/// &lt;c&gt;" as the fallback; every other case returns 0.
/// </summary>
internal int CONTROLECHAMPIDEM(char MenuNum, string propIdem, string inforet, int proptype) {
    int cID = 0;
    if (proptype == 1 && Borland.Delphi.Units.System.ha(propIdem, "")!=0) {
        char ChampNum = propIdem[0];  //Initiale
        if (ChampNum != '0' && Borland.Delphi.Units.System.ha(inforet, FPrin.Units.FPrin.XL_VALEURSIDEFINI(MenuNum, ChampNum))==0) {
            int iPropTemp = 0;
            string LibellePropCH = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Champ" + Borland.Delphi.Units.System.hj(ChampNum) + "Menu" + Borland.Delphi.Units.System.hj(MenuNum) + "_Libelle", ref iPropTemp);
            if (Borland.Delphi.Units.System.ha(LibellePropCH, "")==0)
                LibellePropCH = "Champ " + Borland.Delphi.Units.System.hj(ChampNum);
            FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Idem " + LibellePropCH, "", 0, 0);
            cID = 1;
            }
        }
    return cID;
    }
}
}
