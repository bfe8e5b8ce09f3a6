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
    /// <summary>The configuration job: the configuration is exported to a transfer server that has
    /// no configuration folder yet, the zero brings the defaults back, and the exported
    /// configuration, chosen in the server's list, is imported, becomes the .Ini and is loaded; run
    /// from the main window as the program starts it, against the PollcomServer stand-in.</summary>
    [Collection("Gui")]
    public class ConfigurationTests : IDisposable
    {
        readonly string tmp = Path.Combine(Path.GetTempPath(), "job4-" + Guid.NewGuid().ToString("N"));
        readonly string Ini, Par, Config;
        readonly PollTests.Serveur Serveur;

        public ConfigurationTests()
        {
            D.INITDECLAR();
            Ini = Fic(D.VG_GNomFicIni);
            Par = Fic(D.VG_GNomFicPar);
            // The default remote folder C:\Portable\Config is <server folder>/Portable/Config, not
            // there yet; the .Ini renames menu 1.
            Config = Path.Combine(tmp, "Portable", "Config");
            using (var f = new FPrin.Formprin()) f.PROPRIETESINIT();
            P.OBJET_ECRITVALEURPROPRIETE("Prop_Menu1_Libelle", "Reception");
            Assert.True(P.OBJET_ECRITINI(Ini, "StockInPDA 03/03/2017 V1.08"));

            // The server on a free loopback port, and the parameter file pointing at it.
            Serveur = new PollTests.Serveur(tmp);
            Assert.Equal(0, FpollPrincipal.Units.FpollPrincipal.POLLCO_FICPARAM(true, Par, 1, 251, "Anonyme", 2, "127.0.0.1", Serveur.Port));
        }

        public void Dispose()
        {
            Serveur.Dispose();
            File.Delete(Ini);
            File.Delete(Par);
            try { Directory.Delete(tmp, true); } catch (IOException) { }
        }

        [Fact]
        public void ExportToAnEmptyServerZeroBringsTheDefaultsBackAndTheImportLoadsTheExport()
        {
            var f = Start();
            try
            {
                Keys("2");
                Keys("8");
                byte[] ini = File.ReadAllBytes(Ini);
                // Exportation: the folder is made, its list holds no configuration, so the name
                // Site1 is asked at once.
                Suite(() => Keys("1"),
                    (Boite("Exportation"), () => { Find<TextBox>("TextBox2texte").Text = "Site1"; Click("Btn2Ok"); }),
                    (Boite("Information"), () => Click("Btn1Ok")));
                Assert.Equal(ini, File.ReadAllBytes(Path.Combine(Config, "Site1.Cfg")));

                // Configuration par défaut: confirmed twice, the .Ini goes and the defaults are back.
                int err = 0;
                Suite(() => Keys("3"),
                    (Boite("Configuration par défaut", "Confirmer"), () => Click("Btn1Ok")),
                    (Boite("Configuration par défaut", "nouveau"), () => Click("Btn1Ok")),
                    (Boite("Information"), () => Click("Btn1Ok")));
                Assert.False(File.Exists(Ini));
                Assert.Equal("Menu1", P.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu1_Libelle", ref err));

                // Importation: Site1, the only name in the server's list, becomes the .Ini.
                string[] liste = null;
                Suite(() => Keys("2"),
                    (Boite("Configurations disponibles"), () =>
                    {
                        liste = Find<ListView>("ListView6").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                        Pick(0);
                    }),
                    (Boite("Information"), () => Click("Btn1Ok")));
                Assert.Equal(new[] { "Site1" }, liste);
                Assert.Equal("Reception", P.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu1_Libelle", ref err));
                Assert.Equal(ini, File.ReadAllBytes(Ini));
                Assert.False(File.Exists(Fic("Site1.Cfg")));
            }
            finally { f.Close(); }
        }
    }
}
