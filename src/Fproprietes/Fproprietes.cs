/*
 * Declares plain data structs: one for an object definition, one for a property with its settings
 * and current values, and three lookup entries that pair a name or an int with another int. None
 * has methods. Each static constructor forces the static constructor of
 * Fproprietes.Units.Fproprietes to run, so that type is initialized before any of these structs is
 * first touched.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Fproprietes
{
	/// <summary>
	/// LayoutKind.Auto lets the runtime reorder fields, so these structs cannot be marshaled to
	/// unmanaged code that expects a fixed field order.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TUnObjetDef
	{
		public string NomObj;
		public string LibelleObj;
		public int GroupeObj;

		#region Class Initialize/Finalize
		// Initialization for struct "TUnObjetDef"
		static TUnObjetDef()
		{	RuntimeHelpers.RunClassConstructor(typeof(Fproprietes.Units.Fproprietes).TypeHandle);
		}
		#endregion
	}
	[StructLayout(LayoutKind.Auto)]
	public struct TUnObjetPropriete
	{
		public string NomProp;
		public string LibelleProp;
		public string DetailProp;
		public string CommentProp;
		public string InterneProp;
		public				byte TypeProp;

		public				byte IniProp;

		public				byte ModifProp;

		public string ConditionModifProp;
		public string ConditionProp;
		/// <summary>
		/// The current value is stored three ways: as a string, as an int and as a bool. Each is a
		/// separate field that the struct does not keep in sync.
		/// </summary>
		public string Valeurcours;
		public int Valeurcouri;
		public bool Valeurcourb;
		public int Valeurmin;
		public int Valeurmax;

		#region Class Initialize/Finalize
		// Initialization for struct "TUnObjetPropriete"
		static TUnObjetPropriete()
		{	RuntimeHelpers.RunClassConstructor(typeof(Fproprietes.Units.Fproprietes).TypeHandle);
		}
		#endregion
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct TUnObjetProprieteRech
	{
		public string NomPropMaj;
		public int AdresseProp;

		#region Class Initialize/Finalize
		// Initialization for struct "TUnObjetProprieteRech"
		static TUnObjetProprieteRech()
		{	RuntimeHelpers.RunClassConstructor(typeof(Fproprietes.Units.Fproprietes).TypeHandle);
		}
		#endregion
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct TUnObjetDefRech
	{
		public string NomObjMaj;
		public int AdresseObj;

		#region Class Initialize/Finalize
		// Initialization for struct "TUnObjetDefRech"
		static TUnObjetDefRech()
		{	RuntimeHelpers.RunClassConstructor(typeof(Fproprietes.Units.Fproprietes).TypeHandle);
		}
		#endregion
	}
	[StructLayout(LayoutKind.Auto)]
	internal struct TUnObjetProprieteObjRech
	{
		public int AdresseObj;
		public int AdresseProp;

		#region Class Initialize/Finalize
		// Initialization for struct "TUnObjetProprieteObjRech"
		static TUnObjetProprieteObjRech()
		{	RuntimeHelpers.RunClassConstructor(typeof(Fproprietes.Units.Fproprietes).TypeHandle);
		}
		#endregion
	}
}
