/*
 * Declares two structs of unsigned 32-bit fields with no behaviour. The second repeats the first's
 * three fields in the same order and adds MinLen and MaxLen after them, so with sequential layout
 * both begin with the same three fields.
 */
using System;
using System.Windows.Forms;
using Borland.Delphi;
using Microsoft.WindowsCE.Forms;
using FDecodeurGen.Units;
using FPrin.Units;
using fgeneral.Units;
using FboitesDiverses.Units;
using FRegles.Units;
using fdateheure.Units;

namespace FDecodeurGen
{
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	internal struct THONEYWELL_SCANSYMBOLOGY_2
	{
		public uint StructSize;
		public uint mask;
		public uint Flags;
	};
	
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	internal struct THONEYWELL_SCANSYMBOLOGY_1
	{
		public uint StructSize;
		public uint mask;
		public uint Flags;
		public uint MinLen;
		public uint MaxLen;
	};
}
