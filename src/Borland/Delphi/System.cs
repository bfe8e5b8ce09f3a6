/*
 * Defines attributes for enums: a parameterless base and a subclass that stores an integer
 * minimum, a maximum and a base type given at construction. The subclass exposes them through
 * read-only properties, which Browsable(false) hides from designers.
 */
using System;
using System.ComponentModel;

namespace Borland.Delphi
{
	[AttributeUsage(AttributeTargets.Enum), TUnitName("Borland.Delphi.System")]
	public class TSubrangeAttribute : Attribute
	{
		public TSubrangeAttribute()
		{
		}
	}

	///<remarks>TSubrangeAttribute</remarks>
	[AttributeUsage(AttributeTargets.Enum), TUnitName("Borland.Delphi.System")]
	public class TInt32SubrangeAttribute : TSubrangeAttribute
	{
		///<remarks>int</remarks>
		int FMinValue;
		///<remarks>int</remarks>
		int FMaxValue;
		///<remarks>Type</remarks>
		Type FBaseType;

		/// <summary>
		/// The values are stored as given: nothing checks that AMinValue is at most AMaxValue or
		/// that ABaseType is non-null.
		/// </summary>
		public TInt32SubrangeAttribute(int AMinValue, int AMaxValue, Type ABaseType) : base()
		{
			FMinValue = AMinValue;
			FMaxValue = AMaxValue;
			FBaseType = ABaseType;
		}

		///<remarks>int</remarks>
		[Browsable(false)]
		public int MinValue
		{
			get { int Result = FMinValue; return Result; }
		}

		///<remarks>int</remarks>
		[Browsable(false)]
		public int MaxValue
		{
			get { int Result = FMaxValue; return Result; }
		}

		///<remarks>Type</remarks>
		[Browsable(false)]
		public Type BaseType
		{
			get { Type Result = FBaseType; return Result; }
		}
	}
}
