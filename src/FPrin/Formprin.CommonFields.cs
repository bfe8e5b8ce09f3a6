/*
 * Runs the main form's data-entry screens. MENUSAISIES0 chooses how the session starts, either at
 * launch or on return, and then calls ENCHAINEMENTS for menu '0' again and again, turning each
 * result code into the next menu that is shown. ENCHAINEMENTS runs a step loop: it reads the next
 * step from a sequence table, shows field entries '1' to '5', checks scanned values, saves on 'E',
 * and ends on 'Q', 'P', 'M' or 'Z'. Both methods share state through FDeclar globals:
 * VG_GSpecialMenu, VG_GSpecialSignalSupp, VG_GOrdreAfficheMenu0 and the per-menu VG_GTabInfoMenu
 * table. ENCHAINEMENTS returns 0, 1, 2, 3 or -1.
 */
using System;
using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.Units;
using fgeneral.Units;

namespace FPrin
{
	public partial class Formprin : Form
	{
		/// <summary>
		/// Returns true only when CHOIXSORTIE answers 2; every other path returns false. With
		/// Lancement true, the start menu, the menu-0 sequence and the launch option come from
		/// DEFINITIONSLANCEMENT; otherwise the menu count is read from a property and no first step
		/// is forced.
		/// </summary>
		internal bool MENUSAISIES0(bool Lancement)
		{
			int codeLecture = 0, resultatChargement = 0;
			char menuDemarrage = '\0';
			bool vrai = true;
			char champForce = default(char);
			bool termine = default(bool);
			int resultat = default(int), nbMenus = default(int);
			bool retour = default(bool);
			string demarrage = default(string);
			bool quitter = false;
			string sequenceMenu0 = "";
			int optionLancement = 0;
			// The flag is cleared before VINFO is tested, so the licence notice can appear only
			// once while VG_FPremRemoAffiche stays false.
			if (VG_FPremRemoAffiche == vrai)
			{
				VG_FPremRemoAffiche = false;
				if (VINFO())
				{
					FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Version sans licence\n\nCertains caractères dans les fichiers de vidage seront remplacés", "", 0, 1);
				}
			}
			DATECOUROK(false);
			if (Lancement == vrai)
			{
				// The count returned here decides between the "no active menu" path (zero or less)
				// and the ENCHAINEMENTS loop.
				nbMenus = DEFINITIONSLANCEMENT(ref menuDemarrage, ref sequenceMenu0, ref optionLancement);
				FDeclar.Units.FDeclar.CHARGEIMPORTERFICHIERSLIBELLE(ref resultatChargement);
				FPrin.Units.FPrin.REGLECABGENERE();
				if (nbMenus > 0)
				{
					CONTROLESIGNATURELANCEMENT(sequenceMenu0);
				}
				// The forced field passed to ENCHAINEMENTS is 'L' when a launch option is present
				// and 'K' when it is not. ENCHAINEMENTS turns 'L' into 'K' plus a signature-launch
				// flag, and for menu 0 it treats 'K' as a resume. A start menu of '0' forces
				// nothing and clears the common data file.
				if (menuDemarrage != '0')
				{
					if (optionLancement > 0)
					{
						champForce = 'L';
					}
					else
					{
						champForce = 'K';
					}
				}
				else
				{
					champForce = '0';
					FDeclar.Units.FDeclar.EFFACEFICCOMMUNSDAT();
				}
			}
			else
			{
				// On a return call, a negative count shows the allocation warning. The count then
				// enters the nbMenus <= 0 branch below, where the "no active menu" box appears
				// only for exactly 0.
				nbMenus = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Menu0_NbMenus", ref codeLecture);
				if (nbMenus < 0)
				{
					FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "SEQUENCEMENT DES ECRANS COMMUNS\n\nIncohérence d'allocation", "", 0, 0);
				}
				champForce = '0';
				menuDemarrage = '0';
			}
			// When this branch is taken outside a launch, nothing else happens and false is
			// returned. At launch, TESTPASSE is called until it returns true, and then the general
			// menu is shown.
			if (nbMenus <= 0)
			{
				if (nbMenus == 0)
				{
					FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Vous n'avez aucun Menu actif", "", 0, 0);
				}
				if (Lancement == vrai)
				{
					do
					{
					}
					while (TESTPASSE() != vrai);
					MENUAFFICHEOBJET("MenuOpt_Gen", 2);
				}
			}
			else
			{
				// termine is set true at the start of each pass. Only an unrecognised exit choice
				// or a failed TESTPASSE sets it back to false, and then ENCHAINEMENTS is run again
				// for menu '0'.
				do
				{
					termine = true;
					resultat = ENCHAINEMENTS('0', champForce, sequenceMenu0);
					switch (resultat)
					{
						// Result 0 comes from a 'Q' step. CHOIXSORTIE 1 shows the general menu, 2
						// marks the exit returned by this method, and any other answer loops
						// again.
						case 0:
							switch (CHOIXSORTIE())
							{
								case 1:
									MENUAFFICHEOBJET("MenuOpt_Gen", 2);
									break;
								case 2:
									quitter = true;
									break;
								default:
									termine = false;
									break;
							}
							break;
						// Result 1 comes from a 'P' step or from an early resume. The menu shown
						// depends on the menu count, on the value ha returns for the start
						// property against "P", and on menuDemarrage. With nbMenus equal to 1, the
						// single-menu return option is always chosen.
						case 1:
							demarrage = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu0_Demarrage", ref codeLecture);
							if (nbMenus == 1)
							{
								MENUAFFICHEOBJET("MenuOpt_MenuA_seulRetour", 1);
							}
							else if (Borland.Delphi.Units.System.ha(demarrage, "P") == 0)
							{
								if (menuDemarrage != '0')
								{
									if (menuDemarrage == 'P')
									{
										MENUAFFICHEOBJET("MenuOpt_Menu0", 1);
									}
									else
									{
										MENUAFFICHEOBJET("MenuOpt_Menu" + Borland.Delphi.Units.System.hj(menuDemarrage), 1);
									}
								}
								else
								{
									MENUAFFICHEOBJET("MenuOpt_Menu0", 1);
								}
							}
							else if (menuDemarrage != '0')
							{
								if (menuDemarrage == 'P')
								{
									MENUAFFICHEOBJET("MenuOpt_Menu0_Retour", 2);
								}
								else
								{
									MENUAFFICHEOBJET("MenuOpt_Menu" + Borland.Delphi.Units.System.hj(menuDemarrage) + "_Retour", 1);
								}
							}
							else
							{
								MENUAFFICHEOBJET("MenuOpt_Menu0_Retour", 2);
							}
							break;
						// Result 2 comes from an 'M' step. It is reported as abnormal and then
						// handled like the no-menu launch path: TESTPASSE until true, then the
						// general menu.
						case 2:
							fgeneral.Units.fgeneral.MSGBOX("Anormal MenuSaisies0 :2");
							do
							{
							}
							while (TESTPASSE() != vrai);
							MENUAFFICHEOBJET("MenuOpt_Gen", 2);
							break;
						// Result 3 comes from the loop guard's 'Z' step. It shares this branch
						// with -1 and any other code. TESTPASSE is tried once; a failure repeats
						// ENCHAINEMENTS.
						case 3:
						default:
							if (TESTPASSE() == vrai)
							{
								MENUAFFICHEOBJET("MenuOpt_Gen", 2);
							}
							else
							{
								termine = false;
							}
							break;
					}
					// The forced field and the start menu apply to the first pass only. Later
					// passes run menu '0' with forced field '0', which ENCHAINEMENTS treats as no
					// forced step.
					champForce = '0';
					menuDemarrage = '0';
				}
				while (!termine);
			}
			retour = quitter;
			return retour;
		}

