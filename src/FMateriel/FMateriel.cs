/*
 * Internal callback type that takes a StringBuilder and a by-reference int size, returning int.
 */
using System.Text;

namespace FMateriel;

internal delegate int TKernelIoControlProc(StringBuilder abuilder, ref int asize);
