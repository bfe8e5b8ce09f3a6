// Part of the Delphi for .NET runtime stand-in (Borland.Delphi.Units.System): IntToStr on a Char,
// as the callers use it (Pos(IntToStr(MenuNum), "12345"), "_Data" + IntToStr(MenuNum) + ".Dat").
namespace Borland.Delphi.Units
{
	public static partial class System
	{
		/// <summary>The character itself as a string (without this overload a Char would widen to
		/// its code: '1' would give "49").</summary>
		public static string IntToStr(char C) => C.ToString();
	}
}
