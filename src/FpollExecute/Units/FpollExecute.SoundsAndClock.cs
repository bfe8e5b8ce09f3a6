/*
 * Sound, clock and small system helpers, all static and driven by shared static fields of
 * FpollExecute. Four beep events (start, intermediate, end, error) are each gated by a bit of
 * PollBeepMasque. PollConstructeur routes each one to a DAT beeper, to a Motorola beeper fed a raw
 * byte buffer, or to a WAV taken first from an embedded resource and then from disk. Date and time
 * digits from the receive buffer bufrxd are validated and, only when PollPda is set, written to
 * the local clock, optionally after forcing the Romance time zone. MOTDEPASSE is a polled state
 * machine over the stop flags and the EditPasse box, and the last helpers delete a file or ensure
 * a directory exists.
 */
using System.Text;
using System.Reflection;
using System.IO;
using Borland.Delphi;
using System;
using System.Windows.Forms;
namespace FpollExecute.Units
{
	public sealed partial class FpollExecute
	{
		/// <summary>
		/// Plays a WAV file and returns true when the play call reports success. It returns false
		/// when the file-name check fails, the play call fails or anything throws. The asynchronous
		/// flag values differ from the synchronous ones by the low bit 1, and the values used when
		/// SonParDefaut is false add bit 2, so the four cases map to 0x20000, 0x20001, 0x20002 and
		/// 0x20003.
		/// </summary>
		internal static bool POLLCOPLAYWAVFIC(string NomRepWav, string NomFicWav, bool Asynchrone, bool SonParDefaut)
		{
			bool vrai=false;
			bool ok=false;
			bool resultat=false;
			byte[] nomOctets=null;
			vrai = true;
			ok = true;
			
			// A directory that does not hold a file of positive size is discarded, so the search
			// below runs in this order: nomrepoll, then \Windows, then the executable's directory,
			// and the first that holds the file wins. If none has it, the directory stays cleared
			// and the path becomes a bare backslash plus the file name.
			if (
			    (Borland.Delphi.Units.System.ha(NomRepWav, "") != 0) &&
			    (POLLCOTAILLEFIC(NomRepWav + "\\" + NomFicWav) <= 0))
				NomRepWav = "";
			if (Borland.Delphi.Units.System.ha(NomRepWav, "") == 0)
			{
				if (POLLCOTAILLEFIC(FpollExecute.nomrepoll + "\\" + NomFicWav) > 0)
				{
					NomRepWav = FpollExecute.nomrepoll;
				}
				else
				{
					if (POLLCOTAILLEFIC("\\Windows\\" + NomFicWav) > 0)
					{
						NomRepWav = "\\Windows";
					}
					else
					{
						if (POLLCOTAILLEFIC(POLLCOREPEXE() + "\\" + NomFicWav) > 0)
						{
							NomRepWav = POLLCOREPEXE();
						}
					}
				}
			}
			// The directory goes through SUPSLASHFINAL before a single backslash and the file name
			// are appended below.
			NomRepWav = SUPSLASHFINAL(NomRepWav);
			if (Borland.Delphi.Units.System.ha(NomFicWav, "") == 0)
				ok = false;
			if (ok == true)
			{
				string chemin;
				chemin = NomRepWav + "\\" + NomFicWav;
				try
				{
					// On PollPda the path goes to PlaySoundW as a string; otherwise it is encoded
					// to ASCII bytes for PlaySoundPC, so any non-ASCII character in the path turns
					// into '?'.
					if (FpollExecute.PollPda == vrai)
					{
						if (!Asynchrone)
						{
							// Pumping messages before and after a synchronous play lets pending UI
							// work run around the blocking call; the asynchronous branches skip
							// it.
							Application.DoEvents();
							if (SonParDefaut == vrai)
							{
								ok = FpollExecute.PlaySoundW(chemin, IntPtr.Zero, 0x20000);
							}
							else
							{
								ok = FpollExecute.PlaySoundW(chemin, IntPtr.Zero, 0x20002);
							}
							Application.DoEvents();
						}
						else
						{
							if (SonParDefaut == vrai)
							{
								ok = FpollExecute.PlaySoundW(chemin, IntPtr.Zero, 0x20001);
							}
							else
							{
								ok = FpollExecute.PlaySoundW(chemin, IntPtr.Zero, 0x20003);
							}
						}
					}
					else
					{
						nomOctets = Encoding.ASCII.GetBytes(chemin);
						if (!Asynchrone)
						{
							Application.DoEvents();
							if (SonParDefaut == vrai)
							{
								ok = FpollExecute.PlaySoundPC(nomOctets, 0x20000);
							}
							else
							{
								ok = FpollExecute.PlaySoundPC(nomOctets, 0x20002);
							}
							Application.DoEvents();
						}
						else
						{
							if (SonParDefaut == vrai)
							{
								ok = FpollExecute.PlaySoundPC(nomOctets, 0x20001);
							}
							else
							{
								ok = FpollExecute.PlaySoundPC(nomOctets, 0x20003);
							}
						}
						nomOctets = null;
					}
				}
				catch (Exception)
				{
					ok = false;
				}
			}
			resultat = ok;
			return resultat;
		}
		/// <summary>
		/// Loads the named manifest resource of the running assembly into memory and hands the
		/// bytes to POLLCOEXECWAVMEM. A missing resource gives a null stream, the resulting
		/// exception is swallowed and false is returned, which is what makes the beep methods fall
		/// back to POLLCOPLAYWAVFIC.
		/// </summary>
		internal static bool POLLCOPLAYWAVMEM(string NomWav, bool Asynchrone)
		{
			bool resultat=false;
			System.IO.Stream flux;
			resultat = false;
			byte[] donnees=null;
			
			try
			{
				flux = Assembly.GetExecutingAssembly().GetManifestResourceStream(NomWav);
				donnees = new byte[(int) flux.Length];
				flux.Read(donnees, 0, (int) flux.Length);
				flux.Close();
				resultat = POLLCOEXECWAVMEM(donnees, Asynchrone);
			}
			catch (Exception)
			{
			}
			donnees = null;
			return resultat;
		}
		/// <summary>
		/// Plays a fixed pattern on the DAT beeper. Type 1 is one call, type 2 is four calls with
		/// the second argument rising from 1000 to 1600, type 3 is two calls, type 4 is the type 2
		/// steps in reverse, and any other value is one call. Exceptions are swallowed so a failing
		/// beeper never stops the caller.
		/// </summary>
		internal static void POLLCODATBEEP(byte typeBeep)
		{
			try
			{
				switch(typeBeep)
				{
					case 1:
						FpollExecute.DAT_SoundBeeper(200, 100, false,false);
						break;
					case 2:
						FpollExecute.DAT_SoundBeeper(100, 1000, false,false);
						FpollExecute.DAT_SoundBeeper(100, 1200, false,false);
						FpollExecute.DAT_SoundBeeper(100, 1400, false,false);
						FpollExecute.DAT_SoundBeeper(100, 1600, false,false);
						break;
					case 3:
						FpollExecute.DAT_SoundBeeper(150, 2200, false,false);
						FpollExecute.DAT_SoundBeeper(200, 2100, false,false);
						break;
					case 4:
						FpollExecute.DAT_SoundBeeper(100, 1600, false,false);
						FpollExecute.DAT_SoundBeeper(100, 1400, false,false);
						FpollExecute.DAT_SoundBeeper(100, 1200, false,false);
						FpollExecute.DAT_SoundBeeper(100, 1000, false,false);
						break;
					default:
						FpollExecute.DAT_SoundBeeper(200, 2000, false,false);
						break;
				}
			}
			catch (Exception)
			{
			}
		}
		/// <summary>
		/// Returns the four bytes of valeur in the platform byte order given by BitConverter; for
		/// example 0x01020304 gives 04 03 02 01 on a little-endian machine. The result is always a
		/// zero-filled 4-byte array, and RetOk is true only when the copy succeeded.
		/// </summary>
		internal static byte[] UINT32TOBYTES4(uint valeur, ref bool RetOk)
		{
			RetOk = false;
			int index=0;
			int taille=0;
			byte[] resultat=null, octets=null, source=null;
			octets = new byte[4];
			index = 0;
			do
			{
				octets[index] = 0;
				index ++;
			} while(!(index == 4));
			try
			{
				source = BitConverter.GetBytes(valeur);
				taille = ((source != null) ? source.Length : 0);
				if ((taille > 0) && (taille <= 4))
				{
					try
					{
						Buffer.BlockCopy(source, 0, octets, 0, taille);
						RetOk = true;
					}
					catch (Exception)
					{
					}
				}
			}
			catch (Exception)
			{
			}
			resultat = octets;
			return resultat;
		}
		/// <summary>
		/// Writes valeur as four bytes into infos at Offset and returns true only when the write
		/// happened. Null infos, a negative Offset or Offset + 4 past the end leave infos unchanged
		/// and return false. With a 528-byte array, Offset 524 fits (528 &lt;= 528) while 525 does
		/// not.
		/// </summary>
		internal static bool AFFECTEUINT32BYTES(ref byte[] infos, uint valeur, int Offset)
		{
			bool ok=false;
			bool resultat=false;
			bool conversionOk=false;
			byte[] octets=null;
			ok = false;
			if ((infos != null) && (Offset >= 0))
			{
				resultat = ((Offset + 4) <= ((infos != null) ? infos.Length : 0));
				if (resultat)
				{
					octets = FpollExecute.UINT32TOBYTES4(valeur, ref conversionOk);
					if (conversionOk)
					{
						if (((octets != null) ? octets.Length : 0) == 4)
						{
							try
							{
								//BlockCopy(src, srcOffset, dest, destOffset, count)
								Buffer.BlockCopy(octets, 0, infos, Offset, 4);
								ok = true;
							}
							catch (Exception)
							{
							}
						}
					}
				}
			}
			resultat = ok;
			return resultat;
		}
		/// <summary>
		/// Builds a 528-byte zeroed buffer holding Duree at byte 520 and Frequence at byte 524,
		/// then calls MOTOROLA_AUDIO_PlayBeeper. Nothing happens unless both values are positive.
		/// </summary>
		internal static void MOTOROLA_SoundBeeper(int Duree, int Frequence)
		{
			uint erreur=0;
			int fin=0, essais=0, index=0;
			byte[] infoAudio=null;
			if ((Duree > 0) && (Frequence > 0))
			{
				infoAudio = new byte[528];
				fin = ((infoAudio != null) ? infoAudio.Length : 0) - 1;
				index = 0;
				if (fin >= index)
				{
					fin ++;
					do
					{
						infoAudio[index] = 0;
						index ++;
					} while(!(index == fin));
				}
				FpollExecute.AFFECTEUINT32BYTES(ref infoAudio, (uint) Duree, 520);
				FpollExecute.AFFECTEUINT32BYTES(ref infoAudio, (uint) Frequence, 524);
				// Only the one error code compared below counts down a retry, so there are at most
				// five calls. Success, an exception (mapped to 9999) or any other error ends the
				// loop at once, and the outcome is never reported.
				essais = 5;
				do
				{
					try
					{
						erreur = FpollExecute.MOTOROLA_AUDIO_PlayBeeper(infoAudio);
					}
					catch (Exception)
					{
						erreur = 9999;
					}
					if (erreur != 0)
					{
						if (erreur == 2684354566u)
						{
							essais--;
						}
						else
						{
							essais = 0;
						}
					}
					else
					{
						essais = 0;
					}
				} while(!(essais <= 0));
			}
		}
		/// <summary>
		/// Uses the same pattern numbers as POLLCODATBEEP, but types 2 and 4 play two shorter tones
		/// instead of four.
		/// </summary>
		internal static void POLLCOMOTOROLABEEP(byte typeBeep)
		{
			switch(typeBeep)
			{
				case 1:
					FpollExecute.MOTOROLA_SoundBeeper(200, 100);
					break;
				case 2:
					FpollExecute.MOTOROLA_SoundBeeper(50, 1400);
					FpollExecute.MOTOROLA_SoundBeeper(50, 1600);
					break;
				case 3:
					FpollExecute.MOTOROLA_SoundBeeper(60, 2200);
					FpollExecute.MOTOROLA_SoundBeeper(200, 2100);
					break;
				case 4:
					FpollExecute.MOTOROLA_SoundBeeper(70, 1600);
					FpollExecute.MOTOROLA_SoundBeeper(50, 1400);
					break;
				default:
					FpollExecute.MOTOROLA_SoundBeeper(200, 2000);
					break;
			}
		}
		
