/*
 * Holds settings for a touch-key dialog and shows it: three colour values with the same Mode
 * accessors as the list box, an optional icon, and BOITETOUCHES, which builds a new FormTouches on
 * each call. The form copies the calling form's background colour and takes the stored icon only
 * when TPPDA() returns false. CREERFORM lays it out and it is shown modally; the result is true
 * only when it closes with OK.
 */
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System;
using System.Drawing;
using Borland.Delphi;

namespace FTouches.Units
{
    public sealed class FTouches
    {

        internal static Icon FormIcone;

        // Variables globales
        internal static Color VG_GInputBackColor;
        /// <summary>
        /// The colours start as Color.Empty in the static constructor. In each accessor below, Mode
        /// 1 resets the colour, Mode 2 stores it and any other mode only reads it.
        /// </summary>
        internal static Color VG_GTitreBackColor;
        internal static Color VG_GTitreColor;

        static FTouches()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);

            // Valeurs des variables globales

            VG_GInputBackColor = System.Drawing.Color.Empty;
            VG_GTitreBackColor = System.Drawing.Color.Empty;
            VG_GTitreColor = System.Drawing.Color.Empty;
            Initialisation();
        }

        public static Color BOITETOUCHESTITREBACKCOLOR(byte Mode, Color TitreBackColor)
        {
            if (Mode == 1)
            {
                VG_GTitreBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GTitreBackColor = TitreBackColor;
            }
            return VG_GTitreBackColor;
        }

        public static Color BOITETOUCHESTITRECOLOR(byte Mode, Color TitreColor)
        {
            if (Mode == 1)
            {
                VG_GTitreColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GTitreColor = TitreColor;
            }
            return VG_GTitreColor;
        }

        public static Color BOITETOUCHESINPUTBACKCOLOR(byte Mode, Color InputBackColor)
        {
            if (Mode == 1)
            {
                VG_GInputBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GInputBackColor = InputBackColor;
            }
            return VG_GInputBackColor;
        }

        /// <summary>
        /// Null is ignored, so once an icon is set this method cannot clear it.
        /// </summary>
        public static void TOUCHESCLAVIERICONE(Icon XIcon)
        {
            if (XIcon != null)
            {
                FormIcone = XIcon;
            }
        }

        /// <summary>
        /// Each call creates, shows and then disposes its own form. Any exception is caught, parked
        /// in fx, cleared again, and the call returns false.
        /// </summary>
        public static bool BOITETOUCHES(Form XformAppelante, int panneautop)
        {
            bool result;

            FormTouches formtouches;
            try
            {
                formtouches = new FormTouches();
                if (XformAppelante != null)
                {
                    formtouches.BackColor = XformAppelante.BackColor;
                }
                if (fgeneral.Units.fgeneral.TPPDA() == false && FormIcone != null)
                {
                    formtouches.Icon = FormIcone;
                }
                formtouches.CREERFORM(XformAppelante, panneautop);
                formtouches.ShowDialog();
                if (formtouches.DialogResult == DialogResult.OK)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                // Runs once ShowDialog has returned, whatever the dialog result, and before the
                // form is disposed.
                fgeneral.Units.fgeneral.SIP(false);
                Application.DoEvents();
                formtouches.Dispose();
                TObjectHelper.Free(formtouches);
            }
            catch (Exception tmpU)
            {
                object e = tmpU is RuntimeWrappedException ? ((RuntimeWrappedException)tmpU).WrappedException : tmpU;
                Borland.Delphi.Units.System.fx = e;
                result = false;
                Borland.Delphi.Units.System.fx = null;
            }

            return result;
        }

        public static void Initialisation()
        {
        }
    }
}
