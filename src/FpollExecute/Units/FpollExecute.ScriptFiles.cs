/*
 * Copies, moves and renames files with control over their read-only flag, runs an external program
 * and can wait for it, and passes file contents in chunks through the shared buffers, using
 * temporary files named Pollcom.Sxa and Pollcom.Sxb in nomrepoll. COPIEFIC and RENOMMEFIC return 0
 * on success and 2 on failure, and ECRITSUITE picks between them to put a finished transfer in its
 * target. CHARGESUITE and ECRITSUITE keep their streams open between calls in shared fields,
 * guarded by tmprOuvert and tmpeOuvert, so chunks must come in order. RENVCHPTXT splits separated
 * text and feeds LITORDRELIG, while RENVDATEHEUREMAINTENANT builds the 14-character timestamp that
 * POLLCODEBDHFIGE and RENVPARAM cut into parameter fields.
 */
namespace FpollExecute.Units
{
public sealed partial class FpollExecute
{
/// <summary>
/// Copies or moves nomrepA\nomficA to nomrepB\nomficB and returns 0 on success or 2 on failure.
/// appendfic 0 replaces the destination and 1 appends to it. LectForce 0 leaves the destination
/// writable, 1 makes it read-only and 2 copies the source's read-only state (or keeps the
/// destination's own state when appending). With deplacer set, a File.Move is tried first, and the
/// byte copy runs only when that is skipped or fails.
/// </summary>
internal static byte COPIEFIC(string nomficA, string nomrepA, string nomficB, string nomrepB, byte appendfic, byte LectForce, bool deplacer)
{
	byte Result;
	byte[] buff;
	byte b;
	int pass;
	int ret;
	int taille;
	byte stopper;
	int idestfic;
	System.IO.FileStream F;
	System.IO.FileStream FDest;
	byte tmplectseule;
	byte adstfic;
	b = 0;
	// A negative size is treated as a missing source and gives 2. A size of 0 takes the empty-file
	// branch, and only a positive size reaches the stream copy.
	taille = POLLCOTAILLEFIC(((nomrepA + "\\") + nomficA));
	if (taille < 1)
	{
		// An empty source needs no data copy. Only the destination's existence and its read-only
		// flag are set here.
		if (taille == 0)
		{
			adstfic = POLLCOLITLECTSEULEFIC(((nomrepA + "\\") + nomficA));
			b = 0;
			idestfic = POLLCOTAILLEFIC(((nomrepB + "\\") + nomficB));
			if (idestfic != 0)
			{
				if (idestfic < 0)
				{
					// A missing destination can't be appended to, so the code falls into the
					// replace path and creates an empty file.
					appendfic = (byte)0;
				}
				if (appendfic == 0)
				{
					if (!(TESTDIR(nomrepB)))
					{
						b = (byte)2;
					}
					else
					{
						if (idestfic >= 0)
						{
							EFFACEUNFIC(nomficB, nomrepB);
						}
						try
						{
							// FileMode.Create leaves a zero-length file, which is the copy of an
							// empty source.
							FDest = new System.IO.FileStream(((nomrepB + "\\") + nomficB), System.IO.FileMode.Create);
							FDest.Close();
						}
						catch (System.Exception e)
						{
							Borland.Delphi.Units.System.fx = e;
							b = (byte)2;
							Borland.Delphi.Units.System.fx = null;
						}
						// With LectForce 2, adstfic holds the source's read-only state, and 1
						// carries it to the new file.
						if (LectForce == 2)
						{
							if (adstfic == 1)
							{
								POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
							}
						}
						else
						{
							if (LectForce == 1)
							{
								POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
							}
						}
					}
				}
				else
				{
					// Appending an empty source to a non-empty destination changes no bytes. Only
					// LectForce 1 or 0 updates the flag, and 2 leaves it as it is.
					if (LectForce == 1)
					{
						POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
					}
					else
					{
						if (LectForce == 0)
						{
							POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), false);
						}
					}
				}
			}
			else
			{
				// The destination exists with size 0, so appending or replacing gives the same
				// content. Only the flag is set, except when LectForce 2 is combined with append.
				if (LectForce == 2)
				{
					if (appendfic != 1)
					{
						if (adstfic == 1)
						{
							POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
						}
						else
						{
							POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), false);
						}
					}
				}
				else
				{
					if (LectForce == 1)
					{
						POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
					}
					else
					{
						POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), false);
					}
				}
			}
			Result = b;
		}
		else
		{
			// Negative source size: the source is absent.
			Result = 2;
		}
	}
	else
	{
		if (!(TESTDIR(nomrepB)))
		{
			Result = 2;
		}
		else
		{
			Result = 0;
			bool deplacementOk = false;
			idestfic = POLLCOTAILLEFIC(((nomrepB + "\\") + nomficB));
			// A move is tried only when replacing or when the destination is missing or empty.
			// Appending to a non-empty destination always goes through the stream copy.
			if (deplacer == true)
			{
				if (appendfic == 0 || idestfic <= 0)
				{
					if (LectForce == 2)
					{
						stopper = POLLCOLITLECTSEULEFIC(((nomrepA + "\\") + nomficA));
					}
					else
					{
						stopper = (byte)LectForce;
					}
					// An existing destination is deleted first so that File.Move does not meet an
					// existing target. If the delete fails, the call returns 2 at once.
					if (idestfic >= 0)
					{
						if (EFFACEUNFIC(nomficB, nomrepB) != 0)
						{
							Result = 2;
							return Result;
						}
					}
					try
					{
						// After a successful move, stopper (LectForce or the source's own flag)
						// decides whether the moved file is read-only.
						System.IO.File.Move(((nomrepA + "\\") + nomficA), ((nomrepB + "\\") + nomficB));
						deplacementOk = true;
						Result = 0;
						if (stopper == 1)
						{
							POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
						}
						else
						{
							POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), false);
						}
					}
					catch (System.Exception e)
					{
						// A failed move leaves deplacementOk false, and the stream copy below runs
						// in its place.
						Borland.Delphi.Units.System.fx = e;
						Borland.Delphi.Units.System.fx = null;
					}
				}
			}
			if (!(deplacementOk))
			{
				// The source's read-only state is saved before copying, for use by LectForce 2 at
				// the end.
				adstfic = POLLCOLITLECTSEULEFIC(((nomrepA + "\\") + nomficA));
				try
				{
					buff = new byte[4096];
					F = new System.IO.FileStream(((nomrepA + "\\") + nomficA), System.IO.FileMode.Open, System.IO.FileAccess.Read);
				}
				catch (System.Exception e)
				{
					Borland.Delphi.Units.System.fx = e;
					Result = 2;
					Borland.Delphi.Units.System.fx = null;
					return Result;
				}
				idestfic = POLLCOTAILLEFIC(((nomrepB + "\\") + nomficB));
				// The size is read again because a move attempt may have deleted the destination.
				// Case 1 with a missing destination is changed to 3, so it skips the seek and is
				// treated like a replacement when it ends.
				switch(appendfic)
				{
					case 0:
						if (idestfic >= 0)
						{
							if (EFFACEUNFIC(nomficB, nomrepB) != 0)
							{
								Result = 2;
								try
								{
									F.Close();
								}
								catch (System.Exception e)
								{
									Borland.Delphi.Units.System.fx = e;
									Borland.Delphi.Units.System.fx = null;
								}
								return Result;
							}
						}
						break;
					case 1:
						if (idestfic < 0)
						{
							appendfic = (byte)3;
						}
						break;
				}
				// The destination's read-only flag is cleared so it can be opened for writing.
				// tmplectseule keeps its earlier state (1 means it was read-only) so that state
				// can be put back on failure or on an append.
				tmplectseule = POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), false);
				try
				{
					// OpenOrCreate does not truncate. This is safe for a replacement only because
					// an existing destination was deleted just above.
					FDest = new System.IO.FileStream(((nomrepB + "\\") + nomficB), System.IO.FileMode.OpenOrCreate);
				}
				catch (System.Exception e)
				{
					Borland.Delphi.Units.System.fx = e;
					if (tmplectseule == 1)
					{
						POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
					}
					Result = 2;
					try
					{
						F.Close();
					}
					catch (System.Exception e2)
					{
						Borland.Delphi.Units.System.fx = e2;
						Borland.Delphi.Units.System.fx = null;
					}
					Borland.Delphi.Units.System.fx = null;
					return Result;
				}
				pass = 0;
				stopper = 0;
				if (appendfic == 1)
				{
					try
					{
						// Appending starts at idestfic, the destination's size, so new bytes go
						// after the old content.
						FDest.Seek(idestfic, System.IO.SeekOrigin.Begin);
					}
					catch (System.Exception e)
					{
						Borland.Delphi.Units.System.fx = e;
						stopper = (byte)2;
						Borland.Delphi.Units.System.fx = null;
					}
				}
				if (stopper == 0)
				{
					// Copies 4096 bytes at a time. stopper stays 0 while copying, becomes 1 when
					// pass reaches taille, and becomes 2 on an error or an empty read. With taille
					// 10000 the reads are 4096, 4096 and 1808, pass reaches 10000 and stopper
					// becomes 1.
					do
					{
						ret = 0;
						try
						{
							ret = F.Read(buff, 0, 4096);
						}
						catch (System.Exception e)
						{
							Borland.Delphi.Units.System.fx = e;
							stopper = (byte)2;
							Borland.Delphi.Units.System.fx = null;
						}
						if (ret == 0)
						{
							// An empty read before pass equals taille means the source ended
							// early, so the copy counts as failed.
							stopper = (byte)2;
						}
						if (stopper == 0)
						{
							try
							{
								FDest.Write(buff, 0, ret);
							}
							catch (System.Exception e)
							{
								Borland.Delphi.Units.System.fx = e;
								stopper = (byte)2;
								Borland.Delphi.Units.System.fx = null;
							}
							if (stopper == 0)
							{
								pass = pass + ret;
								if (pass == taille)
								{
									stopper = (byte)1;
								}
							}
						}
					}
					while (!(stopper != 0));
				}
				try
				{
					F.Close();
					FDest.Close();
				}
				catch (System.Exception e)
				{
					Borland.Delphi.Units.System.fx = e;
					Borland.Delphi.Units.System.fx = null;
				}
				// On failure a replaced destination is deleted, so no partial file is left. An
				// appended destination keeps its old bytes and gets its read-only flag back.
				if (stopper == 2)
				{
					if (appendfic != 1)
					{
						EFFACEUNFIC(nomficB, nomrepB);
					}
					else
					{
						if (tmplectseule == 1)
						{
							POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
						}
					}
					Result = 2;
				}
				else
				{
					// With LectForce 0 nothing is done here, so the destination stays writable
					// from the step before the copy.
					if (LectForce == 2)
					{
						if (appendfic != 1)
						{
							if (adstfic == 1)
							{
								POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
							}
						}
						else
						{
							if (tmplectseule == 1)
							{
								POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
							}
						}
					}
					else
					{
						if (LectForce == 1)
						{
							POLLCOECRITLECTSEULEFIC(((nomrepB + "\\") + nomficB), true);
						}
					}
					Result = 0;
				}
			}
		}
	}
	return Result;
}
/// <summary>
/// Renames nomficA to nomficB inside nomrepA. It returns 0 on success or when ha gives 0 for the
/// two uppercased names, and 2 on failure. An existing nomficB is deleted first. lectForce 1 makes
/// the result read-only, 2 keeps the source's earlier flag and any other value clears it.
/// </summary>
internal static byte RENOMMEFIC(string nomficA, string nomrepA, string nomficB, byte lectForce)
{
	byte Result;
	byte stopper;
	string fa;
	string fb;
	stopper = (byte)0;
	fa = POLLUPCASESTR(nomficA);
	fb = POLLUPCASESTR(nomficB);
	// With ha at 0 for the uppercased names, no file is touched and 0 is returned.
	if (Borland.Delphi.Units.System.ha(fa, fb) != 0)
	{
		if (POLLCOTAILLEFIC(((nomrepA + "\\") + nomficA)) < 0)
		{
			stopper = (byte)2;
		}
		else
		{
			if (POLLCOTAILLEFIC(((nomrepA + "\\") + nomficB)) > -1)
			{
				if (EFFACEUNFIC(nomficB, nomrepA) != 0)
				{
					stopper = (byte)2;
				}
			}
		}
		if (stopper == 0)
		{
			// The source's read-only flag is cleared before the move. The value returned is used
			// as its earlier state: above 1 counts as failure, and 1 is put back if the move
			// fails.
			byte def = POLLCOECRITLECTSEULEFIC(((nomrepA + "\\") + nomficA), false);
			if (def > 1)
			{
				stopper = (byte)2;
			}
			else
			{
				try
				{
					System.IO.File.Move(((nomrepA + "\\") + nomficA), ((nomrepA + "\\") + nomficB));
					switch(lectForce)
					{
						case 1:
							POLLCOECRITLECTSEULEFIC(((nomrepA + "\\") + nomficB), true);
							break;
						case 2:
							if (def == 1)
							{
								POLLCOECRITLECTSEULEFIC(((nomrepA + "\\") + nomficB), true);
							}
							break;
						default:
							POLLCOECRITLECTSEULEFIC(((nomrepA + "\\") + nomficB), false);
							break;
					}
				}
				catch (System.Exception e)
				{
					Borland.Delphi.Units.System.fx = e;
					stopper = (byte)2;
					if (def == 1)
					{
						POLLCOECRITLECTSEULEFIC(((nomrepA + "\\") + nomficA), true);
					}
					Borland.Delphi.Units.System.fx = null;
				}
			}
		}
	}
	Result = stopper;
	return Result;
}
/// <summary>
/// Starts NomRepX\NomFicX with parametres and, when Attendre is not 0, waits for it while keeping
/// the message loop running. It returns 0 when the process starts (and ends, if waited for), 2 when
/// NomRepExec is missing, 3 when starting or waiting fails, and 255 when MOTDEPASSE returns 255
/// during the wait.
/// </summary>
internal static byte EXECFIC(string NomFicX, string NomRepX, string NomRepExec, string parametres, int Attendre)
{
	byte Result;
	int Handle;
	PollStartupInfo i;
	PollProcessInfo pp;
	int tps;
	int compte;
	if (!(TESTDIR(NomRepExec)))
	{
		Result = 2;
	}
	else
	{
		// Any negative wait becomes -1. Then tps never passes the tps > 0 test, and the loop waits
		// until the process ends.
		if (Attendre < 0)
		{
			Attendre = -1;
		}
		i = new PollStartupInfo();
		i.cb = 0;
		i.lpReserved = System.IntPtr.Zero;
		i.lpDesktop = System.IntPtr.Zero;
		i.lpTitle = System.IntPtr.Zero;
		i.dwX = 0;
		i.dwY = 0;
		i.dwXSize = 0;
		i.dwYSize = 0;
		i.dwXCountChars = 0;
		i.dwYCountChars = 0;
		i.dwFillAttribute = 0;
		i.dwFlags = 0;
		i.wShowWindow = 0;
		i.cbReserved2 = 0;
		i.lpReserved2 = System.IntPtr.Zero;
		i.hStdInput = System.IntPtr.Zero;
		i.hStdOutput = System.IntPtr.Zero;
		i.hStdErrorhStdError = System.IntPtr.Zero;
		pp = new PollProcessInfo();
		pp.hProcess = System.IntPtr.Zero;
		pp.hThread = System.IntPtr.Zero;
		pp.ProcessId = 0;
		pp.ThreadId = 0;
		if (Borland.Delphi.Units.System.ha(NomRepExec, "") == 0)
		{
			NomRepExec = "\\";
		}
		try
		{
			// Only a return of 1 counts as started. An exception sets Handle to 100 so it takes
			// the failure branch.
			Handle = CreateProcess((NomRepX + "\\") + NomFicX, parametres, System.IntPtr.Zero, System.IntPtr.Zero, 0, 0, System.IntPtr.Zero, System.IntPtr.Zero, i, pp);
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			Handle = 100;
			Borland.Delphi.Units.System.fx = null;
		}
		if (Handle == 1)
		{
			Result = 0;
			if (Attendre != 0)
			{
				tps = Attendre;
				Attendre = 0;
				compte = 0;
				// Attendre is reused as the loop's exit flag, and tps keeps the limit. The first
				// pass waits 1000 ms and sets compte to 1000. Each later pass waits 1 ms and adds
				// 1. With tps 1500, the pass count goes 1001, 1002, and so on until 1501 ends it
				// after about 500 more short waits. With tps 500, the first pass alone ends it.
				do
				{
					System.Windows.Forms.Application.DoEvents();
					if (FpollExecute.PollPda)
					{
						SystemIdleTimerReset();
					}
					if (MOTDEPASSE() == 255)
					{
						Result = (byte)255;
					}
					else
					{
						if (compte == 0)
						{
							compte = 1000;
							try
							{
								Handle = WaitForSingleObject(pp.hProcess, 1000);
							}
							catch (System.Exception e)
							{
								Borland.Delphi.Units.System.fx = e;
								Result = (byte)3;
								Borland.Delphi.Units.System.fx = null;
							}
							if (Result == 0)
							{
								// In WaitForSingleObject, 0 means the process has ended and 258 is
								// a timeout that keeps the loop going. Any other value is treated
								// as an error.
								if (Handle == 0)
								{
									Attendre = 1;
								}
								else
								{
									if (Handle != 258)
									{
										Result = (byte)3;
									}
								}
							}
						}
						else
						{
							try
							{
								Handle = WaitForSingleObject(pp.hProcess, 1);
							}
							catch (System.Exception e)
							{
								Borland.Delphi.Units.System.fx = e;
								Result = (byte)3;
								Borland.Delphi.Units.System.fx = null;
							}
							if (Result == 0)
							{
								if (Handle == 0)
								{
									Attendre = 1;
								}
								else
								{
									if (Handle != 258)
									{
										Result = (byte)3;
									}
								}
							}
						}
					}
					if (Result == 0)
					{
						// A timeout stops the wait with Result still 0, so a process that is still
						// running counts as success.
						if (Attendre == 0 && tps > 0)
						{
							compte = compte + 1;
							if (compte > tps)
							{
								Attendre = 1;
							}
						}
					}
					else
					{
						Attendre = 1;
					}
				}
				while (!(Attendre != 0));
				try
				{
					CloseHandle(pp.hThread);
					CloseHandle(pp.hProcess);
				}
				catch (System.Exception e)
				{
					Borland.Delphi.Units.System.fx = e;
					Borland.Delphi.Units.System.fx = null;
				}
			}
		}
		else
		{
			Result = (byte)3;
		}
	}
	return Result;
}
/// <summary>
/// Reads the next chunk of nomrepA\nomficA, at most bufmaxdata bytes, into buftxdleurre. It stores
/// the byte count after the data and returns "$LEURRE$" when something was read, or "" when nothing
/// was read or on error. The file is opened only when adrtrame is 1 and no stream is open yet, and
/// later calls keep reading from streamfictmpr.
/// </summary>
internal static string CHARGESUITE(string nomficA, string nomrepA, int adrtrame)
{
	string Result;
	byte erreur;
	int tmp;
	erreur = (byte)0;
	tmp = 0;
	if (((adrtrame - 1) == 0) && (!(tmprOuvert)))
	{
		try
		{
			FpollExecute.streamfictmpr = new System.IO.FileStream(nomrepA + "\\" + nomficA, System.IO.FileMode.Open, System.IO.FileAccess.Read);
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			erreur = (byte)1;
			Borland.Delphi.Units.System.fx = null;
		}
		if (erreur == 0)
		{
			tmprOuvert = true;
		}
	}
	if (erreur == 0)
	{
		try
		{
			// A read error closes the stream and clears tmprOuvert, so the next call with adrtrame
			// 1 can open the file again.
			tmp = FpollExecute.streamfictmpr.Read(buftxdleurre, 0, bufmaxdata);
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			erreur = (byte)2;
			Borland.Delphi.Units.System.fx = null;
		}
		if (erreur == 0)
		{
			if (tmp > 0)
			{
				Result = "$LEURRE$";
				// When modef is 0, the count fits in one byte at index bufmaxdata. Otherwise two
				// bytes are written, nbb and then bb, where bb is what is left of tmp after taking
				// away nbb times 255.
				if (FpollExecute.modef == 0)
				{
					buftxdleurre[bufmaxdata] = (byte)tmp;
				}
				else
				{
					byte nbb;
					byte bb;
					nbb = (byte)Borland.Delphi.Units.System.fz(tmp / 255.0);
					bb = (byte)(tmp - (nbb * 255));
					buftxdleurre[bufmaxdata] = nbb;
					buftxdleurre[bufmaxdata + 1] = bb;
				}
			}
			else
			{
				Result = "";
			}
		}
		else
		{
			try
			{
				FpollExecute.streamfictmpr.Close();
			}
			catch (System.Exception e)
			{
				Borland.Delphi.Units.System.fx = e;
				Borland.Delphi.Units.System.fx = null;
			}
			tmprOuvert = false;
			Result = "";
		}
	}
	else
	{
		Result = "";
	}
	return Result;
}
/// <summary>
/// Adds totbufdata bytes from bufrxd to the temporary file Pollcom.Sxa, and when ordre marks the
/// last chunk, puts the result into nomrepA\nomficA. It returns false on a write or placement
/// failure and true otherwise. LectSeule 128 asks for a read-only result.
/// </summary>
internal static bool ECRITSUITE(int totbufdata, string nomficA, string nomrepA, byte ordre, byte LectSeule)
{
	bool Result;
	byte erreur;
	string tmpnomfic;
	byte copiemode;
	byte tmpensuite;
	byte tmppostraitement;
	erreur = (byte)0;
	// A new temporary file is created only for an ordre of 128 or more while none is open. Lower
	// codes write into the stream already held in streamfictmpe.
	if ((ordre >= 128) && !(FpollExecute.tmpeOuvert))
	{
		try
		{
			FpollExecute.streamfictmpe = new System.IO.FileStream(nomrepoll + "\\" + "Pollcom.Sxa", System.IO.FileMode.Create);
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			erreur = (byte)1;
			Borland.Delphi.Units.System.fx = null;
		}
		if (erreur == 0)
		{
			FpollExecute.tmpeOuvert = true;
		}
	}
	if (erreur == 0)
	{
		try
		{
			if (totbufdata > 0)
			{
				FpollExecute.streamfictmpe.Write(FpollExecute.bufrxd, 0, totbufdata);
			}
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			erreur = (byte)2;
			Borland.Delphi.Units.System.fx = null;
		}
		if (erreur == 0)
		{
			// These ranges mean more chunks will follow, so the stream stays open. Only 0, 1, 8,
			// 9, 128, 129, 136 and 137 go on to finish the transfer.
			if (((ordre >= 2 && ordre < 8)) || ((ordre >= 10 && ordre < 128)) || ((ordre >= 130 && ordre < 136)) || ((ordre >= 138)))
			{
				Result = true;
			}
			else
			{
				try
				{
					FpollExecute.streamfictmpe.Close();
					FpollExecute.streamfictmpe.Flush();
				}
				catch (System.Exception e)
				{
					Borland.Delphi.Units.System.fx = e;
					Borland.Delphi.Units.System.fx = null;
				}
				FpollExecute.tmpeOuvert = false;
				tmppostraitement = 0;
				if (ordre >= 8)
				{
					// Codes 8, 9, 136 and 137 use Pollcom.Sxb in place of the data just written,
					// and Sxa is deleted. Sxb must have a positive size or the call fails. The
					// code is then mapped down by 8, so 9 becomes 1 and 137 becomes 129.
					if ((ordre < 10) || ((ordre >= 136 && ordre < 138)))
					{
						tmpnomfic = "Pollcom.Sxb";
						EFFACEUNFIC("Pollcom.Sxa", nomrepoll);
						if (POLLCOTAILLEFIC(nomrepoll + "\\" + tmpnomfic) <= 0)
						{
							tmppostraitement = (byte)1;
						}
						switch(ordre)
						{
							case 8:
								ordre = (byte)0;
								break;
							case 9:
								ordre = (byte)1;
								break;
							case 136:
								ordre = (byte)128;
								break;
							case 137:
								ordre = (byte)129;
								break;
						}
					}
					else
					{
						tmpnomfic = "Pollcom.Sxa";
					}
				}
				else
				{
					tmpnomfic = "Pollcom.Sxa";
				}
				if (tmppostraitement != 0)
				{
					erreur = (byte)2;
				}
				else
				{
					// tmpensuite becomes the LectForce or lectForce value: 1 makes the result
					// read-only, and 0 leaves it writable.
					if (LectSeule == 128)
					{
						tmpensuite = (byte)1;
					}
					else
					{
						tmpensuite = (byte)0;
					}
					if (ordre == 0 || ordre == 128)
					{
						copiemode = (byte)0;
						// In nomrepoll itself, a rename is enough. A rename that returns 0 sets
						// erreur 1, which the switch below still counts as success.
						if (Borland.Delphi.Units.System.ha(POLLUPCASESTR(nomrepoll), POLLUPCASESTR(nomrepA)) == 0)
						{
							if (RENOMMEFIC(tmpnomfic, nomrepoll, nomficA, tmpensuite) == 0)
							{
								erreur = (byte)1;
							}
							else
							{
								erreur = (byte)2;
							}
						}
						else
						{
							// In another folder the temporary file is moved with COPIEFIC in
							// replace mode, and a copy is used if the move fails.
							if (COPIEFIC(tmpnomfic, nomrepoll, nomficA, nomrepA, copiemode, tmpensuite, true) == 0)
							{
								erreur = (byte)0;
							}
							else
							{
								erreur = (byte)2;
							}
						}
					}
					else
					{
						// Codes 1 and 129 append the received data to the existing target in place
						// of replacing it.
						copiemode = (byte)1;
						if (COPIEFIC(tmpnomfic, nomrepoll, nomficA, nomrepA, copiemode, tmpensuite, true) == 0)
						{
							erreur = (byte)0;
						}
						else
						{
							erreur = (byte)2;
						}
					}
				}
				switch(erreur)
				{
					case 2:
						Result = false;
						break;
					default:
						Result = true;
						break;
				}
				// Both temporary files are deleted after success and after failure, so a new
				// transfer starts with none left over.
				EFFACEUNFIC("Pollcom.Sxa", nomrepoll);
				EFFACEUNFIC("Pollcom.Sxb", nomrepoll);
			}
		}
		else
		{
			try
			{
				FpollExecute.streamfictmpe.Close();
			}
			catch (System.Exception e)
			{
				Borland.Delphi.Units.System.fx = e;
				Borland.Delphi.Units.System.fx = null;
			}
			FpollExecute.tmpeOuvert = false;
			Result = false;
		}
	}
	else
	{
		Result = false;
	}
	return Result;
}
/// <summary>
/// Returns field number (position and 63), counted from 1, of chain. Field 0 returns the whole
/// string, and a field past the end returns "". Bit 64 alone chooses ';' as the separator, bit 128
/// (with or without 64) chooses '-', and neither chooses ','. For example, position 2 on "P,12,x"
/// gives "12", and position 66 on "a;b;c" gives "b".
/// </summary>
internal static string RENVCHPTXT(byte position, string chain)
{
	string Result;
	string ch;
	char tmp;
	byte sep, ident;
	bool stopper;
	int i;
	if ((position & 63) == 0)
	{
		Result = chain;
	}
	else
	{
		if (Borland.Delphi.Units.System.ha(chain, "") == 0)
		{
			Result = "";
		}
		else
		{
			Result = "";
			sep = (byte)0;
			if ((position & 64) == 64)
			{
				sep = (byte)((sep + 1));
			}
			if ((position & 128) == 128)
			{
				sep = (byte)((sep + 2));
			}
			switch(sep)
			{
				case 0:
					tmp = ',';
					break;
				case 1:
					tmp = ';';
					break;
				default:
					tmp = '-';
					break;
			}
			// Only the low six bits are the field number, so at most 63 fields can be picked.
			position = (byte)(position & 63);
			ident = (byte)1;
			ch = "";
			i = 0;
			stopper = false;
			do
			{
				i = i + 1;
				if (chain[i - 1] == tmp)
				{
					if (ident == position)
					{
						Result = ch;
						stopper = true;
					}
					else
					{
						ch = "";
						ident = (byte)((ident + 1));
					}
				}
				else
				{
					ch = ch + Borland.Delphi.Units.System.hj(chain[i - 1]);
				}
			}
			while (!(((i == chain.Length)) || stopper));
			// The last field has no separator after it, so it is checked here once the whole
			// string has been read.
			if (stopper == false)
			{
				if (ident == position)
				{
					Result = ch;
				}
			}
		}
	}
	return Result;
}
/// <summary>
/// Returns the first line of the script, starting with P in either case, where gc gives numlig for
/// its second comma field while w comes back 0. When the name alone does not give a positive size,
/// it looks in nomrepoll. errfic is set to 2 when the file won't open and to 1 on a read error or
/// when no line matches, and "" is returned in those cases.
/// </summary>
internal static string LITORDRELIG(string nomscript, byte numlig, ref byte errfic)
{
	string li=default(string);
	int w=default(int);
	string Result;
	byte i;
	string sw;
	if (POLLCOTAILLEFIC(nomscript) <= 0)
	{
		nomscript = FpollExecute.nomrepoll + "\\" + nomscript;
	}
	errfic = (byte)(0);
	System.IO.StreamReader f;
	try
	{
		f = new System.IO.StreamReader(nomscript, System.Text.Encoding.Default);
	}
	catch (System.Exception e)
	{
		Borland.Delphi.Units.System.fx = e;
		errfic = (byte)(2);
		Result = "";
		Borland.Delphi.Units.System.fx = null;
		return Result;
	}
	i = (byte)(0);
	while ((f.Peek() >= 0))
	{
		if (!((errfic == 0) && (i != numlig)))
		{
			break;
		}
		// i is reset for every line. It holds a value only when the current line passes every
		// check, so the loop condition can stop right after that line.
		i = 0;
		try
		{
			li = f.ReadLine();
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			errfic = (byte)1;
			Borland.Delphi.Units.System.fx = null;
		}
		if (!((errfic == 0)))
		{
			continue;
		}
		if (!((Borland.Delphi.Units.System.ha(li, "") != 0)))
		{
			continue;
		}
		if (!((POLLUPCASECHAR(li[0]) == 'P')))
		{
			continue;
		}
		sw = RENVCHPTXT(2, li);
		if (!((Borland.Delphi.Units.System.ha(sw, "") != 0)))
		{
			continue;
		}
		// When w is not 0, the value is thrown away and the next line is read.
		i = Borland.Delphi.Units.System.gc(sw, ref w);
		if (!((w != 0)))
		{
			continue;
		}
		i = (byte)(0);
	}
	if (errfic == 0)
	{
		// The file ended with no line matching, which counts as an error.
		if (i != numlig)
		{
			errfic = (byte)(1);
		}
	}
	try
	{
		f.Close();
	}
	catch (System.Exception e)
	{
		Borland.Delphi.Units.System.fx = e;
		if (errfic != 0)
		{
			errfic = (byte)(1);
		}
		Borland.Delphi.Units.System.fx = null;
	}
	
	if (!((errfic == 0)))
	{
		Result = "";
	}
	else
	{
		Result = li;
	}
	return Result;
}
/// <summary>
/// Returns true when any line starting with P in either case has a '#' in it. It returns false when
/// the file can't be opened or has no such line, and it stops reading at the first match.
/// </summary>
internal static bool RECHORDREDIESE(string nomscript)
{
	string li=default(string);
	bool Result;
	System.IO.StreamReader mon_flux;
	bool trouve;
	byte err;
	try
	{
		mon_flux = new System.IO.StreamReader(nomscript, System.Text.Encoding.Default);
	}
	catch (System.Exception e)
	{
		Borland.Delphi.Units.System.fx = e;
		Result = false;
		Borland.Delphi.Units.System.fx = null;
		return Result;
	}
	trouve = false;
	err = (byte)(0);
	while ((mon_flux.Peek() >= 0))
	{
		if (!(((err == 0) && (!(trouve)))))
		{
			break;
		}
		try
		{
			li = mon_flux.ReadLine();
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			err = (byte)(1);
			Borland.Delphi.Units.System.fx = null;
		}
		if (!((err == 0)))
		{
			continue;
		}
		if (!((Borland.Delphi.Units.System.ha(li, "") != 0)))
		{
			continue;
		}
		if (!((POLLUPCASECHAR(li[0]) == 'P')))
		{
			continue;
		}
		// Pos gives a 1-based index, so 0 means there is no '#' in the line.
		if (!((Borland.Delphi.Units.System.Pos("#", li) != 0)))
		{
			continue;
		}
		trouve = true;
	}
	try
	{
		mon_flux.Close();
	}
	catch (System.Exception e)
	{
		Borland.Delphi.Units.System.fx = e;
		Borland.Delphi.Units.System.fx = null;
	}
	
	Result = trouve;
	return Result;
}
/// <summary>
/// Gives the local date and time. On PollPda it uses GetLocalTime and keeps the milliseconds. It
/// falls back to DateTime.Now when not on PollPda, when the call returns 0 or throws, or when the
/// returned fields do not make a valid DateTime.
/// </summary>
internal static System.DateTime DATEHEUREMAINTENANT()
{
	System.DateTime Result = default(System.DateTime);
	bool nwmode;
	PollSystemTime h = default(PollSystemTime);
	if (!(PollPda))
	{
		nwmode = false;
	}
	else
	{
		try
		{
			nwmode = (int)GetLocalTime(ref h) != 0;
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			nwmode = false;
			Borland.Delphi.Units.System.fx = null;
		}
	}
	if (nwmode == true)
	{
		try
		{
			Result = new System.DateTime((int)(h.wYear), (int)(h.wMonth), (int)(h.wDay), (int)(h.wHour), (int)(h.wMinute), (int)(h.wSecond), (int)(h.wMilliseconds));
		}
		catch (System.Exception e)
		{
			Borland.Delphi.Units.System.fx = e;
			nwmode = false;
			Borland.Delphi.Units.System.fx = null;
		}
	}
	if (!(nwmode))
	{
		Result = System.DateTime.Now;
	}
	return Result;
}
/// <summary>
/// Formats the current time as a 14-digit string DDMMCCYYhhmmss, with each pair padded with zeros.
/// CC is 19 or 20 and YY is the year inside that century, so 1999 gives "1999" and 9 minutes gives
/// "09".
/// </summary>
internal static string RENVDATEHEUREMAINTENANT()
{
	string Result;
	int j, m, s, a, h, n, p;
	string tmp, tmp1;
	System.DateTime dh;
	dh = DATEHEUREMAINTENANT();
	j = dh.Day;
	m = dh.Month;
	a = dh.Year;
	h = dh.Hour;
	n = dh.Minute;
	p = dh.Second;
	// Values out of range are replaced with fixed values so the result always keeps 14 characters.
	// A year outside 1900 to 2999 is replaced as well.
	if (j < 0 || j > 31)
	{
		j = 1;
	}
	if (m < 0 || m > 12)
	{
		m = 1;
	}
	if (a < 1900 || a > 2999)
	{
		a = 2007;
	}
	if (h < 0 || h > 24)
	{
		h = 0;
	}
	if (n < 0 || n > 60)
	{
		n = 0;
	}
	if (p < 0 || p > 60)
	{
		p = 0;
	}
	if (a >= 2000)
	{
		a = a - 2000;
		s = 20;
	}
	else
	{
		a = a - 1900;
		s = 19;
	}
	Result = "";
	tmp = j.ToString();
	while ((tmp.Length < 2))
	{
		tmp = "0" + tmp;
	}
	Result = Result + tmp;
	tmp = m.ToString();
	while ((tmp.Length < 2))
	{
		tmp = "0" + tmp;
	}
	Result = Result + tmp;
	tmp1 = s.ToString();
	while ((tmp1.Length < 2))
	{
		tmp1 = "0" + tmp1;
	}
	Result = Result + tmp1;
	tmp1 = a.ToString();
	while ((tmp1.Length < 2))
	{
		tmp1 = "0" + tmp1;
	}
	Result = Result + tmp1;
	tmp1 = h.ToString();
	while ((tmp1.Length < 2))
	{
		tmp1 = "0" + tmp1;
	}
	Result = Result + tmp1;
	tmp1 = n.ToString();
	while ((tmp1.Length < 2))
	{
		tmp1 = "0" + tmp1;
	}
	Result = Result + tmp1;
	tmp1 = p.ToString();
	while ((tmp1.Length < 2))
	{
		tmp1 = "0" + tmp1;
	}
	Result = Result + tmp1;
	return Result;
}
/// <summary>
/// With fige true, the current timestamp is stored in debDHfige, and RENVPARAM then uses it in
/// place of debDH. With fige false, it is set to "".
/// </summary>
public static void POLLCODEBDHFIGE(bool fige)
{
	if (fige == true)
	{
		debDHfige = RENVDATEHEUREMAINTENANT();
	}
	else
	{
		debDHfige = "";
	}
}
/// <summary>
/// Turns a parameter letter into part of a timestamp. carmode '*' uses courDH, set only once on
/// first use, and any other mode uses debDHfige when that is set, or else debDH, which '?' fills
/// the first time.
/// </summary>
internal static string RENVPARAM(char carmode, char carid)
{
	string Result;
	string h;
	if (carmode == '*' && Borland.Delphi.Units.System.ha(courDH, "") == 0)
	{
		courDH = RENVDATEHEUREMAINTENANT();
	}
	else
	{
		if (carmode == '?' && Borland.Delphi.Units.System.ha(debDH, "") == 0)
		{
			debDH = RENVDATEHEUREMAINTENANT();
		}
	}
	if (carmode == '*')
	{
		h = courDH;
	}
	else
	{
		if (Borland.Delphi.Units.System.ha(debDHfige, "") != 0)
		{
			h = debDHfige;
		}
		else
		{
			h = debDH;
		}
	}
	// A missing timestamp or one of the wrong length returns carid itself, so the letter is left
	// unchanged.
	if ((h == null) || (h.Length != 14))
	{
		Result = Borland.Delphi.Units.System.hj(carid);
		return Result;
	}
	switch(carid)
	{
		// The offsets 1, 3, 5, 7, 9, 11 and 13 point at the day, month, century, two-digit year,
		// hour, minute and second pairs of the 14-character string, counting from 1.
		case '%':
			Result = ",";
			break;
		case 'A':
			Result = Borland.Delphi.Units.System.hd(h, 7, 2);
			break;
		case 'J':
			Result = Borland.Delphi.Units.System.hd(h, 1, 2);
			break;
		case 'M':
			Result = Borland.Delphi.Units.System.hd(h, 3, 2);
			break;
		case 'S':
			Result = Borland.Delphi.Units.System.hd(h, 5, 2);
			break;
		case 'h':
			Result = Borland.Delphi.Units.System.hd(h, 9, 2);
			break;
		case 'm':
			Result = Borland.Delphi.Units.System.hd(h, 11, 2);
			break;
		case 's':
			Result = Borland.Delphi.Units.System.hd(h, 13, 2);
			break;
		default:
			Result = Borland.Delphi.Units.System.hj(carid);
			break;
	}
	return Result;
}
}
}
