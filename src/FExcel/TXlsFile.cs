/*
 * Writes a binary spreadsheet file as a sequence of records, each a two-byte id and a two-byte
 * length followed by its payload. File_Open creates the file and writes a header plus seven
 * format-string records. The Cell_ methods each append one cell record, and File_Close writes a
 * closing record and frees the stream. File_FormatInfo parses delimited label strings with
 * embedded format codes into Tab_ColInfo and Doc_GenInfo, and File_EcritDatasGen reads that layout
 * to pick each column's alignment, number format or character pattern. File_DernPosRow is the row
 * cursor shared by File_Open_FormatInfo, File_EcritDatas and File_Close, so those calls must run
 * in that order.
 */
namespace FExcel
{
	using System;
	using System.IO;
	using System.Reflection;
	using System.Runtime.CompilerServices;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Holds the output stream, the current row cursor and the per-column layout for one file at a
	/// time; a second File_Open frees the previous stream before creating a new one.
	/// </summary>
	[Borland.Delphi.TUnitName("FExcel")]
	public class TXlsFile : System.IDisposable
	{
		/// <summary>
		/// Nested helper derived from Borland.Delphi.c whose static constructor creates the one
		/// shared instance in ft and forces TXlsFile's static constructor to run; its instance
		/// constructor records TXlsFile's type handle, its virtual method returns a new TXlsFile,
		/// and the static ClassName-style methods below take it as Self.
		/// </summary>
		[System.CLSCompliant(false)]
		[System.Runtime.InteropServices.ComVisible(false)]
		public class bz : Borland.Delphi.c
		{
			public static TXlsFile.bz ft;
			
			public bz()
				: base()
			{
				this.FInstanceTypeHandle = typeof(TXlsFile).TypeHandle;
			}
			
			static bz()
			{
				TXlsFile.bz.ft = new TXlsFile.bz();
				// Running TXlsFile's class constructor here also runs FExcel.Units.FExcel's,
				// through the static constructor at the end of the class.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TXlsFile).TypeHandle);
			}
			
			public virtual object __n44d8890f883820620ec58307()
			{
				TXlsFile x = new TXlsFile();
				return x;
			}
		}
		
		/// <summary>
		/// Null whenever no file is open; every Write helper and Cell_ method checks it, so writing
		/// before File_Open or after File_Close does nothing.
		/// </summary>
		internal System.IO.FileStream File_Stream;
		
		/// <summary>
		/// One-based row that File_EcritDatas writes to; set to 1 by File_Open_FormatInfo and never
		/// advanced past 65535 by File_IncDernPosRow.
		/// </summary>
		internal ushort File_DernPosRow;
		
		internal TGenInfo Doc_GenInfo;
		
		/// <summary>
		/// Column n (1..255) is stored at index n - 1; allocated once in the constructor with 255
		/// entries.
		/// </summary>
		internal TColInfo[] Tab_ColInfo;
		
		protected internal bool Disposed_;
		
		/// <summary>
		/// Exceptions from the stream are swallowed here and in the other Write helpers, so a
		/// failed write only shows up as a short or malformed file.
		/// </summary>
		internal void WriteByte(byte b)
		{
			if (this.File_Stream != null)
			{
				byte[] buffer = new byte[1];
				buffer[0] = b;
				try
				{
					this.File_Stream.Write(buffer, 0, 1);
				}
				catch (System.Exception)
				{
				}
			}
		}
		
		internal void WriteWord(ushort w)
		{
			if (this.File_Stream != null)
			{
				// BitConverter uses the machine's byte order; on a little-endian machine 15
				// becomes the bytes 15, 0.
				byte[] buffer = System.BitConverter.GetBytes(w);
				try
				{
					this.File_Stream.Write(buffer, 0, 2);
				}
				catch (System.Exception)
				{
				}
			}
		}
		
		internal void WriteInt(int i)
		{
			if (this.File_Stream != null)
			{
				byte[] buffer = System.BitConverter.GetBytes(i);
				try
				{
					this.File_Stream.Write(buffer, 0, 4);
				}
				catch (System.Exception)
				{
				}
			}
		}
		
		internal void WriteDbl(double d)
		{
			if (this.File_Stream != null)
			{
				byte[] buffer = System.BitConverter.GetBytes(d);
				try
				{
					this.File_Stream.Write(buffer, 0, 8);
				}
				catch (System.Exception)
				{
				}
			}
		}
		
		/// <summary>
		/// Converts the one-based Row and Col to zero-based, so row 1, column 3 is written as 0 and
		/// 2; the payload is 7 bytes (three words and one byte). Callers validate with
		/// Divers_RowCol first, because a Row of 0 would wrap to 65535.
		/// </summary>
		internal void WritePos(ushort Row, ushort Col, ushort Format, byte Agb)
		{
			this.WriteWord((ushort) (Row - 1));
			this.WriteWord((ushort) (Col - 1));
			this.WriteWord(Format);
			this.WriteByte(Agb);
		}
		
		/// <summary>
		/// Maps the alignment to the byte written after the format word: left 1, center 2, right 3,
		/// any other value 0.
		/// </summary>
		internal void WriteAgPos(ushort Row, ushort Col, ushort Format, TAlgt Ag)
		{
			byte agb;
			switch (Ag)
			{
				case TAlgt.AgLeft:
					agb = 1;
					break;
				case TAlgt.AgRight:
					agb = 3;
					break;
				case TAlgt.AgCenter:
					agb = 2;
					break;
				default:
					agb = 0;
					break;
			}
			this.WritePos(Row, Col, Format, agb);
		}
		
