/*
 * Builds instrument files byte by byte for triaxial and K0 tests, runs them through the printer's
 * export methods with the shipped templates, and checks the 数据 sheet of each report. Each file is
 * an ASCII header followed by one fixed-length record per sample, with values placed at byte
 * offsets inside each record. Report ties the shared helpers together: it writes the bytes, runs
 * the named export and reopens the output workbook. The chart checks read every scatter series by
 * its name. They compare the series' literal point values with numbers worked out from the bytes
 * the test wrote.
 */
extern alias Printer;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.XSSF.UserModel;
using Xunit;
using static Program.Tests.PrinterJobs;
using ByteToModel = Printer::ExcelPrinter.BLL.ByteToModel;
using PrinterViewModel = Printer::ExcelPrinter.PrinterViewModel;

namespace Program.Tests
{
    /// <summary>004 三轴, 三轴K0 and K0 reports in the shipped templates.</summary>
    [Collection("PrinterViewModel")]
    public class TriaxialReportTests
    {
        /// <summary>
        /// Writes the bytes under fileName and runs the named export with the template
        /// folder/folder.xlsx, then opens the report it produced and returns its 数据 sheet.
        /// </summary>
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
            // The header is 81 bytes, with the sample count at offset 0 and the project at 4;
            // sample k's record starts at 81 + 242k, so the second one starts at 323.
            byte[] bytes = Blank(81 + 2 * 242);
            Put(bytes, 0, "2");
            Put(bytes, 4, "P-5");
            for (int k = 0; k < 2; k++)
            {
                // Name at +15, depth range at +222 and value at +237; the asserts below find them
                // in columns D, H and F.
                Put(bytes, 81 + k * 242 + 15, "C" + (k + 1));
                Put(bytes, 81 + k * 242 + 222, "1." + k + "-2.0");
                Put(bytes, 81 + k * 242 + 237, "1.9" + k);
            }
            // The shipped template names no depth cell; this copy names H3 QutuShendu.
            string template = Path.Combine(TestSetup.NewTempFolder(), "三轴.xlsx");
            using (var stream = File.OpenRead(Template("三轴", "三轴.xlsx")))
            using (var copy = File.Create(template))
            {
                var workbook = new XSSFWorkbook(stream);
                // The name is scoped to the first sheet and points at 数据!H3, which is row index 2,
                // column index 7, where the first sample's depth is asserted.
                var name = workbook.CreateName();
                name.NameName = "QutuShendu";
                name.SheetIndex = 0;
                name.RefersToFormula = "数据!$H$3";
                workbook.Write(copy);
            }

            XSSFSheet sheet;
            using (var stream = File.OpenRead(Run("ToCyrivexK0Excel", txtPath: Write(bytes, "sanzhouk0.txt"), templatePath: template)))
                sheet = (XSSFSheet)new XSSFWorkbook(stream).GetSheet("数据");

