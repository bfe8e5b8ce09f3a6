/*
 * Shows one of seven configurable panels inside a single borderless window: a confirmation, a text
 * or masked entry, a timed message, a long read-only text, a list of numbered buttons, radio
 * buttons or check boxes, a list view, and a yes/no/other choice. A caller builds the form with an
 * optional font and then calls AFFICHEFORM, which hides every panel, resets the result fields,
 * lays out the panel chosen by the type code and sizes and places the window. Focus is set once,
 * in Load or on the first Activated event, depending on what fgeneral.TPPDA() returns. Key and
 * click handlers then end the dialog, either through DIALOGFERME or by setting DialogResult
 * directly. The caller reads the outcome from DialogResult and from VG_FTexteSaisi, VG_FNumSaisi
 * and VG_FListeSaisi. Shared settings such as VG_GEnterValide and the colours are read from the
 * static FboitesDiverses.Units.FboitesDiverses class.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using FBoutons;

namespace FboitesDiverses
{
	using FboitesDiverses = global::FboitesDiverses.Units.FboitesDiverses;
	using fgeneral = global::fgeneral.Units.fgeneral;

	/// <summary>
	/// Holds all seven panels at design positions stacked down a tall client area, and AFFICHEFORM
	/// shows just one of them. VG_FPanneauChoix stores the type code that every handler branches
	/// on: 1/3 Panneau1, 2/4 Panneau2, 5 Panneau3, 6/9 Panneau4, 7/8/12 Panneau5, 10/13 Panneau6,
	/// 11/14 Panneau7. VG_Finitform is true while AFFICHEFORM is filling controls, so the change
	/// handlers ignore the events caused by that setup.
	/// </summary>
	public class FormBoitesDiverses : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel Panneau1;
		private System.Windows.Forms.Button Btn1Annuler;
		private System.Windows.Forms.Button Btn1Ok;
		private System.Windows.Forms.Panel Panneau2;
		private System.Windows.Forms.Button Btn2Annuler;
		private System.Windows.Forms.Button Btn2Ok;
		private System.Windows.Forms.Label Label1Info;
		/// <summary>
		/// Entry box shared by types 2 and 4: type 2 always masks with '*', and type 4 masks only
		/// when extra bit 0x08 is set.
		/// </summary>
		private System.Windows.Forms.TextBox TextBox2texte;
		private System.Windows.Forms.PictureBox PictureBox2Sip;
		private System.Windows.Forms.Label Label2info;
		private System.Windows.Forms.Panel Panneau3;
		private System.Windows.Forms.Label Label3info;
		/// <summary>
		/// Closes type 5 automatically. AFFICHEFORM resets its interval to 1 and enables it only
		/// when intA is greater than 1, so an interval of 1 means no auto-close.
		/// </summary>
		private System.Windows.Forms.Timer Timer3ferme;
		private System.Windows.Forms.Panel Panneau4;
		private System.Windows.Forms.TextBox TextBox4texte;
		private System.Windows.Forms.Panel Panneau5;
		private System.Windows.Forms.Button Btn5Annuler;
		private System.Windows.Forms.Button Btn5Valider;
		private System.Windows.Forms.Label LabelTitre;
		/// <summary>
		/// Hidden in the constructor. It is kept as the font source and measuring reference for the
		/// buttons, radio buttons, check boxes and number labels that AFFICHEFORM creates at run
		/// time in Panneau5.
		/// </summary>
		private System.Windows.Forms.Button Btn5FauxBouton;
		private System.Windows.Forms.Panel Panneau6;
		private System.Windows.Forms.Label Label6Info;
		private System.Windows.Forms.Button Btn6Annuler;
		private System.Windows.Forms.Button Btn6Ok;
		private System.Windows.Forms.ListView ListView6;
		/// <summary>
		/// One-shot timer started by ListView6_SelectedIndexChanged when the list loses its
		/// selection, so that Timer6Positem_Tick can restore a selected row.
		/// </summary>
		private System.Windows.Forms.Timer Timer6Positem;
		private System.Windows.Forms.Panel Panneau7;
		private System.Windows.Forms.Label Label7info;
		private System.Windows.Forms.Button Btn7Annuler;
		private System.Windows.Forms.Button Btn7Oui;
		private System.Windows.Forms.Button Btn7Non;
		private System.Windows.Forms.Label LabelASaisir;
		private System.Windows.Forms.Label Label5info;
		private System.Windows.Forms.Button Btn6Hors;
		private System.Windows.Forms.Button Btn6Plus;
		private System.Windows.Forms.Button Btn6Moins;
		private System.Windows.Forms.PictureBox PictureBoxFerme;
		private System.Windows.Forms.Button Btn7Autre;
		/// <summary>
		/// AFFICHEFORM moves this box to Left -100, outside the visible area. It is enabled only
		/// when panel 2 has neither an enabled entry box nor a visible button; it then takes focus
		/// and its key handlers still let Enter validate and Escape cancel.
		/// </summary>
		private System.Windows.Forms.TextBox TextBox2Leurre;
		// Paramètres InfoMsg vg avec défaut
		internal bool VG_FisDisposedCF;
		//Panneau choix info
		//Panneau2 texte
		//Panneau5/8 multi bouton
		//Panneau5/12 multi checkbox
		internal byte VG_FPanneauChoix;
		/// <summary>
		/// When true (type 4, extra bit 0x02), TextChanged upper-cases the box after each change,
		/// and the character filter tests the upper-cased key.
		/// </summary>
		internal bool VG_FMajusSaisie;
		/// <summary>
		/// Text result written by DIALOGFERME. It is cleared first on every close path and is
		/// non-empty only after a successful Enter on panel 2.
		/// </summary>
		internal string VG_FTexteSaisi;
		/// <summary>
		/// Minimum length that PANNEAU2OK requires for type 4. A value of 0 accepts any length,
		/// including an empty box.
		/// </summary>
		internal int VG_FMinSaisie;
		/// <summary>
		/// Set to 1 by extra bit 0x04 for Panneau5. While it stays 0, ACTIVEBTN5 finishes by moving
		/// focus to Annuler or Valider after it locates the default choice button.
		/// </summary>
		internal int VG_FFocusmode;
		/// <summary>
		/// Chooses how the entry box is focused: true calls EDITFIN, false calls EDITSELECT. Set
		/// from extra bit 0x04 for type 4.
		/// </summary>
		internal bool VG_FEditSaisieFin;
		/// <summary>
		/// Bounds passed to VALMINMAXCOMP when a type 4 entry is confirmed. When both are 0 the
		/// range test is skipped and any text is accepted.
		/// </summary>
		internal double VG_FValMinSaisie;
		internal double VG_FValMaxSaisie;
		/// <summary>
		/// Allowed-character set for type 4, taken from infoB. An empty string turns off the
		/// per-key ACCEPTECAR filter.
		/// </summary>
		internal string VG_FCarAutorise;
		/// <summary>
		/// Expected text for type 2, stored upper-cased. The entry is upper-cased before it is
		/// compared, so matching ignores case.
		/// </summary>
		internal string VG_FMotDepasse;
		/// <summary>
		/// Alternate expected text for type 2, also upper-cased. It is consulted only when it is
		/// non-empty.
		/// </summary>
		internal string VG_FMotDepasseSav;
		// Vg type Saisie
		internal bool VG_Finitform;
		/// <summary>
		/// Set true at the end of AFFICHEFORM and cleared by the first Activated event. Later
		/// activations therefore do not move focus again.
		/// </summary>
		internal bool VG_Fpremactivation;
		/// <summary>
		/// Numeric result. It starts at -1. Cancel paths set it to 0, or -1 for type 10 Annuler.
		/// Button, radio and list choices are 1-based, so row index 0 is returned as 1.
		/// </summary>
		internal int VG_FNumSaisi;
		/// <summary>
		/// List result for types 12 and 13. The one-character string "\0" marks that nothing was
		/// chosen or that the dialog was cancelled.
		/// </summary>
		internal string VG_FListeSaisi;
		// Vg Boutons 5 actifs
		internal ButtonE[] VG_Flistebtn;
		/// <summary>
		/// The four arrays are rebuilt by AFFICHEFORM with one slot per caption. NETTOIEPANNEAU5
		/// removes the controls from Panneau5 and resets the arrays to empty before a new layout.
		/// </summary>
		internal Label[] VG_Flistelabel;
		internal RadioButton[] VG_Flisteradiobtn;
		internal CheckBox[] VG_Flistecheckbox;
		// Vg Listeview6
		internal int VG_Fdernpositem;
		// Vg drag form
		internal int VG_FXorig;
		/// <summary>
		/// Drag origin in mouse coordinates. A value of -1 in either field means no drag is in
		/// progress, and every MouseUp handler resets both fields to -1.
		/// </summary>
		internal int VG_FYorig;
		// 5 : 0(rien) 1(dessus Annul) 2(dessous Valid)
		internal int VG_FOptionDiv;
		/// <summary>
		/// Read by the Paint handler. It is false only when type 7/8/12 is opened with
		/// PanneauPosTop -3 and a caller form; the border width b is then 0 instead of 1.
		/// </summary>
		internal bool VG_FAvecCadre;
		/// <summary>
		/// Strict mode for Panneau5 (extra bit 0x01). When it is true, Escape cancels only if the
		/// Annuler button is visible.
		/// </summary>
		internal bool VG_FStrict;
		/// <summary>
		/// TickCount of the last rejected key, or 0. It is handed to TICKCOMPARE, and while the
		/// stored result is non-zero, Enter clears the box and printable keys are dropped.
		/// </summary>
		internal int VG_FDerntickErr;

		#region Composant Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.Panneau1 = new System.Windows.Forms.Panel();
			this.Label1Info = new System.Windows.Forms.Label();
			this.Btn1Annuler = new System.Windows.Forms.Button();
			this.Btn1Ok = new System.Windows.Forms.Button();
			this.Panneau2 = new System.Windows.Forms.Panel();
			this.TextBox2Leurre = new System.Windows.Forms.TextBox();
			this.LabelASaisir = new System.Windows.Forms.Label();
			this.Label2info = new System.Windows.Forms.Label();
			this.PictureBox2Sip = new System.Windows.Forms.PictureBox();
			this.TextBox2texte = new System.Windows.Forms.TextBox();
			this.Btn2Annuler = new System.Windows.Forms.Button();
			this.Btn2Ok = new System.Windows.Forms.Button();
			this.Panneau3 = new System.Windows.Forms.Panel();
			this.Label3info = new System.Windows.Forms.Label();
			this.Timer3ferme = new System.Windows.Forms.Timer(this.components);
			this.Panneau4 = new System.Windows.Forms.Panel();
			this.TextBox4texte = new System.Windows.Forms.TextBox();
			this.Panneau5 = new System.Windows.Forms.Panel();
			this.Label5info = new System.Windows.Forms.Label();
			this.Btn5FauxBouton = new System.Windows.Forms.Button();
			this.Btn5Valider = new System.Windows.Forms.Button();
			this.Btn5Annuler = new System.Windows.Forms.Button();
			this.LabelTitre = new System.Windows.Forms.Label();
			this.Panneau6 = new System.Windows.Forms.Panel();
			this.Btn6Moins = new System.Windows.Forms.Button();
			this.Btn6Plus = new System.Windows.Forms.Button();
			this.Btn6Hors = new System.Windows.Forms.Button();
			this.ListView6 = new System.Windows.Forms.ListView();
			this.Label6Info = new System.Windows.Forms.Label();
			this.Btn6Annuler = new System.Windows.Forms.Button();
			this.Btn6Ok = new System.Windows.Forms.Button();
			this.Timer6Positem = new System.Windows.Forms.Timer(this.components);
			this.Panneau7 = new System.Windows.Forms.Panel();
			this.Btn7Autre = new System.Windows.Forms.Button();
			this.Btn7Non = new System.Windows.Forms.Button();
			this.Label7info = new System.Windows.Forms.Label();
			this.Btn7Annuler = new System.Windows.Forms.Button();
			this.Btn7Oui = new System.Windows.Forms.Button();
			this.PictureBoxFerme = new System.Windows.Forms.PictureBox();
			this.Panneau1.SuspendLayout();
			this.Panneau2.SuspendLayout();
			this.Panneau3.SuspendLayout();
			this.Panneau4.SuspendLayout();
			this.Panneau5.SuspendLayout();
			this.Panneau6.SuspendLayout();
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
			// Panneau2
			// 
			this.Panneau2.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau2.Controls.Add(this.TextBox2Leurre);
			this.Panneau2.Controls.Add(this.LabelASaisir);
			this.Panneau2.Controls.Add(this.Label2info);
			this.Panneau2.Controls.Add(this.PictureBox2Sip);
			this.Panneau2.Controls.Add(this.TextBox2texte);
			this.Panneau2.Controls.Add(this.Btn2Annuler);
			this.Panneau2.Controls.Add(this.Btn2Ok);
			this.Panneau2.Location = new System.Drawing.Point(0, 100);
			this.Panneau2.Name = "Panneau2";
			this.Panneau2.Size = new System.Drawing.Size(212, 116);
			this.Panneau2.TabIndex = 4;
			// 
			// TextBox2Leurre
			// 
			this.TextBox2Leurre.BackColor = System.Drawing.Color.LightBlue;
			this.TextBox2Leurre.Location = new System.Drawing.Point(8, 72);
			this.TextBox2Leurre.Name = "TextBox2Leurre";
			this.TextBox2Leurre.Size = new System.Drawing.Size(40, 22);
			this.TextBox2Leurre.TabIndex = 13;
			this.TextBox2Leurre.Text = "";
			this.TextBox2Leurre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox2Leurre_KeyDown);
			this.TextBox2Leurre.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox2Leurre_KeyPress);
			// 
			// LabelASaisir
			// 
			this.LabelASaisir.Location = new System.Drawing.Point(8, 51);
			this.LabelASaisir.Name = "LabelASaisir";
			this.LabelASaisir.Size = new System.Drawing.Size(64, 20);
			this.LabelASaisir.TabIndex = 11;
			this.LabelASaisir.Text = "LabelASaisir";
			// 
			// Label2info
			// 
			this.Label2info.Location = new System.Drawing.Point(8, 80);
			this.Label2info.Name = "Label2info";
			this.Label2info.Size = new System.Drawing.Size(192, 18);
			this.Label2info.TabIndex = 7;
			this.Label2info.Text = "Label2info";
			this.Label2info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// PictureBox2Sip
			// 
			this.PictureBox2Sip.BackColor = System.Drawing.Color.Black;
			this.PictureBox2Sip.Location = new System.Drawing.Point(177, 48);
			this.PictureBox2Sip.Name = "PictureBox2Sip";
			this.PictureBox2Sip.Size = new System.Drawing.Size(24, 24);
			this.PictureBox2Sip.TabIndex = 6;
			this.PictureBox2Sip.TabStop = false;
			this.PictureBox2Sip.Click += new System.EventHandler(this.PictureBox2Sip_Click);
			// 
			// TextBox2texte
			// 
			this.TextBox2texte.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBox2texte.Location = new System.Drawing.Point(80, 48);
			this.TextBox2texte.Name = "TextBox2texte";
			this.TextBox2texte.PasswordChar = '*';
			this.TextBox2texte.Size = new System.Drawing.Size(88, 22);
			this.TextBox2texte.TabIndex = 4;
			this.TextBox2texte.Text = "TextBox2Texte";
			this.TextBox2texte.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox2texte_KeyDown);
			this.TextBox2texte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox2texte_KeyPress);
			this.TextBox2texte.TextChanged += new System.EventHandler(this.TextBox2texte_TextChanged);
			// 
			// Btn2Annuler
			// 
			this.Btn2Annuler.BackColor = System.Drawing.SystemColors.Control;
			this.Btn2Annuler.Location = new System.Drawing.Point(4, 8);
			this.Btn2Annuler.Name = "Btn2Annuler";
			this.Btn2Annuler.Size = new System.Drawing.Size(96, 33);
			this.Btn2Annuler.TabIndex = 3;
			this.Btn2Annuler.Text = "Annuler";
			this.Btn2Annuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn2Annuler_KeyPress);
			this.Btn2Annuler.Click += new System.EventHandler(this.Btn2Annuler_Click);
			this.Btn2Annuler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn2Annuler_KeyDown);
			// 
			// Btn2Ok
			// 
			this.Btn2Ok.BackColor = System.Drawing.SystemColors.Control;
			this.Btn2Ok.Location = new System.Drawing.Point(109, 8);
			this.Btn2Ok.Name = "Btn2Ok";
			this.Btn2Ok.Size = new System.Drawing.Size(96, 33);
			this.Btn2Ok.TabIndex = 2;
			this.Btn2Ok.Text = "Ok";
			this.Btn2Ok.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn2Ok_KeyPress);
			this.Btn2Ok.Click += new System.EventHandler(this.Btn2Ok_Click);
			this.Btn2Ok.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn2Ok_KeyDown);
			// 
			// Panneau3
			// 
			this.Panneau3.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau3.Controls.Add(this.Label3info);
			this.Panneau3.Location = new System.Drawing.Point(0, 222);
			this.Panneau3.Name = "Panneau3";
			this.Panneau3.Size = new System.Drawing.Size(212, 37);
			this.Panneau3.TabIndex = 5;
			// 
			// Label3info
			// 
			this.Label3info.Location = new System.Drawing.Point(8, 8);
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
			// Panneau4
			// 
			this.Panneau4.BackColor = System.Drawing.SystemColors.Control;
			this.Panneau4.Controls.Add(this.TextBox4texte);
			this.Panneau4.Location = new System.Drawing.Point(0, 262);
			this.Panneau4.Name = "Panneau4";
			this.Panneau4.Size = new System.Drawing.Size(212, 94);
			this.Panneau4.TabIndex = 6;
			// 
			// TextBox4texte
			// 
			this.TextBox4texte.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBox4texte.Location = new System.Drawing.Point(8, 16);
			this.TextBox4texte.Multiline = true;
			this.TextBox4texte.Name = "TextBox4texte";
			this.TextBox4texte.ReadOnly = true;
			this.TextBox4texte.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.TextBox4texte.Size = new System.Drawing.Size(192, 56);
			this.TextBox4texte.TabIndex = 0;
			this.TextBox4texte.Text = "TextBox4";
			this.TextBox4texte.WordWrap = false;
			this.TextBox4texte.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox4texte_KeyDown);
			this.TextBox4texte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBox4texte_KeyPress);
			// 
			// Panneau5
			// 
			this.Panneau5.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau5.Controls.Add(this.Label5info);
			this.Panneau5.Controls.Add(this.Btn5FauxBouton);
			this.Panneau5.Controls.Add(this.Btn5Valider);
			this.Panneau5.Controls.Add(this.Btn5Annuler);
			this.Panneau5.Location = new System.Drawing.Point(0, 362);
			this.Panneau5.Name = "Panneau5";
			this.Panneau5.Size = new System.Drawing.Size(212, 70);
			this.Panneau5.TabIndex = 7;
			// 
			// Label5info
			// 
			this.Label5info.Location = new System.Drawing.Point(8, 40);
			this.Label5info.Name = "Label5info";
			this.Label5info.Size = new System.Drawing.Size(192, 18);
			this.Label5info.TabIndex = 8;
			this.Label5info.Text = "Label5info";
			this.Label5info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Btn5FauxBouton
			// 
			this.Btn5FauxBouton.Location = new System.Drawing.Point(88, 8);
			this.Btn5FauxBouton.Name = "Btn5FauxBouton";
			this.Btn5FauxBouton.Size = new System.Drawing.Size(32, 24);
			this.Btn5FauxBouton.TabIndex = 2;
			this.Btn5FauxBouton.Text = "Btn5FauxBouton";
			// 
			// Btn5Valider
			// 
			this.Btn5Valider.BackColor = System.Drawing.SystemColors.Control;
			this.Btn5Valider.Location = new System.Drawing.Point(108, 8);
			this.Btn5Valider.Name = "Btn5Valider";
			this.Btn5Valider.Size = new System.Drawing.Size(96, 24);
			this.Btn5Valider.TabIndex = 1;
			this.Btn5Valider.Text = "Valider";
			this.Btn5Valider.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn5Valider_KeyPress);
			this.Btn5Valider.Click += new System.EventHandler(this.Btn5Valider_Click);
			this.Btn5Valider.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn5Valider_KeyDown);
			// 
			// Btn5Annuler
			// 
			this.Btn5Annuler.BackColor = System.Drawing.SystemColors.Control;
			this.Btn5Annuler.Location = new System.Drawing.Point(4, 8);
			this.Btn5Annuler.Name = "Btn5Annuler";
			this.Btn5Annuler.Size = new System.Drawing.Size(96, 24);
			this.Btn5Annuler.TabIndex = 0;
			this.Btn5Annuler.Text = "Annuler";
			this.Btn5Annuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn5Annuler_KeyPress);
			this.Btn5Annuler.Click += new System.EventHandler(this.Btn5Annuler_Click);
			this.Btn5Annuler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn5Annuler_KeyDown);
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
			// Panneau6
			// 
			this.Panneau6.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau6.Controls.Add(this.Btn6Moins);
			this.Panneau6.Controls.Add(this.Btn6Plus);
			this.Panneau6.Controls.Add(this.Btn6Hors);
			this.Panneau6.Controls.Add(this.ListView6);
			this.Panneau6.Controls.Add(this.Label6Info);
			this.Panneau6.Controls.Add(this.Btn6Annuler);
			this.Panneau6.Controls.Add(this.Btn6Ok);
			this.Panneau6.Location = new System.Drawing.Point(0, 445);
			this.Panneau6.Name = "Panneau6";
			this.Panneau6.Size = new System.Drawing.Size(212, 139);
			this.Panneau6.TabIndex = 11;
			// 
			// Btn6Moins
			// 
			this.Btn6Moins.BackColor = System.Drawing.SystemColors.Control;
			this.Btn6Moins.Location = new System.Drawing.Point(177, 69);
			this.Btn6Moins.Name = "Btn6Moins";
			this.Btn6Moins.Size = new System.Drawing.Size(24, 24);
			this.Btn6Moins.TabIndex = 11;
			this.Btn6Moins.Text = "-";
			this.Btn6Moins.Click += new System.EventHandler(this.Btn6Moins_Click);
			// 
			// Btn6Plus
			// 
			this.Btn6Plus.BackColor = System.Drawing.SystemColors.Control;
			this.Btn6Plus.Location = new System.Drawing.Point(144, 69);
			this.Btn6Plus.Name = "Btn6Plus";
			this.Btn6Plus.Size = new System.Drawing.Size(24, 24);
			this.Btn6Plus.TabIndex = 10;
			this.Btn6Plus.Text = "+";
			this.Btn6Plus.Click += new System.EventHandler(this.Btn6Plus_Click);
			// 
			// Btn6Hors
			// 
			this.Btn6Hors.BackColor = System.Drawing.SystemColors.Control;
			this.Btn6Hors.Location = new System.Drawing.Point(4, 69);
			this.Btn6Hors.Name = "Btn6Hors";
			this.Btn6Hors.Size = new System.Drawing.Size(130, 24);
			this.Btn6Hors.TabIndex = 9;
			this.Btn6Hors.Text = "Actif / Inactif";
			this.Btn6Hors.Click += new System.EventHandler(this.Btn6Hors_Click);
			// 
			// ListView6
			// 
			this.ListView6.BackColor = System.Drawing.Color.Cornsilk;
			this.ListView6.FullRowSelect = true;
			this.ListView6.Location = new System.Drawing.Point(4, 104);
			this.ListView6.Name = "ListView6";
			this.ListView6.Size = new System.Drawing.Size(197, 24);
			this.ListView6.TabIndex = 8;
			this.ListView6.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ListView6_KeyDown);
			this.ListView6.Click += new System.EventHandler(this.ListView6_Click);
			this.ListView6.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ListView6_KeyPress);
			this.ListView6.SelectedIndexChanged += new System.EventHandler(this.ListView6_SelectedIndexChanged);
			// 
			// Label6Info
			// 
			this.Label6Info.Location = new System.Drawing.Point(8, 48);
			this.Label6Info.Name = "Label6Info";
			this.Label6Info.Size = new System.Drawing.Size(192, 18);
			this.Label6Info.TabIndex = 7;
			this.Label6Info.Text = "Label6info";
			this.Label6Info.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// Btn6Annuler
			// 
			this.Btn6Annuler.BackColor = System.Drawing.SystemColors.Control;
			this.Btn6Annuler.Location = new System.Drawing.Point(4, 8);
			this.Btn6Annuler.Name = "Btn6Annuler";
			this.Btn6Annuler.Size = new System.Drawing.Size(92, 33);
			this.Btn6Annuler.TabIndex = 3;
			this.Btn6Annuler.Text = "Annuler";
			this.Btn6Annuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn6Annuler_KeyPress);
			this.Btn6Annuler.Click += new System.EventHandler(this.Btn6Annuler_Click);
			this.Btn6Annuler.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn6Annuler_KeyDown);
			// 
			// Btn6Ok
			// 
			this.Btn6Ok.BackColor = System.Drawing.SystemColors.Control;
			this.Btn6Ok.Location = new System.Drawing.Point(106, 8);
			this.Btn6Ok.Name = "Btn6Ok";
			this.Btn6Ok.Size = new System.Drawing.Size(97, 33);
			this.Btn6Ok.TabIndex = 2;
			this.Btn6Ok.Text = "Ok";
			this.Btn6Ok.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btn6Ok_KeyPress);
			this.Btn6Ok.Click += new System.EventHandler(this.Btn6Ok_Click);
			this.Btn6Ok.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Btn6Ok_KeyDown);
			// 
			// Timer6Positem
			// 
			this.Timer6Positem.Tick += new System.EventHandler(this.Timer6Positem_Tick);
			// 
			// Panneau7
			// 
			this.Panneau7.BackColor = System.Drawing.Color.LightBlue;
			this.Panneau7.Controls.Add(this.Btn7Autre);
			this.Panneau7.Controls.Add(this.Btn7Non);
			this.Panneau7.Controls.Add(this.Label7info);
			this.Panneau7.Controls.Add(this.Btn7Annuler);
			this.Panneau7.Controls.Add(this.Btn7Oui);
			this.Panneau7.Location = new System.Drawing.Point(0, 624);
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
			// FormBoitesDiverses
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(214, 760);
			this.ControlBox = false;
			this.Controls.Add(this.PictureBoxFerme);
			this.Controls.Add(this.Panneau7);
			this.Controls.Add(this.Panneau6);
			this.Controls.Add(this.LabelTitre);
			this.Controls.Add(this.Panneau5);
			this.Controls.Add(this.Panneau4);
			this.Controls.Add(this.Panneau3);
			this.Controls.Add(this.Panneau2);
			this.Controls.Add(this.Panneau1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormBoitesDiverses";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Information";
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormBoitesDiverses_MouseDown);
			this.Load += new System.EventHandler(this.FormBoitesDiverses_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormBoitesDiverses_MouseUp);
			this.Activated += new System.EventHandler(this.FormBoitesDiverses_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormBoitesDiverses_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormBoitesDiverses_MouseMove);
			this.Panneau1.ResumeLayout(false);
			this.Panneau2.ResumeLayout(false);
			this.Panneau3.ResumeLayout(false);
			this.Panneau4.ResumeLayout(false);
			this.Panneau5.ResumeLayout(false);
			this.Panneau6.ResumeLayout(false);
			this.Panneau7.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Event handlers
		/// </summary>
		#region Events
		// ----------------------------
		// Clic panneau 1
		// ----------------------------
		private void Btn1Ok_Click(object sender, System.EventArgs e)
		{
			// Character 13 (Enter) selects the OK branch of DIALOGFERME; for panel 1 that branch
			// copies the entry box text and sets DialogResult.OK.
			DIALOGFERME(Convert.ToChar(13));
		}
		private void Btn1Annuler_Click(object sender, System.EventArgs e)
		{
			// Character 27 (Escape) makes DIALOGFERME reset all results and return Cancel.
			DIALOGFERME(Convert.ToChar(27));
		}
		private void Btn1Ok_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Tab is left alone so focus can still move between buttons; every other key press is
			// consumed here.
			bool b = true;
			if (e.KeyChar != Convert.ToChar(9))
			{
				e.Handled = true;
				// Type 3 hides Annuler, so with a single button any key other than Tab confirms.
				if (Btn1Annuler.Visible == false)
				{
					Btn1Ok_Click(sender, System.EventArgs.Empty);
				}
				else if (e.KeyChar == Convert.ToChar(13))
				{
					// Enter confirms only when the shared VG_GEnterValide flag is set; otherwise
					// Enter does nothing.
					if (FboitesDiverses.VG_GEnterValide == b)
					{
						Btn1Ok_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (e.KeyChar == Convert.ToChar(27))
				{
					Btn1Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
		}
		private void Btn1Annuler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// On the Annuler button Enter also means cancel, subject to the same VG_GEnterValide
			// rule, and Escape cancels unconditionally.
			bool b = true;
			if (e.KeyChar != Convert.ToChar(9))
			{
				e.Handled = true;
				if (e.KeyChar == Convert.ToChar(13))
				{
					if (FboitesDiverses.VG_GEnterValide == b)
					{
						Btn1Annuler_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (e.KeyChar == Convert.ToChar(27))
				{
					Btn1Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
		}
		// ----------------------------
		// Clic panneau 2
		// ----------------------------
		private void Btn2Annuler_Click(object sender, System.EventArgs e)
		{
			DIALOGFERME(Convert.ToChar(27));
		}
		private void Btn2Ok_Click(object sender, System.EventArgs e)
		{
			// PANNEAU2OK checks the expected text (type 2) or the minimum length (type 4). On
			// failure the text is selected again, a beep sounds and the dialog stays open. For
			// type 2, PANNEAU2OK has already emptied the box.
			bool b = true;
			if (PANNEAU2OK() == b)
			{
				DIALOGFERME(Convert.ToChar(13));
			}
			else
			{
				fgeneral.EDITSELECT(TextBox2texte);
				fgeneral.BEEPSYSTEME(2);
			}
		}
		private void Btn2Ok_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Only Enter is marked handled. Escape cancels without setting Handled, and other keys
			// keep their default button behaviour.
			bool b = true;
			if (e.KeyChar != Convert.ToChar(9))
			{
				if (e.KeyChar == Convert.ToChar(13))
				{
					e.Handled = true;
					if (FboitesDiverses.VG_GEnterValide == b)
					{
						if (PANNEAU2OK() == b)
						{
							Btn2Ok_Click(sender, System.EventArgs.Empty);
						}
						else
						{
							fgeneral.EDITSELECT(TextBox2texte);
							fgeneral.BEEPSYSTEME(2);
						}
					}
				}
				else if (e.KeyChar == Convert.ToChar(27))
				{
					Btn2Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
		}
		// ----------------------------
		// Creation form
		// ----------------------------
		private void FormBoitesDiverses_Activated(object sender, System.EventArgs e)
		{
			bool d = true;
			// Only the first activation after AFFICHEFORM sets focus. Later activations, such as
			// coming back from another window, leave focus where the user put it.
			if (VG_Fpremactivation == d)
			{
				VG_Fpremactivation = false;
				// Load handles the case where TPPDA() is true and this handler the case where it
				// is false, so the focus logic runs once on either path.
				if (fgeneral.TPPDA() == false)
				{
					// Type codes that share a panel share a branch. Type 5 only focuses its panel,
					// because its message label takes no input.
					switch (VG_FPanneauChoix)
					{
						case 1:
						case 3:
							Panneau1.Focus();
							Btn1Ok.Focus();
							break;
						case 2:
						case 4:
							Panneau2.Focus();
							// Focus goes to the first usable target: the entry box if it is
							// enabled, then Ok, then Annuler, and finally the off-screen decoy box
							// so that Enter and Escape still reach a handler.
							if (TextBox2texte.Enabled == d)
							{
								if (VG_FEditSaisieFin == d)
								{
									fgeneral.EDITFIN(TextBox2texte);
								}
								else
								{
									fgeneral.EDITSELECT(TextBox2texte);
								}
							}
							else if (Btn2Ok.Visible == d && Btn2Ok.Enabled == d)
							{
								Btn2Ok.Focus();
							}
							else if (Btn2Annuler.Visible == d && Btn2Annuler.Enabled == d)
							{
								Btn2Annuler.Focus();
							}
							else
							{
								TextBox2Leurre.Focus();
							}
							break;
						case 6:
						case 9:
							Panneau4.Focus();
							TextBox4texte.Focus();
							break;
						case 7:
						case 8:
						case 12:
							Panneau5.Focus();
							// VG_FNumSaisi holds the default button number, clamped to 1..count by
							// AFFICHEFORM (forced to 1 for type 12).
							ACTIVEBTN5(VG_FNumSaisi);
							break;
						case 10:
						case 13:
							Panneau6.Focus();
							if (ListView6.Items.Count > 0)
							{
								// Scrolls the preselected row into view and gives it the focus
								// rectangle, so keyboard navigation starts from it.
								if (ListView6.SelectedIndices.Count > 0)
								{
									ListView6.EnsureVisible(ListView6.SelectedIndices[0]);
									ListView6.Items[ListView6.SelectedIndices[0]].Focused = true;
								}
								// Mode 0 focuses the list, 1 focuses Annuler, and 2 focuses Ok, or
								// Annuler when Ok is hidden. An empty list always sends focus to
								// Annuler.
								if (VG_FOptionDiv == 0)
								{
									ListView6.Focus();
								}
								else if (VG_FOptionDiv == 1)
								{
									Btn6Annuler.Focus();
								}
								else if (VG_FOptionDiv == 2)
								{
									if (Btn6Ok.Visible == d)
									{
										Btn6Ok.Focus();
									}
									else
									{
										Btn6Annuler.Focus();
									}
								}
							}
							else
							{
								Btn6Annuler.Focus();
							}
							VG_FOptionDiv = 0;
							break;
						case 11:
						case 14:
							Panneau7.Focus();
							// Extra bit 0x01 starts on Non and bit 0x02 starts on Annuler; the
							// default is Oui.
							if (VG_FOptionDiv == 1)
							{
								Btn7Non.Focus();
							}
							else if (VG_FOptionDiv == 2)
							{
								Btn7Annuler.Focus();
							}
							else
							{
								Btn7Oui.Focus();
							}
							VG_FOptionDiv = 0;
							break;
						case 5:
							Panneau5.Focus();
							break;
						default:
							break;
					}
				} 
			}
		}
		// ----------------------------
		// 2 texte
		// ----------------------------
		private void PictureBox2Sip_Click(object sender, System.EventArgs e)
		{
			fgeneral.SIPPOSTOGGLE(Panneau2);
		}
		private void TextBox2texte_TextChanged(object sender, System.EventArgs e)
		{
			bool d = true;
			// Skipped while AFFICHEFORM assigns the initial text, so setting up the box can
			// neither close the dialog nor re-upper-case it.
			if (VG_Finitform != d)
			{
				// Type 2 closes as soon as the text matches, without waiting for Enter. With
				// expected "ABC", typing a, b, c gives "ABC" after the third key and the dialog
				// closes with OK.
				if (VG_FPanneauChoix == 2)
				{
					string StrA = fgeneral.UPCASESTR(TextBox2texte.Text);
					if (System.String.CompareOrdinal(StrA, VG_FMotDepasse) == 0)
					{
						DIALOGFERME(Convert.ToChar(13));
					}
					else if (System.String.CompareOrdinal(VG_FMotDepasseSav, "") != 0)
					{
						if (System.String.CompareOrdinal(StrA, VG_FMotDepasseSav) == 0)
						{
							DIALOGFERME(Convert.ToChar(13));
						}
					}
				}
				else if (VG_FPanneauChoix == 4)
				{
					// Assigning Text re-enters this handler, and the nested call finds the text
					// already upper-case. EDITFIN is then applied to the box again.
					if (VG_FMajusSaisie == d)
					{
						TextBox2texte.Text = fgeneral.UPCASESTR(TextBox2texte.Text);
						fgeneral.EDITFIN(TextBox2texte);
					}
				}
			}
		}
		private void TextBox2texte_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool n = true;
			// Tab is ignored here so focus can leave the box.
			if (e.KeyChar != Convert.ToChar(9))
			{
				if (e.KeyChar == Convert.ToChar(13))
				{
					e.Handled = true;
					// TICKCOMPARE receives the time of the last rejection, and its result is
					// stored back. A non-zero result makes this Enter empty the box instead of
					// validating it, which stops a burst of keys from confirming wrong text.
					VG_FDerntickErr = FboitesDiverses.TICKCOMPARE(VG_FDerntickErr);
					if (VG_FDerntickErr == 0)
					{
						if (PANNEAU2OK() == n)
						{
							DIALOGFERME(Convert.ToChar(13));
						}
						else
						{
							fgeneral.EDITSELECT(TextBox2texte);
							fgeneral.BEEPSYSTEME(2);
						}
					}
					else
					{
						TextBox2texte.Text = "";
					}
				}
				else if (e.KeyChar == Convert.ToChar(27))
				{
					e.Handled = true;
					DIALOGFERME(Convert.ToChar(27));
				}
				else if (e.KeyChar >= 32)
				{
					if (VG_FPanneauChoix == 4)
					{
						VG_FDerntickErr = FboitesDiverses.TICKCOMPARE(VG_FDerntickErr);
						if (VG_FDerntickErr == 0)
						{
							bool b;
							bool d;
							string tststr = (TextBox2texte.Text);
							int tstint = ((tststr == null) ? 0 : tststr.Length);
							// At MaxLength a key is accepted only when it replaces a selection
							// that does not start at MaxLength. With MaxLength 5 and "ABCDE" and
							// nothing selected, the key is refused with a beep; with "CD" selected
							// (start 2, length 2) it is accepted.
							if (tstint == TextBox2texte.MaxLength)
							{
								if (TextBox2texte.SelectionLength > 0)
								{
									if (TextBox2texte.SelectionStart == TextBox2texte.MaxLength)
									{
										b = false;
									}
									else
									{
										b = true;
									}
								}
								else
								{
									b = false;
								}
								if (b == false)
								{
									e.Handled = true;
									fgeneral.BEEPSYSTEME(2);
									// Records the rejection time, which starts the TICKCOMPARE
									// window in which later keys are refused.
									VG_FDerntickErr = System.Environment.TickCount;
								}
							}
							// The allowed-character test runs only when a character set was
							// supplied and the length test has not already refused the key.
							if (e.Handled == false && System.String.CompareOrdinal(VG_FCarAutorise, "") != 0)
							{
								// Tells ACCEPTECAR whether the box is currently empty, so it can
								// treat the first character differently.
								if (System.String.CompareOrdinal(TextBox2texte.Text, "") == 0)
								{
									d = true;
								}
								else
								{
									d = false;
								}
								if (VG_FMajusSaisie == n)
								{
									// The ACCEPTECAR result is used directly as Handled, so true
									// means refused. In upper-case mode the upper-cased key is
									// tested, because that is the form TextChanged will store.
									e.Handled = FboitesDiverses.ACCEPTECAR(fgeneral.UPCASECHAR(e.KeyChar), d, TextBox2texte.Text, VG_FCarAutorise, TextBox2texte.SelectionLength);
								}
								else
								{
									e.Handled = FboitesDiverses.ACCEPTECAR((e.KeyChar), d, TextBox2texte.Text, VG_FCarAutorise, TextBox2texte.SelectionLength);
								}
								if (e.Handled == n)
								{
									fgeneral.BEEPSYSTEME(2);
									VG_FDerntickErr = System.Environment.TickCount;
								}
							}
						}
						else
						{
							// While the rejection window is open, every printable key is dropped.
							e.Handled = true;
						}
					}
				}
			}
		}
		/// <summary>
		/// Runs the same focus choices as Activated, but only when TPPDA() is true, and without
		/// focusing the containing panel first.
		/// </summary>
		private void FormBoitesDiverses_Load(object sender, System.EventArgs e)
		{
			bool d = true;
			if (fgeneral.TPPDA() == d)
			{
				switch (VG_FPanneauChoix)
				{
					case 1:
					case 3:
						Btn1Ok.Focus();
						break;
					case 2:
					case 4:
						if (TextBox2texte.Enabled == d)
						{
							if (VG_FEditSaisieFin == d)
							{
								fgeneral.EDITFIN(TextBox2texte);
							}
							else
							{
								fgeneral.EDITSELECT(TextBox2texte);
							}
						}
						else if (Btn2Ok.Enabled == d)
						{
							Btn2Ok.Focus();
						}
						else if (Btn2Annuler.Enabled == d)
						{
							Btn2Annuler.Focus();
						}
						else
						{
							TextBox2Leurre.Focus();
						}
						break;
					case 6:
					case 9:
						TextBox4texte.Focus();
						break;
					case 7:
					case 8:
					case 12:
						ACTIVEBTN5(VG_FNumSaisi);
						break;
					case 10:
					case 13:
						if (ListView6.Items.Count > 0)
						{
							if (ListView6.SelectedIndices.Count > 0)
							{
								ListView6.EnsureVisible(ListView6.SelectedIndices[0]);
								ListView6.Items[ListView6.SelectedIndices[0]].Focused = true;
							}
							if (VG_FOptionDiv == 0)
							{
								ListView6.Focus();
							}
							else if (VG_FOptionDiv == 1)
							{
								Btn6Annuler.Focus();
							}
							else if (VG_FOptionDiv == 2)
							{
								Btn6Ok.Focus();
							}
						}
						else
						{
							Btn6Annuler.Focus();
						}
						VG_FOptionDiv = 0;
						break;
					case 11:
					case 14:
						if (VG_FOptionDiv == 1)
						{
							Btn7Non.Focus();
						}
						else if (VG_FOptionDiv == 2)
						{
							Btn7Annuler.Focus();
						}
						else
						{
							Btn7Oui.Focus();
						}
						VG_FOptionDiv = 0;
						break;
					default:
						break;
				}
			} 
		}
		// ----------------------------
		// 3 info fermeture
		// ----------------------------
		private void Timer3ferme_Tick(object sender, System.EventArgs e)
		{
			// One-shot timer: it disables itself and resets the interval to 1 before closing.
			// Closing sets Cancel on the shared FboitesDiverses.formdivmsg instance, not on this
			// form, and clears the shared flag for a pending timer. Any exception raised while
			// doing so is ignored.
			try {
				Timer3ferme.Enabled = false;
				Timer3ferme.Interval = 1;
				FboitesDiverses.VG_GFormdivmsgtimerencours = false;
				if (FboitesDiverses.formdivmsg != null)
				{
					FboitesDiverses.formdivmsg.DialogResult = DialogResult.Cancel;
				}
			} catch (Exception) {
			}
		}
		// ----------------------------
		// 4 texte long
		// ----------------------------
		private void TextBox4texte_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// The long-text panel gives no OK result: Enter and Escape both close it as a cancel.
			if (e.KeyChar == Convert.ToChar(13) || e.KeyChar == Convert.ToChar(27))
			{
				e.Handled = true;
				DIALOGFERME(Convert.ToChar(27));
			}
		}
		// ----------------------------
		// 5 multi bouton
		// ----------------------------
		private void Btn5Annuler_Click(object sender, System.EventArgs e)
		{
			// Annuler on Panneau5 sets DialogResult.OK, not Cancel. Callers recognise the cancel
			// from VG_FNumSaisi 0 and VG_FListeSaisi "\0".
			VG_FNumSaisi = 0;
			VG_FListeSaisi = '\0'.ToString();
			DialogResult = DialogResult.OK;
		}
		private void Btn5Annuler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool n = true;
			int  i = -1;
			bool d;
			// The flag is true only for type 7 and is passed as the first argument of
			// BTNOULABELEXISTE, which selects how the lookup is done.
			if (VG_FPanneauChoix == 7)
			{
				d = true;
			}
			else
			{
				d = false;
			}
			i = -1;
			string s = "";
			switch (e.KeyChar)
			{
				// Enter on Annuler, when VG_GEnterValide allows it, returns the cancel values 0
				// and "\0".
				case '\r':
					e.Handled = true;
					if (FboitesDiverses.VG_GEnterValide == n)
					{
						i = 0;
						s = '\0'.ToString();
					}
					break;
				// Escape cancels unless strict mode is on and Annuler is hidden; in that case the
				// user must choose an entry.
				case '\x001b':
					if (VG_FStrict == false)
					{
						i = 0;
						s = '\0'.ToString();
					}
					else if (Btn5Annuler.Visible == n)
					{
						i = 0;
						s = '\0'.ToString();
					}
					break;
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					// A digit key looks up the item with that number. For check boxes (type 12)
					// the lookup is done but i stays -1, so the dialog stays open; for types 7/8
					// the number found becomes the result.
					if (VG_FPanneauChoix == 12)
					{
						FboitesDiverses.BTNOULABELEXISTE(d, Panneau5, System.Convert.ToString(e.KeyChar), true, false);
					}
					else
					{
						i = FboitesDiverses.BTNOULABELEXISTE(d, Panneau5, System.Convert.ToString(e.KeyChar), true, false);
					}
					break;
			}
			// Any value other than -1 is a final answer, either 0 for cancel or an item number,
			// and it closes the dialog.
			if (i != -1)
			{
				e.Handled = true;
				VG_FNumSaisi = i;
				VG_FListeSaisi = s;
				DialogResult = DialogResult.OK;
			}
		}
		private void Btn5Valider_Click(object sender, System.EventArgs e)
		{
			// Type 8 returns the number of the checked radio button; a result of -1 from
			// CHECKEDBTN5 keeps the dialog open.
			if (VG_FPanneauChoix == 8)
			{
				int intA = FboitesDiverses.CHECKEDBTN5(Panneau5);
				if (intA != -1)
				{
					VG_FNumSaisi = intA;
					DialogResult = DialogResult.OK;
				}
			}
			else if (VG_FPanneauChoix == 12)
			{
				// Type 12 returns the list built by CHECKEDLISTEBTN5; when that list equals "\0"
				// the dialog stays open.
				string strA = FboitesDiverses.CHECKEDLISTEBTN5(Panneau5);
				if (System.String.CompareOrdinal(strA, '\0'.ToString()) != 0)
				{
					VG_FListeSaisi = strA;
					DialogResult = DialogResult.OK;
				}
			}
		}
		private void Btn5Valider_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool n = true;
			// Valider exists only for types 8 and 12, so this handler does nothing for other
			// types.
			if (VG_FPanneauChoix == 8 || VG_FPanneauChoix == 12)
			{
				int  i = -1;
				string s = "";
				switch (e.KeyChar)
				{
					case '\r':
						e.Handled = true;
						if (FboitesDiverses.VG_GEnterValide == n)
						{
							if (VG_FPanneauChoix == 8)
							{
								i = FboitesDiverses.CHECKEDBTN5(Panneau5);
							}
							else
							{
								s = FboitesDiverses.CHECKEDLISTEBTN5(Panneau5);
								if (System.String.CompareOrdinal(s, '\0'.ToString()) != 0)
								{
									// i is set to 1 only so that the shared exit below runs. For
									// type 12 the real answer is the list in s, and VG_FNumSaisi
									// becomes 1.
									i = 1;
								}
							}
						}
						break;
					case '\x001b':
						if (VG_FStrict == false)
						{
							i = 0;
							s = '\0'.ToString();
						}
						else if (Btn5Annuler.Visible == n)
						{
							i = 0;
							s = '\0'.ToString();
						}
						break;
					case '1':
					case '2':
					case '3':
					case '4':
					case '5':
					case '6':
					case '7':
					case '8':
					case '9':
						if (VG_FPanneauChoix == 12)
						{
							// Here the lookup flag is always false, because Valider is never shown
							// for type 7.
							FboitesDiverses.BTNOULABELEXISTE(false, Panneau5, System.Convert.ToString(e.KeyChar), true, false);
						}
						else
						{
							i = FboitesDiverses.BTNOULABELEXISTE(false, Panneau5, System.Convert.ToString(e.KeyChar), true, false);
						}
						break;
				}
				if (i != -1)
				{
					e.Handled = true;
					VG_FNumSaisi = i;
					VG_FListeSaisi = s;
					DialogResult = DialogResult.OK;
				}
			}
		}
		// ----------------------------
		// 5 divers
		// ----------------------------
		private void FormBoitesDiverses_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			bool d = true;
			System.Drawing.Graphics graPh = e.Graphics;
			// With a frame, a one-pixel black border is drawn around the window and around the
			// title strip; without one, only a line under the title. Width - 1 and Height - 1 are
			// used because DrawRectangle covers width + 1 pixels.
			if (VG_FAvecCadre == d)
			{
				graPh.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 0, (Width - 1), (Height - 1));
				if (LabelTitre.Visible == d)
				{
					graPh.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 0, (Width - 1), (LabelTitre.Height + 1));
				}
			}
			else
			{
				graPh.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, LabelTitre.Height, Width, LabelTitre.Height);
			}
		}
		// ----------------------------
		// 6 multi items
		// ----------------------------
		private void Btn6Annuler_Click(object sender, System.EventArgs e)
		{
			// Both list modes close with OK: type 13 returns "\0" and type 10 returns -1 as the
			// cancel markers.
			if (VG_FPanneauChoix == 13)
			{
				VG_FListeSaisi = ('\0').ToString();
				DialogResult = DialogResult.OK;
			}
			else if (VG_FPanneauChoix == 10)
			{
				VG_FNumSaisi = -1;
				DialogResult = DialogResult.OK;
			}
		}
		private void Btn6Ok_Click(object sender, System.EventArgs e)
		{
			if (VG_FPanneauChoix == 13)
			{
				// Type 13 returns every row, in its current order, as "text,rank" pairs joined by
				// ';'. Rows A/1 and B/0 give "A,1;B,0", and an empty list gives "\0".
				int  i = 0;
				int  n = ListView6.Items.Count;
				int  m = n - 1;
				if (n == 0)
				{
					VG_FListeSaisi = ('\0').ToString();
				}
				else
				{
					VG_FListeSaisi = "";
					string strA = "";
					string strB = "";
					for (i = 0; i <= (m); i++)
					{
						strA = ListView6.Items[i].Text;
						strB = ListView6.Items[i].SubItems[1].Text;
						// A separator is added before every pair except the first.
						if (System.String.CompareOrdinal(VG_FListeSaisi, "") != 0)
						{
							VG_FListeSaisi += ';'.ToString();
						}
						VG_FListeSaisi = (VG_FListeSaisi + strA + ',' + strB);
					}
				}
				DialogResult = DialogResult.OK;
			}
			else if (VG_FPanneauChoix == 10)
			{
				// In type 10 Ok returns 0, which differs from a row choice: a chosen row returns
				// its 1-based position.
				VG_FNumSaisi = 0;
				DialogResult = DialogResult.OK;
			}
		}
		private void Btn6Annuler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool d = true;
			// Every key press on this button is marked handled; only Enter (when VG_GEnterValide
			// allows it) and Escape do anything.
			e.Handled = true;
			if (e.KeyChar == Convert.ToChar(13))
			{
				if (FboitesDiverses.VG_GEnterValide == d)
				{
					Btn6Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (e.KeyChar == Convert.ToChar(27))
			{
				Btn6Annuler_Click(sender, System.EventArgs.Empty);
			}
		}
		private void Btn6Ok_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool d = true;
			if (e.KeyChar == Convert.ToChar(13))
			{
				e.Handled = true;
				if (FboitesDiverses.VG_GEnterValide == d)
				{
					Btn6Ok_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (e.KeyChar == Convert.ToChar(27))
			{
				Btn6Annuler_Click(sender, System.EventArgs.Empty);
			}
		}
		private void ListView6_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool d = true;
			// Enter in type 10 returns the selected row as a 1-based number, and nothing happens
			// when no row is selected. In type 13, Enter in the list does nothing.
			if (e.KeyChar == Convert.ToChar(13))
			{
				e.Handled = true;
				if (VG_FPanneauChoix == 10)
				{
					if (FboitesDiverses.VG_GEnterValide == d)
					{
						int  num10 = 0;
						if (ListView6.SelectedIndices.Count > 0)
						{
							num10 = ListView6.SelectedIndices[0] + 1;
						}
						else
						{
							num10 = 0;
						}
						if (num10 > 0)
						{
							VG_FNumSaisi = num10;
							DialogResult = DialogResult.OK;
						}
					}
				}
			}
			else if (e.KeyChar == Convert.ToChar(27))
			{
				Btn6Annuler_Click(sender, System.EventArgs.Empty);
			}
		}
		private void ListView6_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			bool d = true;
			// Ignored while AFFICHEFORM fills the list. When no row is selected any more,
			// restoring a selection is deferred to Timer6Positem instead of being done inside this
			// event.
			if (VG_Finitform != d)
			{
				if (ListView6.Items.Count > 0)
				{
					int  num9 = 0;
					if (ListView6.SelectedIndices.Count > 0)
					{
						num9 = ListView6.SelectedIndices[0] + 1;
					}
					else
					{
						num9 = 0;
					}
					if (num9 == 0)
					{
						Timer6Positem.Interval = 10;
						Timer6Positem.Enabled = true;
					}
					else
					{
						// Remembers the last selected row, 1-based, so the timer can select it
						// again.
						VG_Fdernpositem = num9;
					}
				}
				else
				{
					VG_Fdernpositem = 0;
				}
			}
		}
		private void Timer6Positem_Tick(object sender, System.EventArgs e)
		{
			bool n = true;
			int  i = 0;
			int  nnum9 = 0;
			int  nnum10 = 0;
			int  m = 0;
			// Disabled first so that the restore runs once per start.
			Timer6Positem.Enabled = false;
			if (ListView6.Items.Count > 0)
			{
				if (ListView6.SelectedIndices.Count > 0)
				{
					nnum9 = ListView6.SelectedIndices[0] + 1;
				}
				else
				{
					nnum9 = 0;
				}
				// Acts only if the list is still without a selection when the timer fires. It
				// selects the remembered row when that row is in range and the last row otherwise.
				// Example: 5 rows, remembered 3, selects index 2; if the list had shrunk to 2
				// rows, it selects index 1.
				if (nnum9 == 0)
				{
					if (VG_Fdernpositem > 0 && VG_Fdernpositem <= ListView6.Items.Count)
					{
						nnum9 = VG_Fdernpositem;
					}
					else
					{
						nnum9 = ListView6.Items.Count;
					}
					nnum10 = (ListView6.Items.Count - 1);
					for (i = 0; i <= nnum10; i++)
					{
						if (ListView6.Items[i].Selected == n)
						{
							ListView6.Items[i].Selected = false;
						}
					}
					m = (nnum9 - 1);
					ListView6.EnsureVisible(m);
					ListView6.Items[m].Selected = true;
					ListView6.EnsureVisible(m);
					VG_Fdernpositem = nnum9;
				}
			}
		}
		private void ListView6_Click(object sender, System.EventArgs e)
		{
			bool d = true;
			if (VG_Finitform != d)
			{
				// A single tap picks a row in type 10 only when TPPDA() is true and Enter
				// validation is off; otherwise choosing a row needs Enter or a double click.
				if (fgeneral.TPPDA() == d)
				{
					if (FboitesDiverses.VG_GEnterValide == false)
					{
						if (VG_FPanneauChoix == 10)
						{
							int  num10 = 0;
							if (ListView6.SelectedIndices.Count > 0)
							{
								num10 = ListView6.SelectedIndices[0] + 1;
							}
							else
							{
								num10 = 0;
							}
							if (num10 > 0)
							{
								VG_FNumSaisi = num10;
								DialogResult = DialogResult.OK;
							}
						}
					}
				}
			}
		}
		// ----------------------------
		// 2 texte
		// ----------------------------
		private void TextBox2texte_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			bool n = false;
			// The raw key code is mapped by TOUCHEACTION to one of the action codes listed below;
			// unknown keys produce a code that matches none of the branches.
			int tstint = (fgeneral.TOUCHEACTION(((ushort) e.KeyValue)));
			// Err : 0 Selection
			// 1 Sip, 2 Esc, 3 backspace, 4 Tab, 5 Raz
			// 21 : Special msg
			if (tstint == 1)
			{
				n = true;
				PictureBox2Sip_Click(this, System.EventArgs.Empty);
			}
			else if (tstint == 2)
			{
				n = true;
				// Actions 2, 3 and 4 are sent again as Escape, Backspace and Tab characters
				// through ENVOITOUCHE, so the KeyPress handlers process them like typed keys.
				fgeneral.ENVOITOUCHE(Convert.ToChar(27));
			}
			else if (tstint == 3)
			{
				n = true;
				fgeneral.ENVOITOUCHE(Convert.ToChar(8));
			}
			else if (tstint == 4)
			{
				n = true;
				fgeneral.ENVOITOUCHE(Convert.ToChar(9));
			}
			else if (tstint == 5)
			{
				n = true;
				TextBox2texte.Text = "";
			}
			else if (tstint == 21)
			{
				n = true;
				fgeneral.TOUCHEENVOISPECIALMSG();
			}
			// Only keys that matched an action are marked handled; all other keys reach the box
			// normally.
			if (n == true)
			{
				e.Handled = true;
			}
		}
		/// <summary>
		/// This KeyDown handler and the ones that follow share the same body: TOUCHETESTE decides
		/// from the key code whether the key is consumed.
		/// </summary>
		private void Btn1Annuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn1Ok_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn2Annuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn2Ok_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void TextBox4texte_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn5Annuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn5Valider_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn6Annuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn6Ok_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void ListView6_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn7Oui_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn7Non_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn7Annuler_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		// ----------------------------
		// Clic panneau 7
		// ----------------------------
		private void Btn7Annuler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool d=true;
			// Every key is consumed. Apart from Enter and Escape, a letter can trigger Oui or Non
			// by matching the upper-cased first letter of the button caption.
			e.Handled = true;
			if (e.KeyChar == Convert.ToChar(13))
			{
				if (FboitesDiverses.VG_GEnterValide == d)
				{
					Btn7Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (e.KeyChar == Convert.ToChar(27))
			{
				Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string StrA = System.Convert.ToString(fgeneral.UPCASECHAR(e.KeyChar));
				string StrB = "";
				if (System.String.CompareOrdinal(Btn7Oui.Text, "") != 0)
				{
					StrB = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Oui.Text[0]));
				}
				else
				{
					StrB = "";
				}
				string StrC = "";
				if (System.String.CompareOrdinal(Btn7Non.Text, "") != 0)
				{
					StrC = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Non.Text[0]));
				}
				else
				{
					StrC = "";
				}
				// The shortcut works only when the two first letters differ. With "Oui"/"Non",
				// pressing 'n' chooses Non; with two captions starting with the same letter,
				// letters do nothing.
				if (System.String.CompareOrdinal(StrB, StrC) != 0)
				{
					if (System.String.CompareOrdinal(StrA, StrB) == 0)
					{
						Btn7Oui_Click(sender, System.EventArgs.Empty);
					}
					else if (System.String.CompareOrdinal(StrA, StrC) == 0)
					{
						Btn7Non_Click(sender, System.EventArgs.Empty);
					}
				}
			}
		}
		private void Btn7Oui_Click(object sender, System.EventArgs e)
		{
			// Character 13 gives DialogResult.OK, 27 Cancel, 'N' (78) No and 'A' (65) Abort;
			// DIALOGFERME maps these codes to dialog results.
			DIALOGFERME(Convert.ToChar(13));
		}
		private void Btn7Annuler_Click(object sender, System.EventArgs e)
		{
			DIALOGFERME(Convert.ToChar(27));
		}
		private void Btn7Non_Click(object sender, System.EventArgs e)
		{
			DIALOGFERME(Convert.ToChar(78));
		}
		private void Btn7Non_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool n = true;
			// Works like the Annuler handler, with a three-way check that includes the Autre
			// caption when that button is visible (type 14).
			e.Handled = true;
			if (e.KeyChar == Convert.ToChar(13))
			{
				if (FboitesDiverses.VG_GEnterValide == n)
				{
					Btn7Non_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (e.KeyChar == Convert.ToChar(27))
			{
				Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string StrA = System.Convert.ToString(fgeneral.UPCASECHAR(e.KeyChar));
				string StrB = "";
				if (System.String.CompareOrdinal(Btn7Oui.Text, "") != 0)
				{
					StrB = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Oui.Text[0]));
				}
				else
				{
					StrB = "";
				}
				string StrC = "";
				if (System.String.CompareOrdinal(Btn7Non.Text, "") != 0)
				{
					StrC = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Non.Text[0]));
				}
				else
				{
					StrC = "";
				}
				string StrD = "";
				if (Btn7Autre.Visible == n)
				{
					if (System.String.CompareOrdinal(Btn7Autre.Text, "") != 0)
					{
						StrD = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Autre.Text[0]));
					}
					else
					{
						StrD = "";
					}
				}
				else
				{
					StrD = "";
				}
				// A letter acts only when it matches exactly one of the captions. With "Oui",
				// "Non" and "Nouveau", 'n' matches Non and Nouveau, so nothing happens.
				if (System.String.CompareOrdinal(StrA, StrB) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrC) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrD) != 0)
						{
							Btn7Oui_Click(sender, System.EventArgs.Empty);
						}
					}
				}
				else if (System.String.CompareOrdinal(StrA, StrC) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrB) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrD) != 0)
						{
							Btn7Non_Click(sender, System.EventArgs.Empty);
						}
					}
				}
				else if (System.String.CompareOrdinal(StrA, StrD) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrB) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrC) != 0)
						{
							Btn7Autre_Click(sender, System.EventArgs.Empty);
						}
					}
				}
			}
		}
		private void Btn7Oui_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool n = true;
			// Same three-way first-letter shortcut as on Non, applied while Oui has focus.
			e.Handled = true;
			if (e.KeyChar == Convert.ToChar(13))
			{
				if (FboitesDiverses.VG_GEnterValide == n)
				{
					Btn7Oui_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (e.KeyChar == Convert.ToChar(27))
			{
				Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string StrA = System.Convert.ToString(fgeneral.UPCASECHAR(e.KeyChar));
				string StrB = "";
				if (System.String.CompareOrdinal(Btn7Oui.Text, "") != 0)
				{
					StrB = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Oui.Text[0]));
				}
				else
				{
					StrB = "";
				}
				string StrC = "";
				if (System.String.CompareOrdinal(Btn7Non.Text, "") != 0)
				{
					StrC = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Non.Text[0]));
				}
				else
				{
					StrC = "";
				}
				string StrD = "";
				if (Btn7Autre.Visible == n)
				{
					if (System.String.CompareOrdinal(Btn7Autre.Text, "") != 0)
					{
						StrD = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Autre.Text[0]));
					}
					else
					{
						StrD = "";
					}
				}
				else
				{
					StrD = "";
				}
				if (System.String.CompareOrdinal(StrA, StrB) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrC) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrD) != 0)
						{
							Btn7Oui_Click(sender, System.EventArgs.Empty);
						}
					}
				}
				else if (System.String.CompareOrdinal(StrA, StrC) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrB) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrD) != 0)
						{
							Btn7Non_Click(sender, System.EventArgs.Empty);
						}
					}
				}
				else if (System.String.CompareOrdinal(StrA, StrD) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrB) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrC) != 0)
						{
							Btn7Autre_Click(sender, System.EventArgs.Empty);
						}
					}
				}
			}
		}
		private void LabelTitre_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Records where the title bar was pressed, relative to the label, as the drag origin.
			VG_FXorig = e.X;
			VG_FYorig = e.Y;
		}
		private void LabelTitre_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			VG_FXorig = -1;
			VG_FYorig = -1;
		}
		private void LabelTitre_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (fgeneral.TPPDA() == false)
			{
				// Dragging from the title label works only when TPPDA() is false. The label moves
				// with the form, so e.X - VG_FXorig stays the mouse shift. Pressing at (50,10) and
				// moving to (60,12) moves the window 10 right and 2 down.
				if (VG_FXorig != -1 && VG_FYorig != -1)
				{
					Left = Left + e.X - VG_FXorig;
					Top = Top + e.Y - VG_FYorig;
				}
			}
		}
		private void FormBoitesDiverses_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			bool w = true;
			// On the TPPDA() true path, a press on the form surface starts a drag only when it
			// falls inside the title label rectangle; any other press clears the origin.
			if (fgeneral.TPPDA() == w)
			{
				if (LabelTitre.Visible == w)
				{
					int  X = e.X;
					int  Y = e.Y;
					int  num5 = LabelTitre.Top;
					int  num6 = LabelTitre.Top + LabelTitre.Height;
					if (Y >= num5 && Y <= num6)
					{
						int  num7 = LabelTitre.Left;
						int  num8 = LabelTitre.Left + LabelTitre.Width;
						if (X >= num7 && X <= num8)
						{
							VG_FXorig = X;
							VG_FYorig = Y;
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
			else
			{
				VG_FXorig = -1;
				VG_FYorig = -1;
			}
		}
		private void FormBoitesDiverses_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			VG_FXorig = -1;
			VG_FYorig = -1;
		}
		private void FormBoitesDiverses_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Moves the window only when the pointer has moved more than 4 pixels on either axis.
			// Origin (20,5) to (23,7) gives 3 and 2, so nothing moves; (26,5) gives 6, so the
			// window moves by (6,0).
			if (VG_FXorig != -1 && VG_FYorig != -1)
			{
				int PX;
				int PY;
				int Xaf = Left;
				int Yaf = Top;
				int  num4 = Xaf + e.X - VG_FXorig;
				int  num5 = Yaf + e.Y - VG_FYorig;
				PX = num4 - Xaf;
				PY = num5 - Yaf;
				if (PX < 0)
				{
					PX *= -1;
				}
				if (PY < 0)
				{
					PY *= -1;
				}
				if (PX > 4 || PY > 4)
				{
					Top = num5;
					Left = num4;
				}
			}
		}
		private void Btn2Annuler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			// Tab passes through; Enter (when VG_GEnterValide allows it) and Escape both cancel.
			bool b = true;
			if (e.KeyChar != Convert.ToChar(9))
			{
				e.Handled = true;
				if (e.KeyChar == Convert.ToChar(13))
				{
					if (FboitesDiverses.VG_GEnterValide == b)
					{
						Btn2Annuler_Click(sender, System.EventArgs.Empty);
					}
				}
				else if (e.KeyChar == Convert.ToChar(27))
				{
					Btn2Annuler_Click(sender, System.EventArgs.Empty);
				}
			}
		}
		/// <summary>
		/// Toggles the active state of the selected row in type 13. SubItems[1] holds "0" for an
		/// inactive row and a rank otherwise. Rows are moved so that active rows stay together at
		/// the top and inactive rows below them. The row's Text and SubItems[2] move with it.
		/// </summary>
		private void Btn6Hors_Click(object sender, System.EventArgs e)
		{
			if (VG_FPanneauChoix == 13)
			{
				int k = ListView6.Items.Count;
				if (k > 0)
				{
					// un sélect ?
					if (ListView6.SelectedIndices.Count > 0)
					{
						int i = ListView6.SelectedIndices[0];
						string strA = ListView6.Items[i].SubItems[1].Text;
						string strB = ListView6.Items[i].Text;
						string strC = ListView6.Items[i].SubItems[2].Text;
						if (k > 1)
						{
							// A row becomes inactive in place when it is last or the next row is
							// already inactive. Otherwise it is moved to the end of the list.
							if (System.String.CompareOrdinal(strA, "0") != 0)
							{
								if (i == (k - 1))
								{
									ListView6.Items[i].SubItems[1].Text = "0";
								}
								else
								{
									if (System.String.CompareOrdinal(ListView6.Items[(i + 1)].SubItems[1].Text, "0") == 0)
									{
										ListView6.Items[i].SubItems[1].Text = "0";
									}
									else
									{
										// renumérotation des suivants actifs puis déplacement en fin de liste
										int  m = 0;
										// Before the move, each active row after it is given its
										// own index as rank, which equals its 1-based position
										// once it has moved up by one. For A1,B2,C3,D0 with A
										// selected, B and C get "1" and "2", the rows shift up,
										// and the result is B1,C2,D0,A0.
										int  jj = 0;
										for (jj = ((i + 1)); jj <= ((k - 1)); jj++)
										{
											if (System.String.CompareOrdinal(ListView6.Items[jj].SubItems[1].Text, "0") != 0)
											{
												ListView6.Items[jj].SubItems[1].Text = (jj).ToString();
											}
											else
											{
												break;
											}
										}
										// on remonte
										for (m = i; m <= (k - 2); m++)
										{
											// Copies every row below the selected one up by one
											// place; the saved values of the selected row are then
											// written into the last slot.
											ListView6.Items[m].Text = ListView6.Items[(m + 1)].Text;
											ListView6.Items[m].SubItems[1].Text = ListView6.Items[(m + 1)].SubItems[1].Text;
											ListView6.Items[m].SubItems[2].Text = ListView6.Items[(m + 1)].SubItems[2].Text;
										}
										ListView6.Items[(k - 1)].Text = strB;
										ListView6.Items[(k - 1)].SubItems[1].Text = "0";
										ListView6.Items[(k - 1)].SubItems[2].Text = strC;
										ListView6.EnsureVisible((k - 1));
										ListView6.Items[(k - 1)].Selected = true;
										ListView6.Items[i].Selected = false;
										ListView6.Items[i].Focused = false;
									}
								}
							}
							else
							{
								// inactif : on le rétablit en remontant
								if (i == 0)
								{
									// A single inactive row at the top becomes active with rank 1
									// in place.
									ListView6.Items[i].SubItems[1].Text = "1";
								}
								else
								{
									// on remonte jusqu'à la premiere occasion d'un 0, sinon
									// remontée à fond
									int num11=-1;
									// num11 ends on the last row of the active block at the top,
									// or stays -1 when row 0 is inactive.
									for (int jj = 0; jj <= ((i - 1)); jj++)
									{
										if (System.String.CompareOrdinal(ListView6.Items[jj].SubItems[1].Text, "0") != 0)
										{
											num11 = jj;
										}
										else
										{
											break;
										}
									}
									if (num11 < 0)
									{
										// With no active block, the rows above move down one place
										// and the reactivated row goes to the top with rank "1".
										for (int jj = (i - 1); jj >= 0; jj += -1)
										{
											ListView6.Items[(jj + 1)].Text = ListView6.Items[jj].Text;
											ListView6.Items[(jj + 1)].SubItems[1].Text = ListView6.Items[jj].SubItems[1].Text;
											ListView6.Items[(jj + 1)].SubItems[2].Text = ListView6.Items[jj].SubItems[2].Text;
										}
										ListView6.Items[0].Text = strB;
										ListView6.Items[0].SubItems[1].Text = "1";
										ListView6.Items[0].SubItems[2].Text = strC;
										ListView6.EnsureVisible(0);
										ListView6.Items[0].Selected = true;
										ListView6.Items[i].Selected = false;
										ListView6.Items[i].Focused = false;
									}
									else if ((num11 + 1) == i)
									{
										// The row directly follows the active block, so it only
										// gets rank i + 1 in place.
										int num10 = i + 1;
										ListView6.Items[i].SubItems[1].Text = num10.ToString();
									}
									else
									{
										// Otherwise the inactive rows between the block and the
										// selection move down one place, and the row is placed
										// just after the block with rank num11 + 2. For A1,B0,C0
										// with C selected, the result is A1,C2,B0.
										for (int jj = (i - 1); jj >= (num11 + 1); jj += -1)
										{
											ListView6.Items[(jj + 1)].Text = ListView6.Items[jj].Text;
											ListView6.Items[(jj + 1)].SubItems[1].Text = ListView6.Items[jj].SubItems[1].Text;
											ListView6.Items[(jj + 1)].SubItems[2].Text = ListView6.Items[jj].SubItems[2].Text;
										}
										num11++;
										ListView6.Items[num11].Text = strB;
										int num10 = num11 + 1;
										ListView6.Items[num11].SubItems[1].Text = num10.ToString();
										ListView6.Items[num11].SubItems[2].Text = strC;
										ListView6.EnsureVisible(num11);
										ListView6.Items[num11].Selected = true;
										ListView6.Items[i].Selected = false;
										ListView6.Items[i].Focused = false;
									}
								}
							}
						}
						else
						{
							// 1 seul item
							if (System.String.CompareOrdinal(strA, "0") == 0)
							{
								// With a single row there is nothing to reorder: its state just
								// switches between "0" and "1".
								ListView6.Items[i].SubItems[1].Text = "1";
							}
							else
							{
								ListView6.Items[i].SubItems[1].Text = "0";
							}
						}
					}
					else
					{
						// pas de selection
						fgeneral.BEEPERR();
					}
					// Focus goes back to the list so that the user can continue with the keyboard.
					ListView6.Focus();
				}
				else
				{
					// bouton actif normalement pas possible
					fgeneral.BEEPERR();
					Btn6Annuler.Focus();
				}
			}
		}
		private void Btn6Plus_Click(object sender, System.EventArgs e)
		{
			// Moves the selected row one place down; Btn6Moins moves it one place up.
			DEPLACER6(true);
		}
		private void Btn6Moins_Click(object sender, System.EventArgs e)
		{
			DEPLACER6(false);
		}
		private void PictureBoxFerme_Click(object sender, System.EventArgs e)
		{
			// The close box gives the same result as Escape.
			DIALOGFERME(Convert.ToChar(27));
		}
		private void Btn7Autre_Click(object sender, System.EventArgs e)
		{
			// Autre closes with DialogResult.Abort through code 'A'.
			DIALOGFERME(Convert.ToChar(65));
		}
		private void Btn7Autre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		private void Btn7Autre_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool n = true;
			// Same shortcut rules as the other panel 7 buttons. Here the Autre caption is read
			// without checking whether the button is visible.
			e.Handled = true;
			if (e.KeyChar == Convert.ToChar(13))
			{
				if (FboitesDiverses.VG_GEnterValide == n)
				{
					Btn7Autre_Click(sender, System.EventArgs.Empty);
				}
			}
			else if (e.KeyChar == Convert.ToChar(27))
			{
				Btn7Annuler_Click(sender, System.EventArgs.Empty);
			}
			else
			{
				string StrA = System.Convert.ToString(fgeneral.UPCASECHAR(e.KeyChar));
				string StrB = "";
				if (System.String.CompareOrdinal(Btn7Oui.Text, "") != 0)
				{
					StrB = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Oui.Text[0]));
				}
				else
				{
					StrB = "";
				}
				string StrC = "";
				if (System.String.CompareOrdinal(Btn7Non.Text, "") != 0)
				{
					StrC = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Non.Text[0]));
				}
				else
				{
					StrC = "";
				}
				string StrD = "";
				if (System.String.CompareOrdinal(Btn7Autre.Text, "") != 0)
				{
					StrD = System.Convert.ToString(fgeneral.UPCASECHAR(Btn7Autre.Text[0]));
				}
				else
				{
					StrD = "";
				}
				if (System.String.CompareOrdinal(StrA, StrB) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrC) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrD) != 0)
						{
							Btn7Oui_Click(sender, System.EventArgs.Empty);
						}
					}
				}
				else if (System.String.CompareOrdinal(StrA, StrC) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrB) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrD) != 0)
						{
							Btn7Non_Click(sender, System.EventArgs.Empty);
						}
					}
				}
				else if (System.String.CompareOrdinal(StrA, StrD) == 0)
				{
					if (System.String.CompareOrdinal(StrA, StrB) != 0)
					{
						if (System.String.CompareOrdinal(StrA, StrC) != 0)
						{
							Btn7Autre_Click(sender, System.EventArgs.Empty);
						}
					}
				}
			}
		}
		private void TextBox2Leurre_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The decoy box consumes every key. It forwards KeyDown to TOUCHETESTE only on panel 2
			// while the real entry box is disabled.
			e.Handled = true;
			if (VG_FPanneauChoix == 2 || VG_FPanneauChoix == 4)
			{
				if (TextBox2texte.Enabled == false)
				{
					e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
				}
			}
		}
		private void TextBox2Leurre_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool d = true;
			e.Handled = true;
			// When the decoy holds focus, Enter runs the same validation as Ok and Escape cancels.
			if (VG_FPanneauChoix == 2 || VG_FPanneauChoix == 4)
			{
				if (TextBox2texte.Enabled == false)
				{
					if (e.KeyChar == Convert.ToChar(13))
					{
						e.Handled = true;
						if (PANNEAU2OK() == d)
						{
							DIALOGFERME(Convert.ToChar(13));
						}
						else
						{
							fgeneral.BEEPSYSTEME(2);
						}
					}
					else if (e.KeyChar == Convert.ToChar(27))
					{
						e.Handled = true;
						DIALOGFERME(Convert.ToChar(27));
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool Disposing )
		{
			// The designer container owns the two timers, so disposing it stops and releases them.
			if( Disposing )
			{
			if (components != null) 
			{
				components.Dispose();
			}
			}
			base.Dispose( Disposing );
		}
		/// <summary>
		/// Methodes
		/// </summary>
		#region Methodes
		// ----------------------------
		// Methodes panneau 1
		// ----------------------------
		internal void DIALOGFERME(char car)
		{
			bool b = true;
			// Single exit for most panels; the character selects the result. Codes not listed here
			// are ignored, and the dialog stays open. fgeneral.SIP(false) is called before every
			// close.
			switch (car)
			{
				case '\r':
					fgeneral.SIP(false);
					// Cleared first so that a failed range test leaves no text result.
					VG_FTexteSaisi = "";
					if (VG_FPanneauChoix == 4)
					{
						// For type 4, a range is enforced only when at least one bound is
						// non-zero. When VALMINMAXCOMP rejects the text, it is selected again, a
						// beep sounds and the dialog stays open.
						if (VG_FValMinSaisie != 0 || VG_FValMaxSaisie != 0)
						{
							if(FboitesDiverses.VALMINMAXCOMP(TextBox2texte.Text, VG_FValMinSaisie, VG_FValMaxSaisie) == b)
							{
								VG_FTexteSaisi = TextBox2texte.Text;
								DialogResult = DialogResult.OK;
							}
							else
							{
								fgeneral.EDITSELECT(TextBox2texte);
								fgeneral.BEEPSYSTEME(2);
							}
						}
						else
						{
							VG_FTexteSaisi = TextBox2texte.Text;
							DialogResult = DialogResult.OK;
						}
					}
					else
					{
						VG_FTexteSaisi = TextBox2texte.Text;
						DialogResult = DialogResult.OK;
					}
					break;
				case '\x001b':
					fgeneral.SIP(false);
					// Cancel resets all three result fields, so a caller never sees values left
					// over from an earlier answer.
					VG_FTexteSaisi =  ("");
					VG_FNumSaisi = 0;
					VG_FListeSaisi = '\0' .ToString();
					DialogResult = DialogResult.Cancel;
					break;
				case 'N':
					fgeneral.SIP(false);
					VG_FTexteSaisi = ("");
					DialogResult = DialogResult.No;
					break;
				case 'A':
					fgeneral.SIP(false);
					VG_FTexteSaisi = ("");
					DialogResult = DialogResult.Abort;
					break;
			}
		}
		internal bool PANNEAU2OK()
		{
			// Returns whether panel 2 may close with OK. Type codes other than 2 and 4 always get
			// false.
			bool NResult = false;
			switch(VG_FPanneauChoix)
			{
				case 2:
					string StrA = fgeneral.UPCASESTR(TextBox2texte.Text);
					if (System.String.CompareOrdinal(StrA, VG_FMotDepasse) == 0)
					{
						NResult = true;
					}
					else if (System.String.CompareOrdinal(VG_FMotDepasseSav, "") != 0)
					{
						if (System.String.CompareOrdinal(StrA, VG_FMotDepasseSav) == 0)
						{
							NResult = true;
						}
					}
					// A wrong text is erased so the user starts again. This raises TextChanged on
					// an empty box, which closes the dialog only if the empty text matches an
					// expected value.
					if (NResult == false)
					{
						TextBox2texte.Text = "";
					}
					break;
				case 4:
					// Length test for type 4: with a minimum of 3, "ab" fails and "abc" passes. A
					// null Text counts as length 0.
					if (VG_FMinSaisie == 0)
					{
						NResult = true;
					}
					else
					{
						string strsaisie = TextBox2texte.Text;
						int tstint = ((strsaisie == null) ? 0 : strsaisie.Length);
						if (tstint >= VG_FMinSaisie)
						{
							NResult = true;
						}
					}
					break;
			}
			return NResult;
		}
		// ----------------------------
		// Methodes panneau 5
		// ----------------------------
		internal void ACTIVEBTN5(int NumBtn)
		{
			bool b = true;
			// Check boxes (type 12) always start on item 1, whatever number was passed in.
			if (VG_FPanneauChoix == 12)
			{
				NumBtn = 1;
			}
			int tstint = ((VG_FPanneauChoix == 7) ? 1 : 0);
			// Looks up the item with the requested number, with the last flag true; -1 means no
			// such item.
			tstint = FboitesDiverses.BTNOULABELEXISTE((tstint == 1), Panneau5, NumBtn.ToString(), true, true);
			int tstint2 = ((VG_FPanneauChoix == 7) ? 1 : 0);
			if (tstint2 == 1)
			{
				// For type 7, a missing item sends focus to Annuler, or to button 1 when Annuler
				// is hidden.
				if (tstint == -1)
				{
					if (Btn5Annuler.Visible == b)
					{
						Btn5Annuler.Focus();
					}
					else
					{
						FboitesDiverses.BTNOULABELEXISTE((tstint2 == 1), Panneau5,("1"), true, true);
					}
				}
			}
			else
			{
				if (tstint == -1)
				{
					// For types 8 and 12 the lookup falls back to item 1. Only when nothing is
					// found at all does focus go to Annuler, or Valider when Annuler is hidden.
					tstint = FboitesDiverses.BTNOULABELEXISTE((tstint2 == 1), Panneau5, "1", true, true);
				}
				if (tstint == -1)
				{
					if (Btn5Annuler.Visible == b)
					{
						Btn5Annuler.Focus();
					}
					else
					{
						Btn5Valider.Focus();
					}
				}
				else if (VG_FFocusmode == 0)
				{
					if (Btn5Annuler.Visible == b)
					{
						Btn5Annuler.Focus();
					}
					else
					{
						Btn5Valider.Focus();
					}
				}
			}
		}
		// Methodes generales form
		internal void NETTOIEPANNEAU5()
		{
			int i = 0;
			int ttint = -1;
			ttint = 1;
			// Removes from Panneau5 the controls created by the previous AFFICHEFORM call. Each
			// removal has its own try block, so one failure does not stop the others.
			int tstint = ((VG_Flistebtn != null) ? VG_Flistebtn.Length : 0);
			if (tstint > 0)
			{
				for (i = ttint; i <= tstint; i++)
				{
					try
					{
						Panneau5.Controls.Remove(VG_Flistebtn[(i -1)]);
					}
					catch (Exception)
					{
					}
				}
			}
			// Each array is replaced by an empty one, so the next layout starts with no dynamic
			// controls on record.
			VG_Flistebtn = new ButtonE[0];
			tstint = ((VG_Flisteradiobtn != null) ? VG_Flisteradiobtn.Length : 0);
			if (tstint > 0)
			{
				for (i = ttint; i <= tstint; i++)
				{
					try
					{
						Panneau5.Controls.Remove(VG_Flisteradiobtn[(i -1)]);
					}
					catch (Exception)
					{
					}
				}
			}
			VG_Flisteradiobtn = new RadioButton[0];
			tstint = ((VG_Flistecheckbox != null) ? VG_Flistecheckbox.Length : 0);
			if (tstint > 0)
			{
				for (i = ttint; i <= tstint; i++)
				{
					try
					{
						Panneau5.Controls.Remove(VG_Flistecheckbox[(i -1)]);
					}
					catch (Exception)
					{
					}
				}
			}
			VG_Flistecheckbox = new CheckBox[0];
			tstint = ((VG_Flistelabel != null) ? VG_Flistelabel.Length : 0);
			if (tstint > 0)
			{
				for (i = ttint; i <= tstint; i++)
				{
					try
					{
						Panneau5.Controls.Remove(VG_Flistelabel[(i -1)]);
					}
					catch (Exception)
					{
					}
				}
			}
			VG_Flistelabel = new Label[0];
		}
		/// <summary>
		/// Sets up and sizes the form for one panel type before it is shown. The meaning of infoA,
		/// infoB, intA, intB and the bits of extra depends on PanneauType. PanneauPosTop is the
		/// vertical offset; negative values select special placements for Panneau5 and list panels.
		/// bip 0 and 2 choose two different BEEPSYSTEME codes, and any other value stays silent.
		/// Fields are reset first, so results from a previous call do not carry over.
		/// </summary>
		internal void AFFICHEFORM(Form XformAppelante, byte PanneauType, int PanneauPosTop, string infotitre, string infolabel, string texteAsaisir, string textebtnAnnuler, string textebtnOk, string infoA, string infoB, int intA, int intB, double valmin, double valmax, uint extra, byte bip)
		{
			bool od = true;
			int  i = 0;
			int  W = 0;
			int  b = 0;
			int  adjPositemdeb = 0;
			int  imgheight = 0;
			int  hauteur = 0;
			int  largeuritem = 0;
			int  nX = 0;
			int  nb = 0;
			int  nnum9 = 0;
			int  nY = 0;
			int  adjtopbasedansjauge = 0;
			string[] infobtn5 = new string[9];
			bool[] chbox5 = new bool[9];
			System.Drawing.Font ffont = null;
			bool tstalimlist = false;
			bool tstbool = false;
			bool labdedans = false;
			// Suppresses TextChanged and SelectedIndexChanged while controls are filled. It is
			// cleared on the last line.
			VG_Finitform = true;
			// b is the border thickness in pixels. It is 1 by default and drops to 0 only in the
			// frameless overlay mode.
			b = 1;
			VG_Fdernpositem = 0;
			VG_FOptionDiv = 0;
			VG_FDerntickErr = 0;
			VG_FAvecCadre = true;
			VG_FPanneauChoix = PanneauType;
			// Every panel and optional control is hidden; the switch below shows only what the
			// chosen type needs.
			Panneau1.Visible = false;
			Panneau2.Visible = false;
			Panneau3.Visible = false;
			Panneau4.Visible = false;
			Panneau5.Visible = false;
			Panneau6.Visible = false;
			Panneau7.Visible = false;
			Btn6Hors.Visible = false;
			Btn6Plus.Visible = false;
			Btn6Moins.Visible = false;
			LabelTitre.Visible = false;
			PictureBoxFerme.Visible = false;
			string tt;
			bool d;
			System.Drawing.Size aa;
			int tailicx, tailicy;
			System.Drawing.Color col;
			int nnum10;
			bool labok;
			int imlheight = 0;
			int imlwidth = 0;
			// Couleurs ponctuelles
			System.Drawing.Color colfond;
			// Colours come from the shared settings, and Color.Empty means the built-in default
			// (light blue background, system buttons, cornsilk entry boxes, white on blue title).
			System.Drawing.Color colboutons;
			System.Drawing.Color colsaisie;
			if (FboitesDiverses.VG_GFondBackColor == Color.Empty)
			{
				colfond = Color.LightBlue;
			}
			else
			{
				colfond = FboitesDiverses.VG_GFondBackColor;
			}
			Panneau1.BackColor = colfond;
			Label1Info.BackColor = colfond;
			Panneau2.BackColor = colfond;
			LabelASaisir.BackColor = colfond;
			Label2info.BackColor = colfond;
			Panneau3.BackColor = colfond;
			Label3info.BackColor = colfond;
			Panneau4.BackColor = colfond;
			Panneau5.BackColor = colfond;
			Btn5FauxBouton.BackColor = colfond;
			Label5info.BackColor = colfond;
			Panneau6.BackColor = colfond;
			Label6Info.BackColor = colfond;
			Panneau7.BackColor = colfond;
			Label7info.BackColor = colfond;
			if (FboitesDiverses.VG_GBoutonsBackColor == Color.Empty)
			{
				colboutons = SystemColors.Control;
			}
			else
			{
				colboutons = FboitesDiverses.VG_GBoutonsBackColor;
			}
			Btn1Annuler.BackColor = colboutons;
			Btn1Ok.BackColor = colboutons;
			Btn2Annuler.BackColor = colboutons;
			Btn2Ok.BackColor = colboutons;
			Btn5Annuler.BackColor = colboutons;
			Btn5Valider.BackColor = colboutons;
			Btn6Annuler.BackColor = colboutons;
			Btn6Ok.BackColor = colboutons;
			Btn6Hors.BackColor = colboutons;
			Btn6Moins.BackColor = colboutons;
			Btn6Plus.BackColor = colboutons;
			Btn7Non.BackColor = colboutons;
			Btn7Oui.BackColor = colboutons;
			Btn7Annuler.BackColor = colboutons;
			Btn7Autre.BackColor = colboutons;
			if (FboitesDiverses.VG_GInputBackColor == Color.Empty)
			{
				colsaisie = Color.Cornsilk;
			}
			else
			{
				colsaisie = FboitesDiverses.VG_GInputBackColor;
			}
			TextBox2texte.BackColor = colsaisie;
			TextBox4texte.BackColor = colsaisie;
			ListView6.BackColor = colsaisie;
			if (FboitesDiverses.VG_GTitreBackColor == Color.Empty)
			{
				LabelTitre.BackColor = Color.Blue;
			}
			else
			{
				LabelTitre.BackColor = FboitesDiverses.VG_GTitreBackColor;
			}
			if (FboitesDiverses.VG_GTitreColor == Color.Empty)
			{
				LabelTitre.ForeColor = Color.White;
			}
			else
			{
				LabelTitre.ForeColor = FboitesDiverses.VG_GTitreColor;
			}
			// Positions are reset on every call because earlier layouts move these controls; for
			// example Panneau5 sets Btn5Valider.Top to 3.
			Btn1Ok.Top = 8;
			Btn1Annuler.Top = 8;
			Label1Info.Top = Btn1Ok.Top + Btn1Ok.Height + 8;
			Btn2Ok.Top = 8;
			Btn2Annuler.Top = 8;
			// The decoy box stays off-screen and disabled unless panel 2 enables it later.
			TextBox2Leurre.Left = -100;
			TextBox2Leurre.Enabled = false;
			Btn5Valider.Top = 8;
			Btn5Annuler.Top = 8;
			Btn6Annuler.Top = 8;
			Btn6Ok.Top = 8;
			Label6Info.Top = Btn6Ok.Top + Btn6Ok.Height + 8;
			Btn7Oui.Top = 8;
			Btn7Non.Top = 8;
			Btn7Annuler.Top = Btn7Oui.Top + Btn7Oui.Height + 8;
			Btn7Autre.Top = Btn7Annuler.Top;
			Label7info.Top = Btn7Annuler.Top + Btn7Annuler.Height + 8;
			labok = false;
			// adjPositemdeb is the outer width of the window: the caller's width minus 4, or 236
			// when there is no caller or the caller's width is not positive.
			if (XformAppelante != null)
			{
				adjPositemdeb = XformAppelante.Width - 4;
				if (adjPositemdeb <= 0)
				{
					adjPositemdeb = 236;
				}
			}
			else
			{
				adjPositemdeb = 236;
			}
			// Button-list types accept two overlay placements: -2 covers the caller at its full
			// width, and -3 covers it without a frame, using the caller's background colour, width
			// - 2 and a top offset of 1. labok marks that the form will sit directly on the
			// caller.
			if (PanneauType == 7 || PanneauType == 8 || PanneauType == 12)
			{
				if (XformAppelante != null)
				{
					if (PanneauPosTop == -3)
					{
						try {
							Panneau5.BackColor = XformAppelante.BackColor;
						} catch (Exception) {
						}
					}
					else
					{
						Panneau5.BackColor = colfond;
					}
				}
				else
				{
					Panneau5.BackColor = colfond;
				}
				Label5info.BackColor = Panneau5.BackColor;
				if (PanneauPosTop == -2 || PanneauPosTop == -3)
				{
					if (XformAppelante != null)
					{
						if (PanneauPosTop == -3)
						{
							VG_FAvecCadre = false;
							b = 0;
							adjPositemdeb = XformAppelante.Width - 2;
							PanneauPosTop = 1;
						}
						else
						{
							adjPositemdeb = XformAppelante.Width;
							PanneauPosTop = 0;
						}
						labok = true;
					}
					else
					{
						PanneauPosTop = 0;
					}
				}
				else if (PanneauPosTop < 0)
				{
					PanneauPosTop = 0;
				}
				else if (PanneauPosTop == 0)
				{
					// A top offset of 0 becomes 30, which is also the value the list height
					// calculation tests for.
					PanneauPosTop = 30;
				}
			}
			else
			{
				// For other types negative offsets become 0. The exception is -1 for types 1-4
				// with no caller, which is kept and passed unchanged to CENTRERFORM.
				if (PanneauPosTop < 0)
				{
					if (PanneauPosTop == -1)
					{
						if (PanneauType == 1 || PanneauType == 2 || PanneauType == 3 || PanneauType == 4)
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
				else if (PanneauPosTop == 0)
				{
					PanneauPosTop = 30;
				}
			}
			if (!labok)
			{
				if (XformAppelante != null)
				{
					if (XformAppelante.Width == adjPositemdeb)
					{
						adjPositemdeb = adjPositemdeb - 4;
					}
				}
			}
			d = true;
			// Extra bit 0x08 widens list panels to the space right of the caller, minus 12, up to
			// 400 pixels. d becomes false, so the form is then placed beside the caller's left
			// edge instead of centred. With a screen 800 wide and the caller at left 100, the
			// width becomes 400.
			if (PanneauType == 10 || PanneauType == 13)
			{
				if ((extra & 8) == 8)
				{
					if (XformAppelante != null)
					{
						nb = (Screen.PrimaryScreen.Bounds.Width - XformAppelante.Left - 12);
						if (nb < 400)
						{
							if (nb > XformAppelante.Width)
							{
								d = false;
								adjPositemdeb = nb;
							}
						}
						else
						{
							d = false;
							adjPositemdeb = 400;
						}
					}
					else
					{
						nb = Screen.PrimaryScreen.Bounds.Width;
						if (nb >= 400)
						{
							d = false;
							adjPositemdeb = 400;
						}
					}
				}
			}
			// Every panel is sized to the outer width minus the border on both sides.
			if (Panneau1.Width != (adjPositemdeb - (2 * b)))
			{
				Panneau1.Width = (adjPositemdeb - (2 * b));
			}
			if (Panneau2.Width != (adjPositemdeb - (2 * b)))
			{
				Panneau2.Width = (adjPositemdeb - (2 * b));
			}
			if (Panneau3.Width != (adjPositemdeb - (2 * b)))
			{
				Panneau3.Width = (adjPositemdeb - (2 * b));
			}
			if (Panneau4.Width != (adjPositemdeb - (2 * b)))
			{
				Panneau4.Width = (adjPositemdeb - (2 * b));
			}
			if (Panneau5.Width != (adjPositemdeb - (2 * b)))
			{
				Panneau5.Width = (adjPositemdeb - (2 * b));
			}
			if (Panneau6.Width != (adjPositemdeb - (2 * b)))
			{
				Panneau6.Width = (adjPositemdeb - (2 * b));
			}
			if (Panneau7.Width != (adjPositemdeb - (2 * b)))
			{
				Panneau7.Width = (adjPositemdeb - (2 * b));
			}
			LabelTitre.Top = b;
			LabelTitre.Left = b;
			LabelTitre.Height = 20;
			// Default captions are restored because earlier calls may have replaced them with
			// caller-supplied text.
			if (System.String.CompareOrdinal(Btn1Annuler.Text, "Annuler") != 0)
			{
				Btn1Annuler.Text = "Annuler";
			}
			if (System.String.CompareOrdinal(Btn1Ok.Text, "Ok") != 0)
			{
				Btn1Ok.Text = "Ok";
			}
			if (System.String.CompareOrdinal(Btn2Annuler.Text, "Annuler") != 0)
			{
				Btn2Annuler.Text = "Annuler";
			}
			if (System.String.CompareOrdinal(Btn2Ok.Text, "Ok") != 0)
			{
				Btn2Ok.Text = "Ok";
			}
			if (System.String.CompareOrdinal(Btn5Annuler.Text, "Annuler") != 0)
			{
				Btn5Annuler.Text = "Annuler";
			}
			if (System.String.CompareOrdinal(Btn5Valider.Text, "Valider") != 0)
			{
				Btn5Valider.Text = "Valider";
			}
			if (System.String.CompareOrdinal(Btn6Annuler.Text, "Annuler") != 0)
			{
				Btn6Annuler.Text = "Annuler";
			}
			if (System.String.CompareOrdinal(Btn6Ok.Text, "Ok") != 0)
			{
				Btn6Ok.Text = "Ok";
			}
			if (System.String.CompareOrdinal(Btn7Annuler.Text, "Annuler") != 0)
			{
				Btn7Annuler.Text = "Annuler";
			}
			if (System.String.CompareOrdinal(Btn7Oui.Text, "Oui") != 0)
			{
				Btn7Oui.Text = "Oui";
			}
			if (System.String.CompareOrdinal(Btn7Non.Text, "Non") != 0)
			{
				Btn7Non.Text = "Non";
			}
			if (System.String.CompareOrdinal(Btn7Autre.Text, "Autre") != 0)
			{
				Btn7Autre.Text = "Autre";
			}
			// Timers left from a previous use are stopped, and the interval of 1 means type 5 will
			// not close by itself unless intA sets a longer delay.
			Timer6Positem.Enabled = false;
			Timer3ferme.Enabled = false;
			Timer3ferme.Interval = 1;
			FormBorderStyle = FormBorderStyle.None;
			// Every type except 5 shows the title strip; types 6 and 9 also get the close box.
			switch (PanneauType)
			{
				case 1:
				case 2:
				case 3:
				case 4:
				case 7:
				case 8:
				case 10:
				case 11:
				case 12:
				case 13:
				case 14:
					LabelTitre.Visible = true;
					break;
				case 5:
					LabelTitre.Visible = false;
					break;
				case 6:
				case 9:
					LabelTitre.Visible = true;
					fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);
					PictureBoxFerme.Visible = true;
					break;
				case 0:
					break;
			}
			// Per-call input rules and results are reset before the type-specific code sets the
			// ones it uses.
			VG_FMotDepasse = ("");
			VG_FMotDepasseSav = ("");
			VG_FCarAutorise = ("");
			VG_FMinSaisie = 0;
			VG_FMajusSaisie = false;
			VG_FNumSaisi = -1;
			VG_FListeSaisi = '\0'.ToString();
			VG_FValMinSaisie = valmin;
			VG_FValMaxSaisie = valmax;
			VG_FEditSaisieFin = false;
			VG_FFocusmode = 0;
			VG_FStrict = false;
			// A leading space keeps the title text off the left border.
			LabelTitre.Text = " " + infotitre;
			switch (PanneauType)
			{
				// Type 1 shows Annuler and Ok side by side; type 3 shows a single centred Ok.
				// Extra bit 0x10 left-aligns the message. The window height is the panel height
				// plus the 20-pixel title, 1 pixel and the borders.
				case 1:
				case 3:
					// Panneau 1
					Panneau1.Top = 21 + b;
					Panneau1.Left = b;
					Label1Info.Left = 4;
					Label1Info.Width = (Panneau1.ClientRectangle.Width - 8);
					if ((extra & 0x00000010) == 0x00000010)
					{
						Label1Info.TextAlign = ContentAlignment.TopLeft;
					}
					else
					{
						Label1Info.TextAlign = ContentAlignment.TopCenter;
					}
					Label1Info.Text = infolabel;
					if (System.String.CompareOrdinal(textebtnAnnuler, "") != 0)
					{
						Btn1Annuler.Text = textebtnAnnuler;
					}
					if (System.String.CompareOrdinal(textebtnOk, "") != 0)
					{
						Btn1Ok.Text = textebtnOk;
					}
					if (PanneauType == 3)
					{
						Btn1Ok.Left = (int)(((Panneau1.Width - Btn1Ok.Width) / 2));
						Btn1Annuler.Visible = false;
					}
					else
					{
						Btn1Annuler.Left = 4;
						Btn1Ok.Left = (Panneau1.Width - Btn1Ok.Width - 4);
						Btn1Annuler.Visible = true;
					}
					// The label height is adjusted to the message by LABELHAUTEURAJUSTE before the
					// panel and window heights are derived from it.
					fgeneral.LABELHAUTEURAJUSTE(Label1Info, infolabel, true, false);
					Panneau1.Height = (Label1Info.Top + Label1Info.Height);
					Width = (Panneau1.Width + (2 * b));
					Height = (Panneau1.Height + 20 + 1 + (2 * b));
					Panneau1.Visible = true;
					fgeneral.FORMTOP(this, true);
					Panneau1.Focus();
					if (bip == 0)
					{
						fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.BEEPSYSTEME(5);
					}
					break;
				// Extra bit 0x40 disables the entry box, for display only. A caption of "!" hides
				// its button; "?" for Annuler hides it and shows the close box instead.
				case 2:
				case 4:
					// Panneau 2
					if ((extra & 0x00000040) == 0x00000040)
					{
						TextBox2texte.Enabled = false;
					}
					else
					{
						TextBox2texte.Enabled = true;
					}
					Btn2Annuler.Left = 4;
					Btn2Ok.Left = (Panneau2.Width - Btn2Ok.Width - 4);
					// adjtopbasedansjauge is the top of the entry row: under the buttons, or 8
					// when both buttons are hidden.
					if (System.String.CompareOrdinal(textebtnAnnuler, "!") == 0 || System.String.CompareOrdinal(textebtnAnnuler, "?") == 0)
					{
						Btn2Annuler.Visible = false;
						Btn2Annuler.Enabled = false;
						if (System.String.CompareOrdinal(textebtnOk, "!") == 0)
						{
							adjtopbasedansjauge = 8;
							Btn2Ok.Visible = false;
							Btn2Ok.Enabled = false;
						}
						else
						{
							adjtopbasedansjauge = (Btn2Ok.Top + Btn2Ok.Height + 8);
							Btn2Ok.Visible = true;
							Btn2Ok.Enabled = true;
						}
					}
					else
					{
						if (System.String.CompareOrdinal(textebtnOk, "!") == 0)
						{
							adjtopbasedansjauge = (Btn2Annuler.Top + Btn2Annuler.Height + 8);
							Btn2Annuler.Visible = true;
							Btn2Annuler.Enabled = true;
							Btn2Ok.Visible = false;
							Btn2Ok.Enabled = false;
						}
						else
						{
							adjtopbasedansjauge = (Btn2Ok.Top + Btn2Ok.Height + 8);
							Btn2Annuler.Visible = true;
							Btn2Annuler.Enabled = true;
							Btn2Ok.Visible = true;
							Btn2Ok.Enabled = true;
						}
					}
					TextBox2texte.Top = adjtopbasedansjauge;
					LabelASaisir.Top = TextBox2texte.Top;
					Label2info.Top = (TextBox2texte.Top + TextBox2texte.Height + 8);
					if (System.String.CompareOrdinal(textebtnAnnuler, "?") == 0)
					{
						fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);
						PictureBoxFerme.Visible = true;
						PictureBoxFerme.Top = (int)((((LabelTitre.Height - PictureBoxFerme.Height) / 2)) + b);
						PictureBoxFerme.Left = Panneau2.Width - PictureBoxFerme.Width + b - 2;
					}
					else if (System.String.CompareOrdinal(textebtnAnnuler, "!") == 0)
					{
						if (System.String.CompareOrdinal(textebtnOk, "!") == 0)
						{
							// With both buttons hidden and the entry box disabled, only the decoy
							// box can take keys, so it is enabled.
							if (TextBox2texte.Enabled == false)
							{
								TextBox2Leurre.Enabled = true;
							}
						}
					}
					// Nb2 ordre des teste important
					if (System.String.CompareOrdinal(texteAsaisir, "") != 0)
					{
						// The prompt label width is the measured text plus one "I", capped at half
						// the panel minus 4. The entry box fills the rest, less 30 pixels kept for
						// the picture box.
						LabelASaisir.Text = texteAsaisir;
						if ((extra & 0x00000020) == 0x00000020)
						{
							ffont = fgeneral.CHANGEFONTSTYLE(LabelASaisir.Font, 0, FontStyle.Bold);
						}
						else
						{
							ffont = fgeneral.CHANGEFONTSTYLE(LabelASaisir.Font, 0, FontStyle.Regular);
						}
						if (ffont != null)
						{
							LabelASaisir.Font = ffont;
							LabelASaisir.Invalidate();
						}
						W = fgeneral.TAILLETEXTE(texteAsaisir + "I", LabelASaisir.Font, true).Width;
						if (W > (((int)((Panneau2.Width / 2.0d)))) - 4)
						{
							W = (((int)((Panneau2.Width / 2.0d)))) - 4;
						}
						LabelASaisir.Left = 4;
						LabelASaisir.Width = W;
						TextBox2texte.Left = 5 + W;
						TextBox2texte.Width = ((Panneau2.Width - 1) - 4 - W) - 30;
						LabelASaisir.Top = TextBox2texte.Top + 3;
						LabelASaisir.Visible = true;
					}
					else
					{
						TextBox2texte.Left = 4;
						TextBox2texte.Width = Panneau2.Width - 30;
						LabelASaisir.Visible = false;
					}
					// The picture box beside the entry box is shown only when the entry box is
					// enabled.
					if (TextBox2texte.Enabled == od)
					{
						PictureBox2Sip.Top = TextBox2texte.Top;
						PictureBox2Sip.Left = TextBox2texte.Left + TextBox2texte.Width + 2;
						fgeneral.BOITESIP(PictureBox2Sip);
						PictureBox2Sip.Visible = true;
					}
					else
					{
						PictureBox2Sip.Visible = false;
					}
					if (System.String.CompareOrdinal(textebtnAnnuler, "") != 0)
					{
						Btn2Annuler.Text = textebtnAnnuler;
					}
					if (System.String.CompareOrdinal(textebtnOk, "") != 0)
					{
						Btn2Ok.Text = textebtnOk;
					}
					Panneau2.Top = 21 + b;
					Panneau2.Left = b;
					// Type 2 is a masked entry that starts empty, accepts up to 250 characters,
					// and compares against infoA and infoB after upper-casing.
					if (PanneauType == 2)
					{
						TextBox2texte.PasswordChar = Convert.ToChar("*");
						VG_FMotDepasse = fgeneral.UPCASESTR(infoA);
						VG_FMotDepasseSav = fgeneral.UPCASESTR(infoB);
						TextBox2texte.MaxLength = 250;
						TextBox2texte.Text = "";
					}
					else
					{
						// Type 4 options: bit 0x02 upper-case, bit 0x04 caret placed at the end,
						// bit 0x08 masked input.
						if ((extra & 0x00000002) == 0x00000002)
						{
							VG_FMajusSaisie = true;
						}
						if ((extra & 0x00000004) == 0x00000004)
						{
							VG_FEditSaisieFin = true;
						}
						if ((extra & 0x00000008) == 0x00000008)
						{
							TextBox2texte.PasswordChar = Convert.ToChar("*");
						}
						else
						{
							TextBox2texte.PasswordChar = Convert.ToChar(0);
						}
						// intA (minimum length) is clamped to 0..250. intB (maximum length) treats
						// 0 as 250, is capped at 250 and is never below intA. With intA 5 and intB
						// 3, MaxLength becomes 5.
						if (intA < 0)
						{
							intA = 0;
						}
						if (intA > 250)
						{
							intA = 250;
							VG_FMinSaisie = intA;
						}
						else
						{
							VG_FMinSaisie = intA;
						}
						if (intB < 0)
						{
							intB = 0;
						}
						if (intB == 0)
						{
							intB = 250;
						}
						if (intB > 250)
						{
							intB = 250;
						}
						if (intB < intA)
						{
							intB = intA;
						}
						TextBox2texte.MaxLength = intB;
						VG_FCarAutorise = infoB;
						// When a character set is given and ISESPACEPREMCARREFUS() returns true,
						// SUPESPACE(infoA, 1) is applied to the initial text.
						if (System.String.CompareOrdinal(VG_FCarAutorise, "") != 0)
						{
							if (fgeneral.ISESPACEPREMCARREFUS())
							{
								infoA = fgeneral.SUPESPACE(infoA, 1);
							}
						}
						string tstr1 = ( infoA);
						int tstint1 = ((tstr1 == null) ? 0 : tstr1.Length);
						// The initial text is cut to the maximum length, so it always fits in the
						// box.
						if (tstint1 > intB)
						{
							infoA = infoA.Substring(0, intB);
						}
						if (VG_FMajusSaisie == od)
						{
							TextBox2texte.Text = fgeneral.UPCASESTR(infoA);
						}
						else
						{
							TextBox2texte.Text = infoA;
						}
					}
					Label2info.Text = infolabel;
					Label2info.Left = 4;
					Label2info.Width = (Panneau2.ClientRectangle.Width - 8);
					if ((extra & 0x00000010) == 0x00000010)
					{
						Label2info.TextAlign = ContentAlignment.TopLeft;
					}
					else
					{
						Label2info.TextAlign = ContentAlignment.TopCenter;
					}
					fgeneral.LABELHAUTEURAJUSTE(Label2info, infolabel, true, false);
					Panneau2.Height = (Label2info.Top + Label2info.Height);
					Width = (Panneau2.Width + (2 * b));
					Height = (Panneau2.Height + 20 + 1 + (2 * b));
					Panneau2.Visible = true;
					fgeneral.FORMTOP(this, true);
					Panneau2.Focus();
					if (bip == 0)
					{
						fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.BEEPSYSTEME(5);
					}
					break;
				// Type 10 fills the list from infoA with intA (at least 1) passed to
				// ALIMENTELISTVIEW; the returned count sizes the list. Ok is hidden by extra bit
				// 0x01 or when the list is empty, and Annuler is then centred.
				case 10:
					// 6 alimentation
					if (intA <= 0)
					{
						intA = 1;
					}
					nnum9 = FboitesDiverses.ALIMENTELISTVIEW(ListView6, intA, infoA);
					if ((extra & 0x00000001) == 0x00000001)
					{
						tstalimlist = false;
					}
					else if (ListView6.Items.Count <= 0)
					{
						tstalimlist = false;
					}
					else
					{
						tstalimlist = true;
					}
					Btn6Ok.Visible = tstalimlist;
					if (tstalimlist == od)
					{
						Btn6Annuler.Left = 4;
						Btn6Ok.Left = Panneau6.Width - Btn6Ok.Width - 4;
						if ((extra & 0x00000002) == 0x00000002)
						{
							VG_FOptionDiv = 1;
						}
						else if ((extra & 0x00000004) == 0x00000004)
						{
							VG_FOptionDiv = 2;
						}
					}
					else
					{
						if ((extra & 0x00000002) == 0x00000002)
						{
							VG_FOptionDiv = 1;
						}
						Btn6Annuler.Left = (int)(((Panneau6.Width - Btn6Annuler.Width) / 2));
					}
					if (System.String.CompareOrdinal(textebtnAnnuler, "") != 0)
					{
						Btn6Annuler.Text = textebtnAnnuler;
					}
					if (System.String.CompareOrdinal(textebtnOk, "") != 0)
					{
						Btn6Ok.Text = textebtnOk;
					}
					Panneau6.Top = 20 + (2 * b);
					Panneau6.Left = b;
					Label6Info.Text = infolabel;
					Label6Info.Left = 0;
					Label6Info.Width = Panneau6.ClientRectangle.Width;
					fgeneral.LABELHAUTEURAJUSTE(Label6Info, infolabel, false, false);
					ListView6.Top = Label6Info.Top + Label6Info.Height;
					ListView6.Left = 0;
					// Row height is the height of "W" plus 1. The available height comes from the
					// screen or the caller, minus 36 when TPPDA() is false and minus 30 when the
					// top offset is 0. The list wants (rows + 2) × row height, limited by the
					// space available, to 500 without a caller, and to at least 1. Example: 10
					// rows of 16 give 192.
					tailicy = (fgeneral.TAILLETEXTE("W", ListView6.Font, true).Height + 1);
					if (XformAppelante == null)
					{
						hauteur = ((Screen.PrimaryScreen.Bounds.Height - PanneauPosTop) - 0);
						if (fgeneral.TPPDA() == false)
						{
							hauteur = hauteur - 36;
						}
					}
					else if (d == false)
					{
						hauteur = ((Screen.PrimaryScreen.Bounds.Height - XformAppelante.Top - PanneauPosTop) - 0);
						if (fgeneral.TPPDA() == false)
						{
							hauteur = hauteur - 36;
						}
					}
					else
					{
						hauteur = XformAppelante.Height - PanneauPosTop - 0;
					}
					if (PanneauPosTop == 0)
					{
						hauteur = hauteur - 30;
					}
					hauteur = hauteur - (Panneau6.Top) - (ListView6.Top) - (3 * b);
					imlheight = (nnum9 + 2) * tailicy;
					if (imlheight > hauteur)
					{
						imlheight = hauteur;
					}
					if (XformAppelante == null)
					{
						if (imlheight > 500)
						{
							imlheight = 500;
						}
					}
					if (imlheight < 1)
					{
						imlheight = 1;
					}
					ListView6.Height = imlheight;
					ListView6.Width = Panneau6.ClientRectangle.Width;
					fgeneral.LISTVIEWAJUSTE(ListView6, false);
					Panneau6.Height = Label6Info.Top + Label6Info.Height + ListView6.Height;
					Width = (Panneau6.Width + (2 * b));
					Height = (Panneau6.Height + 20 + 1 + (2 * b));
					Panneau6.Visible = true;
					fgeneral.FORMTOP(this, true);
					Panneau6.Focus();
					if (bip == 0)
					{
						fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.BEEPSYSTEME(5);
					}
					break;
				// Type 13 is the ordering list. ALIMENTELISTVIEWORDRE gets mode 0 when extra bit
				// 0x10 is set and 2 otherwise. Ok is always shown, and Hors is shown with extra
				// bit 0x01.
				case 13:
					// 6 alimentation
					if ((extra & 0x00000010) == 0x00000010)
					{
						nnum9 = FboitesDiverses.ALIMENTELISTVIEWORDRE(ListView6, 0, infoA, infoB);
					}
					else
					{
						nnum9 = FboitesDiverses.ALIMENTELISTVIEWORDRE(ListView6, 2, infoA, infoB);
					}
					Btn6Ok.Visible = true;
					Btn6Annuler.Left = 4;
					Btn6Ok.Left = Panneau6.Width - Btn6Ok.Width - 4;
					if ((extra & 0x00000002) == 0x00000002)
					{
						VG_FOptionDiv = 1;
					}
					else if ((extra & 0x00000004) == 0x00000004)
					{
						VG_FOptionDiv = 2;
					}
					if (System.String.CompareOrdinal(textebtnAnnuler, "") != 0)
					{
						Btn6Annuler.Text = textebtnAnnuler;
					}
					if (System.String.CompareOrdinal(textebtnOk, "") != 0)
					{
						Btn6Ok.Text = textebtnOk;
					}
					if (System.String.CompareOrdinal(texteAsaisir, "") != 0)
					{
						Btn6Hors.Text = texteAsaisir;
					}
					Panneau6.Top = 21 + b;
					Panneau6.Left = b;
					Label6Info.Text = infolabel;
					Label6Info.Left = 0;
					Label6Info.Width = Panneau6.ClientRectangle.Width;
					fgeneral.LABELHAUTEURAJUSTE(Label6Info, infolabel, false, false);
					Btn6Moins.Top = Label6Info.Top + Label6Info.Height;
					Btn6Plus.Top = Btn6Moins.Top;
					Btn6Hors.Top = Btn6Moins.Top;
					// The − button is right-aligned with Ok, + sits 4 pixels to its left, and Hors
					// stretches from the left edge up to +.
					Btn6Moins.Left = Btn6Ok.Left + Btn6Ok.Width - Btn6Moins.Width;
					Btn6Plus.Left = Btn6Moins.Left - Btn6Plus.Width - 4;
					Btn6Hors.Left = 4;
					Btn6Hors.Width = Btn6Plus.Left - 8;
					if ((extra & 0x00000001) == 0x00000001)
					{
						Btn6Hors.Visible = true;
					}
					else
					{
						Btn6Hors.Visible = false;
					}
					Btn6Plus.Visible = true;
					Btn6Moins.Visible = true;
					ListView6.Top = Btn6Hors.Top + Btn6Hors.Height + 1;
					ListView6.Left = 0;
					tailicy = (fgeneral.TAILLETEXTE("W", ListView6.Font, true).Height + 1);
					if (XformAppelante == null)
					{
						hauteur = ((Screen.PrimaryScreen.Bounds.Height - PanneauPosTop) - 0);
						if (fgeneral.TPPDA() == false)
						{
							hauteur = hauteur - 36;
						}
					}
					else if (d == false)
					{
						hauteur = ((Screen.PrimaryScreen.Bounds.Height - XformAppelante.Top - PanneauPosTop) - 0);
						if (fgeneral.TPPDA() == false)
						{
							hauteur = hauteur - 36;
						}
					}
					else
					{
						hauteur = XformAppelante.Height - PanneauPosTop - 0;
					}
					if (PanneauPosTop == 0)
					{
						hauteur = hauteur - 30;
					}
					hauteur = hauteur - (Panneau6.Top) - (ListView6.Top) - (3 * b);
					imlheight = (nnum9 + 2) * tailicy;
					if (imlheight > hauteur)
					{
						imlheight = hauteur;
					}
					if (XformAppelante == null)
					{
						if (imlheight > 500)
						{
							imlheight = 500;
						}
					}
					if (imlheight < 1)
					{
						imlheight = 1;
					}
					ListView6.Height = imlheight;
					ListView6.Width = Panneau6.ClientRectangle.Width;
					fgeneral.LISTVIEWAJUSTE(ListView6, false);
					// The list height uses the same formula as type 10, measured from below the
					// Hors/+/− row.
					Panneau6.Height = Btn6Hors.Top + Btn6Hors.Height + ListView6.Height + 1;
					Width = (Panneau6.Width + (2 * b));
					Height = (Panneau6.Height + 20 + 1 + (2 * b));
					Panneau6.Visible = true;
					fgeneral.FORMTOP(this, true);
					Panneau6.Focus();
					if (bip == 0)
					{
						fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.BEEPSYSTEME(5);
					}
					break;
				// Type 5 is a message with no title, placed at the top border. Extra bit 0x02
				// makes it bold, and intA above 1 sets the auto-close delay in milliseconds.
				case 5:
					// Panneau 3
					Panneau3.Top = b;
					Panneau3.Left = b;
					Label3info.Text = infolabel;
					Label3info.Top = 0;
					Label3info.Left = 0;
					Label3info.Width = Panneau3.ClientRectangle.Width;
					if ((extra & 0x00000002) == 0x00000002)
					{
						ffont = fgeneral.CHANGEFONTSTYLE(Label3info.Font, 0, FontStyle.Bold);
					}
					else
					{
						ffont = fgeneral.CHANGEFONTSTYLE(Label3info.Font, 0, FontStyle.Regular);
					}
					if (ffont != null)
					{
						Label3info.Font = ffont;
						Label3info.Invalidate();
					}
					fgeneral.LABELHAUTEURAJUSTE(Label3info, infolabel, true, true);
					Panneau3.Height = Label3info.Height;
					Width = (Panneau3.Width + (2 * b));
					Height = (Panneau3.Height + (2 * b));
					Panneau3.Visible = true;
					Panneau3.Focus();
					if (bip == 0)
					{
						fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.BEEPSYSTEME(5);
					}
					if (intA > 1)
					{
						Timer3ferme.Interval = intA;
					}
					if (Timer3ferme.Interval > 1)
					{
						Timer3ferme.Enabled = true;
					}
					break;
				// Types 6 and 9 show long text that fills the screen, or the caller's height.
				// Extra bit 0x04 makes it editable.
				case 6:
				case 9:
					// Panneau 4
					{
						if ((extra & 0x00000004) == 0x00000004)
						{
							TextBox4texte.ReadOnly = false;
						}
						else
						{
							TextBox4texte.ReadOnly = true;
						}
						Panneau4.Top = 21 + b;
						Panneau4.Left = b;
						PictureBoxFerme.Top = (int)((((LabelTitre.Height - PictureBoxFerme.Height) / 2)) + b);
						if (XformAppelante == null)
						{
							Height = (Screen.PrimaryScreen.Bounds.Height - 0 - PanneauPosTop);
							Panneau4.Width = ((Screen.PrimaryScreen.Bounds.Width - 2 * b));
							PictureBoxFerme.Left = (Screen.PrimaryScreen.Bounds.Width - PictureBoxFerme.Width - b - 2);
						}
						else
						{
							Height = ((XformAppelante.Height - 0 - PanneauPosTop));
							Panneau4.Width = (XformAppelante.ClientRectangle.Width - 2 * b);
							PictureBoxFerme.Left = Panneau4.Width - PictureBoxFerme.Width + b - 2;
						}
						Panneau4.Height = ((this.ClientRectangle.Height - 20 - 1 - 2 * b));
						TextBox4texte.Top = 0;
						TextBox4texte.Left = 0;
						TextBox4texte.Width = (Panneau4.ClientRectangle.Width);
						TextBox4texte.Height = (Panneau4.ClientRectangle.Height);
						Width = (Panneau4.Width + (2 * b));
						Panneau4.Visible = true;
						fgeneral.FORMTOP(this, true);
						PictureBoxFerme.BringToFront();
						Panneau4.Focus();
						// Pending window messages are processed, so the layout is painted before
						// the text is loaded.
						Application.DoEvents();
						if (PanneauType == 6)
						{
							// Type 6 loads infoA through STRINGOBJETCHARGE with the low two bits
							// of extra. A result of 0 or less replaces the text with a message (0
							// empty, -1 not found, -2 access error, anything else a general
							// problem) and beeps.
							nnum10 = fgeneral.STRINGOBJETCHARGE(TextBox4texte, infoA, false, Convert.ToByte(extra & 3));
							if (nnum10 <= 0)
							{
								if (nnum10 == 0)
								{
									infoA = ("Fichier vide");
								}
								else if (nnum10 == -1)
								{
									infoA = ("Fichier non trouvé");
								}
								else if (nnum10 == -2)
								{
									infoA = ("Erreur en accès au Fichier");
								}
								else
								{
									infoA = ("Problème de l'application");
								}
								TextBox4texte.Text = infoA;
								fgeneral.BEEPSYSTEME(2);
							}
							else if (bip == 0)
							{
								fgeneral.BEEPSYSTEME(2);
							}
							else if (bip == 2)
							{
								fgeneral.BEEPSYSTEME(5);
							}
						}
						else
						{
							TextBox4texte.Text = infoA;
							if (bip == 0)
							{
								fgeneral.BEEPSYSTEME(2);
							}
							else if (bip == 2)
							{
								fgeneral.BEEPSYSTEME(5);
							}
						}
						// Puts the caret after the last character and selects the whole text.
						TextBox4texte.SelectionStart = ((TextBox4texte.Text) == null) ? 0 : (TextBox4texte.Text).Length;
						TextBox4texte.SelectionLength = ((TextBox4texte.Text) == null) ? 0 : (TextBox4texte.Text).Length;
					}
					break;
				// Panneau5 is rebuilt from scratch: the old dynamic controls are removed first. A
				// caption of "!" for Valider counts as no caption. Extra bit 0x02 hides the item
				// numbers and bit 0x04 sets the focus mode.
				case 7:
				case 8:
				case 12:
					// Panneau 5
					NETTOIEPANNEAU5();
					Btn5Valider.Height = 24;
					if (System.String.CompareOrdinal(textebtnAnnuler, "") != 0)
					{
						Btn5Annuler.Text = textebtnAnnuler;
					}
					if (System.String.CompareOrdinal(textebtnOk, "!") == 0)
					{
						textebtnOk = "";
					}
					if (System.String.CompareOrdinal(textebtnOk, "") != 0)
					{
						Btn5Valider.Text = textebtnOk;
					}
					if ((extra & 0x00000002) == 0x00000002)
					{
						tstbool = false;
					}
					else
					{
						tstbool = true;
					}
					if ((extra & 0x00000004) == 0x00000004)
					{
						VG_FFocusmode = 1;
					}
					else
					{
						VG_FFocusmode = 0;
					}
					if (FboitesDiverses.VG_GBoutonsMenuLabelColor == Color.Empty)
					{
						col = (Color.MediumBlue);
					}
					else
					{
						col = (FboitesDiverses.VG_GBoutonsMenuLabelColor);
					}
					Panneau5.Top = 21 + b;
					Panneau5.Left = b;
					if (XformAppelante == null)
					{
						Height = (Screen.PrimaryScreen.Bounds.Height - 0 - PanneauPosTop);
					}
					else
					{
						Height = ((XformAppelante.Height - 0 - PanneauPosTop));
					}
					nnum9 = 0;
					aa = fgeneral.TAILLETEXTE("W", Btn5FauxBouton.Font, true);
					tailicy = aa.Height;
					tailicx = aa.Width;
					aa = fgeneral.TAILLETEXTE(Btn5Annuler.Text, Btn5FauxBouton.Font, true);
					// nnum10 tracks the widest caption. It starts from the Annuler caption width,
					// capped at the button width minus 10.
					nnum10 = aa.Width;
					if (nnum10 > Btn5Annuler.Width - 10)
					{
						nnum10 = Btn5Annuler.Width - 10;
					}
					// Captions are read from infoA separated by '\0', up to 9. An empty segment
					// stops the scan, and text after the last '\0' is ignored. "Un\0Deux\0" gives
					// 2 items, "Un\0Deux" gives 1.
					if (System.String.CompareOrdinal(infoA, "") != 0)
					{
						tt = "";
						int tstint = ((infoA == null) ? 0 : infoA.Length);
						for (i = 1; i <= tstint; i++)
						{
							if (infoA[(i - 1)] == Convert.ToChar(0))
							{
								if (System.String.CompareOrdinal(tt, "") == 0)
								{
									break;
								}
								else
								{
									if (nnum9 >= 9)
									{
										break;
									}
									nnum9 = nnum9 + 1;
									infobtn5[(nnum9 -1)] = (tt);
									aa = fgeneral.TAILLETEXTE(tt, Btn5FauxBouton.Font, true);
									largeuritem = (aa.Width);
									if (largeuritem > nnum10)
									{
										nnum10 = largeuritem;
									}
									tt = "";
								}
							}
							else
							{
								tt = (tt + infoA[(i - 1)]);
							}
						}
					}
					for (i = 1; i <= 9; i++)
					{
						chbox5[(i -1)] = false;
					}
					// For check boxes, each digit in infoB pre-checks that item; "13" checks items
					// 1 and 3. Other types take intA as the default item, reset to 1 when outside
					// 1..count.
					if (PanneauType == 12)
					{
						VG_FNumSaisi = 1;
						if (System.String.CompareOrdinal(infoB, "") != 0)
						{
							int tstint = ((infoB == null) ? 0 : infoB.Length);
							for (i = 1; i <= tstint; i++)
							{
								switch(infoB[(i - 1)])
								{
									case '1':
										chbox5[0] = true;
										break;
									case '2':
										chbox5[1] = true;
										break;
									case '3':
										chbox5[2] = true;
										break;
									case '4':
										chbox5[3] = true;
										break;
									case '5':
										chbox5[4] = true;
										break;
									case '6':
										chbox5[5] = true;
										break;
									case '7':
										chbox5[6] = true;
										break;
									case '8':
										chbox5[7] = true;
										break;
									case '9':
										chbox5[8] = true;
										break;
								}
							}
						}
					}
					else
					{
						VG_FNumSaisi = intA;
						if (VG_FNumSaisi <= 0)
						{
							VG_FNumSaisi = 1;
						}
						if (VG_FNumSaisi > nnum9)
						{
							VG_FNumSaisi = 1;
						}
					}
					// Extra bit 0x01 (strict, no Annuler) is dropped when there are no items, so
					// the dialog can still be closed.
					if (nnum9 == 0)
					{
						if ((extra & 0x00000001) == 0x00000001)
						{
							extra--;
						}
					}
					if ((extra & 0x00000001) == 0x00000001)
					{
						VG_FStrict = true;
					}
					else
					{
						VG_FStrict = false;
						// Outside strict mode, an Annuler caption of "!" or "?" sets bit 0x01,
						// which hides the button; "?" also shows the close box. The bit is known
						// to be clear at this point, so the increment sets exactly that bit.
						if (System.String.CompareOrdinal(textebtnAnnuler, "!") == 0)
						{
							extra++;
						}
						else if (System.String.CompareOrdinal(textebtnAnnuler, "?") == 0)
						{
							extra++;
							fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);
							PictureBoxFerme.Top = (int)((((LabelTitre.Height - PictureBoxFerme.Height) / 2)) + b);
							PictureBoxFerme.Left = Panneau5.Width - PictureBoxFerme.Width + b - 2;
							PictureBoxFerme.Visible = true;
						}
					}
					// Annuler is 20 high for more than 6 items and 33 otherwise. Type 7 centres it
					// alone. Types 8 and 12 split the space: with a panel width of 230, Annuler
					// sits at (230 − 192) / 4 = 9 and Valider at 3 × 9 + 96 = 123.
					if ((extra & 0x00000001) == 0x00000000)
					{
						Btn5Annuler.Visible = true;
						Btn5Annuler.Width = 96;
						Btn5Annuler.Top = 3;
						if (nnum9 > 6)
						{
							Btn5Annuler.Height = 20;
						}
						else
						{
							Btn5Annuler.Height = 33;
						}
						if (PanneauType == 7)
						{
							Btn5Valider.Visible = false;
							Btn5Annuler.Left = (int)((Panneau5.ClientRectangle.Width - 96) / 2.0d);
						}
						else
						{
							Btn5Valider.Top = 3;
							Btn5Valider.Height = Btn5Annuler.Height;
							Btn5Annuler.Left = (int)((Panneau5.ClientRectangle.Width - 96 - 96) / 4.0d);
							Btn5Valider.Visible = true;
							Btn5Valider.Left = (3 * Btn5Annuler.Left + 96);
							Btn5Valider.Width = 96;
						}
						nY = (3 + Btn5Annuler.Height);
					}
					else
					{
						Btn5Annuler.Visible = false;
						if (PanneauType == 8 || PanneauType == 12)
						{
							Btn5Valider.Top = 3;
							Btn5Valider.Visible = true;
							if (nnum9 > 6)
							{
								Btn5Valider.Height = 20;
							}
							else
							{
								Btn5Valider.Height = 33;
							}
							nY = (3 + Btn5Valider.Height);
							Btn5Valider.Width = 96;
							Btn5Valider.Left = (int)((Panneau5.ClientRectangle.Width - Btn5Valider.Width) / 2.0d);
						}
						else
						{
							Btn5Valider.Visible = false;
							if (labok == od)
							{
								nY = 3;
							}
							else
							{
								nY = 0;
							}
						}
					}
					// Extra bit 0x20 places the message label below the items; otherwise it sits
					// above them, and nY is advanced past it.
					if (System.String.CompareOrdinal(infolabel, "") != 0)
					{
						Label5info.Text = infolabel;
						Label5info.Left = 4;
						Label5info.Width = (Panneau5.ClientRectangle.Width - 8);
						if ((extra & 0x00000010) == 0x00000010)
						{
							Label5info.TextAlign = ContentAlignment.TopLeft;
						}
						else
						{
							Label5info.TextAlign = ContentAlignment.TopCenter;
						}
						fgeneral.LABELHAUTEURAJUSTE(Label5info, infolabel, false, false);
						if ((extra & 0x00000020) == 0x00000020)
						{
							labdedans = true;
						}
						else
						{
							labdedans = false;
							Label5info.Top = nY + 1;
						}
						nY = nY + Label5info.Height;
						Label5info.Visible = true;
					}
					else
					{
						Label5info.Visible = false;
						labdedans = false;
					}
					if (nnum9 > 0)
					{
						// Row height is the space left under the buttons and label, divided by the
						// item count, minus 3, capped at 33. With a height of 400, b = 1, nY = 36
						// and 5 items: 338 / 5 = 67, minus 3 gives 64, capped to 33.
						imlheight = (this.Height - 20) - (3 * b) - nY - 3;
						imlheight = (((int)((imlheight / (double) nnum9)))) - 3;
						if (imlheight > 33)
						{
							imlheight = 33;
						}
						if (imlheight > 0)
						{
							nY = nY + 3;
							imgheight = -1;
							// Type 7 buttons are as wide as the widest caption plus room for the
							// numbers, at least 150 and no wider than the panel; Annuler is given
							// the same width and position. Radio and check items get the caption
							// width plus 20, with the number placed to their left.
							if (PanneauType == 7)
							{
								if (tstbool)
								{
									imlwidth = nnum10 + (2 * tailicx) + 10;
								}
								else
								{
									imlwidth = nnum10 + 10;
								}
								if (imlwidth > Panneau5.ClientRectangle.Width)
								{
									imlwidth = Panneau5.ClientRectangle.Width - 4;
									tstbool = false;
								}
								else if (imlwidth < 150)
								{
									imlwidth = 150;
								}
								nX = (int)((Panneau5.ClientRectangle.Width - imlwidth) / 2.0d);
								if ((extra & 0x00000001) == 0x00000000)
								{
									Btn5Annuler.Left = nX;
									Btn5Annuler.Width = imlwidth;
								}
							}
							else
							{
								imlwidth = nnum10 + 20;
								if (tstbool == od)
								{
									if ((imlwidth + tailicx) > Panneau5.ClientRectangle.Width)
									{
										tstbool = false;
									}
								}
								if (tstbool == od)
								{
									nX = tailicx + (int)((Panneau5.ClientRectangle.Width - imlwidth - tailicx) / 2.0d);
								}
								else
								{
									nX = ((int)((Panneau5.ClientRectangle.Width - imlwidth) / 2.0d));
								}
								if (nX <= 0)
								{
									nX = 1;
								}
							}
							// The arrays have one slot per caption, but only the array matching
							// the type is filled; the number labels are filled for every type.
							VG_Flistebtn = new ButtonE[nnum9];
							VG_Flistelabel = new Label[nnum9];
							VG_Flisteradiobtn = new RadioButton[nnum9];
							VG_Flistecheckbox = new CheckBox[nnum9];
							if (labdedans == od)
							{
								nY = nY - Label5info.Height;
							}
							for (i = 1; i <= nnum9; i++)
							{
								switch (PanneauType)
								{
									case 7:
										// bouton
										if (imgheight < 0)
										{
											imgheight = (int)((((imlheight - tailicy) / 2.0d)) - 1);
											if (imgheight < 5)
											{
												imgheight = 0;
												tailicy = imlheight;
											}
										}
										VG_Flistebtn[(i -1)] = new ButtonE();
										VG_Flistebtn[(i -1)].NumeroVisible = tstbool;
										VG_Flistebtn[(i -1)].NumeroColor = col;
										VG_Flistebtn[(i -1)].Numero = i;
										VG_Flistebtn[(i -1)].Top = nY;
										VG_Flistebtn[(i -1)].Left = nX;
										VG_Flistebtn[(i -1)].Height = imlheight;
										VG_Flistebtn[(i -1)].Width = imlwidth;
										VG_Flistebtn[(i -1)].Text = infobtn5[(i -1)];
										if ((extra & 0x00000040) == 0x00000040)
										{
											VG_Flistebtn[(i -1)].Gradient = FboitesDiverses.VG_GBoutonsMenuGradient;
											if (FboitesDiverses.VG_GBoutonsMenuBackColor != Color.Empty)
											{
												VG_Flistebtn[(i -1)].FondColor = FboitesDiverses.VG_GBoutonsMenuBackColor;
											}
											else
											{
												VG_Flistebtn[(i -1)].FondColor = Btn5Annuler.BackColor;
											}
										}
										else
										{
											VG_Flistebtn[(i -1)].Gradient = false;
											VG_Flistebtn[(i -1)].FondColor = Btn5Annuler.BackColor;
										}
										VG_Flistebtn[(i -1)].Font = Btn5FauxBouton.Font;
										Panneau5.Controls.Add(VG_Flistebtn[(i -1)]);
										// Only buttons get a Click handler. Radio buttons and
										// check boxes change state on click and act through the
										// key handlers and Valider.
										VG_Flistebtn[(i -1)].Click += new EventHandler(MultiBtn5_Click);
										VG_Flistebtn[(i -1)].KeyPress += new KeyPressEventHandler(MultiBtn5_KeyPress);
										VG_Flistebtn[(i -1)].KeyDown += new KeyEventHandler(MultiBtn5_KeyDown);
										// Label
										VG_Flistelabel[(i -1)] = new Label();
										VG_Flistelabel[(i -1)].Left = nX + 5;
										VG_Flistelabel[(i -1)].Top = nY + imgheight + 1;
										VG_Flistelabel[(i -1)].Height = tailicy;
										VG_Flistelabel[(i -1)].Width = tailicx;
										VG_Flistelabel[(i -1)].Text = (i).ToString();
										VG_Flistelabel[(i -1)].Visible = tstbool;
										VG_Flistelabel[(i -1)].ForeColor = col;
										VG_Flistelabel[(i -1)].BackColor = Btn5Annuler.BackColor;
										VG_Flistelabel[(i -1)].Font = Btn5FauxBouton.Font;
										Panneau5.Controls.Add(VG_Flistelabel[(i -1)]);
										break;
									case 8:
										VG_Flisteradiobtn[(i -1)] = new RadioButton();
										VG_Flisteradiobtn[(i -1)].Top = nY;
										VG_Flisteradiobtn[(i -1)].Left = nX;
										VG_Flisteradiobtn[(i -1)].Height = imlheight;
										VG_Flisteradiobtn[(i -1)].Width = imlwidth;
										VG_Flisteradiobtn[(i -1)].Text = infobtn5[(i -1)];
										VG_Flisteradiobtn[(i -1)].BackColor = Panneau5.BackColor;
										VG_Flisteradiobtn[(i -1)].Font = Btn5FauxBouton.Font;
										Panneau5.Controls.Add(VG_Flisteradiobtn[(i -1)]);
										VG_Flisteradiobtn[(i -1)].KeyPress += new KeyPressEventHandler(MultiBtn5_KeyPress);
										VG_Flisteradiobtn[(i -1)].KeyDown += new KeyEventHandler(MultiBtn5_KeyDown);
										VG_Flistelabel[(i -1)] = new Label();
										VG_Flistelabel[(i -1)].Left = nX - tailicx;
										if (imgheight < 0)
										{
											imgheight = (int)((((VG_Flisteradiobtn[(i -1)].Height - tailicy) / 2.0d)) - 1);
											if (imgheight == 0)
											{
												if (VG_Flisteradiobtn[(i -1)].Height < tailicy)
												{
													tailicy = VG_Flisteradiobtn[(i -1)].Height;
												}
											}
										}
										VG_Flistelabel[(i -1)].Top = nY + imgheight + 1;
										VG_Flistelabel[(i -1)].Height = tailicy;
										VG_Flistelabel[(i -1)].Width = tailicx;
										VG_Flistelabel[(i -1)].Text = (i).ToString();
										VG_Flistelabel[(i -1)].Visible = tstbool;
										VG_Flistelabel[(i -1)].ForeColor = col;
										VG_Flistelabel[(i -1)].BackColor = Panneau5.BackColor;
										VG_Flistelabel[(i -1)].Font = Btn5FauxBouton.Font;
										Panneau5.Controls.Add(VG_Flistelabel[(i -1)]);
										break;
									case 12:
										VG_Flistecheckbox[(i -1)] = new CheckBox();
										VG_Flistecheckbox[(i -1)].Top = nY;
										VG_Flistecheckbox[(i -1)].Left = nX;
										VG_Flistecheckbox[(i -1)].Height = imlheight;
										VG_Flistecheckbox[(i -1)].Width = imlwidth;
										VG_Flistecheckbox[(i -1)].Text = infobtn5[(i -1)];
										VG_Flistecheckbox[(i -1)].Checked = chbox5[(i -1)];
										VG_Flistecheckbox[(i -1)].BackColor = Panneau5.BackColor;
										VG_Flistecheckbox[(i -1)].Font = Btn5FauxBouton.Font;
										Panneau5.Controls.Add(VG_Flistecheckbox[(i -1)]);
										VG_Flistecheckbox[(i -1)].KeyPress += new KeyPressEventHandler(MultiBtn5_KeyPress);
										VG_Flistecheckbox[(i -1)].KeyDown += new KeyEventHandler(MultiBtn5_KeyDown);
										VG_Flistelabel[(i -1)] = new Label();
										VG_Flistelabel[(i -1)].Left = nX - tailicx;
										if (imgheight < 0)
										{
											imgheight = (int)((((VG_Flistecheckbox[(i -1)].Height - tailicy) / 2.0d)) - 1);
											if (imgheight == 0)
											{
												if (VG_Flistecheckbox[(i -1)].Height < tailicy)
												{
													tailicy = VG_Flistecheckbox[(i -1)].Height;
												}
											}
										}
										VG_Flistelabel[(i -1)].Top = nY + imgheight + 1;
										VG_Flistelabel[(i -1)].Height = tailicy;
										VG_Flistelabel[(i -1)].Width = tailicx;
										VG_Flistelabel[(i -1)].Text = (i).ToString();
										VG_Flistelabel[(i -1)].Visible = tstbool;
										VG_Flistelabel[(i -1)].ForeColor = col;
										VG_Flistelabel[(i -1)].BackColor = Panneau5.BackColor;
										VG_Flistelabel[(i -1)].Font = Btn5FauxBouton.Font;
										Panneau5.Controls.Add(VG_Flistelabel[(i -1)]);
										break;
								}
								// Each row adds its height plus a 3-pixel gap.
								nY = nY + imlheight + 3;
							}
							if (labdedans == od)
							{
								Label5info.Top = nY + 1;
								nY = nY + Label5info.Height;
							}
						}
					}
					// The window shrinks to fit its content, except in overlay mode, where it
					// keeps the caller's height.
					if (labok == false)
					{
						Height = nY + 20 + 1 + (2 * b);
					}
					Panneau5.Height = ((this.Height - 20 - 1 - 2 * b));
					Panneau5.Visible = true;
					Width = (Panneau5.Width + (2 * b));
					fgeneral.FORMTOP(this, true);
					Panneau5.Focus();
					if (bip == 0)
					{
						fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.BEEPSYSTEME(5);
					}
					break;
				case 11:
				case 14:
					// Panneau 7
					VG_FOptionDiv = 0;
					if ((extra & 0x00000001) == 0x00000001)
					{
						VG_FOptionDiv = 1;
					}
					if ((extra & 0x00000002) == 0x00000002)
					{
						if (VG_FOptionDiv == 0)
						{
							VG_FOptionDiv = 2;
						}
					}
					Panneau7.Top = 21 + b;
					Panneau7.Left = b;
					Label7info.Left = 4;
					Label7info.Width = (Panneau7.ClientRectangle.Width - 8);
					if ((extra & 0x00000010) == 0x00000010)
					{
						Label7info.TextAlign = ContentAlignment.TopLeft;
					}
					else
					{
						Label7info.TextAlign = ContentAlignment.TopCenter;
					}
					Label7info.Text = infolabel;
					if (System.String.CompareOrdinal(textebtnAnnuler, "") != 0)
					{
						Btn7Annuler.Text = textebtnAnnuler;
					}
					if (System.String.CompareOrdinal(textebtnOk, "") != 0)
					{
						Btn7Oui.Text = textebtnOk;
					}
					if (System.String.CompareOrdinal(infoA, "") != 0)
					{
						Btn7Non.Text = infoA;
					}
					if (System.String.CompareOrdinal(infoB, "") != 0)
					{
						Btn7Autre.Text = infoB;
					}
					Btn7Non.Left = 4;
					Btn7Oui.Left = Panneau7.Width - Btn7Oui.Width - 4;
					// Type 14 arranges four buttons in a 2 × 2 grid; type 11 hides Autre and
					// centres Annuler below Non and Oui.
					if (PanneauType == 14)
					{
						Btn7Annuler.Left = Btn7Non.Left;
						Btn7Autre.Left = Btn7Oui.Left;
						Btn7Autre.Visible = true;
					}
					else
					{
						Btn7Autre.Visible = false;
						Btn7Annuler.Left = (int)(((Panneau7.Width - Btn7Annuler.Width) / 2));
					}
					fgeneral.LABELHAUTEURAJUSTE(Label7info, infolabel, true, false);
					Panneau7.Height = (Label7info.Top + Label7info.Height);
					Width = (Panneau7.Width + (2 * b));
					Height = (Panneau7.Height + 20 + 1 + (2 * b));
					Panneau7.Visible = true;
					fgeneral.FORMTOP(this, true);
					Panneau7.Focus();
					if (bip == 0)
					{
						fgeneral.BEEPSYSTEME(2);
					}
					else if (bip == 2)
					{
						fgeneral.BEEPSYSTEME(5);
					}
					break;
				case 0:
					break;
			}
			// The title strip spans the window inside the border.
			LabelTitre.Width = Width - 2 * b;
			// Positionnement
			if (labok == od)
			{
				if (XformAppelante != null)
				{
					if (VG_FAvecCadre == od)
					{
						Top = XformAppelante.Top;
						Left = XformAppelante.Left;
					}
					else
					{
						Top = XformAppelante.Top + 1;
						Left = XformAppelante.Left + 1;
					}
				}
			}
			else
			{
				if (d == false)
				{
					if (XformAppelante != null)
					{
						Top = XformAppelante.Top + PanneauPosTop;
						Left = XformAppelante.Left + 12;
					}
					else
					{
						fgeneral.CENTRERFORM(this, null, PanneauPosTop, -1);
					}
				}
				else
				{
					fgeneral.CENTRERFORM(this, XformAppelante, PanneauPosTop, -1);
				}
			}
			ffont = null;
			// Arms the one-time focus step and re-enables the change handlers, so the form is
			// ready to be shown.
			VG_Fpremactivation = true;
			VG_Finitform = false;
		}
		// Boutons provenant de Panneau5 multibtn ou label , ou alerte
		internal void MultiBtn5_Click(object sender, System.EventArgs e)
		{
			// Only type 7 closes on a click; BTNOULABELORIGINE converts the clicked button or
			// label into its item number, and -1 is ignored.
			if (VG_FPanneauChoix == 7)
			{
				int numbtn = FboitesDiverses.BTNOULABELORIGINE(true, sender);
				if (numbtn != -1)
				{
					VG_FNumSaisi = numbtn;
					DialogResult = DialogResult.OK;
				}
			}
		}
		internal void MultiBtn5_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			bool n = true;
			int  i = -1;
			int  numbtn = 0;
			bool d;
			// The lookup flag is true only for type 7, matching the flag used when the controls
			// were created.
			if (VG_FPanneauChoix == 7)
			{
				d = true;
			}
			else
			{
				d = false;
			}
			i = -1;
			string s = "";
			switch (e.KeyChar)
			{
				case '\r':
					e.Handled = true;
					if (FboitesDiverses.VG_GEnterValide == n)
					{
						// For check boxes, Enter switches the box under focus through
						// CHANGECHECKEDBTN5 and leaves the dialog open. For other types it returns
						// the focused item's number.
						if (VG_FPanneauChoix == 12)
						{
							numbtn = FboitesDiverses.BTNOULABELORIGINE(d, sender);
							if (numbtn > 0 && numbtn <= 9)
							{
								FboitesDiverses.CHANGECHECKEDBTN5(Panneau5, numbtn);
							}
							i = -1;
						}
						else
						{
							i = FboitesDiverses.BTNOULABELORIGINE(d, sender);
						}
					}
					break;
				case '\x001b':
					// Escape cancels with 0 and "\0" unless strict mode is on and Annuler is
					// hidden.
					if (VG_FStrict == false)
					{
						s = '\0'.ToString();
						i = 0;
					}
					else if (Btn5Annuler.Visible == n)
					{
						s = '\0'.ToString();
						i = 0;
					}
					break;
				case '1':
				case '2':
				case '3':
				case '4':
				case '5':
				case '6':
				case '7':
				case '8':
				case '9':
					if (VG_FPanneauChoix == 12)
					{
						FboitesDiverses.BTNOULABELEXISTE(d, Panneau5, System.Convert.ToString(e.KeyChar), true, false);
					}
					else
					{
						i = FboitesDiverses.BTNOULABELEXISTE(d, Panneau5, System.Convert.ToString(e.KeyChar), true, false);
					}
					break;
			}
			// A result other than -1 closes the dialog with OK; cancel and choice are told apart
			// by the number.
			if (i != -1)
			{
				e.Handled = true;
				VG_FNumSaisi = i;
				VG_FListeSaisi = s;
				DialogResult = DialogResult.OK;
			}
		}
		internal void MultiBtn5_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = fgeneral.TOUCHETESTE(((ushort) e.KeyValue));
		}
		// Panneau6
		internal void DEPLACER6(bool plus)
		{
			// Swaps the selected active row with its neighbour (plus → next, otherwise previous)
			// only when that neighbour is also active. Text and SubItems[2] are exchanged, but
			// SubItems[1] stays in place, so ranks remain tied to positions. A1,B2 with A selected
			// and plus gives B1,A2.
			int  a = ListView6.Items.Count;
			if (a > 0)
			{
				if (ListView6.SelectedIndices.Count > 0)
				{
					int  i = ListView6.SelectedIndices[0];
					string motif1;
					string motif = ListView6.Items[i].SubItems[1].Text;
					if (System.String.CompareOrdinal(motif, "0") != 0)
					{
						if (plus)
						{
							if ((i + 1) < a)
							{
								motif1 = ListView6.Items[(i + 1)].SubItems[1].Text;
								if (System.String.CompareOrdinal(motif1, "0") != 0)
								{
									string numori = ListView6.Items[i].Text;
									string backori = ListView6.Items[i].SubItems[2].Text;
									string numplus = ListView6.Items[(i + 1)].Text;
									string backplus = ListView6.Items[(i + 1)].SubItems[2].Text;
									ListView6.Items[i].Text = numplus;
									ListView6.Items[i].SubItems[2].Text = backplus;
									ListView6.Items[(i + 1)].Text = numori;
									ListView6.Items[(i + 1)].SubItems[2].Text = backori;
									// The selection follows the moved row, so repeated presses
									// keep moving the same entry.
									ListView6.EnsureVisible((i + 1));
									ListView6.Items[(i + 1)].Selected = true;
									ListView6.Items[i].Selected = false;
									ListView6.Items[i].Focused = false;
								}
							}
						}
						else
						{
							if (i > 0)
							{
								motif1 = ListView6.Items[(i - 1)].SubItems[1].Text;
								if (System.String.CompareOrdinal(motif1, "0") != 0)
								{
									string numori = ListView6.Items[i].Text;
									string backori = ListView6.Items[i].SubItems[2].Text;
									string numplus = ListView6.Items[(i - 1)].Text;
									string backplus = ListView6.Items[(i - 1)].SubItems[2].Text;
									ListView6.Items[i].Text = numplus;
									ListView6.Items[i].SubItems[2].Text = backplus;
									ListView6.Items[(i - 1)].Text = numori;
									ListView6.Items[(i - 1)].SubItems[2].Text = backori;
									ListView6.EnsureVisible((i - 1));
									ListView6.Items[(i - 1)].Selected = true;
									ListView6.Items[i].Selected = false;
									ListView6.Items[i].Focused = false;
								}
							}
						}
					}
					else
					{
						// An inactive row cannot be moved, and a press without a selection also
						// beeps.
						fgeneral.BEEPERR();
					}
				}
				else
				{
					fgeneral.BEEPERR();
				}
				ListView6.Focus();
			}
			else
			{
				fgeneral.BEEPERR();
				Btn6Annuler.Focus();
			}
		}
		// Panneau6
		internal void DOUBLECLICK6(object sender, System.EventArgs e)
		{
			// A double click picks a row in type 10 only when TPPDA() is false; the row is
			// returned 1-based.
			if (fgeneral.TPPDA() == false)
			{
				if (VG_FPanneauChoix == 10)
				{
					int  nnum10 = 0;
					if (ListView6.SelectedIndices.Count > 0)
					{
						nnum10 = ListView6.SelectedIndices[0] + 1;
					}
					else
					{
						nnum10 = 0;
					}
					if (nnum10 > 0)
					{
						VG_FNumSaisi = nnum10;
						DialogResult = DialogResult.OK;
					}
				}
			}
		}
		#endregion
		/// <summary>
		/// Creates the controls, attaches the list's DoubleClick handler, and applies Xfont, when
		/// given, to the message labels, entry boxes, list and measuring button. Errors while
		/// setting the font are ignored.
		/// </summary>
		public FormBoitesDiverses(Font Xfont)
		{
			//
			// Required for Windows Form Designer support
			//
			VG_FisDisposedCF = false;
			InitializeComponent();
			ListView6.DoubleClick += new EventHandler(DOUBLECLICK6);
			AutoScale = false;
			VG_FXorig = -1;
			VG_FYorig = -1;
			if (VG_FXorig != -1)
			{
				DOUBLECLICK6(null, System.EventArgs.Empty);
			}
			// The measuring button is never displayed; AFFICHEFORM only reads its font for sizing
			// and for the dynamic controls.
			Btn5FauxBouton.Visible = false;
			if (Xfont != null)
			{
				try {
					Label1Info.Font = Xfont;
					Label2info.Font = Xfont;
					Label3info.Font = Xfont;
					Label6Info.Font = Xfont;
					TextBox2texte.Font = Xfont;
					TextBox4texte.Font = Xfont;
					Btn5FauxBouton.Font = Xfont;
					ListView6.Font = Xfont;
					LabelASaisir.Font = Xfont;
				} catch (Exception) {
				}
			}
			// Result and rule fields start from the same neutral values that AFFICHEFORM resets
			// them to, before any panel has been chosen.
			VG_FPanneauChoix = 0;
			VG_FMotDepasse = ("");
			VG_FMotDepasseSav = ("");
			VG_FTexteSaisi = ("");
			VG_FCarAutorise = ("");
			VG_FMinSaisie = 0;
			VG_FFocusmode = 0;
			VG_FMajusSaisie = false;
			VG_FNumSaisi = -1;
			VG_FValMinSaisie = 0;
			VG_FValMaxSaisie = 0;
			VG_FEditSaisieFin = false;
			VG_Fdernpositem = 0;
			VG_FOptionDiv = 0;
			VG_FDerntickErr = 0;
			VG_FListeSaisi = '\0'.ToString();
			VG_FStrict = false;
			VG_FAvecCadre = true;
			Text = (" ");
			// The fixed buttons are passed to BOUTONMULTILIGNES once here, and they keep that
			// setting for every panel type.
			fgeneral.BOUTONMULTILIGNES(Btn1Annuler);
			fgeneral.BOUTONMULTILIGNES(Btn1Ok);
			fgeneral.BOUTONMULTILIGNES(Btn2Annuler);
			fgeneral.BOUTONMULTILIGNES(Btn2Ok);
			fgeneral.BOUTONMULTILIGNES(Btn5Annuler);
			fgeneral.BOUTONMULTILIGNES(Btn5Valider);
			fgeneral.BOUTONMULTILIGNES(Btn6Annuler);
			fgeneral.BOUTONMULTILIGNES(Btn6Ok);
			fgeneral.BOUTONMULTILIGNES(Btn7Non);
			fgeneral.BOUTONMULTILIGNES(Btn7Oui);
			fgeneral.BOUTONMULTILIGNES(Btn7Annuler);
			fgeneral.BOUTONMULTILIGNES(Btn7Autre);
		}
	}
}
