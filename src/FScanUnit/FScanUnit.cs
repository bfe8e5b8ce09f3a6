using System.Windows.Forms;
using Borland.Delphi;
using FDecodeurGen.Units;
using FPrin.Units;
using Fproprietes.Units;
using FRegles.Units;
using fgeneral.Units;
using FDeclar.Units;
using FboitesDiverses.Units;

namespace FScanUnit
{
}
