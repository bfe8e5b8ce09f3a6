/*
 * Picks the program's language file and looks up translated messages in it, falling back to the
 * caller's native text. ip runs from the static constructor: it fills an upper-case table, detects
 * a Coredll.dll device and derives the .Lng and .Lni names from the running module's path.
 * ILANGLITLNI then reads the Use and Alt numbers from the .Lni file, chooses a numbered .Lng file
 * and indexes its [sections] by line number. IMSG finds a section's line through IPOSSECTION,
 * scans from there with ILANGRECHMSG for a "No.Position=" key, and expands % parameters, %#n count
 * choices and | line breaks. All members share the static fields, and ip leaves ILangActivation
 * false, so until it is set true IMSG returns the native text and the file readers return empty or
 * false.
 */
namespace fChoixLangue.Units
{
    using System;
    using System.Collections;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// Holds the language state; its fields and methods are all static, and the static constructor
    /// prepares them before first use.
    /// </summary>
    public sealed class fChoixLangue
    {
        /// <summary>
        /// Current language number, mnemonic and label. ip sets them to "1", "FR" and "Français".
        /// ILANGLITLNI replaces them with the values from the "0.&lt;no&gt;=" line of the chosen
        /// .Lng file, or resets them to those defaults when that line is missing. The number is the
        /// prefix of every message key.
        /// </summary>
        internal static string ILangCourantNo;
        internal static string ILangCourantMnemo;
        internal static string ILangCourantLibelle;
        /// <summary>
        /// Number used when the .Lni file has no Use entry or an empty one; ip sets it to "1".
        /// </summary>
        internal static string ILangNative;
        /// <summary>
        /// Alternate language whose keys ILANGRECHMSG also tries. ip gives it "2", "EN" and
        /// "English", and ILANGLITLNI sets it the same way as the current language.
        /// </summary>
        internal static string ILangAltNo;
        internal static string ILangAltMnemo;
        internal static string ILangAltLibelle;
        /// <summary>
        /// True only when the current and alternate numbers differ, so a lookup does not test the
        /// same key twice; ILANGLITLNI recomputes it.
        /// </summary>
        internal static bool ILangAltRech;
        /// <summary>
        /// Base name of the language files: the module file name without its extension, and on a
        /// Coredll.dll device without a trailing "CF".
        /// </summary>
        internal static string INomFicILang;
        internal static string INomFicILangLni;
        internal static string INomFicILangLng;
        /// <summary>
        /// Directory searched for .Lng files; it is set to the module's directory, which
        /// ILANGECLATENOMFIC returns without a trailing backslash.
        /// </summary>
        internal static string IRepFicILangLng;
        internal static string IRepAppli;
        internal static string IPathNomFicILangLni;
        /// <summary>
        /// Full paths built as directory + "\" + file name. ILANGLITLNI later points the .Lng path
        /// at a numbered file such as Appli_2.Lng, and each reading method opens whatever path is
        /// stored at that moment.
        /// </summary>
        internal static string IPathNomFicILangLng;
        /// <summary>
        /// Parallel arrays: entry i holds an upper-cased section name and the 1-based line number
        /// of its "[...]" header in the .Lng file. ILANGRECHERCHE rebuilds both when asked to read
        /// sections, and the numbers match the file only while it is unchanged.
        /// </summary>
        internal static string[] ITabNomSections;
        internal static int[] ITabPosSections;
        /// <summary>
        /// Master switch. While it is false, IMSG uses the native text, though the % and | handling
        /// still runs on it, and the file readers return empty results. ip sets it to false.
        /// </summary>
        internal static bool ILangActivation;
        /// <summary>
        /// Set by ip when \Windows\Coredll.dll exists; it enables the window calls in FORMSURTOP
        /// and the "CF" trimming of the file name.
        /// </summary>
        internal static bool ILangPda;
        /// <summary>
        /// Upper-case table for character codes 0 to 255, filled by ILANGINITTABUPCHAR; higher
        /// codes are handled outside the table in ILANGUPCASESTR.
        /// </summary>
        internal static char[] ILangTabUpcaseChar;
        /// <summary>
        /// Colour settings, all Color.Empty after the static constructor.
        /// </summary>
        internal static Color ILangFondBackColor;
        internal static Color ILangBoutonsBackColor;
        internal static Color ILangInputBackColor;
        internal static Color ILangTitreBackColor;
        internal static Color ILangTitreColor;


        /// <summary>
        /// Coredll.dll imports. The shown calls to them are inside FORMSURTOP behind the ILangPda
        /// check, so they are not reached where that DLL file is absent.
        /// </summary>
        [DllImport("Coredll.dll", CharSet=CharSet.Auto)]
        internal static extern bool SetForegroundWindow(IntPtr HwndFen);
        [DllImport("Coredll.dll", CharSet=CharSet.Auto)]
        internal static extern bool SetWindowPos(IntPtr hWndFen, int hWndInsertAfter, int x, int y, int cx, int cy, int uFlags);
        [DllImport("Coredll.dll", CharSet=CharSet.Auto)]
        internal static extern IntPtr GetCapture();

        /// <summary>
        /// Runs the helper class's type initializer first, then allocates the 256-entry table
        /// before ip runs, because ip fills that table and its later steps upper-case text through
        /// it.
        /// </summary>
        static fChoixLangue()
        {
            RuntimeHelpers.RunClassConstructor(typeof(Borland.Delphi.Units.System).TypeHandle);
            ILangTabUpcaseChar = new char[0x100];
            ILangFondBackColor = Color.Empty;
            ILangBoutonsBackColor = Color.Empty;
            ILangInputBackColor = Color.Empty;
            ILangTitreBackColor = Color.Empty;
            ILangTitreColor = Color.Empty;
            ip();
        }

        /// <summary>
        /// Uses char.ToUpper, which follows the current culture, so the table reflects the culture
        /// at type initialization. car starts at 0 and the loop exits once it has been stepped to
        /// 0x100, so codes 0 through 255 are written and index 256 is never used.
        /// </summary>
        internal static void ILANGINITTABUPCHAR()
        {
            char car = '\0';
            do
            {
                ILangTabUpcaseChar[car] = char.ToUpper(car);
                car = (char)(car + '\x0001');
            }
            while (car != '\x0100');
        }

