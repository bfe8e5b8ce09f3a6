using System.Windows.Forms;
using Borland.Delphi;
using FPrin.Units;
using FDeclar.Units;
using fgeneral.Units;
using fdateheure.Units;

namespace FfichierAffiche
{
}
