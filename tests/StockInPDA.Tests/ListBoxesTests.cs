using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using Timer = System.Windows.Forms.Timer;
using System.Windows.Forms;
using Xunit;
using Qte = FboitesSaisiesCabQte.Units.FboitesSaisiesCabQte;
using Sig = FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig;
using Cab = FBoitesListeCab.Units.FBoitesListeCab;
using P = Fproprietes.Units.Fproprietes;
using D = FDeclar.Units.FDeclar;

namespace StockInPDA.Tests
{
    // Barcode, signature and file boxes, each through its BOITE… entry, driven with xdotool as an
    // operator would. Xvfb has no window manager: the keyboard goes to the window under the
    // pointer and no box gets Activated, so the operator first taps where he types. Wedge mode: a
    // barcode is typed and ended with Enter.
    [Collection("Gui")]
    public class ListBoxesTests : IDisposable
    {
        readonly string Dir = Path.Combine(Path.GetTempPath(), "h6b_" + Guid.NewGuid().ToString("N"));
        public ListBoxesTests() { Directory.CreateDirectory(Dir); }
        public void Dispose() { try { Directory.Delete(Dir, true); } catch (IOException) { } }

        // Once a visible T shows, plan(T) gives the xdotool commands, run 150 ms apart from a
        // worker thread while the box runs. Whatever is still modal after 15 s is cancelled.
        static Timer Pilote<T>(Func<T, string[]> plan) where T : Form
        {
            var timer = new Timer { Interval = 100 };
            int ticks = 0;
            bool lance = false;
            timer.Tick += (s, e) =>
            {
                if (++ticks > 150)
                {
                    timer.Stop();
                    foreach (Form o in Application.OpenForms.Cast<Form>().Where(o => o.Modal).ToArray()) o.DialogResult = DialogResult.Cancel;
                    return;
                }
                var f = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                if (f == null || lance) return;
                lance = true;
                string[] cmds = plan(f);
                new Thread(() => { foreach (string c in cmds) { Thread.Sleep(150); Xdo(c); } }) { IsBackground = true }.Start();
            };
            timer.Start();
            return timer;
        }

        static void Xdo(string args)
        {
            if (args.StartsWith("sleep")) Thread.Sleep(int.Parse(args.Substring(6)));
            else BoxDriver.Xdotool(args);
        }

        // Pointer over a point of a control (its centre by default).
        static string Sur(Control c, int x = -1, int y = -1)
        {
            Point p = c.PointToScreen(new Point(x < 0 ? c.Width / 2 : x, y < 0 ? c.Height / 2 : y));
            return "mousemove " + p.X + " " + p.Y;
        }

        static Control Ctl(Form f, string nom) => f.Controls.Find(nom, true)[0];

        // The delete confirmation (FboitesAutres) is answered "Oui" by a click.
        static void Confirme()
        {
            var t = new Thread(() =>
            {
                for (int i = 0; i < 100; i++)
                {
                    Thread.Sleep(100);
                    var f = Application.OpenForms.OfType<FboitesAutres.FormBoitesAutres>().FirstOrDefault(x => x.Visible);
                    if (f == null) continue;
                    string pos = (string)f.Invoke(new Func<string>(() => Sur(Ctl(f, "Btn1Ok"))));
                    Xdo(pos); Xdo("click 1");
                    return;
                }
            }) { IsBackground = true };
            t.Start();
        }

        static string QteBox(byte mode, double defaut, double max, ref double qte, double min = 0)
        {
            string cab = "";
            char type = '\0';
            return Qte.BOITESAISIECABDECIMAL(null, 0, mode, "Quantité", "Article 123", "Annuler", "Ok", "", false, 2, min, max, 1, 0,
                ref qte, "Qté", "Défaut", defaut, "", "", 0, 0, 0, ref cab, ref type);
        }

