/*
 * Keeps a process-wide registry of objects and their typed properties, filled by OBJET_CREE from
 * definition text where '#' ends a record, '=' splits the object part from its properties, ';'
 * ends a property and ',' separates fields. Records live in arrays addressed from 1 that grow by
 * appending, and three sorted index arrays, searched by binary search, map uppercase names to
 * those addresses and each object to its properties. Values are read, type-checked and written
 * through the OBJET_LITVALEUR methods and OBJET_ECRITVALEURPROPRIETE, saved to an INI-style file
 * by OBJET_ECRITINI and reloaded by OBJET_LITINI once the header version passes OBJET_ENTETEINI.
 */
using System;
using System.Globalization;
using System.IO;
using System.Text;

namespace Fproprietes.Units
{
	/// <summary>
	/// Description résumée de Fproprietes.
	/// </summary>
	public sealed class Fproprietes
	{

		#region Structs

		/// <summary>
		/// One property record as held in TabObjetPropriete; OBJET_CREE fills it, lookups hand out
		/// copies, and writes replace the whole array slot.
		/// </summary>
		public struct TUnObjetPropriete
		{
			public string NomProp; //Nom de la propriété (Clé)
			public int AdresseProp; //Adresse de la propriété dans le tableau node
			public byte TypeProp; //0.deno Défini si propriété node ou feuille
								  //Pour les nodes Détails++ Valeur owner en bool
								  //1.string Détails++ Valeur en string
								  //2.integer Valeur+++ Valeur en integer
								  //3.boolean Valeur++  Valeur en bool
								  //4.List Valeur Valeur en ...
								  //5.List Index++ Valeur Valeur en integer
								  //6.String InLettre Valeur en string
								  //7.ListeOrdo InList Valeur en string
			public byte IniProp; //0.Pas d'enregistrement Ini
								 //1.Enregistrement Ini
			public byte ModifProp; //0.Lecture seule
								   //1.Lecture et écriture
			public string ConditionModifProp; //Condition pour modif (optionnel)
			public string ConditionProp; //Condition d'affichage dans EditeurProp (optionnel)
			public string InterneProp; //Intêret interne de la prop (optionnel)
			public string DetailProp; //++Nom de l'Objet associé (si Type 0)
									  //++Liste d'Options (Option1|Option2|Option3|) (si Types 4,5,6)
									  //++++--->Listeordo InList|%Valeur{0}|Valeur{0}|%Valeur{1}|Valeur{1}|... ex 321%3|21%2|3%0|
			public string LibelleProp; //Libellé de la propriété
			public string CommentProp; //Commentaire (optionnel)
			public string Valeurcours; //Valeur courante
			public int Valeurcouri; //Valeur courante si interne ou Valeur Index si List
			public bool Valeurcourb; //Valeur courante si boolean
			/// <summary>
			/// OBJET_CREE keeps this within 0..200 characters for type 1 and at or above -999999999
			/// for type 2; OBJET_ECRITVALEURPROPRIETE enforces it on every write.
			/// </summary>
			public int Valeurmin; //Valeur Minimale si Type decimal
								  //ou Nombre de Caractères minimal si Type String
			public int Valeurmax; //Valeur Maximale si Type decimal
								  //ou Nombre de Caractères maximal si Type String
			//Extension pour IniPourModif et Regle
			public int AdresseProp_EnumPropObj; //inisufobjrech
			public int AdrCarteObj; //cartesobj
		}

		/// <summary>
		/// Object record in TabObjetDef; its 1-based position there is the address kept by
		/// TabObjetDefRech and TabObjetProprieteObjRech.
		/// </summary>
		public struct TUnObjetDef
		{
			public string NomObj; //Nom de l'Objet (Clé)
			public string LibelleObj; //Libellé de l'Objet
			public int GroupeObj; //Numéro de groupe de l'Objet
			//Ajouté pour Regle
			public int AdrEnumPropObj;
		}

		/// <summary>
		/// Entry of TabObjetProprieteRech, kept sorted by NomPropMaj under string.CompareTo so
		/// OBJET_RECHDICHOT can search it; NomPropMaj holds the name uppercased with all spaces
		/// removed.
		/// </summary>
		internal struct TUnObjetProprieteRech
		{
			public string NomPropMaj;
			public int AdresseProp; //Adresse de la propriété dans le tableau
			//Ajouté pour Regle
			public int VGaucheIni;
			public int VDroiteIni;
			public int AdrCarteObj; //cartesobj

		}

		/// <summary>
		/// Entry of TabObjetDefRech, sorted the same way but keyed on the uppercase, space-free
		/// object name.
		/// </summary>
		internal struct TUnObjetDefRech
		{
			public string NomObjMaj;
			public int AdresseObj; //Adresse de l'Objet dans le tableau
		}

		/// <summary>
		/// Entry of TabObjetProprieteObjRech, sorted by AdresseObj; the entries of one object are
		/// contiguous and, because new pairs go after existing ones, stay in definition order.
		/// </summary>
		internal struct TUnObjetProprieteObjRech
		{
			public int AdresseObj; //Adresse de l'Objet dans le tableau
			public int AdresseProp; //Adresse de la propriété dans le tableau
		}

		/// <summary>
		/// Memo entry used inside one OBJET_CONDITIONPROP call so a property named several times is
		/// looked up once; ValeurType is 1 for a text value, 2 for an integer and 255 when the
		/// property could not be read.
		/// </summary>
		private struct TProprieteLue
		{
			public string NomProp;
			public string ValeurCours;
			public int ValeurCouri;
			public byte ValeurType;
		}

		#endregion Structs

		#region Fields

		/// <summary>
		/// Optional callback consulted by OBJET_LITINI for every name=value line; set by
		/// OBJET_LITINIMODIF and invoked through OBJET_RECHMODIFPROP.
		/// </summary>
		internal static TOBJET_RECHMODIFPROP FOBJET_RECHMODIFPROP = null;
		/// <summary>
		/// Object records in creation order; OBJET_CREE with init true drops all five tables before
		/// parsing.
		/// </summary>
		internal static TUnObjetDef[] TabObjetDef = null;
		/// <summary>
		/// Property records in creation order, shared by all objects; addresses stored in the index
		/// tables are positions here counted from 1.
		/// </summary>
		internal static TUnObjetPropriete[] TabObjetPropriete = null;
		/// <summary>
		/// Sorted name index over TabObjetPropriete; property names are unique across all objects
		/// because this single table rejects duplicates.
		/// </summary>
		internal static TUnObjetProprieteRech[] TabObjetProprieteRech = null;
		internal static TUnObjetDefRech[] TabObjetDefRech = null;
		/// <summary>
		/// Object-to-property address pairs sorted by object address, read as a contiguous range by
		/// OBJET_ENUMPROPRIETE.
		/// </summary>
		internal static TUnObjetProprieteObjRech[] TabObjetProprieteObjRech = null;
		/// <summary>
		/// Uppercase lookup for character codes 0 to 255, filled once by INITGEN and used by
		/// OBJET_MAJUS.
		/// </summary>
		internal static char[] TabObjetUpcaseChar = new char[256];
		/// <summary>
		/// Last error message and code, written by OBJET_ECRITDERNERRINFO after each typed read and
		/// cleared when OBJET_LITDERNERRINFO returns them.
		/// </summary>
		internal static string DernObjetErrInfo = "";
		internal static int DernObjetErr = 0;
		/// <summary>
		/// Holds 222 once INITGEN has run, so later calls skip the table build and the file probe.
		/// </summary>
		internal static byte VG_Init = 0;
		internal static bool VG_tpPDA = false;

		#endregion Fields

		#region Private Methods

		/// <summary>
		/// Fills TabObjetUpcaseChar with char.ToUpper of each code from 0 through 255, so the table
		/// follows the current culture at the moment INITGEN first runs.
		/// </summary>
		internal static void OBJET_INITTABUPLOWCHAR()
		{
			char Index;

			Index = Convert.ToChar(0);
			do
			{
				TabObjetUpcaseChar[Convert.ToInt32(Index)] = char.ToUpper(Index);
				Index++;
			}
			while (!(Index == Convert.ToChar(256)));
		}

		/// <summary>
		/// Runs the one-time setup on the first call only; OBJET_MAJUS calls it every time, so the
		/// uppercase table is ready before any name key is built or searched.
		/// </summary>
		internal static void INITGEN()
		{
			bool Ok = true;

			if (VG_Init != 222)
			{
				VG_Init = 222;
				OBJET_INITTABUPLOWCHAR();
				// VG_tpPDA is true exactly when this file path exists.
				if (File.Exists("\\Windows\\Coredll.dll") == Ok)
				{
					VG_tpPDA = true;
				}
				else
				{
					VG_tpPDA = false;
				}
			}
		}

		/// <summary>
		/// Parses a signed decimal integer with invariant culture; leading and trailing white space
		/// is allowed. On any failure, including overflow beyond Int32, it returns 0 and sets
		/// CodeErr to 1, so callers must test CodeErr rather than the value, since "0" also returns
		/// 0 but with CodeErr 0.
		/// </summary>
		private static int LitEntier(string Lig, ref int CodeErr)
		{
			int result;
			try
			{
				result = int.Parse(Lig, NumberStyles.Integer, CultureInfo.InvariantCulture);
				CodeErr = 0;
			}
			catch (Exception)
			{
				result = 0;
				CodeErr = 1;
			}
			return result;
		}

		/// <summary>
		/// Binary search over one of the two sorted name tables (properties when RechProp is true,
		/// objects otherwise), working with 1-based positions. Names must already be uppercased by
		/// the caller, and the table must be ordered by string.CompareTo, the comparison used here.
		/// On a hit it returns 1 with Posdeb at the match and PosInsert one past it; on a miss it
		/// returns 0 with Posdeb 0 and PosInsert where the name keeps the order; 2 means an entry
		/// could not be read.
		/// </summary>
		internal static byte OBJET_RECHDICHOT(bool RechProp, string NomPropOuObj, ref int Posdeb, ref int PosInsert)
		{
			bool Ok = true;
			int MilieuTablo;
			byte RetourFonc;
			string IndexTablo;
			int PremierPos;
			int DernierPos;
			int MilieuPos;
			byte oper;
			int LongTablo, I;
			bool Impair;

			//Retour : 0 absent (PosInsert = position d'insertion), 1 présent en Posdeb, 2 échec d'accès au tableau

			if (RechProp == Ok)
			{
				LongTablo = (TabObjetProprieteRech != null ? TabObjetProprieteRech.Length : 0);
			}
			else
			{
				LongTablo = (TabObjetDefRech != null ? TabObjetDefRech.Length : 0);
			}
			// Empty or missing table: the name goes at position 1.
			if (LongTablo == 0)
			{
				Posdeb = 0;
				PosInsert = 1;
				RetourFonc = 0;
			}
			else
			{
				Posdeb = 0;
				PosInsert = 0;
				PremierPos = 1;
				DernierPos = LongTablo;
				// For an even length the upper bound is pushed one past the end, so a probe
				// landing on that extra slot means the name sorts after every entry; Impair marks
				// this case.
				MilieuTablo = System.Convert.ToInt32(System.Math.Floor(Convert.ToDouble(DernierPos - PremierPos + 1) / 2));
				if (MilieuTablo*2 == DernierPos - PremierPos + 1)
				{
					Impair = true;
					DernierPos = DernierPos + 1;
				}
				else
				{
					Impair = false;
				}
				I = PremierPos;
				MilieuPos = DernierPos;
				MilieuTablo = PremierPos;
				oper = 0;
				RetourFonc = 255;
				do
				{
					// Going right: the new probe is halfway between the last probe and the upper
					// bound, or the next slot when that half rounds to zero.
					if (oper == 0)
					{
						I = MilieuTablo;
						MilieuTablo = System.Convert.ToInt32(System.Math.Floor(Convert.ToDouble(MilieuPos - I) / 2));
						if (MilieuTablo == 0)
						{
							if (DernierPos - PremierPos + 1 == 1)
							{
								MilieuTablo = PremierPos;
							}
							else
							{
								MilieuTablo = I + 1;
							}
						}
						else
						{
							MilieuTablo = MilieuTablo + I;
						}
					}
					else
					{
						// Going left: the last probe becomes the upper bound and the new probe
						// lies halfway back towards I.
						MilieuPos = MilieuTablo;
						MilieuTablo = I + System.Convert.ToInt32(System.Math.Floor(Convert.ToDouble(MilieuPos - I) / 2));
					}
					// Probe on the padding slot past an even-length table: the name is greater
					// than all entries.
					if (MilieuTablo == DernierPos && Impair != false)
					{
						RetourFonc = 0;
					}
					else
					{
						try
						{
							if (RechProp == Ok)
							{
								IndexTablo = TabObjetProprieteRech[MilieuTablo - 1].NomPropMaj;
							}
							else
							{
								IndexTablo = TabObjetDefRech[MilieuTablo - 1].NomObjMaj;
							}
						}
						catch (Exception)
						{
							IndexTablo = "";
							RetourFonc = 2;
						}
						if (RetourFonc == 255)
						{
							if (NomPropOuObj.CompareTo(IndexTablo) == 0)
							{
								RetourFonc = 0;
								Posdeb = MilieuTablo;
							}
							else if (NomPropOuObj.CompareTo(IndexTablo) > 0)
							{
								oper = 0;
							}
							else
							{
								oper = 1;
							}
						}
						if (RetourFonc == 255)
						{
							// The window has collapsed onto one of its bounds, so the name is
							// absent.
							if (MilieuPos == MilieuTablo || I == MilieuTablo)
							{
								RetourFonc = 0;
							}
						}
					}
				}
				while (!(RetourFonc != 255));
				// Derives the insertion point from the last probe and direction: after the probe
				// when the name was larger, at the probe when smaller, limited to 1 and to one
				// past the last entry.
				if (RetourFonc == 0)
				{
					PosInsert = 0;
					if (Impair)
					{
						// Undoes the padding so DernierPos is again the real last position before
						// it bounds PosInsert.
						DernierPos--;
					}
					if (Posdeb > 0)
					{
						RetourFonc = 1;
					}
					else if (RetourFonc == 0)
					{
						if (oper == 0)
						{
							if (MilieuTablo >= DernierPos)
							{
								PosInsert = DernierPos + 1;
							}
							else
							{
								PosInsert = MilieuTablo + 1;
							}
						}
						else if (MilieuTablo <= PremierPos)
						{
							PosInsert = PremierPos;
						}
						else
						{
							PosInsert = MilieuTablo;
						}
					}
				}
				if (RetourFonc != 1)
				{
					Posdeb = 0;
					if (RetourFonc != 0)
					{
						PosInsert = 0;
					}
				}
				else
				{
					PosInsert = Posdeb + 1;
				}
			}
			return RetourFonc;
		}

