/*
 * Wraps one opened scanner handle and its native read buffer. The constructor records whether the
 * wedge was active, creates the message window, and replaces the shared one-second Xtimer. After
 * each completed read, MOTOROLA_DCDATTEND copies the buffer and decodes it with MOTOROLA_LITCODE,
 * then re-arms the next read or restarts the timer, and forwards the text. MOTOROLA_STOPSCAN
 * releases the window, timer, buffer and handle. Dispose runs it once. Xtimer and the output flags
 * are static in the FDecodeurGen unit, so every instance shares them, and each new instance frees
 * the previous timer.
 */
using Borland.Delphi;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using FDecodeurGen_Unit = FDecodeurGen.Units.FDecodeurGen;
using DelphiSystem = Borland.Delphi.Units.System;

namespace FDecodeurGen
{
	internal class MOTOROLA_DCDOBJET : IDisposable
	{
		/// <summary>
		/// Delphi-style class reference: the static constructor builds the single Instance, and the
		/// Create overloads return new MOTOROLA_DCDOBJET objects.
		/// </summary>
		[CLSCompliant(false)]
		[ComVisible(false)]
		public class MetaClass : TClass
		{
			public static MetaClass Instance;

			public MetaClass()
			{
				FInstanceTypeHandle = typeof(MOTOROLA_DCDOBJET).TypeHandle;
			}

			static MetaClass()
			{
				Instance = new MetaClass();
				// Forces the outer class's static constructor, and through it the unit's
				// initialization, before any object is made through Instance.
				RuntimeHelpers.RunClassConstructor(typeof(MOTOROLA_DCDOBJET).TypeHandle);
			}

			public virtual object Create(IntPtr Devicehdle, IntPtr BufferAdresse, uint BufferTaille)
			{
				object result = new MOTOROLA_DCDOBJET(Devicehdle, BufferAdresse, BufferTaille);
				return result;
			}

			public virtual object Create()
			{
				object result = new MOTOROLA_DCDOBJET();
				return result;
			}
		}
		/// <summary>
		/// Set by Dispose so that a second call does nothing.
		/// </summary>
		internal bool Disposed;

		/// <summary>
		/// Zero means not opened or already stopped; MOTOROLA_DCDATTEND and MOTOROLA_STOPSCAN do
		/// nothing while it is zero.
		/// </summary>
		internal IntPtr DcdHdle;

		internal DCDmessageWin Dcdmsgwin;

		/// <summary>
		/// Byte count that MOTOROLA_DCDATTEND copies from DcdBufferAdresse on each read.
		/// </summary>
		internal uint DcdBufferTaille;

		internal IntPtr DcdBufferAdresse;

		internal byte DcdWedgeActifOuverture;

		/// <summary>
		/// Request id from the latest MOTOROLA_ACTIVELECTURE call, or 0 after a read handled in
		/// presentation mode.
		/// </summary>
		internal uint DcdCancelRequestId;

		/// <summary>
		/// Passed by ref to MOTOROLA_ACTIVELECTURE, which can change it; while true, a read
		/// restarts the timer instead of arming a new read.
		/// </summary>
		internal bool DcdPresentation;

		/// <summary>
		/// Timeout MOTOROLA_DCDRESCAN passes to MOTOROLA_ACTIVELECTURE; 0 or less makes it leave
		/// presentation mode instead.
		/// </summary>
		internal int DcdPresentationTimeOut;

		/// <summary>
		/// Last decoded text when it was not typed out through DCD_ENVOILIGNE; cleared when it was.
		/// </summary>
		public string DcdCabLu;

		/// <summary>
		/// Starts as 'ÿ'; after each non-empty read it holds the mapped symbology id, or 'þ' for an
		/// unmapped code.
		/// </summary>
		public char DcdCodeID;

