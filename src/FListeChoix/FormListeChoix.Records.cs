using System.Windows.Forms;
using Borland.Delphi;
using FboitesDiverses.Units;
using fgeneral.Units;
using FDeclar.Units;

namespace FListeChoix
{
	using ListeChoix = global::FListeChoix.Units.FListeChoix;
	using General = global::fgeneral.Units.fgeneral;

	/// <summary>
	/// Second part of FormListeChoix: the layout before a show, the search over the file, the
	/// returned choice and the delete, create and modify pictures.
	/// </summary>
	public partial class FormListeChoix
	{
		// Lignes gardées en mémoire au plus par recherche.
		internal const int VG_FMaxMem = 100;

		/// <summary>
		/// Lays out the form and keeps the file parameters for the search. extra: 2 upper case, 4
		/// lists the first records while the key is empty, 8 widens the box as far as 400, 16
		/// aligns the label on the left. Modif: 1 shows modify, 2 delete, 4 create. A leading '!'
		/// of ListeCol is dropped. Only PanneauType 1 exists.
		/// </summary>
		internal void AFFICHEFORM(bool principale, Form XformAppelante, byte PanneauType, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnok, string texteSuppression, string texteCreation, string texteToutValider, string TextePremiers, string InforechDeb, string Inforech, string ListeCol, string PathNomfic, string ListeCarAutorise, string Suffixe, int LgenregFic, int PosRech, int LgRech, int TypeRech, int ModeRech, int PosExt, int LgExt, int DebourreExt, int BourreRech, uint Modif, uint extra, byte bip)
		{
			int b = 1;
			int W;
			int H;
			string suffixe = null;
			VG_Finitform = true;
			VG_Fprincipale = principale;
			VG_FPanneauChoix = PanneauType;
			VG_FSelectionCol = "";
			VG_FSelectionPosLig = 0;
			VG_Fdernpositem = 0;
			VG_FListeCarAutorise = ListeCarAutorise;
			VG_Fmajuscules = (extra & 2) == 2;
			VG_FaffichePremSiVide = (extra & 4) == 4;
			VG_FactiveModif = (Modif & 1) == 1;
			VG_FactiveSupp = (Modif & 2) == 2;
			VG_FactiveAjout = (Modif & 4) == 4;
			VG_FBackSpace = false;
			VG_FtexteOk = textebtnok == "" ? "Ok" : textebtnok;
			VG_FtexteAnnuler = textebtnAnnuler == "" ? "Annuler" : textebtnAnnuler;
			VG_FtexteSuppression = texteSuppression == "" ? "Confirmez la suppression de cette ligne" : texteSuppression;
			VG_FtexteCreation = texteCreation == "" ? "Confirmez la création de cette ligne" : texteCreation;
			VG_FtexteToutValider = texteToutValider;
			VG_FTextePremiers = TextePremiers == "" ? "Premières lignes" : TextePremiers;
			VG_FFicCol = new TFicCol();
			VG_FFicCol.ColPathNomfic = PathNomfic;
			VG_FFicCol.ColLgenregFic = LgenregFic;
			VG_FFicCol.ColPosRech = PosRech;
			VG_FFicCol.ColLgRech = LgRech;
			VG_FFicCol.ColInfoRechDeb = InforechDeb;
			VG_FFicCol.ColTypeRech = TypeRech;
			VG_FFicCol.ColModeRech = ModeRech;
			VG_FFicCol.ColPosExt = PosExt;
			VG_FFicCol.ColLgExt = LgExt;
			VG_FFicCol.ColDebourreExt = DebourreExt;
			VG_FFicCol.ColBourreRech = BourreRech;
			VG_FFicCol.ColVerifSuffixe = ListeChoix.VERIFSUFFIXEPARAM(principale, PathNomfic, LgenregFic, Suffixe, ref suffixe);
			VG_FFicCol.ColSuffixe = suffixe;
			VG_FTabMemCol = new string[0];
			// Couleurs ponctuelles
			Panneau1.BackColor = ListeChoix.VG_GFondBackColor == System.Drawing.Color.Empty ? System.Drawing.Color.LightBlue : ListeChoix.VG_GFondBackColor;
			Label1Info.BackColor = Panneau1.BackColor;
			Panneau1Info.BackColor = Panneau1.BackColor;
			Btn1Annuler.BackColor = ListeChoix.VG_GBoutonsBackColor == System.Drawing.Color.Empty ? System.Drawing.SystemColors.Control : ListeChoix.VG_GBoutonsBackColor;
			Btn1Ok.BackColor = Btn1Annuler.BackColor;
			TextBoxTexte1.BackColor = ListeChoix.VG_GInputBackColor == System.Drawing.Color.Empty ? System.Drawing.Color.Cornsilk : ListeChoix.VG_GInputBackColor;
			ListView1.BackColor = TextBoxTexte1.BackColor;
			LabelTitre.BackColor = ListeChoix.VG_GTitreBackColor == System.Drawing.Color.Empty ? System.Drawing.Color.Blue : ListeChoix.VG_GTitreBackColor;
			LabelTitre.ForeColor = ListeChoix.VG_GTitreColor == System.Drawing.Color.Empty ? System.Drawing.Color.White : ListeChoix.VG_GTitreColor;
			// The width follows the caller as for the other boxes: its width less 4, or 236. The
			// height is the caller's below PanneauPosTop (0 gives 30), or 296 without a caller.
			if (PanneauPosTop <= 0)
			{
				PanneauPosTop = 30;
			}
			W = 236;
			H = 296;
			if (XformAppelante != null)
			{
				if (XformAppelante.Width - 4 > 0)
				{
					W = XformAppelante.Width - 4;
				}
				if (XformAppelante.Height - PanneauPosTop - 2 > 150)
				{
					H = XformAppelante.Height - PanneauPosTop - 2;
				}
			}
			if ((extra & 8) == 8)
			{
				int nb = Screen.PrimaryScreen.Bounds.Width - (XformAppelante != null ? XformAppelante.Left : 0) - 12;
				if (nb > 400)
				{
					nb = 400;
				}
				if (nb > W)
				{
					W = nb;
				}
			}
			FormBorderStyle = FormBorderStyle.None;
			Width = W;
			Height = H;
			LabelTitre.Top = b;
			LabelTitre.Left = b;
			LabelTitre.Height = 20;
			LabelTitre.Width = W - 2 * b;
			LabelTitre.Text = " " + infotitre;
			LabelTitre.Visible = true;
			General.BOITEBTN(PictureBoxFERME, 8, 1, 0);
			PictureBoxFERME.Top = b + 1;
			PictureBoxFERME.Left = W - PictureBoxFERME.Width - 2;
			PictureBoxFERME.BringToFront();
			Panneau1.Top = 20 + 2 * b;
			Panneau1.Left = b;
			Panneau1.Width = W - 2 * b;
			Panneau1.Height = H - Panneau1.Top - b;
			Btn1Annuler.Text = VG_FtexteAnnuler;
			Btn1Ok.Text = VG_FtexteOk;
			Btn1Annuler.Top = 4;
			Btn1Ok.Top = 4;
			Btn1Annuler.Left = 4;
			Btn1Ok.Left = Panneau1.Width - Btn1Ok.Width - 4;
			Label1Info.Left = 4;
			Label1Info.Width = Panneau1.Width - 8;
			Label1Info.Top = Btn1Ok.Top + Btn1Ok.Height + 4;
			Label1Info.TextAlign = (extra & 16) == 16 ? System.Drawing.ContentAlignment.TopLeft : System.Drawing.ContentAlignment.TopCenter;
			General.LABELHAUTEURAJUSTE(Label1Info, infolabel, false, false);
			// Saisie puis pictos Sip, Ajout, Modif et Supp alignés à droite.
			TextBoxTexte1.Top = Label1Info.Top + Label1Info.Height + 2;
			TextBoxTexte1.Left = 4;
			int droite = Panneau1.Width - 2;
			General.BOITEBTN(PictureBoxSupp1, 10, 2, 0);
			General.BOITEBTN(PictureBoxModif1, 12, 2, 0);
			General.BOITEBTN(PictureBoxAjout1, 16, 1, 0);
			foreach (PictureBox p in new PictureBox[] { PictureBoxSupp1, PictureBoxModif1, PictureBoxAjout1 })
			{
				p.Visible = (p == PictureBoxSupp1 && VG_FactiveSupp) || (p == PictureBoxModif1 && VG_FactiveModif) || (p == PictureBoxAjout1 && VG_FactiveAjout);
				p.Top = TextBoxTexte1.Top;
				if (p.Visible)
				{
					droite = droite - p.Width - 2;
					p.Left = droite;
				}
			}
			General.BOITESIP(PictureBoxSip1);
			droite = droite - PictureBoxSip1.Width - 2;
			PictureBoxSip1.Left = droite;
			PictureBoxSip1.Top = TextBoxTexte1.Top;
			TextBoxTexte1.Width = droite - 2 - TextBoxTexte1.Left;
			Panneau1Info.Left = 4;
			Panneau1Info.Width = Panneau1.Width - 8;
			Panneau1Info.Top = Panneau1.Height - Panneau1Info.Height - 2;
			ListView1.Left = 4;
			ListView1.Width = Panneau1.Width - 8;
			ListView1.Top = TextBoxTexte1.Top + TextBoxTexte1.Height + 4;
			ListView1.Height = Panneau1Info.Top - ListView1.Top - 2;
			// The list starts empty: the search of the first activation fills it.
			if (ListeCol != null && ListeCol.StartsWith("!"))
			{
				ListeCol = ListeCol.Substring(1);
			}
			Panneau1Info.Text = "";
			if (!ListeChoix.CHARGECOLONNESLISTVIEW(ListView1, suffixe == null ? 0 : suffixe.Length, ref VG_FTabLigCol, ListeCol, LgenregFic, true))
			{
				if (VG_FFicCol.ColVerifSuffixe == "")
				{
					VG_FFicCol.ColVerifSuffixe = "Paramètres des colonnes incorrects";
				}
			}
			Panneau1Info.Text = VG_FFicCol.ColVerifSuffixe;
			TextBoxTexte1.Text = VG_Fmajuscules ? General.UPCASESTR(Inforech) : Inforech;
			Panneau1.Visible = true;
			General.CENTRERFORM(this, XformAppelante, PanneauPosTop, -1);
			General.FORMTOP(this, true);
			if (bip == 0)
			{
				General.BEEPSYSTEME(2);
			}
			else if (bip == 2)
			{
				General.BEEPSYSTEME(5);
			}
			VG_Fpremactivation = true;
			VG_Finitform = false;
		}