		/// <summary>
		/// MenuNum must give an index from 0 to 5 with a zero codeConversion; otherwise -1 is
		/// returned and VG_GSpecialMenu is set to '?'. ChampNumForce picks the first step: 'L' and
		/// 'K' are launch or resume markers; for menu 0, '1', '2' and 'T' are kept and anything
		/// else becomes 'X' (no forced step). SequenceMenu0 is used only when resuming menu 0.
		/// </summary>
		internal int ENCHAINEMENTS(char MenuNum, char ChampNumForce, string SequenceMenu0)
		{
			// VG_GSpecialSignalSupp is zeroed on entry. After an entry returns mode 1, a value of
			// 1234 is checked to jump to the new-record field.
			int codeConversion = 0; string libelleSel = default(string); int dernPosEnreg = 0; string valeur1 = default(string), texte1A = default(string), texte1B = default(string), sel1 = default(string); int num1 = 0; string valeur2 = default(string), texte2A = default(string), texte2B = default(string), sel2 = default(string); int num2 = 0; bool regleAttribuee = default(bool), afficherErreurRegle = default(bool); bool vrai = true; FDeclar.Units.FDeclar.VG_GSpecialSignalSupp = 0; char etape = default(char); int resultat = default(int); int indexMenu = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hj(MenuNum), ref codeConversion); bool reprise = default(bool); int retour = default(int);
			if (codeConversion != 0 || indexMenu < 0 || indexMenu > 5)
			{
				retour = -1;
				FDeclar.Units.FDeclar.VG_GSpecialMenu = '?';
			}
			else
			{
				char etapePrecedente = default(char), champRetour = default(char), champCourant = default(char), champDemande = default(char); int reponseSignature = default(int), modeSaisie = default(int); string champsSaisis = default(string), champsModifies = default(string); int position = 0, boutonsCaches = 0, positionRetour = default(int); string valeurSaisie = default(string), valeurTransmise = default(string), valeurControlee = default(string); byte indicateurScan = 0; int compteurBoucle = default(int), numChamp = default(int); string erreurEnreg = default(string); bool doublon = default(bool), doublonInterdit = default(bool), rappelChampsCommuns = default(bool); char champNouvelEnreg = default(char), champRappel = default(char); bool reprendreMenu0 = default(bool);
				char etatReprise = default(char); string sequenceDouble = default(string), valeurSuivante = default(string), valeurOrigine = default(string); char champSuivant = default(char), champTroisieme = default(char); int controle = default(int); string ordreDemarrage = default(string); bool lancementSignature = default(bool);
				// 'L' is reduced to 'K' but remembered in lancementSignature. On menu 0, 'K' then
				// sets reprendreMenu0 and is changed to '0', which the menu-0 block below turns
				// into 'X'.
				if (ChampNumForce == 'L')
				{
					lancementSignature = true;
					ChampNumForce = 'K';
				}
				else
				{
					lancementSignature = false;
				}
				if (indexMenu == 0 && ChampNumForce == 'K')
				{
					reprendreMenu0 = true;
					ChampNumForce = '0';
				}
				else
				{
					reprendreMenu0 = false;
				}
				// VG_GSpecialMenu keeps MenuNum for the whole step loop and is set back to '?'
				// after it.
				doublonInterdit = FDeclar.Units.FDeclar.VG_GTabInfoMenu[indexMenu].DoublonInterdit;
				rappelChampsCommuns = FDeclar.Units.FDeclar.VG_GTabInfoMenu[indexMenu].RappelChampsCommuns;
				FDeclar.Units.FDeclar.VG_GSpecialMenu = MenuNum;
				champDemande = '?';
				champCourant = 'D';
				modeSaisie = 0;
				resultat = 100;
				champsSaisis = "";
				valeurSaisie = "";
				valeurTransmise = "";
				indicateurScan = 0;
				champRappel = '\0';
				boutonsCaches = 0;
				// For other menus, the value from BOUTONSMENUCACHE is kept in boutonsCaches and
				// handed back to BOUTONSMENUVISIBLE after the loop.
				if (MenuNum == '0')
				{
					FboitesDiverses.Units.FboitesDiverses.BOUTONSTITREMENUSUPPRIME(Panneaumenu);
				}
				else
				{
					boutonsCaches = FboitesDiverses.Units.FboitesDiverses.BOUTONSMENUCACHE();
				}
				AFFICHENBENREG(indexMenu);
				AFFICHEDOSSIER(MenuNum);
				if (MenuNum == '0')
				{
					champNouvelEnreg = '\0';
					if (ChampNumForce != '1' && ChampNumForce != '2' && ChampNumForce != 'T')
					{
						ChampNumForce = 'X';
					}
					if (ChampNumForce == 'X')
					{
						// Resume path: fields 1 and 2 are restored from the common data file. A
						// failed LITFICCOMMMUNDAT read sets the value to "\0", and later tests
						// compare against that marker. When etatReprise ends as 'P', the method
						// returns 1 at once without running the loop.
						if (reprendreMenu0 == vrai)
						{
							if (Borland.Delphi.Units.System.ha(SequenceMenu0, "") != 0)
							{
								etatReprise = 'X';
								ordreDemarrage = FPrin.Units.FPrin.RENVORDREDEM0(SequenceMenu0);
								FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0 = "";
								// Here the sequence is checked for 'T' and ordreDemarrage is
								// tested with ha. When this test fails, both fields are reset and
								// 'P' is set directly. When only 'T' is present, the fields are
								// reset and 'P' is set only for a signature launch.
								if (Borland.Delphi.Units.System.Pos("T", SequenceMenu0) > 0 || Borland.Delphi.Units.System.ha(ordreDemarrage, "") != 0)
								{
									if (Borland.Delphi.Units.System.ha(ordreDemarrage, "") != 0)
									{
										if (!FDeclar.Units.FDeclar.LITFICCOMMMUNDAT('1', ref valeur1, ref num1, ref texte1A, ref texte1B, ref sel1))
										{
											valeur1 = "\0";
										}
										if (!FDeclar.Units.FDeclar.LITFICCOMMMUNDAT('2', ref valeur2, ref num2, ref texte2A, ref texte2B, ref sel2))
										{
											valeur2 = "\0";
										}
										if (Borland.Delphi.Units.System.ha(valeur1, "\0") != 0 || Borland.Delphi.Units.System.ha(valeur2, "\0") != 0)
										{
											// If ordreDemarrage holds both '1' and '2', both
											// values must have been read. If it holds only '1',
											// field 2 is reset; if it holds only '2', field 1 is
											// reset. VG_GOrdreAfficheMenu0 records the order that
											// was restored.
											if (Borland.Delphi.Units.System.Pos("1", ordreDemarrage) > 0)
											{
												if (Borland.Delphi.Units.System.Pos("2", ordreDemarrage) > 0)
												{
													if (Borland.Delphi.Units.System.ha(valeur1, "\0") != 0 && Borland.Delphi.Units.System.ha(valeur2, "\0") != 0)
													{
														FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0 = ordreDemarrage;
														FPrin.Units.FPrin.XE_TOUT('0', '1', valeur1, num1, texte1A, texte1B, sel1);
														FPrin.Units.FPrin.XE_TOUT('0', '2', valeur2, num2, texte2A, texte2B, sel2);
														etatReprise = 'P';
													}
												}
												else if (Borland.Delphi.Units.System.ha(valeur1, "\0") != 0)
												{
													FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0 = "1";
													FPrin.Units.FPrin.XE_TOUT('0', '1', valeur1, num1, texte1A, texte1B, sel1);
													FPrin.Units.FPrin.XI_RAZ('0', '2');
													etatReprise = 'P';
												}
											}
											else if (Borland.Delphi.Units.System.Pos("2", ordreDemarrage) > 0 && Borland.Delphi.Units.System.ha(valeur2, "\0") != 0)
											{
												FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0 = "2";
												FPrin.Units.FPrin.XI_RAZ('0', '1');
												FPrin.Units.FPrin.XE_TOUT('0', '2', valeur2, num2, texte2A, texte2B, sel2);
												etatReprise = 'P';
											}
										}
										// When nothing was restored, both fields are reset and
										// etatReprise is not 'P', so the normal step loop runs.
										if (etatReprise != 'P')
										{
											FPrin.Units.FPrin.XI_RAZ(MenuNum, '1');
											FPrin.Units.FPrin.XI_RAZ(MenuNum, '2');
										}
									}
									else
									{
										FPrin.Units.FPrin.XI_RAZ(MenuNum, '1');
										FPrin.Units.FPrin.XI_RAZ(MenuNum, '2');
										if (lancementSignature)
										{
											etatReprise = 'P';
										}
									}
								}
								else
								{
									etatReprise = 'P';
									FPrin.Units.FPrin.XI_RAZ(MenuNum, '1');
									FPrin.Units.FPrin.XI_RAZ(MenuNum, '2');
								}
								if (etatReprise == 'P')
								{
									// Returning here skips the cleanup after the loop, so
									// VG_GSpecialMenu still holds MenuNum when the caller reads
									// the result.
									retour = 1;
									return retour;
								}
							}
							else
							{
								fgeneral.Units.fgeneral.MSGBOX("Err Appli SequenceMenu0 vide");
								FPrin.Units.FPrin.XI_RAZ(MenuNum, '1');
								FPrin.Units.FPrin.XI_RAZ(MenuNum, '2');
							}
						}
						else
						{
							FPrin.Units.FPrin.XI_RAZ(MenuNum, '1');
							FPrin.Units.FPrin.XI_RAZ(MenuNum, '2');
						}
					}
					else
					{
						// For a forced '1', '2' or 'T', champsSaisis starts with the other field
						// when XL_DEFINI reports it as defined. It can then be found by Pos when
						// the user goes back to it.
						FPrin.Units.FPrin.COMPTEURAFFECTERAZTOUS();
						if (ChampNumForce == 'T')
						{
							champsSaisis = FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0;
						}
						else if (ChampNumForce == '1')
						{
							if (FPrin.Units.FPrin.XL_DEFINI(MenuNum, '2'))
							{
								champsSaisis = "2";
							}
						}
						else if (ChampNumForce == '2' && FPrin.Units.FPrin.XL_DEFINI(MenuNum, '1'))
						{
							champsSaisis = "1";
						}
					}
				}
				else
				{
					// Other menus always start with no forced step and with fields 1 to 5 reset.
					// RECHCHAMPNOUVELENREG gives the field that each save returns to.
					ChampNumForce = 'X';
					FPrin.Units.FPrin.XI_RAZ(MenuNum, '1');
					FPrin.Units.FPrin.XI_RAZ(MenuNum, '2');
					FPrin.Units.FPrin.XI_RAZ(MenuNum, '3');
					FPrin.Units.FPrin.XI_RAZ(MenuNum, '4');
					FPrin.Units.FPrin.XI_RAZ(MenuNum, '5');
					champNouvelEnreg = FPrin.Units.FPrin.RECHCHAMPNOUVELENREG(MenuNum);
				}
				// champsSaisis holds fields in the order they were entered, and is cut back when
				// the user returns to an earlier field. champsModifies collects each changed field
				// once and is passed to the save step.
				champsModifies = "";
				compteurBoucle = 0;
				doublon = false;
				etape = 'E';
				etapePrecedente = 'E';
				reprise = false;
				sequenceDouble = "";
				do
				{
					// When reprise is set (a duplicate was refused on save), this pass reruns the
					// step already in etape without reading the sequence.
					if (!reprise)
					{
						etapePrecedente = etape;
						if (ChampNumForce != 'X')
						{
							etape = ChampNumForce;
							ChampNumForce = 'X';
						}
						else if (champDemande == '?')
						{
							champSuivant = '\0';
							if ((sequenceDouble?.Length ?? 0) == 4)
							{
								if (modeSaisie == 2)
								{
									if (sequenceDouble[1] != 0)
									{
										champSuivant = sequenceDouble[2];
										if (sequenceDouble[3] == 0)
										{
											sequenceDouble = "";
										}
										else
										{
											Borland.Delphi.Units.System.hg(ref sequenceDouble, 1, '\0');
										}
									}
								}
								else if (modeSaisie == 1 && champCourant == sequenceDouble[2])
								{
									if (sequenceDouble[3] != 0)
									{
										champSuivant = sequenceDouble[3];
									}
									sequenceDouble = "";
								}
							}
							if (champSuivant != 0)
							{
								etape = champSuivant;
							}
							else
							{
								// LITSEQUENCE gives the next step from the current field and the
								// last entry mode. An 'M' step first tries ACTIVATIONSIGNATURE,
								// and a reply of 1 goes back to the previous step.
								etape = FPrin.Units.FPrin.LITSEQUENCE(MenuNum, champCourant, modeSaisie);
								if (etape == 'M')
								{
									reponseSignature = ACTIVATIONSIGNATURE(false, indexMenu, rappelChampsCommuns, "");
									if (reponseSignature == 1)
									{
										etape = etapePrecedente;
									}
								}
							}
							// compteurBoucle is reset only when an entry is displayed. So the 11th
							// sequence lookup in a row without a display forces step 'Z', which
							// gives result 3.
							compteurBoucle++;
							if (compteurBoucle > 10)
							{
								FboitesDiverses.Units.FboitesDiverses.BOITESIMPLE(this, 0, "Information", "Le programme a détecté une boucle trop rapide", "", 0, 0);
								etape = 'Z';
							}
						}
						else
						{
							// champDemande names a field to go back to. If Pos finds it at
							// position p in champsSaisis, that field is reset and champsSaisis
							// becomes hd(champsSaisis, 1, p - 1); at p = 1 it is emptied. A
							// pending sequenceDouble is dropped when its first field is no longer
							// in the list.
							champRetour = champDemande;
							champDemande = '?';
							positionRetour = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champRetour), champsSaisis);
							if (positionRetour > 0)
							{
								FPrin.Units.FPrin.XI_RAZ(MenuNum, champRetour);
								if (positionRetour == 1)
								{
									champsSaisis = "";
								}
								else
								{
									champsSaisis = Borland.Delphi.Units.System.hd(champsSaisis, 1, positionRetour - 1);
								}
								etape = champRetour;
								if ((sequenceDouble?.Length ?? 0) == 4 && Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(sequenceDouble[0]), champsSaisis) == 0)
								{
									sequenceDouble = "";
								}
							}
							else
							{
								FPrin.Units.FPrin.XI_RAZ(MenuNum, etape);
							}
						}
						if (etape != 'E')
						{
							etapePrecedente = 'E';
						}
					}
					else
					{
						reprise = false;
					}
					if (etape != 'X')
					{
						switch (etape)
						{
							case '1':
							case '2':
							case '3':
							case '4':
							case '5':
								champCourant = etape;
								// A pending scanned value first goes through the barcode rule for
								// this menu and field, and then through CONTROLECHAMPLIBELLE. An
								// accepted value is stored, and for menu 0 fields 1 and 2 it is
								// also written to the common data file so a later resume can
								// restore it.
								if (indicateurScan == 1 && Borland.Delphi.Units.System.ha(valeurTransmise, "") != 0)
								{
									numChamp = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hj(champCourant), ref codeConversion);
									valeurControlee = valeurTransmise;
									valeurTransmise = FPrin.Units.FPrin.REGLECABLANCETRAITE(indexMenu, numChamp, valeurTransmise, ref regleAttribuee, ref afficherErreurRegle);
									if (Borland.Delphi.Units.System.ha(valeurTransmise, "") == 0)
									{
										controle = 1;
									}
									else
									{
										valeurControlee = valeurTransmise;
										controle = CONTROLECHAMPLIBELLE(true, indexMenu, MenuNum, champCourant, ref valeurTransmise, true, ref libelleSel);
										if (Borland.Delphi.Units.System.ha(valeurTransmise, "") != 0)
										{
											FPrin.Units.FPrin.XE_VALEUR_ET_SEL(MenuNum, champCourant, valeurTransmise, 0, libelleSel);
											if (MenuNum == '0')
											{
												if (champCourant == '1' || champCourant == '2')
												{
													FDeclar.Units.FDeclar.ECRITFICCOMMUNDAT(champCourant, valeurTransmise, 0, "", "", libelleSel);
												}
											}
											if (regleAttribuee)
											{
												FPrin.Units.FPrin.REGLECABATTRIBUER(indexMenu, numChamp);
											}
										}
									}
									// A control result of 1 or 2 clears the scan flag, so the
									// field is displayed for manual entry. Without an assigned
									// rule it also beeps, and it shows the rule error when
									// afficherErreurRegle is set.
									if (controle == 1 || controle == 2)
									{
										if (!regleAttribuee)
										{
											fgeneral.Units.fgeneral.BEEPERR3();
											if (afficherErreurRegle == vrai)
											{
												MessageBox.Show("Traitement sur Règle\nDéfaut de contenu\n\nDéfaut de contenu\n\nValeur=" + valeurControlee);
											}
										}
										indicateurScan = 0;
									}
									if (Borland.Delphi.Units.System.ha(valeurTransmise, "") == 0)
									{
										indicateurScan = 0;
									}
									valeurTransmise = "";
								}
								else
								{
									indicateurScan = 0;
								}
								// If the field is already in champsSaisis, he is applied to the
								// list from the field's position through its end before the field
								// is entered again.
								position = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champCourant), champsSaisis);
								if (position > 0)
								{
									Borland.Delphi.Units.System.he(ref champsSaisis, position, (champsSaisis?.Length ?? 0) - position + 1);
								}
								// A scan that is still valid skips the display and counts as a
								// mode-2 entry.
								if (indicateurScan == 1)
								{
									modeSaisie = 2;
									indicateurScan = 0;
									champRappel = '\0';
								}
								else
								{
									if (indexMenu == 0)
									{
										// On menu 0, each field is added to VG_GOrdreAfficheMenu0
										// once, in display order. The resume path reads this order
										// back.
										if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champCourant), FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0) == 0)
										{
											FDeclar.Units.FDeclar.VG_GOrdreAfficheMenu0 += Borland.Delphi.Units.System.hj(champCourant);
										}
										champRappel = '\0';
									}
									compteurBoucle = 0;
									// AFFICHERSAISIE returns mode 1, 2 or 3; any other value sets
									// resultat to -1 and ends the loop. A mode-3 entry while a
									// different field's sequenceDouble is pending is reduced to
									// mode 2 with an empty value.
									modeSaisie = AFFICHERSAISIE(indexMenu, MenuNum, champCourant, champsSaisis, valeurTransmise, ref valeurSaisie, ref indicateurScan, doublonInterdit, doublon, rappelChampsCommuns, champRappel);
									if (modeSaisie == 3)
									{
										if (Borland.Delphi.Units.System.ha(sequenceDouble, "") != 0 && sequenceDouble[0] != champCourant)
										{
											valeurSaisie = "";
											modeSaisie = 2;
										}
									}
									else if (modeSaisie == 2 && Borland.Delphi.Units.System.ha(sequenceDouble, "") != 0 && sequenceDouble[0] == champCourant)
									{
										sequenceDouble = "";
									}
									champRappel = '\0';
								}
								if (modeSaisie != 1 && modeSaisie != 2 && modeSaisie != 3)
								{
									resultat = -1;
								}
								// In mode 3 the entered value is meant for the next field.
								// sequenceDouble is built from LITSEQUENCE reads in modes 2 and 1,
								// and then only index 1 is taken from it. Any result that is not
								// exactly four characters long is reduced to a plain mode-2 entry.
								if (modeSaisie == 2 || modeSaisie == 3)
								{
									if (modeSaisie == 3)
									{
										valeurSuivante = valeurSaisie;
										valeurSaisie = "";
										valeurTransmise = valeurSaisie;
										sequenceDouble = "";
										champSuivant = FPrin.Units.FPrin.LITSEQUENCE(MenuNum, champCourant, 2);
										if (champSuivant != champCourant && Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champSuivant), "12345") > 0)
										{
											sequenceDouble = Borland.Delphi.Units.System.hj(champCourant) + Borland.Delphi.Units.System.hj(champSuivant);
											champSuivant = FPrin.Units.FPrin.LITSEQUENCE(MenuNum, sequenceDouble[1], 2);
											if (champSuivant != champCourant && champSuivant != sequenceDouble[1])
											{
												if (champSuivant == 'P' && MenuNum == '0')
												{
													sequenceDouble += Borland.Delphi.Units.System.hj(champSuivant);
												}
												else if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champSuivant), "12345E") > 0)
												{
													sequenceDouble += Borland.Delphi.Units.System.hj(champSuivant);
												}
												else
												{
													sequenceDouble = "";
												}
												if (Borland.Delphi.Units.System.ha(sequenceDouble, "") != 0)
												{
													if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champSuivant), "12345") > 0)
													{
														champTroisieme = FPrin.Units.FPrin.LITSEQUENCE(MenuNum, champSuivant, 1);
														if (champTroisieme != sequenceDouble[1])
														{
															sequenceDouble += "\0";
														}
														else
														{
															champTroisieme = FPrin.Units.FPrin.LITSEQUENCE(MenuNum, sequenceDouble[1], 1);
															if (champTroisieme == '?')
															{
																champTroisieme = '\0';
															}
															sequenceDouble += Borland.Delphi.Units.System.hj(champTroisieme);
														}
													}
													else
													{
														sequenceDouble += "\0";
													}
												}
											}
										}
										if ((sequenceDouble?.Length ?? 0) != 4)
										{
											sequenceDouble = "";
											modeSaisie = 2;
										}
										else
										{
											// The carried value is checked against the second
											// field. A control result of 2 restores the original
											// value and counts as accepted; any other nonzero
											// result cancels the double entry. On success, both
											// fields are stored and added to champsSaisis and
											// champsModifies.
											valeurOrigine = valeurSuivante;
											champSuivant = sequenceDouble[1];
											controle = CONTROLECHAMPLIBELLE(false, indexMenu, MenuNum, champSuivant, ref valeurSuivante, true, ref libelleSel);
											if (controle == 2)
											{
												valeurSuivante = valeurOrigine;
												controle = 0;
											}
											if (controle != 0)
											{
												sequenceDouble = "";
												modeSaisie = 2;
											}
											else
											{
												FPrin.Units.FPrin.XE_VALEUR_ET_SEL(MenuNum, champSuivant, valeurSuivante, 0, libelleSel);
												if (MenuNum == '0')
												{
													if (champSuivant == '1' || champSuivant == '2')
													{
														FDeclar.Units.FDeclar.ECRITFICCOMMUNDAT(champSuivant, valeurSuivante, 0, "", "", libelleSel);
													}
												}
												champsSaisis = champsSaisis + Borland.Delphi.Units.System.hj(champCourant) + Borland.Delphi.Units.System.hj(champSuivant);
												if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champCourant), champsModifies) == 0)
												{
													champsModifies += Borland.Delphi.Units.System.hj(champCourant);
												}
												if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champSuivant), champsModifies) == 0)
												{
													champsModifies += Borland.Delphi.Units.System.hj(champSuivant);
												}
											}
										}
									}
									// Mode 2 keeps the value in valeurTransmise and records the
									// field. modeSaisie is then forced to 2, so the next
									// LITSEQUENCE call follows the "entered" path even after a
									// mode-3 entry.
									if (modeSaisie == 2)
									{
										valeurTransmise = valeurSaisie;
										champsSaisis += Borland.Delphi.Units.System.hj(champCourant);
										if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champCourant), champsModifies) == 0)
										{
											champsModifies += Borland.Delphi.Units.System.hj(champCourant);
										}
									}
									modeSaisie = 2;
								}
								else
								{
									// Mode 1 with signal 1234 sends any menu other than '0' back
									// to its new-record field through champDemande. The signal is
									// cleared so that this jump happens once.
									if (modeSaisie == 1 && FDeclar.Units.FDeclar.VG_GSpecialSignalSupp == 1234)
									{
										if (MenuNum != '0')
										{
											champDemande = champNouvelEnreg;
										}
										FDeclar.Units.FDeclar.VG_GSpecialSignalSupp = 0;
									}
									valeurTransmise = "";
								}
								doublon = false;
								break;
							// doublon is preset to doublonInterdit and updated by the save. An
							// error string is shown when ha reports it differs from ""; otherwise
							// the menu's DernPosEnreg is updated. A refused duplicate that came
							// after a field step replays that step through reprise.
							case 'E':
								sequenceDouble = "";
								doublon = doublonInterdit;
								erreurEnreg = FICINTERNE_ENREGISTRERSAISIES(indexMenu, MenuNum, champsModifies, ref doublon, ref dernPosEnreg);
								if (Borland.Delphi.Units.System.ha(erreurEnreg, "") != 0)
								{
									fgeneral.Units.fgeneral.MSGBOX(erreurEnreg);
								}
								else
								{
									FDeclar.Units.FDeclar.VG_GTabInfoMenu[indexMenu].DernPosEnreg = dernPosEnreg;
								}
								if (doublon == vrai && doublonInterdit == vrai && etapePrecedente != 'E')
								{
									reprise = true;
									etape = etapePrecedente;
								}
								else
								{
									// Fields entered after the new-record field are reset with
									// CHAMPSRAZ; the position < Length test makes sure some exist.
									// champRappel marks the field for recall on its next display.
									// champCourant 'E' with mode 0 makes the next lookup start
									// from the save state.
									position = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(champNouvelEnreg), champsSaisis);
									if (position > 0)
									{
										if (position < (champsSaisis?.Length ?? 0))
										{
											FPrin.Units.FPrin.CHAMPSRAZ(MenuNum, Borland.Delphi.Units.System.hd(champsSaisis, position + 1, (champsSaisis?.Length ?? 0) - position));
										}
									}
									champRappel = champNouvelEnreg;
									doublon = false;
									if (indicateurScan == 0)
									{
										valeurTransmise = "";
									}
									champCourant = 'E';
									modeSaisie = 0;
								}
								break;
							// The intermediate menu gets an order built from champsSaisis and
							// VG_FSequenceMenu0. A true reply continues as mode 2, and false as
							// mode 1.
							case 'T':
								champCourant = etape;
								if (APPELMENUINTER(FPrin.Units.FPrin.MENUINTERORDREAFFICHE(champsSaisis, FPrin.Units.FPrin.VG_FSequenceMenu0)) == vrai)
								{
									modeSaisie = 2;
								}
								else
								{
									modeSaisie = 1;
								}
								break;
							// Terminal steps give the method's result: 'Q' gives 0, 'P' gives 1,
							// 'M' gives 2, 'Z' gives 3, and any unknown step gives -1.
							case 'Q':
								resultat = 0;
								break;
							case 'P':
								resultat = 1;
								break;
							case 'M':
								resultat = 2;
								break;
							case 'Z':
								resultat = 3;
								break;
							default:
								resultat = -1;
								break;
						}
					}
					else
					{
						resultat = -1;
					}
				}
				while (resultat == 100);
				// After the loop, the shared menu and signal globals are reset and the bottom info
				// label is cleared. For other menus, the file flags and labels are refreshed and
				// the buttons hidden at entry are shown again.
				FDeclar.Units.FDeclar.VG_GSpecialMenu = '?';
				FDeclar.Units.FDeclar.VG_GSpecialSignalSupp = 0;
				LabelInfoBas.Text = "";
				LabelInfoBas.Update();
				FPrin.Units.FPrin.XACTIVELASER(false);
				if (MenuNum != '0')
				{
					FPrin.Units.FPrin.POSITIONNERFLAGFICHIERINTERNE(MenuNum);
					FPrin.Units.FPrin.RAFRAICHIRLIBELLESFICHIER(MenuNum, FDeclar.Units.FDeclar.VG_GTabInfoMenu[indexMenu].MenuLettre);
					FboitesDiverses.Units.FboitesDiverses.BOUTONSMENUVISIBLE(boutonsCaches);
				}
				retour = resultat;
			}
			return retour;
		}
	}
}
