/*
 * Starts the main window the way the program starts it, then drives it with keys. Before each
 * test, the constructor calls NewStart and initialises the declarations so the program's folder
 * and settings file name are set. It then fills every property with its default, overrides the
 * menu 1 label and writes the settings file; Dispose deletes that file. Each test hands Run the
 * ShowDialog call and an action that waits for the root menu, reads what the window shows and
 * closes it. The values read are kept in locals and asserted only after Run returns.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using P = Fproprietes.Units.Fproprietes;
using static StockInPDA.Tests.BoxDriver;
using static StockInPDA.Tests.BoxSuite;

namespace StockInPDA.Tests
{
    /// <summary>The main window started as the program starts it (Load, TimerLance), with a
    /// settings file beside the program, then driven by keys under Xvfb.</summary>
    [Collection("Gui")]
    public class MainTests : IDisposable
    {
        /// <summary>
        /// Full path of the settings file in the program's backslash form; Dispose converts the
        /// separators before deleting it.
        /// </summary>
        readonly string Ini;

        public MainTests()
        {
            NewStart();
            // A settings file that renames menu 1, written by the program's own writer.
            FDeclar.Units.FDeclar.INITDECLAR();
            // The path is built with backslashes, the way the program builds it, so it names the
            // file the program reads at start.
            Ini = FDeclar.Units.FDeclar.VG_GRepProg + "\\" + FDeclar.Units.FDeclar.VG_GNomFicIni;
            // PROPRIETESINIT runs on a throwaway window so that every property exists with its
            // default before one is overridden and the whole set is written.
            using (var f = new FPrin.Formprin()) f.PROPRIETESINIT();
            P.OBJET_ECRITVALEURPROPRIETE("Prop_Menu1_Libelle", "Inventaire");
            Assert.True(P.OBJET_ECRITINI(Ini, "StockInPDA 03/03/2017 V1.08"));
        }

        /// <summary>
        /// Ini holds backslashes, so they are swapped for the platform separator first; File.Delete
        /// does nothing when the file is already gone.
        /// </summary>
        public void Dispose() => File.Delete(Ini.Replace('\\', Path.DirectorySeparatorChar));

        /// <summary>Waits (at most 10 s) for the start to draw the root menu.</summary>
        static void WaitForMenu(FPrin.Formprin f)
        {
            // Polls up to 50 times with a 200 ms pump between checks; a menu drawn after 1.4 s
            // ends the loop on the eighth check, and if none appears the caller's asserts see an
            // empty list.
            for (int i = 0; i < 50 && Buttons(f).Length == 0; i++) Pump(200);
        }

        [Fact]
        public void StartLoadsTheSettingsAndDrawsTheRootMenu()
        {
            var f = new FPrin.Formprin();
            string[] root = null;
            string libelle = null;
            int err = 0;
            Run(() => f.ShowDialog(), () =>
            {
                WaitForMenu(f);
                root = Buttons(f);
                libelle = P.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu1_Libelle", ref err);
                f.Close();
            });
            Assert.Equal(new[] { "Lancement", "Configuration", "Fichiers", "Outils", "A propos", "Quitter" }, root);
            Assert.Equal("Inventaire", libelle);
        }

        [Fact]
        public void DigitOpensASubmenuAndEscComesBack()
        {
            var f = new FPrin.Formprin();
            string sousTitre = null, retourTitre = null, focus = null;
            string[] sousMenu = null;
            Run(() => f.ShowDialog(), () =>
            {
                WaitForMenu(f);
                // Key 2 opens the second root entry, which the asserts below expect to be
                // Configuration.
                Keys("2");
                sousTitre = Title(f);
                sousMenu = Buttons(f);
                Keys("{ESC}");
                retourTitre = Title(f);
                // The focused button after Esc is read so the test can check that focus comes back
                // to the entry that opened the submenu.
                focus = f.Panneaumenu.Controls.OfType<FBoutons.ButtonE>().FirstOrDefault(b => b.Focused)?.Text;
                f.Close();
            });
            Assert.Equal("Configuration", sousTitre);
            // Menu 1's entry shows the label written to the settings file in the constructor,
            // while the other menus keep their default names.
            Assert.Equal(new[] { "Inventaire", "Menu2", "Menu3", "Menu4", "Menu5", "Menu Principal", "Paramètres", "Gestion" }, sousMenu);
            Assert.Equal("STOCK-in PDA", retourTitre);
            Assert.Equal("Configuration", focus);
        }
    }
}
