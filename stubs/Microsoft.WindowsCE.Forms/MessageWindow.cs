// Stand-in for Microsoft.WindowsCE.Forms (the .NET Compact Framework's CE forms library), which
// no registry serves: the message-only window and its message, as FDecodeurGen uses them. On this
// desktop the window is a hidden native window of System.Windows.Forms.
using System;

namespace Microsoft.WindowsCE.Forms
{
	/// <summary>A window message.</summary>
	public struct Message
	{
		public IntPtr HWnd;
		public int Msg;
		public IntPtr WParam;
		public IntPtr LParam;
		public IntPtr Result;
	}

	/// <summary>A hidden window that hands each message it gets to WndProc.</summary>
	public class MessageWindow : IDisposable
	{
		readonly Native FWindow;

		public MessageWindow()
		{
			FWindow = new Native(this);
			FWindow.CreateHandle(new System.Windows.Forms.CreateParams());
		}

		public IntPtr Hwnd => FWindow.Handle;

		protected virtual void WndProc(ref Message m)
		{
		}

		public void Dispose() => FWindow.DestroyHandle();

		sealed class Native : System.Windows.Forms.NativeWindow
		{
			readonly MessageWindow FOwner;
			public Native(MessageWindow Owner) { FOwner = Owner; }

			protected override void WndProc(ref System.Windows.Forms.Message m)
			{
				Message ce = new Message { HWnd = m.HWnd, Msg = m.Msg, WParam = m.WParam, LParam = m.LParam };
				FOwner.WndProc(ref ce);
				m.Result = ce.Result;
				base.WndProc(ref m);
			}
		}
	}
}
