using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using FPrin.Units;
using FboitesDiverses.Units;
using FScanUnit.Units;
using fgeneral.Units;
using FDeclar.Units;
using FRegles.Units;

namespace FFin
{
}