        /// <summary>
        /// Upper-cases a string one character at a time; the 1-based index is turned into a 0-based
        /// one for access. A null string has length 0 and comes back as null.
        /// </summary>
        internal static string ILANGUPCASESTR(string lig)
        {
            int length = (lig != null) ? lig.Length : 0;
            for (int index = 1; index <= length; index++)
            {
                try
                {
                    // A character above code 255 makes the table lookup throw
                    // IndexOutOfRangeException; the catch then takes char.ToUpper of that
                    // character instead, so such characters are still upper-cased.
                    Borland.Delphi.Units.System.hg(ref lig, index - 1, ILangTabUpcaseChar[lig[index - 1]]);
                }
                catch (Exception exception)
                {
                    Borland.Delphi.Units.System.fx = exception;
                    Borland.Delphi.Units.System.hg(ref lig, index - 1, char.ToUpper(lig[index - 1]));
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            return lig;
        }

        /// <summary>
        /// Turns a number into decimal text for keys and file names: 12 gives "12".
        /// </summary>
        internal static string ILANGNT(int UnNum)
        {
            return UnNum.ToString();
        }

        /// <summary>
        /// Upper-casing entry point used for section names, .Lni keys and the "CF" test;
        /// ILANGUPCASESTR does the work.
        /// </summary>
        internal static string ILANGMAJUS(string UneLig)
        {
            return ILANGUPCASESTR(UneLig);
        }

        /// <summary>
        /// Returns the .Lng directory, which after ip equals the module directory.
        /// </summary>
        internal static string ILANGREPFIC()
        {
            return IRepFicILangLng;
        }

        /// <summary>
        /// Copies out the current and alternate language number, mnemonic and label as ILANGLITLNI
        /// last set them.
        /// </summary>
        internal static void ILANGINFOS(ref string CourantNo, ref string CourantMnemo, ref string CourantLibelle, ref string AltNo, ref string AltMnemo, ref string AltLibelle)
        {
            CourantNo = ILangCourantNo;
            CourantMnemo = ILangCourantMnemo;
            CourantLibelle = ILangCourantLibelle;
            AltNo = ILangAltNo;
            AltMnemo = ILangAltMnemo;
            AltLibelle = ILangAltLibelle;
        }

        /// <summary>
        /// Finds message number position in the section whose header is on line Poslig of the
        /// current .Lng file. Returns the text after the current-language key, else the text after
        /// the alternate key, else the "\0" sentinel. The sentinel is also the result for a
        /// non-positive Poslig or position, or when the file cannot be opened. It differs from "",
        /// so an empty translation still counts as found.
        /// </summary>
        internal static string ILANGRECHMSG(int Poslig, int position)
        {
            string message = "\0";
            if ((Poslig > 0) & (position > 0))
            {
                string altKey;
                // Keys have the form "<language no>.<position>="; with current language 1 and
                // position 12 the key is "1.12=", which matches only at the start of a line.
                string currentKey = ILangCourantNo + "." + ILANGNT(position) + "=";
                // With the alternate search off the key is left empty, and the empty-key guard
                // below then skips alternate matching.
                if (ILangAltRech)
                {
                    altKey = ILangAltNo + "." + ILANGNT(position) + "=";
                }
                else
                {
                    altKey = "";
                }
                string altMessage = "\0";
                int lineNumber = 0;
                bool inSection = false;
                byte stop = 0;
                StreamReader reader;
                try
                {
                    // The file is reopened for each lookup with Encoding.Default; a failure to
                    // open leaves reader null and the sentinel as the result.
                    reader = new StreamReader(IPathNomFicILangLng, System.Text.Encoding.Default);
                }
                catch (Exception exception)
                {
                    Borland.Delphi.Units.System.fx = exception;
                    reader = null;
                    Borland.Delphi.Units.System.fx = null;
                }
                if (reader != null)
                {
                    // stop is 0 while reading, 2 once the section ends or the current key is
                    // found, and 1 after a read error; any non-zero value ends the loop and keeps
                    // what was found so far.
                    while ((stop == 0) && (reader.Peek() >= 0))
                    {
                        try
                        {
                            string line = reader.ReadLine();
                            lineNumber++;
                            // Line numbers count every line, empty ones included, the same way
                            // ILANGRECHERCHE counted them when it stored Poslig. So this line is
                            // the section's own header, and only the lines after it are examined.
                            if (lineNumber == Poslig)
                            {
                                inSection = true;
                            }
                            else if (inSection && (line != ""))
                            {
                                // The next "[" header closes the section, so keys with the same
                                // number in later sections are not reached.
                                if (line[0] == '[')
                                {
                                    stop = 2;
                                }
                                else if (line[0] != ';')
                                {
                                    // A current-language match ends the scan at once. An alternate
                                    // match is only remembered, so a later current-language line
                                    // in the same section still wins, and of several alternate
                                    // lines the last one is kept.
                                    if (Borland.Delphi.Units.System.Pos(currentKey, line) == 1)
                                    {
                                        stop = 2;
                                        // The arguments are the 1-based start key.Length + 1 and
                                        // the count line.Length - key.Length. For "1.12=Bonjour"
                                        // these are 6 and 7, the positions of "Bonjour".
                                        message = Borland.Delphi.Units.System.hd(line, currentKey.Length + 1, line.Length - currentKey.Length);
                                    }
                                    else if ((altKey != "") && (Borland.Delphi.Units.System.Pos(altKey, line) == 1))
                                    {
                                        altMessage = Borland.Delphi.Units.System.hd(line, altKey.Length + 1, line.Length - altKey.Length);
                                    }
                                }
                            }
                        }
                        catch (Exception exception)
                        {
                            Borland.Delphi.Units.System.fx = exception;
                            stop = 1;
                            Borland.Delphi.Units.System.fx = null;
                        }
                    }
                    try
                    {
                        reader.Close();
                    }
                    catch (Exception exception)
                    {
                        Borland.Delphi.Units.System.fx = exception;
                        Borland.Delphi.Units.System.fx = null;
                    }
                    // Without a current-language hit the alternate text is used; it is still "\0"
                    // when the alternate key was absent or not searched.
                    if (Borland.Delphi.Units.System.ha(message, "\0") == 0)
                    {
                        message = altMessage;
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// Maps a section name to the line number of its header. Matching ignores case because the
        /// stored names were upper-cased when indexed: "messages" and "Messages" both find
        /// "MESSAGES". Returns 0 when no sections are indexed, the name is empty or nothing
        /// matches, and ILANGRECHMSG treats 0 as not found. With duplicate names the first header
        /// wins.
        /// </summary>
        internal static int IPOSSECTION(string SectionLng)
        {
            int count;
            int position = 0;
            if (ITabNomSections != null)
            {
                count = ITabNomSections.Length;
            }
            else
            {
                count = 0;
            }
            if (count > 0)
            {
                SectionLng = ILANGMAJUS(SectionLng);
                if (Borland.Delphi.Units.System.ha(SectionLng, "") != 0)
                {
                    for (int index = 0; index < count; index++)
                    {
                        if (Borland.Delphi.Units.System.ha(SectionLng, ITabNomSections[index]) == 0)
                        {
                            position = ITabPosSections[index];
                            break;
                        }
                    }
                }
            }
            return position;
        }

        /// <summary>
        /// Returns parameter NoParam (1-based) from a list whose values are separated by '\0'
        /// characters. For "3\0fichier", NoParam 1 gives "3", 2 gives "fichier" and 3 gives "".
        /// NoParam 0 or less also gives "", because the counter starts at 1 and only rises.
        /// </summary>
        internal static string IPARAMETRES(string parametres, int NoParam)
        {
            string result = "";
            int paramNumber = 1;
            int length = (parametres != null) ? parametres.Length : 0;
            for (int index = 1; index <= length; index++)
            {
                char ch = parametres[index - 1];
                if (ch == '\0')
                {
                    paramNumber++;
                    // Once the counter has passed the wanted parameter nothing more can be added,
                    // so the scan stops early.
                    if (paramNumber > NoParam)
                    {
                        break;
                    }
                }
                else if (paramNumber == NoParam)
                {
                    result = result + Borland.Delphi.Units.System.hj(ch);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the translated text for message position in section SectionLng, or msgnatif when
        /// translation is off or no key is found, then expands parameters and line breaks. In
        /// parametres the values are separated by '\0', and each % placeholder takes the next value
        /// in order, whether it is plain or a count choice.
        /// </summary>
        public static string IMSG(string SectionLng, int position, string msgnatif, string parametres)
        {
            string textZero = null;
            string textOne = null;
            string textMany = null;
            string textOther = null;
            string paramValue = null;
            int paramError = 0;
            string message;
            // When translation is off the file is not read at all, but the parameter and |
            // handling below still apply to msgnatif.
            if (!ILangActivation)
            {
                message = msgnatif;
            }
            else
            {
                message = ILANGRECHMSG(IPOSSECTION(SectionLng), position);
                if (Borland.Delphi.Units.System.ha(message, "\0") == 0)
                {
                    message = msgnatif;
                }
            }
            // Parameters are expanded only when both the message and the parameter list are
            // non-empty; otherwise every % stays in the text as written.
            if ((Borland.Delphi.Units.System.ha(message, "") != 0) && (Borland.Delphi.Units.System.ha(parametres, "") != 0))
            {
                string source = message;
                message = "";
                int length = (source != null) ? source.Length : 0;
                int paramCount = 0;
                // percentState is 1 while a % is handled and 2 once "%%" has written its literal
                // '%'. state drives the count-choice parser: 0 plain text, 1 on the '#', 2
                // expecting a slot digit, 3 collecting slot text, 4 after "##", 5 closed by a
                // character that is still written out, 6 closed by a final '#'.
                byte percentState = 0;
                byte state = 0;
                // paramNumber is the number taken from the count parameter, or -1 when the value
                // is empty or the conversion sets a non-zero error code. textIndex is the slot, 0
                // to 3, being filled.
                int paramNumber = -1;
                byte textIndex = 0;
                // Characters are read 1-based. A count choice is written out only in state 5 or 6,
                // so a block that reaches the end of the text without a closing '#' adds nothing
                // to the result.
                for (int index = 1; index <= length; index++)
                {
                    char ch = source[index - 1];
                    if (state == 0)
                    {
                        if (ch == '%')
                        {
                            // This is the second '%' of "%%", which the first one already wrote as
                            // a single '%', so it is dropped. "100%%" becomes "100%" and uses no
                            // parameter.
                            if (percentState == 2)
                            {
                                percentState = 0;
                            }
                            else
                            {
                                percentState = 1;
                                if (index < length)
                                {
                                    if (source[index] == '%')
                                    {
                                        message = message + "%";
                                        percentState = 2;
                                    }
                                    else if ((source[index] == '#') && (index + 1 < length))
                                    {
                                        char digit = source[index + 1];
                                        // (uint)(digit - '0') < 4 holds only for '0' to '3',
                                        // because characters below '0' wrap to large unsigned
                                        // values.
                                        if ((uint)(digit - '0') < 4)
                                        {
                                            state = 1;
                                        }
                                    }
                                }
                                // Each % that is not part of "%%" takes the next parameter, so
                                // plain and count placeholders share one numbering. In "% sur
                                // %#1..." the first % takes value 1 and the count takes value 2.
                                if (percentState == 1)
                                {
                                    paramCount++;
                                    paramValue = IPARAMETRES(parametres, paramCount);
                                    // A plain % is replaced by its value at once; for a count
                                    // choice the value is only converted here and written out
                                    // later, when the block closes.
                                    if (state == 0)
                                    {
                                        message = message + paramValue;
                                    }
                                    else if (Borland.Delphi.Units.System.ha(paramValue, "") == 0)
                                    {
                                        paramNumber = -1;
                                    }
                                    else
                                    {
                                        paramNumber = Borland.Delphi.Units.System.ge(paramValue, ref paramError);
                                        if (paramError != 0)
                                        {
                                            paramNumber = -1;
                                        }
                                    }
                                    percentState = 0;
                                }
                            }
                        }
                        else
                        {
                            message = message + Borland.Delphi.Units.System.hj(ch);
                        }
                    }
                    else if (state == 1)
                    {
                        state = 2;
                        textZero = "\0";
                        textOne = "\0";
                        textMany = "\0";
                        textOther = "\0";
                        textIndex = 0;
                    }
                    else
                    {
                        // A digit chooses the slot that the following text goes to: 0 zero, 1 one,
                        // 2 many, 3 other. A character other than 0 to 3 after a separating '#'
                        // closes the block with state 5, and that character is copied after the
                        // chosen text.
                        if (state == 2)
                        {
                            state = 3;
                            switch (ch)
                            {
                                case '0':
                                    textIndex = 0;
                                    break;

                                case '1':
                                    textIndex = 1;
                                    break;

                                case '2':
                                    textIndex = 2;
                                    break;

                                case '3':
                                    textIndex = 3;
                                    break;

                                default:
                                    state = 5;
                                    break;
                            }
                        }
                        else if ((state == 3) || (state == 4))
                        {
                            if (state == 3)
                            {
                                // A '#' inside slot text does one of three things: it starts "##",
                                // which yields one literal '#'; it separates the text from the
                                // next slot digit; or, as the last character, it closes the block.
                                if (ch == '#')
                                {
                                    if (index < length)
                                    {
                                        if (source[index] == '#')
                                        {
                                            state = 4;
                                        }
                                        else
                                        {
                                            state = 2;
                                        }
                                    }
                                    else
                                    {
                                        state = 6;
                                    }
                                }
                            }
                            else
                            {
                                state = 3;
                            }
                            // Slot 3, and any other index, goes to textOther through the default
                            // branch.
                            if (state == 3)
                            {
                                switch (textIndex)
                                {
                                    case 0:
                                        if (Borland.Delphi.Units.System.ha(textZero, "\0") == 0)
                                        {
                                            textZero = Borland.Delphi.Units.System.hj(ch);
                                        }
                                        else
                                        {
                                            textZero = textZero + Borland.Delphi.Units.System.hj(ch);
                                        }
                                        break;

                                    case 1:
                                        if (Borland.Delphi.Units.System.ha(textOne, "\0") == 0)
                                        {
                                            textOne = Borland.Delphi.Units.System.hj(ch);
                                        }
                                        else
                                        {
                                            textOne = textOne + Borland.Delphi.Units.System.hj(ch);
                                        }
                                        break;

                                    case 2:
                                        if (Borland.Delphi.Units.System.ha(textMany, "\0") == 0)
                                        {
                                            textMany = Borland.Delphi.Units.System.hj(ch);
                                        }
                                        else
                                        {
                                            textMany = textMany + Borland.Delphi.Units.System.hj(ch);
                                        }
                                        break;

                                    default:
                                        if (Borland.Delphi.Units.System.ha(textOther, "\0") == 0)
                                        {
                                            textOther = Borland.Delphi.Units.System.hj(ch);
                                        }
                                        else
                                        {
                                            textOther = textOther + Borland.Delphi.Units.System.hj(ch);
                                        }
                                        break;
                                }
                            }
                        }
                        // Chooses the text for the block. Value 0 takes textZero and 1 takes
                        // textOne; other numbers take the value followed by textMany. If that slot
                        // is unset or the value is not a number, the value followed by textOther
                        // is used, or the bare value when textOther is unset. With "%#0aucun
                        // fichier#1un fichier#2 fichiers#", "0" gives "aucun fichier", "1" gives
                        // "un fichier" and "5" gives "5 fichiers".
                        if ((state == 5) || (state == 6))
                        {
                            string chosen = "\0";
                            if (paramNumber >= 0)
                            {
                                if (paramNumber == 0)
                                {
                                    chosen = textZero;
                                }
                                else if (paramNumber == 1)
                                {
                                    chosen = textOne;
                                }
                                else if (Borland.Delphi.Units.System.ha(textMany, "\0") != 0)
                                {
                                    chosen = paramValue + textMany;
                                }
                                else
                                {
                                    chosen = "\0";
                                }
                            }
                            if (Borland.Delphi.Units.System.ha(chosen, "\0") == 0)
                            {
                                if (Borland.Delphi.Units.System.ha(textOther, "\0") == 0)
                                {
                                    chosen = paramValue;
                                }
                                else
                                {
                                    chosen = paramValue + textOther;
                                }
                            }
                            message = message + chosen;
                            // State 5 closed on a character that belongs to the text that follows,
                            // so it is copied now.
                            if (state == 5)
                            {
                                message = message + Borland.Delphi.Units.System.hj(ch);
                            }
                            state = 0;
                        }
                    }
                }
            }
            // Line breaks: from the first '|' onward, a single '|' becomes "\n" and "||" becomes
            // one literal '|', so "Ligne1|Ligne2||x" gives "Ligne1\nLigne2|x". This step runs
            // after substitution, so a '|' inside a parameter value is converted too, and it also
            // runs when translation is off.
            int pipePos = Borland.Delphi.Units.System.Pos("|", message);
            if (pipePos > 0)
            {
                int length = (message != null) ? message.Length : 0;
                string source = message;
                if (pipePos > 1)
                {
                    message = Borland.Delphi.Units.System.hd(source, 1, pipePos - 1);
                }
                else
                {
                    message = "";
                }
                bool skip = false;
                for (int index = pipePos; index <= length; index++)
                {
                    if (!skip)
                    {
                        char ch = source[index - 1];
                        if (ch == '|')
                        {
                            if (index < length)
                            {
                                if (source[index] == '|')
                                {
                                    // skip drops the second '|' of the pair on the next pass.
                                    skip = true;
                                    message = message + "|";
                                }
                                else
                                {
                                    message = message + "\n";
                                }
                            }
                            else
                            {
                                message = message + "\n";
                            }
                        }
                        else
                        {
                            message = message + Borland.Delphi.Units.System.hj(ch);
                        }
                    }
                    else
                    {
                        skip = false;
                    }
                }
            }
            return message;
        }

        /// <summary>
        /// True only for an existing file with at least one byte. For a missing file
        /// FileInfo.Length throws, and the catch maps that to -1; an empty file also counts as
        /// absent. A length beyond int range can turn negative through the unchecked cast and is
        /// treated as absent as well.
        /// </summary>
        internal static bool ILANGFICEXIST(string pathnomfic)
        {
            int size;
            try
            {
                FileInfo info = new FileInfo(pathnomfic);
                size = (int)info.Length;
                if (size < 0)
                {
                    size = -1;
                }
            }
            catch (Exception exception)
            {
                Borland.Delphi.Units.System.fx = exception;
                size = -1;
                Borland.Delphi.Units.System.fx = null;
            }
            bool exists;
            if (size <= 0)
            {
                exists = false;
            }
            else
            {
                exists = true;
            }
            return exists;
        }

        /// <summary>
        /// Checks for the numbered file &lt;dir&gt;\&lt;name&gt;_&lt;n&gt;.Lng, e.g. Appli_3.Lng
        /// for "3". An empty number, one whose conversion sets a non-zero error code, or a value of
        /// 0 or less gives false without touching the disk.
        /// </summary>
        internal static bool ILANGFICNUMPRESENT(string LangNo)
        {
            bool present;
            int number;
            int errorCode = 0;
            if (Borland.Delphi.Units.System.ha(LangNo, "") == 0)
            {
                present = false;
            }
            else
            {
                number = Borland.Delphi.Units.System.ge(LangNo, ref errorCode);
                if (errorCode != 0)
                {
                    present = false;
                }
                else if (number <= 0)
                {
                    present = false;
                }
                else
                {
                    present = ILANGFICEXIST(IRepFicILangLng + @"\" + INomFicILang + "_" + ILANGNT(number) + ".Lng");
                }
            }
            return present;
        }

        /// <summary>
        /// Reports whether the current .Lng file exists and is not empty; it is false whenever
        /// translation is off.
        /// </summary>
        internal static bool ILANGFICPRESENT()
        {
            bool present;
            if (!ILangActivation)
            {
                present = false;
            }
            else
            {
                present = ILANGFICEXIST(IPathNomFicILangLng);
            }
            return present;
        }

        /// <summary>
        /// Looks for the language line "0.&lt;ILangTest&gt;=&lt;mnemonic&gt;,&lt;label&gt;" and
        /// returns whether it exists. "0.2=EN,English" yields "EN" and "English", and any text
        /// after a second comma is ignored. With LireLesSections the whole file is read and the
        /// section index is rebuilt as well; otherwise reading stops right after the language line.
        /// </summary>
        internal static bool ILANGRECHERCHE(string ILangTest, bool LireLesSections, ref string MnemoLang, ref string LibelleLang)
        {
            // The index is emptied before the activation check, so a call with translation off
            // still clears it.
            if (LireLesSections)
            {
                ITabNomSections = new string[0];
                ITabPosSections = new int[0];
            }
            if (!ILangActivation)
            {
                return false;
            }
            int lineNumber = 0;
            int sectionCount = 0;
            bool found = false;
            // Language lines use section number 0, so for "2" the key is "0.2=", which matches
            // only at the start of a line.
            string key = "0." + ILangTest + "=";
            byte stop = 0;
            MnemoLang = "";
            LibelleLang = "";
            StreamReader reader;
            try
            {
                reader = new StreamReader(IPathNomFicILangLng, System.Text.Encoding.Default);
            }
            catch (Exception exception)
            {
                Borland.Delphi.Units.System.fx = exception;
                reader = null;
                Borland.Delphi.Units.System.fx = null;
            }
            if (reader != null)
            {
                while ((stop == 0) && (reader.Peek() >= 0))
                {
                    try
                    {
                        string line = reader.ReadLine();
                        lineNumber++;
                        if (line.Length > 0)
                        {
                            // Only the first matching line counts.
                            if (!found && Borland.Delphi.Units.System.Pos(key, line) == 1)
                            {
                                string value = Borland.Delphi.Units.System.hd(line, key.Length + 1, line.Length - key.Length);
                                found = true;
                                int field = 1;
                                if (value != "")
                                {
                                    int valueLength = value.Length;
                                    for (var i = 1; i <= valueLength; i++)
                                    {
                                        if (value[i - 1] == ',')
                                        {
                                            field++;
                                        }
                                        else
                                            switch (field)
                                            {
                                                case 1:
                                                    MnemoLang = MnemoLang + Borland.Delphi.Units.System.hj(value[i - 1]);
                                                    break;

                                                case 2:
                                                    LibelleLang = LibelleLang + Borland.Delphi.Units.System.hj(value[i - 1]);
                                                    break;
                                            }
                                    }
                                }
                                // Clearing the line stops it from being taken as a section header
                                // below; lineNumber is not affected.
                                line = "";
                            }
                            if (LireLesSections)
                            {
                                if (line.Length > 0 && (line[0] == '['))
                                {
                                    int closePos = Borland.Delphi.Units.System.Pos("]", line);
                                    // The ']' must be at position 3 or later, so a header needs at
                                    // least one character between the brackets: "[]" is skipped
                                    // and "[Msg]" stores "MSG".
                                    if (closePos >= 3)
                                    {
                                        sectionCount++;
                                        // Both arrays grow by one entry per header and are
                                        // refilled with their old entries, so their indexes stay
                                        // aligned.
                                        string[] names = new string[sectionCount];
                                        if (ITabNomSections != null)
                                        {
                                            Array.Copy(ITabNomSections, names, Math.Min(ITabNomSections.Length, sectionCount));
                                        }
                                        ITabNomSections = names;
                                        int[] positions = new int[sectionCount];
                                        if (ITabPosSections != null)
                                        {
                                            Array.Copy(ITabPosSections, positions, Math.Min(ITabPosSections.Length, sectionCount));
                                        }
                                        ITabPosSections = positions;
                                        ITabNomSections[sectionCount - 1] = ILANGMAJUS(Borland.Delphi.Units.System.hd(line, 2, closePos - 2));
                                        // Stored line numbers count every line read, empty ones
                                        // included, matching the counting in ILANGRECHMSG.
                                        ITabPosSections[sectionCount - 1] = lineNumber;
                                    }
                                }
                            }
                            else if (found)
                            {
                                // Without section reading, the scan stops at the first non-empty
                                // line after the language line is found, which is that line
                                // itself.
                                stop = 2;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Borland.Delphi.Units.System.fx = exception;
                        stop = 1;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                try
                {
                    reader.Close();
                }
                catch (Exception exception)
                {
                    Borland.Delphi.Units.System.fx = exception;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            return found;
        }

        /// <summary>
        /// Splits a language line "0.&lt;no&gt;=&lt;mnemonic&gt;,&lt;label&gt;" into its parts:
        /// "0.3=DE,Deutsch" gives "3", "DE" and "Deutsch". A line that does not start with "0.",
        /// has no '=' or has an empty number is rejected. A missing mnemonic or label becomes "?".
        /// </summary>
        internal static bool ILANGDECODE(string ligzero, ref string LangNo, ref string LangMnemo, ref string LangLibelle)
        {
            bool decoded = false;
            LangNo = "";
            LangMnemo = "";
            LangLibelle = "";
            int field = 0;
            if (Borland.Delphi.Units.System.Pos("0.", ligzero) == 1)
            {
                int length = (ligzero != null) ? ligzero.Length : 0;
                for (int index = 1; index <= length; index++)
                {
                    // field 0 skips up to the first '.', field 1 collects the number up to '=',
                    // field 2 the mnemonic up to ',', and field 3 the label up to the next ','.
                    // From field 4 on, the rest of the line is ignored.
                    switch (field)
                    {
                        case 0:
                            if (ligzero[index - 1] == '.')
                            {
                                field = 1;
                            }
                            break;

                        case 1:
                            if (ligzero[index - 1] == '=')
                            {
                                field = 2;
                            }
                            else
                            {
                                LangNo = LangNo + Borland.Delphi.Units.System.hj(ligzero[index - 1]);
                            }
                            break;

                        case 2:
                            if (ligzero[index - 1] == ',')
                            {
                                field = 3;
                            }
                            else
                            {
                                LangMnemo = LangMnemo + Borland.Delphi.Units.System.hj(ligzero[index - 1]);
                            }
                            break;

                        case 3:
                            if (ligzero[index - 1] == ',')
                            {
                                field = 4;
                            }
                            else
                            {
                                LangLibelle = LangLibelle + Borland.Delphi.Units.System.hj(ligzero[index - 1]);
                            }
                            break;
                    }
                }
                // Without an '=' the number never ended, so whatever was collected is discarded
                // and the line is rejected.
                if (field < 2)
                {
                    LangNo = "";
                }
                if (LangNo != "")
                {
                    if (LangMnemo == "")
                    {
                        LangMnemo = "?";
                    }
                    if (LangLibelle == "")
                    {
                        LangLibelle = "?";
                    }
                    decoded = true;
                }
            }
            return decoded;
        }

        /// <summary>
        /// Collects each language line of the current .Lng file, each followed by '\0'. That is the
        /// separator IPARAMETRES reads, so IPARAMETRES(list, n) returns the n-th entry. Reading
        /// stops at the first "[" header after the first language line; headers before it are
        /// passed over. Returns "" when translation is off or the file cannot be opened.
        /// </summary>
        internal static string ILANGLISTE()
        {
            if (!ILangActivation)
            {
                return "";
            }
            string list = "";
            StreamReader reader;
            try
            {
                reader = new StreamReader(IPathNomFicILangLng, System.Text.Encoding.Default);
            }
            catch (Exception exception)
            {
                Borland.Delphi.Units.System.fx = exception;
                reader = null;
                Borland.Delphi.Units.System.fx = null;
            }
            if (reader != null)
            {
                string langNo = null;
                string langMnemo = null;
                string langLibelle = null;
                byte stop = 0;
                bool inList = false;
                while ((stop == 0) && (reader.Peek() >= 0))
                {
                    try
                    {
                        string line = reader.ReadLine();
                        if (line.Length > 0)
                        {
                            if (ILANGDECODE(line, ref langNo, ref langMnemo, ref langLibelle))
                            {
                                inList = true;
                                // The raw line is stored, not the decoded parts.
                                list = list + line + "\0";
                            }
                            else if (inList && Borland.Delphi.Units.System.Pos("[", line) == 1)
                            {
                                stop = 2;
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Borland.Delphi.Units.System.fx = exception;
                        stop = 1;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                try
                {
                    reader.Close();
                }
                catch (Exception exception)
                {
                    Borland.Delphi.Units.System.fx = exception;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            return list;
        }

        /// <summary>
        /// Loads the language choice. It reads the Use and Alt numbers from the .Lni file, points
        /// IPathNomFicILangLng at the best .Lng file, rebuilds the section index from that file,
        /// and sets the current and alternate language fields. It returns at once when translation
        /// is off.
        /// </summary>
        internal static void ILANGLITLNI()
        {
            if (!ILangActivation)
            {
                return;
            }
            string mnemo = null;
            string libelle = null;
            string useNo = "";
            string altNo = "";
            StreamReader reader;
            try
            {
                reader = new StreamReader(IPathNomFicILangLni, System.Text.Encoding.Default);
            }
            catch (Exception exception)
            {
                Borland.Delphi.Units.System.fx = exception;
                reader = null;
                Borland.Delphi.Units.System.fx = null;
            }
            // A missing .Lni file is created with Use=1 and Alt=2. This call does not read those
            // values back and goes on with the fallbacks below.
            if (reader == null)
            {
                try
                {
                    StreamWriter writer = new StreamWriter(IPathNomFicILangLni, false, System.Text.Encoding.Default);
                    writer.WriteLine("[ILangLni]");
                    writer.WriteLine("Use=1");
                    writer.WriteLine("Alt=2");
                    writer.Close();
                }
                catch (Exception exception)
                {
                    Borland.Delphi.Units.System.fx = exception;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            else
            {
                byte stop = 0;
                while ((stop == 0) && (reader.Peek() >= 0))
                {
                    try
                    {
                        string line = reader.ReadLine();
                        if (line.Length > 0)
                        {
                            // Keys match in any letter case, and the last occurrence in the file
                            // wins; section headers and other lines are ignored. The arguments 5
                            // and line.Length - 4 point past the four-character key, so for
                            // "Use=3" they cover the "3".
                            int keyPos = Borland.Delphi.Units.System.Pos("USE=", ILANGMAJUS(line));
                            if (keyPos == 1)
                            {
                                useNo = Borland.Delphi.Units.System.hd(line, 5, line.Length - 4);
                            }
                            else
                            {
                                keyPos = Borland.Delphi.Units.System.Pos("ALT=", ILANGMAJUS(line));
                                if (keyPos == 1)
                                {
                                    altNo = Borland.Delphi.Units.System.hd(line, 5, line.Length - 4);
                                }
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Borland.Delphi.Units.System.fx = exception;
                        stop = 1;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
                try
                {
                    reader.Close();
                }
                catch (Exception exception)
                {
                    Borland.Delphi.Units.System.fx = exception;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            // An empty Use falls back to ILangNative and an empty Alt to "2".
            if (useNo == "")
            {
                useNo = ILangNative;
            }
            if (altNo == "")
            {
                altNo = "2";
            }
            // Files are tried in this order: <name>_<use>.Lng, <name>_<alt>.Lng, <name>.Lng, then
            // <name>_1.Lng, and the first that exists and is not empty is used. When none
            // qualifies the path stays at <name>.Lng. With Use=3 and only Appli_2.Lng present,
            // Appli_2.Lng is chosen.
            string pathName = IRepFicILangLng + @"\" + INomFicILang + "_" + useNo + ".Lng";
            if (ILANGFICEXIST(pathName))
            {
                IPathNomFicILangLng = pathName;
            }
            else
            {
                pathName = IRepFicILangLng + @"\" + INomFicILang + "_" + altNo + ".Lng";
                if (ILANGFICEXIST(pathName))
                {
                    IPathNomFicILangLng = pathName;
                }
                else
                {
                    IPathNomFicILangLng = IRepFicILangLng + @"\" + INomFicILang + ".Lng";
                    if (!ILANGFICEXIST(IPathNomFicILangLng))
                    {
                        pathName = IRepFicILangLng + @"\" + INomFicILang + "_1.Lng";
                        if (ILANGFICEXIST(pathName))
                        {
                            IPathNomFicILangLng = pathName;
                        }
                    }
                }
            }
            // The current language is looked up with section reading on, so the index comes from
            // the same file that message lookups then search. A missing "0.<use>=" line resets the
            // current language to 1, FR, Français, whichever file was opened.
            if (ILANGRECHERCHE(useNo, true, ref mnemo, ref libelle))
            {
                ILangCourantMnemo = mnemo;
                ILangCourantLibelle = libelle;
                ILangCourantNo = useNo;
            }
            else
            {
                ILangCourantMnemo = "FR";
                ILangCourantLibelle = "Français";
                ILangCourantNo = "1";
            }
            // The alternate lookup does not reread the sections, so the index just built is kept.
            if (ILANGRECHERCHE(altNo, false, ref mnemo, ref libelle))
            {
                ILangAltMnemo = mnemo;
                ILangAltLibelle = libelle;
                ILangAltNo = altNo;
            }
            else
            {
                ILangAltMnemo = "FR";
                ILangAltLibelle = "Français";
                ILangAltNo = "1";
            }
            // With equal numbers the alternate search would repeat the current one, so it is
            // turned off.
            if (Borland.Delphi.Units.System.ha(ILangCourantNo, ILangAltNo) == 0)
            {
                ILangAltRech = false;
            }
            else
            {
                ILangAltRech = true;
            }
        }

        /// <summary>
        /// Changes the current and/or alternate language by rewriting the .Lni file and reloading
        /// through ILANGLITLNI; an empty argument keeps the stored value for that entry. It returns
        /// false when translation is off, when both arguments are empty, or when both equal the
        /// stored numbers. True means a rewrite was attempted, even if writing failed.
        /// ILANGCHANGE("2", "") with current 1 and alternate 2 writes Use=2 and Alt=2, and if both
        /// are then found the alternate search is turned off.
        /// </summary>
        internal static bool ILANGCHANGE(string LangCourantNo, string LangAltNo)
        {
            if (!ILangActivation)
            {
                return false;
            }
            if ((Borland.Delphi.Units.System.ha(LangCourantNo, "") == 0) && (Borland.Delphi.Units.System.ha(LangAltNo, "") == 0))
            {
                return false;
            }
            if ((Borland.Delphi.Units.System.ha(ILangCourantNo, LangCourantNo) != 0) || (Borland.Delphi.Units.System.ha(ILangAltNo, LangAltNo) != 0))
            {
                try
                {
                    StreamWriter writer = new StreamWriter(IPathNomFicILangLni, false, System.Text.Encoding.Default);
                    writer.WriteLine("[ILangLni]");
                    if (Borland.Delphi.Units.System.ha(LangCourantNo, "") != 0)
                    {
                        writer.WriteLine("Use=" + LangCourantNo);
                    }
                    else
                    {
                        writer.WriteLine("Use=" + ILangCourantNo);
                    }
                    if (Borland.Delphi.Units.System.ha(LangAltNo, "") != 0)
                    {
                        writer.WriteLine("Alt=" + LangAltNo);
                    }
                    else
                    {
                        writer.WriteLine("Alt=" + ILangAltNo);
                    }
                    writer.Close();
                }
                catch (Exception exception)
                {
                    Borland.Delphi.Units.System.fx = exception;
                    Borland.Delphi.Units.System.fx = null;
                }
                ILANGLITLNI();
                return true;
            }
            return false;
        }

        /// <summary>
        /// Splits a full path, scanning from the end, into directory, file name and extension,
        /// without the separating '\' and '.'. "\Program Files\Appli\Appli.exe" gives "\Program
        /// Files\Appli", "Appli" and "exe". Only the last '.' and the last '\' before it split the
        /// path, so "a.b.exe" gives the name "a.b". A path with no '.' puts all its characters,
        /// backslashes included, into the extension.
        /// </summary>
        internal static void ILANGECLATENOMFIC(string repnomfic, ref string repf, ref string nomf, ref string suffixef)
        {
            repf = "";
            nomf = "";
            suffixef = "";
            char ch;
            int index;
            int part;
            int length = (repnomfic != null) ? repnomfic.Length : 0;
            if (length > 0)
            {
                part = 1;
                index = length;
                if (index >= 1)
                {
                    do
                    {
                        ch = repnomfic[index - 1];
                        // Separator characters are blanked to '\0' so they are not copied into any
                        // part.
                        switch (ch)
                        {
                            case '.':
                                if (part == 1)
                                {
                                    part++;
                                    ch = '\0';
                                }
                                break;

                            case '\\':
                                if (part == 2)
                                {
                                    part++;
                                    ch = '\0';
                                }
                                break;
                        }
                        if (ch != 0)
                        {
                            switch (part)
                            {
                                case 1:
                                    suffixef = Borland.Delphi.Units.System.hj(ch) + suffixef;
                                    break;

                                case 2:
                                    nomf = Borland.Delphi.Units.System.hj(ch) + nomf;
                                    break;

                                case 3:
                                    repf = Borland.Delphi.Units.System.hj(ch) + repf;
                                    break;
                            }
                        }
                        index--;
                    }
                    while (index != 0);
                }
            }
        }

        /// <summary>
        /// Derives the language file names from the path of the first module of the executing
        /// assembly, split into directory and name without extension. On a Coredll.dll device a
        /// trailing "CF" in any letter case is cut when the name is longer than two characters. So
        /// "AppliCF.exe" leads to Appli.Lng and Appli.Lni in the module's directory.
        /// </summary>
        internal static void ILANGAFFECTENOMFICILANG()
        {
            string repnomfic = Assembly.GetExecutingAssembly().GetModules()[0].FullyQualifiedName;
            string repf = null;
            string nomf = null;
            string suffixef = null;
            ILANGECLATENOMFIC(repnomfic, ref repf, ref nomf, ref suffixef);
            IRepAppli = repf;
            int nameLength = (nomf != null) ? nomf.Length : 0;
            // Depends on ILangPda and on the upper-case table, so ip sets both before it calls
            // this method.
            if (ILangPda && nameLength > 2)
            {
                string ending = Borland.Delphi.Units.System.hj(nomf[nameLength - 2]) + Borland.Delphi.Units.System.hj(nomf[nameLength - 1]);
                if (Borland.Delphi.Units.System.ha(ILANGMAJUS(ending), "CF") == 0)
                {
                    nomf = Borland.Delphi.Units.System.hd(nomf, 1, nameLength - 2);
                }
            }

            INomFicILang = nomf;
            IRepFicILangLng = IRepAppli;
            INomFicILangLng = INomFicILang + ".Lng";
            INomFicILangLni = INomFicILang + ".Lni";
            IPathNomFicILangLng = IRepAppli + @"\" + INomFicILangLng;
            IPathNomFicILangLni = IRepAppli + @"\" + INomFicILangLni;
        }

        /// <summary>
        /// Turns a picture box into a 17 by 17 close box. The old image is disposed first, then a
        /// new bitmap gets two nested borders, a filled inside and a cross. The Graphics, pen and
        /// brush are disposed at the end, while the bitmap stays with the picture box.
        /// </summary>
        internal static void BOITECROIX(PictureBox Xpicturebox)
        {
            int height = 17;
            int width = 17;
            Xpicturebox.Height = height;
            Xpicturebox.Width = width;
            if (Xpicturebox.Image != null)
            {
                Xpicturebox.Image.Dispose();
                Xpicturebox.Image = null;
            }
            Xpicturebox.Image = new Bitmap(width, height);
            Graphics graphics = Graphics.FromImage(Xpicturebox.Image);
            Pen pen = new Pen(Color.Black);
            SolidBrush brush = new SolidBrush(Color.Black);
            pen.Color = Color.FromArgb(-5461863);
            graphics.DrawRectangle(pen, 0, 0, width - 1, height - 1);
            pen.Color = Color.White;
            graphics.DrawRectangle(pen, 1, 1, width - 3, height - 3);
            Xpicturebox.BackColor = Color.FromArgb(-44773);
            brush.Color = Color.FromArgb(-44773);
            graphics.FillRectangle(brush, 2, 2, width - 4, height - 4);
            Color crossColor = Color.FromArgb(-1);
            Xpicturebox.Text = "BTNCROIX";
            pen.Color = crossColor;
            // Each diagonal is a corner-to-corner line of the square from 5 to 11 plus one line
            // shifted a pixel to each side, making strokes three pixels wide. One is (5,5)-(11,11)
            // with (5,6)-(10,11) and (6,5)-(11,10); the other is (5,11)-(11,5) with (6,11)-(11,6)
            // and (5,10)-(10,5).
            graphics.DrawLine(pen, 5, 6, 10, 11);
            graphics.DrawLine(pen, 6, 11, 11, 6);
            pen.Color = crossColor;
            graphics.DrawLine(pen, 5, 5, 11, 11);
            graphics.DrawLine(pen, 6, 5, 11, 10);
            graphics.DrawLine(pen, 5, 11, 11, 5);
            graphics.DrawLine(pen, 5, 10, 10, 5);
            if (graphics != null)
            {
                graphics.Dispose();
            }
            if (pen != null)
            {
                pen.Dispose();
            }
            if (brush != null)
            {
                brush.Dispose();
            }
        }

        /// <summary>
        /// Puts into XStringList the names, without directory, of the files in Path that match
        /// filtre, or of all files when filtre is empty, and returns how many were added. With
        /// ajout false the list is cleared first; with true the names are appended. Returns -1 when
        /// the DirectoryInfo cannot be created and 0 when listing fails.
        /// </summary>
        internal static int LISTENBFICPATH(string Path, string filtre, ArrayList XStringList, bool ajout)
        {
            int count = -1;
            FileInfo[] files = null;
            try
            {
                var directory = new DirectoryInfo(Path);
                count = 0;
                if (Borland.Delphi.Units.System.ha(filtre, "") == 0)
                {
                    files = directory.GetFiles();
                }
                else
                {
                    files = directory.GetFiles(filtre);
                }
                count = (files != null) ? files.Length : 0;
            }
            catch (Exception exception)
            {
                Borland.Delphi.Units.System.fx = exception;
                Borland.Delphi.Units.System.fx = null;
            }
            try
            {
                int listCount = XStringList.Count;
                // The list is cleared even when the listing has just failed, so ajout false with
                // an unreadable folder leaves it empty.
                if ((listCount > 0) && !ajout)
                {
                    XStringList.Clear();
                }
            }
            catch (Exception exception)
            {
                Borland.Delphi.Units.System.fx = exception;
                // A list that cannot be used, such as a null one, cancels adding; a -1 result is
                // kept.
                if (count > 0)
                {
                    count = 0;
                }
                Borland.Delphi.Units.System.fx = null;
            }
            if (count > 0)
            {
                int added = 0;
                for (int index = 0; index < count; index++)
                {
                    try
                    {
                        XStringList.Add(files[index].Name);
                        added++;
                    }
                    catch (Exception exception)
                    {
                        Borland.Delphi.Units.System.fx = exception;
                        Borland.Delphi.Units.System.fx = null;
                        // The first failed Add stops the loop, and the result counts only the
                        // names already added.
                        break;
                    }
                }
                count = added;
            }
            return count;
        }

        /// <summary>
        /// Positions a form. A non-negative margin is used as the top or left offset, and a
        /// negative one centres the form on that axis. Without a calling form the offsets are
        /// primary-screen coordinates and centring subtracts one more pixel; with one they are
        /// added to its Top and Left. Negative results are raised to 0. A 200-wide form centred in
        /// a 240-wide caller at Left 100 gets half the difference, 20.0, added to 100.
        /// </summary>
        internal static void CENTRAGEFORM(Form XFormACentrer, Form XformAppelante, int Margehaute, int Margegauche)
        {
            int top;
            int left;
            if (XformAppelante == null)
            {
                if (Margehaute >= 0)
                {
                    top = Margehaute;
                }
                else
                {
                    Rectangle bounds = Screen.PrimaryScreen.Bounds;
                    top = (int)(Borland.Delphi.Units.System.fz((bounds.Height - XFormACentrer.Height) / 2.0) - 1L);
                }
                if (Margegauche >= 0)
                {
                    left = Margegauche;
                }
                else
                {
                    left = (int)(Borland.Delphi.Units.System.fz((Screen.PrimaryScreen.Bounds.Width - XFormACentrer.Width) / 2.0) - 1L);
                }
            }
            else
            {
                if (Margehaute >= 0)
                {
                    top = Margehaute;
                }
                else
                {
                    top = (int)Borland.Delphi.Units.System.fz((XformAppelante.Height - XFormACentrer.Height) / 2.0);
                }
                top = top + XformAppelante.Top;
                if (Margegauche >= 0)
                {
                    left = Margegauche;
                }
                else
                {
                    left = (int)Borland.Delphi.Units.System.fz((XformAppelante.Width - XFormACentrer.Width) / 2.0);
                }
                left = left + XformAppelante.Left;
            }
            if (top < 0)
            {
                top = 0;
            }
            if (left < 0)
            {
                left = 0;
            }
            XFormACentrer.Top = top;
            XFormACentrer.Left = left;
        }

        /// <summary>
        /// On a Coredll.dll device only, brings a form's window to the foreground and puts it into
        /// the topmost band (devant true) or out of it. The handle comes from taking mouse capture
        /// on the form, reading it back with GetCapture, then releasing it. A null form or a zero
        /// handle does nothing, and exceptions from the native calls are caught.
        /// </summary>
        internal static void FORMSURTOP(Form Xform, bool devant)
        {
            if (ILangPda)
            {
                IntPtr handle;
                if (Xform != null)
                {
                    Xform.Capture = true;
                    handle = GetCapture();
                    Xform.Capture = false;
                }
                else
                {
                    handle = IntPtr.Zero;
                }
                if (handle != IntPtr.Zero)
                {
                    try
                    {
                        if (SetForegroundWindow(handle))
                        {
                            if (devant)
                            {
                                // In the Windows API, insert-after values -1 and -2 mean topmost
                                // and not topmost, and flags 3 keep the current size and position.
                                SetWindowPos(handle, -1, 0, 0, 0, 0, 3);
                            }
                            else
                            {
                                SetWindowPos(handle, -2, 0, 0, 0, 0, 3);
                            }
                        }
                    }
                    catch (Exception exception)
                    {
                        Borland.Delphi.Units.System.fx = exception;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
        }

        /// <summary>
        /// Initialization run by the static constructor. The upper-case table is filled before
        /// ILANGAFFECTENOMFICILANG, which upper-cases through it, and ILangPda is set before that
        /// call because it decides the "CF" trimming. The language fields then get defaults
        /// (current 1/FR, alternate 2/EN, native 1), the section index is emptied and translation
        /// is turned off. The .Lni file is not read here.
        /// </summary>
        public static void ip()
        {
            ILANGINITTABUPCHAR();
            if (File.Exists(@"\Windows\Coredll.dll"))
            {
                ILangPda = true;
            }
            else
            {
                ILangPda = false;
            }
            ILANGAFFECTENOMFICILANG();
            ILangCourantNo = "1";
            ILangCourantMnemo = "FR";
            ILangCourantLibelle = "Français";
            ILangNative = "1";
            ILangAltNo = "2";
            ILangAltMnemo = "EN";
            ILangAltLibelle = "English";
            ILangAltRech = true;
            ITabNomSections = new string[0];
            ITabPosSections = new int[0];
            ILangActivation = false;
        }

        private sealed class FormHolder
        {
            private FormChoixLangue FormChoixLangue;
        }
    }
}
