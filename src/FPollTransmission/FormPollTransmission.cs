/*
 * Shows a fixed-size window that starts one transmission run through FpollExecute and lets the
 * user stop it or edit the parameter file. The constructor sizes and lays out the controls from
 * the window-size, border-mode and colour settings. The caller sets the public fields (paths,
 * ModeLancement, ModifPar, PosOx/PosOy, texts) between construction and Show, and Load then
 * chooses a manual or timer-driven start. BtnLance_Click reads the parameter file, runs
 * POLLCOLANCEMENTPROXY2 until it returns and stores the result in RetLancement. The sortieok flag,
 * shared with the Closing handler, blocks closing during a run, and BtnArret_Click requests a stop
 * through the shared Xstopdemande flag.
 */
namespace FPollTransmission
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    
    
    [Borland.Delphi.TUnitName("FPollTransmission")]
    public class FormPollTransmission : System.Windows.Forms.Form
    {
        
        private System.ComponentModel.IContainer components;
        
        private System.Windows.Forms.Button BtnLance;
        
        private System.Windows.Forms.Button BtnArret;
        
        private System.Windows.Forms.Label LabelCompteur;
        
        private System.Windows.Forms.Label LabelInfo;
        
        private System.Windows.Forms.Label Panneaubas;
        
        private System.Windows.Forms.Button BtnParametres;
        
        private System.Windows.Forms.TextBox EditPasse;
        
        private System.Windows.Forms.Label LabelVersionPollcom;
        
        private System.Windows.Forms.Timer TimerLanceAuto;
        
        private System.Windows.Forms.Button BtnFerme;
        
        private System.Windows.Forms.ProgressBar ProgressBarCompteur;
        
        /// <summary>
        /// False from the start of a run, or from Load in timer mode, until the run call returns;
        /// while it is false the Closing handler cancels every close request. The constructor sets
        /// it true, so an idle form closes normally.
        /// </summary>
        internal bool sortieok;
        
        /// <summary>
        /// Set by the constructor for border modes 3 and 6; it makes Paint draw a one-pixel black
        /// frame around the borderless window.
        /// </summary>
        internal bool dessinbordure;
        
        /// <summary>
        /// True for border modes 2 to 7, where the window border is removed; BtnFerme is only shown
        /// when this is set.
        /// </summary>
        internal bool fermevisible;
        
        /// <summary>
        /// -1 unless the caller sets it; passed with PosOy to POLLCOFENPOSITIONNE in Load and to
        /// the parameters dialog.
        /// </summary>
        public int PosOx;
        
        public int PosOy;
        
        /// <summary>
        /// Decides whether BtnParametres is enabled while the form is idle; in mode 3 it also
        /// decides whether a stopped run leaves the form open.
        /// </summary>
        public bool ModifPar;
        
        public string titreAff;
        
        public string PanneauBasAff;
        
        public string PathNomFicTel;
        
        /// <summary>
        /// Load locks every button if POLLCOTAILLEFIC reports a size of zero or less for this file,
        /// and BtnLance_Click rereads it on each run.
        /// </summary>
        public string PathNomFicPar;
        
        public byte NumDebTel;
        
        public byte NumFinTel;
        
        public string PathPollTravail;
        
        /// <summary>
        /// Copied into the hidden EditPasse box in Load; the run call receives the box, not this
        /// string.
        /// </summary>
        public string MotDePasseTel;
        
        /// <summary>
        /// Set by the constructor: false when the window width is 320 (single button row), true
        /// otherwise; it decides whether the progress bar or null is passed to the run call.
        /// </summary>
        public bool progressbaraffiche;
        
        /// <summary>
        /// Load treats 0 and any value above 3 as 1. Mode 1 waits for BtnLance; modes 2 and 3 start
        /// a run on the first timer tick; mode 3 may also close the form after the run.
        /// </summary>
        public byte ModeLancement;
        
        /// <summary>
        /// -1 from Load until a run finishes, then the value returned by POLLCOLANCEMENTPROXY2, so
        /// the caller can read it after the form closes.
        /// </summary>
        public int RetLancement;
        
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.BtnLance = new System.Windows.Forms.Button();
            this.BtnArret = new System.Windows.Forms.Button();
            this.LabelCompteur = new System.Windows.Forms.Label();
            this.LabelInfo = new System.Windows.Forms.Label();
            this.Panneaubas = new System.Windows.Forms.Label();
            this.BtnParametres = new System.Windows.Forms.Button();
            this.EditPasse = new System.Windows.Forms.TextBox();
            this.LabelVersionPollcom = new System.Windows.Forms.Label();
            this.TimerLanceAuto = new System.Windows.Forms.Timer(this.components);
            this.BtnFerme = new System.Windows.Forms.Button();
            this.ProgressBarCompteur = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // BtnLance
            // 
            this.BtnLance.Location = new System.Drawing.Point(212, 24);
            this.BtnLance.Name = "BtnLance";
            this.BtnLance.Size = new System.Drawing.Size(100, 37);
            this.BtnLance.TabIndex = 0;
            this.BtnLance.Text = "Lancer";
            this.BtnLance.Click += new System.EventHandler(this.BtnLance_Click);
            // 
            // BtnArret
            // 
            this.BtnArret.Location = new System.Drawing.Point(107, 24);
            this.BtnArret.Name = "BtnArret";
            this.BtnArret.Size = new System.Drawing.Size(100, 37);
            this.BtnArret.TabIndex = 1;
            this.BtnArret.Text = "Arrêter";
            this.BtnArret.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.BtnArret_KeyPress);
            this.BtnArret.Click += new System.EventHandler(this.BtnArret_Click);
            // 
            // LabelCompteur
            // 
            this.LabelCompteur.Location = new System.Drawing.Point(32, 72);
            this.LabelCompteur.Name = "LabelCompteur";
            this.LabelCompteur.Size = new System.Drawing.Size(228, 27);
            this.LabelCompteur.TabIndex = 2;
            this.LabelCompteur.Text = "LabelCompteur";
            this.LabelCompteur.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LabelInfo
            // 
            this.LabelInfo.Location = new System.Drawing.Point(40, 128);
            this.LabelInfo.Name = "LabelInfo";
            this.LabelInfo.Size = new System.Drawing.Size(229, 41);
            this.LabelInfo.TabIndex = 3;
            this.LabelInfo.Text = "LabelInfo";
            this.LabelInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // Panneaubas
            // 
            this.Panneaubas.Location = new System.Drawing.Point(40, 240);
            this.Panneaubas.Name = "Panneaubas";
            this.Panneaubas.Size = new System.Drawing.Size(229, 16);
            this.Panneaubas.TabIndex = 4;
            this.Panneaubas.Text = "Panneaubas";
            this.Panneaubas.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // BtnParametres
            // 
            this.BtnParametres.Location = new System.Drawing.Point(4, 24);
            this.BtnParametres.Name = "BtnParametres";
            this.BtnParametres.Size = new System.Drawing.Size(100, 37);
            this.BtnParametres.TabIndex = 5;
            this.BtnParametres.Text = "Paramètres";
            this.BtnParametres.Click += new System.EventHandler(this.BtnParametres_Click);
            // 
            // EditPasse
            // 
            this.EditPasse.BackColor = System.Drawing.Color.Cornsilk;
            this.EditPasse.Location = new System.Drawing.Point(8, 72);
            this.EditPasse.Name = "EditPasse";
            this.EditPasse.Size = new System.Drawing.Size(64, 22);
            this.EditPasse.TabIndex = 6;
            this.EditPasse.Text = "test";
            this.EditPasse.Visible = false;
            // 
            // LabelVersionPollcom
            // 
            this.LabelVersionPollcom.Location = new System.Drawing.Point(7, 2);
            this.LabelVersionPollcom.Name = "LabelVersionPollcom";
            this.LabelVersionPollcom.Size = new System.Drawing.Size(201, 16);
            this.LabelVersionPollcom.TabIndex = 7;
            this.LabelVersionPollcom.Text = "Version Pollcom";
            // 
            // TimerLanceAuto
            // 
            this.TimerLanceAuto.Tick += new System.EventHandler(this.TimerLanceAuto_Tick);
            // 
            // BtnFerme
            // 
            this.BtnFerme.Location = new System.Drawing.Point(294, 5);
            this.BtnFerme.Name = "BtnFerme";
            this.BtnFerme.Size = new System.Drawing.Size(16, 16);
            this.BtnFerme.TabIndex = 11;
            this.BtnFerme.Text = "X";
            this.BtnFerme.Click += new System.EventHandler(this.BtnFerme_Click);
            // 
            // ProgressBarCompteur
            // 
            this.ProgressBarCompteur.Location = new System.Drawing.Point(104, 96);
            this.ProgressBarCompteur.Name = "ProgressBarCompteur";
            this.ProgressBarCompteur.Size = new System.Drawing.Size(104, 24);
            this.ProgressBarCompteur.TabIndex = 12;
            // 
            // FormPollTransmission
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(314, 266);
            this.Controls.Add(this.ProgressBarCompteur);
            this.Controls.Add(this.BtnFerme);
            this.Controls.Add(this.LabelVersionPollcom);
            this.Controls.Add(this.EditPasse);
            this.Controls.Add(this.BtnParametres);
            this.Controls.Add(this.Panneaubas);
            this.Controls.Add(this.LabelInfo);
            this.Controls.Add(this.LabelCompteur);
            this.Controls.Add(this.BtnArret);
            this.Controls.Add(this.BtnLance);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormPollTransmission";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Transmission";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.FormPollTransmission_Closing);
            this.Load += new System.EventHandler(this.FormPollTransmission_Load);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormPollTransmission_Paint);
            this.ResumeLayout(false);
        }
        
        /// <summary>
        /// Runs after the caller has filled the public fields: localises captions, positions the
        /// window, clears the labels, then either locks the form or prepares a manual or automatic
        /// start.
        /// </summary>
        private void FormPollTransmission_Load(object sender, System.EventArgs e)
        {
            const bool True = true;
            this.LANGOBJETS();
            this.BtnFerme.Visible = false;
            FpollExecute.Units.FpollExecute.POLLCOFENPOSITIONNE(this.PosOx, this.PosOy, this);
            this.Text = this.titreAff;
            this.RetLancement = -1;
            this.Panneaubas.Text = this.PanneauBasAff;
            this.LabelInfo.Text = "";
            this.LabelCompteur.Text = "";
            this.BtnLance.Visible = false;
            // With a missing or empty parameter file, BtnLance stays hidden and all three buttons
            // are disabled; closing still works because sortieok is still true.
            if ((FpollExecute.Units.FpollExecute.POLLCOTAILLEFIC(this.PathNomFicPar) <= 0))
            {
                this.BtnFerme.Visible = this.fermevisible;
                this.LabelInfo.Text = fChoixLangue.Units.fChoixLangue.IMSG("FpollTransmission", 30, "Accès Impossible au fichier Paramètres", "");
                this.BtnLance.Enabled = false;
                this.BtnArret.Enabled = false;
                this.BtnParametres.Enabled = false;
            }
            else
            {
                this.BtnArret.Enabled = false;
                this.EditPasse.Text = this.MotDePasseTel;
                // Normalises out-of-range modes: for example 0 and 7 both become 1, the manual
                // start.
                if (((this.ModeLancement == 0) 
                            || (this.ModeLancement > 3)))
                {
                    this.ModeLancement = 1;
                }
                System.Windows.Forms.Application.DoEvents();
                if ((this.ModeLancement > 1))
                {
                    // In timer mode sortieok is cleared here already, so the window cannot be
                    // closed in the 100 ms before the first tick starts the run.
                    this.sortieok = false;
                    this.BtnArret.Enabled = true;
                    this.BtnArret.Focus();
                    this.BtnParametres.Enabled = false;
                    // TimerLanceAuto_Tick disables the timer and calls BtnLance_Click, so the run
                    // starts once, from the message loop after Load has returned.
                    this.TimerLanceAuto.Enabled = true;
                }
                else
                {
                    this.BtnFerme.Visible = this.fermevisible;
                    this.BtnLance.Visible = true;
                    this.BtnLance.Enabled = true;
                    this.BtnLance.Focus();
                    if ((this.ModifPar == True))
                    {
                        this.BtnParametres.Enabled = true;
                    }
                    else
                    {
                        this.BtnParametres.Enabled = false;
                    }
                }
            }
        }
        
        /// <summary>
        /// Cancels closing while sortieok is false and shows message 20 instead; Update repaints
        /// that label at once.
        /// </summary>
        private void FormPollTransmission_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if ((this.sortieok == false))
            {
                this.Panneaubas.Text = fChoixLangue.Units.fChoixLangue.IMSG("FpollTransmission", 20, "Communication Active", "");
                this.Panneaubas.Update();
                e.Cancel = true;
            }
            else
            {
                e.Cancel = false;
            }
        }
        
        /// <summary>
        /// Performs one full run: reads the connection settings, locks the controls, calls
        /// POLLCOLANCEMENTPROXY2 and waits for its return, then restores the controls and, in mode
        /// 3, may close the form. The timer also calls it in modes 2 and 3.
        /// </summary>
        private void BtnLance_Click(object sender, System.EventArgs e)
        {
            const bool True = true;
            byte PNumFic = 0;
            byte PNbTelProxyAff = 0;
            string PlisteTelSMS = null;
            byte PModePeerAff = 0;
            string PLoginPeer = null;
            string PpasswordPeer = null;
            int PTimeoutPPP = 0;
            byte POptRepPerso = 0;
            string PRepPerso = null;
            int PMinPPPVitesse = 0;
            string PsavepathEMAIL = null;
            string PaddrEmailEmetteur = null;
            byte Poldphone = 0;
            // Saved so that the bottom text, which BtnArret_Click or the Closing handler may
            // overwrite, is restored after the run.
            string panneaubasantesauvegarde = this.Panneaubas.Text;
            // Every setting comes back through ref parameters and is reread on each run, so
            // changes made in the parameters dialog apply to the next run.
            FpollExecute.Units.FpollExecute.POLLCOLITFICPARPROXY(this.PathNomFicPar, ref PNumFic, ref PNbTelProxyAff, ref PlisteTelSMS, ref PModePeerAff, ref PLoginPeer, ref PpasswordPeer, ref PTimeoutPPP, ref POptRepPerso, ref PRepPerso, ref PMinPPPVitesse, ref PsavepathEMAIL, ref PaddrEmailEmetteur, ref Poldphone);
            string Pconnectionname;
            // Picks the connection name for the run call: mode 1 uses the fixed name "ppp_peer",
            // mode 2 the PLoginPeer value, and any other value, including 0, the PpasswordPeer
            // value.
            switch (PModePeerAff)
            {
                case 1:
                    Pconnectionname = "ppp_peer";
                    break;
                case 2:
                    Pconnectionname = PLoginPeer;
                    break;
                default:
                    Pconnectionname = PpasswordPeer;
                    break;
            }
            this.LabelInfo.Text = "";
            this.LabelCompteur.Text = "";
            // From here until the run call returns, the Closing handler refuses to close the form.
            this.sortieok = false;
            this.BtnFerme.Visible = false;
            this.BtnLance.Visible = false;
            this.BtnArret.Enabled = true;
            this.BtnArret.Focus();
            this.BtnParametres.Enabled = false;
            // In the single-row layout the progress bar has no place, so null is passed instead of
            // it.
            if ((this.progressbaraffiche == True))
            {
                this.RetLancement = FpollExecute.Units.FpollExecute.POLLCOLANCEMENTPROXY2(this.LabelInfo, this.LabelCompteur, this.ProgressBarCompteur, this.EditPasse, Pconnectionname, PTimeoutPPP, PlisteTelSMS, this.PathPollTravail, this.PathNomFicTel, this.NumDebTel, this.NumFinTel, PNumFic, PNbTelProxyAff, POptRepPerso, PRepPerso, PMinPPPVitesse, PsavepathEMAIL, PaddrEmailEmetteur, Poldphone);
            }
            else
            {
                this.RetLancement = FpollExecute.Units.FpollExecute.POLLCOLANCEMENTPROXY2(this.LabelInfo, this.LabelCompteur, null, this.EditPasse, Pconnectionname, PTimeoutPPP, PlisteTelSMS, this.PathPollTravail, this.PathNomFicTel, this.NumDebTel, this.NumFinTel, PNumFic, PNbTelProxyAff, POptRepPerso, PRepPerso, PMinPPPVitesse, PsavepathEMAIL, PaddrEmailEmetteur, Poldphone);
            }
            // Back to the idle state: the stop button is disabled, the parameters button follows
            // ModifPar, and closing is allowed again.
            this.BtnArret.Enabled = false;
            if ((this.ModifPar == True))
            {
                this.BtnParametres.Enabled = true;
            }
            else
            {
                this.BtnParametres.Enabled = false;
            }
            this.sortieok = true;
            if (this.fermevisible)
            {
                this.BtnFerme.Visible = true;
            }
            this.Panneaubas.Text = panneaubasantesauvegarde;
            // Mode 3 auto-close: with no stop request the form closes only when RetLancement is
            // below 50 or exactly 254 (12 closes, 60 stays open). After a stop request it closes
            // unless ModifPar is set.
            if ((this.ModeLancement == 3))
            {
                if ((FpollExecute.Units.FpollExecute.Xstopdemande == false))
                {
                    if (((this.RetLancement < 50) 
                                || (this.RetLancement == 254)))
                    {
                        this.Close();
                    }
                }
                else
                {
                    if ((this.ModifPar == true))
                    {
                        return;
                    }
                    else
                    {
                        this.Close();
                    }
                }
            }
        }
        
        /// <summary>
        /// Only sets the shared Xstopdemande flag and shows message 10; it does not end the run
        /// itself, and BtnLance_Click reads the flag after the run returns.
        /// </summary>
        private void BtnArret_Click(object sender, System.EventArgs e)
        {
            FpollExecute.Units.FpollExecute.Xstopdemande = true;
            this.Panneaubas.Text = fChoixLangue.Units.fChoixLangue.IMSG("FpollTransmission", 10, "Arret de Communication demandé", "");
        }
        
        /// <summary>
        /// Opens the parameters dialog modally at the same position on the same file, then frees it
        /// as soon as it closes.
        /// </summary>
        private void BtnParametres_Click(object sender, System.EventArgs e)
        {
            this.LabelInfo.Text = "";
            this.LabelCompteur.Text = "";
            FpollParametres.FormPollParametres frmParametre = new FpollParametres.FormPollParametres();
            frmParametre.PosOx = this.PosOx;
            frmParametre.PosOy = this.PosOy;
            frmParametre.PathNomFicParam = this.PathNomFicPar;
            frmParametre.ShowDialog();
            Borland.Delphi.TObjectHelper.Free(frmParametre);
        }
        
        /// <summary>
        /// Disabling first keeps the timer from firing again while BtnLance_Click runs.
        /// </summary>
        private void TimerLanceAuto_Tick(object sender, System.EventArgs e)
        {
            this.TimerLanceAuto.Enabled = false;
            this.BtnLance_Click(this, e);
        }
        
        /// <summary>
        /// Still goes through the Closing handler, so it has no effect while sortieok is false.
        /// </summary>
        private void BtnFerme_Click(object sender, System.EventArgs e)
        {
            this.Close();
        }
        
        /// <summary>
        /// Enter (carriage return) or Escape on the focused stop button acts as a click; Handled
        /// ends further handling of the key.
        /// </summary>
        private void BtnArret_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            if (((e.KeyChar == '\r') 
                        || (e.KeyChar == ((char)(27)))))
            {
                this.BtnArret_Click(this, System.EventArgs.Empty);
                e.Handled = true;
            }
        }
        
        /// <summary>
        /// Uses the outer size (Width − 1, Height − 1) because in border modes 3 and 6 the window
        /// has no border, so its size equals its client area.
        /// </summary>
        private void FormPollTransmission_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            if (this.dessinbordure)
            {
                System.Drawing.Graphics ffCan = e.Graphics;
                ffCan.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 0, (this.Width - 1), (this.Height - 1));
            }
        }
        
        /// <summary>
        /// Disposing the designer container also releases TimerLanceAuto, which was created inside
        /// it.
        /// </summary>
        protected override void Dispose(bool Disposing)
        {
            if (Disposing)
            {
                if ((this.components != null))
                {
                    this.components.Dispose();
                }
            }
            base.Dispose(Disposing);
        }
        
        /// <summary>
        /// Replaces the three button captions with IMSG lookups under section FpollTransmission,
        /// keys 1001 to 1003; Load calls it first.
        /// </summary>
        internal void LANGOBJETS()
        {
            this.BtnParametres.Text = fChoixLangue.Units.fChoixLangue.IMSG("FpollTransmission", 1001, "Paramètres", "");
            this.BtnLance.Text = fChoixLangue.Units.fChoixLangue.IMSG("FpollTransmission", 1002, "Lancer", "");
            this.BtnArret.Text = fChoixLangue.Units.fChoixLangue.IMSG("FpollTransmission", 1003, "Arrêter", "");
        }
        
        /// <summary>
        /// Holds one static Instance that records the form's type handle; CreateInstance builds a
        /// new form with the default constructor.
        /// </summary>
        [System.CLSCompliant(false)]
        [System.Runtime.InteropServices.ComVisible(false)]
        public class MetaFormPollTransmission : Borland.Delphi.c
        {
            
            public static FormPollTransmission.MetaFormPollTransmission Instance;
            
            public MetaFormPollTransmission()
            {
                FInstanceTypeHandle = typeof(FormPollTransmission).TypeHandle;
            }
            
            static MetaFormPollTransmission()
            {
                Instance = new FormPollTransmission.MetaFormPollTransmission();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FormPollTransmission).TypeHandle);
            }
            
            public virtual object CreateInstance()
            {
                object Result = new FormPollTransmission();
                return Result;
            }
        }
        
        /// <summary>
        /// Builds the controls, applies colours with system fallbacks, sizes the window from
        /// POLLCOFENTAILLE and the border mode from POLLCOFENBORDURE, then lays out the controls
        /// from top to bottom in a one-row or two-row arrangement.
        /// </summary>
        public FormPollTransmission()
        {
            const bool True = true;
            this.InitializeComponent();
            this.AutoScale = false;
            this.PosOx = -1;
            this.PosOy = -1;
            this.dessinbordure = false;
            this.fermevisible = false;
            byte tmpPril = FpollExecute.Units.FpollExecute.POLLCOFENBORDURE(0);
            int tmpPri1 = FpollExecute.Units.FpollExecute.POLLCOFENTAILLE().Height;
            int tmpPri2 = FpollExecute.Units.FpollExecute.POLLCOFENTAILLE().Width;
            byte modetaille;
            if ((tmpPri2 == 320))
            {
                modetaille = 1;
            }
            else
            {
                modetaille = 0;
            }
            // Color.Empty means no colour is set: each of the three lookups falls back to the
            // system control colour, or to Cornsilk for the input box.
            System.Drawing.Color wpBackColor = FpollExecute.Units.FpollExecute.POLLCOFONDBACKCOLOR(0, System.Drawing.Color.Empty);
            if ((wpBackColor == System.Drawing.Color.Empty))
            {
                wpBackColor = System.Drawing.SystemColors.Control;
            }
            this.BackColor = wpBackColor;
            this.Panneaubas.BackColor = wpBackColor;
            this.LabelInfo.BackColor = wpBackColor;
            this.LabelCompteur.BackColor = wpBackColor;
            this.LabelVersionPollcom.BackColor = wpBackColor;
            System.Drawing.Color wpboutonsBackColor = FpollExecute.Units.FpollExecute.POLLCOBOUTONSBACKCOLOR(0, System.Drawing.Color.Empty);
            if ((wpboutonsBackColor == System.Drawing.Color.Empty))
            {
                wpboutonsBackColor = System.Drawing.SystemColors.Control;
            }
            this.BtnParametres.BackColor = wpboutonsBackColor;
            this.BtnArret.BackColor = wpboutonsBackColor;
            this.BtnLance.BackColor = wpboutonsBackColor;
            System.Drawing.Color wpInputBackColor = FpollExecute.Units.FpollExecute.POLLCOINPUTBACKCOLOR(0, System.Drawing.Color.Empty);
            if ((wpInputBackColor == System.Drawing.Color.Empty))
            {
                wpInputBackColor = System.Drawing.Color.Cornsilk;
            }
            this.EditPasse.BackColor = wpInputBackColor;
            // Border modes 2 to 7 remove the window border and enable BtnFerme; any other value
            // keeps the tool-window border and the reported size.
            if (((tmpPril > 1) 
                        && (tmpPril < 8)))
            {
                // Measured before the border is removed, so it covers the title bar and frame;
                // modes 5 to 7 subtract it, less 6, from the height (a 30-pixel difference takes
                // 24 off).
                int hauteurmenu = (this.Height - this.ClientSize.Height);
                if ((hauteurmenu != 0))
                {
                    hauteurmenu = (hauteurmenu - 6);
                }
                FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.fermevisible = true;
                switch (tmpPril)
                {
                    case 2:
                    case 3:
                    case 4:
                        // Mode 4 (and 7 below) shrinks both dimensions by 2 pixels; mode 3 (and 6)
                        // asks Paint to draw a frame.
                        if ((tmpPril == 4))
                        {
                            tmpPri1 = (tmpPri1 - 2);
                        }
                        if ((tmpPril == 4))
                        {
                            tmpPri2 = (tmpPri2 - 2);
                        }
                        if ((tmpPril == 3))
                        {
                            this.dessinbordure = true;
                        }
                        break;
                    case 5:
                    case 6:
                    case 7:
                        tmpPri1 = (tmpPri1 - hauteurmenu);
                        if ((tmpPril == 7))
                        {
                            tmpPri1 = (tmpPri1 - 2);
                        }
                        if ((tmpPril == 7))
                        {
                            tmpPri2 = (tmpPri2 - 2);
                        }
                        if ((tmpPril == 6))
                        {
                            this.dessinbordure = true;
                        }
                        break;
                }
            }
            this.Height = tmpPri1;
            this.Width = tmpPri2;
            this.BtnParametres.Width = 100;
            this.BtnArret.Width = 100;
            this.BtnLance.Width = 100;
            this.BtnParametres.Height = 37;
            this.BtnArret.Height = 37;
            this.BtnLance.Height = 37;
            this.BtnFerme.Top = 3;
            // BtnFerme sits 3 pixels from the right client edge, and the version label fills the
            // space from x = 7 up to it.
            this.BtnFerme.Left = ((this.ClientRectangle.Width - this.BtnFerme.Width) 
                        - 3);
            this.LabelVersionPollcom.Top = 3;
            this.LabelVersionPollcom.Left = 7;
            this.LabelVersionPollcom.Width = (this.BtnFerme.Left - this.LabelVersionPollcom.Left);
            this.LabelVersionPollcom.Height = 17;
            this.BtnParametres.Top = ((this.LabelVersionPollcom.Top + this.LabelVersionPollcom.Height) 
                        + 5);
            this.BtnArret.Top = this.BtnParametres.Top;
            this.ProgressBarCompteur.Visible = false;
            // Width 320: all three buttons share one row with four equal gaps from (client width −
            // 300)/4, and the others sit at 2·gap+100 and 3·gap+200; a gap of 5 gives lefts 5, 110
            // and 215.
            if ((modetaille == 1))
            {
                this.progressbaraffiche = false;
                this.BtnLance.Top = this.BtnParametres.Top;
                this.BtnParametres.Left = Convert.ToInt32(Borland.Delphi.Units.System.fz(((this.ClientRectangle.Width - 300) 
                                / ((double)(4)))));
                this.BtnArret.Left = ((2 * this.BtnParametres.Left) 
                            + 100);
                this.BtnLance.Left = ((3 * this.BtnParametres.Left) 
                            + 200);
            }
            else
            {
                // Other widths: Parametres and Arret share the first row with gaps from (client
                // width − 200)/3, and Lance is centred on a second row 10 pixels below.
                this.progressbaraffiche = true;
                this.BtnParametres.Left = Convert.ToInt32(Borland.Delphi.Units.System.fz(((this.ClientRectangle.Width - 200) 
                                / ((double)(3)))));
                this.BtnArret.Left = ((2 * this.BtnParametres.Left) 
                            + 100);
                this.BtnLance.Top = ((this.BtnParametres.Top + this.BtnParametres.Height) 
                            + 10);
                this.BtnLance.Left = Convert.ToInt32(Borland.Delphi.Units.System.fz(((this.ClientRectangle.Width - this.BtnLance.Width) 
                                / ((double)(2)))));
            }
            this.LabelCompteur.Top = ((this.BtnLance.Top + this.BtnLance.Height) 
                        + 10);
            this.LabelCompteur.Left = 2;
            this.LabelCompteur.Width = (this.Width - 4);
            this.LabelCompteur.Height = 27;
            this.EditPasse.Top = this.LabelCompteur.Top;
            this.EditPasse.Left = this.LabelCompteur.Left;
            this.LabelInfo.Left = 2;
            this.LabelInfo.Height = 41;
            this.LabelInfo.Width = (this.Width - 4);
            this.ProgressBarCompteur.Value = 0;
            this.ProgressBarCompteur.Minimum = 0;
            this.ProgressBarCompteur.Maximum = 100;
            this.ProgressBarCompteur.Left = 10;
            this.ProgressBarCompteur.Width = (this.Width - 20);
            this.ProgressBarCompteur.Height = 20;
            // The 20-pixel progress bar row, with 5-pixel gaps, goes between the counter and info
            // labels only in the two-row layout.
            if ((this.progressbaraffiche == True))
            {
                this.ProgressBarCompteur.Top = ((this.LabelCompteur.Top + this.LabelCompteur.Height) 
                            + 5);
                this.LabelInfo.Top = ((this.ProgressBarCompteur.Top + this.ProgressBarCompteur.Height) 
                            + 5);
            }
            else
            {
                this.LabelInfo.Top = (this.LabelCompteur.Top + this.LabelCompteur.Height);
            }
            this.Panneaubas.Left = 2;
            this.Panneaubas.Width = (this.Width - 4);
            this.Panneaubas.Height = 17;
            // Placed 3 pixels above the bottom of the client area, whatever the labels above
            // occupy.
            this.Panneaubas.Top = ((this.ClientRectangle.Height - this.Panneaubas.Height) 
                        - 3);
            // The form starts closable; only a run or timer mode clears this flag.
            this.sortieok = true;
            this.EditPasse.BringToFront();
            this.EditPasse.Visible = false;
            this.LabelVersionPollcom.Text = FpollExecute.Units.FpollExecute.POLLCOVERSION();
            this.TimerLanceAuto.Enabled = false;
            // Delay before the automatic start in modes 2 and 3; Load turns the timer on.
            this.TimerLanceAuto.Interval = 100;
        }
        
        /// <summary>
        /// Runs the static initialisation of FPollTransmission.Units.FPollTransmission before the
        /// form is first used.
        /// </summary>
        static FormPollTransmission()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FPollTransmission.Units.FPollTransmission).TypeHandle);
        }
    }
}
