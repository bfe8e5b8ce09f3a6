/*
 * Provides static helpers for a program that runs either on Windows CE handheld devices or on
 * desktop Windows. It declares native imports for both platforms and picks between them at run
 * time from FMateriel.M_PDA(). A key-binding table, XTabTouches, links up to 50 action numbers to
 * key codes. TOUCHEAFFECTE and TOUCHESPECIALEDECLARE fill it, TOUCHEACTION looks a key up, and
 * TOUCHETESTE acts on a few of the action numbers. Other helpers pack uint values into byte
 * buffers, upper-case text through a 256-entry table, split the process command line into
 * XAppArguments and forward window messages.
 */
namespace fgeneral.Units
{
    using System;
    using System.Reflection;
    using System.Runtime;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    using Borland.Delphi;

    using Microsoft.WindowsCE.Forms;

    public sealed partial class fgeneral
    {

#region Variable Declarations

        /// <summary>
        /// Key code bound to each action: index n-1 holds the key for action n (1..50), and 0 means
        /// the action has no key. TOUCHEAFFECTEPOSITION refuses to store a nonzero code that
        /// already sits at another position, so each nonzero code appears at most once through that
        /// path.
        /// </summary>
        internal static ushort[] XTabTouches = new ushort[50];
        /// <summary>
        /// Key codes of the special keys 1..10 at index n-1, with 0 meaning not declared.
        /// TOUCHESPECIALEDECLARE writes them, and TOUCHEAFFECTE reads them when given -1..-10.
        /// </summary>
        internal static ushort[] XTabTouchesSpeciales = new ushort[10];
        internal static string Xrepexe;
        internal static string Xnomexe;
        internal static string XrepAppPda;
        internal static int Xtimerchoix;
        /// <summary>
        /// Words of the process command line, built by ECRITAPPARGUMENTS. When the list is
        /// non-empty, element 0 is set to the executing module's path.
        /// </summary>
        internal static string[] XAppArguments;
        internal static int Xtickappuicar;
        internal static FormInvisible XFenInvisible;
        /// <summary>
        /// Target window and on/off switch for TOUCHEENVOISPECIALMSG; nothing is sent unless both
        /// are set.
        /// </summary>
        internal static nint XFenSpecialMsg;
        internal static bool XFenSpecialMsgActif;
        internal static bool XEspacePremCarRefus = false;

        internal static nint FShWndInputPanel;
        internal static nint FShWndSipButton;
        internal static nint FShWndTaskBar;
        internal static TRect FSrtDesktop;
        internal static TRect FSrtNewDesktop;
        internal static TRect FSrtInputPanel;
        internal static TRect FSrtSipButton;
        internal static byte FSrtInputPanelBorder;
        internal static TRect FSrtTaskBar;
        internal static bool FSDeskTopOk;
        internal static bool FSEtatCourant;
        internal static nint FShWndDesktop;
        /// <summary>
        /// Filled by INITTABUPLOWCHAR for code points 0..255. Until it runs, every entry is '\0',
        /// so table lookups in UPCASESTR and UPCASECHAR would return '\0' for those characters.
        /// </summary>
        internal static char[] TabUpcaseChar = new char[256];
        internal static char[] TabLowcaseChar = new char[256];
        internal static readonly byte[][] hw = new byte[][]
                                                                              {
                                                                                  new byte[] {3, 76, 117, 110},
                                                                                  new byte[] {3, 77, 97, 114},
                                                                                  new byte[] {3, 77, 101, 114},
                                                                                  new byte[] {3, 74, 101, 117},
                                                                                  new byte[] {3, 86, 101, 110},
                                                                                  new byte[] {3, 83, 97, 109}, new byte[] {3, 68, 105, 109}
                                                                              };

#endregion

#region External Methods

