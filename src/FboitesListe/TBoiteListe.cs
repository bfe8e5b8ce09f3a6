using System;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

namespace FboitesListe
{
	/// <summary>
	/// Liste déroulante (ListView) posée dans un Panel, qui affiche un fichier à enregistrements
	/// de longueur fixe : une ligne de la liste par ligne du fichier, dans l'ordre du fichier.
	/// Les colonnes viennent d'une structure texte :
	///   ["!"] typestruct "|" champ "|" champ ...
	/// où un champ est soit un nombre seul (caractères sautés, non affichés), soit
	///   LgChamp,Defaut,bourrage,prefixe,suffixe,NoCol,LargCol,debourrage,libelle[,Alignement]
	/// (l'ordre de TchampStruct1). NoCol 0 : champ non affiché ; NoCol n : colonne n de la liste.
	/// La longueur d'une ligne du fichier est la somme des LgChamp.
	/// </summary>
	public class TBoiteListe
	{
		public ListView ListViewBoite;
		public bool FocusSurInit;
		public bool FocusSurRecharge;
		public event TEnterEscAppui OnEnterEscAppui;
		public event TItemSelect OnItemSelect;
		public event TSuppAppui OnSuppAppui;

		internal Label FLabelActivite;
		internal string FPathNomfic;
		internal int FLgLig;
		internal int FTypeStruct;
		internal TchampListview[] FTabCol;
		internal TNomenclature1[] FTabNomenclature;
		internal bool FDejaInit;

		public TBoiteListe(Panel XPanel, int Gauche, int Haut, int Largeur, int Hauteur, Font XFont, Label XLabelActivite)
		{
			ListViewBoite = new ListView();
			ListViewBoite.View = View.Details;
			ListViewBoite.MultiSelect = false;
			ListViewBoite.HideSelection = false;
			ListViewBoite.Bounds = new Rectangle(Gauche, Haut, Largeur, Hauteur);
			if (XFont != null) ListViewBoite.Font = XFont;
			ListViewBoite.KeyDown += new KeyEventHandler(ListViewBoite_KeyDown);
			ListViewBoite.SelectedIndexChanged += new EventHandler(ListViewBoite_SelectedIndexChanged);
			XPanel.Controls.Add(ListViewBoite);
			FLabelActivite = XLabelActivite;
			FPathNomfic = "";
			FLgLig = 0;
			FTypeStruct = 0;
			FTabCol = new TchampListview[0];
			FTabNomenclature = new TNomenclature1[0];
			FDejaInit = false;
			FocusSurInit = false;
			FocusSurRecharge = false;
		}

