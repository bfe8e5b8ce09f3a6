/*
 * Shows dialog boxes through one shared FormBoitesDiverses instance and builds numbered button
 * menus and title bars on forms or panels that callers supply. Each public BOITE* method creates
 * or reuses the shared form through BOITEDIVERSESGEN, hands AFFICHEFORM a TypeForm layout with
 * texts and limits, shows it modally, then reads the DialogResult or the form's VG_FTexteSaisi,
 * VG_FNumSaisi or VG_FListeSaisi. The integer and decimal wrappers clamp bounds and check the
 * starting value before the dialog, then parse the answer again afterwards. A second form,
 * formdivmsg, carries message boxes opened by BOITEMSGOUVRE and closed by BOITEMSGFERME. The
 * static colour settings are read when menus and titles are built. VG_GPanelBoutons holds the one
 * current menu, which each BOUTONSMENUINITFONT call replaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using FBoutons;

namespace FboitesDiverses.Units
{
	public sealed class FboitesDiverses
	{
		/// <summary>
		/// Shared form reused by every modal box. It is rebuilt only when it is null or when
		/// VG_FisDisposedCF shows it was disposed, so a live form keeps the font it was first built
		/// with.
		/// </summary>
		internal static FormBoitesDiverses formBoitesDiversesGen;
		/// <summary>
		/// Message-box form, kept apart from the shared form so a modeless message can stay up
		/// while other boxes run. BOITEMSGOUVREFONT disposes it and builds a new one on each call.
		/// </summary>
		internal static FormBoitesDiverses formdivmsg;
		/// <summary>
		/// Set when the message box was opened with a positive delay. While it is true,
		/// BOITEMSGFERME and BOITEMSGFERMEDELAI close the form but do not dispose it. Only
		/// BOITEMSGOUVREFONT resets it.
		/// </summary>
		internal static bool VG_GFormdivmsgtimerencours;
		/// <summary>
		/// The menu built by the latest BOUTONSMENUINITFONT call. Its button and label arrays are
		/// searched by FOCUSMENUINIT, BOUTONSMENUCACHE and BOUTONSMENUVISIBLE.
		/// </summary>
		internal static TPanelBoutons VG_GPanelBoutons;
		internal static bool VG_GEnterValide;
		/// <summary>
		/// Mouse position inside the title label when the button went down. A value of -1 means no
		/// drag is in progress, and TITREMENU_MouseMove moves the window only when both coordinates
		/// differ from -1.
		/// </summary>
		internal static int VG_GTitreMenuXorig;
		internal static int VG_GTitreMenuYorig;
		internal static bool VG_GBoutonsMenuGradient;
		/// <summary>
		/// Color.Empty in these colour fields means no override. Menu building then uses
		/// SystemColors.Control for the button face and MediumBlue for the numbers, and title
		/// building uses a Blue background with White text.
		/// </summary>
		internal static Color VG_GBoutonsMenuBackColor;
		internal static Color VG_GBoutonsMenuLabelColor;
		internal static Color VG_GFondBackColor;
		internal static Color VG_GBoutonsBackColor;
		internal static Color VG_GInputBackColor;
		internal static Color VG_GTitreBackColor;
		internal static Color VG_GTitreColor;
		
		
		/// <summary>
		/// One row of the ordering list. NoDeLigne is the 1-based position in the natural list.
		/// NoDOrdre is the chosen rank: -1 while unassigned, 0 for rows left out when Ordre is 2.
		/// Libelle is the row's first field.
		/// </summary>
		private sealed class LigneOrdre
		{
			public int NoDeLigne;
			public int NoDOrdre;
			public string Libelle;
		}
		
		
		/// <summary>
		/// Puts every style setting back to its default, then runs InitialisationUnite, so the
		/// first access to the class sees empty colours and no title drag in progress.
		/// </summary>
		static FboitesDiverses()
		{
			VG_GBoutonsMenuGradient = false;
			VG_GBoutonsMenuBackColor = Color.Empty;
			VG_GBoutonsMenuLabelColor = Color.Empty;
			VG_GFondBackColor = Color.Empty;
			VG_GBoutonsBackColor = Color.Empty;
			VG_GInputBackColor = Color.Empty;
			VG_GTitreBackColor = Color.Empty;
			VG_GTitreColor = Color.Empty;
			InitialisationUnite();
		}
		
		
		/// <summary>
		/// Public so it can be called again to reset the Enter flag and clear the title drag
		/// origin. The colour settings are left as they are.
		/// </summary>
		public static void InitialisationUnite()
		{
			VG_GEnterValide = true;
			VG_GTitreMenuXorig = -1;
			VG_GTitreMenuYorig = -1;
		}
		
		
		/// <summary>
		/// Accepts leading white space and a sign only, using the invariant culture. "-12" parses,
		/// but "12 ", "1,000" or "1.5" fail, as does a value outside the int range. On failure
		/// valeur is 0.
		/// </summary>
		private static bool ValEntier(string texte, out int valeur)
		{
			return int.TryParse(texte, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out valeur);
		}
		
		
		/// <summary>
		/// NumberStyles.Float with the invariant culture: '.' is the only decimal separator and
		/// exponents are allowed. "1.5e2" gives 150 and "1,5" fails, which is why the decimal
		/// methods rewrite the local separator to '.'.
		/// </summary>
		private static bool ValReel(string texte, out double valeur)
		{
			return double.TryParse(texte, NumberStyles.Float, CultureInfo.InvariantCulture, out valeur);
		}
		 
		 
		/// <summary>
		/// Mode 1 resets the stored colour to Color.Empty and Mode 2 stores the argument. Any other
		/// mode only reads. Every call returns the current value, so BOITEDIVERSETITREBACKCOLOR(0,
		/// c) ignores c. TITREMENUINITBTNGEN reads this colour and uses Blue when it is empty.
		/// </summary>
		public static Color BOITEDIVERSETITREBACKCOLOR(byte Mode, Color TitreBackColor)
		{
			if (Mode == 1) {
				VG_GTitreBackColor = Color.Empty;
			} 
			else if (Mode == 2) {
				VG_GTitreBackColor = TitreBackColor;
			}
			return VG_GTitreBackColor;
		}
		
		
		/// <summary>
		/// Same Mode scheme for the title text colour, which TITREMENUINITBTNGEN applies and
		/// replaces with White when it is empty.
		/// </summary>
		public static Color BOITEDIVERSETITRECOLOR(byte Mode, Color TitreColor)
		{
			if (Mode == 1) {
				VG_GTitreColor = Color.Empty;
			} 
			else if (Mode == 2) {
				VG_GTitreColor = TitreColor;
			}
			return VG_GTitreColor;
		}
		
		
		/// <summary>
		/// Same Mode scheme for the input background colour.
		/// </summary>
		public static Color BOITEDIVERSEINPUTBACKCOLOR(byte Mode, Color InputBackColor)
		{
			if (Mode == 1) {
				VG_GInputBackColor = Color.Empty;
			} 
			else if (Mode == 2) {
				VG_GInputBackColor = InputBackColor;
			}
			return VG_GInputBackColor;
		}
		
		
		/// <summary>
		/// Mode 1 resets the flag to false. The flag is copied into each ButtonE.Gradient only when
		/// a menu is built, so it must be set before BOUTONSMENUINIT for buttons to show it.
		/// </summary>
		public static bool BOITEDIVERSEBOUTONSMENUGRADIENT(byte Mode, bool BtnGradient)
		{
			if (Mode == 1) {
				VG_GBoutonsMenuGradient = false;
			} 
			else if (Mode == 2) {
				VG_GBoutonsMenuGradient = BtnGradient;
			}
			return VG_GBoutonsMenuGradient;
		}
		
		
		/// <summary>
		/// Same Mode scheme. The colour is copied to each menu button when the menu is created,
		/// with SystemColors.Control used when it is empty.
		/// </summary>
		public static Color BOITEDIVERSEBOUTONSMENUBACKCOLOR(byte Mode, Color BtnBackColor)
		{
			if (Mode == 1) {
				VG_GBoutonsMenuBackColor = Color.Empty;
			} 
			else if (Mode == 2) {
				VG_GBoutonsMenuBackColor = BtnBackColor;
			}
			return VG_GBoutonsMenuBackColor;
		}
		
		
		/// <summary>
		/// Same Mode scheme. The colour goes to ButtonE.NumeroColor and to the number labels when
		/// the menu is built, with MediumBlue used when it is empty.
		/// </summary>
		public static Color BOITEDIVERSEBOUTONSMENULABELCOLOR(byte Mode, Color BtnLabelColor)
		{
			if (Mode == 1) {
				VG_GBoutonsMenuLabelColor = Color.Empty;
			} 
			else if (Mode == 2) {
				VG_GBoutonsMenuLabelColor = BtnLabelColor;
			}
			return VG_GBoutonsMenuLabelColor;
		}
		
		
		/// <summary>
		/// Same Mode scheme for the background colour.
		/// </summary>
		public static Color BOITEDIVERSEFONDBACKCOLOR(byte Mode, Color FondBackColor)
		{
			if (Mode == 1) {
				VG_GFondBackColor = Color.Empty;
			} 
			else if (Mode == 2) {
				VG_GFondBackColor = FondBackColor;
			}
			return VG_GFondBackColor;
		}
		
		
		/// <summary>
		/// Same Mode scheme for the button background colour.
		/// </summary>
		public static Color BOITEDIVERSEBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
		{
			if (Mode == 1) {
				VG_GBoutonsBackColor = Color.Empty;
			} 
			else if (Mode == 2) {
				VG_GBoutonsBackColor = BtnBackColor;
			}
			return VG_GBoutonsBackColor;
		}
		
		
		/// <summary>
		/// With creation true, builds the shared form only when none exists or the old one is
		/// flagged disposed, so Xfont is ignored while a live form exists. With creation false,
		/// flags and disposes a live form but keeps the reference, so the next creating call
		/// rebuilds it. Any exception gives false.
		/// </summary>
		public static bool BOITEDIVERSESGENFONT(bool creation, Font Xfont)
		{
			bool Result;
			bool Resultat = true;
			
			try {
				if (creation == true) {
					if (formBoitesDiversesGen == null) {
						formBoitesDiversesGen = new FormBoitesDiverses(Xfont);
					} 
					else if (formBoitesDiversesGen.VG_FisDisposedCF == true) {
						formBoitesDiversesGen = new FormBoitesDiverses(Xfont);
					}
				} 
				else if (formBoitesDiversesGen != null && ! formBoitesDiversesGen.VG_FisDisposedCF) {
					// The flag is set before Dispose so that later checks treat this reference as
					// dead, even though the field still points to it.
					formBoitesDiversesGen.VG_FisDisposedCF = true;
					formBoitesDiversesGen.Dispose();
				}
			} 
			catch (Exception) {
				Resultat = false;
			}
			
			Result = Resultat;
			return Result;
		}
		
		
		/// <summary>
		/// Same as BOITEDIVERSESGENFONT with no font. Every modal box below calls it with true
		/// before using formBoitesDiversesGen.
		/// </summary>
		public static bool BOITEDIVERSESGEN(bool creation)
		{
			bool Result;
			bool Resultat = BOITEDIVERSESGENFONT(creation, null);
			Result = Resultat;
			return Result;
		}
		
		
		/// <summary>
		/// A null icon does nothing. Otherwise the shared form is created if needed, then given the
		/// icon, which later boxes keep because the form is reused.
		/// </summary>
		public static void BOITEDIVERSESICONE(Icon XIcon)
		{
			if (XIcon != null && BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.Icon = XIcon;
			}
		}
		
		
		/// <summary>
		/// One-button box whose DialogResult is ignored. Application.DoEvents runs even when the
		/// form could not be created.
		/// </summary>
		public static void BOITESIMPLE(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnOk, uint extra, byte bip)
		{
			if (BOITEDIVERSESGEN(true) == true) {
				// Slots this layout does not take, such as prompt, cancel text, input text and
				// limits, are filled with empty strings and zeros.
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranTroncHorizFinal, PanneauPosTop, infotitre, infolabel, "", "", textebtnOk, "", "", 0, 0, 0d, 0d, extra, bip);
				formBoitesDiversesGen.ShowDialog();
			}
			Application.DoEvents();
		}
		
		
		/// <summary>
		/// Returns true only when the dialog closes with DialogResult.OK. Any other close, or
		/// failure to create the form, returns false.
		/// </summary>
		public static bool BOITEINFO(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, uint extra, byte bip)
		{
			bool Result;
			bool Resultat = true;
			
			if (BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuAvecTroncHorizDebutEtFinal, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOk, "", "", 0, 0, 0d, 0d, extra, bip);
				if (formBoitesDiversesGen.ShowDialog() == DialogResult.OK) {
					Resultat = true;
				} 
				else {
					Resultat = false;
				}
			} 
			else {
				Resultat = false;
			}
			Result = Resultat;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Returns 1 for OK, 2 for DialogResult.No and 0 for everything else, including Cancel,
		/// closing the window or failure to create the form.
		/// </summary>
		public static byte BOITEOUINONANNULER(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOui, string textebtnNon, uint extra, byte bip)
		{
			byte Result;
			byte Resultat = 0;
			
			if (BOITEDIVERSESGEN(true) == true) {
				// The Oui text takes the OK-button slot and the Non text takes the input-text slot
				// of AFFICHEFORM.
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuAvecTroncHorizDebutEtFinalTroisBtn, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOui, textebtnNon, "", 0, 0, 0d, 0d, extra, bip);
				DialogResult dr = formBoitesDiversesGen.ShowDialog();
				if (dr == DialogResult.OK) {
					Resultat = 1;
				} 
				else if (dr == DialogResult.No) {
					Resultat = 2;
				} 
				else {
					Resultat = 0;
				}
			} 
			else {
				Resultat = 0;
			}
			Result = Resultat;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Same mapping as BOITEOUINONANNULER with one more case: DialogResult.Abort returns 3. The
		/// fourth button's text goes in the allowed-characters slot.
		/// </summary>
		public static byte BOITEOUINONANNULERAUTRE(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOui, string textebtnNon, string textebtnAutre, uint extra, byte bip)
		{
			byte Result;
			byte Resultat = 0;
			
			if (BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuQuatreBoutons, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOui, textebtnNon, textebtnAutre, 0, 0, 0d, 0d, extra, bip);
				DialogResult dr = formBoitesDiversesGen.ShowDialog();
				if (dr == DialogResult.OK) {
					Resultat = 1;
				} 
				else if (dr == DialogResult.No) {
					Resultat = 2;
				} 
				else if (dr == DialogResult.Abort) {
					Resultat = 3;
				} 
				else {
					Resultat = 0;
				}
			} 
			else {
				Resultat = 0;
			}
			Result = Resultat;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Both expected passwords travel in the input-text and allowed-characters slots, and the
		/// comparison happens inside the form. Here only DialogResult.OK decides the result.
		/// </summary>
		public static bool BOITEMOTDEPASSEGEN(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string texteASaisir, string textebtnAnnuler, string textebtnOk, string motpasse1, string motpasse2, uint extra, byte bip)
		{
			bool Result;
			bool Resultat = true;
			
			if (BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranCadreMilieuMotsDePasse, PanneauPosTop, infotitre, infolabel, texteASaisir, textebtnAnnuler, textebtnOk, motpasse1, motpasse2, 0, 0, 0d, 0d, extra, bip);
				if (formBoitesDiversesGen.ShowDialog() == DialogResult.OK) {
					Resultat = true;
				} 
				else {
					Resultat = false;
				}
			} 
			else {
				Resultat = false;
			}
			Result = Resultat;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Password box with an empty label and prompt, passing the two expected passwords through
		/// unchanged.
		/// </summary>
		public static bool BOITEMOTDEPASSESAV(Form XformAppelante, int PanneauPosTop, string infotitre, string textebtnAnnuler, string textebtnOk, string motpasseclientattendu, string motpassesavattendu, uint extra, byte bip)
		{
			bool Result;
			Result = BOITEMOTDEPASSEGEN(XformAppelante, PanneauPosTop, infotitre, "", "", textebtnAnnuler, textebtnOk, motpasseclientattendu, motpassesavattendu, extra, bip);
			return Result;
		}
		
		
		/// <summary>
		/// Core of every text and number input box. On OK it returns VG_FTexteSaisi. Otherwise it
		/// returns "\0" when bit 0 of extra is set, and "" when it is not. With the bit set, a
		/// caller can tell a cancelled box from an empty entry. Application.DoEvents is left to the
		/// wrappers.
		/// </summary>
		internal static string BOITESAISIEGEN(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string texteASaisir, string textebtnAnnuler, string textebtnOk, string saisie, string listecarautorise, int lgmin, int lgmax, double valmin, double valmax, uint extra, byte bip)
		{
			string Result;
			string Resultat = "";
			
			if (BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuSaisie, PanneauPosTop, infotitre, infolabel, texteASaisir, textebtnAnnuler, textebtnOk, saisie, listecarautorise, lgmin, lgmax, valmin, valmax, extra, bip);
				if (formBoitesDiversesGen.ShowDialog() == DialogResult.OK) {
					Resultat = formBoitesDiversesGen.VG_FTexteSaisi;
				} 
				else if ((extra & 1) == 1) {
					Resultat = "\0";
				} 
				else {
					Resultat = "";
				}
			} 
			else if ((extra & 1) == 1) {
				Resultat = "\0";
			} 
			else {
				Resultat = "";
			}
			Result = Resultat;
			return Result;
		}
		
		
		/// <summary>
		/// PosOpt is passed as the starting position. VG_FNumSaisi is read whatever closed the
		/// form, so cancelling returns whatever the form left there. -1 comes only from failure to
		/// create the form.
		/// </summary>
		public static int BOITEINFOLISTE(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnok, int PosOpt, string ListeOpt, uint extra, byte bip)
		{
			int Result;
			int Resultat = 0;
			
			if (BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuLstDixChoix, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnok, ListeOpt, "", PosOpt, 0, 0d, 0d, extra, bip);
				formBoitesDiversesGen.ShowDialog();
				Resultat = formBoitesDiversesGen.VG_FNumSaisi;
			} 
			else {
				Resultat = -1;
			}
			Result = Resultat;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// VG_FListeSaisi is returned whichever button closed the form. "\0" means the form could
		/// not be created. The extra button text goes in the prompt slot and the previous ordering
		/// in the allowed-characters slot.
		/// </summary>
		public static string BOITEINFOLISTEORDRE(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnok, string textebtnhors, string ListeOptNaturelle, string ListeOptPrec, uint extra, byte bip)
		{
			string Result;
			string Resultat = "";
			
			if (BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuLstOrdre, PanneauPosTop, infotitre, infolabel, textebtnhors, textebtnAnnuler, textebtnok, ListeOptNaturelle, ListeOptPrec, 0, 0, 0d, 0d, extra, bip);
				formBoitesDiversesGen.ShowDialog();
				Resultat = formBoitesDiversesGen.VG_FListeSaisi;
			} 
			else {
				Resultat = "\0";
			}
			Result = Resultat;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Text input with no numeric bounds, since both are 0, followed by a message-loop pass.
		/// </summary>
		public static string BOITESAISIEPROMPT(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string texteASaisir, string textebtnAnnuler, string textebtnOk, string saisie, string listecarautorise, int lgmin, int lgmax, uint extra, byte bip)
		{
			string Result;
			Result = BOITESAISIEGEN(XformAppelante, PanneauPosTop, infotitre, infolabel, texteASaisir, textebtnAnnuler, textebtnOk, saisie, listecarautorise, lgmin, lgmax, 0d, 0d, extra, bip);
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Text input with no prompt text.
		/// </summary>
		public static string BOITESAISIE(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, string saisie, string listecarautorise, int lgmin, int lgmax, uint extra, byte bip)
		{
			string Result;
			Result = BOITESAISIEPROMPT(XformAppelante, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOk, saisie, listecarautorise, lgmin, lgmax, extra, bip);
			return Result;
		}
		
		
		/// <summary>
		/// Integer input box. It turns valmin and valmax into character-length limits, checks and
		/// rewrites the starting value, runs BOITESAISIEGEN, then parses the answer into saisiel. A
		/// cancelled box and an empty entry both return "" with saisiel set to 0, because "\0" is
		/// converted to "".
		/// </summary>
		public static string BOITESAISIEENTIERPROMPT(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string texteASaisir, string textebtnAnnuler, string textebtnOk, string saisie, bool valnegative, int valmin, int valmax, uint extra, byte bip, ref int saisiel)
		{
			string Result;
			string SaisieL;
			int lgmin;
			int lgmax;
			bool MinMaxTrue;
			string Ch;
			string Chaine;
			lgmin = 0;
			lgmax = 0;
			MinMaxTrue = false;
			// When negatives are not allowed, negative bounds become 0 and valmax is raised to at
			// least valmin. The lengths are then the digit counts of the bounds: valmin 5 and
			// valmax 250 give lgmin 1 and lgmax 3.
			if (! valnegative) {
				Ch = "$1";
				if (valmin < 0) {
					valmin = 0;
				}
				if (valmax < 0) {
					valmax = 0;
				}
				if (valmax < valmin) {
					valmax = valmin;
				}
				// When both bounds are 0 there are no limits. Lengths and bounds all stay 0, and
				// the starting value is not range-checked.
				if (valmin == 0 && valmax == 0) {
					MinMaxTrue = true;
				} 
				else {
					lgmin = ((valmin.ToString() == null) ? 0 : valmin.ToString().Length);
					lgmax = ((valmax.ToString() == null) ? 0 : valmax.ToString().Length);
				}
			} 
			else {
				// The allowed-characters argument changes with valnegative. This branch keeps
				// negative bounds as they are.
				Ch = "$7";
				if (valmax < valmin) {
					valmax = valmin;
				}
				if (valmin == 0 && valmax == 0) {
					MinMaxTrue = true;
				} 
				else {
					// The lengths leave out the minus sign, the larger one becomes lgmax plus one
					// place for a sign, and lgmin is forced to 1. For valmin -1000 and valmax 50:
					// 4 and 2 become lgmax 5 and lgmin 1.
					lgmin = ((valmin.ToString() == null) ? 0 : valmin.ToString().Length);
					if (valmin < 0) {
						lgmin--;
					}
					lgmax = ((valmax.ToString() == null) ? 0 : valmax.ToString().Length);
					if (valmax < 0) {
						lgmax--;
					}
					if (lgmin > lgmax) {
						lgmax = lgmin;
					}
					lgmin = 1;
					lgmax++;
				}
			}
			
			if (MinMaxTrue == true) {
				lgmin = 0;
				lgmax = 0;
				valmin = 0;
				valmax = 0;
			}
			// With no starting text, saisiel supplies it, made positive when negatives are not
			// allowed. It is not checked against the bounds here.
			if (string.IsNullOrEmpty(saisie)) {
				if (valnegative ==false && saisiel < 0) {
					saisiel = saisiel * -1;
				}
				saisie = saisiel.ToString();
			} 
			else {
				// Starting text is parsed, made positive if needed, and cleared when outside
				// [valmin, valmax]. If parsing fails, the text is cleared and saisiel becomes 0.
				if (ValEntier(saisie, out saisiel)) {
					if (valnegative ==false && saisiel < 0) {
						saisiel = saisiel * -1;
					}
					if (!MinMaxTrue) {
						if (saisiel < valmin || saisiel > valmax) {
							saisie = "";
						}
					}
					if ( ! string.IsNullOrEmpty(saisie)) {
						saisie = saisiel.ToString();
					}
				} 
				else {
					saisie = "";
				}
			}
			
			SaisieL = BOITESAISIEGEN(XformAppelante, PanneauPosTop, infotitre, infolabel, texteASaisir, textebtnAnnuler, textebtnOk, saisie, Ch, lgmin, lgmax, valmin, valmax, extra, bip);
			// "\0" means the box was cancelled with bit 0 of extra set. It is mapped to "" so the
			// checks below treat it as an empty entry.
			if (SaisieL == "\0") {
				SaisieL = "";
			}
			if (string.IsNullOrEmpty(SaisieL)) {
				saisiel = 0;
			} 
			else {
				// The answer is parsed again so the returned text is in canonical form, for
				// example "007" becomes "7". Text that does not parse returns "" with saisiel set
				// to 0.
				if (ValEntier(SaisieL, out saisiel)) {
					SaisieL = saisiel.ToString();
				} 
				else {
					SaisieL = "";
					saisiel = 0;
				}
			}
			Chaine = SaisieL;
			Result = Chaine;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Integer input with no prompt text.
		/// </summary>
		public static string BOITESAISIEENTIER(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, string saisie, bool valnegative, int valmin, int valmax, uint extra, byte bip, ref int saisiel)
		{
			string Result;
			Result = BOITESAISIEENTIERPROMPT(XformAppelante, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOk, saisie, valnegative, valmin, valmax, extra, bip, ref saisiel);
			return Result;
		}
		
		
		/// <summary>
		/// Decimal input box. Negative bounds are clamped to 0, so only non-negative ranges exist.
		/// nbdecimale chooses the allowed-characters argument, and any value above 8 becomes 9. The
		/// result text always uses '.' as the decimal separator.
		/// </summary>
		public static string BOITESAISIEDECIMALPROMPT(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string texteASaisir, string textebtnAnnuler, string textebtnOk, string saisie, byte nbdecimale, double valmin, double valmax, uint extra, byte bip, ref double saisier)
		{
			string Result;
			string Saisier;
			bool MinMaxTrue = false;
			// Separator character returned by fgeneral.CARSEPDECIMAL. double.ToString produces
			// text in the current culture, and it is replaced by '.' before the form and the
			// invariant parser see it.
			char VG_GCarSepDecimal = fgeneral.Units.fgeneral.CARSEPDECIMAL();
			string Ch;
			int nbcarme;
			int nbcarma;
			int Entier1;
			int Entier2;
			int SaisieI;
			if (valmin < 0) {
				valmin = 0;
			}
			if (valmax < 0) {
				valmax = 0;
			}
			if (valmax < valmin) {
				valmax = valmin;
			}
			switch (nbdecimale) {
				case 0:
					Ch = "$1";
					break;
				
				case 1:
					Ch = "$21";
					break;
				
				case 2:
					Ch = "$22";
					break;
				
				case 3:
					Ch = "$23";
					break;
				
				case 4:
					Ch = "$24";
					break;
				
				case 5:
					Ch = "$25";
					break;
				
				case 6:
					Ch = "$26";
					break;
				
				case 7:
					Ch = "$27";
					break;
				
				case 8:
					Ch = "$28";
					break;
				
				default:
					Ch = "$29";
					nbdecimale = 9;
					break;
			}
			
			// Both bounds at 0 means no limits: no length limits are set and there is no range
			// check.
			if (valmin == 0 && valmax == 0) {
				nbcarme = 0;
				nbcarma = 0;
				valmin = 0;
				valmax = 0;
				MinMaxTrue = true;
			} 
			else {
				// Length limits come from the integer parts of the bounds. nbcarma also makes room
				// for the decimals and the separator. valmin 0.5, valmax 120 and nbdecimale 2 give
				// nbcarme 1 and nbcarma 3+2+1 = 6.
				Entier1 = (int)Math.Truncate(valmin);
				Entier2 = (int)Math.Truncate(valmax);
				nbcarme = ((Entier1.ToString() == null) ? 0 : Entier1.ToString().Length);
				nbcarma = ((Entier2.ToString() == null) ? 0 : Entier2.ToString().Length);
				if (nbdecimale > 0) {
					nbcarma = nbcarma + nbdecimale + 1;
				}
			}
			
			// With no starting text, saisier supplies it only when it lies within the bounds, or
			// when there are no limits. Otherwise the box opens empty.
			if (string.IsNullOrEmpty(saisie)) {
				if ( ! MinMaxTrue) {
					if (saisier >= valmin && saisier <= valmax) {
						saisie = saisier.ToString();
					}
				} 
				else {
					saisie = saisier.ToString();
				}
			} 
			else {
				// Starting text is parsed with the invariant culture and cleared when it is out of
				// range. If parsing fails, saisier becomes 0 and the text is cleared.
				if (ValReel(saisie, out saisier)) {
					if (! MinMaxTrue) {
						if (saisier < valmin || saisier > valmax) {
							saisie = "";
						}
					}
					if ( ! string.IsNullOrEmpty(saisie)) {
						saisie = saisier.ToString();
					}
				} 
				else {
					saisie = "";
				}
			}
			// Only the first local separator is replaced. With ',' as the separator, 12.5 formats
			// as "12,5" and is sent as "12.5".
			if ( ! string.IsNullOrEmpty(saisie) && VG_GCarSepDecimal != '.') {
					SaisieI = saisie.IndexOf(VG_GCarSepDecimal);
					if (SaisieI >= 0) {
						saisie = saisie.Substring(0, SaisieI) + "." + saisie.Substring(SaisieI + 1);
					}
				}
			
			// The length limits go in the lgmin and lgmax slots and the real bounds in valmin and
			// valmax, which the form receives for its own checks.
			Saisier = BOITESAISIEGEN(XformAppelante, PanneauPosTop, infotitre, infolabel, texteASaisir, textebtnAnnuler, textebtnOk, saisie, Ch, nbcarme, nbcarma, valmin, valmax, extra, bip);
			if (Saisier == "\0") {
				Saisier = "";
			}
			if (string.IsNullOrEmpty(Saisier)) {
				saisier = 0d;
			} 
			else {
				// The answer is parsed again, formatted in the current culture, then switched back
				// to '.'. An entry of "3.75" returns "3.75" with saisier 3.75, and text that does
				// not parse returns "" with saisier 0.
				if (ValReel(Saisier, out saisier)) {
					Saisier = saisier.ToString();
					if (VG_GCarSepDecimal != '.') {
							SaisieI = Saisier.IndexOf(VG_GCarSepDecimal);
							if (SaisieI >= 0) {
								Saisier = Saisier.Substring(0, SaisieI) + "." + Saisier.Substring(SaisieI + 1);
							}
						}
				} 
				else {
					Saisier = "";
					saisier = 0d;
				}
			}
			Result = Saisier;
			Application.DoEvents();
			return Result;
		}
		
		
		/// <summary>
		/// Decimal input with no prompt text.
		/// </summary>
		public static string BOITESAISIEDECIMAL(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, string saisie, byte nbdecimale, double valmin, double valmax, uint extra, byte bip, ref double saisier)
		{
			string Result;
			Result = BOITESAISIEDECIMALPROMPT(XformAppelante, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOk, saisie, nbdecimale, valmin, valmax, extra, bip, ref saisier);
			return Result;
		}
		
		
		/// <summary>
		/// Opens the message box. attente of -1 or less shows it modally and blocks. Other values
		/// show it modeless, and bit 0 of extra then calls fgeneral.FORMTOP on it. Values below -1
		/// are made positive before AFFICHEFORM: attente -3000 sends 3000, sets the timer flag and
		/// shows modally. attente 0 shows modeless with no timer.
		/// </summary>
		public static void BOITEMSGOUVREFONT(Font Xfont, Form XformAppelante, int PanneauPosTop, string infolabel, int attente, uint extra, byte bip)
		{
			Application.DoEvents();
			// Cleared before the old form is handled, so a timer state left by an earlier box does
			// not apply to the new one.
			VG_GFormdivmsgtimerencours = false;
			// A live earlier message form is disposed before the new one replaces it. Errors from
			// Free are ignored.
			if (formdivmsg != null && ! formdivmsg.VG_FisDisposedCF) {
				formdivmsg.VG_FisDisposedCF = true;
				formdivmsg.Dispose();
				try {
					Borland.Delphi.TObjectHelper.Free(formdivmsg);
				} 
				catch (Exception) {
				}
			}
			formdivmsg = new FormBoitesDiverses(Xfont);
			int attenteabs = attente;
			if (attenteabs < -1) {
				attenteabs = attenteabs * -1;
			}
			formdivmsg.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuSaisieCentre, PanneauPosTop, "", infolabel, "", "", "", "", "", attenteabs, 0, 0d, 0d, extra, bip);
			// Only a positive delay marks a timer as running. When attente is -1, AFFICHEFORM
			// receives -1 unchanged and the flag stays false.
			if (attenteabs > 0) { 
				VG_GFormdivmsgtimerencours = true;
			}
			if (attente <= -1) {
				formdivmsg.ShowDialog();
			} 
			else {
				formdivmsg.Show();
				formdivmsg.BringToFront();
				if ((extra & 1) == 1) {
					fgeneral.Units.fgeneral.FORMTOP(formdivmsg, true);
				}
			}
			Application.DoEvents();
		}
		
		
		/// <summary>
		/// Opens the message box with no font.
		/// </summary>
		public static void BOITEMSGOUVRE(Form XformAppelante, int PanneauPosTop, string infolabel, int attente, uint extra, byte bip)
		{
			BOITEMSGOUVREFONT(null, XformAppelante, PanneauPosTop, infolabel, attente, extra, bip);
		}
		
		
		/// <summary>
		/// Closes the message form and swallows any Close error. It is disposed only when it is not
		/// already flagged and no timer is running. The field is never set to null, so the next
		/// BOITEMSGOUVREFONT call checks the flag.
		/// </summary>
		public static void BOITEMSGFERME()
		{
			if (formdivmsg != null) {
				try {
					formdivmsg.Close();
				} 
				catch (Exception) {
				}
				if (! formdivmsg.VG_FisDisposedCF && ! VG_GFormdivmsgtimerencours) {
					formdivmsg.VG_FisDisposedCF = true;
					formdivmsg.Dispose();
					try {
						Borland.Delphi.TObjectHelper.Free(formdivmsg);
					} 
					catch (Exception) {
					}
				}
				Application.DoEvents();
			}
		}
		
		
		/// <summary>
		/// Same as BOITEMSGFERME after waiting attendre through fgeneral.ATTENTEMS.
		/// </summary>
		public static void BOITEMSGFERMEDELAI(int attendre)
		{
			if (formdivmsg != null) {
				fgeneral.Units.fgeneral.ATTENTEMS(attendre);
				try {
					formdivmsg.Close();
				} 
				catch (Exception) {
				}
				if (! formdivmsg.VG_FisDisposedCF && ! VG_GFormdivmsgtimerencours) {
					formdivmsg.VG_FisDisposedCF = true;
					formdivmsg.Dispose();
					try {
						Borland.Delphi.TObjectHelper.Free(formdivmsg);
					} 
					catch (Exception) {
					}
				}
				Application.DoEvents();
			}
		}
		
		
		public static void BOITEINFOFIC(Form XformAppelante, int PanneauPosTop, string infotitre, string pathnomfic, uint extra, byte bip)
		{
			if (BOITEDIVERSESGEN(true) == true) {
				// Any extra value above 3 becomes 0, so only 0 to 3 reach the form. The file path
				// travels in the input-text slot.
				if (extra > 3) {
					extra = 0;
				}
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranInfoFichier, PanneauPosTop, infotitre, "", "", "", "", pathnomfic, "", 0, 0, 0d, 0d, extra, bip);
				formBoitesDiversesGen.ShowDialog();
			}
			Application.DoEvents();
		}
		
		
		/// <summary>
		/// The text to display travels in the input-text slot of AFFICHEFORM.
		/// </summary>
		public static void BOITEINFOTEXTE(Form XformAppelante, int PanneauPosTop, string infotitre, string texteAff, uint extra, byte bip)
		{
			if (BOITEDIVERSESGEN(true) == true) {
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranInfoTexte, PanneauPosTop, infotitre, "", "", "", "", texteAff, "", 0, 0, 0d, 0d, extra, bip);
				formBoitesDiversesGen.ShowDialog();
			}
			Application.DoEvents();
		}
		
		
		/// <summary>
		/// Only options up to the first null or empty one count. With Opt1 "A", Opt2 "" and Opt3
		/// "C", only "A" is offered. The options are joined with "\0" after each one, giving
		/// "A\0B\0". The result is VG_FNumSaisi, read after NETTOIEPANNEAU5. It is 0 when there are
		/// no options or the form cannot be created.
		/// </summary>
		internal static int BOITEBOUTONSOURADIOBOUTONS(bool bouton, Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, int PosOpt, string Opt1, string Opt2, string Opt3, string Opt4, string Opt5, string Opt6, string Opt7, string Opt8, string Opt9, uint extra, byte bip)
		{
			int Resultat = 0;
			string[] Options = new string[] { Opt1, Opt2, Opt3, Opt4, Opt5, Opt6, Opt7, Opt8, Opt9 };
			int NbOptions = 0;
			for (int i = 0; i < 9; i++) {
				if (string.IsNullOrEmpty(Options[i])) {
					break;
				}
				NbOptions++;
			}
			if (NbOptions > 0 && BOITEDIVERSESGEN(true) == true) {
				string ListeOpt = "";
				for (int i = 0; i < NbOptions; i++) {
					ListeOpt = ListeOpt + Options[i] + "\0";
				}
				// bouton chooses the TypeForm layout with buttons or with radio buttons. The list
				// and the starting position are passed the same way in both.
				if (bouton == true) {
					formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuBoutons, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOk, ListeOpt, "", PosOpt, 0, 0d, 0d, extra, bip);
				} 
				else {
					formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuRadioBoutons, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOk, ListeOpt, "", PosOpt, 0, 0d, 0d, extra, bip);
				}
				formBoitesDiversesGen.ShowDialog();
				formBoitesDiversesGen.NETTOIEPANNEAU5();
				Resultat = formBoitesDiversesGen.VG_FNumSaisi;
			}
			Application.DoEvents();
			return Resultat;
		}
		
		
		/// <summary>
		/// Button form with an empty OK text and one option per numbered button.
		/// </summary>
		public static int BOITEBOUTONSLABEL(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, int PosOpt, string Opt1, string Opt2, string Opt3, string Opt4, string Opt5, string Opt6, string Opt7, string Opt8, string Opt9, uint extra, byte bip)
		{
			return BOITEBOUTONSOURADIOBOUTONS(true, XformAppelante, PanneauPosTop, infotitre, infolabel, textebtnAnnuler, "", PosOpt, Opt1, Opt2, Opt3, Opt4, Opt5, Opt6, Opt7, Opt8, Opt9, extra, bip);
		}
		
		
		/// <summary>
		/// Radio-button form with both Cancel and OK texts.
		/// </summary>
		public static int BOITERADIOBOUTONSLABEL(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, int PosOpt, string Opt1, string Opt2, string Opt3, string Opt4, string Opt5, string Opt6, string Opt7, string Opt8, string Opt9, uint extra, byte bip)
		{
			return BOITEBOUTONSOURADIOBOUTONS(false, XformAppelante, PanneauPosTop, infotitre, infolabel, textebtnAnnuler, textebtnOk, PosOpt, Opt1, Opt2, Opt3, Opt4, Opt5, Opt6, Opt7, Opt8, Opt9, extra, bip);
		}
		
		
		/// <summary>
		/// Options are counted and joined with "\0" as in BOITEBOUTONSOURADIOBOUTONS. ListeOpt goes
		/// in the allowed-characters slot. VG_FListeSaisi is returned whichever button closed the
		/// form, and "\0" is returned when there is no option or the form cannot be created.
		/// </summary>
		public static string BOITECHECKBOXLABEL(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, string ListeOpt, string Opt1, string Opt2, string Opt3, string Opt4, string Opt5, string Opt6, string Opt7, string Opt8, string Opt9, uint extra, byte bip)
		{
			string Resultat;
			string[] Options = new string[] { Opt1, Opt2, Opt3, Opt4, Opt5, Opt6, Opt7, Opt8, Opt9 };
			int NbOptions = 0;
			for (int i = 0; i < 9; i++) {
				if (string.IsNullOrEmpty(Options[i])) {
					break;
				}
				NbOptions++;
			}
			if (NbOptions > 0 && BOITEDIVERSESGEN(true) == true) {
				string ListeLibelles = "";
				for (int i = 0; i < NbOptions; i++) {
					ListeLibelles = ListeLibelles + Options[i] + "\0";
				}
				formBoitesDiversesGen.AFFICHEFORM(XformAppelante, TypeForm.EcranMilieuCheckBox, PanneauPosTop, infotitre, infolabel, "", textebtnAnnuler, textebtnOk, ListeLibelles, ListeOpt, 0, 0, 0d, 0d, extra, bip);
				formBoitesDiversesGen.ShowDialog();
				formBoitesDiversesGen.NETTOIEPANNEAU5();
				Resultat = formBoitesDiversesGen.VG_FListeSaisi;
			} 
			else {
				Resultat = "\0";
			}
			Application.DoEvents();
			return Resultat;
		}
		
		
		/// <summary>
		/// Fills a details ListView from text where ',' separates fields and ';' ends a row. The
		/// first row gives the column titles. For "Nom,Qte;Pomme,3;Poire,12" it builds two columns
		/// and two items. PosOpt is clamped to 1 through the row count and that row is selected.
		/// The return value is the item count, plus one when a header is shown, so that example
		/// returns 3.
		/// </summary>
		internal static int ALIMENTELISTVIEW(ListView Xlistview, int PosOpt, string Listeopt)
		{
			List<ListViewItem> Lignes = new List<ListViewItem>();
			int NbTitres = 0;
			Xlistview.BeginUpdate();
			if (Xlistview.Items.Count > 0) {
				Xlistview.Items.Clear();
			}
			if (Xlistview.Columns.Count > 0) {
				Xlistview.Columns.Clear();
			}
			Xlistview.View = View.Details;
			Xlistview.FullRowSelect = true;
			fgeneral.Units.fgeneral.INITCONSERVESELECTION(Xlistview);
			int Longueur = (Listeopt == null) ? 0 : Listeopt.Length;
			if (Longueur > 0) {
				// A closing ';' is added so that the last field and row are handled by the loop.
				if (Listeopt[Longueur - 1] != ';') {
					Listeopt += ";";
					Longueur++;
				}
				string Champ = "";
				bool LigneTitre = true;
				int NbColonnes = 0;
				int NumColonne = 0;
				for (int i = 0; i < Longueur; i++) {
					char Car = Listeopt[i];
					if (Car == ',' || Car == ';') {
						NumColonne++;
						// Every field of the first row adds a column, even an empty one, sized to
						// the text plus one "W". Only non-empty titles count, and with no title
						// the header is hidden.
						if (LigneTitre == true) {
							NbColonnes++;
							int Largeur = fgeneral.Units.fgeneral.TAILLETEXTE(Champ + "W", Xlistview.Font, true).Width;
							Xlistview.Columns.Add(Champ, Largeur, HorizontalAlignment.Left);
							if (Champ != "") {
								NbTitres++;
							}
							if (Car == ';') {
								LigneTitre = false;
							}
						} 
						else if (NumColonne <= NbColonnes) {
							int Largeur = fgeneral.Units.fgeneral.TAILLETEXTE(Champ + "W", Xlistview.Font, true).Width;
							if (Largeur > Xlistview.Columns[NumColonne - 1].Width) {
								Xlistview.Columns[NumColonne - 1].Width = Largeur;
							}
							// The first field of a row creates the item and later fields become
							// its sub-items, so rows with fewer fields simply have fewer cells.
							if (NumColonne == 1) {
								ListViewItem Ligne = new ListViewItem();
								Ligne.Text = Champ;
								Lignes.Add(Ligne);
							} 
							else {
								try {
									Lignes[Lignes.Count - 1].SubItems.Add(Champ);
								} 
								catch (Exception) {
								}
							}
						}
						if (Car == ';') {
							NumColonne = 0;
						}
						Champ = "";
					} 
					else {
						Champ += Car.ToString();
					}
				}
			}
			// Items are added only after the whole text is parsed.
			foreach (ListViewItem Ligne in Lignes) {
				Xlistview.Items.Add(Ligne);
			}
			bool AvecTitres = false;
			if (NbTitres == 0) {
				Xlistview.HeaderStyle = ColumnHeaderStyle.None;
			} 
			else {
				AvecTitres = true;
				Xlistview.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			}
			if (PosOpt <= 0) {
				PosOpt = 1;
			}
			int NbLignes = Xlistview.Items.Count;
			if (NbLignes > 0) {
				for (int i = 0; i < NbLignes; i++) {
					if (Xlistview.Items[i].Selected == true) {
						Xlistview.Items[i].Selected = false;
					}
				}
				if (PosOpt > NbLignes) {
					PosOpt = NbLignes;
				}
				// EndUpdate comes before the selection in both branches, so BeginUpdate is always
				// balanced whether or not any rows exist.
				Xlistview.EndUpdate();
				Xlistview.Items[PosOpt - 1].Selected = true;
			} 
			else {
				Xlistview.EndUpdate();
			}
			if (AvecTitres == true) {
				return NbLignes + 1;
			}
			return NbLignes;
		}
		
		
		/// <summary>
		/// Builds a three-column list: a zero-width column holding each row's natural number, a
		/// rank column and a label column. Rows come from ListeOptNaturelle and ranks from
		/// ListeoptPrec pairs "ligne,ordre;". Ordre above 2 becomes 0. The first item is selected.
		/// The return value is the item count, plus one when a header is shown.
		/// </summary>
		internal static int ALIMENTELISTVIEWORDRE(ListView Xlistview, byte Ordre, string ListeOptNaturelle, string ListeoptPrec)
		{
			int NbTitres = 0;
			if (Ordre > 2) {
				Ordre = 0;
			}
			Xlistview.BeginUpdate();
			if (Xlistview.Items.Count > 0) {
				Xlistview.Items.Clear();
			}
			if (Xlistview.Columns.Count > 0) {
				Xlistview.Columns.Clear();
			}
			Xlistview.View = View.Details;
			Xlistview.FullRowSelect = true;
			fgeneral.Units.fgeneral.INITCONSERVESELECTION(Xlistview);
			if (! string.IsNullOrEmpty(ListeOptNaturelle)) {
				List<LigneOrdre> Lignes = new List<LigneOrdre>();
				string TitreOrdre = "";
				string TitreLibelle = "";
				int LargeurOrdre = 0;
				int LargeurLibelle = 0;
				int NumChamp;
				if (ListeOptNaturelle[ListeOptNaturelle.Length - 1] != ';') {
					ListeOptNaturelle += ";";
				}
				// PosFinTitre is at least 1 because a ';' is always present. It is 1 when the text
				// starts with ';', which leaves both titles empty.
				int PosFinTitre = ListeOptNaturelle.IndexOf(';') + 1;
				if (PosFinTitre > 1) {
					string LigneTitre = ListeOptNaturelle.Substring(0, PosFinTitre);
					NumChamp = 1;
					for (int i = 0; i < LigneTitre.Length; i++) {
						char Car = LigneTitre[i];
						if (Car == ',') {
							NumChamp++;
						} 
						else if (Car == ';') {
							// The rank title gets a width and counts as a header only when Ordre
							// is above 0. Otherwise its column keeps width 0 and stays hidden.
							if (Ordre > 0 && TitreOrdre != "") {
								LargeurOrdre = fgeneral.Units.fgeneral.TAILLETEXTE(TitreOrdre + "W", Xlistview.Font, true).Width;
								NbTitres++;
							}
							if (TitreLibelle != "") {
								LargeurLibelle = fgeneral.Units.fgeneral.TAILLETEXTE(TitreLibelle + "W", Xlistview.Font, true).Width;
								NbTitres++;
							}
							break;
						} 
						else if (NumChamp == 1) {
							TitreOrdre += Car.ToString();
						} 
						else if (NumChamp == 2) {
							TitreLibelle += Car.ToString();
						}
					}
				}
				Xlistview.Columns.Add("", 0, HorizontalAlignment.Left);
				Xlistview.Columns.Add(TitreOrdre, LargeurOrdre, HorizontalAlignment.Left);
				Xlistview.Columns.Add(TitreLibelle, LargeurLibelle, HorizontalAlignment.Left);
				string ListeLignes;
				// Everything after the title row holds the items, and only the first field of each
				// row is kept as its label.
				if (PosFinTitre < ListeOptNaturelle.Length) {
					ListeLignes = ListeOptNaturelle.Substring(PosFinTitre);
				} 
				else {
					ListeLignes = "";
				}
				int NbLignes = 0;
				if (ListeLignes != "") {
					string Libelle = "";
					NumChamp = 1;
					for (int i = 0; i < ListeLignes.Length; i++) {
						char Car = ListeLignes[i];
						if (Car == ',') {
							NumChamp++;
						} 
						else if (Car == ';') {
							NbLignes++;
							LigneOrdre Ligne = new LigneOrdre();
							Ligne.NoDeLigne = NbLignes;
							Ligne.NoDOrdre = -1;
							Ligne.Libelle = Libelle;
							Lignes.Add(Ligne);
							// The rank column is widened for the row numbers only when it is
							// visible.
							if (LargeurOrdre > 0) {
								int Largeur = fgeneral.Units.fgeneral.TAILLETEXTE(NbLignes.ToString() + "W", Xlistview.Font, true).Width;
								if (Largeur > Xlistview.Columns[1].Width) {
									Xlistview.Columns[1].Width = Largeur;
								}
							}
							if (Libelle != "") {
								int Largeur = fgeneral.Units.fgeneral.TAILLETEXTE(Libelle + "W", Xlistview.Font, true).Width;
								if (Largeur > Xlistview.Columns[2].Width) {
									Xlistview.Columns[2].Width = Largeur;
								}
							}
							Libelle = "";
							NumChamp = 1;
						} 
						else if (NumChamp == 1) {
							Libelle += Car.ToString();
						}
					}
				}
				if (NbLignes > 0) {
					int OrdreMax = -1;
					if (! string.IsNullOrEmpty(ListeoptPrec)) {
						if (ListeoptPrec[ListeoptPrec.Length - 1] != ';') {
							ListeoptPrec += ";";
						}
						string ChampLigne = "";
						string ChampOrdre = "";
						NumChamp = 1;
						for (int i = 0; i < ListeoptPrec.Length; i++) {
							char Car = ListeoptPrec[i];
							if (Car == ',') {
								NumChamp++;
							} 
							else if (Car == ';') {
								int NoLigne;
								int NoOrdre;
								// A pair is used only when both fields parse. Rank 0 counts as
								// unassigned unless Ordre is 2. Ranks from 0 to NbLignes and rows
								// from 1 to NbLignes are accepted. When a row appears twice, the
								// later pair wins, but OrdreMax keeps the highest rank seen.
								if (ChampLigne != "" && ChampOrdre != "" && ValEntier(ChampLigne, out NoLigne) && ValEntier(ChampOrdre, out NoOrdre)) {
									if (NoOrdre == 0 && Ordre != 2) {
										NoOrdre = -1;
									}
									if (NoOrdre >= 0 && NoOrdre <= NbLignes && NoLigne > 0 && NoLigne <= NbLignes) {
										foreach (LigneOrdre Ligne in Lignes) {
											if (Ligne.NoDeLigne == NoLigne) {
												if (Ligne.NoDOrdre != NoOrdre) {
													Ligne.NoDOrdre = NoOrdre;
												}
												if (NoOrdre > OrdreMax) {
													OrdreMax = NoOrdre;
												}
												break;
											}
										}
									}
								}
								ChampLigne = "";
								ChampOrdre = "";
								NumChamp = 1;
							} 
							else if (NumChamp == 1) {
								ChampLigne += Car.ToString();
							} 
							else if (NumChamp == 2) {
								ChampOrdre += Car.ToString();
							}
						}
					}
					// When no valid pair exists, the list keeps its natural order and each rank
					// equals the row number.
					if (OrdreMax < 0) {
						foreach (LigneOrdre Ligne in Lignes) {
							ListViewItem Element = new ListViewItem();
							Element.Text = Ligne.NoDeLigne.ToString();
							Element.SubItems.Add(Ligne.NoDeLigne.ToString());
							Element.SubItems.Add(Ligne.Libelle);
							Xlistview.Items.Add(Element);
						}
					} 
					else if (OrdreMax == 0) {
						foreach (LigneOrdre Ligne in Lignes) {
							ListViewItem Element = new ListViewItem();
							Element.Text = Ligne.NoDeLigne.ToString();
							Element.SubItems.Add("0");
							Element.SubItems.Add(Ligne.Libelle);
							Xlistview.Items.Add(Element);
						}
					} 
					else {
						// Unassigned rows get rank 0 with Ordre 2. Otherwise they get ranks after
						// OrdreMax in natural order. For natural rows A, B, C with pairs "3,1;1,2"
						// and Ordre 1, B receives rank 3.
						foreach (LigneOrdre Ligne in Lignes) {
							if (Ligne.NoDOrdre == -1) {
								if (Ordre == 2) {
									Ligne.NoDOrdre = 0;
								} 
								else {
									OrdreMax++;
									Ligne.NoDOrdre = OrdreMax;
								}
							}
						}
						// Rows are listed by rank and, within a rank, in natural order. The
						// displayed rank is renumbered without gaps, so ranks 2 and 5 show as 1
						// and 2. The example above shows C 1, A 2, B 3.
						int Rang = 0;
						for (int NoOrdre = 1; NoOrdre <= OrdreMax; NoOrdre++) {
							foreach (LigneOrdre Ligne in Lignes) {
								if (Ligne.NoDOrdre == NoOrdre) {
									Rang++;
									ListViewItem Element = new ListViewItem();
									Element.Text = Ligne.NoDeLigne.ToString();
									Element.SubItems.Add(Rang.ToString());
									Element.SubItems.Add(Ligne.Libelle);
									Xlistview.Items.Add(Element);
								}
							}
						}
						// With Ordre 2, rank-0 rows come last and show "0". In the example, B is
						// listed after C and A.
						if (Ordre == 2) {
							foreach (LigneOrdre Ligne in Lignes) {
								if (Ligne.NoDOrdre == 0) {
									ListViewItem Element = new ListViewItem();
									Element.Text = Ligne.NoDeLigne.ToString();
									Element.SubItems.Add("0");
									Element.SubItems.Add(Ligne.Libelle);
									Xlistview.Items.Add(Element);
								}
							}
						}
					}
				}
			}
			bool AvecTitres = false;
			if (NbTitres == 0) {
				Xlistview.HeaderStyle = ColumnHeaderStyle.None;
			} 
			else {
				AvecTitres = true;
				Xlistview.HeaderStyle = ColumnHeaderStyle.Nonclickable;
			}
			int NbElements = Xlistview.Items.Count;
			if (NbElements > 0) {
				for (int i = 0; i < NbElements; i++) {
					if (Xlistview.Items[i].Selected == true) {
						Xlistview.Items[i].Selected = false;
					}
				}
				Xlistview.EndUpdate();
				Xlistview.Items[0].Selected = true;
			} 
			else {
				Xlistview.EndUpdate();
			}
			if (AvecTitres == true) {
				return NbElements + 1;
			}
			return NbElements;
		}
		
		
		/// <summary>
		/// True only when the text parses with the invariant culture and lies within the inclusive
		/// bounds. With bounds 0 and 20, "12.5" is accepted, while "12,5" and "" are not.
		/// </summary>
		internal static bool VALMINMAXCOMP(string ligsaisie, double MinSaisie, double maxSaisie)
		{
			bool Resultat = false;
			double Valeur;
			if (! string.IsNullOrEmpty(ligsaisie)) {
				if (ValReel(ligsaisie, out Valeur) && Valeur >= MinSaisie && Valeur <= maxSaisie) {
					Resultat = true;
				}
			}
			return Resultat;
		}
		
		
		internal static bool ACCEPTECAR(char car, bool premcar, string texteencours, string listeautorise, int Selection)
		{
			return fgeneral.Units.fgeneral.TESTUNCAR(car, premcar, texteencours, listeautorise, Selection);
		}
		
		
		/// <summary>
		/// 0 means no time is recorded. While Environment.TickCount is under 100 ms past the stored
		/// tick, the current tick is returned; otherwise 0 is returned. A tick of 0 becomes 1 so
		/// that a live result never reads as none. Stored 5000 with now 5050 returns 5050, and now
		/// 5100 returns 0. When the two ticks have different signs, the result is 0.
		/// </summary>
		internal static int TICKCOMPARE(int DernierTickErreur)
		{
			if (DernierTickErreur != 0) {
				int TickActuel = Environment.TickCount;
				if (TickActuel == 0) {
					TickActuel = 1;
				}
				long TickLimite = DernierTickErreur;
				// Branch for both ticks negative, after TickCount has wrapped. Stored -2000 with
				// now -1950 sets the limit to -1900 and returns -1950.
				if (TickActuel < 0) {
					if (TickLimite < 0) {
						if (TickActuel > TickLimite) {
							TickLimite += 100;
							if (TickLimite >= 0) {
								DernierTickErreur = 0;
							} 
							else if (TickActuel > TickLimite) {
								DernierTickErreur = 0;
							} 
							else {
								DernierTickErreur = TickActuel;
							}
						} 
						else if (TickActuel == TickLimite) {
							DernierTickErreur = TickActuel;
						} 
						else {
							DernierTickErreur = 0;
						}
					} 
					else {
						DernierTickErreur = 0;
					}
				} 
				else if (TickLimite < 0) {
					DernierTickErreur = 0;
				} 
				else {
					TickLimite += 100;
					if (TickActuel < TickLimite) {
						DernierTickErreur = TickActuel;
					} 
					else {
						DernierTickErreur = 0;
					}
				}
			}
			return DernierTickErreur;
		}
		
		
		/// <summary>
		/// Compares the vertical ranges [T1h, T1B] and [T2h, T2b]. Edges one pixel apart are first
		/// made equal. The result is true only when one range contains the other. Label 10..25
		/// against button 9..30 gives true, while 10..25 against 20..40 gives false.
		/// </summary>
		internal static bool COMPARETOP(int T1h, int T1B, int T2h, int T2b)
		{
			if (T1h == T2h + 1) {
				T2h = T1h;
			} 
			else if (T1h == T2h - 1) {
				T1h = T2h;
			}
			if (T1B == T2b + 1) {
				T2b = T1B;
			} 
			else if (T1B == T2b - 1) {
				T1B = T2b;
			}
			if (T1h >= T2h && T1B <= T2b) {
				return true;
			}
			if (T1h <= T2h && T1B >= T2b) {
				return true;
			}
			return false;
		}
		
		
		/// <summary>
		/// Finds the number label that belongs to a control, or the control that belongs to a
		/// label, and returns the label's text as a number from 0 to 9, or -1. A ButtonE's label
		/// sits at Left + 5, matching BOUTONSMENUINITFONT. A radio button's or checkbox's label
		/// ends where the control begins. The vertical match uses COMPARETOP.
		/// </summary>
		internal static int BTNOULABELORIGINE(bool bouton, object sender)
		{
			int Resultat;
			string Numero = "";
			int PosX;
			int Haut;
			int Bas;
			Control Parent;
			if (sender is ButtonE || sender is RadioButton || sender is CheckBox) {
				Control Ctrl = (Control)sender;
				bool EstBouton;
				if (sender is ButtonE) {
					PosX = Ctrl.Left + 5;
					EstBouton = true;
				} 
				else {
					PosX = Ctrl.Left;
					EstBouton = false;
				}
				Haut = Ctrl.Top;
				Bas = Haut + Ctrl.Height - 1;
				Parent = Ctrl.Parent;
				if (Parent != null) {
					int NbControles = Parent.Controls.Count;
					for (int i = 0; i < NbControles; i++) {
						Control Etiquette = Parent.Controls[i];
						if (Etiquette is Label) {
							if (EstBouton == true) {
								if (Etiquette.Left == PosX && COMPARETOP(Haut, Bas, Etiquette.Top, Etiquette.Top + Etiquette.Height - 1)) {
									Numero = Etiquette.Text;
									break;
								}
							} 
							else if (Etiquette.Left + Etiquette.Width == PosX && COMPARETOP(Haut, Bas, Etiquette.Top, Etiquette.Top + Etiquette.Height - 1)) {
								Numero = Etiquette.Text;
								break;
							}
						}
					}
				}
			} 
			else if (sender is Label) {
				// For a label sender, bouton chooses which side to look on. Only ButtonE and
				// RadioButton controls can match, and the label's own text is returned once a
				// match is found.
				Control Etiquette = (Control)sender;
				if (bouton == true) {
					PosX = Etiquette.Left - 5;
				} 
				else {
					PosX = Etiquette.Left + Etiquette.Width;
				}
				Haut = Etiquette.Top;
				Bas = Haut + Etiquette.Height - 1;
				Parent = Etiquette.Parent;
				if (Parent != null) {
					int NbControles = Parent.Controls.Count;
					for (int i = 0; i < NbControles; i++) {
						Control Ctrl = Parent.Controls[i];
						if ((Ctrl is ButtonE || Ctrl is RadioButton) && Ctrl.Left == PosX && COMPARETOP(Haut, Bas, Ctrl.Top, Ctrl.Top + Ctrl.Height - 1)) {
							Numero = Etiquette.Text;
							break;
						}
					}
				}
			}
			if (! string.IsNullOrEmpty(Numero)) {
				if (ValEntier(Numero, out Resultat)) {
					if (Resultat < 0) {
						Resultat = -1;
					}
					if (Resultat > 9) {
						Resultat = -1;
					}
				} 
				else {
					Resultat = -1;
				}
			} 
			else {
				Resultat = -1;
			}
			return Resultat;
		}
		
		
		/// <summary>
		/// NumRech must parse to a number from 1 to 9 and must equal a label's text exactly. A
		/// label is considered when visible, or when both PremActive and FocusActive are set. With
		/// FocusActive, a ButtonE gets focus, and a radio button is checked and focused only when
		/// PremActive is set. A checkbox is focused with PremActive, otherwise toggled. The number
		/// is returned, or -1.
		/// </summary>
		internal static int BTNOULABELEXISTE(bool bouton, Control PanneauParent, string NumRech, bool FocusActive, bool PremActive)
		{
			int Resultat = -1;
			int Numero;
			if (! ValEntier(NumRech, out Numero)) {
				Numero = -1;
			}
			if (Numero < 1) {
				Numero = -1;
			}
			if (Numero > 9) {
				Numero = -1;
			}
			if (Numero > 0) {
				int NbControles = PanneauParent.Controls.Count;
				for (int i = 0; i < NbControles; i++) {
					Control Etiquette = PanneauParent.Controls[i];
					if (Etiquette is Label && (Etiquette.Visible == true || PremActive == true && FocusActive == true) && Etiquette.Text == NumRech) {
						int PosX;
						int Haut = Etiquette.Top;
						int Bas;
						if (bouton == true) {
							PosX = Etiquette.Left - 5;
							Bas = Haut + Etiquette.Height - 1;
							for (int j = 0; j < NbControles; j++) {
								Control Ctrl = PanneauParent.Controls[j];
								if (Ctrl is ButtonE && Ctrl.Left == PosX && COMPARETOP(Haut, Bas, Ctrl.Top, Ctrl.Top + Ctrl.Height - 1)) {
									if (FocusActive == true) {
										Ctrl.Focus();
									}
									Resultat = Numero;
									break;
								}
							}
						} 
						else {
							PosX = Etiquette.Left + Etiquette.Width;
							Bas = Haut + Etiquette.Height;
							for (int j = 0; j < NbControles; j++) {
								Control Ctrl = PanneauParent.Controls[j];
								if ((Ctrl is RadioButton || Ctrl is CheckBox) && Ctrl.Left == PosX && COMPARETOP(Haut, Bas, Ctrl.Top, Ctrl.Top + Ctrl.Height - 1)) {
									if (FocusActive == true) {
										if (Ctrl is RadioButton) {
											RadioButton Radio = (RadioButton)Ctrl;
											if (PremActive == true) {
												Radio.Focus();
											}
											Radio.Checked = true;
										} 
										else {
											CheckBox CaseACocher = (CheckBox)Ctrl;
											if (PremActive == true) {
												CaseACocher.Focus();
											} 
											else {
												CaseACocher.Checked = ! CaseACocher.Checked;
											}
										}
									}
									Resultat = Numero;
									break;
								}
							}
						}
					}
					if (Resultat != -1) {
						break;
					}
				}
			}
			return Resultat;
		}
		
		
		/// <summary>
		/// Returns the digits of the checked boxes in control order with no repeats. Boxes 1 and 3
		/// checked gives "13". "" means there are boxes but none is checked, and "\0" means there
		/// are no boxes.
		/// </summary>
		internal static string CHECKEDLISTEBTN5(Control parentcontrol)
		{
			int NbCases = 0;
			string Liste = "";
			int NbControles = parentcontrol.Controls.Count;
			for (int i = 0; i < NbControles; i++) {
				if (parentcontrol.Controls[i] is CheckBox) {
					NbCases++;
					CheckBox CaseACocher = (CheckBox)parentcontrol.Controls[i];
					if (CaseACocher.Checked == true) {
						int Numero = BTNOULABELORIGINE(false, parentcontrol.Controls[i]);
						if (Numero >= 1 && Numero <= 9) {
							string Chiffre = Numero.ToString();
							if (Liste.IndexOf(Chiffre) < 0) {
								Liste += Chiffre;
							}
						}
					}
				}
			}
			if (NbCases == 0) {
				Liste = "\0";
			}
			return Liste;
		}
		
		
		/// <summary>
		/// Toggles the NumCheckBox-th checkbox, counting from 1 in the parent's control order. A
		/// number out of range changes nothing.
		/// </summary>
		internal static void CHANGECHECKEDBTN5(Control parentcontrol, int NumCheckBox)
		{
			int NbCases = 0;
			int NbControles = parentcontrol.Controls.Count;
			for (int i = 0; i < NbControles; i++) {
				if (parentcontrol.Controls[i] is CheckBox) {
					NbCases++;
					if (NbCases == NumCheckBox) {
						CheckBox CaseACocher = (CheckBox)parentcontrol.Controls[i];
						CaseACocher.Checked = ! CaseACocher.Checked;
						break;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Returns the label number of the first checked radio button in control order, or -1 when
		/// none is checked or no label is found.
		/// </summary>
		internal static int CHECKEDBTN5(Control parentcontrol)
		{
			int Resultat = -1;
			int NbControles = parentcontrol.Controls.Count;
			for (int i = 0; i < NbControles; i++) {
				if (parentcontrol.Controls[i] is RadioButton) {
					RadioButton Radio = (RadioButton)parentcontrol.Controls[i];
					if (Radio.Checked == true) {
						Resultat = BTNOULABELORIGINE(false, parentcontrol.Controls[i]);
						break;
					}
				}
			}
			return Resultat;
		}
		
		
		/// <summary>
		/// Removes the current menu's buttons and labels from the parent of the first button and
		/// swallows any error. When bougervisi is set and the parent is a visible Panel, the panel
		/// is hidden during removal and shown again afterwards. The arrays are emptied and the
		/// holder is freed, but the field keeps its reference.
		/// </summary>
		internal static void BOUTONSMENUSUPPRIME(bool bougervisi)
		{
			if (VG_GPanelBoutons != null) {
				int NbElements;
				Control Parent = null;
				bool ParentVisible = false;
				try {
					ButtonE[] Boutons = VG_GPanelBoutons.panelBoutonslistebtn;
					NbElements = Boutons != null ? Boutons.Length : 0;
					if (NbElements > 0) {
						Parent = VG_GPanelBoutons.panelBoutonslistebtn[0].Parent;
						if (Parent == null) {
							NbElements = 0;
						}
					}
				} 
				catch (Exception) {
					NbElements = 0;
				}
				if (NbElements > 0) {
					if (Parent is Panel) {
						ParentVisible = Parent.Visible;
						if (ParentVisible && bougervisi) {
							Parent.Visible = false;
						}
					}
					for (int i = 0; i < NbElements; i++) {
						try {
							Parent.Controls.Remove(VG_GPanelBoutons.panelBoutonslistebtn[i]);
						} 
						catch (Exception) {
						}
					}
					VG_GPanelBoutons.panelBoutonslistebtn = new ButtonE[0];
				}
				try {
					Label[] Etiquettes = VG_GPanelBoutons.panelBoutonslistelabel;
					NbElements = Etiquettes != null ? Etiquettes.Length : 0;
				} 
				catch (Exception) {
					NbElements = 0;
				}
				if (NbElements > 0) {
					for (int i = 0; i < NbElements; i++) {
						try {
							Parent.Controls.Remove(VG_GPanelBoutons.panelBoutonslistelabel[i]);
						} 
						catch (Exception) {
						}
					}
					VG_GPanelBoutons.panelBoutonslistelabel = new Label[0];
				}
				Borland.Delphi.TObjectHelper.Free(VG_GPanelBoutons);
				if (Parent != null && ParentVisible && bougervisi && Parent is Panel) {
					Parent.Visible = true;
				}
			}
		}
		
		
		/// <summary>
		/// Removes the menu, then every control in the form or panel, walking backwards so that
		/// removals do not shift the indices still to visit. The controls are removed but not
		/// disposed here.
		/// </summary>
		public static void BOUTONSTITREMENUSUPPRIME(object XformOuXpanneau)
		{
			if (XformOuXpanneau is Form || XformOuXpanneau is Panel) {
				BOUTONSMENUSUPPRIME(false);
				Control Conteneur = (Control)XformOuXpanneau;
				int NbControles;
				try {
					NbControles = Conteneur.Controls.Count;
				} 
				catch (Exception) {
					NbControles = 0;
				}
				for (int i = NbControles - 1; i >= 0; i--) {
					try {
						Conteneur.Controls.Remove(Conteneur.Controls[i]);
					} 
					catch (Exception) {
					}
				}
			}
		}
		
		
		/// <summary>
		/// Focuses menu button PosTopBtn, counting from 1 to 9, and enables its parent first if
		/// needed. Returns 0 when focused. Returns 1 when the menu exists but the button is missing
		/// or has no parent. Returns 2 when the position is out of range, there is no menu, or an
		/// error occurs.
		/// </summary>
		public static byte FOCUSMENUINIT(int PosTopBtn)
		{
			byte Resultat = 2;
			if (PosTopBtn > 0 && PosTopBtn < 10 && VG_GPanelBoutons != null) {
				try {
					Resultat = 1;
					ButtonE[] Boutons = VG_GPanelBoutons.panelBoutonslistebtn;
					int NbBoutons = Boutons != null ? Boutons.Length : 0;
					if (NbBoutons >= PosTopBtn) {
						Control Parent = VG_GPanelBoutons.panelBoutonslistebtn[PosTopBtn - 1].Parent;
						if (Parent != null) {
							if (! Parent.Enabled) {
								Parent.Enabled = true;
							}
							int Index = Parent.Controls.IndexOf(VG_GPanelBoutons.panelBoutonslistebtn[PosTopBtn - 1]);
							if (Index > -1) {
								Parent.Controls[Index].Focus();
								Resultat = 0;
							}
						}
					}
				} 
				catch (Exception) {
					Resultat = 2;
				}
			}
			return Resultat;
		}
		
		
		/// <summary>
		/// Rebuilds the menu as a vertical stack of centred ButtonE controls, each with a number
		/// label, inside a form or panel. Options stop at the first empty one. The buttons route
		/// their clicks and keys to VG_GPanelBoutons handlers. The button at PosOpt gets focus, or
		/// the first button when PosOpt is out of range.
		/// </summary>
		public static void BOUTONSMENUINITFONT(object XformOuXpanneau, int PosTopBtn, Font Xfont, TPanelBoutonsProc panelBoutonsProcedure, int PosOpt, string Opt1, string Opt2, string Opt3, string Opt4, string Opt5, string Opt6, string Opt7, string Opt8, string Opt9, uint extra, byte bip)
		{
			// The old menu is always removed, even when no new one is built because there are no
			// options or the container type is wrong.
			BOUTONSMENUSUPPRIME(true);
			string[] Options = new string[] { Opt1, Opt2, Opt3, Opt4, Opt5, Opt6, Opt7, Opt8, Opt9 };
			int NbOptions = 0;
			for (int i = 0; i < 9; i++) {
				if (string.IsNullOrEmpty(Options[i])) {
					break;
				}
				NbOptions++;
			}
			if (NbOptions > 0 && (XformOuXpanneau is Form || XformOuXpanneau is Panel)) {
				Control Conteneur = (Control)XformOuXpanneau;
				int Marge;
				if (fgeneral.Units.fgeneral.TPPDA()) {
					Marge = 5;
				} 
				else {
					Marge = 4;
				}
				// -2 places the buttons at the very top. Any other negative value, and 0, give a
				// top of 30.
				if (PosTopBtn == -2) {
					PosTopBtn = 0;
				} 
				else {
					if (PosTopBtn < 0) {
						PosTopBtn = 0;
					}
					if (PosTopBtn == 0) {
						PosTopBtn = 30;
					}
				}
				VG_GPanelBoutons = new TPanelBoutons();
				VG_GPanelBoutons.panelBoutonsProc = panelBoutonsProcedure;
				int LargeurZone = Conteneur.ClientRectangle.Width;
				int HauteurZone = Conteneur.ClientRectangle.Height;
				// With no font given, a hidden temporary Button is added to the container to pick
				// up its font, then removed and disposed.
				if (Xfont == null) {
					Button BoutonTemp = new Button();
					BoutonTemp.Visible = false;
					Conteneur.Controls.Add(BoutonTemp);
					Xfont = BoutonTemp.Font;
					Conteneur.Controls.Remove(BoutonTemp);
					BoutonTemp.Dispose();
				}
				Size TailleCar = fgeneral.Units.fgeneral.TAILLETEXTE("W", Xfont, true);
				int HauteurTexte = TailleCar.Height;
				// With a text height of 13 and a margin of 4, the ideal button height is 13 + 8 +
				// 1 = 22.
				int HauteurIdeale = HauteurTexte + 2 * Marge + 1;
				int LargeurCar = TailleCar.Width;
				int LargeurTexteMax = 0;
				for (int i = 0; i < NbOptions; i++) {
					if (string.IsNullOrEmpty(Options[i])) {
						break;
					}
					int LargeurTexte = fgeneral.Units.fgeneral.TAILLETEXTE(Options[i], Xfont, true).Width;
					if (LargeurTexte > LargeurTexteMax) {
						LargeurTexteMax = LargeurTexte;
					}
				}
				int PosTop = PosTopBtn;
				int DecalageLabel = 0;
				int HauteurLabel = 0;
				bool NumeroVisible;
				if ((extra & 2) == 2) {
					NumeroVisible = false;
				} 
				else {
					NumeroVisible = true;
				}
				Color CouleurNumero;
				if (VG_GBoutonsMenuLabelColor == Color.Empty) {
					CouleurNumero = Color.MediumBlue;
				} 
				else {
					CouleurNumero = VG_GBoutonsMenuLabelColor;
				}
				// Room per button is the zone height minus the top, minus 3 px per button, divided
				// by the count. A zone of 300, top 30 and 5 options give (300 - 30 - 15) / 5 = 51.
				int HauteurBouton = (int)Math.Truncate((double)(HauteurZone - PosTop - NbOptions * 3) / (double)NbOptions);
				// The height is capped at the ideal and given the same parity as the text, so the
				// label offset comes out exact. Text 13 turns 22 into 23, giving an offset of (23
				// - 13) / 2 = 5. An offset below the margin hides the numbers.
				if (HauteurBouton >= HauteurIdeale) {
					HauteurBouton = HauteurIdeale;
					if (HauteurTexte % 2 != 0) {
						if (HauteurBouton % 2 == 0) {
							HauteurBouton++;
						}
					} 
					else if (HauteurBouton % 2 != 0) {
						HauteurBouton++;
					}
					DecalageLabel = (int)Math.Truncate((HauteurBouton - HauteurTexte) / 2d);
					if (DecalageLabel < Marge) {
						NumeroVisible = false;
					} 
					else {
						HauteurLabel = HauteurTexte;
					}
				} 
				else {
					// When there is too little room, numbers are hidden and buttons keep at least
					// 10 px, so the stack can run past the zone.
					NumeroVisible = false;
					if (HauteurBouton < 10) {
						HauteurBouton = 10;
					}
				}
				int LargeurBouton;
				// Width is the widest text plus 10, with two "W" widths added when numbers show. A
				// button wider than the zone shrinks to zone minus 4 and loses its numbers, and a
				// narrower one is widened to 150.
				if (! NumeroVisible) {
					LargeurBouton = LargeurTexteMax + 10;
					DecalageLabel = 0;
					HauteurLabel = HauteurBouton;
				} 
				else {
					LargeurBouton = LargeurTexteMax + 2 * LargeurCar + 10;
				}
				if (LargeurBouton > LargeurZone) {
					LargeurBouton = LargeurZone - 4;
					NumeroVisible = false;
				} 
				else if (LargeurBouton < 150) {
					LargeurBouton = 150;
				}
				PosTop += 3;
				int PosGauche = (int)Math.Truncate((LargeurZone - LargeurBouton) / 2d);
				VG_GPanelBoutons.panelBoutonslistebtn = new ButtonE[NbOptions];
				VG_GPanelBoutons.panelBoutonslistelabel = new Label[NbOptions];
				// Each button stays hidden until its label exists. The label sits at button Left +
				// 5, which is the offset that BTNOULABELORIGINE and BTNOULABELEXISTE look for.
				for (int i = 1; i <= NbOptions; i++) {
					ButtonE Bouton = new ButtonE();
					VG_GPanelBoutons.panelBoutonslistebtn[i - 1] = Bouton;
					Bouton.Visible = false;
					Bouton.NumeroVisible = NumeroVisible;
					Bouton.Numero = i;
					Bouton.NumeroColor = CouleurNumero;
					Bouton.Top = PosTop;
					Bouton.Left = PosGauche;
					Bouton.Height = HauteurBouton;
					Bouton.Width = LargeurBouton;
					Bouton.Text = Options[i - 1];
					Bouton.Gradient = VG_GBoutonsMenuGradient;
					if (VG_GBoutonsMenuBackColor != Color.Empty) {
						Bouton.FondColor = VG_GBoutonsMenuBackColor;
					} 
					else {
						Bouton.FondColor = SystemColors.Control;
					}
					Bouton.Font = Xfont;
					Conteneur.Controls.Add(Bouton);
					Bouton.Click += new EventHandler(VG_GPanelBoutons.panelBoutonsAction_Click);
					Bouton.KeyDown += new KeyEventHandler(VG_GPanelBoutons.PanelBoutonsAction_KeyDown);
					Bouton.KeyPress += new KeyPressEventHandler(VG_GPanelBoutons.PanelBoutonsAction_KeyPress);
					Label Etiquette = new Label();
					VG_GPanelBoutons.panelBoutonslistelabel[i - 1] = Etiquette;
					Etiquette.Left = PosGauche + 5;
					Etiquette.Top = PosTop + DecalageLabel;
					Etiquette.Height = HauteurLabel;
					Etiquette.Width = LargeurCar;
					Etiquette.Text = i.ToString();
					Etiquette.BackColor = Bouton.BackColor;
					Etiquette.ForeColor = CouleurNumero;
					Etiquette.Font = Xfont;
					Etiquette.Visible = NumeroVisible;
					Conteneur.Controls.Add(Etiquette);
					Bouton.Visible = true;
					PosTop = PosTop + 3 + HauteurBouton;
				}
				// If focusing PosOpt reports that the button is missing, the first button is
				// focused instead.
				if (PosOpt <= 0 || PosOpt > NbOptions) {
					PosOpt = 1;
				}
				if (FOCUSMENUINIT(PosOpt) == 1) {
					FOCUSMENUINIT(1);
				}
			}
		}
		
		
		/// <summary>
		/// Builds the menu with no font, so the container's own font is used.
		/// </summary>
		public static void BOUTONSMENUINIT(object XformOuXpanneau, int PosTopBtn, TPanelBoutonsProc panelBoutonsProcedure, int PosOpt, string Opt1, string Opt2, string Opt3, string Opt4, string Opt5, string Opt6, string Opt7, string Opt8, string Opt9, uint extra, byte bip)
		{
			BOUTONSMENUINITFONT(XformOuXpanneau, PosTopBtn, null, panelBoutonsProcedure, PosOpt, Opt1, Opt2, Opt3, Opt4, Opt5, Opt6, Opt7, Opt8, Opt9, extra, bip);
		}
		
		
		/// <summary>
		/// Records where the press happened inside the title label, which starts a drag. This is
		/// skipped when fgeneral.TPPDA() is true.
		/// </summary>
		internal static void TITREMENU_MouseDown(object sender, MouseEventArgs e)
		{
			if (! fgeneral.Units.fgeneral.TPPDA()) {
				VG_GTitreMenuXorig = e.X;
				VG_GTitreMenuYorig = e.Y;
			}
		}
		
		
		internal static void TITREMENU_MouseUp(object sender, MouseEventArgs e)
		{
			if (! fgeneral.Units.fgeneral.TPPDA()) {
				VG_GTitreMenuXorig = -1;
				VG_GTitreMenuYorig = -1;
			}
		}
		
		
		/// <summary>
		/// Moves the window holding the label's panel (label, then panel, then window) by how far
		/// the pointer moved from the recorded spot.
		/// </summary>
		internal static void TITREMENU_MouseMove(object sender, MouseEventArgs e)
		{
			if (! fgeneral.Units.fgeneral.TPPDA() && VG_GTitreMenuXorig != -1 && VG_GTitreMenuYorig != -1 && sender is Label) {
				Control Panneau = ((Label)sender).Parent;
				if (Panneau != null) {
					Control Fenetre = Panneau.Parent;
					if (Fenetre != null) {
						Fenetre.Left = Fenetre.Left + e.X - VG_GTitreMenuXorig;
						Fenetre.Top = Fenetre.Top + e.Y - VG_GTitreMenuYorig;
					}
				}
			}
		}
		
		
		/// <summary>
		/// Sizes the panel to the form's client area, inset by a one-pixel frame when AfficheCadre
		/// is set. HauteurMax above 0 overrides the height. A hidden "TITREINIT" label marks a
		/// panel that already has a title. It returns 3 plus the title label's height. It returns 0
		/// when there is no panel, on error, or when the marker exists without a title label.
		/// </summary>
		internal static int TITREMENUINITBTNGEN(Form Xform, Panel Xpanneau, Font XpanneauFont, int HauteurMax, string Titre, bool AfficheCadre, bool BtnSupp)
		{
			int HauteurTitre = 0;
			int Cadre;
			if (AfficheCadre == true) {
				Cadre = 1;
			} 
			else {
				Cadre = 0;
			}
			if (Xpanneau != null) {
				if (Xform != null) {
					if (Xpanneau.Width != Xform.ClientRectangle.Width - 2 * Cadre) {
						Xpanneau.Width = Xform.ClientRectangle.Width - 2 * Cadre;
					}
				}
				if (HauteurMax > 0) {
					if (Xpanneau.Height != HauteurMax - Cadre) {
						Xpanneau.Height = HauteurMax - Cadre;
					}
				} 
				else if (Xform != null) {
					if (Xpanneau.Height != Xform.ClientRectangle.Height - 2 * Cadre) {
						Xpanneau.Height = Xform.ClientRectangle.Height - 2 * Cadre;
					}
				}
				if (Xform != null) {
					if (Xpanneau.Top != Cadre) {
						Xpanneau.Top = Cadre;
					}
					if (Xpanneau.Left != Cadre) {
						Xpanneau.Left = Cadre;
					}
				}
				Color CouleurFond;
				if (VG_GTitreBackColor == Color.Empty) {
					CouleurFond = Color.Blue;
				} 
				else {
					CouleurFond = VG_GTitreBackColor;
				}
				Color CouleurTexte;
				if (VG_GTitreColor == Color.Empty) {
					CouleurTexte = Color.White;
				} 
				else {
					CouleurTexte = VG_GTitreColor;
				}
				bool TitreExiste = false;
				int IndexTitre = 0;
				try {
					int NbControles = Xpanneau.Controls.Count;
					if (NbControles > 0) {
						for (int i = 0; i < NbControles; i++) {
							Control Ctrl = Xpanneau.Controls[i];
							if (Ctrl is Label) {
								Ctrl.BackColor = CouleurFond;
								// Labels with Top 3 are treated as the title row, and the one at
								// Left 0 as the title. Index 0 can stand for not found because the
								// marker is added first.
								if (Ctrl.Text == "TITREINIT") {
									TitreExiste = true;
								} 
								else if (Ctrl.Top == 3) {
									Ctrl.ForeColor = CouleurTexte;
									if (Ctrl.Left == 0) {
										IndexTitre = i;
									}
								}
							}
							if (TitreExiste == true && IndexTitre != 0) {
								break;
							}
						}
						if (TitreExiste) {
							HauteurTitre = 0;
							if (IndexTitre != 0) {
								Xpanneau.Controls[IndexTitre].Text = " " + Titre;
								HauteurTitre = 3 + Xpanneau.Controls[IndexTitre].Height;
							} 
							else {
								// Returns early here, which skips BtnSupp and Xpanneau.Update.
								return HauteurTitre;
							}
						}
					}
				} 
				catch (Exception) {
					return 0;
				}
				// First call: adds the marker, a 3 px colour band at the top and a draggable title
				// label below it.
				if (! TitreExiste) {
					Label Marqueur = new Label();
					Marqueur.Width = 10;
					Marqueur.Height = 10;
					Marqueur.Top = 0;
					Marqueur.Left = 0;
					Marqueur.Text = "TITREINIT";
					Marqueur.Visible = false;
					Xpanneau.Controls.Add(Marqueur);
					Label Bandeau = new Label();
					Bandeau.Width = Xpanneau.Width;
					Bandeau.Height = 3;
					Bandeau.Top = 0;
					Bandeau.Left = 0;
					Bandeau.BackColor = CouleurFond;
					Xpanneau.Controls.Add(Bandeau);
					Label LabelTitre = new Label();
					LabelTitre.Width = Xpanneau.Width;
					if (! fgeneral.Units.fgeneral.TPPDA()) {
						LabelTitre.MouseDown += new MouseEventHandler(TITREMENU_MouseDown);
						LabelTitre.MouseUp += new MouseEventHandler(TITREMENU_MouseUp);
						LabelTitre.MouseMove += new MouseEventHandler(TITREMENU_MouseMove);
					}
					if (XpanneauFont == null) {
						Font Police;
						try {
							// Tahoma 9 is used when no font is given. If it cannot be created, the
							// label keeps its default font.
							Police = new Font("Tahoma", 9f, FontStyle.Regular);
						} 
						catch (Exception) {
							Police = null;
						}
						if (Police != null) {
							LabelTitre.Font = Police;
						}
					} 
					else {
						try {
							LabelTitre.Font = XpanneauFont;
						} 
						catch (Exception) {
						}
					}
					// Title height is the font's "X" height plus 1, with a minimum of 20.
					int HauteurLabel = fgeneral.Units.fgeneral.TAILLETEXTE("X", LabelTitre.Font, true).Height + 1;
					if (HauteurLabel < 20) {
						HauteurLabel = 20;
					}
					LabelTitre.Height = HauteurLabel;
					LabelTitre.Top = 3;
					LabelTitre.Left = 0;
					LabelTitre.BackColor = CouleurFond;
					LabelTitre.ForeColor = CouleurTexte;
					LabelTitre.Text = " " + Titre;
					Xpanneau.Controls.Add(LabelTitre);
					HauteurTitre = 3 + LabelTitre.Height;
				}
				if (BtnSupp == true) {
					BOUTONSMENUSUPPRIME(true);
				}
				Xpanneau.Update();
			}
			return HauteurTitre;
		}
		
		
		/// <summary>
		/// Title bar with the default font that leaves any menu in place.
		/// </summary>
		public static int TITREMENUINIT(Form Xform, Panel Xpanneau, int HauteurMax, string Titre, bool AfficheCadre)
		{
			return TITREMENUINITBTNGEN(Xform, Xpanneau, null, HauteurMax, Titre, AfficheCadre, false);
		}
		
		
		/// <summary>
		/// Hides every menu button and label. Returns the 1-based position of the button that had
		/// focus, or 0, so that BOUTONSMENUVISIBLE can restore it.
		/// </summary>
		public static int BOUTONSMENUCACHE()
		{
			int PosFocus = 0;
			if (VG_GPanelBoutons != null) {
				int NbElements;
				Control Parent = null;
				try {
					ButtonE[] Boutons = VG_GPanelBoutons.panelBoutonslistebtn;
					NbElements = Boutons != null ? Boutons.Length : 0;
					if (NbElements > 0) {
						Parent = VG_GPanelBoutons.panelBoutonslistebtn[0].Parent;
						if (Parent == null) {
							NbElements = 0;
						}
					}
				} 
				catch (Exception) {
					NbElements = 0;
				}
				for (int i = 1; i <= NbElements; i++) {
					try {
						if (VG_GPanelBoutons.panelBoutonslistebtn[i - 1].Focused) {
							PosFocus = i;
						}
						VG_GPanelBoutons.panelBoutonslistebtn[i - 1].Visible = false;
					} 
					catch (Exception) {
					}
				}
				try {
					Label[] Etiquettes = VG_GPanelBoutons.panelBoutonslistelabel;
					NbElements = Etiquettes != null ? Etiquettes.Length : 0;
				} 
				catch (Exception) {
					NbElements = 0;
				}
				for (int i = 0; i < NbElements; i++) {
					try {
						VG_GPanelBoutons.panelBoutonslistelabel[i].Visible = false;
					} 
					catch (Exception) {
					}
				}
			}
			return PosFocus;
		}
		
		
		/// <summary>
		/// Shows every menu button and label again and focuses button Index, counting from 1. Index
		/// 0 or below moves no focus.
		/// </summary>
		public static void BOUTONSMENUVISIBLE(int Index)
		{
			if (Index < 0) {
				Index = 0;
			}
			if (VG_GPanelBoutons != null) {
				int NbElements;
				Control Parent = null;
				try {
					ButtonE[] Boutons = VG_GPanelBoutons.panelBoutonslistebtn;
					NbElements = Boutons != null ? Boutons.Length : 0;
					if (NbElements > 0) {
						Parent = VG_GPanelBoutons.panelBoutonslistebtn[0].Parent;
						if (Parent == null) {
							NbElements = 0;
						}
					}
				} 
				catch (Exception) {
					NbElements = 0;
				}
				for (int i = 1; i <= NbElements; i++) {
					try {
						VG_GPanelBoutons.panelBoutonslistebtn[i - 1].Visible = true;
						if (i == Index) {
							try {
								VG_GPanelBoutons.panelBoutonslistebtn[i - 1].Focus();
							} 
							catch (Exception) {
							}
						}
					} 
					catch (Exception) {
					}
				}
				try {
					Label[] Etiquettes = VG_GPanelBoutons.panelBoutonslistelabel;
					NbElements = Etiquettes != null ? Etiquettes.Length : 0;
				} 
				catch (Exception) {
					NbElements = 0;
				}
				for (int i = 0; i < NbElements; i++) {
					try {
						VG_GPanelBoutons.panelBoutonslistelabel[i].Visible = true;
					} 
					catch (Exception) {
					}
				}
			}
		}
	}
}
