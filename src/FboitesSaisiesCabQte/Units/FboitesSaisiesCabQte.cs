/*
 * Shows a shared modal entry form for barcode and quantity input and returns what the user typed.
 * Color setters and the beep, laser and read-delay switches keep their settings in static fields.
 * BOITESAISIECABGENFONT creates or disposes the shared form instance. The public prompt methods
 * normalize their arguments and pass them to BOITESAISIECABDIV, which fills the form through
 * AFFICHEFORM, shows it with ShowDialog, and reads back the text and any new barcode and its type.
 * It then resets the read delay and the soft trigger. Helper methods check or reformat numeric
 * text using '.' as the decimal separator, and TICKCOMPARE tracks a 100 ms window on
 * Environment.TickCount.
 */
namespace FboitesSaisiesCabQte.Units
{
using System;
using System.Drawing;
using System.Windows.Forms;

    public sealed class FboitesSaisiesCabQte
    {
        /// <summary>
        /// Shared form instance: null until the first creation call, and replaced with a new one
        /// once VG_FisDisposedCF is set.
        /// </summary>
        internal static FormboitesSaisiesCabQte FormboitesSaisiesCabQteGen;
        internal static bool VG_GEnterValide;
        internal static bool VG_Gautobeepval;
        /// <summary>
        /// When true, BOITESAISIECABDIV turns off barcode reading after each dialog closes.
        /// </summary>
        internal static bool VG_GautoLaser;
        /// <summary>
        /// Read delay kept between 0 and 5000 by AUTOCABSOFTTRIGGER; BOITESAISIECABDIV sets it back
        /// to 0 after every dialog.
        /// </summary>
        internal static int VG_GDelaiLct;
        /// <summary>
        /// Set from the last decimal digit of the delay given to AUTOCABSOFTTRIGGER.
        /// </summary>
        internal static bool VG_GPresentation;
        internal static Color VG_GFondBackColor;
        internal static Color VG_GBoutonsBackColor;
        internal static Color VG_GInputBackColor;
        internal static Color VG_GTitreBackColor;
        internal static Color VG_GTitreColor;

        /// <summary>
        /// Colors start as Color.Empty, and Initialisation then sets the flag and delay defaults.
        /// </summary>
        static FboitesSaisiesCabQte()
        {
            VG_GFondBackColor = Color.Empty;
            VG_GBoutonsBackColor = Color.Empty;
            VG_GInputBackColor = Color.Empty;
            VG_GTitreBackColor = Color.Empty;
            VG_GTitreColor = Color.Empty;
            Initialisation();
        }
        
        /// <summary>
        /// Mode 1 resets the color to Color.Empty, Mode 2 stores the given color, and any other
        /// mode leaves it unchanged. The current value is returned in every case, so a call with
        /// Mode 0 works as a getter.
        /// </summary>
        public static Color BOITESAISIECABQTETITREBACKCOLOR(byte Mode, Color TitreBackColor)
        {
            if (Mode == 1)
            {
                VG_GTitreBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GTitreBackColor = TitreBackColor;
            }
            Color color = VG_GTitreBackColor;
            return color;
        }
        
        /// <summary>
        /// Same Mode rule as the title back color: 1 resets, 2 stores, anything else only reads.
        /// </summary>
        public static Color BOITESAISIECABQTETITRECOLOR(byte Mode, Color TitreColor)
        {
            if (Mode == 1)
            {
                VG_GTitreColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GTitreColor = TitreColor;
            }
            Color color = VG_GTitreColor;
            return color;
        }
        
        /// <summary>
        /// Same Mode rule for the input back color.
        /// </summary>
        public static Color BOITESAISIECABQTEINPUTBACKCOLOR(byte Mode, Color InputBackColor)
        {
            if (Mode == 1)
            {
                VG_GInputBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GInputBackColor = InputBackColor;
            }
            Color color = VG_GInputBackColor;
            return color;
        }
        
