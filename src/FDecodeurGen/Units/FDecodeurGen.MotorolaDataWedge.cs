/*
 * Controls a barcode scanner through two interfaces: a COM object located by ProgID, whose status
 * can be read and which can be started or stopped, and a handle-based scanner API driven by raw
 * byte buffers. Each buffer comes from MOTOROLA_INITSTRUCTZERO, which zeroes it and writes its
 * total length at offset 0 and 8 at offset 4. Callers then set fields with AFFECTEUINT32BYTES,
 * pass the buffer to a MOTOROLA_SCAN_* call that returns zero on success, and read fields back
 * with BYTESTOUINT32. Failures are caught everywhere and show up as return codes, false, zeros or
 * empty arrays rather than exceptions.
 */
using Borland.Delphi;
using Borland.Delphi.Units;




namespace FDecodeurGen.Units {


public sealed partial class FDecodeurGen {


	/// <summary>
	/// Finds the Type.GetTypeFromProgID(String, Boolean) overload by scanning the public methods of
	/// System.Type and comparing the start of each method's ToString text, then invokes it
	/// statically with throwOnError set to true. Any exception, including one for an unknown
	/// ProgID, is caught, so the caller sees null for every kind of failure. An empty ProgID
	/// returns null without any lookup.
	/// </summary>
	internal static System.Type XGetTypeFromProgID( /* String */ string ProgID) {
		System.Type result = null;
		System.Type ClasseType = default(System.Type);
		System.Reflection.MethodInfo MethodeInfo = null;
		System.Reflection.MethodInfo[] MethodeInfoList = default(System.Reflection.MethodInfo[]);
		int i = 0;
		int j = 0;
		int Fin = 0;
		object[] XParams = default(object[]);
		System.Exception TryEx = default(System.Exception);
		System.Type TempType = default(System.Type);
		if (System.String.Compare(ProgID, "") != 0) {
			result = null;
			try {
				ClasseType = typeof(System.Object).Assembly.GetType("System.Type");
			} catch (System.Exception __Ex) {
				// Each catch in this file unwraps a RuntimeWrappedException to its inner object
				// and stores the result in TryEx; that local is never returned, so a failure shows
				// only through the method's result.
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
				ClasseType = null;
			}
			if (ClasseType != null) {
				MethodeInfoList = ClasseType.GetMethods();
				if (MethodeInfoList != null) i = MethodeInfoList.Length; else i = 0;
				if (i > 0) {
					MethodeInfo = null;
					j = 0;
					// Fin is set to the last index and then incremented, so the do-while visits
					// every index once; with 3 methods, Fin becomes 3 and j takes 0, 1, 2,
					// stopping early at the first match.
					Fin = i - 1;
					if (Fin >= j) {
						Fin++;
						do {
							// The prefix excludes the one-argument overload, whose text ends after
							// System.String, and the server overload, whose second parameter is a
							// String rather than a Boolean.
							if (MethodeInfoList[j].ToString().StartsWith("System.Type GetTypeFromProgID(System.String, Boolean)")) {
								MethodeInfo = MethodeInfoList[j];
								break;
							}
							j++;
						} while (j != Fin);
					}
					if (MethodeInfo != null) {
						object NewResult = default(object);
						XParams = new object[2];
						XParams[0] = ProgID;
						// With throwOnError true, an unregistered ProgID raises inside Invoke
						// (arriving as a TargetInvocationException), and the catch below turns it
						// into null.
						XParams[1] = (bool)true;
						try {
							NewResult = MethodeInfo.Invoke(null, XParams);
						} catch (System.Exception __Ex) {
							System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
							TryEx = E;
							NewResult = null;
						}
						if (NewResult != null) {
							try {
								TempType = NewResult as System.Type;
							} catch (System.Exception __Ex) {
								System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
								TryEx = E;
								TempType = null;
							}
							result = TempType;
						}
					}
				}
			}
		}
		return result;
	}








