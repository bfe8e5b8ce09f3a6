/*
 * The static constructor forces the Borland.Delphi.Units.System unit to initialise first, then
 * calls Initialisation, which is empty.
 */
using System.Runtime.CompilerServices;
using Borland.Delphi;

namespace FExcel.Units
{
    public sealed class FExcel
    {

        static FExcel()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            Initialisation();
        }

        public static void Initialisation()
        {
        }
    }
}
