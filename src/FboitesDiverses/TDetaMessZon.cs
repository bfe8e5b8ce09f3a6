/*
 * Declares a value record of two integers, NoDeLigne and NoDOrdre, and a Libelle string, with no
 * behaviour.
 */
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace FboitesDiverses
{
	[StructLayout(LayoutKind.Auto)]
	internal struct TDetaMessZon
	{
		public int NoDeLigne;
		public int NoDOrdre;
		public string Libelle;
	}
}
