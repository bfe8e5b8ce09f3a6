using System.Windows.Forms;
using Borland.Delphi;
using FDecodeurGen.Units;
using FPrin.Units;
using fgeneral.Units;
using FDeclar.Units;
using Fproprietes.Units;
using Flicence.Units;
using FfichierAffiche.Units;

namespace FSelectionFiche
{
}
