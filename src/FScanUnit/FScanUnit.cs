using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using FDecodeurGen.Units;
using FPrin.Units;
using FjobCourant.Units;
using FchargerTerminaux.Units;
using FExplCarte.Units;
using FMemories.Units;
using Fproprietes.Units;
using FRegles.Units;
using FConfigFiche.Units;
using FSelectionFiche.Units;
using fgeneral.Units;
using FDeclar.Units;
using FboitesDiverses.Units;
using FdicoChargement.Units;

namespace FScanUnit
{
}
