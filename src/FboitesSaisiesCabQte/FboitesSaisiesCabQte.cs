using System.Windows.Forms;
using Borland.Delphi;
using FfichierAffiche.Units;
using Fproprietes.Units;
using FRegles.Units;
using fgeneral.Units;
using FPrin.Units;
using FDeclar.Units;
using FboitesSaisiesCabSig.Units;
using fdateheure.Units;

namespace FboitesSaisiesCabQte
{
}