        /// <summary>
        /// CreateProcess
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="CreateProcess",CharSet=CharSet.Auto)]
        internal extern static int CreateProcess(String imageName, String cmdLine, nint lpProcessAttributes, nint lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, nint lpEnvironment, nint lpszCurrentDir, [In] ref CStartupInfo si, ref CProcessInfo pi);

        /// <summary>
        /// WaitForSingleObject
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="WaitForSingleObject",SetLastError=true)]
        internal extern static uint WaitForSingleObject(nint Handle, uint Waitfor);

        /// <summary>
        /// CloseHandle
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="CloseHandle",CharSet=CharSet.Auto)]
        internal extern static int CloseHandle(nint Handle);

        /// <summary>
        /// SetLocalTime
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="SetLocalTime",CharSet=CharSet.Auto)]
        internal extern static LongBool SetLocalTime(ref SystemTime lpSystemTime);

        /// <summary>
        /// GetLocalTime
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="GetLocalTime",CharSet=CharSet.Auto)]
        internal extern static LongBool GetLocalTime(ref SystemTime lpSystemTime);

        /// <summary>
        /// PlaySoundW
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="PlaySoundW",CharSet=CharSet.Auto)]
        internal extern static bool PlaySoundW(String lpszName, nint hModule, int dwFlags);

        /// <summary>
        /// PlaySoundX
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="PlaySoundW",SetLastError=true)]
        internal extern static bool PlaySoundX(byte[] bufferWav, nint hModule, int dwFlags);

        /// <summary>
        /// FindWindowW
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="FindWindowW",CharSet=CharSet.Auto)]
        internal extern static nint FindWindowW(String lpClassName, String lpWindowName);

        /// <summary>
        /// SetForegroundWindow
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="SetForegroundWindow",CharSet=CharSet.Auto)]
        internal extern static bool SetForegroundWindow(nint HwndFen);

        /// <summary>
        /// MoveWindow
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="MoveWindow",CharSet=CharSet.Auto)]
        internal extern static bool MoveWindow(nint hWndFen, int X, int Y, int nWidth, int nHeight, bool bRepaint);

        /// <summary>
        /// GetSystemMetrics
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="GetSystemMetrics",CharSet=CharSet.Auto)]
        internal extern static int GetSystemMetrics(int nindex);

        /// <summary>
        /// ShowWindow
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="ShowWindow",CharSet=CharSet.Auto)]
        internal extern static bool ShowWindow(nint HwndFen, int Cmdshow);

        /// <summary>
        /// GetWindowLong
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="GetWindowLong",CharSet=CharSet.Auto)]
        internal extern static int GetWindowLong(nint HwndFen, int nItem);

        /// <summary>
        /// GetCapture
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="GetCapture",CharSet=CharSet.Auto)]
        internal extern static nint GetCapture();

        /// <summary>
        /// SetWindowLong
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="SetWindowLong",CharSet=CharSet.Auto)]
        internal extern static void SetWindowLong(nint hWndFen, int GetWindowLongParam, int nValue);

        /// <summary>
        /// IsWindowVisible
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="IsWindowVisible",CharSet=CharSet.Auto)]
        internal extern static bool IsWindowVisible(nint hwndFen);

        /// <summary>
        /// SendMessage
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="SendMessage",CharSet=CharSet.Auto)]
        internal extern static int SendMessage(nint hwndFen, int msg, int wParam, int lParam);

        /// <summary>
        /// SetWindowPos
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="SetWindowPos",CharSet=CharSet.Auto)]
        internal extern static bool SetWindowPos(nint hWndFen, int hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);

        /// <summary>
        /// GetWindowRect
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="GetWindowRect",CharSet=CharSet.Auto)]
        internal extern static int GetWindowRect(nint hwndFen, ref TRect lpRect);

        /// <summary>
        /// SystemParametersInfo
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="SystemParametersInfo",CharSet=CharSet.Auto)]
        internal extern static bool SystemParametersInfo(int uiAction, int uiParam, ref TRect pvParam, int fWinini);

        /// <summary>
        /// MessageBeep
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="MessageBeep",CharSet=CharSet.Auto)]
        internal extern static int MessageBeep(int TypeBeep);

        /// <summary>
        /// EnableWindow
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="EnableWindow",CharSet=CharSet.Auto)]
        internal extern static bool EnableWindow(nint Hwndfen, bool Active);

        /// <summary>
        /// GetSystemMemoryDivision
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="GetSystemMemoryDivision",CharSet=CharSet.Auto)]
        internal extern static bool GetSystemMemoryDivision(ref int StoragePages, ref int RamPages, ref int PageSize);

        /// <summary>
        /// GetCommandLine
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="GetCommandLine",CharSet=CharSet.Auto)]
        internal extern static nint GetCommandLine();

        /// <summary>
        /// SipShowIM
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="SipShowIM",CharSet=CharSet.Auto)]
        internal extern static int SipShowIM(int flags);

        /// <summary>
        /// SetTimeZoneInformation
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="SetTimeZoneInformation" ,CharSet=CharSet.Auto)]
        internal extern static bool SetTimeZoneInformation(byte[] lpTimeZoneInformation);

        /// <summary>
        /// GetTimeZoneInformation
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="GetTimeZoneInformation",CharSet=CharSet.Auto)]
        internal extern static int GetTimeZoneInformation(byte[] lpTimeZoneInformation);

        /// <summary>
        /// SHGetSpecialFolderPath
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="SHGetSpecialFolderPath",CharSet=CharSet.Auto)]
        internal extern static bool SHGetSpecialFolderPath(nint hwndOwner, System.Text.StringBuilder lpszPath, int nFolder, bool fCreate);

        /// <summary>
        /// PeekMessageW
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="PeekMessageW",SetLastError=true)]
        internal extern static bool PeekMessage(out TMsg lpMsg, nint hwnd, uint wMsgFilterMin, uint wMsgFilterMax, uint wRemoveMsg);

        /// <summary>
        /// TranslateMessage
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="TranslateMessage",SetLastError=true)]
        internal extern static bool TranslateMessage(out TMsg lpMsg);

        /// <summary>
        /// DispatchMessageW
        /// </summary>
        [DllImport("Coredll.dll",EntryPoint="DispatchMessageW",SetLastError=true)]
        internal extern static bool DispatchMessage(ref TMsg lpMsg);

        /// <summary>
        /// AllKeys
        /// </summary>
        [DllImport("Coredll.dll", EntryPoint="AllKeys")]
        internal extern static int AllKeys(bool bEnable);

        /// <summary>
        /// PlaySound
        /// </summary>
        internal static bool PlaySoundPC(byte[] bufferwav, int dwFlags)
        {
            // Passes a zero module handle, so the byte array and the caller's flags go unchanged
            // to the desktop PlaySound.
            return PlaySoundPCNative(bufferwav, IntPtr.Zero, dwFlags);
        }

        /// <summary>
        /// The Coredll imports above serve Windows CE, while the WinMM, User32 and Kernel32 imports
        /// here serve desktop Windows. Callers such as SENDMESSAGEHWND and ECRITAPPARGUMENTS choose
        /// one of each pair by M_PDA().
        /// </summary>
        [DllImport("WinMM.dll", EntryPoint="PlaySound")]
        private extern static bool PlaySoundPCNative(byte[] bufferwav, nint hModule, int dwFlags);

        /// <summary>
        /// MessageBeep
        /// </summary>
        [DllImport("User32.dll", EntryPoint="MessageBeep")]
        internal extern static bool MessageBeepPC(int TypeBeep);

        /// <summary>
        /// GetWindowRect
        /// </summary>
        [DllImport("User32.dll", EntryPoint="GetWindowRect")]
        internal extern static bool GetWindowRectPC(nint hwndFen, ref TRect lpRect);

        /// <summary>
        /// SendMessage
        /// </summary>
        [DllImport("User32.dll", EntryPoint="SendMessage")]
        internal extern static int SendMessagePC(nint hwndFen, int msg, int wParam, int lParam);

        /// <summary>
        /// GetCapture
        /// </summary>
        [DllImport("User32.dll", EntryPoint="GetCapture")]
        internal extern static nint GetCapturePC();

        /// <summary>
        /// CreateProcess
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint="CreateProcess")]
        internal extern static int CreateProcessPC(string imageName, string cmdLine, nint lpProcessAttributes, nint lpThreadAttributes, int boolInheritHandles, int dwCreationFlags, nint lpEnvironment, string lpszCurrentDir, [In] ref CStartupInfo si, ref CProcessInfo pi);

        /// <summary>
        /// WaitForSingleObject
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint="WaitForSingleObject",SetLastError=true)]
        internal extern static uint WaitForSingleObjectPC(nint Handle, uint Waitfor);

        /// <summary>
        /// CloseHandle
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint="CloseHandle")]
        internal extern static int CloseHandlePC(nint Handle);

        /// <summary>
        /// SendInput
        /// </summary>
        [DllImport("user32.dll",EntryPoint="SendInput", SetLastError=true)]
        internal extern static uint SendInputPC(uint NbKeyboardInput, TKeyboardInput[] UnTabKeyboardInput, int sizeOfUnKeyboardInput);

        /// <summary>
        /// GetCommandLine
        /// </summary>
        [DllImport("Kernel32.dll", EntryPoint="GetCommandLine",CharSet=CharSet.Auto)]
        internal extern static nint GetCommandLinePC();

        /// <summary>
        /// DLBEEPER_Play
        /// </summary>
        [DllImport("Dl_Api.dll", EntryPoint="DLBEEPER_Play")]
        internal extern static void DAT_SoundBeeper(int nDuration_ms, int nFrequency_hz, bool bAsync, bool bHighPriorityTask);

        /// <summary>
        /// AUDIO_PlayBeeper
        /// </summary>
        [DllImport("AudioApi32.dll", EntryPoint="AUDIO_PlayBeeper",SetLastError=true)]
        internal extern static uint MOTOROLA_AUDIO_PlayBeeper(byte[] InfoAudio);

