/*
 * Shows a borderless modal box in one of three layouts chosen by a numeric panel type: a
 * confirmation panel with Ok and optional Annuler (types 1 and 3), an information panel that can
 * close itself on a timer (type 5), and a question panel with Oui, Non, Annuler and an optional
 * Autre button (types 11 and 14). AFFICHEFORM must be called before the form is shown. It hides
 * every panel, applies colors from shared static settings, restores or replaces button captions,
 * sizes the form around the chosen panel and places it, and finally arms the first-activation
 * flag. Every click and key handler ends in DIALOGFERME, which turns a character into the
 * DialogResult that closes the box. The default button is focused either in Load or on the first
 * Activated, depending on fgeneral.TPPDA(). Dragging by the title strip or the form surface shares
 * VG_FXorig and VG_FYorig, where -1 means no drag is in progress.
 */
using System;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using Microsoft.WindowsCE.Forms;

using System.Runtime.CompilerServices;
using System.Drawing.Printing;
using System.ComponentModel;
using Borland.Delphi;
using Borland.Delphi.Units;
using System.Drawing;
using System.Data.SqlTypes;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Threading;
using fgeneral.Units;

namespace FboitesAutres
{
	/// <summary>
	/// The designer places the three panels at different heights, but AFFICHEFORM moves the chosen
	/// panel just below the title (or to the top for type 5) and resizes the form around it, so the
	/// designer tops matter only for the layout inside each panel.
	/// </summary>
	[Borland.Delphi.TUnitName("FboitesAutres")]
	public class FormBoitesAutres : System.Windows.Forms.Form
	{
		/// <summary>
		/// Owns Timer3ferme, so disposing this container in Dispose also disposes the timer.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel Panneau1;
		private System.Windows.Forms.Button Btn1Annuler;
		private System.Windows.Forms.Button Btn1Ok;
		private System.Windows.Forms.Label Label1Info;
		private System.Windows.Forms.Panel Panneau3;
		private System.Windows.Forms.Label Label3info;
		/// <summary>
		/// Used only by the information panel (type 5). It is started when AFFICHEFORM sets an
		/// interval above 1, and on its first tick it cancels the shared message form.
		/// </summary>
		private System.Windows.Forms.Timer Timer3ferme;
		/// <summary>
		/// Serves as the title strip and as a drag handle through its mouse handlers; Paint draws a
		/// frame around it while it is visible.
		/// </summary>
		private System.Windows.Forms.Label LabelTitre;
		private System.Windows.Forms.Panel Panneau7;
		private System.Windows.Forms.Label Label7info;
		private System.Windows.Forms.Button Btn7Annuler;
		private System.Windows.Forms.Button Btn7Oui;
		private System.Windows.Forms.Button Btn7Non;
		/// <summary>
		/// Clicking this box sends Escape to DIALOGFERME, giving Cancel; AFFICHEFORM hides it on
		/// every call.
		/// </summary>
		private System.Windows.Forms.PictureBox PictureBoxFerme;
		private System.Windows.Forms.Button Btn7Autre;

		#region Debut zone variables declarees en Var ou const globales au formulaire public var

		/// <summary>
		/// Panel type passed to AFFICHEFORM: 1 and 3 are confirmation, 5 is information, 11 and 14
		/// are question and 0 shows no panel. Load and Activated read it to pick the default
		/// button.
		/// </summary>
		internal byte VG_FPanneauChoix;
		/// <summary>
		/// True only while AFFICHEFORM is configuring the form.
		/// </summary>
		internal bool VG_Finitform;
		/// <summary>
		/// Set to true at the end of AFFICHEFORM. Activated clears it first, so the default focus
		/// is applied only once per display.
		/// </summary>
		internal bool VG_Fpremactivation;
		/// <summary>
		/// Grab point of a drag, in the coordinates of the control that received the mouse press.
		/// Both fields must differ from -1 for a mouse move to shift the form.
		/// </summary>
		internal int VG_FXorig;
		internal int VG_FYorig;

		/// <summary>
		/// bouton qui recoit le focus : 1 Non, 2 Annuler, sinon Oui
		/// </summary>
		internal int VG_FOptionDiv;

		internal bool VG_FisDisposedCF;
		#endregion Fin zone variables declarees en Var ou const globales au formulaire public var

