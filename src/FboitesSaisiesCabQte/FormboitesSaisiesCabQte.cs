/*
 * Shows a borderless modal dialog for entering free text or a quantity, either by typing or by a
 * code read from the barcode decoder. AFFICHEFORM must run first: it lays out the controls for the
 * chosen VG_FModeAff, stores the length, range, allowed-character and reference-code settings in
 * the VG_F fields, then sets VG_Fpremactivation so the first Activated event places the focus.
 * Enter in the text box or on a button asks the decoder for a read code. If there is one, it goes
 * to VERIFCAB, which may fill or increment the text box. If not, SAISIEOK checks the typed text.
 * DIALOGFERME ends the dialog and leaves the result in VG_FTexteSaisi or VG_FCabNew.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace FboitesSaisiesCabQte
{
	[Borland.Delphi.TUnitName("FboitesSaisiesCabQte")]
	public class FormboitesSaisiesCabQte : Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel PanneauSaisie;
		private System.Windows.Forms.Button BtnAnnuler;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.TextBox TextboxTexte;
		private System.Windows.Forms.PictureBox PictureBoxSip;
		private System.Windows.Forms.Label Labelinfo;
		private System.Windows.Forms.Label LabelTitre;
		private System.Windows.Forms.Button BtnQteDefaut;
		private System.Windows.Forms.Label LabelQteDefaut;
		private System.Windows.Forms.Label LabelQteASaisir;
		private System.Windows.Forms.Label LabelAffQtedefaut;
		private System.Windows.Forms.PictureBox PictureBoxFerme;
		/// <summary>
		/// One-shot timer. AFFICHEFORM starts it when the shared VG_GDelaiLct delay is positive,
		/// and its Tick handler fires a single decoder trigger.
		/// </summary>
		private System.Windows.Forms.Timer TimerDelaiLct;
		
		/// <summary>
		/// Result text. DIALOGFERME sets it when Enter is accepted and clears it on cancel.
		/// </summary>
		internal string VG_FTexteSaisi = "";
		/// <summary>
		/// Focus placement code from 0 to 3, computed in AFFICHEFORM from the mode and extra bit 2.
		/// The value 2 also makes the default-quantity button close the dialog at once.
		/// </summary>
		internal byte VG_FEditSaisieFin = 0;
		/// <summary>
		/// Minimum text length, checked only in mode 255. AFFICHEFORM clamps it to 0..250.
		/// </summary>
		internal int VG_Fminsaisie = 0;
		/// <summary>
		/// Maximum text length. AFFICHEFORM sets it to 250 when zero, clamps it to at most 250 and
		/// at least the minimum, and copies it into TextboxTexte.MaxLength.
		/// </summary>
		internal int VG_Fmaxsaisie = 0;
		/// <summary>
		/// Numeric lower bound. When this and VG_FValMaxSaisie are both zero, no range check is
		/// made anywhere in the form.
		/// </summary>
		internal double VG_FValMinSaisie = 0;
		internal double VG_FValMaxSaisie = 0;
		/// <summary>
		/// Either a plain list of accepted characters or a "$" followed by a format number.
		/// ACCEPTECAR interprets it; an empty value accepts every character.
		/// </summary>
		internal string VG_FCarAutorise = "";
		/// <summary>
		/// True only while AFFICHEFORM is running.
		/// </summary>
		internal bool VG_Finitform = false;
		/// <summary>
		/// Set at the end of AFFICHEFORM and reset by the first Activated event, so focus placement
		/// happens once per display.
		/// </summary>
		internal bool VG_Fpremactivation = false;
		/// <summary>
		/// Reference codes compared with a read code in VERIFCAB. The values "!" and "?" act as
		/// markers, not as codes.
		/// </summary>
		internal string VG_FCabOrig1 = "";
		internal string VG_FCabOrig2 = "";
		/// <summary>
		/// 1-based position at which a reference code must start inside a read code. Both the
		/// constructor and AFFICHEFORM keep it at 1 or more.
		/// </summary>
		internal int VG_FCabPosDeb = 0;
		/// <summary>
		/// 1-based start and length of the quantity digits inside a read code. AFFICHEFORM zeroes
		/// both when either one is zero.
		/// </summary>
		internal int VG_FCabposQte = 0;
		internal int VG_FCablgQte = 0;
		/// <summary>
		/// Digit counts derived from the numeric bounds in AFFICHEFORM and passed to TESTCHIFFREOK
		/// while digits are typed.
		/// </summary>
		internal int VG_FLgMinEntier = 0;
		internal int VG_FLgMaxEntier = 0;
		/// <summary>
		/// Display and validation mode. Both AFFICHEFORM and VERIFCAB switch on it, and 255 is the
		/// free-text mode with length checks.
		/// </summary>
		internal byte VG_FModeAff = 0;
		/// <summary>
		/// Uppercase entry flag. It only has an effect together with mode 255, where AFFICHEFORM
		/// derives it from extra bit 2.
		/// </summary>
		internal bool VG_FMajuscules = false;
		/// <summary>
		/// Default quantity. In mode 5 it is added to the typed value on validation, and it is
		/// zeroed once it has been applied.
		/// </summary>
		internal double VG_FSaisieDefautr = 0;
		/// <summary>
		/// Read code returned to the caller when VG_FSortieSurCabNew lets a non-matching code end
		/// the dialog. Every key press and OK click clears it first.
		/// </summary>
		internal string VG_FCabNew = "";
		internal bool VG_FSortieSurCabNew = false;
		internal char VG_FtypeCabNew = '\0';
		internal char VG_FtypeCabLu = '\0';
		/// <summary>
		/// Drag anchor inside the title label or the form, with -1 meaning that no drag is in
		/// progress.
		/// </summary>
		internal int VG_FXorig = 0;
		internal int VG_FYorig = 0;
		/// <summary>
		/// Tick count of the last input error, passed through TICKCOMPARE. While the result is
		/// non-zero, typed characters are discarded and Enter clears the text.
		/// </summary>
		internal int VG_FDerntickerr = 0;
		internal bool VG_FBeepInter = false;
		internal bool VG_FisDisposedCF;

		/// <summary>
		/// Builds the form with an optional font for the entry labels and text box. A null font
		/// keeps the designer font.
		/// </summary>
		public FormboitesSaisiesCabQte(Font Xfont)
		{
			VG_FisDisposedCF = false;
			InitializeComponent();
			AutoScale = false;
			// Any exception from a font assignment is swallowed, so a font that cannot be applied
			// leaves the remaining controls with their designer font.
			if (Xfont != null)
			{
				try
				{
					Labelinfo.Font = Xfont;
					TextboxTexte.Font = Xfont;
					LabelQteDefaut.Font = Xfont;
					LabelAffQtedefaut.Font = Xfont;
					LabelQteASaisir.Font = Xfont;
				}
				catch (Exception)
				{
				}
			}
			// These defaults match the field initialisers except for the start position of 1, the
			// -1 drag anchors and the 250-character maximum. AFFICHEFORM overwrites most of them
			// before display.
			VG_FTexteSaisi = "";
			VG_FCarAutorise = "";
			VG_FValMinSaisie = 0;
			VG_FValMaxSaisie = 0;
			VG_FEditSaisieFin = 0;
			VG_FCabOrig1 = "";
			VG_FCabOrig2 = "";
			VG_FCabPosDeb = 1;
			VG_FCabposQte = 0;
			VG_FCablgQte = 0;
			VG_FLgMinEntier = 0;
			VG_FLgMaxEntier = 0;
			VG_FModeAff = 0;
			VG_FMajuscules = false;
			VG_FCabNew = "";
			VG_FSortieSurCabNew = false;
			VG_FtypeCabNew = '\0';
			VG_FtypeCabLu = '\0';
			VG_FXorig = -1;
			VG_FYorig = -1;
			VG_FDerntickerr = 0;
			VG_Fminsaisie = 0;
			VG_Fmaxsaisie = 250;
			VG_FBeepInter = false;
			VG_FSaisieDefautr = 0;
			this.Text = " ";
			// Each of the three push buttons goes through BOUTONMULTILIGNES before AFFICHEFORM
			// sizes them.
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnAnnuler);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnOk);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnQteDefaut);
		}

		/// <summary>
		/// Disposes the designer container, and with it the timer, before the base form cleanup.
		/// </summary>
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Designer layout. AFFICHEFORM repositions, resizes and shows or hides most of these
		/// controls at display time, so these coordinates are only starting values.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.PanneauSaisie = new System.Windows.Forms.Panel();
			this.BtnQteDefaut = new System.Windows.Forms.Button();
			this.LabelAffQtedefaut = new System.Windows.Forms.Label();
			this.TextboxTexte = new System.Windows.Forms.TextBox();
			this.LabelQteASaisir = new System.Windows.Forms.Label();
			this.LabelQteDefaut = new System.Windows.Forms.Label();
			this.Labelinfo = new System.Windows.Forms.Label();
			this.PictureBoxSip = new System.Windows.Forms.PictureBox();
			this.BtnAnnuler = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.LabelTitre = new System.Windows.Forms.Label();
			this.PictureBoxFerme = new System.Windows.Forms.PictureBox();
			this.TimerDelaiLct = new System.Windows.Forms.Timer(this.components);
			this.PanneauSaisie.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanneauSaisie
			// 
			this.PanneauSaisie.BackColor = System.Drawing.Color.LightBlue;
			this.PanneauSaisie.Controls.Add(this.BtnQteDefaut);
			this.PanneauSaisie.Controls.Add(this.LabelAffQtedefaut);
			this.PanneauSaisie.Controls.Add(this.TextboxTexte);
			this.PanneauSaisie.Controls.Add(this.LabelQteASaisir);
			this.PanneauSaisie.Controls.Add(this.LabelQteDefaut);
			this.PanneauSaisie.Controls.Add(this.Labelinfo);
			this.PanneauSaisie.Controls.Add(this.PictureBoxSip);
			this.PanneauSaisie.Controls.Add(this.BtnAnnuler);
			this.PanneauSaisie.Controls.Add(this.BtnOk);
			this.PanneauSaisie.Location = new System.Drawing.Point(0, 37);
			this.PanneauSaisie.Name = "PanneauSaisie";
			this.PanneauSaisie.Size = new System.Drawing.Size(208, 219);
			this.PanneauSaisie.TabIndex = 4;
			// 
			// BtnQteDefaut
			// 
			this.BtnQteDefaut.BackColor = System.Drawing.SystemColors.Control;
			this.BtnQteDefaut.Location = new System.Drawing.Point(107, 44);
			this.BtnQteDefaut.Name = "BtnQteDefaut";
			this.BtnQteDefaut.Size = new System.Drawing.Size(96, 33);
			this.BtnQteDefaut.TabIndex = 12;
			this.BtnQteDefaut.Text = "124";
			this.BtnQteDefaut.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnQteDefaut_KeyPress);
			this.BtnQteDefaut.Click += new System.EventHandler(this.BtnQteDefaut_Click);
			this.BtnQteDefaut.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnQteDefaut_KeyDown);
			// 
			// LabelAffQtedefaut
			// 
			this.LabelAffQtedefaut.Location = new System.Drawing.Point(104, 80);
			this.LabelAffQtedefaut.Name = "LabelAffQtedefaut";
			this.LabelAffQtedefaut.Size = new System.Drawing.Size(88, 23);
			this.LabelAffQtedefaut.TabIndex = 11;
			this.LabelAffQtedefaut.Text = "124";
			// 
			// TextboxTexte
			// 
			this.TextboxTexte.BackColor = System.Drawing.Color.Cornsilk;
			this.TextboxTexte.Location = new System.Drawing.Point(104, 112);
			this.TextboxTexte.Name = "TextboxTexte";
			this.TextboxTexte.Size = new System.Drawing.Size(64, 22);
			this.TextboxTexte.TabIndex = 4;
			this.TextboxTexte.Text = "TextBoxTexte";
			this.TextboxTexte.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextboxTexte_KeyDown);
			this.TextboxTexte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxtexte_KeyPress);
			this.TextboxTexte.TextChanged += new System.EventHandler(this.TextboxTexte_TextChanged);
			// 
			// LabelQteASaisir
			// 
			this.LabelQteASaisir.Location = new System.Drawing.Point(8, 115);
			this.LabelQteASaisir.Name = "LabelQteASaisir";
			this.LabelQteASaisir.Size = new System.Drawing.Size(88, 20);
			this.LabelQteASaisir.TabIndex = 10;
			this.LabelQteASaisir.Text = "Qte";
			this.LabelQteASaisir.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// LabelQteDefaut
			// 
			this.LabelQteDefaut.Location = new System.Drawing.Point(5, 51);
			this.LabelQteDefaut.Name = "LabelQteDefaut";
			this.LabelQteDefaut.Size = new System.Drawing.Size(96, 21);
			this.LabelQteDefaut.TabIndex = 9;
			this.LabelQteDefaut.Text = "Qté par défaut";
			this.LabelQteDefaut.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// Labelinfo
			// 
			this.Labelinfo.Location = new System.Drawing.Point(8, 160);
			this.Labelinfo.Name = "Labelinfo";
			this.Labelinfo.Size = new System.Drawing.Size(192, 18);
			this.Labelinfo.TabIndex = 7;
			this.Labelinfo.Text = "Labelinfo";
			this.Labelinfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// PictureBoxSip
			// 
			this.PictureBoxSip.BackColor = System.Drawing.Color.Black;
			this.PictureBoxSip.Location = new System.Drawing.Point(176, 112);
			this.PictureBoxSip.Name = "PictureBoxSip";
			this.PictureBoxSip.Size = new System.Drawing.Size(24, 24);
			this.PictureBoxSip.TabIndex = 6;
			this.PictureBoxSip.TabStop = false;
			this.PictureBoxSip.Click += new System.EventHandler(this.PictureBoxSip_Click);
			// 
			// BtnAnnuler
			// 
			this.BtnAnnuler.BackColor = System.Drawing.SystemColors.Control;
			this.BtnAnnuler.Location = new System.Drawing.Point(4, 8);
			this.BtnAnnuler.Name = "BtnAnnuler";
			this.BtnAnnuler.Size = new System.Drawing.Size(96, 33);
			this.BtnAnnuler.TabIndex = 3;
			this.BtnAnnuler.Text = "Annuler";
			this.BtnAnnuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnAnnuler_KeyPress);
			this.BtnAnnuler.Click += new System.EventHandler(this.BtnAnnuler_Click);
			this.BtnAnnuler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnAnnuler_KeyDown);
			// 
			// BtnOk
			// 
			this.BtnOk.BackColor = System.Drawing.SystemColors.Control;
			this.BtnOk.Location = new System.Drawing.Point(108, 8);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(96, 33);
			this.BtnOk.TabIndex = 2;
			this.BtnOk.Text = "Ok";
			this.BtnOk.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnOk_KeyPress);
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			this.BtnOk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnOk_KeyDown);
			// 
			// LabelTitre
			// 
			this.LabelTitre.BackColor = System.Drawing.Color.Blue;
			this.LabelTitre.ForeColor = System.Drawing.Color.White;
			this.LabelTitre.Location = new System.Drawing.Point(0, 0);
			this.LabelTitre.Name = "LabelTitre";
			this.LabelTitre.Size = new System.Drawing.Size(210, 30);
			this.LabelTitre.TabIndex = 8;
			this.LabelTitre.Text = "LabelTitre";
			this.LabelTitre.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseUp);
			this.LabelTitre.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseMove);
			this.LabelTitre.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseDown);
			// 
			// PictureBoxFerme
			// 
			this.PictureBoxFerme.BackColor = System.Drawing.Color.Black;
			this.PictureBoxFerme.Location = new System.Drawing.Point(184, 8);
			this.PictureBoxFerme.Name = "PictureBoxFerme";
			this.PictureBoxFerme.Size = new System.Drawing.Size(17, 17);
			this.PictureBoxFerme.TabIndex = 14;
			this.PictureBoxFerme.TabStop = false;
			this.PictureBoxFerme.Click += new System.EventHandler(this.PictureBoxFerme_Click);
			// 
			// TimerDelaiLct
			// 
			this.TimerDelaiLct.Tick += new System.EventHandler(this.TimerDelaiLct_Tick);
			// 
			// FormboitesSaisiesCabQte
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(208, 280);
			this.ControlBox = false;
			this.Controls.Add(this.PictureBoxFerme);
			this.Controls.Add(this.LabelTitre);
			this.Controls.Add(this.PanneauSaisie);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormboitesSaisiesCabQte";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = " ";
			this.Resize += new System.EventHandler(this.FormboitesSaisiesCabQte_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormboitesSaisiesCabQte_MouseDown);
			this.Load += new System.EventHandler(this.FormboitesSaisiesCabQte_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormboitesSaisiesCabQte_MouseUp);
			this.Activated += new System.EventHandler(this.FormboitesSaisiesCabQte_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormboitesSaisiesCabQte_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormboitesSaisiesCabQte_MouseMove);
			this.PanneauSaisie.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#region evenements
		/// <summary>
		/// Focus placement for the non-TPPDA case; AFFICHEFORM does the TPPDA case itself. The flag
		/// is reset first, so later activations leave the caret where the user put it.
		/// </summary>
		private void FormboitesSaisiesCabQte_Activated(object sender, EventArgs e)
		{
			if (VG_Fpremactivation == true)
			{
				VG_Fpremactivation = false;
				if (fgeneral.Units.fgeneral.TPPDA() == false)
				{
					// Mode 1 (value 2) and mode 3 (value 3) start on the default-quantity button
					// when it is shown. The value 1 puts the caret at the end of the text, and
					// every other value uses EDITSELECT.
					switch (VG_FEditSaisieFin)
					{
						case 1:
							fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
							break;
						case 2:
						case 3:
							if (BtnQteDefaut.Visible == false)
							{
								fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
							}
							else
							{
								// If focusing the button throws, the text box gets the focus
								// instead, so the dialog never opens without an input target.
								try
								{
									BtnQteDefaut.Focus();
								}
								catch (Exception)
								{
									fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
								}
							}
							break;
						default:
							fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
							break;
					}
				}
			}
		}
		private void FormboitesSaisiesCabQte_Load(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// The form has no border style, so a one-pixel black frame is painted around it, plus a
		/// second frame around the title band when the title is visible.
		/// </summary>
		private void FormboitesSaisiesCabQte_Paint(object sender, PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			g.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);
			if (LabelTitre.Visible == true)
			{
				g.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, LabelTitre.Height + 1);
			}
		}
		private void BtnAnnuler_Click(object sender, EventArgs e)
		{
			DIALOGFERME((char)27);
		}
		/// <summary>
		/// Validates with SAISIEOK before closing. DIALOGFERME can still refuse, for example when
		/// mode 5 text does not parse as a number.
		/// </summary>
		private void BtnOk_Click(object sender, EventArgs e)
		{
			VG_FCabNew = "";
			if (SAISIEOK() == true)
			{
				DIALOGFERME((char)13);
			}
			else
			{
				fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
				fgeneral.Units.fgeneral.BEEPSYSTEME(2);
			}
		}
		/// <summary>
		/// Enter on the OK button is treated as a possible read. A non-empty decoder code goes
		/// through REGLECABTRAITEBEEP and VERIFCAB. Without one, the button acts only if
		/// VG_GEnterValide is set. Esc cancels, and Tab keeps its normal behaviour.
		/// </summary>
		private void BtnOk_KeyPress(object sender, KeyPressEventArgs e)
		{
			VG_FCabNew = "";
			if (e.KeyChar != '\t')
			{
				if (e.KeyChar == (char)13)
				{
					e.Handled = true;
					// A non-empty result from DCDCODELU is what tells a read code apart from a
					// manual Enter.
					string codeLu = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
					if (!string.IsNullOrEmpty(codeLu))
					{
						codeLu = FRegles.Units.FRegles.REGLECABTRAITEBEEP(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						if (!string.IsNullOrEmpty(codeLu))
						{
							// Read codes are uppercased only in mode 255 with the uppercase flag,
							// matching what TextChanged does to typed text.
							if (VG_FModeAff == 255 && VG_FMajuscules == true)
							{
								codeLu = fgeneral.Units.fgeneral.UPCASESTR(codeLu);
							}
							VERIFCAB(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						}
					}
					else if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GEnterValide == true)
					{
						if (SAISIEOK() == true)
						{
							// BtnOk_Click runs SAISIEOK again before closing; the first check only
							// chooses between closing and beeping.
							BtnOk_Click(sender, EventArgs.Empty);
						}
						else
						{
							fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
							fgeneral.Units.fgeneral.BEEPSYSTEME(2);
						}
					}
				}
				else if (e.KeyChar == (char)27)
				{
					BtnAnnuler_Click(sender, EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Main typing handler. Enter either processes a read code or validates the typed text. Esc
		/// cancels. Printable characters are filtered by the error lockout, the maximum length and
		/// the allowed-character rules.
		/// </summary>
		private void TextBoxtexte_KeyPress(object sender, KeyPressEventArgs e)
		{
			VG_FCabNew = "";
			if (e.KeyChar != '\t')
			{
				if (e.KeyChar == (char)13)
				{
					e.Handled = true;
					string codeLu = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
					if (!string.IsNullOrEmpty(codeLu))
					{
						codeLu = FRegles.Units.FRegles.REGLECABTRAITEBEEP(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						if (!string.IsNullOrEmpty(codeLu))
						{
							if (VG_FModeAff == 255 && VG_FMajuscules == true)
							{
								codeLu = fgeneral.Units.fgeneral.UPCASESTR(codeLu);
							}
							VERIFCAB(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						}
					}
					else
					{
						// A non-zero value after TICKCOMPARE means the error lockout is still
						// active. In that case the text is cleared instead of validated.
						VG_FDerntickerr = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.TICKCOMPARE(VG_FDerntickerr);
						if (VG_FDerntickerr == 0)
						{
							if (SAISIEOK() == true)
							{
								DIALOGFERME((char)13);
							}
							else
							{
								fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
								fgeneral.Units.fgeneral.BEEPSYSTEME(2);
							}
						}
						else
						{
							TextboxTexte.Text = "";
						}
					}
				}
				else if (e.KeyChar == (char)27)
				{
					e.Handled = true;
					DIALOGFERME((char)27);
				}
				else if (e.KeyChar >= (char)32)
				{
					VG_FDerntickerr = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.TICKCOMPARE(VG_FDerntickerr);
					if (VG_FDerntickerr == 0)
					{
						string texte = TextboxTexte.Text;
						// When the text is already at MaxLength, a key is kept only if it replaces
						// a selection that does not start at MaxLength. Example: MaxLength 3, text
						// "123", selection at 1 of length 1 gives a replacement; with no selection
						// the key is dropped with a beep.
						if ((texte == null ? 0 : texte.Length) == TextboxTexte.MaxLength)
						{
							bool remplace = false;
							if (TextboxTexte.SelectionLength > 0)
							{
								remplace = (TextboxTexte.SelectionStart != TextboxTexte.MaxLength);
							}
							if (remplace == false)
							{
								e.Handled = true;
								fgeneral.Units.fgeneral.BEEPSYSTEME(2);
								// Recording the tick starts the lockout that the TICKCOMPARE
								// checks read on the following keys.
								VG_FDerntickerr = Environment.TickCount;
							}
						}
						if (e.Handled == false)
						{
							char car = e.KeyChar;
							// Only the tested character is uppercased here; the inserted character
							// keeps its case until TextChanged uppercases the whole text.
							if (VG_FModeAff == 255 && VG_FMajuscules == true)
							{
								car = fgeneral.Units.fgeneral.UPCASECHAR(car);
							}
							if (!string.IsNullOrEmpty(VG_FCarAutorise))
							{
								// The first-character rules in ACCEPTECAR apply when the box is
								// empty. A true result means the character is refused, so it goes
								// straight into Handled.
								if (string.IsNullOrEmpty(TextboxTexte.Text))
								{
									e.Handled = ACCEPTECAR(car, true, TextboxTexte.Text, VG_FCarAutorise, TextboxTexte.SelectionLength);
								}
								else
								{
									e.Handled = ACCEPTECAR(car, false, TextboxTexte.Text, VG_FCarAutorise, TextboxTexte.SelectionLength);
								}
								if (e.Handled == true)
								{
									// A refused character also starts the lockout and beeps.
									VG_FDerntickerr = Environment.TickCount;
									fgeneral.Units.fgeneral.BEEPSYSTEME(2);
								}
							}
						}
					}
					else
					{
						// During the lockout every printable key is discarded without a beep.
						e.Handled = true;
					}
				}
			}
		}
		/// <summary>
		/// Also reached from TextboxTexte_KeyDown when TOUCHEACTION returns 1.
		/// </summary>
		private void PictureBoxSip_Click(object sender, EventArgs e)
		{
			fgeneral.Units.fgeneral.SIPPOSTOGGLE(PanneauSaisie);
		}
		/// <summary>
		/// Copies the default quantity into the text box and disables the button so it cannot be
		/// applied twice. With VG_FEditSaisieFin 2 (mode 1) the dialog closes at once.
		/// </summary>
		private void BtnQteDefaut_Click(object sender, EventArgs e)
		{
			VG_FCabNew = "";
			BtnQteDefaut.Enabled = false;
			TextboxTexte.Text = BtnQteDefaut.Text;
			if (VG_FEditSaisieFin == 2)
			{
				DIALOGFERME((char)13);
			}
			else
			{
				// In mode 5 the default is zeroed after being copied, so DIALOGFERME and SAISIEOK
				// do not add it again. Example: default 12, button pressed, then OK gives 12, not
				// 24.
				if (VG_FModeAff == 5)
				{
					LabelQteASaisir.Text = LabelQteDefaut.Text;
					LabelQteDefaut.Text = "";
					BtnQteDefaut.Visible = false;
					VG_FSaisieDefautr = 0;
				}
				fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
			}
		}
		/// <summary>
		/// Key handler while the default-quantity button has focus. Read codes go to VERIFCAB
		/// without the uppercase step used by the other handlers.
		/// </summary>
		private void BtnQteDefaut_KeyPress(object sender, KeyPressEventArgs e)
		{
			VG_FCabNew = "";
			if (e.KeyChar != '\t')
			{
				if (e.KeyChar == (char)13)
				{
					e.Handled = true;
					string codeLu = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
					if (!string.IsNullOrEmpty(codeLu))
					{
						codeLu = FRegles.Units.FRegles.REGLECABTRAITEBEEP(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						if (!string.IsNullOrEmpty(codeLu))
						{
							VERIFCAB(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						}
					}
					else if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GEnterValide == true)
					{
						BtnQteDefaut_Click(sender, EventArgs.Empty);
					}
				}
				else if (e.KeyChar == (char)27)
				{
					BtnAnnuler_Click(sender, EventArgs.Empty);
				}
				else
				{
					// Any other key that ACCEPTEPREMIERCAR does not refuse replaces the whole text
					// and moves the caret to the end, so typing on the button starts a new entry.
					e.Handled = ACCEPTEPREMIERCAR(e.KeyChar, VG_FCarAutorise);
					if (e.Handled == false)
					{
						e.Handled = true;
						TextboxTexte.Text = e.KeyChar.ToString();
						fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
					}
				}
			}
		}
		/// <summary>
		/// Unlike OK, a manual Enter on Annuler with no read code cancels the dialog.
		/// </summary>
		private void BtnAnnuler_KeyPress(object sender, KeyPressEventArgs e)
		{
			VG_FCabNew = "";
			if (e.KeyChar != '\t')
			{
				if (e.KeyChar == (char)13)
				{
					e.Handled = true;
					string codeLu = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
					if (!string.IsNullOrEmpty(codeLu))
					{
						codeLu = FRegles.Units.FRegles.REGLECABTRAITEBEEP(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						if (!string.IsNullOrEmpty(codeLu))
						{
							if (VG_FModeAff == 255 && VG_FMajuscules == true)
							{
								codeLu = fgeneral.Units.fgeneral.UPCASESTR(codeLu);
							}
							VERIFCAB(codeLu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						}
					}
					else
					{
						BtnAnnuler_Click(sender, EventArgs.Empty);
					}
				}
				else if (e.KeyChar == (char)27)
				{
					BtnAnnuler_Click(sender, EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// In mode 255 with the uppercase flag, every text change is rewritten in uppercase and the
		/// caret is moved to the end.
		/// </summary>
		private void TextboxTexte_TextChanged(object sender, EventArgs e)
		{
			if (VG_FModeAff == 255 && VG_FMajuscules == true)
			{
				TextboxTexte.Text = fgeneral.Units.fgeneral.UPCASESTR(TextboxTexte.Text);
				fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
			}
		}
		/// <summary>
		/// TOUCHEACTION maps the key value to an action code. Code 1 toggles the SIP box, 2 to 4
		/// send Esc, Backspace or Tab through ENVOITOUCHE, 5 clears the text and 21 calls
		/// TOUCHEENVOISPECIALMSG. Only these codes suppress the original key; any other code leaves
		/// it unhandled.
		/// </summary>
		private void TextboxTexte_KeyDown(object sender, KeyEventArgs e)
		{
			bool traite = false;
			switch (fgeneral.Units.fgeneral.TOUCHEACTION((ushort)e.KeyValue))
			{
				case 1:
					traite = true;
					PictureBoxSip_Click(this, EventArgs.Empty);
					break;
				case 2:
					traite = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE((char)27);
					break;
				case 3:
					traite = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE((char)8);
					break;
				case 4:
					traite = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE('\t');
					break;
				case 5:
					traite = true;
					TextboxTexte.Text = "";
					break;
				case 21:
					traite = true;
					fgeneral.Units.fgeneral.TOUCHEENVOISPECIALMSG();
					break;
				case 0:
					break;
			}
			if (traite == true)
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// The result of TOUCHETESTE alone decides whether the key is suppressed on each button.
		/// </summary>
		private void BtnAnnuler_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
		}
		private void BtnOk_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
		}
		private void BtnQteDefaut_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
		}
		/// <summary>
		/// Ends a title drag by resetting the anchor to the -1 sentinel.
		/// </summary>
		private void LabelTitre_MouseUp(object sender, MouseEventArgs e)
		{
			VG_FXorig = -1;
			VG_FYorig = -1;
		}
		/// <summary>
		/// Title drag for the non-TPPDA case. The mouse position is relative to the label, which
		/// moves with the form, so the offset from the anchor is the move. Example: anchor 50,
		/// mouse at 58 moves the form 8 pixels right.
		/// </summary>
		private void LabelTitre_MouseMove(object sender, MouseEventArgs e)
		{
			if (fgeneral.Units.fgeneral.TPPDA() == false && VG_FXorig != -1 && VG_FYorig != -1)
			{
				this.Left = this.Left + e.X - VG_FXorig;
				this.Top = this.Top + e.Y - VG_FYorig;
			}
		}
		/// <summary>
		/// Records the press point inside the title label as the drag anchor.
		/// </summary>
		private void LabelTitre_MouseDown(object sender, MouseEventArgs e)
		{
			VG_FXorig = e.X;
			VG_FYorig = e.Y;
		}
		/// <summary>
		/// Ends a form-level drag.
		/// </summary>
		private void FormboitesSaisiesCabQte_MouseUp(object sender, MouseEventArgs e)
		{
			VG_FXorig = -1;
			VG_FYorig = -1;
		}
		/// <summary>
		/// Form-level drag. Moves of 4 pixels or less on both axes are ignored. Example: a delta of
		/// (3, 2) does nothing, while (5, 0) moves the form.
		/// </summary>
		private void FormboitesSaisiesCabQte_MouseMove(object sender, MouseEventArgs e)
		{
			if (VG_FXorig != -1 && VG_FYorig != -1)
			{
				int gauche = this.Left;
				int haut = this.Top;
				int nouvGauche = gauche + e.X - VG_FXorig;
				int nouvHaut = haut + e.Y - VG_FYorig;
				int ecartX = Math.Abs(nouvGauche - gauche);
				int ecartY = Math.Abs(nouvHaut - haut);
				if (ecartX > 4 || ecartY > 4)
				{
					this.Top = nouvHaut;
					this.Left = nouvGauche;
				}
			}
		}
		/// <summary>
		/// A form-level drag starts only under TPPDA and only when the press falls inside the title
		/// label's rectangle; every other press clears the anchor.
		/// </summary>
		private void FormboitesSaisiesCabQte_MouseDown(object sender, MouseEventArgs e)
		{
			if (fgeneral.Units.fgeneral.TPPDA() == true && LabelTitre.Visible == true)
			{
				if (e.Y >= LabelTitre.Top && e.Y <= LabelTitre.Top + LabelTitre.Height
					&& e.X >= LabelTitre.Left && e.X <= LabelTitre.Left + LabelTitre.Width)
				{
					VG_FXorig = e.X;
					VG_FYorig = e.Y;
				}
				else
				{
					VG_FXorig = -1;
					VG_FYorig = -1;
				}
			}
			else
			{
				VG_FXorig = -1;
				VG_FYorig = -1;
			}
		}
		/// <summary>
		/// The close picture, shown when the Annuler text is "?", cancels like the Annuler button.
		/// </summary>
		private void PictureBoxFerme_Click(object sender, EventArgs e)
		{
			DIALOGFERME((char)27);
		}
		private void FormboitesSaisiesCabQte_Resize(object sender, EventArgs e)
		{
		}
		/// <summary>
		/// The timer is disabled first, so each start gives exactly one soft trigger. The shared
		/// VG_GPresentation flag selects the 5009 argument once and is then cleared; later triggers
		/// pass 5000.
		/// </summary>
		private void TimerDelaiLct_Tick(object sender, EventArgs e)
		{
			TimerDelaiLct.Enabled = false;
			if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GPresentation == true)
			{
				FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GPresentation = false;
				FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0, 5009);
			}
			else
			{
				FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0, 5000);
			}
		}
		#endregion

		#region fonctions & procedures
		/// <summary>
		/// Ends the dialog. Character 13 validates and sets DialogResult.OK, character 27 clears
		/// both results and sets Cancel, and any other character does nothing. On refusal the
		/// dialog stays open with the text selected and a beep.
		/// </summary>
		internal void DIALOGFERME(char car)
		{
			
			bool b = false;
			double d = 0;
			int erreurno = 0;
			switch(car)
			{
				case (char)13:
					fgeneral.Units.fgeneral.SIP(false);
					b = true;
					if (VG_FModeAff == 5 )
					{
						if (TextboxTexte.Text != "")
						{
							// The parse uses the invariant culture, so "2.5" is accepted and "2,5"
							// is refused in mode 5.
							erreurno = double.TryParse(TextboxTexte.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? 0 : 1;
							if (erreurno == 0)
							{
								// Mode 5 stores the sum in the text box and zeroes the default
								// before the range check. Example: default 10 and typed "2.5" give
								// the CONVREALTOSTRING form of 12.5. If the range check then
								// fails, the text already holds the sum and the next OK does not
								// add 10 again.
								TextboxTexte.Text = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.CONVREALTOSTRING(d + VG_FSaisieDefautr);
								LabelQteASaisir.Text = LabelQteDefaut.Text;
								LabelQteDefaut.Text = "";
								BtnQteDefaut.Visible = false;
								VG_FSaisieDefautr = 0;
							}
							else
							{
								b = false;
							}
						}
						else
						{
							b = false;
						}
					}
					#region '--------- b, TRUE = Texte = valeur num
					if (b == true )
					{
						VG_FTexteSaisi = "";
						#region ' VG_FModeAff = 0:Saisie libre  1:Qté  2:Modif Qté  3:Modif qte forcé 4:Confirme par code   5:modif Qté + qté
						if (VG_FModeAff != 255 )
						{
							// With both bounds zero the text is accepted without a range check.
							if (VG_FValMinSaisie != 0 || VG_FValMaxSaisie != 0 )
							{
								if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VALMINMAXCOMP(TextboxTexte.Text, VG_FValMinSaisie, VG_FValMaxSaisie) == true )
								{
									VG_FTexteSaisi = TextboxTexte.Text;
									this.DialogResult = DialogResult.OK;
								}
								else
								{
									VG_FCabNew = "";
									fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
									fgeneral.Units.fgeneral.BEEPSYSTEME(2);
								}
							}
							else
							{
								VG_FTexteSaisi = TextboxTexte.Text;
								this.DialogResult = DialogResult.OK;
							}
						}
						else
						{
							VG_FTexteSaisi = TextboxTexte.Text;
							this.DialogResult = DialogResult.OK;
						}
						#endregion
					}
					else
					{
						VG_FCabNew = "";
						fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
						fgeneral.Units.fgeneral.BEEPSYSTEME(2);
					}
					#endregion
					break;
				case (char)27:
					fgeneral.Units.fgeneral.SIP(false);
					VG_FCabNew = "";
					VG_FTexteSaisi = "";
					this.DialogResult = DialogResult.Cancel;
					break;
			}
		}
		/// <summary>
		/// Checks the text without changing it. Mode 255 checks only the length against the
		/// min/max, for example min 1, max 5 and "abcdef" fails. Other modes need non-empty text
		/// within the numeric bounds when any bound is set.
		/// </summary>
		internal bool SAISIEOK()
		{
			
			int i = 0;
			bool j = false;
			double d = 0;
			String TexteAtester = "";
			TexteAtester = TextboxTexte.Text;
			i = TexteAtester.Length;
			if (VG_FModeAff == 255 )
			{
				if ((i < VG_Fminsaisie) || (i > VG_Fmaxsaisie) )
				{
					j = false;
				}
				else
				{
					j = true;
				}
			}
			else
			{
				if (i > 0 )
				{
					if (VG_FValMinSaisie != 0 || VG_FValMaxSaisie != 0 )
					{
						// Mode 5 tests the value plus the pending default; if the text does not
						// parse, the raw text is tested instead.
						if (VG_FModeAff == 5 && double.TryParse(TexteAtester, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
						{
							TexteAtester = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.CONVREALTOSTRING(d + VG_FSaisieDefautr);
						}
						j = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VALMINMAXCOMP(TexteAtester, VG_FValMinSaisie, VG_FValMaxSaisie);
					} else {
						j = true;
					}
				}
				else
				{
					j = false;
				}
			}
			return j;
		}
		/// <summary>
		/// Returns true when the character must be refused and false when it is accepted. premcar
		/// marks the first character, texteencours is the current text and Selection is the
		/// selected length.
		/// </summary>
		internal bool ACCEPTECAR(char car, bool premcar, string texteencours, string listeautorise, int Selection)
		{
			
			int err = 0;
			bool caract = false;
			bool exitCode = false;
			
			// The for loop is only a block to leave with break. Breaks inside the switch
			// statements leave just that switch, and caract keeps the value already set when the
			// final break returns it.
			for (;;)
			{
				#region   '----si la liste n'est pas vide
				if (!string.IsNullOrEmpty(listeautorise))
				{
					#region ' Caractére autorisé : espace
					// A leading space is refused whenever ISESPACEPREMCARREFUS says so, before any
					// list or format check.
					if (car == (char)32 && premcar == true && fgeneral.Units.fgeneral.ISESPACEPREMCARREFUS() == true )
					{//'espace
						caract = true;
						break;
					}
					#endregion
					#region ' Maj format auto
					else if (listeautorise[0] == '$' )
					{
						// A lone "$" accepts every character. A "$" followed by text that does not
						// parse as a byte, such as "$x" or "$300", also accepts everything.
						if ((listeautorise.Length) > 1 )
						{
							byte pdec2 = 0;
							string p2 = "";
							err = byte.TryParse(listeautorise.Substring(1), NumberStyles.Integer, CultureInfo.InvariantCulture, out pdec2) ? 0 : 1;
							#region ' Format du format.
							if (err == 0 )
							{
								// Format numbers not listed here leave p2 empty and accept
								// everything. Codes 6, 10, 11 and 12 only refuse specific
								// characters and never reach the p2 test. Codes 2 to 5 list
								// uppercase letters only, so lowercase letters are refused for
								// them.
								switch(pdec2)
								{
									//'   entiers uniquement
									case 1:
										p2 = "0123456789";
										break;
									//'alpha numérique + MAJ
									case 2:
										p2 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ .";
										break;
									case 3:
										p2 = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
										break;
									case 4:
										p2 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
										break;
									//'alpha numérique + MAJ + espace
									case 5:
										p2 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ ";
										break;
									//'email
									case 6:
										if (car == ',' || car == ';' )
										{
											caract = true;
											break;
										}
										break;
									case 7:
										p2 = "0123456789+-";
										break;
									//'alpha numérique + MAJ + Maj
									case 8:
										p2 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
										break;
									//'alpha numérique + MAJ + Maj + espace
									case 9:
										p2 = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz ";
										break;
									//'lettres chiffres exept speciaux
									case 10:
										// Codes 10 and 12 refuse a leading space, the listed
										// specials and any character above 126. Code 12 also
										// refuses ".".
										if (car == ' ' && premcar == true )
										{
											caract = true;
											break;
										}
										else if (Borland.Delphi.Units.System.Pos(car.ToString(), ";,=\\/:*?\"<>'%&`^|") > 0 || car > 126)
										{
											caract = true;
											break;
										}
										break;
									//'lettres chiffres exept speciaux: renvoi le caract non autorisé
									case 11:
										if (Borland.Delphi.Units.System.Pos(car.ToString(), ";,=\\/\"`^|") > 0 )
										{
											caract = true;
											break;
										}
										break;
									//'lettres chiffres exept speciaux + espaces
									case 12:
										if (car == ' ' && premcar == true )
										{
											caract = true;
											break;
										}
										else if (Borland.Delphi.Units.System.Pos(car.ToString(), ";,=\\/:*?\"<>'%&`^|.") > 0 || car > 126)
										{
											caract = true;
											break;
										} 
										break;
									// '   entiers, decimal avec précision minimal
									case 21:
									case 22:
									case 23:
									case 24:
									case 25:
									case 26:
									case 27:
									case 28:
									case 29:
										p2 = "0123456789.";
										break;
									//'entiers, decimal, +,- 
									case 41:
									case 42:
									case 43:
									case 44:
									case 45:
									case 46:
									case 47:
									case 48:
									case 49:
										p2 = "0123456789.+-";
										break;
									case 0:
										break;
								}
								if (p2 != "" )
								{
									// Pos returns the 1-based position of the character in p2, or
									// 0 when it is absent.
									if (Borland.Delphi.Units.System.Pos(car.ToString(), p2) == 0)
									{
										caract = true;
										break;
									} 
									else
									{
										// With empty text the selection is treated as zero, so the
										// structure checks below always run for the first
										// character.
										if (texteencours.Length == 0)
										{
											Selection = 0;
										} 
										// When the whole text is selected it will be replaced, so
										// the sign, decimal-point and digit-count checks are
										// skipped.
										if (texteencours.Length != Selection)
										{
											switch(pdec2)
											{
												//'entiers , + , -
												case 7:
													// Format 7 accepts a sign only as the first
													// character and only once. Digits must pass
													// TESTCHIFFREOK against the current text.
													int plus = 0;
													plus = Borland.Delphi.Units.System.Pos("+", texteencours);
													int minus = 0;
													minus = Borland.Delphi.Units.System.Pos("-", texteencours);
													if (car == '+' || car == '-' )
													{
														if (plus != 0)
														{
															caract = true;
															break;
														}
														else if (minus != 0)
														{
															caract = true;
															break;
														}
														else if (texteencours != "")
														{
															caract = true;
															break;
														}
													} 
													else
													{
														caract = (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.TESTCHIFFREOK(texteencours, VG_FLgMinEntier, VG_FLgMaxEntier) == false);
														break;
													}
													break;
												//'  1>=xx.yy
												case 21:
												case 22:
												case 23:
												case 24:
												case 25:
												case 26:
												case 27:
												case 28:
												case 29:
													// Formats 21 to 29 allow pdec2-20 decimals. Example:
													// format 22 with text "3.5" gives a point at 2, and
													// 3 < 2+2 accepts a digit; with "3.51", 4 >= 4
													// refuses the next one.
													int pkt = 0;
													pkt = Borland.Delphi.Units.System.Pos(".", texteencours);
													if (pkt > 0 )
													{
														if (car == '.' )
														{
															caract = true;
															break;
														} 
														else if (texteencours.Length >= pkt+ pdec2-20)
														{
															caract = true;
															break;
														} 
														
													} 
													else
													{
														// The first "." is accepted without the
														// TESTCHIFFREOK digit-count check.
														if (car == '.')
														{
															break;
														}
														else 
														{
															caract = (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.TESTCHIFFREOK(texteencours, VG_FLgMinEntier, VG_FLgMaxEntier) == false);
															break;
														}
													}
													break;
												//	'   1>=xx.yy (avec +, -)
												case 41:
												case 42:
												case 43:
												case 44:
												case 45:
												case 46:
												case 47:
												case 48:
												case 49:
													// Formats 41 to 49 allow pdec2-40 decimals and one
													// leading sign. Example: format 43 with "-1.234"
													// gives a point at 3, and 6 >= 3+3 refuses the next
													// digit. A first "." falls through every test and is
													// accepted.
													pkt = Borland.Delphi.Units.System.Pos(".", texteencours);
													plus = Borland.Delphi.Units.System.Pos("+", texteencours);
													minus = Borland.Delphi.Units.System.Pos("-", texteencours);
													if (car == '.' && pkt > 0 )
													{
														caract = true;
														break;
													} 
													else if (car == '+' || car == '-' )
													{
														if (plus > 0 || minus > 0)
														{
															caract = true;
															break;
														} 
														else if (texteencours != "")
														{
															caract = true;
															break;
														}
													} 
													else if (pkt > 0 )
													{
														if (texteencours.Length >= (pkt + (pdec2 - 40)))
														{
															caract = true;
															break;
														}
													} 
													else if (car != '.')
													{
														caract = (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.TESTCHIFFREOK(texteencours, VG_FLgMinEntier, VG_FLgMaxEntier) == false);
														break;
													}
													break;
											}
										}
									}
								}
							}
							#endregion
						}
					}
					#endregion
					#region ' Liste simple
					else 
					{
						// Plain list mode: any character absent from the list is refused.
						if (Borland.Delphi.Units.System.Pos(car.ToString(), listeautorise) == 0)
						{
							caract = true;
							break;
						}
					}
					#endregion
				}
				break;
				#endregion
			}
			exitCode = caract;
			return exitCode;
		}
		/// <summary>
		/// Uses the TESTUNCAR result directly as the refusal flag, treating the character as the
		/// first one with empty current text.
		/// </summary>
		internal bool ACCEPTEPREMIERCAR(char car, string listeautorise)
		{
			
			bool exitCode = false;
			exitCode = fgeneral.Units.fgeneral.TESTUNCAR(car, true, "", listeautorise, 0);
			return exitCode;
		}
		/// <summary>
		/// Prepares every setting and control before display. infoA is the initial text, infoB the
		/// allowed-character rule, intA and intB the min/max length, valmin and valmax the numeric
		/// bounds, and extra a bit set. bip selects the beep on display, saisiedefautr is the
		/// default quantity, and the Cab parameters control how read codes are matched.
		/// </summary>
		internal void AFFICHEFORM(Form XformAppelante, int PanneauPosTop, byte ModeAff, String infotitre, String infolabel, String textebtnAnnuler, String textebtnOk, String infoA, String infoB, int intA, int intB, double valmin, double valmax, uint extra, byte bip, double saisier, String TexteQteASaisir, String TexteQteDefaut, double saisiedefautr, String CabOrig1, String Caborig2, int CabposDeb, int CabposQte, int CablgQte)
		{
			#region ' Init
			VG_Finitform = true;
			VG_FDerntickerr = 0;
			VG_FModeAff = ModeAff;
			VG_FMajuscules = false;
			VG_FCabNew = "";
			VG_FtypeCabNew = '\0';
			VG_FtypeCabLu = '\0';
			#endregion
			#region ' saisie en fin de cab lu
			// Mode 1 maps to 2, mode 3 to 3, extra bit 2 maps to 1 (0 in mode 255, where the same
			// bit means uppercase), and everything else to 0.
			if (VG_FModeAff == 1 )
			{
				VG_FEditSaisieFin = 2;
			} 
			else if (VG_FModeAff == 3 )
			{
				VG_FEditSaisieFin = 3;
			} 
			else if ((extra & 2) == 2 )
			{
				if (VG_FModeAff == 255 )
				{
					VG_FEditSaisieFin = 0;
				} 
				else
				{
					VG_FEditSaisieFin = 1;
				}
			}
			else
			{
				VG_FEditSaisieFin = 0;
			}
			#endregion
			VG_FSaisieDefautr = saisiedefautr;
			#region ' beep intermediaire
			// Extra bit 4 enables the intermediate beep used here and in VERIFCAB.
			if ((extra & 4) == 4 )
			{
				VG_FBeepInter = true;
			}
			else
			{
				VG_FBeepInter = false;
			}
			#endregion
			#region ' sortie dialog sur cab nouveau
			// Extra bit 16 lets a non-matching read code end the dialog, but only in modes 0 to 3
			// and 5.
			if (VG_FModeAff < 4 || VG_FModeAff == 5 ) //  ' 5 uniquement si qté défaut
			{
				if ((extra & 16) == 16 )
				{
					VG_FSortieSurCabNew = true;
				}
				else
				{
					VG_FSortieSurCabNew = false;
				}
			}
			else
			{
				VG_FSortieSurCabNew = false;
			}
			#endregion
			#region ' char de cache
			// Extra bit 128 masks the typed characters with "*".
			if ((extra & 128) == 128 )
			{
				TextboxTexte.PasswordChar = '*';
			}
			else
			{
				TextboxTexte.PasswordChar = '\0';
			}
			#endregion
			#region ' init controles
			// Everything that depends on the mode or the button texts is hidden here and shown
			// again selectively further down.
			PanneauSaisie.Visible = false;
			LabelTitre.Visible = false;
			BtnOk.Width = 96;
			BtnAnnuler.Width = 96;
			LabelQteDefaut.Width = 96;
			LabelAffQtedefaut.Width = 96;
			LabelQteASaisir.Width = 96;
			LabelQteASaisir.Left = 4;
			BtnOk.Top = 4;
			BtnAnnuler.Top = 4;
			BtnAnnuler.Visible = false;
			BtnOk.Visible = false;
			PictureBoxFerme.Visible = false;
			#endregion
			#region ' init Style form
			{
				Font lstfont = null;
				int pwidth= 0;
				int plus= 0;
				int Top = 0;
				int plg= 0;
				int Left= 0;
				Color lstcolor = default(Color);
				// Color.Empty in the shared colour settings means the built-in colour is used.
				if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GFondBackColor == Color.Empty )
				{
					lstcolor = Color.LightBlue;
				}
				else
				{
					lstcolor = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GFondBackColor; 
				}
				PanneauSaisie.BackColor = lstcolor;
				LabelQteDefaut.BackColor = lstcolor;
				LabelAffQtedefaut.BackColor = lstcolor;
				LabelQteASaisir.BackColor = lstcolor;
				Labelinfo.BackColor = lstcolor;
				if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GBoutonsBackColor == Color.Empty )
				{
					lstcolor = System.Drawing.SystemColors.Control;
				}
				else
				{
					lstcolor = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GBoutonsBackColor;  
				}
				BtnAnnuler.BackColor = lstcolor;
				BtnOk.BackColor = lstcolor;
				BtnQteDefaut.BackColor = lstcolor;
				if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GInputBackColor == Color.Empty )
				{
					lstcolor = Color.Cornsilk;
				}
				else
				{
					lstcolor = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GInputBackColor;
				}
				TextboxTexte.BackColor = lstcolor;
				if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GTitreBackColor == Color.Empty )
				{
					LabelTitre.BackColor = Color.Blue;
				}
				else
				{
					LabelTitre.BackColor = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GTitreBackColor;
				}
				if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GTitreColor == Color.Empty )
				{
					LabelTitre.ForeColor = Color.White;
				}
				else
				{
					LabelTitre.ForeColor = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GTitreColor;
				}
				#endregion
				// The panel width follows the calling form's width minus 4, falling back to 236
				// when there is no caller or the result is not positive.
				if (XformAppelante != null )
				{
					pwidth = XformAppelante.Width - 4;
					if (pwidth <= 0 )
					{
						pwidth = 236;
					}
				}
				else
				{
					pwidth = 236;
				}
				PanneauSaisie.Width = pwidth - 2;
				#region ' position Top des objets , en fonction des caption
				// "!" hides a button, and "?" on Annuler hides it in favour of the close picture.
				// plus is the top of the first row under the buttons: 4 when both are hidden,
				// otherwise 4+33+4=41 with the designer button height of 33.
				if (textebtnAnnuler == "!" || textebtnAnnuler == "?" )
				{
					if (textebtnOk == "!" )
					{
						plus = 4;
					}
					else
					{ 
						plus = BtnOk.Top + BtnOk.Height + 4;
					}
				}
				else
				{
					if (textebtnOk == "!" )
					{
						plus = BtnAnnuler.Top + BtnAnnuler.Height + 4;
					}
					else
					{
						plus = BtnOk.Top + BtnOk.Height + 4;
					}
				}
				#endregion
				#region ' en fonction du Mode
				switch(VG_FModeAff)
				{
					#region  ' Modif Qté : 1, 3 , 5
					// Modes 1, 3 and 5 show the default quantity as a clickable button with the
					// text box on the row below it.
					case 1:
					case 3:
					case 5:
						LabelQteASaisir.Visible = true;
						// Extra bit 64 makes the quantity label bold. CHANGEFONTSTYLE results are
						// applied only when not null.
						if ((extra & 64) == 64 )
						{
							lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Bold);
						}
						else
						{
							lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Regular);
						}
						if (lstfont != null)
						{
							LabelQteASaisir.Font = lstfont;
							LabelQteASaisir.Invalidate();
						}
						LabelQteASaisir.TextAlign = ContentAlignment.TopRight;
						// The 30 pixels kept beside the text box leave room for the SIP picture
						// box.
						TextboxTexte.Width = BtnOk.Width - 30;
						lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(BtnQteDefaut.Font, 0, FontStyle.Bold);
						BtnQteDefaut.Font = lstfont;
						BtnQteDefaut.Invalidate();
						LabelQteDefaut.Visible = true;
						BtnQteDefaut.Visible = true;
						BtnQteDefaut.Enabled = true;
						LabelAffQtedefaut.Visible = false;
						BtnQteDefaut.Top = plus;  //' position des objets suivant le nb de lignes du message
						LabelQteDefaut.Top = BtnQteDefaut.Top + 7;
						TextboxTexte.Top = BtnQteDefaut.Top + BtnQteDefaut.Height+4;
						break;
					#endregion
					#region  ' Afficher le reste a livré : 2
					// Mode 2 shows the default quantity as a bold label instead of a button, with
					// the label height measured from a single "A".
					case 2:
						LabelQteASaisir.Visible = true;
						if ((extra & 64) == 64 )
						{
							lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Bold);
						}
						else
						{
							lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Regular);
						}
						if (lstfont != null)
						{
							LabelQteASaisir.Font = lstfont;
							LabelQteASaisir.Invalidate();
						}
						LabelQteASaisir.TextAlign = ContentAlignment.TopRight;
						TextboxTexte.Width = BtnOk.Width - 30;
						lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelAffQtedefaut.Font, 0, FontStyle.Bold);
						LabelAffQtedefaut.Font = lstfont;
						LabelAffQtedefaut.Invalidate();
						LabelAffQtedefaut.Height = fgeneral.Units.fgeneral.TAILLETEXTE("A", LabelAffQtedefaut.Font, true).Height;
						LabelQteDefaut.Visible = true;
						BtnQteDefaut.Visible = false;
						LabelAffQtedefaut.Visible = true;
						LabelAffQtedefaut.Top = plus;  // ' position des objets suivant le nb de lignes du message
						LabelQteDefaut.Top = LabelAffQtedefaut.Top;
						LabelQteDefaut.Height = LabelAffQtedefaut.Height;
						TextboxTexte.Top = LabelAffQtedefaut.Top + LabelAffQtedefaut.Height + 4;
						break;
					#endregion
					#region    ' Confirme par code : 4
					// Mode 4 has no default-quantity row. The prompt label, when given, takes its
					// measured width and the text box fills the rest of the row.
					case 4:
						// ' position et longueur  Texte a saisir
						if (!string.IsNullOrEmpty(TexteQteASaisir) )
						{
							LabelQteASaisir.Visible = true;
							if ((extra & 64) == 64 )
							{
								lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Bold);
							}
							else
							{
								lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Regular);
							}
							if (lstfont != null)
							{
								LabelQteASaisir.Font = lstfont;
								LabelQteASaisir.Invalidate();
							}
							LabelQteASaisir.TextAlign = ContentAlignment.TopLeft;
							// The extra "I" adds a character of margin. The width is capped at
							// half the panel minus 4; for example a 230-pixel panel caps it at
							// 111.
							plg = fgeneral.Units.fgeneral.TAILLETEXTE(TexteQteASaisir + "I", LabelQteASaisir.Font, true).Width;
							if (plg > (long )(PanneauSaisie.Width / 2) - 4 )
							{
								plg = (int) ( (PanneauSaisie.Width / 2) - 4);
							}
							LabelQteASaisir.Width = plg;
							// The text box takes the panel width minus the label, the margins and
							// the 30-pixel SIP slot.
							TextboxTexte.Width = PanneauSaisie.Width - 1 - 4 - plg - 30;
						}
						else
						{
							LabelQteASaisir.Visible = false;
							TextboxTexte.Width = PanneauSaisie.ClientRectangle.Width - 30;
						}
						LabelQteDefaut.Visible = false;
						BtnQteDefaut.Visible = false;
						LabelAffQtedefaut.Visible = false;
						TextboxTexte.Top = plus;  // ' position des objets suivant le nb de lignes du message
						break;
					#endregion
					#region    ' Saisie libre de type Majuscule + texte a saisir  : 255
					// Mode 255 uses the same layout as mode 4. In this mode extra bit 2 turns on
					// uppercase, which also uppercases the initial text.
					case 255:
						// ' si flag majuscule
						if ((extra & 2) == 2 )
						{
							VG_FMajuscules = true;
						}
						else
						{
							VG_FMajuscules = false;
						}
						if (VG_FMajuscules == true )
						{
							infoA = fgeneral.Units.fgeneral.UPCASESTR(infoA);
						}
						// ' position et longueur  Texte a saisir
						if (!string.IsNullOrEmpty(TexteQteASaisir) )
						{
							LabelQteASaisir.Visible = true;
							if ((extra & 64) == 64 )
							{
								lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Bold);
							}
							else
							{
								lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Regular);
							}
							if (lstfont != null)
							{
								LabelQteASaisir.Font = lstfont;
								LabelQteASaisir.Invalidate();
							}
							LabelQteASaisir.TextAlign = ContentAlignment.TopLeft;
							plg = fgeneral.Units.fgeneral.TAILLETEXTE(TexteQteASaisir + "I", LabelQteASaisir.Font, true).Width;
							if (plg > (long )(PanneauSaisie.Width / 2) - 4 )
							{
								plg = (int) ( (PanneauSaisie.Width / 2) - 4);
							}
							LabelQteASaisir.Width = plg;
							TextboxTexte.Width = PanneauSaisie.Width - 1 - 4 - plg - 30;
						}
						else
						{
							LabelQteASaisir.Visible = false;
							TextboxTexte.Width = PanneauSaisie.ClientRectangle.Width - 30;
						}
						LabelQteDefaut.Visible = false;
						BtnQteDefaut.Visible = false;
						LabelAffQtedefaut.Visible = false;
						TextboxTexte.Top = plus;  // ' position des objets suivant le nb de lignes du message
						break;
					#endregion
					#region     ' par défaut
					// Every mode not listed above, mode 0 included, shows the prompt label and a
					// short text box with no default row.
					default:
						LabelQteASaisir.Visible = true;
						if ((extra & 64) == 64 )
						{
							lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Bold);
						}
						else
						{
							lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelQteASaisir.Font, 0, FontStyle.Regular);
						}
						if (lstfont != null)
						{
							LabelQteASaisir.Font = lstfont;
							LabelQteASaisir.Invalidate();
						}
						LabelQteASaisir.TextAlign = ContentAlignment.TopRight;
						TextboxTexte.Width = BtnOk.Width - 30;
						LabelQteDefaut.Visible = false;
						BtnQteDefaut.Visible = false;
						LabelAffQtedefaut.Visible = false;
						TextboxTexte.Top = plus;  // ' position des objets suivant le nb de lignes du message
						break;
					#endregion
				}
				#endregion
				// The prompt label, the SIP picture box and the info label are placed relative to
				// the text box row chosen by the mode.
				LabelQteASaisir.Top = TextboxTexte.Top + 3;
				PictureBoxSip.Top = TextboxTexte.Top;  // ' au meme niveau que le texte
				Labelinfo.Top = TextboxTexte.Top + TextboxTexte.Height + 4;

				#region ' forcer a etre en dessous
				// A negative caller offset becomes 0 and zero becomes 30 before it is passed to
				// CENTRERFORM.
				if (PanneauPosTop < 0 )
				{
					PanneauPosTop = 0;
				}
				else if (PanneauPosTop == 0 )
				{
					PanneauPosTop = 30;
				}
				#endregion
				#region ' Labelinfo et bouton page callback
				LabelTitre.Top = 1;
				LabelTitre.Left = 1;
				LabelTitre.Width = pwidth - 2;
				LabelTitre.Height = 20;
				if (textebtnAnnuler == "?" )
				{
					fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);
					// Centres the close picture vertically in the 20-pixel title; with a 17-pixel
					// box this gives (20-17)/2+1 = 2.
					PictureBoxFerme.Top = (int) ((((LabelTitre.Height - PictureBoxFerme.Height) / 2)) + 1);
					PictureBoxFerme.Left = PanneauSaisie.Width - PictureBoxFerme.Width + 1 - 2;
					PictureBoxFerme.Visible = true;
				}
				#endregion
				#region ' le texte des boutons
				if (!string.IsNullOrEmpty(textebtnAnnuler) )
				{
					BtnAnnuler.Text = textebtnAnnuler;
				}
				else
				{
					BtnAnnuler.Text = "Annuler";
				}
				if (!string.IsNullOrEmpty(textebtnOk) )
				{
					BtnOk.Text = textebtnOk;
				}
				else
				{
					BtnOk.Text = "Ok";
				}
				#endregion
				#region 'demander titre Qte defait
				// Both the button and the display label show the default quantity.
				BtnQteDefaut.Text = saisiedefautr.ToString();
				LabelAffQtedefaut.Text = saisiedefautr.ToString();
				if (!string.IsNullOrEmpty(TexteQteASaisir) )
				{
					LabelQteASaisir.Text = TexteQteASaisir;
				}
				else
				{
					LabelQteASaisir.Text = "Qté:";
				}
				if (!string.IsNullOrEmpty(TexteQteDefaut) )
				{
					LabelQteDefaut.Text = TexteQteDefaut;
				}
				else
				{
					LabelQteDefaut.Text = "Qté par défaut:";
				}
				#endregion

				FormBorderStyle = FormBorderStyle.None;
				LabelTitre.Visible = true;
				VG_FCarAutorise = "";
				VG_Fminsaisie = 0;
				VG_FValMinSaisie = valmin;
				VG_FValMaxSaisie = valmax;
				#region ' Longueur champs Min/max
				// Digit counts come from the integer parts of the bounds. Example: 0..999 gives 3
				// and 3, and -50..1200 gives 2 and 4. A non-negative minimum copies the maximum's
				// count.
				if (valmin != 0 || valmax != 0 )
				{
					if (valmin >= 0 )
					{
						int longmax = 0;
						longmax = (int) (valmax);
						VG_FLgMaxEntier = (longmax.ToString()).Length;
						VG_FLgMinEntier = VG_FLgMaxEntier;
					} 
					else if (valmin < 0 )
					{
						int longmin = 0;
						longmin = (int) (valmin);
						longmin *= -1;
						VG_FLgMinEntier = (longmin.ToString()).Length;
						if (valmax < 0 )
						{
							VG_FLgMaxEntier = VG_FLgMinEntier;
						}
						else
						{
							int longmax = 0;
							longmax = (int) (valmax);
							if (longmax < 0 )
							{
								longmax *= -1;
							}
							VG_FLgMaxEntier = (longmax.ToString()).Length;
						}
					}
				}
				else
				{
					VG_FLgMinEntier = 0;
					VG_FLgMaxEntier = 0;
				}
				#endregion
				VG_FCabOrig1 = CabOrig1;
				VG_FCabOrig2 = Caborig2;
				#region ' lg/pos champs changement Qte
				// The start position is forced to at least 1, and the quantity position and length
				// are made non-negative. If either of them is zero both become zero; for example
				// position 5 with length 0 gives 0 and 0.
				if (CabposDeb <= 0 )
				{
					CabposDeb = 1;
				}
				VG_FCabPosDeb = CabposDeb;
				if (CabposQte < 0 )
				{
					CabposQte = 0;
				}
				if (CablgQte < 0 )
				{
					CablgQte = 0;
				}
				if (CabposQte == 0 )
				{
					CablgQte = 0;
				}
				if (CablgQte == 0 )
				{
					CabposQte = 0;
				}
				VG_FCabposQte = CabposQte;
				VG_FCablgQte = CablgQte;
				#endregion
				
				LabelTitre.Text = " " + infotitre;
				// These locals named Left and Top shadow the form's properties. Left is the x of
				// the left column (4) and Top is the x of the right column, the panel width minus
				// 100.
				Left = 4;
				Top = PanneauSaisie.Width - 96 - 4;
				BtnAnnuler.Left = Left;
				BtnOk.Left = Top;
				#region ' affichage des Boutons Ok/Annuler
				// Without "!" or "?" on Annuler it is shown, and OK is shown unless its text is
				// "!". With "!" or "?" only OK can appear.
				if (textebtnAnnuler == "!" || textebtnAnnuler == "?" )
				{
					if (textebtnOk != "!" )
					{
						BtnOk.Visible = true;
					}
				}
				else
				{
					if (textebtnOk == "!" )
					{
						BtnAnnuler.Visible = true;
					}
					else
					{
						BtnAnnuler.Visible = true;
						BtnOk.Visible = true;
					}
				}
				#endregion
				BtnQteDefaut.Left = Top;
				LabelAffQtedefaut.Left = Top;
				LabelQteDefaut.Left = Left;
				// Modes 255 and 4 put the text box after the measured prompt label. All other
				// modes put it in the right column.
				if (VG_FModeAff == 255 || VG_FModeAff == 4 )
				{
					if (string.IsNullOrEmpty(TexteQteASaisir) )
					{
						TextboxTexte.Left = 4;
					}
					else
					{
						TextboxTexte.Left = 5 + LabelQteASaisir.Width;
					}
				}
				else
				{
					TextboxTexte.Left = Top;
				}
				PictureBoxSip.Left = TextboxTexte.Left + TextboxTexte.Width + 2;
				fgeneral.Units.fgeneral.BOITESIP(PictureBoxSip);

				PanneauSaisie.Top = 22;
				PanneauSaisie.Left = 1;
				#region 'vérif saisie min
				// The minimum length is clamped to 0..250.
				if (intA < 0 )
				{
					intA = 0;
				}
				if (intA > 250 )
				{
					intA = 250;
					VG_Fminsaisie = intA;
				}
				else
				{
					VG_Fminsaisie = intA;
				}
				#endregion
				#region 'vérif saisie max
				// A maximum of 0 means 250, and the maximum is then clamped to 250 and raised to
				// the minimum if below it. Example: minimum 5 with maximum 3 gives 5.
				if (intB < 0 )
				{
					intB = 0;
				}
				if (intB == 0 )
				{
					intB = 250;
				}
				if (intB > 250 )
				{
					intB = 250;
				}
				if (intB < intA )
				{
					intB = intA;
				}
				#endregion
				VG_Fmaxsaisie = intB;
				TextboxTexte.MaxLength = intB;
				VG_FCarAutorise = infoB;
				// When a character rule exists and a leading space is refused, the initial text
				// goes through SUPESPACE. It is then cut to the maximum length.
				if (!string.IsNullOrEmpty(VG_FCarAutorise) && fgeneral.Units.fgeneral.ISESPACEPREMCARREFUS() == true )
				{
					infoA = fgeneral.Units.fgeneral.SUPESPACE(infoA, 1);
				}
				if (infoA != null && infoA.Length > intB )
				{
					infoA = infoA.Substring(0, intB);
				}
				TextboxTexte.Text = infoA;
				Labelinfo.Text = infolabel;
				Labelinfo.Left = 4;
				Labelinfo.Width = PanneauSaisie.ClientRectangle.Width - 8;
				#region ' mode align infotxt
				// Extra bit 32 left-aligns the info label, and extra bit 8 makes it bold.
				if ((extra & 32) == 32 )
				{
					Labelinfo.TextAlign = ContentAlignment.TopLeft;
				}
				else
				{
					Labelinfo.TextAlign = ContentAlignment.TopCenter;
				}
				#endregion
				#region ' extra caractéristique texte Labelinfo
				if ((extra & 8) == 8 )
				{
					lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(Labelinfo.Font, 0, FontStyle.Bold);
				}
				else
				{
					lstfont = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(Labelinfo.Font, 0, FontStyle.Regular);
				}
				if (lstfont != null )
				{
					Labelinfo.Font = lstfont;
					Labelinfo.Invalidate();
				}
				#endregion
				// The info label's height is fitted to its text, then the panel ends at its bottom
				// and the form adds the 20-pixel title plus 3.
				fgeneral.Units.fgeneral.LABELHAUTEURAJUSTE(Labelinfo, infolabel, true, false);
				PanneauSaisie.Height = Labelinfo.Top + Labelinfo.Height;
				#region ' taille de form
				Width = PanneauSaisie.Width + 2;
				Height = PanneauSaisie.Height + 20 + 3;
				#endregion

				PanneauSaisie.Visible = true;
				fgeneral.Units.fgeneral.FORMTOP(this, true);
				PanneauSaisie.Focus();
				#region 'message periph
				// bip 0 and 2 beep at once with different BEEPSYSTEME codes; bip 1 is handled by
				// the intermediate-beep test below.
				if (bip == 0 )
				{
					fgeneral.Units.fgeneral.BEEPSYSTEME(2);
				}
				else if (bip == 2 )
				{
					fgeneral.Units.fgeneral.BEEPSYSTEME(5);
				}
				#endregion
				fgeneral.Units.fgeneral.CENTRERFORM(this, XformAppelante, PanneauPosTop, -1);
				#region ' ' focus if PPDA ' enlevé , sinon freeze
				// Focus placement under TPPDA, with the same rules as the Activated handler, which
				// skips TPPDA.
				if (fgeneral.Units.fgeneral.TPPDA() == true )
				{
					switch(VG_FEditSaisieFin)
					{
						case 1:
							fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
							break;
						case 2:
						case 3:
							try
							{
								BtnQteDefaut.Focus();
							}
							catch (Exception)
							{
								fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
							}
							break;
						default:
							fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
							break;
					}
				}
				#endregion
				#region ' message intermediaire
				// The intermediate beep sounds only when bip is 1, the flag is set, the default is
				// positive and equals saisier.
				if (bip == 1 && VG_FSaisieDefautr > 0 && VG_FBeepInter == true && VG_FSaisieDefautr == saisier )
				{
					fgeneral.Units.fgeneral.BEEPINTER();
				}
				#endregion
				lstfont = null;
			}
			#region ' auto Activation en continue
			// With continuous reading on, the decoder is activated for modes 255 and 4 or when a
			// reference code is set. Otherwise it is deactivated and the delay is cleared so the
			// timer does not start.
			if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GautoLaser == true )
			{
				if (VG_FModeAff == 255 || VG_FModeAff == 4 )
				{
					FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(true, FDecodeurGen.TypeDeDevice.Barcode);
				} 
				else if (!string.IsNullOrEmpty(VG_FCabOrig1) )
				{
					FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(true, FDecodeurGen.TypeDeDevice.Barcode);
				}
				else
				{
					FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GDelaiLct = 0;
					FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(false, FDecodeurGen.TypeDeDevice.Barcode);
				} 
			}
			// The delay is used once: it becomes the timer interval and is zeroed so the next
			// dialog does not inherit it.
			if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GDelaiLct > 0 )
			{
				fgeneral.Units.fgeneral.BACKLIGHT(true );
				TimerDelaiLct.Interval = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GDelaiLct;
				FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GDelaiLct = 0;
				TimerDelaiLct.Enabled = true;
			}
			#endregion
			// Setting this last makes the next Activated event do the focus placement.
			VG_Fpremactivation = true;
			VG_Finitform = false;
		}
		/// <summary>
		/// Applies a read code to the dialog by mode. mod 0 means it matched a reference and the
		/// quantity is incremented, mod 1 and 2 give an error beep, and mod 3 or 255 close the
		/// dialog as accepted. A code that does not close the dialog leaves the caret at the end of
		/// the text.
		/// </summary>
		internal void VERIFCAB(string CabLu, char typeCabLu)
		{
			
			int i = 0;
			int p = 0;
			string st = "";
			double cour = 0;
			int err = 0;
			VG_FCabNew = "";
			byte mod = 0;
			int lg = (CabLu == null) ? 0 : CabLu.Length;
			switch(VG_FModeAff)
			{
				#region ' Confirme par code  : 4 Ou Saisie libre de type Majuscule + texte a saisir  : 255
				// Mode 4 accepts the code only after VERIFCABENTIEROUDECIMAL returns it non-empty
				// against the character rule and the bounds. The code then becomes the text and
				// the dialog closes.
				case 4:
					// ' Cab avec un autre code à lu
					if (lg > 0 )
					{
						// ' controle code ou type enrg pour chiffres entiers ou decimaux
						CabLu = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VERIFCABENTIEROUDECIMAL(CabLu, VG_FCarAutorise, VG_FValMinSaisie, VG_FValMaxSaisie);
						if (!string.IsNullOrEmpty(CabLu) )
						{
							mod = 255;
							VG_FtypeCabNew = typeCabLu;
							if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_Gautobeepval == true )
							{
								fgeneral.Units.fgeneral.BEEPVAL();
							}
							TextboxTexte.Text = CabLu;
						}
						else //' erreur dans code à lire
						{
							fgeneral.Units.fgeneral.BEEPERR3();
						}
					}
					break;
				// Mode 255 checks the code's length and then each character through ACCEPTECAR
				// with empty current text, stopping at the first refused one.
				case 255:
					// ' Cab avec un autre code à lu
					if (lg > 0 )
					{
						// ' test nb car éxact ou intervale mini/maxi
						if ((lg < VG_Fminsaisie) || (lg > VG_Fmaxsaisie) )
						{
							mod = 1;
						}
						else
						{
							// ' test des carac
							if (!string.IsNullOrEmpty(VG_FCarAutorise) )
							{
								i =0;
								while ( mod == 0 && (i < lg))
								{
									i += 1;
									if (i == 1 )
									{
										if (ACCEPTECAR(CabLu[i - 1], true, "", VG_FCarAutorise, 0) == true )
										{
											mod = 1;//' erreur carac
										}
									} 
									else
									{
										if (ACCEPTECAR(CabLu[i - 1], false, "", VG_FCarAutorise, 0) == true )
										{
											mod = 1;// ' erreur carac
										}
									}
								}
							}
						}
					}
					// ' erreur code pour saisie libre
					if (mod == 1 )
					{
						fgeneral.Units.fgeneral.BEEPERR3();
					}
					else
					{
						mod = 255;
						VG_FtypeCabNew = typeCabLu;
						if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_Gautobeepval == true )
						{
							fgeneral.Units.fgeneral.BEEPVAL();
						}
						TextboxTexte.Text = CabLu;
					}
					break;
				#endregion
				default: //  ' on traite sur le cab ou la qté et le résultat dépent des régles d'aprés la modeaff
						 // ' mode Autolaser codebarre (FModeAff = 1:Qté  FModeAff = 2:Modif Qté 3:Modif qte forcé  5:modif Qté + qté 
					if (!string.IsNullOrEmpty(VG_FCabOrig1) )
					{
						// When both references are "!", any non-empty read code is read as the
						// quantity itself.
						if (VG_FCabOrig1 == "!" && VG_FCabOrig2 == "!" )
						{
							if (lg > 0 ) // ' Si cab New avec saisie Qté
							{
								// ' controle code ou type enrg pour chiffres entiers ou decimaux
								CabLu = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VERIFCABENTIEROUDECIMAL(CabLu, VG_FCarAutorise, VG_FValMinSaisie, VG_FValMaxSaisie);
								if (!string.IsNullOrEmpty(CabLu) )
								{
									mod = 3;
									VG_FtypeCabNew = typeCabLu;
									if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_Gautobeepval == true )
									{
										fgeneral.Units.fgeneral.BEEPVAL();
									}
									TextboxTexte.Text = CabLu;
								}
								else //' erreur dans code à lire
								{
									fgeneral.Units.fgeneral.BEEPERR3();
								}
							}
						}
						else if (VG_FCabOrig2 == "?" && VG_FCabOrig1 == CabLu) //' Si cab orig = 'effacer Qte'
						{
							mod = 1;
						}

						// Pos gives the first 1-based occurrence, and a match counts only at
						// exactly VG_FCabPosDeb. Example: reference "ABC", code "XABC123" and
						// start 2 is a match; at start 1 it is not.
						if (mod == 0 ) // ' si pas erreur ,ou si change Qté
						{
							if (lg == 0 ) // ' nouveau cab a vide
							{
								mod = 1;
							}
							else
							{  // ' Verif cabs
								p =0;
								p = Borland.Delphi.Units.System.Pos(VG_FCabOrig1, CabLu);
								if (p == VG_FCabPosDeb )
								{
									mod = 0;
								} 
								else if (!string.IsNullOrEmpty(VG_FCabOrig2) )
								{
									p = Borland.Delphi.Units.System.Pos(VG_FCabOrig2, CabLu);
									if (p == VG_FCabPosDeb )
									{
										mod = 0;
									}
									else
									{
										mod = 1;
									}
								} 
								else
								{
									mod = 1;
								}
								if (mod == 1 )//     ' Verif si changement Qté
								{
									// With "!" as the second reference, a non-matching code is
									// tried as a quantity value instead of being refused.
									if (VG_FCabOrig2 == "!" )
									{
										CabLu = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VERIFCABENTIEROUDECIMAL(CabLu, VG_FCarAutorise, VG_FValMinSaisie, VG_FValMaxSaisie);
										if (!string.IsNullOrEmpty(CabLu) )
										{
											mod = 3;
											VG_FtypeCabNew = typeCabLu;
											if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_Gautobeepval == true )
											{
												fgeneral.Units.fgeneral.BEEPVAL();
											}
											TextboxTexte.Text = CabLu;
										}
										else //' erreur dans code à lire
										{
											fgeneral.Units.fgeneral.BEEPERR3();
										}
									} 
									else if (VG_FSortieSurCabNew == true  ) //' on sort  ' Pour les module en scan contrainte
									{
										VG_FCabNew = CabLu;
										VG_FtypeCabNew = typeCabLu;
										mod = 3;
									}
								}
							}
						}
					} 
					else if (!string.IsNullOrEmpty(VG_FCabOrig2) ) // ' cab correction de nb cartons
					{
						if (lg == 0 )
						{
							mod = 1;//' erreur qté a 0
						}
						else
						{
							p = 0;
							p = Borland.Delphi.Units.System.Pos(VG_FCabOrig2, CabLu);
							if (p == VG_FCabPosDeb )
							{
								mod = 0;
							}
							else
							{
								mod = 1;
							}
							if (mod == 1 && VG_FSortieSurCabNew == true )
							{
								VG_FCabNew = CabLu;
								VG_FtypeCabNew = typeCabLu;
								mod = 3;
							}
						}
					} 
					else if (VG_FSortieSurCabNew == false  && FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_GautoLaser == false )
					{
						if (lg > 0 ) // ' Si cab New avec saisie Qté
						{
							// ' controle code ou type enrg pour chiffres entiers ou decimaux
							CabLu= FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VERIFCABENTIEROUDECIMAL(CabLu, VG_FCarAutorise, VG_FValMinSaisie, VG_FValMaxSaisie);
							if (!string.IsNullOrEmpty(CabLu) )
							{
								mod = 3;
								VG_FtypeCabNew = typeCabLu;
								if (FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.VG_Gautobeepval == true )
								{
									fgeneral.Units.fgeneral.BEEPVAL();
								}
								TextboxTexte.Text = CabLu;
							}
							else //' erreur dans code à lire
							{
								fgeneral.Units.fgeneral.BEEPERR3();
							}
						}
					} 
					else
					{
						mod = 2;
					}
					switch(mod)
					{
						case 1:
						case 2:
							fgeneral.Units.fgeneral.BEEPERR3(); //' erreur , on bip et on rien change
							break;
						case 3: //'changement de Qté
							mod = 255;
							break;
						// Increment path. The current value comes from the text, or the minimum
						// when the text is empty or does not parse, and is clamped into the bounds
						// before the step is added.
						default: //  ' normal, on ajoute 1
								 // ' controle saisi dans les min/max
							bool c = false;
							st = TextboxTexte.Text;
							if (string.IsNullOrEmpty(st) ) //' Si vide on prend le premiere valeur
							{
								cour = VG_FValMinSaisie;//'  select min 
							}
							else
							{
								err = double.TryParse(st, NumberStyles.Float, CultureInfo.InvariantCulture, out cour) ? 0 : 1;
								if (err != 0)
								{
									cour = VG_FValMinSaisie;
								}
								if (VG_FValMinSaisie != 0 || VG_FValMaxSaisie != 0 )
								{
									if (cour < VG_FValMinSaisie )
									{
										cour = VG_FValMinSaisie;
									}
									else if (cour > VG_FValMaxSaisie )
									{
										cour = VG_FValMaxSaisie;
									}
								}
							}
							if (VG_FCabposQte > 0 && VG_FCablgQte > 0 )
							{
								if (lg >= (VG_FCabposQte + VG_FCablgQte - 1))
								{
									int plglu = 0;
									// The quantity digits are cut from the code using the 1-based
									// position. Example: code "1234567012" with position 8 and
									// length 3 gives "012", so 12 is added. A zero or unparsable
									// field adds 1.
									err = int.TryParse(CabLu.Substring(VG_FCabposQte - 1, VG_FCablgQte), NumberStyles.Integer, CultureInfo.InvariantCulture, out plglu) ? 0 : 1;
									if (err == 0 && plglu > 0 )
									{
										cour = cour + plglu;
									}
									else
									{
										cour = cour+ 1;
									}
								} 
								else
								{
									cour = cour + 1;
								}
							} 
							else
							{
								cour = cour + 1;
							}
							#region 'le codebarre dépasse les limites mini/maxi
							// A result pushed back into the bounds sets c, which selects the
							// system beep instead of the increment beep.
							if (VG_FValMinSaisie != 0 ||VG_FValMaxSaisie != 0 )
							{
								if (cour < VG_FValMinSaisie )
								{
									cour = VG_FValMinSaisie;
									c = true;
								}
								else if (cour > VG_FValMaxSaisie )
								{
									cour = VG_FValMaxSaisie;
									c = true;
								}
							}
							#endregion
							// The value is written with the invariant culture, so the later parses
							// in DIALOGFERME and SAISIEOK read it back.
							TextboxTexte.Text = cour.ToString(CultureInfo.InvariantCulture);
							#region 'restitution de l'info dans le controle
							if (c == true )
							{
								fgeneral.Units.fgeneral.BEEPSYSTEME(2);
							} 
							else if (cour == VG_FSaisieDefautr )
							{
								if (VG_FBeepInter == true )
								{
									fgeneral.Units.fgeneral.PLAYWAVMEM("BEEPVAL.wav", false );
									fgeneral.Units.fgeneral.BEEPINTER();
								}
								else
								{
									fgeneral.Units.fgeneral.BEEPINCREMENT();
								}
							}
							else
							{
								fgeneral.Units.fgeneral.BEEPINCREMENT();
							}
							#endregion
							break;
					}
					break;
			}
			#region ' si nouvelle entrée qté
			// In modes 1 and 3 any read code disables the default-quantity button.
			if (VG_FModeAff == 1 || VG_FModeAff == 3 )
			{
				BtnQteDefaut.Enabled = false;
			}
			#endregion
			#region ' sortie de loop avec OK
			if (mod == 255 )
			{
				// The read code's type is kept before DIALOGFERME, which validates the text and
				// sets DialogResult.
				VG_FtypeCabLu = typeCabLu;
				DIALOGFERME((char)13);
			}
			else
			{ 
				fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
			}
			#endregion
		}
		/// <summary>
		/// Stops the delay timer before its tick fires.
		/// </summary>
		internal void TIMERDELAILCTSTOP()
		{
			TimerDelaiLct.Enabled = false;
		}
		#endregion
	}
}
