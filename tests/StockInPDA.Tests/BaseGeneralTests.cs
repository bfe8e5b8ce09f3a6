/*
 * Checks the fgeneral helpers through their return values: upper-casing, space trimming, splitting
 * on a separator, date patterns filled from the clock, ISO week numbers, per-character input
 * checks, and text file handling. Each test instance works in its own GUID-named temporary folder,
 * which Dispose removes with its contents. The TextBox test builds a real WinForms control,
 * because TESTSAISIECAR's answer depends on the text and selection of the box it is given.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using G = fgeneral.Units.fgeneral;

namespace StockInPDA.Tests
{
    /// <summary>fgeneral: string, field and date helpers, input checks and file helpers.</summary>
    public class BaseGeneralTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "base-gen-" + Guid.NewGuid().ToString("N"));
        public BaseGeneralTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        [Fact]
        public void StringAndFieldHelpers()
        {
            // Accented letters are upper-cased too, and null gives an empty string.
            Assert.Equal("ABC É1", G.MAJUS("abc é1"));
            Assert.Equal("", G.MAJUS(null));
            // Mode 1 trims only the start, mode 2 only the end, and mode 0 both ends. A string of
            // spaces becomes empty.
            Assert.Equal(("a b  ", "  a b", "a b", ""), (G.SUPESPACE("  a b  ", 1), G.SUPESPACE("  a b  ", 2), G.SUPESPACE("  a b  ", 0), G.SUPESPACE("   ", 0)));
            Assert.Equal(("x", "x", "x"), (G.SUPESPACE(" x", 0), G.SUPESPACE("x ", 0), G.SUPESPACE("x", 2)));
            // The count is the number of separators plus one, so an empty string or one without a
            // separator counts as one field.
            Assert.Equal((4, 1, 1), (G.NBCHAMPS(';', "ab;cd;;e"), G.NBCHAMPS(';', ""), G.NBCHAMPS(';', "abc")));
            string l = "ab;cd;;e";
            // Index 0 returns the whole line and fields count from 1. An empty field between two
            // separators is "", and an index past the end or a negative one also gives "".
            Assert.Equal(new[] { l, "ab", "cd", "", "e", "", "" },
                new[] { 0, 1, 2, 3, 4, 5, -1 }.Select(i => G.RENVCHAMP(l, ';', i)));
        }

        [Fact]
        public void DatePatternsTakeTodaysDateAndTime()
        {
            // Builds the expected 'X' result. It is the clock as yyyy-MM-dd HH:mm, then the
            // 3-digit day of the year. Next come a month letter from a table that skips I
            // (September gives J) and the weekday with Sunday as 7 rather than 0. Last is the
            // final digit of the year.
            string Attendu(DateTime d) => d.ToString("yyyy-MM-dd HH:mm") + " " + d.DayOfYear.ToString("000") + " "
                + "ABCDEFGHJKLM"[d.Month - 1] + ((int)d.DayOfWeek == 0 ? 7 : (int)d.DayOfWeek) + " " + (d.Year % 10);
            // The clock is read before and after the calls, so if the minute rolls over in
            // between, the result still matches one of the two expectations.
            DateTime avant = DateTime.Now;
            string x = G.FORMATDATEHEURE('X', "SA-M-J h:m T LN C"), h = G.FORMATDATEHEURE('H', "H:M x");
            DateTime apres = DateTime.Now;
            Assert.Contains(x, new[] { Attendu(avant), Attendu(apres) });
            Assert.Contains(h, new[] { avant.ToString("HH:mm") + " x", apres.ToString("HH:mm") + " x" });
            // Here nothing is replaced: "h:m" with 'D' and "zz" with 'z' come back unchanged, and
            // an empty pattern stays empty.
            Assert.Equal(("h:m", "zz", ""), (G.FORMATDATEHEURE('D', "h:m"), G.FORMATDATEHEURE('z', "zz"), G.FORMATDATEHEURE('D', "")));
        }

        [Theory]   // ISO weeks, as 'W' gives them: the week's year, then its number
        [InlineData(2010, 1, 3, 7, "200953")]
        [InlineData(2021, 1, 1, 5, "202053")]
        [InlineData(2024, 1, 1, 1, "202401")]
        [InlineData(2019, 12, 30, 1, "202001")]
        [InlineData(2020, 12, 31, 4, "202053")]
        [InlineData(2023, 6, 15, 4, "202324")]
        public void WeekNumbers(int a, int m, int j, int jo, string semaine)
        {
            // jo is the weekday, Monday 1 to Sunday 7. Sunday 3 January 2010 still belongs to week
            // 53 of 2009, while Monday 30 December 2019 starts week 1 of 2020.
            Assert.Equal(semaine, G.SEMAINE((ushort)a, (ushort)m, (ushort)j, (ushort)jo));
        }

        [Fact]
        public void OneCharacterChecksFollowTheListOrItsGroup()
        {
            // true = refused
            Assert.False(G.TESTUNCAR('#', false, "", "", 0));
            // The list is case-sensitive: 'b' is in "abc" but 'B' is refused.
            Assert.Equal((false, true), (G.TESTUNCAR('b', false, "", "abc", 0), G.TESTUNCAR('B', false, "", "abc", 0)));
            Assert.Equal((false, true), (G.TESTUNCAR('7', false, "", "$1", 0), G.TESTUNCAR('a', false, "", "$1", 0)));
            // With "$7", '-' is accepted when the second argument is true or when the last
            // argument is 2. It is refused after "12" when the last argument is 0.
            Assert.Equal((false, true, false), (G.TESTUNCAR('-', true, "", "$7", 0), G.TESTUNCAR('-', false, "12", "$7", 0), G.TESTUNCAR('-', false, "12", "$7", 2)));
            // "$22" accepts a digit after "1.2" but not after "1.23", and it refuses a second
            // point.
            Assert.Equal((false, true, true), (G.TESTUNCAR('5', false, "1.2", "$22", 0), G.TESTUNCAR('5', false, "1.23", "$22", 0), G.TESTUNCAR('.', false, "1.2", "$22", 0)));
            Assert.Equal((true, true, false), (G.TESTUNCAR(';', false, "", "$6", 0), G.TESTUNCAR('é', false, "", "$10", 0), G.TESTUNCAR('a', false, "", "$10", 0)));
        }

        [Fact]
        public void TypedCharactersAreClassifiedAgainstTheFieldRules()
        {
            // The box holds "12". Enter gives 2 or 1 depending on the third argument, and Escape
            // gives 3.
            using (var t = new TextBox { Text = "12" })
            {
                // 4 accept, 1 refuse, 2 Enter, 3 Escape
                Assert.Equal(new byte[] { 4, 1, 2, 1, 3 }, new[] {
                    G.TESTSAISIECAR('5', t, 0, 0, "", 1, false), G.TESTSAISIECAR('a', t, 0, 0, "", 1, false),
                    G.TESTSAISIECAR('\r', t, 2, 5, "", 1, false), G.TESTSAISIECAR('\r', t, 3, 5, "", 1, false),
                    G.TESTSAISIECAR('\x1B', t, 0, 0, "", 1, false) });
                Assert.Equal((byte)1, G.TESTSAISIECAR('3', t, 0, 2, "", 1, false));             // full
                t.SelectAll();
                Assert.Equal((byte)4, G.TESTSAISIECAR('3', t, 0, 2, "", 1, false));             // replaces the selection
                Assert.Equal((byte)4, G.TESTSAISIECAR('x', t, 0, 0, "$4", 0, true));             // upper-cased first
                Assert.Equal((byte)1, G.TESTSAISIECAR(';', t, 0, 0, "$6", 0, false));
                Assert.Equal((byte)4, G.TESTSAISIECAR('a', t, 0, 0, "$6", 0, false));
            }
        }

        [Fact]
        public void TextFilesAreWrittenReadCopiedRenamedAndDeleted()
        {
            string p = Path.Combine(dir, "a.ini"), q = Path.Combine(dir, "b.ini"), absent = Path.Combine(dir, "none");
            // ECRITLIGFICDEB makes its line the whole content of the file, while ECRITLIGFIC
            // appends a line. The file therefore ends as "; note", an empty line, then "  Port =
            // 4001 ".
            Assert.True(G.ECRITLIGFICDEB(p, "old"));
            Assert.True(G.ECRITLIGFICDEB(p, "; note"));                                  // rewrites
            Assert.True(G.ECRITLIGFIC(p, ""));
            Assert.True(G.ECRITLIGFIC(p, "  Port = 4001 "));
            // TAILLEFIC reports the byte length, or -1 for a missing file.
            Assert.Equal(new FileInfo(p).Length, G.TAILLEFIC(p));
            Assert.Equal(-1, G.TAILLEFIC(absent));
            // The key "port" matches "Port" regardless of case, and the rest of the line is
            // returned without its trailing space.
            Assert.Equal(" = 4001", G.LITLIGFIC(p, "port", ";", 0, false, "NT", "ABS", "ERR"));
            Assert.Equal("; note", G.LITLIGFIC(p, "", "", 3, false, "NT", "ABS", "ERR"));
            Assert.Equal("Port = 4001", G.LITLIGFIC(p, "", ";", 0, true, "NT", "ABS", "ERR"));
            // The last three arguments are returned in place of a value: the first when no line
            // matches, the second when the file is missing.
            Assert.Equal("NT", G.LITLIGFIC(p, "Host", "", 0, false, "NT", "ABS", "ERR"));
            Assert.Equal("ABS", G.LITLIGFIC(absent, "", "", 0, false, "NT", "ABS", "ERR"));

            // With false the target is overwritten, and with true the source is appended to it. A
            // return of 0 means success and 1 means the source is missing.
            Assert.Equal(0, G.COPIEFIC(p, q, false));
            Assert.Equal(0, G.COPIEFIC(p, q, true));
            Assert.Equal(File.ReadAllBytes(p).Concat(File.ReadAllBytes(p)), File.ReadAllBytes(q));
            Assert.Equal(0, G.COPIEFIC(p, q, false));
            Assert.Equal(File.ReadAllBytes(p), File.ReadAllBytes(q));
            Assert.Equal(1, G.COPIEFIC(absent, q, false));

            // RENOMMEFIC moves q over the existing p. A missing source returns false and leaves p
            // in place.
            Assert.True(G.RENOMMEFIC(q, p));                                             // replaces p
            Assert.False(File.Exists(q));
            Assert.False(G.RENOMMEFIC(absent, p));
            Assert.True(File.Exists(p));
            Assert.True(G.EFFACEFIC(p));
            Assert.False(File.Exists(p));
            // Deleting a file that is already gone still returns true.
            Assert.True(G.EFFACEFIC(p));
        }
    }
}