		/// <summary>
		/// Builds every control and wires the event handlers used below. The constructor calls it
		/// before changing AutoScale, KeyPreview and the label fonts, so those later settings
		/// override the values set here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Panneau1 = new System.Windows.Forms.Panel();
			this.Label1Info = new System.Windows.Forms.Label();
			this.Btn1Annuler = new System.Windows.Forms.Button();
			this.Btn1Ok = new System.Windows.Forms.Button();
			this.Panneau3 = new System.Windows.Forms.Panel();
			this.Label3info = new System.Windows.Forms.Label();
			this.Timer3ferme = new System.Windows.Forms.Timer(this.components);
			this.LabelTitre = new System.Windows.Forms.Label();
			this.Panneau7 = new System.Windows.Forms.Panel();
			this.Btn7Autre = new System.Windows.Forms.Button();
			this.Btn7Non = new System.Windows.Forms.Button();
			this.Label7info = new System.Windows.Forms.Label();
			this.Btn7Annuler = new System.Windows.Forms.Button();
			this.Btn7Oui = new System.Windows.Forms.Button();
			this.PictureBoxFerme = new System.Windows.Forms.PictureBox();
			this.Panneau1.SuspendLayout();
			this.Panneau3.SuspendLayout();
			this.Panneau7.SuspendLayout();
			this.SuspendLayout();
			// 
			// Panneau1
			// 
			this.Panneau1.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau1.Controls.Add(this.Label1Info);
			this.Panneau1.Controls.Add(this.Btn1Annuler);
			this.Panneau1.Controls.Add(this.Btn1Ok);
			this.Panneau1.Location = new System.Drawing.Point(0, 30);
			this.Panneau1.Name = "Panneau1";
			this.Panneau1.Size = new System.Drawing.Size(212, 66);
			this.Panneau1.TabIndex = 2;
			// 
			// Label1Info
			// 
			this.Label1Info.Location = new System.Drawing.Point(8, 46);
			this.Label1Info.Name = "Label1Info";
			this.Label1Info.Size = new System.Drawing.Size(192, 18);
			this.Label1Info.TabIndex = 4;
			this.Label1Info.Text = "Label1Info";
			this.Label1Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Btn1Annuler
			// 
			this.Btn1Annuler.BackColor = System.Drawing.SystemColors.Control;
			this.Btn1Annuler.Location = new System.Drawing.Point(4, 8);
			this.Btn1Annuler.Name = "Btn1Annuler";
			this.Btn1Annuler.Size = new System.Drawing.Size(96, 33);
			this.Btn1Annuler.TabIndex = 3;
			this.Btn1Annuler.Text = "Annuler";
			this.Btn1Annuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn1Annuler_KeyPress);
			this.Btn1Annuler.Click += new System.EventHandler(this.Btn1Annuler_Click);
			this.Btn1Annuler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn1Annuler_KeyDown);
			// 
			// Btn1Ok
			// 
			this.Btn1Ok.BackColor = System.Drawing.SystemColors.Control;
			this.Btn1Ok.Location = new System.Drawing.Point(110, 8);
			this.Btn1Ok.Name = "Btn1Ok";
			this.Btn1Ok.Size = new System.Drawing.Size(96, 33);
			this.Btn1Ok.TabIndex = 2;
			this.Btn1Ok.Text = "Ok";
			this.Btn1Ok.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn1Ok_KeyPress);
			this.Btn1Ok.Click += new System.EventHandler(this.Btn1Ok_Click);
			this.Btn1Ok.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn1Ok_KeyDown);
			// 
			// Panneau3
			// 
			this.Panneau3.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau3.Controls.Add(this.Label3info);
			this.Panneau3.Location = new System.Drawing.Point(0, 104);
			this.Panneau3.Name = "Panneau3";
			this.Panneau3.Size = new System.Drawing.Size(212, 37);
			this.Panneau3.TabIndex = 5;
			// 
			// Label3info
			// 
			this.Label3info.Location = new System.Drawing.Point(10, 9);
			this.Label3info.Name = "Label3info";
			this.Label3info.Size = new System.Drawing.Size(192, 16);
			this.Label3info.TabIndex = 0;
			this.Label3info.Text = "Label3info";
			this.Label3info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Timer3ferme
			// 
			this.Timer3ferme.Tick += new System.EventHandler(this.Timer3ferme_Tick);
			// 
			// LabelTitre
			// 
			this.LabelTitre.BackColor = System.Drawing.Color.Blue;
			this.LabelTitre.ForeColor = System.Drawing.Color.White;
			this.LabelTitre.Location = new System.Drawing.Point(0, 0);
			this.LabelTitre.Name = "LabelTitre";
			this.LabelTitre.Size = new System.Drawing.Size(212, 30);
			this.LabelTitre.TabIndex = 8;
			this.LabelTitre.Text = "LabelTitre";
			this.LabelTitre.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseUp);
			this.LabelTitre.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseMove);
			this.LabelTitre.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseDown);
			// 
			// Panneau7
			// 
			this.Panneau7.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau7.Controls.Add(this.Btn7Autre);
			this.Panneau7.Controls.Add(this.Btn7Non);
			this.Panneau7.Controls.Add(this.Label7info);
			this.Panneau7.Controls.Add(this.Btn7Annuler);
			this.Panneau7.Controls.Add(this.Btn7Oui);
			this.Panneau7.Location = new System.Drawing.Point(0, 148);
			this.Panneau7.Name = "Panneau7";
			this.Panneau7.Size = new System.Drawing.Size(212, 129);
			this.Panneau7.TabIndex = 12;
			// 
			// Btn7Autre
			// 
			this.Btn7Autre.BackColor = System.Drawing.SystemColors.Control;
			this.Btn7Autre.Location = new System.Drawing.Point(108, 48);
			this.Btn7Autre.Name = "Btn7Autre";
			this.Btn7Autre.Size = new System.Drawing.Size(96, 33);
			this.Btn7Autre.TabIndex = 6;
			this.Btn7Autre.Text = "Autre";
			this.Btn7Autre.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn7Autre_KeyPress);
			this.Btn7Autre.Click += new System.EventHandler(this.Btn7Autre_Click);
			this.Btn7Autre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn7Autre_KeyDown);
			// 
			// Btn7Non
			// 
			this.Btn7Non.BackColor = System.Drawing.SystemColors.Control;
			this.Btn7Non.Location = new System.Drawing.Point(6, 8);
			this.Btn7Non.Name = "Btn7Non";
			this.Btn7Non.Size = new System.Drawing.Size(96, 33);
			this.Btn7Non.TabIndex = 5;
			this.Btn7Non.Text = "Non";
			this.Btn7Non.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn7Non_KeyPress);
			this.Btn7Non.Click += new System.EventHandler(this.Btn7Non_Click);
			this.Btn7Non.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn7Non_KeyDown);
			// 
			// Label7info
			// 
			this.Label7info.Location = new System.Drawing.Point(8, 96);
			this.Label7info.Name = "Label7info";
			this.Label7info.Size = new System.Drawing.Size(192, 18);
			this.Label7info.TabIndex = 4;
			this.Label7info.Text = "Label7Info";
			this.Label7info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Btn7Annuler
			// 
			this.Btn7Annuler.BackColor = System.Drawing.SystemColors.Control;
			this.Btn7Annuler.Location = new System.Drawing.Point(6, 48);
			this.Btn7Annuler.Name = "Btn7Annuler";
			this.Btn7Annuler.Size = new System.Drawing.Size(96, 33);
			this.Btn7Annuler.TabIndex = 3;
			this.Btn7Annuler.Text = "Annuler";
			this.Btn7Annuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn7Annuler_KeyPress);
			this.Btn7Annuler.Click += new System.EventHandler(this.Btn7Annuler_Click);
			this.Btn7Annuler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn7Annuler_KeyDown);
			// 
			// Btn7Oui
			// 
			this.Btn7Oui.BackColor = System.Drawing.SystemColors.Control;
			this.Btn7Oui.Location = new System.Drawing.Point(108, 8);
			this.Btn7Oui.Name = "Btn7Oui";
			this.Btn7Oui.Size = new System.Drawing.Size(96, 33);
			this.Btn7Oui.TabIndex = 2;
			this.Btn7Oui.Text = "Oui";
			this.Btn7Oui.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn7Oui_KeyPress);
			this.Btn7Oui.Click += new System.EventHandler(this.Btn7Oui_Click);
			this.Btn7Oui.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn7Oui_KeyDown);
			// 
			// PictureBoxFerme
			// 
			this.PictureBoxFerme.BackColor = System.Drawing.Color.Black;
			this.PictureBoxFerme.Location = new System.Drawing.Point(184, 8);
			this.PictureBoxFerme.Name = "PictureBoxFerme";
			this.PictureBoxFerme.Size = new System.Drawing.Size(17, 17);
			this.PictureBoxFerme.TabIndex = 13;
			this.PictureBoxFerme.TabStop = false;
			this.PictureBoxFerme.Click += new System.EventHandler(this.PictureBoxFerme_Click);
			// 
			// FormBoitesAutres
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(214, 288);
			this.ControlBox = false;
			this.Controls.Add(this.PictureBoxFerme);
			this.Controls.Add(this.Panneau7);
			this.Controls.Add(this.LabelTitre);
			this.Controls.Add(this.Panneau3);
			this.Controls.Add(this.Panneau1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormBoitesAutres";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Information";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBoitesDiverses_MouseDown);
			this.Load += new System.EventHandler(this.FormBoitesDiverses_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormBoitesDiverses_MouseUp);
			this.Activated += new System.EventHandler(this.FormBoitesDiverses_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormBoitesDiverses_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormBoitesDiverses_MouseMove);
			this.Panneau1.ResumeLayout(false);
			this.Panneau3.ResumeLayout(false);
			this.Panneau7.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#region Debut routines gestion d'evenement butons affichage formulaire

		/// <summary>
		/// Enter maps to DialogResult.OK in DIALOGFERME.
		/// </summary>
		void Btn1Ok_Click(System.Object sender, System.EventArgs e)
		{
			this.DIALOGFERME('\r');

		}

		/// <summary>
		/// Character 27 (Escape) maps to DialogResult.Cancel in DIALOGFERME.
		/// </summary>
		void Btn1Annuler_Click(System.Object sender, System.EventArgs e)
		{
			this.DIALOGFERME(((char)(0 + 27)));

		}

		/// <summary>
		/// Tab is left unhandled so focus can still move between buttons; every other key is
		/// swallowed. When Annuler is hidden (type 3, a single Ok button), any non-Tab key closes
		/// with OK. Otherwise Enter closes with OK only when the shared VG_GEnterValide flag is
		/// true, Escape cancels, and other keys do nothing.
		/// </summary>
		void Btn1Ok_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool boucle = true;

			char car2 = e.@KeyChar;

			if (car2 != '\t')
			{
				e.Handled = true;

				if (!this.Btn1Annuler.Visible)
				{
					this.Btn1Ok_Click(sender, System.EventArgs.Empty);
				}
				else if (car2 == '\r')
				{
					if (FboitesAutres.Units.FboitesAutres.VG_GEnterValide == boucle)
					{
						this.Btn1Ok_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (car2 == '\u001B')
				{
					this.Btn1Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// On the Annuler button, Enter (when VG_GEnterValide is true) and Escape both cancel. Tab
		/// passes through unhandled, and all other keys are swallowed without effect.
		/// </summary>
		void Btn1Annuler_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool boucle = true;

			char car2 = e.@KeyChar;

			if (car2 != '\t')
			{
				e.Handled = true;

				if (car2 == '\r')
				{
					if (FboitesAutres.Units.FboitesAutres.VG_GEnterValide == boucle)
					{
						this.Btn1Annuler_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (car2 == '\u001B')
				{
					this.Btn1Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
		}

		#endregion Fin routines gestion d'evenement butons affichage formulaire

		/// <summary>
		/// The flag is cleared before anything else, so later activations, for example after
		/// another window is closed, do not move the focus again. This handler sets focus only when
		/// TPPDA() returns false; Load covers the true case.
		/// </summary>
		private void FormBoitesDiverses_Activated(object sender, System.EventArgs e)
		{
			bool boucle = true;

			if (this.VG_Fpremactivation == boucle)
			{
				this.VG_Fpremactivation = false;

				if (!fgeneral.Units.fgeneral.TPPDA())
				{
					// Types 5 and 0 fall outside this test and get no focus change. The panel is
					// focused before its button.
					if (this.VG_FPanneauChoix == 1 || this.VG_FPanneauChoix == 3 || this.VG_FPanneauChoix == 11 || this.VG_FPanneauChoix == 14)
					{
						switch (this.VG_FPanneauChoix)
						{
							case 1:
							case 3:
								this.Panneau1.Focus();
								this.Btn1Ok.Focus();
								break;

							case 11:
							case 14:
								this.Panneau7.Focus();
								// VG_FOptionDiv was set by AFFICHEFORM from the extra bits: 1
								// selects Non, 2 selects Annuler, and anything else selects Oui.
								// It is reset to 0 after use.
								if (this.VG_FOptionDiv == 1)
								{
									this.Btn7Non.Focus();
								}
								else if (this.VG_FOptionDiv == 2)
								{
									this.Btn7Annuler.Focus();
								}
								else
								{
									this.Btn7Oui.Focus();
								}
								this.VG_FOptionDiv = 0;
								break;
						}
					}
				}
			}
		}
		/// <summary>
		/// Mirrors the Activated handler for the case where TPPDA() returns true, setting the same
		/// default button during Load instead of on activation. It does not focus the panel first.
		/// </summary>
		private void FormBoitesDiverses_Load(object sender, System.EventArgs e)
		{
			bool boucle = true;

			if (fgeneral.Units.fgeneral.TPPDA() == boucle)
			{
				if (this.VG_FPanneauChoix == 1 || this.VG_FPanneauChoix == 3 || this.VG_FPanneauChoix == 11 || this.VG_FPanneauChoix == 14)
				{
					switch (this.VG_FPanneauChoix)
					{
						case 1:
						case 3:
							this.Btn1Ok.Focus();
							break;

						case 11:
						case 14:
							if (this.VG_FOptionDiv == 1)
							{
								this.Btn7Non.Focus();
							}
							else if (this.VG_FOptionDiv == 2)
							{
								this.Btn7Annuler.Focus();
							}
							else
							{
								this.Btn7Oui.Focus();
							}
							this.VG_FOptionDiv = 0;
							break;
					}
				}
			}
		}
		/// <summary>
		/// Disabling the timer on the first tick makes it fire only once. Resetting Interval to 1
		/// returns it to the value that AFFICHEFORM treats as "no auto-close". The tick cancels the
		/// form held in the shared formdivmsg field and clears the shared in-progress flag, rather
		/// than acting on this instance directly.
		/// </summary>
		private void Timer3ferme_Tick(object sender, System.EventArgs e)
		{
			try
			{
				this.Timer3ferme.Enabled = false;
				this.Timer3ferme.Interval = 1;

				FboitesAutres.Units.FboitesAutres.VG_GFormdivmsgtimerencours = false;

				if (FboitesAutres.Units.FboitesAutres.formdivmsg != null)
				{
					FboitesAutres.Units.FboitesAutres.formdivmsg.DialogResult = System.Windows.Forms.DialogResult.Cancel;
				}

			}
			catch (Exception fx)
			{
				// Objects thrown that are not exceptions arrive wrapped in
				// RuntimeWrappedException, so they are unwrapped before being stored. The stored
				// value is then cleared at once, which means the error is swallowed.
				System.Object E = fx is RuntimeWrappedException ? ((RuntimeWrappedException)fx).WrappedException : fx;
				Borland.Delphi.Units.System.fx = E;
				Borland.Delphi.Units.System.fx = null;
			}


		}

		/// <summary>
		/// DrawRectangle includes its right and bottom edges, hence Width-1 and Height-1 for a
		/// one-pixel border on the form's edge. With the title at Top 1 and Height 20, the second
		/// rectangle runs from 0 to 21 and frames the strip, leaving the panel at Top 22 just below
		/// it.
		/// </summary>
		private void FormBoitesDiverses_Paint(object sender, PaintEventArgs e)
		{
			bool boucle = true;

			Graphics g = e.Graphics;
			g.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);

			if (this.LabelTitre.Visible == boucle)
			{
				g.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.LabelTitre.Height + 1);
			}
		}

		#region Debut routines gestion d'evenement televiseur

		/// <summary>
		/// TOUCHETESTE decides from the key code whether the key is consumed. All KeyDown handlers
		/// in this form delegate to it the same way.
		/// </summary>
		private void Btn1Annuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((UInt16)e.@KeyValue);
		}

		private void Btn1Ok_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((UInt16)e.@KeyValue);
		}

		private void Btn7Oui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((UInt16)e.@KeyValue);
		}

		private void Btn7Non_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((UInt16)e.@KeyValue);
		}

		private void Btn7Annuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((UInt16)e.@KeyValue);
		}
		#endregion Fin routines gestion d'evenement televiseur

		#region Debut routines gestion d'evenement butons affichage formulaire

		/// <summary>
		/// Every key is swallowed here, including Tab, unlike the confirmation panel's handlers.
		/// Enter cancels only when VG_GEnterValide is true, and Escape always cancels. Other keys
		/// act as shortcuts: the uppercased typed character and the uppercased first letters of the
		/// Oui and Non captions are each turned into decimal strings and compared. Autre is not
		/// considered in this handler.
		/// </summary>
		private void Btn7Annuler_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool boucle = true;
			e.Handled = true;

			char car2 = e.@KeyChar;

			if (car2 == '\r')
			{
				if (FboitesAutres.Units.FboitesAutres.VG_GEnterValide == boucle)
				{
					this.Btn7Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (car2 == '\u001B')
			{
				this.Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string sRef = "";
				string sInfo = "";
				string sInfo1 = "";
				sRef = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(e.@KeyChar)));

				// Checking for an empty caption prevents Text[0] from throwing. An empty caption
				// yields "", which can never equal sRef, because IntToStr always returns digits.
				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Oui.Text, "") != 0)
				{
					sInfo = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Oui.Text[0])));
				}
				else
				{
					sInfo = "";
				}

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Non.Text, "") != 0)
				{
					sInfo1 = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Non.Text[0])));
				}
				else
				{
					sInfo1 = "";
				}

				// If Oui and Non start with the same letter, a shortcut cannot choose between
				// them, so nothing happens. With captions "Oui" and "Non", typing 'n' matches Non
				// and closes with No.
				if (Borland.Delphi.Units.System.AnsiStrComp(sInfo, sInfo1) != 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) == 0)
					{
						this.Btn7Oui_Click(sender, System.EventArgs.Empty);
					}
					else if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) == 0)
					{
						this.Btn7Non_Click(sender, System.EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Oui closes with OK through the Enter character.
		/// </summary>
		void Btn7Oui_Click(System.Object sender, System.EventArgs e)
		{
			this.DIALOGFERME('\r');

		}

		void Btn7Annuler_Click(System.Object sender, System.EventArgs e)
		{
			this.DIALOGFERME(((char)(0 + 27)));

		}

		/// <summary>
		/// 'N' (code 78) maps to DialogResult.No.
		/// </summary>
		void Btn7Non_Click(System.Object sender, System.EventArgs e)
		{
			this.DIALOGFERME('N');

		}

		/// <summary>
		/// Enter closes with No only when VG_GEnterValide is true, and Escape cancels. A letter
		/// fires a button only when it matches the first letter of exactly one caption among Oui,
		/// Non and, when visible, Autre. For example, with Oui, Non and Autre, typing 'a' gives
		/// Abort. If Autre is captioned "Oui plus", typing 'o' does nothing.
		/// </summary>
		private void Btn7Non_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool boucle = true;
			e.Handled = true;

			char car2 = e.@KeyChar;

			if (car2 == '\r')
			{
				if (FboitesAutres.Units.FboitesAutres.VG_GEnterValide == boucle)
				{
					this.Btn7Non_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (car2 == '\u001B')
			{
				this.Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string sRef = "";
				string sInfo = "";
				string sInfo1 = "";
				string sInfo2 = "";
				sRef = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(e.@KeyChar)));

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Oui.Text, "") != 0)
				{
					sInfo = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Oui.Text[0])));
				}
				else
				{
					sInfo = "";
				}

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Non.Text, "") != 0)
				{
					sInfo1 = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Non.Text[0])));
				}
				else
				{
					sInfo1 = "";
				}

				// With type 11, Autre is hidden and contributes "", so it can never match or block
				// a shortcut.
				if (this.Btn7Autre.Visible == boucle)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Autre.Text, "") != 0)
					{
						sInfo2 = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Autre.Text[0])));
					}
					else
					{
						sInfo2 = "";
					}
				}
				else
				{
					sInfo2 = "";
				}

				// Each branch double-checks that the matched letter is not shared with another
				// caption. A duplicate letter makes the key do nothing rather than pick the first
				// match.
				if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) != 0)
					{
						this.Btn7Oui_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) != 0)
					{
						this.Btn7Non_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) != 0)
					{
						this.Btn7Autre_Click(sender, System.EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// Same shortcut rules as on the Non button, except that Enter, when VG_GEnterValide is
		/// true, closes with OK.
		/// </summary>
		private void Btn7Oui_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool boucle = true;
			e.Handled = true;

			char car2 = e.@KeyChar;

			if (car2 == '\r')
			{
				if (FboitesAutres.Units.FboitesAutres.VG_GEnterValide == boucle)
				{
					this.Btn7Oui_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (car2 == '\u001B')
			{
				this.Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string sRef = "";
				string sInfo = "";
				string sInfo1 = "";
				string sInfo2 = "";
				sRef = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(e.@KeyChar)));

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Oui.Text, "") != 0)
				{
					sInfo = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Oui.Text[0])));
				}
				else
				{
					sInfo = "";
				}

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Non.Text, "") != 0)
				{
					sInfo1 = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Non.Text[0])));
				}
				else
				{
					sInfo1 = "";
				}

				if (this.Btn7Autre.Visible == boucle)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Autre.Text, "") != 0)
					{
						sInfo2 = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Autre.Text[0])));
					}
					else
					{
						sInfo2 = "";
					}
				}
				else
				{
					sInfo2 = "";
				}

				if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) != 0)
					{
						this.Btn7Oui_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) != 0)
					{
						this.Btn7Non_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) != 0)
					{
						this.Btn7Autre_Click(sender, System.EventArgs.Empty);
					}
				}
			}
		}

		#endregion Fin routines gestion d'evenement butons affichage formulaire

		#region Debut routines gestion d'evenement mouse formulaire

		/// <summary>
		/// The title label sits at (1,1) on the form, so these coordinates are relative to the
		/// label. They stay in place until the mouse is released.
		/// </summary>
		private void LabelTitre_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.VG_FXorig = e.X;
			this.VG_FYorig = e.Y;
		}
		/// <summary>
		/// Releasing the mouse ends the drag by restoring the -1 markers.
		/// </summary>
		private void LabelTitre_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.VG_FXorig = -1;
			this.VG_FYorig = -1;
		}

		/// <summary>
		/// Moves the form only when TPPDA() returns false. The new position is the old one plus the
		/// pointer's offset from the grab point, which keeps the grabbed pixel under the pointer.
		/// For example, grabbing at (10,5) and moving the pointer to (14,5) shifts the form 4
		/// pixels right.
		/// </summary>
		private void LabelTitre_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool boucle = true;
			boucle = fgeneral.Units.fgeneral.TPPDA();

			if (boucle != true)
			{
				if ((this.VG_FXorig != -1) && (this.VG_FYorig != -1))
				{
					this.Left = (int)(((this.Left + e.X) - this.VG_FXorig));
					this.Top = (int)(((this.Top + e.Y) - this.VG_FYorig));
				}
			}
		}

		/// <summary>
		/// Starts a drag from the form surface only when TPPDA() returns true and the title is
		/// visible, and only if the press falls inside the title's bounds, edges included, in form
		/// client coordinates. Any other press clears the drag markers.
		/// </summary>
		private void FormBoitesDiverses_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool boucle = true;

			if (fgeneral.Units.fgeneral.TPPDA() == boucle && this.LabelTitre.Visible == boucle)
			{
				int Xorig = 0;
				int Yorig = 0;

				Xorig = e.X;
				Yorig = e.Y;

				if (Yorig >= this.LabelTitre.Top && Yorig <= this.LabelTitre.Top + this.LabelTitre.Height)
				{
					if (Xorig >= this.LabelTitre.Left && Xorig <= this.LabelTitre.Left + this.LabelTitre.Width)
					{
						this.VG_FXorig = Xorig;
						this.VG_FYorig = Yorig;
					}
					else
					{
						this.VG_FXorig = -1;
						this.VG_FYorig = -1;
					}

				}
				else
				{
					this.VG_FXorig = -1;
					this.VG_FYorig = -1;
				}
			}
			else
			{
				this.VG_FXorig = -1;
				this.VG_FYorig = -1;
			}

		}

		private void FormBoitesDiverses_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.VG_FXorig = -1;
			this.VG_FYorig = -1;
		}

		/// <summary>
		/// Ignores moves of 4 pixels or less on both axes, which filters out jitter. For example, a
		/// grab at (10,10) with the pointer at (13,12) gives TX 3 and TY 2, so nothing moves. At
		/// (16,10), TX is 6 and the form shifts 6 pixels right. This handler does not check
		/// TPPDA().
		/// </summary>
		private void FormBoitesDiverses_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if ((this.VG_FXorig != -1) && (this.VG_FYorig != -1))
			{
				int TX = 0;
				int TY = 0;

				int LeftInit = this.Left;
				int TopInit = this.Top;
				int LeftNew = this.Left + e.X - VG_FXorig;
				int TopNew = this.Top + e.Y - VG_FYorig;

				TX = LeftNew - LeftInit;
				TY = TopNew - TopInit;

				if (TX < 0)
				{
					TX = TX * -1;
				}

				if (TY < 0)
				{
					TY = TY * -1;
				}

				if (TX > 4 || TY > 4)
				{
					this.Top = TopNew;
					this.Left = LeftNew;
				}

			}
		}

		#endregion Fin routines gestion d'evenement mouse formulaire

		#region Debut routines gestion d'evenement mouse picturebox

		private void PictureBoxFerme_Click(object sender, System.EventArgs e)
		{
			this.DIALOGFERME(((char)(0 + 27)));
		}
		#endregion Fin routines gestion d'evenement mouse picturebox

		#region Debut routines gestion d'evenement butons affichage formulaire

		/// <summary>
		/// 'A' (code 65) maps to DialogResult.Abort.
		/// </summary>
		private void Btn7Autre_Click(System.Object sender, System.EventArgs e)
		{
			this.DIALOGFERME('A');
		}

		private void Btn7Autre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((UInt16)e.@KeyValue);
		}

		/// <summary>
		/// Enter closes with Abort only when VG_GEnterValide is true, and Escape cancels. Letter
		/// shortcuts follow the same unique-first-letter rule as on the other question buttons.
		/// Autre's caption is read without a visibility check, since this handler runs only on the
		/// Autre button itself.
		/// </summary>
		private void Btn7Autre_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool boucle = true;
			e.Handled = true;

			char car2 = e.@KeyChar;

			if (car2 == '\r')
			{
				if (FboitesAutres.Units.FboitesAutres.VG_GEnterValide == boucle)
				{
					this.Btn7Autre_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (car2 == '\u001B')
			{
				this.Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string sRef = "";
				string sInfo = "";
				string sInfo1 = "";
				string sInfo2 = "";
				sRef = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(e.@KeyChar)));

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Oui.Text, "") != 0)
				{
					sInfo = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Oui.Text[0])));
				}
				else
				{
					sInfo = "";
				}

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Non.Text, "") != 0)
				{
					sInfo1 = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Non.Text[0])));
				}
				else
				{
					sInfo1 = "";
				}

				if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Autre.Text, "") != 0)
				{
					sInfo2 = Borland.Delphi.Units.System.IntToStr((fgeneral.Units.fgeneral.UPCASECHAR(Btn7Autre.Text[0])));
				}
				else
				{
					sInfo2 = "";
				}

				if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) != 0)
					{
						this.Btn7Oui_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) != 0)
					{
						this.Btn7Non_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo2) == 0)
				{
					if (Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo) != 0 && Borland.Delphi.Units.System.AnsiStrComp(sRef, sInfo1) != 0)
					{
						this.Btn7Autre_Click(sender, System.EventArgs.Empty);
					}
				}
			}
		}
		#endregion Fin routines gestion d'evenement butons affichage formulaire

		#region Debut routines gestion  performance et redimensionnement formulaire

		#region Dispose suite gestion de performance et redimensionnement formulaire 

		/// <summary>
		/// Disposes the component container, and with it the timer, only on an explicit dispose,
		/// then lets the base form release its controls.
		/// </summary>
		protected override void Dispose(bool Disposing)
		{
			if (Disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(Disposing);
		}
		#endregion  Dispose suite gestion de performance et redimensionnement formulaire 

		#endregion Fin routines gestion de performance et redimensionnement formulaire 

		#region Debut routines routines de fin de formulaire 

		/// <summary>
		/// Maps 13 to OK, 27 to Cancel, 78 ('N') to No and 65 ('A') to Abort; any other character
		/// changes nothing. Each mapped case calls SIP(false) before setting the result. When the
		/// form was opened with ShowDialog, assigning DialogResult closes it and returns that
		/// value.
		/// </summary>
		internal void DIALOGFERME(char car)
		{
			switch (car)
			{

				case char _ when car == 13:
					fgeneral.Units.fgeneral.SIP(false);
					this.DialogResult = System.Windows.Forms.DialogResult.OK;
					break;

				case char _ when car == 27:
					fgeneral.Units.fgeneral.SIP(false);
					this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
					break;

				case char _ when car == 78:
					fgeneral.Units.fgeneral.SIP(false);
					this.DialogResult = System.Windows.Forms.DialogResult.No;
					break;

				case char _ when car == 65:
					fgeneral.Units.fgeneral.SIP(false);
					this.DialogResult = System.Windows.Forms.DialogResult.Abort;
					break;
			}



		}
		#endregion Fin routines de fin de formulaire 

		#region Debut routines affichage formulaire

		/// <summary>
		/// Configures the form for one display; it must run before showing so that the
		/// first-activation flag is set. The extra bits work as follows: 16 left-aligns the label
		/// for types 1, 3, 11 and 14; 2 makes the type 5 label bold or focuses Annuler for types 11
		/// and 14; 1 focuses Non. A bip of 0 calls BEEPSYSTEME(2), 2 calls BEEPSYSTEME(5), and
		/// other values make no sound. intA sets the type 5 auto-close delay.
		/// </summary>
		internal void AFFICHEFORM(System.Windows.Forms.Form XformAppelante, byte PanneauType, int PanneauPosTop, string infotitre, string infolabel, string texteAsaisir, string textebtnAnnuler, string textebtnOk, string infoA, string infoB, int intA, int intB, double valmin, double valmax, UInt32 extra, byte bip)
		{
			bool retour;
			bool boucle = true;

			this.VG_Finitform = true;
			this.VG_FOptionDiv = 0;
			this.VG_FPanneauChoix = PanneauType;

			// Hides everything so that only the panel selected below becomes visible. The title is
			// shown again later for the types that use it.
			this.Panneau1.Visible = false;
			this.Panneau3.Visible = false;
			this.Panneau7.Visible = false;
			this.LabelTitre.Visible = false;
			this.PictureBoxFerme.Visible = false;

			int LargeurMax = 0;
			System.Drawing.Font FontBold = null;

			#region Debut  choix couleurs du formulaire 


			Color CFond = new Color();

			// An unset (Color.Empty) shared color falls back to the designer defaults. The same
			// rule applies to the button, title background and title text colors.
			if (FboitesAutres.Units.FboitesAutres.VG_GFondBackColor == Color.Empty)
			{
				CFond = Color.LightBlue;
			}
			else
			{
				CFond = FboitesAutres.Units.FboitesAutres.VG_GFondBackColor;
			}

			this.Panneau1.BackColor = CFond;
			this.Label1Info.BackColor = CFond;
			this.Panneau3.BackColor = CFond;
			this.Label3info.BackColor = CFond;
			this.Panneau7.BackColor = CFond;
			this.Label7info.BackColor = CFond;

			// les boutons

			System.Drawing.Color CBoutons = new Color();

			if (FboitesAutres.Units.FboitesAutres.VG_GBoutonsBackColor == Color.Empty)
			{
				CBoutons = Color.FromKnownColor(KnownColor.Control);
			}
			else
			{
				CBoutons = FboitesAutres.Units.FboitesAutres.VG_GBoutonsBackColor;
			}

			this.Btn1Annuler.BackColor = CBoutons;
			this.Btn1Ok.BackColor = CBoutons;
			this.Btn7Non.BackColor = CBoutons;
			this.Btn7Oui.BackColor = CBoutons;
			this.Btn7Annuler.BackColor = CBoutons;
			this.Btn7Autre.BackColor = CBoutons;

			// les titres

			System.Drawing.Color CTitreBack = new Color();

			if (FboitesAutres.Units.FboitesAutres.VG_GTitreBackColor == Color.Empty)
			{
				CTitreBack = Color.Blue;
			}
			else
			{
				CTitreBack = FboitesAutres.Units.FboitesAutres.VG_GTitreBackColor;
			}

			this.LabelTitre.BackColor = CTitreBack;

			// les titres

			System.Drawing.Color CTitreFore = new Color();

			if (FboitesAutres.Units.FboitesAutres.VG_GTitreColor == Color.Empty)
			{
				CTitreFore = Color.White;
			}
			else
			{
				CTitreFore = FboitesAutres.Units.FboitesAutres.VG_GTitreColor;
			}

			this.LabelTitre.ForeColor = CTitreFore;

			// la taille des boutons variable pour alignement

			this.Btn1Ok.Top = 8;
			this.Btn1Annuler.Top = 8;
			// Stacks the label 8 pixels below the button row. With the designer button height of
			// 33, it lands at 8+33+8 = 49.
			this.Label1Info.Top = this.Btn1Ok.Top + this.Btn1Ok.Height + 8;

			this.Btn7Oui.Top = 8;
			this.Btn7Non.Top = 8;
			this.Btn7Annuler.Top = this.Btn7Oui.Top + this.Btn7Oui.Height + 8;
			this.Btn7Autre.Top = this.Btn7Annuler.Top;
			// The question panel has two button rows. With 33-pixel buttons, the second row sits
			// at 49 and the label at 49+33+8 = 90.
			this.Label7info.Top = this.Btn7Annuler.Top + this.Btn7Annuler.Height + 8;

			#endregion Fin  choix couleurs du formulaire 

			#region Debut gestion position et largeur souhaitee du formulaire

			// calcul la largeur

			retour = false;

			// The width comes from the caller minus 4, falling back to 236 when there is no caller
			// or the caller is 4 pixels wide or less.
			if (XformAppelante != null)
			{
				LargeurMax = XformAppelante.Width - 4;

				if (LargeurMax <= 0)
				{
					LargeurMax = 236;
				}
			}
			else
			{
				LargeurMax = 236;
			}



			// Normalizes the vertical position passed to CENTRERFORM. Negative values become 0,
			// except -1 for types 1 and 3 with no caller, which stays -1. A value of 0 becomes 30,
			// and positive values are kept. For example, -5 becomes 0.
			if (PanneauPosTop < 0)
			{
				if (PanneauPosTop == -1)
				{
					if (PanneauType == 1 || PanneauType == 3)
					{
						if (XformAppelante != null)
						{
							PanneauPosTop = 0;
						}
					}
					else
					{
						PanneauPosTop = 0;
					}
				}
				else
				{
					PanneauPosTop = 0;
				}
			}
			else
			{
				if (PanneauPosTop == 0)
				{
					PanneauPosTop = 30;
				}
			}

			if (retour == false && XformAppelante != null && XformAppelante.Width == LargeurMax)
			{
				LargeurMax = LargeurMax - 4;
			}

			// dimensionne panneau
			if (this.Panneau1.Width != LargeurMax - 2)
			{
				// Each panel is 2 pixels narrower than LargeurMax, and the form is later sized to
				// panel width + 2, leaving one border pixel on each side. For example, a caller
				// 240 wide gives LargeurMax 236, panels 234 and a form 236 wide.
				this.Panneau1.Width = LargeurMax - 2;
			}

			if (this.Panneau3.Width != LargeurMax - 2)
			{
				this.Panneau3.Width = LargeurMax - 2;
			}

			if (this.Panneau7.Width != LargeurMax - 2)
			{
				this.Panneau7.Width = LargeurMax - 2;
			}

			// place label panneau titre
			this.LabelTitre.Top = 1;
			// The title occupies rows 1 to 20, so panels that use a title are placed at Top 22.
			this.LabelTitre.Left = 1;
			this.LabelTitre.Height = 20;

			// Restores the default captions on every call, because an earlier call may have
			// replaced them with custom text and this form instance may be reused.
			if (Borland.Delphi.Units.System.AnsiStrComp(Btn1Annuler.Text, "Annuler") != 0)
			{
				Btn1Annuler.Text = "Annuler";
			}

			if (Borland.Delphi.Units.System.AnsiStrComp(Btn1Ok.Text, "Ok") != 0)
			{
				Btn1Ok.Text = "Ok";
			}

			if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Annuler.Text, "Annuler") != 0)
			{
				Btn7Annuler.Text = "Annuler";
			}

			if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Oui.Text, "Oui") != 0)
			{
				Btn7Oui.Text = "Oui";
			}

			if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Non.Text, "Non") != 0)
			{
				Btn7Non.Text = "Non";
			}

			if (Borland.Delphi.Units.System.AnsiStrComp(Btn7Autre.Text, "Autre") != 0)
			{
				Btn7Autre.Text = "Autre";
			}

			// Stops any timer left running from a previous information display before a new layout
			// is chosen.
			this.Timer3ferme.Enabled = false;
			this.Timer3ferme.Interval = 1;

			#endregion Fin gestion position et largeur souhaitee du formulaire

			#region Debut gestion bordure et titre du formulaire

			this.FormBorderStyle = FormBorderStyle.None;

			// Type 5 keeps the title hidden, and type 0 leaves it hidden as well, since it was
			// hidden at the start.
			switch (PanneauType)
			{
				case 1:
				case 3:
				case 11:
				case 14:
					this.LabelTitre.Visible = true;
					break;

				case 5:
					this.LabelTitre.Visible = false;
					break;

				case 0:
					break;
			}

			// The leading space keeps the caption off the title's left edge.
			this.LabelTitre.Text = " " + infotitre;
			#endregion Fin gestion bordure et titre du formulaire

			#region Debut gestion de differents panneaux

			switch (PanneauType)
			{
				// Panneau avec deux boutons et label d'information
				case 1:
				case 3:
					this.Panneau1.Top = 22;
					this.Panneau1.Left = 1;
					this.Label1Info.Left = 4;
					this.Label1Info.Width = this.Panneau1.ClientRectangle.Width - 8;

					if (((extra & 16) == 16))
					{
						this.Label1Info.TextAlign = ContentAlignment.TopLeft;
					}
					else
					{
						this.Label1Info.TextAlign = ContentAlignment.TopCenter;
					}
					this.Label1Info.Text = infolabel;

					// An empty caption argument keeps the default caption restored above.
					if (Borland.Delphi.Units.System.AnsiStrComp(textebtnAnnuler, "") != 0)
					{
						Btn1Annuler.Text = textebtnAnnuler;
					}

					if (Borland.Delphi.Units.System.AnsiStrComp(textebtnOk, "") != 0)
					{
						Btn1Ok.Text = textebtnOk;
					}

					if (PanneauType == 3)
					{
						// Type 3 centers Ok and hides Annuler. For example, a 234-pixel panel and
						// a 96-pixel button give Left = round(138 / 2.0) = 69.
						this.Btn1Ok.Left = (int)(System.Math.Round(((this.Panneau1.Width - Btn1Ok.Width) / 2.00)));
						this.Btn1Annuler.Visible = false;
					}
					else
					{
						this.Btn1Annuler.Left = 4;
						// Type 1 puts Annuler at the left and Ok at the right edge. With a
						// 234-pixel panel and a 96-pixel button, Ok's Left is 234 - 96 - 4 = 134.
						this.Btn1Ok.Left = (int)this.Panneau1.Width - this.Btn1Ok.Width - 4;
						this.Btn1Annuler.Visible = true;
					}

					// ajustement au contenu doit etre fait avant le premier width d ajustement pour faire le form aux rapport du panneau temporaire
					fgeneral.Units.fgeneral.LABELHAUTEURAJUSTE(Label1Info, infolabel, true, false);

					// Measured after LABELHAUTEURAJUSTE has resized the label, so the panel ends
					// at the label's bottom. The form height is panel height + 23: 1 for the top
					// border, 20 for the title, 1 for the gap and 1 for the bottom border.
					this.Panneau1.Height = this.Label1Info.Top + this.Label1Info.Height;
					this.Width = this.Panneau1.Width + 2;
					this.Height = this.Panneau1.Height + 20 + 3;
					this.Panneau1.Visible = true;

					fgeneral.Units.fgeneral.FORMTOP(this, true);
					this.Panneau1.Focus();

					if (bip == 0)
					{
						fgeneral.Units.fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.Units.fgeneral.BEEPSYSTEME(5);
					}

					break;

				// panneau information
				case 5:
					// The information panel has no title, so it sits just inside the one-pixel
					// border.
					this.Panneau3.Top = 1;
					this.Panneau3.Left = 1;

					this.Label3info.Text = infolabel;
					this.Label3info.Top = 0;
					this.Label3info.Left = 0;
					this.Label3info.Width = this.Panneau3.ClientRectangle.Width;

					if (((extra & 2) == 2))
					{
						FontBold = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(Label3info.Font, 0, FontStyle.Bold);
					}
					else
					{
						FontBold = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(Label3info.Font, 0, FontStyle.Regular);
					}

					// If CHANGEFONTSTYLE returns null, the label keeps its current font.
					if (FontBold != null)
					{
						Label3info.Font = FontBold;
						Label3info.Invalidate();
					}

					// ajustement au contenu doit etre fait avant le premier width d ajustement pour faire le form aux rapport du panneau temporaire
					fgeneral.Units.fgeneral.LABELHAUTEURAJUSTE(Label3info, infolabel, true, true);

					// With no title strip, the form is only 2 pixels taller than the panel, which
					// accounts for the top and bottom border pixels.
					this.Panneau3.Height = this.Label3info.Height;
					this.Width = this.Panneau3.Width + 2;
					this.Height = this.Panneau3.Height + 2;
					this.Panneau3.Visible = true;

					this.Panneau3.Focus();

					if (bip == 0)
					{
						fgeneral.Units.fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.Units.fgeneral.BEEPSYSTEME(5);
					}

					// With intA of 1 or less, the interval stays at 1 and the timer is not
					// started, so the box stays open until it is closed another way. With intA
					// 2000, it cancels after about two seconds.
					if (intA > 1)
					{
						this.Timer3ferme.Interval = intA;
					}

					if (this.Timer3ferme.Interval > 1)
					{
						this.Timer3ferme.Enabled = true;
					}

					break;

				// panneau question avec boutons et label d'information
				case 11:
				case 14:
					// Bit 1 is tested first, so when both bits are set, Non gets the focus rather
					// than Annuler.
					this.VG_FOptionDiv = 0;

					if (((extra & 1) == 1))
					{
						this.VG_FOptionDiv = 1;
					}

					if (((extra & 2) == 2) && this.VG_FOptionDiv == 0)
					{
						this.VG_FOptionDiv = 2;
					}

					this.Panneau7.Top = 22;
					this.Panneau7.Left = 1;
					this.Label7info.Left = 4;
					this.Label7info.Width = this.Panneau7.ClientRectangle.Width - 8;

					if (((extra & 16) == 16))
					{
						this.Label7info.TextAlign = ContentAlignment.TopLeft;
					}
					else
					{
						this.Label7info.TextAlign = ContentAlignment.TopCenter;
					}
					this.Label7info.Text = infolabel;

					if (Borland.Delphi.Units.System.AnsiStrComp(textebtnAnnuler, "") != 0)
					{
						Btn7Annuler.Text = textebtnAnnuler;
					}

					if (Borland.Delphi.Units.System.AnsiStrComp(textebtnOk, "") != 0)
					{
						// On the question panel, textebtnOk captions Oui, infoA captions Non and
						// infoB captions Autre.
						Btn7Oui.Text = textebtnOk;
					}

					if (Borland.Delphi.Units.System.AnsiStrComp(infoA, "") != 0)
					{
						Btn7Non.Text = infoA;
					}

					if (Borland.Delphi.Units.System.AnsiStrComp(infoB, "") != 0)
					{
						Btn7Autre.Text = infoB;
					}

					this.Btn7Non.Left = 4;
					this.Btn7Oui.Left = (int)this.Panneau7.Width - this.Btn7Oui.Width - 4;

					// Type 14 puts Annuler under Non and Autre under Oui in the second row. Type
					// 11 hides Autre and centers Annuler, which with a 234-pixel panel gives Left
					// 69.
					if (PanneauType == 14)
					{
						this.Btn7Annuler.Left = this.Btn7Non.Left;
						this.Btn7Autre.Left = this.Btn7Oui.Left;
						this.Btn7Autre.Visible = true;
					}
					else
					{
						this.Btn7Autre.Visible = false;
						this.Btn7Annuler.Left = (int)(System.Math.Round(((this.Panneau7.Width - Btn7Annuler.Width) / 2.00)));
					}

					// ajustement au contenu doit etre fait avant le premier width d ajustement pour faire le form aux rapport du panneau temporaire					
					fgeneral.Units.fgeneral.LABELHAUTEURAJUSTE(Label7info, infolabel, true, false);

					// The height is computed the same way as for the confirmation panel: label
					// bottom for the panel, plus 23 for the title and borders.
					this.Panneau7.Height = this.Label7info.Top + this.Label7info.Height;
					this.Width = this.Panneau7.Width + 2;
					this.Height = this.Panneau7.Height + 20 + 3;
					this.Panneau7.Visible = true;

					fgeneral.Units.fgeneral.FORMTOP(this, true);
					this.Panneau7.Focus();

					if (bip == 0)
					{
						fgeneral.Units.fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.Units.fgeneral.BEEPSYSTEME(5);
					}

					break;

				// Passe panneau
				case 0:
					break;
			}

			#endregion Fin gestion de differents panneaux

			#region Debut  largeur de positionnement selon panneau 

			// The title spans the form width minus the two border pixels. The form is then placed
			// by CENTRERFORM using the normalized vertical position.
			this.LabelTitre.Width = this.Width - 2;

			// place le formulaire sur l'appelant
			if (retour == boucle)
			{
				if (XformAppelante != null)
				{
					this.Top = XformAppelante.Top;
					this.Left = XformAppelante.Left;
				}
			}
			else
			{
				// centre le formulaire
				fgeneral.Units.fgeneral.CENTRERFORM(this, XformAppelante, PanneauPosTop, -1);
			}

			#endregion  Fin  largeur de positionnement selon panneau 

			#region Debut libere les objets 

			if (FontBold != null)
			{
				// Drops only the local reference; the font stays assigned to Label3info.
				FontBold = null;
			}

			#endregion Fin libere les objets 

			// avant d afficher le formulair faire ces actions
			this.VG_Fpremactivation = true;

			// The activation flag is set only after configuration is complete, so Activated
			// applies focus to the finished layout.
			this.VG_Finitform = false;

		}
		#endregion Fin routines affichage formulaire

		#region Debut routines initialisation 

		/// <summary>
		/// Xfont, when given, is applied only to the confirmation and information labels. Any
		/// exception raised while assigning it is swallowed, and the labels keep the designer font.
		/// </summary>
		public FormBoitesAutres(Font Xfont)
		{
			this.VG_FisDisposedCF = false;

			InitializeComponent();



			this.AutoScale = false;
			this.KeyPreview = true;

			// attention imprtant pour gestion move deplacement form
			this.VG_FXorig = -1;
			// The -1 markers must be set before the first mouse event; otherwise a move with
			// zero-valued fields would be taken as an active drag from (0,0).
			this.VG_FYorig = -1;

			if (Xfont != null)
			{
				// les normaux
				try
				{
					Label1Info.Font = Xfont;
					Label3info.Font = Xfont;
				}
				catch (Exception fx)
				{
					System.Object E = fx is RuntimeWrappedException ? ((RuntimeWrappedException)fx).WrappedException : fx;
					Borland.Delphi.Units.System.fx = E;
					Borland.Delphi.Units.System.fx = null;
				}
			}

			this.VG_FPanneauChoix = 0;

			this.VG_FOptionDiv = 0;

			this.Text = " ";


			// The same fgeneral helper is applied to each of the six buttons once, at
			// construction, rather than on each AFFICHEFORM call.
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(Btn1Annuler);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(Btn1Ok);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(Btn7Non);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(Btn7Oui);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(Btn7Annuler);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(Btn7Autre);


		}

		#endregion Fin routines initialisation 
	}
}
