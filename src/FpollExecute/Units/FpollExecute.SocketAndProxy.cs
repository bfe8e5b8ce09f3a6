/*
 * Encodes and decodes the framed messages exchanged over the socket Fsock, negotiates a SOCKS5
 * proxy connection, turns order lines into transfer parameters, and updates progress and status
 * controls. DEPOSEBUFTXD and DEPOSEBUFTXDLEURRE fill the shared buffer buftxd and return its byte
 * count, which ENVOYERBUFTXD then sends. ATTENDCARTCP hands out one received byte per call from
 * the shared read-ahead buffer Fbufferread; LIRECOM assembles frames into bufrxd with it, and
 * SOCKS5 reads proxy replies with it. The shared flag modef picks a one-byte or two-byte length
 * field in the frame builders and in LIRECOM alike, so both sides must agree on it. LITORDRECHAMP
 * expands names with TRANSFORMENOM and RETIREUNITE, and POLLILANGMSG loads the Pmsg texts that
 * SOCKS5 and AFFCOMPTEUR return or show.
 */
using System;
using System.Net.Sockets;
using System.Windows.Forms;


namespace FpollExecute.Units
{
	public sealed partial class FpollExecute
	{
		/// <summary>
		/// Expands a name pattern for station numstat in three passes: find the runs of '#',
		/// replace each run with the zero-padded station text, then handle the '?' and '*' markers
		/// through RENVPARAM. When ha of lignom against "" returns 0, lignom is returned unchanged.
		/// </summary>
		internal static string TRANSFORMENOM(byte numstat, string lignom)
		{
			int groupCount, position;
			char current, previous;
			int groupIndex;
			int[] groupStart = new int[512];
			int[] groupEnd = new int[512];
			int[] groupWidth = new int[512];
			for (groupCount = 1; groupCount <= 512; groupCount++)
			{
				groupStart[groupCount - 1] = 0;
				groupEnd[groupCount - 1] = 0;
			}
			groupCount = 0;
			if (Borland.Delphi.Units.System.ha(lignom, "") != 0)
			{
				string built, stationText, padded;
				int length = lignom?.Length ?? 0;
				// First pass: records the 1-based first and last position of each run of '#'. A
				// non-'#' after a '#' moves groupCount on, so after a trailing non-'#' the count
				// sits one past the last real run.
				for (position = 1; position <= length; position++)
				{
					if (lignom[position - 1] == '#')
					{
						if (groupCount == 0)
						{
							groupCount = 1;
						}
						if (groupEnd[groupCount - 1] == 0)
						{
							groupStart[groupCount - 1] = position;
						}
						groupEnd[groupCount - 1] = position;
					}
					else if (position > 1 && lignom[position - 2] == '#')
					{
						groupCount++;
					}
				}
				if (groupCount > 0)
				{
					// Station text comes from gj(numstat) and is replaced by "0" when ha finds it
					// equal to "".
					stationText = Borland.Delphi.Units.System.gj(numstat);
					if (Borland.Delphi.Units.System.ha(stationText, "") == 0)
					{
						stationText = "0";
					}
					for (groupIndex = 1; groupIndex <= groupCount; groupIndex++)
					{
						// Run width is last minus first position plus one; for "F###" the run
						// spans 2..4, giving width 3.
						groupWidth[groupIndex - 1] = groupEnd[groupIndex - 1] - groupStart[groupIndex - 1] + 1;
					}
					groupCount = 0;
					built = "";
					position = 0;
					// Second pass: copies ordinary characters and replaces each run with the
					// station text, left-padded with '0' to the run width. A text of 7 in a run of
					// three becomes 007, and a text longer than the run is inserted whole, not
					// cut.
					while (position < (lignom?.Length ?? 0))
					{
						position++;
						if (lignom[position - 1] != '#')
						{
							built = string.Concat(built, Borland.Delphi.Units.System.hj(lignom[position - 1]));
						}
						else
						{
							groupCount++;
							padded = stationText;
							while ((padded?.Length ?? 0) < groupWidth[groupCount - 1])
							{
								padded = string.Concat("0", padded);
							}
							// Jumps to the last '#' of the run so the next increment lands on the
							// character after it.
							position = position + groupWidth[groupCount - 1] - 1;
							built = string.Concat(built, padded);
						}
					}
					lignom = built;
				}
				built = "";
				previous = '\0';
				length = lignom?.Length ?? 0;
				// Third pass: a '?' or '*' is not copied itself; the character after it goes
				// through RENVPARAM(marker, character) instead. A marker at the very end is
				// dropped, and of two adjacent markers only the second applies.
				for (position = 1; position <= length; position++)
				{
					current = lignom[position - 1];
					if (current != '?' && current != '*')
					{
						if (previous == '?' || previous == '*')
						{
							built = string.Concat(built, RENVPARAM(previous, current));
						}
						else
						{
							built = string.Concat(built, Borland.Delphi.Units.System.hj(current));
						}
					}
					previous = current;
				}
				lignom = built;
			}
			return lignom;
		}

