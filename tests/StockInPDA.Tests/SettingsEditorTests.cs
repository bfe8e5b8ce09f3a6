using System;
using System.IO;
using System.Windows.Forms;
using Xunit;
using D = FDeclar.Units.FDeclar;
using static StockInPDA.Tests.BoxDriver;
using static StockInPDA.Tests.BoxSuite;

namespace StockInPDA.Tests
{
    /// <summary>A settings editor (AFFICHEOBJETS/AFFICHEOPTIONS) run from the
    /// main window as the program starts it; the changed value is saved to the .Ini when the
    /// configuration menu is left, and is in force after a new start.</summary>
    [Collection("Gui")]
    public class SettingsEditorTests : IDisposable
    {
        readonly string Ini;

        public SettingsEditorTests()
        {
            D.INITDECLAR();
            Ini = (D.VG_GRepProg + "\\" + D.VG_GNomFicIni).Replace('\\', Path.DirectorySeparatorChar);
            File.Delete(Ini);
        }

        public void Dispose() => File.Delete(Ini);

        [Fact]
        public void MenuNameChangedInItsDefinitionsIsSavedAndInForceAfterANewStart()
        {
            var f = Start();
            try
            {
                Keys("2");
                Keys("1");
                // Définitions of menu 1: its name (first line) becomes "Inventaire".
                Suite(() => Keys("1"),
                    (Boite("Définitions Menu1"), () => Pick(0)),
                    (Boite("Libellé"), () => { Tap(Find<TextBox>("TextboxTexte")); Keys("{BS}{BS}{BS}{BS}{BS}Inventaire{ENTER}"); }),
                    (Boite("Définitions Inventaire"), () => Click("Btn6Annuler")));
                Activate(f);
                Keys("{ESC}");
                Keys("{ESC}");
            }
            finally { f.Close(); }
            Assert.Contains("Prop_Menu1_Libelle=Inventaire", File.ReadAllLines(Ini));

            // The properties back at their defaults, then a new start reads the .Ini.
            using (var g = new FPrin.Formprin()) g.PROPRIETESINIT();
            f = Start();
            Keys("2");
            string[] config = Buttons(f);
            f.Close();
            Assert.Equal("Inventaire", config[0]);
        }
    }
}
