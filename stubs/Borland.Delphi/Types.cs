// Stand-in for the Delphi for .NET runtime types that this program uses and src/Borland does not
// hold: class references, the attributes the compiler put on members, and the value types of
// Delphi (AnsiChar, LongBool, TDateTime). Outside code: written from its callers.
global using TClass = Borland.Delphi.c;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Borland.Delphi
{
	/// <summary>A class reference (Delphi's TClass): the metaclass of a type.</summary>
	public class c
	{
		protected RuntimeTypeHandle FInstanceTypeHandle;
		public c() { }
		public c(RuntimeTypeHandle Handle) { FInstanceTypeHandle = Handle; }
		public Type InstanceType() => Type.GetTypeFromHandle(FInstanceTypeHandle);
		public c ClassParent()
		{
			Type parent = InstanceType().BaseType;
			return parent == null ? null : new c(parent.TypeHandle);
		}
	}

	/// <summary>Class reference whose instances are made by CreateInstance.</summary>
	public class TypeFactory : c
	{
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class TMethodAttribute : Attribute
	{
		public uint Flags;
		public TMethodAttribute(uint Flags) { this.Flags = Flags; }
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class TAliasTypeAttribute : Attribute
	{
		public Type AliasType;
		public TAliasTypeAttribute(Type AliasType) { this.AliasType = AliasType; }
	}

	[AttributeUsage(AttributeTargets.All)]
	public class TUnitNameAttribute : Attribute
	{
		public string UnitName;
		public TUnitNameAttribute(string UnitName) { this.UnitName = UnitName; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class TClassHelperAttribute : Attribute
	{
		public Type HelpedType;
		public TClassHelperAttribute(Type HelpedType) { this.HelpedType = HelpedType; }
	}

	/// <summary>Base of class helpers: the helped instance.</summary>
	public class TClassHelperBase
	{
		public object FInstance;
	}

	/// <summary>Message-handling methods of one type, by message ID: those declared with
	/// [TMessageMethod(id)] and, as Default, one named DefaultHandler.</summary>
	public class MethodMap
	{
		readonly Dictionary<int, MethodInfo> FMethods = new Dictionary<int, MethodInfo>();
		public MethodInfo Default;
		public MethodMap(Type AType)
		{
			const BindingFlags Flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly;
			foreach (MethodInfo m in AType.GetMethods(Flags))
			{
				foreach (TMessageMethodAttribute a in m.GetCustomAttributes(typeof(TMessageMethodAttribute), false))
					FMethods[a.ID] = m;
				if (m.Name == "DefaultHandler" && m.GetParameters().Length == 1)
					Default = m;
			}
		}
		public MethodInfo this[int ID] => FMethods.TryGetValue(ID, out MethodInfo m) ? m : null;
	}

	[AttributeUsage(AttributeTargets.Method)]
	public class TMessageMethodAttribute : Attribute
	{
		public int ID;
		public TMessageMethodAttribute(int ID) { this.ID = ID; }
	}

	/// <summary>One byte character.</summary>
	public struct AnsiChar
	{
		readonly byte FValue;
		AnsiChar(byte Value) { FValue = Value; }
		public static explicit operator AnsiChar(byte Value) => new AnsiChar(Value);
		public static explicit operator AnsiChar(int Value) => new AnsiChar((byte)Value);
		public static explicit operator byte(AnsiChar Value) => Value.FValue;
	}

	/// <summary>Win32 BOOL: four bytes, non-zero for true.</summary>
	public struct LongBool
	{
		readonly int FValue;
		public static explicit operator int(LongBool Value) => Value.FValue;
		public static implicit operator bool(LongBool Value) => Value.FValue != 0;
	}

	/// <summary>Days since 30 December 1899, the fraction being the time of day.</summary>
	public struct TDateTime
	{
		readonly double FValue;
		public TDateTime(double Value) { FValue = Value; }
		public static explicit operator double(TDateTime Value) => Value.FValue;
		public static implicit operator TDateTime(DateTime Value) => new TDateTime(Value.ToOADate());
	}
}

namespace Borland.Delphi
{
	/// <summary>A rectangle as Win32's RECT, for the calls that fill one.</summary>
	[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
	public struct TRect
	{
		public int Left;
		public int Top;
		public int Right;
		public int Bottom;
	}
}
