/*
 * A borderless Windows Forms dialog that shows the key code and the Alt, Ctrl and Shift state of
 * each key pressed in its text box. The caller builds it, calls CREERFORM to apply the shared
 * colours from FTouches.Units.FTouches and to position it, then shows it. The user drags the form
 * by its title label, tracked through the shared Xorig/Yorig fields; which mouse path is active
 * depends on fgeneral.Units.fgeneral.TPPDA(). Clicking the red close box goes through DIALOGFERME,
 * which sets DialogResult to Cancel.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FTouches
{
    using Borland.Delphi;
    [Borland.Delphi.TUnitName("FTouches")]
    public class FormTouches : System.Windows.Forms.Form
    {
        #region Designer
        private System.ComponentModel.Container Components;
        private System.Windows.Forms.Label LabelTitre;
        private System.Windows.Forms.PictureBox PictureBoxFerme;
        private System.Windows.Forms.TextBox TextboxTexte;
        private System.Windows.Forms.Label LabelACS;
        private System.Windows.Forms.Label LabelInfos;
        private System.Windows.Forms.Label LabelCode;


        private void InitializeComponent()
        {
            this.LabelTitre = new System.Windows.Forms.Label();
            this.PictureBoxFerme = new System.Windows.Forms.PictureBox();
            this.TextboxTexte = new System.Windows.Forms.TextBox();
            this.LabelACS = new System.Windows.Forms.Label();
            this.LabelInfos = new System.Windows.Forms.Label();
            this.LabelCode = new System.Windows.Forms.Label();
            this.SuspendLayout();
            this.LabelTitre.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(0)), ((int)(0)), ((int)(255)));
            this.LabelTitre.ForeColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)), ((int)(255)));
            this.LabelTitre.Location = new System.Drawing.Point(8, 8);
            this.LabelTitre.Name = "LabelTitre";
            this.LabelTitre.Size = new System.Drawing.Size(192, 20);
            this.LabelTitre.TabIndex = 11;
            this.LabelTitre.Text = "LabelTitre";
            this.LabelTitre.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseUp);
            this.LabelTitre.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseMove);
            this.LabelTitre.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LabelTitre_MouseDown);
            // 
            // PictureBoxFerme
            // 
            this.PictureBoxFerme.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(0)), ((int)(0)));
            this.PictureBoxFerme.Location = new System.Drawing.Point(176, 16);
            this.PictureBoxFerme.Name = "PictureBoxFerme";
            this.PictureBoxFerme.Size = new System.Drawing.Size(16, 8);
            this.PictureBoxFerme.TabIndex = 12;
            this.PictureBoxFerme.TabStop = false;
            this.PictureBoxFerme.Click += new System.EventHandler(this.PictureBoxFerme_Click);
            // 
            // TextboxTexte
            // 
            this.TextboxTexte.BackColor = System.Drawing.Color.FromArgb(((int)(255)), ((int)(255)), ((int)(248)), ((int)(220)));
            this.TextboxTexte.Location = new System.Drawing.Point(8, 56);
            this.TextboxTexte.Name = "TextboxTexte";
            this.TextboxTexte.Size = new System.Drawing.Size(192, 22);
            this.TextboxTexte.TabIndex = 13;
            this.TextboxTexte.Text = "TextBoxTexte";
            this.TextboxTexte.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextboxTexte_KeyDown);
            // 
            // LabelACS
            // 
            this.LabelACS.Location = new System.Drawing.Point(8, 110);
            this.LabelACS.Name = "LabelACS";
            this.LabelACS.Size = new System.Drawing.Size(192, 24);
            this.LabelACS.TabIndex = 14;
            this.LabelACS.Text = "LabelACS";
            this.LabelACS.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LabelInfos
            // 
            this.LabelInfos.Location = new System.Drawing.Point(13, 136);
            this.LabelInfos.Name = "LabelInfos";
            this.LabelInfos.Size = new System.Drawing.Size(184, 88);
            this.LabelInfos.TabIndex = 15;
            this.LabelInfos.Text = "Cet écran vous permet de récuperer les Codes Touches du clavier pour les  assigner" +
                " ensuite en définition de Touches";
            this.LabelInfos.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LabelCode
            // 
            this.LabelCode.Location = new System.Drawing.Point(8, 88);
            this.LabelCode.Name = "LabelCode";
            this.LabelCode.Size = new System.Drawing.Size(192, 16);
            this.LabelCode.TabIndex = 16;
            this.LabelCode.Text = "LabelCode";
            // 
            // FormTouches
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 15);
            this.ClientSize = new System.Drawing.Size(214, 230);
            this.ControlBox = false;
            this.Controls.Add(this.LabelCode);
            this.Controls.Add(this.LabelInfos);
            this.Controls.Add(this.LabelACS);
            this.Controls.Add(this.TextboxTexte);
            this.Controls.Add(this.PictureBoxFerme);
            this.Controls.Add(this.LabelTitre);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTouches";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Touches";
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.FormTouches_MouseDown);
            this.Load += new System.EventHandler(this.FormTouches_Load);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.FormTouches_MouseUp);
            this.Activated += new System.EventHandler(this.FormTouches_Activated);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.FormTouches_Paint);
            this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.FormTouches_MouseMove);
            this.ResumeLayout(false);
        }
        #endregion
        //---------------------------------------------------------------------------

        #region  Gestion Deplacemente PanelTop
        internal int Xorig;
        /// <summary>
        /// Xorig and Yorig hold the press point of a drag; -1 in both means no drag is in progress,
        /// and every mouse-up resets them to that.
        /// </summary>
        internal int Yorig;
        /// <summary>
        /// True while the constructor and CREERFORM run; CREERFORM sets it back to false as its
        /// last step.
        /// </summary>
        internal bool VG_Finit;
        /// <summary>
        /// Starts true in the constructor so the Activated handler does its work only on the first
        /// activation.
        /// </summary>
        internal bool VG_Fpremactivation;

        //---------------------------------------------------------------------------
        private void FormTouches_Load(object sender, System.EventArgs e)
        {
            // When TPPDA() returns true, focus goes to the text box at load; otherwise the
            // Activated handler does it.
            if (fgeneral.Units.fgeneral.TPPDA() == true)
                this.TextboxTexte.Focus();
        }
        //---------------------------------------------------------------------------
        private void FormTouches_Activated(object sender, System.EventArgs e)
        {
            // Later activations skip this block because the flag is cleared on the first one.
            if (VG_Fpremactivation == true)
            {
                VG_Fpremactivation = false;
                if (fgeneral.Units.fgeneral.TPPDA() == false)
                    this.TextboxTexte.Focus();
            }
        }
        //------------------------------------------------------------------------------
        private void FormTouches_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // This form-level drag only runs when MouseDown on the form recorded an origin inside
            // the title label's bounds.
            if (Xorig != -1 && Yorig != -1)
            {
                int x1, y1, w, h, ecartX, ecartY;
                int VarTop, VarLeft;
                x1 = this.Left;
                y1 = this.Top;
                // Worked example: Left=100, Top=50, origin (10,5), mouse at (13,6) gives ecartX=3
                // and ecartY=1, so the form does not move; mouse at (20,6) gives ecartX=10, and
                // the form moves to Left=110, Top=51.
                VarTop = y1 + e.Y - Yorig;
                VarLeft = x1 + e.X - Xorig;
                ecartX = VarLeft - x1;
                ecartY = VarTop - y1;
                if (ecartX < 0)
                    ecartX *= -1;
                if (ecartY < 0)
                    ecartY *= -1;
                if (ecartX > 4 || ecartY > 4)           //Mettre un ecart valable pour la desynchonisation des événements
                {
                    this.Top = VarTop;
                    this.Left = VarLeft;
                }
            }
        }
        //------------------------------------------------------------------------------
        private void FormTouches_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Xorig = -1;
            Yorig = -1;
        }
        //------------------------------------------------------------------------------
        private void FormTouches_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // A form-level drag can start only when TPPDA() returns true and the title label is
            // visible. Every other case clears the origin, so a stale origin from an earlier drag
            // cannot move the form.
            if (fgeneral.Units.fgeneral.TPPDA() == true && this.LabelTitre.Visible == true)
            {
                int posX, posY, debTop, finTop, debLeft, finLeft;
                posX = e.X;
                posY = e.Y;
                debTop = this.LabelTitre.Top;
                finTop = this.LabelTitre.Top + this.LabelTitre.Height;
                // The bounds test is inclusive on both edges and uses form-relative coordinates,
                // which match the label's Top/Left.
                if (posY >= debTop && posY <= finTop)
                {
                    debLeft = this.LabelTitre.Left;
                    finLeft = this.LabelTitre.Left + this.LabelTitre.Width;
                    if (posX >= debLeft && posX <= finLeft)
                    {
                        Xorig = posX;
                        Yorig = posY;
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
        //------------------------------------------------------------------------------
        private void LabelTitre_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            Xorig = -1;
            Yorig = -1;
        }
        //------------------------------------------------------------------------------
        private void LabelTitre_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The label-level drag only applies when TPPDA() returns false, and it moves the form
            // on every event with no threshold.
            if (fgeneral.Units.fgeneral.TPPDA() == false)
            {
                if (Xorig != -1 && Yorig != -1)
                {
                    int x1, y1, VarTop, VarLeft;
                    x1 = this.Left;
                    y1 = this.Top;
                    // e.X/e.Y and the origin are both relative to the label, so their difference
                    // is the mouse travel, added to the form's position.
                    VarTop = y1 + e.Y - Yorig;
                    VarLeft = x1 + e.X - Xorig;
                    this.Left = VarLeft;
                    this.Top = VarTop;
                }
            }
        }
        //------------------------------------------------------------------------------
        private void LabelTitre_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Records the press point whatever TPPDA() returns. The move handler is what decides
            // whether the drag applies.
            Xorig = e.X;
            Yorig = e.Y;
        }
        #endregion
        //------------------------------------------------------------------------------
        private void FormTouches_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            // Draws a one-pixel black frame around the form, then a second frame around the title
            // band. Its height is LabelTitre.Height + 1, so it encloses the label placed at Top=1.
            Graphics gr = e.Graphics;
            // Rectangle de fond de l'écran
            gr.DrawRectangle(new Pen(Color.Black), 0, 0, this.Width - 1, this.Height - 1);
            // Rectangle du titre
            gr.DrawRectangle(new Pen(Color.Black), 0, 0, (this.Width - 1), (LabelTitre.Height + 1));
        }
        //------------------------------------------------------------------------------
        private void PictureBoxFerme_Click(object sender, System.EventArgs e)
        {
            // Character 27 makes DIALOGFERME set DialogResult to Cancel.
            DIALOGFERME((char)27);
        }
        //------------------------------------------------------------------------------
        private void TextboxTexte_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Every key press overwrites both labels, so they always show the most recent key
            // only.
            string varAlt;
            string varCtrl;
            string varShift;
            int varCode;
            if (e.Alt == true)
                varAlt = "Alt=Oui";
            else
                varAlt = "Alt=Non";
            if (e.Control == true)
                varCtrl = "Ctrl=Oui";
            else
                varCtrl = "Ctrl=Non";
            if (e.Shift == true)
                varShift = "Shift=Oui";
            else
                varShift = "Shift=Non";
            LabelACS.Text = varAlt + " - " + varCtrl + " - " + varShift;
            // KeyCode carries the key without its modifier flags. For example, Shift+A shows
            // "Alt=Non - Ctrl=Non - Shift=Oui" and "Code Touche = 65".
            varCode = (int)e.KeyCode;        //Transformation en integer
            LabelCode.Text = "Code Touche = " + varCode.ToString();
        }
        //------------------------------------------------------------------------------
        protected override void Dispose(bool Disposing)
        {
            // Components is disposed only on an explicit Dispose, not on finalisation, and is
            // null-checked before use.
            if (Disposing)
            {
                if (Components != null)
                    Components.Dispose();
            }
            base.Dispose(Disposing);
        }
        //------------------------------------------------------------------------------
        internal void DIALOGFERME(char car)
        {
            // Character 1 maps to OK and character 27 to Cancel. Any other character leaves
            // DialogResult unchanged. When the form is shown with ShowDialog, setting DialogResult
            // closes it.
            switch (car)
            {
                case (char)1:
                    this.DialogResult = System.Windows.Forms.DialogResult.OK;
                    break;
                case (char)27:
                    this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
                    break;
            }
        }
        #region  Gestion du Form
        internal void CREERFORM(System.Windows.Forms.Form XformAppelante, int panneautop)
        {
            VG_Finit = true;
            // A static Color field left unset equals Color.Empty, so each colour falls back to the
            // designer value (cornsilk input, blue title, white title text) unless the shared
            // field was assigned.
            if (FTouches.Units.FTouches.VG_GInputBackColor == System.Drawing.Color.Empty)
                this.TextboxTexte.BackColor = Color.FromArgb(((int)(255)), ((int)(255)), ((int)(248)), ((int)(220)));
            else
                this.TextboxTexte.BackColor = FTouches.Units.FTouches.VG_GInputBackColor;
            if (FTouches.Units.FTouches.VG_GTitreBackColor == System.Drawing.Color.Empty)
                this.LabelTitre.BackColor = Color.FromArgb(((int)(255)), ((int)(0)), ((int)(0)), ((int)(255)));
            else
                this.LabelTitre.BackColor = FTouches.Units.FTouches.VG_GTitreBackColor;
            if (FTouches.Units.FTouches.VG_GTitreColor == System.Drawing.Color.Empty)
                this.LabelTitre.ForeColor = Color.FromArgb(((int)(255)), ((int)(255)), ((int)(255)), ((int)(255)));
            else
                this.LabelTitre.ForeColor = FTouches.Units.FTouches.VG_GTitreColor;
            // Fixer la position verticale du panneau du haut
            if (panneautop <= 0)
                panneautop = 30;
            // Appeler la fonction de centrage horizontal et vertical
            fgeneral.Units.fgeneral.CENTRERFORM(this, XformAppelante, panneautop, -1);
            // Afficher en haut le Panel d'affichage du form
            fgeneral.Units.fgeneral.FORMTOP(this, true);
            // Cleared only after centring and bringing the form to the top have finished.
            VG_Finit = false;
        }
        //------------------------------------------------------------------------------
        public FormTouches()
        {
            // The layout set here replaces the designer positions. Each control is stacked below
            // the previous one, and widths derive from the 214-pixel form width.
            InitializeComponent();

            VG_Finit = true;
            VG_Fpremactivation = true;
            this.AutoScale = false;
            Xorig = -1;
            Yorig = -1;
            this.Text = " ";
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Width = 214;
            this.Height = 230;
            // INIT DE Labeltitre
            LabelTitre.Top = 1;
            LabelTitre.Left = 1;
            LabelTitre.Width = this.Width - 2;
            LabelTitre.Height = 20;            //Doit toujours être défini sinon erreur avec l'affichage du croix
            LabelTitre.Text = " CODES TOUCHES CLAVIER";
            // INIT DE PictureBoxFerme
            fgeneral.Units.fgeneral.BOITEBTN(PictureBoxFerme, 8, 1, 0);            //Intialisation du bouton de fermeture du form
            // Centres the close box vertically in the 20-pixel title band, one pixel lower, using
            // the height left by BOITEBTN.
            PictureBoxFerme.Top = (int)Borland.Delphi.Units.System.fz((LabelTitre.Height - PictureBoxFerme.Height) / 2.0) + 1;
            // Puts the close box's right edge one pixel inside the form's right edge: Left = 214 -
            // width - 1.
            PictureBoxFerme.Left = this.Width - PictureBoxFerme.Width + 1 - 2;
            TextboxTexte.Text = "";
            LabelCode.Text = "Appuyez sur une touche ...";
            LabelACS.Text = "";
            TextboxTexte.Width = this.Width - 9;
            // With Width=214 the text box is 205 wide, so this passes 4.5 to fz to centre it.
            TextboxTexte.Left = (int)Borland.Delphi.Units.System.fz((this.Width - TextboxTexte.Width) / 2.0);
            // The text box sits 20 pixels below the title's bottom: 1 + 20 + 20 = 41.
            TextboxTexte.Top = (int)(LabelTitre.Top + LabelTitre.Height + 20);
            LabelCode.Width = TextboxTexte.Width;
            LabelCode.Left = TextboxTexte.Left;
            // With the designer text box height of 22, LabelCode.Top is 41 + 22 + 10 = 73.
            // LabelACS then follows at 103 and LabelInfos at 143.
            LabelCode.Top = (int)(TextboxTexte.Top + TextboxTexte.Height + 10);
            LabelCode.Height = 30;
            LabelACS.Width = TextboxTexte.Width;
            LabelACS.Left = TextboxTexte.Left;
            LabelACS.Top = (int)(LabelCode.Top + LabelCode.Height);
            LabelACS.Height = 40;
            LabelInfos.Width = TextboxTexte.Width;
            LabelInfos.Left = TextboxTexte.Left;
            LabelInfos.Top = (int)(LabelACS.Top + LabelACS.Height);
            // LabelInfos fills the rest of the form minus one pixel for the frame drawn in Paint,
            // for example 230 - 143 - 1 = 86.
            LabelInfos.Height = (int)(this.Height - LabelInfos.Top - 1);
        }
        #endregion
    }
}
