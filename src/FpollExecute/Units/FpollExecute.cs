using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Net.Sockets;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;


namespace FpollExecute.Units
{
	public sealed partial class FpollExecute
	{
		public static bool Xstopdemande;  /* true if STOP demande */
		internal static Label LabelInfo;
		internal static Label LabelCompteur;
		internal static ProgressBar progressBarCompteur;
		internal static TextBox EditPasse;
		internal static string nomrepoll;  /* repertoire POLL */
		internal static string addrX;  /* adr echange de fichiers */
		internal static int portX;  /* port echange */
		internal static string loginX;
		internal static string motpasseX;

		/* info proxy */
		internal static bool proxyActifX;  /* faut il utiliser le proxy */
		internal static string proxyaddrX;  /* adr proxy */
		internal static int proxyportX;  /* port proxy */
		internal static string proxyloginX;  /* login proxy */
		internal static string proxypasseX;  /* pas passe proxy */
		internal static byte proxymodeX;  /* mode proxy (encodage du pas passe) */

		internal static int timeoutNack;  /* Timeout pour traitement d'un Nack */
		internal static int timeoutrecoit;  /* Timeout pour lecture du caractere */
		internal static int timeoutrecoitvite;  /* Timeout pour lecture du caractere */

		internal static byte[] bufrxd;  /* buffer recoit tout ... */
		internal static byte[] buftxd;  /* buffer emission tout ... */

		internal static byte[] buftxdleurre;  /* buffer emission tout ... */

		internal static FileStream streamfictmpe, streamfictmpr;  /* fichier temporaire */
		internal static bool tmpeOuvert, tmprOuvert;  /* true si fichier temporaire ouvert */
		internal static bool errbeep;
		internal static int TransPrec;
		internal static int TransNbt100;
		internal static bool editpasseactif;
		internal static int editpassefin;
		internal static string editpassesauve;
		internal static string HomeRep;  /* repertoire principal ou il faut fonctionner */
		internal static byte FuseauMajDateHeure;
		internal static bool StopDemande;  /* true si Stop demande */
		internal static bool StopManuel;
		internal static bool T;
		internal static bool DEJACOMMENCE;
		internal static bool PASSE;  /* etat du passe */
		internal static bool PASSESECU;
		internal static string debDH;
		internal static string courDH;
		internal static string debDHfige;

		internal static bool PollPda;
		internal static byte[] Fbufferread;
		internal static int Fbufferreadnbcar;
		internal static int Fbufferreadpos;
		internal static byte[] FbufferFiOnRead;
		internal static Socket Fsock;

		internal static IntPtr InputPanelHandle;  /* handle du clavier virtuel de Microsoft */
		internal static Pollrect InputPanelRect;  /* rect du clavier virtuel de Microsoft */
		internal static byte InputPanelborder;
		internal static char[] PollTabUpcaseChar;  /* transcodage minuscule majuscule */
		internal static UInt16 PollConstructeur;  /* id du constructeur */
		internal static UInt16 PollModele;  /* id du modele */
		internal static byte PollBordure;  /* bordure a utiliser */
		internal static byte PollNumStatMaxi;
		internal static byte PollBeepMasque;  /* masque des types de bip */
		internal static byte PollParametresMasque;  /* masque des parametres qui peuvent etre modifies */
		internal static int PollNboctdatas;
		internal static string PollGuid;  /* Code guid du terminal */
		internal static byte PollCryptMode;  /* mode d' encodage par defaut */
		internal static byte PollTypeFen;

		internal static int bufmaxdata;
		internal static byte modef;

		internal static string Pmsg0, Pmsg1, Pmsg2, Pmsg3, Pmsg4, Pmsg5, Pmsg6, Pmsg7, Pmsg8, Pmsg9, Pmsg10, Pmsg11, Pmsg12, Pmsg13, Pmsg14, Pmsg15;
		internal static bool progressbaretatorig;  /* etat barre progress au depart */
		internal static bool progressbaretatcour;
		internal static Color FondBackColor, BoutonsBackColor, InputBackColor;