	/// <summary>
	/// Locates Marshal.ReleaseComObject(Object) by name through reflection, in the same way as
	/// XGetTypeFromProgID, and invokes it on the given object. A null argument returns true at once
	/// because there is nothing to release. Otherwise the result starts as false and becomes true
	/// only when the call returns.
	/// </summary>
	internal static bool XMarshalReleaseComObject( /* TObject */ object ComObjet) {
		bool result = true;
		System.Type ClasseType = default(System.Type);
		System.Reflection.MethodInfo MethodeInfo = null;
		System.Reflection.MethodInfo[] MethodeInfoList = default(System.Reflection.MethodInfo[]);
		int i = 0;
		int j = 0;
		int Fin = 0;
		object[] XParams = default(object[]);
		System.Exception TryEx = default(System.Exception);
		if (ComObjet != null) {
			result = false;
			try {
				ClasseType = System.Reflection.Assembly.GetExecutingAssembly().GetType("System.Runtime.InteropServices.Marshal");
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
				ClasseType = null;
			}
			if (ClasseType != null) {
				MethodeInfoList = ClasseType.GetMethods();
				if (MethodeInfoList != null) i = MethodeInfoList.Length; else i = 0;
				if (i > 0) {
					MethodeInfo = null;
					j = 0;
					Fin = i - 1;
					if (Fin >= j) {
						Fin++;
						do {
							if (MethodeInfoList[j].ToString().StartsWith("Int32 ReleaseComObject(System.Object)")) {
								MethodeInfo = MethodeInfoList[j];
								break;
							}
							j++;
						} while (j != Fin);
					}
					if (MethodeInfo != null) {
						object TmpResult = default(object);
						XParams = new object[1];
						XParams[0] = ComObjet;
						try {
							TmpResult = MethodeInfo.Invoke(null, XParams);
						} catch (System.Exception __Ex) {
							System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
							TryEx = E;
							TmpResult = null;
						}
						// ReleaseComObject returns a boxed Int32, which is non-null after any
						// normal return, so a completed call yields true whatever the remaining
						// reference count is.
						if (TmpResult != null) result = true;
					}
				}
			}
		}
		return result;
	}








	/// <summary>
	/// Creates a new COM instance from the ProgID on every call and releases it before returning,
	/// so no object or state is kept between calls. Mode 0 returns get_status as is, while modes 1
	/// and 2 return 1 or 0 from Start or Stop. It returns -2 when the ProgID does not resolve to a
	/// type. It returns -1 for a mode above 2, a failed creation, an object that lacks
	/// IMotorolaDatawedge, or a call that throws.
	/// </summary>
	internal static /* Longint */ int MOTOROLA_DATAWEDGECTRL( /* Byte */ byte Mode) {
		int result = -1;
		System.Type ClasseType = default(System.Type);
		object ClasseObjet = null;
		IMotorolaDatawedge IdelphiAccessoire = default(IMotorolaDatawedge);
		System.Exception TryEx = default(System.Exception);
		if (Mode <= 2) {
			ClasseType = FDecodeurGen.XGetTypeFromProgID("DataWedge.API");
			if (ClasseType != null) {
				try {
					ClasseObjet = System.Activator.CreateInstance(ClasseType);
				} catch (System.Exception __Ex) {
					System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
					TryEx = E;
					ClasseObjet = null;
				}
				if (ClasseObjet != null) {
					try {
						// The `as` cast yields null instead of throwing when the interface is
						// missing; the result then stays -1, but the instance is still released
						// below.
						IdelphiAccessoire = ClasseObjet as IMotorolaDatawedge;
					} catch (System.Exception __Ex) {
						System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
						TryEx = E;
						IdelphiAccessoire = null;
					}
					if (IdelphiAccessoire != null) {
						try {
							switch (Mode) {
								case 0: /* verification */
									result = IdelphiAccessoire.get_status();
									break;
								case 1: /* demarrage */
									if (IdelphiAccessoire.Start() == true)
										result = 1;
									else
										result = 0;
									break;
								case 2: /* arret */
									if (IdelphiAccessoire.Stop() == true)
										result = 1;
									else
										result = 0;
									break;
							}
						} catch (System.Exception __Ex) {
							System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
							TryEx = E;
							result = -1;
						}
					}
					// Release runs whenever an instance was created, whether or not the cast or
					// the call succeeded.
					FDecodeurGen.XMarshalReleaseComObject(ClasseObjet);
				}
			} else
				result = -2;
		}
		return result;
	}








