/*
 * A borderless Windows Forms dialog that collects a typed or barcode-scanned text value together
 * with an optional handwritten signature, using colours and limits read from the static settings
 * in FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig. A caller constructs it with a font and then
 * calls AFFICHEFORM, which lays out the controls, decodes any previous signature, arms the scanner
 * and chooses the control to focus. Key handlers send Enter either to a pending scanned code
 * (FDecodeurGen, then FRegles, then VERIFCAB) or to DIALOGFERME('\r'), and send Escape to
 * DIALOGFERME('\x1B'). DIALOGFERME checks length and signature, writes VG_FTexteSaisi and
 * VG_FSigSaisie, and sets DialogResult. Mouse moves over PictureBoxSignature draw strokes and
 * append points to VG_FSigTab; LIRESIGNATURE encodes that list into a string starting with "1",
 * and DESSINSIGNATURE turns such a string back into points and pixels.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace FboitesSaisiesCabSig
{
	/// <summary>
	/// Description résumée de FboitesSaisiesCabSig.
	/// </summary>
	[Borland.Delphi.TUnitName("FboitesSaisiesCabSig")]
	public class FormboitesSaisiesCabSig: System.Windows.Forms.Form		
	{		
		/// <summary>
		/// Builds the designer controls, applies the caller's font to the three text controls when
		/// one is given, and puts every VG_F field into a neutral state. VG_FSigTabOccupe starts
		/// true, so the signature mouse and reset handlers do nothing until AFFICHEFORM clears it
		/// as its last step.
		/// </summary>
		public FormboitesSaisiesCabSig(System.Drawing.Font  Xfont) : base()
		{
			VG_FisDisposedCF = false;

			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();
				
			// Turning autoscaling off keeps the pixel positions and sizes that AFFICHEFORM
			// computes from being rescaled for the font.
			AutoScale = false;
			if(Xfont != null)
			{
				// A failure while assigning the fonts is caught and not rethrown, so construction
				// goes on with the designer fonts.
				try
				{
					Labelinfo.Font = Xfont;
					TextboxTexte.Font = Xfont;
					LabelASaisir.Font = Xfont;
				}
				catch (Exception exc)
				{
					System.Object dp = exc;
					Borland.Delphi.Units.System.fx = dp;
					Borland.Delphi.Units.System.fx = null;
				}
			}

			VG_FSigTabOccupe = true;
			VG_FTexteSaisi = "";
			// "\0" is also the value DIALOGFERME stores on cancel, so before any accepted
			// validation VG_FSigSaisie reads as cancelled.
			VG_FSigSaisie = "\0";
			VG_FCarAutorise = "";
			VG_FEditSaisieFin = 0;
			VG_FFocus = 0;
			VG_FModeAff = (byte) 0;
			VG_FMajuscules = false;
			VG_FAvecCadre = true;

			// '\0' means no accepted scan; VERIFCAB stores the decoder's code type here only when
			// it accepts a scan.
			VG_FtypeCabLu = '\0';
			// -1 in both VG_FXorig and VG_FYorig means no window drag is in progress; the
			// mouse-move handlers move the form only when both differ from -1.
			VG_FXorig = -1;
			VG_FYorig = -1;
			VG_FDerntickerr = 0;
			VG_Fminsaisie = 0;
			// 250 is also the ceiling AFFICHEFORM clamps lgmax to.
			VG_Fmaxsaisie = 250;
			VG_FSigModifAutor = true;
			VG_FSigOblig = false;
			VG_FToutValider = true;

			VG_FSigActif = false;
			// -1 in VG_FSigOx/VG_FSigOy means the pen has no previous point, so the next move
			// inside the box starts a new stroke instead of drawing a line.
			VG_FSigOx = -1;
			VG_FSigOy = -1;
			// Whatever VG_FSigTab held, it ends as a new empty array: a positive old length is
			// forced to 0 before the copy, so nothing is copied.
			Point[] tempVar_VG_FSigTab = VG_FSigTab;
			Point[] tempVar_VG_FSigTab2 = new Point[0];
			Point[] tempVG_FSigTab = tempVar_VG_FSigTab2;
			if (tempVar_VG_FSigTab != null)
			{
				int tempVar_co;
				if ((tempVar_co = tempVar_VG_FSigTab.Length) > 0)
				{
					tempVar_co = 0;
				}
				if (tempVar_co > 0)
					Array.Copy(tempVar_VG_FSigTab, tempVG_FSigTab, tempVar_co);
			}
			VG_FSigTab = tempVar_VG_FSigTab2;
			// PanneauTexte shares PanneauSaisie's background here; AFFICHEFORM later sets both to
			// the same configured colour.
			PanneauTexte.BackColor = PanneauSaisie.BackColor;
			Text =" ";
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnAnnuler);
			fgeneral.Units.fgeneral.BOUTONMULTILIGNES(BtnOk);
			
		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose( bool Disposing )
		{
			// Disposing is false on a finalizer call, and then the managed components are left
			// alone; the base class is called in both cases.
			if( Disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( Disposing );
		}
		

		/// <summary> 
		/// Variable nécessaire au concepteur.
		/// </summary>
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel PanneauSaisie;
		private System.Windows.Forms.Button BtnAnnuler;
		private System.Windows.Forms.Button BtnOk;
		private System.Windows.Forms.TextBox TextboxTexte;
		private System.Windows.Forms.PictureBox PictureBoxSip;
		private System.Windows.Forms.Label Labelinfo;
		private System.Windows.Forms.Label LabelTitre;
		private System.Windows.Forms.Label LabelASaisir;
		private System.Windows.Forms.PictureBox PictureBoxFerme;
		private System.Windows.Forms.Timer TimerDelaiLct;
		private System.Windows.Forms.Panel PanneauTexte;
		private System.Windows.Forms.Panel PanneauSignature;
		private System.Windows.Forms.PictureBox PictureBoxSignature;
		private System.Windows.Forms.PictureBox PictureBoxReset;
		private System.Windows.Forms.TextBox TextBoxLeurre;
		private System.Windows.Forms.Label LabelSignature;

		internal bool VG_FisDisposedCF;
		/// <summary>
		/// Text handed back to the caller: copied from TextboxTexte only when DIALOGFERME accepts,
		/// and set to "" on cancel and by AFFICHEFORM.
		/// </summary>
		internal string VG_FTexteSaisi;
		/// <summary>
		/// Encoded signature handed back: the LIRESIGNATURE string on acceptance, "" when
		/// signatures are disabled, "\0" on cancel or before any acceptance.
		/// </summary>
		internal string VG_FSigSaisie;
		/// <summary>
		/// 1 makes the initial focus call EDITFIN on the text box, 0 makes it call EDITSELECT;
		/// AFFICHEFORM sets it from bit 0x4 of extra.
		/// </summary>
		internal byte VG_FEditSaisieFin;
		/// <summary>
		/// Allowed text length; AFFICHEFORM clamps both to 0..250 with max never below min, and
		/// DIALOGFERME and VERIFCAB enforce the range.
		/// </summary>
		internal int VG_Fminsaisie, VG_Fmaxsaisie;
		/// <summary>
		/// Character list passed to TESTUNCAR for typed characters in TextBoxtexte_KeyPress and
		/// scanned characters in VERIFCAB; AFFICHEFORM resets it to "" when no text is entered.
		/// </summary>
		internal string VG_FCarAutorise;
		/// <summary>
		/// VG_Finitform is true while AFFICHEFORM rebuilds the form and blocks signature drawing;
		/// VG_Fpremactivation is set at the end of AFFICHEFORM so the next Activated event applies
		/// the initial focus once.
		/// </summary>
		internal bool VG_Finitform, VG_Fpremactivation;
		// 0 : avec saisie
		// 1 : Button seulement
		internal byte VG_FModeAff;
		/// <summary>
		/// When true, the initial text, each typed character's check, every text change and each
		/// scanned code go through the upper-casing helpers; set from bit 0x2 of extra.
		/// </summary>
		internal bool VG_FMajuscules;
		/// <summary>
		/// Selects the paint style: a full black frame plus a title frame when true, only a
		/// separator line under the title when false (PanneauPosTop -3).
		/// </summary>
		internal bool VG_FAvecCadre;
		// 0 : Focus sur TextBoxLeurre
		// 1 : Focus sur Texte
		// 2 : Focus sur BtnOk
		// 3 : Focus sur BtnAnnuler
		internal byte VG_FFocus;
		/// <summary>
		/// Barcode type stored by VERIFCAB for an accepted scan, reset to '\0' when a scan is
		/// rejected or empty.
		/// </summary>
		internal char VG_FtypeCabLu;
		/// <summary>
		/// False when bit 0x200 of extra is set: the previous signature is shown in grey, the
		/// drawing panel and reset button are disabled, and no signature is read on close.
		/// </summary>
		internal bool VG_FSigModifAutor;		
		/// <summary>
		/// Set from bit 0x80 of extra, and forced false when bit 0x200 disables signatures.
		/// </summary>
		internal bool VG_FSigOblig;	
		/// <summary>
		/// True between pen down and pen up on the signature box; only then do mouse moves draw and
		/// record points.
		/// </summary>
		internal bool VG_FSigActif;
		/// <summary>
		/// Last recorded point of the current stroke, or -1 when the next point must start a new
		/// stroke.
		/// </summary>
		internal int VG_FSigOx, VG_FSigOy;
		/// <summary>
		/// Cleared by bit 0x100 of extra; selects which of the two branches DIALOGFERME uses to
		/// judge the signature.
		/// </summary>
		internal bool VG_FToutValider;		
		internal int VG_FXorig, VG_FYorig;
		/// <summary>
		/// Tick count stored after a rejected character; it goes through TICKCOMPARE before the
		/// next key is acted on, and a nonzero result drops the key or clears the text.
		/// </summary>
		internal int VG_FDerntickerr;
		/// <summary>
		/// Signature points in PictureBoxSignature coordinates. A point whose Y has 128 added
		/// starts a new stroke. The array is replaced on every append, never resized in place.
		/// </summary>
		internal System.Drawing.Point[] VG_FSigTab;
		/// <summary>
		/// True while the point list is being emptied, read or the form laid out; the signature
		/// mouse handlers and the reset button do nothing while it is set.
		/// </summary>
		internal bool VG_FSigTabOccupe;

		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			this.PanneauSaisie = new System.Windows.Forms.Panel();
			this.LabelSignature = new System.Windows.Forms.Label();
			this.TextBoxLeurre = new System.Windows.Forms.TextBox();
			this.PictureBoxReset = new System.Windows.Forms.PictureBox();
			this.PanneauSignature = new System.Windows.Forms.Panel();
			this.PictureBoxSignature = new System.Windows.Forms.PictureBox();
			this.PanneauTexte = new System.Windows.Forms.Panel();
			this.LabelASaisir = new System.Windows.Forms.Label();
			this.PictureBoxSip = new System.Windows.Forms.PictureBox();
			this.TextboxTexte = new System.Windows.Forms.TextBox();
			this.Labelinfo = new System.Windows.Forms.Label();
			this.BtnAnnuler = new System.Windows.Forms.Button();
			this.BtnOk = new System.Windows.Forms.Button();
			this.LabelTitre = new System.Windows.Forms.Label();
			this.PictureBoxFerme = new System.Windows.Forms.PictureBox();
			this.TimerDelaiLct = new System.Windows.Forms.Timer(components);
			this.PanneauSaisie.SuspendLayout();
			this.PanneauSignature.SuspendLayout();
			this.PanneauTexte.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanneauSaisie
			// 
			this.PanneauSaisie.BackColor = System.Drawing.Color.LightBlue;
			this.PanneauSaisie.Controls.Add(this.LabelSignature);
			this.PanneauSaisie.Controls.Add(this.TextBoxLeurre);
			this.PanneauSaisie.Controls.Add(this.PictureBoxReset);
			this.PanneauSaisie.Controls.Add(this.PanneauSignature);
			this.PanneauSaisie.Controls.Add(this.PanneauTexte);
			this.PanneauSaisie.Controls.Add(this.Labelinfo);
			this.PanneauSaisie.Controls.Add(this.BtnAnnuler);
			this.PanneauSaisie.Controls.Add(this.BtnOk);
			this.PanneauSaisie.Location = new System.Drawing.Point(0, 37);
			this.PanneauSaisie.Name = "PanneauSaisie";
			this.PanneauSaisie.Size = new System.Drawing.Size(208, 219);
			this.PanneauSaisie.TabIndex = 4;
			// 
			// LabelSignature
			// 
			this.LabelSignature.Location = new System.Drawing.Point(8, 104);
			this.LabelSignature.Name = "LabelSignature";
			this.LabelSignature.Size = new System.Drawing.Size(192, 16);
			this.LabelSignature.TabIndex = 16;
			this.LabelSignature.Text = "LabelSignature";
			// 
			// TextBoxLeurre
			// 
			this.TextBoxLeurre.Location = new System.Drawing.Point(64, 192);
			this.TextBoxLeurre.Name = "TextBoxLeurre";
			this.TextBoxLeurre.Size = new System.Drawing.Size(104, 22);
			this.TextBoxLeurre.TabIndex = 15;
			this.TextBoxLeurre.Text = "TextBoxLeurre";
			this.TextBoxLeurre.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxLeurre_KeyDown);
			this.TextBoxLeurre.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxLeurre_KeyPress);
			// 
			// PictureBoxReset
			// 
			this.PictureBoxReset.BackColor = System.Drawing.Color.Black;
			this.PictureBoxReset.Location = new System.Drawing.Point(176, 64);
			this.PictureBoxReset.Name = "PictureBoxReset";
			this.PictureBoxReset.Size = new System.Drawing.Size(22, 22);
			this.PictureBoxReset.TabIndex = 14;
			this.PictureBoxReset.TabStop = false;
			this.PictureBoxReset.Click += new System.EventHandler(this.PictureBoxReset_Click);
			// 
			// PanneauSignature
			// 
			this.PanneauSignature.BackColor = System.Drawing.Color.Cornsilk;
			this.PanneauSignature.Controls.Add(this.PictureBoxSignature);
			this.PanneauSignature.Location = new System.Drawing.Point(3, 48);
			this.PanneauSignature.Name = "PanneauSignature";
			this.PanneauSignature.Size = new System.Drawing.Size(165, 56);
			this.PanneauSignature.TabIndex = 12;
			this.PanneauSignature.Paint += new System.Windows.Forms.PaintEventHandler(this.PanneauSignature_Paint);
			// 
			// PictureBoxSignature
			// 
			this.PictureBoxSignature.Location = new System.Drawing.Point(8, 8);
			this.PictureBoxSignature.Name = "PictureBoxSignature";
			this.PictureBoxSignature.Size = new System.Drawing.Size(152, 32);
			this.PictureBoxSignature.TabIndex = 0;
			this.PictureBoxSignature.TabStop = false;
			this.PictureBoxSignature.MouseUp += new System.Windows.Forms.MouseEventHandler(this.PictureBoxSignature_MouseUp);
			this.PictureBoxSignature.MouseMove += new System.Windows.Forms.MouseEventHandler(this.PictureBoxSignature_MouseMove);
			this.PictureBoxSignature.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PictureBoxSignature_MouseDown);
			// 
			// PanneauTexte
			// 
			this.PanneauTexte.Controls.Add(this.LabelASaisir);
			this.PanneauTexte.Controls.Add(this.PictureBoxSip);
			this.PanneauTexte.Controls.Add(this.TextboxTexte);
			this.PanneauTexte.Location = new System.Drawing.Point(1, 122);
			this.PanneauTexte.Name = "PanneauTexte";
			this.PanneauTexte.Size = new System.Drawing.Size(205, 32);
			this.PanneauTexte.TabIndex = 11;
			// 
			// LabelASaisir
			// 
			this.LabelASaisir.Location = new System.Drawing.Point(7, 10);
			this.LabelASaisir.Name = "LabelASaisir";
			this.LabelASaisir.Size = new System.Drawing.Size(56, 16);
			this.LabelASaisir.TabIndex = 8;
			this.LabelASaisir.Text = "Code";
			this.LabelASaisir.TextAlign = System.Drawing.ContentAlignment.TopRight;
			// 
			// PictureBoxSip
			// 
			this.PictureBoxSip.BackColor = System.Drawing.Color.Black;
			this.PictureBoxSip.Location = new System.Drawing.Point(173, 5);
			this.PictureBoxSip.Name = "PictureBoxSip";
			this.PictureBoxSip.Size = new System.Drawing.Size(24, 24);
			this.PictureBoxSip.TabIndex = 7;
			this.PictureBoxSip.TabStop = false;
			this.PictureBoxSip.Click += new System.EventHandler(this.PictureBoxSip_Click);
			// 
			// TextboxTexte
			// 
			this.TextboxTexte.BackColor = System.Drawing.SystemColors.Info;
			this.TextboxTexte.Location = new System.Drawing.Point(66, 6);
			this.TextboxTexte.Name = "TextboxTexte";
			this.TextboxTexte.Size = new System.Drawing.Size(102, 22);
			this.TextboxTexte.TabIndex = 5;
			this.TextboxTexte.Text = "TextBoxTexte";
			this.TextboxTexte.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextboxTexte_KeyDown);
			this.TextboxTexte.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TextBoxtexte_KeyPress);
			this.TextboxTexte.TextChanged += new System.EventHandler(this.TextboxTexte_TextChanged);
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
			// BtnAnnuler
			// 
			this.BtnAnnuler.BackColor = System.Drawing.SystemColors.Control;
			this.BtnAnnuler.Location = new System.Drawing.Point(5, 8);
			this.BtnAnnuler.Name = "BtnAnnuler";
			this.BtnAnnuler.Size = new System.Drawing.Size(96, 32);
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
			this.BtnOk.Size = new System.Drawing.Size(96, 32);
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
			// FormboitesSaisiesCabSig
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
			this.Name = "FormboitesSaisiesCabSig";
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = " ";
			this.Resize += new System.EventHandler(this.FormboitesSaisiesCabSig_Resize);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormboitesSaisiesCabSig_MouseDown);
			this.Load += new System.EventHandler(this.FormboitesSaisiesCabSig_Load);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormboitesSaisiesCabSig_MouseUp);
			this.Activated += new System.EventHandler(this.FormboitesSaisiesCabSig_Activated);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormboitesSaisiesCabSig_Paint);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormboitesSaisiesCabSig_MouseMove);
			this.PanneauSaisie.ResumeLayout(false);
			this.PanneauSignature.ResumeLayout(false);
			this.PanneauTexte.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		
		/// <summary>
		/// Applies the initial focus on the first activation after AFFICHEFORM, and only when
		/// TPPDA() is false; FormboitesSaisiesCabSig_Load covers the TPPDA() true case.
		/// </summary>
		private void  FormboitesSaisiesCabSig_Activated(System.Object sender, System.EventArgs e)
		{
				// xbug is just the constant true; every comparison with it is a test for true.
				const bool xbug = true;
				
				if (VG_Fpremactivation == xbug)
				{
					// The flag is cleared before anything else, so later activations leave focus
					// wherever the user put it.
					VG_Fpremactivation = false;
					
					try 
					{
						if (fgeneral.Units.fgeneral.TPPDA() == false)
						{
							// VG_FFocus was chosen by AFFICHEFORM; each target is checked for
							// Enabled first, and a disabled target receives no focus.
							switch(VG_FFocus)
							{
                                case 1: 
                                    if (TextboxTexte.Enabled == xbug)
                                    {
                                        // Text box target: VG_FEditSaisieFin (bit 0x4 of extra)
                                        // picks EDITFIN when 1, EDITSELECT otherwise.
                                        if (VG_FEditSaisieFin == 1)
                                        {
                                            fgeneral.Units.fgeneral.EDITFIN(TextboxTexte); 
                                        }
                                        else
                                        {
                                            fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
                                        }
                                    }
                                    break;
                                case 2: 
                                    if (BtnOk.Enabled == xbug)
                                    {
                                        BtnOk.Focus();
                                    }
                                    break;
                                case 3: 
                                    if (BtnAnnuler.Enabled == xbug)
                                    {
                                        BtnAnnuler.Focus();
                                    }
                                    break;
                                // Value 0, and any value outside 1..3, focuses TextBoxLeurre,
                                // which AFFICHEFORM places off-screen at Left -200 and enables
                                // only when it is the target.
                                default: 
                                    if (TextBoxLeurre.Enabled == xbug)
                                    {
                                        TextBoxLeurre.Focus();
                                    }
                                    break;
							}
						}
					}
					catch (Exception exc)
					{
						System.Object dp = exc;
						Borland.Delphi.Units.System.fx = dp;
						Borland.Delphi.Units.System.fx = null;
					}
				}
		}		
		
		/// <summary>
		/// Same focus selection as the Activated handler, but applied on Load when TPPDA() is true
		/// and not gated by VG_Fpremactivation.
		/// </summary>
		private void  FormboitesSaisiesCabSig_Load(System.Object sender, System.EventArgs e)
		{
			const bool xbug = true;
			try
			{				
				if (fgeneral.Units.fgeneral.TPPDA())

				{
					switch(VG_FFocus)
					{
                        case 1: 
                            if (TextboxTexte.Enabled == xbug)
                            {
                                if (VG_FEditSaisieFin == 1)
                                {
                                    fgeneral.Units.fgeneral.EDITFIN(TextboxTexte); 
                                }
                                else
                                {
                                    fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
                                }
                            }
                            break;
                        case 2: 
                            if (BtnOk.Enabled == xbug)
                            {
                                BtnOk.Focus();
                            }
                            break;
                        case 3: 
                            if (BtnAnnuler.Enabled == xbug)
                            {
                                BtnAnnuler.Focus();
                            }
                            break;
                        default: 
                            if (TextBoxLeurre.Enabled == xbug)
                            {
                                TextBoxLeurre.Focus();
                            }
                            break;
					}
				}
			}
			catch (Exception exc)
			{
				System.Object dp = exc;
				Borland.Delphi.Units.System.fx = dp;
				Borland.Delphi.Units.System.fx = null;
			}
		}
		
		/// <summary>
		/// Draws the form border by hand, since the form has no system border.
		/// </summary>
		private void  FormboitesSaisiesCabSig_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			const bool xbug = true;
			Graphics gx;
			
			gx = e.Graphics;


            if (VG_FAvecCadre == xbug)
            {
                
			    // Width - 1 and Height - 1 keep the right and bottom edges of the rectangle inside
			    // the client area; with the 20-pixel title set by AFFICHEFORM, the title frame is
			    // 21 pixels tall.
			    gx.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);
			
			    if (LabelTitre.Visible == xbug)
			    {
				    gx.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, LabelTitre.Height + 1);
			    }
			
            }
            else
            {
                // Without a frame (PanneauPosTop -3) only a line under the title separates it from
                // the input panel.
                gx.DrawLine(new Pen(Color.Black), 0,LabelTitre.Height, this.Width, LabelTitre.Height);
            }
			
		}
		
		private void  BtnAnnuler_Click(System.Object sender, System.EventArgs e)
		{
			
			// Cancel button, close box and Escape all go through DIALOGFERME('\x1B'), which clears
			// the outputs before setting Cancel.
			DIALOGFERME('\x001B');
			
		}
		
		private void  BtnOk_Click(System.Object sender, System.EventArgs e)
		{
			
			// A click on Ok goes through the same length and signature checks as Enter in the text
			// box.
			DIALOGFERME('\r');
			
		}
		/// <summary>
		/// Tab is left to the default focus handling. On Enter, a code pending in the barcode
		/// decoder takes priority: it passes through REGLECABTRAITEBEEP and optional upper-casing
		/// to VERIFCAB, and if the rules step leaves nothing the key is simply consumed. With
		/// nothing pending, Enter closes as OK only when VG_GEnterValide is true.
		/// </summary>
		private void  BtnOk_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			const bool xbug = true;
			string strrdtrlu;
			
			if (e.KeyChar != '\t')
			{
				if (e.KeyChar == '\r')
				{
					e.Handled = true;
					strrdtrlu = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
					if (Borland.Delphi.Units.System.ha(strrdtrlu, "") != 0)
					{
						strrdtrlu = FRegles.Units.FRegles.REGLECABTRAITEBEEP(strrdtrlu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						
						if (Borland.Delphi.Units.System.ha(strrdtrlu, "") != 0)
						{
							if (VG_FMajuscules == xbug)
							{
								strrdtrlu = fgeneral.Units.fgeneral.UPCASESTR(strrdtrlu);
							}
							VERIFCAB(strrdtrlu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						}
					}
					else if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GEnterValide == xbug ) 
					{						
						DIALOGFERME('\r');
					}
				}
				else if ((int) e.KeyChar == 27)
				{
					e.Handled = true;
					DIALOGFERME('\x001B');
				}
			}
		}
		private void  TextBoxtexte_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			const bool xbug = true;
			string strrdtrlu;
			char relccarlu;
			bool procardessus;

            // Tab passes through untouched so the default focus movement still works from the text
            // box.
            if (e.KeyChar != '\t')
            {
                // On Enter, a code pending in the decoder takes priority over the typed text: it
                // goes through REGLECABTRAITEBEEP and optional upper-casing, then VERIFCAB may
                // fill the box and close the dialog.
                if (e.KeyChar == '\r')
                {
                    e.Handled = true;
                    strrdtrlu = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
                    if (Borland.Delphi.Units.System.ha(strrdtrlu, "") != 0)
                    {
                        strrdtrlu = FRegles.Units.FRegles.REGLECABTRAITEBEEP(strrdtrlu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());

                        if (Borland.Delphi.Units.System.ha(strrdtrlu, "") != 0)
                        {
                            if (VG_FMajuscules == xbug)
                            {
                                strrdtrlu = fgeneral.Units.fgeneral.UPCASESTR(strrdtrlu);
                            }
                            VERIFCAB(strrdtrlu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
                        }
                    }
                    else
                    {

                        // With no pending scan, TICKCOMPARE on the last error tick decides: 0 lets
                        // Enter validate through DIALOGFERME('\r'), while a nonzero value clears
                        // the text and keeps the dialog open.
                        VG_FDerntickerr = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.TICKCOMPARE(VG_FDerntickerr);

                        if (VG_FDerntickerr == 0)
                        {
                            DIALOGFERME('\r');
                        }
                        else
                        {
                            TextboxTexte.Text = "";
                        }
                    }
                }
                else if ((int) e.KeyChar == 27)
                {
                    e.Handled = true;
                    DIALOGFERME('\x001B');
                }
                else if (e.KeyChar >= (char) 32)
                {
                    // As long as TICKCOMPARE returns nonzero, every printable key is dropped by
                    // the else branch below.
                    VG_FDerntickerr = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.TICKCOMPARE(VG_FDerntickerr);
                    if (VG_FDerntickerr == 0)
                    {
                        string tempVar = TextboxTexte.Text;
                        // Full-box check. With MaxLength 5 and text "ABCDE": with no selection the
                        // key is refused with a beep; with "BC" selected (start 1, length 2) the
                        // key passes and replaces the selection. A selection starting at MaxLength
                        // is also refused.
                        procardessus = (((tempVar != null)?tempVar.Length:0) == TextboxTexte.MaxLength);
                        if (procardessus == true)
                        {
                            if (TextboxTexte.SelectionLength > 0)
                            {
                                if (TextboxTexte.SelectionStart == TextboxTexte.MaxLength)
                                {
                                    procardessus = false;
                                }
                                else
                                {
                                    procardessus = true;
                                }
                            }
                            else
                            {
                                procardessus = false;
                            }
                            if (procardessus == false)
                            {
                                e.Handled = true;
                                fgeneral.Units.fgeneral.BEEPSYSTEME(2);
                                // Recording the tick sends following keys through TICKCOMPARE's
                                // nonzero path.
                                VG_FDerntickerr = Environment.TickCount;
                            }
                        }
                        if (e.Handled == false)
                        {
                            // Only the value passed to TESTUNCAR is upper-cased; e.KeyChar is
                            // unchanged, and the box text is upper-cased afterwards by
                            // TextboxTexte_TextChanged.
                            relccarlu = e.KeyChar;
                            if (VG_FMajuscules == xbug)
                            {
                                relccarlu = fgeneral.Units.fgeneral.UPCASECHAR(relccarlu);
                            }
                            if (Borland.Delphi.Units.System.ha(VG_FCarAutorise, "") != 0)
                            {
                                // The two TESTUNCAR calls differ only in the boolean argument;
                                // VERIFCAB likewise passes true for the first character of a scan
                                // and false for the others.
                                if (Borland.Delphi.Units.System.ha(TextboxTexte.Text, "") == 0)
                                {
                                    e.Handled = fgeneral.Units.fgeneral.TESTUNCAR(relccarlu, true, TextboxTexte.Text, VG_FCarAutorise, TextboxTexte.SelectionLength);
                                }
                                else
                                {
                                    e.Handled = fgeneral.Units.fgeneral.TESTUNCAR(relccarlu, false, TextboxTexte.Text, VG_FCarAutorise, TextboxTexte.SelectionLength);
                                }
                                // A true result from TESTUNCAR rejects the character: the key
                                // stays handled, the error tick is stored and a beep sounds.
                                if (e.Handled == xbug)
                                {
                                    VG_FDerntickerr = Environment.TickCount;
                                    fgeneral.Units.fgeneral.BEEPSYSTEME(2);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Dropped while TICKCOMPARE is nonzero.
                        e.Handled = true;
                    }
                }
            }
		}
		
		private void  PictureBoxSip_Click(System.Object sender, System.EventArgs e)
		{
			
			// Also reached from key action 1 in TextboxTexte_KeyDown, which calls this handler
			// directly.
			fgeneral.Units.fgeneral.SIPPOSTOGGLE(PanneauTexte);
			
		}
		
		/// <summary>
		/// As in BtnOk_KeyPress, a pending scan is still processed through VERIFCAB even with focus
		/// on Cancel. With nothing pending, Enter closes as cancel only when VG_GEnterValide is
		/// true.
		/// </summary>
		private void  BtnAnnuler_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			const bool xbug = true;
			string strrdtrlu;
			
			if (e.KeyChar != '\t')
			{
				if (e.KeyChar == '\r')
				{
					e.Handled = true;
					
					strrdtrlu = FDecodeurGen.Units.FDecodeurGen.DCDCODELU();
					if (Borland.Delphi.Units.System.ha(strrdtrlu, "") != 0)
					{
						strrdtrlu = FRegles.Units.FRegles.REGLECABTRAITEBEEP(strrdtrlu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						
						if (Borland.Delphi.Units.System.ha(strrdtrlu, "") != 0)
						{
							if (VG_FMajuscules == xbug)
							{
								strrdtrlu = fgeneral.Units.fgeneral.UPCASESTR(strrdtrlu);
							}
							VERIFCAB(strrdtrlu, FDecodeurGen.Units.FDecodeurGen.DCDTYPECODELU());
						}
					}
					else if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GEnterValide == xbug ) 
					{						
						DIALOGFERME('\x001B');
					}
				}
				else if ((int) e.KeyChar == 27)
				{
					e.Handled = true;
					DIALOGFERME('\x001B');
				}
			}
		}
		
		/// <summary>
		/// Acts only while the text panel is shown and upper-casing is on, so text set by paste or
		/// by code is converted as well as typed text.
		/// </summary>
		private void  TextboxTexte_TextChanged(System.Object sender, System.EventArgs e)
		{
			const bool xbug = true;
			
			if (PanneauTexte.Visible == xbug)
			{
				if (VG_FMajuscules == xbug)
				{
					TextboxTexte.Text = fgeneral.Units.fgeneral.UPCASESTR(TextboxTexte.Text);
					fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
				}
				
			}
			
		}
		
		/// <summary>
		/// TOUCHEACTION maps the key value to an action code, and any recognised code marks the key
		/// handled so the TextBox does not act on it too. Code 1 calls PictureBoxSip_Click when
		/// that picture box is enabled and visible; 2 and 4 send Escape and Tab through
		/// ENVOITOUCHE; 3 sends backspace only when the text box is usable; 5 clears the text; 21
		/// calls TOUCHEENVOISPECIALMSG. Any other code lets the key through.
		/// </summary>
		private void  TextboxTexte_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			const bool xbug = true;
			bool hagon;
			
			hagon = false;
			switch(fgeneral.Units.fgeneral.TOUCHEACTION((ushort) e.KeyValue))
			{
                case 1: 
                    hagon = true;
                    if (PanneauTexte.Visible == xbug)
                    {
                        if (PictureBoxSip.Enabled == xbug)
                        {
                            if (PictureBoxSip.Visible == xbug)
                            {
                                PictureBoxSip_Click(this, System.EventArgs.Empty);
                            }
                        }
                    }
                    break;
                case 2: 
                    hagon = true;
                    fgeneral.Units.fgeneral.ENVOITOUCHE('\x001B');
                    break;
                case 3: 
                    hagon = true;
                    if (PanneauTexte.Visible == xbug)
                    {
                        if (TextboxTexte.Enabled == xbug)
                        {
                            fgeneral.Units.fgeneral.ENVOITOUCHE('\b');
                        }
                    }
                    break;
                case 4: 
                    hagon = true;
                    fgeneral.Units.fgeneral.ENVOITOUCHE('\t');
                    break;
                case 5: 
                    hagon = true;
                    if (PanneauTexte.Visible == xbug)
                    {
                        if (TextboxTexte.Enabled == xbug)
                        {
                            TextboxTexte.Text = "";
                        }
                    }
                    break;
                case 21: 
                    hagon = true;
                    fgeneral.Units.fgeneral.TOUCHEENVOISPECIALMSG();
                    break;
                default: 
                    break;
			}
			if (hagon==true)
			{
				e.Handled = true;
			}
		}
		
		private void  BtnAnnuler_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			// TOUCHETESTE decides whether the focused button swallows the key.
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort) e.KeyValue);
			
		}
		private void  BtnOk_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			
			e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort) e.KeyValue);
			
		}
		
		/// <summary>
		/// Releasing the mouse ends the title drag.
		/// </summary>
		private void  LabelTitre_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			VG_FXorig = -1;
			VG_FYorig = -1;
		}
		
		/// <summary>
		/// LabelTitre mouse coordinates are relative to the label, so e.X - VG_FXorig is the
		/// pointer's movement since the press. Pressed at (30,5) and now at (42,7), the form moves
		/// 12 right and 2 down. Dragging here works only when TPPDA() is false.
		/// </summary>
		private void  LabelTitre_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (fgeneral.Units.fgeneral.TPPDA() == false)
			{
				if ((VG_FXorig != - 1) && (VG_FYorig != - 1))
				{
                    this.Left = this.Left + e.X - VG_FXorig;
                    this.Top = this.Top + e.Y - VG_FYorig;
				}
			}
		}
		
		private void  LabelTitre_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Stores the press point as the drag origin, in label coordinates.
			VG_FXorig = (int) e.X;
			VG_FYorig = (int) e.Y;
		}
		
		private void  FormboitesSaisiesCabSig_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			VG_FXorig = - 1;
			VG_FYorig = - 1;
		}
		
		/// <summary>
		/// Moves the form only once the pointer has moved more than 4 pixels on either axis.
		/// Pressed at (50,10): at (53,12) the offsets 3 and 2 leave the form still; at (56,10) the
		/// offset 6 moves Left by 6. prelong and relong are the absolute offsets.
		/// </summary>
		private void  FormboitesSaisiesCabSig_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			
			if ((VG_FXorig != - 1) && (VG_FYorig != - 1))
			{
				int prelong, relong;
				int defor, odefor;
				int deltaX, deltaY;
				
				odefor = this.Left;
				defor = this.Top;
				deltaX = odefor + e.X - VG_FXorig;
				deltaY = defor + e.Y - VG_FYorig;
				prelong = deltaX - odefor;
				relong = deltaY - defor;
				if (prelong < 0)
				{
					prelong *= - 1;
				}
				if (relong < 0)
				{
					relong *= - 1;
				}
				if ((prelong > 4) || (relong > 4))
				{
					this.Top = deltaY;
					this.Left = deltaX;
				}
			}
			
		}
		
		/// <summary>
		/// Starts a drag only when TPPDA() is true, the title is visible and the press falls inside
		/// LabelTitre's bounds, edges included; any other press clears the origin.
		/// </summary>
		private void  FormboitesSaisiesCabSig_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			const bool xbug = true;
			
			if (fgeneral.Units.fgeneral.TPPDA() == xbug)
			{
				if (LabelTitre.Visible == xbug)
				{
					int py, ppyd, pyf, px, ppxd, pxf;
					
					px = (int) e.X;
					py = (int) e.Y;
					ppyd = LabelTitre.Top;
					pyf = LabelTitre.Top + LabelTitre.Height;
					if ((py >= ppyd) && (py <= pyf))
					{
						ppxd = LabelTitre.Left;
						pxf = LabelTitre.Left + LabelTitre.Width;
						if ((px >= ppxd) && (px <= pxf))
						{
							VG_FXorig = px;
							VG_FYorig = py;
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
		
		private void  PictureBoxFerme_Click(System.Object sender, System.EventArgs e)
		{
			
			// The close box shown for a "?" cancel text closes as cancel.
			DIALOGFERME('\x001B');
			
		}		
		
		private void  FormboitesSaisiesCabSig_Resize(System.Object sender, System.EventArgs e)
		{
		}
		
		/// <summary>
		/// One-shot: the timer disables itself first, so each AFFICHEFORM that starts it gives
		/// exactly one trigger. The first tick after VG_GPresentation is set clears that flag and
		/// passes 5009 instead of 5000.
		/// </summary>
		private void  TimerDelaiLct_Tick(System.Object sender, System.EventArgs e)
		{
			const bool xbug = true;
			
			TimerDelaiLct.Enabled = false;
			if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GPresentation == xbug)
			{
				FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GPresentation = false;
				FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0,5009);
			}
			else
			{
				FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0,5000);
			}
		}
		
		/// <summary>
		/// Every key is swallowed while the text field is in use; when the text panel is hidden or
		/// the text box disabled, TOUCHETESTE decides instead.
		/// </summary>
		private void  TextBoxLeurre_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e)
		{
			e.Handled = true;
			if (PanneauTexte.Visible == false || TextboxTexte.Enabled == false)
			{
				e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort) e.KeyValue);
			}
			
		}
		
		/// <summary>
		/// Every non-Tab character is swallowed so nothing is typed into the off-screen box. Enter
		/// and Escape close the dialog only when no text entry is active, because otherwise the
		/// text box handles them.
		/// </summary>
		private void  TextBoxLeurre_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			if (e.KeyChar != '\t')
			{
				e.Handled = true;
				if (PanneauTexte.Visible == false || TextboxTexte.Enabled == false)
				{
					if (e.KeyChar == '\r')
					{
						DIALOGFERME('\r');
					}
					else if ((int) e.KeyChar == 27)
					{
						DIALOGFERME('\x001B');
					}
				}
			}
		}
		/// <summary>
		/// Draws a black border around the signature panel.
		/// </summary>
		private void  PanneauSignature_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Graphics gx;
			
			gx = e.Graphics;
			gx.DrawRectangle(new Pen(Color.Black), 0, 0, PanneauSignature.Width - 1, PanneauSignature.Height - 1);
		}
		
		/// <summary>
		/// Pen down arms drawing only after AFFICHEFORM has finished (VG_Finitform false) and while
		/// the point list is not being emptied or read.
		/// </summary>
		private void  PictureBoxSignature_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			const bool xbug = true;
			
			if (VG_FSigTabOccupe != xbug)
			{
				if (VG_Finitform != xbug)
				{
					VG_FSigActif = true;
				}
			}
		}
		
		/// <summary>
		/// Pen up ends the stroke; resetting the origin to -1 makes the next pen down start a new
		/// stroke point.
		/// </summary>
		private void  PictureBoxSignature_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			const bool xbug = true;
			
			if (VG_FSigTabOccupe != xbug)
			{
				if (VG_Finitform != xbug)
				{
					VG_FSigActif = false;
					VG_FSigOx =  - 1;
					VG_FSigOy =  - 1;
				}
			}
		}
		
		/// <summary>
		/// Draws and records the signature while the pen is down. A move to the same point is
		/// ignored. Inside the box, the first point of a stroke is drawn as a dot and later points
		/// draw a line from the previous one. Leaving the box draws a line clamped to the edge and
		/// ends the stroke, so coming back in starts a new one. A point is appended to VG_FSigTab
		/// only when the drawing call reports success.
		/// </summary>
		private void  PictureBoxSignature_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			const bool xbug = true;
			int px, py, pox, poy;
			bool balentbe, balentverpe, balentverme, balentnouveau;
			bool pb;
            int pco;
			Color Pen1;
			
			// Color.Empty in VG_GSigColor means the default blue pen, matching AFFICHEFORM.
			if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GSigColor == Color.Empty)
			{
				Pen1 = Color.Blue;
			}
			else
			{
				Pen1 = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GSigColor;
			}
			
			if (VG_FSigTabOccupe != xbug)
			{
				if (VG_Finitform != xbug)
				{
					if (VG_FSigActif == xbug)
					{
						pox = VG_FSigOx;
						poy = VG_FSigOy;
						px = e.X;
						py = e.Y;
						if ((px != pox) || (py != poy))
						{
							pb = false;
							balentbe = false;
							balentnouveau = false;
							if ((px >= 0) && (py >= 0))
							{
								if ((px < PictureBoxSignature.Width) && (py < PictureBoxSignature.Height))
								{
									if ((pox >= 0) && (poy >= 0))
									{
										// Jitter filter. With VG_GDeltaSigPoints 3, a move from
										// (10,10) to (12,11) differs by 2 and 1, so the handler
										// returns without drawing and keeps the old origin; small
										// moves therefore add up until one axis exceeds 3, e.g.
										// (14,10). A value of 0 or less turns the filter off.
										if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDeltaSigPoints > 0)
										{
											balentverpe = false;
											balentverme = false;
											if (pox > px)
											{
												if (pox - px > FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDeltaSigPoints)
												{
													balentverpe = true;
												}
											}
											else
											{
												if (px - pox > FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDeltaSigPoints)
												{
													balentverpe = true;
												}
											}
											if (poy > py)
											{
												if (poy - py > FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDeltaSigPoints)
												{
													balentverme = true;
												}
											}
											else
											{
												if (py - poy > FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDeltaSigPoints)
												{
													balentverme = true;
												}
											}
											if (balentverpe == false && balentverme == false)
											{
												return;
											}
										}
										balentnouveau = false;
										// Within the box with a previous point: a line segment
										// from the last recorded point.
										pb = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.DESSINERUNELIGNE(PictureBoxSignature, pox, poy, px, py, PanneauSignature.BackColor, Pen1);
										if (pb == true)
										{
											balentbe = true;
										}
									}
									else
									{
										// No previous point (origin -1): the first point of a
										// stroke is drawn alone and flagged as new.
										balentnouveau = true;
										pb = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.DESSINERUNPOINT(PictureBoxSignature, px, py, PanneauSignature.BackColor, Pen1);
										if (pb == true)
										{
											balentbe = true;
										}
									}
									// The point just drawn becomes the origin for the next
									// segment.
									VG_FSigOx = px;
									VG_FSigOy = py;
								}
								else
								{
									if (pox > - 1)
									{
										if (poy > - 1)
										{
											// Leaving through the right or bottom edge: with a box
											// 198 pixels wide and the pointer at x 205, the line
											// ends at x 197. The origin is then reset, so nothing
											// joins this edge point to the next one inside.
											if (px >= PictureBoxSignature.Width)
											{
												px = PictureBoxSignature.Width - 1;
											}
											if (py >= PictureBoxSignature.Height)
											{
												py = PictureBoxSignature.Height - 1;
											}
											balentnouveau = false;
											pb = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.DESSINERUNELIGNE(PictureBoxSignature, pox, poy, px, py, PanneauSignature.BackColor, Pen1);
											if (pb == true)
											{
												balentbe = true;
											}
										}
									}
									VG_FSigOx =  - 1;
									VG_FSigOy =  - 1;
								}
							}
							else
							{
								if (pox > - 1)
								{
									if (poy > - 1)
									{
										// Leaving through the left or top edge clamps negative
										// coordinates to 0 before drawing the last segment.
										if (px < 0)
										{
											px = 0;
										}
										if (py < 0)
										{
											py = 0;
										}
										balentnouveau = false;
										pb = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.DESSINERUNELIGNE(PictureBoxSignature, pox, poy, px, py, PanneauSignature.BackColor, Pen1);
										if (pb == true)
										{
											balentbe = true;
										}
									}
								}
								VG_FSigOx =  - 1;
								VG_FSigOy =  - 1;
							}
							if (balentbe == true)
							{
								// Appends one point by allocating an array of pco + 1 entries,
								// copying the old points and writing the new one last; with 3
								// points stored, the new one lands at index 3. The stored
								// coordinates are the possibly clamped px and py.
								Point[] tempVar_VG_FSigTab = VG_FSigTab;
								pco = tempVar_VG_FSigTab != null?tempVar_VG_FSigTab.Length:0;
								FormboitesSaisiesCabSig tempVar = this;
								Point[] tempVar_VG_FSigTab2 = VG_FSigTab;
								int tempVar_co = (pco + 1);
								Point[] tempVar_VG_FSigTab3 = new Point[((tempVar_co < 0)?0:tempVar_co)];
								Point[] tempVG_FSigTab = tempVar_VG_FSigTab3;
								if (tempVar_co > 0 && tempVar_VG_FSigTab2 != null)
								{
									int tempVar_ap;
									if ((tempVar_ap = tempVar_VG_FSigTab2.Length) > tempVar_co)
									{
										tempVar_ap = tempVar_co;
									}
									if (tempVar_ap > 0)
										Array.Copy(tempVar_VG_FSigTab2, tempVG_FSigTab, tempVar_ap);
								}
								tempVar.VG_FSigTab = tempVar_VG_FSigTab3;
								VG_FSigTab[pco].X = px;
								// Index 0 is always flagged as a stroke start, so a list never
								// begins with a line from an undefined origin.
								if (pco == 0)
								{
									balentnouveau = true;
								}
								if (balentnouveau == true)
								{
									// Adding 128 to Y flags the stroke start. Because
									// LIRESIGNATURE accepts a box height of at most 125, y is at
									// most 124 and the flagged value at most 252. DESSINSIGNATURE
									// tests bit 0x80 to undo it.
									VG_FSigTab[pco].Y = py + 128;
								}
								else
								{
									VG_FSigTab[pco].Y = py;
								}
								// Mode 0 refreshes the status under the box without the "Signature
								// Insuffisante" warning, which is kept for validation.
								AFFICHEINFOSIGNATURE(0);
							}
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Clears the drawing only while the point list is free and the panel is enabled;
		/// AFFICHEFORM disables the panel when bit 0x200 of extra is set.
		/// </summary>
		private void  PictureBoxReset_Click(System.Object sender, System.EventArgs e)
		{
			const bool xbug = true;
			
			if (VG_FSigTabOccupe != xbug)
			{
				if (PanneauSignature.Enabled == xbug)
				{
					RESETSIGNATURE();
					AFFICHEINFOSIGNATURE(0);
				}
			}
			
		}

        internal void DIALOGFERME(char car)
        {
            // Handles every close: car '\r' validates from a key or Ok, '\x1B' cancels, 'c'
            // validates after VERIFCAB accepted a scan, and any other value does nothing. A failed
            // check returns early and leaves the dialog open with VG_FTexteSaisi and VG_FSigSaisie
            // as they were; acceptance writes both before setting DialogResult.OK.
            const bool xbug = true;
            bool pbAfermer;
            int moi;
            string plisig;

            switch (car)
            {
                case '\r': 
                    fgeneral.Units.fgeneral.SIP(false);
                    if (PanneauTexte.Visible == xbug)
                    {
                        if (TextboxTexte.Enabled == xbug)
                        {
                            string tempVar = TextboxTexte.Text;
                            moi = (tempVar != null)?tempVar.Length:0;
                            // Length is checked only when the text field is visible and enabled;
                            // with min 3, max 10 and text "AB" the text is selected, a beep sounds
                            // and the dialog stays open. A read-only field (bit 0x40) skips the
                            // check.
                            if (moi < VG_Fminsaisie || moi > VG_Fmaxsaisie)
                            {
                                fgeneral.Units.fgeneral.EDITSELECT(TextboxTexte);
                                fgeneral.Units.fgeneral.BEEPSYSTEME(2);
                                return;
                            }
                        }
                    }
                    if (VG_FSigModifAutor == xbug)
                    {
                        // On failure LIRESIGNATURE has already cleared the drawing and shown its
                        // error; its "\0" result stops validation here with BEEPERR3.
                        plisig = LIRESIGNATURE();
                        if (Borland.Delphi.Units.System.ha(plisig, "\x0000") == 0)
                        {
                            fgeneral.Units.fgeneral.BEEPERR3();
                            return;
                        }
                        pbAfermer = false;
                        // With VG_FToutValider, a signature with no points is accepted unless one
                        // is required, and a non-empty one must pass AFFICHEINFOSIGNATURE(1),
                        // which also writes the reason under the box.
                        if (VG_FToutValider == xbug)
                        {
                            if (Borland.Delphi.Units.System.ha(plisig, "") == 0)
                            {
                                if (VG_FSigOblig == false)
                                {
                                    pbAfermer = true;
                                }
                                else
                                {
                                    LabelSignature.Text = "Signature Obligatoire";
                                    fgeneral.Units.fgeneral.BEEPERR();
                                }
                            }
                            else
                            {
                                pbAfermer = AFFICHEINFOSIGNATURE(1);
                                if (pbAfermer == false)
                                {
                                    fgeneral.Units.fgeneral.BEEPERR();
                                }
                            }
                        }
                        else
                        {
                            if (Borland.Delphi.Units.System.ha(plisig, "") != 0)
                            {
                                pbAfermer = AFFICHEINFOSIGNATURE(1);
                                if (pbAfermer == false)
                                {
                                    fgeneral.Units.fgeneral.BEEPERR();
                                }
                            }
                            else
                            {
                                if (VG_FSigOblig == false)
                                {
                                    pbAfermer = true;
                                }
                                else
                                {
                                    LabelSignature.Text = "Signature Obligatoire";
                                    fgeneral.Units.fgeneral.BEEPERR();
                                }
                            }
                        }
                    }
                    else
                    {
                        // Signatures disabled (bit 0x200): nothing is read and "" is returned,
                        // whatever previous signature was shown.
                        plisig = "";
                        pbAfermer = true;
                    }
                    if (pbAfermer == false)
                    {
                        return;
                    }
                    // The outputs are written before DialogResult so they are already in place
                    // when the dialog returns.
                    VG_FTexteSaisi = TextboxTexte.Text;
                    VG_FSigSaisie = plisig;
                    DialogResult = DialogResult.OK;
                    break;
                case '\x001B': 
                    fgeneral.Units.fgeneral.SIP(false);
                    VG_FTexteSaisi = "";
                    // Cancel returns "\0" as the signature, distinct from the "" returned when
                    // signatures are disabled.
                    VG_FSigSaisie = "\0";
                    DialogResult = DialogResult.Cancel;
                    break;
                // In this class only VERIFCAB sends 'c', and it has already checked the scan's
                // length and characters, so no length check is made here. With VG_FToutValider and
                // a required but absent signature, the message is shown and the caret goes back
                // into the text box without a beep.
                case 'c': 
                    fgeneral.Units.fgeneral.SIP(false);
                    if (VG_FSigModifAutor == xbug)
                    {
                        plisig = LIRESIGNATURE();
                        if (Borland.Delphi.Units.System.ha(plisig, "\x0000") == 0)
                        {
                            fgeneral.Units.fgeneral.BEEPERR3();
                            return;
                        }
                        pbAfermer = false;
                        if (VG_FToutValider == xbug)
                        {
                            if (Borland.Delphi.Units.System.ha(plisig, "") == 0)
                            {
                                if (VG_FSigOblig == false)
                                {
                                    pbAfermer = true;
                                }
                                else
                                {
                                    LabelSignature.Text = "Signature Obligatoire";
                                    if (PanneauTexte.Visible == xbug)
                                    {
                                        if (TextboxTexte.Enabled == xbug)
                                        {
                                            fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                pbAfermer = AFFICHEINFOSIGNATURE(1);
                                if (pbAfermer == false)
                                {
                                    fgeneral.Units.fgeneral.BEEPERR();
                                }
                            }
                        }
                        else
                        {
                            if (Borland.Delphi.Units.System.ha(plisig, "") != 0)
                            {
                                pbAfermer = AFFICHEINFOSIGNATURE(1);
                                if (pbAfermer == false)
                                {
                                    fgeneral.Units.fgeneral.BEEPERR();
                                }
                            }
                            else
                            {
                                if (VG_FSigOblig == xbug)
                                {
                                    LabelSignature.Text = "Signature Obligatoire";
                                }
                                if (PanneauTexte.Visible == xbug)
                                {
                                    if (TextboxTexte.Enabled == xbug)
                                    {
                                        fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        plisig = "";
                        pbAfermer = true;
                    }
                    if (pbAfermer == false)
                    {
                        return;
                    }
                    VG_FTexteSaisi = TextboxTexte.Text;
                    VG_FSigSaisie = plisig;
                    DialogResult = DialogResult.OK;
                    break;
                default: 
                    break;
            }
        }
		
		/*********************/
		// AFFICHE_FORM
		// positionne le form au milieu ou en absolu
		
		// ModeAff=0 affichage total
		//         1 seulement les boutons, texte caché
		
        internal void AFFICHEFORM(System.Windows.Forms.Form XformAppelante, int PanneauPosTop, byte ModeAff, string infotitre, string infolabel, string TexteASaisir, string textebtnAnnuler, string textebtnOk, string saisie, string listecarautorise, int lgmin, int lgmax, uint extra, byte bip, string signatureprec)
        {
            // Prepares the dialog for one use and must be called before it is shown: it lays out
            // every control from the button texts, ModeAff and the extra bits, clamps the length
            // limits, positions the form, loads the previous signature and arms the scanner.
            // Signature input stays blocked until its last lines.
            const bool xbug = true;
            int Y_now, X_now, X_Titre;
            bool ValidX;
            int deltataille;
            Font fontpc;
            int siz;
            string pltxt;
            Color prmfond;

            // Layout phase: signature drawing is blocked, the panels are hidden until their sizes
            // are final and any pending trigger timer is stopped.
            VG_Finitform = true;
            VG_Fpremactivation = false;
            TimerDelaiLct.Enabled = false;
            PanneauSaisie.Visible = false;
            LabelTitre.Visible = false;
            PictureBoxFerme.Visible = false;
            deltataille = 1;
            VG_FDerntickerr = 0;
            // Each colour comes from a static setting, and Color.Empty means the built-in default:
            // light blue background, control-coloured buttons, cornsilk input areas, blue title
            // with white text, blue pen.
            if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GFondBackColor == Color.Empty)
            {
                prmfond = Color.LightBlue;
            }
            else
            {
                prmfond = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GFondBackColor;
            }
            PanneauSaisie.BackColor = prmfond;
            LabelSignature.BackColor = prmfond;
            PanneauTexte.BackColor = prmfond;
            LabelASaisir.BackColor = prmfond;
            Labelinfo.BackColor = prmfond;

            Color tempVar = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GBoutonsBackColor;
            if (tempVar == Color.Empty)
            {
                tempVar = SystemColors.Control;
            }
            Color Xbtnfondcolor = tempVar;
            BtnAnnuler.BackColor = Xbtnfondcolor;
            BtnOk.BackColor = Xbtnfondcolor;

            Color tempVar2 = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GInputBackColor;
            if (tempVar2 == Color.Empty)
            {
                tempVar2 = Color.Cornsilk;
            }
            Color Xsaisiefondcolor = tempVar2;

            TextboxTexte.BackColor = Xsaisiefondcolor;
            PanneauSignature.BackColor = Xsaisiefondcolor;
            PictureBoxSignature.BackColor = Xsaisiefondcolor;

            if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GTitreBackColor == Color.Empty)
            {
                LabelTitre.BackColor = Color.Blue;
            }
            else
            {
                LabelTitre.BackColor = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GTitreBackColor;
            }
            if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GTitreColor == Color.Empty)
            {
                LabelTitre.ForeColor = Color.White;
            }
            else
            {
                LabelTitre.ForeColor = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GTitreColor;
            }

            Color tempVar3 = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GSigColor;
            if (tempVar3 == Color.Empty)
            {
                tempVar3 = Color.Blue;
            }
            Color xpencolor = tempVar3;

            try
            {
                // The old signature image is dropped before the point list is emptied; a failure
                // here is caught and not rethrown.
                PictureBoxSignature.Image = null;
            }
            catch (Exception exc)
            {
                System.Object dp = exc;
                Borland.Delphi.Units.System.fx = dp;
                Borland.Delphi.Units.System.fx = null;
            }
            VG_FSigTabOccupe = true;
            VG_FSigActif = false;
            VG_FSigOx =  - 1;
            VG_FSigOy =  - 1;
            // Same emptying of VG_FSigTab as in the constructor.
            Point[] tempVar_VG_FSigTab = VG_FSigTab;
            Point[] tempVar_VG_FSigTab2 = new Point[0];
            Point[] tempVG_FSigTab = tempVar_VG_FSigTab2;
            if (tempVar_VG_FSigTab != null)
            {
                int tempVar_co;
                if ((tempVar_co = tempVar_VG_FSigTab.Length) > 0)
                {
                    tempVar_co = 0;
                }
                if (tempVar_co > 0)
                    Array.Copy(tempVar_VG_FSigTab, tempVG_FSigTab, tempVar_co);
            }
            VG_FSigTab = tempVar_VG_FSigTab2;
            VG_FSigSaisie = "\0";
            VG_FTexteSaisi = "";
            X_Titre = deltataille;
            VG_FDerntickerr = 0;
            // ModeAff values above 1 fall back to 0, the full display with a text row.
            if (ModeAff > 1)
            {
                ModeAff = (byte) 0;
            }
            VG_FModeAff = ModeAff;
            VG_FAvecCadre = true;
            VG_FtypeCabLu = '\0';
            // Bits of extra used here: 0x200 disables the signature, 0x80 requires one, 0x100
            // clears VG_FToutValider, 0x4 selects EDITFIN, 0x2 upper-cases and 0x8 masks the text
            // with '*'. Later: 0x40 makes the text read-only, 0x20 makes the prompt bold, 0x10
            // left-aligns the info text.
            if ((extra & 0x200) == 0x200)
            {
                VG_FSigModifAutor = false;
                VG_FSigOblig = false;
            }
            else
            {
                VG_FSigModifAutor = true;
                if ((extra & 0x80) == 0x80)
                {
                    VG_FSigOblig = true;
                }
                else
                {
                    VG_FSigOblig = false;
                }
            }
            if ((extra & 0x100) == 0x100)
            {
                VG_FToutValider = false;
            }
            else
            {
                VG_FToutValider = true;
            }


            if ((extra & 0x4) == 0x4)
            {
                VG_FEditSaisieFin = 1;
            }
            else
            {
                VG_FEditSaisieFin = 0;
            }
            if ((extra & 0x2) == 0x2)
            {
                VG_FMajuscules = true;
            }
            else
            {
                VG_FMajuscules = false;
            }
            if ((extra & 8) == 8)
            {
                TextboxTexte.PasswordChar = '*';
            }
            else
            {
                TextboxTexte.PasswordChar = (char) 0;
            }
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            BtnOk.Width = 96;
            BtnAnnuler.Width = 96;
            BtnOk.Top = 4;
            BtnAnnuler.Top = 4;
            // Width: a 240-pixel caller gives X_now 236; with no caller, or when the caller width
            // minus 4 is not positive, X_now is 236.
            if (XformAppelante != null)
            {
                X_now = XformAppelante.Width - 4;
                if (X_now <= 0)
                {
                    X_now = 236;
                }
            }
            else
            {
                X_now = 236;
            }
            ValidX = false;
            // PanneauPosTop -2 and -3 cover the caller (ValidX true): -2 takes its full width with
            // a frame; -3 drops the frame and the title margin and takes its width minus 2.
            // Without a caller, or for other negatives, the value becomes 0; 0 becomes 30;
            // positive values go to CENTRERFORM unchanged.
            if (PanneauPosTop == - 2 || PanneauPosTop == - 3)
            {
                if (XformAppelante != null)
                {
                    if (PanneauPosTop == - 3)
                    {
                        VG_FAvecCadre = false;
                        X_Titre = 0;
                        X_now = XformAppelante.Width - 2;
                        PanneauPosTop = 1;
                    }
                    else
                    {
                        X_now = XformAppelante.Width;
                        PanneauPosTop = 0;
                    }
                    ValidX = true;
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
                PanneauPosTop = 30;
            }
            if (ValidX == false)
            {
                System.Windows.Forms.Form tempVar4 = XformAppelante;
                if ((tempVar4 != null?tempVar4.Width:0) == X_now)
                {
                    X_now = X_now - 4;
                }
            }

            LabelTitre.Text = " " + infotitre;
            LabelTitre.Top = X_Titre;
            LabelTitre.Left = X_Titre;
            // With X_Titre 1 and X_now 236, the title and the input panel are 234 wide, and the
            // panel starts at 22, just below the 20-pixel title.
            LabelTitre.Width = X_now - 2 * X_Titre;

            LabelTitre.Height = 20;
            if (PanneauSaisie.Width != X_now - 2 * X_Titre)
            {
                PanneauSaisie.Width = X_now - 2 * X_Titre;
            }
            PanneauSaisie.Top = 21 + X_Titre;
            PanneauSaisie.Left = 1;

            BtnAnnuler.Left = 4;
            // Ok is right-aligned: 234 - 96 - 4 places it at 134.
            BtnOk.Left = PanneauSaisie.Width - 96 - 4;

            if (Borland.Delphi.Units.System.ha(textebtnAnnuler, "") != 0)
            {
                BtnAnnuler.Text = textebtnAnnuler;
            }
            else
            {
                BtnAnnuler.Text = "Annuler";
            }

            if (Borland.Delphi.Units.System.ha(textebtnOk, "") != 0)
            {
                BtnOk.Text = textebtnOk;
            }
            else
            {
                BtnOk.Text = "Ok";
            }
            BtnOk.Enabled = false;
            BtnAnnuler.Enabled = false;
            // When the ha tests of the cancel text against "!" or "?" give 0, Cancel is hidden;
            // the ha test of the Ok text against "!" hides Ok the same way. Y_now becomes the top
            // of the signature area: under the visible buttons, or 4 when both are hidden.
            if (Borland.Delphi.Units.System.ha(textebtnAnnuler, "!") == 0 || Borland.Delphi.Units.System.ha(textebtnAnnuler, "?") == 0)
            {
                if (Borland.Delphi.Units.System.ha(textebtnOk, "!") == 0)
                {
                    BtnAnnuler.Visible = false;
                    BtnOk.Visible = false;
                    Y_now = 4;
                }
                else
                {
                    BtnAnnuler.Visible = false;
                    BtnOk.Visible = true;
                    BtnOk.Enabled = true;
                    Y_now = BtnOk.Top + BtnOk.Height + 4;
                }
            }
            else
            {
                if (Borland.Delphi.Units.System.ha(textebtnOk, "!") == 0)
                {
                    BtnAnnuler.Visible = true;
                    BtnOk.Visible = false;
                    BtnAnnuler.Enabled = true;
                    Y_now = BtnAnnuler.Top + BtnAnnuler.Height + 4;
                }
                else
                {
                    BtnAnnuler.Visible = true;
                    BtnOk.Visible = true;
                    BtnOk.Enabled = true;
                    BtnAnnuler.Enabled = true;
                    Y_now = BtnOk.Top + BtnOk.Height + 4;
                }
            }

            // TextBoxLeurre is kept off-screen and disabled; it is enabled only in the branches
            // that make it the focus target.
            TextBoxLeurre.Left =  - 200;
            TextBoxLeurre.Enabled = false;
            // When the ha test of the cancel text against "?" gives 0, the close box is shown near
            // the right end of the title. Focus then goes to the text box (1) when text entry is
            // editable; otherwise to Ok (2), or to TextBoxLeurre (0) when Ok is hidden too.
            if (Borland.Delphi.Units.System.ha(textebtnAnnuler, "?") == 0)
            {
                fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);
                PictureBoxFerme.Top = (int) ((Int32) Borland.Delphi.Units.System.fz(((LabelTitre.Height - PictureBoxFerme.Height) / 2.0)) + X_Titre);
                PictureBoxFerme.Left = LabelTitre.Width - PictureBoxFerme.Width + X_Titre - 2;
                PictureBoxFerme.Visible = true;
                if (Borland.Delphi.Units.System.ha(textebtnOk, "!") == 0)
                {
                    if (ModeAff == (byte) 0)
                    {
                        if ((extra & 0x40) == 0x40)
                        {
                            TextBoxLeurre.Enabled = true;
                            VG_FFocus = (byte) 0;
                        }
                        else
                        {
                            VG_FFocus = (byte) 1;
                        }
                    }
                    else
                    {
                        VG_FFocus = (byte) 0;
                        TextBoxLeurre.Enabled = true;
                    }
                }
                else
                {
                    if (ModeAff == (byte) 0)
                    {
                        if ((extra & 0x40) == 0x40)
                        {
                            VG_FFocus = (byte) 2;
                        }
                        else
                        {
                            VG_FFocus = (byte) 1;
                        }
                    }
                    else
                    {
                        VG_FFocus = (byte) 2;
                    }
                }
            }
            else
            {
                // Otherwise, with both texts tested against "!" giving 0, focus goes to the text
                // box or TextBoxLeurre. In the remaining cases Ok (2) is preferred, then Cancel
                // (3), and an editable text box (1) overrides both.
                PictureBoxFerme.Visible = false;
                if (Borland.Delphi.Units.System.ha(textebtnAnnuler, "!") == 0 && Borland.Delphi.Units.System.ha(textebtnOk, "!") == 0)
                {
                    if (ModeAff == (byte) 0)
                    {
                        if ((extra & 0x40) == 0x40)
                        {
                            VG_FFocus = (byte) 0;
                            TextBoxLeurre.Enabled = true;
                        }
                        else
                        {
                            VG_FFocus = (byte) 1;
                        }
                    }
                    else
                    {
                        VG_FFocus = (byte) 0;
                        TextBoxLeurre.Enabled = true;
                    }
                }
                else
                {
                    VG_FFocus = (byte) 0;
                    if (Borland.Delphi.Units.System.ha(textebtnOk, "!") != 0)
                    {
                        VG_FFocus = (byte) 2;
                    }
                    else if (Borland.Delphi.Units.System.ha(textebtnAnnuler, "!") != 0)
                    {
                        VG_FFocus = (byte) 3;
                    }
                    if (ModeAff == (byte) 0 && (extra & 0x40) == 0)
                    {
                        VG_FFocus = (byte) 1;
                    }
                }
            }

            // Signature geometry for a 234-pixel panel: the reset button at 208, the signature
            // panel 200 wide (capped at 255) and 80 tall, and the drawing box 198 by 78, which
            // stays inside LIRESIGNATURE's 255 by 125 limits.
            PanneauSignature.Height = 80;
            PanneauSignature.Top = Y_now;
            if ((extra & 0x200) == 0x200)
            {
                PanneauSignature.Enabled = false;
                fgeneral.Units.fgeneral.BOITEBTN(PictureBoxReset, 12, 2, 0);
                PictureBoxReset.Enabled = false;
            }
            else
            {
                PanneauSignature.Enabled = true;
                fgeneral.Units.fgeneral.BOITEBTN(PictureBoxReset, 12, 1, 0);
                PictureBoxReset.Enabled = true;
            }
            PictureBoxReset.Left = PanneauSaisie.Width - 26;
            PictureBoxReset.Top = (int) (Y_now + Borland.Delphi.Units.System.fz(((PanneauSignature.Height - PictureBoxReset.Height) / 2.0)));

            PanneauSignature.Left = 4;
            if (PictureBoxReset.Left - 8 > 255)
            {
                PanneauSignature.Width = 255;
            }
            else
            {
                PanneauSignature.Width = PictureBoxReset.Left - 8;
            }
            LabelSignature.Width = PanneauSaisie.Width - 8;
            LabelSignature.Left = 4;
            LabelSignature.Top = PanneauSignature.Top + PanneauSignature.Height + 1;
            LabelSignature.Text = "";

            PictureBoxSignature.Top = 1;
            PictureBoxSignature.Left = 1;
            PictureBoxSignature.Width = PanneauSignature.Width - 2;
            PictureBoxSignature.Height = PanneauSignature.Height - 2;

            // Y_now moves below the signature status label, where the text row goes.
            Y_now = LabelSignature.Top + LabelSignature.Height + 2;

            // ModeAff 0: the text row sits under the signature label, with an optional prompt at
            // its left.
            if (ModeAff == (byte) 0)
            {
                PanneauTexte.Visible = true;
                PanneauTexte.Width = PanneauSaisie.Width;
                PanneauTexte.Left = 0;
                PanneauTexte.Top = Y_now;
                PanneauTexte.Height = TextboxTexte.Height;
                TextboxTexte.Top = 0;
                if (Borland.Delphi.Units.System.ha(TexteASaisir, "") != 0)
                {
                    LabelASaisir.Text = TexteASaisir;
                    // Bit 0x20 makes the prompt bold; the font is replaced only when
                    // CHANGEFONTSTYLE returns one.
                    if ((extra & 0x20) == 0x20)
                    {
                        fontpc = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelASaisir.Font, 0, FontStyle.Bold);
                    }
                    else
                    {
                        fontpc = fgeneral.Units.fgeneral.CHANGEFONTSTYLE(LabelASaisir.Font, 0, FontStyle.Regular);
                    }
                    if (fontpc != null)
                    {
                        LabelASaisir.Font = fontpc;
                        LabelASaisir.Invalidate();
                    }
                    // The prompt width is measured on the prompt followed by "I" and capped by the
                    // half-width limit; the text box fills the rest of the row, leaving 30 pixels
                    // on its right, where the SIP picture box sits 2 pixels after it.
                    Size tempVar5 = fgeneral.Units.fgeneral.TAILLETEXTE(TexteASaisir + "I", LabelASaisir.Font, true);
                    siz = tempVar5.Width;
                    if (siz > Borland.Delphi.Units.System.fz(PanneauTexte.Width / 2.0) - 4)
                    {
                        siz = (int) (Borland.Delphi.Units.System.fz(PanneauTexte.Width / 2.0) - 4);
                    }
                    LabelASaisir.Left = 4;
                    LabelASaisir.Width = siz;
                    TextboxTexte.Left = 5 + siz;
                    TextboxTexte.Width = PanneauTexte.Width - TextboxTexte.Left - 30;
                    LabelASaisir.Top = TextboxTexte.Top + 3;
                    LabelASaisir.Visible = true;
                }
                else
                {
                    TextboxTexte.Left = 4;
                    TextboxTexte.Width = PanneauTexte.Width - 30;
                    LabelASaisir.Visible = false;
                }
                PictureBoxSip.Top = TextboxTexte.Top;
                PictureBoxSip.Left = TextboxTexte.Left + TextboxTexte.Width + 2;
                fgeneral.Units.fgeneral.BOITESIP(PictureBoxSip);
                Y_now = Y_now + PanneauTexte.Height + 4;
                // Length clamps: lgmin to 0..250; lgmax of 0 or less becomes 250, above 250
                // becomes 250, and below lgmin becomes lgmin. So lgmin 5 with lgmax 0 gives
                // 5..250, and lgmin 8 with lgmax 4 gives 8..8. MaxLength then stops typing past
                // the maximum.
                if (lgmin < 0)
                {
                    lgmin = 0;
                }
                if (lgmin > 250)
                {
                    lgmin = 250;
                    VG_Fminsaisie = lgmin;
                }
                else
                {
                    VG_Fminsaisie = lgmin;
                }
                if (lgmax < 0)
                {
                    lgmax = 0;
                }
                if (lgmax == 0)
                {
                    lgmax = 250;
                }
                if (lgmax > 250)
                {
                    lgmax = 250;
                }
                if (lgmax < lgmin)
                {
                    lgmax = lgmin;
                }
                VG_Fmaxsaisie = lgmax;
                TextboxTexte.MaxLength = lgmax;
                // The initial text goes through the same upper-casing as typed text.
                if (VG_FMajuscules == xbug)
                {
                    saisie = fgeneral.Units.fgeneral.UPCASESTR(saisie);
                }
                VG_FCarAutorise = listecarautorise;
                if (Borland.Delphi.Units.System.ha(VG_FCarAutorise, "") != 0 && fgeneral.Units.fgeneral.ISESPACEPREMCARREFUS())
                {
                    saisie = fgeneral.Units.fgeneral.SUPESPACE(saisie, 1);
                }
                string tempVar6 = saisie;
                if (((tempVar6 != null) ? tempVar6.Length : 0) > lgmax)
                {
                    saisie = Borland.Delphi.Units.System.hd(saisie, 1, lgmax);
                }
                TextboxTexte.Text = saisie;
                // Bit 0x40 shows the text but makes it read-only and hides the SIP picture box;
                // the scanner is then not armed below either.
                if ((extra & 0x40) == 0x40)
                {
                    TextboxTexte.Enabled = false;
                    PictureBoxSip.Visible = false;
                }
                else
                {
                    TextboxTexte.Enabled = true;
                    PictureBoxSip.Visible = true;
                }

            }
            else
            {
                // ModeAff 1: no text entry, so the limits and the character list are reset and the
                // text box is emptied and disabled.
                VG_Fminsaisie = 0;
                VG_Fmaxsaisie = 250;
                VG_FCarAutorise = "";
                TextboxTexte.Text = "";
                TextboxTexte.Enabled = false;
                PanneauTexte.Visible = false;
            }

            Labelinfo.Top = Y_now;
            Labelinfo.Text = infolabel;
            Labelinfo.Left = 4;

            Labelinfo.Width = PanneauSaisie.ClientRectangle.Width - 8;
            if ((extra & 0x10) == 0x10)
            {
                Labelinfo.TextAlign = ContentAlignment.TopLeft;
            }
            else
            {
                Labelinfo.TextAlign = ContentAlignment.TopCenter;
            }

            fgeneral.Units.fgeneral.LABELHAUTEURAJUSTE(Labelinfo, infolabel, true, false);

            // The input panel ends at the bottom of Labelinfo, and the form adds the 20-pixel
            // title, 1 pixel and both margins: a 200-pixel panel with X_Titre 1 gives a form 223
            // tall.
            PanneauSaisie.Height = Labelinfo.Top + Labelinfo.Height;

            this.Width = PanneauSaisie.Width + 2 * X_Titre;
            // Covering mode: the form takes the caller's height minus 1 (framed) or minus 2
            // (unframed), and the input panel stretches to fill it.
            if (ValidX == true)
            {
                if (XformAppelante != null)
                {
                    if (VG_FAvecCadre == xbug)
                    {
                        this.Height = XformAppelante.Height - 1;
                        PanneauSaisie.Height = this.Height - 20 - X_Titre - 2;
                    }
                    else
                    {
                        this.Height = XformAppelante.Height - 2;
                        PanneauSaisie.Height = this.Height - 20 - 2;
                    }
                }
                else
                {
                    this.Height = PanneauSaisie.Height + 20 + 1 + 2 * X_Titre;
                }
            }
            else
            {
                this.Height = PanneauSaisie.Height + 20 + 1 + 2 * X_Titre;
            }
            PanneauSaisie.Visible = true;
            LabelTitre.Visible = true;
            fgeneral.Units.fgeneral.FORMTOP(this, true);
            PanneauSaisie.Focus();          
            // bip 0 plays BEEPSYSTEME(2), bip 2 plays BEEPSYSTEME(5), and any other value plays
            // nothing.
            if (bip == 0)
            {
                fgeneral.Units.fgeneral.BEEPSYSTEME(2);
            }
            else
            {
                if (bip == 2)
                {
                    fgeneral.Units.fgeneral.BEEPSYSTEME(5);
                }
            }
            // Covering mode aligns the form with the caller's top-left corner, offset by 1 without
            // a frame; otherwise CENTRERFORM places it using PanneauPosTop.
            if (ValidX == true)
            {
                if (XformAppelante != null)
                {
                    if (VG_FAvecCadre == xbug)
                    {
                        this.Top = XformAppelante.Top;
                        this.Left = XformAppelante.Left;
                    }
                    else
                    {
                        this.Top = XformAppelante.Top + 1;
                        this.Left = XformAppelante.Left + 1;
                    }
                }
            }
            else
            {
                fgeneral.Units.fgeneral.CENTRERFORM(this, XformAppelante, PanneauPosTop, - 1);
            }
            // The previous signature is drawn in grey when read-only, and DESSINSIGNATURE's
            // message is shown as is. When editable, an empty result shows the point-count status
            // and anything else shows the error. Either way DESSINSIGNATURE reloads VG_FSigTab, so
            // an editable previous signature is returned again on OK unless the user resets it.
            if ((extra & 0x200) == 0x200)
            {
                pltxt = CHARGERSIGNATURE(signatureprec, Color.LightGray, Color.Gray);
                LabelSignature.Text = pltxt;
            }
            else
            {
                pltxt = CHARGERSIGNATURE(signatureprec, Xsaisiefondcolor, xpencolor);
                if (Borland.Delphi.Units.System.ha(pltxt, "") == 0)
                {
                    AFFICHEINFOSIGNATURE(0);
                }
                else
                {
                    LabelSignature.Text = pltxt;
                }
            }

            fontpc = null;
            // The scanner is armed only when text entry is editable: VG_GautoLaser activates
            // reading at once, and a positive VG_GDelaiLct starts the one-shot TimerDelaiLct.
            if (ModeAff == (byte) 0 && (extra & 0x40) == 0)
            {
                if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GautoLaser == xbug)
                {
                    FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(true, FDecodeurGen.TypeDeDevice.Barcode);
                }
                if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDelaiLct > 0)
                {
                    fgeneral.Units.fgeneral.BACKLIGHT(true);
                    TimerDelaiLct.Interval = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDelaiLct;
                    // VG_GDelaiLct is cleared after use, so later openings get no delayed trigger
                    // unless the static value is set again.
                    FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GDelaiLct = 0;
                    TimerDelaiLct.Enabled = true;
                }
            }
            // These three steps stay last so that no mouse or activation event acts on a
            // half-built form; they unblock signature input and let the next Activated event apply
            // the focus.
            VG_FSigTabOccupe = false;
            VG_Fpremactivation = true;
            VG_Finitform = false;

            return;
        }
		
		
		
		/*** VERIFCAB ******************/
		// verifie le cab
		internal void  VERIFCAB(string CabLu, char typeCabLu)
		{
			
			// Checks a scanned code and closes on success. Nothing happens when text entry is
			// hidden or read-only, and an empty code only clears VG_FtypeCabLu. A length outside
			// the range, or any character TESTUNCAR rejects (the first checked as an initial
			// character), empties the box with BEEPERR3; otherwise the code replaces the text and
			// DIALOGFERME('c') closes, still subject to the signature checks.
			const bool xbug = true;
			int dd;
			byte ok;
			
			if (PanneauTexte.Visible == xbug)
			{
				if (TextboxTexte.Enabled == xbug)
				{
					int pplg;
					
					pplg = (CabLu != null) ? CabLu.Length : 0;
					if (pplg > 0)
					{
						ok = (byte) 0;
						if ((pplg < VG_Fminsaisie) || (pplg > VG_Fmaxsaisie))
						{
							ok = (byte) 1;
						}
						else if (Borland.Delphi.Units.System.ha(VG_FCarAutorise, "") != 0)
						{
							dd = 0;
							// dd counts from 1 and reads CabLu[dd - 1]; the loop stops at the
							// first rejected character.
							while ((ok == (byte) 0) && (dd < pplg))
							{
								dd = dd + 1;
								if (dd == 1)
								{
									if (fgeneral.Units.fgeneral.TESTUNCAR((char) CabLu[dd - 1], true, "", VG_FCarAutorise, 0) == xbug)
									{
										ok = (byte) 1;
									}
								}
								else
								{
									if (fgeneral.Units.fgeneral.TESTUNCAR((char) CabLu[dd - 1], false, "", VG_FCarAutorise, 0) == xbug)
									{
										ok = (byte) 1;
									}
								}
							}
						}
						if (ok == (byte) 1)
						{
							VG_FtypeCabLu = '\0';
							TextboxTexte.Text = "";
							fgeneral.Units.fgeneral.EDITFIN(TextboxTexte);
							fgeneral.Units.fgeneral.BEEPERR3();
						}
						else
						{
							VG_FtypeCabLu = typeCabLu;
							// BEEPVAL plays only when VG_Gautobeepval is set.
							if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_Gautobeepval == xbug)
							{
								fgeneral.Units.fgeneral.BEEPVAL();
							}
							// The text is set before DIALOGFERME reads it into VG_FTexteSaisi; if
							// the signature check fails, the scanned text stays in the box.
							TextboxTexte.Text = CabLu;
							DIALOGFERME('c');
						}
					}
					else
					{
						VG_FtypeCabLu = '\0';
					}
				}
			}
		}
		/*** TIMERDELAILCTSTOP ******************/
		
		internal void  TIMERDELAILCTSTOP()
		{
			// Stops a pending delayed trigger from outside the form.
			TimerDelaiLct.Enabled = false;
		}
		
		/// <summary>
		/// Encodes VG_FSigTab as "1", then the box width and height, then each point's X and Y, all
		/// through CONVBYTETOHEX. With no points it returns "". A box outside 1..255 by 1..125, or
		/// any value CONVBYTETOHEX flags as not ok, returns "\0" after RESETSIGNATURE and shows the
		/// error under the box.
		/// </summary>
		internal string LIRESIGNATURE()
		{
			
			const bool xbug = true;
			
			int n, pco, posX, posY, nborde, hauteurlu;
			string lisig, lierreur, steX, steY, steLargeur, steHauteur;
			bool okLargeur = false;
			bool okHauteur = false;
			bool okX = false;
			bool okY = false;
			
			// Blocks the signature mouse handlers while the list is read; released before
			// returning.
			VG_FSigTabOccupe = true;
			lisig = "";
			lierreur = "";
			
			Point[] tempVar_VG_FSigTab = VG_FSigTab;
			pco = tempVar_VG_FSigTab != null?tempVar_VG_FSigTab.Length:0;
			if (pco > 0)
			{
				nborde = PictureBoxSignature.Width;
				hauteurlu = PictureBoxSignature.Height;
				steLargeur = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVBYTETOHEX(nborde, ref okLargeur);
				steHauteur = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVBYTETOHEX(hauteurlu, ref okHauteur);
				if (nborde > 0 && nborde <= 255 && okLargeur == xbug && hauteurlu > 0 && hauteurlu <= 125 && okHauteur == xbug)
				{
					for (n = 0; n <= pco - 1; n++)
					{
						posX = VG_FSigTab[n].X;
						posY = VG_FSigTab[n].Y;
						steX = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVBYTETOHEX(posX, ref okX);
						steY = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVBYTETOHEX(posY, ref okY);
						if (okX == false || okY == false)
						{
							lierreur = "Err Ox/Oy Ox=" + posX.ToString() + " Oy=" + posY.ToString();
							// The first failing point ends the loop; the partial string is
							// replaced by "\0" below.
							break;
						}
						lisig = lisig + steX + steY;
					}
					if (Borland.Delphi.Units.System.ha(lierreur, "") == 0)
					{
						// The header is added only when every point converted.
						lisig = "1" + steLargeur + steHauteur + lisig;
					}
				}
				else
				{
					lierreur = "Err Largeur/Hauteur L=" + nborde.ToString() + " H=" + hauteurlu.ToString();
				}
			}
			if (Borland.Delphi.Units.System.ha(lierreur, "") != 0)
			{
				lisig = "\x0000";
				RESETSIGNATURE();
				LabelSignature.Text = lierreur;
				LabelSignature.Update();
			}
			VG_FSigTabOccupe = false;
			return lisig;
		}
		
		/// <summary>
		/// Returns DESSINSIGNATURE's message, which is "" on success.
		/// </summary>
		internal string CHARGERSIGNATURE(string SignaturePrec, Color CouleurFond, Color CouleurTrait)
		{
			string tempLIRESIGNATURE;
			tempLIRESIGNATURE = DESSINSIGNATURE(SignaturePrec, CouleurFond, CouleurTrait);
			return tempLIRESIGNATURE;
		}
		
		/// <summary>
		/// Rebuilds both VG_FSigTab and the box image from an encoded signature and returns "" on
		/// success or an error text. On any error RESETSIGNATURE empties the list and the image. A
		/// null or empty signature leaves a blank image and returns "".
		/// </summary>
		internal string DESSINSIGNATURE(string Signature, Color CouleurFond, Color CouleurTrait)
		{
			
			const bool xbug = true;
			
			int nborde, hauteurlu, pln, i, ix, idev;
			string madegrelu, lisig;
			SolidBrush brush;
			Graphics gx;
			Pen pen1;
			int p, tb;
			bool fin;
			int posX, posY, oposX, oposY;
			bool fct;
			char ses;
			bool tempBool = false;
			bool tempBool2 = false;
			
			// The point list is replaced at the start, so a failure part-way leaves only the
			// points decoded before it, which RESETSIGNATURE then removes.
			VG_FSigTab = new Point[0];
			PictureBoxSignature.BackColor = CouleurFond;
			lisig = "";
			nborde = PictureBoxSignature.Width;
			hauteurlu = PictureBoxSignature.Height;
			if (nborde > 0 && hauteurlu > 0)
			{
				// A fresh bitmap the size of the box is created on each call and filled with the
				// background colour.
				PictureBoxSignature.Image = new Bitmap(nborde, hauteurlu);
				brush = new SolidBrush(CouleurFond);
				gx = Graphics.FromImage(PictureBoxSignature.Image);
				gx.FillRectangle(brush, 0, 0, nborde, hauteurlu);
				ses = '\0';
				string tempVar = Signature;
				pln = tempVar != null?tempVar.Length:0;
				if (pln > 0)
				{
					ses = Signature[1 - 1];
                    if (ses == '1')
                    {


                        madegrelu = "";

                        // Format '1' needs at least 9 characters: the marker, the two hd calls at
                        // positions 2 and 4 for width and height, and point data from position 6,
                        // which the loop reads 4 characters at a time.
                        if (pln >= 9)
                        {
                            idev = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVHEXTOBYTE(Borland.Delphi.Units.System.hd(Signature, 2, 2), ref tempBool);
                            ix = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVHEXTOBYTE(Borland.Delphi.Units.System.hd(Signature, 4, 2), ref tempBool2);
                            if (tempBool == true && tempBool2 == true)
                            {
                                // Width and height only need to be nonzero; they are not compared
                                // with the box, and points are drawn at their stored coordinates.
                                if (idev > 0 && ix > 0)
                                {
                                    madegrelu = Borland.Delphi.Units.System.hd(Signature, 6, pln - 5);
                                }
                                else
                                {
                                    lisig = "Err Largeur ou Hauteur nulle";
                                }
                            }
                            else
                            {
                                lisig = "Err de Conversion Largeur ou Hauteur";
                            }
                        }
                        else
                        {
                            lisig = "Format 1 : définition incorrecte";
                        }
                        if (Borland.Delphi.Units.System.ha(lisig, "") == 0)
                        {
                            if (Borland.Delphi.Units.System.ha(madegrelu, "") != 0)
                            {
                                tb = madegrelu != null ? madegrelu.Length : 0;
                                i = 1;
                                fin = false;
                                oposX = 0;
                                oposY = 0;
                                pen1 = new Pen(CouleurTrait);
                                do
                                {
                                    posX = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVHEXTOBYTE(Borland.Delphi.Units.System.hd(madegrelu, i, 2), ref tempBool);
                                    posY = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.CONVHEXTOBYTE(Borland.Delphi.Units.System.hd(madegrelu, i + 2, 2), ref tempBool2);
                                    if (tempBool == true && tempBool2 == true)
                                    {
                                        Point[] tempVar_VG_FSigTab = VG_FSigTab;
                                        p = tempVar_VG_FSigTab != null?tempVar_VG_FSigTab.Length:0;
                                        FormboitesSaisiesCabSig tempVarForm = this;
                                        Point[] tempVar_VG_FSigTab2 = VG_FSigTab;
                                        int tempVar_co = (p + 1);
                                        Point[] tempVar_VG_FSigTab3 = new Point[((tempVar_co < 0)?0:tempVar_co)];
                                        Point[] tempVG_FSigTab = tempVar_VG_FSigTab3;
                                        if (tempVar_co > 0 && tempVar_VG_FSigTab2 != null)
                                        {
                                            int tempVar_ap;
                                            if ((tempVar_ap = tempVar_VG_FSigTab2.Length) > tempVar_co)
                                            {
                                                tempVar_ap = tempVar_co;
                                            }
                                            if (tempVar_ap > 0)
                                                Array.Copy(tempVar_VG_FSigTab2, tempVG_FSigTab, tempVar_ap);
                                        }
                                        tempVarForm.VG_FSigTab = tempVar_VG_FSigTab3;
                                        VG_FSigTab[p].X = posX;
                                        // The first point is forced to be a stroke start, so no
                                        // line is drawn from the initial (0,0) origin.
                                        if (p == 0 && (posY & 0x80) == 0)
                                        {
                                            posY = posY + 128;
                                        }
                                        VG_FSigTab[p].Y = posY;
                                        // A flagged Y such as 138 (10 + 128) is kept as 138 in
                                        // VG_FSigTab but drawn as a 3 by 3 dot at y 10. An
                                        // unflagged Y draws a line from the previous point,
                                        // thickened by eight copies offset by one pixel in every
                                        // direction.
                                        if ((posY & 0x80) == 0x80)
                                        {
                                            posY = posY - 128;
                                            fct = true;
                                        }
                                        else
                                        {
                                            fct = false;
                                        }
                                        if (fct == false)
                                        {
                                            gx.DrawLine(pen1, oposX, oposY, posX, posY);
                                            gx.DrawLine(pen1, oposX - 1, oposY - 1, posX - 1, posY - 1);
                                            gx.DrawLine(pen1, oposX + 1, oposY - 1, posX + 1, posY - 1);
                                            gx.DrawLine(pen1, oposX - 1, oposY + 1, posX - 1, posY + 1);
                                            gx.DrawLine(pen1, oposX + 1, oposY + 1, posX + 1, posY + 1);
                                            gx.DrawLine(pen1, oposX, oposY - 1, posX, posY - 1);
                                            gx.DrawLine(pen1, oposX, oposY + 1, posX, posY + 1);
                                            gx.DrawLine(pen1, oposX - 1, oposY, posX - 1, posY);
                                            gx.DrawLine(pen1, oposX + 1, oposY, posX + 1, posY);
                                        }
                                        else
                                        {
                                            brush = new SolidBrush(CouleurTrait);
                                            gx.FillRectangle(brush, posX - 1, posY - 1, 3, 3);
                                        }
                                    }
                                    else
                                    {
                                        lisig = "Err de Conversion Ox ou Oy";
                                    }
                                    oposX = posX;
                                    oposY = posY;
                                    i = i + 4;
                                    // The loop stops on the first conversion error or when fewer
                                    // than 4 characters remain: with 12 characters of point data,
                                    // i runs 1, 5, 9, then 13 + 3 > 12 ends after three points. A
                                    // trailing fragment of 1 to 3 characters is ignored.
                                    if (Borland.Delphi.Units.System.ha(lisig, "") != 0 || i + 3 > tb)
                                    {
                                        fin = true;
                                    }
                                }
                                while (fin != xbug);
                                pen1.Dispose();
                            }
                        }
                    }
                    else
                    {
                        // Any first character other than '1' is an error.
                        lisig = "Format Inconnu : " + Borland.Delphi.Units.System.hj(ses);
                    }
				}
				PictureBoxSignature.Invalidate();
				gx.Dispose();
				brush.Dispose();
			}
			else
			{
				lisig = "PictureBox avec Largeur ou Hauteur nulle";
			}
			if (Borland.Delphi.Units.System.ha(lisig, "") != 0)
			{

				// On error both the list and the image are cleared, so a partly decoded signature
				// is never kept.
				RESETSIGNATURE();
				
			}
		    
			madegrelu = lisig;
			return madegrelu;
		}


		/// <summary>
		/// Returns true only when the point count is within VG_GMinSigPoints..VG_GMaxSigPoints.
		/// With min 10, max 500 and 7 points it returns false and shows "Signature Insuffisante"
		/// only in Mode 1 (validation), while Mode 0 (drawing) shows nothing. Above the maximum,
		/// "Signature trop longue" shows in both modes. With VG_GTest the title shows the count.
		/// </summary>
		internal bool AFFICHEINFOSIGNATURE(byte Mode)
		{
			
			const bool xbug = true;
			bool tempAFFICHEINFOSIGNATURE;
			
			bool resAFFICHEINFOSIGNATURE;
			string txtsig, ancien;
			int NbrePoints;
			
			ancien = LabelSignature.Text;
			Point[] tempVar_VG_FSigTab = VG_FSigTab;
			NbrePoints = tempVar_VG_FSigTab != null?tempVar_VG_FSigTab.Length:0;
			if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GTest == xbug)
			{
				if (NbrePoints > 0)
				{
					LabelTitre.Text = " Nb Points=" + NbrePoints.ToString();
				}
				else
				{
					LabelTitre.Text = " Test";
				}
			}
			if (NbrePoints < FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GMinSigPoints)
			{
				if (Mode == 1)
				{
					txtsig = "Signature Insuffisante";
				}
				else
				{
					txtsig = "";
				}
				resAFFICHEINFOSIGNATURE = false;
			}
			else if (NbrePoints > FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GMaxSigPoints)
			{
				txtsig = "Signature trop longue";
				resAFFICHEINFOSIGNATURE = false;
			}
			else
			{
				txtsig = "";
				resAFFICHEINFOSIGNATURE = true;
			}
			if (Borland.Delphi.Units.System.ha(txtsig, ancien) != 0)
			{
				LabelSignature.Text = txtsig;
				// Update repaints the label at once, so the message appears even while drawing
				// continues.
				LabelSignature.Update();
			}
			
			tempAFFICHEINFOSIGNATURE = resAFFICHEINFOSIGNATURE;
			return tempAFFICHEINFOSIGNATURE;
		}

        /// <summary>
        /// Ends any stroke, empties the point list, paints the background over the current image
        /// and then removes it. Callers that show a status, such as the reset button, call
        /// AFFICHEINFOSIGNATURE afterwards.
        /// </summary>
        internal void RESETSIGNATURE()
        {
            const bool xbug = true;
            Graphics gx;
            SolidBrush brush;
            VG_FSigActif = false;
            VG_FSigOx =  - 1;
            VG_FSigOy =  - 1;
            Point[] tempVar_VG_FSigTab = VG_FSigTab;
            Point[] tempVar_VG_FSigTab2 = new Point[0];
            Point[] tempVG_FSigTab = tempVar_VG_FSigTab2;
            if (tempVar_VG_FSigTab != null)
            {
                int tempVar_co;
                if ((tempVar_co = tempVar_VG_FSigTab.Length) > 0)
                {
                    tempVar_co = 0;
                }
                if (tempVar_co > 0)
                    Array.Copy(tempVar_VG_FSigTab, tempVG_FSigTab, tempVar_co);
            }
            VG_FSigTab = tempVar_VG_FSigTab2;
            // In test mode the title goes back to " Test", matching an empty list.
            if (FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.VG_GTest == xbug)
            {
                LabelTitre.Text = " Test";
            }
            // After the first reset the Image is null, so later calls only clear the state and the
            // list.
            if (PictureBoxSignature.Image != null)
            {
                brush = new SolidBrush(PictureBoxSignature.BackColor);
                gx = Graphics.FromImage(PictureBoxSignature.Image);
                gx.FillRectangle(brush, 0,0,PictureBoxSignature.Width,PictureBoxSignature.Height);
                PictureBoxSignature.Invalidate();
                gx.Dispose();
                try
                {
                    PictureBoxSignature.Image = null;
                }
                catch (Exception exc)
                {
                    System.Object dp = exc;
                    Borland.Delphi.Units.System.fx = dp;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
        }

		static FormboitesSaisiesCabSig()
		{
			// RunClassConstructor makes the static constructor of
			// FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig run before this form is first used,
			// so the VG_G settings it reads are already initialised.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig).TypeHandle);
		}
		/// <summary>
		/// Derives from Borland.Delphi.c, records this form's type handle in FInstanceTypeHandle,
		/// keeps one shared instance in fo and offers a virtual method that creates the form with a
		/// given font.
		/// </summary>
		[System.CLSCompliant(false), System.Runtime.InteropServices.ComVisible(false)]
		public class br: Borland.Delphi.c
		{
			public static FormboitesSaisiesCabSig.br fo = new FormboitesSaisiesCabSig.br();
			public br()
			{
				FInstanceTypeHandle = typeof(FormboitesSaisiesCabSig).TypeHandle;
			}
			/// <summary>
			/// Forces the form's static constructor, and through it the settings unit's, before
			/// this class is used.
			/// </summary>
			static br()
			{
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FormboitesSaisiesCabSig).TypeHandle);
			}
			/// <summary>
			/// Returns a new form built with Xfont, typed as object.
			/// </summary>
			public virtual object __n44d8890f883820620ec58307(Font Xfont)
			{
				object result;
				result = new FormboitesSaisiesCabSig(Xfont);
				return result;
			}
		}
	}
}
