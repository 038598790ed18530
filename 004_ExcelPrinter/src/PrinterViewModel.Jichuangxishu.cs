/*
 * Builds an Excel report from a binary text file and an .xlsx template, and returns the path of
 * the saved workbook. It returns null when either input file is missing. The text file's header is
 * parsed first. One task per sample then parses the sample records in parallel into
 * gongcheng.Txt_Tuyangs, which is afterwards sorted by ShunxuIndex. In the template, defined names
 * on the "数据" sheet mark cells to fill, and names on "设置" supply layout settings. The data page is
 * copied once per extra page, and every marked cell is written per sample, with scatter charts and
 * corner text boxes for the two curve names. NPOI saves the workbook; when a chart was drawn,
 * Spire.Xls reopens it to restyle charts, resize the text boxes and move them into chart corners,
 * then saves it again.
 */
using ExcelPrinter.BLL;
using ExcelPrinter.Model;
using ExcelPrinter.Model.Jichuangxishu;
using ExcelPrinter.Model.Yali;
using ExcelPrinter.Tools;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Spire.Xls;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet.Charts;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : Core.PropertyChangedBase
    {
        /// <summary>
        /// Returns the new .xlsx path, or null when FileTxtPath or FileExcelPath does not exist.
        /// Throws when the text file yields no samples. Exceptions from the parsing tasks, the
        /// template lookups or the file writes are not caught here, so they reach the caller. The
        /// third ShowProgress argument tracks the whole run: loading covers 0–30, page copying
        /// 30–60, writing names 60–90, and the chart pass 90–100. The second argument is the
        /// percentage of the current stage, or null when the stage has no measure.
        /// </summary>
        private string ToJichuangxishuExcel()
        {
            // Passed to the header reader and to every sample reader, so text fields in the binary
            // file are decoded with this code page.
            var encode = Encoding.GetEncoding("GB2312");

            // Both inputs must be present. If either is missing, nothing is read, no progress is
            // shown and the method falls through to return null.
            if (true == File.Exists(FileTxtPath) && true == File.Exists(FileExcelPath))
            {
                // Set to true as soon as any curve chart is drawn. It decides whether the
                // Spire.Xls restyling pass runs after the first save; without it the file keeps
                // NPOI's default chart look.
                bool isQulv = false;
                // The whole file is read once and the same list is handed to every task through
                // cachefileBytes, so the parallel readers work from memory rather than each
                // opening the file again.
                var fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                var gongcheng = ByteToModel.GetJichuangxishu_Txt_Gongcheng(encode, fileBytes);

                // indexP and dataLength are passed unchanged to each sample reader together with
                // the sample index. dataLength depends on the header's Version; a Version other
                // than 1 or 2 leaves it at 0 and matches neither case in the loop below, so no
                // task is started.
                int indexP = 82, dataLength = 0;
                switch (gongcheng.Version)
                {
                    case 1:
                        dataLength = 7582;
                        break;
                    case 2:
                        dataLength = 16592;
                        break;
                }

                // Resets both progress values to 0 before the parsing tasks start.
                ShowProgress("txt文件加载中...", 0, 0);
                var tasks = new List<Task>();
                // One task per sample index from 0 to TuyangZongshu - 1. The index is passed as
                // the task's state object and cast back from p, so each task sees its own value
                // instead of a captured loop variable that keeps changing.
                for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                {
                    switch (gongcheng.Version)
                    {
                        case 1:
                            // Version 1 files are read with GetHongguanyaji_Txt_Tuyang_V1 into a
                            // Hongguanyaji_Txt_Tuyang out variable. That out value is not used
                            // here; later code reads the samples from gongcheng.Txt_Tuyangs.
                            tasks.Add(Task.Factory.StartNew(p =>
                            {
                                Hongguanyaji_Txt_Tuyang tuyang;
                                ByteToModel.GetHongguanyaji_Txt_Tuyang_V1(encode, gongcheng, indexP, dataLength, (int)p, out tuyang, cachefileBytes: fileBytes);
                            }, i));
                            break;
                        case 2:
                            // Version 2 files are read with GetJichuangxishu_Txt_Tuyang_V1. As in
                            // the Version 1 branch, the out variable is discarded and gongcheng is
                            // what carries the result forward.
                            tasks.Add(Task.Factory.StartNew(p =>
                            {
                                Jichuangxishu_Txt_Tuyang tuyang;
                                ByteToModel.GetJichuangxishu_Txt_Tuyang_V1(encode, gongcheng, indexP, dataLength, (int)p, out tuyang, cachefileBytes: fileBytes);
                            }, i));
                            break;
                    }
                }

                // The readers add each sample to gongcheng.Txt_Tuyangs. The wait ends when every
                // task has completed and that list holds TuyangZongshu entries.
                while (tasks.Exists(p => !p.IsCompleted) || gongcheng.Txt_Tuyangs.Count < gongcheng.TuyangZongshu)
                {
                    // Task.WaitAll throws an AggregateException when any task has faulted. Once
                    // one task fails, this propagates the parse error out of the method instead of
                    // letting the polling loop continue.
                    if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());
                    var count = tasks.Count(p => p.IsCompleted);
                    // Stage percentage of finished tasks, rounded up. With 3 of 8 tasks done, 37.5
                    // becomes 38, and the overall value is 38 * 0.3 = 11.4, which keeps loading
                    // within 0–30.
                    var pro = Convert.ToInt32(Math.Ceiling(count * 100.0 / tasks.Count));
                    // The count is zero-padded to the digit width of the total. With 12 tasks the
                    // format is "D2", so 3 done shows "03/12"; with 8 tasks it is "D1" and shows
                    // "3/8".
                    ShowProgress($"txt加载中...{count.ToString("D" + tasks.Count.ToString().Length)}/{tasks.Count}", pro, pro * 0.3);
                }
                ShowProgress("txt文件加载中...", 100, 30);
                // Tasks finish in any order, so the samples are reordered by ShunxuIndex through
                // Tools.StringNumberComparer. Later code maps sample positions straight to report
                // blocks, so this order is the printed order.
                gongcheng.Txt_Tuyangs.Sort(new Tools.StringNumberComparer<Jichuangxishu_Txt_Tuyang>(p => p.ShunxuIndex));

                ShowProgress("数据模板加载中...", null, 30);

                #region 模板
                XSSFWorkbook workBook = null;
                // The template bytes are loaded into a MemoryStream. The template file is not kept
                // open while the workbook is built, and the output is written to a separate path.
                workBook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));

                // Names on "数据" map to every cell they refer to. listNameValues holds each of
                // those cells' original text at the same list position, because the cells are
                // cleared below.
                Dictionary<string, List<ICell>> listNames = new Dictionary<string, List<ICell>>();
                Dictionary<string, List<string>> listNameValues = new Dictionary<string, List<string>>();
                // Names on "设置" map to just their first cell, which holds a layout setting read
                // further down.
                Dictionary<string, ICell> keywords = new Dictionary<string, ICell>();

                for (int i = 0; i < workBook.NumberOfNames; i++)
                {
                    // Every defined name in the workbook is checked. Names on any sheet other than
                    // "数据" or "设置" are skipped.
                    var name = workBook.GetNameAt(i);
                    string sheetName = "数据";
                    // If reading SheetName throws, the name keeps the default "数据" and is handled
                    // as a data name.
                    try
                    {
                        sheetName = name.SheetName;
                    }
                    catch { }

                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        var cells = new List<ICell>();
                        var values = new List<string>();

                        var formula = name.RefersToFormula;
                        // RefersToFormula is split on commas, and each part is parsed as a single
                        // cell reference. A name covering several separate cells therefore yields
                        // one entry per cell, taken from the sheet named in that reference.
                        var strs = formula.Split(new char[] { ',' });
                        for (int j = 0; j < strs.Length; j++)
                        {
                            var ct = new CellReference(strs[j]);
                            // GetRow or GetCell returning null, for a referenced row or cell that
                            // does not exist in the template, makes this line throw.
                            var cell = workBook.GetSheet(ct.SheetName).GetRow(ct.Row).GetCell(ct.Col);

                            cells.Add(cell);
                            // The original text is captured before clearing. For the curve names,
                            // that text is the corner and option script parsed when the chart is
                            // drawn.
                            values.Add(cell.ToString());

                            if (sheetName == "数据")
                            {
                                // Data placeholders are blanked before any page is copied, so
                                // copied pages start empty. Cells that receive no sample value
                                // stay blank instead of showing template text.
                                cell.SetCellValue("");
                            }
                        }

                        if (sheetName == "数据")
                        {
                            // Dictionary.Add throws on a duplicate key, so each name may appear
                            // only once.
                            listNames.Add(name.NameName, cells);
                            listNameValues.Add(name.NameName, values);
                        }
                        else if (sheetName == "设置" && cells.Count > 0)
                        {
                            keywords.Add(name.NameName, cells[0]);
                        }
                    }
                }


                // All page copying, writing and chart placement happens on this sheet.
                var sheet = workBook.GetSheet("数据") as XSSFSheet;

                // Without any parsed sample there is nothing to lay out, and the else branch
                // throws.
                if (gongcheng.Txt_Tuyangs.Count > 0)
                {
                    //行数据占用行数
                    int lineNumberHeader = 0;
                    int lineNumberFooter = 0;
                    int dataAreaRowNumber = 0;

                    //一张多少个数据
                    int dataNumberOfHorizontal = 0;
                    int dataNumberOfVertical = 0;
                    //排列
                    int dataSpaceHorizontal = 0;
                    int dataSpaceVertical = 0;


                    // Stays null unless "CurveTextFont" is set. In that case the chart pass uses
                    // 宋体 at 8 points for corner text.
                    NPOI.SS.UserModel.IFont curveTextFont = null;

                    // Chart options with their defaults: show the title, draw grid lines, keep the
                    // corner boxes transparent. Any "Curve@" line in a curve cell's text
                    // overwrites them. Because these flags are shared, the last such line parsed
                    // applies to every chart in the chart pass.
                    var showTitle = true;
                    var lineYes = true;
                    var backgroundTouming = true;

                    // "Z" switches the order in which samples fill the blocks of a page. Any other
                    // value, including the default empty string, uses the other order.
                    var dataPlaceDirection = "";

                    // Setting names not listed here are ignored. Settings missing from the
                    // template keep 0, which breaks the page count below.
                    foreach (var item in keywords.Keys)
                    {
                        var cell = keywords[item];
                        switch (item)
                        {
                            case "LineNumberHeader":
                                // Numeric settings are read as numbers and truncated to int; a
                                // text cell here makes NumericCellValue throw.
                                lineNumberHeader = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataAreaRowNumber":
                                dataAreaRowNumber = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "LineNumberFooter":
                                lineNumberFooter = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfHorizontal":
                                dataNumberOfHorizontal = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfVertical":
                                dataNumberOfVertical = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataPlaceDirection":
                                dataPlaceDirection = cell.StringCellValue;
                                break;
                            case "DataSpaceHorizontal":
                                dataSpaceHorizontal = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataSpaceVertical":
                                dataSpaceVertical = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "CurveTextFont":
                                // The font of the setting cell itself is taken, not its value.
                                curveTextFont = cell.CellStyle.GetFont(workBook);
                                break;
                        }
                    }

                    // Rows per page. For example, header 3 + data area 20 + footer 2 gives 25
                    // rows, so page h starts at row 25 * h.
                    var numberOfH = lineNumberHeader + dataAreaRowNumber + lineNumberFooter;

                    // Pages needed, rounded up. For example, 7 samples with 2 across and 2 down
                    // give 7 / 4 = 1.75, so 2 pages. If either count is 0, the double division
                    // gives infinity and Convert.ToInt32 throws OverflowException.
                    var yesHn = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1.0 / (dataNumberOfVertical * dataNumberOfHorizontal)));

                    // Page-level fields are written now, on page 0 only, before any page is
                    // copied. The copies then carry the same header and footer values. Only cells
                    // outside the data area are touched here; data-area cells are written per
                    // sample later.
                    foreach (var key in listNames.Keys)
                    {
                        if (key == "GongchengBianhao" || key == "ShiyanRiqi" || key == "Caozuozhe")
                        {
                            // Reads the gongcheng property named exactly like the template name.
                            // Only string and DateTime values are written; any other type leaves
                            // the cell blank.
                            var value = gongcheng.GetType().GetProperty(key).GetValue(gongcheng, null);

                            if (value is string v)
                            {
                                foreach (var c in listNames[key])
                                {
                                    if (c.RowIndex < lineNumberHeader || c.RowIndex >= lineNumberHeader + dataAreaRowNumber)
                                    {
                                        c.SetCellValue(v);
                                    }
                                }
                            }
                            else if (value is DateTime d)
                            {
                                foreach (var c in listNames[key])
                                {
                                    if (c.RowIndex < lineNumberHeader || c.RowIndex >= lineNumberHeader + dataAreaRowNumber)
                                    {
                                        c.SetCellValue(d);
                                    }
                                }
                            }
                        }
                        else if (key == "Now")
                        {
                            foreach (var c in listNames[key])
                            {
                                if (c.RowIndex < lineNumberHeader || c.RowIndex >= lineNumberHeader + dataAreaRowNumber)
                                {
                                    // The current time is written as a date value, so how it
                                    // appears depends on the template cell's number format.
                                    c.SetCellValue(DateTime.Now);
                                }
                            }
                        }
                    }

                    // Page 0 is the template rows themselves. Each further page copies template
                    // row i to row h * numberOfH + i. With 25 rows per page, page 2 copies rows
                    // 0–24 to rows 50–74.
                    for (int h = 1; h < yesHn; h++)
                    {
                        for (int i = 0; i < numberOfH; i++)
                        {
                            // Overall copy percentage, starting from page 1. With 3 pages of 25
                            // rows, h = 1 and i = 0 give 25 * 100 / 75 = 33.3, which rounds up to
                            // 34; 34 * 0.3 + 30 = 40.2 overall.
                            var per = Convert.ToInt32(Math.Ceiling((h * numberOfH * 1.0 + i) * 100 / (yesHn * numberOfH)));
                            ShowProgress(
                                $"正在创建数据表格,第{(h + 1).ToString("D" + yesHn.ToString().Length)}页,共{yesHn}页",
                                per, per * 0.3 + 30);
                            ExcelHelper.CopyRow(workBook, sheet, i, h * numberOfH + i);
                        }

                        // Merged regions are applied in a second pass, once all rows of the page
                        // exist.
                        for (int i = 0; i < numberOfH; i++)
                        {
                            ExcelHelper.MergeRowCell(workBook, sheet, i, h * numberOfH + i);
                        }
                    }

                    // A list copy of the keys, used only to report which name is being written.
                    var keys = listNames.Keys.ToList();
                    // Records the sample behind each chart, in the order the charts are created.
                    // The chart pass reads allChart[i] for the sheet's i-th chart, so chart
                    // creation order and this list must stay in step.
                    var allChart = new List<Jichuangxishu_Txt_Tuyang>();

                    // Loops run name, then page, then block across (m), then block down (n). Every
                    // name is written to all blocks before the next name starts.
                    foreach (var key in keys)
                    {
                        // Stage percentage by name position. The third of 4 names gives 75, which
                        // is 75 * 0.3 + 60 = 82.5 overall.
                        var per = Convert.ToInt32(Math.Ceiling((keys.IndexOf(key) + 1) * 100.0 / keys.Count));
                        ShowProgress("正在写入数据", per, per * 0.3 + 60);

                        for (int i = 0; i < yesHn; i++)
                        {
                            for (int m = 0; m < dataNumberOfHorizontal; m++)
                            {
                                for (int n = 0; n < dataNumberOfVertical; n++)
                                {
                                    // By default samples run down a column of blocks first. For
                                    // example, with 2 across and 3 down, page 1 block m = 0, n = 1
                                    // holds sample 6 + 0 + 1 = 7. Under "Z" samples run across
                                    // first, and the same block holds 6 + 1 * 2 + 0 = 8.
                                    var index = i * dataNumberOfHorizontal * dataNumberOfVertical + m * dataNumberOfVertical + n;
                                    if (dataPlaceDirection == "Z")
                                    {
                                        index = i * dataNumberOfHorizontal * dataNumberOfVertical + n * dataNumberOfHorizontal + m;
                                    }
                                    // Blocks past the last sample on the final page are skipped
                                    // and stay blank.
                                    if (index < gongcheng.TuyangZongshu)
                                    {
                                        foreach (var cell in listNames[key])
                                        {
                                            // Only the cells of this name that lie inside the data
                                            // area are repeated per block. Header and footer cells
                                            // were handled before the copy.
                                            if (cell.RowIndex >= lineNumberHeader && cell.RowIndex < lineNumberHeader + dataAreaRowNumber)
                                            {
                                                switch (key)
                                                {
                                                    case "Xuhao":
                                                    case "PageNo":
                                                    case "TuyangBianhao":
                                                    case "QutuShendu":
                                                    case "ShiyanRiqi":
                                                    case "CurveYingliYingbian":
                                                    case "CurveYingliWeiyi":
                                                        // Target cell is the template cell shifted by the
                                                        // page and block offsets. For example, page 1,
                                                        // template row 5, vertical spacing 6 and n = 2 give
                                                        // 25 + 5 + 12 = 42. The direction setting changes
                                                        // only which sample lands in a block, not where the
                                                        // block is.
                                                        var row = numberOfH * i + cell.RowIndex + dataSpaceVertical * n;
                                                        var column = cell.ColumnIndex + dataSpaceHorizontal * m;

                                                        var cellValue = listNameValues[key][listNames[key].IndexOf(cell)];
                                                        // GetRow returns null for a row that was never
                                                        // created. Block spacing must keep every block
                                                        // inside rows that the template or the page copies
                                                        // produced.
                                                        var newCell = sheet.GetRow(row).GetCell(column);

                                                        var txtValueObj = gongcheng.Txt_Tuyangs[index];

                                                        switch (key)
                                                        {
                                                            case "Xuhao":
                                                                // Xuhao is the 1-based sample position and PageNo
                                                                // the 1-based page number.
                                                                newCell.SetCellValue(index + 1);
                                                                break;
                                                            case "PageNo":
                                                                newCell.SetCellValue(i + 1);
                                                                break;
                                                            case "TuyangBianhao":
                                                            case "ShiyanRiqi":
                                                                // Reads the sample property named like the template
                                                                // name. A missing property or an unhandled type
                                                                // writes nothing. A float is written only when it is
                                                                // positive, so 0 or a negative value leaves the cell
                                                                // blank.
                                                                var p = txtValueObj.GetType().GetProperty(key);
                                                                if (p != null)
                                                                {
                                                                    var txtValue = p.GetValue(txtValueObj, null);
                                                                    if (txtValue is float f)
                                                                    {
                                                                        if (f > 0)
                                                                        {
                                                                            newCell.SetCellValue(f);
                                                                        }
                                                                    }
                                                                    else if (txtValue is string s)
                                                                    {
                                                                        newCell.SetCellValue(s);
                                                                    }
                                                                }
                                                                break;
                                                            case "CurveYingliYingbian":
                                                                #region 主应力--应变差曲线

                                                                // The chart covers the merged area containing the
                                                                // target cell, as computed by GetMergedCellAnchor.
                                                                // The corner text boxes reuse this same anchor.
                                                                var drawingPatriarch = sheet.CreateDrawingPatriarch() as XSSFDrawing;
                                                                var anchor = GetMergedCellAnchor(sheet, drawingPatriarch, newCell) as XSSFClientAnchor;
                                                                var chart = drawingPatriarch.CreateChart(anchor) as XSSFChart;

                                                                chart.SetTitle("轴向应力与轴向应变关系曲线");

                                                                // The series use double x and y values. Each
                                                                // selected row adds one data curve and up to two
                                                                // straight guide lines.
                                                                var scatterChartData = chart.ChartDataFactory.CreateScatterChartData<double, double>();

                                                                var valueX = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                                valueX.IsVisible = true;

                                                                var valueY = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                                valueY.Crosses = AxisCrosses.AutoZero;
                                                                valueY.IsVisible = true;

                                                                // Each true entry in IsSelecteds1 selects row j of
                                                                // JianqieZhuyingliZengliangs, whose second dimension
                                                                // holds that row's points.
                                                                for (int j = 0; j < txtValueObj.IsSelecteds1.Length; j++)
                                                                {
                                                                    if (txtValueObj.IsSelecteds1[j])
                                                                    {
                                                                        // Every data curve starts at the origin (0, 0).
                                                                        List<double> datas1 = new List<double>() { 0 };

                                                                        List<double> datas2 = new List<double>() { 0 };
                                                                        // Point n1 is placed at x = Yingbians[j] * n1 and y
                                                                        // equal to its value. With Yingbians[j] = 0.5, a
                                                                        // value 12 at n1 = 4 plots at (2, 12). Values of 0
                                                                        // or below are left out, not drawn as zero.
                                                                        for (int n1 = 0; n1 < txtValueObj.JianqieZhuyingliZengliangs.GetLength(1); n1++)
                                                                        {
                                                                            if (txtValueObj.JianqieZhuyingliZengliangs[j, n1] > 0)
                                                                            {
                                                                                datas1.Add(txtValueObj.Yingbians[j] * n1);
                                                                                datas2.Add(txtValueObj.JianqieZhuyingliZengliangs[j, n1]);
                                                                            }
                                                                        }

                                                                        // A series is added only when at least one positive
                                                                        // point follows the origin.
                                                                        if (datas1.Count > 1)
                                                                        {
                                                                            var dateArray1 = DataSources.FromArray(datas1.ToArray());
                                                                            var dateArray2 = DataSources.FromArray(datas2.ToArray());

                                                                            // Series titles are matched by prefix in the chart
                                                                            // pass. "yingliyingbian" also prefixes the
                                                                            // guide-line titles, which is why guide lines are
                                                                            // tested first there, and renaming any title loses
                                                                            // its axis scaling and line style.
                                                                            scatterChartData.AddSeries(dateArray1, dateArray2).SetTitle("yingliyingbian" + (j + 1));
                                                                        }

                                                                        // Columns 0 and 1 of QiexianGexianDians hold 1-based
                                                                        // point numbers for the first guide line; after
                                                                        // subtracting 1, a stored 0 becomes -1 and means no
                                                                        // line. A line is drawn only when start and stop are
                                                                        // valid and stop comes after start.
                                                                        var start1 = txtValueObj.QiexianGexianDians[j, 0] - 1;
                                                                        var stop1 = txtValueObj.QiexianGexianDians[j, 1] - 1;
                                                                        if (start1 > -1 && stop1 > start1)
                                                                        {
                                                                            // The slope uses the same x scale as the curve. For
                                                                            // example, Yingbians 0.5, start 2 with value 10 and
                                                                            // stop 6 with value 30 give k = 20 / (0.5 * 4) = 10
                                                                            // and b = 10 - 10 * 0.5 * 2 = 0. The intercept makes
                                                                            // the line pass through the start point.
                                                                            var k1 = (txtValueObj.JianqieZhuyingliZengliangs[j, stop1] - txtValueObj.JianqieZhuyingliZengliangs[j, start1]) / (txtValueObj.Yingbians[j] * (stop1 - start1));
                                                                            var b1 = txtValueObj.JianqieZhuyingliZengliangs[j, start1] - k1 * txtValueObj.Yingbians[j] * start1;

                                                                            // The guide line spans x from 0 to 20, the widest
                                                                            // x-axis range the chart pass can set.
                                                                            datas1 = new List<double>() { 0, 20 };
                                                                            datas2 = new List<double>() { b1, k1 * 20 + b1 };

                                                                            var dateArray1 = DataSources.FromArray(datas1.ToArray());
                                                                            var dateArray2 = DataSources.FromArray(datas2.ToArray());
                                                                            scatterChartData.AddSeries(dateArray1, dateArray2).SetTitle("yingliyingbian_fuzhu1");
                                                                        }
                                                                        // Columns 2 and 3 define the second guide line, with
                                                                        // the same rules as the first.
                                                                        var start2 = txtValueObj.QiexianGexianDians[j, 2] - 1;
                                                                        var stop2 = txtValueObj.QiexianGexianDians[j, 3] - 1;
                                                                        if (start2 > -1 && stop2 > start2)
                                                                        {
                                                                            var k2 = (txtValueObj.JianqieZhuyingliZengliangs[j, stop2] - txtValueObj.JianqieZhuyingliZengliangs[j, start2]) / (txtValueObj.Yingbians[j] * (stop2 - start2));
                                                                            var b2 = txtValueObj.JianqieZhuyingliZengliangs[j, start2] - k2 * txtValueObj.Yingbians[j] * start2;

                                                                            datas1 = new List<double>() { 0, 20 };
                                                                            datas2 = new List<double>() { b2, k2 * 20 + b2 };
                                                                            var dateArray1 = DataSources.FromArray(datas1.ToArray());
                                                                            var dateArray2 = DataSources.FromArray(datas2.ToArray());

                                                                            scatterChartData.AddSeries(dateArray1, dateArray2).SetTitle("yingliyingbian_fuzhu2");
                                                                        }
                                                                    }
                                                                }

                                                                allChart.Add(txtValueObj);
                                                                // The chart is plotted only after every selected row
                                                                // has added its series.
                                                                chart.Plot(scatterChartData, valueX, valueY);

                                                                // The name's original template text is the chart
                                                                // script. Each line has the form "Tag@content": RT,
                                                                // RB, LT and LB add text to a corner, and Curve sets
                                                                // an option. A line without '@' makes datass[1]
                                                                // throw.
                                                                var sel = listNameValues[key][listNames[key].IndexOf(cell)];
                                                                var values = sel.Split('\n');
                                                                var RT = new StringBuilder();
                                                                var RB = new StringBuilder();
                                                                var LT = new StringBuilder();
                                                                var LB = new StringBuilder();
                                                                StringBuilder sb = null;

                                                                // The content is split on commas. The first part is
                                                                // literal text; each later part is a "a$b$c" triple
                                                                // whose missing pieces become empty strings. For
                                                                // example, "RT@abc,X$1,Y" gives str "abc", ss1 [X,
                                                                // Y], ss2 ["1", ""] and ss3 ["", ""].
                                                                foreach (var v in values)
                                                                {
                                                                    var datass = v.Split('@');
                                                                    var value = datass[1].Split(',');
                                                                    switch (datass[0])
                                                                    {
                                                                        case "RT":
                                                                            sb = RT;
                                                                            break;
                                                                        case "RB":
                                                                            sb = RB;
                                                                            break;
                                                                        case "LT":
                                                                            sb = LT;
                                                                            break;
                                                                        case "LB":
                                                                            sb = LB;
                                                                            break;
                                                                        // Option lines clear the target, so they add no
                                                                        // corner text. An option is on only when its value
                                                                        // after ':' is exactly "1", and a Curve line without
                                                                        // ':' makes dxValues[1] throw.
                                                                        case "Curve":
                                                                            sb = null;
                                                                            var dxValues = datass[1].Split(':');
                                                                            switch (dxValues[0])
                                                                            {
                                                                                case "显示标题":
                                                                                    showTitle = dxValues[1] == "1";
                                                                                    break;
                                                                                case "角落数据背景透明":
                                                                                    backgroundTouming = dxValues[1] == "1";
                                                                                    break;
                                                                                case "网格线":
                                                                                    lineYes = dxValues[1] == "1";
                                                                                    break;
                                                                            }
                                                                            break;
                                                                    }

                                                                    // A tag other than the five keeps the previous
                                                                    // target, so its text is added to the corner chosen
                                                                    // by the line before. Before any corner tag, it is
                                                                    // dropped.
                                                                    if (sb != null)
                                                                    {
                                                                        // Several lines for the same corner are separated by
                                                                        // line breaks.
                                                                        if (sb.Length > 0 && !sb.ToString().EndsWith("\n"))
                                                                        {
                                                                            sb.AppendLine();
                                                                        }

                                                                        var str = value[0];

                                                                        // With extra parts, the sample and the three lists
                                                                        // go to GetItemDataString, and its result is
                                                                        // appended. Otherwise the literal text is appended
                                                                        // as is.
                                                                        if (value.Length > 1)
                                                                        {
                                                                            List<string> ss1 = new List<string>();
                                                                            List<string> ss2 = new List<string>();
                                                                            List<string> ss3 = new List<string>();

                                                                            for (int z = 1; z < value.Length; z++)
                                                                            {
                                                                                var v1 = "";
                                                                                var v2 = "";

                                                                                var vss = value[z].Split('$');
                                                                                var v0 = vss[0];
                                                                                if (vss.Length > 1)
                                                                                {
                                                                                    v1 = vss[1];
                                                                                }
                                                                                if (vss.Length > 2)
                                                                                {
                                                                                    v2 = vss[2];
                                                                                }

                                                                                ss1.Add(v0);
                                                                                ss2.Add(v1);
                                                                                ss3.Add(v2);
                                                                            }
                                                                            sb.Append(GetItemDataString(txtValueObj, str, ss1, ss2, ss3));
                                                                        }
                                                                        else
                                                                        {
                                                                            sb.Append(str);
                                                                        }
                                                                    }
                                                                }

                                                                // Each non-empty corner gets its own note.
                                                                XSSFRichTextString richTextString = null;

                                                                // A final line holding the corner's tag is added. In
                                                                // the chart pass, GetEnd2Code reads it to decide
                                                                // which corner the box is moved to.
                                                                if (RT.Length > 0)
                                                                {
                                                                    RT.AppendLine();
                                                                    RT.Append("RT");
                                                                    richTextString = new XSSFRichTextString(RT.ToString());
                                                                }
                                                                if (RB.Length > 0)
                                                                {
                                                                    RB.AppendLine();
                                                                    RB.Append("RB");
                                                                    richTextString = new XSSFRichTextString(RB.ToString());
                                                                }
                                                                if (LT.Length > 0)
                                                                {
                                                                    LT.AppendLine();
                                                                    LT.Append("LT");
                                                                    richTextString = new XSSFRichTextString(LT.ToString());
                                                                }
                                                                if (LB.Length > 0)
                                                                {
                                                                    LB.AppendLine();
                                                                    LB.Append("LB");
                                                                    richTextString = new XSSFRichTextString(LB.ToString());
                                                                }

                                                                // richTextString only signals that at least one
                                                                // corner has text. Each non-empty builder is then
                                                                // written as a separate shape.
                                                                if (richTextString != null)
                                                                {
                                                                    foreach (var cornerSb in new[] { RT, RB, LT, LB })
                                                                    {
                                                                        if (cornerSb.Length == 0)
                                                                            continue;
                                                                        // Every box shares the chart's anchor and so starts
                                                                        // at the chart's top-left. The chart pass finds a
                                                                        // chart's boxes by that shared position.
                                                                        var textbox = drawingPatriarch.CreateSimpleShape(anchor);
                                                                        textbox.ShapeType = 5;
                                                                        textbox.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                    }
                                                                }

                                                                // Any drawn chart turns on the Spire.Xls restyling
                                                                // pass.
                                                                isQulv = true;

                                                                #endregion
                                                                break;
                                                            case "CurveYingliWeiyi":
                                                                #region 轴向应力--位移差曲线

                                                                var drawingPatriarch1 = sheet.CreateDrawingPatriarch() as XSSFDrawing;
                                                                var anchor1 = GetMergedCellAnchor(sheet, drawingPatriarch1, newCell) as XSSFClientAnchor;
                                                                // The displacement chart repeats the stress–strain
                                                                // construction with a different x scale, and it too
                                                                // is recorded in allChart.
                                                                var chart1 = drawingPatriarch1.CreateChart(anchor1) as XSSFChart;

                                                                chart1.SetTitle("轴向应力与轴向位移关系曲线");

                                                                var scatterChartData1 = chart1.ChartDataFactory.CreateScatterChartData<double, double>();

                                                                var valueX1 = chart1.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                                valueX1.IsVisible = true;

                                                                var valueY1 = chart1.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                                valueY1.Crosses = AxisCrosses.AutoZero;
                                                                valueY1.IsVisible = true;

                                                                for (int j = 0; j < txtValueObj.IsSelecteds1.Length; j++)
                                                                {
                                                                    if (txtValueObj.IsSelecteds1[j])
                                                                    {
                                                                        List<double> datas1 = new List<double>() { 0 };

                                                                        List<double> datas2 = new List<double>() { 0 };
                                                                        for (int n1 = 0; n1 < txtValueObj.JianqieZhuyingliZengliangs.GetLength(1); n1++)
                                                                        {
                                                                            if (txtValueObj.JianqieZhuyingliZengliangs[j, n1] > 0)
                                                                            {
                                                                                // Here x is QishiGaodus[j] * Yingbians[j] / 100 *
                                                                                // n1. With QishiGaodus 100, Yingbians 0.5 and n1 4,
                                                                                // x = 2. The y values match the first chart.
                                                                                datas1.Add(txtValueObj.QishiGaodus[j] * txtValueObj.Yingbians[j] / 100 * n1);
                                                                                datas2.Add(txtValueObj.JianqieZhuyingliZengliangs[j, n1]);
                                                                            }
                                                                        }

                                                                        if (datas1.Count > 1)
                                                                        {
                                                                            var dateArray1 = DataSources.FromArray(datas1.ToArray());
                                                                            var dateArray2 = DataSources.FromArray(datas2.ToArray());

                                                                            // The "yingliweiyi" prefix selects displacement
                                                                            // scaling in the chart pass.
                                                                            scatterChartData1.AddSeries(dateArray1, dateArray2).SetTitle("yingliweiyi" + (j + 1));
                                                                        }
                                                                        var start1 = txtValueObj.QiexianGexianDians[j, 0] - 1;
                                                                        var stop1 = txtValueObj.QiexianGexianDians[j, 1] - 1;

                                                                        if (start1 > -1 && stop1 > start1)
                                                                        {
                                                                            // The slope and intercept are still computed in the
                                                                            // strain scale, exactly as in the first chart.
                                                                            var k1 = (txtValueObj.JianqieZhuyingliZengliangs[j, stop1] - txtValueObj.JianqieZhuyingliZengliangs[j, start1]) / (txtValueObj.Yingbians[j] * (stop1 - start1));
                                                                            var b1 = txtValueObj.JianqieZhuyingliZengliangs[j, start1] - k1 * txtValueObj.Yingbians[j] * start1;

                                                                            // Strain 20 maps to a displacement of QishiGaodus[j]
                                                                            // * 20 / 100, so the line ends at y = k * 20 + b on
                                                                            // the displacement axis. It traces the same line as
                                                                            // in the first chart.
                                                                            datas1 = new List<double>() { 0, txtValueObj.QishiGaodus[j] * 20 / 100 };
                                                                            datas2 = new List<double>() { b1, k1 * 20 + b1 };

                                                                            var dateArray1 = DataSources.FromArray(datas1.ToArray());
                                                                            var dateArray2 = DataSources.FromArray(datas2.ToArray());

                                                                            scatterChartData1.AddSeries(dateArray1, dateArray2).SetTitle("yingliweiyi_fuzhu1");
                                                                        }
                                                                        var start2 = txtValueObj.QiexianGexianDians[j, 2] - 1;
                                                                        var stop2 = txtValueObj.QiexianGexianDians[j, 3] - 1;
                                                                        if (start2 > -1 && stop2 > start2)
                                                                        {
                                                                            var k2 = (txtValueObj.JianqieZhuyingliZengliangs[j, stop2] - txtValueObj.JianqieZhuyingliZengliangs[j, start2]) / (txtValueObj.Yingbians[j] * (stop2 - start2));
                                                                            var b2 = txtValueObj.JianqieZhuyingliZengliangs[j, start2] - k2 * txtValueObj.Yingbians[j] * start2;

                                                                            datas1 = new List<double>() { 0, txtValueObj.QishiGaodus[j] * 20 / 100 };
                                                                            datas2 = new List<double>() { b2, k2 * 20 + b2 };
                                                                            var dateArray1 = DataSources.FromArray(datas1.ToArray());
                                                                            var dateArray2 = DataSources.FromArray(datas2.ToArray());

                                                                            scatterChartData1.AddSeries(dateArray1, dateArray2).SetTitle("yingliweiyi_fuzhu2");
                                                                        }
                                                                    }
                                                                }

                                                                allChart.Add(txtValueObj);
                                                                chart1.Plot(scatterChartData1, valueX1, valueY1);

                                                                // Parsed the same way as the first chart's script,
                                                                // into this chart's own corner builders. The shared
                                                                // option flags are overwritten again by any Curve
                                                                // lines found here.
                                                                var sel1 = listNameValues[key][listNames[key].IndexOf(cell)];
                                                                var values1 = sel1.Split('\n');
                                                                var RT1 = new StringBuilder();
                                                                var RB1 = new StringBuilder();
                                                                var LT1 = new StringBuilder();
                                                                var LB1 = new StringBuilder();
                                                                StringBuilder sb1 = null;

                                                                foreach (var v in values1)
                                                                {
                                                                    var datass = v.Split('@');
                                                                    var value = datass[1].Split(',');
                                                                    switch (datass[0])
                                                                    {
                                                                        case "RT":
                                                                            sb1 = RT1;
                                                                            break;
                                                                        case "RB":
                                                                            sb1 = RB1;
                                                                            break;
                                                                        case "LT":
                                                                            sb1 = LT1;
                                                                            break;
                                                                        case "LB":
                                                                            sb1 = LB1;
                                                                            break;
                                                                        case "Curve":
                                                                            sb1 = null;
                                                                            var dxValues = datass[1].Split(':');
                                                                            switch (dxValues[0])
                                                                            {
                                                                                case "显示标题":
                                                                                    showTitle = dxValues[1] == "1";
                                                                                    break;
                                                                                case "角落数据背景透明":
                                                                                    backgroundTouming = dxValues[1] == "1";
                                                                                    break;
                                                                                case "网格线":
                                                                                    lineYes = dxValues[1] == "1";
                                                                                    break;
                                                                            }
                                                                            break;
                                                                    }

                                                                    if (sb1 != null)
                                                                    {
                                                                        if (sb1.Length > 0 && !sb1.ToString().EndsWith("\n"))
                                                                        {
                                                                            sb1.AppendLine();
                                                                        }

                                                                        var str = value[0];

                                                                        if (value.Length > 1)
                                                                        {
                                                                            List<string> ss1 = new List<string>();
                                                                            List<string> ss2 = new List<string>();
                                                                            List<string> ss3 = new List<string>();

                                                                            for (int z = 1; z < value.Length; z++)
                                                                            {
                                                                                var v1 = "";
                                                                                var v2 = "";

                                                                                var vss = value[z].Split('$');
                                                                                var v0 = vss[0];
                                                                                if (vss.Length > 1)
                                                                                {
                                                                                    v1 = vss[1];
                                                                                }
                                                                                if (vss.Length > 2)
                                                                                {
                                                                                    v2 = vss[2];
                                                                                }

                                                                                ss1.Add(v0);
                                                                                ss2.Add(v1);
                                                                                ss3.Add(v2);
                                                                            }

                                                                            sb1.Append(GetItemDataString(txtValueObj, str, ss1, ss2, ss3));
                                                                        }
                                                                        else
                                                                        {
                                                                            sb1.Append(str);
                                                                        }
                                                                    }
                                                                }

                                                                XSSFRichTextString richTextString1 = null;

                                                                // Each non-empty corner again ends with its tag,
                                                                // which GetEnd2Code reads in the chart pass.
                                                                if (RT1.Length > 0)
                                                                {
                                                                    RT1.AppendLine();
                                                                    RT1.Append("RT");
                                                                    richTextString1 = new XSSFRichTextString(RT1.ToString());
                                                                }
                                                                if (RB1.Length > 0)
                                                                {
                                                                    RB1.AppendLine();
                                                                    RB1.Append("RB");
                                                                    richTextString1 = new XSSFRichTextString(RB1.ToString());
                                                                }
                                                                if (LT1.Length > 0)
                                                                {
                                                                    LT1.AppendLine();
                                                                    LT1.Append("LT");
                                                                    richTextString1 = new XSSFRichTextString(LT1.ToString());
                                                                }
                                                                if (LB1.Length > 0)
                                                                {
                                                                    LB1.AppendLine();
                                                                    LB1.Append("LB");
                                                                    richTextString1 = new XSSFRichTextString(LB1.ToString());
                                                                }

                                                                if (richTextString1 != null)
                                                                {
                                                                    foreach (var cornerSb in new[] { RT1, RB1, LT1, LB1 })
                                                                    {
                                                                        if (cornerSb.Length == 0)
                                                                            continue;
                                                                        // These boxes share anchor1 with chart1, so the
                                                                        // chart pass can match them by position.
                                                                        var textbox = drawingPatriarch1.CreateSimpleShape(anchor1);
                                                                        textbox.ShapeType = 5;
                                                                        textbox.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                    }
                                                                }

                                                                isQulv = true;
                                                                #endregion
                                                                break;
                                                        }

                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // All defined names are removed, because the placeholders are filled and "设置"
                    // is about to be deleted. Names pointing into it would otherwise stay in the
                    // output.
                    var lists = workBook.GetAllNames().Select(p => p.NameName).ToList();
                    foreach (var name in lists)
                    {
                        workBook.RemoveName(name);
                    }

                    // The template must contain the "设置" and "标记说明" sheets.
                    workBook.RemoveSheetAt(workBook.GetSheetIndex("设置"));
                    workBook.RemoveSheetAt(workBook.GetSheetIndex("标记说明"));

                    // The data sheet becomes active, and the chart pass opens
                    // workbook.ActiveSheet. Without this, Spire.Xls would style whichever sheet
                    // was active in the template.
                    workBook.SetActiveSheet(workBook.GetSheetIndex(sheet.SheetName));

                    // The output folder is OutExcelJichuangxishuDirectory joined by plain
                    // concatenation with a folder named from GongchengBianhao, so the directory
                    // value must already end with a separator.
                    var filePath = OutExcelJichuangxishuDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + @"\";
                    if (!Directory.Exists(filePath))
                    {
                        Directory.CreateDirectory(filePath);
                    }
                    // Existing files are never overwritten. If "X.xlsx" exists, "X(1).xlsx" is
                    // tried, then "X(2).xlsx", until a free name is found.
                    var indexIndex = 0;
                    var zuobiao = filePath + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    while (File.Exists(zuobiao))
                    {
                        indexIndex++;
                        zuobiao = $"{filePath}{CommonTools.GetTargetFileName(gongcheng.GongchengBianhao)}({indexIndex}).xlsx";
                    }
                    filePath = zuobiao;

                    ShowProgress("正在生成文件", null, 90);
                    // The stream is flushed and closed after Write returns, so the file is
                    // complete before Spire.Xls reloads it.
                    FileStream stream = new FileStream(filePath, FileMode.OpenOrCreate);
                    workBook.Write(stream, true);
                    stream.Flush();
                    stream.Close();
                    ShowProgress("Excel文件已生成", 100, 90);

                    // Workbooks without curves are already final, and the else branch only reports
                    // completion.
                    if (isQulv)
                    {
                        ShowProgress("正在优化曲线", 0, 90);
                        #region 优化图表样式

                        Workbook workbook = new Workbook();
                        // The freshly written file is reloaded, and at the end it is saved back to
                        // the same path.
                        workbook.LoadFromFile(filePath);

                        Worksheet sheet1 = workbook.ActiveSheet;

                        Spire.Xls.Core.IFont font = null;
                        // Corner text uses the template's CurveTextFont when it was set, otherwise
                        // 宋体 at 8 points.
                        if (curveTextFont == null)
                        {
                            font = workbook.CreateFont(new Font("宋体", 8));
                        }
                        else
                        {
                            font = workbook.CreateFont(new Font(curveTextFont.FontName, Convert.ToSingle(curveTextFont.FontHeightInPoints)));
                        }

                        // Each corner box is styled and resized. Only when the
                        // transparent-background option is off does it get a white fill and a
                        // solid black border.
                        for (int i = 0; i < sheet1.RectangleShapes.Count; i++)
                        {
                            var per = (i + 1) * 100.0 / sheet1.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", per, per * 0.05 + 90);

                            var shape = sheet1.RectangleShapes[i];

                            if (!backgroundTouming)
                            {
                                shape.Fill.ForeColor = Color.White;

                                shape.Line.DashStyle = ShapeDashLineStyleType.Solid;
                                shape.Line.ForeColor = Color.Black;
                            }

                            shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, font);
                            shape.HtmlString = shape.HtmlString;
                            shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, font);

                            var width = shape.Width;
                            var height = shape.Height;

                            // The box is sized from the measured text plus padding. A measured
                            // width of 90 gives 22 + 90 * 130 / 90 = 152, and a height of 45 gives
                            // 10 + 65 = 75.
                            var szzz = MeasureRichText(shape.RichText);
                            var x = Convert.ToInt32(22.00 + szzz.X * 130 / 90);
                            shape.Width = x;

                            var y = Convert.ToInt32(10.00 + szzz.Y * 130 / 90);
                            shape.Height = y;
                        }


                        // Chart i is paired with allChart[i], which relies on the sheet listing
                        // charts in the order they were created.
                        for (int i = 0; i < sheet1.Charts.Count; i++)
                        {
                            var per = (i + 1) * 100.0 / sheet1.Charts.Count;
                            ShowProgress("正在优化曲线", per, per * 0.05 + 95);

                            var chart = sheet1.Charts[i];

                            List<IRectangleShape> shapes = new List<IRectangleShape>();

                            for (int j = 0; j < sheet1.RectangleShapes.Count; j++)
                            {
                                // Boxes belong to a chart when they share its exact Left and Top.
                                // This must run before the chart is shifted a few lines below, or
                                // no box would match.
                                if (sheet1.RectangleShapes[j].Left == chart.Left && sheet1.RectangleShapes[j].Top == chart.Top)
                                {
                                    shapes.Add(sheet1.RectangleShapes[j]);
                                }
                            }

                            // With titles on, the title font is set to 宋体 at 18; with titles off,
                            // the title is blanked.
                            if (showTitle)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }

                            // The chart is shrunk by 3 and moved 2 inward, so it sits slightly
                            // inside its anchored area.
                            chart.Width -= 3;
                            chart.Height -= 3;
                            chart.Top += 2;
                            chart.Left += 2;

                            chart.ChartArea.Border.Color = Color.Transparent;


                            // The first series' name chooses the axis scaling, and a chart without
                            // series keeps its default axes.
                            switch (chart.Series.Count > 0 ? chart.Series[0].Name : null)
                            {
                                case string name when name.StartsWith("yingliyingbian"):
                                    // The y maximum is the largest point value over the selected
                                    // rows. If no value is positive it stays 0.
                                    double maxHeng = 0;
                                    for (int k = 0; k < allChart[i].IsSelecteds1.Length; k++)
                                    {
                                        if (allChart[i].IsSelecteds1[k])
                                        {
                                            var sumZhuyingli = 0.0f;
                                            for (int j = 0; j < allChart[i].JianqieZhuyingliZengliangs.GetLength(1); j++)
                                            {
                                                sumZhuyingli = sumZhuyingli < allChart[i].JianqieZhuyingliZengliangs[k, j] ? allChart[i].JianqieZhuyingliZengliangs[k, j] : sumZhuyingli;
                                            }
                                            maxHeng = maxHeng < sumZhuyingli ? sumZhuyingli : maxHeng;
                                        }
                                    }

                                    // The y maximum gets 20% headroom and is rounded up to a
                                    // multiple of 10. A maximum of 43 gives 51.6, which becomes
                                    // 60.
                                    maxHeng = Math.Ceiling(maxHeng * 1.2 / 10) * 10;

                                    var maxYingbian = allChart[i].Yingbians.Max();
                                    (chart.PrimaryValueAxis as XlsChartValueAxis).MaxValue = maxHeng;
                                    (chart.PrimaryValueAxis as XlsChartValueAxis).MinValue = 0;

                                    // The x axis ends at 20 when any Yingbians entry exceeds 15,
                                    // otherwise at 15. This fits the guide lines, which extend to
                                    // 20.
                                    chart.PrimaryCategoryAxis.MaxValue = maxYingbian > 15 ? 20 : 15;
                                    chart.PrimaryCategoryAxis.MinValue = 0;

                                    break;
                                case string name when name.StartsWith("yingliweiyi"):
                                    double maxHeng1 = 0;
                                    for (int k = 0; k < allChart[i].IsSelecteds1.Length; k++)
                                    {
                                        if (allChart[i].IsSelecteds1[k])
                                        {
                                            var sumZhuyingli = 0.0f;
                                            for (int j = 0; j < allChart[i].JianqieZhuyingliZengliangs.GetLength(1); j++)
                                            {
                                                sumZhuyingli = sumZhuyingli < allChart[i].JianqieZhuyingliZengliangs[k, j] ? allChart[i].JianqieZhuyingliZengliangs[k, j] : sumZhuyingli;
                                            }
                                            maxHeng1 = maxHeng1 < sumZhuyingli ? sumZhuyingli : maxHeng1;
                                        }
                                    }

                                    maxHeng1 = Math.Ceiling(maxHeng1 * 1.2 / 10) * 10;

                                    var maxYingbian1 = allChart[i].Yingbians.Max();

                                    (chart.PrimaryValueAxis as XlsChartValueAxis).MaxValue = maxHeng1;
                                    (chart.PrimaryValueAxis as XlsChartValueAxis).MinValue = 0;

                                    // The displacement axis ends at that same 15 or 20 scaled by
                                    // the largest QishiGaodus / 100. For example, 15 * 100 / 100 =
                                    // 15.
                                    chart.PrimaryCategoryAxis.MaxValue = (maxYingbian1 > 15 ? 20 : 15) * allChart[i].QishiGaodus.Max() / 100;
                                    chart.PrimaryCategoryAxis.MinValue = 0;
                                    break;
                            }

                            (chart.PrimaryValueAxis as XlsChartAxis).NumberFormat = "0.00";

                            for (int j = 0; j < chart.Series.Count; j++)
                            {
                                switch (chart.Series[j].Name)
                                {
                                    // Guide-line titles are tested before the data-curve prefixes
                                    // they share. Both branches set the same style: smoothed black
                                    // narrow lines without markers.
                                    case string name when name.StartsWith("yingliyingbian_fuzhu") || name.StartsWith("yingliweiyi_fuzhu"):
                                        chart.Series[j].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLineMarkers;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                        chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                        chart.Series[j].Format.LineProperties.Color = Color.Black;
                                        chart.Series[j].Format.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                        break;
                                    case string name when name.StartsWith("yingliyingbian") || name.StartsWith("yingliweiyi"):
                                        chart.Series[j].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLineMarkers;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                        chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                        chart.Series[j].Format.LineProperties.Color = Color.Black;
                                        chart.Series[j].Format.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                        break;
                                }
                            }

                            // With grid lines on, both axes get light gray narrow major grid lines
                            // and lose their tick marks. Minor grid lines are added only on a
                            // logarithmic value axis.
                            if (lineYes)
                            {
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                (chart.PrimaryValueAxis as XlsChartAxis).HasMajorGridLines = true;

                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                (chart.PrimaryCategoryAxis as XlsChartAxis).HasMajorGridLines = true;

                                (chart.PrimaryValueAxis as XlsChartAxis).MajorTickMark = TickMarkType.TickMarkNone;
                                (chart.PrimaryValueAxis as XlsChartAxis).MinorTickMark = TickMarkType.TickMarkNone;

                                (chart.PrimaryCategoryAxis as XlsChartAxis).MajorTickMark = TickMarkType.TickMarkNone;
                                (chart.PrimaryCategoryAxis as XlsChartAxis).MinorTickMark = TickMarkType.TickMarkNone;

                                if ((chart.PrimaryValueAxis as XlsChartValueAxis).IsLogScale)
                                {
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                    (chart.PrimaryValueAxis as XlsChartAxis).HasMinorGridLines = true;
                                }
                            }

                            foreach (var shape in shapes)
                            {
                                // The tag on the box's last line picks its corner. A box whose tag
                                // matches none is moved to 0, 0.
                                var txt = GetEnd2Code(shape.RichText);

                                var x = 0;
                                var y = 0;

                                switch (txt)
                                {
                                    case "LT":
                                    case "LB":
                                        // Left corners start 58 from the chart's left edge. Right
                                        // corners end 25 before its right edge: a chart at Left
                                        // 100 and Width 400 with a box 150 wide gives x = 100 +
                                        // 400 - 150 - 25 = 325.
                                        x = chart.Left + 58;
                                        break;
                                    case "RT":
                                    case "RB":
                                        x = chart.Width + chart.Left - shape.Width - 25;
                                        break;
                                }

                                shape.Left = x;

                                var lll = x;
                                // If the position read back exceeds the requested one, the
                                // requested value is lowered by 1 until it no longer does. This
                                // keeps the box from sitting past the intended edge.
                                while (shape.Left > x)
                                {
                                    shape.Left = --lll;
                                }

                                switch (txt)
                                {
                                    case "LT":
                                    case "RT":
                                        // Top corners sit 14 below the chart top. Bottom corners
                                        // end 34 above the chart bottom, measured with the box's
                                        // own height.
                                        y = chart.Top + 14;
                                        break;
                                    case "RB":
                                    case "LB":
                                        y = chart.Height + chart.Top - shape.Height - 34;
                                        break;
                                }

                                shape.Top = y;

                                var jjj = y;
                                // The same stepping keeps the top edge from landing below the
                                // requested y.
                                while (shape.Top > y)
                                {
                                    shape.Top = --jjj;
                                }
                            }
                        }

                        // Overwrites the file just written by NPOI with the restyled version.
                        workbook.Save();
                        ShowProgress("Excel文件已生成", 100, 100);

                        #endregion
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }

                    // The returned path includes any "(n)" suffix added to avoid overwriting an
                    // existing file.
                    return filePath;
                }
                #endregion
                else
                {
                    // Reached when no sample was parsed, for example when TuyangZongshu is 0.
                    throw new Exception("数据库中没有和模板匹配的数据");
                }
            }
            else
            {
                // Either input file is missing, so null is returned and nothing is written.
                return null;
            }
        }
    }
}
