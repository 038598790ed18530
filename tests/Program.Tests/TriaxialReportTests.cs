using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Xunit;
using static Program.Tests.PrinterJobs;

namespace Program.Tests
{
    /// <summary>004 三轴, 三轴K0 and K0 reports in the shipped templates.</summary>
    [Collection("PrinterViewModel")]
    public class TriaxialReportTests
    {
        private static XSSFSheet Report(string method, byte[] bytes, string fileName, string folder)
        {
            string report = Run(method, txtPath: Write(bytes, fileName), templatePath: Template(folder, folder + ".xlsx"));
            using (var stream = File.OpenRead(report))
                return (XSSFSheet)new XSSFWorkbook(stream).GetSheet("数据");
        }

        /// <summary>Version 1 (the file name does not start with TK0): 242-byte text records from 81.</summary>
        [Fact]
        public void CyrivexK0ReportHasEachSampleInItsSlot()
        {
            byte[] bytes = Blank(81 + 2 * 242);
            Put(bytes, 0, "2");
            Put(bytes, 4, "P-5");
            for (int k = 0; k < 2; k++)
            {
                Put(bytes, 81 + k * 242 + 15, "C" + (k + 1));
                Put(bytes, 81 + k * 242 + 237, "1.9" + k);
            }

            var sheet = Report("ToCyrivexK0Excel", bytes, "sanzhouk0.txt", "三轴");

            Assert.Equal(new[] { "C1", "C2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(new[] { 1.90, 1.91 }, new[] { 2, 21 }.Select(r => Math.Round(sheet.GetRow(r).GetCell(5).NumericCellValue, 2)));
            Assert.Equal("0.00", sheet.GetRow(21).GetCell(5).CellStyle.GetDataFormatString());
        }

        /// <summary>Version 1, told by the length: 14224-byte records from 81.</summary>
        [Fact]
        public void CyrivexReportHasEachSampleInItsSlot()
        {
            byte[] bytes = Blank(81 + 2 * 14224);
            Put(bytes, 0, "2");
            Put(bytes, 4, "P-6");
            for (int k = 0; k < 2; k++)
            {
                int p = 81 + k * 14224;
                Array.Clear(bytes, p + 29, 5);
                Put(bytes, p + 15, "T" + (k + 1));
                Put(bytes, p + 231, "2.0" + k);
            }

            var sheet = Report("ToCyrivexExcel", bytes, "sanzhou.txt", "三轴");

            Assert.Equal(new[] { "T1", "T2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(new[] { 2.00, 2.01 }, new[] { 2, 21 }.Select(r => Math.Round(sheet.GetRow(r).GetCell(5).NumericCellValue, 2)));
        }

        /// <summary>
        /// Version 2 (file name starting with W): six 1666-byte items a sample from 82; version 1:
        /// one. The first item is the selected one and holds the readings and both fitted lines.
        /// </summary>
        [Theory]
        [InlineData("W-k0.txt", 9996)]
        [InlineData("k0.txt", 1666)]
        public void K0ReportHasEachSampleWithItsChart(string fileName, int recordLength)
        {
            byte[] bytes = new byte[82 + 2 * recordLength];
            Put(bytes, 0, "   2 P-5");
            for (int k = 0; k < 2; k++)
            {
                int p = 82 + k * recordLength;
                Put(bytes, p + 25, "K" + (k + 1));
                Put(bytes, p + 69, "20.0");
                for (int j = 0; j < 3; j++)
                {
                    Put(bytes, p + 117 + j * 2, (short)(500 * (j + 1)));
                    Put(bytes, p + 319 + j * 2, (short)(1000 * (j + 1)));
                }
                BitConverter.GetBytes(0.5).CopyTo(bytes, p + 1533);
                BitConverter.GetBytes(0.45).CopyTo(bytes, p + 1549);
            }

            var sheet = Report("ToK0Excel", bytes, fileName, "K0");

            Assert.Equal(new[] { "K1", "K2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            var charts = ((XSSFDrawing)sheet.GetDrawingPatriarch()).GetCharts();
            Assert.Equal(2, charts.Count);
            Assert.All(charts, c => Assert.Contains(c.GetCTChart().plotArea.scatterChart[0].ser, s => s.tx.v == "weiyazhuyingli_zhu"));
        }
    }
}
