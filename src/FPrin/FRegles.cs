/*
 * Declares three plain record types with no behaviour. TRegleZone and TRegleType each carry a rule
 * reference, by name or by number (NomRegle, NumRegle), beside their own fields.
 */
using System.Windows.Forms;
using Borland.Delphi;
using Fproprietes.Units;
using fgeneral.Units;
using FDeclar.Units;
using FboitesDiverses.Units;
using FDecodeurGen.Units;

namespace FPrin
{
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	internal struct TRegle
	{
		public string NomRegle;
		public bool Actif;
		public int Identification;
		public string SepZones;
		public string SepMemor;
		public int ModeMemor;
		public bool TraiteMsg;
	}
	
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	internal struct TRegleZone
	{
		public string NomZone;
		public string NomRegle;
		public int NumRegle;
		public string Descripteur;
		public int NbreCar;
		public bool Requise;
		public bool AMemoriser;
		/// <summary>
		/// Being struct fields, ExtPosDeb and ExtNbCar default to 0 in any TRegleZone created
		/// without setting them, as do the other ints.
		/// </summary>
		public int ExtPosDeb;
		public int ExtNbCar;
	}
	
	/// <summary>
	/// TYPES, VARIABLES, CONSTANTES
	/// </summary>
	internal struct TRegleType
	{
		public int NumType;
		public string Libelle;
		public int NbCar_Min;
		public int NbCar_Max;
		public string ListeCarAutor;
		public int RegleMode;
		public int RegleZone;
		public int RegleMemor;
		public int NumRegle;
	}
}
