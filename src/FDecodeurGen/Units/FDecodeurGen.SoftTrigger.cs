/*
 * Drives the barcode decoder behind one shared set of static fields, whose device type, a number
 * from 1 to 5 or 65535, picks which driver calls run. DCDRAZPARAM derives that type from the
 * terminal identity and model, and resets the handle, wait flags and saved-parameter buffers. The
 * open and close helpers wrap the device open and close with saving and restoring its parameters.
 * DCDACTIVELECTUREAVECSOFTTRIGGER enables or disables reading and, when asked, hands off to
 * DCDSOFTTRIGGER. DCDSOFTTRIGGER coordinates with other calls through XTickAttEnCours and
 * XTickAttAnnule to stop, wait and restart a soft trigger.
 */
namespace FDecodeurGen.Units
{
    using System;
    using System.Drawing;
    using System.Windows.Forms;
    using Borland.Delphi;
    using Borland.Delphi.Units;
    using FMateriel.Units;
    
    
    public sealed partial class FDecodeurGen
    {
        
        /// <summary>
        /// Stops or starts a timed soft trigger. A Timeout below 1 cancels any pending start and
        /// stops the trigger. Otherwise it stops the trigger, waits, and then starts it for Timeout
        /// unless a cancel arrived during the waits. Driver exceptions are swallowed in every
        /// branch.
        /// </summary>
        public static void DCDSOFTTRIGGER(TypeDeDevice Lecteur, int DelaiLct, int Timeout)
        {
            const bool _true = true;
            // DCDRAZPARAM sets 65535 when no supported decoder is found, so the whole call does
            // nothing then.
            if (XdeviceType != 65535)
            {
                bool lSoftTriggerActif;
                // Timeout 0 or below selects the stop path. Any positive value is clamped into
                // 500..10000. For example, 120 becomes 500 and 20000 becomes 10000.
                if (Timeout < 1)
                {
                    lSoftTriggerActif = false;
                }
                else
                {
                    lSoftTriggerActif = true;
                    if (Timeout < 500)
                    {
                        Timeout = 500;
                    }
                    if (Timeout > 10000)
                    {
                        Timeout = 10000;
                    }
                }
                // DelaiLct is clamped into 0..5000. For example, -3 becomes 0 and 8000 becomes
                // 5000. It is only used by the start path.
                if (DelaiLct < 0)
                {
                    DelaiLct = 0;
                }
                else if (DelaiLct > 5000)
                {
                    DelaiLct = 5000;
                }
                
                if (!lSoftTriggerActif)
                {
                    // Raising the cancel flag makes a start that is still inside its waits skip
                    // its start step, if that wait lets this call run meanwhile.
                    XTickAttAnnule = true;
                    try
                    {
                        // Only types 1, 2, 3 and 5 have a stop action. For type 4 or any other
                        // value the cancel flag is the only effect.
                        switch (XdeviceType)
                        {
                            case 1:
                                {
                                    if (XdeviceHdle != IntPtr.Zero)
                                    {
                                        PSC_DcdSoftTriggerStop();
                                    }
                                }
                                break;
                            case 2:
                                {
                                    LXEScannerStop();
                                }
                                break;
                            case 3:
                                {
                                    if (XdeviceHdle != IntPtr.Zero)
                                    {
                                        DATALOGIC_InternalReleaseSoftTrigger((int)XdeviceHdle);
                                    }
                                }
                                break;
                            case 5:
                                {
                                    bool lSoftTrigger;
                                    lSoftTrigger = false;
                                    if (XdeviceHdle != IntPtr.Zero)
                                    {
                                        MOTOROLA_SCAN_SetSoftTrigger(XdeviceHdle, ref lSoftTrigger);
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception E)
                    {
                        // The exception, unwrapped when it is a non-CLR throw, goes into fx and fx
                        // is then cleared, so a failing stop ends here and the method carries on
                        // normally.
                        Borland.Delphi.Units.System.fx = (E is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                else if (XTickAttEnCours != _true)
                {
                    // Marks a start as in progress. Another start call arriving before the flag is
                    // cleared fails the test above and returns without doing anything.
                    XTickAttEnCours = true;
                    try
                    {
                        // The same stop sequence as the cancel path runs first, so each start is
                        // preceded by stopping whatever trigger is running.
                        switch (XdeviceType)
                        {
                            case 1:
                                {
                                    if (XdeviceHdle != IntPtr.Zero)
                                    {
                                        PSC_DcdSoftTriggerStop();
                                    }
                                }
                                break;
                            case 2:
                                {
                                    LXEScannerStop();
                                }
                                break;
                            case 3:
                                {
                                    if (XdeviceHdle != IntPtr.Zero)
                                    {
                                        DATALOGIC_InternalReleaseSoftTrigger((int)XdeviceHdle);
                                    }
                                }
                                break;
                            case 5:
                                {
                                    bool lSoftTrigger;
                                    lSoftTrigger = false;
                                    if (XdeviceHdle != IntPtr.Zero)
                                    {
                                        MOTOROLA_SCAN_SetSoftTrigger(XdeviceHdle, ref lSoftTrigger);
                                    }
                                }
                                break;
                        }
                    }
                    catch (Exception E)
                    {
                        Borland.Delphi.Units.System.fx = (E is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                        Borland.Delphi.Units.System.fx = null;
                    }
                    // The cancel flag is cleared just before the waits, so a cancel issued before
                    // this call is forgotten and only one raised during the waits stops the start.
                    XTickAttAnnule = false;
                    // The first wait uses the clamped DelaiLct, then the cancel flag is checked
                    // again before going further.
                    DCDSOFTLCTATTENTEMS(DelaiLct);
                    if (XTickAttAnnule != _true)
                    {
                        // The second wait is given XTickDernCodeLu, which DCDRAZPARAM initializes
                        // to 0. The flag is tested once more before the device is started.
                        DCDSOFTATTENTEMS(XTickDernCodeLu);
                        if (XTickAttAnnule != _true)
                        {
                            try
                            {
                                switch (XdeviceType)
                                {
                                    case 1:
                                        {
                                            // Type 1 passes a different input-type value for each
                                            // reader kind, with the same clamped Timeout. Reader
                                            // kinds other than Imager, Rfid and Msr share the last
                                            // value.
                                            switch (Lecteur)
                                            {
                                                case TypeDeDevice.Imager:
                                                    {
                                                        int inputType;
                                                        inputType = 32768;
                                                        if (XdeviceHdle != IntPtr.Zero)
                                                        {
                                                            PSC_DcdSoftTrigger(XdeviceHdle, inputType, Timeout);
                                                        }
                                                    }
                                                    break;
                                                case TypeDeDevice.Rfid:
                                                    {
                                                        int inputType;
                                                        inputType = 16384;
                                                        if (XdeviceHdle != IntPtr.Zero)
                                                        {
                                                            PSC_DcdSoftTrigger(XdeviceHdle, inputType, Timeout);
                                                        }
                                                    }
                                                    break;
                                                case TypeDeDevice.Msr:
                                                    {
                                                        int inputType;
                                                        inputType = 8192;
                                                        if (XdeviceHdle != IntPtr.Zero)
                                                        {
                                                            PSC_DcdSoftTrigger(XdeviceHdle, inputType, Timeout);
                                                        }
                                                    }
                                                    break;
                                                default:
                                                    {
                                                        int inputType;
                                                        inputType = 4096;
                                                        if (XdeviceHdle != IntPtr.Zero)
                                                        {
                                                            PSC_DcdSoftTrigger(XdeviceHdle, inputType, Timeout);
                                                        }
                                                    }
                                                    break;
                                            }
                                        }
                                        break;
                                    case 2:
                                        {
                                            // Type 2 starts and stops without a handle check,
                                            // unlike the handle-based types.
                                            LXEScannerStart();
                                        }
                                        break;
                                    case 3:
                                        {
                                            if (XdeviceHdle != IntPtr.Zero)
                                            {
                                                // Types 3 pass the handle narrowed to int.
                                                DATALOGIC_InternalPressSoftTrigger((int)XdeviceHdle);
                                            }
                                        }
                                        break;
                                    case 5:
                                        {
                                            bool lSoftTriggerAuto;
                                            lSoftTriggerAuto = false;
                                            // The automatic flag is set only when the clamped
                                            // Timeout's last decimal digit is 9 and the identity
                                            // is 21. For example, 1999 qualifies, while 499 does
                                            // not because it was raised to 500 first, and 10009
                                            // does not because it was lowered to 10000.
                                            if (Timeout.ToString()[Timeout.ToString().Length - 1] == '9' && XdeviceIdentite == 21)
                                            {
                                                lSoftTriggerAuto = true;
                                            }
                                            MOTOROLA_LECTUREACTIVER(Timeout, lSoftTriggerAuto);
                                        }
                                        break;
                                }
                            }
                            catch (Exception E)
                            {
                                Borland.Delphi.Units.System.fx = (E is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                                Borland.Delphi.Units.System.fx = null;
                            }
                            // Clearing here and again below is harmless. The outer clear covers
                            // the paths where a cancel skipped the start.
                            XTickAttEnCours = false;
                        }
                    }
                    // Runs on every path through the start branch, so the next start is not
                    // blocked even after a cancel or a swallowed exception.
                    XTickAttEnCours = false;
                }
            }
        }
        
        /// <summary>
        /// Enables or disables reading on the current device type. When enabling with a positive
        /// Timeout succeeds, it then fires DCDSOFTTRIGGER with DelaiLct and Timeout. Disabling
        /// always cancels and stops any soft trigger first.
        /// </summary>
        public static void DCDACTIVELECTUREAVECSOFTTRIGGER(bool active, TypeDeDevice Lecteur, int DelaiLct, int Timeout)
        {
            const bool _true = true;
            if (XdeviceType != 65535)
            {
                bool xsofttrigger;
                xsofttrigger = false;
                // Calling DCDSOFTTRIGGER with Timeout 0 takes its stop path. This raises the
                // cancel flag and stops the trigger before reading is disabled below.
                if (!active)
                {
                    DCDSOFTTRIGGER(Lecteur, 0, 0);
                }
                switch (XdeviceType)
                {
                    // Type 1 enables by setting a trigger type chosen from Lecteur and disables by
                    // setting type 0.
                    case 1:
                        {
                            int lMessage;
                            int lType;
                            if (!active)
                            {
                                lType = 0;
                            }
                            else
                            {
                                switch (Lecteur)
                                {
                                    case TypeDeDevice.Imager:
                                        {
                                            lType = 32768;
                                        }
                                        break;
                                    case TypeDeDevice.Rfid:
                                        {
                                            lType = 16384;
                                        }
                                        break;
                                    case TypeDeDevice.Msr:
                                        {
                                            lType = 8192;
                                        }
                                        break;
                                    default:
                                        {
                                            lType = 4096;
                                        }
                                        break;
                                }
                            }
                            try
                            {
                                // The same lType is applied under two message codes in turn. If
                                // either call throws, xsofttrigger stays false and no soft trigger
                                // follows.
                                lMessage = 131072;
                                PSC_DcdSetTriggerType(lMessage, lType);
                                lMessage = 65536;
                                PSC_DcdSetTriggerType(lMessage, lType);
                                if (active == _true)
                                {
                                    if (Timeout > 0)
                                    {
                                        xsofttrigger = true;
                                    }
                                }
                            }
                            catch (Exception E)
                            {
                                Borland.Delphi.Units.System.fx = (E is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                                Borland.Delphi.Units.System.fx = null;
                            }
                        }
                        break;
                    case 3:
                        {
                            // Type 3 does nothing without a handle, so the soft trigger is never
                            // fired for it then.
                            if (XdeviceHdle != IntPtr.Zero)
                            {
                                try
                                {
                                    if (!active)
                                    {
                                        DATALOGIC_scanDisable((int)XdeviceHdle);
                                    }
                                    else
                                    {
                                        DATALOGIC_scanEnable((int)XdeviceHdle);
                                    }
                                    if (active == _true)
                                    {
                                        if (Timeout > 0)
                                        {
                                            xsofttrigger = true;
                                        }
                                    }
                                }
                                catch (Exception E)
                                {
                                    Borland.Delphi.Units.System.fx = (E is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                                    Borland.Delphi.Units.System.fx = null;
                                }
                            }
                        }
                        break;
                    case 2:
                        {
                            // Type 2 toggles input without checking the handle.
                            try
                            {
                                if (active == _true)
                                {
                                    LXEScannerInputEnable();
                                }
                                else
                                {
                                    LXEScannerInputDisable();
                                }
                                if (active == _true)
                                {
                                    if (Timeout > 0)
                                    {
                                        xsofttrigger = true;
                                    }
                                }
                            }
                            catch (Exception E)
                            {
                                Borland.Delphi.Units.System.fx = (E is global::System.Runtime.CompilerServices.RuntimeWrappedException) ? ((global::System.Runtime.CompilerServices.RuntimeWrappedException)E).WrappedException : E;
                                Borland.Delphi.Units.System.fx = null;
                            }
                        }
                        break;
                    case 4:
                        {
                            // Type 4 needs both a handle and the decoder object, and enabling or
                            // disabling only sets its hot-key flag.
                            if (XdeviceHdle != IntPtr.Zero && XHONEYWELL_DCD != null)
                            {
                                XHONEYWELL_DCD.DcdHotKeyActive = active;
                                if (active == _true)
                                {
                                    if (Timeout > 0)
                                    {
                                        xsofttrigger = true;
                                    }
                                }
                            }
                        }
                        break;
                    case 5:
                        {
                            // Type 5 with no handle or decoder object leaves xsofttrigger false,
                            // so neither activation nor soft trigger happens.
                            if (XdeviceHdle != IntPtr.Zero && XMOTOROLA_DCD != null)
                            {
                                if (!active)
                                {
                                    MOTOROLA_LECTUREARRETER();
                                }
                                else
                                {
                                    if (Timeout > 0)
                                    {
                                        xsofttrigger = true;
                                    }
                                    else
                                    {
                                        // With Timeout 0, type 5 activates reading directly with 0
                                        // and false instead of going through DCDSOFTTRIGGER.
                                        MOTOROLA_LECTUREACTIVER(0, false);
                                    }
                                }
                            }
                        }
                        break;
                    default:
                        {
                            // Any type besides 1 to 5 and 65535 is treated as a disable, so no
                            // soft trigger is fired.
                            active = false;
                        }
                        break;
                }
                // Both conditions are needed. xsofttrigger is only set on an enabling call with
                // Timeout above 0 whose device step did not throw.
                if (active == _true)
                {
                    if (xsofttrigger == _true)
                    {
                        DCDSOFTTRIGGER(Lecteur, DelaiLct, Timeout);
                    }
                }
            }
        }
        
        /// <summary>
        /// Passing 0 for Timeout means xsofttrigger is never set, so this only enables or disables
        /// reading with no soft trigger.
        /// </summary>
        public static void DCDACTIVELECTURE(bool active, TypeDeDevice Lecteur)
        {
            DCDACTIVELECTUREAVECSOFTTRIGGER(active, Lecteur, 0, 0);
        }
        
        /// <summary>
        /// Maps the code-type character of a read to a display label. Unlisted values give "??".
        /// </summary>
        public static string DCDTYPECODELULABEL(char typecodelu)
        {
            string result;
            switch (typecodelu)
            {
                case '\0':
                    {
                        result = "Clavier";
                    }
                    break;
                case '\u0001':
                    {
                        result = "Code 39";
                    }
                    break;
                case '\u0002':
                    {
                        result = "Codabar";
                    }
                    break;
                case '\u0003':
                    {
                        result = "Code 128";
                    }
                    break;
                case '\u0004':
                    {
                        result = "2/5 Std";
                    }
                    break;
                case '\u0005':
                    {
                        result = "2/5 Entr";
                    }
                    break;
                case '\u0006':
                    {
                        result = "Code 93";
                    }
                    break;
                case '\u0007':
                    {
                        result = "UPCA";
                    }
                    break;
                case '\b':
                    {
                        result = "UPCE 0";
                    }
                    break;
                case '\t':
                    {
                        result = "UPCE 1";
                    }
                    break;
                case '\n':
                    {
                        result = "EAN 13";
                    }
                    break;
                case '\u000b':
                    {
                        result = "EAN 8";
                    }
                    break;
                case '\f':
                    {
                        result = "Code 11";
                    }
                    break;
                case '\r':
                    {
                        result = "Code 49";
                    }
                    break;
                case '\u000e':
                    {
                        result = "Code MSI";
                    }
                    break;
                case '\u0010':
                    {
                        result = "PDF 417";
                    }
                    break;
                case '\u0011':
                    {
                        result = "IATA";
                    }
                    break;
                case '\u0012':
                    {
                        result = "EAN 128";
                    }
                    break;
                case '\u0013':
                    {
                        result = "RSS14";
                    }
                    break;
                case '\u0014':
                    {
                        result = "Aztec Code";
                    }
                    break;
                case '\u0015':
                    {
                        result = "Datamatrix";
                    }
                    break;
                case '\u0016':
                    {
                        result = "Maxicode";
                    }
                    break;
                case '\u0017':
                    {
                        result = "QR Code";
                    }
                    break;
                case 'È':
                    {
                        result = "OCR";
                    }
                    break;
                case 'É':
                    {
                        result = "RFID";
                    }
                    break;
                case 'Ê':
                    {
                        result = "Image";
                    }
                    break;
                case 'þ':
                    {
                        result = "Hors Liste";
                    }
                    break;
                // Every character without a case, including gaps in the low range, ends up here.
                default:
                    {
                        result = "??";
                    }
                    break;
            }
            return result;
        }
        
        /// <summary>
        /// Opens the decoder and, only when the open succeeds, saves its parameters and then
        /// applies the force step for types 4 and 5. It returns the open result unchanged.
        /// </summary>
        public static bool DCDOUVREavecSAUVEPARAM(TypeDeDevice devicetype)
        {
            const bool _true = true;
            bool result;
            bool lResult;
            lResult = DCDOUVREFORCE(devicetype, false);
            if (lResult == _true)
            {
                // Saving comes before the force step, so what DCDFERMEavecRESTAUREPARAM restores
                // is the state captured right after opening.
                DCDSAUVEPARAM();
                // Types 1, 2 and 3 get no force step here.
                switch (XdeviceType)
                {
                    case 4:
                        {
                            HONEYWELL_DCDFORCE();
                        }
                        break;
                    case 5:
                        {
                            MOTOROLA_DCDFORCE();
                        }
                        break;
                }
            }
            result = lResult;
            return result;
        }
        
        /// <summary>
        /// Restores saved parameters and then closes, but only when a supported type is set and a
        /// handle exists. Otherwise nothing is called.
        /// </summary>
        public static void DCDFERMEavecRESTAUREPARAM()
        {
            if (XdeviceType != 65535 && XdeviceHdle != IntPtr.Zero)
            {
                DCDRESTAUREPARAM();
                DCDFERME();
            }
        }
        
        /// <summary>
        /// Reinitializes all shared decoder state. It clears the handle, derives the device type
        /// from identity and model, and empties the wait flags and saved-parameter buffers.
        /// </summary>
        internal static void DCDRAZPARAM()
        {
            XdeviceHdle = IntPtr.Zero;
            // Identity and model are read fresh from the hardware unit on each reset.
            XdeviceIdentite = FMateriel.M_IDENTITE();
            XdeviceModele = FMateriel.M_MODELE();
            switch (XdeviceIdentite)
            {
                case 1:
                    {
                        // Identity 1 splits on the model. For example, model 6 gives type 3 and
                        // model 4 gives type 1.
                        if (XdeviceModele >= 5)
                        {
                            XdeviceType = 3;
                        }
                        else
                        {
                            XdeviceType = 1;
                        }
                    }
                    break;
                case 2:
                    {
                        XdeviceType = 2;
                    }
                    break;
                case 3:
                    {
                        XdeviceType = 3;
                    }
                    break;
                case 8:
                case 9:
                case 19:
                case 21:
                    {
                        XdeviceType = 5;
                    }
                    break;
                case 11:
                    {
                        XdeviceType = 4;
                    }
                    break;
                default:
                    {
                        // Any identity without a case gets 65535, which makes the public DCD
                        // methods in this unit do nothing.
                        XdeviceType = 65535;
                    }
                    break;
            }
            XAscii29 = '#';
            int param_DLEN;
            // With param_DLEN at 0, the saved-parameter arrays below start empty, and the saved
            // string starts as "".
            param_DLEN = 0;
            XenvoiClav = false;
            Xhwndfenkeydown = IntPtr.Zero;
            XmsgKeydown = 0;
            Xenvoikeydown = false;
            Xswapcar = '\0';
            Xswapcarremplace = '\0';
            XTickDernCodeLu = 0;
            // Both wait flags start false, so the first DCDSOFTTRIGGER start is not blocked and no
            // cancel is pending.
            XTickAttEnCours = false;
            XTickAttAnnule = false;
            XLXE_DCDPARAMORIG = new TLXE_SCANSYMBOLOGY[param_DLEN];
            XPSC_DCDPARAMORIG = new TPSC_DcdParam[param_DLEN];
            XHONEYWELL_DCDPARAMORIG = new THONEYWELL_SCANSYMBOLOGY[param_DLEN];
            XDATALOGIC_DCDPARAMORIG = "";
        }
        
        /// <summary>
        /// Public entry point for the reset. It has the same effect as DCDRAZPARAM, including
        /// re-reading identity and model.
        /// </summary>
        public static void Initialiser()
        {
            DCDRAZPARAM();
        }

        // Initialisation de l'unité : le type de décodeur est fixé dès le départ (65535 hors
        // terminal, tous les appels DCD* sont alors sans effet).
        internal static void ij()
        {
            // Unit initialization and an explicit Initialiser call therefore perform the same full
            // reset.
            Initialiser();
        }
    }
}