            // Sample slots are 49 rows apart, so sample 1 lands on row index 2 and sample 2 on 2 +
            // 49 = 51.
            Assert.Equal(new[] { "C1", "C2" }, new[] { 2, 51 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            Assert.Equal(new[] { 1.90, 1.91 }, new[] { 2, 51 }.Select(r => Math.Round(sheet.GetRow(r).GetCell(5).NumericCellValue, 2)));
            // The value keeps the template's two-decimal format in the second slot as well as the
            // first.
            Assert.Equal("0.00", sheet.GetRow(51).GetCell(5).CellStyle.GetDataFormatString());
            Assert.Equal(new[] { "1.0-2.0", "1.1-2.0" }, new[] { 2, 51 }.Select(r => sheet.GetRow(r).GetCell(7).StringCellValue));
        }

        /// <summary>Version 1, told by the length: 14224-byte records from 81, with no strain readings.</summary>
        [Fact]
        public void CyrivexReportHasEachSampleInItsSlot()
        {
            byte[] bytes = Blank(81 + 2 * 14224);
            Put(bytes, 0, "2");
            Put(bytes, 4, "P-6");
            for (int k = 0; k < 2; k++)
            {
                int p = 81 + k * 14224;
                // Five bytes at +29 are zero in every record; the version 2 test below does the
                // same.
                Array.Clear(bytes, p + 29, 5);
                Put(bytes, p + 15, "T" + (k + 1));
                Put(bytes, p + 231, "2.0" + k);
            }

            var sheet = Report("ToCyrivexExcel", bytes, "sanzhou.txt", "三轴");

            // Two header rows, 46 data rows and a footer a page.
            Assert.Equal(new[] { "T1", "T2" }, new[] { 2, 51 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            // The text "2.0k" at +231 comes back as a number in column F, here 2.00 and 2.01.
            Assert.Equal(new[] { 2.00, 2.01 }, new[] { 2, 51 }.Select(r => Math.Round(sheet.GetRow(r).GetCell(5).NumericCellValue, 2)));
        }

        /// <summary>
        /// Parses a literal numeric series in point order with the invariant culture, so the
        /// decimal points in the stored strings read the same under any machine locale.
        /// </summary>
        private static double[] Values(CT_NumData data)
        {
            return data.pt.Select(p => double.Parse(p.v, CultureInfo.InvariantCulture)).ToArray();
        }

        /// <summary>
        /// Version 2 (38394-byte records): three cell pressures a sample with four readings each, and
        /// Mohr circles. Each chart holds its own sample's values and is styled by its series names.
        /// </summary>
        [Fact]
        public void CyrivexReportDrawsEachSamplesCurves()
        {
            byte[] bytes = Blank(81 + 3 * 38394);
            Put(bytes, 0, "3");
            Put(bytes, 4, "P-7");
            for (int k = 0; k < 3; k++)
            {
                int p = 81 + k * 38394;
                Array.Clear(bytes, p + 29, 5);
                // Zeroes the strain block of 212 rows × 20 bytes, five 4-byte floats per row;
                // reading j of stage s sits at 34076 + 20j + 4s.
                Array.Clear(bytes, p + 34076, 212 * 5 * 4);
                Put(bytes, p + 15, "V" + (k + 1));
                Put(bytes, p + 46, 20f);
                Put(bytes, p + 52, 25f);
                Put(bytes, p + 38376, "10");
                Put(bytes, p + 38385, "5");
                // These two floats at 38318 and 38322 are the path line's slope and intercept,
                // which the corner-value check below reads back.
                Put(bytes, p + 38318, 0.5f);
                Put(bytes, p + 38322, 8.660254f);
                for (int s = 0; s < 3; s++)
                {
                    Put(bytes, p + 56 + s * 6, (100 * (s + 1)).ToString());
                    // The per-stage cells at 206, 256 and 281 are 5 bytes apart and those at 236
                    // are 4 apart, unlike the 6-byte spacing of version 1.
                    Put(bytes, p + 206 + s * 5, (50 + 20 * s + k).ToString());
                    Put(bytes, p + 256 + s * 5, (150 + 100 * s + 10 * k).ToString());
                    Put(bytes, p + 236 + s * 4, (45 + 20 * s + k).ToString());
                    Put(bytes, p + 281 + s * 5, (120 + 100 * s + 10 * k).ToString());
                    for (int j = 0; j < 4; j++)
                    {
                        Put(bytes, p + 34076 + j * 20 + s * 4, j + 1f);
                        // Reading j of stage s: the 476 field holds 50(j+1) + 100s + 10k, the 6836
                        // field 200 + 20j, and the 13196 field 100.
                        Put(bytes, p + 476 + j * 30 + s * 6, (50 * (j + 1) + 100 * s + 10 * k).ToString());
                        Put(bytes, p + 6836 + j * 30 + s * 6, (200 + 20 * j).ToString());
                        Put(bytes, p + 13196 + j * 30 + s * 6, "100");
                    }
                }
            }

            var sheet = Report("ToCyrivexExcel", bytes, "sanzhou2.txt", "三轴");

            Assert.Equal(new[] { "V1", "V2", "V3" }, new[] { 2, 51, 100 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            var series = ((XSSFDrawing)sheet.GetDrawingPatriarch()).GetCharts()
                .Select(c => c.GetCTChart().plotArea.scatterChart[0].ser.ToDictionary(r => r.tx.v)).ToList();
            Assert.Equal(15, series.Count);
            // Stress-strain: each cell pressure's readings, of one sample each chart.
            var strainCharts = series.Where(c => c.ContainsKey("yingliyingbian1")).ToList();
            // Series yingliyingbian1 starts at stage 0's first reading, 50 + 10k, so subtracting
            // 50 gives 0, 10 and 20 and tells which sample each chart belongs to.
            Assert.Equal(new[] { 0.0, 10, 20 }, strainCharts.Select(c => Values(c["yingliyingbian1"].yVal.numLit)[0] - 50).OrderBy(v => v));
            foreach (var chart in strainCharts)
            {
                double k = (Values(chart["yingliyingbian1"].yVal.numLit)[0] - 50) / 10;
                Assert.Equal(new[] { 1.0, 2, 3, 4 }, Values(chart["yingliyingbian3"].xVal.numLit));
                // Stage 2 readings are 50(j+1) + 200 + 10k, for example 250 + 10k for j = 0.
                Assert.Equal(new[] { 250 + 10 * k, 300 + 10 * k, 350 + 10 * k, 400 + 10 * k }, Values(chart["yingliyingbian3"].yVal.numLit));
            }
            // Stress path p' = (σ1' + σ3') / 2, q = (σ1' - σ3') / 2; stress ratio σ1' / σ3'.
            var path = series.First(c => c.ContainsKey("yinglilujing1"))["yinglilujing1"];
            // With the 6836 readings 200 + 20j and the 13196 readings 100, p' = (300 + 20j) / 2 =
            // 150 + 10j and q = (100 + 20j) / 2 = 50 + 10j.
            Assert.Equal(new[] { 150.0, 160, 170, 180 }, Values(path.xVal.numLit));
            Assert.Equal(new[] { 50.0, 60, 70, 80 }, Values(path.yVal.numLit));
            // The ratio (200 + 20j) / 100 gives 2.0, 2.2, 2.4 and 2.6.
            Assert.Equal(new[] { 2.0, 2.2, 2.4, 2.6 }, Values(series.First(c => c.ContainsKey("yinglibiyingbian2"))["yinglibiyingbian2"].yVal.numLit).Select(v => Math.Round(v, 3)));
            // The corner values from the path line (slope sin φ', intercept c'·cos φ'): φ' 30°, c' 10.
            var tuyang = ByteToModel.GetCyrivex_Txt_Tuyang_v2(Gb2312, bytes.Skip(81).Take(38394).ToList(), 0, 0);
            var names = new List<string> { "LujingNianjuli_Youxiao", "LujingMocajiao_Youxiao" };
            // GetItemDataString is non-public, so it is found by reflection on its exact parameter
            // types. Slope 0.5 = sin 30° and intercept 8.660254 / cos 30° = 10 give the text
            // "10.00 30.00".
            Assert.Equal("10.00 30.00", typeof(PrinterViewModel).GetMethod("GetItemDataString", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance,
                null, new[] { tuyang.GetType(), typeof(string), typeof(List<string>), typeof(List<string>), typeof(List<string>) }, null)
                .Invoke(new PrinterViewModel(), new object[] { tuyang, "{0:F2} {1:F2}", names, new List<string> { "", "" }, new List<string> { "", "" } }));
            // Mohr circles: the top of each circle at its centre and radius, of one sample each chart.
            var mohrCharts = series.Where(c => c.ContainsKey("yinglichaqiangdubaoxian_zhu1")).ToList();
            Assert.Equal(3, mohrCharts.Count);
            foreach (var chart in mohrCharts)
            {
                // Point 18 is the top of each circle. Its x is the centre from the 256 field, 150
                // + 100s + 10k. Its y is the radius: for the zhu circles this comes from the 206
                // field, 50 + 20s + k; for the youxiao circles from the 236 field, 45 + 20s + k.
                double k = Values(chart["yinglichaqiangdubaoxian_zhu1"].yVal.numLit)[18] - 50;
                for (int s = 0; s < 3; s++)
                {
                    Assert.Equal(150 + 100 * s + 10 * k, Math.Round(Values(chart["yinglichaqiangdubaoxian_zhu" + (s + 1)].xVal.numLit)[18], 6));
                    Assert.Equal(45 + 20 * s + k, Values(chart["yinglichaqiangdubaoxian_youxiao" + (s + 1)].yVal.numLit)[18], 6);
                }
                // The envelope runs from 0 to the right edge of the stage 3 circle: centre 350 +
                // 10k plus radius 90 + k.
                double right = 350 + 10 * k + 90 + k;
                Assert.Equal(new[] { 0, right }, Values(chart["yinglichaqiangdubaoxian_zhu_fuzhu"].xVal.numLit));
                // The intercept 10 and the slope tan 20° match the "10" written at +38376 and the
                // 20f written at +46.
                Assert.Equal(10 + right * Math.Tan(20 * Math.PI / 180), Values(chart["yinglichaqiangdubaoxian_zhu_fuzhu"].yVal.numLit)[1], 4);
                // The Spire pass: circles smoothed, the effective envelope a straight dashed line.
                Assert.Equal(1, chart["yinglichaqiangdubaoxian_youxiao1"].smooth.val);
                Assert.Equal(0, chart["yinglichaqiangdubaoxian_youxiao_fuzhu"].smooth.val);
                Assert.Equal(ST_PresetLineDashVal.dash, chart["yinglichaqiangdubaoxian_youxiao_fuzhu"].spPr.ln.prstDash.val);
            }

            // Version 1 (14224-byte records, no readings): Mohr cells 6 bytes apart, so the cells of the
            // two untested stages hold the density and the centres' text. Only the tested stages are drawn.
            byte[] v1 = Blank(81 + 3 * 14224);
            Put(v1, 0, "3");
            Put(v1, 4, "P-8");
            for (int k = 0; k < 3; k++)
            {
                int p = 81 + k * 14224;
                Array.Clear(v1, p + 29, 5);
                Put(v1, p + 15, "U" + (k + 1));
                Put(v1, p + 44, (short)25);
                Put(v1, p + 46, 18.5f);
                Put(v1, p + 231, "1.9" + k);
                for (int s = 0; s < 3; s++)
                {
                    Put(v1, p + 56 + s * 6, (100 * (s + 1)).ToString());
                    Put(v1, p + 206 + s * 6, (60 + 20 * s + k).ToString());
                    Put(v1, p + 236 + s * 6, (50 + 20 * s + k).ToString());
                    Put(v1, p + 256 + s * 6, (160 + 100 * s + 10 * k).ToString());
                    Put(v1, p + 281 + s * 6, (110 + 100 * s + 10 * k).ToString());
                }
            }
            // One Mohr chart a sample is expected, so the three charts here are exactly the three
            // samples' circles.
            var mohr = ((XSSFDrawing)Report("ToCyrivexExcel", v1, "sanzhou1.txt", "三轴").GetDrawingPatriarch()).GetCharts()
                .Select(c => c.GetCTChart().plotArea.scatterChart[0].ser.ToDictionary(r => r.tx.v)).ToList();
            Assert.Equal(3, mohr.Count);
            foreach (var chart in mohr)
            {
                // Exactly eight series: three circles and one envelope for each of zhu and
                // youxiao.
                Assert.Equal(new[] { "1", "2", "3", "_fuzhu" }.SelectMany(n => new[] { "yinglichaqiangdubaoxian_zhu" + n, "yinglichaqiangdubaoxian_youxiao" + n }).OrderBy(n => n), chart.Keys.OrderBy(n => n));
                double k = Values(chart["yinglichaqiangdubaoxian_zhu1"].yVal.numLit)[18] - 60;
                // The effective envelope ends at the stage 3 effective circle's right edge: centre
                // 110 + 200 + 10k plus radius 50 + 40 + k gives 400 + 11k.
                Assert.Equal(310 + 11 * k + 90, Values(chart["yinglichaqiangdubaoxian_youxiao_fuzhu"].xVal.numLit)[1], 4);
            }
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
            // A zero-filled array; the record fields here are either written or left as zero
            // bytes.
            byte[] bytes = new byte[82 + 2 * recordLength];
            // The sample count is right-aligned in the first four characters, followed by the
            // project name; records start at 82.
            Put(bytes, 0, "   2P-5");
            for (int k = 0; k < 2; k++)
            {
                int p = 82 + k * recordLength;
                Put(bytes, p + 25, "K" + (k + 1));
                Put(bytes, p + 69, "20.0");
                for (int j = 0; j < 3; j++)
                {
                    // Three 2-byte readings a sample in each of the 117 and 319 fields.
                    Put(bytes, p + 117 + j * 2, (short)(500 * (j + 1)));
                    Put(bytes, p + 319 + j * 2, (short)(1000 * (j + 1)));
                }
                // 8-byte doubles for the two values at 1533 and 1549 of each record.
                BitConverter.GetBytes(0.5).CopyTo(bytes, p + 1533);
                BitConverter.GetBytes(0.45).CopyTo(bytes, p + 1549);
            }

            var sheet = Report("ToK0Excel", bytes, fileName, "K0");

            // K0 sample slots are 19 rows apart, so the second sample lands on row index 21.
            Assert.Equal(new[] { "K1", "K2" }, new[] { 2, 21 }.Select(r => sheet.GetRow(r).GetCell(3).StringCellValue));
            var charts = ((XSSFDrawing)sheet.GetDrawingPatriarch()).GetCharts();
            Assert.Equal(2, charts.Count);
            // One chart per sample, and each chart must contain the weiyazhuyingli_zhu series.
            Assert.All(charts, c => Assert.Contains(c.GetCTChart().plotArea.scatterChart[0].ser, s => s.tx.v == "weiyazhuyingli_zhu"));
        }
    }
}
