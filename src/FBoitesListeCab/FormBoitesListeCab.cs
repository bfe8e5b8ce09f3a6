/*
 * Shows a borderless modal box that lists the records of a fixed-length record file. The user can
 * pick a line, type or read a code that is looked up in that file, or run a search in a second
 * file. The chosen code is returned in VG_Ftextesaisi and the whole record in VG_Fligficdeb, with
 * DialogResult OK. AFFICHEFORM must be called first: it copies its parameters into the VG_F
 * fields, decodes the extra bit flags, lays out the panels from the bottom up, then builds or
 * resizes the TBoiteListe and loads the file. VG_FInit stays true during that setup so the event
 * handlers stay passive. Afterwards the key handlers, the list callbacks and the search button all
 * resolve codes through RECHERCHECODEFIC, and drags move the window through the
 * VG_FXorig/VG_FYorig pair.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Threading;
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace FBoitesListeCab
{
	/// <summary>
	/// Summary description for FormBoitesListeCab.
	/// </summary>
	///
	[Borland.Delphi.TUnitName("FBoitesListeCab")]
	public class FormBoitesListeCab : System.Windows.Forms.Form
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Hosts the TBoiteListe; AFFICHEFORM sets its height to whatever space is left between the
		/// title and the stacked bottom panels.
		/// </summary>
		private System.Windows.Forms.Panel PanelPrin;
		private System.Windows.Forms.Panel PanelBtn;
		private System.Windows.Forms.Label LabelCompteur;
		private System.Windows.Forms.PictureBox PictureBoxSupp;
		private System.Windows.Forms.Label Panneaubas;
		private System.Windows.Forms.Panel PanelEdit;
		private System.Windows.Forms.TextBox TextboxTexte;
		private System.Windows.Forms.Label LabelASaisir;
		private System.Windows.Forms.PictureBox PictureBoxSip;
		private System.Windows.Forms.Label LabelTitre;
		private System.Windows.Forms.PictureBox PictureBoxFerme;
		private System.Windows.Forms.Label LabelActivite;
		private System.Windows.Forms.PictureBox PictureBoxRech;
		private System.Windows.Forms.PictureBox PictureBoxCreer;
		private System.Windows.Forms.PictureBox PictureBoxModif;
		/// <summary>
		/// One-shot timer: TIMERDELAILCTDEMARRE sets its interval and starts it, and its tick
		/// handler disables it before firing the decoder trigger.
		/// </summary>
		private System.Windows.Forms.Timer TimerDelaiLct;
		private System.Windows.Forms.Label PanneauEcho;
		/// <summary>
		/// One-shot timer with a 10 ms interval set in the constructor; AFFICHEFORM enables it as
		/// its last step so the search runs after VG_FInit is cleared.
		/// </summary>
		private System.Windows.Forms.Timer TimerAutoRecherche;



		/// <summary>
		/// Most positions and sizes set here are overwritten by AFFICHEFORM, so edits here only
		/// matter for properties it leaves alone, such as fonts, names and event wiring.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.PanelPrin = new System.Windows.Forms.Panel();
            this.PanelBtn = new System.Windows.Forms.Panel();
            this.PictureBoxModif = new System.Windows.Forms.PictureBox();
            this.PictureBoxCreer = new System.Windows.Forms.PictureBox();
            this.PictureBoxRech = new System.Windows.Forms.PictureBox();
            this.LabelCompteur = new System.Windows.Forms.Label();
            this.PictureBoxSupp = new System.Windows.Forms.PictureBox();
            this.Panneaubas = new System.Windows.Forms.Label();
            this.PanelEdit = new System.Windows.Forms.Panel();
            this.PictureBoxSip = new System.Windows.Forms.PictureBox();
            this.LabelASaisir = new System.Windows.Forms.Label();
            this.TextboxTexte = new System.Windows.Forms.TextBox();
            this.LabelTitre = new System.Windows.Forms.Label();
            this.PictureBoxFerme = new System.Windows.Forms.PictureBox();
            this.LabelActivite = new System.Windows.Forms.Label();
            this.TimerDelaiLct = new System.Windows.Forms.Timer(this.components);
            this.PanneauEcho = new System.Windows.Forms.Label();
            this.TimerAutoRecherche = new System.Windows.Forms.Timer(this.components);
            this.PanelBtn.SuspendLayout();
            this.PanelEdit.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelPrin
            // 
            this.PanelPrin.BackColor = System.Drawing.Color.LightBlue;
            this.PanelPrin.Location = new System.Drawing.Point(8, 32);
            this.PanelPrin.Name = "PanelPrin";
            this.PanelPrin.Size = new System.Drawing.Size(224, 88);
            this.PanelPrin.TabIndex = 28;
            // 
            // PanelBtn
            // 
            this.PanelBtn.BackColor = System.Drawing.Color.LightBlue;
            this.PanelBtn.Controls.Add(this.PictureBoxModif);
            this.PanelBtn.Controls.Add(this.PictureBoxCreer);
            this.PanelBtn.Controls.Add(this.PictureBoxRech);
            this.PanelBtn.Controls.Add(this.LabelCompteur);
            this.PanelBtn.Controls.Add(this.PictureBoxSupp);
            this.PanelBtn.Location = new System.Drawing.Point(8, 144);
            this.PanelBtn.Name = "PanelBtn";
            this.PanelBtn.Size = new System.Drawing.Size(224, 32);
            this.PanelBtn.TabIndex = 30;
            // 
            // PictureBoxModif
            // 
            this.PictureBoxModif.BackColor = System.Drawing.Color.Black;
            this.PictureBoxModif.Location = new System.Drawing.Point(164, 4);
            this.PictureBoxModif.Name = "PictureBoxModif";
            this.PictureBoxModif.Size = new System.Drawing.Size(24, 24);
            this.PictureBoxModif.TabIndex = 17;
            this.PictureBoxModif.TabStop = false;
            this.PictureBoxModif.Click += new System.EventHandler(this.PictureBoxModif_Click);
            // 
            // PictureBoxCreer
            // 
            this.PictureBoxCreer.BackColor = System.Drawing.Color.Black;
            this.PictureBoxCreer.Location = new System.Drawing.Point(135, 4);
            this.PictureBoxCreer.Name = "PictureBoxCreer";
            this.PictureBoxCreer.Size = new System.Drawing.Size(24, 24);
            this.PictureBoxCreer.TabIndex = 16;
            this.PictureBoxCreer.TabStop = false;
            this.PictureBoxCreer.Click += new System.EventHandler(this.PictureBoxCreer_Click);
            // 
            // PictureBoxRech
            // 
            this.PictureBoxRech.BackColor = System.Drawing.Color.Black;
            this.PictureBoxRech.Location = new System.Drawing.Point(106, 4);
            this.PictureBoxRech.Name = "PictureBoxRech";
            this.PictureBoxRech.Size = new System.Drawing.Size(24, 24);
            this.PictureBoxRech.TabIndex = 15;
            this.PictureBoxRech.TabStop = false;
            this.PictureBoxRech.Click += new System.EventHandler(this.PictureBoxRech_Click);
            // 
            // LabelCompteur
            // 
            this.LabelCompteur.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.LabelCompteur.Location = new System.Drawing.Point(8, 8);
            this.LabelCompteur.Name = "LabelCompteur";
            this.LabelCompteur.Size = new System.Drawing.Size(40, 16);
            this.LabelCompteur.TabIndex = 14;
            this.LabelCompteur.Text = "0";
            // 
            // PictureBoxSupp
            // 
            this.PictureBoxSupp.BackColor = System.Drawing.Color.Black;
            this.PictureBoxSupp.Location = new System.Drawing.Point(193, 4);
            this.PictureBoxSupp.Name = "PictureBoxSupp";
            this.PictureBoxSupp.Size = new System.Drawing.Size(24, 24);
            this.PictureBoxSupp.TabIndex = 13;
            this.PictureBoxSupp.TabStop = false;
            this.PictureBoxSupp.Click += new System.EventHandler(this.PictureBoxSupp_Click);
            // 
            // Panneaubas
            // 
            this.Panneaubas.BackColor = System.Drawing.Color.LightBlue;
            this.Panneaubas.Location = new System.Drawing.Point(8, 232);
            this.Panneaubas.Name = "Panneaubas";
            this.Panneaubas.Size = new System.Drawing.Size(224, 24);
            this.Panneaubas.TabIndex = 32;
            this.Panneaubas.Text = "Panneaubas";
            this.Panneaubas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // PanelEdit
            // 
            this.PanelEdit.BackColor = System.Drawing.Color.LightBlue;
            this.PanelEdit.Controls.Add(this.PictureBoxSip);
            this.PanelEdit.Controls.Add(this.LabelASaisir);
            this.PanelEdit.Controls.Add(this.TextboxTexte);
            this.PanelEdit.Location = new System.Drawing.Point(8, 184);
            this.PanelEdit.Name = "PanelEdit";
            this.PanelEdit.Size = new System.Drawing.Size(224, 32);
            this.PanelEdit.TabIndex = 33;
            // 
            // PictureBoxSip
            // 
            this.PictureBoxSip.BackColor = System.Drawing.Color.Black;
            this.PictureBoxSip.Location = new System.Drawing.Point(192, 5);
            this.PictureBoxSip.Name = "PictureBoxSip";
            this.PictureBoxSip.Size = new System.Drawing.Size(24, 24);
            this.PictureBoxSip.TabIndex = 12;
            this.PictureBoxSip.TabStop = false;
            this.PictureBoxSip.Click += new System.EventHandler(this.PictureBoxSip_Click);
            // 
            // LabelASaisir
            // 
            this.LabelASaisir.Location = new System.Drawing.Point(16, 8);
            this.LabelASaisir.Name = "LabelASaisir";
            this.LabelASaisir.Size = new System.Drawing.Size(88, 20);
            this.LabelASaisir.TabIndex = 11;
            this.LabelASaisir.Text = "Code";
            this.LabelASaisir.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // TextboxTexte
            // 
            this.TextboxTexte.BackColor = System.Drawing.Color.Cornsilk;
            this.TextboxTexte.Location = new System.Drawing.Point(112, 5);
            this.TextboxTexte.Name = "TextboxTexte";
            this.TextboxTexte.Size = new System.Drawing.Size(64, 22);
            this.TextboxTexte.TabIndex = 5;
            this.TextboxTexte.Text = "TextBoxTexte";
            this.TextboxTexte.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextboxTexte_KeyDown);
            this.TextboxTexte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextboxTexte_KeyPress);
            this.TextboxTexte.TextChanged += new System.EventHandler(this.TextboxTexte_TextChanged);
            this.TextboxTexte.Leave += new System.EventHandler(this.TextboxTexte_Leave);
            this.TextboxTexte.Enter += new System.EventHandler(this.TextboxTexte_Enter);
            // 
            // LabelTitre
            // 
            this.LabelTitre.BackColor = System.Drawing.Color.Blue;
            this.LabelTitre.ForeColor = System.Drawing.Color.White;
            this.LabelTitre.Location = new System.Drawing.Point(0, 0);
            this.LabelTitre.Name = "LabelTitre";
            this.LabelTitre.Size = new System.Drawing.Size(240, 30);
            this.LabelTitre.TabIndex = 34;
            this.LabelTitre.Text = "LabelTitre";
            this.LabelTitre.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseUp);
            this.LabelTitre.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseMove);
            this.LabelTitre.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseDown);
            // 
            // PictureBoxFerme
            // 
            this.PictureBoxFerme.BackColor = System.Drawing.Color.Black;
            this.PictureBoxFerme.Location = new System.Drawing.Point(216, 6);
            this.PictureBoxFerme.Name = "PictureBoxFerme";
            this.PictureBoxFerme.Size = new System.Drawing.Size(17, 17);
            this.PictureBoxFerme.TabIndex = 35;
            this.PictureBoxFerme.TabStop = false;
            this.PictureBoxFerme.Click += new System.EventHandler(this.PictureBoxFERME_Click);
            // 
            // LabelActivite
            // 
            this.LabelActivite.BackColor = System.Drawing.Color.LightBlue;
            this.LabelActivite.Location = new System.Drawing.Point(7, 127);
            this.LabelActivite.Name = "LabelActivite";
            this.LabelActivite.Size = new System.Drawing.Size(225, 16);
            this.LabelActivite.TabIndex = 36;
            this.LabelActivite.Text = "LabelActivite";
            // 
            // TimerDelaiLct
            // 
            this.TimerDelaiLct.Tick += new System.EventHandler(this.TimerDelaiLct_Tick);
            // 
            // PanneauEcho
            // 
            this.PanneauEcho.BackColor = System.Drawing.Color.LightBlue;
            this.PanneauEcho.Location = new System.Drawing.Point(8, 262);
            this.PanneauEcho.Name = "PanneauEcho";
            this.PanneauEcho.Size = new System.Drawing.Size(224, 24);
            this.PanneauEcho.TabIndex = 37;
            this.PanneauEcho.Text = "PanneauEcho";
            this.PanneauEcho.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // TimerAutoRecherche
            // 
            this.TimerAutoRecherche.Tick += new System.EventHandler(this.TimerAutoRecherche_Tick);
            // 
            // FormBoitesListeCab
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(240, 294);
            this.Controls.Add(this.PanneauEcho);
            this.Controls.Add(this.LabelActivite);
            this.Controls.Add(this.PictureBoxFerme);
            this.Controls.Add(this.PanelEdit);
            this.Controls.Add(this.Panneaubas);
            this.Controls.Add(this.PanelBtn);
            this.Controls.Add(this.PanelPrin);
            this.Controls.Add(this.LabelTitre);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FormBoitesListeCab";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "BoiteListeCab";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBoitesListeCab_MouseDown);
            this.Load += new System.EventHandler(this.FormBoitesListeCab_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormBoitesListeCab_MouseUp);
            this.Activated += new System.EventHandler(this.FormBoitesListeCab_Activated);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormBoitesListeCab_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormBoitesListeCab_MouseMove);
            this.PanelBtn.ResumeLayout(false);
            this.PanelEdit.ResumeLayout(false);
            this.ResumeLayout(false);
		}		
		
		internal bool VG_FisDisposedCF;
		/// <summary>
		/// True from construction and throughout AFFICHEFORM; while set, the close button, the
		/// caret move in TextChanged and the Enter/Leave decoder switching are all skipped.
		/// </summary>
		internal bool VG_FInit;
		internal string VG_FListecol;
		/// <summary>
		/// Created on the first AFFICHEFORM call and kept for later calls, which only force its
		/// height.
		/// </summary>
		internal FboitesListe.TBoiteListe VG_FUneBoiteListe;
		internal string VG_Fpathnomfic;
		internal bool VG_Fmajuscules;
		/// <summary>
		/// List column echoed into PanneauEcho on selection; 0 or less disables the echo panel.
		/// </summary>
		internal int VG_FEchoCol;
		/// <summary>
		/// Always stored positive; a negative record length passed to AFFICHEFORM is flipped here
		/// and clears VG_FDichot.
		/// </summary>
		internal int VG_FLgEnregFic;
		/// <summary>
		/// Drag origin in the coordinates of the pressed control; -1 in either field means no drag
		/// is in progress.
		/// </summary>
		internal int VG_FXorig;
		internal int VG_FYorig;
		internal string VG_Ftextesaisi;
		/// <summary>
		/// Accepted length range; AFFICHEFORM clamps negatives to 0 and turns a maximum of 0 into
		/// 250.
		/// </summary>
		internal int VG_Fminsaisie;
		internal int VG_Fmaxsaisie;
		internal string VG_FCarAutorise;
		/// <summary>
		/// 1-based start and length of the code inside a record; either one at 0 makes
		/// RECHERCHECODEFIC find nothing.
		/// </summary>
		internal int VG_FPosCarLigFic;
		internal int VG_FLgCarLigFic;
		/// <summary>
		/// Padding rule for lookups: 1 left-pads with zeros, any other value right-pads with
		/// spaces.
		/// </summary>
		internal int VG_FTypeCarFic;
		/// <summary>
		/// Tick count of the last rejected key; input is accepted only when TICKCOMPARE returns 0
		/// for it, and every rejection stores a fresh tick.
		/// </summary>
		internal int VG_FDerntickerr;
		internal bool VG_Fpremactivation;
		/// <summary>
		/// Settings for the second file, passed as they stand to BOITELISTECHOIXFICRECH by the
		/// search button.
		/// </summary>
		internal string VG_FPathNomFicRech;
		internal string VG_FListeColFicRech;
		internal int VG_FLgEnregFicRech;
		internal int VG_FPosCarLigFicRech;
		internal int VG_FLgCarLigFicRech;
		internal int VG_FPosExtLigFicRech;
		internal int VG_FLgExtLigFicRech;
		internal int VG_FTypeCarFicRech;
		internal int VG_FModeFicRech;
		/// <summary>
		/// Focus rule after display: 1 selects the text, 2 puts the caret at the end, 3 focuses the
		/// list; adding 128 makes the first activation run the search instead.
		/// </summary>
		internal byte VG_Feditsaisiefin;
		internal string VG_FMsgErr;
		/// <summary>
		/// When true, a code not found in the file is rejected; when false, it is accepted as typed
		/// with an empty record.
		/// </summary>
		internal bool VG_FAbsErr;
		internal string VG_Fligficdeb;
		/// <summary>
		/// Chooses which FBase lookup RECHERCHECODEFIC uses; when false, the modify, create and
		/// search buttons are also hidden.
		/// </summary>
		internal bool VG_FDichot;
		/// <summary>
		/// When false, Enter on a list line is ignored and only typed or read codes can close the
		/// box with OK.
		/// </summary>
		internal bool VG_FEnterList;
		
			
		private void FormBoitesListeCab_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			bool b = true;
			System.Drawing.Graphics g;
			g = e.Graphics;
			// Draws a 1-pixel frame around the borderless form; Width - 1 and Height - 1 keep the
			// right and bottom edges inside the client area.
			g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 0, Width - 1, Height - 1);
			if (LabelTitre.Visible == b)
			{
				// Adds a second frame around the title band, which sits at top 1 with the height
				// set by AFFICHEFORM.
				g.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 0, Width - 1, LabelTitre.Height + 1);
			}
		}
		
		private void PictureBoxFERME_Click(object sender, System.EventArgs e)
		{
			bool b = true;
			// Clicks during setup are ignored; afterwards the form cancels only when BOITEBTN with
			// these arguments returns 1.
			if (VG_FInit != b)
			{
				if (fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFerme, 8, 0, 0) == 1)
				{
					fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFerme, 8, 2, 0);
					DialogResult = System.Windows.Forms.DialogResult.Cancel;
				}
			}
		}
		
		/// <summary>
		/// All setup happens in AFFICHEFORM rather than here.
		/// </summary>
		private void FormBoitesListeCab_Load(object sender, System.EventArgs e)
		{
		}
		
		private void FormBoitesListeCab_Activated(object sender, System.EventArgs e)
		{
			bool b = true;
			// Runs once per AFFICHEFORM call, because AFFICHEFORM re-arms VG_Fpremactivation at
			// its end.
			if (VG_Fpremactivation == b)
			{
				VG_Fpremactivation = false;
				// When TPPDA is true, AFFICHEFORM has already applied the focus rule, so nothing
				// is done here.
				if (!fgeneral.Units.fgeneral.TPPDA())
				{
					// The 128 bit is set by AFFICHEFORM to ask for an automatic search; for
					// example 129 becomes 1 and then the search runs.
					if ((VG_Feditsaisiefin & 128) == 128)
					{
						VG_Feditsaisiefin = (byte) (VG_Feditsaisiefin - 128);
						PictureBoxRech_Click(this, System.EventArgs.Empty);
					}
					else
					{
						switch (VG_Feditsaisiefin)
						{
							case 1:
								fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
								break;
							case 2:
								fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
								break;
							case 3:
								if (VG_FUneBoiteListe != null)
								{
									VG_FUneBoiteListe.BOITELISTEFOCUS();
								}
								break;
						}
					}
				}
			}
		}
		
		private void PictureBoxSupp_Click(object sender, System.EventArgs e)
		{
			int pos;
			pos = 0;
			// Acts only when BOITEBTN returns 1 for the button; nothing happens when no line is
			// selected (position 0).
			if (fgeneral.Units.fgeneral.BOITEBTN(PictureBoxSupp, 10, 0, 0) == 1)
			{
				pos = fgeneral.Units.fgeneral.LISTVIEWPREMSELECT(VG_FUneBoiteListe.ListViewBoite);
				if (pos > 0)
				{
					if (FboitesAutres.Units.FboitesAutres.BOITEAINFO(this, 120, "Suppression", "Confirmez la suppression de cette ligne", "Non", "Oui", 0, 2))
					{
						// The list position is mapped to a file position first, because deletion
						// works on the file record and not on the list row.
						pos = VG_FUneBoiteListe.BOITELISTEPOSITEMFIC(pos);
						if (pos > 0)
						{
							VG_FUneBoiteListe.BOITELISTESUPPRIMELIGNEFIC(pos);
						}
						// Recounts even when the mapping fails; when the file becomes empty this
						// disables the delete, search and modify buttons.
						COMPTEUR();
					}
				}
			}
		}
		
		private void TextboxTexte_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool b;
			b = false;
			// TOUCHEACTION maps the key to an action code; only the listed codes mark the key as
			// handled, and any other key keeps its default behaviour.
			switch (fgeneral.Units.fgeneral.TOUCHEACTION((ushort) e.KeyValue))
			{
				case 1:
					b = true;
					// Action 1 toggles the input panel exactly as the SIP icon does; action 9 runs
					// the same search as the search button.
					PictureBoxSip_Click(this, System.EventArgs.Empty);
					break;
				case 2:
					b = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE('\u001B');
					break;
				case 3:
					b = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE('\b');
					break;
				case 4:
					b = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE('\t');
					break;
				case 5:
					b = true;
					TextboxTexte.Text = "";
					break;
				case 9:
					b = true;
					PictureBoxRech_Click(this, System.EventArgs.Empty);
					break;
				case 21:
					b = true;
					fgeneral.Units.fgeneral.TOUCHEENVOISPECIALMSG();
					break;
			} //end case
			if (b)
			{
				e.Handled = true;
			}
		}
		
		private void PictureBoxSip_Click(object sender, System.EventArgs e)
		{
			fgeneral.Units.fgeneral.SIPPOSTOGGLE(PanelEdit);
		}
		
		private void LabelTitre_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Title dragging applies only when TPPDA is false; otherwise drags start in the form's
			// MouseDown, which checks the title rectangle itself.
			if (!fgeneral.Units.fgeneral.TPPDA())
			{
				if (VG_FXorig != - 1 && VG_FYorig != - 1)
				{
					// e.X and e.Y are relative to the title label, so the offset from the press
					// point moves the form by the same amount.
					Left = Left + e.X - VG_FXorig;
					Top = Top + e.Y - VG_FYorig;
				}
			}
		}
		
		private void LabelTitre_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			VG_FXorig = - 1;
			VG_FYorig = - 1;
		}
		
		private void LabelTitre_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			VG_FXorig = e.X;
			VG_FYorig = e.Y;
		}
		
		private void FormBoitesListeCab_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool b = true;
			int x;
			int y;
			int t;
			int h;
			int l;
			int w;
			// A drag starts only when the press lands inside the title rectangle, edges included;
			// any other press clears the origin to -1.
			if (fgeneral.Units.fgeneral.TPPDA() == b && LabelTitre.Visible == b)
			{
				x = e.X;
				y = e.Y;
				t = LabelTitre.Top;
				// For example, with the title at top 1 and height 20, a press at y 15 is inside
				// and a press at y 25 resets the drag.
				h = LabelTitre.Top + LabelTitre.Height;
				if (y >= t)
				{
					if (y <= h)
					{
						l = LabelTitre.Left;
						w = LabelTitre.Left + LabelTitre.Width;
						if (x >= l)
						{
							if (x <= w)
							{
								VG_FXorig = x;
								VG_FYorig = y;
							}
							else
							{
								VG_FXorig = - 1;
								VG_FYorig = - 1;
							}
						}
						else
						{
							VG_FXorig = - 1;
							VG_FYorig = - 1;
						}
					}
					else
					{
						VG_FXorig = - 1;
						VG_FYorig = - 1;
					}
				}
				else
				{
					VG_FXorig = - 1;
					VG_FYorig = - 1;
				}
			}
			else
			{
				VG_FXorig = - 1;
				VG_FYorig = - 1;
			}
		}
		
		private void FormBoitesListeCab_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int l, t, x, y, dx, dy;
			// Moves the form only after the pointer has gone more than 4 pixels on either axis, so
			// a tap does not nudge it.
			if (VG_FXorig != - 1 && VG_FYorig != - 1)
			{
				l = Left;
				t = Top;
				x = l + e.X - VG_FXorig;
				y = t + e.Y - VG_FYorig;
				// dx and dy reduce to e.X - VG_FXorig and e.Y - VG_FYorig; for an origin of
				// (50,10), a pointer at (53,12) gives 3 and 2 and no move, while (56,10) gives 6
				// and moves the form 6 pixels right.
				dx = x - l;  // nbre de pixel de decalage en x
				dy = y - t;  // nbre de pixel de decalage en y
				if (dx < 0)
				{
					dx = dx * - 1;
				}
				if (dy < 0)
				{
					dy = dy * - 1;
				}
				if (dx > 4 || dy > 4)
				{
					Top = y;
					Left = x;
				}
			}
		}
		
		private void FormBoitesListeCab_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			VG_FXorig = - 1;
			VG_FYorig = - 1;
		}
		
		private void TextboxTexte_TextChanged(object sender, System.EventArgs e)
		{
			bool b = true;
			if (VG_Fmajuscules == b)
			{
				// Uppercases every change; the caret is then sent to the end only after setup, so
				// AFFICHEFORM can fill the box without this.
				TextboxTexte.Text = fgeneral.Units.fgeneral.UPCASESTR(TextboxTexte.Text);
				if (!VG_FInit)
				{
					fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
				}
			}
		}
		
		private void TextboxTexte_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool b = true;
			string s, txtval;
			int l, l1, l2;
			char c;
			bool trouve, okok;
			//on teste le caractere tape.
			if (e.KeyChar == '\t')
			{
				//la tabulation n'est pas traitee.
			}
			else if (e.KeyChar == '\r')
			{
				e.Handled = true;
				// "\0" marks that no code has been accepted yet; the lookup below runs only if the
				// marker was replaced.
				s = "\0";
				// A code held by the decoder takes priority over the text in the box; the box text
				// is used only when the decoder returns nothing.
				txtval = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
				if (!string.IsNullOrEmpty(txtval))
				{
					// If REGLECABTRAITEBEEP returns empty, the marker stays in place and Enter
					// does nothing further.
					txtval = FRegles.Units.FRegles.REGLECABTRAITEBEEP(txtval, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
					if (!string.IsNullOrEmpty(txtval))
					{
						if (VG_Fmajuscules == b)
						{
							txtval = fgeneral.Units.fgeneral.UPCASESTR(txtval);
						}
						// A read code that fails VERIFCAB produces an error beep and the caret
						// goes to the end, with no lookup.
						if (VERIFCAB(txtval, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU()))
						{
							s = txtval;
							TextboxTexte.Text = s;
						}
						else
						{
							fgeneral.Units.fgeneral.BEEPERR3();
							fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
						}
					}
				}
				else
				{
					//saisie au clavier
					VG_FDerntickerr = FBoitesListeCab.Units.FBoitesListeCab.TICKCOMPARE(VG_FDerntickerr);
					if (VG_FDerntickerr == 0)
					{
						l1 = TextboxTexte.Text.Length;
						// A maximum of 0 sets the upper bound to the current length, which means
						// no upper limit; with bounds 3 and 8, "AB" beeps and is selected.
						if (VG_Fmaxsaisie == 0)
						{
							l2 = l1;
						}
						else
						{
							l2 = VG_Fmaxsaisie;
						}
						if (l1 < VG_Fminsaisie || l1 > l2)
						{
							fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
							fgeneral.Units.fgeneral.BEEPSYSTEME(2);
						}
						else
						{
							s = TextboxTexte.Text;
						}
					}
					else
					{
						// Enter pressed while TICKCOMPARE still reports the last error clears the
						// box instead of validating it.
						TextboxTexte.Text = "";
					}
				}
				if (s != "\0")
				{
					// txtval is overwritten with the found record, or with "" on a miss.
					l = RECHERCHECODEFIC(s, ref txtval);
					if (l > 0)
					{
						if (VG_FPosCarLigFic > 0 && VG_FLgCarLigFic > 0)
						{
							// On a hit, the returned code is taken from the record itself, and it
							// is treated as not found when the record is too short for the code
							// field.
							if (txtval != null && txtval.Length >= (VG_FPosCarLigFic + VG_FLgCarLigFic - 1))
							{
								trouve = true;
								s = txtval.Substring(VG_FPosCarLigFic - 1, VG_FLgCarLigFic);
							}
							else
							{
								trouve = false;
							}
						}
						else
						{
							trouve = false;
						}
					}
					else if (VG_FAbsErr == b)
					{
						trouve = false;
					}
					else
					{
						trouve = true;
					}
					if (trouve)
					{
						if (FBoitesListeCab.Units.FBoitesListeCab.VG_Gautobeepval == b)
						{
							fgeneral.Units.fgeneral.BEEPVAL();
						}
						VG_Ftextesaisi = s;
						VG_Fligficdeb = txtval;
						// Setting DialogResult closes the modal form with the code and record
						// already stored.
						DialogResult = System.Windows.Forms.DialogResult.OK;
					}
					else
					{
						if (!string.IsNullOrEmpty(VG_FMsgErr))
						{
							// Shows the caller's message if one was given, otherwise only beeps;
							// the text is then selected for retyping.
							FboitesAutres.Units.FboitesAutres.BOITEASIMPLE(this, 0, "Information", VG_FMsgErr, "", 0, 2);
						}
						else
						{
							fgeneral.Units.fgeneral.BEEPSYSTEME(2);
						}
						fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
					}
				}
			}
			else if (e.KeyChar == 27)
			{
				e.Handled = true;
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
			else if (e.KeyChar >= 32)
			{
				VG_FDerntickerr = FBoitesListeCab.Units.FBoitesListeCab.TICKCOMPARE(VG_FDerntickerr);
				// Printable keys are swallowed while TICKCOMPARE reports that a recent error is
				// still pending.
				if (VG_FDerntickerr == 0)
				{
					s = TextboxTexte.Text;
					// At MaxLength a key is accepted only if a selection exists that does not
					// start at the end, so typing replaces that selection.
					if (s.Length == TextboxTexte.MaxLength)
					{
						if (TextboxTexte.SelectionLength > 0)
						{
							//il ya une selection il faut tester le cur txt insertion
							if (TextboxTexte.SelectionStart == TextboxTexte.MaxLength)
							{
								okok = false;
							}
							else
							{
								okok = true;
							}
						}
						else
						{
							okok = false;
						}
						if (okok == false)
						{
							//tiens il ny a pas de selection ou mais le curtxt est a la fin on ne peut pas dc inserer
							e.Handled = true;
							fgeneral.Units.fgeneral.BEEPSYSTEME(2);
							// Storing the tick makes the pending-error check reject the following
							// keys as well.
							VG_FDerntickerr = System.Environment.TickCount;
						}
					}
					if (e.Handled == false)
					{
						c = e.KeyChar;
						if (VG_Fmajuscules == b)
						{
							// The uppercased character is used only for the test; the box text
							// itself is uppercased by TextChanged.
							c = fgeneral.Units.fgeneral.UPCASECHAR(c);
						}
						if (!string.IsNullOrEmpty(VG_FCarAutorise))
						{
							if (string.IsNullOrEmpty(TextboxTexte.Text))
							{
								// TESTUNCAR's result is used directly as Handled, so true rejects
								// the key; the second argument is true only when the box is empty,
								// so the first character is tested separately.
								e.Handled = fgeneral.Units.fgeneral.TESTUNCAR(c, true, TextboxTexte.Text, VG_FCarAutorise, TextboxTexte.SelectionLength);
							}
							else
							{
								e.Handled = fgeneral.Units.fgeneral.TESTUNCAR(c, false, TextboxTexte.Text, VG_FCarAutorise, TextboxTexte.SelectionLength);
							}
							if (e.Handled == b)
							{
								VG_FDerntickerr = System.Environment.TickCount;
								fgeneral.Units.fgeneral.BEEPSYSTEME(2);
							}
						}
					}
				}
				else
				{
					e.Handled = true;
				}
			}
		}
		
		private void PictureBoxRech_Click(object sender, System.EventArgs e)
		{
			bool b = true;
			uint extra;
			int l;
			string s, tit, txtval, txtdef, lstcol, sep, trait, firstline;
			int maxcarligne, posligne, lgligne, posclelu, modefic, lgenreg;
			int posext, lgext;
			int typecarlu;
			int compteur;
			string pathfic;
			byte optrech, mlc;
			string ligdeb = null;
			// The search exists only for files using the VG_FDichot lookup, and only while the
			// button is visible and enabled; COMPTEUR disables it when the file is empty.
			if (VG_FDichot)
			{
				if (PictureBoxRech.Visible == b)
				{
					if (PictureBoxRech.Enabled == b)
					{
						tit = "Recherche";
						firstline = "";
						txtval = "";
						txtdef = "";
						lstcol = VG_FListeColFicRech;
						sep = "";
						trait = "\r\n";
						posligne = VG_FPosCarLigFicRech;
						lgligne = VG_FLgCarLigFicRech;
						maxcarligne = 0;
						modefic = VG_FModeFicRech;
						posclelu = 0;
						posext = VG_FPosExtLigFicRech;
						lgext = VG_FLgExtLigFicRech;
						typecarlu = 0;
						pathfic = VG_FPathNomFicRech;
						lgenreg = VG_FLgEnregFicRech;
						optrech = 0;
						// The option value passed to the search dialog gains 2 when uppercase
						// entry is active.
						extra = 29;
						if (VG_Fmajuscules == b)
						{
							extra = extra + 2;
						}
						mlc = 1;
						compteur = 0;
						s = FListeChoix.Units.FListeChoix.BOITELISTECHOIXFICRECH(this, 0, tit, firstline, "", "", "", "", "", "", txtval, txtdef, lstcol, pathfic, sep, trait, lgenreg, posligne, lgligne, maxcarligne, modefic, posext, lgext, typecarlu, posclelu, optrech, extra, mlc, ref compteur);
						// A result is used only when the dialog returns a count above zero;
						// otherwise the box keeps its text.
						if (compteur > 0)
						{
							txtval = "";
							l = RECHERCHECODEFIC(s, ref ligdeb);
							if (l > 0)
							{
								// Scrolls the list to the matching record, then takes the field at
								// posext/lgext from it; for example, posext 5 and lgext 3 on
								// "0001ABC  " give "ABC".
								VG_FUneBoiteListe.BOITELISTEVISLIGNEFIC(l);
								if (posext > 0 && lgext > 0)
								{
									if (ligdeb != null && posext <= ligdeb.Length)
									{
										if ((posext + lgext - 1) <= ligdeb.Length)
										{
											txtval = ligdeb.Substring(posext - 1, lgext);
											txtval = fgeneral.Units.fgeneral.SUPESPACE(txtval, 0);
											// A field that fails the length or character rules is
											// discarded, which leads to the error beep and clears
											// the box.
											if (! fgeneral.Units.fgeneral.TESTUNECHAINE(txtval, VG_FCarAutorise, VG_Fminsaisie, VG_Fmaxsaisie))
											{
												txtval = "";
											}
										}
									}
								}
							}
							if (string.IsNullOrEmpty(txtval))
							{
								fgeneral.Units.fgeneral.BEEPERR();
							}
							TextboxTexte.Text = txtval;
						}
						// Focus returns to the edit box when it is shown, otherwise to the list
						// when the focus rule is 3.
						if (PanelEdit.Visible == b)
						{
							fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
						}
						else if (VG_Feditsaisiefin == 3)
						{
							//on focus liste si on veut
							if (VG_FUneBoiteListe != null)
							{
								VG_FUneBoiteListe.BOITELISTEFOCUS();
							}
						}
					}
				}
			}
		}
		
		private void TimerDelaiLct_Tick(object sender, System.EventArgs e)
		{
			//on arrete le delai de lct.
			bool b = true;
			// The timer is disabled first so each start produces a single trigger.
			TimerDelaiLct.Enabled = false;
			// Only the first tick after VG_GPresentation is set uses the 5009 value; that flag is
			// consumed here and later ticks use 5000.
			if (FBoitesListeCab.Units.FBoitesListeCab.VG_GPresentation == b)
			{
				FBoitesListeCab.Units.FBoitesListeCab.VG_GPresentation = false;
				FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0, 5009);
			}
			else
			{
				FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0, 5000);
			}
		}
		
		private void PictureBoxCreer_Click(object sender, System.EventArgs e)
		{
		}
		
		private void PictureBoxModif_Click(object sender, System.EventArgs e)
		{
		}
		
		private void TimerAutoRecherche_Tick(object sender, System.EventArgs e)
		{
			// Disabled before searching so the search runs exactly once per AFFICHEFORM call.
			TimerAutoRecherche.Enabled = false;
			PictureBoxRech_Click(this, System.EventArgs.Empty);
		}
		
		private void TextboxTexte_Enter(object sender, System.EventArgs e)
		{
			bool b = true;
			if (! VG_FInit)
			{
				// With VG_GautoLaser set, decoder reading is switched on while the edit box has
				// focus and off when it loses focus.
				if (FBoitesListeCab.Units.FBoitesListeCab.VG_GautoLaser == b)
				{
					FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(true, FDecodeurGen.TypeDeDevice.Barcode);
				}
			}
		}
		
		private void TextboxTexte_Leave(object sender, System.EventArgs e)
		{
			bool b = true;
			if (! VG_FInit)
			{
				if (FBoitesListeCab.Units.FBoitesListeCab.VG_GautoLaser == b)
				{
					FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(false, FDecodeurGen.TypeDeDevice.Barcode);
				}
				// Leaving the box also stops the read-delay timer, through the unit's
				// FormBoiteListeCab reference.
				FBoitesListeCab.Units.FBoitesListeCab.FormBoiteListeCab.TIMERDELAILCTSTOP();
			}
		}
		

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool Disposing )
		{
			if (Disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}
		
		internal bool AFFICHEFORM(System.Windows.Forms.Form XformAppelante, byte PanneauType, int PanneauPosTop, string Infotitre, string InfoLabel, string saisie, string TexteASaisir, string PathNomFic, string StructFic, string CouleurscolFic, int EchoColFic, int LgenregFic, int PosligFic, int PosCarLigFic, int LgCarLigFic, int TypeCarFic, string listecarautorise, int lgmin, int lgmax, string PathNomFicRech, string ListeColFicRech, int LgEnregFicRech, int PosCarLigFicRech, int LgCarLigFicRech, int PosExtLigFicRech, int LgExtLigFicRech, int TypeCarFicRech, int ModeFicRech, string MsgErr, uint extra, byte bip)
		{
			bool Result = default;
			string StrTmp, SaisieInitile = null;
			bool TrouvePremLigneFic = false;
			int H_Etat, H_Add, H_Yd;
			bool IgnoreTexteInitile, ActiviteVisible, CompteurVisible, BoutonSupp, BoutonModif, BoutonCreer, BoutonRech, EchoActif, AvecInfoLabel;
			bool AutoRecherche = false;
			int LargeurRestante;
			System.Drawing.Color CouleurFond, CouleurTextBox;
			System.Drawing.Font unefonte;
			
			bool b = true;
			// Keeps the event handlers passive until the end of this method, where VG_FInit is
			// cleared again.
			VG_FInit = true;
			TimerAutoRecherche.Enabled = false;
			
			VG_Fligficdeb = "";
			VG_FPathNomFicRech = PathNomFicRech;
			VG_FListeColFicRech = ListeColFicRech;
			VG_FLgEnregFicRech = LgEnregFicRech;
			VG_FPosCarLigFicRech = PosCarLigFicRech;
			VG_FLgCarLigFicRech = LgCarLigFicRech;
			VG_FPosExtLigFicRech = PosExtLigFicRech;
			VG_FLgExtLigFicRech = LgExtLigFicRech;
			VG_FTypeCarFicRech = TypeCarFicRech;
			VG_FModeFicRech = ModeFicRech;
			VG_FDerntickerr = 0;
			VG_FMsgErr = MsgErr;
			VG_FEchoCol = EchoColFic;
			if (VG_FEchoCol > 0)
			{
				EchoActif = true;
			}
			else
			{
				EchoActif = false;
			}
			VG_Ftextesaisi = "";
			VG_FListecol = "";
			VG_FPosCarLigFic = PosCarLigFic;
			VG_FLgCarLigFic = LgCarLigFic;
			VG_FTypeCarFic = TypeCarFic;
			// Clamps the length bounds: for example, lgmin -1 and lgmax 0 give an accepted range
			// of 0 to 250.
			if (lgmin < 0)
			{
				lgmin = 0;
			}
			if (lgmax < 0)
			{
				lgmax = 0;
			}
			VG_Fminsaisie = lgmin;
			if (lgmax == 0)
			{
				VG_Fmaxsaisie = 250;
			}
			else
			{
				VG_Fmaxsaisie = lgmax;
			}
			VG_FCarAutorise = listecarautorise;
			// Leading spaces are removed from the initial text when an allowed-character list is
			// set and ISESPACEPREMCARREFUS returns true.
			if (!string.IsNullOrEmpty(VG_FCarAutorise) && fgeneral.Units.fgeneral.ISESPACEPREMCARREFUS())
			{
				saisie = fgeneral.Units.fgeneral.SUPESPACE(saisie, 1);
			}
			if (VG_Fmaxsaisie > 0)
			{
				// Initial text longer than the maximum is cut; with a maximum of 6, "ABCDEFGH"
				// becomes "ABCDEF".
				if (saisie != null && saisie.Length > VG_Fmaxsaisie)
				{
					saisie = saisie.Substring(0, VG_Fmaxsaisie);
				}
			}
			LabelTitre.Text = " " + Infotitre;
			// The extra bits are read one by one: 2 puts the caret at the end instead of
			// selecting, 4 masks input with '*', 8 left-aligns the bottom text and 16 forces
			// uppercase.
			if ((extra & 2) == 2)
			{
				VG_Feditsaisiefin = 2;
			}
			else
			{
				VG_Feditsaisiefin = 1;
			}
			if ((extra & 4) == 4)
			{
				TextboxTexte.PasswordChar = '*';
			}
			else
			{
				TextboxTexte.PasswordChar = '\0';
			}
			if ((extra & 8) == 8)
			{
				Panneaubas.TextAlign = System.Drawing.ContentAlignment.TopLeft;
			}
			else
			{
				Panneaubas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			}
			if ((extra & 16) == 16)
			{
				VG_Fmajuscules = true;
			}
			else
			{
				VG_Fmajuscules = false;
			}
			TextboxTexte.MaxLength = VG_Fmaxsaisie;
			TextboxTexte.Text = saisie;
			// Bit 64 shows the activity label, 256 hides the counter and 512 shows the delete
			// button.
			if ((extra & 64) == 64)
			{
				ActiviteVisible = true;
			}
			else
			{
				ActiviteVisible = false;
			}
			if ((extra & 256) == 256)
			{
				CompteurVisible = false;
			}
			else
			{
				CompteurVisible = true;
			}
			if ((extra & 512) == 512)
			{
				BoutonSupp = true;
			}
			else
			{
				BoutonSupp = false;
			}
			VG_FLgEnregFic = LgenregFic;
			// A negative record length selects the other lookup; for example -40 gives records of
			// 40 and clears VG_FDichot.
			if (VG_FLgEnregFic < 0)
			{
				VG_FDichot = false;
				VG_FLgEnregFic = VG_FLgEnregFic * - 1;
			}
			else
			{
				VG_FDichot = true;
			}
			IgnoreTexteInitile = false;
			if (VG_FDichot == b)
			{
				// Bits 1024, 2048 and 4096 show the modify, create and search buttons; 16384
				// requests an automatic search at start, and only together with 4096.
				if ((extra & 1024) == 1024)
				{
					BoutonModif = true;
				}
				else
				{
					BoutonModif = false;
				}
				if ((extra & 2048) == 2048)
				{
					BoutonCreer = true;
				}
				else
				{
					BoutonCreer = false;
				}
				if ((extra & 4096) == 4096)
				{
					BoutonRech = true;
					if ((extra & 16384) == 16384)
					{
						IgnoreTexteInitile = true;
					}
				}
				else
				{
					BoutonRech = false;
				}
			}
			else
			{
				BoutonModif = false;
				BoutonCreer = false;
				BoutonRech = false;
				// With neither delete button nor counter the button row would be empty, so type 1
				// becomes 0 and type 2 becomes 3.
				if (BoutonSupp == false && CompteurVisible == false)
				{
					//pas de suppression ni compteur : uniquement affiche la liste pour click.
					if (PanneauType == 1)
					{
						PanneauType = 0;
					}
					else if (PanneauType == 2)
					{
						PanneauType = 3;
					}
				}
			}
			// Bit 8192 rejects codes missing from the file; bit 32768 disables Enter on list
			// lines.
			if ((extra & 8192) == 8192)
			{
				VG_FAbsErr = true;
			}
			else
			{
				VG_FAbsErr = false;
			}
			if ((extra & 32768) == 32768)
			{
				VG_FEnterList = false;
			}
			else
			{
				VG_FEnterList = true;
			}
			StrTmp = "";
			VG_Fpathnomfic = PathNomFic;
			
			Text = " ";
			PanelBtn.Visible = false;
			PanelEdit.Visible = false;
			Panneaubas.Visible = false;
			PanneauEcho.Visible = false;
			LabelActivite.Visible = false;
			PictureBoxFerme.Visible = false;
			
			// Color.Empty in a global colour means the built-in default is used.
			if (FBoitesListeCab.Units.FBoitesListeCab.VG_GFondBackColor == System.Drawing.Color.Empty)
			{
				CouleurFond = System.Drawing.Color.LightBlue;
			}
			else
			{
				CouleurFond = FBoitesListeCab.Units.FBoitesListeCab.VG_GFondBackColor;
			}
			if (FBoitesListeCab.Units.FBoitesListeCab.VG_GInputBackColor == System.Drawing.Color.Empty)
			{
				CouleurTextBox = System.Drawing.Color.Cornsilk;
			}
			else
			{
				CouleurTextBox = FBoitesListeCab.Units.FBoitesListeCab.VG_GInputBackColor;
			}
			TextboxTexte.BackColor = CouleurTextBox;
			if (FBoitesListeCab.Units.FBoitesListeCab.VG_GTitreBackColor == System.Drawing.Color.Empty)
			{
				LabelTitre.BackColor = System.Drawing.Color.Blue;
			}
			else
			{
				LabelTitre.BackColor = FBoitesListeCab.Units.FBoitesListeCab.VG_GTitreBackColor;
			}
			if (FBoitesListeCab.Units.FBoitesListeCab.VG_GTitreColor == System.Drawing.Color.Empty)
			{
				LabelTitre.ForeColor = System.Drawing.Color.White;
			}
			else
			{
				LabelTitre.ForeColor = FBoitesListeCab.Units.FBoitesListeCab.VG_GTitreColor;
			}
			this.BackColor = CouleurFond;
			PanelPrin.BackColor = CouleurFond;
			LabelActivite.BackColor = CouleurFond;
			PanelBtn.BackColor = CouleurFond;
			LabelCompteur.BackColor = CouleurFond;
			PanelEdit.BackColor = CouleurFond;
			LabelASaisir.BackColor = CouleurFond;
			Panneaubas.BackColor = CouleurFond;
			PanneauEcho.BackColor = CouleurFond;
			
			if ((XformAppelante != null))
			{
				//forcement je ne vois que pas de boite alors que les touches de fct restent
				//donc on enleve 10 a la largeur de l'appelant
				H_Add = XformAppelante.Width - 10;
				if (H_Add <= 0)
				{
					H_Add = 230;
				}
				Width = H_Add;
				H_Etat = 2;
				// PanneauPosTop 0 becomes 30; -2 gives top 2 and -3 gives top 30, each with 30
				// more taken from the height; other negatives give 0. For a 240x320 caller with 0,
				// the box is 230 wide and 320-30-2 = 288 high.
				if (PanneauPosTop == 0)
				{
					PanneauPosTop = 30;
				}
				else if (PanneauPosTop < 0)
				{
					if (PanneauPosTop == -2)
					{
						PanneauPosTop = 2;
						H_Etat = 30;
					}
					else if (PanneauPosTop == -3)
					{
						PanneauPosTop = 30;
						H_Etat = 30;
					}
					else
					{
						PanneauPosTop = 0;
					}
				}
				Height = XformAppelante.Height - PanneauPosTop - H_Etat;
				fgeneral.Units.fgeneral.CENTRERFORM(this, XformAppelante, PanneauPosTop, - 1);
			}
			else
			{
				// Without a caller the size matches the designer's 240x294, and CENTRERFORM
				// receives different offsets depending on TPPDA and TPPLATEFORME.
				Width = 240;
				Height = 294;
				if (fgeneral.Units.fgeneral.TPPDA())
				{
					if ((fgeneral.Units.fgeneral.TPPLATEFORME() == 3) || (fgeneral.Units.fgeneral.TPPLATEFORME() == 4))
					{
						//pour le bas de l'ecran freq.
						fgeneral.Units.fgeneral.CENTRERFORM(this, null, 26, 0);
					}
					else
					{
						fgeneral.Units.fgeneral.CENTRERFORM(this, null, 0, 0);
					}
				}
				else
				{
					fgeneral.Units.fgeneral.CENTRERFORM(this, null, - 1, - 1);
				}
				
			}
			
			
			//on pose le panel titre
			//panel titre
			LabelTitre.Top = 1;
			LabelTitre.Left = 1;
			LabelTitre.Width = Width - 2;
			LabelTitre.Height = 20;
			//on met la legende pour le bas de la form pour avoir le resize correct du panneau base logo.
			Panneaubas.Left = 1;
			Panneaubas.Width = Width - 2;
			//on teste si il faut un panel bas logo et mettre a jour le commentaire.
			if (string.IsNullOrEmpty(InfoLabel))
			{
				AvecInfoLabel = false;
			}
			else
			{
				AvecInfoLabel = true;
			}
			if (AvecInfoLabel == b)
			{
				if ((extra & 128) == 128)
				{
					unefonte = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(Panneaubas.Font, 0.0F, System.Drawing.FontStyle.Bold);
				}
				else
				{
					unefonte = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(Panneaubas.Font, 0.0F, System.Drawing.FontStyle.Regular);
				}
				if (unefonte != null)
				{
					Panneaubas.Font = unefonte;
					Panneaubas.Invalidate();
				}
				Panneaubas.Text = InfoLabel;
				fgeneral.Units.fgeneral.LABELHAUTEURAJUSTE(Panneaubas, InfoLabel, false, false);
			}
			else
			{
				Panneaubas.Text = "";
				// Hidden panels keep a small height (3 here, 1 below) so the stacking arithmetic
				// still gives sane positions.
				Panneaubas.Height = 3;
			}
			// Must run after the height adjustment above, since the bottom label is anchored to
			// its own final height.
			Panneaubas.Top = Height - Panneaubas.Height - 1; //on met ce panel en position basse
			
			PanelBtn.Height = 24;
			PanelBtn.Left = 1;
			PanelBtn.Width = Width - 2;
			PanelEdit.Height = 25;
			PanelEdit.Left = 1;
			PanelEdit.Width = Width - 2;
			TextboxTexte.Top = 1;
			LabelActivite.Text = "";
			LabelActivite.Left = 1;
			LabelActivite.Width = Width - 2;
			if (ActiviteVisible == b)
			{
				LabelActivite.Height = fgeneral.Units.fgeneral.TAILLETEXTE("X", LabelActivite.Font, false).Height;
			}
			else
			{
				LabelActivite.Height = 1;
			}
			PanneauEcho.Text = "";
			PanneauEcho.Left = 1;
			PanneauEcho.Width = Width - 2;
			if (EchoActif == b)
			{
				fgeneral.Units.fgeneral.LABELHAUTEUR(PanneauEcho, 2);
			}
			else
			{
				PanneauEcho.Height = 1;
			}
			// Types 0 and 1 have no edit panel, so focus goes to the list, the read delay is
			// zeroed, and type 0 also drops the automatic search, as does type 3.
			switch (PanneauType)
			{
				case 1:  // soft
					//on pose le panelbtn en pos basse sur logo.
					PanelBtn.Top = Panneaubas.Top - PanelBtn.Height;
					//on pose le panel echo en pos basse.
					PanneauEcho.Top = PanelBtn.Top - PanneauEcho.Height;
					VG_Feditsaisiefin = 3;
					FBoitesListeCab.Units.FBoitesListeCab.VG_GDelaiLct = 0;
					break;
				case 2:  // soft et sip
					//on pose le paneledit en pos basse sur logo.
					PanelEdit.Top = Panneaubas.Top - PanelEdit.Height;
					//on pose le panelbtn au dessus du panel edit.
					PanelBtn.Top = PanelEdit.Top - PanelBtn.Height;
					//on pose le panel echo au dessus du panel btn.
					PanneauEcho.Top = PanelBtn.Top - PanneauEcho.Height;
					break;
				case 3:  // sip
					//on pose le paneledit en pos basse sur logo.
					PanelEdit.Top = Panneaubas.Top - PanelEdit.Height;
					//on pose le panel echo au dessus du paneledit.
					PanneauEcho.Top = PanelEdit.Top - PanneauEcho.Height;
					IgnoreTexteInitile = false;
					break;
				default:  // pas d'option autre
					//on pose le panel echo en pos basse sur logo.
					PanneauEcho.Top = Panneaubas.Top - PanneauEcho.Height;
					VG_Feditsaisiefin = 3;
					FBoitesListeCab.Units.FBoitesListeCab.VG_GDelaiLct = 0;
					IgnoreTexteInitile = false;
					break;
			} //end case
			//on rajoute le label.activite.
			LabelActivite.Top = PanneauEcho.Top - LabelActivite.Height;
			H_Add = LabelActivite.Top + 1;
			//on recherche si il ya changement horizontal.
			if (PanneauType == 2 || PanneauType == 3)
			{
				if (!string.IsNullOrEmpty(TexteASaisir))
				{
					LabelASaisir.Text = TexteASaisir;
					if ((extra & 32) == 32)
					{
						unefonte = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelASaisir.Font, 0.0F, System.Drawing.FontStyle.Bold);
					}
					else
					{
						unefonte = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelASaisir.Font, 0.0F, System.Drawing.FontStyle.Regular);
					}
					if (unefonte != null)
					{
						LabelASaisir.Font = unefonte;
						LabelASaisir.Invalidate();
					}
					// The prompt width is the measured text plus one "I", capped at half the edit
					// panel minus 4; the text box gets the rest minus 30, which leaves room for
					// the SIP icon.
					H_Etat = fgeneral.Units.fgeneral.TAILLETEXTE(TexteASaisir + "I", LabelASaisir.Font, true).Width;
					if (H_Etat > (Convert.ToInt32(PanelEdit.Width / 2.0) - 4))
					{
						H_Etat = Convert.ToInt32(PanelEdit.Width / 2.0) - 4;
					}
					LabelASaisir.Left = 4;
					LabelASaisir.Width = H_Etat;
					TextboxTexte.Left = 1 + 4 + H_Etat;
					TextboxTexte.Width = PanelEdit.Width - 1 - 4 - H_Etat - 30;
					LabelASaisir.Top = TextboxTexte.Top + 3;
					LabelASaisir.Visible = true;
				}
				else
				{
					TextboxTexte.Left = 4;
					TextboxTexte.Width = PanelEdit.Width - 30;
					LabelASaisir.Visible = false;
				}
			}
			LabelCompteur.Top = 1;
			LabelCompteur.Left = 2;
			LabelCompteur.Height = PanelBtn.Height;
			LabelCompteur.Width = fgeneral.Units.fgeneral.TAILLETEXTE("999999", LabelCompteur.Font, true).Width;
			LabelCompteur.Text = "";
			LabelCompteur.Visible = CompteurVisible;
			// Buttons are placed right to left, each with a 2-pixel gap; with a 228-pixel row and
			// 24-pixel buttons, delete sits at 202 and modify at 176.
			LargeurRestante = PanelBtn.Width;
			fgeneral.Units.fgeneral.BOITEBTN(PictureBoxSupp, 10, 2, 0);
			PictureBoxSupp.Visible = BoutonSupp;
			// Every button starts disabled; COMPTEUR enables delete, search and modify once the
			// file has records.
			PictureBoxSupp.Enabled = false;
			PictureBoxSupp.Top = 1;
			fgeneral.Units.fgeneral.BOITEBTN(PictureBoxModif, 12, 2, 0);
			PictureBoxModif.Visible = BoutonModif;
			PictureBoxModif.Enabled = false;
			PictureBoxModif.Top = 1;
			fgeneral.Units.fgeneral.BOITEBTN(PictureBoxCreer, 16, 1, 0);
			PictureBoxCreer.Visible = BoutonCreer;
			PictureBoxCreer.Enabled = false;
			PictureBoxCreer.Top = 1;
			fgeneral.Units.fgeneral.BOITEBTN(PictureBoxRech, 11, 2, 0);
			PictureBoxRech.Visible = BoutonRech;
			PictureBoxRech.Enabled = false;
			PictureBoxRech.Top = 1;
			if (BoutonSupp == b)
			{
				LargeurRestante = LargeurRestante - PictureBoxSupp.Width - 2;
				PictureBoxSupp.Left = LargeurRestante;
			}
			if (BoutonModif == b)
			{
				LargeurRestante = LargeurRestante - PictureBoxModif.Width - 2;
				PictureBoxModif.Left = LargeurRestante;
			}
			if (BoutonCreer == b)
			{
				LargeurRestante = LargeurRestante - PictureBoxCreer.Width - 2;
				PictureBoxCreer.Left = LargeurRestante;
			}
			if (BoutonRech == b)
			{
				LargeurRestante = LargeurRestante - PictureBoxRech.Width - 2;
				PictureBoxRech.Left = LargeurRestante;
			}
			//picto sip.
			PictureBoxSip.Top = TextboxTexte.Top;
			fgeneral.Units.fgeneral.BOITESIP(PictureBoxSip);
			PictureBoxSip.Left = TextboxTexte.Left + TextboxTexte.Width + 2;
			PictureBoxSip.Visible = true;
			PictureBoxSip.Enabled = true;
			PanelPrin.Top = 21;
			PanelPrin.Left = 1;
			PanelPrin.Width = Width - 2;
			// PanelPrin runs from just under the title to one pixel below the activity label.
			PanelPrin.Height = H_Add - PanelPrin.Top;
			fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);
			PictureBoxFerme.Top = 2;
			PictureBoxFerme.Left = Width - PictureBoxFerme.Width - 2;
			PictureBoxFerme.BringToFront();
			
			// Pending messages are processed so the layout is applied before the list is built
			// inside PanelPrin.
			System.Windows.Forms.Application.DoEvents();
			if (VG_FUneBoiteListe == null)
			{
				// The list's Enter/Esc and selection events are routed back into this form's
				// BOITELISTE handlers.
				VG_FUneBoiteListe = new FboitesListe.TBoiteListe(PanelPrin, 0, 0, PanelPrin.Width, PanelPrin.Height, null, LabelActivite);
				VG_FUneBoiteListe.OnEnterEscAppui += new FboitesListe.TEnterEscAppui(BOITELISTEENTEROUESCAPPUI);
				VG_FUneBoiteListe.OnItemSelect += new FboitesListe.TItemSelect(BOITELISTEITEMSELECT);
			}
			else
			{
				VG_FUneBoiteListe.BOITELISTEHAUTEURFORCE(PanelPrin.Height);
			}
			if (VG_FUneBoiteListe != null)
			{
				VG_FUneBoiteListe.FocusSurInit = false;
				VG_FUneBoiteListe.FocusSurRecharge = false;
			}
			//on les rend visibles en fonction si sip ou pas ...
			switch (PanneauType)
			{
				case 1:  //soft
					PanelBtn.Visible = true;
					break;
				case 2:  // soft et sip
					PanelBtn.Visible = true;
					PanelEdit.Visible = true;
					break;
				case 3:  // sip
					PanelEdit.Visible = true;
					break;
			} //end case
			if (AvecInfoLabel == b)
			{
				Panneaubas.Visible = true;
			}
			if (ActiviteVisible == b)
			{
				LabelActivite.Visible = true;
			}
			if (EchoActif == b)
			{
				PanneauEcho.Visible = true;
			}
			PictureBoxFerme.Visible = true;
			fgeneral.Units.fgeneral.FORMTOP(this, true);
			System.Windows.Forms.Application.DoEvents();
			// A start position of 0 with initial text is replaced by that text's record position;
			// a negative position becomes 0.
			if (PosligFic == 0)
			{
				if (!string.IsNullOrEmpty(saisie))
				{
					PosligFic = RECHERCHECODEFIC(saisie, ref SaisieInitile);
				}
			}
			else if (PosligFic < 0)
			{
				PosligFic = 0;
			}
			StrTmp = CHARGELISTE(VG_Fpathnomfic, StructFic, CouleurscolFic, PosligFic, ref TrouvePremLigneFic);
			// If the load reports no first line, the automatic search is cancelled.
			if (TrouvePremLigneFic == false)
			{
				IgnoreTexteInitile = false;
			}
			if (ActiviteVisible == b)
			{
				// With the activity label shown, PanelPrin shrinks to the list's real height and
				// the label moves just below it.
				H_Yd = VG_FUneBoiteListe.BOITELISTEHAUTEUR();
				if (H_Yd > 0)
				{
					PanelPrin.Height = H_Yd;
					LabelActivite.Top = PanelPrin.Top + PanelPrin.Height;
				}
			}
			// An empty string from CHARGELISTE means success; any other text is an error shown to
			// the user.
			if (string.IsNullOrEmpty(StrTmp))
			{
				COMPTEUR();
				if (IgnoreTexteInitile == b)
				{
					FBoitesListeCab.Units.FBoitesListeCab.VG_GDelaiLct = 0;
				}
				// bip selects the beep: 0 gives BEEPSYSTEME(2), 2 gives BEEPSYSTEME(5), and any
				// other value gives none.
				if (bip == 0)
				{
					fgeneral.Units.fgeneral.BEEPSYSTEME(2);
				}
				else if (bip == 2)
				{
					fgeneral.Units.fgeneral.BEEPSYSTEME(5);
				}
				if (fgeneral.Units.fgeneral.TPPDA() == b)
				{
					if (IgnoreTexteInitile == b)
					{
						AutoRecherche = true;
					}
					else
					{
						switch (VG_Feditsaisiefin)
						{
							case 1:
								fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
								break;
							case 2:
								fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
								break;
							case 3:
								if (VG_FUneBoiteListe != null)
								{
									try
									{
										// Focus failures on the list are swallowed so display
										// still succeeds.
										VG_FUneBoiteListe.ListViewBoite.Focus();
									}
									catch (System.Exception)
									{
										//le focus sur la liste est ignore en cas d'erreur.
									}
								}
								break;
						}
					}
				}
				else if (IgnoreTexteInitile == b)
				{
					// When TPPDA is false, the automatic search is deferred to the first Activated
					// event by adding 128; for example, 1 becomes 129.
					VG_Feditsaisiefin = (byte) (VG_Feditsaisiefin + 128);
				}
				Result = true;
			}
			else
			{
				// On a load error every action button is hidden and the method returns false after
				// showing the message.
				PictureBoxSupp.Visible = false;
				PictureBoxModif.Visible = false;
				PictureBoxCreer.Visible = false;
				PictureBoxRech.Visible = false;
				FboitesAutres.Units.FboitesAutres.BOITEASIMPLE(this, 0, "Information", StrTmp, "", 0, 0);
				Result = false;
			}
			VG_Fpremactivation = true;
			VG_FInit = false;
			if (AutoRecherche)
			{
				TimerAutoRecherche.Enabled = true;
			}
			return Result;
		}
		
		internal void COMPTEUR()
		{
			int etat, res;
			// The record count is the file size divided by the record length, rounded with
			// Convert.ToInt32; for example, 1000 bytes of 40-byte records gives 25, and a missing
			// or empty file gives 0.
			etat = fgeneral.Units.fgeneral.TAILLEFIC(VG_Fpathnomfic);
			if (etat > 0)
			{
				if (VG_FLgEnregFic <= 0)
				{
					res = 0;
				}
				else
				{
					res = Convert.ToInt32(((double) etat) / VG_FLgEnregFic);
				}
			}
			else
			{
				res = 0;
			}
			LabelCompteur.Text = res.ToString();
			// An empty file disables delete, search and modify and clears the echo; the create
			// button is not touched here.
			if (res == 0)
			{
				fgeneral.Units.fgeneral.BOITEBTN(PictureBoxSupp, 10, 2, 0);
				PictureBoxSupp.Enabled = false;
				fgeneral.Units.fgeneral.BOITEBTN(PictureBoxRech, 11, 2, 0);
				PictureBoxRech.Enabled = false;
				fgeneral.Units.fgeneral.BOITEBTN(PictureBoxModif, 12, 2, 0);
				PictureBoxModif.Enabled = false;
				PanneauEcho.Text = "";
			}
			else
			{
				fgeneral.Units.fgeneral.BOITEBTN(PictureBoxSupp, 10, 1, 0);
				PictureBoxSupp.Enabled = true;
				fgeneral.Units.fgeneral.BOITEBTN(PictureBoxRech, 11, 1, 0);
				PictureBoxRech.Enabled = true;
				fgeneral.Units.fgeneral.BOITEBTN(PictureBoxModif, 12, 1, 0);
				PictureBoxModif.Enabled = true;
			}
		}
		
		internal string CHARGELISTE(string PathNomfic, string Structfic, string CouleursColfic, int Posligfic, ref bool ChargeOkEtAumoinsUneligne)
		{
			string Result;
			
			int posselect = - 1;
			string ListeBoite;
			// BOITELISTEINIT returns "" on success and otherwise returns text or one of two marker
			// strings.
			ListeBoite = VG_FUneBoiteListe.BOITELISTEINIT(PathNomfic, Structfic, CouleursColfic, "", Posligfic, posselect, true, true, "", true, FBoitesListeCab.Units.FBoitesListeCab.VG_GInputBackColor);
			if (string.IsNullOrEmpty(ListeBoite))
			{
				ChargeOkEtAumoinsUneligne = true;
			}
			else
			{
				ChargeOkEtAumoinsUneligne = false;
			}
			// Both markers end as "" so AFFICHEFORM treats them as success, but the flag stays
			// false; the "\0" marker also deletes the file.
			if (ListeBoite == "\x0001")
			{
				ListeBoite = "";
			}
			if (ListeBoite == "\0")
			{
				fgeneral.Units.fgeneral.EFFACEFIC(PathNomfic);
				ListeBoite = "";
			}
			Result = ListeBoite;
			return Result;
		}
		
		internal void BOITELISTEITEMSELECT(object Sender, int PosItemFic, int PosItemListview)
		{
			//Fonction de select
			int l;
			string affrac;
			// Selection only updates the echo panel; a list position of 0 or an echo column of 0
			// changes nothing.
			if (PosItemListview > 0)
			{
				if (VG_FEchoCol > 0)
				{
					affrac = fgeneral.Units.fgeneral.INFOLISTVIEW(VG_FUneBoiteListe.ListViewBoite, VG_FEchoCol, PosItemListview);
					if (!string.IsNullOrEmpty(affrac))
					{
						for (l = 1; l <= affrac.Length; l++)
						{
							// Each '|' becomes a line break before trimming, so "A|B" shows as two
							// lines; the length does not change, so the loop index stays valid.
							if (affrac[l - 1] == '|')
							{
								affrac = affrac.Substring(0, l - 1) + "\n" + affrac.Substring(l);
							}
						}
					}
					PanneauEcho.Text = fgeneral.Units.fgeneral.SUPESPACE(affrac, 0);
					PanneauEcho.Update();
				}
			}
		}
		
		internal void BOITELISTEENTEROUESCAPPUI(object Sender, int PosItemFic, int PosItemListview)
		{
			bool b = true;
			//fonction entree ou escape
			int l;
			string s, lstfic;
			// List position 0 is handled like the close button, including its BOITEBTN check and
			// the setup guard.
			if (PosItemListview == 0)
			{
				PictureBoxFERME_Click(this, System.EventArgs.Empty);
			}
			else
			{
				if (VG_FEnterList == b)
				{
					s = "";
					lstfic = VG_FUneBoiteListe.BOITELISTERENVLIGNEFIC(PosItemFic);
					l = lstfic != null ? lstfic.Length : 0;
					if (l > 0)
					{
						if (VG_FPosCarLigFic > 0)
						{
							if (VG_FLgCarLigFic > 0)
							{
								if (VG_FPosCarLigFic <= l)
								{
									// The code is cut from the record only when the whole field
									// fits; for example, position 3 and length 4 need at least 6
									// characters, and the result must also pass TESTUNECHAINE.
									if ((VG_FPosCarLigFic + VG_FLgCarLigFic - 1) <= l)
									{
										s = lstfic.Substring(VG_FPosCarLigFic - 1, VG_FLgCarLigFic);
										if (! fgeneral.Units.fgeneral.TESTUNECHAINE(s, VG_FCarAutorise, VG_Fminsaisie, VG_Fmaxsaisie))
										{
											s = "";
										}
									}
								}
							}
						}
					}
					if (!string.IsNullOrEmpty(s))
					{
						VG_Ftextesaisi = s;
						VG_Fligficdeb = lstfic;
						DialogResult = System.Windows.Forms.DialogResult.OK;
					}
					else
					{
						// A line with no valid code produces an error beep and keeps the box open.
						fgeneral.Units.fgeneral.BEEPERR();
					}
				}
			}
		}
		
		internal bool VERIFCAB(string CabLu, char Typecablu)
		{
			bool Result;
			bool b = true;
			int Lgcablu = 0;
			byte feed = 0;
			int i, l;
			// Empty input leaves feed at 0 and is therefore accepted.
			Lgcablu = CabLu != null ? CabLu.Length : 0;
			if (Lgcablu > 0)
			{
				if (VG_Fmaxsaisie == 0)
				{
					l = Lgcablu;
				}
				else
				{
					l = VG_Fmaxsaisie;
				}
				// The length test uses the same rule as typed input, with a maximum of 0 meaning
				// no upper bound.
				if (Lgcablu < VG_Fminsaisie || Lgcablu > l)
				{
					feed = 1;
				}
				else if (!string.IsNullOrEmpty(VG_FCarAutorise))
				{
					i = 0;
					// Characters are tested until the first rejection; the first character is
					// tested separately because TESTUNCAR takes a flag for it.
					while (feed == 0 && i < Lgcablu)
					{
						i++;
						if (i == 1)
						{
							if (fgeneral.Units.fgeneral.TESTUNCAR(CabLu[i - 1], true, "", VG_FCarAutorise, 0) == b)
							{
								feed = 1;
							}
						}
						else if (fgeneral.Units.fgeneral.TESTUNCAR(CabLu[i - 1], false, "", VG_FCarAutorise, 0) == b)
						{
							feed = 1;
						}
					}
				}
			}
			if (feed == 0)
			{
				Result = true;
			}
			else
			{
				Result = false;
			}
			return Result;
		}
		
		
		internal int RECHERCHECODEFIC(string inforech, ref string ligdeb)
		{
			int Result = default;
			int l;
			bool b = true;
			int longnomfic = 0, pospremligfic, longpremligfic = 0;
			byte etatch;
			
			// ligdeb is cleared first so callers see "" on every miss.
			ligdeb = "";
			if (!string.IsNullOrEmpty(inforech))
			{
				if (VG_FPosCarLigFic > 0)
				{
					if (VG_FLgCarLigFic > 0)
					{
						if (inforech.Length <= VG_FLgCarLigFic)
						{
							// The key is padded to the field width: with type 1 and width 5, "42"
							// becomes "00042"; otherwise it becomes "42   ". A key longer than the
							// field, or an unset position or length, searches nothing.
							switch (VG_FTypeCarFic)
							{
								case 1:
									inforech = new string('0', VG_FLgCarLigFic - inforech.Length) + inforech;
									break;
								default:
									while (inforech.Length < VG_FLgCarLigFic)
									{
										inforech = inforech + " ";
									}
									break;
							} //end case
						}
						else
						{
							inforech = "";
						}
					}
					else
					{
						inforech = "";
					}
				}
				else
				{
					inforech = "";
				}
			}
			if (string.IsNullOrEmpty(inforech))
			{
				l = 0;
			}
			else if (VG_FDichot == b)
			{
				pospremligfic = 1;
				etatch = 0;
				etatch = FBase.Units.FBase.BF_RECHENREGDICHOTGEN(VG_Fpathnomfic, VG_FLgEnregFic, inforech, true, VG_FPosCarLigFic, etatch, 4, ref pospremligfic, ref longnomfic, ref longpremligfic, ref ligdeb, 0, 0);
				// This lookup reports a status, and only 1 counts as found, with the position
				// returned through pospremligfic; the other lookup returns the position directly,
				// and 0 or less means not found.
				if (etatch == 1)
				{
					l = pospremligfic;
				}
				else
				{
					l = 0;
				}
			}
			else
			{
				pospremligfic = FBase.Units.FBase.BF_RECHENREG(VG_Fpathnomfic, VG_FLgEnregFic, inforech, VG_FPosCarLigFic, true, ref ligdeb);
				if (pospremligfic > 0)
				{
					l = pospremligfic;
				}
				else
				{
					l = 0;
				}
			}
			Result = l;
			return Result;
		}
		
		internal void TIMERDELAILCTSTOP()
		{
			TimerDelaiLct.Enabled = false;
		}
		
		internal void TIMERDELAILCTDEMARRE(int DelaiLct)
		{
			// The interval is in milliseconds; a new start replaces any pending delay.
			TimerDelaiLct.Interval = DelaiLct;
			TimerDelaiLct.Enabled = true;
		}
		
		public FormBoitesListeCab()
		{
			// Defaults match an unconfigured box: no file, lengths 0 to 250, no drag, and VG_FInit
			// true until AFFICHEFORM finishes.
			VG_FisDisposedCF = false;
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			AutoScale = false;
			TimerAutoRecherche.Interval = 10;
			TimerAutoRecherche.Enabled = false;
			VG_FInit = true;
			VG_Fpathnomfic = "";
			VG_FListecol = "";
			VG_Fmajuscules = false;
			VG_FEchoCol = 0;
			VG_FLgEnregFic = 0;
			VG_FXorig = - 1;
			VG_FYorig = - 1;
			VG_Ftextesaisi = "";
			VG_Fminsaisie = 0;
			VG_Fmaxsaisie = 250;
			VG_FCarAutorise = "";
			VG_FPosCarLigFic = 0;
			VG_FLgCarLigFic = 0;
			VG_FTypeCarFic = 0;
			VG_FDerntickerr = 0;
			VG_FPathNomFicRech = "";
			VG_FListeColFicRech = "";
			VG_FLgEnregFicRech = 0;
			VG_FPosCarLigFicRech = 0;
			VG_FLgCarLigFicRech = 0;
			VG_FPosExtLigFicRech = 0;
			VG_FLgExtLigFicRech = 0;
			VG_FTypeCarFicRech = 0;
			VG_FModeFicRech = 0;
			VG_Feditsaisiefin = 0;
			VG_FMsgErr = "";
			VG_Fpremactivation = true;
			VG_FAbsErr = false;
			VG_Fligficdeb = "";
			VG_FDichot = true;
			VG_FEnterList = true;
		}
		
		static FormBoitesListeCab()
		{
			// Forces the unit's static constructor to run so the VG_G globals used by the handlers
			// are initialised before any form exists.
			RuntimeHelpers.RunClassConstructor(typeof(FBoitesListeCab.Units.FBoitesListeCab).TypeHandle);
		}
		
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class bp : Borland.Delphi.c
		{
			public static FormBoitesListeCab.bp fm;
			
			public bp()
			{
				// Records this form's type handle in FInstanceTypeHandle.
				FInstanceTypeHandle = typeof(FormBoitesListeCab).TypeHandle;
			}
			
			static bp()
			{
				// Builds the shared fm instance, then makes sure the form's own static constructor
				// has run.
				fm = new FormBoitesListeCab.bp();
				RuntimeHelpers.RunClassConstructor(typeof(FormBoitesListeCab).TypeHandle);
			}
			public virtual object __n44d8890f883820620ec58307()
			{
				object Result;
				// Returns a new form built with the parameterless constructor, so AFFICHEFORM
				// still has to be called before it is shown.
				Result = new FormBoitesListeCab();
				return Result;
			}
		}
	}
}
