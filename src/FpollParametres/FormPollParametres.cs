/*
 * Dialog that reads connection settings through POLLCOLITFICPARPROXY, lets the user edit them on
 * Terminal, Serveur and Proxy tabs, checks them, and writes them back with CREERFICPAR. The
 * constructor sets colours, size and button layout from FpollExecute settings, and reads a bit
 * mask that decides which fields and tabs can be edited; the Load handler fills the controls and
 * then applies that mask. The byte fichmodif links the handlers: 0 while Load fills controls, so
 * change events are ignored; 1 when no edit is pending; 2 after MODIF records an edit, which
 * enables validation and makes Closing refuse. Both buttons set it back to 1 before calling Close.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Borland.Delphi;
using FpollExecute.Units;
using FpollParametres.Units;

namespace FpollParametres
{
    /// <summary>
    /// Description résumée de FormPollParametres.
    /// </summary>
	[Borland.Delphi.TUnitName("FpollParametres")]
    public class FormPollParametres : System.Windows.Forms.Form
    {
		/// <summary>
		/// Container checked in Dispose; nothing in this class ever assigns it, so it stays null
		/// unless set elsewhere.
		/// </summary>
		private System.ComponentModel.Container Components = null;
		private System.Windows.Forms.NumericUpDown NumPortTCP;
		private System.Windows.Forms.TabControl TabControlParametres;
		private System.Windows.Forms.TabPage TabPageTerminal;
		private System.Windows.Forms.TabPage TabPageServeur;
		private System.Windows.Forms.RadioButton RadioButtonPaP;
		private System.Windows.Forms.RadioButton RadioButtonIP;
		private System.Windows.Forms.RadioButton RadioButtonDNS;
		private System.Windows.Forms.NumericUpDown NumIP1;
		private System.Windows.Forms.NumericUpDown NumIp2;
		private System.Windows.Forms.NumericUpDown NumIp3;
		private System.Windows.Forms.NumericUpDown NumIp4;
		private System.Windows.Forms.Label LabelPortServeur;
		private System.Windows.Forms.TextBox TextBoxDNS;
		private System.Windows.Forms.Label PanneauBas;
		private System.Windows.Forms.Button btnvalider;
		private System.Windows.Forms.Button Btnannuler;
		private System.Windows.Forms.Label LabelStationNo;
		private System.Windows.Forms.NumericUpDown NumStation;
		private System.Windows.Forms.CheckBox CheckBoxLogin;
		private System.Windows.Forms.TextBox TextBoxLogin;
		private System.Windows.Forms.CheckBox CheckBoxFuseau;
		private System.Windows.Forms.PictureBox PictureBoxSipTerminal;
		private System.Windows.Forms.PictureBox PictureBoxSipServeur;
		private System.Windows.Forms.TabPage TabPageProxy;
		private System.Windows.Forms.TextBox TextBoxProxyServeur;
		private System.Windows.Forms.TextBox TextBoxProxyLogin;
		private System.Windows.Forms.TextBox TextBoxProxyPasse;
		private System.Windows.Forms.CheckBox CheckBoxProxyActif;
		private System.Windows.Forms.Label LabelProxyPort;
		private System.Windows.Forms.NumericUpDown NumProxyPort;
		private System.Windows.Forms.ComboBox ComboBoxProxyMode;
		private System.Windows.Forms.Label LabelProxyLogin;
		private System.Windows.Forms.Label LabelProxyPasse;
		private System.Windows.Forms.PictureBox PictureBoxSipProxy;
		private System.Windows.Forms.PictureBox PictureBoxSipProxyLogin;
		private System.Windows.Forms.PictureBox PictureBoxSipProxyPasse;
		/// <summary>
		/// Edit state read by every change handler and by Closing: 0 while loading (edits ignored),
		/// 1 when no edit is pending, 2 after MODIF (closing blocked until validate or cancel).
		/// </summary>
		internal byte fichmodif;
		/// <summary>
		/// Set by the constructor for border styles 3 and 6; the Paint handler then draws a
		/// one-pixel black frame, and the tab control is inset by 2 pixels so the frame shows.
		/// </summary>
		internal bool dessinbordure;
		/// <summary>
		/// Permission flags taken from bits 1, 2 and 4 of the POLLCOPARAMETRESMASQUE result in the
		/// constructor; Load uses them to enable or disable the station, login and time zone
		/// controls.
		/// </summary>
		internal bool StationChange;
		internal bool LoginChange;
		internal bool FuseauChange;
		/// <summary>
		/// Window position handed to POLLCOFENPOSITIONNE during Load; -1 is the default when the
		/// caller sets nothing.
		/// </summary>
		public int PosOx = -1;
		public int PosOy = -1;
		/// <summary>
		/// Settings file path. If it is empty or null when Load runs, it is replaced by the
		/// POLLCOREPEXE result followed by \Pollcom.Par.
		/// </summary>
		public string PathNomFicParam = "";

		/// <summary>
		/// Builds and wires every control with design-time defaults: station 1 to 251 (default
		/// 100), both ports 1 to 30000, IP parts 0 to 255. The constructor then overrides colours,
		/// sizes, positions and the station maximum.
		/// </summary>
		private void InitializeComponent()
		{
			this.TabControlParametres = new System.Windows.Forms.TabControl();
			this.TabPageTerminal = new System.Windows.Forms.TabPage();
			this.PictureBoxSipTerminal = new System.Windows.Forms.PictureBox();
			this.CheckBoxFuseau = new System.Windows.Forms.CheckBox();
			this.TextBoxLogin = new System.Windows.Forms.TextBox();
			this.CheckBoxLogin = new System.Windows.Forms.CheckBox();
			this.NumStation = new System.Windows.Forms.NumericUpDown();
			this.LabelStationNo = new System.Windows.Forms.Label();
			this.TabPageServeur = new System.Windows.Forms.TabPage();
			this.PictureBoxSipServeur = new System.Windows.Forms.PictureBox();
			this.NumPortTCP = new System.Windows.Forms.NumericUpDown();
			this.TextBoxDNS = new System.Windows.Forms.TextBox();
			this.LabelPortServeur = new System.Windows.Forms.Label();
			this.NumIp4 = new System.Windows.Forms.NumericUpDown();
			this.NumIp3 = new System.Windows.Forms.NumericUpDown();
			this.NumIp2 = new System.Windows.Forms.NumericUpDown();
			this.NumIP1 = new System.Windows.Forms.NumericUpDown();
			this.RadioButtonDNS = new System.Windows.Forms.RadioButton();
			this.RadioButtonIP = new System.Windows.Forms.RadioButton();
			this.RadioButtonPaP = new System.Windows.Forms.RadioButton();
			this.TabPageProxy = new System.Windows.Forms.TabPage();
			this.PictureBoxSipProxyPasse = new System.Windows.Forms.PictureBox();
			this.PictureBoxSipProxyLogin = new System.Windows.Forms.PictureBox();
			this.PictureBoxSipProxy = new System.Windows.Forms.PictureBox();
			this.LabelProxyLogin = new System.Windows.Forms.Label();
			this.ComboBoxProxyMode = new System.Windows.Forms.ComboBox();
			this.NumProxyPort = new System.Windows.Forms.NumericUpDown();
			this.LabelProxyPort = new System.Windows.Forms.Label();
			this.TextBoxProxyPasse = new System.Windows.Forms.TextBox();
			this.TextBoxProxyLogin = new System.Windows.Forms.TextBox();
			this.TextBoxProxyServeur = new System.Windows.Forms.TextBox();
			this.LabelProxyPasse = new System.Windows.Forms.Label();
			this.CheckBoxProxyActif = new System.Windows.Forms.CheckBox();
			this.PanneauBas = new System.Windows.Forms.Label();
			this.btnvalider = new System.Windows.Forms.Button();
			this.Btnannuler = new System.Windows.Forms.Button();
			this.TabControlParametres.SuspendLayout();
			this.TabPageTerminal.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumStation)).BeginInit();
			this.TabPageServeur.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumPortTCP)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIp4)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIp3)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIp2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIP1)).BeginInit();
			this.TabPageProxy.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.NumProxyPort)).BeginInit();
			this.SuspendLayout();
			// 
			// TabControlParametres
			// 
			this.TabControlParametres.Controls.Add(this.TabPageTerminal);
			this.TabControlParametres.Controls.Add(this.TabPageServeur);
			this.TabControlParametres.Controls.Add(this.TabPageProxy);
			this.TabControlParametres.Location = new System.Drawing.Point(0, 0);
			this.TabControlParametres.Name = "TabControlParametres";
			this.TabControlParametres.SelectedIndex = 0;
			this.TabControlParametres.Size = new System.Drawing.Size(235, 176);
			this.TabControlParametres.TabIndex = 4;
			this.TabControlParametres.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TabControlParametres_KeyPress);
			this.TabControlParametres.SelectedIndexChanged += new System.EventHandler(this.TabControlParametres_SelectedIndexChanged);
			// 
			// TabPageTerminal
			// 
			this.TabPageTerminal.Controls.Add(this.PictureBoxSipTerminal);
			this.TabPageTerminal.Controls.Add(this.CheckBoxFuseau);
			this.TabPageTerminal.Controls.Add(this.TextBoxLogin);
			this.TabPageTerminal.Controls.Add(this.CheckBoxLogin);
			this.TabPageTerminal.Controls.Add(this.NumStation);
			this.TabPageTerminal.Controls.Add(this.LabelStationNo);
			this.TabPageTerminal.Location = new System.Drawing.Point(4, 25);
			this.TabPageTerminal.Name = "TabPageTerminal";
			this.TabPageTerminal.Size = new System.Drawing.Size(227, 147);
			this.TabPageTerminal.TabIndex = 0;
			this.TabPageTerminal.Text = "Terminal";
			this.TabPageTerminal.Click += new System.EventHandler(this.TabPageTerminal_Click);
			// 
			// PictureBoxSipTerminal
			// 
			this.PictureBoxSipTerminal.BackColor = System.Drawing.Color.Red;
			this.PictureBoxSipTerminal.Location = new System.Drawing.Point(202, 95);
			this.PictureBoxSipTerminal.Name = "PictureBoxSipTerminal";
			this.PictureBoxSipTerminal.Size = new System.Drawing.Size(20, 20);
			this.PictureBoxSipTerminal.TabIndex = 5;
			this.PictureBoxSipTerminal.TabStop = false;
			this.PictureBoxSipTerminal.Click += new System.EventHandler(this.PictureBoxSipTerminal_Click);
			// 
			// CheckBoxFuseau
			// 
			this.CheckBoxFuseau.Location = new System.Drawing.Point(13, 123);
			this.CheckBoxFuseau.Name = "CheckBoxFuseau";
			this.CheckBoxFuseau.Size = new System.Drawing.Size(202, 16);
			this.CheckBoxFuseau.TabIndex = 4;
			this.CheckBoxFuseau.Text = "Fuseau Horaire de Paris";
			this.CheckBoxFuseau.Click += new System.EventHandler(this.CheckBoxFuseau_Click);
			// 
			// TextBoxLogin
			// 
			this.TextBoxLogin.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBoxLogin.Location = new System.Drawing.Point(12, 95);
			this.TextBoxLogin.Name = "TextBoxLogin";
			this.TextBoxLogin.Size = new System.Drawing.Size(180, 22);
			this.TextBoxLogin.TabIndex = 3;
			this.TextBoxLogin.Text = "TextBox1";
			this.TextBoxLogin.TextChanged += new System.EventHandler(this.TextBoxLogin_TextChanged);
			this.TextBoxLogin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxLogin_KeyPress);
			// 
			// CheckBoxLogin
			// 
			this.CheckBoxLogin.Location = new System.Drawing.Point(13, 71);
			this.CheckBoxLogin.Name = "CheckBoxLogin";
			this.CheckBoxLogin.Size = new System.Drawing.Size(144, 18);
			this.CheckBoxLogin.TabIndex = 2;
			this.CheckBoxLogin.Text = "Login Anonyme";
			this.CheckBoxLogin.Click += new System.EventHandler(this.CheckBoxLogin_Click);
			// 
			// NumStation
			// 
			this.NumStation.BackColor = System.Drawing.Color.Cornsilk;
			this.NumStation.Location = new System.Drawing.Point(113, 20);
			this.NumStation.Maximum = new System.Decimal(new int[] {
																	   251,
																	   0,
																	   0,
																	   0});
			this.NumStation.Minimum = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.NumStation.Name = "NumStation";
			this.NumStation.Size = new System.Drawing.Size(61, 22);
			this.NumStation.TabIndex = 1;
			this.NumStation.Value = new System.Decimal(new int[] {
																	 100,
																	 0,
																	 0,
																	 0});
			this.NumStation.ValueChanged += new System.EventHandler(this.NumStation_ValueChanged);
			this.NumStation.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumStation_KeyPress);
			this.NumStation.Enter += new System.EventHandler(this.NumStation_Enter);
			// 
			// LabelStationNo
			// 
			this.LabelStationNo.Location = new System.Drawing.Point(12, 23);
			this.LabelStationNo.Name = "LabelStationNo";
			this.LabelStationNo.Size = new System.Drawing.Size(96, 15);
			this.LabelStationNo.TabIndex = 0;
			this.LabelStationNo.Text = "No de Station";
			// 
			// TabPageServeur
			// 
			this.TabPageServeur.Controls.Add(this.PictureBoxSipServeur);
			this.TabPageServeur.Controls.Add(this.NumPortTCP);
			this.TabPageServeur.Controls.Add(this.TextBoxDNS);
			this.TabPageServeur.Controls.Add(this.LabelPortServeur);
			this.TabPageServeur.Controls.Add(this.NumIp4);
			this.TabPageServeur.Controls.Add(this.NumIp3);
			this.TabPageServeur.Controls.Add(this.NumIp2);
			this.TabPageServeur.Controls.Add(this.NumIP1);
			this.TabPageServeur.Controls.Add(this.RadioButtonDNS);
			this.TabPageServeur.Controls.Add(this.RadioButtonIP);
			this.TabPageServeur.Controls.Add(this.RadioButtonPaP);
			this.TabPageServeur.Location = new System.Drawing.Point(4, 25);
			this.TabPageServeur.Name = "TabPageServeur";
			this.TabPageServeur.Size = new System.Drawing.Size(227, 147);
			this.TabPageServeur.TabIndex = 1;
			this.TabPageServeur.Text = "Serveur";
			// 
			// PictureBoxSipServeur
			// 
			this.PictureBoxSipServeur.BackColor = System.Drawing.Color.Red;
			this.PictureBoxSipServeur.Location = new System.Drawing.Point(200, 96);
			this.PictureBoxSipServeur.Name = "PictureBoxSipServeur";
			this.PictureBoxSipServeur.Size = new System.Drawing.Size(20, 20);
			this.PictureBoxSipServeur.TabIndex = 10;
			this.PictureBoxSipServeur.TabStop = false;
			this.PictureBoxSipServeur.Click += new System.EventHandler(this.PictureBoxSipServeur_Click);
			// 
			// NumPortTCP
			// 
			this.NumPortTCP.BackColor = System.Drawing.Color.Cornsilk;
			this.NumPortTCP.Location = new System.Drawing.Point(153, 121);
			this.NumPortTCP.Maximum = new System.Decimal(new int[] {
																	   30000,
																	   0,
																	   0,
																	   0});
			this.NumPortTCP.Minimum = new System.Decimal(new int[] {
																	   1,
																	   0,
																	   0,
																	   0});
			this.NumPortTCP.Name = "NumPortTCP";
			this.NumPortTCP.Size = new System.Drawing.Size(71, 22);
			this.NumPortTCP.TabIndex = 3;
			this.NumPortTCP.Value = new System.Decimal(new int[] {
																	 1000,
																	 0,
																	 0,
																	 0});
			this.NumPortTCP.ValueChanged += new System.EventHandler(this.NumPortTCP_ValueChanged);
			this.NumPortTCP.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumPortTCP_KeyPress);
			this.NumPortTCP.Enter += new System.EventHandler(this.NumPortTCP_Enter);
			// 
			// TextBoxDNS
			// 
			this.TextBoxDNS.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBoxDNS.Location = new System.Drawing.Point(6, 96);
			this.TextBoxDNS.Name = "TextBoxDNS";
			this.TextBoxDNS.Size = new System.Drawing.Size(186, 22);
			this.TextBoxDNS.TabIndex = 9;
			this.TextBoxDNS.Text = "TextBox1";
			this.TextBoxDNS.TextChanged += new System.EventHandler(this.TextBoxDNS_TextChanged);
			this.TextBoxDNS.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxDNS_KeyPress);
			// 
			// LabelPortServeur
			// 
			this.LabelPortServeur.Location = new System.Drawing.Point(8, 123);
			this.LabelPortServeur.Name = "LabelPortServeur";
			this.LabelPortServeur.Size = new System.Drawing.Size(143, 23);
			this.LabelPortServeur.TabIndex = 8;
			this.LabelPortServeur.Text = "Port ( Défaut : 12345 )";
			// 
			// NumIp4
			// 
			this.NumIp4.BackColor = System.Drawing.Color.Cornsilk;
			this.NumIp4.Location = new System.Drawing.Point(171, 45);
			this.NumIp4.Maximum = new System.Decimal(new int[] {
																   255,
																   0,
																   0,
																   0});
			this.NumIp4.Name = "NumIp4";
			this.NumIp4.Size = new System.Drawing.Size(54, 22);
			this.NumIp4.TabIndex = 7;
			this.NumIp4.Value = new System.Decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			this.NumIp4.ValueChanged += new System.EventHandler(this.NumIp4_ValueChanged);
			this.NumIp4.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumIp4_KeyPress);
			this.NumIp4.Enter += new System.EventHandler(this.NumIp4_Enter);
			// 
			// NumIp3
			// 
			this.NumIp3.BackColor = System.Drawing.Color.Cornsilk;
			this.NumIp3.Location = new System.Drawing.Point(116, 45);
			this.NumIp3.Maximum = new System.Decimal(new int[] {
																   255,
																   0,
																   0,
																   0});
			this.NumIp3.Name = "NumIp3";
			this.NumIp3.Size = new System.Drawing.Size(54, 22);
			this.NumIp3.TabIndex = 6;
			this.NumIp3.Value = new System.Decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			this.NumIp3.ValueChanged += new System.EventHandler(this.NumIp3_ValueChanged);
			this.NumIp3.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumIp3_KeyPress);
			this.NumIp3.Enter += new System.EventHandler(this.NumIp3_Enter);
			// 
			// NumIp2
			// 
			this.NumIp2.BackColor = System.Drawing.Color.Cornsilk;
			this.NumIp2.Location = new System.Drawing.Point(60, 45);
			this.NumIp2.Maximum = new System.Decimal(new int[] {
																   255,
																   0,
																   0,
																   0});
			this.NumIp2.Name = "NumIp2";
			this.NumIp2.Size = new System.Drawing.Size(54, 22);
			this.NumIp2.TabIndex = 5;
			this.NumIp2.Value = new System.Decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			this.NumIp2.ValueChanged += new System.EventHandler(this.NumIp2_ValueChanged);
			this.NumIp2.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumIp2_KeyPress);
			this.NumIp2.Enter += new System.EventHandler(this.NumIp2_Enter);
			// 
			// NumIP1
			// 
			this.NumIP1.BackColor = System.Drawing.Color.Cornsilk;
			this.NumIP1.Location = new System.Drawing.Point(5, 45);
			this.NumIP1.Maximum = new System.Decimal(new int[] {
																   255,
																   0,
																   0,
																   0});
			this.NumIP1.Name = "NumIP1";
			this.NumIP1.Size = new System.Drawing.Size(54, 22);
			this.NumIP1.TabIndex = 4;
			this.NumIP1.Value = new System.Decimal(new int[] {
																 100,
																 0,
																 0,
																 0});
			this.NumIP1.ValueChanged += new System.EventHandler(this.NumIP1_ValueChanged);
			this.NumIP1.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumIP1_KeyPress);
			this.NumIP1.Enter += new System.EventHandler(this.NumIP1_Enter);
			// 
			// RadioButtonDNS
			// 
			this.RadioButtonDNS.Location = new System.Drawing.Point(4, 69);
			this.RadioButtonDNS.Name = "RadioButtonDNS";
			this.RadioButtonDNS.Size = new System.Drawing.Size(153, 27);
			this.RadioButtonDNS.TabIndex = 2;
			this.RadioButtonDNS.Text = "Nom de Domaine";
			this.RadioButtonDNS.Click += new System.EventHandler(this.RadioButtonDNS_Click);
			// 
			// RadioButtonIP
			// 
			this.RadioButtonIP.Location = new System.Drawing.Point(3, 22);
			this.RadioButtonIP.Name = "RadioButtonIP";
			this.RadioButtonIP.Size = new System.Drawing.Size(100, 18);
			this.RadioButtonIP.TabIndex = 1;
			this.RadioButtonIP.Text = "Adresse IP";
			this.RadioButtonIP.Click += new System.EventHandler(this.RadioButtonIP_Click);
			// 
			// RadioButtonPaP
			// 
			this.RadioButtonPaP.Location = new System.Drawing.Point(3, -4);
			this.RadioButtonPaP.Name = "RadioButtonPaP";
			this.RadioButtonPaP.Size = new System.Drawing.Size(259, 27);
			this.RadioButtonPaP.TabIndex = 0;
			this.RadioButtonPaP.Text = "Point à point/PC connecté au puits";
			this.RadioButtonPaP.Click += new System.EventHandler(this.RadioButtonPaP_Click);
			// 
			// TabPageProxy
			// 
			this.TabPageProxy.Controls.Add(this.PictureBoxSipProxyPasse);
			this.TabPageProxy.Controls.Add(this.PictureBoxSipProxyLogin);
			this.TabPageProxy.Controls.Add(this.PictureBoxSipProxy);
			this.TabPageProxy.Controls.Add(this.LabelProxyLogin);
			this.TabPageProxy.Controls.Add(this.ComboBoxProxyMode);
			this.TabPageProxy.Controls.Add(this.NumProxyPort);
			this.TabPageProxy.Controls.Add(this.LabelProxyPort);
			this.TabPageProxy.Controls.Add(this.TextBoxProxyPasse);
			this.TabPageProxy.Controls.Add(this.TextBoxProxyLogin);
			this.TabPageProxy.Controls.Add(this.TextBoxProxyServeur);
			this.TabPageProxy.Controls.Add(this.LabelProxyPasse);
			this.TabPageProxy.Controls.Add(this.CheckBoxProxyActif);
			this.TabPageProxy.Location = new System.Drawing.Point(4, 25);
			this.TabPageProxy.Name = "TabPageProxy";
			this.TabPageProxy.Size = new System.Drawing.Size(227, 147);
			this.TabPageProxy.TabIndex = 2;
			this.TabPageProxy.Text = "Proxy";
			// 
			// PictureBoxSipProxyPasse
			// 
			this.PictureBoxSipProxyPasse.BackColor = System.Drawing.Color.Red;
			this.PictureBoxSipProxyPasse.Location = new System.Drawing.Point(106, 96);
			this.PictureBoxSipProxyPasse.Name = "PictureBoxSipProxyPasse";
			this.PictureBoxSipProxyPasse.Size = new System.Drawing.Size(20, 20);
			this.PictureBoxSipProxyPasse.TabIndex = 16;
			this.PictureBoxSipProxyPasse.TabStop = false;
			this.PictureBoxSipProxyPasse.Click += new System.EventHandler(this.PictureBoxSipProxyPasse_Click);
			// 
			// PictureBoxSipProxyLogin
			// 
			this.PictureBoxSipProxyLogin.BackColor = System.Drawing.Color.Red;
			this.PictureBoxSipProxyLogin.Location = new System.Drawing.Point(106, 72);
			this.PictureBoxSipProxyLogin.Name = "PictureBoxSipProxyLogin";
			this.PictureBoxSipProxyLogin.Size = new System.Drawing.Size(20, 20);
			this.PictureBoxSipProxyLogin.TabIndex = 15;
			this.PictureBoxSipProxyLogin.TabStop = false;
			this.PictureBoxSipProxyLogin.Click += new System.EventHandler(this.PictureBoxSipProxyLogin_Click);
			// 
			// PictureBoxSipProxy
			// 
			this.PictureBoxSipProxy.BackColor = System.Drawing.Color.Red;
			this.PictureBoxSipProxy.Location = new System.Drawing.Point(203, 24);
			this.PictureBoxSipProxy.Name = "PictureBoxSipProxy";
			this.PictureBoxSipProxy.Size = new System.Drawing.Size(20, 20);
			this.PictureBoxSipProxy.TabIndex = 14;
			this.PictureBoxSipProxy.TabStop = false;
			this.PictureBoxSipProxy.Click += new System.EventHandler(this.PictureBoxSipProxy_Click);
			// 
			// LabelProxyLogin
			// 
			this.LabelProxyLogin.Location = new System.Drawing.Point(8, 74);
			this.LabelProxyLogin.Name = "LabelProxyLogin";
			this.LabelProxyLogin.Size = new System.Drawing.Size(95, 23);
			this.LabelProxyLogin.TabIndex = 12;
			this.LabelProxyLogin.Text = "Login";
			// 
			// ComboBoxProxyMode
			// 
			this.ComboBoxProxyMode.BackColor = System.Drawing.Color.Cornsilk;
			this.ComboBoxProxyMode.Location = new System.Drawing.Point(7, 120);
			this.ComboBoxProxyMode.Name = "ComboBoxProxyMode";
			this.ComboBoxProxyMode.Size = new System.Drawing.Size(214, 24);
			this.ComboBoxProxyMode.TabIndex = 11;
			this.ComboBoxProxyMode.Text = "ComboBox1";
			this.ComboBoxProxyMode.SelectedIndexChanged += new System.EventHandler(this.ComboBoxProxyMode_SelectedIndexChanged);
			// 
			// NumProxyPort
			// 
			this.NumProxyPort.BackColor = System.Drawing.Color.Cornsilk;
			this.NumProxyPort.Location = new System.Drawing.Point(149, 48);
			this.NumProxyPort.Maximum = new System.Decimal(new int[] {
																		 30000,
																		 0,
																		 0,
																		 0});
			this.NumProxyPort.Minimum = new System.Decimal(new int[] {
																		 1,
																		 0,
																		 0,
																		 0});
			this.NumProxyPort.Name = "NumProxyPort";
			this.NumProxyPort.Size = new System.Drawing.Size(71, 22);
			this.NumProxyPort.TabIndex = 10;
			this.NumProxyPort.Value = new System.Decimal(new int[] {
																	   1080,
																	   0,
																	   0,
																	   0});
			this.NumProxyPort.ValueChanged += new System.EventHandler(this.NumProxyPort_ValueChanged);
			this.NumProxyPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.NumProxyPort_KeyPress);
			this.NumProxyPort.Enter += new System.EventHandler(this.NumProxyPort_Enter);
			// 
			// LabelProxyPort
			// 
			this.LabelProxyPort.Location = new System.Drawing.Point(8, 50);
			this.LabelProxyPort.Name = "LabelProxyPort";
			this.LabelProxyPort.Size = new System.Drawing.Size(136, 14);
			this.LabelProxyPort.TabIndex = 9;
			this.LabelProxyPort.Text = "Port ( Défaut : 1080 )";
			// 
			// TextBoxProxyPasse
			// 
			this.TextBoxProxyPasse.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBoxProxyPasse.Location = new System.Drawing.Point(129, 96);
			this.TextBoxProxyPasse.Name = "TextBoxProxyPasse";
			this.TextBoxProxyPasse.Size = new System.Drawing.Size(90, 22);
			this.TextBoxProxyPasse.TabIndex = 6;
			this.TextBoxProxyPasse.Text = "TextBox1";
			this.TextBoxProxyPasse.TextChanged += new System.EventHandler(this.TextBoxProxyPasse_TextChanged);
			this.TextBoxProxyPasse.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxProxyPasse_KeyPress);
			// 
			// TextBoxProxyLogin
			// 
			this.TextBoxProxyLogin.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBoxProxyLogin.Location = new System.Drawing.Point(129, 72);
			this.TextBoxProxyLogin.Name = "TextBoxProxyLogin";
			this.TextBoxProxyLogin.Size = new System.Drawing.Size(90, 22);
			this.TextBoxProxyLogin.TabIndex = 5;
			this.TextBoxProxyLogin.Text = "TextBox1";
			this.TextBoxProxyLogin.TextChanged += new System.EventHandler(this.TextBoxProxyLogin_TextChanged);
			this.TextBoxProxyLogin.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxProxyLogin_KeyPress);
			// 
			// TextBoxProxyServeur
			// 
			this.TextBoxProxyServeur.BackColor = System.Drawing.Color.Cornsilk;
			this.TextBoxProxyServeur.Location = new System.Drawing.Point(8, 24);
			this.TextBoxProxyServeur.Name = "TextBoxProxyServeur";
			this.TextBoxProxyServeur.Size = new System.Drawing.Size(192, 22);
			this.TextBoxProxyServeur.TabIndex = 4;
			this.TextBoxProxyServeur.Text = "TextBox1";
			this.TextBoxProxyServeur.TextChanged += new System.EventHandler(this.TextBoxProxyServeur_TextChanged);
			this.TextBoxProxyServeur.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxProxyServeur_KeyPress);
			// 
			// LabelProxyPasse
			// 
			this.LabelProxyPasse.Location = new System.Drawing.Point(9, 100);
			this.LabelProxyPasse.Name = "LabelProxyPasse";
			this.LabelProxyPasse.Size = new System.Drawing.Size(95, 15);
			this.LabelProxyPasse.TabIndex = 13;
			this.LabelProxyPasse.Text = "Mot de Passe";
			// 
			// CheckBoxProxyActif
			// 
			this.CheckBoxProxyActif.Location = new System.Drawing.Point(0, 3);
			this.CheckBoxProxyActif.Name = "CheckBoxProxyActif";
			this.CheckBoxProxyActif.Size = new System.Drawing.Size(200, 18);
			this.CheckBoxProxyActif.TabIndex = 7;
			this.CheckBoxProxyActif.Text = "Connexion au Proxy :";
			this.CheckBoxProxyActif.Click += new System.EventHandler(this.CheckBoxProxyActif_Click);
			// 
			// PanneauBas
			// 
			this.PanneauBas.Location = new System.Drawing.Point(8, 232);
			this.PanneauBas.Name = "PanneauBas";
			this.PanneauBas.Size = new System.Drawing.Size(228, 17);
			this.PanneauBas.TabIndex = 5;
			this.PanneauBas.Text = "Panneaubasjg";
			this.PanneauBas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// btnvalider
			// 
			this.btnvalider.Location = new System.Drawing.Point(232, 24);
			this.btnvalider.Name = "btnvalider";
			this.btnvalider.Size = new System.Drawing.Size(75, 70);
			this.btnvalider.TabIndex = 6;
			this.btnvalider.Text = "Valider et Quitter";
			this.btnvalider.Click += new System.EventHandler(this.btnvalider_Click);
			this.btnvalider.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.btnvalider_KeyPress);
			// 
			// Btnannuler
			// 
			this.Btnannuler.Location = new System.Drawing.Point(232, 107);
			this.Btnannuler.Name = "Btnannuler";
			this.Btnannuler.Size = new System.Drawing.Size(75, 70);
			this.Btnannuler.TabIndex = 7;
			this.Btnannuler.Text = "Quitter sans Valider";
			this.Btnannuler.Click += new System.EventHandler(this.Btnannuler_Click);
			this.Btnannuler.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.Btnannuler_KeyPress);
			// 
			// FormPollParametres
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
			this.ClientSize = new System.Drawing.Size(314, 266);
			this.Controls.Add(this.Btnannuler);
			this.Controls.Add(this.btnvalider);
			this.Controls.Add(this.PanneauBas);
			this.Controls.Add(this.TabControlParametres);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormPollParametres";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Paramètres";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPollParametres_Closing);
			this.Closed += new System.EventHandler(this.FormPollParametres_Closed);
			this.Load += new System.EventHandler(this.FormPollParametres_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormPollParametres_Paint);
			this.TabControlParametres.ResumeLayout(false);
			this.TabPageTerminal.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumStation)).EndInit();
			this.TabPageServeur.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumPortTCP)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIp4)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIp3)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIp2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.NumIP1)).EndInit();
			this.TabPageProxy.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.NumProxyPort)).EndInit();
			this.ResumeLayout(false);

		}
		/// <summary>
		/// Fills the controls from the settings file. fichmodif stays 0 until the end, so the
		/// ValueChanged and TextChanged events raised by this filling never call MODIF or enable
		/// the validate button.
		/// </summary>
		private void FormPollParametres_Load(object sender, System.EventArgs e)
		{
			byte b = 0;
			byte dest = 0;
			byte No = 0;
			string text1 = null, ipok = null;
			int l = 0;
			byte ip1 = 0, ip2 = 0, ip3 = 0, ip4 = 0;
			string dnshot = null;
			string text2 = null;
			byte pma = 0;
			byte idmserveurproxy = 0;
			int pm = 0;
			string pu = null;
			string pl = null;
			byte pmod;

			// The icons are drawn and the texts translated before the combo is filled, because
			// LANGOBJETS sets the msgproxymode strings that are added to the combo later on.
			CREERBOITESIP();
			//LANGUES
			LANGOBJETS();
			//
			if(PathNomFicParam == null || PathNomFicParam.Equals(""))
			{
				PathNomFicParam = FpollExecute.Units.FpollExecute.POLLCOREPEXE();
				PathNomFicParam = (PathNomFicParam + "\\Pollcom.Par");
			}
			// Reset to 0 on every Load so that a reused form also ignores the events raised while
			// it is refilled.
			fichmodif = 0;
			FpollExecute.Units.FpollExecute.POLLCOFENPOSITIONNE(PosOx, PosOy, this);
			PanneauBas.Text = "";
			// Nothing is pending yet; MODIF enables this button on the first real edit.
			btnvalider.Enabled = false;
			//obtient les parametres
			FpollExecute.Units.FpollExecute.POLLCOLITFICPARPROXY(PathNomFicParam, ref dest, ref No, ref text1, ref b, ref ipok, ref dnshot, ref l, ref pma, ref text2, ref pm, ref pu, ref pl, ref idmserveurproxy);
			// The raw byte is copied into NumStation, so a value outside its Minimum and Maximum
			// makes NumericUpDown throw.
			NumStation.Value = (decimal)No;
			TextBoxLogin.Text = text1;
			// A dest of 1 means the time zone box is checked; any other value leaves it unchecked.
			if(dest == 1)
			{
				CheckBoxFuseau.Checked = true;
			}
			else
			{
				CheckBoxFuseau.Checked = false;
			}
			// The stored login is compared without regard to case, so "anonyme" or "Anonyme" both
			// tick the anonymous box and lock the text field.
			if(text1.ToUpper().Equals("ANONYME"))
			{
				CheckBoxLogin.Checked = true;
				TextBoxLogin.Enabled = false;
			}
			else
			{
				CheckBoxLogin.Checked = false;
				TextBoxLogin.Enabled = true;
			}
			// POLLCOIPOK splits the stored address into the four byte octets, which are then shown
			// in the four numeric fields.
			ipok = FpollExecute.Units.FpollExecute.POLLCOIPOK(ipok, ref ip1, ref ip2, ref ip3, ref ip4);
			NumIP1.Value = (decimal)ip1;
			NumIp2.Value = (decimal)ip2;
			NumIp3.Value = (decimal)ip3;
			NumIp4.Value = (decimal)ip4;
			TextBoxDNS.Text = dnshot;
			// Mode 1 is point to point, with no address fields; mode 2 enables only the four
			// octets; any other value, including 0, falls to domain-name mode with only the text
			// box enabled.
			switch (b)
			{
				case 1:
				{
					RadioButtonPaP.Checked = true;
					NumIP1.Enabled = false;
					NumIp2.Enabled = false;
					NumIp3.Enabled = false;
					NumIp4.Enabled = false;
					TextBoxDNS.Enabled = false;
					break;
				}
				case 2:
				{
					RadioButtonIP.Checked = true;
					NumIP1.Enabled = true;
					NumIp2.Enabled = true;
					NumIp3.Enabled = true;
					NumIp4.Enabled = true;
					TextBoxDNS.Enabled = false;
					break;
				}
				default:
				{
					RadioButtonDNS.Checked = true;
					NumIP1.Enabled = false;
					NumIp2.Enabled = false;
					NumIp3.Enabled = false;
					NumIp4.Enabled = false;
					TextBoxDNS.Enabled = true;
					break;
				}
			}
			NumPortTCP.Value = (decimal)l;

			//Gestion de parametres de proxy
			if(pma == 1)
			{
				CheckBoxProxyActif.Checked = true;
			}
			else
			{
				CheckBoxProxyActif.Checked = false;
			}
			// The proxy fields follow the checkbox: all editable when the proxy is on, all greyed
			// out when it is off. CheckBoxProxyActif_Click keeps the same rule later.
			TextBoxProxyServeur.Enabled = CheckBoxProxyActif.Checked;
			NumProxyPort.Enabled = CheckBoxProxyActif.Checked;
			TextBoxProxyLogin.Enabled = CheckBoxProxyActif.Checked;
			TextBoxProxyPasse.Enabled = CheckBoxProxyActif.Checked;
			// Caps the proxy password the user can type at 29 characters.
			TextBoxProxyPasse.MaxLength =  29;
			ComboBoxProxyMode.Enabled = CheckBoxProxyActif.Checked;
			NumProxyPort.Value = (decimal)pm;
			TextBoxProxyServeur.Text = text2;
			TextBoxProxyLogin.Text = pu;
			TextBoxProxyPasse.Text = pl;
			// The password is masked only when one was loaded; an empty field shows plain text,
			// and TextBoxProxyPasse_TextChanged removes the mask again if the field is cleared.
			if(pl == null || pl.Equals(""))
			{
				TextBoxProxyPasse.PasswordChar = '\0';
			}
			else
			{
				TextBoxProxyPasse.PasswordChar = '*';
			}
			// The two entries come from LANGOBJETS in the current language; btnvalider_Click
			// compares the selected text against msgproxymode1 to pick mode 1 or 2.
			ComboBoxProxyMode.Items.Clear();
			ComboBoxProxyMode.Items.Add(FpollParametres.Units.FpollParametres.msgproxymode1);
			ComboBoxProxyMode.Items.Add(FpollParametres.Units.FpollParametres.msgproxymode2);
			pmod = idmserveurproxy;
			// The stored mode is 1-based. Out-of-range values, for example 0 or 3 with two items,
			// fall back to 1, which is the first entry at index 0.
			if(pmod < 1 || pmod > ComboBoxProxyMode.Items.Count)
			{
				pmod = 1;
			}
			ComboBoxProxyMode.SelectedIndex = pmod - 1;
			
			// Lets pending messages run before the permission mask is applied and focus is set.
			Application.DoEvents();
			NumStation.Enabled = StationChange;
			// Login controls are only ever switched off here, never back on, so a login box
			// disabled by an anonymous login stays disabled whatever LoginChange is.
			if(CheckBoxLogin.Enabled)
			{
				CheckBoxLogin.Enabled = (bool)LoginChange;
			}
			if(TextBoxLogin.Enabled)
			{
				TextBoxLogin.Enabled = LoginChange;
			}
			CheckBoxFuseau.Enabled = FuseauChange;
			// Focus goes to the first enabled tab page, but Btnannuler.Focus() then runs anyway,
			// so the cancel button ends up focused whenever it can take focus.
			if(TabPageTerminal.Enabled)
			{
				TabPageTerminal.Focus();
			}
			else if(TabPageServeur.Enabled)
			{
				TabPageServeur.Focus();
			}
			else if(TabPageProxy.Enabled)
			{
				TabPageProxy.Focus();
			}
			Btnannuler.Focus();
			// Loading is complete; from this point change events count as user edits.
			fichmodif = 1;
		}
		

		/// <summary>
		/// Ticking forces the login to "Anonyme" and locks the field. Unticking unlocks it, puts
		/// "Anonyme" back in if it is empty, and moves focus there so it can be edited.
		/// </summary>
		private void CheckBoxLogin_Click(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				if(CheckBoxLogin.Checked == true)
				{
					TextBoxLogin.Text = "Anonyme";
					TextBoxLogin.Enabled = false;
				}
				else
				{
					if(TextBoxLogin.Text.Equals(""))
					{ 
						TextBoxLogin.Text = "Anonyme";
					}
					TextBoxLogin.Enabled = true;
					TextBoxLogin.Focus();
				}
				MODIF();
			}
		}

		private void NumStation_ValueChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		/// <summary>
		/// Setting 1 before Close lets FormPollParametres_Closing accept the close even with
		/// unsaved edits, so the changes are discarded.
		/// </summary>
		private void Btnannuler_Click(object sender, System.EventArgs e)
		{
			fichmodif = 1;
			Close();
		}

		/// <summary>
		/// Validates all three tabs in a fixed order, and the first failure wins: each later check
		/// only runs while message is still empty. The message is shown in PanneauBas; when it is
		/// empty the file is written and the form closes.
		/// </summary>
		private void btnvalider_Click(object sender, System.EventArgs e)
		{
			// Called before anything else, whatever the outcome of the checks below.
			FpollExecute.Units.FpollExecute.POLLCOSIPFERME();

			int No;
			string text1;
			string test;
			string login;
			string mode;
			string porttcp;
			string message = "";
			int l;
			string ipok;
			string dnshot;
			byte ip1ok = 0, ip2ok = 0, ip3ok = 0, ip4ok = 0;
			string pma = "";
			string text2 = "";
			string pu = "", pl = "", pmde = "";
			string portproxy = "";
			int pm;

			// Time zone flag written as "1" or "0".
			if(CheckBoxFuseau.Checked)
			{
				test = "1";
			}
			else
			{
				test = "0";
			}

			// Reads the displayed text rather than Value, so the checks below apply to what the
			// field shows. Text that does not parse becomes 0 and fails the range check.
			text1 = NumStation.Text;
			if(text1.Equals("") || !int.TryParse(text1, out No))
			{
				No = 0;
			}

			login = TextBoxLogin.Text;
			// The anonymous box, or an empty field, both save the login as "Anonyme".
			if(CheckBoxLogin.Checked == true)
			{
				login = "Anonyme";
			}
			if(login.Equals(""))
			{
				login = "Anonyme";
			}

			ipok = NumIP1.Text + "."+NumIp2.Text + "."+NumIp3.Text + "."+NumIp4.Text;
			ipok = FpollExecute.Units.FpollExecute.POLLCOIPOK(ipok, ref ip1ok, ref ip2ok, ref ip3ok, ref ip4ok);
			dnshot = TextBoxDNS.Text;
			porttcp = NumPortTCP.Text;
			if(porttcp.Equals("") || !int.TryParse(porttcp, out l))
			{
				l = 0;
			}

			// Mode codes written to the file: "1" point to point, "2" IP address, "3" domain name.
			if(RadioButtonPaP.Checked)
			{
				mode = "1";
			}
			else if(RadioButtonIP.Checked)
			{
				mode = "2";
			}
			else
			{
				mode = "3";
			}

			if(text1.Equals(""))
			{
				message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 20, "Le No de Station est vide", "");
			}
			if(message.Equals(""))
			{
				// Valid station numbers run from 1 to POLLCONUMSTATMAXI(0), the same bound the
				// constructor puts on NumStation.Maximum.
				if(No < 1 || No > FpollExecute.Units.FpollExecute.POLLCONUMSTATMAXI(0))
				{
					message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 21, "Le No de Station n'est pas valide", "");
				}
			}

			// The server port is saved as typed (porttcp) but must parse to a value between 1 and
			// 30000.
			if(message.Equals("") && porttcp.Equals(""))
			{
				message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 22, "Le port Tcp est vide", "");
			}
			if(message.Equals(""))
			{
				if(l < 1 || l > 30000)
				{
					message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 23, "Le port Tcp n'est pas valide", "");
				}
			}

			if(message.Equals(""))
			{
				if(mode.Equals("2"))
				{
					if(ipok.Equals(""))
					{
						message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 24, "Ip Host non valide", "");
					}
				}
				else
				{
					if(ipok.Equals(""))
					{
						ipok = "0.0.0.0";
					}
					if(mode.Equals("3") && dnshot.Equals(""))
					{
						message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 25, "Nom de domaine vide", "");
					}
				}
			}

			if(message.Equals(""))
			{
				/////Gestion des parametres du Proxy/////////////
				text2 = TextBoxProxyServeur.Text;
				pu = TextBoxProxyLogin.Text;
				pl = TextBoxProxyPasse.Text;
				// Any combo text other than the first translated entry counts as mode "2", the one
				// with login and password.
				if(ComboBoxProxyMode.Text.Equals(FpollParametres.Units.FpollParametres.msgproxymode1))
				{
					pmde = "1";
				}
				else
				{
					pmde = "2";
				}
				portproxy = NumProxyPort.Text;
				// A proxy port that does not parse becomes 0, which fails the active-proxy check
				// or is replaced by 1080 when the proxy is off.
				if(portproxy.Equals("") || !int.TryParse(portproxy, out pm))
				{
					pm = 0;
				}
				// An active proxy needs a port in range, a server address, and, in mode 2, both
				// login and password; an empty login is reported before an empty password.
				if(CheckBoxProxyActif.Checked == true)
				{
					pma = "1";
					if (pm < 1 || pm > 30000)
					{
						message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 26, "Le port du Proxy n'est pas valide", "");
					}
					else if(text2.Equals(""))
					{
						message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 27, "L'adresse du Proxy est vide", "");
					}
					else if(pmde.Equals("2"))
					{
						if(pu.Equals("") || pl.Equals(""))
						{
							if(pu.Equals(""))
							{
								message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 28, "Le Login du Proxy est vide", "");
							}
							else
							{
								message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 29, "Le mot de passe du Proxy est vide", "");
							}
						}
					}
				}
				else
				{
					// When the proxy is off, its fields are still saved, and an invalid port is
					// replaced by 1080. For example, an empty port field saves "1080".
					pma = "0";
					if (pm < 1 || pm > 30000)
					{
						pm = 1080;
					}
				}
				if(message.Equals(""))
				{
					// The port is written in normalised form, e.g. typed "01080" becomes "1080".
					portproxy = pm.ToString();
				}
			}
			if (message.Equals(""))
			{
				// Only reached when every check has passed; a false return from CREERFICPAR is
				// reported as a save failure and keeps the form open.
				if(! FpollParametres.Units.FpollParametres.CREERFICPAR(PathNomFicParam, test, text1, login, mode, ipok, dnshot, porttcp, pma, text2, portproxy, pu, pl, pmde))
				{
					message = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 30, "Sauvegarde Impossible", "");
				}
			}
			// An empty message clears any earlier error text before closing.
			PanneauBas.Text = message;
			if(message.Equals(""))
			{
				fichmodif = 1;
				Close();
			}
		}

		/// <summary>
		/// Refuses to close while an edit is pending (state 2) and shows a prompt in PanneauBas.
		/// Both buttons set the state to 1 before closing, so this only blocks other ways of
		/// closing.
		/// </summary>
		private void FormPollParametres_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			if (fichmodif.Equals(2))
			{
				PanneauBas.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 10, "Modifications non validées", "");
				e.Cancel = true;
			}
			else
			{
				e.Cancel = false;
			}
		}

		/// <summary>
		/// Point-to-point mode needs no address, so all address fields are disabled. Like the other
		/// radio handlers, it does nothing while Load is running.
		/// </summary>
		private void RadioButtonPaP_Click(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				NumIP1.Enabled = false;
				NumIp2.Enabled = false;
				NumIp3.Enabled = false;
				NumIp4.Enabled = false;
				TextBoxDNS.Enabled = false;
				MODIF();
			}
		}
		private void RadioButtonIP_Click(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				NumIP1.Enabled = true;
				NumIp2.Enabled = true;
				NumIp3.Enabled = true;
				NumIp4.Enabled = true;
				TextBoxDNS.Enabled = false;
				MODIF();
			}
		}

		private void RadioButtonDNS_Click(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				NumIP1.Enabled = false;
				NumIp2.Enabled = false;
				NumIp3.Enabled = false;
				NumIp4.Enabled = false;
				TextBoxDNS.Enabled = true;
				// Focus moves to the host name so it can be typed straight away.
				TextBoxDNS.Focus();
				MODIF();
			}
		}

		private void NumPortTCP_ValueChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		private void TextBoxLogin_TextChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		private void TextBoxDNS_TextChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		private void NumIP1_ValueChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		private void NumIp2_ValueChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		private void NumIp3_ValueChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		private void NumIp4_ValueChanged(object sender, System.EventArgs e)
		{
			if(! fichmodif.Equals(0))
			{
				MODIF();
			}
		}

		/// <summary>
		/// XKEY decides whether to reject the key: when it returns true, Handled discards the
		/// character. Only accepted keys count as an edit.
		/// </summary>
		private void NumStation_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//caractere valide ?
			e.Handled = FpollParametres.Units.FpollParametres.XKEY(e.KeyChar);
			if(!e.Handled && (fichmodif != 0))
			{
				MODIF();
			}
		}
		/// <summary>
		/// A dot typed in an octet field is swallowed and moves focus to the next octet; from the
		/// fourth it wraps back to the first. Other keys go through XKEY.
		/// </summary>
		private void NumIP1_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar.Equals('.'))
			{
				e.Handled = true;
				NumIp2.Focus();
			}
			else
			{
				e.Handled = FpollParametres.Units.FpollParametres.XKEY(e.KeyChar);
			}
			if(!e.Handled && (fichmodif != 0))
			{
				MODIF();
			}
		}

		private void NumIp2_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar.Equals('.'))
			{
				e.Handled = true;
				NumIp3.Focus();
			}
			else
			{
				e.Handled = FpollParametres.Units.FpollParametres.XKEY(e.KeyChar);
			}
			if(!e.Handled && (fichmodif != 0))
			{
				MODIF();
			}
		}

		private void NumIp3_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar.Equals('.'))
			{
				e.Handled = true;
				NumIp4.Focus();
			}
			else
			{
				e.Handled = FpollParametres.Units.FpollParametres.XKEY(e.KeyChar);
			}
			if(!e.Handled && (fichmodif != 0))
			{
				MODIF();
			}
		}

		private void NumIp4_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar.Equals('.'))
			{
				e.Handled = true;
				NumIP1.Focus();
			}
			else
			{
				e.Handled = FpollParametres.Units.FpollParametres.XKEY(e.KeyChar);
			}
			if(!e.Handled && (fichmodif != 0))
			{
				MODIF();
			}
		}

		private void NumPortTCP_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//caractere valide ?
			e.Handled = FpollParametres.Units.FpollParametres.XKEY(e.KeyChar);
			if(!e.Handled && (fichmodif != 0))
			{
				MODIF();
			}
		}

		private void CheckBoxFuseau_Click(object sender, System.EventArgs e)
		{
			if(fichmodif != 0)
			{
				MODIF();
			}
		}

		/// <summary>
		/// Acts on the login box. If the box is not usable, POLLCOSIPFERME is called. If it already
		/// has focus, POLLCOSIPVIS decides between POLLCOSIPFERME and POLLCOSIPPOSL. Otherwise the
		/// box is focused, the caret is put at the end, and POLLCOSIPPOSL is called. The other
		/// PictureBoxSip handlers follow the same steps for their own text box.
		/// </summary>
		private void PictureBoxSipTerminal_Click(object sender, System.EventArgs e)
		{
			if(TextBoxLogin.Visible && TextBoxLogin.Enabled)
			{
				if(TextBoxLogin.Focused)
				{
					if(FpollExecute.Units.FpollExecute.POLLCOSIPVIS())
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
					}
					else
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxLogin);
					}
				}
				else
				{
					TextBoxLogin.Focus();
					TextBoxLogin.SelectionStart = TextBoxLogin.Text.Length;
					TextBoxLogin.SelectionLength = TextBoxLogin.Text.Length;
					FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxLogin);
				}
			}
			else
			{
				FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
			}
		}

		private void PictureBoxSipServeur_Click(object sender, System.EventArgs e)
		{
			if(TextBoxDNS.Visible && TextBoxDNS.Enabled)
			{
				if(TextBoxDNS.Focused)
				{
					if(FpollExecute.Units.FpollExecute.POLLCOSIPVIS())
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
					}
					else
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxDNS);
					}
				}
				else
				{
					TextBoxDNS.Focus();
					TextBoxDNS.SelectionStart = TextBoxDNS.Text.Length;
					TextBoxDNS.SelectionLength = TextBoxDNS.Text.Length;
					FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxDNS);
				}
			}
			else
			{
				FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
			}
		}

		/// <summary>
		/// POLLCOSIPFERME also runs after the form closes, whichever way it was closed.
		/// </summary>
		private void FormPollParametres_Closed(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
		}

		/// <summary>
		/// The '=' character is rejected in this box, as in every text box of the form.
		/// </summary>
		private void TextBoxLogin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '=')
			{
				e.Handled = true;
			}
		}

		private void TextBoxDNS_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '=')
			{
				e.Handled = true;
			}
		}

		private void TabPageTerminal_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Enter or Escape on the cancel button both cancel.
		/// </summary>
		private void Btnannuler_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)13 || e.KeyChar == (char)27)
			{
				Btnannuler_Click(this, EventArgs.Empty);
				e.Handled = true;
			}
		}

		/// <summary>
		/// Enter on the validate button validates and Escape cancels; calling the click handlers
		/// directly skips the button's Enabled state.
		/// </summary>
		private void btnvalider_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)13)
			{
				btnvalider_Click(this, EventArgs.Empty);
				e.Handled = true;
			}
			else if(e.KeyChar == (char)27)
			{
				Btnannuler_Click(this, EventArgs.Empty);
				e.Handled = true;
			}

		}

		/// <summary>
		/// Each numeric field passes itself to POLLCONUMERICUPDOWNFIN when it gets focus.
		/// </summary>
		private void NumStation_Enter(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCONUMERICUPDOWNFIN(NumStation);
		}

		private void NumIP1_Enter(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCONUMERICUPDOWNFIN(NumIP1);
		}

		private void NumIp2_Enter(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCONUMERICUPDOWNFIN(NumIp2);
		}

		private void NumIp3_Enter(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCONUMERICUPDOWNFIN(NumIp3);
		}

		private void NumIp4_Enter(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCONUMERICUPDOWNFIN(NumIp4);
		}

		private void NumPortTCP_Enter(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCONUMERICUPDOWNFIN(NumPortTCP);
		}

		private void TabControlParametres_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == (char)27)
			{
				Btnannuler_Click(this, EventArgs.Empty);
				e.Handled = true;
			}

		}

		/// <summary>
		/// Draws a black frame just inside the window edge. The size is reduced by 1 because
		/// DrawRectangle covers one pixel more than its width and height.
		/// </summary>
		private void FormPollParametres_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			if (dessinbordure)
			{
				Graphics g = e.Graphics;
				g.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);
			}
		}

		private void PictureBoxSipProxy_Click(object sender, System.EventArgs e)
		{
			if(TextBoxProxyServeur.Visible && TextBoxProxyServeur.Enabled)
			{
				if(TextBoxProxyServeur.Focused)
				{
					if(FpollExecute.Units.FpollExecute.POLLCOSIPVIS())
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
					}
					else
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxProxyServeur);
					}
				}
				else
				{
					TextBoxProxyServeur.Focus();
					TextBoxProxyServeur.SelectionStart = TextBoxProxyServeur.Text.Length;
					TextBoxProxyServeur.SelectionLength = TextBoxProxyServeur.Text.Length;
					FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxProxyServeur);
				}
			}
			else
			{
				FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
			}

		}

		private void TextBoxProxyServeur_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '=')
			{
				e.Handled = true;
			}
		}

		private void TextBoxProxyLogin_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '=')
			{
				e.Handled = true;
			}
		}

		private void TextBoxProxyPasse_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if(e.KeyChar == '=')
			{
				e.Handled = true;
			}
		}

		private void TextBoxProxyServeur_TextChanged(object sender, System.EventArgs e)
		{
			if(fichmodif != 0)
			{
				MODIF();
			}
		}

		private void NumProxyPort_ValueChanged(object sender, System.EventArgs e)
		{
			if(fichmodif != 0)
			{
				MODIF();
			}
		}

		private void TextBoxProxyLogin_TextChanged(object sender, System.EventArgs e)
		{
			if(fichmodif != 0)
			{
				MODIF();
			}
		}

		/// <summary>
		/// Removes the mask once the field is emptied, so a new password is then shown in plain
		/// text as it is typed.
		/// </summary>
		private void TextBoxProxyPasse_TextChanged(object sender, System.EventArgs e)
		{
			if(fichmodif != 0)
			{
				MODIF();
				if(TextBoxProxyPasse.Text.Length == 0)
				{
					TextBoxProxyPasse.PasswordChar = '\0';
				}
			}
		}

		private void ComboBoxProxyMode_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(fichmodif != 0)
			{
				MODIF();
			}
		}

		/// <summary>
		/// Records the edit, then makes every proxy field editable or greyed out to match the
		/// checkbox, using the same rule as Load.
		/// </summary>
		private void CheckBoxProxyActif_Click(object sender, System.EventArgs e)
		{
			if (fichmodif != 0)
			{
				MODIF();
				TextBoxProxyServeur.Enabled = CheckBoxProxyActif.Checked;
				NumProxyPort.Enabled = CheckBoxProxyActif.Checked;
				TextBoxProxyLogin.Enabled = CheckBoxProxyActif.Checked;
				TextBoxProxyPasse.Enabled = CheckBoxProxyActif.Checked;
				ComboBoxProxyMode.Enabled = CheckBoxProxyActif.Checked;
			}
		}

		private void NumProxyPort_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			//caractere valide ?
			e.Handled = FpollParametres.Units.FpollParametres.XKEY(e.KeyChar);
			if(!e.Handled && (fichmodif != 0))
			{
				MODIF();
			}
		}

		private void NumProxyPort_Enter(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCONUMERICUPDOWNFIN(NumProxyPort);
		}

		/// <summary>
		/// Switching tabs calls POLLCOSIPFERME.
		/// </summary>
		private void TabControlParametres_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
		}

		private void PictureBoxSipProxyLogin_Click(object sender, System.EventArgs e)
		{
			if(TextBoxProxyLogin.Visible && TextBoxProxyLogin.Enabled)
			{
				if(TextBoxProxyLogin.Focused)
				{
					if(FpollExecute.Units.FpollExecute.POLLCOSIPVIS())
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
					}
					else
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxProxyLogin);
					}
				}
				else
				{
					TextBoxProxyLogin.Focus();
					TextBoxProxyLogin.SelectionStart = TextBoxProxyLogin.Text.Length;
					TextBoxProxyLogin.SelectionLength = TextBoxProxyLogin.Text.Length;
					FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxProxyLogin);
				}
			}
			else
			{
				FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
			}

		}

		private void PictureBoxSipProxyPasse_Click(object sender, System.EventArgs e)
		{
			if(TextBoxProxyPasse.Visible && TextBoxProxyPasse.Enabled)
			{
				if(TextBoxProxyPasse.Focused)
				{
					if(FpollExecute.Units.FpollExecute.POLLCOSIPVIS())
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
					}
					else
					{
						FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxProxyPasse);
					}
				}
				else
				{
					TextBoxProxyPasse.Focus();
					TextBoxProxyPasse.SelectionStart = TextBoxProxyPasse.Text.Length;
					TextBoxProxyPasse.SelectionLength = TextBoxProxyPasse.Text.Length;
					FpollExecute.Units.FpollExecute.POLLCOSIPPOSL(-1, TextBoxProxyPasse);
				}
			}
			else
			{
				FpollExecute.Units.FpollExecute.POLLCOSIPFERME();
			}
		}

		/// <summary>
		/// Standard form cleanup: disposes the container, when there is one, before the base class
		/// releases the controls.
		/// </summary>
		protected override void Dispose(bool Disposing)
		{
			if(Disposing && (Components != null))
			{
				Components.Dispose();
			}
			base.Dispose(Disposing);
		}

		/// <summary>
		/// The single place where an edit is recorded; it has no effect while fichmodif is 0, so
		/// calls made during Load are ignored even without the callers' own checks.
		/// </summary>
		internal void MODIF()
		{
			if(fichmodif != 0)
			{
				fichmodif = 2;
				btnvalider.Enabled = true;
			}
		}

		/// <summary>
		/// Gives each of the five PictureBoxSip boxes a new 22x22 bitmap, disposing any earlier
		/// one. The picture is the form colour, a black 4x16 outline filled red, and a black V
		/// below it. The pen and brush are shared and disposed at the end.
		/// </summary>
		internal void CREERBOITESIP()
		{
			Graphics aux;
			Pen PenNoir = new Pen(Color.Black);
			SolidBrush Brush = new SolidBrush(this.BackColor);
			if(PictureBoxSipTerminal.Image != null)
			{
				PictureBoxSipTerminal.Image.Dispose();
				PictureBoxSipTerminal.Image = null;
			}
			PictureBoxSipTerminal.Width = 22;
			PictureBoxSipTerminal.Height = 22;
			PictureBoxSipTerminal.BackColor = this.BackColor;
			PictureBoxSipTerminal.Image = new Bitmap(22, 22);
			aux = Graphics.FromImage(PictureBoxSipTerminal.Image);
			Brush.Color = this.BackColor;
			aux.FillRectangle(Brush, 0, 0, 22, 22);
			aux.DrawRectangle(PenNoir, 8, 0, 4, 16);
			Brush.Color = Color.Red;
			aux.FillRectangle(Brush, 9, 1, 2, 14);
			aux.DrawLine(PenNoir, 8, 17, 10, 20);
			aux.DrawLine(PenNoir, 10, 20,  12, 17);
			aux.Dispose();

			if(PictureBoxSipServeur.Image != null)
			{
				PictureBoxSipServeur.Image.Dispose();
				PictureBoxSipServeur.Image = null;
			}
			PictureBoxSipServeur.Width = 22;
			PictureBoxSipServeur.Height = 22;
			PictureBoxSipServeur.BackColor = this.BackColor;
			PictureBoxSipServeur.Image = new Bitmap(22, 22);
			aux = Graphics.FromImage(PictureBoxSipServeur.Image);
			Brush.Color = this.BackColor;
			aux.FillRectangle(Brush, 0, 0, 22, 22);
			aux.DrawRectangle(PenNoir, 8, 0, 4, 16);
			Brush.Color = Color.Red;
			aux.FillRectangle(Brush, 9, 1, 2, 14);
			aux.DrawLine(PenNoir, 8, 17, 10, 20);
			aux.DrawLine(PenNoir, 10, 20,  12, 17);
			aux.Dispose();

			if(PictureBoxSipProxy.Image != null)
			{
				PictureBoxSipProxy.Image.Dispose();
				PictureBoxSipProxy.Image = null;
			}
			PictureBoxSipProxy.Width = 22;
			PictureBoxSipProxy.Height = 22;
			PictureBoxSipProxy.BackColor = this.BackColor;
			PictureBoxSipProxy.Image = new Bitmap(22, 22);
			aux = Graphics.FromImage(PictureBoxSipProxy.Image);
			Brush.Color = this.BackColor;
			aux.FillRectangle(Brush, 0, 0, 22, 22);
			aux.DrawRectangle(PenNoir, 8, 0, 4, 16);
			Brush.Color = Color.Red;
			aux.FillRectangle(Brush, 9, 1, 2, 14);
			aux.DrawLine(PenNoir, 8, 17, 10, 20);
			aux.DrawLine(PenNoir, 10, 20,  12, 17);
			aux.Dispose();

			if(PictureBoxSipProxyLogin.Image != null)
			{
				PictureBoxSipProxyLogin.Image.Dispose();
				PictureBoxSipProxyLogin.Image = null;
			}
			PictureBoxSipProxyLogin.Width = 22;
			PictureBoxSipProxyLogin.Height = 22;
			PictureBoxSipProxyLogin.BackColor = this.BackColor;
			PictureBoxSipProxyLogin.Image = new Bitmap(22, 22);
			aux = Graphics.FromImage(PictureBoxSipProxyLogin.Image);
			Brush.Color = this.BackColor;
			aux.FillRectangle(Brush, 0, 0, 22, 22);
			aux.DrawRectangle(PenNoir, 8, 0, 4, 16);
			Brush.Color = Color.Red;
			aux.FillRectangle(Brush, 9, 1, 2, 14);
			aux.DrawLine(PenNoir, 8, 17, 10, 20);
			aux.DrawLine(PenNoir, 10, 20,  12, 17);
			aux.Dispose();

			if(PictureBoxSipProxyPasse.Image != null)
			{
				PictureBoxSipProxyPasse.Image.Dispose();
				PictureBoxSipProxyPasse.Image = null;
			}
			PictureBoxSipProxyPasse.Width = 22;
			PictureBoxSipProxyPasse.Height = 22;
			PictureBoxSipProxyPasse.BackColor = this.BackColor;
			PictureBoxSipProxyPasse.Image = new Bitmap(22, 22);
			aux = Graphics.FromImage(PictureBoxSipProxyPasse.Image);
			Brush.Color = this.BackColor;
			aux.FillRectangle(Brush, 0, 0, 22, 22);
			aux.DrawRectangle(PenNoir, 8, 0, 4, 16);
			Brush.Color = Color.Red;
			aux.FillRectangle(Brush, 9, 1, 2, 14);
			aux.DrawLine(PenNoir, 8, 17, 10, 20);
			aux.DrawLine(PenNoir, 10, 20,  12, 17);
			aux.Dispose();

			PenNoir.Dispose();
			Brush.Dispose();
		}

		/// <summary>
		/// Replaces every visible label with its IMSG text for the "FPollParametres" section,
		/// keeping the French default for each number. It also sets the two shared proxy-mode
		/// strings that Load and btnvalider_Click depend on.
		/// </summary>
		internal void LANGOBJETS()
		{
			this.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1000, "Paramètres", "");
			TabPageTerminal.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1001, "Terminal", "");
			TabPageServeur.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1002, "Serveur", "");
			TabPageProxy.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1003, "Proxy", "");
			btnvalider.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1004, "Valider et Quitter", "");
			Btnannuler.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1005, "Quitter sans Valider", "");
			LabelStationNo.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1006, "No de Station", "");
			CheckBoxLogin.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1007, "Login Anonyme", "");
			CheckBoxFuseau.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1008, "Fuseau Horaire de Paris", "");
			RadioButtonPaP.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1009, "Point à point/PC connecté au puits", "");
			RadioButtonIP.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1010, "Adresse IP", "");
			RadioButtonDNS.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1011, "Nom de Domaine", "");
			LabelPortServeur.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1012, "Port ( Défaut : 12345 )", "");

			FpollParametres.Units.FpollParametres.msgproxymode1 = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1013, "Socks5 sans Login/MotDePasse", "");
			FpollParametres.Units.FpollParametres.msgproxymode2 = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1014, "Socks5 avec Login/MotDePasse", "");
			LabelProxyPort.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1015, "Port ( Défaut : 1080 )", "");
			LabelProxyLogin.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1016, "Login", "");
			LabelProxyPasse.Text = fChoixLangue.Units.fChoixLangue.IMSG("FPollParametres", 1017, "Mot de Passe", "");
		}
		
		/// <summary>
		/// Sets colours, window size, button layout and the permission mask before Load runs. Each
		/// colour falls back to a fixed colour when FpollExecute returns Color.Empty.
		/// </summary>
		public FormPollParametres()
		{
			byte aspekt;
			int grootte;
			int hang;
			int decalage;
			Color couleur;
			Color couleurin;
			byte tag;

			InitializeComponent();
			AutoScale = false;
			dessinbordure = false;
			aspekt = FpollExecute.Units.FpollExecute.POLLCOFENBORDURE(0);
			grootte = FpollExecute.Units.FpollExecute.POLLCOFENTAILLE().Height;
			hang = FpollExecute.Units.FpollExecute.POLLCOFENTAILLE().Width;
			//couleur de fonds
			couleur = FpollExecute.Units.FpollExecute.POLLCOFONDBACKCOLOR(0, Color.Empty);
			if(couleur == Color.Empty)
			{
				couleur = SystemColors.Control;
			}
			this.BackColor = couleur;
			TabControlParametres.BackColor = couleur;
			PanneauBas.BackColor = couleur;
			TabPageTerminal.BackColor = couleur;
			LabelStationNo.BackColor = couleur;
			CheckBoxLogin.BackColor = couleur;
			CheckBoxFuseau.BackColor = couleur;
			TabPageServeur.BackColor = couleur;
			RadioButtonPaP.BackColor = couleur;
			RadioButtonIP.BackColor = couleur;
			RadioButtonDNS.BackColor = couleur;
			CheckBoxFuseau.BackColor = couleur;
			TabPageProxy.BackColor = couleur;
			CheckBoxProxyActif.BackColor = couleur;
			LabelProxyPort.BackColor = couleur;
			LabelProxyLogin.BackColor = couleur;
			LabelProxyPasse.BackColor = couleur;

			//couleur des boutons
			couleur = FpollExecute.Units.FpollExecute.POLLCOBOUTONSBACKCOLOR(0, Color.Empty);
			if(couleur == Color.Empty)
			{
				couleur = SystemColors.Control;
			}
			btnvalider.BackColor = couleur;
			Btnannuler.BackColor = couleur;
			//couleur des zones saisie
			couleurin = FpollExecute.Units.FpollExecute.POLLCOINPUTBACKCOLOR(0, Color.Empty);
			if (couleurin == Color.Empty)
			{
				couleurin = Color.Cornsilk;
			}

			NumStation.BackColor = couleurin;
			TextBoxLogin.BackColor = couleurin;
			NumIP1.BackColor = couleurin;
			NumIp2.BackColor = couleurin;
			NumIp3.BackColor = couleurin;	
			NumIp4.BackColor = couleurin;
			TextBoxDNS.BackColor = couleurin;
			NumPortTCP.BackColor = couleurin;
			TextBoxProxyServeur.BackColor = couleurin;	
			NumProxyPort.BackColor = couleurin;
			TextBoxProxyLogin.BackColor = couleurin;
			TextBoxProxyPasse.BackColor = couleurin;
			ComboBoxProxyMode.BackColor = couleurin;	
			
			//dessin de la page


			if(hang == 320)
			{
				tag = 1;
			}
			else
			{
				tag = 0;
			}

			// Border styles 2 to 7 remove the window frame. Styles 4 and 7 shrink both sizes by 2,
			// styles 3 and 6 set the painted border, and styles 5 to 7 also subtract decalage from
			// the height.
			if(aspekt > 1 && aspekt < 8)
			{
				// The frame height is measured before the frame is removed, and 6 is subtracted
				// when it is non-zero. For example, Height 300 with ClientSize.Height 266 gives 34
				// - 6 = 28.
				decalage = (Height - ClientSize.Height);
				if (decalage != 0)
				{
					decalage = decalage - 6;
				}
				FormBorderStyle = FormBorderStyle.None;
				FormBorderStyle = FormBorderStyle;
				switch (aspekt)
				{
					case 2 :
					case 3 :
					case 4 :
						if(aspekt == 4)
						{
							grootte = grootte - 2;
						}
						if (aspekt == 4)
						{
							hang = hang - 2;
						}
						if (aspekt == 3)
						{
							dessinbordure = true;
						}
						break;
					case 5 :
					case 6 :
					case 7 :
						grootte = grootte - decalage;
						if(aspekt == 7)
						{
							grootte = grootte - 2;
						}
						if(aspekt == 7)
						{
							hang = hang - 2;
						}
						if(aspekt == 6)
						{
							dessinbordure = true;
						}
						break;
				}

			}
			this.Height = grootte;
			this.Width = hang;
			// With a painted border, the tab control is inset 2 pixels on each side so the frame
			// drawn by Paint stays visible.
			if(dessinbordure == true)
			{
				TabControlParametres.Top = 2;
				TabControlParametres.Left = 2;
				TabControlParametres.Width = this.ClientRectangle.Width - 4;
				TabControlParametres.Height = this.ClientRectangle.Height - 4;
			}
			else
			{
				TabControlParametres.Top = 0;
				TabControlParametres.Left = 0;
				TabControlParametres.Width = this.ClientRectangle.Width ;
				TabControlParametres.Height = this.ClientRectangle.Height ;
			}

			PanneauBas.Left = TabControlParametres.Left + 2;
			PanneauBas.Width  =TabControlParametres.Width - 6;
			PanneauBas.Height = 17;
			if(tag == 1)
			{
				btnvalider.Height = 68;
				Btnannuler.Height = btnvalider.Height;
				btnvalider.Width = 75;
				Btnannuler.Width = btnvalider.Width;
				btnvalider.Left = TabControlParametres.Top + TabControlParametres.Width - btnvalider.Width - 3;
				Btnannuler.Left = btnvalider.Left;
				btnvalider.Top = TabPageTerminal.Top + 2;
				Btnannuler.Top = btnvalider.Top + btnvalider.Height + 2;
				PanneauBas.Top = TabPageTerminal.Top + CheckBoxFuseau.Top + CheckBoxFuseau.Height + 16;
			}
			else
			{
				btnvalider.Height = 28;
				Btnannuler.Height = btnvalider.Height;
				btnvalider.Width = 169;
				Btnannuler.Width = btnvalider.Width;
				// The buttons are centred horizontally. For example, width 240 gives (240 - 169) /
				// 2 = 35.5, which Math.Round turns into 36.
				btnvalider.Left = (int)Math.Round(((double)this.Width - btnvalider.Width) / 2.0);
				Btnannuler.Left = btnvalider.Left;
				btnvalider.Top = TabPageTerminal.Top + CheckBoxFuseau.Top + CheckBoxFuseau.Height + 16;
				Btnannuler.Top = btnvalider.Top + 32;
				PanneauBas.Top = Btnannuler.Top + Btnannuler.Height + 4;
			}
			FpollExecute.Units.FpollExecute.POLLCOBOUTONMULTILIGNES(btnvalider);
			FpollExecute.Units.FpollExecute.POLLCOBOUTONMULTILIGNES(Btnannuler);
			btnvalider.BringToFront();
			Btnannuler.BringToFront();
			// Overrides the designer's 251 with the program's limit; btnvalider_Click checks
			// against the same value.
			NumStation.Maximum = FpollExecute.Units.FpollExecute.POLLCONUMSTATMAXI(0);
			
			
			//PARAMETRES EN FONCTION DU MASQUE
			tag = FpollExecute.Units.FpollExecute.POLLCOPARAMETRESMASQUE(255);

			// Bits of the mask: 1 station, 2 login, 4 time zone (applied in Load), and 8, 16 and
			// 32 for the Terminal, Serveur and Proxy tabs (applied here). A clear bit locks that
			// part.
			if((tag & 1) == 1 )
			{
				StationChange = true;
			}
			else
			{
				StationChange = false;
			}
			if((tag & 2) == 2 )
			{
				LoginChange = true;
			}
			else
			{
				LoginChange = false;
			}
			if((tag & 4) == 4 )
			{
				FuseauChange = true;
			}
			else
			{
				FuseauChange = false;
			}
			if((tag & 8) == 8 )
			{
				TabPageTerminal.Enabled = true;
			}
			else
			{
				TabPageTerminal.Enabled = false;
			}
			if((tag & 16) == 16 )
			{
				TabPageServeur.Enabled = true;
			}
			else
			{
				TabPageServeur.Enabled = false;
			}
			if((tag & 32) == 32)
			{
				TabPageProxy.Enabled = true;
			}
			else
			{
				TabPageProxy.Enabled = false;
			}
		}
	}
}