        [Fact]
        public void CabQte_QuantityTypedThenEnter()
        {
            double qte = 0;
            string r;
            // A letter is refused and the keys right after it are dropped, so the rest comes later.
            using (Pilote<FboitesSaisiesCabQte.FormboitesSaisiesCabQte>(f => new[] { Sur(Ctl(f, "TextboxTexte")), "click 1", "type 12a", "sleep 400", "type .5", "key Return" }))
                r = QteBox(1, 1, 100, ref qte);
            Assert.Equal("12.5", r);
            Assert.Equal(12.5, qte);
        }

        [Fact]
        public void CabQte_Mode5AddsTheDefault_OutOfRangeStaysOpenAndEscapeCancels()
        {
            double qte = 0;
            string r;
            using (Pilote<FboitesSaisiesCabQte.FormboitesSaisiesCabQte>(f => new[] { Sur(Ctl(f, "TextboxTexte")), "click 1", "type 3", "key Return" }))
                r = QteBox(5, 12, 100, ref qte);
            Assert.Equal("15", r);
            // The range holds for the sum: 3 is under the minimum of 5, 12 + 3 is not.
            qte = 0;
            using (Pilote<FboitesSaisiesCabQte.FormboitesSaisiesCabQte>(f => new[] { Sur(Ctl(f, "TextboxTexte")), "click 1", "type 3", "key Return" }))
                r = QteBox(5, 12, 100, ref qte, 5);
            Assert.Equal("15", r);
            // 150 is over the maximum: Enter leaves the box open, Escape cancels it.
            using (Pilote<FboitesSaisiesCabQte.FormboitesSaisiesCabQte>(f => new[] { Sur(Ctl(f, "TextboxTexte")), "click 1", "type 150", "key Return", "sleep 300", "key Escape" }))
                r = QteBox(0, 0, 100, ref qte);
            Assert.Equal("\0", r);            // extra bit 1: cancel gives "\0", not ""
            Assert.Equal(0.0, qte);
        }

        // A stroke of n small moves from (10, 10) in the pad, then a click on Ok.
        static string[] Signe(Form f, int n, params string[] ensuite)
        {
            var cmds = new System.Collections.Generic.List<string> { Sur(Ctl(f, "PictureBoxSignature"), 10, 10), "mousedown 1" };
            for (int i = 0; i < n; i++) cmds.Add("mousemove_relative -- 6 " + (i % 2 == 0 ? 3 : -2));
            cmds.AddRange(new[] { "mouseup 1", Sur(Ctl(f, "BtnOk")), "click 1" });
            cmds.AddRange(ensuite);
            return cmds.ToArray();
        }

        [Fact]
        public void CabSig_SignatureComesBackAsHex()
        {
            int delta = 0, min = 10, max = 400;
            Assert.True(Sig.BOITESAISECABSIGDEFAUT(true, ref delta, ref min, ref max));
            string sig = "", taille = null;
            using (Pilote<FboitesSaisiesCabSig.FormboitesSaisiesCabSig>(f =>
            {
                var pad = Ctl(f, "PictureBoxSignature");
                taille = pad.Width.ToString("X2") + pad.Height.ToString("X2");
                return Signe(f, 20);
            }))
                Sig.BOITESAISIECABSIG(null, 0, "Signature", "Signez", "Annuler", "Ok", 0, 0, ref sig);
            // "1", width and height, then one X,Y pair per point, two hex digits each.
            Assert.StartsWith("1" + taille, sig);
            int points = (sig.Length - 5) / 4;
            Assert.Equal(5 + 4 * points, sig.Length);
            Assert.InRange(points, 10, 21);
            Assert.True(Convert.ToInt32(sig.Substring(7, 2), 16) >= 128);   // the first point starts a stroke
            Assert.Matches("^[0-9A-F]+$", sig);
        }

