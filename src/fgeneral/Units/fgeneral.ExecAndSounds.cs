/*
 * Provides date and week arithmetic, a clock-based pattern formatter, process launching with
 * message-pumping waits, and WAV and beeper sound playback, all as static members of fgeneral. The
 * date helpers build on each other: NBJOURS turns a date into a day of the year, PREMJANV walks
 * back from a known weekday to the weekday of 1 January, SEMAINE combines both into a
 * year-and-week code, and FORMATDATEHEURE fills a pattern from the current clock using all three.
 * EXECFICPARAM launches a process and waits through WAITFORSINGLEOBJECTSPECIAL, which keeps the
 * interface responsive with DOEVENTSSANSKEYMOUSEEVENTS between wait slices. ATTENTEMS waits by
 * polling COMPTICKCOUNT. Most operations choose their native call according to M_PDA(), and
 * exceptions are caught and turned into return values.
 */
using System;
using System.Windows.Forms;
using System.Text;
using System.Threading;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using FMateriel.Units;
namespace fgeneral.Units
{
    public sealed partial class fgeneral
    {
        // Fonction de base de gestion des dates et heures

        /// <summary>
        /// Calcule le nb de jours depuis un 1/1/xxxx 
        /// </summary>
        public static UInt16 NBJOURS(UInt16 aa, UInt16 mm, UInt16 jj)
        {
            // Returns the day of the year, with 1 for 1 January, by adding the lengths of all
            // months before mm to jj: 1 March 2009 gives 31 + 28 + 1 = 60, and 61 in a leap year.
            bool est_bis;
            UInt16 j;
            // February's length depends on this one ANBISEXTILE(aa) result, taken before the month
            // loop.
            est_bis = ANBISEXTILE(aa);
            j = 0;
            // The loop stops before month mm, so only whole elapsed months are counted; mm = 1
            // adds nothing and the result is just jj.
            for (byte m = 1; m != mm; m++)
                switch (m)
                {
                    case 0:
                        break;
                    case 1:
                    case 3:
                    case 5:
                    case 7:
                    case 8:
                    case 10:
                    case 12:
                        j += 31;
                        break;
                    case 4:
                    case 6:
                    case 9:
                    case 11:
                        j += 30;
                        break;
                    case 2:
                        if (est_bis)
                            j += 29;
                        else
                            j += 28;
                        break;
                }

            // jj is added as given, without comparing it to the month's length, so 32 January
            // yields 32.
            j += jj;
            return j;
        }

        /// <summary>
        /// Given a day of the year totjour and the weekday jo of that same day (1 = Monday to 7 =
        /// Sunday, as FORMATDATEHEURE supplies it), walks back to the weekday of 1 January.
        /// Example: totjour 60 with jo 7 (Sunday 1 March 2009) gives c = 60 % 7 = 4, then three
        /// backward steps 7, 6, 5, 4, so 1 January 2009 is weekday 4, a Thursday.
        /// </summary>
        internal static byte PREMJANV(UInt16 totjour, UInt16 jo)
        {
            UInt16 c;
            // c is the position of the date within its seven-day cycle counted from 1 January,
            // kept in 1..7 so that a multiple of 7 counts as 7 rather than 0; totjour values up to
            // 7 are used as they are.
            if (totjour > 7)
            {
                c = (UInt16)(totjour % 7);
                if (c == 0)
                    c = 7;
            }
            else
                c = totjour;
            // Each step moves the weekday back one day, wrapping from Monday (1) to Sunday (7);
            // only c - 1 steps are taken because 1 January itself needs none, so a totjour of 0 or
            // 1 returns jo unchanged.
            if (c > 1)
            {
                do
                {
                    jo--;
                    if (jo == 0)
                        jo = 7;
                    --c;
                } while (c > 1);
            }
            byte result = (byte)jo;
            return result;
        }

        /// <summary>
        /// Retourne le groupe année-semaine (code AAAASS, soit SemAnnee*100+num_semaine, ex 201000 pour la premiere semaine de 2010)
        /// aa en année (ex:2009), mm en mois (janvier = 1), jj le jour du mois (ex:22), jo le 1er jour de la semaine (0 à 7 : lundi = 1, Dimanche = 7)
        /// </summary>
        internal static string SEMAINE(UInt16 aa, UInt16 mm, UInt16 jj, UInt16 jo)
        {
            // jo is taken as the weekday of the given date, so n is its day of the year and d,
            // from PREMJANV, the weekday of 1 January; g then shifts n so that week boundaries
            // fall on Mondays, counted from the Monday that opens week 1.
            UInt16 i, b, d;
            int g = 0;
            string result;
            UInt16 n = NBJOURS(aa, mm, jj);
            d = PREMJANV(n, jo);

            b = 0;
            string saa, ss;

            bool SemN_serattachea_annee_1 = false;

            // When 1 January is Monday to Thursday (d 1..4) its week is week 1 and g adds the days
            // between that Monday and 1 January; when it is Friday to Sunday (d 5..7) week 1
            // starts on the next Monday, so g subtracts the days before it, and a g of 0 or less
            // means the date belongs to the last week of the previous year.
            switch (d)
            {
                case 1:
                    g = n + 0;
                    break;
                case 2:
                    g = n + 1;
                    break;
                case 3:
                    g = n + 2;
                    break;
                case 4:
                    g = n + 3;
                    break;
                case 5:
                    g = n - 3;
                    if (g <= 0) SemN_serattachea_annee_1 = true;
                    break;
                case 6:
                    g = n - 2;
                    if (g <= 0) SemN_serattachea_annee_1 = true;
                    break;
                case 7:
                    g = n - 1;
                    if (g <= 0) SemN_serattachea_annee_1 = true;
                    break;
				default:
                    break;
			}

            // Previous-year case, for example Friday 1 January 2010: n = 1, d = 5, g = -2. The
            // year becomes 2009, jo = 4 is the weekday of 31 December, PREMJANV(365, 4) gives d =
            // 4, so the week is 53 and the code is 200953.
            if (SemN_serattachea_annee_1)
            {
                aa--;
                jo = (UInt16)(d - 1);
                if (jo == 0)
                    jo = 7;
                n = NBJOURS(aa, 12, 31);
                d = PREMJANV(n, jo);
                // The previous year has 53 weeks when its 1 January was a Thursday, or a Wednesday
                // in a leap year; otherwise it has 52.
                if (d == 4)
                    b = 53;
                else
                    if (d == 3)
                    if (ANBISEXTILE(aa))
                        b = 53;
                    else
                        b = 52;
                else
                    b = 52;
            }
            else
            {
                bool decal;
                decal = false;
                i = 0;
                // b ends as the number of seven-day blocks needed to reach g, that is g / 7
                // rounded up: for 1 March 2009, n = 60, d = 4, g = 63 and b = 9, giving 200909.
                while (i < g)
                {
                    i += 7;
                    ++b;
                }
                // A computed week 53 is kept only when 1 January was a Thursday, or a Wednesday in
                // a leap year; otherwise the date is moved to week 1 of the next year. Example:
                // Wednesday 31 December 2008, a leap year, gives n = 366, d = 2, g = 367 and b =
                // 53, so decal makes it week 01 of 2009.
                if ((b == 53) && (d != 4))
                    if (d == 3)
                    {
                        if (!ANBISEXTILE(aa)) decal = true;
                    }
                    else
                        decal = true;
                if (decal)
                {
                    b = 1;
                    ++aa;
                }
            }
            // The code is the year written with no padding followed by the week padded to two
            // digits, so year 2009 and week 9 give 200909.
            saa = aa.ToString();
            ss = b.ToString();
            while (ss.Length < 2)
                ss = ("0" + ss);
            result = (saa + ss);
            return result;
        }