		/// <summary>
		/// Same search as OBJET_RECHDICHOT but on TabObjetProprieteObjRech keyed by the integer
		/// AdresseObj, which may repeat. After a hit it widens Posdeb and Posfin to cover every
		/// entry of that object, and PosInsert becomes Posfin + 1, so a new pair for an existing
		/// object lands after its current ones.
		/// </summary>
		internal static byte OBJET_NUMRECHDICHOT(int AdresseObj, ref int Posdeb, ref int Posfin, ref int PosInsert)
		{
			int MilieuTablo;
			byte RetourFonc;
			int IndexTablo;
			int PremierPos;
			int DernierPos;
			int MilieuPos;
			byte oper;
			int LongTablo, I;
			bool Impair;
			int J;

			//Retour : 0 absent (PosInsert = position d'insertion), 1 présent de Posdeb à Posfin, 2 échec d'accès au tableau

			LongTablo = (TabObjetProprieteObjRech != null ? TabObjetProprieteObjRech.Length : 0);
			if (LongTablo == 0)
			{
				Posdeb = 0;
				Posfin = 0;
				PosInsert = 1;
				RetourFonc = 0;
			}
			else
			{
				Posdeb = 0;
				Posfin = 0;
				PosInsert = 0;
				PremierPos = 1;
				DernierPos = LongTablo;
				MilieuTablo = System.Convert.ToInt32(System.Math.Floor(Convert.ToDouble(DernierPos - PremierPos + 1) / 2));
				if (MilieuTablo*2 == DernierPos - PremierPos + 1)
				{
					Impair = true;
					DernierPos = DernierPos + 1;
				}
				else
				{
					Impair = false;
				}
				I = PremierPos;
				MilieuPos = DernierPos;
				MilieuTablo = PremierPos;
				oper = 0;
				RetourFonc = 255;
				do
				{
					if (oper == 0)
					{
						I = MilieuTablo;
						MilieuTablo = System.Convert.ToInt32(System.Math.Floor(Convert.ToDouble(MilieuPos - I) / 2));
						if (MilieuTablo == 0)
						{
							if (DernierPos - PremierPos + 1 == 1)
							{
								MilieuTablo = PremierPos;
							}
							else
							{
								MilieuTablo = I + 1;
							}
						}
						else
						{
							MilieuTablo = MilieuTablo + I;
						}
					}
					else
					{
						MilieuPos = MilieuTablo;
						MilieuTablo = I + System.Convert.ToInt32(System.Math.Floor(Convert.ToDouble(MilieuPos - I) / 2));
					}
					if (MilieuTablo == DernierPos && Impair != false)
					{
						RetourFonc = 0;
					}
					else
					{
						try
						{
							IndexTablo = TabObjetProprieteObjRech[MilieuTablo - 1].AdresseObj;
						}
						catch (Exception)
						{
							IndexTablo = 0;
							RetourFonc = 2;
						}
						if (RetourFonc == 255)
						{
							if (AdresseObj == IndexTablo)
							{
								RetourFonc = 0;
								// The hit is kept in Posfin first and copied to Posdeb after the
								// loop.
								Posfin = MilieuTablo;
							}
							else if (AdresseObj > IndexTablo)
							{
								oper = 0;
							}
							else
							{
								oper = 1;
							}
						}
						if (RetourFonc == 255)
						{
							if (MilieuPos == MilieuTablo || I == MilieuTablo)
							{
								RetourFonc = 0;
							}
						}
					}
				}
				while (!(RetourFonc != 255));
				if (RetourFonc == 0)
				{
					Posdeb = Posfin;
					PosInsert = 0;
					if (Impair)
					{
						DernierPos--;
					}
					if (Posdeb > 0)
					{
						RetourFonc = 1;
					}
					else if (RetourFonc == 0)
					{
						if (oper == 0)
						{
							if (MilieuTablo >= DernierPos)
							{
								PosInsert = DernierPos + 1;
							}
							else
							{
								PosInsert = MilieuTablo + 1;
							}
						}
						else if (MilieuTablo <= PremierPos)
						{
							PosInsert = PremierPos;
						}
						else
						{
							PosInsert = MilieuTablo;
						}
					}
				}
				if (RetourFonc != 1)
				{
					Posdeb = 0;
					Posfin = 0;
					if (RetourFonc != 0)
					{
						PosInsert = 0;
					}
				}
				else
				{
					// Walks left and then right from the hit while the object address matches;
					// addresses (1, 2, 2, 2, 5) searched for 2 give Posdeb 2, Posfin 4 and
					// PosInsert 5, whichever of the three equal entries the search landed on.
					Posfin = Posdeb;
					J = Posdeb - 1;
					if (J > 0)
					{
						do
						{
							if (TabObjetProprieteObjRech[J - 1].AdresseObj == AdresseObj)
							{
								Posdeb = J;
								J--;
							}
							else
							{
								J = 0;
							}
						}
						while (!(J <= 0));
					}
					J = Posfin + 1;
					while (J != LongTablo + 1)
					{
						if (TabObjetProprieteObjRech[J - 1].AdresseObj == AdresseObj)
						{
							Posfin = J;
							J = J + 1;
						}
						else
						{
							J = LongTablo + 1;
						}
					}
					PosInsert = Posfin + 1;
				}
			}
			return RetourFonc;
		}

		#endregion Private Methods

		#region Public Methods

		//****************************************************************
		public static string OBJET_LITDERNERRINFO()
		{
			string result;
			// Returns the stored error as "Code Err=" plus code and message, or a fixed no-error
			// text when the code is 0, and always clears both fields, so a second call reports no
			// error.
			if (DernObjetErr != 0)
			{
				result = "Code Err=" + DernObjetErr.ToString() + "\n" + DernObjetErrInfo;
			}
			else
			{
				result = "Aucune Erreur";
			}
			DernObjetErrInfo = "";
			DernObjetErr = 0;
			return result;
		}

		/// <summary>
		/// Overwrites the stored error pair; the typed readers call it even on success with code 0,
		/// so it reflects only the latest read.
		/// </summary>
		internal static void OBJET_ECRITDERNERRINFO(int ObjetErr, string ObjetErrInfo)
		{
			DernObjetErrInfo = ObjetErrInfo;
			DernObjetErr = ObjetErr;
		}