        [Fact]
        public void CabSig_TooShortIsRefused_CancelGivesNul()
        {
            int delta = 0, min = 10, max = 400;
            Sig.BOITESAISECABSIGDEFAUT(true, ref delta, ref min, ref max);
            string sig = "";
            string r;
            using (Pilote<FboitesSaisiesCabSig.FormboitesSaisiesCabSig>(f => Signe(f, 3, "sleep 300", Sur(Ctl(f, "BtnAnnuler")), "click 1")))
                r = Sig.BOITESAISIECABSIG(null, 0, "Signature", "Signez", "Annuler", "Ok", 1, 0, ref sig);
            Assert.Equal("\0", sig);
            Assert.Equal("\0", r);
        }

        static ListView Liste(Form f) => f.Controls.Find("PanelPrin", true)[0].Controls.OfType<ListView>().First();

        // Pointer over row i (0-based) of the list.
        static string Ligne(ListView lv, int i)
        {
            Rectangle b = lv.Items[i].Bounds;
            Point p = lv.PointToScreen(new Point(b.Left + 20, b.Top + b.Height / 2));
            return "mousemove " + p.X + " " + p.Y;
        }

        string Articles()
        {
            string p = Path.Combine(Dir, "articles.txt");
            File.WriteAllText(p, "A001Pommes    \r\nB002Poires    \r\nC003Cerises   \r\n");
            return p;
        }

        // Code in columns 1-4, label in 5-14, CR LF: the layout FDeclar.RENVFICHIERINFO builds.
        const string Structure = "!1|4,,0,,,1,2000,0,Code|10,,0,,,2,2000,0,Libellé|2";

        static string ListeCab(string fic, ref string ligne) =>
            Cab.BOITELISTECABSIMPLE(null, 2, -2, "Articles", "Scannez", "", "Code", fic, Structure, "", 2, 16, 0, 1, 4, 0, "", 0, 4, "", 0, "",
                16 + 512 + 8192, 1, ref ligne);

        [Fact]
        public void ListeCab_ScannedCodeIsLookedUpInTheFile()
        {
            string fic = Articles(), ligne = "", vu = null, r;
            using (Pilote<FBoitesListeCab.FormBoitesListeCab>(f =>
            {
                var lv = Liste(f);
                vu = lv.Items.Count + ":" + fgeneral.Units.fgeneral.INFOLISTVIEW(lv, 2, 2).TrimEnd() + ":" + lv.Columns[0].Text;
                return new[] { Sur(Ctl(f, "TextboxTexte")), "click 1", "type b002", "key Return" };
            }))
                r = ListeCab(fic, ref ligne);
            Assert.Equal("3:Poires:Code", vu);
            Assert.Equal("B002", r);                       // upper-cased (extra 16)
            Assert.StartsWith("B002Poires", ligne);
        }

        [Fact]
        public void ListeCab_LineDeletedThenPickedFromTheList()
        {
            string fic = Articles(), ligne = "", r;
            // The first line is deleted (confirmed "Oui"), then the box is closed.
            Confirme();
            using (Pilote<FBoitesListeCab.FormBoitesListeCab>(f => new[] { Ligne(Liste(f), 0), "click 1", Sur(Ctl(f, "PictureBoxSupp")), "click 1", "sleep 1500", Sur(Ctl(f, "PictureBoxFerme")), "click 1" }))
                r = ListeCab(fic, ref ligne);
            Assert.Equal("", r);
            Assert.Equal("B002Poires    \r\nC003Cerises   \r\n", File.ReadAllText(fic));
            // Enter on the second line picks its code.
            using (Pilote<FBoitesListeCab.FormBoitesListeCab>(f => new[] { Ligne(Liste(f), 1), "click 1", "key Return" }))
                r = ListeCab(fic, ref ligne);
            Assert.Equal("C003", r);
            Assert.Equal("C003Cerises   \r\n", ligne);
        }

