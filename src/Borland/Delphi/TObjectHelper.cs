using System;
using System.Reflection;
using System.Windows.Forms;
using System.Collections;
using System.Runtime.InteropServices;

using Borland.Delphi.Units;

namespace Borland.Delphi
{
#region Class TObjectHelper
	/// <summary>
	/// Provides methods as on TObject in Delphi for .NET native code.
	/// </summary>
	[TUnitName("Borland.Delphi.System")]
	[TClassHelper(typeof(Object))]
	[ComVisible(false),CLSCompliant(false)]
	public class TObjectHelper : TClassHelperBase
	{
		/// <summary>
		/// Disposes of an object instance.
		/// </summary>
		/// <param name="Self">The object to dispose of.</param>
		[TMethod(32u)]
		public static void Free(object Self)
		{
			// Only IDisposable instances are freed. Null or non-disposable objects are left
			// untouched, so neither BeforeFree nor VCLFreeNotify runs for them.
			if ((Self != null) && (Self is IDisposable))
			{
				{
					// The object's own notification runs first, then the global hook, then
					// Dispose, so both see the object before it is disposed.
					IFreeNotify tofree = Self as IFreeNotify;
					if (tofree != null)
					{
						tofree.BeforeFree();
						tofree = null;
					}
				}
				// The global hook is optional. When it is unset, the object is disposed without
				// notifying it.
				if (Units.System.VCLFreeNotify != null)
					Units.System.VCLFreeNotify(Self);
				((IDisposable)(Self)).Dispose();
			}
		}

		/// <summary>
		/// Gets an object's type.
		/// </summary>
		/// <param name="Self">An object reference.</param>
		/// <returns>The TClass of Self.</returns>
		[TMethod(32u)]
		public static TClass ClassType(object Self)
		{
			TClass Result;
			// The instance's TClass is rebuilt from the runtime type handle of its instance type.
			Result = Units.System.GetClassOfTypeHandle(TObjectHelper.ClassInfo(Units.System.GetClassOf(Self)).TypeHandle);
			return Result;
		}

		/// <summary>
		/// Gets the name of a class.
		/// </summary>
		/// <param name="Self">A TClass class.</param>
		/// <returns>The name of the class.</returns>
		[TMethod(36u)]
		public static string ClassName(TClass Self)
		{
			Type ClassType = Self.InstanceType();
			string Result = ClassType.Name;

			// Without this flag the plain .NET name is returned, e.g. "Object" rather than
			// "TObject".
			if (Units.System.TraditionalClassNames)
			{
				if (ClassType.Equals(typeof(object)))
					Result = "TObject";
				else if (ClassType.Equals(typeof(Guid)))
					Result = "TGUID";
				else if (ClassType.Equals(typeof(TClass)))
					Result = "TClass";

				// The hook gets the name after the built-in substitutions and may replace it for
				// any type.
				if (Units.System.VCLGetClassName != null)
					Result = Units.System.VCLGetClassName(ClassType, Result);

			}
			return Result;
		}

		/// <summary>
		/// Determines the type (TClass) of a class or object and compares the type with a named class.
		/// </summary>
		/// <param name="Self">A TClass class.</param>
		/// <param name="Name">A string that contains the name of the object type you want to compare to the class type. The string is case-insensitive.</param>
		/// <returns>true if Name matches the class name of the class (case-insensitive).</returns>
		[TMethod(36u)]
		public static bool ClassNameIs(TClass Self, [In] string Name)
		{
			bool Result;
			// The comparison ignores case, so "tobject" matches "TObject".
			Result = string.Compare(TObjectHelper.ClassName(Self), Name, true) == 0;
			return Result;
		}

		/// <summary>
		/// Returns the parent class type of a class type.
		/// </summary>
		/// <param name="Self">A TClass class.</param>
		/// <returns>The type of the parent class of the class.</returns>
		[TMethod(36u)]
		public static TClass ClassParent(TClass Self)
		{
			TClass Result = Self.ClassParent();
			return Result;
		}

