/*
 * Builds and queries the menu tree, expands PROP_ references in menu and option labels, and
 * applies stored settings for keys, the laser, signature defaults and data-file flags. The static
 * constructor runs jk, which packs the tree into the string VG_FMenuListe; MENUOUOPTION then finds
 * an entry by its dotted code and tells a menu from an option. Option lists are '|'-separated
 * strings, some with '%'-separated sub-fields. The LISTE and LIRE helpers split these lists and
 * pass each label through TRANSCODEOPTION, which swaps each PROP_ name for its property value. The
 * setting methods read and write properties through Fproprietes, use fixed fallbacks where a read
 * fails, and pass results to the keyboard, decoder or property store.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using FBase.Units;
using FboitesAutres.Units;
using FboitesDiverses.Units;
using FBoitesListeCab.Units;
using FboitesSaisiesCabQte.Units;
using FboitesSaisiesCabSig.Units;
using FClavierAsync.Units;
using FCouleurs.Units;
using FDeclar.Units;
using FDecodeurGen.Units;
using fdateheure.Units;
using FExcel.Units;
using FfichierAffiche.Units;
using Flicence.Units;
using FListeChoix.Units;
using FMateriel.Units;
using fgeneral.Units;
using FHotKey.Units;
using FpollPrincipal.Units;
using FRegles.Units;
using Fproprietes.Units;
using FTouches.Units;
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FPrin.Units
{
	public sealed partial class FPrin
	{
		
		/// <summary>
		/// Emptied by jk each time the menu tree is built.
		/// </summary>
		internal static string VG_FMenuCour;
		
		/// <summary>
		/// Packed menu tree scanned by MENUOUOPTION: each entry starts with 'M', its dotted code
		/// and '=', and ends with ';', so a search for "M&lt;code&gt;=" lands on the start of that
		/// entry.
		/// </summary>
		internal static string VG_FMenuListe;
		
		/// <summary>
		/// Upper-case copy made with MAJUS at the end of jk. The two strings are refreshed
		/// together, so other code that changes VG_FMenuListe has to refresh this copy too to keep
		/// them matching.
		/// </summary>
		internal static string VG_FMenuListeMajus;
		
		internal static byte VG_FMenuEntree;
		
		internal static string VG_FSequenceMenu0;
		
		static FPrin()
		{
			// Running jk here ensures the menu strings exist before any static member of the class
			// is used.
			jk();
		}

		/// <summary>
		/// Initialisation de l'unité : l'arbre des menus, une entrée "M&lt;code&gt;=Nom=Titre,opt1,...,opt9;"
		/// par menu ou option (lue par MENUOUOPTION, MENURECHERCHE et MENUAFFICHEOBJET). Le code d'un
		/// choix est celui de son menu suivi de "." et du numéro du bouton. Les menus de saisie
		/// (MenuOpt_Menu0, lettres A à G et leurs variantes) ont des codes en 0 qu'aucun bouton
		/// n'atteint : ils ne s'ouvrent que par leur nom, et le retour ramène au menu général. Leurs
		/// libellés PROP_ sont posés au lancement (DEFINITIONSLANCEMENT).
		/// </summary>
		internal static void jk()
		{
			// Letters of the seven entry menus: Lettres[L] gives A for L = 0 through G for L = 6.
			string Lettres = "ABCDEFG";
			string Liste = "M0=MenuOpt_Gen=STOCK-in PDA,Lancement,Configuration,Fichiers,Outils,A propos,Quitter;"
				+ "M0.1=MenuOpt_Lancement=Lancement;"
				+ "M0.2=MenuOpt_Config=Configuration,PROP_Menu1_Libelle,PROP_Menu2_Libelle,PROP_Menu3_Libelle,PROP_Menu4_Libelle,PROP_Menu5_Libelle,Menu Principal,Paramètres,Gestion;";
			for (int N = 1; N <= 5; N++)
			{
				string C = "M0.2." + N.ToString();
				string M = "MenuOpt_ConfigMenu" + N.ToString();
				Liste += C + "=" + M + "=PROP_Menu" + N.ToString() + "_Libelle,Définitions,Liste des champs,Séquences,Fichiers,Effacer le fichier;"
					+ C + ".1=" + M + "_Defs=Définitions;" + C + ".2=" + M + "_Champs=Liste des champs;" + C + ".3=" + M + "_Sequences=Séquences;"
					+ C + ".4=" + M + "_Fichiers=Fichiers;" + C + ".5=" + M + "_SuppFichier=Effacer le fichier;";
			}
			// Numbering continues after the five generated menus. Button 6 of M0.2 ("Menu
			// Principal") is M0.2.6, 7 is Paramètres and 8 is Gestion, so the order of titles in
			// the M0.2 entry must match these codes.
			Liste += "M0.2.6=MenuOpt_ConfigMenu0=Menu Principal,Séquences Avant les Menus,Liste des champs,Menu Intermédiaire,Menu Principal;"
				+ "M0.2.6.1=MenuOpt_ConfigMenu0_Sequences=Séquences Avant les Menus;M0.2.6.2=MenuOpt_ConfigMenu0_Champs=Liste des champs;"
				+ "M0.2.6.3=MenuOpt_ConfigMenu0_MenuInter=Menu Intermédiaire;M0.2.6.4=MenuOpt_ConfigMenu0_MenuPrin=Menu Principal;"
				+ "M0.2.7=MenuOpt_ConfigParametres=Paramètres,Définitions de Gestion,Affectation de Touches,Paramètres Signature,Paramétrage Fichiers Libellés,Attributs des Règles,Zones des Règles,Thème;"
				+ "M0.2.7.1=MenuOpt_Divers=Définitions de Gestion;M0.2.7.2=MenuOpt_AttTouches=Affectation de Touches;M0.2.7.3=MenuOpt_ParamSig=Paramètres Signature;"
				+ "M0.2.7.4=MenuOpt_FichierImportLib=Paramétrage Fichiers Libellés;M0.2.7.5=MenuOpt_ReglesAttributs=Attributs des Règles;M0.2.7.6=MenuOpt_ReglesZones=Zones des Règles;M0.2.7.7=MenuOpt_Themes=Thème;"
				+ "M0.2.8=MenuOpt_ConfigGestion=Gestion,Exportation,Importation,Configuration par défaut;"
				+ "M0.2.8.1=MenuOpt_ExporterConfig=Exportation;M0.2.8.2=MenuOpt_ImporterConfig=Importation;M0.2.8.3=MenuOpt_ZeroConfig=Configuration par défaut;"
				+ "M0.3=MenuOpt_Fichiers=Fichiers,TRANSMETTRE,IMPORTER,Importer Fichiers Libellés,Liste Fichiers Libellés,Supprimer Fichiers Libellés;"
				+ "M0.3.1=MenuOpt_TransmettreTous=TRANSMETTRE;M0.3.2=MenuOpt_ImporterTous=IMPORTER;M0.3.3=MenuOpt_FichierImporterLib=Importer Fichiers Libellés;"
				+ "M0.3.4=MenuOpt_FichierImportLibListe=Liste Fichiers Libellés;M0.3.5=MenuOpt_FichierImportLibSupprimer=Supprimer Fichiers Libellés;"
				+ "M0.4=MenuOpt_Outils=Outils,Communication,Date et heure,Clavier,Matériel,Test Code à Barres,Test Signature,Licence;"
				+ "M0.4.1=MenuOpt_Communication=Communication;M0.4.2=MenuOpt_Date=Date et heure;M0.4.3=MenuOpt_Clavier=Clavier;"
				+ "M0.4.4=MenuOpt_InfoTerminal=Matériel;M0.4.5=MenuOpt_TestCodeABarres=Test Code à Barres;M0.4.6=MenuOpt_TestSig=Test Signature;M0.4.7=MenuOpt_Licence=Licence;"
				+ "M0.5=MenuOpt_Apropos=A propos;M0.6=MenuOpt_Sortie=Quitter;";
			// Menus de saisie : menu 0 et menu 0 avec retour, chacun vers les lettres A à G (F et G :
			// transmettre ou importer tous, selon Prop_Menu?_Num), puis le menu A seul.
			string[] Variante = new string[] { "", "_Retour" };
			for (int V = 0; V <= 1; V++)
			{
				// Variant 0 uses code 0.0 and variant 1 uses code 0.00. Their letter menus get
				// 0.0.1 to 0.0.7 and 0.00.1 to 0.00.7.
				string C0 = "0.0" + (V == 0 ? "" : "0");
				// The title is PROP_Menu0_Libelle, followed by one button per letter from
				// PROP_MenuA_Libelle to PROP_MenuG_Libelle. Button L+1 therefore opens the letter
				// Lettres[L].
				Liste += "M" + C0 + "=MenuOpt_Menu0" + Variante[V] + "=PROP_Menu0_Libelle";
				for (int L = 0; L < 7; L++)
				{
					Liste += ",PROP_Menu" + Lettres[L] + "_Libelle";
				}
				Liste += ";";
				for (int L = 0; L < 7; L++)
				{
					// The variant suffix goes onto the letter menu's name. For example, V = 1 and
					// L = 2 give M0.00.3=MenuOpt_MenuC_Retour.
					Liste += MENULETTREDEF(C0 + "." + (L + 1).ToString(), Lettres[L], Variante[V]);
				}
			}
			// Two standalone A menus. Their options become 0.000.1 to 0.000.9 and 0.0000.1 to
			// 0.0000.9.
			Liste += MENULETTREDEF("0.000", 'A', "_Seul") + MENULETTREDEF("0.0000", 'A', "_SeulRetour");
			VG_FMenuCour = "";
			VG_FMenuListe = Liste;
			VG_FMenuListeMajus = fgeneral.Units.fgeneral.MAJUS(Liste);
		}

		/// <summary>
		/// Entrée d'un menu lettre et de ses neuf options MenuOpt_Menu&lt;L&gt;_Opt1..9, titres
		/// PROP_Menu&lt;L&gt;_Libelle et PROP_Menu&lt;L&gt;_Opt1..9.
		/// </summary>
		private static string MENULETTREDEF(string Code, char Lettre, string Variante)
		{
			string Menu = "MenuOpt_Menu" + Lettre.ToString();
			string Entree = "M" + Code + "=" + Menu + Variante + "=PROP_Menu" + Lettre.ToString() + "_Libelle";
			string Options = "";
			for (int K = 1; K <= 9; K++)
			{
				Entree += ",PROP_Menu" + Lettre.ToString() + "_Opt" + K.ToString();
				Options += "M" + Code + "." + K.ToString() + "=" + Menu + "_Opt" + K.ToString() + "=PROP_Menu" + Lettre.ToString() + "_Opt" + K.ToString() + ";";
			}
			return Entree + ";" + Options;
		}

		/// <summary>
		/// Replaces one character at a 0-based Index by rebuilding the string. An Index outside the
		/// string throws IndexOutOfRangeException, and each call inside a loop costs one full
		/// string copy.
		/// </summary>
		private static void REMPLACECARACTERE(ref string Chaine, int Index, char Car)
		{
			char[] tab = Chaine.ToCharArray();
			tab[Index] = Car;
			Chaine = new string(tab);
		}

		/// <summary>
		/// Parses a whole decimal number in the invariant culture, allowing leading spaces and a
		/// sign but nothing after the digits. "  -12" gives -12 with Code 0, while "12 ", "" or a
		/// value outside the int range give 0 with Code 1.
		/// </summary>
		private static int VALENTIER(string Chaine, ref int Code)
		{
			int valeur;
			if (int.TryParse(Chaine, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out valeur))
			{
				Code = 0;
				return valeur;
			}
			Code = 1;
			return 0;
		}
		
		/// <summary>
		/// Calls BEEPVAL only when wedge mode (VG_GWedge) is off and VG_GBeepWedge is set. With
		/// wedge mode on it never beeps.
		/// </summary>
		internal static void XBEEPVAL()
		{
			bool vrai = true;
			if (!(FDeclar.Units.FDeclar.VG_GWedge) && FDeclar.Units.FDeclar.VG_GBeepWedge == vrai)
			{
				fgeneral.Units.fgeneral.BEEPVAL();
			}
		}

		
		/// <summary>
		/// Passes actif to the barcode decoder. The one exception is wedge mode with VG_GLaserWedge
		/// off, where no call is made. AFFECTATIONLASERWEDGE loads VG_GLaserWedge.
		/// </summary>
		internal static void XACTIVELASER(bool actif)
		{
			bool vrai = true;
			bool lecture;
			if (FDeclar.Units.FDeclar.VG_GWedge == vrai)
			{
				lecture = FDeclar.Units.FDeclar.VG_GLaserWedge;
			}
			else
			{
				lecture = true;
			}
			if (lecture)
			{
				FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(actif, FDecodeurGen.TypeDeDevice.Barcode);
			}
		}

		
		/// <summary>
		/// Expands every PROP_ reference in a label into its property value. Markers are placed in
		/// an upper-case copy so the search ignores case, while output text and property names are
		/// copied from Ligne at the same positions.
		/// </summary>
		internal static string TRANSCODEOPTION(string Ligne)
		{
			int codeErreur = default(int);
			bool vrai = true;
			string result;
			string LigneBis = fgeneral.Units.fgeneral.MAJUS(Ligne);
			if (!string.IsNullOrEmpty(LigneBis))
			{
				int posProp = Borland.Delphi.Units.System.Pos("PROP_", LigneBis);
				bool prisencharge = false;
				while (posProp > 0)
				{
					REMPLACECARACTERE(ref LigneBis, posProp - 1, '\u0001');
					REMPLACECARACTERE(ref LigneBis, posProp + 4 - 1, '\u0002');
					prisencharge = true;
					posProp = Borland.Delphi.Units.System.Pos("PROP_", LigneBis);
				}
				if (prisencharge)
				{
					LigneBis += '\0';
					string cpreced = "";
					string cprop = "";
					bool onprend = false;
					char lastc = '\0';
					string result_p = "";
					// etat 0 copies plain text, 1 collects the "ROP" after the marker, and 2
					// collects the name after the underscore.
					byte etat = 0;
					int debut = 1;
					int fin = LigneBis != null ? LigneBis.Length : 0;
					int i = debut;
					if(fin >= i)
					{
						// fin is raised by one so the do-while visits the 1-based positions debut
						// to length, like an inclusive for loop. The if skips the loop for an
						// empty string.
						fin++;
						do
						{
							char c = LigneBis[i - 1];
							switch (c)
							{
								default:
									if (etat > 0)
									{
										switch (etat)
										{
											// Characters are taken from Ligne, not the copy, so a
											// lower-case "prop_" keeps its own spelling in the
											// property name.
											case 1:
												cpreced += Ligne[i - 1];
												break;
											default:
												switch (c)
												{
													// Name characters are tested on the upper-case copy,
													// so lower-case letters count too. The first other
													// character ends the name and is kept in lastc, to
													// be written after the value.
													case '_':
													case '0':
													case '1':
													case '2':
													case '3':
													case '4':
													case '5':
													case '6':
													case '7':
													case '8':
													case '9':
													case 'A':
													case 'B':
													case 'C':
													case 'D':
													case 'E':
													case 'F':
													case 'G':
													case 'H':
													case 'I':
													case 'J':
													case 'K':
													case 'L':
													case 'M':
													case 'N':
													case 'O':
													case 'P':
													case 'Q':
													case 'R':
													case 'S':
													case 'T':
													case 'U':
													case 'V':
													case 'W':
													case 'X':
													case 'Y':
													case 'Z':
														cpreced += Ligne[i - 1];
														break;
													default:
														lastc = Ligne[i - 1];
														cprop = cpreced;
														onprend = true;
														cpreced = "";
														etat = 0;
														break;
												}
												break;
										}
									}
									else
									{
										result_p += Ligne[i - 1];
									}
									break;
								case '\0':
								case '\u0001':
									if (!string.IsNullOrEmpty(cpreced))
									{
										onprend = true;
										cprop = cpreced;
										lastc = '\0';
									}
									cpreced = "";
									etat = 0;
									if (c == '\u0001')
									{
										cpreced = Ligne[i - 1].ToString();
										etat = 1;
									}
									break;
								// The underscore is added to the collected text, giving "PROP_"
								// before etat 2 gathers, say, "Menu1_Libelle".
								case '\u0002':
									cpreced += '_';
									etat = 2;
									break;
							}
							// Example: "Menu PROP_Menu1_Libelle." gives "Menu " + value + "." when
							// the read returns codeErreur 0. With any other code, the name
							// PROP_Menu1_Libelle itself is written back.
							if (onprend == vrai)
							{
								onprend = false;
								string fprop = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETESINONVALEURSTRING(cprop, ref codeErreur);
								if (codeErreur != -1)
								{
									if (codeErreur == 0)
									{
										result_p += fprop;
									}
									else
									{
										result_p += cprop;
									}
								}
								else
								{
									result_p += cprop;
								}
								if (lastc != '\0')
								{
									result_p += lastc;
								}
								cprop = "";
								lastc = '\0';
							}
							i++;
						}
						while (i != fin);
					}
					result = result_p;
				}
				else
				{
					// With no PROP_ present, the original Ligne is returned, not its upper-case
					// copy.
					result = Ligne;
				}
			}
			else
			{
				result = Ligne;
			}
			return result;
		}

		
		/// <summary>
		/// Splits a '|'-separated list into at most nine options, stopping at the first empty one,
		/// and returns how many it kept. Example: "Oui|Non||Autre" gives opt1 "Oui" and opt2 "Non",
		/// returns 2 and ignores "Autre".
		/// </summary>
		internal static int LISTEOPTIONS(string ListeOpt, int PosOptCour, ref string optcour, ref string opt1, ref string opt2, ref string opt3, ref string opt4, ref string opt5, ref string opt6, ref string opt7, ref string opt8, ref string opt9)
		{
			int result;
			int ListeOptLastPos = default(int);
			// optcour stays "?" unless PosOptCour lies between 1 and the returned count. Unlike
			// opt1 to opt9, it is not passed through TRANSCODEOPTION.
			optcour = "?";
			opt1 = "";
			opt2 = "";
			opt3 = "";
			opt4 = "";
			opt5 = "";
			opt6 = "";
			opt7 = "";
			opt8 = "";
			opt9 = "";
			if (!string.IsNullOrEmpty(ListeOpt))
			{
				// A trailing '|' is added so the last option is closed like the others.
				if (ListeOpt[(ListeOpt != null ? ListeOpt.Length : 0) - 1] != '|')
				{
					ListeOpt += '|';
				}
				string Opt = "";
				int debut = 1;
				int fin = ListeOpt != null ? ListeOpt.Length : 0;
				int i = debut;
				if(fin >= i)
				{
					fin++;
					do
					{
						char c = ListeOpt[i - 1];
						if (c == '|')
						{
							// An empty option, or a tenth one, ends the scan.
							if (string.IsNullOrEmpty(Opt) || ListeOptLastPos >= 9)
							{
								break;
							}
							ListeOptLastPos++;
							if (ListeOptLastPos == PosOptCour)
							{
								optcour = Opt;
							}
							switch (ListeOptLastPos)
							{
								case 1:
									opt1 = Opt;
									break;
								case 2:
									opt2 = Opt;
									break;
								case 3:
									opt3 = Opt;
									break;
								case 4:
									opt4 = Opt;
									break;
								case 5:
									opt5 = Opt;
									break;
								case 6:
									opt6 = Opt;
									break;
								case 7:
									opt7 = Opt;
									break;
								case 8:
									opt8 = Opt;
									break;
								case 9:
									opt9 = Opt;
									break;
							}
							Opt = "";
						}
						else
						{
							Opt += c;
						}
						i++;
					}
					while (i != fin);
				}
				// Labels are expanded after splitting, so a property value that contains '|'
				// cannot add options.
				opt1 = TRANSCODEOPTION(opt1);
				opt2 = TRANSCODEOPTION(opt2);
				opt3 = TRANSCODEOPTION(opt3);
				opt4 = TRANSCODEOPTION(opt4);
				opt5 = TRANSCODEOPTION(opt5);
				opt6 = TRANSCODEOPTION(opt6);
				opt7 = TRANSCODEOPTION(opt7);
				opt8 = TRANSCODEOPTION(opt8);
				opt9 = TRANSCODEOPTION(opt9);
			}
			result = ListeOptLastPos;
			return result;
		}

		
		/// <summary>
		/// Returns the expanded option at 1-based PosOpt, or "" when PosOpt is below 1 or past the
		/// end. Unlike LISTEOPTIONS, empty options still count and there is no limit of nine: in
		/// "a||c", PosOpt 3 gives "c".
		/// </summary>
		internal static string LIREOPTIONS(string ListeOpt, int PosOpt)
		{
			string result;
			string LIREOPTIONS_result = "";
			if (!string.IsNullOrEmpty(ListeOpt))
			{
				if (ListeOpt[(ListeOpt != null ? ListeOpt.Length : 0) - 1] != '|')
				{
					ListeOpt += '|';
				}
				int ListeOptLastPos = 0;
				string Opt = "";
				int debut = 1;
				int fin = ListeOpt != null ? ListeOpt.Length : 0;
				int i = debut;
				if(fin >= i)
				{
					fin++;
					do
					{
						char c = ListeOpt[i - 1];
						if (c == '|')
						{
							ListeOptLastPos++;
							if (ListeOptLastPos == PosOpt)
							{
								LIREOPTIONS_result = TRANSCODEOPTION(Opt);
								break;
							}
							Opt = "";
						}
						else
						{
							Opt += c;
						}
						i++;
					}
					while (i != fin);
				}
			}
			result = LIREOPTIONS_result;
			return result;
		}

		
		/// <summary>
		/// Joins with '-' the expanded options whose 1-based position, written as text, occurs
		/// anywhere in ListeValeur. Example: "a|b|c" with ListeValeur "13" gives "a-c". Output
		/// follows list order, not the order in ListeValeur.
		/// </summary>
		internal static string LIREOPTIONSVAL(string ListeOpt, string ListeValeur)
		{
			string result;
			string LIREOPTIONSVAL_result = "";
			if (!string.IsNullOrEmpty(ListeOpt) && !string.IsNullOrEmpty(ListeValeur))
			{
				int ListeOptLastPos = default(int);
				if (ListeOpt[(ListeOpt != null ? ListeOpt.Length : 0) - 1] != '|')
				{
					ListeOpt += '|';
				}
				string Opt = "";
				int debut = 1;
				int fin = ListeOpt != null ? ListeOpt.Length : 0;
				int i = debut;
				if(fin >= i)
				{
					fin++;
					do
					{
						char c = ListeOpt[i - 1];
						if (c == '|')
						{
							ListeOptLastPos++;
							if (Borland.Delphi.Units.System.Pos(ListeOptLastPos.ToString(), ListeValeur) > 0)
							{
								Opt = TRANSCODEOPTION(Opt);
								if (!string.IsNullOrEmpty(LIREOPTIONSVAL_result))
								{
									LIREOPTIONSVAL_result += '-';
								}
								LIREOPTIONSVAL_result += Opt;
							}
							Opt = "";
						}
						else
						{
							Opt += c;
						}
						i++;
					}
					while (i != fin);
				}
			}
			result = LIREOPTIONSVAL_result;
			return result;
		}

		
		/// <summary>
		/// Same split as LISTEOPTIONS but with no current option: at most nine options, stopping at
		/// the first empty one, each expanded, with the count returned.
		/// </summary>
		internal static int LISTEOPTIONSAFF(string ListeOpt, ref string opt1, ref string opt2, ref string opt3, ref string opt4, ref string opt5, ref string opt6, ref string opt7, ref string opt8, ref string opt9)
		{
			int result;
			int ListeOptLastPos = default(int);
			opt1 = "";
			opt2 = "";
			opt3 = "";
			opt4 = "";
			opt5 = "";
			opt6 = "";
			opt7 = "";
			opt8 = "";
			opt9 = "";
			if (!string.IsNullOrEmpty(ListeOpt))
			{
				if (ListeOpt[(ListeOpt != null ? ListeOpt.Length : 0) - 1] != '|')
				{
					ListeOpt += '|';
				}
				string Opt = "";
				int debut = 1;
				int fin = ListeOpt != null ? ListeOpt.Length : 0;
				int i = debut;
				if(fin >= i)
				{
					fin++;
					do
					{
						char c = ListeOpt[i - 1];
						if (c == '|')
						{
							if (string.IsNullOrEmpty(Opt) || ListeOptLastPos >= 9)
							{
								break;
							}
							ListeOptLastPos++;
							switch (ListeOptLastPos)
							{
								case 1:
									opt1 = Opt;
									break;
								case 2:
									opt2 = Opt;
									break;
								case 3:
									opt3 = Opt;
									break;
								case 4:
									opt4 = Opt;
									break;
								case 5:
									opt5 = Opt;
									break;
								case 6:
									opt6 = Opt;
									break;
								case 7:
									opt7 = Opt;
									break;
								case 8:
									opt8 = Opt;
									break;
								case 9:
									opt9 = Opt;
									break;
							}
							Opt = "";
						}
						else
						{
							Opt += c;
						}
						i++;
					}
					while (i != fin);
				}
				opt1 = TRANSCODEOPTION(opt1);
				opt2 = TRANSCODEOPTION(opt2);
				opt3 = TRANSCODEOPTION(opt3);
				opt4 = TRANSCODEOPTION(opt4);
				opt5 = TRANSCODEOPTION(opt5);
				opt6 = TRANSCODEOPTION(opt6);
				opt7 = TRANSCODEOPTION(opt7);
				opt8 = TRANSCODEOPTION(opt8);
				opt9 = TRANSCODEOPTION(opt9);
			}
			result = ListeOptLastPos;
			return result;
		}

		
		/// <summary>
		/// Builds a '-'-joined list of labels in a chosen order. ListeOptNaturelle holds entries
		/// "label%...|", of which only the text before the first '%' is kept and expanded.
		/// ListeOptPrec holds entries "number%flag|" that name those labels by 1-based position.
		/// </summary>
		internal static string LIREOPTIONSORDRE(string ListeOptNaturelle, string ListeOptPrec)
		{
			string result;
			int codeErreur = default(int);
			string OptAffTemp = "";
			if (!string.IsNullOrEmpty(ListeOptNaturelle) && !string.IsNullOrEmpty(ListeOptPrec))
			{
				string[] ListeOptAff = null;
				int NbOptAff = 0;
				if (ListeOptNaturelle[(ListeOptNaturelle != null ? ListeOptNaturelle.Length : 0) - 1] != '|')
				{
					ListeOptNaturelle += '|';
				}
				string Opt = "";
				int etat = 1;
				int fin = ListeOptNaturelle != null ? ListeOptNaturelle.Length : 0;
				int debut = 1;
				int i = debut;
				if(fin >= i)
				{
					fin++;
					do
					{
						char c = ListeOptNaturelle[i - 1];
						switch (c)
						{
							case '%':
								etat++;
								break;
							case '|':
								// Each entry is stored even when empty, so the numbers in
								// ListeOptPrec match the order of entries in ListeOptNaturelle.
								Opt = TRANSCODEOPTION(Opt);
								NbOptAff++;
								Array.Resize(ref ListeOptAff, NbOptAff);
								ListeOptAff[NbOptAff - 1] = Opt;
								etat = 1;
								Opt = "";
								break;
							default:
								if (etat == 1)
								{
									Opt += c;
								}
								break;
						}
						i++;
					}
					while (i != fin);
				}
				if (NbOptAff > 0)
				{
					if (ListeOptPrec[(ListeOptPrec != null ? ListeOptPrec.Length : 0) - 1] != '|')
					{
						ListeOptPrec += '|';
					}
					string STemp1 = "";
					string STemp2 = "";
					etat = 1;
					int debutPrec = 1;
					int finPrec = ListeOptPrec != null ? ListeOptPrec.Length : 0;
					int j = debutPrec;
					if(finPrec >= j)
					{
						finPrec++;
						do
						{
							char c = ListeOptPrec[j - 1];
							switch (c)
							{
								case '%':
									etat++;
									break;
								case '|':
									// An entry is skipped when its second field is exactly "0" or
									// its number is empty, not an integer, or outside 1..NbOptAff.
									// A missing second field counts as selected, and a third field
									// is ignored. Example: labels "Code|Qte" with "2%1|1%0|1%1|"
									// give "Qte-Code".
									if (STemp2 != "0" && !string.IsNullOrEmpty(STemp1))
									{
										int numOpt = VALENTIER(STemp1, ref codeErreur);
										if (codeErreur == 0 && numOpt > 0 && numOpt <= NbOptAff)
										{
											if (!string.IsNullOrEmpty(OptAffTemp))
											{
												OptAffTemp += '-';
											}
											OptAffTemp += ListeOptAff[numOpt - 1];
										}
									}
									STemp1 = "";
									STemp2 = "";
									etat = 1;
									break;
								default:
									if (etat == 1)
									{
										STemp1 += c;
									}
									else if (etat == 2)
									{
										STemp2 += c;
									}
									break;
							}
							j++;
						}
						while (j != finPrec);
					}
				}
			}
			result = OptAffTemp;
			return result;
		}

		
		/// <summary>
		/// Swaps '%' for ',' and '|' for ';', so "1%Code|2%Qte|" gives "1,Code;2,Qte;". With
		/// naturelle, the header "Ordre,Libellé;" is put in front and PROP_ references are
		/// expanded; otherwise the labels stay as stored.
		/// </summary>
		internal static string LISTEOPTIONSORDREAFF(bool naturelle, string ListeOpt)
		{
			bool vrai = true;
			string result;
			if (!string.IsNullOrEmpty(ListeOpt))
			{
				int debut = 1;
				int fin = ListeOpt != null ? ListeOpt.Length : 0;
				int i = debut;
				if(fin >= i)
				{
					fin++;
					do
					{
						if (ListeOpt[i - 1] == '%')
						{
							REMPLACECARACTERE(ref ListeOpt, i - 1, ',');
						}
						else if (ListeOpt[i - 1] == '|')
						{
							REMPLACECARACTERE(ref ListeOpt, i - 1, ';');
						}
						i++;
					}
					while (i != fin);
				}
				if (naturelle == vrai)
				{
					ListeOpt = "Ordre,Libellé;" + TRANSCODEOPTION(ListeOpt);
				}
			}
			result = ListeOpt;
			return result;
		}

		
		/// <summary>
		/// Reverses the swap of LISTEOPTIONSORDREAFF, turning ',' back into '%' and ';' back into
		/// '|'. An empty or null list comes back as "\0", and "\0" is returned unchanged, so the
		/// result is never empty. A header row is converted along with the rest, not removed.
		/// </summary>
		internal static string LISTEOPTIONSORDRERET(string ListeOpt)
		{
			string result;
			if (!string.IsNullOrEmpty(ListeOpt))
			{
				if (ListeOpt != "\0")
				{
					int debut = 1;
					int fin = ListeOpt != null ? ListeOpt.Length : 0;
					int i = debut;
					if(fin >= i)
					{
						fin++;
						do
						{
							if (ListeOpt[i - 1] == ',')
							{
								REMPLACECARACTERE(ref ListeOpt, i - 1, '%');
							}
							else if (ListeOpt[i - 1] == ';')
							{
								REMPLACECARACTERE(ref ListeOpt, i - 1, '|');
							}
							i++;
						}
						while (i != fin);
					}
				}
			}
			else
			{
				ListeOpt = "\0";
			}
			result = ListeOpt;
			return result;
		}

		
		/// <summary>
		/// Looks up a dotted code in VG_FMenuListe. It returns 0 when no entry exists, 1 when the
		/// entry lists at least one button after its title, and 2 when it has a title only.
		/// NomObjet receives the object name whenever the code is found.
		/// </summary>
		internal static byte MENUOUOPTION(string Code, ref string NomObjet)
		{
			byte result;
			NomObjet = "";
			int posCode = Borland.Delphi.Units.System.Pos("M" + Code + "=", VG_FMenuListe);
			if (posCode > 0)
			{
				result = 2;
				int et = 0;
				// posCode is the 1-based position of 'M', so adding the code length and 2 skips
				// 'M', the code and '=', landing on the first character of the name.
				int debut = posCode + (Code != null ? Code.Length : 0) + 2;
				int fin = VG_FMenuListe != null ? VG_FMenuListe.Length : 0;
				int i = debut;
				bool arret = false;
				if(fin >= i)
				{
					fin++;
					do
					{
						char c = VG_FMenuListe[i - 1];
						switch (c)
						{
							case ';':
								arret = true;
								break;
							// et counts separators: 0 inside the name, 1 inside the title, 2 after
							// the comma that follows the title. Example: code "0.4" reaches the
							// 'C' of Communication and returns 1, while code "0.5" meets ';' after
							// "A propos" and returns 2.
							case ',':
							case '=':
								et++;
								break;
							default:
								switch (et)
								{
									case 0:
										NomObjet += c;
										break;
									case 2:
										result = 1;
										arret = true;
										break;
								}
								break;
						}
						i++;
					}
					while (!arret && i != fin);
				}
			}
			else
			{
				result = 0;
			}
			return result;
		}

		
		/// <summary>
		/// Redirects an entry-menu name to a file-transfer option. Only names of 13 or 20
		/// characters, such as MenuOpt_MenuB or MenuOpt_MenuB_Retour, are tested. The names ending
		/// in _Seul and _SeulRetour, 18 and 24 characters long, always return "".
		/// </summary>
		internal static string MENUOBJETSPECIAL(string NomObjet)
		{
			string result;
			string NomObjetMajus;
			int codeErreur = default(int);
			string RConf;
			if ((NomObjet != null ? NomObjet.Length : 0) == 13 || (NomObjet != null ? NomObjet.Length : 0) == 20)
			{
				char DernierCar = NomObjet[12];
				// The letter at index 12 is masked with '?' for the comparison and then used to
				// read Prop_Menu<letter>_Num. "8" gives MenuOpt_TransmettreTous, "9" gives
				// MenuOpt_ImporterTous, and anything else gives "". The masking changes only this
				// method's copy of NomObjet.
				REMPLACECARACTERE(ref NomObjet, 12, '?');
				NomObjetMajus = fgeneral.Units.fgeneral.MAJUS(NomObjet);
				if (NomObjetMajus == "MENUOPT_MENU?" || NomObjetMajus == "MENUOPT_MENU?_RETOUR")
				{
					RConf = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + DernierCar + "_Num", ref codeErreur);
					if (RConf == "8")
					{
						result = "MenuOpt_TransmettreTous";
						return result;
					}
					if (RConf == "9")
					{
						result = "MenuOpt_ImporterTous";
						return result;
					}
				}
			}
			result = "";
			return result;
		}

		
		/// <summary>
		/// Runs only when TPPDA() is false. It treats a failed read of the config name as empty and
		/// passes it through SUPESPACE. If the result is empty it uses a fixed default name, then
		/// hands the name with "SnapShots" to ACTIVEHOTKEYREPNOMCONFIG.
		/// </summary>
		internal static void AFFECTEHOTKEYNOMCONFIG()
		{
			int codeErreur = default(int);
			if (!fgeneral.Units.fgeneral.TPPDA())
			{
				string NomConfig = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Autres_GestionConfig_NomConfig", ref codeErreur);
				if (codeErreur != 0)
				{
					NomConfig = "";
				}
				NomConfig = fgeneral.Units.fgeneral.SUPESPACE(NomConfig, 0);
				if (string.IsNullOrEmpty(NomConfig))
				{
					NomConfig = "StockInPDA";
				}
				FHotKey.Units.FHotKey.ACTIVEHOTKEYREPNOMCONFIG("SnapShots", NomConfig);
			}
		}

		
		internal static void AFFECTATIONTOUCHESFONCTION()
		{
			// Called once with zeros before either loop assigns anything.
			fgeneral.Units.fgeneral.TOUCHEAFFECTE(0, 0);
			int numTouche = 1;
			int codeErreur = default(int);
			// The loop stops when numTouche reaches 15, so F1 to F14 are read. An empty value, a
			// failed read or a non-numeric value leaves that key unassigned.
			do
			{
				string CnumF = "F" + numTouche;
				string RConfF = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_Touche_" + CnumF, ref codeErreur);
				if (codeErreur == 0 && !string.IsNullOrEmpty(RConfF))
				{
					// The stored number is mapped to the code passed to TOUCHEAFFECTE: 1 to 5 and
					// 7 pass through, 6 becomes 21, 8 becomes 9, and anything else, 0 included,
					// assigns nothing.
					byte CouleurF = (byte)VALENTIER(RConfF, ref codeErreur);
					if (codeErreur == 0)
					{
						switch (CouleurF)
						{
							case 1:
								CouleurF = 1;
								break;
							case 2:
								CouleurF = 2;
								break;
							case 3:
								CouleurF = 3;
								break;
							case 4:
								CouleurF = 4;
								break;
							case 5:
								CouleurF = 5;
								break;
							case 6:
								CouleurF = 21;
								break;
							case 7:
								CouleurF = 7;
								break;
							case 8:
								CouleurF = 9;
								break;
							default:
								CouleurF = 0;
								break;
						}
						if (CouleurF > 0)
						{
							fgeneral.Units.fgeneral.TOUCHEAFFECTE(numTouche, CouleurF);
						}
					}
				}
				numTouche++;
			}
			while (numTouche != 15);
			numTouche = 1;
			// Second pass for T1 to T10, stopping at 11, with the same mapping.
			do
			{
				string CnumT = "T" + numTouche;
				string RConfF2 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURINDEXINTERNEPROPRIETE("Prop_Touche_" + CnumT, ref codeErreur);
				if (codeErreur == 0 && !string.IsNullOrEmpty(RConfF2))
				{
					byte CouleurF = (byte)VALENTIER(RConfF2, ref codeErreur);
					if (codeErreur == 0)
					{
						switch (CouleurF)
						{
							case 1:
								CouleurF = 1;
								break;
							case 2:
								CouleurF = 2;
								break;
							case 3:
								CouleurF = 3;
								break;
							case 4:
								CouleurF = 4;
								break;
							case 5:
								CouleurF = 5;
								break;
							case 6:
								CouleurF = 21;
								break;
							case 7:
								CouleurF = 7;
								break;
							case 8:
								CouleurF = 9;
								break;
							default:
								CouleurF = 0;
								break;
						}
						if (CouleurF > 0)
						{
							// A T key is kept only when Prop_AppsT<n> reads without error as 1 to
							// 65534, which fits the ushort. It is then declared with
							// TOUCHESPECIALEDECLARE and assigned with a negative number, so T3 is
							// passed as -3 while F3 is passed as 3.
							int numApp = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_Apps" + CnumT, ref codeErreur);
							if (codeErreur == 0 && numApp > 0 && numApp < 65535)
							{
								ushort NumT = (ushort)numApp;
								fgeneral.Units.fgeneral.TOUCHESPECIALEDECLARE((byte)numTouche, NumT);
								fgeneral.Units.fgeneral.TOUCHEAFFECTE(numTouche * -1, CouleurF);
							}
						}
					}
				}
				numTouche++;
			}
			while (numTouche != 11);
		}

		
		/// <summary>
		/// KEYASYNCSTOP and KEYASYNCLIBERETOUT are called first, on every path. A new assignment is
		/// made and launched only on a PDA where TPPLATEFORME() is 3 or 4 and Prop_PhoneVerte_Actif
		/// is true, and it targets the window handle of XformAffecte.
		/// </summary>
		internal static void AFFECTATIONTELEPHONE(Form XformAffecte)
		{
			bool vrai = true;
			FClavierAsync.Units.FClavierAsync.KEYASYNCSTOP();
			FClavierAsync.Units.FClavierAsync.KEYASYNCLIBERETOUT();
			int codeErreur = default(int);
			if (fgeneral.Units.fgeneral.TPPDA())
			{
				if (fgeneral.Units.fgeneral.TPPLATEFORME() == 3 || fgeneral.Units.fgeneral.TPPLATEFORME() == 4)
				{
					if (Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_PhoneVerte_Actif", ref codeErreur) == vrai)
					{
						FClavierAsync.Units.FClavierAsync.KEYASYNCAFFECTE(false, false, false, 114, fgeneral.Units.fgeneral.GETHWND(XformAffecte), 1125, false);
						FClavierAsync.Units.FClavierAsync.KEYASYNCLANCE();
					}
				}
			}
		}

		
		/// <summary>
		/// Caches Prop_ModeLaserWedge in VG_GLaserWedge, which XACTIVELASER reads in wedge mode.
		/// codeErreur is not checked, so whatever the read returns is stored.
		/// </summary>
		internal static void AFFECTATIONLASERWEDGE()
		{
			int codeErreur = default(int);
			FDeclar.Units.FDeclar.VG_GLaserWedge = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEBOOLEAN("Prop_ModeLaserWedge", ref codeErreur);
		}

		
		/// <summary>
		/// Tests the data file of menu menuNum in VG_GRepDat, whose name is a fixed prefix,
		/// "_Data", the digit and ".Dat". Any TAILLEFIC result of 0 or more counts as present.
		/// </summary>
		internal static bool FICHIERINTERNEPRESENT(char menuNum)
		{
			bool result;
			if (fgeneral.Units.fgeneral.TAILLEFIC(FDeclar.Units.FDeclar.VG_GRepDat + "\\" + "StockInPDA" + "_Data" + menuNum + ".Dat") >= 0)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		
		/// <summary>
		/// Sets Prop_Menu0_FicExiste to "1" when the file of any menu from 1 to 5 exists, else "0".
		/// Menus are checked in order and the checks stop at the first file found.
		/// </summary>
		internal static void POSITIONNERFLAGFICHIERINTERNEZERO()
		{
			bool ep = FICHIERINTERNEPRESENT('1');
			if (!ep)
			{
				ep = FICHIERINTERNEPRESENT('2');
			}
			if (!ep)
			{
				ep = FICHIERINTERNEPRESENT('3');
			}
			if (!ep)
			{
				ep = FICHIERINTERNEPRESENT('4');
			}
			if (!ep)
			{
				ep = FICHIERINTERNEPRESENT('5');
			}
			if (!ep)
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_FicExiste", "0");
				return;
			}
			Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_FicExiste", "1");
		}

		
		/// <summary>
		/// Stores "1" or "0" in Prop_Menu&lt;n&gt;_FicExiste and copies the matching label,
		/// _SuppFichierLibelle or _SuppFichierAbsentLibelle, into
		/// Prop_Menu&lt;n&gt;_TestSuppFichierLibelle. A present file sets the menu 0 flag directly;
		/// an absent one recomputes it over all five menus, since another file may still exist.
		/// </summary>
		internal static void POSITIONNERFLAGFICHIERINTERNE(char menuNum)
		{
			bool ppr = FICHIERINTERNEPRESENT(menuNum);
			string Ltem1;
			int codeErreur = default(int);
			if (ppr)
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + menuNum + "_FicExiste", "1");
				Ltem1 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + menuNum + "_SuppFichierLibelle", ref codeErreur);
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu0_FicExiste", "1");
			}
			else
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + menuNum + "_FicExiste", "0");
				Ltem1 = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + menuNum + "_SuppFichierAbsentLibelle", ref codeErreur);
				POSITIONNERFLAGFICHIERINTERNEZERO();
			}
			Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_Menu" + menuNum + "_TestSuppFichierLibelle", Ltem1);
		}

		
		/// <summary>
		/// Refreshes the flags and labels of menus 1 to 5. The menu 0 flag is correct after the
		/// last call, whichever of the files exist.
		/// </summary>
		internal static void TESTEFICHIERSINTERNES()
		{
			POSITIONNERFLAGFICHIERINTERNE('1');
			POSITIONNERFLAGFICHIERINTERNE('2');
			POSITIONNERFLAGFICHIERINTERNE('3');
			POSITIONNERFLAGFICHIERINTERNE('4');
			POSITIONNERFLAGFICHIERINTERNE('5');
		}

		
		/// <summary>
		/// Returns a message about the first menu from 1 to 5 whose data file exists, naming that
		/// menu by Prop_Menu&lt;n&gt;_Libelle. An empty or unreadable label gives a generic
		/// message, and "" means none of the files exists.
		/// </summary>
		internal static string FICHIERSINTERNESPRESENTS()
		{
			string result;
			char FichMenu1 = '\0';
			if (FICHIERINTERNEPRESENT('1'))
			{
				FichMenu1 = '1';
			}
			else if (FICHIERINTERNEPRESENT('2'))
			{
				FichMenu1 = '2';
			}
			else if (FICHIERINTERNEPRESENT('3'))
			{
				FichMenu1 = '3';
			}
			else if (FICHIERINTERNEPRESENT('4'))
			{
				FichMenu1 = '4';
			}
			else if (FICHIERINTERNEPRESENT('5'))
			{
				FichMenu1 = '5';
			}
			if (FichMenu1 != '\0')
			{
				int codeErreur = default(int);
				string LibelleConfigEnCours = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETESTRING("Prop_Menu" + FichMenu1 + "_Libelle", ref codeErreur);
				if (string.IsNullOrEmpty(LibelleConfigEnCours) || codeErreur != 0)
				{
					result = "Un fichier de Vidage est présent";
					return result;
				}
				result = "Le fichier de Vidage du Menu " + LibelleConfigEnCours + " est présent";
				return result;
			}
			else
			{
				result = "";
			}
			return result;
		}

		
		/// <summary>
		/// Reads the three signature settings, using 0, 40 and 400 when a read fails, and passes
		/// them by reference to BOITESAISECABSIGDEFAUT. The possibly changed values are written
		/// back only when that call returns false; a true return leaves the stored properties
		/// unchanged.
		/// </summary>
		internal static void AFFECTATIONSIGNATURE()
		{
			int codeErreur = default(int);
			int DeltaTemp = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_SigDelta", ref codeErreur);
			if (codeErreur != 0)
			{
				DeltaTemp = 0;
			}
			int ValMinTemp = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_SigPoints_Val_Min", ref codeErreur);
			if (codeErreur != 0)
			{
				ValMinTemp = 40;
			}
			int ValMaxTemp = Fproprietes.Units.Fproprietes.OBJET_LITVALEURPROPRIETEINTEGER("Prop_SigPoints_Val_Max", ref codeErreur);
			if (codeErreur != 0)
			{
				ValMaxTemp = 400;
			}
			if (!FboitesSaisiesCabSig.Units.FboitesSaisiesCabSig.BOITESAISECABSIGDEFAUT(true, ref DeltaTemp, ref ValMinTemp, ref ValMaxTemp))
			{
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_SigDelta", DeltaTemp.ToString());
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_SigPoints_Val_Min", ValMinTemp.ToString());
				Fproprietes.Units.Fproprietes.OBJET_ECRITVALEURPROPRIETE("Prop_SigPoints_Val_Max", ValMaxTemp.ToString());
			}
		}
	}
}
