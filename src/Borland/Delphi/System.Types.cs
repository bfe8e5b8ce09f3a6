/*
 * Declares four delegate signatures: an object callback, a Type-and-name-to-string mapper, and two
 * parameterless handlers.
 */
using System;

namespace Borland.Delphi
{
	public delegate void TVCLFreeNotify(object AInstance);

	public delegate string TVCLGetClassName(Type AType, string ASuggestedName);

	public delegate void TVCLInitLocaleOverride();

	public delegate void _FinalizeHandler();
}
