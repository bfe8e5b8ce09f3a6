/*
 * Holds the shared static state and native entry points for barcode decoders from five makers:
 * PSC, LXE, Datalogic, Honeywell and Motorola. XdeviceType selects the maker, with values 1 to 5
 * named in DCDINFOACTIF. Read codes pass through DCDTRAITECODELU, which trims a line ending and
 * rewrites group-separator and swap characters using the settings that XAscii29 and DCDSWAPCAR
 * leave in static fields, so those must be set before codes are read. The code-type helpers give a
 * maximum length and check fixed-length types, and DCDKEYAPPUYEE polls up to four keys. Other
 * helpers inject keystrokes or window messages, and the timer tick acts on the Honeywell or
 * Motorola device.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace FDecodeurGen.Units {
    public sealed partial class FDecodeurGen {
        /// <summary>
        /// Device handle tested by DCDINFOACTIF: IntPtr.Zero makes a known maker report 0 instead
        /// of 1.
        /// </summary>
        internal static IntPtr XdeviceHdle;
        internal static ushort XdeviceIdentite;
        /// <summary>
        /// Selects the maker branch: 1 PSC, 2 LXE, 3 DATALOGIC, 4 HONEYWELL and 5 MOTOROLA in
        /// DCDINFOACTIF. With 65535, DCDINFOACTIF returns 2 and the keystroke and key-down senders
        /// do nothing.
        /// </summary>
        internal static ushort XdeviceType;
        internal static ushort XdeviceModele;
        /// <summary>
        /// Replacement for each ASCII 29 (group separator) that DCDTRAITECODELU finds in a code.
        /// When it is '\0', those characters are dropped instead.
        /// </summary>
        internal static char XAscii29;
        internal static bool XenvoiClav;
        /// <summary>
        /// Target window for DCD_ENVOIKEYDOWN. Nothing is sent while it is IntPtr.Zero.
        /// </summary>
        internal static IntPtr Xhwndfenkeydown;
        /// <summary>
        /// Key code sent as wParam by DCD_ENVOIKEYDOWN. A value of zero or below stops the send.
        /// </summary>
        internal static int XmsgKeydown;
        /// <summary>
        /// Master switch for DCD_ENVOIKEYDOWN, checked before the window and key code.
        /// </summary>
        internal static bool Xenvoikeydown;
        /// <summary>
        /// Fires DCDTIMERTICK, which turns the timer off again on entry, so each start gives one
        /// tick.
        /// </summary>
        internal static System.Windows.Forms.Timer Xtimer;
        /// <summary>
        /// Character that DCDTRAITECODELU replaces with Xswapcarremplace. DCDSWAPCAR keeps both
        /// '\0' unless it is given a usable pair, and '\0' here turns swapping off.
        /// </summary>
        internal static char Xswapcar;
        internal static char Xswapcarremplace;
        internal static int XTickDernCodeLu;
        internal static bool XTickAttEnCours;
        internal static bool XTickAttAnnule;
        /// <summary>
        /// Decoder object for device type 1.
        /// </summary>
        internal static PSC_DCDOBJET XPSC_DCD;
        internal static TPSC_DcdParam[] XPSC_DCDPARAMORIG;
        /// <summary>
        /// Decoder object for device type 3.
        /// </summary>
        internal static DATALOGIC_DCDOBJET XDATALOGIC_DCD;
        internal static string XDATALOGIC_DCDPARAMORIG;
        /// <summary>
        /// Decoder object for device type 2.
        /// </summary>
        internal static LXE_DCDOBJET XLXE_DCD;
        internal static TLXE_SCANSYMBOLOGY[] XLXE_DCDPARAMORIG;
        /// <summary>
        /// Decoder object for device type 4. DCDTIMERTICK only calls the LED function while this is
        /// non-null.
        /// </summary>
        internal static HONEYWELL_DCDOBJET XHONEYWELL_DCD;
        internal static THONEYWELL_SCANSYMBOLOGY[] XHONEYWELL_DCDPARAMORIG;
        /// <summary>
        /// Decoder object for device type 5. DCDTIMERTICK calls its MOTOROLA_DCDRESCAN only while
        /// it is non-null.
        /// </summary>
        internal static MOTOROLA_DCDOBJET XMOTOROLA_DCD;
    // Windows API Imports ---------------------------------------------
        [DllImport("CoreDll.dll", EntryPoint = "keybd_event", SetLastError = true)]
        internal static extern void Win32_keybd_event(byte bVk, byte bScan, int dwFlags, int dwExtraInfo);

        /// <summary>
        /// The Win32 imports bind to CoreDll.dll, the core system library on Windows CE. The calls
        /// that set SetLastError leave the native error code for Marshal.GetLastWin32Error.
        /// </summary>
        [DllImport("CoreDll.dll", EntryPoint = "CloseHandle", SetLastError = true)]
        internal static extern bool Win32_CloseHandle(
                        IntPtr hObject);

        [DllImport("CoreDll.dll", EntryPoint = "CreateFile", SetLastError = true)]
        internal static extern IntPtr Win32_CreateFile(
                        string lpFileName,
                        int dwDesiredAccess,
                        int dwShareMode,
                        IntPtr lpSecurityAttributes,
                        int dwCreationDispostion,
                        int dwFlagsAndAttributes,
                        IntPtr hTemplateFile);

        [DllImport("CoreDll.dll", EntryPoint = "CreateEvent", SetLastError = true)]
        internal static extern IntPtr Win32_CreateEvent(
                        IntPtr lpEventAttributes,
                        bool bManualReset,
                        bool bInitialState,
                        string lpName );

        [DllImport("CoreDll.dll", EntryPoint = "WaitForSingleObject", SetLastError = true)]
        internal static extern int Win32_WaitForSingleObject(
                        IntPtr hHandle,
                        int dwMilliseconds);

        /// <summary>
        /// The uint is passed unchanged as the operation code that EventModify applies to hEvent.
        /// </summary>
        [DllImport("CoreDll.dll", EntryPoint = "EventModify", SetLastError = true)]
        internal static extern int Win32_EventModify(
                        IntPtr hEvent,
                        uint fonction );

        /// <summary>
        /// The returned short is negative when the high bit is set, meaning the key is down at the
        /// time of the call. DCDKEYAPPUYEE relies on this.
        /// </summary>
        [DllImport("CoreDll.dll", EntryPoint = "GetAsyncKeyState", SetLastError = true)]
        internal static extern short Win32_GetAsyncKeyState(
                        int Key );

        [DllImport("CoreDll.dll", EntryPoint="PlaySoundW", SetLastError=true)]
        internal static extern bool Win32_PlaySoundW(
                        string lpszName,
                        IntPtr hModule,
                        int dwFlags);

        /// <summary>
        /// SendMessage runs synchronously: it returns only once the target window's procedure has
        /// handled the message.
        /// </summary>
        [DllImport("CoreDll.dll", EntryPoint="SendMessage")]
        internal static extern int Win32_SendMessage(
                        IntPtr hwndFen,
                        int msg,
                        int wParam,
                        int lParam );

    // PSC DLL Imports -------------------------------------------------
        [DllImport("decoder.dll", EntryPoint="DcdEnumDevices")]
        internal static extern bool PSC_DcdEnumDevices(
                        int[] deviceCaps);

        /// <summary>
        /// The StringBuilder is marshalled as a native buffer of its capacity, so nMaxLen must not
        /// exceed the capacity the caller gives it. The code type comes back through codeID.
        /// </summary>
        [DllImport("decoder.dll", EntryPoint="DcdReadString")]
        internal static extern int PSC_DcdReadString(
                        IntPtr hFile,
                        int reqID,
                        StringBuilder lpString,
                        int nMaxLen,
                        ref int codeID );

        /// <summary>
        /// Returns a request ID, the value PSC_DcdCancelRequest and PSC_DcdReadString take as
        /// reqID.
        /// </summary>
        [DllImport("decoder.dll", EntryPoint="DcdPostRequestEvent")]
        internal static extern int PSC_DcdPostRequestEvent(
                        IntPtr hFile,
                        int reqType,
                        IntPtr hEvent );

        [DllImport("decoder.dll", EntryPoint="DcdCancelRequest")]
        internal static extern bool PSC_DcdCancelRequest(
                        IntPtr hFile,
                        int reqID );

        /// <summary>
        /// The native side fills the array of TPSC_DcdParam. NbparamArray must not exceed the
        /// array's length, or it would write past the marshalled buffer.
        /// </summary>
        [DllImport("decoder.dll", EntryPoint="DcdGetParams")]
        internal static extern bool PSC_GetParams(
                        TPSC_DcdParam[] paramArray,
                        int NbparamArray );

        [DllImport("decoder.dll", EntryPoint="DcdSetParam")]
        internal static extern bool PSC_SetParam(
                        int index,
                        int valeur );

        [DllImport("decoder.dll", EntryPoint="DcdSetTriggerType")]
        internal static extern bool PSC_DcdSetTriggerType(
                        int trigger,
                        int inputType);

        [DllImport("decoder.dll", EntryPoint="DcdSoftTrigger")]
        internal static extern bool PSC_DcdSoftTrigger(
                        IntPtr hFile,
                        int inputType,
                        int timeout);

        [DllImport("decoder.dll", EntryPoint="DcdSoftTriggerStop")]
        internal static extern bool PSC_DcdSoftTriggerStop();

    // Datalogic DLL Imports -------------------------------------------
        [DllImport("sedapi.DLL", EntryPoint = "?W_Create@DLScannerCWrapper@@SAPAVDLScanner@@XZ")]
        internal static extern int DATALOGIC_CreateClass();

        /// <summary>
        /// Takes the value returned by DATALOGIC_CreateClass; the setup object has its own create
        /// and destroy pair.
        /// </summary>
        [DllImport("sedapi.DLL", EntryPoint = "?W_Destroy@DLScannerCWrapper@@SAXPAVDLScanner@@@Z")]
        internal static extern void DATALOGIC_DestroyClass( 
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?registerLabelEvent@DLScanner@@QAAXPAX@Z")]
        internal static extern void DATALOGIC_registerLabelEvent( 
                        int Classe,
                        IntPtr hHandle);

        [DllImport("sedapi.DLL", EntryPoint = "?deregisterLabelEvent@DLScanner@@QAAXXZ")]
        internal static extern void DATALOGIC_deregisterLabelEvent( 
                        int Classe);

        /// <summary>
        /// Copies label text into the StringBuilder, whose capacity should match
        /// nDestBufferCapacity; the uint result is the native return value.
        /// </summary>
        [DllImport("sedapi.DLL", EntryPoint = "?getLabelText@DLScanner@@QAAIPAGI@Z")]
        internal static extern uint DATALOGIC_getLabelText( 
                        int Classe,
                        StringBuilder pDestBuffer,
                        uint nDestBufferCapacity);

        [DllImport("sedapi.DLL", EntryPoint = "?getIdentifier@DLScanner@@QAAHXZ")]
        internal static extern int DATALOGIC_getIdentifier( 
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?scanEnable@DLScanner@@QAAXXZ")]
        internal static extern void DATALOGIC_scanEnable( 
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?scanDisable@DLScanner@@QAAXXZ")]
        internal static extern void DATALOGIC_scanDisable( 
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?init@DLScanner@@QAA_NXZ")]
        internal static extern bool DATALOGIC_init( 
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?deinit@DLScanner@@QAAXXZ")]
        internal static extern void DATALOGIC_deinit( 
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?X_Create@DLScannerSetupCWrapper@@SAPAVDLScannerSetup@@XZ")]
        internal static extern int DATALOGIC_SetUp_CreateClass();

        [DllImport("sedapi.DLL", EntryPoint = "?X_Destroy@DLScannerSetupCWrapper@@SAXPAVDLScannerSetup@@@Z")]
        internal static extern void DATALOGIC_SetUp_DestroyClass(
                        int Classe);

        /// <summary>
        /// Fills a byte array; its size can be learned first from
        /// DATALOGIC_GetXMLDescriptionTextLength.
        /// </summary>
        [DllImport("sedapi.DLL", EntryPoint = "?X_GetXMLDescriptionText@DLScannerSetupCWrapper@@SAIPAVDLScannerSetup@@PAGI@Z")]
        internal static extern uint DATALOGIC_GetXMLDescriptionText(
                        int Classe,
                        byte[] lpBuff,
                        uint BufSize );

        [DllImport("sedapi.DLL", EntryPoint = "?X_GetXMLDescriptionTextLength@DLScannerSetupCWrapper@@SAIPAVDLScannerSetup@@@Z")]
        internal static extern uint DATALOGIC_GetXMLDescriptionTextLength(
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?X_SetParameter@DLScannerSetupCWrapper@@SAXPAVDLScannerSetup@@KK@Z")]
        internal static extern void DATALOGIC_SetParameter(
                        int Classe,
                        int nParameterIdentifier,
                        int nParameterValue);

        [DllImport("sedapi.DLL", EntryPoint = "?X_SetParameterString@DLScannerSetupCWrapper@@SAXPAVDLScannerSetup@@KPAGI@Z")]
        internal static extern void DATALOGIC_SetParameterString(
                        int Classe,
                        int nParameterIdentifier,
                        byte[] lpBuff,
                        uint BufSize );

        /// <summary>
        /// The string and its length travel separately, so xmlbufferlength must match the length of
        /// the text passed.
        /// </summary>
        [DllImport("sedapi.DLL", EntryPoint = "?X_SetXMLDescriptionText@DLScannerSetupCWrapper@@SA?AW4DLXmlParserStatus@DLScannerSetup@@PAV3@PBGI@Z")]
        internal static extern int DATALOGIC_SetXMLDescriptionText(
                        int Classe,
                        string xmlbuffer,
                        int xmlbufferlength);

        /// <summary>
        /// Press and release come as a pair of entry points, so each press needs a matching
        /// DATALOGIC_InternalReleaseSoftTrigger.
        /// </summary>
        [DllImport("sedapi.DLL", EntryPoint = "?W_PressSoftTrigger@DLScannerCWrapper@@SAXPAVDLScanner@@@Z")]
        internal static extern void DATALOGIC_InternalPressSoftTrigger(
                        int Classe);

        [DllImport("sedapi.DLL", EntryPoint = "?W_ReleaseSoftTrigger@DLScannerCWrapper@@SAXPAVDLScanner@@@Z")]
        internal static extern void DATALOGIC_InternalReleaseSoftTrigger(
                        int Classe );

        /// <summary>
        /// Unlike the other Datalogic calls, this binds to decodeAPI.DLL and takes no class value,
        /// only a parameter index and value.
        /// </summary>
        [DllImport("decodeAPI.DLL", EntryPoint = "DecodeSetParam")]
        internal static extern bool DATALOGIC_DecodeSetParam(
                        int index,
                        int valeur );

    // LXE DLL Imports
        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerSetWindow")]
        internal static extern int LXEScannerSetWindow(
                        IntPtr HwndFen);

        /// <summary>
        /// BufferLen is passed by reference so the native side can both read it and update it. It
        /// should not exceed the length of buffer.
        /// </summary>
        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerGetData")]
        internal static extern int LXEScannerGetData(
                        byte[] buffer,
                        ref int BufferLen);

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerKeysOff")]
        internal static extern int LXEScannerKeysOff();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerKeysOn")]
        internal static extern int LXEScannerKeysOn();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerInputEnable")]
        internal static extern int LXEScannerInputEnable();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerInputDisable")]
        internal static extern int LXEScannerInputDisable();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerCtrlCodeOff")]
        internal static extern int LXEScannerCtrlCodeOff();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerCtrlCodeOn")]
        internal static extern int LXEScannerCtrlCodeOn();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerSymEnable")]
        internal static extern int LXEScannerSymEnable(
                        string symb,
                        bool Active);

        [DllImport("LXEApi.dll", EntryPoint = "LXEHasIntScanner")]
        internal static extern int LXEHasIntScanner();

        /// <summary>
        /// Takes a raw byte array rather than a typed structure, so the caller must size it to the
        /// configuration block the library expects.
        /// </summary>
        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerSymGetConfig")]
        internal static extern int LXEScannerSymGetConfig(
                        byte[] ScanConfig);

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerSymSetConfig")]
        internal static extern int LXEScannerSymSetConfig(
                        byte[] ScanConfig );

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerReset")]
        internal static extern int LXEScannerReset();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerSetParam")]
        internal static extern int LXEScannerSetParam(
                        int Param,
                        int value,
                        int IntScanner );

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerStart")]
        internal static extern int LXEScannerStart();

        [DllImport("LXEApi.dll", EntryPoint = "LXEScannerStop")]
        internal static extern int LXEScannerStop();

    // HONEYWELL DLL Imports
        [DllImport("unitapi.dll", EntryPoint = "ScanLEDTurnOn")]
        internal static extern bool HONEYWELL_ScanLEDTurnOn( 
                        byte nID,
                        byte nState);

        /// <summary>
        /// Windows file names are case-insensitive, so Decoder.dll here names the same file as the
        /// PSC decoder.dll imports; only the entry points differ.
        /// </summary>
        [DllImport("Decoder.dll", EntryPoint = "decGetEngineID")]
        internal static extern int HONEYWELL_decGetEngineID( 
                        ref int pEngineID);

        [DllImport("Decoder.dll", EntryPoint = "decConnect")]
        internal static extern int HONEYWELL_decConnect();

        [DllImport("Decoder.dll", EntryPoint = "decDisconnect")]
        internal static extern int HONEYWELL_decDisconnect();

        [DllImport("Decoder.dll", EntryPoint = "decAimerOn")]
        internal static extern int HONEYWELL_decAimerOn(
                        bool bAimerOn);

        [DllImport("Decoder.dll", EntryPoint = "decInitAsyncDecode")]
        internal static extern int HONEYWELL_decInitAsyncDecode( 
                        IntPtr hEventHandle);

        [DllImport("Decoder.dll", EntryPoint = "decAsyncDecode")]
        internal static extern int HONEYWELL_decAsyncDecode(
                        int nTimeOut,
                        IntPtr hWndHandle);

        /// <summary>
        /// Message bytes go into pchMessage. The code ID, AIM ID, symbology modifier and length
        /// come back through the ref parameters.
        /// </summary>
        [DllImport("Decoder.dll", EntryPoint = "decGetAsyncDecodeResult")]
        internal static extern int HONEYWELL_decGetAsyncDecodeResult(
                        byte[] pchMessage,
                        ref byte pchCodeID,
                        ref byte pchAIMID,
                        ref byte pchSymModifier,
                        ref int repnLength );

        [DllImport("Decoder.dll", EntryPoint = "decScanInProgress")]
        internal static extern bool HONEYWELL_decScanInProgress();

        [DllImport("Decoder.dll", EntryPoint = "decCancelAsyncDecode")]
        internal static extern int HONEYWELL_decCancelAsyncDecode();

        [DllImport("Decoder.dll", EntryPoint = "decEnableDisableSymbology")]
        internal static extern int HONEYWELL_decEnableDisableSymbology(
                        int SymID,
                        bool bEnable);

        /// <summary>
        /// HONEYWELL_decReadSymbologyConfig_1 and HONEYWELL_decReadSymbologyConfig_2 bind the same
        /// native entry point to two structure types. The caller must pick the overload whose
        /// structure matches the symbology being read.
        /// </summary>
        [DllImport("Decoder.dll", EntryPoint = "decReadSymbologyConfig")]
        internal static extern int HONEYWELL_decReadSymbologyConfig_1(
                        int QueryType,
                        int SymID,
                        ref THONEYWELL_SCANSYMBOLOGY_1 SymbConfig);

        [DllImport("Decoder.dll", EntryPoint = "decReadSymbologyConfig")]
        internal static extern int HONEYWELL_decReadSymbologyConfig_2(
                        int QueryType,
                        int SymID,
                        ref THONEYWELL_SCANSYMBOLOGY_2 SymbConfig );

        /// <summary>
        /// Same entry point bound twice with different structure types, matching the two read
        /// overloads above.
        /// </summary>
        [DllImport("Decoder.dll", EntryPoint = "decWriteSymbologyConfig")]
        internal static extern int HONEYWELL_decWriteSymbologyConfig_1( 
                        int SymID,
                        ref THONEYWELL_SCANSYMBOLOGY_1 SymbConfig);

        [DllImport("Decoder.dll", EntryPoint = "decWriteSymbologyConfig")]
        internal static extern int HONEYWELL_decWriteSymbologyConfig_2(
                        int SymID,
                        ref THONEYWELL_SCANSYMBOLOGY_2 SymbConfig );

        /// <summary>
        /// Registers and unregisters a keyboard hook for a window and ID, so each unregister call
        /// must use the same window and ID.
        /// </summary>
        [DllImport("KernelLib.dll", EntryPoint = "RegisterKeyboardHook", SetLastError=true)]
        internal static extern bool HONEYWELL_RegisterKeyboardHook(
                        IntPtr hwndfen,
                        int Id,
                        uint ScanVk);

        [DllImport("KernelLib.dll", EntryPoint = "UnregisterKeyboardHook", SetLastError=true)]
        internal static extern bool HONEYWELL_UnregisterKeyboardHook( 
                        IntPtr hwndfen,
                        int Id);

    // MOTOROLA DLL Imports
        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_Open")]
        internal static extern uint MOTOROLA_SCAN_Open(
                        string ScannerName,
                        ref IntPtr hScanner);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_Close")]
        internal static extern uint MOTOROLA_SCAN_Close(
                        IntPtr hScanner);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_Enable")]
        internal static extern uint MOTOROLA_SCAN_Enable( 
                        IntPtr hScanner);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_Disable")]
        internal static extern uint MOTOROLA_SCAN_Disable(
                        IntPtr hScanner);

        /// <summary>
        /// Returns a native buffer pointer of the kind taken by MOTOROLA_SCAN_ReadLabelMsg and
        /// MOTOROLA_SCAN_DeallocateBuffer.
        /// </summary>
        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_AllocateBuffer_W")]
        internal static extern IntPtr MOTOROLA_SCAN_AllocateBuffer(
                        bool bText,
                        uint dwSize);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_DeallocateBuffer_W")]
        internal static extern uint MOTOROLA_SCAN_DeallocateBuffer( 
                        IntPtr lpScanBuffer);

        /// <summary>
        /// Takes a window handle and message number alongside a timeout. The request ID comes back
        /// through lpdwRequestID, the value MOTOROLA_SCAN_CancelRead takes.
        /// </summary>
        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_ReadLabelMsg_W")]
        internal static extern int MOTOROLA_SCAN_ReadLabelMsg(
                        IntPtr hScanner,
                        IntPtr lpScanBuffer,
                        IntPtr hWndFen,
                        int uiMsgNo,
                        int dwTimeOut,
                        ref uint lpdwRequestID);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_Flush")]
        internal static extern uint MOTOROLA_SCAN_Flush( IntPtr hScanner);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_SetSoftTrigger")]
        internal static extern uint MOTOROLA_SCAN_SetSoftTrigger(
                        IntPtr hScanner,
                        ref bool lpSoftTrigger);

        /// <summary>
        /// The Motorola parameter and decoder calls exchange raw byte arrays, so each array must be
        /// sized to the block the library reads or writes.
        /// </summary>
        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_GetScanParameters_W")]
        internal static extern uint MOTOROLA_SCAN_GetScanParameters( 
                        IntPtr hScanner,
                        byte[] ScanParams);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_SetScanParameters_W")]
        internal static extern uint MOTOROLA_SCAN_SetScanParameters( 
                        IntPtr hScanner,
                        byte[] ScanParams);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_CancelRead")]
        internal static extern uint MOTOROLA_SCAN_CancelRead( 
                        IntPtr hScanner,
                        uint dwRequestID);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_GetEnabledDecoders")]
        internal static extern uint MOTOROLA_SCAN_GetEnabledDecoders( 
                        IntPtr hScanner,
                        byte[] lpDecoderList);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_SetEnabledDecoders")]
        internal static extern uint MOTOROLA_SCAN_SetEnabledDecoders( 
                        IntPtr hScanner,
                        byte[] lpDecoderList);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_GetDecoderParams")]
        internal static extern uint MOTOROLA_SCAN_GetDecoderParams(
                        IntPtr hScanner,
                        byte[] LpDecoder,
                        byte[] LpDecoderParams);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_SetDecoderParams")]
        internal static extern uint MOTOROLA_SCAN_SetDecoderParams(
                        IntPtr hScanner,
                        byte[] LpDecoder,
                        byte[] LpDecoderParams );

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_GetSupportedDecoders")]
        internal static extern uint MOTOROLA_SCAN_GetSupportedDecoders(
                        IntPtr hScanner,
                        byte[] lpDecoderList);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_GetUPCEANParams")]
        internal static extern uint MOTOROLA_SCAN_GetUPCEANParams(
                        IntPtr hScanner,
                        byte[] lpUPCEANParams);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_SetUPCEANParams")]
        internal static extern uint MOTOROLA_SCAN_SetUPCEANParams(
                        IntPtr hScanner,
                        byte[] lpUPCEANParams);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_GetReaderParams")]
        internal static extern uint MOTOROLA_SCAN_GetReaderParams(
                        IntPtr hScanner,
                        byte[] ReaderParams);

        [DllImport("ScnApi32.dll", EntryPoint = "SCAN_SetReaderParams")]
        internal static extern uint MOTOROLA_SCAN_SetReaderParams(
                        IntPtr hScanner,
                        byte[] ReaderParams );


        // Initialization code ------------------
        static FDecodeurGen()
        {
            // Forces the static constructors of the three types this class depends on to run
            // before ij is called.
            RuntimeHelpers.RunClassConstructor(typeof(global::Borland.Delphi.Units.System).TypeHandle);  // UnitScope System
            RuntimeHelpers.RunClassConstructor(typeof(global::FBaseDeRegistreMini.Units.FBaseDeRegistreMini).TypeHandle);  // UnitScope FBaseDeRegistreMini
            RuntimeHelpers.RunClassConstructor(typeof(global::FMateriel.Units.FMateriel).TypeHandle);  // UnitScope FMateriel
            ij();
        }

        //* PROCEDURE DCDSWAPCAR
        public static void DCDSWAPCAR(char swapcar, char swapcarremplace) {
            // Swapping is disabled when either character is '\0' or both are the same. For
            // example, ('|', '|') clears both fields, so DCDTRAITECODELU leaves '|' as it is.
            if( ((swapcar == '\0') || (swapcarremplace == '\0') ) || (swapcar == swapcarremplace) ) {
                    Xswapcar = (char) 0;
                    Xswapcarremplace = (char) 0;
                } else {
                    Xswapcar = swapcar;
                    Xswapcarremplace = swapcarremplace;
            }
        }

        //* FUNCTION DCDTRAITECODELU
        internal static string DCDTRAITECODELU(string CodeLu, bool TesterFin) {
            string Result = "";
            char d;
            bool swapac;
            int e, i;
            int n;
            int Lg;

            // A null code is treated as length 0 and gives "".
            Lg = (CodeLu == null) ? 0 : CodeLu.Length;
            if( (TesterFin == true) && (Lg > 0) ) {
                n = 0;
                // Strips one line ending when TesterFin is set: "\r\n" counts as 2 characters, and
                // a lone "\n" or "\r" counts as 1. For example, "AB\r\n" gives Lg 2 and "AB",
                // while "\n\r" loses only the "\r".
                switch (CodeLu[(Lg - 1)]) {
                    case '\n' :
                     n = 1;
                     if( (Lg >= 2) && (CodeLu[(Lg - 1 - 1)] == '\r') )
                        n ++;
                     break;

                    case '\r' :
                     n = 1;
                     break;

                    default :
                     n = 0;
                     break;
                }
                if( n > 0 ) {
                    Lg = Lg - n;
                    // When the code was only a line ending, Lg drops to 0. The Substring is
                    // skipped and the final else returns "".
                    if( Lg > 0 )
                        CodeLu = CodeLu.Substring(0, Lg);
                }
            }
            if( Lg >= 1 ) {
                // Pos returns a 1-based index, or 0 when the text is absent. The
                // character-by-character rebuild runs only if the code holds ASCII 29 or the
                // active swap character; otherwise the trimmed code is returned as it is.
                if( ((Borland.Delphi.Units.System.Pos("\u001D", CodeLu) > 0) || ((Xswapcar != '\0') && (Borland.Delphi.Units.System.Pos(Xswapcar.ToString(), CodeLu) > 0)) ) ) {
                        Result = "";
                        swapac = (Xswapcar != '\0') && 
                            (Borland.Delphi.Units.System.Pos(Xswapcar.ToString(), CodeLu) > 0);
                        //* FOR e=1 to Length(CodeLu) do
                        e = Lg;
                        i = 1;
                        if (e >= i) {
                           e++;
                           do {
                            d = CodeLu[(i - 1)];
                            if( d == '\u001D' ) {
                               if( XAscii29 != '\0' )
                                  Result += XAscii29;
                            } else {
                               if( swapac == true ) {
                                  // Each replacement is appended to the result and never
                                  // re-examined, so it cannot be swapped or removed again.
                                  if( d == Xswapcar )
                                     Result += Xswapcarremplace;
                                  else
                                     Result += d;
                               } else {
                                  Result += d;
                               }
                            }
                            }
                            while (++i != e);
                        }
                    } else
                    Result = CodeLu;
            } else
                Result = "";
            return Result;
        }  //* DCDTRAITECODELU

        //* FUNCTION DCDCODE2D
        internal static bool DCDCODE2D(char typecode) {
            // True when the code-type character occurs anywhere in Lignebarrecode.codesbarres2d.
            bool Result = Borland.Delphi.Units.System.Pos(typecode.ToString(), Lignebarrecode.codesbarres2d) > 0;
            return Result;
        }

        //* FUNCTION DCDLGCODEMAX
        internal static int DCDLGCODEMAX(char typecode) {
            int Result;
            // Gives 1000 for code types in the 2D list and 55 for every other type.
            if( DCDCODE2D(typecode) )
                Result = 1000;
            else
                Result = 55;
            return Result;
        }

        //* FUNCTION DCDTESTLGCODEFIXE
        internal static bool DCDTESTLGCODEFIXE(char typecode, int Lgmin, int LgMax) {
            bool Result = true;
            int k;
            k = 0;
            switch (typecode) {
                case '\a' :
                    k = 12;
                    break;

                case '\b' :
                case '\t' :
                    k = 8;
                    break;

                case '\n' :
                    k = 13;
                    break;

                case '\u000b' :
                    k = 8;
                    break;

                default :
                    k = 0;
                    break;
            }
            // Fails when the allowed range Lgmin..LgMax excludes k. For example, '\n' (k = 13)
            // with range 8..12 fails because LgMax < 13, and 14..20 fails because Lgmin > 13. The
            // order of Lgmin and LgMax is not checked.
            if( k > 0 ) {
                if( LgMax < k )
                    Result = false;
                else {
                    if( Lgmin > k )
                        Result = false;
                }
            }
            return Result;
        }  //* DCDTESTLGCODEFIXE

        //* FUNCTION DCDKEYAPPUYEE
        internal static bool DCDKEYAPPUYEE(int Key1, int Key2, int Key3, int Key4) {
            bool Result = false;
            // Keys are checked in order from Key1 to Key4, and the checking stops at the first key
            // found down. A value of zero or below skips that slot.
            if( Key1 > 0 ) {
                try {
                        if( Win32_GetAsyncKeyState(Key1) < 0 ) 
                            Result = true;
                } catch(Exception er) {
                    // Any exception from the native call, such as a missing export, is stored in
                    // fx and then cleared, so that key counts as not pressed.
                    object e = (er is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) er).WrappedException : er;
                    Borland.Delphi.Units.System.fx = e;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            if( Result == false ) {
                    if( Key2 > 0 ) {
                            if( Key2 > 0 ) {
                                try {
                                        if( Win32_GetAsyncKeyState(Key2) < 0 ) 
                                            Result = true;
                                } catch(Exception er) {
                                    object e = (er is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) er).WrappedException : er;
                                    Borland.Delphi.Units.System.fx = e;
                                    Borland.Delphi.Units.System.fx = null;
                                }
                            }
                    }
            }
            if( Result == false ) {
                    if( Key3 > 0 ) {
                            if( Key3 > 0 ) {
                                try {
                                        if( Win32_GetAsyncKeyState(Key3) < 0 ) 
                                            Result = true;
                                } catch(Exception er) {
                                    object e = (er is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) er).WrappedException : er;
                                    Borland.Delphi.Units.System.fx = e;
                                    Borland.Delphi.Units.System.fx = null;
                                }
                            }
                    }
            }
            if( Result == false ) {
                    if( Key4 > 0 ) {
                            if( Key4 > 0 ) {
                                try {
                                        if( Win32_GetAsyncKeyState(Key4) < 0 ) 
                                            Result = true;
                                } catch(Exception er) {
                                    object e = (er is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) er).WrappedException : er;
                                    Borland.Delphi.Units.System.fx = e;
                                    Borland.Delphi.Units.System.fx = null;
                                }
                            }
                    }
            }
            return Result;
        }  //* DCDKEYAPPUYEE

        //* PROCEDURE DCDTIMERTICK
        internal static void DCDTIMERTICK(Object sender, System.EventArgs e) {
                // Turned off first so the tick runs once per start, even if the device call below
                // raises an exception or takes a long time.
                Xtimer.Enabled = false;
                switch (XdeviceType) {
                    case 4 :
                     if( XHONEYWELL_DCD != null ) {
                            try {
                                // Calls HONEYWELL_ScanLEDTurnOn(2, 0) for the Honeywell device
                                // only while XHONEYWELL_DCD exists. Any exception is swallowed.
                                HONEYWELL_ScanLEDTurnOn(2, 0);
                            } catch(Exception er) {
                                object exc = (er is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) er).WrappedException : er;
                                Borland.Delphi.Units.System.fx = exc;
                                Borland.Delphi.Units.System.fx = null;
                            }
                     }
                     break;

                    case 5 :
                     // For the Motorola device, asks its decoder object to rescan; other device
                     // types do nothing on the tick.
                     if( XMOTOROLA_DCD != null )
                        XMOTOROLA_DCD.MOTOROLA_DCDRESCAN();
                     break;
                }
        }  //* DCDTIMERTICK

        //* FUNCTION DCDINFOACTIF
        public static byte DCDINFOACTIF(ref string constructeur) {
            // Returns 2 when the maker is not recognized, 0 when it is recognized but XdeviceHdle
            // is IntPtr.Zero, and 1 when it is recognized and the handle is set. For example, type
            // 3 with a handle gives "DATALOGIC" and 1.
            Byte Result = 2;
            constructeur = "";
            if( XdeviceType != 65535 ) {
                    switch (XdeviceType) {
                        case 1 :
                         constructeur = "PSC";
                         break;

                        case 3 :
                         constructeur = "DATALOGIC";
                         break;

                        case 2 :
                         constructeur = "LXE";
                         break;

                        case 4 :
                         constructeur = "HONEYWELL";
                         break;

                        case 5 :
                         constructeur = "MOTOROLA";
                         break;

                        // Type 0, like 65535 and any unlisted value, leaves constructeur empty, so
                        // the result stays 2 with the unlisted-decoder text.
                        case 0 :
                         break;
                    }
                    if( constructeur != "" ) {
                        if (XdeviceHdle == IntPtr.Zero)
                            Result = 0;
                        else
                            Result = 1;
                    }
            }
            if( Result == 2 )
                constructeur = "Décodeur non répertorié";
            return Result;
        }

        //* PROCEDURE DCD_ENVOIKEYDOWN
        internal static void DCD_ENVOIKEYDOWN() {
            // All three settings must be in place: the switch on, a window set and a positive key
            // code.
            if( Xenvoikeydown && (Xhwndfenkeydown != IntPtr.Zero) && (XmsgKeydown > 0) ) {
                    try {
                        if( XdeviceType != 65535 ) {
                            // Message 256 is WM_KEYDOWN, with XmsgKeydown as the key code. The
                            // fixed lParam is passed as given, and the synchronous SendMessage
                            // waits for the window to handle it.
                            Win32_SendMessage(Xhwndfenkeydown, 256, XmsgKeydown, 2031617);
                        }
                    } catch(Exception er) {
                        object e = (er is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) er).WrappedException : er;
                        Borland.Delphi.Units.System.fx = e;
                        Borland.Delphi.Units.System.fx = null;
                    }
            }
        } //* DCD_ENVOIKEYDOWN

        //* PROCEDURE DCD_ENVOITOUCHE
        internal static void DCD_ENVOITOUCHE(char car) {
            byte VKey;
            // The character is used as a virtual-key code after a cast to byte, so a character
            // above 255 keeps only its low byte.
            VKey = (byte) car;
            try {
                if( XdeviceType != 65535 ) {
                    // Two events are sent per key, and the second passes flag 2, KEYEVENTF_KEYUP,
                    // to release it. Exceptions from either call are swallowed.
                    Win32_keybd_event(VKey, 0, 4, 0);
                    Win32_keybd_event(VKey, 0, 2, 0);
                }
            } catch(Exception er) {
                object e = (er is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException) er).WrappedException : er;
                Borland.Delphi.Units.System.fx = e;
                Borland.Delphi.Units.System.fx = null;
            }
        }  //* DCD_ENVOITOUCHE

        //* PROCEDURE DCD_ENVOIENTER
        internal static void DCD_ENVOIENTER() {
            // Character 13 is also VK_RETURN, so this presses and releases the Enter key.
            DCD_ENVOITOUCHE((char) 13);
        }
    }  //* CLASS FDecodeurGen

    //* Types de code (codeID) des codes-barres 2D : PDF417, Aztec, Datamatrix, Maxicode, QR Code
    internal static class Lignebarrecode {
        /// <summary>
        /// DCDCODE2D searches this string for a code-type character, and a match gives DCDLGCODEMAX
        /// its 1000 limit.
        /// </summary>
        internal const string codesbarres2d = "\u0010\u0014\u0015\u0016\u0017";
    }

}  //* NAMESPACE FDecodeurGen.Units