		/// <summary>
		/// Obtains an instance's System.Type.
		/// </summary>
		/// <param name="Self">A TClass class.</param>
		/// <returns>A reference to an instance's System.Type</returns>
		[TMethod(36u)]
		public static Type ClassInfo(TClass Self)
		{
			Type Result = Self.InstanceType();
			return Result;
		}

		/// <summary>
		/// Indicates whether the class it applies to is the same as, or a descendent of the class specified by AClass.
		/// </summary>
		/// <param name="Self">A TClass class.</param>
		/// <param name="AClass">A TClass class to compare with.</param>
		/// <returns>true if the class it applies to is the same class as, or a descendant of AClass.</returns>
		[TMethod(36u)]
		public static bool InheritsFrom(TClass Self, TClass AClass)
		{
			bool Result = false;
			// A null on either side gives false instead of throwing.
			if ((Self != null) && (AClass != null))
			{
				Type SelfType = ClassInfo(Self);
				Type SuperType = ClassInfo(AClass);
				// IsAssignableFrom makes a class inherit from itself and also from any interface
				// it implements.
				Result = SuperType.IsAssignableFrom(SelfType);
			}
			return Result;
		}

		/// <summary>
		/// Used to check whether a method (by name) is implemented in the class type.
		/// </summary>
		/// <param name="Self">A TClass class.</param>
		/// <param name="AName">The name of the method you're interested in.</param>
		/// <returns>Returns the address of the implementation of the method named by AName, or nil if AName doesn't name a method of the class.</returns>
		[TMethod(36u)]
		public static MemberInfo MethodAddress(TClass Self, [In] string AName)
		{
			MemberInfo Result;
			// Proxy support gets the first chance. Reflection is used only when proxy support is
			// absent or reports no match. Only instance methods are found, public or not.
			// GetMethod throws AmbiguousMatchException when the name is overloaded.
			if ((Units.System.ProxySystemSupport == null) || !Units.System.ProxySystemSupport.GetMethodAddress(Self, AName, out Result))
				if ((AName != null) && (AName.Length > 0))
					Result = Self.InstanceType().GetMethod(AName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.InvokeMethod | BindingFlags.Instance);
				else
					Result = null;
			return Result;
		}

		/// <summary>
		/// Returns the name of the method at the specified address.
		/// </summary>
		/// <param name="Self">A TClass class.</param>
		/// <param name="ACode">The address of a method of the class.</param>
		/// <returns>Returns the name of the method located at the address passed in ACode.
		/// If the method address is nil or the method isn't implemented by the class, returns an empty string.</returns>
		[TMethod(36u)]
		public static string MethodName(TClass Self, MemberInfo ACode)
		{
			string Result;
			if ((ACode == null))
				Result = "";
			else if ((Units.System.Strcmp(ACode.Name, "") == 0) || (ACode.DeclaringType == null))
				Result = "";
			else if ((!ACode.DeclaringType.Equals(TObjectHelper.ClassInfo(Self))) && !ACode.DeclaringType.IsAssignableFrom(TObjectHelper.ClassInfo(Self)))
				Result = "";
			else
				Result = ACode.Name;
			return Result;
		}

		/// <summary>
		/// Checks whether a specified field exists in an object and, if so, returns its field information.
		/// </summary>
		/// <param name="Self">The object to check.</param>
		/// <param name="AName">A string containing the name of the field you want access to.</param>
		/// <returns>If the specified field exists, FieldAddress returns the field information of Object.AName.
		/// Otherwise, FieldAddress returns nil.</returns>
		[TMethod(32u)]
		public static object FieldAddress(object Self, [In] string AName)
		{
			object Result;
			if ((AName != null) && (AName.Length > 0))
				Result = Self.GetType().GetField(AName);
			else
				Result = null;
			return Result;
		}

