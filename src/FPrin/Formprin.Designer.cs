using System.Drawing;
using System.Windows.Forms;

namespace FPrin
{
	/// <summary>
	/// Contrôles de la fenêtre principale. Tailles et positions définitives : INITIALISEFORM.
	/// </summary>
	public partial class Formprin : Form
	{
		private System.ComponentModel.IContainer components = null;
		internal Panel Panneaumenu;
		internal Panel PanneauPollcom;
		internal Label LabelInfoHaut;
		internal Label LabelLectureIni;
		internal Label LabelInfoBas;
		internal Label LabelCompteurPollcom;
		internal Label LabelInfoPollcom;
		internal Label LabelEnCoursPollcom;
		internal Button BtnArretPollcom;
		internal ProgressBar ProgressBarCompteurPollcom;
		internal PictureBox PictureBoxDossier;
		internal PictureBox PictureBoxLancement;
		internal Label LabelFont;
		internal Timer TimerLance;
		internal Timer TimerToucheStop;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			Panneaumenu = new Panel();
			PanneauPollcom = new Panel();
			LabelInfoHaut = new Label();
			LabelLectureIni = new Label();
			LabelInfoBas = new Label();
			LabelCompteurPollcom = new Label();
			LabelInfoPollcom = new Label();
			LabelEnCoursPollcom = new Label();
			BtnArretPollcom = new Button();
			ProgressBarCompteurPollcom = new ProgressBar();
			PictureBoxDossier = new PictureBox();
			PictureBoxLancement = new PictureBox();
			LabelFont = new Label();
			TimerLance = new Timer(components);
			TimerToucheStop = new Timer(components);
			PanneauPollcom.SuspendLayout();
			SuspendLayout();
			// Panneaumenu : titre et boutons du menu (TITREMENUINIT / BOUTONSMENUINIT)
			Panneaumenu.Location = new Point(0, 0);
			Panneaumenu.Size = new Size(240, 260);
			Panneaumenu.Visible = false;
			// PanneauPollcom : suivi des transmissions, à la place du menu
			PanneauPollcom.Controls.Add(LabelEnCoursPollcom);
			PanneauPollcom.Controls.Add(BtnArretPollcom);
			PanneauPollcom.Controls.Add(LabelCompteurPollcom);
			PanneauPollcom.Controls.Add(ProgressBarCompteurPollcom);
			PanneauPollcom.Controls.Add(LabelInfoPollcom);
			PanneauPollcom.Location = new Point(1, 1);
			PanneauPollcom.Size = new Size(238, 292);
			LabelEnCoursPollcom.Size = new Size(230, 20);
			LabelEnCoursPollcom.TextAlign = ContentAlignment.MiddleCenter;
			BtnArretPollcom.Size = new Size(160, 30);
			BtnArretPollcom.Text = "Arrêt";
			BtnArretPollcom.Visible = false;
			BtnArretPollcom.Click += new System.EventHandler(BtnArretPollcom_Click);
			LabelCompteurPollcom.Size = new Size(230, 20);
			LabelCompteurPollcom.TextAlign = ContentAlignment.MiddleCenter;
			ProgressBarCompteurPollcom.Size = new Size(160, 12);
			LabelInfoPollcom.Size = new Size(230, 60);
			LabelInfoPollcom.TextAlign = ContentAlignment.MiddleCenter;
			// Bandeau haut, lecture des paramètres, logo de lancement
			LabelInfoHaut.Location = new Point(5, 10);
			LabelInfoHaut.Size = new Size(230, 20);
			LabelInfoHaut.TextAlign = ContentAlignment.MiddleCenter;
			LabelLectureIni.Location = new Point(5, 30);
			LabelLectureIni.Size = new Size(230, 60);
			LabelLectureIni.TextAlign = ContentAlignment.MiddleCenter;
			PictureBoxLancement.Size = new Size(223, 86);
			// Bas de fenêtre : information et dossier
			LabelInfoBas.Location = new Point(5, 270);
			LabelInfoBas.Size = new Size(210, 20);
			PictureBoxDossier.Size = new Size(16, 16);
			// LabelFont : police de référence, jamais affiché
			LabelFont.Visible = false;
			TimerLance.Tick += new System.EventHandler(TimerLance_Tick);
			TimerToucheStop.Tick += new System.EventHandler(TimerToucheStop_Tick);
			// Formprin
			ClientSize = new Size(240, 294);
			Controls.Add(Panneaumenu);
			Controls.Add(PanneauPollcom);
			Controls.Add(LabelInfoHaut);
			Controls.Add(LabelLectureIni);
			Controls.Add(PictureBoxLancement);
			Controls.Add(LabelInfoBas);
			Controls.Add(PictureBoxDossier);
			Controls.Add(LabelFont);
			BackColor = Color.White;
			FormBorderStyle = FormBorderStyle.FixedSingle;
			MaximizeBox = false;
			Name = "Formprin";
			Load += new System.EventHandler(Formprin_Load);
			PanneauPollcom.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
