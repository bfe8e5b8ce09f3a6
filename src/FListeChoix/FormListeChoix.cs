/*
 * Shows a borderless modal dialog for choosing one row of a list view, with an optional search
 * text box, picture buttons for add, modify and delete, and a title label that can drag the
 * window. The constructor sets defaults in the VG_F* fields, and the handlers read them. Enter and
 * Escape from the text box, the list and both buttons all end in Btn1Ok_Click or
 * Btn1Annuler_Click, which set DialogResult. OK only takes effect when LISTECHOIXOK gets a row
 * from RENVCHOIXLISTVIEW. When the list loses its selection, Timer1Positem reselects the last
 * remembered row.
 */
using Borland.Delphi;
using fgeneral;
using FListeChoix.Units;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FListeChoix
{
    [TUnitName("FListeChoix")]
	public partial class FormListeChoix : Form
	{

		/// <summary>
		/// Factory whose code is shown here: its static constructor creates the one shared instance
		/// fl, each instance records FormListeChoix's type handle, and its method builds a new
		/// form.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class bo : c
		{
			public static FormListeChoix.bo fl;

			public bo()
			{
				base.FInstanceTypeHandle = typeof(FormListeChoix).TypeHandle;
			}

			/// <summary>
			/// Builds the dialog with the given font and returns it typed as object.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(Font Xfont)
			{
				object __result = new FormListeChoix(Xfont);
				return __result;
			}

			static bo()
			{
				fl = new bo();
				// Forces FormListeChoix's static constructor to run, which in turn initializes
				// FListeChoix.Units.FListeChoix.
				RuntimeHelpers.RunClassConstructor(typeof(FormListeChoix).TypeHandle);
			}
		}

		private IContainer components;

		private Label LabelTitre;

		private Panel Panneau1;

		private ListView ListView1;

		private Label Label1Info;

		private Button Btn1Annuler;

		private Button Btn1Ok;

		private Timer Timer1Positem;

		private Label Panneau1Info;

		private PictureBox PictureBoxSip1;

		private TextBox TextBoxTexte1;

		private PictureBox PictureBoxModif1;

		private PictureBox PictureBoxSupp1;

		private PictureBox PictureBoxAjout1;

		private PictureBox PictureBoxFERME;

		internal bool VG_FisDisposedCF;

		/// <summary>
		/// Set to 0 by the constructor; the value 1 turns on search in Activated, Load and
		/// TextBoxTexte1_KeyUp, while 0 and other values do nothing there.
		/// </summary>
		internal byte VG_FPanneauChoix;

		internal bool VG_Finitform;

		internal bool VG_Fprincipale;

		internal bool VG_Fpremactivation;

		internal string VG_FSelectionCol;

		internal int VG_FSelectionPosLig;

		/// <summary>
		/// 1-based index of the last selected row, or 0 when the list is empty; Timer1Positem_Tick
		/// restores this row.
		/// </summary>
		internal int VG_Fdernpositem;

		/// <summary>
		/// Allowed-character list passed to TESTUNCAR for each printable key typed in the text box.
		/// </summary>
		internal string VG_FListeCarAutorise;

		internal bool VG_Fmajuscules;

		internal bool VG_FactiveModif;

		internal bool VG_FactiveSupp;

		internal bool VG_FaffichePremSiVide;

		/// <summary>
		/// Reset at the start of every text box KeyPress and set only for Backspace, so TextChanged
		/// skips the uppercase rewrite after a deletion.
		/// </summary>
		internal bool VG_FBackSpace;

		internal bool VG_FactiveAjout;

		/// <summary>
		/// Defaults to true; Enter with text on an empty list calls the add handler only if this,
		/// VG_FactiveAjout and a zero from EXISTEPASLISTVIEW all hold.
		/// </summary>
		internal bool VG_FactiveAjoutAuto;

		internal TLigCol[] VG_FTabLigCol;

		internal TFicCol VG_FFicCol;

		internal string[] VG_FTabMemCol;

		internal string VG_FtexteOk;

		internal string VG_FtexteAnnuler;

		internal string VG_FtexteSuppression;

		internal string VG_FtexteCreation;

		internal string VG_FtexteToutValider;

		internal string VG_FTextePremiers;

		/// <summary>
		/// Drag origin in mouse coordinates; -1 in either field means no drag is in progress.
		/// </summary>
		internal int VG_FXorig;

		internal int VG_FYorig;

		/// <summary>
		/// The form has no border or control box, so LabelTitre serves as the title bar and
		/// PictureBoxFERME as the close button. The timer is added to components, so Dispose
		/// releases it.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.LabelTitre = new System.Windows.Forms.Label();
			this.Panneau1 = new System.Windows.Forms.Panel();
			this.PictureBoxAjout1 = new System.Windows.Forms.PictureBox();
			this.PictureBoxSupp1 = new System.Windows.Forms.PictureBox();
			this.PictureBoxModif1 = new System.Windows.Forms.PictureBox();
			this.TextBoxTexte1 = new System.Windows.Forms.TextBox();
			this.PictureBoxSip1 = new System.Windows.Forms.PictureBox();
			this.Panneau1Info = new System.Windows.Forms.Label();
			this.ListView1 = new System.Windows.Forms.ListView();
			this.Label1Info = new System.Windows.Forms.Label();
			this.Btn1Annuler = new System.Windows.Forms.Button();
			this.Btn1Ok = new System.Windows.Forms.Button();
			this.Timer1Positem = new System.Windows.Forms.Timer(this.components);
			this.PictureBoxFERME = new System.Windows.Forms.PictureBox();
			this.Panneau1.SuspendLayout();
			base.SuspendLayout();
			this.LabelTitre.BackColor = System.Drawing.Color.Blue;
			this.LabelTitre.ForeColor = System.Drawing.Color.White;
			this.LabelTitre.Location = new System.Drawing.Point(0, 0);
			this.LabelTitre.Name = "LabelTitre";
			this.LabelTitre.Size = new System.Drawing.Size(210, 30);
			this.LabelTitre.TabIndex = 8;
			this.LabelTitre.Text = "LabelTitre";
			this.LabelTitre.MouseUp += new System.Windows.Forms.MouseEventHandler(LabelTitre_MouseUp);
			this.LabelTitre.MouseMove += new System.Windows.Forms.MouseEventHandler(LabelTitre_MouseMove);
			this.LabelTitre.MouseDown += new System.Windows.Forms.MouseEventHandler(LabelTitre_MouseDown);
			this.Panneau1.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau1.Controls.Add(this.PictureBoxAjout1);
			this.Panneau1.Controls.Add(this.PictureBoxSupp1);
			this.Panneau1.Controls.Add(this.PictureBoxModif1);
			this.Panneau1.Controls.Add(this.TextBoxTexte1);
			this.Panneau1.Controls.Add(this.PictureBoxSip1);
			this.Panneau1.Controls.Add(this.Panneau1Info);
			this.Panneau1.Controls.Add(this.ListView1);
			this.Panneau1.Controls.Add(this.Label1Info);
			this.Panneau1.Controls.Add(this.Btn1Annuler);
			this.Panneau1.Controls.Add(this.Btn1Ok);
			this.Panneau1.Location = new System.Drawing.Point(0, 40);
			this.Panneau1.Name = "Panneau1";
			this.Panneau1.Size = new System.Drawing.Size(208, 232);
			this.Panneau1.TabIndex = 12;
			this.PictureBoxAjout1.BackColor = System.Drawing.Color.Black;
			this.PictureBoxAjout1.Location = new System.Drawing.Point(128, 144);
			this.PictureBoxAjout1.Name = "PictureBoxAjout1";
			this.PictureBoxAjout1.Size = new System.Drawing.Size(22, 22);
			this.PictureBoxAjout1.TabIndex = 14;
			this.PictureBoxAjout1.TabStop = false;
			this.PictureBoxAjout1.Click += new System.EventHandler(PictureBoxAjout1_Click);
			this.PictureBoxSupp1.BackColor = System.Drawing.Color.Black;
			this.PictureBoxSupp1.Location = new System.Drawing.Point(181, 144);
			this.PictureBoxSupp1.Name = "PictureBoxSupp1";
			this.PictureBoxSupp1.Size = new System.Drawing.Size(22, 22);
			this.PictureBoxSupp1.TabIndex = 13;
			this.PictureBoxSupp1.TabStop = false;
			this.PictureBoxSupp1.Click += new System.EventHandler(PictureBoxSupp1_Click);
			this.PictureBoxModif1.BackColor = System.Drawing.Color.Black;
			this.PictureBoxModif1.Location = new System.Drawing.Point(155, 144);
			this.PictureBoxModif1.Name = "PictureBoxModif1";
			this.PictureBoxModif1.Size = new System.Drawing.Size(22, 22);
			this.PictureBoxModif1.TabIndex = 12;
			this.PictureBoxModif1.TabStop = false;
			this.PictureBoxModif1.Click += new System.EventHandler(PictureBoxModif1_Click);
			this.TextBoxTexte1.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBoxTexte1.Location = new System.Drawing.Point(6, 144);
			this.TextBoxTexte1.Name = "TextBoxTexte1";
			this.TextBoxTexte1.Size = new System.Drawing.Size(90, 22);
			this.TextBoxTexte1.TabIndex = 11;
			this.TextBoxTexte1.Text = "TextBoxTexte1";
			this.TextBoxTexte1.KeyDown += new System.Windows.Forms.KeyEventHandler(TextBoxTexte1_KeyDown);
			this.TextBoxTexte1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(TextBoxTexte1_KeyPress);
			this.TextBoxTexte1.TextChanged += new System.EventHandler(TextBoxTexte1_TextChanged);
			this.TextBoxTexte1.KeyUp += new System.Windows.Forms.KeyEventHandler(TextBoxTexte1_KeyUp);
			this.PictureBoxSip1.BackColor = System.Drawing.Color.Black;
			this.PictureBoxSip1.Location = new System.Drawing.Point(102, 144);
			this.PictureBoxSip1.Name = "PictureBoxSip1";
			this.PictureBoxSip1.Size = new System.Drawing.Size(22, 22);
			this.PictureBoxSip1.TabIndex = 10;
			this.PictureBoxSip1.TabStop = false;
			this.PictureBoxSip1.Click += new System.EventHandler(PictureBoxSip1_Click);
			this.Panneau1Info.Location = new System.Drawing.Point(8, 192);
			this.Panneau1Info.Name = "Panneau1Info";
			this.Panneau1Info.Size = new System.Drawing.Size(192, 18);
			this.Panneau1Info.TabIndex = 9;
			this.Panneau1Info.Text = "Panneau1Info";
			this.Panneau1Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.ListView1.BackColor = System.Drawing.Color.Cornsilk;
			this.ListView1.FullRowSelect = true;
			this.ListView1.Location = new System.Drawing.Point(8, 72);
			this.ListView1.Name = "ListView1";
			this.ListView1.Size = new System.Drawing.Size(192, 56);
			this.ListView1.TabIndex = 8;
			this.ListView1.KeyDown += new System.Windows.Forms.KeyEventHandler(ListView1_KeyDown);
			this.ListView1.Click += new System.EventHandler(ListView1_Click);
			this.ListView1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(ListView1_KeyPress);
			this.ListView1.SelectedIndexChanged += new System.EventHandler(ListView1_SelectedIndexChanged);
			this.Label1Info.Location = new System.Drawing.Point(8, 48);
			this.Label1Info.Name = "Label1Info";
			this.Label1Info.Size = new System.Drawing.Size(192, 18);
			this.Label1Info.TabIndex = 7;
			this.Label1Info.Text = "Label1info";
			this.Label1Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			this.Btn1Annuler.BackColor = System.Drawing.SystemColors.Control;
			this.Btn1Annuler.Location = new System.Drawing.Point(4, 8);
			this.Btn1Annuler.Name = "Btn1Annuler";
			this.Btn1Annuler.Size = new System.Drawing.Size(92, 32);
			this.Btn1Annuler.TabIndex = 3;
			this.Btn1Annuler.Text = "Annuler";
			this.Btn1Annuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Btn1Annuler_KeyPress);
			this.Btn1Annuler.Click += new System.EventHandler(Btn1Annuler_Click);
			this.Btn1Annuler.KeyDown += new System.Windows.Forms.KeyEventHandler(Btn1Annuler_KeyDown);
			this.Btn1Ok.BackColor = System.Drawing.SystemColors.Control;
			this.Btn1Ok.Location = new System.Drawing.Point(104, 8);
			this.Btn1Ok.Name = "Btn1Ok";
			this.Btn1Ok.Size = new System.Drawing.Size(97, 32);
			this.Btn1Ok.TabIndex = 2;
			this.Btn1Ok.Text = "Ok";
			this.Btn1Ok.KeyPress += new System.Windows.Forms.KeyPressEventHandler(Btn1Ok_KeyPress);
			this.Btn1Ok.Click += new System.EventHandler(Btn1Ok_Click);
			this.Btn1Ok.KeyDown += new System.Windows.Forms.KeyEventHandler(Btn1Ok_KeyDown);
			this.Timer1Positem.Tick += new System.EventHandler(Timer1Positem_Tick);
			this.PictureBoxFERME.BackColor = System.Drawing.Color.Red;
			this.PictureBoxFERME.Location = new System.Drawing.Point(181, 5);
			this.PictureBoxFERME.Name = "PictureBoxFERME";
			this.PictureBoxFERME.Size = new System.Drawing.Size(20, 20);
			this.PictureBoxFERME.TabIndex = 29;
			this.PictureBoxFERME.TabStop = false;
			this.PictureBoxFERME.Click += new System.EventHandler(PictureBoxFERME_Click);
			base.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			base.BackColor = System.Drawing.SystemColors.Control;
			base.ClientSize = new System.Drawing.Size(208, 296);
			base.ControlBox = false;
			base.Controls.Add(this.PictureBoxFERME);
			base.Controls.Add(this.Panneau1);
			base.Controls.Add(this.LabelTitre);
			base.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			base.MaximizeBox = false;
			base.MinimizeBox = false;
			base.Name = "FormListeChoix";
			base.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			base.Text = "Information";
			base.MouseDown += new System.Windows.Forms.MouseEventHandler(FormListeChoix_MouseDown);
			base.Load += new System.EventHandler(FormListeChoix_Load);
			base.MouseUp += new System.Windows.Forms.MouseEventHandler(FormListeChoix_MouseUp);
			base.Activated += new System.EventHandler(FormListeChoix_Activated);
			base.Paint += new System.Windows.Forms.PaintEventHandler(FormListeChoix_Paint);
			base.MouseMove += new System.Windows.Forms.MouseEventHandler(FormListeChoix_MouseMove);
			this.Panneau1.ResumeLayout(false);
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Runs its body only on the first activation because of VG_Fpremactivation. Search starts
		/// here when TPPDA is false, and from Load when it is true, so at most one of the two
		/// starts it.
		/// </summary>
		private void FormListeChoix_Activated(object sender, EventArgs e)
		{
			if (VG_Fpremactivation)
			{
				VG_Fpremactivation = false;
				if (!fgeneral.Units.fgeneral.TPPDA())
				{
					switch (VG_FPanneauChoix)
					{
					case 1:
						ACTIVERRECHERCHE();
						fgeneral.Units.fgeneral.EDITSELECT(TextBoxTexte1);
						break;
					case 0:
						break;
					}
				}
			}
		}

		private void FormListeChoix_Load(object sender, EventArgs e)
		{
			if (fgeneral.Units.fgeneral.TPPDA())
			{
				switch (VG_FPanneauChoix)
				{
				case 1:
					ACTIVERRECHERCHE();
					fgeneral.Units.fgeneral.EDITSELECT(TextBoxTexte1);
					break;
				case 0:
					break;
				}
			}
		}

		/// <summary>
		/// Draws a one-pixel frame because the form has no border, plus a second frame around the
		/// title strip while LabelTitre is visible.
		/// </summary>
		private void FormListeChoix_Paint(object sender, PaintEventArgs e)
		{
			Graphics graphics = e.Graphics;
			graphics.DrawRectangle(new Pen(Color.Black), 0, 0, base.Width - 1, base.Height - 1);
			if (LabelTitre.Visible)
			{
				graphics.DrawRectangle(new Pen(Color.Black), 0, 0, base.Width - 1, LabelTitre.Height + 1);
			}
		}

		private void PictureBoxSip1_Click(object sender, EventArgs e)
		{
			fgeneral.Units.fgeneral.SIPPOSTOGGLE(Panneau1);
		}

		private void Btn1Annuler_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		private void TextBoxTexte1_KeyUp(object sender, KeyEventArgs e)
		{
			if (VG_FPanneauChoix == 1)
			{
				bool flag = false;
				// Backspace (8), space (32) and Keys values 48 through 111, from D0 to Divide,
				// cover digits, letters and the numeric keypad. Each of these reruns the search.
				if (e.KeyValue == 8 || e.KeyValue == 32)
				{
					flag = true;
				}
				else if (e.KeyValue >= 48 && e.KeyValue <= 111)
				{
					flag = true;
				}
				if (flag)
				{
					ACTIVERRECHERCHE();
				}
			}
		}

		/// <summary>
		/// Fires once per arming because it disables itself first. If a row got selected in the
		/// meantime, it does nothing. Example: with 5 rows and VG_Fdernpositem 0 or 9, num becomes
		/// 5 and row index 4 is selected; with VG_Fdernpositem 3, index 2 is selected.
		/// </summary>
		private void Timer1Positem_Tick(object sender, EventArgs e)
		{
			Timer1Positem.Enabled = false;
			if (ListView1.Items.Count <= 0)
			{
				return;
			}
			int num;
			if (ListView1.SelectedIndices.Count > 0)
			{
				num = ListView1.SelectedIndices[0] + 1;
			}
			else
			{
				num = 0;
			}
			if (num == 0)
			{
				if (VG_Fdernpositem <= 0 || VG_Fdernpositem > ListView1.Items.Count)
				{
					num = ListView1.Items.Count;
				}
				else
				{
					num = VG_Fdernpositem;
				}
				int num2 = 0;
				int num3 = ListView1.Items.Count - 1;
				int num4 = num2;
				if (num3 >= num4)
				{
					// Raising the bound makes the do-while stop after index Count-1, so it visits
					// every row once.
					num3++;
					do
					{
						if (ListView1.Items[num4].Selected)
						{
							ListView1.Items[num4].Selected = false;
						}
						num4++;
					}
					while (num4 != num3);
				}
				ListView1.EnsureVisible(num - 1);
				ListView1.Items[num - 1].Selected = true;
				ListView1.EnsureVisible(num - 1);
			}
		}

		/// <summary>
		/// An empty selection is not fixed at once: the timer checks again 10 ms later. A selection
		/// that is briefly empty while moving to another row is then left alone, and only a lasting
		/// empty selection gets the remembered row back.
		/// </summary>
		private void ListView1_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (ListView1.Items.Count <= 0)
			{
				VG_Fdernpositem = 0;
				return;
			}
			int num;
			if (ListView1.SelectedIndices.Count > 0)
			{
				num = ListView1.SelectedIndices[0] + 1;
			}
			else
			{
				num = 0;
			}
			if (num == 0)
			{
				Timer1Positem.Interval = 10;
				Timer1Positem.Enabled = true;
			}
			else
			{
				VG_Fdernpositem = num;
			}
		}

		/// <summary>
		/// Enter is swallowed and validates only when VG_GEnterValide is set and a row is obtained.
		/// Escape is swallowed and applies EDITFIN to the text box without closing.
		/// </summary>
		private void ListView1_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				if (FListeChoix.Units.FListeChoix.VG_GEnterValide && LISTECHOIXOK())
				{
					base.DialogResult = DialogResult.OK;
				}
			}
			else if (e.KeyChar == '\u001b')
			{
				e.Handled = true;
				fgeneral.Units.fgeneral.EDITFIN(TextBoxTexte1);
			}
		}

		private void Btn1Annuler_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Marks every key handled, so the button ignores all typed characters. Escape always
			// cancels, and Enter cancels only when VG_GEnterValide is set.
			e.Handled = true;
			if (e.KeyChar == '\r')
			{
				if (FListeChoix.Units.FListeChoix.VG_GEnterValide)
				{
					Btn1Annuler_Click(sender, EventArgs.Empty);
				}
			}
			else if (e.KeyChar == '\u001b')
			{
				Btn1Annuler_Click(sender, EventArgs.Empty);
			}
		}

		private void Btn1Ok_KeyPress(object sender, KeyPressEventArgs e)
		{
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				if (FListeChoix.Units.FListeChoix.VG_GEnterValide)
				{
					Btn1Ok_Click(sender, EventArgs.Empty);
				}
			}
			else if (e.KeyChar == '\u001b')
			{
				// Escape on the OK button cancels the dialog and is not marked handled.
				Btn1Annuler_Click(sender, EventArgs.Empty);
			}
		}

		/// <summary>
		/// When LISTECHOIXOK fails, DialogResult stays unchanged, so the modal form stays open.
		/// </summary>
		private void Btn1Ok_Click(object sender, EventArgs e)
		{
			if (LISTECHOIXOK())
			{
				base.DialogResult = DialogResult.OK;
			}
		}

		private void ListView1_Click(object sender, EventArgs e)
		{
			// On a PDA without Enter validation, one tap on the list confirms the choice.
			if (fgeneral.Units.fgeneral.TPPDA() && !FListeChoix.Units.FListeChoix.VG_GEnterValide)
			{
				Btn1Ok_Click(sender, EventArgs.Empty);
			}
		}

		private void TextBoxTexte1_KeyPress(object sender, KeyPressEventArgs e)
		{
			VG_FBackSpace = false;
			// Enter is swallowed and calls SIP(false). Depending on the ha test of the text,
			// either an exact match (ISIDEMLISTVIEW) confirms, text with no match moves focus to
			// the list, and text on an empty list may auto-add; or focus moves to the list when it
			// has rows.
			if (e.KeyChar == '\r')
			{
				e.Handled = true;
				fgeneral.Units.fgeneral.SIP(false);
				int count = ListView1.Items.Count;
				if (Borland.Delphi.Units.System.ha(TextBoxTexte1.Text, "") != 0)
				{
					if (count > 0)
					{
						if (ISIDEMLISTVIEW(ListView1, TextBoxTexte1.Text))
						{
							Btn1Ok_Click(sender, EventArgs.Empty);
						}
						else
						{
							try
							{
								ListView1.Focus();
							}
							catch (Exception ex)
							{
								Borland.Delphi.Units.System.fx = ex;
								Borland.Delphi.Units.System.fx = null;
							}
						}
					}
					else if (VG_FactiveAjout && EXISTEPASLISTVIEW(ListView1, TextBoxTexte1.Text) == 0 && VG_FactiveAjoutAuto)
					{
						PictureBoxAjout1_Click(this, EventArgs.Empty);
					}
				}
				else if (count > 0)
				{
					try
					{
						ListView1.Focus();
					}
					catch (Exception ex2)
					{
						Borland.Delphi.Units.System.fx = ex2;
						Borland.Delphi.Units.System.fx = null;
					}
				}
			}
			else if (e.KeyChar == '\u001b')
			{
				e.Handled = true;
				Btn1Annuler_Click(sender, EventArgs.Empty);
			}
			else if (e.KeyChar >= ' ')
			{
				// Printable characters are uppercased when VG_Fmajuscules is set, then checked by
				// TESTUNCAR against whether the box is empty, the current text, the allowed list
				// and the selection length. A true result blocks the character and beeps.
				char xc = e.KeyChar;
				if (VG_Fmajuscules)
				{
					xc = fgeneral.Units.fgeneral.UPCASECHAR(e.KeyChar);
				}
				bool flag;
				checked
				{
					// A null Text counts as empty.
					flag = ((TextBoxTexte1.Text?.Length).GetValueOrDefault() == 0);
				}
				e.Handled = fgeneral.Units.fgeneral.TESTUNCAR(xc, flag, TextBoxTexte1.Text, VG_FListeCarAutorise, TextBoxTexte1.SelectionLength);
				if (e.Handled)
				{
					fgeneral.Units.fgeneral.BEEPERR();
				}
			}
			else if (e.KeyChar == '\b')
			{
				VG_FBackSpace = true;
			}
		}

		private void TextBoxTexte1_TextChanged(object sender, EventArgs e)
		{
			if (VG_Fmajuscules && !VG_FBackSpace)
			{
				// Assigning Text raises TextChanged again, and EDITFIN is applied after each
				// rewrite.
				TextBoxTexte1.Text = fgeneral.Units.fgeneral.UPCASESTR(TextBoxTexte1.Text);
				fgeneral.Units.fgeneral.EDITFIN(TextBoxTexte1);
			}
		}

		private void TextBoxTexte1_KeyDown(object sender, KeyEventArgs e)
		{
			// Tab, PageUp, PageDown, Up and Down (9, 33, 34, 38, 40) are always swallowed, and
			// they move focus to the list only when it has rows.
			switch (e.KeyValue)
			{
			case 9:
			case 33:
			case 34:
			case 38:
			case 40:
				e.Handled = true;
				if (ListView1.Items.Count > 0)
				{
					ListView1.Focus();
				}
				break;
			default:
			{
				bool flag = false;
				// Other keys are mapped by TOUCHEACTION. Codes 2, 3 and 4 send Escape, Backspace
				// and Tab characters through ENVOITOUCHE, and code 5 clears the text and searches
				// again. Any code from 1 to 8 marks the key handled.
				switch (fgeneral.Units.fgeneral.TOUCHEACTION((ushort)e.KeyValue))
				{
				case 1:
					flag = true;
					PictureBoxSip1_Click(this, EventArgs.Empty);
					break;
				case 2:
					flag = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE(Convert.ToChar(27).ToString()[0]);
					break;
				case 3:
					flag = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE(Convert.ToChar(8).ToString()[0]);
					break;
				case 4:
					flag = true;
					fgeneral.Units.fgeneral.ENVOITOUCHE(Convert.ToChar(9).ToString()[0]);
					break;
				case 5:
					flag = true;
					TextBoxTexte1.Text = "";
					ACTIVERRECHERCHE();
					break;
				case 6:
					PictureBoxModif1_Click(this, EventArgs.Empty);
					flag = true;
					break;
				case 7:
					PictureBoxSupp1_Click(this, EventArgs.Empty);
					flag = true;
					break;
				case 8:
					PictureBoxAjout1_Click(this, EventArgs.Empty);
					flag = true;
					break;
				}
				if (flag)
				{
					e.Handled = true;
				}
				break;
			}
			}
		}

		private void ListView1_KeyDown(object sender, KeyEventArgs e)
		{
			// Each of the three KeyDown handlers leaves the handled decision to TOUCHETESTE.
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
		}

		private void Btn1Annuler_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
		}

		private void Btn1Ok_KeyDown(object sender, KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
		}

		private void FormListeChoix_MouseUp(object sender, MouseEventArgs e)
		{
			VG_FXorig = -1;
			VG_FYorig = -1;
		}

		/// <summary>
		/// Moves only once the move exceeds 4 pixels on an axis. Example: Left 100, origin X 10,
		/// mouse X 13 gives a shift of 3 and no move; mouse X 16 gives 6, so Left becomes 106.
		/// </summary>
		private void FormListeChoix_MouseMove(object sender, MouseEventArgs e)
		{
			if (VG_FXorig != -1 && VG_FYorig != -1)
			{
				int left = Left;
				int top = Top;
				int num = left + e.X - VG_FXorig;
				int num2 = top + e.Y - VG_FYorig;
				int num3 = num - left;
				int num4 = num2 - top;
				if (num3 < 0)
				{
					num3 *= -1;
				}
				if (num4 < 0)
				{
					num4 *= -1;
				}
				if (num3 > 4 || num4 > 4)
				{
					Top = num2;
					Left = num;
				}
			}
		}

		/// <summary>
		/// On a PDA with a visible title, a drag starts only if the press falls inside LabelTitre's
		/// bounds, edges included. Every other case clears the origin.
		/// </summary>
		private void FormListeChoix_MouseDown(object sender, MouseEventArgs e)
		{
			if (fgeneral.Units.fgeneral.TPPDA() && LabelTitre.Visible)
			{
				int x = e.X;
				int y = e.Y;
				int top = LabelTitre.Top;
				int num = LabelTitre.Top + LabelTitre.Height;
				if (y >= top && y <= num)
				{
					int left = LabelTitre.Left;
					int num2 = LabelTitre.Left + LabelTitre.Width;
					if (x >= left && x <= num2)
					{
						VG_FXorig = x;
						VG_FYorig = y;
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
			else
			{
				VG_FXorig = -1;
				VG_FYorig = -1;
			}
		}

		/// <summary>
		/// Records the origin whatever the device, but LabelTitre_MouseMove moves the window only
		/// when TPPDA is false.
		/// </summary>
		private void LabelTitre_MouseDown(object sender, MouseEventArgs e)
		{
			VG_FXorig = e.X;
			VG_FYorig = e.Y;
		}

		private void LabelTitre_MouseUp(object sender, MouseEventArgs e)
		{
			VG_FXorig = -1;
			VG_FYorig = -1;
		}

		private void LabelTitre_MouseMove(object sender, MouseEventArgs e)
		{
			if (!fgeneral.Units.fgeneral.TPPDA() && VG_FXorig != -1 && VG_FYorig != -1)
			{
				// Moves without a threshold; e.X is label-relative, so the window follows the
				// pointer by its offset from the press point.
				Left = Left + e.X - VG_FXorig;
				Top = Top + e.Y - VG_FYorig;
			}
		}

		private void PictureBoxFERME_Click(object sender, EventArgs e)
		{
			base.DialogResult = DialogResult.Cancel;
		}

		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// Copies the selection into VG_FSelectionCol and VG_FSelectionPosLig only on success; on
		/// failure it returns false and keeps the earlier values.
		/// </summary>
		internal bool LISTECHOIXOK()
		{
			bool result = false;
			string xselectioncol = null;
			int xselectionposlig = 0;
			if (RENVCHOIXLISTVIEW(ListView1, ref xselectioncol, ref xselectionposlig))
			{
				result = true;
				VG_FSelectionCol = xselectioncol;
				VG_FSelectionPosLig = xselectionposlig;
			}
			return result;
		}

		internal void AFFICHEMSG(string msg)
		{
			Panneau1Info.Text = msg;
			// Update repaints the label at once instead of waiting for the next paint message.
			Panneau1Info.Update();
		}

		/// <summary>
		/// The font applies only to the two info labels. The defaults leave search off, no drag
		/// origin (-1), first activation pending, and automatic add on.
		/// </summary>
		public FormListeChoix(Font Xfont)
		{
			InitializeComponent();
			if (Xfont != null)
			{
				try
				{
					Label1Info.Font = Xfont;
					Panneau1Info.Font = Xfont;
				}
				catch (Exception ex)
				{
					Borland.Delphi.Units.System.fx = ex;
					Borland.Delphi.Units.System.fx = null;
				}
			}
			VG_FPanneauChoix = 0;
			VG_FSelectionCol = "";
			VG_FSelectionPosLig = 0;
			VG_Fdernpositem = 0;
			VG_FListeCarAutorise = "";
			VG_Fmajuscules = false;
			VG_FactiveModif = false;
			VG_FactiveSupp = false;
			VG_FaffichePremSiVide = false;
			VG_FBackSpace = false;
			VG_FactiveAjout = false;
			VG_FactiveAjoutAuto = true;
			VG_FXorig = -1;
			VG_FYorig = -1;
			VG_Finitform = true;
			VG_Fprincipale = true;
			VG_Fpremactivation = true;
			Text = " ";
		}

		/// <summary>
		/// Makes sure FListeChoix.Units.FListeChoix is initialized before any form exists, since
		/// handlers read its VG_GEnterValide.
		/// </summary>
		static FormListeChoix()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FListeChoix.Units.FListeChoix).TypeHandle);
		}
	}
}
