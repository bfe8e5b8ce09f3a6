/*
 * Drives the main window's Fichiers menu end to end against a JobFichiers fixture. Records for
 * menus 1 and 2 and a key file in the server's Portable/Charge folder are set up first. Then keys
 * send all data, import the label files, list their status and delete them. Each step pairs a test
 * on the top window with the keys or clicks to send, and captures what the boxes show before
 * closing them. The assertions then check the Decharge text files, that the data files are gone,
 * and the imported file's life from import to deletion.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static StockInPDA.Tests.BoxDriver;
using static StockInPDA.Tests.JobFichiers;

namespace StockInPDA.Tests
{
    /// <summary>The Fichiers menu (send all, import the label files, list them, delete them), run
    /// from the program's start by keys under Xvfb.</summary>
    [Collection("Gui")]
    public class FichiersMenuTests : IDisposable
    {
        readonly JobFichiers j = new JobFichiers(
            "Prop_MenuPrin_Transmettre_Actif", "1", "Prop_MenuPrin_Transmettre_Liste", "12", "Prop_FichierImportLib1_Actif", "1",
            "Prop_FichierVidageMenu2_OrdreVidage", "5%1|14%1|");                       // menu 2: field 1, then the increment

        public void Dispose() => j.Dispose();

        [Fact]
        public void SendAllThenLabelFilesImportedListedAndDeleted()
        {
            j.Donnees(1, "C1", "P1");
            string[] q = Enumerable.Range(1, 7).Select(i => "Q" + i).ToArray();
            j.Donnees(2, "C2", q);                                                      // 7 records; the increment keeps its default of 6 digits
            File.WriteAllText(Path.Combine(j.Srv, "Portable", "Charge", "ImpClef1.Txt"), "P1,Vis M6\r\n");
            var f = new FPrin.Formprin();
            string rapport = null, liste = null;
            bool importe = false;
            // The import key "3" waits until StockInPDA_Data2.Dat is gone, so it is only sent once
            // the transmission has finished with menu 2's file.
            Run(() => f.ShowDialog(), new Action[] {
                // Fichiers : TRANSMETTRE, puis Importer Fichiers Libellés et son rapport
                () => { for (int i = 0; i < 50 && Titre(f) == null; i++) Pump(200); Keys("3"); Keys("1"); } }
                .Concat(Si(() => Top() == f && Titre(f) == "Fichiers" && !File.Exists(j.Fic("StockInPDA_Data2.Dat")), () => Keys("3")))
                .Concat(Si(() => Titre(Top()) == "Rapport d'Importation", () => {
                    rapport = string.Join("|", Top().Controls.Find("Label1Info", true).Select(c => c.Text));
                    // Checked while the report is still open, since the deletion at the end
                    // removes this same file.
                    importe = File.Exists(j.Fic("StockInPDA_ImportLib_1.Dat"));
                    Click("Btn1Ok"); }))
                // Liste Fichiers Libellés
                .Concat(Si(() => Top() == f, () => Keys("4")))
                .Concat(Si(() => Titre(Top()) == "Statut des Imports", () => {
                    liste = string.Join("|", Find<ListView>("ListView6").Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));
                    Click("Btn6Annuler"); }))
                // Supprimer Fichiers Libellés, confirmé
                .Concat(Si(() => Top() == f, () => Keys("5")))
                .Concat(Si(() => Titre(Top()) == "Confirmation", () => Click("Btn1Ok")))
                .Concat(new Action[] { () => f.Close() }).ToArray());
            string dech = Path.Combine(j.Srv, "Portable", "Decharge");
            Assert.Matches("^[0-9]{14},1,C1,,P1,,,,\r\n$", File.ReadAllText(Path.Combine(dech, "StockInPDA1.Txt")));
            // The expected lines run from Q1,000001 to Q7,000007. The "00000" prefix gives six
            // digits only while there are at most nine records.
            Assert.Equal(string.Concat(q.Select((v, i) => v + ",00000" + (i + 1) + "\r\n")), File.ReadAllText(Path.Combine(dech, "StockInPDA2.Txt")));
            Assert.False(File.Exists(j.Fic("StockInPDA_Data1.Dat")) || File.Exists(j.Fic("StockInPDA_Data2.Dat")));
            Assert.True(importe);
            Assert.Contains("ImpClef1 : PRESENT", rapport);
            Assert.StartsWith("ImpClef1|Active|", liste);
            Assert.False(File.Exists(j.Fic("StockInPDA_ImportLib_1.Dat")));
        }
    }
}