		/// <summary>
		/// A cell position is valid only when Row is at least 1 and Col is in 1..255; every Cell_
		/// method writes nothing otherwise.
		/// </summary>
		internal bool Divers_RowCol(ushort Row, ushort Col)
		{
			return (Row > 0) && (Col > 0) && (Col < 256);
		}
		
		/// <summary>
		/// Parses one column's format code string. LibType 1 targets the top label fields, 2 the
		/// bottom label fields, and other values fall back to 1. Uppercase C/R/L/T/S/N/P set the
		/// label, lowercase set the data, H/I/B set document blank-line counts and X or x set the
		/// width. Returns "" on success or the first error message. Parsing stops at that first
		/// error, but settings applied before it stay in place.
		/// </summary>
		internal string Traite_ColFormat(byte LibType, int NoCol, string ColFormat)
		{
			int valErr = 0;
			string noColStr = NoCol.ToString();
			if ((LibType <= 0) || (LibType > 2))
			{
				LibType = 1;
			}
			string err = "";
			int len = (ColFormat == null) ? 0 : ColFormat.Length;
			if (len > 0)
			{
				// The appended NUL acts as a sentinel: the one-character lookahead ColFormat[pos]
				// never runs past the end, and the main loop ends when it reaches it.
				ColFormat = ColFormat + "\0";
				if ((NoCol <= 0) || (NoCol > 255))
				{
					err = "Format Col " + noColStr + " : NoCol incorrect";
				}
				else
				{
					bool affected = false;
					int pos = 1;
					bool done = false;
					do
					{
						char c = ColFormat[pos - 1];
						switch (c)
						{
							case 'B':
							case 'H':
							case 'I':
							case 'N':
							case 'X':
							case 'b':
							case 'h':
							case 'i':
							case 'n':
							case 'x':
							{
								// Collects the digits after the code letter. On the first
								// non-digit, pos is set to the last digit so the pos++ below lands
								// on it: for "X12c", 'X' is at 1, the digits fill 2..3, 'c' at 4
								// breaks with pos = 3, and parsing resumes at 4.
								string digits = "";
								if (ColFormat[pos] != '\0')
								{
									for (int n = pos + 1; n <= ColFormat.Length; n++)
									{
										char w = ColFormat[n - 1];
										if ("0123456789".IndexOf(w) >= 0)
										{
											digits += w.ToString();
										}
										else
										{
											pos = n - 1;
											break;
										}
									}
								}
								else
								{
									// The code letter was the last character, so the loop ends;
									// digits stays empty and the "Non suivi par des chiffres"
									// error below is reported.
									done = true;
								}
								if (digits != "")
								{
									byte value = Borland.Delphi.Units.System.gc(digits, ref valErr);
									// valErr is the error flag filled by the conversion call; any
									// non-zero value is reported as a content error for this code
									// letter.
									if (valErr != 0)
									{
										err = "Format Col " + noColStr + " : '" + c + "' Erreur de contenu";
									}
									else
									{
										switch (c)
										{
											case 'H':
											case 'h':
												Doc_GenInfo.NbLignesVidesHaut = value;
												break;
											case 'I':
											case 'i':
												Doc_GenInfo.NbLignesVidesHautInter = value;
												break;
											case 'B':
											case 'b':
												Doc_GenInfo.NbLignesVidesBas = value;
												break;
											case 'n':
												affected = true;
												switch (value)
												{
													case 0:
														Tab_ColInfo[NoCol - 1].LibDatasFmt = TFmt.FmtN0;
														break;
													case 1:
														Tab_ColInfo[NoCol - 1].LibDatasFmt = TFmt.FmtN1;
														break;
													case 2:
														Tab_ColInfo[NoCol - 1].LibDatasFmt = TFmt.FmtN2;
														break;
													case 3:
														Tab_ColInfo[NoCol - 1].LibDatasFmt = TFmt.FmtN3;
														break;
													default:
														err = "Format Col " + noColStr + " : '" + c + digits + "' Format inconnu";
														break;
												}
												break;
											case 'N':
												affected = true;
												switch (value)
												{
													case 0:
														if (LibType == 1)
														{
															Tab_ColInfo[NoCol - 1].LibHautFmt = TFmt.FmtN0;
														}
														else
														{
															Tab_ColInfo[NoCol - 1].LibBasFmt = TFmt.FmtN0;
														}
														break;
													case 1:
														if (LibType == 1)
														{
															Tab_ColInfo[NoCol - 1].LibHautFmt = TFmt.FmtN1;
														}
														else
														{
															Tab_ColInfo[NoCol - 1].LibBasFmt = TFmt.FmtN1;
														}
														break;
													case 2:
														if (LibType == 1)
														{
															Tab_ColInfo[NoCol - 1].LibHautFmt = TFmt.FmtN2;
														}
														else
														{
															Tab_ColInfo[NoCol - 1].LibBasFmt = TFmt.FmtN2;
														}
														break;
													case 3:
														if (LibType == 1)
														{
															Tab_ColInfo[NoCol - 1].LibHautFmt = TFmt.FmtN3;
														}
														else
														{
															Tab_ColInfo[NoCol - 1].LibBasFmt = TFmt.FmtN3;
														}
														break;
													default:
														err = "Format Col " + noColStr + " : '" + c + digits + "' Format inconnu";
														break;
												}
												break;
											case 'X':
											case 'x':
												Tab_ColInfo[NoCol - 1].LargCol = value;
												affected = true;
												break;
										}
									}
								}
								else
								{
									err = "Format Col " + noColStr + " : '" + c + "' Non suivi par des chiffres";
								}
								break;
							}
							// The single-letter codes need no argument: C/R/L set the label
							// alignment, T/S set the label format to text or standard, and the
							// lowercase forms set the same for the data.
							case 'C':
								if (LibType == 1)
								{
									Tab_ColInfo[NoCol - 1].LibHautAg = TAlgt.AgCenter;
								}
								else
								{
									Tab_ColInfo[NoCol - 1].LibBasAg = TAlgt.AgCenter;
								}
								affected = true;
								break;
							case 'R':
								if (LibType == 1)
								{
									Tab_ColInfo[NoCol - 1].LibHautAg = TAlgt.AgRight;
								}
								else
								{
									Tab_ColInfo[NoCol - 1].LibBasAg = TAlgt.AgRight;
								}
								affected = true;
								break;
							case 'L':
								if (LibType == 1)
								{
									Tab_ColInfo[NoCol - 1].LibHautAg = TAlgt.AgLeft;
								}
								else
								{
									Tab_ColInfo[NoCol - 1].LibBasAg = TAlgt.AgLeft;
								}
								affected = true;
								break;
							case 'T':
								if (LibType == 1)
								{
									Tab_ColInfo[NoCol - 1].LibHautFmt = TFmt.FmtTxt;
								}
								else
								{
									Tab_ColInfo[NoCol - 1].LibBasFmt = TFmt.FmtTxt;
								}
								affected = true;
								break;
							case 'S':
								if (LibType == 1)
								{
									Tab_ColInfo[NoCol - 1].LibHautFmt = TFmt.FmtStd;
								}
								else
								{
									Tab_ColInfo[NoCol - 1].LibBasFmt = TFmt.FmtStd;
								}
								affected = true;
								break;
							case 'c':
								Tab_ColInfo[NoCol - 1].LibDatasAg = TAlgt.AgCenter;
								affected = true;
								break;
							case 'r':
								Tab_ColInfo[NoCol - 1].LibDatasAg = TAlgt.AgRight;
								affected = true;
								break;
							case 'l':
								Tab_ColInfo[NoCol - 1].LibDatasAg = TAlgt.AgLeft;
								affected = true;
								break;
							case 't':
								Tab_ColInfo[NoCol - 1].LibDatasFmt = TFmt.FmtTxt;
								affected = true;
								break;
							case 's':
								Tab_ColInfo[NoCol - 1].LibDatasFmt = TFmt.FmtStd;
								affected = true;
								break;
							// The pattern syntax is P<read>P<shown>P. For "PabPb-aP", the read
							// part is "ab" and the shown part "b-a"; 'b' maps to read position 2,
							// '-' has no match and is kept, and 'a' maps to 1. The template stored
							// is " - " with positions 2, 0, 1, so Traite_InfosP1 later turns "XY"
							// into "Y-X".
							case 'P':
							case 'p':
							{
								string formatRead = "";
								string formatShown = "";
								int pCount = 0;
								if (ColFormat[pos] != '\0')
								{
									for (int n = pos + 1; n <= ColFormat.Length; n++)
									{
										char w = ColFormat[n - 1];
										if (w == 'P' || w == 'p')
										{
											pCount++;
										}
										else if (w != '\0')
										{
											if (pCount == 0)
											{
												formatRead += w.ToString();
											}
											else if (pCount == 1)
											{
												formatShown += w.ToString();
											}
										}
										else
										{
											// A NUL reached before the third P ends the whole
											// parse; the checks below then report the missing
											// part.
											done = true;
											break;
										}
										// After the third P, pos points at it, so the pos++ at the
										// end of the loop continues with the next code.
										if (pCount == 2)
										{
											pos = n;
											break;
										}
									}
								}
								else
								{
									done = true;
								}
								if (formatRead == "")
								{
									err = "Format Col " + noColStr + " : FormatLu sur '" + c + "' non renseigné";
								}
								else if (formatShown == "")
								{
									err = "Format Col " + noColStr + " : FormatAff '" + c + "' non renseigné";
								}
								else if (pCount == 2)
								{
									affected = true;
									if (c == 'P')
									{
										if (LibType == 1)
										{
											Tab_ColInfo[NoCol - 1].LibHautFmt = TFmt.FmtP1;
										}
										else
										{
											Tab_ColInfo[NoCol - 1].LibBasFmt = TFmt.FmtP1;
										}
										// All 255 position slots are cleared first, so a shorter
										// pattern leaves no stale mappings from an earlier one.
										for (int k = 1; k != 256; k++)
										{
											if (LibType == 1)
											{
												Tab_ColInfo[NoCol - 1].LibHautAffP1.InfosPos[k - 1] = 0;
											}
											else
											{
												Tab_ColInfo[NoCol - 1].LibBasAffP1.InfosPos[k - 1] = 0;
											}
										}
									}
									else
									{
										Tab_ColInfo[NoCol - 1].LibDatasFmt = TFmt.FmtP1;
										for (int k = 1; k != 256; k++)
										{
											Tab_ColInfo[NoCol - 1].LibDatasAffP1.InfosPos[k - 1] = 0;
										}
									}
									int shownLen = formatShown.Length;
									// The shown part is cut to 255 characters, matching the 255
									// positions cleared above.
									if (shownLen > 255)
									{
										formatShown = formatShown.Substring(0, 255);
										shownLen = 255;
									}
									for (int k = 1; k <= shownLen; k++)
									{
										char x = formatShown[k - 1];
										int readPos = formatRead.IndexOf(x) + 1;
										// IndexOf finds the first occurrence, so a character
										// repeated in the read part always maps to its first
										// position.
										if (readPos > 0 && readPos <= 255)
										{
											// A mapped template character is replaced with a space
											// placeholder; if the data is too short to fill it at
											// output, the space stays.
											formatShown = formatShown.Substring(0, k - 1) + ' ' + formatShown.Substring(k);
											if (c == 'P')
											{
												if (LibType == 1)
												{
													Tab_ColInfo[NoCol - 1].LibHautAffP1.InfosPos[k - 1] = (byte) readPos;
												}
												else
												{
													Tab_ColInfo[NoCol - 1].LibBasAffP1.InfosPos[k - 1] = (byte) readPos;
												}
											}
											else
											{
												Tab_ColInfo[NoCol - 1].LibDatasAffP1.InfosPos[k - 1] = (byte) readPos;
											}
										}
									}
									if (c == 'P')
									{
										if (LibType == 1)
										{
											Tab_ColInfo[NoCol - 1].LibHautAffP1.InfosAff = formatShown;
										}
										else
										{
											Tab_ColInfo[NoCol - 1].LibBasAffP1.InfosAff = formatShown;
										}
									}
									else
									{
										Tab_ColInfo[NoCol - 1].LibDatasAffP1.InfosAff = formatShown;
									}
								}
								else
								{
									err = "Format Col " + noColStr + " : '" + c + "' 3 ème '" + c + "' non trouvé";
								}
								break;
							}
							case '\0':
								done = true;
								break;
							// Any other character, including a space, is an unknown code and stops
							// parsing.
							default:
								err = "Format Col " + noColStr + " : '" + c + "' Type Inconnu";
								break;
						}
						if (err != "")
						{
							done = true;
						}
						if (!done)
						{
							pos++;
						}
					}
					while (!done);
					// ColAffecte is set only when the whole string parsed without error and at
					// least one column-level setting was applied.
					if ((err == "") && affected)
					{
						Tab_ColInfo[NoCol - 1].ColAffecte = affected;
					}
				}
			}
			return err;
		}
		
