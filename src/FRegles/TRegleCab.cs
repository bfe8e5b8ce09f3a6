/*
 * Declares a plain value record of rule fields: status and version bytes, separator characters,
 * MemorNbCarMin and MemorNbCarMax limits, an allowed-character list and several result strings,
 * with no behaviour.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;

namespace FRegles
{
	[StructLayout(LayoutKind.Auto)]
	internal struct TRegleCab
	{
		public byte RegleStatut;
		public bool RegleOk;
		public int RegleNoZonePrimaire;
		public byte RegleVersionPrec;
		public string RegleParametresPrec;
		public string NomRegle;
		public byte IdZones;
		public char SepZones;
		public char SepMemor;
		public bool SepMemorActif;
		public string MemorListecarAutorise;
		public int MemorNbCarMin;
		public int MemorNbCarMax;
		public bool ModeMemor;
		public string ListeCab;
		public string RegleRetZones;
		public string RegleRetZoneMemorisation;
		public string RegleRetCabLu;
		public string RegleRetZonePrimaire;
		public string RegleRetMsgErr;
	}
}
