/*
 * Checks 总表 report generation and the 理政 interface text against synthetic .dat files built by Dat.
 * The report test writes a file, runs the ToZongbiaoExcel job with a copied template and reads the
 * workbook back with NPOI. The version test expects a failure for an unknown version byte. The
 * text test decodes samples with the version's reader through reflection and feeds them to
 * PrinterViewModel's private static text generators. The xUnit collection keeps these tests from
 * running in parallel with the others in the PrinterViewModel collection.
 */
extern alias Printer;

using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using ByteToModel = Printer::ExcelPrinter.BLL.ByteToModel;
using PrinterViewModel = Printer::ExcelPrinter.PrinterViewModel;
using static Program.Tests.PrinterJobs;

namespace Program.Tests
{
    /// <summary>004 总表: the report from a 总表 .dat, and the 理政 interface text.</summary>
    [Collection("PrinterViewModel")]
    public class ZongbiaoReportTests
    {
        /// <summary>
        /// Five sieve sizes are written as 4-byte floats into the header at 399, 403 and so on.
        /// </summary>
        private static readonly float[] Sizes = { 20, 2, 0.5f, 0.25f, 0.075f };

        /// <summary>
        /// A 总表 .dat of the version with samples S1..Sn: offsets of the sample fields per version
        /// (number, borehole, depth, first grain-size percentage and its width, water content, porosity).
        /// </summary>
        internal static byte[] Dat(byte version, int samples)
        {
            bool v104 = version == 104;
            // Version 102 starts sample k at 22699 + 2965k. Version 100 uses the same start with
            // 2074-byte records, and version 104 starts at 230000 with 7086-byte records.
            int start = v104 ? 230000 : 22699, length = v104 ? 7086 : version == 102 ? 2965 : 2074;
            var (number, borehole, depth, percent, width, water) = v104 ? (6, 206, 606, 646, 8, 958) : (4, 19, 34, 49, 5, 189);
            // Version 102 puts porosity at 1887, the offset its reader uses for Kongxidu.
            int porosity = v104 ? 4180 : version == 102 ? 1887 : 1973;
            byte[] bytes = Blank(start + samples * length);
            // Byte 9 carries the version, and the unknown-version test writes 99 here.
            bytes[9] = version;
            // The sample count is written as a short at 49.
            Put(bytes, 49, (short)samples);
            Put(bytes, 69, "2021"); Put(bytes, 89, "3"); Put(bytes, 109, "15");
            Put(bytes, v104 ? 228000 : 19, "P-1"); Put(bytes, v104 ? 228200 : 129, "某工程");
            for (int i = 0; i < Sizes.Length; i++)
                Put(bytes, 399 + i * 4, Sizes[i]);
            for (int k = 0; k < samples; k++)
            {
                int p = start + k * length;
                // Even samples are fine soils, odd ones coarse (less in each finer fraction).
                string[] percents = k % 2 == 0 ? new[] { "5", "10", "15", "25", "40" } : new[] { "40", "25", "15", "10", "5" };
                // For version 102, sample 2 (k = 1) starts at 22699 + 2965 = 25664, so its number
                // goes to 25668.
                Put(bytes, p + number, "S" + (k + 1));
                Put(bytes, p + borehole, "ZK1-" + (k + 1));
                Put(bytes, p + depth, (k + 1) + ".5-" + (k + 2) + ".0");
                // Only five slots are filled, one width apart: 49, 54, 59, 64 and 69 for versions
                // 100 and 102.
                for (int i = 0; i < percents.Length; i++)
                    Put(bytes, p + percent + i * width, percents[i]);
                Put(bytes, p + water, (20 + k) + ".5");
                Put(bytes, p + porosity, (40 + k) + ".5");
            }
            return bytes;
        }

        [Theory]
        [InlineData(100)]
        [InlineData(102)]
        [InlineData(104)]
        public void ReportHasOneRowPerSampleInFileOrderOnItsPages(byte version)
        {
            // Twelve samples are two more than a page holds, so the last two land on page 2.
            string dat = Write(Dat(version, 12), "zongbiao.dat");
            // The shipped template names no 孔隙度 column, so this copy gives 密度's column that name.
            string template = Path.Combine(TestSetup.NewTempFolder(), "总表.xlsx");
            using (var stream = File.OpenRead(Template("总表", "总表.xlsx")))
            using (var copy = File.Create(template))
            {
                var workbook = new XSSFWorkbook(stream);
                workbook.GetName("Midu").NameName = "Kongxidu";
                workbook.Write(copy);
            }

            string report = Run("ToZongbiaoExcel", datPath: dat, templatePath: template);

            using (var stream = File.OpenRead(report))
            {
                var workbook = new XSSFWorkbook(stream);
                Assert.Equal(new[] { "数据" }, Enumerable.Range(0, workbook.NumberOfSheets).Select(workbook.GetSheetName));
                // The report must keep no defined names, including the renamed one.
                Assert.Equal(0, workbook.NumberOfNames);
                ISheet sheet = workbook.GetSheet("数据");
                Assert.Equal("P-1", sheet.GetRow(1).GetCell(1).StringCellValue);
                // Three header rows, ten data rows and a footer a page: samples 11 and 12 are on page 2.
                int[] rows = Enumerable.Range(0, 12).Select(k => k < 10 ? 3 + k : 14 + 3 + k - 10).ToArray();
                for (int k = 0; k < 12; k++)
                {
                    IRow row = sheet.GetRow(rows[k]);
                    Assert.Equal("S" + (k + 1), row.GetCell(0).StringCellValue);
                    // The depth text for sample k arrives as two numbers; for example, k = 0 gives
                    // 1.5 and 2.
                    Assert.Equal(k + 1.5, row.GetCell(2).NumericCellValue, 3);
                    Assert.Equal(k + 2.0, row.GetCell(3).NumericCellValue, 3);
                    Assert.Equal(20.5 + k, row.GetCell(4).NumericCellValue, 3);
                    Assert.Equal(40.5 + k, row.GetCell(5).NumericCellValue, 3);
                    // Columns 16 to 19 expect the second to fifth written percentages. Column 20
                    // expects 5 for both patterns, each of which sums to 95.
                    Assert.Equal(k % 2 == 0 ? new[] { 10.0, 15, 25, 40, 5 } : new[] { 25.0, 15, 10, 5, 5 }, Enumerable.Range(16, 5).Select(c => Math.Round(row.GetCell(c).NumericCellValue, 3)));
                }
                // Row 16 is the third row of page 2, and it repeats the header label.
                Assert.Equal("土样编号", sheet.GetRow(14 + 2).GetCell(0).StringCellValue);
            }
        }

