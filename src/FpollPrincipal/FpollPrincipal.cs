using System.Windows.Forms;
using Borland.Delphi;
using FPrin.Units;
using fgeneral.Units;
using FDeclar.Units;
using FboitesDiverses.Units;

namespace FpollPrincipal
{
}
