/*
 * Wraps a byte array as a Delphi-style string value with 1-based indexing, concatenation, ordering
 * and conversions to and from string, char, AnsiChar and byte[]. Most members hand their work to
 * helper routines on the Borland.Delphi.Units.System unit, whose type initializer the static
 * constructor runs first. The only state is the public Data array. Every comparison reads the sign
 * of one helper's result, and every IConvertible member turns the value into a .NET string and
 * lets Convert parse that text.
 */
namespace Borland.Delphi
{
	using System;
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
    using Borland.Delphi.Units;

	[StructLayout(LayoutKind.Auto)]
	public struct AnsiString : IFormattable, IComparable, IConvertible
	{
		/// <summary>
		/// Public and unchecked, so whatever array is stored here is what every member reads; a
		/// default AnsiString leaves it null.
		/// </summary>
		public byte[] Data;
		/// <summary>
		/// Stores the caller's array itself, so later writes to that array show through this value.
		/// </summary>
		public AnsiString(byte[] AData)
		{
			Data = AData;
		}
		public override string ToString()
		{
			string result = System.hm(Data);
			return result;
		}
		
		/// <summary>
		/// IndexerName exposes the indexer as Chars to other .NET languages. Positions are 1-based,
		/// so At = 1 reads Data[0]. At = 0, or At past the array's length, makes the array access
		/// throw IndexOutOfRangeException.
		/// </summary>
		[IndexerName("Chars")]
		public AnsiChar this[int At]
		{
			get
			{
				AnsiChar result = (AnsiChar)Data[At - 1];
				return result;
			}
			set
			{
				// Data is passed by reference, so the helper may store a different array in this
				// copy's field.
				System.hf( ref  Data, At, value);
			}
		}
		public int Length()
		{
			int result = System.gt(Data);
			return result;
		}
		public static AnsiString operator + ([In] AnsiString Left, [In] AnsiString Right)
		{
			AnsiString result;
			// Assigning Data alone is enough to use the local, because it is the struct's only
			// field.
			result.Data = System.hc(Left.Data, Right.Data);
			return result;
		}
		/// <summary>
		/// All six comparison operators go through the byte[] conversion below into one helper and
		/// test only the sign of its result. Zero means equal, and negative means Left sorts first.
		/// </summary>
		public static bool operator  == ([In] AnsiString Left, [In] AnsiString Right)
		{
			bool result = System.gz((byte[])Left, (byte[])Right) == 0;
			return result;
		}
		public static bool operator  != ([In] AnsiString Left, [In] AnsiString Right)
		{
			bool result = System.gz((byte[])Left, (byte[])Right) != 0;
			return result;
		}
		public static bool operator  < ([In] AnsiString Left, [In] AnsiString Right)
		{
			bool result = System.gz((byte[])Left, (byte[])Right) < 0;
			return result;
		}
		public static bool operator  <= ([In] AnsiString Left, [In] AnsiString Right)
		{
			bool result = System.gz((byte[])Left, (byte[])Right) <= 0;
			return result;
		}
		public static bool operator  > ([In] AnsiString Left, [In] AnsiString Right)
		{
			bool result = System.gz((byte[])Left, (byte[])Right) > 0;
			return result;
		}
		public static bool operator  >= ([In] AnsiString Left, [In] AnsiString Right)
		{
			bool result = System.gz((byte[])Left, (byte[])Right) >= 0;
			return result;
		}
		public static implicit operator AnsiString(string Value)
		{
			AnsiString result;
			result.Data = System.hl(Value);
			return result;
		}
		public static implicit operator AnsiString(char Value)
		{
			AnsiString result;
			result.Data = System.hi(Value);
			return result;
		}
		public static implicit operator AnsiString(AnsiChar Value)
		{
			AnsiString result;
			result.Data = System.hh(Value);
			return result;
		}
		public static implicit operator AnsiString(byte[] Value)
		{
			AnsiString result;
			result.Data = Value;
			return result;
		}
		public static implicit operator string(AnsiString Value)
		{
			string result = System.hm(Value.Data) ;
			return result;
		}
		/// <summary>
		/// Returns the live array rather than a copy, so writes to it change every AnsiString that
		/// shares it.
		/// </summary>
		public static implicit operator byte[] (AnsiString Value)
		{
			byte[] result = Value.Data;
			return result;
		}
		
