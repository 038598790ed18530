extern alias Printer;

using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Xunit;
using static Program.Tests.PrinterJobs;
using ByteToModel = Printer::ExcelPrinter.BLL.ByteToModel;

namespace Program.Tests
{
    /// <summary>004 颗粒分析 reports: a .dat of samples and the .cgo of their results, shipped templates.</summary>
    [Collection("PrinterViewModel")]
    public class GrainSizeReportTests
    {
        private static readonly float[] Sizes = { 20, 2, 0.5f, 0.25f, 0.075f };
        private static readonly float[] Passing = { 95, 80, 60, 40, 20 };

        /// <summary>
        /// The .dat: the cover block at 0 (project, date, sample count, classification sizes,
        /// Version1), then the samples from byte 500.
        /// </summary>
        private static string Dat(int recordLength, Action<byte[], int> sample)
        {
            byte[] bytes = new byte[500 + 3 * recordLength];
            Put(bytes, 0, "P-4");
            Put(bytes, 15, "2021-03-15");
            Put(bytes, 53, (short)3);
            Put(bytes, 55, "0.075,0.25,0.5,2,20,60");
            for (int k = 0; k < 2; k++)
            {
                Put(bytes, 500 + k * recordLength, "K" + (k + 1));
                sample(bytes, 500 + k * recordLength);
            }
            // The third sample is not filled in yet: its number only.
            Put(bytes, 500 + 2 * recordLength, "K3");
            return Write(bytes, "kelifenxi.dat");
        }

        /// <summary>The .cgo: the result count, the cover at 199 with version byte 30, 308-byte results from 599.</summary>
        private static string Cgo()
        {
            byte[] bytes = new byte[599 + 3 * 308];
            Put(bytes, 0, (short)3);
            bytes[553] = 30;
            for (int k = 0; k < 3; k++)
                Put(bytes, 599 + k * 308, "K" + (k + 1));
            return Write(bytes, "kelifenxi.cgo");
        }

        private static void SievesAsText(byte[] bytes, int sizes, int percents)
        {
            for (int i = 0; i < Sizes.Length; i++)
            {
                Put(bytes, sizes + i * 8, Sizes[i].ToString());
                Put(bytes, percents + i * 4, Passing[i]);
            }
        }

        public static TheoryData<string, string, int, Action<byte[], int>> Jobs = new TheoryData<string, string, int, Action<byte[], int>>
        {
            { "ToKelifenxiShaixiExcel", "筛析", 381, (b, p) => SievesAsText(b, p + 57, p + 57 + 72 + 4 * 9 * 4) },
            { "ToKelifenxiBizhongjiExcel", "比重计", 695, (b, p) => { for (int i = 0; i < Sizes.Length; i++) { Put(b, p + 367 + i * 4, Sizes[i] / 10); Put(b, p + 407 + i * 4, Passing[i]); } } },
            { "ToKelifenxiShaixiBizhongjiExcel", "筛析比重计", 695, (b, p) => SievesAsText(b, p + 375, p + 495) },
            { "ToKelifenxiShaixiYiyeguanExcel", "筛析移液管", 695, (b, p) => SievesAsText(b, p + 203, p + 395) },
        };

        [Theory]
        [MemberData(nameof(Jobs))]
        public void ReportHasEachSampleWithItsGrainSizeChart(string method, string folder, int recordLength, Action<byte[], int> sample)
        {
            string report = Run(method, txtPath: Cgo(), datPath: Dat(recordLength, sample), templatePath: Template(Path.Combine("颗粒分析", folder), folder + ".xlsx"));

            XSSFWorkbook workbook;
            using (var stream = File.OpenRead(report))
                workbook = new XSSFWorkbook(stream);
            var sheet = workbook.GetSheet("数据");
            Assert.Equal(new[] { "K1", "K2", "K3" }, new[] { 2, 21, 40 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Contains("颗粒分析", report);
            Assert.Equal(3, ((XSSFDrawing)((XSSFSheet)sheet).GetDrawingPatriarch()).GetCharts().Count);
        }

        /// <summary>
        /// The 筛析 curve holds the interpolated points (base-10 exponents) as its siblings' do: the
        /// first stands before the first sieve when it reaches a larger size, and a point of 100
        /// there leaves out the (0, 100) start.
        /// </summary>
        [Fact]
        public void ShaixiCurveTakesTheInterpolatedPoints()
        {
            byte[] bytes = new byte[500 + 381];
            SievesAsText(bytes, 500 + 57, 500 + 273);
            Put(bytes, 500 + 309, (float)Math.Log10(40));
            Put(bytes, 500 + 345, 100f);

            var sample = ByteToModel.GetKelifenxi_Dat_Tuyang_Shaixi(Gb2312, bytes.ToList(), 500, 0);

            Assert.Equal(new[] { 40, 20, 2, 0.5, 0.25, 0.075 }, sample.CurveX_Lijings.Select(x => Math.Round(x, 3)));
            Assert.Equal(new double[] { 100, 95, 80, 60, 40, 20 }, sample.CurveY_Baifenhanliangs);
        }
    }
}
