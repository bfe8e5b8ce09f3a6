/*
 * Shows the records of a data file in a scrolling list on a borderless form, with a record
 * counter, a delete button, a close button and a bottom panel that shows details of the selected
 * row. AFFICHEFORM picks the file from the menu number, lays out the controls over the calling
 * form, creates the list box once and then calls CHARGELISTE. CHARGELISTE reads the menu and field
 * properties and turns them into a column description and per-column key settings, which it keeps
 * in the VG_FClef fields. BOITELISTEITEMSELECT later reads those settings back to build the bottom
 * text. VG_FInit stays true until loading ends, and the close button checks it.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.CompilerServices;


namespace FfichierAffiche
{
	[Borland.Delphi.TUnitName("FfichierAffiche")]
	public class FormFichierAffiche : Form
	{
		private Container Components = null;
		private System.Windows.Forms.Panel PanelBtn;
		private System.Windows.Forms.PictureBox PictureBoxSupp;
		private System.Windows.Forms.Label LabelCompteur;
		private System.Windows.Forms.PictureBox PictureBoxFERME;
		private System.Windows.Forms.Panel PanelPrin;
		private System.Windows.Forms.Label Panneaubas;

		/// <summary>
		/// True from construction and through each AFFICHEFORM call until CHARGELISTE returns;
		/// while it is true, PictureBoxFERME_Click does nothing, so the form cannot be closed
		/// mid-load.
		/// </summary>
		internal bool VG_FInit;
		/// <summary>
		/// Created on the first AFFICHEFORM call and reused on later calls, so its three event
		/// handlers are attached only once.
		/// </summary>
		internal FboitesListe.TBoiteListe VG_FUneBoiteListe;
		internal string VG_Fpathnomfic;
		internal char VG_FMenuNum;
		internal bool VG_FSuppAutor;
		/// <summary>
		/// Holds one character per entry of the visible column order; each is the first digit of
		/// the key number for that column, or '0' when the column has no key. VG_FClefLibelleBis is
		/// built the same way from the second key number.
		/// </summary>
		internal string VG_FClefLibelle;
		internal string VG_FClefLibelleBis;
		/// <summary>
		/// The three arrays hold search settings for the first seven visible column positions,
		/// indexed by position minus one; later columns fall back to start 1, length 0 and
		/// separator '\x00'.
		/// </summary>
		internal int[] VG_FClefPosCarRech = new int[7];
		internal int[] VG_FClefNbCarRech = new int[7];
		internal char[] VG_FClefSepCarRech = new char[7];
		

		public FormFichierAffiche()
		{
			InitializeComponent();

			this.AutoScale = false;

			VG_FInit = true;
			VG_FMenuNum = '0';
			VG_Fpathnomfic = "";
			VG_FSuppAutor = false;
			VG_FClefLibelle = "";
			VG_FClefLibelleBis = "";
			// Loop runs 1..7 and writes index i-1, so each of the seven slots starts at start
			// position 1, length 0 and no separator.
			for (int i = 1; i <= 7; i++)
			{
				VG_FClefPosCarRech[i - 1] = 1;
				VG_FClefNbCarRech[i - 1] = 0;
				VG_FClefSepCarRech[i - 1] = '\x00';
			}
		}


		#region Dispose
		/// <summary>
		/// nettoyage des ressources utilisées.
		/// </summary>
		internal bool VG_FisDisposedCF = false;

		protected override void Dispose(bool Disposing)
		{
			if (Disposing && Components != null)
			{
				Components.Dispose();
			}
			base.Dispose( Disposing);
		}
		#endregion


		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			this.PanelBtn = new System.Windows.Forms.Panel();
			this.LabelCompteur = new System.Windows.Forms.Label();
			this.PictureBoxSupp = new System.Windows.Forms.PictureBox();
			this.PictureBoxFERME = new System.Windows.Forms.PictureBox();
			this.PanelPrin = new System.Windows.Forms.Panel();
			this.Panneaubas = new System.Windows.Forms.Label();
			this.PanelBtn.SuspendLayout();
			this.PanelPrin.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelBtn
			// 
			this.PanelBtn.Controls.Add(this.LabelCompteur);
			this.PanelBtn.Controls.Add(this.PictureBoxSupp);
			this.PanelBtn.Location = new System.Drawing.Point(3, 152);
			this.PanelBtn.Name = "PanelBtn";
			this.PanelBtn.Size = new System.Drawing.Size(224, 32);
			this.PanelBtn.TabIndex = 29;
			// 
			// LabelCompteur
			// 
			this.LabelCompteur.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LabelCompteur.Location = new System.Drawing.Point(8, 8);
			this.LabelCompteur.Name = "LabelCompteur";
			this.LabelCompteur.Size = new System.Drawing.Size(40, 16);

			this.LabelCompteur.TabIndex = 14;
			this.LabelCompteur.Text = "0";
			// 
			// PictureBoxSupp
			// 
			this.PictureBoxSupp.BackColor = System.Drawing.Color.Black;
			this.PictureBoxSupp.Location = new System.Drawing.Point(192, 3);
			this.PictureBoxSupp.Name = "PictureBoxSupp";
			this.PictureBoxSupp.Size = new System.Drawing.Size(24, 24);
			this.PictureBoxSupp.TabIndex = 13;
			this.PictureBoxSupp.TabStop = false;
			this.PictureBoxSupp.Click += new System.EventHandler(this.PictureBoxSupp_Click);
			// 
			// PictureBoxFERME
			// 
			this.PictureBoxFERME.BackColor = System.Drawing.Color.Red;
			this.PictureBoxFERME.Location = new System.Drawing.Point(200, 8);
			this.PictureBoxFERME.Name = "PictureBoxFERME";
			this.PictureBoxFERME.Size = new System.Drawing.Size(20, 20);
			this.PictureBoxFERME.TabIndex = 28;
			this.PictureBoxFERME.TabStop = false;
			this.PictureBoxFERME.Click += new System.EventHandler(this.PictureBoxFERME_Click);
			// 
			// PanelPrin
			// 
			this.PanelPrin.Controls.Add(this.PictureBoxFERME);
			this.PanelPrin.Location = new System.Drawing.Point(8, 8);
			this.PanelPrin.Name = "PanelPrin";
			this.PanelPrin.Size = new System.Drawing.Size(224, 73);
			this.PanelPrin.TabIndex = 27;
			// 
			// Panneaubas
			// 
			this.Panneaubas.Location = new System.Drawing.Point(8, 240);
			this.Panneaubas.Name = "Panneaubas";
			this.Panneaubas.Size = new System.Drawing.Size(224, 40);
			this.Panneaubas.TabIndex = 31;
			this.Panneaubas.Text = "Panneaubas";
			this.Panneaubas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// FormFichierAffiche
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(240, 294);
			this.Controls.Add(this.Panneaubas);
			this.Controls.Add(this.PanelBtn);
			this.Controls.Add(this.PanelPrin);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "FormFichierAffiche";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Load += new System.EventHandler(this.FormFichierAffiche_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler( FormFichierAffiche_Paint);
			this.PanelBtn.ResumeLayout(false);
			this.PanelPrin.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Draws a one-pixel black frame because the form has no border; using Width-1 and Height-1
		/// keeps the right and bottom edges inside the drawable area.
		/// </summary>
		private void FormFichierAffiche_Paint(object sender, System.Windows.Forms.PaintEventArgs e) 
		{
			System.Drawing.Graphics graphics = e.Graphics;
			graphics.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width-1, this.Height-1);
		}
		#endregion


		private void PictureBoxSupp_Click(object sender, System.EventArgs e) 
		{
			// Acts only when deletion was allowed by the menu's _VisuSuppLigne property in
			// CHARGELISTE and BOITEBTN returns 1 for this button.
			if (VG_FSuppAutor && fgeneral.Units.fgeneral.BOITEBTN( PictureBoxSupp, 10, 0, 0) == 1)
			{
				// v is the list view position of the first selected row; a positive value is
				// required before the Yes/No confirmation is even shown.
				int v = fgeneral.Units.fgeneral.LISTVIEWPREMSELECT( VG_FUneBoiteListe.ListViewBoite);
				if (v > 0 && FboitesAutres.Units.FboitesAutres.BOITEAINFO(this, 120, "Suppression", "Confirmez la suppression de cette ligne", "Non", "Oui", 0u, 2))
				{
					// Converts the list view position into the record position in the file; the
					// line is removed only when that position is positive, but the counter is
					// refreshed either way.
					int v1 = VG_FUneBoiteListe.BOITELISTEPOSITEMFIC(v);
					if (v1 > 0) VG_FUneBoiteListe.BOITELISTESUPPRIMELIGNEFIC(v1);
					COMPTEUR();
				}
			}
		}

		private void PictureBoxFERME_Click(object sender, System.EventArgs e) 
		{
			bool Z = true;
			//pos init pour interdire fermer pdt chargement de la liste
			if (VG_FInit != Z)
			{
				if (fgeneral.Units.fgeneral.BOITEBTN( PictureBoxFERME, 9, 0, 0)== 1)
				{
					fgeneral.Units.fgeneral.BOITEBTN( PictureBoxFERME, 9, 2, 0);
					// Setting DialogResult ends a modal ShowDialog call and returns OK to the
					// caller.
					this.DialogResult = DialogResult.OK;
				}
			}
		}



		private void FormFichierAffiche_Load(object sender, System.EventArgs e)
		{
			// particulier pocket pc: focus sur la liste
			if ( fgeneral.Units.fgeneral.TPPDA())
			{
				try
				{
					VG_FUneBoiteListe.BOITELISTEFOCUS();
				}
				catch (Exception x)
				{
					// Non-CLS exceptions arrive wrapped in RuntimeWrappedException, so the inner
					// object is taken out. It is stored and cleared right away, and the exception
					// is not rethrown, so a focus failure never stops the form from loading.
					object r= x is RuntimeWrappedException ? ((RuntimeWrappedException) x).WrappedException : (object) x;
					Borland.Delphi.Units.System.fx= r;
					Borland.Delphi.Units.System.fx= null;
				}
			}
		}


		/// <summary>
		/// Returns true when the list loaded, and false after showing CHARGELISTE's message. With
		/// FicVisu false, the file is StockInPDA_Data plus the menu digit plus .Dat in VG_GRepDat;
		/// for example, menu '2' gives StockInPDA_Data2.Dat. Otherwise the file is VG_GNomficVis in
		/// that same folder.
		/// </summary>
		internal bool AFFICHEFORM(System.Windows.Forms.Form XformAppelante, int PanneauPosTop, char MenuNum, int Posligfic, bool FicVisu)
		{
			bool result= false;

			int TailleLesBTN;
			int PosMax;
			string S = "";
			int ErrProp = 0;

			VG_FInit = true;
			VG_FClefLibelle = "";
			VG_FClefLibelleBis = "";

			if (!FicVisu)
			{
				VG_Fpathnomfic= FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + Borland.Delphi.Units.System.hj( MenuNum) + ".Dat";
			}
			else
				VG_Fpathnomfic= FDeclar.Units.FDeclar.VG_GRepDat + "\\" + FDeclar.Units.FDeclar.VG_GNomficVis;

			VG_FMenuNum= MenuNum;

			VG_FSuppAutor = false;

			Text = " ";

			// The panels and close button stay hidden while they are resized and moved, and are
			// shown again only after the list box exists.
			PanelBtn.Visible= false; Panneaubas.Visible= false;  PictureBoxFERME.Visible= false;

			// Zero means the default offset of 30. A negative value means no offset: the form
			// keeps the caller's height and top.
			if (PanneauPosTop == 0)
				PanneauPosTop= 30;

			if (XformAppelante != null)
			{
				BackColor= XformAppelante.BackColor;
				Width= XformAppelante.Width;
				// The form covers the calling form below the offset; for example, a caller 320
				// high with offset 30 gives a height of 290.
				if (PanneauPosTop > 0) Height= XformAppelante.Height - PanneauPosTop;
				else Height= XformAppelante.Height;
			}
			else
			{
				Width= 240;
				Height= 294;
			}

			PanelBtn.BackColor= BackColor; PanelPrin.BackColor= BackColor;

			if ( fgeneral.Units.fgeneral.TPPDA())
			{
				//sans formulaire appelant, affichage au centre
				if (XformAppelante == null)
				{
					// On platforms 3 and 4 with no calling form, a positive offset is raised to at
					// least 26, and a negative one is replaced by 26 before centring.
					if ( (fgeneral.Units.fgeneral.TPPLATEFORME()== 3) || (fgeneral.Units.fgeneral.TPPLATEFORME()== 4))
					{
						if (PanneauPosTop > 0)
						{
							if (PanneauPosTop < 26) PanneauPosTop= 26;
							fgeneral.Units.fgeneral.CENTRERFORM(this, null, PanneauPosTop, -1);
						}
						else
							fgeneral.Units.fgeneral.CENTRERFORM(this, null, 26, -1);
					}
					else
						if (PanneauPosTop > 0) fgeneral.Units.fgeneral.CENTRERFORM(this, null, PanneauPosTop, -1);
						else                   fgeneral.Units.fgeneral.CENTRERFORM(this, null, -1, -1);
				}
				else
				{
					Left= XformAppelante.Left;
					if (PanneauPosTop > 0) Top= XformAppelante.Top + PanneauPosTop;
					else                   Top= XformAppelante.Top;
				}
			}
			else
				if (XformAppelante == null)
					fgeneral.Units.fgeneral.CENTRERFORM(this, null, -1, -1);
				else
				{
					Left= XformAppelante.Left;
					if (PanneauPosTop > 0) Top= XformAppelante.Top + PanneauPosTop;
					else                   Top= XformAppelante.Top;
				}

			// Lays out from the bottom up: Panneaubas sits one pixel above the bottom edge, and
			// PanelBtn sits directly above it, 24 high. Both are 2 pixels narrower than the form,
			// which leaves room for the painted frame.
			Panneaubas.Left= 1;
			fgeneral.Units.fgeneral.LABELHAUTEUR(Panneaubas, 3);
			Panneaubas.Top= Height - Panneaubas.Height - 1;
			Panneaubas.Width= Width - 2;

			PanelBtn.Height= 24; PanelBtn.Top= Panneaubas.Top - PanelBtn.Height; PanelBtn.Left= 1; PanelBtn.Width= Width - 2;
			LabelCompteur.Top= 1; LabelCompteur.Left= 2; LabelCompteur.Height= PanelBtn.Height;
			// The counter is sized to fit six digits in its bold font.
			LabelCompteur.Width = fgeneral.Units.fgeneral.TAILLETEXTE("999999", LabelCompteur.Font, true).Width;
			LabelCompteur.Text= "";

			TailleLesBTN= PanelBtn.Width;
			PictureBoxSupp.Text= "0"; fgeneral.Units.fgeneral.BOITEBTN(PictureBoxSupp, 10, 2, 0);
			PictureBoxSupp.Top= 1;
			// The delete button is right-aligned in PanelBtn with a 2-pixel margin and stays
			// disabled until COMPTEUR finds records.
			TailleLesBTN= TailleLesBTN - PictureBoxSupp.Width - 2; PictureBoxSupp.Left= TailleLesBTN;
			PictureBoxSupp.Text= "1"; PictureBoxSupp.Visible= true; PictureBoxSupp.Enabled= false;


			S= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + Borland.Delphi.Units.System.hj( MenuNum) + "_Libelle", ref ErrProp);
			// PosMax is the vertical position where the title ends. The list box starts there and
			// fills the rest of PanelPrin.
			PosMax = FfichierAffiche.Units.FfichierAffiche.CREETITREMENU(this, PanelPrin, null, PanelBtn.Top, S, true);


			fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFERME, 9, 1, 0);
			PictureBoxFERME.Top= 2; PictureBoxFERME.Left= Width - PictureBoxFERME.Width - 2;
			PictureBoxFERME.BringToFront();

			// Lets pending paint messages run so the layout appears before the list loads; this
			// happens again after the form is brought to the front.
			Application.DoEvents();


			// Liste deroulante
			if (VG_FUneBoiteListe == null)
			{
				VG_FUneBoiteListe= new FboitesListe.TBoiteListe(PanelPrin, 1, PosMax, PanelPrin.Width, PanelPrin.Height - PosMax, (Font) null, (Label) null);
				VG_FUneBoiteListe.OnEnterEscAppui += new FboitesListe.TEnterEscAppui(BOITELISTEENTEROUESCAPPUI);
				VG_FUneBoiteListe.OnItemSelect += new FboitesListe.TItemSelect(BOITELISTEITEMSELECT);
				VG_FUneBoiteListe.OnSuppAppui += new FboitesListe.TSuppAppui(BOITELISTESUPPAPPUI);
			}
			VG_FUneBoiteListe.FocusSurInit= true;
			VG_FUneBoiteListe.FocusSurRecharge= true;

			Panneaubas.Text= "";
			Panneaubas.Visible= true; PanelBtn.Visible= true; PictureBoxFERME.Visible= true;

			fgeneral.Units.fgeneral.FORMTOP(this, true);

			Application.DoEvents();

			S = CHARGELISTE(VG_Fpathnomfic, VG_FMenuNum, Posligfic);
			// Cleared only after loading returns, whatever the outcome, so the close button works
			// from here on.
			VG_FInit = false;

			if (Borland.Delphi.Units.System.ha(S,"") == 0)
			{
				COMPTEUR();
				result = true;
			}
			else
			{
				FboitesAutres.Units.FboitesAutres.BOITEASIMPLE(this, 0, "Information", S, "", 0u, 0);
				result = false;
			}

			return result;
		}



		/// <summary>
		/// Builds the column description from properties and passes it to the list box. It returns
		/// text that AFFICHEFORM tests: it shows that text to the user, or refreshes the counter.
		/// It also resets the key strings and can enable deletion. Posligfic is the starting
		/// record, with values of 1 or less treated as 1.
		/// </summary>
		internal string CHARGELISTE(string PathNomFic, char MenuNum, int Posligfic)
		{
			string result= "";
			int ErrProp = 0;
			VG_FClefLibelle= "";
			VG_FClefLibelleBis= "";

			if (Posligfic <= 0) Posligfic= 1;

			int J;
			string S = "";
			string S1 = "";
			string ListChLargeur = "";
			string ListChLargeurPopUp = "";

			string ListeChVis= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING( "Prop_Menu" + Borland.Delphi.Units.System.hj( MenuNum) + "_VisuEchoLibelles", ref ErrProp);
			if (Borland.Delphi.Units.System.ha( ListeChVis, "") != 0)
			{
				// The switch maps '1'..'7' onto the field codes V, W, 1, 2, 3, 4, 5 that
				// ListChRech and ListChVisOrdre use. For example, "135" becomes "V13". Other
				// characters are left as they are.
				for (J = 1; J <= ListeChVis.Length; J ++)
				{
					switch (ListeChVis[J - 1])
					{
						case '1': Borland.Delphi.Units.System.hg(ref ListeChVis, J - 1,'V'); break;
						case '2': Borland.Delphi.Units.System.hg(ref ListeChVis, J - 1,'W'); break;
						case '3': Borland.Delphi.Units.System.hg(ref ListeChVis, J - 1,'1'); break;
						case '4': Borland.Delphi.Units.System.hg(ref ListeChVis, J - 1,'2'); break;
						case '5': Borland.Delphi.Units.System.hg(ref ListeChVis, J - 1,'3'); break;
						case '6': Borland.Delphi.Units.System.hg(ref ListeChVis, J - 1,'4'); break;
						case '7': Borland.Delphi.Units.System.hg(ref ListeChVis, J - 1,'5'); break;
					}
				}
			}

			VG_FSuppAutor = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN( "Prop_Menu" + Borland.Delphi.Units.System.hj( MenuNum) + "_VisuSuppLigne", ref ErrProp);
			string ListChRech = "";
			bool ChRechIndexActif= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN( "Prop_FichierInterneMenu" + Borland.Delphi.Units.System.hj( MenuNum) + "_IndexActif", ref ErrProp);
			// ErrProp is passed by reference to every read above, so an error from any of them
			// sends the code to the error message branch.
			if (ErrProp == 0)
			{
				if (ChRechIndexActif)
				{
					string S2 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURLISTEORDRESUPPZERO( "Prop_FichierInterneMenu" + Borland.Delphi.Units.System.hj( MenuNum) + "_Index", ref ErrProp);
					if (ErrProp == 0) FDeclar.Units.FDeclar.TRADUITINDEXORDRE( S2, ref ListChRech);
				}
				// When no index order was found, every field code is tried in the order V, W, 1 to
				// 5.
				if (Borland.Delphi.Units.System.ha( ListChRech, "") == 0) ListChRech= "VW12345";
			}
			else result= "Erreur de propriété\n" + Fproprietes.Units.Fproprietes.OBJET_LITDERNERRINFO();

			string ListChVisOrdre= "";
			if (Borland.Delphi.Units.System.ha( result, "") == 0)
			{
				string S2= Fproprietes.Units.Fproprietes.OBJET_LITVALEURLISTEORDRESUPPZERO( "Prop_Menu" + Borland.Delphi.Units.System.hj( MenuNum) + "_VisuOrdre", ref ErrProp);
				if (ErrProp == 0)
				{
					if (Borland.Delphi.Units.System.ha( S2, "") != 0)
					{
						// A trailing '|' is added so that the last token is handled by the same
						// branch as the others.
						if (S2[S2.Length - 1] != '|') S2= S2 + '|';
						S1= "";
						for (J = 1; J <= S2.Length; J ++)
						{
							if (S2[J - 1] == '|')
							{
								// Tokens 1 to 7 become the codes V, W, 1 to 5; other tokens add
								// nothing. For example, "3|1|" gives ListChVisOrdre "1V", so field
								// 1 is shown first and V second.
								if (Borland.Delphi.Units.System.ha( S1, "1") == 0) ListChVisOrdre= ListChVisOrdre + 'V';
								else if (Borland.Delphi.Units.System.ha( S1, "2") == 0) ListChVisOrdre= ListChVisOrdre + 'W';
								else if (Borland.Delphi.Units.System.ha( S1, "3") == 0) ListChVisOrdre= ListChVisOrdre + '1';
								else if (Borland.Delphi.Units.System.ha( S1, "4") == 0) ListChVisOrdre= ListChVisOrdre + '2';
								else if (Borland.Delphi.Units.System.ha( S1, "5") == 0) ListChVisOrdre= ListChVisOrdre + '3';
								else if (Borland.Delphi.Units.System.ha( S1, "6") == 0) ListChVisOrdre= ListChVisOrdre + '4';
								else if (Borland.Delphi.Units.System.ha( S1, "7") == 0) ListChVisOrdre= ListChVisOrdre + '5';
								S1 = "";
							}
							else  S1= S1 + Borland.Delphi.Units.System.hj( S2[J - 1]);
						}
					}
				}
				else result= "Erreur de propriété\n" + Fproprietes.Units.Fproprietes.OBJET_LITDERNERRINFO();
			}

			int ClefCount;
			if (Borland.Delphi.Units.System.ha( result, "") == 0)
			{
				ClefCount= 0;
				// S starts with a fixed leading segment. Each field code in ListChRech then adds
				// one segment, so segment order follows the search order and the visible position
				// is carried inside each segment.
				S= "2|" + fgeneral.Units.fgeneral.NT(15) + ",,1,,,0,0,,|";
				if (Borland.Delphi.Units.System.ha( ListChVisOrdre, "") != 0)
					for (J= 1; J <= ListChVisOrdre.Length; J ++)
					{
						// Starts one '0' per visible column; real key digits are put in later at
						// each column's position.
						VG_FClefLibelle= VG_FClefLibelle + '0';
						VG_FClefLibelleBis= VG_FClefLibelleBis + '0';
					}

				for (J= 1; J <= ListChRech.Length; J ++)
				{
					int WTypeChRech= 0;
					string ChPropLib= "";
					int WNum= 0;
					int WNumBis= 0;
					int WTailleTypeEntier= 0;
					int WNbDecimales= 0;
					int WPosCarRech= 1;
					int WNbCarRech= 0;
					char WSepNum= '\x00';
					string ListValChoix= "";
					char WChampRech= ListChRech[J - 1];

					// prefixe des proprietes du champ
					string ClefChamp= "";
					// V and W read the Menu0 properties, while fields 1 to 5 read the properties
					// of the current menu. Any other code gets no prefix and adds no segment.
					switch (WChampRech)
					{
						case 'V': ClefChamp= "Prop_Champ1Menu0"; break;
						case 'W': ClefChamp= "Prop_Champ2Menu0"; break;
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
							ClefChamp= "Prop_Champ" + Borland.Delphi.Units.System.hj( WChampRech) + "Menu" + Borland.Delphi.Units.System.hj( MenuNum);
							break;
					}

					if (Borland.Delphi.Units.System.ha( ClefChamp, "") != 0)
					{
						WTypeChRech= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER( ClefChamp + "_Type", ref ErrProp);
						if (WTypeChRech == 2) WNbDecimales= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER( ClefChamp + "_NbDecimales", ref ErrProp);
						ChPropLib= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING( ClefChamp + "_Colonne", ref ErrProp);
						if (Borland.Delphi.Units.System.ha( ChPropLib, "") == 0) ChPropLib= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING( ClefChamp + "_Libelle", ref ErrProp);
						switch (WTypeChRech)
						{
							case 1:
								if (Borland.Delphi.Units.System.Pos( Borland.Delphi.Units.System.hj( WChampRech), ListeChVis) > 0)
								{
									WNum= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER( ClefChamp + "_ClefLibelle", ref ErrProp);
									// The stored key number is reduced by one, and anything below
									// 1 becomes 0, meaning no key. For example, a stored 3 gives
									// 2, and a stored 1 gives 0. The search settings are read only
									// when a key is left.
									WNum --;
									if (WNum < 1) WNum= 0;
									if (WNum > 0)
									{
										WNumBis= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER( ClefChamp + "_ClefBis", ref ErrProp);
										WNumBis --;
										if (WNumBis < 1) WNumBis= 0;
										WPosCarRech= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER( ClefChamp + "_ClefRechDeb", ref ErrProp);
										if (WPosCarRech <= 0) WPosCarRech= 1;
										WNbCarRech= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER( ClefChamp + "_ClefRechNb", ref ErrProp);
										if (WNbCarRech <= 0) WNbCarRech= 0;
										String WCh= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING( ClefChamp + "_ClefRechSep", ref ErrProp);
										if (Borland.Delphi.Units.System.ha( WCh, "") != 0) WSepNum= WCh[0];
										else WSepNum= '\x00';
									}
								}
								break;

							case 3:
							case 4:
								ListValChoix= Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING( ClefChamp + "_Choix", ref ErrProp);
								break;
						}
						// Every known field gets width 60. Whether it is visible then depends only
						// on whether its code appears in ListChVisOrdre.
						WTailleTypeEntier= 60;
					}

					if ( (WTypeChRech > 0) && (WTailleTypeEntier > 0))
					{
						int PosOrdre = Borland.Delphi.Units.System.Pos( Borland.Delphi.Units.System.hj( WChampRech), ListChVisOrdre);
						if (PosOrdre > 0)
						{
							ClefCount ++;
							// Only the first character of WNum is stored, one digit per column.
							// The search arrays have seven slots, so positions above 7 update the
							// key strings but not the arrays.
							if (PosOrdre <= VG_FClefLibelle.Length)
							{
								Borland.Delphi.Units.System.hg(ref VG_FClefLibelle, PosOrdre - 1, WNum.ToString()[0]);
								Borland.Delphi.Units.System.hg(ref VG_FClefLibelleBis, PosOrdre - 1, WNumBis.ToString()[0]);

								if (PosOrdre <= 7)
								{
									VG_FClefPosCarRech[PosOrdre - 1]= WPosCarRech;
									VG_FClefNbCarRech[PosOrdre - 1]= WNbCarRech;
									VG_FClefSepCarRech[PosOrdre - 1]= WSepNum;
								}
							}

							string ChFormat;
							string ChCadrage;
							switch (WTypeChRech)
							{
								case 2:
									ChCadrage= "1";
									// For numeric fields (type 2), the number of decimals picks
									// the format: 1, 2 and 3 map to 9, 10 and 11, and anything
									// else maps to 8. These fields use alignment "1"; the other
									// types use "0".
									switch (WNbDecimales)
									{
										case 1:  ChFormat= "9"; break;
										case 2:  ChFormat= "10"; break;
										case 3:  ChFormat= "11"; break;
										default:  ChFormat= "8"; break;
									}
									break;

								case 3:
								case 4:
									ChCadrage= "0";
									ChFormat= "1";
									if (Borland.Delphi.Units.System.ha( ListValChoix, "") != 0)
									{
										string ChValChoix= "";
										// A '\0' is added at the end so the last entry is closed
										// the same way as one ending with '+'.
										ListValChoix= ListValChoix + "\0";// mise car de fin
										bool RechTxt= true;
										string ChTxt= "";
										string ChVal= "";
										for (int i = 1; i <= ListValChoix.Length; i ++)
										{
											char C= ListValChoix[i - 1];
											if (C == '%') RechTxt= false;
											else if ( (C == '+') || (C == '\0'))
											{
												if (Borland.Delphi.Units.System.ha( ChTxt, "") != 0) ChValChoix= ChValChoix + "\u0002" + ChVal + "\u0003" + ChTxt;
												RechTxt= true; ChTxt= ""; ChVal= "";
											}
											else if (RechTxt) ChTxt= ChTxt + Borland.Delphi.Units.System.hj( C);
											else ChVal= ChVal + Borland.Delphi.Units.System.hj( C);
										}
										if (Borland.Delphi.Units.System.ha( ChValChoix, "") != 0)
										{
											ChValChoix= PosOrdre.ToString() + "\u0002" + ChValChoix;
											if (Borland.Delphi.Units.System.ha( ListChLargeurPopUp, "") == 0) ListChLargeurPopUp= "1|";
											ListChLargeurPopUp= ListChLargeurPopUp + ChValChoix + "\u0001";
											ChFormat= "19";
										}
									}
									break;
								default:
									ChCadrage= "0";
									ChFormat= "1";
									break;
							}
							// A visible column's segment carries width, position, the fixed 2000,
							// format, heading and alignment. A hidden field gets zeros for
							// position and size and no heading.
							S= S + fgeneral.Units.fgeneral.NT( WTailleTypeEntier) + ",,1,,," + fgeneral.Units.fgeneral.NT( PosOrdre) + ","  + fgeneral.Units.fgeneral.NT( 2000) + "," + ChFormat + "," + ChPropLib + "," + ChCadrage + "|";
						}
						else S= S + fgeneral.Units.fgeneral.NT( WTailleTypeEntier) + ",,1,,,0,0,,|";
					}
				}
				if (ClefCount > 0)
				{
					int Poscac;
					// -2 is passed when the index is inactive and -1 when it is active.
					if (ChRechIndexActif == false) Poscac= -2;
					else Poscac= -1;
					result= VG_FUneBoiteListe.BOITELISTEINIT(PathNomFic, S, ListChLargeur, ListChLargeurPopUp, Posligfic, Poscac, true, true, "", true, FfichierAffiche.Units.FfichierAffiche.VG_GInputBackColor);
					if (Borland.Delphi.Units.System.ha( result, "\u0001") == 0) result= "";
					if (Borland.Delphi.Units.System.ha( result, "\0") == 0)
					{
						fgeneral.Units.fgeneral.EFFACEFIC(PathNomFic);
						result= "";
					}
				}
				else result= "Aucune colonne visible";
			}
			return result;
		}





		/// <summary>
		/// The record count shown is the file size divided by 435.0, passed through fz. A missing
		/// or empty file gives 0, which disables the delete button and clears the bottom panel.
		/// Otherwise the button is enabled, and it is redrawn only when deletion is allowed.
		/// </summary>
		internal void COMPTEUR()
		{
			bool b = true;
			int WTailleFic= fgeneral.Units.fgeneral.TAILLEFIC( VG_Fpathnomfic);
			int n;
			if (WTailleFic > 0) n= (int) Borland.Delphi.Units.System.fz( WTailleFic / 435.0);
			else n= 0;
			LabelCompteur.Text=   n.ToString();
			if (n == 0)
			{
				fgeneral.Units.fgeneral.BOITEBTN( PictureBoxSupp, 10, 2, 0); PictureBoxSupp.Enabled= false;
				Panneaubas.Text= "";
			}
			else
			{
				if (VG_FSuppAutor == b) fgeneral.Units.fgeneral.BOITEBTN( PictureBoxSupp, 10, 1, 0);
				PictureBoxSupp.Enabled= true;
			}
		}


		/// <summary>
		/// Builds the bottom text for the selected row from every visible column whose key digit in
		/// VG_FClefLibelle is above 0. Each such cell is looked up with the column's second key and
		/// its search settings. When the lookup gives nothing, WChampRech is used instead. Results
		/// are joined one per line, and any '|' in them also becomes a line break.
		/// </summary>
		internal void BOITELISTEITEMSELECT(Object Sender, int PosItemFic, int PosItemListview)
		{
			string WChampRech= "";
			string ChInfo= "";
			string ChAff= "";
			string ChAff1= "";
			int WPosIndexOrdreRech= 0;
			int J=0;
			int N0=0;
			int Wpos=0;
			int WLonValRech=0;
			char WSepCarRech;
			int forcpos = 0;
			if ( (PosItemListview > 0) && Borland.Delphi.Units.System.ha( VG_FClefLibelle, "") != 0)
			{
				ChAff= "";
				for (J= 1; J <= VG_FClefLibelle.Length; J ++)
				{
					ChAff1= "";
					N0= Borland.Delphi.Units.System.ge( Borland.Delphi.Units.System.hj( VG_FClefLibelle[J - 1]), ref forcpos);
					if ((forcpos == 0) && (N0 > 0))
					{
						WPosIndexOrdreRech= Borland.Delphi.Units.System.ge( Borland.Delphi.Units.System.hj( VG_FClefLibelleBis[J - 1]), ref forcpos);
						if (forcpos == 0)  {if (WPosIndexOrdreRech < 0) WPosIndexOrdreRech= 0;}
						else WPosIndexOrdreRech= 0;
						ChInfo  = fgeneral.Units.fgeneral.INFOLISTVIEW( VG_FUneBoiteListe.ListViewBoite, J, PosItemListview);						
						// Only the first seven positions have stored search settings; later
						// columns use the defaults.
						if (J <= 7)
						{
							Wpos= VG_FClefPosCarRech[J-1];
							WLonValRech= VG_FClefNbCarRech[J-1];
							WSepCarRech= VG_FClefSepCarRech[J-1];
						}
						else
						{
							Wpos= 1;
							WLonValRech= 0;
							WSepCarRech= '\x00';
						}							
						ChAff1 = FDeclar.Units.FDeclar.RECHFICHIERLIBELLEOUBISSIMPLE( ChInfo, N0, WPosIndexOrdreRech, Wpos ,WLonValRech, WSepCarRech, ref WChampRech);
						if (Borland.Delphi.Units.System.ha( ChAff1, "") == 0) ChAff1= WChampRech;
					}
					if (Borland.Delphi.Units.System.ha( ChAff1, "") != 0)
					{
						if (Borland.Delphi.Units.System.ha( ChAff, "") != 0) ChAff= ChAff + '\n';
						ChAff= ChAff + ChAff1;
					}
				}
				if (Borland.Delphi.Units.System.ha( ChAff, "") != 0)
				{
					for (int J1 = 1; J1 <= ChAff.Length; J1 ++)
						if (ChAff[J1 - 1] == '|') Borland.Delphi.Units.System.hg(ref ChAff,J1 - 1, '\n');
				}
				Panneaubas.Text = ChAff;
				// Update repaints the label at once, so the text appears even while the list keeps
				// handling input.
				Panneaubas.Update();
			}
		}

		internal void BOITELISTEENTEROUESCAPPUI(Object Sender, int PosItemFic, int PosItemListview)
		{
			// Position 0 means no row is selected, so Enter or Esc goes through the close button
			// logic, including the check for loading in progress.
			if (PosItemListview == 0)
			{
				this.PictureBoxFERME_Click(this, System.EventArgs.Empty);
			}
		}

		internal void BOITELISTESUPPAPPUI(Object Sender, int PosItemFic, int PosItemListview)
		{
			// Reuses the delete button handler, so the same permission, selection and confirmation
			// checks apply to the keyboard delete.
			if (PosItemListview > 0) 
			{ 
				this.PictureBoxSupp_Click(this, System.EventArgs.Empty);
			}
		}
	}
}
