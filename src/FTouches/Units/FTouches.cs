/*
 * Holds shared colours that CREERFORM applies to the form when they are set.
 */
using System.Drawing;

namespace FTouches.Units
{
    static class FTouches
    {
        #region Variables
        public static System.Drawing.Color VG_GInputBackColor;
        public static System.Drawing.Color VG_GTitreBackColor;
        public static System.Drawing.Color VG_GTitreColor;
        #endregion
    }
}
