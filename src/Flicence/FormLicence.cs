/*
 * Shows a borderless licence dialog in which the user types a two-part licence code and validates
 * it, or asks to load a list of licences. The constructor lays out every control in code.
 * CREERFORM must then be called to apply colours, fill the info labels, prefill the code boxes
 * from the first non-blank line of the .Lic file and centre the form. Every close path, whether
 * from buttons or keys, goes through DIALOGFERME, which turns a character code into the dialog
 * result. Xorig and Yorig hold the drag origin used to move the window by its title strip, and the
 * VG_ flags keep startup text changes and later activations from disturbing the message and focus.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.ComponentModel;
using Borland.Delphi;

   namespace Flicence
{
	[Borland.Delphi.TUnitName("Flicence")]
	public class FormLicence : System.Windows.Forms.Form 
	{
		private System.ComponentModel.Container Components = null;
		private System.Windows.Forms.Label LabelTitre;
		private System.Windows.Forms.Panel Panneau1;
		private System.Windows.Forms.Label LabelInfos;
		private System.Windows.Forms.Button BtnAnnuler;
		private System.Windows.Forms.Button BtnOk;
		/// <summary>
		/// Disabled box holding a constant text shown in front of the two editable parts; the
		/// constructor sets the same text again.
		/// </summary>
		private System.Windows.Forms.TextBox TextBoxA;
		private System.Windows.Forms.TextBox TextBoxB;
		private System.Windows.Forms.TextBox TextBoxC;
		private System.Windows.Forms.Label LabelTiret;
		private System.Windows.Forms.Button BtnCharger;
		private System.Windows.Forms.Label Labelinfoslicence;
		private System.Windows.Forms.PictureBox PictureBoxSip;
	/// <summary>
	/// Mouse position at the press, in the coordinates of the control that got MouseDown; -1 in
	/// both Xorig and Yorig means no drag is in progress.
	/// </summary>
	internal int Xorig;
	internal int Yorig;
	/// <summary>
	/// True while the constructor and CREERFORM fill the controls, so the TextChanged handlers
	/// leave Labelinfoslicence alone during that time.
	/// </summary>
	internal bool VG_Finit;
	/// <summary>
	/// True until the first Activated event has run its focus setup, then false for the rest of the
	/// form's life.
	/// </summary>
	internal bool VG_Fpremactivation;

	/// <summary>
	/// Creates the controls and wires the events; the constructor overwrites many of the sizes and
	/// positions set here, and LIRELICENCELIC replaces the initial texts of TextBoxB and TextBoxC
	/// during CREERFORM.
	/// </summary>
	private void InitializeComponent()
	{
			this.LabelTitre = new System.Windows.Forms.Label();
			this.Panneau1 = new System.Windows.Forms.Panel();
			this.TextBoxA = new System.Windows.Forms.TextBox();
			this.PictureBoxSip = new System.Windows.Forms.PictureBox();
			this.Labelinfoslicence = new System.Windows.Forms.Label();
			this.BtnCharger = new System.Windows.Forms.Button();
			this.LabelTiret = new System.Windows.Forms.Label();
			this.TextBoxC = new System.Windows.Forms.TextBox();
			this.TextBoxB = new System.Windows.Forms.TextBox();
			this.LabelInfos = new System.Windows.Forms.Label();
			this.BtnAnnuler = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.Panneau1.SuspendLayout();
			this.SuspendLayout();
			// 
			// LabelTitre
			// 
			this.LabelTitre.BackColor = Color.Blue;
			this.LabelTitre.ForeColor = Color.White;
			this.LabelTitre.TabIndex = 10;
			this.LabelTitre.Location = new System.Drawing.Point(7, 3);
			this.LabelTitre.Name = "LabelTitre";
			this.LabelTitre.Size = new System.Drawing.Size(192, 20);
			this.LabelTitre.Text = "LabelTitre";
			this.LabelTitre.MouseUp+=LabelTitre_MouseUp;
			this.LabelTitre.MouseMove+=LabelTitre_MouseMove;
			this.LabelTitre.MouseDown+=LabelTitre_MouseDown;
			// 
			// Panneau1
			// 
			this.Panneau1.BackColor = Color.LightBlue;
			this.Panneau1.Controls.Add(this.TextBoxA);
			this.Panneau1.Controls.Add(this.PictureBoxSip);
			this.Panneau1.Controls.Add(this.Labelinfoslicence);
			this.Panneau1.Controls.Add(this.BtnCharger);
			this.Panneau1.Controls.Add(this.LabelTiret);
			this.Panneau1.Controls.Add(this.TextBoxC);
			this.Panneau1.Controls.Add(this.TextBoxB);
			this.Panneau1.Controls.Add(this.LabelInfos);
			this.Panneau1.Controls.Add(this.BtnAnnuler);
			this.Panneau1.Controls.Add(this.BtnOk);
			this.Panneau1.Location = new System.Drawing.Point(3, 29);
			this.Panneau1.Name = "Panneau1";
			this.Panneau1.TabIndex = 11;
			this.Panneau1.Size = new System.Drawing.Size(206, 227);
			// 
			// TextBoxA
			// 
			this.TextBoxA.BackColor = Color.Cornsilk;
			this.TextBoxA.Enabled = false;
			this.TextBoxA.Location = new System.Drawing.Point(64, 83);
			this.TextBoxA.Name = "TextBoxA";
			this.TextBoxA.Size = new System.Drawing.Size(80, 22);
			this.TextBoxA.TabIndex = 17;
			this.TextBoxA.Text = "STKPDA";
			// 
			// PictureBoxSip
			// 
			this.PictureBoxSip.BackColor = Color.Black;
			this.PictureBoxSip.Location = new System.Drawing.Point(185, 116);
			this.PictureBoxSip.Name = "PictureBoxSip";
			this.PictureBoxSip.Size = new System.Drawing.Size(16, 16);
			this.PictureBoxSip.TabIndex = 16;
			this.PictureBoxSip.TabStop = false;
			this.PictureBoxSip.Click+=PictureBoxSip_Click;
			// 
			// Labelinfoslicence
			// 
			this.Labelinfoslicence.Location = new System.Drawing.Point(8, 32);
			this.Labelinfoslicence.Name = "Labelinfoslicence";
			this.Labelinfoslicence.TabIndex = 15;
			this.Labelinfoslicence.Size = new System.Drawing.Size(192, 48);
			this.Labelinfoslicence.Text = "LabelInfosLicence";
			this.Labelinfoslicence.TextAlign=ContentAlignment.TopCenter;
			// 
			// BtnCharger
			// 
			this.BtnCharger.BackColor = SystemColors.Control;
			this.BtnCharger.TabIndex = 14;
			this.BtnCharger.Size = new System.Drawing.Size(192, 33);
			this.BtnCharger.Location = new System.Drawing.Point(8, 184);
			this.BtnCharger.Name = "BtnCharger";
			this.BtnCharger.Text = "Charger une liste de licences";
			this.BtnCharger.KeyPress+=BtnCharger_KeyPress;
			this.BtnCharger.Click+=BtnCharger_Click;
			this.BtnCharger.KeyDown+=BtnCharger_KeyDown;
			// 
			// LabelTiret
			// 
			this.LabelTiret.Font=new Font("Microsoft Sans Serif", 7.8F, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(0)));
			this.LabelTiret.Location = new System.Drawing.Point(92, 112);
			this.LabelTiret.Name = "LabelTiret";
			this.LabelTiret.TabIndex = 13;
			this.LabelTiret.Size = new System.Drawing.Size(16, 16);
			this.LabelTiret.TextAlign=ContentAlignment.TopCenter;
			this.LabelTiret.Text = "-";
			// 
			// TextBoxC
			// 
			this.TextBoxC.BackColor = Color.Cornsilk;
			this.TextBoxC.TabIndex = 12;
			this.TextBoxC.Size = new System.Drawing.Size(72, 22);
			this.TextBoxC.Location = new System.Drawing.Point(111, 112);
			this.TextBoxC.Name = "TextBoxC";
			this.TextBoxC.Text = "987654329";
			this.TextBoxC.KeyDown+=TextBoxC_KeyDown;
			this.TextBoxC.KeyPress+=TextBoxC_KeyPress;
			this.TextBoxC.TextChanged+=TextBoxC_TextChanged;
			// 
			// TextBoxB
			// 
			this.TextBoxB.BackColor = Color.Cornsilk;
			this.TextBoxB.TabIndex = 11;
			this.TextBoxB.Size = new System.Drawing.Size(80, 22);
			this.TextBoxB.Location = new System.Drawing.Point(9, 112);
			this.TextBoxB.Name = "TextBoxB";
			this.TextBoxB.Text = "20103WAW";
			this.TextBoxB.KeyDown+=TextBoxB_KeyDown;
			this.TextBoxB.KeyPress+=TextBoxB_KeyPress;
			this.TextBoxB.TextChanged+=TextBoxB_TextChanged;
			// 
			// LabelInfos
			// 
			this.LabelInfos.Size = new System.Drawing.Size(192, 16);
			this.LabelInfos.Name = "LabelInfos";
			this.LabelInfos.TabIndex = 9;
			this.LabelInfos.Location = new System.Drawing.Point(8, 8);
			this.LabelInfos.Text = "LabelInfos";
			this.LabelInfos.TextAlign=ContentAlignment.TopCenter;
			// 
			// BtnAnnuler
			// 
			this.BtnAnnuler.BackColor = SystemColors.Control;
			this.BtnAnnuler.Location = new System.Drawing.Point(112, 144);
			this.BtnAnnuler.Name = "BtnAnnuler";
			this.BtnAnnuler.TabIndex = 8;
			this.BtnAnnuler.Size = new System.Drawing.Size(88, 33);
			this.BtnAnnuler.Text = "Fermer";
			this.BtnAnnuler.KeyPress+=BtnAnnuler_KeyPress;
			this.BtnAnnuler.Click+=BtnAnnuler_Click;
			this.BtnAnnuler.KeyDown+=BtnAnnuler_KeyDown;
			// 
			// BtnOk
			// 
			this.BtnOk.BackColor = SystemColors.Control;
			this.BtnOk.Location = new System.Drawing.Point(8, 144);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.TabIndex = 5;
			this.BtnOk.Size = new System.Drawing.Size(92, 33);
			this.BtnOk.Text = "Valider";
			this.BtnOk.KeyPress+=BtnOk_KeyPress;
			this.BtnOk.Click+=BtnOk_Click;
			this.BtnOk.KeyDown+=BtnOk_KeyDown;
			// 
			// FormLicence
			// 
			this.AutoScaleBaseSize=new System.Drawing.Size(6, 15);
			this.ClientSize=new System.Drawing.Size(214, 260);
			this.ControlBox=false;
			this.Name = "FormLicence";
			this.StartPosition=FormStartPosition.Manual;
			this.Text = "Licence";
			this.FormBorderStyle=FormBorderStyle.None;
			this.MaximizeBox=false;
			this.MinimizeBox=false;
			this.MouseDown+=FormLicence_MouseDown;
			this.Load+=FormLicence_Load;
			this.MouseUp+=FormLicence_MouseUp;
			this.Activated+=FormLicence_Activated;
			this.Paint+=FormLicence_Paint;
			this.MouseMove+=FormLicence_MouseMove;
			this.Panneau1.ResumeLayout(false);
			this.Controls.Add(this.Panneau1);
			this.Controls.Add(this.LabelTitre);
			this.ResumeLayout(false);
	}

	/// <summary>
	/// Moves the window by the mouse offset from the drag origin, but only when that offset is more
	/// than 4 pixels on one axis, which ignores small jitter; e.g. with Xorig 10, e.X 13 and no
	/// vertical change the offset is 3 and nothing moves, while e.X 16 gives 6 and shifts Left by
	/// 6.
	/// </summary>
	private void FormLicence_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (Xorig!=-1 && Yorig!=-1)
		{
			int BIDX = 0;
			int BIDY = 0;
			int BorigTop = this.Top;
			int BorigLeft = this.Left;
			int BNEWLeft = BorigLeft + e.X - Xorig;
			int BNEWTop = BorigTop + e.Y - Yorig;
			BIDX = BNEWLeft - BorigLeft;
			BIDY = BNEWTop - BorigTop;
			if (BIDX<0) BIDX*=-1;
			if (BIDY<0) BIDY*=-1;
			if (BIDX>4 || BIDY>4)
			{
				this.Top = BNEWTop;
				this.Left = BNEWLeft;
			}
		}
	}
	private void FormLicence_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		Xorig = -1;
		Yorig = -1;
	}
	/// <summary>
	/// Starts a drag only when TPPDA() is true and the press falls inside LabelTitre's bounds,
	/// edges included; any other press clears the origin so that a later MouseMove does nothing.
	/// </summary>
	private void FormLicence_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
	{int BX = 0;
		int BY = 0;
		int BL1 = 0;
		int BL2 = 0;
		int BH1 = 0;
		int BH2 = 0;
		if (fgeneral.Units.fgeneral.TPPDA()==true && LabelTitre.@Visible==true)
		{
			BX = e.X;
			BY = e.Y;
			BH1 = LabelTitre.Top;
			BH2 = LabelTitre.Top+LabelTitre.Height;
			if (BY>=BH1 && BY<=BH2)
			{
				BL1 = LabelTitre.Left;
				BL2 = LabelTitre.Left+LabelTitre.Width;
				if (BX>=BL1 && BX<=BL2)
				{
					Xorig = BX;
					Yorig = BY;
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
	private void LabelTitre_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		Xorig = -1;
		Yorig = -1;
	}
	/// <summary>
	/// This path drags only when TPPDA() is false and moves the window by the full offset with no
	/// threshold; because the label moves with the form, e.X stays relative to the label and the
	/// origin is never updated.
	/// </summary>
	private void LabelTitre_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		if (fgeneral.Units.fgeneral.TPPDA()==false && Xorig!=-1 && Yorig!=-1)
		{
			this.Left+=e.X-Xorig;
			this.Top+=e.Y-Yorig;
		}
	}
	/// <summary>
	/// Records the press point in label coordinates with no bounds check, since the whole label is
	/// the grab area.
	/// </summary>
	private void LabelTitre_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
	{
		Xorig = e.X;
		Yorig = e.Y;
	}
	/// <summary>
	/// Draws a one-pixel black frame around the borderless window and a second rectangle around the
	/// title strip; with the 20-pixel title at Top 1, a height of 21 puts its lower edge at row 21,
	/// just above Panneau1 at Top 22.
	/// </summary>
	private void FormLicence_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
	{
		System.Drawing.Graphics FGRAPH = e.Graphics;
		FGRAPH.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black),0,0,this.Width-1,this.Height-1);
		FGRAPH.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black),0,0,this.Width-1,LabelTitre.Height+1);
	}
	private void BtnAnnuler_Click(System.Object sender, System.EventArgs e)
	{
		{
			//{Procedure de fermeture du form avec un code}
			DIALOGFERME((char)27);
		} 
	}
	/// <summary>
	/// Closes with the OK result only after BOITEINFO returns true; a false return leaves the
	/// dialog open.
	/// </summary>
	private void BtnCharger_Click(System.Object sender, System.EventArgs e)
	{if (FboitesDiverses.Units.FboitesDiverses.BOITEINFO(this,0,"Confirmation","Lancer le chargement d'une Liste de licences ?","Non","Oui",0,0))
		{
			{
				//{Procedure de fermeture du form avec un code}
				DIALOGFERME('\x1');
			} 
		}
	}
	/// <summary>
	/// Hands both editable parts to ECRITLICENCELIC and acts on its code: 0 shows the licence list
	/// message, while 1 or 2 reports whether the first or second part is empty or wrong and sends
	/// the user back to that box with EDITFIN. Any other code does nothing, and the dialog stays
	/// open in every case.
	/// </summary>
	private void BtnOk_Click(System.Object sender, System.EventArgs e)
	{
		//{Teste les parties de licence saisies}
		//{Bidons}
		string BIDON1 = default(string);
		string BIDON2 = default(string);
		byte BL = 0;
		//{---}
		fgeneral.Units.fgeneral.SIP(false);
		BL = Flicence.Units.Flicence.ECRITLICENCELIC(TextBoxB.@Text,TextBoxC.@Text);
		switch(BL)
		{
			case 0://{Les 2 parties de licences sont conformes}
				// Only the second out string is shown; the first is discarded.
				Flicence.Units.Flicence.RECHERCHELICENCE(ref BIDON2,ref BIDON1);
				Labelinfoslicence.@Text = BIDON1;//{Message liste des licences}
				break;
		 
			case 1:{
				if (TextBoxB.@Text=="")
				{
					BIDON1 = "La première partie du code licence est vide";
				}
				else
				{
					BIDON1 = "La première partie du code licence est incorrecte";
				}
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this,0,"Information",BIDON1,"",0,0);//{Erreur de 1ère partie de liscence}
				 
				fgeneral.Units.fgeneral.EDITFIN(TextBoxB);
			} break;
			case 2:{
				if (TextBoxC.@Text=="")
				{
					BIDON1 = "La seconde partie du code licence est vide";
				}
				else
				{
					BIDON1 = "La seconde partie du code licence est incorrecte";
				}
				FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this,0,"Information",BIDON1,"",0,0);//{Erreur de 2ème partie de liscence}
				
				fgeneral.Units.fgeneral.EDITFIN(TextBoxC);
			} break;
		};
	}
	private void PictureBoxSip_Click(System.Object sender, System.EventArgs e)
	{
		//{le bonton pour Sip Pda}
		fgeneral.Units.fgeneral.SIPPOSTOGGLE(Panneau1);
	}
	private void TextBoxB_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		byte BL = 0;
		BL = fgeneral.Units.fgeneral.TESTSAISIECAR(e.KeyChar,TextBoxB,8,8,"0123456789ABCDEFGHJKLMNPQRSTUVWXYZ",0,true);
		if (BL<4)
		{
			e.Handled = true;
		}
		switch(BL)
		{
			case 1:
				fgeneral.Units.fgeneral.BEEPERR();
				break;
			case 2://{On a saisi une entrée}
				{
					BtnOk_Click(this,System.EventArgs.Empty);
				} break;
			case 3:
				{
					//{Procedure de fermeture du form avec un code}
					DIALOGFERME((char)27);
				} break;
		};
	}
	/// <summary>
	/// Editing either part clears the licence list message, which may no longer match the typed
	/// code; VG_Finit skips this while CREERFORM fills the boxes, which would otherwise blank the
	/// text that RECHERCHELICENCE has just set.
	/// </summary>
	private void TextBoxB_TextChanged(System.Object sender, System.EventArgs e)
	{
		//{Une seule fonction de traitement pour tous les textbox}
		fgeneral.Units.fgeneral.TESTSAISIECARMAJUS(TextBoxB);
		if (!VG_Finit)
		{
			Labelinfoslicence.@Text = "";
		}
	}
	private void TextBoxC_TextChanged(System.Object sender, System.EventArgs e)
	{
		//{Une seule fonction de traitement pour tous les textbox}
		fgeneral.Units.fgeneral.TESTSAISIECARMAJUS(TextBoxC);
		if (!VG_Finit)
		{
			Labelinfoslicence.@Text = "";
		}
	}
	/// <summary>
	/// Same codes as TextBoxB_KeyPress but with the limits 10 and 10, which match the 10-character
	/// third part checked in LIRELICENCELIC, the character-set argument as given and a final flag
	/// of false.
	/// </summary>
	private void TextBoxC_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		byte BL = 0;
		BL = fgeneral.Units.fgeneral.TESTSAISIECAR(e.KeyChar,TextBoxC,10,10,"$1",0,false);
		if (BL<4)
		{
			e.Handled = true;
		}
		switch(BL)
		{
			case 1:
				fgeneral.Units.fgeneral.BEEPERR();
				break;
			case 2://{On a saisi une entrée}
				{
					BtnOk_Click(this,System.EventArgs.Empty);
				} break;
			case 3:
				{
					//{Procedure de fermeture du form avec un code}
					DIALOGFERME((char)27);
				} break;
		};
	}
	/// <summary>
	/// When TPPDA() is true, focus goes to the first empty part, or to Fermer when both parts are
	/// filled; when it is false, the first Activated event does the same work instead.
	/// </summary>
	private void FormLicence_Load(System.Object sender, System.EventArgs e)
	{if (fgeneral.Units.fgeneral.TPPDA()==true)
		{
			if (TextBoxB.@Text=="")
			{
				fgeneral.Units.fgeneral.EDITFIN(TextBoxB);
			}
			else
			{
				if (TextBoxC.@Text=="")
				{
					fgeneral.Units.fgeneral.EDITFIN(TextBoxC);
				}
				else
				{
					BtnAnnuler.Focus();
				}
			}
		}
	}
	/// <summary>
	/// Runs once, guarded by VG_Fpremactivation, and only when TPPDA() is false, so later
	/// reactivations keep whatever focus the user has set.
	/// </summary>
	private void FormLicence_Activated(System.Object sender, System.EventArgs e)
	{if (VG_Fpremactivation==true)
		{
			VG_Fpremactivation = false;
			if (fgeneral.Units.fgeneral.TPPDA()==false)
			{
				//{Necessaire pour forcer la sortie de focus de la dernière textbox}
				Panneau1.Focus();
				if (TextBoxB.@Text=="")
				{
					fgeneral.Units.fgeneral.EDITFIN(TextBoxB);
				}
				else
				{
					if (TextBoxC.@Text=="")
					{
						fgeneral.Units.fgeneral.EDITFIN(TextBoxC);
					}
					else
					{
						BtnAnnuler.Focus();
					}
				}
			}
		}
	}
	/// <summary>
	/// Enter validates and Escape cancels; the second switch then marks both keys as handled so
	/// they go no further.
	/// </summary>
	private void BtnOk_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		
		switch (e.KeyChar)
		{
			case (char)13:
			{
				BtnOk_Click(this,System.EventArgs.Empty);
			}
			break;
			case (char)27:
			{
				DIALOGFERME((char)27);
			}
			break;
		}
		
		switch (e.KeyChar)
		{
			case '\r':
			case (char)27:
				e.Handled = true;
				break;
		}
	
	}
	/// <summary>
	/// Enter here closes with OK at once, without the confirmation that BtnCharger_Click asks for.
	/// </summary>
	private void BtnCharger_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		
		switch (e.KeyChar)
		{
			case (char)13:
			{
				DIALOGFERME('\x1');
			}
			break;
			case (char)27:
			{
				DIALOGFERME((char)27);
			}
			break;
		}
		
		
		switch (e.KeyChar)
		{
			case '\r':
			case (char)27:
				e.Handled = true;
				break;
		}
	
	}
	/// <summary>
	/// Enter and Escape both close with Cancel, in line with the button's Fermer text.
	/// </summary>
	private void BtnAnnuler_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
	{
		
		switch (e.KeyChar)
		{
			case (char)13:
			case (char)27:
			{
				DIALOGFERME((char)27);
			}
			break;
		}
		
		switch (e.KeyChar)
		{
			case '\r':
			case (char)27:
				e.Handled = true;
				break;
		}
	
	}
	/// <summary>
	/// TOUCHEX decides from the key value whether the key is consumed; the text boxes pass false
	/// and the three buttons pass true.
	/// </summary>
	private void TextBoxB_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		e.Handled = Flicence.Units.Flicence.TOUCHEX((ushort)(e.KeyValue),false);
	}
	private void TextBoxC_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		e.Handled = Flicence.Units.Flicence.TOUCHEX((ushort)(e.KeyValue),false);
	}
	private void BtnOk_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		e.Handled = Flicence.Units.Flicence.TOUCHEX((ushort)(e.KeyValue),true);
	}
	private void BtnAnnuler_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		e.Handled = Flicence.Units.Flicence.TOUCHEX((ushort)(e.KeyValue),true);
	}
	private void BtnCharger_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
	{
		e.Handled = Flicence.Units.Flicence.TOUCHEX((ushort)(e.KeyValue),true);
	}

	protected override void Dispose(bool Disposing)
	{
		if (Disposing && Components!=null)
		{
			Components.Dispose();
		}
		base.Dispose(Disposing);
	}

	/// <summary>
	/// Maps character 1 to OK and 27 (Escape) to Cancel; any other character leaves DialogResult
	/// unchanged. Setting DialogResult closes the form when it is shown modally.
	/// </summary>
	internal void DIALOGFERME(char car)
	{
		switch(car)
		{
			case '\x1':
				this.DialogResult = DialogResult.OK;
				break;
			case '\x1b':
				this.DialogResult = DialogResult.Cancel;
				break;
		};
	}

	/// <summary>
	/// Prefills TextBoxB and TextBoxC from the first non-blank line of the .Lic file in the program
	/// directory, split on '-' into three parts; the second part must have 8 characters and the
	/// third 10.
	/// </summary>
	internal void LIRELICENCELIC()
	{
		byte BERR = 0;
		System.IO.StreamReader BFICLIC = default(System.IO.StreamReader);
		int BT = 0;
		int BT_END = 0;
		string BLU = default(string);
		string BLIGNE = default(string);
		string BT1 = "";
		string BT2 = "";
		string BT3 = "";
		string BDATAS = default(string);
		int BINDIC = 0;
		//{Variables}
		bool BFOK = false;
		BFOK = false;
		//{*** Ouverture du fichier ***}
		BDATAS = FDeclar.Units.FDeclar.VG_GRepProg+"\\"+"StockInPDA"+".Lic";
		BLIGNE = "";
		//{---}
		BERR = 1;
		try {
						BFICLIC = new System.IO.StreamReader(BDATAS,System.Text.Encoding.Default);
		} catch (Exception) {
			BFICLIC = null;
			BERR = 2;
		}
		//{---}
		while (BERR==1 && BFICLIC.Peek()>=0)
		{
			try {
								BLU = BFICLIC.ReadLine();
				//{Nettoie la ligne des espaces}
				BLU = fgeneral.Units.fgeneral.SUPESPACE(BLU,0);
				//{ignore les lignes vides}
				if (!string.IsNullOrEmpty(BLU))
				{
					BLIGNE = BLU;
					BERR = 0;
					//{fin forcée de la boucle}
				}
			} catch (Exception) {
				BERR = 2;
			}

		}
		//{*** Fermeture Fichier entrée ***}
		try {
						// Errors on close are ignored; the boxes are set from whatever line was
						// found.
						if (BFICLIC!=null) BFICLIC.Close();
		} catch (Exception) {
		}//{---}
		//{*** Decoupage des 3 composants de ligne licence}
		BT1 = "";
		BT2 = "";
		BT3 = "";
		if (!string.IsNullOrEmpty(BLIGNE))
		{
			// BINDIC counts the parts: it starts at 1 and each '-' moves it on, so
			// AB-12345678-1234567890 gives 3 with the parts AB, 12345678 and 1234567890.
			// Characters after a third dash fall into part 4 and are dropped, and dashes never
			// land in any part.
			BINDIC = 1;
			for (BT = 1, BT_END=BLIGNE.Length; BT<=BT_END;++BT)
			{
				if (BLIGNE[BT-1]=='-')
				{
					BINDIC+=1;
					//{chaine espace pour separateur de partie}
				}
				else
				{
					switch(BINDIC)
					{
						case 1:
							BT1 = BT1+BLIGNE[BT-1];
							break;
						case 2:
							BT2 = BT2+BLIGNE[BT-1];
							break;
						case 3:
							BT3 = BT3+BLIGNE[BT-1];
							break;
					};
				}
			}//{BT}
			//{Teste les 3 parties}
			if (BINDIC==3 && BT1!="" && BT2.Length==8 && BT3.Length==10 && BT1=="")
			{
				BFOK = true;
			}
		}
		//{---}
		if (!BFOK)
		{//{la ligne est incorrecte --->}
			BT2 = "";
			BT3 = "";
		}
		//{*** On affiche le resultat dans les textbox B et C}
		TextBoxB.@Text = BT2;
		TextBoxC.@Text = BT3;
		//{---}
	}

	/// <summary>
	/// Must run after the constructor and before the form is shown. It holds VG_Finit true from
	/// start to finish so that filling the boxes does not clear Labelinfoslicence.
	/// </summary>
	internal void CREERFORM(System.Windows.Forms.Form XformAppelante, int panneautop)
	{
		VG_Finit = true;
		string BIDON = default(string);
		string BSTRING = default(string);
		string BLICENCE = default(string);
		//{*** Couleurs en cas de juste CustomInit ***}
		if (Flicence.Units.Flicence.VG_GFondBackColor==Color.Empty)
		{
			Panneau1.BackColor = Color.LightBlue;
			LabelInfos.BackColor = Color.LightBlue;
			Labelinfoslicence.BackColor = Color.LightBlue;
		}
		else
		{
			Panneau1.BackColor = Flicence.Units.Flicence.VG_GFondBackColor;
			LabelInfos.BackColor = Flicence.Units.Flicence.VG_GFondBackColor;
			Labelinfoslicence.BackColor = Flicence.Units.Flicence.VG_GFondBackColor;
		}
		if (Flicence.Units.Flicence.VG_GBoutonsBackColor==Color.Empty)
		{
			BtnAnnuler.BackColor = SystemColors.Control;
			BtnOk.BackColor = SystemColors.Control;
			BtnCharger.BackColor = SystemColors.Control;
		}
		else
		{
			BtnAnnuler.BackColor = Flicence.Units.Flicence.VG_GBoutonsBackColor;
			BtnOk.BackColor = Flicence.Units.Flicence.VG_GBoutonsBackColor;
			BtnCharger.BackColor = Flicence.Units.Flicence.VG_GBoutonsBackColor;
		}
		if (Flicence.Units.Flicence.VG_GInputBackColor==Color.Empty)
		{
			TextBoxA.BackColor = Color.Cornsilk;
			TextBoxB.BackColor = Color.Cornsilk;
			TextBoxC.BackColor = Color.Cornsilk;
		}
		else
		{
			TextBoxA.BackColor = Flicence.Units.Flicence.VG_GInputBackColor;
			TextBoxB.BackColor = Flicence.Units.Flicence.VG_GInputBackColor;
			TextBoxC.BackColor = Flicence.Units.Flicence.VG_GInputBackColor;
		}
		if (Flicence.Units.Flicence.VG_GTitreBackColor==Color.Empty)
		{
			LabelTitre.BackColor = Color.Blue;
		}
		else
		{
			LabelTitre.BackColor = Flicence.Units.Flicence.VG_GTitreBackColor;
		}
		if (Flicence.Units.Flicence.VG_GTitreColor==Color.Empty)
		{
			LabelTitre.ForeColor = Color.White;
		}
		else
		{
			LabelTitre.ForeColor = Flicence.Units.Flicence.VG_GTitreColor;
		}
		//{*** Sip}
		fgeneral.Units.fgeneral.BOITESIP(PictureBoxSip);
		//{*** Positions ***}
		//{On teste la position forcée en top}
		if (panneautop<=0)
		{
			panneautop = 30;
		}
		//{Lecture des infos}
		Flicence.Units.Flicence.LITIDENTIFIANT(ref BLICENCE);
		LabelInfos.@Text = BLICENCE;
		// Labelinfoslicence gets its message before LIRELICENCELIC fills the boxes; VG_Finit is
		// what keeps the TextChanged events raised by that filling from blanking it.
		Flicence.Units.Flicence.RECHERCHELICENCE(ref BIDON,ref BSTRING);
		Labelinfoslicence.@Text = BSTRING;
		//{---}
		LIRELICENCELIC();
		//{Centrage du form pour NT4 et CE}
		fgeneral.Units.fgeneral.CENTRERFORM(this,XformAppelante,panneautop,-1);
		//{Uniquement pour les PDA au lancement tardif}
		Panneau1.Focus();
		fgeneral.Units.fgeneral.FORMTOP(this,true);
		VG_Finit = false;
	}

	/// <summary>
	/// Lays out every control in code after InitializeComponent, overriding the designer's
	/// coordinates, and starts with no drag in progress and the first-activation flag set.
	/// </summary>
	public FormLicence()
	{
		//
		// Required for Windows Form Designer support
		//
		InitializeComponent();
		VG_Finit = true;
		VG_Fpremactivation = true;
		AutoScale = false;
		Xorig = -1;
		Yorig = -1;
		//{*** Dimensions ***}
		Text = " ";
		FormBorderStyle = FormBorderStyle.None;
		Width = 214;
		//{Le Panneau1}
		Panneau1.Left = 1;
		// A width of 214 with a 1-pixel inset on each side leaves 212 for Panneau1 and the title
		// strip.
		Panneau1.Width = Width - 2;
		//{Le titre}
		LabelTitre.Top = 1;
		LabelTitre.Left = 1;
		LabelTitre.Width = Width - 2;
		LabelTitre.Height = 20;
		LabelTitre.Text = " LICENCE STOCK-in PDA V1.08";
		//{Le panneau decalé}
		Panneau1.Top = 1+LabelTitre.Height+1;
		//{*** Les Labels d'information ***}
		//{Label du haut des licences}
		LabelInfos.Left = 0;
		LabelInfos.Width = Panneau1.Width;
		LabelInfos.Top = 5;
		fgeneral.Units.fgeneral.LABELHAUTEUR(LabelInfos,2);
		//{Label listes des licences}
		Labelinfoslicence.Left = 0;
		Labelinfoslicence.Width = Panneau1.Width;
		// This top depends on the height LABELHAUTEUR left on LabelInfos, so the two calls must
		// stay in this order.
		Labelinfoslicence.Top = LabelInfos.Top+LabelInfos.Height+5;
		fgeneral.Units.fgeneral.LABELHAUTEUR(Labelinfoslicence,3);
		//{---}
		//{*** Positions TexboxA TextboxB TextboxC LabelTiret et Sip ***}
		TextBoxA.Top = Labelinfoslicence.Top+Labelinfoslicence.Height;
		TextBoxA.Text = "STKPDA";
		//{---}
		TextBoxB.Top = TextBoxA.Top+TextBoxA.Height+5;
		TextBoxC.Top = TextBoxB.Top;
		LabelTiret.Top = TextBoxB.Top+3;
		PictureBoxSip.Top = TextBoxB.Top;
		fgeneral.Units.fgeneral.BOITESIP(PictureBoxSip);
		//{Width des 2 textbox}
		TextBoxB.Width = (Panneau1.Width-LabelTiret.Width-PictureBoxSip.Width-10)/2;
		TextBoxC.Width = TextBoxB.Width;
		//{Position les textbox par rapport aux Widths}
		TextBoxB.Left = 5;
		LabelTiret.Left = TextBoxB.Left+TextBoxB.Width;
		TextBoxC.Left = LabelTiret.Left+LabelTiret.Width;
		PictureBoxSip.Left = TextBoxC.Left+TextBoxC.Width;
		//{Explication des widths}
		//{ 5 = les deux marges Left Textbox   10 = la somme des espaces entre chaque élément}
		//{---}
		//{Position du Textbox A}
		TextBoxA.Width = TextBoxB.Width;
		TextBoxA.Left = (Panneau1.Width-TextBoxA.Width)/2;
		//{---}
		//{*** Boutons de validation ***}
		BtnOk.Width = BtnAnnuler.Width;
		BtnOk.Top = TextBoxC.Top+TextBoxC.Height+5;
		BtnAnnuler.Top = BtnOk.Top;
		// Spreads two buttons of BtnAnnuler's width with equal gaps: with the designer's 88,
		// (212-176)/3 = 12, so Valider sits at 12 and Fermer at 212-88-12 = 112, with a 12-pixel
		// gap between them, and BtnCharger then spans 12 to 200.
		BtnOk.Left = (Panneau1.Width-2*BtnAnnuler.Width)/3;
		BtnAnnuler.Left = Panneau1.Width-BtnAnnuler.Width-BtnOk.Left;
		BtnCharger.Top = BtnOk.Top+BtnOk.Height+5;
		BtnCharger.Left = BtnOk.Left;
		BtnCharger.Width = BtnAnnuler.Left+BtnAnnuler.Width-BtnOk.Left;
		Panneau1.Height = BtnCharger.Top+BtnCharger.Height+8;
		// Title height plus panel height plus 3 covers the top border pixel, the gap between title
		// and panel and the bottom border pixel, which matches the frame drawn in Paint.
		Height = LabelTitre.Height+Panneau1.Height+3;
		//{*** Polices ***}
		Font police;
		police = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(TextBoxA.Font,0f,FontStyle.Bold);
		TextBoxA.Font = police;
		//{*** Boutons Multilignes ***}
		fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnAnnuler);
		fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnOk);
		fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnCharger);
	}

	}
}
