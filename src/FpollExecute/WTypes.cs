namespace FpollExecute
{
	/* constantes Win32 des styles et positions de fenetre (GetWindowLong / SetWindowPos) */
	internal static class WTypes
	{
		internal const int GWL_STYLE = -16;
		internal const int WS_BORDER = 0x00800000;
		internal const int SWP_NOSIZE = 0x0001;
		internal const int SWP_NOMOVE = 0x0002;
		internal const int SWP_NOZORDER = 0x0004;
		internal const int SWP_FRAMECHANGED = 0x0020;
	}
}