        [Fact]
        public void FileOfAnUnknownVersionEndsInVersionError()
        {
            string dat = Write(Dat(99, 2), "zongbiao.dat");

            var error = Assert.ThrowsAny<Exception>(() => Run("ToZongbiaoExcel", datPath: dat, templatePath: Template("总表", "总表.xlsx")));

            // ToString includes inner exceptions, so the message is found even when the failure
            // arrives wrapped.
            Assert.Contains("文件版本错误", error.ToString());
        }

        [Theory]
        [InlineData(100)]
        [InlineData(104)]
        public void LizhengTextHoldsTheRecordsOfEachSample(byte version)
        {
            var bytes = Dat(version, 2);
            int start = version == 104 ? 230000 : 22699, length = version == 104 ? 7086 : 2074;
            // These are the offsets of the pressure-level count and the first pressure: 306 and
            // 464 for version 100, the same as the v102 reader, and 1094 and 1304 for version 104.
            int pressures = version == 104 ? 1094 : 306, pressure = version == 104 ? 1304 : 464;
            // 直剪 pressures: four slots of 8 after the method byte at 3711 (v104), of 7 after 1754 (v100).
            int zhijian = version == 104 ? 3712 : 1755, zhijianWidth = version == 104 ? 8 : 7;
            for (int k = 0; k < 2; k++)
            {
                Put(bytes, start + k * length + pressures, "2");
                Put(bytes, start + k * length + pressure, "50");
                for (int i = 0; i < 4; i++)
                    Put(bytes, start + k * length + zhijian + i * zhijianWidth, (100 * (i + 1)).ToString());
            }
            // The readers take a List<byte>, not an array.
            var fileBytes = bytes.ToList();
            var encode = Gb2312;
            var flags = BindingFlags.NonPublic | BindingFlags.Static;
            var reader = typeof(ByteToModel).GetMethod("GetZongbiao_Dat_Tuyang_v" + version);
            var text = new StringBuilder();

            // Dialog_FileOk's order: a borehole record, then each sample with its 固结 and 颗分 records.
            typeof(PrinterViewModel).GetMethod("GenerateZuankongxinxi", flags).Invoke(null, new object[] { text, "ZK1" });
            for (int k = 0; k < 2; k++)
            {
                // Each sample starts at start + k * length and gets k as its order index.
                object tuyang = reader.Invoke(null, new object[] { encode, fileBytes, start + k * length, k });
                typeof(PrinterViewModel).GetMethod("GenerateQuyangxinxi", flags).Invoke(null, new[] { text, tuyang });
                typeof(PrinterViewModel).GetMethod("GenerateGujiezhibiao", flags).Invoke(null, new[] { text, tuyang });
                typeof(PrinterViewModel).GetMethod("GenerateGujieMingxi", flags).Invoke(null, new[] { text, tuyang, 0 });
                for (int i = 0; i < 4; i++)
                    typeof(PrinterViewModel).GetMethod("GenerateZhijianMingxi", flags).Invoke(null, new[] { text, tuyang, i });
            }

            string[] lines = text.ToString().Split(Environment.NewLine);
            Assert.Equal("#ZK#ZK1", lines[0].Split('\t')[0]);
            var zhijianLines = new[] { "%ZJ%1", "%ZJ%2", "%ZJ%3", "%ZJ%4" };
            // After the borehole line, each sample yields one #QY# line, one #GJ# line, one %GJ%
            // line for pressure level 0 and four %ZJ% lines.
            Assert.Equal(new[] { "#QY#1", "#GJ#常规", "%GJ%1" }.Concat(zhijianLines).Concat(new[] { "#QY#2", "#GJ#常规", "%GJ%1" }).Concat(zhijianLines), lines.Skip(1).Select(l => l.Split('\t')[0]));
            // The second field of each %ZJ% line is the pressure written above, 100 to 400, for
            // both samples.
            Assert.Equal(new[] { 100.0, 200, 300, 400, 100, 200, 300, 400 }, lines.Where(l => l.StartsWith("%ZJ%")).Select(l => double.Parse(l.Split('\t')[1])));
            // lines[3] is the first sample's %GJ% line, and its second field is the 50 written at
            // the first pressure slot.
            Assert.Equal("50", lines[3].Split('\t')[1]);
            // The first sample's #GJ# line must split into 112 tab-separated fields.
            Assert.Equal(112, lines[2].Split('\t').Length);
        }
    }
}
