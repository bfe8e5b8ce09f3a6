/*
 * Holds the parts of a date and time as unsigned 16-bit fields. LayoutKind.Auto leaves their
 * memory order to the runtime. The static constructor makes the fgeneral.Units.fgeneral type
 * initializer run whenever SystemTime's own type initializer runs.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace fgeneral
{
	[StructLayout(LayoutKind.Auto)]
	internal struct SystemTime
    {
		///<remarks>ushort</remarks>
		public ushort wYear;
		///<remarks>ushort</remarks>
		public ushort wMonth;
		///<remarks>ushort</remarks>
		public ushort wDayOfWeek;
		///<remarks>ushort</remarks>
		public ushort wDay;
		///<remarks>ushort</remarks>
		public ushort wHour;
		///<remarks>ushort</remarks>
		public ushort wMinute;
		///<remarks>ushort</remarks>
		public ushort wSecond;
		///<remarks>ushort</remarks>
		public ushort wMilliseconds;

		static SystemTime() { RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle); }
	}
}
