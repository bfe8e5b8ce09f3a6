using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using FDecodeurGen.Units;
using FPrin.Units;
using FScanUnit.Units;
using FchargerTerminaux.Units;
using FboitesDiverses.Units;
using fgeneral.Units;
using FjobCourant.Units;
using FDeclar.Units;
using FRegles.Units;

namespace FMemories
{
}
