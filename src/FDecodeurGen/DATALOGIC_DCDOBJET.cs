/*
 * Reads labels from a device handle on a background thread and passes the decoded text on through
 * the keyboard or notification routines of FDecodeurGen.Units.FDecodeurGen. The constructor starts
 * DATALOGIC_DCDATTEND, which creates an event, registers it with the device, then loops: it waits
 * for the event, reads the label text and its numeric identifier, cleans the text, maps the
 * identifier to a one-character code and sends the result. The thread and DATALOGIC_STOPSCAN share
 * the run flag DcdEnCours; the loop continues only while it equals 1. Dispose stops the loop,
 * joins the thread, then deinitialises and destroys the device handle.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Borland.Delphi;

namespace FDecodeurGen
{
    /// <summary>
    /// One instance owns one device handle and one reader thread; Dispose is the teardown path that
    /// also releases the device.
    /// </summary>
    class DATALOGIC_DCDOBJET : IDisposable
    {
        /// <summary>
        /// Set by the first Dispose call so that later calls do nothing.
        /// </summary>
        internal bool Disposed;
        /// <summary>
        /// Device handle from the constructor; when it is zero no thread is started and Dispose
        /// skips deinit and destroy.
        /// </summary>
        internal IntPtr DcdHdle;
        /// <summary>
        /// Created and registered by the reader thread, which also closes it when its loop ends;
        /// DATALOGIC_STOPSCAN only touches it when it is non-zero.
        /// </summary>
        internal IntPtr DcdEvent;
        internal Thread DcdThread;
        /// <summary>
        /// Run flag shared by the thread and DATALOGIC_STOPSCAN: 1 keeps the read loop going and
        /// 255 ends it; the parameterless constructor leaves it at 0.
        /// </summary>
        internal byte DcdEnCours;
        /// <summary>
        /// Holds the last text for the caller when it is not typed through DCD_ENVOILIGNE; it is
        /// emptied when the text is typed.
        /// </summary>
        public string DcdCabLu;
        /// <summary>
        /// Code for the last read, taken from the identifier table; it is 0xFF until the first read
        /// and 0xFE when the identifier matched no case.
        /// </summary>
        public char DcdCodeID;

        /// <summary>
        /// Thread body: it runs from the constructor's Thread.Start until the flag leaves 1, then
        /// deregisters and closes its event.
        /// </summary>
        internal void DATALOGIC_DCDATTEND()
        {
            bool aa = true;
            int Lp;
            int HdlReq;
            // The capacity matches the 1024 limit passed to getLabelText.
            StringBuilder CabLu = new StringBuilder(1024);
            DcdEvent = FDecodeurGen.Units.FDecodeurGen.Win32_CreateEvent(IntPtr.Zero, false, false, null);
            // If the event cannot be created, the flag is set to 255, so the loop is skipped and
            // no registration or cleanup is attempted.
            if (DcdEvent == IntPtr.Zero)
            {
                DcdEnCours = 255;
            }
            else
            {
                try
                {
                    // After this registration the wait below is expected to return when the device
                    // has a label.
                    FDecodeurGen.Units.FDecodeurGen.DATALOGIC_registerLabelEvent(DcdHdle.ToInt32(), DcdEvent);
                }
                catch (Exception exception1)
                {
                    // Non-Exception throws arrive wrapped and are unwrapped so ExceptObject holds
                    // the thrown object itself.
                    object E = exception1 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) exception1).WrappedException : (object)exception1;
                    Borland.Delphi.Units.System.ExceptObject = E;
                    // A failed registration ends the thread before the loop, but the event is
                    // still non-zero, so the cleanup at the end still runs.
                    DcdEnCours = 255;
                    Borland.Delphi.Units.System.ExceptObject = null;
                }
            }

            while (DcdEnCours == 1)
            {
                // The wait has no timeout; 0 means the event was signalled, and any other result
                // ends the loop through the else branch.
                if (FDecodeurGen.Units.FDecodeurGen.Win32_WaitForSingleObject(DcdEvent, -1) == 0)
                {
                    HdlReq = FDecodeurGen.Units.FDecodeurGen.DATALOGIC_getIdentifier(DcdHdle.ToInt32());
                    // A negative identifier sets Lp to 0, so no text is read or sent for this
                    // wake-up.
                    if (HdlReq > -1)
                    {
                        Lp = (int)FDecodeurGen.Units.FDecodeurGen.DATALOGIC_getLabelText(DcdHdle.ToInt32(), CabLu, 1024);
                    }
                    else
                    {
                        Lp = 0;
                    }
                    if (Lp > 0)
                    {
                        char c;
                        string LG;
                        bool LCode128 = false;
                        LG = CabLu.ToString();
                        // Copy is 1-based and keeps only the first Lp characters that getLabelText
                        // reported.
                        LG = Borland.Delphi.Units.System.Copy(LG, 1, Lp);
                        LG = FDecodeurGen.Units.FDecodeurGen.DCDTRAITECODELU(LG, true);
                        // DCDTRAITECODELU may shorten or empty the text, so Lp is recomputed, with
                        // null counted as length 0.
                        Lp = LG == null ? 0 : LG.Length;
                        if (Lp > 0)
                        {
                            // The prefix is checked only for these four identifiers.
                            if (HdlReq == 2049 || HdlReq == 2050 || HdlReq == 2052 || HdlReq == 2053)
                            {
                                // Example: "]C1012345" (Lp 9) becomes Lp 6 and Copy from position
                                // 4 gives "012345", with LCode128 set; text that is exactly "]C1"
                                // sets Lp to 0 and is dropped.
                                if (Borland.Delphi.Units.System.Pos("]C1", LG) == 1)
                                {
                                    if (Lp > 3)
                                    {
                                        Lp -= 3;
                                        LG = Borland.Delphi.Units.System.Copy(LG, 4, Lp);
                                        LCode128 = true;
                                    }
                                    else
                                    {
                                        Lp = 0;
                                    }
                                }
                            }
                        }
                        if (Lp > 0)
                        {
                            // 0xFE is the fallback for identifiers with no case; such reads are
                            // recorded in DcdCodeID but never sent.
                            c = '\x00fe';
                            switch (HdlReq)
                            {
                                case 513:
                                case 516:
                                case 520:
                                case 521:
                                    c = '\x0001';
                                    break;
                                case 769:
                                case 770:
                                    c = '\x0002';
                                    break;
                                case 2049:
                                case 2052:
                                case 2053:
                                    // For 2049, 2052 and 2053 the code is 0x12 only if the prefix
                                    // was stripped, otherwise 0x03; 2050 always gives 0x12 even
                                    // without the prefix.
                                    if (LCode128 == aa)
                                    {
                                        c = '\x0012';
                                    }
                                    else
                                    {
                                        c = '\x0003';
                                    }
                                    break;
                                case 2050:
                                    c = '\x0012';
                                    break;
                                case 2:
                                case 3:
                                case 7:
                                    c = '\x0004';
                                    break;
                                case 1:
                                    c = '\x0005';
                                    break;
                                case 2304:
                                    c = '\x0006';
                                    break;
                                case 260:
                                case 276:
                                case 292:
                                    c = '\x0007';
                                    break;
                                case 264:
                                case 280:
                                case 296:
                                    // LG[0] exists here because Lp > 0; a leading '0' gives 0x08,
                                    // and any other first character gives 0x09.
                                    if (LG[0] == '0')
                                    {
                                        c = '\x0008';
                                    }
                                    else
                                    {
                                        c = '\x0009';
                                    }
                                    break;
                                case 258:
                                case 274:
                                case 290:
                                    c = '\x000a';
                                    break;
                                case 257:
                                case 273:
                                case 289:
                                    c = '\x000b';
                                    break;
                                case 1536:
                                    c = '\x000c';
                                    break;
                                case 3328:
                                    c = '\x000d';
                                    break;
                                case 1024:
                                    c = '\x000e';
                                    break;
                                case 8192:
                                case 8193:
                                    c = '\x0010';
                                    break;
                                case 6:
                                    c = '\x0011';
                                    break;
                                case 8807:
                                    c = '\x0014';
                                    break;
                                case 8195:
                                    c = '\x0015';
                                    break;
                                case 8194:
                                    c = '\x0016';
                                    break;
                                case 8196:
                                    c = '\x0017';
                                    break;
                            }
                            // Written before the check, so an unmatched read still changes
                            // DcdCodeID while DcdCabLu keeps its previous value.
                            DcdCodeID = c;
                            if (DcdCodeID != '\x00fe')
                            {
                                // Three output paths: type the line and clear DcdCabLu; store it
                                // in DcdCabLu; or store it and call DCD_ENVOIKEYDOWN. The first
                                // two both end with DCD_ENVOIENTER.
                                if (!FDecodeurGen.Units.FDecodeurGen.Xenvoikeydown)
                                {
                                    if (FDecodeurGen.Units.FDecodeurGen.XenvoiClav == aa)
                                    {
                                        DcdCabLu = "";
                                        FDecodeurGen.Units.FDecodeurGen.DCD_ENVOILIGNE(LG);
                                    }
                                    else
                                    {
                                        DcdCabLu = LG;
                                    }
                                    FDecodeurGen.Units.FDecodeurGen.DCD_ENVOIENTER();
                                }
                                else
                                {
                                    DcdCabLu = LG;
                                    FDecodeurGen.Units.FDecodeurGen.DCD_ENVOIKEYDOWN();
                                }
                            }
                        }
                    }

                }
                else
                {
                    DcdEnCours = 255;
                }
            }
            // Reached once the flag is no longer 1, whether from DATALOGIC_STOPSCAN, a failed wait
            // or a failed setup.
            TObjectHelper.Free(CabLu);
            if (DcdEvent != IntPtr.Zero)
            {
                try
                {
                    // Deregistration comes before CloseHandle so the device stops using the event
                    // before its handle is closed.
                    FDecodeurGen.Units.FDecodeurGen.DATALOGIC_deregisterLabelEvent(DcdHdle.ToInt32());
                    FDecodeurGen.Units.FDecodeurGen.Win32_CloseHandle(DcdEvent);
                }
                catch (Exception exception2)
                {
                    // Errors in the cleanup are recorded and cleared without stopping the thread's
                    // exit.
                    object E = exception2 is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException) exception2).WrappedException : (object)exception2;
                    Borland.Delphi.Units.System.ExceptObject = E;
                    Borland.Delphi.Units.System.ExceptObject = null;
                }
            }
        }

        /// <summary>
        /// All fields are set before Thread.Start because the new thread reads DcdHdle and
        /// DcdEnCours at once.
        /// </summary>
        public DATALOGIC_DCDOBJET(IntPtr Devicehdle)
        {
            Disposed = false;
            DcdHdle = Devicehdle;
            DcdCodeID = '\x00ff';
            DcdCabLu = "";
            DcdEnCours = 255;
            DcdEvent = IntPtr.Zero;
            if (DcdHdle != IntPtr.Zero)
            {
                DcdEnCours = 1;
                DcdThread = new Thread(new ThreadStart(DATALOGIC_DCDATTEND));
                DcdThread.Start();
            }
        }

        /// <summary>
        /// Leaves every field at its default: zero handle, no thread, flag 0.
        /// </summary>
        public DATALOGIC_DCDOBJET()
        {
        }

        /// <summary>
        /// Forces the static constructor of FDecodeurGen.Units.FDecodeurGen to run, so its globals
        /// are initialised before any instance or thread reads them.
        /// </summary>
        static DATALOGIC_DCDOBJET()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
        }

        /// <summary>
        /// Safe to call more than once: stops the loop, waits for the thread, then deinitialises
        /// and destroys the device.
        /// </summary>
        public void Dispose()
        {
            if (!Disposed)
            {
                Disposed = true;
                this.DATALOGIC_STOPSCAN();
                // The device is released only after the thread has ended, so the thread's
                // deregistration runs before deinit.
                if (DcdThread != null && DcdThread != Thread.CurrentThread)
                {
                    DcdThread.Join();
                }
                if (DcdHdle != IntPtr.Zero)
                {
                    FDecodeurGen.Units.FDecodeurGen.DATALOGIC_deinit(DcdHdle.ToInt32());
                    FDecodeurGen.Units.FDecodeurGen.DATALOGIC_DestroyClass(DcdHdle.ToInt32());
                }
            }
        }
        /// <summary>
        /// The flag is changed before the event is touched, so when the wait returns the loop test
        /// fails and the thread leaves. Without a running loop and a handle, it only sets the flag
        /// to 255.
        /// </summary>
        public void DATALOGIC_STOPSCAN()
        {
            if (DcdEnCours == 1 && DcdHdle != IntPtr.Zero)
            {
                DcdEnCours = 255;
                if (DcdEvent != IntPtr.Zero)
                {
                    FDecodeurGen.Units.FDecodeurGen.Win32_EventModify(DcdEvent, 3u);
                }
            }
            else
            {
                DcdEnCours = 255;
            }
        }
        /// <summary>
        /// Delegates to TObjectHelper.Free, which covers the Delphi-style Free call on this object.
        /// </summary>
        public void Free()
        {
            TObjectHelper.Free(this);
        }
        [return: TAliasType(typeof(TClass))]
        public TClass ClassType()
        {
            return TObjectHelper.ClassType(this);
        }
        /// <summary>
        /// Class-level helpers take the metaclass as Self and forward to TObjectHelper.
        /// </summary>
        [TMethod(4u)]
        public static string ClassName(MetaDATALOGIC_DCDOBJET Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        [TMethod(4u)]
        public static bool ClassNameIs(MetaDATALOGIC_DCDOBJET Self, [In] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaDATALOGIC_DCDOBJET Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        [TMethod(4u)]
        public static Type ClassInfo(MetaDATALOGIC_DCDOBJET Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        [TMethod(4u)]
        public static bool InheritsFrom(MetaDATALOGIC_DCDOBJET Self, TClass AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(MetaDATALOGIC_DCDOBJET Self, [In] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethod(4u)]
        public static string MethodName(MetaDATALOGIC_DCDOBJET Self, System.Reflection.MemberInfo ACode)
        {
            return Borland.Delphi.TObjectHelper.MethodName(Self, ACode);
        }
        public object FieldAddress([In] string AName)
        {
            return TObjectHelper.FieldAddress(this, AName);
        }
        public void Dispatch(ref object Message)
        {
            TObjectHelper.Dispatch(this, ref Message);
        }
        [ComVisible(false)]
        [CLSCompliant(false)]
        public class MetaDATALOGIC_DCDOBJET : TClass
        {
            public static MetaDATALOGIC_DCDOBJET Instance;
            public MetaDATALOGIC_DCDOBJET()
            {
                // Ties this metaclass to the instance type that TObjectHelper queries.
                this.FInstanceTypeHandle = typeof(DATALOGIC_DCDOBJET).TypeHandle;
            }
            static MetaDATALOGIC_DCDOBJET()
            {
                // Single shared metaclass object, created once, before the outer type's static
                // constructor is forced to run.
                Instance = new MetaDATALOGIC_DCDOBJET();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(DATALOGIC_DCDOBJET).TypeHandle);
            }
            /// <summary>
            /// Same as the handle constructor, so a non-zero handle starts the reader thread.
            /// </summary>
            public virtual object Create(IntPtr Devicehdle)
            {
                object result = new DATALOGIC_DCDOBJET(Devicehdle);
                return result;
            }

            public virtual object Create()
            {
                object result = new DATALOGIC_DCDOBJET();
                return result;
            }
        }
    }
}
