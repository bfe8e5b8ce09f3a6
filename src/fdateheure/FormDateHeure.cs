/*
 * Shows a borderless dialog in which the user sets a date, a time or both with six spin boxes, and
 * checks the entries before it closes. The caller sets afficheDate and afficheheure, then calls
 * CREERFORM. CREERFORM applies the shared colours, sizes the panels and loads the current date and
 * time while initform is raised. Keystrokes in the spin boxes are cut down to digits and
 * backspace, Enter moves focus from field to field, and Esc cancels. OK runs DIALOGFERME, which
 * calls TESTDATEOK and/or TESTHEUREOK to build dateret and heureret and report errors in
 * LabelInfos. Xorig and Yorig hold the drag state used to move the window by its title strip.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Borland.Delphi;

namespace fdateheure
{
	/// <summary>
	/// Description résumée de FormDateHeure.
	/// </summary>
	[global::Borland.Delphi.TUnitName( "fdateheure" )]
public class FormDateHeure : System.Windows.Forms.Form 
	{
		private System.ComponentModel.Container Components;

		/// <summary>
		/// Not read or written anywhere in this class.
		/// </summary>
		internal bool isDisposedCF; 
		
		private System.Windows.Forms.Panel PanneauDate;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.Button BtnAnnuler;
		private System.Windows.Forms.NumericUpDown NumericUpDownAnnee;
		private System.Windows.Forms.Panel PanneauHeure;
		private System.Windows.Forms.NumericUpDown NumericUpDownHeure;
		private System.Windows.Forms.NumericUpDown NumericUpDownMinute;
		private System.Windows.Forms.NumericUpDown NumericUpDownSeconde;
		private System.Windows.Forms.Label Label1;
		private System.Windows.Forms.Label Label2;
		private System.Windows.Forms.Label Label3;
		private System.Windows.Forms.Label Label4;
		private System.Windows.Forms.Label Label5;
		private System.Windows.Forms.NumericUpDown NumericUpDownMois;
		private System.Windows.Forms.Label LabelInfos;
		private System.Windows.Forms.NumericUpDown NumericUpDownJour;
		private System.Windows.Forms.Label LabelTitre;
		private System.Windows.Forms.Panel Panneau1;

		/// <summary>
		/// Choose which panels CREERFORM shows and which checks DIALOGFERME runs; if both are
		/// false, CREERFORM sets both to true.
		/// </summary>
		internal bool afficheDate;
		internal bool afficheheure;
		/// <summary>
		/// Set only by user edits made while initform is false. They decide whether the rebuilt
		/// strings are passed to CHGTUTCDATE or CHGTUTCHEURE.
		/// </summary>
		internal bool changedate;
		internal bool changeheure;
		/// <summary>
		/// True for the whole of CREERFORM, so the ValueChanged handlers ignore the values it
		/// loads.
		/// </summary>
		internal bool initform;
		/// <summary>
		/// Set by CREERFORM so that only the first Activated event moves the focus.
		/// </summary>
		internal bool premactivation;
		/// <summary>
		/// Filled as ddMMyyyy and HHmmss by the checks; DIALOGFERME resets both to empty at the
		/// start of every close attempt, so after Cancel both are empty.
		/// </summary>
		internal string dateret;
		internal string heureret;

		/// <summary>
		/// Mouse position where a drag began; -1 in both means no drag is in progress, which the
		/// constructor and every MouseUp restore.
		/// </summary>
		internal int Xorig;
		internal int Yorig;

#region HACK- Section pour designer - WinForms
		/// <summary>
		/// Builds the designer layout. The constructor later overrides the ranges set here, the
		/// year range among them, and recomputes the widths and positions.
		/// </summary>
		private void InitializeComponent()
		{
			this.LabelTitre = new System.Windows.Forms.Label();
			this.Panneau1 = new System.Windows.Forms.Panel();
			this.LabelInfos = new System.Windows.Forms.Label();
			this.PanneauHeure = new System.Windows.Forms.Panel();
			this.NumericUpDownSeconde = new System.Windows.Forms.NumericUpDown();
			this.NumericUpDownMinute = new System.Windows.Forms.NumericUpDown();
			this.NumericUpDownHeure = new System.Windows.Forms.NumericUpDown();
			this.Label3 = new System.Windows.Forms.Label();
			this.Label2 = new System.Windows.Forms.Label();
			this.Label1 = new System.Windows.Forms.Label();
			this.BtnAnnuler = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.PanneauDate = new System.Windows.Forms.Panel();
			this.NumericUpDownAnnee = new System.Windows.Forms.NumericUpDown();
			this.NumericUpDownMois = new System.Windows.Forms.NumericUpDown();
			this.NumericUpDownJour = new System.Windows.Forms.NumericUpDown();
			this.Label5 = new System.Windows.Forms.Label();
			this.Label4 = new System.Windows.Forms.Label();
			this.Panneau1.SuspendLayout();
			this.PanneauHeure.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownSeconde).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownMinute).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownHeure).BeginInit();
			this.PanneauDate.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownAnnee).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownMois).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownJour).BeginInit();
			this.SuspendLayout();
			// 
			// LabelTitre
			// 
			this.LabelTitre.BackColor = System.Drawing.Color.Blue;
			this.LabelTitre.ForeColor = System.Drawing.Color.White;
			this.LabelTitre.Location = new System.Drawing.Point(8, 3);
			this.LabelTitre.Name = "LabelTitre";
			this.LabelTitre.Size = new System.Drawing.Size(192, 20);
			this.LabelTitre.TabIndex = 9;
			this.LabelTitre.Text = "LabelTitre";
			this.LabelTitre.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseUp);
			this.LabelTitre.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseMove);
			this.LabelTitre.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseDown);
			// 
			// Panneau1
			// 
			this.Panneau1.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau1.Controls.Add(this.LabelInfos);
			this.Panneau1.Controls.Add(this.PanneauHeure);
			this.Panneau1.Controls.Add(this.BtnAnnuler);
			this.Panneau1.Controls.Add(this.BtnOk);
			this.Panneau1.Controls.Add(this.PanneauDate);
			this.Panneau1.Location = new System.Drawing.Point(8, 26);
			this.Panneau1.Name = "Panneau1";
			this.Panneau1.Size = new System.Drawing.Size(216, 150);
			this.Panneau1.TabIndex = 10;
			// 
			// LabelInfos
			// 
			this.LabelInfos.Location = new System.Drawing.Point(9, 41);
			this.LabelInfos.Name = "LabelInfos";
			this.LabelInfos.Size = new System.Drawing.Size(192, 16);
			this.LabelInfos.TabIndex = 9;
			this.LabelInfos.Text = "LabelInfos";
			this.LabelInfos.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// PanneauHeure
			// 
			this.PanneauHeure.BackColor = System.Drawing.Color.LightBlue;
			this.PanneauHeure.Controls.Add(this.NumericUpDownSeconde);
			this.PanneauHeure.Controls.Add(this.NumericUpDownMinute);
			this.PanneauHeure.Controls.Add(this.NumericUpDownHeure);
			this.PanneauHeure.Controls.Add(this.Label3);
			this.PanneauHeure.Controls.Add(this.Label2);
			this.PanneauHeure.Controls.Add(this.Label1);
			this.PanneauHeure.Location = new System.Drawing.Point(4, 104);
			this.PanneauHeure.Name = "PanneauHeure";
			this.PanneauHeure.Size = new System.Drawing.Size(209, 40);
			this.PanneauHeure.TabIndex = 7;
			// 
			// NumericUpDownSeconde
			// 
			this.NumericUpDownSeconde.BackColor = System.Drawing.Color.Cornsilk;
			this.NumericUpDownSeconde.Location = new System.Drawing.Point(143, 9);
			this.NumericUpDownSeconde.Maximum = new System.Decimal(new int[] {
																				 59,
																				 0,
																				 0,
																				 0});
			this.NumericUpDownSeconde.Name = "NumericUpDownSeconde";
			this.NumericUpDownSeconde.Size = new System.Drawing.Size(50, 22);
			this.NumericUpDownSeconde.TabIndex = 8;
			this.NumericUpDownSeconde.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownSeconde_KeyPress);
			this.NumericUpDownSeconde.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownSeconde_KeyDown);
			this.NumericUpDownSeconde.ValueChanged += new System.EventHandler(this.NumericUpDownSeconde_ValueChanged);
			// 
			// NumericUpDownMinute
			// 
			this.NumericUpDownMinute.BackColor = System.Drawing.Color.Cornsilk;
			this.NumericUpDownMinute.Location = new System.Drawing.Point(73, 9);
			this.NumericUpDownMinute.Maximum = new System.Decimal(new int[] {
																				59,
																				0,
																				0,
																				0});
			this.NumericUpDownMinute.Name = "NumericUpDownMinute";
			this.NumericUpDownMinute.Size = new System.Drawing.Size(50, 22);
			this.NumericUpDownMinute.TabIndex = 7;
			this.NumericUpDownMinute.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownMinute_KeyPress);
			this.NumericUpDownMinute.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownMinute_KeyDown);
			this.NumericUpDownMinute.ValueChanged += new System.EventHandler(this.NumericUpDownMinute_ValueChanged);
			// 
			// NumericUpDownHeure
			// 
			this.NumericUpDownHeure.BackColor = System.Drawing.Color.Cornsilk;
			this.NumericUpDownHeure.Location = new System.Drawing.Point(8, 9);
			this.NumericUpDownHeure.Maximum = new System.Decimal(new int[] {
																			   23,
																			   0,
																			   0,
																			   0});
			this.NumericUpDownHeure.Name = "NumericUpDownHeure";
			this.NumericUpDownHeure.Size = new System.Drawing.Size(50, 22);
			this.NumericUpDownHeure.TabIndex = 6;
			this.NumericUpDownHeure.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownHeure_KeyPress);
			this.NumericUpDownHeure.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownHeure_KeyDown);
			this.NumericUpDownHeure.ValueChanged += new System.EventHandler(this.NumericUpDownHeure_ValueChanged);
			// 
			// Label3
			// 
			this.Label3.Location = new System.Drawing.Point(194, 11);
			this.Label3.Name = "Label3";
			this.Label3.Size = new System.Drawing.Size(16, 16);
			this.Label3.TabIndex = 5;
			this.Label3.Text = "s";
			// 
			// Label2
			// 
			this.Label2.Location = new System.Drawing.Point(125, 11);
			this.Label2.Name = "Label2";
			this.Label2.Size = new System.Drawing.Size(12, 16);
			this.Label2.TabIndex = 4;
			this.Label2.Text = "m";
			// 
			// Label1
			// 
			this.Label1.Location = new System.Drawing.Point(59, 11);
			this.Label1.Name = "Label1";
			this.Label1.Size = new System.Drawing.Size(8, 16);
			this.Label1.TabIndex = 3;
			this.Label1.Text = "h";
			// 
			// BtnAnnuler
			// 
			this.BtnAnnuler.BackColor = System.Drawing.SystemColors.Control;
			this.BtnAnnuler.Location = new System.Drawing.Point(14, 6);
			this.BtnAnnuler.Name = "BtnAnnuler";
			this.BtnAnnuler.Size = new System.Drawing.Size(88, 33);
			this.BtnAnnuler.TabIndex = 8;
			this.BtnAnnuler.Text = "Annuler";
			this.BtnAnnuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnAnnuler_KeyPress);
			this.BtnAnnuler.Click += new System.EventHandler(this.BtnAnnuler_Click);
			this.BtnAnnuler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnAnnuler_KeyDown);
			// 
			// BtnOk
			// 
			this.BtnOk.BackColor = System.Drawing.SystemColors.Control;
			this.BtnOk.Location = new System.Drawing.Point(108, 7);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(92, 33);
			this.BtnOk.TabIndex = 5;
			this.BtnOk.Text = "Ok";
			this.BtnOk.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnOk_KeyPress);
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			this.BtnOk.KeyDown += new System.Windows.Forms.KeyEventHandler(this.BtnOk_KeyDown);
			// 
			// PanneauDate
			// 
			this.PanneauDate.BackColor = System.Drawing.Color.LightBlue;
			this.PanneauDate.Controls.Add(this.NumericUpDownAnnee);
			this.PanneauDate.Controls.Add(this.NumericUpDownMois);
			this.PanneauDate.Controls.Add(this.NumericUpDownJour);
			this.PanneauDate.Controls.Add(this.Label5);
			this.PanneauDate.Controls.Add(this.Label4);
			this.PanneauDate.Location = new System.Drawing.Point(2, 63);
			this.PanneauDate.Name = "PanneauDate";
			this.PanneauDate.Size = new System.Drawing.Size(209, 40);
			this.PanneauDate.TabIndex = 6;
			// 
			// NumericUpDownAnnee
			// 
			this.NumericUpDownAnnee.BackColor = System.Drawing.Color.Cornsilk;
			this.NumericUpDownAnnee.Location = new System.Drawing.Point(142, 9);
			this.NumericUpDownAnnee.Maximum = new System.Decimal(new int[] {
																			   3000,
																			   0,
																			   0,
																			   0});
			this.NumericUpDownAnnee.Minimum = new System.Decimal(new int[] {
																			   2000,
																			   0,
																			   0,
																			   0});
			this.NumericUpDownAnnee.Name = "NumericUpDownAnnee";
			this.NumericUpDownAnnee.Size = new System.Drawing.Size(60, 22);
			this.NumericUpDownAnnee.TabIndex = 8;
			this.NumericUpDownAnnee.Value = new System.Decimal(new int[] {
																			 2000,
																			 0,
																			 0,
																			 0});
			this.NumericUpDownAnnee.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownAnnee_KeyPress);
			this.NumericUpDownAnnee.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownAnnee_KeyDown);
			this.NumericUpDownAnnee.ValueChanged += new System.EventHandler(this.NumericUpDownAnnee_ValueChanged);
			// 
			// NumericUpDownMois
			// 
			this.NumericUpDownMois.BackColor = System.Drawing.Color.Cornsilk;
			this.NumericUpDownMois.Location = new System.Drawing.Point(74, 9);
			this.NumericUpDownMois.Maximum = new System.Decimal(new int[] {
																			  12,
																			  0,
																			  0,
																			  0});
			this.NumericUpDownMois.Minimum = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.NumericUpDownMois.Name = "NumericUpDownMois";
			this.NumericUpDownMois.Size = new System.Drawing.Size(50, 22);
			this.NumericUpDownMois.TabIndex = 7;
			this.NumericUpDownMois.Value = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.NumericUpDownMois.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownMois_KeyPress);
			this.NumericUpDownMois.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownMois_KeyDown);
			this.NumericUpDownMois.ValueChanged += new System.EventHandler(this.NumericUpDownMois_ValueChanged);
			// 
			// NumericUpDownJour
			// 
			this.NumericUpDownJour.BackColor = System.Drawing.Color.Cornsilk;
			this.NumericUpDownJour.Location = new System.Drawing.Point(8, 9);
			this.NumericUpDownJour.Maximum = new System.Decimal(new int[] {
																			  31,
																			  0,
																			  0,
																			  0});
			this.NumericUpDownJour.Minimum = new System.Decimal(new int[] {
																			  1,
																			  0,
																			  0,
																			  0});
			this.NumericUpDownJour.Name = "NumericUpDownJour";
			this.NumericUpDownJour.Size = new System.Drawing.Size(50, 22);
			this.NumericUpDownJour.TabIndex = 6;
			this.NumericUpDownJour.Value = new System.Decimal(new int[] {
																			1,
																			0,
																			0,
																			0});
			this.NumericUpDownJour.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumericUpDownJour_KeyPress);
			this.NumericUpDownJour.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDownJour_KeyDown);
			this.NumericUpDownJour.ValueChanged += new System.EventHandler(this.NumericUpDownJour_ValueChanged);
			// 
			// Label5
			// 
			this.Label5.Location = new System.Drawing.Point(128, 12);
			this.Label5.Name = "Label5";
			this.Label5.Size = new System.Drawing.Size(8, 16);
			this.Label5.TabIndex = 5;
			this.Label5.Text = "/";
			// 
			// Label4
			// 
			this.Label4.Location = new System.Drawing.Point(60, 12);
			this.Label4.Name = "Label4";
			this.Label4.Size = new System.Drawing.Size(8, 16);
			this.Label4.TabIndex = 4;
			this.Label4.Text = "/";
			// 
			// FormDateHeure
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(232, 176);
			this.ControlBox = false;
			this.Controls.Add(this.Panneau1);
			this.Controls.Add(this.LabelTitre);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormDateHeure";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Date et heure";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormDateHeure_MouseDown);
			this.Load += new System.EventHandler(this.FormDateHeure_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormDateHeure_MouseUp);
			this.Activated += new System.EventHandler(this.FormDateHeure_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormDateHeure_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormDateHeure_MouseMove);
			this.Panneau1.ResumeLayout(false);
			this.PanneauHeure.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownSeconde).EndInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownMinute).EndInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownHeure).EndInit();
			this.PanneauDate.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownAnnee).EndInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownMois).EndInit();
			((System.ComponentModel.ISupportInitialize)this.NumericUpDownJour).EndInit();
			this.ResumeLayout(false);
		}
#endregion

		private void BtnOk_Click(object sender, System.EventArgs e)
		{
			// Same path as Enter: validate first, close only on success.
			DIALOGFERME( '\r' );
		}

		private void FormDateHeure_Load(object sender, System.EventArgs e)
		{
			// Pumps pending messages before setting focus. Activated repeats the same focus choice
			// once premactivation is set.
			Application.DoEvents();
			if(this.afficheDate)
			{
				this.NumericUpDownJour.Focus();
			}
			else if(this.afficheheure)
			{
				this.NumericUpDownHeure.Focus();
			}
		}

		private void NumericUpDownJour_ValueChanged(object sender, System.EventArgs e)
		{
			// Skips the values loaded by CREERFORM so that only user edits count as changes.
			if(!this.initform)
			{
				this.LabelInfos.Text = "";
				this.changedate = true;
				// Clamps the day at once when the month or year shrinks the month, e.g. 31 becomes
				// 30.
				this.VERIFDATEOK();
			}
		}

		private void NumericUpDownMois_ValueChanged(object sender, System.EventArgs e)
		{
			if(!this.initform)
			{
				LabelInfos.Text = "";
				this.changedate = true;
				VERIFDATEOK();
			}

		}

		private void NumericUpDownAnnee_ValueChanged(object sender, System.EventArgs e)
		{
			if(!this.initform)
			{
				this.LabelInfos.Text = "";
				this.changedate = true;
				VERIFDATEOK();
			}
		}

		private void BtnAnnuler_Click(object sender, System.EventArgs e)
		{
			DIALOGFERME( '\x1b' );
		}

		private void NumericUpDownHeure_ValueChanged(object sender, System.EventArgs e)
		{
			if(!this.initform)
			{
				LabelInfos.Text = "";
				this.changeheure = true;
			}
		}

		private void NumericUpDownMinute_ValueChanged(object sender, System.EventArgs e)
		{
			if(!this.initform)
			{
				LabelInfos.Text = "";
				this.changeheure = true;
			}
		}

		private void NumericUpDownSeconde_ValueChanged(object sender, System.EventArgs e)
		{
			if(!this.initform)
			{
				LabelInfos.Text = "";
				this.changeheure = true;
			}

		}

		private void BtnOk_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Enter confirms and Esc cancels; both keys are marked handled so the button does not
			// also process them as a click.
			if(e.KeyChar == '\r')
			{
				DIALOGFERME('\r');
			}
			else if(e.KeyChar == 27)
			{
				DIALOGFERME('\x1b');
			}
			if(e.KeyChar == '\r' || e.KeyChar == 27)
			{
				e.Handled = true;
			}

		}


		private void BtnAnnuler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Either key cancels from this button, including Enter.
			if(e.KeyChar == '\r' || e.KeyChar == 27)
			{
				e.Handled = true;
				DIALOGFERME('\x1b');
			}
		}

		private void NumericUpDownJour_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// TESTCHAR marks anything other than a digit or backspace as handled, so it never
			// reaches the box. Enter and Esc are swallowed too, but the checks below still act on
			// them.
			e.Handled = TESTCHAR(e.KeyChar);
			if(e.KeyChar == 27)
			{
				DIALOGFERME('\x1b');
			}
			// Enter on a non-empty field moves to the month. An empty field keeps the focus so the
			// user has to type a value first.
			if(e.KeyChar == '\r' && !string.IsNullOrEmpty( this.NumericUpDownJour.Text ))
			{
				NumericUpDownMois.Focus();
			}
		}

		private void NumericUpDownMois_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = TESTCHAR(e.KeyChar);
			if(e.KeyChar == 27)
			{
				DIALOGFERME('\x1b');
			}
			if(e.KeyChar == '\r' && !string.IsNullOrEmpty( this.NumericUpDownMois.Text ))
			{
				NumericUpDownAnnee.Focus();
			}

		
		}

		private void NumericUpDownAnnee_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = TESTCHAR(e.KeyChar);
			if(e.KeyChar == 27)
			{
				DIALOGFERME('\x1b');
			}
			// Both blocks run on the same Enter. Focus goes to the hour only when afficheheure is
			// set; otherwise it wraps back to the day.
			if(e.KeyChar == '\r' && !string.IsNullOrEmpty( this.NumericUpDownAnnee.Text ))
			{
				NumericUpDownHeure.Focus();
			}
			if(!string.IsNullOrEmpty( this.NumericUpDownAnnee.Text ) && e.KeyChar == '\r')
			{
				if(this.afficheheure)
				{
					this.NumericUpDownHeure.Focus();
				}
				else
				{
					this.NumericUpDownJour.Focus();
				}
			}

		
		}

		private void NumericUpDownHeure_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = TESTCHAR(e.KeyChar);
			if(e.KeyChar == 27)
			{
				DIALOGFERME('\x1b');
			}
			if(e.KeyChar == '\r' && !string.IsNullOrEmpty( this.NumericUpDownHeure.Text ))
			{
				NumericUpDownMinute.Focus();
			}
		}

		private void NumericUpDownMinute_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = TESTCHAR(e.KeyChar);
			if(e.KeyChar == 27)
			{
				DIALOGFERME('\x1b');
			}
			if(e.KeyChar == '\r' && !string.IsNullOrEmpty( this.NumericUpDownMinute.Text ))
			{
				NumericUpDownSeconde.Focus();
			}

		}

		private void NumericUpDownSeconde_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			e.Handled = TESTCHAR(e.KeyChar);
			if(e.KeyChar == 27)
			{
				DIALOGFERME('\x1b');
			}
			// The last time field wraps to the day when the date is shown, or else back to the
			// hour. Enter in a field never closes the dialog.
			if(!string.IsNullOrEmpty( this.NumericUpDownSeconde.Text ) && e.KeyChar == '\r')
			{
				if(this.afficheDate)
				{
					this.NumericUpDownJour.Focus();
				}
				else
				{
					this.NumericUpDownHeure.Focus();
				}
			}

		}

		private void FormDateHeure_Activated(object sender, System.EventArgs e)
		{
			// Runs once per CREERFORM call: the date panel gets focus if shown, otherwise the
			// hour.
			if(this.premactivation)
			{
				this.premactivation = false;
				if(this.afficheDate)
				{
					this.NumericUpDownJour.Focus();
				}
				else
				{
					NumericUpDownHeure.Focus();
				}
			}

		}

		private void FormDateHeure_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			// Draws a one-pixel outer border and a frame around the title strip. With a title
			// height of 20 this frame is 21 pixels tall.
			g.DrawRectangle( new Pen ( Color.Black ), 0, 0, this.Width - 1 , this.Height - 1 );
			g.DrawRectangle( new Pen ( Color.Black ), 0, 0, this.Width - 1 , this.LabelTitre.Height + 1 );		
		}

		private void NumericUpDownJour_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The first field's arguments use false, while the two buttons pass true.
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, false );
		}

		private void NumericUpDownMois_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, false );
		}

		private void NumericUpDownAnnee_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, false );
		}

		private void NumericUpDownHeure_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, false );
		}

		private void NumericUpDownMinute_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, false );
		}

		private void NumericUpDownSeconde_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, false );
		}

		private void BtnAnnuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, true  );
		}

		private void BtnOk_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fdateheure.Units.fdateheure.TOUCHEX( (ushort)e.KeyValue, true  );
		}

		private void LabelTitre_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Xorig = -1;
			this.Yorig = -1;		
		}

		private void LabelTitre_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Drag from the title label only when TPPDA returns false. In the other case
			// FormDateHeure_MouseDown starts the drag instead. e.X and e.Y are relative to the
			// label, so the delta from the pressed point moves the window.
			if(!fgeneral.Units.fgeneral.TPPDA() && this.Xorig != -1 && this.Yorig != -1)
			{
				this.Left = this.Left + e.X - this.Xorig;
				this.Top = this.Top + e.Y - this.Yorig;
			}
		}

		private void LabelTitre_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			this.Xorig = e.X;
			this.Yorig = e.Y;		
		}

		private void FormDateHeure_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Xorig = -1;
			Yorig = -1;		
		}

		private void FormDateHeure_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			int Xecart;
			int Yecart;
			int OldLeft;
			int OldTop;
			int NewLeft;
			int NewTop;
			// Moves the window only when the shift on either axis exceeds 4 pixels. For example,
			// pressing at (50,10) and moving to (52,13) gives deltas 2 and 3 and the window stays
			// put, while (56,10) gives 6 and moves it 6 pixels right.
			if(this.Xorig != -1 && this.Yorig != -1)
			{
				OldLeft = this.Left;
				OldTop = this.Top;
				NewLeft = OldLeft + e.X - this.Xorig;
				NewTop = OldTop + e.Y - this.Yorig;
				Xecart = NewLeft - OldLeft;
				Yecart = NewTop - OldTop;
				if(Xecart < 0)
				{
					Xecart = Xecart * -1;
				}
				if(Yecart < 0)
				{
					Yecart = Yecart * -1;
				}
				if(Xecart > 4 || Yecart > 4)
				{
					this.Top = NewTop;
					this.Left = NewLeft;
				}
			}		
		}

		private void FormDateHeure_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Starts a drag only when TPPDA is true, the title is visible and the press falls
			// within the title's bounds in form coordinates, edges included. Any other press
			// clears the drag state.
			if(fgeneral.Units.fgeneral.TPPDA() && this.LabelTitre.Visible)
			{
				int d = e.X;
				int b = e.Y;
				int i = this.LabelTitre.Top;
				int m = this.LabelTitre.Top + this.LabelTitre.Height;
				if(b >= i && b <= m)
				{
					int n = this.LabelTitre.Left;
					int s = this.LabelTitre.Left + this.LabelTitre.Width;
					if(d >= n && d <= s)
					{
						Xorig = d;
						Yorig = b;
					}
					else
					{
						Xorig = -1;
						Yorig = -1;
					}
				}
				else
				{
					Xorig = -1;
					Yorig = -1;
				}
			}
			else
			{
				Xorig = -1;
				Yorig = -1;
			}
		}

		protected override void Dispose( bool Disposing )
		{
			// The container is released only on explicit disposal. base.Dispose then frees the
			// form's controls and window.
			if( Disposing )
			{
				if(Components != null)
				{
					Components.Dispose();
				}
			}
			base.Dispose( Disposing );
		}

		/// <summary>
		/// Must be called after setting afficheDate and afficheheure. Every colour from the shared
		/// fdateheure globals falls back to the designer default when it is Color.Empty.
		/// </summary>
		internal void CREERFORM(Form XformAppelante, int panneautop, string textetitre, string textebtnannuler, string textebtnok)
		{
			this.initform = true;
			Color couleurfond;
			if(fdateheure.Units.fdateheure.VG_GFondBackColor != Color.Empty)
			{
				couleurfond = fdateheure.Units.fdateheure.VG_GFondBackColor;
			}
			else
			{
				couleurfond = Color.LightBlue;
			}
			this.Panneau1.BackColor = couleurfond;
			this.PanneauDate.BackColor = couleurfond;
			this.PanneauHeure.BackColor = couleurfond;
			this.LabelInfos.BackColor = couleurfond;
			Color couleurboutons;
			if(fdateheure.Units.fdateheure.VG_GBoutonsBackColor != Color.Empty)
			{
				couleurboutons = fdateheure.Units.fdateheure.VG_GBoutonsBackColor;
			}
			else
			{
				couleurboutons = SystemColors.Control;
			}
			this.BtnAnnuler.BackColor = couleurboutons;
			this.BtnOk.BackColor = couleurboutons;
			Color couleursaisie;
			if(fdateheure.Units.fdateheure.VG_GInputBackColor != Color.Empty)
			{
				couleursaisie = fdateheure.Units.fdateheure.VG_GInputBackColor;
			}
			else
			{
				couleursaisie = Color.Cornsilk;
			}
			this.NumericUpDownJour.BackColor = couleursaisie;
			this.NumericUpDownMois.BackColor = couleursaisie;
			this.NumericUpDownAnnee.BackColor = couleursaisie;
			this.NumericUpDownHeure.BackColor = couleursaisie;
			this.NumericUpDownMinute.BackColor = couleursaisie;
			this.NumericUpDownSeconde.BackColor = couleursaisie;
			if(fdateheure.Units.fdateheure.VG_GTitreBackColor != Color.Empty)
			{
				this.LabelTitre.BackColor = fdateheure.Units.fdateheure.VG_GTitreBackColor;
			}
			else
			{
				this.LabelTitre.BackColor = Color.Blue;
			}
			if(fdateheure.Units.fdateheure.VG_GTitreColor != Color.Empty)
			{
				this.LabelTitre.ForeColor = fdateheure.Units.fdateheure.VG_GTitreColor;
			}
			else
			{
				this.LabelTitre.ForeColor = Color.White;
			}
			// A non-positive vertical offset is replaced by 30 before it is passed to CENTRERFORM.
			if(panneautop <= 0)
			{
				panneautop = 30;
			}
			this.BtnAnnuler.Text = textebtnannuler;
			this.BtnOk.Text = textebtnok;
			this.LabelTitre.Text = " " + textetitre;
			if(!this.afficheDate && !this.afficheheure)
			{
				this.afficheDate = true;
				this.afficheheure = true;
			}
			// With both panels shown, Panneau1 is 63 + 2*40 = 143 high and the time panel sits at
			// 103. With one panel, it is 103 high and the time panel moves up to the date panel's
			// slot. The form height is then 22 + 143 + 1 = 166, or 126.
			if(this.afficheDate && this.afficheheure)
			{
				this.Panneau1.Height = this.PanneauDate.Top + 2*this.PanneauDate.Height;
				this.PanneauHeure.Top = this.PanneauDate.Top + this.PanneauDate.Height;
				this.PanneauHeure.Visible = true;
				this.PanneauDate.Visible = true;
			}
			else
			{
				this.Panneau1.Height = this.PanneauDate.Top + this.PanneauDate.Height;
				if(this.afficheDate)
				{
					this.PanneauHeure.Visible = false;
					this.PanneauDate.Visible = true;
				}
				else
				{
					this.PanneauHeure.Visible = true;
					this.PanneauHeure.Top = this.PanneauDate.Top;
					this.PanneauDate.Visible = false;
				}
			}
			this.Height = this.Panneau1.Top + this.Panneau1.Height + 1;
			this.LabelInfos.Text = "";
			// Setting Value outside Minimum and Maximum throws ArgumentOutOfRangeException. The
			// year from APPNOW must therefore fall within 1980 to 2099, the range the constructor
			// sets.
			DateTime maintenant = fgeneral.Units.fgeneral.APPNOW();
			this.NumericUpDownJour.Value = (decimal)maintenant.Day;
			this.NumericUpDownMois.Value = (decimal)maintenant.Month;
			this.NumericUpDownAnnee.Value = (decimal)maintenant.Year;
			this.NumericUpDownHeure.Value = (decimal)maintenant.Hour;
			this.NumericUpDownMinute.Value = (decimal)maintenant.Minute;
			this.NumericUpDownSeconde.Value = (decimal)maintenant.Second;
			fgeneral.Units.fgeneral.CENTRERFORM(this, XformAppelante, panneautop, -1);
			// Cleared after the values are loaded, so only later user edits count as changes;
			// initform is lowered only at the very end.
			this.changedate = false;
			this.changeheure = false;
			this.premactivation = true;
			fgeneral.Units.fgeneral.FORMTOP(this, true);
			this.initform = false;
		}

		internal void VERIFDATEOK()
		{
			decimal dermaxjour;
			decimal j;
			decimal m;
			decimal A;
			int minidate;
			minidate = 28;
			j = this.NumericUpDownJour.Value;
			m = this.NumericUpDownMois.Value;
			A = this.NumericUpDownAnnee.Value;
			dermaxjour = fdateheure.Units.fdateheure.RENVMAXJOUR(m, A, this.NumericUpDownAnnee.Minimum, this.NumericUpDownAnnee.Maximum);
			// Negative error codes from RENVMAXJOUR stay below 28 and never clamp. For example,
			// with day 31 and a maximum of 29, the day becomes 29. That assignment raises
			// ValueChanged again, and the second call sees 29 <= 29 and stops.
			if(dermaxjour >= (decimal)minidate && j > dermaxjour)
			{
				this.NumericUpDownJour.Value = dermaxjour;
			}
		}

		internal bool TESTDATEOK()
		{
			bool result;
			byte erreurdate;
			string jour;
			string mois;
			string annee;
			decimal v;
			decimal v2;
			decimal v3;
			decimal dermaxjour;
			int minijour;
			int maxjour;
			int erderanneisbis;
			int erderaneinonbis;
			bool valret = true;
			minijour = 0;
			maxjour = 31;
			erderanneisbis = -1;
			erderaneinonbis = -2;
			valret = true;
			erreurdate = 0;
			// Reads the Text of each box rather than its Value, so that a cleared field counts as
			// an error instead of keeping its last value.
			jour = this.NumericUpDownJour.Text;
			mois = this.NumericUpDownMois.Text;
			annee = this.NumericUpDownAnnee.Text;
			if(string.IsNullOrEmpty( jour ))
			{
				erreurdate = 1;
			}
			else if(string.IsNullOrEmpty( mois ))
			{
				erreurdate = 2;
			}
			else if(string.IsNullOrEmpty( annee ))
			{
				erreurdate = 3;
			}
			if(erreurdate == 0)
			{
				v = fdateheure.Units.fdateheure.TND(jour);
				v2 = fdateheure.Units.fdateheure.TND(mois);
				v3 = fdateheure.Units.fdateheure.TND(annee);
				// The day is first checked against 1 to 31. RENVMAXJOUR's result is then read as a
				// code: -1 flags the month, -2 flags the year, and any other value is the day
				// limit. If it returns 30, for example, day 31 is flagged.
				if(v <= (decimal)minijour || v > (decimal)maxjour)
				{
					erreurdate = 1;
				}
				else
				{
					dermaxjour = fdateheure.Units.fdateheure.RENVMAXJOUR(v2, v3, this.NumericUpDownAnnee.Minimum, this.NumericUpDownAnnee.Maximum);
					if(dermaxjour == (decimal)erderanneisbis)
					{
						erreurdate = 2;
					}
					else if(dermaxjour == (decimal)erderaneinonbis)
					{
						erreurdate = 3;
					}
					else if(v > dermaxjour)
					{
						erreurdate = 1;
					}
				}
			}
			if(erreurdate != 0)
			{
				valret = false;
			}
			if(valret)
			{
				// Left-pads the day and month to two digits and keeps the year as typed. Day 5,
				// month 3 and year 2024 give "05032024".
				while(jour.Length < 2)
				{
					jour = "0" + jour;
				}
				while(mois.Length < 2)
				{
					mois = "0" + mois;
				}
				this.dateret = jour + mois + annee;
				if(this.changedate)
				{
					// Only user-edited dates are passed on. Return 1 and unknown codes only set a
					// message, while 2, 3 and 4 map onto the day, month or year error so the
					// switch below also moves the focus.
					byte val_retour = fgeneral.Units.fgeneral.CHGTUTCDATE(this.dateret, 0, true);
					if(val_retour != 0)
					{
						valret = false;
						switch(val_retour)
						{
						case 1:
							this.LabelInfos.Text = "Err de format Date";
							break;
						case 2:
							erreurdate = 1;
							break;
						
						case 3:
							erreurdate = 2;
							break;
						
						case 4:
							erreurdate = 3;
							break;
						
						default:
							this.LabelInfos.Text = "Err Mise à jour Date";
							break;
						
						}
					}
				}
			}
			// Shows the message and moves focus to the faulty field. When the code is 0 it leaves
			// any message set by the CHGTUTCDATE branch.
			switch(erreurdate)
			{
			case 1:
				this.LabelInfos.Text = "Erreur sur le jour";
				NumericUpDownJour.Focus();
				break;
			
			case 2:
				this.LabelInfos.Text = "Erreur sur le mois";
				NumericUpDownMois.Focus();
				break;
			
			case 3:
				this.LabelInfos.Text = "Erreur sur l'année";
				NumericUpDownAnnee.Focus();
				break;
			
			}
			if(!valret)
			{
				fgeneral.Units.fgeneral.BEEPSYSTEME((byte)2);
			}
			result = valret;
			return result;
		}

		internal bool TESTHEUREOK()
		{
			bool result;
			byte erreurheure;
			string heure;
			string minute;
			string seconde;
			decimal v;
			decimal v2;
			decimal v3;
			int minixx;
			int maxh;
			int maxmmss;
			bool valret = true;
			minixx = 0;
			maxh = 23;
			maxmmss = 59;
			valret = true;
			erreurheure = 0;
			heure = this.NumericUpDownHeure.Text;
			minute = this.NumericUpDownMinute.Text;
			seconde = this.NumericUpDownSeconde.Text;
			if(string.IsNullOrEmpty( heure ))
			{
				erreurheure = 1;
			}
			else if(string.IsNullOrEmpty( minute ))
			{
				erreurheure = 2;
			}
			else if(string.IsNullOrEmpty( seconde ))
			{
				erreurheure = 3;
			}
			if(erreurheure == 0)
			{
				v = fdateheure.Units.fdateheure.TND(heure);
				v2 = fdateheure.Units.fdateheure.TND(minute);
				v3 = fdateheure.Units.fdateheure.TND(seconde);
				// The checks run hour, then minutes, then seconds, and only the first error found
				// is kept.
				if(v < (decimal)minixx || v > (decimal)maxh)
				{
					erreurheure = 1;
				}
				else if(v2 < (decimal)minixx || v2 > (decimal)maxmmss)
				{
					erreurheure = 2;
				}
				else if(v3 < (decimal)minixx || v3 > (decimal)maxmmss)
				{
					erreurheure = 3;
				}
			}
			if(erreurheure != 0)
			{
				valret = false;
			}
			if(valret)
			{
				// Pads each part to two digits; 9, 5 and 7 give "090507".
				while(heure.Length < 2)
				{
					heure = "0" + heure;
				}
				while(minute.Length < 2)
				{
					minute = "0" + minute;
				}
				while(seconde.Length < 2)
				{
					seconde = "0" + seconde;
				}
				this.heureret = heure + minute + seconde;
				if(this.changeheure)
				{
					// Mirrors the date path: codes 2 to 4 point at hour, minutes or seconds, and
					// other codes only set a message.
					byte val_retour = fgeneral.Units.fgeneral.CHGTUTCHEURE(this.heureret, 0, true);
					if(val_retour != 0)
					{
						valret = false;
						switch(val_retour)
						{
						case 1:
							this.LabelInfos.Text = "Err de format heure";
							break;
						case 2:
							erreurheure = 1;
							break;
						
						case 3:
							erreurheure = 2;
							break;
						
						case 4:
							erreurheure = 3;
							break;
						
						default:
							this.LabelInfos.Text = "Err Mise à jour heure";
							break;
						
						}
					}
				}
			}
			switch(erreurheure)
			{
			case 1:
				this.LabelInfos.Text = "Err sur l'heure";
				NumericUpDownHeure.Focus();
				break;
			
			case 2:
				this.LabelInfos.Text = "Err sur les minutes";
				NumericUpDownMinute.Focus();
				break;
			
			case 3:
				this.LabelInfos.Text = "Err sur les secondes";
				NumericUpDownSeconde.Focus();
				break;
			
			}
			if(!valret)
			{
				fgeneral.Units.fgeneral.BEEPSYSTEME((byte)2);
			}
			result = valret;
			return result;
		}

		internal void DIALOGFERME(char car)
		{
			bool testok;
			testok = false;
			this.dateret = "";
			this.heureret = "";
			// Enter checks the date first and checks the time only if the date passes, so only the
			// first failing panel is reported. Setting DialogResult ends a modal ShowDialog loop.
			// On failure the dialog stays open. Any other character does nothing.
			switch(car)
			{
			case '\r':
				testok = false;
				if(this.afficheDate)
				{
					testok = TESTDATEOK();
					if(testok && this.afficheheure)
					{
						testok = TESTHEUREOK();
					}
				}
				else if(this.afficheheure)
				{
					testok = TESTHEUREOK();
				}
				if(testok)
				{
					this.DialogResult = DialogResult.OK;
				}
				else
				{
					fgeneral.Units.fgeneral.BEEPSYSTEME((byte)4);
				}
				break;
			
			case '\x1b':
				this.DialogResult = DialogResult.Cancel;
				break;
			
			}
		}

		internal bool TESTCHAR(char car)
		{
			bool result;
			// Returns false (let through) for backspace (8) and '0' to '9', and true (suppress)
			// for everything else. For example, '7' gives false and '-' gives true.
			if(car == 8 || car >= '0' && car <= '9')
			{
				result = false;
			}
			else
			{
				result = true;
			}
			return result;
		}

		public FormDateHeure() : base()
		{
			int minan;
			int maxan;
			int minjmois;
			int maxj;
			int maxm;
			int minhms;
			int maxhh;
			int maxmmss;
			minan = 1980;
			maxan = 2099;
			minjmois = 1;
			maxj = 31;
			maxm = 12;
			minhms = 0;
			maxhh = 23;
			maxmmss = 59;
			// InitializeComponent must run first, because the lines below override its ranges and
			// positions, such as the year range changing from 2000–3000 to 1980–2099.
			InitializeComponent();
			AutoScale = false;
			Xorig = -1;
			Yorig = -1;
			this.Text = " ";
			this.NumericUpDownAnnee.Minimum = (decimal)( (short)minan );
			this.NumericUpDownAnnee.Maximum = (decimal)( (short)maxan );
			this.NumericUpDownJour.Minimum = (decimal)( (sbyte)minjmois );
			this.NumericUpDownJour.Maximum = (decimal)( (sbyte)maxj );
			this.NumericUpDownMois.Minimum = (decimal)( (sbyte)minjmois );
			this.NumericUpDownMois.Maximum = (decimal)( (sbyte)maxm );
			this.NumericUpDownHeure.Minimum = (decimal)( (sbyte)minhms );
			this.NumericUpDownHeure.Maximum = (decimal)( (sbyte)maxhh );
			this.NumericUpDownMinute.Minimum = (decimal)( (sbyte)minhms );
			this.NumericUpDownMinute.Maximum = (decimal)( (sbyte)maxmmss );
			this.NumericUpDownSeconde.Minimum = (decimal)( (sbyte)minhms );
			this.NumericUpDownSeconde.Maximum = (decimal)( (sbyte)maxmmss );
			this.FormBorderStyle = FormBorderStyle.None;
			this.Panneau1.Left = 1;
			// The panel takes the date panel's width, 209, and the form is 211 wide, leaving one
			// pixel for the painted border on each side. The title therefore ends up 209 wide, and
			// the panel starts at top 22.
			this.Panneau1.Width = this.PanneauDate.Width;
			this.Width = this.Panneau1.Width + 2;
			this.LabelTitre.Top = 1;
			this.LabelTitre.Left = 1;
			this.LabelTitre.Width = this.Width - 2;
			this.LabelTitre.Height = 20;
			this.Panneau1.Top = 1 + this.LabelTitre.Height + 1;
			this.LabelInfos.Left = 0;
			this.PanneauDate.Left = 0;
			this.PanneauHeure.Left = 0;
			this.LabelInfos.Width = this.PanneauDate.Width;
			this.PanneauHeure.Width = this.PanneauDate.Width;
			this.PanneauHeure.Left = this.PanneauDate.Left;
			this.PanneauHeure.Height = this.PanneauDate.Height;
			this.BtnOk.Width = this.BtnAnnuler.Width;
			// Spreads the two equal-width buttons with gaps L, 2L and about L. With the designer
			// widths, the value passed to fz is (209 - 2*88)/4 = 8.25, and BtnOk.Left = 3L + 88.
			this.BtnAnnuler.Left = (int)( Borland.Delphi.Units.System.fz( (double)( this.Panneau1.Width - 2*this.BtnAnnuler.Width ) / 4.0 ) );
			this.BtnOk.Left = 3*this.BtnAnnuler.Left + this.BtnAnnuler.Width;
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(this.BtnAnnuler);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(this.BtnOk);
		}

		static FormDateHeure()
		{
			// Runs the static initializer of the fdateheure unit first, so its shared values such
			// as the colour globals are set before any instance reads them.
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor( typeof(fdateheure.Units.fdateheure).TypeHandle );
		}
	}
}