        // Menu 1 as its settings describe it: shown in the order common field 1 (V), common field 2
        // (W, a choice "Oui%1+Non%0"), field 1 of the menu (2 decimals); deletion allowed; no index.
        static string Menu1()
        {
            const string Types = "Texte ou Chiffres|Entier/Décimal|Choix Boutons|Choix Bulles|Signature";
            string def = P.OBJET_DEF("Obj_Menu1", "Menu 1", 5)
                + P.OBJET_PROPRIETE("Prop_Menu1_Libelle", 1, true, true, "", "", "", "", "Libellé", "", "Inventaire", 0, 50)
                + P.OBJET_PROPRIETE("Prop_Menu1_VisuSuppLigne", 3, true, true, "", "", "", "Non|Oui", "Supp", "", "1", 0, 0)
                + P.OBJET_PROPRIETE("Prop_Menu1_VisuEchoLibelles", 1, true, true, "", "", "", "", "Echo", "", "", 0, 0)
                + P.OBJET_PROPRIETE("Prop_FichierInterneMenu1_IndexActif", 3, true, true, "", "", "", "Non|Oui", "Index", "", "0", 0, 0)
                + P.OBJET_PROPRIETE("Prop_Menu1_VisuOrdre", 7, true, true, "", "", "", "A|B|C|D|E|F|G|", "Ordre", "", "1%1|2%2|3%3|4%0|5%0|6%0|7%0|", 0, 0)
                + P.OBJET_PROPRIETE("Prop_Champ2Menu0_Choix", 1, true, true, "", "", "", "", "Choix", "", "Oui%1+Non%0", 0, 50)
                + P.OBJET_PROPRIETE("Prop_Champ1Menu1_NbDecimales", 2, true, true, "", "", "", "", "Déc", "", "2", 0, 3);
            foreach (string c in new[] { "1Menu0", "2Menu0", "1Menu1", "2Menu1", "3Menu1", "4Menu1", "5Menu1" })
                def += P.OBJET_PROPRIETE("Prop_Champ" + c + "_Type", 5, true, true, "", "", "", Types, "Type", "", c == "1Menu1" ? "2" : c == "2Menu0" ? "3" : "1", 0, 0)
                    + P.OBJET_PROPRIETE("Prop_Champ" + c + "_Colonne", 1, true, true, "", "", "", "", "Col", "", c.Substring(0, 1) + c.Substring(5), 0, 50);
            return def + "#";
        }

        // A 435-character record: a 15-character stamp, then 7 fields of 60 ended by NUL.
        static string Enreg(string code, string choix, string qte) =>
            "201701011200000" + string.Concat(new[] { code, choix, qte, "", "", "", "" }.Select(v => D.FORMATDAT(v, 60)));

        [Fact]
        public void FichierAffiche_ShowsTheMenuFileAndDeletesALine()
        {
            Assert.Equal("", P.OBJET_CREE(Menu1(), true));
            D.VG_GRepDat = Dir;
            string fic = Dir + "\\StockInPDA_Data1.Dat";
            File.WriteAllText(fic, Enreg("A001", "1", "1.5") + Enreg("B002", "0", "12.00") + Enreg("C003", "1", "-3.25"));
            string vu = null;
            Confirme();
            using (Pilote<FfichierAffiche.FormFichierAffiche>(f =>
            {
                var lv = Liste(f);
                vu = string.Join(";", Enumerable.Range(0, lv.Items.Count).Select(i => string.Join(",", lv.Items[i].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text))))
                    + ";" + string.Join(",", lv.Columns.Cast<ColumnHeader>().Select(c => c.Text));
                // The Delete key on the second line, "Oui", then the close button.
                return new[] { Ligne(lv, 1), "click 1", "key Delete", "sleep 1500", Sur(Ctl(f, "PictureBoxFERME")), "click 1" };
            }))
                FfichierAffiche.Units.FfichierAffiche.BOITEFICHIERAFFICHE(null, 0, '1', 1, false);
            Assert.Equal("A001,Oui,1.50;B002,Non,12.00;C003,Oui,-3.25;10,20,11", vu);
            Assert.Equal(Enreg("A001", "1", "1.5") + Enreg("C003", "1", "-3.25"), File.ReadAllText(fic));
        }
    }
}
