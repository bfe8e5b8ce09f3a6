using System;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

using Borland.Delphi;

using FBaseDeRegistreMini;
using FMateriel.Units;

namespace FDecodeurGen.Units
{
    public sealed partial class FDecodeurGen
    {
        #region Code commun
        /// <summary>
        /// Writes back the scanner settings that LXE_DCDINITSCANINFOS and LXE_DCDINTERNALBEEP saved
        /// in XLXE_DCD, then resets the scanner if any write succeeded. A field holding 100 means
        /// no original was captured, and that field is skipped. The fields are not set back to 100
        /// here, so a second call rewrites the same values. Nothing happens when XdeviceType is
        /// 65535 or no LXE decoder object exists.
        /// </summary>
        internal static void LXE_DCDRESTAURESCANINFOS()
        {
            // Local aliases for true and false; every test below compares against them explicitly.
            const bool Vrai = true;
            const bool Faux = !Vrai;
            MTRegistry registre = null;
            bool ok;
            // Becomes true only when at least one registry write succeeds, and it alone decides
            // whether the reset at the end runs.
            bool modif = Faux;
            if (XdeviceType != Convert.ToUInt16(65535) && XLXE_DCD != null)
            {
                registre = new MTRegistry();
                registre.RootKey = MTRegRootKey.XHKLM;
                // Opened without creating the key (second argument false), so where the key does
                // not exist nothing is written and no reset happens.
                ok = registre.OpenKey("SOFTWARE\\LXE\\Scanner", Faux);
                if (ok == Vrai)
                {
                    // The same pattern repeats for all three settings: skip the 100 marker,
                    // otherwise write the saved value and flag a change on success. A failed write
                    // does not stop the other two.
                    if (XLXE_DCD.DcdUseAlternate != 100)
                    {
                        ok = registre.WriteInteger("UseAlternate", XLXE_DCD.DcdUseAlternate);
                        if (ok == Vrai)
                        {
                            modif = Vrai;
                        }
                    }
                    if (XLXE_DCD.DcdIdtype != 100)
                    {
                        ok = registre.WriteInteger("IdType", XLXE_DCD.DcdIdtype);
                        if (ok == Vrai)
                        {
                            modif = Vrai;
                        }
                    }
                    if (XLXE_DCD.DcdSndBeep != 100)
                    {
                        ok = registre.WriteInteger("SndBeeps", XLXE_DCD.DcdSndBeep);
                        if (ok == Vrai)
                        {
                            modif = Vrai;
                        }
                    }
                }
                // Closed and freed whether or not OpenKey succeeded; the reset below runs only
                // after the registry object is released.
                registre.CloseKey();
                registre.Free();
                if (modif == Vrai)
                {
                    // LXEScannerReset is a native call; any exception it raises is swallowed, so
                    // restoring settings never throws to the caller.
                    try
                    {
                        FDecodeurGen.LXEScannerReset();
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        // Non-Exception throws arrive wrapped in RuntimeWrappedException; the
                        // wrapped object is unwrapped, stored in fx and cleared on the next line,
                        // which discards the error.
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
        }

        /// <summary>
        /// Prepares the LXE scanner for this program. It picks the IdType value to use from the
        /// device identity, model and firmware, forces UseAlternate to 1 and IdType to that value
        /// in the registry, and saves each original into XLXE_DCD so LXE_DCDRESTAURESCANINFOS can
        /// put it back. It then turns scanner keys and control codes off and resets the scanner if
        /// a registry value changed. LXE_OUVREDEVICE calls it right after creating XLXE_DCD.
        /// </summary>
        internal static void LXE_DCDINITSCANINFOS()
        {
            const bool Vrai = true;
            const bool Faux = !Vrai;
            MTRegistry registre = null;
            int ualt;
            bool ok;
            int oldualt, olditype, itype;
            int idt;
            // Reused as the target of both the UseKeys and Ctrlcode reads.
            int valeur = 0;
            int version1 = 0;
            int version2 = 0;
            int version3 = 0;
            // Same guard as the restore routine: nothing happens unless XdeviceType is something
            // other than 65535 and a decoder object exists.
            if (XdeviceType != Convert.ToUInt16(65535) && XLXE_DCD != null)
            {
                // Chooses idt, the IdType value wanted. Identity 2 with model 2 depends on the
                // first firmware number: 91000 gives 1, and 91214 or more gives 2. Identity 2 with
                // model 1 gives 1, and with any other model gives 2. Any identity other than 2
                // gives 1.
                if (FMateriel.Units.FMateriel.M_IDENTITE() == 2)
                {
                    if (FMateriel.Units.FMateriel.M_MODELE() == 2)
                    {
                        // Only version1 is compared; version2 and version3 are filled but not
                        // used.
                        FMateriel.Units.FMateriel.M_FIRMWARE(ref version1, ref version2, ref version3);
                        if (version1 < 91214)
                        {
                            idt = ((Int32)1);
                        }
                        else
                        {
                            idt = ((Int32)2);
                        }
                    }
                    else
                    {
                        if (FMateriel.Units.FMateriel.M_MODELE() == 1)
                        {
                            idt = ((Int32)1);
                        }
                        else
                        {
                            idt = ((Int32)2);
                        }
                    }
                }
                else
                {
                    idt = ((Int32)1);
                }
                // -1 in both the old and new value of a setting means it could not be read. Equal
                // pairs count as unchanged in the reset test at the end.
                oldualt = ((Int32)(-1));
                ualt = ((Int32)(-1));
                olditype = ((Int32)(-1));
                itype = ((Int32)(-1));
                registre = new MTRegistry();
                registre.RootKey = MTRegRootKey.XHKLM;
                ok = registre.OpenKey("SOFTWARE\\LXE\\Scanner", Faux);
                if (ok == Vrai)
                {
                    /* retrieve the UseAlternate */
                    ok = registre.ReadInteger("UseAlternate", ref oldualt);
                    // A failed read leaves both values at -1. On a successful read ualt copies the
                    // value, and only the value 0 is rewritten to 1. Only after that write
                    // succeeds is the original 0 kept in DcdUseAlternate and ualt set to 1, so
                    // ualt differs from oldualt exactly when the registry was changed.
                    if (!ok)
                    {
                        oldualt = ((Int32)(-1));
                    }
                    else
                    {
                        ualt = oldualt;
                        if (oldualt == 0)
                        {
                            ok = registre.WriteInteger("UseAlternate", ((Int32)1));
                            if (ok == Vrai)
                            {
                                // DcdUseAlternate takes ualt before ualt becomes 1, so it receives
                                // the value that was read, which here is always 0.
                                XLXE_DCD.DcdUseAlternate = ualt;
                                ualt = ((Int32)1);
                            }
                        }
                    }
                    /* retrieve the IDType */
                    ok = registre.ReadInteger("IdType", ref itype);
                    // IdType is tracked the other way round: olditype ends as the value written
                    // and itype keeps the value read. Example: read 1 with idt 2, so 2 is written,
                    // DcdIdtype becomes 1 and olditype 2, and olditype != itype triggers the
                    // reset. If itype already equals idt, nothing is written and the two stay
                    // equal.
                    if (!ok)
                    {
                        itype = ((Int32)(-1));
                    }
                    else
                    {
                        olditype = itype;
                        if (itype != idt)
                        {
                            ok = registre.WriteInteger("IdType", idt);
                            if (ok == Vrai)
                            {
                                XLXE_DCD.DcdIdtype = olditype;
                                olditype = idt;
                            }
                        }
                    }
                    /* retireve the useKeys */
                    if (registre.ReadInteger("UseKeys", ref valeur) == Vrai && valeur != 0)
                    {
                        // Only a successful read of a non-zero UseKeys value is recorded; 0 or a
                        // missing value leaves DcdUseKeys as it was. The registry value itself is
                        // not changed.
                        XLXE_DCD.DcdUseKeys = valeur;
                    }
                    /* on favorise l'usage de la touche SELECT s'il faut utiliser le décodeur LXE par défaut */
                    try
                    {
                        // Keys are turned off through the native library whatever UseKeys holds,
                        // and a failure is ignored.
                        FDecodeurGen.LXEScannerKeysOff();
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        //on ignore néanmoins l'erreur (mais il y a des chances pour que la carte LXEVRA1B soit utilisée)
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        Borland.Delphi.Units.System.fx = null;
                    }
                    /* retireve the CtrlCode */
                    if (registre.ReadInteger("Ctrlcode", ref valeur) == Vrai && valeur != 0)
                    {
                        // Same rule as UseKeys: only a non-zero Ctrlcode read is stored in
                        // DcdCtrlcode, and LXEScannerCtrlCodeOff follows in every case.
                        XLXE_DCD.DcdCtrlcode = valeur;
                    }
                    try
                    {
                        FDecodeurGen.LXEScannerCtrlCodeOff();
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        //on ignore néanmoins l'erreur (mais il y a des chances pour que la carte LXEVRA1B soit utilisée)
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                // Runs even when OpenKey failed; all four values then stay -1 and no reset
                // follows.
                registre.CloseKey();
                registre.Free();
                // Resets only if UseAlternate or IdType was rewritten; the key and control-code
                // calls above never trigger it.
                if (ualt != oldualt || olditype != itype)
                {
                    try
                    {
                        FDecodeurGen.LXEScannerReset();
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        //on ignore néanmoins l'erreur (mais il y a des chances pour que la carte LXEVRA1B soit utilisée)
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the LXE decoder for the given device type. Only TypeDeDevice.Barcode is accepted;
        /// every other type returns IntPtr.Zero without touching any state. When accepted, it
        /// creates XLXE_DCD, adjusts the scanner registry settings and attaches the object's
        /// message window to the scanner. The result is the constant 1 when the window is attached
        /// and IntPtr.Zero otherwise.
        /// </summary>
        internal static IntPtr LXE_OUVREDEVICE(TypeDeDevice devicetype)
        {
            IntPtr resultat;
            int type1;
            int ret1;
            IntPtr handle = IntPtr.Zero;
            switch(devicetype) 
            {
                case TypeDeDevice.Barcode: 
                    type1 = ((Int32)1);
                    break;
                case TypeDeDevice.Imager: 
                    type1 = ((Int32)0);
                    break;
                case TypeDeDevice.Msr: 
                    type1 = ((Int32)0);
                    break;
                case TypeDeDevice.Rfid: 
                    type1 = ((Int32)0);
                    break;
                default: 
                    type1 = ((Int32)0);
                    break;
            }
            // type1 is 1 only for Barcode, so this branch holds the whole open path.
            if (type1 > ((Int32)0))
            {
                handle = (IntPtr)1;
                XLXE_DCD = new LXE_DCDOBJET(handle);
                // Must follow the assignment of XLXE_DCD, because LXE_DCDINITSCANINFOS does
                // nothing while that field is null.
                LXE_DCDINITSCANINFOS();
                try
                {
                    // Hands the decoder object's message window to the scanner library; an
                    // exception is treated as a return of 0, which means failure.
                    ret1 = FDecodeurGen.LXEScannerSetWindow(XLXE_DCD.Dcdmsgwin.Hwnd);
                }
                catch (Exception ex)
                {
                    Object erreur;
                    erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                    Borland.Delphi.Units.System.fx = erreur;
                    ret1 = ((Int32)0);
                    Borland.Delphi.Units.System.fx = null;
                }
                // Only a return of exactly 1 counts as success. Any other value frees the decoder
                // object and returns zero, and the registry changes made by LXE_DCDINITSCANINFOS
                // stay in place.
                if (ret1 != ((Int32)1))
                {
                    XLXE_DCD.Free();
                    handle = IntPtr.Zero;
                }
            }
            resultat = handle;
            return resultat;
        }

        /// <summary>
        /// Turns the scanner's own beep on or off through the SndBeeps registry value and resets
        /// the scanner when the value changes. nowbeep uses 2 to mean leave unchanged. With active
        /// true a stored 0 becomes 1; with active false a stored 1 becomes 0; any other stored
        /// value, or a failed read, changes nothing. It runs even when XLXE_DCD is null and then
        /// only skips saving the original.
        /// </summary>
        internal static void LXE_DCDINTERNALBEEP(bool active)
        {
            const bool Vrai = true;
            MTRegistry registre = null;
            int nowbeep;
            int oldbeep = 0;
            if (XdeviceType != Convert.ToUInt16(65535))
            {
                // Starts at no change, so a failed OpenKey or ReadInteger leads to no write and no
                // reset.
                nowbeep = ((Int32)2);
                registre = new MTRegistry();
                registre.RootKey = MTRegRootKey.XHKLM;
                if (registre.OpenKey("SOFTWARE\\LXE\\Scanner", false) == Vrai)
                {
                    if (registre.ReadInteger("SndBeeps", ref oldbeep) == Vrai)
                    {
                        if (active == Vrai)
                        {
                            if (oldbeep == 0)
                            {
                                nowbeep = ((Int32)1);
                            }
                            else
                            {
                                nowbeep = ((Int32)2);
                            }
                        }
                        else
                        {
                            if (oldbeep == 1)
                            {
                                nowbeep = ((Int32)0);
                            }
                            else
                            {
                                nowbeep = ((Int32)2);
                            }
                        }
                    }
                    // The write result is not checked; the original is still recorded and the
                    // reset still runs.
                    if (nowbeep != 2)
                    {
                        registre.WriteInteger("SndBeeps", nowbeep);
                        // The original is saved only while DcdSndBeep holds the 100 marker, so
                        // after several toggles LXE_DCDRESTAURESCANINFOS still restores the first
                        // value seen. Example: with 1 stored, disabling writes 0 and sets
                        // DcdSndBeep to 1. Enabling later writes 1 and leaves DcdSndBeep at 1.
                        if (XLXE_DCD != null && XLXE_DCD.DcdSndBeep == 100)
                        {
                            XLXE_DCD.DcdSndBeep = oldbeep;
                        }
                    }
                }
                registre.CloseKey();
                registre.Free();
                // Decided from nowbeep alone, not from whether the write worked.
                if (nowbeep != 2)
                {
                    try
                    {
                        FDecodeurGen.LXEScannerReset();
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        //on ignore néanmoins l'erreur (mais il y a des chances pour que la carte LXEVRA1B soit utilisée)
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
        }
        #endregion
        #region Code honeywell
        /// <summary>
        /// Maps a one-character type code to the Honeywell symbology id passed to the decoder
        /// library. Codes 1 to 0x17 are listed except 0x0F. Any other code, including 0x0F, gives
        /// -1, which the routines in this file treat as unsupported and skip. Codes 3 and 0x12 both
        /// map to id 3, so settings made through either code reach the same symbology.
        /// </summary>
        internal static int HONEYWELL_DCDSYMBID(char typecode)
        {
            int resultat;
            switch(typecode) 
            {
                case '\x0001': 
                    resultat = ((Int32)4);
                    break;
                case '\x0002': 
                    resultat = ((Int32)1);
                    break;
                case '\x0003': 
                    resultat = ((Int32)3);
                    break;
                case '\x0004': 
                    resultat = ((Int32)35);
                    break;
                case '\x0005': 
                    resultat = ((Int32)11);
                    break;
                case '\x0006': 
                    resultat = ((Int32)6);
                    break;
                case '\x0007': 
                    resultat = ((Int32)19);
                    break;
                case '\x0008': 
                    resultat = ((Int32)20);
                    break;
                case '\x0009': 
                    resultat = ((Int32)21);
                    break;
                case '\x000A': 
                    resultat = ((Int32)10);
                    break;
                case '\x000B': 
                    resultat = ((Int32)9);
                    break;
                case '\x000C': 
                    resultat = ((Int32)2);
                    break;
                case '\x000D': 
                    resultat = ((Int32)5);
                    break;
                case '\x000E': 
                    resultat = ((Int32)31);
                    break;
                case '\x0010': 
                    resultat = ((Int32)15);
                    break;
                case '\x0011': 
                    resultat = ((Int32)26);
                    break;
                case '\x0012': 
                    resultat = ((Int32)3);
                    break;
                case '\x0013': 
                    resultat = ((Int32)18);
                    break;
                case '\x0014': 
                    resultat = ((Int32)0);
                    break;
                case '\x0015': 
                    resultat = ((Int32)8);
                    break;
                case '\x0016': 
                    resultat = ((Int32)12);
                    break;
                case '\x0017': 
                    resultat = ((Int32)17);
                    break;
                default: 
                    resultat = ((Int32)(-1));
                    break;
            }
            return resultat;
        }

        /// <summary>
        /// Gives the kind of native configuration structure a type code uses. Codes 7 to 0x0B get 2
        /// (THONEYWELL_SCANSYMBOLOGY_2, used here only for its flags). The other codes
        /// HONEYWELL_DCDSYMBID knows get 1 (THONEYWELL_SCANSYMBOLOGY_1, used for flags and
        /// lengths), and unknown codes get 0. It must stay in step with HONEYWELL_DCDSYMBID: a code
        /// with an id but structure 0 is skipped by the routines in this file.
        /// </summary>
        internal static byte HONEYWELL_DCDSYMBSTRUCT(char typecode)
        {
            byte resultat;
            switch(typecode) 
            {
                case '\x0001': 
                    resultat = ((Byte)1);
                    break;
                case '\x0002': 
                    resultat = ((Byte)1);
                    break;
                case '\x0003': 
                    resultat = ((Byte)1);
                    break;
                case '\x0004': 
                    resultat = ((Byte)1);
                    break;
                case '\x0005': 
                    resultat = ((Byte)1);
                    break;
                case '\x0006': 
                    resultat = ((Byte)1);
                    break;
                case '\x0007': 
                    resultat = ((Byte)2);
                    break;
                case '\x0008': 
                    resultat = ((Byte)2);
                    break;
                case '\x0009': 
                    resultat = ((Byte)2);
                    break;
                case '\x000A': 
                    resultat = ((Byte)2);
                    break;
                case '\x000B': 
                    resultat = ((Byte)2);
                    break;
                case '\x000C': 
                    resultat = ((Byte)1);
                    break;
                case '\x000D': 
                    resultat = ((Byte)1);
                    break;
                case '\x000E': 
                    resultat = ((Byte)1);
                    break;
                case '\x0010': 
                    resultat = ((Byte)1);
                    break;
                case '\x0011': 
                    resultat = ((Byte)1);
                    break;
                case '\x0012': 
                    resultat = ((Byte)1);
                    break;
                case '\x0013': 
                    resultat = ((Byte)1);
                    break;
                case '\x0014': 
                    resultat = ((Byte)1);
                    break;
                case '\x0015': 
                    resultat = ((Byte)1);
                    break;
                case '\x0016': 
                    resultat = ((Byte)1);
                    break;
                case '\x0017': 
                    resultat = ((Byte)1);
                    break;
                default: 
                    resultat = ((Byte)0);
                    break;
            }
            return resultat;
        }

        /// <summary>
        /// Returns, through the eight ref parameters, the hotkey ids and scan-key codes that
        /// HONEYWELL_OUVREDEVICE registers for the current XdeviceModele. All eight are cleared
        /// first, and the caller skips any pair left at 0. Models 2 and 4 get three pairs: ids 111,
        /// 211 and 311 with scan keys 193, 194 and 195. Models 1 and 7 get id 111 with scan key 42,
        /// and every other model gets 111 with 193. The fourth pair is never filled here.
        /// </summary>
        internal static void HONEYWELL_DCD_HOTKEYS_SCANKEYS(ref int HotkeyId1, ref int HotKeyId2, ref int HotKeyId3, ref int HotKeyId4, ref int ScanKey1, ref int ScanKey2, ref int ScanKey3, ref int ScanKey4)
        {
            HotkeyId1 = 0;
            HotKeyId2 = 0;
            HotKeyId3 = 0;
            HotKeyId4 = 0;
            ScanKey1 = 0;
            ScanKey2 = 0;
            ScanKey3 = 0;
            ScanKey4 = 0;
            switch(XdeviceModele) 
            {
                case 2: 
                case 4: 
                    HotkeyId1 = ((Int32)111);
                    ScanKey1 = ((Int32)193);
                    HotKeyId2 = ((Int32)211);
                    ScanKey2 = ((Int32)194);
                    HotKeyId3 = ((Int32)311);
                    ScanKey3 = ((Int32)195);
                    break;
                case 1: 
                case 7: 
                    HotkeyId1 = ((Int32)111);
                    ScanKey1 = ((Int32)42);
                    break;
                default: 
                    HotkeyId1 = ((Int32)111);
                    ScanKey1 = ((Int32)193);
                    break;
            }
        }

        /// <summary>
        /// Enables or disables one symbology, given by its type code, and for structure-1 codes
        /// first writes the allowed length range. Length limits are adjusted before writing, and an
        /// impossible range or a failed write turns the request into a disable. For structure-2
        /// codes, DCDTESTLGCODEFIXE makes the decision. Unknown codes (id -1 or structure 0) are
        /// ignored completely, with no enable or disable call.
        /// </summary>
        internal static void HONEYWELL_DCDPARAM(char typecode, bool Activer, int lgmin, int lgmax)
        {
            const bool Vrai = true;
            byte typsym;
            int idsym;
            int retcode;
            THONEYWELL_SCANSYMBOLOGY_1 symb1 = new THONEYWELL_SCANSYMBOLOGY_1();
            idsym = HONEYWELL_DCDSYMBID(typecode);
            typsym = HONEYWELL_DCDSYMBSTRUCT(typecode);
            if (idsym >= ((Int32)0))
            {
                if (typsym == 1 || typsym == 2)
                {
                    if (Activer == Vrai)
                    {
                        if (typsym == 1)
                        {
                            // Codes 1 and 4 cap the maximum at 48 and pull the minimum down with
                            // it. Example: 50..60 becomes 48..48, while 10..30 is unchanged.
                            switch(typecode) 
                            {
                                case '\x0001': 
                                case '\x0004': 
                                    if (lgmax > 48)
                                    {
                                        lgmax = ((Int32)48);
                                        if (lgmin > lgmax)
                                        {
                                            lgmin = lgmax;
                                        }
                                    }
                                    break;
                                default: 
                                    break;
                            }
                            // Sets a floor on the minimum: 2 for code 2, and 4 for codes 4, 0x0E
                            // and 0x11. The symbology is disabled only when raising the floor
                            // pushes min above max; code 4 with 1..3 becomes 4..3 and is disabled.
                            // A range that was already reversed, such as 5..3 for code 4, goes to
                            // the write unchanged.
                            switch(typecode) 
                            {
                                case '\x0002': 
                                    if (lgmin < 2)
                                    {
                                        lgmin = ((Int32)2);
                                        if (lgmin > lgmax)
                                        {
                                            Activer = false;
                                        }
                                    }
                                    break;
                                case '\x0004': 
                                case '\x000E': 
                                case '\x0011': 
                                    if (lgmin < 4)
                                    {
                                        lgmin = ((Int32)4);
                                        if (lgmin > lgmax)
                                        {
                                            Activer = false;
                                        }
                                    }
                                    break;
                                default: 
                                    break;
                            }
                            if (Activer == Vrai)
                            {
                                // StructSize gets the marshalled size of the structure, as on
                                // every native call in this file. Mask 6 differs from the 7 used
                                // by the read and restore calls, and Flags is zeroed before the
                                // call.
                                symb1.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_1));
                                symb1.mask = ((UInt32)6);
                                symb1.Flags = ((UInt32)0);
                                symb1.MinLen = (UInt32)lgmin;
                                symb1.MaxLen = (UInt32)lgmax;
                                try
                                {
                                    retcode = FDecodeurGen.HONEYWELL_decWriteSymbologyConfig_1(idsym, ref symb1);
                                }
                                catch (Exception ex)
                                {
                                    Object erreur;
                                    erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                                    Borland.Delphi.Units.System.fx = erreur;
                                    // An exception is treated as error code 255, so it goes
                                    // through the same non-zero check as a library failure.
                                    retcode = ((Int32)255);
                                    Borland.Delphi.Units.System.fx = null;
                                }
                                // Any non-zero result disables the symbology instead of leaving it
                                // enabled with its earlier lengths.
                                if (retcode != ((Int32)0))
                                {
                                    Activer = false;
                                }
                            }
                        }
                        else
                        {
                            // For structure-2 codes no lengths are written; the result of
                            // DCDTESTLGCODEFIXE for this code and range becomes the enable flag.
                            Activer = DCDTESTLGCODEFIXE(typecode, lgmin, lgmax);
                        }
                    }
                    // Reached for every known code, so an Activer that was false on entry, or
                    // forced false above, always ends in a disable call; failures are ignored.
                    try
                    {
                        FDecodeurGen.HONEYWELL_decEnableDisableSymbology(idsym, Activer);
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
        }

        /// <summary>
        /// Snapshots the current configuration of every known symbology into
        /// XHONEYWELL_DCDPARAMORIG so HONEYWELL_DCDRESTAUREPARAM can replay it. Type codes 1 to 23
        /// are tried in order. 0x0F has no id and is skipped, and a symbology whose read fails or
        /// throws is left out, so the array holds at most 22 entries in code order.
        /// </summary>
        internal static void HONEYWELL_DCDSAUVEPARAM()
        {
            byte typsym;
            int idsym;
            char codtyp;
            int numcode;
            int retcode;
            Int32 iOldLength;
            Int32 newLength;
            THONEYWELL_SCANSYMBOLOGY paraorig;
            THONEYWELL_SCANSYMBOLOGY_1 symb1 = new THONEYWELL_SCANSYMBOLOGY_1();
            THONEYWELL_SCANSYMBOLOGY_2 symb2 = new THONEYWELL_SCANSYMBOLOGY_2();
            // Emptying first means calling this twice keeps only the second snapshot.
            Array.Resize(ref XHONEYWELL_DCDPARAMORIG, 0);
            numcode = ((Int32)1);
            // The do-while runs until numcode reaches 24, so it covers codes 1 through 23 (0x17),
            // the highest code the tables list.
            do
            {
                // Convert.ToChar turns the loop counter into the type code with that character
                // value.
                codtyp = Convert.ToChar(numcode);
                idsym = HONEYWELL_DCDSYMBID(codtyp);
                typsym = HONEYWELL_DCDSYMBSTRUCT(codtyp);
                if (idsym >= 0)
                {
                    if (typsym == 1 || typsym == 2)
                    {
                        // paraorig is a struct and is copied into the array by value, so refilling
                        // its fields on the next pass leaves saved entries alone. Its fields are
                        // zeroed first, so a structure-2 entry has zero lengths.
                        paraorig.StructID = typsym;
                        paraorig.SymID = idsym;
                        paraorig.Flags = ((UInt32)0);
                        paraorig.MinLen = ((UInt32)0);
                        paraorig.MaxLen = ((UInt32)0);
                        try
                        {
                            if (typsym == 1)
                            {
                                symb1.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_1));
                                symb1.mask = ((UInt32)7);
                                // Reads with mask 7 and first argument 1, the same first argument
                                // as every read in this file. Flags, minimum and maximum are
                                // copied only when the call returns 0.
                                retcode = FDecodeurGen.HONEYWELL_decReadSymbologyConfig_1(((Int32)1), idsym, ref symb1);
                                if (retcode == ((Int32)0))
                                {
                                    paraorig.Flags = symb1.Flags;
                                    paraorig.MinLen = symb1.MinLen;
                                    paraorig.MaxLen = symb1.MaxLen;
                                }
                            }
                            else
                            {
                                symb2.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_2));
                                symb2.mask = ((UInt32)1);
                                // Structure-2 reads use mask 1 and keep only Flags; the lengths
                                // are stored as 0.
                                retcode = FDecodeurGen.HONEYWELL_decReadSymbologyConfig_2(((Int32)1), idsym, ref symb2);
                                if (retcode == ((Int32)0))
                                {
                                    paraorig.Flags = symb2.Flags;
                                    paraorig.MinLen = ((UInt32)0);
                                    paraorig.MaxLen = ((UInt32)0);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            Object erreur;
                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                            Borland.Delphi.Units.System.fx = erreur;
                            retcode = ((Int32)255);
                            Borland.Delphi.Units.System.fx = null;
                        }
                        // Only successful reads are kept. The array grows by one slot per saved
                        // entry, and the entry goes into the last slot.
                        if (retcode == ((Int32)0))
                        {
                            iOldLength = XHONEYWELL_DCDPARAMORIG != null ? XHONEYWELL_DCDPARAMORIG.Length : 0;
                            newLength = ((Int32)1) + iOldLength;
                            Array.Resize(ref XHONEYWELL_DCDPARAMORIG, newLength);
                            XHONEYWELL_DCDPARAMORIG[newLength - 1] = paraorig;
                        }
                    }
                }
                numcode = numcode + 1;
            }while(!(numcode == ((Int32)24)));
        }

        /// <summary>
        /// Writes each entry saved by HONEYWELL_DCDSAUVEPARAM back to the decoder, choosing the
        /// structure from the saved StructID, then empties the array. Write results are not checked
        /// and exceptions are swallowed per entry, so one failing symbology does not stop the rest.
        /// Because the array is emptied at the end, a second call without a new snapshot writes
        /// nothing.
        /// </summary>
        internal static void HONEYWELL_DCDRESTAUREPARAM()
        {
            byte typsym;
            int idsym;
            Int32 iOldLength;
            Int32 nb;
            Int32 fin;
            Int32 i;
            THONEYWELL_SCANSYMBOLOGY paraorig;
            THONEYWELL_SCANSYMBOLOGY_1 symb1 = new THONEYWELL_SCANSYMBOLOGY_1();
            THONEYWELL_SCANSYMBOLOGY_2 symb2 = new THONEYWELL_SCANSYMBOLOGY_2();
            if (XHONEYWELL_DCDPARAMORIG != null)
            {
                nb = XHONEYWELL_DCDPARAMORIG.Length;
                if (nb > 0)
                {
                    i = 0;
                    // Loop bounds for a do-while over indices 0..nb-1: fin is raised to nb, so the
                    // loop stops after the last index.
                    fin = nb - 1;
                    if (fin >= i)
                    {
                        fin = fin + 1;
                        do
                        {
                            paraorig = XHONEYWELL_DCDPARAMORIG[i];
                            idsym = paraorig.SymID;
                            typsym = paraorig.StructID;
                            // Entries appended by HONEYWELL_DCDSAUVEPARAM already pass these
                            // tests.
                            if (idsym >= 0)
                            {
                                if (typsym == 1 || typsym == 2)
                                {
                                    try
                                    {
                                        if (typsym == 1)
                                        {
                                            // Structure 1 is restored with mask 7, the same mask
                                            // used to read it, carrying flags, minimum and
                                            // maximum.
                                            symb1.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_1));
                                            symb1.mask = ((UInt32)7);
                                            symb1.Flags = paraorig.Flags;
                                            symb1.MinLen = paraorig.MinLen;
                                            symb1.MaxLen = paraorig.MaxLen;
                                            FDecodeurGen.HONEYWELL_decWriteSymbologyConfig_1(idsym, ref symb1);
                                        }
                                        else
                                        {
                                            // Structure 2 restores only the flags, matching what
                                            // was saved.
                                            symb2.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_2));
                                            symb2.mask = ((UInt32)1);
                                            symb2.Flags = paraorig.Flags;
                                            FDecodeurGen.HONEYWELL_decWriteSymbologyConfig_2(idsym, ref symb2);
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Object erreur;
                                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                                        Borland.Delphi.Units.System.fx = erreur;
                                        Borland.Delphi.Units.System.fx = null;
                                    }
                                }
                            }
                            i = i + 1;
                        }while(!(i == fin));
                    }
                }
            }
            // Runs even when the array was null or empty. Array.Resize on a null reference creates
            // an empty array, so the field is never null after this call.
            iOldLength = 0;
            Array.Resize(ref XHONEYWELL_DCDPARAMORIG, iOldLength);
        }

        /// <summary>
        /// Sets or clears one flag bit on a group of symbologies, writing only where the bit must
        /// change. valeur picks the group and the bit: 1, 2 or 3 select codes 7 to 0x0B with bit
        /// 128, 256 or 512, and 4 selects code 1 with bit 32. Any other valeur does nothing. actif
        /// 0 clears the bit, 1 sets it, and any value above 1 makes the whole call do nothing.
        /// </summary>
        internal static void HONEYWELL_DCDSET(byte valeur, byte actif)
        {
            THONEYWELL_SCANSYMBOLOGY_1 symb1 = new THONEYWELL_SCANSYMBOLOGY_1();
            THONEYWELL_SCANSYMBOLOGY_2 symb2 = new THONEYWELL_SCANSYMBOLOGY_2();
            if (actif <= 1)
            {
                char codtyp;
                int i, fin, idsym, pos;
                int retcode;
                byte typsym;
                uint flagbit;
                uint flagins;
                byte ina;
                string mask;
                // ina keeps the requested action, because inside the loop actif is overwritten
                // with 2 to mean no write needed and is restored from ina at the start of each
                // code.
                ina = actif;
                flagbit = ((UInt32)0);
                mask = "";
                switch(valeur) 
                {
                    case 1: 
                    case 2: 
                    case 3: 
                        // Codes 7 to 0x0B are exactly the structure-2 codes in
                        // HONEYWELL_DCDSYMBSTRUCT.
                        mask = "\x0007\x0008\x0009\x000A\x000B";
                        switch(valeur) 
                        {
                            case 1: 
                                flagbit = ((UInt32)128);
                                break;
                            case 2: 
                                flagbit = ((UInt32)256);
                                break;
                            default: 
                                flagbit = ((UInt32)512);
                                break;
                        }
                        break;
                    case 4: 
                        // Code 1 is a structure-1 code, handled by the first branch below.
                        mask = "\x0001";
                        flagbit = ((UInt32)32);
                        break;
                    default: 
                        break;
                }
                // An empty mask, from an unhandled valeur, skips everything. Otherwise the loop
                // walks the mask one character at a time with a 1-based pos, and each character is
                // a type code.
                if (mask.Length != ((Int32)0))
                {
                    i = ((Int32)1);
                    fin = mask.Length;
                    pos = i;
                    if (fin >= pos)
                    {
                        fin = fin + 1;
                        do
                        {
                            actif = ina;
                            codtyp = mask[pos - 1];
                            idsym = HONEYWELL_DCDSYMBID(codtyp);
                            typsym = FDecodeurGen.HONEYWELL_DCDSYMBSTRUCT(codtyp);
                            if (idsym >= 0)
                            {
                                if (typsym == 1 || typsym == 2)
                                {
                                    // For each code the current flags are read with mask 1, then
                                    // one of four cases applies. Bit set and clearing: subtract
                                    // it. Bit set and setting: already right, skip. Bit clear and
                                    // setting: OR it in. Bit clear and clearing: skip. Example:
                                    // valeur 2 and actif 1 with flags 0x100 writes nothing, while
                                    // flags 0 become 0x100 and are written. Of the codes this
                                    // method uses, only code 1 takes this structure-1 branch.
                                    if (typsym == 1)
                                    {
                                        symb1.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_1));
                                        symb1.mask = ((UInt32)1);
                                        try
                                        {
                                            retcode = FDecodeurGen.HONEYWELL_decReadSymbologyConfig_1(((Int32)1), idsym, ref symb1);
                                            if (retcode == 0)
                                            {
                                                flagins = symb1.Flags & flagbit;
                                                if (flagins == flagbit)
                                                {
                                                    if (actif == 0)
                                                    {
                                                        // Subtracting clears the bit correctly here, because
                                                        // this branch runs only when the bit is known to be
                                                        // set.
                                                        symb1.Flags = symb1.Flags - flagbit;
                                                    }
                                                    else
                                                    {
                                                        actif = 2;
                                                    }
                                                }
                                                else
                                                {
                                                    if (actif == 1)
                                                    {
                                                        symb1.Flags = symb1.Flags | flagbit;
                                                    }
                                                    else
                                                    {
                                                        actif = 2;
                                                    }
                                                }
                                                // A failed read (non-zero retcode) skips the write,
                                                // and the write's own result is ignored.
                                                if (actif != 2)
                                                {
                                                    symb1.mask = ((UInt32)1);
                                                    FDecodeurGen.HONEYWELL_decWriteSymbologyConfig_1(idsym, ref symb1);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Object erreur;
                                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                                            Borland.Delphi.Units.System.fx = erreur;
                                            Borland.Delphi.Units.System.fx = null;
                                        }
                                    }
                                    else
                                    {
                                        // Same four-case logic for the structure-2 codes 7 to
                                        // 0x0B, using THONEYWELL_SCANSYMBOLOGY_2.
                                        symb2.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_2));
                                        symb2.mask = ((UInt32)1);
                                        try
                                        {
                                            retcode = FDecodeurGen.HONEYWELL_decReadSymbologyConfig_2(((Int32)1), idsym, ref symb2);
                                            if (retcode == 0)
                                            {
                                                flagins = symb2.Flags & flagbit;
                                                if (flagins == flagbit)
                                                {
                                                    if (actif == 0)
                                                    {
                                                        symb2.Flags = symb2.Flags - flagbit;
                                                    }
                                                    else
                                                    {
                                                        actif = 2;
                                                    }
                                                }
                                                else
                                                {
                                                    if (actif == 1)
                                                    {
                                                        symb2.Flags = symb2.Flags | flagbit;
                                                    }
                                                    else
                                                    {
                                                        actif = 2;
                                                    }
                                                }
                                                if (actif != 2)
                                                {
                                                    symb2.mask = ((UInt32)1);
                                                    FDecodeurGen.HONEYWELL_decWriteSymbologyConfig_2(idsym, ref symb2);
                                                }
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Object erreur;
                                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                                            Borland.Delphi.Units.System.fx = erreur;
                                            Borland.Delphi.Units.System.fx = null;
                                        }
                                    }
                                }
                            }
                            pos = pos + 1;
                        }while(!(pos == fin));
                    }
                }
            }
        }

        /// <summary>
        /// Sets flag bit 4 on each structure-2 symbology (codes 7 to 0x0B), reading the current
        /// flags first so other bits are kept. Unlike HONEYWELL_DCDSET, it writes whenever the read
        /// succeeds, even if the bit is already set, and it cannot clear the bit. A failed read
        /// skips that code, and write results and exceptions are ignored.
        /// </summary>
        internal static void HONEYWELL_DCDFORCE()
        {
            char codtyp;
            int i, fin, idsym;
            byte idstr;
            string mask;
            THONEYWELL_SCANSYMBOLOGY_2 symb2 = new THONEYWELL_SCANSYMBOLOGY_2();
            int DecResult;
            mask = "\x0007\x0008\x0009\x000A\x000B";
            i = ((Int32)1);
            fin = mask.Length;
            int pos = i;
            if (fin >= pos)
            {
                fin = fin + 1;
                do
                {
                    codtyp = mask[pos - 1];
                    idsym = HONEYWELL_DCDSYMBID(codtyp);
                    idstr = HONEYWELL_DCDSYMBSTRUCT(codtyp);
                    // Only structure-2 codes are touched, which for this mask is all five.
                    if (idsym >= 0 && idstr == 2)
                    {
                        symb2.StructSize = (UInt32)System.Runtime.InteropServices.Marshal.SizeOf(typeof(THONEYWELL_SCANSYMBOLOGY_2));
                        symb2.mask = ((UInt32)1);
                        try
                        {
                            DecResult = FDecodeurGen.HONEYWELL_decReadSymbologyConfig_2(((Int32)1), idsym, ref symb2);
                            if (DecResult == ((Int32)0))
                            {
                                symb2.Flags = symb2.Flags | ((UInt32)4);
                                symb2.mask = ((UInt32)1);
                                FDecodeurGen.HONEYWELL_decWriteSymbologyConfig_2(idsym, ref symb2);
                            }
                        }
                        catch (Exception ex)
                        {
                            Object erreur;
                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                            Borland.Delphi.Units.System.fx = erreur;
                            Borland.Delphi.Units.System.fx = null;
                        }
                    }
                    pos = pos + 1;
                }while(!(pos == fin));
            }
        }

        /// <summary>
        /// Opens the Honeywell decoder for the given device type, accepting only
        /// TypeDeDevice.Barcode. The steps run in order, each only if the previous one returned 0:
        /// check the engine id, connect, then start asynchronous decoding. After that
        /// XHONEYWELL_DCD is created and the model's hotkeys are registered against its message
        /// window. The result is the constant 1 if at least one hotkey was registered, otherwise
        /// IntPtr.Zero.
        /// </summary>
        internal static IntPtr HONEYWELL_OUVREDEVICE(TypeDeDevice devicetype)
        {
            const bool Vrai = true;
            const bool Faux = !Vrai;
            IntPtr resultat;
            int type1, ret1, err1;
            IntPtr handle = IntPtr.Zero;
            bool onechecktodo;
            int enginestate = 0;
            switch(devicetype) 
            {
                case TypeDeDevice.Barcode: 
                    type1 = ((Int32)1);
                    break;
                case TypeDeDevice.Imager: 
                    type1 = ((Int32)0);
                    break;
                case TypeDeDevice.Msr: 
                    type1 = ((Int32)0);
                    break;
                case TypeDeDevice.Rfid: 
                    type1 = ((Int32)0);
                    break;
                default: 
                    type1 = ((Int32)0);
                    break;
            }
            // Filled by HONEYWELL_DCD_HOTKEYS_SCANKEYS; zero means the slot is unused.
            int hwkeyhk1 = 0, hwkeyhk2 = 0, hwkeyhk3 = 0, hwkeyhk4 = 0, hwkeysc1 = 0, hwkeysc2 = 0, hwkeysc3 = 0, hwkeysc4 = 0;
            if (type1 > ((Int32)0))
            {
                try
                {
                    // A 0 from decGetEngineID counts as success only when enginestate is positive.
                    // A zero or negative engine state, like an exception, becomes failure code 1.
                    ret1 = FDecodeurGen.HONEYWELL_decGetEngineID(ref enginestate);
                    if (ret1 == ((Int32)0))
                    {
                        if (enginestate <= ((Int32)0))
                        {
                            ret1 = ((Int32)1);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Object erreur;
                    erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                    Borland.Delphi.Units.System.fx = erreur;
                    ret1 = ((Int32)1);
                    Borland.Delphi.Units.System.fx = null;
                }
                if (ret1 == ((Int32)0))
                {
                    try
                    {
                        // Connects only after the engine check passed; an exception maps to 1 like
                        // any other failure.
                        ret1 = FDecodeurGen.HONEYWELL_decConnect();
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        ret1 = ((Int32)1);
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                if (ret1 == ((Int32)0))
                {
                    try
                    {
                        // Called with IntPtr.Zero as its argument. If starting asynchronous
                        // decoding fails, the connection made just before is closed again, and any
                        // error from the disconnect is ignored.
                        ret1 = FDecodeurGen.HONEYWELL_decInitAsyncDecode(IntPtr.Zero);
                    }
                    catch (Exception ex)
                    {
                        Object erreur;
                        erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                        Borland.Delphi.Units.System.fx = erreur;
                        ret1 = ((Int32)1);
                        Borland.Delphi.Units.System.fx = null;
                    }
                    if (ret1 != ((Int32)0))
                    {
                        try
                        {
                            FDecodeurGen.HONEYWELL_decDisconnect();
                        }
                        catch (Exception ex)
                        {
                            Object erreur;
                            //ignore l'erreur
                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                            Borland.Delphi.Units.System.fx = erreur;
                            Borland.Delphi.Units.System.fx = null;
                        }
                    }
                }
                if (ret1 == ((Int32)0))
                {
                    // The handle becomes the constant 1 here and reverts to zero if no hotkey
                    // registers.
                    handle = (IntPtr)1;
                    onechecktodo = Faux;
                    XHONEYWELL_DCD = new HONEYWELL_DCDOBJET(handle);
                    HONEYWELL_DCD_HOTKEYS_SCANKEYS(ref hwkeyhk1, ref hwkeyhk2, ref hwkeyhk3, ref hwkeyhk4, ref hwkeysc1, ref hwkeysc2, ref hwkeysc3, ref hwkeysc4);
                    // All four slots follow the same pattern. err1 starts as the hotkey id and is
                    // set to 0 when the registration returns false or throws, so err1 still equal
                    // to the id means success. Only successful slots are recorded in
                    // XHONEYWELL_DCD, and each one sets onechecktodo.
                    if (hwkeyhk1 > ((Int32)0) && hwkeysc1 > ((Int32)0))
                    {
                        err1 = hwkeyhk1;
                        try
                        {
                            // The scan key is converted to UInt32 for the native call; it is
                            // always positive here, because the slot is skipped unless both values
                            // are above zero.
                            if (!FDecodeurGen.HONEYWELL_RegisterKeyboardHook(XHONEYWELL_DCD.Dcdmsgwin.Hwnd, hwkeyhk1, Convert.ToUInt32(hwkeysc1)))
                            {
                                err1 = ((Int32)0);
                            }
                        }
                        catch (Exception ex)
                        {
                            Object erreur;
                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                            Borland.Delphi.Units.System.fx = erreur;
                            err1 = ((Int32)0);
                            Borland.Delphi.Units.System.fx = null;
                        }
                        if (err1 == hwkeyhk1)
                        {
                            XHONEYWELL_DCD.DcdHotKeyId1 = hwkeyhk1;
                            XHONEYWELL_DCD.DcdScankey1 = hwkeysc1;
                            onechecktodo = Vrai;
                        }
                    }
                    if (hwkeyhk2 > ((Int32)0) && hwkeysc2 > ((Int32)0))
                    {
                        err1 = hwkeyhk2;
                        try
                        {
                            if (!FDecodeurGen.HONEYWELL_RegisterKeyboardHook(XHONEYWELL_DCD.Dcdmsgwin.Hwnd, hwkeyhk2, Convert.ToUInt32(hwkeysc2)))
                            {
                                err1 = ((Int32)0);
                            }
                        }
                        catch (Exception ex)
                        {
                            Object erreur;
                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                            Borland.Delphi.Units.System.fx = erreur;
                            err1 = ((Int32)0);
                            Borland.Delphi.Units.System.fx = null;
                        }
                        if (err1 == hwkeyhk2)
                        {
                            XHONEYWELL_DCD.DcdHotKeyId2 = hwkeyhk2;
                            XHONEYWELL_DCD.DcdScankey2 = hwkeysc2;
                            onechecktodo = Vrai;
                        }
                    }
                    if (hwkeyhk3 > ((Int32)0) && hwkeysc3 > ((Int32)0))
                    {
                        err1 = hwkeyhk3;
                        try
                        {
                            if (!FDecodeurGen.HONEYWELL_RegisterKeyboardHook(XHONEYWELL_DCD.Dcdmsgwin.Hwnd, hwkeyhk3, Convert.ToUInt32(hwkeysc3)))
                            {
                                err1 = ((Int32)0);
                            }
                        }
                        catch (Exception ex)
                        {
                            Object erreur;
                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                            Borland.Delphi.Units.System.fx = erreur;
                            err1 = ((Int32)0);
                            Borland.Delphi.Units.System.fx = null;
                        }
                        if (err1 == hwkeyhk3)
                        {
                            XHONEYWELL_DCD.DcdHotKeyId3 = hwkeyhk3;
                            XHONEYWELL_DCD.DcdScankey3 = hwkeysc3;
                            onechecktodo = Vrai;
                        }
                    }
                    if (hwkeyhk4 > ((Int32)0) && hwkeysc4 > ((Int32)0))
                    {
                        err1 = hwkeyhk4;
                        try
                        {
                            if (!FDecodeurGen.HONEYWELL_RegisterKeyboardHook(XHONEYWELL_DCD.Dcdmsgwin.Hwnd, hwkeyhk4, Convert.ToUInt32(hwkeysc4)))
                            {
                                err1 = ((Int32)0);
                            }
                        }
                        catch (Exception ex)
                        {
                            Object erreur;
                            erreur = (Object)(ex is RuntimeWrappedException ? ((RuntimeWrappedException)ex).WrappedException : ex);
                            Borland.Delphi.Units.System.fx = erreur;
                            err1 = ((Int32)0);
                            Borland.Delphi.Units.System.fx = null;
                        }
                        if (err1 == hwkeyhk4)
                        {
                            XHONEYWELL_DCD.DcdHotKeyId4 = hwkeyhk4;
                            XHONEYWELL_DCD.DcdScankey4 = hwkeysc4;
                            onechecktodo = Vrai;
                        }
                    }
                    // When no hotkey registered, the decoder object is freed and zero returned.
                    // Models with a single pair (1, 7 and the default case) fail the open after
                    // one failed registration.
                    if (onechecktodo == Faux)
                    {
                        XHONEYWELL_DCD.Free();
                        handle = IntPtr.Zero;
                    }
                }
            }
            resultat = handle;
            return resultat;
        }

        /// <summary>
        /// Only records the wanted beep state, 1 for on and 0 for off, in
        /// XHONEYWELL_DCD.DcdSndBeep. No device call or registry write happens here, and nothing
        /// happens if the decoder object does not exist.
        /// </summary>
        internal static void HONEYWELL_DCDINTERNALBEEP(bool active)
        {
            const bool Vrai = true;
            if (XHONEYWELL_DCD != null)
            {
                if (active == Vrai)
                {
                    XHONEYWELL_DCD.DcdSndBeep = ((Int32)1);
                }
                else
                {
                    XHONEYWELL_DCD.DcdSndBeep = ((Int32)0);
                }
            }
        }

        #endregion
    }
}
