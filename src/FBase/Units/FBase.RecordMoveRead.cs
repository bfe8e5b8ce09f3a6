/*
 * Moves, swaps or overwrites fixed-length records inside a flat file, and reads one record back as
 * a string. Both methods treat the file as consecutive blocks of lgenreg bytes, numbered from 1,
 * and get the record count from BF_TESTNBENREG using the file length. BF_REMPLACEENREG first
 * builds the new record in memory, then opens the file and picks one of three paths: rewrite one
 * record in place, swap two records, or shift the records between two positions by one slot and
 * write the new record at the target. BF_LITENREG opens the file read-only and converts one
 * record's bytes into a string. Both report every outcome through a numeric code instead of
 * throwing, and both release their buffers and close the stream before returning.
 */
using System;
using System.IO;

namespace FBase.Units
{
	public sealed partial class FBase
	{
		/// <summary>
		/// Returns recordCount on success, and a negative code otherwise: -7 for a position below 1
		/// or above the count, -3 for a bad length, for content too long or for a negative count,
		/// -1 when the file cannot be opened or holds no records, -4 for a failed read, and -5 for
		/// a failed write or close.
		/// </summary>
		public static int BF_REMPLACEENREG(string pathnomfic, int lgenreg, int posold, int posnew, string infomvt, byte carbourrage, bool CrLf)
		{
			bool trueFlag = true;
			int result;
			FileStream stream;
			int infoLength, returnValue, index, fileLength, recordCount, recordDistance;
			byte[] recordBuffer = null, moveBuffer = null;
			// Positions are 1-based, so zero or a negative position is rejected at once with -7.
			if (posold > 0 && posnew > 0)
			{
				result = 0;
				stream = null;
				int blockCount, remainder, readOffset, writeOffset, blockSize;
				ulong freeMemory;
				bool infoEmpty, moveForward;
				int copyEnd, padEnd, padEndNoCrLf;
				{
					// This is a grow-and-copy pattern, but previousRecord is always null here. The
					// result is a fresh zero-filled array of lgenreg bytes, or an empty array when
					// lgenreg is negative.
					byte[] previousRecord = recordBuffer;
					int recordLength = lgenreg;
					if (lgenreg < 0)
					{
						recordLength = 0;
					}
					byte[] newRecord = new byte[recordLength];
					byte[] recordTarget = newRecord;
					int recordCopyLength;
					if (lgenreg > 0 && previousRecord != null)
					{
						if ((recordCopyLength = previousRecord.Length) > lgenreg)
						{
							recordCopyLength = lgenreg;
						}

						if (recordCopyLength > 0)
						{
							Array.Copy(previousRecord, recordTarget, recordCopyLength);
						}
					}

					recordBuffer = newRecord;
				}

				// A null or empty infomvt selects swap mode when the positions differ. Any text
				// selects shift-and-insert mode.
				infoLength = infomvt?.Length ?? 0;
				if (infoLength == 0)
				{
					infoEmpty = true;
				}
				else
				{
					infoEmpty = false;
				}

				if (lgenreg > 0)
				{
					if (!infoEmpty)
					{
						// With CrLf, two bytes are kept for the line ending. For lgenreg 10, text
						// of up to 8 characters fits, and a 9-character text gives -3.
						if (CrLf == trueFlag)
						{
							if (infoLength + 2 > lgenreg)
							{
								result = -3;
							}
						}
						else
						{
							if (infoLength > lgenreg)
							{
								result = -3;
							}
						}

						if (result == 0)
						{
							if (infoLength > 0)
							{
								int firstIndex = 1;
								copyEnd = infoLength;
								index = firstIndex;
								if (copyEnd >= index)
								{
									copyEnd++;
									do
									{
										// Each char is cast straight to a byte, which keeps only
										// its low 8 bits. Characters above 255 therefore do not
										// survive unchanged.
										recordBuffer[index - 1] = (byte)infomvt[index - 1];
										index++;
									} while (index != copyEnd);
								}

							}

							if (CrLf == trueFlag)
							{
								// The padding runs up to the last byte, and the last two bytes are
								// then overwritten with CR LF. For lgenreg 10 and "ABC", bytes 0-2
								// hold ABC, bytes 3-7 hold carbourrage, byte 8 holds 13 and byte 9
								// holds 10. With exactly lgenreg-2 characters, no padding is
								// needed.
								if (infoLength < lgenreg - 2)
								{
									int padStart = infoLength;
									padEnd = lgenreg - 1;
									index = padStart;
									if (padEnd >= index)
									{
										padEnd++;
										do
										{
											recordBuffer[index] = carbourrage;
											index++;
										} while (index != padEnd);
									}
								}
								// These two writes run even when the text fills every byte before
								// them.
								recordBuffer[lgenreg - 2] = 13;
								recordBuffer[lgenreg - 1] = 10;
							}
							else
							{
								// Without CrLf, the text plus padding fills exactly lgenreg bytes,
								// with no terminator.
								if (infoLength < lgenreg)
								{
									int padStartNoCrLf = infoLength;
									padEndNoCrLf = lgenreg - 1;
									index = padStartNoCrLf;
									if (padEndNoCrLf >= index)
									{
										padEndNoCrLf++;
										do
										{
											recordBuffer[index] = carbourrage;
											index++;
										} while (index != padEndNoCrLf);
									}
								}
							}
						}
					}
				}
				else
				{
					// A record length of zero or less cannot address any record, so the file is
					// never opened.
					result = -3;
				}

				if (result == 0)
				{
					try
					{
						// FileMode.Open requires the file to exist. The default access is
						// read/write, which the later writes need.
						stream = new FileStream(pathnomfic, FileMode.Open);
					}
					catch (Exception ex)
					{
						// A thrown object that is not an Exception arrives wrapped in
						// RuntimeWrappedException, so it is unwrapped before being stored in fx.
						// fx is cleared again straight away, and the failure surfaces only as -1.
						object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
						Borland.Delphi.Units.System.fx = error;
						stream = null;
						result = -1;
						Borland.Delphi.Units.System.fx = null;
					}
				}

				byte[] previousSwap, swapTarget;
				int swapCopyLength;
				byte[] usedSwap, emptySwapTarget;
				int emptySwapCopyLength;
				byte[] previousBlock, blockTarget;
				int blockCopyLength;
				byte[] usedBlock, emptyBlockTarget;
				int emptyBlockCopyLength;
				byte[] previousRest, restTarget;
				int restCopyLength;
				byte[] usedRest, emptyRestTarget;
				int emptyRestCopyLength;
				byte[] previousTail, tailTarget;
				int tailCopyLength;
				byte[] usedTail, emptyTailTarget;
				int emptyTailCopyLength;
				byte[] previousChunk, chunkTarget;
				int chunkCopyLength;
				byte[] usedChunk, emptyChunkTarget;
				int emptyChunkCopyLength;
				if (result == 0)
				{
					fileLength = (int)stream.Length;
					// Only the sign of this count is used to reject the file. Zero maps to -1, and
					// a negative value maps to -3.
					recordCount = BF_TESTNBENREG(fileLength, lgenreg);
					if (recordCount <= 0)
					{
						try
						{
							if (recordCount == 0)
							{
								result = -1;
							}
							else
							{
								result = -3;
							}

							// This branch closes the stream itself, because the shared close
							// further down belongs to the other branch.
							stream.Close();
						}
						catch (Exception ex)
						{
							object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
							Borland.Delphi.Units.System.fx = error;
							Borland.Delphi.Units.System.fx = null;
						}
					}
					else
					{
						// A position past the last record gives -7. It still reaches the shared
						// close below, because it stays inside this else block.
						if (posold > recordCount || posnew > recordCount)
						{
							result = -7;
						}
						else
						{
							// With equal positions, the built record simply replaces the old one
							// in place. When the text is empty, nothing is written and the call
							// still returns recordCount.
							if (posold == posnew)
							{
								if (!infoEmpty)
								{
									try
									{
										stream.Seek((posold - 1) * lgenreg, SeekOrigin.Begin);
										stream.Write(recordBuffer, 0, recordBuffer != null ? recordBuffer.Length : 0);
									}
									catch (Exception ex)
									{
										object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
										Borland.Delphi.Units.System.fx = error;
										result = -5;
										Borland.Delphi.Units.System.fx = null;
									}
								}
							}
							else
							{
								// Swap mode: the two records trade places, and no new content is
								// written.
								if (infoEmpty == trueFlag)
								{
									previousSwap = moveBuffer;
									int swapLength = lgenreg;
									if (lgenreg < 0)
									{
										swapLength = 0;
									}
									byte[] newSwap = new byte[swapLength];
									swapTarget = newSwap;
									if (lgenreg > 0 && previousSwap != null)
									{
										if ((swapCopyLength = previousSwap.Length) > lgenreg)
										{
											swapCopyLength = lgenreg;
										}

										if (swapCopyLength > 0)
										{
											Array.Copy(previousSwap, swapTarget, swapCopyLength);
										}
									}

									moveBuffer = newSwap;
									try
									{
										// Both records are read before either write.
										// recordBuffer's zero content is discarded here and
										// replaced by the record at posold.
										stream.Seek((posold - 1) * lgenreg, SeekOrigin.Begin);
										stream.Read(recordBuffer, 0, recordBuffer != null ? recordBuffer.Length : 0);
									}
									catch (Exception ex)
									{
										object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
										Borland.Delphi.Units.System.fx = error;
										result = -4;
										Borland.Delphi.Units.System.fx = null;
									}
									if (result == 0)
									{
										try
										{
											stream.Seek((posnew - 1) * lgenreg, SeekOrigin.Begin);
											stream.Read(moveBuffer, 0, moveBuffer != null ? moveBuffer.Length : 0);
										}
										catch (Exception ex)
										{
											object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
											Borland.Delphi.Units.System.fx = error;
											result = -4;
											Borland.Delphi.Units.System.fx = null;
										}
										if (result == 0)
										{
											try
											{
												stream.Seek((posnew - 1) * lgenreg, SeekOrigin.Begin);
												stream.Write(recordBuffer, 0, recordBuffer != null ? recordBuffer.Length : 0);
											}
											catch (Exception ex)
											{
												object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
												Borland.Delphi.Units.System.fx = error;
												result = -5;
												Borland.Delphi.Units.System.fx = null;
											}
											if (result == 0)
											{
												try
												{
													stream.Seek((posold - 1) * lgenreg, SeekOrigin.Begin);
													stream.Write(moveBuffer, 0, moveBuffer != null ? moveBuffer.Length : 0);
												}
												catch (Exception ex)
												{
													object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
													Borland.Delphi.Units.System.fx = error;
													result = -5;
													Borland.Delphi.Units.System.fx = null;
												}
											}
										}
									}
									// The copy length is forced to 0, so nothing is copied.
									// moveBuffer just becomes an empty array, which releases the
									// lgenreg-byte buffer.
									usedSwap = moveBuffer;
									byte[] emptySwap = new byte[0];
									emptySwapTarget = emptySwap;
									if (usedSwap != null)
									{
										if ((emptySwapCopyLength = usedSwap.Length) > 0)
										{
											emptySwapCopyLength = 0;
										}

										if (emptySwapCopyLength > 0)
										{
											Array.Copy(usedSwap, emptySwapTarget, emptySwapCopyLength);
										}
									}
									moveBuffer = emptySwap;
								}
								else
								{
									// The positive count lets the shift block below run. The swap
									// path leaves result at 0 or negative, so it skips that block.
									result = recordCount;
								}

								if (result > 0)
								{
									result = 0;
									// recordDistance is the number of records that must shift by
									// one slot to open or close the gap between the two positions.
									if (posnew > posold)
									{
										moveForward = true;
										recordDistance = posnew - posold;
									}
									else
									{
										moveForward = false;
										recordDistance = posold - posnew;
									}

									// blockSize decides how many bytes each read/write step moves.
									// A zero from B_OCTLIBRERAM falls back to one record per step.
									// Otherwise 10000 is subtracted as a margin, and the whole
									// span is used if it fits. If not, the remaining value is
									// used, but never less than one record.
									freeMemory = B_OCTLIBRERAM();
									if (freeMemory == 0UL)
									{
										blockSize = lgenreg;
									}
									else
									{
										freeMemory -= 10000UL;
										if (freeMemory > (ulong)(long)(recordDistance * lgenreg))
										{
											blockSize = recordDistance * lgenreg;
										}
										else
										{
											blockSize = (int)freeMemory;
											if (blockSize < lgenreg)
											{
												blockSize = lgenreg;
											}
										}
									}

									// remainder holds the bytes left after the whole blocks. For a
									// 100-byte span, blockSize 40 and blockCount 2, remainder is
									// 100 - 80 = 20.
									blockCount = (int)Borland.Delphi.Units.System.fz((double)(recordDistance * lgenreg) / blockSize);
									remainder = recordDistance * lgenreg - blockCount * blockSize;
									if (moveForward)
									{
										// Forward move: records posold+1 through posnew each slide
										// down one slot, and the old record at posold is
										// overwritten. For lgenreg 10, posold 2 and posnew 5,
										// reads start at byte 20 and writes at byte 10. Going
										// upward is correct because each write lands behind bytes
										// already read.
										readOffset = posold * lgenreg;
										writeOffset = (posold - 1) * lgenreg;
										if (blockCount > 0)
										{
											previousBlock = moveBuffer;
											int blockLength = blockSize;
											if (blockSize < 0)
											{
												blockLength = 0;
											}
											byte[] newBlock = new byte[blockLength];
											blockTarget = newBlock;
											if (blockSize > 0 && previousBlock != null)
											{
												if ((blockCopyLength = previousBlock.Length) > blockSize)
												{
													blockCopyLength = blockSize;
												}

												if (blockCopyLength > 0)
												{
													Array.Copy(previousBlock, blockTarget, blockCopyLength);
												}
											}

											moveBuffer = newBlock;
											// The loop stops after the first failed step. The
											// offsets still advance, but they are not used after a
											// failure.
											while (blockCount > 0 && result == 0)
											{
												blockCount--;
												try
												{
													stream.Seek(readOffset, SeekOrigin.Begin);
													stream.Read(moveBuffer, 0, blockSize);
												}
												catch (Exception ex)
												{
													object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
													Borland.Delphi.Units.System.fx = error;
													result = -4;
													Borland.Delphi.Units.System.fx = null;
												}
												if (result == 0)
												{
													try
													{
														stream.Seek(writeOffset, SeekOrigin.Begin);
														// The write length is the buffer length, blockSize,
														// matching the amount requested from Read.
														stream.Write(moveBuffer, 0, moveBuffer != null ? moveBuffer.Length : 0);
													}
													catch (Exception ex)
													{
														object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
														Borland.Delphi.Units.System.fx = error;
														result = -5;
														Borland.Delphi.Units.System.fx = null;
													}
												}
												readOffset += blockSize;
												writeOffset += blockSize;
											}
											usedBlock = moveBuffer;
											byte[] emptyBlock = new byte[0];
											emptyBlockTarget = emptyBlock;
											if (usedBlock != null)
											{
												if ((emptyBlockCopyLength = usedBlock.Length) > 0)
												{
													emptyBlockCopyLength = 0;
												}

												if (emptyBlockCopyLength > 0)
												{
													Array.Copy(usedBlock, emptyBlockTarget, emptyBlockCopyLength);
												}
											}
											moveBuffer = emptyBlock;
										}
										// The leftover bytes come last, continuing from where the
										// block loop stopped.
										if (remainder > 0 && result == 0)
										{
											previousRest = moveBuffer;
											int restLength = remainder;
											if (remainder < 0)
											{
												restLength = 0;
											}
											byte[] newRest = new byte[restLength];
											restTarget = newRest;
											if (remainder > 0 && previousRest != null)
											{
												if ((restCopyLength = previousRest.Length) > remainder)
												{
													restCopyLength = remainder;
												}

												if (restCopyLength > 0)
												{
													Array.Copy(previousRest, restTarget, restCopyLength);
												}
											}

											moveBuffer = newRest;
											try
											{
												stream.Seek(readOffset, SeekOrigin.Begin);
												stream.Read(moveBuffer, 0, remainder);
											}
											catch (Exception ex)
											{
												object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
												Borland.Delphi.Units.System.fx = error;
												result = -4;
												Borland.Delphi.Units.System.fx = null;
											}
											if (result == 0)
											{
												try
												{
													stream.Seek(writeOffset, SeekOrigin.Begin);
													stream.Write(moveBuffer, 0, moveBuffer != null ? moveBuffer.Length : 0);
												}
												catch (Exception ex)
												{
													object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
													Borland.Delphi.Units.System.fx = error;
													result = -5;
													Borland.Delphi.Units.System.fx = null;
												}
											}
											usedRest = moveBuffer;
											byte[] emptyRest = new byte[0];
											emptyRestTarget = emptyRest;
											if (usedRest != null)
											{
												if ((emptyRestCopyLength = usedRest.Length) > 0)
												{
													emptyRestCopyLength = 0;
												}

												if (emptyRestCopyLength > 0)
												{
													Array.Copy(usedRest, emptyRestTarget, emptyRestCopyLength);
												}
											}
											moveBuffer = emptyRest;
										}
									}
									else
									{
										// Backward move: records posnew through posold-1 slide up
										// one slot, overwriting the old record at posold. The span
										// is copied from its end toward its start, remainder
										// first. This way each write, one record higher, covers
										// only bytes that have already been read.
										if (remainder > 0)
										{
											previousTail = moveBuffer;
											int tailLength = remainder;
											if (remainder < 0)
											{
												tailLength = 0;
											}
											byte[] newTail = new byte[tailLength];
											tailTarget = newTail;
											if (remainder > 0 && previousTail != null)
											{
												if ((tailCopyLength = previousTail.Length) > remainder)
												{
													tailCopyLength = remainder;
												}

												if (tailCopyLength > 0)
												{
													Array.Copy(previousTail, tailTarget, tailCopyLength);
												}
											}

											moveBuffer = newTail;
											// For lgenreg 10, posnew 2, distance 3 and remainder
											// 20, readOffset is 10 + 30 - 20 = 20 and writeOffset
											// is 30. These are the last 20 bytes of the span,
											// moved up by 10.
											readOffset = (posnew - 1) * lgenreg + recordDistance * lgenreg - remainder;
											writeOffset = readOffset + lgenreg;
											try
											{
												stream.Seek(readOffset, SeekOrigin.Begin);
												stream.Read(moveBuffer, 0, remainder);
											}
											catch (Exception ex)
											{
												object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
												Borland.Delphi.Units.System.fx = error;
												result = -4;
												Borland.Delphi.Units.System.fx = null;
											}
											if (result == 0)
											{
												try
												{
													stream.Seek(writeOffset, SeekOrigin.Begin);
													stream.Write(moveBuffer, 0, moveBuffer != null ? moveBuffer.Length : 0);
												}
												catch (Exception ex)
												{
													object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
													Borland.Delphi.Units.System.fx = error;
													result = -5;
													Borland.Delphi.Units.System.fx = null;
												}
											}
											usedTail = moveBuffer;
											byte[] emptyTail = new byte[0];
											emptyTailTarget = emptyTail;
											if (usedTail != null)
											{
												if ((emptyTailCopyLength = usedTail.Length) > 0)
												{
													emptyTailCopyLength = 0;
												}

												if (emptyTailCopyLength > 0)
												{
													Array.Copy(usedTail, emptyTailTarget, emptyTailCopyLength);
												}
											}
											moveBuffer = emptyTail;
										}
										else
										{
											// With no remainder, both offsets start at the end of
											// the span. The block loop then steps them down before
											// each copy.
											readOffset = (posnew - 1) * lgenreg + blockCount * blockSize;
											writeOffset = readOffset + lgenreg;
										}
										if (result == 0 && blockCount > 0)
										{
											previousChunk = moveBuffer;
											int chunkLength = blockSize;
											if (blockSize < 0)
											{
												chunkLength = 0;
											}
											byte[] newChunk = new byte[chunkLength];
											chunkTarget = newChunk;
											if (blockSize > 0 && previousChunk != null)
											{
												if ((chunkCopyLength = previousChunk.Length) > blockSize)
												{
													chunkCopyLength = blockSize;
												}

												if (chunkCopyLength > 0)
												{
													Array.Copy(previousChunk, chunkTarget, chunkCopyLength);
												}
											}

											moveBuffer = newChunk;
											if (blockCount > 0)
											{
												do
												{
													blockCount--;
													// The offsets are decremented before the copy, so
													// each block read ends where the previous one began.
													readOffset -= blockSize;
													writeOffset -= blockSize;
													try
													{
														stream.Seek(readOffset, SeekOrigin.Begin);
														stream.Read(moveBuffer, 0, blockSize);
													}
													catch (Exception ex)
													{
														object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
														Borland.Delphi.Units.System.fx = error;
														result = -4;
														Borland.Delphi.Units.System.fx = null;
													}
													if (result == 0)
													{
														try
														{
															stream.Seek(writeOffset, SeekOrigin.Begin);
															stream.Write(moveBuffer, 0, moveBuffer != null ? moveBuffer.Length : 0);
														}
														catch (Exception ex)
														{
															object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
															Borland.Delphi.Units.System.fx = error;
															result = -5;
															Borland.Delphi.Units.System.fx = null;
														}
													}
													// Zeroing blockCount ends the do-while after the
													// first failure.
													if (result != 0)
													{
														blockCount = 0;
													}
												} while (blockCount > 0);
											}
											usedChunk = moveBuffer;
											byte[] emptyChunk = new byte[0];
											emptyChunkTarget = emptyChunk;
											if (usedChunk != null)
											{
												if ((emptyChunkCopyLength = usedChunk.Length) > 0)
												{
													emptyChunkCopyLength = 0;
												}

												if (emptyChunkCopyLength > 0)
												{
													Array.Copy(usedChunk, emptyChunkTarget, emptyChunkCopyLength);
												}
											}
											moveBuffer = emptyChunk;
										}
									}
									// The new record is written only after the shift has freed
									// slot posnew. In the forward example, records 3-5 now sit in
									// slots 2-4, and the text lands in slot 5.
									if (result == 0)
									{
										try
										{
											stream.Seek((posnew - 1) * lgenreg, SeekOrigin.Begin);
											stream.Write(recordBuffer, 0, recordBuffer != null ? recordBuffer.Length : 0);
										}
										catch (Exception ex)
										{
											object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
											Borland.Delphi.Units.System.fx = error;
											result = -5;
											Borland.Delphi.Units.System.fx = null;
										}
									}
								}
							}
						}
						// Every successful path, including an equal-position call with empty text,
						// returns the record count.
						if (result == 0)
						{
							result = recordCount;
						}
						try
						{
							// A failed close turns even a successful move into -5.
							stream.Close();
						}
						catch (Exception ex)
						{
							object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
							Borland.Delphi.Units.System.fx = error;
							result = -5;
							Borland.Delphi.Units.System.fx = null;
						}
					}
				}
				// Same release pattern as above: recordBuffer ends as an empty array whatever path
				// was taken.
				byte[] usedRecord = recordBuffer;
				byte[] emptyRecord = new byte[0];
				byte[] emptyRecordTarget = emptyRecord;
				if (usedRecord != null)
				{
					int emptyRecordCopyLength;
					if ((emptyRecordCopyLength = usedRecord.Length) > 0)
					{
						emptyRecordCopyLength = 0;
					}

					if (emptyRecordCopyLength > 0)
					{
						Array.Copy(usedRecord, emptyRecordTarget, emptyRecordCopyLength);
					}
				}
				recordBuffer = emptyRecord;
			}
			else
			{
				result = -7;
			}
			returnValue = result;
			return returnValue;
		}
		/// <summary>
		/// Reads record posenreg and returns its content through ligcomplete. Position 0 means the
		/// last record. The status is 0 on success, 1 for a bad length, negative count or short
		/// read, 2 for an exception while reading or converting, 3 for an open failure or empty
		/// file, and 4 for a bad position.
		/// </summary>
		public static byte BF_LITENREG(string pathnomfic, int lgenreg, int posenreg, ref string ligcomplete)
		{
			// ligcomplete is cleared first, so every failing status leaves it as an empty string.
			ligcomplete = "";
			byte status = 0;
			if (posenreg < 0)
			{
				status = 4;
			}
			else
			{
				if (lgenreg <= 0)
				{
					status = 1;
				}
			}
			FileStream stream;
			byte returnCode;
			int fileLength, recordCount, bytesRead;
			byte[] buffer = null;
			if (status == 0)
			{
				try
				{
					// The file is opened read-only with FileShare.ReadWrite, so other handles may
					// keep reading or writing it during this call.
					stream = new FileStream(pathnomfic, FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.ReadWrite);
				}
				catch (Exception ex)
				{
					object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
					Borland.Delphi.Units.System.fx = error;
					stream = null;
					status = 3;
					Borland.Delphi.Units.System.fx = null;
				}
				if (stream != null)
				{
					fileLength = (int)stream.Length;
					// A zero-length file is reported as 3, the same as an open failure, before any
					// record count is computed.
					if (fileLength == 0)
					{
						status = 3;
					}

					if (status == 0)
					{
						recordCount = BF_TESTNBENREG(fileLength, lgenreg);
						if (recordCount < 0)
						{
							status = 1;
						}
						else
						{
							// With recordCount 7, posenreg 0 becomes 7, posenreg 8 gives status 4,
							// and 1 through 7 are used as given.
							if (posenreg == 0)
							{
								posenreg = recordCount;
							}
							else if (posenreg > recordCount)
							{
								status = 4;
							}

							if (status == 0)
							{
								byte[] previousBuffer, bufferTarget;
								int bufferCopyLength;
								try
								{
									{
										previousBuffer = buffer;
										int bufferLength = lgenreg;
										if (lgenreg < 0)
										{
											bufferLength = 0;
										}
										byte[] newBuffer = new byte[bufferLength];
										bufferTarget = newBuffer;
										if (lgenreg > 0 && previousBuffer != null)
										{
											if ((bufferCopyLength = previousBuffer.Length) > lgenreg)
											{
												bufferCopyLength = lgenreg;
											}

											if (bufferCopyLength > 0)
											{
												Array.Copy(previousBuffer, bufferTarget, bufferCopyLength);
											}
										}
										buffer = newBuffer;
									}
									// Records are 1-based, so record n starts at byte
									// (n-1)*lgenreg. Record 3 of 10-byte records starts at byte
									// 20.
									stream.Seek((posenreg - 1) * lgenreg, SeekOrigin.Begin);
									bytesRead = stream.Read(buffer, 0, lgenreg);
									// A partial record, fewer than lgenreg bytes read, leaves
									// ligcomplete empty and gives status 1. Only a full read is
									// passed through gk and ho into the string.
									if (bytesRead == lgenreg)
									{
										ligcomplete = Borland.Delphi.Units.System.ho((byte[])(object)Borland.Delphi.Units.System.gk(buffer, typeof(byte).TypeHandle, 0, lgenreg));
									}
									else
									{
										status = 1;
									}
								}
								catch (Exception ex)
								{
									object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
									Borland.Delphi.Units.System.fx = error;
									// Any failure in allocation, seek, read or conversion lands
									// here as status 2.
									status = 2;
									Borland.Delphi.Units.System.fx = null;
								}
								// The copy length is forced to 0, so this only swaps buffer for an
								// empty array.
								byte[] usedBuffer = buffer;
								byte[] emptyBuffer = new byte[0];
								byte[] emptyBufferTarget = emptyBuffer;
								if (usedBuffer != null)
								{
									int emptyBufferCopyLength;
									if ((emptyBufferCopyLength = usedBuffer.Length) > 0)
									{
										emptyBufferCopyLength = 0;
									}

									if (emptyBufferCopyLength > 0)
									{
										Array.Copy(usedBuffer, emptyBufferTarget, emptyBufferCopyLength);
									}
								}
								buffer = emptyBuffer;
							}
						}
					}
					// Close errors are swallowed and the status is kept, unlike BF_REMPLACEENREG,
					// which reports them as -5.
					try
					{
						stream.Close();
					}
					catch (Exception ex)
					{
						object error = ex is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)ex).WrappedException : ex;
						Borland.Delphi.Units.System.fx = error;
						Borland.Delphi.Units.System.fx = null;
					}
				}
			}
			returnCode = status;
			return returnCode;
		}
	}
}
