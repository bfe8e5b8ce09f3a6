using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using D = FDeclar.Units.FDeclar;
using P = Fproprietes.Units.Fproprietes;
using static StockInPDA.Tests.BoxDriver;
using static StockInPDA.Tests.BoxSuite;

namespace StockInPDA.Tests
{
    /// <summary>The Outils menu, A propos and Quitter, each run from the main window as the
    /// program starts it (Load, TimerLance), by keys under Xvfb. The main window is shown as
    /// Application.Run shows it; each menu key is the first step of a BoxDriver run whose further
    /// steps drive the box it opens, and the run ends once the program is back at its menu.</summary>
    [Collection("Gui")]
    public class ToolsTests : IDisposable
    {
        FPrin.Formprin f;

        public void Dispose()
        {
            if (f != null && !f.IsDisposed) f.Close();
            Pump(200);
        }

        /// <summary>Starts the main window (at the root menu, as a new process would) and waits
        /// (at most 10 s) for it to be drawn; then opens the menus given by their digit.</summary>
        void Start(params string[] menus)
        {
            NewStart();
            f = new FPrin.Formprin();
            f.Show();
            for (int i = 0; i < 50 && Buttons(f).Length == 0; i++) Pump(200);
            foreach (string m in menus) { Activate(f); Keys(m); }
        }

        /// <summary>Presses key on the main window, then drives the box it opens with the steps
        /// given; returns when the program is back at its menu. A box is closed by a click on its
        /// button (or as its close box does), which returns at once.</summary>
        void Menu(string key, params Action[] box)
        {
            bool fin = false;
            var steps = new System.Collections.Generic.List<Action> { () => Keys(key) };
            steps.AddRange(box.Take(box.Length - 1));
            steps.Add(() => { box[box.Length - 1](); fin = true; });
            Run(() => { for (int i = 0; i < 300 && !fin; i++) Pump(100); }, steps.ToArray());
        }


        [Fact]
        public void CommunicationValiderWritesTheParFile()
        {
            D.INITDECLAR();
            string par = Fic(D.VG_GNomFicPar);
            File.Delete(par);
            try
            {
                Start("4");
                Menu("1", () => { Find<NumericUpDown>("NumStation").Value = 42; Click("btnvalider"); });
                Assert.Contains("Numstat=42", File.ReadAllLines(par));
            }
            finally { File.Delete(par); }
        }

        [Fact]
        public void DateBoxComesBackToTheMenu()
        {
            Start("4");
            decimal jour = 0;
            Menu("2", () => { jour = Find<NumericUpDown>("NumericUpDownJour").Value; Click("BtnOk"); });
            string apres = f.Panneaumenu.Controls.OfType<FBoutons.ButtonE>().FirstOrDefault(b => b.Focused)?.Text;
            Assert.Equal(DateTime.Now.Day, (int)jour);
            Assert.Equal("Date et heure", apres);
        }

        [Fact]
        public void KeyCodesAndTerminalInformationShow()
        {
            Start("4");
            string code = null, materiel = null;
            // Each closed as by its close box.
            Menu("3", () => { Keys("a"); code = Find<Label>("LabelCode").Text; ((FTouches.FormTouches)Top()).DIALOGFERME((char)27); });
            Menu("4", () => { materiel = Find<TextBox>("TextBox4texte").Text; ((FboitesDiverses.FormBoitesDiverses)Top()).DIALOGFERME((char)27); });
            Assert.Equal("Code Touche = 65", code);
            Assert.Contains("TP=0=Device Non WinCE", materiel);
        }