		/// <summary>
		/// Charge le fichier dans la liste. Retourne "" si au moins une ligne est chargée, "\u0001"
		/// si le fichier n'existe pas, "\0" si le fichier est vide (l'appelant l'efface), sinon un
		/// message d'erreur. Posligfic (1..) est la ligne du fichier sélectionnée et rendue visible.
		/// CouleursColfic, posselect et Reserve ne sont pas lus (tous les appelants passent "", -1 ou
		/// -2, et "").
		/// </summary>
		public string BOITELISTEINIT(string PathNomfic, string Structfic, string CouleursColfic, string Nomenclature, int Posligfic, int posselect, bool EnteteVisible, bool LigneEntiere, string Reserve, bool AjusteColonnes, Color CouleurFond)
		{
			string result = "";
			System.IO.FileStream fic = null;
			int nbligfic = 0;
			int i = 0;
			int col = 0;
			bool focus = FDejaInit ? FocusSurRecharge : FocusSurInit;
			FDejaInit = true;
			FPathNomfic = PathNomfic;
			ListViewBoite.BeginUpdate();
			ListViewBoite.Items.Clear();
			ListViewBoite.Columns.Clear();
			ListViewBoite.FullRowSelect = LigneEntiere;
			if (EnteteVisible) ListViewBoite.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			else ListViewBoite.HeaderStyle = ColumnHeaderStyle.None;
			if (CouleurFond != Color.Empty) ListViewBoite.BackColor = CouleurFond;
			if (FLabelActivite != null) FLabelActivite.Text = "";
			CHARGESTRUCTURE(Structfic);
			CHARGENOMENCLATURE(Nomenclature);
			if (FTabCol.Length == 0) result = "Structure de fichier incorrecte";
			else
			{
				if (fgeneral.Units.fgeneral.TAILLEFIC(PathNomfic) < 0) result = "\u0001";
				else
				{
					nbligfic = FboitesListe.Units.FboitesListe.OUVREFICSTREAM(PathNomfic, FLgLig, ref fic, 0, 0);
					if (nbligfic == 0) result = "\0";
					else if (nbligfic < 0) result = "Erreur Fichier : " + nbligfic.ToString();
				}
			}
			// Colonnes 1..NoCol maxi : une colonne sans champ reste vide et de largeur 0, pour que
			// la colonne n de la liste soit toujours le champ NoCol n.
			int nbcol = 0;
			for (i = 0; i < FTabCol.Length; i++)
				if (FTabCol[i].NoCol > nbcol) nbcol = FTabCol[i].NoCol;
			int[] largeurs = new int[nbcol];
			string[] libelles = new string[nbcol];
			byte[] alignements = new byte[nbcol];
			Graphics g = ListViewBoite.CreateGraphics();
			for (i = 0; i < FTabCol.Length; i++)
			{
				col = FTabCol[i].NoCol - 1;
				libelles[col] = FTabCol[i].Libelle;
				alignements[col] = FTabCol[i].Alignement;
				if (EnteteVisible && FTabCol[i].Largcol > 0)
					largeurs[col] = (int) g.MeasureString(FTabCol[i].Libelle ?? "", ListViewBoite.Font).Width + 8;
			}
			if (nbligfic > 0)
			{
				byte[] tablo = new byte[FLgLig];
				string[] cellules = new string[nbcol];
				try
				{
					for (int lig = 1; lig <= nbligfic; lig++)
					{
						if (fic.Read(tablo, 0, FLgLig) != FLgLig)
						{
							result = "Erreur de lecture du Fichier";
							break;
						}
						string ligne = Borland.Delphi.Units.System.StringOf(tablo);
						for (col = 0; col < nbcol; col++) cellules[col] = "";
						for (i = 0; i < FTabCol.Length; i++)
						{
							col = FTabCol[i].NoCol - 1;
							cellules[col] = VALEURAFFICHEE(FTabCol[i], ligne);
							if (FTabCol[i].Largcol > 0)
							{
								int l = (int) g.MeasureString(cellules[col], ListViewBoite.Font).Width + 8;
								if (l > largeurs[col]) largeurs[col] = l;
							}
						}
						ListViewItem item = new ListViewItem(cellules[0]);
						for (col = 1; col < nbcol; col++) item.SubItems.Add(cellules[col]);
						ListViewBoite.Items.Add(item);
					}
				}
				catch (Exception ex)
				{
					object exobj = (ex is RuntimeWrappedException) ? ((RuntimeWrappedException) ex).WrappedException : ex;
					Borland.Delphi.Units.System.ExceptObject = exobj;
					result = "Erreur de lecture dans le Fichier";
					Borland.Delphi.Units.System.ExceptObject = null;
				}
				fic.Close();
				fic = null;
			}
			g.Dispose();
			for (col = 0; col < nbcol; col++)
			{
				int largeur = 0;
				for (i = 0; i < FTabCol.Length; i++)
					if (FTabCol[i].NoCol == col + 1 && FTabCol[i].Largcol > 0) largeur = Math.Min(largeurs[col], FTabCol[i].Largcol);
				fgeneral.Units.fgeneral.LISTVIEWAJOUTCOLONNE(ListViewBoite, libelles[col] ?? "", largeur, alignements[col], col == 0);
			}
			if (AjusteColonnes) fgeneral.Units.fgeneral.LISTVIEWAJUSTE(ListViewBoite, true);
			ListViewBoite.EndUpdate();
			BOITELISTEVISLIGNEFIC(Posligfic);
			if (focus) BOITELISTEFOCUS();
			return result;
		}

