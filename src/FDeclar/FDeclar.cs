/*
 * Declares plain value-type records with public fields that callers fill and read directly, with
 * no methods or checks. Each record has a static constructor that calls for the
 * FDeclar.Units.FDeclar type initializer. TRegleCabInfos nests five TRegleCabChamp values.
 * Assigning any of these records copies every field, including nested records, so changes made
 * through the copy do not reach the original.
 */
namespace FDeclar
{
	using System.Runtime.InteropServices;
	using System.Runtime.CompilerServices;
	using Borland.Delphi.Units;

	/// <summary>
	/// A default instance has defini false, sel 0 and all five strings null, so readers must allow
	/// for null text.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TChampSaisie
	{
		public bool defini;
		public string valeur;
		public int sel;
		public string selvaleur;
		public string rappel;
		public string libelle;

		/// <summary>
		/// RunClassConstructor does nothing more if the FDeclar initializer has already run; each
		/// record here repeats this call.
		/// </summary>
		static TChampSaisie()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
		}
	}



	/// <summary>
	/// In a default instance every int is 0, every bool false, every string null, and MenuLettre,
	/// XChampIdem and XClefRechSep hold '\0'.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TInfoMenu
	{
		public string PathNomficInterne;
		public bool IndexInterneActif;
		public string ListeIndexInterne;
		public string ListeIndexInterneCommunsSiPrems;
		public string ListeEcrit;
		public char MenuLettre;
		public string MenuOpt;
		public bool DoublonInterdit;
		public bool RappelChampsCommuns;
		public int DernPosEnreg;
		public int CompteurAff;
		public int NbEnregAff;
		public string Xchamp;
		public int Xtypeprop;
		public int XNbCar_Min;
		public int XNbCar_Max;
		public int XVal_Min;
		public int XVal_Max;
		public int XNbdecimales;
		public string XListeCarAutor;
		public bool Xmajuscules;
		public int XNumClef;
		public bool XClefActualise;
		public int XClefObligatoire;
		public string Xclefintrouvable;
		public bool XValeurFixe;
		public string XClefObligPasse;
		public int XNumClefBis;
		public char XChampIdem;
		public int XClefRechDeb;
		public int XClefRechNb;
		public char XClefRechSep;

		static TInfoMenu()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
		}
	}
	/// <summary>
	/// ErreurParam is a byte, so it holds only 0 to 255.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TinfoImportLib
	{
		public bool Actif;
		public bool Exclus;
		public bool AnnexeActif;
		public string NomClef;
		public string NomRep;
		public string NomFic;
		public int AutoSupp;
		public bool TypeFic;
		public bool Dichot;
		public int LgEnreg;
		public int Clefpos;
		public int Cleflg;
		public int LibellePos;
		public int Libellelg;
		public int AnnexePos;
		public int AnnexeLg;
		public char Separateur;
		public int ClefposNum;
		public int LibellePosNum;
		public int AnnexePosNum;
		public bool AnnexeLibelle;
		public int ClefBourrage;
		public string NomficClef;
		public byte ErreurParam;
		public string ConvNomficClef;
		public int ConvTypeFic;
		public char ConvSeparateur;
		public int ConvClefPosNum;
		public int ConvLibellePosNum;
		public int ConvAnnexePosNum;
		public bool ConvTri;
		public bool ConvSupDoublons;

		static TinfoImportLib()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
		}
	}
	/// <summary>
	/// The five TRegleCabChamp slots are separate named fields rather than an array, so code must
	/// name RegleCabChamp1 through RegleCabChamp5 and cannot loop over them.
	/// </summary>
	[StructLayout(LayoutKind.Auto)]
	public struct TRegleCabInfos
	{
		public int Typechamp;
		public int NoChampPrimaire;
		public string Parametres;
		public bool TraiteMsg;
		public TRegleCabChamp RegleCabChamp1;
		public TRegleCabChamp RegleCabChamp2;
		public TRegleCabChamp RegleCabChamp3;
		public TRegleCabChamp RegleCabChamp4;
		public TRegleCabChamp RegleCabChamp5;
		public bool ValeurOk;
		public string Valeur;

		static TRegleCabInfos()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
		}
	}
	[StructLayout(LayoutKind.Auto)]
	public struct TRegleCabChamp
	{
		public bool ChampAffecte;
		public string NomZoneOuRegle;
		public bool ZoneMemor;
		static TRegleCabChamp()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
		}
	}
	[StructLayout(LayoutKind.Auto)]
	public struct TInfoMenuSig
	{
		public bool MenuActif;
		public int SigChampNum;
		public int SigActivation;

		static TInfoMenuSig()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
		}
	}

}
