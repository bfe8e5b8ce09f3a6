/*
 * Keeps a table of key bindings, each joining Alt, Ctrl and Shift flags and a virtual-key code to
 * a destination window handle, a key-down code and a beep flag, and manages one KEYASYNC_OBJET
 * when \Windows\Coredll.dll exists. KEYASYNCAFFECTE first runs the one-time setup in
 * KEYASYNCINITIALISEWINDOW, then adds or updates a binding. KEYASYNCLANCE and KEYASYNCSTOP pass
 * through to the object, and KEYASYNCARRETE frees it. VGF_TabTravail marks table edits in
 * progress, and COPIETABCODEID carries each binding's EtatDernTps into the live table before the
 * working table takes it over.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using FBaseDeRegistreMini.Units;
namespace FClavierAsync.Units
{
	sealed public class FClavierAsync
	{
		/// <summary>
		/// Live binding table, searched by KEYASYNCRECHAFFECTATION and grown one entry at a time by
		/// KEYASYNCAFFECTE; it stays in insertion order, so an entry's index plus one is what
		/// KEYASYNCAFFECTE returns for it.
		/// </summary>
		internal static TkeyAsyncAffecte[] VGF_TabCodeID;

		/// <summary>
		/// Working table; after COPIETABCODEID it refers to the same array as VGF_TabCodeID until
		/// that field is given a new array.
		/// </summary>
		internal static TkeyAsyncAffecte[] VGF_TabCodeIDTravail;

		/// <summary>
		/// Edit marker: 1 while a method changes VGF_TabCodeID, 2 once it is done; the value 100
		/// makes KEYASYNCAFFECTE and KEYASYNCLIBERETOUT skip their changes.
		/// </summary>
		internal static byte VGF_TabTravail = 0;

		internal static FormClavierAsyncInvisible VGF_formClavierAsyncinvisible;

		/// <summary>
		/// 100 means setup has run; any other value lets KEYASYNCINITIALISEWINDOW run its body.
		/// </summary>
		internal static byte VGF_Initialized = 0;

		/// <summary>
		/// True only when \Windows\Coredll.dll was found during setup; every call to VGF_KeyAsync
		/// is guarded by it.
		/// </summary>
		internal static bool VGF_PDA = false;

		internal static KEYASYNC_OBJET VGF_KeyAsync;

		internal static int VGF_CodeKeyDownIgnore = 0;

		internal static int VGF_CodeKeyDownIgnoreTps = 0;

		internal class di
		{
			private FormClavierAsyncInvisible FormClavierAsyncInvisible;
		}

		/// <summary>
		/// These imports bind to Coredll.dll, the same file whose presence under \Windows sets
		/// VGF_PDA.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "GetAsyncKeyState", SetLastError=true)]
		internal extern static int GetAsyncKeyState(int VKCode);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "CloseHandle", SetLastError=true)]
		internal extern static int CloseHandle(IntPtr Handle);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "CreateEvent", SetLastError=true)]
		internal extern static IntPtr CreateEvent(
			IntPtr lpEventAttributes, 
			bool bManualReset, 
			bool bInitialReset, 
			string spname);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "EventModify", SetLastError=true)]
		internal extern static bool EventModify(IntPtr hevent, int devent);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "SendMessage")]
		internal extern static int SendMessage(IntPtr hwndFen, int msg, int wParam, int lParam);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "OpenEvent", SetLastError=true)]
		internal extern static IntPtr OpenEvent(int dwDesiredAccess, bool bInheritHandle, string lpname);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "WaitForMultipleObjects", SetLastError=true)]
		internal extern static uint WaitForMultipleObjects(
			uint Count, 
			IntPtr[] Handles, 
			bool bWaitAll, 
			int Waitfor);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "MessageBeep", SetLastError=true)]
		internal extern static int MessageBeep(int TypeBeep);

		[System.Runtime.InteropServices.DllImport("Coredll.dll", EntryPoint = "keybd_event", SetLastError=true)]
		internal extern static void keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

		/// <summary>
		/// Reads the name stored in the ".Scheme" value under HKLM\Snd\Event and loads the
		/// multi-string value with that name. If it has at least four entries and the fourth is not
		/// blank under the ha test, it blanks that entry, saves the array as "Curr0" and points
		/// ".Scheme" at "Curr0". REBOOT holds true, so each "== REBOOT" just tests for true.
		/// </summary>
		internal static void KEYASYNCMUTEDEFAULTSOUND()
		{
			bool REBOOT = true;
			FBaseDeRegistreMini.MTRegistry XRegMT;
			bool MODIF = false;
			string SchemesCour = null;
			string[] TabSchemesCourant = null;
			string SchemesMutCour;
            XRegMT = new FBaseDeRegistreMini.MTRegistry();
			XRegMT.RootKey = FBaseDeRegistreMini.MTRegRootKey.XHKLM;
			if (XRegMT.OpenKey("Snd\\Event", false) == REBOOT)
			{
				if (XRegMT.ReadString(".Scheme", ref SchemesCour) == REBOOT)
				{
					if (Borland.Delphi.Units.System.ha(SchemesCour, "") != 0)
					{
						if (XRegMT.ReadMultiString(SchemesCour, ref TabSchemesCourant) == REBOOT)
						{
							if (((TabSchemesCourant != null) ? TabSchemesCourant.Length : 0) >= 4)
							{
								SchemesMutCour = TabSchemesCourant[3];
								if (Borland.Delphi.Units.System.ha(SchemesMutCour, "") != 0)
								{
									// Only the fourth entry, index 3, is cleared; the other
									// entries are written back unchanged.
									TabSchemesCourant[3] = "";
									if (XRegMT.WriteMultiString("Curr0", TabSchemesCourant))
									{
										// When the scheme is already Curr0 under this upper-case
										// ha test, ".Scheme" is not rewritten, but MODIF is still
										// set because Curr0 was just saved.
										if (Borland.Delphi.Units.System.ha(SchemesCour.ToUpper(), "CURR0") != 0)
										{
											if (XRegMT.WriteString(".Scheme", "Curr0"))
											{
												MODIF = true;
											}
										}
										else
										{
											MODIF = true;
										}
									}
								}
							}
						}
					}
				}
			}
			// The key is closed and freed on every path, including when an earlier step failed.
			XRegMT.CloseKey();
			XRegMT.Free();
			// After a change, Snd\Scheme gets a "Curr0" entry named "Current Settings" if it has
			// none, so the new scheme has a name; an existing entry is left alone.
			if (MODIF == REBOOT)
			{
				XRegMT = new FBaseDeRegistreMini.MTRegistry();
                XRegMT.RootKey = FBaseDeRegistreMini.MTRegRootKey.XHKLM;
				if (XRegMT.OpenKey("Snd\\Scheme", false) == REBOOT)
				{
					if (!XRegMT.ChampExists("Curr0"))
					{
						XRegMT.WriteString("Curr0", "Current Settings");
					}
				}
				XRegMT.CloseKey();
				XRegMT.Free();
			}
		}

		/// <summary>
		/// Frees VGF_KeyAsync and sets it to null, keeping every exception inside the method.
		/// VGF_Initialized stays 100, so a later KEYASYNCINITIALISEWINDOW does not recreate the
		/// object and KEYASYNCLANCE then returns false.
		/// </summary>
		public static void KEYASYNCARRETE()
		{
			if (VGF_Initialized == ((byte)100))
			{
				if (VGF_PDA)
				{
					try
					{
						if (VGF_KeyAsync != null)
						{
							try
							{
								VGF_KeyAsync.Free();
							}
							catch (Exception _e1)
							{
								Borland.Delphi.Units.System.fx = _e1;
								Borland.Delphi.Units.System.fx = null;
							}
							try
							{
								VGF_KeyAsync = null;
							}
							catch (Exception _e2)
							{
								Borland.Delphi.Units.System.fx = _e2;
								Borland.Delphi.Units.System.fx = null;
							}
						}
					}
					catch (Exception _e3)
					{
						Borland.Delphi.Units.System.fx = _e3;
						Borland.Delphi.Units.System.fx = null;
					}
				}
			}
		}

		/// <summary>
		/// One-time setup: the marker is set before anything else, so later calls do nothing, even
		/// when VGF_PDA ends up false. Both tables start empty rather than null.
		/// </summary>
		internal static void KEYASYNCINITIALISEWINDOW()
		{
			bool REBOOT = true;
			if (VGF_Initialized != ((byte)100))
			{
				VGF_Initialized = (byte)100;
				VGF_TabTravail = (byte)0;

                VGF_TabCodeID = new TkeyAsyncAffecte[0];
                VGF_TabCodeIDTravail = new TkeyAsyncAffecte[0];

				// Finding \Windows\Coredll.dll sets VGF_PDA. It also mutes the sound as
				// KEYASYNCMUTEDEFAULTSOUND does, and creates the hidden form and VGF_KeyAsync if
				// they are not already set.
				if (System.IO.File.Exists("\\Windows\\Coredll.dll") == REBOOT)
				{
					VGF_PDA = true;
					KEYASYNCMUTEDEFAULTSOUND();
					if (VGF_formClavierAsyncinvisible == null)
					{
						VGF_formClavierAsyncinvisible = new FormClavierAsyncInvisible();
					}
					if (VGF_KeyAsync == null)
					{
						VGF_KeyAsync = new KEYASYNC_OBJET();
					}  
				}
 				else
				{
					VGF_PDA = false;
				}
			}
		}

		/// <summary>
		/// Linear search for an exact match on all four key fields; it returns the first matching
		/// index, or -1 for a null or empty table or when nothing matches.
		/// </summary>
		internal static int KEYASYNCRECHAFFECTATION(bool Alt, bool Ctrl, bool Shift, uint CodeVK)
		{
			int Numkeyasync;
			int Result = -1;
			int Len = ((VGF_TabCodeID != null) ? VGF_TabCodeID.Length : 0);
			if (Len > 0)
			{
				int tmpFor0 = Len-1;
				for (Numkeyasync = 0; Numkeyasync <= tmpFor0; Numkeyasync++)
				{
					if ((VGF_TabCodeID[Numkeyasync].keyAsync_Alt == Alt)
						&& (VGF_TabCodeID[Numkeyasync].keyAsync_Ctrl == Ctrl)
						&& (VGF_TabCodeID[Numkeyasync].keyAsync_Shift == Shift)
						&& (VGF_TabCodeID[Numkeyasync].keyAsync_CodeVK == CodeVK))
					{
						Result = Numkeyasync;
						break;
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Same search as KEYASYNCRECHAFFECTATION, but over VGF_TabCodeIDTravail.
		/// </summary>
		internal static int KEYASYNCRECHAFFECTATIONTRAVAIL(bool Alt, bool Ctrl, bool Shift, uint CodeVK)
		{
			int Numkeyasync;
			int Result = -1;
			int Len = ((VGF_TabCodeIDTravail != null) ? VGF_TabCodeIDTravail.Length : 0);
			if (Len > 0)
			{
				int tmpFor0 = Len-1;
				for (Numkeyasync = 0; Numkeyasync <= tmpFor0; Numkeyasync++)
				{
					if ((VGF_TabCodeIDTravail[Numkeyasync].keyAsync_Alt == Alt)
						&& (VGF_TabCodeIDTravail[Numkeyasync].keyAsync_Ctrl == Ctrl)
						&& (VGF_TabCodeIDTravail[Numkeyasync].keyAsync_Shift == Shift)
						&& (VGF_TabCodeIDTravail[Numkeyasync].keyAsync_CodeVK == CodeVK))
					{
						Result = Numkeyasync;
						break;
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Empties the live table, with the 1 and 2 markers around the change, unless
		/// VGF_TabTravail is 100; VGF_TabCodeIDTravail keeps whatever it referred to.
		/// </summary>
		public static void KEYASYNCLIBERETOUT()
		{
			if (VGF_TabTravail != ((byte)100))
			{
				VGF_TabTravail = (byte)1;

				VGF_TabCodeID = new TkeyAsyncAffecte[0];

				VGF_TabTravail = (byte)2;
			}
		}

		/// <summary>
		/// True only when neither Alt nor Ctrl is set and the code is 32 or falls in 65–90, 48–57,
		/// 96–111 or 187–190; Shift is not considered.
		/// </summary>
		internal static bool KEYASYNCISAFFICHABLE(int CodeVK, bool Alt, bool Ctrl)
		{
			bool Result = false;
			if ((!Alt) && (!Ctrl))
			{
				if ((CodeVK >= 65 && CodeVK <= 65+26-1)
					|| (CodeVK == 32)
					|| (CodeVK >= 48 && CodeVK <= 48+10-1)
					|| (CodeVK >= 96 && CodeVK <= 96+16-1)
					|| (CodeVK >= 187 && CodeVK <= 187+4-1))
				{
					Result = true;
				}
			}
			return Result;
		}

		/// <summary>
		/// Returns 0 when not on the Coredll.dll device or when nothing was stored; otherwise it
		/// returns the binding's index plus one.
		/// </summary>
		public static int KEYASYNCAFFECTE(bool Alt, bool Ctrl, bool Shift, int CodeVK, IntPtr HwndFenDest, int CodeKeyDown, bool bip)
		{
			KEYASYNCINITIALISEWINDOW();
			int Result;
			int Numkeyasync;
			if (!VGF_PDA)
			{
				Result = 0;
			}
			else
			{
				Numkeyasync = 0;
				// The codes 18, 17 and 16 are the ones COMPAREETATALTCTRLSHIFT reads for Alt, Ctrl
				// and Shift; they are turned into 0, which the next test rejects, so a modifier
				// alone is never bound.
				if ((CodeVK == 18) || (CodeVK == 17) || (CodeVK == 16))
				{
					CodeVK = 0;
				}
				// A missing window handle, a non-positive key-down code or the edit marker at 100
				// also leave the result at 0.
				if (CodeVK > 0 && HwndFenDest != IntPtr.Zero && CodeKeyDown > 0)
				{
					if (VGF_TabTravail != ((byte)100))
					{
						VGF_TabTravail = (byte)1;
						// Binding the same combination again only replaces the target window, the
						// key-down code and the beep flag; IsAffichable and EtatDernTps keep their
						// values.
						int Numkeyasunc = KEYASYNCRECHAFFECTATION(Alt, Ctrl, Shift, (uint)CodeVK);
						if (Numkeyasunc >= 0)
						{
							VGF_TabCodeID[Numkeyasunc].keyAsync_HwndFenDest = HwndFenDest;
							VGF_TabCodeID[Numkeyasunc].keyAsync_CodeKeyDown = CodeKeyDown;
							VGF_TabCodeID[Numkeyasunc].keyAsync_Bip = bip;
							Numkeyasync = Numkeyasunc + 1;
						}
						else
						{
							// Appends by building a new array one entry longer and copying the old
							// entries across. Example: with 2 bindings, LenAffect becomes 3, the
							// new entry goes to index 2 and 3 is returned. The new array also
							// stops sharing with VGF_TabCodeIDTravail.
							int LenAffect = ((VGF_TabCodeID != null) ? VGF_TabCodeID.Length : 0);
							LenAffect++;
							Numkeyasync = LenAffect;

							TkeyAsyncAffecte NouvAffect;
							TkeyAsyncAffecte[] AncienTab = VGF_TabCodeID;
							int TailleInit = LenAffect;
							if (LenAffect < 0)
							{
								TailleInit = 0;
							}
							TkeyAsyncAffecte[] NouveauTab = new TkeyAsyncAffecte[TailleInit];
							if (LenAffect > 0 && AncienTab != null)
							{
								int LenCopie = AncienTab.Length;
								if (LenCopie > LenAffect)
								{
									LenCopie = LenAffect;
								}
								if (LenCopie > 0)
								{
									System.Array.Copy(AncienTab, NouveauTab, LenCopie);
								}
							}
							VGF_TabCodeID = NouveauTab;

							NouvAffect.keyAsync_Alt = Alt;
							NouvAffect.keyAsync_Ctrl = Ctrl;
							NouvAffect.keyAsync_Shift = Shift;
							NouvAffect.keyAsync_CodeVK = (uint)CodeVK;
							NouvAffect.keyAsync_HwndFenDest = HwndFenDest;
							NouvAffect.keyAsync_CodeKeyDown = CodeKeyDown;
							NouvAffect.keyAsync_Bip = bip;
							NouvAffect.keyAsync_IsAffichable = KEYASYNCISAFFICHABLE(CodeVK, Alt, Ctrl);
							NouvAffect.keyAsync_EtatDernTps = 0;
                            VGF_TabCodeID[LenAffect - 1] = NouvAffect;
						}
						VGF_TabTravail = (byte)2;
					}
				}
				// Numkeyasync is still 0 here if any guard above stopped the binding.
				Result = Numkeyasync;
			}
			return Result;
		}

		/// <summary>
		/// Returns false unless setup has run, VGF_PDA is set and VGF_KeyAsync exists; otherwise it
		/// returns what KEYASYNC_LANCE returns.
		/// </summary>
		public static bool KEYASYNCLANCE()
		{
			bool REBOOT = true;
			bool Result = false;
			if (VGF_Initialized == ((byte)100))
			{
				if (VGF_PDA == REBOOT)
				{
					if (VGF_KeyAsync != null)
					{
						Result = VGF_KeyAsync.KEYASYNC_LANCE();
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// Same guards as KEYASYNCLANCE, passing through to KEYASYNC_STOP.
		/// </summary>
		public static bool KEYASYNCSTOP()
		{
			bool REBOOT = true;
			bool Result = false;
			if (VGF_Initialized == ((byte)100))
			{
				if (VGF_PDA == REBOOT)
				{
					if (VGF_KeyAsync != null)
					{
						Result = VGF_KeyAsync.KEYASYNC_STOP();
					}
				}
			}
			return Result;
		}

		/// <summary>
		/// For each live binding, copies EtatDernTps from the working-table entry with the same
		/// four key fields, or resets it to 0 when there is none, so state survives a rebuild of
		/// the table.
		/// </summary>
		internal static void COPIETABCODEID()
		{
			int Xi, Xnum;
			int Len = ((VGF_TabCodeID != null) ? VGF_TabCodeID.Length : 0);
			if (Len > 0)
			{
				int tmpFor1 = Len-1;
				for (Xi = 0; Xi <= tmpFor1; Xi++)
				{
					Xnum = KEYASYNCRECHAFFECTATIONTRAVAIL(VGF_TabCodeID[Xi].keyAsync_Alt, VGF_TabCodeID[Xi].keyAsync_Ctrl, VGF_TabCodeID[Xi].keyAsync_Shift
						,VGF_TabCodeID[Xi].keyAsync_CodeVK);
					if (Xnum < 0)
					{
						VGF_TabCodeID[Xi].keyAsync_EtatDernTps = 0;
					}
					else
					{
						VGF_TabCodeID[Xi].keyAsync_EtatDernTps = VGF_TabCodeIDTravail[Xnum].keyAsync_EtatDernTps;
					}
				}
			}
			// This assigns the reference, not a copy: both fields then point to one array, and
			// in-place updates made through either field show in both.
			VGF_TabCodeIDTravail = VGF_TabCodeID;
		}

		/// <summary>
		/// Reads the key through GetAsyncKeyState; the key counts as pressed when bit 15 (2^15 =
		/// 32768) of the result is set. Any exception gives false.
		/// </summary>
		internal static bool TOUCHEAPPUYEE(int VKCode)
		{
			bool Result;
			try
			{
				int i = GetAsyncKeyState(VKCode);
				Result = (i & (((int)System.Math.Pow(2, 15)))) == (((int)System.Math.Pow(2, 15)));
			}
			catch (Exception _e4)
			{
				object E = _e4;
				Borland.Delphi.Units.System.fx = E;
				Result = false;
				Borland.Delphi.Units.System.fx = null;
			}
			return Result;
		}

		/// <summary>
		/// True only when the current state of keys 18, 17 and 16 matches the expected Alt, Ctrl
		/// and Shift flags; the checks stop at the first mismatch.
		/// </summary>
		internal static bool COMPAREETATALTCTRLSHIFT(bool EtatAttenduAlt, bool EtatAttenduCtrl, bool EtatAttenduShift)
		{
			bool Result = false;
			if (TOUCHEAPPUYEE((int)18) == EtatAttenduAlt)
			{
				if (TOUCHEAPPUYEE((int)17) == EtatAttenduCtrl)
				{
					if (TOUCHEAPPUYEE((int)16) == EtatAttenduShift)
					{
						Result = true;
					}            
				}
			}
			return Result;
		}

		/// <summary>
		/// Sends the down event before the up event, so one backspace is produced.
		/// </summary>
		internal static void KEYASYNCENVOIBKSP()
		{
			keybd_event((byte)8, (byte)0, (int)(0), 0);  //backspace key down
			keybd_event((byte)8, (byte)0, (int)(2), 0);  //backspace key up
		}


        public static void jh()
        {
        }

	}
}
