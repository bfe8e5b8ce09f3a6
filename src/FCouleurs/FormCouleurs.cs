/*
 * Shows a borderless, fixed-size dialog that previews colour themes on sample controls. CREERFORM
 * fills the theme combo from the shared VG_GTabThemes array and lays out every control relative to
 * the form size. It also creates the two ButtonE menu buttons, adds sample list rows and then
 * applies the chosen theme through CHARGERTHEME. VG_Finit stays true from construction until the
 * end of CREERFORM, so selection and checkbox events raised during setup do not reapply anything.
 * Xorig/Yorig hold the drag origin, with -1 meaning no drag; Escape in any control, or a click on
 * the red box, ends the dialog with Cancel through DIALOGFERME.
 */
using Borland.Delphi;
using System;
using Borland.Delphi.Units;
using fgeneral.Units;
using FCouleurs.Units;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using FBoutons;
using FDeclar.Units;

namespace FCouleurs
{
    #region "USES FBoutons "
    #endregion

    #region "USES fgeneral;"
    #endregion

    #region "USES FCouleurs.FCouleurs;"
    #endregion

    #region "USES FDeclar;"
    #endregion

    #region "FormCouleurs"
    
    
    /// <summary>
    /// CREERFORM must run before the form is shown, because the menu buttons that CHARGERTHEME and
    /// the checkbox handler use are only created there.
    /// </summary>
    [ TUnitName("FCouleurs") ]
    public class FormCouleurs : Form
    {

      /// <summary>
      /// Nested helper whose static fp instance is built once, and whose factory method returns a
      /// new FormCouleurs on each call.
      /// </summary>
      [CLSCompliant(false)]
      [ComVisible(false)]
      public class bs : c {
        public static FormCouleurs.bs fp = new FormCouleurs.bs();

        public bs() {
          // Stores the FormCouleurs type handle in the inherited FInstanceTypeHandle field.
          FInstanceTypeHandle = typeof(FormCouleurs).TypeHandle;
        }