        /// <summary>
        /// Fills the pattern contenu from the current moment: typex 'H' replaces H, M and S with
        /// the two-digit hour, minute and second; 'D' replaces the date letters; 'X' does the same
        /// and also replaces lower-case h, m and s with the time. Any other typex returns contenu
        /// unchanged, and characters with no meaning are copied as they are. Example: 'D' with
        /// "SA-M-J" on 1 March 2009 gives "2009-03-01".
        /// </summary>
        public static string FORMATDATEHEURE(char typex, string contenu)
        {
            byte k;
            UInt16 i,n,mm,jj,jo,aa,bb,cc;
            string s_siecle,s_aa,s_mm,s_jj,s_jdelasem,s_jdelasemnum,s_hh,s_mi,s_ss;
            String s, result = "";

            // Formatting happens only when the ha test on contenu is non-zero; otherwise the
            // result stays the empty string set above.
            if (Borland.Delphi.Units.System.ha(contenu, "") != 0)
            {
                switch (typex)
                {
                    case 'H' :
                    {
                      DateTime oDateTime;
                       // A single APPNOW() reading supplies hour, minute and second, so all three
                       // come from the same instant.
                       oDateTime = APPNOW();
                        aa = (UInt16) oDateTime.Hour;
                        bb = (UInt16) oDateTime.Minute;
                        cc = (UInt16) oDateTime.Second;
                        // Each value returned by gj is left-padded with zeros until it has at
                        // least two characters.
                        s_hh = Borland.Delphi.Units.System.gj(aa);
                        while (s_hh.Length < 2) s_hh = ("0" + s_hh);
                        s_mi = Borland.Delphi.Units.System.gj(bb);
                        while (s_mi.Length < 2) s_mi = ("0" + s_mi);
                        s_ss = Borland.Delphi.Units.System.gj(cc);
                        while (s_ss.Length < 2) s_ss = ("0" + s_ss);
                        // contenu is scanned with a 1-based counter, hence the k-1 index into the
                        // string.
                        for (k=1; k <= contenu.Length; k++)
                        {
                            switch (contenu[k-1])
                            {
                                case 'H' : 
                                    result += s_hh;
                                    break;
                                case 'M' : 
                                    result += s_mi;
                                    break;
                                case 'S' : 
                                    result += s_ss;
                                    break;
                                default :
                                    result += contenu[k-1];
                                    break;
                            }
                        }
                        break;
                    }
                    case 'D' :
                    case 'X' :
                    {
                        int jour_delasem;
                        DateTime oDateTime;
                        // One APPNOW() reading feeds every field; n keeps the full year for
                        // SEMAINE and NBJOURS, while aa is shortened later for display.
                        oDateTime = APPNOW();
                        n = (UInt16) oDateTime.Year;
                        mm = (ushort) oDateTime.Month;
                        jj = (ushort) oDateTime.Day;
                        // DayOfWeek is remapped so that Monday is 1 and Sunday is 7; Saturday
                        // reaches the default branch as 6.
                        switch (oDateTime.DayOfWeek)
                        {
                            case DayOfWeek.Sunday: jour_delasem = 7; break;
                            case DayOfWeek.Monday: jour_delasem = 1; break;
                            case DayOfWeek.Tuesday: jour_delasem = 2; break;
                            case DayOfWeek.Wednesday: jour_delasem = 3; break;
                            case DayOfWeek.Thursday: jour_delasem = 4; break;
                            case DayOfWeek.Friday: jour_delasem = 5; break;
                            default: jour_delasem = 6; break;
                        }
                        jo = (ushort)jour_delasem;
                        aa = n;
                        // S receives the century as "19" or "20", and aa keeps only the last two
                        // digits, so 2009 gives "20" and "09".
                        if (aa < 2000)
                            s_siecle = "19";
                        else
                            s_siecle = "20";
                        if (aa < 2000)
                            aa -= 1900;
                        else
                            aa -= 2000;
                        s_aa = Borland.Delphi.Units.System.gj(aa);
                        while (s_aa.Length < 2) s_aa = ("0" + s_aa);
                        s_mm = Borland.Delphi.Units.System.gj(mm);
                        while (s_mm.Length < 2) s_mm = ("0" + s_mm);
                        s_jj = Borland.Delphi.Units.System.gj(jj);
                        while (s_jj.Length < 2) s_jj = ("0" + s_jj);
                        // N inserts the weekday number itself, while D inserts the hw entry at
                        // index jo - 1 after passing it through hk.
                        s_jdelasem = Borland.Delphi.Units.System.gj(jo);
                        s_jdelasemnum = Borland.Delphi.Units.System.hk(hw[jo - 1]);
                        // aa is reused here for the second, after its year value has already
                        // become s_aa; in this branch bb holds the hour and cc the minute, unlike
                        // in the 'H' branch.
                        bb = (UInt16)oDateTime.Hour;
                        cc = (UInt16)oDateTime.Minute;
                        aa = (UInt16)oDateTime.Second;
                        s_hh = Borland.Delphi.Units.System.gj(bb);
                        while (s_hh.Length < 2) s_hh = ("0" + s_hh);
                        s_mi = Borland.Delphi.Units.System.gj(cc);
                        while (s_mi.Length < 2) s_mi = ("0" + s_mi);
                        s_ss = Borland.Delphi.Units.System.gj(aa);
                        while (s_ss.Length < 2) s_ss = ("0" + s_ss);
                        for (k=1; k <= contenu.Length; k++)
                        {
                            switch (contenu[k-1])
                            {
                                // Under typex 'D' the lower-case h, m and s are copied literally,
                                // so only 'X' can mix date and time in one pattern.
                                case 'h' : if (typex != 'X') result += contenu[k-1]; else result += s_hh; break;
                                case 'm' : if (typex != 'X') result += contenu[k-1]; else result += s_mi; break;
                                case 's' : if (typex != 'X') result += contenu[k-1]; else result += s_ss; break;
                                case 'D' : result += s_jdelasemnum; break;
                                case 'J' : result += s_jj; break;
                                case 'M' : result += s_mm; break;
                                case 'S' : result += s_siecle; break;
                                case 'A' : result += s_aa; break;
                                // C takes the second character of the two-digit year, its last
                                // digit: 2009 gives 9.
                                case 'C' : 
                                    result += s_aa[1];
                                    break;
                                // W inserts the full SEMAINE code, such as 200909, built from the
                                // full year n rather than the shortened aa; w passes that same
                                // code through hd with 5 and 2.
                                case 'W' : result += SEMAINE(n,mm,jj,jo); break;
                                case 'w' : result += Borland.Delphi.Units.System.hd(SEMAINE(n,mm,jj,jo),5,2); break;
                                // T is the day of the year from NBJOURS, padded to three digits: 1
                                // March 2009 gives 060.
                                case 'T' :
                                    i = NBJOURS(n,mm,jj);
                                    s = Borland.Delphi.Units.System.gj(i);
                                    while (s.Length < 3) s = ("0" + s);
                                    result += s;
                                    break;
                                case 'N' : result += s_jdelasem; break;
                                // L maps months 1..12 onto "ABCDEFGHJKLMN", which has no I, so
                                // January is A, September is J and December is M; the range check
                                // makes any other month add nothing.
                                case 'L' :
                                    if ((mm >= 1) && (mm <= 12))
                                        result += "ABCDEFGHJKLMN"[mm - 1];
                                    break;
                                default :
                                    result += contenu[k-1];
                                    break;
                            }
                        }
                        break;
                    }
                    default :
                        result = contenu;
                        break;
                }
            }
            return result;
        }


