/*
 * Declares TMsg, which holds a window handle, a message id, two parameters, a time and a point.
 * Its static constructor first forces the fgeneral unit's initialization.
 */
#pragma warning disable 1591

namespace fgeneral
{
	using global::System;
	using global::System.Drawing;
	using global::System.Windows.Forms;
	using global::Microsoft.WindowsCE.Forms;

	/// <summary>
	/// Auto layout lets the runtime reorder fields, so memory order need not match declaration
	/// order.
	/// </summary>
	[global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct TMsg
	{
		public global::System.IntPtr hwnd;
		public int/*UINT*/ msg;
		public global::System.IntPtr wParam;
		public global::System.IntPtr lParam;
		public int/*DWORD*/ time;
		public int pt_x;
		public int pt_y;

		static TMsg()
		{
			global::System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
		}
	}
}

#pragma warning restore 1591
