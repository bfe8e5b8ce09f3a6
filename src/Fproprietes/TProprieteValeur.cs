/*
 * Declares a property record: a name, a one-byte value type, and a string and an integer value.
 */
using System.Windows.Forms;
using Borland.Delphi;
using fgeneral.Units;
using FDeclar.Units;
using FboitesDiverses.Units;

namespace Fproprietes
{
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	internal struct TProprieteValeur
	{
		public string NomProp;
		public byte ValeurType;
		public string ValeurCours;
		public int ValeurCouri;
	};
}
