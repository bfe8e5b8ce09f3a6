using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using P = Fproprietes.Units.Fproprietes;
using static StockInPDA.Tests.BoxDriver;
using static StockInPDA.Tests.BoxSuite;
using static StockInPDA.Tests.JobFichiers;

namespace StockInPDA.Tests
{
    /// <summary>Stock-taking entry (MenuOpt_Lancement) from the program's start: a common field,
    /// then menu 1's fields, driven by keys under Xvfb; the record lands in StockInPDA_Data1.Dat.</summary>
    [Collection("Gui")]
    public class EntryTests : IDisposable
    {
        readonly string Rep;

        public EntryTests()
        {
            // Menu 1 alone: Article (text, barcode in wedge mode, key looked up in import file 1,
            // refused with its message when unknown), Quantite (number), Emplacement (text), then
            // record. Written by the program's own writer.
            NewStart();
            FDeclar.Units.FDeclar.INITDECLAR();
            Rep = FDeclar.Units.FDeclar.VG_GRepProg.Replace('\\', Path.DirectorySeparatorChar);
            Effacer();
            using (var f = new FPrin.Formprin()) f.PROPRIETESINIT();
            foreach (string[] v in new[] {
                new[] { "Prop_Menu2_Actif", "0" }, new[] { "Prop_Menu3_Actif", "0" }, new[] { "Prop_Menu4_Actif", "0" }, new[] { "Prop_Menu5_Actif", "0" },
                new[] { "Prop_ModeWedge", "0" }, new[] { "Prop_FichierImportLib1_Actif", "1" },
                new[] { "Prop_Champ1Menu1_Libelle", "Article" }, new[] { "Prop_Champ1Menu1_ClefLibelle", "2" },
                new[] { "Prop_Champ1Menu1_ClefObligatoire", "2" }, new[] { "Prop_Champ1Menu1_ClefIntrouvable", "Article inconnu" },
                new[] { "Prop_Champ2Menu1_Libelle", "Quantite" }, new[] { "Prop_Champ2Menu1_Type", "2" }, new[] { "Prop_Champ3Menu1_Libelle", "Emplacement" },
                new[] { "Prop_SequenceMenu1Champ1_Enter", "2" }, new[] { "Prop_SequenceMenu1Champ2_Enter", "3" }, new[] { "Prop_SequenceMenu1Champ3_Enter", "1" } })
                P.OBJET_ECRITVALEURPROPRIETE(v[0], v[1]);
            Assert.True(P.OBJET_ECRITINI(FDeclar.Units.FDeclar.VG_GRepProg + "\\StockInPDA.Ini", "StockInPDA 03/03/2017 V1.08"));
            File.WriteAllText(Path.Combine(Rep, "StockInPDA_ImportLib_1.Dat"), "ART001,Vis M6\r\nART002,Ecrou M6\r\n");
        }

        void Effacer()
        {
            foreach (string n in new[] { "StockInPDA.Ini", "StockInPDA_Data1.Dat", "StockInPDA_DataCommon1.Dat", "StockInPDA_DataCommon1.Mem", "StockInPDA_ImportLib_1.Dat" })
                File.Delete(Path.Combine(Rep, n));
        }

        public void Dispose()
        {
            Effacer();
        }

        static string Textes() => string.Join("|", Tous(Top()).OfType<Label>().Where(l => l.Visible).Select(l => l.Text));

        static bool Titre(string titre) => !(Top() is FPrin.Formprin) && Textes().StartsWith(" " + titre + "|");

        /// <summary>Keys typed in the entry of the box titled titre, once a tap has put the focus
        /// there (the box being reused, it may still pass for active while X has the focus
        /// elsewhere).</summary>
        static Action[] Boite(string titre, string keys) =>
            Si(() => Titre(titre), () => { Tap(Tous(Top()).OfType<TextBox>().First(t => t.Visible)); Keys(keys); });

        [Fact]
        public void EntryRefusesAnUnknownArticleAndWritesTheRecord()
        {
            var f = new FPrin.Formprin();
            string refus = null, menu = null, retour = null;
            Run(() => f.ShowDialog(), new Action[] {
                () => { for (int i = 0; i < 50 && f.Panneaumenu.Controls.OfType<FBoutons.ButtonE>().All(b => !b.Visible); i++) Pump(200); Keys("1"); } }
                .Concat(Boite("ChampDem1", "DEPOT1{ENTER}"))              // common field 1, then menu 1
                .Concat(Si(() => Top() == f, () => { menu = Title(f); Keys("1"); }))   // SAISIE
                .Concat(Boite("Article", "ART009{ENTER}"))                // read (wedge): key not found
                .Concat(Si(() => Titre("Information"), () => { refus = Textes(); Click("Btn1Ok"); }))
                .Concat(Boite("Article", "{BS}{BS}{BS}{BS}{BS}{BS}ART002{ENTER}"))
                .Concat(Boite("Quantite", "{BS}12{ENTER}"))
                .Concat(Boite("Emplacement", "A-01{ENTER}"))              // record written
                .Concat(Boite("Article", "{ESC}"))                        // next article: Esc, back to the menu
                .Concat(new Action[] { () => { retour = Title(f); f.Close(); } }).ToArray());
            Assert.Equal("Menu1", menu);
            Assert.Contains("Article inconnu", refus);
            Assert.Equal("Menu1", retour);
            byte[] d = File.ReadAllBytes(Path.Combine(Rep, "StockInPDA_Data1.Dat"));
            Assert.Equal(435, d.Length);
            string e = Encoding.GetEncoding(28591).GetString(d);
            Assert.Matches("^[0-9]{15}$", e.Substring(0, 15));
            Func<string, string> champ = v => (v + "\0").PadRight(60);
            Assert.Equal(champ("DEPOT1") + champ("") + champ("ART002") + champ("12") + champ("A-01") + champ("") + champ(""), e.Substring(15));
        }
    }
}
