/*
 * Two static routines work on flat files of fixed-length records, addressed by 1-based record
 * number. The first reads records posprem to posfin from a source file. It can keep only records
 * whose field at Poscardeb matches InfoRech, or, in a distinct mode, whose field changed from the
 * previous record. It writes each kept record's slice into a destination file, either appending or
 * overwriting from a given record slot, optionally preceded by an 8-digit record number and a
 * prefix and followed by a suffix. The second removes NbSupp records in place by shifting later
 * bytes down in chunks and truncating. Both return a count or a negative code and delete a file
 * that ends up with no records.
 */
using System;
using System.IO;
using System.Text;

namespace FBase.Units
{
	public sealed partial class FBase
	{
		/// <summary>
		/// Returns the number of records written, or the range size in the block-copy path, or 0
		/// when nothing was written. Negative codes: -1 the source cannot be opened, -2
		/// BF_TESTNBENREG reports a negative count, -3 seek or read failure or a short read, -4 the
		/// destination size is rejected, -5 a destination open, seek, write or close error, -6
		/// posprem lies beyond the last record.
		/// </summary>
		public static int BF_RECHENREGPOSEXTRAITGEN(string pathnomficorig, int lgenregorig, ref int posprem, int posfin, string InfoRech, int Poscardeb, bool Majuscules, string pathnomficDest, ref int posdest, bool veriflgenregdest, bool NumEcrit, int PosdebExtrait, int LgExtrait, string Prefixe, string suffixe, byte stopsidiff, ref int lgenregdest, ref int Nbenregdest)
		{
				// blModeTrace is fixed at true, so each comparison with it below just tests a flag
				// for true.
				bool blModeTrace = true;

				lgenregdest = 0;
				int Rds = 1;
				// Negative posdest recreates the destination (FileMode.Create below); 0 appends; a
				// positive value is the 1-based slot to start overwriting from.
				if (posdest < 0)
				{
					posdest = -1;
				}
				if (posprem <= 0)
				{
					posprem = 1;
				}
				// posfin 0 means through the last record, resolved once the record count is known;
				// a posfin below posprem is raised so at least one record is processed.
				if (posfin <= 0)
				{
					posfin = 0;
				}
				else if (posfin < posprem)
				{
					posfin = posprem;
				}
				if (PosdebExtrait <= 0)
				{
					PosdebExtrait = 1;
				}
				if (LgExtrait < 0)
				{
					LgExtrait = 0;
				}
				// A search is active only when InfoRech is non-empty and Poscardeb is positive;
				// otherwise both are cleared and stopsidiff is forced to 0, since stopping on a
				// mismatch needs a test.
				if (string.IsNullOrEmpty(InfoRech))
				{
					Poscardeb = 0;
				}
				if (Poscardeb < 0)
				{
					Poscardeb = 0;
				}
				if (Poscardeb == 0)
				{
					InfoRech = "";
				}
				int p = InfoRech?.Length ?? 0;
				if (p == 0)
				{
					stopsidiff = 0;
					Poscardeb = 0;
				}
				if (stopsidiff > 2)
				{
					stopsidiff = 0;
				}
				byte EstVide;
				// A NUL first character selects distinct mode: each record's field is compared
				// with the previous record's field, a record is kept whenever it changes, and
				// stopsidiff is disabled.
				if (!string.IsNullOrEmpty(InfoRech))
				{
					if (InfoRech[0] == 0)
					{
						EstVide = 1;
						stopsidiff = 0;
					}
					else
					{
						EstVide = 0;
					}
				}
				else
				{
					EstVide = 0;
				}
				// Skipped in distinct mode so the NUL marker is untouched; in match mode both
				// InfoRech and each record field (see the matching step) pass through B_UPCASESTR
				// before the ordinal comparison.
				if (Majuscules == blModeTrace && EstVide == 0)
				{
					InfoRech = B_UPCASESTR(InfoRech);
				}
				// The searched field must fit in a record: with 8-byte records and Poscardeb 5, a
				// 4-character InfoRech ends at byte 8 and passes, but a 5-character one ends at 9
				// and sets Rds to 0, skipping all file work.
				if (Poscardeb != 0 && p != 0)
				{
					int j = Poscardeb + p - 1;
					if (j > lgenregorig)
					{
						Rds = 0;
					}
				}
				// The extract window is clipped: with 20-byte records, PosdebExtrait 15 and
				// LgExtrait 10 end at 24, so LgExtrait becomes 6; LgExtrait 0 takes everything
				// from PosdebExtrait to the record end.
				if (lgenregorig < 1 || PosdebExtrait > lgenregorig)
				{
					Rds = 0;
				}
				else if (LgExtrait > 0)
				{
					if (PosdebExtrait + LgExtrait - 1 > lgenregorig)
					{
						LgExtrait = lgenregorig - PosdebExtrait + 1;
					}
				}
				else
				{
					LgExtrait = lgenregorig - PosdebExtrait + 1;
				}
				if (Rds == 1)
				{
					FileStream identifiant = null;
					FileStream fs2 = null;
					try
					{
						// The source is opened read-only but with FileShare.ReadWrite, so other
						// handles may keep reading and writing it.
						identifiant = new FileStream(pathnomficorig, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
					}
					catch (Exception)
					{
						Rds = -1;
						identifiant = null;
					}
					if (identifiant != null)
					{
						Rds = 0;
						// An output record is the optional 8 digits, then the prefix, extract and
						// suffix; prefix "AB", a 6-byte extract and suffix "Z" with numbering give
						// 8+2+6+1 = 17 bytes.
						lgenregdest = (Prefixe?.Length ?? 0) + LgExtrait + (suffixe?.Length ?? 0);
						if (NumEcrit == blModeTrace)
						{
							lgenregdest += 8;
						}
						int Nboctfic = (int)identifiant.Length;
						// Only the sign of nbenreg is relied on: positive enables copying,
						// negative yields -2, and zero makes the source file be deleted when it is
						// closed.
						int nbenreg = BF_TESTNBENREG(Nboctfic, lgenregorig);
						if (nbenreg > 0)
						{
							if (posfin > nbenreg)
							{
								posfin = 0;
							}
							if (posfin == 0)
							{
								posfin = nbenreg;
							}
							if (posprem > nbenreg)
							{
								Rds = -6;
							}
						}
						if (nbenreg > 0 && Rds == 0)
						{
							try
							{
								// Record n starts at byte (n-1)*lgenregorig, so record 3 of
								// 20-byte records starts at byte 40.
								identifiant.Seek((posprem - 1) * lgenregorig, SeekOrigin.Begin);
							}
							catch (Exception)
							{
								Rds = -3;
							}
							if (Rds == 0)
							{
								try
								{
									if (posdest >= 0)
									{
										fs2 = new FileStream(pathnomficDest, FileMode.OpenOrCreate);
									}
									else
									{
										fs2 = new FileStream(pathnomficDest, FileMode.Create);
									}
									if (fs2 == null)
									{
										Rds = -5;
									}
								}
								catch (Exception)
								{
									Rds = -5;
									fs2 = null;
								}
							}
							if (Rds == 0)
							{
								// An empty destination is always written from its start; a slot
								// not fully inside the existing data (posdest*lgenregdest > AdFin)
								// becomes an append.
								int AdFin = (int)fs2.Length;
								if (AdFin == 0)
								{
									posdest = -1;
								}
								else if (posdest * lgenregdest > AdFin)
								{
									posdest = 0;
								}
								if (AdFin > 0 && posdest >= 0)
								{
									// With veriflgenregdest set, a destination size that
									// BF_TESTNBENREG rejects aborts with -4 before anything is
									// written.
									if (veriflgenregdest == blModeTrace)
									{
										Nbenregdest = BF_TESTNBENREG(AdFin, lgenregdest);
										if (Nbenregdest < 0)
										{
											Rds = -4;
										}
									}
									if (Rds == 0)
									{
										try
										{
											if (posdest == 0)
											{
												fs2.Seek(AdFin, SeekOrigin.Begin);
											}
											else
											{
												fs2.Seek((posdest - 1) * lgenregdest, SeekOrigin.Begin);
											}
										}
										catch (Exception)
										{
											Rds = -5;
										}
									}
								}
								if (Rds == 0)
								{
									// posdest becomes the 1-based slot where writing begins: 1 for
									// an empty file; for an append it is the number of whole
									// records plus one, so 60 bytes of 17-byte records give 3 + 1
									// = 4.
									if (posdest == -1)
									{
										posdest = 1;
									}
									else if (posdest == 0)
									{
										posdest = (int)Math.Truncate((double)AdFin / lgenregdest);
										if (posdest * lgenregdest > AdFin)
										{
											posdest = 0;
										}
										else
										{
											posdest++;
										}
									}
									string dernrech;
									byte[] BufOrig = null;
									byte[] BufDest = null;
									// When output records equal input records (no search,
									// numbering, prefix or suffix, and the whole record
									// extracted), the range is copied as raw bytes in large
									// chunks.
									if (Poscardeb == 0 && lgenregorig == lgenregdest && !NumEcrit && string.IsNullOrEmpty(Prefixe) && string.IsNullOrEmpty(suffixe) && PosdebExtrait == 1 && LgExtrait == lgenregorig)
									{
										int nbenregsel = posfin - posprem + 1;
										// The chunk is the range's byte length, capped by
										// B_OCTLIBRERAM's result minus 10000 and never below one
										// record; a zero result means one record per chunk.
										ulong Lglat = B_OCTLIBRERAM();
										int LgLestatrait;
										if (Lglat == 0uL)
										{
											LgLestatrait = lgenregorig;
										}
										else
										{
											Lglat -= 10000uL;
											if (Lglat > (ulong)(nbenregsel * lgenregorig))
											{
												LgLestatrait = nbenregsel * lgenregorig;
											}
											else
											{
												LgLestatrait = (int)Lglat;
												if (LgLestatrait < lgenregorig)
												{
													LgLestatrait = lgenregorig;
												}
											}
										}
										// Lglecture counts full chunks and Reste is the leftover:
										// 50000 bytes in 12000-byte chunks give 4 chunks and Reste
										// 2000.
										int Lglecture = (int)Math.Truncate((double)(nbenregsel * lgenregorig) / LgLestatrait);
										int Reste = nbenregsel * lgenregorig - Lglecture * LgLestatrait;
										if (Lglecture > 0)
										{
											BufOrig = new byte[LgLestatrait];
											do
											{
												try
												{
													Nboctfic = identifiant.Read(BufOrig, 0, LgLestatrait);
												}
												catch (Exception)
												{
													Rds = -3;
													Nboctfic = 0;
												}
												if (Rds == 0)
												{
													// A short read counts as a read error (-3), so the
													// whole range must be present in the file.
													if (Nboctfic != LgLestatrait)
													{
														Rds = -3;
													}
													else
													{
														try
														{
															fs2.Write(BufOrig, 0, LgLestatrait);
														}
														catch (Exception)
														{
															Rds = -5;
														}
													}
												}
												Lglecture--;
											}
											while (Lglecture > 0 && Rds >= 0);
											BufOrig = new byte[0];
										}
										if (Reste > 0 && Rds == 0)
										{
											BufOrig = new byte[Reste];
											try
											{
												Nboctfic = identifiant.Read(BufOrig, 0, Reste);
											}
											catch (Exception)
											{
												Rds = -3;
												Nboctfic = 0;
											}
											if (Rds == 0)
											{
												if (Nboctfic != Reste)
												{
													Rds = -3;
												}
												else
												{
													try
													{
														fs2.Write(BufOrig, 0, Reste);
													}
													catch (Exception)
													{
														Rds = -5;
													}
												}
											}
											BufOrig = new byte[0];
										}
										if (Rds == 0)
										{
											// Success here reports the size of the selected range,
											// not a count of individual writes.
											Rds = nbenregsel;
										}
									}
									else
									{
										// Per-record path: the fixed parts of BufDest (zero
										// digits, prefix, suffix) are filled once, and only the
										// number and extract are overwritten for each record.
										BufOrig = new byte[lgenregorig];
										BufDest = new byte[lgenregdest];
										dernrech = "";
										if (NumEcrit == blModeTrace)
										{
											int JP = 0;
											do
											{
												// 48 is the character '0', so record numbers come
												// out zero-padded to 8 digits, for example 42 as
												// "00000042".
												BufDest[JP] = 48;
												JP++;
											}
											while (JP != 8);
										}
										if (!string.IsNullOrEmpty(Prefixe))
										{
											int JdepPre;
											if (NumEcrit == blModeTrace)
											{
												JdepPre = 8;
											}
											else
											{
												JdepPre = 0;
											}
											for (int JP = 1; JP <= Prefixe.Length; JP++)
											{
												BufDest[JdepPre + JP - 1] = (byte)Prefixe[JP - 1];
											}
										}
										if (!string.IsNullOrEmpty(suffixe))
										{
											int JdepPre = (Prefixe?.Length ?? 0) + LgExtrait;
											if (NumEcrit == blModeTrace)
											{
												JdepPre += 8;
											}
											for (int JP = 1; JP <= suffixe.Length; JP++)
											{
												BufDest[JdepPre + JP - 1] = (byte)suffixe[JP - 1];
											}
										}
										int NbPre = Prefixe?.Length ?? 0;
										if (NumEcrit == blModeTrace)
										{
											NbPre += 8;
										}
										// PosdebExtrait becomes 0-based for Buffer.BlockCopy, Num
										// tracks the number of the record just read, and posprem
										// is cleared so it can capture the first record kept.
										PosdebExtrait--;
										int Num = posprem - 1;
										posprem = 0;
										Nboctfic = 0;
										do
										{
											Num++;
											try
											{
												Nboctfic = identifiant.Read(BufOrig, 0, lgenregorig);
											}
											catch (Exception)
											{
												Rds = -3;
											}
											if (Rds >= 0)
											{
												if (Nboctfic == lgenregorig)
												{
													bool ok = false;
													if (Poscardeb != 0)
													{
														// The p bytes at Poscardeb are decoded with
														// Encoding.Default, so the record bytes and InfoRech
														// are compared as text under that encoding.
														string instring = Encoding.Default.GetString(BufOrig, Poscardeb - 1, p);
														if (EstVide == 1)
														{
															if (string.CompareOrdinal(instring, dernrech) != 0)
															{
																ok = true;
																dernrech = instring;
															}
														}
														else
														{
															if (Majuscules == blModeTrace)
															{
																instring = B_UPCASESTR(instring);
															}
															if (string.CompareOrdinal(instring, InfoRech) == 0)
															{
																ok = true;
															}
														}
														// stopsidiff 2 ends the scan at the first
														// non-matching record; stopsidiff 1 does so only
														// once a record has been written, so mismatches
														// before the first match are skipped. Setting Num to
														// nbenreg ends the loop.
														if (!ok && stopsidiff != 0)
														{
															if (Rds == 0)
															{
																if (stopsidiff == 2)
																{
																	Num = nbenreg;
																}
															}
															else
															{
																Num = nbenreg;
															}
														}
													}
													else
													{
														ok = true;
													}
													if (ok == blModeTrace)
													{
														if (posprem == 0)
														{
															posprem = Num;
														}
														// Rds doubles as the count of records written until
														// an error replaces it with a negative code.
														Rds++;
														if (NumEcrit == blModeTrace)
														{
															string NDecriture = Num.ToString();
															int NbZ = 8 - NDecriture.Length;
															for (int JP = 1; JP <= NDecriture.Length; JP++)
															{
																BufDest[NbZ + JP - 1] = (byte)NDecriture[JP - 1];
															}
														}
														Buffer.BlockCopy(BufOrig, PosdebExtrait, BufDest, NbPre, LgExtrait);
														try
														{
															fs2.Write(BufDest, 0, lgenregdest);
														}
														catch (Exception)
														{
															Rds = -5;
														}
													}
												}
											}
											else
											{
												Rds = -3;
											}
										}
										while (Num != nbenreg && Rds >= 0 && Num < posfin);
										BufOrig = new byte[0];
										BufDest = new byte[0];
									}
								}
								try
								{
									// A destination left with zero bytes is deleted; Nbenregdest
									// is its whole-record count, or 0 when its size is not a
									// multiple of lgenregdest.
									AdFin = (int)fs2.Length;
									fs2.Close();
									if (AdFin == 0)
									{
										B_EFFACEFIC(pathnomficDest, blModeTrace);
										Nbenregdest = 0;
									}
									else
									{
										Nbenregdest = (int)Math.Truncate((double)AdFin / lgenregdest);
										if (AdFin > Nbenregdest * lgenregdest)
										{
											Nbenregdest = 0;
										}
									}
								}
								catch (Exception)
								{
									Rds = -5;
								}
							}
						}
						else if (nbenreg < 0)
						{
							Rds = -2;
						}
						try
						{
							identifiant.Close();
							// The source file is deleted after closing when its record count came
							// out as zero.
							if (nbenreg == 0)
							{
								B_EFFACEFIC(pathnomficorig, blModeTrace);
							}
						}
						catch (Exception)
						{
						}
					}
				}
				// On failure or when nothing was written, every ref output is reset to 0.
				if (Rds <= 0)
				{
					lgenregdest = 0;
					posdest = 0;
					Nbenregdest = 0;
					posprem = 0;
				}
				return Rds;
		}

		/// <summary>
		/// Removes NbSupp consecutive records starting at 1-based Posenreg and returns the number
		/// of records left. Errors: -1 the file cannot be opened or is empty, -2 Posenreg is past
		/// the end, -3 the record length or size is invalid, -4 a read error, -5 a write, truncate,
		/// close or delete error. NbSupp reports the count actually removed, or 0 on failure.
		/// </summary>
		public static int BF_SUPPRIMEENREG(string pathnomfic, int lgenreg, int Posenreg, ref int NbSupp)
		{
				// Posenreg 0 or below means the last record, and then exactly one record is
				// removed.
				if (Posenreg <= 0)
				{
					Posenreg = 0;
				}
				if (NbSupp <= 0)
				{
					NbSupp = 1;
				}
				int Rds;
				if (lgenreg < 1)
				{
					Rds = -3;
				}
				else
				{
					Rds = 0;
				}
				if (Rds == 0)
				{
					FileStream identifiant = null;
					try
					{
						identifiant = new FileStream(pathnomfic, FileMode.Open);
					}
					catch (Exception)
					{
						Rds = -1;
						identifiant = null;
					}
					if (identifiant != null)
					{
						int Nboctfic = (int)identifiant.Length;
						if (Nboctfic == 0)
						{
							Rds = -1;
						}
						if (Nboctfic > 0)
						{
							int nbenreg = BF_TESTNBENREG(Nboctfic, lgenreg);
							if (nbenreg < 0)
							{
								Rds = -3;
							}
							else if (Posenreg > nbenreg)
							{
								Rds = -2;
							}
							else
							{
								if (Posenreg == 0)
								{
									Posenreg = nbenreg;
									NbSupp = 1;
								}
								else if (Posenreg + NbSupp - 1 > nbenreg)
								{
									NbSupp = nbenreg - Posenreg + 1;
								}
								// Removing a tail needs only truncation; removing every record
								// sets Nboctfic to 0 so the file is deleted after closing.
								if (Posenreg + NbSupp - 1 == nbenreg)
								{
									if (NbSupp == nbenreg)
									{
										Nboctfic = 0;
									}
									else
									{
										try
										{
											identifiant.SetLength((nbenreg - NbSupp) * lgenreg);
											Rds = nbenreg - NbSupp;
										}
										catch (Exception)
										{
											Rds = -5;
										}
									}
								}
								else
								{
									// The nbtraiter records after the run move down by NbSupp
									// records: with 10 records of 20 bytes, Posenreg 3 and NbSupp
									// 2, 6 records are read from byte 80 and written at byte 40.
									int nbtraiter = nbenreg - Posenreg - NbSupp + 1;
									ulong Lglat = B_OCTLIBRERAM();
									int LgLestatrait;
									if (Lglat == 0uL)
									{
										LgLestatrait = lgenreg;
									}
									else
									{
										Lglat -= 10000uL;
										if (Lglat > (ulong)(nbtraiter * lgenreg))
										{
											LgLestatrait = nbtraiter * lgenreg;
										}
										else
										{
											LgLestatrait = (int)Lglat;
											if (LgLestatrait < lgenreg)
											{
												LgLestatrait = lgenreg;
											}
										}
									}
									int Lglecture = (int)Math.Truncate((double)(nbtraiter * lgenreg) / LgLestatrait);
									int Reste = nbtraiter * lgenreg - Lglecture * LgLestatrait;
									int AdrFichLec = (Posenreg - 1 + NbSupp) * lgenreg;
									int AdrFichEcr = (Posenreg - 1) * lgenreg;
									byte[] BufFic = null;
									if (Lglecture > 0)
									{
										BufFic = new byte[LgLestatrait];
										// Each chunk is read whole before being written lower
										// down; because chunks advance upward and the write
										// address trails the read address, no unread bytes are
										// overwritten.
										while (Lglecture > 0 && Rds == 0)
										{
											Lglecture--;
											try
											{
												identifiant.Seek(AdrFichLec, SeekOrigin.Begin);
												identifiant.Read(BufFic, 0, LgLestatrait);
											}
											catch (Exception)
											{
												Rds = -4;
											}
											if (Rds == 0)
											{
												try
												{
													identifiant.Seek(AdrFichEcr, SeekOrigin.Begin);
													identifiant.Write(BufFic, 0, BufFic?.Length ?? 0);
												}
												catch (Exception)
												{
													Rds = -5;
												}
											}
											AdrFichLec += LgLestatrait;
											AdrFichEcr += LgLestatrait;
										}
										BufFic = new byte[0];
									}
									if (Reste > 0 && Rds == 0)
									{
										BufFic = new byte[Reste];
										try
										{
											identifiant.Seek(AdrFichLec, SeekOrigin.Begin);
											identifiant.Read(BufFic, 0, Reste);
										}
										catch (Exception)
										{
											Rds = -4;
										}
										if (Rds == 0)
										{
											try
											{
												identifiant.Seek(AdrFichEcr, SeekOrigin.Begin);
												identifiant.Write(BufFic, 0, BufFic?.Length ?? 0);
											}
											catch (Exception)
											{
												Rds = -5;
											}
										}
										BufFic = new byte[0];
									}
									if (Rds == 0)
									{
										try
										{
											// The file is truncated to the remaining records, and
											// that count becomes the result.
											identifiant.SetLength((nbenreg - NbSupp) * lgenreg);
											Rds = nbenreg - NbSupp;
										}
										catch (Exception)
										{
											Rds = -5;
										}
									}
								}
							}
						}
						try
						{
							identifiant.Close();
						}
						catch (Exception)
						{
							Rds = -5;
						}
						// Deletion applies when the file was empty on open or every record was
						// removed; if B_EFFACEFIC reports failure, the result becomes -5.
						if (Nboctfic == 0 && !B_EFFACEFIC(pathnomfic, true))
						{
							Rds = -5;
						}
					}
				}
				if (Rds < 0)
				{
					NbSupp = 0;
				}
				return Rds;
		}
	}
}