		/// <summary>
		/// Lit la structure : FTypeStruct, FLgLig (somme des longueurs) et FTabCol (champs affichés,
		/// NoCol > 0). Une structure incorrecte laisse FTabCol vide.
		/// </summary>
		internal void CHARGESTRUCTURE(string Structfic)
		{
			FTabCol = new TchampListview[0];
			FLgLig = 0;
			FTypeStruct = 0;
			string S = Structfic ?? "";
			if (S.StartsWith("!")) S = S.Substring(1);
			string[] champs = S.Split('|');
			int code = 0;
			FTypeStruct = Borland.Delphi.Units.System.ge(champs[0], ref code);
			if (code != 0) return;
			int poschamp = 1;
			int nochamp = 0;
			System.Collections.Generic.List<TchampListview> tabcol = new System.Collections.Generic.List<TchampListview>();
			for (int i = 1; i < champs.Length; i++)
			{
				if (Borland.Delphi.Units.System.ha(champs[i], "") == 0) continue;
				string[] v = champs[i].Split(',');
				TchampListview c = new TchampListview();
				c.LgChamp = Borland.Delphi.Units.System.ge(v[0], ref code);
				if (code != 0 || c.LgChamp <= 0) return;
				c.poschamp = poschamp;
				poschamp = poschamp + c.LgChamp;
				nochamp++;
				if (v.Length < 9) continue; // caractères sautés
				c.NoChampFic = nochamp;
				c.NoCol = Borland.Delphi.Units.System.ge(v[5], ref code); if (code != 0) c.NoCol = 0;
				c.Largcol = Borland.Delphi.Units.System.ge(v[6], ref code); if (code != 0) c.Largcol = 0;
				c.debourrage = Borland.Delphi.Units.System.ge(v[7], ref code); if (code != 0) c.debourrage = 0;
				c.Libelle = v[8];
				if (v.Length > 9) { c.Alignement = Borland.Delphi.Units.System.gc(v[9], ref code); if (code != 0) c.Alignement = 0; }
				if (c.NoCol > 0) tabcol.Add(c);
			}
			FLgLig = poschamp - 1;
			FTabCol = tabcol.ToArray();
		}

		/// <summary>
		/// Lit les valeurs de choix (débourrage 19) : "1|" puis, par colonne et terminé par \u0001,
		/// NoCol \u0002 ValeurAfficheDefaut puis des \u0002 ValeurFic \u0003 ValeurAffiche.
		/// </summary>
		internal void CHARGENOMENCLATURE(string Nomenclature)
		{
			System.Collections.Generic.List<TNomenclature1> tab = new System.Collections.Generic.List<TNomenclature1>();
			string S = Nomenclature ?? "";
			int p = S.IndexOf('|');
			if (p >= 0) S = S.Substring(p + 1);
			foreach (string uncol in S.Split('\u0001'))
			{
				string[] v = uncol.Split('\u0002');
				int code = 0;
				int nocol = Borland.Delphi.Units.System.ge(v[0], ref code);
				if (code != 0 || nocol <= 0 || v.Length < 2) continue;
				for (int i = 2; i < v.Length; i++)
				{
					TNomenclature1 n = new TNomenclature1();
					n.NoCol = nocol;
					n.ValeurAfficheDefaut = v[1];
					int q = v[i].IndexOf('\u0003');
					if (q < 0) { n.ValeurFic = v[i]; n.ValeurAffiche = v[i]; }
					else { n.ValeurFic = v[i].Substring(0, q); n.ValeurAffiche = v[i].Substring(q + 1); }
					tab.Add(n);
				}
			}
			FTabNomenclature = tab.ToArray();
		}

		/// <summary>
		/// Texte d'un champ tel qu'affiché : coupé au \0 de fin de chaîne (structure 2), débourré, et
		/// pour le débourrage 19 remplacé par le libellé du choix.
		/// </summary>
		internal string VALEURAFFICHEE(TchampListview Champ, string Ligne)
		{
			string valeur = Ligne.Substring(Champ.poschamp - 1, Champ.LgChamp);
			if (FTypeStruct == 2) valeur = FDeclar.Units.FDeclar.DEFORMATDAT(valeur);
			if (Champ.debourrage != 19) return FListeChoix.Units.FListeChoix.DEBOURRE(valeur, Champ.debourrage);
			valeur = fgeneral.Units.fgeneral.SUPESPACE(valeur, 0);
			string defaut = null;
			for (int i = 0; i < FTabNomenclature.Length; i++)
			{
				if (FTabNomenclature[i].NoCol != Champ.NoCol) continue;
				if (Borland.Delphi.Units.System.ha(FTabNomenclature[i].ValeurFic, valeur) == 0) return FTabNomenclature[i].ValeurAffiche;
				defaut = FTabNomenclature[i].ValeurAfficheDefaut;
			}
			if (Borland.Delphi.Units.System.ha(defaut, "") != 0) return defaut;
			return valeur;
		}

