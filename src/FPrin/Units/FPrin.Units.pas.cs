/*
 * Builds and uses per-menu rule tables kept in the global VG_GTabRegleCabInfosMenu arrays, and
 * formats the text shown for menu and common fields. REGLECABGENERE must run first. It fills the
 * five entries of each menu from properties, marks primary fields, and links secondary (3) and
 * stored (4) fields to them. REGLECABLANCE and REGLECABLANCETRAITE run a primary field's rule
 * through FRegles. REGLECABATTRIBUER spreads the zone values it can read to the linked fields, and
 * REGLECABLIREINFO hands a secondary field its pending value once, then clears the flag. The
 * remaining methods expand display templates driven by '!' prefixes or '%' tokens, and look values
 * up in lists separated by '|' and '+'.
 */
using System;

namespace FPrin.Units
{

	public sealed partial class FPrin
	{
		/// <summary>
		/// Construit au lancement les tables de règles des menus 1 à 5 (les champs communs n'en ont
		/// pas) : un champ en Zone Primaire (RegleMode 2) prend le numéro de zone en Parametres ;
		/// un champ en Zone Secondaire (3) ou en Mémorisation (4) se rattache au champ primaire
		/// dont la zone relève de la même règle, et ce primaire décrit dans RegleCabChamp&lt;n&gt;
		/// la zone (ou la règle mémorisée) qui remplira le champ n.
		/// </summary>
		internal static void REGLECABGENERE()
		{
			int Err = 0;
			// Only menu 0's table is cleared here; the first five entries of menus 1–5 are
			// overwritten by the Array.Copy at the end of each pass.
			Array.Clear(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0, 0, 5);
			for (int N = 1; N <= 5; N++)
			{
				// Tab, Mode, Regle and Zone are indexed by field K−1 and rebuilt for each menu, so
				// nothing carries over from one menu to the next.
				FDeclar.TRegleCabInfos[] Tab = new FDeclar.TRegleCabInfos[5];
				int[] Mode = new int[5];
				int[] Regle = new int[5];
				string[] Zone = new string[5];
				for (int K = 1; K <= 5; K++)
				{
					// Every property of a field shares this prefix; for example, field 2 of menu 3
					// reads Prop_Champ2Menu3_Type.
					string P = "Prop_Champ" + K.ToString() + "Menu" + N.ToString();
					Tab[K - 1].Valeur = "";
					Tab[K - 1].Parametres = "";
					// Mode defaults to 1, meaning no rule. RegleMode is read only when the field's
					// _Type is below 3, so fields of any other type never take part in rules.
					Mode[K - 1] = 1;
					if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(P + "_Type", ref Err) < 3)
					{
						Mode[K - 1] = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER(P + "_RegleMode", ref Err);
					}
					// Primary (2) and secondary (3) fields name a zone, and the rule number comes
					// from that zone definition's _NomRegle. Two fields are therefore linked when
					// their zones point to the same rule number.
					if (Mode[K - 1] == 2 || Mode[K - 1] == 3)
					{
						Zone[K - 1] = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE(P + "_RegleZone", ref Err);
						Regle[K - 1] = Borland.Delphi.Units.System.ValLong(Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_RegleDef" + Zone[K - 1] + "_NomRegle", ref Err), ref Err);
					}
					else if (Mode[K - 1] == 4)
					{
						// Stored fields (4) name their rule directly and leave Zone unset; the
						// second pass reads the rule's _NomRegle for them instead of a zone name.
						Regle[K - 1] = Borland.Delphi.Units.System.ValLong(Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE(P + "_RegleMemor", ref Err), ref Err);
					}
					// A primary is its own NoChampPrimaire. The clearing loops in
					// REGLECABATTRIBUER and REGLECABLIREINFO rely on this, so the primary's own
					// entry is reset along with its dependants.
					if (Mode[K - 1] == 2)
					{
						Tab[K - 1].Typechamp = 2;
						Tab[K - 1].NoChampPrimaire = K;
						Tab[K - 1].Parametres = Zone[K - 1];
						Tab[K - 1].TraiteMsg = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_Regle" + Regle[K - 1].ToString() + "_TraiteMsg", ref Err);
					}
				}
				// Linking runs only after Mode and Regle are known for all five fields, so a
				// secondary can attach to a primary with a higher number. Example: field 1 in mode
				// 3 with rule 7 and field 4 in mode 2 with rule 7 give Prim = 4.
				for (int K = 1; K <= 5; K++)
				{
					int Prim = 0;
					// The first matching primary wins, because the loop stops once Prim is set.
					// The test Mode > 2 keeps primaries from attaching to one another, and Regle >
					// 0 leaves fields without a positive rule number unlinked.
					for (int J = 1; J <= 5 && Prim == 0; J++)
					{
						if (Mode[K - 1] > 2 && Mode[J - 1] == 2 && Regle[J - 1] == Regle[K - 1] && Regle[K - 1] > 0)
						{
							Prim = J;
						}
					}
					if (Prim > 0)
					{
						// Champ is stored on the primary's entry, in the slot numbered after the
						// dependent field K, so the primary knows which field each zone or stored
						// rule fills.
						FDeclar.TRegleCabChamp Champ = new FDeclar.TRegleCabChamp();
						Champ.ChampAffecte = true;
						Champ.ZoneMemor = Mode[K - 1] == 4;
						if (Champ.ZoneMemor)
						{
							Champ.NomZoneOuRegle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Regle" + Regle[K - 1].ToString() + "_NomRegle", ref Err);
						}
						else
						{
							Champ.NomZoneOuRegle = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_RegleDef" + Zone[K - 1] + "_NomZone", ref Err);
						}
						Tab[K - 1].Typechamp = Mode[K - 1];
						Tab[K - 1].NoChampPrimaire = Prim;
						// The dependant inherits the primary's TraiteMsg, which the first pass has
						// already set.
						Tab[K - 1].TraiteMsg = Tab[Prim - 1].TraiteMsg;
						switch (K)
						{
							case 1: Tab[Prim - 1].RegleCabChamp1 = Champ; break;
							case 2: Tab[Prim - 1].RegleCabChamp2 = Champ; break;
							case 3: Tab[Prim - 1].RegleCabChamp3 = Champ; break;
							case 4: Tab[Prim - 1].RegleCabChamp4 = Champ; break;
							default: Tab[Prim - 1].RegleCabChamp5 = Champ; break;
						}
					}
				}
				// Each menu has its own global array, so the menu number selects the destination.
				switch (N)
				{
					case 1: Array.Copy(Tab, FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1, 5); break;
					case 2: Array.Copy(Tab, FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2, 5); break;
					case 3: Array.Copy(Tab, FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3, 5); break;
					case 4: Array.Copy(Tab, FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4, 5); break;
					default: Array.Copy(Tab, FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5, 5); break;
				}
			}
		}

