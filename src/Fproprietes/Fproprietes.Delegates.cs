/*
 * Callback whose by-reference name and value strings let the handler rewrite both; returns bool.
 */
using Microsoft.WindowsCE.Forms;

namespace Fproprietes;

public delegate bool TOBJET_RECHMODIFPROP(ref string NomProp, ref string ValeurProp, int VGaucheIni, int VDroiteIni);
