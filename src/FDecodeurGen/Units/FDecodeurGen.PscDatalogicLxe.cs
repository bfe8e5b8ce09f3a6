/*
 * Drives barcode-reader hardware through three native interfaces: a PSC DCD device, Datalogic
 * decode and setup classes, and the LXE scanner symbology calls. Most wrappers catch any exception
 * and fall back to a neutral result such as a zero handle, null or 0. The open routines turn a
 * device type into a mask, find or create the device, and keep a wrapper object in a shared static
 * (XPSC_DCD, XDATALOGIC_DCD). Each vendor has a save and restore pair: save snapshots the current
 * settings into a static, and restore writes them back, so save must run first. LXE settings
 * travel as a fixed 360-byte buffer, which two mirror functions convert to and from
 * TLXE_SCANSYMBOLOGY.
 */
namespace FDecodeurGen.Units {
	using Borland.Delphi;
	using System;
	using System.IO;
	using System.Runtime.CompilerServices;
	using System.Text;
	public sealed partial class FDecodeurGen {
		/// <summary>
		/// Sends each character of ligne, in order, through DCD_ENVOITOUCHE; a null or empty string
		/// sends nothing. The 1-based maxIdx runs up to counter = length + 1, so "AB" gives a call
		/// for 'A' and then one for 'B'.
		/// </summary>
		internal static void DCD_ENVOILIGNE(string ligne) {
			int counter, maxIdx;
			int stop = ligne?.Length ?? 0;
			if (stop > 0) {
				int start = 1;
				counter = stop;
				maxIdx = start;
				if (counter >= maxIdx) {
					counter++;
					do {
						DCD_ENVOITOUCHE(ligne[maxIdx - 1]);
						maxIdx++;
					} while (maxIdx != counter);
				}
			}
		}
		/// <summary>
		/// Stores car in the shared XAscii29, which DCDASCII29LIT reads back unchanged.
		/// </summary>
		public static void DCDASCII29(char car) {
			XAscii29 = car;
		}
		public static char DCDASCII29LIT() {
			char temp = XAscii29;
			return temp;
		}
		/// <summary>
		/// Returns the 9-entry table filled by PSC_DcdEnumDevices, or null when that call reports
		/// false or throws.
		/// </summary>
		internal static int[] PSC_ENUMDEVICES() {
			int[]? temp, Result = default;
			try {
				// Result is still default here, so the copy is skipped and devices starts as nine
				// zeros.
				int[]? previous = Result;
				int[] devices = new int[9];
				if (previous != null) {
					int copyLength;
					if ((copyLength = previous.Length) > 9) {
						copyLength = 9;
					}
					if (copyLength > 0) {
						Array.Copy(previous, devices, copyLength);
					}
				}
				Result = devices;
				if (!PSC_DcdEnumDevices(Result)) {
					Result = null;
				}
				temp = Result;
			}
			catch (Exception ex) {
				object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = exObj;
				temp = null;
				Borland.Delphi.Units.System.fx = null;
			}
			return temp;
		}
		internal static void PSC_DCDSET(int index, int valeur) {
			try {
				PSC_SetParam(index, valeur);
			}
			catch (Exception ex) {
				object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = exObj;
				Borland.Delphi.Units.System.fx = null;
			}
		}
		/// <summary>
		/// Maps the device type to a single-bit mask: Barcode 2, Imager 16, Msr 4, Rfid 8. Any
		/// other type leaves the mask at 0 and returns a zero handle without enumerating.
		/// </summary>
		internal static nint PSC_OUVREDEVICE(TypeDeDevice devicetype) {
			int wTypeDevice, stop, count, index;
			nint Result;
			nint handle = IntPtr.Zero;
			wTypeDevice = 0;
			switch (devicetype) {
				case TypeDeDevice.Barcode:
					wTypeDevice = 2;
					break;
				case TypeDeDevice.Imager:
					wTypeDevice = 16;
					break;
				case TypeDeDevice.Msr:
					wTypeDevice = 4;
					break;
				case TypeDeDevice.Rfid:
					wTypeDevice = 8;
					break;
			}
			if (wTypeDevice > 0) {
				int[]? devices = PSC_ENUMDEVICES();
				if (devices != null) {
					count = devices != null ? devices.Length : 0;
					if (count > 0) {
						int handleIndex = 0;
						int minIdx = 0;
						stop = count - 1;
						index = minIdx;
						if (stop >= index) {
							stop++;
							do {
								// Picks the first entry that has both bit 1 and the type bit set;
								// handleIndex is 1-based, so 0 means none matched. Example:
								// devices {0, 3, 3} with the Barcode mask 2: entry 0 fails, entry
								// 1 has 3&1 = 1 and 3&2 = 2, so handleIndex is 2 and the name
								// opened is "DCD2:".
								if ((devices[index] & 1) == 1 && (devices[index] & wTypeDevice) == wTypeDevice) {
									handleIndex = index + 1;
									break;
								}
								index++;
							} while (index != stop);
						}
						if (handleIndex > 0) {
							try {
								handle = Win32_CreateFile($"DCD{handleIndex}:", 3, 0, IntPtr.Zero, 3, 0, IntPtr.Zero);
								// CreateFile signals failure with -1 (INVALID_HANDLE_VALUE), which
								// is turned into zero so callers only ever test for zero.
								if (handle == (IntPtr) (-1)) {
									handle = IntPtr.Zero;
								}
								else {
									// Parameters 38 and 39 are set to 0 and 13 only after a
									// successful open and before XPSC_DCD wraps the handle; a
									// failed open leaves XPSC_DCD as it was.
									PSC_DCDSET(38, 0);
									PSC_DCDSET(39, 13);
									XPSC_DCD = new PSC_DCDOBJET(handle);
								}
							}
							catch (Exception ex) {
								object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
								Borland.Delphi.Units.System.fx = exObj;
								handle = IntPtr.Zero;
								Borland.Delphi.Units.System.fx = null;
							}
						}
					}
				}
			}
			Result = handle;
			return Result;
		}
		/// <summary>
		/// Builds a working array of 65313 entries (65*1000+313), each tagged with its own position
		/// as index, and has PSC_GetParams fill in the values. On success, only entries whose
		/// valeur is not -1 are kept, in order, in XPSC_DCDPARAMORIG. Example: if only indexes 5
		/// and 40 come back with real values, the snapshot holds two entries, 5 then 40. If the
		/// call fails, the previous snapshot is left untouched.
		/// </summary>
		internal static void PSC_DCDSAUVEPARAM() {
			bool _true = true;
			int i, maxIdx0, maxIdx1;
			int count = 65 * 1000 + 313;
			int kept;
			TPSC_DcdParam[]? param = default;
			try {
				TPSC_DcdParam[]? oldParam = param;
				int size = count;
				if (count < 0) {
					size = 0;
				}
				TPSC_DcdParam[] newParam = new TPSC_DcdParam[size];
				int copyLength;
				if (count > 0 && oldParam != null) {
					if ((copyLength = oldParam.Length) > count) {
						copyLength = count;
					}
					if (copyLength > 0) {
						Array.Copy(oldParam, newParam, copyLength);
					}
				}
				param = newParam;
				int start1 = 0;
				maxIdx1 = count - 1;
				i = start1;
				if (maxIdx1 >= i) {
					maxIdx1++;
					do {
						param[i].index = i;
						i++;
					} while (i != maxIdx1);
				}
				if (PSC_GetParams(param, count) == _true) {
					// The earlier snapshot is copied in first, but slots 0..kept-1 are overwritten
					// below and the trim at the end drops everything past kept, so no old entry
					// survives.
					TPSC_DcdParam[]? oldOrig = XPSC_DCDPARAMORIG;
					int origSize = count;
					if (count < 0) {
						origSize = 0;
					}
					// Sized for every parameter because the number kept is known only after the
					// scan; the copy at the end cuts it down to exactly kept entries.
					TPSC_DcdParam[] newOrig = new TPSC_DcdParam[origSize];
					if (count > 0 && oldOrig != null) {
						if ((copyLength = oldOrig.Length) > count) {
							copyLength = count;
						}
						if (copyLength > 0) {
							Array.Copy(oldOrig, newOrig, copyLength);
						}
					}
					XPSC_DCDPARAMORIG = newOrig;
					kept = 0;
					int start7 = 0;
					maxIdx0 = count - 1;
					i = start7;
					if (maxIdx0 >= i) {
						maxIdx0++;
						do {
							if (param[i].valeur != -1) {
								XPSC_DCDPARAMORIG[kept] = param[i];
								kept++;
							}
							i++;
						} while (i != maxIdx0);
					}
					TPSC_DcdParam[]? fullOrig = XPSC_DCDPARAMORIG;
					int keptSize = kept;
					if (kept < 0) {
						keptSize = 0;
					}
					TPSC_DcdParam[] trimmedOrig = new TPSC_DcdParam[keptSize];
					if (kept > 0 && fullOrig != null) {
						if ((copyLength = fullOrig.Length) > kept) {
							copyLength = kept;
						}
						if (copyLength > 0) {
							Array.Copy(fullOrig, trimmedOrig, copyLength);
						}
					}
					XPSC_DCDPARAMORIG = trimmedOrig;
				}
				// The working array is replaced by an empty one once the snapshot is taken.
				TPSC_DcdParam[]? usedParam = param;
				TPSC_DcdParam[] emptyParam = new TPSC_DcdParam[0];
				if (usedParam != null) {
					int clearLength;
					if ((clearLength = usedParam.Length) > 0) {
						clearLength = 0;
					}
					if (clearLength > 0) {
						Array.Copy(usedParam, emptyParam, clearLength);
					}
				}
				param = emptyParam;
			}
			catch (Exception ex) {
				object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = exObj;
				Borland.Delphi.Units.System.fx = null;
			}
		}
		/// <summary>
		/// Writes each saved (index, valeur) pair back through PSC_DCDSET, in saved order. A null
		/// or empty snapshot does nothing. PSC_DCDSET swallows its own exceptions, so one failing
		/// parameter does not stop the rest. The snapshot is kept, so restore can be repeated.
		/// </summary>
		internal static void PSC_DCDRESTAUREPARAM() {
			try {
				int i, maxIdx;
				int stop = XPSC_DCDPARAMORIG != null ? XPSC_DCDPARAMORIG.Length : 0;
				if (stop > 0) {
					int start = 0;
					maxIdx = stop - 1;
					i = start;
					if (maxIdx >= i) {
						maxIdx++;
						do {
							PSC_DCDSET(XPSC_DCDPARAMORIG[i].index, XPSC_DCDPARAMORIG[i].valeur);
							i++;
						} while (i != maxIdx);
					}
				}
			}
			catch (Exception ex) {
				object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = exObj;
				Borland.Delphi.Units.System.fx = null;
			}
		}
		/// <summary>
		/// Only Barcode is supported (mask 1). The setup class id returned by DATALOGIC_CreateClass
		/// becomes the handle, but only when it is nonzero and DATALOGIC_init returns true.
		/// XDATALOGIC_DCD is replaced only on success.
		/// </summary>
		internal static nint DATALOGIC_OUVREDEVICE(TypeDeDevice devicetype) {
			bool _true = true;
			int wTypeDevice, classe;
			nint Result;
			nint handle = IntPtr.Zero;
			switch (devicetype) {
				case TypeDeDevice.Barcode:
					wTypeDevice = 1;
					break;
				default:
					wTypeDevice = 0;
					break;
			}
			if (wTypeDevice > 0) {
				try {
					classe = DATALOGIC_CreateClass();
					if (classe != 0 && DATALOGIC_init(classe) == _true) {
						handle = (IntPtr) classe;
					}
				}
				catch (Exception ex) {
					object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
					Borland.Delphi.Units.System.fx = exObj;
					Borland.Delphi.Units.System.fx = null;
				}
				if (handle != IntPtr.Zero) {
					XDATALOGIC_DCD = new DATALOGIC_DCDOBJET(handle);
				}
			}
			Result = handle;
			return Result;
		}
		// Fonction qui ouvre la classe de parametrage et qui envoit 0 si plantage
		internal static int DATALOGIC_DCDOUVRECLASSE() {
			int Result;
			try {
				Result = DATALOGIC_SetUp_CreateClass();
			}
			catch (Exception ex) {
				object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = exObj;
				Result = 0;
				Borland.Delphi.Units.System.fx = null;
			}
			return Result;
		}
		// Fonction qui ferme la classe de parametrage
		internal static void DATALOGIC_DCDFERMECLASSE(int Classe) {
			if (Classe != 0) {
				try {
					DATALOGIC_SetUp_DestroyClass(Classe);
				}
				catch (Exception ex) {
					object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
					Borland.Delphi.Units.System.fx = exObj;
					Borland.Delphi.Units.System.fx = null;
				}
			}
		}
		// Fonction qui met un parametre de scanner
		internal static void DATALOGIC_DCDSET(int index, int valeur) {
			int Classe;
			if (index >= 0) {
				if (valeur >= 0) {
					Classe = DATALOGIC_DCDOUVRECLASSE();
					if (Classe != 0) {
						try {
							DATALOGIC_SetParameter(Classe, index, valeur);
						}
						catch (Exception ex) {
							object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
							Borland.Delphi.Units.System.fx = exObj;
							Borland.Delphi.Units.System.fx = null;
						}
						// Runs even when DATALOGIC_SetParameter throws, because the catch above
						// swallows the exception, so the class is always closed once opened.
						DATALOGIC_DCDFERMECLASSE(Classe);
					}
				}
			}
		}
		// Fonction qui met un parametre de scanner
		internal static void DATALOGIC_DCDSETSTRING(int index, string valeur) {
			int pos, i, classe;
			byte[]? desc = default;
			if (index >= 0) {
				classe = DATALOGIC_DCDOUVRECLASSE();
				if (classe != 0) {
					byte[]? previous = desc;
					int count = (valeur?.Length ?? 0) << 1;
					int size = count;
					if (count < 0) {
						size = 0;
					}
					byte[] newDesc = new byte[size];
					if (count > 0 && previous != null) {
						int copyLength;
						if ((copyLength = previous.Length) > count) {
							copyLength = count;
						}
						if (copyLength > 0) {
							Array.Copy(previous, newDesc, copyLength);
						}
					}
					desc = newDesc;
					pos = 0;
					// Encodes each character as two bytes, low byte first, which is UTF-16LE.
					// Example: "A5" becomes 0x41, 0x00, 0x35, 0x00. The length passed to
					// DATALOGIC_SetParameterString is the character count, not the byte count.
					for (i = 0; pos < (valeur?.Length ?? 0); i += 2) {
						pos++;
						desc[i] = (byte) ((int) valeur[pos - 1] & 255);
						desc[i + 1] = (byte) (((int) valeur[pos - 1] & 65280) >> 8);
					}
					try {
						DATALOGIC_SetParameterString(classe, index, desc, (uint) (valeur?.Length ?? 0));
					}
					catch (Exception ex) {
						object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
						Borland.Delphi.Units.System.fx = exObj;
						Borland.Delphi.Units.System.fx = null;
					}
					DATALOGIC_DCDFERMECLASSE(classe);
				}
			}
		}
		// sauver vrai si sauver, pour sauver en flash
		internal static void DATALOGIC_DCDNEWPARAM(bool sauver) {
			bool _true = true;
			// Does nothing unless \Windows\DecodeAPI.Dll is present.
			if (File.Exists("\\Windows\\DecodeAPI.Dll") == _true) {
				try {
					if (sauver == _true) {
						// The two calls differ only in the first argument: 65343 when sauver is
						// true, 65340 otherwise, both with 0.
						DATALOGIC_DecodeSetParam(65343, 0);
					}
					else {
						DATALOGIC_DecodeSetParam(65340, 0);
					}
				}
				catch (Exception ex) {
					object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
					Borland.Delphi.Units.System.fx = exObj;
					Borland.Delphi.Units.System.fx = null;
				}
			}
		}
		internal static void DATALOGIC_DCDSAUVEPARAM() {
			// The snapshot is cleared before anything else, so if the class cannot be opened or
			// the read fails, it stays empty and DATALOGIC_DCDRESTAUREPARAM skips the class work.
			XDATALOGIC_DCDPARAMORIG = "";
			int classe = DATALOGIC_DCDOUVRECLASSE();
			if (classe != 0) {
				uint size;
				byte[]? textBuf = default;
				try {
					// The length is counted in characters. The buffer gets two bytes per character
					// and is decoded as UTF-16, so a size of 1500 gives a 3000-byte buffer and a
					// 1500-character string.
					size = DATALOGIC_GetXMLDescriptionTextLength(classe);
				}
				catch (Exception ex) {
					object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
					Borland.Delphi.Units.System.fx = exObj;
					size = 0u;
					Borland.Delphi.Units.System.fx = null;
				}
				if (size > 0u) {
					byte[]? previous = textBuf;
					uint count = size << 1;
					uint newSize = count;
					if ((int) count < 0) {
						newSize = 0u;
					}
					byte[] newBuf = new byte[(int) newSize];
					if ((int) count > 0 && previous != null) {
						int copyLength;
						if ((copyLength = previous.Length) > (int) count) {
							copyLength = (int) count;
						}
						if (copyLength > 0) {
							Array.Copy(previous, newBuf, copyLength);
						}
					}
					textBuf = newBuf;
					try {
						DATALOGIC_GetXMLDescriptionText(classe, textBuf, size);
					}
					catch (Exception ex) {
						object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
						Borland.Delphi.Units.System.fx = exObj;
						textBuf = null;
						Borland.Delphi.Units.System.fx = null;
					}
					if (textBuf != null) {
						XDATALOGIC_DCDPARAMORIG = Encoding.Unicode.GetString(textBuf, 0, (int) (size << 1));
					}
					textBuf = null;
				}
				DATALOGIC_DCDFERMECLASSE(classe);
			}
			// Called whether or not the description was read.
			DATALOGIC_DCDNEWPARAM(true);
		}
		internal static void DATALOGIC_DCDRESTAUREPARAM() {
			int classe;
			// A restore with an empty snapshot skips the class work, but
			// DATALOGIC_DCDNEWPARAM(false) is still called at the end.
			if (Borland.Delphi.Units.System.ha(XDATALOGIC_DCDPARAMORIG, "") != 0) {
				classe = DATALOGIC_DCDOUVRECLASSE();
				if (classe != 0) {
					try {
						DATALOGIC_SetXMLDescriptionText(classe, XDATALOGIC_DCDPARAMORIG, XDATALOGIC_DCDPARAMORIG != null ? XDATALOGIC_DCDPARAMORIG.Length : 0);
					}
					catch (Exception ex) {
						object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
						Borland.Delphi.Units.System.fx = exObj;
						Borland.Delphi.Units.System.fx = null;
					}
					DATALOGIC_DCDFERMECLASSE(classe);
				}
			}
			DATALOGIC_DCDNEWPARAM(false);
		}
		/// <summary>
		/// Parses the 360-byte LXE buffer. Bytes 0–63 hold the name, 64–103 ten Int32 fields in
		/// machine byte order, 104–231 the prefix and 232–359 the suffix. A null buffer or any
		/// other length gives a record with enregok false.
		/// </summary>
		internal static TLXE_SCANSYMBOLOGY LXE_DCDRENVSCANSYMB(byte[]? ScanBuf) {
			bool skip;
			int i;
			char ch;
			TLXE_SCANSYMBOLOGY Result = default;
			Result.__Initialize__();
			TLXE_SCANSYMBOLOGY ScanDonnees = default;
			ScanDonnees.__Initialize__();
			ScanDonnees.enregok = false;
			if (ScanBuf != null) {
				if ((ScanBuf != null ? ScanBuf.Length : 0) == 360) {
					ScanDonnees.sname[0] = 0;
					skip = false;
					i = 0;
					// Only even offsets are read and each following byte is skipped, so a 64-byte
					// region holds at most 32 characters. Reading stops at the first zero byte.
					// Example: 'C',0,'o',0,'d',0,'e',0,0 yields "Code".
					do {
						if (!skip) {
							ch = (char) ScanBuf[i];
							if (ch == 0) {
								break;
							}
							else {
								ref byte[] nameRef = ref ScanDonnees.sname;
								byte[] source = new byte[256];
								Borland.Delphi.Units.System.hr(ref source, 255, Borland.Delphi.Units.System.hk(ScanDonnees.sname) + Borland.Delphi.Units.System.hj(ch));
								Borland.Delphi.Units.System.hb(ref nameRef, source, 32);
							}
						}
						skip = !skip;
						i++;
					} while (i != 64);
					// The numeric fields and the prefix and suffix are read only when a name was
					// found. A record with an empty name keeps enregok false.
					if (Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hk(ScanDonnees.sname), "") != 0) {
						ScanDonnees.enregok = true;
						ScanDonnees.codenab = BitConverter.ToInt32(ScanBuf, 64);
						ScanDonnees.sminlen = BitConverter.ToInt32(ScanBuf, 68);
						ScanDonnees.smaxlen = BitConverter.ToInt32(ScanBuf, 72);
						ScanDonnees.striplead = BitConverter.ToInt32(ScanBuf, 76);
						ScanDonnees.leadval = BitConverter.ToInt32(ScanBuf, 80);
						ScanDonnees.striprail = BitConverter.ToInt32(ScanBuf, 84);
						ScanDonnees.trailval = BitConverter.ToInt32(ScanBuf, 88);
						ScanDonnees.stripid = BitConverter.ToInt32(ScanBuf, 92);
						ScanDonnees.useprefix = BitConverter.ToInt32(ScanBuf, 96);
						ScanDonnees.usesuffix = BitConverter.ToInt32(ScanBuf, 100);
						ScanDonnees.prefix[0] = 0;
						skip = false;
						i = 104;
						// Same even-byte scan over a 128-byte region, so the prefix and the suffix
						// each allow up to 64 characters.
						do {
							if (!skip) {
								ch = (char) ScanBuf[i];
								if (ch == 0) {
									break;
								}
								else {
									ref byte[] prefixRef = ref ScanDonnees.prefix;
									byte[] source1 = new byte[256];
									Borland.Delphi.Units.System.hr(ref source1, 255, Borland.Delphi.Units.System.hk(ScanDonnees.prefix) + Borland.Delphi.Units.System.hj(ch));
									Borland.Delphi.Units.System.hb(ref prefixRef, source1, 64);
								}
							}
							skip = !skip;
							i++;
						} while (i != 232);
						ScanDonnees.suffix[0] = 0;
						skip = false;
						i = 232;
						do {
							if (!skip) {
								ch = (char) ScanBuf[i];
								if (ch == 0) {
									break;
								}
								else {
									ref byte[] suffixRef = ref ScanDonnees.suffix;
									byte[] source2 = new byte[256];
									Borland.Delphi.Units.System.hr(ref source2, 255, Borland.Delphi.Units.System.hk(ScanDonnees.suffix) + Borland.Delphi.Units.System.hj(ch));
									Borland.Delphi.Units.System.hb(ref suffixRef, source2, 64);
								}
							}
							skip = !skip;
							i++;
						} while (i != 360);
					}
				}
			}
			Result = ScanDonnees;
			Result.dr();
			return Result;
		}
		/// <summary>
		/// Builds the 360-byte buffer that LXE_DCDRENVSCANSYMB parses, writing each character as
		/// its byte followed by a zero. Returns null when enregok is false or the name is empty.
		/// </summary>
		internal static byte[]? LXE_DCDRENVSCANBUF(TLXE_SCANSYMBOLOGY ScanSymb) {
			bool _true = true;
			int i, count, stop, stop1;
			byte[]? Result = default;
			ScanSymb.dr();
			if (ScanSymb.enregok == _true && Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hk(ScanSymb.sname), "") != 0) {
				byte[]? previous = Result;
				byte[] buffer = new byte[360];
				if (previous != null) {
					int copyLength;
					if ((copyLength = previous.Length) > 360) {
						copyLength = 360;
					}
					if (copyLength > 0) {
						Array.Copy(previous, buffer, copyLength);
					}
				}
				Result = buffer;
				i = 0;
				int start = 1;
				// Byte 0 of sname is the character count and bytes 1..n are the characters. The
				// count is read as sbyte, so a value above 127 counts as negative and writes no
				// name.
				count = (sbyte) ScanSymb.sname[0];
				stop = start;
				if (count >= stop) {
					count++;
					do {
						buffer[i] = ScanSymb.sname[stop];
						i++;
						buffer[i] = 0;
						i++;
						stop++;
					} while (stop != count);
				}
				Array.Copy(BitConverter.GetBytes(ScanSymb.codenab), 0, buffer, 64, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.sminlen), 0, buffer, 68, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.smaxlen), 0, buffer, 72, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.striplead), 0, buffer, 76, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.leadval), 0, buffer, 80, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.striprail), 0, buffer, 84, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.trailval), 0, buffer, 88, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.stripid), 0, buffer, 92, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.useprefix), 0, buffer, 96, 4);
				Array.Copy(BitConverter.GetBytes(ScanSymb.usesuffix), 0, buffer, 100, 4);
				if (Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hk(ScanSymb.prefix), "") != 0) {
					// Prefix and suffix are cut to 19 characters, so at most 38 bytes of each
					// 128-byte region are written. The zero bytes after them are the terminator
					// the parser stops at.
					if ((sbyte) ScanSymb.prefix[0] > 19) {
						ScanSymb.prefix[0] = 19;
					}
					i = 104;
					int start1 = 1;
					count = (sbyte) ScanSymb.prefix[0];
					stop = start1;
					if (count >= stop) {
						count++;
						do {
							buffer[i] = ScanSymb.prefix[stop];
							i++;
							buffer[i] = 0;
							i++;
							stop++;
						} while (stop != count);
					}
				}
				if (Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hk(ScanSymb.suffix), "") != 0) {
					if ((sbyte) ScanSymb.suffix[0] > 19) {
						ScanSymb.suffix[0] = 19;
					}
					i = 232;
					int start2 = 1;
					stop = (sbyte) ScanSymb.suffix[0];
					stop1 = start2;
					if (stop >= stop1) {
						stop++;
						do {
							buffer[i] = ScanSymb.suffix[stop1];
							i++;
							buffer[i] = 0;
							i++;
							stop1++;
						} while (stop1 != stop);
					}
				}
			}
			else {
				Result = null;
			}
			return Result;
		}
		/// <summary>
		/// Codes 7 to 11 all map to "UPC/EAN". Codes 0, 13, 15, 17 and any code above 19 give "",
		/// which the callers treat as an unknown symbology.
		/// </summary>
		internal static string LXE_DCDSYMBNOM(char typecode) {
			string Result;
			switch (typecode) {
				case '\x0001':
					Result = "Code39";
					break;
				case '\x0002':
					Result = "Codabar";
					break;
				case '\x0003':
					Result = "Code128";
					break;
				case '\x0004':
					Result = "Discr2of5";
					break;
				case '\x0005':
					Result = "Interlv2of5";
					break;
				case '\x0006':
					Result = "Code93";
					break;
				case '\x0007':
				case '\x0008':
				case '\t':
				case '\n':
				case '\v':
					Result = "UPC/EAN";
					break;
				case '\x000C':
					Result = "Code11";
					break;
				case '\x000E':
					Result = "MSI";
					break;
				case '\x0010':
					Result = "PDF417";
					break;
				case '\x0012':
					Result = "EAN128";
					break;
				case '\x0013':
					Result = "RSS14";
					break;
				case '\x0000':
				default:
					Result = "";
					break;
			}
			return Result;
		}
		/// <summary>
		/// The first call disables every symbology once; the DcdDevalAll flag on XLXE_DCD stops
		/// later calls from repeating this. Without XLXE_DCD, every call disables them all again.
		/// </summary>
		internal static void LXE_DCDPARAM(char typecode, bool Activer, int lgmin, int lgmax) {
			bool _true = true;
			TLXE_SCANSYMBOLOGY TmpScan = default;
			TmpScan.__Initialize__();
			try {
				if (XLXE_DCD != null) {
					if (XLXE_DCD.DcdDevalAll == false) {
						XLXE_DCD.DcdDevalAll = true;
						LXEScannerSymEnable("All", false);
					}
				}
				else {
					LXEScannerSymEnable("All", false);
				}
			}
			catch (Exception ex) {
				object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
				Borland.Delphi.Units.System.fx = exObj;
				Borland.Delphi.Units.System.fx = null;
			}
			ref byte[] nameRef = ref TmpScan.sname;
			byte[] source = new byte[256];
			Borland.Delphi.Units.System.hr(ref source, 255, LXE_DCDSYMBNOM(typecode));
			Borland.Delphi.Units.System.hb(ref nameRef, source, 32);
			// An unknown code leaves the name empty, so nothing further is sent.
			if (Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hk(TmpScan.sname), "") != 0) {
				TmpScan.enregok = true;
				if (Activer == _true) {
					TmpScan.codenab = 1;
					// The UPC/EAN codes ignore lgmin and lgmax and always use 1 to 13. The strip,
					// prefix and suffix fields are all cleared.
					if (typecode == 7 || typecode == 8 || typecode == '\t' || typecode == '\n' || typecode == '\v') {
						TmpScan.sminlen = 1;
						TmpScan.smaxlen = 13;
					}
					else {
						TmpScan.sminlen = lgmin;
						TmpScan.smaxlen = lgmax;
					}
					TmpScan.striplead = 0;
					TmpScan.leadval = 0;
					TmpScan.striprail = 0;
					TmpScan.trailval = 0;
					TmpScan.stripid = 0;
					TmpScan.useprefix = 0;
					TmpScan.usesuffix = 0;
					TmpScan.prefix[0] = 0;
					TmpScan.suffix[0] = 0;
					byte[]? temp = LXE_DCDRENVSCANBUF(TmpScan);
					try {
						LXEScannerSymSetConfig(temp);
					}
					catch (Exception ex) {
						object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
						Borland.Delphi.Units.System.fx = exObj;
						Borland.Delphi.Units.System.fx = null;
					}
					// Code 5 (Interlv2of5) also sends its lengths as scanner parameters 22 and 23,
					// but only when DcdScanTete is 1.
					if (typecode == 5) {
						if (XLXE_DCD != null && XLXE_DCD.DcdScanTete == 1) {
							try {
								LXEScannerSetParam(22, lgmin, 1);
							}
							catch (Exception ex) {
								object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
								Borland.Delphi.Units.System.fx = exObj;
								Borland.Delphi.Units.System.fx = null;
							}
							try {
								LXEScannerSetParam(23, lgmax, 1);
							}
							catch (Exception ex) {
								object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
								Borland.Delphi.Units.System.fx = exObj;
								Borland.Delphi.Units.System.fx = null;
							}
						}
					}
				}
				else {
					// An exception here is not caught and reaches the caller.
					try {
						LXEScannerSymEnable(Borland.Delphi.Units.System.hk(TmpScan.sname), false);
					}
					finally {
					}
				}
			}
		}
		/// <summary>
		/// Returns false when XdeviceType is 65535 or the name is empty. Otherwise it returns
		/// whether HKLM\SOFTWARE\LXE\Scanner\&lt;name&gt; could be opened; the key is closed and
		/// the object freed before returning.
		/// </summary>
		internal static bool LXE_DCDSAUVEEXISTE(string NomSousClef) {
			FBaseDeRegistreMini.MTRegistry reg;
			bool Result;
			if (XdeviceType == 65535) {
				Result = false;
			}
			else if (Borland.Delphi.Units.System.ha(NomSousClef, "") != 0) {
				reg = new FBaseDeRegistreMini.MTRegistry() {
					RootKey = FBaseDeRegistreMini.MTRegRootKey.XHKLM
				};
				Result = reg.OpenKey($"SOFTWARE\\LXE\\Scanner\\{NomSousClef}", false);
				reg.CloseKey();
				reg.Free();
			}
			else {
				Result = false;
			}
			return Result;
		}
		// Sauve la configuration de chaque symbologie connue (LXE_DCDSYMBNOM) dans
		// XLXE_DCDPARAMORIG, que LXE_DCDRESTAUREPARAM renvoie au lecteur. Les codes UPC/EAN 7 à 11
		// partagent un seul nom, sauvé une fois. Comme pour LXEScannerSetWindow, seul un retour 1
		// compte comme réussi.
		internal static void LXE_DCDSAUVEPARAM() {
			int i, n, ret;
			byte[]? temp;
			TLXE_SCANSYMBOLOGY TmpScan;
			// Room for all 19 codes; the array is cut to the n records actually kept at the end.
			TLXE_SCANSYMBOLOGY[] sauve = new TLXE_SCANSYMBOLOGY[19];
			n = 0;
			for (i = 1; i <= 19; i++) {
				if (i >= 8 && i <= 11) {
					continue;
				}
				TmpScan = default;
				TmpScan.__Initialize__();
				ref byte[] nameRef = ref TmpScan.sname;
				byte[] source = new byte[256];
				Borland.Delphi.Units.System.hr(ref source, 255, LXE_DCDSYMBNOM((char) i));
				Borland.Delphi.Units.System.hb(ref nameRef, source, 32);
				TmpScan.enregok = true;
				// The query buffer carries only the name. Codes with no name (13, 15, 17) get a
				// null buffer and are skipped without asking the scanner.
				temp = LXE_DCDRENVSCANBUF(TmpScan);
				if (temp != null) {
					try {
						ret = LXEScannerSymGetConfig(temp);
					}
					catch (Exception ex) {
						object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
						Borland.Delphi.Units.System.fx = exObj;
						ret = 0;
						Borland.Delphi.Units.System.fx = null;
					}
					if (ret == 1) {
						TmpScan = LXE_DCDRENVSCANSYMB(temp);
						// A reply whose name area is empty parses with enregok false and is
						// dropped.
						if (TmpScan.enregok) {
							sauve[n] = TmpScan;
							n++;
						}
					}
				}
			}
			Array.Resize(ref sauve, n);
			XLXE_DCDPARAMORIG = sauve;
		}
		/// <summary>
		/// Replays every saved record. A record named "All" goes through LXEScannerSymEnable, on
		/// when codenab is 1. Any other record goes through LXEScannerSymSetConfig.
		/// </summary>
		internal static void LXE_DCDRESTAUREPARAM() {
			bool _true = true;
			int i, maxIdx, stop;
			byte[]? temp;
			TLXE_SCANSYMBOLOGY TmpScan = default;
			TmpScan.__Initialize__();
			stop = XLXE_DCDPARAMORIG != null ? XLXE_DCDPARAMORIG.Length : 0;
			if (stop > 0) {
				int start = 0;
				maxIdx = stop - 1;
				i = start;
				if (maxIdx >= i) {
					maxIdx++;
					do {
						TmpScan = XLXE_DCDPARAMORIG[i];
						TmpScan.dr();
						// Built before the Interlv2of5 clamping below, so LXEScannerSymSetConfig
						// gets the saved lengths as they are, and only parameters 22 and 23 see
						// the clamped ones.
						temp = LXE_DCDRENVSCANBUF(TmpScan);
						if (TmpScan.enregok == _true) {
							if (Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hk(TmpScan.sname), "All") == 0) {
								try {
									if (TmpScan.codenab == 1) {
										LXEScannerSymEnable("All", true);
									}
									else {
										LXEScannerSymEnable("All", false);
									}
								}
								catch (Exception ex) {
									object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
									Borland.Delphi.Units.System.fx = exObj;
									Borland.Delphi.Units.System.fx = null;
								}
							}
							else {
								try {
									LXEScannerSymSetConfig(temp);
								}
								catch (Exception ex) {
									object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
									Borland.Delphi.Units.System.fx = exObj;
									Borland.Delphi.Units.System.fx = null;
								}
								if (Borland.Delphi.Units.System.ha(Borland.Delphi.Units.System.hk(TmpScan.sname), "Interlv2of5") == 0) {
									// Clamps to [1, DCDLGCODEMAX(5)] and then forces max ≥ min.
									// Example: a saved min 0 and max 50, with a limit of 30, send
									// 1 and 30.
									if (TmpScan.sminlen < 1) {
										TmpScan.sminlen = 1;
									}
									if (TmpScan.smaxlen > DCDLGCODEMAX('\x0005')) {
										TmpScan.smaxlen = DCDLGCODEMAX('\x0005');
									}
									if (TmpScan.smaxlen < TmpScan.sminlen) {
										TmpScan.smaxlen = TmpScan.sminlen;
									}
									if (XLXE_DCD != null && XLXE_DCD.DcdScanTete == 1) {
										try {
											LXEScannerSetParam(22, TmpScan.sminlen, 1);
										}
										catch (Exception ex) {
											object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
											Borland.Delphi.Units.System.fx = exObj;
											Borland.Delphi.Units.System.fx = null;
										}
										try {
											LXEScannerSetParam(23, TmpScan.smaxlen, 1);
										}
										catch (Exception ex) {
											object exObj = ex is RuntimeWrappedException ? ((RuntimeWrappedException) ex).WrappedException : ex;
											Borland.Delphi.Units.System.fx = exObj;
											Borland.Delphi.Units.System.fx = null;
										}
									}
								}
							}
						}
						i++;
					} while (i != maxIdx);
				}
			}
			// The snapshot is then replaced by an empty array, so a second restore does nothing
			// until LXE_DCDSAUVEPARAM runs again.
			int newLength = 0;
			TLXE_SCANSYMBOLOGY[]? oldParams = XLXE_DCDPARAMORIG;
			int size = newLength;
			if (newLength < 0) {
				size = 0;
			}
			TLXE_SCANSYMBOLOGY[] newParams = new TLXE_SCANSYMBOLOGY[size];
			if (newLength > 0) {
				int copyLength = 0;
				if (oldParams != null) {
					if ((copyLength = oldParams.Length) > newLength) {
						copyLength = newLength;
					}
					if (copyLength > 0) {
						Array.Copy(oldParams, newParams, copyLength);
					}
				}
				if (copyLength < newLength) {
					do {
						newParams[copyLength].__Initialize__();
						copyLength++;
					} while (copyLength < newLength);
				}
			}
			XLXE_DCDPARAMORIG = newParams;
		}
	}
}
