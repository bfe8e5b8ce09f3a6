/*
 * Declares a parameterless notification contract and a lookup contract that reports success and
 * returns a MemberInfo through an out parameter.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Borland.Delphi
{
	public interface IFreeNotify
	{
		void BeforeFree();
	}

	public interface IProxySystemSupport
	{
		bool GetMethodAddress([TAliasType(typeof(c))] c AClass, [In] String AName, out MemberInfo ACode);
	}
}
