/*
 * Declares a sealed class whose one public static method, it, has an empty body.
 */
using System.Windows.Forms;
using FpollExecute.Units;
using FpollParametres.Units;
using Borland.Delphi.Units;
namespace FPollTransmission.Units
{
public sealed class FPollTransmission
	{
	public static void it()
	{
		
	}

}
}