        /// <summary>
        /// Same Mode rule for the buttons back color.
        /// </summary>
        public static Color BOITESAISIECABQTEBOUTONSBACKCOLOR(byte Mode, Color BtnBackColor)
        {
            if (Mode == 1)
            {
                VG_GBoutonsBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GBoutonsBackColor = BtnBackColor;
            }
            Color color = VG_GBoutonsBackColor;
            return color;
        }
        
        /// <summary>
        /// Same Mode rule for the background color.
        /// </summary>
        public static Color BOITESAISIECABQTEFONDBACKCOLOR(byte Mode, Color FondBackColor)
        {
            if (Mode == 1)
            {
                VG_GFondBackColor = Color.Empty;
            }
            else if (Mode == 2)
            {
                VG_GFondBackColor = FondBackColor;
            }
            Color color = VG_GFondBackColor;
            return color;
        }
        
        /// <summary>
        /// Stores the read delay and the presentation flag that goes with it. A value of zero or
        /// below gives a delay of 0 and clears the flag.
        /// </summary>
        public static void AUTOCABSOFTTRIGGER(int DelaiLct)
        {
            if (DelaiLct > 0)
            {
                // The flag comes from the last digit of the text form: 1509 ends in '9', so the
                // flag is set; 1500 clears it. This test runs before clamping, so 9999 sets the
                // flag and is then stored as 5000.
                if (DelaiLct.ToString()[DelaiLct.ToString().Length - 1] == '9')
                {
                    VG_GPresentation = true;
                }
                else
                {
                    VG_GPresentation = false;
                }
                if (DelaiLct > 5000)
                {
                    DelaiLct = 5000;
                }
            }
            else
            {
                DelaiLct = 0;
                VG_GPresentation = false;
            }
            VG_GDelaiLct = DelaiLct;
        }
        
        public static void AUTOCABBEEPVAL(bool actif) { VG_Gautobeepval = actif; }
        
        public static void AUTOCABLASER(bool actif) { VG_GautoLaser = actif; }
        
        /// <summary>
        /// With creation true, makes sure a usable form exists, building it with the given font.
        /// With false, disposes the current form once. Returns false only if an exception is
        /// thrown.
        /// </summary>
        public static bool BOITESAISIECABGENFONT(bool creation, Font Xfont)
{
bool result2 = true;
try
{
    if (creation == true)
    {
        if (FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen == null)
        {
            FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen = new FormboitesSaisiesCabQte(Xfont);
        }
        else if (FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FisDisposedCF == true)
        {
            // A form flagged as disposed cannot be shown again, so a fresh one takes its place.
            FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen = new FormboitesSaisiesCabQte(Xfont);
        }
    }
    else if (FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen != null)
    {
        if (FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FisDisposedCF != true)
        {
            // The flag is set before Dispose, so a later creation call sees it and builds a new
            // form instead of reusing this one.
            FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FisDisposedCF = true;
            FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.Dispose();
        }
    }
}
catch (Exception)
{
    // Callers treat false as "no form" and skip the dialog.
    result2 = false;
}
bool result3 = result2;
return result3;
}

public static bool BOITESAISIECABGEN(bool creation)
{
// Passes a null font to the form constructor.
bool result = FboitesSaisiesCabQte.BOITESAISIECABGENFONT(creation, (Font)null);
return result;
}
        
