/*
 * Fills an Excel template with test records read from a binary text file, saves the result as a
 * new .xlsx file, and then, if any chart was drawn, restyles the charts in the saved file.
 * ToZhijianExcel parses a Zhijian_Txt_Gongcheng header and then every Zhijian_Txt_Tuyang record in
 * parallel tasks, and sorts the records. It reads the template's defined names with NPOI to find
 * the data cells and layout settings, copies the first page once for each further page, and writes
 * values and scatter charts into each record's slot. It then removes the names and helper sheets
 * and saves the file under a name not already taken. A second pass with Spire.Xls reopens that
 * file to style the charts, set axis limits and place the corner text boxes, while ShowProgress
 * reports progress through 0–30, 30–60, 60–90 and 90–100 bands.
 */
using Core;
using ExcelPrinter.BLL;
using ExcelPrinter.Model;
using ExcelPrinter.Model.Zhijian;
using ExcelPrinter.Tools;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Win32;
using NPOI.XSSF.UserModel;
using Spire.Xls;
using System.Collections.Generic;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.Streaming;
using System.Threading.Tasks;
using System.Reflection;
using NPOI.SS.UserModel;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        #region Generate Excel
        #region basic zhijian excel
        /// <summary>
        /// Returns the full path of the generated workbook, or null when FileTxtPath or
        /// FileExcelPath does not exist. It throws when the text file yields no records. The
        /// properties FileTxtPath, FileExcelPath and OutExcelZhijianDirectory must be set before
        /// the call. All work runs on the calling thread except record parsing, which is spread
        /// over tasks that finish before any workbook work starts.
        /// </summary>
        private String ToZhijianExcel()
        {
            // Code page used to decode text fields in the byte file; the same Encoding instance is
            // passed to the header parser and to every record parser.
            Encoding encode = Encoding.GetEncoding("GB2312");
            // Both inputs must be present; if either is missing, nothing is read and the method
            // falls through to return null.
            if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                // Set to true whenever a chart of either kind is drawn. After saving, it decides
                // whether the Spire.Xls styling pass runs.
                bool isDeleteOtherSheet = false;
                //Txt-zhijian-gongcheng
                List<byte> fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                // The whole file is loaded once into fileBytes, which is then only read: by the
                // header parser here and concurrently by every record task below.
                Zhijian_Txt_Gongcheng gc = ByteToModel.GetZhijian_Txt_Gongcheng(encode, fileBytes);
                //Txt-Excel-gongcheng-Version-1
                gc.Version = 1;
                // Byte offset of the first record; record n starts at indexP + n * dataLength.
                int indexP = 81;
                int dataLength = 0;
                // Only version 1 gives a record length. With any other version, dataLength would
                // stay 0 and the loop below would schedule no tasks.
                switch (gc.Version)
                {
                    case 1:
                        // Fixed size of one version 1 record in bytes. For example, record 3
                        // starts at 81 + 3 * 607 = 1902.
                        dataLength = 607;
                        break;
                    default:
                        break;
                }
                //txt-gongcheng-loadover
                ShowProgress("txt文件加载中...", 0, 0);
                // Holds one task per record so that completion can be counted for progress and
                // awaited in full before the workbook is touched.
                List<Task> taskList = new List<Task>();
                // Runs TuyangZongshu times. With a count of 0 no task is created, Txt_Tuyangs
                // stays empty, and the method ends by throwing the no-data exception.
                for (int i = 0; i < gc.TuyangZongshu; i++)
                {
                    switch (gc.Version)
                    {
                        case 1:
                            // The loop index is passed as the task's state argument instead of
                            // being captured. A lambda capturing i would share the one loop
                            // variable, so tasks starting late could all read its final value.
                            taskList.Add(Task.Factory.StartNew((index) =>
                            {
                                // Parses one record from its own slice of the shared byte list;
                                // the index is passed as well so the parser knows the record's
                                // position.
                                Zhijian_Txt_Tuyang tuyang = ByteToModel.GetZhijian_Txt_Tuyang_v1(encode, fileBytes, indexP + ((int)index * dataLength), (int)index);
                                // List<T> is not thread-safe, so concurrent Adds are serialized on
                                // the list itself. Records therefore arrive in completion order,
                                // not file order, which is why the list is sorted after all tasks
                                // end.
                                lock (gc.Txt_Tuyangs)
                                {
                                    gc.Txt_Tuyangs.Add(tuyang);
                                }
                            }, i));
                            break;
                        default:
                            break;
                    }
                }
                // Polls until every task has finished; a task that failed rethrows its exception
                // after the loop. Nothing below runs before all specimens are parsed.
                while (taskList.Exists(p => !p.IsCompleted))
                {
                    // Example: with 7 of 20 tasks done, progress = ceil(700 / 20) = 35. The
                    // counter is zero-padded to the width of the total, giving "07/20", and the
                    // overall value passed is 0.3 * 35 = 10.5, inside the 0–30 band.
                    int count = taskList.Count(p => p.IsCompleted);
                    int progress = Convert.ToInt32(Math.Ceiling((((double)count * 100) / taskList.Count)));
                    ShowProgress("txt加载中..." + count.ToString("D" + taskList.Count.ToString().Length) + "/" + taskList.Count, progress, 0.3 * progress);
                }
                // Task.WaitAll wraps failures in an AggregateException, which propagates out of
                // this method, so no output file is written when any record fails to parse.
                Task.WaitAll(taskList.ToArray());
                //txt-gongcheng-loadover
                //txt-Sort
                ShowProgress("txt文件加载中...", 100, 30);
                // Restores a stable order by each record's ShunxuIndex, compared by
                // StringNumberComparer in ascending direction. From here on, a record's position
                // in Txt_Tuyangs is the tuyangIndex used for slot placement, serial numbers and
                // charts.
                gc.Txt_Tuyangs.Sort(new StringNumberComparer<Zhijian_Txt_Tuyang>(p => p.ShunxuIndex, StringNumberComparer<Zhijian_Txt_Tuyang>.DirectionType.ASC));
                //txt-Sort

                //Excel-model-loadover
                ShowProgress("数据模板加载中...", null, 30);
                // Declared here and opened only when the output file is written, after all
                // workbook edits are done.
                FileStream fileStream = null;
                // The template is read through an in-memory copy of its bytes, so every edit below
                // changes only the in-memory workbook and never the template file on disk.
                XSSFWorkbook wb = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
                //遍历
                Dictionary<string, List<ICell>> cells = new Dictionary<string, List<ICell>>();
                // Keeps each data cell's original text, parallel to the lists in cells. The text
                // is captured before the cell is cleared; for curve cells it holds the corner-text
                // specification parsed later.
                Dictionary<string, List<string>> cellValues = new Dictionary<string, List<string>>();
                // Maps each name defined on the 设置 sheet to the first cell it refers to; these
                // cells hold the page layout and font settings.
                Dictionary<string, ICell> settings = new Dictionary<string, ICell>();
                for (int i = 0; i < wb.NumberOfNames; i++)
                {
                    IName name = wb.GetNameAt(i);
                    // If reading SheetName throws, the name keeps this default and is treated as
                    // belonging to the data sheet.
                    string _name = "数据";
                    try
                    {
                        _name = name.SheetName;
                    }
                    catch
                    {
                    }
                    // Names on any other sheet are ignored entirely.
                    if (_name == "数据" || _name == "设置")
                    {
                        List<ICell> _cells = new List<ICell>();
                        List<string> _cellValues = new List<string>();
                        // A name may refer to several cells separated by commas, each becoming one
                        // entry. For example, a formula naming B3 and F3 on the data sheet yields
                        // two cells in that order.
                        string[] formulas = name.RefersToFormula.Split(',');
                        for (int j = 0; j < formulas.Length; j++)
                        {
                            CellReference cellFormula = new CellReference(formulas[j]);
                            // The referenced row and cell must exist in the template, because NPOI
                            // returns null for rows or cells that were never created and the
                            // result is used at once.
                            ICell value = wb.GetSheet(cellFormula.SheetName).GetRow(cellFormula.Row).GetCell(cellFormula.Col);
                            _cells.Add(value);
                            // The text is saved before the cell is cleared on the next step, so
                            // the template's placeholder or spec text stays available through
                            // cellValues.
                            _cellValues.Add(value.ToString());
                            if (_name == "数据")
                            {
                                // Data cells are emptied so that page 0, which is copied to make
                                // every other page, carries no template text into record slots
                                // that get no value.
                                value.SetCellValue("");
                            }
                        }
                        if (_name == "数据")
                        {
                            // Dictionary.Add throws ArgumentException if two data names share the
                            // same NameName.
                            cells.Add(name.NameName, _cells);
                            cellValues.Add(name.NameName, _cellValues);
                        }
                        else if (_name == "设置")
                        {
                            // Only the first referenced cell of a setting name is kept; any
                            // further cells are read but not used.
                            settings.Add(name.NameName, _cells[0]);
                        }
                    }
                }
                // The template page to be repeated is the first oneLageDataRowNumber rows of this
                // sheet.
                XSSFSheet dataSheet = wb.GetSheet("数据") as XSSFSheet;

                // With no records parsed, the whole fill and save is skipped and the method throws
                // the no-data exception at its end.
                if (gc.Txt_Tuyangs.Count > 0)
                {
                    // Layout values default to 0 when the matching setting name is absent.
                    // DataNumberOfHorizontal and DataNumberOfVertical must both be positive: with
                    // either at 0, the page-count division yields infinity and Convert.ToInt32
                    // throws OverflowException.
                    int lineNumberHeader = 0;
                    int lineNumberData = 0;
                    int lineNumberFooter = 0;
                    int dataNumberOfHorizontal = 0;
                    int dataNumberOfVertical = 0;
                    int dataSpaceHorizontal = 0;
                    int dataSpaceVertical = 0;
                    // Stays null without a CurveTextFont setting, in which case the Spire pass
                    // falls back to an 8 point font.
                    IFont font = null;
                    // These three flags are shared by all charts. Every Curve line in any chart's
                    // spec overwrites them, so the last one read wins for the whole sheet.
                    bool isCurveShowTitle = true;
                    bool isCurveShowGridLine = true;
                    bool isCurveBackdrop = true;
                    // Only the value "Z" changes how records fill a page's slots; any other text
                    // keeps the default order.
                    string dataPlaceDirection = "";
                    foreach (string key in settings.Keys)
                    {
                        ICell _cell = settings[key];
                        // Setting names are matched exactly; names not listed here are ignored.
                        switch (key)
                        {
                            case "LineNumberHeader":
                                lineNumberHeader = Convert.ToInt32(_cell.NumericCellValue);
                                break;
                            case "DataAreaRowNumber":
                                lineNumberData = Convert.ToInt32(_cell.NumericCellValue);
                                break;
                            case "LineNumberFooter":
                                lineNumberFooter = Convert.ToInt32(_cell.NumericCellValue);
                                break;
                            case "DataNumberOfHorizontal":
                                dataNumberOfHorizontal = Convert.ToInt32(_cell.NumericCellValue);
                                break;
                            case "DataNumberOfVertical":
                                dataNumberOfVertical = Convert.ToInt32(_cell.NumericCellValue);
                                break;
                            case "DataPlaceDirection":
                                dataPlaceDirection = _cell.StringCellValue;
                                break;
                            case "DataSpaceHorizontal":
                                dataSpaceHorizontal = Convert.ToInt32(_cell.NumericCellValue);
                                break;
                            case "DataSpaceVertical":
                                dataSpaceVertical = Convert.ToInt32(_cell.NumericCellValue);
                                break;
                            case "CurveTextFont":
                                // Only the font's name and point height are used later, to build
                                // the Spire font for the corner text boxes.
                                font = _cell.CellStyle.GetFont(wb);
                                break;
                            default:
                                break;
                        }
                    }
                    // Rows in one page. Example: header 5, data 30, footer 3 gives 38 rows, so
                    // page p starts at row 38 * p.
                    int oneLageDataRowNumber = lineNumberHeader + lineNumberData + lineNumberFooter;//每页总行数   
                    // Pages needed for all records. Example: 13 records with 2 across and 3 down
                    // per page gives ceil(13 / 6) = 3 pages.
                    int lageDataCount = Convert.ToInt32(Math.Ceiling(((double)gc.Txt_Tuyangs.Count) / (dataNumberOfHorizontal * dataNumberOfVertical)));//数据表总数量   
                    //统一格式初始化
                    foreach (string key in cells.Keys)
                    {
                        // Project-level fields are written only into cells outside the data band,
                        // that is rows before lineNumberHeader or from lineNumberHeader +
                        // lineNumberData on. This runs before page 0 is copied, so every page
                        // inherits these values. Example: with header 5 and data 30, rows 0–4 and
                        // 35 onward get the value.
                        switch (key)
                        {
                            case "GongchengBianhao":
                            case "ShiyanRiqi":
                            case "Caozuozhe":
                            case "Shidu":
                            case "Wendu":
                                // The name must match a property of the header object; otherwise
                                // GetProperty returns null and GetValue throws
                                // NullReferenceException. A value that is neither string nor
                                // DateTime leaves the cleared cell empty.
                                object obj = gc.GetType().GetProperty(key).GetValue(gc, null);
                                if (obj is string value)
                                {
                                    foreach (ICell _cell in cells[key])
                                    {
                                        if (_cell.RowIndex < lineNumberHeader || _cell.RowIndex >= lineNumberHeader + lineNumberData)
                                        {
                                            _cell.SetCellValue(value);
                                        }
                                    }
                                }
                                else if (obj is DateTime)
                                {
                                    DateTime value1 = (DateTime)obj;
                                    foreach (ICell _cell in cells[key])
                                    {
                                        if (_cell.RowIndex < lineNumberHeader || _cell.RowIndex >= lineNumberHeader + lineNumberData)
                                        {
                                            _cell.SetCellValue(value1);
                                        }
                                    }
                                }
                                break;
                            // Every header or footer cell named Now receives the time of
                            // generation.
                            case "Now":
                                foreach (ICell _cell in cells[key])
                                {
                                    if (_cell.RowIndex < lineNumberHeader || _cell.RowIndex >= lineNumberHeader + lineNumberData)
                                    {
                                        _cell.SetCellValue(DateTime.Now);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }

                    // Page 0 stays in place as the template; each further page p gets a row-by-row
                    // copy. Example: with 38 rows per page, template row 2 is copied to row 38 + 2
                    // = 40 for p = 1. With a single page this loop does not run.
                    for (int p = 1; p < lageDataCount; p++)//首表为模板，所以循环从1开始
                    {
                        for (int i = 0; i < oneLageDataRowNumber; i++)
                        {
                            //write---process
                            int progress = Convert.ToInt32(Math.Ceiling((((double)(p * oneLageDataRowNumber + i)) * 100 / (lageDataCount * oneLageDataRowNumber))));
                            // Example: with 3 pages of 38 rows, p = 1 and i = 0 give ceil(3800 /
                            // 114) = 34. The overall value is 0.3 * 34 + 30 = 40.2, inside the
                            // 30–60 band.
                            ShowProgress("正在创建数据表格,第" + (p + 1).ToString("D" + lageDataCount.ToString().Length) + "页,共" + lageDataCount + "页", progress, 0.3 * progress + 30);
                            //write---process
                            ExcelHelper.CopyRow(wb, dataSheet, i, p * oneLageDataRowNumber + i);
                        }

                        // MergeRowCell is called for each row of page p only after all of that
                        // page's rows have been copied by the loop above.
                        for (int i = 0; i < oneLageDataRowNumber; i++)
                        {
                            ExcelHelper.MergeRowCell(wb, dataSheet, i, p * oneLageDataRowNumber + i);
                        }
                    }
                    // A snapshot of the keys, so that IndexOf gives each key's position for the
                    // progress calculation.
                    List<string> keys = cells.Keys.ToList();

                    // Collects the record behind each drawn chart, in drawing order. The Spire
                    // pass pairs chart i with tys[i] to set its axis limits.
                    List<Zhijian_Txt_Tuyang> tys = new List<Zhijian_Txt_Tuyang>();
                    foreach (string key in keys)
                    {
                        // The switch has only a default case, so every data name takes the same
                        // path and the per-key filter further in decides what is written.
                        switch (key)
                        {
                            default:
                                //write---process
                                int progress = Convert.ToInt32(Math.Ceiling((((double)(keys.IndexOf(key) + 1)) * 100 / keys.Count)));
                                // Example: the 3rd of 12 keys gives ceil(300 / 12) = 25, and the
                                // overall value is 0.3 * 25 + 60 = 67.5.
                                ShowProgress("正在写入数据", progress, 0.3 * progress + 60);
                                //write---process
                                for (int p = 0; p < lageDataCount; p++)
                                {
                                    for (int h = 0; h < dataNumberOfHorizontal; h++)
                                    {
                                        for (int v = 0; v < dataNumberOfVertical; v++)
                                        {
                                            // By default, slots fill down each column before
                                            // moving across. Example: with 2 across and 3 down,
                                            // slot h = 1, v = 0 on page 0 holds record 3.
                                            int tuyangIndex = p * dataNumberOfHorizontal * dataNumberOfVertical +
                                                                  h * dataNumberOfVertical +
                                                                  v;
                                            // With "Z", slots fill across each row before moving
                                            // down. The same slot h = 1, v = 0 then holds record
                                            // 1.
                                            if (dataPlaceDirection == "Z")
                                            {
                                                tuyangIndex = p * dataNumberOfHorizontal * dataNumberOfVertical +
                                                                  v * dataNumberOfHorizontal +
                                                                  h;
                                            }
                                            // Slots past the last record, as on a partly filled
                                            // last page, are left empty.
                                            if (tuyangIndex < gc.TuyangZongshu)
                                            {
                                                foreach (ICell _cell in cells[key])
                                                {
                                                    // Only template cells inside the data band are
                                                    // repeated per slot; header and footer cells were
                                                    // already filled once.
                                                    if (_cell.RowIndex >= lineNumberHeader && _cell.RowIndex < lineNumberHeader + lineNumberData)
                                                    {
                                                        // Only the listed names are written per record;
                                                        // continue moves on to the next template cell for
                                                        // any other name.
                                                        switch (key)
                                                        {
                                                            case "Xuhao":
                                                            case "PageNo":
                                                            case "GongchengBianhao":
                                                            case "TuyangBianhao":
                                                            case "Shidu":
                                                            case "Wendu":
                                                            case "ShiyanFangfa":
                                                            case "CurveJianyingliWeiyi":
                                                            case "CurveKangjianQiangduChuizhiYali":
                                                                break;
                                                            default:
                                                                continue;
                                                        }
                                                        // Example: page 1 with 38 rows per page, template
                                                        // row 7, DataSpaceVertical 10 and v = 2 gives row 38
                                                        // + 7 + 20 = 65. Template column 2 with
                                                        // DataSpaceHorizontal 6 and h = 1 gives column 8.
                                                        // The target row and cell must exist after copying,
                                                        // because GetRow and GetCell return null otherwise.
                                                        int rowIndex = oneLageDataRowNumber * p + _cell.RowIndex + dataSpaceVertical * v;
                                                        int colIndex = _cell.ColumnIndex + dataSpaceHorizontal * h;
                                                        ICell cell = dataSheet.GetRow(rowIndex).GetCell(colIndex);
                                                        // The sorted position of the record is its slot
                                                        // index.
                                                        Zhijian_Txt_Tuyang ty = gc.Txt_Tuyangs[tuyangIndex];
                                                        switch (key)
                                                        {
                                                            case "Xuhao":
                                                                // One-based serial number across all pages, so
                                                                // record 0 shows 1.
                                                                cell.SetCellValue(tuyangIndex + 1);
                                                                break;
                                                            case "PageNo":
                                                                // One-based page number.
                                                                cell.SetCellValue(p + 1);
                                                                break;
                                                            case "GongchengBianhao":
                                                            case "TuyangBianhao":
                                                            case "Shidu":
                                                            case "Wendu":
                                                                // A name with no matching property on the record is
                                                                // skipped. Single values are written only when above
                                                                // 0, so a zero or negative reading leaves the cell
                                                                // blank. Strings are written as they are, and any
                                                                // other type writes nothing.
                                                                PropertyInfo property = ty.GetType().GetProperty(key);
                                                                if (property != null)
                                                                {
                                                                    object value = property.GetValue(ty, null);
                                                                    if (value is Single value1)
                                                                    {
                                                                        if (value1 > 0)
                                                                        {
                                                                            cell.SetCellValue(value1);
                                                                        }
                                                                    }
                                                                    else if (value is string value2)
                                                                    {
                                                                        cell.SetCellValue(value2);
                                                                    }
                                                                }
                                                                break;
                                                            case "ShiyanFangfa":
                                                                // Written as text through ToString, whatever the
                                                                // property's type.
                                                                cell.SetCellValue(ty.ShiyanFangfa.ToString());
                                                                break;
                                                            case "CurveJianyingliWeiyi":
                                                                XSSFDrawing draw = dataSheet.CreateDrawingPatriarch() as XSSFDrawing;
                                                                // The chart and its corner text boxes are all
                                                                // created on this one anchor, so they share a
                                                                // top-left position. The Spire pass relies on that
                                                                // shared position to find each chart's boxes.
                                                                XSSFClientAnchor anchor = GetMergedCellAnchor(dataSheet, draw, cell) as XSSFClientAnchor;
                                                                XSSFChart chart = draw.CreateChart(anchor) as XSSFChart;
                                                                chart.SetTitle("剪应力与剪切位移关系曲线");
                                                                IScatterChartData<double, double> ChartData = chart.ChartDataFactory.CreateScatterChartData<double, double>();
                                                                //创建X轴                  
                                                                IValueAxis bottomAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                                bottomAxis.IsVisible = true;
                                                                //创建Y轴
                                                                IValueAxis leftAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                                // AutoZero lets the vertical axis cross the
                                                                // horizontal one at zero.
                                                                leftAxis.Crosses = AxisCrosses.AutoZero;
                                                                leftAxis.IsVisible = true;
                                                                // Each row i of the two-dimensional arrays becomes
                                                                // one curve starting at the origin. Points are read
                                                                // along j until a displacement of exactly 0 ends the
                                                                // curve. Example: a row of displacements 0.5, 1.2, 0
                                                                // gives points (0,0), (0.5, y1) and (1.2, y2).
                                                                for (int i = 0; i < ty.Jianyinglis.GetLength(0); i++)
                                                                {
                                                                    List<double> xxs = new List<double>() { 0 };
                                                                    List<double> yys = new List<double>() { 0 };
                                                                    for (int j = 0; j < ty.Jianyinglis.GetLength(1); j++)
                                                                    {
                                                                        if (ty.JianqieWeiyis[i, j] == 0f)
                                                                        {
                                                                            break;
                                                                        }
                                                                        xxs.Add(ty.JianqieWeiyis[i, j]);
                                                                        yys.Add(ty.Jianyinglis[i, j]);
                                                                    }
                                                                    // A row whose first displacement is 0 has only the
                                                                    // origin and adds no series.
                                                                    if (xxs.Count > 1)
                                                                    {
                                                                        IChartDataSource<double> xs = DataSources.FromArray(xxs.ToArray());
                                                                        IChartDataSource<double> ys = DataSources.FromArray(yys.ToArray());
                                                                        // The "jianyingliweiyi" prefix on series names is
                                                                        // what the Spire pass uses to recognise this chart
                                                                        // kind and choose its axis limits and line style.
                                                                        ChartData.AddSeries(xs, ys).SetTitle("jianyingliweiyi" + (i + 1));
                                                                    }
                                                                }
                                                                // Added once per chart, however many curves it has,
                                                                // to keep tys aligned with chart order.
                                                                tys.Add(ty);
                                                                chart.Plot(ChartData, bottomAxis, leftAxis);
                                                                // The spec text is the original text of this same
                                                                // template cell, found by its position in
                                                                // cells[key], which matches the order of
                                                                // cellValues[key]. Each line has the form
                                                                // TAG@text,param,… and every line must contain '@',
                                                                // or lineParts[1] is out of range.
                                                                string limitValue = cellValues[key][cells[key].IndexOf(_cell)];
                                                                string[] limitedLines = limitValue.Split('\n');
                                                                StringBuilder rt = new StringBuilder();
                                                                StringBuilder rb = new StringBuilder();
                                                                StringBuilder lt = new StringBuilder();
                                                                StringBuilder lb = new StringBuilder();
                                                                StringBuilder current = null;
                                                                foreach (string limitedLine in limitedLines)
                                                                {
                                                                    string[] lineParts = limitedLine.Split('@');
                                                                    // The first comma part is the label text. Any
                                                                    // further parts are parameter specs of up to three
                                                                    // '$'-separated fields.
                                                                    string[] lineValue = lineParts[1].Split(',');
                                                                    // RT, RB, LT and LB select the corner that following
                                                                    // text goes to. A line with any other tag leaves the
                                                                    // current corner unchanged, so its text is appended
                                                                    // to the corner chosen by the previous line.
                                                                    switch (lineParts[0])
                                                                    {
                                                                        case "RT":
                                                                            current = rt;
                                                                            break;
                                                                        case "RB":
                                                                            current = rb;
                                                                            break;
                                                                        case "LT":
                                                                            current = lt;
                                                                            break;
                                                                        case "LB":
                                                                            current = lb;
                                                                            break;
                                                                        // Curve lines set the shared display flags as
                                                                        // option:value and contribute no text.
                                                                        case "Curve":
                                                                            current = null;
                                                                            string[] buttomText = lineParts[1].Split(':');
                                                                            switch (buttomText[0])
                                                                            {
                                                                                case "显示标题":
                                                                                    // Only the value "1" turns an option on; any other
                                                                                    // value turns it off.
                                                                                    isCurveShowTitle = buttomText[1] == "1";
                                                                                    break;
                                                                                case "角落数据背景透明":
                                                                                    isCurveBackdrop = buttomText[1] == "1";
                                                                                    break;
                                                                                case "网格线":
                                                                                    isCurveShowGridLine = buttomText[1] == "1";
                                                                                    break;
                                                                                default:
                                                                                    break;
                                                                            }
                                                                            break;
                                                                        default:
                                                                            break;
                                                                    }

                                                                    if (current != null)
                                                                    {
                                                                        // Successive entries of the same corner are
                                                                        // separated by line breaks.
                                                                        if (current.Length > 0)
                                                                        {
                                                                            current.AppendLine();
                                                                        }
                                                                        string lineItemText = lineValue[0];
                                                                        // Example: the parts "label,A$B$C,D" give label text
                                                                        // "label", psms [A, D], pbhs [B, ""] and pzhs [C,
                                                                        // ""]. GetItemDataString receives these with the
                                                                        // record. A line without parameters appends its
                                                                        // label text unchanged.
                                                                        if (lineValue.Length > 1)
                                                                        {
                                                                            List<string> psms = new List<string>();
                                                                            List<string> pbhs = new List<string>();
                                                                            List<string> pzhs = new List<string>();
                                                                            for (int c = 1; c < lineValue.Length; c++)
                                                                            {
                                                                                string value12 = "";
                                                                                string value22 = "";
                                                                                string[] item = lineValue[c].Split('$');
                                                                                string value0 = item[0];
                                                                                if (item.Length > 1)
                                                                                {
                                                                                    value12 = item[1];
                                                                                }
                                                                                if (item.Length > 2)
                                                                                {
                                                                                    value22 = item[2];
                                                                                }
                                                                                psms.Add(value0);
                                                                                pbhs.Add(value12);
                                                                                pzhs.Add(value22);
                                                                            }
                                                                            current.Append(GetItemDataString(ty,
                                                                                                                lineItemText,
                                                                                                                psms,
                                                                                                                pbhs,
                                                                                                                pzhs));
                                                                        }
                                                                        else
                                                                        {
                                                                            current.Append(lineItemText);
                                                                        }
                                                                    }
                                                                }

                                                                // Each non-empty corner gets a last line holding its
                                                                // own tag. GetEnd2Code reads this tag back from the
                                                                // box text in the Spire pass to decide where the box
                                                                // goes. xrt itself is only checked for null.
                                                                XSSFRichTextString xrt = null;
                                                                if (rt.Length > 0)
                                                                {
                                                                    rt.AppendLine();
                                                                    rt.Append("RT");
                                                                    xrt = new XSSFRichTextString(rt.ToString());
                                                                }
                                                                if (rb.Length > 0)
                                                                {
                                                                    rb.AppendLine();
                                                                    rb.Append("RB");
                                                                    xrt = new XSSFRichTextString(rb.ToString());
                                                                }
                                                                if (lt.Length > 0)
                                                                {
                                                                    lt.AppendLine();
                                                                    lt.Append("LT");
                                                                    xrt = new XSSFRichTextString(lt.ToString());
                                                                }
                                                                if (lb.Length > 0)
                                                                {
                                                                    lb.AppendLine();
                                                                    lb.Append("LB");
                                                                    xrt = new XSSFRichTextString(lb.ToString());
                                                                }

                                                                // Boxes are created only when at least one corner
                                                                // has text.
                                                                if (xrt != null)
                                                                {
                                                                    // One box is made per non-empty corner, all on the
                                                                    // chart's anchor, with ShapeType 5. The Spire pass
                                                                    // later reads these shapes through RectangleShapes.
                                                                    foreach (var cornerSb in new[] { rt, rb, lt, lb })
                                                                    {
                                                                        if (cornerSb.Length == 0)
                                                                            continue;
                                                                        XSSFSimpleShape xShapecd = draw.CreateSimpleShape(anchor);
                                                                        xShapecd.ShapeType = 5;
                                                                        xShapecd.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                    }
                                                                }
                                                                // Marks that the Spire chart pass is needed.
                                                                isDeleteOtherSheet = true;
                                                                break;
                                                            case "CurveKangjianQiangduChuizhiYali":
                                                                XSSFDrawing draw1 = dataSheet.CreateDrawingPatriarch() as XSSFDrawing;
                                                                XSSFClientAnchor anchor1 = GetMergedCellAnchor(dataSheet, draw1, cell) as XSSFClientAnchor;
                                                                XSSFChart chart1 = draw1.CreateChart(anchor1) as XSSFChart;
                                                                chart1.SetTitle("抗剪强度与垂直压力关系曲线");
                                                                IScatterChartData<double, double> ChartData1 = chart1.ChartDataFactory.CreateScatterChartData<double, double>();
                                                                //创建X轴                  
                                                                IValueAxis bottomAxis1 = chart1.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                                bottomAxis1.IsVisible = true;
                                                                //创建Y轴
                                                                IValueAxis leftAxis1 = chart1.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                                leftAxis1.Crosses = AxisCrosses.AutoZero;
                                                                leftAxis1.IsVisible = true;
                                                                // Each pressure and strength pair with both values
                                                                // positive becomes its own one-point series, so each
                                                                // shows as a separate marker. Pairs with a zero or
                                                                // negative value are left out.
                                                                for (int i = 0; i < ty.ChuizhiYalis.Length; i++)
                                                                {
                                                                    List<double> xxs = new List<double>();
                                                                    List<double> yys = new List<double>();
                                                                    if (ty.ChuizhiYalis[i] > 0 && ty.Qiangdus[i] > 0)
                                                                    {
                                                                        xxs.Add(ty.ChuizhiYalis[i]);
                                                                        yys.Add(ty.Qiangdus[i]);
                                                                        IChartDataSource<double> xs = DataSources.FromArray(xxs.ToArray());
                                                                        IChartDataSource<double> ys = DataSources.FromArray(yys.ToArray());
                                                                        ChartData1.AddSeries(xs, ys).SetTitle("kangjianqianduchuizhiyali" + (i + 1));
                                                                    }
                                                                }
                                                                // Adds a straight line from (0, Nianjuli) to (max
                                                                // pressure, tan(Mocajiao in degrees) * max pressure
                                                                // + Nianjuli). Example: Nianjuli 20, Mocajiao 30 and
                                                                // maximum pressure 400 give tan 30° ≈ 0.5774 and an
                                                                // end point of about (400, 250.9).
                                                                List<double> xxs1 = new List<double>() { 0 };
                                                                List<double> yys1 = new List<double>() { ty.Nianjuli };
                                                                // Enumerable.Max throws InvalidOperationException on
                                                                // an empty array, so ChuizhiYalis must hold at least
                                                                // one value.
                                                                double maxChuizhi = ty.ChuizhiYalis.Max();
                                                                double kValue = Math.Tan(ty.Mocajiao * Math.PI / 180d);
                                                                double jValue = ty.Nianjuli;
                                                                xxs1.Add(maxChuizhi);
                                                                yys1.Add(kValue * maxChuizhi + jValue);
                                                                IChartDataSource<double> xs1 = DataSources.FromArray(xxs1.ToArray());
                                                                IChartDataSource<double> ys1 = DataSources.FromArray(yys1.ToArray());
                                                                // The "_fuzhu" name shares the point series' prefix.
                                                                // The Spire pass therefore tests for the longer name
                                                                // first to give this line its own style.
                                                                ChartData1.AddSeries(xs1, ys1).SetTitle("kangjianqianduchuizhiyali_fuzhu");

                                                                tys.Add(ty);
                                                                chart1.Plot(ChartData1, bottomAxis1, leftAxis1);
                                                                // The corner spec is parsed exactly as for the
                                                                // displacement chart. Its Curve lines overwrite the
                                                                // same shared flags.
                                                                string limitValueJ = cellValues[key][cells[key].IndexOf(_cell)];
                                                                string[] limitedLinesJ = limitValueJ.Split('\n');
                                                                StringBuilder rtJ = new StringBuilder();
                                                                StringBuilder rbJ = new StringBuilder();
                                                                StringBuilder ltJ = new StringBuilder();
                                                                StringBuilder lbJ = new StringBuilder();
                                                                StringBuilder currentJ = null;
                                                                foreach (string limitedLine in limitedLinesJ)
                                                                {
                                                                    string[] lineParts = limitedLine.Split('@');
                                                                    string[] lineValue = lineParts[1].Split(',');
                                                                    switch (lineParts[0])
                                                                    {
                                                                        case "RT":
                                                                            currentJ = rtJ;
                                                                            break;
                                                                        case "RB":
                                                                            currentJ = rbJ;
                                                                            break;
                                                                        case "LT":
                                                                            currentJ = ltJ;
                                                                            break;
                                                                        case "LB":
                                                                            currentJ = lbJ;
                                                                            break;
                                                                        case "Curve":
                                                                            currentJ = null;
                                                                            string[] buttomText = lineParts[1].Split(':');
                                                                            switch (buttomText[0])
                                                                            {
                                                                                case "显示标题":
                                                                                    isCurveShowTitle = buttomText[1] == "1";
                                                                                    break;
                                                                                case "角落数据背景透明":
                                                                                    isCurveBackdrop = buttomText[1] == "1";
                                                                                    break;
                                                                                case "网格线":
                                                                                    isCurveShowGridLine = buttomText[1] == "1";
                                                                                    break;
                                                                                default:
                                                                                    break;
                                                                            }
                                                                            break;
                                                                        default:
                                                                            break;
                                                                    }

                                                                    if (currentJ != null)
                                                                    {
                                                                        if (currentJ.Length > 0)
                                                                        {
                                                                            currentJ.AppendLine();
                                                                        }
                                                                        string lineItemText = lineValue[0];
                                                                        if (lineValue.Length > 1)
                                                                        {
                                                                            List<string> psms = new List<string>();
                                                                            List<string> pbhs = new List<string>();
                                                                            List<string> pzhs = new List<string>();
                                                                            for (int c = 1; c < lineValue.Length; c++)
                                                                            {
                                                                                string value12 = "";
                                                                                string value22 = "";
                                                                                string[] item = lineValue[c].Split('$');
                                                                                string value0 = item[0];
                                                                                if (item.Length > 1)
                                                                                {
                                                                                    value12 = item[1];
                                                                                }
                                                                                if (item.Length > 2)
                                                                                {
                                                                                    value22 = item[2];
                                                                                }
                                                                                psms.Add(value0);
                                                                                pbhs.Add(value12);
                                                                                pzhs.Add(value22);
                                                                            }
                                                                            currentJ.Append(GetItemDataString(ty,
                                                                                                                lineItemText,
                                                                                                                psms,
                                                                                                                pbhs,
                                                                                                                pzhs));
                                                                        }
                                                                        else
                                                                        {
                                                                            currentJ.Append(lineItemText);
                                                                        }
                                                                    }
                                                                }

                                                                // Each non-empty corner again ends with its own tag
                                                                // line, for GetEnd2Code to read when positioning the
                                                                // boxes.
                                                                XSSFRichTextString xrtJ = null;
                                                                if (rtJ.Length > 0)
                                                                {
                                                                    rtJ.AppendLine();
                                                                    rtJ.Append("RT");
                                                                    xrtJ = new XSSFRichTextString(rtJ.ToString());
                                                                }
                                                                if (rbJ.Length > 0)
                                                                {
                                                                    rbJ.AppendLine();
                                                                    rbJ.Append("RB");
                                                                    xrtJ = new XSSFRichTextString(rbJ.ToString());
                                                                }
                                                                if (ltJ.Length > 0)
                                                                {
                                                                    ltJ.AppendLine();
                                                                    ltJ.Append("LT");
                                                                    xrtJ = new XSSFRichTextString(ltJ.ToString());
                                                                }
                                                                if (lbJ.Length > 0)
                                                                {
                                                                    lbJ.AppendLine();
                                                                    lbJ.Append("LB");
                                                                    xrtJ = new XSSFRichTextString(lbJ.ToString());
                                                                }

                                                                if (xrtJ != null)
                                                                {
                                                                    foreach (var cornerSb in new[] { rtJ, rbJ, ltJ, lbJ })
                                                                    {
                                                                        if (cornerSb.Length == 0)
                                                                            continue;
                                                                        // One box per non-empty corner on this chart's
                                                                        // anchor, so the boxes share the chart's top-left
                                                                        // position.
                                                                        XSSFSimpleShape xShapecd = draw1.CreateSimpleShape(anchor1);
                                                                        xShapecd.ShapeType = 5;
                                                                        xShapecd.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                    }
                                                                }
                                                                isDeleteOtherSheet = true;
                                                                break;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                break;
                        }
                    }
                    // All defined names are removed once filling is done. The names are copied to
                    // a list first, so the workbook's name collection is not enumerated while
                    // names are being deleted from it.
                    IList<IName> iNames = wb.GetAllNames();
                    foreach (string key in iNames.Select(p => p.NameName).ToList())
                    {
                        wb.RemoveName(key);
                    }
                    // The settings sheet and the other helper sheet are dropped from the output.
                    // Each index is looked up just before its removal, because removing a sheet
                    // shifts the indices of the sheets after it.
                    wb.RemoveSheetAt(wb.GetSheetIndex("设置"));
                    wb.RemoveSheetAt(wb.GetSheetIndex("标记说明"));
                    // The data sheet is looked up by name after the removals, because its index
                    // may have changed. The Spire pass works on the active sheet, so this choice
                    // decides which sheet it styles.
                    wb.SetActiveSheet(wb.GetSheetIndex(dataSheet.SheetName));

                    // OutExcelZhijianDirectory is joined by plain concatenation, so it must end
                    // with a path separator. A subfolder named after the project is created if it
                    // is missing.
                    string outDirectory = OutExcelZhijianDirectory + CommonTools.GetTargetFileName(gc.GongchengBianhao) + "\\";
                    if (!Directory.Exists(outDirectory))
                    {
                        Directory.CreateDirectory(outDirectory);
                    }
                    // Avoids overwriting earlier output by trying X.xlsx, then X(1).xlsx,
                    // X(2).xlsx and so on until a free name is found.
                    int repCount = 0;
                    string outPath = outDirectory + CommonTools.GetTargetFileName(gc.GongchengBianhao) + ".xlsx";
                    while (File.Exists(outPath))
                    {
                        repCount++;
                        outPath = outDirectory + CommonTools.GetTargetFileName(gc.GongchengBianhao) + "(" + repCount + ").xlsx";
                    }
                    // From here on, outDirectory holds the full file path; this is the path that
                    // is written, reloaded by Spire and returned.
                    outDirectory = outPath;
                    ShowProgress("正在生成文件", null, 90);
                    // The path was just found to be unused, so OpenOrCreate creates a new file.
                    // Write is told to leave the stream open, which is why it is flushed and
                    // closed explicitly.
                    fileStream = new FileStream(outDirectory, FileMode.OpenOrCreate);
                    wb.Write(fileStream, true);
                    fileStream.Flush();
                    fileStream.Close();
                    ShowProgress("Excel文件已生成", 100, 90);

                    // The styling pass runs only when at least one chart was drawn. Otherwise
                    // progress is completed directly and the NPOI output is final.
                    if (isDeleteOtherSheet)
                    {
                        ShowProgress("正在优化曲线", 0, 90);
                        // The saved file is reloaded with Spire.Xls. Spire works on the file on
                        // disk, not on the NPOI workbook in memory.
                        Workbook workbook = new Workbook();
                        workbook.LoadFromFile(outDirectory);
                        Worksheet sheetError = workbook.ActiveSheet;
                        Spire.Xls.Core.IFont fontd = null;
                        // The fallback is 宋体 at 8 points; otherwise the CurveTextFont family and
                        // point height are used.
                        if (font == null)
                        {
                            fontd = workbook.CreateFont(new System.Drawing.Font("宋体", 8F));
                        }
                        else
                        {
                            fontd = workbook.CreateFont(new System.Drawing.Font(font.FontName, Convert.ToSingle(font.FontHeightInPoints)));
                        }
                        // Each corner box gets the chosen font over its whole text. The font is
                        // set, HtmlString is reassigned, and the font is set again. Unless
                        // transparent backgrounds were requested, the box gets a white fill and a
                        // solid black border. Its size then follows from the measured text: X = 90
                        // gives width 22 + 130 = 152, and Y = 45 gives height 10 + 65 = 75.
                        for (int i = 0; i < sheetError.RectangleShapes.Count; i++)
                        {
                            // Boxes take the 90–95 band of overall progress.
                            double progress = (((double)(i + 1)) * 100) / sheetError.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", progress, 0.05 * progress + 90);
                            var shape = sheetError.RectangleShapes[i];
                            if (!isCurveBackdrop)
                            {
                                shape.Fill.ForeColor = System.Drawing.Color.White;
                                shape.Line.DashStyle = ShapeDashLineStyleType.Solid;
                                shape.Line.ForeColor = System.Drawing.Color.Black;
                            }
                            shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, fontd);
                            shape.HtmlString = shape.HtmlString;
                            shape.RichText.SetFont(0, shape.RichText.Text.Length - 1, fontd);
                            var maxWH = MeasureRichText(shape.RichText);
                            int width = Convert.ToInt32(22d + (maxWH.X * 130d / 90d));
                            shape.Width = width;
                            int height = Convert.ToInt32(10d + (maxWH.Y * 130d / 90d));
                            shape.Height = height;
                        }
                        // Chart i is paired with tys[i], the record saved when chart i was drawn.
                        // Boxes are matched by having exactly the chart's Left and Top, so the
                        // match must run before the chart is shifted below.
                        for (int i = 0; i < sheetError.Charts.Count; i++)
                        {
                            double progress = (((double)(i + 1)) * 100) / sheetError.Charts.Count;
                            ShowProgress("正在优化曲线", progress, 0.05 * progress + 95);
                            var chart = sheetError.Charts[i];
                            List<Spire.Xls.Core.IRectangleShape> shapes = new List<Spire.Xls.Core.IRectangleShape>();
                            for (int j = 0; j < sheetError.RectangleShapes.Count; j++)
                            {
                                if (sheetError.RectangleShapes[j].Left == chart.Left && sheetError.RectangleShapes[j].Top == chart.Top)
                                {
                                    shapes.Add(sheetError.RectangleShapes[j]);
                                }
                            }
                            // With titles turned off, the title text is cleared; otherwise it is
                            // set to 18 point 宋体.
                            if (isCurveShowTitle)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }
                            // Shrinks the chart slightly and moves it inward, so that it no longer
                            // exactly matches the positions used for matching its boxes.
                            chart.Width -= 3;
                            chart.Height -= 3;
                            chart.Top += 2;
                            chart.Left += 2;
                            chart.ChartArea.Border.Color = System.Drawing.Color.Transparent;
                            // The first series name picks the axis limits. For a strength chart
                            // with maximum 183, Y max is ceil(183 * 1.2 / 10) * 10 = ceil(21.96) *
                            // 10 = 220, and X max is the largest pressure. A chart with no series
                            // keeps its axes unchanged.
                            switch (chart.Series.Count > 0 ? chart.Series[0].Name : null)
                            {
                                case string _ when chart.Series[0].Name.StartsWith("kangjianqianduchuizhiyali"):
                                    double maxY = tys[i].Qiangdus.Max();
                                    maxY = Math.Ceiling((maxY * 1.2) / 10) * 10;
                                    double maxX = tys[i].ChuizhiYalis.Max();
                                    chart.PrimaryValueAxis.MaxValue = maxY;
                                    chart.PrimaryValueAxis.MinValue = 0;
                                    chart.PrimaryCategoryAxis.MaxValue = maxX;
                                    chart.PrimaryCategoryAxis.MinValue = 0;
                                    break;
                                case string _ when chart.Series[0].Name.StartsWith("jianyingliweiyi"):
                                    // Y max is rounded up the same way: a maximum of 95 gives
                                    // ceil(11.4) * 10 = 120. X max is the largest displacement
                                    // rounded up, so 6.3 becomes 7.
                                    double maxY1 = tys[i].Jianyinglis.Cast<int>().Max();
                                    maxY1 = Math.Ceiling((maxY1 * 1.2) / 10) * 10;
                                    double maxX1 = tys[i].JianqieWeiyis.Cast<float>().Max();
                                    maxX1 = Math.Ceiling(maxX1);
                                    chart.PrimaryValueAxis.MaxValue = maxY1;
                                    chart.PrimaryValueAxis.MinValue = 0;
                                    chart.PrimaryCategoryAxis.MaxValue = maxX1;
                                    chart.PrimaryCategoryAxis.MinValue = 0;
                                    break;
                                default:
                                    break;
                            }
                            // Value axis labels show two decimal places for every chart.
                            chart.PrimaryValueAxis.NumberFormat = "0.00";
                            // The longer "_fuzhu" prefix is checked before the point prefix it
                            // contains. The fit line is drawn without markers, the points as black
                            // circles, and displacement curves as smoothed lines without markers,
                            // all in narrow black.
                            for (int j = 0; j < chart.Series.Count; j++)
                            {
                                switch (chart.Series[j].Name)
                                {
                                    case string _ when chart.Series[j].Name.StartsWith("kangjianqianduchuizhiyali_fuzhu"):
                                        chart.Series[j].SerieType = Spire.Xls.ExcelChartType.ScatterLineMarkers;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                        chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                        chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                        chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                        break;
                                    case string _ when chart.Series[j].Name.StartsWith("kangjianqianduchuizhiyali"):
                                        chart.Series[j].SerieType = Spire.Xls.ExcelChartType.ScatterLineMarkers;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.Circle;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                        chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                        chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                        chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                        break;
                                    case string _ when chart.Series[j].Name.StartsWith("jianyingliweiyi"):
                                        chart.Series[j].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLine;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                        chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                        chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                        chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                        chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                        break;
                                    default:
                                        break;
                                }
                            }
                            // Grid lines are light gray and narrow, and tick marks are removed.
                            // Minor grid lines are added only on a log-scaled value axis.
                            if (isCurveShowGridLine)
                            {
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                chart.PrimaryValueAxis.HasMajorGridLines = true;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                chart.PrimaryCategoryAxis.HasMajorGridLines = true;
                                chart.PrimaryValueAxis.MajorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryValueAxis.MinorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MajorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MinorTickMark = TickMarkType.TickMarkNone;
                                if (chart.PrimaryValueAxis.IsLogScale)
                                {
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                    chart.PrimaryValueAxis.HasMinorGridLines = true;
                                }
                            }
                            foreach (var shape in shapes)
                            {
                                // The code is the corner tag appended to the box text when it was
                                // created. A tag that is not recognised leaves both target
                                // coordinates at 0.
                                string posc = GetEnd2Code(shape.RichText);
                                int toLeftNum = 0;
                                int toTopNum = 0;
                                switch (posc)
                                {
                                    case "LT":
                                    case "LB":
                                        // Left-corner boxes sit 58 units in from the chart's left
                                        // edge. Right-corner boxes end 25 units before its right
                                        // edge: Left 100, Width 480 and box width 152 give 100 +
                                        // 480 - 152 - 25 = 403.
                                        toLeftNum = chart.Left + 58;
                                        break;
                                    case "RT":
                                    case "RB":
                                        toLeftNum = chart.Width + chart.Left - shape.Width - 25;
                                        break;
                                }
                                shape.Left = toLeftNum;
                                int a = toLeftNum;
                                // If the stored Left comes back above the target, the requested
                                // value is lowered one unit at a time until the stored value is no
                                // longer above the target.
                                while (shape.Left > toLeftNum)
                                {
                                    int c = a - 1;
                                    a = c;
                                    shape.Left = c;
                                }
                                switch (posc)
                                {
                                    case "LT":
                                    case "RT":
                                        // Top-corner boxes sit 14 units below the chart's top
                                        // edge. Bottom-corner boxes end 34 units above its bottom
                                        // edge: Top 50, Height 300 and box height 75 give 50 + 300
                                        // - 75 - 34 = 241.
                                        toTopNum = chart.Top + 14;
                                        break;
                                    case "RB":
                                    case "LB":
                                        toTopNum = chart.Height + chart.Top - shape.Height - 34;
                                        break;
                                }
                                shape.Top = toTopNum;
                                int b = toTopNum;
                                // The same one-unit adjustment as for Left keeps the stored Top
                                // from exceeding the target.
                                while (shape.Top > toTopNum)
                                {
                                    int c = b - 1;
                                    b = c;
                                    shape.Top = c;
                                }
                            }
                        }
                        // Saves back to the file it was loaded from, replacing the NPOI output at
                        // the same path.
                        workbook.Save();
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    // This is the full path of the written file, which includes the "(n)" suffix
                    // when the base name was already taken.
                    return outDirectory;
                }
                // Reached only when no records were parsed.
                throw new Exception("数据库中没有和模板匹配的数据");
            }
            // Returned when either input file is missing.
            return null;
        }
        #endregion basic zhijian excel
        #endregion Generate Excel
    }
}
