/*
 * Supports a modal date-and-time dialog through one shared FormDateHeure instance and static
 * helpers. Five colour accessors keep dialog colours in static fields. DATEHEUREGEN creates or
 * disposes the shared form. DATEHEUREICONE and BOITEDATEHEUREGEN call it with true first, so the
 * form exists before they set its icon or show it. TOUCHEX, TND and RENVMAXJOUR are internal
 * helpers: one maps a key code to a sent key, one parses text into a number or a negative error
 * code, and one returns a month's day count.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Borland.Delphi.Units;

namespace fdateheure.Units
{
    sealed public class fdateheure
    {
        /// <summary>
        /// Holds the single dialog instance. DATEHEUREGEN replaces it when it is null or when
        /// isDisposedCF is set.
        /// </summary>
        internal static FormDateHeure formdateheuregen;
        /// <summary>
        /// Each colour field starts as Color.Empty, which is the same value that Mode 1 restores in
        /// its accessor.
        /// </summary>
        internal static Color VG_GFondBackColor = Color.Empty;
        internal static Color VG_GBoutonsBackColor = Color.Empty;
        internal static Color VG_GInputBackColor = Color.Empty;
        internal static Color VG_GTitreBackColor = Color.Empty;
        internal static Color VG_GTitreColor = Color.Empty;
        /// <summary>
        /// All five colour accessors share one rule. Mode 1 resets the field to Color.Empty, Mode 2
        /// stores the argument, and any other mode leaves the field alone. Each call returns the
        /// field's value after the change, so Mode 0 acts as a plain read.
        /// </summary>
        public static Color BOITEDATEHEURETITREBACKCOLOR(byte Mode, Color TitreBackColor)
        {
            if (Mode == 1)
                VG_GTitreBackColor = Color.Empty;
            if (Mode == 2)
                VG_GTitreBackColor = TitreBackColor;
            Color result = VG_GTitreBackColor;
            return result;
        }

        public static Color BOITEDATEHEURETITRECOLOR(byte Mode, Color TitreColor)
        {
            if (Mode == 1)
                VG_GTitreColor = Color.Empty;
            if (Mode == 2)
                VG_GTitreColor = TitreColor;
            Color result = VG_GTitreColor;
            return result;
        }

        public static Color BOITEDATEHEUREINPUTBACKCOLOR(byte Mode, Color InputBackColor)
        {
            if (Mode == 1)
                VG_GInputBackColor = Color.Empty;
            if (Mode == 2)
                VG_GInputBackColor = InputBackColor;
            Color result = VG_GInputBackColor;
            return result;
        }

        public static Color BOITEDATEHEUREBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
        {
            if (Mode == 1)
                VG_GBoutonsBackColor = Color.Empty;
            if (Mode == 2)
                VG_GBoutonsBackColor = BtnBackColor;
            Color result = VG_GBoutonsBackColor;
            return result;
        }

        public static Color BOITEDATEHEUREFONDBACKCOLOR(byte Mode, Color FondBackColor)
        {
            if (Mode == 1)
                VG_GFondBackColor = Color.Empty;
            if (Mode == 2)
                VG_GFondBackColor = FondBackColor;
            Color result = VG_GFondBackColor;
            return result;
        }

        /// <summary>
        /// With creation true, a new form is built if none exists or the last one was flagged
        /// disposed. With false, the flag is set before Dispose, so a later create call builds a
        /// fresh form and a repeated false call does nothing.
        /// </summary>
        public static bool DATEHEUREGEN(bool creation)
        {
            bool resultat;
            bool resultat_bis;
            resultat = true;
            resultat_bis = true;
            try
            {
                if (creation == true)
                {
                    if (formdateheuregen == null)
                        formdateheuregen = new FormDateHeure();
                    else if (formdateheuregen.isDisposedCF == true)
                        formdateheuregen = new FormDateHeure();
                }
                else
                {
                    if ((formdateheuregen != null) && (formdateheuregen.isDisposedCF == false))
                    {
                        formdateheuregen.isDisposedCF = true;
                        formdateheuregen.Dispose();
                    }
                }
            }
            catch (Exception e_loc)
            {
                // The exception is unwrapped, stored in fx and then cleared. The only lasting
                // effect is that the method returns false.
                object e = (e_loc is System.Runtime.CompilerServices.RuntimeWrappedException) ? ((System.Runtime.CompilerServices.RuntimeWrappedException)e_loc).WrappedException : e_loc;
                Borland.Delphi.Units.System.fx = e;
                resultat_bis = false;
                Borland.Delphi.Units.System.fx = null; // 'raz
            }
            // This step only copies resultat_bis. The method returns false only when creating or
            // disposing the form threw.
            resultat = (bool)(((resultat_bis ? 1 : 0) == 1) ? true : false);
            return resultat;
        }

        public static void DATEHEUREICONE(Icon XIcon)
        {
            bool b = true;
            // The icon is applied only when it is non-null and the form could be created or
            // reused.
            if ((XIcon != null) && (DATEHEUREGEN(true) == b))
                formdateheuregen.Icon = XIcon;
        }

        public static string BOITEDATEHEUREGEN(Form XformAppelante, int panneautop, string textetitre, string textebtnannuler, string textebtnok)
        {
            bool b = true;
            // Each label falls back to a French default when ha returns 0 for it against "".
            if (Borland.Delphi.Units.System.ha(textetitre, "") == 0)
                textetitre = "Date et heure";
            if (Borland.Delphi.Units.System.ha(textebtnannuler, "") == 0)
                textebtnannuler = "Annuler";
            if (Borland.Delphi.Units.System.ha(textebtnok, "") == 0)
                textebtnok = "Ok";
            string result;
            if (DATEHEUREGEN(true) == b)
            {
                formdateheuregen.afficheDate = true;
                formdateheuregen.afficheheure = true;
                formdateheuregen.CREERFORM(XformAppelante, panneautop, textetitre, textebtnannuler, textebtnok);
                // ShowDialog blocks until the form closes. The form's dateret and heureret are
                // read only after that, and they are joined with no separator.
                formdateheuregen.ShowDialog();
                result = formdateheuregen.dateret + formdateheuregen.heureret;
            }
            else
                result = "";
            return result;
        }

        /// <summary>
        /// TOUCHEACTION code 2 sends Escape and code 4 sends Tab. Code 3 sends Backspace only when
        /// btn is false. The result is true only when a key was sent, so any other code returns
        /// false.
        /// </summary>
        internal static bool TOUCHEX(ushort carcode, bool btn)
        {
            bool b;
            int one;
            byte touche;
            one = 1;
            b = false;
            touche = fgeneral.Units.fgeneral.TOUCHEACTION(carcode);
            switch (touche)
            {
                case 2:
                    b = true;
                    fgeneral.Units.fgeneral.ENVOITOUCHE('\x1B');
                    break;
                case 3:
                    if (btn == false)
                    {
                        b = true;
                        fgeneral.Units.fgeneral.ENVOITOUCHE('\b');
                    }
                    break;
                case 4:
                    b = true;
                    fgeneral.Units.fgeneral.ENVOITOUCHE('\t');
                    break;
            }
            // This comparison reduces to b.
            bool result = ((b ? 1 : 0) == one) ? true : false;
            return result;
        }

        /// <summary>
        /// Returns -1 when ha returns 0, -2 when ge reports a nonzero err, and -3 for a negative
        /// parse. Otherwise it returns the parsed value, so any result of zero or more is a valid
        /// number.
        /// </summary>
        internal static decimal TND(string uneligne)
        {
            int b;
            decimal v;
            int err = default;
            if (Borland.Delphi.Units.System.ha(uneligne, "") == 0)
                b = -1;
            else
            {
                b = Borland.Delphi.Units.System.ge(uneligne, ref err);
                if (err != 0)
                    b = -2;
                else if (b < 0)
                    b = -3;
            }
            v = b;
            return v;
        }

        /// <summary>
        /// Returns -1 for a month outside 1 to 12, checked first. It returns -2 for a year outside
        /// anneemin to anneemax, and otherwise gives 31, 30, 29 or 28. Example: month 2, year 2023
        /// never matches a step, so the result is 28, while year 2024 gives 29.
        /// </summary>
        internal static decimal RENVMAXJOUR(decimal mois, decimal annee, decimal anneemin, decimal anneemax)
        {
            int pt = 0;
            int un = 1;
            int douze = 12;
            int moinsun = -1;
            int moinsdeux = -2;
            int p1976 = 1976;
            int quatre = 4;
            int trois = 3;
            int cinq = 5;
            int sept = 7;
            int huit = 8;
            int dix = 10;
            int t31 = 31;
            int deux = 2;
            int t29 = 29;
            int t28 = 28;
            int t30 = 30;
            decimal b;
            bool XBB;
            decimal i;
            decimal n;
            i = pt;
            if (mois < un || mois > douze)
                i = moinsun;
            else if (annee < anneemin || annee > anneemax)
                i = moinsdeux;
            if (i == pt)
            {
                n = p1976;
                XBB = false;
                // Leap years are found by stepping from 1976 in fours, so a year is flagged only
                // when it lands exactly on 1980, 1984 and so on. Years before 1980 are never
                // flagged; the box's years, 1980 to 2099, hold no other leap years. The loop
                // stops once n passes annee. Example: annee 2024 gives n
                // values 1980 to 2024 and XBB true, then one more step to 2028 ends the loop.
                do
                {
                    n = n + quatre;
                    if (n == annee)
                        XBB = true;
                } while (!(n > annee));
                // The months 1, 3, 5, 7, 8, 10 and 12 have 31 days. February uses the leap flag,
                // and every other valid month gets 30.
                if ((mois == un) || (mois == trois) || (mois == cinq) || (mois == sept) || (mois == huit) || (mois == dix) || (mois == douze))
                    i = t31;
                else if (mois == deux)
                {
                    if (XBB == true)
                        i = t29;
                    else
                        i = t28;
                }
                else
                    i = t30;
            }
            b = i;
            return b;
        }

        public static void io()
        {
        }

        /// <summary>
        /// Forces the class constructors of Borland.Delphi.Units.System and fgeneral to run first.
        /// Their static state is then set before this class calls ha, ge or the key helpers.
        /// </summary>
        static fdateheure()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(fgeneral.Units.fgeneral).TypeHandle);
            // io has an empty body, so this call has no effect.
            io();
        }

        private class co
        {
            FormDateHeure FormDateHeure;

        }
    }
}