        public static void BOITESAISIECABICONE(Icon XIcon)
{
bool val = true;
if (XIcon != (Icon)null)
{
    // The icon is applied only when the form could be created; a null icon is ignored and no form
    // is created.
    if (FboitesSaisiesCabQte.BOITESAISIECABGEN(true) == val)
    {
        FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.Icon = XIcon;
    }
}
}

/// <summary>
/// Core dialog path. It ensures the form exists, hands every argument to AFFICHEFORM, and shows the
/// form modally. It then returns the entered text and fills Cabnew and TypeCabNew. On cancel, or if
/// the form cannot be created, the result is "\0" when bit 0 of extra is set, otherwise "".
/// Whatever the outcome, it ends by calling REGLECABACTIVE, zeroing the read delay and sending a
/// soft trigger with 0, 0.
/// </summary>
internal static string BOITESAISIECABDIV(Form XformAppelante, int PanneauPosTop, byte ModeAff, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, string saisie, string listecarautorise, int lgmin, int lgmax, double valmin, double valmax, uint extra, byte bip, double saisier, string TexteQteASaisir, string TexteQteDefaut, double saisiedefautr, string CabOrig1, string CabOrig2, int CabposDeb, int CabposQte, int CablgQte, ref string Cabnew, ref char TypeCabNew)
{
bool val = true;
string result;
if (FboitesSaisiesCabQte.BOITESAISIECABGEN(true) == val)
{
    FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.AFFICHEFORM(XformAppelante, PanneauPosTop, ModeAff, infotitre, infolabel, textebtnAnnuler, textebtnOk, saisie, listecarautorise, lgmin, lgmax, valmin, valmax, extra, bip, saisier, TexteQteASaisir, TexteQteDefaut, saisiedefautr, CabOrig1, CabOrig2, CabposDeb, CabposQte, CablgQte);
    if (FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.ShowDialog() == DialogResult.OK)
    {
        // Starts with no type, so a path that finds no type returns '\0'.
        TypeCabNew = '\0';
        result = FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FTexteSaisi;
        // The form reports whether the user left by reading a new barcode rather than by entering
        // a value.
        if (FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FSortieSurCabNew == val)
        {
            Cabnew = FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FCabNew;
            if (!string.IsNullOrEmpty(Cabnew))
            {
                TypeCabNew = FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FtypeCabNew;
            }
            // A new barcode whose type is 0 or 255 is discarded.
            if (TypeCabNew == 0 || TypeCabNew == 255)
            {
                Cabnew = "";
            }
        }
        else
        {
            Cabnew = "";
            // ModeAff 255 is the value used by the simple prompt methods; only then is the type of
            // the read barcode passed back, and only for non-empty text.
            if (ModeAff == 255)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    TypeCabNew = FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.VG_FtypeCabLu;
                }
            }
        }
        // 255 is never returned as a type; it becomes '\0'.
        if (TypeCabNew == 255)
        {
            TypeCabNew = '\0';
        }
    }
    else
    {
        Cabnew = "";
        TypeCabNew = '\0';
        // Bit 0 of extra lets the caller tell a cancel ("\0") apart from an empty entry ("").
        if ((extra & 1u) == 1u)
        {
            result = "\0";
        }
        else
        {
            result = "";
        }
    }
    // Stops the form's read-delay timer on both the OK and the cancel path.
    FboitesSaisiesCabQte.FormboitesSaisiesCabQteGen.TIMERDELAILCTSTOP();
    if (FboitesSaisiesCabQte.VG_GautoLaser == val)
    {
        FDecodeurGen.Units.FDecodeurGen.DCDACTIVELECTURE(false, FDecodeurGen.TypeDeDevice.Barcode);
    }
}
else
{
    Cabnew = "";
    TypeCabNew = '\0';
    if ((extra & 1u) == 1u)
    {
        result = "\0";
    }
    else
    {
        result = "";
    }
}
// These resets run on every path, including when the form could not be created, so the next prompt
// starts with a zero delay.
FRegles.Units.FRegles.REGLECABACTIVE();
FboitesSaisiesCabQte.VG_GDelaiLct = 0;
FDecodeurGen.Units.FDecodeurGen.DCDSOFTTRIGGER(FDecodeurGen.TypeDeDevice.Barcode, 0, 0);
return result;
}