	/// <summary>
	/// Only a status greater than zero counts as active, so the error codes -1 and -2 and a status
	/// of 0 all give false.
	/// </summary>
	internal static bool MOTOROLA_DATAWEDGEACTIF() {
		bool result = default(bool);
		int i = 0;
		i = FDecodeurGen.MOTOROLA_DATAWEDGECTRL(0);
		if (i > 0)
			result = true;
		else
			result = false;
		return result;
	}








	/// <summary>
	/// The 1/0/-1/-2 outcome of the start request is discarded, so callers cannot tell whether it
	/// worked.
	/// </summary>
	internal static void MOTOROLA_DATAWEDGESTART() {
		FDecodeurGen.MOTOROLA_DATAWEDGECTRL(1);
	}








	/// <summary>
	/// As with the start wrapper, the outcome of the stop request is discarded.
	/// </summary>
	internal static void MOTOROLA_DATAWEDGESTOP() {
		FDecodeurGen.MOTOROLA_DATAWEDGECTRL(2);
	}








	/// <summary>
	/// Always returns a new 4-byte array, which stays all zero on failure. RetOk is true only when
	/// BitConverter's output fit in 4 bytes and was copied. Bytes follow BitConverter's machine
	/// order; on a little-endian machine 0x01020304 gives 04 03 02 01.
	/// </summary>
	internal static /* TArray */ byte[] UINT32TOBYTES4( /* Longword */ uint valeur, ref /* Boolean */ bool RetOk) {
		byte[] result = null;
		byte[] tmp = null;
		byte[] infos = null;
		int b = 0;
		int tmpNb = 0;
		System.Exception TryEx = default(System.Exception);
		RetOk = false;
		infos = new byte[4];
		b = 0;
		do {
			infos[b] = 0;
			b++;
		} while (b != 4);
		try {
			tmp = System.BitConverter.GetBytes(valeur);
			if (tmp != null) tmpNb = tmp.Length; else tmpNb = 0;
			if (tmpNb > 0)
			if (tmpNb <= 4)
			try {
				System.Buffer.BlockCopy(tmp, 0 , infos, 0, tmpNb);
				RetOk = true;
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
		} catch (System.Exception __Ex) {
			System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
			TryEx = E;
		}
		result = infos;
		return result;
	}








	/// <summary>
	/// Reads the uint at Offset in BitConverter's machine order. It requires a non-null array,
	/// Offset &gt;= 0 and Offset + 4 &lt;= length; an 8-byte array therefore allows offsets 0 to 4.
	/// Otherwise it returns 0 with RetOk false, and because 0 is also a valid stored value, only
	/// RetOk tells the two apart.
	/// </summary>
	internal static /* Longword */ uint BYTESTOUINT32( /* TArray */ byte[] Infos, /* Longint */ int Offset, ref /* Boolean */ bool RetOk) {
		uint result = default(uint);
		uint valeur = 0;
		System.Exception TryEx = default(System.Exception);
		RetOk = false;
		valeur = 0;
		if (Infos != null)
		if (Offset >= 0) {
			int Longueur = 0;
			if (Infos != null) Longueur = Infos.Length;
			if (Offset + 4 <= Longueur) {
				try {
					valeur = System.BitConverter.ToUInt32(Infos, Offset);
					RetOk = true;
				} catch (System.Exception __Ex) {
					System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
					TryEx = E;
					valeur = 0;
				}
			}
		}
		result = valeur;
		return result;
	}








	/// <summary>
	/// Writes the uint into the existing array at Offset, changing its contents in place; the ref
	/// parameter itself is never reassigned. The bounds rule is the same as in BYTESTOUINT32, and
	/// out-of-range requests return false with the array unchanged. Callers in this file ignore the
	/// returned flag.
	/// </summary>
	internal static bool AFFECTEUINT32BYTES(ref /* TArray */ byte[] infos, /* Longword */ uint valeur, /* Longint */ int Offset) {
		bool result = false;
		bool RetOk = default(bool);
		byte[] tmp = null;
		System.Exception TryEx = default(System.Exception);
		result = false;
		if (infos != null)
		if (Offset >= 0) {
			int Longueur = 0;
			if (infos != null) Longueur = infos.Length;
			int Fin = Offset + 4;
			if (Fin <= Longueur) {
				tmp = FDecodeurGen.UINT32TOBYTES4(valeur, ref RetOk);
				if (RetOk == true)
				if (tmp != null)
				if (tmp.Length == 4) {
					try {
						System.Buffer.BlockCopy(tmp, 0 , infos, Offset, 4);
						result = true;
					} catch (System.Exception __Ex) {
						System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
						TryEx = E;
					}
				}
			}
		}
		return result;
	}








	/// <summary>
	/// Allocates NbOctets + 8 zeroed bytes, stores that total as a uint at offset 0 and the value 8
	/// at offset 4. For example, 124 gives a 132-byte array with 132 in bytes 0 to 3 and 8 in bytes
	/// 4 to 7. Every scanner buffer in this file starts here, so its sizes are always the requested
	/// count plus 8.
	/// </summary>
	internal static /* TStructOK0 */ byte[] MOTOROLA_INITSTRUCTZERO( /* Longword */ uint NbOctets) {
		byte[] result = null;
		uint Taille = 0;
		byte[] SpeedData = null;
		uint i = 0;
		uint Fin = 0;
		NbOctets = NbOctets + 8;
		Taille = NbOctets;
		if ((int)NbOctets < 0) Taille = 0;
		SpeedData = new byte[(int)Taille];
		Fin = NbOctets - 1;
		i = 0;
		if (Fin >= i) {
			Fin++;
			do {
				SpeedData[(int)i] = 0;
				i++;
			} while (i != Fin);
		}
		FDecodeurGen.AFFECTEUINT32BYTES(ref SpeedData, NbOctets, 0);
		FDecodeurGen.AFFECTEUINT32BYTES(ref SpeedData, 8, 4);
		result = SpeedData;
		return result;
	}








	/// <summary>
	/// Reads the reader parameters into a 132-byte buffer and changes nothing unless the read
	/// returns zero and the uint at offset 8 is 2. The target at offset 12 is 4 when Actif is true
	/// and 0 otherwise. When Actif is true, the target at offset 24 is the beam timeout.
	/// SetReaderParams runs only if a target differs from what was read, and the result is true
	/// only for Actif true with no failure. A call with Actif false therefore returns false even
	/// after a successful write.
	/// </summary>
	internal static bool MOTOROLA_PRESENTATIONACTIF( /* Longint */ System.IntPtr hscanner, /* Boolean */ bool Actif, /* Longword */ uint TimeOutBeam) {
		bool result = true;
		uint rrr = 0;
		uint tmp = 0;
		uint OldActif = 0;
		bool a = default(bool);
		byte[] DonneeScan = null;
		uint ValPreview = 0;
		bool ErrUint = default(bool);
		System.Exception TryEx = default(System.Exception);
		result = false;
		// Timeouts under 1000 are raised to 1000; for example, 500 becomes 1000, while 4000 is
		// kept.
		if (TimeOutBeam < 1000) TimeOutBeam = 1000;
		if (hscanner != (System.IntPtr)0) {
			a = false;
			DonneeScan = FDecodeurGen.MOTOROLA_INITSTRUCTZERO(124);
			// Offset 8 is cleared to 0 before the read, replacing the 8 that
			// MOTOROLA_INITSTRUCTZERO wrote there; the check below then looks at the value the
			// read put back.
			FDecodeurGen.AFFECTEUINT32BYTES(ref DonneeScan, 0, 8);
			try {
				if (FDecodeurGen.MOTOROLA_SCAN_GetReaderParams(hscanner, DonneeScan) == 0)
					a = true;
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
			if (a == true) {
				ValPreview = FDecodeurGen.BYTESTOUINT32(DonneeScan, 8, ref ErrUint);
				if ((ErrUint == true) && (ValPreview == 2)) {
					if (Actif == true)
						result = true;
					a = false;
					if (Actif == true)
					rrr = 4;
					else
					rrr = 0;
					tmp = FDecodeurGen.BYTESTOUINT32(DonneeScan, 12, ref ErrUint);
					if (ErrUint == true) {
						// The buffer is marked dirty only for fields that actually change, so when
						// the settings already match, no write is made and the result stays true.
						if (rrr != tmp) {
							a = true;
							FDecodeurGen.AFFECTEUINT32BYTES(ref DonneeScan, rrr, 12);
						}
						if (Actif == true) {
							OldActif = FDecodeurGen.BYTESTOUINT32(DonneeScan, 24, ref ErrUint);
							if (ErrUint == true) {
								if (OldActif != TimeOutBeam) {
									a = true;
									FDecodeurGen.AFFECTEUINT32BYTES(ref DonneeScan, TimeOutBeam, 24);
								}
							} else {
								a = false;
								result = false;
							}
						}
						if (a == true) {
							try {
								if (FDecodeurGen.MOTOROLA_SCAN_SetReaderParams(hscanner, DonneeScan) != 0)
									result = false;
							} catch (System.Exception __Ex) {
								System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
								TryEx = E;
								result = false;
							}
						}
					} else
						result = false;
				}
			}
		}
		return result;
	}








	/// <summary>
	/// Starts one scan request. It flushes the scanner and turns the soft trigger off, then, if the
	/// timeout is positive, turns the trigger back on and optionally enables presentation mode. It
	/// finally posts ReadLabelMsg with the window handle. RequestID receives the returned id only
	/// on a zero result, and ModePresentation is both input and output.
	/// </summary>
	internal static void MOTOROLA_ACTIVELECTURE( /* Longint */ System.IntPtr hscanner, /* Longint */ System.IntPtr BufferAdresse, /* Longint */ System.IntPtr HwndFen, /* Longint */ int Timeout, ref /* Longword */ uint RequestID, ref /* Boolean */ bool ModePresentation) {
		// RequestID is cleared first so that it stays 0 on an early exit or a failed request.
		RequestID = 0;
		bool bData = default(bool);
		uint RetrigID = default(uint);
		System.Exception TryEx = default(System.Exception);
		if (hscanner != (System.IntPtr)0)
		if (BufferAdresse != (System.IntPtr)0) {
			// Clamps the timeout: a negative value becomes 0, and a positive one goes into 500 to
			// 10000. For example, 200 becomes 500, 15000 becomes 10000, and 0 stays 0.
			if (Timeout < 0) Timeout = 0;
			if (Timeout > 0) {
				if (Timeout < 500) Timeout = 500;
				if (Timeout > 10000) Timeout = 10000;
			}
			try {
				FDecodeurGen.MOTOROLA_SCAN_Flush(hscanner);
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
			bData = false;
			try {
				FDecodeurGen.MOTOROLA_SCAN_SetSoftTrigger(hscanner, ref bData);
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
				// If switching the trigger off throws, Timeout is forced to 4000, so the
				// trigger-on branch runs even when the caller passed 0.
				Timeout = 4000;
			}
			if (Timeout > 0) {
				bData = true;
				// ModePresentation stays true only if the caller asked for it and
				// MOTOROLA_PRESENTATIONACTIF succeeded; a zero timeout forces it to false at the
				// else branch.
				if (ModePresentation == true)
				ModePresentation = FDecodeurGen.MOTOROLA_PRESENTATIONACTIF(hscanner, true, (uint)Timeout);
				try {
					FDecodeurGen.MOTOROLA_SCAN_SetSoftTrigger(hscanner, ref bData);
				} catch (System.Exception __Ex) {
					System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
					TryEx = E;
				}
			} else
				ModePresentation = false;
			try {
				if (ModePresentation == false) {
					if (FDecodeurGen.MOTOROLA_SCAN_ReadLabelMsg(hscanner, BufferAdresse, HwndFen, 1025, Timeout, ref RetrigID) == 0)
						RequestID = RetrigID;
				} else {
					// In presentation mode the read is posted with timeout 0, and the caller's
					// timeout goes into the reader parameters as the beam timeout instead.
					if (FDecodeurGen.MOTOROLA_SCAN_ReadLabelMsg(hscanner, BufferAdresse, HwndFen, 1025, 0, ref RetrigID) == 0)
						RequestID = RetrigID;
				}
			}
			catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
		}
	}








	/// <summary>
	/// Parses a decode result buffer. It needs more than 148 bytes and a status of 0 at offset 24,
	/// then takes the character count at 16, the text offset at 12 and the code id at 32. An id
	/// below 48, or text that decodes to nothing, yields id 0 and false. DcdStatus keeps 1234 when
	/// the buffer is null or too short, and keeps the status read when that status is nonzero.
	/// </summary>
	internal static bool MOTOROLA_LITCODE( /* TArray */ byte[] DcdScanBytes, ref /* Longword */ uint DcdStatus, ref /* Longword */ uint DcdCodeIdInfo, ref /* Uni String */ string DcdCabLuInfo) {
		bool result = default(bool);
		uint Offset2 = 0;
		uint nb2 = 0;
		uint nb = 0;
		result = false;
		DcdCodeIdInfo = 0;
		DcdCabLuInfo = "";
		DcdStatus = 1234;
		if (DcdScanBytes != null) {
			nb = (uint)((DcdScanBytes != null) ? DcdScanBytes.Length : (System.Int32)0);
			if (nb > 148) {
				DcdStatus = System.BitConverter.ToUInt32(DcdScanBytes, 24);
				if (DcdStatus == 0) {
					nb2 = System.BitConverter.ToUInt32(DcdScanBytes, 16);
					if (nb2 > 0) {
						Offset2 = System.BitConverter.ToUInt32(DcdScanBytes, 12);
						// The count is in UTF-16 characters, so the byte length is nb2 * 2. For
						// example, offset 200 and 10 characters require at least 221 bytes and
						// decode bytes 200 to 219.
						if (nb >= Offset2 + 1 + ((nb2) << (1))) {
							DcdCodeIdInfo = System.BitConverter.ToUInt32(DcdScanBytes, 32);
							if (DcdCodeIdInfo < 48)
							DcdCodeIdInfo = 0;
							else {
								// Encoding.Unicode decodes little-endian UTF-16.
								DcdCabLuInfo = System.Text.Encoding.Unicode.GetString(DcdScanBytes,
								(int)Offset2, (int)((nb2) << (1)));
								if (System.String.Compare(DcdCabLuInfo, "") == 0)
								DcdCodeIdInfo = 0;
							}
						}
					}
				}
			}
		}
		if (DcdCodeIdInfo == 0)
			result = false;
		else
			result = true;
		return result;
	}








	/// <summary>
	/// Reads the scan parameters into a 3744-byte buffer (3736 + 8). Only when that read returns 0
	/// does it write 200 or 0 at offset 20 and send the buffer back. Failures are swallowed, and
	/// the caller gets no result.
	/// </summary>
	internal static void MOTOROLA_BEEPERACTIF( /* Longint */ System.IntPtr hscanner, /* Boolean */ bool Actif) {
		if (hscanner != (System.IntPtr)0) {
			bool a = false;
			uint fff = 0;
			byte[] DonneeScan = FDecodeurGen.MOTOROLA_INITSTRUCTZERO(3736);
			System.Exception TryEx = default(System.Exception);
			try {
				if (FDecodeurGen.MOTOROLA_SCAN_GetScanParameters(hscanner, DonneeScan) == 0)
					a = true;
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
			if (a == true) {
				if (Actif == true)
					fff = 200;
				else
					fff = 0;
				FDecodeurGen.AFFECTEUINT32BYTES(ref DonneeScan, fff, 20);
				try {
					FDecodeurGen.MOTOROLA_SCAN_SetScanParameters(hscanner, DonneeScan);
				} catch (System.Exception __Ex) {
					System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
					TryEx = E;
				}
			}
		}
	}








	/// <summary>
	/// Fills a 140-byte buffer with either the enabled or the supported decoder list, depending on
	/// Actifs. Nb first holds the call's return code; on 0 it is reused for the byte count at
	/// offset 8, and that many bytes are copied from offset 12. It returns an empty array when the
	/// handle is zero, the call fails, or the count is 0.
	/// </summary>
	internal static /* TArray */ byte[] MOTOROLA_LISTEDECODEURS( /* Longint */ System.IntPtr hscanner, /* Boolean */ bool Actifs) {
		byte[] result = null;
		byte[] RetourDonneeBrut = null;
		byte[] scaninfos  = null;
		uint Nb = 0;
		uint Taille = 0;
		bool RetOk = default(bool);
		System.Exception TryEx = default(System.Exception);
		RetourDonneeBrut = new byte[0];
		if (hscanner != (System.IntPtr)0) {
			scaninfos = FDecodeurGen.MOTOROLA_INITSTRUCTZERO(132);
			try {
				if ((Actifs == true))
					Nb = FDecodeurGen.MOTOROLA_SCAN_GetEnabledDecoders(hscanner, scaninfos);
				else
					Nb = FDecodeurGen.MOTOROLA_SCAN_GetSupportedDecoders(hscanner, scaninfos);
				if (Nb == 0) {
					Nb = FDecodeurGen.BYTESTOUINT32(scaninfos, 8, ref RetOk);
					if (Nb > 0) {
						Taille = Nb;
						if ((int)Nb < 0) Taille = 0;
						RetourDonneeBrut = new byte[(int)Taille];
						System.Buffer.BlockCopy(scaninfos, 12 , RetourDonneeBrut, 0, (int)Nb);
					}
				}
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
		}
		result = RetourDonneeBrut;
		return result;
	}








	/// <summary>
	/// Builds the same 140-byte layout that MOTOROLA_LISTEDECODEURS reads. Offset 4 is overwritten
	/// with 140 (offset 0 already holds 140), offset 8 gets the list length, and the list bytes go
	/// from offset 12. A null list sends a count of 0 and copies nothing.
	/// </summary>
	internal static void MOTOROLA_LISTEDECODEURSACTIVE( /* Longint */ System.IntPtr hscanner, /* TArray */ byte[] ListeDecodeurs) {
		if (hscanner != (System.IntPtr)0) {
			int Nb = 0;
			System.Exception TryEx = default(System.Exception);
			if (ListeDecodeurs == null)
			Nb = 0;
			else
			Nb = (ListeDecodeurs != null) ? ListeDecodeurs.Length : (System.Int32)0;
			byte[] scaninfos = FDecodeurGen.MOTOROLA_INITSTRUCTZERO(132);
			FDecodeurGen.AFFECTEUINT32BYTES(ref scaninfos, 140, 4);
			FDecodeurGen.AFFECTEUINT32BYTES(ref scaninfos, (uint)(Nb), 8);
			try {
				if (Nb > 0)
				System.Buffer.BlockCopy(ListeDecodeurs, 0, scaninfos, 12, Nb);
				FDecodeurGen.MOTOROLA_SCAN_SetEnabledDecoders(hscanner, scaninfos);
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
		}
	}








	/// <summary>
	/// Asks for one decoder's parameters, identified by the two-byte array {UnDecodeur, 0}, into a
	/// 100-byte buffer. On a zero return it takes the uint at 12 as LgMin, the uint at 16 as LgMax,
	/// and bytes 20 to 99 as the 80-byte specific block. The outputs are reset first, so a failure
	/// leaves 0, 0 and an empty array.
	/// </summary>
	internal static bool MOTOROLA_DECODEURPARAMS_LIT( /* Longint */ System.IntPtr hscanner, /* Byte */ byte UnDecodeur, ref /* Longword */ uint LgMin, ref /* Longword */ uint LgMax, ref /* TStructOK0 */ byte[] DecodeurSpecifique) {
		bool result = default(bool);
		byte[] NewDev = null;
		bool TroueNoir = default(bool);
		byte[] scaninfos = null;
		System.Exception TryEx = default(System.Exception);
		LgMin = 0;
		LgMax = 0;
		DecodeurSpecifique = new byte[0];
		result = false;
		if (hscanner != (System.IntPtr)0) {
			NewDev = new byte[2];
			NewDev[0] = UnDecodeur;
			NewDev[1] = 0;
			scaninfos = FDecodeurGen.MOTOROLA_INITSTRUCTZERO(92);
			try {
				if (FDecodeurGen.MOTOROLA_SCAN_GetDecoderParams(hscanner, NewDev, scaninfos) == 0) {
					LgMin = FDecodeurGen.BYTESTOUINT32(scaninfos, 12, ref TroueNoir);
					// Both reads lie inside the 100-byte buffer, which is why the flag in
					// TroueNoir is not checked.
					LgMax = FDecodeurGen.BYTESTOUINT32(scaninfos, 16, ref TroueNoir);
					DecodeurSpecifique = new byte[80];
					System.Buffer.BlockCopy(scaninfos, 20, DecodeurSpecifique, 0 , 80);
					result = true;
				}
			} catch (System.Exception __Ex) {
				System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
				TryEx = E;
			}
		}
		return result;
	}








	/// <summary>
	/// Writes one decoder's parameters in the same layout that MOTOROLA_DECODEURPARAMS_LIT reads,
	/// so its outputs can be edited and passed back. It sets 100 at offset 4, the decoder id at
	/// byte 8, LgMin at 12 and LgMax at 16, then copies the block to offset 20. A block that is not
	/// exactly 80 bytes long sends nothing.
	/// </summary>
	internal static void MOTOROLA_DECODEURPARAMS_ECRIT( /* Longint */ System.IntPtr hscanner, /* Byte */ byte UnDecodeur, /* Longword */ uint LgMin, /* Longword */ uint LgMax, /* TStructOK0 */ byte[] DecodeurSpecifique) {
		if (hscanner != (System.IntPtr)0) {
			int i = 0;
			System.Exception TryEx = default(System.Exception);
			if (DecodeurSpecifique == null)
			i = 0;
			else
			i = (DecodeurSpecifique != null) ? DecodeurSpecifique.Length : (System.Int32)0;
			if (i == 80) {
				byte[] Dev = null;
				Dev = new byte[2];
				Dev[0] = UnDecodeur;
				Dev[1] = 0;
				byte[] Scaninfos = MOTOROLA_INITSTRUCTZERO(92);
				FDecodeurGen.AFFECTEUINT32BYTES(ref Scaninfos, 100, 4);
				Scaninfos[8] = UnDecodeur;
				FDecodeurGen.AFFECTEUINT32BYTES(ref Scaninfos, LgMin, 12);
				FDecodeurGen.AFFECTEUINT32BYTES(ref Scaninfos, LgMax, 16);
				System.Buffer.BlockCopy(DecodeurSpecifique, 0, Scaninfos, 20 , 80);
				try {
					FDecodeurGen.MOTOROLA_SCAN_SetDecoderParams(hscanner, Dev, Scaninfos);
				} catch (System.Exception __Ex) {
					System.Exception E = (__Ex is System.Runtime.CompilerServices.RuntimeWrappedException) ? (((System.Runtime.CompilerServices.RuntimeWrappedException)__Ex).WrappedException as System.Exception) : __Ex;
					TryEx = E;
				}
			}
		}
	}








	/// <summary>
	/// Adjusts a minimum and maximum length for a decoder id, returning false with 0/0 if either is
	/// negative. Ids 48 to 50, 52, 53 and 66 always give 0/0. Ids 51 and 54 to 60 cap the maximum
	/// at 55, id 64 caps it at 2710, and other ids pass both values through. In the capped groups
	/// the minimum never exceeds the returned maximum; for example, min 10 and max 80 on id 51 give
	/// 10/55.
	/// </summary>
	internal static bool MOTOROLA_CORRIGE( /* Byte */ byte UnDecodeur, /* Longint */ int LgMin, /* Longint */ int LgMax, ref /* Longword */ uint LgMinRet, ref /* Longword */ uint LgMaxRet) {
		bool result = default(bool);
		result = false;
		LgMinRet = 0;
		LgMaxRet = 0;
		// A positive maximum below the minimum is raised to it, so 10/4 becomes 10/10, while a
		// maximum of 0 is kept. For example, 60/0 on id 51 therefore returns 0/0, but on an
		// unlisted id it returns 60/0.
		if (LgMax < LgMin) {
			if (LgMax > 0)
				LgMax = LgMin;
		}
		if ((LgMin >= 0) && (LgMax >= 0)) {
			result = true;
			switch (UnDecodeur) {
				case 48:
				case 49:
				case 50:
				case 52:
				case 53:
				case 66:
					LgMinRet = 0;
					LgMaxRet = 0;
					break;

				case 51:
				case 54:
				case 55:
				case 56:
				case 57:
				case 58:
				case 59:
				case 60:
					if (LgMax > 55)
						LgMaxRet = 55;
					else
						LgMaxRet = (uint)(LgMax);
					LgMinRet = (uint)(LgMin);
					if (LgMinRet > LgMaxRet)
						LgMinRet = LgMaxRet;
					break;

				case 64:
					if (LgMax > 2710)
						LgMaxRet = 2710;
					else
						LgMaxRet = (uint)(LgMax);
					LgMinRet = (uint)(LgMin);
					if (LgMinRet > LgMaxRet)
						LgMinRet = LgMaxRet;
					break;

				default:
					LgMinRet = (uint)(LgMin);
					LgMaxRet = (uint)(LgMax);
					break;
			}
		}
		return result;
	}
}

}
