/*
 * Reads labels from a device handle on a background thread and sends the decoded text through
 * FDecodeurGen.Units.FDecodeurGen's keyboard or notification routines. The constructor starts
 * PSC_DCDATTEND, which creates an event, posts a read request tied to it, then loops: it waits,
 * reads the string and its type code, cleans it, maps the type code to a one-character code and
 * sends the result. The thread and PSC_STOPSCAN share the run flag DcdEnCours, and the loop runs
 * only while it is 1. When the loop ends, the thread cancels its request and closes its event;
 * Dispose only stops the scan.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using Borland.Delphi;

namespace FDecodeurGen
{
    /// <summary>
    /// One instance owns one reader thread for a device handle; stopping is done through Dispose or
    /// PSC_STOPSCAN.
    /// </summary>
    class PSC_DCDOBJET : IDisposable
    {
        internal bool Disposed;
        /// <summary>
        /// When it is zero, no thread is started.
        /// </summary>
        internal IntPtr DcdHdle;
        /// <summary>
        /// Created and closed by the reader thread; PSC_STOPSCAN uses it only when it is non-zero.
        /// </summary>
        internal IntPtr DcdEvent;
        internal Thread DcdThread;
        /// <summary>
        /// Run flag shared with PSC_STOPSCAN: 1 keeps the loop running and 0xFF ends it.
        /// </summary>
        internal byte DcdEnCours;
        /// <summary>
        /// Last text kept for the caller; emptied when the text is typed through DCD_ENVOILIGNE.
        /// </summary>
        public string DcdCabLu;
        /// <summary>
        /// 0xFF before the first read and 0xFE after a read whose type code has no case.
        /// </summary>
        public char DcdCodeID;

        /// <summary>
        /// Thread body: it posts one request and reuses it for every read until the flag leaves 1.
        /// </summary>
        internal void PSC_DCDATTEND()
        {
            // Filled by PSC_DcdReadString and used to choose both the prefix handling and the
            // code.
            int LTypeCode = 0;
            bool x = true;
            int Lp;
            int HdlReq;
            StringBuilder CabLu = new StringBuilder(1024);

            // Starting at -1 lets the cleanup tell whether a request was posted.
            HdlReq = -1;
            DcdEvent = FDecodeurGen.Units.FDecodeurGen.Win32_CreateEvent(IntPtr.Zero, false, false, null);
            if (DcdEvent == IntPtr.Zero)
            {
                DcdEnCours = 0xff;
            }
            else
            {
                // -1 means no request was posted, which stops the thread before the loop and skips
                // cancellation.
                HdlReq = FDecodeurGen.Units.FDecodeurGen.PSC_DcdPostRequestEvent(DcdHdle, 257, DcdEvent);
                if (HdlReq == -1)
                {
                    DcdEnCours = 0xff;
                }
            }

            while (DcdEnCours == 1)
            {
                // An infinite wait; 0 means signalled, and any other result ends the loop.
                if (FDecodeurGen.Units.FDecodeurGen.Win32_WaitForSingleObject(DcdEvent, -1) == 0)
                {
                    // A non-positive length skips this wake-up without touching DcdCodeID or
                    // DcdCabLu.
                    Lp = FDecodeurGen.Units.FDecodeurGen.PSC_DcdReadString(DcdHdle, HdlReq, CabLu, 1024, ref LTypeCode);
                    if (Lp > 0)
                    {
                        char c;
                        string LG;
                        bool LCode128 = false;
                        LG = CabLu.ToString();

                        LG = FDecodeurGen.Units.FDecodeurGen.DCDTRAITECODELU(LG, true);

                        // DCDTRAITECODELU may shorten or empty the text, so the length is
                        // recomputed, with null counted as 0.
                        Lp = LG == null ? 0 : LG.Length;
                        // Only type code 8 is checked for the prefix. Example: "]C1012345" becomes
                        // "012345" with LCode128 set, and bare "]C1" sets Lp to 0 and is dropped.
                        if (Lp > 0 && LTypeCode == 8)
                        {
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

                        if (Lp > 0)
                        {
                            // 0xFE marks type codes with no case; they set DcdCodeID but send
                            // nothing.
                            c = '\x00fe';
                            switch (LTypeCode)
                            {
                                case 1:
                                    c = '\x0001';
                                    break;
                                case 5:
                                case 6:
                                    c = '\x0002';
                                    break;
                                case 8:
                                    // Type 8 gives 0x12 when the prefix was stripped and 0x03
                                    // otherwise.
                                    if (LCode128 == x)
                                    {
                                        c = '\x0012';
                                    }
                                    else
                                    {
                                        c = '\x0003';
                                    }
                                    break;
                                case 2:
                                    c = '\x0004';
                                    break;
                                case 4:
                                    c = '\x0005';
                                    break;
                                case 7:
                                    c = '\x0006';
                                    break;
                                case 9:
                                    c = '\x0007';
                                    break;
                                case 10:
                                    // Safe because Lp > 0; a leading '0' selects 0x08, and any
                                    // other first character selects 0x09.
                                    if (LG[0] == '0')
                                    {
                                        c = '\x0008';
                                    }
                                    else
                                    {
                                        c = '\x0009';
                                    }
                                    break;
                                case 11:
                                    c = '\x000a';
                                    break;
                                case 12:
                                    c = '\x000b';
                                    break;
                                case 13:
                                    c = '\x000c';
                                    break;
                                case 21:
                                    c = '\x000d';
                                    break;
                                case 14:
                                    c = '\x000e';
                                    break;
                                case 22:
                                    c = '\x0010';
                                    break;
                                case 17:
                                    c = '\x0013';
                                    break;
                                case 33:
                                    c = '\x00c8';
                                    break;
                                case 27:
                                    c = '\x00c9';
                                    break;
                                case 28:
                                    c = '\x00ca';
                                    break;
                            }
                            DcdCodeID = c;
                            if (DcdCodeID != '\x00fe')
                            {
                                // Typed line with DcdCabLu cleared, or stored text, each followed
                                // by DCD_ENVOIENTER; in key-down mode the text is stored and
                                // DCD_ENVOIKEYDOWN is called.
                                if (!FDecodeurGen.Units.FDecodeurGen.Xenvoikeydown)
                                {
                                    if (FDecodeurGen.Units.FDecodeurGen.XenvoiClav == x)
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
                    DcdEnCours = 0xff;
                }
            }

            // Reached when the flag changes, when a wait fails or when setup fails.
            TObjectHelper.Free(CabLu);
            if (HdlReq != -1)
            {
                // Cancels the request before the event is closed, so the request no longer uses
                // the event.
                FDecodeurGen.Units.FDecodeurGen.PSC_DcdCancelRequest(DcdHdle, HdlReq);
            }

            if (DcdEvent != IntPtr.Zero)
            {
                FDecodeurGen.Units.FDecodeurGen.Win32_CloseHandle(DcdEvent);
            }
        }

        /// <summary>
        /// Fields are set before Thread.Start because the thread reads them at once.
        /// </summary>
        public PSC_DCDOBJET(IntPtr Devicehdle)
        {
            Disposed = false;
            DcdHdle = Devicehdle;
            DcdCodeID = '\x00ff';
            DcdCabLu = "";
            DcdEnCours = 0xff;
            DcdEvent = IntPtr.Zero;
            if (DcdHdle != IntPtr.Zero)
            {
                DcdEnCours = 1;
                DcdThread = new Thread(new ThreadStart(PSC_DCDATTEND));
                DcdThread.Start();
            }
        }

        /// <summary>
        /// Leaves the defaults: zero handle, no thread, flag 0.
        /// </summary>
        public PSC_DCDOBJET()
        {
        }

        /// <summary>
        /// Forces FDecodeurGen.Units.FDecodeurGen's static initialisation before any instance uses
        /// its globals.
        /// </summary>
        static PSC_DCDOBJET()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
        }

        /// <summary>
        /// Runs once and only stops the scan; the thread then cancels its own request and closes
        /// its event.
        /// </summary>
        public void Dispose()
        {
            if (!Disposed)
            {
                Disposed = true;
                PSC_STOPSCAN();
            }
        }

        /// <summary>
        /// The flag is set before the event is touched, so the loop test fails after the wait
        /// returns. Otherwise it only sets the flag, so repeated calls are harmless.
        /// </summary>
        public void PSC_STOPSCAN()
        {
            if (DcdEnCours == 1 && DcdHdle != IntPtr.Zero)
            {
                DcdEnCours = 0xff;
                if (DcdEvent != IntPtr.Zero)
                {
                    FDecodeurGen.Units.FDecodeurGen.Win32_EventModify(DcdEvent, 3u);
                }

            }
            else
            {
                DcdEnCours = 0xff;
            }

        }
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
        public static string ClassName(MetaPSC_DCDOBJET Self)
        {
            return Borland.Delphi.TObjectHelper.ClassName(Self);
        }
        [TMethod(4u)]
        public static bool ClassNameIs(MetaPSC_DCDOBJET Self, [In] string Name)
        {
            return Borland.Delphi.TObjectHelper.ClassNameIs(Self, Name);
        }
        [TMethod(4u)]
        [return: TAliasType(typeof(TClass))]
        public static TClass ClassParent(MetaPSC_DCDOBJET Self)
        {
            return Borland.Delphi.TObjectHelper.ClassParent(Self);
        }
        [TMethod(4u)]
        public static Type ClassInfo(MetaPSC_DCDOBJET Self)
        {
            return Borland.Delphi.TObjectHelper.ClassInfo(Self);
        }
        [TMethod(4u)]
        public static bool InheritsFrom(MetaPSC_DCDOBJET Self, TClass AClass)
        {
            return Borland.Delphi.TObjectHelper.InheritsFrom(Self, AClass);
        }
        [TMethod(4u)]
        public static System.Reflection.MemberInfo MethodAddress(MetaPSC_DCDOBJET Self, [In] string AName)
        {
            return Borland.Delphi.TObjectHelper.MethodAddress(Self, AName);
        }
        [TMethod(4u)]
        public static string MethodName(MetaPSC_DCDOBJET Self, System.Reflection.MemberInfo ACode)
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
        public class MetaPSC_DCDOBJET : TClass
        {
            public static MetaPSC_DCDOBJET Instance;
            public MetaPSC_DCDOBJET()
            {
                this.FInstanceTypeHandle = typeof(PSC_DCDOBJET).TypeHandle;
            }
            static MetaPSC_DCDOBJET()
            {
                // Shared instance, created before the outer type's static constructor is forced to
                // run.
                Instance = new MetaPSC_DCDOBJET();
                System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(PSC_DCDOBJET).TypeHandle);
            }
            /// <summary>
            /// Mirrors the handle constructor, so a non-zero handle starts the reader thread.
            /// </summary>
            public virtual object Create(IntPtr Devicehdle)
            {
                object result = new PSC_DCDOBJET(Devicehdle);
                return result;
            }

            public virtual object Create()
            {
                object result = new PSC_DCDOBJET();
                return result;
            }
        }
    }
}