/// <summary>
/// Decimal prompt. It normalizes the bounds, the initial text and the decimal count, derives the
/// allowed-character code and the length limits, and runs BOITESAISIECABDIV. It then parses the
/// answer back into saisier and returns it as text with '.' as the separator. A cancel or an
/// unparsable answer gives saisier 0.
/// </summary>
public static string BOITESAISIECABDECIMAL(Form XformAppelante, int PanneauPosTop, byte ModeAff, string infotitre, string infolabel, string textebtnAnnuler, string textebtnOk, string saisie, bool signe, byte nbdecimale, double valmin, double valmax, uint extra, byte bip, ref double saisier, string TexteQteASaisir, string TexteQteDefaut, double saisiedefautr, string CabOrig1, string CabOrig2, int CabposDeb, int CabposQte, int CablgQte, ref string CabNew, ref char TypeCabNew)
{
bool val = true;
// Any ModeAff above 5, 255 included, becomes 0, so the decimal prompt never uses the simple-prompt
// behavior.
if (ModeAff > 5)
{
    ModeAff = 0;
}
if (ModeAff == 255)
{
    ModeAff = 0;
}
// Current decimal separator. Wherever it is not '.', its first occurrence in the text is replaced
// with '.' so the text can be parsed the same way in every locale.
char array = fgeneral.Units.fgeneral.CARSEPDECIMAL();
if (string.IsNullOrEmpty(saisie))
{
    saisie = saisier.ToString();
}
if (array != '.')
{
    int num = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.StrGetChar(Convert.ToChar(array)), saisie);
    if (num > 0)
    {
        Borland.Delphi.Units.System.StrPutChar(ref saisie, num - 1, Convert.ToChar('.'));
    }
}
bool flag = false;
int num2 = 0;
int num3 = 0;
// Unsigned entry cannot go below zero, so negative bounds are raised to 0.
if (!signe)
{
    if (valmin < 0.0)
    {
        valmin = 0.0;
    }
    if (valmax < 0.0)
    {
        valmax = 0.0;
    }
}
// A zero maximum with a positive minimum means no upper limit: valmin 5 and valmax 0 give valmax
// 999999999. Otherwise a maximum below the minimum is raised to the minimum.
if (valmax == 0.0)
{
    if (valmin > 0.0)
    {
        valmax = 999999999.0;
        if (valmax < valmin)
        {
            valmax = valmin;
        }
    }
}
else if (valmax < valmin)
{
    valmax = valmin;
}
string text;
// Picks the code passed as the allowed-character list: "$1"/"$7" for no decimals, "$2n"/"$4n" for
// n decimals, unsigned/signed. VERIFCABENTIEROUDECIMAL maps the same codes back to decimal counts.
// Any count above 8 is treated as 9.
switch (nbdecimale)
{
    case 0:
        text = ((!signe) ? "$1" : "$7");
        break;
    case 1:
        text = ((!signe) ? "$21" : "$41");
        break;
    case 2:
        text = ((!signe) ? "$22" : "$42");
        break;
    case 3:
        text = ((!signe) ? "$23" : "$43");
        break;
    case 4:
        text = ((!signe) ? "$24" : "$44");
        break;
    case 5:
        text = ((!signe) ? "$25" : "$45");
        break;
    case 6:
        text = ((!signe) ? "$26" : "$46");
        break;
    case 7:
        text = ((!signe) ? "$27" : "$47");
        break;
    case 8:
        text = ((!signe) ? "$28" : "$48");
        break;
    default:
        text = ((!signe) ? "$29" : "$49");
        nbdecimale = 9;
        break;
}
// Both bounds zero means no range check and no length limits.
if (valmin == 0.0 && valmax == 0.0)
{
    flag = true;
}
else
{
    // Length limits are taken from the integer digits of the bounds. Example: valmin 0, valmax
    // 250, 2 decimals, signed gives lgmin 1 and lgmax 3 + 2 + 1 (point) + 1 (sign) = 7.
    int num4 = (int)Borland.Delphi.Units.System.trunc(valmin);
    if (num4 < 0)
    {
        num4 *= -1;
    }
    int num5 = (int)Borland.Delphi.Units.System.trunc(valmax);
    if (num5 < 0)
    {
        num5 *= -1;
    }
    num2 = num4.ToString().Length;
    num3 = num5.ToString().Length;
    if (nbdecimale > 0)
    {
        num3 = num3 + nbdecimale + 1;
    }
    if (signe == val)
    {
        num3++;
    }
}
if (flag == val)
{
    num2 = 0;
    num3 = 0;
    valmin = 0.0;
    valmax = 0.0;
}
if (string.IsNullOrEmpty(saisie))
{
    if (!flag)
    {
        if (saisier < valmin)
        {
            saisier = valmin;
        }
        else if (saisier > valmax)
        {
            saisier = valmax;
        }
    }
    saisie = saisier.ToString();
    if (array != '.')
    {
        int num6 = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.StrGetChar(Convert.ToChar(array)), saisie);
        if (num6 > 0)
        {
            Borland.Delphi.Units.System.StrPutChar(ref saisie, num6 - 1, Convert.ToChar('.'));
        }
    }
}
else
{
    int num7 = 0;
    // Val reports a nonzero error code when the text cannot be parsed; in that case the field
    // starts empty and saisier falls back to valmin.
    saisier = Borland.Delphi.Units.System.Val(saisie, ref num7);
    if (num7 != 0)
    {
        saisie = "";
        saisier = valmin;
    }
    else
    {
        // An initial value outside an active range is dropped the same way.
        if (!flag && (saisier < valmin || saisier > valmax))
        {
            saisie = "";
            saisier = valmin;
        }
        if (!string.IsNullOrEmpty(saisie))
        {
            saisie = saisier.ToString();
            if (array != '.')
            {
                int num8 = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.StrGetChar(Convert.ToChar(array)), saisie);
                if (num8 > 0)
                {
                    Borland.Delphi.Units.System.StrPutChar(ref saisie, num8 - 1, Convert.ToChar('.'));
                }
            }
            // Signed entry shows positive values with an explicit '+'.
            if (signe == val && saisier > 0.0)
            {
                saisie = "+" + saisie;
            }
        }
    }
}
string text2 = FboitesSaisiesCabQte.BOITESAISIECABDIV(XformAppelante, PanneauPosTop, ModeAff, infotitre, infolabel, textebtnAnnuler, textebtnOk, saisie, text, num2, num3, valmin, valmax, extra, bip, saisier, TexteQteASaisir, TexteQteDefaut, saisiedefautr, CabOrig1, CabOrig2, CabposDeb, CabposQte, CablgQte, ref CabNew, ref TypeCabNew);
// "\0" (cancel with bit 0 of extra) and "" both count as no value.
if (text2 == "\0" || string.IsNullOrEmpty(text2))
{
    saisier = 0.0;
    CabNew = "";
}
else
{
    int argerror = 0;
    // The answer is parsed again and rebuilt from the number, so the returned text is always in
    // normalized form with '.'.
    saisier = Borland.Delphi.Units.System.Val(text2, ref argerror);
    if (argerror != 0)
    {
        text2 = "";
        saisier = 0.0;
    }
    else
    {
        text2 = saisier.ToString();
        if (array != '.')
        {
            int num10 = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.StrGetChar(Convert.ToChar(array)), text2);
            if (num10 > 0)
            {
                Borland.Delphi.Units.System.StrPutChar(ref text2, num10 - 1, Convert.ToChar('.'));
            }
        }
        // Signed results always carry a sign: zero and positive values get '+', and negative
        // values already start with '-'.
        if (signe == val && saisier >= 0.0 && text2[0] != '+')
        {
            text2 = "+" + text2;
        }
    }
}

