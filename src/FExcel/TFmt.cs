/*
 * Byte-backed enumeration of seven format codes, numbered zero through six.
 */
namespace FExcel;

public enum TFmt : byte
{
    FmtStd = 0,
    FmtTxt = 1,
    FmtN0 = 2,
    FmtN1 = 3,
    FmtN2 = 4,
    FmtN3 = 5,
    FmtP1 = 6,
}
