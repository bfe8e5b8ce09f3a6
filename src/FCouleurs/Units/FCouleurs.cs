/*
 * Opens the colour dialog FormCouleurs and copies its results back into the shared FDeclar
 * settings. It saves the menu-gradient flag, falls back to the first theme when the current theme
 * name is not found, and shows the dialog modally. It then copies back the gradient flag and the
 * chosen theme name, and returns whether anything changed.
 */
using System;
using Borland.Delphi;
using Borland.Delphi.Units;
using FDeclar.Units;
using System.Windows.Forms;
using System.Drawing;
using fgeneral.Units;
using FBoutons.Units;
namespace FCouleurs.Units
{

	public sealed class FCouleurs
	{
		/// <summary>
		/// Icon for the dialog, kept between calls and used only when TPPDA returns false.
		/// </summary>
		internal static Icon FormIcone = null;

		internal class dj
		{
			private FormCouleurs FormCouleurs;
		}

		internal static bool VG_GMenusGradientCour = false;

		/// <summary>
		/// A null icon is ignored, so the one already stored stays in use.
		/// </summary>
		public static void COULEURSCLAVIERICONE(Icon XIcon)
		{
			if (XIcon != null)
			{
				FormIcone = XIcon;
			}
		}

		public static bool BOITECOULEURS(Form XformAppelante, int panneautop)
		{
			FormCouleurs TheForm;
			bool Result, ModifQqchose;
			int num = 0;
			try
			{
				ModifQqchose = false;
				VG_GMenusGradientCour = FDeclar.Units.FDeclar.VG_GMenusGradient;
				TheForm = new FormCouleurs();

				// RECHERCHEUNTHEME sets num to a negative value when the name is unknown; index 0
				// is then used and counts as a change. Example: num -1 becomes 0, and the result
				// is true even if the dialog changes nothing.
				FDeclar.Units.FDeclar.RECHERCHEUNTHEME(FDeclar.Units.FDeclar.VG_GNomThemeCourant, ref num);
				if (num < 0)
				{
					num = 0;
					ModifQqchose = true;
				}
				FDeclar.Units.FDeclar.VG_GNomThemeCourant = FDeclar.Units.FDeclar.VG_GTabThemes[num].nom;
				TheForm.VG_FNomThemeFinal = FDeclar.Units.FDeclar.VG_GNomThemeCourant;

				if (!fgeneral.Units.fgeneral.TPPDA())
				{
					if (FormIcone != null)
					{
						TheForm.Icon = FormIcone;
					}
				}
				
				TheForm.CREERFORM(XformAppelante, panneautop, num);
				TheForm.ShowDialog();

				// Any difference the dialog leaves between the saved copy and the global gradient
				// flag is written back to the global.
				if (VG_GMenusGradientCour != FDeclar.Units.FDeclar.VG_GMenusGradient)
				{
					FDeclar.Units.FDeclar.VG_GMenusGradient = VG_GMenusGradientCour;
					ModifQqchose = true;
				}
				if (Borland.Delphi.Units.System.ha(FDeclar.Units.FDeclar.VG_GNomThemeCourant, TheForm.VG_FNomThemeFinal) != 0)
				{
					// The chosen name is applied only if RECHERCHEUNTHEME finds it; an unknown
					// name leaves the current theme as it is.
					FDeclar.TTheme C = FDeclar.Units.FDeclar.RECHERCHEUNTHEME(TheForm.VG_FNomThemeFinal, ref num);
					if (num >= 0)
					{
						FDeclar.Units.FDeclar.VG_GNomThemeCourant = C.nom;
						ModifQqchose = true;
					}
				}
				fgeneral.Units.fgeneral.SIP(false);
				System.Windows.Forms.Application.DoEvents();

				TheForm.Dispose();
				TObjectHelper.Free(TheForm);
			}
			catch (Exception e)
			{
				// After an exception the result is false, even if globals were already updated
				// above.
				object E = e;
				Borland.Delphi.Units.System.fx = E;
				ModifQqchose = false;
				Borland.Delphi.Units.System.fx = null;
			}
			Result = ModifQqchose;
			return Result;
		}


        public static void ji()
        {
        }

    }
}
