/*
 * Declares an attribute for structs that carries a one-byte size, with a nested factory that
 * records the attribute's type handle and builds instances from a size. It also declares three
 * plain records. Of these, only TLXE_SCANSYMBOLOGY has behaviour: its byte buffers are allocated
 * by __Initialize__ and made private by dr.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace Borland.Delphi
{
	[AttributeUsage(AttributeTargets.Struct)]
	[TUnitName("Borland.Delphi.System")]
	public class TShortStringAttribute : Attribute
	{
		private byte FSize;

		public TShortStringAttribute(byte Size)
		{
			FSize = Size;
		}

		[Browsable(false)]
		public byte Size
		{
			get
			{
				byte result;
				result = FSize;
				return result;
			}
		}

		[CLSCompliant(false), ComVisible(false)]
		public class TShortStringAttribute_ClassFactory : TypeFactory
		{
			public static TShortStringAttribute_ClassFactory Instance = new TShortStringAttribute_ClassFactory();
			public TShortStringAttribute_ClassFactory()
			{
			   FInstanceTypeHandle = typeof( TShortStringAttribute ).TypeHandle;
			}
			public virtual object CreateInstance(byte Size)
			{
			   object Result = new TShortStringAttribute(Size);
			   return Result;
			}
		}
	}
}

namespace FDecodeurGen
{
	[StructLayout(LayoutKind.Auto)]
	internal struct TPSC_DcdParam
	{
		public int index;
		public int valeur;
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct TLXE_SCANSYMBOLOGY
	{
		public bool enregok;
		public byte[] sname;
		public int codenab;
		public int sminlen;
		public int smaxlen;
		public int striplead;
		public int leadval;
		public int striprail;
		public int trailval;
		public int stripid;
		public int useprefix;
		public int usesuffix;
		public byte[] prefix;
		public byte[] suffix;

		/// <summary>
		/// Allocates the buffers: 65 bytes each for suffix and prefix and 33 for sname. A default
		/// struct leaves all three null.
		/// </summary>
		public void __Initialize__()
		{
			suffix = new byte[65];
			prefix = new byte[65];
			sname = new byte[33];
		}

		/// <summary>
		/// Assigning a struct copies only the array references, so this replaces each non-null
		/// array with a clone and the copy stops sharing buffers with its source. Null arrays stay
		/// null.
		/// </summary>
		public void dr()
		{
			if (suffix != null)
				suffix = (byte[])suffix.Clone();
			if (prefix != null)
				prefix = (byte[])prefix.Clone();
			if (sname != null)
				sname = (byte[])sname.Clone();
		}
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct THONEYWELL_SCANSYMBOLOGY
	{
		public byte StructID;
		public int SymID;
		public uint Flags;
		public uint MinLen;
		public uint MaxLen;
	}
}