        /// <summary>
        /// Fonction GetTickCount modifiée : vérifie si une certaine constante nommée (paramètre "TpsAtt") a été dépassée 
        /// depuis un "Tick" (paramètre "Deb") ayant une valeur déjà renvoyée par la fonction "GetTickCount".
        /// Renvoie VRAI si le temps écoulé ne peut pas être calculé ou si "TpsAtt" n'est pas positif.
        /// "TpsAtt" est la valeur arrondie en millisecondes de la constante nommée.
        /// </summary>
        internal static bool COMPTICKCOUNT(Int32 Deb, Int32 TpsAtt)
        {
            // Works out the milliseconds elapsed from Deb to the current Environment.TickCount in
            // a long, so the sums cannot overflow, and treats the counter's jump from
            // Int32.MaxValue to Int32.MinValue as a single tick; -1 means the interval could not
            // be worked out.
            long i ;
            Int32 n;
            bool result;
            // A non-positive TpsAtt skips reading the clock and forces a true result.
            if (TpsAtt <= 0)
                i = -1;
            else
            {
                n = Environment.TickCount;
                if (Deb >= 0)
                {
                    // With both values non-negative the elapsed time is the plain difference, and
                    // a current value below Deb is treated as unknown.
                    if (n >= 0)
                        if (n >= Deb)
                            i = n - Deb;
                        else
                            i = -1;
                    else
                    {
                        // Deb non-negative but the counter now negative: the distance up to
                        // Int32.MaxValue, plus one for the wrap to Int32.MinValue, plus the
                        // distance from Int32.MinValue to n. Example: Deb = MaxValue - 10 and n =
                        // MinValue + 5 give 10 + 6 = 16.
                        Int32 a = Int32.MaxValue;
                        i = a - Deb;
                        i += ((long)a + n + 2);
                    }
                }
                else
                    if (n >= 0)
                        i = n + Deb * (-1);
                    else
                        if (n < Deb)
                            i = -1;
                        else
                        {
                            // Both values negative: the plain difference n - Deb, with n below Deb
                            // treated as unknown; a negative Deb with a non-negative n is handled
                            // just above by adding the distance from Deb up to zero.
                            i = Deb;
                            i = i * (-1) + (long)n;
                        }
            }
            // The result is true both when the time is up and when the elapsed time is unknown, so
            // loops waiting on it end instead of running forever.
            if (i < 0)
                result = true;
            else if (i >= TpsAtt)
                result = true;
            else
                result = false;
            return result;
        }