		/// <summary>
		/// For a primary field of menus 1–5, reads the zone or stored-rule value of each linked
		/// field through FRegles.REGLECABLITZONE and writes it into the menu's global table; stored
		/// (type 4) values go straight to the field through XE_TOUT instead. If REGLECABLITOK
		/// returns false, or any read fails, every field attached to the primary is reset to Valeur
		/// "" with ValeurOk false, the primary included, and type 4 fields are also cleared through
		/// XE_TOUT. Entries are read from a local copy but written to the global arrays directly.
		/// </summary>
		internal static void REGLECABATTRIBUER(int MenuNumi, int ChampPrimaireNumi)
		{
			string vLongZone = default;
			bool vInformArrivee = default;
			string vValeur = default;
			// vModeLibre is true, so only linked slots whose ChampAffecte is true are filled;
			// REGLECABGENERE sets ChampAffecte to true on every Champ it creates.
			bool vModeLibre = true;
			int longueurregle = default;
			int i = default;
			bool vTableRegleOk = default;

			bool regleok = false;
			int longueur;
			int j;

			FDeclar.TRegleCabInfos[] vTableRegleCabDEposeeParMenu = new FDeclar.TRegleCabInfos[5];
			FDeclar.TRegleCabInfos vTableRegle = new FDeclar.TRegleCabInfos();
			FDeclar.TRegleCabChamp[] vTableRegleCabChampDeposeeParMenu = new FDeclar.TRegleCabChamp[5];

			// REGLECABLITOK is queried once, before anything else; a false answer sends a primary
			// straight to the reset path below.
			vTableRegleOk = FRegles.Units.FRegles.REGLECABLITOK();
			if (MenuNumi == 0)
			{
				longueurregle = 2;
			}
			else
			{
				longueurregle = 5;
			}
			// Only menus 1–5 and field numbers up to longueurregle pass this check; any other call
			// leaves every table untouched.
			if ((MenuNumi > 0 & MenuNumi <= 5) && (ChampPrimaireNumi > 0 & ChampPrimaireNumi <= longueurregle))
			/* As extra protection, ignore wrong Department/Champs numbers */
			{
				// Only the first character of this text reaches XE_TOUT, which covers single-digit
				// menus such as 1–5.
				string NumeroMenu = MenuNumi.ToString();
				switch (MenuNumi)
				{
					case 1:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1, vTableRegleCabDEposeeParMenu, 5);
						/* L'idéal serait de n'avoir qu'une seule table de regle 
													   mais je n'arrive pas à mettre une variable en tant que nom de variable ! */
						break;
					case 2:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 3:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 4:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 5:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 0:
					default:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0, vTableRegleCabDEposeeParMenu, 5);
						break;
				}
				// Only primary fields (Typechamp 2) trigger any work; calls for secondary or
				// stored fields return without changes.
				vTableRegle = vTableRegleCabDEposeeParMenu[ChampPrimaireNumi - 1];
				if (vTableRegle.Typechamp == 2)
				{
					if (vTableRegleOk == false)
					{
						regleok = true;
					}
					else
					{
						regleok = false;
						// The primary's five Champ slots are unpacked into an array so they can be
						// indexed by the linked field number j.
						vTableRegleCabChampDeposeeParMenu[0] = vTableRegleCabDEposeeParMenu[ChampPrimaireNumi - 1].RegleCabChamp1;
						vTableRegleCabChampDeposeeParMenu[1] = vTableRegleCabDEposeeParMenu[ChampPrimaireNumi - 1].RegleCabChamp2;
						vTableRegleCabChampDeposeeParMenu[2] = vTableRegleCabDEposeeParMenu[ChampPrimaireNumi - 1].RegleCabChamp3;
						vTableRegleCabChampDeposeeParMenu[3] = vTableRegleCabDEposeeParMenu[ChampPrimaireNumi - 1].RegleCabChamp4;
						vTableRegleCabChampDeposeeParMenu[4] = vTableRegleCabDEposeeParMenu[ChampPrimaireNumi - 1].RegleCabChamp5;
						longueur = longueurregle;
						i = 1;
						j = i;
						if (j <= longueur)
						{
							for (j = j; j <= longueur; j++)
							{
								// The primary itself is skipped; a field j is handled only when
								// its NoChampPrimaire points back to this primary.
								if (ChampPrimaireNumi != j && vTableRegleCabDEposeeParMenu[j - 1].NoChampPrimaire == ChampPrimaireNumi)
								{
									if (vTableRegleCabChampDeposeeParMenu[j - 1].ChampAffecte == vModeLibre)
									{
										string NumeroChamp = j.ToString();
										vLongZone = vTableRegleCabChampDeposeeParMenu[j - 1].NomZoneOuRegle;
										bool zonememor = vTableRegleCabChampDeposeeParMenu[j - 1].ZoneMemor;
										// REGLECABLITZONE receives the ZoneMemor flag and the zone
										// or rule name that REGLECABGENERE stored; on success it
										// fills vValeur and vInformArrivee.
										bool regleok2 = FRegles.Units.FRegles.REGLECABLITZONE(zonememor, vLongZone, ref vValeur, ref vInformArrivee);
										if (regleok2 == true)
										{
											// When vInformArrivee is false the value is blanked,
											// so a secondary ends up with Valeur "" and ValeurOk
											// false.
											if (vInformArrivee == false)
											{
												vValeur = "";
											}
											// Stored (type 4) fields keep no pending value.
											// ValeurOk is cleared and the value is sent at once
											// through XE_TOUT, using the first characters of the
											// menu and field numbers; menu 3, field 5 gives '3'
											// and '5'.
											if (zonememor == true)
											{
												switch (MenuNumi)
												{
													case 1:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].ValeurOk = false;
														break;
													case 2:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].ValeurOk = false;
														break;
													case 3:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].ValeurOk = false;
														break;
													case 4:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].ValeurOk = false;
														break;
													case 5:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].ValeurOk = false;
														break;
													case 0:
													default:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].ValeurOk = false;
														break;
												}
												FPrin.XE_TOUT(NumeroMenu[0], NumeroChamp[0], vValeur, 0, "", "", "");
											}
											else
											{
												// Secondary fields keep the value in the global
												// table with ValeurOk equal to vInformArrivee;
												// REGLECABLIREINFO hands it out later, once.
												switch (MenuNumi)
												{
													case 1:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].Valeur = vValeur;
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].ValeurOk = vInformArrivee;
														break;
													case 2:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].Valeur = vValeur;
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].ValeurOk = vInformArrivee;
														break;
													case 3:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].Valeur = vValeur;
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].ValeurOk = vInformArrivee;
														break;
													case 4:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].Valeur = vValeur;
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].ValeurOk = vInformArrivee;
														break;
													case 5:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].Valeur = vValeur;
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].ValeurOk = vInformArrivee;
														break;
													case 0:
													default:
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].Valeur = vValeur;
														FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].ValeurOk = vInformArrivee;
														break;
												}
											}
										}
										else
										{
											// One failed read stops the scan and triggers the
											// reset below, which also wipes any values already
											// written for earlier fields in this call.
											regleok = true;
											break;
										}
									}
								}
							}
						}
					}
					if (regleok == true)
					{
						int k = 1;
						longueur = longueurregle;
						j = k;
						// The bound is raised by one and the do-while stops when j reaches it, so
						// j runs from 1 to longueurregle; menu 2, for example, gives j = 1..5.
						if (longueur >= j)
						{
							longueur += 1;
							do
							{
								// This match includes the primary itself, because REGLECABGENERE
								// sets a primary's NoChampPrimaire to its own number.
								if (vTableRegleCabDEposeeParMenu[j - 1].NoChampPrimaire == ChampPrimaireNumi)
								{
									string NumeroChamp = j.ToString();
									switch (MenuNumi)
									{
										case 1:
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].Valeur = "";
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].ValeurOk = false;
											break;
										case 2:
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].Valeur = "";
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].ValeurOk = false;
											break;
										case 3:
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].Valeur = "";
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].ValeurOk = false;
											break;
										case 4:
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].Valeur = "";
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].ValeurOk = false;
											break;
										case 5:
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].Valeur = "";
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].ValeurOk = false;
											break;
										case 0:
										default:
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].Valeur = "";
											FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].ValeurOk = false;
											break;
									}
									// Only stored (type 4) fields are cleared on screen; secondary
									// fields are reset in the table only.
									if (vTableRegleCabDEposeeParMenu[j - 1].Typechamp == 4)
									{
										FPrin.XE_TOUT(NumeroMenu[0], NumeroChamp[0], "", 0, "", "", "");
									}
								}
								j++;
							} while (!(j == longueur));
						}
					}
				}
			}
		}

		/// <summary>
		/// Runs the rule of a primary field of menus 1–5 through FRegles.REGLECABAFFECTE, using the
		/// zone held in Parametres. Returns true only when the returned text gives 0 under the ha
		/// check against ""; any other returned text is shown in a message box and the result is
		/// false. REGLECABTRAITEMSGERR is called first in every case: it receives the field's
		/// TraiteMsg for a primary whose Parametres passes the check, and false otherwise,
		/// including for out-of-range arguments. Non-primary fields and invalid numbers return
		/// false.
		/// </summary>
		internal static bool REGLECABLANCE(int MenuNumi, int ChampNumi)
		{
			bool result = false;
			bool TraiteMsg;
			int longueur;
			string regle;
			string valeurregle;
			FDeclar.TRegleCabInfos[] vTableRegleCabDEposeeParMenu = new FDeclar.TRegleCabInfos[5];
			result = false;
			TraiteMsg = false;
			valeurregle = "";
			if (MenuNumi == 0)
			{
				longueur = 2;
			}
			else
			{
				longueur = 5;
			}
			if ((MenuNumi > 0 & MenuNumi <= 5) && (ChampNumi > 0 & ChampNumi <= longueur))
			{
				switch (MenuNumi)
				{
					case 1:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 2:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 3:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 4:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 5:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 0:
					default:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0, vTableRegleCabDEposeeParMenu, 5);
						break;
				}
				if (vTableRegleCabDEposeeParMenu[ChampNumi - 1].Typechamp == 2)
				{
					valeurregle = vTableRegleCabDEposeeParMenu[ChampNumi - 1].Parametres;
					// TraiteMsg is taken only when the ha check on Parametres is nonzero, the same
					// test that gates the rule call below.
					if (Borland.Delphi.Units.System.ha(valeurregle, "") != 0)
					{
						TraiteMsg = vTableRegleCabDEposeeParMenu[ChampNumi - 1].TraiteMsg;
					}
				}
			}
			// This runs even when no rule will be run, so FRegles always receives the flag for the
			// current call before REGLECABAFFECTE.
			FRegles.Units.FRegles.REGLECABTRAITEMSGERR(TraiteMsg);
			if (Borland.Delphi.Units.System.ha(valeurregle, "") != 0)
			{
				regle = FRegles.Units.FRegles.REGLECABAFFECTE(1, valeurregle, "");
				if (Borland.Delphi.Units.System.ha(regle, "") != 0)
				{
					System.Windows.Forms.MessageBox.Show(regle);
				}
				else
				{
					result = true;
				}
			}
			bool ReturnValue = result;
			return ReturnValue;
		}

		/// <summary>
		/// Follows the same flow as REGLECABLANCE, but passes CabLu to REGLECABAFFECTETRAITE and
		/// returns the processed value it yields. A field with no rule to run gets CabLu back
		/// unchanged and IsPrimaire false. A primary whose rule returns text shows that text and
		/// returns "". The TraiteMsg out parameter carries the field's own flag for any valid
		/// field, while REGLECABTRAITEMSGERR receives it only for a primary that has a zone.
		/// </summary>
		internal static string REGLECABLANCETRAITE(int MenuNumi, int ChampNumi, string CabLu, ref bool IsPrimaire, ref bool TraiteMsg)
		{
			bool vTraiteMsgErr;
			int longueur;
			string ReturnValue;
			string regle;
			string valeurregle;
			FDeclar.TRegleCabInfos[] vTableRegleCabDEposeeParMenu = new FDeclar.TRegleCabInfos[5];
			IsPrimaire = false;
			TraiteMsg = false;
			vTraiteMsgErr = false;
			valeurregle = "";
			if (MenuNumi == 0)
			{
				longueur = 2;
			}
			else
			{
				longueur = 5;
			}
			if ((MenuNumi > 0 & MenuNumi <= 5) && (ChampNumi > 0 & ChampNumi <= longueur))
			{
				switch (MenuNumi)
				{
					case 1:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 2:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 3:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 4:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 5:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5, vTableRegleCabDEposeeParMenu, 5);
						break;
					case 0:
					default:
						Array.Copy(FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0, vTableRegleCabDEposeeParMenu, 5);
						break;
				}
				// TraiteMsg is reported for every valid field, secondaries included, since
				// REGLECABGENERE gives them their primary's flag.
				TraiteMsg = vTableRegleCabDEposeeParMenu[ChampNumi - 1].TraiteMsg;
				if (vTableRegleCabDEposeeParMenu[ChampNumi - 1].Typechamp == 2)
				{
					valeurregle = vTableRegleCabDEposeeParMenu[ChampNumi - 1].Parametres;
					if (Borland.Delphi.Units.System.ha(valeurregle, "") != 0)
					{
						vTraiteMsgErr = TraiteMsg;
					}
				}
			}
			FRegles.Units.FRegles.REGLECABTRAITEMSGERR(vTraiteMsgErr);
			string vCab;
			string vCabTraite = default;
			if (Borland.Delphi.Units.System.ha(valeurregle, "") != 0)
			{
				// IsPrimaire means a rule was actually run, not merely that Typechamp is 2; a
				// primary whose Parametres fails the ha check is returned as non-primary.
				IsPrimaire = true;
				regle = FRegles.Units.FRegles.REGLECABAFFECTETRAITE(1, valeurregle, CabLu, ref vCabTraite);
				if (Borland.Delphi.Units.System.ha(regle, "") != 0)
				{
					// When the rule returns a message, the caller gets "" instead of CabLu.
					vCab = "";
					System.Windows.Forms.MessageBox.Show(regle);
				}
				else
				{
					vCab = vCabTraite;
				}
			}
			else
			{
				vCab = CabLu;
			}
			ReturnValue = vCab;
			return ReturnValue;
		}

		/// <summary>
		/// Tells the caller how to treat field ChampNumi of menus 1–5, and returns true only when a
		/// secondary field has a pending value. For a primary, unless IgnorerSiPrimaire is set, it
		/// wipes Valeur and ValeurOk of every field attached to it, itself included, and reports
		/// type 2; with IgnorerSiPrimaire set, it reports type 0. A secondary with ValeurOk set
		/// hands out its Valeur and TraiteMsg and clears ValeurOk, so a second call reports
		/// SecondaireNonAffecte. Every other type is reported as 0.
		/// </summary>
		internal static bool REGLECABLIREINFO(int MenuNumi, int ChampNumi, ref string ValeurRegle, ref int TypeChampRegle, bool IgnorerSiPrimaire, ref bool TraiteMsgRegle, ref bool SecondaireNonAffecte)
		{
			bool ReturnValue = default;
			bool vrai = true;
			int longueurregle;
			bool vTableRegleOk = false;
			// All out parameters are reset first, so an out-of-range call returns false with type
			// 0 and Valeur "".
			ValeurRegle = "";
			TypeChampRegle = 0;
			TraiteMsgRegle = false;
			SecondaireNonAffecte = false;
			if (MenuNumi == 0)
			{
				longueurregle = 2;
			}
			else
			{
				longueurregle = 5;
			}
			if ((MenuNumi > 0 & MenuNumi <= 5) && (ChampNumi > 0 & ChampNumi <= longueurregle))
			{
				switch (MenuNumi)
				{
					case 1:
						TypeChampRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[ChampNumi - 1].Typechamp;
						break;
					case 2:
						TypeChampRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[ChampNumi - 1].Typechamp;
						break;
					case 3:
						TypeChampRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[ChampNumi - 1].Typechamp;
						break;
					case 4:
						TypeChampRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[ChampNumi - 1].Typechamp;
						break;
					case 5:
						TypeChampRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[ChampNumi - 1].Typechamp;
						break;
					case 0:
					default:
						TypeChampRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[ChampNumi - 1].Typechamp;
						break;
				}
				// TypeChampRegle starts as the stored type and may be forced to 0 below. Callers
				// see 2 only for a primary that was just reset, and 3 only when a value is
				// returned.
				switch (TypeChampRegle)
				{
					case 2:
						if (IgnorerSiPrimaire == false)
						{
							int m = 1;
							int i = longueurregle;
							// This has the same shape as the loop in REGLECABATTRIBUER: i is
							// raised by one, so j runs from 1 to longueurregle, which is 1..5 for
							// any valid menu.
							int j = m;
							if (i >= j)
							{
								i += 1;
								do
								{
									switch (MenuNumi)
									{
										case 1:
											if (FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].NoChampPrimaire == ChampNumi)
											{
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].Valeur = "";
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[j - 1].ValeurOk = false;
											}
											break;
										case 2:
											if (FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].NoChampPrimaire == ChampNumi)
											{
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].Valeur = "";
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[j - 1].ValeurOk = false;
											}
											break;
										case 3:
											if (FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].NoChampPrimaire == ChampNumi)
											{
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].Valeur = "";
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[j - 1].ValeurOk = false;
											}
											break;
										case 4:
											if (FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].NoChampPrimaire == ChampNumi)
											{
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].Valeur = "";
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[j - 1].ValeurOk = false;
											}
											break;
										case 5:
											if (FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].NoChampPrimaire == ChampNumi)
											{
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].Valeur = "";
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[j - 1].ValeurOk = false;
											}
											break;
										case 0:
										default:
											if (FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].NoChampPrimaire == ChampNumi)
											{
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].Valeur = "";
												FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[j - 1].ValeurOk = false;
											}
											break;
									}
									j++;
								} while (!(j == i));
							}
						}
						else
						{
							TypeChampRegle = 0;
						}
						break;
					case 3:
						bool ValeurOk;
						switch (MenuNumi)
						{
							case 1:
								ValeurOk = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[ChampNumi - 1].ValeurOk;
								break;
							case 2:
								ValeurOk = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[ChampNumi - 1].ValeurOk;
								break;
							case 3:
								ValeurOk = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[ChampNumi - 1].ValeurOk;
								break;
							case 4:
								ValeurOk = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[ChampNumi - 1].ValeurOk;
								break;
							case 5:
								ValeurOk = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[ChampNumi - 1].ValeurOk;
								break;
							case 0:
							default:
								ValeurOk = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[ChampNumi - 1].ValeurOk;
								break;
						}
						// The value is consumed by setting ValeurOk to false in the global table,
						// so each value REGLECABATTRIBUER stores is handed out at most once.
						if (ValeurOk == vrai)
						{
							switch (MenuNumi)
							{
								case 1:
									TraiteMsgRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[ChampNumi - 1].TraiteMsg;
									ValeurRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[ChampNumi - 1].Valeur;
									FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu1[ChampNumi - 1].ValeurOk = false;
									break;
								case 2:
									TraiteMsgRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[ChampNumi - 1].TraiteMsg;
									ValeurRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[ChampNumi - 1].Valeur;
									FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu2[ChampNumi - 1].ValeurOk = false;
									break;
								case 3:
									TraiteMsgRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[ChampNumi - 1].TraiteMsg;
									ValeurRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[ChampNumi - 1].Valeur;
									FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu3[ChampNumi - 1].ValeurOk = false;
									break;
								case 4:
									TraiteMsgRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[ChampNumi - 1].TraiteMsg;
									ValeurRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[ChampNumi - 1].Valeur;
									FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu4[ChampNumi - 1].ValeurOk = false;
									break;
								case 5:
									TraiteMsgRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[ChampNumi - 1].TraiteMsg;
									ValeurRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[ChampNumi - 1].Valeur;
									FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu5[ChampNumi - 1].ValeurOk = false;
									break;
								case 0:
								default:
									TraiteMsgRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[ChampNumi - 1].TraiteMsg;
									ValeurRegle = FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[ChampNumi - 1].Valeur;
									FDeclar.Units.FDeclar.VG_GTabRegleCabInfosMenu0[ChampNumi - 1].ValeurOk = false;
									break;
							}
							vTableRegleOk = true;
						}
						else
						{
							// A secondary with no pending value reports SecondaireNonAffecte with
							// type 0, and the method returns false.
							SecondaireNonAffecte = true;
							TypeChampRegle = 0;
						}
						break;
					// Stored (type 4) fields end up here with type 0; REGLECABATTRIBUER sends
					// their value through XE_TOUT rather than leaving it in the table.
					default:
						TypeChampRegle = 0;
						break;
				}
			}
			ReturnValue = vTableRegleOk;
			return ReturnValue;
		}


		/// <summary>
		/// Builds the display text for common field '1' or '2' from the data returned by
		/// FDeclar.LITFICCOMMMUNDAT, using Libelle as a format marker. Any other character, or a
		/// read that does not return true, yields the initial "".
		/// </summary>
		internal static string LITINFOAFFCHAMPFICCOMMUN(char ChampNum)
		{
			bool vrai = true;
			string ligneresultat;
			string ListePrincipal = default, ListeSec = default, cListePar;
			string LibSec = default;
			string ligneresultatall;
			string Libelle = default;
			string msg = default;
			int LongSec = default;
			ligneresultat = "";
			if (ChampNum == '1' || ChampNum == '2')
			{
				if (FDeclar.Units.FDeclar.LITFICCOMMMUNDAT(ChampNum, ref ListePrincipal, ref LongSec, ref ListeSec, ref Libelle, ref LibSec) == vrai)
				{
					msg = Libelle;
					// The secondary list is used whenever LongSec is positive and the principal
					// list otherwise; "?" replaces the chosen text when its ha check gives 0.
					if (LongSec > 0)
					{
						ligneresultat = ListeSec;
					}
					else
					{
						ligneresultat = ListePrincipal;
					}
					if (Borland.Delphi.Units.System.ha(ligneresultat, "") == 0)
					{
						ligneresultat = "?";
					}
					// The markers are tested from longest to shortest, because a label starting
					// with "!!!" also starts with "!!" and "!"; reversing the order would send
					// such labels to the wrong branch. "!!!" shows LibSec, "!!" shows the list, a
					// single "!" hides the field, and any other label is shown in front of the
					// list, with LibSec added on a new line.
					if (Borland.Delphi.Units.System.Pos("!!!", msg) == 1)
					{
						ligneresultat = LibSec;
						if (Borland.Delphi.Units.System.ha(ligneresultat, "") != 0)
						{
							// The length guard avoids calling hd when msg is only the marker; the
							// prefix is then "".
							if ((msg?.Length ?? 0) > 3)
							{
								cListePar = Borland.Delphi.Units.System.hd(msg, 4, (msg?.Length ?? 0) - 3);
							}
							else
							{
								cListePar = "";
							}
							ligneresultat = cListePar + ligneresultat;
						}
					}
					else if (Borland.Delphi.Units.System.Pos("!!", msg) == 1)
					{
						if ((msg?.Length ?? 0) > 2)
						{
							// For msg "!!Lot:" (length 6), the call is hd(msg, 3, 4).
							cListePar = Borland.Delphi.Units.System.hd(msg, 3, (msg?.Length ?? 0) - 2);
						}
						else
						{
							cListePar = "";
						}
						ligneresultat = cListePar + ligneresultat;
					}
					else if (Borland.Delphi.Units.System.Pos("!", msg) == 1)
					{
						ligneresultat = "";
					}
					else
					{
						// LibSec is appended on a second line only when its ha check is nonzero.
						ligneresultat = msg + ligneresultat;
						ligneresultatall = LibSec;
						if (Borland.Delphi.Units.System.ha(ligneresultatall, "") != 0)
						{
							ligneresultat += "\n" + ligneresultatall;
						}
					}
				}
			}
			string ReturnValue = ligneresultat;
			return ReturnValue;
		}

		/// <summary>
		/// Applies the same display rules as LITINFOAFFCHAMPFICCOMMUN to field ChampNum of menu
		/// MenuNum. The label comes from XL_RAPPEL; the value comes from XL_SELVALEUR when XL_SEL
		/// is positive and from XL_VALEUR otherwise; the extra text comes from XL_LIBELLE.
		/// </summary>
		internal static string LITINFOAFFCHAMP(char MenuNum, char ChampNum)
		{
			string Libelle;
			string ReturnValue;
			string msg = XL_RAPPEL(MenuNum, ChampNum);
			if (XL_SEL(MenuNum, ChampNum) > 0)
			{
				ReturnValue = XL_SELVALEUR(MenuNum, ChampNum);
			}
			else
			{
				ReturnValue = XL_VALEUR(MenuNum, ChampNum);
			}
			if (Borland.Delphi.Units.System.ha(ReturnValue, "") == 0)
			{
				ReturnValue = "?";
			}
			string cListePar;
			// As in the common-field version, "!!!" must be tested before "!!" and "!". If the
			// libelle fails the ha check, the result stays as XL_LIBELLE returned it, with no
			// prefix.
			if (Borland.Delphi.Units.System.Pos("!!!", msg) == 1)
			{
				ReturnValue = XL_LIBELLE(MenuNum, ChampNum);
				if (Borland.Delphi.Units.System.ha(ReturnValue, "") != 0)
				{
					if ((msg?.Length ?? 0) > 3)
					{
						cListePar = Borland.Delphi.Units.System.hd(msg, 4, (msg?.Length ?? 0) - 3);
					}
					else
					{
						cListePar = "";
					}
					ReturnValue = cListePar + ReturnValue;
				}
			}
			else if (Borland.Delphi.Units.System.Pos("!!", msg) == 1)
			{
				if ((msg?.Length ?? 0) > 2)
				{
					cListePar = Borland.Delphi.Units.System.hd(msg, 3, (msg?.Length ?? 0) - 2);
				}
				else
				{
					cListePar = "";
				}
				ReturnValue = cListePar + ReturnValue;
			}
			else if (Borland.Delphi.Units.System.Pos("!", msg) == 1)
			{
				ReturnValue = "";
			}
			else
			{
				ReturnValue = msg + ReturnValue;
				Libelle = XL_LIBELLE(MenuNum, ChampNum);
				if (Borland.Delphi.Units.System.ha(Libelle, "") != 0)
				{
					ReturnValue += "\n" + Libelle;
				}
			}
			return ReturnValue;
		}

		/// <summary>
		/// Returns the Prop_Autres_AfficheBas text with its '%' tokens for the common fields
		/// expanded. "%1C" or "%2C", with the letter in either case, gives field 1 or 2 of menu
		/// '0': its XL_SELVALEUR when XL_SEL is positive, and its XL_VALEUR otherwise. "%1L" or
		/// "%2L" gives that field's XL_LIBELLE. Text with no '%' is returned as read.
		/// </summary>
		internal static string LITINFOAFFBAS()
		{
			int vLongMsgSupp = default;
			string s = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_AfficheBas", ref vLongMsgSupp);
			if (Borland.Delphi.Units.System.ha(s, "") != 0)
			{
				if (Borland.Delphi.Units.System.Pos("%", s) > 0)
				{
					string vResultat = "";
					string vValeur;
					int cListePar = s?.Length ?? 0;
					// compteur is the next position to process, and positions below it are
					// skipped; this is how a token's two characters are consumed. In "N:%1C", the
					// '%' at position 3 sets compteur to 6, so positions 4 and 5 are skipped.
					int compteur = 1;
					int compteur2 = 1;
					int j = compteur2;
					if (j <= cListePar)
					{
						for (j = j; j <= cListePar; j++)
						{
							if (j == compteur)
							{
								compteur = j + 1;
								char c = s[j - 1];
								if (c == '%')
								{
									// A '%' needs two characters after it. A '%' too close to the
									// end, or followed by anything other than a valid field and
									// type, goes to hj like any other character, and the
									// characters after it are processed normally.
									if (j + 2 <= cListePar)
									{
										char vChamp = s[j];
										char vType = s[j + 1];
										if (vType == 'c')
										{
											vType = 'C';
										}
										else if (vType == 'l')
										{
											vType = 'L';
										}
										if (vChamp == '1' || vChamp == '2')
										{
											if (vType == 'C' || vType == 'L')
											{
												compteur = j + 3;
												vValeur = "";
												switch (vType)
												{
													case 'C':
														// Menu '0' is passed here, so tokens always refer to
														// the common fields.
														if (FPrin.XL_SEL('0', vChamp) > 0)
														{
															vValeur = FPrin.XL_SELVALEUR('0', vChamp);
														}
														else
														{
															vValeur = FPrin.XL_VALEUR('0', vChamp);
														}
														break;
													case 'L':
														vValeur = FPrin.XL_LIBELLE('0', vChamp);
														break;
												}
												vResultat += vValeur;
											}
											else
											{
												vResultat += Borland.Delphi.Units.System.hj(c);
											}
										}
										else
										{
											vResultat += Borland.Delphi.Units.System.hj(c);
										}
									}
									else
									{
										vResultat += Borland.Delphi.Units.System.hj(c);
									}
								}
								else
								{
									vResultat += Borland.Delphi.Units.System.hj(c);
								}
							}
						}
					}
					s = vResultat;
				}
			}
			string ReturnValue = s;
			return ReturnValue;
		}

		/// <summary>
		/// BEEPSYSTEME is called only when actif is true.
		/// </summary>
		internal static void BEEPREPRISE(bool actif)
		{
			if (actif)
			{
				fgeneral.Units.fgeneral.BEEPSYSTEME(5);
			}
		}

		/// <summary>
		/// Tells whether ValeurRech is one of the '|'-separated items of ValeursRech, comparing
		/// each item with ha and counting a result of 0 as a match. When ValeursRech gives 0 under
		/// the ha check against "", the answer is that same check applied to ValeurRech.
		/// </summary>
		internal static bool RECHERCHEUNEVALEUR(string ValeurRech, string ValeursRech)
		{
			char c;
			int longvalrech;
			bool trouve = false;
			int j;
			bool ReturnValue;
			if (Borland.Delphi.Units.System.ha(ValeursRech, "") == 0)
			{
				if (Borland.Delphi.Units.System.ha(ValeurRech, "") == 0)
				{
					trouve = true;
				}
			}
			else
			{
				// The appended '\0' acts as a final separator, so the last item is compared too.
				// For "A|B", the items "A" and "B" are tested at '|' and at '\0' respectively.
				ValeursRech = ValeursRech + "\0";
				string ValeurListe = "";
				int i = 1;
				longvalrech = ValeursRech.Length;
				j = i;
				if (j <= longvalrech)
				{
					for (j = j; j <= longvalrech; j++)
					{
						c = ValeursRech[j - 1];
						if (c == '\0' || c == '|')
						{
							if (Borland.Delphi.Units.System.ha(ValeurListe, ValeurRech) == 0)
							{
								trouve = true;
							}
							ValeurListe = "";
						}
						else
						{
							ValeurListe = ValeurListe + Borland.Delphi.Units.System.hj(c);
						}
						// Scanning stops at the first match.
						if (trouve)
						{
							break;
						}
					}
				}
			}
			ReturnValue = trouve;
			return ReturnValue;
		}

		/// <summary>
		/// Finds the result paired with ValeurRech in ValeurListe and returns "\0" when no pair
		/// applies. A list starting with '!' holds a single "!test%result" pair and returns the
		/// result when ValeurRech is not among the '|' items of the test. Any other list holds
		/// "test%result" pairs separated by '+', and returns the result of the first pair whose
		/// test includes ValeurRech.
		/// </summary>
		internal static string RECHERCHEVALEUR(string ValeurRech, string ValeurListe)
		{
			bool vrai = true;
			int TailleChaine;
			char c;
			int i, j;
			string ReturnValue = "\0";
			if (Borland.Delphi.Units.System.ha(ValeurListe, "") != 0)
			{
				string ValeurTest, ValeurTrouvee;
				if (ValeurListe[0] == '!')
				{
					int indexdebut, indexfin;
					int lonmaxiplus = Borland.Delphi.Units.System.Pos("+", ValeurListe);
					if (lonmaxiplus > 0)
					{
						// In the '!' form, only the part before the first '+' is used.
						ValeurListe = Borland.Delphi.Units.System.hd(ValeurListe, 1, lonmaxiplus - 1);
					}
					int lonmaxichaine = Borland.Delphi.Units.System.Pos("%", ValeurListe);
					if (lonmaxichaine > 0)
					{
						// Positions come from Pos and are 1-based. For "!A|B%X", the '%' is at 5,
						// so indexdebut is 3 and indexfin is 6 − 5 = 1, and hd is called with (2,
						// 3) for the test and (6, 1) for the result. A '!' list with no '%'
						// returns "\0".
						indexdebut = lonmaxichaine - 2;
						indexfin = (ValeurListe?.Length ?? 0) - lonmaxichaine;
						if (indexdebut <= 0)
						{
							ValeurTest = "";
						}
						else
						{
							ValeurTest = Borland.Delphi.Units.System.hd(ValeurListe, 2, indexdebut);
						}
						if (indexfin <= 0)
						{
							ValeurTrouvee = "";
						}
						else
						{
							ValeurTrouvee = Borland.Delphi.Units.System.hd(ValeurListe, lonmaxichaine + 1, indexfin);
						}
						if (!FPrin.RECHERCHEUNEVALEUR(ValeurRech, ValeurTest))
						{
							ReturnValue = ValeurTrouvee;
						}
					}
				}
				else
				{
					// j is the parser state: 1 while reading the test, 2 after its '%'; the
					// appended '\0' closes the last pair. For "A|B%1+C%2" with ValeurRech "C", the
					// first pair fails, the second matches at '\0', and "2" is returned.
					ValeurListe += "\0";
					j = 1;
					ValeurTest = "";
					ValeurTrouvee = "";
					int vRec = 1;
					TailleChaine = ValeurListe.Length;
					i = vRec;
					if (i <= TailleChaine)
					{
						for (i = i; i <= TailleChaine; i++)
						{
							c = ValeurListe[i - 1];
							switch (c)
							{
								// A pair is checked only if its '%' was seen, so a segment with no
								// '%' is ignored. The state and both buffers are then reset for
								// the next pair.
								case '\0':
								case '+':
									if (j == 2)
									{
										if (FPrin.RECHERCHEUNEVALEUR(ValeurRech, ValeurTest) == vrai)
										{
											ReturnValue = ValeurTrouvee;
										}
									}
									j = 1;
									ValeurTest = "";
									ValeurTrouvee = "";
									break;
								// Any further '%' in the same pair is dropped rather than added to
								// the result.
								case '%':
									if (j == 1)
									{
										j = 2;
									}
									break;
								default:
									if (j == 1)
									{
										ValeurTest = ValeurTest + Borland.Delphi.Units.System.hj(c);
									}
									else
									{
										ValeurTrouvee = ValeurTrouvee + Borland.Delphi.Units.System.hj(c);
									}
									break;
							}
							// The loop stops once ReturnValue no longer gives 0 against "\0" under
							// ha, so the first matching pair wins.
							if (Borland.Delphi.Units.System.ha(ReturnValue, "\0") != 0)
							{
								break;
							}
						}
					}
				}
			}
			return ReturnValue;
		}
	}
}
