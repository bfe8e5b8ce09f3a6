namespace fgeneral.Units
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// STARTUPINFO of CreateProcess: how the new process's main window appears.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CStartupInfo
    {
        public int cb;
        public IntPtr lpReserved;
        public IntPtr lpDesktop;
        public IntPtr lpTitle;
        public int dwX;
        public int dwY;
        public int dwXSize;
        public int dwYSize;
        public int dwXCountChars;
        public int dwYCountChars;
        public int dwFillAttribute;
        public int dwFlags;
        public short wShowWindow;
        public short cbReserved2;
        public IntPtr lpReserved2;
        public IntPtr hStdInput;
        public IntPtr hStdOutput;
        public IntPtr hStdErrorhStdError;
    }

    /// <summary>
    /// PROCESS_INFORMATION of CreateProcess: the new process and its main thread.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct CProcessInfo
    {
        public IntPtr hProcess;
        public IntPtr hThread;
        public int ProcessId;
        public int ThreadId;
    }

    /// <summary>
    /// INPUT of SendInput for a key (dwType 1): the keyboard part of the union, padded to the
    /// union's size.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    internal struct TKeyboardInput
    {
        public uint dwType;
        public ushort wVK;
        public ushort wScan;
        public uint dwFlags;
        public uint dwTime;
        public int dwExtraInfo;
        public uint dwPadding1;
        public uint dwPadding2;
    }
}