        /// <summary>
        /// Attente optimisée ayant un temps d'attente indiqué en millisecondes (fonction WaitMessage avec prise en compte du temps). Si = 0, pas d'attente.
        /// </summary>
        public static void ATTENTEMS(Int32 timeoutAtt)
        {
            // breakIt is always true and serves only as the value compared against.
            bool breakIt = true;
            bool b;

            // A zero or negative timeout returns at once, without processing any messages.
            if (timeoutAtt > 0)
            {
                Int32 tickdebut = Environment.TickCount;
                Int32 tickdernieroj = tickdebut;
                // Each pass handles pending messages with Application.DoEvents and then checks the
                // time elapsed since the tick taken at entry; the loop ends the first time
                // COMPTICKCOUNT reports the timeout reached or the interval unknown.
                do
                {
                    Application.DoEvents();
                    b = COMPTICKCOUNT(tickdebut, timeoutAtt);
                    // While waiting on an M_PDA() machine, M_REVEIL is called at most once every
                    // 2000 ms, measured first from the start of the wait and then from each call.
                    if (b == false)
                        if (FMateriel.Units.FMateriel.M_PDA())
                            if (COMPTICKCOUNT(tickdernieroj, 2000) == breakIt)
                            {
                                tickdernieroj = Environment.TickCount;
                                FMateriel.Units.FMateriel.M_REVEIL();
                            }
                } while (b != breakIt);
            }
        }
        /// <summary>
        /// Remplacement pour la machine cible de la boucle DoEvents sur la file des messages, en faisant abstraction des événéments clavier et souris
        /// </summary>
        internal static void DOEVENTSSANSKEYMOUSEEVENTS()
        {
            // On an M_PDA() machine messages are read one at a time with PeekMessage until it
            // returns false; on other machines Application.DoEvents runs and nothing is filtered.
            if (FMateriel.Units.FMateriel.M_PDA())
            {
                TMsg msg;
                while (PeekMessage(out msg, IntPtr.Zero, 0, 0, 1))
                {
                    bool pasTranslate = false;
                    // The keyboard and mouse messages listed here are not passed to
                    // TranslateMessage or DispatchMessage in this loop; every other message goes
                    // through both, in that order.
                    switch (msg.msg)
                    {
                        case 0x100: { pasTranslate = true; break; } // WM_KEYDOWN
                        case 0x101: { pasTranslate = true; break; } // WM_KEYUP
                        case 0x102: { pasTranslate = true; break; } // WM_CHAR
                        case 0x103: { pasTranslate = true; break; } // WM_DEADCHAR
                        case 0x104: { pasTranslate = true; break; } // WM_SYSKEYDOWN
                        case 0x105: { pasTranslate = true; break; } // WM_SYSKEYUP
                        case 0x106: { pasTranslate = true; break; } // WM_SYSCHAR
                        case 0x107: { pasTranslate = true; break; } // WM_SYSDEADCHAR
                        case 0x108: { pasTranslate = true; break; } // WM_KEYLAST
                        case 0x205: { pasTranslate = true; break; } // WM_RBUTTONUP
                        case 0x208: { pasTranslate = true; break; } // WM_MBUTTONUP
                        case 0x202: { pasTranslate = true; break; } // WM_LBUTTONUP
                        case 0x209: { pasTranslate = true; break; } // WM_MBUTTONDBLCLK
                        case 0x203: { pasTranslate = true; break; } // WM_LBUTTONDBLCLK
                        case 0x200: { pasTranslate = true; break; } // WM_MOUSEMOVE
                        case 0x206: { pasTranslate = true; break; } // WM_RBUTTONDBLCLK
                        case 0x204: { pasTranslate = true; break; } // WM_RBUTTONDOWN
                        case 0x207: { pasTranslate = true; break; } // WM_MBUTTONDOWN
                        case 0x201: { pasTranslate = true; break; } // WM_LBUTTONDOWN
                        default: { break; }
                    }
                    if (!pasTranslate)
                    {
                        TranslateMessage(out msg);
                        DispatchMessage(ref msg);
                    }
                }
            }
            else
            {
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Remplacement moins consommateur du ressource de la fonction native de la machine cible WaitForSingleObject().
        /// 0 = fin objet, 1 = anomalie attente, 2 = expiration temps imparti, 3 = pas d'objet, 4 = trop compliqué
        /// </summary>
        internal static byte WAITFORSINGLEOBJECTSPECIAL(IntPtr hprocess, Int32 Attendre)
        {
            // Returns 3 for a zero handle and 0 straight away when Attendre is 0; any negative
            // Attendre is normalized to -1, meaning no time limit. When a wait does take place,
            // one more filtered message pump runs after the loop before returning.
            bool breakIt = true;
            if (Attendre < 0)
                Attendre = -1;
            uint w;
            bool quitter;
            byte result;
            if (hprocess == IntPtr.Zero)
                result = 3;
            else
            {
                result = 0;
                if (Attendre != 0)
                {
                    bool premf = false;
                    quitter = false;
                    Int32 Attenteini;
                    Attenteini = Attendre;
                    uint Attenteeffective;
                    // The native wait runs in slices of at most 1000 ms so that messages can be
                    // handled between slices; an unlimited wait uses 1000 ms slices, and a
                    // positive Attendre below 1000 is used as the slice itself.
                    if (Attendre <= 0)
                        Attenteeffective = 1000;
                    else
                        if (Attendre >= 1000)
                        Attenteeffective = 1000;
                    else
                        Attenteeffective = (uint)Attendre;
                    if (quitter == false)
                        do
                        {
                            // Each slice calls WaitForSingleObject on M_PDA() machines and
                            // WaitForSingleObjectPC on others; an exception is mapped to the value
                            // 100, which the switch below turns into result 4.
                            try
                            {
                                if (FMateriel.Units.FMateriel.M_PDA())
                                {
                                    w = WaitForSingleObject(hprocess, Attenteeffective);
                                }
                                else
                                {
                                    w = WaitForSingleObjectPC(hprocess, Attenteeffective);
                                }
                            }
                            catch (Exception e)
                            {
                                Borland.Delphi.Units.System.fx = e;
                                w = 100;
                                Borland.Delphi.Units.System.fx = null;
                            }
                            // A wait that returns 0xFFFFFFFF is retried once after a 1 ms sleep
                            // and a filtered message pump.
                            if (w == 0xFFFFFFFF)
                            {
                                Thread.Sleep(1);
                                DOEVENTSSANSKEYMOUSEEVENTS();
                                try
                                {
                                    if (FMateriel.Units.FMateriel.M_PDA())
                                    {
                                        w = WaitForSingleObject(hprocess, Attenteeffective);
                                    }
                                    else
                                    {
                                        w = WaitForSingleObjectPC(hprocess, Attenteeffective);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Borland.Delphi.Units.System.fx = e;
                                    w = 100;
                                    Borland.Delphi.Units.System.fx = null;
                                }
                            }
                            // A second retry is made only when premf is already set, that is once
                            // at least one earlier slice has timed out.
                            if ((w == 0xFFFFFFFF) && (premf == breakIt))
                            {
                                Thread.Sleep(1);
                                DOEVENTSSANSKEYMOUSEEVENTS();
                                try
                                {
                                    if (FMateriel.Units.FMateriel.M_PDA())
                                    {
                                        w = WaitForSingleObject(hprocess, Attenteeffective);
                                    }
                                    else
                                    {
                                        w = WaitForSingleObjectPC(hprocess, Attenteeffective);
                                    }
                                }
                                catch (Exception e)
                                {
                                    Borland.Delphi.Units.System.fx = e;
                                    w = 100;
                                    Borland.Delphi.Units.System.fx = null;
                                }
                            }
                            switch (w)
                            {
                                case 0x102: // WAIT_TIMEOUT
                                    {
                                        // premf records that a timeout has happened, which later
                                        // decides between results 1 and 2. Between slices the
                                        // filtered pump runs and, unless the loop is ending, a 1
                                        // ms sleep follows. A limited wait subtracts each slice:
                                        // Attendre 2500 leaves 1500, 500, then -500, so the loop
                                        // ends after three slices.
                                        premf = true;
                                        DOEVENTSSANSKEYMOUSEEVENTS();
                                        if (Attendre > -1)
                                        {
                                            Attenteini -= (Int32)Attenteeffective;
                                            if (Attenteini <= 0)
                                                quitter = true;
                                        }
                                        if (quitter == false)
                                            Thread.Sleep(1);
                                        break;
                                    }
                                case 0xFFFFFFFF: // anomalie attente
                                    {
                                        // A failed wait after at least one timeout gives 1; a
                                        // failed wait on the first slice gives 2.
                                        if (premf == breakIt)
                                            result = 1;
                                        else
                                            result = 2;
                                        quitter = true;
                                        break;
                                    }
                                case 100: // exception lors de l'attente
                                    {
                                        result = 4;
                                        quitter = true;
                                        break;
                                    }
                                default: // fin objet
                                    {
                                        // Any value not matched above ends the loop with result 0,
                                        // not only a signalled handle.
                                        result = 0;
                                        quitter = true;
                                        break;
                                    }
                            }

                        } while (quitter != true); DOEVENTSSANSKEYMOUSEEVENTS();
                }
            }
            return result;
        }
        /// <summary>
        /// Exécute le fichier "pathnomfic" avec paramètres éventuels dont les élements sont séparés par des espaces.
        /// "Attendre" indique le temps d'attente en millisecondes de la fermeture du process (0 = pas d'attente, négatif = sans limite).
        /// Renvoie vrai si le processus a pu être démarré, faux si le fichier est absent ou vide ou si le lancement échoue.
        /// </summary>
        public static bool EXECFICPARAM(string pathnomfic, string parametres, Int32 Attendre)
        {
            // Returns true only when TAILLEFIC for the file is positive and the native call
            // returns 1; how the later wait ends does not change the result.
            bool breakIt = true;
            Int32 y;
            bool result = breakIt;
            if (TAILLEFIC(pathnomfic) <= 0)
                result = false;
            if (result)
            {
                // Negative waits are normalized to -1, which WAITFORSINGLEOBJECTSPECIAL treats as
                // no limit.
                if (Attendre < 0)
                    Attendre = -1;
                // Every field is zeroed first and cb is set last from Marshal.SizeOf, because C#
                // requires each field of this local struct to be assigned before it can be passed
                // by value.
                CStartupInfo StartupInfo;
                StartupInfo.cb = 0;
                StartupInfo.lpReserved = IntPtr.Zero;
                StartupInfo.lpDesktop = IntPtr.Zero;
                StartupInfo.lpTitle = IntPtr.Zero;
                StartupInfo.dwX = 0;
                StartupInfo.dwY = 0;
                StartupInfo.dwXSize = 0;
                StartupInfo.dwYSize = 0;
                StartupInfo.dwXCountChars = 0;
                StartupInfo.dwYCountChars = 0;
                StartupInfo.dwFillAttribute = 0;
                StartupInfo.dwFlags = 0;
                StartupInfo.wShowWindow = 0;
                StartupInfo.cbReserved2 = 0;
                StartupInfo.lpReserved2 = IntPtr.Zero;
                StartupInfo.hStdInput = IntPtr.Zero;
                StartupInfo.hStdOutput = IntPtr.Zero;
                StartupInfo.hStdErrorhStdError = IntPtr.Zero;
                StartupInfo.cb = Marshal.SizeOf(StartupInfo);
                // ProcessInfo starts zeroed, so its handles remain IntPtr.Zero unless the native
                // call fills them.
                CProcessInfo ProcessInfo;
                ProcessInfo.hProcess = IntPtr.Zero;
                ProcessInfo.hThread = IntPtr.Zero;
                ProcessInfo.ProcessId = 0;
                ProcessInfo.ThreadId = 0;
                try
                {
                    // On an M_PDA() machine parametres goes to CreateProcess as given; on other
                    // machines, when the ha test on parametres is non-zero, "CreateProcess " is
                    // prepended before calling CreateProcessPC, so the argument string starts with
                    // that extra token.
                    if (FMateriel.Units.FMateriel.M_PDA())
                    {
                        y = CreateProcess(pathnomfic, parametres, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, IntPtr.Zero, ref StartupInfo, ref ProcessInfo);
                    }
                    else
                    {
                        if (Borland.Delphi.Units.System.ha(parametres, "") != 0)
                            parametres = ("CreateProcess " + parametres);
                        y = CreateProcessPC(pathnomfic, parametres, IntPtr.Zero, IntPtr.Zero, 0, 0, IntPtr.Zero, null, ref StartupInfo, ref ProcessInfo);
                    }
                }
                catch (Exception e)
                {
                    Borland.Delphi.Units.System.fx = e;
                    // An exception during launch counts as a failed call: y = 0 makes the result
                    // false.
                    y = 0;
                    Borland.Delphi.Units.System.fx = null;
                }
                if (y == 1)
                {
                    // Thread.Sleep(0) gives up the rest of the current time slice right after the
                    // launch.
                    Thread.Sleep(0);
                    // With Attendre 0 the caller still pauses up to 300 ms on the process handle,
                    // without handling messages; otherwise WAITFORSINGLEOBJECTSPECIAL waits and
                    // its return code is not used.
                    if (Attendre != 0)
                    {
                        WAITFORSINGLEOBJECTSPECIAL(ProcessInfo.hProcess, Attendre);
                    }
                    else
                    {
                        try
                        {
                            if (FMateriel.Units.FMateriel.M_PDA())
                            {
                                WaitForSingleObject(ProcessInfo.hProcess, 300);
                            }
                            else
                            {
                                WaitForSingleObjectPC(ProcessInfo.hProcess, 300);
                            }
                        }
                        catch (Exception e)
                        {
                            Borland.Delphi.Units.System.fx = e;
                            Borland.Delphi.Units.System.fx = null;
                        }

                    }
                    // After every successful launch both the process and the thread handle are
                    // closed, each in its own try so that a failure on one does not skip the
                    // other; the handles must not be used after this point.
                    if (FMateriel.Units.FMateriel.M_PDA())
                    {
                        try
                        {
                            CloseHandle(ProcessInfo.hProcess);
                        }
                        catch (Exception e)
                        {
                            Borland.Delphi.Units.System.fx = e;
                            Borland.Delphi.Units.System.fx = null;
                        }

                        try
                        {
                            CloseHandle(ProcessInfo.hThread);
                        }
                        catch (Exception e)
                        {
                            Borland.Delphi.Units.System.fx = e;
                            Borland.Delphi.Units.System.fx = null;
                        }
                    }
                    else
                    {

                        try
                        {
                            CloseHandlePC(ProcessInfo.hProcess);
                        }
                        catch (Exception e)
                        {
                            Borland.Delphi.Units.System.fx = e;
                            Borland.Delphi.Units.System.fx = null;
                        }
                        try
                        {
                            CloseHandlePC(ProcessInfo.hThread);
                        }
                        catch (Exception e)
                        {
                            Borland.Delphi.Units.System.fx = e;
                            Borland.Delphi.Units.System.fx = null;
                        }
                    }
                }
                else
                {
                    result = false;
                }
            }
            return result;
        }
        /// <summary>
        /// Exécute le fichier "NomFicExe" du répertoire "NomRepExe" avec paramètres éventuels dont les élements sont séparés par des espaces.
        /// "Attendre" indique le temps d'attente en millisecondes de la fermeture du process (0 = pas d'attente, négatif = sans limite).
        /// Renvoie vrai si le processus a pu être démarré.
        /// </summary>
        public static bool EXECFICPARAM(string NomRepExe, string NomFicExe, string parametres, Int32 Attendre)
        {
            // The directory goes through SUPSLASHFIN and is joined to the file name with a single
            // backslash; the size check, the launch and the waiting rules all belong to the
            // three-argument overload.
            NomRepExe = SUPSLASHFIN(NomRepExe);
            bool result = EXECFICPARAM(NomRepExe + "\\" + NomFicExe, parametres, Attendre);
            return result;
        }
        /// <summary>
        /// Exécute la commande "Cmd.exe" du répertoire Windows avec paramètres éventuels dont les élements sont séparés par des espaces.
        /// "Attendre" indique le temps d'attente en millisecondes de la fermeture du process (0 = pas d'attente, négatif = sans limite).
        /// Renvoie vrai si le processus a pu être démarré.
        /// </summary>
        public static bool EXECCMDPARAM(string parametres, Int32 Attendre)
        {
            bool result;
            // The location of Cmd.exe is fixed for each machine type: \Windows on M_PDA() machines
            // and C:\Windows\system32 on others.
            if (FMateriel.Units.FMateriel.M_PDA())
                result = EXECFICPARAM("\\Windows", "Cmd.exe",parametres, Attendre);
            else
                result = EXECFICPARAM("C:\\Windows\\system32", "Cmd.exe", parametres, Attendre);
            return result;
        }
        /// <summary>
        /// Renvoie le chemin (sans barre oblique finale) d'un répertoire spécial de la machine cible (valeur CSIDL "NumDir").
        /// Renvoie une chaîne vide sur machine de bureau, pour une valeur non gérée ou en cas d'échec.
        /// </summary>
        public static string RENVSPECIALDIR(Int32 NumDir)
        {
            // Only machines where M_PDA() is true are queried; on any other machine the empty
            // result is returned as it stands.
            bool breakIt = true;
            Int32 csidl;
            StringBuilder chemin;
            string result = "";
            if (FMateriel.Units.FMateriel.M_PDA() == breakIt)
            {
                csidl = -1;
                // Only the CSIDL values listed below are accepted; any other NumDir leaves csidl
                // at -1, so no call is made and the result stays empty.
                switch (NumDir)
                {
                    case 0:  // CSIDL_DESKTOP
                    case 2:  // CSIDL_PROGRAMS
                    case 5:  // CSIDL_PERSONAL
                    case 6:  // CSIDL_FAVORITES
                    case 7:  // CSIDL_STARTUP
                    case 20: // CSIDL_FONTS
                    case 36: // CSIDL_WINDOWS
                    case 38: // CSIDL_PROGRAM_FILES
                        csidl = NumDir;
                        break;
                }
                if (csidl >= 0)
                {
                    try
                    {
                        // The buffer receives a capacity of 260 characters for
                        // SHGetSpecialFolderPath to write into, and only a true return is read.
                        chemin = new StringBuilder(260);
                        if (SHGetSpecialFolderPath(IntPtr.Zero, chemin, csidl, false) == breakIt)
                        {
                            result = chemin.ToString();
                            // A single trailing backslash is removed, and a result consisting of
                            // just a backslash becomes empty: \Windows\ gives \Windows.
                            if (Borland.Delphi.Units.System.ha(result, "") != 0)
                                if (result[result.Length - 1] == '\\')
                                {
                                    if (result.Length == 1)
                                        result = "";
                                    else
                                        result = result.Substring(0, result.Length - 1);
                                }
                        }
                    }
                    catch (Exception e)
                    {
                        Borland.Delphi.Units.System.fx = e;
                        Borland.Delphi.Units.System.fx = null;
                    }
                }
            }
            return result;
        }
        // Tampon du dernier son joué en asynchrone, maintenu fixe en mémoire pendant sa lecture.
        private static GCHandle sonAsyncEpingle;

        /// <summary>
        /// Exécution d'un son en mémoire codé à la norme WAV (PlaySound de COREDLL).
        /// Renvoie FALSE si impossible.
        /// </summary>
        internal static bool EXECWAVMEM(byte[] BufferWav, bool Asynchrone)
        {
            // A null buffer returns false without any play call.
            bool breakIt = true;
            bool result = breakIt;
            if (BufferWav == null)
                result = false;
            if (result)
            {
                try
                {
                    // For asynchronous play the new buffer is pinned before the play call, and the
                    // previously pinned buffer is freed only after that call, so each asynchronous
                    // buffer stays pinned until the next asynchronous call replaces it;
                    // synchronous calls leave the pinned handle untouched.
                    GCHandle ancien = sonAsyncEpingle;
                    if (Asynchrone)
                        sonAsyncEpingle = GCHandle.Alloc(BufferWav, GCHandleType.Pinned);
                    // Both native paths receive the flag value 6 for synchronous play and 7 for
                    // asynchronous play; synchronous play is surrounded by Application.DoEvents
                    // calls so that pending messages are handled before and after it.
                    if (FMateriel.Units.FMateriel.M_PDA() == breakIt)
                    {
                        if (Asynchrone == false)
                        {
                            Application.DoEvents();
                            result = PlaySoundX(BufferWav, IntPtr.Zero, 6 );
                            Application.DoEvents();
                        }
                        else
                            result = PlaySoundX(BufferWav, IntPtr.Zero, 7);
                    }
                    else
                    {
                        if (Asynchrone == false)
                        {
                            Application.DoEvents();
                            result = PlaySoundPC(BufferWav, 6);
                            Application.DoEvents();
                        }
                        else
                            result = PlaySoundPC(BufferWav, 7);
                    }
                    if (Asynchrone && ancien.IsAllocated)
                        ancien.Free();
                }
                catch (Exception e)
                {
                    // Any exception, including one raised while pinning, makes the result false.
                    Borland.Delphi.Units.System.fx = e;
                    result = false;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            return result;
        }
        /// <summary>
        /// Exécution d'un fichier son codé à la norme WAV (PlaySound de COREDLL).
        /// "Asynchrone" joue le son sans attendre sa fin, "SonParDefaut" autorise le son par défaut si le fichier ne peut être joué.
        /// "NomRepWav" est le répertoire du fichier du son à exécuter (chaîne) ou chaîne vide pour automatique : REPEXE() si le fichier s'y trouve, sinon \Windows.
        /// </summary>
        internal static bool PLAYWAVFIC(string NomRepWav, string NomFicWav, bool Asynchrone, bool SonParDefaut)
        {
            // The directory is settled first: an empty NomRepWav, by the ha test, becomes REPEXE()
            // when the file there has a positive TAILLEFIC and \Windows otherwise, while a given
            // directory whose file is missing or empty becomes \windows.
            bool breakIt = true;
            bool result = breakIt;
            if (Borland.Delphi.Units.System.ha(NomRepWav, "") == 0)
            {
                if (TAILLEFIC(REPEXE() + "\\" + NomFicWav) > 0)
                    NomRepWav = REPEXE();
                else
                    NomRepWav = "\\Windows";
            }
            else
            {
                if (TAILLEFIC(NomRepWav + "\\" + NomFicWav) <= 0)
                    NomRepWav = "\\windows";
            }
            // SUPSLASHFIN runs on whichever directory was chosen, and an empty NomFicWav, by the
            // ha test, then makes the call return false without playing.
            NomRepWav = SUPSLASHFIN(NomRepWav);
            if (Borland.Delphi.Units.System.ha(NomFicWav, "") == 0)
                result = false;
            if (result)
            {
                string fictot = NomRepWav + "\\" + NomFicWav;
                try
                {
                    // Every call carries 0x20000; 0x1 is added for asynchronous play and 0x2 when
                    // SonParDefaut is false, giving 0x20000, 0x20002, 0x20001 or 0x20003.
                    if (FMateriel.Units.FMateriel.M_PDA() == breakIt)
                    {
                        if (Asynchrone == false)
                        {
                            Application.DoEvents();
                            if (SonParDefaut == breakIt)
                                result = PlaySoundW(fictot, IntPtr.Zero, 0x20000 );
                            else
                                result = PlaySoundW(fictot, IntPtr.Zero, 0x20000 | 0x2 );      
                            Application.DoEvents();
                        }
                        else
                            if (SonParDefaut == breakIt)
                                result = PlaySoundW(fictot, IntPtr.Zero,  0x20000 | 0x1);
                            else
                                result = PlaySoundW(fictot, IntPtr.Zero,  0x20000 | 0x3);
                    }
                    else
                    {
                        byte[] Buffer=null;
                        // The desktop call receives the full path as bytes from Encoding.ASCII, so
                        // any character outside ASCII becomes '?'.
                        Buffer = Encoding.ASCII.GetBytes(fictot);
                        if (Asynchrone == false)
                        {
                            Application.DoEvents();
                            if (SonParDefaut == breakIt)
                                result = PlaySoundPC(Buffer, 0x20000);
                            else
                                result = PlaySoundPC(Buffer, 0x20000 | 0x2);
                            Application.DoEvents();
                        }
                        else
                            if (SonParDefaut == breakIt)
                                result = PlaySoundPC(Buffer, 0x20000 | 0x1);
                            else
                                result = PlaySoundPC(Buffer, 0x20000 | 0x3);
                        Buffer = null;
                    }
                }
                catch (Exception e)
                {
                    Borland.Delphi.Units.System.fx = e;
                    result = false;
                    Borland.Delphi.Units.System.fx = null;
                }
            }
            return result;
        }

        /// <summary>
        /// Exécution d'un son en mémoire à partir de la ressource du programme compilé associée au nom indiqué "NomWav".
        /// Renvoie FALSE si la ressource est introuvable ou si le son ne peut être joué.
        /// </summary>
        public static bool PLAYWAVMEM(string NomWav, bool Asynchrone)
        {
            // NomWav must match a manifest resource name of the executing assembly exactly; when
            // it does not, GetManifestResourceStream returns null, the Length access throws, and
            // the catch leaves the result false.
            System.IO.Stream st;
            bool result = false;
            Byte[] soninmem = null;
            try
            {
                st = System.Reflection.Assembly.GetExecutingAssembly().GetManifestResourceStream(NomWav);
                soninmem = new Byte[st.Length];
                // The resource is read into an array sized to the stream's Length and then handed
                // to EXECWAVMEM, which pins the array when Asynchrone is true.
                st.Read(soninmem, 0, (int)st.Length);
                st.Close();
                result = EXECWAVMEM(soninmem, Asynchrone);
            }
            catch (Exception e)
            {
                Borland.Delphi.Units.System.fx = e;
                Borland.Delphi.Units.System.fx = null;
            }
            soninmem = null;
            return result;
        }

        /// <summary>
        /// Plays a pattern chosen by typeBeep through one or more DAT_SoundBeeper calls, each with
        /// its last two arguments false; 0 and any value outside 1 to 5 give the single 200, 2000
        /// call, and exceptions are swallowed, so the caller never sees them.
        /// </summary>
        internal static void DATALOGICBEEP(byte typeBeep)
        {
            try
            {
                switch (typeBeep)
                {
                    case 0x01:
                        DAT_SoundBeeper(200, 100, false, false);
                        break;
                    // Patterns 2 and 4 mirror each other: four calls whose second value rises from
                    // 1000 to 1600 in steps of 200, or falls from 1600 to 1000. Pattern 5 places a
                    // 50, 1 call between two 75, 800 calls.
                    case 0x02:
                        DAT_SoundBeeper(100, 1000, false, false);
                        DAT_SoundBeeper(100, 1200, false, false);
                        DAT_SoundBeeper(100, 1400, false, false);
                        DAT_SoundBeeper(100, 1600, false, false);
                        break;
                    case 0x03:
                        DAT_SoundBeeper(150, 2200, false, false);
                        DAT_SoundBeeper(200, 2100, false, false);
                        break;
                    case 0x04:
                        DAT_SoundBeeper(100, 1600, false, false);
                        DAT_SoundBeeper(100, 1400, false, false);
                        DAT_SoundBeeper(100, 1200, false, false);
                        DAT_SoundBeeper(100, 1000, false, false);
                        break;
                    case 0x05:
                        DAT_SoundBeeper(75, 800, false, false);
                        DAT_SoundBeeper(50, 1, false, false);
                        DAT_SoundBeeper(75, 800, false, false);
                        break;
                    case 0x00:
                    default:
                        DAT_SoundBeeper(200, 2000, false, false);
                        break;
                }
            }
            catch (Exception e)
            {
                Borland.Delphi.Units.System.fx = e;
                Borland.Delphi.Units.System.fx = null;
            }
        }

        /// <summary>
        /// Does nothing unless Duree and Frequence are both positive; otherwise it builds a
        /// zero-filled 528-byte block, writes Duree at offset 520 and Frequence at offset 524 with
        /// AFFECTEUINT32BYTES, and passes the block to MOTOROLA_AUDIO_PlayBeeper.
        /// </summary>
        internal static void MOTOROLA_SoundBeeper(Int32 Duree, Int32 Frequence)
        {
            uint y;
            Int32 boucle, i;
            Byte[] p = null;
            if ((Duree > 0) && (Frequence > 0))
            {
                p = null;
                p = new Byte[528];
                for (i = 0; i <= p.Length - 1; i++)
                    p[i] = 0;
                AFFECTEUINT32BYTES(ref p, (uint)Duree, 520);
                AFFECTEUINT32BYTES(ref p, (uint)Frequence, 524);
                // The call is made at most five times and repeats only while it returns
                // 0xA0000006; a return of 0, any other code, or an exception (mapped to 9999) ends
                // the loop at once.
                boucle = 5;
                do
                {
                    try
                    {
                        y = MOTOROLA_AUDIO_PlayBeeper(p);
                    }
                    catch (Exception e)
                    {
                        Borland.Delphi.Units.System.fx = e;
                        y = 9999;
                        Borland.Delphi.Units.System.fx = null;
                    }
                    if (y != 0)
                    {
                        if (y == 0xA0000006)
                            boucle--;
                        else
                            boucle = 0;
                    }
                    else
                        boucle = 0;
                } while (boucle > 0);
            }
        }

        /// <summary>
        /// Maps typeBeep to one or two MOTOROLA_SoundBeeper calls given as duration and frequency
        /// pairs; types 1 to 6 each have a pattern, and 0 or any other value gives a single call
        /// with duration 200 and frequency 2000. Unlike DATALOGICBEEP, this method has its own
        /// pattern for type 6 and no try block; exceptions from the native call are caught inside
        /// MOTOROLA_SoundBeeper.
        /// </summary>
        internal static void MOTOROLABEEP(byte typeBeep)
        {
            switch (typeBeep)
            {
                case 0x01:
                    MOTOROLA_SoundBeeper(200, 100);
                    break;
                case 0x02:
                    {
                        MOTOROLA_SoundBeeper(50, 1400);
                        MOTOROLA_SoundBeeper(50, 1600);
                        break;
                    }
                case 0x03:
                    {
                        MOTOROLA_SoundBeeper(60, 2200);
                        MOTOROLA_SoundBeeper(200, 2100);
                        break;
                    }
                case 0x04:
                    {
                        MOTOROLA_SoundBeeper(70, 1600);
                        MOTOROLA_SoundBeeper(50, 1400);
                        break;
                    }
                case 0x05:
                    {
                        MOTOROLA_SoundBeeper(75, 800);
                        MOTOROLA_SoundBeeper(75, 800);
                        break;
                    }
                case 0x06:
                    {
                        MOTOROLA_SoundBeeper(80, 100);
                        MOTOROLA_SoundBeeper(80, 100);
                        break;
                    }
                case 0x00:
                default:
                    {
                        MOTOROLA_SoundBeeper(200, 2000);

                        break;
                    }
            }
        }
    }
}
