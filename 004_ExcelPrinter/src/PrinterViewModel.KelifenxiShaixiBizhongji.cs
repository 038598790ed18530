/*
 * Turns one binary sample file, one results file and an Excel template into a filled workbook with
 * one chart per sample, and returns the path of the saved file. The samples are parsed in parallel
 * and then sorted. Each sample is matched to its result record by sample number. The template's
 * defined names on the "数据" and "设置" sheets drive the work: "设置" supplies the page layout, and
 * "数据" marks the cells to fill, with their original text serving as the chart corner
 * specification. The page block is copied once per page and each sample's values are written at
 * offset positions. The file is saved with NPOI and then, when charts were made, reopened with
 * Spire.Xls to restyle the charts and position their corner text boxes. Progress goes through
 * ShowProgress as a phase percentage plus an overall percentage that rises from 0 to 100.
 */
using Core;
using ExcelPrinter.BLL;
using ExcelPrinter.Model;
using ExcelPrinter.Model.Kelifenxi;
using ExcelPrinter.Tools;
using NPOI.HPSF;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Interop;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Returns the new workbook's path, or null when any of the three input files is missing.
        /// Throws when the sample file holds no records. Relies on GetMergedCellAnchor,
        /// GetItemDataString, MeasureRichText and GetEnd2Code from the same class.
        /// </summary>
        private string ToKelifenxiShaixiBizhongjiExcel()
        {
            // Every byte-to-model parse below receives this encoding for its text fields.
            Encoding encode = Encoding.GetEncoding("GB2312");
            // If any of the three files is absent, nothing is read and control drops to the final
            // return null without reporting anything.
            if (File.Exists(FileDatPath) && File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                // Becomes true only when at least one chart has been created. It decides whether
                // the Spire.Xls styling pass runs after saving.
                bool isGenDataTable = false;
                // All parsing tasks share this list and only read it.
                List<byte> fileBytes = File.ReadAllBytes(FileDatPath).ToList();

                // The header is parsed from offset 0. It supplies TuyangZongshu, which sets how
                // many records are read, plus the project-level properties written into header and
                // footer cells.
                var gongcheng = ByteToModel.GetKelifenxi_Dat_Base<Kelifenxi_Dat_Tuyang_ShaixiBizhongji>(encode, fileBytes, 0);
                // Record i starts at indexP + i * dataLength, so record 0 begins at byte 500 and
                // record 3 at 500 + 3 * 695 = 2585.
                int indexP = 500;
                int dataLength = 695;

                #region txt

                ShowProgress("txt文件加载中...", 0, 0);

                // Each task parses one record. The loop index is passed as the task's state object
                // rather than captured, because a captured for-loop variable is shared and a task
                // could read a later value.
                List<Task> tasks = new List<Task>();
                for (int indexT = 0; indexT < gongcheng.TuyangZongshu; indexT++)
                {
                    tasks.Add(Task.Factory.StartNew(o =>
                    {
                        var index = (int)o;
                        var tuyang = ByteToModel.GetKelifenxi_Dat_ShaixiBizhongji(encode, fileBytes, indexP + index * dataLength, index);
                        // Several tasks append to the same Datas list, and List<T>.Add is not
                        // thread-safe, so each add is locked on the header object. Records arrive
                        // in completion order, not file order.
                        lock (gongcheng)
                        {
                            gongcheng.Datas.Add(tuyang);
                        }
                    }, indexT));
                }
                // Polls without sleeping until every task has finished and every record has been
                // added, reporting progress on each pass. With zero records, no tasks exist and
                // the loop is skipped.
                while(tasks.Exists(p=>!p.IsCompleted) || gongcheng.Datas.Count < gongcheng.TuyangZongshu)
                {
                    // A faulted task never adds its record, so the count condition could never
                    // become false. Task.WaitAll rethrows the failure as an AggregateException,
                    // which ends the method instead of spinning.
                    if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());
                    int num = tasks.Count(p => p.IsCompleted);
                    // Example: 7 of 20 tasks done gives ceil(35) = 35%, overall 10.5. The counter
                    // is zero-padded to the width of the total, so the format is "D2" and the text
                    // shows "07/20".
                    int pro = Convert.ToInt32(Math.Ceiling(num * 100d / tasks.Count));
                    ShowProgress($"txt加载中...{num.ToString("D" + tasks.Count.ToString().Length)}/{tasks.Count}", pro,pro*0.3);
                }
                // The loading phase ends at 30% overall.
                ShowProgress("txt文件加载中...", 100, 30);

                // Restores a stable order by ShunxuIndex after the unordered parallel inserts.
                // Every later placement uses indexes into this sorted list.
                gongcheng.Datas.Sort(new StringNumberComparer<Kelifenxi_Dat_Tuyang_ShaixiBizhongji>(p => p.ShunxuIndex));
                #endregion

                #region  cgo
                ShowProgress("CGO文件加载中...", 100, 30);

                // The byte list is reused for the FileTxtPath contents, because the sample bytes
                // are no longer needed.
                fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                var cgo = ByteToModel.GetKelifenxi_Cgo(encode, fileBytes);
                gongcheng.Chengguo = cgo;
                foreach (var data in gongcheng.Datas)
                {
                    // Find returns null when no result has a TuyangBianhao equal to the sample number,
                    // so Chengguo can be null.
                    data.Chengguo = cgo.Datas.Find(p => p.TuyangBianhao == data.TuyangBianhao);
                }
                #endregion
                ShowProgress("数据模板加载中...", null,30);

                XSSFWorkbook workbook = null;
                // The template is read fully into memory, so the template file itself is never
                // written to. The result goes to a separate output path.
                workbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));

                // Maps each "数据" name to its cells. Add throws if two names share a key.
                Dictionary<string, List<ICell>> mingzi数据 = new Dictionary<string, List<ICell>>();
                // Maps each "数据" name to the cells' original text, captured before the cells are
                // cleared. The chart corner specifications are read from this text.
                Dictionary<string, List<string>> tuyangMoban数据 = new Dictionary<string, List<string>>();
                // Maps each "设置" name to the first cell it refers to.
                Dictionary<string, ICell> mingzi设置 = new Dictionary<string, ICell>();
                for (int i = 0; i < workbook.NumberOfNames; i++)
                {
                    var n = workbook.GetNameAt(i);
                    // If reading SheetName throws, the name is treated as belonging to the "数据"
                    // sheet.
                    string sheetName = "数据";
                    try
                    {
                        sheetName = n.SheetName;
                    }
                    catch
                    {

                    }
                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        List<ICell> cells = new List<ICell>();
                        List<string> values = new List<string>();
                        // The formula is split on commas, and each piece is parsed as a single
                        // cell reference. A name that points at several cells therefore gives
                        // several entries, kept in the same order in both lists.
                        string[] fs = n.RefersToFormula.Split(',');
                        for (int j = 0; j < fs.Length; j++)
                        {
                            CellReference cf = new CellReference(fs[j]);
                            ISheet sheet = workbook.GetSheet(cf.SheetName);
                            ICell cell;
                            // The referenced row and cell must exist in the template. A null row
                            // or cell here raises NullReferenceException.
                            cell = sheet.GetRow(cf.Row).GetCell(cf.Col);
                            cells.Add(cell);
                            values.Add(cell.ToString());
                            // Data placeholders are blanked after their text is saved, so template
                            // markers do not show in the output. "设置" cells are left as they are,
                            // because that sheet is removed later.
                            if (sheetName == "数据") cell.SetCellValue("");
                        }
                        if (sheetName == "数据")
                        {
                            mingzi数据.Add(n.NameName, cells);
                            tuyangMoban数据.Add(n.NameName, values);
                        }
                        else if (sheetName == "设置") mingzi设置.Add(n.NameName, cells[0]);
                    }
                }
                // All copying, writing and drawing below target this sheet.
                XSSFSheet datasm = workbook.GetSheet("数据") as XSSFSheet;

                #region 设置数据模板
                // Without records no layout is done, and the else branch throws.
                if (gongcheng.Datas.Count > 0)
                {
                    int dataAreaRowNumber = 0; ;
                    int dataNumberOfVertical = 0;
                    int dataNumberOfHorizontal = 0;
                    int lineNumberHeader = 0;
                    int lineNumberFooter = 0;
                    int dataSpaceVertical = 0;
                    int dataSpaceHorizontal = 0;
                    string dataPlaceDirection = "";
                    IFont curveTextFont = null;
                    bool isShowTitle = true;
                    bool isShowGridLines = true;
                    bool isCornerBgTransparent = true;
                    // Only the listed names are read; others are skipped. A numeric setting stored
                    // as text makes NumericCellValue throw.
                    foreach (var key in mingzi设置.Keys)
                    {
                        var cell = mingzi设置[key];
                        switch (key)
                        {
                            case "LineNumberHeader": lineNumberHeader = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataAreaRowNumber": dataAreaRowNumber = Convert.ToInt32(cell.NumericCellValue); break;
                            case "LineNumberFooter": lineNumberFooter = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataNumberOfHorizontal": dataNumberOfHorizontal = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataNumberOfVertical": dataNumberOfVertical = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataPlaceDirection": dataPlaceDirection = cell.StringCellValue; break;
                            case "DataSpaceHorizontal": dataSpaceHorizontal = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataSpaceVertical": dataSpaceVertical = Convert.ToInt32(cell.NumericCellValue); break;
                            // The font of this cell's style is used later for the corner text
                            // boxes. Without this setting, 宋体 8 pt is used.
                            case "CurveTextFont": curveTextFont = cell.CellStyle.GetFont(workbook); break;
                            default: continue;
                        }
                    }

                    // Height in rows of one page block: header plus data area plus footer.
                    // Example: 3 + 20 + 2 = 25, so page 2 starts at row 25.
                    int srcRowMinIndex = lineNumberHeader + dataAreaRowNumber + lineNumberFooter;//数据区行下标
                    // Capacity per page is horizontal × vertical slots. Example: 13 records at 3 ×
                    // 2 = 6 per page gives ceil(2.17) = 3 pages. A zero count makes the quotient
                    // infinite, and Convert.ToInt32 throws OverflowException.
                    int pageCount = Convert.ToInt32(Math.Ceiling(gongcheng.Datas.Count * 1.0 / (dataNumberOfHorizontal * dataNumberOfVertical)));
                    foreach (var mingzi in mingzi数据.Keys)
                    {
                        switch (mingzi)
                        {
                            case "GongchengBianhao":
                            case "ShiyanRiqi":
                            case "Caozuozhe":
                                {
                                    // The value is read by reflection from the header property
                                    // named after the defined name. Values that are neither string
                                    // nor DateTime leave the cells empty.
                                    var v = gongcheng.GetType().GetProperty(mingzi).GetValue(gongcheng, null);
                                    if (v is string v_str)
                                    {
                                        foreach (var cell in mingzi数据[mingzi])
                                        {
                                            // Only header and footer cells, outside the data-area
                                            // rows, get project-level values. Because this happens
                                            // before the page copies, every copied page carries
                                            // them.
                                            if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + dataAreaRowNumber) cell.SetCellValue(v_str);
                                        }
                                    }
                                    else if (v is DateTime v_datetime)
                                    {
                                        foreach (var cell in mingzi数据[mingzi])
                                        {
                                            if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + dataAreaRowNumber) cell.SetCellValue(v_datetime);
                                        }
                                    }
                                }
                                break;
                            case "Now":
                                {
                                    foreach (var cell in mingzi数据[mingzi])
                                    {
                                        // "Now" cells receive the time of generation.
                                        if (cell.RowIndex < lineNumberHeader || cell.RowIndex >= lineNumberHeader + dataAreaRowNumber) cell.SetCellValue(DateTime.Now);
                                    }
                                }
                                break;
                            default:
                                break;
                        }
                    }
                    // Page 0 is the template block itself, so copying starts at page 1. Each
                    // source row lineIndex lands at pageIndex * srcRowMinIndex + lineIndex.
                    for (int pageIndex = 1; pageIndex < pageCount; pageIndex++)
                    {

                        for (int lineIndex = 0; lineIndex < srcRowMinIndex; lineIndex++)
                        {
                            int z = Convert.ToInt32(Math.Ceiling(((pageIndex * srcRowMinIndex) + lineIndex) * 100.0 / (pageCount * srcRowMinIndex)));
                            ShowProgress($"正在创建数据表格,第{(pageIndex + 1).ToString("D" + pageCount.ToString().Length)}页,共{pageCount}页", z,z*0.3+30);
                            ExcelHelper.CopyRow(workbook, datasm, lineIndex, pageIndex * srcRowMinIndex + lineIndex);
                        }
                        // Merged regions are replicated in a second pass, after every row of the
                        // page has been copied.
                        for (int lineIndex = 0; lineIndex < srcRowMinIndex; lineIndex++)
                        {
                            ExcelHelper.MergeRowCell(workbook, datasm, lineIndex, pageIndex * srcRowMinIndex + lineIndex);
                        }
                    }

                    // Names are processed one at a time, with each name covering all pages.
                    // Progress runs from 60% to 90% overall.
                    List<string> mingziList = mingzi数据.Keys.ToList();
                    var targetDatas = new List<Kelifenxi_Dat_Tuyang_ShaixiBizhongji>();
                    foreach (var m in mingziList)
                    {
                        int z = Convert.ToInt32(Math.Ceiling((mingziList.IndexOf(m) + 1) * 100.0 / mingziList.Count));
                        ShowProgress("正在写入数据", z,z*0.3+60);
                        for (int pageIndex = 0; pageIndex < pageCount; pageIndex++)
                        {
                            for (int hIndex = 0; hIndex < dataNumberOfHorizontal; hIndex++)
                            {
                                for (int vIndex = 0; vIndex < dataNumberOfVertical; vIndex++)
                                {
                                    // By default slots fill down each column block first; "Z"
                                    // fills across rows first. Example with 3 × 2 slots on page 1,
                                    // hIndex 1, vIndex 0: the default gives 6 + 2 = 8, while "Z"
                                    // gives 6 + 0 + 1 = 7.
                                    int di = pageIndex * dataNumberOfHorizontal * dataNumberOfVertical + hIndex * dataNumberOfVertical + vIndex;
                                    if (dataPlaceDirection == "Z")
                                    {
                                        di = pageIndex * dataNumberOfHorizontal * dataNumberOfVertical + vIndex * dataNumberOfHorizontal + hIndex;
                                    }

                                    // Slots past the last record on the final page stay blank.
                                    // After the wait loop, TuyangZongshu equals Datas.Count.
                                    if (di < gongcheng.TuyangZongshu)
                                    {
                                        foreach (var cell in mingzi数据[m])
                                        {
                                            // Only cells inside the data-area rows act as
                                            // per-record templates. Header and footer cells were
                                            // handled earlier.
                                            if (cell.RowIndex >= lineNumberHeader && cell.RowIndex < lineNumberHeader + dataAreaRowNumber)
                                            {
                                                switch (m)
                                                {
                                                    case "Xuhao":
                                                    case "PageNo":
                                                    case "TuyangBianhao":
                                                    case "ShiyanRiqi":
                                                    case "CurveLijingHanliang":
                                                        // The target row is the page offset plus the
                                                        // template row plus the vertical spacing per vIndex.
                                                        // Example: 25 * 1 + 5 + 8 * 1 = 38. The row must
                                                        // already exist, either from the template or from a
                                                        // copy.
                                                        int r = srcRowMinIndex * pageIndex + cell.RowIndex + dataSpaceVertical * vIndex;
                                                        // Columns shift by the horizontal spacing per
                                                        // hIndex. Example: template column 2 with spacing 6
                                                        // and hIndex 2 gives column 14.
                                                        int c = cell.ColumnIndex + dataSpaceHorizontal * hIndex;
                                                        string biaoqian = tuyangMoban数据[m][mingzi数据[m].IndexOf(cell)];
                                                        var cell2 = datasm.GetRow(r).GetCell(c);
                                                        var tuyang = gongcheng.Datas[di];
                                                        switch (m)
                                                        {
                                                            // Serial numbers are one-based and count across
                                                            // pages in the chosen fill order.
                                                            case "Xuhao": cell2.SetCellValue(di + 1); break;
                                                            case "PageNo": cell2.SetCellValue(pageIndex + 1); break;
                                                            case "TuyangBianhao":
                                                            case "ShiyanRiqi":
                                                                {
                                                                    var p = tuyang.GetType().GetProperty(m);
                                                                    if (p != null)
                                                                    {
                                                                        var v = p.GetValue(tuyang, null);
                                                                        // Float values of zero or below leave the cell
                                                                        // blank. Strings are written as they are; other
                                                                        // types are ignored.
                                                                        if (v is float v_float)
                                                                        {
                                                                            if (v_float > 0) cell2.SetCellValue(v_float);
                                                                        }
                                                                        else if (v is string v_string)
                                                                        {
                                                                            cell2.SetCellValue(v_string);
                                                                        }
                                                                    }
                                                                }
                                                                break;
                                                            case "CurveLijingHanliang":
                                                                var drawing = datasm.CreateDrawingPatriarch() as XSSFDrawing;
                                                                // The chart is anchored over the merged region that
                                                                // holds the target cell. The corner boxes reuse this
                                                                // anchor.
                                                                var ca = GetMergedCellAnchor(datasm, drawing, cell2) as XSSFClientAnchor;

                                                                var chart = drawing.CreateChart(ca) as XSSFChart;
                                                                chart.SetTitle("粒径含量与粒径关系曲线");
                                                                var lineData = chart.ChartDataFactory.CreateScatterChartData<double, double>();
                                                                var bottomAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                                bottomAxis.Crosses = AxisCrosses.AutoZero;
                                                                // Combined with the logarithmic base, larger X
                                                                // values run toward the left of the chart.
                                                                bottomAxis.Orientation = AxisOrientation.MaxToMin;
                                                                bottomAxis.LogBase = 10;
                                                                bottomAxis.IsVisible = true;
                                                                var leftAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                                // The Y axis crosses at the X maximum, which sits at
                                                                // the left because of the reversed orientation.
                                                                leftAxis.Crosses = AxisCrosses.Max;
                                                                leftAxis.IsVisible = true;
                                                                var source1 = tuyang.CurveX_Lijings;
                                                                var source2 = tuyang.CurveY_Baifenhanliangs;
                                                                // A series is added only with at least two points.
                                                                // Otherwise an empty chart is still plotted, and no
                                                                // series name exists for the styling pass.
                                                                if (source1.Count > 1)
                                                                {
                                                                    var X = DataSources.FromArray(source1.ToArray());
                                                                    var Y1 = DataSources.FromArray(source2.ToArray());
                                                                    // The later Spire.Xls pass finds these series by
                                                                    // this name prefix, so renaming it would skip their
                                                                    // styling and axis ranges.
                                                                    lineData.AddSeries(X, Y1).SetTitle("lijinghanliang");
                                                                }

                                                                targetDatas.Add(tuyang);
                                                                chart.Plot(lineData, bottomAxis, leftAxis);

                                                                // Each line of the cell's original text has the form
                                                                // code@spec. Every line needs an '@', otherwise
                                                                // sts[1] throws IndexOutOfRangeException.
                                                                string[] strs = tuyangMoban数据[m][mingzi数据[m].IndexOf(cell)].Split('\n');
                                                                StringBuilder topRight = new StringBuilder();
                                                                StringBuilder bottomRight = new StringBuilder();
                                                                StringBuilder topLeft = new StringBuilder();
                                                                StringBuilder bottomLeft = new StringBuilder();
                                                                // A line with an unrecognized code keeps the
                                                                // previous line's builder, so its text joins that
                                                                // corner. Before any corner line, such text is
                                                                // dropped.
                                                                StringBuilder cornerSB = null;
                                                                foreach (var str in strs)
                                                                {
                                                                    var sts = str.Split('@');
                                                                    var sta = sts[1].Split(',');
                                                                    switch (sts[0])
                                                                    {
                                                                        case "RT": cornerSB = topRight; break;
                                                                        case "RB": cornerSB = bottomRight; break;
                                                                        case "LT": cornerSB = topLeft; break;
                                                                        case "LB": cornerSB = bottomLeft; break;
                                                                        case "Curve":
                                                                            // "Curve" lines set display flags and add no corner
                                                                            // text. Example: "Curve@网格线:0" turns grid lines off.
                                                                            // The flags live at method level, so the last value
                                                                            // parsed applies to every chart in the styling pass.
                                                                            cornerSB = null;
                                                                            var sts2 = sts[1].Split(':');
                                                                            switch (sts2[0])
                                                                            {
                                                                                case "显示标题": isShowTitle = sts2[1] == "1" ? true : false; break;
                                                                                case "角落数据背景透明": isCornerBgTransparent = sts2[1] == "1" ? true : false; break;
                                                                                case "网格线": isShowGridLines = sts2[1] == "1" ? true : false; break;
                                                                                default:
                                                                                    break;
                                                                            }
                                                                            break;
                                                                        default: break;
                                                                    }
                                                                    if (cornerSB != null)
                                                                    {
                                                                        // Successive lines for the same corner are separated
                                                                        // by line breaks.
                                                                        if (cornerSB.Length > 0 && !cornerSB.ToString().EndsWith("\n")) cornerSB.AppendLine();
                                                                        string format = sta[0];
                                                                        if (sta.Length > 1)
                                                                        {
                                                                            var keys = new List<string>();
                                                                            var args = new List<string>();
                                                                            var argTypes = new List<string>();
                                                                            // Each extra comma field reads as key$arg$type.
                                                                            // Missing parts become empty strings, so "Key1"
                                                                            // alone yields an arg and a type of "".
                                                                            for (int i = 1; i < sta.Length; i++)
                                                                            {
                                                                                string a = "", t = "";
                                                                                var ss = sta[i].Split('$');
                                                                                var k = ss[0];
                                                                                if (ss.Length > 1) a = ss[1];
                                                                                if (ss.Length > 2) t = ss[2];
                                                                                keys.Add(k);
                                                                                args.Add(a);
                                                                                argTypes.Add(t);
                                                                            }
                                                                            cornerSB.Append(GetItemDataString(tuyang, format, keys, args, argTypes));
                                                                        }
                                                                        else
                                                                        {
                                                                            // A spec with no comma is inserted as literal text.
                                                                            cornerSB.Append(format);
                                                                        }
                                                                    }

                                                                }
                                                                XSSFRichTextString richStr = null;
                                                                if (topRight.Length > 0)
                                                                {
                                                                    // Each non-empty corner ends with its own code on a
                                                                    // final line. GetEnd2Code reads that code back later
                                                                    // to choose where the box goes.
                                                                    topRight.AppendLine();
                                                                    topRight.Append("RT");
                                                                    richStr = new XSSFRichTextString(topRight.ToString());
                                                                }
                                                                if (bottomRight.Length > 0)
                                                                {
                                                                    bottomRight.AppendLine();
                                                                    bottomRight.Append("RB");
                                                                    richStr = new XSSFRichTextString(bottomRight.ToString());
                                                                }
                                                                if (topLeft.Length > 0)
                                                                {
                                                                    topLeft.AppendLine();
                                                                    topLeft.Append("LT");
                                                                    richStr = new XSSFRichTextString(topLeft.ToString());
                                                                }
                                                                if (bottomLeft.Length > 0)
                                                                {
                                                                    bottomLeft.AppendLine();
                                                                    bottomLeft.Append("LB");
                                                                    richStr = new XSSFRichTextString(bottomLeft.ToString());
                                                                }
                                                                // richStr is only a marker that at least one corner
                                                                // has text. The boxes are built directly from the
                                                                // builders.
                                                                if (richStr != null)
                                                                {
                                                                    foreach (var cornerSb in new[] { topRight, bottomRight, topLeft, bottomLeft })
                                                                    {
                                                                        if (cornerSb.Length == 0)
                                                                            continue;
                                                                        // Every box shares the chart's anchor, so it starts
                                                                        // at the chart's Left and Top. The styling pass uses
                                                                        // exactly that match to pair boxes with charts.
                                                                        var shape = drawing.CreateSimpleShape(ca);
                                                                        shape.ShapeType = 5;
                                                                        shape.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                    }
                                                                }
                                                                isGenDataTable = true;
                                                                break;
                                                            default:
                                                                break;
                                                        }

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

                    //清理无用mingzi
                    workbook.GetAllNames().Select(p => p.NameName).ToList().ForEach(p => workbook.RemoveName(p));
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("设置"));
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("标记说明"));
                    // The data sheet is made active so that Spire.Xls's ActiveSheet, used below,
                    // is this sheet.
                    workbook.SetActiveSheet(workbook.GetSheetIndex(datasm.SheetName));
                    // Output goes to a folder named after the project number under the output
                    // directory. The folder is created when missing.
                    string datePath = OutExcelKelifenxiShaixiBizhongjiDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(datePath))
                    {
                        Directory.CreateDirectory(datePath);
                    }
                    int fi = 0;
                    string path = datePath + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    // Existing files are never overwritten. Example: if X.xlsx and X(1).xlsx
                    // exist, the result is X(2).xlsx.
                    while (File.Exists(path))
                    {
                        fi++;
                        path = datePath + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + fi.ToString() + ").xlsx";
                    }
                    datePath = path;
                    ShowProgress("正在生成文件", null, 90);
                    // The path was just confirmed absent, so OpenOrCreate makes a new file.
                    FileStream fs = new FileStream(datePath, FileMode.OpenOrCreate);
                    // The stream is left open by this call, which is why it is flushed and closed
                    // explicitly afterward.
                    workbook.Write(fs, true);
                    fs.Flush();
                    fs.Close();
                    ShowProgress("Excel文件已生成", 100, 90);
                    // Without charts there is nothing to restyle, so the saved NPOI file is final.
                    if (isGenDataTable)
                    {
                        ShowProgress("正在优化曲线", 0, 90);
                        Workbook book = new Workbook();
                        book.LoadFromFile(datePath);
                        Spire.Xls.Worksheet sheet = book.ActiveSheet;
                        Spire.Xls.Core.IFont font = null;
                        if (curveTextFont==null)
                        {
                            font = book.CreateFont(new Font("宋体", 8));
                        }
                        else
                        {
                            font = book.CreateFont(new Font(curveTextFont.FontName, Convert.ToSingle(curveTextFont.FontHeightInPoints)));
                        }
                        // Corner boxes get the chosen font and are then resized to fit their
                        // measured text. This phase spans 90% to 95% overall.
                        for (int i = 0; i < sheet.RectangleShapes.Count; i++)
                        {
                            double z = (i + 1) * 100.0 / sheet.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", z,z*0.05+90);
                            var item = sheet.RectangleShapes[i];
                            // The flag comes from the "Curve" lines. When it is off, boxes get a
                            // white fill and a solid black border.
                            if (!isCornerBgTransparent)
                            {
                                item.Fill.ForeColor = Color.White;
                                item.Line.DashStyle = Spire.Xls.ShapeDashLineStyleType.Solid;
                                item.Line.ForeColor = Color.Black;
                            }
                            item.RichText.SetFont(0, item.RichText.Text.Length - 1, font);
                            item.HtmlString = item.HtmlString;
                            item.RichText.SetFont(0, item.RichText.Text.Length - 1, font);
                            double w = item.Width;
                            double h = item.Height;
                            var size = MeasureRichText(item.RichText);
                            // The box is sized from the measured text. Example: a measured 90 × 45
                            // gives a width of 22 + 130 = 152 and a height of 10 + 65 = 75.
                            int width = Convert.ToInt32(22 + size.X * 130 / 90);
                            item.Width = width;
                            int height = Convert.ToInt32(10 + size.Y * 130 / 90);
                            item.Height = height;
                        }
                        // Charts are styled in a phase spanning 95% to 100% overall.
                        for (int i = 0; i < sheet.Charts.Count; i++)
                        {
                            double z = (i + 1) * 100.0 / sheet.Charts.Count;
                            ShowProgress("正在优化曲线", z, z * 0.05 + 95);
                            var chart = sheet.Charts[i];
                            var rects = new List<Spire.Xls.Core.IRectangleShape>();
                            for (int j = 0; j < sheet.RectangleShapes.Count; j++)
                            {
                                // Boxes are collected before the chart is moved below, because the
                                // match requires the chart's original Left and Top.
                                if (sheet.RectangleShapes[j].Left == chart.Left && sheet.RectangleShapes[j].Top == chart.Top)
                                {
                                    rects.Add(sheet.RectangleShapes[j]);
                                }
                            }
                            if (isShowTitle)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";

                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }
                            // The chart shrinks by 3 and shifts by 2, and its border is made
                            // transparent.
                            chart.Width -= 3;
                            chart.Height -= 3;
                            chart.Top += 2;
                            chart.Left += 2;
                            chart.ChartArea.Border.Color = Color.Transparent;
                            // Axis ranges come from the first series' name only: Y from 0 to 105
                            // in steps of 10, X from 0.001 to 300.
                            if (chart.Series.Count > 0)
                            {
                                string serieName = chart.Series[0].Name;
                                if (serieName != null)
                                    switch (serieName)
                                    {
                                        case var n when n.StartsWith("lijinghanliang"):
                                            chart.PrimaryValueAxis.MaxValue = 105;
                                            chart.PrimaryValueAxis.MinValue = 0;
                                            chart.PrimaryValueAxis.MajorUnit = 10;
                                            chart.PrimaryCategoryAxis.MaxValue = 300;
                                            chart.PrimaryCategoryAxis.MinValue = 0.001;
                                            chart.PrimaryCategoryAxis.HasMinorGridLines = true;
                                            break;
                                    }
                            }
                            // Every series with the prefix is drawn as a smoothed black line with
                            // small circle markers.
                            for (int j = 0; j < chart.Series.Count; j++)
                            {
                                string serieName = chart.Series[j].Name;
                                if (serieName != null)
                                    switch (serieName)
                                    {
                                        case var n when n.StartsWith("lijinghanliang"):
                                            chart.Series[j].SerieType = ExcelChartType.ScatterSmoothedLineMarkers;
                                            chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                            chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.Circle;
                                            chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                            chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                            chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                            chart.Series[j].Format.LineProperties.Color = Color.Black;
                                            chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                            break;
                                    }
                            }
                            if (isShowGridLines)
                            {
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                chart.PrimaryValueAxis.HasMajorGridLines = true;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                chart.PrimaryCategoryAxis.HasMajorGridLines = true;


                                chart.PrimaryValueAxis.MajorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryValueAxis.MinorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MajorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MinorTickMark = TickMarkType.TickMarkNone;

                                // Minor grid lines are added only on logarithmic axes, which here
                                // includes the base-10 X axis.
                                if (chart.PrimaryValueAxis.IsLogScale)
                                {
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                    chart.PrimaryValueAxis.HasMinorGridLines = true;
                                }
                                if (chart.PrimaryCategoryAxis.IsLogScale)
                                {
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                    chart.PrimaryCategoryAxis.HasMinorGridLines = true;
                                }
                            }

                            foreach (var rect in rects)
                            {
                                // Reads the corner code that was appended at the end of the box's
                                // text. A box with an unmatched code is placed at 0.
                                string corner = GetEnd2Code(rect.RichText);
                                int x = 0;
                                int y = 0;
                                switch (corner)
                                {
                                    case "LT":
                                    case "LB":
                                        // Left corners sit 58 right of the chart's left edge.
                                        // Right corners end 25 inside the right edge. Example:
                                        // Left 100, Width 480, box Width 152 gives 100 + 480 − 152
                                        // − 25 = 403.
                                        x = chart.Left + 58;
                                        break;
                                    case "RT":
                                    case "RB":
                                        x = chart.Width + chart.Left - rect.Width - 25;
                                        break;

                                }
                                rect.Left = x;
                                int left = x;
                                // When the stored Left comes out greater than requested, the value
                                // is stepped down one unit at a time until it no longer exceeds x.
                                while (rect.Left > x)
                                {
                                    left--;
                                    rect.Left = left;
                                }
                                switch (corner)
                                {
                                    case "LT":
                                    case "RT":
                                        y = chart.Top + 14;
                                        break;
                                    case "RB":
                                    case "LB":
                                        // Bottom corners end 34 above the chart's bottom edge.
                                        // Example: Top 50, Height 300, box Height 75 gives 50 +
                                        // 300 − 75 − 34 = 241.
                                        y = chart.Height + chart.Top - rect.Height - 34;
                                        break;

                                }
                                rect.Top = y;
                                int top = y;
                                // Same step-down as for Left, applied to Top.
                                while (rect.Top > y)
                                {
                                    top--;
                                    rect.Top = top;
                                }
                            }
                        }
                        // Saves back over the file just written, so the returned path holds the
                        // styled version.
                        book.Save();
                        ShowProgress("Excel文件已生成", 100, 100);

                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    // Callers receive the final output path, including any "(n)" suffix.
                    return datePath;
                }
                else
                {
                    // Reached when the sample file had no records, so no data table can be laid
                    // out.
                    throw new Exception("数据库中没有和模板匹配的数据");
                }

                #endregion
            }
            // Reached only when one of the three input files is missing.
            return null;
        }
    }

}