		static MOTOROLA_DCDOBJET()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen_Unit).TypeHandle);
		}

		public MOTOROLA_DCDOBJET()
		{
		}

		/// <summary>
		/// Takes an already opened handle and buffer; MOTOROLA_STOPSCAN later flushes, deallocates,
		/// disables and closes them.
		/// </summary>
		public MOTOROLA_DCDOBJET(IntPtr Devicehdle, IntPtr BufferAdresse, uint BufferTaille)
		{
			bool flag = true;
			Disposed = false;
			DcdHdle = Devicehdle;
			DcdCodeID = 'ÿ';
			DcdCabLu = "";
			DcdBufferTaille = BufferTaille;
			DcdBufferAdresse = BufferAdresse;
			DcdCancelRequestId = 0u;
			DcdPresentation = false;
			DcdPresentationTimeOut = 0;
			// Records whether DataWedge was active when the scanner was opened, as 1 or 0.
			// STOPSCAN restarts DataWedge only when this holds 1.
			if (FDecodeurGen_Unit.MOTOROLA_DATAWEDGEACTIF() == flag)
			{
				DcdWedgeActifOuverture = 1;
			}
			else
			{
				DcdWedgeActifOuverture = 0;
			}
			try
			{
                Dcdmsgwin = new DCDmessageWin();
			}
			catch (Exception ex2)
			{
				// Unwraps non-Exception throws, parks the error in DelphiSystem.fx and clears it,
				// so the failure is discarded and Dcdmsgwin stays null.
				object obj = ((ex2 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex2).WrappedException : ex2);
				DelphiSystem.fx = obj;
				DelphiSystem.fx = null;
			}
			// Disables and frees any timer left by an earlier instance so that only the new one
			// fires DCDTIMERTICK.
			if (FDecodeurGen_Unit.Xtimer != null)
			{
				try
				{
					FDecodeurGen_Unit.Xtimer.Enabled = false;
				}
				catch (Exception ex4)
				{
					object obj2 = ((ex4 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex4).WrappedException : ex4);
					DelphiSystem.fx = obj2;
					DelphiSystem.fx = null;
				}
				try
				{
					TObjectHelper.Free(FDecodeurGen_Unit.Xtimer);
					FDecodeurGen_Unit.Xtimer = null;
				}
				catch (Exception ex6)
				{
					object obj3 = ((ex6 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex6).WrappedException : ex6);
					DelphiSystem.fx = obj3;
					DelphiSystem.fx = null;
				}
			}
			if (FDecodeurGen_Unit.Xtimer == null)
			{
				try
				{
                    FDecodeurGen_Unit.Xtimer = new Timer();
                    // Ticks every 1000 ms once enabled; it starts disabled, and MOTOROLA_DCDATTEND
                    // enables it only in presentation mode.
                    FDecodeurGen_Unit.Xtimer.Interval = 1000;
                    FDecodeurGen_Unit.Xtimer.Enabled = false;
                    FDecodeurGen_Unit.Xtimer.Tick += new EventHandler(FDecodeurGen_Unit.DCDTIMERTICK);
				}
				catch (Exception ex8)
				{
					object obj4 = ((ex8 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex8).WrappedException : ex8);
					DelphiSystem.fx = obj4;
					DelphiSystem.fx = null;
				}
			}
		}

		/// <summary>
		/// Safe to call repeatedly: only the first call stops the scanner.
		/// </summary>
		public void Dispose()
		{
			if (!Disposed)
			{
				Disposed = true;
				MOTOROLA_STOPSCAN();
			}
		}

		/// <summary>
		/// Processes one completed read: copy, decode, re-arm or restart the timer, then deliver
		/// the text. It returns silently if the handle or buffer is zero or the copy fails.
		/// </summary>
		public void MOTOROLA_DCDATTEND()
		{
			bool flag = true;
			bool flag2 = default(bool);
			int num = default(int);
			char c = default(char);
			string text = default(string);
			uint num2 = default(uint);
			byte[] array = default(byte[]);
			uint num3 = default(uint);
			uint num5 = default(uint);
			bool flag3 = default(bool);
			if (!((DcdHdle != IntPtr.Zero) && (DcdBufferAdresse != IntPtr.Zero)))
			{
				return;
			}
			flag2 = false;
			try
			{
				// Resizes the local array to DcdBufferTaille bytes, keeping old contents up to
				// that length; array is null here, so nothing is kept. A size of 0x80000000 or
				// more is negative as int, so the length becomes 0.
				byte[] array2 = array;
				uint dcdBufferTaille = DcdBufferTaille;
				byte[] array3 = array2;
				uint num6 = dcdBufferTaille;
				if ((int)dcdBufferTaille < 0)
				{
					num6 = 0u;
				}
				byte[] array4 = new byte[(int)num6];
				byte[] destinationArray = array4;
				if ((int)dcdBufferTaille > 0 && array3 != null)
				{
					int num7;
					if ((num7 = array3.Length) > (int)dcdBufferTaille)
					{
						num7 = (int)dcdBufferTaille;
					}
					if (num7 > 0)
					{
						System.Array.Copy((System.Array)array3, (System.Array)destinationArray, num7);
					}
				}
				array = array4;
				// Copies the whole native buffer; flag2 records that the copy finished.
				Marshal.Copy(DcdBufferAdresse, array, 0, (int)DcdBufferTaille);
				flag2 = true;
			}
			catch (Exception ex)
			{
				// On failure the array is reset to empty and the method returns at the flag2
				// check.
				object obj = ((ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex);
				DelphiSystem.fx = obj;
				byte[] array5 = array;
				byte[] array6 = new byte[0] { };
				byte[] array7 = array6;
				if (array5 != null)
				{
					int num8;
					if ((num8 = array5.Length) > 0)
					{
						num8 = 0;
					}
					if (num8 > 0)
					{
						System.Array.Copy((System.Array)array5, (System.Array)array7, num8);
					}
				}
				array = array6;
				DelphiSystem.fx = null;
			}
			if (!flag2)
			{
				return;
			}
			// Fills the status num3, the symbology code num2 and the decoded text.
			if (FDecodeurGen_Unit.MOTOROLA_LITCODE(array, ref num3, ref num2, ref text) == flag)
			{
				// Outside presentation mode the next read is armed at once with timeout 0; inside
				// it, setting Enabled false then true restarts the one-second interval.
				if (!DcdPresentation)
				{
					FDecodeurGen_Unit.MOTOROLA_ACTIVELECTURE(DcdHdle, DcdBufferAdresse, Dcdmsgwin.Hwnd, 0, ref num5, ref DcdPresentation);
					DcdCancelRequestId = num5;
				}
				else
				{
					DcdCancelRequestId = 0u;
					if (FDecodeurGen_Unit.Xtimer != null)
					{
						try
						{
							FDecodeurGen_Unit.Xtimer.Enabled = false;
							FDecodeurGen_Unit.Xtimer.Enabled = true;
						}
						catch (Exception ex3)
						{
							object obj2 = ((ex3 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex3).WrappedException : ex3);
							DelphiSystem.fx = obj2;
							DelphiSystem.fx = null;
						}
					}
				}
				// Post-processes the text; a null or empty result ends here with nothing sent and
				// DcdCodeID unchanged.
				text = FDecodeurGen_Unit.DCDTRAITECODELU(text, false);
				num = ((text == null) ? 0 : text.Length);
				if (num <= 0 || num <= 0)
				{
					return;
				}
				c = 'þ';
				switch (num2)
				{
				case 60u:
					c = '\u0003';
					break;
				case 56u:
					c = '\u0004';
					break;
				case 57u:
					c = '\u0005';
					break;
				case 59u:
					c = '\u0006';
					break;
				case 50u:
					c = '\a';
					break;
				case 48u:
					c = '\b';
					break;
				case 49u:
					c = '\t';
					break;
				case 53u:
				case 68u:
					c = '\n';
					break;
				case 52u:
					c = '\v';
					break;
				case 58u:
					c = '\f';
					break;
				case 51u:
					c = '\u000e';
					break;
				case 64u:
					c = '\x0010';
					break;
				case 62u:
					c = '\x0011';
					break;
				case 63u:
					c = '\x0012';
					break;
				case 54u:
					c = '\x0002';
					break;
				case 55u:
					c = '\x0001';
					break;
				case 76u:
					c = '\x0013';
					break;
				case 116u:
					c = '\x0014';
					break;
				case 73u:
					c = '\x0015';
					break;
				case 72u:
					c = '\x0016';
					break;
				case 74u:
					c = '\x0017';
					break;
				}
				DcdCodeID = c;
				// A read with an unmapped symbology updates DcdCodeID but sends nothing.
				if (c != 254)
				{
					// With Xenvoikeydown set, the text is stored and DCD_ENVOIKEYDOWN is sent.
					// Otherwise, XenvoiClav chooses between typing it through DCD_ENVOILIGNE and
					// storing it, and Enter follows either way.
					if (!FDecodeurGen_Unit.Xenvoikeydown)
					{
						if (FDecodeurGen_Unit.XenvoiClav == flag)
						{
							DcdCabLu = "";
							FDecodeurGen_Unit.DCD_ENVOILIGNE(text);
						}
						else
						{
							DcdCabLu = text;
						}
						FDecodeurGen_Unit.DCD_ENVOIENTER();
					}
					else
					{
						DcdCabLu = text;
						FDecodeurGen_Unit.DCD_ENVOIKEYDOWN();
					}
				}
			}
			else
			{
				// On a decode failure, only status 2684354590 re-arms a read. A local flag is
				// passed, so DcdPresentation stays unchanged. Other statuses issue no new read
				// here.
				if (num3 != 2684354590u)
				{
					return;
				}
				flag3 = false;
				FDecodeurGen_Unit.MOTOROLA_ACTIVELECTURE(DcdHdle, DcdBufferAdresse, Dcdmsgwin.Hwnd, 0, ref num5, ref flag3);
				DcdCancelRequestId = num5;
			}
		}

		/// <summary>
		/// Tears down in order: restart the wedge if it was active at open, free the window and
		/// timer, flush, deallocate, disable, close. Each step has its own try, so one failure does
		/// not skip the rest.
		/// </summary>
		public void MOTOROLA_STOPSCAN()
		{
			if (!(DcdHdle == IntPtr.Zero))
			{
				if (DcdWedgeActifOuverture == 1)
				{
					FDecodeurGen_Unit.MOTOROLA_DATAWEDGESTART();
				}
				try
				{
					TObjectHelper.Free(Dcdmsgwin);
					Dcdmsgwin = null;
				}
				catch (Exception ex)
				{
					object obj = ((ex is RuntimeWrappedException) ? ((RuntimeWrappedException)ex).WrappedException : ex);
					DelphiSystem.fx = obj;
					DelphiSystem.fx = null;
				}
				try
				{
					TObjectHelper.Free(Dcdmsgwin);
					Dcdmsgwin = null;
				}
				catch (Exception ex3)
				{
					object obj2 = ((ex3 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex3).WrappedException : ex3);
					DelphiSystem.fx = obj2;
					DelphiSystem.fx = null;
				}
				if (FDecodeurGen_Unit.Xtimer != null)
				{
					try
					{
						FDecodeurGen_Unit.Xtimer.Enabled = false;
					}
					catch (Exception ex5)
					{
						object obj3 = ((ex5 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex5).WrappedException : ex5);
						DelphiSystem.fx = obj3;
						DelphiSystem.fx = null;
					}
					try
					{
						TObjectHelper.Free(FDecodeurGen_Unit.Xtimer);
					}
					catch (Exception ex7)
					{
						object obj4 = ((ex7 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex7).WrappedException : ex7);
						DelphiSystem.fx = obj4;
						DelphiSystem.fx = null;
					}
				}
				try
				{
					FDecodeurGen_Unit.MOTOROLA_SCAN_Flush(DcdHdle);
				}
				catch (Exception ex9)
				{
					object obj5 = ((ex9 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex9).WrappedException : ex9);
					DelphiSystem.fx = obj5;
					DelphiSystem.fx = null;
				}
				try
				{
					// The buffer is released only if one was supplied.
					if (DcdBufferAdresse != IntPtr.Zero)
					{
						FDecodeurGen_Unit.MOTOROLA_SCAN_DeallocateBuffer(DcdBufferAdresse);
					}
				}
				catch (Exception ex11)
				{
					object obj6 = ((ex11 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex11).WrappedException : ex11);
					DelphiSystem.fx = obj6;
					DelphiSystem.fx = null;
				}
				try
				{
					FDecodeurGen_Unit.MOTOROLA_SCAN_Disable(DcdHdle);
				}
				catch (Exception ex13)
				{
					object obj7 = ((ex13 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex13).WrappedException : ex13);
					DelphiSystem.fx = obj7;
					DelphiSystem.fx = null;
				}
				try
				{
					FDecodeurGen_Unit.MOTOROLA_SCAN_Close(DcdHdle);
				}
				catch (Exception ex15)
				{
					object obj8 = ((ex15 is RuntimeWrappedException) ? ((RuntimeWrappedException)ex15).WrappedException : ex15);
					DelphiSystem.fx = obj8;
					DelphiSystem.fx = null;
				}
				// Zeroing the handle makes later calls to this method and to MOTOROLA_DCDATTEND
				// no-ops.
				DcdHdle = IntPtr.Zero;
			}
		}

		/// <summary>
		/// Acts only in presentation mode: a positive timeout re-arms a read with that timeout, and
		/// MOTOROLA_ACTIVELECTURE may update DcdPresentation; otherwise presentation mode is
		/// switched off.
		/// </summary>
		public void MOTOROLA_DCDRESCAN()
		{
			bool flag = true;
			uint num = default(uint);
			if (DcdPresentation == flag)
			{
				if (DcdPresentationTimeOut > 0)
				{
					FDecodeurGen_Unit.MOTOROLA_ACTIVELECTURE(DcdHdle, DcdBufferAdresse, Dcdmsgwin.Hwnd, DcdPresentationTimeOut, ref num, ref DcdPresentation);
					DcdCancelRequestId = num;
				}
				else
				{
					DcdPresentation = false;
				}
			}
		}
		/// <summary>
		/// These and the members below mirror Delphi TObject methods by delegating to
		/// TObjectHelper; the static [TMethod] ones take the class reference as Self.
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

		[TMethod(4u)]
		public static string ClassName(MetaClass Self)
		{
			return TObjectHelper.ClassName(Self);
		}

		[TMethod(4u)]
		public static bool ClassNameIs(MetaClass Self, [In] string Name)
		{
			return TObjectHelper.ClassNameIs(Self, Name);
		}

		[return: TAliasType(typeof(TClass))]
		[TMethod(4u)]
        public static TClass ClassParent(MetaClass Self)
        {
                return TObjectHelper.ClassParent(Self);
            }

		[TMethod(4u)]
		public static Type ClassInfo(MetaClass Self)
		{
			return TObjectHelper.ClassInfo(Self);
		}

		[TMethod(4u)]
        public static bool InheritsFrom(MetaClass Self, TClass AClass)
        {
                return TObjectHelper.InheritsFrom(Self, AClass);
            }

		[TMethod(4u)]
		public static MemberInfo MethodAddress(MetaClass Self, [In] string AName)
		{
			return TObjectHelper.MethodAddress(Self, AName);
		}

		[TMethod(4u)]
		public static string MethodName(MetaClass Self, MemberInfo ACode)
		{
			return TObjectHelper.MethodName(Self, ACode);
		}

		public object FieldAddress([In] string AName)
		{
			return TObjectHelper.FieldAddress(this, AName);
		}

		public void Dispatch(ref object Message)
		{
			TObjectHelper.Dispatch(this, ref Message);
		}
	}
}
