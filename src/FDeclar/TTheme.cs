/*
 * Holds one colour theme: a display name plus the background and text colours that FormCouleurs'
 * CHARGERTHEME applies to the form, title, menu buttons, input panel, input fields and action
 * button. Themes are read by index from the shared VG_GTabThemes array.
 */
using Borland.Delphi;
using Borland.Delphi.Units;
using fgeneral.Units;
using FDeclar.Units;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.InteropServices;

namespace FDeclar
{
    #region "USES fgeneral;"
    #endregion

    #region "USES FDeclar.FDeclar;"
    #endregion

	#region "Types :"
          [StructLayout(LayoutKind.Auto)]
    public struct TTheme
    {
      public string nom;
      public System.Drawing.Color GeneralFond;
      public System.Drawing.Color MenusFond;
      public System.Drawing.Color MenusLabelCol;
      public System.Drawing.Color SaisiesFond;
      public System.Drawing.Color SaisiesBoutons;
      public System.Drawing.Color InputFond;
      public System.Drawing.Color TitreFond;
      public System.Drawing.Color TitreCol;

      /// <summary>
      /// Forces the FDeclar unit's static constructor to run before a TTheme is first used.
      /// </summary>
      static TTheme()
      {
        System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(FDeclar.Units.FDeclar).TypeHandle);
      }
    }
              
	#endregion
}
