/*
 * Turns decoding of individual code types on or off, with minimum and maximum lengths, on
 * whichever of five device backends XdeviceType selects. It also reads back the last decoded text
 * and its code ID, opens and closes the device handle, and waits on a tick-count timer.
 * DCDACTIVEPARAMEXT is the public entry: it clamps the lengths and reads a mode letter, then sends
 * each code ID through DCDAJOUT (which normalises the lengths) or DCDRETIRE, and both end in
 * DCDACTIVEUN, which writes the backend parameters. DCDCODELU consumes the stored text and records
 * XTickDernCodeLu, which DCDSOFTATTENTEMS later waits on. DCDOUVREFORCE always calls DCDFERME
 * before opening, so XdeviceHdle holds at most one handle.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace FDecodeurGen.Units
{
	public sealed partial class FDecodeurGen
	{
		/// <summary>
		/// Enables or disables one code ID on the current backend. Device types 1 and 3 write
		/// numbered parameters here, while types 2, 4 and 5 get the same four arguments through
		/// their own routines. Code IDs with no case, and device types outside 1 to 5 (such as
		/// 65535), are ignored without error. On disable, most cases clear only the enable
		/// parameter and leave the length parameters as they were last written.
		/// </summary>
		internal static void DCDACTIVEUN(bool active, char codeID, int LgMin, int LgMax)
		{
			switch (FDecodeurGen.XdeviceType)
			{
			// Device type 1: most cases write an enable parameter, then a minimum-length and a
			// maximum-length parameter. Cases 7 to 11 write fixed 1 values instead, so LgMin and
			// LgMax have no effect for them, and case 19 only toggles.
			case 1:
				switch ((int)codeID)
				{
				case 1:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(256, 1);
						FDecodeurGen.PSC_DCDSET(288, LgMin);
						FDecodeurGen.PSC_DCDSET(289, LgMax);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(256, 0);
					}
					break;
				case 2:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(768, 1);
						FDecodeurGen.PSC_DCDSET(800, LgMin);
						FDecodeurGen.PSC_DCDSET(801, LgMax);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(768, 0);
					}
					break;
				// IDs 3 and 18 share one enable parameter and one length pair, and only parameter
				// 1036 tells them apart (1 for 18, 0 for 3). Enabling one therefore replaces the
				// other's setup, and disabling either clears 1032 for both.
				case 3:
				case 18:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(1032, 1);
						FDecodeurGen.PSC_DCDSET(1060, LgMin);
						FDecodeurGen.PSC_DCDSET(1061, LgMax);
						if (codeID == 18)
						{
							FDecodeurGen.PSC_DCDSET(1036, 1);
						}
						else
						{
							FDecodeurGen.PSC_DCDSET(1036, 0);
						}
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(1032, 0);
					}
					break;
				case 4:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(512, 1);
						FDecodeurGen.PSC_DCDSET(544, LgMin);
						FDecodeurGen.PSC_DCDSET(545, LgMax);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(512, 0);
					}
					break;
				case 5:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(528, 1);
						FDecodeurGen.PSC_DCDSET(552, LgMin);
						FDecodeurGen.PSC_DCDSET(553, LgMax);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(528, 0);
					}
					break;
				case 6:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(1024, 1);
						FDecodeurGen.PSC_DCDSET(1056, LgMin);
						FDecodeurGen.PSC_DCDSET(1057, LgMax);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(1024, 0);
					}
					break;
				case 7:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(1280, 1);
						FDecodeurGen.PSC_DCDSET(1283, 1);
						FDecodeurGen.PSC_DCDSET(1282, 1);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(1280, 0);
					}
					break;
				// IDs 8 and 9 write the same parameters, so disabling either one disables both.
				case 8:
				case 9:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(1288, 1);
						FDecodeurGen.PSC_DCDSET(1291, 1);
						FDecodeurGen.PSC_DCDSET(1290, 1);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(1288, 0);
					}
					break;
				case 10:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(1296, 1);
						FDecodeurGen.PSC_DCDSET(1299, 1);
						FDecodeurGen.PSC_DCDSET(1298, 1);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(1296, 0);
					}
					break;
				case 11:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(1304, 1);
						FDecodeurGen.PSC_DCDSET(1306, 1);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(1304, 0);
					}
					break;
				case 14:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(1544, 1);
						FDecodeurGen.PSC_DCDSET(1572, LgMin);
						FDecodeurGen.PSC_DCDSET(1573, LgMax);
						FDecodeurGen.PSC_DCDSET(1547, 1);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(1544, 0);
					}
					break;
				case 16:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(2560, 1);
						FDecodeurGen.PSC_DCDSET(2592, LgMin);
						FDecodeurGen.PSC_DCDSET(2593, LgMax);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(2560, 0);
					}
					break;
				case 19:
					if (active)
					{
						FDecodeurGen.PSC_DCDSET(2048, 1);
					}
					else
					{
						FDecodeurGen.PSC_DCDSET(2048, 0);
					}
					break;
				}
				break;
			case 2:
				FDecodeurGen.LXE_DCDPARAM(codeID, active, LgMin, LgMax);
				break;
			// Device type 3: most cases write two parallel parameter sets with the same values,
			// one with small numbers and one with 16777216 added. Case 12 writes only the first
			// set, and cases 16 and 20 to 23 write only the offset set.
			case 3:
				switch ((int)codeID)
				{
				case 1:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(9, 1);
						FDecodeurGen.DATALOGIC_DCDSET(6, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(7, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(9, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(9 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(10 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(11 + 16777216, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(9 + 16777216, 0);
					}
					break;
				case 2:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(37, 1);
						FDecodeurGen.DATALOGIC_DCDSET(39, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(40, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(37, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(16 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(17 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(18 + 16777216, LgMax);
						FDecodeurGen.DATALOGIC_DCDSET(116 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(16 + 16777216, 0);
					}
					break;
				case 3:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(46, 1);
						FDecodeurGen.DATALOGIC_DCDSET(44, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(45, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(46, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(21 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(22 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(23 + 16777216, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(21 + 16777216, 0);
					}
					break;
				case 4:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(25, 1);
						FDecodeurGen.DATALOGIC_DCDSET(20, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(21, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(25, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(125 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(126 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(127 + 16777216, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(125 + 16777216, 0);
					}
					break;
				// Codes 4 and 5 share length parameters 20 and 21 in the first set, so enabling
				// one overwrites the lengths of the other there.
				case 5:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(22, 1);
						FDecodeurGen.DATALOGIC_DCDSET(20, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(21, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(22, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(25 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(26 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(27 + 16777216, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(25 + 16777216, 0);
					}
					break;
				case 6:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(61, 1);
						FDecodeurGen.DATALOGIC_DCDSET(59, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(60, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(61, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(33 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(34 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(35 + 16777216, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(33 + 16777216, 0);
					}
					break;
				case 7:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(75, 1);
						FDecodeurGen.DATALOGIC_DCDSET(78, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(75, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(89 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(94 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(96 + 16777216, 2);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(89 + 16777216, 0);
					}
					break;
				case 8:
				case 9:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(79, 1);
						FDecodeurGen.DATALOGIC_DCDSET(82, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(79, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(90 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(97 + 16777216, 2);
						FDecodeurGen.DATALOGIC_DCDSET(93 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(96 + 16777216, 2);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(90 + 16777216, 0);
					}
					break;
				case 10:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(87, 1);
						FDecodeurGen.DATALOGIC_DCDSET(89, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(87, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(92 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(92 + 16777216, 0);
					}
					break;
				case 11:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(83, 1);
						FDecodeurGen.DATALOGIC_DCDSET(84, 1);
						FDecodeurGen.DATALOGIC_DCDSET(85, 1);
						FDecodeurGen.DATALOGIC_DCDSET(86, 0);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(83, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(91 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(98 + 16777216, 0);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(91 + 16777216, 0);
					}
					break;
				case 12:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(55, 1);
						FDecodeurGen.DATALOGIC_DCDSET(53, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(54, LgMax);
						FDecodeurGen.DATALOGIC_DCDSET(57, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(55, 0);
					}
					break;
				case 14:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(67, 1);
						FDecodeurGen.DATALOGIC_DCDSET(65, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(66, LgMax);
						FDecodeurGen.DATALOGIC_DCDSET(69, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(67, 0);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(59 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(60 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(61 + 16777216, LgMax);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(59 + 16777216, 0);
					}
					break;
				case 16:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(42 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(43 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(42 + 16777216, 0);
						FDecodeurGen.DATALOGIC_DCDSET(43 + 16777216, 0);
					}
					break;
				// Code 18 reuses the length parameters of code 3 in both sets. When inactive, it
				// writes only parameter 64 + 16777216.
				case 18:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(49, 1);
						FDecodeurGen.DATALOGIC_DCDSET(44, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(45, LgMax);
						FDecodeurGen.DATALOGIC_DCDSET(90, 0);
						FDecodeurGen.DATALOGIC_DCDSET(91, 29);
					}
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(21 + 16777216, 1);
						FDecodeurGen.DATALOGIC_DCDSET(22 + 16777216, LgMin);
						FDecodeurGen.DATALOGIC_DCDSET(23 + 16777216, LgMax);
						FDecodeurGen.DATALOGIC_DCDSET(64 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(64 + 16777216, 0);
					}
					break;
				case 20:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(57 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(57 + 16777216, 0);
					}
					break;
				case 21:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(44 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(44 + 16777216, 0);
					}
					break;
				case 22:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(102 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(102 + 16777216, 0);
					}
					break;
				case 23:
					if (active)
					{
						FDecodeurGen.DATALOGIC_DCDSET(49 + 16777216, 1);
					}
					else
					{
						FDecodeurGen.DATALOGIC_DCDSET(49 + 16777216, 0);
					}
					break;
				}
				break;
			case 4:
				FDecodeurGen.HONEYWELL_DCDPARAM(codeID, active, LgMin, LgMax);
				break;
			case 5:
				FDecodeurGen.MOTOROLA_DCDPARAM(codeID, active, LgMin, LgMax);
				break;
			}
		}

		/// <summary>
		/// Normalises the lengths and then enables the code. Worked case for code 14 with LgMin 20,
		/// LgMax 30 and a DCDLGCODEMAX of 50: the minimum drops to 14, the maximum is capped at 14,
		/// and DCDACTIVEUN receives 14/14. For code 4 with 0/0, the minimum becomes 1 then 2, and
		/// the maximum becomes DCDLGCODEMAX.
		/// </summary>
		internal static void DCDAJOUT(char codeID, int LgMin, int LgMax)
		{
			// Zero or negative means no lower bound, so the smallest length 1 is used.
			if (LgMin <= 0)
			{
				LgMin = 1;
			}
			int num = (int)codeID;
			if (num == 4 || num == 5)
			{
				if (LgMin < 2)
				{
					LgMin = 2;
				}
			}
			else if (num == 14)
			{
				if (LgMin > 14)
				{
					LgMin = 14;
				}
			}
			// This cap runs after the type-specific raise, so DCDLGCODEMAX has the last word on
			// the minimum.
			if (LgMin > FDecodeurGen.DCDLGCODEMAX(codeID))
			{
				LgMin = FDecodeurGen.DCDLGCODEMAX(codeID);
			}
			// Zero or negative means use the longest length the code type allows.
			if (LgMax <= 0)
			{
				LgMax = FDecodeurGen.DCDLGCODEMAX(codeID);
			}
			if (LgMax > FDecodeurGen.DCDLGCODEMAX(codeID))
			{
				LgMax = FDecodeurGen.DCDLGCODEMAX(codeID);
			}
			int num2 = (int)codeID;
			if (num2 == 4 || num2 == 5)
			{
				if (LgMax < 2)
				{
					LgMax = 2;
				}
			}
			else if (num2 == 14)
			{
				if (LgMax > 14)
				{
					LgMax = 14;
				}
			}
			// Keeps the pair ordered by raising the maximum to the minimum. For example, 10/5
			// becomes 10/10.
			if (LgMin > LgMax)
			{
				LgMax = LgMin;
			}
			FDecodeurGen.DCDACTIVEUN(true, codeID, LgMin, LgMax);
		}

		/// <summary>
		/// The zero lengths are never used, because the disable path in DCDACTIVEUN ignores them.
		/// </summary>
		internal static void DCDRETIRE(char codeID)
		{
			FDecodeurGen.DCDACTIVEUN(false, codeID, 0, 0);
		}

		/// <summary>
		/// Visits code IDs 1 to 23 in order, since the byte counter stops at 24. Each ID takes the
		/// 2D or the 1D length pair according to DCDCODE2D. Enabling goes through DCDAJOUT, so each
		/// pair is normalised per code, and IDs the backend has no case for fall through silently.
		/// </summary>
		internal static void DCDACTIVETOUT(bool active, int lgmin1D, int lgmax1D, int lgmin2D, int lgmax2D)
		{
			byte codeindex = 1;
			do
			{
				char CodeID = (char)codeindex;
				int LgMin;
				int LgMax;
				if (FDecodeurGen.DCDCODE2D(CodeID))
				{
					LgMin = lgmin2D;
					LgMax = lgmax2D;
				}
				else
				{
					LgMin = lgmin1D;
					LgMax = lgmax1D;
				}
				if (active)
				{
					FDecodeurGen.DCDAJOUT(CodeID, LgMin, LgMax);
				}
				else
				{
					FDecodeurGen.DCDRETIRE(CodeID);
				}
				codeindex += 1;
			}
			while (codeindex != 24);
		}

		/// <summary>
		/// Decodes the flag byte for code ID 15 and code ID 1 into DCDSPECIAL option calls, and
		/// does nothing for other IDs. For 15, the low two bits pick a mode: 0 turns option 6 off;
		/// 1 sets options 1 and 2 from bits 6 and 7, and option 3 on if either is set; 2 does the
		/// same but forces option 3 off; 3 does nothing. Example: 193 has low bits 1 with both high
		/// bits set, so options 1, 2 and 3 turn on.
		/// </summary>
		internal static void DCDSPECIALBYTE(char typecode, byte bitspecial)
		{
			if (typecode != '\u0001')
			{
				if (typecode == '\u000f')
				{
					switch (bitspecial & 3)
					{
					case 0:
						FDecodeurGen.DCDSPECIAL(false, 6);
						return;
					case 1:
						if ((bitspecial & 64) == 64)
						{
							FDecodeurGen.DCDSPECIAL(true, 1);
						}
						else
						{
							FDecodeurGen.DCDSPECIAL(false, 1);
						}
						if ((bitspecial & 128) == 128)
						{
							FDecodeurGen.DCDSPECIAL(true, 2);
						}
						else
						{
							FDecodeurGen.DCDSPECIAL(false, 2);
						}
						if ((bitspecial & 64) == 64 || (bitspecial & 128) == 128)
						{
							FDecodeurGen.DCDSPECIAL(true, 3);
							return;
						}
						FDecodeurGen.DCDSPECIAL(false, 3);
						return;
					case 2:
						if ((bitspecial & 64) == 64)
						{
							FDecodeurGen.DCDSPECIAL(true, 1);
						}
						else
						{
							FDecodeurGen.DCDSPECIAL(false, 1);
						}
						if ((bitspecial & 128) == 128)
						{
							FDecodeurGen.DCDSPECIAL(true, 2);
						}
						else
						{
							FDecodeurGen.DCDSPECIAL(false, 2);
						}
						FDecodeurGen.DCDSPECIAL(false, 3);
						return;
					default:
						return;
					}
				}
			}
			else
			{
				// For code ID 1, value 0 turns option 4 off, value 1 turns it on, and any other
				// value changes nothing.
				byte b = bitspecial;
				if (b != 0)
				{
					if (b == 1)
					{
						FDecodeurGen.DCDSPECIAL(true, 4);
					}
				}
				else
				{
					FDecodeurGen.DCDSPECIAL(false, 4);
				}
			}
		}

		/// <summary>
		/// Public entry that applies one mode letter to the decoder. Negative lengths are clamped
		/// to 0, which DCDAJOUT later reads as "use the default". Nothing at all happens while
		/// XdeviceType is 65535.
		/// </summary>
		public static void DCDACTIVEPARAMEXT(char modeact, string listenumdecodeur, int Lgmin1D, int Lgmax1D, int Lgmin2D, int Lgmax2D, byte special)
		{
			if (Lgmin1D < 0)
			{
				Lgmin1D = 0;
			}
			if (Lgmax1D < 0)
			{
				Lgmax1D = 0;
			}
			if (Lgmin2D < 0)
			{
				Lgmin2D = 0;
			}
			if (Lgmax2D < 0)
			{
				Lgmax2D = 0;
			}
			if (FDecodeurGen.XdeviceType != 65535)
			{
				// Lower-case mode letters are accepted by folding them to upper case before the
				// switch.
				if (modeact >= 'a' && modeact <= 'z')
				{
					modeact = char.ToUpperInvariant(modeact);
				}
				switch (modeact)
				{
				// Only the first character of the list is added, and the other enabled codes are
				// left unchanged.
				case 'A':
				{
					if (!string.IsNullOrEmpty(listenumdecodeur))
					{
						char c = listenumdecodeur[0];
						if (FDecodeurGen.DCDCODE2D(c))
						{
							FDecodeurGen.DCDAJOUT(c, Lgmin2D, Lgmax2D);
							return;
						}
						FDecodeurGen.DCDAJOUT(c, Lgmin1D, Lgmax1D);
					}
					return;
				}
				// Forwards the special byte as value 1 of DCDVALEUR, which is the path DCDBEEP
				// uses.
				case 'B':
					FDecodeurGen.DCDVALEUR(1, special);
					return;
				// These letters are accepted but do nothing.
				case 'C':
				case 'D':
				case 'E':
				case 'F':
				case 'G':
				case 'H':
				case 'J':
				case 'K':
				case 'M':
				case 'N':
				case 'O':
				case 'P':
				case 'Q':
					return;
				// Writes a fixed set of values 1 to 10 through DCDVALEUR. It then sets code 15
				// flags to 0, which turns option 6 off, and code 1 flags to 1, which turns option
				// 4 on.
				case 'I':
					FDecodeurGen.DCDVALEUR(1, 7);
					FDecodeurGen.DCDVALEUR(2, 0);
					FDecodeurGen.DCDVALEUR(3, 13);
					FDecodeurGen.DCDVALEUR(4, 1);
					FDecodeurGen.DCDVALEUR(5, 0);
					FDecodeurGen.DCDVALEUR(6, 0);
					FDecodeurGen.DCDVALEUR(7, 0);
					FDecodeurGen.DCDVALEUR(8, 0);
					FDecodeurGen.DCDVALEUR(9, 0);
					FDecodeurGen.DCDVALEUR(10, 0);
					FDecodeurGen.DCDSPECIALBYTE('\u000f', 0);
					FDecodeurGen.DCDSPECIALBYTE('\u0001', 1);
					return;
				// Replaces the enabled set: it disables all 23 IDs first, then enables each listed
				// ID with its 1D or 2D lengths. For lists up to 255 characters, the byte counter
				// walks them once in order.
				case 'L':
				{
					FDecodeurGen.DCDACTIVETOUT(false, 0, 0, 0, 0);
					if (string.IsNullOrEmpty(listenumdecodeur))
					{
						return;
					}
					byte b = (byte)(1 + listenumdecodeur.Length);
					byte i = 1;
					while (i != b)
					{
						char c = listenumdecodeur[i - 1];
						if (FDecodeurGen.DCDCODE2D(c))
						{
							FDecodeurGen.DCDAJOUT(c, Lgmin2D, Lgmax2D);
						}
						else
						{
							FDecodeurGen.DCDAJOUT(c, Lgmin1D, Lgmax1D);
						}
						i += 1;
					}
					return;
				}
				// Disables only the listed IDs and leaves every other ID as it was.
				case 'R':
				{
					if (string.IsNullOrEmpty(listenumdecodeur))
					{
						return;
					}
					byte b = (byte)(1 + listenumdecodeur.Length);
					byte i = 1;
					while (i != b)
					{
						char c = listenumdecodeur[i - 1];
						FDecodeurGen.DCDRETIRE(c);
						i += 1;
					}
					return;
				}
				// For code 15, Lgmax1D also supplies flag bits: 15 or more adds 64, and 18 or more
				// also adds 128. With special 1 and Lgmax1D 18 the byte becomes 193, so options 1
				// to 3 turn on. Code 15 is not enabled on this path, whereas other IDs get their
				// flag byte applied and are then enabled.
				case 'S':
				{
					if (string.IsNullOrEmpty(listenumdecodeur))
					{
						return;
					}
					char c = listenumdecodeur[0];
					if (c == '\u000f')
					{
						if (Lgmax1D >= 15)
						{
							special += 64;
						}
						if (Lgmax1D >= 18)
						{
							special += 128;
						}
						FDecodeurGen.DCDSPECIALBYTE('\u000f', special);
						return;
					}
					FDecodeurGen.DCDSPECIALBYTE(c, special);
					if (FDecodeurGen.DCDCODE2D(c))
					{
						FDecodeurGen.DCDAJOUT(c, Lgmin2D, Lgmax2D);
						return;
					}
					FDecodeurGen.DCDAJOUT(c, Lgmin1D, Lgmax1D);
					return;
				}
				// Enables every ID from 1 to 23, each with its 1D or 2D length pair.
				case '+':
					FDecodeurGen.DCDACTIVETOUT(true, Lgmin1D, Lgmax1D, Lgmin2D, Lgmax2D);
					return;
				case '-':
					FDecodeurGen.DCDACTIVETOUT(false, 0, 0, 0, 0);
					return;
				default:
					return;
				}
			}
		}

		/// <summary>
		/// Uses one length pair for both 1D and 2D codes.
		/// </summary>
		public static void DCDACTIVEPARAM(char modeact, string listenumdecodeur, int Lgmin, int Lgmax, byte special)
		{
			FDecodeurGen.DCDACTIVEPARAMEXT(modeact, listenumdecodeur, Lgmin, Lgmax, Lgmin, Lgmax, special);
		}

		/// <summary>
		/// The empty list and zero lengths are ignored by mode 'B', so only the value reaches the
		/// backend.
		/// </summary>
		public static void DCDBEEP(byte valeur)
		{
			FDecodeurGen.DCDACTIVEPARAM('B', "", 0, 0, valeur);
		}

		/// <summary>
		/// Returns the stored decoded text and clears it on the backend object, so each read is
		/// delivered once. A second call returns empty until a new read arrives. An exception, a
		/// missing backend object or an unknown device type also yield empty.
		/// </summary>
		public static string DCDCODELU()
		{
			string text = "";
			try
			{
				switch (FDecodeurGen.XdeviceType)
				{
				case 1:
					if (FDecodeurGen.XPSC_DCD != null)
					{
						text = FDecodeurGen.XPSC_DCD.DcdCabLu;
						FDecodeurGen.XPSC_DCD.DcdCabLu = "";
					}
					break;
				case 2:
					if (FDecodeurGen.XLXE_DCD != null)
					{
						text = FDecodeurGen.XLXE_DCD.DcdCabLu;
						FDecodeurGen.XLXE_DCD.DcdCabLu = "";
					}
					break;
				case 3:
					if (FDecodeurGen.XDATALOGIC_DCD != null)
					{
						text = FDecodeurGen.XDATALOGIC_DCD.DcdCabLu;
						FDecodeurGen.XDATALOGIC_DCD.DcdCabLu = "";
					}
					break;
				case 4:
					if (FDecodeurGen.XHONEYWELL_DCD != null)
					{
						text = FDecodeurGen.XHONEYWELL_DCD.DcdCabLu;
						FDecodeurGen.XHONEYWELL_DCD.DcdCabLu = "";
					}
					break;
				case 5:
					if (FDecodeurGen.XMOTOROLA_DCD != null)
					{
						text = FDecodeurGen.XMOTOROLA_DCD.DcdCabLu;
						FDecodeurGen.XMOTOROLA_DCD.DcdCabLu = "";
					}
					break;
				}
			}
			catch (Exception)
			{
				text = "";
			}
			// A non-empty read stamps the current tick for DCDSOFTATTENTEMS. An empty read sets
			// the stamp to 0, which makes that wait return at once.
			if (!string.IsNullOrEmpty(text))
			{
				FDecodeurGen.XTickDernCodeLu = Environment.TickCount;
			}
			else
			{
				FDecodeurGen.XTickDernCodeLu = 0;
			}
			return text;
		}

		public static char DCDTYPECODELU()
		{
			char result = '\u00ff';
			try
			{
				switch (FDecodeurGen.XdeviceType)
				{
				case 1:
					if (FDecodeurGen.XPSC_DCD != null)
					{
						result = FDecodeurGen.XPSC_DCD.DcdCodeID;
					}
					break;
				case 2:
					if (FDecodeurGen.XLXE_DCD != null)
					{
						result = FDecodeurGen.XLXE_DCD.DcdCodeID;
					}
					break;
				case 3:
					if (FDecodeurGen.XDATALOGIC_DCD != null)
					{
						result = FDecodeurGen.XDATALOGIC_DCD.DcdCodeID;
					}
					break;
				case 4:
					if (FDecodeurGen.XHONEYWELL_DCD != null)
					{
						result = FDecodeurGen.XHONEYWELL_DCD.DcdCodeID;
					}
					break;
				case 5:
					if (FDecodeurGen.XMOTOROLA_DCD != null)
					{
						result = FDecodeurGen.XMOTOROLA_DCD.DcdCodeID;
					}
					break;
				}
			}
			catch (Exception)
			{
				result = '\u00ff';
			}
			return result;
		}

		/// <summary>
		/// Acts only when a device type is set and the handle is non-zero. Types 2 to 5 zero the
		/// handle after Free, so the Win32 close below is skipped for them. Type 1 keeps it, so the
		/// handle is also passed to Win32_CloseHandle.
		/// </summary>
		public static void DCDFERME()
		{
			if (FDecodeurGen.XdeviceType != 65535 && !FDecodeurGen.XdeviceHdle.Equals(IntPtr.Zero))
			{
				try
				{
					switch (FDecodeurGen.XdeviceType)
					{
					case 1:
						FDecodeurGen.XPSC_DCD.Free();
						break;
					case 2:
						FDecodeurGen.XLXE_DCD.Free();
						FDecodeurGen.XdeviceHdle = IntPtr.Zero;
						break;
					case 3:
						FDecodeurGen.XDATALOGIC_DCD.Free();
						FDecodeurGen.XdeviceHdle = IntPtr.Zero;
						break;
					case 4:
						FDecodeurGen.XHONEYWELL_DCD.Free();
						FDecodeurGen.XdeviceHdle = IntPtr.Zero;
						break;
					case 5:
						FDecodeurGen.XMOTOROLA_DCD.Free();
						FDecodeurGen.XdeviceHdle = IntPtr.Zero;
						break;
					}
				}
				catch (Exception)
				{
				}
				// This also runs when Free threw before zeroing the handle, because that exception
				// is swallowed above. In every case the handle ends up zero.
				if (!FDecodeurGen.XdeviceHdle.Equals(IntPtr.Zero))
				{
					try
					{
						FDecodeurGen.Win32_CloseHandle(FDecodeurGen.XdeviceHdle);
					}
					catch (Exception)
					{
					}
					FDecodeurGen.XdeviceHdle = IntPtr.Zero;
				}
			}
		}

		/// <summary>
		/// Closes any open device first, so a previous handle is never overwritten while still
		/// open. Force adds an extra step only for types 4 and 5, and only after a successful open.
		/// The result is true only when a non-zero handle was obtained and stored.
		/// </summary>
		internal static bool DCDOUVREFORCE(TypeDeDevice devicetype, bool Force)
		{
			bool result;
			if (FDecodeurGen.XdeviceType != 65535)
			{
				IntPtr value = IntPtr.Zero;
				FDecodeurGen.DCDFERME();
				switch (FDecodeurGen.XdeviceType)
				{
				case 1:
					value = FDecodeurGen.PSC_OUVREDEVICE(devicetype);
					break;
				case 2:
					value = FDecodeurGen.LXE_OUVREDEVICE(devicetype);
					break;
				case 3:
					value = FDecodeurGen.DATALOGIC_OUVREDEVICE(devicetype);
					break;
				case 4:
					value = FDecodeurGen.HONEYWELL_OUVREDEVICE(devicetype);
					if (!value.Equals(IntPtr.Zero) && Force)
					{
						FDecodeurGen.HONEYWELL_DCDFORCE();
					}
					break;
				case 5:
					value = FDecodeurGen.MOTOROLA_OUVREDEVICE(devicetype);
					if (!value.Equals(IntPtr.Zero) && Force)
					{
						FDecodeurGen.MOTOROLA_DCDFORCE();
					}
					break;
				}
				if (!value.Equals(IntPtr.Zero))
				{
					FDecodeurGen.XdeviceHdle = value;
					result = true;
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Returns true once at least TpsAtt milliseconds have passed since Deb. It also returns
		/// true when TpsAtt is 0 or less, or when no valid elapsed time can be computed (num &lt;
		/// 0). Elapsed time is computed in long, so the signed wrap of Environment.TickCount is
		/// handled case by case.
		/// </summary>
		internal static bool DCDCOMPTICKCOUNT(int Deb, int TpsAtt)
		{
			long num;
			if (TpsAtt <= 0)
			{
				num = -1L;
			}
			else
			{
				int tickCount = Environment.TickCount;
				if (Deb >= 0)
				{
					if (tickCount >= 0)
					{
						// Both values are non-negative, so a tick below Deb gives -1, which counts
						// as elapsed.
						if (tickCount >= Deb)
						{
							num = (long)(tickCount - Deb);
						}
						else
						{
							num = -1L;
						}
					}
					else
					{
						// Deb is before the wrap and the tick is after it. With Deb 2147483600 and
						// tick -2147483600: 47 + 2147483647 - 2147483600 + 2 = 96 ms, which
						// matches 47 steps to the maximum, 1 across the wrap and 48 after it.
						long num2 = 2147483647L;
						num = num2 - (long)Deb;
						num = num + num2 + (long)tickCount + 2L;
					}
				}
				else if (tickCount >= 0)
				{
					// A negative Deb with a non-negative tick gives tick - Deb. For example, -100
					// to 50 gives 150.
					num = (long)Deb * -1L + (long)tickCount;
				}
				else if (tickCount < Deb)
				{
					num = -1L;
				}
				else
				{
					// Both values are negative and tick is not below Deb, so the elapsed time is
					// again tick - Deb.
					num = (long)Deb;
					num = num * -1L + (long)tickCount;
				}
			}
			bool result;
			if (num < 0L)
			{
				result = true;
			}
			else if (num >= (long)TpsAtt)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Blocks until 250 ms have passed since TickDernCodeLu, calling Application.DoEvents on
		/// each pass so messages keep being processed. A stamp of 0 skips the wait, and a true
		/// XTickAttAnnule ends it at the next pass.
		/// </summary>
		internal static void DCDSOFTATTENTEMS(int TickDernCodeLu)
		{
			if (TickDernCodeLu != 0)
			{
				bool fini;
				do
				{
					Application.DoEvents();
					if (FDecodeurGen.XTickAttAnnule)
					{
						fini = true;
					}
					else
					{
						fini = FDecodeurGen.DCDCOMPTICKCOUNT(TickDernCodeLu, 250);
					}
				}
				while (!fini);
			}
		}

		/// <summary>
		/// Waits TpsAtt milliseconds from the moment of the call, pumping messages on each pass.
		/// XTickAttAnnule ends the wait early, and a TpsAtt of 0 or less returns at once.
		/// </summary>
		internal static void DCDSOFTLCTATTENTEMS(int TpsAtt)
		{
			if (TpsAtt > 0)
			{
				bool fini;
				int tickCount = Environment.TickCount;
				do
				{
					Application.DoEvents();
					if (FDecodeurGen.XTickAttAnnule)
					{
						fini = true;
					}
					else
					{
						fini = FDecodeurGen.DCDCOMPTICKCOUNT(tickCount, TpsAtt);
					}
				}
				while (!fini);
			}
		}
	}
}
