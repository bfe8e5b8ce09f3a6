/*
 * Internal callback type taking a window handle and an int, returning bool.
 */
using System;

namespace FHotKey;

internal delegate bool TCallbackProc(IntPtr Hwnd, int lparam);