		/// <summary>
		/// Start beep, enabled by bit 1 of PollBeepMasque. Manufacturer 3 uses the DAT beeper, 6
		/// the Motorola beeper, and any other value the WAV, trying the embedded resource before
		/// the file search; playback is synchronous.
		/// </summary>
		internal static void POLLCOBEEPDEBUT()
		{
			if ((FpollExecute.PollBeepMasque & 1) != 0)
			{
				if (FpollExecute.PollConstructeur == 3)
				{
					FpollExecute.POLLCODATBEEP(2);
				}
				else
				{
					if (FpollExecute.PollConstructeur == 6)
					{
						FpollExecute.POLLCOMOTOROLABEEP(2);
					}
					else
					{
						if (!POLLCOPLAYWAVMEM("BEEPDEBUT.wav", false))
							POLLCOPLAYWAVFIC("", "BEEPDEBUT.wav", false, false);
					}
				}
			}
		}
		/// <summary>
		/// Intermediate beep, enabled by bit 2 and routed the same way as POLLCOBEEPDEBUT, with
		/// pattern 3.
		/// </summary>
		internal static void POLLCOBEEPINTER()
		{
			if ((FpollExecute.PollBeepMasque & 2) != 0)
			{
				if (FpollExecute.PollConstructeur == 3)
				{
					FpollExecute.POLLCODATBEEP(3);
				}
				else
				{
					if (FpollExecute.PollConstructeur == 6)
					{
						FpollExecute.POLLCOMOTOROLABEEP(3);
					}
					else
					{
						if (!POLLCOPLAYWAVMEM("BEEPINTER.wav", false))
							POLLCOPLAYWAVFIC("", "BEEPINTER.wav", false, false);
					}
				}
			}
		}
		/// <summary>
		/// End beep, enabled by bit 4 and routed the same way, with pattern 4.
		/// </summary>
		internal static void POLLCOBEEPFIN()
		{
			if ((FpollExecute.PollBeepMasque & 4) != 0)
			{
				if (FpollExecute.PollConstructeur == 3)
				{
					FpollExecute.POLLCODATBEEP(4);
				}
				else
				{
					if (FpollExecute.PollConstructeur == 6)
					{
						FpollExecute.POLLCOMOTOROLABEEP(4);
					}
					else
					{
						if (!POLLCOPLAYWAVMEM("BEEPFIN.wav", false))
							POLLCOPLAYWAVFIC("", "BEEPFIN.wav", false, false);
					}
				}
			}
		}
		/// <summary>
		/// Error beep, enabled by bit 8 and using pattern 1. Unlike the other three, its WAV plays
		/// asynchronously, so the caller does not wait for it.
		/// </summary>
		internal static void POLLCOBEEPERR()
		{
			if ((FpollExecute.PollBeepMasque & 8) != 0)
			{
				if (FpollExecute.PollConstructeur == 3)
				{
					FpollExecute.POLLCODATBEEP(1);
				}
				else
				{
					if (FpollExecute.PollConstructeur == 6)
					{
						FpollExecute.POLLCOMOTOROLABEEP(1);
					}
					else
					{
						if (!POLLCOPLAYWAVMEM("BEEPERR.wav", true))
							POLLCOPLAYWAVFIC("", "BEEPERR.wav", true, false);
					}
				}
			}
		}
		/// <summary>
		/// Sets PollBeepMasque and returns the mask now in force. 0xff reads the current mask
		/// without changing it, so 0xff itself can never be stored through this call.
		/// </summary>
		public static byte POLLCOBEEPMASQUE(byte MasqueBeep)
		{
			if (MasqueBeep != 0xff)
				FpollExecute.PollBeepMasque = MasqueBeep;
			byte resultat;
			resultat = FpollExecute.PollBeepMasque;
			return resultat;
		}
		/// <summary>
		/// Applies the same read-or-set rule as POLLCOBEEPMASQUE to PollParametresMasque.
		/// </summary>
		public static byte POLLCOPARAMETRESMASQUE(byte MasqueParametres)
		{
			if (MasqueParametres != 0xff)
				FpollExecute.PollParametresMasque = MasqueParametres;
			byte resultat;
			resultat = FpollExecute.PollParametresMasque;
			return resultat;
		}
		/// <summary>
		/// Steps from 1980 by four and returns true only when ssaa equals one of those years. 2024
		/// matches on the twelfth step; 2023 stops at 2024 and gives false. For 1980 or any earlier
		/// year the loop ends after its first step, and only 1980 itself gives true.
		/// </summary>
		internal static bool ANBISEXTILE(ushort ssaa)
		{
			ushort annee=0;
			bool bissextile=false;
			bool resultat=false;
			annee = 1976;
			bissextile = false;
			do
			{
				annee += 4;
				if (annee == ssaa)
				{
					bissextile = true;
				}
			} while(!(annee >= ssaa));
			resultat = bissextile;
			return resultat;
		}
		/// <summary>
		/// Validates a six-digit DDMMYY date and, when PollPda is set, writes it into the local
		/// clock while keeping the current time of day. Return codes: 0 done, 1 wrong length or a
		/// non-digit, 2 month outside 1 to 12, 3 day outside the month, 4 reading the clock failed,
		/// 5 setting it failed. On other platforms it only validates.
		/// </summary>
		internal static byte CHGTDATE(AnsiString datex)
		{
			byte erreur=0;
			byte fin=0, index=0;
			ushort annee=0;
			byte resultat=0;
			ushort mois=0;
			ushort jour=0;
			ushort nbJours=31;
			PollSystemTime heureSysteme=new PollSystemTime();
			erreur = 0;
			nbJours = 31;
			mois = 1;
			jour = 1;
			annee = 1980;
			//test de validité
			byte[] donnees = datex.Data;
			if (((donnees != null) ? donnees.Length : 0) != 6)
				erreur = 1;
			if (erreur == 0)
			{
				index = 1;
				donnees = datex.Data;
				fin = (byte) ((donnees != null) ? donnees.Length : 0);
				// The loop uses a 1-based index and checks each byte against the ASCII digit range
				// 48 to 57.
				if (fin >= index)
				{
					fin = (byte) (fin + 1);
					do
					{
						byte caractere = datex.Data[index - 1];
						if ((caractere < 48) || (caractere >= 58))
							erreur = 1;
						index = (byte) (index + 1);
					} while(!(index == fin));
				}
			}
			if (erreur == 0)
			{
				annee = (ushort) ((datex.Data[4] - 48) * 10 + (datex.Data[5] - 48));
				// Two-digit years pivot at 80: "85" gives 1985 and "24" gives 2024, so accepted
				// years run from 1980 to 2079.
				if (annee >= 80)
					annee = (ushort) (1900 + annee);
				else
					annee = (ushort) (2000 + annee);
				jour = (ushort) ((datex.Data[0] - 48) * 10 + (datex.Data[1] - 48));
				mois = (ushort) ((datex.Data[2] - 48) * 10 + (datex.Data[3] - 48));
				if ((mois == 0) || (mois > 12))
				{
					erreur = 2;
				}
				else
				{
					switch(mois)
					{
						case 1:
						case 3:
						case 5:
						case 7:
						case 8:
						case 10:
						case 12:
							nbJours = 31;
							break;
						case 2:
							if (ANBISEXTILE(annee))
								nbJours = 29;
							else
								nbJours = 28;
							break;
						case 4:
						case 6:
						case 9:
						case 11:
							nbJours = 30;
							break;
						case 0:
							break;
					}
					// For example "290224" gives day 29, month 2 and year 2024, a leap year per
					// ANBISEXTILE, so it passes; "290223" allows only 28 days and gives error 3.
					if ((jour == 0) || (jour > nbJours))
						erreur = 3;
				}
			}
			if ((erreur == 0) && (FpollExecute.PollPda == true))
			{
				try
				{
					if ((int) FpollExecute.GetLocalTime(ref heureSysteme) == 0)
						erreur = 4;
				}
				catch (Exception)
				{
					erreur = 4;
				}
				if (erreur == 0)
				{
					heureSysteme.wYear = annee;
					heureSysteme.wMonth = mois;
					heureSysteme.wDay = jour;
					try
					{
						if ((int) FpollExecute.SetLocalTime(ref heureSysteme) == 0)
							erreur = 5;
					}
					catch (Exception)
					{
						erreur = 5;
					}
				}
			}
			resultat = erreur;
			return resultat;
		}
		/// <summary>
		/// Validates a six-digit HHMMSS time and, when PollPda is set, writes it into the local
		/// clock. Return codes: 0 done, 1 wrong length or a non-digit, 2 hour above 23, 3 minute
		/// above 59, 4 second above 59, 5 reading the clock failed, 6 setting it failed.
		/// </summary>
		internal static byte CHGTHEURE(AnsiString heurex)
		{
			byte erreur=0;
			byte fin=0, index=0;
			ushort heure=0;
			byte resultat=0;
			ushort minute=0;
			ushort seconde=0;
			PollSystemTime heureSysteme=new PollSystemTime();
			//test de validité
			erreur = 0;
			byte[] donnees = heurex.Data;
			if (((donnees != null) ? donnees.Length : 0) != 6)
				erreur = 1;
			if (erreur == 0)
			{
				index = 1;
				donnees = heurex.Data;
				fin = (byte) ((donnees != null) ? donnees.Length : 0);
				if (fin >= index)
				{
					fin = (byte) (fin + 1);
					do
					{
						byte caractere = heurex.Data[index - 1];
						if ((caractere < 48) || (caractere >= 58))
							erreur = 1;
						index = (byte) (index + 1);
					} while(!(index == fin));
				}
			}
			if (erreur == 0)
			{
				heure = (ushort) ((heurex.Data[0] - 48) * 10 + (heurex.Data[1] - 48));
				minute = (ushort) ((heurex.Data[2] - 48) * 10 + (heurex.Data[3] - 48));
				seconde = (ushort) ((heurex.Data[4] - 48) * 10 + (heurex.Data[5] - 48));
				if (heure > 23)
				{
					erreur = 2;
				}
				else
				{
					if (minute > 59)
					{
						erreur = 3;
					}
					else
					{
						if (seconde > 59)
							erreur = 4;
					}
				}
			}
			// The current local time is read first so that its date fields are kept when only the
			// time is written back.
			if ((erreur == 0) && (FpollExecute.PollPda == true))
			{
				try
				{
					//recupere la date complete que l'on remet
					if ((int) FpollExecute.GetLocalTime(ref heureSysteme) == 0)
						erreur = 5;
				}
				catch (Exception)
				{
					erreur = 5;
				}
				if (erreur == 0)
				{
					heureSysteme.wHour = heure;
					heureSysteme.wMinute = minute;
					heureSysteme.wSecond = seconde;
					// Milliseconds are forced to 500 rather than kept, so every time set through
					// here lands mid-second.
					heureSysteme.wMilliseconds = 500;
					try
					{
						if ((int) FpollExecute.SetLocalTime(ref heureSysteme) == 0)
							erreur = 6;
					}
					catch (Exception)
					{
						erreur = 6;
					}
				}
			}
			resultat = erreur;
			return resultat;
		}
		/// <summary>
		/// When PollPda is false it changes nothing and returns true, and it also returns true when
		/// the current standard zone name already contains ROMANCE. Otherwise it writes a zone one
		/// hour east of UTC and returns true only when every step succeeded.
		/// </summary>
		internal static bool FORCEUTCGMTPARIS()
		{
			bool vrai=false;
			bool ok=false;
			byte[] tzi=null;
			bool resultat=false;
			int biais=0;
			byte[] octets=null;
			string nomStandard="";
			string nomEte="";
			PollSystemTime dateHiver=new PollSystemTime(), dateEte=new PollSystemTime(), heureLocale=new PollSystemTime();
			vrai = true;
			if (FpollExecute.PollPda == false)
			{
				resultat = true;
			}
			else
			{
				int biaisStandard=0, biaisEte=0;
				octets = new byte[172];
				FpollExecute.GetTimeZoneInformation(octets);
				// StandardName takes 64 bytes, 32 UTF-16 characters, from offset 4 of the
				// structure read back.
				nomStandard = Encoding.Unicode.GetString(octets, 4, 64);
				nomStandard = POLLUPCASESTR(nomStandard);
				if (Borland.Delphi.Units.System.Pos("ROMANCE", nomStandard) > 0)
				{
					//déjà en ROMANCE
					resultat = true;
				}
				else
				{
					ok = false;
					// The bias is UTC minus local time in minutes, so -60 means one hour ahead of
					// UTC; the daylight bias of -60 adds another hour in summer.
					biais = -60;
					//en minutes
					nomStandard = "Romance Standard Time\0";
					dateHiver.wYear = 0;
					dateHiver.wMonth = 10;
					dateHiver.wDayOfWeek = 0;
					// A zero year with day 5 and day-of-week 0 is the recurring form for the last
					// Sunday of the month. Standard time starts that day in October at 03:00,
					// daylight time in March at 02:00.
					dateHiver.wDay = 5;
					dateHiver.wHour = 3;
					dateHiver.wMinute = 0;
					dateHiver.wSecond = 0;
					dateHiver.wMilliseconds = 0;
					biaisStandard = 0;
					nomEte = "Romance Daylight Time\0";
					dateEte.wYear = 0;
					dateEte.wMonth = 3;
					dateEte.wDayOfWeek = 0;
					dateEte.wDay = 5;
					dateEte.wHour = 2;
					dateEte.wMinute = 0;
					dateEte.wSecond = 0;
					dateEte.wMilliseconds = 0;
					biaisEte = -60;
					try
					{
						//structure TIME_ZONE_INFORMATION sur 172 octets
						tzi = new byte[172];
						//Bias : offset 0
						Buffer.BlockCopy(BitConverter.GetBytes(biais), 0, tzi, 0, 4);
						//StandardName : offset 4 - 32 WideChar
						octets = Encoding.Unicode.GetBytes(nomStandard);
						// The appended null character ends the name inside the fixed field, and
						// the copy is capped at 64 bytes so it stays within the name field before
						// StandardDate.
						Buffer.BlockCopy(octets, 0, tzi, 4, Math.Min(((octets != null) ? octets.Length : 0), 64));
						//StandardDate : offset 68
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wYear), 0, tzi, 68, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wMonth), 0, tzi, 70, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wDayOfWeek), 0, tzi, 72, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wDay), 0, tzi, 74, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wHour), 0, tzi, 76, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wMinute), 0, tzi, 78, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wSecond), 0, tzi, 80, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateHiver.wMilliseconds), 0, tzi, 82, 2);
						//StandardBias : offset 84
						Buffer.BlockCopy(BitConverter.GetBytes(biaisStandard), 0, tzi, 84, 4);
						//DaylightName : offset 88 - 32 WideChar
						octets = Encoding.Unicode.GetBytes(nomEte);
						Buffer.BlockCopy(octets, 0, tzi, 88, Math.Min(((octets != null) ? octets.Length : 0), 64));
						//DaylightDate : offset 152
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wYear), 0, tzi, 152, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wMonth), 0, tzi, 154, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wDayOfWeek), 0, tzi, 156, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wDay), 0, tzi, 158, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wHour), 0, tzi, 160, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wMinute), 0, tzi, 162, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wSecond), 0, tzi, 164, 2);
						Buffer.BlockCopy(BitConverter.GetBytes(dateEte.wMilliseconds), 0, tzi, 166, 2);
						//DaylightBias : offset 168
						Buffer.BlockCopy(BitConverter.GetBytes(biaisEte), 0, tzi, 168, 4);
						ok = true;
					}
					catch (Exception)
					{
					}
					if (ok == vrai)
					{
						// The local time is read before the zone changes and written back after
						// it, so the clock keeps the same wall-clock reading instead of shifting
						// by the new offset.
						try
						{
							ok = (int) FpollExecute.GetLocalTime(ref heureLocale) != 0;
						}
						catch (Exception)
						{
							ok = false;
						}
					}
					if (ok == vrai)
					{
						try
						{
							ok = FpollExecute.SetTimeZoneInformation(tzi);
						}
						catch (Exception)
						{
							ok = false;
						}
						if (ok == vrai)
						{
							try
							{
								ok = (int) FpollExecute.SetLocalTime(ref heureLocale) != 0;
							}
							catch (Exception)
							{
								ok = false;
							}
						}
					}
					resultat = ok;
				}
			}
			return resultat;
		}
		/// <summary>
		/// Applies a date and time received in bufrxd, which must hold at least 19 bytes since
		/// index 18 is read. Date digits come from indices 0-1, 3-4 and 8-9, time digits from
		/// 11-12, 14-15 and 17-18, and the rest are skipped. When FuseauMajDateHeure is 1 the zone
		/// is forced first, so the clock is set in the new zone. The date is written only if the
		/// time succeeded, and both result codes are otherwise dropped.
		/// </summary>
		internal static void MAJDATEHEURE(int nboctbuf)
		{
			string date="";
			string heure="";
			//maj date/heure avec conversion Winter/Summer si europe
			if (nboctbuf >= 19)
			{
				date = Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[0]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[1]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[3]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[4]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[8]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[9]);
				heure = Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[11]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[12]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[14]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[15]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[17]) + Borland.Delphi.Units.System.hj((char) FpollExecute.bufrxd[18]);
				if (FpollExecute.FuseauMajDateHeure == 1)
					FpollExecute.FORCEUTCGMTPARIS();
				AnsiString heureAnsi = new AnsiString();
				heureAnsi.Data = Borland.Delphi.Units.System.hl(heure);
				if (CHGTHEURE(heureAnsi) == 0)
				{
					AnsiString dateAnsi = new AnsiString();
					dateAnsi.Data = Borland.Delphi.Units.System.hl(date);
					CHGTDATE(dateAnsi);
				}
			}
		}
		/// <summary>
		/// Called on each pass to handle a stop request; returns 255 when the run must stop and 0
		/// otherwise. With PASSE off, any pending request is discarded. In the first motpasseX case
		/// a pending request stops at once. Otherwise a new request sets StopDemande and either
		/// stops directly, when PASSESECU is off and DEJACOMMENCE is false, or opens EditPasse for
		/// ten seconds. Later passes compare the upper-cased entry with motpasseX: a match stops
		/// the run, and reaching the deadline without one hides the box and cancels StopDemande.
		/// </summary>
		internal static byte MOTDEPASSE()
		{
			byte retour=0;
			byte resultat=0;
			bool arretDirect=false;
			string saisie="";
			retour = 0;
			if (FpollExecute.PASSE == true)
			{
				if (Borland.Delphi.Units.System.ha(FpollExecute.motpasseX, "") == 0)
				{
					if (FpollExecute.Xstopdemande == true)
					{
						retour = 255;
						FpollExecute.Xstopdemande = false;
						FpollExecute.StopDemande = true;
						FpollExecute.StopManuel = true;
					}
				}
				else
				{
					if (FpollExecute.editpasseactif == false)
					{
						if (FpollExecute.Xstopdemande == true)
						{
							FpollExecute.Xstopdemande = false;
							// A request that arrives while StopDemande is already set is consumed
							// without opening the box again.
							if (!FpollExecute.StopDemande)
							{
								FpollExecute.StopDemande = true;
								if (FpollExecute.PASSESECU == true)
									arretDirect = false;
								else
									arretDirect = !FpollExecute.DEJACOMMENCE;
								if (arretDirect)
								{
									//pas de message hors mode sécu si mobile au repos
									retour = 255;
									FpollExecute.StopManuel = true;
								}
								else
								{
									FpollExecute.editpassefin = Environment.TickCount + 10000;
									FpollExecute.editpasseactif = true;
									FpollExecute.EditPasse.Text = "";
									FpollExecute.EditPasse.Visible = true;
									FpollExecute.EditPasse.Focus();
								}
							}
						}
					}
					else
					{
						try
						{
							saisie = FpollExecute.EditPasse.Text;
						}
						catch (Exception)
						{
							saisie = "";
						}
						if (Borland.Delphi.Units.System.ha(saisie, "") != 0)
						{
							saisie = POLLUPCASESTR(saisie);
							if (Borland.Delphi.Units.System.ha(saisie, FpollExecute.motpasseX) != 0)
								saisie = "";
						}
						if (Borland.Delphi.Units.System.ha(saisie, "") == 0)
						{
							// An empty entry and a wrong entry are handled alike, so the box stays
							// open until the deadline in editpassefin passes.
							if (Environment.TickCount > FpollExecute.editpassefin)
							{
								FpollExecute.editpasseactif = false;
								FpollExecute.EditPasse.Visible = false;
								FpollExecute.StopDemande = false;
							}
						}
						else
						{
							FpollExecute.editpasseactif = false;
							FpollExecute.EditPasse.Visible = false;
							FpollExecute.StopManuel = true;
							retour = 255;
						}
					}
				}
			}
			else
			{
				FpollExecute.Xstopdemande = false;
			}
			resultat = retour;
			return resultat;
		}
		/// <summary>
		/// Returns 0 when POLLCOEFFACEFIC reports the file removed and 2 otherwise.
		/// </summary>
		internal static byte EFFACEUNFIC(string nomficX, string nomrepX)
		{
			byte retour=0;
			if (POLLCOEFFACEFIC(nomrepX + "\\" + nomficX))
			{
				retour = 0;
			}
			else
			{
				retour = 2;
			}
			return retour;
		}
		//crée le repertoire s'il est absent
		internal static bool TESTDIR(string nomrepert)
		{
			// Returns true when the directory already exists or was created, and false only when
			// creation throws. For the two values nomrepert is checked against, nothing is created
			// and true is returned.
			bool ok=false;
			bool resultat=false;
			ok = true;
			if (Borland.Delphi.Units.System.ha(nomrepert, "") != 0 && Borland.Delphi.Units.System.ha(nomrepert, "\\") != 0)
			{
				if (!Directory.Exists(nomrepert))
				{
					try
					{
						Directory.CreateDirectory(nomrepert);
						//on cree si pas présent
					}
					catch (Exception)
					{
						ok = false;
					}
				}
			}
			resultat = ok;
			return resultat;
		}
	}
}
