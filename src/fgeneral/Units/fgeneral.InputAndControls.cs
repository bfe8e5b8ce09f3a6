/*
 * Filters keyboard input, sends simulated keys, changes window styles and sizes text and labels
 * for WinForms controls, with several helpers taking a PDA path or a desktop path chosen by
 * FMateriel.M_PDA(). TESTSAISIECAR turns one keystroke on a TextBox into a byte code and stores
 * its timing in the static Xtickappuicar, so its answer for a backspace depends on the previous
 * call. TESTUNCAR returns true when a character must be refused; it uses the same '$'-numbered
 * groups plus sign and decimal-point rules, and TESTUNECHAINE runs it over a whole string.
 * ENVOITOUCHE drives ENVOITOUCHEPC, which sends a key press and then a key release through
 * ENVOIORDRETOUCHEPC. Exceptions from the native calls are caught, put in fx and cleared, not
 * rethrown.
 */
namespace fgeneral.Units
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;	
	using System.Runtime.InteropServices;

	public sealed partial class fgeneral
	{

		/// <summary>
		/// Returns 1 when a rule refuses the key, 2 for an accepted Enter, 3 for Escape, 0 for a
		/// backspace that comes within 500 ms of a keystroke that got 0 or 1, and 4 otherwise. The
		/// permitted characters come from typecar 1 to 3 or, for other typecar values, from
		/// ListeAutorise, which holds either a literal list or '$' followed by a group number. An
		/// lgmin or lgmax of 0 turns that length check off.
		/// </summary>
		public static byte TESTSAISIECAR(char car, TextBox ObjetAffiche, int lgmin, int lgmax, string ListeAutorise, byte typecar, bool majus)
		{

			byte result;
			int TickNow;
			int TickDiff;
			byte Effectoucheretour;
			int k;
			string chaineaff;
			int lg;
			string groupecar;
			string ListeRefus;


			ListeRefus = "";
			// Uppercasing happens before any list test, so with majus the converted character, not
			// the typed one, is matched against the lists.
			if (majus == true)
				car = fgeneral.UPCASECHAR(car);

			// Read once, so the backspace timing and the final store into Xtickappuicar use the
			// same instant.
			TickNow = System.Environment.TickCount;
			if (lgmin < 0) 
				lgmin = 0;

			if (lgmax < 0) 
				lgmax = 0;

			// When both limits are set but reversed, the maximum is raised to the minimum: lgmin 5
			// with lgmax 3 becomes 5..5.
			if (lgmin > 0 && lgmax > 0 && lgmax < lgmin) 
				lgmax = lgmin;


			chaineaff = ObjetAffiche.Text;
			lg = chaineaff?.Length ?? 0;
			// 4 is the default result, and each later branch only overrides it.
			Effectoucheretour = 4;
			// A space as the first character gives 1 when ISESPACEPREMCARREFUS is true, and no
			// list or length rule is checked after that.
			if (lg == 0 && car == '\x20' && fgeneral.ISESPACEPREMCARREFUS())
			{
				Effectoucheretour = 1;
			}
			else
			{
				// typecar 1 to 3 replace the caller's ListeAutorise entirely. Any other value
				// keeps it and may expand a '$' code.
				switch (typecar)
				{
					case 1:
						ListeAutorise = "0123456789";
						break;
					case 2:
						ListeAutorise = "0123456789" + fgeneral.UPCASESTR("abcdefghijklmnopqrstuvwxyz");
						break;
					case 3:
						ListeAutorise = "0123456789abcdefghijklmnopqrstuvwxyz" + fgeneral.UPCASESTR("abcdefghijklmnopqrstuvwxyz");
						break;
					default:
						if (Borland.Delphi.Units.System.ha(ListeAutorise, "") != 0)
						{
							groupecar = "";
							// When gd comes back 0, k selects a preset group. Otherwise, or when
							// the string is just "$", the string itself, '$' included, becomes the
							// allowed list.
							if (ListeAutorise[0] == '$')
							{
								if ((ListeAutorise?.Length ?? 0) > 1)
								{
									int gd = 0;
									k = Borland.Delphi.Units.System.ge(Borland.Delphi.Units.System.hd(ListeAutorise, 2, (ListeAutorise?.Length ?? 0) - 1), ref gd);
									if (gd == 0)
									{
										// Codes 6, 10 and 11 fill only ListeRefus and leave
										// groupecar empty. ListeAutorise is then replaced by that
										// empty groupecar, so the refusal-only branch below
										// handles these codes, and any unlisted code empties
										// ListeAutorise too.
										switch (k)
										{
											case 1:
												groupecar = "0123456789";
												break;
											case 2:
												groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ .";
												break;
											case 3:
												groupecar = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
												break;
											case 4:
												groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
												break;
											case 5:
												groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ ";
												break;
											case 6:
												ListeRefus = ",;";
												break;
											case 7:
												groupecar = "0123456789+-";
												break;
											case 8:
												groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
												break;
											case 9:
												groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz ";
												break;
											case 10:
												ListeRefus = ";,=\\/:*?\"<>'%&`^|";
												// For code 10 a character above 126 is appended to
												// the refusal list itself, so the Pos lookup further
												// down always finds it.
												if (car > 126)
													ListeRefus += Borland.Delphi.Units.System.hj(car);
												break;
											case 11:
												ListeRefus = ";,=\\/\"`^|";
												break;
											case 21: case 22: case 23: case 24: case 25: case 26: case 27: case 28: case 29:
												groupecar = "0123456789.";
												break;
											case 41: case 42: case 43: case 44: case 45: case 46: case 47: case 48: case 49:
												groupecar = "0123456789.+-";
												break;
										}
									}
									else
									{
										groupecar = ListeAutorise;
									}
								}
								else
								{
									groupecar = ListeAutorise;
								}
							}
							else
							{
								groupecar = ListeAutorise;
							}

							ListeAutorise = groupecar;
						}
						break;
				}

				// With no lists and no length limits, only Enter (2) and Escape (3) get their own
				// codes, and every other key stays 4.
				if (Borland.Delphi.Units.System.ha(ListeAutorise, "") == 0 && Borland.Delphi.Units.System.ha(ListeRefus, "") == 0 && lgmin == 0 && lgmax == 0)
				{
					switch (car)
					{
						case '\x0D':
							Effectoucheretour = 2;
							break;
						case '\x1B':
							Effectoucheretour = 3;
							break;
					}
				}
				else if (Borland.Delphi.Units.System.ha(ListeAutorise, "") != 0)
				{
					// A refusal list is checked first and takes priority over the allowed list.
					if (Borland.Delphi.Units.System.ha(ListeRefus, "") != 0 && Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), ListeRefus) > 0)
						Effectoucheretour = 1;

					if (Effectoucheretour != 1)
					{
						if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), ListeAutorise) > 0)
						{

							// At the maximum length a further allowed character is refused unless
							// the whole text is selected, because typing then replaces it. With
							// lgmax 5 and lg 5, SelectionLength 0 gives 1 and SelectionLength 5
							// gives 4.
							if (lgmax > 0 && lg >= lgmax && ObjetAffiche.SelectionLength != lg)
							{
								Effectoucheretour = 1;
							}

						}
						else
							switch (car)
							{

								// Backspace is outside the allowed list but stays 4. It becomes 0
								// only when it follows, within 500 ms, a keystroke whose code was
								// 0 or 1.
								case '\x08':
									// A tick equal to the stored one is treated as if no earlier
									// keystroke were recorded.
									if (TickNow == fgeneral.Xtickappuicar)
									{
										fgeneral.Xtickappuicar = 0;
									}
									// TickDiff is computed only when both ticks have the same sign
									// and the order each branch tests. Any other combination gives
									// 500, which never passes the limit. Example: stored 10000 and
									// now 10300 give 300, so the result is 0.
									if (fgeneral.Xtickappuicar != 0)
									{
										if (TickNow > 0)
										{
											if (fgeneral.Xtickappuicar > 0)
											{
												if (TickNow > fgeneral.Xtickappuicar)
												{
													TickDiff = TickNow - fgeneral.Xtickappuicar;
												}
												else
												{
													TickDiff = 500;
												}
											}
											else
											{
												TickDiff = 500;
											}


										}
										else  if (fgeneral.Xtickappuicar < 0)
										{
											if (TickNow < fgeneral.Xtickappuicar)
											{
												TickDiff = fgeneral.Xtickappuicar - TickNow;
											}
											else
											{
												TickDiff = 500;
											}
										}
										else
										{
											TickDiff = 500;
										}


										if (TickDiff < 500)
											Effectoucheretour = 0;
									}
									break;
								// Enter gives 1 while the text is shorter than lgmin, and 2
								// otherwise.
								case '\x0D':
									Effectoucheretour = 2;
									if (lgmin > 0)
									{
										if (lg < lgmin)
											Effectoucheretour = 1;
									}
									break;
								case '\x1B':
									Effectoucheretour = 3;
									break;
								// Any other character outside the allowed list, including other
								// control keys, gets 1.
								default:
									Effectoucheretour = 1;
									break;
							}
					}

				}
				else
				{
					// Reached when ListeAutorise is empty but a refusal list or a length limit is
					// set. A character in ListeRefus gets 1.
					if (Borland.Delphi.Units.System.ha(ListeRefus, "") != 0 && Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), ListeRefus) > 0)
						Effectoucheretour = 1;

					if (Effectoucheretour != 1)
					{
						switch (car)
						{
							case '\x0D':
								Effectoucheretour = 2;
								if (lgmin > 0)
								{
									if (lg < lgmin)
										Effectoucheretour = 1;
								}
								break;
							case '\x1B':
								Effectoucheretour = 3;
								break;
							default:
								// Characters below 32 skip the maximum-length test. Printable ones
								// are refused at lgmax unless the entire text is selected.
								if (car >= 32 && lgmax > 0)
								{
									if (lg >= lgmax && ObjetAffiche.SelectionLength != lg)
										Effectoucheretour = 1;
								}
								break;
						}
					}
				}
			}

			// Codes 0 and 1 record the tick so that the next backspace can be timed against it.
			// Codes 2, 3 and 4 clear it, so a backspace after an accepted key never becomes 0.
			if (Effectoucheretour == 0 || Effectoucheretour == 1)
			{
				fgeneral.Xtickappuicar = TickNow;
			}
			else
			{
				fgeneral.Xtickappuicar = 0;
			}

			result = Effectoucheretour;
			return result;
		}


		/// <summary>
		/// Returns true when car must be refused. texteencours and Selection give the current text
		/// and its selected length, and they matter only for the sign and decimal rules of groups
		/// 7, 21 to 29 and 41 to 49. When ha(listeautorise, "") is 0, nothing is refused.
		/// </summary>
		public static bool TESTUNCAR(char car, bool premcar, string texteencours, string listeautorise, int Selection)
		{

			bool result;
			int k;
			string groupecar;
			byte ChoixTest;
			int PositionPoint;
			int PositionPlus;
			int PositionMoins;
			bool testfauxcar;



			testfauxcar = false;


			if (Borland.Delphi.Units.System.ha(listeautorise, "") != 0)
			{
				// A leading space is refused here only when premcar is true and
				// ISESPACEPREMCARREFUS holds.
				if (car == '\x20' && premcar == true && fgeneral.ISESPACEPREMCARREFUS())
				{
					testfauxcar = true;
				}
				else
				{
					if (listeautorise[0] == '$')
					{
						if ((listeautorise?.Length ?? 0) > 1)
						{
							groupecar = "";
							k = 0;
							// A nonzero k, like a bare "$", leaves car unchecked, so it is
							// accepted. In TESTSAISIECAR the same case makes the literal string
							// the allowed list instead.
							ChoixTest = Borland.Delphi.Units.System.gc(Borland.Delphi.Units.System.hd(listeautorise, 2, (listeautorise?.Length ?? 0) - 1), ref k);
							if (k == 0)
							{
								// Codes 6, 10, 11 and 12 only refuse given characters and leave
								// groupecar empty, and unlisted codes refuse nothing. Code 12 is
								// code 10 plus '.', and both refuse a first-position space
								// whatever ISESPACEPREMCARREFUS says, as well as anything above
								// 126.
								switch (ChoixTest)
								{
									case 1:
										groupecar = "0123456789";
										break;
									case 2:
										groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ .";
										break;
									case 3:
										groupecar = "ABCDEFGHIJKLMNOPQRSTUVWXYZ";
										break;
									case 4:
										groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";
										break;
									case 5:
										groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ ";
										break;
									case 6:
										if (car == ',' || car == ';')
											testfauxcar = true;
										break;
									case 7:
										groupecar = "0123456789+-";
										break;
									case 8:
										groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
										break;
									case 9:
										groupecar = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz ";
										break;
									case 10:
										if (car == '\x20' && premcar == true)
										{
											testfauxcar = true;
										}
										else
											if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), ";,=\\/:*?\"<>'%&`^|") > 0 || car > 126)
											testfauxcar = true;
										break;
									case 11:
										if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), ";,=\\/\"`^|") > 0)
											testfauxcar = true;
										break;
									case 12:
										if (car == '\x20' && premcar == true)
										{
											testfauxcar = true;
										}
										else if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), ";,=\\/:*?\"<>'%&`^|.") > 0 || car > 126)
										{
											testfauxcar = true;
										}
										break;
									case 21: case 22: case 23: case 24: case 25: case 26: case 27: case 28: case 29:
										groupecar = "0123456789.";
										break;
									case 41: case 42: case 43: case 44: case 45: case 46: case 47: case 48: case 49:
										groupecar = "0123456789.+-";
										break;
								}

								if (Borland.Delphi.Units.System.ha(groupecar, "") != 0)
								{
									if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), groupecar) == 0)
									{
										testfauxcar = true;
									}
									else
									{


										// An empty text forces Selection to 0, so the test below
										// skips the context rules. They are also skipped when the
										// whole text is selected.
										if ((texteencours?.Length ?? 0) == 0)
											Selection = 0;

										if ((texteencours?.Length ?? 0) != Selection)
										{
											switch (ChoixTest)
											{
												// Code 7: a '+' or '-' typed into text that is
												// neither empty nor fully selected is refused, and
												// digits pass.
												case 7:
													PositionPlus = Borland.Delphi.Units.System.Pos("+", texteencours);
													PositionMoins = Borland.Delphi.Units.System.Pos("-", texteencours);
													if (car != '+' && car != '-')
														break;

													if (PositionPlus != 0)
													{
														testfauxcar = true;
														break;
													}

													if (PositionMoins != 0)
													{
														testfauxcar = true;
														break;
													}

													if (Borland.Delphi.Units.System.ha(texteencours, "") == 0)
														break;

													testfauxcar = true;
													break;
												// For codes 21 to 29, ChoixTest - 20 digits are
												// allowed after the point. Code 22 with "12.3": Pos
												// of '.' is 3 and the length 4 is below 3+2, so the
												// key is accepted. With "12.34" the length 5 is not
												// below 5, so it is refused. The total length is
												// used, not the caret position, and a second '.' is
												// refused.
												case 21: case 22: case 23: case 24: case 25: case 26: case 27: case 28: case 29:
													PositionPoint = Borland.Delphi.Units.System.Pos(".", texteencours);
													if (PositionPoint <= 0)
														break;

													if (car == '.')
													{
														testfauxcar = true;
														break;
													}

													if ((texteencours?.Length ?? 0) < PositionPoint + ChoixTest - 20)
														break;

													testfauxcar = true;
													break;
												// Codes 41 to 49 allow one '.', refuse a sign
												// whenever the text is not empty, and allow
												// ChoixTest - 40 digits after the point, so code 43
												// allows three.
												case 41: case 42: case 43: case 44: case 45: case 46: case 47: case 48: case 49:
													PositionPoint = Borland.Delphi.Units.System.Pos(".", texteencours);
													PositionPlus = Borland.Delphi.Units.System.Pos("+", texteencours);
													PositionMoins = Borland.Delphi.Units.System.Pos("-", texteencours);
													if (car == '.' && PositionPoint > 0)
													{
														testfauxcar = true;
														break;
													}

													if (car == '+' || car == '-')
													{
														if (PositionPlus > 0 || PositionMoins > 0)
														{
															testfauxcar = true;
															break;
														}

														if (Borland.Delphi.Units.System.ha(texteencours, "") == 0)
															break;

														testfauxcar = true;
														break;
													}
													else
													{
														if (PositionPoint <= 0)
															break;

														if ((texteencours?.Length ?? 0) < PositionPoint + ChoixTest - 40)
															break;

														testfauxcar = true;
														break;
													}
											}

										} // fin de length>selection

									}

								} // fin de ha(groupecar)<>0

							}

						}
					}
					else
					{
						// Without '$' the string is a literal list, and any character that Pos
						// does not find in it is refused.
						if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(car), listeautorise) == 0)
							testfauxcar = true;
					}
				}
			}


			result = testfauxcar;
			return result;
		}


		/// <summary>
		/// Returns true only when the length is within lgmin..lgmax and TESTUNCAR refuses none of
		/// the characters. A null or empty string always gives false, and lgmax &lt;= 0 removes the
		/// upper bound.
		/// </summary>
		public static bool TESTUNECHAINE(string unechaine, string listeautorise, int lgmin, int lgmax)
		{

			bool result;

			int i;
			int lg;
			bool apr;

			apr = true;
			if (unechaine?.Length == null)
			{ lg = 0; }
			else { lg = unechaine.Length; }
			if (lgmax <= 0)
				lgmax = lg;

			if (lg == 0 || lg < lgmin || lg > lgmax)
			{
				apr = false;
			}
			else
			{
				i = 0;
				// Stops at the first refused character. Each one is tested with an empty
				// texteencours, so only membership counts, not the sign or decimal rules, and only
				// the first character gets premcar true.
				while (apr == true && i < lg)
				{

					i++;

					bool firstItem = (i == 1);


					if (TESTUNCAR(unechaine[i - 1], firstItem, "", listeautorise, 0) == true)
					{
						apr = false;
					}
				}

			} // else length

			result = apr;
			return result;

		}


		internal static void ENVOIORDRETOUCHEPC(byte SendInputMethode, bool Keydown, char car)
		{


			// Fills one Win32 keyboard INPUT record: dwType 1 is INPUT_KEYBOARD, and a time of 0
			// lets the system stamp the event.
			TKeyboardInput UnKeyboardInput = new TKeyboardInput();

			// remplir structure

			UnKeyboardInput.dwType = 1;
			UnKeyboardInput.dwTime = 0;
			UnKeyboardInput.dwExtraInfo = 0;



			// Method 0 puts car in wVK as a virtual-key code. Any other method puts it in wScan
			// with flag 4 (KEYEVENTF_UNICODE), and flag 2 (KEYEVENTF_KEYUP) marks the release.
			if (SendInputMethode == 0)
			{
				UnKeyboardInput.wVK = (char)car;
				UnKeyboardInput.wScan = 0;
			}
			else
			{
				UnKeyboardInput.wVK = 0;
				UnKeyboardInput.wScan = (char)car;
			}

			if (Keydown == true)
			{
				if (SendInputMethode == 0)
				{
					UnKeyboardInput.dwFlags = 0;
				}
				else
				{
					UnKeyboardInput.dwFlags = 4;
				}
			}
			else
			{
				if (SendInputMethode == 0)
				{
					UnKeyboardInput.dwFlags = 2;
				}
				else
				{
					UnKeyboardInput.dwFlags = 2 | 4;
				}
			}

			// passer a user32

			TKeyboardInput[] m = new TKeyboardInput[1];
			m[0] = UnKeyboardInput;
			try
			{
				// Passes the count 1, the one-element array and the marshalled size of the record.
				SendInputPC(((uint)( m?.Length ?? 0)), m, Marshal.SizeOf(UnKeyboardInput.GetType()));
			}
			catch (Exception e)
			{
				// A failure is stored in fx and fx is then reset to null, so the key event is
				// dropped without notice.
				object gt = e is System.Runtime.CompilerServices.RuntimeWrappedException wrappedException? wrappedException.WrappedException : e;
				Borland.Delphi.Units.System.fx = gt;
				Borland.Delphi.Units.System.fx = null;
			}
		}


		internal static void ENVOITOUCHEPC(char car)
		{

			byte SendInputMethode;

			// Always method 1, so car goes through wScan, with a 100 ms pause before each press.
			SendInputMethode = 1;


			System.Threading.Thread.Sleep(100);

			ENVOIORDRETOUCHEPC(SendInputMethode, true, car);

			ENVOIORDRETOUCHEPC(SendInputMethode, false, car);
		}


		public static void ENVOITOUCHE(char car)
		{
			try
			{
				// Keys are only sent on the desktop path; on a PDA only DoEvents runs. DoEvents
				// lets pending messages, including the sent key, be handled before returning.
				if (FMateriel.Units.FMateriel.M_PDA() == false)
					fgeneral.ENVOITOUCHEPC(car);

				Application.DoEvents();

			}
			catch (Exception e)
			{
				object gt = e is System.Runtime.CompilerServices.RuntimeWrappedException wrappedException? wrappedException.WrappedException : e;
				Borland.Delphi.Units.System.fx = gt;
				Borland.Delphi.Units.System.fx = null;
			}
		}


		public static void EDITSEL(TextBox Xedit, int SelStart, int SelLength)
		{
			// Focus comes before the selection so that it applies to the focused box.
			Xedit.Focus();
			Xedit.SelectionStart = SelStart;
			Xedit.SelectionLength = SelLength;
		}


		public static void EDITSELECT(TextBox Xedit)
		{
			// Selects the whole text, and a null Text counts as length 0.
			fgeneral.EDITSEL(Xedit, 0, Xedit.Text?.Length ?? 0);
		}


		public static void EDITFIN(TextBox Xedit)
		{
			// Puts the selection start at the end of the text.
			fgeneral.EDITSEL(Xedit, Xedit.Text?.Length ?? 0, Xedit.Text?.Length ?? 0);
		}		


		internal static bool WINDOWMODIFSTYLE(IntPtr Hwndfen, int addstyle, int removestyle)
		{

			bool result;
			int windowstyle;

			result = false;

			if ((FMateriel.Units.FMateriel.M_PDA() == true && Hwndfen != IntPtr.Zero))
			{
				try
				{

					// -16 is GWL_STYLE. Only one argument is used: a nonzero addstyle ORs its bits
					// in and removestyle is ignored, otherwise the bits of removestyle are
					// cleared.
					windowstyle = GetWindowLong(Hwndfen, -16);

					if (addstyle != 0)
					{

						SetWindowLong(Hwndfen, -16, windowstyle | addstyle);
					}
					else
					{
						SetWindowLong(Hwndfen, -16, windowstyle & ~removestyle);
					}

					// The flags are SWP_NOSIZE, SWP_NOMOVE, SWP_NOZORDER and SWP_FRAMECHANGED, so
					// the window keeps its place and size while the new style takes effect.
					SetWindowPos(Hwndfen, 0, 0, 0, 0, 0, 0x1 | 0x2 | 0x4 | 0x20);
					// True only on the PDA path with a nonzero handle and no exception; otherwise
					// the result is false.
					result = true;

				}
				catch (Exception e)
				{
					object gt = e is System.Runtime.CompilerServices.RuntimeWrappedException wrappedException? wrappedException.WrappedException : e;
					Borland.Delphi.Units.System.fx = gt;
					Borland.Delphi.Units.System.fx = null;
				}
			}

			return result;
		}


		public static int HAUTEURSCROLLHORIZ()
		{
			int result;
			if (FMateriel.Units.FMateriel.M_PDA() == true)
			{
				result = 0;
				try
				{
					// 3 is SM_CYHSCROLL. An exception or a non-positive value falls back to 19.
					result = GetSystemMetrics(3);
				}
				catch (Exception e)
				{
					object gt = e is System.Runtime.CompilerServices.RuntimeWrappedException wrappedException? wrappedException.WrappedException : e;
					Borland.Delphi.Units.System.fx = gt;
					Borland.Delphi.Units.System.fx = null;
				}
				if (result <= 0)
					result = 19;
			}
			else
			{
				result = System.Windows.Forms.SystemInformation.HorizontalScrollBarHeight;
			}

			return result;
		}


		public static int LARGEURSCROLLVERT()
		{
			int result;
			if (FMateriel.Units.FMateriel.M_PDA() == true)
			{
				result = 0;
				try
				{
					// 2 is SM_CXVSCROLL, with the same fallback to 19.
					result = GetSystemMetrics(2);
				}
				catch (Exception e)
				{
					object gt = e is System.Runtime.CompilerServices.RuntimeWrappedException wrappedException? wrappedException.WrappedException : e;
					Borland.Delphi.Units.System.fx = gt;
					Borland.Delphi.Units.System.fx = null;
				}
				if (result <= 0)
					result = 19;
			}
			else
			{
				result = SystemInformation.VerticalScrollBarWidth;
			}

			return result;
		}


        public static Font CHANGEFONTSTYLE(Font FontOrig, float HauteurFont, FontStyle StyleFont)
		{
			Font result;


			// A null font gives null.
			if (FontOrig != null)
			{

				try
				{
					// A non-positive height keeps the original size: a 9-point font with
					// HauteurFont 0 and Bold gives the same family at 9 points, bold.
					if (HauteurFont <= 0)
						HauteurFont = FontOrig.Size;

					result = new Font(FontOrig.Name, HauteurFont, StyleFont);
				}
				catch (Exception e)
				{
					object gt = e is System.Runtime.CompilerServices.RuntimeWrappedException wrappedException? wrappedException.WrappedException : e;
					Borland.Delphi.Units.System.fx = gt;
					// If the new font cannot be built, the instance that was passed in is
					// returned.
					result = FontOrig;
					Borland.Delphi.Units.System.fx = null;
				}

			}
			else
				result = null;

			return result;

		}


        public static Size TAILLETEXTE(string lig, Font Xfont, bool arrondirsup)
		{
			Size result;
			int XSize;
			int YSize;
			SizeF ResultMesure;

			// A 1x1 bitmap supplies the Graphics for measuring, and both are disposed before the
			// rounding.
			Bitmap bmp = new Bitmap(1, 1);
			Graphics mg = Graphics.FromImage(bmp);
			
			ResultMesure = mg.MeasureString(lig, Xfont);

			mg.Dispose();
			bmp.Dispose();

			// When ha(lig, "") is 0 the width is set to 0 whatever was measured, but the height is
			// still taken from the measurement.
			if (Borland.Delphi.Units.System.ha(lig, "") == 0)
			{
				XSize = 0;
			}
			else
			{
				// The width always goes through FN with true, while the height uses arrondirsup.
				XSize = fgeneral.FN(ResultMesure.Width, true);
			}

			if (XSize < 0)
				XSize = 0;

			YSize = fgeneral.FN(ResultMesure.Height, arrondirsup);
			if (YSize < 0)
				YSize = 0;

			{
				Size taille = new Size();
				taille.Width = XSize;
				taille.Height = YSize;
				result = taille;
			}

			return result;
		}


		public static void BOUTONMULTILIGNES(Button XButton)
		{
		}


		/// <summary>
		/// Sets the label text and changes only its height, counting lines by simulating the
		/// wrapping at the label's width.
		/// </summary>
		public static void LABELHAUTEURAJUSTE(Label Xlabel, string ligaff, bool ligsup, bool affSiVide)
		{


			int i;
			int lignetot;
			int HauteurLigne;
			string texVer;
			int HauteurLab;
			Bitmap bmp;
			Graphics mg;

			Xlabel.Text = ligaff;

			bmp = new Bitmap(1, 1);
			mg = Graphics.FromImage(bmp);

			// The height of one line is taken from measuring "X" in the label's font.
			HauteurLigne = (int)Borland.Delphi.Units.System.fz(mg.MeasureString("X", Xlabel.Font).Height);


			// When ha(ligaff, "") is 0, the height is one line if affSiVide is true, and 0
			// otherwise.
			if (Borland.Delphi.Units.System.ha(ligaff, "") == 0)
			{
				if (affSiVide == true)
				{
					Xlabel.Height = HauteurLigne;
				}
				else
				{
					Xlabel.Height = 0;
				}
			}
			else
			{

				// HauteurLab holds the label width, which is the wrap limit.
				HauteurLab = Xlabel.Width;
				texVer = "";
				lignetot = 1;
				for (i = 1; i <= (ligaff?.Length ?? 0); i++)
				{

					// '\n' starts a new line. '\r' gets no special handling and is measured with
					// the text.
					if (ligaff[i - 1] == '\n')
					{
						// saut de ligne, on passe a la ligne suivante
						lignetot++;
						texVer = "";
					}
					else
					{
						texVer += Borland.Delphi.Units.System.hj(ligaff[i - 1]);
						// When the added character makes the current line wider than the label,
						// one more line is counted and that character starts it. Wrapping is
						// counted per character, not per word.
						if (Borland.Delphi.Units.System.fz(mg.MeasureString(texVer, Xlabel.Font).Width) > HauteurLab)
						{
							lignetot++;
							texVer = Borland.Delphi.Units.System.hj(ligaff[i - 1]);
						}
					}

				} // for


				if (ligsup == true)
					lignetot++;
				// Example: a line height of 13, text wrapping to 2 lines and ligsup true give 3
				// lines and a height of 5 + 39 = 44.
				Xlabel.Height = 5 + HauteurLigne * lignetot;

			} // sinon=Length(ligAff)<1

			mg.Dispose();
			bmp.Dispose();
		}


		/// <summary>
		/// For a ListView or TreeView, sets HideSelection to false so the selection stays shown
		/// without focus, and other objects are left as they are. On a PDA those two controls also
		/// get style bit 0x08 on their native window through GETHWND and WINDOWMODIFSTYLE.
		/// </summary>
		public static void INITCONSERVESELECTION(object ObjetAffiche)
		{

			bool TxSel;
			IntPtr Hwndfen;

			TxSel = false;

			if (ObjetAffiche is ListView)
			{
				((ListView)ObjetAffiche).HideSelection = false;
				if (FMateriel.Units.FMateriel.M_PDA() == true)
					TxSel = true;
			}
			else
				if (ObjetAffiche is TreeView)
			{
				((TreeView)ObjetAffiche).HideSelection = false;
				if (FMateriel.Units.FMateriel.M_PDA() == true)
					TxSel = true;
			}


			if (FMateriel.Units.FMateriel.M_PDA() == true)
			{
				if (TxSel == true)
				{
					Hwndfen = fgeneral.GETHWND(ObjetAffiche);
					// A zero handle skips the style change.
					if (Hwndfen != IntPtr.Zero)
						fgeneral.WINDOWMODIFSTYLE(Hwndfen, 0x08, 0);
				}

			}

		}
	}
}