string result = text2;
// Lets pending window messages be processed after the modal dialog closes, before control returns
// to the caller.
Application.DoEvents();
return result;
    }
    
    public static string BOITESAISIECABSIMPLEPROMPT(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string texteAsaisir, string textebtnAnnuler, string textebtnOk, string saisie, string listecarautorise, int lgmin, int lgmax, uint extra, byte bip)
{
string cabNew = null;
char typeCabNew = '\0';
// ModeAff 255 and zero bounds mean free text with no range; the barcode outputs are discarded.
string result = FboitesSaisiesCabQte.BOITESAISIECABDIV(XformAppelante, PanneauPosTop, 255, infotitre, infolabel, textebtnAnnuler, textebtnOk, saisie, listecarautorise, lgmin, lgmax, 0.0, 0.0, extra, bip, 0.0, texteAsaisir, "", 0.0, "", "", 0, 0, 0, ref cabNew, ref typeCabNew);
Application.DoEvents();
return result;
}

public static string BOITESAISIECABSIMPLEPROMPTTYPE(Form XformAppelante, int PanneauPosTop, string infotitre, string infolabel, string texteAsaisir, string textebtnAnnuler, string textebtnOk, string saisie, string listecarautorise, int lgmin, int lgmax, uint extra, byte bip, ref char TypeCab)
{
string cabNew = null;
// Same as BOITESAISIECABSIMPLEPROMPT, but passes CabposDeb 1 and returns the barcode type through
// TypeCab.
string result = FboitesSaisiesCabQte.BOITESAISIECABDIV(XformAppelante, PanneauPosTop, 255, infotitre, infolabel, textebtnAnnuler, textebtnOk, saisie, listecarautorise, lgmin, lgmax, 0.0, 0.0, extra, bip, 0.0, texteAsaisir, "", 0.0, "", "", 1, 0, 0, ref cabNew, ref TypeCab);
Application.DoEvents();
return result;
}
        
        /// <summary>
        /// True only for non-empty text that Val parses and that lies within [MinSaisie, maxSaisie]
        /// inclusive. A range of 0 to 0 accepts any number.
        /// </summary>
        internal static bool VALMINMAXCOMP(string ligsaisie, double MinSaisie, double maxSaisie)
{
bool result = false;
int argerror = default(int);
if (!string.IsNullOrEmpty(ligsaisie))
{
    double num = Borland.Delphi.Units.System.Val(ligsaisie, ref argerror);
    if (argerror == 0)
    {
        if (MinSaisie == 0.0 && maxSaisie == 0.0)
        {
            result = true;
        }
        else if (num >= MinSaisie && num <= maxSaisie)
        {
            result = true;
        }
    }
}
return result;
}

