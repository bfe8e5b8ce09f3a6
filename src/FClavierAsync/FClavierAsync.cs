/*
 * Runs a background worker that watches a table of key combinations and forwards each one found to
 * a target window. KEYASYNC_LANCE starts the worker on KEYASYNC_LANCEMENT, which waits on a
 * private stop event and the PowerManager/UserActivity_Active event. Each activity wakeup calls
 * KEYASYNC_COMBINAISONTROUVEE, which scans VGF_TabCodeIDTravail. KEYASYNC_STOP sets
 * KeyAsyncThreadEtat to 2 and acts on the stop event to end the loop. KeyAsyncThreadEtat is shared
 * between threads: 0 idle, 1 running, 2 stop requested.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using static FClavierAsync.Units.FClavierAsync;

namespace FClavierAsync {
	internal class KEYASYNC_OBJET : IDisposable {

		private bool Disposed;

		private Thread KeyAsyncThread;
		private IntPtr KeyAsyncThreadEventStop;
		private byte KeyAsyncThreadEtat;

		/// <summary>
		/// Thread body: with state 0 it builds both handles, loops until stopped or a wait fails,
		/// then closes the handles and resets state to 0 so KEYASYNC_LANCE can start a new thread.
		/// </summary>
		protected void KEYASYNC_LANCEMENT() {
			bool b;
			uint num;
			ushort num2;
			ushort num3;
			ushort num4;
			string text;
			string text2;
			string text3;
			string text4;
			IntPtr intPtr;
			DateTime now;
			IntPtr[] array = null;
			if (KeyAsyncThreadEtat == 0) {
				now = DateTime.Now;
				num2 = (ushort)now.Hour;
				num3 = (ushort)now.Minute;
				num4 = (ushort)now.Second;
				text = Convert.ToString((int)num2);
				// Zero-pads each field, so 9:05:03 gives the suffix "090503" and the event name
				// differs from run to run.
				while (text.Length < 2) {
					text = "0" + text;
				}
				text2 = Convert.ToString((int)num3);
				while (text2.Length < 2) {
					text2 = "0" + text2;
				}
				text3 = Convert.ToString((int)num4);
				while (text3.Length < 2) {
					text3 = "0" + text3;
				}
				text4 = "StopAsyncActivite" + text + text2 + text3;
				try {
					KeyAsyncThreadEventStop = CreateEvent(IntPtr.Zero, true, false, text4);
				} catch (Exception) {
					KeyAsyncThreadEventStop = IntPtr.Zero;
				}
				if (KeyAsyncThreadEventStop != IntPtr.Zero) {
					try {
						intPtr = OpenEvent(2031619, false, "PowerManager/UserActivity_Active");
					} catch (Exception) {
						intPtr = IntPtr.Zero;
					}
					// Without the activity event there is nothing to wait on, so the stop event is
					// closed and the state stays 0.
					if (intPtr == IntPtr.Zero) {
						try {
							CloseHandle(KeyAsyncThreadEventStop);
						} catch (Exception) {
						}
					} else {
						KeyAsyncThreadEtat = 1;
						array = new IntPtr[2];
						array[0] = KeyAsyncThreadEventStop;
						array[1] = intPtr;
						b = true;
						do {
							try {
								// Infinite wait for either handle; index 0 is the stop event and
								// index 1 is user activity.
								num = WaitForMultipleObjects((uint)((array != null) ? array.Length : 0), array, false, -1);
								int num6 = (int)num;
								if (num6 == 0) {
									b = false;
								} else if (num6 == 1) {
									bool b2 = KEYASYNC_COMBINAISONTROUVEE();
									if ((int)KeyAsyncThreadEtat == 2) {
										b = false;
									} else {
										// After a match, a longer pause keeps one press from being
										// sent twice.
										Thread.Sleep((!b2) ? 200 : 1000);
									}
								} else if (num6 != 258) {
									b = false;
								}
							} catch (Exception) {
								b = false;
							}
						} while (b);
						array = new IntPtr[0];
						try {
							CloseHandle(KeyAsyncThreadEventStop);
						} catch (Exception) {
						}
						try {
							CloseHandle(intPtr);
						} catch (Exception) {
						}
						KeyAsyncThread = null;
						KeyAsyncThreadEtat = 0;
					}
				}
			}
		}

		public void Free() {
			Borland.Delphi.TObjectHelper.Free(this);
		}
		protected void Dispose() {
			if (!Disposed) {
				Disposed = true;
				KEYASYNC_STOP();
			}
		}

		void IDisposable.Dispose() {
			Dispose();
		}

		internal bool KEYASYNC_STOP() {
			bool b = false;
			// Only acts on a running worker that still has its stop event; returns false
			// otherwise.
			if (VGF_Initialized == 100 && VGF_PDA && KeyAsyncThread != null && (int)KeyAsyncThreadEtat == 1 && KeyAsyncThreadEventStop != IntPtr.Zero) {
				KeyAsyncThreadEtat = 2;
				try {
					EventModify(KeyAsyncThreadEventStop, 3);
					b = true;
				} catch (Exception) {
				}
			}
			return b;
		}

		internal bool KEYASYNC_LANCE() {
			bool b = false;
			if (VGF_Initialized == 100 && VGF_PDA) {
				if ((int)KeyAsyncThreadEtat == 2) {
					// Waits up to 2000 ms for a stopping worker to reach state 0; the subtraction
					// keeps the check correct when TickCount wraps.
					int num = Environment.TickCount + 2000;
					bool b2;
					do {
						if (unchecked(Environment.TickCount - num) >= 0) {
							b2 = true;
						} else {
							b2 = (int)KeyAsyncThreadEtat == 0;
						}
					} while (!b2);
				}
				if (KeyAsyncThread == null) {
					// Each start resets the working table from VGF_TabCodeID.
					VGF_TabCodeIDTravail = VGF_TabCodeID;
					VGF_TabTravail = 0;
					KeyAsyncThreadEtat = 0;
					KeyAsyncThread = new Thread(new global::System.Threading.ThreadStart(KEYASYNC_LANCEMENT));
					if (KeyAsyncThread != null) {
						KeyAsyncThread.Start();
						KeyAsyncThread.IsBackground = true;
						b = true;
					}
				}
			}
			return b;
		}

		internal bool KEYASYNC_COMBINAISONTROUVEE() {
			// A VGF_TabTravail value of 2 triggers a refresh of the working table; it reads 100
			// during the copy.
			bool flag = VGF_TabTravail == 2;
			if (flag) {
				VGF_TabTravail = 100;
				COPIETABCODEID();
				VGF_TabTravail = 0;
			}
			int num = checked((VGF_TabCodeIDTravail != null) ? VGF_TabCodeIDTravail.Length : 0);
			bool flag2 = true;
			// With an empty table flag2 stays true, so the caller takes the 1000 ms pause.
			if (num > 0) {
				flag2 = false;
				bool flag3 = false;
				int num2 = 0;
				int num3 = Environment.TickCount;
				do {
					TkeyAsyncAffecte tkeyAsyncAffecte = VGF_TabCodeIDTravail[num2];
					int num4 = tkeyAsyncAffecte.keyAsync_EtatDernTps;
					int num5;
					// An entry fires only if it was clear or its last time is over 1500 ms old;
					// the scan stops at the first entry that fires.
					if (num4 == 0 || num4 + 1500 < num3) {
						if (TOUCHEAPPUYEE((int)tkeyAsyncAffecte.keyAsync_CodeVK)) {
							flag2 = COMPAREETATALTCTRLSHIFT(tkeyAsyncAffecte.keyAsync_Alt, tkeyAsyncAffecte.keyAsync_Ctrl, tkeyAsyncAffecte.keyAsync_Shift);
							if (flag2) {
								num5 = num3;
								Thread.Sleep(100);
								// A code equal to VGF_CodeKeyDownIgnore is skipped once, then the
								// ignore value is cleared.
								if (VGF_CodeKeyDownIgnore != tkeyAsyncAffecte.keyAsync_CodeKeyDown) {
									try {
										if (tkeyAsyncAffecte.keyAsync_Bip) {
											MessageBeep(48);
										}
									} catch (Exception) {
									}
									try {
										// Message 256 is WM_KEYDOWN, sent with the entry's
										// key-down code.
										SendMessage(tkeyAsyncAffecte.keyAsync_HwndFenDest, 256, tkeyAsyncAffecte.keyAsync_CodeKeyDown, 0);
									} catch (Exception) {
									}
									if (tkeyAsyncAffecte.keyAsync_IsAffichable) {
										KEYASYNCENVOIBKSP();
									}
								}
								VGF_CodeKeyDownIgnore = 0;
							} else {
								num5 = 0;
							}
						} else {
							num5 = 0;
						}
					} else {
						// A recently fired key keeps its time while held and is cleared on
						// release, so holding it does not repeat.
						num5 = ((!TOUCHEAPPUYEE((int)tkeyAsyncAffecte.keyAsync_CodeVK)) ? 0 : num3);
					}
					VGF_TabCodeIDTravail[num2].keyAsync_EtatDernTps = num5;
					if (flag2) {
						flag3 = true;
					} else {
						num2++;
						if (num2 >= num) {
							flag3 = true;
						}
					}
				} while (!flag3);
			}
			return flag2;
		}

		public KEYASYNC_OBJET() {
			Disposed = false;
			KeyAsyncThreadEtat = 0;
			KeyAsyncThread = null;
		}
	}

	[StructLayout(LayoutKind.Auto)]
	internal struct TkeyAsyncAffecte {
		public bool keyAsync_Alt;
		public bool keyAsync_Ctrl;
		public bool keyAsync_Shift;
		public uint keyAsync_CodeVK;
		public IntPtr keyAsync_HwndFenDest;
		public int keyAsync_CodeKeyDown;
		public bool keyAsync_Bip;
		public bool keyAsync_IsAffichable;
		public int keyAsync_EtatDernTps;
	}
}
