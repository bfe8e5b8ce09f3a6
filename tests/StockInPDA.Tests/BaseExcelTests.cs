/*
 * Checks the BIFF export of TXlsFile by reading the written .xls back as raw records. It then
 * compares the record types, format strings, column widths and cells with expected values. It also
 * checks that bad column formats come back as messages and leave no file behind. Records splits
 * the file into (type, data) pairs, and Cell decodes the row, column, format, alignment and value
 * of a cell record.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using FExcel;

namespace StockInPDA.Tests
{
    /// <summary>FExcel: the export read back record by record from the bytes TXlsFile wrote.</summary>
    public class BaseExcelTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test writes into a fresh GUID-named
        /// folder that Dispose deletes recursively.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "base-xls-" + Guid.NewGuid().ToString("N"));
        public BaseExcelTests() { Directory.CreateDirectory(dir); }
        public void Dispose() { Directory.Delete(dir, true); }

        /// <summary>A BIFF record: its type and its data.</summary>
        static List<(int Type, byte[] Data)> Records(string path)
        {
            byte[] b = File.ReadAllBytes(path);
            var recs = new List<(int, byte[])>();
            for (int i = 0; i < b.Length;)
            {
                // Each record starts with a 4-byte header: a 16-bit type, then a 16-bit data
                // length. The loop steps by 4 + length, so a truncated last record fails the
                // assert below.
                int type = BitConverter.ToUInt16(b, i), len = BitConverter.ToUInt16(b, i + 2);
                Assert.True(i + 4 + len <= b.Length, "record past the end");
                recs.Add((type, b.Skip(i + 4).Take(len).ToArray()));
                i += 4 + len;
            }
            return recs;
        }

        /// <summary>A cell: row, column (1-based), format index, alignment, and its text or number.</summary>
        static (int Row, int Col, int Fmt, int Ag, object Value) Cell((int Type, byte[] D) r) =>
            (BitConverter.ToUInt16(r.D, 0) + 1, BitConverter.ToUInt16(r.D, 2) + 1, r.D[5] & 0x3F, r.D[6],
             r.Type == 4 ? (object)Encoding.GetEncoding(28591).GetString(r.D, 8, r.D[7]) : BitConverter.ToDouble(r.D, 7));

        [Fact]
        public void ExportWritesHeaderDataFooterWidthsAndFormats()
        {
            string p = Path.Combine(dir, "export.xls");
            var xls = new TXlsFile();
            // As FPrin builds it: defaults "&format" per column, then the user's header and footer labels.
            Assert.Equal("", xls.File_Open_FormatInfo(0, p, "&LTltX20;&RTrn2X8;&pABCDEFGHPGH/EF/ABCDP;&H2", "Réf;Qté;Date", ";;;Fin", ';', '&'));
            xls.File_EcritDatas(1, "Pomme", false);
            xls.File_EcritDatas(2, "12,50", false);
            xls.File_EcritDatas(3, "20240131", true);
            xls.File_EcritDatas(1, "Kiwi", false);
            xls.File_EcritDatas(2, "1.255", true);                                    // too many decimals: no cell
            xls.File_Close();

            var recs = Records(p);
            // The first record must be BOF (0x0809), and the last must be EOF (0x0A) with no data.
            Assert.Equal(0x0809, recs.First().Type);
            Assert.Equal((0x0A, 0), (recs.Last().Type, recs.Last().Data.Length));
            // Format records (0x1E) hold a length byte followed by the text. Their order fixes the
            // indices that cells use, so index 3 is "0.00" and index 6 is "@".
            Assert.Equal(new[] { "General", "0", "0.0", "0.00", "0.000", "dd/mm/yyyy", "@" },
                recs.Where(r => r.Type == 0x1E).Select(r => Encoding.ASCII.GetString(r.Data, 1, r.Data[0])));
            // Width records (0x24) give the first and last column, then a 16-bit width: 225 + 255
            // × 20 = 5325 for column 0 and 225 + 255 × 8 = 2265 for column 1.
            Assert.Equal(new[] { (0, 0, 225 + 255 * 20), (1, 1, 225 + 255 * 8) },
                recs.Where(r => r.Type == 0x24).Select(r => ((int)r.Data[0], (int)r.Data[1], (int)BitConverter.ToUInt16(r.Data, 2))));
            // Empty text cells are dropped, so only written values are compared.
            var cells = recs.Where(r => r.Type == 3 || r.Type == 4).Select(Cell).Where(c => !"".Equals(c.Value)).ToList();
            // "12,50" becomes the number 12.5 with format 3 and alignment 3, while "20240131"
            // becomes the text "31/01/2024". A new row starts after each call that passes true.
            Assert.Equal(new (int, int, int, int, object)[] {
                (3, 1, 6, 1, "Réf"), (3, 2, 6, 3, "Qté"), (3, 3, 6, 1, "Date"),             // 2 blank rows, then the header
                (4, 1, 6, 1, "Pomme"), (4, 2, 3, 3, 12.5), (4, 3, 6, 1, "31/01/2024"),
                (5, 1, 6, 1, "Kiwi"),
                (6, 4, 6, 1, "Fin") }, cells);                                           // the footer row
        }

        [Fact]
        public void BadColumnFormatsAreReported()
        {
            var xls = new TXlsFile();
            string p = Path.Combine(dir, "bad.xls");
            // A rejected format returns a message naming the 1-based column and the offending
            // text.
            Assert.Equal("Format Col 2 : 'n5' Format inconnu", xls.File_Open_FormatInfo(0, p, "&l;&n5", "", "", ';', '&'));
            Assert.Equal("Format Col 1 : 'Z' Type Inconnu", xls.File_Open_FormatInfo(1, p, "&Z", "", "", ';', '&'));
            Assert.Equal("Format Col 1 : 'X' Non suivi par des chiffres", xls.File_Open_FormatInfo(1, p, "&Xr", "", "", ';', '&'));
            Assert.False(File.Exists(p));
        }
    }
}
