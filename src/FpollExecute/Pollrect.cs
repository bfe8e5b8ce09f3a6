/*
 * Holds the four integer edges of a rectangle. Its static constructor makes the
 * FpollExecute.Units.FpollExecute type initializer run whenever Pollrect's own type initializer
 * runs.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FpollExecute
{
	[StructLayout(LayoutKind.Auto)]
	internal struct Pollrect
    {
		///<remarks>Integer</remarks>
		public int left;
		///<remarks>Integer</remarks>
		public int top;
		///<remarks>Integer</remarks>
		public int right;
		///<remarks>Integer</remarks>
		public int bottom;

		static Pollrect() { RuntimeHelpers.RunClassConstructor(typeof(FpollExecute.Units.FpollExecute).TypeHandle); }
	}
}
