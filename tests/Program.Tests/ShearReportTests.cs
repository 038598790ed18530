using System;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using Xunit;
using static Program.Tests.PrinterJobs;

namespace Program.Tests
{
    /// <summary>004 直剪 and 无侧限 reports: one sample a page in the shipped templates.</summary>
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

        /// <summary>Per record: method, number, cohesion, friction angle, and four loads with one reading each.</summary>
        [Fact]
        public void ZhijianReportHasEachSampleOnItsPageWithItsCharts()
        {
            byte[] bytes = TxtFile(2, 607);
            for (int k = 0; k < 2; k++)
            {
                int p = 81 + k * 607;
                Array.Clear(bytes, p, 607);
                bytes[p] = 200;
                bytes[p + 1] = (byte)(k + 1);
                Put(bytes, p + 17, "S" + (k + 1));
                Put(bytes, p + 32, (short)125);
                BitConverter.GetBytes(20.0 + k).CopyTo(bytes, p + 34);
                for (int i = 0; i < 4; i++)
                {
                    Put(bytes, p + 42 + i * 2, (short)((60 + 20 * i) * 10));
                    Put(bytes, p + 58 + i * 2, (short)(100 * (i + 1)));
                    Put(bytes, p + 126 + i * 120, (short)(60 + 20 * i));
                    Put(bytes, p + 128 + i * 120, (short)(70 + 20 * i));
                }
            }

            string report = Run("ToZhijianExcel", txtPath: Write(bytes, "zhijian.txt"), templatePath: Template("直剪", "直剪.xlsx"));

            var (sheet, workbook) = Open(report);
            // Two header rows, sixteen data rows and a footer a page.
            Assert.Equal(new[] { "S1", "S2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(new[] { "快剪", "固结快剪" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(5).StringCellValue));
            Assert.Equal(new[] { 1.0, 2.0 }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(1).NumericCellValue));
            Assert.Equal("P-2", sheet.GetRow(1).GetCell(1).StringCellValue);
            Assert.Equal(4, Charts(workbook));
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

        [Fact]
        public void TemplateWithoutTheFileDataEndsInNoMatchingDataError()
        {
            byte[] bytes = TxtFile(0, 607);

            var error = Assert.ThrowsAny<Exception>(() => Run("ToZhijianExcel", txtPath: Write(bytes, "zhijian.txt"), templatePath: Template("直剪", "直剪.xlsx")));

            Assert.Contains("数据库中没有和模板匹配的数据", error.ToString());
        }
    }
}
