/*
 * Identifies the handheld terminal the program runs on and exposes its maker, family, model,
 * keyboard, platform, serial and firmware through static M_ getters. Any getter runs MATERIELINIT
 * once. It treats \Windows\Coredll.dll as the mark of a Windows CE device, then tries vendor
 * probes in a fixed order until one returns true, with GETDEVICEINFORMATIONS as the last resort.
 * Probes call vendor DLLs through P/Invoke, swallow exceptions and fill the shared Xtp fields,
 * where 65535 or "" means unknown. The AFF methods turn the codes into text, and M_FIRMWARE,
 * M_BACKLIGHT and M_REVEIL choose a native call from the stored family code.
 */
using System;
using System.IO;
using System.Text;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Borland.Delphi;
using DelphiSystem = Borland.Delphi.Units.System;

namespace FMateriel.Units
{
/// <summary>
/// All members are static, so the Xtp fields hold a single detection result shared by every caller
/// in the process; the class keeps no per-instance state.
/// </summary>
public sealed class FMateriel
{
  /// <summary>
  /// Set to true at the very start of MATERIELINIT, before any probe runs, so detection happens at
  /// most once. It also stops M_FIRMWARE, which MATERIELLXE calls during detection, from
  /// re-entering initialisation. Nothing in this class sets it back to false.
  /// </summary>
  internal static bool XTpInit;
  /// <summary>
  /// True when \Windows\Coredll.dll exists. When false, MATERIELINIT skips every probe, SYSTEMINFO
  /// returns an empty string without calling native code, and M_REVEIL and M_BACKLIGHT do nothing.
  /// </summary>
  internal static bool XTpPda;
  /// <summary>
  /// Maker code set by whichever probe claims the device, turned into a name by M_CONSTRUCTEURAFF.
  /// M_LITUUID and M_REVEIL give code 2, which only MATERIELLXE sets, its own native calls. 65535
  /// means no probe set it.
  /// </summary>
  internal static ushort XtpConstructeur;
  /// <summary>
  /// Family code that M_FIRMWARE, M_BACKLIGHT, M_IDENTITEAFF and M_MODELEAFF switch on to choose
  /// vendor-specific behaviour. A probe that claims a device without recognising it can leave 65535
  /// here; M_FIRMWARE then returns "0.0.0" and M_BACKLIGHT does nothing.
  /// </summary>
  internal static ushort Xtpidentite;
  /// <summary>
  /// Model code whose meaning depends on Xtpidentite. The same number names different devices in
  /// different families, e.g. 5 is "Pegaso" under family 1 but "DT-X5" under family 7, so
  /// M_MODELEAFF always looks at both.
  /// </summary>
  internal static ushort Xtpmodele;
  /// <summary>
  /// Number that M_CLAVIERAFF prints followed by "Touche" or "Touches"; 65535 shows as "Inconnu".
  /// </summary>
  internal static ushort Xtpclavier;
  /// <summary>
  /// Serial number text, empty when no source produced one. MATERIELLXE may fill it from a file
  /// instead of the device, and in that case Xtpnoseriefic is true.
  /// </summary>
  internal static string Xtpnoserie;
  /// <summary>
  /// Free text holding one of three things: a maker label set by a probe, the raw system-info
  /// string (MATERIELBLUEBIRD) or the device-info string (GETDEVICEINFORMATIONS). It starts as "?".
  /// GETDEVICEINFORMATIONS sets "??" when its kernel call failed and "?" when it got no text, and
  /// M_TESTMATERIELAFFGEN tells those cases apart.
  /// </summary>
  internal static string Xtphardinfo;
  /// <summary>
  /// Platform code from PLATEFORMEVERSION: 1 generic CE, 2 smartphone, 3 Pocket PC, 4 Windows
  /// Mobile, and 65535 when the machine is not a CE device.
  /// </summary>
  internal static ushort XtpPlateforme;
  /// <summary>
  /// True only when Xtpnoserie was read from the NumeroSerie.Ser file by the fallback in
  /// MATERIELLXE; MATERIELINIT resets it to false.
  /// </summary>
  internal static bool Xtpnoseriefic;

