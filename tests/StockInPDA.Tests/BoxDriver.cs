using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace StockInPDA.Tests
{
    /// <summary>
    /// Drives a modal box as a user would: on a UI timer, each step runs against the box then
    /// on top (the one shown last), one step per tick; a step that opens a further box lets the
    /// next steps drive that one. Whatever is still open after the steps and a grace of about 3 s
    /// is closed, so no test can hang; Run then fails.
    /// </summary>
    static class BoxDriver
    {
        static readonly List<Form> Shown = new List<Form>();

        public static Form Top()
        {
            Shown.RemoveAll(f => f.IsDisposed || !f.Visible);
            foreach (Form f in Application.OpenForms)
                if (f.Visible && !Shown.Contains(f)) Shown.Add(f);
            return Shown.LastOrDefault();
        }

        /// <summary>Whether the form's Load has run (Mono's internal Form.IsLoaded).</summary>
        static bool Loaded(Form f) =>
            (bool)typeof(Form).GetProperty("IsLoaded", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(f);

        public static T Find<T>(string name) where T : Control => (T)Top().Controls.Find(name, true).FirstOrDefault();

        public static void Click(string name) => ((IButtonControl)Find<Control>(name)).PerformClick();

        /// <summary>Taps (clicks) the middle of area r of control c (all of it by default), as a real
        /// X pointer event.</summary>
        public static void Tap(Control c, System.Drawing.Rectangle? r = null)
        {
            System.Drawing.Rectangle a = r ?? c.ClientRectangle;
            System.Drawing.Point p = c.PointToScreen(new System.Drawing.Point(a.X + a.Width / 2, a.Y + a.Height / 2));
            Xdotool("mousemove " + p.X + " " + p.Y + " click 1");
            Pump(300);
        }

        /// <summary>Types text as real X key events (xdotool); {ENTER}, {ESC}, {TAB}, {BS}, {DOWN},
        /// {UP} and {SPACE} stand for those keys. Waits for the box to take them.</summary>
        public static void Keys(string keys)
        {
            foreach (string part in System.Text.RegularExpressions.Regex.Split(keys, @"(\{[A-Z]+\})"))
            {
                if (part == "") continue;
                string key;
                if (KeyNames.TryGetValue(part, out key)) Xdotool("key --clearmodifiers " + key);
                else Xdotool("type --clearmodifiers --delay 20 -- \"" + part + "\"");
            }
            Pump(300);
        }

        static readonly Dictionary<string, string> KeyNames = new Dictionary<string, string>
        {
            { "{ENTER}", "Return" }, { "{ESC}", "Escape" }, { "{TAB}", "Tab" }, { "{BS}", "BackSpace" },
            { "{DOWN}", "Down" }, { "{UP}", "Up" }, { "{SPACE}", "space" },
        };

        public static void Xdotool(string args)
        {
            var p = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("xdotool", args) { UseShellExecute = false });
            p.WaitForExit(5000);
        }

        public static void Pump(int ms)
        {
            for (int i = 0; i < ms / 20; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        /// <summary>Activates a form as a window manager would (there is none under Xvfb): X input
        /// focus, then the root's _NET_ACTIVE_WINDOW, from which WinForms raises Activated.</summary>
        public static void Activate(Form f)
        {
            InputMethod();
            // Even when WinForms deems it active: a box shown again may have lost the X focus.
            if (X == IntPtr.Zero) X = XOpenDisplay(IntPtr.Zero);
            IntPtr w = f.Handle;
            XSetInputFocus(X, w, 1, IntPtr.Zero);
            XChangeProperty(X, XDefaultRootWindow(X), XInternAtom(X, "_NET_ACTIVE_WINDOW", false), (IntPtr)33, 32, 0, ref w, 1);
            XFlush(X);
            for (int i = 0; i < 25 && Form.ActiveForm != f; i++) Pump(20);
            Pump(60);
        }

        /// <summary>Mono's X11 keyboard turns Esc into a KeyPress (char 27), which the boxes act
        /// on, only through its X input method. Its start sometimes fails ("Could not set X locale
        /// modifiers") when another thread of the test host uses the C locale at that moment; the
        /// input method is then set up again, as the start would have done it.</summary>
        static void InputMethod()
        {
            const System.Reflection.BindingFlags Tout = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static
                | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public;
            object clavier = typeof(Form).Assembly.GetType("System.Windows.Forms.XplatUIX11")?.GetField("Keyboard", Tout)?.GetValue(null);
            if (clavier == null || (IntPtr)clavier.GetType().GetField("xim", Tout).GetValue(clavier) != IntPtr.Zero) return;
            clavier.GetType().GetMethod("SetupXIM", Tout).Invoke(clavier, null);
            IntPtr fenetre = (IntPtr)clavier.GetType().GetField("client_window", Tout).GetValue(clavier);
            if (fenetre != IntPtr.Zero) clavier.GetType().GetMethod("FocusIn", Tout).Invoke(clavier, new object[] { fenetre });
        }

        static IntPtr X;
        [DllImport("libX11")] static extern IntPtr XOpenDisplay(IntPtr name);
        [DllImport("libX11")] static extern IntPtr XDefaultRootWindow(IntPtr d);
        [DllImport("libX11")] static extern IntPtr XInternAtom(IntPtr d, string name, bool onlyIfExists);
        [DllImport("libX11")] static extern int XChangeProperty(IntPtr d, IntPtr w, IntPtr property, IntPtr type, int format, int mode, ref IntPtr data, int n);
        [DllImport("libX11")] static extern int XSetInputFocus(IntPtr d, IntPtr w, int revert, IntPtr time);
        [DllImport("libX11")] static extern int XFlush(IntPtr d);

        /// <summary>The main window's statics as a new process of the program has them: root menu,
        /// menu table not yet filled.</summary>
        public static void NewStart()
        {
            FPrin.Units.FPrin.VG_FMenuCour = "";
            FDeclar.Units.FDeclar.VG_GTabInfoMenu = new FDeclar.TInfoMenu[6];
        }

        /// <summary>Steps that Run hands on only once their condition holds (JobFichiers.Si).</summary>
        public static readonly Dictionary<Action, Func<bool>> Conditions = new Dictionary<Action, Func<bool>>();

        public static R Run<R>(Func<R> show, params Action[] steps)
        {
            var queue = new LinkedList<Action>(steps);
            int idle = 0, ticks = 0;
            bool forced = false;
            Form running = null;
            Exception failure = null;
            var timer = new Timer { Interval = 150 };
            timer.Tick += (s, e) =>
            {
                if (++ticks > 200)
                {
                    // 30 s: whatever holds the test, every modal box is cancelled.
                    forced = true;
                    foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList()) f.DialogResult = DialogResult.Cancel;
                    return;
                }
                Form top = Top();
                // A box still in its Load (one calling DoEvents there lets this timer tick) is not
                // driven yet: a step run inside that Load would hold it up until the step ends.
                if (top == null || top == running || !Loaded(top)) return;
                if (queue.Count > 0)
                {
                    Action step = queue.First.Value;
                    Func<bool> pret;
                    if (Conditions.TryGetValue(step, out pret) && !pret()) return;
                    queue.RemoveFirst();
                    running = top;
                    // Run outside the tick, so that a step opening a further box leaves the timer
                    // free to drive that one; a box closed meanwhile (the program pumps messages
                    // between two boxes) gives the step back to the next one.
                    top.BeginInvoke((Action)(() =>
                    {
                        if (Top() != top) { queue.AddFirst(step); running = null; return; }
                        try { Activate(top); step(); }
                        catch (Exception ex) { failure = failure ?? ex; queue.Clear(); }
                        finally { running = null; }
                    }));
                }
                else if (++idle > 20)
                {
                    forced = true;
                    top.DialogResult = DialogResult.Cancel;
                    top.Close();
                }
            };
            // An exception escaping a handler fails the test instead of opening the exception box.
            System.Threading.ThreadExceptionEventHandler thrown = (s, e) => failure = failure ?? e.Exception;
            Application.ThreadException += thrown;
            timer.Start();
            R r;
            try { r = show(); }
            finally { timer.Stop(); timer.Dispose(); Application.ThreadException -= thrown; }
            if (failure != null) throw new Exception("box step failed", failure);
            if (queue.Count > 0 || forced) throw new Exception("box closed by the driver, " + queue.Count + " steps left undone");
            return r;
        }

        public static void Run(Action show, params Action[] steps) => Run<int>(() => { show(); return 0; }, steps);
    }
}
