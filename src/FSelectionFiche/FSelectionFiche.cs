using System.Windows.Forms;
using Borland.Delphi;
using FDecodeurGen.Units;
using FPrin.Units;
using fgeneral.Units;
using FDeclar.Units;
using FScanUnit.Units;
using chargement_termi.Units;
using FchargerTerminaux.Units;
using Fproprietes.Units;
using FConfigFiche.Units;
using FExplCarte.Units;
using FjobCourant.Units;
using ChargerOneInfo.Units;
using Flicence.Units;
using FOpenSaveFich.Units;
using FfichierAffiche.Units;

namespace FSelectionFiche
{
}