		/// <summary>
		/// The Coredll.dll imports are Windows CE system calls; PlaySoundPC goes through WinMM.dll
		/// on the desktop.
		/// </summary>
		[DllImport("Coredll.dll", EntryPoint = "CreateProcess", CharSet = CharSet.Auto)]
		internal static extern int CreateProcess(string imageName, string cmdLine, IntPtr lpProcessAttributes, IntPtr lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, IntPtr lpEnvironment, IntPtr lpszCurrentDir, PollStartupInfo si, PollProcessInfo pi);

		[DllImport("Coredll.dll", EntryPoint = "WaitForSingleObject", CharSet = CharSet.Auto)]
		internal static extern int WaitForSingleObject(IntPtr Handle, int Waitfor);

		[DllImport("Coredll.dll", EntryPoint = "CloseHandle", CharSet = CharSet.Auto)]
		internal static extern int CloseHandle(IntPtr Handle);

		[DllImport("Coredll.dll", EntryPoint = "SetLocalTime", CharSet = CharSet.Auto)]
		internal static extern Borland.Delphi.LongBool SetLocalTime(ref PollSystemTime lpSystemTime);

		[DllImport("Coredll.dll", EntryPoint = "GetLocalTime", CharSet = CharSet.Auto)]
		internal static extern Borland.Delphi.LongBool GetLocalTime(ref PollSystemTime lpSystemTime);

		[DllImport("Coredll.dll", EntryPoint = "SystemIdleTimerReset", CharSet = CharSet.Auto)]
		internal static extern void SystemIdleTimerReset();

		[DllImport("Coredll.dll", EntryPoint = "PlaySoundW", CharSet = CharSet.Auto)]
		internal static extern bool PlaySoundW(string lpszName, IntPtr hModule, int dwFlags);

		/// <summary>
		/// Same PlaySoundW entry as above, declared with a byte[] so an in-memory WAV image can be
		/// passed.
		/// </summary>
		[DllImport("Coredll.dll", EntryPoint = "PlaySoundW", SetLastError = true)]
		internal static extern bool PlaySoundX(byte[] bufferWav, IntPtr hModule, int dwFlags);

		[DllImport("Coredll.dll", EntryPoint = "IsWindowVisible", CharSet = CharSet.Auto)]
		internal static extern bool IsWindowVisible(IntPtr hwndFen);

