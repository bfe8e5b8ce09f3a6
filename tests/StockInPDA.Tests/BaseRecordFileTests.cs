/*
 * Checks the FBase fixed-length record calls on 6-byte records: 4 bytes of data padded with
 * spaces, then CR LF, written one byte per character. Records are numbered from 1. Record counts
 * from BF_VERIFFICSIMPLE drive Tout, which reads every record back through Lit to compare
 * whole-file contents after inserts, overwrites, deletes and sorts. Other tests pin down the
 * status codes returned for empty, missing, badly sized and ^Z-terminated files, and the results
 * of sequential search, binary search (text and numeric) and bubble sort.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using B = FBase.Units.FBase;

namespace StockInPDA.Tests
{
    /// <summary>FBase fixed-length record files (BF_*): 6-byte records, key in columns 1-2, CR LF at the end.</summary>
    public class BaseRecordFileTests : IDisposable
    {
        readonly string dir = Path.Combine(Path.GetTempPath(), "base-rec-" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The record length includes the trailing CR LF, so 4 bytes remain for data.
        /// </summary>
        const int Lg = 6;
        public BaseRecordFileTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        string Fic(string name, params string[] recs)
        {
            string p = Path.Combine(dir, name);
            // Each record is padded to 4 characters and ended with CR LF, so each one is exactly
            // Lg bytes. With no records, the result is an empty file.
            File.WriteAllText(p, string.Concat(recs.Select(r => r.PadRight(Lg - 2) + "\r\n")), Encoding.GetEncoding(28591));
            return p;
        }
        /// <summary>
        /// Lit requires a read status of 0 and strips the CR LF and the padding, leaving only the
        /// data.
        /// </summary>
        static string Lit(string p, int pos) { string l = null; Assert.Equal(0, B.BF_LITENREG(p, Lg, pos, ref l)); return l.TrimEnd('\r', '\n', ' '); }
        /// <summary>
        /// BF_VERIFFICSIMPLE is used as the record count here, so Tout returns an empty array for
        /// an empty file.
        /// </summary>
        static string[] Tout(string p) => Enumerable.Range(1, B.BF_VERIFFICSIMPLE(p, Lg)).Select(i => Lit(p, i)).ToArray();

        [Fact]
        public void InsertReadOverwriteDeleteKeepTheRecordsInPlace()
        {
            string p = Path.Combine(dir, "data.dat"), l = null;
            int pos = 0, nb = 2;
            // The file does not yet exist. Position 0 appends, the call returns the new record
            // count (2), and pos comes back as the number of the first inserted record.
            Assert.Equal(2, B.BF_INSEREENREG(p, Lg, ref pos, ref nb, "A1", 32, true));   // creates, appends twice
            Assert.Equal(1, pos);
            pos = 0; nb = 1;
            Assert.Equal(3, B.BF_INSEREENREG(p, Lg, ref pos, ref nb, "C3", 32, true));
            Assert.Equal(3, pos);
            pos = 2; nb = 2;
            // Inserting two copies at position 2 pushes the old records 2 and 3 to 4 and 5. The
            // file grows from 3 to 5 records.
            Assert.Equal(5, B.BF_INSEREENREGBIS(p, Lg, ref pos, ref nb, "Bé", 32, true)); // shifts records 2..3 down
            Assert.Equal(new[] { "A1", "Bé", "Bé", "A1", "C3" }, Tout(p));
            Assert.Equal(0, B.BF_LITENREG(p, Lg, 5, ref l));
            Assert.Equal("C3  \r\n", l);
            Assert.Equal("C3", Lit(p, 0));                                              // 0 = last record

            Assert.Equal(0, B.BF_ECRASEENREG(p, Lg, 4, 1, "D4", 32, true));
            int app = 0;
            // With app = 0 the record is appended, and app returns its number, 6.
            Assert.Equal(0, B.BF_ECRASEENREGPOS(p, Lg, ref app, 1, "E5", 32, true));   // 0 = append
            Assert.Equal(6, app);
            // "TOO LONG" does not fit in 4 data bytes, so the call returns 1 and the record stays
            // as it was.
            Assert.Equal(1, B.BF_ECRASEENREG(p, Lg, 1, 1, "TOO LONG", 32, true));
            Assert.Equal(new[] { "A1", "Bé", "Bé", "D4", "C3", "E5" }, Tout(p));

            int sup = 2;
            // Deleting records 2 and 3 from A1, Bé, Bé, D4, C3, E5 leaves 4 records. The return
            // value is the count that remains.
            Assert.Equal(4, B.BF_SUPPRIMEENREG(p, Lg, 2, ref sup));
            sup = 9;
            // Only records 3 and 4 exist from position 3 onward, so sup is lowered to the 2 that
            // are actually deleted.
            Assert.Equal(2, B.BF_SUPPRIMEENREG(p, Lg, 3, ref sup));                     // clipped to the end
            Assert.Equal(2, sup);
            Assert.Equal(new[] { "A1", "D4" }, Tout(p));
            // Reading past the last record gives code 4 and an empty string.
            Assert.Equal(4, B.BF_LITENREG(p, Lg, 3, ref l));
            Assert.Equal("", l);
            sup = 2;
            Assert.Equal(0, B.BF_SUPPRIMEENREG(p, Lg, 1, ref sup));                     // all gone: file deleted
            Assert.False(File.Exists(p));

            string z = Fic("zero.dat", "K1", "K2");
            pos = 1; nb = 1;
            // With a pad byte of 0 and no CR LF, "Z0" fills all 6 bytes as Z0 plus four NULs. It
            // is inserted before K1, since position 1 shifts the existing records down.
            Assert.Equal(3, B.BF_INSEREENREG(z, Lg, ref pos, ref nb, "Z0", 0, false));   // pad 0, no CR LF, in the middle
            Assert.Equal("Z0\0\0\0\0K1  \r\nK2  \r\n", File.ReadAllText(z, Encoding.GetEncoding(28591)));
        }

        [Fact]
        public void EmptyMissingAndMisfitFilesGiveTheirCodes()
        {
            // An empty file is created, and l starts as "x" so that later calls can be seen to
            // overwrite it.
            string vide = Fic("vide"), l = "x";
            int a = 0, b = 0, c = 0, sup = 1;
            Assert.Equal(3, B.BF_LITENREG(vide, Lg, 1, ref l));
            Assert.Equal(0, B.BF_RECHENREG(vide, Lg, "A1", 1, false, ref l));
            Assert.Equal(2, B.BF_RECHENREGDICHOT(vide, Lg, "A1", 1, 0, 0, ref a, ref b, ref c, ref l));
            Assert.Equal(1, B.BF_TRIBULLESFIC(vide, "", Lg, false, 1, 2, null));
            Assert.Equal(-1, B.BF_SUPPRIMEENREG(vide, Lg, 1, ref sup));
            Assert.Equal(0, B.BF_VERIFFIC(vide, Lg));
            Assert.False(File.Exists(vide));                                             // an empty file is deleted
            Assert.Equal(3, B.BF_LITENREG(vide, Lg, 1, ref l));
            // After BF_VERIFFIC deletes the empty file, the search calls return different codes
            // (-1 and 3) than they did for the empty file (0 and 2). BF_LITENREG returns 3 in both
            // cases.
            Assert.Equal(-1, B.BF_RECHENREG(vide, Lg, "A1", 1, false, ref l));
            Assert.Equal(3, B.BF_RECHENREGDICHOT(vide, Lg, "A1", 1, 0, 0, ref a, ref b, ref c, ref l));

            // Two 6-byte records plus one ^Z byte make 13 bytes. BF_VERIFFICSIMPLE reports the
            // mark without changing the file, while BF_VERIFFIC truncates it to 12 and returns 2
            // records.
            string eof = Fic("eof", "A1", "B2");
            File.AppendAllText(eof, "\x1A");
            Assert.Equal(-1, B.BF_VERIFFICSIMPLE(eof, Lg));                             // ^Z seen, left
            Assert.Equal(13, new FileInfo(eof).Length);
            Assert.Equal(2, B.BF_VERIFFIC(eof, Lg));                                    // ^Z removed
            Assert.Equal(12, new FileInfo(eof).Length);

            // Six bytes of record plus "xyz" makes a 9-byte file, which is not a multiple of 6.
            // Each call on it returns its own code.
            string bad = Fic("bad", "A1");
            File.AppendAllText(bad, "xyz");
            Assert.Equal(-1, B.BF_VERIFFIC(bad, Lg));
            Assert.Equal(1, B.BF_LITENREG(bad, Lg, 1, ref l));
            Assert.Equal(-2, B.BF_RECHENREG(bad, Lg, "A1", 1, false, ref l));
            Assert.Equal(1, B.BF_ECRASEENREG(bad, Lg, 0, 1, "B2", 32, true));
            string src = Fic("src", "A1");
            int pos = 0;
            // The badly sized file is the copy's destination, and the copy fails with -3.
            Assert.Equal(-3, B.BF_COPIEFICVERSFICDIFF(src, bad, Lg, Lg, ref pos, 0, 0, 0, "", "", true));
            Assert.True(File.Exists(src));                                              // a failed copy keeps its source
        }

        [Fact]
        public void SequentialSearchFindsTheFirstMatchInTheRange()
        {
            // The records are "ab1 ", "CD2 ", "ab3 " and "Cd4 ". Searches return the number of the
            // matching record, or 0 when none matches.
            string p = Fic("seq", "ab1", "CD2", "ab3", "Cd4"), l = null;
            Assert.Equal(2, B.BF_RECHENREG(p, Lg, "cd", 1, true, ref l));                // case folded
            Assert.Equal("CD2 \r\n", l);
            // Starting at record 3, a case-sensitive "d4" at column 2 matches only "Cd4", so the
            // result is 4.
            Assert.Equal(4, B.BF_RECHENREGPOS(p, Lg, 3, "d4", 2, false, ref l));
            Assert.Equal(0, B.BF_RECHENREGPOSGEN(p, Lg, 2, 2, "ab", 1, false, ref l));
            Assert.Equal("", l);
            // With an end of 2 the range holds only "CD2" and nothing matches. With an end of 0
            // the search goes on to find "ab3" at 3.
            Assert.Equal(3, B.BF_RECHENREGPOSGEN(p, Lg, 2, 0, "ab", 1, false, ref l));
        }

        [Fact]
        public void BinarySearchFindsEveryRunAndTheInsertionPoint()
        {
            string[] all = { "B", "D", "D", "F", "F", "F", "H", "J" };
            for (int n = 1; n <= all.Length; n++)
            {
                string[] keys = all.Take(n).ToArray();
                // Each record holds its key letter followed by its index, for example B0, D1, D2.
                // Only column 1 is compared.
                string p = Fic("dich" + n + ".dat", keys.Select((k, i) => k + i).ToArray());
                foreach (string k in "ABCDEFGHIJK".Select(c => c.ToString()))
                {
                    int deb = 1, fin = 0, next = 0; string l = null;
                    // The key is passed in lowercase with case folding on, so a hit depends on
                    // folding. deb, fin and next are record numbers here, not byte offsets.
                    byte r = B.BF_RECHENREGDICHOTGEN(p, Lg, k.ToLower(), true, 1, 0, 1, ref deb, ref fin, ref next, ref l, 0, 0);
                    int first = Array.IndexOf(keys, k) + 1, last = Array.LastIndexOf(keys, k) + 1;
                    string why = "n=" + n + " key=" + k;
                    // A hit must give the run's first and last record and the record just after
                    // the run. A miss must give as next the record where the key would be
                    // inserted, one past the count of smaller keys.
                    Assert.True((first > 0 ? 1 : 0) == r, why);
                    if (first > 0)
                    {
                        Assert.True(first == deb && last == fin && last + 1 == next, why + " " + deb + ".." + fin);
                        Assert.Equal(k + (first - 1) + "  \r\n", l);                      // the run's first record
                    }
                    else
                        Assert.True(keys.Count(x => string.CompareOrdinal(x, k) < 0) + 1 == next, why + " next=" + next);
                }
            }
        }

        [Fact]
        public void BinarySearchOnNumbersIgnoresLeadingZerosAndBlanks()
        {
            // The keys compare as numbers: " 7" equals 7 and "09" equals 9, and "120" sorts last,
            // although it would sort before "11" as text.
            string p = Fic("num", " 7", "09", "09", "10", "120"), l = null;
            int deb = 2, fin = 0, next = 0;
            // " 9" equals 09 as a number, so records 2 and 3 form the run.
            Assert.Equal(1, B.BF_RECHENREGDICHOT(p, Lg, " 9", 1, 1, 1, ref deb, ref fin, ref next, ref l));
            Assert.Equal((2, 3, "09  "), (deb, fin, l));                                  // posdeb 2: record cut at CR
            deb = 0;
            // 11 falls between 10 and 120, so the insertion point is record 5.
            Assert.Equal(0, B.BF_RECHENREGDICHOT(p, Lg, "11", 1, 1, 0, ref deb, ref fin, ref next, ref l));
            Assert.Equal(5, next);
            // The key "1a" is not a number, and the call returns code 5.
            Assert.Equal(5, B.BF_RECHENREGDICHOT(p, Lg, "1a", 1, 1, 0, ref deb, ref fin, ref next, ref l));
        }

        [Fact]
        public void SortOrdersRecordsByTheKey()
        {
            string p = Fic("tri", "b5", "A4", "c3", "a2", "B1"), dest = Path.Combine(dir, "tri.out");
            // With case folding, the 2-byte keys order a2 < A4 < B1 < b5 < c3, and the result goes
            // to a separate output file.
            Assert.Equal(0, B.BF_TRIBULLESFIC(p, dest, Lg, true, 1, 2, null));
            Assert.Equal(new[] { "a2", "A4", "B1", "b5", "c3" }, Tout(dest));
            // Without folding the comparison is by byte value, so all uppercase keys come before
            // lowercase ones.
            Assert.Equal(0, B.BF_TRIBULLESFIC(p, "", Lg, false, 1, 2, null));           // in place, case kept
            Assert.Equal(new[] { "A4", "B1", "a2", "b5", "c3" }, Tout(p));
            // Only the first key is already the smallest: the rest must still be sorted.
            p = Fic("tri2", "AA", "B", "AB");
            Assert.Equal(0, B.BF_TRIBULLESFIC(p, "", Lg, false, 1, 2, null));
            Assert.Equal(new[] { "AA", "AB", "B" }, Tout(p));
            // A key of 3 bytes starting at column 5 would run to column 7, past the 6-byte record,
            // so the call returns code 7.
            Assert.Equal(7, B.BF_TRIBULLESFIC(p, "", Lg, false, 5, 3, null));
        }
    }
}
