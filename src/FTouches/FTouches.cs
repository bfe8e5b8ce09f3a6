using System.Windows.Forms;
using Borland.Delphi;
using FboitesDiverses.Units;
using FPrin.Units;
using fgeneral.Units;
using FDeclar.Units;

namespace FTouches
{
}
