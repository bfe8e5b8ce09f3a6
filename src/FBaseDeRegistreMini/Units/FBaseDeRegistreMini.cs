/*
 * Wraps native registry access, picking up Windows CE detection at type load. The P/Invoke
 * declarations come in matching pairs: a coredll.dll entry for Windows CE and an Advapi32.dll
 * entry for desktop Windows, each with the same parameters. The static constructor runs the
 * Borland System unit's class constructor first and then sets PWCE. The helpers convert between
 * MTRegDataType and numeric registry type codes, tell relative key paths from absolute ones, and
 * split a null-separated multi-string buffer into an array.
 */
using System;
using System.IO;
using Borland.Delphi;
using Borland.Delphi.Units;
using System.Runtime.InteropServices;

namespace FBaseDeRegistreMini.Units
{
	public sealed class FBaseDeRegistreMini
	{
		/// <summary>
		/// True when \Windows\coredll.dll exists; set once by DetectWindowsCE from the static
		/// constructor, and again whenever DetectWindowsCE is called.
		/// </summary>
		internal static bool PWCE;

		private static class UnitTypes
		{
			private static MTRegAccess MTRegAccess;
			private static MTRegRootKey MTRegRootKey;
			private static MTRegDataType MTRegDataType;
			private static MTRegDataInfo MTRegDataInfo;
			private static MTRegKeyHandle MTRegKeyHandle;
			private static String[] MTArrayString;
			private static MTRegistry MTRegistry;
		}

