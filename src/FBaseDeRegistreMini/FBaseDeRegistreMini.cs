namespace FBaseDeRegistreMini
{
	/// <summary>
	/// Registry access modes. The byte values are stored as they are, so they must not be
	/// renumbered.
	/// </summary>
	public enum MTRegAccess : byte
	{
		AcKeyRead = 0,
		AcKeyWrite = 1,
		AcKeyAll = 2,
		AcKeyExec = 3,
	}

	public enum MTRegDataType : byte
	{
		rdUnknown = 0,
		rdString = 1,
		rdExpandString = 2,
		rdDword = 3,
		rdBinary = 4,
		rdMultistring = 5,
		rdLittleEndian = 6,
		rdBigendian = 7,
		rdLink = 8,
		rdResourceList = 9,
		rdResourceDescriptor = 10,
		rdResourceRequirements = 11,
	}

	/// <summary>
	/// Registry root keys, numbered 0 to 6.
	/// </summary>
	public enum MTRegRootKey : byte
	{
		XHKCR = 0,
		XHKCU = 1,
		XHKLM = 2,
		XHKUS = 3,
		XHKPD = 4,
		XHKCC = 5,
		XHKDD = 6,
	}
}

namespace FBaseDeRegistreMini
{
	/// <summary>
	/// An open registry key: its handle, and whether CloseKey leaves the flush to the system.
	/// </summary>
	public class MTRegKeyHandle
	{
		public uint Handle;
		public bool LazyWrite;
	}

	/// <summary>
	/// Size and type of a registry value.
	/// </summary>
	public struct MTRegDataInfo
	{
		public uint DataSize;
		public MTRegDataType RegData;
	}
}