		/// <summary>
		/// Runs the search for the typed text and fills the list, then enables modify and delete
		/// when a row is there. The panel shows an error text, or the "first records" text when
		/// the list holds VG_FMaxMem rows.
		/// </summary>
		internal void ACTIVERRECHERCHE()
		{
			int NbMem = 0;
			if (VG_FFicCol.ColVerifSuffixe != "")
			{
				return;
			}
			string msg = ListeChoix.LANCERECHLISTVIEW(ListView1, VG_FFicCol.ColPathNomfic, VG_FFicCol.ColLgenregFic, VG_FFicCol.ColPosRech, VG_FFicCol.ColLgRech, VG_FFicCol.ColModeRech, VG_FFicCol.ColTypeRech, VG_FFicCol.ColInfoRechDeb, TextBoxTexte1.Text, ref VG_FTabMemCol, VG_FMaxMem, VG_FTabLigCol, ref NbMem, VG_FaffichePremSiVide);
			if (msg == "" && NbMem >= VG_FMaxMem)
			{
				msg = VG_FTextePremiers;
			}
			AFFICHEMSG(msg);
			General.BOITEBTN(PictureBoxSupp1, 10, (byte)(ListView1.Items.Count > 0 ? 1 : 2), 0);
			General.BOITEBTN(PictureBoxModif1, 12, (byte)(ListView1.Items.Count > 0 ? 1 : 2), 0);
		}

