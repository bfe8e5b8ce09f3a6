/*
 * Declares an auto-laid-out struct that bundles integer, double and string fields into one
 * value-type record.
 */
namespace Borland.Delphi
{
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto)]
	internal struct ValConversionState
	{
		public int I;
		public int Len;
		public int K;
		public double LDouble;
		public string S;
		public int Digit;
		public double LResult;
	}
}