		#region DLL
		/// <summary>
		/// Each CE/PC pair has identical signatures, so callers can switch between the two with the
		/// same arguments; key handles are passed as uint.
		/// </summary>
		[DllImport("coredll.dll", EntryPoint = "RegOpenKeyEx", SetLastError = true)]
		internal static extern int CERegOpenKeyEx(uint hKey, String lpSubKey, uint ulOptions, uint samDesired, out uint phkResult);
		[DllImport("Advapi32.dll", EntryPoint = "RegOpenKeyEx", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int PCRegOpenKeyEx(uint hKey, String lpSubKey, uint ulOptions, uint samDesired, out uint phkResult);

		[DllImport("coredll.dll", EntryPoint = "RegCreateKeyEx", SetLastError = true)]
		internal static extern int CERegCreateKeyEx(uint hKey, String lpSubKey, UInt32 Reserved, String lpClass, uint dwOptions, uint samDesired, [In] IntPtr lpSecurityAttributes, out uint phkResult, out uint lpdwDisposition);
		[DllImport("Advapi32.dll", EntryPoint = "RegCreateKeyEx", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int PCRegCreateKeyEx(uint hKey, String lpSubKey, UInt32 Reserved, String lpClass, uint dwOptions, uint samDesired, [In] IntPtr lpSecurityAttributes, out uint phkResult, out uint lpdwDisposition);

		[DllImport("coredll.dll", EntryPoint = "RegCloseKey", SetLastError = true)]
		internal static extern int CERegCloseKey(uint hKey);
		[DllImport("Advapi32.dll", EntryPoint = "RegCloseKey", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int PCRegCloseKey(uint hKey);

		[DllImport("coredll.dll", EntryPoint = "RegFlushKey", SetLastError = true)]
		internal static extern int CERegFlushKey(uint hKey);
		[DllImport("Advapi32.dll", EntryPoint = "RegFlushKey", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int PCRegFlushKey(uint hKey);

		[DllImport("coredll.dll", EntryPoint = "RegQueryValueEx", SetLastError = true)]
		internal static extern int CERegQueryValueEx(uint hKey, String lpValueName, IntPtr lpReserved, out uint lpType, [In][Out] Byte[] lpData, ref uint lpcbData);
		[DllImport("Advapi32.dll", EntryPoint = "RegQueryValueEx", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int PCRegQueryValueEx(uint hKey, String lpValueName, IntPtr lpReserved, out uint lpType, [In][Out] Byte[] lpData, ref uint lpcbData);

		[DllImport("coredll.dll", EntryPoint = "RegSetValueExW", SetLastError = true)]
		internal static extern int CERegSetValueEx(uint hKey, String lpValueName, UInt32 Reserved, uint dwType, [In] Byte[] lpData, uint cbData);
		[DllImport("Advapi32.dll", EntryPoint = "RegSetValueEx", CharSet = CharSet.Auto, SetLastError = true)]
		internal static extern int PCRegSetValueEx(uint hKey, String lpValueName, UInt32 Reserved, uint dwType, [In] Byte[] lpData, uint cbData);
		#endregion

		/// <summary>
		/// The Borland System unit is initialized before detection so anything it sets up is ready
		/// before PWCE is computed.
		/// </summary>
		static FBaseDeRegistreMini()
		{
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
			DetectWindowsCE();
		}

		/// <summary>
		/// A null, empty or non-backslash-prefixed path counts as relative; only a leading
		/// backslash makes it absolute, e.g. "\Software" gives false and "Software" gives true.
		/// </summary>
		internal static bool IsRelative([In] String Value)
		{
			Boolean b;
			if (!String.IsNullOrEmpty(Value) && Value[0] == '\\')
			{
				b = false;
			}
			else
			{
				b = true;
			}
			return b;
		}

		/// <summary>
		/// Returns the numeric registry value type for an MTRegDataType; rdDword and rdLittleEndian
		/// both map to 4, and rdUnknown or any unlisted value maps to 0.
		/// </summary>
		internal static int RegDataToDataType(MTRegDataType Value)
		{
			Int32 Result;
			switch (Value)
			{
				case MTRegDataType.rdString:
					{
						Result = 1;
						break;
					}
				case MTRegDataType.rdExpandString:
					{
						Result = 2;
						break;
					}
				case MTRegDataType.rdDword:
					{
						Result = 4;
						break;
					}
				case MTRegDataType.rdBinary:
					{
						Result = 3;
						break;
					}
				case MTRegDataType.rdMultistring:
					{
						Result = 7;
						break;
					}
				case MTRegDataType.rdLittleEndian:
					{
						Result = 4;
						break;
					}
				case MTRegDataType.rdBigendian:
					{
						Result = 5;
						break;
					}
				case MTRegDataType.rdLink:
					{
						Result = 6;
						break;
					}
				case MTRegDataType.rdResourceList:
					{
						Result = 8;
						break;
					}
				case MTRegDataType.rdResourceDescriptor:
					{
						Result = 9;
						break;
					}
				case MTRegDataType.rdResourceRequirements:
					{
						Result = 10;
						break;
					}
				case MTRegDataType.rdUnknown:
				default:
					{
						Result = 0;
						break;
					}
			}
			return Result;
		}

		/// <summary>
		/// Inverse of RegDataToDataType; because the value 4 is tested first it returns rdDword,
		/// and any code outside 1 to 10 gives rdUnknown.
		/// </summary>
		internal static MTRegDataType DataTypeToRegData(int Value)
		{
			MTRegDataType Result;
			if (Value == 1)
			{
				Result = MTRegDataType.rdString;
			}
			else if (Value == 2)
			{
				Result = MTRegDataType.rdExpandString;
			}
			else if (Value == 4)
			{
				Result = MTRegDataType.rdDword;
			}
			else if (Value == 3)
			{
				Result = MTRegDataType.rdBinary;
			}
			else if (Value == 7)
			{
				Result = MTRegDataType.rdMultistring;
			}
			else if (Value == 4)
			{
				Result = MTRegDataType.rdLittleEndian;
			}
			else if (Value == 5)
			{
				Result = MTRegDataType.rdBigendian;
			}
			else if (Value == 6)
			{
				Result = MTRegDataType.rdLink;
			}
			else if (Value == 8)
			{
				Result = MTRegDataType.rdResourceList;
			}
			else if (Value == 9)
			{
				Result = MTRegDataType.rdResourceDescriptor;
			}
			else if (Value == 10)
			{
				Result = MTRegDataType.rdResourceRequirements;
			}
			else
			{
				Result = MTRegDataType.rdUnknown;
			}
			return Result;
		}

		/// <summary>
		/// Splits a buffer of null-terminated strings that ends in a double null into an array;
		/// e.g. "ab\0c\0\0" (length 6) finds the double null at position 6, then splits characters
		/// 1 to 5 into ["ab", "c"]. A null, empty or double-null-free input gives an empty array.
		/// </summary>
		internal static String[] MTStringZtoArrayString(String UneLigneZ)
		{
			Int32 LengthBuf;
			Char StrCar;
			Int32 NbBuf, IdxBufD, IdxStrCarFin, p;
			String[] Result;
			String StrCarTmp;
			Int32 tmpOfs;

			{
				Result = new String[0];
				LengthBuf = UneLigneZ == null ? 0 : UneLigneZ.Length;
				if (LengthBuf > 0)
				{
					IdxBufD = 0;
					IdxStrCarFin = LengthBuf;
					p = IdxStrCarFin;
					// Scans backwards from the last character for a null whose preceding character
					// is also null; IdxBufD becomes the 1-based position of the second null of the
					// last such pair, and characters after it are ignored.
					if (p >= 1)
					{
						do
						{
							StrCar = UneLigneZ[p - 1];
							if (StrCar == (char)0)
							{
								// A null in the first character cannot have a predecessor, so the
								// scan stops with IdxBufD still 0.
								if (p <= 1)
								{
									break;
								}
								else if (UneLigneZ[p - 1 - 1] == (char)0)
								{
									IdxBufD = p;
									break;
								}
							}
							p = p - 1;
						} while (p != 0);
					}
					if (IdxBufD > 0)
					{
						// A buffer that opens with two nulls holds a single empty string.
						if (IdxBufD == 2)
						{
							NbBuf = 1;
							Result = new String[NbBuf];
							Result[0] = "";
						}
						else
						{
							NbBuf = 0;
							StrCarTmp = "";
							tmpOfs = IdxBufD - 1;
							// Runs through the first null of the pair, so every string, including
							// the last one, is closed by a null and added.
							for (p = 1; p <= tmpOfs; p++)
							{
								StrCar = UneLigneZ[p - 1];
								if (StrCar == (char)0)
								{
									NbBuf = NbBuf + 1;
									Array.Resize(ref Result, NbBuf);
									Result[NbBuf - 1] = StrCarTmp;
									StrCarTmp = "";
								}
								else
								{
									StrCarTmp = StrCarTmp + ((Char)StrCar).ToString();
								}
							}
						}
					}
				}
			}
			{
				return Result;
			}
		}

		/// <summary>
		/// Uses a rooted path on the current drive; on Windows CE the file system has a single
		/// root, so the file is found there.
		/// </summary>
		public static void DetectWindowsCE()
		{
			Boolean b;
			b = true;
			if (File.Exists("\\Windows\\coredll.dll") == b)
			{
				PWCE = true;
			}
			else
			{
				PWCE = false;
			}
		}

	}
}