		/// <summary>
		/// The search field of row Ligne of the memory (its 8-digit record number first), spaces
		/// taken off.
		/// </summary>
		private string CLEFLIGNEMEM(string Ligne)
		{
			return ListeChoix.SUPUNCAR(' ', Borland.Delphi.Units.System.hd(Ligne, VG_FFicCol.ColPosRech + 8, VG_FFicCol.ColLgRech), 0);
		}

		/// <summary>
		/// The typed text as the file holds it: after InfoRechDeb, padded to the key length by
		/// ColBourreRech.
		/// </summary>
		private string CLEFFICHIER(string texte)
		{
			return ListeChoix.BOURRE(VG_FFicCol.ColInfoRechDeb + texte, VG_FFicCol.ColLgRech, VG_FFicCol.ColBourreRech);
		}

		/// <summary>
		/// True when the selected row's search field is the typed text (after InfoRechDeb).
		/// </summary>
		internal bool ISIDEMLISTVIEW(ListView Xlistview, string texte)
		{
			int pos = General.LISTVIEWPREMSELECT(Xlistview);
			if (pos <= 0 || VG_FTabMemCol == null || pos > VG_FTabMemCol.Length)
			{
				return false;
			}
			return Borland.Delphi.Units.System.ha(CLEFLIGNEMEM(VG_FTabMemCol[pos - 1]), ListeChoix.SUPUNCAR(' ', VG_FFicCol.ColInfoRechDeb + texte, 0)) == 0;
		}

