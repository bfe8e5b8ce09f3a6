/*
 * Checks pending signature dates for menus 1 to 5, converts an import key file into fixed records,
 * and spreads the current theme's colours to this form and to every box unit.
 * CONTROLESIGNATURELANCEMENT runs ACTIVATIONSIGNATUREMENUPRINCIPAL once, then ACTIVATIONSIGNATURE
 * for menus 1 to 5 with the same order string. Theme state lives in FDeclar. LIREINITHEME reads
 * the theme name and gradient flag from the properties and SAUVERINITHEME writes them. Both end in
 * APPLIQUERCOULEURS, which resolves the name to a table entry and stores the resolved name back.
 * The constructor sets the form flags, timers and labels before any of this runs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi;
using FPrin.Units;
using fgeneral.Units;
using FDeclar.Units;
using Fproprietes.Units;
using FboitesDiverses.Units;
using FboitesAutres.Units;
using FpollPrincipal.Units;
using FboitesSaisiesCabQte.Units;
using FboitesSaisiesCabSig.Units;
using Flicence.Units;
using fdateheure.Units;
using FfichierAffiche.Units;

namespace FPrin
{
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	public partial class Formprin : Form
	{
		internal struct TSignatureMenuMem
		{
			public string DateMem;
			public int ChampNumSigi;
		};
		
		internal struct TPositionChamp
		{
			public int PosDeb;
			public int PosLg;
			public bool PosRemo;
			public int PosTypeChamp;
			public int PosNbDeci;
			public int PosFormatPoint;
			public int PosMode;
			public int PosLgBourrage;
			public int PosTypeBourrage;
			public int PosSupCar;
			public int Posencadrement;
			public int PosClef;
			public int PosLgClef;
			public int PosNumClef;
			public int PosNumClefBis;
			public int PosClefRechDeb;
			public int PosClefRechNb;
			public char PosClefRechSep;
			public string PosXLibelle;
			public string PosXAnnexe;
		};
		
		// Demande d'arrêt des transmissions en cours (BtnArretPollcom, TimerToucheStop)
		internal bool VG_FStop;
		// Lancement pas encore fait (TimerLance)
		internal bool VG_FInit;
		// Propriétés modifiées, à sauver par ECRITINI
		internal bool VG_FModifProp;
		// Avis "Version sans licence" pas encore affiché
		internal bool VG_FPremRemoAffiche;
		// Haut des boutons du menu, sous le titre
		internal int VG_FMenuTop;
		// Noms d'options (majuscules) qui valent Retour (MENUOPTIONESCAPE)
		internal string[] VG_FTabNomObjetEscape;
		
		
		/******************************************************/
		/// <summary>
		/// ACTIVATIONSIGNATUREMENUPRINCIPAL
		/// </summary>
		internal int ACTIVATIONSIGNATUREMENUPRINCIPAL(bool InitLct, string OrdreDem0)
		{
			int Result = 0;
			// N stays 0 unless AFFICHERSIGNATURE is reached, so the caller gets 0 whenever no
			// signature screen was shown.
			int N = 0;
			// Cursor menu and field for the signature screen, taken from the first menu kept in
			// the first pass. 0 means no menu qualified, and the next two passes are then skipped.
			int CXCurseur = 0;
			int CYCurseur = 0;
			int CptM = 1;
			
			// One slot per menu, indexed CptM - 1. A slot with an empty DateMem is skipped by the
			// later passes.
			Formprin.TSignatureMenuMem[]
			TF = new Formprin.TSignatureMenuMem[5];
			// First pass, over menus 1 to 5: the loop ends when CptM reaches 6.
			do
			{
				TF[CptM - 1].DateMem = "";
				TF[CptM - 1].ChampNumSigi = 0;
				int NumMenu = CptM;
				string BufDate = FDeclar.Units.FDeclar.LITETATDATEMEM(NumMenu);
				// A menu with no stored date is left untouched.
				if (System.String.CompareOrdinal(BufDate, "") != 0)
				{
					bool DateAVider = false;
					if (!FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[NumMenu - 1].MenuActif)
					{
						DateAVider = true;
					}
					else
					{
						int BufSigNum = FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[NumMenu - 1].SigChampNum;
						// A field number outside 1..5 makes the stored date unusable, so it is
						// cleared like that of an inactive menu.
						if (BufSigNum <= 0 || BufSigNum > 5)
						{
							DateAVider = true;
						}
						else
						{
							// Only activation 3 enters the date into TF. A valid menu with another
							// activation keeps its stored date in the file but takes no part in
							// the later passes.
							if (FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[NumMenu - 1].SigActivation == 3)
							{
								TF[CptM - 1].DateMem = BufDate;
								TF[CptM - 1].ChampNumSigi = BufSigNum;
								// Only the lowest-numbered qualifying menu sets the cursor. For
								// example, with menus 2 and 4 qualifying on fields 3 and 1, the
								// cursor is (2, 3).
								if (CXCurseur == 0)
								{
									CXCurseur = NumMenu;
									CYCurseur = BufSigNum;
								}
							}
						}
					}
					if (DateAVider == true)
					{
						FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDEI(NumMenu);
					}
				}
				CptM = CptM + 1;
			}
			while (!(CptM == 6));
			
			// Second pass: each kept date is checked for modified records while a message box
			// stays open.
			if (CXCurseur > 0 && CYCurseur > 0)
			{
				bool FErreur = false;
				int NMaj = 0;
				FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, 0, "\nRecherche des Enregistrements Modifi\u00E9s", 0, 1, 1);
				CptM = 1;
				do
				{
					int NumMenu = CptM;
					string BufDate = TF[NumMenu - 1].DateMem;
					if (System.String.CompareOrdinal(BufDate, "") != 0)
					{
						byte RetMaj = RECHERCHEMAJSIGNATURE(NumMenu, BufDate, false);
						// A return of 1 counts the menu. Any other return drops it from TF: 2 is
						// an error, and every other value clears the stored date.
						if (RetMaj == 1)
						{
							NMaj = NMaj + 1;
						}
						else
						{
							TF[CptM - 1].DateMem = "";
							if (RetMaj == 2)
							{
								FErreur = true;
								fgeneral.Units.fgeneral.MSGBOX("RECHERCHEMAJSIGNATURE=2 MenuNum=" + NumMenu.ToString());
							}
							else
							{
								FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDEI(NumMenu);
							}
						}
					}
					// An error stops the pass at once. The later menus stay in TF unchecked, and
					// the signature screen is then skipped because FErreur is set.
					if (FErreur == true)
					{
						break;
					}
					CptM = CptM + 1;
				}
				while (!(CptM == 6));
				
				// Closes the box opened before the pass, after a 1000 delay.
				FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERMEDELAI(1000);
				
				// The signature screen is shown only if at least one menu returned 1 and no error
				// occurred.
				if (NMaj > 0 && FErreur == false)
				{
					string FichSigi = "";
					string BufHeure = "";
					bool SaisieTerminee = false;
					do
					{
						FichSigi = "";
						BufHeure = "";
						N = AFFICHERSIGNATURE(InitLct, CXCurseur, CYCurseur, true, ref FichSigi, ref BufHeure, OrdreDem0);
						SaisieTerminee = true;
						// At launch (InitLct) a return of 1 is refused: the user is told the
						// signature must be validated and the screen is shown again. Outside
						// launch, any return ends the loop.
						if (InitLct == true && N == 1)
						{
							SaisieTerminee = false;
							FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Vous devez obligatoirement valider vos informations de Signature", "", 0, 0);
						}
						
					} while (!(SaisieTerminee == true));
					// Only a return of 2 writes the signature. The menus still in TF are then
					// processed in order, and each runs GENEREMAJSIGNATURE only after
					// ENREGFICSIGNATURE succeeds.
					if (N == 2)
					{
						FboitesDiverses.Units.FboitesDiverses.BOITEMSGOUVRE(this, 0, "\nMise \u00E0 jour des Enregistrements", 0, 1, 1);
						CptM = 1;
						do
						{
							int NumMenu = CptM;
							string BufDate = TF[NumMenu - 1].DateMem;
							int BufSigNum = TF[NumMenu - 1].ChampNumSigi;
							if (System.String.CompareOrdinal(BufDate, "") != 0)
							{
								string BufCodeM = "";
								if (FPrin.Units.FPrin.ENREGFICSIGNATURE(NumMenu, FichSigi, BufHeure, ref BufCodeM))
								{
									byte RetMaj = GENEREMAJSIGNATURE(NumMenu, BufSigNum, BufDate, BufCodeM, false);
									// 0 clears that menu's stored date. Any other return leaves
									// the date in place, so it is found again on the next check;
									// only 2 is reported.
									if (RetMaj == 0)
									{
										FDeclar.Units.FDeclar.ECRITFICDATEMEMVIDEI(NumMenu);
									}
									else
									{
										if (RetMaj == 2)
										{
											fgeneral.Units.fgeneral.MSGBOX("GENEREMAJSIGNATURE=2 MenuNum=" + NumMenu.ToString());
										}
									}
								}
								else
								{
									fgeneral.Units.fgeneral.MSGBOX("ENREGFICSIGNATURE=false MenuNum=" + NumMenu.ToString());
								}
							}
							CptM = CptM + 1;
						}
						while (!(CptM == 6));
						FboitesDiverses.Units.FboitesDiverses.BOITEMSGFERMEDELAI(1000);
					}
				}
			}
			Result = (int) (N);
			return Result;
		}
		
		
		/******************************************************/
		/// <summary>
		/// CONTROLESIGNATURELANCEMENT
		/// </summary>
		internal void CONTROLESIGNATURELANCEMENT(string SequenceMenu0)
		{
			int CptM = 0;
			
			// The order string is derived once and passed to every call below.
			string BufOrdreDem0 = FPrin.Units.FPrin.RENVORDREDEM0(SequenceMenu0);
			
			// The main-menu check comes first; its returned value is not used here.
			ACTIVATIONSIGNATUREMENUPRINCIPAL(true, BufOrdreDem0);
			CptM = 1;
			// Then ACTIVATIONSIGNATURE runs once for each menu, 1 to 5.
			do
			{
				ACTIVATIONSIGNATURE(true, CptM, true, BufOrdreDem0);
				CptM = CptM + 1;
			}
			while (!(CptM == 6));
			
		}
		
		
		/******************************************************/
		/// <summary>
		/// CONVERTIRFICHIERSLIBELLE
		/// </summary>
		internal string CONVERTIRFICHIERSLIBELLE(int cptClef, Label labelinfo)
		{
			// Stays empty when cptClef is outside 1..8, since no conversion is run then.
			string Result = "";
			
			int PosAnnexeOld = 0;
			int ConvLgEnreg = 0;
			int ConvPosAnnexe = 0;
			int ConvLgAnnexe = 0;
			
			if (cptClef > 0 && cptClef <= 8)
			{
				int NumClef = cptClef;
				// The source and converted file names both live in the import folder
				// VG_GRepImport. Both come from the same key entry, NumClef - 1.
				string BufConvNomClef = FDeclar.Units.FDeclar.VG_GRepImport + "\\" + FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].NomficClef;
				string BufConvNomficClef = FDeclar.Units.FDeclar.VG_GRepImport + "\\" + FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ConvNomficClef;
				bool BufConvAnnexeActif = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].AnnexeActif;
				bool BufConvTri = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ConvTri;
				bool BufConvSupDoublons = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ConvSupDoublons;
				char BufConvSeparateur = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ConvSeparateur;
				int BufConvClefPosNum = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ConvClefPosNum;
				int BufConvLibellePosNum = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ConvLibellePosNum;
				// With the annexe off, its position, old position and length are all passed as 0.
				if (BufConvAnnexeActif == true)
				{
					ConvPosAnnexe = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ConvAnnexePosNum;
				}
				else
				{
					ConvPosAnnexe = 0;
				}
				ConvLgEnreg = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].LgEnreg;
				int BufClefBourrage = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].ClefBourrage;
				// The key and the label both start at position 1 of the fixed record.
				int IPosFClef = 1;
				int IPosFLibelle = 1;
				int BufClefPos = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].Clefpos;
				int BufClefLg = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].Cleflg;
				int BufLibellePos = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].LibellePos;
				int BufLibelleLg = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].Libellelg;
				if (BufConvAnnexeActif == true)
				{
					PosAnnexeOld = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].AnnexePos;
					ConvLgAnnexe = FDeclar.Units.FDeclar.VG_GTabInfoImportLib[NumClef - 1].AnnexeLg;
				}
				else
				{
					PosAnnexeOld = 0;
					ConvLgAnnexe = 0;
				}
				
				// The result is whatever CONVERTIRFICHIERVARENFIXE returns, with the label passed
				// in for its display.
				Result = (string) (FDeclar.Units.FDeclar.CONVERTIRFICHIERVARENFIXE(labelinfo, true, BufConvNomficClef, BufConvNomClef, BufConvTri, BufConvSupDoublons, BufConvSeparateur, BufConvClefPosNum, BufConvLibellePosNum, ConvPosAnnexe, ConvLgEnreg, BufClefBourrage, IPosFClef, IPosFLibelle, BufClefPos, BufClefLg, BufLibellePos, BufLibelleLg, PosAnnexeOld, ConvLgAnnexe));
			}
			
			return Result;
		}
		
		
		/******************************************************/
		/// <summary>
		/// APPLIQUERCOULEURS
		/// </summary>
		internal void APPLIQUERCOULEURS(bool debut)
		{
			FDeclar.TTheme Th;
			int NcThemeCourant = 0;
			System.Drawing.Color OKColor = default(System.Drawing.Color);
			
			// Looks the current theme name up in the theme table. A negative index falls back to
			// entry 0.
			FDeclar.Units.FDeclar.RECHERCHEUNTHEME(FDeclar.Units.FDeclar.VG_GNomThemeCourant, ref NcThemeCourant);
			if (NcThemeCourant < 0)
			{
				NcThemeCourant = 0;
			}
			
			// The name of the theme actually used is written back and stored with ECRITTHEMEMEM.
			// An unknown name is thereby replaced by entry 0's name.
			Th = FDeclar.Units.FDeclar.VG_GTabThemes[NcThemeCourant];
			FDeclar.Units.FDeclar.VG_GNomThemeCourant = Th.nom;
			FDeclar.Units.FDeclar.ECRITTHEMEMEM(FDeclar.Units.FDeclar.VG_GNomThemeCourant);
			
			// Only theme 0 may have its background overridden by VG_GGeneralFondLancement, and
			// only when that colour is not Empty.
			if (NcThemeCourant == 0)
			{
				if (FDeclar.Units.FDeclar.VG_GGeneralFondLancement != System.Drawing.Color.Empty)
				{
					OKColor = FDeclar.Units.FDeclar.VG_GGeneralFondLancement;
				}
				else
				{
					OKColor = Th.GeneralFond;
				}
			}
			else
			{
				OKColor = Th.GeneralFond;
			}
			// The form background is copied to its labels and panels so they blend with it.
			this.BackColor = OKColor;
			
			LabelInfoHaut.BackColor = this.BackColor;
			LabelInfoBas.BackColor = this.BackColor;
			LabelLectureIni.BackColor = this.BackColor;
			PanneauPollcom.BackColor = this.BackColor;
			LabelEnCoursPollcom.BackColor = this.BackColor;
			LabelCompteurPollcom.BackColor = this.BackColor;
			LabelInfoPollcom.BackColor = this.BackColor;
			LabelFont.BackColor = this.BackColor;
			Panneaumenu.BackColor = this.BackColor;
			// The launch picture is reloaded only at start and only while it is visible. The
			// folder icon is reloaded on every call.
			if (debut && PictureBoxLancement.Visible == true)
			{
				fgeneral.Units.fgeneral.CHARGEIMAGEPICTUREBOXTRANSPARENT(this, PictureBoxLancement, "cyvilix-dalnevo-223x86-transparent.bmp");
			}
			fgeneral.Units.fgeneral.CHARGEIMAGEPICTUREBOXTRANSPARENT(this, PictureBoxDossier, "Dossier16x16.bmp");
			
			// From here on, the theme is pushed into each box unit's colour setters: background,
			// buttons, input, then title background and text. Each theme field goes to the same
			// role in every unit.
			FpollPrincipal.Units.FpollPrincipal.POLLCO_FONDBACKCOLOR(2, this.BackColor);
			FpollPrincipal.Units.FpollPrincipal.POLLCO_BOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			FpollPrincipal.Units.FpollPrincipal.POLLCO_INPUTBACKCOLOR(2, Th.InputFond);
			
			BtnArretPollcom.BackColor = Th.SaisiesBoutons;
			
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSEBOUTONSMENUGRADIENT(2, FDeclar.Units.FDeclar.VG_GMenusGradient);
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSEBOUTONSMENUBACKCOLOR(2, Th.MenusFond);
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSEBOUTONSMENULABELCOLOR(2, Th.MenusLabelCol);
			
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSEFONDBACKCOLOR(2, Th.SaisiesFond);
			FboitesAutres.Units.FboitesAutres.BOITEAUTRESFONDBACKCOLOR(2, Th.SaisiesFond);
			FListeChoix.Units.FListeChoix.BOITELISTECHOIXFONDBACKCOLOR(2, Th.SaisiesFond);
			FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABFONDBACKCOLOR(2, Th.SaisiesFond);
			FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABQTEFONDBACKCOLOR(2, Th.SaisiesFond);
			FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGFONDBACKCOLOR(2, Th.SaisiesFond);
			fdateheure.Units.fdateheure.BOITEDATEHEUREFONDBACKCOLOR(2, Th.SaisiesFond);
			Flicence.Units.Flicence.BOITELICENCEFONDBACKCOLOR(2, Th.SaisiesFond);
			
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSEBOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			FboitesAutres.Units.FboitesAutres.BOITEAUTRESBOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			FListeChoix.Units.FListeChoix.BOITELISTECHOIXBOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABQTEBOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGBOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			fdateheure.Units.fdateheure.BOITEDATEHEUREBOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			Flicence.Units.Flicence.BOITELICENCEBOUTONSBACKCOLOR(2, Th.SaisiesBoutons);
			
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSEINPUTBACKCOLOR(2, Th.InputFond);
			FListeChoix.Units.FListeChoix.BOITELISTECHOIXINPUTBACKCOLOR(2, Th.InputFond);
			FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABINPUTBACKCOLOR(2, Th.InputFond);
			FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABQTEINPUTBACKCOLOR(2, Th.InputFond);
			FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGINPUTBACKCOLOR(2, Th.InputFond);
			fdateheure.Units.fdateheure.BOITEDATEHEUREINPUTBACKCOLOR(2, Th.InputFond);
			Flicence.Units.Flicence.BOITELICENCEINPUTBACKCOLOR(2, Th.InputFond);
			FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHEINPUTBACKCOLOR(2, Th.InputFond);
			FTouches.Units.FTouches.BOITETOUCHESINPUTBACKCOLOR(2, Th.InputFond);
			
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSETITREBACKCOLOR(2, Th.TitreFond);
			FboitesDiverses.Units.FboitesDiverses.BOITEDIVERSETITRECOLOR(2, Th.TitreCol);
			FboitesAutres.Units.FboitesAutres.BOITEAUTRESTITREBACKCOLOR(2, Th.TitreFond);
			FboitesAutres.Units.FboitesAutres.BOITEAUTRESTITRECOLOR(2, Th.TitreCol);
			FListeChoix.Units.FListeChoix.BOITELISTECHOIXTITREBACKCOLOR(2, Th.TitreFond);
			FListeChoix.Units.FListeChoix.BOITELISTECHOIXTITRECOLOR(2, Th.TitreCol);
			FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABTITREBACKCOLOR(2, Th.TitreFond);
			FBoitesListeCab.Units.FBoitesListeCab.BOITELISTECABTITRECOLOR(2, Th.TitreCol);
			FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABQTETITREBACKCOLOR(2, Th.TitreFond);
			FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABQTETITRECOLOR(2, Th.TitreCol);
			FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGTITREBACKCOLOR(2, Th.TitreFond);
			FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGTITRECOLOR(2, Th.TitreCol);
			fdateheure.Units.fdateheure.BOITEDATEHEURETITREBACKCOLOR(2, Th.TitreFond);
			fdateheure.Units.fdateheure.BOITEDATEHEURETITRECOLOR(2, Th.TitreCol);
			Flicence.Units.Flicence.BOITELICENCETITREBACKCOLOR(2, Th.TitreFond);
			Flicence.Units.Flicence.BOITELICENCETITRECOLOR(2, Th.TitreCol);
			FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHETITREBACKCOLOR(2, Th.TitreFond);
			FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHETITRECOLOR(2, Th.TitreCol);
			FTouches.Units.FTouches.BOITETOUCHESTITREBACKCOLOR(2, Th.TitreFond);
			FTouches.Units.FTouches.BOITETOUCHESTITRECOLOR(2, Th.TitreCol);
			
			// The signature colour comes from VG_GSigCol, not from the theme.
			FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISIECABSIGCOLOR(2, FDeclar.Units.FDeclar.VG_GSigCol);
		}
		
		
		/******************************************************/
		/// <summary>
		/// SAUVERINITHEME
		/// </summary>
		internal void SAUVERINITHEME()
		{
			
			// An empty theme name is stored as the default theme name.
			if (System.String.CompareOrdinal(FDeclar.Units.FDeclar.VG_GNomThemeCourant, "") == 0)
			{
				FDeclar.Units.FDeclar.VG_GNomThemeCourant = "Th\u00E8me par d\u00E9faut";
			}
			Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_ThemeCourant", FDeclar.Units.FDeclar.VG_GNomThemeCourant);
			
			// The gradient flag is written as the text "0" or "1".
			if (!FDeclar.Units.FDeclar.VG_GMenusGradient)
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_MenusGradient", "0");
			}
			else
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_MenusGradient", "1");
			}
			
			// Colours are reapplied without the launch picture (debut false).
			APPLIQUERCOULEURS(false);
		}
		
		
		/******************************************************/
		/// <summary>
		/// LIREINITHEME
		/// </summary>
		internal void LIREINITHEME(bool Debut)
		{
			
			int CValid = 0;
			string INoThemeCourant = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_ThemeCourant", ref CValid);
			// A missing or empty property gives the default theme name. APPLIQUERCOULEURS falls
			// back to entry 0 if no theme has that name.
			if (System.String.CompareOrdinal(INoThemeCourant, "") == 0)
			{
				INoThemeCourant = "Th\u00E8me par d\u00E9faut";
			}
			FDeclar.Units.FDeclar.VG_GNomThemeCourant = INoThemeCourant;
			
			// The gradient flag is set before APPLIQUERCOULEURS, which passes it to the menu
			// buttons.
			FDeclar.Units.FDeclar.VG_GMenusGradient = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenusGradient", ref CValid);
			
			APPLIQUERCOULEURS(Debut);
		}
		
		/// <summary>
		/// The default constructor.
		/// </summary>
		public Formprin()
		:
			base()
		{
			// The controls must exist before the lines below set the timers, panels and labels.
			InitializeComponent();
			
			// Disable automatic control resizing
			AutoScale = false;
			// Init factice VARIABLES UNIVERSELLES
			VG_FStop = false;
			// VG_FInit true marks the launch as not yet done.
			VG_FInit = true;
			VG_FModifProp = false;
			// True until the unlicensed-version notice has been shown once.
			VG_FPremRemoAffiche = true;
			
			// The menu buttons start 24 below the top, under the title.
			VG_FMenuTop = 24;
			VG_FTabNomObjetEscape = null;
			
			FPrin.Units.FPrin.VG_FMenuEntree = 0;
			TimerLance.Enabled = false;
			// The launch timer is created disabled. It waits 500 on a PDA and 1000 otherwise.
			if (fgeneral.Units.fgeneral.TPPDA())
			{
				TimerLance.Interval = (int) (500);
			}
			else
			{
				TimerLance.Interval = (int) (1000);
			}
			// The stop-key timer is also disabled, with an interval of 1500.
			TimerToucheStop.Enabled = false;
			TimerToucheStop.Interval = (int) (1500);
			
			PanneauPollcom.Visible = false;
			PictureBoxDossier.Visible = false;
			
			LabelInfoHaut.Text = "";
			LabelInfoBas.Text = "";
			
			// With KeyPreview the form receives key events before its focused control.
			KeyPreview = true;
		}
	}
}
