/*
 * Runs a numbered polling script for a station and records the outcome of its orders.
 * POLLCOLANCEMENTPROXY2 loads the UI controls, password, host, proxy settings and timeouts into
 * shared static fields, then calls DISTRAVAUX. DISTRAVAUX reads each line with LITORDRELIG and
 * parses it with LITORDRECHAMP. It runs local 'L' orders directly and passes other orders to
 * DISTCONNECT, retrying as the returned code directs, and writes "Res=" records through ECRITRES.
 * When DISTCONNECT returns 9, ATTENDPARTAGE shows a countdown before the order is retried, and
 * CHANGEHOMEREP rebases paths onto HomeRep before remote orders. INITUNIT, called by iq, sets
 * defaults and PollPda, which ATTENDPARTAGE reads.
 */
using System;
using System.Windows.Forms;
using System.Net.Sockets;
using System.Text;
using System.IO;
using Borland.Delphi.Units;
namespace FpollExecute.Units
{
public sealed partial class FpollExecute
	{
	/// <summary>
	/// Waits while pumping Windows messages until the deadline passes (returns true) or MOTDEPASSE
	/// returns 255 (returns false). DISTRAVAUX retries the order on true and aborts the run on
	/// false.
	/// </summary>
	internal static bool ATTENDPARTAGE(int timeoutAtt)
	{
		bool result = default(bool);
		int tOutminutes = 0;
		byte modresult = 0;
		int TOtime = 0;
		int newTOtime = 0;
		int tOutsecondes = 0;
		string libelle = null;
		string libellecompteur = "";
		// A negative timeout becomes 0, so the loop ends on the first tick after the start time.
		if (timeoutAtt < 0)
			{
			timeoutAtt = 0;
			}
		// tOutminutes keeps the requested seconds before the 30-second cap, so the countdown text
		// can still show that maximum.
		tOutminutes = timeoutAtt;
		//repertoire distant Occupé , Attente reprise ..
		AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 40, "Répertoire distant Occupé", ""));
		if (timeoutAtt > 30)
			{
			timeoutAtt = 30;
			}
		// The deadline is in TickCount milliseconds. For example, a request of 45 is capped to 30
		// and gives now + 30000.
		TOtime = Environment.TickCount + (timeoutAtt * 1000);
		modresult = 0;
		if (progressBarCompteur != null)
			{
			progressBarCompteur.Value = 0;
			progressBarCompteur.Update();
			}
		do
			{
			// Message processing keeps the UI updating inside this busy-wait loop.
			System.Windows.Forms.Application.DoEvents();
			// modresult 1 means MOTDEPASSE returned 255 and modresult 2 means the deadline passed;
			// 0 keeps the loop running.
			if (MOTDEPASSE() == 255)
				{
				modresult = 1;
				}
			else
				{
				newTOtime = Environment.TickCount;
				if (newTOtime > TOtime)
					{
					modresult = 2;
					}
				else
					{
					if (PollPda)
						{
						SystemIdleTimerReset();
						}
					// The millisecond gap is turned into seconds before fz and the cast. For
					// example, 12500 ms left gives 12.5.
					tOutsecondes = (System.Int32)Borland.Delphi.Units.System.fz((TOtime - newTOtime) / 1000d);
					if (LabelCompteur != null && tOutsecondes > 0)
						{
						if (tOutminutes <= 30)
							{
							libelle = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 41, "Réessai dans % Sec", NT(tOutsecondes));
							}
						else
							{
							// Used only when more than 30 seconds were requested; the remaining
							// and maximum seconds reach IMSG as one argument split by a NUL
							// character.
							libelle = fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 42, "Réessai dans % Sec (Max=% Sec)", NT(tOutsecondes) + "\0" + NT(tOutminutes));
							}
						// libellecompteur holds the last text written, so the label is rewritten
						// and updated only when this check against it is nonzero.
						if (Borland.Delphi.Units.System.ha(libelle, libellecompteur) != 0)
							{
							LabelCompteur.Text = libelle;
							LabelCompteur.Update();
							libellecompteur = libelle;
							}
						}
					}
				}
			}
		while(modresult == 0);
		// The countdown label is cleared on either outcome.
		if (LabelCompteur != null)
			{
			LabelCompteur.Text = "";
			}
		if (modresult == 2)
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
	/// Rebases NomRepOrig onto NomRepHome. A path whose second character is ':' keeps everything
	/// after its first two characters, and a path starting with two backslashes keeps everything
	/// from its third backslash. Any other path, a NomRepOrig shorter than 2, or a zero ha check on
	/// NomRepHome returns NomRepOrig unchanged.
	/// </summary>
	internal static string CHANGEHOMEREP(string NomRepOrig, string NomRepHome)
	{
		string result = null;
		string Res = "";
		bool Trep = default(bool);
		int xx = 0;
		int lengnomrep = 0;
		int j = 0;
		Res = "";
		Trep = false;
		// A null NomRepOrig gives length 0, which skips both forms and returns null.
		lengnomrep = NomRepOrig!=null ? NomRepOrig.Length : 0;
		if (Borland.Delphi.Units.System.ha(NomRepHome, "") != 0 && lengnomrep >= 2)
			{
			if (NomRepOrig[1] == ':')
				{
				Trep = true;
				Res = NomRepHome;
				if (lengnomrep > 2)
					{
					// The loop index is 1-based, so starting at 3 copies from index 2 on. For
					// example, "C:\data" with home "H:\home" becomes "H:\home\data".
					j = 3;
					int _stop1 = lengnomrep;
					for (xx = j; xx <= _stop1; xx++)
						{
						Res = Res + Borland.Delphi.Units.System.hj(NomRepOrig[xx - 1]);
						}
					}
				}
			else
				{
				// This branch is reached only with a length of at least 2, so both index reads are
				// in range.
				if (NomRepOrig[0] == '\\' && NomRepOrig[1] == '\\')
					{
					Trep = true;
					Res = NomRepHome;
					if (lengnomrep > 2)
						{
						int nbs = 0;
						nbs = 0;
						int _stop2 = lengnomrep;
						for (xx = 1; xx <= _stop2; xx++)
							{
							if (NomRepOrig[xx - 1] == '\\')
								{
								nbs++;
								}
							// Characters from the third backslash onward are copied, which drops
							// the server name. For "\\srv\share", the result is home + "\share".
							if (nbs >= 3)
								{
								Res = Res + Borland.Delphi.Units.System.hj(NomRepOrig[xx - 1]);
								}
							}
						}
					}
				}
			}
		// A path that matched neither form comes back as given.
		if (!Trep)
			{
			Res = NomRepOrig;
			}
		result = Res;
		return result;
	}

	
	/// <summary>
	/// Runs nomscript from numdeb to numfin for station numstat and returns a status. 100 +
	/// lineferrretour means a line could not be read, and 200 + the LITORDRECHAMP code means a
	/// rejected line. 255 is an abort, 11 is three counted connection failures, and 50 means
	/// DISTPOLLING returned 0. Other values are the last order's code. When a copied or executed
	/// file's upper-cased name passes the ha check against "SCRIPT.AUT", the outer loop runs again
	/// on that script.
	/// </summary>
	internal static byte DISTRAVAUX(byte numstat, string nomscript, byte numdeb, byte numfin)
	{
		// PBUN is a local true constant, so comparing a flag with it just tests the flag.
		bool PBUN = true;
		byte result = 0;
		byte Tstat = 0;
		bool trep = default(bool);
		byte linsuiterr = 0;
		byte typeerr = 0;
		string nomdue = null;
		string nomfic = null;
		string postedescri = null;
		string postedistant = null;
		string nomficorig = null;
		string postedistantorig = null;
		// statuspersistant 1 lets the next remote order trigger DISTPOLLING when bResordreInitial
		// is set. 2 marks a dispatched remote order, so an 'F' exchange comes before the next
		// remote order and 'P' or 'S' is sent on exit.
		byte statuspersistant = 0;
		string Xnomscript = null;
		byte Retour = 0;
		byte RetourOp = 0;
		int i = 0;
		int Reslength = 0;
		char LaRes = '\0';
		char Xtypeordre = '\0';
		string ligneordre = null;
		byte LineDebutretour = 0;
		byte LineIferrretour = 0;
		int resordre = 0;
		byte lineferrretour = 0;
		char letypeordre = '\0';
		bool gpfin = false;
		byte numdejalu = 0;
		byte numretour = 0;
		byte nbtentative = 0;
		int taillefic = 0;
		int timeoutpartage = 0;
		string resordreLigneAlu = "";
		bool bResordrePresent = default(bool);
		bool bResordreInitial = default(bool);
		// bResordrePresent stays true until the first DISTPOLLING that returns neither 0 nor 255.
		// bResordreInitial is set again whenever a reconnect is needed, so the next remote order
		// polls afresh.
		bResordrePresent = true;
		Retour = 0;
		RetourOp = 0;
		LaRes = 'X';
		Xnomscript = "";
		DEJACOMMENCE = false;
		statuspersistant = 1;
		trep = false;
		// Pollcom.Ret in the POLLCOREPEXE folder is deleted before any pass.
		EFFACEUNFIC("Pollcom.Ret", POLLCOREPEXE());
		// Reslength counts the lines processed. -1 marks a failed ECRITRES, after which no further
		// records are attempted.
		Reslength = 0;
		numdejalu = 0;
		bResordreInitial = true;
		do
			{
			// On a chained pass, Xnomscript holds the SCRIPT.AUT path. numfin 0 never equals a
			// live line number, so the chained script runs until its own jumps end it.
			if (Borland.Delphi.Units.System.ha(Xnomscript, "") != 0)
				{
				nomscript = Xnomscript;
				numdeb = 0;
				numfin = 0;
				}
			if (bResordrePresent == PBUN)
				{
				// When RECHORDREDIESE is true, DISTPOLLING runs before any line. A result of 0
				// ends the run with 50, 255 aborts it, and any other result replaces numstat with
				// Tstat.
				if (RECHORDREDIESE(nomscript))
					{
					resordre = DISTPOLLING(numstat, ref Tstat, bResordrePresent);
					if (resordre != 255)
						{
						if (resordre == 0)
							{
							gpfin = true;
							resordre = 255;
							}
						else
							{
							numstat = Tstat;
							bResordrePresent = false;
							bResordreInitial = false;
							}
						}
					}
				else
					{
					// numstat here only has to differ from 255; the launcher clamps it to 1..251.
					resordre = numstat;
					}
				}
			else
				{
				resordre = numstat;
				}
			Xnomscript = "";
			if (resordre != 255)
				{
				if (numdeb == 0)
					{
					numdeb = 1;
					}
				// A header with the script name and line range is recorded before the Res records
				// of each pass.
				resordreLigneAlu = "Script=" + nomscript + "  deblig=" + NT(numdeb) + "  finlig=" + NT(numfin);
				if (Reslength >= 0)
					{
					if (!ECRITRES(resordreLigneAlu, numstat))
						{
						Reslength = (-1);
						}
					}
				numdejalu = numdeb;
				lineferrretour = 0;
				// Line loop: a next line of 0 or 254 ends it, and otherwise the parsed jump
				// targets choose the next line.
				while(numdejalu != 0 && numdejalu != 254)
					{
					PASSE = true;
					// When the line text fails the check below, lineferrretour set here becomes
					// Retour 100 + lineferrretour; the launcher shows messages for 101 and 102.
					ligneordre = LITORDRELIG(nomscript, numdejalu, ref lineferrretour);
					numretour = numdejalu;
					if (Reslength != (-1))
						{
						Reslength++;
						}
					if (Borland.Delphi.Units.System.ha(ligneordre, "") != 0)
						{
						Retour = LITORDRECHAMP(numstat, ligneordre, ref LineDebutretour, ref LineIferrretour, ref linsuiterr, ref letypeordre, ref typeerr, ref postedescri, ref nomfic, ref nomdue, ref postedistant);
						if (Retour != 0)
							{
							// Parse failures are offset by 200, which the launcher maps to
							// messages for 201 to 204, and they stop the line loop.
							Retour = (byte)(200 + Retour);
							numdejalu = 0;
							}
						else
							{
							// After a remote order has been dispatched, a further remote order
							// first gets an 'F' exchange in the retry loop, and the order itself
							// runs on the next pass.
							if (trep && statuspersistant == 2 && letypeordre != 'L')
								{
								Xtypeordre = 'F';
								}
							else
								{
								Xtypeordre = letypeordre;
								}
							if (letypeordre != 'L')
								{
								trep = true;
								}
							// i drives the retry loop: 100 repeats, 0 finishes the order and 255
							// aborts the run.
							i = 100;
							nbtentative = 0;
							// The originals are kept so each retry rebases from unmodified paths
							// rather than from an already rewritten one.
							nomficorig = nomfic;
							postedistantorig = postedistant;
							while(i == 100)
								{
								// Local orders run once without DISTCONNECT. typeerr 2 to 7
								// selects COPIEFIC in mode 0, RENOMMEFIC, EXECFIC, no operation,
								// EFFACEUNFIC, or COPIEFIC in mode 1.
								if (letypeordre == 'L')
									{
									AFFCOMPTEUR("", 0, 0);
									AFFINFOS(Pmsg14);
									DEJACOMMENCE = true;
									i = 0;
									taillefic = POLLCOTAILLEFIC(nomfic + "\\" + postedescri);
									// A negative size fails the order with 2, except for typeerr
									// 6, which counts as done with 0.
									if (taillefic >= 0)
										{
										switch(typeerr)
											{
											case 2 :
												RetourOp = COPIEFIC(postedescri, nomfic, nomdue, postedistant, 0, 2, false);
												break;
												
											case 3 :
												RetourOp = RENOMMEFIC(postedescri, nomfic, nomdue, 2);
												break;
												
											case 4 :
												// A zero-length file is not handed to EXECFIC and
												// yields 2.
												if (taillefic == 0)
													{
													RetourOp = 2;
													}
												else
													{
													RetourOp = EXECFIC(postedescri, nomfic, postedistant, nomdue, (-1));
													// A 255 from EXECFIC aborts the whole run.
													if (RetourOp == 255)
														{
														i = 255;
														}
													}
												break;
												
											case 5 :
												RetourOp = 0;
												break;
												
											case 6 :
												RetourOp = EFFACEUNFIC(postedescri, nomfic);
												break;
												
											case 7 :
												RetourOp = COPIEFIC(postedescri, nomfic, nomdue, postedistant, 1, 2, false);
												break;
												
											}
										}
									else
										{
										if (typeerr == 6)
											{
											RetourOp = 0;
											}
										else
											{
											RetourOp = 2;
											}
										}
									if (typeerr == 2 && Borland.Delphi.Units.System.ha(POLLUPCASESTR(nomdue), "SCRIPT.AUT") == 0)
										{
										Xnomscript = postedistant + "\\" + nomdue;
										}
									Retour = RetourOp;
									}
								else
									{
									if (statuspersistant == 1)
										{
										// A remote order polls again only when statuspersistant is
										// 1 and bResordreInitial is set. A result of 0 ends the
										// run with 50 and 255 aborts it.
										if (bResordreInitial == PBUN)
											{
											resordre = DISTPOLLING(numstat, ref Tstat, bResordrePresent);
											if (resordre != 255)
												{
												if (resordre == 0)
													{
													gpfin = true;
													resordre = 255;
													}
												else
													{
													// numstat takes Tstat only on the run's first
													// successful poll.
													if (bResordrePresent == PBUN)
														{
														numstat = Tstat;
														}
													bResordrePresent = false;
													bResordreInitial = false;
													}
												}
											}
										else
											{
											resordre = numstat;
											}
										}
									else
										{
										resordre = numstat;
										}
									if (resordre == 255)
										{
										i = 255;
										}
									else
										{
										// PASSE is cleared when the line's error-continuation
										// target is this same line.
										if (linsuiterr == numdejalu)
											{
											PASSE = false;
											}
										else
											{
											PASSE = true;
											}
										DEJACOMMENCE = true;
										i = 100;
										// Set before dispatch, so a later remote order is preceded
										// by 'F' and the exit sends 'P' or 'S'.
										statuspersistant = 2;
										if (Xtypeordre == 'F')
											{
											// After the 'F' exchange, Xtypeordre goes back to the
											// real order, which runs on the next pass. A result of
											// 1 or 4 forces a fresh poll first.
											RetourOp = DISTCONNECT(numstat, 'F', 0, "", "", "", "", ref timeoutpartage);
											Xtypeordre = letypeordre;
											if (RetourOp == 1 || RetourOp == 4)
												{
												statuspersistant = 1;
												bResordreInitial = true;
												}
											if (RetourOp == 255)
												{
												i = 255;
												}
											}
										else
											{
											if (Xtypeordre == 'I')
												{
												RetourOp = DISTCONNECT(numstat, 'I', 0, "", "", "", "", ref timeoutpartage);
												}
											else
												{
												// When the ha check on HomeRep is nonzero, typeerr
												// chooses which paths to rebase. 0, 1, 8 and 9
												// rebase nomfic for 'E' orders and postedistant
												// otherwise. 2, 4 and 7 rebase both, and 3, 5 and 6
												// rebase only nomfic.
												if (Borland.Delphi.Units.System.ha(HomeRep, "") != 0)
													{
													switch(typeerr)
														{
														case 0 :
														case 1 :
														case 8 :
														case 9 :
															if (letypeordre == 'E')
																{
																nomfic = CHANGEHOMEREP(nomficorig, HomeRep);
																}
															else
																{
																postedistant = CHANGEHOMEREP(postedistantorig, HomeRep);
																}
															break;
															
														case 2 :
														case 4 :
														case 7 :
															nomfic = CHANGEHOMEREP(nomficorig, HomeRep);
															postedistant = CHANGEHOMEREP(postedistantorig, HomeRep);
															break;
															
														case 3 :
														case 5 :
														case 6 :
															nomfic = CHANGEHOMEREP(nomficorig, HomeRep);
															break;
															
														}
													}
												RetourOp = DISTCONNECT(numstat, letypeordre, typeerr, postedescri, nomfic, nomdue, postedistant, ref timeoutpartage);
												// A result of 9 skips both the attempt count and the
												// SCRIPT.AUT check, while 1 and 11 count as failed
												// attempts.
												if (RetourOp != 9)
													{
													if (RetourOp == 1 || RetourOp == 11)
														{
														nbtentative++;
														}
													if (letypeordre == 'E' && typeerr == 0 && Borland.Delphi.Units.System.ha(POLLUPCASESTR(nomdue), "SCRIPT.AUT") == 0)
														{
														Xnomscript = postedistant + "\\" + nomdue;
														}
													}
												}
											i = 100;
											// 2, 10, 12 and 13 end the order with that code. 11,
											// 14 and 15 retry after an 'F' exchange, and 1 and 4
											// retry after a fresh poll. 9 closes Fsock, waits in
											// ATTENDPARTAGE with the timeout DISTCONNECT returned,
											// then retries or aborts. 255 aborts.
											switch(RetourOp)
												{
												case 2 :
												case 10 :
												case 12 :
												case 13 :
													Retour = RetourOp;
													i = 0;
													break;
													
												case 11 :
												case 14 :
												case 15 :
													Xtypeordre = 'F';
													break;
													
												case 1 :
												case 4 :
													Xtypeordre = 'I';
													bResordreInitial = true;
													statuspersistant = 1;
													break;
													
												case 9 :
													try
														{
														Fsock.Close();
														}
													catch ( System.Exception tmpException )
														{
														object e = tmpException is System.Runtime.CompilerServices.RuntimeWrappedException ? ( ( System.Runtime.CompilerServices.RuntimeWrappedException ) tmpException ).WrappedException : tmpException;
														Borland.Delphi.Units.System.fx = e;
														Borland.Delphi.Units.System.fx = null;
														}
													POLLCOBEEPFIN();
													if (ATTENDPARTAGE(timeoutpartage) == false)
														{
														RetourOp = 255;
														i = 255;
														}
													else
														{
														Xtypeordre = letypeordre;
														statuspersistant = 1;
														bResordreInitial = true;
														}
													break;
													
												case 255 :
													i = 255;
													break;
													
												}
											// The third counted failure stops retrying and reports
											// 11.
											if (nbtentative == 3 && i == 100)
												{
												i = 0;
												Retour = 11;
												}
											}
										}
									}
								}
							// An abort forces Retour to 255 whatever RetourOp held.
							if (i == 255)
								{
								Retour = 255;
								}
							// Reaching numfin ends the loop. Otherwise 0 and 10 jump to
							// LineDebutretour, 255 jumps to linsuiterr and resets statuspersistant
							// to 1, and any other code jumps to LineIferrretour.
							if (numdejalu == numfin)
								{
								numdejalu = 0;
								}
							else
								{
								switch (Retour)
									{
									case 0 :
									case 10 :
										numdejalu = LineDebutretour;
										break;
										
									case 255 :
										numdejalu = linsuiterr;
										statuspersistant = 1;
										break;
										
									default :
										numdejalu = LineIferrretour;
										break;
									}
								}
							}
						}
					else
						{
						Retour = (byte)(100 + lineferrretour);
						numdejalu = 0;
						}
					// Codes 100 to 254 come from read or parse failures and get a record with
					// placeholder fields.
					if (Retour >= 100 && Retour < 255)
						{
						if (Reslength >= 0)
							{
							resordreLigneAlu = "Res=" + NT(Retour) + "," + NT(numretour) + ",-,-,0,0,0";
							if (!ECRITRES(resordreLigneAlu, numstat))
								{
								Reslength = (-1);
								}
							}
						}
					else
						{
						// DEJACOMMENCE stays false only when DISTPOLLING stopped the run before
						// any order began. Then a Res=255 record is written and the line loop
						// ends.
						if (!DEJACOMMENCE)
							{
							if (Reslength >= 0)
								{
								resordreLigneAlu = "Res=255,0,-,-,0,0,0";
								if (!ECRITRES(resordreLigneAlu, numstat))
									{
									Reslength = (-1);
									}
								}
							numdejalu = 0;
							}
						else
							{
							// The type letter is 'L' for local orders, 'R' for 'E' orders with
							// typeerr below 2, 'D' for other 'E' orders and 'E' for 'R' orders.
							// Other order types reuse the previous letter, which starts as 'X'.
							switch(letypeordre)
								{
								case 'L' :
									LaRes = 'L';
									break;
								
								case 'E' :
									if (typeerr < 2)
										{
										LaRes = 'R';
										}
									else
										{
										LaRes = 'D';
										}
									break;
								
								default :
									if (letypeordre == 'R')
										{
										LaRes = 'E';
										}
									break;
								}
							if (Reslength >= 0)
								{
								//Res= resultat, lignecontenant l'ordre , type operation , code erreur , ligne fin de si(erreur) , ligne iferr , ligne suiterr 
								resordreLigneAlu = "Res=" + NT(Retour) + "," + NT(numretour) + "," + Borland.Delphi.Units.System.hj(LaRes) + "," + NT(typeerr) + "," + NT(LineDebutretour) + "," + NT(LineIferrretour) + "," + NT(linsuiterr);
								if (!ECRITRES(resordreLigneAlu, numstat))
									{
									Reslength = (-1);
									}
								}
							}
						}
					}
				// A chained script is dropped after an abort, after a 254 end, or when
				// POLLCOTAILLEFIC returns 0 or less for it. Otherwise the outer loop runs it.
				if (Borland.Delphi.Units.System.ha(Xnomscript, "") != 0)
					{
					if (Retour == 255 || numdejalu == 254)
						{
						Xnomscript = "";
						}
					else
						{
						if (POLLCOTAILLEFIC(Xnomscript) <= 0)
							{
							Xnomscript = "";
							}
						}
					}
				}
			else
				{
				// DISTPOLLING stopped the run before any line ran, so only a Res=255 record is
				// written.
				Xnomscript = "";
				statuspersistant = 1;
				Retour = 255;
				if (Reslength >= 0)
					{
					resordreLigneAlu = "Res=255,0,-,-,0,0,0";
					if (!ECRITRES(resordreLigneAlu, numstat))
						{
						Reslength = (-1);
						}
					}
				}
			}
		while(Borland.Delphi.Units.System.ha(Xnomscript, "") != 0);
		// When remote orders were dispatched, the closing DISTCONNECT sends 'P' if the line loop
		// ended at 0 and 'S' otherwise.
		if (statuspersistant == 2)
			{
			if (trep)
				{
				if (numdejalu == 0)
					{
					DISTCONNECT(numstat, 'P', 0, "", "", "", "", ref timeoutpartage);
					}
				else
					{
					DISTCONNECT(numstat, 'S', 0, "", "", "", "", ref timeoutpartage);
					}
				}
			}
		// A 0 from DISTPOLLING overrides any other status with 50.
		if (gpfin == PBUN)
			{
			Retour = 50;
			}
		result = Retour;
		return result;
	}

	
	/// <summary>
	/// Resets the shared stop flags and state, applies defaults to the arguments, stores them in
	/// static fields, and runs DISTRAVAUX. It then shows a message for the result, restores
	/// EditPasse and the progress bar, closes Fsock and beeps. DISTRAVAUX's status is returned
	/// unchanged.
	/// </summary>
	public static byte POLLCOLANCEMENTPROXY2(System.Windows.Forms.Label XlabelInfo, System.Windows.Forms.Label XlabelCompteur, System.Windows.Forms.ProgressBar XprogressbarCompteur, System.Windows.Forms.TextBox XeditPasse, string Xhost, int Xport, string Xlogin, string Xreptravail, string Xscript, byte Xnumdeb, byte Xnumfin, byte Xfuseau, byte Xnumstat, byte XproxyActif, string XproxyServeur, int XproxyPort, string XproxyLogin, string XproxyPasse, byte XproxyMode)
	{
		bool PBUN = true;
		byte result = 0;
		byte Retour = 0;
		bool needbeep = default(bool);
		PASSESECU = false;
		PASSE = true;
		HomeRep = "";
		T = false;
		Xstopdemande = false;
		StopDemande = false;
		StopManuel = false;
		LabelInfo = XlabelInfo;
		LabelCompteur = XlabelCompteur;
		progressBarCompteur = XprogressbarCompteur;
		progressbaretatorig = false;
		
		// The progress bar is hidden for the run, and its earlier visibility is restored at the
		// end.
		if (progressBarCompteur != null)
			{
			progressbaretatorig = progressBarCompteur.Visible;
			progressBarCompteur.Visible = false;
			progressbaretatcour = progressBarCompteur.Visible;
			}
		EditPasse = XeditPasse;
		editpasseactif = false;
		editpassesauve = "";
		// EditPasse's text is saved and put back on exit. A leading '!' with more text sets
		// PASSESECU and keeps only the rest, so "!abc" keeps "abc". A lone '!' leaves motpasseX
		// empty.
		if (EditPasse != null)
			{
			EditPasse.Visible = false;
			EditPasse.PasswordChar = '*';
			string rtpasse = EditPasse.Text;
			editpassesauve = rtpasse;
			EditPasse.Text = "";
			motpasseX = "";
			if (Borland.Delphi.Units.System.ha(rtpasse, "") != 0)
				{
				if (rtpasse[0] == '!')
					{
					if ((rtpasse?.Length ?? 0) > 1)
						{
						PASSESECU = true;
						int _stop1 = rtpasse!=null ? rtpasse.Length : 0;
						// The 1-based loop from 2 skips the '!' at index 0.
						for (int i = 2; i <= _stop1; i++)
							{
							motpasseX = motpasseX + Borland.Delphi.Units.System.hj(rtpasse[i - 1]);
							}
						}
					}
				else
					{
					motpasseX = rtpasse;
					}
				}
			motpasseX = POLLUPCASESTR(motpasseX);
			}
		else
			{
			motpasseX = "";
			}
		errbeep = false;
		TransPrec = (-1);
		if (Borland.Delphi.Units.System.ha(Xhost, "") == 0)
			{
			Xhost = "ppp_peer";
			}
		if (Borland.Delphi.Units.System.ha(Xlogin, "") == 0)
			{
			Xlogin = "Anonyme";
			}
		if (Borland.Delphi.Units.System.ha(Xscript, "") == 0)
			{
			Xscript = "X";
			}
		if (Xnumdeb <= 0)
			{
			Xnumdeb = 1;
			}
		if (Xnumstat == 0 || Xnumstat > 251)
			{
			Xnumstat = 251;
			}
		if (Xport <= 0)
			{
			Xport = 12345;
			}
		// Only Xfuseau 1 sets FuseauMajDateHeure to 1; any other value gives 0.
		if (Xfuseau != 1)
			{
			FuseauMajDateHeure = 0;
			}
		else
			{
			FuseauMajDateHeure = 1;
			}
		addrX = Xhost;
		portX = Xport;
		loginX = Xlogin;
		// The proxy port defaults to 1080, and the proxy is turned off when the server check is
		// zero. The mode is forced to 1 when both login and password checks are zero, and mode 1
		// clears both.
		if (XproxyPort <= 0)
			{
			XproxyPort = 1080;
			}
		if (Borland.Delphi.Units.System.ha(XproxyServeur, "") == 0)
			{
			XproxyActif = 0;
			}
		if (Borland.Delphi.Units.System.ha(XproxyLogin, "") == 0 && Borland.Delphi.Units.System.ha(XproxyPasse, "") == 0)
			{
			XproxyMode = 1;
			}
		if (XproxyMode == 1)
			{
			XproxyLogin = "";
			}
		if (XproxyMode == 1)
			{
			XproxyPasse = "";
			}
		if (XproxyActif == 1)
			{
			proxyActifX = true;
			}
		else
			{
			proxyActifX = false;
			}
		proxyaddrX = XproxyServeur;
		proxyportX = XproxyPort;
		proxyloginX = XproxyLogin;
		proxypasseX = XproxyPasse;
		proxymodeX = XproxyMode;
		AFFCOMPTEUR("", 0, 0);
		AFFINFOS("");
		// The working folder falls back to POLLCOREPEXE when its check is zero or TESTDIR rejects
		// it.
		Xreptravail = SUPSLASHFINAL(Xreptravail);
		if (Borland.Delphi.Units.System.ha(Xreptravail, "") != 0 && !TESTDIR(Xreptravail))
			{
			Xreptravail = "";
			}
		if (Borland.Delphi.Units.System.ha(Xreptravail, "") == 0)
			{
			Xreptravail = POLLCOREPEXE();
			}
		//sauvegarde le repertoire travail
		nomrepoll = Xreptravail;
		debDH = "";
		//Le time out attente une réponse
		timeoutrecoitvite = 6000;
		//Le time out attente d'une réponse exacte(aprés un NACK)
		timeoutNack = 3000;
		//Le time out attente d'un début de réponse ou d'une nouvelle demande
		timeoutrecoit = 8000;
		//Vidage du Buffer de reception du Scoket TCP
		Fbufferreadnbcar = 0;
		POLLILANGMSG();
		Retour = DISTRAVAUX(Xnumstat, Xscript, Xnumdeb, Xnumfin);
		AFFCOMPTEUR("", 0, 0);
		needbeep = PBUN;
		// Codes 102, 101 and 201 to 204 get a message and keep needbeep, so POLLCOBEEPERR sounds.
		// Any other code clears needbeep and leaves errbeep as the run set it, and every code
		// except 50 also clears the info line.
		if (Retour == 102)
			{
			AFFINFOS("Script introuvable");
			}
		else
			{
			if (Retour == 101)
				{
				AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 101, "No de ligne introuvable dans le Script", ""));
				}
			else
				{
				if (Retour == 201)
					{
					AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 102, "Err de syntaxe dans une ligne du script", ""));
					}
				else
					{
					if (Retour == 202)
						{
						AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 103, "Ordre ou Commande inconnu dans une ligne du script", ""));
						}
					else
						{
						if (Retour == 203)
							{
							AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 104, "Err de Format dans une ligne du script", ""));
							}
						else
							{
							if (Retour == 204)
								{
								AFFINFOS(fChoixLangue.Units.fChoixLangue.IMSG("FPollExecute", 105, "Opération impossible dans une ligne du script", ""));
								}
							else
								{
								if (Retour != 50)
									{
									AFFINFOS("");
									}
								needbeep = false;
								}
							}
						}
					}
				}
			}
		if (needbeep == PBUN)
			{
			errbeep = true;
			}
		editpasseactif = false;
		if (EditPasse != null)
			{
			EditPasse.Visible = false;
			EditPasse.Text = editpassesauve;
			}
		// Fsock is closed after every run, and a failure is swallowed.
		try
			{
			Fsock.Close();
			}
		catch (System.Exception tmpException)
			{
			object e = tmpException is System.Runtime.CompilerServices.RuntimeWrappedException ? ( ( System.Runtime.CompilerServices.RuntimeWrappedException ) tmpException ).WrappedException : tmpException;
			Borland.Delphi.Units.System.fx = e;
			Borland.Delphi.Units.System.fx = null;
			}
		// 255 or a manual stop shows Pmsg0, and other codes below 50 show Pmsg15. Codes of 50 and
		// above keep the message shown earlier.
		Xstopdemande = StopManuel;
		if (Retour == 255 || StopManuel == PBUN)
			{
			AFFINFOS(Pmsg0);
			}
		else
			{
			if (Retour < 50)
				{
				AFFINFOS(Pmsg15);
				}
			}
		if (errbeep == PBUN)
			{
			POLLCOBEEPERR();
			}
		else
			{
			POLLCOBEEPFIN();
			}
		if (progressBarCompteur != null)
			{
			progressBarCompteur.Visible = progressbaretatorig;
			}
		result = Retour;
		return result;
	}

	
	/// <summary>
	/// Fills a 260-character buffer through SystemParametersInfoW, with oem choosing one of two
	/// action codes. A false return or any exception yields "".
	/// </summary>
	internal static string SYSTEMINFO(bool oem)
	{
		bool PBUN = true;
		string result = null;
		StringBuilder scanner = null;
		string rt = "";
		try
			{
			scanner = new StringBuilder(260);
			if (oem == PBUN)
				{
				if (SystemParametersInfoW(258, scanner.Capacity, scanner, 0))
					{
					rt = scanner.ToString();
					}
				}
			else
				{
				if (SystemParametersInfoW(257, scanner.Capacity, scanner, 0))
					{
					rt = scanner.ToString();
					}
				}
			}
		catch (System.Exception tmpException)
			{
			object e = tmpException is System.Runtime.CompilerServices.RuntimeWrappedException ? ( ( System.Runtime.CompilerServices.RuntimeWrappedException ) tmpException ).WrappedException : tmpException;
			Borland.Delphi.Units.System.fx = e;
			Borland.Delphi.Units.System.fx = null;
			}
		result = rt;
		return result;
	}

	
	/// <summary>
	/// Returns 6 when the upper-cased SYSTEMINFO(true) text contains either of the first two
	/// strings and one of the three model strings; otherwise it returns 0.
	/// </summary>
	internal static ushort MOTOROLATEST()
	{
		bool PBUN = true;
		ushort result = 0;
		string syst1 = null;
		syst1 = SYSTEMINFO(PBUN);
		syst1 = syst1.ToUpper();
		if (Borland.Delphi.Units.System.Pos("MOTOROLA", syst1) > 0 || Borland.Delphi.Units.System.Pos("SYMBOL", syst1) > 0)
			{
			if (Borland.Delphi.Units.System.Pos("MC3000", syst1) > 0)
				{
				result = 6;
				}
			else
				{
				if (Borland.Delphi.Units.System.Pos("MC9090", syst1) > 0)
					{
					result = 6;
					}
				else
					{
					if (Borland.Delphi.Units.System.Pos("WT4090", syst1) > 0)
						{
						result = 6;
						}
					}
				}
			}
		return result;
	}

	
	/// <summary>
	/// Returns 3 only when the library file exists and the serial read through
	/// DAT_GetDeviceSerialNumber starts with "P0" but not "P09". An exception sets the serial to ""
	/// and so gives 0.
	/// </summary>
	internal static ushort DATALOGICTEST()
	{
		StringBuilder scanner = null;
		ushort result = 0;
		if (File.Exists("\\Windows\\Dl_Api.dll"))
			{
			string syst1 = null;
			try
				{
				scanner = new StringBuilder(100);
				DAT_GetDeviceSerialNumber(scanner, scanner.Capacity);
				syst1 = scanner.ToString();
				Borland.Delphi.TObjectHelper.Free(scanner);
				}
			catch (System.Exception tmpException)
				{
				object e = tmpException is System.Runtime.CompilerServices.RuntimeWrappedException ? ( ( System.Runtime.CompilerServices.RuntimeWrappedException ) tmpException ).WrappedException : tmpException;
				Borland.Delphi.Units.System.fx = e;
				syst1 = "";
				Borland.Delphi.Units.System.fx = null;
				}
			if (Borland.Delphi.Units.System.Pos("P0", syst1) == 1 && Borland.Delphi.Units.System.Pos("P09", syst1) != 1)
				{
				result = 3;
				}
			}
		return result;
	}

	
	/// <summary>
	/// Sets the module defaults. PollPda follows whether \Windows\Coredll.dll exists, and only then
	/// are the device checks run, the second only when the first returns 0.
	/// </summary>
	internal static void INITUNIT()
	{
		bool PBUN = true;
		INITTABUPCHAR();
		modef = 0;
		PollCryptMode = 3;
		if (! File.Exists("\\Windows\\Coredll.dll"))
			{
			PollPda = false;
			}
		else
			{
			PollPda = true;
			}
		POLLCOBEEPMASQUE(15);
		POLLCOPARAMETRESMASQUE(63);
		POLLCOSIPINIT();
		FuseauMajDateHeure = 0;
		nomrepoll = POLLCOREPEXE();
		PollConstructeur = 0;
		PollModele = 0;
		PollBordure = 1;
		PollNumStatMaxi = 251;
		PollNboctdatas = 1000;
		PollGuid = POLLGUIDLIT();
		PollTypeFen = 2;
		debDHfige = "";
		if (PollPda == PBUN)
			{
			PollConstructeur = DATALOGICTEST();
			if (PollConstructeur == 0)
				{
				PollConstructeur = MOTOROLATEST();
				}
			}
	}

	public static void iq()
	{
		INITUNIT();
	}

}
}
