/*
 * Runs Pollcom transfer scripts through the program's own calls against a PollcomServer process
 * started on a free loopback port. Each test gets its own temporary folder holding a local side, a
 * server side, and the parameter and script files. Lancer writes the script, writes and reads back
 * the parameter file, then runs the script inside Arret, which requests an operator stop after a
 * delay so a client that keeps retrying a connection still returns. Tests check the byte Lancer
 * returns, the files on each side, and the per-step lines that Resultats pulls out of Pollcom.Ret.
 * The menu option tests also use Serveur.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Poll = FpollPrincipal.Units.FpollPrincipal;

namespace StockInPDA.Tests
{
    /// <summary>Pollcom transfers through the program's own calls, against the PollcomServer stand-in.</summary>
    public class PollTests : IDisposable
    {
        /// <summary>
        /// A unique folder for each test instance, since xUnit builds one instance per test;
        /// Dispose removes the whole folder.
        /// </summary>
        readonly string tmp = Path.Combine(Path.GetTempPath(), "poll-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// loc is the handheld side, srv the folder the server serves, and par and tel the
        /// parameter and script files.
        /// </summary>
        readonly string loc, srv, par, tel;

        public PollTests()
        {
            loc = Path.Combine(tmp, "loc");
            srv = Path.Combine(tmp, "srv");
            par = Path.Combine(tmp, "Poll.Par");
            tel = Path.Combine(tmp, "Poll.Tel");
            // Only the two sides are created here; par and tel are written by the tests
            // themselves.
            Directory.CreateDirectory(loc);
            Directory.CreateDirectory(srv);
        }

        public void Dispose()
        {
            // An IOException during cleanup is swallowed, so it cannot turn a passing test into a
            // failure.
            try { Directory.Delete(tmp, true); } catch (IOException) { }
        }

        /* the local folder as a script names it ("\\tmp\..."; MONO_IOMAP maps it back) */
        string L => "\\" + loc.Replace('/', '\\');

        static byte[] Donnees(int n)
        {
            byte[] d = new byte[n];
            // Seeded with n, so the same size always gives the same bytes and a failed comparison
            // can be repeated.
            new Random(n).NextBytes(d);
            return d;
        }

        /* a free loopback port the parameter file accepts (1..30000) */
        static int PortLibre()
        {
            // Draws ports in 20000..29999, since Next's upper bound is exclusive, and returns the
            // first one it can bind on loopback and release.
            Random r = new Random();
            while (true)
            {
                int p = r.Next(20000, 30000);
                try
                {
                    // A SocketException from Start means the port is taken, and the loop tries
                    // another.
                    TcpListener l = new TcpListener(IPAddress.Loopback, p);
                    l.Start();
                    l.Stop();
                    return p;
                }
                catch (SocketException) { }
            }
        }

        /// <summary>
        /// Runs PollcomServer.exe under mono, serving one folder. The constructor returns only
        /// after the process has written a line to standard output, and Dispose kills the process.
        /// </summary>
        internal sealed class Serveur : IDisposable
        {
            readonly Process p;
            /// <summary>
            /// Field initialisers run before the constructor body, so the port is fixed before it
            /// is put on the command line, and tests read the same value.
            /// </summary>
            public readonly int Port = PortLibre();

            public Serveur(string dossier, string options = "")
            {
                // The exe is looked up beside the test assembly; CodeBase is a URI, so it goes
                // through Uri to get a local path.
                string exe = Path.Combine(Path.GetDirectoryName(new Uri(typeof(PollTests).Assembly.CodeBase).LocalPath), "PollcomServer.exe");
                // The arguments are the port, the quoted folder and any extra options such as
                // -mode0 or -logins. Standard output is redirected so that its first line can
                // signal the server is ready.
                p = new Process { StartInfo = new ProcessStartInfo("mono", $"\"{exe}\" {Port} \"{dossier}\" {options}") { UseShellExecute = false, RedirectStandardOutput = true } };
                ManualResetEvent pret = new ManualResetEvent(false);
                // Any non-null line counts as ready; a null Data marks the end of the stream and
                // is ignored.
                p.OutputDataReceived += (o, e) => { if (e.Data != null) pret.Set(); };
                p.Start();
                p.BeginOutputReadLine();
                // Waits at most 15 s; on timeout the process is killed before throwing, so no
                // server is left running.
                if (!pret.WaitOne(15000))
                {
                    Dispose();
                    throw new TimeoutException("PollcomServer did not start");
                }
            }

            public void Dispose()
            {
                // Kill throws InvalidOperationException when the process has already exited, and
                // that is caught; WaitForExit caps the wait at 5 s.
                try { p.Kill(); p.WaitForExit(5000); } catch (InvalidOperationException) { }
                p.Dispose();
            }
        }

        /* as FPrin's LANCERPOLLCOM: parameter file written (off-handheld values), read back, script run */
        byte Lancer(int port, string script, string login = "Anonyme", Label info = null, int arret = 60000)
        {
            // The script is rewritten on every call, and so is the parameter file, with the given
            // login and port.
            File.WriteAllText(tel, script);
            Assert.Equal(0, Poll.POLLCO_FICPARAM(true, par, 0, 1, login, 2, "127.0.0.1", port));
            byte fuseau = 0, numstat = 0, choix = 0, pactif = 0, pmode = 0;
            string log = null, host = null, pserv = null, plog = null, ppasse = null;
            int tport = 0, pport = 0;
            // Every value the run needs is read back from the file instead of reused from the
            // arguments, so an error in writing or reading the file shows up in the transfer.
            Poll.POLLCO_LITFICPARAMPROXY(par, ref fuseau, ref numstat, ref log, ref choix, ref host, ref tport, ref pactif, ref pserv, ref pport, ref plog, ref ppasse, ref pmode);
            // The tests below expect 10, 12, 0 or 255 from this byte, depending on the script and
            // the server.
            return Arret(arret, () => Poll.POLLCO_LANCEMENTPROXY2(info, null, null, null, host, tport, log, loc, tel, 1, 0, fuseau, numstat, pactif, pserv, pport, plog, ppasse, pmode));
        }

        /* an operator stop after ms milliseconds (the client retries a connection until stopped) */
        static T Arret<T>(int ms, Func<T> lancer)
        {
            // The timer fires once after ms and asks for a stop; disposing it when the run ends
            // first cancels a stop that has not fired yet.
            using (new System.Threading.Timer(_ => Poll.POLLCO_STOPDEMANDE(1), null, ms, Timeout.Infinite))
                return lancer();
        }

        /* "result,line,order" of each step, from Pollcom.Ret */
        static string[] Resultats() => File.ReadAllLines(Path.Combine(FpollExecute.Units.FpollExecute.POLLCOREPEXE(), "Pollcom.Ret"))
            .Where(l => l.Contains(" Res=")).Select(l => string.Join(",", l.Substring(l.IndexOf("Res=") + 4).Split(',').Take(3))).ToArray();

        [Fact]
        public void UploadPutsTheSameBytesOnTheServer()
        {
            // 2500 seeded bytes on the handheld side; the script line sends them to C:\Export,
            // which the assert below finds under srv/Export.
            byte[] data = Donnees(2500);
            File.WriteAllBytes(Path.Combine(loc, "data.bin"), data);
            using (Serveur s = new Serveur(srv))
                Assert.Equal(10, Lancer(s.Port, $"P,1,0,0,0,E,0,data.bin,{L},data.bin,C:\\Export\r\n"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(srv, "Export", "data.bin")));
        }

        [Fact]
        public void DownloadFetchesTheFileAndTheFolderList()
        {
            byte[] data = Donnees(1500);
            Directory.CreateDirectory(Path.Combine(srv, "Cfg"));
            File.WriteAllBytes(Path.Combine(srv, "Cfg", "stock.cfg"), data);
            using (Serveur s = new Serveur(srv))
                Assert.Equal(10, Lancer(s.Port, $"P,1,2,0,0,R,0,stock.cfg,C:\\Cfg,back.cfg,{L}\r\nP,2,3,0,0,R,0,POLLINFO.REP,C:\\Cfg,liste.txt,{L}\r\nP,3,0,0,0,R,0,POLLINFO.DHA,C:\\Cfg,Pollinfo.Dha,{L}\r\n"));
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(loc, "back.cfg")));
            // The listing holds the served file's name with a leading $.
            Assert.Contains("$stock.cfg", File.ReadAllText(Path.Combine(loc, "liste.txt")));
            Assert.False(File.Exists(Path.Combine(loc, "Pollinfo.Dha")));
        }

        [Fact]
        public void RemoteCommandsTestPresenceAndRename()
        {
            File.WriteAllText(Path.Combine(srv, "a.txt"), "a");
            using (Serveur s = new Serveur(srv))
                Assert.Equal(12, Lancer(s.Port, "P,1,2,0,0,D,5,a.txt,C:\\\r\nP,2,3,0,0,D,3,a.txt,C:\\,b.txt\r\nP,3,0,0,0,D,5,a.txt,C:\\\r\n"));
            // Resultats turns each Res= line into result, line and order. Here the first presence
            // check and the rename give 10, and the second presence check gives 12, since a.txt no
            // longer exists after the rename.
            Assert.Equal(new[] { "10,1,D", "10,2,D", "12,3,D" }, Resultats());
            // The rename kept the content, so b.txt holds the original a.
            Assert.Equal("a", File.ReadAllText(Path.Combine(srv, "b.txt")));
        }

        [Fact]
        public void LocalStepCopiesOnTheHandheld()
        {
            File.WriteAllText(Path.Combine(loc, "a.txt"), "local");
            // No server is started, only a free port is used, yet the local copy completes and the
            // run returns 0.
            Assert.Equal(0, Lancer(PortLibre(), $"P,1,0,0,0,L,2,a.txt,{L},b.txt,{L}\r\n"));
            Assert.Equal("local", File.ReadAllText(Path.Combine(loc, "b.txt")));
        }

        [Fact]
        public void MissingFileOnEitherSideTakesTheErrorLine()
        {
            using (Serveur s = new Serveur(srv))
                Assert.Equal(12, Lancer(s.Port, $"P,1,0,2,0,E,0,absent.bin,{L},absent.bin,C:\\\r\nP,2,0,0,0,R,0,absent.bin,C:\\,absent.bin,{L}\r\n"));
            // Both steps run even though the file is missing on each side: the send is recorded as
            // 2, the receive as 12, and the run returns 12.
            Assert.Equal(new[] { "2,1,E", "12,2,R" }, Resultats());
        }

        [Fact]
        public void AbsentServerOrRefusedLoginRetryUntilTheOperatorStops()
        {
            // With no server the client retries until stopped; the script then goes on at the line's stop line (3).
            File.WriteAllText(Path.Combine(loc, "a.txt"), "a");
            Assert.Equal(0, Lancer(PortLibre(), $"P,1,2,0,0,L,2,a.txt,{L},b.txt,{L}\r\nP,2,0,0,3,E,0,a.txt,{L},a.txt,C:\\\r\nP,3,0,0,0,L,6,b.txt,{L}\r\n", arret: 1500));
            Assert.False(File.Exists(Path.Combine(loc, "b.txt")));
            Label info = new Label();
            string textes = "";
            // Every text the info label shows is collected with a | after it, so a message that is
            // shown and then replaced is still found.
            info.TextChanged += (o, e) => textes += info.Text + "|";
            // The server accepts only the login Terminal1, so Intrus is refused, the run returns
            // 255 and nothing reaches srv.
            using (Serveur s = new Serveur(srv, "-logins:Terminal1"))
                Assert.Equal(255, Lancer(s.Port, $"P,1,0,0,0,E,0,a.txt,{L},a.txt,C:\\\r\n", "Intrus", info, 1500));
            Assert.Contains("Login inconnu", textes);
            Assert.False(File.Exists(Path.Combine(srv, "a.txt")));
        }

        [Fact]
        public void ParameterFileIsWrittenReadAndABadValueRewritten()
        {
            // Station 7, login Terminal1 and port 2345 are written, then read back and compared as
            // one tuple.
            Assert.Equal(0, Poll.POLLCO_FICPARAM(true, par, 0, 7, "Terminal1", 2, "127.0.0.1", 2345));
            byte fuseau = 0, numstat = 0, choix = 0, pactif = 0, pmode = 0;
            string log = null, host = null, pserv = null, plog = null, ppasse = null;
            int tport = 0, pport = 0;
            Assert.Equal(0, Poll.POLLCO_LITFICPARAMPROXY(par, ref fuseau, ref numstat, ref log, ref choix, ref host, ref tport, ref pactif, ref pserv, ref pport, ref plog, ref ppasse, ref pmode));
            Assert.Equal((7, "Terminal1", 2, "127.0.0.1", 2345, 0), (numstat, log, choix, host, tport, pactif));
            // Port 99999 is written straight into the file, above the 1..30000 range the file
            // accepts.
            File.WriteAllText(par, File.ReadAllText(par).Replace("PortTcp=2345", "PortTcp=99999"));
            // The read now returns 1, keeps the station, sets the port to 12345 and writes that
            // value back into the file, as the next two asserts check.
            Assert.Equal(1, Poll.POLLCO_LITFICPARAMPROXY(par, ref fuseau, ref numstat, ref log, ref choix, ref host, ref tport, ref pactif, ref pserv, ref pport, ref plog, ref ppasse, ref pmode));
            Assert.Equal((7, 12345), (numstat, tport));
            Assert.Contains("PortTcp=12345", File.ReadAllLines(par));
        }

        [Fact]
        public void SettingsDialogValiderWritesTheParameterFile()
        {
            int ticks = 0;
            // A WinForms timer ticks on the UI thread inside the modal dialog's message loop, so
            // it can find and drive the dialog that POLLCO_FENPARAMETRES shows.
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 300 })
            {
                t.Tick += (o, e) =>
                {
                    FpollParametres.FormPollParametres f = Application.OpenForms.OfType<FpollParametres.FormPollParametres>().FirstOrDefault();
                    if (f == null)
                        return;
                    // After 20 ticks, about 6 s, the dialog is closed directly with fichmodif set
                    // to 1, so a click that has no effect cannot keep the test waiting.
                    if (++ticks > 20)
                    {
                        f.fichmodif = 1;
                        f.Close();
                        return;
                    }
                    ((NumericUpDown)f.Controls.Find("NumPortTCP", true)[0]).Value = 23456;
                    ((Button)f.Controls.Find("btnvalider", true)[0]).PerformClick();
                };
                t.Start();
                // Blocks until the dialog closes; the -1, -1 are passed as given, and 0 is
                // expected back.
                Assert.Equal(0, Poll.POLLCO_FENPARAMETRES(-1, -1, par));
            }
            Assert.Contains("PortTcp=23456", File.ReadAllLines(par));
        }

        [Fact]
        public void TransmissionDialogLancerRunsTheScript()
        {
            byte[] data = Donnees(450);
            File.WriteAllBytes(Path.Combine(loc, "data.bin"), data);
            File.WriteAllText(tel, $"P,1,0,0,0,E,0,data.bin,{L},data.bin,C:\\Export\r\n");
            using (Serveur s = new Serveur(srv, "-mode0"))
            using (FPollTransmission.FormPollTransmission f = new FPollTransmission.FormPollTransmission { PathNomFicPar = par, PathNomFicTel = tel, PathPollTravail = loc, ModeLancement = 1 })
            {
                Assert.Equal(0, Poll.POLLCO_FICPARAM(true, par, 0, 1, "Anonyme", 2, "127.0.0.1", s.Port));
                f.Show();
                // The asserts right after the click rely on it running the script before it
                // returns; Arret stops a stuck connection after 60 s.
                Arret(60000, () => { ((Button)f.Controls.Find("BtnLance", true)[0]).PerformClick(); return 0; });
                Assert.Equal(10, f.RetLancement);
            }
            Assert.Equal(data, File.ReadAllBytes(Path.Combine(srv, "Export", "data.bin")));
        }
    }
}
