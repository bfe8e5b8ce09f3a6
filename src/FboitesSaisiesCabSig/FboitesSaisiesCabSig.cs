using System.Windows.Forms;
using Borland.Delphi;
using Borland.Delphi.System;
using FScanUnit.Units;
using FDecodeurGen.Units;
using FConfigFiche.Units;
using FSelectionFiche.Units;
using FExplCarte.Units;
using FfichierAffiche.Units;
using FjobCourant.Units;
using Fproprietes.Units;
using FMemories.Units;
using FRegles.Units;
using fgeneral.Units;
using FPrin.Units;
using FDeclar.Units;
using FboitesMasque.Units;
using FboitesSaisiesCabQte.Units;
using FDiversUnit.Units;
using fdateheure.Units;

namespace FboitesSaisiesCabSig
{
}
