/*
 * Checks the FBase line-file calls against small temporary files written in ISO-8859-1, so that
 * each character is one byte and the expected byte positions can be counted from string lengths.
 * Every test gets its own fresh directory from the constructor, which Dispose deletes. The tests
 * cover reading a line by number, cleaning up the end-of-file mark, leftward byte search, and
 * sequential and binary key searches.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using B = FBase.Units.FBase;

namespace StockInPDA.Tests
{
    /// <summary>FBase line files (BV_*): lines "key;text" ended by CR LF, LF or CR, in one-byte characters.</summary>
    public class BaseLineFileTests : IDisposable
    {
        /// <summary>
        /// xUnit makes a new instance for each test, so each test gets its own uniquely named
        /// directory and no test can see another's files.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "base-lig-" + Guid.NewGuid().ToString("N"));
        public BaseLineFileTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>
        /// Code page 28591 writes each character as one byte, so 'ê' counts as one byte and string
        /// lengths match file offsets.
        /// </summary>
        string Fic(string name, string text) { string p = Path.Combine(dir, name); File.WriteAllText(p, text, Encoding.GetEncoding(28591)); return p; }

        [Fact]
        public void LinesAreReadByNumberAndCheckedFilesLoseTheirEofMark()
        {
            // The file is 4 + 6 + 7 bytes of lines plus one ^Z byte, 18 bytes in all. BV_LITLIG
            // returns the line without its end-of-line characters.
            string p = Fic("l.txt", "un\r\ndeux\r\ntrois\r\n\x1A"), l = null;
            Assert.Equal(0, B.BV_LITLIG(p, 2, ref l));
            Assert.Equal("deux", l);
            Assert.Equal(1, B.BV_LITLIG(p, 0, ref l));
            Assert.Equal(1, B.BV_LITLIG(p, 5, ref l));
            Assert.Equal(2, B.BV_LITLIG(Path.Combine(dir, "absent"), 1, ref l));
            Assert.Equal(17, B.BV_VERIFIC(p));                                          // ^Z removed
            Assert.Equal(17, new FileInfo(p).Length);
            Assert.Equal(-1, B.BV_VERIFIC(Path.Combine(dir, "absent")));
            // A file holding only the ^Z mark is empty once the mark is removed, so BV_VERIFIC
            // returns 0.
            string z = Fic("z.txt", "\x1A");
            Assert.Equal(0, B.BV_VERIFIC(z));
            Assert.False(File.Exists(z));                                               // left empty: deleted
        }

        [Theory]
        [InlineData("\r\n", 1)]
        [InlineData("\n", 1)]
        [InlineData("\r", 1)]
        [InlineData("\r\n", 400)]   // lines longer than the 256-byte window read around a position
        public void BinarySearchFindsEveryRunByBytePosition(string eol, int large)
        {
            // The keys are sorted and form runs of one, two and three equal keys. Each prefix of
            // one to eight keys is searched for every letter from A to K, which covers keys
            // before, between and after the runs.
            string[] all = { "B", "D", "D", "F", "F", "F", "H", "J" };
            for (int n = 1; n <= all.Length; n++)
            {
                string[] keys = all.Take(n).ToArray();
                // Odd-numbered lines lowercase their key so that the case-folded search is tested.
                // Their text lengths vary with i % 3, so line starts do not fall at regular
                // offsets.
                string[] lines = keys.Select((k, i) => (i % 2 == 1 ? k.ToLower() : k) + ";" + new string('ê', i % 3 + large)).ToArray();
                int[] deb = new int[n + 1];
                deb[0] = 1;
                // deb[i] is the 1-based byte offset where line i starts, and deb[n] is one past
                // the end. For example, with CR LF and large = 1, "B;ê" gives deb[1] = 1 + 3 + 2 =
                // 6.
                for (int i = 0; i < n; i++) deb[i + 1] = deb[i] + lines[i].Length + eol.Length;
                string p = Fic("d" + n, string.Concat(lines.Select(x => x + eol)));
                foreach (string k in "ABCDEFGHIJK".Select(c => c.ToString()))
                {
                    int pdeb = 1, pfin = 0, next = 0, nb = 0; string l = null;
                    byte r = B.BV_RECHENREGDICHOTGEN(p, 1, ';', k.ToLower(), true, 1, 0, 1, ref pdeb, ref pfin, ref next, ref nb, ref l);
                    int first = Array.IndexOf(keys, k), last = Array.LastIndexOf(keys, k);
                    string why = "eol=" + eol.Length + " n=" + n + " key=" + k + " r=" + r;
                    // A hit must give the first line of the run as pdeb..pfin (its end-of-line
                    // included), the start of the line after the run as next, and the run length
                    // as nb. A miss must give as next the start of the first line with a greater
                    // key; for keys B,D,D and key C that is deb[1].
                    if (first >= 0)
                        Assert.True(r == 1 && pdeb == deb[first] && pfin == deb[first + 1] - 1 && next == deb[last + 1]
                            && nb == last - first + 1 && l == lines[first], why + " " + pdeb + " " + pfin + " " + next + " " + nb + " " + l?.Length);
                    else
                        Assert.True(r == 0 && next == deb[keys.Count(x => string.CompareOrdinal(x, k) < 0)], why + " next=" + next);
                }
            }
        }

        [Fact]
        public void LeftwardByteSearchWithItsStartExcludedBeginsOneByteBefore()
        {
            // The ';' bytes are at 1-based positions 2 and 4. Including the start finds 4,
            // excluding it begins at 3 and finds 2, and a start at 5 lies past the end and yields
            // 0.
            byte[] b = Encoding.ASCII.GetBytes("a;b;");
            Assert.Equal((4, 2, 0), (B.B_POSGAUCHE(b, (byte)';', 4, false), B.B_POSGAUCHE(b, (byte)';', 4, true), B.B_POSGAUCHE(b, (byte)';', 5, true)));
        }

        [Fact]
        public void SequentialSearchFindsTheFirstLineAndCountsTheFollowingEqualOnes()
        {
            string p = Fic("s.txt", "1;pomme\r\n2;Poire\r\n3;poire\r\n4;kiwi\r\n"), l = null;
            int deb = 3, fin = 0, next = 0, nb = 0;
            Assert.Equal(1, B.BV_RECHENREGGEN(p, 2, ';', "POIRE", true, 1, 0, 1, ref deb, ref fin, ref next, ref nb, ref l));
            Assert.Equal((10, 18, 28, 2, "Poire"), (deb, fin, next, nb, l));            // posdeb 3: the field
            deb = 2;
            Assert.Equal(1, B.BV_RECHENREG(p, 2, ';', "oire", 2, 0, 0, ref deb, ref fin, ref next, ref nb, ref l));
            Assert.Equal("2;Poire\r\n", l);                                             // posdeb 2: with its CR LF
            deb = 1;
            // "Kiwi" differs from the field kiwi only by case, and this call returns 0 (not
            // found).
            Assert.Equal(0, B.BV_RECHENREG(p, 2, ';', "Kiwi", 1, 0, 0, ref deb, ref fin, ref next, ref nb, ref l));
            // Asking for field 3 when the lines have only two fields gives code 7, and an empty
            // file gives code 2.
            Assert.Equal(7, B.BV_RECHENREG(p, 3, ';', "x", 1, 0, 0, ref deb, ref fin, ref next, ref nb, ref l));
            Assert.Equal(2, B.BV_RECHENREG(Fic("v.txt", ""), 1, ';', "1", 1, 0, 0, ref deb, ref fin, ref next, ref nb, ref l));
        }
    }
}