/// <summary>
/// Checks a barcode text as a number. It returns the value rebuilt with '.' as separator when it
/// parses, has no more decimals than the ListeCarAutorise code allows, and fits the range. It
/// returns "" otherwise.
/// </summary>
public static string VERIFCABENTIEROUDECIMAL(string Cablu, string ListeCarAutorise, double MinSaisie, double maxSaisie)
{
Cablu = fgeneral.Units.fgeneral.SUPESPACE(Cablu, 0);
string result = "";
if (!string.IsNullOrEmpty(Cablu))
{
    // A comma is accepted as the decimal point whatever the locale; only its first occurrence is
    // replaced.
    int num = Borland.Delphi.Units.System.Pos(",", Cablu);
    if (num > 0)
    {
        Borland.Delphi.Units.System.StrPutChar(ref Cablu, num - 1, '.');
    }
    int argerror = default(int);
    double num2 = Borland.Delphi.Units.System.Val(Cablu, ref argerror);
    if (argerror == 0)
    {
        char array = fgeneral.Units.fgeneral.CARSEPDECIMAL();
        // The text is rebuilt from the parsed number, so the decimal count below is taken from
        // that number's text and not from the characters typed.
        Cablu = num2.ToString();
        if (array != '.')
        {
            int num3 = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.StrGetChar(Convert.ToChar(array)), Cablu);
            if (num3 > 0)
            {
                Borland.Delphi.Units.System.StrPutChar(ref Cablu, num3 - 1, Convert.ToChar('.'));
            }
        }
        int num4;
        // Reverse of the code table in BOITESAISIECABDECIMAL; any unknown code allows no decimals.
        if (ListeCarAutorise == "$1")
        {
            num4 = 0;
        }
        else if (ListeCarAutorise == "$21")
        {
            num4 = 1;
        }
        else if (ListeCarAutorise == "$22")
        {
            num4 = 2;
        }
        else if (ListeCarAutorise == "$23")
        {
            num4 = 3;
        }
        else if (ListeCarAutorise == "$24")
        {
            num4 = 4;
        }
        else if (ListeCarAutorise == "$25")
        {
            num4 = 5;
        }
        else if (ListeCarAutorise == "$26")
        {
            num4 = 6;
        }
        else if (ListeCarAutorise == "$27")
        {
            num4 = 7;
        }
        else if (ListeCarAutorise == "$28")
        {
            num4 = 8;
        }
        else if (ListeCarAutorise == "$29")
        {
            num4 = 9;
        }
        else if (ListeCarAutorise == "$7")
        {
            num4 = 0;
        }
        else if (ListeCarAutorise == "$41")
        {
            num4 = 1;
        }
        else if (ListeCarAutorise == "$42")
        {
            num4 = 2;
        }
        else if (ListeCarAutorise == "$43")
        {
            num4 = 3;
        }
        else if (ListeCarAutorise == "$44")
        {
            num4 = 4;
        }
        else if (ListeCarAutorise == "$45")
        {
            num4 = 5;
        }
        else if (ListeCarAutorise == "$46")
        {
            num4 = 6;
        }
        else if (ListeCarAutorise == "$47")
        {
            num4 = 7;
        }
        else if (ListeCarAutorise == "$48")
        {
            num4 = 8;
        }
        else if (ListeCarAutorise == "$49")
        {
            num4 = 9;
        }
        else
        {
            num4 = 0;
        }
        if (MinSaisie != 0.0 || maxSaisie != 0.0)
        {
            // With an active range whose minimum is not negative, any minus sign rejects the
            // value.
            if (MinSaisie >= 0.0 && Borland.Delphi.Units.System.Pos("-", Cablu) > 0)
            {
                Cablu = "";
            }
        }
        int num5;
        if (!string.IsNullOrEmpty(Cablu))
        {
            // Decimal digits are counted after the 1-based position of '.': "12.345" has length 6
            // with '.' at 3, so 3 decimals.
            int num6 = Borland.Delphi.Units.System.Pos(".", Cablu);
            if (num6 > 0)
            {
                num5 = Cablu.Length - num6;
            }
            else
            {
                num5 = 0;
            }
            // With no decimals allowed, any fractional part rejects the value; otherwise only more
            // decimals than allowed does.
            if (num4 == 0)
            {
                if (num5 != 0)
                {
                    Cablu = "";
                }
            }
            else if (num5 > num4)
            {
                Cablu = "";
            }
        }
        if (!string.IsNullOrEmpty(Cablu))
        {
            // Inclusive range check, skipped when both bounds are 0.
            if (MinSaisie != 0.0 || maxSaisie != 0.0)
            {
                if (num2 < MinSaisie)
                {
                    Cablu = "";
                }
                else if (num2 > maxSaisie)
                {
                    Cablu = "";
                }
            }
        }
        result = Cablu;
    }
}
return result;
}

