/*
 * Reads barcode data from a device handle and routes it to the rest of the program. LXE_DCDOBJET
 * wraps the handle. Its constructor creates a DCDmessageWin whose WndProc, based on the shared
 * XdeviceType, forwards incoming window messages to the reader object of the matching device
 * (XLXE_DCD, XHONEYWELL_DCD or XMOTOROLA_DCD). For this class, LXE_DCDATTEND pulls the raw bytes,
 * maps a three-byte prefix to a code character, keeps printable bytes, and sends the text on as
 * keystrokes or a key-down. Dispose runs LXE_STOPSCAN once, which restores key settings, detaches
 * the window and frees it. The nested ...Class types hold a singleton Instance and factory methods
 * that construct the outer type.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Borland.Delphi;
using Borland.Delphi.Units;
using Microsoft.WindowsCE.Forms;

namespace FDecodeurGen
{
	internal class LXE_DCDOBJET : System.IDisposable
	{
		/// <summary>
		/// Set by Dispose so that LXE_STOPSCAN runs at most once through Dispose.
		/// </summary>
		internal bool Disposed;

		/// <summary>
		/// LXE_STOPSCAN does all of its work only when this is non-zero; the parameterless
		/// constructor leaves it at IntPtr.Zero.
		/// </summary>
		internal System.IntPtr DcdHdle;

		internal DCDmessageWin Dcdmsgwin;

		public string DcdCabLu;

		/// <summary>
		/// Holds 'ÿ' when no data was read, 'þ' when data was read but no known prefix matched, or
		/// a small control character for the matched prefix.
		/// </summary>
		public char DcdCodeID;

		/// <summary>
		/// LXE_STOPSCAN calls LXEScannerKeysOn only when this equals 1; the constructor's 100 means
		/// the call is skipped unless the field is set to 1 elsewhere.
		/// </summary>
		public int DcdUseKeys;

		/// <summary>
		/// Same rule as DcdUseKeys, but it gates LXEScannerCtrlCodeOn.
		/// </summary>
		public int DcdCtrlcode;

		public int DcdUseAlternate;

		public int DcdIdtype;

		/// <summary>
		/// Result of LXEHasIntScanner, or 0 if that call throws.
		/// </summary>
		public int DcdScanTete;

		public bool DcdDevalAll;

		public int DcdSndBeep;

		/// <summary>
		/// Each native-facing step runs in its own try block that swallows the failure. A missing
		/// scanner or a failed window creation still yields an object, with DcdScanTete = 0 or
		/// Dcdmsgwin left null.
		/// </summary>
		public LXE_DCDOBJET(System.IntPtr Devicehdle)
		{
			Disposed = false;
			DcdHdle = Devicehdle;
			DcdCodeID = 'ÿ';
			DcdUseKeys = 100;
			DcdCtrlcode = 100;
			DcdUseAlternate = 100;
			DcdIdtype = 100;
			DcdCabLu = "";
			DcdDevalAll = false;
			DcdSndBeep = 100;
			try
			{
				DcdScanTete = FDecodeurGen.Units.FDecodeurGen.LXEHasIntScanner();
			}
			catch (System.Exception fx)
			{
				object exception;
				// Unwraps non-Exception throws, stores the result in fx and clears it again, so
				// the exception is discarded and only the fallback below remains.
				exception = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
				Borland.Delphi.Units.System.fx = exception;
				DcdScanTete = 0;
				Borland.Delphi.Units.System.fx = null;
			}
			try
			{
				Dcdmsgwin = new DCDmessageWin();
			}
			catch (System.Exception fx)
			{
				object exception;
				exception = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
				Borland.Delphi.Units.System.fx = exception;
				Borland.Delphi.Units.System.fx = null;
			}
		}

		public LXE_DCDOBJET()
		{
		}

		/// <summary>
		/// Forces the static constructor of FDecodeurGen.Units.FDecodeurGen to run before this type
		/// is used, because the instance members call its statics.
		/// </summary>
		static LXE_DCDOBJET()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
		}

		public void Dispose()
		{
			if (!Disposed)
			{
				Disposed = true;
				LXE_STOPSCAN();
			}
		}

		/// <summary>
		/// Called from DCDmessageWin.WndProc when XdeviceType is 2. It reads up to 256 bytes,
		/// decodes them into DcdCodeID and DcdCabLu, and then hands the text to the static send
		/// routines.
		/// </summary>
		public void LXE_DCDATTEND()
		{
			byte[] DCDBuf;
			const bool VALID = true;
			int i, cpt;
			int dcdlen = 256;
			string RdCode;
			DCDBuf = new byte[dcdlen];
			try
			{
				// dcdlen goes in as the buffer size and comes back as the byte count. A return
				// code other than 1, or a count equal to the full 256, is treated as no data.
				if (FDecodeurGen.Units.FDecodeurGen.LXEScannerGetData(DCDBuf, ref dcdlen) != 1)
					dcdlen = 0;
				if (dcdlen == 256)
					dcdlen = 0;
			}
			catch (System.Exception fx)
			{
				object exception;
				exception = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
				Borland.Delphi.Units.System.fx = exception;
				dcdlen = 0;
				Borland.Delphi.Units.System.fx = null;
			}
			// Reset before decoding so a failed read leaves 'ÿ' and an empty DcdCabLu rather than
			// the previous scan.
			DcdCodeID = 'ÿ';
			DcdCabLu = "";
			if (dcdlen > 0)
			{
				RdCode = "";
				DcdCodeID = 'þ';

				if (DCDBuf[0] == 93 && dcdlen > 3)
				{
					switch ((char)DCDBuf[1])
					{
						case 'A': DcdCodeID = '\u0001'; break;
						case 'F': DcdCodeID = '\u0002'; break;
						case 'C': DcdCodeID = (DCDBuf[2] == 49) ? '\u0012' : '\u0003'; break;
						case 'S': DcdCodeID = '\u0004'; break;
						case 'I': DcdCodeID = '\u0005'; break;
						case 'G': DcdCodeID = '\u0006'; break;
						case 'E': DcdCodeID = (DCDBuf[2] == 52) ? '\u000B' : '\n'; break;
						case 'H': DcdCodeID = '\u000C'; break;
						case 'M':
						case 'P': DcdCodeID = '\u000E'; break;
						case 'e': DcdCodeID = '\u0013'; break;
						case 'L': DcdCodeID = '\u0010'; break;
					}
				}

				// When no prefix matched, the copy loop below is skipped entirely, so RdCode stays
				// empty and nothing is sent.
				if (DcdCodeID == 'þ')
					cpt = 0;
				else
					cpt = 3;
				if (DcdCodeID != 'þ')
				{
					// Starts after the three prefix bytes and stops at the first zero byte. Bytes
					// 32..127 are kept, byte 29 is replaced by XAscii29, and all others are
					// dropped; in the example above RdCode becomes "123".
					for (i = cpt; i < dcdlen; i++)
					{
						if (DCDBuf[i] == 0)
							break;
						if (DCDBuf[i] > 31 && DCDBuf[i] < 128)
							RdCode = RdCode + Borland.Delphi.Units.System.hj((char)DCDBuf[i]);
						else
						{
							if (DCDBuf[i] == 29)
								RdCode = RdCode + Borland.Delphi.Units.System.hj(FDecodeurGen.Units.FDecodeurGen.XAscii29);
						}
					}
				}
				DcdCabLu = RdCode;
				if (Borland.Delphi.Units.System.ha(RdCode, "") != 0)
				{
					// If Xenvoikeydown is set, only DCD_ENVOIKEYDOWN is called. Otherwise the line
					// is sent when XenvoiClav is true (clearing DcdCabLu so the text is not also
					// kept here), and DCD_ENVOIENTER follows in both cases.
					if (!FDecodeurGen.Units.FDecodeurGen.Xenvoikeydown)
					{
						if (FDecodeurGen.Units.FDecodeurGen.XenvoiClav == VALID)
						{
							DcdCabLu = "";
							FDecodeurGen.Units.FDecodeurGen.DCD_ENVOILIGNE(RdCode);
						}
						FDecodeurGen.Units.FDecodeurGen.DCD_ENVOIENTER();
					}
					else
						FDecodeurGen.Units.FDecodeurGen.DCD_ENVOIKEYDOWN();
				}
			}
		}

		/// <summary>
		/// Each step has its own try block so a failure in one does not stop the rest. Setting the
		/// window to IntPtr.Zero before freeing Dcdmsgwin means the window is detached before it is
		/// released.
		/// </summary>
		public void LXE_STOPSCAN()
		{
			if (!(DcdHdle == System.IntPtr.Zero))
			{
				if (DcdUseKeys == 1)
				{
					try
					{
						FDecodeurGen.Units.FDecodeurGen.LXEScannerKeysOn();
					}
					catch (System.Exception fx)
					{
						object exception;
						exception = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
						Borland.Delphi.Units.System.fx = exception;
						Borland.Delphi.Units.System.fx = null;
					}
				}
				if (DcdCtrlcode == 1)
				{
					try
					{
						FDecodeurGen.Units.FDecodeurGen.LXEScannerCtrlCodeOn();
					}
					catch (System.Exception fx)
					{
						object exception;
						exception = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
						Borland.Delphi.Units.System.fx = exception;
						Borland.Delphi.Units.System.fx = null;
					}
				}
				try
				{
					FDecodeurGen.Units.FDecodeurGen.LXEScannerSetWindow(System.IntPtr.Zero);
				}
				catch (System.Exception fx)
				{
					object exception;
					exception = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
					Borland.Delphi.Units.System.fx = exception;
					Borland.Delphi.Units.System.fx = null;
				}
				try
				{
					Borland.Delphi.TObjectHelper.Free(Dcdmsgwin);
					// Cleared so a later call does not free the same window again.
					Dcdmsgwin = null;
				}
				catch (System.Exception fx)
				{
					object exception;
					exception = fx is System.Runtime.CompilerServices.RuntimeWrappedException ? ((System.Runtime.CompilerServices.RuntimeWrappedException)fx).WrappedException : fx;
					Borland.Delphi.Units.System.fx = exception;
					Borland.Delphi.Units.System.fx = null;
				}
			}
		}
		public void Free()
		{
			Borland.Delphi.TObjectHelper.Free(this);
		}

		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.c))]
		public Borland.Delphi.c ClassType()
		{
			return Borland.Delphi.TObjectHelper.ClassType(this);
		}
		[Borland.Delphi.TMethod(4u)]
		public static string ClassName(FDecodeurGen.LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassName((Borland.Delphi.c)Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static bool ClassNameIs(FDecodeurGen.LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass Self, [System.Runtime.InteropServices.In]string Name)
		{
			return Borland.Delphi.TObjectHelper.ClassNameIs((Borland.Delphi.c)Self, Name);
		}
		[Borland.Delphi.TMethod(4u)]
		[return: Borland.Delphi.TAliasType(typeof(Borland.Delphi.c))]
		public static Borland.Delphi.c ClassParent(FDecodeurGen.LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassParent((Borland.Delphi.c)Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static System.Type ClassInfo(FDecodeurGen.LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass Self)
		{
			return Borland.Delphi.TObjectHelper.ClassInfo((Borland.Delphi.c)Self);
		}
		[Borland.Delphi.TMethod(4u)]
		public static bool InheritsFrom(FDecodeurGen.LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass Self, Borland.Delphi.c AClass)
		{
			return Borland.Delphi.TObjectHelper.InheritsFrom((Borland.Delphi.c)Self, AClass);
		}
		[Borland.Delphi.TMethod(4u)]
		public static System.Reflection.MemberInfo MethodAddress(FDecodeurGen.LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass Self, [System.Runtime.InteropServices.In]string AName)
		{
			return Borland.Delphi.TObjectHelper.MethodAddress((Borland.Delphi.c)Self, AName);
		}
		[Borland.Delphi.TMethod(4u)]
		public static string MethodName(FDecodeurGen.LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass Self, System.Reflection.MemberInfo ACode)
		{
			return Borland.Delphi.TObjectHelper.MethodName((Borland.Delphi.c)Self, ACode);
		}
		public object FieldAddress([System.Runtime.InteropServices.In]string AName)
		{
			return Borland.Delphi.TObjectHelper.FieldAddress(this, AName);
		}
		public void Dispatch(ref object Message)
		{
			Borland.Delphi.TObjectHelper.Dispatch(this, ref Message);
		}

		[System.Runtime.InteropServices.ComVisible(false), System.CLSCompliant(false)]
		public class __DelphiDecodeurGenLXE_DCDOBJETClass : Borland.Delphi.c
		{
			public static __DelphiDecodeurGenLXE_DCDOBJETClass Instance;

			public __DelphiDecodeurGenLXE_DCDOBJETClass()
			{
				// Ties this class object to LXE_DCDOBJET; the static Self-taking methods above
				// cast an instance of this type to c and pass it to TObjectHelper.
				FInstanceTypeHandle = typeof(LXE_DCDOBJET).TypeHandle;
			}

			static __DelphiDecodeurGenLXE_DCDOBJETClass()
			{
				Instance = new LXE_DCDOBJET.__DelphiDecodeurGenLXE_DCDOBJETClass();
				RuntimeHelpers.RunClassConstructor(typeof(LXE_DCDOBJET).TypeHandle);
			}

			public virtual object CreateInstance(System.IntPtr Devicehdle)
			{
				object result;
				result = new LXE_DCDOBJET(Devicehdle);
				return result;
			}

			public virtual object CreateInstance()
			{
				object result;
				result = new LXE_DCDOBJET();
				return result;
			}
		}
	}
	internal class DCDmessageWin : MessageWindow
	{
		/// <summary>
		/// Dispatch depends on the shared XdeviceType: type 2 goes to XLXE_DCD, type 4 to
		/// XHONEYWELL_DCD and type 5 to XMOTOROLA_DCD. Each message is still passed to base.WndProc
		/// afterwards, whether or not it was handled.
		/// </summary>
		protected override void WndProc(ref Microsoft.WindowsCE.Forms.Message m)
		{
			const bool tVALID = true;
			int KeyCode;

			if (FDecodeurGen.Units.FDecodeurGen.XdeviceType == 2)
			{
				if (m.Msg == 1538 || m.Msg == 2459)
				{
					FDecodeurGen.Units.FDecodeurGen.XLXE_DCD.LXE_DCDATTEND();
				}

			}

			if (FDecodeurGen.Units.FDecodeurGen.XdeviceType == 4)
			{

				if (m.Msg == 786)
				{
					// WParam carries the key code. With DcdHotKeyActive true, a match on
					// DcdHotKeyId1..4 picks DcdScankey1..4. For example, KeyCode equal to
					// DcdHotKeyId2 selects DcdScankey2, and HONEYWELL_DCDLANCE runs only if that
					// value is above 0.
					KeyCode = (int)m.WParam;
					if (KeyCode > 0)
					{
						if (FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdHotKeyActive == tVALID)
						{
							int tmp_26;
							if (KeyCode == FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdHotKeyId1)
								tmp_26 = FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdScankey1;
							else
							{
								if (KeyCode == FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdHotKeyId2)
									tmp_26 = FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdScankey2;
								else
								{
									if (KeyCode == FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdHotKeyId3)
										tmp_26 = FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdScankey3;
									else
									{
										if (KeyCode == FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdHotKeyId4)
											tmp_26 = FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.DcdScankey4;
										else
											tmp_26 = 0;
									}
								}
							}
							if (tmp_26 > 0)
								FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.HONEYWELL_DCDLANCE(tmp_26);
						}
					}
				}

				if (m.Msg == 14055)
				{
					FDecodeurGen.Units.FDecodeurGen.XHONEYWELL_DCD.HONEYWELL_DCDATTEND();
				}

			}


			if (FDecodeurGen.Units.FDecodeurGen.XdeviceType == 5)
			{

				if (m.Msg == 1025)
				{
					FDecodeurGen.Units.FDecodeurGen.XMOTOROLA_DCD.MOTOROLA_DCDATTEND();
				}

			}

			base.WndProc(ref m);
		}
		static DCDmessageWin()
		{
			RuntimeHelpers.RunClassConstructor(typeof(FDecodeurGen.Units.FDecodeurGen).TypeHandle);
		}

		[System.Runtime.InteropServices.ComVisible(false), System.CLSCompliant(false)]
		public class DCDmessageWinClass : Borland.Delphi.c
		{
			public static DCDmessageWinClass Instance;

			public DCDmessageWinClass()
			{
				FInstanceTypeHandle = typeof(DCDmessageWin).TypeHandle;
			}

			static DCDmessageWinClass()
			{
				Instance = new DCDmessageWin.DCDmessageWinClass();
				RuntimeHelpers.RunClassConstructor(typeof(DCDmessageWin).TypeHandle);
			}

			public virtual object CreateInstance()
			{
				object result;
				result = new DCDmessageWin();
				return result;
			}
		}
	}
}