		/// <summary>
		/// Looks the typed text up as a whole key in the file. Returns its record number, 0 when
		/// it is not there (posnext then holds the record it would be inserted at), or -1 when the
		/// file cannot be searched.
		/// </summary>
		internal int EXISTEPASLISTVIEW(ListView Xlistview, string texte, ref int posnext)
		{
			int posdeb = 1;
			int posfin = 0;
			string lig = null;
			byte etat = FBase.Units.FBase.BF_RECHENREGDICHOTGEN(VG_FFicCol.ColPathNomfic, VG_FFicCol.ColLgenregFic, CLEFFICHIER(texte), true, VG_FFicCol.ColPosRech, (byte)VG_FFicCol.ColTypeRech, 4, ref posdeb, ref posfin, ref posnext, ref lig, 0, 0);
			if (etat == 1)
			{
				return posdeb;
			}
			if (etat == 2)
			{
				// Fichier vide : l'ajout se fait en tête.
				posnext = 1;
				return 0;
			}
			return etat == 0 ? 0 : -1;
		}

		internal int EXISTEPASLISTVIEW(ListView Xlistview, string texte)
		{
			int posnext = 0;
			return EXISTEPASLISTVIEW(Xlistview, texte, ref posnext);
		}

		/// <summary>
		/// Gives the selected row: its record number in the file, and its ColPosExt field (the
		/// search field when none is given), unpadded by ColDebourreExt and trimmed.
		/// </summary>
		internal bool RENVCHOIXLISTVIEW(ListView Xlistview, ref string xselectioncol, ref int xselectionposlig)
		{
			int code = 0;
			int pos = General.LISTVIEWPREMSELECT(Xlistview);
			if (pos <= 0 || VG_FTabMemCol == null || pos > VG_FTabMemCol.Length)
			{
				return false;
			}
			string lig = VG_FTabMemCol[pos - 1];
			xselectionposlig = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hd(lig, 1, 8), ref code);
			if (VG_FFicCol.ColPosExt > 0 && VG_FFicCol.ColLgExt > 0)
			{
				xselectioncol = Borland.Delphi.Units.System.hd(lig, VG_FFicCol.ColPosExt + 8, VG_FFicCol.ColLgExt);
			}
			else
			{
				xselectioncol = Borland.Delphi.Units.System.hd(lig, VG_FFicCol.ColPosRech + 8, VG_FFicCol.ColLgRech);
			}
			// As the list shows it: unpadded, then without spaces.
			xselectioncol = ListeChoix.SUPUNCAR(' ', ListeChoix.DEBOURRE(xselectioncol, VG_FFicCol.ColDebourreExt), 0);
			return code == 0;
		}

		/// <summary>
		/// A whole record as FBase writes it: with CrLf the line end "\r\n" is left to FBase,
		/// otherwise the record keeps its own line end.
		/// </summary>
		private string ENREGAECRIRE(string lig, ref bool CrLf)
		{
			string suffixe = VG_FFicCol.ColSuffixe ?? "";
			CrLf = suffixe == "\r\n";
			lig = Borland.Delphi.Units.System.hd(lig, 1, VG_FFicCol.ColLgenregFic - suffixe.Length);
			return CrLf ? lig : lig + suffixe;
		}

