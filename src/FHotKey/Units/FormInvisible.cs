using System;
using System.Windows.Forms;

namespace FHotKey.Units
{
     /// <summary>
     /// The hidden window that owns the screenshot hot keys: Ctrl+R copies the screen to the
     /// clipboard and Ctrl+T to a file. They are registered when its handle is made, and freed
     /// when it goes.
     /// </summary>
     internal class FormInvisible : fgeneral.FormInvisible
     {
          const int WM_HOTKEY = 0x0312;

          public FormInvisible() : base()
          {
               CreateHandle();
          }

          protected override void OnHandleCreated(EventArgs e)
          {
               base.OnHandleCreated(e);
               FHotKey.ENREGISTREHOTKEYCOPYECRANCLIPBOARD(Handle);
               FHotKey.ENREGISTREHOTKEYCOPYECRANFICHIER(Handle);
          }

          protected override void OnHandleDestroyed(EventArgs e)
          {
               FHotKey.DETRUITHOTKEYCOPYECRANCLIPBOARD(Handle);
               FHotKey.DETRUITHOTKEYCOPYECRANFICHIER(Handle);
               base.OnHandleDestroyed(e);
          }

          protected override void WndProc(ref Message m)
          {
               if (m.Msg == WM_HOTKEY && m.WParam != IntPtr.Zero)
               {
                    if (m.WParam == FHotKey.VGF_atomCopyEcranClipBoard)
                         FHotKey.COPIEECRAN(false);
                    else if (m.WParam == FHotKey.VGF_atomCopyEcranFichier)
                         FHotKey.COPIEECRAN(true);
               }
               base.WndProc(ref m);
          }
     }

     /// <summary>
     /// The message-only window that would own the hot keys on Windows CE; the desktop uses
     /// FormInvisible.
     /// </summary>
     internal class MessageWin : Microsoft.WindowsCE.Forms.MessageWindow
     {
     }
}
