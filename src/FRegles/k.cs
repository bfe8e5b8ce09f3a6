/*
 * Declares two value records for the FRegles unit, each with a static constructor that forces that
 * unit's initialization before the record type is first used.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace FRegles
{
	/// <summary>
	/// Auto layout leaves field order to the runtime, so this record cannot be passed by position
	/// to native code.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	internal struct TRegleCabZone
	{
		public string NomZone;

		public string Descripteur;

		public int NbreCar;

		public bool Requise;

		public bool AMemoriser;

		public string ListecarAutorise;

		public int NbCarMin;

		public int NbCarMax;

		public bool ExtActif;

		public int ExtPosDeb;

		public int ExtNbcar;

		public int RetOrdre;

		public int RetTraite;

		public bool RetGS;

		public bool RetErr;

		public string RetZoneBrute;

		public string RetZoneNette;

		/// <summary>
		/// Runs the FRegles unit's class constructor on first use of this type.
		/// </summary>
		static TRegleCabZone()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FRegles.Units.FRegles).TypeHandle);
		}
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct TRegleCabElement
	{
		public bool Actif;

		public string Contenu;

		public string Descripteur;

		public bool LgVariable;

		static TRegleCabElement()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FRegles.Units.FRegles).TypeHandle);
		}
	}
}
