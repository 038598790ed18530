extern alias Printer;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static Program.Tests.PrinterJobs;
using ByteToModel = Printer::ExcelPrinter.BLL.ByteToModel;

namespace Program.Tests
{
    /// <summary>004 直剪, 无侧限, 反复剪 and 固结 reports: one sample a page in the shipped templates.</summary>
    [Collection("PrinterViewModel")]
    public class ShearReportTests
    {
        /// <summary>The 81-byte header of the .txt files: sample count, project, dates, operator.</summary>
        private static byte[] TxtFile(int samples, int recordLength)
        {
            byte[] bytes = Blank(81 + samples * recordLength);
            Put(bytes, 0, samples.ToString());
            Put(bytes, 4, "P-2");
            Put(bytes, 39, "2021-03-15");
            Put(bytes, 49, "tester");
            return bytes;
        }

        private static (ISheet sheet, XSSFWorkbook workbook) Open(string report)
        {
            using (var stream = File.OpenRead(report))
            {
                var workbook = new XSSFWorkbook(stream);
                return (workbook.GetSheet("数据"), workbook);
            }
        }

        private static int Charts(XSSFWorkbook workbook)
        {
            return ((XSSFDrawing)((XSSFSheet)workbook.GetSheet("数据")).GetDrawingPatriarch()).GetCharts().Count;
        }

        /// <summary>
        /// Per record: method, number, cohesion, friction angle, and four loads with one reading each.
        /// Six samples make twelve charts: from the tenth on, a chart must still get its own axes.
        /// </summary>
        [Fact]
        public void ZhijianReportHasEachSampleOnItsPageWithItsCharts()
        {
            byte[] bytes = TxtFile(6, 607);
            for (int k = 0; k < 6; k++)
            {
                int p = 81 + k * 607;
                Array.Clear(bytes, p, 607);
                bytes[p] = 200;
                bytes[p + 1] = (byte)(k % 2 + 1);
                Put(bytes, p + 17, "S" + (k + 1));
                Put(bytes, p + 32, (short)125);
                BitConverter.GetBytes(20.0 + k).CopyTo(bytes, p + 34);
                for (int i = 0; i < 4; i++)
                {
                    Put(bytes, p + 42 + i * 2, (short)((60 + 20 * i + 30 * k) * 10 + 5));
                    Put(bytes, p + 58 + i * 2, (short)(100 * (i + 1)));
                    Put(bytes, p + 126 + i * 120, (short)(60 + 20 * i));
                    Put(bytes, p + 128 + i * 120, (short)(70 + 20 * i));
                }
            }

            string report = Run("ToZhijianExcel", txtPath: Write(bytes, "zhijian.txt"), templatePath: Template("直剪", "直剪.xlsx"));

            var (sheet, workbook) = Open(report);
            // Two header rows, sixteen data rows and a footer a page.
            Assert.Equal(new[] { "S1", "S2", "S6" }, new[] { 2, 21, 97 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(new[] { "快剪", "固结快剪" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(5).StringCellValue));
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(1).NumericCellValue));
            Assert.Equal("P-2", sheet.GetRow(1).GetCell(1).StringCellValue);
            var charts = ((XSSFDrawing)((XSSFSheet)sheet).GetDrawingPatriarch()).GetCharts();
            Assert.Equal(12, charts.Count);
            // Each strength chart's value axis ends at 1.2 times its own sample's largest strength (read in
            // tenths), in tens.
            var strengthCharts = charts.Select(c => c.GetCTChart().plotArea)
                .Where(a => a.scatterChart[0].ser[0].tx.v.StartsWith("kangjianqianduchuizhiyali")).ToList();
            Assert.Equal(6, strengthCharts.Count);
            foreach (var area in strengthCharts)
            {
                double strength = area.scatterChart[0].ser.Where(r => !r.tx.v.Contains("fuzhu"))
                    .SelectMany(r => r.yVal.numLit.pt).Max(v => double.Parse(v.v, System.Globalization.CultureInfo.InvariantCulture));
                Assert.Equal(0.5, strength % 1);
                var valueAxis = area.valAx.Single(a => a.axPos.val == NPOI.OpenXmlFormats.Dml.Chart.ST_AxPos.l);
                Assert.Equal(Math.Ceiling(strength * 1.2 / 10) * 10, valueAxis.scaling.max.val);
            }
            // An axis minimum of 0 is written with its value.
            using (var zip = System.IO.Compression.ZipFile.OpenRead(report))
            {
                string chartXml = new StreamReader(zip.GetEntry("xl/charts/chart12.xml").Open()).ReadToEnd();
                Assert.Contains("<c:min val=\"0\"/>", chartXml);
                Assert.DoesNotContain("<c:min/>", chartXml);
            }

            // A file cut short in its last sample ends in the reader's error, not in a wait without end.
            var error = Assert.ThrowsAny<Exception>(() => Run("ToZhijianExcel", txtPath: Write(bytes[..^300], "zhijian.txt"), templatePath: Template("直剪", "直剪.xlsx")));
            Assert.IsNotType<TimeoutException>(error);
        }

