/* Part of the desktop stand-in for Win32 under Mono: Mono maps User32.dll to libMonoSupportW,
   which has no MessageBeep, so every message box of the program (fgeneral.BEEPSYSTEME ->
   MessageBeepPC) stopped on EntryPointNotFoundException. StockInPDA.exe.config sends that one
   entry here; it makes no sound and reports success, as MessageBeep does. */
int MessageBeep(unsigned int uType)
{
	(void)uType;
	return 1;
}
