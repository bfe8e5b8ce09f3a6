/*
 * Presents a borderless language-selection dialog that ends by setting DialogResult to OK or
 * Cancel. Both inner panels start hidden, and CREERFORM shows one of them after colouring the
 * controls from the shared ILang* settings. When ILANGFICPRESENT reports true, GroupBoxNormal
 * offers the entries from ILANGLISTE in two combo boxes, and BitBtnChangeLang applies the chosen
 * pair through ILANGCHANGE. Otherwise GroupBoxFic lists "*_*.lng" files, picking one derives a
 * number into EditLangNo, and BitBtnFicChoix applies that number. Escape in any of the inputs or
 * buttons cancels.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using Borland.Delphi;

namespace fChoixLangue
{
	[Borland.Delphi.TUnitName("fChoixLangue")]
	public class FormChoixLangue : System.Windows.Forms.Form
	{
		private System.ComponentModel.Container Components = null;
		private Panel GroupBoxNormal;
		private Button BitBtnFicChoix;
		private Panel GroupBoxFic;
		private Label Panneaubas;
		private Label LabelTitre;
		private Panel PanneauGen;
		private Button BitBtnChangeLang;
		private PictureBox PictureBoxFerme;
		private Label LabelUse;
		private Label LabelAlt;
		private Label LabelLangNo;
		private TextBox EditLangNo;
		private ComboBox ComboBoxLangCour;
		private ComboBox ComboBoxLangAlt;
		private ListBox NewFileListBoxLng;

		private void InitializeComponent()
		{
			LabelTitre = new Label();
			PanneauGen = new Panel();
			Panneaubas = new Label();
			GroupBoxFic = new Panel();
			NewFileListBoxLng = new ListBox();
			EditLangNo = new TextBox();
			LabelLangNo = new Label();
			BitBtnFicChoix = new Button();
			GroupBoxNormal = new Panel();
			ComboBoxLangAlt = new ComboBox();
			ComboBoxLangCour = new ComboBox();
			LabelAlt = new Label();
			LabelUse = new Label();
			BitBtnChangeLang = new Button();
			PictureBoxFerme = new PictureBox();
			PanneauGen.SuspendLayout();
			GroupBoxFic.SuspendLayout();
			GroupBoxNormal.SuspendLayout();
			SuspendLayout();

			LabelTitre.BackColor = System.Drawing.Color.Blue;
			LabelTitre.ForeColor = System.Drawing.Color.White;
			LabelTitre.Location = new System.Drawing.Point(8, 3);
			LabelTitre.Name = "LabelTitre";
			LabelTitre.Size = new System.Drawing.Size(216, 20);
			LabelTitre.TabIndex = 9;
			LabelTitre.Text = "LabelTitre";

			PanneauGen.BackColor = System.Drawing.Color.LightBlue;
			PanneauGen.Controls.Add(Panneaubas);
			PanneauGen.Controls.Add(GroupBoxFic);
			PanneauGen.Controls.Add(GroupBoxNormal);
			PanneauGen.Location = new System.Drawing.Point(8, 26);
			PanneauGen.Name = "PanneauGen";
			PanneauGen.Size = new System.Drawing.Size(216, 294);
			PanneauGen.TabIndex = 10;

			Panneaubas.Location = new System.Drawing.Point(8, 272);
			Panneaubas.Name = "Panneaubas";
			Panneaubas.Size = new System.Drawing.Size(192, 16);
			Panneaubas.TabIndex = 9;
			Panneaubas.Text = "Panneaubas";
			Panneaubas.TextAlign = System.Drawing.ContentAlignment.TopCenter;

			GroupBoxFic.BackColor = System.Drawing.Color.LightBlue;
			GroupBoxFic.Controls.Add(NewFileListBoxLng);
			GroupBoxFic.Controls.Add(EditLangNo);
			GroupBoxFic.Controls.Add(LabelLangNo);
			GroupBoxFic.Controls.Add(BitBtnFicChoix);
			GroupBoxFic.Location = new System.Drawing.Point(3, 128);
			GroupBoxFic.Name = "GroupBoxFic";
			GroupBoxFic.Size = new System.Drawing.Size(209, 104);
			GroupBoxFic.TabIndex = 7;

			NewFileListBoxLng.BackColor = System.Drawing.Color.Cornsilk;
			NewFileListBoxLng.ItemHeight = 16;
			NewFileListBoxLng.Location = new System.Drawing.Point(2, 4);
			NewFileListBoxLng.Name = "NewFileListBoxLng";
			NewFileListBoxLng.Size = new System.Drawing.Size(184, 52);
			NewFileListBoxLng.TabIndex = 9;
			NewFileListBoxLng.KeyPress += NewFileListBoxLng_KeyPress;
			NewFileListBoxLng.SelectedIndexChanged += NewFileListBoxLng_SelectedIndexChanged;

			EditLangNo.BackColor = System.Drawing.Color.Cornsilk;
			EditLangNo.Location = new System.Drawing.Point(103, 74);
			EditLangNo.Name = "EditLangNo";
			EditLangNo.Size = new System.Drawing.Size(48, 22);
			EditLangNo.TabIndex = 8;
			EditLangNo.Text = "EditLangNo";
			EditLangNo.KeyPress += EditLangNo_KeyPress;

			LabelLangNo.Location = new System.Drawing.Point(3, 78);
			LabelLangNo.Name = "LabelLangNo";
			LabelLangNo.Size = new System.Drawing.Size(93, 16);
			LabelLangNo.TabIndex = 7;
			LabelLangNo.Text = "Use Lang No ";

			BitBtnFicChoix.BackColor = System.Drawing.SystemColors.Control;
			BitBtnFicChoix.Location = new System.Drawing.Point(163, 73);
			BitBtnFicChoix.Name = "BitBtnFicChoix";
			BitBtnFicChoix.Size = new System.Drawing.Size(40, 24);
			BitBtnFicChoix.TabIndex = 6;
			BitBtnFicChoix.Text = "Ok";
			BitBtnFicChoix.KeyPress += BitBtnFicChoix_KeyPress;
			BitBtnFicChoix.Click += BitBtnFicChoix_Click;

			GroupBoxNormal.BackColor = System.Drawing.Color.LightBlue;
			GroupBoxNormal.Controls.Add(ComboBoxLangAlt);
			GroupBoxNormal.Controls.Add(ComboBoxLangCour);
			GroupBoxNormal.Controls.Add(LabelAlt);
			GroupBoxNormal.Controls.Add(LabelUse);
			GroupBoxNormal.Controls.Add(BitBtnChangeLang);
			GroupBoxNormal.Location = new System.Drawing.Point(3, 8);
			GroupBoxNormal.Name = "GroupBoxNormal";
			GroupBoxNormal.Size = new System.Drawing.Size(209, 104);
			GroupBoxNormal.TabIndex = 6;

			ComboBoxLangAlt.BackColor = System.Drawing.Color.Cornsilk;
			ComboBoxLangAlt.Location = new System.Drawing.Point(79, 40);
			ComboBoxLangAlt.Name = "ComboBoxLangAlt";
			ComboBoxLangAlt.Size = new System.Drawing.Size(125, 24);
			ComboBoxLangAlt.TabIndex = 11;
			ComboBoxLangAlt.Text = "ComboBoxLangAlt";
			ComboBoxLangAlt.KeyPress += ComboBoxLangAlt_KeyPress;

			ComboBoxLangCour.BackColor = System.Drawing.Color.Cornsilk;
			ComboBoxLangCour.Location = new System.Drawing.Point(79, 8);
			ComboBoxLangCour.Name = "ComboBoxLangCour";
			ComboBoxLangCour.Size = new System.Drawing.Size(125, 24);
			ComboBoxLangCour.TabIndex = 10;
			ComboBoxLangCour.Text = "ComboBoxLangCour";
			ComboBoxLangCour.KeyPress += ComboBoxLangCour_KeyPress;

			LabelAlt.Location = new System.Drawing.Point(3, 43);
			LabelAlt.Name = "LabelAlt";
			LabelAlt.Size = new System.Drawing.Size(69, 24);
			LabelAlt.TabIndex = 9;
			LabelAlt.Text = "Alternative";

			LabelUse.Location = new System.Drawing.Point(2, 12);
			LabelUse.Name = "LabelUse";
			LabelUse.Size = new System.Drawing.Size(72, 24);
			LabelUse.TabIndex = 8;
			LabelUse.Text = "Courante";

			BitBtnChangeLang.BackColor = System.Drawing.SystemColors.Control;
			BitBtnChangeLang.Location = new System.Drawing.Point(70, 73);
			BitBtnChangeLang.Name = "BitBtnChangeLang";
			BitBtnChangeLang.Size = new System.Drawing.Size(64, 24);
			BitBtnChangeLang.TabIndex = 7;
			BitBtnChangeLang.Text = "Ok";
			BitBtnChangeLang.KeyPress += BitBtnChangeLang_KeyPress;
			BitBtnChangeLang.Click += BitBtnChangeLang_Click;

			PictureBoxFerme.BackColor = System.Drawing.Color.Red;
			PictureBoxFerme.Location = new System.Drawing.Point(184, 8);
			PictureBoxFerme.Name = "PictureBoxFerme";
			PictureBoxFerme.Size = new System.Drawing.Size(16, 8);
			PictureBoxFerme.TabIndex = 11;
			PictureBoxFerme.TabStop = false;
			PictureBoxFerme.Click += PictureBoxFerme_Click;

			AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			BackColor = System.Drawing.SystemColors.Control;
			ClientSize = new System.Drawing.Size(232, 328);
			ControlBox = false;
			Controls.Add(PictureBoxFerme);
			Controls.Add(PanneauGen);
			Controls.Add(LabelTitre);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormChoixLangue";
			StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			Text = "Date et heure";
			Paint += FormChoixLangue_Paint;
			PanneauGen.ResumeLayout(false);
			GroupBoxFic.ResumeLayout(false);
			GroupBoxNormal.ResumeLayout(false);
			ResumeLayout(false);
		}

		/// <summary>
		/// The form has no border of its own, so this draws a one-pixel black frame around it and a
		/// second frame around the title strip.
		/// </summary>
		private void FormChoixLangue_Paint(object sender, PaintEventArgs e)
		{
			System.Drawing.Graphics g = e.Graphics;
			g.DrawRectangle(new Pen(Color.Black), 0, 0, Width - 1, Height - 1);
			g.DrawRectangle(new Pen(Color.Black), 0, 0, Width - 1, LabelTitre.Height + 1);
		}

		private void PictureBoxFerme_Click(object sender, EventArgs e)
		{
			// Setting DialogResult closes the form when it was shown with ShowDialog.
			DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <summary>
		/// Each combo text is decoded with ILANGDECODE, and only its first out value is kept. Text
		/// that fails to decode yields an empty string, which is still passed to ILANGCHANGE, and
		/// the result is OK whatever ILANGCHANGE returns.
		/// </summary>
		private void BitBtnChangeLang_Click(object sender, EventArgs e)
		{
			string theLng;
			string Worki1 = null;
			string Worki2 = null;
			string Worki3 = null;
			string NewLangue;
			string NewLanguezAlt;

			NewLangue = "";
			NewLanguezAlt = "";
			theLng = ComboBoxLangCour.Text;
			if (fChoixLangue.Units.fChoixLangue.ILANGDECODE(theLng, ref Worki1, ref Worki2, ref Worki3))
				NewLangue = Worki1;
			theLng = ComboBoxLangAlt.Text;
			if (fChoixLangue.Units.fChoixLangue.ILANGDECODE(theLng, ref Worki1, ref Worki2, ref Worki3))
				NewLanguezAlt = Worki1;

			fChoixLangue.Units.fChoixLangue.ILANGCHANGE(NewLangue, NewLanguezAlt);

			DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		private void NewFileListBoxLng_SelectedIndexChanged(object sender, EventArgs e)
		{
			int i;
			int LngNo, error;
			bool PointTrouver, SousTrouver;
			string NoS;
			bool Bon;
			string theLng;
			Bon = true;

			EditLangNo.Text = "";

			if (NewFileListBoxLng.SelectedIndex >= 0)
				theLng = NewFileListBoxLng.Items[NewFileListBoxLng.SelectedIndex].ToString();
			else
				theLng = "";

			if (!string.IsNullOrEmpty(theLng))
			{
				NoS = ""; PointTrouver = false; SousTrouver = false;

				// Scans from the last character back and stops at the rightmost '_'. Characters
				// before the first '.' met are skipped, and after it each other character is
				// prepended to NoS. For example, "fr_12.lng" skips "gnl", sees '.', collects "12"
				// and stops at '_'.
				for (i = theLng.Length; (i >= 1) && !SousTrouver; i--)
				{
					switch (theLng[i - 1])
					{
						case '.': PointTrouver = true; break;
						case '_': SousTrouver = true; break;
						default:
							if (PointTrouver)
								NoS = theLng[i - 1].ToString() + NoS;
							break;
					}
				}
				// Bon is always true, so this needs both a '.' and a '_' and a non-empty NoS. Text
				// that does not parse, or a value of zero or less, leaves EditLangNo empty.
				if ((PointTrouver == Bon) && (SousTrouver == Bon) && (NoS != ""))
				{
					error = int.TryParse(NoS, out LngNo) ? 0 : 1;
					if ((error == 0) && (LngNo > 0))
						EditLangNo.Text = string.Concat(LngNo);
				}
			}
			else
				EditLangNo.Text = "";
		}

		/// <summary>
		/// Escape (27) cancels; any other key is filtered by TESTCHAR.
		/// </summary>
		private void EditLangNo_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			else
				e.Handled = TESTCHAR(e.KeyChar);
		}

		/// <summary>
		/// The number is applied only if it parses to a positive integer, ILANGFICNUMPRESENT
		/// accepts the typed text, and ILANGCHANGE succeeds with an empty alternative. Because
		/// &amp;&amp; short-circuits, ILANGCHANGE is not called when an earlier test fails, and the
		/// dialog then stays open.
		/// </summary>
		private void BitBtnFicChoix_Click(object sender, EventArgs e)
		{
			string NoS;
			int no, error;
			NoS = EditLangNo.Text;
			if (!string.IsNullOrEmpty(NoS))
			{
				error = int.TryParse(NoS, out no) ? 0 : 1;
				if ((error == 0) && (no > 0) && (fChoixLangue.Units.fChoixLangue.ILANGFICNUMPRESENT(NoS) == true) && fChoixLangue.Units.fChoixLangue.ILANGCHANGE(string.Concat(no), ""))
					DialogResult = System.Windows.Forms.DialogResult.OK;
			}
		}

		/// <summary>
		/// Enter (13) is marked handled and sent to the same click handler, so the keyboard and the
		/// mouse follow one path.
		/// </summary>
		private void BitBtnChangeLang_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			else if (e.KeyChar == 13)
			{
				e.Handled = true;
				BitBtnChangeLang_Click(this, System.EventArgs.Empty);
			}
		}

		/// <summary>
		/// Same Escape and Enter handling, routed to the file-number click handler.
		/// </summary>
		private void BitBtnFicChoix_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			else if (e.KeyChar == 13)
			{
				e.Handled = true;
				BitBtnFicChoix_Click(this, System.EventArgs.Empty);
			}
		}

		private void ComboBoxLangCour_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void ComboBoxLangAlt_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		private void NewFileListBoxLng_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == 27)
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing)
			{
				if (Components != null)
				{
					Components.Dispose();
				}
			}
			base.Dispose(Disposing);
		}

		internal void LANGOBJETS()
		{
			LabelTitre.Text = " " + fChoixLangue.Units.fChoixLangue.IMSG("FChoixLangue", 1000, "Choix de la Langue", "");
			LabelUse.Text = fChoixLangue.Units.fChoixLangue.IMSG("FChoixLangue", 1001, "Courante", "");
			LabelAlt.Text = fChoixLangue.Units.fChoixLangue.IMSG("FChoixLangue", 1002, "Alternative", "");
		}

		internal void CREERFORM(Form XformAppelante, int panneautop)
		{
			Color XB;
			ArrayList Tpath;
			int nb, i, j;

			// Each ILang* colour equal to Color.Empty falls back to the designer default, so an
			// unset setting keeps the built-in look.
			if (fChoixLangue.Units.fChoixLangue.ILangFondBackColor == Color.Empty) XB = Color.LightBlue; else XB = fChoixLangue.Units.fChoixLangue.ILangFondBackColor;
			PanneauGen.BackColor = XB;
			GroupBoxNormal.BackColor = XB;
			LabelUse.BackColor = XB;
			LabelAlt.BackColor = XB;
			GroupBoxFic.BackColor = XB;
			LabelLangNo.BackColor = XB;
			Panneaubas.BackColor = XB;

			if (fChoixLangue.Units.fChoixLangue.ILangBoutonsBackColor == Color.Empty) XB = System.Drawing.SystemColors.Control; else XB = fChoixLangue.Units.fChoixLangue.ILangBoutonsBackColor;
			BitBtnChangeLang.BackColor = XB;
			BitBtnFicChoix.BackColor = XB;

			if (fChoixLangue.Units.fChoixLangue.ILangInputBackColor == Color.Empty) XB = Color.Cornsilk; else XB = fChoixLangue.Units.fChoixLangue.ILangInputBackColor;
			ComboBoxLangCour.BackColor = XB;
			ComboBoxLangAlt.BackColor = XB;
			NewFileListBoxLng.BackColor = XB;
			EditLangNo.BackColor = XB;

			if (fChoixLangue.Units.fChoixLangue.ILangTitreBackColor == Color.Empty) LabelTitre.BackColor = Color.Blue; else LabelTitre.BackColor = fChoixLangue.Units.fChoixLangue.ILangTitreBackColor;
			if (fChoixLangue.Units.fChoixLangue.ILangTitreColor == Color.Empty) LabelTitre.ForeColor = Color.White; else LabelTitre.ForeColor = fChoixLangue.Units.fChoixLangue.ILangTitreColor;

			// A panneautop of zero or less is replaced by 30 before it reaches CENTRAGEFORM.
			if (panneautop <= 0) panneautop = 30;

			if (fChoixLangue.Units.fChoixLangue.ILANGFICPRESENT() == false)
			{
				LabelTitre.Text = " Language Selection";
				try
				{
					Tpath = new ArrayList();
				}
				catch
				{
					Tpath = null;
				}

				// If the list could not be created, nb stays 0 and "No Lng File found" is shown.
				if (Tpath != null)
					nb = fChoixLangue.Units.fChoixLangue.LISTENBFICPATH(fChoixLangue.Units.fChoixLangue.ILANGREPFIC() + "\\", "*_*.lng", Tpath, false);
				else
					nb = 0;

				if (nb > 0)
				{
					EditLangNo.Text = "";
					NewFileListBoxLng.Items.Clear();
					j = nb - 1;
					for (i = 0; i <= j; i++)
						NewFileListBoxLng.Items.Add(Tpath[i].ToString());

					// Selecting index 0 raises SelectedIndexChanged, so EditLangNo is filled in
					// from the first file name.
					NewFileListBoxLng.SelectedIndex = 0;
					Panneaubas.Text = "Select a language File";
					GroupBoxFic.Visible = true;
					BitBtnFicChoix.Focus();
				}
				else
					Panneaubas.Text = "No Lng File found";
				try
				{
					TObjectHelper.Free(Tpath);
				}
				catch
				{
				}
			}
			else
			{
				Panneaubas.Text = "";
				GroupBoxNormal.Visible = true;
				LANGLISTE();
				LANGOBJETS();
				BitBtnChangeLang.Focus();
			}

			fChoixLangue.Units.fChoixLangue.CENTRAGEFORM(this, XformAppelante, panneautop, -1);
			fChoixLangue.Units.fChoixLangue.FORMSURTOP(this, true);
		}

		/// <summary>
		/// Splits the string from ILANGLISTE at NUL characters, and adds each piece that
		/// ILANGDECODE accepts to both combo boxes. A combo is selected where its Worki2S or
		/// Worki2A value from ILANGINFOS equals the piece's decoded second value. Only text
		/// followed by a NUL is handled, so "A\0B\0" gives A and B, but a last piece without a NUL
		/// is dropped.
		/// </summary>
		internal void LANGLISTE()
		{
			int i, k;
			string thels, Ts, Worki2 = null, Worki3 = null, talignement = null, Worki2S = null, Worki3S = null, Worki2A = null, Worki3A = null, tsep = null, ttaille = null;
			fChoixLangue.Units.fChoixLangue.ILANGINFOS(ref Worki2S, ref Worki3S, ref tsep, ref Worki2A, ref Worki3A, ref ttaille);

			ComboBoxLangCour.Items.Clear();
			ComboBoxLangAlt.Items.Clear();
			// Resetting to -1 leaves a combo unselected when no entry matches.
			ComboBoxLangCour.SelectedIndex = -1;
			ComboBoxLangAlt.SelectedIndex = -1;

			thels = fChoixLangue.Units.fChoixLangue.ILANGLISTE();
			if (!string.IsNullOrEmpty(thels))
			{
				Ts = "";
				k = thels.Length;
				for (i = 1; i <= k; i++)
				{
					if (thels[i - 1] == 0)
					{
						if (fChoixLangue.Units.fChoixLangue.ILANGDECODE(Ts, ref Worki2, ref Worki3, ref talignement))
						{
							ComboBoxLangCour.Items.Add(Ts);
							ComboBoxLangAlt.Items.Add(Ts);
							if (Worki2S == Worki2)
								ComboBoxLangCour.SelectedIndex = ComboBoxLangCour.Items.Count - 1;
							if (Worki2A == Worki2)
								ComboBoxLangAlt.SelectedIndex = ComboBoxLangAlt.Items.Count - 1;
						}
						Ts = "";
					}
					else
						Ts = Ts + thels[i - 1].ToString();
				}
			}
		}

		/// <summary>
		/// Returns false for backspace (8) and the digits '0' to '9' (48 to 57), and true for
		/// anything else. The result goes into KeyPressEventArgs.Handled, so true blocks the key.
		/// </summary>
		internal bool TESTCHAR(char car)
		{
			bool result;
			if ((car == 8) || ((car >= 48) && (car <= 57)))
				result = false;
			else result = true;
			return result;
		}


		/// <summary>
		/// Lays out the controls in code. Both panels are stacked at the same origin with equal
		/// size, so whichever one CREERFORM shows fills PanneauGen. For example, a 209x104
		/// GroupBoxNormal plus a 16-high Panneaubas gives PanneauGen 209x120, which makes the form
		/// 211 wide and 120+20+3 = 143 high.
		/// </summary>
		public FormChoixLangue()
		{
			InitializeComponent();
			AutoScale = false; Text = " ";
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			GroupBoxFic.Visible = false;
			GroupBoxNormal.Visible = false;
			PanneauGen.Left = 1;
			PanneauGen.Width = GroupBoxNormal.Width;
			PanneauGen.Height = GroupBoxNormal.Height + Panneaubas.Height;
			Panneaubas.Top = PanneauGen.Height - Panneaubas.Height - 1;
			Width = PanneauGen.Width + 2;
			LabelTitre.Top = 1;
			LabelTitre.Left = 1;
			LabelTitre.Width = Width - 2;
			LabelTitre.Height = 20;
			Height = PanneauGen.Height + 20 + 3;
			PanneauGen.Top = 1 + LabelTitre.Height + 1;
			Panneaubas.Left = 0;

			GroupBoxNormal.Left = 0;
			GroupBoxNormal.Top = 0;
			GroupBoxFic.Top = 0;
			GroupBoxFic.Left = 0;
			Panneaubas.Width = GroupBoxNormal.Width;
			GroupBoxFic.Width = GroupBoxNormal.Width;
			GroupBoxFic.Left = GroupBoxNormal.Left;
			GroupBoxFic.Height = GroupBoxNormal.Height;

			NewFileListBoxLng.Top = 0;
			NewFileListBoxLng.Left = 0;
			NewFileListBoxLng.Width = GroupBoxFic.Width;

			fChoixLangue.Units.fChoixLangue.BOITECROIX(PictureBoxFerme);
			PictureBoxFerme.Top = 2;
			// The close box sits inside the 1-pixel frame at the right. BringToFront keeps it
			// above the title label it overlaps.
			PictureBoxFerme.Left = Width - PictureBoxFerme.Width - 1 - 1;
			PictureBoxFerme.BringToFront();

		}
	}
}