		/// <summary>
		/// Dispatches a message to the message handling method of an object.
		/// </summary>
		/// <param name="Self">An object reference.</param>
		/// <param name="Message">The message to dispatch.</param>
		[TMethod(32u)]
		public static void Dispatch(object Self, ref object Message)
		{
			// A single argument array is reused so that a by-ref handler's write-back can be read
			// from args[0].
			object[] args = new object[1]{
                                             Message};

			int MsgInt = Units.System.GetMessageID(Message);

			Type ParamInstance;
			MethodInfo mdh2 = null;
			bool gotconved = false;

			// The walk goes from the runtime type toward the root, so the most derived handler for
			// an ID wins.
			for (Type ObjTyp = Self.GetType(); ObjTyp != null; ObjTyp = ObjTyp.BaseType)
			{
				// Method maps are built lazily and cached per type handle in a shared table.
				if (Units.System.MethodMaps == null)
					Units.System.MethodMaps = new Hashtable();
				MethodMap methodMap = (MethodMap)Units.System.MethodMaps[ObjTyp.TypeHandle];
				if (methodMap == null)
				{
					methodMap = new MethodMap(ObjTyp);
					Units.System.MethodMaps[ObjTyp.TypeHandle] = methodMap;
				}

				MethodInfo methodInfo = methodMap[MsgInt];
				if (methodInfo != null)
				{
					// Handlers take the message as their first parameter. A by-ref parameter is
					// unwrapped to its element type for the instance check.
					ParamInstance = methodInfo.GetParameters()[0].ParameterType;

					if (ParamInstance.IsByRef)
						ParamInstance = ParamInstance.GetElementType();
					gotconved = false;
					{
						if (ParamInstance.IsInstanceOfType(Message))
						{
							//MessageHandling without Message conversion
							args[0] = Message;
						}
						else
						{
							// Convert.ChangeType needs an IConvertible message and throws
							// InvalidCastException otherwise.
							gotconved = true;
							//Convert Delphi Message to .Net Message type object
							args[0] = Convert.ChangeType(Message, ParamInstance, System.Globalization.NumberFormatInfo.InvariantInfo);
						}
					}

					//Call Method
					try
					{
						methodInfo.Invoke(Self, args);
					}
					catch (System.Exception E)
					{
						// The exception is recorded, then the innermost exception from the handler
						// is rethrown instead of reflection's wrapper.
						Units.System.LastException = E;
						System.Exception ex = E;
						while (ex is System.Reflection.TargetInvocationException && (ex as System.Reflection.TargetInvocationException).InnerException != null)
							ex = (ex as System.Reflection.TargetInvocationException).InnerException;
						throw ex;
					}

					// A converted message is not copied back, so the handler's changes to the
					// converted value never reach the caller.
					if (!gotconved)
						//MessageHandling without Message conversion -> no back conversion
						Message = args[0];
					// Only the first matching handler runs, and no further base types are
					// searched.
					return;
				}
				else
				{
					// The default handler comes from the most derived type that has one. It runs
					// only when no type in the chain handles the ID.
					if (mdh2 == null)
						mdh2 = methodMap.Default;
				}
			}
			if (mdh2 != null)
			{
				// The default handler gets the message unconverted, and its result is always
				// copied back.
				args[0] = Message;
				try
				{
					mdh2.Invoke(Self, args);
				}
				catch (System.Exception E)
				{
					Units.System.LastException = E;
					System.Exception ex = E;
					while (ex is System.Reflection.TargetInvocationException && (ex as System.Reflection.TargetInvocationException).InnerException != null)
						ex = (ex as System.Reflection.TargetInvocationException).InnerException;
					throw ex;
				}
				Message = args[0];
			}
		}

		public TObjectHelper()
		{
		}

		/// <summary>
		/// These instance forms forward to the static methods, using the wrapped FInstance as Self.
		/// </summary>
		[TMethod(129u)]
		public void Dispatch(ref object Message)
		{
			Dispatch(FInstance, ref Message);
		}

		[TMethod(129u)]
		public object FieldAddress([In] string AName)
		{
			object Result = FieldAddress(FInstance, AName);
			return Result;
		}

		[TMethod(129u)]
		public TClass ClassType()
		{
			TClass Result = ClassType(FInstance);
			return Result;
		}

		[TMethod(129u)]
		public void Free()
		{
			Free(FInstance);
		}
	}
#endregion
}