        [Fact]
        public void ThemeChosenColoursTheMenu()
        {
            string mem = Fic("StockInPDA_Theme.Mem");
            byte[] avant = File.Exists(mem) ? File.ReadAllBytes(mem) : null;
            string choisi = null, prop = null;
            System.Drawing.Color fond = default;
            int err = 0;
            try
            {
                // A settings dialog: under Configuration, Paramètres (saved on leaving Configuration).
                Start("2", "7");
                Menu("7", () => { Keys("{DOWN}"); choisi = Find<ComboBox>("ComboBoxTheme").Text; ((FCouleurs.FormCouleurs)Top()).DIALOGFERME((char)27); });
                fond = f.Panneaumenu.BackColor;
                prop = P.OBJET_LITVALEURPROPRIETESTRING("Prop_ThemeCourant", ref err);
            }
            finally { if (avant != null) File.WriteAllBytes(mem, avant); }
            Assert.NotEqual("Thème par défaut", choisi);
            Assert.Equal(choisi, prop);
            Assert.Equal(D.RECHERCHEUNTHEME(choisi, ref err).GeneralFond, fond);
        }

        [Fact]
        public void SignatureTestCountsThePointsDrawn()
        {
            Start("4");
            string info = null, titre = null;
            Menu("6", () =>
            {
                info = Find<Label>("Labelinfo").Text;
                var p = Find<Control>("PictureBoxSignature").PointToScreen(new System.Drawing.Point(10, 10));
                Xdotool("mousemove " + p.X + " " + p.Y + " mousedown 1");
                for (int i = 0; i < 8; i++) { Pump(60); Xdotool("mousemove_relative -- 6 " + (i % 2 == 0 ? 3 : -2)); }
                Xdotool("mouseup 1");
                Pump(300);
                titre = Find<Label>("LabelTitre").Text;
                Click("BtnAnnuler");
            });
            Assert.StartsWith("Sensibilité=0\nNbre de Points Mini=40\nNbre de Points Maxi=400", info);
            Assert.Matches("^Nb Points=([3-9]|[1-9][0-9]+)$", titre.Trim());
        }

        [Fact]
        public void BarcodeTestShowsTheTypedCodeUntilCancelled()
        {
            Start("4");
            string lu = null;
            bool fermee = false, encore = false;
            // Should Annuler not end the test (before the fix a cancelled read came back as an
            // empty code and the boxes came round for ever), the read box shown again is given
            // "\0" to end it: no hang.
            var sortie = new Timer { Interval = 50 };
            sortie.Tick += (s, e) =>
            {
                var q = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen;
                if (!q.Visible) { fermee = true; return; }
                if (!fermee) return;
                encore = true;
                q.VG_FTexteSaisi = "\0";
                q.DialogResult = DialogResult.OK;
            };
            try
            {
                Menu("5",
                    () => Keys("3760123456789"),
                    () => Click("BtnOk"),
                    () => { lu = Find<Label>("Label1Info").Text; Click("Btn1Ok"); },
                    () => { Click("BtnAnnuler"); sortie.Start(); });
            }
            finally { sortie.Dispose(); }
            Form apres = Top();
            Assert.StartsWith("3760123456789\n\nType : ", lu);
            // Annuler ended the test: the main window is on top again.
            Assert.False(encore);
            Assert.Same(f, apres);
        }

        [Fact]
        public void LicenceIsReportedActiveOffTheHandheld()
        {
            Start("4");
            string licence = null;
            Menu("7", () => { licence = Find<Label>("Label1Info").Text; Click("Btn1Ok"); });
            // No licence box and no key: the desktop branch only reports the licence active.
            Assert.Equal("Emulation PC\n\nLicence active", licence);
        }

        [Fact]
        public void AboutShowsAndQuitConfirmedCloses()
        {
            Start();
            string apropos = null, parZero = null, question = null;
            Menu("5", () => { apropos = Find<Label>("Label1Info").Text; Click("Btn1Ok"); });
            Menu("0", () => { parZero = Find<Label>("Label1Info").Text; Click("Btn1Ok"); });
            Menu("6", () => { question = Find<Label>("Label1Info").Text; Click("Btn1Annuler"); });
            bool apresNon = f.Visible;
            Menu("6", () => Click("Btn1Ok"));
            Pump(200);
            Assert.StartsWith("STOCK-in PDA (c) V1.08 03/03/2017", apropos);
            Assert.Equal(apropos, parZero);
            Assert.Equal("Quitter STOCK-in PDA ?", question);
            Assert.True(apresNon);
            Assert.True(f.IsDisposed);
        }
    }
}