#endregion

#region Methods

        /// <summary>
        /// Constructeur
        /// </summary>
        static fgeneral()
        {
            // Forces the class constructors of the runtime-support unit and of FMateriel to run
            // before ig() is called. Those static members are therefore initialised before
            // anything in this class depends on them.
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(FMateriel.Units.FMateriel).TypeHandle);
            fgeneral.ig();
        }

        /// <summary>
        /// ISESPACEPREMCARREFUS
        /// </summary>
        public static bool ISESPACEPREMCARREFUS()
        {
            return XEspacePremCarRefus;
        }

        /// <summary>
        /// UINT32TOBYTES4
        /// </summary>
        internal static byte[] UINT32TOBYTES4(uint valeur, ref bool RetOk)
        {
            // RetOk starts false and becomes true only after the copy succeeds. The result is
            // always a new 4-byte array, left all zero on failure. Byte order follows
            // BitConverter, which uses the machine's endianness; on a little-endian device
            // 0x01020304 gives {4, 3, 2, 1}.
            RetOk = false;
            int n;
            byte[] Ret, retConvert;
            byte[] _param1 = new byte[4];
            try {
                retConvert = BitConverter.GetBytes(valeur);
                // BitConverter.GetBytes on a uint yields 4 bytes, so n is 4 and the range check
                // below passes.
                n = retConvert?.Length ?? 0;
                if ((n > 0) && (n <= 4)) {
                    try {
                        Buffer.BlockCopy(retConvert, 0, _param1, 0, n);
                        RetOk = true;
                    }   catch (Exception) {
                    }
                }
            }   catch (Exception) {
            }
            Ret = _param1;
            return Ret;
        }

        /// <summary>
        /// AFFECTEUINT32BYTES
        /// </summary>
        internal static bool AFFECTEUINT32BYTES(ref byte[] infos, uint valeur, int Offset)
        {
            // Writes the 4 bytes of valeur into infos[Offset..Offset+3] and returns true, or
            // returns false and leaves infos untouched. A 10-byte buffer accepts offsets 0 to 6,
            // and offset 7 fails the Offset + 4 <= length test.
            bool Ret = false;
            byte[] retConvert;
            bool retConvert2 = default(bool);
            // If Offset + 4 overflows to a negative value, this test passes, but BlockCopy then
            // throws and the catch below keeps the result false.
            if (((infos != null) && (Offset >= 0)) && ((Offset + 4) <= (infos?.Length ?? 0)))
            {
                // retConvert2 receives the success flag of the conversion, and the bytes are
                // copied only when it is true and the array holds exactly 4 bytes.
                retConvert = fgeneral.UINT32TOBYTES4(valeur, ref retConvert2);
                if (retConvert2 && ((retConvert?.Length ?? 0) == 4))
                {
                    try
                    {
                        Buffer.BlockCopy(retConvert, 0, infos, Offset, 4);
                        Ret = true;
                    }
                    catch (Exception)
                    {
                    }
                }
            }
            return Ret;
        }

        /// <summary>
        /// SENDMESSAGEHWND
        /// </summary>
        public static int SENDMESSAGEHWND(nint hwndFen, int msg, int wParam, int lParam)
        {
            // Sends through the Coredll SendMessage when M_PDA() is true and through the User32
            // one otherwise. Any exception, such as a DllNotFoundException on the wrong platform,
            // yields 0.
            int Ret;
            try
            {
                if (FMateriel.Units.FMateriel.M_PDA())
                {
                    Ret = fgeneral.SendMessage(hwndFen, msg, wParam, lParam);
                }
                else
                {
                    Ret = fgeneral.SendMessagePC(hwndFen, msg, wParam, lParam);
                }
            }
            catch (Exception)
            {
                Ret = 0;
            }
            return Ret;
        }

        /// <summary>
        /// TOUCHEAFFECTEPOSITION
        /// </summary>
        internal static bool TOUCHEAFFECTEPOSITION(ushort carcode, byte position)
        {
            // Position 0 clears all 50 bindings. Positions 1..50 store carcode unless the same
            // nonzero code is already bound to a different position, and positions above 50 fail.
            // The method returns true on success.
            int i;
            bool Erreur = false;
            if (position == 0)
            {
                i = 1;
                do
                {
                    XTabTouches[i - 1] = 0;
                    ++i;
                }   while (i != 51);
            }   else
                if (position <= 50)
                {
                    // A code of 0 skips the duplicate search, so storing 0 simply unbinds that
                    // position.
                    if (carcode != 0)
                    {
                        i = 1;
                        do
                        {
                            // Example: if key 112 is at position 3, assigning 112 to position 5
                            // fails and position 3 keeps it, while assigning 112 to position 3
                            // again succeeds.
                            if ((i != position) && (XTabTouches[i - 1] == carcode))
                            {
                                Erreur = true;
                                break;
                            }
                            ++i;
                        }   while (i != 51);
                    }
                    if (!Erreur)
                    {
                        XTabTouches[position - 1] = carcode;
                    }
                }   else
                    {
                        Erreur = true;
                    }
            return !Erreur;
        }

        /// <summary>
        /// TOUCHEAFFECTE
        /// </summary>
        public static bool TOUCHEAFFECTE(int F1aF24ouSpe1aSpe10, byte action)
        {
            // Turns the first argument into a key code and binds it to action number action.
            // Values 1..24 map to the Windows virtual-key codes VK_F1..VK_F24 (112..135), values
            // -1..-10 map to the declared special keys, and anything else fails. Action 0 clears
            // the whole table whatever the key, and actions above 50 fail.
            bool Ret;
            if (action == 0)
            {
                fgeneral.TOUCHEAFFECTEPOSITION(0, 0);
                Ret = true;
            }   else
                if (action <= 50)
                {
                    ushort carcode;
                    switch (F1aF24ouSpe1aSpe10)
                    {
                    case -1:
                        // An undeclared special key reads as 0, which TOUCHEAFFECTEPOSITION stores
                        // and so unbinds the action.
                        carcode = XTabTouchesSpeciales[0];
                        break;
                    case -2:
                        carcode = XTabTouchesSpeciales[1];
                        break;
                    case -3:
                        carcode = XTabTouchesSpeciales[2];
                        break;
                    case -4:
                        carcode = XTabTouchesSpeciales[3];
                        break;
                    case -5:
                        carcode = XTabTouchesSpeciales[4];
                        break;
                    case -6:
                        carcode = XTabTouchesSpeciales[5];
                        break;
                    case -7:
                        carcode = XTabTouchesSpeciales[6];
                        break;
                    case -8:
                        carcode = XTabTouchesSpeciales[7];
                        break;
                    case -9:
                        carcode = XTabTouchesSpeciales[8];
                        break;
                    case -10:
                        carcode = XTabTouchesSpeciales[9];
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 24:
                        // Example: 5 gives 112 + 5 - 1 = 116, which is VK_F5.
                        carcode = (ushort)(112 + F1aF24ouSpe1aSpe10 - 1);
                        break;
                    default:
                        carcode = 65535;
                        break;
                    }
                    // 65535 is the marker for an argument outside both ranges; no real binding is
                    // attempted for it.
                    if (carcode == 65535)
                    {
                        Ret = false;
                    }   else
                        {
                            Ret = fgeneral.TOUCHEAFFECTEPOSITION(carcode, action);
                        }
                }   else
                    {
                        Ret = false;
                    }
            return Ret;
        }

        /// <summary>
        /// TOUCHESPECIALEDECLARE
        /// </summary>
        public static bool TOUCHESPECIALEDECLARE(byte NumSpe1a10, ushort carcode)
        {
            // Redeclares special key NumSpe1a10 as carcode, and 65535 is treated as 0, which
            // undeclares it. Number 0 undeclares all ten keys, and numbers above 10 fail. Any
            // action bound to the old code is moved to the new code, so the action keeps its key
            // slot across the change.
            byte i;
            ushort car;
            int n;
            bool Ret;
            if (carcode == 65535)
            {
                carcode = 0;
            }
            if (NumSpe1a10 == 0)
            {
                // For every declared special key, the first action holding its code is unbound
                // before the key itself is zeroed. The method then reports success without
                // checking anything else.
                n = 1;
                do
                {
                    car = XTabTouchesSpeciales[n - 1];
                    if (car != 0)
                    {
                        i = 1;
                        do
                        {
                            if (XTabTouches[i - 1] == car)
                            {
                                XTabTouches[i - 1] = 0;
                                break;
                            }
                            ++i;
                        }   while (i != 51);
                    }
                    XTabTouchesSpeciales[n - 1] = 0;
                    ++n;
                }   while (n != 11);
                Ret = true;
            }   else
                if (NumSpe1a10 <= 10)
                {
                    // iEgal records the 1-based action that held the old code, or 0 if none held
                    // it.
                    byte iEgal = 0;
                    car = XTabTouchesSpeciales[NumSpe1a10 - 1];
                    if (car != 0)
                    {
                        i = 1;
                        do
                        {
                            if (XTabTouches[i - 1] == car)
                            {
                                XTabTouches[i - 1] = 0;
                                iEgal = i;
                                break;
                            }
                            ++i;
                        }   while (i != 51);
                    }
                    // The new code must be stored before TOUCHEAFFECTE runs, because TOUCHEAFFECTE
                    // reads XTabTouchesSpeciales to find the code for -NumSpe1a10.
                    XTabTouchesSpeciales[NumSpe1a10 - 1] = carcode;
                    if (iEgal != 0)
                    {
                        // Example: special 2 was 200 and bound to action 7. Declaring it as 201
                        // clears action 7 and stores 201, and this call then writes 201 at
                        // position 7. If 201 is already bound to action 9, the call fails, special
                        // 2 is reset to 0 and action 7 stays unbound.
                        Ret = fgeneral.TOUCHEAFFECTE(NumSpe1a10 * -1, iEgal);
                        if (!Ret)
                        {
                            XTabTouchesSpeciales[NumSpe1a10 - 1] = 0;
                        }
                    }   else
                        {
                            Ret = true;
                        }
                }   else
                    {
                        Ret = false;
                    }
            return Ret;
        }

        /// <summary>
        /// TOUCHEACTION
        /// </summary>
        public static byte TOUCHEACTION(ushort carcode)
        {
            // Returns the 1-based action bound to carcode, or 0 when none is. The bounds exclude 0
            // and 65535, so empty slots are never reported as matches. Example: XTabTouches[20] =
            // 116 gives TOUCHEACTION(116) = 21.
            int n;
            byte Ret = 0;
            if ((carcode > 0) && (carcode < 65535))
            {
                n = 1;
                do
                {
                    if (carcode == XTabTouches[n - 1])
                    {
                        Ret = (byte)n;
                        break;
                    }
                    ++n;
                }   while (n != 51);
            }
            return Ret;
        }

        /// <summary>
        /// TOUCHEENVOISPECIALMSG
        /// </summary>
        public static void TOUCHEENVOISPECIALMSG()
        {
            // Sends a fixed WM_KEYDOWN message (0x0100) with fixed wParam and lParam. It does so
            // only after ENVOISPECIALMSGACTIF(true) and after TOUCHESPECIALMSG has registered a
            // window.
            if ((XFenSpecialMsgActif == true) && (XFenSpecialMsg != IntPtr.Zero))
            {
                SENDMESSAGEHWND(XFenSpecialMsg, 0x00000100, 0x00000464, 0x001F0001);
            }
        }

        /// <summary>
        /// ENVOISPECIALMSGACTIF
        /// </summary>
        public static void ENVOISPECIALMSGACTIF(bool Activer)
        {
            XFenSpecialMsgActif = Activer;
        }

        /// <summary>
        /// TOUCHESPECIALMSG
        /// </summary>
        public static void TOUCHESPECIALMSG(Form XformAffecte)
        {
            // A null form leaves any previously registered handle in place.
            if (XformAffecte != null)
            {
                XFenSpecialMsg = fgeneral.GETHWND(XformAffecte);
            }
        }

        /// <summary>
        /// TOUCHETESTE
        /// </summary>
        public static bool TOUCHETESTE(ushort carcode)
        {
            // Acts only on actions 2, 4 and 21. Action 2 sends the Escape character (0x1B) through
            // ENVOITOUCHE, action 4 sends a Tab the same way, and action 21 triggers
            // TOUCHEENVOISPECIALMSG. It returns true only for these three; any other action, or an
            // unbound key, returns false with no effect.
            bool Ret = false;
            byte action = fgeneral.TOUCHEACTION(carcode);
            switch (action)
            {
            case 2:
                Ret = true;
                fgeneral.ENVOITOUCHE('\u001B');
                break;
            case 4:
                Ret = true;
                fgeneral.ENVOITOUCHE('\t');
                break;
            case 21:
                Ret = true;
                fgeneral.TOUCHEENVOISPECIALMSG();
                break;
            }
            return Ret;
        }

        /// <summary>
        /// INITTABUPLOWCHAR
        /// </summary>
        internal static void INITTABUPLOWCHAR()
        {
            // The char counter runs from 0 to 255, and the do-while stops once it reaches 256.
            // char.ToUpper and char.ToLower use the current culture, so with a Western culture 'é'
            // (233) maps to 'É' (201).
            char n = '\0';
            do
            {
                TabUpcaseChar[(int)n] = char.ToUpper(n);
                TabLowcaseChar[(int)n] = char.ToLower(n);
                ++n;
            }   while (n != 256);
        }

        /// <summary>
        /// UPCASESTR
        /// </summary>
        public static string UPCASESTR(string lig)
        {
            // Returns "" for null or empty input. Characters 0..255 go through TabUpcaseChar, and
            // any higher character makes the index throw, which the catch turns into char.ToUpper.
            // Example: "abc€" maps a, b and c through the table and '€' through the fallback.
            int i;
            int n;
            string result;
            if ((lig?.Length ?? 0) > 0)
            {
                char[] car = lig.ToCharArray();
                n = car?.Length ?? 0;
                i = 0;
                if (i < n)
                {
                    do
                    {
                        try
                        {
                            car[i] = TabUpcaseChar[(int)car[i]];
                        }
                        catch (Exception)
                        {
                            car[i] = char.ToUpper(car[i]);
                        }
                        ++i;
                    }   while (i < n);
                }
                result = new string(car);
            }   else
                {
                    result = "";
                }
            return result;
        }

        /// <summary>
        /// UPCASECHAR
        /// </summary>
        public static char UPCASECHAR(char car)
        {
            // Uses the same lookup-then-fallback scheme as UPCASESTR, for a single character.
            char Ret;
            try
            {
                Ret = TabUpcaseChar[(int)car];
            }
            catch (Exception)
            {
                Ret = char.ToUpper(car);
            }
            return Ret;
        }

        /// <summary>
        /// LITUUID
        /// </summary>
        public static string LITUUID()
        {
            // Returns whatever FMateriel.M_LITUUID yields, without change.
            string Ret = FMateriel.Units.FMateriel.M_LITUUID();
            return Ret;
        }

        /// <summary>
        /// STRINGTOBYTESX
        /// </summary>
        public static byte[] STRINGTOBYTESX(string ligne)
        {
            // Produces one byte per UTF-16 code unit and keeps only its low 8 bits, because the
            // cast truncates in the default unchecked context. Null or empty input gives an empty
            // array. Example: "A€" gives {65, 0xAC}, since '€' is 0x20AC.
            int i;
            int lg = ligne?.Length ?? 0;
            byte[] Ret = new byte[(lg < 0) ? 0 : lg];
            if (lg > 0)
            {
                i = 1;
                int _param2 = lg;
                if (i <= _param2)
                {
                    _param2++;
                    do
                    {
                        Ret[i - 1] = (byte)(ligne[i - 1]);
                        ++i;
                    }   while (i != _param2);
                }
            }
            return Ret;
        }

        /// <summary>
        /// ACTIVEALLKEYS
        /// </summary>
        public static void ACTIVEALLKEYS(bool active)
        {
            // Calls the Coredll AllKeys only when M_PDA() is true, and ignores any exception from
            // it. On desktop Windows the call does nothing.
            if (FMateriel.Units.FMateriel.M_PDA())
            {
                try
                {
                    fgeneral.AllKeys(active);
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// CARSEPDECIMAL
        /// </summary>
        public static char CARSEPDECIMAL()
        {
            // Formats 9.9 with the current culture and takes the character after the single
            // integer digit. The result is '.' for "9.9" and ',' for "9,9".
            char Ret;
            string Texte = 9.9.ToString();
            Ret = Texte[1];
            return Ret;
        }

        /// <summary>
        /// ECRITAPPARGUMENTS
        /// </summary>
        internal static void ECRITAPPARGUMENTS()
        {
            // erreurarg stays true throughout, so each comparison with it is a test for true.
            bool erreurarg = true;
            try
            {
                int i;
                bool appguil;
                int zarg;
                // appname is the full path of the first module of the executing assembly; it
                // becomes element 0 of the argument list.
                string appname = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
                string ligarguments, mot;
                // On Windows CE, element 0 is the module path, prefixed with a backslash if
                // needed, and parsed words start at index 1. On desktop Windows, words start at
                // index 0, and element 0 is replaced by the module path after parsing.
                if (FMateriel.Units.FMateriel.M_PDA() == erreurarg)
                {
                    if (!string.IsNullOrEmpty(appname) && (appname[0] != '\\'))
                    {
                        appname = "\\" + appname;
                    }
                    Array.Resize(ref XAppArguments, 1);
                    XAppArguments[0] = appname;
                    zarg = 1;
                    ligarguments = Marshal.PtrToStringUni(fgeneral.GetCommandLine());
                } else
                    {
                        XAppArguments = new string[0];
                        zarg = 0;
                        ligarguments = Marshal.PtrToStringUni(fgeneral.GetCommandLinePC());
                    }
                // A space outside quotes ends a word, while inside quotes it is kept. Example:
                // prog "a b" c"d yields the words prog, a b and c"d. An empty pair of quotes
                // produces no word, because empty words are never added.
                if (!string.IsNullOrEmpty(ligarguments))
                {
                    mot = "";
                    appguil = false;
                    int _param2 = ligarguments.Length;
                    i = 1;
                    if (i <= _param2)
                    {
                        _param2++;
                        do
                        {
                            char car = ligarguments[i - 1];
                            if (car == ' ')
                            {
                                if (appguil == erreurarg)
                                {
                                    mot += " ";
                                } else
                                    if (mot.Length > 0)
                                    {
                                        Array.Resize(ref XAppArguments, zarg + 1);
                                        XAppArguments[zarg] = mot;
                                        zarg++;
                                        mot = "";
                                    }
                            } else
                                if (car == '"')
                                {
                                    // A quote as the very first character toggles quoting. A quote
                                    // there has no earlier character to inspect for the rule
                                    // below.
                                    if (i == 1)
                                    {
                                        appguil = !appguil;
                                    } else
                                        if (appguil == erreurarg)
                                        {
                                            // Inside quotes, a quote closes them only when it is
                                            // the last character or is followed by a space;
                                            // otherwise it is kept literally. ligarguments[i] is
                                            // the next character, because i is 1-based.
                                            if (i == ligarguments.Length)
                                            {
                                                appguil = false;
                                            } else
                                                if (ligarguments[i] == ' ')
                                                {
                                                    appguil = false;
                                                } else
                                                    {
                                                        mot += "\"";
                                                    }
                                        } else
                                            {
                                                // Outside quotes, a quote opens quoting only after a
                                                // space; otherwise it is kept literally. i is at
                                                // least 2 here, so ligarguments[i - 2] is the
                                                // previous character.
                                                if (ligarguments[i - 2] == ' ')
                                                {
                                                    appguil = true;
                                                } else
                                                    {
                                                        mot += "\"";
                                                    }
                                            }
                                } else
                                    {
                                        mot += car.ToString();
                                    }
                            ++i;
                        }   while (i != _param2);
                    }
                    // Adds the last word when the line does not end in a space. zarg is not needed
                    // afterwards.
                    if (mot.Length > 0)
                    {
                        Array.Resize(ref XAppArguments, zarg + 1);
                        XAppArguments[zarg] = mot;
                    }
                    // On desktop Windows an empty command line leaves XAppArguments empty, because
                    // this replacement runs only after at least one word was parsed.
                    if (FMateriel.Units.FMateriel.M_PDA() == false)
                    {
                        if ((XAppArguments?.Length ?? 0) >= 1)
                        {
                            XAppArguments[0] = appname;
                        }
                    }
                }
            }   catch (Exception)
            {
                // Any exception during parsing leaves an empty argument list, not a partial one.
                XAppArguments = new string[0];
            }
        }

        /// <summary>
        /// REVEIL
        /// </summary>
        public static void REVEIL()
        {
            // Forwards to FMateriel.M_REVEIL without adding anything.
            FMateriel.Units.FMateriel.M_REVEIL();
        }

#endregion

    }
}
