/*
 * Builds a filled-in xlsx report from a binary txt export and an xlsx template, then returns the
 * path of the written file. The txt bytes yield one project header and TuyangZongshu fixed-size
 * sample records, which are parsed in parallel and then put back in file order. Defined names on
 * the template's 数据 sheet mark the cells to fill, and names on its 设置 sheet give the page layout.
 * The first block of rows is repeated once per page, and header, footer and per-sample cells are
 * written in a grid, with NPOI scatter charts and corner text boxes for curve cells. After NPOI
 * saves the workbook, Spire.Xls reopens the file when charts exist, restyles the boxes and charts,
 * and positions the boxes. Progress goes through ShowProgress, and the parse tasks share
 * lockObject.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Core;
using ExcelPrinter.BLL;
using ExcelPrinter.Model.Tanxingmoliang;
using ExcelPrinter.Tools;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using NPOI.XSSF.UserModel.Charts;
using ExcelPrinter.Model;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Returns the full path of the written workbook, or null when FileTxtPath or FileExcelPath
        /// does not exist, and throws when the txt yields no sample records. The overall progress
        /// value moves through phases: 0–30 parsing, 30–60 copying rows, 60–90 writing data, and
        /// 90–100 the Spire pass.
        /// </summary>
        private string ToTanxingmoliangExcel()
        {
            #region 参数
            // The GB2312 encoding is passed to both the header parser and every record parser, so
            // all text fields in the txt are decoded the same way.
            var ni = new
            {
                encode = Encoding.GetEncoding("GB2312"),
            };
            #endregion
            // Both inputs must exist; otherwise nothing is done and the method falls through to
            // return null.
            if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                // Becomes true once any CurveBianxingYali cell gets a chart, and only then does
                // the Spire post-processing pass run on the saved file.
                bool shifouYouQuxian = false;
                // The whole txt is loaded once, and every parse task reads from this same list at
                // its own offset.
                var fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                // The header parsed here supplies TuyangZongshu, the project-level properties read
                // by reflection later, and the Txt_Tuyangs list that the records are added to.
                var gongcheng = ByteToModel.GetTanxingmoliang_Txt_Gongcheng(ni.encode, fileBytes);
                // Record k starts at byte 82 + k × 2430; for example, record 2 starts at 82 + 4860
                // = 4942.
                int indexP = 82;
                int dataLength = 2430;
                ShowProgress("txt文件加载中...", 0, 0);
                var txtTasks = new List<Task>();
                // One task per record. The index is passed as the task's state argument instead of
                // being captured, because a lambda capturing the for-loop variable i would see its
                // later values.
                for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                {
                    txtTasks.Add(Task.Factory.StartNew((x) =>
                        {
                            int index = (int)x;
                            var indexP2 = indexP + index * dataLength;
                            var shuju = new Tanxingmoliang_Txt_Tuyang(ni.encode, fileBytes, indexP2) { ShunxuIndex = index };
                            // List.Add is not thread-safe, so additions are serialized. Records
                            // arrive in completion order, which is why each one carries its
                            // ShunxuIndex.
                            lock (lockObject)
                            {
                                gongcheng.Txt_Tuyangs.Add(shuju);
                            }
                        }, i));
                }

                // Polls until every task has finished and every record has been added. A faulted
                // task never adds its record, so the count would stay short and the loop would
                // never end without the fault check below.
                while (txtTasks.Exists(p => p.IsCompleted == false) || gongcheng.Txt_Tuyangs.Count < gongcheng.TuyangZongshu)
                {
                    // Task.WaitAll rethrows a faulted task's exception as an AggregateException,
                    // which is the only way out of the loop when parsing fails.
                    if (txtTasks.Any(p => p.IsFaulted)) Task.WaitAll(txtTasks.ToArray());
                    int yiwanchengShu = txtTasks.Count(p => p.IsCompleted);
                    // The percentage rounds up, so 1 of 3 done gives ceil(33.3) = 34. The overall
                    // value is scaled to 30% because parsing covers the 0–30 range.
                    int bfb = Convert.ToInt32(Math.Ceiling(yiwanchengShu * 100d / txtTasks.Count));
                    // The counter is zero-padded to the width of the total; for example, 7 of 120
                    // shows as "007/120".
                    ShowProgress("txt加载中..." + yiwanchengShu.ToString("D" + txtTasks.Count.ToString().Length) + "/" + txtTasks.Count,
                        bfb, bfb * .3);
                }
                ShowProgress("txt文件加载中...", 100, 30);
                // Sorting ascending by ShunxuIndex restores file order, so Txt_Tuyangs[k] is
                // record k. The tuyangIndex lookups below rely on this.
                gongcheng.Txt_Tuyangs.Sort(new StringNumberComparer<Tanxingmoliang_Txt_Tuyang>(p => p.ShunxuIndex, StringNumberComparer<Tanxingmoliang_Txt_Tuyang>.DirectionType.ASC));

                ShowProgress("数据模板加载中...", null, 30);
                //引用式样数据
                XSSFWorkbook workbook = null;
                // The template is read into memory, so the output is written to a new path and the
                // template file on disk is left unchanged.
                workbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
                // Maps each 数据 name to the cells it refers to, in reference order.
                var d_Arrays = new Dictionary<string, List<ICell>>();
                // Keeps, per 数据 name and in the same order as d_Arrays, each cell's original text
                // as captured before the cell is cleared. Curve cells later read their layout
                // instructions from here.
                var d_Strings = new Dictionary<string, List<string>>();
                // Maps each 设置 name to the first cell it refers to; the layout values are read
                // from these cells.
                var d_Settings = new Dictionary<string, ICell>();
                for (int i = 0; i < workbook.NumberOfNames; i++)
                {
                    var tempName = workbook.GetNameAt(i);
                    string sheetName = @"数据";
                    // If reading SheetName throws, the name keeps the default "数据" and is
                    // processed as a data name.
                    try
                    {
                        sheetName = tempName.SheetName;
                    }
                    catch { }
                    if (sheetName == @"数据" || sheetName == @"设置")
                    {
                        var cells = new List<ICell>();
                        var strings = new List<string>();
                        // A name covering several separate cells has comma-separated references,
                        // each resolved on its own sheet; for example, two references give two
                        // entries in cells and strings.
                        var cellSplit = tempName.RefersToFormula.Split(',');
                        for (int j = 0; j < cellSplit.Length; j++)
                        {
                            var cellStr = new CellReference(cellSplit[j]);
                            var cell = workbook.GetSheet(cellStr.SheetName).GetRow(cellStr.Row).GetCell(cellStr.Col);
                            cells.Add(cell);
                            strings.Add(cell.ToString());
                            // Data cells are emptied after their text is saved, so template
                            // placeholders do not carry into the output. Settings cells stay as
                            // they are because that sheet is removed later.
                            if (sheetName == @"数据") cell.SetCellValue("");
                        }
                        if (sheetName == @"数据")
                        {
                            // Dictionary.Add throws if the same NameName is seen twice.
                            d_Arrays.Add(tempName.NameName, cells);
                            d_Strings.Add(tempName.NameName, strings);
                        }
                        else if (sheetName == @"设置")
                        {
                            // Only the first referenced cell of a settings name is used.
                            d_Settings.Add(tempName.NameName, cells[0]);
                        }
                    }
                }
                // The sheet whose rows are copied per page and on which charts and text boxes are
                // drawn.
                var xlWorkSheetData = workbook.GetSheet("数据") as XSSFSheet;

                //根据配置纠正数据
                if (gongcheng.Txt_Tuyangs.Count > 0)
                {

                    //读取配置数据
                    int shuzuKuandu = 0;
                    // Every layout value defaults to 0 and is overwritten only when the matching
                    // 设置 name exists; unknown setting names are ignored by the switch below.
                    int shuzuDaochu = 0;
                    int shuzuXiawan = 0;
                    int shuzuHengxiang = 0;
                    int shuzuZongxiang = 0;
                    int shuzuHengxiangGeShu = 0;
                    int shuzuZongxiangGeShu = 0;
                    var fenbuFangshi = "";
                    // Stays null unless CurveTextFont is set, in which case the Spire pass falls
                    // back to 宋体 8pt.
                    NPOI.SS.UserModel.IFont ifont = null;
                    // These three chart flags default to true and change only through "Curve@"
                    // lines in a CurveBianxingYali cell's template text. They apply to every
                    // chart, and the last such line read decides each one.
                    bool biaotifengefu = true;
                    bool hengxiangfengefu = true;
                    bool biaotibianxingtouming = true;
                    foreach (var key in d_Settings.Keys)
                    {
                        var value = d_Settings[key];
                        switch (key)
                        {
                            case "LineNumberHeader":
                                shuzuKuandu = Convert.ToInt32(value.NumericCellValue);
                                break;
                            case "DataAreaRowNumber":
                                shuzuDaochu = Convert.ToInt32(value.NumericCellValue);
                                break;
                            case "LineNumberFooter":
                                shuzuXiawan = Convert.ToInt32(value.NumericCellValue);
                                break;
                            case "DataNumberOfHorizontal"://数据-行矩阵水平数
                                shuzuHengxiang = Convert.ToInt32(value.NumericCellValue);
                                break;
                            case "DataNumberOfVertical"://数据-行矩阵垂直数
                                shuzuZongxiang = Convert.ToInt32(value.NumericCellValue);
                                break;
                            case "DataPlaceDirection":
                                fenbuFangshi = value.StringCellValue;
                                break;
                            case "DataSpaceHorizontal"://数据-水平间距（左右）
                                shuzuHengxiangGeShu = Convert.ToInt32(value.NumericCellValue);
                                break;
                            case "DataSpaceVertical":
                                shuzuZongxiangGeShu = Convert.ToInt32(value.NumericCellValue);
                                break;
                            case "CurveTextFont":
                                ifont = value.CellStyle.GetFont(workbook);
                                break;
                        }
                    }
                    // Number of template rows forming one page block: header rows, plus data-area
                    // rows, plus footer rows. For example, 3 + 20 + 2 gives 25 rows per page.
                    int qianyunShu = shuzuKuandu + shuzuDaochu + shuzuXiawan;
                    //行数
                    int xingshu = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1d / (shuzuHengxiang * shuzuZongxiang)));

                    // Fills project-level fields in rows outside the data area, meaning the header
                    // and footer of the first block. This runs before the row copy, so these cells
                    // lie in the source rows that CopyRow is later called on.
                    foreach (var key in d_Strings.Keys)
                    {
                        if (key == "GongchengBianhao" || key == "ShiyanRiqi" || key == "Caozuozhe")
                        {
                            // The key must match a public property name on the header object.
                            // Values that are neither string nor DateTime are skipped without
                            // writing anything.
                            var values = gongcheng.GetType().GetProperty(key).GetValue(gongcheng, null);
                            if (values is string)
                            {
                                var svTmp = (string)values;
                                foreach (var cellTmp in d_Arrays[key])
                                {
                                    var rowIndex = cellTmp.RowIndex;
                                    // A cell counts as header or footer when its row lies outside
                                    // [shuzuKuandu, shuzuKuandu + shuzuDaochu); for example, with
                                    // 3 header rows and 20 data rows, rows 0–2 and 23 onward
                                    // qualify.
                                    if (rowIndex < shuzuKuandu || rowIndex >= shuzuKuandu + shuzuDaochu)
                                    {
                                        cellTmp.SetCellValue(svTmp);
                                    }
                                }
                                // Skips the DateTime check once a string value has been written.
                                continue;
                            }
                            if (values is DateTime)
                            {
                                var svTmp = (DateTime)values;
                                foreach (var cellTmp in d_Arrays[key])
                                {
                                    var rowIndex = cellTmp.RowIndex;
                                    if (rowIndex < shuzuKuandu || rowIndex >= shuzuKuandu + shuzuDaochu)
                                    {
                                        cellTmp.SetCellValue(svTmp);
                                    }
                                }
                            }
                        }
                        else if (key == "Now")
                        {
                            foreach (var cellTmp in d_Arrays[key])
                            {
                                var rowIndex = cellTmp.RowIndex;
                                if (rowIndex < shuzuKuandu || rowIndex >= shuzuKuandu + shuzuDaochu)
                                {
                                    // Every header and footer cell named Now gets the generation
                                    // time.
                                    cellTmp.SetCellValue(DateTime.Now);
                                }
                            }
                        }

                    }

                    //一、复制行

                    for (int i = 1; i < xingshu; i++)
                    {
                        // Page 0 is the template block itself, so copying starts at page 1. Source
                        // row yi goes to row i × qianyunShu + yi; for example, with 25 rows per
                        // page, row 3 of page 2 lands on row 53.
                        for (int yi = 0; yi < qianyunShu; yi++)
                        {
                            // The percentage counts rows copied over all pages, and the overall
                            // value maps it into the 30–60 range.
                            int bfb = Convert.ToInt32(Math.Ceiling((i * qianyunShu + yi) * 100d / (xingshu * qianyunShu)));
                            ShowProgress("正在创建数据表格," + "第" + (i + 1).ToString("D" + xingshu.ToString().Length) + "页,共" + xingshu + "页",
                                bfb, bfb * .3 + 30);

                            ExcelHelper.CopyRow(workbook, xlWorkSheetData, yi, i * qianyunShu + yi);
                        }

                        //二、合并行方向上的单元格
                        for (int yi = 0; yi < qianyunShu; yi++)
                        {
                            // MergeRowCell is called for each source and target row pair only
                            // after all of that page's rows have been copied.
                            ExcelHelper.MergeRowCell(workbook, xlWorkSheetData, yi, i * qianyunShu + yi);
                        }
                    }

                    // A list copy of the keys, so IndexOf can give each key's position for the
                    // progress value.
                    var keys = d_Strings.Keys.ToList();
                    // Collects the record behind each chart in the order the charts are created.
                    // The Spire pass reads element i for sheet.Charts[i], so the two sequences
                    // must line up.
                    var tuyangShujus_XYS = new List<Tanxingmoliang_Txt_Tuyang>();


                    foreach (var key in keys)
                    {
                        // Progress advances per key and is mapped into the 60–90 range.
                        int bfb = Convert.ToInt32(Math.Ceiling((keys.IndexOf(key) + 1) * 100d / (keys.Count())));
                        ShowProgress("正在写入数据", bfb, bfb * .3 + 60);

                        for (int i = 0; i < xingshu; i++)
                        {
                            for (int yi2 = 0; yi2 < shuzuHengxiang; yi2++) //横向
                            {
                                for (int zi = 0; zi < shuzuZongxiang; zi++) //纵向
                                {
                                    // By default slots fill down a column first: page × h × v +
                                    // column × v + row. With "Z" they fill across first: page × h
                                    // × v + row × h + column. For example, with h = 2 and v = 3 on
                                    // page 0, column 1 and row 0 gives 3 by default and 1 with Z.
                                    var tuyangIndex = i * shuzuHengxiang * shuzuZongxiang + yi2 * shuzuZongxiang + zi;
                                    if (fenbuFangshi == "Z")
                                    {
                                        tuyangIndex = i * shuzuHengxiang * shuzuZongxiang + zi * shuzuHengxiang + yi2;
                                    }
                                    // Slots beyond the last sample on the final page are left
                                    // empty.
                                    if (tuyangIndex < gongcheng.TuyangZongshu)
                                    {
                                        foreach (var cellTmp in d_Arrays[key])
                                        {
                                            var rowIndex = cellTmp.RowIndex;
                                            var columnIndex = cellTmp.ColumnIndex;

                                            // Only cells in the data-area rows are repeated per
                                            // sample; header and footer keys were handled earlier.
                                            if (rowIndex >= shuzuKuandu && rowIndex < shuzuKuandu + shuzuDaochu)
                                            {

                                                string datasKey = key;
                                                // Only these five keys produce output here; any
                                                // other data-area key stays empty after being
                                                // cleared.
                                                if (datasKey == "Xuhao" || datasKey == "PageNo" || datasKey == "TuyangBianhao" || datasKey == "ShiyanRiqi" || datasKey == "CurveBianxingYali")
                                                {
                                                    // Target row = page offset + template row + vertical
                                                    // spacing × grid row, and target column = template
                                                    // column + horizontal spacing × grid column. For
                                                    // example, 25 rows per page on page 1, template row
                                                    // 5, spacing 6 and grid row 2 give row 25 + 5 + 12 =
                                                    // 42. The row and cell must already exist there.
                                                    var rowIndex_new = xlWorkSheetData.GetRow(qianyunShu * i + rowIndex + shuzuZongxiangGeShu * zi);
                                                    var columnIndex_new = columnIndex + shuzuHengxiangGeShu * yi2;
                                                    var cell_newRow = rowIndex_new.GetCell(columnIndex_new);
                                                    var tuyang = gongcheng.Txt_Tuyangs[tuyangIndex];

                                                    string datasKeyValue = datasKey;
                                                    switch (datasKeyValue)
                                                    {
                                                        case "Xuhao":
                                                            // The serial number is the 1-based sample position,
                                                            // and PageNo is the 1-based page.
                                                            cell_newRow.SetCellValue(tuyangIndex + 1);
                                                            break;
                                                        case "PageNo":
                                                            cell_newRow.SetCellValue(i + 1);
                                                            break;
                                                        case "TuyangBianhao":
                                                        case "ShiyanRiqi":
                                                            // Read by reflection from the record. A float is
                                                            // written only when it is positive; a float of 0 or
                                                            // less matches neither branch and leaves the cell
                                                            // empty. A string is written as it is.
                                                            var pv = tuyang.GetType().GetProperty(datasKey);
                                                            if (pv != null)
                                                            {
                                                                var pvV = pv.GetValue(tuyang, null);
                                                                if (pvV is float)
                                                                {
                                                                    var fv = (float)pvV;
                                                                    if (fv > 0)
                                                                    {
                                                                        cell_newRow.SetCellValue(fv);
                                                                        break;
                                                                    }
                                                                }
                                                                if (pvV is string)
                                                                {
                                                                    var sv = (string)pvV;
                                                                    cell_newRow.SetCellValue(sv);
                                                                }
                                                            }
                                                            break;
                                                        case "CurveBianxingYali":
                                                            var bianxingYaliDui = xlWorkSheetData.CreateDrawingPatriarch() as XSSFDrawing;
                                                            // The chart and every corner text box of this cell
                                                            // share one anchor, so they start at the same
                                                            // top-left point. The Spire pass uses that shared
                                                            // point to pair boxes with charts.
                                                            var bianxingYaliDuiMerge = GetMergedCellAnchor(xlWorkSheetData, bianxingYaliDui, cell_newRow) as XSSFClientAnchor;
                                                            var bianxingYaliDuiT = bianxingYaliDui.CreateChart(bianxingYaliDuiMerge) as XSSFChart;
                                                            bianxingYaliDuiT.SetTitle("轴向变形与轴向压力关系曲线");

                                                            var scatterChartData = bianxingYaliDuiT.ChartDataFactory.CreateScatterChartData<Double, Double>();

                                                            // The bottom axis crosses at the maximum, and the
                                                            // left axis runs from maximum to minimum.
                                                            IValueAxis xAxis1 = bianxingYaliDuiT.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                            ((XSSFValueAxis)xAxis1).Crosses = AxisCrosses.Max;
                                                            ((XSSFValueAxis)xAxis1).IsVisible = true;

                                                            IValueAxis xAxis2 = bianxingYaliDuiT.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                            ((XSSFValueAxis)xAxis2).Orientation = AxisOrientation.MaxToMin;
                                                            ((XSSFValueAxis)xAxis2).Crosses = AxisCrosses.AutoZero;
                                                            ((XSSFValueAxis)xAxis2).IsVisible = true;

                                                            // These carry over between series: each series after
                                                            // the first starts at the last positive point of the
                                                            // previous one, and the first starts at (0, 0). X
                                                            // values come from Yalis and Y values from
                                                            // Bianxingliangs.
                                                            var minX = .0;
                                                            var minY = .0;

                                                            // One series per first-dimension row of Yalis.
                                                            // Entries that are 0 or negative are skipped, and a
                                                            // row without any positive entry adds no series
                                                            // because the list then holds only its start point.
                                                            for (int yasiI = 0; yasiI < tuyang.Yalis.GetLength(0); yasiI++)
                                                            {
                                                                var bianxingliangsA = new List<double>() { minX };
                                                                var yalisA = new List<double>() { minY };
                                                                for (int yasi2I = 0; yasi2I < tuyang.Yalis.GetLength(1); yasi2I++)
                                                                {
                                                                    if (tuyang.Yalis[yasiI, yasi2I] > 0)
                                                                    {
                                                                        minX = tuyang.Yalis[yasiI, yasi2I];
                                                                        minY = tuyang.Bianxingliangs[yasiI, yasi2I];
                                                                        bianxingliangsA.Add(minX);
                                                                        yalisA.Add(minY);
                                                                    }
                                                                }
                                                                if (bianxingliangsA.Count > 1)
                                                                {
                                                                    var lXSDataSource = DataSources.FromArray(bianxingliangsA.ToArray());
                                                                    var lYSDataSource = DataSources.FromArray(yalisA.ToArray());
                                                                    var chartTmp = scatterChartData.AddSeries(lXSDataSource, lYSDataSource);
                                                                    // Series titles start with "bianxingyali", the
                                                                    // prefix the Spire pass uses to decide which series
                                                                    // get restyled and whether axis limits are set.
                                                                    chartTmp.SetTitle("bianxingyali" + (yasiI + 1));
                                                                }
                                                            }


                                                            // Adds a straight line from x = 0 to x = maxX when
                                                            // the slope or intercept is nonzero, with y = Xielv
                                                            // × x + Jieju. maxX is the largest Yalis value ×
                                                            // 1.3, rounded up to hundredths; for example, 2.5
                                                            // gives 3.25. Max throws if Yalis is empty.
                                                            if (tuyang.Xielv != 0 || tuyang.Jieju != 0)
                                                            {
                                                                double maxX = tuyang.Yalis.Cast<float>().Max();
                                                                maxX = Math.Ceiling(maxX * 1.3 * 100) / 100;

                                                                var bianxingliangsA = new List<double>() { 0, maxX };
                                                                var yalisA = new List<double>() { tuyang.Jieju, tuyang.Xielv * maxX + tuyang.Jieju };
                                                                var lXSDataSource = DataSources.FromArray(bianxingliangsA.ToArray());
                                                                var lYSDataSource = DataSources.FromArray(yalisA.ToArray());
                                                                var chartTmp = scatterChartData.AddSeries(lXSDataSource, lYSDataSource);
                                                                // This title also starts with "bianxingyali", so the
                                                                // line is styled like the data series.
                                                                chartTmp.SetTitle("bianxingyali_fuzhu");
                                                            }

                                                            tuyangShujus_XYS.Add(tuyang);
                                                            bianxingYaliDuiT.Plot(scatterChartData, xAxis1, xAxis2);

                                                            // The template text for this cell is found by the
                                                            // cell's position in d_Arrays. Each line has the
                                                            // form "TAG@spec", and every line must contain '@'
                                                            // or indexing [1] throws.
                                                            var dStr = d_Strings[datasKey][d_Arrays[datasKey].IndexOf(cellTmp)];
                                                            var strings = dStr.Split('\n');
                                                            StringBuilder rts = new StringBuilder();
                                                            StringBuilder rbs = new StringBuilder();
                                                            StringBuilder lts = new StringBuilder();
                                                            StringBuilder lbs = new StringBuilder();
                                                            StringBuilder strF = null;
                                                            foreach (var cellSS in strings)
                                                            {
                                                                // RT, RB, LT and LB send the line's text to that
                                                                // corner. A "Curve@option:0|1" line only sets a
                                                                // chart flag, and any other tag is ignored.
                                                                var cellSSArray = cellSS.Split('@');
                                                                var cellSSArrayT = cellSSArray[1].Split(',');
                                                                switch (cellSSArray[0])
                                                                {
                                                                    case "RT":
                                                                        strF = rts;
                                                                        break;
                                                                    case "RB":
                                                                        strF = rbs;
                                                                        break;
                                                                    case "LT":
                                                                        strF = lts;
                                                                        break;
                                                                    case "LB":
                                                                        strF = lbs;
                                                                        break;
                                                                    case "Curve":
                                                                        strF = null;
                                                                        var chartString = cellSSArray[1].Split(':');
                                                                        switch (chartString[0])
                                                                        {
                                                                            case "显示标题":
                                                                                biaotifengefu = chartString[1] == "1";
                                                                                break;
                                                                            case "角落数据背景透明":
                                                                                biaotibianxingtouming = chartString[1] == "1";
                                                                                break;
                                                                            case "网格线":
                                                                                hengxiangfengefu = chartString[1] == "1";
                                                                                break;
                                                                            default:
                                                                                break;
                                                                        }
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                                if (strF != null)
                                                                {
                                                                    // Entries for the same corner are separated by line
                                                                    // breaks.
                                                                    if (strF.Length > 0 && !strF.ToString().EndsWith("\n"))
                                                                    {
                                                                        strF.AppendLine();
                                                                    }
                                                                    // The part before the first comma is the line's
                                                                    // text. When more comma parts follow, the text and
                                                                    // those parts go to GetItemDataString together with
                                                                    // this record.
                                                                    var svString = cellSSArrayT[0];
                                                                    if (cellSSArrayT.Length > 1)
                                                                    {
                                                                        var bls = new List<string>();
                                                                        var yls = new List<string>();
                                                                        var fxls = new List<string>();
                                                                        // Each extra part is split on '$' into up to three
                                                                        // pieces, and missing pieces become empty; for
                                                                        // example, "a$b" gives "a", "b" and "".
                                                                        for (int yi = 1; yi < cellSSArrayT.Length; yi++)
                                                                        {
                                                                            string yls2 = "";
                                                                            string fxls2 = "";
                                                                            var bls2 = cellSSArrayT[yi].Split('$');
                                                                            var bl2 = bls2[0];
                                                                            if (bls2.Length > 1)
                                                                            {
                                                                                yls2 = bls2[1];
                                                                            }
                                                                            if (bls2.Length > 2)
                                                                            {
                                                                                fxls2 = bls2[2];
                                                                            }
                                                                            bls.Add(bl2);
                                                                            yls.Add(yls2);
                                                                            fxls.Add(fxls2);
                                                                        }
                                                                        strF.Append(GetItemDataString(tuyang, svString, bls, yls, fxls));
                                                                    }
                                                                    else
                                                                    {
                                                                        // With no extra parts, the text is added to the
                                                                        // corner verbatim.
                                                                        strF.Append(svString);
                                                                    }
                                                                }
                                                            }
                                                            // Each corner with text gets its own text box. The
                                                            // corner tag goes on the last line so the placement pass
                                                            // can recover the corner from the box text.
                                                            XSSFRichTextString rch = null;
                                                            // rch is only a marker: it ends up non-null exactly
                                                            // when at least one corner has text.
                                                            if (rts.Length > 0)
                                                            {
                                                                rts.AppendLine();
                                                                rts.Append("RT");
                                                                rch = new XSSFRichTextString(rts.ToString());
                                                            }
                                                            if (rbs.Length > 0)
                                                            {
                                                                rbs.AppendLine();
                                                                rbs.Append("RB");
                                                                rch = new XSSFRichTextString(rbs.ToString());
                                                            }
                                                            if (lts.Length > 0)
                                                            {
                                                                lts.AppendLine();
                                                                lts.Append("LT");
                                                                rch = new XSSFRichTextString(lts.ToString());
                                                            }
                                                            if (lbs.Length > 0)
                                                            {
                                                                lbs.AppendLine();
                                                                lbs.Append("LB");
                                                                rch = new XSSFRichTextString(lbs.ToString());
                                                            }

                                                            if (rch != null)
                                                            {
                                                                // One rectangle shape per non-empty corner, each
                                                                // holding that corner's text with its tag on the
                                                                // last line.
                                                                foreach (var cornerSb in new[] { rts, rbs, lts, lbs })
                                                                {
                                                                    if (cornerSb.Length == 0)
                                                                        continue;
                                                                    var tempAnchor = bianxingYaliDui.CreateSimpleShape(bianxingYaliDuiMerge);
                                                                    tempAnchor.ShapeType = 5;
                                                                    tempAnchor.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                }
                                                            }
                                                            // Marks that the saved file needs the Spire styling
                                                            // pass.
                                                            shifouYouQuxian = true;
                                                            break;
                                                        default:
                                                            break;
                                                    }
                                                }
                                            }
                                        }
                                    }

                                }
                            }
                        }
                    }
                    // The names are copied to a list before removal, because RemoveName changes
                    // the collection being enumerated.
                    foreach (var nv in workbook.GetAllNames().ToList().Select(p => p.NameName))
                    {
                        workbook.RemoveName(nv);
                    }
                    // The 设置 and 标记说明 sheets are removed by looked-up index. The 数据 sheet's index
                    // is read again afterwards, since removals shift the indices.
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("设置"));
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("标记说明"));

                    workbook.SetActiveSheet(workbook.GetSheetIndex(xlWorkSheetData.SheetName));

                    // Output goes into a folder named after GongchengBianhao under
                    // OutExcelTanxingmoliangDirectory. The path is built by string concatenation,
                    // so that directory value must end with a separator.
                    string targetDirectory = OutExcelTanxingmoliangDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(targetDirectory))
                    {
                        Directory.CreateDirectory(targetDirectory);
                    }
                    int chongfuShu = 0;
                    string targetFile = targetDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    // Existing files are never overwritten; a counter is added instead, so if
                    // "X.xlsx" and "X(1).xlsx" exist, the file becomes "X(2).xlsx".
                    while (File.Exists(targetFile))
                    {
                        chongfuShu++;
                        targetFile = targetDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + chongfuShu + ").xlsx";
                    }

                    ShowProgress("正在生成文件", null, 90);
                    // The path was just confirmed not to exist, so OpenOrCreate creates a new file
                    // here.
                    using (var fs = new FileStream(targetFile, FileMode.OpenOrCreate))
                    {
                        workbook.Write(fs, true);
                        fs.Flush();
                        fs.Close();
                    }
                    ShowProgress("Excel文件已生成", 100, 90);

                    // Runs only when at least one chart was created. The file just written is
                    // reopened and later saved in place.
                    if (shifouYouQuxian)
                    {
                        ShowProgress("正在优化曲线", 0, 90);
                        var spireWorkbook = new Spire.Xls.Workbook();
                        spireWorkbook.LoadFromFile(targetFile);
                        var sheet = spireWorkbook.ActiveSheet;
                        Spire.Xls.Core.IFont quxianFont = null;
                        // The font of the CurveTextFont settings cell is used for every text box,
                        // with 宋体 8pt as the default.
                        if (ifont == null)
                        {
                            quxianFont = spireWorkbook.CreateFont(new System.Drawing.Font("宋体", 8f));
                        }
                        else
                        {
                            quxianFont = spireWorkbook.CreateFont(new System.Drawing.Font(ifont.FontName, Convert.ToSingle(ifont.FontHeightInPoints)));
                        }

                        // Goes over every rectangle shape on the active sheet, not only the corner
                        // boxes. Each one's font is set and its size is recomputed from the
                        // measured text.
                        for (int i = 0; i < sheet.RectangleShapes.Count; i++)
                        {
                            double bfb = (i + 1) * 100d / sheet.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", bfb, bfb * .05 + 90);
                            var shape = sheet.RectangleShapes[i];
                            // When transparent corner backgrounds are turned off, boxes get a
                            // white fill and a solid black border.
                            if (!biaotibianxingtouming)
                            {
                                shape.Fill.ForeColor = System.Drawing.Color.White;
                                shape.Line.DashStyle = Spire.Xls.ShapeDashLineStyleType.Solid;
                                shape.Line.ForeColor = System.Drawing.Color.Black;
                            }
                            shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, quxianFont);
                            shape.HtmlString = shape.HtmlString;
                            shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, quxianFont);
                            var size = MeasureRichText(shape.RichText);
                            // The size is derived from the measured text; for example, a measured
                            // width of 90 gives 22 + 90 × 130 / 90 = 152.
                            shape.Width = Convert.ToInt32(22d + size.X * 130d / 90d);
                            shape.Height = Convert.ToInt32(10d + size.Y * 130d / 90d);
                        }

                        for (int i = 0; i < sheet.Charts.Count; i++)
                        {
                            double bfb = (i + 1) * 100d / sheet.Charts.Count;
                            // Chart progress is mapped into the 95–100 range.
                            ShowProgress("正在优化曲线", bfb, bfb * .05 + 95);
                            var chart = sheet.Charts[i];
                            var jiaoluoShapes = new List<Spire.Xls.Core.IRectangleShape>();
                            // Boxes are matched to a chart by identical Left and Top, which holds
                            // because they share an anchor. The match must happen before the chart
                            // is moved below, or no box would match.
                            for (int j = 0; j < sheet.RectangleShapes.Count; j++)
                            {
                                if (sheet.RectangleShapes[j].Left == chart.Left && sheet.RectangleShapes[j].Top == chart.Top)
                                {
                                    jiaoluoShapes.Add(sheet.RectangleShapes[j]);
                                }
                            }
                            // Controlled by the "Curve@" 显示标题 option: either the title font is
                            // set, or the title is cleared.
                            if (biaotifengefu)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }
                            // The chart shrinks by 3 and shifts by 2, which pulls it inside its
                            // anchored area.
                            chart.Width = chart.Width - 3;
                            chart.Height = chart.Height - 3;
                            chart.Top = chart.Top + 2;
                            chart.Left = chart.Left + 2;
                            chart.ChartArea.Border.Color = System.Drawing.Color.Transparent;

                            // Axis limits are set only when the first series carries the curve
                            // prefix. The value axis maximum is the largest Bianxingliangs value
                            // rounded up to tenths (1.23 becomes 1.3), and the category maximum
                            // uses the same rounding as the fitted line.
                            var serieName = chart.Series.Count > 0 ? chart.Series[0].Name : null;
                            if (serieName != null && serieName.StartsWith("bianxingyali"))
                            {
                                double maxBianxing = tuyangShujus_XYS[i].Bianxingliangs.Cast<float>().Max();
                                maxBianxing = Math.Ceiling(maxBianxing * 10) / 10;
                                double maxYali = tuyangShujus_XYS[i].Yalis.Cast<float>().Max();
                                maxYali = Math.Ceiling(maxYali * 1.3 * 100) / 100;
                                chart.PrimaryValueAxis.MaxValue = maxBianxing;
                                chart.PrimaryValueAxis.MinValue = 0;
                                chart.PrimaryCategoryAxis.MaxValue = maxYali;
                                chart.PrimaryCategoryAxis.MinValue = 0;
                            }
                            chart.PrimaryValueAxis.NumberFormat = "0.00";

                            // Every series with the prefix, including the fitted line, becomes a
                            // smoothed scatter line: thin, solid, black and without markers.
                            for (int k = 0; k < chart.Series.Count; k++)
                            {
                                var mingcheng = chart.Series[k].Name;
                                if (mingcheng != null && mingcheng.StartsWith("bianxingyali"))
                                {
                                    var series = chart.Series[k];
                                    series.SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLineMarkers;
                                    series.DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                    series.DataPoints.DefaultPointFormat.MarkerStyle = Spire.Xls.ChartMarkerType.None;
                                    series.DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                    series.DataPoints.DefaultPointFormat.MarkerSize = 4;
                                    series.Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;
                                    series.Format.LineProperties.Color = System.Drawing.Color.Black;
                                    series.Format.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                }
                            }

                            // Controlled by the "Curve@" 网格线 option: light gray major gridlines on
                            // both axes, no tick marks, and minor gridlines only on a logarithmic
                            // value axis.
                            if (hengxiangfengefu)
                            {
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                chart.PrimaryValueAxis.HasMajorGridLines = true;

                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                chart.PrimaryCategoryAxis.HasMajorGridLines = true;

                                chart.PrimaryValueAxis.MajorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
                                chart.PrimaryValueAxis.MinorTickMark = Spire.Xls.TickMarkType.TickMarkNone;

                                chart.PrimaryCategoryAxis.MajorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MinorTickMark = Spire.Xls.TickMarkType.TickMarkNone;

                                if (chart.PrimaryValueAxis.IsLogScale)
                                {
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                    chart.PrimaryValueAxis.HasMinorGridLines = true;
                                }
                            }

                            foreach (var jiaoluoShape in jiaoluoShapes)
                            {
                                // The corner tag is read back from the box text, and a box with
                                // any other tag keeps position 0 on that axis.
                                string weizhi = GetEnd2Code(jiaoluoShape.RichText);
                                int left = 0;
                                int top = 0;
                                // Left corners sit 58 units inside the chart's left edge, and
                                // right corners sit 25 units in from the right edge after allowing
                                // for the box width.
                                if (weizhi == "LT" || weizhi == "LB")
                                {
                                    left = chart.Left + 58;
                                }
                                else if (weizhi == "RT" || weizhi == "RB")
                                {
                                    left = chart.Width + chart.Left - jiaoluoShape.Width - 25;
                                }
                                jiaoluoShape.Left = left;
                                int leftTmp = left;
                                // If the Left value read back is larger than the one requested,
                                // the request is lowered one unit at a time until the read-back
                                // value is no larger than the target.
                                while (jiaoluoShape.Left > left)
                                {
                                    leftTmp--;
                                    jiaoluoShape.Left = leftTmp;
                                }

                                // Top corners sit 14 units below the chart's top edge, and bottom
                                // corners sit 34 units above the bottom edge after allowing for
                                // the box height. The same step-down loop follows.
                                if (weizhi == "LT" || weizhi == "RT")
                                {
                                    top = chart.Top + 14;
                                }
                                else if (weizhi == "RB" || weizhi == "LB")
                                {
                                    top = chart.Height + chart.Top - jiaoluoShape.Height - 34;
                                }
                                jiaoluoShape.Top = top;
                                int topTmp = top;
                                while (jiaoluoShape.Top > top)
                                {
                                    topTmp--;
                                    jiaoluoShape.Top = topTmp;
                                }
                            }
                        }
                        // Saves back to targetFile, the path this method returns.
                        spireWorkbook.Save();
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    return targetFile;
                }

                else
                {
                    // Reached when the txt yielded no sample records, so there is nothing to lay
                    // out.
                    throw new Exception("数据库中没有和模板匹配的数据");
                }
            }
            // Returned only when one of the two input files is missing.
            return null;
        }

    }
}
