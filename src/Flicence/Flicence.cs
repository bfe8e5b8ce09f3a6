using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using FPrin.Units;
using FDiversUnit.Units;
using FboitesDiverses.Units;
using fgeneral.Units;
using FDeclar.Units;
using FScanUnit.Units;

namespace Flicence
{
}