		/// <summary>
		/// Drops a leading drive prefix. Exactly "X:" becomes empty, "X:\rest" is replaced by hd
		/// from index 3 for length minus 2, and a drive letter followed by anything other than '\'
		/// is returned unchanged.
		/// </summary>
		internal static string RETIREUNITE(string nomrepx)
		{
			if ((nomrepx?.Length ?? 0) >= 2 && nomrepx[1] == ':')
			{
				if ((nomrepx?.Length ?? 0) == 2)
				{
					nomrepx = "";
				}
				else if (nomrepx[2] == '\\')
				{
					nomrepx = Borland.Delphi.Units.System.hd(nomrepx, 3, (nomrepx?.Length ?? 0) - 2);
				}
			}
			return nomrepx;
		}

		/// <summary>
		/// Parses one order line into the ref outputs. Returns 0 when valid, 1 when a required
		/// field is missing, fails to convert or has an out-of-range state, 2 for an unknown order
		/// letter, 3 for a line of length 255, an order field longer than one character, a wrong
		/// name count or a bad directory, and 4 when the state-specific name check fails. The ref
		/// outputs can already be changed when a nonzero code is returned.
		/// </summary>
		internal static byte LITORDRECHAMP(byte numstat, string ligfic, ref byte n1, ref byte n2, ref byte n3, ref char typetrame, ref byte etatordre, ref string nomficA, ref string nomrepA, ref string nomficB, ref string nomrepB)
		{
			int errorCode = default;
			byte result;
			byte fieldCount;
			byte minFields = 0;
			byte maxFields = 0;
			string field1;
			string field2;
			string field3;
			string fileA;
			string folderA;
			string fileB;
			string folderB;
			string stateText;
			string swap;
			byte state = 0;
			courDH = "";
			// A line of exactly 255 characters is rejected with 3 before any field is read.
			if ((ligfic?.Length ?? 0) == 255)
			{
				result = 3;
			}
			else
			{
				result = 0;
				// Fields 3, 4 and 5 are converted in order with gc into n1, n2 and n3, and the
				// first failure stops the rest.
				field1 = RENVCHPTXT(3, ligfic);
				if (Borland.Delphi.Units.System.ha(field1, "") == 0)
				{
					result = 1;
				}
				else
				{
					n1 = Borland.Delphi.Units.System.gc(field1, ref errorCode);
					if (errorCode != 0)
					{
						result = 1;
					}
				}
				if (result == 0)
				{
					field2 = RENVCHPTXT(4, ligfic);
					if (Borland.Delphi.Units.System.ha(field2, "") == 0)
					{
						result = 1;
					}
					else
					{
						n2 = Borland.Delphi.Units.System.gc(field2, ref errorCode);
						if (errorCode != 0)
						{
							result = 1;
						}
					}
					if (result == 0)
					{
						field3 = RENVCHPTXT(5, ligfic);
						if (Borland.Delphi.Units.System.ha(field3, "") == 0)
						{
							result = 1;
						}
						else
						{
							n3 = Borland.Delphi.Units.System.gc(field3, ref errorCode);
							if (errorCode != 0)
							{
								result = 1;
							}
						}
					}
				}
			}
			if (result == 0)
			{
				string orderText;
				orderText = RENVCHPTXT(6, ligfic);
				if (Borland.Delphi.Units.System.ha(orderText, "") == 0)
				{
					result = 1;
				}
				else if ((orderText?.Length ?? 0) > 1)
				{
					result = 3;
				}
				else
				{
					char order;
					// The order letter is upper-cased, so 'r' and 'R' behave the same; Pos
					// returning 0 or less means it is not one of D, E, L or R.
					order = POLLUPCASECHAR(orderText[0]);
					if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(order), "DELR") <= 0)
					{
						result = 2;
					}
					else
					{
						stateText = RENVCHPTXT(7, ligfic);
						if (Borland.Delphi.Units.System.ha(stateText, "") == 0)
						{
							result = 1;
						}
						else
						{
							state = Borland.Delphi.Units.System.gc(stateText, ref errorCode);
							if (errorCode != 0)
							{
								result = 1;
							}
							else if (order == 'E' || order == 'R')
							{
								// E and R orders set typetrame to the opposite letter (R gives
								// 'E', E gives 'R') and always need four name fields.
								minFields = 4;
								maxFields = 4;
								if (order == 'R')
								{
									typetrame = 'E';
								}
								else
								{
									typetrame = 'R';
								}
								// E and R orders accept only states 0, 1, 8 and 9; for example,
								// state 5 fails because it is at least 2 and below 8.
								if (state >= 2 && (state < 8 || state >= 10))
								{
									result = 1;
								}
								else
								{
									etatordre = state;
								}
							}
							else if (order == 'D' || order == 'L')
							{
								if (order == 'D')
								{
									typetrame = 'E';
								}
								else
								{
									typetrame = 'L';
								}
								// D and L orders accept states 2 to 7, and the state decides how
								// many name fields follow: 4 for states 2 and 7, 3 for state 3, 3
								// or 4 for state 4, and 2 for states 5 and 6.
								if (state < 2 || state >= 8)
								{
									result = 1;
								}
								else
								{
									etatordre = state;
									switch (state)
									{
										case 2:
										case 7:
											minFields = 4;
											maxFields = 4;
											break;
										case 3:
											minFields = 3;
											maxFields = 3;
											break;
										case 4:
											minFields = 3;
											maxFields = 4;
											break;
										case 5:
										case 6:
											minFields = 2;
											maxFields = 2;
											break;
									}
								}
							}
						}
					}
				}
			}
			if (result == 0)
			{
				fileA = "";
				folderA = "";
				fileB = "";
				folderB = "";
				fieldCount = 0;
				// Fields 8 to 11 are counted only while consecutive ones are present, so an empty
				// field 9 stops the count at 1 even if fields 10 and 11 exist.
				fileA = RENVCHPTXT(8, ligfic);
				if (Borland.Delphi.Units.System.ha(fileA, "") != 0)
				{
					fieldCount++;
					folderA = RENVCHPTXT(9, ligfic);
					if (Borland.Delphi.Units.System.ha(folderA, "") != 0)
					{
						fieldCount++;
						fileB = RENVCHPTXT(10, ligfic);
						if (Borland.Delphi.Units.System.ha(fileB, "") != 0)
						{
							fieldCount++;
							folderB = RENVCHPTXT(11, ligfic);
							if (Borland.Delphi.Units.System.ha(folderB, "") != 0)
							{
								fieldCount++;
							}
						}
					}
				}
				// When the gp/gq test of fieldCount against minFields and maxFields fails, the
				// result is 3.
				if (!Borland.Delphi.Units.System.gq(Borland.Delphi.Units.System.gp(minFields, maxFields, 32), fieldCount, 32))
				{
					result = 3;
				}
				else
				{
					switch (state)
					{
						case 2:
						case 7:
							// States 2 and 7 give 4 when ha returns 0 for the joined A file and
							// folder against the joined B file and folder.
							if (Borland.Delphi.Units.System.ha(fileA + folderA, fileB + folderB) == 0)
							{
								result = 4;
							}
							break;
						case 3:
							if (Borland.Delphi.Units.System.ha(fileA, fileB) == 0)
							{
								result = 4;
							}
							break;
						case 4:
							// In state 4 the third field becomes folderB and the fourth becomes
							// fileB, or fileB stays empty when only three fields were given.
							swap = folderB;
							folderB = fileB;
							if (fieldCount == 3)
							{
								fileB = "";
							}
							else
							{
								fileB = swap;
							}
							// In state 4, fileA must have at least five characters, and its last
							// three, upper-cased, must match BAT, EXE or COM under ha; "run.bat"
							// gives "BAT" and passes.
							if ((fileA?.Length ?? 0) < 5)
							{
								result = 4;
							}
							else
							{
								string extension = Borland.Delphi.Units.System.hj(POLLUPCASECHAR(fileA[fileA.Length - 3])) + Borland.Delphi.Units.System.hj(POLLUPCASECHAR(fileA[fileA.Length - 2])) + Borland.Delphi.Units.System.hj(POLLUPCASECHAR(fileA[fileA.Length - 1]));
								if (Borland.Delphi.Units.System.ha(extension, "BAT") == 0 || Borland.Delphi.Units.System.ha(extension, "EXE") == 0 || Borland.Delphi.Units.System.ha(extension, "COM") == 0)
								{
									result = 0;
								}
								else
								{
									result = 4;
								}
							}
							break;
					}
					if (result == 0)
					{
						// Names are expanded for the station only after every check above has
						// passed with 0.
						nomficA = TRANSFORMENOM(numstat, fileA);
						nomrepA = TRANSFORMENOM(numstat, folderA);
						// Directory A must start with a drive letter and ':' or with two
						// backslashes followed by more text. A failure sets 3, but trimming and
						// PollPda handling below still run.
						if ((nomrepA?.Length ?? 0) < 2)
						{
							result = 3;
						}
						else
						{
							char firstA;
							firstA = POLLUPCASECHAR(nomrepA[0]);
							if (firstA >= 'A' && firstA <= 'Z')
							{
								if (nomrepA[1] != ':')
								{
									result = 3;
								}
							}
							else if (firstA == '\\')
							{
								if (nomrepA[1] != '\\' || nomrepA.Length == 2)
								{
									result = 3;
								}
							}
							else
							{
								result = 3;
							}
							nomrepA = SUPSLASHFINAL(nomrepA);
							// With PollPda set, the drive prefix is removed from A for typetrame R
							// or L. An L path goes through RETIREUNITE a second time, and an R
							// path goes through it again when etatordre is 0, 1, 8 or 9.
							if (PollPda)
							{
								if (typetrame == 'R' || typetrame == 'L')
								{
									nomrepA = RETIREUNITE(nomrepA);
								}
								if (typetrame == 'L')
								{
									nomrepA = RETIREUNITE(nomrepA);
								}
								else if (typetrame == 'R')
								{
									byte orderStateA;
									orderStateA = etatordre;
									if (orderStateA < 2u || orderStateA >= 8u && orderStateA < 10u)
									{
										nomrepA = RETIREUNITE(nomrepA);
									}
								}
							}
						}
						nomficB = TRANSFORMENOM(numstat, fileB);
						nomrepB = TRANSFORMENOM(numstat, folderB);
						// Directory B is checked by the same rules only when ha finds it different
						// from "". With PollPda set, its drive prefix is removed for L, and for E
						// when etatordre is 0, 1, 8 or 9.
						if (Borland.Delphi.Units.System.ha(nomrepB, "") != 0)
						{
							if ((nomrepB?.Length ?? 0) < 2)
							{
								result = 3;
							}
							else
							{
								char firstB;
								firstB = POLLUPCASECHAR(nomrepB[0]);
								if (firstB >= 'A' && firstB <= 'Z')
								{
									if (nomrepB[1] != ':')
									{
										result = 3;
									}
								}
								else if (firstB == '\\')
								{
									if (nomrepB[1] != '\\' || nomrepB.Length == 2)
									{
										result = 3;
									}
								}
								else
								{
									result = 3;
								}
								nomrepB = SUPSLASHFINAL(nomrepB);
								if (PollPda)
								{
									if (typetrame == 'L')
									{
										nomrepB = RETIREUNITE(nomrepB);
									}
									else if (typetrame == 'E')
									{
										byte orderStateB;
										orderStateB = etatordre;
										if (orderStateB < 2u || orderStateB >= 8u && orderStateB < 10u)
										{
											nomrepB = RETIREUNITE(nomrepB);
										}
									}
								}
							}
						}
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Builds a frame in buftxd: byte 2, station, mode, length, data, XOR checksum, byte 3, and
		/// returns the total byte count. With modef 0 and data "AB", the bytes are 2, station,
		/// mode, 2, 'A', 'B', checksum and 3, and the return value is 8.
		/// </summary>
		internal static int DEPOSEBUFTXD(byte numstatx, char modex, string chaineprep)
		{
			int index;
			byte checksum;
			int length;
			length = chaineprep?.Length ?? 0;
			buftxd[0] = 2;
			// The checksum starts at 2, so it covers the leading byte as well as every header and
			// data byte.
			checksum = 2;
			buftxd[1] = numstatx;
			checksum = (byte)(checksum ^ numstatx);
			buftxd[2] = (byte)modex;
			checksum = (byte)(checksum ^ modex);
			if (modef == 0)
			{
				buftxd[3] = (byte)length;
				checksum = (byte)(checksum ^ length);
			}
			else
			{
				byte highByte;
				byte lowByte;
				// In two-byte mode the length is split so that high*255+low equals it, which
				// LIRECOM and DEPOSEBUFTXDLEURRE read back with the same base of 255.
				highByte = (byte)Borland.Delphi.Units.System.fz(length / 255d);
				buftxd[3] = highByte;
				checksum = (byte)(checksum ^ highByte);
				lowByte = (byte)(length - highByte * 255);
				buftxd[4] = lowByte;
				checksum = (byte)(checksum ^ lowByte);
			}
			for (index = 1; index <= length; index++)
			{
				checksum = (byte)(checksum ^ chaineprep[index - 1]);
				if (modef == 0)
				{
					buftxd[3 + index] = (byte)chaineprep[index - 1];
				}
				else
				{
					buftxd[4 + index] = (byte)chaineprep[index - 1];
				}
			}
			// The checksum goes right after the data, at offset 4+length or 5+length, and the
			// closing 3 follows it.
			if (modef == 0)
			{
				index = 4 + length + 1;
			}
			else
			{
				index = 5 + length + 1;
			}
			buftxd[index - 1] = checksum;
			index++;
			buftxd[index - 1] = 3;
			return index;
		}

		/// <summary>
		/// Same frame layout as DEPOSEBUFTXD, but the data comes from buftxdleurre[0..length-1] and
		/// the length is read from buftxdleurre at bufmaxdata, plus bufmaxdata+1 in two-byte mode.
		/// </summary>
		internal static int DEPOSEBUFTXDLEURRE(byte numstatx, char modex)
		{
			int index;
			byte checksum;
			int length;
			if (modef == 0)
			{
				length = buftxdleurre[bufmaxdata];
			}
			else
			{
				// Rebuilds the two-byte length as high*255+low; for example, high 1 and low 10
				// give 265.
				length = (buftxdleurre[bufmaxdata] * 255) + buftxdleurre[bufmaxdata + 1];
			}
			buftxd[0] = 2;
			checksum = 2;
			buftxd[1] = numstatx;
			checksum = (byte)(checksum ^ numstatx);
			buftxd[2] = (byte)modex;
			checksum = (byte)(checksum ^ modex);
			if (modef == 0)
			{
				buftxd[3] = (byte)length;
				checksum = (byte)(checksum ^ length);
			}
			else
			{
				buftxd[3] = buftxdleurre[bufmaxdata];
				checksum = (byte)(checksum ^ buftxdleurre[bufmaxdata]);
				buftxd[4] = buftxdleurre[bufmaxdata + 1];
				checksum = (byte)(checksum ^ buftxdleurre[bufmaxdata + 1]);
			}
			for (index = 1; index <= length; index++)
			{
				checksum = (byte)(checksum ^ buftxdleurre[index - 1]);
				if (modef == 0)
				{
					buftxd[3 + index] = buftxdleurre[index - 1];
				}
				else
				{
					buftxd[4 + index] = buftxdleurre[index - 1];
				}
			}
			if (modef == 0)
			{
				index = 4 + length + 1;
			}
			else
			{
				index = 5 + length + 1;
			}
			buftxd[index - 1] = checksum;
			index++;
			buftxd[index - 1] = 3;
			return index;
		}

		/// <summary>
		/// Sends the first nbrecar bytes of buftxd through Fsock and returns false instead of
		/// throwing on any exception. The caught exception goes through fx, and fx is set back to
		/// null before returning.
		/// </summary>
		internal static bool ENVOYERBUFTXD(int nbrecar)
		{
			bool sent;
			try
			{
				Fsock.Send(buftxd, 0, nbrecar, SocketFlags.None);
				sent = true;
			}
			catch (Exception ex)
			{
				object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = error;
				sent = false;
				Borland.Delphi.Units.System.fx = null;
			}
			return sent;
		}

		/// <summary>
		/// Returns 1 with one byte in Incar, 0 when nothing arrives in time or the read yields
		/// nothing, and -1 on a socket exception. Bytes left over from an earlier read are served
		/// first without touching the socket.
		/// </summary>
		internal static int ATTENDCARTCP(ref byte Incar, int timeoutms)
		{
			int count;
			if (Fbufferreadnbcar > 0)
			{
				Incar = Fbufferread[Fbufferreadpos];
				Fbufferreadnbcar--;
				Fbufferreadpos++;
				count = 1;
			}
			else
			{
				try
				{
					// Poll takes microseconds, hence timeoutms*1000.
					if (Fsock.Poll(timeoutms * 1000, SelectMode.SelectRead))
					{
						count = Fsock.Available;
						if (count > 0)
						{
							// At most 1100 bytes are read at once into Fbufferread; the first is
							// returned now and the rest are left to later calls through
							// Fbufferreadpos and Fbufferreadnbcar.
							if (count > 1100)
							{
								count = 1100;
							}
							count = Fsock.Receive(Fbufferread, count, SocketFlags.None);
							if (count > 0)
							{
								Incar = Fbufferread[0];
								Fbufferreadnbcar = count - 1;
								Fbufferreadpos = 1;
								count = 1;
							}
							else
							{
								count = 0;
							}
						}
						else
						{
							count = 0;
						}
					}
					else
					{
						count = 0;
					}
				}
				catch (Exception ex)
				{
					object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
					Borland.Delphi.Units.System.fx = error;
					count = -1;
					Borland.Delphi.Units.System.fx = null;
				}
			}
			return count;
		}

		/// <summary>
		/// Loads the localized texts Pmsg0 to Pmsg15 (message ids 1000 to 1015, with French
		/// defaults). SOCKS5 returns Pmsg1 and Pmsg2 and AFFCOMPTEUR shows Pmsg3, so these must be
		/// loaded before those methods run.
		/// </summary>
		internal static void POLLILANGMSG()
		{
			Pmsg0 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1000, "Arrêt Manuel", "");
			Pmsg1 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1001, "Non connecté au proxy", "");
			Pmsg2 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1002, "Déconnecté du proxy", "");
			Pmsg3 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1003, "Enregistrement en cours...", "");
			Pmsg4 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1004, "Connexion en cours...", "");
			Pmsg5 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1005, "Connecté", "");
			Pmsg6 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1006, "Connexion acceptée", "");
			Pmsg7 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1007, "Connexion echouée", "");
			Pmsg8 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1008, "Commande distante", "");
			Pmsg9 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1009, "Réception de Fichier", "");
			Pmsg10 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1010, "Envoi de fichier", "");
			Pmsg11 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1011, "Emission", "");
			Pmsg12 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1012, "Réception de Fichier", "");
			Pmsg13 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1013, "Réception", "");
			Pmsg14 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1014, "Commande locale", "");
			Pmsg15 = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1015, "Fin des opérations", "");
		}

		/// <summary>
		/// Performs the SOCKS5 client handshake on the already connected Fsock: method choice,
		/// optional user/password login, then a CONNECT to the real host and port. Returns "" on
		/// success, or a localized message describing the first failure.
		/// </summary>
		internal static string SOCKS5(string proxyuser, string proxypassword, string adresseHostreel, int portreel)
		{
			int status, index, position;
			string message;
			try
			{
				if (Fsock.Connected)
				{
					message = "";
				}
				else
				{
					message = Pmsg1;
				}
			}
			catch (Exception ex)
			{
				object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = error;
				message = Pmsg1;
				Borland.Delphi.Units.System.fx = null;
			}
			string hostAddress;
			byte discarded = default, firstByte = default, secondByte = default;
			if (Borland.Delphi.Units.System.ha(message, "") == 0)
			{
				// Discards any pending bytes by reading until no byte arrives within 500 ms, so
				// old data is not taken as the proxy reply; the same drain is repeated after each
				// stage.
				do
				{
				}
				while (ATTENDCARTCP(ref discarded, 500) == 1);
				buftxd[0] = 5;
				// With a user or password, the greeting offers methods 0 (no authentication) and 2
				// (user/password) in 4 bytes; otherwise it offers only method 0 in 3 bytes.
				if (Borland.Delphi.Units.System.ha(proxyuser, "") != 0 || Borland.Delphi.Units.System.ha(proxypassword, "") != 0)
				{
					buftxd[1] = 2;
					buftxd[2] = 0;
					buftxd[3] = 2;
					ENVOYERBUFTXD(4);
				}
				else
				{
					buftxd[1] = 1;
					buftxd[2] = 0;
					ENVOYERBUFTXD(3);
				}
				status = ATTENDCARTCP(ref firstByte, 3000);
				if (status == 1)
				{
					status = ATTENDCARTCP(ref secondByte, 3000);
					if (status == 1)
					{
						// The proxy must answer version 5; its second byte is the chosen method: 2
						// leads to login, 0 needs nothing more, and any other value is a refusal.
						if (firstByte == 5)
						{
							do
							{
							}
							while (ATTENDCARTCP(ref discarded, 500) == 1);
							switch (secondByte)
							{
								// Login packet: 1, user length, user bytes, password length,
								// password bytes. User "u1" with password "pw" makes 7 bytes.
								case 2:
									buftxd[0] = 1;
									position = 1;
									buftxd[position] = (byte)(proxyuser?.Length ?? 0);
									for (index = 1; index <= (proxyuser?.Length ?? 0); index++)
									{
										buftxd[position + index] = (byte)proxyuser[index - 1];
									}
									position = position + (proxyuser?.Length ?? 0) + 1;
									buftxd[position] = (byte)(proxypassword?.Length ?? 0);
									for (index = 1; index <= (proxypassword?.Length ?? 0); index++)
									{
										buftxd[position + index] = (byte)proxypassword[index - 1];
									}
									ENVOYERBUFTXD(position + (proxypassword?.Length ?? 0) + 1);
									status = ATTENDCARTCP(ref firstByte, 3000);
									if (status == 1)
									{
										status = ATTENDCARTCP(ref secondByte, 3000);
										if (status == 1)
										{
											// The login reply must carry version 1 and status 0;
											// anything else becomes an error message.
											if (firstByte == 1)
											{
												if (secondByte == 0)
												{
													do
													{
													}
													while (ATTENDCARTCP(ref discarded, 500) == 1);
													break;
												}
												message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 1, "Refus du proxy sur User/Password : %", secondByte.ToString());
												break;
											}
											message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 2, "Proxy Aut.version sur User/Password différent de 1 : %", firstByte.ToString());
											break;
										}
										if (status == -1)
										{
											message = Pmsg2;
											break;
										}
										message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 3, "Réponse partielle du proxy sur User/Password", "");
										break;
									}
									if (status == -1)
									{
										message = Pmsg2;
										break;
									}
									message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 4, "Aucune réponse du proxy sur User/Password", "");
									break;
								case 0:
									break;
								default:
									message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 5, "Refus du proxy : %", secondByte.ToString());
									break;
							}
							if (Borland.Delphi.Units.System.ha(message, "") == 0)
							{
								buftxd[0] = 5;
								buftxd[1] = 1;
								buftxd[2] = 0;
								// The CONNECT request uses address type 3 (name with a length
								// byte). It carries the POLLCOVERIFIPOK result when that is
								// non-empty, else adresseHostreel as given.
								hostAddress = POLLCOVERIFIPOK(adresseHostreel, 0);
								buftxd[3] = 3;
								if (Borland.Delphi.Units.System.ha(hostAddress, "") == 0)
								{
									buftxd[4] = (byte)(adresseHostreel?.Length ?? 0);
									position = 4;
									for (index = 1; index <= (adresseHostreel?.Length ?? 0); index++)
									{
										buftxd[position + index] = (byte)adresseHostreel[index - 1];
									}
									position += adresseHostreel?.Length ?? 0;
								}
								else
								{
									buftxd[4] = (byte)(hostAddress?.Length ?? 0);
									position = 4;
									for (index = 1; index <= (hostAddress?.Length ?? 0); index++)
									{
										buftxd[position + index] = (byte)hostAddress[index - 1];
									}
									position += hostAddress?.Length ?? 0;
								}
								// The port follows in big-endian order; 8080 is sent as 31, 144.
								// With host "abc", the request is 10 bytes long.
								position++;
								buftxd[position] = (byte)(portreel >> 8);
								position++;
								buftxd[position] = (byte)(portreel & 255);
								ENVOYERBUFTXD(position + 1);
								// The connect reply gets a longer first wait (6 s), since the
								// proxy must first reach the target host.
								status = ATTENDCARTCP(ref firstByte, 6000);
								if (status == 1)
								{
									status = ATTENDCARTCP(ref secondByte, 3000);
									if (status == 1)
									{
										if (firstByte != 5)
										{
											do
											{
											}
											while (ATTENDCARTCP(ref discarded, 500) == 1);
											message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 9, "Refus du protocole Socks5 du proxy : %", firstByte.ToString());
										}
										else if (secondByte != 0)
										{
											do
											{
											}
											while (ATTENDCARTCP(ref discarded, 500) == 1);
											message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 6, "Réponse du proxy sur Connect : %", secondByte.ToString());
										}
										else
										{
											byte addressType = default;
											int remaining = -1;
											// After version and status, reads the reserved byte
											// and address type, then skips the bound address and
											// port: 6 bytes for type 1, 18 for type 4, and
											// length+2 for type 3.
											if (ATTENDCARTCP(ref discarded, 3000) == 1 && ATTENDCARTCP(ref addressType, 3000) == 1)
											{
												if (addressType == 1)
												{
													remaining = 6;
												}
												else if (addressType == 4)
												{
													remaining = 18;
												}
												else if (addressType == 3 && ATTENDCARTCP(ref discarded, 3000) == 1)
												{
													remaining = discarded + 2;
												}
											}
											for (index = 1; index <= remaining; index++)
											{
												if (ATTENDCARTCP(ref discarded, 3000) != 1)
												{
													remaining = -1;
												}
											}
											// remaining is -1 when the address type is unknown or
											// any skipped byte times out, which is reported as a
											// partial connect reply.
											if (remaining < 0)
											{
												message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 7, "Réponse partielle du proxy en Connect", "");
											}
										}
									}
									else if (status == -1)
									{
										message = Pmsg2;
									}
									else
									{
										message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 7, "Réponse partielle du proxy en Connect", "");
									}
								}
								else if (status == -1)
								{
									message = Pmsg2;
								}
								else
								{
									message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 8, "Aucune réponse du proxy en Connect", "");
								}
							}
						}
						else
						{
							message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 9, "Refus du protocole Socks5 du proxy : %", firstByte.ToString());
						}
					}
					else if (status == -1)
					{
						message = Pmsg2;
					}
					else
					{
						message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 10, "Réponse partielle du proxy", "");
					}
				}
				else if (status == -1)
				{
					message = Pmsg2;
				}
				else
				{
					message = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 11, "Aucune réponse du proxy", "");
				}
			}
			return message;
		}

		/// <summary>
		/// Reads one frame into bufrxd and sets numstat and mode. Returns the data byte count on a
		/// complete frame, -1 if a frame error occurred or a frame was cut off by the timeout, -2
		/// if nothing arrived, and -3 on a socket error.
		/// </summary>
		internal static int LIRECOM(ref byte numstat, ref char mode, int timeoutmprxd)
		{
			byte received = default;
			bool reading;
			int status;
			bool complete;
			int timeout;
			byte checksum;
			int position, dataCount, dataLength;
			bool frameError, nacked, waitEtx;
			int headerLength;
			// The header is 4 bytes with a one-byte length, or 5 bytes with the two-byte length
			// when modef is nonzero.
			if (modef == 0)
			{
				headerLength = 4;
			}
			else
			{
				headerLength = 5;
			}
			numstat = 255;
			mode = '#';
			dataLength = 0;
			checksum = 0;
			dataCount = 0;
			reading = true;
			frameError = false;
			nacked = false;
			complete = false;
			position = 0;
			waitEtx = false;
			timeout = timeoutmprxd;
			while (reading && !complete)
			{
				// Reading continues until a frame completes or the current timeout passes without
				// a byte.
				status = ATTENDCARTCP(ref received, timeout);
				if (status == 0)
				{
					reading = false;
				}
				else if (status == 1)
				{
					reading = true;
				}
				else
				{
					return -3;
				}
				if (reading)
				{
					if (!waitEtx)
					{
						position++;
						if (position > headerLength)
						{
							// Once dataLength bytes are stored, the next byte must equal the
							// running XOR checksum; then only the closing 3 is accepted.
							if (dataCount == dataLength)
							{
								if (received != checksum)
								{
									frameError = true;
								}
								else
								{
									waitEtx = true;
								}
							}
							else if (dataCount == bufmaxdata)
							{
								// Data beyond bufmaxdata bytes counts as a frame error, not a
								// buffer overrun.
								frameError = true;
							}
							else
							{
								bufrxd[dataCount] = received;
								dataCount++;
								checksum = (byte)(checksum ^ received);
							}
						}
						else
						{
							switch (position)
							{
								case 1:
									// After the first byte the wait switches to timeoutrecoitvite
									// for the rest of the frame.
									timeout = timeoutrecoitvite;
									if (received == 2)
									{
										checksum = 2;
										dataCount = 0;
									}
									else if (received == 0)
									{
										// Zero bytes before the start byte are skipped by staying
										// at position 0.
										position = 0;
									}
									else
									{
										frameError = true;
									}
									break;
								case 2:
									numstat = received;
									checksum = (byte)(checksum ^ received);
									break;
								case 3:
									mode = (char)received;
									checksum = (byte)(checksum ^ received);
									break;
								case 4:
									dataLength = received;
									checksum = (byte)(checksum ^ received);
									break;
								case 5:
									// Two-byte length: the earlier byte times 255 plus this one,
									// matching DEPOSEBUFTXD.
									dataLength *= 255;
									dataLength += received;
									checksum = (byte)(checksum ^ received);
									break;
							}
						}
					}
					else if (received == 3)
					{
						complete = true;
					}
					else
					{
						frameError = true;
					}
					if (frameError)
					{
						// On any frame error the parser resets and waits for a new start byte with
						// the timeoutNack wait. A later valid frame is still returned whole, since
						// completion is checked first.
						position = 0;
						frameError = false;
						nacked = true;
						timeout = timeoutNack;
						waitEtx = false;
					}
				}
			}
			if (complete)
			{
				return dataCount;
			}
			else if (nacked || position != 0)
			{
				return -1;
			}
			else
			{
				return -2;
			}
		}

		/// <summary>
		/// Shows transfer progress for trans out of nbt in LabelCompteur and progressBarCompteur,
		/// whichever exists. A value of nbt &lt;= 0 clears both and resets the TransPrec and
		/// TransNbt100 counters.
		/// </summary>
		internal static void AFFCOMPTEUR(string infos, int nbt, int trans)
		{
			if (LabelCompteur != null || progressBarCompteur != null)
			{
				if (nbt <= 0)
				{
					if (LabelCompteur != null)
					{
						LabelCompteur.Text = "";
					}
					if (progressBarCompteur != null)
					{
						// progressbaretatcour tracks the bar's visibility, so Visible is changed
						// only when the state really changes.
						if (progressbaretatcour)
						{
							progressBarCompteur.Visible = false;
							progressbaretatcour = progressBarCompteur.Visible;
						}
						progressBarCompteur.Value = 0;
					}
					TransPrec = -1;
					TransNbt100 = 1;
				}
				else
				{
					// TransNbt100 cycles from 2 to 99 and then back to 1, so with PollPda set the
					// idle timer is reset once every 99 calls.
					TransNbt100++;
					if (TransNbt100 == 100)
					{
						TransNbt100 = 1;
					}
					if (TransNbt100 == 1 && PollPda)
					{
						SystemIdleTimerReset();
					}
					int percent;
					// Percent comes from fz of trans*100/nbt; for example, 50 of 200 gives 25.
					percent = (int)Borland.Delphi.Units.System.fz((double)trans * 100 / (double)nbt);
					// Reaching 100 clears TransPrec, so the 100 % state is drawn again even if it
					// was shown already.
					if (percent == 100)
					{
						TransPrec = -1;
					}
					if (percent != TransPrec)
					{
						TransPrec = percent;
						if (LabelCompteur != null)
						{
							string text;
							// An infos value of "#" shows Pmsg3 in the label and a full bar
							// instead of a percentage.
							if (Borland.Delphi.Units.System.ha(infos, "#") == 0)
							{
								text = Pmsg3;
							}
							else
							{
								text = infos + " " + NT(percent) + " %";
							}
							LabelCompteur.Text = text;
							LabelCompteur.Update();
						}
						if (progressBarCompteur != null)
						{
							if (Borland.Delphi.Units.System.ha(infos, "#") == 0)
							{
								progressBarCompteur.Value = 100;
							}
							else
							{
								progressBarCompteur.Value = percent;
							}
							if (!progressbaretatcour)
							{
								progressBarCompteur.Visible = true;
								progressbaretatcour = progressBarCompteur.Visible;
							}
							progressBarCompteur.Update();
						}
					}
				}
			}
		}

		/// <summary>
		/// Shows infos in LabelInfo when that label exists, and forces an immediate repaint.
		/// </summary>
		internal static void AFFINFOS(string infos)
		{
			if (LabelInfo != null)
			{
				LabelInfo.Text = infos;
				LabelInfo.Update();
			}
		}
	}
}