/// <summary>
/// Formats with the current culture, then replaces the first local separator with '.'.
/// </summary>
internal static string CONVREALTOSTRING(double valeurr)
{
string s = valeurr.ToString();
if (fgeneral.Units.fgeneral.CARSEPDECIMAL() != '.')
{
    int num = Borland.Delphi.Units.System.Pos(Borland.Delphi.Units.System.StrGetChar(Convert.ToChar(fgeneral.Units.fgeneral.CARSEPDECIMAL())), s);
    if (num > 0)
    {
        Borland.Delphi.Units.System.StrPutChar(ref s, num - 1, Convert.ToChar('.'));
    }
}
string result = s;
return result;
}
        
        /// <summary>
        /// Tells whether one more character may be added to an entry with no decimal point. It
        /// blocks once the length reaches MaxEntier, or MaxEntier+1 when a '+' is present, or
        /// MinEntier+1 when a '-' is present. It always allows when a '.' is present or either
        /// limit is 0. Example: MaxEntier 3 allows "12" but not "123".
        /// </summary>
        internal static bool TESTCHIFFREOK(string saisiecour, int MinEntier, int MaxEntier)
{
bool result = false;
int num = Borland.Delphi.Units.System.Pos(".", saisiecour);
if (num == 0 && MinEntier != 0 && MaxEntier != 0)
{
    int num2 = Borland.Delphi.Units.System.Pos("+", saisiecour);
    int num3 = Borland.Delphi.Units.System.Pos("-", saisiecour);
    int num4;
    // A '-' takes precedence over a '+' when choosing the limit.
    if (num3 > 0)
    {
        num4 = MinEntier + 1;
    }
    else if (num2 > 0)
    {
        num4 = MaxEntier + 1;
    }
    else
    {
        num4 = MaxEntier;
    }
    if ((saisiecour?.Length ?? 0) >= num4)
    {
        result = false;
    }
    else
    {
        result = true;
    }
}
else
{
    result = true;
}
return result;
}
        
        /// <summary>
        /// Returns 0 when no tick is stored or when the current tick is at least 100 ms past the
        /// stored one. Otherwise it returns the current tick, so callers that store the result
        /// extend the window on each call. Example: stored 1000, now 1050 gives 1050; now 1150
        /// gives 0.
        /// </summary>
        internal static int TICKCOMPARE(int DernierTickErreur)
{
if (DernierTickErreur != 0)
{
    int tickCount = Environment.TickCount;
    // 0 means "nothing stored", so a current tick of exactly 0 is changed to 1.
    if (tickCount == 0)
    {
        tickCount = 1;
    }
    long num = DernierTickErreur;
    // Environment.TickCount is an int and turns negative after it wraps. When the current and
    // stored ticks have different signs, the window is treated as expired and 0 is returned.
    if (tickCount < 0)
    {
        if (num < 0)
        {
            if (tickCount > num)
            {
                num += 100L;
                if (num >= 0)
                {
                    DernierTickErreur = 0;
                }
                else if (tickCount > num)
                {
                    DernierTickErreur = 0;
                }
                else
                {
                    DernierTickErreur = tickCount;
                }
            }
            else if (tickCount == num)
            {
                DernierTickErreur = tickCount;
            }
            else
            {
                DernierTickErreur = 0;
            }
        }
        else
        {
            DernierTickErreur = 0;
        }
    }
    else if (num < 0)
    {
        DernierTickErreur = 0;
    }
    else
    {
        // Both ticks are non-negative: the value is still in the window while now < stored + 100.
        num += 100L;
        if (tickCount < num)
        {
            DernierTickErreur = tickCount;
        }
        else
        {
            DernierTickErreur = 0;
        }
    }
}
int result = DernierTickErreur;
return result;
}
        
        /// <summary>
        /// Resets the flags and the read delay to their defaults; the colors are not touched. The
        /// static constructor calls it, and callers may call it again.
        /// </summary>
        public static void Initialisation()
{
VG_GEnterValide = true;
VG_Gautobeepval = true;
VG_GautoLaser = true;
VG_GDelaiLct = 0;
VG_GPresentation = false;
}
}
}
