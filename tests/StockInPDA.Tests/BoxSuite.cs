using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static StockInPDA.Tests.BoxDriver;

namespace StockInPDA.Tests
{
    /// <summary>Boxes opened one after another from a menu (the configuration and settings jobs), each step
    /// waiting for its own box.</summary>
    static class BoxSuite
    {
        public static string[] Buttons(FPrin.Formprin f) =>
            f.Panneaumenu.Controls.OfType<FBoutons.ButtonE>().Where(b => b.Visible).Select(b => b.Text).ToArray();

        /// <summary>The title of the menu the main window shows.</summary>
        public static string Title(FPrin.Formprin f) =>
            f.Panneaumenu.Controls.OfType<Label>().First(l => l.Visible && l.Top == 3 && l.Left == 0).Text.Trim();

        /// <summary>A file beside the program.</summary>
        public static string Fic(string nom) => (FDeclar.Units.FDeclar.VG_GRepProg + "\\" + nom).Replace('\\', System.IO.Path.DirectorySeparatorChar);

        /// <summary>The main window as a new start shows it, at its root menu (10 s at most).</summary>
        public static FPrin.Formprin Start()
        {
            NewStart();
            var f = new FPrin.Formprin();
            f.Show();
            for (int i = 0; i < 50 && !f.Panneaumenu.Visible; i++) Pump(200);
            Activate(f);
            return f;
        }

        /// <summary>True for the box whose title is titre (and with texte in one of its labels).</summary>
        public static Func<Form, bool> Boite(string titre, string texte = "") =>
            top => top.Controls.Find("LabelTitre", true).Any(c => c.Visible && c.Text.Trim() == titre)
                && top.Controls.Cast<Control>().SelectMany(Tous).Any(c => c is Label && c.Visible && c.Text.Contains(texte));

        public static System.Collections.Generic.IEnumerable<Control> Tous(Control c) => new[] { c }.Concat(c.Controls.Cast<Control>().SelectMany(Tous));

        /// <summary>As BoxDriver.Run, but each step waits for its own box (by title) to be on top:
        /// between two boxes the main window is on top for a moment, and one box form is shown
        /// again for the next box. Whatever is still open after 30 s is cancelled; the test then
        /// fails.</summary>
        public static void Suite(Action show, params (Func<Form, bool> quand, Action faire)[] etapes)
        {
            int n = 0, ticks = 0;
            Form enCours = null;
            Exception err = null;
            var t = new Timer { Interval = 150 };
            t.Tick += (s, e) =>
            {
                if (++ticks > 200)
                {
                    foreach (Form m in Application.OpenForms.Cast<Form>().Where(x => x.Modal).ToList()) m.DialogResult = DialogResult.Cancel;
                    return;
                }
                Form top = Top();
                if (n >= etapes.Length || top == null || top == enCours || !etapes[n].quand(top)) return;
                var et = etapes[n++];
                enCours = top;
                top.BeginInvoke((Action)(() =>
                {
                    try { Activate(top); et.faire(); }
                    catch (Exception ex) { err = err ?? ex; n = etapes.Length; }
                    finally { enCours = null; }
                }));
            };
            t.Start();
            // The key that opens the first box goes to the window on top: after a box has closed,
            // the X focus may still be on its gone window.
            Activate(Top());
            try { show(); }
            finally { t.Stop(); t.Dispose(); }
            if (err != null) throw new Exception("box step failed", err);
            Assert.Equal(etapes.Length, n);
        }

        /// <summary>Line n of the box's list tapped, then Enter.</summary>
        public static void Pick(int n)
        {
            var lv = Find<ListView>("ListView6");
            Tap(lv, lv.Items[n].Bounds);
            Keys("{ENTER}");
        }
    }
}
