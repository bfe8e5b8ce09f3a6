/*
 * Declares a COM-visible interface with start, stop and status members, and a byte enum of four
 * device kinds numbered from one.
 */
using System;

namespace FDecodeurGen
{
	[System.Runtime.InteropServices.ComVisible(true)]
	[System.Runtime.InteropServices.Guid("A6ADEBDB-85A9-498C-9651-2A9B5F9512BE")]
	public interface IMotorolaDatawedge
	{
		bool Start();
		bool Stop();
		int get_status();
	}

	public enum TypeDeDevice : byte
	{
		Barcode = 1,
		Imager = 2,
		Msr = 3,
		Rfid = 4,
	}
}
