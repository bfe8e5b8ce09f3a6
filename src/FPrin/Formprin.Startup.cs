using System;
using System.Windows.Forms;

namespace FPrin
{
	public partial class Formprin : Form
	{
		/// <summary>
		/// Chargement : déclarations générales puis mise en place de la fenêtre. La suite du
		/// lancement attend TimerLance, pour que la fenêtre et son logo soient déjà affichés.
		/// </summary>
		private void Formprin_Load(object sender, EventArgs e)
		{
			FDeclar.Units.FDeclar.INITDECLAR();
			INITIALISEFORM();
			TimerLance.Enabled = true;
		}

		/// <summary>
		/// Lancement, une seule fois : propriétés par défaut puis celles du .Ini, thème,
		/// affectations (même ordre que IMPORTERCONFIGURATION), puis le menu général.
		/// </summary>
		private void TimerLance_Tick(object sender, EventArgs e)
		{
			int CodeLecture = 0;
			TimerLance.Enabled = false;
			if (VG_FInit)
			{
				VG_FInit = false;
				LabelLectureIni.Text = "Initialisation en cours ...";
				LabelLectureIni.Update();
				PROPRIETESINIT();
				LabelLectureIni.Text = "Actualisation des propriétés ...";
				LabelLectureIni.Update();
				Fproprietes.Units.Fproprietes.OBJET_LITINI(FDeclar.Units.FDeclar.VG_GRepProg + "\\" + FDeclar.Units.FDeclar.VG_GNomFicIni, "StockInPDA");
				LIREINITHEME(true);
				LabelLectureIni.Text = "Activation de la configuration ...";
				LabelLectureIni.Update();
				fgeneral.Units.fgeneral.BACKLIGHT(true);
				AFFECTEHOTKEY(Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomConfig", ref CodeLecture));
				FPrin.Units.FPrin.AFFECTATIONTOUCHESFONCTION();
				FPrin.Units.FPrin.AFFECTATIONTELEPHONE(this);
				FPrin.Units.FPrin.AFFECTATIONSIGNATURE();
				FPrin.Units.FPrin.AFFECTATIONLASERWEDGE();
				FPrin.Units.FPrin.TESTEFICHIERSINTERNES();
				// Table des menus (lettres, fichiers internes) : les options Fichiers s'en servent
				// dès le menu général, avant tout Lancement.
				char MenuDemarrage = '0';
				string SequenceMenu0 = "";
				int OptionLancement = 0;
				DEFINITIONSLANCEMENT(ref MenuDemarrage, ref SequenceMenu0, ref OptionLancement);
				LabelLectureIni.Text = "";
				PictureBoxLancement.Visible = false;
				Panneaumenu.Visible = true;
				MENUAFFICHE(1);
			}
		}

		/// <summary>
		/// Demande d'arrêt de la transmission en cours ; le bouton ne reprend une nouvelle demande
		/// qu'après TimerToucheStop.
		/// </summary>
		private void BtnArretPollcom_Click(object sender, EventArgs e)
		{
			if (!VG_FStop)
			{
				VG_FStop = true;
				FPrin.Units.FPrin.ARRETPOLLCOM(1);
				TimerToucheStop.Enabled = true;
			}
		}

		private void TimerToucheStop_Tick(object sender, EventArgs e)
		{
			TimerToucheStop.Enabled = false;
			VG_FStop = false;
		}

		/// <summary>
		/// Vrai en version sans licence : Flicence renvoie alors son avis (VINFOV), vide ou saut de
		/// ligne seul sinon.
		/// </summary>
		internal bool VINFO()
		{
			string BufTmp = Flicence.Units.Flicence.VINFOV();
			return BufTmp.CompareTo("") != 0 && BufTmp.CompareTo("\n") != 0;
		}

		/// <summary>
		/// Trie sur place les enregistrements de LgEnreg caractères de PathNomFic sur la clef
		/// (PosCarDeb, LgInfo). Renvoie "" ou le message d'erreur.
		/// </summary>
		internal string TRIBULLESFIC(string PathNomFic, int LgEnreg, int PosCarDeb, int LgInfo)
		{
			string Result = "";
			byte CodeTri = FBase.Units.FBase.BF_TRIBULLESFIC(PathNomFic, "", LgEnreg, false, PosCarDeb, LgInfo, LabelInfoBas);
			if (CodeTri != 0)
			{
				Result = "Tri : Err " + CodeTri.ToString();
			}
			return Result;
		}

		/// <summary>
		/// Lecture de codes à barres, affichés avec leur type, jusqu'à l'annulation.
		/// </summary>
		internal void TESTCODEABARRES()
		{
			string CabLu;
			char TypeCab = '\0';
			do
			{
				TypeCab = '\0';
				CabLu = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.BOITESAISIECABSIMPLEPROMPTTYPE(this, 0, "Test Code à Barres", "Lisez un code", "", "", "", "", "", 0, 0, 1, 1, ref TypeCab);
				if (CabLu != "\0")
				{
					FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Test Code à Barres", CabLu + "\n\nType : " + TypeCab.ToString(), "", 0, 0);
				}
			}
			while (CabLu != "\0");
		}

		/// <summary>
		/// Prépare les menus de saisie au lancement : séquence des écrans communs, menus actifs
		/// rangés sous les lettres A à E (puis transmettre / importer du menu principal), options de
		/// chaque menu et table VG_GTabInfoMenu. Renvoie le nombre de menus actifs, -1 si la séquence
		/// des écrans communs est incohérente. MenuDemarrage : '0' sans fichier de saisie, la lettre
		/// du seul menu qui a un fichier, 'P' s'il y en a plusieurs. OptionLancement : nombre de menus
		/// dont la signature reste à faire au lancement.
		/// </summary>
		internal int DEFINITIONSLANCEMENT(ref char MenuDemarrage, ref string SequenceMenu0, ref int OptionLancement)
		{
			int Err = 0;
			int NbMenus = 0;
			int NbFic = 0;
			string PremSeq0 = "";
			string DernSeq0 = "";
			string Lettres = "ABCDEFG";
			System.Collections.Generic.List<string> TabEscape = new System.Collections.Generic.List<string>();
			MenuDemarrage = '0';
			SequenceMenu0 = "";
			OptionLancement = 0;
			string Msg = FPrin.Units.FPrin.LITPREMDERNSEQUENCEMENU0(ref PremSeq0, ref DernSeq0);
			if (Msg.CompareTo("") != 0)
			{
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", Msg, "", 0, 0);
				return -1;
			}
			SequenceMenu0 = FPrin.Units.FPrin.LITSEQUENCEMENU0();
			FPrin.Units.FPrin.VG_FSequenceMenu0 = SequenceMenu0;
			Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_Demarrage", PremSeq0);
			Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_Escape", DernSeq0);
			FPrin.Units.FPrin.DEFINITIONSSIGNATURE(SequenceMenu0);
			for (int N = 1; N <= 5; N++)
			{
				string M = "Prop_Menu" + N.ToString();
				string FI = "Prop_FichierInterneMenu" + N.ToString();
				string ListeEcrit = "";
				FDeclar.TInfoMenu Info = FDeclar.Units.FDeclar.VG_GTabInfoMenu[N];
				Info.PathNomficInterne = FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + N.ToString() + ".Dat";
				Info.IndexInterneActif = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(FI + "_IndexActif", ref Err);
				Info.DoublonInterdit = Info.IndexInterneActif && Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(FI + "_Doublon", ref Err);
				if (Info.IndexInterneActif)
				{
					Info.ListeIndexInterne = FDeclar.Units.FDeclar.TRADUITINDEXORDRE(Fproprietes.Units.Fproprietes.OBJET_LITVALEURLISTEORDRESUPPZERO(FI + "_Index", ref Err), ref ListeEcrit);
				}
				else
				{
					Info.ListeIndexInterne = FDeclar.Units.FDeclar.TRADUITINDEXORDRE("", ref ListeEcrit);
				}
				Info.ListeEcrit = ListeEcrit;
				// Champs communs (V, W) en tête de l'index
				int LgCommuns = 0;
				while (LgCommuns < Info.ListeIndexInterne.Length && (Info.ListeIndexInterne[LgCommuns] == 'V' || Info.ListeIndexInterne[LgCommuns] == 'W'))
				{
					LgCommuns++;
				}
				Info.ListeIndexInterneCommunsSiPrems = Info.ListeIndexInterne.Substring(0, LgCommuns);
				Info.RappelChampsCommuns = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(M + "_RappelCommuns", ref Err);
				Info.CompteurAff = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(M + "_Compteur", ref Err);
				Info.NbEnregAff = -1;
				Info.DernPosEnreg = 0;
				Info.MenuLettre = '?';
				Info.MenuOpt = "";
				if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(M + "_Actif", ref Err))
				{
					char L = Lettres[NbMenus];
					string ML = "Prop_Menu" + L.ToString();
					NbMenus++;
					Info.MenuLettre = L;
					Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE(ML + "_Num", N.ToString());
					Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE(ML + "_Libelle", Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(M + "_Libelle", ref Err));
					// Actions des options (MENUOPTMENUABCDE_OPT) : 1 saisie, 2 vidage, 3 suppression
					// du fichier, 4 visualisation, 5 import, 0 retour
					string Opt = "1";
					string[] Libelles = new string[9];
					Libelles[0] = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(M + "_SaisieLibelle", ref Err);
					if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(M + "_VidageVisible", ref Err))
					{
						Opt += "2";
					}
					if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(M + "_SuppFichierVisibilite", ref Err) > 1)
					{
						Opt += "3";
					}
					if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(M + "_VisuVisible", ref Err))
					{
						Opt += "4";
					}
					if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN(M + "_Importer_Actif", ref Err))
					{
						Opt += "5";
						Libelles[Opt.Length - 1] = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(M + "_Importer_Libelle", ref Err);
					}
					Opt += "0";
					Libelles[Opt.Length - 1] = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING(M + "_Retour", ref Err);
					TabEscape.Add(fgeneral.Units.fgeneral.MAJUS("MenuOpt_Menu" + L.ToString() + "_Opt" + Opt.Length.ToString()));
					Info.MenuOpt = Opt.PadRight(9, '-');
					for (int K = 1; K <= 9; K++)
					{
						Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE(ML + "_Opt" + K.ToString(), Libelles[K - 1] ?? "");
					}
					FDeclar.Units.FDeclar.VG_GTabInfoMenu[N] = Info;
					// Libellés vidage / suppression / visualisation selon la présence du fichier
					FPrin.Units.FPrin.RAFRAICHIRLIBELLESFICHIER(N.ToString()[0], L);
					if (FPrin.Units.FPrin.FICHIERINTERNEPRESENT(N.ToString()[0]))
					{
						NbFic++;
						MenuDemarrage = (NbFic == 1) ? L : 'P';
					}
					if (FDeclar.Units.FDeclar.VG_GTabInfoMenuSig[N - 1].SigActivation == 3 && FDeclar.Units.FDeclar.LITETATDATEMEM(N).CompareTo("") != 0)
					{
						OptionLancement++;
					}
				}
				else
				{
					FDeclar.Units.FDeclar.VG_GTabInfoMenu[N] = Info;
				}
			}
			// Options transmettre (8) et importer (9) du menu principal, sur les lettres suivantes
			int NbLettres = NbMenus;
			Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_Transmettre", "");
			if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenuPrin_Transmettre_Actif", ref Err))
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + Lettres[NbLettres].ToString() + "_Num", "8");
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + Lettres[NbLettres].ToString() + "_Libelle", Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuPrin_Transmettre_Libelle", ref Err));
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_Transmettre", Lettres[NbLettres].ToString());
				NbLettres++;
			}
			if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_MenuPrin_Importer_Actif", ref Err))
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + Lettres[NbLettres].ToString() + "_Num", "9");
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + Lettres[NbLettres].ToString() + "_Libelle", Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_MenuPrin_Importer_Libelle", ref Err));
				NbLettres++;
			}
			while (NbLettres < Lettres.Length)
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + Lettres[NbLettres].ToString() + "_Num", "");
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + Lettres[NbLettres].ToString() + "_Libelle", "");
				NbLettres++;
			}
			VG_FTabNomObjetEscape = TabEscape.ToArray();
			Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_NbMenus", NbMenus.ToString());
			return NbMenus;
		}
	}
}
