/*
 * Builds the full property schema for the configuration editor as one delimited string and passes
 * it to Fproprietes.OBJET_CREE, returning that call's string result. The method runs in two
 * phases. First, a series of loops builds one text fragment per entity: function keys, menus,
 * input fields, dump files, sequences, internal files, options, import keys, pre-dump programs,
 * rules, zones, post-dump programs and signature settings. Then CODE is assembled group by group:
 * an OBJET_DEF header, the matching fragments and a closing "#". Properties refer to one another
 * by key name inside condition strings and choice lists, so a key built in one loop must match
 * text typed literally elsewhere.
 */
using System;
using System.Windows.Forms;

namespace FPrin {
	public partial class Formprin : System.Windows.Forms.Form {
		/// <summary>
		/// Takes no parameters and reads no form fields. Its only outside inputs are
		/// fgeneral.TPPDA(), fgeneral.NOMEXE(), FDeclar.VG_GRepDat and FDeclar.VG_GNomAppli. Every
		/// fragment is a local string, so each call rebuilds the whole schema from scratch. The
		/// returned value is whatever OBJET_CREE gives back for the assembled text and the true
		/// flag.
		/// </summary>
		internal string PROPRIETESINIT() {
			// Stays at its default until the single assignment from OBJET_CREE just before the
			// return.
			string result=default(string );
			// Scratch accumulator shared by every builder loop. Each loop starts an entity with a
			// plain assignment ("LIGNE =") and then appends with "+=". That first assignment is
			// what stops the previous entity's text from leaking into the next one. The options
			// loop, whose calls all use "+=", clears it explicitly instead.
			string LIGNE = "";
			// Text form of the current loop index, e.g. "3". It is spliced into keys such as
			// "Prop_Menu3_Libelle" and into default values.
			string LIGNEP="";
			// Holds the menu number as text ("0".."5") in the field loop and a letter ("A".."E")
			// in the options loop. Both uses build key names, so the two loops must not be
			// interleaved.
			string MENUP="";
			string CODE = "";
			string LIBCHAMP = "";
			// Condition text used only for menu 0 fields. It is rebuilt for each of those fields
			// by the K loop.
			string FICEXISTE = "";
			// Pipe-joined list of the nine zone-name keys. It serves as the choice labels of each
			// field's RegleZone property.
			string LISTEZONES = "";
			// The four lists below name the eight import keys with a Libellé or Annexe suffix.
			// They are concatenated into the dump-order choices as 5 + 5 + 3 + 3 = 16 entries.
			string LISTELIB1 = "";
			string LISTEANX1 = "";
			string LISTELIB2 = "";
			string LISTEANX2 = "";
			// Shared loop counters. N is reused by every entity loop, and NUMMENU by both the
			// field loop and the options loop.
			int N = 0;
			int K = 0;
			int NUMMENU = 0;
			int NBCHAMPS = 0;
			// Upper limit, 60, for character counts. The field loop reassigns it to 60 in both
			// branches. The zone loop, which runs later, uses it for its length and extraction
			// limits.
			int NBCARMAX = 60;
			// Used only as the bounds and default of the 2-of-5 barcode length properties in the
			// decoder group.
			int CAB_NBCAR_MAX = 60;
			// Appears only inside the help text of NbCar_Max. It does not bound any value.
			int SIGMAX_NBCAR = 40;
			// Appears only in the help text of Prop_SigPoints_Val_Max. The numeric upper limit on
			// that line is the literal 500, so changing this constant alters only the displayed
			// text.
			int SIGMAX_POINTS = 500;
			// Appears only in the padding help text of the signature dump group.
			int TXTMAX_SIGMAX_LG = 2100;
			// Pre-built fragments for the key-assignment, key-code and phone-key groups. They are
			// filled once before CODE assembly.
			string TOUCHES="";
			string APPS="";
			string PHONE="";
			// One fragment per menu, 1..5, holding that menu's own settings. The switch at the end
			// of the menu loop stores them.
			string LIGNE1="";
			string LIGNE2="";
			string LIGNE3="";
			string LIGNE4="";
			string LIGNE5="";
			// Field fragments indexed as LIGNE{menu}_Champ{field}. Menu 0 has only two fields, and
			// menus 1..5 have five each.
			string LIGNE0_Champ1="";
			string LIGNE0_Champ2="";
			string LIGNE1_Champ1="";
			string LIGNE1_Champ2="";
			string LIGNE1_Champ3="";
			string LIGNE1_Champ4="";
			string LIGNE1_Champ5="";
			string LIGNE2_Champ1="";
			string LIGNE2_Champ2="";
			string LIGNE2_Champ3="";
			string LIGNE2_Champ4="";
			string LIGNE2_Champ5="";
			string LIGNE3_Champ1="";
			string LIGNE3_Champ2="";
			string LIGNE3_Champ3="";
			string LIGNE3_Champ4="";
			string LIGNE3_Champ5="";
			string LIGNE4_Champ1="";
			string LIGNE4_Champ2="";
			string LIGNE4_Champ3="";
			string LIGNE4_Champ4="";
			string LIGNE4_Champ5="";
			string LIGNE5_Champ1="";
			string LIGNE5_Champ2="";
			string LIGNE5_Champ3="";
			string LIGNE5_Champ4="";
			string LIGNE5_Champ5="";
			// Per-menu fragments for dump file, sequence, internal file, pre-dump program,
			// post-dump program and signature dump. Each is filled from LIGNE by a switch on N and
			// read only during CODE assembly.
			string LIGNE1_Vidage="";
			string LIGNE2_Vidage="";
			string LIGNE3_Vidage="";
			string LIGNE4_Vidage="";
			string LIGNE5_Vidage="";
			string LIGNE1_Sequence="";
			string LIGNE2_Sequence="";
			string LIGNE3_Sequence="";
			string LIGNE4_Sequence="";
			string LIGNE5_Sequence="";
			string LIGNE1_Interne="";
			string LIGNE2_Interne="";
			string LIGNE3_Interne="";
			string LIGNE4_Interne="";
			string LIGNE5_Interne="";
			// Options fragments named by menu letter A..E, nine hidden entries each.
			string LIGNEA_Opt="";
			string LIGNEB_Opt="";
			string LIGNEC_Opt="";
			string LIGNED_Opt="";
			string LIGNEE_Opt="";
			// Eight import-key fragments. N runs 1..8 in the import loop, so all eight are filled.
			string LIGNE1_Import="";
			string LIGNE2_Import="";
			string LIGNE3_Import="";
			string LIGNE4_Import="";
			string LIGNE5_Import="";
			string LIGNE6_Import="";
			string LIGNE7_Import="";
			string LIGNE8_Import="";
			string LIGNE1_Traite="";
			string LIGNE2_Traite="";
			string LIGNE3_Traite="";
			string LIGNE4_Traite="";
			string LIGNE5_Traite="";
			// Five rule fragments and nine zone fragments, matching the 1..5 and 1..9 loop bounds
			// and the nine names in LISTEZONES.
			string LIGNE1_Regle="";
			string LIGNE2_Regle="";
			string LIGNE3_Regle="";
			string LIGNE4_Regle="";
			string LIGNE5_Regle="";
			string LIGNE1_Zone="";
			string LIGNE2_Zone="";
			string LIGNE3_Zone="";
			string LIGNE4_Zone="";
			string LIGNE5_Zone="";
			string LIGNE6_Zone="";
			string LIGNE7_Zone="";
			string LIGNE8_Zone="";
			string LIGNE9_Zone="";
			string LIGNE1_Exec="";
			string LIGNE2_Exec="";
			string LIGNE3_Exec="";
			string LIGNE4_Exec="";
			string LIGNE5_Exec="";
			string LIGNE1_VidageSig="";
			string LIGNE2_VidageSig="";
			string LIGNE3_VidageSig="";
			string LIGNE4_VidageSig="";
			string LIGNE5_VidageSig="";
			//
			for (N = 1; N <= 14; N++) {
				// Key names F1..F14. Together with T1..T10 below, this gives 24 Prop_Touche_
				// properties.
				LIGNEP = "F"+N.ToString();
				// Arguments, in order: key, kind number, two flags, two condition strings, choice
				// codes, choice labels, caption, help text, default, then two integers. Here nine
				// codes "0".."8" line up one-to-one with nine labels, and the default is code "1".
				TOUCHES += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Touche_"+LIGNEP, 5, true, true, "", "", "0|1|2|3|4|5|6|7|8|", "Non assigné|Clavier virtuel|Esc|Bksp|Tab|Effacer zone|Visualisation|Supp Ligne|Rechercher|", LIGNEP, "", "1", 0, 0);
			}
			// T keys share the Prop_Touche_ prefix with the F keys. "F" versus "T" keeps the keys
			// distinct, e.g. Prop_Touche_F1 and Prop_Touche_T1.
			for (N = 1; N <= 10; N++) {
				LIGNEP = "T"+N.ToString();
				// Same nine codes and labels as the F keys, so a change to the choice list must be
				// made on both lines.
				TOUCHES += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Touche_"+LIGNEP, 5, true, true, "", "", "0|1|2|3|4|5|6|7|8|", "Non assigné|Clavier virtuel|Esc|Bksp|Tab|Effacer zone|Visualisation|Supp Ligne|Rechercher|", LIGNEP, "", "1", 0, 0);
			}
			//
			for (N = 1; N <= 10; N++) {
				LIGNEP = "T"+N.ToString();
				APPS += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Apps"+LIGNEP, 2, true, true, "", "", "", "", "Code de la touche "+LIGNEP, "", "0", 0, 65535);
			}
			//
			PHONE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_PhoneVerte_Actif", 3, true, true, "", "", "", "Inactive|Active", "Touche Tél Verte", "Si Active l'appui sur la touche verte remet en avant l'Ecran du téléphone|(Ignoré si pas Windows Mobile)", "1", 0, 0);
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "", "Menu"+LIGNEP, 1, 50);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Actif", 3, true, true, "", "", "Caché|Visible", "Non|Oui", "Menu Visible", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SaisieLibelle", 1, true, true, "", "", "$6|0", "", "Saisie Libellé", "", "SAISIE", 1, 50);
				// Kind 6 is used here with the eight import-key names as labels. Those names match
				// the Prop_FichierImportLib{n}_NomClef keys built in the import loop.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SaisieImportOblig", 6, true, true, "", "", "", "Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef", "Saisie Imports Oblig", "Fichiers d'imports Obligatoires", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SaisieImportMessage", 1, true, true, "", "", "$6|0", "", "Saisie Import Message", "Ce texte sera affiché si un fichier d'import manque à la liste", "Import Manquant", 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VidageVisible", 3, true, true, "", "", "", "Non|Oui", "Vidage Visible", "", "1", 0, 0);
				// The sixth argument "Prop_Menu{n}_VidageVisible:1" ties this entry to the value
				// of the VidageVisible property defined on the previous line. Renaming either key
				// breaks the link silently.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VidageLibelle", 1, true, true, "", "Prop_Menu"+LIGNEP+"_VidageVisible:1", "$6|0", "", "Vidage Libellé", "", "TRANSMETTRE", 1, 50);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VidageAbsentLibelle", 1, true, true, "", "Prop_Menu"+LIGNEP+"_VidageVisible:1", "$6|0", "", "Vidage Fic absent Libellé", "", "Vidage vide", 1, 50);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VidageImportSupp", 6, true, true, "", "", "", "Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef", "Vidage Import Supp", "Fichiers d'imports à supprimer si vidage Ok", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_ConfirmerVidage", 1, true, true, "", "", "$6|0", "", "Vidage Confirmation", "Si non vide ce message ouvrira une boîte de Confirmation du vidage", "", 0, 0);
				// Three labels. Default "2" is the second of them, and the next three entries use
				// the condition SuppFichierVisibilite>1.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SuppFichierVisibilite", 5, true, true, "", "", "", "Caché|Autorisé|Autorisé avec Passe", "Supp Fichier", "", "2", 0, 0);
				// This condition uses ">" rather than ":", comparing against 1. The same suffix is
				// repeated on the next two lines.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SuppFichierLibelle", 1, true, true, "", "Prop_Menu"+LIGNEP+"_SuppFichierVisibilite>1", "$6|0", "", "Supp Fichier Libellé", "", "Effacer le fichier", 1, 50);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SuppFichierAbsentLibelle", 1, true, true, "", "Prop_Menu"+LIGNEP+"_SuppFichierVisibilite>1", "$6|0", "", "Supp Fic absent Libellé", "", "Aucun Fichier", 1, 50);
				// Default "0000" with limits 0 and 50. Unlike the labels around it, the lower
				// limit is 0.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SuppFichierPasse", 1, true, true, "", "Prop_Menu"+LIGNEP+"_SuppFichierVisibilite>1", "$6|0", "", "Supp Mot de Passe", "Mot de Passe pour la suppression du Fichier de Vidage", "0000", 0, 50);
				// Default "1" selects the first of two labels.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Compteur", 5, true, true, "", "", "", "Total|Selon Index", "Compteur", "Si vous avez déclaré des champs communs dans un index|vous pouvez limiter le compteur et la visualisation des saisies aux champs communs (Par ex Client en champ commun)", "1", 0, 0);
				//
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VisuVisible", 3, true, true, "", "", "", "Non|Oui", "Visu Visible", "Affiche le contenu du Fichier", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VisuLibelle", 1, true, true, "", "Prop_Menu"+LIGNEP+"_VisuVisible:1", "$6|0", "", "Visu Libellé", "", "VISUALISER", 1, 50);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VisuAbsentLibelle", 1, true, true, "", "Prop_Menu"+LIGNEP+"_VisuVisible:1", "$6|0", "", "Visu Fic absent Libellé", "", "Visu vide", 1, 50);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VisuSuppLigne", 3, true, true, "", "Prop_Menu"+LIGNEP+"_VisuVisible:1", "", "Non|Oui", "Visu Supp Ligne", "Autoriser la suppression d'une ligne en Visualisation", "1", 0, 0);
				// Kind 7, with seven labels: the two menu 0 field labels, then this menu's five.
				// The default holds seven "position%value" pairs. Positions 1 and 2, the menu 0
				// fields, get 0, and positions 3..7 get 1..5. The help text states that 0 means
				// inactive, so by default only this menu's fields are set.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VisuOrdre", 7, true, true, "", "Prop_Menu"+LIGNEP+"_VisuVisible:1", "", "Prop_Champ1Menu0_Libelle|Prop_Champ2Menu0_Libelle|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Visu Ordre", "0 pour Inactif si Non affiché", "1%0|2%0|3%1|4%2|5%3|6%4|7%5|", 0, 0);
				// Same seven labels as VisuOrdre. The default "1234567" has one digit per label.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_VisuEchoLibelles", 6, true, true, "", "Prop_Menu"+LIGNEP+"_VisuVisible:1", "", "Prop_Champ1Menu0_Libelle|Prop_Champ2Menu0_Libelle|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Visu Echo Libellés", "Echo en bas d'écran des libellés associés aux Clefs", "1234567", 0, 0);
				//
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Importer_Actif", 3, true, true, "", "", "", "Non|Oui", "Importer Visible", "", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Importer_Libelle", 1, true, true, "", "Prop_Menu"+LIGNEP+"_Importer_Actif:1", "$6|0", "", "Importer Libellé", "", "IMPORTER", 1, 50);
				// Kind 6 entry listing the same eight import-key names used by SaisieImportOblig
				// and VidageImportSupp.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Importer_Liste", 6, true, true, "", "Prop_Menu"+LIGNEP+"_Importer_Actif:1", "", "Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef", "Importer Liste", "", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Importer_Confirmer", 1, true, true, "", "Prop_Menu"+LIGNEP+"_Importer_Actif:1", "$6|0", "", "Importer Confirmation", "Si non vide ce message ouvrira une boîte de Confirmation de l'Importation", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Importer_Ecraser", 3, true, true, "", "Prop_Menu"+LIGNEP+"_Importer_Actif:1", "", "Demander|Remplacer toujours", "Importer si Déjà Présent", "Si l'un des fichiers à importer est déjà présent une validation de Remplacement est demandée", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Importer_Autor", 3, true, true, "", "Prop_Menu"+LIGNEP+"_Importer_Actif:1", "", "Non|Oui", "Importer si Données présentes", "Autoriser l'Import si des données ont déjà été enregistrées", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Importer_MsgRefus", 1, true, true, "", "Prop_Menu"+LIGNEP+"_Importer_Actif:1", "$6|0", "", "Importer Refus Message", "Ce texte sera affiché si Import non autorisé si données présentes|Utilisez le pipe pour insérer des sauts de ligne|Si commence par un ? le message est affiché avec un délai de 1s par ?", "", 0, 0);
				// Three labels with default "3", the last of them.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_TestRetour", 5, true, true, "", "", "", "Interdire|Autoriser sans message|Autoriser avec message", "Retour si Fichier présent", "Action en cas de demande de sortie du Menu si un fichier de Vidage est présent", "3", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_TestRetourMessage", 1, true, true, "", "", "$6|0", "", "Retour Message", "Message affiché en cas de demande de sortie de Menu sur fichier présent|Utilisez le pipe pour insérer des sauts de ligne", "Vous avez un Fichier présent", 1, 100);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_Retour", 1, true, true, "", "", "$6|0", "", "Bouton Retour", "", "Retour", 1, 50);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_RappelCommuns", 3, true, true, "", "", "Inactif|Actif", "Non|Oui", "Rappel Communs", "Si actif le rappel des informations des écrans communs sera affiché", "0", 0, 0);
				// EntreeAuto and SortieAuto both have three labels and default "1".
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_EntreeAuto", 5, true, true, "", "", "", "Non|Oui|Si Fichier Absent", "Entrée Auto", "Entrée automatique en Saisies", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+LIGNEP+"_SortieAuto", 5, true, true, "", "", "", "Non|Oui|Si Fichier Absent", "Sortie Auto", "Sortie automatique vers le Menu Principal en Fin de séquence de saisies", "1", 0, 0);
				//
				switch (N) {
					case 1 : LIGNE1 = LIGNE; break;
					case 2 : LIGNE2 = LIGNE; break;
					case 3 : LIGNE3 = LIGNE; break;
					case 4 : LIGNE4 = LIGNE; break;
					case 5 : LIGNE5 = LIGNE; break;
				}
				//
			}
			//
			LISTEZONES = "Prop_RegleDef1_NomZone|Prop_RegleDef2_NomZone|Prop_RegleDef3_NomZone|Prop_RegleDef4_NomZone|Prop_RegleDef5_NomZone|Prop_RegleDef6_NomZone|Prop_RegleDef7_NomZone|Prop_RegleDef8_NomZone|Prop_RegleDef9_NomZone|";
			// Builds field settings for menu 0 (two fields) and menus 1..5 (five fields each).
			// That gives 2 + 25 = 27 field fragments. Keys follow
			// "Prop_Champ{field}Menu{menu}_Suffix", e.g. field 3 of menu 2 gives
			// Prop_Champ3Menu2_Type.
			for (NUMMENU = 0; NUMMENU <= 5; NUMMENU++) {
				MENUP = NUMMENU.ToString();
				// NBCARMAX gets 60 in both branches, so only NBCHAMPS differs between menu 0 and
				// the others.
				if (NUMMENU == 0) {
					NBCHAMPS = 2;
					NBCARMAX = 60;
				} else {
					NBCHAMPS = 5;
					NBCARMAX = 60;
				}
				for (N = 1; N <= NBCHAMPS; N++) {
					LIGNEP = N.ToString();
					// Default field labels are "ChampDem1"/"ChampDem2" for menu 0 and
					// "Champ1".."Champ5" elsewhere. This text is also the default prompt.
					if (NUMMENU == 0) {
						LIBCHAMP = "ChampDem"+LIGNEP;
					} else {
						LIBCHAMP = "Champ"+LIGNEP;
					}
					//
					LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type", 5, true, true, "Prop_Menu"+MENUP+"_FicExiste:0", "", "", "Texte ou Chiffres|Entier/Décimal|Choix Boutons|Choix Bulles|Signature", "Type", "", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "", LIBCHAMP, 1, 100);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Colonne", 1, true, true, "", "", "$6|0", "", "Libellé Colonne", "Libellé pour la visualisation en colonne|Si vide le nom de la colonne sera identique au Libellé du champ", "", 0, 100);
					// The sixth argument joins two conditions with "|": Type<3 or Type:5. Many
					// later entries join conditions with "|" and "&" in the same way.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Prompt", 1, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "$6|0", "", "Invite", "", LIBCHAMP, 0, 20);
					// Shown only for Type:1. Default "0" selects "Non" of two labels.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Masque", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "", "Non|Oui *", "Masquage", "Si Oui le champ affichera des *", "0", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Info", 1, true, true, "", "", "$6|0", "", "Mnémo de rappel", "Ce texte sera affiché devant le code dans les champs suivants si leur affichage du rappel est actif|Il sera suivi du libellé si une clef est active|Précédé de '!' Aucun rappel|'!!' ne rappeller que le code|'!!!' ne rappeller que le libellé", "", 0, 20);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Rappel", 3, true, true, "", "", "Inactif|Actif", "Inactif|Actif", "Affichage du Rappel", "Si trop d'objets figurent à l'écran|Désactivez cette fonctionnalité", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_SigActivation", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "", "Dans la séquence|En sortie de séquence|En sortie du Menu Principal", "Signature Activation", "La Signature peut être demandée hors séquence|Dans ce cas ne placez pas son appel dans la déclaration de séquence", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_SigOblig", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "", "Refusée|Acceptée", "Signature vide", "", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_SigSaisie", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "", "Sans|Avec", "Signataire", "Indiquez si vous souhaitez avoir la possibilité de saisir le nom d'un signataire|", "1", 0, 0);
					// The upper limit is NBCARMAX (60). The help text says 0 means input is
					// optional, matching the lower limit 0.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_NbCar_Min", 2, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "", "", "Nbre car Min", "0 si la saisie n'est pas obligatoire", "1", 0, NBCARMAX);
					// The help text is built at run time from the constants: with NBCARMAX 60 and
					// SIGMAX_NBCAR 40 it reads "Maxi=60|En cas de Signature le Maximum est de 40".
					// The default is the text "60" and the limits are 1 and 60.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_NbCar_Max", 2, true, true, "Prop_Menu"+MENUP+"_FicExiste:0", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "", "", "Nbre car Max", "Maxi="+NBCARMAX.ToString()+"|En cas de Signature le Maximum est de "+SIGMAX_NBCAR.ToString(), NBCARMAX.ToString(), 1, NBCARMAX);
					// Seven choice codes beginning with "$" line up one-to-one with seven labels,
					// from "Libre" to "0..9 A..Z a..z espace".
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ListeCarAutor", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "$6|$1|$3|$4|$5|$8|$9|", "Libre|0..9|A..Z|0..9 A..Z|0..9 A..Z espace|0..9 A..Z a..z|0..9 A..Z a..z espace|", "Caractères", "", "1", 0, 0);
					// Fields of menus 1..5 get an Idem property whose choices are "Inactif" plus
					// the other four fields of the same menu. A field is never offered itself.
					if (NUMMENU > 0) {
						switch (N) {
							case 1 :
								// For field 1 the codes are "0|2|3|4|5|". Code 0 pairs with
								// "Inactif" and each remaining code pairs with that field's label
								// key. For field 3 the case below gives "0|1|2|4|5|".
								LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Idem", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "0|2|3|4|5|", "Inactif|Prop_Champ2Menu"+MENUP+"_Libelle|Prop_Champ3Menu"+MENUP+"_Libelle|Prop_Champ4Menu"+MENUP+"_Libelle|Prop_Champ5Menu"+MENUP+"_Libelle|", "Refus si Idem", "", "1", 0, 0);
								break;
							case 2 :
								LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Idem", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "0|1|3|4|5|", "Inactif|Prop_Champ1Menu"+MENUP+"_Libelle|Prop_Champ3Menu"+MENUP+"_Libelle|Prop_Champ4Menu"+MENUP+"_Libelle|Prop_Champ5Menu"+MENUP+"_Libelle|", "Refus si Idem", "", "1", 0, 0);
								break;
							case 3 :
								LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Idem", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "0|1|2|4|5|", "Inactif|Prop_Champ1Menu"+MENUP+"_Libelle|Prop_Champ2Menu"+MENUP+"_Libelle|Prop_Champ4Menu"+MENUP+"_Libelle|Prop_Champ5Menu"+MENUP+"_Libelle|", "Refus si Idem", "", "1", 0, 0);
								break;
							case 4 :
								LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Idem", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "0|1|2|3|5|", "Inactif|Prop_Champ1Menu"+MENUP+"_Libelle|Prop_Champ2Menu"+MENUP+"_Libelle|Prop_Champ3Menu"+MENUP+"_Libelle|Prop_Champ5Menu"+MENUP+"_Libelle|", "Refus si Idem", "", "1", 0, 0);
								break;
							case 5 :
								LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Idem", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "0|1|2|3|4|", "Inactif|Prop_Champ1Menu"+MENUP+"_Libelle|Prop_Champ2Menu"+MENUP+"_Libelle|Prop_Champ3Menu"+MENUP+"_Libelle|Prop_Champ4Menu"+MENUP+"_Libelle|", "Refus si Idem", "", "1", 0, 0);
								break;
						}
					}
					// Numeric bounds for Type:2 fields. Min, max and default all allow 0..9999999.
					// The max has the FicExiste:0 fifth argument like Type, NbCar_Max and
					// NbDecimales.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Val_Min", 2, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2", "", "", "Valeur Min", "", "0", 0, 9999999);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Val_Max", 2, true, true, "Prop_Menu"+MENUP+"_FicExiste:0", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2", "", "", "Valeur Max", "Si vous avez 2 décimales|9999 autorisera 9999.99", "9999999", 0, 9999999);
					// Its sixth argument combines Type:2 "&" ValDefautActif:1. It depends on the
					// property defined on the next line.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ValDefaut", 2, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ValDefautActif:1", "", "", "Valeur par défaut", "", "1", 0, 9999999);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ValDefautActif", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2", "", "Inactive|Active", "Valeur par Défaut", "", "1", 0, 0);
					// Limits 0 and 3 match the "0 à 3" help text.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_NbDecimales", 2, true, true, "Prop_Menu"+MENUP+"_FicExiste:0", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2", "", "", "Décimales", "0 à 3", "0", 0, 3);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Majuscules", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "", "Non|Oui", "Forçage Majuscules", "", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_SaisieCab", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5", "", "Clavier seulement|Code barres ou Clavier", "Saisie", "", "1", 0, 0);
					// Gated on Type:1 and ClefLibelle>1. ClefLibelle's first label is "Aucune", so
					// its value must go past its first choice.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_AffListe", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefLibelle>1", "", "Saisie Simple|Liste et Saisie|Liste et Saisie sans Recherche|Liste Seule|Liste Seule sans Recherche", "Affichage", "En mode Liste le contenu du fichier Clef est affiché et sélectionnable|Si avec Recherche un bouton supplémentaire apparaît|Fonctionnel uniquement si le fichier Clef est en longueur Fixe et indexé", "1", 0, 0);
					// Combines AffListe:2, AffListe:4, Type:1 and ClefLibelle>1 with both "|" and
					// "&" in one string. How they group depends on the parser in Fproprietes.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_AffOuvre", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_AffListe:2|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_AffListe:4&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefLibelle>1", "", "Non|Oui|Oui si pas de pré-sélection", "Auto Recherche", "L'écran de recherche peut apparaître automatiquement à l'ouverture de la liste selon si un élément n'a pas déjà été sélectionné", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_CodeVis", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefLibelle>1&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_AffListe>1", "", "Non|Oui", "Colonne Code Visible", "En saisie Liste la colonne code est affichée si Oui (sauf si le champ est masqué avec *)", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_EchoLibelle", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefLibelle>1&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_AffListe>1", "", "Non|Oui", "Echo Libellé Visible", "En saisie Liste le Libellé est rappelé sous la Liste", "1", 0, 0);
					// Limits 0..5000. Its sixth argument is Type:5, or Type<3 together with
					// SaisieCab:1.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_DelaiLct", 2, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_SaisieCab:1", "", "", "Auto activation", "Si supérieur à 0 alors le lecteur est auto activé après 1 à 5000ms|Active aussi la détection de présence si terminé par 9 sur device MK", "0", 0, 5000);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Edition", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2", "", "Simple|Double|Double avec cumul|", "Edition", "En mode simple : la valeur précédente est dans la saisie|En mode Double : la valeur précédente est rappelée au dessus de la boîte de saisie|Si avec cumul : la saisie sera cumulée avec la valeur précédente en sortie", "1", 0, 0);
					// Choices are "Aucune" plus the eight import-key names. They resolve to the
					// Prop_FichierImportLib{n}_NomClef properties built in the import loop.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefLibelle", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "", "Aucune|Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef|", "Clef Libellé", "Sur Clef active dans le paramétrage Imports|Le Libellé sera recherché et affiché", "1", 0, 0);
					// Upper limit 1, and the default is empty.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefRechSep", 1, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "$6|0", "", "Clef Recherche Sep", "Vide par défaut|e:espace|Ex : vous avez saisi SMJK123-075 et - comme Clef Recherche Sep|La recherche sera SMJK123 (Utilisez ensuite Clef Recherche Début et NbCar)", "", 0, 1);
					// Fixed limits 1..60 rather than NBCARMAX. Per its help text, entering 2 for
					// input SMJK123 searches MJK123.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefRechDeb", 2, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "", "", "Clef Recherche Début", "Si vous avez saisi SMJK123 et vous souhaitez rechercher MJK123 : indiquez 2", "1", 1, 60);
					// Limits 0..60. Per its help text, start 2 with count 3 on SMJK123 searches
					// MJK, and 0 means to the end.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefRechNb", 2, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "", "", "Clef Recherche NbCar", "Si en Clef Recherche Début vous avez indiqué 2 et sur la saisie de SMJK123 vous souhaitez rechercher MJK : indiquez 3|( 0 : jusqu'à la fin )", "0", 0, 60);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefBis", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "", "Aucune|Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef|", "Clef Bis", "Sur Clef active en Imports l'entrée dans Clef Libellé sera recherchée dans Clef Bis si non trouvée", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefActualise", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "", "Non|Oui", "Clef Actualiser", "Si un libellé est trouvé sur une Clef active|la valeur de la saisie est actualisée par la valeur lue dans le fichier|Par Ex : votre saisie est 1 et la valeur dans le fichier est 000001", "0", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefObligatoire", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "", "Non|Oui|Demander confirmation|", "Clef Obligatoire", "Si Oui et la Clef n'est pas trouvée la saisie sera refusée", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefIntrouvable", 1, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "$6|0", "", "Clef non trouvée", "Message affiché si la Clef n'est pas trouvée|N'apparait pas s'il est vide|Utilisez le pipe pour insérer des sauts de ligne|Si commence par un ? le message est affiché avec un délai de 1s par ?", "", 0, 100);
					// Gated on ClefObligatoire:3, the value defined two lines up. That property
					// has three labels.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefObligPasse", 1, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefObligatoire:3", "$6|0", "", "Clef Passe", "Mot de Passe pour la confirmation sur Clef non trouvée|Non demandé si le mot de passe est vide", "", 0, 30);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ClefSaut", 1, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1", "$6|0", "", "Clef Saut", "Si la Clef est trouvée alors cette information sera inscrite dans le fichier pour le champ suivant en sautant celui-ci|Attention : Si la propriété liste de Sauts n'est pas vide elle est prioritaire sur Clef Saut|Si Négation précédez avec un !", "", 0, 0);
					// References Prop_ModeWedge, which is defined in the PropLst_Decodeur group
					// during CODE assembly. Two keys in this field list name a property from
					// another group.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_NumAutovalidation", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_SaisieCab:1&Prop_ModeWedge:1", "", "Le code est le champ courant|Le code est le champ suivant", "Autovalidation", "Ex: Art/Qté on a une Qté par défaut que l'on autovalide en lisant un code article|on Autovalide également ce code article pour revenir en Qté", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_NumAutoincrementation", 3, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_SaisieCab:1&Prop_ModeWedge:1", "Pas d'Autoincrémentation|Autoincrémentation", "", "Autoincrémentation", "Ex: Art/Qté chaque lecture du même code incrémente la quantité", "1", 0, 0);
					// Menu 0 fields appear in every menu's ordering lists. Their ValeurFixe
					// therefore gets a fifth argument joining all five menus:
					// "Prop_Menu1_FicExiste:0&Prop_Menu2_FicExiste:0&...&Prop_Menu5_FicExiste:0".
					if (NUMMENU == 0) {
						// Rebuilt from scratch for each menu 0 field because K = 1 assigns rather
						// than appends. Both fields get identical text.
						for (K = 1; K <= 5; K++) {
							if (K == 1) {
								FICEXISTE = "Prop_Menu"+K.ToString()+"_FicExiste:0";
							} else {
								FICEXISTE = FICEXISTE+"&Prop_Menu"+K.ToString()+"_FicExiste:0";
							}
						}
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ValeurFixe", 3, true, true, FICEXISTE, "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:3|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:4", "", "Non|Oui", "Champ de valeur fixe", "Tant qu'un fichier est présent ce champ conservera la même information|", "0", 0, 0);
					} else {
						// Menus 1..5 use only their own FicExiste:0 as the fifth argument.
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ValeurFixe", 3, true, true, "Prop_Menu"+MENUP+"_FicExiste:0", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:5|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:3|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:4", "", "Non|Oui", "Champ de valeur fixe", "Tant qu'un fichier est présent ce champ conservera la même information|", "0", 0, 0);
					}
					// The default "Oui%1+Non%0" holds two "label%value" pairs joined by "+". The
					// help text gives 9 choices as the maximum.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Choix", 1, true, true, "Prop_Menu"+MENUP+"_FicExiste:0", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:3|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:4", "$6|0", "", "Liste de Choix", "Liste de Choix%Valeur|séparés par des +|ex : 'Oui%1+Non%0'|9 choix maxi|La Valeur sera inscrite dans le fichier", "Oui%1+Non%0", 1, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Sauts", 1, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:1|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:3|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:4", "$6|0", "", "Liste de Sauts", "Liste de ValRech%ValRet|séparés par des +|ex : '1%ABC+2%'|Utilisez le pipe si plusieurs ValRech|Si la Valeur de sortie égale ValRech alors ValRet sera inscrit pour le champ suivant en sautant celui-ci|Si Négation précédez avec un !|ex : '!1%ABC'", "", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_ViderSaisiePrec", 3, true, true, "", "", "", "Afficher la valeur précédente|Ré-initialiser", "En entrant", "Lorsqu'il ne s'agit pas d'une reprise|La saisie précédente apparaît entièrement sélectionnée sauf si vous choisissez de la ré-initialiser|", "0", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_AjoutReprise", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2", "", "Valeur courante|Valeur courante + 1|Val courante + Val par défaut|", "Valeur de Reprise", "Rappel : La détection de reprise n'est effective que si vous avez déclaré un index|En Edition Double avec cumul la Valeur courante équivaut ici à 0 car elle sera rappelée au dessus", "1", 0, 0);
					// Menu 0 fields get no bipreprise or Doublon entries. The same NUMMENU > 0
					// test also gates Idem and the rule entries.
					if (NUMMENU > 0) {
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_bipreprise", 3, true, true, "", "", "", "Non|Oui", "Double Bip sur Reprise", "", "1", 0, 0);
					}
					if (NUMMENU > 0) {
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Doublon", 1, true, true, "", "", "$6|0", "", "Message Doublon", "Ce message sera affiché en cas de Doublon si vous les avez interdits en déclaration d'index|Si vide vous n'aurez que le bip d'erreur", "", 0, 100);
					}
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Commentaire", 1, true, true, "", "", "$6|0", "", "Commentaire", "Utilisez le pipe pour insérer des sauts de ligne", "", 0, 100);
					// Sixth argument "Type!3" uses "!" as its comparison. Other lines use ":", "<"
					// and ">".
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_BtnOk", 1, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type!3", "$6|0", "", "Bouton Ok", "Texte du Bouton Ok|Un ! permet de ne pas afficher le bouton|(sauf en Choix Bulles)", "Ok", 0, 50);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_BtnAnnuler", 1, true, true, "", "", "$6|0", "", "Bouton Annuler", "Texte du Bouton Annuler|Un ! ou un ? permet de ne pas afficher le bouton|Un ? affiche la croix de fermeture", "Annuler", 0, 50);
					// Gated on Type:2 and NbDecimales>0. Default "2" is the second of three
					// labels.
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_VidageFormatPoint", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type:2&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_NbDecimales>0", "", "Ne pas transmettre|Un Point(Natif)|Une virgule", "Vidage Séparateur Décimal", "Déterminer ici comment le séparateur des décimales sera transmis au vidage", "2", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_VidageBourrage", 5, true, true, "", "", "", "Aucun|Espaces devant|Espace derrière|Zéros devant|Zéros derrière", "Vidage Bourrage", "Le bourrage s'effectue au vidage sur le nombre de caractères maximal du champ ou sa valeur maximale (champ entier/décimal)", "1", 0, 0);
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_VidageCadre", 5, true, true, "", "", "", "Aucun|Guillemets", "Vidage Cadre", "Un encadrement peut-être réalisé sur ce champ au vidage", "1", 0, 0);
					// Rule binding exists only for menus 1..5. RegleMode's four labels start with
					// "Non Affecté", and the following entries test RegleMode:2, :3 and :4.
					if (NUMMENU > 0) {
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleMode", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3", "", "Non Affecté|Zone Primaire|Zone Secondaire|Mémorisation|", "Règle Mode", "", "1", 0, 0);
						// Nine codes "1".."9" line up with the nine zone-name keys in LISTEZONES.
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleZone", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleMode:2|Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleMode:3&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3", "1|2|3|4|5|6|7|8|9|", LISTEZONES, "Règle Zone", "Ce champ recevra le contenu d'une Zone d'un Code à barres lu", "1", 0, 0);
						// Its labels name Prop_Regle1..5_NomRegle, the keys defined by the rule
						// loop.
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleMemor", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleMode:4&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3", "1|2|3|4|5|6|7|8|9|", "Prop_Regle1_NomRegle|Prop_Regle2_NomRegle|Prop_Regle3_NomRegle|Prop_Regle4_NomRegle|Prop_Regle5_NomRegle|", "Règle Mémorisation", "Ce champ recevra le résultat déclaré en mémorisation pour la règle sélectionnée", "1", 0, 0);
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleAutovalidation", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleMode:3&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3", "", "Non sauf déjà saisi et idem|Autovalidation|Jamais", "Règle autovalidation", "Actif uniquement sur un champ secondaire|Si pas d'autovalidation le champ sera affiché pour confirmation", "2", 0, 0);
						LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleSautVide", 5, true, true, "", "Prop_Champ"+LIGNEP+"Menu"+MENUP+"_RegleMode:3&Prop_Champ"+LIGNEP+"Menu"+MENUP+"_Type<3", "", "Non|Oui", "Règle saut si Vide", "Actif uniquement sur un champ secondaire|Génère une saisie vide ou 0 si le champ n'a pas été affecté lors du traitement du champ primaire", "1", 0, 0);
					}
					//
					switch (NUMMENU) {
						case 0 :
							switch (N) {
								case 1 : LIGNE0_Champ1 = LIGNE; break;
								case 2 : LIGNE0_Champ2 = LIGNE; break;
							}
							break;
						case 1 :
							switch (N) {
								case 1 : LIGNE1_Champ1 = LIGNE; break;
								case 2 : LIGNE1_Champ2 = LIGNE; break;
								case 3 : LIGNE1_Champ3 = LIGNE; break;
								case 4 : LIGNE1_Champ4 = LIGNE; break;
								case 5 : LIGNE1_Champ5 = LIGNE; break;
							}
							break;
						case 2 :
							switch (N) {
								case 1 : LIGNE2_Champ1 = LIGNE; break;
								case 2 : LIGNE2_Champ2 = LIGNE; break;
								case 3 : LIGNE2_Champ3 = LIGNE; break;
								case 4 : LIGNE2_Champ4 = LIGNE; break;
								case 5 : LIGNE2_Champ5 = LIGNE; break;
							}
							break;
						case 3 :
							switch (N) {
								case 1 : LIGNE3_Champ1 = LIGNE; break;
								case 2 : LIGNE3_Champ2 = LIGNE; break;
								case 3 : LIGNE3_Champ3 = LIGNE; break;
								case 4 : LIGNE3_Champ4 = LIGNE; break;
								case 5 : LIGNE3_Champ5 = LIGNE; break;
							}
							break;
						case 4 :
							switch (N) {
								case 1 : LIGNE4_Champ1 = LIGNE; break;
								case 2 : LIGNE4_Champ2 = LIGNE; break;
								case 3 : LIGNE4_Champ3 = LIGNE; break;
								case 4 : LIGNE4_Champ4 = LIGNE; break;
								case 5 : LIGNE4_Champ5 = LIGNE; break;
							}
							break;
						case 5 :
							switch (N) {
								case 1 : LIGNE5_Champ1 = LIGNE; break;
								case 2 : LIGNE5_Champ2 = LIGNE; break;
								case 3 : LIGNE5_Champ3 = LIGNE; break;
								case 4 : LIGNE5_Champ4 = LIGNE; break;
								case 5 : LIGNE5_Champ5 = LIGNE; break;
							}
							break;
					}
					//
				}
			}
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_NomFic", 1, true, true, "", "", "$6|0", "", "Nom Fichier", "Utilisez les ? pour donner la date de vidage à votre fichier|Ex : ?S?A_?M_?J_Inv.txt sera vidé en 2010_11_16_Inv.txt|?S:20 ?A:Année ?M:Mois ?J:Jour|?h:heure   ?m:minute  ?s:sec||Champs des Ecrans Communs|%1C% %1L% %2C% %2L%", "StockInPDA"+LIGNEP+".Txt", 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_NomRep", 1, true, true, "", "", "$6|0", "", "Nom Répertoire", "", "C:\\Portable\\Decharge", 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_ValeurMenu", 1, true, true, "", "", "$6|0", "", "Cte Valeur Menu", "", LIGNEP, 1, 0);
				// Two formats. ExcelMode is gated on Format:2, while Separateur and FinDeLigne are
				// gated on Format:1.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_Format", 5, true, true, "", "", "", "Texte|Excel Natif Xls", "Format Vidage", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_ExcelMode", 5, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_Format:2", "", "Excel 2000 et moins|Excel après 2000", "Mode Excel", "", "2", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_Separateur", 5, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_Format:1", "", "Aucun (Longueur fixe)|Virgule|Point-Virgule|Tabulation", "Séparateur de champ", "", "2", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_FinDeLigne", 5, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_Format:1", "", "Aucun (Longueur fixe)|Cr Lf|Lf (Unix)", "Fin de ligne", "", "2", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_LigEntete", 1, true, true, "", "", "$6|0", "", "Ligne d'Entête", "Information libre inscrite si non vide au début du fichier|Le Pipe inscrira un séparateur de champ s'il est défini ou une colonne si format Excel", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_LigFin", 1, true, true, "", "", "$6|0", "", "Ligne de Fin", "Information libre inscrite si non vide en fin de fichier|Le Pipe inscrira un séparateur de champ s'il est défini ou une colonne si format Excel", "", 0, 0);
				// Defaults "SAMJhms" and, on the next line, "hms". The help text documents the
				// letter codes.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_FormatDateA", 1, true, true, "", "", "$6|0", "", "Date/Heure Saisie", "Si vide : SAMJhms par défaut|S:20 A:Année  M:Mois  J:Jour|h:heure  m:mn  s:sec  i:0.1sec|U:SAMJhmsi en base 36 sur 7 car 0..9 et A..Z|Le Pipe inscrira un séparateur de champ s'il est défini|Les autres lettres seront écrites telles que", "SAMJhms", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_FormatDateB", 1, true, true, "", "", "$6|0", "", "Date/Heure Saisie Bis", "Si vide : hms par défaut|S:20 A:Année  M:Mois  J:Jour|h:heure  m:mn  s:sec  i:0.1sec|U:SAMJhmsi en base 36 sur 7 car 0..9 et A..Z|Le Pipe inscrira un séparateur de champ s'il est défini|Les autres lettres seront écrites telles que", "hms", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_ChampConstantA", 1, true, true, "", "", "$6|0", "", "Cte Texte", "Information constante|Le Pipe inscrira un séparateur de champ s'il est défini", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_ChampConstantB", 1, true, true, "", "", "$6|0", "", "Cte Texte Bis", "Information constante|Le Pipe inscrira un séparateur de champ s'il est défini", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_ChampDate", 1, true, true, "", "", "$6|0", "", "Cte Date/Heure Vidage", "S:20  A:Année  M:Mois  J:Jour|D:Lun..Dim  N:1..7  C:3 de 2013|h:heure m:mn s:sec B:heure A..Z|w:Semaine 01..53  W:SAw|L:Mois A à M  T:001..366|Le Pipe inscrira un séparateur de champ s'il est défini|Les autres lettres seront écrites telles que", "JMA", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_Increment", 5, true, true, "", "", "", "Non formaté|Sur 3 chiffres|Sur 4 chiffres|Sur 5 chiffres|Sur 6 chiffres", "Incrément", "Ex: 34 ème ligne sur 5 chiffres|00034", "5", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_PrefixeIncrement", 1, true, true, "", "", "$6|0", "", "Préfixe incrément", "Précèdera l'incrément", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_SuffixeIncrement", 1, true, true, "", "", "$6|0", "", "Suffixe incrément", "Suivra l'incrément", "", 0, 0);
				// These four lists are reassigned on every iteration, but their contents do not
				// depend on N.
				LISTELIB1 = "Prop_FichierImportLib1_NomClef Libellé|Prop_FichierImportLib2_NomClef Libellé|Prop_FichierImportLib3_NomClef Libellé|Prop_FichierImportLib4_NomClef Libellé|Prop_FichierImportLib5_NomClef Libellé|";
				LISTEANX1 = "Prop_FichierImportLib1_NomClef Annexe|Prop_FichierImportLib2_NomClef Annexe|Prop_FichierImportLib3_NomClef Annexe|Prop_FichierImportLib4_NomClef Annexe|Prop_FichierImportLib5_NomClef Annexe|";
				LISTELIB2 = "Prop_FichierImportLib6_NomClef Libellé|Prop_FichierImportLib7_NomClef Libellé|Prop_FichierImportLib8_NomClef Libellé|";
				LISTEANX2 = "Prop_FichierImportLib6_NomClef Annexe|Prop_FichierImportLib7_NomClef Annexe|Prop_FichierImportLib8_NomClef Annexe|";
				// The choices list 14 fixed items, then LISTELIB1 (5), LISTEANX1 (5), LISTELIB2
				// (3) and LISTEANX2 (3), 30 in all. The default carries 30 pairs. Items 1..9 (the
				// date, menu constant, two menu 0 fields and this menu's five fields) keep their
				// rank, and items 10..30 get 0. Adding an item means extending both strings.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_OrdreVidage", 7, true, true, "", "", "", "Date/Heure Saisie|Cte Valeur Menu|Prop_Champ1Menu0_Libelle|Prop_Champ2Menu0_Libelle|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|"+"Date/Heure Saisie Bis|Cte Texte|Cte Texte Bis|Cte Date/Heure Vidage|Incrément|"+LISTELIB1+LISTEANX1+LISTELIB2+LISTEANX2, "Ordre de Transmission", "0 pour Inactif si Non transmis", "1%1|2%2|3%3|4%4|5%5|6%6|7%7|8%8|9%9|10%0|11%0|12%0|13%0|14%0|15%0|16%0|17%0|18%0|19%0|20%0|21%0|22%0|23%0|24%0|25%0|26%0|27%0|28%0|29%0|30%0|", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_TriDateHeure", 3, true, true, "", "", "", "Selon l'Index interne|Selon l'heure des saisies", "Ordre des lignes", "Si vous avez défini un index interne l'ordre des lignes peut ne plus être fonction de l'heure de vos saisies", "0", 0, 0);
				// Three labels, default "1". FicMsg on the next line is gated on FicExiste:2.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_FicExiste", 5, true, true, "", "", "", "Ajout|Refus si existant|Nouveau", "Mode vidage", "En Ajout les lignes sont ajoutées à la fin si le fichier existe|En Nouveau le fichier est remplacé", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_FicMsg", 1, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_FicExiste:2", "$6|0", "", "Msg de Refus", "Motif libre de refus si le fichier existe", "", 0, 0);
				//
				switch (N) {
					case 1 : LIGNE1_Vidage = LIGNE; break;
					case 2 : LIGNE2_Vidage = LIGNE; break;
					case 3 : LIGNE3_Vidage = LIGNE; break;
					case 4 : LIGNE4_Vidage = LIGNE; break;
					case 5 : LIGNE5_Vidage = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"_Debut", 5, true, true, "", "", "1|2|3|4|5|", "Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Sur Début", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"_Enregistrer", 5, true, true, "", "", "1|2|3|4|5|M|", "Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|Menu|", "Sur Enregistrer", "", "1", 0, 0);
				// For each field, Enter offers "E"/"Enregistrer" plus the other four fields, and
				// Esc offers "M"/"Menu" plus the other four. For field 1 Enter the codes are
				// "E|2|3|4|5|".
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ1_Enter", 5, true, true, "", "", "E|2|3|4|5|", "Enregistrer|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ1Menu"+LIGNEP+"_Libelle Enter", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ1_Esc", 5, true, true, "", "", "M|2|3|4|5|", "Menu|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ1Menu"+LIGNEP+"_Libelle Esc", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ2_Enter", 5, true, true, "", "", "E|1|3|4|5|", "Enregistrer|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ2Menu"+LIGNEP+"_Libelle Enter", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ2_Esc", 5, true, true, "", "", "M|1|3|4|5|", "Menu|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ2Menu"+LIGNEP+"_Libelle Esc", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ3_Enter", 5, true, true, "", "", "E|1|2|4|5|", "Enregistrer|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ3Menu"+LIGNEP+"_Libelle Enter", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ3_Esc", 5, true, true, "", "", "M|1|2|4|5|", "Menu|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ3Menu"+LIGNEP+"_Libelle Esc", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ4_Enter", 5, true, true, "", "", "E|1|2|3|5|", "Enregistrer|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ4Menu"+LIGNEP+"_Libelle Enter", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ4_Esc", 5, true, true, "", "", "M|1|2|3|5|", "Menu|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Prop_Champ4Menu"+LIGNEP+"_Libelle Esc", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ5_Enter", 5, true, true, "", "", "E|1|2|3|4|", "Enregistrer|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|", "Prop_Champ5Menu"+LIGNEP+"_Libelle Enter", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu"+LIGNEP+"Champ5_Esc", 5, true, true, "", "", "M|1|2|3|4|", "Menu|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|", "Prop_Champ5Menu"+LIGNEP+"_Libelle Esc", "", "1", 0, 0);
				//
				switch (N) {
					case 1 : LIGNE1_Sequence = LIGNE; break;
					case 2 : LIGNE2_Sequence = LIGNE; break;
					case 3 : LIGNE3_Sequence = LIGNE; break;
					case 4 : LIGNE4_Sequence = LIGNE; break;
					case 5 : LIGNE5_Sequence = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu"+LIGNEP+"_IndexActif", 3, true, true, "Prop_Menu"+LIGNEP+"_FicExiste:0", "", "", "Non|Oui", "Index Actif", "", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu"+LIGNEP+"_Doublon", 3, true, true, "Prop_Menu"+LIGNEP+"_FicExiste:0", "", "", "Non|Oui", "Doublons Interdits", "", "0", 0, 0);
				// Same seven labels as VisuOrdre (two menu 0 fields and five menu fields), but
				// with an empty default.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu"+LIGNEP+"_Index", 7, true, true, "Prop_Menu"+LIGNEP+"_FicExiste:0", "", "", "Prop_Champ1Menu0_Libelle|Prop_Champ2Menu0_Libelle|Prop_Champ1Menu"+LIGNEP+"_Libelle|Prop_Champ2Menu"+LIGNEP+"_Libelle|Prop_Champ3Menu"+LIGNEP+"_Libelle|Prop_Champ4Menu"+LIGNEP+"_Libelle|Prop_Champ5Menu"+LIGNEP+"_Libelle|", "Index du fichier Interne", "0 : Inactive un champ", "", 0, 0);
				// Both flags are false and the default is "StockInPDA_Data" + number + ".Dat",
				// e.g. StockInPDA_Data1.Dat.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu"+LIGNEP+"_NomFic", 1, false, false, "", "", "", "", "Nom Fichier", "", "StockInPDA_Data"+LIGNEP+".Dat", 0, 0);
				// The directory entry is added only when fgeneral.TPPDA() returns true, with
				// FDeclar.VG_GRepDat as its default. Otherwise the fragment ends at NomFic.
				if (fgeneral.Units.fgeneral.TPPDA()) {
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu"+LIGNEP+"_NomRep", 1, false, false, "", "", "", "", "Nom Répertoire", "", FDeclar.Units.FDeclar.VG_GRepDat, 0, 0);
				}
				//
				switch (N) {
					case 1 : LIGNE1_Interne = LIGNE; break;
					case 2 : LIGNE2_Interne = LIGNE; break;
					case 3 : LIGNE3_Interne = LIGNE; break;
					case 4 : LIGNE4_Interne = LIGNE; break;
					case 5 : LIGNE5_Interne = LIGNE; break;
				}
				//
			}
			//
			for (NUMMENU = 1; NUMMENU <= 5; NUMMENU++) {
				switch (NUMMENU) {
					case 1 : MENUP = "A"; break;
					case 2 : MENUP = "B"; break;
					case 3 : MENUP = "C"; break;
					case 4 : MENUP = "D"; break;
					default : MENUP = "E"; break;
				}
				// Cleared explicitly because every call in the inner loop appends.
				LIGNE = "";
				for (N = 1; N <= 9; N++) {
					LIGNEP = N.ToString();
					// Nine entries per letter (Prop_MenuA_Opt1..Opt9), 45 in all. Each has both
					// flags false, no labels and default "0".
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu"+MENUP+"_Opt"+LIGNEP, 1, false, false, "", "", "", "", "", "", "0", 0, 0);
				}
				//
				switch (NUMMENU) {
					case 1 : LIGNEA_Opt = LIGNE; break;
					case 2 : LIGNEB_Opt = LIGNE; break;
					case 3 : LIGNEC_Opt = LIGNE; break;
					case 4 : LIGNED_Opt = LIGNE; break;
					case 5 : LIGNEE_Opt = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 8; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_NomClef", 1, true, true, "", "", "$6|0", "", "Nom de la Clef", "Permettra de lier ce Nom à un champ de saisie", "ImpClef"+LIGNEP, 1, 20);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_Actif", 3, true, true, "", "", "", "Non|Oui", "Clef Active", "", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_Exclus", 3, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_Actif:1", "", "Non|Oui", "Exclure en Config", "Exclus l'Import du fichier en Configuration pour la réserver dans un Import Utilisateur", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_NomFic", 1, true, true, "", "", "$6|0", "", "Nom Fichier", "Si le Nom comporte deux %|Ex: DIR%SITE%.Txt une boîte avec l'invite SITE sera affichée et votre saisie remplacera %SITE%||Champs des Ecrans Communs|%1C% %1L% %2C% %2L%", "ImpClef"+LIGNEP+".Txt", 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_NomRep", 1, true, true, "", "", "$6|0", "", "Nom Répertoire", "Combinaison possible avec les Champs des Ecrans Communs|%1C% %1L% %2C% %2L%", "C:\\Portable\\Charge", 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_AutoSupp", 5, true, true, "", "", "", "Oui|Non", "Auto Suppression", "Suppression du fichier importé si son nom ou son répertoire du fichier contient un champ commun et que celui-ci a changé", "1", 0, 0);
				// Two labels with default "1". The fixed-position entries below test TypeFic:0 and
				// the separated-field entries test TypeFic:1.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_TypeFic", 3, true, true, "", "", "", "Longueur Fixe|Longueur Variable", "Type de Fichier", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_Dichot", 3, true, true, "", "", "", "Non|Oui", "Indexé", "Il n'est pas conseillé d'utiliser des fichiers non indexés sauf s'ils n'ont que quelques lignes", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ClefBourrage", 5, true, true, "", "", "", "Espaces derrière|Zeros devant", "Bourrage Recherche", "Bourrage à effectuer sur la clef pour les recherches", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_AnnexeActif", 3, true, true, "", "", "", "Non|Oui", "Annexe Active", "Le champ Annexe permet de dévider un champ Supplémentaire autre que le Libellé|Ou|d'utiliser ce champ comme libellé|", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_AnnexeLibelle", 3, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "Non|Oui", "Annexe Libellé", "Utiliser ce champ comme Libellé dans une Clef Bis si code non trouvé dans la Clef Principale|", "0", 0, 0);
				// Fixed-layout entries (line length, key, label and annex positions and lengths)
				// have limits 1..1000. The annex pair additionally needs AnnexeActif:1.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_LgEnreg", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0", "", "", "Longueur Ligne", "Nombre de caractères dans une ligne du Fichier y compris les caractères de fin de ligne s'ils existent", "1", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ClefPos", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0", "", "", "Clef Position", "Position de la Clef", "1", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ClefLg", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0", "", "", "Clef Longueur", "Nombre de caractères de la Clef", "1", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_LibellePos", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0", "", "", "Libellé Position", "Position du Libellé", "1", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_LibelleLg", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0", "", "", "Libellé Longueur", "Nombre de caractères du Libellé", "1", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_AnnexePos", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "", "Annexe Position", "Position de l'Annexe", "1", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_AnnexeLg", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "", "Annexe Longueur", "Nombre de caractères de l'Annexe", "1", 1, 1000);
				// Conversion entries apply to TypeFic:0. The ones after this also require
				// ConvTypeFic:2.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ConvTypeFic", 5, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0", "", "Non|Oui Longueur Variable", "Conversion sur Import", "Si le fichier Importé n'est pas de Longueur Fixe une conversion sera réalisée lors de l'Import", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ConvSeparateur", 5, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_ConvTypeFic:2", "", "Virgule|Point-Virgule|Tabulation", "Conversion Sep champ", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ConvClefPosNum", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_ConvTypeFic:2", "", "", "Conversion Clef Position", "Position de la Clef", "1", 1, 1000);
				// Conversion position defaults are 1 for the key, 2 for the label and 3 for the
				// annex. The TypeFic:1 position entries below use the same defaults.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ConvLibellePosNum", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_ConvTypeFic:2", "", "", "Conversion Libellé Position", "Position du Libellé", "2", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ConvAnnexePosNum", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_ConvTypeFic:2&Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "", "Conversion Annexe Position", "Position de l'Annexe", "3", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ConvTri", 3, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_ConvTypeFic:2", "", "Non|Oui", "Conversion Tri sur Index", "Après Conversion le fichier peut-être trié sur la Clef|A éviter si la taille du fichier est trop importante", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ConvSupDoublons", 3, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:0&Prop_FichierImportLib"+LIGNEP+"_ConvTypeFic:2", "", "Non|Oui", "Conversion Supp Doublons Index", "Après Conversion avec ou sans tri une suppression des doublons d'index peut être réalisée|A éviter si la taille du fichier est trop importante", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_Separateur", 5, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:1", "", "Virgule|Point-Virgule|Tabulation", "Séparateur de champ", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_ClefPosNum", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:1", "", "", "Clef Position", "Position de la Clef", "1", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_LibellePosNum", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:1", "", "", "Libellé Position", "Position du Libellé", "2", 1, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_AnnexePosNum", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_TypeFic:1&Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "", "Annexe Position", "Position de l'Annexe", "3", 1, 1000);
				// Limits 0..1000. VidageBourrage below is gated on VidageLg>0, and the annex
				// counterparts on VidageALg>0 with AnnexeActif:1.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageLg", 2, true, true, "", "", "", "", "Vidage Libellé Longueur", "Nbre de caractères du libellé si utilisé en vidage|0 indique de conserver la longueur du libellé du fichier d'import", "0", 0, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageSupCar", 6, true, true, "", "", "", "Sup Espaces devant|Sup Espaces derrière|Sup 0 devant|Sup 0 derrière", "Vidage Libellé Sup Car", "Suppression de zéros ou d'espaces sur le libellé importé", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageBourrage", 5, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_VidageLg>0", "", "Espaces devant|Espace derrière|Zéros devant|Zéros derrière", "Vidage Libellé Bourrage", "Le bourrage s'effectue sur la longueur en vidage (le champ sera tronqué si plus long)", "2", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageCadre", 5, true, true, "", "", "", "Aucun|Guillemets", "Vidage Libellé Cadre", "Un encadrement peut-être réalisé sur le libellé au vidage", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageALg", 2, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "", "Vidage Annexe Longueur", "Nbre de caractères de l'Annexe si utilisé en vidage|0 indique de conserver la longueur de l'Annexe du fichier d'import", "0", 0, 1000);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageASupCar", 6, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "Sup Espaces devant|Sup Espaces derrière|Sup 0 devant|Sup 0 derrière", "Vidage Annexe Sup Car", "Suppression de zéros ou d'espaces sur l'Annexe importée", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageABourrage", 5, true, true, "", "Prop_FichierImportLib"+LIGNEP+"_VidageALg>0&Prop_FichierImportLib"+LIGNEP+"_AnnexeActif:1", "", "Espaces devant|Espace derrière|Zéros devant|Zéros derrière", "Vidage Annexe Bourrage", "Le bourrage s'effectue sur la longueur en vidage (le champ sera tronqué si plus long)", "2", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierImportLib"+LIGNEP+"_VidageACadre", 5, true, true, "", "", "", "Aucun|Guillemets", "Vidage Annexe Cadre", "Un encadrement peut-être réalisé sur l'annexe au vidage", "1", 0, 0);
				//
				switch (N) {
					case 1 : LIGNE1_Import = LIGNE; break;
					case 2 : LIGNE2_Import = LIGNE; break;
					case 3 : LIGNE3_Import = LIGNE; break;
					case 4 : LIGNE4_Import = LIGNE; break;
					case 5 : LIGNE5_Import = LIGNE; break;
					case 6 : LIGNE6_Import = LIGNE; break;
					case 7 : LIGNE7_Import = LIGNE; break;
					case 8 : LIGNE8_Import = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraite"+LIGNEP+"_Actif", 3, true, true, "", "", "", "Non|Oui", "Executable Actif", "", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraite"+LIGNEP+"_NomFic", 1, true, true, "", "", "$6|0", "", "Nom Executable", "Programme de re-construction du fichier de vidage", "StockInPDA_Vidage.Exe", 1, 0);
				// The help text embeds fgeneral.NOMEXE() at run time.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraite"+LIGNEP+"_NomRep", 1, true, true, "", "", "$6|0", "", "Rep Executable", "Si vide il s'agit du répertoire où se trouve "+fgeneral.Units.fgeneral.NOMEXE(), "", 1, 0);
				// The default parameter text is the menu number itself.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraite"+LIGNEP+"_Parametres", 1, true, true, "", "", "$6|0", "", "Paramètres", "Séparez vos paramètres par des espaces|L'executable sera lancé avec les paramètres suivants :|Répertoire Fichier de Vidage|Nom Fichier de Vidage|Nom Fichier Erreur|Ces Paramètres", LIGNEP, 0, 0);
				//
				switch (N) {
					case 1 : LIGNE1_Traite = LIGNE; break;
					case 2 : LIGNE2_Traite = LIGNE; break;
					case 3 : LIGNE3_Traite = LIGNE; break;
					case 4 : LIGNE4_Traite = LIGNE; break;
					case 5 : LIGNE5_Traite = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Regle"+LIGNEP+"_NomRegle", 1, true, true, "", "", "$6|0", "", "Nom de la Règle", "", "Règle"+LIGNEP, 1, 20);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Regle"+LIGNEP+"_Actif", 3, true, true, "", "", "", "Non|Oui", "Règle Active", "", "0", 0, 0);
				// Three labels. SepZones on the next line is gated on Identification:3.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Regle"+LIGNEP+"_Identification", 5, true, true, "", "", "", "Aucune (Lg fixe des Zones)|Par Descripteur|Par Séparateur de Zone", "Id des Zones", "Si 'Par Descripteur' le séparateur de Groupe GS de l'EAN 128 est automatiquement géré", "1", 0, 0);
				// Default "|" with limits 1..1. The help text names letters p and v for semicolon
				// and comma.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Regle"+LIGNEP+"_SepZones", 1, true, true, "", "Prop_Regle"+LIGNEP+"_Identification:3", "$6|0", "", "Séparateur de Zones", "Un caractère||p : point-virgule|v : virgule", "|", 1, 1);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Regle"+LIGNEP+"_ModeMemor", 5, true, true, "", "", "", "Code lu|Zones mémorisées", "Mémorisation", "Concernera l'affectation d'un champ dont le Mode de la Règle est déclaré 'Mémorisation'|L'Option Zones mémorisées concerne les Zones dont le paramètre 'A Memoriser' est actif", "1", 0, 0);
				// Gated on ModeMemor!1, the same "!" form as Type!3.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Regle"+LIGNEP+"_SepMemor", 1, true, true, "", "Prop_Regle"+LIGNEP+"_ModeMemor!1", "$6|0", "", "Séparateur de mémorisation", "Un caractère ou Vide|Point-virgule ou virgule non acceptés|Si vide les Zones à mémoriser utiliseront leur Identificateur natif", "|", 0, 1);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Regle"+LIGNEP+"_TraiteMsg", 3, true, true, "", "", "", "Non|Oui", "Affiche Msg Err", "Affiche un Message en cas d'erreur sur le traitement de la Régle lors de la lecture d'un Code à barres|Sur Non il n'y aura que des bips d'erreur", "1", 0, 0);
				//
				switch (N) {
					case 1 : LIGNE1_Regle = LIGNE; break;
					case 2 : LIGNE2_Regle = LIGNE; break;
					case 3 : LIGNE3_Regle = LIGNE; break;
					case 4 : LIGNE4_Regle = LIGNE; break;
					case 5 : LIGNE5_Regle = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 9; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_NomZone", 1, true, true, "", "", "$6|0", "", "Nom de la Zone", "Ce nom est utilisé ensuite pour l'association de cette Zone à un champ de saisie", "Zone"+LIGNEP, 1, 20);
				// Its labels are "Aucune" followed by the five rule-name keys from the rule loop.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_NomRegle", 5, true, true, "", "", "0|1|2|3|4|5|6|7|8|", "Aucune|Prop_Regle1_NomRegle|Prop_Regle2_NomRegle|Prop_Regle3_NomRegle|Prop_Regle4_NomRegle|Prop_Regle5_NomRegle|", "Affecté à la Règle", "", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_Descripteur", 1, true, true, "", "", "$6|0", "", "Descripteur", "Caractère(s) qui identifie(nt) le début d'une Zone dans le Code à barres|Actif uniquement si l'Attribut d'Id des Zones de la règle est 'Par Descripteur'|ex: 01 pour SS14 en EAN128", "", 0, 20);
				// Length, extraction start and extraction count use NBCARMAX, still 60 here, as
				// their upper limit.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_NbreCar", 2, true, true, "", "", "", "", "Nbre de car de la Zone", "0 indique une longueur variable|Ignoré si l'Attribut d'Id des Zones de la règle est 'Par Séparateur'|Caractère(s) du descripteur exclus|", "0", 0, NBCARMAX);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_Requise", 3, true, true, "", "", "", "Non|Oui", "Obligatoire", "Si le Mode de la Régle d'un champ est déclaré 'Primaire' alors un contrôle s'effectue sur les Zones déclarées obligatoires", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_AMemoriser", 3, true, true, "", "", "", "Non|Oui", "A mémoriser", "Permet de concaténer cette Zone avec d'autres Zones vers un champ de saisie", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_ExtPosDeb", 2, true, true, "", "", "", "", "Extraction Position", "0 si aucune Extraction|Permet d'extraire une partie de la zone|Actif si le Mode de la Régle d'un champ est déclaré 'Primaire' ou 'Secondaire'", "0", 0, NBCARMAX);
				// Gated on ExtPosDeb!0, the property from the previous line.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_RegleDef"+LIGNEP+"_ExtNbcar", 2, true, true, "", "Prop_RegleDef"+LIGNEP+"_ExtPosDeb!0", "", "", "Extraction Nbre de car", "0 si jusqu'à la fin de la zone", "0", 0, NBCARMAX);
				//
				switch (N) {
					case 1 : LIGNE1_Zone = LIGNE; break;
					case 2 : LIGNE2_Zone = LIGNE; break;
					case 3 : LIGNE3_Zone = LIGNE; break;
					case 4 : LIGNE4_Zone = LIGNE; break;
					case 5 : LIGNE5_Zone = LIGNE; break;
					case 6 : LIGNE6_Zone = LIGNE; break;
					case 7 : LIGNE7_Zone = LIGNE; break;
					case 8 : LIGNE8_Zone = LIGNE; break;
					case 9 : LIGNE9_Zone = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec"+LIGNEP+"_Actif", 3, true, true, "", "", "", "Non|Oui", "Executable Actif", "", "0", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec"+LIGNEP+"_NomFic", 1, true, true, "", "", "$6|0", "", "Nom Executable", "Programme à exécuter sur le PC après le vidage", "", 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec"+LIGNEP+"_NomRep", 1, true, true, "", "", "$6|0", "", "Rep Executable", "Répertoire de l'exécutable", "", 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec"+LIGNEP+"_TravailRep", 1, true, true, "", "", "$6|0", "", "Rep de travail", "Répertoire de travail|Si vide sera le répertoire d'éxécution", "", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec"+LIGNEP+"_Parametres", 1, true, true, "", "", "$6|0", "", "Paramètres", "%R correspond au répertoire de vidage|%N correspond au Nom du fichier de vidage", "", 0, 0);
				// Kind 6 with two labels and an empty default.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec"+LIGNEP+"_Consignes", 6, true, true, "", "", "", "Minimiser|Attendre la fin", "Consignes", "Consignes de lancement", "", 0, 0);
				//
				switch (N) {
					case 1 : LIGNE1_Exec = LIGNE; break;
					case 2 : LIGNE2_Exec = LIGNE; break;
					case 3 : LIGNE3_Exec = LIGNE; break;
					case 4 : LIGNE4_Exec = LIGNE; break;
					case 5 : LIGNE5_Exec = LIGNE; break;
				}
				//
			}
			//
			for (N = 1; N <= 5; N++) {
				LIGNEP = N.ToString();
				//
				LIGNE = Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_VidSigType", 5, true, true, "", "", "", "Dans le champ Signature|En haut de fichier", "Signatures Position", "Si en Haut de fichier toutes les Images sont inscrites sur des lignes contenant |Identifiant-Date Signature-Image|(Inactif en vidage Excel)", "1", 0, 0);
				// VidSigMode depends on VidSigType:1. The four entries after it depend on
				// VidSigType:2.
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_VidSigMode", 5, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_VidSigType:1", "", "Répéter|Ne pas répéter", "Image répetition", "Indique si on doit répéter l'Image si elle a déjà été inscrite dans le fichier de vidage", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_VidSigInfos", 1, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_VidSigType:2", "$6|0", "", "Image Identifiant", "Champ d'identification Obligatoire inscrit devant chaque ligne Image|Le Pipe inscrira un séparateur de champ s'il est défini", "SIG"+LIGNEP, 1, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_VidSigCadreImg", 5, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_VidSigType:2", "", "Aucun|Guillemets", "Image Cadre", "Encadrement de l'Image de la Signature au vidage", "1", 0, 0);
				// The help text embeds TXTMAX_SIGMAX_LG at run time, so it reads "... sur 2100
				// car".
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_VidSigBourrageImg", 5, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_VidSigType:2", "", "Aucun|Espaces devant|Espace derrière|Zéros devant|Zéros derrière", "Image Bourrage", "Le bourrage de l'image de la signature est sur "+TXTMAX_SIGMAX_LG.ToString()+" car", "1", 0, 0);
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_VidSigCadreDate", 5, true, true, "", "Prop_FichierVidageMenu"+LIGNEP+"_VidSigType:2", "", "Aucun|Guillemets", "Date Cadre", "Encadrement de la Date de Signature au Vidage", "1", 0, 0);
				// Hidden file-name entry (both flags false) with default "StockInPDA_Sig" + number
				// + ".Dat".
				LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu"+LIGNEP+"_NomFicSig", 1, false, false, "", "", "", "", "Nom Fichier", "", "StockInPDA_Sig"+LIGNEP+".Dat", 0, 0);
				// As in the internal file loop, a directory entry is added only when TPPDA() is
				// true. Its key uses the Prop_FichierInterneMenu prefix with the _NomRepSig
				// suffix.
				if (fgeneral.Units.fgeneral.TPPDA()) {
					LIGNE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu"+LIGNEP+"_NomRepSig", 1, false, false, "", "", "", "", "Nom Répertoire", "", FDeclar.Units.FDeclar.VG_GRepDat, 0, 0);
				}
				//
				switch (N) {
					case 1 : LIGNE1_VidageSig = LIGNE; break;
					case 2 : LIGNE2_VidageSig = LIGNE; break;
					case 3 : LIGNE3_VidageSig = LIGNE; break;
					case 4 : LIGNE4_VidageSig = LIGNE; break;
					case 5 : LIGNE5_VidageSig = LIGNE; break;
				}
				//
			}
			//
			CODE = Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Menu0", "", 0);
			// Hidden entries (both flags false, no caption). They include Prop_MenuA..G_Libelle
			// and _Num for seven letters, while the options loop builds only A..E.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu0_NbMenus", 2, false, false, "", "", "", "", "", "", "0", 0, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu0_Demarrage", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu0_Escape", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuA_Libelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuB_Libelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuC_Libelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuD_Libelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuE_Libelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuF_Libelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuG_Libelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuA_Num", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuB_Num", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuC_Num", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuD_Num", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuE_Num", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuF_Num", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuG_Num", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu0_Transmettre", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu1_TestSuppFichierLibelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu2_TestSuppFichierLibelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu3_TestSuppFichierLibelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu4_TestSuppFichierLibelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu5_TestSuppFichierLibelle", 1, false, false, "", "", "", "", "", "", "", 0, 0);
			// Hidden FicExiste entries for menus 0..5, default "0". These are the keys named in
			// the "Prop_Menu{m}_FicExiste:0" conditions of the field, internal file and ValeurFixe
			// entries.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu0_FicExiste", 3, false, false, "", "", "", "Non|Oui", "", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu1_FicExiste", 3, false, false, "", "", "", "Non|Oui", "", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu2_FicExiste", 3, false, false, "", "", "", "Non|Oui", "", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu3_FicExiste", 3, false, false, "", "", "", "Non|Oui", "", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu4_FicExiste", 3, false, false, "", "", "", "Non|Oui", "", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu5_FicExiste", 3, false, false, "", "", "", "Non|Oui", "", "", "0", 0, 0);
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_ThemeCourant", 1, true, false, "", "", "", "", "", "", "Thème par défaut", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenusGradient", 3, true, false, "", "", "", "Non|Oui", "", "", "0", 0, 0);
			// Appends the 45 option entries built in the letter loop to this first group.
			CODE += LIGNEA_Opt;
			CODE += LIGNEB_Opt;
			CODE += LIGNEC_Opt;
			CODE += LIGNED_Opt;
			CODE += LIGNEE_Opt;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Config", "Définitions de Gestion", 2);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_GestionConfig_NomRep", 1, true, true, "", "", "$6|0", "", "Repertoire Gestion", "Répertoire Distant|pour l'Exportation ou l'Importation|des configurations", "C:\\Portable\\Config", 1, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_GestionConfig_AutoCreerRep", 3, true, true, "", "", "", "Non|Oui", "Auto-création du Repertoire", "Si Oui le Répertoire sera créé automatiquement s'il n'existe pas", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_GestionConfig_NomSociete", 1, true, true, "", "", "$6|0", "", "Nom de Société", "", "", 0, 0);
			// Uses "$12|0" as its choice codes where most text entries use "$6|0". VersionConfig
			// two lines down uses "$29|0".
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_GestionConfig_NomConfig", 1, true, true, "", "", "$12|0", "", "Nom de la Configuration", "Ce nom vous permettra d'archiver vos configurations lors des exportations", "StockInPDA", 1, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_GestionConfig_VersionConfig", 1, true, true, "", "", "$29|0", "", "Version de la Configuration", "Le numéro de version de la configuration", "1.0", 1, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_GestionConfig_DateDernModif", 1, true, false, "", "", "", "", "Dernière Sauvegarde", "", "Aucune", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_GestionConfig_NomListeLicences", 1, true, true, "", "", "$12|0", "", "Liste de licences", "Extension par défaut : Lix", "StockInPDA", 1, 0);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Decodeur", "Décodeur", 2);
			// Defines Prop_ModeWedge. Field entries NumAutovalidation and NumAutoincrementation
			// test it as Prop_ModeWedge:1.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_ModeWedge", 3, true, true, "", "", "", "Mode Wedge|Mode Décodeur", "Activation du décodeur", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_ModeLaserWedge", 3, true, true, "", "Prop_ModeWedge:0", "", "Inactif|Actif", "Auto-activation du Laser", "Active la coupure du laser sur les Menus|Uniquement en Mode Wedge|Fonctionnel sur les Devices reconnus", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_ModeBeepWedge", 3, true, true, "", "Prop_ModeWedge:1", "", "Bip du décodeur|Bip de l'application", "Bip de lecture", "", "1", 0, 0);
			// Kind 0 with the label "PropLst_DecodeurParametres", the name of the group defined
			// further down. Every kind-0 entry here names a group this way, so the two names must
			// stay identical.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_DecodeurParametres", 0, false, true, "", "Prop_ModeWedge:1", "", "PropLst_DecodeurParametres", "Paramètrage", "", "", 0, 0);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Autres", "Autres", 2);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_AfficheBas", 1, true, true, "", "", "$6|0", "", "Libellé de bas de Menus", "Affichage libre en bas des Menus contenant ou pas les variables suivantes|%1C : code champ commun 1|%1L : Libellé champ commun 1|%2C : Code champ commun 2|%2L : Libellé champ commun 2", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_MotDePasse", 1, true, true, "", "", "$6|0", "", "Mot de passe", "Désactivé si vide|(insensible aux minuscules)", "0000", 0, 10);
			// Its sixth argument is "Prop_Autres_MotDePasse!" with nothing after "!". It refers to
			// the password entry on the previous line.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_MotDePasseActif", 3, true, true, "", "Prop_Autres_MotDePasse!", "Non|Oui", "Non|Oui", "Mot de passe Actif", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_ConfirmeSortie", 3, true, true, "", "", "", "Non|Oui", "Confirmer la sortie", "", "1", 0, 0);
			// The help text embeds FDeclar.VG_GNomAppli at run time.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Autres_UtilisateurSortie", 3, true, true, "", "", "", "Sans Option de Sortie|Avec Option de Sortie", "Retour vers la Configuration", "Si l'Option de Sortie est active|L'Utilisateur aura le choix entre Quitter "+FDeclar.Units.FDeclar.VG_GNomAppli+" ou passer en Configuration", "0", 0, 0);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_ExecVidage", "Exec après Vidage", 2);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec0_Actif", 3, true, true, "", "", "", "Non|Oui", "Executable Actif", "", "0", 0, 0);
			// Kind 6 listing the five menu label keys.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec0_Liste", 6, true, true, "", "", "", "Prop_Menu1_Libelle|Prop_Menu2_Libelle|Prop_Menu3_Libelle|Prop_Menu4_Libelle|Prop_Menu5_Libelle", "Liste Menus", "L'exécution portera en cas d'au moins un vidage réussi dans cette Liste|", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec0_NomFic", 1, true, true, "", "", "$6|0", "", "Nom Executable", "Programme à exécuter sur le PC après n'importe quel vidage réussi figurant dans la liste", "", 1, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec0_NomRep", 1, true, true, "", "", "$6|0", "", "Rep Executable", "Répertoire de l'exécutable", "", 1, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec0_TravailRep", 1, true, true, "", "", "$6|0", "", "Rep de travail", "Répertoire de travail|Si vide sera le répertoire d'éxécution", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec0_Parametres", 1, true, true, "", "", "$6|0", "", "Paramètres", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExec0_Consignes", 6, true, true, "", "", "", "Minimiser|Attendre la fin", "Consignes", "Consignes de lancement", "", 0, 0);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Menu1", "Définitions Prop_Menu1_Libelle", 3);
			CODE += LIGNE1;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Menu2", "Définitions Prop_Menu2_Libelle", 3);
			CODE += LIGNE2;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Menu3", "Définitions Prop_Menu3_Libelle", 3);
			CODE += LIGNE3;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Menu4", "Définitions Prop_Menu4_Libelle", 3);
			CODE += LIGNE4;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Menu5", "Définitions Prop_Menu5_Libelle", 3);
			CODE += LIGNE5;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_DecodeurParametres", "Paramètrage du décodeur", 4);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab2p5I", 3, true, true, "", "", "", "Désactivé|Actif", "2/5 Entrelacé", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab2p5S", 3, true, true, "", "", "", "Désactivé|Actif", "2/5 Standard", "Non fonctionnel chez certains constructeurs", "0", 0, 0);
			// The 2-of-5 length bounds use CAB_NBCAR_MAX (60). The max entry's default is that
			// constant as text.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab2p5_NbCar_Min", 2, true, true, "", "", "", "", "2/5 Nbre car Min", "1 minimum", "4", 1, CAB_NBCAR_MAX);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab2p5_NbCar_Max", 2, true, true, "", "", "", "", "2/5 Nbre car Max", "", CAB_NBCAR_MAX.ToString(), 1, CAB_NBCAR_MAX);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab39", 3, true, true, "", "", "", "Désactivé|Actif", "Code 39", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab39_FullAscii", 3, true, true, "", "", "", "Désactivé|Actif", "Code 39 Full Ascii", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab128", 3, true, true, "", "", "", "Désactivé|Actif", "Code 128", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabEAN128", 3, true, true, "", "", "", "Désactivé|Actif", "EAN 128", "", "1", 0, 0);
			// Default "*" with limits 1..1, a single replacement character.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabEAN128_C1", 1, true, true, "", "", "$6|0", "", "EAN 128 GS", "Caractère affichable pour remplacer le séparateur de groupe (GS) en lecture d'EAN 128", "*", 1, 1);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabEAN13", 3, true, true, "", "", "", "Désactivé|Actif", "EAN 13", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabEAN8", 3, true, true, "", "", "", "Désactivé|Actif", "EAN 8", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabUPCA", 3, true, true, "", "", "", "Désactivé|Actif", "UPCA", "Non fonctionnel chez certains constructeurs", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabUPCE0", 3, true, true, "", "", "", "Désactivé|Actif", "UPCE 0", "Non fonctionnel chez certains constructeurs", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabUPCE1", 3, true, true, "", "", "", "Désactivé|Actif", "UPCE 1", "Non fonctionnel chez certains constructeurs", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab93", 3, true, true, "", "", "", "Désactivé|Actif", "Code 93", "Non fonctionnel chez certains constructeurs", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Cab11", 3, true, true, "", "", "", "Désactivé|Actif", "Code 11", "Non fonctionnel chez certains constructeurs", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabMSI", 3, true, true, "", "", "", "Désactivé|Actif", "MSI", "Non fonctionnel chez certains constructeurs", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabRSS14", 3, true, true, "", "", "", "Désactivé|Actif", "RSS14", "Non fonctionnel chez certains constructeurs", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabPDF417", 3, true, true, "", "", "", "Désactivé|Actif", "PDF417", "Fonctionnel uniquement sur lecteurs 2D", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabDatamatrix", 3, true, true, "", "", "", "Désactivé|Actif", "Datamatrix", "Fonctionnel uniquement sur lecteurs 2D", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabQRCode", 3, true, true, "", "", "", "Désactivé|Actif", "QRCode", "Fonctionnel uniquement sur lecteurs 2D", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabMaxiCode", 3, true, true, "", "", "", "Désactivé|Actif", "Maxicode", "Fonctionnel uniquement sur lecteurs 2D", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_CabAztec", 3, true, true, "", "", "", "Désactivé|Actif", "Aztec", "Fonctionnel uniquement sur lecteurs 2D", "1", 0, 0);
			// Upper limit 2. The help text describes the value as a pair of characters.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SwapCarInfo", 1, true, true, "", "", "$6|0", "", "Car de Substitution", "Valide si 2 caractères|Le 1er car sera remplacé par le 2nd|p : point-virgule|v : virgule|Ex : p%", "", 0, 2);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Touches", "Affectation de Touches", 5);
			CODE += TOUCHES;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Apps", "Définition de Touches", 5);
			CODE += APPS;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Telephone", "Touches Téléphone", 5);
			CODE += PHONE;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Sig", "Paramètres Signature", 6);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SigDelta", 2, true, true, "", "", "", "", "Sensibilité", "Delta entre 2 points|Par défaut 0 (9 maximum)||Augmentez le Delta si vous arrivez trop vite au message de Signature trop longue", "0", 0, 9);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SigPoints_Val_Min", 2, true, true, "", "", "", "", "Nbre Points Mini", "Seuil de Signature insuffisante|Par défaut 40 (10 minimum)", "40", 10, 500);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SigPoints_Val_Max", 2, true, true, "", "", "", "", "Nbre Points Maxi", "Seuil de Signature trop longue|Par défaut 400 ("+SIGMAX_POINTS.ToString()+" maximum)", "400", 10, 500);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ1Menu0", "Prop_Champ1Menu0_Libelle", 10);
			CODE += LIGNE0_Champ1;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ2Menu0", "Prop_Champ2Menu0_Libelle", 10);
			CODE += LIGNE0_Champ2;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ1Menu1", "Prop_Champ1Menu1_Libelle", 11);
			CODE += LIGNE1_Champ1;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ2Menu1", "Prop_Champ2Menu1_Libelle", 11);
			CODE += LIGNE1_Champ2;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ3Menu1", "Prop_Champ3Menu1_Libelle", 11);
			CODE += LIGNE1_Champ3;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ4Menu1", "Prop_Champ4Menu1_Libelle", 11);
			CODE += LIGNE1_Champ4;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ5Menu1", "Prop_Champ5Menu1_Libelle", 11);
			CODE += LIGNE1_Champ5;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ1Menu2", "Prop_Champ1Menu2_Libelle", 12);
			CODE += LIGNE2_Champ1;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ2Menu2", "Prop_Champ2Menu2_Libelle", 12);
			CODE += LIGNE2_Champ2;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ3Menu2", "Prop_Champ3Menu2_Libelle", 12);
			CODE += LIGNE2_Champ3;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ4Menu2", "Prop_Champ4Menu2_Libelle", 12);
			CODE += LIGNE2_Champ4;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ5Menu2", "Prop_Champ5Menu2_Libelle", 12);
			CODE += LIGNE2_Champ5;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ1Menu3", "Prop_Champ1Menu3_Libelle", 13);
			CODE += LIGNE3_Champ1;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ2Menu3", "Prop_Champ2Menu3_Libelle", 13);
			CODE += LIGNE3_Champ2;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ3Menu3", "Prop_Champ3Menu3_Libelle", 13);
			CODE += LIGNE3_Champ3;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ4Menu3", "Prop_Champ4Menu3_Libelle", 13);
			CODE += LIGNE3_Champ4;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ5Menu3", "Prop_Champ5Menu3_Libelle", 13);
			CODE += LIGNE3_Champ5;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ1Menu4", "Prop_Champ1Menu4_Libelle", 14);
			CODE += LIGNE4_Champ1;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ2Menu4", "Prop_Champ2Menu4_Libelle", 14);
			CODE += LIGNE4_Champ2;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ3Menu4", "Prop_Champ3Menu4_Libelle", 14);
			CODE += LIGNE4_Champ3;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ4Menu4", "Prop_Champ4Menu4_Libelle", 14);
			CODE += LIGNE4_Champ4;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ5Menu4", "Prop_Champ5Menu4_Libelle", 14);
			CODE += LIGNE4_Champ5;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ1Menu5", "Prop_Champ1Menu5_Libelle", 15);
			CODE += LIGNE5_Champ1;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ2Menu5", "Prop_Champ2Menu5_Libelle", 15);
			CODE += LIGNE5_Champ2;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ3Menu5", "Prop_Champ3Menu5_Libelle", 15);
			CODE += LIGNE5_Champ3;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ4Menu5", "Prop_Champ4Menu5_Libelle", 15);
			CODE += LIGNE5_Champ4;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Champ5Menu5", "Prop_Champ5Menu5_Libelle", 15);
			CODE += LIGNE5_Champ5;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierVidageMenu1", "Vidage Prop_Menu1_Libelle", 21);
			CODE += LIGNE1_Vidage;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierVidageMenu2", "Vidage Prop_Menu2_Libelle", 22);
			CODE += LIGNE2_Vidage;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierVidageMenu3", "Vidage Prop_Menu3_Libelle", 23);
			CODE += LIGNE3_Vidage;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierVidageMenu4", "Vidage Prop_Menu4_Libelle", 24);
			CODE += LIGNE4_Vidage;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierVidageMenu5", "Vidage Prop_Menu5_Libelle", 25);
			CODE += LIGNE5_Vidage;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_SequenceMenu0", "Séquences Avant les Menus", 30);
			// Default "2" selects the second label, the first menu 0 field.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu0_Debut", 5, true, true, "", "", "P|1|2|T|", "MENU PRINCIPAL|Prop_Champ1Menu0_Libelle|Prop_Champ2Menu0_Libelle|MENU INTERMEDIAIRE|", "Sur Début", "", "2", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu0Champ1_Enter", 5, true, true, "", "", "P|2|T|", "MENU PRINCIPAL|Prop_Champ2Menu0_Libelle|MENU INTERMEDIAIRE|", "Prop_Champ1Menu0_Libelle Enter", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu0Champ1_Esc", 5, true, true, "", "", "Q|2|T|", "Quitter|Prop_Champ2Menu0_Libelle|MENU INTERMEDIAIRE|", "Prop_Champ1Menu0_Libelle Esc", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu0Champ2_Enter", 5, true, true, "", "", "P|1|T|", "MENU PRINCIPAL|Prop_Champ1Menu0_Libelle|MENU INTERMEDIAIRE|", "Prop_Champ2Menu0_Libelle Enter", "", "1", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu0Champ2_Esc", 5, true, true, "", "", "Q|1|T|", "Quitter|Prop_Champ1Menu0_Libelle|MENU INTERMEDIAIRE|", "Prop_Champ2Menu0_Libelle Esc", "", "1", 0, 0);
			// The two intermediate-menu entries default to "3", the third of three labels: "MENU
			// PRINCIPAL" for Enter and "Quitter" for Esc.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu0Inter_Enter", 5, true, true, "", "", "1|2|P|", "Prop_Champ1Menu0_Libelle|Prop_Champ2Menu0_Libelle|MENU PRINCIPAL|", "Menu Inter Enter", "Validation sur Menu Intermédiaire", "3", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_SequenceMenu0Inter_Esc", 5, true, true, "", "", "1|2|Q|", "Prop_Champ1Menu0_Libelle|Prop_Champ2Menu0_Libelle|Quitter|", "Menu Inter Esc", "Esc sur Menu Intermédiaire", "3", 0, 0);
			CODE += "#";
			// Sequence groups for menus 1..5 with integers 31..35.
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_SequenceMenu1", "Séquences Prop_Menu1_Libelle", 31);
			CODE += LIGNE1_Sequence;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_SequenceMenu2", "Séquences Prop_Menu2_Libelle", 32);
			CODE += LIGNE2_Sequence;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_SequenceMenu3", "Séquences Prop_Menu3_Libelle", 33);
			CODE += LIGNE3_Sequence;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_SequenceMenu4", "Séquences Prop_Menu4_Libelle", 34);
			CODE += LIGNE4_Sequence;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_SequenceMenu5", "Séquences Prop_Menu5_Libelle", 35);
			CODE += LIGNE5_Sequence;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichiersMenu1", "Fichiers Prop_Menu1_Libelle", 41);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu1", 0, false, true, "", "", "", "PropLst_FichierVidageMenu1", "Fichier de Vidage", "", "", 0, 0);
			// Links to "PropLst_VidSigParam1", the group built near the end from LIGNE1_VidageSig.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageSigMenu1", 0, false, true, "", "", "", "PropLst_VidSigParam1", "Signatures au Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu1", 0, false, true, "", "", "", "PropLst_FichierInterneMenu1", "Fichier Interne", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraiteMenu1", 0, false, true, "", "", "", "PropLst_FichierTraiteMenu1", "Traitement Avant Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExecMenu1", 0, false, true, "", "", "", "PropLst_FichierExecMenu1", "Exécution Au Vidage", "", "", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichiersMenu2", "Fichiers Prop_Menu2_Libelle", 42);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu2", 0, false, true, "", "", "", "PropLst_FichierVidageMenu2", "Fichier de Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageSigMenu2", 0, false, true, "", "", "", "PropLst_VidSigParam2", "Signatures au Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu2", 0, false, true, "", "", "", "PropLst_FichierInterneMenu2", "Fichier Interne", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraiteMenu2", 0, false, true, "", "", "", "PropLst_FichierTraiteMenu2", "Traitement Avant Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExecMenu2", 0, false, true, "", "", "", "PropLst_FichierExecMenu2", "Exécution Au Vidage", "", "", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichiersMenu3", "Fichiers Prop_Menu3_Libelle", 43);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu3", 0, false, true, "", "", "", "PropLst_FichierVidageMenu3", "Fichier de Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageSigMenu3", 0, false, true, "", "", "", "PropLst_VidSigParam3", "Signatures au Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu3", 0, false, true, "", "", "", "PropLst_FichierInterneMenu3", "Fichier Interne", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraiteMenu3", 0, false, true, "", "", "", "PropLst_FichierTraiteMenu3", "Traitement Avant Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExecMenu3", 0, false, true, "", "", "", "PropLst_FichierExecMenu3", "Exécution Au Vidage", "", "", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichiersMenu4", "Fichiers Prop_Menu4_Libelle", 44);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu4", 0, false, true, "", "", "", "PropLst_FichierVidageMenu4", "Fichier de Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageSigMenu4", 0, false, true, "", "", "", "PropLst_VidSigParam4", "Signatures au Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu4", 0, false, true, "", "", "", "PropLst_FichierInterneMenu4", "Fichier Interne", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraiteMenu4", 0, false, true, "", "", "", "PropLst_FichierTraiteMenu4", "Traitement Avant Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExecMenu4", 0, false, true, "", "", "", "PropLst_FichierExecMenu4", "Exécution Au Vidage", "", "", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichiersMenu5", "Fichiers Prop_Menu5_Libelle", 45);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageMenu5", 0, false, true, "", "", "", "PropLst_FichierVidageMenu5", "Fichier de Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierVidageSigMenu5", 0, false, true, "", "", "", "PropLst_VidSigParam5", "Signatures au Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierInterneMenu5", 0, false, true, "", "", "", "PropLst_FichierInterneMenu5", "Fichier Interne", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierTraiteMenu5", 0, false, true, "", "", "", "PropLst_FichierTraiteMenu5", "Traitement Avant Vidage", "", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_FichierExecMenu5", 0, false, true, "", "", "", "PropLst_FichierExecMenu5", "Exécution Au Vidage", "", "", 0, 0);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierInterneMenu1", "Fichier Interne Prop_Menu1_Libelle", 51);
			CODE += LIGNE1_Interne;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierInterneMenu2", "Fichier Interne Prop_Menu2_Libelle", 52);
			CODE += LIGNE2_Interne;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierInterneMenu3", "Fichier Interne Prop_Menu3_Libelle", 53);
			CODE += LIGNE3_Interne;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierInterneMenu4", "Fichier Interne Prop_Menu4_Libelle", 54);
			CODE += LIGNE4_Interne;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierInterneMenu5", "Fichier Interne Prop_Menu5_Libelle", 55);
			CODE += LIGNE5_Interne;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib1", "Clef Prop_FichierImportLib1_NomClef", 61);
			CODE += LIGNE1_Import;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib2", "Clef Prop_FichierImportLib2_NomClef", 61);
			CODE += LIGNE2_Import;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib3", "Clef Prop_FichierImportLib3_NomClef", 61);
			CODE += LIGNE3_Import;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib4", "Clef Prop_FichierImportLib4_NomClef", 61);
			CODE += LIGNE4_Import;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib5", "Clef Prop_FichierImportLib5_NomClef", 61);
			CODE += LIGNE5_Import;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib6", "Clef Prop_FichierImportLib6_NomClef", 61);
			CODE += LIGNE6_Import;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib7", "Clef Prop_FichierImportLib7_NomClef", 61);
			CODE += LIGNE7_Import;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierImportLib8", "Clef Prop_FichierImportLib8_NomClef", 61);
			CODE += LIGNE8_Import;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Regle1", "Règle Prop_Regle1_NomRegle", 62);
			CODE += LIGNE1_Regle;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Regle2", "Règle Prop_Regle2_NomRegle", 62);
			CODE += LIGNE2_Regle;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Regle3", "Règle Prop_Regle3_NomRegle", 62);
			CODE += LIGNE3_Regle;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Regle4", "Règle Prop_Regle4_NomRegle", 62);
			CODE += LIGNE4_Regle;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_Regle5", "Règle Prop_Regle5_NomRegle", 62);
			CODE += LIGNE5_Regle;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef1", "Zone Prop_RegleDef1_NomZone", 63);
			CODE += LIGNE1_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef2", "Zone Prop_RegleDef2_NomZone", 63);
			CODE += LIGNE2_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef3", "Zone Prop_RegleDef3_NomZone", 63);
			CODE += LIGNE3_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef4", "Zone Prop_RegleDef4_NomZone", 63);
			CODE += LIGNE4_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef5", "Zone Prop_RegleDef5_NomZone", 63);
			CODE += LIGNE5_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef6", "Zone Prop_RegleDef6_NomZone", 63);
			CODE += LIGNE6_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef7", "Zone Prop_RegleDef7_NomZone", 63);
			CODE += LIGNE7_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef8", "Zone Prop_RegleDef8_NomZone", 63);
			CODE += LIGNE8_Zone;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_RegleDef9", "Zone Prop_RegleDef9_NomZone", 63);
			CODE += LIGNE9_Zone;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierTraiteMenu1", "Traitement Avant Vidage Prop_Menu1_Libelle", 71);
			CODE += LIGNE1_Traite;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierTraiteMenu2", "Traitement Avant Vidage Prop_Menu2_Libelle", 72);
			CODE += LIGNE2_Traite;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierTraiteMenu3", "Traitement Avant Vidage Prop_Menu3_Libelle", 73);
			CODE += LIGNE3_Traite;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierTraiteMenu4", "Traitement Avant Vidage Prop_Menu4_Libelle", 74);
			CODE += LIGNE4_Traite;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierTraiteMenu5", "Traitement Avant Vidage Prop_Menu5_Libelle", 75);
			CODE += LIGNE5_Traite;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierExecMenu1", "Exécution Au Vidage Prop_Menu1_Libelle", 81);
			CODE += LIGNE1_Exec;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierExecMenu2", "Exécution Au Vidage Prop_Menu2_Libelle", 82);
			CODE += LIGNE2_Exec;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierExecMenu3", "Exécution Au Vidage Prop_Menu3_Libelle", 83);
			CODE += LIGNE3_Exec;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierExecMenu4", "Exécution Au Vidage Prop_Menu4_Libelle", 84);
			CODE += LIGNE4_Exec;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_FichierExecMenu5", "Exécution Au Vidage Prop_Menu5_Libelle", 85);
			CODE += LIGNE5_Exec;
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_MenuInter", "Menu Intermédiaire", 90);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "Titre du Menu Intermédiaire", "MENU INTERMEDIAIRE", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Retour", 1, true, true, "", "", "$6|0", "", "Bouton Retour", "Un ! ou un ? permet de ne pas afficher le bouton|Un ? affiche la croix de fermeture", "Retour", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Suite", 1, true, true, "", "", "$6|0", "", "Bouton Suite", "Libellé du bouton Suite", "SUITE", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Transmettre", 0, false, true, "", "", "", "PropLst_MenuInter_Transmettre", "Option Transmettre", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer", 0, false, true, "", "", "", "PropLst_MenuInter_Importer", "Option Importer", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_RappelCommuns", 3, true, true, "", "", "Inactif|Actif", "Non|Oui", "Rappel Communs", "Si actif le rappel des informations des écrans communs sera affiché", "1", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_MenuInter_Transmettre", "Option Transmettre", 91);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Transmettre_Actif", 3, true, true, "", "", "", "Non|Oui", "Visible", "Si Oui cette option est ajoutée au Menu Intermédiaire", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Transmettre_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "", "TRANSMETTRE", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Transmettre_AbsentLibelle", 1, true, true, "", "", "$6|0", "", "Libellé sans Fichier", "", "Aucun Fichier", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Transmettre_Liste", 6, true, true, "", "", "", "Fic Prop_Menu1_Libelle|Fic Prop_Menu2_Libelle|Fic Prop_Menu3_Libelle|Fic Prop_Menu4_Libelle|Fic Prop_Menu5_Libelle", "Fichiers à Transmettre", "Fichiers à Transmettre via le Menu Intermédiaire", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Transmettre_Confirmer", 1, true, true, "", "", "$6|0", "", "Confirmation Vidage", "Si non vide ce message ouvrira une boîte de Confirmation du vidage", "", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_MenuInter_Importer", "Option Importer", 92);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Actif", 3, true, true, "", "", "", "Non|Oui", "Visible", "Si Oui cette option est ajoutée au Menu Intermédiaire", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "", "IMPORTER", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Liste", 6, true, true, "", "", "", "Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef", "Fichiers à Importer", "Fichiers à Importer via le Menu Intermédiaire", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Confirmer", 1, true, true, "", "", "$6|0", "", "Confirmation Import", "Si non vide ce message ouvrira une boîte de Confirmation de l'Importation", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Ecraser", 3, true, true, "", "", "", "Demander|Remplacer toujours", "Si présence", "Si l'un des fichiers est déjà présent une validation de Remplacement est demandée", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Oblig", 6, true, true, "", "", "", "Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef", "Liste Imports Oblig", "Fichiers d'imports Obligatoires pour continuer", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Message", 1, true, true, "", "", "$6|0", "", "Import absent Message", "Ce texte sera affiché si un fichier d'import manque à la liste d'Imports Obligatoires", "Import Manquant", 1, 0);
			// Kind 6 listing the five menu label keys. The help text says import is refused if one
			// of those menus' dump files is present.
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_Refus", 6, true, true, "", "", "", "Prop_Menu1_Libelle|Prop_Menu2_Libelle|Prop_Menu3_Libelle|Prop_Menu4_Libelle|Prop_Menu5_Libelle", "Liste Menus Refus", "L'Import sera refusé en cas de présence de l'un de ces fichiers de vidage|", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuInter_Importer_MsgRefus", 1, true, true, "", "", "$6|0", "", "Menus Refus Message", "Ce texte sera affiché si un fichier appartenant à la Liste Menus refus est présent|Utilisez le pipe pour insérer des sauts de ligne|Si commence par un ? le message est affiché avec un délai de 1s par ?", "Import refusé en raison de la présence de données", 0, 0);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_MenuPrin", "Menu Principal", 95);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu0_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "Titre du Menu Principal", "MENU PRINCIPAL", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_Menu0_Retour", 1, true, true, "", "", "$6|0", "", "Bouton Retour", "", "Retour", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Transmettre", 0, false, true, "", "", "", "PropLst_MenuPrin_Transmettre", "Option Transmettre", "", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer", 0, false, true, "", "", "", "PropLst_MenuPrin_Importer", "Option Importer", "", "0", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_MenuPrin_Transmettre", "Option Transmettre", 96);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Transmettre_Actif", 3, true, true, "", "", "", "Non|Oui", "Visible", "Si Oui cette option est ajoutée au Menu Principal", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Transmettre_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "", "TRANSMETTRE", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Transmettre_AbsentLibelle", 1, true, true, "", "", "$6|0", "", "Libellé sans Fichier", "", "Aucun Fichier", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Transmettre_Liste", 6, true, true, "", "", "", "Fic Prop_Menu1_Libelle|Fic Prop_Menu2_Libelle|Fic Prop_Menu3_Libelle|Fic Prop_Menu4_Libelle|Fic Prop_Menu5_Libelle", "Fichiers à Transmettre", "Fichiers à Transmettre via le Menu Principal", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Transmettre_Confirmer", 1, true, true, "", "", "$6|0", "", "Confirmation Vidage", "Si non vide ce message ouvrira une boîte de Confirmation du vidage", "", 0, 0);
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_MenuPrin_Importer", "Option Importer", 97);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer_Actif", 3, true, true, "", "", "", "Non|Oui", "Visible", "Si Oui cette option est ajoutée au Menu Principal", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer_Libelle", 1, true, true, "", "", "$6|0", "", "Libellé", "", "IMPORTER", 1, 50);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer_Liste", 6, true, true, "", "", "", "Prop_FichierImportLib1_NomClef|Prop_FichierImportLib2_NomClef|Prop_FichierImportLib3_NomClef|Prop_FichierImportLib4_NomClef|Prop_FichierImportLib5_NomClef|Prop_FichierImportLib6_NomClef|Prop_FichierImportLib7_NomClef|Prop_FichierImportLib8_NomClef", "Fichiers à Importer", "Fichiers à Importer via le Menu Principal", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer_Confirmer", 1, true, true, "", "", "$6|0", "", "Confirmation Import", "Si non vide ce message ouvrira une boîte de Confirmation de l'Importation", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer_Ecraser", 3, true, true, "", "", "", "Demander|Remplacer toujours", "Si présence", "Si l'un des fichiers est déjà présent une validation de Remplacement est demandée", "0", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer_Refus", 6, true, true, "", "", "", "Prop_Menu1_Libelle|Prop_Menu2_Libelle|Prop_Menu3_Libelle|Prop_Menu4_Libelle|Prop_Menu5_Libelle", "Liste Menus Refus", "L'Import sera refusé en cas de présence de l'un de ces fichiers de vidage|", "", 0, 0);
			CODE += Fproprietes.Units.Fproprietes.OBJET_PROPRIETE("Prop_MenuPrin_Importer_MsgRefus", 1, true, true, "", "", "$6|0", "", "Menus Refus Message", "Ce texte sera affiché si un fichier appartenant à la Liste Menus refus est présent|Utilisez le pipe pour insérer des sauts de ligne|Si commence par un ? le message est affiché avec un délai de 1s par ?", "Import refusé en raison de la présence de données", 0, 0);
			CODE += "#";
			//
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_VidSigParam1", "Signatures au Vidage", 100);
			CODE += LIGNE1_VidageSig;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_VidSigParam2", "Signatures au Vidage", 101);
			CODE += LIGNE2_VidageSig;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_VidSigParam3", "Signatures au Vidage", 102);
			CODE += LIGNE3_VidageSig;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_VidSigParam4", "Signatures au Vidage", 103);
			CODE += LIGNE4_VidageSig;
			CODE += "#";
			CODE += Fproprietes.Units.Fproprietes.OBJET_DEF("PropLst_VidSigParam5", "Signatures au Vidage", 104);
			CODE += LIGNE5_VidageSig;
			CODE += "#";
			//
			result = Fproprietes.Units.Fproprietes.OBJET_CREE(CODE, true);
			return result;
		}
	}
}