  /// <summary>
  /// Callers pass no input buffer and a caller-owned output buffer. lpBytesReturned reports how
  /// much was written, and callers use it both to judge success and to limit how many bytes they
  /// parse.
  /// </summary>
  [DllImport("Coredll.dll", EntryPoint="KernelIoControl", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern bool KernelIoControl(
    int dwIoControlCode,
    IntPtr lpInBuf,
    int nInBufSize,
    byte[] lpOutBuf,
    int nOutBufSize,
    ref int lpBytesReturned
  ) ;

  /// <summary>
  /// Fills pvParam with text up to the capacity passed as uiParam; SYSTEMINFO calls it with a
  /// 260-character buffer.
  /// </summary>
  [DllImport("Coredll.dll", EntryPoint="SystemParametersInfoW", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern bool SystemParametersInfoW(
    int uiAction,
    int uiParam,
    StringBuilder pvParam,
    int fWinini
  ) ;

  /// <summary>
  /// Called by M_REVEIL on every CE device whose maker code is not 2.
  /// </summary>
  [DllImport("Coredll.dll", EntryPoint="SystemIdleTimerReset", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern void SystemIdleTimerReset() ;

  /// <summary>
  /// Paired with ReleaseDC in the family-3 branch of M_BACKLIGHT; passing IntPtr.Zero asks for the
  /// device context of the whole screen.
  /// </summary>
  [DllImport("Coredll.dll", EntryPoint="GetDC", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern IntPtr GetDC(
    IntPtr hWndfen
  ) ;

  [DllImport("Coredll.dll", EntryPoint="ReleaseDC", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern void ReleaseDC(
    IntPtr hWndfen,
    IntPtr hDC
  ) ;

  /// <summary>
  /// CreateEvent, EventModify and CloseHandle are used together by HONEYWELL_BacklightReveil and
  /// PSION_BacklightReveil to open a named event, apply EventModify with flag 1 to it and release
  /// the handle at once.
  /// </summary>
  [DllImport("Coredll.dll", EntryPoint="CreateEvent", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern IntPtr CreateEvent(
    IntPtr lpEventAttributes,
    bool bManualReset,
    bool bInitialState,
    StringBuilder lpName
  ) ;

  [DllImport("Coredll.dll", EntryPoint="EventModify", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern bool EventModify(
    IntPtr handle,
    int flags
  ) ;

  [DllImport("Coredll.dll", EntryPoint="CloseHandle", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern bool CloseHandle(
    IntPtr hObject
  ) ;

  /// <summary>
  /// Used by M_BACKLIGHT for family 3, with an 8-byte input block and a 4-byte output block.
  /// </summary>
  [DllImport("Coredll.dll", EntryPoint="ExtEscape", SetLastError=false, CharSet=CharSet.Auto, ExactSpelling=false)]
  internal static extern int ExtEscape(
    IntPtr hdc,
    int nEscape,
    int cbinput,
    byte[] lpszInDate,
    int cboutput,
    byte[] lpszOutDta
  ) ;

  /// <summary>
  /// Each vendor DLL import from here on is called inside a try block. If the library or entry
  /// point is missing on the running device, the P/Invoke call throws (DllNotFoundException or
  /// EntryPointNotFoundException), and the probes read that throw as "not this vendor's device".
  /// </summary>
  [DllImport("Unitapi.dll", EntryPoint="UnitGetSerialNumber", SetLastError=false, ExactSpelling=false)]
  internal static extern bool PSC_UnitGetSerialNumber(
    StringBuilder SerialNumber,
    int nMaxlen
  ) ;

  [DllImport("Unitapi.dll", EntryPoint="UnitGetModel", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSC_UnitGetModel() ;

  [DllImport("Unitapi.dll", EntryPoint="KbdGetModel", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSC_KbdGetModel() ;

  [DllImport("Unitapi.dll", EntryPoint="UnitGetFirmwareVersion", SetLastError=false, ExactSpelling=false)]
  internal static extern bool PSC_UnitGetFirmwareVersion(
    StringBuilder FirmVersion,
    int nMaxLen
  ) ;

  [DllImport("Unitapi.dll", EntryPoint="DispBkltEnable", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSC_DispBkltEnable(
    int activation
  ) ;

  /// <summary>
  /// The LXE imports double as a presence test: MATERIELLXE claims the device only when
  /// LXE_VersionAPI returns 1, and M_FIRMWARE parses the text from that same call into a date-based
  /// number.
  /// </summary>
  [DllImport("lxeapi.dll", EntryPoint="LXEInfoGetUUID", SetLastError=false, ExactSpelling=false)]
  internal static extern int LXE_InfoGetUUID(byte[] UUID) ;

  [DllImport("lxeapi.dll", EntryPoint="LXEVersionAPI", SetLastError=false, ExactSpelling=false)]
  internal static extern int LXE_VersionAPI(byte[] VersionAPI) ;

  [DllImport("lxeapi.dll", EntryPoint="LXEKbdTypeGet", SetLastError=false, ExactSpelling=false)]
  internal static extern int LXE_KbdTypeGet() ;

  [DllImport("lxeapi.dll", EntryPoint="LXEVersionSerial", SetLastError=false, ExactSpelling=false)]
  internal static extern int LXE_VersionSerial(byte[] buffer) ;

  [DllImport("lxeapi.dll", EntryPoint="LXEForceSystemPrimaryEvent", SetLastError=false, ExactSpelling=false)]
  internal static extern int LXE_ForceSystemPrimaryEvent() ;

  [DllImport("lxeapi.dll", EntryPoint="LXEForceTouchPrimaryEvent", SetLastError=false, ExactSpelling=false)]
  internal static extern int LXE_ForceTouchPrimaryEvent() ;

  /// <summary>
  /// Besides MATERIELDAT, MATERIELPSC uses DAT_GetDeviceSerialNumber to decide whether an
  /// unrecognised model belongs to the other probe, and M_FIRMWARE reads DAT_GetWinCEVersion for
  /// family 3.
  /// </summary>
  [DllImport("Dl_Api.dll", EntryPoint="DLDEVICE_GetSerialNumber", SetLastError=false, ExactSpelling=false)]
  internal static extern int DAT_GetDeviceSerialNumber(
    StringBuilder sNum,
    int n
  ) ;

  [DllImport("Dl_Api.dll", EntryPoint="DLDEVICE_GetName", SetLastError=false, ExactSpelling=false)]
  internal static extern int DAT_GetDeviceName(
    StringBuilder sName,
    int n
  ) ;

  [DllImport("Dl_Api.dll", EntryPoint="DLDEVICE_GetWinCEVersion", SetLastError=false, ExactSpelling=false)]
  internal static extern int DAT_GetWinCEVersion(
    StringBuilder sVer,
    int n
  ) ;

  /// <summary>
  /// MATERIELCASIO fills a 34-byte buffer through SysGetDeviceIDCode. SysGetModelName is read by
  /// MATERIELCASIO for the model and by M_FIRMWARE for the version, with the out arguments in a
  /// different order in each.
  /// </summary>
  [DllImport("SystemLib.dll", EntryPoint="SysGetDeviceIDCode", SetLastError=false, ExactSpelling=false)]
  internal static extern int CASIO_SysGetDeviceIDCode(byte[] buffer) ;

  [DllImport("SystemLib.dll", EntryPoint="SysGetModelName", SetLastError=false, ExactSpelling=false)]
  internal static extern int CASIO_SysGetModelName(
    ref int Modele,
    ref int VersionBuild,
    ref int PlatformeCe
  ) ;

  [DllImport("SystemLib.dll", EntryPoint="SysGetBLBattery", SetLastError=false, ExactSpelling=false)]
  internal static extern int CASIO_SysGetBLBattery(ref int BLBatt) ;

  [DllImport("SystemLib.dll", EntryPoint="SysSetBLBattery", SetLastError=false, ExactSpelling=false)]
  internal static extern int CASIO_SysSetBLBattery(int BLBatt) ;

  /// <summary>
  /// The params keyword only lets a byte array be passed directly. Both RCM_GetESN imports share an
  /// entry name but load from different DLLs, and MATERIELMOTOROLA picks one from the symbol flag
  /// it derives from the system-info string.
  /// </summary>
  [DllImport("Rcm2API32.dll", EntryPoint="RCM_GetESN", SetLastError=false, ExactSpelling=false)]
  internal static extern int MOTOROLA_RCM_GetESN
    (params byte[] buffer) ;

  /// <summary>
  /// Read by M_FIRMWARE for families 8, 9, 18, 19 and 21: the build number goes to buildeur, and
  /// the major and minor version from the next import go to the other two parts.
  /// </summary>
  [DllImport("Cad.dll", EntryPoint="CAD_GetOemBuildNumber", SetLastError=false, ExactSpelling=false)]
  internal static extern bool MOTOROLA_CAD_GetOemBuildNumber(
    ref uint lpdwBuild
  ) ;

  [DllImport("Cad.dll", EntryPoint="CAD_GetOemVersionNumber", SetLastError=false, ExactSpelling=false)]
  internal static extern bool MOTOROLA_CAD_GetOemVersionNumber(
    ref ushort lpwMajor,
    ref ushort lpwMinor
  ) ;

  [DllImport("RcmAPI32.dll", EntryPoint="RCM_GetESN", SetLastError=false, ExactSpelling=false)]
  internal static extern int MOTOROLA_RCM_GetESN2
    (params byte[] buffer) ;

  /// <summary>
  /// Called by M_BACKLIGHT with 1 to switch on and 0 to switch off, for the same families.
  /// </summary>
  [DllImport("DispAPI32.dll", EntryPoint="DISPLAY_SetBacklightState", SetLastError=false, ExactSpelling=false)]
  internal static extern int MOTOROLA_BACKLIGHT(int etat) ;

  /// <summary>
  /// Callers pass a 308-byte buffer and read fixed slices of it. HONEYWELL_GetSerialNumber2 takes
  /// 20 bytes at offset 88 as the serial, HONEYWELL_GetKernelVersion2 takes 32 bytes at offset 212
  /// as a version, and a return of 0 means success.
  /// </summary>
  [DllImport("VADOne_API.dll", EntryPoint="USI_GetSysInfo", SetLastError=false, ExactSpelling=false)]
  internal static extern int HONEYWELL_USI_GetSysInfo(
    byte[] sysinfo
  ) ;

  /// <summary>
  /// MATERIELINTERMEC passes a 13-character buffer with a maximum of 12 and treats a return of 0 as
  /// success; the device type code is copied straight into Xtpmodele.
  /// </summary>
  [DllImport("itc50.dll", EntryPoint="ITCGetSerialNumber", SetLastError=false, ExactSpelling=false)]
  internal static extern int INTERMEC_ITCGetSerialNumber(
    StringBuilder lpstring,
    int maxcount
  ) ;

  [DllImport("itc50.dll", EntryPoint="ITCGetDeviceType", SetLastError=false, ExactSpelling=false)]
  internal static extern int INTERMEC_ITCGetDeviceType() ;

  /// <summary>
  /// The PSION1 set loads from MdsdkCore.dll and the PSION2 set exports the same names from
  /// PtxSdkCommon.dll. PSION_SDKINFO assigns one of them to a TKernelIoControlProc delegate, so
  /// both sets must keep a signature that fits that delegate.
  /// </summary>
  [DllImport("MdsdkCore.dll", EntryPoint="system_GetMachineUniqueIdentifier", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION1_system_GetMachineUniqueIdentifier(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("MdsdkCore.dll", EntryPoint="system_GetBootCodeVersion", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION1_system_GetBootCodeVersion(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("MdsdkCore.dll", EntryPoint="system_GetMachineModel", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION1_system_GetMachineModel(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("MdsdkCore.dll", EntryPoint="system_GetMachineType", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION1_system_GetMachineType(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("MdsdkCore.dll", EntryPoint="system_GetSoftwareVersion", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION1_system_GetSoftwareVersion(
    StringBuilder abuilder,
    ref int asize
  ) ;

  /// <summary>
  /// Same entry points as the PSION1 set, used only when PSION_SDKLIB could not call MdsdkCore.dll.
  /// </summary>
  [DllImport("PtxSdkCommon.dll", EntryPoint="system_GetMachineUniqueIdentifier", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION2_system_GetMachineUniqueIdentifier(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("PtxSdkCommon.dll", EntryPoint="system_GetBootCodeVersion", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION2_system_GetBootCodeVersion(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("PtxSdkCommon.dll", EntryPoint="system_GetMachineModel", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION2_system_GetMachineModel(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("PtxSdkCommon.dll", EntryPoint="system_GetMachineType", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION2_system_GetMachineType(
    StringBuilder abuilder,
    ref int asize
  ) ;

  [DllImport("PtxSdkCommon.dll", EntryPoint="system_GetSoftwareVersion", SetLastError=false, ExactSpelling=false)]
  internal static extern int PSION2_system_GetSoftwareVersion(
    StringBuilder abuilder,
    ref int asize
  ) ;

  /// <summary>
  /// Returns the first line of NumeroSerie.Ser in the given folder, read with the system default
  /// encoding. It returns "" when the file cannot be opened or the read throws. MATERIELLXE uses it
  /// as a serial fallback when the device gives none.
  /// </summary>
  internal static string RENVNOSERIEFICSER(
    string repert
  )
  {
    StreamReader nomint;
    string tmps;
    string Result = "";

    try
    {
       // The path is joined with a literal backslash, so the folder must be given without a
       // trailing one; MATERIELLXE passes @"\System", which yields \System\NumeroSerie.Ser.
       nomint = new StreamReader(repert + @"\NumeroSerie.Ser",
         System.Text.Encoding.Default);
    }
    catch (Exception ecx_System)
    {
      // Exceptions are swallowed in one pattern across this file. A thrown object not derived from
      // Exception arrives wrapped in RuntimeWrappedException, is unwrapped, stored in
      // DelphiSystem.ExceptObject and cleared at once. Here the outcome is a null reader, so the
      // method returns "".
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      nomint = null;
      DelphiSystem.ExceptObject = null;
    }

    if (nomint != null)
    {
       try
       {
          Result = nomint.ReadLine();
       }
       catch (Exception ecx_System)
       {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          DelphiSystem.ExceptObject = null;
       }

       // Closing runs in its own try so that a failure while closing does not lose the line
       // already stored in Result.
       try
       {
          nomint.Close();
          TObjectHelper.Free(nomint);
       }
       catch (Exception ecx_System)
       {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          DelphiSystem.ExceptObject = null;
       }
     }

     tmps = Result;
     return(tmps);
  }

  /// <summary>
  ///  return SystemParametersInfo
  /// </summary>
  internal static string SYSTEMINFO(
    bool oem
  )
  {
    StringBuilder pvParam;
    string Result = "";

    // Outside CE the method returns "" without touching Coredll.dll, so callers get an empty
    // string to search, which matches no maker name.
    if(XTpPda)
    {
      pvParam = new StringBuilder(260);
      // oem selects between two action codes. MATERIELMOTOROLA, MATERIELINTERMEC,
      // MATERIELHONEYWELL, MATERIELPSION and MATERIELBLUEBIRD search the true-case text for maker
      // and model names. PLATEFORMEVERSION compares the false-case text with "SMARTPHONE" and
      // "POCKETPC".
      if(oem==true)
      {
        // A false return leaves Result empty, so a failed query looks the same to callers as a
        // blank answer.
        if(SystemParametersInfoW(258,pvParam.Capacity,pvParam,0))
         {
           Result =  pvParam.ToString();
         }
      }
      else
      {
        if(SystemParametersInfoW(257,pvParam.Capacity,pvParam,0))
         {
           Result =  pvParam.ToString();
         }
      }
    }
    return(Result);
  }

  /// <summary>
  /// PSC
  /// </summary>
  internal static bool MATERIELPSC()
  {
    // Claims the device when the serial-number call of Unitapi.dll does not throw, then maps the
    // model and keyboard codes it returns. It gives the device up and returns false in two cases:
    // the model call throws, or an unknown model code comes with a non-empty Dl_Api.dll serial.
    // MATERIELDAT can then take the device.
    StringBuilder p;
    byte stfn;
    bool tmpb;
    bool pok;
    int i = 0;

    // Only the absence of an exception counts here; the bool the call returns is not consulted.
    pok = false;
    try
    {
      p = new StringBuilder(17);
      PSC_UnitGetSerialNumber(p,p.Capacity);
      Xtpnoserie = p.ToString();
      TObjectHelper.Free(p);
      pok = true;
     }
     catch (Exception ecx_System)
     {
        // A throw, typically from a missing Unitapi.dll, leaves pok false, so MATERIELINIT moves
        // on to MATERIELDAT.
        object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
        DelphiSystem.ExceptObject = ecx;
        DelphiSystem.ExceptObject = null;
     }

     if(pok==true)
     {
       // These fields are written before the model is known and are not rolled back if the probe
       // later returns false; MATERIELDAT, the next probe, overwrites all four when its serial
       // call succeeds.
       Xtphardinfo  = "PSC";
       XtpConstructeur  = 1;
       Xtpidentite =	1;
       // stfn records the outcome of the model lookup: 0 known code, 1 unknown code, 2 give up.
       // Only 0 and 1 keep the device.
       stfn = 0;
       try
       {
         i = PSC_UnitGetModel();
         // Vendor model codes are renumbered, not copied: code 8 becomes model 9, code 10 becomes
         // model 8 and code 129 becomes model 1. M_MODELEAFF and the keyboard table below work on
         // these stored numbers, not on the vendor ones.
         switch(i)
         {
            case 1:
               {
                  Xtpmodele = 2;
                  break;
               }
            case 2:
               {
                  Xtpmodele =3;
                  break;
               }
            case 4:
               {
                  Xtpmodele = 4;
                  break;
               }
            case 5:
               {
                  Xtpmodele =5;//Pegaso
                  break;
               }
            case 6:
               {
                  Xtpmodele =6;//Elf
                  break;
               }
            case 7:
               {
                  Xtpmodele = 7;//Falcon
                  break;
               }
            case 8:
               {
                  Xtpmodele = 9;//Lynx
                  break;
               }
            case 10:
               {
                  Xtpmodele = 8;//Skorpio
                  break;
               }
            case 13:
               {
                  Xtpmodele = 10;//FalconX3Plus
                  break;
               }
            case 129:
               {
                  Xtpmodele = 1;
                  break;
               }
            default:
               {
                  stfn = 1;
                  break;
               }
         }
       }
       catch(Exception ecx_System)
       {
         object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
         DelphiSystem.ExceptObject = ecx;
         // A throw here means the model cannot be read, so the probe gives up even though the
         // serial call worked.
         stfn = 2;
         DelphiSystem.ExceptObject = null;
       }

       // An unknown model code is cross-checked against the Dl_Api.dll serial call. A non-empty
       // answer means the device is served by MATERIELDAT, so stfn becomes 2. If that call throws,
       // stfn stays 1 and the device is kept as an unrecognised model of this probe.
       if(stfn==1)
       {
          try
          {
            p = new StringBuilder(100);
            DAT_GetDeviceSerialNumber(p,p.Capacity);
            string tmps = p.ToString();
            TObjectHelper.Free(p);
            if(DelphiSystem.CompareStr(tmps,"")!=0)
            {
              stfn = 2;
            }
           }
           catch (Exception ecx_System)
           {
              object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
              DelphiSystem.ExceptObject = ecx;
              DelphiSystem.ExceptObject = null;
           }
        }

        if(stfn>1)
        {
          // Returning false lets MATERIELINIT try MATERIELDAT next.
          pok = false;
        }
        else
        {
          if(stfn==1)
          {
            // i still holds the raw model code, which the message shows; the keyboard lookup below
            // then reuses i.
            MessageBox.Show("Materiel PSC non répertorié : "+i.ToString());
          }

          try
          {
            // The keyboard code is read per model. Example: code 1 gives 28 on model 8 and 29 on
            // models 7 or 10. Models 5 and 6 have no entry for code 1, so Xtpclavier keeps 65535.
            i = PSC_KbdGetModel();
            switch(i)
            {
              case 0:
                {
                  Xtpclavier = 0;
                  break;
                }
              case 1:
                {
                  if(Xtpmodele==1)
                  {
                    Xtpclavier = 19;
                  }
                  else if(Xtpmodele==2)
                  {
                    Xtpclavier = 26;
                  }
                  else if(Xtpmodele==3)
                  {
                    Xtpclavier = 26;
                  }
                  else if(Xtpmodele==4)
                  {
                    Xtpclavier = 26;
                  }
                  else if(Xtpmodele==8)
                  {
                    Xtpclavier = 28;
                  }
                  else if(Xtpmodele==7 || Xtpmodele==10)
                  {
                    Xtpclavier = 29;//Falcon
                  }
                  else if(Xtpmodele==9)
                  {
                    Xtpclavier = 27;
                  }
                  break;
                }
              case 2:
                {
                  if(Xtpmodele==8)
                  {
                    Xtpclavier = 38;//Skorpio
                  }
                  else
                  {
                    Xtpclavier = 52;
                  }
                  break;
                }
              case 3:
                {
                  if(Xtpmodele==6)
                  {
                    Xtpclavier = 46;//Elf
                  }
                  else
                  {
                    Xtpclavier = 48;
                  }
                  break;
                }
              case 5:
                {
                  if(Xtpmodele==8)
                  {
                    Xtpclavier = 50;//Skorpio
                  }
                  else
                  {
                    Xtpclavier = 52;
                  }
                  break;
                }
              default:
                {
                  // An unknown keyboard code only shows a message; the device stays claimed and
                  // Xtpclavier keeps its previous value.
                  MessageBox.Show("Modèle de Materiel PSC non répertorié : "+i.ToString());
                  break;
                }
            }
           }
           catch (Exception ecx_System)
           {
              object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
              DelphiSystem.ExceptObject = ecx;
              DelphiSystem.ExceptObject = null;
           }
         }
     }

     tmpb = pok;
     return(tmpb);
  }

  /// <summary>
  /// DATALOGIC
  /// </summary>
  internal static bool MATERIELDAT()
  {
    // Claims the device when the Dl_Api.dll serial call does not throw, even if the serial is
    // empty. It then classifies the model by searching the uppercased device name.
    StringBuilder p;
    bool tmpb;
    bool pok;

    pok = false;
    try
    {
      p = new StringBuilder(100);
      DAT_GetDeviceSerialNumber(p,p.Capacity);
      Xtpnoserie = p.ToString();
      TObjectHelper.Free(p);
      pok = true;
     }
     catch (Exception ecx_System)
     {
        object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
        DelphiSystem.ExceptObject = ecx;
        DelphiSystem.ExceptObject = null;
     }
     if(pok==true)
     {
       Xtphardinfo  = "DATALOGIC";
       XtpConstructeur  = 3;
       Xtpidentite =	3;

       try
       {
         p = new StringBuilder(100);
         DAT_GetDeviceName(p,p.Capacity);
         // The checks run in order and stop at the first match, so "MEMOR X3" must stay before
         // "MEMOR", which it contains.
         string tmps = p.ToString().ToUpper();
         TObjectHelper.Free(p);
         if(DelphiSystem.Pos("MEMOR X3",tmps)>0)
         {
           Xtpmodele = 7;
           Xtpclavier = 25;//Memor X3 Clavier HO
         }
         else if(DelphiSystem.Pos("MEMOR",tmps)>0)
         {
           Xtpmodele = 6;
           Xtpclavier = 24;//Memor
           // A Memor whose serial has '0' as its second character and anything but '9' as its
           // third becomes model 1 with keyboard 21. Example: "A05..." becomes model 1, while
           // "A09..." stays model 6. Serials shorter than three characters are not tested.
           if(Xtpnoserie.Length>=3)
           {
             if(Xtpnoserie[1]=='0' && Xtpnoserie[2]!='9')
             {
               Xtpmodele = 1;
               Xtpclavier = 21;//CCD
             }
           }
         }
         else if(DelphiSystem.Pos("SKORPIO",tmps)>0)
         {
           // Skorpio, Kyman, Jet and Viper set no keyboard, so Xtpclavier stays 65535 for them.
           Xtpmodele =2;
         }
         else if(DelphiSystem.Pos("KYMAN",tmps)>0)
         {
           Xtpmodele =3;
         }
         else if(DelphiSystem.Pos("JET",tmps)>0)
         {
           Xtpmodele =4;
         }
         else if(DelphiSystem.Pos("VIPER",tmps)>0)
         {
           Xtpmodele =5;
         }
         else
         {
            // An unknown name is reported but the method still returns true, leaving Xtpmodele at
            // 65535.
            MessageBox.Show("Materiel Datalogic non répertorié : "+tmps);
         }
       }
       catch(Exception ecx_System)//pb a la reconnaissance
       {
         // A failure while reading the name keeps the device claimed with only maker, family and
         // serial filled.
         object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
         DelphiSystem.ExceptObject = ecx;
         DelphiSystem.ExceptObject = null;
       }
     }
     tmpb = pok;
     return(tmpb);
  }

  /// <summary>
  /// LXE
  /// </summary>
  internal static bool MATERIELLXE(
    string NomdeviceMaj
  )
  {
    // Claims the device only when LXE_VersionAPI returns 1. It matches substrings of NomdeviceMaj,
    // the uppercased device-info text built by GETDEVICEINFORMATIONS, to set family, model and
    // keyboard. After a match it reads the serial from the API when the firmware date is recent
    // enough. Whenever the API answered, it falls back to NumeroSerie.Ser if the serial is still
    // empty. Returns whether a name matched.
    bool trouve;
    int j, v, k;
    bool Result;
    int majeur = 0, mineur = 0, buildeur = 0, i, ll;
    byte[] FirmVersion = null;
    string serieint;
    byte[] buffer = null;

    // FirmVersion is still null here, so this block only allocates a zeroed 250-byte buffer for
    // the native call to fill.
    byte[] tmpb = new byte[250];
    if ( FirmVersion != null )
    {
      int tmpi;
      if ( (tmpi = FirmVersion.Length) > 250 )
        tmpi = 250;
      if ( tmpi > 0 )
        Array.Copy(FirmVersion, tmpb, tmpi);
    }
    FirmVersion = tmpb;
    try
    {
      v = LXE_VersionAPI(FirmVersion);
    }
    catch(Exception ecx_System)//pb a la reconnaissance du FirmVersion
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      // A throw, usually because lxeapi.dll is missing, counts as "not this kind of device".
      v = 0;
      DelphiSystem.ExceptObject = null;
    }

    // The copy length is forced to zero, so this block simply replaces the buffer with an empty
    // array; only the return value v is used afterwards.
    byte[] tmpb1 = FirmVersion;
    byte[] tmpb2 = new byte[0];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 0 )
        tmpi = 0;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2, tmpi);
    }
    FirmVersion = tmpb2;
    if(v==1)
    {
      XtpConstructeur = 2;
      // The serial is cleared because an earlier probe may have left one. From here it is set only
      // by the serial call below or by the file fallback.
      Xtpnoserie = "";
      trouve = false;
      // Each later test runs only while trouve is false, so the first matching name wins. A string
      // holding both "MX7" and "ZYLONITE" is handled here and not by the ZYLONITE-only test
      // further down, though both give family 2 model 3.
      j = DelphiSystem.Pos("MX7",NomdeviceMaj);
      if(j>0)
      {
        trouve = true;
        if(DelphiSystem.Pos("ZYLONITE",NomdeviceMaj)>0)
        {
          Xtpidentite = 2;
          Xtpmodele = 3;
        }
        else
        {
          Xtpidentite = 2;
          Xtpmodele = 1;
        }
        try
        {
          // The keyboard flag has opposite meaning per model: for model 1 a value of 1 gives 55,
          // for model 3 a value of 0 does. A negative value leaves Xtpclavier unchanged.
          i = LXE_KbdTypeGet();
          if(i>=0)
          {
            if(Xtpmodele==1)
            {
              if(i==1)
              {
                Xtpclavier = 55;//MX7-A HO
              }
              else
              {
                Xtpclavier = 32;//MX7-A
              }
            }
            else
            {
                if(i==0)
                {
                Xtpclavier = 55;//MX7 B HO
                }
                else
                {
                Xtpclavier = 32;//MX7 B
                }
            }
          }
         }
         catch(Exception ecx_System)//pb a la reconnaissance du type de clavier
         {
           object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
           DelphiSystem.ExceptObject = ecx;
           DelphiSystem.ExceptObject = null;
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("MX8",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 2;
           Xtpmodele = 2;
           Xtpclavier = 32;//MX8-A
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("VX6",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 4;
           Xtpmodele = 3;
           Xtpclavier = 60;//VX6-A
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("VX7",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 4;
           Xtpmodele = 7;
           Xtpclavier = 0;
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("HX2",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 5;
           Xtpmodele = 4;
           Xtpclavier = 23;//HX2-standard
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("VX3",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 4;
           Xtpmodele = 5;
           Xtpclavier = 63;//VX3-B
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("MX3X",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 2;
           Xtpmodele = 6;
           Xtpclavier = 63;//MX3-B
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("MX3H",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 2;
           Xtpmodele = 9;
           Xtpclavier = 63;//MX3-B
         }
       }
       if(trouve==false)
       {
         j = DelphiSystem.Pos("ZYLONITE",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 2;
           Xtpmodele = 3;
           try
           {
             i = LXE_KbdTypeGet();
             if(i>=0)
             {
               if(i==0)
               {
                 Xtpclavier = 55;//MX7 B HO
               }
               else
               {
                 Xtpclavier = 32;//MX7 B
               }
             }
           }
           catch(Exception ecx_System)//pb a la reconnaissance du type de clavier
           {
             object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
             DelphiSystem.ExceptObject = ecx;
             DelphiSystem.ExceptObject = null;
           }
         }
       }
       if(trouve==false)
       {
         // GETDEVICEINFORMATIONS joins the platform and processor names with a comma, so
         // "IA32,IA32" matches a platform name ending in IA32 followed by a processor name
         // starting with it.
         j = DelphiSystem.Pos("IA32,IA32",NomdeviceMaj);
         if(j>0)
         {
           trouve = true;
           Xtpidentite = 10;
           Xtpmodele = 8;
           Xtpclavier = 63;
         }
       }

       if(trouve==true)
       {
         // M_FIRMWARE does not re-run MATERIELINIT here because XTpInit is already true, and it
         // reads the Xtpidentite just set. For families 2, 4, 5 and 10 it packs the firmware date
         // as year*10000 + month*100 + day. 100729 is therefore year 10, month 7, day 29, and only
         // firmware dated on or after that is asked for its serial.
         M_FIRMWARE(ref majeur, ref mineur, ref buildeur);
         if(majeur>=100729)
         {
           // buffer is null at this point, so this only allocates 32 zeroed bytes.
           byte[] tmpb11 = new byte[32];
           if ( buffer != null )
           {
             int tmpi;
             if ( (tmpi = buffer.Length) > 32 )
               tmpi = 32;
             if ( tmpi > 0 )
               Array.Copy(buffer, tmpb11, tmpi);
           }
           buffer = tmpb11;
           try
           {
             ll = LXE_VersionSerial(buffer);
           }
           catch(Exception ecx_System)//pb a l'appel'
           {
             object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
             DelphiSystem.ExceptObject = ecx;
             ll = -1;
             DelphiSystem.ExceptObject = null;
           }
           // Any positive return counts as success. ll is then reused as the buffer length, 32,
           // not as the number of bytes written.
           if(ll>0)
           {
             ll = buffer==null?0:buffer.Length;
             if(ll>0)
             {
               serieint = "";
               try
               {
                 // The 1-based loop copies bytes until the first zero or the end of the 32 bytes,
                 // so a fully filled buffer gives a 32-character serial.
                 k = 1;
                 if ( ll >= k )
                 {
                   ll++;
                   do
                   {
                     if(buffer[k - 1]==0)
                     {
                       break;
                     }
                     serieint = serieint + DelphiSystem.Chr((char)buffer[k - 1]);
                     k++;
                   }
                   while (k != ll);
                 }
                 string serieMaj = serieint.ToUpper();
                 // Text containing "LABEL", or starting with the control character 0x02, is
                 // rejected and the serial stays empty. An empty string makes serieint[0] throw,
                 // and the catch gives the same result.
                 if(DelphiSystem.Pos("LABEL",serieMaj)<=0)
                 {
                   if(serieint[0]!='\x02')
                   {
                     Xtpnoserie = serieint;
                   }
                 }
                }
                catch(Exception ecx_System)//pb de reconnaissance'
                {
                  object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
                  DelphiSystem.ExceptObject = ecx;
                  DelphiSystem.ExceptObject = null;
                }
             }
           }
         }
       }
       // The file fallback runs whenever the API answered and no serial was found, even when no
       // device name matched.
       if(DelphiSystem.CompareStr(Xtpnoserie,"")==0)
       {
         Xtpnoserie = RENVNOSERIEFICSER(@"\System");
         if(DelphiSystem.CompareStr(Xtpnoserie,"")!=0)
         {
           Xtpnoseriefic = true;
         }
       }
       Result = trouve;
     }
     else
     {
       // Without the API nothing is written, so MATERIELBLUEBIRD, tried next by
       // GETDEVICEINFORMATIONS, sees the fields unchanged.
       Result = false;
     }

     return(Result);

  }

  /// <summary>
  /// CASIO
  /// </summary>
  internal static bool MATERIELCASIO()
  {
    // Claims the device when SystemLib.dll returns an ID code (result 1) and uses that code as the
    // serial. It then maps the model number to a family and model. If the model call fails, the
    // device stays claimed with family and model unknown.
    byte[] idcode = null;
    int Modele = 0, VersionBuild = 0, PlatformeCe = 0;
    bool result;
    int i;
    string tmps;

    bool tmpb = false;
    byte[] tmpb1 = idcode;
    // idcode is null here, so this allocates 34 zeroed bytes.
    byte[] tmpb2 = new byte[34];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 34 )
        tmpi = 34;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2, tmpi);
    }
    idcode = tmpb2;

    try
    {
       i = CASIO_SysGetDeviceIDCode(idcode);
       if(i==1)
       {
         tmps = "";
         // The loop stops one byte short of the end, so idcode[i + 1] stays inside the array. A
         // single zero byte is skipped and two zeros in a row end the text. Example: bytes
         // 'A',0,'B',0,0,0 give "AB".
         int tmpi1 = (idcode==null?0:idcode.Length) - 2;
         for ( i = 0; i <= tmpi1; i++ )
         {
           if(idcode[i]!=0)
             tmps = string.Concat( tmps, DelphiSystem.Chr((char)idcode[i]));
           else
           {
             if(idcode[i+1]==0)
             {
               break;
             }
           }
         }
         Xtpnoserie = tmps;
         tmpb = true;
       }
     }
     catch(Exception ecx_System)//pb a l'appel'
     {
        object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
        DelphiSystem.ExceptObject = ecx;
        DelphiSystem.ExceptObject = null;
     }

     //copie tampon
     byte[] tmpb1n = idcode;
     // The copy length is forced to zero, so idcode is just replaced with an empty array.
     byte[] tmpb21 = new byte[0];
     if ( tmpb1n != null )
     {
       int tmpi;
       if ( (tmpi = tmpb1n.Length) > 0 )
         tmpi = 0;
       if ( tmpi > 0 )
         Array.Copy(tmpb1n, tmpb21, tmpi);
     }
     idcode = tmpb21;
     if(tmpb==true)
     {
       Xtphardinfo  = "CASIO";
       XtpConstructeur  = 4;
       // The maker label and code are set even if the model call below fails; Xtpidentite is set
       // only for a known model number.
       try
       {
          // Only Modele is used here. M_FIRMWARE calls the same function and takes its second out
          // argument as the firmware major number.
          i = CASIO_SysGetModelName(ref Modele,ref VersionBuild,ref PlatformeCe);
          if(i==1)
          {
             switch(Modele)
             {
                case 1:
                   {
                       Xtpidentite  = 6;//IT
                       Xtpmodele = 1;//IT-500
                       break;
                   }
                case 2:
                   {
                       Xtpidentite  = 7;//DT-X
                       Xtpmodele = 2;//DT-X10
                       break;
                   }
                case 3:
                   {
                       Xtpidentite  = 6;//IT
                       Xtpmodele = 3;//IT-3100
                       break;
                   }
                case 4:
                   {
                       Xtpidentite  = 6;//IT
                       Xtpmodele = 4;//IT-3000
                       break;
                   }
                case 5:
                   {
                       Xtpidentite  = 7;//DT-X
                       Xtpmodele = 5;//DT-X5
                       break;
                   }
                case 6:
                   {
                       Xtpidentite  = 6;//IT
                       Xtpmodele = 6;//IT-10
                       break;
                   }
                case 7:
                   {
                       Xtpidentite  = 6;//IT
                       Xtpmodele = 7;//IT-600
                       break;
                   }
                case 8:
                   {
                       Xtpidentite  = 7;//DT-X
                       Xtpmodele = 8;//DT-X11
                       break;
                   }
                case 9:
                   {
                       Xtpidentite  = 7;//DT-X
                       Xtpmodele = 9;//DT-X7
                       // Model 9 is the only model given a keyboard value in this probe.
                       Xtpclavier = 26;
                       break;
                   }
                default:
                   {
                      // An unknown model number leaves family and model at 65535, but the method
                      // still returns true.
                      MessageBox.Show("Materiel CASIO non répertorié : "+Modele.ToString());
                      break;
                   }
             }
          }
       }
       catch(Exception ecx_System)//pb a l'appel'
       {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          DelphiSystem.ExceptObject = null;
       }
     }
     result = tmpb;
     return(result);
  }

  /// <summary>
  /// Returns true when the SelectedProfile value under Drivers\BuiltIn\FilesConfig in the XHKLM
  /// root reads "VOW" in any letter case; a missing key or value gives false. MATERIELMOTOROLA uses
  /// it to split the WT41N0 into two model codes.
  /// </summary>
  internal static bool MOTOROLANOSCREEN()
  {
    FBaseDeRegistreMini.MTRegistry FilesConfig;
    bool result;
    string tmps = null;

    bool tmpb = false;
    FilesConfig = new FBaseDeRegistreMini.MTRegistry();
    FilesConfig.RootKey = FBaseDeRegistreMini.MTRegRootKey.XHKLM;
    result = FilesConfig.OpenKey("Drivers\\BuiltIn\\FilesConfig",false);
    if(result==true)
    {
      result = FilesConfig.ReadString("SelectedProfile",ref tmps);
      if(result==true && DelphiSystem.CompareStr(tmps.ToUpper(),"VOW")==0)
      {
        tmpb = true;
      }
    }
    // CloseKey and Free run whether or not the key opened.
    FilesConfig.CloseKey();
    FilesConfig.Free();
    return(tmpb);
  }

  /// <summary>
  /// Claims the device from the uppercased system-info string, which must contain "MOTOROLA" or
  /// "SYMBOL". It reads the serial through one of the RCM_GetESN imports, then matches model names.
  /// Once past the name checks it returns true, even for an unlisted model.
  /// </summary>
  internal static bool MATERIELMOTOROLA()
  {
    byte[] t1 = null;
    bool symbol, a8516;
    string tmps;
    int i;
    byte trouve;
    bool result;

    tmps = SYSTEMINFO(true);
    tmps = tmps.ToUpper();
    symbol = false;
    // Pos returns 0 when the text is absent, so a string with neither word ends the probe. A
    // string with "SYMBOL" only sets symbol, which selects the RcmAPI32.dll import instead of
    // Rcm2API32.dll.
    if(DelphiSystem.Pos("MOTOROLA",tmps)==0)//assure type MOTOROLA
    {
      if(DelphiSystem.Pos("SYMBOL",tmps)==0)//assure type SYMBOL
      {
        return(false);
      }
      else
      {
        symbol = true;
        a8516 = true;
      }
    }
    else
    {
      // a8516 is a keep-going flag. It stays true unless the string names one of the listed
      // numeric models, which MATERIELPSION, tried later, recognises by the same strings. In the
      // symbol branch it is set but not read again.
      a8516 = true;
      if(DelphiSystem.Pos("MOTOROLA 7545",tmps)>0)
      {
         a8516 = false;
      }
      else if(DelphiSystem.Pos("MOTOROLA 8516",tmps)>0)
      {
         a8516 = false;
      }
      else if(DelphiSystem.Pos("MOTOROLA 7527",tmps)>0)
      {
         a8516 = false;
      }
      else if(DelphiSystem.Pos("MOTOROLA 7528",tmps)>0)
      {
         a8516 = false;
      }
      else if(DelphiSystem.Pos("MOTOROLA 8515",tmps)>0)
      {
         a8516 = false;
      }
      else if(DelphiSystem.Pos("MOTOROLA 8525",tmps)>0)
      {
         a8516 = false;
      }
      else if(DelphiSystem.Pos("MOTOROLA 8530",tmps)>0)
      {
         a8516 = false;
      }
      if(a8516==false)
      {
        return(false);
      }
    }

    Xtphardinfo  = "MOTOROLA";
    XtpConstructeur  = 6;
    Xtpnoserie = "";

    // t1 is null, so this allocates 80 zeroed bytes.
    byte[] tmpb1 = t1;
    byte[] tmpb2 = new byte[80];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 80 )
        tmpi = 80;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2, tmpi);
    }
      t1 = tmpb2;
    try
    {
       // The buffer is prepared before the call: byte 0 holds 80 and bytes 8 to 79 are spaces.
       // Afterwards characters from index 16 are taken until the first space or the end, with zero
       // bytes skipped, so the prefilled spaces end the read right after the returned text.
       t1[0] = 80;
       for ( i = 8; i < 80; i++ )
       {
         t1[i] = 32;
       }
       if(symbol==false)
       {
           // A return of 0 is treated as success; any other value leaves the serial empty.
           if(MOTOROLA_RCM_GetESN(t1)==0)
           {
             i = 16;
             while(i!=80){
               trouve = t1[i];
               if(trouve==32)
               {
                 break;
               }
               else if(trouve!=0)
               {
                 Xtpnoserie = Xtpnoserie + DelphiSystem.Chr((char)trouve);
               }
               i++;
             }
           }
       }
       else
       {
           if(MOTOROLA_RCM_GetESN2(t1)==0)
           {
             i = 16;
             while(i!=80){
               trouve = t1[i];
               if(trouve==32)
               {
                 break;
               }
               else if(trouve!=0)
               {
                 Xtpnoserie = Xtpnoserie + DelphiSystem.Chr((char)trouve);
               }
               i++;
             }
           }
       }
    }
    catch(Exception ecx_System)//pb a l'appel'
    {
       object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
       DelphiSystem.ExceptObject = ecx;
       // A throw from either import clears any partial serial.
       Xtpnoserie = "";
       DelphiSystem.ExceptObject = null;
    }

    // The copy length is forced to zero, so t1 becomes an empty array.
    byte[] tmpb2n = new byte[0];
    if ( t1 != null )
    {
      int tmpi;
      if ( (tmpi = t1.Length) > 0 )
        tmpi = 0;
      if ( tmpi > 0 )
        Array.Copy(t1, tmpb2n, tmpi);
    }
    t1 = tmpb2n;

    // The model tests run in order and the first substring hit wins, so a new name must not go
    // after a shorter name it contains. Each sets family 8, 9, 18, 19 or 21 and a model number
    // that M_MODELEAFF maps back to text.
    if(DelphiSystem.Pos("MC67NA",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 13;// MC67 NA
    }
    else if(DelphiSystem.Pos("MC55",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 1;// MC55
        Xtpclavier = 27;
    }
    else if(DelphiSystem.Pos("MC75",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 2;// MC75
    }
    else if(DelphiSystem.Pos("MC65",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 3;// MC65
    }
    else if(DelphiSystem.Pos("ES400",tmps)>0)
    {
        Xtpidentite  = 9;
        Xtpmodele = 4;// ES400
    }
    else if(DelphiSystem.Pos("MC3100",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 5;// MC31XX
    }
    else if(DelphiSystem.Pos("MC3000",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 6;// MC3XXXE
    }
    else if(DelphiSystem.Pos("MC9090",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 7;// MC9090-XXXXXX
    }
    else if(DelphiSystem.Pos("MC2180",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 17;// MC2180
    }
    else if(DelphiSystem.Pos("MC70",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 9;// MC70
    }
    else if(DelphiSystem.Pos("MC3190",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 11;// MC3190
    }
    else if(DelphiSystem.Pos("MC9190",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 10;// MC9190
    }
    else if(DelphiSystem.Pos("VC70N0",tmps)>0)
    {
        Xtpidentite  = 18;// VC
        Xtpmodele = 8;// VC70N0
    }
    else if(DelphiSystem.Pos("WT4090",tmps)>0)
    {
        Xtpidentite  = 19;//WT
        Xtpmodele = 12;// WT4090
    }
    else if(DelphiSystem.Pos("WT41N0",tmps)>0)
    {
        Xtpidentite  = 19;
        // The same WT41N0 name gives model 23 with keyboard 4 when the registry profile check is
        // true, and model 14 otherwise.
        if(MOTOROLANOSCREEN()==true)
        {
          Xtpmodele = 23;// WT41N0 NS
          Xtpclavier = 4;
        }
        else
        {
          Xtpmodele = 14;// WT41N0
        }
    }
    else if(DelphiSystem.Pos("MC45",tmps)>0)
    {
        Xtpidentite  = 8;
        Xtpmodele = 15;// MC45
    }
    else if(DelphiSystem.Pos("MK500",tmps)>0)
    {
        Xtpidentite  = 21;//MK
        Xtpmodele = 16;// MK500
        Xtpclavier = 3;
    }
    else if(DelphiSystem.Pos("MC92N0",tmps)>0)
    {
        Xtpidentite  = 8;//MC
        Xtpmodele = 18;// MC92N0
    }
    else if(DelphiSystem.Pos("MC32N0",tmps)>0)
    {
        Xtpidentite  = 8;//MC
        Xtpmodele = 19;// MC32N0
    }
    else if(DelphiSystem.Pos("MC95",tmps)>0)
    {
        Xtpidentite  = 8;//MC
        Xtpmodele = 20;// MC95
    }
    else if(DelphiSystem.Pos("VC5090",tmps)>0)
    {
        Xtpidentite  = 18;//VC
        Xtpmodele = 21;// VC5090
    }
    else if(DelphiSystem.Pos("MK3100",tmps)>0)
    {
        Xtpidentite  = 21;//MK
        Xtpmodele = 22;// MK3100
    }
    else
    {
      // An unlisted model is reported, but the device stays claimed with family and model unknown.
      MessageBox.Show("Materiel MOTOROLA non répertorié : "+tmps);
    }

    result = true;
    return(result);
  }

  /// <summary>
  /// Opens or creates the auto-reset, initially unsignalled event named "BackLightChangeEvent",
  /// applies EventModify with flag 1 to it and closes the handle straight away. Any exception is
  /// swallowed, so callers get no feedback.
  /// </summary>
  internal static void HONEYWELL_BacklightReveil()
  {
    IntPtr tmph;
    StringBuilder p;

    try
    {
      p = new StringBuilder("BackLightChangeEvent");
      tmph = CreateEvent(IntPtr.Zero,false,false,p);
      EventModify(tmph,1);
      CloseHandle(tmph);
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      DelphiSystem.ExceptObject = null;
    }
  }

  /// <summary>
  /// Reads a 4-byte integer through KernelIoControl with the given control code and returns it. It
  /// returns -1 when the call throws or reports anything but exactly 4 bytes. Info is written into
  /// the output buffer before the call; the callers here all pass 0.
  /// </summary>
  internal static int HONEYWELL_GetDeviceInfoI(
    uint Code,
    int Info
  )
  {
    byte[] magasin = null;
    int rr, i;
    int Result = -1;

    try
    {
      // rr starts at -1, so a call that does not set it cannot pass the rr == 4 test.
      rr = -1;
      byte[] tmpb1 = magasin;
      byte[] tmpb2 = new byte[4];
      if ( tmpb1 != null )
      {
        int tmpi;
        if ( (tmpi = tmpb1.Length) > 4 )
          tmpi = 4;
        if ( tmpi > 0 )
          Array.Copy(tmpb1, tmpb2, tmpi);
      }
      magasin = tmpb2;
      // Info sits in the buffer that the call then overwrites; no input buffer is passed.
      Array.Copy(BitConverter.GetBytes(Info),0,magasin,0,4);
      i = 4;
      KernelIoControl((int)Code,System.IntPtr.Zero,0,magasin,i,ref rr);
      if(rr==4)
      {
        // BitConverter reads the four bytes in the machine's byte order.
        Result = BitConverter.ToInt32(magasin,0);
      }
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      DelphiSystem.ExceptObject = null;
    }

    return(Result);
  }

  /// <summary>
  /// Reads up to 128 bytes through KernelIoControl and returns the returned bytes as characters
  /// with every zero byte dropped, or "" on failure.
  /// </summary>
  internal static string HONEYWELL_GetDeviceInfoS(
    uint Code
  )
  {
    byte[] magasin = null;
    int rr, tmps, i;
    string Result = "";

    try
    {
      rr = -1;
      byte[] tmpb1 = magasin;
      byte[] tmpb2 = new byte[128];
      if ( tmpb1 != null )
      {
        int tmpi;
        if ( (tmpi = tmpb1.Length) > 128 )
          tmpi = 128;
        if ( tmpi > 0 )
          Array.Copy(tmpb1, tmpb2, tmpi);
      }
      magasin = tmpb2;
      // The size passed is Marshal.SizeOf('a') shifted left by seven, that is 128 times the
      // marshalled size of a char.
      tmps = Marshal.SizeOf('a')<<7;
      KernelIoControl((int)Code,System.IntPtr.Zero,0,magasin,tmps,ref rr);
      if(rr>0)
      {
        int tmpi1 = rr - 1;
        // Zero bytes are skipped rather than ending the text, so bytes '6',0,'1',0 read as "61".
        // Only the first rr bytes are looked at.
        for ( i = 0; i <= tmpi1; i++ )
        {
          if(magasin[i]!=0)
          {
            Result = Result + DelphiSystem.Chr((char)magasin[i]);
          }
        }
      }
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      DelphiSystem.ExceptObject = null;
    }

    return(Result);
  }

  /// <summary>
  /// Serial read as text through a fixed control code; "" when that call fails.
  /// </summary>
  internal static string HONEYWELL_GetSerialNumber1()
  {
     string Result = HONEYWELL_GetDeviceInfoS(16851992);
     return(Result);
  }

  /// <summary>
  /// Serial for the "D6000" path of MATERIELHONEYWELL, taken from the USI system-info block rather
  /// than from a control code.
  /// </summary>
  internal static string HONEYWELL_GetSerialNumber2()
  {
    byte[] magasin = null;
    int tmps, d, y;
    string ss;
    string stmp;

    byte[] tmpb1 = magasin;
    // magasin is null, so this allocates 308 zeroed bytes for the call.
    byte[] tmpb2 = new byte[308];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 308 )
        tmpi = 308;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2, tmpi);
    }
    magasin = tmpb2;
    try
    {
      d = HONEYWELL_USI_GetSysInfo(magasin);
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      // -255 marks a throw, so the d == 0 test fails and the method returns "".
      d = -255;
      DelphiSystem.ExceptObject = null;
    }

    if(d==0)
    {
      // Bytes 88 to 107 of the block, decoded with the default encoding.
      ss = Encoding.Default.GetString(magasin,88,20);
      if(DelphiSystem.CompareStr(ss,"")!=0)
      {
        // Scans back from the end for the last non-NUL character. y becomes the trimmed length, or
        // stays 0 when all 20 characters are NUL.
        y = 0;
        tmps = ss==null?0:ss.Length;
        if ( tmps >= 1 )
        {
          do
          {
            if(ss[tmps - 1]!=0)
            {
              y = tmps;
              break;
            }

            tmps--;
          }
          while (tmps != 0);
        }

        if(y>0)
        {
          ss = DelphiSystem.Copy(ss, 1, y);
          // Long values keep only their last ten characters, using 1-based Copy. Example: the 14
          // characters "ABCD0123456789" give Copy(ss, 5, 10) = "0123456789".
          if((ss==null?0:ss.Length)>10)
          {
            ss = DelphiSystem.Copy(ss, (ss==null?0:ss.Length) - 9, 10);
          }
        }
        else
        {
          ss = "";
        }
      }
    }
    else
    {
      ss = "";
    }

    stmp = ss;
    return(stmp);
  }

  /// <summary>
  /// Major and minor come from two control codes. A failed read returns -1, which is clamped to 0.
  /// </summary>
  internal static void HONEYWELL_GetKernelVersion1(
    ref int majeur,
    ref int mineur
  )
  {
    majeur = HONEYWELL_GetDeviceInfoI(16852352,0);
    mineur = HONEYWELL_GetDeviceInfoI(16852356,0);
    if(majeur<0) majeur = 0;
    if(mineur<0) mineur = 0;
  }

  /// <summary>
  /// A positive numeric model wins and is returned as decimal text, e.g. 6100 becomes "6100". Zero
  /// or -1 switches to the text query, and an empty answer there gives "?", which none of the model
  /// tests in MATERIELHONEYWELL match.
  /// </summary>
  internal static string HONEYWELL_GetModelNumber1()
  {
    string Result;
    int i = HONEYWELL_GetDeviceInfoI(16851972,0);
    if(i<=0)
    {
      Result = HONEYWELL_GetDeviceInfoS(16851996);
      if(DelphiSystem.CompareStr(Result,"")==0)
      {
        Result = "?";
      }
    }
    else
    {
      Result = i.ToString();
    }
    return(Result);
  }

  /// <summary>
  /// Maps the keyboard code from a control code to the value stored in Xtpclavier. Codes 4, 16 and
  /// 17 all give 25. Any unlisted code, including the -1 failure value, gives 65535, which
  /// M_CLAVIERAFF shows as unknown.
  /// </summary>
  internal static ushort HONEYWELL_GetKeyboardType1()
  {
    int i = HONEYWELL_GetDeviceInfoI(729296,0);
    ushort Result;
    switch(i)
    {
      case 1:
        {
          Result = 43;//065-079 0
          break;
        }
      case 2:
        {
          Result = 56;//065-079 0
          break;
        }
      case 3:
        {
          Result = 35;//065-039 9 Grise
          break;
        }
      case 4:
        {
          Result = 25;//065-015 9 Noir
          break;
        }
      case 5:
        {
          Result = 36;//069-039 9 Dur
          break;
        }
      case 12:
        {
          Result = 29;//065-055 9/045 9 Noir
          break;
        }
      case 16:
        {
          Result = 25;//065-015 Noir (ho)
          break;
        }
      case 17:
        {
          Result = 25;//065-015 Noir (ho)
          break;
        }
      default:
        {
          Result = 65535;
          break;
        }
    }
    return(Result);
  }


  /// <summary>
  /// Reads the USI system-info block and parses a version at offset 212 into major and minor; both
  /// stay 0 on any failure.
  /// </summary>
  internal static void HONEYWELL_GetKernelVersion2(
    ref int majeur,
    ref int mineur
  )
  {
    string ss, smaj, smin;
    byte[] Info = null;
    int sci, d, y;
    char i;

    majeur = 0;
    mineur = 0;
    byte[] tmpb1 = Info;
    byte[] tmpb2 = new byte[308];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 308 )
        tmpi = 308;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2, tmpi);
    }
    Info = tmpb2;
    try
    {
      d = HONEYWELL_USI_GetSysInfo(Info);
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      d = -255;
      DelphiSystem.ExceptObject = null;
    }

    if(d==0)
    {
      ss = Encoding.Default.GetString(Info,212,32);
      if(DelphiSystem.CompareStr(ss,"")!=0)
      {
        smaj = "";
        smin = "";
        sci = 1;
        y = 1;
        d = ss==null?0:ss.Length;
        if ( d >= y )
        {
          d++;
          do
          {
            // Walks the 32 characters once, with sci counting fields. '.' and every non-digit, NUL
            // padding included, move to the next field; digits go to smaj in field 1 and to smin
            // in field 2. Example: "5.12 build" gives 5 and 12. "V5.12" moves to field 2 before
            // any digit, so smaj stays empty and both stay 0.
            i = ss[y - 1];
            if(i =='.')
            {
              sci++;
            }
            else
            {
              if(DelphiSystem.Pos(DelphiSystem.Chr(i),"0123456789")>0)
              {
                if(sci==1)
                {
                  smaj = smaj + DelphiSystem.Chr(i);
                }
                else if(sci==2)
                {
                  smin = smin + DelphiSystem.Chr(i);
                }
              }
              else
              {
                sci++;
              }
            }
            y++;
          }
          while (y != d);
        }
        // Both parts must be present. ValLong's d is treated as an error position, with 0 meaning
        // the whole text parsed, and a bad minor resets both numbers.
        if(DelphiSystem.CompareStr(smaj,"")!=0 && DelphiSystem.CompareStr(smin,"")!=0)
        {
          majeur = DelphiSystem.ValLong(smaj,ref d);
          if(d==0 && majeur>=0)
          {
            mineur = DelphiSystem.ValLong(smin,ref d);
            if(d!=0 || mineur<0)
            {
              majeur = 0;
              mineur = 0;
            }
          }
          else
          {
            majeur = 0;
          }
        }
      }
    }
  }

  /// <summary>
  /// Claims any device whose system info contains "HONEYWELL" and then always returns true, though
  /// the model may stay unknown. MATERIELINTERMEC runs earlier and already takes strings that
  /// contain both "HONEYWELL" and "CV31".
  /// </summary>
  internal static bool MATERIELHONEYWELL()
  {
    string tmps;
    byte stfn;
    bool trouve,result;

    tmps = SYSTEMINFO(true);
    tmps = tmps.ToUpper();
    if(DelphiSystem.Pos("HONEYWELL",tmps)==0)
    {
      result = false;
    }
    else
    {
      trouve = true;
      Xtphardinfo  = "HONEYWELL";
      XtpConstructeur  = 7;
      Xtpnoserie = "";
      // "D6000" in the system info selects path 2, which fixes family 11, model 1 and keyboard 29
      // and reads the serial from the USI block. Every other string takes path 1, which queries
      // control codes.
      if(DelphiSystem.Pos("D6000",tmps)>0)
      {
        stfn=2;
      }
      else
      {
        stfn=1;
      }
      switch(stfn)
      {
        case 1:
          {
            Xtpnoserie = HONEYWELL_GetSerialNumber1();
            Xtpclavier = HONEYWELL_GetKeyboardType1();
            string mdl = HONEYWELL_GetModelNumber1();
            mdl = mdl.ToUpper();
            // Model "100" must match exactly and belongs to family 17. The next tests are
            // substring matches on the model text, and the last two search the system-info string
            // instead. Example: model text "6100" gives family 11, model 2.
            if(DelphiSystem.CompareStr(mdl,"100")==0)
            {
              Xtpidentite = 17;
              Xtpmodele = 5;
            }
            else if(DelphiSystem.Pos("6100",mdl)>0)
            {
              Xtpidentite =	11;
              Xtpmodele =	2;
            }
            else if(DelphiSystem.Pos("99EX",mdl)>0)
            {
              Xtpidentite = 11;
              Xtpmodele = 3;
            }
            else if(DelphiSystem.Pos("6500",mdl)>0)
            {
              Xtpidentite = 11;
              Xtpmodele = 4;
            }
            else if(DelphiSystem.Pos("70E BLACK",tmps)>0)   //70-E Black
            {
              Xtpidentite = 11;
              Xtpmodele = 6;
            }
            else if(DelphiSystem.Pos("60S",tmps)>0)   //Dolphin 60 Smart
            {
              Xtpidentite = 11;
              Xtpmodele = 7;
            }
            else
            {
               // Unknown models are reported with both the system info and the model text, and the
               // device stays claimed.
               MessageBox.Show("Materiel HONEYWELL non répertorié : "+tmps+"\n["+mdl+"]");
            }
            break;
          }
        case 2:
          {
            Xtpidentite = 11;
            Xtpmodele = 1;
            Xtpclavier = 29;
            Xtpnoserie = HONEYWELL_GetSerialNumber2();
            break;
          }
      }
      result = trouve;
    }
    return(result);
  }

  /// <summary>
  /// Claims devices whose system info names "INTERMEC", or both "HONEYWELL" and "CV31", and returns
  /// true from then on. The serial comes from itc50.dll. The device type code is copied into
  /// Xtpmodele, and Xtpidentite gives its group.
  /// </summary>
  internal static bool MATERIELINTERMEC()
  {
    StringBuilder p;
    bool trouve, result;
    string tmps;
    int i;

    tmps = SYSTEMINFO(true);
    tmps = tmps.ToUpper();
    if(DelphiSystem.Pos("INTERMEC",tmps)==0)
    {
      // Pos results are never negative, so <= 0 means "not present"; both words are required on
      // the second route.
      if ( DelphiSystem.Pos("HONEYWELL",tmps)<=0 || DelphiSystem.Pos("CV31",tmps)<=0 )
      {
        return(false);
      }
    }

    trouve = true;
    Xtphardinfo  = "INTERMEC";
    XtpConstructeur  = 8;
    Xtpnoserie = "";
    try
    {
      p = new StringBuilder(13);
      // The buffer holds 13 characters while 12 is the maximum passed. A return of 0 means
      // success; anything else leaves the serial empty.
      if(INTERMEC_ITCGetSerialNumber(p,12)==0)
      {
        Xtpnoserie = p.ToString();
      }
      TObjectHelper.Free(p);
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      Xtpnoserie = "";
      DelphiSystem.ExceptObject = null;
    }

    try
    {
      i = INTERMEC_ITCGetDeviceType();
    }
    catch(Exception ecx_System)
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      // A throw maps to type 0, which falls into the unlisted branch below.
      i = 0;
      DelphiSystem.ExceptObject = null;
    }
    // In every listed case Xtpmodele equals the type code; for example type 17 gives model 17.
    // Only Xtpidentite varies (12, 13, 14, 15 or 16) to group the types for M_IDENTITEAFF and
    // M_MODELEAFF.
    switch(i)
    {
      case 1:
      {
        Xtpidentite = 12;//CK
        Xtpmodele = 1;//CK30
        break;
      }
      case 2:
      {
        Xtpidentite = 12;
        Xtpmodele = 2;//CK31
        break;
      }
      case 9:
      {
        Xtpidentite = 12;
        Xtpmodele = 9;//CK60
        break;
      }
      case 14:
      {
        Xtpidentite = 12;
        Xtpmodele = 14;//CK32
        break;
      }
      case 15:
      {
        Xtpidentite = 12;
        Xtpmodele = 15;//CK3
        break;
      }
      case 22:
      {
        Xtpidentite = 12;
        Xtpmodele = 22;//CK70
        break;
      }
      case 23:
      {
        Xtpidentite = 12;
        Xtpmodele = 23;//CK71
        break;
      }
      case 3:
      {
        Xtpidentite = 13;//7XX
        Xtpmodele = 3; //751G
        break;
      }
      case 5:
      {
        Xtpidentite = 13;
        Xtpmodele = 5; //700
        break;
      }
      case 6:
      {
        Xtpidentite = 13;
        Xtpmodele = 6;// 700COLOR_PPC2003
        break;
      }
      case 7:
      {
        Xtpidentite = 15;//CV
        Xtpmodele = 7;//XP-CV60 (Vista)
        break;
      }
      case 8:
      {
        Xtpidentite = 15;
        Xtpmodele = 8;//CV60-CE
        break;
      }
      case 13:
      {
        Xtpidentite = 15;
        Xtpmodele = 13;//CV30
        break;
      }
      case 25:
      {
        Xtpidentite = 15;
        Xtpmodele = 25;//CV41
        break;
      }
      case 26:
      {
        Xtpidentite = 15;
        Xtpmodele = 26;//CV61
        break;
      }
      case 27:
      {
        Xtpidentite = 15;
        Xtpmodele = 27;//CV31
        break;
      }
      case 4:
      {
        Xtpidentite = 14;//CN
        Xtpmodele = 4; //CN2G
        break;
      }
      case 10:
      {
        Xtpidentite = 14;
        Xtpmodele = 10;//CN30
        break;
      }
      case 11:
      {
        Xtpidentite = 14;
        Xtpmodele = 11;//CN2B
        break;
      }
      case 12:
      {
        Xtpidentite = 14;
        Xtpmodele = 12; //CN3
        break;
      }
      case 16:
      {
        Xtpidentite = 14;
        Xtpmodele = 16; //CN4
        break;
      }
      case 17:
      {
        Xtpidentite = 14;
        Xtpmodele = 17; //CN50
        break;
      }
      case 20:
      {
        Xtpidentite = 14;
        Xtpmodele = 20; //CN70
        break;
      }
      case 21:
      {
        Xtpidentite = 14;
        Xtpmodele = 21; //CN70e
        break;
      }
      case 18:
      {
        Xtpidentite = 16;//CS
        Xtpmodele = 18; //CS40
        break;
      }
      case 0:
      default:
      {
        // Type 0 and unknown types are reported with the system info, type code and serial, and
        // the device stays claimed with family and model unknown.
        MessageBox.Show("Materiel INTERMEC non répertorié : "+tmps+" Type="+i.ToString()+" NS:"+Xtpnoserie);
        break;
      }
    }

    result = trouve;
    return(result);
  }

  /// <summary>
  /// Finds which SDK library can be called by invoking GetMachineType from each in turn: 1 for
  /// MdsdkCore.dll, 2 for PtxSdkCommon.dll, 0 for neither. Only the absence of an exception counts;
  /// the status and text returned are ignored. PSION_SDKINFO calls it on every query, so this probe
  /// repeats each time.
  /// </summary>
  internal static byte PSION_SDKLIB()
  {
    byte Result;
    StringBuilder p;
    int taille;

    Result = 0;
    taille = 260;
    p = new StringBuilder(taille);
    try
    {
      PSION1_system_GetMachineType(p,ref taille);
      Result = 1;
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      DelphiSystem.ExceptObject = null;
    }

    if(Result==0)
    {
      try
      {
        PSION2_system_GetMachineType(p,ref taille);
        Result = 2;
      }
      catch(Exception ecx_System)//pb a la reconnaissance'
      {
        object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
        DelphiSystem.ExceptObject = ecx;
        DelphiSystem.ExceptObject = null;
      }
    }

    return(Result);
  }

  /// <summary>
  /// Calls the SDK function picked by CodeFonction (1 unique identifier, 2 boot code version, 3
  /// model, 4 type, 5 software version) from the library PSION_SDKLIB found. Err reports the
  /// outcome: 0 success, 1 unknown code, 2 nonzero status twice, 3 exception, 4 no library. The
  /// returned text is "" unless Err is 0.
  /// </summary>
  internal static string PSION_SDKINFO(
    int CodeFonction,
    ref byte Err
  )
  {
    byte trouve;
    TKernelIoControlProc fctpsion;
    StringBuilder p;
    int st, taille;
    string Result;

    Err = 0;
    Result = "";
    fctpsion = null;
    trouve = PSION_SDKLIB();
    if(trouve==0)
    {
      Err = 4; //libs psion absentes
    }
    else
    {
      switch(CodeFonction)
      {
        case 1:
          {
            if(trouve==1)
            {
              fctpsion = PSION1_system_GetMachineUniqueIdentifier;
            }
            else
            {
              fctpsion = PSION2_system_GetMachineUniqueIdentifier;
            }
            break;
          }
        case 2:
          {
            if(trouve==1)
            {
              fctpsion = PSION1_system_GetBootCodeVersion;
            }
            else
            {
              fctpsion = PSION2_system_GetBootCodeVersion;
            }
            break;
          }
        case 3:
          {
            if(trouve==1)
            {
              fctpsion = PSION1_system_GetMachineModel;
            }
            else
            {
              fctpsion = PSION2_system_GetMachineModel;
            }
            break;
          }
        case 4:
          {
            if(trouve==1)
            {
              fctpsion = PSION1_system_GetMachineType;
            }
            else
            {
              fctpsion = PSION2_system_GetMachineType;
            }
            break;
          }
        case 5:
          {
            if(trouve==1)
            {
              fctpsion = PSION1_system_GetSoftwareVersion;
            }
            else
            {
              fctpsion = PSION2_system_GetSoftwareVersion;
            }
            break;
          }
        default:
          {
            Err = 1; //fonction non répertoriée
            break;
          }
      }

      if(Err==0)
      {
        taille = 260;
        p = new StringBuilder(taille);
        try
        {
          // A nonzero status triggers one retry with a buffer sized from whatever the first call
          // left in taille; if that also fails, Err becomes 2.
          st = fctpsion (p,ref taille);
          if(st!=0)
          {
            p = new StringBuilder(taille);
            st = fctpsion (p,ref taille);
          }
           if(st==0)
           {
             Result = p.ToString();
           }
           else
           {
             Err = 2;
           }
        }
        catch(Exception ecx_System)//pb a la reconnaissance'
        {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          Err = 3;
          DelphiSystem.ExceptObject = null;
        }
      }
    }

    return(Result);
  }

  /// <summary>
  /// Function code 5 with Err discarded, so any failure just yields "".
  /// </summary>
  internal static string PSION_SDKSOFTWAREVERSION()
  {
    byte err = 0;
    string Result;

    Result = PSION_SDKINFO(5,ref err);
    return(Result);
  }

  /// <summary>
  /// Splits the software version at dots into three numbers. All three must be present and parse as
  /// non-negative, otherwise all three are set to 0, and text after a third dot is ignored.
  /// Example: "3.12.40" gives 3, 12 and 40; "3.12" gives 0, 0 and 0.
  /// </summary>
  internal static void PSION_SDKFIRMWARE(
    ref int majeur,
    ref int mineur,
    ref int buildeur
  )
  {
    int OffTemp = 0, sci;
    int i, d;
    char tmpc;
    string tmps, sma, smi, sb;

    majeur = 0;
    mineur = 0;
    buildeur = 0;
    tmps = PSION_SDKSOFTWAREVERSION();
    if(DelphiSystem.CompareStr(tmps,"")!=0)
    {
      sci = 1;
      sma = "";
      smi = "";
      sb = "";
      i = 1;
      d = tmps==null?0:tmps.Length;
      if ( d >= i )
      {
        d++;
        do
        {
          tmpc = (char)tmps[i - 1];
          if(tmpc =='.')
          {
            sci++;
          }
          else
          {
            switch(sci)
            {
              case 1:
                {
                  sma = sma + (string)DelphiSystem.Chr(tmpc);
                  break;
                }
              case 2:
                {
                  smi = smi + (string)DelphiSystem.Chr(tmpc);
                  break;
                }
              case 3:
                {
                  sb = sb + (string)DelphiSystem.Chr(tmpc);
                  break;
                }
              default:
                {
                 break;
                }
            }
          }
          i++;
        }
        while (i != d);
      }
      if(DelphiSystem.CompareStr(sma,"")!=0 && DelphiSystem.CompareStr(smi,"")!=0 && DelphiSystem.CompareStr(sb,"")!=0)
      {
        bool flag = false;
        // OffTemp is reused for each ValLong, and flag collects any failure, so one bad part
        // resets all three.
        majeur = DelphiSystem.ValLong(sma,ref OffTemp);
        if(OffTemp!=0 || majeur<0)
        {
          flag = true;
        }
        mineur = DelphiSystem.ValLong(smi,ref OffTemp);
        if(OffTemp!=0 || mineur<0)
        {
          flag = true;
        }
        buildeur = DelphiSystem.ValLong(sb,ref OffTemp);
        if(OffTemp!=0 || buildeur<0)
        {
          flag = true;
        }
        if(flag==true)
        {
          majeur = 0;
          mineur = 0;
          buildeur = 0;
        }
      }
    }
  }

  /// <summary>
  /// Same event sequence as HONEYWELL_BacklightReveil, with the event name
  /// "PowerManager/ActivityTimer/UserActivity"; errors are swallowed.
  /// </summary>
  internal static void PSION_BacklightReveil()
  {
    IntPtr tmph;
    StringBuilder p;

    try
    {
      p = new StringBuilder("PowerManager/ActivityTimer/UserActivity");
      tmph = CreateEvent(IntPtr.Zero,false,false,p);
      EventModify(tmph,1);
      CloseHandle(tmph);
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      DelphiSystem.ExceptObject = null;
    }
  }

  /// <summary>
  /// Packs four fields the way the Windows CTL_CODE macro does: device type from bit 16, access at
  /// bit 14, function at bit 2, method in the low bits. Example: CTL_CODE(0x101, 0xff7, 0, 0) =
  /// 0x01010000 | 0x3FDC = 0x01013FDC. Arguments are not masked, so each must fit its field.
  /// </summary>
  internal static uint CTL_CODE(
    uint aDeviceType,
    uint aFunction,
    uint aMethod,
    uint aAccess
  )
  {
    aDeviceType = aDeviceType<<16;
    aAccess = aAccess<<14;
    aFunction = aFunction<<2;

    uint Result = aDeviceType | aAccess | aFunction | aMethod;

    return(Result);
  }

  /// <summary>
  /// Reads up to 100 bytes through the control code built below and returns them as characters
  /// until the first 0xFF byte or the end of the rr bytes returned. Zero bytes are not filtered
  /// here; they become NUL characters in the result.
  /// </summary>
  internal static string PSION_NOSERIE()
  {
    uint ioctl;
    int i;
    byte[] p = null;
    bool st;
    int rr;
    string Result;

    Result = "";
    ioctl = CTL_CODE(0x101,0xff7,0,0);
    byte[] tmpb1 = p;
    byte[] tmpb2 = new byte[100];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 100 )
        tmpi = 100;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2, tmpi);
    }
    // p starts null, so this only allocates 100 zeroed bytes.
    p = tmpb2;
    try
    {
      rr = 0;
      st = KernelIoControl((int)ioctl,IntPtr.Zero,0,p,p==null?0:p.Length,ref rr);
      if(st==true && rr>0)
      {
        int tmpi1 = rr - 1;
        for ( i = 0; i <= tmpi1; i++ )
        {
          if(p[i]!=0xff)
          {
            Result = Result + (string)DelphiSystem.Chr((char)p[i]);
          }
          else
          {
            break;
          }
        }
      }
    }
    catch(Exception ecx_System)//pb a la reconnaissance'
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      DelphiSystem.ExceptObject = null;
    }

    return(Result);
  }

  /// <summary>
  /// PSION TECNOMATIX
  /// </summary>
  internal static bool MATERIELPSION()
  {
    // Claims the device when the system info contains "PSION" or one of the "MOTOROLA nnnn" names
    // that MATERIELMOTOROLA turns away, and returns true from then on. The model tests use bare
    // numbers, so "7532", "7530" and "7535" are reached only through the "PSION" route.
    bool trouve,result;
    string tmps;

    tmps = SYSTEMINFO(true);
    tmps = tmps.ToUpper();
    trouve = false;
    if(DelphiSystem.Pos("PSION",tmps)>0)
    {
      trouve = true;
    }
    else if(DelphiSystem.Pos("MOTOROLA 7545",tmps)>0)
    {
      trouve = true;
    }
    else if(DelphiSystem.Pos("MOTOROLA 8516",tmps)>0)
    {
      trouve = true;
    }
    else if(DelphiSystem.Pos("MOTOROLA 7527",tmps)>0)
    {
      trouve = true;
    }
    else if(DelphiSystem.Pos("MOTOROLA 7528",tmps)>0)
    {
      trouve = true;
    }
    else if(DelphiSystem.Pos("MOTOROLA 8515",tmps)>0)
    {
      trouve = true;
    }
    else if(DelphiSystem.Pos("MOTOROLA 8525",tmps)>0)
    {
      trouve = true;
    }
    else if(DelphiSystem.Pos("MOTOROLA 8530",tmps)>0)
    {
      trouve = true;
    }

    if(trouve==true)
    {
      result = true;
      Xtphardinfo  = "PSION";
      XtpConstructeur  = 9;
      Xtpnoserie = PSION_NOSERIE();
       // First hit wins. The three 7545 variants are told apart by their two-letter suffix and
       // give family 20 with models 2, 1 and 6.
       if(DelphiSystem.Pos("7545XT",tmps)>0)
       {
        Xtpidentite				  = 20;
        Xtpmodele				= 2;
       }
       else if(DelphiSystem.Pos("7545XA",tmps)>0)
       {
        Xtpidentite				  = 20;
        Xtpmodele				= 1;
       }
       else if(DelphiSystem.Pos("7545XV",tmps)>0)
       {
        Xtpidentite				  = 20;
        Xtpmodele				= 6;
       }
       else if(DelphiSystem.Pos("7527",tmps)>0)
       {
        Xtpidentite				  = 23;//WAP
        Xtpmodele				= 3;//WAP3
       }
       else if(DelphiSystem.Pos("7528",tmps)>0)
       {
        Xtpidentite				  = 23;//WAP
        Xtpmodele				= 4;//WAP4
       }
       else if(DelphiSystem.Pos("8516",tmps)>0)
       {
        Xtpidentite				  = 22;//VH
        Xtpmodele				= 5;//VH10
       }
       else if(DelphiSystem.Pos("8515",tmps)>0)
       {
        Xtpidentite				  = 24;//EM
        Xtpmodele				= 7;//8515
       }
       else if(DelphiSystem.Pos("8525",tmps)>0)
       {
        Xtpidentite				  = 24;//EM
        Xtpmodele				= 8;//8525
       }
       else if(DelphiSystem.Pos("8530",tmps)>0)
       {
        Xtpidentite				  = 24;//EM
        Xtpmodele				= 9;//8530
       }
       else if(DelphiSystem.Pos("7532",tmps)>0)
       {
        Xtpidentite				  = 25;//TP
        Xtpmodele				= 10;//7532
       }
       else if(DelphiSystem.Pos("7530",tmps)>0)
       {
        Xtpidentite				  = 25;//TP
        Xtpmodele				= 12;//7530
       }
       else if(DelphiSystem.Pos("7535",tmps)>0)
       {
        Xtpidentite				  = 25;//TP
        Xtpmodele				= 11;//7535
       }
       else
       {
          MessageBox.Show("Materiel PSION non répertorié : "+tmps);
       }
    }
    else
    {
      result = false;
    }
    return(result);
  }

  /// <summary>
  /// BLUEBIRD - RF-QUIP - WANZL
  /// </summary>
  internal static bool MATERIELBLUEBIRD(
    string NomdeviceMaj
  )
  {
    // Claims the device when the system info contains "BLUEBIRD", stores the whole uppercased
    // string in Xtphardinfo, and takes as serial the characters after the last '?' in the
    // device-info text. GETDEVICEINFORMATIONS writes '?' for commas and unprintable bytes inside
    // the names. Example: "BIP5000,CPU?12345" gives "12345"; a string with no '?' becomes the
    // serial whole.
    int i, j;
    char h;
    bool result, trouve;
    string tmps;

    trouve = false;
    tmps = SYSTEMINFO(true);
    tmps = tmps.ToUpper();
    j = DelphiSystem.Pos("BLUEBIRD",tmps);
    if(j>0)
    {
      trouve = true;
      Xtphardinfo = tmps;
      XtpConstructeur = 10;
      j = DelphiSystem.Pos("BIP5000",tmps);
      if(j>0)
      {
        Xtpidentite = 26;
        Xtpmodele = 1;
        Xtpclavier = 19;
      }
      else
      {
        MessageBox.Show("Materiel BlueBird non répertorié : "+tmps);
      }

      Xtpnoserie = "";
      i = NomdeviceMaj==null?0:NomdeviceMaj.Length;
      if(i>0)
      {
        j = i;
        if(j>=1)
        {
          // The loop walks backwards and prepends each character, so the result keeps the original
          // order.
          do
          {
           h = (char)NomdeviceMaj[j - 1];
           if(h =='?')
           {
             break;
           }
           Xtpnoserie = string.Concat(string.Concat("",(string)DelphiSystem.Chr(h)) , Xtpnoserie);

           j--;
          }
          while (j != 0);
        }
      }
    }
    result = trouve;
    return(result);
  }


  /// <summary>
  /// Renvoi le nom du materiel
  /// </summary>
  internal static bool GETDEVICEINFORMATIONS()
  {
    // Last-resort identification. Asks the kernel for a 256-byte device-info block and builds
    // "platform,processor" text from two offset/length pairs in it. It stores that text in
    // Xtphardinfo and passes it uppercased to MATERIELLXE, then MATERIELBLUEBIRD, then a "FALCON"
    // check. MATERIELINIT ignores the return value.
    byte[] magasin = null;
    byte v;
    int i, d;
    bool st;
    string tmps, ss;
    int taille, rr;
    int pos_off_platform, length_platform, pos_off_proc, length_proc;
    bool trouve;
    int j;
    string NomdeviceMaj;

    trouve = false;
    tmps = "";
    byte[] tmpb1 = magasin;
    byte[] tmpb2 = new byte[256];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 256 )
        tmpi = 256;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2, tmpi);
    }
    magasin = tmpb2;
    taille = 256;
    rr = 0;
    // The first four bytes carry the buffer size, 256, before the call.
    Array.Copy(BitConverter.GetBytes(taille),0,magasin,0,4);
    try
    {
      st = KernelIoControl(16842836,IntPtr.Zero,0,magasin,taille,ref rr);
    }
    catch(Exception ecx_System)
    {
      object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
      DelphiSystem.ExceptObject = ecx;
      st = false;
      DelphiSystem.ExceptObject = null;
    }

    if(st==true)
    {
      // Four Int32 values at offsets 4, 8, 12 and 16 are read as two offset/length pairs into the
      // same buffer and used as they come.
      pos_off_platform = BitConverter.ToInt32(magasin,4);
      length_platform = BitConverter.ToInt32(magasin,8);
      pos_off_proc = BitConverter.ToInt32(magasin,12);
      length_proc = BitConverter.ToInt32(magasin,16);
      for ( i = pos_off_platform; i <= pos_off_platform + length_platform - 1; i++ )
      {
        v = magasin[i];
        if(v!=0)
        {
          // Bytes 32 to 127 are copied except the comma (44), which becomes '?' like control and
          // high bytes, so the only comma left is the separator added below. Zero bytes are
          // skipped. Example: platform "PLAT" and processor "X86" give "PLAT,X86".
          if(v ==44 || v<32 || v>127)
          {
            tmps = string.Concat(tmps,"?");
          }
          else
          {
            tmps = string.Concat(tmps,DelphiSystem.Chr((char)magasin[i]));
          }
        }
      }
      if(DelphiSystem.CompareStr(tmps,"")!=0)
      {
        tmps = string.Concat(tmps,",");
      }
      for ( i = pos_off_proc; i <= pos_off_proc + length_proc - 1; i++ )
      {
        v = magasin[i];
        if(v!=0)
        {
          // When the platform part is empty, the text still starts with the separator, e.g.
          // ",X86".
          if(DelphiSystem.CompareStr(tmps,"")==0)
          {
            tmps = ",";
          }
          if(v ==44 || v<32 || v>127)
          {
            tmps = string.Concat(tmps,"?");
          }
          else
          {
            tmps = string.Concat(tmps,DelphiSystem.Chr((char)magasin[i]));
          }
        }
      }
    }

    // The copy length is forced to zero, so the buffer is replaced with an empty array.
    tmpb1 = magasin;
    byte[] tmpb2n = new byte[0];
    if ( tmpb1 != null )
    {
      int tmpi;
      if ( (tmpi = tmpb1.Length) > 0 )
        tmpi = 0;
      if ( tmpi > 0 )
        Array.Copy(tmpb1, tmpb2n, tmpi);
    }
    magasin = tmpb2n;

    if(DelphiSystem.CompareStr(tmps,"")!=0)
    {
      Xtphardinfo = tmps;
      NomdeviceMaj = Xtphardinfo.ToUpper();
      // NomdeviceMaj is an uppercased copy; Xtphardinfo keeps the original case.
      trouve = MATERIELLXE(NomdeviceMaj);
      if(trouve==false)
      {
        //Autre BLUEBIRD - RF-QUIP - WANZL
        trouve = MATERIELBLUEBIRD(NomdeviceMaj);
      }
      if(trouve==false)
      {
        //Autre	FALCON MOBILE
        j = DelphiSystem.Pos("FALCON",NomdeviceMaj);
        if(j>0)
        {
          trouve = true;
          Xtpidentite = 1;
          // j + 7 skips the six letters of "FALCON" and one following character. The rest, with
          // commas removed and "F" put in front, becomes the serial. Example: "FALCON 4420,XSCALE"
          // gives "F4420XSCALE". Only Xtpidentite is set; maker and model stay unknown.
          j = j + 7;
          if(j<=(NomdeviceMaj==null?0:NomdeviceMaj.Length))
          {
            ss = DelphiSystem.Copy(NomdeviceMaj,j,(NomdeviceMaj==null?0:NomdeviceMaj.Length) - j + 1);
            Xtpnoserie = "";
            d = 1;
            i = ss==null?0:ss.Length;
            if ( i >= d )
            {
              i++;
              do
              {
                if(ss[d - 1]!=',')
                {
                  Xtpnoserie = string.Concat(Xtpnoserie,(string)DelphiSystem.Chr((char)ss[d - 1]));
                }
                d++;
              }
              while (d != i);
            }
            Xtpnoserie = string.Concat("F",Xtpnoserie);
          }
        }
      }
    }
    else
    {
      // "??" marks a kernel call that failed or threw, "?" a call that worked but produced no
      // text; M_TESTMATERIELAFFGEN reports the two differently.
      if(st==false)
      {
        Xtphardinfo = "??";
      }
      else
      {
        Xtphardinfo = "?";
      }
    }
    return(trouve);
  }

  /// <summary>
  /// Returns the OS version from System.Environment as "major.minor.build" and also hands back the
  /// three numbers.
  /// </summary>
  internal static string OSVERSION(
    ref int majeur,
    ref int mineur,
    ref int buildeur
  )
  {
    majeur = System.Environment.OSVersion.Version.Major;
    mineur = System.Environment.OSVersion.Version.Minor;
    buildeur = System.Environment.OSVersion.Version.Build;

    string Result = majeur.ToString()+"."+mineur.ToString()+"."+buildeur.ToString();
    return(Result);
  }

  /// <summary>
  /// Same shape as OSVERSION, for the runtime version in System.Environment.Version.
  /// </summary>
  internal static string DOTNETVERSION(
    ref int majeur,
    ref int mineur,
    ref int buildeur
  )
  {
    majeur = System.Environment.Version.Major;
    mineur = System.Environment.Version.Minor;
    buildeur = System.Environment.Version.Build;

    string Result = majeur.ToString()+"."+mineur.ToString()+"."+buildeur.ToString();
    return(Result);
  }

  /// <summary>
  /// Non-CE machines get 65535 without any native call.
  /// </summary>
  internal static void PLATEFORMEVERSION()
  {
    string tmps;
    int majeur = 0, mineur = 0, buildeur = 0;
    if(XTpPda==false)
    {
      XtpPlateforme = 65535;
    }
    else
    {
      tmps = SYSTEMINFO(false);
      tmps = tmps.ToUpper();
      // Exact matches on the uppercased platform text: "SMARTPHONE" gives 2. "POCKETPC" gives 4
      // when the OS major version is 5 or more and 3 below that. Any other text, including an
      // empty one, gives 1.
      if(DelphiSystem.CompareStr(tmps,"SMARTPHONE")==0)
      {
        XtpPlateforme = 2;
      }
      else if(DelphiSystem.CompareStr(tmps,"POCKETPC")==0)
      {
        OSVERSION(ref majeur, ref mineur, ref buildeur);
        if(majeur>=5)
        {
          XtpPlateforme = 4;
        }
        else
        {
          XtpPlateforme = 3;
        }
      }
      else
      {
        XtpPlateforme = 1;
      }
    }
  }

  /// <summary>
  /// Runs detection once. XTpInit is set first so that getters called during detection do not start
  /// a second pass.
  /// </summary>
  internal static void MATERIELINIT()
  {
    if(XTpInit==false)
    {
       XTpInit = true;
       Xtpnoseriefic = false;
       // 65535 is the unknown value. M_CLAVIERAFF and M_TESTMATERIELAFFGEN test for it, and it
       // falls to the default branch of the other AFF methods.
       XtpConstructeur  = 65535;
       Xtpidentite =	65535;
       Xtpmodele =	65535;
       Xtpclavier =	65535;
       XtpPlateforme	= 65535;
       Xtpnoserie = "";
       Xtphardinfo = "?";

       // The existence of this DLL is the only test for a CE device.
       if(File.Exists(@"\Windows\Coredll.dll")==true)
       {
         XTpPda = true;
       }
       else
       {
         XTpPda = false;
       }
       if(XTpPda==true)
       {
         // The platform is read first because it depends only on XTpPda and the system info.
         PLATEFORMEVERSION();
         // Probe order matters: MATERIELPSC hands devices with a Dl_Api.dll serial to MATERIELDAT,
         // MATERIELMOTOROLA turns away names that MATERIELPSION accepts, and MATERIELINTERMEC
         // takes "HONEYWELL"/"CV31" strings before MATERIELHONEYWELL sees them. A probe that
         // returns false may leave fields it wrote, and later probes overwrite only what they set.
         bool trouve = MATERIELPSC();
         if(trouve==false)
         {
           trouve = MATERIELDAT();
         }
         if(trouve==false)
         {
           trouve = MATERIELCASIO();
         }
         if(trouve==false)
         {
           trouve = MATERIELMOTOROLA();
         }
         if(trouve==false)
         {
           trouve = MATERIELINTERMEC();
         }
         if(trouve==false)
         {
           trouve = MATERIELHONEYWELL();
         }
         if(trouve==false)
         {
           trouve = MATERIELPSION();
         }
         if(trouve==false)
         {
           GETDEVICEINFORMATIONS();
         }
       }
    }
  }

  /// <summary>
  /// Returns the field at 1-based position in chainex split on carsep, or the whole string for
  /// position 0. Example: ("1.23.4", '.', 2) gives "23" and ("a.b", '.', 3) gives "". A field
  /// between two adjacent separators comes back empty.
  /// </summary>
  internal static string MATERIELRENVCHAMP(
    string chainex,
    char carsep,
    int position
    )
  {
    char crt;
    int tot, sci, d, y;
    string Result, tmps;

    if(position==0)
    {
       Result = chainex;
    }
    else
    {
      Result = "";
      tot = chainex==null?0:chainex.Length;
      sci = 0;
      if(tot>0)
      {
        tmps = "";
        y = 1;
        d = tot;
        if ( d >= y )
        {
          d++;
          do
          {
            crt = (char)chainex[y - 1];
            if(crt ==carsep)
            {
              sci++;
              if(sci==position)
              {
                Result = tmps;
                break;
              }
              else
              {
                tmps = "";
              }
            }
            else
            {
              tmps = string.Concat(tmps, DelphiSystem.Chr(crt));
            }
            y++;
          }
          while (y != d);
        }
        // The last field has no trailing separator, so it is returned here only when non-empty and
        // its number matches; ("1.23.4", '.', 3) gives "4".
        if(DelphiSystem.CompareStr(tmps,"")!=0)
        {
          if(position==(sci + 1))
          {
            Result = tmps;
          }
        }
      }
    }
    return(Result);
  }

  /// <summary>
  /// Converts text to a non-negative number or a negative code: -1 empty, -2 not a number
  /// (ValLong's error position nonzero), -3 negative value. Callers treat any negative result as
  /// failure and mostly clamp it to 0.
  /// </summary>
  internal static int MATERIELTN(
    string uneligne
  )
  {
    int Result;
    int d = 0;
    if(DelphiSystem.CompareStr(uneligne,"")==0)
    {
      Result = -1;
    }
    else
    {
      Result = DelphiSystem.ValLong(uneligne,ref d);
      if(d!=0)
      {
        Result = -2;
      }
      else if(Result<0)
      {
        Result = -3;
      }
    }
    return(Result);
  }

  /// <summary>
  /// Removes every leading (DevDer 1) or trailing (DevDer 2) occurrence of car, or both for any
  /// other DevDer; null gives "".
  /// </summary>
  internal static string MATERIELSUPCAR(
    char car,
    string Lig,
    byte DevDer
  )
  {
    string Result;
    char[] tt = new char[1];

    if(Lig==null)
    {
      Result = "";
    }
    else
    {
      tt[0] = car;
      switch(DevDer)
      {
        case 1:
        {
          Result = Lig.TrimStart(tt);
          break;
        }
        case 2:
        {
          Result = Lig.TrimEnd(tt);
          break;
        }
        default:
        {
          Result = Lig.Trim(tt);
          break;
        }
      }
    }
    return(Result);
  }

  /// <summary>
  /// Space-only form of MATERIELSUPCAR; M_FIRMWARE passes 0 to trim both ends.
  /// </summary>
  internal static string MATERIELSUPESPACE(
    string Lig,
    byte DevDer
  )
  {
    string Result = MATERIELSUPCAR(' ',Lig,DevDer);
    return(Result);
  }


  /// <summary>
  /// renvoi l'UUID de la borne LXE
  /// </summary>
  public static string M_LITUUID()
  {
     // Returns the UUID text from lxeapi.dll, read up to the first zero byte of a 250-byte buffer,
     // for maker code 2 only; other makers and failed calls give "".
     byte[] UUID = null;
     int i;
     int r;
     string Result;

     if(XTpInit==false)
     {
        MATERIELINIT();
     }

     Result = "";
     if(XtpConstructeur==2)
     {
       byte[] tmpb1 = UUID;
       byte[] tmpb2 = new byte[250];
       if ( tmpb1 != null )
       {
         int tmpi;
         if ( (tmpi = tmpb1.Length) > 250 )
           tmpi = 250;
         if ( tmpi > 0 )
           Array.Copy(tmpb1, tmpb2, tmpi);
       }
       UUID = tmpb2;
       try
       {
         r = LXE_InfoGetUUID(UUID);
       }
       catch(Exception ecx_System)//pb a la reconnaissance'
       {
         object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
         DelphiSystem.ExceptObject = ecx;
         r = 0;
         DelphiSystem.ExceptObject = null;
       }

       if(r==1)
       {
         int tmpi1 = (UUID==null?0:UUID.Length) - 1;
         for ( i = 0; i <= tmpi1; i++ )
         {
           if(UUID[i]==0)
           {
             break;
           }
           else
           {
             Result = string.Concat(Result, DelphiSystem.Chr((char)UUID[i]));
           }
         }
       }
       tmpb1 = UUID;
       byte[] tmpb2n = new byte[0];
       if ( tmpb1 != null )
       {
         int tmpi;
         if ( (tmpi = tmpb1.Length) > 0 )
           tmpi = 0;
         if ( tmpi > 0 )
           Array.Copy(tmpb1, tmpb2n, tmpi);
       }
       UUID = tmpb2n;
     }
     return(Result);
  }

  /// <summary>
  /// renvoi la version du firmware
  /// </summary>
  public static string M_FIRMWARE(
    ref int majeur,
    ref int mineur,
    ref int buildeur
  )
  {
    // Returns the firmware version as "major.minor.build" and as three numbers, read in the way
    // Xtpidentite selects. Unknown families and failures give 0.0.0. For families 2, 4, 5 and 10
    // the major part is a packed date rather than a version.
    byte[] FirmVersion = null;
    int i, d, rr;
    string tmps, tt1, tt2, tt3;
    byte z;
    int j, k;
    ushort u1 = 0,u2 = 0;
    uint u3 = 0;

    if(XTpInit==false)
    {
      MATERIELINIT();
    }
    majeur = 0;
    mineur = 0;
    buildeur = 0;
    switch(Xtpidentite)
    {
      case 1:
      {
        try
        {
          // Capacity and maximum are both 5 characters. The text is split on dots, only major and
          // minor are kept, and unparsable parts become 0.
          StringBuilder p = new StringBuilder(5);
          PSC_UnitGetFirmwareVersion(p,5);
          tmps = p.ToString();
          TObjectHelper.Free(p);
        }
        catch(Exception ecx_System)//pb a la reconnaissance du firmware
        {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          tmps = "";
          DelphiSystem.ExceptObject = null;
        }

        if(DelphiSystem.CompareStr(tmps,"")!=0)
        {
          majeur = MATERIELTN(MATERIELRENVCHAMP(tmps,'.',1));
          mineur = MATERIELTN(MATERIELRENVCHAMP(tmps,'.',2));
          if(majeur<0)
            majeur = 0;
          if(mineur<0)
            mineur = 0;
        }
      break;
      }
      case 2: //lxe
      case 4: //vx
      case 5: //hx
      case 10: //vm
      {
        tmps = "";
        byte[] tmpb1 = FirmVersion;
        // FirmVersion is null, so this allocates 250 zeroed bytes.
        byte[] tmpb2 = new byte[250];
        if ( tmpb1 != null )
        {
          int tmpi;
          if ( (tmpi = tmpb1.Length) > 250 )
            tmpi = 250;
          if ( tmpi > 0 )
            Array.Copy(tmpb1, tmpb2, tmpi);
        }
        FirmVersion = tmpb2;
        try
        {
          rr = LXE_VersionAPI(FirmVersion);
        }
        catch(Exception ecx_System)//pb a la reconnaissance du FirmVersion
        {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          rr = 0;
          DelphiSystem.ExceptObject = null;
        }

        if(rr==1)
        {
          int tmpi = (FirmVersion==null?0:FirmVersion.Length) - 1;
          for ( i = 0; i <= tmpi; i++ )
          {
            if(FirmVersion[i]==0)
            {
              break;
            }
            else
            {
              tmps = string.Concat(tmps, DelphiSystem.Chr((char)FirmVersion[i]));
            }
          }
          // Trims spaces at both ends. The loop below then collapses every run of spaces to one
          // and keeps the first character as is. Example: "V 1.0  Jul 29" becomes "V 1.0 Jul 29".
          tmps = MATERIELSUPESPACE(tmps,0);
          if((tmps==null?0:tmps.Length) > 0)
          {
            tt1 = "";
            int tmpb3 = 1;
            int tmpb4 = tmps==null?0:tmps.Length;
            d = tmpb3;
            if ( tmpb4 >= d )
            {
              tmpb4++;
              do
              {
                if(d==1)
                {
                  tt1 = DelphiSystem.Chr((char)tmps[d - 1]);
                }
                else if(tmps[d - 1] ==' ')
                {
                  // tmps[d - 2] is the previous character of the unchanged text, so only the first
                  // space of a run is copied.
                  if(tmps[d - 1 - 1] !=' ')
                  {
                    tt1 += " ";
                  }
                }
                else
                {
                  tt1 = string.Concat( tt1,DelphiSystem.Chr((char)tmps[d - 1]));
                }
                d++;
              }
              while (d != tmpb4);
            }
            tmps = tt1;
          }
          if((tmps==null?0:tmps.Length) > 0)
          {
            tt1 = "";
            tt2 = "";
            tt3 = "";
            z = 0;
            k = 0;
            j = 0;
            d = tmps==null?0:tmps.Length;

            // Scans backwards as a state machine. k 0 skips the tail up to the last ':', k 1 waits
            // for the space before the time, and k 2 collects three fields right to left into tt3,
            // tt2 and tt1, each ended by a space or '/'. k 3 stops the scan, and z records whether
            // the first separator was a space (1) or '/' (2). Example: "... Jul 29 2010 14:05:33"
            // gives "Jul", "29", "2010", z 1.
            if ( d >= 1 )
            {
              do
              {
                ushort tmpus = tmps[d - 1];
                switch(tmpus)
                {
                  case ' ':
                    {
                      if(k==1)
                      {
                        k = 2;
                        j = 3;
                      }
                      else if(k==2)
                      {
                        if(z==0)
                        {
                          z = 1;
                        }
                        j--;
                        if(j==0)
                        {
                          k = 3;
                        }
                      }
                    break;
                    }
                  case '/':
                    {
                      if(k==2)
                      {
                        if(z==0)
                        {
                          z = 2;
                        }
                        j--;
                        if(j==0)
                        {
                          k = 3;
                        }
                      }
                    break;
                    }
                  default:
                    {
                      if(tmpus ==':')
                      {
                        if(k==0)
                        {
                          k = 1;
                        }
                      }
                      else if(k==2)
                      {
                        switch(j)
                        {
                          case 1:
                            {
                              tt1 = DelphiSystem.Chr((char)tmps[d - 1]) + tt1;
                              break;
                            }
                            case 2:
                              {
                                tt2 = DelphiSystem.Chr((char)tmps[d - 1]) +tt2;
                                break;
                              }
                            case 3:
                              {
                                tt3 = DelphiSystem.Chr((char)tmps[d - 1]) + tt3;
                                break;
                              }
                            default:
                             break;
                        }
                      }
                      break;
                    }
                }
                if(k>2)
                {
                  break;
                }

                d--;
              }
              while (d != 0);
            }
            // k reaches 3 only if a separator comes before the month, so a date at the very start
            // of the text leaves all values at 0.
            if(k==3 && z!=0 && DelphiSystem.CompareStr(tt1,"")!=0 && DelphiSystem.CompareStr(tt2,"")!=0 && DelphiSystem.CompareStr(tt3,"")!=0)
            {
              // A four-digit year keeps only its last two digits, e.g. "2010" gives 10; any length
              // other than 4 or 2 rejects the date.
              if ( (tt3==null?0:tt3.Length) == 4 )
              {
                tt3 = DelphiSystem.Chr((char)tt3[2]) + DelphiSystem.Chr((char)tt3[3]);
                majeur = MATERIELTN(tt3);
              }
              else if ( (tt3==null?0:tt3.Length) == 2 )
              {
                majeur = MATERIELTN(tt3);//annee
              }
              else
              {
                majeur = -1;
              }
              if(majeur>=0)
              {
                // The day must be 1 to 31. The month must be a three-letter English name when z is
                // 1, or a number from 1 to 12 when z is 2.
                buildeur = MATERIELTN(tt2);//jour
                if(buildeur<1 || buildeur>31)
                {
                  majeur = -1;
                }
              }
              // Month checks run only for a year above 0, so a year of 00 skips them and the
              // packed value equals the day.
              if(majeur>0)
              {
                switch(z)
                {
                  case 1:
                    {
                      tt1 = tt1.ToUpper();
                      if(DelphiSystem.CompareStr(tt1,"JAN")==0)
                      {
                        mineur = 1;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"FEB")==0)
                      {
                        mineur = 2;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"MAR")==0)
                      {
                        mineur = 3;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"APR")==0)
                      {
                        mineur = 4;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"MAY")==0)
                      {
                        mineur = 5;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"JUN")==0)
                      {
                        mineur = 6;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"JUL")==0)
                      {
                        mineur = 7;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"AUG")==0)
                      {
                        mineur = 8;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"SEP")==0)
                      {
                        mineur = 9;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"OCT")==0)
                      {
                        mineur = 10;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"NOV")==0)
                      {
                        mineur = 11;
                      }
                      else if(DelphiSystem.CompareStr(tt1,"DEC")==0)
                      {
                        mineur = 12;
                      }
                      else
                      {
                        majeur = -1;
                      }
                      break;
                    }
                  case 2:
                    {
                      mineur = MATERIELTN(tt1);//mois
                      if(mineur<1 || mineur>12)
                      {
                        majeur = -1;
                      }
                      break;
                    }
                  default:
                   break;
                }
              }
              if(majeur<0)
              {
                majeur = 0;
                mineur = 0;
                buildeur = 0;
              }
              else
              {
                // Packs the date into majeur. Example: Jul 29 2010 gives 10*10000 + 7*100 + 29 =
                // 100729, so the method returns "100729.0.0", the number MATERIELLXE compares with
                // 100729.
                majeur = majeur*10000 + mineur*100 + buildeur;
                mineur = 0;
                buildeur = 0;
              }
            }
          }
        }
        // The copy length is forced to zero, so FirmVersion becomes an empty array.
        tmpb1 = FirmVersion;
        byte[] tmpb2n = new byte[0];
        if ( tmpb1 != null )
        {
          int tmpi;
          if ( (tmpi = tmpb1.Length) > 0 )
            tmpi = 0;
          if ( tmpi > 0 )
            Array.Copy(tmpb1, tmpb2n, tmpi);
        }
        FirmVersion = tmpb2n;
      break;
      }
      case 3: //datalogic
      {
        tmps = "";
        try
        {
          StringBuilder p = new StringBuilder(100);
          DAT_GetWinCEVersion(p,p.Capacity);
          tmps = p.ToString();
          TObjectHelper.Free(p);
        }
        catch(Exception ecx_System)//pb a la reconnaissance du firmware
        {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          tmps = "";
          DelphiSystem.ExceptObject = null;
        }

        // Keeps the text after the first '[' up to the next '[' and then splits it on dots.
        // Example: "CE [4.1.7" gives 4, 1 and 7; any field that does not parse becomes 0.
        tmps = MATERIELRENVCHAMP(tmps,'[',2);
        if(DelphiSystem.CompareStr(tmps,"")!=0)
        {
          majeur = MATERIELTN(MATERIELRENVCHAMP(tmps,'.',1));
          mineur = MATERIELTN(MATERIELRENVCHAMP(tmps,'.',2));
          buildeur = MATERIELTN(MATERIELRENVCHAMP(tmps,'.',3));
          if(majeur<0)
            majeur = 0;
          if(mineur<0)
            mineur = 0;
          if(buildeur<0)
            buildeur = 0;
        }
      break;
      }
      case 6: // iT CASIO
      case 7: // DT-X CASIO
      {
        try
        {
          // The out arguments are passed as (mineur, majeur, buildeur), so the function's second
          // value becomes the major number. Minor and build are then forced to 0, and only a
          // positive major is kept.
          i = CASIO_SysGetModelName(ref mineur,ref majeur,ref buildeur);
          if(i!=1)
          {
            majeur = 0;
          }
        }
        catch(Exception ecx_System)//pb a la reconnaissance du firmware
        {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          majeur = 0;
          DelphiSystem.ExceptObject = null;
        }

        mineur = 0;
        buildeur = 0;
        if(majeur<=0)
        {
          majeur = 0;
        }
        break;
      }
      case 8: //MOTOROLA MC.
      case 9: //MOTOROLA ES.
      case 18: //MOTOROLA VC.
      case 19: //MOTOROLA WT.
      case 21: //MOTOROLA MK.
      {
        try
        {
          // Build number and version come from separate calls, each reset to 0 on its own failure,
          // so a partial result such as "0.0.1234" is possible.
          if(MOTOROLA_CAD_GetOemBuildNumber(ref u3)==false)
          {
            buildeur = 0;
          }
          else
          {
            buildeur = (int)u3;
          }
        }
        catch(Exception ecx_System)//pb a la reconnaissance du firmware
        {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          buildeur = 0;
          DelphiSystem.ExceptObject = null;
        }
        try
        {
          if(MOTOROLA_CAD_GetOemVersionNumber(ref u1,ref u2)==true)
          {
            majeur = u1;
            mineur = u2;
          }
          else
          {
            majeur = 0;
            mineur = 0;
          }
        }
        catch(Exception ecx_System)//pb a la reconnaissance du firmware
        {
          object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
          DelphiSystem.ExceptObject = ecx;
          majeur = 0;
          mineur = 0;
          DelphiSystem.ExceptObject = null;
        }
      break;
      }
      case 11: //HONEYWELL DOLPHIN
      case 17: //HONEYWELL SCANPAL
      {
        // Model 1, set on the "D6000" path, parses the version from the USI block; other models
        // read two control codes.
        if(Xtpmodele==1)
        {
          HONEYWELL_GetKernelVersion2(ref majeur, ref mineur);
        }
        else
        {
          HONEYWELL_GetKernelVersion1(ref majeur, ref mineur);
        }
        break;
      }
      case 20: //PSION
      case 22: //PSION
      case 23: //PSION
      case 24: //PSION
      case 25: //PSION
      {
        // Uses the SDK software version split into three parts.
        PSION_SDKFIRMWARE(ref majeur, ref mineur, ref buildeur);
      break;
      }
      default:
        break;
    }

    tmps = majeur.ToString()+"."+mineur.ToString()+"."+buildeur.ToString();
    return(tmps);
  }

  /// <summary>
  /// renvoi true si la materiel est une borne
  /// </summary>
  public static bool M_PDA()
  {
    // Runs detection on first use; true means \Windows\Coredll.dll was found.
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    bool Result = XTpPda;
    return(Result);
  }

  /// <summary>
  /// renvoi le constructeur de la borne
  /// </summary>
  public static ushort M_CONSTRUCTEUR()
  {
    // Raw maker code, 65535 when unknown.
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    ushort Result = XtpConstructeur;
    return(Result);
  }

  /// <summary>
  /// renvoi l'identite de la borne
  /// </summary>
  public static ushort M_IDENTITE()
  {
    // Raw family code; M_IDENTITEAFF gives its text.
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    ushort Result = Xtpidentite;
    return(Result);
  }

  /// <summary>
  /// renvoi le modele de la borne
  /// </summary>
  public static ushort M_MODELE()
  {
    // Raw model code, meaningful only together with M_IDENTITE.
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    ushort Result = Xtpmodele;
    return(Result);
  }

  /// <summary>
  /// renvoi le n° de serie de la borne
  /// </summary>
  public static string M_NOSERIE()
  {
    // Serial text, "" when no source gave one.
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    string Result = Xtpnoserie;
    return(Result);
  }

  /// <summary>
  ///  renvoi le constructeur de la borne
  /// </summary>
  public static string M_CONSTRUCTEURAFF()
  {
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    string Result;
    // Code 5 is set by no probe in this class and falls to "Inconnu" like 65535. Code 1, set by
    // MATERIELPSC, gets a combined label.
    switch(XtpConstructeur)
    {
      case 1:
        {
          Result = "Psc/Datalogic";
          break;
        }
      case 2:
        {
          Result = "Lxe";
          break;
        }
      case 3:
        {
          Result = "Datalogic";
          break;
        }
      case 4:
        {
          Result = "Casio";
          break;
        }
      case 6:
        {
          Result = "Motorola";
          break;
        }
      case 7:
        {
          Result = "Honeywell";
          break;
        }
      case 8:
        {
          Result = "Intermec";
          break;
        }
      case 9:
        {
          Result = "Psion";
          break;
        }
      case 10:
        {
          Result = "BlueBird";
          break;
        }
      default:
        {
          Result = "Inconnu";
          break;
        }
    }
    return(Result);
  }


  /// <summary>
  ///  renvoi l'identite de la borne
  /// </summary>
  public static string M_IDENTITEAFF()
  {
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    string Result;
    // Codes 2, 4, 5 and 10 all come from MATERIELLXE.
    switch(Xtpidentite)
    {
      case 1:
        {
          // Family 1 is named from the model: models 5, 6, 8 and 9 have their own names, and
          // anything else reads "Falcon CE", including the 65535 left by the FALCON fallback.
          if(Xtpmodele==5)
          {
            Result = "Pegaso CE";
          }
          else if(Xtpmodele==6)
          {
            Result = "Elf CE";
          }
          else if(Xtpmodele==8)
          {
            Result = "Skorpio CE";
          }
          else if(Xtpmodele==9)
          {
            Result = "Lynx CE";
          }
          else
          {
            Result = "Falcon CE";
          }
          break;
        }
      case 3:
        {
          Result = "Datalogic CE";
          break;
        }
      case 2:
        {
          Result = "MX CE";
          break;
        }
      case 4:
        {
          Result = "VX CE";
          break;
        }
      case 5:
        {
          Result = "HX CE";
          break;
        }
      case 10:
        {
          Result = "VM CE";
          break;
        }
      case 6:
        {
          Result = "IT Casio CE";
          break;
        }
      case 7:
        {
          Result = "DT-X CE";
          break;
        }
      case 8:
        {
          Result = "MC";
          break;
        }
      case 9:
        {
          Result = "ES";
          break;
        }
      case 18:
        {
          Result = "VC";
          break;
        }
      case 19:
        {
          Result = "WT";
          break;
        }
      case 21:
        {
          Result = "MK";
          break;
        }
      case 11:
        {
          Result = "Dolphin";
          break;
        }
      case 17:
        {
          Result = "ScanPal";
          break;
        }
      case 12:
        {
          Result = "CK";
          break;
        }
      case 13:
        {
          Result = "7XX";
          break;
        }
      case 14:
        {
          Result = "CN";
          break;
        }
      case 15:
        {
          Result = "CV";
          break;
        }
      case 16:
        {
          Result = "CS";
          break;
        }
      case 20:
        {
          Result = "OMNII";
          break;
        }
      case 22:
        {
          Result = "VH";
          break;
        }
      case 23:
        {
          Result = "WAP";
          break;
        }
      case 24:
        {
          Result = "EM PSION";
          break;
        }
      case 25:
        {
          Result = "TP PSION";
          break;
        }
      case 26:
        {
          Result = "PIDION";
          break;
        }
      default:
        {
          Result = "Inconnu";
          break;
        }
    }
    return(Result);
  }

  /// <summary>
  ///  renvoi le modele de la borne
  /// </summary>
  public static string M_MODELEAFF()
  {
    string Result = default(string);

    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    // Two-level lookup, family first and then model within it; any pair not listed reads
    // "Inconnu". Result starts as default(string), but every branch assigns it.
    switch(Xtpidentite)
    {
      case 1:
        {
          switch(Xtpmodele)
          {
            case 1:
              {
                Result = "42XX";
                break;
              }
            case 2:
              {
                Result = "44XX Monochrome";
                break;
              }
            case 3:
              {
                Result = "44XX Couleur";
                break;
              }
            case 4:
              {
                Result = "44XX Couleur Rohs";
                break;
              }
            case 5:
              {
                Result = "Pegaso";
                break;
              }
            case 6:
              {
                Result = "Elf";
                break;
              }
            case 7:
              {
                Result = "Falcon X3";
                break;
              }
            case 10:
              {
                Result = "Falcon X3 Plus";
                break;
              }
            case 8:
              {
                Result = "Skorpio X3";
                break;
              }
            case 9:
              {
                Result = "Lynx";
                break;
              }
            default:
              {
                Result = "Inconnu";
                break;
              }
          }
          break;
        }
      case 2:
        {
           switch(Xtpmodele)
           {
              case 1:
                {
                   Result = "MX7";
                   break;
                }
              case 2:
                {
                   Result = "MX8";
                   break;
                }
              case 6:
                {
                   Result = "MX3X";
                   break;
                }
              case 9:
                {
                   Result = "MX3H";
                   break;
                }
              case 3:
                {
                  Result = "TECTON";
                  break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
           break;
        }
      case 4:
        {
          if(Xtpmodele==3)
          {
             Result = "VX6";
          }
          else if(Xtpmodele==5)
          {
             Result = "VX3";
          }
          else if(Xtpmodele==7)
          {
             Result = "VX7";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 5:
        {
          if(Xtpmodele==4)
          {
             Result = "HX2";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 10:
        {
          if(Xtpmodele==8)
          {
             Result = "THOR";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 3: //datalogic
        {
            switch(Xtpmodele)
            {
              case 1:
                {
                   Result = "Memor";
                   break;
                }
              case 6:
                {
                   Result = "Memor 2";
                   break;
                }
              case 7:
                {
                   Result = "Memor X3";
                   break;
                }
              case 2:
                {
                   Result = "Skorpio";
                   break;
                }
              case 3:
                {
                   Result = "Kyman";
                   break;
                }
              case 4:
                {
                   Result = "Jet";
                   break;
                }
              case 5:
                {
                   Result = "Viper";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
           break;
        }
      case 6:
        {
            switch(Xtpmodele)
            {
              case 1:
                {
                   Result = "IT-500";
                   break;
                }
              case 3:
                {
                   Result = "IT-3100";
                   break;
                }
              case 4:
                {
                   Result = "IT-3000";
                   break;
                }
              case 6:
                {
                   Result = "IT-10";
                   break;
                }
              case 7:
                {
                   Result = "IT-600";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
          break;
        }
      case 7:
         {
          if(Xtpmodele==2)
          {
             Result = "DT-X10";
          }
          else if(Xtpmodele==5)
          {
             Result = "DT-X5";
          }
          else if(Xtpmodele==8)
          {
             Result = "DT-X11";
          }
          else if(Xtpmodele==9)
          {
             Result = "DT-X7";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
         }
      case 8:
        {
            switch(Xtpmodele)
            {
              case 1:
                {
                   Result = "MC55";
                   break;
                }
              case 2:
                {
                   Result = "MC75";
                   break;
                }
              case 3:
                {
                   Result = "MC65";
                   break;
                }
              case 5:
                {
                   Result = "MC3100";
                   break;
                }
              case 6:
                {
                   Result = "MC3000";
                   break;
                }
              case 7:
                {
                   Result = "MC9090";
                   break;
                }
              case 9:
                {
                   Result = "MC70";
                   break;
                }
              case 10:
                {
                   Result = "MC9190";
                   break;
                }
              case 11:
                {
                   Result = "MC3190";
                   break;
                }
              case 13:
                {
                   Result = "MC67NA";
                   break;
                }
              case 15:
                {
                   Result = "MC45";
                   break;
                }
              case 17:
                {
                   Result = "MC2180";
                   break;
                }
              // Models 18, 19 and 20, set from the names "MC92N0", "MC32N0" and "MC95", are shown
              // as "MC9200", "MC3200" and "MC9500".
              case 18:
                {
                   Result = "MC9200";
                   break;
                }
              case 19:
                {
                   Result = "MC3200";
                   break;
                }
              case 20:
                {
                   Result = "MC9500";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
           break;
        }
      case 9:
        {
          if(Xtpmodele==4)
          {
             Result = "ES400";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 18:
        {
          if(Xtpmodele==8)
          {
             Result = "VC70N0";
          }
          else if(Xtpmodele==21)
          {
             Result = "VC5090";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 19:
        {
          if(Xtpmodele==12)
          {
             Result = "WT4090";
          }
          else if(Xtpmodele==14)
          {
             Result = "WT41N0";
          }
          else if(Xtpmodele==23)
          {
             Result = "WT41N0 NS";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 21:
        {
          if(Xtpmodele==16)
          {
             Result = "MK500";
          }
          else if(Xtpmodele==22)
          {
             Result = "MK3100";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 11:
        {
            switch(Xtpmodele)
            {
              case 1:
                {
                  Result = "Dolphin 6000";
                  break;
                }
              case 2:
                {
                  Result = "Dolphin 6100";
                  break;
                }
              case 4:
                {
                  Result = "Dolphin 6500";
                  break;
                }
              case 3:
                {
                  Result = "Dolphin 99EX";
                  break;
                }
              case 6:
                {
                  Result = "Dolphin 70e";
                  break;
                }
              case 7:
                {
                  Result = "Dolphin 60S";
                  break;
                }
              default:
                {
                  Result = "Inconnu";
                  break;
                }
           }
          break;
        }
      case 17:
         {
          if(Xtpmodele==5)
          {
             Result = "Scanpal 5100";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 12:
        {
            switch(Xtpmodele)
            {
              case 1:
                {
                  Result = "CK30";
                  break;
                }
              case 2:
                {
                  Result = "CK31";
                  break;
                }
              case 9:
                {
                  Result = "CK60";
                  break;
                }
              case 14:
                {
                  Result = "CK32";
                  break;
                }
              case 15:
                {
                  Result = "CK3";
                  break;
                }
              case 22:
                {
                  Result = "CK70";
                  break;
                }
              case 23:
                {
                  Result = "CK71";
                  break;
                }
              default:
                {
                  Result = "Inconnu";
                  break;
                }
           }
          break;
        }
      case 13:
        {
          if(Xtpmodele==3)
          {
             Result = "751G";
          }
          else if(Xtpmodele==5)
          {
             Result = "700_COLOR";
          }
          else if(Xtpmodele==6)
          {
             Result = "700COLOR_PPC2003";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 14:
        {
            switch(Xtpmodele)
            {
              case 4:
                {
                   Result = "CN2G";
                   break;
                }
              case 10:
                {
                   Result = "CN30";
                   break;
                }
              case 11:
                {
                   Result = "CN2B";
                   break;
                }
              case 12:
                {
                   Result = "CN3";
                   break;
                }
              case 16:
                {
                   Result = "CN4";
                   break;
                }
              case 17:
                {
                   Result = "CN50";
                   break;
                }
              case 20:
                {
                   Result = "CN70";
                   break;
                }
              case 21:
                {
                   Result = "CN70e";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
           break;
        }
      case 15:
        {
            switch(Xtpmodele)
            {
              case 7:
                {
                  Result = "XP_CV60";
                  break;
                }
              case 8:
                {
                  Result = "CV60_CE";
                  break;
                }
              case 13:
                {
                  Result = "CV30";
                  break;
                }
              case 25:
                {
                  Result = "CV41";
                  break;
                }
              case 26:
                {
                  Result = "CV61";
                  break;
                }
              case 27:
                {
                  Result = "CV31";
                  break;
                }
              default:
                {
                  Result = "Inconnu";
                  break;
                }
           }
           break;
        }
      case 16:
        {
          if(Xtpmodele==18)
          {
             Result = "CS40";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 20:
        {
            // Family 20 uses the suffix-based models from MATERIELPSION: 2 from "7545XT", 1 from
            // "7545XA", 6 from "7545XV".
            switch(Xtpmodele)
            {
              case 1:
                {
                   Result = "XT15";
                   break;
                }
              case 2:
                {
                   Result = "XT15 GF";
                   break;
                }
              case 6:
                {
                   Result = "XT10";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
          break;
        }
      case 22:
        {
          if(Xtpmodele==5)
          {
             Result = "VH10";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      case 23:
        {
            switch(Xtpmodele)
            {
              case 3:
                {
                   Result = "Workabout Pro3";
                   break;
                }
              case 4:
                {
                   Result = "Workabout Pro4";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
          break;
        }
      case 24:
        {
            switch(Xtpmodele)
            {
              case 7:
                {
                   Result = "8515";
                   break;
                }
              case 8:
                {
                   Result = "8525";
                   break;
                }
              case 9:
                {
                   Result = "8530";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
          break;
        }
      case 25:
        {
            switch(Xtpmodele)
            {
              case 10:
                {
                   Result = "7532";
                   break;
                }
              case 12:
                {
                   Result = "7530";
                   break;
                }
              case 11:
                {
                   Result = "7535";
                   break;
                }
              default:
                {
                   Result = "Inconnu";
                   break;
                }
           }
          break;
        }
      case 26:
        {
          if(Xtpmodele==1)
          {
             Result = "BIP-5000";
          }
          else
          {
             Result = "Inconnu";
          }
          break;
        }
      default:
        {
          Result = "Inconnu";
          break;
        }
    }
    return(Result);
  }

  /// <summary>
  ///  renvoi le clavier de la borne
  /// </summary>
  public static string M_CLAVIERAFF()
  {
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    string Result;
    // 65535 gives "Inconnu". 0 and 1 take the singular "Touche", so 0 reads "0 Touche", while 26
    // reads "26 Touches".
    if(Xtpclavier==65535)
    {
      Result = "Inconnu";
    }
    else if(Xtpclavier<=1)
    {
      Result = ((int)Xtpclavier).ToString() + " Touche";
    }
    else
    {
      Result = ((int)Xtpclavier).ToString() + " Touches";
    }
    return(Result);
  }

  /// <summary>
  ///  renvoi la plateforme de la borne
  /// </summary>
  public static ushort M_PLATEFORME()
  {
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    // Raw platform code from PLATEFORMEVERSION.
    ushort Result = XtpPlateforme;
    return(Result);
  }

  /// <summary>
  ///  renvoi la plateforme de la borne
  /// </summary>
  public static string M_PLATEFORMEAFF()
  {
    string Result;
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    // Text for the four codes set by PLATEFORMEVERSION; the 65535 of a non-CE machine reads
    // "Inconnu".
    switch(XtpPlateforme)
    {
      case 1:
        {
          Result = "WinCE Génerique";
          break;
        }
      case 2:
        {
          Result = "Smartphone";
          break;
        }
      case 3:
        {
          Result = "Pocket PC";
          break;
        }
      case 4:
        {
          Result = "Windows Mobile";
          break;
        }
      default:
        {
          Result = "Inconnu";
          break;
        }
    }
    return(Result);
  }


  /// <summary>
  ///  reveil de la borne
  /// </summary>
  public static void M_REVEIL()
  {
    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    // Only CE devices are touched. Maker 2 uses LXE_ForceSystemPrimaryEvent, every other CE device
    // resets the system idle timer, and failures are swallowed.
    if(XTpPda==true)
    {
      try
      {
        if(XtpConstructeur==2)
        {
          LXE_ForceSystemPrimaryEvent();
        }
        else
        {
            SystemIdleTimerReset();
        }
      }
      catch(Exception ecx_System)//pb a la reconnaissance'
      {
        object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
        DelphiSystem.ExceptObject = ecx;
        DelphiSystem.ExceptObject = null;
      }
    }
  }

  /// <summary>
  ///  backlight de la borne
  /// </summary>
  public static void M_BACKLIGHT(
    bool active
  )
  {
    int b, d;
    byte[] tmpmagasin = null;
    byte[] returnmagasin = null;
    int w = 0;
    int i;
    IntPtr p = IntPtr.Zero;

    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    if(XTpPda==true)
    {
      try
      {
        // The action is chosen from Xtpidentite. Families without a case, such as 4, 10, 12 to 16
        // and 26, get nothing, and several families act only when active is true.
        switch(Xtpidentite)
        {
           case 1: //psc
              {
                 // Family 1 takes 1 for on and 2 for off.
                 if(active==true)
                 {
                   PSC_DispBkltEnable(1);  //met le lcd On
                 }
                 else
                 {
                   PSC_DispBkltEnable(2);  //met le lcd Off
                 }
                 break;
              }
           case 2: //lxe
           case 5: //hx
              {
                 if(active==true)
                 {
                   LXE_ForceTouchPrimaryEvent();  //Provoque la sortie de veille
                 }
                 break;
              }
           case 6: //casio
           case 7: //casio
              {
                 if(active==true)
                 {
                    // On activation the stored backlight value is read and written back unchanged;
                    // a failed read (result not 1) skips the write.
                    if(CASIO_SysGetBLBattery(ref w)==1)  //allume le lcd
                    {
                        CASIO_SysSetBLBattery(w);
                    }
                 }
              break;
              }

              case 3: //datalogic
              {
                try
                {
                   // The screen device context is released below in its own try, even when the
                   // escape call throws.
                   p = GetDC(IntPtr.Zero);
                   byte[] tmpb1 = tmpmagasin;
                   byte[] tmpb2 = new byte[8];
                   if ( tmpb1 != null )
                   {
                     int tmpi;
                     if ( (tmpi = tmpb1.Length) > 8 )
                       tmpi = 8;
                     if ( tmpi > 0 )
                       Array.Copy(tmpb1, tmpb2, tmpi);
                   }
                   tmpmagasin = tmpb2;
                   // The input block holds Int32 6 in bytes 0-3 and the on/off flag (1 or 0) in
                   // bytes 4-7. It is sent with escape code 100007 and a 4-byte output block whose
                   // content is not read.
                   i = 6;
                   Array.Copy(BitConverter.GetBytes(i),0,tmpmagasin,0,4);
                   if(active==true)
                   {
                     b = 1;
                   }
                   else
                   {
                     b = 0;
                   }
                   Array.Copy(BitConverter.GetBytes(b),0,tmpmagasin,4,4);
                   byte[] tmpb1n = returnmagasin;
                   byte[] tmpb21 = new byte[4];
                   if ( tmpb1n != null )
                   {
                     int tmpi;
                     if ( (tmpi = tmpb1n.Length) > 4 )
                       tmpi = 4;
                     if ( tmpi > 0 )
                       Array.Copy(tmpb1n, tmpb21, tmpi);
                   }
                   returnmagasin = tmpb21;
                   i = 100007;
                   d = 8;
                   b = 4;
                   ExtEscape(p, i, d ,tmpmagasin, b ,returnmagasin);
                }
                catch(Exception ecx_System)//pb a la reconnaissance'
                {
                  object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
                  DelphiSystem.ExceptObject = ecx;
                  DelphiSystem.ExceptObject = null;
                }
                try
                {
                  ReleaseDC(IntPtr.Zero,p);
                }
                catch(Exception ecx_System)//pb a la reconnaissance'
                {
                  object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
                  DelphiSystem.ExceptObject = ecx;
                  DelphiSystem.ExceptObject = null;
                }
                break;
              }
              case 8: //MOTOROLA MC.
              case 9: //MOTOROLA ES.
              case 18: //MOTOROLA VC.
              case 19: //MOTOROLA WT.
              case 21: //MOTOROLA MK.
              {
                try
                {
                  if(active==true)
                  {
                    MOTOROLA_BACKLIGHT(1);
                  }
                  else
                  {
                    MOTOROLA_BACKLIGHT(0);
                  }
                }
                catch(Exception ecx_System)
                {
                  object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
                  DelphiSystem.ExceptObject = ecx;
                  DelphiSystem.ExceptObject = null;
                }
              break;
              }
              case 11: //HONEYWELL DOLPHIN
              case 17: //HONEYWELL SCANPAL
              {
                // Families 11 and 17 act only on activation, by signalling their named event.
                if(active==true)
                {
                  HONEYWELL_BacklightReveil();
                }
              break;
              }
              case 20: //PSION
              case 22: //PSION
              case 23: //PSION
              case 24: //PSION
              case 25: //PSION
              {
                // Families 20 and 22 to 25 likewise act only on activation.
                if(active==true)
                {
                  PSION_BacklightReveil();
                }
              break;
              }
        }
       }
       catch(Exception ecx_System)
       {
         object ecx = ecx_System is RuntimeWrappedException ? ((RuntimeWrappedException) ecx_System).WrappedException : ecx_System;
         DelphiSystem.ExceptObject = ecx;
         DelphiSystem.ExceptObject = null;
       }
     }
  }


  /// <summary>
  /// Builds an eleven-line report of "KEY=code=text" entries: TP, PL, CO, ID, MO, CL, NS, HA, FI,
  /// OS and CF. mode 1 separates the lines with CR LF and any other value with LF.
  /// </summary>
  public static string M_TESTMATERIELAFFGEN(
    byte mode
  )
  {
    string tmps;
    string serie,firmware,os,dotnet,identite, modele, clavier, platefrm, constrct, hardinf;
    int tmpi = 0, tmpi1 = 0, tmpi2 = 0;
    string Result;

    if(XTpInit==false)
    {
       MATERIELINIT();
    }
    // The three ref integers are scratch values overwritten by each call; only the returned
    // strings are kept.
    firmware = "FI="+M_FIRMWARE(ref tmpi,ref tmpi1,ref tmpi2);
    os = "OS="+OSVERSION(ref tmpi,ref tmpi1,ref tmpi2);
    dotnet = "CF="+DOTNETVERSION(ref tmpi,ref tmpi1,ref tmpi2);
    if(XTpPda==true)
    {
      if(XtpPlateforme != 65535)
      {
        platefrm = "PL="+XtpPlateforme.ToString()+"="+M_PLATEFORMEAFF();
      }
      else
      {
        platefrm = "PL=?=Plateforme inconnue";
      }
      tmps = "TP=1=Device WinCE";
      // A known family fills every line; an unknown model or keyboard keeps the "non listé" text.
      if(Xtpidentite!=65535)
      {
        modele = "MO=?=Modèle non listé";
        clavier = "CL=?=Type du Clavier non listé";

        constrct = "CO="+XtpConstructeur.ToString()+"="+M_CONSTRUCTEURAFF();
        if(DelphiSystem.CompareStr(Xtpnoserie,"")==0)
        {
          serie = "NS=2=No de série Vide";
        }
        else
        {
          serie = "NS=1="+Xtpnoserie;
        }

        hardinf = "HA=1="+Xtphardinfo;
        identite = "ID="+Xtpidentite.ToString()+"="+M_IDENTITEAFF();
        if(Xtpmodele!=65535)
        {
          modele = "MO="+Xtpmodele.ToString()+"="+M_MODELEAFF();
        }
        if(Xtpclavier!=65535)
        {
          clavier = "CL="+Xtpclavier.ToString()+"=Clavier "+M_CLAVIERAFF();
        }
      }
      else
      {
        serie = "NS=0=No de série inaccessible";
        modele = "MO=?=Modèle inaccessible";
        clavier = "CL=?=Type du Clavier inaccessible";
        // With no family, Xtphardinfo tells why: "?" means the device info came back empty and
        // "??" that its query failed. Anything else means a label or string exists but no family
        // was set, which is reported as not searched.
        if(DelphiSystem.CompareStr(Xtphardinfo,"?")==0)
        {
            constrct = "CO=?=Constructeur Inconnu";
            identite = "ID=?=Nom du Device Vide";
            hardinf = "HA=2="+Xtphardinfo;
        }
        else if(DelphiSystem.CompareStr(Xtphardinfo,"??")==0)
        {
            constrct = "CO=?=Constructeur Inconnu";
            identite = "ID=?=Nom du Device inaccessible";
            hardinf = "HA=0="+Xtphardinfo;
        }
        else
        {
            constrct = "CO=?=Constructeur non recherché";
            identite = "ID=?=Nom du Device non recherché";
            serie = "NS=0=No de série non recherché";
            modele = "MO=?=Modèle non recherché";
            clavier = "CL=?=Type du Clavier non recherché";
            hardinf = "HA=1="+Xtphardinfo;
        }
      }
    }
    else
    {
      tmps = "TP=0=Device Non WinCE";
      platefrm = "PL=?=Plateforme non recherchée";
      constrct = "CO=?=Constructeur non recherché";
      identite = "ID=?=Nom du Device non recherché";
      serie = "NS=0=No de série non recherché";
      modele = "MO=?=Modèle non recherché";
      clavier = "CL=?=Type du Clavier non recherché";
      hardinf = "HA=0=Sans Objet";
    }

    if(mode==1)
    {
      Result = tmps+"\r\n"+platefrm+"\r\n"+constrct+"\r\n"+identite+"\r\n"+modele+"\r\n"+clavier+"\r\n"+serie+"\r\n"+hardinf+"\r\n"+firmware+"\r\n"+os+"\r\n"+dotnet;
    }
    else
    {
      Result = tmps+"\n"+platefrm+"\n"+constrct+"\n"+identite+"\n"+modele+"\n"+clavier+"\n"+serie+"\n"+hardinf+"\n"+firmware+"\n"+os+"\n"+dotnet;
    }
     return(Result);
  }

  /// <summary>
  /// Has an empty body, so calling it has no effect.
  /// </summary>
  public static void hv()
  {
  }
}

}