		//****************************************************************
		internal static string OBJET_MAJUS(string lig)
		{
			// Uppercases character by character: codes 0 to 255 come from TabObjetUpcaseChar, and
			// a higher code makes the table index throw, which is caught and handled with
			// char.ToUpper. Null or empty input gives an empty string. Every name key in the index
			// tables passes through here, so insertions and lookups agree on case.
			string result;
			// Builds the table on the first call of the process.
			INITGEN();
			if ((lig != null ? lig.Length : 0) > 0)
			{
				char[] TmpStr1 = lig.ToCharArray();
				int Fin = (TmpStr1 != null ? TmpStr1.Length : 0);
				int Cpt = 0;
				if (Cpt < Fin)
				{
					do
					{
						try
						{
							TmpStr1[Cpt] = TabObjetUpcaseChar[Convert.ToInt32(TmpStr1[Cpt])];
						}
						catch (Exception)
						{
							TmpStr1[Cpt] = char.ToUpper(TmpStr1[Cpt]);
						}
						Cpt++;
					}
					while (!(Cpt >= Fin));
				}
				result = new string(TmpStr1);
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Normalizes a yes/no word to "1" or "0", or "" when empty or unrecognized. After
		/// uppercasing, the input prefixed with a comma is searched in each word list, so any
		/// leading part of a listed word also matches: "oui", "Y" and "ye" give "1"; "non" and "n"
		/// give "0"; "maybe" gives "". The yes list is tried first, and a leading space prevents
		/// any match.
		/// </summary>
		internal static string OBJET_CHECKOUINON(string valeur)
		{
			string result;
			if (valeur.CompareTo("") == 0)
			{
				result = "";
			}
			else
			{
				valeur = OBJET_MAJUS(valeur);
				if (",OUI,O,YES,Y,1".IndexOf("," + valeur) + 1 > 0)
				{
					result = "1";
				}
				else if (",NON,N,NO,0".IndexOf("," + valeur) + 1 > 0)
				{
					result = "0";
				}
				else
				{
					result = "";
				}
			}
			return result;
		}

		/// <summary>
		/// Removes leading spaces (only the ' ' character). P is the 1-based position of the first
		/// other character, 0 when there is none: "  ab" gives P 3 and the substring from index 2
		/// of length 2, "ab"; an all-space string gives "".
		/// </summary>
		internal static string OBJET_SUPPESPACEDEVANT(string Lig)
		{
			string result;
			int Cpt, D, P, Q;
			//Supprime les Caractères ' ' au début de la chaine Lig
			if ((Lig != null ? Lig.Length : 0) > 0)
			{
				char[] TmpStr1 = Lig.ToCharArray();
				D = (TmpStr1 != null ? TmpStr1.Length : 0);
				Cpt = 0;
				P = 0;
				if (Cpt < D)
				{
					do
					{
						if (TmpStr1[Cpt] != ' ')
						{
							P = Cpt + 1;
							Cpt = D;
						}
						else
						{
							Cpt++;
						}
					}
					while (!(Cpt >= D));
				}
				switch (P)
				{
					case 0:
						result = "";
						break;
					case 1:
						result = Lig;
						break;
					default:
						Q = D - P + 1;
						result = Lig.Substring(P - 1, Q);
						break;
				}
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Removes trailing spaces by scanning back for the last non-space; P is how many
		/// characters to keep: "ab  " gives P 2 and "ab", all spaces give P 0 and "", and with no
		/// trailing space the input itself is returned.
		/// </summary>
		internal static string OBJET_SUPPESPACEDERRIERE(string Lig)
		{
			string result;
			int Cpt, P, D;
			//Supprime les Caractères ' ' à la fin de la chaine Lig
			if ((Lig != null ? Lig.Length : 0) > 0)
			{
				char[] TmpStr1 = Lig.ToCharArray();
				D = (TmpStr1 != null ? TmpStr1.Length : 0);
				Cpt = D;
				P = 0;
				if (Cpt > 0)
				{
					do
					{
						Cpt--;
						if (TmpStr1[Cpt] != ' ')
						{
							P = Cpt + 1;
							Cpt = 0;
						}
					}
					while (!(Cpt <= 0));
				}
				if (P == D)
				{
					result = Lig;
				}
				else if (P == 0)
				{
					result = "";
				}
				else
				{
					result = Lig.Substring(0, P);
				}
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Trims spaces at both ends: P is the 1-based first non-space and Q the 1-based last, so "
		/// ab " gives P 2, Q 3 and the 2-character substring "ab". When the first non-space is the
		/// final character, Q is set to the length without scanning back.
		/// </summary>
		internal static string OBJET_SUPPESPACEDEVANTDERRIERE(string Lig)
		{
			string result;
			int Cpt, P, Q, D;
			//Supprime les Caractères ' ' devant et derrière la chaine Lig
			if ((Lig != null ? Lig.Length : 0) > 0)
			{
				char[] TmpStr1 = Lig.ToCharArray();
				D = (TmpStr1 != null ? TmpStr1.Length : 0);
				Cpt = 0;
				P = 0;
				if (Cpt < D)
				{
					do
					{
						if (TmpStr1[Cpt] != ' ')
						{
							P = Cpt + 1;
							Cpt = D;
						}
						else
						{
							Cpt++;
						}
					}
					while (!(Cpt >= D));
				}
				if (P == 0)
				{
					Q = 0;
				}
				else if (P == D)
				{
					Q = D;
				}
				else
				{
					Cpt = D;
					Q = 0;
					if (Cpt > 0)
					{
						do
						{
							Cpt--;
							if (TmpStr1[Cpt] != ' ')
							{
								Q = Cpt + 1;
								Cpt = 0;
							}
						}
						while (!(Cpt <= 0));
					}
				}
				if (P == 0)
				{
					result = "";
				}
				else
				{
					int tmpInteger = Q - P + 1;
					if (tmpInteger == D)
					{
						result = Lig;
					}
					else
					{
						result = Lig.Substring(P - 1, tmpInteger);
					}
				}
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Removes every space by compacting the char array in place; Lig2 is the same array as
		/// Lig1, which works because the write index p never passes the read index Cpt. "a b c"
		/// gives p 3 and "abc".
		/// </summary>
		internal static string OBJET_SUPPESPACEPARTOUT(string Lig)
		{
			string result;
			int Cpt, p, D;
			//Supprime les Caractères ' ' dans la chaine Lig
			if (Lig == null ? false : (Lig.Length > 0))
			{
				var Lig1 = Lig.ToCharArray();
				var Lig2 = Lig1;
				D = Lig1.Length;
				Cpt = 0;
				p = 0;
				if (Cpt < D)
				{
					do
					{
						if (Lig1[Cpt] != ' ')
						{
							if (Cpt != p)
							{
								Lig2[p] = Lig1[Cpt];
							}
							p++;
						}
						Cpt++;
					}
					while (Cpt < D);
				}
				if (p < D)
				{
					result = new string(Lig2, 0, p);
				}
				else
				{
					result = Lig;
				}
			}
			else
			{
				result = "";
			}
			return result;
		}

		/// <summary>
		/// Dispatches on devantderriere: 0 trims both ends, 1 leading only, 2 trailing only, 3
		/// removes all spaces; any other value returns the input unchanged. Only ' ' counts as a
		/// space, not tabs.
		/// </summary>
		internal static string OBJET_SUPPESPACE(string ObjetElement, byte devantderriere)
		{
			string result;
			switch (devantderriere)
			{
				case 0:
					result = OBJET_SUPPESPACEDEVANTDERRIERE(ObjetElement);
					break;
				case 1:
					result = OBJET_SUPPESPACEDEVANT(ObjetElement);
					break;
				case 2:
					result = OBJET_SUPPESPACEDERRIERE(ObjetElement);
					break;
				case 3:
					result = OBJET_SUPPESPACEPARTOUT(ObjetElement);
					break;
				default:
					result = ObjetElement;
					break;
			}
			return result;
		}

		/// <summary>
		/// Replaces '#', ',', ';' and '=' with spaces, because these four characters delimit
		/// records, parts, properties and fields in the text OBJET_CREE parses; a value carrying
		/// one would otherwise be split wrongly. '|' is left alone; option lists and comments rely
		/// on it.
		/// </summary>
		internal static string OBJET_REMPLACE(string infoProp)
		{
			string result;
			int I, L;
			if ((infoProp != null ? infoProp.Length : 0) > 0)
			{
				char[] TmpStr1 = infoProp.ToCharArray();
				L = (TmpStr1 != null ? TmpStr1.Length : 0);
				I = 0;
				if (I < L)
				{
					do
					{
						switch (TmpStr1[I])
						{
							case '#':
							case ',':
							case ';':
							case '=':
								TmpStr1[I] = ' ';
								break;
						}
						I++;
					}
					while (!(I >= L));
				}
				result = new string(TmpStr1);
			}
			else
			{
				result = "";
			}
			return result;
		}

		//****************************************************************
		public static string OBJET_DEF(string NomObj, string LibelleObj, int GroupeObj)
		{
			// Builds the object part of one definition record, "NAME,Label,Group=": separators are
			// blanked in both texts, all spaces leave the name, an empty label becomes the name
			// and a negative group becomes 0. An empty name yields "". Records are separated by
			// '#', which this fragment does not include.
			string result;
			string Lig = "";
			NomObj = OBJET_REMPLACE(NomObj);
			LibelleObj = OBJET_REMPLACE(LibelleObj);
			NomObj = OBJET_SUPPESPACE(NomObj, 3);
			if (OBJET_SUPPESPACE(LibelleObj, 0).CompareTo("") == 0)
			{
				LibelleObj = NomObj;
			}
			if (GroupeObj < 0)
			{
				GroupeObj = 0;
			}
			if (NomObj.CompareTo("") != 0)
			{
				Lig = NomObj + "," + LibelleObj + "," + GroupeObj.ToString() + "=";
			}
			result = Lig;
			return result;
		}

		/// <summary>
		/// Builds one property fragment in the field order OBJET_CREE reads: name, type, Ini flag,
		/// Modif flag, edit condition, display condition, internal list, detail, label, comment,
		/// value, and for types 1 and 2 optional min and max, ended by ';'. Returns "" when the
		/// name is empty after removing spaces, or when the type or its required data is invalid.
		/// </summary>
		public static string OBJET_PROPRIETE(string NomProp, int TypeProp, bool IniProp,
			bool ModifProp, string ConditionModifProp, string ConditionProp, string InterneProp,
			string DetailProp, string LibelleProp, string CommentProp, string Valeurcours,
			int ValOuNbcarMin, int ValOuNbcarMax)
		{
			bool Ok = true;
			string result;
			string Lig = "";
			string Inf, Fin;
			// Fin becomes the Ini field and Inf the Modif field, written third and fourth.
			if (IniProp == Ok)
			{
				Fin = "1";
			}
			else
			{
				Fin = "0";
			}
			if (ModifProp == Ok)
			{
				Inf = "1";
			}
			else
			{
				Inf = "0";
			}
			NomProp = OBJET_REMPLACE(NomProp);
			InterneProp = OBJET_REMPLACE(InterneProp);
			LibelleProp = OBJET_REMPLACE(LibelleProp);
			if (OBJET_SUPPESPACE(LibelleProp, 0).CompareTo("") == 0)
			{
				LibelleProp = NomProp;
			}
			DetailProp = OBJET_REMPLACE(DetailProp);
			CommentProp = OBJET_REMPLACE(CommentProp);
			Valeurcours = OBJET_REMPLACE(Valeurcours);
			ConditionModifProp = OBJET_REMPLACE(ConditionModifProp);
			ConditionProp = OBJET_REMPLACE(ConditionProp);
			NomProp = OBJET_SUPPESPACE(NomProp, 3);
			if (NomProp.CompareTo("") != 0)
			{
				bool TestOK = false;
				string MMin;
				MMin = "";
				switch (TypeProp)
				{
					// Min and max are written only when at least one is non-zero, so OBJET_CREE
					// applies its own defaults when both are 0.
					case 1:
					case 2:
						if (ValOuNbcarMin == 0 && ValOuNbcarMax == 0)
						{
							break;
						}
						MMin = "," + ValOuNbcarMin.ToString() + "," + ValOuNbcarMax.ToString();
						break;
					// A boolean value must be a recognized yes/no word; otherwise the whole
					// fragment is dropped.
					case 3:
						Valeurcours = OBJET_SUPPESPACE(Valeurcours, 3);
						Valeurcours = OBJET_CHECKOUINON(Valeurcours);
						if (Valeurcours.CompareTo("") != 0)
						{
							break;
						}
						TestOK = true;
						break;
					case 6:
					case 7:
						Valeurcours = OBJET_SUPPESPACE(Valeurcours, 3);
						break;
					// Sub-object properties are never saved to the INI file and need the
					// associated object name in DetailProp.
					case 0:
						Fin = "0";
						DetailProp = OBJET_SUPPESPACE(DetailProp, 3);
						if (DetailProp.CompareTo("") != 0)
						{
							break;
						}
						TestOK = true;
						break;
					case 4:
						break;
					case 5:
						break;
					// Types outside 0 to 7 produce no fragment.
					default:
						TestOK = true;
						break;
				}
				if (!TestOK)
				{
					Lig = NomProp + "," + TypeProp.ToString() + "," + Fin + "," + Inf + "," +
						ConditionModifProp + "," + ConditionProp + "," + InterneProp + "," +
						DetailProp + "," + LibelleProp + "," + CommentProp + "," + Valeurcours + MMin +
						";";
				}
			}
			result = Lig;
			return result;
		}

		/// <summary>
		/// Returns copies of the objects whose group equals GroupeObj, in creation order, growing
		/// the result by one element per match; returns null, not an empty array, when nothing
		/// matches or no object exists.
		/// </summary>
		public static TUnObjetDef[] OBJET_ENUMOBJ(int GroupeObj)
		{
			int PremierPos, Cpt, DernierPos;
			TUnObjetDef[] result;
			TUnObjetDef Liste;
			TUnObjetDef[] TmpEnumObj = null;
			DernierPos = (TabObjetDef != null ? TabObjetDef.Length : 0);
			if (DernierPos > 0)
			{
				PremierPos = 0;
				Cpt = DernierPos - 1;
				if (Cpt >= PremierPos)
				{
					Cpt++;
					do
					{
						Liste = TabObjetDef[PremierPos];
						if (Liste.GroupeObj == GroupeObj)
						{
							Array.Resize(ref TmpEnumObj, (TmpEnumObj != null ? TmpEnumObj.Length : 0) + 1);
							TmpEnumObj[TmpEnumObj.Length - 1] = Liste;
						}
						PremierPos++;
					}
					while (PremierPos != Cpt);
				}
			}
			result = TmpEnumObj;
			return result;
		}

		//****************************************************************
		internal static TUnObjetDef OBJET_NOMOBJRECHERCHE(string NomObj, ref int IndexObj)
		{
			// Finds an object by name regardless of case via TabObjetDefRech and returns a copy of
			// its record with IndexObj set to its 1-based address. On a miss, or an address out of
			// range, it returns a record with empty NomObj and IndexObj 0; callers test NomObj for
			// "". Spaces are not removed here, although stored keys have none.
			int Posdeb=0, PosInsert=0;
			TUnObjetDef result;
			byte Resultrech;
			TUnObjetDef TmpUnTUnObjetDef = new TUnObjetDef();
			IndexObj = 0;
			TmpUnTUnObjetDef.NomObj = "";
			TmpUnTUnObjetDef.LibelleObj = "";
			NomObj = OBJET_MAJUS(NomObj);
			Resultrech = OBJET_RECHDICHOT(false, NomObj, ref Posdeb, ref PosInsert);
			if (Resultrech == 1 && Posdeb > 0)
			{
				if (Posdeb <= (TabObjetDefRech != null ? TabObjetDefRech.Length : 0))
				{
					IndexObj = TabObjetDefRech[Posdeb - 1].AdresseObj;
					if (IndexObj > 0)
					{
						if (IndexObj <= (TabObjetDef != null ? TabObjetDef.Length : 0))
						{
							TmpUnTUnObjetDef = TabObjetDef[IndexObj - 1];
							result=TmpUnTUnObjetDef;
							return result;
						}
					}
					IndexObj = 0;
				}
			}
			result = TmpUnTUnObjetDef;
			return result;
		}

		/// <summary>
		/// Returns the 1-based address in TabObjetPropriete of a property found regardless of case,
		/// or 0 when absent; spaces are not stripped from NomProp, so it must match the stored
		/// space-free key.
		/// </summary>
		internal static int OBJET_NOMPROPRIETEEXISTE(string NomProp)
		{
			int Posdeb = 0, PosInsert = 0;
			
			NomProp = OBJET_MAJUS(NomProp);
			byte Resultrech = OBJET_RECHDICHOT(true, NomProp, ref Posdeb, ref PosInsert);
			int result = 0;
			if (Resultrech == 1)
			{
				if (Posdeb > 0)
				{
					if (Posdeb <= (TabObjetProprieteRech != null ? TabObjetProprieteRech.Length : 0))
					{
						result = TabObjetProprieteRech[Posdeb - 1].AdresseProp;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Returns a copy of the property record and its address in IndexProp, or an empty-named
		/// record with IndexProp 0. Because TUnObjetPropriete is a struct, changes to the returned
		/// value stay local until written back into TabObjetPropriete[IndexProp - 1], as
		/// OBJET_ECRITVALEURPROPRIETE does.
		/// </summary>
		internal static TUnObjetPropriete OBJET_NOMPROPRIETERECHERCHE(string NomProp, ref int IndexProp)
		{
			IndexProp = 0;
			TUnObjetPropriete result, TmpUnTUnObjetProp = new TUnObjetPropriete();
			TmpUnTUnObjetProp.NomProp = "";
			IndexProp = OBJET_NOMPROPRIETEEXISTE(NomProp);
			if (IndexProp > 0)
			{
				if (IndexProp <= (TabObjetPropriete != null ? TabObjetPropriete.Length : 0))
				{
					TmpUnTUnObjetProp = TabObjetPropriete[IndexProp - 1];
				}
				else
				{
					IndexProp = 0;
				}
			}
			result = TmpUnTUnObjetProp;
			return result;
		}

		/// <summary>
		/// Returns the label of the named object, or "" when no such object is defined.
		/// </summary>
		public static string OBJET_LITOBJETLIBELLE(string NomObj)
		{
			string result;
			TUnObjetDef TmpUnTUnObjetDef;
			int IndexObj=0;
			TmpUnTUnObjetDef = OBJET_NOMOBJRECHERCHE(NomObj, ref IndexObj);
			if (TmpUnTUnObjetDef.NomObj.CompareTo("") != 0)
			{
				result = TmpUnTUnObjetDef.LibelleObj;
			}
			else
			{
				result = "";
			}
			return result;
		}
		
		/// <summary>
		/// Lists copies of one object's properties in definition order: the name gives the object
		/// address through TabObjetDefRech, OBJET_NUMRECHDICHOT gives that address's contiguous
		/// range in TabObjetProprieteObjRech, and each property address indexes TabObjetPropriete.
		/// Returns null when the object or its properties are absent.
		/// </summary>
		public static TUnObjetPropriete[] OBJET_ENUMPROPRIETE(string NomObj)
		{
			int PremierPos,DernierPos,Cpt1=0,Cpt2=0;
			TUnObjetPropriete[] result;
			TUnObjetPropriete[] TmpEnumProp = null;
			int Posdeb=0,PosInsert=0;
			int AdresseProp,AdresseObj;
			NomObj = OBJET_MAJUS(NomObj);
			if (OBJET_RECHDICHOT(false, NomObj, ref Posdeb, ref PosInsert) == 1 && Posdeb > 0)
			{
				if (Posdeb <= (TabObjetDefRech != null ? TabObjetDefRech.Length : 0))
				{
					AdresseObj = TabObjetDefRech[Posdeb - 1].AdresseObj;
					if (AdresseObj > 0)
					{
						if (OBJET_NUMRECHDICHOT(AdresseObj, ref Cpt1, ref Cpt2, ref PosInsert) == 1 && Cpt1 > 0)
						{
							if (Cpt2 <= (TabObjetProprieteObjRech != null ? TabObjetProprieteObjRech.Length : 0))
							{
								DernierPos = Cpt1;
								PremierPos = DernierPos;
								if (Cpt2 >= PremierPos)
								{
									Cpt2++;
									do
									{
										AdresseProp = TabObjetProprieteObjRech[PremierPos - 1].AdresseProp;
										if (AdresseProp > 0)
										{
											if (AdresseProp <= (TabObjetPropriete != null ? TabObjetPropriete.Length : 0))
											{
												Array.Resize(ref TmpEnumProp, (TmpEnumProp != null ? TmpEnumProp.Length : 0) + 1);
												TmpEnumProp[TmpEnumProp.Length - 1] = TabObjetPropriete[AdresseProp - 1];
											}
										}
										PremierPos++;
									}
									while (PremierPos != Cpt2);
								}
							}
						}
					}
				}
			}
			result = TmpEnumProp;
			return result;
		}

		//****************************************************************
		public static bool OBJET_ECRITINI(string pathnomficini, string InfodebutIni)
		{
			//Ecrit une entête [InfodebutIni] suivie de lignes Propriété=Valeur
			//pour les propriétés définies avec IniProp=1
			bool Ok = true, Ok2;
			// The file is opened only when the first saveable property is met, so with none
			// nothing is created or overwritten and true is returned. Any failure to open or write
			// stops the scan and returns false. Lines follow TabObjetPropriete order as
			// NAME=value, with the name as stored: spaces removed, case kept.
			int I, LEnum;
			bool Encours,Result;
			TUnObjetPropriete Liste;
			string Etat, Lig;
			StreamWriter Ecrit = null;
			Ok2 = true;
			Encours = false;
			LEnum = (TabObjetPropriete != null ? TabObjetPropriete.Length : 0);
			if (LEnum > 0)
			{
				I = 0;
				int tmpInt = LEnum - 1;
				if (I <= tmpInt)
				{
					tmpInt++;
					do
					{
						Liste = TabObjetPropriete[I];
						Lig = Liste.NomProp;
						if (Lig.CompareTo("") != 0)
						{
							if (Liste.IniProp == 1)
							{
								// Types 1, 6 and 7 save their text, 2, 4 and 5 their integer and 3
								// writes "1" or "0"; type 0 and unknown types are skipped by
								// clearing Lig.
								switch (Liste.TypeProp)
								{
									case 1:
										Etat = Liste.Valeurcours;
										break;
									case 2:
									case 4:
									case 5:
										Etat = Liste.Valeurcouri.ToString();
										break;
									case 3:
										if (Liste.Valeurcourb == Ok)
										{
											Etat = "1";
										}
										else
										{
											Etat = "0";
										}
										break;
									case 6:
									case 7:
										Etat = Liste.Valeurcours;
										break;
									default:
										Lig = "";
										Etat = "";
										break;
								}
								if (Lig.CompareTo("") != 0)
								{
									if (Encours == false)
									{
										Encours = true;
										try
										{
											// Encoding.Default is the encoding OBJET_LITINI and
											// OBJET_VERIFVERSIONINI read with; false truncates an
											// existing file.
											Ecrit = new StreamWriter(pathnomficini, false, Encoding.Default);
										}
										catch (Exception)
										{
											Ok2 = false;
										}
										if (Ok2 == Ok)
										{
											try
											{
												// OBJET_LITINI rejects the file unless this header
												// ends with a version word such as V1.0 that
												// OBJET_ENTETEINI accepts, and starts with the
												// application name whenever OBJET_LITINI is given
												// one.
												Ecrit.WriteLine("[" + InfodebutIni + "]");
											}
											catch (Exception)
											{
												Ok2 = false;
											}
										}
									}
									if (Ok2 == Ok)
									{
										try
										{
											Ecrit.WriteLine(Lig + "=" + Etat);
										}
										catch (Exception)
										{
											Ok2 = false;
										}
									}
								}
							}
						}
						if (Ok2 == false)
						{
							break;
						}
						I++;
					}
					while (I != tmpInt);
				}
				if (Encours == Ok)
				{
					try
					{
						Ecrit.Close();
						Ecrit = null;
					}
					catch (Exception)
					{
					}
				}
			}
			Result = Ok2;
			return Result;
		}

		
		/// <summary>
		/// Normalizes an option list to trimmed items each followed by '|', and counts them in
		/// NbOpt. It stops at the first empty item or after 9 items, matching the digits 1 to 9
		/// that OBJET_CHECKLISTEOPTVAL accepts. Example: " a | b ||c" becomes "a|b|" with NbOpt 2,
		/// since the empty item between the two bars ends the scan.
		/// </summary>
		internal static string OBJET_CHECKLISTEOPT(string ListeOpt, ref int NbOpt)
		{
			int Cpt, L;
			string result, Ligne = "";
			NbOpt = 0;
			ListeOpt = OBJET_SUPPESPACE(ListeOpt, 0);
			if (ListeOpt.CompareTo("") != 0)
			{
				// A missing final '|' is added so the last item is closed like the others.
				if (ListeOpt[(ListeOpt != null ? ListeOpt.Length : 0) - 1] != '|')
				{
					ListeOpt = ListeOpt + "|";
				}
				string Lib = "";
				int tmpInteger = 1;
				L = ListeOpt != null ? ListeOpt.Length : 0;
				Cpt = tmpInteger;
				if (L >= Cpt)
				{
					L++;
					do
					{
						if (ListeOpt[Cpt - 1] == '|')
						{
							Lib = OBJET_SUPPESPACE(Lib, 0);
							if (Lib.CompareTo("") == 0 || NbOpt >= 9)
							{
								break;
							}
							Ligne = Ligne + Lib + "|";
							NbOpt = NbOpt + 1;
							Lib = "";
						}
						else
						{
							Lib = Lib + ListeOpt[Cpt - 1];
						}
						Cpt++;
					}
					while (Cpt != L);
				}
			}
			result = Ligne;
			return result;
		}

		/// <summary>
		/// Checks a proposed integer for a property paired by name suffix: for X_MIN the partner is
		/// X_MAX and the value may not exceed the partner's current value; for X_MAX the partner is
		/// X_MIN and it may not be lower. Both must be type 2 and present in EnumProp, otherwise
		/// nothing is checked. Returns "" when acceptable, else a message with both labels: T_MIN
		/// proposed at 10 with T_MAX at 5 gives "10 &gt; 5" and the text.
		/// </summary>
		public static string OBJET_CHECKMINMAX(string NomProp, TUnObjetPropriete[] EnumProp, int ValeurCouri)
		{
			bool Ok = true;
			byte Testprec;
			int PremierPos, Cpt, ValCouriTestPrec;
			string result;
			string Str1 = "";
			Testprec = 0;
			NomProp = OBJET_MAJUS(NomProp);
			string NomLienmin;
			TUnObjetPropriete Liste;
			int Lmax;
			bool TrouvePropCours;
			bool TrouvePropPrec;
			NomLienmin = "";
			if (NomProp.CompareTo("") != 0)
			{
				// The suffix must end the name and follow at least one character; IndexOf finds
				// the first "_MIN", so a name holding it twice, such as A_MIN_MIN, is not paired.
				Cpt = NomProp.IndexOf("_MIN") + 1;
				if (Cpt > 1)
				{
					if (Cpt + 4 - 1 == (NomProp != null ? NomProp.Length : 0))
					{
						NomLienmin = NomProp.Substring(0, Cpt - 1) + "_MAX";
						Testprec = 1;
					}
				}
				if (Testprec == 0)
				{
					Cpt = NomProp.IndexOf("_MAX") + 1;
					if (Cpt > 1)
					{
						if (Cpt + 4 - 1 == (NomProp != null ? NomProp.Length : 0))
						{
							NomLienmin = NomProp.Substring(0, Cpt - 1) + "_MIN";
							Testprec = 2;
						}
					}
				}
			}
			if (Testprec != 0 && NomLienmin.CompareTo("") != 0)
			{
				ValCouriTestPrec = 0;
				string NomPropTest;
				string LibPropPrecDefaut = "";
				string LibPropCoursDefaut = "";
				TrouvePropCours = false;
				TrouvePropPrec = false;
				Lmax = (EnumProp != null ? EnumProp.Length : 0);
				if (Lmax > 0)
				{
					PremierPos = 0;
					Cpt = Lmax - 1;
					if (Cpt >= PremierPos)
					{
						Cpt++;
						do
						{
							Liste = EnumProp[PremierPos];
							// Only integer properties take part; the current property is searched
							// only to obtain its label.
							if (Liste.TypeProp == 2)
							{
								NomPropTest = OBJET_MAJUS(Liste.NomProp);
								if (NomPropTest.CompareTo(NomProp) == 0)
								{
									LibPropCoursDefaut = Liste.LibelleProp;
									TrouvePropCours = true;
								}
								else if (NomPropTest.CompareTo(NomLienmin) == 0)
								{
									LibPropPrecDefaut = Liste.LibelleProp;
									ValCouriTestPrec = Liste.Valeurcouri;
									TrouvePropPrec = true;
								}
							}
							if (TrouvePropCours == Ok && TrouvePropPrec == Ok)
							{
								break;
							}
							PremierPos++;
						}
						while (PremierPos != Cpt);
					}
					if (TrouvePropCours == Ok && TrouvePropPrec == Ok)
					{
						if (Testprec == 1)
						{
							if (ValeurCouri > ValCouriTestPrec)
							{
								Str1 = ValeurCouri.ToString() + " > " + ValCouriTestPrec.ToString() + "\n" + LibPropCoursDefaut + " ne peut-être supérieur à " + LibPropPrecDefaut;
							}
						}
						else if (Testprec == 2)
						{
							if (ValeurCouri < ValCouriTestPrec)
							{
								Str1 = ValeurCouri.ToString() + " < " + ValCouriTestPrec.ToString() + "\n" + LibPropCoursDefaut + " ne peut-être inférieur à " + LibPropPrecDefaut;
							}
						}
					}
				}
			}
			result = Str1;
			return result;
		}

		/// <summary>
		/// Reader behind the typed getters and OBJET_CONDITIONPROP. Returns -1 for an empty or
		/// unknown name, -2 for type 0 or an unknown type, 1 when an integer is available in
		/// valeurcouri and 2 when only text is. valeurtype says how to compare: 1 text, 2 integer,
		/// 255 nothing read.
		/// </summary>
		internal static int OBJET_LITVALEURPROPRIETE(string NomProp, ref string valeurcours,
			ref int valeurcouri, ref int valeurtype)
		{
			bool Ok = true;
			int I, J = 0;
			int RetourFonc=-1;
			valeurcours = "";
			valeurcouri = 0;
			valeurtype = 255;
			int result;
			if (NomProp.CompareTo("") != 0)
			{
				int IndexProp = 0;
				TUnObjetPropriete UnTUnObjetPropriete = OBJET_NOMPROPRIETERECHERCHE(NomProp, ref IndexProp);
				if (UnTUnObjetPropriete.NomProp.CompareTo("") != 0 && IndexProp > 0)
				{
					switch (UnTUnObjetPropriete.TypeProp)
					{
						// Text: a value that parses as an integer also fills valeurcouri and
						// returns 1, yet valeurtype stays 1, so conditions still compare it as
						// text; "42" gives 1 with 42, while "abc" and "" give 2.
						case 1:
							valeurtype = 1;
							valeurcours = UnTUnObjetPropriete.Valeurcours;
							if (valeurcours.CompareTo("") == 0)
							{
								RetourFonc = 2;
							}
							else
							{
								I = LitEntier(valeurcours, ref J);
								if (J == 0)
								{
									valeurcouri = I;
									RetourFonc = 1;
								}
								else
								{
									RetourFonc = 2;
								}
							}
							break;
						case 2:
						case 4:
						case 5:
							valeurcouri = UnTUnObjetPropriete.Valeurcouri;
							valeurcours = valeurcouri.ToString();
							valeurtype = 2;
							RetourFonc = 1;
							break;
						// Booleans are reported as the integer 1 or 0.
						case 3:
							if (UnTUnObjetPropriete.Valeurcourb == Ok)
							{
								valeurcouri = 1;
							}
							else
							{
								valeurcouri = 0;
							}
							valeurcours = valeurcouri.ToString();
							valeurtype = 2;
							RetourFonc = 1;
							break;
						// Digit sets and ordered lists are text only.
						case 6:
						case 7:
							valeurcours = UnTUnObjetPropriete.Valeurcours;
							valeurcouri = 0;
							valeurtype = 1;
							RetourFonc = 2;
							break;
						default:
							RetourFonc = -2;
							break;
					}
				}
			}
			result = RetourFonc;
			return result;
		}

		/// <summary>
		/// Evaluates a condition such as "A:1|B:2&amp;C&gt;3" on current property values; an empty
		/// condition is true. Each term is name, operator and value: ':' equal, '&lt;' less, '&gt;'
		/// greater, '!' different. Spaces are dropped from the name but kept in the value, and
		/// operator characters after the first belong to the value. A syntax error, an unknown
		/// property or a non-integer value against an integer property makes the result false.
		/// </summary>
		public static bool OBJET_CONDITIONPROP(string conditionprop)
		{
			int PLevel, J;
			bool Ok = true;
			char V;
			bool Result = true, result;
			if (conditionprop.CompareTo("") != 0)
			{
				int I;
				string S, R, ValeurLue;
				int cours, recherche, ValeurComp, CodeErr = 0;
				int TI;
				bool TB, type, couperet;
				string LholdProp, Lhlp, chval;
				char Typecomp;
				TProprieteLue[] EnumListeProp = null;
				// '\0' is appended as an end marker so the last term is evaluated by the same code
				// as a term followed by '&' or '|'.
				conditionprop = conditionprop + '\0';
				Lhlp = "";
				Typecomp = '\0';
				chval = "";
				I = 1;
				S = "";
				R = "";
				ValeurLue = "";
				couperet = true;
				type = false;
				LholdProp = "";
				cours = 0;
				recherche = 255;
				PLevel = 1;
				J = conditionprop.Length;
				if (J >= PLevel)
				{
					J++;
					do
					{
						V = conditionprop[PLevel - 1];
						switch (V)
						{
							case ':':
							case '<':
							case '>':
							case '!':
								if (I == 1)
								{
									Typecomp = V;
									I = 2;
								}
								else
								{
									chval = chval + V;
								}
								break;
							case '\0':
							case '&':
							case '|':
								// A separator reached before any operator is a syntax error.
								if (I != 2)
								{
									Result = false;
								}
								else
								{
									if (V == '&')
									{
										if (Lhlp.CompareTo("") == 0)
										{
											Result = false;
										}
										// couperet is true only for the first term, whose group is
										// set by the separator after it; later terms keep the
										// group chosen by the separator before them, which is set
										// at the end of this case.
										if (couperet == Ok)
										{
											type = false;
										}
									}
									else if (V == '|')
									{
										if (Lhlp.CompareTo("") == 0)
										{
											Result = false;
										}
										if (couperet == Ok)
										{
											type = true;
										}
									}
									else
									{
										if (couperet == Ok)
										{
											type = false;
										}
									}
									couperet = false;
									if (Result == Ok && Lhlp.CompareTo("") != 0)
									{
										TB = false;
										LholdProp = OBJET_MAJUS(Lhlp);
										int TL;
										bool TestTrouveClePremAOccur = false;
										// Values already read during this call are reused from
										// EnumListeProp before asking OBJET_LITVALEURPROPRIETE.
										TL = EnumListeProp != null ? EnumListeProp.Length : 0;
										if (TL > 0)
										{
											TI = 0;
											do
											{
												if (EnumListeProp[TI].NomProp.CompareTo(LholdProp) == 0)
												{
													TestTrouveClePremAOccur = true;
													ValeurLue = EnumListeProp[TI].ValeurCours;
													cours = EnumListeProp[TI].ValeurCouri;
													recherche = EnumListeProp[TI].ValeurType;
													break;
												}
												TI++;
											}
											while (!(TI == TL));
										}
										if (TestTrouveClePremAOccur == false)
										{
											OBJET_LITVALEURPROPRIETE(Lhlp, ref ValeurLue, ref cours, ref recherche);
											Array.Resize(ref EnumListeProp, TL + 1);
											EnumListeProp[TL].NomProp = LholdProp;
											EnumListeProp[TL].ValeurCours = ValeurLue;
											EnumListeProp[TL].ValeurCouri = cours;
											EnumListeProp[TL].ValeurType = (byte)recherche;
										}
										// Text properties compare with string.CompareTo, so '<'
										// and '>' follow text order, not numeric order; integer
										// properties parse the value first.
										switch (recherche)
										{
											case 1:
												switch (Typecomp)
												{
													case ':':
														TB = ValeurLue.CompareTo(chval) == 0;
														break;
													case '<':
														TB = ValeurLue.CompareTo(chval) < 0;
														break;
													case '>':
														TB = ValeurLue.CompareTo(chval) > 0;
														break;
													case '!':
														TB = ValeurLue.CompareTo(chval) != 0;
														break;
												}
												break;
											case 2:
												if (chval.CompareTo("") == 0)
												{
													Result = false;
												}
												else
												{
													ValeurComp = LitEntier(chval, ref CodeErr);
													if (CodeErr != 0)
													{
														Result = false;
													}
													else
													{
														switch (Typecomp)
														{
															case ':':
																TB = cours == ValeurComp;
																break;
															case '<':
																TB = cours < ValeurComp;
																break;
															case '>':
																TB = cours > ValeurComp;
																break;
															case '!':
																TB = !(cours == ValeurComp);
																break;
														}
													}
												}
												break;
											default:
												Result = false;
												break;
										}
										if (Result == Ok)
										{
											// Results of terms in the OR group go to S and those
											// in the AND group to R, as '1' or '0'.
											if (TB == Ok)
											{
												if (type)
												{
													S = S + "1";
												}
												else
												{
													R = R + "1";
												}
											}
											else if (type)
											{
												S = S + "0";
											}
											else
											{
												R = R + "0";
											}
										}
									}
									Lhlp = "";
									Typecomp = '\0';
									chval = "";
									I = 1;
								}
								if (V == '|')
								{
									type = true;
								}
								else if (V == '&')
								{
									type = false;
								}
								break;
							default:
								if (I == 1)
								{
									if (V != ' ')
									{
										Lhlp = Lhlp + V;
									}
								}
								else if (I == 2)
								{
									chval = chval + V;
								}
								break;
						}
						if (Result == false)
						{
							break;
						}
						PLevel++;
					}
					while (PLevel != J);
				}
				if (Result == Ok)
				{
					// The condition holds when every R term is true and, if S has terms, at least
					// one of them is true. Trace "A:1|B:2&C:3": A is followed by '|' so it goes to
					// S, B inherits that group from the '|' before it, and C follows '&' so it
					// goes to R; the result is (A or B) and C.
					if (S.CompareTo("") != 0 || R.CompareTo("") != 0)
					{
						if (S.CompareTo("") != 0 && S.IndexOf("1") + 1 == 0)
						{
							Result = false;
						}
						if (R.CompareTo("") != 0 && R.IndexOf("0") + 1 > 0)
						{
							Result = false;
						}
					}
					else
					{
						// No term was evaluated, for example when the name before the operator is
						// empty, so the condition fails.
						Result = false;
					}
				}
				EnumListeProp = null;
			}
			result = Result;
			return result;
		}

		/// <summary>
		/// Reads any readable property as text: ObjetErr is 0 for codes 1 and 2, or the negative
		/// code from OBJET_LITVALEURPROPRIETE with "" returned. The outcome is also stored for
		/// OBJET_LITDERNERRINFO.
		/// </summary>
		public static string OBJET_LITVALEURPROPRIETESTRING(string NomProp, ref int ObjetErr)
		{
			int retour;
			string result;
			string Str1 = "";
			int Cpt = 0;
			int valeurtype = 0;
			string valeurcours = "";
			retour = OBJET_LITVALEURPROPRIETE(NomProp, ref valeurcours, ref Cpt, ref valeurtype);
			if (1 <= retour && retour <= 2)
			{
				Str1 = valeurcours;
				ObjetErr = 0;
			}
			else
			{
				ObjetErr = retour;
			}
			OBJET_ECRITDERNERRINFO(ObjetErr, "Lecture de propriété : " + NomProp);
			result = Str1;
			return result;
		}

		/// <summary>
		/// Reads an integer: code 1 gives the value, text-only properties give ObjetErr -3 and 0,
		/// and other failures pass their negative code through. A type 1 text that parses as an
		/// integer is accepted.
		/// </summary>
		public static int OBJET_LITVALEURPROPRIETEINTEGER(string NomProp, ref int ObjetErr)
		{
			int retour;
			int result;
			int Cpt = 0;
			int valeurtype = 0;
			string valeurcours = "";
			int Str1 = 0;
			retour = OBJET_LITVALEURPROPRIETE(NomProp, ref valeurcours, ref Cpt, ref valeurtype);
			switch (retour)
			{
				case 1:
					Str1 = Cpt;
					ObjetErr = 0;
					break;
				case 2:
					ObjetErr = -3;
					break;
				default:
					ObjetErr = retour;
					break;
			}
			OBJET_ECRITDERNERRINFO(ObjetErr, "Lecture de propriété : " + NomProp);
			result = Str1;
			return result;
		}

		/// <summary>
		/// Reads a boolean from the integer form: 1 is true and 0 false, while any other integer or
		/// a text-only property gives ObjetErr -3 and false. An integer property holding 0 or 1 is
		/// therefore also readable as a boolean.
		/// </summary>
		public static bool OBJET_LITVALEURPROPRIETEBOOLEAN(string NomProp, ref int ObjetErr)
		{
			int retour;
			bool result;
			int Cpt = 0;
			int valeurtype = 0;
			string valeurcours = "";
			bool Str1 = false;
			retour = OBJET_LITVALEURPROPRIETE(NomProp, ref valeurcours, ref Cpt, ref valeurtype);
			switch (retour)
			{
				case 1:
					ObjetErr = 0;
					if (Cpt == 1)
					{
						Str1 = true;
					}
					else if (Cpt == 0)
					{
						Str1 = false;
					}
					else
					{
						ObjetErr = -3;
					}
					break;
				case 2:
					ObjetErr = -3;
					break;
				default:
					ObjetErr = retour;
					break;
			}
			OBJET_ECRITDERNERRINFO(ObjetErr, "Lecture de propriété : " + NomProp);
			result = Str1;
			return result;
		}

		/// <summary>
		/// Returns the IndexOpt-th item, counted from 1, of a '|'-separated list without trimming,
		/// or "" when IndexOpt is 0, negative or beyond the last item. Example: "a|b|c" with 2
		/// gives "b".
		/// </summary>
		public static string OBJET_RECHERCHEOPT(string ListeOpt, int IndexOpt)
		{
			int Cpt, L, NbOpt = 0;
			string result, Lib = "";
			if (ListeOpt.CompareTo("") != 0)
			{
				if (ListeOpt[(ListeOpt != null ? ListeOpt.Length : 0) - 1] != '|')
				{
					ListeOpt = ListeOpt + "|";
				}
				string Tmplus = "";
				int tmpInteger = 1;
				L = ListeOpt != null ? ListeOpt.Length : 0;
				Cpt = tmpInteger;
				if (L >= Cpt)
				{
					L++;
					do
					{
						if (ListeOpt[Cpt - 1] == '|')
						{
							NbOpt++;
							if (NbOpt == IndexOpt)
							{
								Lib = Tmplus;
								break;
							}
							Tmplus = "";
						}
						else
						{
							Tmplus = Tmplus + ListeOpt[Cpt - 1];
						}
						Cpt++;
					}
					while (Cpt != L);
				}
			}
			result = Lib;
			return result;
		}

		/// <summary>
		/// Maps a property's current value to the matching item of its InterneProp list: integer
		/// and list types use Valeurcouri as the 1-based index, booleans use 1 for false and 2 for
		/// true. ObjetErr is -1 for an unknown name, -2 for text types or an unknown type and -3
		/// for type 0; an index outside the list gives "" with ObjetErr 0.
		/// </summary>
		public static string OBJET_LITVALEURINDEXINTERNEPROPRIETE(string NomProp, ref int ObjetErr)
		{
			int valeuridx;
			string lphl, result, Str1 = "";
			int valtype = 255;
			if (NomProp.CompareTo("") != 0)
			{
				int IndexProp = 0;
				TUnObjetPropriete TmpUnTUnObjetProp = OBJET_NOMPROPRIETERECHERCHE(NomProp, ref IndexProp);
				if (TmpUnTUnObjetProp.NomProp.CompareTo("") != 0 && IndexProp > 0)
				{
					lphl = TmpUnTUnObjetProp.InterneProp;
					valtype = TmpUnTUnObjetProp.TypeProp;
					switch (valtype)
					{
						case 0:
							ObjetErr = -3;
							break;
						case 1:
						case 6:
						case 7:
							ObjetErr = -2;
							break;
						case 2:
						case 4:
						case 5:
							valeuridx = TmpUnTUnObjetProp.Valeurcouri;
							Str1 = OBJET_RECHERCHEOPT(lphl, valeuridx);
							ObjetErr = 0;
							break;
						case 3:
							if ((!TmpUnTUnObjetProp.Valeurcourb))
							{
								valeuridx = 1;
							}
							else
							{
								valeuridx = 2;
							}
							Str1 = OBJET_RECHERCHEOPT(lphl, valeuridx);
							ObjetErr = 0;
							break;
						default:
							ObjetErr = -2;
							break;
					}
				}
				else
				{
					ObjetErr = -1;
				}
			}
			else
			{
				ObjetErr = -1;
			}
			result = Str1;
			OBJET_ECRITDERNERRINFO(ObjetErr, "Lecture d'index interne propriété : " + NomProp);
			return result;
		}

		/// <summary>
		/// Like OBJET_LITVALEURINDEXINTERNEPROPRIETE but falls back instead of failing: when the
		/// index has no item it returns the number itself ("1" or "0" for booleans), and text types
		/// return their Valeurcours with ObjetErr 0. Unknown types give -3 here. Example: a type 2
		/// value 3 with InterneProp "x|y" returns "3".
		/// </summary>
		public static string OBJET_LITVALEURINDEXINTERNEPROPRIETESINONVALEURSTRING(string NomProp, ref int ObjetErr)
		{
			bool Ok = true;
			int I;
			string lphl, result, Str1 = "";
			if (NomProp.CompareTo("") != 0)
			{
				int IndexProp = 0;
				TUnObjetPropriete UnTUnObjetPropriete = OBJET_NOMPROPRIETERECHERCHE(NomProp, ref IndexProp);
				if (UnTUnObjetPropriete.NomProp.CompareTo("") != 0 && IndexProp > 0)
				{
					lphl = UnTUnObjetPropriete.InterneProp;
					int valeurtype = UnTUnObjetPropriete.TypeProp;
					switch (valeurtype)
					{
						case 0:
							ObjetErr = -3;
							break;
						case 1:
						case 6:
						case 7:
							ObjetErr = -2;
							break;
						case 2:
						case 4:
						case 5:
							I = UnTUnObjetPropriete.Valeurcouri;
							Str1 = OBJET_RECHERCHEOPT(lphl, I);
							ObjetErr = 0;
							break;
						case 3:
							if (UnTUnObjetPropriete.Valeurcourb == false)
							{
								I = 1;
							}
							else
							{
								I = 2;
							}
							Str1 = OBJET_RECHERCHEOPT(lphl, I);
							ObjetErr = 0;
							break;
						default:
							ObjetErr = -3;
							break;
					}
					if (ObjetErr == 0 || ObjetErr == -2)
					{
						if (ObjetErr == 0)
						{
							if (Str1.CompareTo("") == 0)
							{
								if (UnTUnObjetPropriete.TypeProp == 3)
								{
									if (UnTUnObjetPropriete.Valeurcourb == Ok)
									{
										I = 1;
									}
									else
									{
										I = 0;
									}
									Str1 = I.ToString();
								}
								else
								{
									I = UnTUnObjetPropriete.Valeurcouri;
									Str1 = I.ToString();
								}
							}
						}
						else
						{
							Str1 = UnTUnObjetPropriete.Valeurcours;
							ObjetErr = 0;
						}
					}
				}
				else
				{
					ObjetErr = -1;
				}
			}
			else
			{
				ObjetErr = -1;
			}
			result = Str1;
			OBJET_ECRITDERNERRINFO(ObjetErr, "Lecture d'index interne sinon string de la propriété : " + NomProp);
			return result;
		}

		/// <summary>
		/// For an ordered list (type 7) returns the option numbers whose position is not "0", in
		/// stored order, each followed by '|'. Each item is "option%position"; text after a second
		/// '%' is ignored. Example: "3%1|1%2|2%0|" gives "3|1|". ObjetErr is -3 for an empty value,
		/// -2 for another type and -1 for an unknown name.
		/// </summary>
		public static string OBJET_LITVALEURLISTEORDRESUPPZERO(string NomProp, ref int ObjetErr)
		{
			int I;
			char c;
			int Cpt, D;
			string result, Str1 = "";
			if (NomProp.CompareTo("") != 0)
			{
				int IndexProp = 0;
				TUnObjetPropriete UnTUnObjetPropriete = OBJET_NOMPROPRIETERECHERCHE(NomProp, ref IndexProp);
				if (UnTUnObjetPropriete.NomProp.CompareTo("") != 0 && IndexProp > 0)
				{
					if (UnTUnObjetPropriete.TypeProp == 7)
					{
                        if (UnTUnObjetPropriete.Valeurcours.CompareTo("") == 0)
                        {
                            ObjetErr = -3;
                        }
                        else
                        {
                            ObjetErr = 0;
                            string Lig = UnTUnObjetPropriete.Valeurcours;
                            if (Lig[Lig.Length - 1] != '|')
                            {
                                Lig += "|";
                            }
                            string Ligne = "";
                            string Lib = "";
                            Cpt = 1;
                            I = 1;
                            D = Lig.Length;
                            if (I <= D)
                            {
                                do
                                {
                                    c = Lig[I - 1];
                                    switch (c)
                                    {
                                        case '%':
                                            Cpt++;
                                            break;
                                        case '|':
                                            // An item is dropped only when its position text is
                                            // exactly "0", as OBJET_LISTEORDRE writes for unlisted
                                            // options.
                                            if (Lib.CompareTo("0") != 0)
                                            {
                                                Str1 = Str1 + Ligne + "|";
                                            }
                                            Ligne = "";
                                            Lib = "";
                                            Cpt = 1;
                                            break;
                                        default:
                                            if (Cpt == 1)
                                            {
                                                Ligne = Ligne + c;
                                            }
                                            else if (Cpt == 2)
                                            {
                                                Lib = Lib + c;
                                            }
                                            break;
                                    }
                                    I++;
                                } while (I != D + 1);
                            }
                        }
					}
					else
					{
						ObjetErr = -2;
					}
				}
				else
				{
					ObjetErr = -1;
				}
			}
			else
			{
				ObjetErr = -1;
			}
			result = Str1;
			OBJET_ECRITDERNERRINFO(ObjetErr, "Lecture de Liste à Ordre de la propriété : " + NomProp);
			return result;
		}

		/// <summary>
		/// Keeps only the digits 1 to 9 of valeur, each once, in first-seen order, and writes the
		/// result back through the ref parameter. Returns false if any digit exceeds NbOptMax, and
		/// that digit is dropped. Example: "3a13" with NbOptMax 3 becomes "31" and true; "5" with 3
		/// becomes "" and false. '0' and other characters are discarded silently.
		/// </summary>
		internal static bool OBJET_CHECKLISTEOPTVAL(ref string valeur, int NbOptMax)
		{
			int i, cpt, lengval;
			bool Ok = true;
			bool result;
			int max;
			string ValStr = "";
			max = 0;
			string tmpString = valeur;
			int tmpInteger = tmpString != null ? tmpString.Length : 0;
			lengval = tmpInteger;
			if (tmpInteger > 0)
			{
				int tmpInteger1 = 1;
				tmpInteger = lengval;
				cpt = tmpInteger1;
				if (tmpInteger >= cpt)
				{
					tmpInteger++;
					do
					{
						switch (valeur[cpt - 1])
						{
							case '1':
								i = 1;
								break;
							case '2':
								i = 2;
								break;
							case '3':
								i = 3;
								break;
							case '4':
								i = 4;
								break;
							case '5':
								i = 5;
								break;
							case '6':
								i = 6;
								break;
							case '7':
								i = 7;
								break;
							case '8':
								i = 8;
								break;
							case '9':
								i = 9;
								break;
							default:
								i = 0;
								break;
						}
						if (i > 0)
						{
							if (i > NbOptMax)
							{
								Ok = false;
							}
							else
							{
								if (i > max)
								{
									max = i;
								}
								if (ValStr.IndexOf(valeur[cpt - 1]) + 1 == 0)
								{
									ValStr = ValStr + valeur[cpt - 1];
								}
							}
						}
						cpt++;
					}
					while (cpt != tmpInteger);
				}
			}
			valeur = ValStr;
			result = Ok;
			return result;
		}

		/// <summary>
		/// Rebuilds an ordered-list value. ListeOptNaturelle gives the option count as its number
		/// of '|'-ended items; ListeOptPrec holds "option%position|" pairs. Pairs whose option is
		/// outside 1..count or whose position is not a positive integer are dropped, the rest are
		/// sorted by position and renumbered 1..M, then each unlisted option is appended with
		/// position 0. With 3 options, "3%5|1%2|" gives "1%1|3%2|2%0|"; an empty ListeOptPrec gives
		/// "1%0|2%0|3%0|".
		/// </summary>
		internal static string OBJET_LISTEORDRE(string ListeOptNaturelle, string ListeOptPrec)
		{
			int I, J, M, Cpt, L;
			string result;
			int[] ordres, valeurs;
			int Str1, ObjetErr = 0;
			string nomobjetNat, nomobjetPos;
			string chaval = "";
			if (ListeOptNaturelle.CompareTo("") != 0)
			{
				Cpt = 0;
				if (ListeOptNaturelle[(ListeOptNaturelle != null ? ListeOptNaturelle.Length : 0) - 1] != '|')
				{
					ListeOptNaturelle = ListeOptNaturelle + "|";
				}
				int tmpInteger = 1;
				I = ListeOptNaturelle != null ? ListeOptNaturelle.Length : 0;
				L = tmpInteger;
				if (I >= L)
				{
					I++;
					do
					{
						if (ListeOptNaturelle[L - 1] == '|')
						{
							Cpt++;
						}
						L++;
					}
					while (L != I);
				}
				int naturel, chemin, Cpt1, Cpt2;
				char Typecomp;
				int B, tmp;
				string resul;
				if (ListeOptPrec.CompareTo("") != 0)
				{
					if (ListeOptPrec[(ListeOptPrec != null ? ListeOptPrec.Length : 0) - 1] != '|')
					{
						ListeOptPrec = ListeOptPrec + "|";
					}
					ordres = null;
					valeurs = null;
					I = 1;
					nomobjetNat = "";
					nomobjetPos = "";
					M = 0;
					int tmpInteger3 = 1;
					J = ListeOptPrec != null ? ListeOptPrec.Length : 0;
					L = tmpInteger3;
					if (J >= L)
					{
						J++;
						do
						{
							Typecomp = ListeOptPrec[L - 1];
							switch (Typecomp)
							{
								case '%':
									I++;
									break;
								case '|':
									if (nomobjetNat.CompareTo("") != 0 && nomobjetPos.CompareTo("") != 0)
									{
										naturel = LitEntier(nomobjetNat, ref ObjetErr);
										if (ObjetErr == 0 && naturel > 0 && naturel <= Cpt)
										{
											chemin = LitEntier(nomobjetPos, ref ObjetErr);
											if (ObjetErr == 0 && chemin > 0)
											{
												M++;
												Array.Resize(ref valeurs, M);
												Array.Resize(ref ordres, M);
												valeurs[M - 1] = chemin;
												ordres[M - 1] = naturel;
											}
										}
									}
									I = 1;
									nomobjetNat = "";
									nomobjetPos = "";
									break;
								default:
									if (I == 1)
									{
										nomobjetNat = nomobjetNat + Typecomp;
									}
									else if (I == 2)
									{
										nomobjetPos = nomobjetPos + Typecomp;
									}
									break;
							}
							L++;
						}
						while (L != J);
					}
					if (M > 0)
					{
						if (M > 1)
						{
							// Exchange sort: each slot B takes the smallest position among the
							// later ones, moving option numbers together with their positions.
							B = 0;
							L = M - 2;
							if (B <= L)
							{
								L++;
								do
								{
									chemin = valeurs[B];
									naturel = ordres[B];
									int tmpInteger4 = B + 1;
									J = M - 1;
									Cpt1 = tmpInteger4;
									if (J >= Cpt1)
									{
										J++;
										do
										{
											Cpt2 = valeurs[Cpt1];
											if (Cpt2 < chemin)
											{
												Str1 = ordres[Cpt1];
												valeurs[B] = Cpt2;
												ordres[B] = Str1;
												valeurs[Cpt1] = chemin;
												ordres[Cpt1] = naturel;
												chemin = Cpt2;
												naturel = Str1;
											}
											Cpt1++;
										}
										while (Cpt1 != J);
									}
									B++;
								}
								while (B != L);
							}
						}
						resul = "";
						int tmpInteger5 = 1;
						tmp = M;
						Cpt1 = tmpInteger5;
						if (tmp >= Cpt1)
						{
							tmp++;
							do
							{
								chaval = chaval + ordres[Cpt1 - 1].ToString() + "%" + Cpt1.ToString() + "|";
								resul = resul + "-" + ordres[Cpt1 - 1].ToString() + "-";
								Cpt1++;
							}
							while (Cpt1 != tmp);
						}
						// resul holds "-n-" markers so an option already placed is not appended
						// again with position 0.
						int tmpInteger6 = 1;
						tmp = Cpt;
						Cpt1 = tmpInteger6;
						if (tmp >= Cpt1)
						{
							tmp++;
							do
							{
								if (resul.IndexOf("-" + Cpt1.ToString() + "-") + 1 == 0)
								{
									chaval = chaval + Cpt1.ToString() + "%0|";
								}
								Cpt1++;
							}
							while (Cpt1 != tmp);
						}
					}
					else
					{
						int tmpInteger7 = 1;
						B = Cpt;
						Cpt1 = tmpInteger7;
						if (B >= Cpt1)
						{
							B++;
							do
							{
								chaval = chaval + Cpt1.ToString() + "%0|";
								Cpt1++;
							}
							while (Cpt1 != B);
						}
					}
				}
				else
				{
					int tmpInteger8 = 1;
					B = Cpt;
					Cpt1 = tmpInteger8;
					if (B >= Cpt1)
					{
						B++;
						do
						{
							chaval = chaval + Cpt1.ToString() + "%0|";
							Cpt1++;
						}
						while (Cpt1 != B);
					}
				}
			}
			result = chaval;
			return result;
		}

		/// <summary>
		/// Validates a new value against the property's type and limits and stores it in
		/// TabObjetPropriete; returns "" on success or a message. The value "\0" does nothing and
		/// returns "". Type 0 changes nothing yet returns "". The record is a struct copy, so each
		/// branch writes it back into its slot.
		/// </summary>
		public static string OBJET_ECRITVALEURPROPRIETE(string Nomprop, string ValeurProp)
		{
			int Cpt = 0, Cpt1 = 0, MaxN = 0;
			int I1, I2, J1;
			int typeprop;
			string result, Lig = "";
			TUnObjetPropriete bid;
			string detail;
			if (string.CompareOrdinal(ValeurProp, "\0") == 0)
			{
				result = "";
			}
			else
			{
				bid = OBJET_NOMPROPRIETERECHERCHE(Nomprop, ref Cpt);
				if (bid.NomProp.CompareTo("") != 0 && Cpt > 0)
				{
					I1 = bid.Valeurmin;
					I2 = bid.Valeurmax;
					detail = bid.DetailProp;
					typeprop = bid.TypeProp;
					switch (typeprop)
					{
						case 0:
							break;
						// Text: cut to Valeurmax characters first, then refused if shorter than
						// Valeurmin. With limits 2 and 5, "abcdefg" is stored as "abcde" and "a"
						// is refused. Spaces are kept.
						case 1:
							if ((ValeurProp != null ? ValeurProp.Length: 0) > I2)
							{
								ValeurProp = ValeurProp.Substring(0, I2);
							}
							if ((ValeurProp != null ? ValeurProp.Length: 0) >= I1)
							{
								bid.Valeurcours = ValeurProp;
								try
								{
									TabObjetPropriete[Cpt - 1] = bid;
								}
								catch (Exception)
								{
									Lig = "Propriété " + Nomprop + " : Echec en enregistrement";
								}
							}
							else
							{
								Lig = "Propriété " + Nomprop + " : Echec en assignation sur Nombre de car minimum non respecté";
							}
							break;
						// Integer: trimmed, parsed and accepted only within Valeurmin..Valeurmax
						// inclusive.
						case 2:
							ValeurProp = OBJET_SUPPESPACE(ValeurProp, 0);
							if (ValeurProp.CompareTo("") != 0)
							{
								J1 = LitEntier(ValeurProp, ref Cpt1);
								if (Cpt1 == 0)
								{
									if (J1 >= I1 && J1 <= I2)
									{
										bid.Valeurcouri = J1;
										try
										{
											TabObjetPropriete[Cpt - 1] = bid;
										}
										catch (Exception)
										{
											Lig = "Propriété " + Nomprop + " : Echec en enregistrement";
										}
									}
									else
									{
										Lig = "Propriété " + Nomprop + " : Echec sur Valeur non située entre min et max";
									}
								}
								else
								{
									Lig = "Propriété " + Nomprop + " : Echec sur Valeur non integer";
								}
							}
							else
							{
								Lig = "Propriété " + Nomprop + " : Echec sur Valeur vide";
							}
							break;
						// Boolean: any yes/no word accepted by OBJET_CHECKOUINON; Valeurcouri
						// mirrors it as 1 or 0 so integer readers agree.
						case 3:
							ValeurProp = OBJET_SUPPESPACE(ValeurProp, 0);
							if (ValeurProp.CompareTo("") != 0)
							{
								ValeurProp = OBJET_CHECKOUINON(ValeurProp);
								if (ValeurProp.CompareTo("1") == 0 || ValeurProp.CompareTo("0") == 0)
								{
									if (ValeurProp.CompareTo("1") == 0)
									{
										bid.Valeurcourb = true;
										bid.Valeurcouri = 1;
									}
									else
									{
										bid.Valeurcourb = false;
										bid.Valeurcouri = 0;
									}
									try
									{
										TabObjetPropriete[Cpt - 1] = bid;
									}
									catch (Exception)
									{
										Lig = "Propriété " + Nomprop + " : Echec en enregistrement";
									}
								}
								else
								{
									Lig = "Propriété " + Nomprop + " : Echec sur Valeur non booleene";
								}
							}
							else
							{
								Lig = "Propriété " + Nomprop + " : Echec sur Valeur vide";
							}
							break;
						// List index: a positive integer no larger than the option count from
						// DetailProp, recomputed by OBJET_CHECKLISTEOPT on every write.
						case 4:
						case 5:
							ValeurProp = OBJET_SUPPESPACE(ValeurProp, 0);
							if (ValeurProp.CompareTo("") != 0)
							{
								J1 = LitEntier(ValeurProp, ref Cpt1);
								if (Cpt1 == 0 && J1 > 0)
								{
									OBJET_CHECKLISTEOPT(detail, ref MaxN);
									if (MaxN > 0)
									{
										if (J1 <= MaxN)
										{
											bid.Valeurcouri = J1;
											try
											{
												TabObjetPropriete[Cpt - 1] = bid;
											}
											catch (Exception)
											{
												Lig = "Propriété " + Nomprop + " : Echec en enregistrement";
											}
										}
										else
										{
											Lig = "Propriété " + Nomprop + " : Echec sur Dépassement de capacité";
										}
									}
									else
									{
										Lig = "Propriété " + Nomprop + " : Echec sur Liste d'Options inexistante";
									}
								}
								else
								{
									Lig = "Propriété " + Nomprop + " : Echec sur Valeur incorrecte";
								}
							}
							else
							{
								Lig = "Propriété " + Nomprop + " : Echec sur Valeur vide";
							}
							break;
						// Digit set: filtered by OBJET_CHECKLISTEOPTVAL, which also rewrites
						// ValeurProp; an empty value is stored as it is.
						case 6:
							if (ValeurProp.CompareTo("") != 0)
							{
								OBJET_CHECKLISTEOPT(detail, ref MaxN);
								if (OBJET_CHECKLISTEOPTVAL(ref ValeurProp, MaxN) == false)
								{
									Lig = "Propriété " + Nomprop + " : Echec sur Dépassement de capacité";
								}
							}
							if (Lig.CompareTo("") != 0)
							{
								break;
							}
							bid.Valeurcours = ValeurProp;
							try
							{
								TabObjetPropriete[Cpt - 1] = bid;
							}
							catch (Exception)
							{
								Lig = "Propriété " + Nomprop + " : Echec en enregistrement";
							}
							break;
						// Ordered list: rebuilt by OBJET_LISTEORDRE from DetailProp, so invalid
						// pairs are dropped rather than refused.
						case 7:
							ValeurProp = OBJET_LISTEORDRE(detail, ValeurProp);
							if (ValeurProp.CompareTo("") != 0)
							{
								bid.Valeurcours = ValeurProp;
								try
								{
									TabObjetPropriete[Cpt - 1] = bid;
								}
								catch (Exception)
								{
									Lig = "Propriété " + Nomprop + " : Echec en enregistrement";
								}
							}
							else
							{
								Lig = "Propriété " + Nomprop + " : Echec sur Liste Naturelle vide";
							}
							break;
						default:
							Lig = "Propriété " + Nomprop + " : Type de propriété inconnu (" + typeprop.ToString() + ")";
							break;
					}
				}
				else
				{
					Lig = "Propriété " + Nomprop + " non trouvée";
				}
				result = Lig;
			}
			return result;
		}

		/// <summary>
		/// Checks an INI header line "[NAME Vx.y]", both sides trimmed and uppercased. The last
		/// space-separated word inside the brackets must be V, an integer above 0, '.', and an
		/// integer of 0 or more; parts are read as integers, so V2.1 and V2.01 both give 2 and 1.
		/// When NomApp is not empty the content must start with it followed by a space. Returns ""
		/// with both parts, or a message with both reset to 0; "[app V2.10]" with "App" gives 2 and
		/// 10.
		/// </summary>
		internal static string OBJET_ENTETEINI(string NomApp, string lig, ref int VGaucheLue,
			ref int VDroiteLue)
		{
			int m = 0;
			VGaucheLue = 0;
			VDroiteLue = 0;
			int L, D, C;
			string NomAppN, Ver;
			string result;
			string LigEnt = "";
			lig = OBJET_SUPPESPACE(lig, 0);
			if (lig.CompareTo("") != 0)
			{
				NomApp = OBJET_MAJUS(OBJET_SUPPESPACE(NomApp, 0));
				lig = OBJET_MAJUS(lig);
				if (lig[0] == '[')
				{
					L = lig.IndexOf("]") + 1;
					if (L > 0)
					{
						if (L == 2)
						{
							LigEnt = "Entête vide";
						}
						else
						{
							NomAppN = OBJET_SUPPESPACE(lig.Substring(1, L - 2), 0);
							if (NomAppN.CompareTo("") != 0)
							{
								Ver = "";
								D = NomAppN.Length;
								while (D >= 1)
								{
									if (NomAppN[D - 1] == ' ')
									{
										break;
									}
									Ver = NomAppN[D - 1] + Ver;
									D--;
								}
								if (Ver.CompareTo("") != 0)
								{
									C = Ver.IndexOf(".") + 1;
									// At least 4 characters, a leading V, and a dot neither right
									// after the V nor last, as in "V1.0".
									if (Ver.Length >= 4 && Ver[0] == 'V' && C > 2 && C < Ver.Length)
									{
										VGaucheLue = LitEntier(Ver.Substring(1, C - 2), ref m);
										if (m == 0)
										{
											VDroiteLue = LitEntier(Ver.Substring(C), ref m);
										}
										if (m != 0)
										{
											Ver = "";
										}
									}
									else
									{
										Ver = "";
									}
								}
								if (VGaucheLue <= 0 || VDroiteLue < 0)
								{
									Ver = "";
								}
								if (Ver.CompareTo("") == 0)
								{
									LigEnt = "Version incorrecte dans l'Entête";
								}
								else if (NomApp.CompareTo("") != 0)
								{
									if (NomAppN.IndexOf(NomApp) == 0)
									{
										if (NomAppN[NomApp.Length] != ' ')
										{
											NomAppN = "";
										}
									}
									else
									{
										NomAppN = "";
									}
									if (NomAppN.CompareTo("") == 0)
									{
										LigEnt = "L'Entête n'est pas associée à cette Application";
									}
								}
							}
							else
							{
								LigEnt = "Entête vide";
							}
						}
					}
					else
					{
						LigEnt = "Fin d'Entête introuvable";
					}
				}
				else
				{
					LigEnt = "Entête introuvable ";
				}
			}
			else
			{
				LigEnt = "Entête introuvable";
			}
			if (LigEnt.CompareTo("") != 0)
			{
				VGaucheLue = 0;
				VDroiteLue = 0;
			}
			result = LigEnt;
			return result;
		}

		/// <summary>
		/// Passes a name/value pair from the INI file to the registered callback with the file
		/// version; without a callback the pair is accepted unchanged. The callback may rewrite the
		/// name or value through the ref parameters, and returning false skips the line.
		/// </summary>
		internal static bool OBJET_RECHMODIFPROP(ref string NomProp, ref string ValeurProp, int VGaucheIni, int VDroiteIni)
		{
			bool OBJET_RECHMODIFPROP_Result = true, FonctResult;
			if (FOBJET_RECHMODIFPROP != null)
			{
				OBJET_RECHMODIFPROP_Result = FOBJET_RECHMODIFPROP(ref NomProp, ref ValeurProp, VGaucheIni, VDroiteIni);
			}
			FonctResult = OBJET_RECHMODIFPROP_Result;
			return FonctResult;
		}

		/// <summary>
		/// Registers the callback used by OBJET_LITINI; passing null removes it. It stays in effect
		/// for every later load.
		/// </summary>
		public static void OBJET_LITINIMODIF(TOBJET_RECHMODIFPROP ModifProp)
		{
			FOBJET_RECHMODIFPROP = ModifProp;
		}

		/// <summary>
		/// Loads saved values: the first non-blank line must be a header accepted by
		/// OBJET_ENTETEINI for NomApp, otherwise reading stops with nothing applied. Each later
		/// line is split at its first '=' into name and value, passed through OBJET_RECHMODIFPROP
		/// and written with OBJET_ECRITVALEURPROPRIETE, whose rejection messages are discarded.
		/// Nothing is returned, so a missing file, a bad header or a read error all end silently.
		/// </summary>
		public static void OBJET_LITINI(string pathnomficini, string NomApp)
		{
			bool Ok = true;
			StreamReader Lit;
			bool Ok2 = true;
			int Cpt;
			bool Entetetrouve = false;
			string Lig, valeurcours, res, LigChar;
			int VGauche=0, VDroite=0;
			res = "";
			try
			{
				Lit = new StreamReader(pathnomficini, Encoding.Default);
			}
			catch (Exception)
			{
				Lit = null;
				Ok2 = false;
			}
			// If the file could not be opened Ok2 is false, and && keeps Peek from being called on
			// a null reader.
			while (Ok2 == Ok && (Lit.Peek() >= 0))
			{
				try
				{
					Lig = Lit.ReadLine();
					// Only leading spaces are removed, so trailing spaces stay in the value and
					// text properties keep them.
					Lig = OBJET_SUPPESPACE(Lig, 1);
					if (Lig.CompareTo("") != 0)
					{
						if ((!Entetetrouve))
						{
							res = OBJET_ENTETEINI(NomApp, Lig, ref VGauche, ref VDroite);
							if (res.CompareTo("") != 0)
							{
								Ok2 = false;
							}
							else
							{
								Entetetrouve = true;
							}
						}
						else
						{
							// Lines without '=' or starting with it are ignored; the name is taken
							// as is, so it must have no space before '=', as OBJET_ECRITINI writes
							// it.
							Cpt = Lig.IndexOf("=") + 1;
							if (Cpt > 1)
							{
								LigChar = Lig.Substring(0, Cpt - 1);
								if (Cpt == (Lig != null ? Lig.Length : 0))
								{
									valeurcours = "";
								}
								else
								{
									valeurcours = Lig.Substring(Cpt, (Lig != null ? Lig.Length : 0) - Cpt);
								}
								if (OBJET_RECHMODIFPROP(ref LigChar, ref valeurcours, VGauche, VDroite) == Ok)
								{
									OBJET_ECRITVALEURPROPRIETE(LigChar, valeurcours);
								}
							}
						}
					}
				}
				catch (Exception)
				{
					Ok2 = false;
				}
			}
			try
			{
				if (Lit != null)
				{
					Lit.Close();
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Checks that the INI file's header version lies within VersionAppMin..VersionAppMax, each
		/// like "V1.0" with spaces removed and case ignored. Returns "" when it does, "!" when the
		/// file cannot be opened, "Fichier Vide" when it has no non-blank line, or a message about
		/// the bounds, the header or the version. Only the first non-blank line is examined. Bounds
		/// "v1.0" and "V2.10" with header "[APP V2.5]" compare (2,5) with (1,0) and (2,10) and
		/// pass.
		/// </summary>
		public static string OBJET_VERIFVERSIONINI(string pathnomficini, string NomApp, string VersionAppMin,
			string VersionAppMax)
		{
			bool Ok = true;
			StreamReader Lit;
			int G, C, D, H, L;
			int CodeErr = 0, VGaucheLue = 0, VDroiteLue = 0;
			bool FichierVide;
			string locvar, tmpString1, tmpString2;
			string result;
			string Str2 = "";
			NomApp = OBJET_MAJUS(OBJET_SUPPESPACE(NomApp, 0));
			VersionAppMin = OBJET_MAJUS(OBJET_SUPPESPACE(VersionAppMin, 3));
			C = 0;
			H = 0;
			L = VersionAppMin.IndexOf(".") + 1;
			if (VersionAppMin.Length >= 4 && VersionAppMin[0] == 'V' && L > 2 && L < VersionAppMin.Length)
			{
				tmpString1 = VersionAppMin.Substring(1, L - 2);
				tmpString2 = VersionAppMin.Substring(L);
				C = LitEntier(tmpString1, ref CodeErr);
				if (CodeErr == 0)
				{
					H = LitEntier(tmpString2, ref CodeErr);
				}
				if (CodeErr != 0 || C <= 0 || H < 0)
				{
					VersionAppMin = "";
				}
			}
			else
			{
				VersionAppMin = "";
			}
			VersionAppMax = OBJET_MAJUS(OBJET_SUPPESPACE(VersionAppMax, 3));
			D = 0;
			G = 0;
			L = VersionAppMax.IndexOf(".") + 1;
			if (VersionAppMax.Length >= 4 && VersionAppMax[0] == 'V' && L > 2 && L < VersionAppMax.Length)
			{
				tmpString1 = VersionAppMax.Substring(1, L - 2);
				tmpString2 = VersionAppMax.Substring(L);
				D = LitEntier(tmpString1, ref CodeErr);
				if (CodeErr == 0)
				{
					G = LitEntier(tmpString2, ref CodeErr);
				}
				if (CodeErr != 0 || D <= 0 || G < 0)
				{
					VersionAppMax = "";
				}
			}
			else
			{
				VersionAppMax = "";
			}
			// Both bounds must parse, and the minimum may not exceed the maximum, comparing major
			// parts first and then minor parts.
			if (VersionAppMin.CompareTo("") != 0 && VersionAppMax.CompareTo("") != 0)
			{
				if (C > D)
				{
					Str2 = "Paramètre VersionAppMin interne > VersionAppMax interne";
				}
				else if (C == D && H > G)
				{
					Str2 = "Paramètre VersionAppMin interne > VersionAppMax interne";
				}
			}
			else if (VersionAppMin.CompareTo("") == 0)
			{
				Str2 = "Paramètre de VersionAppMin interne incorrect";
			}
			else
			{
				Str2 = "Paramètre de VersionAppMax interne incorrect";
			}
			if (Str2.CompareTo("") == 0)
			{
				try
				{
					Lit = new StreamReader(pathnomficini, Encoding.Default);
				}
				catch (Exception)
				{
					Lit = null;
					Str2 = "!";
				}
				FichierVide = true;
				// Any result, including the interim "OK", ends the loop after the first non-blank
				// line.
				while (Str2.CompareTo("") == 0 && (Lit.Peek() >= 0))
				{
					try
					{
						locvar = Lit.ReadLine();
						locvar = OBJET_SUPPESPACE(locvar, 0);
						if (locvar.CompareTo("") != 0)
						{
							FichierVide = false;
							Str2 = OBJET_ENTETEINI(NomApp, locvar, ref VGaucheLue, ref VDroiteLue);
							if (Str2.CompareTo("") == 0)
							{
								tmpString1 = VDroiteLue.ToString();
								// Pads the minor part to two digits for the message only, so
								// version 2.5 is shown as V2.05.
								while (tmpString1.Length < 2)
								{
									tmpString1 = "0" + tmpString1;
								}
								locvar = "V" + VGaucheLue.ToString() + "." + tmpString1;
								if (VGaucheLue > D)
								{
									Str2 = "Le fichier contient une Version Supérieure (" + locvar + ") au maximum accepté (" + VersionAppMax + ")";
								}
								else if (VGaucheLue == D && VDroiteLue > G)
								{
									Str2 = "Le fichier contient une Version Supérieure (" + locvar + ") au maximum accepté (" + VersionAppMax + ")";
								}
								if (Str2.CompareTo("") == 0)
								{
									if (VGaucheLue < C)
									{
										Str2 = "Le fichier contient une Version Supérieure (" + locvar + ") au minimum accepté (" + VersionAppMin + ")";
									}
									else if (VGaucheLue == C && VDroiteLue < H)
									{
										Str2 = "Le fichier contient une Version Supérieure (" + locvar + ") au minimum accepté (" + VersionAppMin + ")";
									}
								}
								if (Str2.CompareTo("") == 0)
								{
									Str2 = "OK";
								}
							}
						}
					}
					catch (Exception)
					{
						Str2 = "Erreur en Lecture de l'Entête";
					}
				}
				// "!" is kept so an unopenable file is not reported as empty.
				if (FichierVide == Ok && Str2.CompareTo("!") != 0)
				{
					Str2 = "Fichier Vide";
				}
				try
				{
					if (Lit != null)
					{
						Lit.Close();
					}
				}
				catch (Exception)
				{
				}
			}
			if (Str2.CompareTo("OK") == 0)
			{
				Str2 = "";
			}
			result = Str2;
			return result;
		}

		/// <summary>
		/// Turns every '|' into a line break; OBJET_CREE applies it to property comments so a
		/// comment in the definition text can span several lines.
		/// </summary>
		public static string OBJET_TRANSFORMEPIPE(string Commentprop)
		{
			int Cpt, L;
			string result;
			if ((Commentprop != null ? Commentprop.Length : 0) > 0)
			{
				char[] tmpStr2 = Commentprop.ToCharArray();
				L = (tmpStr2 != null ? tmpStr2.Length : 0);
				Cpt = 0;
				if (Cpt < L)
				{
					do
					{
						if (tmpStr2[Cpt] == '|')
						{
							tmpStr2[Cpt] = '\n';
						}
						Cpt++;
					}
					while (!(Cpt >= L));
				}
				result = new string(tmpStr2);
			}
			else
			{
				result = "";
			}
			
			return result;
		}

		/// <summary>
		/// Inserts a property name, spaces removed and uppercased, into TabObjetProprieteRech at
		/// the position OBJET_RECHDICHOT returns, keeping the table sorted. The stored address is
		/// the table's new length, which is the slot OBJET_CREE appends to TabObjetPropriete right
		/// after, as both tables grow together there. Returns "" on success or a message for an
		/// empty name, a duplicate or a failed search; "a b" and "AB" count as duplicates.
		/// </summary>
		internal static string OBJET_AJOUTPROPRIETENOMRECH(string NomProp)
		{
			int Posdeb = 0, PosInsert = 0;
			int Cpt;
			int cpt1 = 0;
			string result;
			TUnObjetProprieteRech UnTUnObjetPropriete = new TUnObjetProprieteRech();
			string Don;
			Don = "";
			NomProp = OBJET_SUPPESPACE(NomProp, 3);
			if (NomProp.CompareTo("") == 0)
			{
				Don = "Propriété sans Nom";
			}
			else
			{
				NomProp = OBJET_MAJUS(NomProp);
				byte LaTRechRes = OBJET_RECHDICHOT(true, NomProp, ref Posdeb, ref PosInsert);
				switch (LaTRechRes)
				{
					case 1:
						Don = "Doublon de propriété : " + NomProp;
						break;
					case 2:
						Don = "Echec d'Accès au tableau";
						break;
					case 0:
						Cpt = TabObjetProprieteRech != null ? TabObjetProprieteRech.Length : 0;
						Cpt++;
						if (PosInsert > Cpt)
						{
							Don = "Dépassement en ajout de propriété";
						}
						else
						{
							Array.Resize(ref TabObjetProprieteRech, Cpt);
							UnTUnObjetPropriete.NomPropMaj = NomProp;
							UnTUnObjetPropriete.AdresseProp = Cpt;
							// Appending at the end needs no shift; otherwise entries from
							// PosInsert onward move up one slot, last first. With 3 entries and
							// PosInsert 2 the array grows to 4, slots 3 and 2 (1-based) move to 4
							// and 3, and the new entry takes slot 2.
							if (Cpt == 1 || PosInsert == Cpt)
							{
								TabObjetProprieteRech[PosInsert - 1] = UnTUnObjetPropriete;
							}
							else
							{
								int tmpInteger = Cpt - 1;
								cpt1 = PosInsert;
								Cpt = tmpInteger;
								if (cpt1 <= Cpt)
								{
									cpt1--;
									do
									{
										TabObjetProprieteRech[Cpt] = TabObjetProprieteRech[Cpt - 1];
										Cpt--;
									}
									while (Cpt != cpt1);
								}
								TabObjetProprieteRech[PosInsert - 1] = UnTUnObjetPropriete;
							}
						}
						break;
				}
			}
			result = Don;
			return result;
		}

		/// <summary>
		/// Adds an object name to TabObjetDefRech the same way, but a duplicate is not an error: it
		/// returns the existing object's stored name and its address, so OBJET_CREE attaches the
		/// record's properties to that object. A newly added name returns "" with the new address;
		/// problems are reported through msg, not the return value.
		/// </summary>
		internal static string OBJET_AJOUTOBJETNOMRECH(string NomObj, ref string msg, ref int AdresseObj)
		{
			int Posdeb = 0, PosInsert = 0;
			int Cpt;
			int cpt1 = 0;
			string result;
			TUnObjetDefRech UnTUnObjetDef = new TUnObjetDefRech();
			string Don = "";
			msg = "";
			AdresseObj = 0;
			NomObj = OBJET_SUPPESPACE(NomObj, 3);
			if (NomObj.CompareTo("") == 0)
			{
				msg = "Objet sans Nom";
			}
			else
			{
				NomObj = OBJET_MAJUS(NomObj);
				byte Anciorese = OBJET_RECHDICHOT(false, NomObj, ref Posdeb, ref PosInsert);
				switch (Anciorese)
				{
					case 1:
						AdresseObj = TabObjetDefRech[Posdeb - 1].AdresseObj;
						if (AdresseObj > 0 && AdresseObj <= (TabObjetDef != null ? TabObjetDef.Length : 0))
						{
							Don = TabObjetDef[AdresseObj - 1].NomObj;
						}
						else
						{
							AdresseObj = 0;
							msg = "Adressage incorrect dans le tableau DefRech";
						}
						break;
					case 2:
						msg = "Echec d'Accès au tableau DefRech";
						break;
					case 0:
						Cpt = TabObjetDefRech != null ? TabObjetDefRech.Length : 0;
						Cpt++;
						if (PosInsert > Cpt)
						{
							msg = "Dépassement en ajout d'Objet DefRech";
						}
						else
						{
							AdresseObj = Cpt;
							Array.Resize(ref TabObjetDefRech, Cpt);
							UnTUnObjetDef.NomObjMaj = NomObj;
							UnTUnObjetDef.AdresseObj = Cpt;
							if (Cpt == 1 || PosInsert == Cpt)
							{
								TabObjetDefRech[PosInsert - 1] = UnTUnObjetDef;
							}
							else
							{
								int tmpInteger = Cpt - 1;
								cpt1 = PosInsert;
								Cpt = tmpInteger;
								if (cpt1 <= Cpt)
								{
									cpt1--;
									do
									{
										TabObjetDefRech[Cpt] = TabObjetDefRech[Cpt - 1];
										Cpt--;
									}
									while (Cpt != cpt1);
								}
								TabObjetDefRech[PosInsert - 1] = UnTUnObjetDef;
							}
						}
						break;
				}
			}
			result = Don;
			return result;
		}

		/// <summary>
		/// Inserts an object/property address pair into TabObjetProprieteObjRech at the position
		/// OBJET_NUMRECHDICHOT gives, which for an object already present is just after its last
		/// pair. Both addresses must be positive. Returns "" on success or a message.
		/// </summary>
		internal static string OBJET_AJOUTPROPRIETEOBJRECH(int AdresseObj, int AdresseProp)
		{
			byte Anciorese;
			int Cpt, Cpt1, Cpt2 = 0;
			string result, Don;
			TUnObjetProprieteObjRech UnTUnObjetProp = new TUnObjetProprieteObjRech();
			int Posfin = 0, Posdeb = 0;
			Don = "";
			Anciorese = OBJET_NUMRECHDICHOT(AdresseObj, ref Posdeb, ref Posfin, ref Cpt2);
			if (Anciorese == 0 || Anciorese == 1)
			{
				if (AdresseObj > 0 && AdresseProp > 0)
				{
					Cpt = TabObjetProprieteObjRech != null ? TabObjetProprieteObjRech.Length : 0;
					Cpt++;
					if (Cpt2 > Cpt)
					{
						Don = "Dépassement en ajout d'Objet ProprieteObjRech";
					}
					else
					{
						Array.Resize(ref TabObjetProprieteObjRech, Cpt);
						UnTUnObjetProp.AdresseObj = AdresseObj;
						UnTUnObjetProp.AdresseProp = AdresseProp;
						if (Cpt == 1 || Cpt2 == Cpt)
						{
							TabObjetProprieteObjRech[Cpt2 - 1] = UnTUnObjetProp;
						}
						else
						{
							int tmpInteger = Cpt - 1;
							Cpt1 = Cpt2;
							Cpt = tmpInteger;
							if (Cpt1 <= Cpt)
							{
								Cpt1--;
								do
								{
									TabObjetProprieteObjRech[Cpt] = TabObjetProprieteObjRech[Cpt - 1];
									Cpt--;
								}
								while (Cpt != Cpt1);
							}
							TabObjetProprieteObjRech[Cpt2 - 1] = UnTUnObjetProp;
						}
					}
				}
				else
				{
					if (AdresseObj <= 0)
					{
						Don = "Erreur en AdresseObj pour l'Objet ProprieteObjRech";
					}
					else
					{
						Don = "Erreur en AdresseProp pour l'Objet ProprieteObjRech";
					}
				}
			}
			else
			{
				Don = "Erreur en accès d'Objet ProprieteObjRech";
			}
			result = Don;
			return result;
		}

		/// <summary>
		/// Parses definition text into the tables and returns "" or the accumulated error lines,
		/// each followed by " : " and the record it concerns. With init true every table is dropped
		/// first; with false new objects and properties are added to the existing ones. A record
		/// with no '=', with '=' first or with nothing after '=' is skipped without any message. An
		/// empty input returns "" without touching the tables.
		/// </summary>
		public static string OBJET_CREE(string ListeObjLst, bool init)
		{
			int ADef = 0;
			int CodeErr = 0;
			string LiLigDefCon = "";
			bool TB = true;
			int Cpt, DernierPos, I, PosVirgule, NumChamp;
			string result;
			if (ListeObjLst.CompareTo("") == 0)
			{
				result = "";
			}
			else
			{
				if (init == TB)
				{
					TabObjetDef = null;
					TabObjetDefRech = null;
					TabObjetPropriete = null;
					TabObjetProprieteRech = null;
					TabObjetProprieteObjRech = null;
				}
				int NbObjdef = TabObjetDef != null ? TabObjetDef.Length : 0;
				int NbObjdefprop = TabObjetPropriete != null ? TabObjetPropriete.Length : 0;
				TUnObjetDef UnTUnObjetDef = new TUnObjetDef();
				TUnObjetPropriete UnTUnObjetPropriete = new TUnObjetPropriete();
				string EnCoursLigne, ErrLigne, Ligne, LiLigDef, LiLigProp, LiLigPropLigne, LiLigChamp,
					LiLigDefObj, LiLigDefLib, LiLigDefGrp;
				string LiLigPropNom, LiLigPropTyp, LiLigPropIni, LiLigPropMod, LiLigPropConM,
					LiLigPropCon, LiLigPropInt, LiLigPropDet, LiLigPropLib, LiLigPropCom,
					LiLigPropVal, LiLigPropMin, LiLigPropMax;
				int GrrpIne, AdIObj, ValMin, ValMax, NbOpt;
				byte LePro, LeIni, LeModif;
				bool LeCouriB;
				string Lig = "";
				if (ListeObjLst[(ListeObjLst != null ? ListeObjLst.Length : 0) - 1] != '#')
				{
					ListeObjLst = ListeObjLst + "#";
				}
				EnCoursLigne = "";
				do
				{
					// Each pass handles the text up to the next '#', then drops it with its '#';
					// an empty record between two '#' is passed over.
					Cpt = ListeObjLst.IndexOf("#") + 1;
					if (Cpt > 1)
					{
						EnCoursLigne = ListeObjLst.Substring(0, Cpt - 1);
						ErrLigne = "";
						I = EnCoursLigne.IndexOf("=") + 1;
						if (I > 1 && I < EnCoursLigne.Length)
						{
							LiLigDef = EnCoursLigne.Substring(0, I - 1);
							LiLigProp = EnCoursLigne.Substring(I);
							if (LiLigDef[LiLigDef.Length - 1] != ',')
							{
								LiLigDef = LiLigDef + ",";
							}
							if (LiLigProp[LiLigProp.Length - 1] != ';')
							{
								LiLigProp = LiLigProp + ";";
							}
							LiLigDefObj = "";
							LiLigDefLib = "";
							LiLigDefGrp = "";
							NumChamp = 0;
							do
							{
								// Object fields are name, label and group in that order; empty
								// fields keep their position, so "X,,2" sets the group to 2 with
								// no label.
								PosVirgule = LiLigDef.IndexOf(",") + 1;
								if (PosVirgule > 0)
								{
									NumChamp++;
									if (PosVirgule > 1)
									{
										LiLigChamp = LiLigDef.Substring(0, PosVirgule - 1);
										switch (NumChamp)
										{
											case 1:
												LiLigDefObj = LiLigChamp;
												break;
											case 2:
												LiLigDefLib = LiLigChamp;
												break;
											case 3:
												LiLigDefGrp = LiLigChamp;
												break;
										}
									}
									LiLigDef = LiLigDef.Substring(PosVirgule);
								}
							}
							while (PosVirgule != 0);
							LiLigDefObj = OBJET_SUPPESPACE(LiLigDefObj, 3);
							if (LiLigDefObj.CompareTo("") != 0)
							{
								// On a duplicate name Ligne holds the existing name and no new
								// object record is made, yet ADef points to that object so the
								// properties below still attach to it.
								Ligne = OBJET_AJOUTOBJETNOMRECH(LiLigDefObj, ref LiLigDefCon, ref ADef);
								if (LiLigDefCon.CompareTo("") == 0)
								{
									if (Ligne.CompareTo("") == 0)
									{
										if (LiLigDefGrp.CompareTo("") != 0)
										{
											// A group that is missing, not an integer or negative
											// becomes 0.
											GrrpIne = LitEntier(LiLigDefGrp, ref CodeErr);
											if (CodeErr != 0 || GrrpIne < 0)
											{
												GrrpIne = 0;
											}
										}
										else
										{
											GrrpIne = 0;
										}
										NbObjdef++;
										Array.Resize(ref TabObjetDef, NbObjdef);
										UnTUnObjetDef.NomObj = LiLigDefObj;
										if (OBJET_SUPPESPACE(LiLigDefLib, 0).CompareTo("") == 0)
										{
											LiLigDefLib = LiLigDefObj;
										}
										UnTUnObjetDef.LibelleObj = LiLigDefLib;
										UnTUnObjetDef.GroupeObj = GrrpIne;
										TabObjetDef[NbObjdef - 1] = UnTUnObjetDef;
									}
									do
									{
										// Each property between semicolons is split at commas into
										// up to 13 positional fields; further fields are ignored.
										DernierPos = LiLigProp.IndexOf(";") + 1;
										if (DernierPos > 0)
										{
											if (DernierPos > 1)
											{
												LiLigPropLigne = LiLigProp.Substring(0, DernierPos - 1);
												// A trailing comma closes the last field so the
												// field loop picks it up.
												LiLigPropLigne = LiLigPropLigne + ",";
												LiLigPropNom = "";
												LiLigPropTyp = "";
												LiLigPropIni = "";
												LiLigPropMod = "";
												LiLigPropConM = "";
												LiLigPropCon = "";
												LiLigPropInt = "";
												LiLigPropDet = "";
												LiLigPropLib = "";
												LiLigPropCom = "";
												LiLigPropVal = "";
												LiLigPropMin = "";
												LiLigPropMax = "";
												NumChamp = 0;
												do
												{
													PosVirgule = LiLigPropLigne.IndexOf(",") + 1;
													if (PosVirgule > 0)
													{
														NumChamp++;
														if (PosVirgule > 1)
														{
															LiLigChamp = LiLigPropLigne.Substring(0, PosVirgule - 1);
															switch (NumChamp)
															{
																case 1:
																	LiLigPropNom = LiLigChamp;
																	break;
																case 2:
																	LiLigPropTyp = LiLigChamp;
																	break;
																case 3:
																	LiLigPropIni = LiLigChamp;
																	break;
																case 4:
																	LiLigPropMod = LiLigChamp;
																	break;
																case 5:
																	LiLigPropConM = LiLigChamp;
																	break;
																case 6:
																	LiLigPropCon = LiLigChamp;
																	break;
																case 7:
																	LiLigPropInt = LiLigChamp;
																	break;
																case 8:
																	LiLigPropDet = LiLigChamp;
																	break;
																case 9:
																	LiLigPropLib = LiLigChamp;
																	break;
																case 10:
																	LiLigPropCom = LiLigChamp;
																	break;
																case 11:
																	LiLigPropVal = LiLigChamp;
																	break;
																case 12:
																	LiLigPropMin = LiLigChamp;
																	break;
																case 13:
																	LiLigPropMax = LiLigChamp;
																	break;
															}
														}
														LiLigPropLigne = LiLigPropLigne.Substring(PosVirgule);
													}
												}
												while (PosVirgule != 0);
												LiLigPropNom = OBJET_SUPPESPACE(LiLigPropNom, 3);
												if (LiLigPropNom.CompareTo("") == 0)
												{
													ErrLigne = ErrLigne + "Le Nom d'une Propriété est vide" + "\n";
												}
												LiLigPropTyp = OBJET_SUPPESPACE(LiLigPropTyp, 3);
												LiLigPropIni = OBJET_SUPPESPACE(LiLigPropIni, 3);
												LiLigPropMod = OBJET_SUPPESPACE(LiLigPropMod, 3);
												LiLigPropMin = OBJET_SUPPESPACE(LiLigPropMin, 3);
												LiLigPropMax = OBJET_SUPPESPACE(LiLigPropMax, 3);
												// Only the exact strings "0" to "7" are valid types;
												// 255 marks the property invalid so it is skipped
												// below.
												if (LiLigPropTyp.CompareTo("0") == 0)
												{
													LePro = 0;
												}
												else if (LiLigPropTyp.CompareTo("1") == 0)
												{
													LePro = 1;
												}
												else if (LiLigPropTyp.CompareTo("2") == 0)
												{
													LePro = 2;
												}
												else if (LiLigPropTyp.CompareTo("3") == 0)
												{
													LePro = 3;
												}
												else if (LiLigPropTyp.CompareTo("4") == 0)
												{
													LePro = 4;
												}
												else if (LiLigPropTyp.CompareTo("5") == 0)
												{
													LePro = 5;
												}
												else if (LiLigPropTyp.CompareTo("6") == 0)
												{
													LePro = 6;
												}
												else if (LiLigPropTyp.CompareTo("7") == 0)
												{
													LePro = 7;
												}
												else
												{
													ErrLigne = ErrLigne + "TypeProp incorrect dans la propriété " + LiLigPropNom + "\n";
													LePro = 255;
												}
												NbOpt = 0;
												// Types 0, 4, 5, 6 and 7 need DetailProp: an object
												// name for 0, an option list normalized by
												// OBJET_CHECKLISTEOPT for 4, 5 and 6, and a natural
												// list kept as trimmed text for 7.
												if (LePro == 4 || LePro == 5 || LePro == 6 || LePro == 7 || LePro == 0)
												{
													LiLigPropDet = OBJET_SUPPESPACE(LiLigPropDet, 0);
													if (LiLigPropDet.CompareTo("") != 0 && LePro != 0 && LePro != 7)
													{
														LiLigPropDet = OBJET_CHECKLISTEOPT(LiLigPropDet, ref NbOpt);
													}
													if (LiLigPropDet.CompareTo("") == 0)
													{
														if (LePro == 0)
														{
															ErrLigne = ErrLigne + "Nom d'Objet vide pour une propriété liste de sous-propriétés " + LiLigPropNom + "\n";
														}
														else if (LePro == 7)
														{
															ErrLigne = ErrLigne + "Liste Naturelle vide dans la propriété " + LiLigPropNom + "\n";
														}
														else
														{
															ErrLigne = ErrLigne + "Liste à options incorrecte dans la propriété " + LiLigPropNom + "\n";
														}
														LePro = 255;
													}
												}
												// Ini and Modif must be yes/no words; an empty field
												// is rejected, so both are mandatory.
												LiLigPropIni = OBJET_CHECKOUINON(LiLigPropIni);
												if (LiLigPropIni.CompareTo("0") == 0)
												{
													LeIni = 0;
												}
												else if (LiLigPropIni.CompareTo("1") == 0)
												{
													LeIni = 1;
												}
												else
												{
													ErrLigne = ErrLigne + "IniProp incorrect dans la propriété " + LiLigPropNom + "\n";
													LeIni = 255;
												}
												// Type 0 properties are never saved to the INI file.
												if (LePro == 0)
												{
													LeIni = 0;
												}
												LiLigPropMod = OBJET_CHECKOUINON(LiLigPropMod);
												if (LiLigPropMod.CompareTo("0") == 0)
												{
													LeModif = 0;
												}
												else if (LiLigPropMod.CompareTo("1") == 0)
												{
													LeModif = 1;
												}
												else
												{
													ErrLigne = ErrLigne + "ModifProp incorrect dans la propriété " + LiLigPropNom + "\n";
													LeModif = 255;
												}
												// An invalid property is only reported; the other
												// properties of the same record are still processed.
												if (LiLigPropNom.CompareTo("") != 0 && LePro != 255 && LeIni != 255 && LeModif != 255)
												{
													LiLigPropCom = OBJET_TRANSFORMEPIPE(LiLigPropCom);
													// A name already used by any object is reported as a
													// duplicate here, since the name index covers all
													// objects.
													Ligne = OBJET_AJOUTPROPRIETENOMRECH(LiLigPropNom);
													if (Ligne.CompareTo("") == 0)
													{
														switch (LePro)
														{
															case 0:
																LiLigPropVal = "";
																AdIObj = 0;
																ValMin = 0;
																ValMax = 0;
																LeCouriB = true;
																break;
															// Integer: the value defaults to 0; the minimum
															// defaults to 0, or to -999999999 when the value is
															// negative, and is kept at or above -999999999,
															// while the maximum defaults to and is kept at or
															// below 999999999. A maximum below the minimum is
															// raised to it, then the value is clamped into
															// range. Value 50 with max 10 and no min gives min
															// 0, max 10 and value 10.
															case 2:
																if (LiLigPropVal.CompareTo("") == 0)
																{
																	AdIObj = 0;
																}
																else
																{
																	AdIObj = LitEntier(LiLigPropVal, ref CodeErr);
																	if (CodeErr != 0)
																	{
																		AdIObj = 0;
																	}
																}
																if (LiLigPropMin.CompareTo("") == 0)
																{
																	if (AdIObj < 0)
																	{
																		ValMin = -999999999;
																	}
																	else
																	{
																		ValMin = 0;
																	}
																}
																else
																{
																	ValMin = LitEntier(LiLigPropMin, ref CodeErr);
																	if (CodeErr != 0)
																	{
																		if (AdIObj < 0)
																		{
																			ValMin = -999999999;
																		}
																		else
																		{
																			ValMin = 0;
																		}
																	}
																	if (ValMin < -999999999)
																	{
																		ValMin = -999999999;
																	}
																}
																if (LiLigPropMax.CompareTo("") == 0)
																{
																	ValMax = 999999999;
																}
																else
																{
																	ValMax = LitEntier(LiLigPropMax, ref CodeErr);
																	if (CodeErr != 0)
																	{
																		ValMax = 999999999;
																	}
																	if (ValMax > 999999999)
																	{
																		ValMax = 999999999;
																	}
																}
																if (ValMax < ValMin)
																{
																	ValMax = ValMin;
																}
																if (AdIObj < ValMin)
																{
																	AdIObj = ValMin;
																}
																if (AdIObj > ValMax)
																{
																	AdIObj = ValMax;
																}
																LeCouriB = true;
																LiLigPropVal = "";
																break;
															// Boolean: only a word meaning no gives false; empty
															// or unrecognized values give true.
															case 3:
																LiLigPropVal = OBJET_CHECKOUINON(LiLigPropVal);
																if (LiLigPropVal.CompareTo("0") == 0)
																{
																	LeCouriB = false;
																}
																else
																{
																	LeCouriB = true;
																}
																ValMin = 0;
																ValMax = 0;
																if (LeCouriB == true)
																{
																	AdIObj = 1;
																}
																else
																{
																	AdIObj = 0;
																}
																LiLigPropVal = "";
																break;
															// List index: defaults to 1, and an unparsable value
															// or one above the option count also becomes 1.
															case 4:
															case 5:
																if (LiLigPropVal.CompareTo("") == 0)
																{
																	AdIObj = 1;
																}
																else
																{
																	AdIObj = LitEntier(LiLigPropVal, ref CodeErr);
																	if (CodeErr != 0)
																	{
																		AdIObj = 1;
																	}
																}
																if (AdIObj > NbOpt)
																{
																	AdIObj = 1;
																}
																ValMin = 0;
																ValMax = 0;
																LeCouriB = true;
																break;
															// Digit set: filtered to valid option digits; digits
															// above the count are dropped without an error
															// message.
															case 6:
																OBJET_CHECKLISTEOPTVAL(ref LiLigPropVal, NbOpt);
																AdIObj = 0;
																ValMin = 0;
																ValMax = 0;
																LeCouriB = true;
																break;
															// Ordered list: normalized against the natural list
															// so every option of it appears, unlisted ones with
															// position 0.
															case 7:
																LiLigPropVal = OBJET_LISTEORDRE(LiLigPropDet, LiLigPropVal);
																AdIObj = 0;
																ValMin = 0;
																ValMax = 0;
																LeCouriB = true;
																break;
															// Text, the only type left here: min and max are
															// character counts, min kept within 0..200 and max
															// within 1..200, a missing or invalid max gives 200,
															// min is lowered to max if larger and the value is
															// cut to max characters. Min 300 becomes 200 and max
															// 0 becomes 200.
															default:
																if (LiLigPropMin.CompareTo("") == 0)
																{
																	ValMin = 0;
																}
																else
																{
																	ValMin = LitEntier(LiLigPropMin, ref CodeErr);
																	if (CodeErr != 0)
																	{
																		ValMin = 0;
																	}
																	if (ValMin < 0)
																	{
																		ValMin = 0;
																	}
																	if (ValMin > 200)
																	{
																		ValMin = 200;
																	}
																}
																if (LiLigPropMax.CompareTo("") == 0)
																{
																	ValMax = 200;
																}
																else
																{
																	ValMax = LitEntier(LiLigPropMax, ref CodeErr);
																	if (CodeErr != 0)
																	{
																		ValMax = 200;
																	}
																	if (ValMax < 1)
																	{
																		ValMax = 200;
																	}
																	if (ValMax > 200)
																	{
																		ValMax = 200;
																	}
																}
																if (ValMin > ValMax)
																{
																	ValMin = ValMax;
																}
																if ((LiLigPropVal != null ? LiLigPropVal.Length : 0) > ValMax)
																{
																	LiLigPropVal = LiLigPropVal.Substring(0, ValMax);
																}
																AdIObj = 0;
																LeCouriB = true;
																break;
														}
														if (OBJET_SUPPESPACE(LiLigPropLib, 0).CompareTo("") == 0)
														{
															LiLigPropLib = LiLigPropNom;
														}
														// The property goes at the end of TabObjetPropriete,
														// so its address is the new count, the same number
														// OBJET_AJOUTPROPRIETENOMRECH stored in the name
														// index.
														NbObjdefprop++;
														Array.Resize(ref TabObjetPropriete, NbObjdefprop);
														UnTUnObjetPropriete.NomProp = LiLigPropNom;
														UnTUnObjetPropriete.LibelleProp = LiLigPropLib;
														UnTUnObjetPropriete.CommentProp = LiLigPropCom;
														UnTUnObjetPropriete.TypeProp = LePro;
														UnTUnObjetPropriete.IniProp = LeIni;
														UnTUnObjetPropriete.ModifProp = LeModif;
														UnTUnObjetPropriete.ConditionModifProp = LiLigPropConM;
														UnTUnObjetPropriete.ConditionProp = LiLigPropCon;
														UnTUnObjetPropriete.InterneProp = LiLigPropInt;
														UnTUnObjetPropriete.DetailProp = LiLigPropDet;
														UnTUnObjetPropriete.Valeurcours = LiLigPropVal;
														UnTUnObjetPropriete.Valeurcouri = AdIObj;
														UnTUnObjetPropriete.Valeurcourb = LeCouriB;
														UnTUnObjetPropriete.Valeurmin = ValMin;
														UnTUnObjetPropriete.Valeurmax = ValMax;
														TabObjetPropriete[NbObjdefprop - 1] = UnTUnObjetPropriete;
														// Links the property to its object so
														// OBJET_ENUMPROPRIETE can list it.
														Ligne = OBJET_AJOUTPROPRIETEOBJRECH(ADef, NbObjdefprop);
														if (Ligne.CompareTo("") != 0)
														{
															ErrLigne = ErrLigne + Ligne + "\n";
														}
													}
													else
													{
														ErrLigne = ErrLigne + Ligne + "\n";
													}
												}
											}
											LiLigProp = LiLigProp.Substring(DernierPos);
										}
									}
									while (DernierPos != 0);
								}
								else
								{
									ErrLigne = ErrLigne + LiLigDefCon + "\n";
								}
							}
							else
							{
								ErrLigne = ErrLigne + "Nom d'Objet vide" + "\n";
							}
						}
						if (ErrLigne.CompareTo("") != 0)
						{
							// Messages of one record are grouped and followed by the record text.
							Lig = Lig + ErrLigne + " : " + EnCoursLigne + "\n";
						}
						EnCoursLigne = "";
					}
					if (Cpt > 0)
					{
						ListeObjLst = ListeObjLst.Substring(Cpt);
					}
				}
				while (Cpt != 0);
				result = Lig;
			}
			return result;
		}

		#endregion Public Methods

	}
}