		/// <summary>
		/// Creates the typed text as a new record at its place in the sorted file, the other
		/// columns blank, then searches it again.
		/// </summary>
		private void PictureBoxAjout1_Click(object sender, System.EventArgs e)
		{
			int posnext = 0;
			int nbins = 1;
			bool CrLf = false;
			if (!VG_FactiveAjout || TextBoxTexte1.Text == "")
			{
				return;
			}
			if (EXISTEPASLISTVIEW(ListView1, TextBoxTexte1.Text, ref posnext) != 0 || posnext <= 0)
			{
				General.BEEPERR();
				return;
			}
			if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 120, "Création", VG_FtexteCreation + "\n" + TextBoxTexte1.Text, "Non", "Oui", 0, 2))
			{
				string lig = ListeChoix.BOURRE("", VG_FFicCol.ColLgenregFic, 0);
				if (VG_FTabLigCol != null)
				{
					foreach (TLigCol col in VG_FTabLigCol)
					{
						lig = lig.Remove(col.Colficpos - 1, col.Colficlg).Insert(col.Colficpos - 1, ListeChoix.BOURRE("", col.Colficlg, col.ColficBourre));
					}
				}
				lig = lig.Remove(VG_FFicCol.ColPosRech - 1, VG_FFicCol.ColLgRech).Insert(VG_FFicCol.ColPosRech - 1, CLEFFICHIER(TextBoxTexte1.Text));
				lig = ENREGAECRIRE(lig, ref CrLf);
				if (FBase.Units.FBase.BF_INSEREENREG(VG_FFicCol.ColPathNomfic, VG_FFicCol.ColLgenregFic, ref posnext, ref nbins, lig, 32, CrLf) < 0)
				{
					General.BEEPERR();
				}
				ACTIVERRECHERCHE();
			}
		}

		/// <summary>
		/// Edits the columns marked modifiable of the selected row, one entry box each, and
		/// writes the record back in place.
		/// </summary>
		private void PictureBoxModif1_Click(object sender, System.EventArgs e)
		{
			string col = null;
			int poslig = 0;
			bool CrLf = false;
			if (!VG_FactiveModif || VG_FTabLigCol == null || !RENVCHOIXLISTVIEW(ListView1, ref col, ref poslig))
			{
				return;
			}
			string lig = Borland.Delphi.Units.System.hd(VG_FTabMemCol[General.LISTVIEWPREMSELECT(ListView1) - 1], 9, VG_FFicCol.ColLgenregFic);
			bool modifie = false;
			foreach (TLigCol ligcol in VG_FTabLigCol)
			{
				if (ligcol.ColficModif != 0)
				{
					string s = FboitesDiverses.Units.FboitesDiverses.BOITESAISIEPROMPT(this, 0, ligcol.ColficNom, "", "", "", "", ListeChoix.DEBOURRE(Borland.Delphi.Units.System.hd(lig, ligcol.Colficpos, ligcol.Colficlg), ligcol.ColficDebourre), ligcol.ColficListeCarAutorise, ligcol.ColficVideAutor ? 0 : 1, ligcol.Colficlg, (uint)(ligcol.ColficMajus ? 3 : 1), 1);
					if (s == "\0")
					{
						return;
					}
					lig = lig.Remove(ligcol.Colficpos - 1, ligcol.Colficlg).Insert(ligcol.Colficpos - 1, ListeChoix.BOURRE(s, ligcol.Colficlg, ligcol.ColficBourre));
					modifie = true;
				}
			}
			if (modifie)
			{
				if (FBase.Units.FBase.BF_ECRASEENREG(VG_FFicCol.ColPathNomfic, VG_FFicCol.ColLgenregFic, poslig, 1, ENREGAECRIRE(lig, ref CrLf), 32, CrLf) != 0)
				{
					General.BEEPERR();
				}
				ACTIVERRECHERCHE();
			}
		}

		/// <summary>
		/// Deletes the record of the selected row once confirmed, then searches again.
		/// </summary>
		private void PictureBoxSupp1_Click(object sender, System.EventArgs e)
		{
			string col = null;
			int poslig = 0;
			int nbsupp = 1;
			if (VG_FactiveSupp && RENVCHOIXLISTVIEW(ListView1, ref col, ref poslig))
			{
				if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this, 120, "Suppression", VG_FtexteSuppression, "Non", "Oui", 0, 2))
				{
					FBase.Units.FBase.BF_SUPPRIMEENREG(VG_FFicCol.ColPathNomfic, VG_FFicCol.ColLgenregFic, poslig, ref nbsupp);
					ACTIVERRECHERCHE();
				}
			}
		}
	}
}
