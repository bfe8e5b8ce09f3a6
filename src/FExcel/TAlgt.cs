/*
 * Defines a byte-sized alignment enum with left, right and center values.
 */
namespace FExcel
{
	public enum TAlgt : byte
	{
		AgLeft = 0,
		AgRight = 1,
		AgCenter = 2,
	}
}