		/// <summary>
		/// Splits LibInfo on CarSepField into fields numbered from column 1; each field is a label,
		/// optionally followed by CarSepColFormat and format codes. With ';' and ':',
		/// "Nom:Lx20;;Prix:Rn2" gives column 1 the label "Nom", left label alignment and width 20,
		/// leaves column 2 untouched, and gives column 3 the label "Prix" with a right-aligned
		/// label and 2-decimal data. Fields past column 255 are ignored.
		/// </summary>
		internal string Traite_ColInfo(byte LibType, string LibInfo, char CarSepField, char CarSepColFormat)
		{
			string err = "";
			if ((LibType <= 0) || (LibType > 2))
			{
				LibType = 1;
			}
			int len = (LibInfo == null) ? 0 : LibInfo.Length;
			if (len > 0)
			{
				LibInfo = LibInfo + "\0";
				string field = "";
				int colNo = 0;
				// The loop runs to len + 1 so that the appended NUL closes the last field the same
				// way a separator does.
				for (int pos = 1; pos <= len + 1; pos++)
				{
					char c = LibInfo[pos - 1];
					if (c == '\0' || c == CarSepField)
					{
						colNo++;
						if (colNo <= 255)
						{
							string label;
							// Labels are split from format codes only when a format separator is
							// given and differs from the field separator; otherwise the whole
							// field is the label.
							if (CarSepColFormat != '\0' && CarSepField != CarSepColFormat)
							{
								int sepPos = field.IndexOf(CarSepColFormat) + 1;
								if (sepPos > 0)
								{
									if (sepPos == 1)
									{
										label = "";
									}
									else
									{
										label = field.Substring(0, sepPos - 1);
									}
									// A separator at the very end of the field gives an empty
									// format part, which is not parsed.
									if (sepPos < field.Length)
									{
										string format = field.Substring(sepPos, field.Length - sepPos);
										err = this.Traite_ColFormat(LibType, colNo, format);
									}
								}
								else
								{
									label = field;
								}
							}
							else
							{
								label = field;
							}
							field = "";
							// An empty label does not overwrite the stored one, which lets later
							// calls in File_FormatInfo add format codes without erasing labels set
							// earlier.
							if (label != "")
							{
								if (LibType == 1)
								{
									this.Tab_ColInfo[colNo - 1].LibHaut = label;
								}
								else
								{
									this.Tab_ColInfo[colNo - 1].LibBas = label;
								}
								this.Tab_ColInfo[colNo - 1].ColAffecte = true;
							}
						}
					}
					else
					{
						field += c.ToString();
					}
					// The loop stops on the first error, but the failing field's label has already
					// been stored.
					if (err != "")
					{
						break;
					}
				}
			}
			return err;
		}
		
