// Stand-in for the part of the Delphi for .NET runtime (Borland.Delphi.Units.System) that this
// program calls and src/Borland does not hold. Outside code: written from its callers, only the
// members they use. The short names keep the runtime's own names as the callers spell them.
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace Borland.Delphi.Units
{
	public static class System
	{
		/// <summary>Exception object of the handler being run (set by the callers' except blocks).</summary>
		public static object fx;
		public static object ExceptObject;
		public static global::System.Exception LastException;
		public static TVCLFreeNotify VCLFreeNotify;
		public static TVCLGetClassName VCLGetClassName;
		public static bool TraditionalClassNames;
		public static IProxySystemSupport ProxySystemSupport;
		public static Hashtable MethodMaps;

		// Ansi text is one byte a character, as the callers write it with (byte)char: Latin-1, not
		// the host's Encoding.Default (UTF-8 or ASCII under Mono).
		static Encoding Ansi => Encoding.GetEncoding(28591);

		// Strings: comparisons give 0 when equal, below 0 or above 0 otherwise (null is '').
		public static int ha(string a, string b) => string.CompareOrdinal(a ?? "", b ?? "");
		public static int CompareStr(string a, string b) => ha(a, b);
		public static int ComparisonString(string a, string b) => ha(a, b);
		public static int StrCompare(string a, string b) => ha(a, b);
		public static int Strcmp(string a, string b) => ha(a, b);
		public static int AnsiStrComp(string a, string b) => string.Compare(a ?? "", b ?? "", StringComparison.CurrentCulture);

		/// <summary>1-based position of Sub in S, 0 when absent.</summary>
		public static int Pos(string Sub, string S)
		{
			if (string.IsNullOrEmpty(Sub) || S == null) return 0;
			return S.IndexOf(Sub, StringComparison.Ordinal) + 1;
		}

		/// <summary>Delphi Copy: Count characters from the 1-based Index, clipped to the string.</summary>
		public static string hd(string S, int Index, int Count)
		{
			if (S == null) return "";
			if (Index < 1) Index = 1;
			if (Index > S.Length || Count <= 0) return "";
			return S.Substring(Index - 1, Math.Min(Count, S.Length - Index + 1));
		}
		public static string Copy(string S, int Index, int Count) => hd(S, Index, Count);
		public static string CopyString(string S, int Index, int Count) => hd(S, Index, Count);

		/// <summary>Delphi Delete: removes Count characters from the 1-based Index.</summary>
		public static void he(ref string S, int Index, int Count)
		{
			if (S == null || Index < 1 || Index > S.Length || Count <= 0) return;
			S = S.Remove(Index - 1, Math.Min(Count, S.Length - Index + 1));
		}

		/// <summary>Sets the character at the 0-based Index.</summary>
		public static void hg(ref string S, int Index, char C)
		{
			StringBuilder sb = new StringBuilder(S ?? "");
			while (sb.Length <= Index) sb.Append(' ');
			sb[Index] = C;
			S = sb.ToString();
		}
		public static void StrPutChar(ref string S, int Index, char C) => hg(ref S, Index, C);
		public static void SubstituteChar(ref string S, int Index, char C) => hg(ref S, Index, C);
		public static void SetChar(ref string S, int Index, char C) => hg(ref S, Index, C);

		public static string hj(char C) => C.ToString();
		public static string StrGetChar(char C) => C.ToString();
		public static string CharToStr(char C) => C.ToString();
		public static string Chr(char C) => C.ToString();
		public static char UpCase(char C) => (C >= 'a' && C <= 'z') ? (char)(C - 32) : C;
		public static string IntToStr(long Value) => Value.ToString(CultureInfo.InvariantCulture);
		/// <summary>A character as its callers use it (Pos(IntToStr(MenuNum), "12345")): the
		/// character itself, not its code ('1' gives "1", not "49").</summary>
		public static string IntToStr(char C) => C.ToString();
		public static string gj(long Value) => IntToStr(Value);

		// Numbers.
		public static long fz(double X) => (long)Math.Truncate(X);
		public static long Trunc(double X) => (long)Math.Truncate(X);
		public static long trunc(double X) => Trunc(X);

		/// <summary>Delphi Val: Code is 0 on success, else the 1-based position of the first bad character.</summary>
		public static double Val(string S, ref int Code)
		{
			S = S ?? "";
			int i = 0, n = S.Length;
			while (i < n && S[i] == ' ') i++;
			int start = i;
			if (i < n && (S[i] == '+' || S[i] == '-')) i++;
			bool hex = i < n && S[i] == '$';
			if (hex) i++;
			int digits = i;
			if (hex)
				while (i < n && Uri.IsHexDigit(S[i])) i++;
			else
			{
				while (i < n && char.IsDigit(S[i])) i++;
				if (i < n && S[i] == '.') { i++; while (i < n && char.IsDigit(S[i])) i++; }
				if (i > digits && i < n && (S[i] == 'e' || S[i] == 'E'))
				{
					int e = i + 1;
					if (e < n && (S[e] == '+' || S[e] == '-')) e++;
					if (e < n && char.IsDigit(S[e])) { i = e; while (i < n && char.IsDigit(S[i])) i++; }
				}
			}
			if (i == digits || i < n) { Code = Math.Max(i, digits) + 1; return 0; }
			Code = 0;
			string t = S.Substring(start, i - start);
			if (hex)
			{
				long v = Convert.ToInt64(t.Replace("$", "").TrimStart('+', '-'), 16);
				return t.StartsWith("-") ? -v : v;
			}
			return double.Parse(t, NumberStyles.Float, CultureInfo.InvariantCulture);
		}
		public static double ConvertToExtended(string S, ref int Code) => Val(S, ref Code);
		public static double gg(string S, ref int Code) => Val(S, ref Code);

		/// <summary>Delphi Val into an integer: no decimal point nor exponent.</summary>
		static long ValInteger(string S, ref int Code)
		{
			S = S ?? "";
			int bad = S.IndexOfAny(new[] { '.', 'e', 'E' });
			if (bad >= 0 && S.IndexOf('$') < 0) { Code = bad + 1; return 0; }
			return (long)Val(S, ref Code);
		}
		public static int ge(string S, ref int Code) => (int)ValInteger(S, ref Code);
		public static int ValLong(string S, ref int Code) => (int)ValInteger(S, ref Code);
		public static byte gc(string S, ref int Code) => (byte)ValInteger(S, ref Code);
		public static ushort gd(string S, ref int Code) => (ushort)ValInteger(S, ref Code);
		public static long gf(string S, ref int Code) => ValInteger(S, ref Code);

		// Sets of 0..255 held as a bit array of Size bytes.
		public static byte[] gp(int Low, int High, int Size)
		{
			byte[] set = new byte[Size];
			for (int i = Math.Max(Low, 0); i <= High && i < Size * 8; i++) set[i >> 3] |= (byte)(1 << (i & 7));
			return set;
		}
		public static bool gq(byte[] Set, int Value, int Size) => Value >= 0 && Value < Size * 8 && (Set[Value >> 3] & (1 << (Value & 7))) != 0;

		// Ansi strings held as byte arrays.
		public static string hm(byte[] Data) => Data == null ? "" : Ansi.GetString(Data);
		public static string ho(byte[] Data) => hm(Data);
		public static string StringOf(byte[] Data) => hm(Data);
		public static string ByteArrayToString(byte[] Data) => hm(Data);
		public static byte[] hl(string S) => Ansi.GetBytes(S ?? "");
		public static byte[] hi(char C) => Ansi.GetBytes(C.ToString());
		public static byte[] hh(AnsiChar C) => new byte[] { (byte)C };
		public static int gt(byte[] Data) => Data == null ? 0 : Data.Length;
		public static byte[] AnsiStrData(byte[] Data) => Data;
		public static byte[] hc(byte[] A, byte[] B)
		{
			byte[] r = new byte[gt(A) + gt(B)];
			if (A != null) A.CopyTo(r, 0);
			if (B != null) B.CopyTo(r, gt(A));
			return r;
		}
		/// <summary>Byte-wise comparison, the shorter first when one is a prefix of the other.</summary>
		public static int gz(byte[] A, byte[] B)
		{
			int la = gt(A), lb = gt(B);
			for (int i = 0; i < Math.Min(la, lb); i++)
				if (A[i] != B[i]) return A[i] - B[i];
			return la - lb;
		}
		public static int CompareAnsiData(byte[] A, byte[] B) => gz(A, B);
		/// <summary>Sets the 1-based character At of an Ansi string.</summary>
		public static void hf(ref byte[] Data, int At, AnsiChar C) => Data[At - 1] = (byte)C;

		/// <summary>Copy of Count elements of a dynamic array from the 0-based Index.</summary>
		public static object gk(Array Source, RuntimeTypeHandle Element, int Index, int Count)
		{
			Type t = Type.GetTypeFromHandle(Element);
			int len = Source == null ? 0 : Source.Length;
			if (Index < 0) Index = 0;
			if (Index > len) Index = len;
			Count = Math.Max(0, Math.Min(Count, len - Index));
			Array r = Array.CreateInstance(t, Count);
			if (Count > 0) Array.Copy(Source, Index, r, 0, Count);
			return r;
		}
		public static object CopyDynArray(Array Source, RuntimeTypeHandle Element, int Index, int Count) => gk(Source, Element, Index, Count);
		public static object CopyRange(Array Source, RuntimeTypeHandle Element, int Index, int Count) => gk(Source, Element, Index, Count);

		// Short strings: a length byte, then the characters.
		public static string hk(byte[] Data) => Data == null || Data.Length == 0 ? "" : Ansi.GetString(Data, 1, Math.Min(Data[0], Data.Length - 1));
		public static void hr(ref byte[] Data, int Max, string S)
		{
			byte[] b = hl(S);
			int n = Math.Min(b.Length, Max);
			Data = new byte[n + 1];
			Data[0] = (byte)n;
			Array.Copy(b, 0, Data, 1, n);
		}
		public static void hb(ref byte[] Dest, byte[] Source, int Max)
		{
			int n = Source == null || Source.Length == 0 ? 0 : Math.Min(Math.Min(Source[0], Source.Length - 1), Max);
			byte[] d = new byte[Max + 1];
			d[0] = (byte)n;
			if (n > 0) Array.Copy(Source, 1, d, 1, n);
			Dest = d;
		}

		// Strings as the platform (UTF-16) stores them, as the registry gives them.
		public static string PlatformStringOf(byte[] Data) => Data == null ? "" : Encoding.Unicode.GetString(Data);
		public static byte[] PlatformBytesOf(string S) => Encoding.Unicode.GetBytes(S ?? "");

		// Resource strings and errors.
		public static string fy(Type Unit, string Id) => Id.Substring(Id.IndexOf(':') + 1);
		public static void InvalidCastError(string Msg) => throw new InvalidCastException(Msg);

		// Classes and messages.
		public static TClass GetClassOfTypeHandle(RuntimeTypeHandle Handle) => new TClass(Handle);
		public static TClass GetClassOf(object Obj) => Obj as TClass ?? new TClass(Obj.GetType().TypeHandle);
		public static int GetMessageID(object Message)
		{
			var f = Message?.GetType().GetField("Msg");
			return f == null ? 0 : Convert.ToInt32(f.GetValue(Message));
		}
	}
}