        [Theory]
        [InlineData(916)]
        [InlineData(1924)]
        public void WucexianReportReadsBothRecordVersions(int recordLength)
        {
            byte[] bytes = TxtFile(2, recordLength);
            int strain = recordLength == 916 ? 30 : 642, stress = recordLength == 916 ? 306 : 30;
            for (int k = 0; k < 2; k++)
            {
                int p = 81 + k * recordLength;
                Put(bytes, p + 15, "W" + (k + 1));
                for (int i = 0; i < 3; i++)
                {
                    Put(bytes, p + strain + i * 6, (i + 1).ToString());
                    Put(bytes, p + stress + i * 6, (50 * (i + 1) + k).ToString());
                }
            }

            string report = Run("ToWucexianExcel", txtPath: Write(bytes, "wucexian.txt"), templatePath: Template("无侧限", "无侧限.xlsx"));

            var (sheet, workbook) = Open(report);
            Assert.Equal(new[] { "W1", "W2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(2, Charts(workbook));
        }

        /// <summary>
        /// Seven shear rounds of 607 bytes a sample; rounds 1 and 2 have strengths, the third
        /// sample none yet.
        /// </summary>
        [Fact]
        public void FanfujianReportHasEachSampleOnItsPageWithItsCharts()
        {
            byte[] bytes = TxtFile(3, 4249);
            Array.Clear(bytes, 81 + 2 * 4249, 4249);
            bytes[81 + 2 * 4249] = 200;
            Put(bytes, 81 + 2 * 4249 + 17, "F3");
            for (int k = 0; k < 2; k++)
            {
                Array.Clear(bytes, 81 + k * 4249, 4249);
                for (int round = 0; round < 2; round++)
                {
                    int p = 81 + k * 4249 + round * 607;
                    bytes[p] = 200;
                    Put(bytes, p + 17, "F" + (k + 1));
                    Put(bytes, p + 32, (short)(12 - round));
                    BitConverter.GetBytes(25.0 - round).CopyTo(bytes, p + 34);
                    for (int i = 0; i < 4; i++)
                    {
                        Put(bytes, p + 42 + i * 2, (short)(60 + 20 * i - 10 * round));
                        Put(bytes, p + 58 + i * 2, (short)(100 * (i + 1)));
                        Put(bytes, p + 126 + i * 120, (short)(50 + 20 * i));
                    }
                }
            }

            string report = Run("ToFanfujianExcel", txtPath: Write(bytes, "fanfujian.txt"), templatePath: Template("反复剪", "反复剪.xlsx"));

            var (sheet, workbook) = Open(report);
            Assert.Equal(new[] { "F1", "F2", "F3" }, new[] { 2, 21, 40 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            // The shear curve is a data chart under an axis chart, beside the strength chart.
            Assert.Equal(9, Charts(workbook));
            // Each residual strength is one point at its own pressure.
            var residuals = ((XSSFDrawing)((XSSFSheet)sheet).GetDrawingPatriarch()).GetCharts()
                .SelectMany(c => c.GetCTChart().plotArea.scatterChart.SelectMany(s => s.ser)).Where(s => s.tx.v.StartsWith("kangjianqianduchuizhiyali_canzhi")).ToList();
            Assert.Equal(8, residuals.Count);
            Assert.All(residuals, s => Assert.Single(s.xVal.numLit.pt));
        }

        /// <summary>Version 234567 records (9855 bytes): loads, void ratios and the first test type.</summary>
        [Fact]
        public void GujieReportHasEachSampleOnItsPageWithItsCharts()
        {
            byte[] bytes = TxtFile(2, 9855);
            Put(bytes, 69, "234567");
            for (int k = 0; k < 2; k++)
            {
                int p = 81 + k * 9855;
                bytes[p + 9358] = 0;
                Put(bytes, p, (k + 1).ToString());
                Put(bytes, p + 6, "ZK" + (k + 1));
                Put(bytes, p + 26, (k + 1).ToString());
                Put(bytes, p + 330, "0.85" + k);
                for (int i = 0; i < 4; i++)
                {
                    Put(bytes, p + 74 + i * 8, (50 * (1 << i)).ToString());
                    Put(bytes, p + 7504 + i * 6, (0.8 - 0.02 * i).ToString("0.000"));
                }
            }

            string report = Run("ToGujieExcel", txtPath: Write(bytes, "gujie.txt"), templatePath: Template("固结", "固结.xlsx"));

            var (sheet, workbook) = Open(report);
            Assert.Equal(new[] { "ZK1", "ZK2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(new[] { 0.850, 0.851 }, new[] { 2, 21 }.Select(r => Math.Round(sheet.GetRow(r).GetCell(5).NumericCellValue, 3)));
            Assert.Equal(4, Charts(workbook));
        }

        /// <summary>
        /// Versions 103 (4931-byte records, 22 steps x 22 readings) and 123456 (6815, 22 x 31): a
        /// reading lands in its step and slot, and the file's last record is read without running past it.
        /// </summary>
        [Fact]
        public void GujieReadersReadTheReadingsTableOfTheirOwnRecord()
        {
            byte[] v103 = Blank(2 * 4931);
            Put(v103, 4931 + 416 + 2 * 154 + 3 * 7, "0.123");
            BitConverter.GetBytes(1440).CopyTo(v103, 4931 + 4843 + 21 * 4);
            var last103 = ByteToModel.GetGujie_Txt_Tuyang(Gb2312, new List<byte>(v103), 4931, 1);
            Assert.Equal(0.123f, last103.T90Bianxingliangs[2, 3]);
            Assert.Equal(1440, last103.Shijian[21]);

            // Test type 2 keeps its table by reading (columns of 22 steps), the other types by step.
            byte[] v123456 = Blank(2 * 6815);
            v123456[6478] = 2;
            Put(v123456, 410 + 3 * 154 + 2 * 7, "0.456");
            Put(v123456, 6815 + 410 + 2 * 217 + 3 * 7, "0.789");
            BitConverter.GetBytes(2880).CopyTo(v123456, 6815 + 6691 + 30 * 4);
            // The second t50 intercepts follow the second slopes' 88 bytes at 6280.
            Put(v123456, 6815 + 6368 + 2 * 4, 0.625f);
            var first = ByteToModel.GetGujie_Txt_Tuyang_v123456(Gb2312, new List<byte>(v123456), 0, 0);
            var last = ByteToModel.GetGujie_Txt_Tuyang_v123456(Gb2312, new List<byte>(v123456), 6815, 1);
            Assert.Equal(0.456f, first.T90Bianxingliangs[2, 3]);
            Assert.Equal(0.789f, last.T90Bianxingliangs[2, 3]);
            Assert.Equal(2880, last.Shijian[30]);
            Assert.Equal(0.625f, last.T50Jieju2[2]);
        }

        [Fact]
        public void TemplateWithoutTheFileDataEndsInNoMatchingDataError()
        {
            byte[] bytes = TxtFile(0, 607);

            var error = Assert.ThrowsAny<Exception>(() => Run("ToZhijianExcel", txtPath: Write(bytes, "zhijian.txt"), templatePath: Template("直剪", "直剪.xlsx")));

            Assert.Contains("数据库中没有和模板匹配的数据", error.ToString());
        }
    }
}