		/// <summary>
		/// Resets the document counters and every column, for columns 1..255 and pattern slots
		/// 1..255. "\0" marks "no label"; File_FormatInfo and File_EcritDatasGen test for it.
		/// Defaults are left alignment and text format.
		/// </summary>
		internal void Initialise_TabDoc()
		{
			this.Doc_GenInfo.NbLignesVidesHaut = 0;
			this.Doc_GenInfo.LigneHautExiste = false;
			this.Doc_GenInfo.NbLignesVidesHautInter = 0;
			this.Doc_GenInfo.NbLignesVidesBas = 0;
			this.Doc_GenInfo.LigneBasExiste = false;
			int col = 1;
			do
			{
				this.Tab_ColInfo[col - 1].ColAffecte = false;
				this.Tab_ColInfo[col - 1].LargCol = 0;
				this.Tab_ColInfo[col - 1].LibHaut = "\0";
				this.Tab_ColInfo[col - 1].LibHautAg = TAlgt.AgLeft;
				this.Tab_ColInfo[col - 1].LibHautFmt = TFmt.FmtTxt;
				int k = 1;
				do
				{
					this.Tab_ColInfo[col - 1].LibHautAffP1.InfosPos[k - 1] = 0;
					k++;
				}
				while (k != 256);
				this.Tab_ColInfo[col - 1].LibHautAffP1.InfosAff = "";
				this.Tab_ColInfo[col - 1].LibBas = "\0";
				this.Tab_ColInfo[col - 1].LibBasAg = TAlgt.AgLeft;
				this.Tab_ColInfo[col - 1].LibBasFmt = TFmt.FmtTxt;
				k = 1;
				do
				{
					this.Tab_ColInfo[col - 1].LibBasAffP1.InfosPos[k - 1] = 0;
					k++;
				}
				while (k != 256);
				this.Tab_ColInfo[col - 1].LibBasAffP1.InfosAff = "";
				this.Tab_ColInfo[col - 1].LibDatasAg = TAlgt.AgLeft;
				this.Tab_ColInfo[col - 1].LibDatasFmt = TFmt.FmtTxt;
				k = 1;
				do
				{
					this.Tab_ColInfo[col - 1].LibDatasAffP1.InfosPos[k - 1] = 0;
					k++;
				}
				while (k != 256);
				this.Tab_ColInfo[col - 1].LibDatasAffP1.InfosAff = "";
				col++;
			}
			while (col != 256);
		}
		
