using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using FMemories.Units;
using FboitesMasque.Units;
using FboitesDiverses.Units;
using FPrin.Units;
using fgeneral.Units;
using FScanUnit.Units;
using FDeclar.Units;
using FDiversUnit.Units;

namespace FboitesAutres
{
}