        public virtual object __n44d8890f883820620ec58307() {
          object __n44d8890f883820620ec58307Result = default(object);
          __n44d8890f883820620ec58307Result = new FormCouleurs();
          return __n44d8890f883820620ec58307Result;
        }
        /// <summary>
        /// Runs FormCouleurs' static constructor first, which in turn runs the FCouleurs unit's, so
        /// that static state exists before fp is built.
        /// </summary>
        static bs()
        {
          System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FormCouleurs).TypeHandle);
        }}
  
      /// <summary>
      /// Forces the FCouleurs unit's static constructor to run before any instance reads
      /// VG_GMenusGradientCour.
      /// </summary>
      static FormCouleurs()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FCouleurs.Units.FCouleurs).TypeHandle);
      }
  
      /// <summary>
      /// VG_Finit starts true so that events raised while controls are filled are ignored.
      /// VG_Fpremactivation lets Activated move focus only once. With no border, the 214x230 outer
      /// size matches the designer ClientSize.
      /// </summary>
      public FormCouleurs()
      {
        InitializeComponent();
        VG_Finit = true;
        VG_Fpremactivation = true;
        
        this.AutoScale = false;
        Xorig = -1;
        // -1 in both coordinates means no drag is in progress.
        Yorig = -1;
        this.Text = " ";
        FormBorderStyle = FormBorderStyle.None;
        this.Width = 214;
        this.Height = 230;
        
      } // Fin de FormCouleurs.Create
      protected override void Dispose(bool Disposing)
      {
        // Disposes the designer container only on explicit disposal, then lets Form release its
        // controls.
        if (Disposing)
        {
          if (Components != null)
          {
            Components.Dispose();
          }
        }
        base.Dispose(Disposing);
      }
      /// <summary>
      /// Press point at the start of a drag, in the coordinates of the control that received the
      /// press; -1 means not dragging.
      /// </summary>
      internal int Xorig;
      internal int Yorig;
      /// <summary>
      /// True during construction and CREERFORM; the combo and checkbox handlers do nothing while
      /// it is set.
      /// </summary>
      internal bool VG_Finit;
      /// <summary>
      /// Cleared by the first Activated event, so the combo is focused only on that first
      /// activation.
      /// </summary>
      internal bool VG_Fpremactivation;
      /// <summary>
      /// Created in CREERFORM and null before it; CHARGERTHEME and CheckBoxDegrade_Click
      /// dereference both buttons.
      /// </summary>
      internal ButtonE VG_FBouton1;
      internal ButtonE VG_FBouton2;
      /// <summary>
      /// Text of the theme last picked by the user; stays null if the selection never changed after
      /// setup.
      /// </summary>
      public string VG_FNomThemeFinal;
      
      private System.ComponentModel.Container Components;
      
      #region "Code généré par le Concepteur Windows Form "
      //NOTE : la procédure suivante est requise par le Concepteur Windows Form
      //Elle peut être modifiée en utilisant le Concepteur Windows Form.  
      //Ne la modifiez pas en utilisant l'éditeur de code.
       private System.Windows.Forms.Label LabelTitre;
       private System.Windows.Forms.PictureBox PictureBoxFerme;
       private System.Windows.Forms.Panel PanneauMenu;
       private System.Windows.Forms.ComboBox ComboBoxTheme;
       private System.Windows.Forms.Label LabelTheme;
       private System.Windows.Forms.Panel PanneauSaisie;
       private System.Windows.Forms.ListView ListViewInfo;
       private System.Windows.Forms.Button BtnInfo;
       private System.Windows.Forms.TextBox TextBoxInfo;
       private System.Windows.Forms.Label LabelInfo;
       private System.Windows.Forms.Label LabelBasInfo;
       private System.Windows.Forms.CheckBox CheckBoxDegrade;
      /// <summary>
      /// Designer layout and event wiring; CREERFORM later overwrites most of these positions and
      /// sizes to fit the actual form size.
      /// </summary>
      private void InitializeComponent() {
                this.LabelTitre = new System.Windows.Forms.Label();
                this.PictureBoxFerme = new System.Windows.Forms.PictureBox();
                this.PanneauMenu = new System.Windows.Forms.Panel();
                this.CheckBoxDegrade = new System.Windows.Forms.CheckBox();
                this.ComboBoxTheme = new System.Windows.Forms.ComboBox();
                this.LabelTheme = new System.Windows.Forms.Label();
                this.PanneauSaisie = new System.Windows.Forms.Panel();
                this.LabelBasInfo = new System.Windows.Forms.Label();
                this.TextBoxInfo = new System.Windows.Forms.TextBox();
                this.BtnInfo = new System.Windows.Forms.Button();
                this.ListViewInfo = new System.Windows.Forms.ListView();
                this.LabelInfo = new System.Windows.Forms.Label();
                this.PanneauMenu.SuspendLayout();
                this.PanneauSaisie.SuspendLayout();
                this.SuspendLayout();
                //
                //LabelTitre
                //
                this.LabelTitre.BackColor = System.Drawing.Color.Blue;
                this.LabelTitre.ForeColor = System.Drawing.Color.White;
                this.LabelTitre.Location = new System.Drawing.Point(8, 8);
                this.LabelTitre.Name = "LabelTitre";
                this.LabelTitre.Size = new System.Drawing.Size(192, 20);
                this.LabelTitre.TabIndex = 12;
                this.LabelTitre.Text = "LabelTitre";
                this.LabelTitre.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseUp);
                this.LabelTitre.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseMove);
                this.LabelTitre.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseDown);
                //
                //PictureBoxFerme
                //
                this.PictureBoxFerme.BackColor = System.Drawing.Color.Red;
                this.PictureBoxFerme.Location = new System.Drawing.Point(168, 16);
                this.PictureBoxFerme.Name = "PictureBoxFerme";
                this.PictureBoxFerme.Size = new System.Drawing.Size(16, 8);
                this.PictureBoxFerme.TabIndex = 13;
                this.PictureBoxFerme.TabStop = false;
                this.PictureBoxFerme.Click += new System.EventHandler(this.PictureBoxFerme_Click);
                //
                //PanneauMenu
                //
                this.PanneauMenu.Controls.Add(this.CheckBoxDegrade);
                this.PanneauMenu.Location = new System.Drawing.Point(8, 60);
                this.PanneauMenu.Name = "PanneauMenu";
                this.PanneauMenu.Size = new System.Drawing.Size(192, 32);
                this.PanneauMenu.TabIndex = 14;
                //
                //CheckBoxDegrade
                //
                this.CheckBoxDegrade.Location = new System.Drawing.Point(16, 8);
                this.CheckBoxDegrade.Name = "CheckBoxDegrade";
                this.CheckBoxDegrade.Size = new System.Drawing.Size(104, 16);
                this.CheckBoxDegrade.TabIndex = 0;
                this.CheckBoxDegrade.Text = "Dégradé";
                this.CheckBoxDegrade.KeyPress += new KeyPressEventHandler(this.CheckBoxDegrade_KeyPress);
                this.CheckBoxDegrade.KeyDown += new KeyEventHandler(this.CheckBoxDegrade_KeyDown);
                this.CheckBoxDegrade.Click += new System.EventHandler(this.CheckBoxDegrade_Click);
                //
                //ComboBoxTheme
                //
                this.ComboBoxTheme.BackColor = System.Drawing.Color.Cornsilk;
                this.ComboBoxTheme.Location = new System.Drawing.Point(63, 32);
                this.ComboBoxTheme.Name = "ComboBoxTheme";
                this.ComboBoxTheme.Size = new System.Drawing.Size(144, 24);
                this.ComboBoxTheme.TabIndex = 15;
                this.ComboBoxTheme.Text = "ComboBox1";
                this.ComboBoxTheme.KeyPress += new KeyPressEventHandler(this.ComboBoxTheme_KeyPress);
                this.ComboBoxTheme.KeyDown += new KeyEventHandler(this.ComboBoxTheme_KeyDown);
                this.ComboBoxTheme.SelectedIndexChanged += new System.EventHandler(this.ComboBoxTheme_SelectedIndexChanged);
                //
                //LabelTheme
                //
                this.LabelTheme.Location = new System.Drawing.Point(8, 34);
                this.LabelTheme.Name = "LabelTheme";
                this.LabelTheme.Size = new System.Drawing.Size(48, 23);
                this.LabelTheme.TabIndex = 16;
                this.LabelTheme.Text = "Thème";
                //
                //PanneauSaisie
                //
                this.PanneauSaisie.Controls.Add(this.LabelInfo);
                this.PanneauSaisie.Controls.Add(this.LabelBasInfo);
                this.PanneauSaisie.Controls.Add(this.TextBoxInfo);
                this.PanneauSaisie.Controls.Add(this.BtnInfo);
                this.PanneauSaisie.Controls.Add(this.ListViewInfo);
                this.PanneauSaisie.Location = new System.Drawing.Point(8, 97);
                this.PanneauSaisie.Name = "PanneauSaisie";
                this.PanneauSaisie.Size = new System.Drawing.Size(192, 127);
                this.PanneauSaisie.TabIndex = 17;
                //
                //LabelBasInfo
                //
                this.LabelBasInfo.Location = new System.Drawing.Point(8, 102);
                this.LabelBasInfo.Name = "LabelBasInfo";
                this.LabelBasInfo.Size = new System.Drawing.Size(176, 16);
                this.LabelBasInfo.TabIndex = 4;
                this.LabelBasInfo.Text = "Libellé Info";
                this.LabelBasInfo.TextAlign = System.Drawing.ContentAlignment.TopCenter;
                //
                //TextBoxInfo
                //
                this.TextBoxInfo.BackColor = System.Drawing.Color.Cornsilk;
                this.TextBoxInfo.Location = new System.Drawing.Point(64, 75);
                this.TextBoxInfo.Name = "TextBoxInfo";
                this.TextBoxInfo.Size = new System.Drawing.Size(112, 22);
                this.TextBoxInfo.TabIndex = 2;
                this.TextBoxInfo.Text = "123456";
                this.TextBoxInfo.KeyDown += new KeyEventHandler(this.TextBoxInfo_KeyDown);
                this.TextBoxInfo.KeyPress += new KeyPressEventHandler(this.TextBoxInfo_KeyPress);
                //
                //BtnInfo
                //
                this.BtnInfo.Location = new System.Drawing.Point(8, 3);
                this.BtnInfo.Name = "BtnInfo";
                this.BtnInfo.Size = new System.Drawing.Size(104, 24);
                this.BtnInfo.TabIndex = 1;
                this.BtnInfo.Text = "Bouton Action";
                this.BtnInfo.KeyPress += new KeyPressEventHandler(this.BtnInfo_KeyPress);
                this.BtnInfo.KeyDown += new KeyEventHandler(this.BtnInfo_KeyDown);
                //
                //ListViewInfo
                //
                this.ListViewInfo.BackColor = System.Drawing.Color.Cornsilk;
                this.ListViewInfo.Location = new System.Drawing.Point(8, 30);
                this.ListViewInfo.Name = "ListViewInfo";
                this.ListViewInfo.Size = new System.Drawing.Size(160, 34);
                this.ListViewInfo.TabIndex = 0;
                this.ListViewInfo.KeyPress += new KeyPressEventHandler(this.ListViewInfo_KeyPress);
                this.ListViewInfo.SelectedIndexChanged += new System.EventHandler(this.ListViewInfo_SelectedIndexChanged);
                this.ListViewInfo.KeyDown += new KeyEventHandler(this.ListViewInfo_KeyDown);
                //
                //LabelInfo
                //
                this.LabelInfo.Location = new System.Drawing.Point(10, 76);
                this.LabelInfo.Name = "LabelInfo";
                this.LabelInfo.Size = new System.Drawing.Size(32, 16);
                this.LabelInfo.TabIndex = 5;
                this.LabelInfo.Text = "Info";
                //
                //FormCouleurs
                //
                this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
                this.ClientSize = new System.Drawing.Size(214, 230);
                this.ControlBox = false;
                this.Controls.Add(this.PanneauSaisie);
                this.Controls.Add(this.LabelTheme);
                this.Controls.Add(this.ComboBoxTheme);
                this.Controls.Add(this.PanneauMenu);
                this.Controls.Add(this.PictureBoxFerme);
                this.Controls.Add(this.LabelTitre);
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
                this.Name = "FormCouleurs";
                this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
                this.Text = "Couleurs";
                this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormCouleurs_MouseUp);
                this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormCouleurs_MouseMove);
                this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormCouleurs_MouseDown);
                this.KeyPress += new KeyPressEventHandler(this.FormCouleurs_KeyPress);
                this.Load += new System.EventHandler(this.FormCouleurs_Load);
                this.Activated += new System.EventHandler(this.FormCouleurs_Activated);
                this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormCouleurs_Paint);
                this.PanneauMenu.ResumeLayout(false);
                this.PanneauSaisie.ResumeLayout(false);
                this.ResumeLayout(false);

      }
            
      #endregion



      private void LabelTitre_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
        // Records the press point inside the title label as the drag origin.
        Xorig = e.X;
        Yorig = e.Y;
      }// FIN TFCouleurs.LabelTitreMouseDown

      /// <summary>
      /// Desktop-only drag: moves the form by the pointer's shift from the press point. Example:
      /// pressed at X=50, pointer now at X=58, so Left grows by 8. The label moves with the form,
      /// so the pointer is back near X=50 in label coordinates and later moves track smoothly.
      /// </summary>
      private void LabelTitre_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
        if (!fgeneral.Units.fgeneral.TPPDA() && (Xorig != -1 && Yorig != -1)) {
          this.Left = this.Left + e.X - Xorig;
          this.Top = this.Top + e.Y - Yorig;
        }//FIN If
      }// FIN TFCouleurs.LabelTitreMouseMove

      private void LabelTitre_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
        // Releasing the button over the label ends the drag.
        Xorig = -1;
        Yorig = -1;
      }// FIN TFCouleurs.LabelTitreMouseUp

      /// <summary>
      /// On PDA, a press on the form starts a drag only if it falls inside the title label's
      /// bounds, edges included. Example: with the label at Top 1 and Height 20, Y from 1 to 21
      /// qualifies. Any other press, or any press off PDA, resets the origin to -1.
      /// </summary>
      private void FormCouleurs_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
        const bool w = true;
        if ((fgeneral.Units.fgeneral.TPPDA() == w && LabelTitre.Visible == w)) {
          int b;
          int d;
          int i;
          int m;
          int n;
          int s;
          d = e.X;
          b = e.Y;
          i = LabelTitre.Top;
          m = LabelTitre.Top + LabelTitre.Height;
          if (b >= i && b <= m) {
            n = LabelTitre.Left;
            s = LabelTitre.Left + LabelTitre.Width;
            if (d >= n && d <= s) {
              Xorig = d;
              Yorig = b;
            } else {
              Xorig = -1;
              Yorig = -1;
            }
          } else {
            Xorig = -1;
            Yorig = -1;
          }
        } else {
          Xorig = -1;
          Yorig = -1;
        }
      } // FIN TFCouleurs.FormCouleursMouseDown

      /// <summary>
      /// Moves the form only when the shift exceeds 4 pixels on either axis, which filters jitter.
      /// Example: origin (10,5) and pointer (13,8) give a shift of 3,3, so nothing happens. Pointer
      /// (16,5) gives a shift of 6,0, so the form moves 6 pixels right. b and d hold the absolute
      /// shifts.
      /// </summary>
      private void FormCouleurs_MouseMove(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
        if ((Xorig != -1 && Yorig != -1)) {
          int b;
          int d;
          int i;
          int m;
          int n;
          int s;
          i = this.Left;
          m = this.Top;
          n = i + e.X - Xorig;
          s = m + e.Y - Yorig;
          b = n - i;
          d = s - m;
          if (b < 0) {
            b *= -1;
          }
          if (d < 0) {
            d *= -1;
          }
          if (b > 4 || d > 4) {
            this.Top = s;
            this.Left = n;
          }
        }//Fin IF
      }// FIN TFCouleurs.FormCouleursMouseMove

      private void FormCouleurs_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e) {
        Xorig = -1;
        Yorig = -1;
      }// FIN TFCouleurs.FormCouleurs.MouseUp

      private void PictureBoxFerme_Click(System.Object sender, System.EventArgs e) {
        // A click on the close box acts like Escape, so DialogResult becomes Cancel.
        DIALOGFERME((char)27);
      }// FIN TFCouleurs.PictureBoxFermeClick

      /// <summary>
      /// Draws three 1-pixel black frames: the form edge, a box across the top that is the title
      /// height plus 1, and a frame one pixel outside PanneauSaisie. Subtracting 1 from Width and
      /// Height keeps the right and bottom lines inside the client area.
      /// </summary>
      private void FormCouleurs_Paint(System.Object sender, System.Windows.Forms.PaintEventArgs e) {
        Graphics c;
        c = e.Graphics;
        // Bordure principale
        c.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);
        // Panneau titre
        c.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, LabelTitre.Height + 1);
        // Panneau saisie
        c.DrawRectangle(new Pen(Color.Black), PanneauSaisie.Left - 1, PanneauSaisie.Top - 1, PanneauSaisie.Width + 1, PanneauSaisie.Height + 1);
      }// FIN TFCouleurs.FormPaint

      private void FormCouleurs_Load(System.Object sender, System.EventArgs e) {
        const bool d = true;
        // On PDA, focus goes to the theme combo at load time. Any exception from Focus is stored
        // in the Delphi runtime's fx slot and then cleared, so it is dropped.
        if (fgeneral.Units.fgeneral.TPPDA() == d) {
          try {
            ComboBoxTheme.Focus();
          } catch (Exception fx) {
            Borland.Delphi.Units.System.fx = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
            Borland.Delphi.Units.System.fx = null;
          }
        }
      }// FIN TFCouleurs.FormCouleursLoad

      private void FormCouleurs_Activated(System.Object sender, System.EventArgs e) {
        const bool d = true;
        // Off PDA, the combo is focused on the first activation only; the flag is cleared before
        // focusing, so later activations leave focus where the user put it.
        if (VG_Fpremactivation == d) {
          VG_Fpremactivation = false;
          if (!fgeneral.Units.fgeneral.TPPDA()) {
            try {
              ComboBoxTheme.Focus();
            } catch (Exception fx) {
              Borland.Delphi.Units.System.fx = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
              Borland.Delphi.Units.System.fx = null;
            }
          }
        }
      }// FIN TFCouleurs.FormCouleursActivated

      private void ComboBoxTheme_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
        // TOUCHETESTE decides whether the key counts as handled; all five KeyDown handlers apply
        // the same test.
        e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
      }// FIN TFCouleurs.ComboBoxThemeKeyDown

      private void CheckBoxDegrade_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
        e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
      }// FIN TFCouleurs.CheckBoxDegradeKeyDown

      private void CheckBoxDegrade_Click(System.Object sender, System.EventArgs e) {
        const bool b = true;
        // Guarded by VG_Finit so setup does not write back. Afterwards it stores the choice in the
        // shared FCouleurs flag and pushes it to both menu buttons, so the preview updates at
        // once.
        if (VG_Finit != b) {
          FCouleurs.Units.FCouleurs.VG_GMenusGradientCour = CheckBoxDegrade.Checked;
          VG_FBouton1.Gradient = FCouleurs.Units.FCouleurs.VG_GMenusGradientCour;
          VG_FBouton2.Gradient = FCouleurs.Units.FCouleurs.VG_GMenusGradientCour;
        }
      }// FIN TFCouleurs.CheckBoxDegradeClick

      private void BtnInfo_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
        e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
      }// FIN TFCouleurs.BtnInfoKeyDown

      private void ListViewInfo_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
        e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
      }// FIN TFCouleurs.ListViewInfoKeyDown

      private void TextBoxInfo_KeyDown(System.Object sender, System.Windows.Forms.KeyEventArgs e) {
        e.Handled = fgeneral.Units.fgeneral.TOUCHETESTE((ushort)e.KeyValue);
      }// FIN TFCouleurs.TextBoxInfoKeyDown

      private void ListViewInfo_SelectedIndexChanged(System.Object sender, System.EventArgs e) {
        int i;
        // Shows column 2 of the first selected row in the bottom label; a result of 0 or less
        // leaves the label unchanged.
        i = fgeneral.Units.fgeneral.LISTVIEWPREMSELECT(ListViewInfo);
        if (i > 0) {
          LabelBasInfo.Text = fgeneral.Units.fgeneral.INFOLISTVIEW(ListViewInfo, 2, i);
        }
      }// FIN TFCouleurs.ListViewInfoSelectedIndexChanged

      internal void DIALOGFERME(char car) {
        // 1 maps to OK and 27 (Escape) to Cancel; any other character does nothing. Setting
        // DialogResult on a form shown with ShowDialog closes it.
        switch (car) {
          case (char)1:
            DialogResult = DialogResult.OK;
            break;
          case (char)27:
            DialogResult = DialogResult.Cancel;
            break;
        }
      }// FIN TFCouleurs.DialogFerme

      /// <summary>
      /// Call once before showing. posthemecourant must be -1 or a valid combo index, or the
      /// SelectedIndex setter throws ArgumentOutOfRangeException. With no caller, panneautop (30
      /// when not positive) goes to CENTRERFORM. With a caller, this form takes the caller's
      /// bounds, and every measure below is derived from that size.
      /// </summary>
      internal void CREERFORM(Form XformAppelante, int panneautop, int posthemecourant) {
        int e;
        int i;
        int @as;
        VG_Finit = true;
        // i is 0 when there is no theme table, which leaves the combo empty.
        i = FDeclar.Units.FDeclar.VG_GTabThemes != null ? FDeclar.Units.FDeclar.VG_GTabThemes.Length : 0;
        @as = 0;
        for (e = 0; e <= i - 1; e += 1) {
          // @as stays 0, so combo index equals table index; CHARGERTHEME and the selection handler
          // rely on this.
          FDeclar.TTheme m = FDeclar.Units.FDeclar.VG_GTabThemes[e + @as];
          ComboBoxTheme.Items.Add(m.nom);
        }
        // This raises SelectedIndexChanged, but VG_Finit is still true, so the handler skips; the
        // theme is applied explicitly at the end.
        ComboBoxTheme.SelectedIndex = posthemecourant;
        if (XformAppelante == null) {
          if (panneautop <= 0) {
            panneautop = 30;
          }
          fgeneral.Units.fgeneral.CENTRERFORM(this, XformAppelante, panneautop, -1);
        } else {
          this.Top = XformAppelante.Top;
          this.Left = XformAppelante.Left;
          this.Width = XformAppelante.Width;
          this.Height = XformAppelante.Height;
        }
        // Sample text height plus 2 gives the row height reused by the labels and the checkbox.
        Size size = fgeneral.Units.fgeneral.TAILLETEXTE("ESSAI", this.Font, true);
        size.Height += 2;
        // nouvelles Dimensions
        LabelTitre.Top = 1;
        LabelTitre.Left = 1;
        LabelTitre.Width = this.Width - 2;
        LabelTitre.Height = 20;
        LabelTitre.Text = " COULEURS";
        // Bouton fermeture
        fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);
        // Centres the close box vertically in the title label, then adds 1 for the border line.
        PictureBoxFerme.Top = (int)Borland.Delphi.Units.System.fz((LabelTitre.Height - PictureBoxFerme.Height) / (double)2) + 1;
        PictureBoxFerme.Left = this.Width - PictureBoxFerme.Width + 1 - 2;
        // Liste des themes //
        ComboBoxTheme.Top = LabelTitre.Top + LabelTitre.Height + 1 + 1;
        LabelTheme.Height = size.Height;
        LabelTheme.Top = ComboBoxTheme.Top + 4;
        LabelTheme.Text = "Thème :";
        LabelTheme.Width = fgeneral.Units.fgeneral.TAILLETEXTE(LabelTheme.Text, this.Font, true).Width + 2;
        LabelTheme.Left = 1;
        // The combo fills the space to the right of the label. Example: Width 214 and label width
        // 50 give 214-50-2-1 = 161, and Left = 214-1-161 = 52.
        ComboBoxTheme.Width = this.Width - LabelTheme.Width - 2 - LabelTheme.Left;
        ComboBoxTheme.Left = this.Width - 1 - ComboBoxTheme.Width;
        // PANELMENU //
        PanneauMenu.Top = ComboBoxTheme.Top + ComboBoxTheme.Height + 4;
        PanneauMenu.Left = 1;
        PanneauMenu.Width = this.Width - 2;
        // Boutons menu
        VG_FBouton1 = new ButtonE();
        VG_FBouton1.Text = "MENU A";
        VG_FBouton1.Width = fgeneral.Units.fgeneral.TAILLETEXTE(VG_FBouton1.Text, this.Font, true).Width + 50;
        VG_FBouton1.Top = 5;
        // Places two equal buttons so the side margins are a quarter of the free width. Example:
        // panel width 212 and button width 80 leave 52 free, so Left is 13 and button 2 sits at
        // 212-80-13 = 119, mirroring button 1.
        VG_FBouton1.Left = (int)Borland.Delphi.Units.System.fz((PanneauMenu.Width - 2 * VG_FBouton1.Width) / (double)4);
        VG_FBouton1.Height = 25;
        VG_FBouton1.NumeroVisible = true;
        VG_FBouton1.Numero = 1;
        VG_FBouton2 = new ButtonE();
        VG_FBouton2.Top = VG_FBouton1.Top;
        // Uses button 1's width because button 2's own width is assigned only afterwards.
        VG_FBouton2.Left = PanneauMenu.Width - VG_FBouton1.Width - VG_FBouton1.Left;
        VG_FBouton2.Text = "MENU B";
        VG_FBouton2.Width = VG_FBouton1.Width;
        VG_FBouton2.Height = VG_FBouton1.Height;
        VG_FBouton2.NumeroVisible = true;
        VG_FBouton2.Numero = 2;
        PanneauMenu.Controls.Add(VG_FBouton1);
        PanneauMenu.Controls.Add(VG_FBouton2);
        // Checkbox degradé
        CheckBoxDegrade.Height = size.Height + 4;
        CheckBoxDegrade.Left = VG_FBouton1.Left;
        CheckBoxDegrade.Top = VG_FBouton1.Top + VG_FBouton1.Height + 2;
        CheckBoxDegrade.Width = PanneauMenu.Width - CheckBoxDegrade.Left - 10;
        CheckBoxDegrade.Checked = FCouleurs.Units.FCouleurs.VG_GMenusGradientCour;
        // The panel ends exactly at the bottom of the checkbox.
        PanneauMenu.Height = CheckBoxDegrade.Top + CheckBoxDegrade.Height;
        // PANELSAISIE //
        PanneauSaisie.Top = PanneauMenu.Top + PanneauMenu.Height + 2;
        // The input panel takes the remaining height, leaving the 1-pixel border plus a 5-pixel
        // margin.
        PanneauSaisie.Height = this.Height - 1 - PanneauSaisie.Top - 5;
        PanneauSaisie.Left = 6;
        PanneauSaisie.Width = this.Width - 2 - 10;
        // Libellé bas
        LabelBasInfo.Text = "Libellé Info";
        LabelBasInfo.Height = size.Height;
        LabelBasInfo.Top = PanneauSaisie.Height - LabelBasInfo.Height;
        LabelBasInfo.Width = PanneauSaisie.Width;
        LabelBasInfo.Left = 0;
        // Bouton
        BtnInfo.Top = 5;
        BtnInfo.Left = 10;
        BtnInfo.Height = 25;
        BtnInfo.Text = "Bouton Action";
        BtnInfo.Width = fgeneral.Units.fgeneral.TAILLETEXTE(BtnInfo.Text, this.Font, true).Width + 10;
        LabelInfo.Text = "Info";
        LabelInfo.Left = BtnInfo.Left;
        LabelInfo.Width = fgeneral.Units.fgeneral.TAILLETEXTE(LabelInfo.Text, LabelInfo.Font, true).Width + 4;
        // Controls are stacked upward from the bottom label: the text box sits 5 above it, and the
        // list fills the gap between the button and the text box with 5-pixel spacing.
        // TextBoxInfo.Top must be set before LabelInfo and ListViewInfo read it.
        TextBoxInfo.Top = LabelBasInfo.Top - TextBoxInfo.Height - 5;
        TextBoxInfo.Width = PanneauSaisie.Width - LabelInfo.Width - LabelInfo.Left - 10;
        TextBoxInfo.Left = PanneauSaisie.Width - TextBoxInfo.Width - 10;
        LabelInfo.Top = TextBoxInfo.Top + 3;
        LabelInfo.Height = TextBoxInfo.Height;
        ListViewInfo.Top = BtnInfo.Top + BtnInfo.Height + 5;
        ListViewInfo.Height = TextBoxInfo.Top - ListViewInfo.Top - 5;
        ListViewInfo.Left = BtnInfo.Left;
        ListViewInfo.Width = PanneauSaisie.Width - 2 * BtnInfo.Left;
        // BeginUpdate/EndUpdate batch the column and row changes into a single redraw. The writes
        // come in pairs, a code in column 1 followed by a label in column 2, giving six sample
        // entries.
        ListViewInfo.BeginUpdate();
        ListViewInfo.Columns.Clear();
        ListViewInfo.Items.Clear();
        ListViewInfo.View = View.Details;
        ListViewInfo.FullRowSelect = true;
        fgeneral.Units.fgeneral.LISTVIEWAJOUTCOLONNE(ListViewInfo, "Code", 100, 0, true);
        fgeneral.Units.fgeneral.LISTVIEWAJOUTCOLONNE(ListViewInfo, "Libellé", 100, 0, false);
        ListViewInfo.HeaderStyle = ColumnHeaderStyle.None;
        fgeneral.Units.fgeneral.LISTVIEWAJUSTE(ListViewInfo, true);
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, true, 1, 1, "625845");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, false, 2, 1, "Exemple 6");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, true, 1, 1, "425781");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, false, 2, 1, "Exemple 5");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, true, 1, 1, "852152");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, false, 2, 1, "Exemple 4");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, true, 1, 1, "234532");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, false, 2, 1, "Exemple 3");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, true, 1, 1, "435678");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, false, 2, 1, "Exemple 2");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, true, 1, 1, "512458");
        fgeneral.Units.fgeneral.ECRITINFOLISTVIEW(ListViewInfo, false, 2, 1, "Exemple 1");
        ListViewInfo.EndUpdate();
        // Applies the starting theme only now, once VG_FBouton1/2 exist; an earlier call would hit
        // null buttons.
        CHARGERTHEME(posthemecourant);
        // Retour en 1ere ligne
        fgeneral.Units.fgeneral.FORMTOP(this, true);
        // From here on, combo and checkbox events apply their changes.
        VG_Finit = false;
      }// FIN TFCouleurs.CreerForm

      /// <summary>
      /// An out-of-range position, or a missing table, changes nothing. Entry 0 uses the launch
      /// background VG_GGeneralFondLancement when that colour is not Color.Empty; every other entry
      /// uses its GeneralFond. The chosen colour is shared by the form and the menu area so they
      /// blend.
      /// </summary>
      internal void CHARGERTHEME(int postheme) {
        FDeclar.TTheme Teme0;
        Color col;
        if (postheme >= 0 && postheme <= (FDeclar.Units.FDeclar.VG_GTabThemes != null ? FDeclar.Units.FDeclar.VG_GTabThemes.Length : 0) - 1) {
          Teme0 = FDeclar.Units.FDeclar.VG_GTabThemes[postheme];
          // Dernier theme custom
          if (postheme == 0) {
            if (FDeclar.Units.FDeclar.VG_GGeneralFondLancement != Color.Empty) {
              col = FDeclar.Units.FDeclar.VG_GGeneralFondLancement;
            } else {
              col = Teme0.GeneralFond;
            }
          } else {
            col = Teme0.GeneralFond;
          }
          this.BackColor = col;
          // Panel Titre
          LabelTitre.BackColor = Teme0.TitreFond;
          LabelTitre.ForeColor = Teme0.TitreCol;
          // Menus
          VG_FBouton1.NumeroColor = Teme0.MenusLabelCol;
          // The gradient comes from the shared flag, not from the theme.
          VG_FBouton1.Gradient = FCouleurs.Units.FCouleurs.VG_GMenusGradientCour;
          VG_FBouton1.FondColor = Teme0.MenusFond;
          VG_FBouton2.NumeroColor = Teme0.MenusLabelCol;
          VG_FBouton2.Gradient = FCouleurs.Units.FCouleurs.VG_GMenusGradientCour;
          VG_FBouton2.FondColor = Teme0.MenusFond;
          // Panneaux menus
          LabelTheme.BackColor = col;
          PanneauMenu.BackColor = col;
          CheckBoxDegrade.BackColor = col;
          // Panneaux saisies
          PanneauSaisie.BackColor = Teme0.SaisiesFond;
          // Controles
          LabelInfo.BackColor = Teme0.SaisiesFond;
          LabelBasInfo.BackColor = Teme0.SaisiesFond;
          ListViewInfo.BackColor = Teme0.InputFond;
          TextBoxInfo.BackColor = Teme0.InputFond;
          ComboBoxTheme.BackColor = Teme0.InputFond;
          BtnInfo.BackColor = Teme0.SaisiesBoutons;
        }
      }// FIN TFCouleurs.ChargerTheme

      private void FormCouleurs_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e) {
        // KeyPreview is not set, so the focused control receives Escape first; each control's
        // KeyPress handler repeats this check, and this one covers the form itself.
        if ((int)e.KeyChar == 27) {
          e.Handled = true;
          DIALOGFERME((char)27);
        }
      }// FIN TFCouleurs.FormCouleurs_KeyPress

      private void ComboBoxTheme_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e) {
        if ((int)e.KeyChar == 27) {
          e.Handled = true;
          DIALOGFERME((char)27);
        }
      }// FIN TFCouleurs.ComboBoxTheme_KeyPress

      private void BtnInfo_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e) {
        if ((int)e.KeyChar == 27) {
          e.Handled = true;
          DIALOGFERME((char)27);
        }
      }// FIN TFCouleurs.BtnInfo_KeyPress

      private void ListViewInfo_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e) {
        if ((int)e.KeyChar == 27) {
          e.Handled = true;
          DIALOGFERME((char)27);
        }
      }// FIN TFCouleurs.ListViewInfo_KeyPress

      private void TextBoxInfo_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e) {
        if ((int)e.KeyChar == 27) {
          e.Handled = true;
          DIALOGFERME((char)27);
        }
      }// FIN TFCouleurs.TextBox_KeyPress

      private void CheckBoxDegrade_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e) {
        if ((int)e.KeyChar == 27) {
          e.Handled = true;
          DIALOGFERME((char)27);
        }
      }// FIN TFCouleurs.CheckBox_KeyPress

        private void ComboBoxTheme_SelectedIndexChanged(System.Object sender, System.EventArgs e) {
            const bool b = true;
            // Skipped during setup. Afterwards it records the chosen name and reapplies the theme
            // using the combo index, which equals the table index.
            if (VG_Finit != b) {
                VG_FNomThemeFinal = ComboBoxTheme.Text;
                CHARGERTHEME(ComboBoxTheme.SelectedIndex);
            }
        }// FIN TFCouleurs.ComboBoxThemeSelectedIndexChanged
    }
    
    #endregion
}