		/// <summary>
		/// Builds the output string from the template InfosAff: each position k whose InfosPos
		/// entry is a one-based index within datasTraite is replaced by that data character, and
		/// every other position keeps the template character. An empty template returns the data
		/// unchanged.
		/// </summary>
		internal string Traite_InfosP1(string datasTraite, TInfosAffP1 InfosAffP1)
		{
			InfosAffP1.du();
			string result = InfosAffP1.InfosAff;
			if (string.IsNullOrEmpty(result))
			{
				result = datasTraite;
			}
			else
			{
				int dataLen = (datasTraite == null) ? 0 : datasTraite.Length;
				int resultLen = result.Length;
				for (int k = 1; k <= resultLen; k++)
				{
					int src = InfosAffP1.InfosPos[k - 1];
					// Out-of-range entries are treated as 0, meaning the template character is
					// kept.
					if (src < 0 || src > 255)
					{
						src = 0;
					}
					if (src != 0 && src <= dataLen)
					{
						result = result.Substring(0, k - 1) + datasTraite[src - 1] + result.Substring(k);
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Saturates at 65535 so the cursor never wraps to 0, which Divers_RowCol and
		/// File_EcritDatasGen would reject as a row.
		/// </summary>
		internal void File_IncDernPosRow()
		{
			if (this.File_DernPosRow < 65535)
			{
				this.File_DernPosRow++;
			}
		}
		
		/// <summary>
		/// Every TColInfo has __Initialize__ called on it before Initialise_TabDoc indexes into its
		/// nested InfosPos arrays.
		/// </summary>
		public TXlsFile()
			: base()
		{
			TColInfo[] cols = new TColInfo[255];
			for (int k = 0; k < 255; k++)
			{
				cols[k].__Initialize__();
			}
			this.Tab_ColInfo = cols;
			this.Initialise_TabDoc();
		}
		
		/// <summary>
		/// Frees the stream once without writing the closing record; call File_Close first for a
		/// complete file.
		/// </summary>
		public virtual void Dispose()
		{
			if (!this.Disposed_)
			{
				Borland.Delphi.TObjectHelper.Free(this.File_Stream);
				this.Disposed_ = true;
			}
		}
		
		/// <summary>
		/// Text cell record with id 4 and length 8 + len: 7 position bytes, 1 length byte and the
		/// text, so "Total" gives 13. Text is cut to 255 characters, and each character is cast to
		/// a byte, keeping only its low 8 bits.
		/// </summary>
		public void Cell_AgStr(ushort Row, ushort Col, TAlgt Ag, string s)
		{
			if (this.Divers_RowCol(Row, Col))
			{
				ushort len = (ushort) ((s == null) ? 0 : s.Length);
				if (len > 255)
				{
					len = 255;
				}
				this.WriteWord(4);
				this.WriteWord((ushort) (8 + len));
				this.WriteAgPos(Row, Col, 1536, Ag);
				this.WriteByte((byte) len);
				if (len > 0 && this.File_Stream != null)
				{
					byte[] bytes = new byte[len];
					for (int k = 0; k < len; k++)
					{
						bytes[k] = (byte) s[k];
					}
					try
					{
						this.File_Stream.Write(bytes, 0, len);
					}
					catch (System.Exception)
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Same layout as Cell_AgStr except the format word is 0 instead of 1536.
		/// </summary>
		public void Cell_AgStd(ushort Row, ushort Col, TAlgt Ag, string s)
		{
			if (this.Divers_RowCol(Row, Col))
			{
				ushort len = (ushort) ((s == null) ? 0 : s.Length);
				if (len > 255)
				{
					len = 255;
				}
				this.WriteWord(4);
				this.WriteWord((ushort) (8 + len));
				this.WriteAgPos(Row, Col, 0, Ag);
				this.WriteByte((byte) len);
				if (len > 0 && this.File_Stream != null)
				{
					byte[] bytes = new byte[len];
					for (int k = 0; k < len; k++)
					{
						bytes[k] = (byte) s[k];
					}
					try
					{
						this.File_Stream.Write(bytes, 0, len);
					}
					catch (System.Exception)
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Number record with id 3 and length 15 (7 position bytes plus an 8-byte double). Nbdeci
		/// 0..3 selects the format word 256, 512, 768 or 1024, and any other value gives 0.
		/// </summary>
		public void Cell_AgNumber(ushort Row, ushort Col, TAlgt Ag, byte Nbdeci, double e)
		{
			if (this.Divers_RowCol(Row, Col))
			{
				ushort format;
				switch (Nbdeci)
				{
					case 0:
						format = 256;
						break;
					case 1:
						format = 512;
						break;
					case 2:
						format = 768;
						break;
					case 3:
						format = 1024;
						break;
					default:
						format = 0;
						break;
				}
				this.WriteWord(3);
				this.WriteWord(15);
				this.WriteAgPos(Row, Col, format, Ag);
				this.WriteDbl(e);
			}
		}
		
		/// <summary>
		/// Writes the cell only if the string parses and its significant decimals do not exceed
		/// Nbdeci; otherwise nothing is written. For example, "3,140" with Nbdeci 2 parses to 3.14
		/// with 2 decimals and is written, while "3.145" is skipped. Null or empty text is written
		/// as 0.
		/// </summary>
		public void Cell_AgNumberStr(ushort Row, ushort Col, TAlgt Ag, byte Nbdeci, string aNumber)
		{
			bool err = false;
			byte nbDeci = 0;
			double value = this.Convert_NumberStr(aNumber, ref err, ref nbDeci);
			if (!err && nbDeci <= Nbdeci)
			{
				this.Cell_AgNumber(Row, Col, Ag, Nbdeci, value);
			}
		}
		
		/// <summary>
		/// The date is written as its double value with format word 1280, in the same 15-byte
		/// layout as numbers.
		/// </summary>
		public void Cell_AgDateTime(ushort Row, ushort Col, TAlgt Ag, Borland.Delphi.TDateTime d)
		{
			if (this.Divers_RowCol(Row, Col))
			{
				this.WriteWord(3);
				this.WriteWord(15);
				this.WriteAgPos(Row, Col, 1280, Ag);
				this.WriteDbl((double) d);
			}
		}
		
		/// <summary>
		/// The short wrappers fix the alignment: text, standard and date cells go left, and numbers
		/// go right.
		/// </summary>
		public void Cell_Str(ushort Row, ushort Col, string s)
		{
			this.Cell_AgStr(Row, Col, TAlgt.AgLeft, s);
		}
		
		public void Cell_Std(ushort Row, ushort Col, string s)
		{
			this.Cell_AgStd(Row, Col, TAlgt.AgLeft, s);
		}
		
		public void Cell_Number(ushort Row, ushort Col, byte Nbdeci, double e)
		{
			this.Cell_AgNumber(Row, Col, TAlgt.AgRight, Nbdeci, e);
		}
		
		public void Cell_NumberStr(ushort Row, ushort Col, byte Nbdeci, string aNumber)
		{
			this.Cell_AgNumberStr(Row, Col, TAlgt.AgRight, Nbdeci, aNumber);
		}
		
		public void Cell_DateTime(ushort Row, ushort Col, Borland.Delphi.TDateTime d)
		{
			this.Cell_AgDateTime(Row, Col, TAlgt.AgLeft, d);
		}
		
		/// <summary>
		/// Column-width record with id 36 and length 4: first and last column (both Col - 1) and a
		/// width of 225 + 255 * Chars, so 10 chars gives 2775. The largest case, 255 chars, gives
		/// 65250, which still fits in a word.
		/// </summary>
		public void Cells_ColWidth(ushort Col, byte Chars)
		{
			if (Col != 0 && Col <= 255 && Chars != 0)
			{
				this.WriteWord(36);
				this.WriteWord(4);
				this.WriteByte((byte) (Col - 1));
				this.WriteByte((byte) (Col - 1));
				this.WriteWord((ushort) (225 + 255 * Chars));
			}
		}
		
		/// <summary>
		/// Only the first comma is turned into a dot before parsing. NbDeci counts digits up to the
		/// last non-zero one after the dot: for "12.500" the scan from the end skips two zeros and
		/// stops at '5', giving 1, while "12.000" gives 0. A parse failure sets Err and returns 0.
		/// </summary>
		public double Convert_NumberStr(string aNumber, ref bool Err, ref byte NbDeci)
		{
			NbDeci = 0;
			Err = false;
			double result;
			int valErr = 0;
			if (string.IsNullOrEmpty(aNumber))
			{
				result = 0.0d;
			}
			else
			{
				int commaPos = aNumber.IndexOf(',') + 1;
				if (commaPos > 0)
				{
					aNumber = aNumber.Substring(0, commaPos - 1) + '.' + aNumber.Substring(commaPos);
				}
				double value = Borland.Delphi.Units.System.gg(aNumber, ref valErr);
				if (valErr != 0)
				{
					Err = true;
					result = 0.0d;
				}
				else
				{
					result = value;
					int dotPos = aNumber.IndexOf('.') + 1;
					if (dotPos > 0)
					{
						if (aNumber.Length > dotPos)
						{
							for (int n = aNumber.Length; n > dotPos; n--)
							{
								if (aNumber[n - 1] != '0')
								{
									NbDeci = (byte) (n - dotPos);
									break;
								}
							}
						}
					}
				}
			}
			return result;
		}
		
		/// <summary>
		/// Resets the layout, then applies the default string as top labels, the user top string
		/// over it and the user bottom string; each step runs only if the previous one returned "".
		/// The two scans then record whether any affected column has a real top or bottom label.
		/// </summary>
		public string File_FormatInfo(string LibInfoDefaut, string LibInfoHautUser, string LibInfoBasUser, char CarSepField, char CarSepColFormat)
		{
			this.Initialise_TabDoc();
			string err = this.Traite_ColInfo(1, LibInfoDefaut, CarSepField, CarSepColFormat);
			if (err == "")
			{
				err = this.Traite_ColInfo(1, LibInfoHautUser, CarSepField, CarSepColFormat);
				if (err == "")
				{
					err = this.Traite_ColInfo(2, LibInfoBasUser, CarSepField, CarSepColFormat);
					if (err == "")
					{
						int col = 1;
						do
						{
							if (this.Tab_ColInfo[col - 1].ColAffecte && (this.Tab_ColInfo[col - 1].LibHaut != "\0"))
							{
								this.Doc_GenInfo.LigneHautExiste = true;
								break;
							}
							col++;
						}
						while (col != 256);
						col = 1;
						do
						{
							if (this.Tab_ColInfo[col - 1].ColAffecte && (this.Tab_ColInfo[col - 1].LibBas != "\0"))
							{
								this.Doc_GenInfo.LigneBasExiste = true;
								break;
							}
							col++;
						}
						while (col != 256);
					}
				}
			}
			return err;
		}
		
		public string File_Open_FormatInfo(int ExcelMode, string FilePathName, string LibInfoDefaut, string LibInfoHautUser, string LibInfoBasUser, char CarSepField, char CarSepColFormat)
		{
			this.File_DernPosRow = 1;
			ushort col;
			string err = this.File_FormatInfo(LibInfoDefaut, LibInfoHautUser, LibInfoBasUser, CarSepField, CarSepColFormat);
			if (err == "")
			{
				if (!this.File_Open(ExcelMode, FilePathName))
				{
					err = "Err Ouverture du Stream";
				}
				else
				{
					col = 1;
					do
					{
						if (this.Tab_ColInfo[col - 1].ColAffecte && (this.Tab_ColInfo[col - 1].LargCol > 0))
						{
							this.Cells_ColWidth(col, this.Tab_ColInfo[col - 1].LargCol);
						}
						col++;
					}
					while (col != 256);
					this.File_DernPosRow += this.Doc_GenInfo.NbLignesVidesHaut;
					if (this.Doc_GenInfo.LigneHautExiste)
					{
						col = 1;
						do
						{
							// Datas is empty because type 1 replaces it with the column's top
							// label; an unaffected column still gets an empty standard cell.
							this.File_EcritDatasGen(1, this.File_DernPosRow, col, "");
							col++;
						}
						while (col != 256);
						this.File_DernPosRow++;
					}
					this.File_DernPosRow += this.Doc_GenInfo.NbLignesVidesHautInter;
				}
			}
			return err;
		}
		
		/// <summary>
		/// DatasType 0 writes data, 1 the top label and 2 the bottom label, using that kind's
		/// format and alignment. Any other type keeps Datas and uses left-aligned text. A column
		/// never affected by the layout always gets a left-aligned standard cell.
		/// </summary>
		public void File_EcritDatasGen(byte DatasType, ushort Row, ushort Col, string Datas)
		{
			if (Col != 0 && Col <= 255 && Row != 0)
			{
				if (this.Tab_ColInfo[Col - 1].ColAffecte)
				{
					switch (DatasType)
					{
						case 1:
							Datas = this.Tab_ColInfo[Col - 1].LibHaut;
							break;
						case 2:
							Datas = this.Tab_ColInfo[Col - 1].LibBas;
							break;
					}
					// The "\0" no-label marker from Initialise_TabDoc is written as an empty
					// string.
					if (Datas == "\0")
					{
						Datas = "";
					}
					TFmt fmt;
					switch (DatasType)
					{
						case 0:
							fmt = this.Tab_ColInfo[Col - 1].LibDatasFmt;
							break;
						case 1:
							fmt = this.Tab_ColInfo[Col - 1].LibHautFmt;
							break;
						case 2:
							fmt = this.Tab_ColInfo[Col - 1].LibBasFmt;
							break;
						default:
							fmt = TFmt.FmtTxt;
							break;
					}
					TAlgt align;
					switch (DatasType)
					{
						case 0:
							align = this.Tab_ColInfo[Col - 1].LibDatasAg;
							break;
						case 1:
							align = this.Tab_ColInfo[Col - 1].LibHautAg;
							break;
						case 2:
							align = this.Tab_ColInfo[Col - 1].LibBasAg;
							break;
						default:
							align = TAlgt.AgLeft;
							break;
					}
					switch (fmt)
					{
						case TFmt.FmtStd:
							this.Cell_AgStd(Row, Col, align, Datas);
							break;
						case TFmt.FmtTxt:
							this.Cell_AgStr(Row, Col, align, Datas);
							break;
						case TFmt.FmtN0:
							this.Cell_AgNumberStr(Row, Col, align, 0, Datas);
							break;
						case TFmt.FmtN1:
							this.Cell_AgNumberStr(Row, Col, align, 1, Datas);
							break;
						case TFmt.FmtN2:
							this.Cell_AgNumberStr(Row, Col, align, 2, Datas);
							break;
						case TFmt.FmtN3:
							this.Cell_AgNumberStr(Row, Col, align, 3, Datas);
							break;
						// A pattern is applied to the value by Traite_InfosP1, and the result is
						// written as a text cell.
						case TFmt.FmtP1:
						{
							string shown;
							switch (DatasType)
							{
								case 0:
									shown = this.Traite_InfosP1(Datas, this.Tab_ColInfo[Col - 1].LibDatasAffP1);
									break;
								case 1:
									shown = this.Traite_InfosP1(Datas, this.Tab_ColInfo[Col - 1].LibHautAffP1);
									break;
								case 2:
									shown = this.Traite_InfosP1(Datas, this.Tab_ColInfo[Col - 1].LibBasAffP1);
									break;
								default:
									shown = Datas;
									break;
							}
							this.Cell_AgStr(Row, Col, align, shown);
							break;
						}
					}
				}
				else
				{
					if (Datas == "\0")
					{
						Datas = "";
					}
					this.Cell_Std(Row, Col, Datas);
				}
			}
		}
		
		/// <summary>
		/// FileMode.Create creates or truncates the file. After the fixed header, seven
		/// format-string records are written in a fixed order: ExcelMode 0 uses dot decimals and a
		/// dd/mm/yyyy date, and any other mode uses comma decimals and localized names.
		/// </summary>
		public bool File_Open(int ExcelMode, string FilePathName)
		{
			bool opened = true;
			Borland.Delphi.TObjectHelper.Free(this.File_Stream);
			try
			{
				this.File_Stream = new System.IO.FileStream(FilePathName, System.IO.FileMode.Create, System.IO.FileAccess.ReadWrite);
			}
			catch (System.Exception)
			{
				opened = false;
			}
			if (opened)
			{
				this.WriteWord(2057);
				this.WriteWord(6);
				this.WriteWord(0);
				this.WriteWord(16);
				this.WriteInt(0);
				this.WriteWord(8);
				this.WriteWord(0);
				this.WriteWord(32767);
				this.WriteWord(0);
				this.WriteWord(126);
				if (ExcelMode == 0)
				{
					TXlsFile.WriteFormat(this, "General");
					TXlsFile.WriteFormat(this, "0");
					TXlsFile.WriteFormat(this, "0.0");
					TXlsFile.WriteFormat(this, "0.00");
					TXlsFile.WriteFormat(this, "0.000");
					TXlsFile.WriteFormat(this, "dd/mm/yyyy");
					TXlsFile.WriteFormat(this, "@");
				}
				else
				{
					TXlsFile.WriteFormat(this, "Standard");
					TXlsFile.WriteFormat(this, "0");
					TXlsFile.WriteFormat(this, "0,0");
					TXlsFile.WriteFormat(this, "0,00");
					TXlsFile.WriteFormat(this, "0,000");
					TXlsFile.WriteFormat(this, "jj/mm/aaaa");
					TXlsFile.WriteFormat(this, "@");
				}
			}
			return opened;
		}
		
		public void File_Close()
		{
			if (this.File_Stream != null)
			{
				// The B blank rows are added only when the result stays within 65535.
				if ((int) this.File_DernPosRow + this.Doc_GenInfo.NbLignesVidesBas <= 65535)
				{
					this.File_DernPosRow += this.Doc_GenInfo.NbLignesVidesBas;
				}
				// The bottom labels go on the cursor row; if the last data call advanced the
				// cursor from 10 to 11, B=1 puts them on row 12.
				if (this.Doc_GenInfo.LigneBasExiste)
				{
					ushort col = 1;
					do
					{
						this.File_EcritDatasGen(2, this.File_DernPosRow, col, "");
						col++;
					}
					while (col != 256);
				}
				// Closing record with id 10 and length 0. Nulling the stream afterwards makes
				// later writes do nothing and a second close return at once.
				this.WriteWord(10);
				this.WriteWord(0);
				Borland.Delphi.TObjectHelper.Free(this.File_Stream);
				this.File_Stream = null;
			}
		}
		
		/// <summary>
		/// Writes to the current row; pass IncDernPosRow true with the last column of a row to move
		/// on to the next one.
		/// </summary>
		public void File_EcritDatas(ushort Col, string Datas, bool IncDernPosRow)
		{
			this.File_EcritDatasGen(0, this.File_DernPosRow, Col, Datas);
			if (IncDernPosRow)
			{
				this.File_IncDernPosRow();
			}
		}
		
		/// <summary>
		/// Free and the members below delegate to Borland.Delphi.TObjectHelper, the class methods
		/// taking the shared bz instance as Self.
		/// </summary>
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}
		
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.c))]
		public Borland.Delphi.c ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static string ClassName(TXlsFile.bz Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName(Self);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static bool ClassNameIs(TXlsFile.bz Self, [System.Runtime.InteropServices.In] string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
		}
		
		[Borland.Delphi.TMethod(4)]
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.c))]
		public static Borland.Delphi.c ClassParent(TXlsFile.bz Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent(Self);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static System.Type ClassInfo(TXlsFile.bz Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo(Self);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static bool InheritsFrom(TXlsFile.bz Self, Borland.Delphi.c AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static System.Reflection.MemberInfo MethodAddress(TXlsFile.bz Self, [System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
		}
		
		[Borland.Delphi.TMethod(4)]
		public static string MethodName(TXlsFile.bz Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
		}
		
		public object FieldAddress([System.Runtime.InteropServices.In] string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}
		
		/// <summary>
		/// Makes sure FExcel.Units.FExcel's class constructor has run before TXlsFile is used.
		/// </summary>
		static TXlsFile()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FExcel.Units.FExcel).TypeHandle);
		}
		
		/// <summary>
		/// Format-string record with id 30 and length 1 + len, so "0.00" gives 5. A null or empty
		/// string writes nothing, and strings are cut to 255 characters.
		/// </summary>
		private static void WriteFormat([System.Runtime.InteropServices.In] TXlsFile Self, string F)
		{
			if (!string.IsNullOrEmpty(F))
			{
				ushort len = (ushort) F.Length;
				if (len > 255)
				{
					len = 255;
				}
				Self.WriteWord(30);
				Self.WriteWord((ushort) (1 + len));
				Self.WriteByte((byte) len);
				if (Self.File_Stream != null)
				{
					byte[] bytes = new byte[len];
					for (int k = 0; k < len; k++)
					{
						bytes[k] = (byte) F[k];
					}
					try
					{
						Self.File_Stream.Write(bytes, 0, len);
					}
					catch (System.Exception)
					{
					}
				}
			}
		}
	}
}
