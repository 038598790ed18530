/*
 * Turns a binary .dat file, a results text file and an .xlsx template into a filled, paginated
 * workbook, then reopens that workbook with Spire.Xls to restyle its charts and corner text boxes.
 * ToKelifenxiBizhongjiExcel parses the sample records in parallel, sorts them, attaches each one's
 * result by TuyangBianhao, and reads the template's defined names: names on the 数据 sheet mark
 * placeholder cells, and names on the 设置 sheet hold layout settings. The first page block is
 * copied once per extra page, then placeholders are filled per sample, and curve placeholders
 * become NPOI scatter charts with text shapes sharing the chart's anchor. Progress goes through
 * ShowProgress in bands of roughly 0–30, 30–60, 60–90 and 90–100. The saved path is returned, or
 * null if an input file is missing, and an exception is thrown when no samples were parsed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Threading.Tasks;
using System.Reflection;
using NPOI.HSSF.UserModel;
using NPOI.HSSF.Util;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.POIFS.FileSystem;
using ExcelPrinter.Tools;
using ExcelPrinter.Model.Kelifenxi;
using ExcelPrinter.Model;
using NPOI.SS.UserModel.Charts;
using NPOI.WP.UserModel;
using Spire.Xls;
using Spire.Xls.Core;
using System.Drawing;
using System.ComponentModel.Composition;
using Core;
using System.Text;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Returns the full path of the written .xlsx. The record parsing is the only parallel
        /// step, and it is waited for before the results file is read.
        /// </summary>
        private string ToKelifenxiBizhongjiExcel()
        {
            // GB2312 is passed to every parser below, for the .dat header, the .dat records and
            // the results file.
            Encoding encode = Encoding.GetEncoding("GB2312");
            // All three inputs must exist; otherwise nothing is read and the method falls through
            // to return null.
            if (File.Exists(this.FileDatPath) && File.Exists(this.FileTxtPath) && File.Exists(this.FileExcelPath))
            {
                // Set once a curve placeholder is filled; it decides whether the saved file is
                // reopened for the Spire.Xls styling pass.
                bool isNeedOptimizedChart = false;
                List<byte> fileBytes = new List<byte>();
                fileBytes = File.ReadAllBytes(this.FileDatPath).ToList();
                // Header fields used later, such as TuyangZongshu and GongchengBianhao, are parsed
                // from offset 0.
                Kelifenxi_Tuyang<Kelifenxi_Dat_Tuyang_Bizhongji> gongcheng = BLL.ByteToModel.GetKelifenxi_Dat_Base<Kelifenxi_Dat_Tuyang_Bizhongji>(encode, fileBytes, 0);
                // Records have a fixed size: record i starts at 500 + 695 * i, so record 0 is at
                // byte 500 and record 3 at 500 + 2085 = 2585.
                int indexP = 500;
                int dataLength = 695;
                ShowProgress("txt文件加载中...", 0, 0);

                List<Task> tasks = new List<Task>();
                {
                    // One task per record, with i passed as the task state so each task reads its
                    // own offset rather than the shared loop variable. With TuyangZongshu of 0 no
                    // task starts, Datas stays empty, and the exception at the end is thrown.
                    for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                    {
                        tasks.Add(Task.Factory.StartNew(p =>
                        {
                            int temp_i = (int)p;
                            var tuyang = BLL.ByteToModel.GetKelifenxi_Dat_Bizhongji(encode, fileBytes, indexP + dataLength * (int)temp_i, temp_i);
                            // List<T> is not thread-safe, so each add is locked on the list
                            // itself. Records arrive in completion order, not file order.
                            lock (gongcheng.Datas)
                            {
                                gongcheng.Datas.Add(tuyang);
                            }
                        }, i));
                    }
                    // Busy-waits on the calling thread, refreshing progress on every pass, until
                    // every task has completed and every record has been added.
                    while (tasks.Exists(p => p.IsCompleted == false) || gongcheng.Datas.Count < gongcheng.TuyangZongshu)
                    {
                        // A faulted task never adds its record, so the count test would keep the
                        // loop spinning; WaitAll rethrows the failure as an AggregateException,
                        // which leaves the method.
                        if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());
                        int temp = tasks.Count(p => p.IsCompleted == true);
                        int prog = Convert.ToInt32(Math.Ceiling(temp * 100.0 / tasks.Count));
                        // The counter is zero-padded to the width of the total: with 120 tasks the
                        // format is D3 and the text reads 007/120. Overall progress maps 0–100
                        // into 0–30.
                        ShowProgress("txt加载中..." + temp.ToString("D" + tasks.Count.ToString().Length) + "/" + tasks.Count, prog, prog * 0.3);
                    }
                }

                ShowProgress("txt文件加载中...", 100, 30);
                // Puts the unordered parallel results into ascending ShunxuIndex order as compared
                // by StringNumberComparer; sample numbering and placement below follow this order.
                gongcheng.Datas.Sort(new Tools.StringNumberComparer<Kelifenxi_Dat_Tuyang_Bizhongji>(p => p.ShunxuIndex, Tools.StringNumberComparer<Kelifenxi_Dat_Tuyang_Bizhongji>.DirectionType.ASC));

                ShowProgress("CGO文件加载中...", 100, 30);
                // The lambdas above capture fileBytes, so it is reassigned only after the wait
                // loop has seen every task complete.
                fileBytes = File.ReadAllBytes(this.FileTxtPath).ToList();
                var cgo = BLL.ByteToModel.GetKelifenxi_Cgo(encode, fileBytes);
                gongcheng.Chengguo = cgo;
                // Links each sample to its result record; if several results share a
                // TuyangBianhao, Find returns the first.
                foreach (var item in gongcheng.Datas)
                {
                    // A sample with no result of matching TuyangBianhao gets null from Find.
                    item.Chengguo = cgo.Datas.Find(p => p.TuyangBianhao == item.TuyangBianhao);
                }


                ShowProgress("数据模板加载中...", null, 30);
                XSSFWorkbook hssfworkbook = null;
                // The template is read fully into memory, so the template file is not held open
                // while the workbook is edited.
                hssfworkbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(this.FileExcelPath)));
                // dicDatacells and dicDataNeiRongS run in parallel per name: the i-th cell of a
                // name pairs with the i-th saved text, and IndexOf on the cell list finds that
                // text again.
                Dictionary<string, List<ICell>> dicDatacells = new Dictionary<string, List<ICell>>();
                Dictionary<string, List<string>> dicDataNeiRongS = new Dictionary<string, List<string>>();
                Dictionary<string, ICell> dicSettingcells = new Dictionary<string, ICell>();
                for (int j = 0; j < hssfworkbook.NumberOfNames; j++)
                {
                    IName name = hssfworkbook.GetNameAt(j);
                    string sheetname = "数据";
                    // Reading SheetName can throw for some names; such names are treated as 数据
                    // names.
                    try
                    {
                        sheetname = name.SheetName;
                    }
                    catch { }
                    // Names on any other sheet are ignored.
                    if (sheetname == "数据" || sheetname == "设置")
                    {
                        List<ICell> cells = new List<ICell>();
                        List<string> nerongs = new List<string>();
                        // A name may point at several cells as comma-separated references. Each is
                        // resolved to an existing template cell, so a reference to a row or cell
                        // that does not exist makes GetRow or GetCell return null and the next
                        // call fail.
                        var ss1 = name.RefersToFormula.Split(',');
                        for (int kk = 0; kk < ss1.Length; kk++)
                        {
                            CellReference cr1 = new CellReference(ss1[kk]);
                            var cell1 = hssfworkbook.GetSheet(cr1.SheetName).GetRow(cr1.Row).GetCell(cr1.Col);
                            cells.Add(cell1);
                            // The original text is kept before clearing, because data cells can
                            // hold instructions, such as the corner-text lines read for curve
                            // placeholders.
                            nerongs.Add(cell1.ToString());
                            if (sheetname == "数据")
                            {
                                // Clearing happens before pages are copied, so placeholders that
                                // are never filled stay empty on every page.
                                cell1.SetCellValue("");
                            }
                        }
                        if (sheetname == "数据")
                        {
                            // Dictionary.Add throws if the name is already present.
                            dicDatacells.Add(name.NameName, cells);
                            dicDataNeiRongS.Add(name.NameName, nerongs);
                        }
                        else if (sheetname == "设置")
                        {
                            // A setting reads only its first cell.
                            dicSettingcells.Add(name.NameName, cells[0]);
                        }
                    }
                }
                var sheet = hssfworkbook.GetSheet("数据") as XSSFSheet;

                // Samples are required; otherwise the exception below is thrown after the template
                // has been loaded.
                if (gongcheng.Datas.Count > 0)
                {
                    // Settings missing from the template keep these defaults; an absent
                    // DataPlaceDirection, for instance, gives the non-Z order.
                    int yangpinXinxiRows = 0;
                    int tuyangXinxiRows = 0;
                    int yangpinHanliangRows = 0;
                    int jishihanshuiliangRow = 0;
                    int geshabiliRow = 0;
                    int hangshu = 0;
                    int lieshu = 0;
                    int yuanbanhangSpace = 0;
                    int yuanbanliejianhe = 0;
                    NPOI.SS.UserModel.IFont fonts = null;
                    // These three flags are set by Curve lines in curve placeholders. They are
                    // plain locals, so the last Curve line parsed for any sample applies to every
                    // chart in the styling pass.
                    bool isShowChartTitle = true;
                    bool isGradientOpaque = true;
                    bool isGrid = true;
                    string yuanbanbuju = "";
                    foreach (var keyString in dicSettingcells.Keys)
                    {
                        var cell = dicSettingcells[keyString];
                        switch (keyString)
                        {
                            case "LineNumberHeader":
                                yangpinXinxiRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataAreaRowNumber":
                                tuyangXinxiRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "LineNumberFooter":
                                yangpinHanliangRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfHorizontal":
                                hangshu = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfVertical":
                                lieshu = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataPlaceDirection":
                                yuanbanbuju = (cell.StringCellValue);
                                break;
                            case "DataSpaceHorizontal":
                                yuanbanhangSpace = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataSpaceVertical":
                                yuanbanliejianhe = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "CurveTextFont":
                                fonts = cell.CellStyle.GetFont(hssfworkbook);
                                break;
                        }
                    }
                    // gkrows is the height of one page block: header rows, then the sample area,
                    // then footer rows. Example: 6 + 30 + 4 = 40 rows.
                    int gkrows = yangpinXinxiRows + tuyangXinxiRows + yangpinHanliangRows;
                    // Pages needed at hangshu * lieshu samples per page. Example: 13 samples with
                    // hangshu 2 and lieshu 3 give ceil(13 / 6) = 3 pages. If either count is 0 the
                    // division gives infinity and Convert.ToInt32 throws OverflowException.
                    int num = Convert.ToInt32(Math.Ceiling(gongcheng.Datas.Count * 1.0 / (hangshu * lieshu)));
                    foreach (string key in dicDatacells.Keys)
                    {
                        // Project-level values are written before the page rows are copied, so the
                        // copies carry them onto every page. ShiyanRiqi is handled here for header
                        // and footer cells and again per sample inside the sample area.
                        if (key == "GongchengBianhao" || key == "ShiyanRiqi" || key == "Caozuozhe")
                        {
                            // Read by reflection from the header object; values that are neither
                            // string nor DateTime are not written.
                            var value = gongcheng.GetType().GetProperty(key).GetValue(gongcheng, null);
                            if (value is string)
                            {
                                string strvalue = value as string;
                                foreach (var cell in dicDatacells[key])
                                {
                                    if (cell.RowIndex < yangpinXinxiRows || cell.RowIndex >= yangpinXinxiRows + tuyangXinxiRows) //不覆盖图样信息
                                    {
                                        cell.SetCellValue(strvalue);
                                    }
                                }
                            }
                            else if (value is DateTime)
                            {
                                var tempvalue = (DateTime)value;
                                foreach (var cell in dicDatacells[key])
                                {
                                    if (cell.RowIndex < yangpinXinxiRows || cell.RowIndex >= yangpinXinxiRows + tuyangXinxiRows)
                                    {
                                        cell.SetCellValue(tempvalue);
                                    }
                                }
                            }
                        }
                        else if (key == "Now")
                        {
                            // Now is stamped with the time of generation.
                            foreach (var cell in dicDatacells[key])
                            {
                                if (cell.RowIndex < yangpinXinxiRows || cell.RowIndex >= yangpinXinxiRows + tuyangXinxiRows)
                                {
                                    cell.SetCellValue(DateTime.Now);
                                }
                            }
                        }
                    }
                    // Page 0 is the template block itself, so copying starts at page 1, and row j
                    // of the template goes to row i * gkrows + j. Example: with gkrows 40, row 5
                    // of page 2 lands at row 85.
                    for (int i = 1; i < num; i++)
                    {
                        for (int j = 0; j < gkrows; j++)
                        {
                            // Progress counts copied rows over num * gkrows and maps into 30–60
                            // overall.
                            int temp = Convert.ToInt32(Math.Ceiling((i * gkrows + j) * 100.0 / (num * gkrows)));
                            ShowProgress("正在创建数据表格,第" + (i + 1).ToString("D" + num.ToString().Length) + "页,共" + num + "页", temp, temp * 0.3 + 30);
                            ExcelHelper.CopyRow(hssfworkbook, sheet, j, i * gkrows + j);
                        }
                        // Merging runs as a separate pass once every row of the page has been
                        // copied.
                        for (int j = 0; j < gkrows; j++)
                        {
                            ExcelHelper.MergeRowCell(hssfworkbook, sheet, j, i * gkrows + j);
                        }
                    }
                    var ii = dicDatacells.Keys.ToList();
                    List<Kelifenxi_Dat_Tuyang_Bizhongji> done = new List<Kelifenxi_Dat_Tuyang_Bizhongji>();
                    foreach (var keyName in ii)
                    {
                        // Progress advances per placeholder name and maps into 60–90.
                        int progress = Convert.ToInt32(Math.Ceiling((ii.IndexOf(keyName) + 1) * 100.0 / ii.Count));
                        ShowProgress("正在写入数据", progress, progress * 0.3 + 60);

                        for (int i = 0; i < num; i++)
                        {
                            for (int j = 0; j < hangshu; j++)
                            {
                                for (int ii2 = 0; ii2 < lieshu; ii2++)
                                {
                                    int index = i * hangshu * lieshu + j * lieshu + ii2;//排版方向为h
                                    // In Z order samples advance across the horizontal positions
                                    // first. Example with hangshu 2 and lieshu 3 on page 0: at j =
                                    // 1, ii2 = 0 the default order gives index 3 while Z gives 1.
                                    if (yuanbanbuju == "Z")
                                    {
                                        index = i * hangshu * lieshu + ii2 * hangshu + j;
                                    }
                                    // The last page may be partly used; positions at or past
                                    // TuyangZongshu keep their cleared cells.
                                    if (index < gongcheng.TuyangZongshu)
                                    {
                                        foreach (var cell in dicDatacells[keyName])
                                        {
                                            // Only placeholders inside the sample area are filled
                                            // per sample; header and footer cells were handled
                                            // above.
                                            if (cell.RowIndex >= yangpinXinxiRows && cell.RowIndex < yangpinXinxiRows + tuyangXinxiRows)
                                            {
                                                // Only these five names are filled per sample; other
                                                // placeholders in the sample area stay cleared.
                                                if (keyName == "Xuhao" || keyName == "PageNo" || keyName == "TuyangBianhao" || keyName == "ShiyanRiqi" || keyName == "CurveLijingHanliang")
                                                {
                                                    // The placeholder is shifted to page i, then by
                                                    // yuanbanliejianhe rows per vertical position and
                                                    // yuanbanhangSpace columns per horizontal position.
                                                    // Example: gkrows 40, RowIndex 5, spacing 12, i 1,
                                                    // ii2 2 give row 40 + 5 + 24 = 69; ColumnIndex 1,
                                                    // spacing 8, j 1 give column 9. That row and cell
                                                    // must already exist, since neither is created here.
                                                    int rowIndex = gkrows * i + cell.RowIndex + yuanbanliejianhe * ii2;
                                                    int columnIndex = cell.ColumnIndex + yuanbanhangSpace * j;
                                                    var nerong = dicDataNeiRongS[keyName][dicDatacells[keyName].IndexOf(cell)];
                                                    IRow row = sheet.GetRow(rowIndex);
                                                    ICell needCell = row.GetCell(columnIndex);
                                                    // After the sort, index is the sample's position in
                                                    // ShunxuIndex order.
                                                    var data = gongcheng.Datas[index];
                                                    if (keyName == "Xuhao")
                                                    {

                                                        // Xuhao is the 1-based running sample number across
                                                        // all pages; PageNo below is the 1-based page.
                                                        needCell.SetCellValue(index + 1);
                                                    }
                                                    else if (keyName == "PageNo")
                                                    {
                                                        needCell.SetCellValue(i + 1);

                                                    }
                                                    else if (keyName == "TuyangBianhao" || keyName == "ShiyanRiqi")
                                                    {
                                                        var pi = data.GetType().GetProperty(keyName);
                                                        if (pi != null)
                                                        {
                                                            var obj = pi.GetValue(data, null);
                                                            // A float is written only when positive; zero or a
                                                            // negative value falls through and, not being a
                                                            // string, leaves the cell empty. Values of any other
                                                            // type are not written either.
                                                            if (obj is float)
                                                            {
                                                                float tempvalue = (float)obj;
                                                                if (tempvalue > 0)
                                                                {
                                                                    needCell.SetCellValue((float)tempvalue);
                                                                    continue;
                                                                }
                                                            }
                                                            if (obj is string)
                                                            {
                                                                string tempvalue = (string)obj;
                                                                needCell.SetCellValue(tempvalue);
                                                                continue;
                                                            }
                                                        }
                                                    }
                                                    else if (keyName == "CurveLijingHanliang")
                                                    {

                                                        // The chart is anchored to the area around needCell
                                                        // returned by GetMergedCellAnchor, and the corner
                                                        // shapes below reuse that anchor; the styling pass
                                                        // relies on this to pair shapes with charts by equal
                                                        // Left and Top.
                                                        XSSFDrawing drawing = sheet.CreateDrawingPatriarch() as XSSFDrawing;
                                                        XSSFClientAnchor anchor = GetMergedCellAnchor(sheet, drawing, needCell) as XSSFClientAnchor;

                                                        XSSFChart chart = drawing.CreateChart(anchor) as XSSFChart;
                                                        chart.SetTitle("粒径含量与粒径关系曲线");
                                                        IScatterChartData<double, double> data1 = chart.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis.Crosses = (AxisCrosses.AutoZero);
                                                        // The x axis uses a base-10 log scale with its
                                                        // direction reversed (MaxToMin).
                                                        bottomAxis.Orientation = AxisOrientation.MaxToMin;
                                                        bottomAxis.LogBase = 10;
                                                        bottomAxis.IsVisible = true;
                                                        IValueAxis leftAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        leftAxis.Crosses = AxisCrosses.Max;
                                                        leftAxis.IsVisible = true;
                                                        List<double> list = data.CurveX_Lijings;
                                                        List<double> list2 = data.CurveY_Baifenhanliangs;
                                                        // A series is added only when there are at least two
                                                        // x values. Its title lijinghanliang is what the
                                                        // styling pass looks for when setting axis ranges
                                                        // and the line style.
                                                        if (list.Count > 1)
                                                        {
                                                            IChartDataSource<double> listDate1 = DataSources.FromArray(list.ToArray());
                                                            IChartDataSource<double> listDate2 = DataSources.FromArray(list2.ToArray());
                                                            data1.AddSeries(listDate1, listDate2).SetTitle("lijinghanliang");
                                                        }



                                                        done.Add(data);
                                                        chart.Plot(data1, bottomAxis, leftAxis);
                                                        // The template text saved for this placeholder holds
                                                        // one instruction per line, each TAG@content. RT,
                                                        // RB, LT and LB choose a corner builder;
                                                        // Curve@key:value sets one of the three chart flags,
                                                        // true only when the value is 1.
                                                        var neirongs = dicDataNeiRongS[keyName][dicDatacells[keyName].IndexOf(cell)].Split('\n');
                                                        StringBuilder RT = new StringBuilder();
                                                        StringBuilder RB = new StringBuilder();
                                                        StringBuilder LT = new StringBuilder();
                                                        StringBuilder LB = new StringBuilder();
                                                        StringBuilder sb = null;
                                                        foreach (string sss in neirongs)
                                                        {
                                                            var dd = sss.Split('@');
                                                            // A line without @ has no dd[1] and throws
                                                            // IndexOutOfRangeException.
                                                            var sbb = dd[1].Split(',');
                                                            var typeString = dd[0];
                                                            // There is no default case: a line with any other
                                                            // tag keeps sb from the previous line, so its text
                                                            // joins the last corner chosen, or is dropped when
                                                            // no corner was chosen yet or the previous line was
                                                            // Curve.
                                                            switch (typeString)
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
                                                                case "Curve":
                                                                    sb = null;
                                                                    var tempss = dd[1].Split(':');
                                                                    typeString = tempss[0];
                                                                    switch (typeString)
                                                                    {
                                                                        case "显示标题":
                                                                            isShowChartTitle = tempss[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明":
                                                                            isGradientOpaque = tempss[1] == "1";
                                                                            break;
                                                                        case "网格线":
                                                                            isGrid = tempss[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            if (sb != null)
                                                            {
                                                                // Successive lines for one corner are separated by a
                                                                // line break. The newline from AppendLine ends with
                                                                // \n, so text that already ends a line gets no
                                                                // second break.
                                                                if (sb.Length > 0 && !(sb.ToString().EndsWith("\n")))
                                                                {
                                                                    sb.AppendLine();
                                                                }
                                                                // sbb[0] is literal prefix text, and the remaining
                                                                // comma parts are fields written name$suffix$digits,
                                                                // with absent parts left empty. Example:
                                                                // RT@d60=,D60$mm$3 gives prefix d60=, name D60,
                                                                // suffix mm and digits 3; the prefix and these lists
                                                                // go to GetItemDataString, which builds the line.
                                                                string addString = sbb[0];
                                                                if (sbb.Length > 1)
                                                                {
                                                                    List<string> _Names = new List<string>();
                                                                    List<string> _suffixStrings = new List<string>();//后面的文字
                                                                    List<string> _decimalDigitsStrings = new List<string>();//小数点后几位
                                                                    for (int i1 = 1; i1 < sbb.Length; i1++)
                                                                    {
                                                                        string _decimalDigitsString = "";
                                                                        string _suffixString = "";
                                                                        var subssss = sbb[i1].Split('$');

                                                                        string _name = subssss[0];
                                                                        if (subssss.Length > 1)
                                                                        {
                                                                            _suffixString = subssss[1];
                                                                        }
                                                                        if (subssss.Length > 2)
                                                                        {
                                                                            _decimalDigitsString = subssss[2];
                                                                        }
                                                                        _Names.Add(_name);
                                                                        _suffixStrings.Add(_suffixString);
                                                                        _decimalDigitsStrings.Add(_decimalDigitsString);
                                                                    }
                                                                    sb.Append(GetItemDataString(data, addString, _Names, _suffixStrings, _decimalDigitsStrings));
                                                                }
                                                                else
                                                                {
                                                                    // With no fields, the prefix is appended as it
                                                                    // stands.
                                                                    sb.Append(addString);
                                                                }
                                                            }
                                                        }
                                                        // Each corner text ends with its own tag on a last
                                                        // line, which GetEnd2Code reads later to place the
                                                        // shape. Each non-empty builder gets its own shape.
                                                        XSSFRichTextString richtext = null;
                                                        // richtext is non-null whenever at least one corner
                                                        // has text, and that gates the shape loop below.
                                                        if (RT.Length > 0)
                                                        {
                                                            RT.AppendLine();
                                                            RT.Append("RT");
                                                            richtext = new XSSFRichTextString(RT.ToString());
                                                        }
                                                        if (RB.Length > 0)
                                                        {
                                                            RB.AppendLine();
                                                            RB.Append("RB");
                                                            richtext = new XSSFRichTextString(RB.ToString());
                                                        }
                                                        if (LT.Length > 0)
                                                        {
                                                            LT.AppendLine();
                                                            LT.Append("LT");
                                                            richtext = new XSSFRichTextString(LT.ToString());
                                                        }
                                                        if (LB.Length > 0)
                                                        {
                                                            LB.AppendLine();
                                                            LB.Append("LB");
                                                            richtext = new XSSFRichTextString(LB.ToString());
                                                        }

                                                        if (richtext != null)
                                                        {
                                                            foreach (var cornerSb in new[] { RT, RB, LT, LB })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                // Every shape shares the chart's anchor; each is
                                                                // moved to its corner only in the styling pass.
                                                                XSSFSimpleShape tempShape = drawing.CreateSimpleShape(anchor);
                                                                tempShape.ShapeType = 5;
                                                                tempShape.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        isNeedOptimizedChart = true;
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Names are copied into a list first so removal does not alter the collection
                    // being enumerated; removing them strips the placeholder and setting
                    // definitions from the output.
                    var allNames = hssfworkbook.GetAllNames().Select(p => p.NameName).ToList();
                    foreach (var item in allNames)
                    {
                        hssfworkbook.RemoveName(item);
                    }

                    // The 设置 and 标记说明 sheets serve only the template and are removed. The data
                    // sheet's index is looked up afterwards because removals shift sheet indexes.
                    hssfworkbook.RemoveSheetAt(hssfworkbook.GetSheetIndex("设置"));
                    hssfworkbook.RemoveSheetAt(hssfworkbook.GetSheetIndex("标记说明"));
                    hssfworkbook.SetActiveSheet(hssfworkbook.GetSheetIndex(sheet.SheetName));

                    // Output goes into a folder named by the project number after
                    // GetTargetFileName, created if missing.
                    string directory = OutExcelKelifenxiBizhongjiDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(directory))
                    {
                        Directory.CreateDirectory(directory);
                    }
                    int ii1 = 0;
                    string aa = directory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    // An existing file is never overwritten: with P.xlsx and P(1).xlsx present,
                    // the loop stops at P(2).xlsx.
                    while (File.Exists(aa))
                    {
                        ii1++;
                        aa = directory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + ii1 + ").xlsx";
                    }
                    // From here directory holds the file path, which the Spire pass opens and the
                    // method returns.
                    directory = aa;
                    ShowProgress("正在生成文件", null, 90);
                    // No file exists at this path, so OpenOrCreate creates it.
                    FileStream fs = new FileStream(directory, FileMode.OpenOrCreate);
                    hssfworkbook.Write(fs, true);
                    fs.Flush();
                    fs.Close();
                    ShowProgress("Excel文件已生成", 100, 90);

                    // The styling pass runs only when at least one curve placeholder was filled.
                    if (isNeedOptimizedChart)
                    {
                        ShowProgress("正在优化曲线", 0, 90);

                        // The workbook written by NPOI is reopened with Spire.Xls, and ActiveSheet
                        // is taken as the sheet to style, matching the sheet made active before
                        // saving.
                        Workbook workbook = new Workbook();
                        workbook.LoadFromFile(directory);
                        Worksheet sheet1 = workbook.ActiveSheet;
                        Spire.Xls.Core.IFont fonts1 = null;
                        // Corner text uses the font of the CurveTextFont setting cell, or 宋体 at 8
                        // points when that setting is absent.
                        if (fonts == null)
                        {
                            fonts1 = workbook.CreateFont(new System.Drawing.Font("宋体", 8));
                        }
                        else
                        {
                            fonts1 = workbook.CreateFont(new System.Drawing.Font(fonts.FontName, Convert.ToSingle(fonts.FontHeightInPoints)));
                        }
                        // Rectangle shapes are the corner text boxes; each is restyled and resized
                        // to fit its text.
                        for (int iiii = 0; iiii < sheet1.RectangleShapes.Count; iiii++)
                        {
                            double progress = (iiii + 1) * 100.0 / sheet1.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", progress, progress * 0.05 + 90);
                            var t1 = sheet1.RectangleShapes[iiii];
                            // With the transparency flag off (it starts on), boxes get a white
                            // fill and a solid black border.
                            if (isGradientOpaque == false)
                            {
                                t1.Fill.ForeColor = System.Drawing.Color.White;
                                t1.Line.DashStyle = Spire.Xls.ShapeDashLineStyleType.Solid;
                                t1.Line.ForeColor = System.Drawing.Color.Black;
                            }
                            // The font is applied both before and after HtmlString is read and
                            // reassigned, so the text ends with the chosen font.
                            t1.RichText.SetFont(0, t1.RichText.Text.Length - 1, fonts1);
                            var key = t1.HtmlString;
                            t1.HtmlString = key;
                            t1.RichText.SetFont(0, t1.RichText.Text.Length - 1, fonts1);
                            var oldwidth = t1.Width;
                            var oldheight = t1.Height;
                            // The new box size follows the measured text: a measured width of 90
                            // gives 22 + 130 = 152, and a measured height of 45 gives 10 + 65 =
                            // 75.
                            var size = MeasureRichText(t1.RichText);

                            var newWidth = Convert.ToInt32(22 + size.X * 130.0 / 90.0);
                            t1.Width = newWidth;
                            var newHeight = Convert.ToInt32(10 + size.Y * 130.0 / 90.0);
                            t1.Height = newHeight;
                        }

                        for (int iiii = 0; iiii < sheet1.Charts.Count; iiii++)
                        {
                            double progress = (iiii + 1) * 100.0 / sheet1.Charts.Count;
                            ShowProgress("正在优化曲线", progress, progress * 0.05 + 95);
                            var chart = sheet1.Charts[iiii];

                            // Corner boxes are paired with this chart by exact Left and Top
                            // equality, which holds because they share its anchor; this pairing
                            // has to happen before the chart is shifted below.
                            List<IRectangleShape> list = new List<IRectangleShape>();
                            for (int jj = 0; jj < sheet1.RectangleShapes.Count; jj++)
                            {
                                if (sheet1.RectangleShapes[jj].Left == chart.Left && sheet1.RectangleShapes[jj].Top == chart.Top)
                                {
                                    list.Add(sheet1.RectangleShapes[jj]);
                                }
                            }
                            if (isShowChartTitle)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }
                            #region 调整位置
                            // The chart is shrunk by 3 and shifted by 2 in each direction; the
                            // corner positions computed later use these new values.
                            chart.Width = chart.Width - 3;
                            chart.Height = chart.Height - 3;
                            chart.Top = chart.Top + 2;
                            chart.Left = chart.Left + 2;
                            #endregion
                            chart.ChartArea.Border.Color = Color.Transparent;
                            // Axis ranges follow the first series only: 0 to 105 in steps of 10 on
                            // the value axis, and 0.001 to 300 with minor gridlines on the
                            // category axis.
                            var name = chart.Series.Count > 0 ? chart.Series[0].Name : null;
                            if (name != null && name.StartsWith("lijinghanliang"))
                            {
                                chart.PrimaryValueAxis.MaxValue = 105;
                                chart.PrimaryValueAxis.MinValue = 0;
                                chart.PrimaryValueAxis.MajorUnit = 10;

                                chart.PrimaryCategoryAxis.MaxValue = 300;
                                chart.PrimaryCategoryAxis.MinValue = 0.001;
                                chart.PrimaryCategoryAxis.HasMinorGridLines = true;
                            }
                            // Each series whose name starts with lijinghanliang is redrawn as a
                            // smoothed black line with small circle markers.
                            for (int kkk = 0; kkk < chart.Series.Count; kkk++)
                            {
                                name = chart.Series[kkk].Name;
                                if (name != null && name.StartsWith("lijinghanliang"))
                                {
                                    chart.Series[kkk].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLineMarkers;
                                    chart.Series[kkk].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                    chart.Series[kkk].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.Circle;
                                    chart.Series[kkk].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                    chart.Series[kkk].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                    chart.Series[kkk].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                    chart.Series[kkk].Format.LineProperties.Color = Color.Black;
                                    chart.Series[kkk].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                }
                            }
                            // Gridlines are light gray and narrow, tick marks are removed, and
                            // minor gridlines are added only on axes that use a log scale.
                            if (isGrid)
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
                                if (chart.PrimaryCategoryAxis.IsLogScale)
                                {
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                                    chart.PrimaryCategoryAxis.HasMinorGridLines = true;
                                }
                            }
                            foreach (var item in list)
                            {
                                // GetEnd2Code reads the corner tag appended to the box text. Left
                                // boxes sit 58 to the right of the chart's left edge, and right
                                // boxes end 25 short of its right edge; an unrecognised tag leaves
                                // both targets at 0.
                                string key = GetEnd2Code(item.RichText);
                                int newleft = 0;
                                int newtop = 0;
                                switch (key)
                                {
                                    case "LT":
                                    case "LB":
                                        newleft = chart.Left + 58;
                                        break;
                                    case "RT":
                                    case "RB":
                                        newleft = chart.Width + chart.Left - item.Width - 25;
                                        break;
                                }
                                item.Left = (newleft);
                                int temp = newleft;
                                // Left can be stored slightly larger than the value set, so the
                                // box is nudged left one unit at a time until it is at or left of
                                // the target. Because temp-- decrements after the write, the first
                                // pass rewrites newleft and the next writes newleft - 1.
                                while (item.Left > newleft)
                                {
                                    item.Left = temp--;
                                }
                                switch (key)
                                {
                                    case "LT":
                                    case "RT":
                                        // Top boxes sit 14 below the chart's top edge, and bottom
                                        // boxes end 34 above its bottom edge.
                                        newtop = chart.Top + 14;
                                        break;
                                    case "RB":
                                    case "LB":
                                        newtop = chart.Height + chart.Top - item.Height - 34;
                                        break;
                                }
                                item.Top = (newtop);
                                //只有Left和top相等还有误差
                                temp = newtop;
                                // The same downward correction as for Left, one unit per pass.
                                while (item.Top > newtop)
                                {
                                    item.Top = temp--;
                                }
                            }
                        }
                        // Save writes back to the same path that was loaded.
                        workbook.Save();
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    return directory;
                }
                else
                {
                    // Thrown when the .dat file yields no samples, after the template was loaded
                    // but before any file is written.
                    throw new Exception("数据库中没有和模板匹配的数据");
                }
            }

            // Reached only when one of the three input files is missing.
            return null;
        }
    }
}
