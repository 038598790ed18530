using System;
using System.IO;
using System.Linq;
using NPOI.XSSF.UserModel;
using Xunit;
using static Program.Tests.PrinterJobs;

namespace Program.Tests
{
    /// <summary>004 基床系数 (both record versions) and 弹性模量 reports in the shipped templates.</summary>
    [Collection("PrinterViewModel")]
    public class ModulusReportTests
    {
        /// <summary>The 82-byte header: count, project, dates, and the version text ("V1.0" marks version 2).</summary>
        private static byte[] TxtFile(int samples, int recordLength, string versionText)
        {
            byte[] bytes = new byte[82 + samples * recordLength];
            Put(bytes, 0, samples.ToString().PadRight(5));
            Put(bytes, 5, "P-3".PadRight(15));
            Put(bytes, 40, "2021-03-15");
            Put(bytes, 50, versionText.PadRight(10));
            return bytes;
        }

        private static XSSFWorkbook Open(string report)
        {
            using (var stream = File.OpenRead(report))
                return new XSSFWorkbook(stream);
        }

        private static int Charts(XSSFWorkbook workbook)
        {
            return ((XSSFDrawing)((XSSFSheet)workbook.GetSheet("数据")).GetDrawingPatriarch()).GetCharts().Count;
        }

        /// <summary>
        /// Text fields at 0..316 as both versions share them; then the stage blocks (101 or 201
        /// readings a stage), strains, slopes and intercepts.
        /// </summary>
        [Theory]
        [InlineData(7582, 101, 7387, "")]
        [InlineData(16592, 201, 16397, "V1.0")]
        public void JichuangxishuReportReadsBothRecordVersions(int recordLength, int readings, int strains, string versionText)
        {
            byte[] bytes = TxtFile(2, recordLength, versionText);
            for (int k = 0; k < 2; k++)
            {
                int p = 82 + k * recordLength;
                Put(bytes, p, "P-3".PadRight(15));
                Put(bytes, p + 15, ("J" + (k + 1)).PadRight(15));
                Put(bytes, p + 37, "2021-03-15");
                for (int i = 0; i < 5; i++)
                {
                    Put(bytes, p + 47 + i * 6, (100 * (i + 1)).ToString().PadRight(6));
                    Put(bytes, p + 77 + i * 6, "80".PadRight(6));
                }
                // Stage 0: three readings of the shear displacement and stress increments.
                for (int j = 0; j < 3; j++)
                {
                    Put(bytes, p + 317 + 4 * readings * 10 + j * 10, (short)(10 * (j + 1)));
                    Put(bytes, p + 317 + 5 * readings * 10 + j * 10, (short)(200 * (j + 1)));
                }
                Put(bytes, p + strains, (short)150);
                // The curve choices at the end of the record: stage 0 on both charts.
                bytes[p + recordLength - 100] = 1;
                bytes[p + recordLength - 95] = 1;
            }

            string report = Run("ToJichuangxishuExcel", txtPath: Write(bytes, "jichuang.txt"), templatePath: Template("基床系数", "基床系数.xlsx"));

            var workbook = Open(report);
            var sheet = workbook.GetSheet("数据");
            Assert.Equal(new[] { "J1", "J2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(4, Charts(workbook));
        }

        /// <summary>
        /// 2430-byte records: number, then pressure and deformation tables (tenths of kPa,
        /// thousandths of mm), slope, intercept and modulus.
        /// </summary>
        [Fact]
        public void TanxingmoliangReportHasEachSampleWithItsChart()
        {
            byte[] bytes = TxtFile(2, 2430, "");
            for (int k = 0; k < 2; k++)
            {
                int p = 82 + k * 2430;
                Put(bytes, p, "P-3".PadRight(15));
                Put(bytes, p + 15, ("T" + (k + 1)).PadRight(15));
                for (int j = 0; j < 3; j++)
                {
                    Put(bytes, p + 40 + j * 2, (short)(500 * (j + 1)));
                    Put(bytes, p + 502 + j * 2, (short)(100 * (j + 1)));
                }
                BitConverter.GetBytes(0.5).CopyTo(bytes, p + 964);
                BitConverter.GetBytes(1.0).CopyTo(bytes, p + 972);
                BitConverter.GetBytes(12.5 + k).CopyTo(bytes, p + 980);
            }

            string report = Run("ToTanxingmoliangExcel", txtPath: Write(bytes, "tanxing.txt"), templatePath: Template("弹性模量", "弹性模量.xlsx"));

            var workbook = Open(report);
            var sheet = workbook.GetSheet("数据");
            Assert.Equal(new[] { "T1", "T2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(2, Charts(workbook));
        }
    }
}