		public void BOITELISTEFOCUS()
		{
			ListViewBoite.Focus();
		}

		public int BOITELISTEHAUTEUR()
		{
			return ListViewBoite.Height;
		}

		public void BOITELISTEHAUTEURFORCE(int Hauteur)
		{
			ListViewBoite.Height = Hauteur;
		}

		/// <summary>
		/// Ligne du fichier (1..) de la ligne PosItemListview (1..) de la liste, 0 si hors liste.
		/// La liste montre tout le fichier dans l'ordre : les deux positions sont égales.
		/// </summary>
		public int BOITELISTEPOSITEMFIC(int PosItemListview)
		{
			if (PosItemListview > 0 && PosItemListview <= ListViewBoite.Items.Count) return PosItemListview;
			return 0;
		}

		/// <summary>
		/// Retourne la ligne PosItemFic du fichier, "" en cas d'erreur.
		/// </summary>
		public string BOITELISTERENVLIGNEFIC(int PosItemFic)
		{
			string Info = "";
			FboitesListe.Units.FboitesListe.LIREFICLIGNE(FPathNomfic, FLgLig, PosItemFic, ref Info);
			return Info;
		}

		/// <summary>
		/// Supprime la ligne PosItemFic du fichier puis de la liste, et sélectionne la ligne qui
		/// prend sa place (ou la dernière). Retourne "" ou le message d'erreur de SUPPRIMEFICLIGNE.
		/// </summary>
		public string BOITELISTESUPPRIMELIGNEFIC(int PosItemFic)
		{
			string err = FboitesListe.Units.FboitesListe.SUPPRIMEFICLIGNE(FPathNomfic, FLgLig, PosItemFic);
			if (Borland.Delphi.Units.System.ha(err, "") == 0)
			{
				fgeneral.Units.fgeneral.SUPPRIMELISTVIEW(ListViewBoite, PosItemFic);
				if (ListViewBoite.Items.Count > 0)
					BOITELISTEVISLIGNEFIC(Math.Min(PosItemFic, ListViewBoite.Items.Count));
				else if (FLabelActivite != null) FLabelActivite.Text = "";
			}
			return err;
		}

		/// <summary>
		/// Sélectionne et rend visible la ligne PosItemFic du fichier.
		/// </summary>
		public void BOITELISTEVISLIGNEFIC(int PosItemFic)
		{
			if (PosItemFic > 0 && PosItemFic <= ListViewBoite.Items.Count)
				fgeneral.Units.fgeneral.LISTVIEWSELECTUN(PosItemFic, ListViewBoite);
		}

		private void ListViewBoite_SelectedIndexChanged(object sender, EventArgs e)
		{
			int pos = fgeneral.Units.fgeneral.LISTVIEWPREMSELECT(ListViewBoite);
			if (pos > 0)
			{
				if (FLabelActivite != null) FLabelActivite.Text = pos.ToString() + "/" + ListViewBoite.Items.Count.ToString();
				if (OnItemSelect != null) OnItemSelect(this, BOITELISTEPOSITEMFIC(pos), pos);
			}
		}

		/// <summary>
		/// Entrée : OnEnterEscAppui avec la ligne sélectionnée (0 si aucune) ; Echap :
		/// OnEnterEscAppui avec 0 ; Suppr : OnSuppAppui avec la ligne sélectionnée.
		/// </summary>
		private void ListViewBoite_KeyDown(object sender, KeyEventArgs e)
		{
			int pos = fgeneral.Units.fgeneral.LISTVIEWPREMSELECT(ListViewBoite);
			switch (e.KeyCode)
			{
				case Keys.Enter:
					e.Handled = true;
					if (OnEnterEscAppui != null) OnEnterEscAppui(this, BOITELISTEPOSITEMFIC(pos), pos);
					break;
				case Keys.Escape:
					e.Handled = true;
					if (OnEnterEscAppui != null) OnEnterEscAppui(this, 0, 0);
					break;
				case Keys.Delete:
					e.Handled = true;
					if (OnSuppAppui != null) OnSuppAppui(this, BOITELISTEPOSITEMFIC(pos), pos);
					break;
			}
		}
	}
}
