using System.Windows.Forms;
using Borland.Delphi;
using FDecodeurGen.Units;
using FfichierAffiche.Units;
using Fproprietes.Units;
using FRegles.Units;
using fgeneral.Units;
using FPrin.Units;
using FDeclar.Units;
using FboitesSaisiesCabQte.Units;
using fdateheure.Units;

namespace FboitesSaisiesCabSig
{
}
