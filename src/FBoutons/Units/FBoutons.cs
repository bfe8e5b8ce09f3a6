/*
 * Detects a handheld Windows CE device by checking for \Windows\Coredll.dll, storing the answer in
 * BTpPda once the Borland System unit has been initialized.
 */
using System;
using System.IO;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace FBoutons.Units
{
	public sealed class FBoutons
	{
		internal static bool BTpPda;

		private static class UnitTypes
		{
			private static ButtonE ButtonE;
		}

		static FBoutons()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			DetectPda();
		}

		public static void DetectPda()
		{
			Boolean b;
			b = true;
			if ( File.Exists("\\Windows\\Coredll.dll") == b )
			{
				BTpPda = true;
			}
			else
			{
				BTpPda = false;
			}
		}

	}

}
