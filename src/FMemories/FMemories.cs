using System.Windows.Forms;
using Borland.Delphi;
using FDecodeurGen.Units;
using FPrin.Units;
using FboitesDiverses.Units;
using fgeneral.Units;
using FDeclar.Units;
using FRegles.Units;

namespace FMemories
{
}
