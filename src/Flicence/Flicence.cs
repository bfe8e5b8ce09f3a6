using System.Windows.Forms;
using Borland.Delphi;
using FPrin.Units;
using FboitesDiverses.Units;
using fgeneral.Units;
using FDeclar.Units;

namespace Flicence
{
}