		/// <summary>
		/// A non-null AFormat is used as a composite format string with the text as argument 0, so
		/// "[{0}]" turns abc into "[abc]". A null format returns the text unchanged and ignores
		/// AProvider.
		/// </summary>
		public string ToString(string AFormat, IFormatProvider AProvider)
		{
			string result = ToString();
			if (AFormat != null)
			{
				IFormatProvider provider = AProvider;
				string format = AFormat;
				object[] args = new object[1];
				args[0] = result;
				result = string.Format(provider, format, args);
			}
			return result;
		}

		public int CompareTo(object AValue)
		{
			int result;
			// A null argument fails the is test and takes the error branch.
			if (AValue is AnsiString)
				result = System.gz(Data, ((AnsiString)AValue).Data);
			else
			{
				// Reports an invalid cast, with a message looked up by the resource key shown. If
				// that call returns, 0 is returned.
				System.InvalidCastError(System.fy((typeof(Borland.Delphi.Units.System)), "Borland.Delphi.System:SInvalidCastString"));
				result = 0;
			}
			return result;
		}

		public TypeCode GetTypeCode()
		{
			TypeCode result = TypeCode.Object;
			return result;
		}

		/// <summary>
		/// Like each ToXxx below, this parses the text with Convert's one-argument overload, which
		/// does not receive AProvider. Text that does not fit the target type makes Convert throw.
		/// </summary>
		public short ToInt16(IFormatProvider AProvider)
		{
			short result = Convert.ToInt16(ToString(AProvider));
			return result;
		}

		public int ToInt32(IFormatProvider AProvider)
		{
			int result = Convert.ToInt32(ToString(AProvider));
			return result;
		}

		public float ToSingle(IFormatProvider AProvider)
		{
			float result = Convert.ToSingle(ToString(AProvider));
			return result;
		}

		public double ToDouble(IFormatProvider AProvider)
		{
			double result = Convert.ToDouble(ToString(AProvider));
			return result;
		}

		public DateTime ToDateTime(IFormatProvider AProvider)
		{
			DateTime result = Convert.ToDateTime(ToString(AProvider));
			return result;
		}

		public bool ToBoolean(IFormatProvider AProvider)
		{
			bool result = Convert.ToBoolean(ToString(AProvider));
			return result;
		}

		public decimal ToDecimal(IFormatProvider AProvider)
		{
			decimal result = Convert.ToDecimal(ToString(AProvider));
			return result;
		}

		public sbyte ToSByte(IFormatProvider AProvider)
		{
			sbyte result = Convert.ToSByte(ToString(AProvider));
			return result;
		}

		public byte ToByte(IFormatProvider AProvider)
		{
			byte result = Convert.ToByte(ToString(AProvider));
			return result;
		}

		public ushort ToUInt16(IFormatProvider AProvider)
		{
			ushort result = Convert.ToUInt16(ToString(AProvider));
			return result;
		}

		public uint ToUInt32(IFormatProvider AProvider)
		{
			uint result = Convert.ToUInt32(ToString(AProvider));
			return result;
		}

		public long ToInt64(IFormatProvider AProvider)
		{
			long result = Convert.ToInt64(ToString(AProvider));
			return result;
		}

		public ulong ToUInt64(IFormatProvider AProvider)
		{
			ulong result = Convert.ToUInt64(ToString(AProvider));
			return result;
		}

		public string ToString(IFormatProvider AProvider)
		{
			string result = ToString().ToString(AProvider);
			return result;
		}

		public char ToChar(IFormatProvider AProvider)
		{
			char result = Convert.ToChar(ToString(AProvider));
			return result;
		}

		/// <summary>
		/// Here AProvider does reach Convert.ChangeType, which picks the target type at run time.
		/// </summary>
		public object ToType(Type AType, IFormatProvider AProvider)
		{
			object result = Convert.ChangeType(ToString(AProvider), AType, AProvider);
			return result;
		}
		
		/// <summary>
		/// Runs the System unit's type initializer the first time a static member of this struct or
		/// its constructor is used.
		/// </summary>
		static AnsiString()
		{
			RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
		}
}

}
