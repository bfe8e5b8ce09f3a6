using System;
using System.Linq;
using Xunit;
using H = FHotKey.Units.FHotKey;
using static StockInPDA.Tests.BoxDriver;

namespace StockInPDA.Tests
{
    /// <summary>The screenshot hot keys the desktop start sets up (AFFECTEHOTKEY, FHotKey): under
    /// Mono their Win32 entries are missing, and the start goes on without them.</summary>
    [Collection("Gui")]
    public class HotKeyTests
    {
        [Fact]
        public void StartGoesOnWithoutTheScreenshotHotKeys()
        {
            NewStart();
            var f = new FPrin.Formprin();
            string[] menu = null;
            Run(() => f.ShowDialog(), () =>
            {
                for (int i = 0; i < 50 && !f.Panneaumenu.Controls.OfType<FBoutons.ButtonE>().Any(b => b.Visible); i++) Pump(200);
                menu = f.Panneaumenu.Controls.OfType<FBoutons.ButtonE>().Where(b => b.Visible).Select(b => b.Text).ToArray();
                f.Close();
            });
            // The hidden window that owns the hot keys was made and the snapshot folder named...
            Assert.NotNull(H.VGF_forminvisible);
            Assert.Equal("SnapShots", H.VGF_PathSnapShots);
            Assert.Equal("StockInPDA", H.VGF_NomConfig);
            // ...but no atom, so no hot key, was registered (GlobalAddAtom is not found)...
            Assert.Equal(IntPtr.Zero, H.VGF_atomCopyEcranClipBoard);
            Assert.Equal(IntPtr.Zero, H.VGF_atomCopyEcranFichier);
            // ...and the start went on to draw the root menu.
            Assert.Equal(6, menu.Length);
        }
    }
}
