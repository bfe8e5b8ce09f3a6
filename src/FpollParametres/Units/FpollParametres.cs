/*
 * Holds two message fields, a keystroke filter and a writer for the parameter file. XKEY returns
 * false for a digit or backspace (code 8) and true for anything else. CREERFICPAR writes the
 * connection and proxy settings as key=value lines in a fixed order.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Borland.Delphi.Units;
namespace FpollParametres.Units
{
public sealed class FpollParametres
	{
	internal static string msgproxymode1;
	
	internal static string msgproxymode2;

	
	/// <summary>
	/// For example, '5' or backspace gives false and 'a' gives true.
	/// </summary>
	internal static bool XKEY(char Uncar)
	{
		bool result = default(bool);
		if (Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.hj(Uncar), "0123456789") > 0)
			{
			result = false;
			}
		else
			{
			if (Uncar == 8)
				{
				result = false;
				}
			else
				{
				result = true;
				}
			}
		return result;
	}

	
	/// <summary>
	/// Creates or overwrites PathnomficPar with one line per setting, and only ProxyPasse goes
	/// through POLLCOENCODEMODE. Any exception returns false.
	/// </summary>
	internal static bool CREERFICPAR(string PathnomficPar, string Fuseau, string Numstat, string login, string Hostchoix, string HostIp, string HostDNS, string PortTCP, string ProxyActif, string ProxyServeur, string ProxyPort, string ProxyLogin, string ProxyPasse, string ProxyMode)
	{
		StreamWriter FicAscii = null;
		bool result = false;
		try
			{
			FicAscii = new StreamWriter(PathnomficPar);
			FicAscii.WriteLine("Fuseau=" + Fuseau);
			FicAscii.WriteLine("Numstat=" + Numstat);
			FicAscii.WriteLine("Login=" + login);
			FicAscii.WriteLine("Hostchoix=" + Hostchoix);
			FicAscii.WriteLine("HostIp=" + HostIp);
			FicAscii.WriteLine("HostDNS=" + HostDNS);
			FicAscii.WriteLine("PortTcp=" + PortTCP);
			FicAscii.WriteLine("ProxyActif=" + ProxyActif);
			FicAscii.WriteLine("ProxyServeur=" + ProxyServeur);
			FicAscii.WriteLine("ProxyPort=" + ProxyPort);
			FicAscii.WriteLine("ProxyLogin=" + ProxyLogin);
			FicAscii.WriteLine("ProxyPasse=" + FpollExecute.Units.FpollExecute.POLLCOENCODEMODE(ProxyPasse));
			FicAscii.WriteLine("ProxyMode=" + ProxyMode);
			FicAscii.Close();
			result = true;
			}
		catch (System.Exception tmpException)
			{
			object e = tmpException is System.Runtime.CompilerServices.RuntimeWrappedException ? ( ( System.Runtime.CompilerServices.RuntimeWrappedException ) tmpException ).WrappedException : tmpException;
			Borland.Delphi.Units.System.fx = e;
			result = false;
			Borland.Delphi.Units.System.fx = null;
			}
		return result;
	}

	public static void ir()
	{
		
	}
}
}
