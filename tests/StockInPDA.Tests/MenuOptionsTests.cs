using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using D = FDeclar.Units.FDeclar;
using P = Fproprietes.Units.Fproprietes;
using static StockInPDA.Tests.BoxDriver;
using static StockInPDA.Tests.JobFichiers;

namespace StockInPDA.Tests
{
    /// <summary>The program's files beside it for a transfer job: a settings file written by its
    /// own writer, data files of records made by its own field formatter, and a parameter file
    /// pointing at a PollcomServer stand-in started on a free port; all removed afterwards.</summary>
    sealed class JobFichiers : IDisposable
    {
        public readonly string Rep;
        public readonly string Srv = Path.Combine(Path.GetTempPath(), "job-" + Guid.NewGuid().ToString("N"));
        readonly PollTests.Serveur serveur;

        public JobFichiers(params string[] proprietes)
        {
            NewStart();
            D.INITDECLAR();
            Rep = D.VG_GRepProg.Replace('\\', Path.DirectorySeparatorChar);
            Effacer();
            using (var f = new FPrin.Formprin()) f.PROPRIETESINIT();
            for (int i = 0; i < proprietes.Length; i += 2) P.OBJET_ECRITVALEURPROPRIETE(proprietes[i], proprietes[i + 1]);
            Assert.True(P.OBJET_ECRITINI(D.VG_GRepProg + "\\" + D.VG_GNomFicIni, "StockInPDA 03/03/2017 V1.08"));
            Directory.CreateDirectory(Path.Combine(Srv, "Portable", "Charge"));
            serveur = new PollTests.Serveur(Srv);
            Assert.Equal(0, FpollPrincipal.Units.FpollPrincipal.POLLCO_FICPARAM(true, D.VG_GRepProg + "\\" + D.VG_GNomFicPar, 1, 251, "Anonyme", 2, "127.0.0.1", serveur.Port));
        }

        /// <summary>A step that BoxDriver hands on only when pret holds: otherwise it may hand it
        /// to the main window in the gap between two boxes, or to a box still closing, before the
        /// program has moved on.</summary>
        public static Action[] Si(Func<bool> pret, Action a)
        {
            Action x = () => a();
            Conditions[x] = pret;
            return new[] { x };
        }

        public string Fic(string nom) => Path.Combine(Rep, nom);

        /// <summary>The title of a box, or of the menu the main window shows (null before it
        /// draws one).</summary>
        public static string Titre(Form f) => f.Controls.Find("LabelTitre", true).FirstOrDefault()?.Text.Trim()
            ?? (f as FPrin.Formprin)?.Panneaumenu.Controls.OfType<Label>().FirstOrDefault(l => l.Visible && l.Top == 3 && l.Left == 0)?.Text.Trim();

        /// <summary>Menu n's data file: one record a value of field 1, after common field 1.</summary>
        public void Donnees(int n, string commun, params string[] valeurs) =>
            File.WriteAllText(Fic("StockInPDA_Data" + n + ".Dat"), string.Concat(valeurs.Select((v, i) =>
                "2024010112000" + i + "1" + D.FORMATDAT(commun, 60) + D.FORMATDAT("", 60) + D.FORMATDAT(v, 60) + string.Concat(Enumerable.Repeat(D.FORMATDAT("", 60), 4)))), Encoding.Default);

        void Effacer()
        {
            foreach (string n in new[] { D.VG_GNomFicIni, D.VG_GNomFicPar, "StockInPDA_Data1.Dat", "StockInPDA_Data2.Dat", "StockInPDA_DataCommon1.Dat", "StockInPDA_DataCommon1.Mem", "StockInPDA_ImportLib_1.Dat" })
                File.Delete(Fic(n));
        }

        public void Dispose()
        {
            serveur?.Dispose();
            Effacer();
            try { Directory.Delete(Srv, true); } catch (IOException) { }
        }
    }

    /// <summary>A menu's options (view and delete a line, send its dump, import), run from the
    /// program's start by keys under Xvfb.</summary>
    [Collection("Gui")]
    public class MenuOptionsTests : IDisposable
    {
        readonly JobFichiers j = new JobFichiers(
            "Prop_FichierVidageMenu1_Format", "2", "Prop_FichierVidageMenu1_NomFic", "Stock1.Xls", "Prop_FichierVidageMenu1_FicExiste", "3",
            "Prop_Menu1_Importer_Actif", "1", "Prop_Menu1_Importer_Liste", "1", "Prop_FichierImportLib1_Actif", "1");

        public void Dispose() => j.Dispose();

        [Fact]
        public void ViewDeletesALineThenTheXlsDumpIsSentAndTheLabelsImported()
        {
            j.Donnees(1, "C1", "P1", "P2");
            File.WriteAllText(Path.Combine(j.Srv, "Portable", "Charge", "ImpClef1.Txt"), "P1,Vis M6\r\n");
            var f = new FPrin.Formprin();
            long apresSupp = 0;
            Run(() => f.ShowDialog(), new Action[] {
                // Lancement, champ commun 1, puis le menu 1 : VISUALISER
                () => { for (int i = 0; i < 50 && Titre(f) == null; i++) Pump(200); Keys("1"); } }
                .Concat(Si(() => Titre(Top()) == "ChampDem1", () => { Keys("C1"); Keys("{ENTER}"); }))
                .Concat(Si(() => Top() == f && Titre(f) == "Menu1", () => Keys("4")))
                // la 1re ligne (sélectionnée) supprimée, confirmée ; la visualisation fermée
                .Concat(Si(() => Top() is FfichierAffiche.FormFichierAffiche, () => Tap(Find<PictureBox>("PictureBoxSupp"))))
                .Concat(Si(() => Top() is FboitesAutres.FormBoitesAutres, () => Click("Btn1Ok")))
                .Concat(Si(() => Top() is FfichierAffiche.FormFichierAffiche, () => {
                    apresSupp = new FileInfo(j.Fic("StockInPDA_Data1.Dat")).Length;
                    Tap(Find<PictureBox>("PictureBoxFERME")); }))
                // TRANSMETTRE, puis IMPORTER
                .Concat(Si(() => Top() == f, () => Keys("2")))
                .Concat(new Action[] { () => { Keys("5"); f.Close(); } }).ToArray());                           // IMPORTER
            Assert.Equal(435, apresSupp);
            byte[] xls = File.ReadAllBytes(Path.Combine(j.Srv, "Portable", "Decharge", "Stock1.Xls"));
            string texte = Encoding.GetEncoding(28591).GetString(xls);
            Assert.Equal(new byte[] { 9, 8 }, xls.Take(2));
            Assert.Contains("P2", texte);
            Assert.DoesNotContain("P1", texte);
            Assert.False(File.Exists(j.Fic("StockInPDA_Data1.Dat")));
            Assert.Equal("P1,Vis M6\r\n", File.ReadAllText(j.Fic("StockInPDA_ImportLib_1.Dat")));
        }
    }
}