		[DllImport("Coredll.dll", EntryPoint = "SetWindowPos", CharSet = CharSet.Auto)]
		internal static extern bool SetWindowPos(IntPtr hWndFen, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

		[DllImport("Coredll.dll", EntryPoint = "GetWindowRect", CharSet = CharSet.Auto)]
		internal static extern int GetWindowRect(IntPtr hwndFen, ref Pollrect lpRect);

		[DllImport("Coredll.dll", EntryPoint = "GetWindowLong", CharSet = CharSet.Auto)]
		internal static extern int GetWindowLong(IntPtr HwndFen, int nItem);

		[DllImport("Coredll.dll", EntryPoint = "GetCapture", CharSet = CharSet.Auto)]
		internal static extern IntPtr GetCapture();

		[DllImport("Coredll.dll", EntryPoint = "SetWindowLong", CharSet = CharSet.Auto)]
		internal static extern void SetWindowLong(IntPtr hWndFen, int GetWindowLongParam, int nValue);

		[DllImport("Coredll.dll", EntryPoint = "SetTimeZoneInformation", CharSet = CharSet.Auto)]
		internal static extern bool SetTimeZoneInformation(byte[] lpTimeZoneInformation);

		[DllImport("Coredll.dll", EntryPoint = "GetTimeZoneInformation", CharSet = CharSet.Auto)]
		internal static extern int GetTimeZoneInformation(byte[] lpTimeZoneInformation);

		[DllImport("Coredll.dll", EntryPoint = "SystemParametersInfoW", CharSet = CharSet.Auto)]
		internal static extern bool SystemParametersInfoW(int uiAction, int uiParam, StringBuilder pvParam, int fWinini);

		[DllImport("Coredll.dll", EntryPoint = "SipShowIM", CharSet = CharSet.Auto)]
		internal static extern int SipShowIM(int flags);

		[DllImport("Coredll.dll", EntryPoint = "FindWindowW", CharSet = CharSet.Auto)]
		internal static extern IntPtr FindWindowW(string lpClassName, string lpWindowName);

		[DllImport("Coredll.dll", EntryPoint = "CryptAcquireContext", CharSet = CharSet.Auto)]
		internal static extern bool CryptAcquireContext(ref IntPtr phProv, string pszContainer, string pszProvider, uint dwProvType, uint dwFlags);

		[DllImport("Coredll.dll", EntryPoint = "CryptReleaseContext", CharSet = CharSet.Auto)]
		internal static extern bool CryptReleaseContext(IntPtr hProv, uint dwFlags);

		[DllImport("Coredll.dll", EntryPoint = "CryptGenRandom", CharSet = CharSet.Auto)]
		internal static extern bool CryptGenRandom(IntPtr hProv, int dwLen, byte[] pbBuffer);

		internal static bool PlaySoundPC(byte[] bufferwav, int dwFlags)
		{
			return PlaySoundPCNative(bufferwav, IntPtr.Zero, dwFlags);
		}

		[DllImport("WinMM.dll", EntryPoint = "PlaySound")]
		private static extern bool PlaySoundPCNative(byte[] bufferwav, IntPtr hModule, int dwFlags);

		[DllImport("Dl_Api.dll", EntryPoint = "DLBEEPER_Play")]
		internal static extern void DAT_SoundBeeper(int nDuration_ms, int nFrequency_hz, bool bAsync, bool bHighPriorityTask);

		[DllImport("Dl_Api.dll", EntryPoint = "DLDEVICE_GetSerialNumber")]
		internal static extern int DAT_GetDeviceSerialNumber(StringBuilder sNum, int n);

		[DllImport("AudioApi32.dll", EntryPoint = "AUDIO_PlayBeeper", SetLastError = true)]
		internal static extern uint MOTOROLA_AUDIO_PlayBeeper(byte[] InfoAudio);

		static FpollExecute()
		{
			// Buffers are allocated before INITUNIT runs. buftxdleurre is one byte longer than
			// buftxd.
			bufrxd = new byte[1100];
			buftxd = new byte[1100];
			buftxdleurre = new byte[1101];
			Fbufferread = new byte[1100];
			FbufferFiOnRead = new byte[4];
			PollTabUpcaseChar = new char[256];
			FondBackColor = Color.Empty;
			BoutonsBackColor = Color.Empty;
			InputBackColor = Color.Empty;
			INITUNIT();
		}

		/* return the corresponding current color for backcolor input parmeter
		 * if Mode = 1 then return empty color
		 * if Mode = 2 then return the parameter backcolor color
		 * otherwise the current color is kept */
		public static Color POLLCOINPUTBACKCOLOR(byte Mode, Color BackColorInput)
		{
			if (Mode == 1)
			{
				InputBackColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				InputBackColor = BackColorInput;
			}
			return InputBackColor;
		}

		/* return the corresponding current color for buttons color input parmeter
		 * if Mode = 1 then return empty color
		 * if Mode = 2 then return the parameter backcolor color
		 * otherwise the current color is kept */
		public static Color POLLCOBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
		{
			if (Mode == 1)
			{
				BoutonsBackColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				BoutonsBackColor = BtnBackColor;
			}
			return BoutonsBackColor;
		}

		/* return the corresponding current color for background color input parmeter
		 * if Mode = 1 then return empty color
		 * if Mode = 2 then return the parameter background color
		 * otherwise the current color is kept */
		public static Color POLLCOFONDBACKCOLOR(byte Mode, Color FdBackColor)
		{
			if (Mode == 1)
			{
				FondBackColor = Color.Empty;
			}
			else if (Mode == 2)
			{
				FondBackColor = FdBackColor;
			}
			return FondBackColor;
		}

		/* create tab to convert to lower case char to upper case
		 * index = char and contains the corresponding value */
		internal static void INITTABUPCHAR()
		{
			char n;

			n = (char)0;
			do
			{
				// Filled with the current culture's char.ToUpper for codes 0 to 255 only. n is a
				// char, so the loop ends once 255 has been stored.
				PollTabUpcaseChar[(int)n] = char.ToUpper(n);
				n++;
			}
			while (n != 256);
		}

		/* return the string param in uppercase */
		internal static string POLLUPCASESTR(string lig)
		{
			int n, l;
			char[] chars;
			l = lig == null ? 0 : lig.Length;
			if (l > 0)
			{
				chars = lig.ToCharArray();
				for (n = 1; n <= l; n++)
				{
					// Characters above 255 fall outside the table; the resulting exception is
					// caught and char.ToUpper is used instead.
					try
					{
						chars[n - 1] = PollTabUpcaseChar[(int)chars[n - 1]];
					}
					catch (Exception)
					{
						chars[n - 1] = char.ToUpper(chars[n - 1]);
					}
				}
				lig = new string(chars);
			}
			return lig;
		}

		/* return the char car in uppercase */
		internal static char POLLUPCASECHAR(char car)
		{
			char retour;
			try
			{
				retour = PollTabUpcaseChar[(int)car];
			}
			catch (Exception)
			{
				retour = char.ToUpper(car);
			}
			return retour;
		}

		/* convert int number to char string number */
		internal static string NT(int unchiffre)
		{
			// Negative numbers map to an empty string, the counterpart of the negative error codes
			// of TN.
			if (unchiffre < 0)
			{
				return "";
			}
			else
			{
				return unchiffre.ToString();
			}
		}

		/* convert string number to int number
		 * if error return corresponding negative integer */
		internal static int TN(string uneligne)
		{
			int w, x;
			bool codeErr;

			// Results: -1 for null or empty, -2 when the text is not an integer (trailing spaces
			// or overflow included), -3 for a negative value. Any valid result is therefore zero
			// or more. " 12" gives 12, "12 " gives -2, "-5" gives -3.
			if (string.IsNullOrEmpty(uneligne))
			{
				w = -1;
			}
			else
			{
				codeErr = !int.TryParse(uneligne, NumberStyles.AllowLeadingWhite | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out w);
				if (codeErr)
				{
					w = -2;
				}
				else if (w < 0)
				{
					w = -3;
				}
			}
			x = w;
			return x;
		}

		/* return true if passe */
		public static bool POLLCOETATPASSE()
		{
			return PASSE;
		}

		/* encode "chaine" char string by mode 2 ; return this encoded string */
		internal static string POLLCOENCODEMODE2(string chaine)
		{
			int n;
			byte ccu8, cu8;
			bool cestunzero;
			byte nb;
			string mstr;
			int x, l;
			string s, chainebin;
			byte[] cptseq = new byte[8];
			byte u8;

			if (string.IsNullOrEmpty(chaine))
			{
				// An empty string encodes to "&2{", which POLLCODECODEMODE2 decodes back to an
				// empty string; this is the STOP marker.
				s = "&2{";  /* pour STOP */
			}
			else
			{
				s = "&2";
				for (x = 1, l = chaine.Length; x <= l; x++)
				{
					/* Transcoding char chaine[x] in binary string */
					ccu8 = (byte)chaine[x - 1];
					chainebin = "";
					for (n = 1; n <= 8; n++)
					{
						switch (n)
						{
							case 1:
								u8 = 128;
								break;
							case 2:
								u8 = 64;
								break;
							case 3:
								u8 = 32;
								break;
							case 4:
								u8 = 16;
								break;
							case 5:
								u8 = 8;
								break;
							case 6:
								u8 = 4;
								break;
							case 7:
								u8 = 2;
								break;
							default:
								u8 = 1;
								break;
						}
						cu8 = (byte)(ccu8 & u8);
						if (cu8 == 0)
						{
							chainebin = string.Concat(chainebin, "0");
						}
						else
						{
							chainebin = string.Concat(chainebin, "1");
						}
					}
					// Run-length pass: every 0 bit forms its own group of count 0, and every run
					// of 1 bits forms one group holding its length. One byte therefore yields at
					// most 8 groups, which is the size of cptseq. For 'A' (01000001) the groups
					// are 0,1,0,0,0,0,0,1.
					nb = 0; cestunzero = false;
					for (n = 1; n <= chainebin.Length; n++)
					{
						if (chainebin[n - 1] == '1')
						{
							if (cestunzero == false)
							{
								nb++;
								cestunzero = true;
								cptseq[nb - 1] = 1;
							}
							else
							{
								cptseq[nb - 1] = (byte)(cptseq[nb - 1] + 1);
							}
						}
						else
						{
							nb++;
							cptseq[nb - 1] = 0; cestunzero = false;
						}
					}
					// Groups are taken in pairs as first*10 + second + 40, and each pair becomes
					// one character. For 'A' the pairs (0,1),(0,0),(0,0),(0,1) give 41,40,40,41,
					// so "A" encodes to "&2)(()".
					cestunzero = true;
					cu8 = 0;
					for (n = 1; n <= nb; n++)
					{
						if (cestunzero == true)
						{
							cu8 = (byte)(cptseq[n - 1] * 10);
						}
						else
						{
							cu8 = (byte)(cu8 + cptseq[n - 1] + 40);
							// Pairs only produce 40 to 48 or 50, 60, ... 110, so 101 and 102 never
							// occur otherwise. The decoder can swap them back to 46 and 44 without
							// ambiguity.
							if (cu8 == 46)
								cu8 = 101;
							else if (cu8 == 44)
								cu8 = 102;
							s = string.Concat(s, ((char)cu8).ToString());
						}
						cestunzero = !cestunzero;
					}
					// An odd group count leaves one group unpaired. It is written as '~' followed
					// by its value*10 + 40; for example 0xFF, a single run of eight ones, becomes
					// "~x".
					if (cestunzero == false)
					{
						cu8 = (byte)(cu8 + 40);
						s = string.Concat(s, "~", ((char)cu8).ToString());
					}
				}
			}
			mstr = s;
			return mstr;
		}

		/* encode "chaine" char string by mode 3 ; return this encoded string
		 * if error return "?" */
		internal static string POLLCOENCODEMODE3(string chaine)
		{
			int n, l;
			byte u8;
			int nmod;
			string mstr;

			// Inputs longer than 29 characters are refused with "?".
			if ((chaine == null ? 0 : chaine.Length) > 29)
			{
				mstr = "?";
			}
			else
			{
				/* calcul la cle avec les secondes */
				nmod = DateTime.Now.Second;
				// The key is 1 to 9, taken from the current second in 7-second bands: 0-6 gives 1,
				// 14-20 gives 3, 56-59 gives 9. The same string can therefore encode differently
				// from one call to the next, so decoding reads the key from the data, never from
				// the clock.
				if (nmod < 7)
					nmod = 1;
				else if (nmod < 14)
					nmod = 2;
				else if (nmod < 21)
					nmod = 3;
				else if (nmod < 28)
					nmod = 4;
				else if (nmod < 35)
					nmod = 5;
				else if (nmod < 42)
					nmod = 6;
				else if (nmod < 49)
					nmod = 7;
				else if (nmod < 56)
					nmod = 8;
				else
					nmod = 9;

				// Strip "&2" so only the payload is shifted; the shifted text is wrapped in mode 2
				// again and tagged "&3".
				chaine = POLLCOENCODEMODE2(chaine);
				chaine = chaine.Substring(2);

				string sn;
				/* decalage de cle */
				sn = nmod.ToString();
				for (n = 1, l = chaine.Length; n <= l; n++)
				{
					u8 = (byte)(chaine[n - 1] + nmod);
					sn = string.Concat(sn, ((char)u8).ToString());
					nmod++;
				}

				chaine = POLLCOENCODEMODE2(sn);
				chaine = chaine.Substring(2);
				mstr = string.Concat("&3", chaine);
			}
			return mstr;
		}

		/* encode "chaine" char string by the current mode (2 if PollCryptMode = 2, 3 if PollCryptMode = 3) ; return this encoded string
		 * if error return "?" */
		public static string POLLCOENCODEMODE(string chaine)
		{
			// "?" is the error result of every encoder and decoder, so it passes through instead
			// of being encoded. A PollCryptMode other than 2 or 3 also yields "?".
			if (chaine == "?")
			{
				return "?";
			}
			else
			{
				if (PollCryptMode == 2)
					return POLLCOENCODEMODE2(chaine);
				else if (PollCryptMode == 3)
					return POLLCOENCODEMODE3(chaine);
				else
					return "?";
			}
		}

		/* decode "chaine" char string coding by mode 2 ; return this decoded string
		 * if error return "?" */
		internal static string POLLCODECODEMODE2(string chaine)
		{
			bool codeerr;
			int n, l, x;
			string mstr;
			string s;
			bool neg;
			string scodebin;
			byte cu8;

			/* test si le format est valide */
			mstr = "";
			scodebin = "";
			codeerr = false;
			if ((chaine == null) || (chaine.Length <= 2))
			{
				codeerr = true;
			}
			else if ((chaine[0] != '&') || (chaine[1] != '2'))
			{
				codeerr = true;
			}
			else if (chaine == "&2{")
			{  /* code fin de chaine pour STOP */
			}
			else
			{
				neg = false;
				for (n = 3, l = chaine.Length; n <= l; n++)
				{
					// Bytes below 40 never come from the encoder and are errors. 126 ('~') only
					// flags that the next character is an unpaired trailing group.
					cu8 = (byte)chaine[n - 1];
					if (cu8 < 40)
					{
						codeerr = true; break;
					}
					else if (cu8 == 126)
					{ neg = true; continue; }

					if (cu8 == 101)
						cu8 = 46;
					else if (cu8 == 102)
						cu8 = 44;

					// After removing the offset of 40, the tens digit is the length of a run of
					// ones followed by a zero, and the units digit the length of ones after a
					// zero. The neg forms drop the trailing bit the pair form implies, mirroring
					// the encoder's lone '~' group.
					cu8 = (byte)(cu8 - 40);
					s = "";
					if (cu8 >= 70)
					{
						if (cu8 == 70)
						{
							if (neg == true)
								s = "1111111";
							else
								s = "11111110";
						}
						else if (cu8 == 80)
						{
							if (neg == true)
								s = "11111111";
							else
								s = "11111111";
						}
						else
						{ codeerr = true; break; }
					}
					else
					{
						switch (cu8)
						{
							case 0:
								if (neg == true)
									s = "0";
								else
									s = "00";
								break;
							case 1:
								s = "01";
								break;
							case 2:
								s = "011";
								break;
							case 3:
								s = "0111";
								break;
							case 4:
								s = "01111";
								break;
							case 5:
								s = "011111";
								break;
							case 6:
								s = "0111111";
								break;
							case 7:
								s = "01111111";
								break;
							case 10:
								if (neg == true)
									s = "1";
								else
									s = "10";
								break;
							case 20:
								if (neg == true)
									s = "11";
								else
									s = "110";
								break;
							case 30:
								if (neg == true)
									s = "111";
								else
									s = "1110";
								break;
							case 40:
								if (neg == true)
									s = "1111";
								else
									s = "11110";
								break;
							case 50:
								if (neg == true)
									s = "11111";
								else
									s = "111110";
								break;
							case 60:
								if (neg == true)
									s = "111111";
								else
									s = "1111110";
								break;
							default:
								codeerr = true; break;
						}
					}
					neg = false;
					if (codeerr == false)
					{
						scodebin = string.Concat(scodebin, s);
						// Bits gather across characters until exactly eight form one output byte.
						// The encoder never lets a group cross a byte boundary, so going past
						// eight makes the input invalid.
						if (scodebin.Length > 8)
						{
							codeerr = true; break;
						}
						else if (scodebin.Length == 8)
						{
							cu8 = 0;
							for (x = 1; x <= 8; x++)
							{
								if (scodebin[x - 1] == '1')
								{
									switch (x)
									{
										case 1: cu8 = (byte)(cu8 + 128); break;
										case 2: cu8 = (byte)(cu8 + 64); break;
										case 3: cu8 = (byte)(cu8 + 32); break;
										case 4: cu8 = (byte)(cu8 + 16); break;
										case 5: cu8 = (byte)(cu8 + 8); break;
										case 6: cu8 = (byte)(cu8 + 4); break;
										case 7: cu8 = (byte)(cu8 + 2); break;
										default:
											cu8 = (byte)(cu8 + 1); break;
									}
								}
							}
							s = ((char)cu8).ToString();
							mstr = string.Concat(mstr, s);
							scodebin = "";
						}
					}
					if (codeerr == true)
						break;
				}
			}
			// Any error discards the partial output; the caller sees only "?".
			if (codeerr == true)
				mstr = "?";

			return mstr;
		}

		/* decode "chaine" char string coding by mode 3 ; return this decoded string
		 * if error return "?" */
		internal static string POLLCODECODEMODE3(string chaine)
		{
			int n, i, x;
			int nmod;
			string mstr;

			if (string.IsNullOrEmpty(chaine))
			{
				mstr = "?";
			}
			else if (chaine.Length < 3)
			{
				mstr = "?";
			}
			else if ((chaine[0] != '&') || (chaine[1] != '3'))
			{
				mstr = "?";
			}
			else
			{
				/* decode un premier niveau */
				chaine = chaine.Substring(2);
				// The outer layer is plain mode 2, so its decoder is reused by putting the "&2"
				// tag back.
				chaine = POLLCODECODEMODE2(string.Concat("&2", chaine));
				if (chaine == "?")
				{
					mstr = "?";
				}
				else if (chaine.Length < 2)
				{
					mstr = "?";
				}
				else
				{
					/* decalage de cle */
					nmod = TN(chaine[0].ToString());
					if ((nmod < 1) || (nmod > 9))
					{
						mstr = "?";
					}
					else
					{
						string sn;
						sn = "";
						for (n = 2, i = chaine.Length; n <= i; n++)
						{
							// Undo the running shift by subtracting the same key sequence the
							// encoder added, starting from the stored digit and growing by one per
							// character.
							x = (chaine[n - 1] - nmod);
							if ((x < 0) || (x > 255))
							{
								sn = "?"; break;
							}
							else
							{
								byte u8 = (byte)x;
								sn = string.Concat(sn, ((char)u8).ToString());
							}
							nmod++;
						}

						if (sn == "?")
						{
							mstr = "?";
						}
						else
						{
							mstr = POLLCODECODEMODE2(string.Concat("&2", sn));
						}
					}
				}
			}
			return mstr;
		}

		/* decode "chaine" char string with the mode found in this string;
		 * if error return "?" */
		internal static string POLLCODECODEMODE(string chaine)
		{
			if (string.IsNullOrEmpty(chaine))
			{
				return "?";
			}
			else if (chaine.Length <= 1)
			{
				return "?";
			}
			else if (chaine[0] != '&')
			{
				return "?";
			}
			else
			{
				switch (chaine[1])
				{
					case '2':
						return POLLCODECODEMODE2(chaine);
					case '3':
						return POLLCODECODEMODE3(chaine);
					default:
						return "?";
				}
			}
		}

		/* generate a guid */
		internal static Guid POLLGENEREGUID()
		{
			Guid retour;
			byte[] data;
			IntPtr cryptSP;
			Guid guid;

			// The CryptoAPI imports point at Coredll.dll, so only the PDA path calls them;
			// otherwise Guid.Empty is returned.
			if (PollPda == false)
			{
				return Guid.Empty;
			}

			cryptSP = IntPtr.Zero;
			guid = Guid.Empty;

			try
			{
				data = new byte[16];

				// Provider type 1 is PROV_RSA_FULL and 0xF0000000 is CRYPT_VERIFYCONTEXT, a
				// context without a key container, which is enough to draw random bytes.
				if (CryptAcquireContext(ref cryptSP, null, null, (uint)1, (uint)0xF0000000))
				{
					/* If we did that, take the next step to access to CryptGenRandom().. */
					if (CryptGenRandom(cryptSP, data.Length, data))
					{
						/* set the variant and version bits */
						data[8] = (byte)(data[8] & 0x3F);
						// Guid(byte[]) reads bytes 6-7 as a little-endian short, so byte 7 carries
						// the version nibble, set to 4. The top two bits of byte 8 are set to 10
						// for the standard variant.
						data[8] = (byte)(data[8] | 0x80);
						data[7] = (byte)(data[7] & 0x0F);
						data[7] = (byte)(data[7] | 0x40);

						// If either call fails, guid stays Guid.Empty; the context is released in
						// finally either way.
						guid = new Guid(data);
					}
				}
			}
			finally
			{
				try
				{
					/* Release the CPS here. */
					if (cryptSP != IntPtr.Zero)
						CryptReleaseContext(cryptSP, 0);
				}
				catch (Exception)
				{
				}
			}
			/* Return */
			retour = guid;

			return retour;
		}

		/* return the guid of the terminal saved in the executable directory
		 * if it is missing or not valid a new guid is generated and saved */
		internal static string POLLGUIDLIT()
		{
			string sguid = "";
			string guidPath = POLLCOREPEXE() + "\\" + "Pollcom.Gui";
			StreamReader inp = null;
			try
			{
				inp = new StreamReader(guidPath);
			}
			catch (Exception)
			{
				/* Do nothing */
			}
			if (inp != null)
			{
				/* Read the guid */
				try
				{
					sguid = inp.ReadLine();
				}
				catch (Exception)
				{
					/* Do nothing */
				}
				try
				{
					/* Close the file */
					inp.Close();
				}
				catch (Exception)
				{
					/* Do nothing */
				}
			}

			/* test if it is a valid guid */
			if (!string.IsNullOrEmpty(sguid))
			{
				// A stored line containing ',' or lacking '-' is treated as invalid and replaced.
				// An empty file gives null from ReadLine, which the empty check also covers.
				if (sguid.IndexOf(',') >= 0)
					sguid = "";
				else if (sguid.IndexOf('-') < 0)
					sguid = "";
			}

			/* generate the new guid if necesary and copy it */
			if (string.IsNullOrEmpty(sguid))
			{
				sguid = POLLGENEREGUID().ToString();
				/* save it */
				StreamWriter outline;
				try
				{
					// The file is overwritten. A write failure is ignored, so the returned guid
					// may not be saved, and a new one is generated on the next call.
					outline = new StreamWriter(guidPath, false);
					outline.WriteLine(sguid);
					outline.Close();
				}
				catch (Exception)
				{
					/* Do Nothing */
				}
			}

			return sguid;
		}

		/* change the max number of stat if NumStatMaxi is bigger than 0 and less than 252
		 * return the current value */
		public static byte POLLCONUMSTATMAXI(byte NumStatMaxi)
		{
			if ((NumStatMaxi > 0) && (NumStatMaxi < 252))
				PollNumStatMaxi = NumStatMaxi;
			return PollNumStatMaxi;
		}

		/* change the frame border if Bordure is between 1 and 7
		 * return the current value */
		public static byte POLLCOFENBORDURE(byte Bordure)
		{
			if ((Bordure > 0) && (Bordure < 8))
				PollBordure = Bordure;
			return PollBordure;
		}

		/* return true if .par has been saved */
		internal static bool POLLCOCREERFICPARPROXY(string PathnomficPar, string Fuseau, string Numstat, string login, string Hostchoix, string HostIp, string HostDNS, string PortTCP, string ProxyActif, string ProxyServeur, string ProxyPort, string ProxyLogin, string ProxyPasse, string ProxyMode)
		{
			StreamWriter outlig;
			try
			{
				// Overwrites any existing file, writing key=value lines in a fixed order. The
				// proxy password goes through POLLCOENCODEMODE, so it is written as "?" when
				// PollCryptMode is neither 2 nor 3. Any exception returns false.
				outlig = new StreamWriter(PathnomficPar);
				outlig.WriteLine(string.Concat("Fuseau", "=", Fuseau));
				outlig.WriteLine(string.Concat("Numstat", "=", Numstat));
				outlig.WriteLine(string.Concat("Login", "=", login));
				outlig.WriteLine(string.Concat("Hostchoix", "=", Hostchoix));
				outlig.WriteLine(string.Concat("HostIp", "=", HostIp));
				outlig.WriteLine(string.Concat("HostDNS", "=", HostDNS));
				outlig.WriteLine(string.Concat("PortTcp", "=", PortTCP));
				outlig.WriteLine(string.Concat("ProxyActif", "=", ProxyActif));
				outlig.WriteLine(string.Concat("ProxyServeur", "=", ProxyServeur));
				outlig.WriteLine(string.Concat("ProxyPort", "=", ProxyPort));
				outlig.WriteLine(string.Concat("ProxyLogin", "=", ProxyLogin));
				outlig.WriteLine(string.Concat("ProxyPasse", "=", POLLCOENCODEMODE(ProxyPasse)));
				outlig.WriteLine(string.Concat("ProxyMode", "=", ProxyMode));
				outlig.Close();
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
