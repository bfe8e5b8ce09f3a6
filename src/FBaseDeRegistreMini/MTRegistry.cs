/*
 * Wraps a registry-style key API behind one object that holds a root key, at most one open current
 * key, and that key's path. Every native call goes to one of two function sets, chosen by the PWCE
 * flag, and a call counts as a success only when it returns 0. OpenKey replaces the current key
 * through ChangeKey, which closes the old one first; the value read and write methods then work on
 * whatever key is current. A key path is relative to the current key unless IsRelative says
 * otherwise; in that case its first character is dropped and the root key becomes the base.
 * CloseKey flushes the key first only when LazyWrite is off.
 */
using System;

namespace FBaseDeRegistreMini {
	public class MTRegistry : System.IDisposable {
		/// <summary>
		/// Holds the open key handle (0 when no key is open) together with the LazyWrite flag,
		/// which CloseKey reads.
		/// </summary>
		internal MTRegKeyHandle FCurrentKey;
		internal uint FRootKey;
		internal String FCurrentPath;
		/// <summary>
		/// When set, SetRootHKey closes the old root handle before replacing it; nothing in this
		/// class sets it to true.
		/// </summary>
		internal bool FCloseRootKey;
		/// <summary>
		/// Access mask passed to open and create calls by GetKey and OpenKey; set by the
		/// constructors and swapped out for a moment by KeyExists.
		/// </summary>
		internal uint FAccess;
		protected internal bool Disposed_;
		internal uint GetCurrentKey() {
			return FCurrentKey.Handle;
		}
		internal bool GetLazyWrite() {
			return FCurrentKey.LazyWrite;
		}
		internal void SetLazyWrite(bool Value) {
			FCurrentKey.LazyWrite = Value;
		}
		internal void SetRootHKey(uint Value) {
			// Setting the same root again does nothing, so an open current key stays open.
			if (FRootKey != Value) {
				if (FCloseRootKey) {
					if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE)
						FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegCloseKey(FRootKey);
					else
						FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegCloseKey(FRootKey);
					FCloseRootKey = false;
				}
				FRootKey = Value;
				// Any open current key was opened under the old root, so it is closed and its path
				// cleared.
				CloseKey();
			}
		}
		/// <summary>
		/// Each enum member maps to a fixed handle value; a value not listed leaves the root
		/// unchanged.
		/// </summary>
		internal void SetRootKey(MTRegRootKey Value) {
			switch (Value) {
				case MTRegRootKey.XHKCR:
					SetRootHKey(2147483648u);
					break;
				case MTRegRootKey.XHKCU:
					SetRootHKey(2147483649u);
					break;
				case MTRegRootKey.XHKLM:
					SetRootHKey(2147483650u);
					break;
				case MTRegRootKey.XHKUS:
					SetRootHKey(2147483651u);
					break;
				case MTRegRootKey.XHKPD:
					SetRootHKey(2147483652u);
					break;
				case MTRegRootKey.XHKCC:
					SetRootHKey(2147483653u);
					break;
				case MTRegRootKey.XHKDD:
					SetRootHKey(2147483654u);
					break;
			}
		}
		internal MTRegRootKey GetRootKey() {
			if (FRootKey == 2147483648u) {
				return MTRegRootKey.XHKCR;
			}
			else if (FRootKey == 2147483649u) {
				return MTRegRootKey.XHKCU;
			}
			else if (FRootKey == 2147483650u) {
				return MTRegRootKey.XHKLM;
			}
			else if (FRootKey == 2147483651u) {
				return MTRegRootKey.XHKUS;
			}
			else if (FRootKey == 2147483652u) {
				return MTRegRootKey.XHKPD;
			}
			else if (FRootKey == 2147483653u) {
				return MTRegRootKey.XHKCC;
			}
			else {
				return MTRegRootKey.XHKDD;
			}
		}
		protected internal void ChangeKey(uint Value, string Path) {
			// The previous key is closed before its handle is overwritten, so an open key is not
			// left behind when OpenKey succeeds.
			CloseKey();
			FCurrentKey.Handle = Value;
			FCurrentPath = Path;
		}
		protected internal uint GetBaseKey(bool Relative) {
			// A relative path with no key open falls back to the root key as its base.
			if (CurrentKey == 0 || !Relative) {
				return FRootKey;
			}
			else {
				return CurrentKey;
			}
		}
		protected internal uint GetKey(string Key) {
			bool relative;
			uint handle;
			String path;
			path = Key;
			relative = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.IsRelative(path);
			// A path that is not relative has its first character removed, and the root key
			// becomes the base.
			if (!relative) {
				path = path.Substring(1);
			}
			handle = 0;
			try {
				if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegOpenKeyEx(GetBaseKey(relative), path, 0, FAccess, out handle);
				}
				else {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegOpenKeyEx(GetBaseKey(relative), path, 0, FAccess, out handle);
				}
			}
			catch (Exception) {
				handle = 0;
			}
			return handle;
		}
		protected internal void SetCurrentKey(uint Value) {
			FCurrentKey.Handle = Value;
		}
		/// <summary>
		/// Reads value NomChamp of the current key into Buffer, which must hold BufSize bytes; on
		/// success Tailleresu gets the size the call returns, otherwise 0.
		/// </summary>
		protected internal bool GetDataCHamp(string NomChamp, byte[] Buffer, uint BufSize, ref MTRegDataType RegData, ref int Tailleresu) {
			bool success;
			uint dataType = 0;
			if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
				success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegQueryValueEx(CurrentKey, NomChamp, System.IntPtr.Zero, out dataType, Buffer, ref BufSize) == 0;
			}
			else {
				success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegQueryValueEx(CurrentKey, NomChamp, System.IntPtr.Zero, out dataType, Buffer, ref BufSize) == 0;
			}
			if (success) {
				Tailleresu = (int)BufSize;
			} else {
				Tailleresu = 0;
			}
			// The type is converted even when the query fails, so callers must check the return
			// value before trusting RegData.
			RegData = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.DataTypeToRegData((int)dataType);
			return success;
		}
		protected internal bool PutDataChamp(string NomChamp, byte[] Buffer, int BufSize, MTRegDataType RegData) {
			int dataType = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.RegDataToDataType(RegData);
			if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
				return FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegSetValueEx(CurrentKey, NomChamp, 0, (uint)dataType, Buffer, (uint)BufSize) == 0;
			}
			else {
				return FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegSetValueEx(CurrentKey, NomChamp, 0, (uint)dataType, Buffer, (uint)BufSize) == 0;
			}
		}
		public MTRegistry() {
			FCurrentKey = new MTRegKeyHandle();
			FRootKey = 2147483649u;
			FAccess = 983103u;
			// LazyWrite is on from the start, so CloseKey skips the flush unless a caller turns it
			// off.
			LazyWrite = true;
		}
		/// <summary>
		/// Runs the parameterless constructor first, so only the access mask changes here;
		/// AcKeyRead and AcKeyExec get the same mask, and any other value keeps the default.
		/// </summary>
		public MTRegistry(MTRegAccess AAccess) : this() { 
			switch (AAccess) {
				case MTRegAccess.AcKeyRead:
					FAccess = 131097u;
					break;
				case MTRegAccess.AcKeyWrite:
					FAccess = 131078u;
					break;
				case MTRegAccess.AcKeyExec:
					FAccess = 131097u;
					break;
				default:
					FAccess = 983103u;
					break;
			}
		}
		public void Free() {
			Borland.Delphi.TObjectHelper.Free(this);
		}
		public virtual void Dispose() {
			if (!Disposed_) {
				CloseKey();
				// Finalization is suppressed on the handle wrapper, not on this object; the
				// Disposed_ flag makes a second Dispose call do nothing.
				System.GC.SuppressFinalize(FCurrentKey);
				Disposed_ = true;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public String CurrentPath {
			get {
				return FCurrentPath;
			}
		}
		[System.ComponentModel.Browsable(false)]
		public bool LazyWrite {
			get {
				return GetLazyWrite();
			}
			set {
				SetLazyWrite(value);
			}
		}
		[System.ComponentModel.Browsable(false)]
		public MTRegRootKey RootKey {
			get {
				return GetRootKey();
			}
			set {
				SetRootKey(value);
			}
		}
		public void CloseKey() {
			if (CurrentKey != 0) {
				// With LazyWrite off, pending changes are flushed before the handle is closed.
				if (!FCurrentKey.LazyWrite) {
					if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
						FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegFlushKey(CurrentKey);
					}
					else {
						FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegFlushKey(CurrentKey);
					}
				}
				if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegCloseKey(CurrentKey);
				}
				else {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegCloseKey(CurrentKey);
				}
				// After closing, the handle is 0 and the path is empty; other methods use a 0
				// handle to mean no key is open.
				FCurrentKey.Handle = 0;
				FCurrentPath = "";
			}
		}
		/// <summary>
		/// Creates the key, or opens it if it already exists, then closes it at once; the current
		/// key and path stay as they were. It always uses the same mask the parameterless
		/// constructor sets, whatever FAccess holds.
		/// </summary>
		public bool CreateKey(string Key) {
			bool relative, success;
			uint newKey = 0;
			String path;
			uint disposition = 0;
			path = Key;
			relative = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.IsRelative(path);
			if (!relative) {
				path = path.Substring(1);
			}
			if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
				success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegCreateKeyEx(GetBaseKey(relative), path, 0, null, 0, 983103u, System.IntPtr.Zero, out newKey, out disposition) == 0;
				if (success) {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegCloseKey(newKey);
				}
			}
			else {
				success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegCreateKeyEx(GetBaseKey(relative), path, 0, null, 0, 983103u, System.IntPtr.Zero, out newKey, out disposition) == 0;
				if (success) {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegCloseKey(newKey);
				}
			}
			return success;
		}
		[System.ComponentModel.Browsable(false)]
		public uint CurrentKey {
			get {
				return GetCurrentKey();
			}
		}
		public bool KeyExists(string Key) {
			uint handle;
			uint savedAccess = FAccess;
			try {
				// The access mask is replaced only for this check, and the finally block restores
				// it even if GetKey throws.
				FAccess = 131081u;
				handle = GetKey(Key);
				// The handle is opened only to test that the key exists and is closed at once, so
				// the current key is not affected.
				if (handle != 0) {
					if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
						FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegCloseKey(handle);
					}
					else {
						FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegCloseKey(handle);
					}
				}
				return handle != 0;
			} finally {
				FAccess = savedAccess;
			}
		}
		public bool OpenKey(string Key, bool CanCreate) {
			bool relative, success;
			uint newKey;
			String path;
			path = Key;
			relative = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.IsRelative(path);
			uint disposition = 0;
			if (!relative) {
				path = path.Substring(1);
			}
			newKey = 0;
			if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
				// An empty path is always opened, never created, even when CanCreate is true.
				if (!CanCreate || string.IsNullOrEmpty(path)) {
					success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegOpenKeyEx(GetBaseKey(relative), path, 0, FAccess, out newKey) == 0;
				}
				else {
					success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegCreateKeyEx(GetBaseKey(relative), path, 0, null, 0, FAccess, System.IntPtr.Zero, out newKey, out disposition) == 0;
				}
			}
			else {
				if (!CanCreate || string.IsNullOrEmpty(path)) {
					success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegOpenKeyEx(GetBaseKey(relative), path, 0, FAccess, out newKey) == 0;
				}
				else {
					success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegCreateKeyEx(GetBaseKey(relative), path, 0, null, 0, FAccess, System.IntPtr.Zero, out newKey, out disposition) == 0;
				}
			}
			if (success) {
				// A relative path is joined to the current path only when a key is open; for
				// example, current path "A" and key "B" give "A\B". Absolute paths are stored
				// without their first character.
				if ((CurrentKey != 0) & relative) {
					path = CurrentPath + "\\" + path;
				}
				ChangeKey(newKey, path);
			}
			return success;
		}
		public void FlushKey() {
			if (CurrentKey != 0) {
				if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegFlushKey(CurrentKey);
				}
				else {
					FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegFlushKey(CurrentKey);
				}
			}
		}
		public bool ChampExists(string NomChamp) {
			bool exists;
			MTRegDataInfo info = new MTRegDataInfo();
			exists = GetChampInfo(NomChamp, ref info);
			return exists;
		}
		/// <summary>
		/// Queries with a null buffer and a size of 0, so only the type and the reported size are
		/// kept; DataSize is 0 on failure.
		/// </summary>
		public bool GetChampInfo(string NomChamp, ref MTRegDataInfo Value) {
			bool success;
			uint dataType;
			uint dataSize = 0;
			byte[] buffer = null;
			dataType = 0;
			if (FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PWCE) {
				success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.CERegQueryValueEx(CurrentKey, NomChamp, System.IntPtr.Zero, out dataType, buffer, ref dataSize) == 0;
			}
			else {
				success = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.PCRegQueryValueEx(CurrentKey, NomChamp, System.IntPtr.Zero, out dataType, buffer, ref dataSize) == 0;
			}
			if (success) {
				Value.DataSize = dataSize;
			}
			else {
				Value.DataSize = 0;
			}
			Value.RegData = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.DataTypeToRegData((int)dataType);
			return success;
		}
		/// <summary>
		/// Returns -1 when the value cannot be queried, which keeps a missing value apart from a
		/// value whose size is 0.
		/// </summary>
		public int GetChampSize(string NomChamp) {
			MTRegDataInfo info = new MTRegDataInfo();
			if (GetChampInfo(NomChamp, ref info)) {
				return (int)info.DataSize;
			}
			else {
				return -1;
			}
		}
		public MTRegDataType GetChampType(string NomChamp) {
			MTRegDataInfo info = new MTRegDataInfo();
			if (GetChampInfo(NomChamp, ref info)) {
				return info.RegData;
			}
			else {
				return MTRegDataType.rdUnknown;
			}
		}
		/// <summary>
		/// Reads at most 4 bytes; resu is set to 0 on failure or when the stored type is not
		/// rdDword.
		/// </summary>
		public bool ReadInteger(string NomChamp, ref int resu) {
			bool success;
			byte[] buffer = new byte[4];
			MTRegDataType dataType = default(MTRegDataType);
			int length = 0;
			if (GetDataCHamp(NomChamp, buffer, 4, ref dataType, ref length)) {
				if (dataType != MTRegDataType.rdDword) {
					success = false;
					resu = 0;
				}
				else {
					success = true;
					// Bytes are decoded in the machine's byte order, the same order WriteInteger
					// uses with BitConverter.GetBytes.
					resu = BitConverter.ToInt32(buffer, 0);
				}
			}
			else {
				resu = 0;
				success = false;
			}
			return success;
		}
		public bool ReadString(string NomChamp, ref String resu) {
			resu = "";
			int size = GetChampSize(NomChamp);
			bool success;
			MTRegDataType dataType = default(MTRegDataType);
			int length = 0;
			// Size comes from a separate query before the read, so the buffer is exactly the
			// stored length.
			if (size > 0) {
				byte[] buffer = new byte[size];
				if (GetDataCHamp(NomChamp, buffer, (uint)size, ref dataType, ref length)) {
					if (dataType == MTRegDataType.rdString || dataType == MTRegDataType.rdExpandString) {
						resu = Borland.Delphi.Units.System.PlatformStringOf(buffer);
						if (!string.IsNullOrEmpty(resu)) {
							// Removes only one trailing NUL character; a value holding just a NUL
							// becomes an empty string.
							if (resu[resu.Length - 1] == '\0') {
								if (resu.Length > 1) {
									resu = resu.Substring(0, resu.Length - 1);
								}
								else {
									resu = "";
								}
							}
						}
						success = true;
					}
					else {
						success = false;
					}
				}
				else {
					success = false;
				}
			}
			else if (size == 0) {
				// A zero-size value counts as a successful read of an empty string, while a size
				// of -1 (value missing) is a failure.
				success = true;
			}
			else {
				success = false;
			}
			return success;
		}
		public bool ReadMultiString(string NomChamp, ref string[] resu) {
			int size = GetChampSize(NomChamp);
			bool success;
			MTRegDataType dataType = default(MTRegDataType);
			int length = 0;
			String text;
			resu = new string[0];
			// Unlike ReadString, a zero-size value is a failure here, and resu stays an empty
			// array on every failure path.
			if (size > 0) {
				byte[] buffer = new byte[size];
				if (GetDataCHamp(NomChamp, buffer, (uint)size, ref dataType, ref length)) {
					if (dataType == MTRegDataType.rdMultistring) {
						text = Borland.Delphi.Units.System.PlatformStringOf(buffer);
						resu = FBaseDeRegistreMini.Units.FBaseDeRegistreMini.MTStringZtoArrayString(text);
						success = true;
					}
					else {
						success = false;
					}
				}
				else {
					success = false;
				}
			}
			else {
				success = false;
			}
			if (!success) {
				resu = new string[0];
			}
			return success;
		}
		/// <summary>
		/// Always writes exactly 4 bytes as rdDword, in the byte order ReadInteger expects.
		/// </summary>
		public bool WriteInteger(string NomChamp, int Value) {
			bool success = PutDataChamp(NomChamp, BitConverter.GetBytes(Value), 4, MTRegDataType.rdDword);
			return success;
		}
		public bool WriteString(string NomChamp, String Value) {
			bool success;
			byte[] bytes;
			// A NUL is appended before encoding, and ReadString strips it back off on read.
			String text = Value + "\0";
			bytes = Borland.Delphi.Units.System.PlatformBytesOf(text);
			success = PutDataChamp(NomChamp, bytes, bytes != null ? bytes.Length : 0, MTRegDataType.rdString);
			return success;
		}
		public bool WriteMultiString(string NomChamp, string[] Value) {
			System.Text.StringBuilder builder = new System.Text.StringBuilder();
			bool success;
			byte[] bytes;
			// Each string is followed by a NUL and the list ends with one more NUL; a null or
			// empty array gives a single NUL. For example {"a","b"} becomes "a\0b\0\0", six
			// characters.
			if (Value == null || Value.Length == 0) {
				builder.Append('\0');
			}
			else { 
				for (int index = 0; index < Value.Length; index++) {
					builder.Append(Value[index] + "\0");
				}
				builder.Append('\0');
			}
			// Encoded as UTF-16, two bytes per character, so the six-character example above gives
			// 12 bytes.
			bytes = System.Text.Encoding.Unicode.GetBytes(builder.ToString());
			success = PutDataChamp(NomChamp, bytes, bytes != null ? bytes.Length : 0, MTRegDataType.rdMultistring);
			return success;
		}
	}
}
