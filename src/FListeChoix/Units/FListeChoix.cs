/*
 * Shows a modal pick list of the records in a fixed-length record file and hands back the chosen
 * value and its row position. One dialog form is kept in a static field: it is created on demand,
 * set up through AFFICHEFORM, shown with ShowDialog, and then emptied of its per-call tables. The
 * remaining static colour fields hold overrides that callers set or reset through small
 * Mode-driven accessors. Internal helpers parse a column specification into TLigCol entries and
 * ListView columns, detect the line terminator at the end of a record, strip or pad field text,
 * and load the records found by the FBase search routines into the ListView. LANCERECHLISTVIEW
 * chains several searches into one list, each adding records to the list that the previous search
 * built, until the memory cap is reached or an error occurs.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FListeChoix.Units
{
	public sealed class FListeChoix
	{
		/// <summary>
		/// The one shared dialog. It is rebuilt when it is null or when its VG_FisDisposedCF flag
		/// is set, so every public entry point reuses the same form between calls.
		/// </summary>
		internal static FormListeChoix formListeChoixGen;

		/// <summary>
		/// Set to true by InitApplic, which the static constructor calls.
		/// </summary>
		internal static bool VG_GEnterValide;

		/// <summary>
		/// The five colour fields start as Color.Empty, meaning "no override". They change only
		/// through the BOITELISTECHOIX...COLOR accessors below.
		/// </summary>
		internal static Color VG_GFondBackColor;

		internal static Color VG_GBoutonsBackColor;

		internal static Color VG_GInputBackColor;

		internal static Color VG_GTitreBackColor;

		internal static Color VG_GTitreColor;

		/// <summary>
		/// Runs the class constructors of the units this class calls into before InitApplic. Their
		/// static state then exists before the first dialog call.
		/// </summary>
		static FListeChoix()
		{
			VG_GFondBackColor = Color.Empty;
			VG_GBoutonsBackColor = Color.Empty;
			VG_GInputBackColor = Color.Empty;
			VG_GTitreBackColor = Color.Empty;
			VG_GTitreColor = Color.Empty;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FBase.Units.FBase).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FboitesDiverses.Units.FboitesDiverses).TypeHandle);
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
			InitApplic();
		}

		/// <summary>
		/// Each colour accessor works the same way. Mode 1 resets to Color.Empty, Mode 2 stores the
		/// given colour, and any other Mode only reads. The current value is always returned, so
		/// for example (0, Color.Red) returns the stored colour unchanged.
		/// </summary>
		public static Color BOITELISTECHOIXTITREBACKCOLOR(byte Mode, Color TitreBackColor)
		{
			if (Mode == 1)
			{
				VG_GTitreBackColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				VG_GTitreBackColor = TitreBackColor;
			}
			return VG_GTitreBackColor;
		}

		/// <summary>
		/// Same reset/store/read pattern by Mode, applied to the title text colour.
		/// </summary>
		public static Color BOITELISTECHOIXTITRECOLOR(byte Mode, Color TitreColor)
		{
			if (Mode == 1)
			{
				VG_GTitreColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				VG_GTitreColor = TitreColor;
			}
			return VG_GTitreColor;
		}

		/// <summary>
		/// Same reset/store/read pattern by Mode, applied to the input background colour.
		/// </summary>
		public static Color BOITELISTECHOIXINPUTBACKCOLOR(byte Mode, Color InputBackColor)
		{
			if (Mode == 1)
			{
				VG_GInputBackColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				VG_GInputBackColor = InputBackColor;
			}
			return VG_GInputBackColor;
		}

		/// <summary>
		/// Same reset/store/read pattern by Mode, applied to the button background colour.
		/// </summary>
		public static Color BOITELISTECHOIXBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
		{
			if (Mode == 1)
			{
				VG_GBoutonsBackColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				VG_GBoutonsBackColor = BtnBackColor;
			}
			return VG_GBoutonsBackColor;
		}

		/// <summary>
		/// Same reset/store/read pattern by Mode, applied to the form background colour.
		/// </summary>
		public static Color BOITELISTECHOIXFONDBACKCOLOR(byte Mode, Color FondBackColor)
		{
			if (Mode == 1)
			{
				VG_GFondBackColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				VG_GFondBackColor = FondBackColor;
			}
			return VG_GFondBackColor;
		}

		/// <summary>
		/// With creation true, a form is built only if none exists or the current one is flagged
		/// disposed; an existing live form is reused and Xfont is ignored. With creation false, a
		/// live form is flagged and disposed. Any exception along the way makes the result false,
		/// which callers treat as "no dialog available".
		/// </summary>
		public static bool BOITELISTECHOIXGENFONT(bool creation, Font Xfont)
		{
			bool result = true;
			try
			{
				if (creation)
				{
					if (formListeChoixGen == null)
					{
						formListeChoixGen = new FormListeChoix(Xfont);
					}
					else if (formListeChoixGen.VG_FisDisposedCF)
					{
						formListeChoixGen = new FormListeChoix(Xfont);
					}
				}
				else if (formListeChoixGen != null && !formListeChoixGen.VG_FisDisposedCF)
				{
					// The flag is set before Dispose, so a later creation call rebuilds the form
					// even if Dispose throws.
					formListeChoixGen.VG_FisDisposedCF = true;
					formListeChoixGen.Dispose();
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Passes a null font, so a form created here uses whatever FormListeChoix does with no
		/// font.
		/// </summary>
		public static bool BOITELISTECHOIXGEN(bool creation)
		{
			return BOITELISTECHOIXGENFONT(creation, null);
		}

		public static void BOITELISTECHOIXICONE(Icon XIcon)
		{
			// Setting an icon also creates the dialog as a side effect. A null icon leaves the
			// form untouched and creates nothing.
			if (XIcon != null && BOITELISTECHOIXGEN(true))
			{
				formListeChoixGen.Icon = XIcon;
			}
		}

		/// <summary>
		/// PosLigSelection is zeroed first so that a cancel or failure always leaves 0. On OK the
		/// result is the form's selected column text. Otherwise bit 0 of extra chooses the marker:
		/// for example, extra 3 returns "\0" while extra 2 returns "". This lets a caller tell a
		/// cancel apart from a selection that is genuinely empty.
		/// </summary>
		public static string BOITELISTECHOIXFICRECH(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string textebtnAnnuler, string textebtnok, string texteSuppression, string texteCreation, string texteToutValider, string TextePremiers, string InforechDeb, string Inforech, string ListeCol, string PathNomfic, string ListeCarAutorise, string Suffixe, int LgenregFic, int PosRech, int LgRech, int TypeRech, int ModeRech, int PosExt, int LgExt, int DebourreExt, int BourreRech, uint Modif, uint extra, byte bip, ref int PosLigSelection)
		{
			string result;
			PosLigSelection = 0;
			if (BOITELISTECHOIXGEN(true))
			{
				// A lone NUL character in Inforech is turned into an empty string before it
				// reaches the form.
				if (Inforech == "\0")
				{
					Inforech = "";
				}
				// The form must be configured with this call's parameters before ShowDialog,
				// because the same instance carries over from earlier calls.
				formListeChoixGen.AFFICHEFORM(true, XformAppelante, 1, PanneauPosTop, infotitre, infolabel, textebtnAnnuler, textebtnok, texteSuppression, texteCreation, texteToutValider, TextePremiers, InforechDeb, Inforech, ListeCol, PathNomfic, ListeCarAutorise, Suffixe, LgenregFic, PosRech, LgRech, TypeRech, ModeRech, PosExt, LgExt, DebourreExt, BourreRech, Modif, extra, bip);
				if (formListeChoixGen.ShowDialog() == DialogResult.OK)
				{
					PosLigSelection = formListeChoixGen.VG_FSelectionPosLig;
					result = formListeChoixGen.VG_FSelectionCol;
				}
				else if ((extra & 1u) == 1u)
				{
					result = "\0";
				}
				else
				{
					result = "";
				}
				// Runs once the dialog has closed, whatever the dialog result was.
				fgeneral.Units.fgeneral.SIP(false);
				try
				{
					// Drops the column table and the memorised records so the reused form keeps
					// nothing from this call. Any failure here is ignored because the result is
					// already decided.
					formListeChoixGen.VG_FTabLigCol = null;
					formListeChoixGen.VG_FTabMemCol = new string[0];
				}
				catch (Exception)
				{
				}
			}
			else if ((extra & 1u) == 1u)
			{
				result = "\0";
			}
			else
			{
				result = "";
			}
			// Runs on every path, including failure to create the form, so pending window messages
			// are processed before control returns.
			Application.DoEvents();
			return result;
		}

		/// <summary>
		/// Reads record 1 with length lgenreg and classifies its ending. It returns 1 with the
		/// terminator in suffixefic when the last character is CR or LF, 2 when the read worked but
		/// there is no such ending, 0 when the reader returns 3, and 3 for any other reader result.
		/// For example, "...\r\n" gives "\r\n", "...\n\r" gives "\n\r", and "...x\n" gives "\n".
		/// </summary>
		internal static byte LIRESUFFIXEFIC(string pathnomfic, int lgenreg, ref string suffixefic)
		{
			byte result;
			int lg;
			string unenreg = null;
			suffixefic = "";
			byte retour = FBase.Units.FBase.BF_LITENREG(pathnomfic, lgenreg, 1, ref unenreg);
			switch (retour)
			{
				case 0:
					result = 2;
					lg = LONGUEUR(unenreg);
					// Two trailing characters are examined, so a record of length 0 or 1 is
					// reported as 2 even when it is a newline.
					if (lg > 1)
					{
						char c = unenreg[lg - 2];
						char d = unenreg[lg - 1];
						switch (d)
						{
							case '\n':
								result = 1;
								suffixefic = d.ToString();
								if (c == '\r')
								{
									suffixefic = c.ToString() + suffixefic;
								}
								break;
							case '\r':
								result = 1;
								suffixefic = d.ToString();
								if (c == '\n')
								{
									suffixefic = c.ToString() + suffixefic;
								}
								break;
						}
					}
					break;
				case 3:
					result = 0;
					break;
				default:
					result = 3;
					break;
			}
			return result;
		}

		/// <summary>
		/// Returns an error message, or "" when acceptable, and sets SuffixeNew to the suffix to
		/// use. Only the last characters are compared, so a parameter "\n" agrees with a file
		/// ending "\r\n". An empty parameter adopts the suffix found in the file. For a
		/// non-principal file whose reader result is 0, an empty parameter defaults to "\r\n".
		/// </summary>
		internal static string VERIFSUFFIXEPARAM(bool Principale, string pathnomfic, int lgenreg, string SuffixeParam, ref string SuffixeNew)
		{
			string suffixefic = null;
			byte retsuf;
			string lg = "";

			SuffixeNew = SuffixeParam;
			retsuf = LIRESUFFIXEFIC(pathnomfic, lgenreg, ref suffixefic);
			switch (retsuf)
			{
				case 0:
					if (string.IsNullOrEmpty(SuffixeParam) && !Principale)
					{
						SuffixeNew = "\r\n";
					}
					break;
				case 1:
					if (string.IsNullOrEmpty(SuffixeParam))
					{
						SuffixeNew = suffixefic;
						break;
					}
					if (SuffixeParam[SuffixeParam.Length - 1] != suffixefic[suffixefic.Length - 1])
					{
						if (Principale)
						{
							lg = "Paramètre suffixe différent du fichier principal";
						}
						else
						{
							lg = "Paramètre suffixe différent du fichier annexe";
						}
					}
					break;
				case 2:
					// A record without a CR/LF ending keeps the parameter as given, with no check.
					break;
				default:
					if (Principale)
					{
						lg = "Paramètres d'accès au fichier principal incorrects";
					}
					else
					{
						// For a non-principal file with no suffix parameter, the error is cleared
						// if the record turns out to end in a terminator that lies just past
						// lgenreg.
						lg = "Paramètres d'accès au fichier annexe incorrects";
						if (string.IsNullOrEmpty(SuffixeParam))
						{
							// Rereads two characters longer, and accepts only a two-character
							// terminator. Only when that read gives 3 is a one-character-longer
							// read tried, and that read accepts only a one-character terminator.
							retsuf = LIRESUFFIXEFIC(pathnomfic, lgenreg + 2, ref suffixefic);
							if (retsuf == 1)
							{
								if (LONGUEUR(suffixefic) == 2)
								{
									lg = "";
									SuffixeNew = suffixefic;
								}
							}
							else if (retsuf == 3)
							{
								retsuf = LIRESUFFIXEFIC(pathnomfic, lgenreg + 1, ref suffixefic);
								if (retsuf == 1 && LONGUEUR(suffixefic) == 1)
								{
									lg = "";
									SuffixeNew = suffixefic;
								}
							}
						}
					}
					break;
			}
			return lg;
		}

		/// <summary>
		/// Removes repeats of the single character car: DevDer 0 trims both ends, 1 trims the
		/// start, 2 trims the end, and any other value returns Lig unchanged. For example, ('0',
		/// "00120", 1) gives "120" and ('0', "00120", 2) gives "0012".
		/// </summary>
		internal static string SUPUNCAR(char car, string Lig, byte DevDer)
		{
			string result;
			char[] toTrim = new char[1];
			toTrim[0] = car;
			switch (DevDer)
			{
				case 0:
					result = Lig.Trim(toTrim);
					break;
				case 1:
					result = Lig.TrimStart(toTrim);
					break;
				case 2:
					result = Lig.TrimEnd(toTrim);
					break;
				default:
					result = Lig;
					break;
			}
			return result;
		}

		/// <summary>
		/// Normalises a field read from a record according to its strip mode. Modes 1 and 2 remove
		/// trailing or leading spaces, 5 removes both, 3 and 6 remove trailing zeros, 4 and 7
		/// remove leading zeros, and 8 to 12 reformat numbers. Any other mode returns the text
		/// unchanged. Only modes 3, 4 and 13 turn an all-zero field into "0"; modes 6 and 7 can
		/// return "".
		/// </summary>
		internal static string DEBOURRE(string unchamp, int debourrage)
		{
			string result;
			switch (debourrage)
			{
				case 1:
					result = SUPUNCAR(' ', unchamp, 2);
					break;
				case 2:
					result = SUPUNCAR(' ', unchamp, 1);
					break;
				case 3:
					result = SUPUNCAR('0', unchamp, 2);
					if (string.IsNullOrEmpty(result))
					{
						result = "0";
					}
					break;
				// Mode 13 first drops trailing spaces so that a value like "0042  " loses its
				// leading zeros and gives "42".
				case 4:
				case 13:
					if (debourrage == 13)
					{
						unchamp = SUPUNCAR(' ', unchamp, 2);
					}
					result = SUPUNCAR('0', unchamp, 1);
					if (string.IsNullOrEmpty(result))
					{
						result = "0";
					}
					break;
				case 5:
					result = SUPUNCAR(' ', unchamp, 0);
					break;
				case 6:
				// Mode 14 drops trailing spaces and then trailing zeros, so "1200  " gives "12".
				case 14:
					if (debourrage == 14)
					{
						unchamp = SUPUNCAR(' ', unchamp, 2);
					}
					result = SUPUNCAR('0', unchamp, 2);
					break;
				case 7:
					result = SUPUNCAR('0', unchamp, 1);
					break;
				// The numeric modes parse an optional leading sign, digits and one point. Mode 8
				// keeps the integer part and stops at the first point; modes 9 to 12 need a point
				// and give at least 1 to 4 decimals. For example, mode 10 turns "-007.5" into
				// "-7.50", and mode 8 turns "+12.9" into "+12".
				case 8:
				case 9:
				case 10:
				case 11:
				case 12:
					byte sign = 0;
					unchamp = SUPUNCAR(' ', unchamp, 0);
					if (!string.IsNullOrEmpty(unchamp))
					{
						int point = 0;
						string entiere = "";
						string decimale = "";
						bool erreur = false;
						for (int position = 1; position <= unchamp.Length; position++)
						{
							char car = unchamp[position - 1];
							// A sign is accepted only as the first character after spaces are
							// trimmed; a sign anywhere else is an error.
							if (car == '+')
							{
								if (position == 1)
								{
									sign = 1;
								}
								else
								{
									erreur = true;
								}
							}
							else if (car == '-')
							{
								if (position == 1)
								{
									sign = 2;
								}
								else
								{
									erreur = true;
								}
							}
							else if (car == '.')
							{
								if (debourrage == 8)
								{
									break;
								}
								if (point == 0)
								{
									point = 1;
								}
								else
								{
									erreur = true;
								}
							}
							else if ("0123456789".IndexOf(car) < 0)
							{
								erreur = true;
							}
							else if (point == 0)
							{
								entiere = entiere + car;
							}
							else
							{
								decimale = decimale + car;
							}
							if (erreur)
							{
								break;
							}
						}
						// The decimal modes reject a value without a point, so "12" in mode 10
						// becomes "0".
						if (debourrage != 8 && point == 0)
						{
							erreur = true;
						}
						// An invalid value collapses to zero, and keeps a "+" only if a sign had
						// been seen, so "-1x" gives "+0".
						if (erreur)
						{
							if (sign != 0)
							{
								unchamp = "+0";
							}
							else
							{
								unchamp = "0";
							}
						}
						else
						{
							entiere = SUPUNCAR('0', entiere, 1);
							if (string.IsNullOrEmpty(entiere))
							{
								entiere = "0";
							}
							decimale = SUPUNCAR('0', decimale, 2);
							// A signed zero is always given "+", so "-0.00" in mode 10 gives
							// "+0.00" rather than "-0.00".
							if (entiere == "0" && string.IsNullOrEmpty(decimale) && sign != 0)
							{
								sign = 1;
							}
							int decimales;
							switch (debourrage)
							{
								case 9:
									decimales = 1;
									break;
								case 10:
									decimales = 2;
									break;
								case 11:
									decimales = 3;
									break;
								case 12:
									decimales = 4;
									break;
								default:
									decimales = 0;
									break;
							}
							// Decimals are padded up to the minimum but never cut, so "1.25" in
							// mode 9 keeps both decimals.
							while (LONGUEUR(decimale) < decimales)
							{
								decimale = decimale + "0";
							}
							if (debourrage == 8)
							{
								unchamp = entiere;
							}
							else
							{
								unchamp = entiere + "." + decimale;
							}
							if (sign == 1)
							{
								unchamp = "+" + unchamp;
							}
							else if (sign == 2)
							{
								unchamp = "-" + unchamp;
							}
						}
					}
					else
					{
						// A field that is empty or only spaces gives "0" without a sign.
						unchamp = "0";
					}
					result = unchamp;
					break;
				default:
					result = unchamp;
					break;
			}
			return result;
		}

		/// <summary>
		/// Pads a value to exactly lgchamp characters. Mode 2 adds spaces on the left, 3 adds zeros
		/// on the right, 4 adds zeros on the left, 5 to 9 build fixed-width signed numbers with 0
		/// to 4 decimals, and every other mode adds spaces on the right. A zero width always gives
		/// "".
		/// </summary>
		internal static string BOURRE(string unchamp, int lgchamp, int bourrage)
		{
			if (lgchamp == 0)
			{
				return "";
			}
			switch (bourrage)
			{
				case 2:
					while (LONGUEUR(unchamp) < lgchamp)
					{
						unchamp = " " + unchamp;
					}
					break;
				case 3:
					while (LONGUEUR(unchamp) < lgchamp)
					{
						unchamp = unchamp + "0";
					}
					break;
				case 4:
					while (LONGUEUR(unchamp) < lgchamp)
					{
						unchamp = "0" + unchamp;
					}
					break;
				// Parses the value the same way as the numeric DEBOURRE modes, except that mode 5
				// treats any point as an error. On invalid input the digits become 0, but a sign
				// already seen is kept.
				case 5:
				case 6:
				case 7:
				case 8:
				case 9:
					int decimales;
					switch (bourrage)
					{
						case 6:
							decimales = 1;
							break;
						case 7:
							decimales = 2;
							break;
						case 8:
							decimales = 3;
							break;
						case 9:
							decimales = 4;
							break;
						default:
							decimales = 0;
							break;
					}
					byte sign = 0;
					string entiere = "";
					string decimale = "";
					unchamp = SUPUNCAR(' ', unchamp, 0);
					if (!string.IsNullOrEmpty(unchamp))
					{
						int point = 0;
						bool erreur = false;
						for (int position = 1; position <= unchamp.Length; position++)
						{
							char car = unchamp[position - 1];
							if (car == '+')
							{
								if (position == 1)
								{
									sign = 1;
								}
								else
								{
									erreur = true;
								}
							}
							else if (car == '-')
							{
								if (position == 1)
								{
									sign = 2;
								}
								else
								{
									erreur = true;
								}
							}
							else if (car == '.')
							{
								if (bourrage == 5)
								{
									erreur = true;
								}
								else if (point == 0)
								{
									point = 1;
								}
								else
								{
									erreur = true;
								}
							}
							else if ("0123456789".IndexOf(car) < 0)
							{
								erreur = true;
							}
							else if (point == 0)
							{
								entiere = entiere + car;
							}
							else
							{
								decimale = decimale + car;
							}
							if (erreur)
							{
								break;
							}
						}
						if (erreur)
						{
							entiere = "0";
							decimale = "";
						}
						else
						{
							entiere = SUPUNCAR('0', entiere, 1);
							if (string.IsNullOrEmpty(entiere))
							{
								entiere = "0";
							}
							decimale = SUPUNCAR('0', decimale, 2);
							if (entiere == "0" && string.IsNullOrEmpty(decimale) && sign != 0)
							{
								sign = 1;
							}
						}
					}
					else
					{
						entiere = "0";
					}
					// Decimals are padded but not cut. Mode 7 turns "3.5" into "3.50", and "1.234"
					// stays "1.234".
					if (bourrage == 5)
					{
						unchamp = entiere;
					}
					else
					{
						while (LONGUEUR(decimale) < decimales)
						{
							decimale = decimale + "0";
						}
						unchamp = entiere + "." + decimale;
					}
					// Unsigned values are zero-filled to the full width. Signed values keep one
					// position for the sign, so ("-3.5", 8, mode 7) gives "-0003.50".
					if (sign == 0)
					{
						while (LONGUEUR(unchamp) < lgchamp)
						{
							unchamp = "0" + unchamp;
						}
					}
					else
					{
						while (LONGUEUR(unchamp) < lgchamp - 1)
						{
							unchamp = "0" + unchamp;
						}
						if (sign == 1)
						{
							unchamp = "+" + unchamp;
						}
						else if (sign == 2)
						{
							unchamp = "-" + unchamp;
						}
					}
					// A value that is still too wide is replaced by a zero of the field's shape
					// rather than cut. In mode 5 that is zeros, with "+" when a sign was present.
					// For widths 1 and 2 it is "0" or "0.". Otherwise it is "0." plus the required
					// decimals, so "123.45" in width 4 with mode 7 gives "0.00".
					if (LONGUEUR(unchamp) > lgchamp)
					{
						if (bourrage == 5)
						{
							if (lgchamp == 1)
							{
								unchamp = "0";
							}
							else
							{
								unchamp = "";
								while (LONGUEUR(unchamp) < lgchamp - (sign == 0 ? 0 : 1))
								{
									unchamp = "0" + unchamp;
								}
								if (sign != 0)
								{
									unchamp = "+" + unchamp;
								}
							}
						}
						else if (lgchamp == 1)
						{
							unchamp = "0";
						}
						else if (lgchamp == 2)
						{
							unchamp = "0.";
						}
						else
						{
							decimale = "";
							while (LONGUEUR(decimale) < decimales)
							{
								decimale = decimale + "0";
							}
							unchamp = "0." + decimale;
							if (LONGUEUR(unchamp) > lgchamp)
							{
								unchamp = unchamp.Substring(0, lgchamp);
							}
							else if (LONGUEUR(unchamp) < lgchamp)
							{
								// The zero replacement takes "+" whenever a sign was present,
								// whether the sign was "+" or "-".
								if (sign == 0)
								{
									while (LONGUEUR(unchamp) < lgchamp)
									{
										unchamp = "0" + unchamp;
									}
								}
								else
								{
									while (LONGUEUR(unchamp) < lgchamp - 1)
									{
										unchamp = "0" + unchamp;
									}
									unchamp = "+" + unchamp;
								}
							}
						}
					}
					break;
				default:
					while (LONGUEUR(unchamp) < lgchamp)
					{
						unchamp = unchamp + " ";
					}
					break;
			}
			// A final cut keeps the leftmost lgchamp characters in every mode. For example,
			// "ABCDEF" in width 4 gives "ABCD".
			if (LONGUEUR(unchamp) > lgchamp)
			{
				if (unchamp == null)
				{
					unchamp = string.Empty;
				}
				unchamp = unchamp.Substring(0, lgchamp);
			}
			return unchamp;
		}

		/// <summary>
		/// Turns a width code into pixels in the list's font. 999 sizes the column for LgChamp+1
		/// "M" characters, 1000 for the upper-cased header, and 2000 for the header plus "W".
		/// Values 1001 to 1999 size it for (code-1000) "M" characters, and values above 2000 for
		/// (code-2000) "0" characters. Other values are literal pixels. Every case except the last
		/// has a minimum of the header width.
		/// </summary>
		internal static void AJOUTCOLONNELISTVIEW(ListView XlistView, string ColNom, int LargCol, int LgChamp, bool Alignementleft)
		{
			// The minimum width is the header text plus one "W" as a margin. Every code except 0
			// with an empty header is raised to at least this.
			int sz = fgeneral.Units.fgeneral.TAILLETEXTE(ColNom + "W", XlistView.Font, true).Width;
			string unenreg;

			if (LargCol == 999)
			{
				unenreg = "";
				for (int lg = 1; lg <= LgChamp; lg++)
				{
					unenreg = unenreg + "M";
				}
				LargCol = fgeneral.Units.fgeneral.TAILLETEXTE(unenreg + "M", XlistView.Font, true).Width;
				if (LargCol < sz)
				{
					LargCol = sz;
				}
			}
			else if (LargCol == 1000 || LargCol == 2000)
			{
				if (LargCol == 2000)
				{
					LargCol = sz;
				}
				else
				{
					LargCol = fgeneral.Units.fgeneral.TAILLETEXTE(fgeneral.Units.fgeneral.UPCASESTR(ColNom), XlistView.Font, true).Width;
					if (LargCol < sz)
					{
						LargCol = sz;
					}
				}
			}
			else if (LargCol > 1000)
			{
				if (LargCol < 2000)
				{
					LargCol -= 1000;
					unenreg = "";
					for (int lg = 1; lg <= LargCol; lg++)
					{
						unenreg = unenreg + "M";
					}
					LargCol = fgeneral.Units.fgeneral.TAILLETEXTE(unenreg, XlistView.Font, true).Width;
					if (LargCol < sz)
					{
						LargCol = sz;
					}
				}
				else
				{
					LargCol -= 2000;
					unenreg = "";
					for (int lg = 1; lg <= LargCol; lg++)
					{
						unenreg = unenreg + "0";
					}
					LargCol = fgeneral.Units.fgeneral.TAILLETEXTE(unenreg, XlistView.Font, true).Width;
					if (LargCol < sz)
					{
						LargCol = sz;
					}
				}
			}
			else if (LargCol != 0 || !string.IsNullOrEmpty(ColNom))
			{
				if (LargCol <= 0)
				{
					LargCol = sz;
				}
				if (LargCol < sz)
				{
					LargCol = sz;
				}
			}
			if (Alignementleft)
			{
				XlistView.Columns.Add(ColNom, LargCol, HorizontalAlignment.Left);
			}
			else
			{
				XlistView.Columns.Add(ColNom, LargCol, HorizontalAlignment.Right);
			}
		}

		/// <summary>
		/// Parses ListeCol into TabLigCol and list columns. Entries are separated by ";" and fields
		/// within an entry by ",", in this order: header, width code, start, length, strip mode,
		/// modif, uppercase flag, empty-allowed flag, allowed characters, list file, list suffix.
		/// For example, "Code,1006,1,6,4;#Mt,0,7,10,10" builds two columns covering characters 1 to
		/// 16 and needs lgenregFic of at least 16. Returns true only if at least one column was
		/// built.
		/// </summary>
		internal static bool CHARGECOLONNESLISTVIEW(ListView Xlistview, int LgSuffixe, ref TLigCol[] TabLigCol, string ListeCol, int lgenregFic, bool headervisible)
		{
			int erreur = 0;
			bool result;
			Xlistview.BeginUpdate();
			Xlistview.Columns.Clear();
			Xlistview.Items.Clear();
			Xlistview.View = View.Details;
			Xlistview.FullRowSelect = true;
			if (!headervisible)
			{
				Xlistview.HeaderStyle = ColumnHeaderStyle.None;
			}
			fgeneral.Units.fgeneral.INITCONSERVESELECTION(Xlistview);

			bool okdecoupage;
			int lgtotale = 0;
			int numcol = 0;
			TabLigCol = null;
			int lg = LONGUEUR(ListeCol);
			if (lg > 0)
			{
				okdecoupage = true;
				// A final ";" is added so the last entry goes through the same branch that builds
				// a column.
				if (ListeCol[lg - 1] != ';')
				{
					ListeCol = ListeCol + ";";
					lg++;
				}
				string monchamp = "";
				string Largeur = "";
				string debcol = "";
				string lgcol = "";
				string debourre = "";
				string modif = "";
				string casse = "";
				string listeautor = "";
				string listecarautor = "";
				string nomficlist = "";
				string suffixeficlist = "";
				int numchamp = 1;
				for (int position = 1; position <= lg; position++)
				{
					char car = ListeCol[position - 1];
					switch (car)
					{
						case ',':
							numchamp++;
							break;
						case ';':
							int largcolint = 0;
							int poscol = 0;
							int lgcolint = 0;
							int debourrage = 0;
							// Start and length are required and have no defaults. The other
							// numeric fields default to 0.
							if (string.IsNullOrEmpty(Largeur))
							{
								Largeur = "0";
							}
							// A bad entry, such as a missing field, non-numeric text or a
							// non-positive start or length, is skipped silently; the entries after
							// it are still parsed.
							if (string.IsNullOrEmpty(debcol))
							{
								erreur = 1;
							}
							if (string.IsNullOrEmpty(lgcol))
							{
								erreur = 1;
							}
							if (string.IsNullOrEmpty(debourre))
							{
								debourre = "0";
							}
							if (string.IsNullOrEmpty(modif))
							{
								modif = "0";
							}
							if (string.IsNullOrEmpty(listeautor))
							{
								listeautor = "0";
							}
							if (string.IsNullOrEmpty(casse))
							{
								casse = "0";
							}
							if (erreur == 0)
							{
								largcolint = VALCHAINE(Largeur, ref erreur);
							}
							if (erreur == 0)
							{
								poscol = VALCHAINE(debcol, ref erreur);
							}
							if (erreur == 0)
							{
								lgcolint = VALCHAINE(lgcol, ref erreur);
							}
							if (erreur == 0)
							{
								debourrage = VALCHAINE(debourre, ref erreur);
							}
							int modificateur;
							// Only "1" and "2" are recognised for modif; anything else becomes 0.
							// The two flags are true only for exactly "1".
							if (modif == "1")
							{
								modificateur = 1;
							}
							else if (modif == "2")
							{
								modificateur = 2;
							}
							else
							{
								modificateur = 0;
							}
							bool videautorise = listeautor == "1";
							bool majsonly = casse == "1";
							if (erreur == 0)
							{
								if (largcolint < 0)
								{
									largcolint = 0;
								}
								if (debourrage < 0)
								{
									debourrage = 0;
								}
								int typebourrage;
								// Maps the strip mode to the BOURRE padding mode of the same
								// shape. Leading-zero modes 4, 7, 13 and 14 map to 4,
								// trailing-zero modes 3 and 6 map to 3, numeric modes 8 to 12 map
								// to 5 to 9 with the same number of decimals, and mode 5 and
								// unknown modes map to 0.
								switch (debourrage)
								{
									case 1:
										typebourrage = 1;
										break;
									case 2:
										typebourrage = 2;
										break;
									case 3:
										typebourrage = 3;
										break;
									case 4:
										typebourrage = 4;
										break;
									case 5:
										typebourrage = 0;
										break;
									case 6:
										typebourrage = 3;
										break;
									case 7:
										typebourrage = 4;
										break;
									case 8:
										typebourrage = 5;
										break;
									case 9:
										typebourrage = 6;
										break;
									case 10:
										typebourrage = 7;
										break;
									case 11:
										typebourrage = 8;
										break;
									case 12:
										typebourrage = 9;
										break;
									case 13:
										typebourrage = 4;
										break;
									case 14:
										typebourrage = 4;
										break;
									default:
										typebourrage = 0;
										break;
								}
								if (poscol <= 0)
								{
									erreur = 1;
								}
								if (lgcolint <= 0)
								{
									erreur = 1;
								}
								// The last character of the entry is poscol+lgcolint-1, for
								// example 7+10-1 = 16. Unlike other errors, an entry past the
								// record length stops the whole parse and makes the result false.
								if (erreur == 0 && poscol + lgcolint - 1 > lgenregFic)
								{
									okdecoupage = false;
									erreur = 1;
								}
								if (erreur == 0)
								{
									numcol++;
									Array.Resize(ref TabLigCol, numcol);
									bool alignementleft = true;
									// A leading "#" right-aligns the column unless it is the first
									// one, and the "#" is removed from the header text.
									if (!string.IsNullOrEmpty(monchamp) && monchamp[0] == '#')
									{
										if (numcol > 1)
										{
											alignementleft = false;
										}
										if (monchamp.Length == 1)
										{
											monchamp = "";
										}
										else
										{
											monchamp = monchamp.Substring(1);
										}
									}
									TLigCol ligcol = new TLigCol();
									ligcol.ColficNom = monchamp;
									ligcol.Colficpos = poscol;
									ligcol.Colficlg = lgcolint;
									ligcol.ColficDebourre = debourrage;
									ligcol.ColficModif = modificateur;
									ligcol.ColficBourre = typebourrage;
									ligcol.ColficMajus = majsonly;
									ligcol.ColficVideAutor = videautorise;
									ligcol.ColficListeCarAutorise = listecarautor;
									ligcol.ColficContenu = "";
									ligcol.ColficNomficListe = nomficlist;
									ligcol.ColficSuffixeListe = suffixeficlist;
									int lgtot = poscol + lgcolint - 1;
									if (lgtot > lgtotale)
									{
										lgtotale = lgtot;
									}
									TabLigCol[numcol - 1] = ligcol;
									AJOUTCOLONNELISTVIEW(Xlistview, monchamp, largcolint, lgcolint, alignementleft);
								}
							}
							// The buffers and the error flag are reset after every entry, so one
							// bad entry does not affect the next.
							monchamp = "";
							Largeur = "";
							debcol = "";
							lgcol = "";
							debourre = "";
							modif = "";
							casse = "";
							listeautor = "";
							listecarautor = "";
							nomficlist = "";
							suffixeficlist = "";
							numchamp = 1;
							erreur = 0;
							break;
						default:
							// Characters beyond the eleventh field are ignored. Spaces are kept
							// inside fields, and VALCHAINE accepts leading spaces but rejects
							// trailing ones.
							switch (numchamp)
							{
								case 1:
									monchamp = monchamp + car;
									break;
								case 2:
									Largeur = Largeur + car;
									break;
								case 3:
									debcol = debcol + car;
									break;
								case 4:
									lgcol = lgcol + car;
									break;
								case 5:
									debourre = debourre + car;
									break;
								case 6:
									modif = modif + car;
									break;
								case 7:
									casse = casse + car;
									break;
								case 8:
									listeautor = listeautor + car;
									break;
								case 9:
									listecarautor = listecarautor + car;
									break;
								case 10:
									nomficlist = nomficlist + car;
									break;
								case 11:
									suffixeficlist = suffixeficlist + car;
									break;
							}
							break;
					}
					if (!okdecoupage)
					{
						break;
					}
				}
			}
			else
			{
				okdecoupage = false;
			}
			if (numcol > 0 && okdecoupage && lgtotale > lgenregFic)
			{
				okdecoupage = false;
			}
			if (numcol > 0 && okdecoupage)
			{
				result = true;
			}
			else
			{
				// On failure both the columns and TabLigCol are cleared, so callers never see a
				// partial column set.
				Xlistview.Columns.Clear();
				TabLigCol = null;
				result = false;
			}
			Xlistview.EndUpdate();
			return result;
		}

		/// <summary>
		/// Fetches records through FBase into TabMem and appends one list item per record.
		/// PasDeRech reads from the start of the file, and always starts afresh. Otherwise a search
		/// runs on InfoRech at Poscarrech, and initTabmem false appends to the records and items
		/// already held. Returns "" when there is nothing to report, or an error text when FBase
		/// returns a negative count.
		/// </summary>
		internal static string CHARGEITEMSLISTVIEW(bool PasDeRech, bool initTabmem, ListView Xlistview, string PathNomfic, int lgenreg, int Poscarrech, int TypeRech, string InfoRech, ref string[] TabMem, int Maxmem, TLigCol[] TabCol, ref int NbMem, ref int NbTrouve)
		{
			bool trouveexact = false;
			string styleIneditaction = "";
			int lbc;
			int NbColListItem;

			NbTrouve = 0;
			if (PasDeRech)
			{
				initTabmem = true;
			}
			try
			{
				if (initTabmem)
				{
					TabMem = new string[0];
				}
				// NbMem starts as the number of records already held. It is later used as the
				// index of the first new record.
				NbMem = TabMem != null ? TabMem.Length : 0;
			}
			catch (Exception)
			{
				NbMem = 0;
				return "";
			}
			try
			{
				lbc = TabCol != null ? TabCol.Length : 0;
			}
			catch (Exception)
			{
				lbc = 0;
			}
			if (lbc == 0)
			{
				NbMem = 0;
				return "";
			}
			try
			{
				NbColListItem = Xlistview.Columns.Count;
			}
			catch (Exception)
			{
				NbColListItem = 0;
			}
			if (NbColListItem == 0)
			{
				NbMem = 0;
				return "";
			}
			int cibleForNbMem = NbMem;
			if (Maxmem < 0)
			{
				Maxmem = 0;
			}
			// A positive Maxmem that has already been reached returns at once without reading.
			if (Maxmem > 0 && NbMem >= Maxmem)
			{
				return "";
			}
			if (initTabmem)
			{
				Xlistview.Items.Clear();
			}
			if (TypeRech < 0 || TypeRech > 1)
			{
				TypeRech = 0;
			}
			int nblus;
			if (PasDeRech)
			{
				nblus = FBase.Units.FBase.BF_LITENREGPREMEXTRAITMEM(PathNomfic, lgenreg, Maxmem, ref TabMem, 0, 0, ref NbTrouve, true);
			}
			else
			{
				nblus = FBase.Units.FBase.BF_RECHDICHOTENREGPOSEXTRAITMEM(PathNomfic, lgenreg, Poscarrech, (byte)TypeRech, InfoRech, true, Maxmem, ref TabMem, initTabmem, 0, 0, 0, 0, ref NbTrouve, true, ref trouveexact);
			}
			NbMem = TabMem != null ? TabMem.Length : 0;
			// Items are added only if TabMem grew by exactly the count that was read. For example,
			// 40 records held plus nblus 10 must give 50.
			if (nblus > 0 && lbc > 0 && NbColListItem > 0 && NbMem == cibleForNbMem + nblus)
			{
				// Only as many table entries as there are list columns are displayed.
				if (lbc > NbColListItem)
				{
					lbc = NbColListItem;
				}
				int[] LargColSouhaite = new int[lbc];
				int[] LargColApresSaisieItems = new int[lbc];
				for (int position = 0; position < lbc; position++)
				{
					LargColApresSaisieItems[position] = Xlistview.Columns[position].Width;
					LargColSouhaite[position] = LargColApresSaisieItems[position];
				}
				for (int ligne = cibleForNbMem; ligne < NbMem; ligne++)
				{
					string lestring = TabMem[ligne];
					for (int col = 0; col < lbc; col++)
					{
						// Each memorised entry is read eight characters past the column's record
						// position, COPIE being one-based, and each field is stripped before
						// display.
						string monchamp = COPIE(lestring, TabCol[col].Colficpos + 8, TabCol[col].Colficlg);
						monchamp = DEBOURRE(monchamp, TabCol[col].ColficDebourre);
						monchamp = SUPUNCAR(' ', monchamp, 0);
						Size laSize = fgeneral.Units.fgeneral.TAILLETEXTE(monchamp + "W", Xlistview.Font, true);
						int largeur = laSize.Width;
						// Column widths only ever grow, and are applied once after all rows are
						// added. A zero-width column stays hidden unless it has a header.
						if (largeur > LargColSouhaite[col])
						{
							if (LargColApresSaisieItems[col] == 0)
							{
								if (!string.IsNullOrEmpty(TabCol[col].ColficNom))
								{
									LargColSouhaite[col] = largeur;
								}
							}
							else
							{
								LargColSouhaite[col] = largeur;
							}
						}
						ListViewItem aItem;
						if (col == 0)
						{
							aItem = new ListViewItem();
							aItem.Text = monchamp;
							Xlistview.Items.Add(aItem);
						}
						else
						{
							// Sub-items are attached to the item added for column 0 of the same
							// row, which relies on column 0 being processed first.
							aItem = Xlistview.Items[Xlistview.Items.Count - 1];
							aItem.SubItems.Add(monchamp);
						}
					}
				}
				for (int position = 0; position < lbc; position++)
				{
					if (LargColSouhaite[position] > LargColApresSaisieItems[position])
					{
						Xlistview.Columns[position].Width = LargColSouhaite[position];
					}
				}
			}
			else if (nblus < 0)
			{
				// -1 and -3 have fixed messages; any other negative count is shown as its number.
				if (nblus == -1)
				{
					styleIneditaction = "Err Liste : Lecture Fic";
				}
				else if (nblus == -3)
				{
					styleIneditaction = "Err Liste : Structure Fic";
				}
				else
				{
					styleIneditaction = "Err Liste : " + nblus.ToString();
				}
			}
			else
			{
				styleIneditaction = "";
			}
			return styleIneditaction;
		}

		/// <summary>
		/// Builds the list for a search typed in two parts, InfoRechDeb and InfoRech. With both
		/// parts empty, or a non-positive Lgrech, the list is cleared and "" is returned. The
		/// exception is both parts empty with AffichePremSiVide set, in which case the records from
		/// the start of the file are loaded.
		/// </summary>
		internal static string LANCERECHLISTVIEW(ListView Xlistview, string PathNomfic, int lgenreg, int PoscarRech, int Lgrech, int ModeRech, int TypeRech, string InfoRechDeb, string InfoRech, ref string[] TabMem, int Maxmem, TLigCol[] TabCol, ref int NbMem, bool AffichePremSiVide)
		{
			int NbTrouve = 0;
			bool appelchargementinitial;
			string wReturnValue;

			if (TypeRech < 0 || TypeRech > 1)
			{
				TypeRech = 0;
			}
			if (ModeRech < 0 || ModeRech > 3)
			{
				ModeRech = 0;
			}
			if (Maxmem < 0)
			{
				Maxmem = 0;
			}
			NbMem = 0;
			if ((string.IsNullOrEmpty(InfoRechDeb) && string.IsNullOrEmpty(InfoRech)) || Lgrech <= 0)
			{
				try
				{
					Xlistview.Items.Clear();
				}
				catch (Exception)
				{
				}
				if (!string.IsNullOrEmpty(InfoRechDeb) || !string.IsNullOrEmpty(InfoRech) || !AffichePremSiVide)
				{
					return "";
				}
			}
			appelchargementinitial = true;
			wReturnValue = "";
			Xlistview.BeginUpdate();
			if (!string.IsNullOrEmpty(InfoRech))
			{
				string monestring;
				// Modes 1 to 3 try several padded forms of the key and add the records of each to
				// one list. Mode 1 pads with "0", and modes 2 and 3 with spaces. Every attempt
				// stops early once Maxmem is reached or an error text appears, so with Maxmem 0
				// only the first attempt runs.
				if (ModeRech >= 1 && ModeRech <= 3)
				{
					char car;
					if (ModeRech == 1)
					{
						car = '0';
					}
					else
					{
						car = ' ';
					}
					int longueur = 0;
					// First attempt: the key padded on the right with spaces to Lgrech. It uses
					// search type 0 and starts a fresh list.
					monestring = InfoRechDeb + InfoRech;
					while (LONGUEUR(monestring) < Lgrech)
					{
						monestring += " ";
					}
					wReturnValue = CHARGEITEMSLISTVIEW(false, appelchargementinitial, Xlistview, PathNomfic, lgenreg, PoscarRech, 0, monestring, ref TabMem, Maxmem, TabCol, ref NbMem, ref NbTrouve);
					appelchargementinitial = false;
					if (NbMem >= Maxmem || !string.IsNullOrEmpty(wReturnValue))
					{
						longueur = -1;
					}
					if (longueur == 0)
					{
						monestring = "";
						int nbblancs = Lgrech - LONGUEUR(InfoRech) - LONGUEUR(InfoRechDeb);
						if (nbblancs > 0)
						{
							while (LONGUEUR(monestring) < nbblancs)
							{
								monestring += " ";
							}
						}
						// Second attempt: the key right-aligned with spaces. For example, with
						// Lgrech 6 the key "42" becomes "    42".
						monestring = InfoRechDeb + monestring + InfoRech;
						wReturnValue = CHARGEITEMSLISTVIEW(false, appelchargementinitial, Xlistview, PathNomfic, lgenreg, PoscarRech, 0, monestring, ref TabMem, Maxmem, TabCol, ref NbMem, ref NbTrouve);
						appelchargementinitial = false;
						if (NbMem >= Maxmem || !string.IsNullOrEmpty(wReturnValue))
						{
							longueur = -1;
						}
					}
					if (longueur == 0)
					{
						// Mode 1 strips leading zeros from the key, mode 2 leading spaces, and
						// mode 3 trailing spaces.
						switch (ModeRech)
						{
							case 1:
								InfoRech = SUPUNCAR(car, InfoRech, 1);
								break;
							case 2:
								InfoRech = SUPUNCAR(car, InfoRech, 1);
								break;
							case 3:
								InfoRech = SUPUNCAR(car, InfoRech, 2);
								break;
						}
						int lgrestante = Lgrech - LONGUEUR(InfoRechDeb);
						if (lgrestante <= 0 || string.IsNullOrEmpty(InfoRech))
						{
							longueur = 0;
						}
						else
						{
							longueur = lgrestante - LONGUEUR(InfoRech);
						}
						// Last attempts shrink the fill one character at a time, down to none,
						// using the caller's TypeRech. Mode 1 with "42" and Lgrech 6 tries
						// "000042", "00042", "0042", "042" and "42". Mode 3 puts the fill after
						// the key instead.
						do
						{
							monestring = "";
							while (LONGUEUR(monestring) < longueur)
							{
								monestring += car;
							}
							longueur--;
							if (ModeRech == 3)
							{
								monestring = InfoRechDeb + InfoRech + monestring;
							}
							else
							{
								monestring = InfoRechDeb + monestring + InfoRech;
							}
							wReturnValue = CHARGEITEMSLISTVIEW(false, appelchargementinitial, Xlistview, PathNomfic, lgenreg, PoscarRech, TypeRech, monestring, ref TabMem, Maxmem, TabCol, ref NbMem, ref NbTrouve);
							appelchargementinitial = false;
							if (NbMem >= Maxmem || !string.IsNullOrEmpty(wReturnValue))
							{
								longueur = -1;
							}
						}
						while (longueur >= 0);
					}
				}
				else
				{
					// Mode 0 runs a single search on the two parts joined.
					monestring = InfoRechDeb + InfoRech;
					wReturnValue = CHARGEITEMSLISTVIEW(false, true, Xlistview, PathNomfic, lgenreg, PoscarRech, TypeRech, monestring, ref TabMem, Maxmem, TabCol, ref NbMem, ref NbTrouve);
				}
			}
			else if (!string.IsNullOrEmpty(InfoRechDeb))
			{
				wReturnValue = CHARGEITEMSLISTVIEW(false, true, Xlistview, PathNomfic, lgenreg, PoscarRech, TypeRech, InfoRechDeb, ref TabMem, Maxmem, TabCol, ref NbMem, ref NbTrouve);
			}
			else
			{
				wReturnValue = CHARGEITEMSLISTVIEW(true, true, Xlistview, PathNomfic, lgenreg, PoscarRech, TypeRech, "", ref TabMem, Maxmem, TabCol, ref NbMem, ref NbTrouve);
			}
			if (string.IsNullOrEmpty(wReturnValue))
			{
				// On success the first row is selected and focused. On an error text the list and
				// NbMem are cleared.
				if (Xlistview.Items.Count > 0)
				{
					Xlistview.Items[0].Selected = true;
					Xlistview.Items[0].Focused = true;
				}
			}
			else
			{
				NbMem = 0;
				try
				{
					Xlistview.Items.Clear();
				}
				catch (Exception)
				{
				}
			}
			Xlistview.EndUpdate();
			return wReturnValue;
		}

		public static void InitApplic()
		{
			VG_GEnterValide = true;
		}

		/// <summary>
		/// A null string counts as length 0.
		/// </summary>
		private static int LONGUEUR(string chaine)
		{
			return chaine == null ? 0 : chaine.Length;
		}

		/// <summary>
		/// One-based substring, clamped to the string. An index below 1 counts as 1, and a start
		/// past the end, a non-positive count or a null string gives "". For example, ("ABCDEF", 5,
		/// 4) gives "EF".
		/// </summary>
		private static string COPIE(string chaine, int index, int nombre)
		{
			if (chaine == null)
			{
				return "";
			}
			if (index < 1)
			{
				index = 1;
			}
			if (index > chaine.Length || nombre <= 0)
			{
				return "";
			}
			if (nombre > chaine.Length - index + 1)
			{
				nombre = chaine.Length - index + 1;
			}
			return chaine.Substring(index - 1, nombre);
		}

		/// <summary>
		/// Parses an optional run of leading spaces, an optional sign and then digits only. code is
		/// 0 on success; otherwise it is the one-based position of the first bad character, and the
		/// result is 0. For example, " -12" gives -12, "12a" gives code 3, and "" or "-" gives the
		/// position just past the end.
		/// </summary>
		private static int VALCHAINE(string chaine, ref int code)
		{
			int valeur = 0;
			int position = 0;
			bool negatif = false;
			code = 0;
			if (chaine == null)
			{
				chaine = "";
			}
			while (position < chaine.Length && chaine[position] == ' ')
			{
				position++;
			}
			if (position < chaine.Length && (chaine[position] == '+' || chaine[position] == '-'))
			{
				negatif = chaine[position] == '-';
				position++;
			}
			if (position >= chaine.Length)
			{
				code = position + 1;
				return 0;
			}
			for (; position < chaine.Length; position++)
			{
				char car = chaine[position];
				if (car < '0' || car > '9')
				{
					code = position + 1;
					return 0;
				}
				valeur = valeur * 10 + (car - '0');
			}
			return negatif ? -valeur : valeur;
		}
	}
}
