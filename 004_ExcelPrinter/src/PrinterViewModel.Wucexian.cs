/*
 * Builds an Excel report from a binary txt data file and an xlsx template. The txt header and its
 * fixed-size sample records are parsed in parallel, sorted, and written into copies of the
 * template's page block on the sheet named "数据". Defined names in the template say where each
 * field goes, and the names on "设置" supply layout numbers such as header, data-band and footer row
 * counts, slots per page and slot spacing. Charts and corner text shapes are built with NPOI, and
 * the workbook is saved under a new file name. When any curve was drawn, the file is reopened with
 * Spire.Xls to restyle the charts, size the text shapes and move them into the chart corners, with
 * progress reported through ShowProgress at every stage.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows;
using System.Windows.Documents;

using Core;

using Microsoft.Win32;
using System.Threading.Tasks;

using System.Drawing;

using System.Drawing.Printing;


using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;

using Spire.Xls;

using ExcelPrinter.Tools;
using System.Windows.Controls;
using NPOI.SS.Util;





namespace ExcelPrinter
{
    public partial class PrinterViewModel: PropertyChangedBase
    {
        /// <summary>
        /// Returns the path of the written xlsx, or null when FileTxtPath or FileExcelPath does not
        /// exist. It throws when the txt yields no sample records, and exceptions from parsing,
        /// template reading or saving propagate to the caller. Both input files are read whole into
        /// memory, and the template file on disk is only read; the result is always written to a
        /// new file under OutExcelWucexianDirectory.
        /// </summary>
        private string ToWucexianExcel()
        {
            // Text fields in the txt are decoded with GB2312, and this same encoding object is
            // passed to every ByteToModel parse call, for the header and for every record.
            Encoding encode = Encoding.GetEncoding("GB2312");
            if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                bool hasCurveData = false;
                // The whole file is held as one byte list that the header parse and every record
                // task read from; none of them writes to it.
                List<byte> fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                // The header parse supplies TuyangZongshu, the record count that drives both the
                // task loop and the wait below, plus the project-level fields later written into
                // header and footer cells.
                ExcelPrinter.Model.Wucexian.Wucexian_Txt_Gongcheng gongcheng = ExcelPrinter.BLL.ByteToModel.GetWucexian_Txt_Gongcheng(encode, fileBytes);

                // The record format is inferred from the file size: after an 81-byte header, a
                // body that divides evenly into 1924-byte records means version 2, anything else
                // means version 1. Example: 81 + 3 × 1924 = 5853 bytes gives 5772 % 1924 = 0, so
                // version 2; 81 + 3 × 916 = 2829 bytes gives 2748 % 1924 = 824, so version 1.
                if ((new FileInfo(FileTxtPath).Length - 81) % 1924 == 0)
                {
                    gongcheng.Version = 2;
                }
                else
                {
                    gongcheng.Version = 1;
                }

                // indexP is captured by every task below. It is written and then read only inside
                // the lock on Txt_Tuyangs, so each task computes and uses its own offset before
                // another task can overwrite it.
                int indexP = 81;
                // dataLength is the fixed record size for the detected version, 916 or 1924 bytes,
                // used to step from one record to the next after the header.
                int dataLength = 0;

                switch (gongcheng.Version)
                {
                    case 1:
                        dataLength=916;
                        
                    break;
                    case 2:
                        dataLength=1924;
                    break;
                }

                // The third ShowProgress argument is the overall position. Loading runs from 0 to
                // 30, page copying from 30 to 60, cell writing from 60 to 90, and the chart pass
                // from 90 to 100.
                ShowProgress("txt文件加载中...",0,0);
                List<Task>allTask=new List<Task>();
                // One task is started per record, with the record number passed as task state so
                // each delegate gets its own index and not the shared loop variable. Records reach
                // Txt_Tuyangs in whatever order the tasks finish, which is why the list is sorted
                // afterwards.
                for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                {
                    switch (gongcheng.Version)
                    {
                        case 1:
                            allTask.Add(Task.Factory.StartNew(
                                delegate(object o)
                                {
                                    int tuyangTxtIndex = Convert.ToInt32(o);
                                    lock (gongcheng.Txt_Tuyangs)
                                    {
                                        // A record's offset is the header size plus its index
                                        // times the record size. For version 1, record 2 starts at
                                        // 81 + 2 × 916 = 1913.
                                        indexP = 81 + tuyangTxtIndex * dataLength;
                                        gongcheng.Txt_Tuyangs.Add(ExcelPrinter.BLL.ByteToModel.GetWucexian_Txt_Tuyang_v1(encode, fileBytes, indexP, tuyangTxtIndex));
                                    }

                                }
                                    , i));
                        break;
                        case 2:
                            allTask.Add(Task.Factory.StartNew(
                                delegate(object o)
                                {
                                    int tuyangTxtIndex = Convert.ToInt32(o);
                                    lock (gongcheng.Txt_Tuyangs)
                                    {
                                        // The offset rule is the same with 1924-byte records, so
                                        // record 2 starts at 81 + 2 × 1924 = 3929.
                                        indexP = 81 + tuyangTxtIndex * dataLength;
                                        gongcheng.Txt_Tuyangs.Add(ExcelPrinter.BLL.ByteToModel.GetWucexian_Txt_Tuyang_v2(encode, fileBytes, indexP, tuyangTxtIndex));
                                    }

                                }
                                    , i));
                        break;
                    }
                }
                // The loop polls until no task is Running and the list holds TuyangZongshu
                // entries. Tasks still queued are not Running, so the count check keeps the loop
                // going until they too have added their records. The loop spins on the calling
                // thread and updates progress on every pass.
                while (allTask.Exists(p=>p.Status==TaskStatus.Running)||gongcheng.Txt_Tuyangs.Count<gongcheng.TuyangZongshu){
                    // When any task has faulted, WaitAll waits for the rest and then throws an
                    // AggregateException carrying the failures, which ends the method.
                    if (allTask.Any(p => p.IsFaulted)) Task.WaitAll(allTask.ToArray());
                    int count=allTask.Count(p=>p.Status==TaskStatus.RanToCompletion);
                    // This is the percentage of finished tasks, rounded up. With 7 of 120 done it
                    // is ceil(5.83) = 6, shown on the overall bar as 6 × 0.3 = 1.8.
                    int per=Convert.ToInt32(Math.Ceiling(count*100.0/allTask.Count));
                    // The count is zero-padded to the width of the total, so 7 of 120 displays as
                    // 007/120.
                    ShowProgress("txt加载中..."+count.ToString("D"+allTask.Count.ToString().Length)+"/"+allTask.Count,per,per*0.3);
                }
                ShowProgress("txt文件加载中...",100,30);

                // Sorting restores a fixed order after the parallel adds: records go in ascending
                // ShunxuIndex through StringNumberComparer. Every later index into Txt_Tuyangs
                // relies on this order, from the sequence number to the pairing of charts with
                // records.
                gongcheng.Txt_Tuyangs.Sort(new ExcelPrinter.Tools.StringNumberComparer<ExcelPrinter.Model.Wucexian.Wucexian_Txt_Tuyang>(p => p.ShunxuIndex, ExcelPrinter.Tools.StringNumberComparer<ExcelPrinter.Model.Wucexian.Wucexian_Txt_Tuyang>.DirectionType.ASC));

                ShowProgress("数据模板加载中...", null, 30);
                XSSFWorkbook xssfWorkbook = null;
                // The template is opened from an in-memory copy of its bytes, so every change
                // below stays in memory until the result is written to a new file.
                xssfWorkbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));

                // For each defined name on "数据", cellsDic holds its cells and valuesDic holds the
                // text those cells had in the template, index for index. For names on "设置",
                // settingsIcellDic keeps only the first referenced cell.
                Dictionary<string, List<ICell>> cellsDic = new Dictionary<string, List<ICell>>();
                Dictionary<string,List<string>> valuesDic=new Dictionary<string,List<string>>();
                Dictionary<string,ICell>settingsIcellDic=new Dictionary<string,ICell>();
                for (int i = 0; i < xssfWorkbook.NumberOfNames; i++)
                {
                    var name = xssfWorkbook.GetNameAt(i);
                    // If SheetName cannot be read, the name is treated as belonging to "数据".
                    string sheetName = "数据";
                    try
                    {
                        sheetName = name.SheetName;
                    }
                    catch { }

                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        List<ICell> cells = new List<ICell>();
                        List<string> values = new List<string>();
                        // A name may refer to several cells separated by commas, and each part is
                        // parsed as its own reference. The referenced row and cell must exist in
                        // the template for the lookup chain to return a cell.
                        string[] cellReferenceArray = name.RefersToFormula.Split(',');
                        for (int j = 0; j < cellReferenceArray.Length; j++)
                        {
                            CellReference cr = new CellReference(cellReferenceArray[j]);
                            ICell cell = xssfWorkbook.GetSheet(cr.SheetName).GetRow(cr.Row).GetCell(cr.Col);
                            cells.Add(cell);
                            // The template text is captured before the cell is blanked. For curve
                            // cells, this saved text is the corner-text specification parsed
                            // later.
                            values.Add(cell.ToString());
                            if (sheetName == "数据")
                            {
                                // Data cells are emptied so the copies made for later pages start
                                // blank, apart from what the header and footer step writes.
                                cell.SetCellValue("");
                            }

                        }
                        if (sheetName == "数据")
                        {
                            // Dictionary.Add throws on a repeated name, so each name can be
                            // registered only once.
                            cellsDic.Add(name.NameName, cells);
                            valuesDic.Add(name.NameName, values);
                        }
                        else if (sheetName == "设置")
                        {
                            // A settings name needs only one cell; any further cells in its
                            // reference are ignored.
                            settingsIcellDic.Add(name.NameName, cells[0]);
                        }
                    }

                }

                // SheetData is the sheet every record value, page copy, chart and shape below is
                // written to.
                XSSFSheet SheetData = xssfWorkbook.GetSheet("数据") as XSSFSheet;

                if (gongcheng.Txt_Tuyangs.Count > 0)
                {
                    // Layout settings stay zero when the template lacks the matching name.
                    // ShowTitle, ShowBackGround and ShowGrid start as true and can be switched off
                    // by Curve lines in a curve cell's template text.
                    int HeadRowIndex = 0;
                    int FootRowIndex = 0;

                    int DataAreaRowNumber=0;

                    int DataNumberOfVertical = 0;
                    int DataNumberOfHorizontal = 0;

                    int DataSpaceHorizontal = 0;
                    int DataSpaceVertical = 0;
                    IFont DataTextFont = null;
                    bool ShowTitle = true;
                    bool ShowBackGround = true;
                    bool ShowGrid = true;

                    string DataPlaceDirection = "";
                    // Each setting is matched by the text of its defined name, and unknown names
                    // are ignored. Numeric settings go through Convert.ToInt32, which rounds to
                    // the nearest integer and sends halves to the even neighbour, so 2.5 becomes 2
                    // and 3.5 becomes 4.
                    foreach (var item in settingsIcellDic.Keys)
                    {
                        ICell cellData = settingsIcellDic[item];
                        switch (item)
                        {
                            case "LineNumberHeader":
                                {
                                    HeadRowIndex = Convert.ToInt32(cellData.NumericCellValue);
                                    break;
                                }
                            case "DataAreaRowNumber":
                                {
                                    DataAreaRowNumber = Convert.ToInt32(cellData.NumericCellValue);
                                    break;
                                }
                            case "LineNumberFooter":
                                {
                                    FootRowIndex = Convert.ToInt32(cellData.NumericCellValue);
                                    break;
                                }
                            case "DataNumberOfHorizontal":
                                {
                                    DataNumberOfHorizontal = Convert.ToInt32(cellData.NumericCellValue);
                                    break;
                                }
                            case "DataNumberOfVertical":
                                {
                                    DataNumberOfVertical = Convert.ToInt32(cellData.NumericCellValue);
                                    break;
                                }

                            case "DataPlaceDirection":
                                {
                                    DataPlaceDirection = cellData.StringCellValue;
                                    break;
                                }
                            case "DataSpaceHorizontal":
                                {
                                    DataSpaceHorizontal = Convert.ToInt32(cellData.NumericCellValue);
                                    break;
                                }
                            case "DataSpaceVertical":
                                {
                                    DataSpaceVertical = Convert.ToInt32(cellData.NumericCellValue);
                                    break;
                                }
                            case "CurveTextFont":
                                {
                                    // Only the font of this cell's style is kept. The Spire pass
                                    // later uses it for every corner text shape.
                                    DataTextFont = cellData.CellStyle.GetFont(xssfWorkbook);
                                    break;
                                }

                        }
                    }

                    int singelPageWellNumber = 1;
                    // This is the height in rows of one page block: header rows, then data-band
                    // rows, then footer rows. With 5 + 20 + 3 = 28, page index p starts at row p ×
                    // 28.
                    singelPageWellNumber = HeadRowIndex + DataAreaRowNumber + FootRowIndex;


                    // This is the number of pages needed for all records at H × V slots per page,
                    // rounded up; 25 records with 2 × 3 slots gives ceil(25 / 6) = 5 pages. If
                    // either slot count is zero, the division yields infinity and Convert.ToInt32
                    // throws OverflowException.
                    int PageNumber = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1.0 / (DataNumberOfHorizontal * DataNumberOfVertical)));

                    // Header and footer cells are filled before any page is copied, so every
                    // copied page carries the same project values. Cells inside the data band are
                    // skipped here and left to the per-record loop.
                    foreach (string item in cellsDic.Keys)
                    {
                        if ((item == "GongchengBianhao") || (item == "ShiyanRiqi") ||(item == "Caozuozhe"))
                        {
                            // These three names are read by reflection from the header model, so
                            // GetProperty must find a property with exactly that name. A value
                            // that is neither string nor DateTime falls through and writes
                            // nothing.
                            object value = gongcheng.GetType().GetProperty(item).GetValue(gongcheng, null) ;
                            if (value is string)
                            {
                                string valueStr = value as string;
                                foreach (var cell in cellsDic[item])
                                {
                                    if ((cell.RowIndex < HeadRowIndex) || (cell.RowIndex >= HeadRowIndex + DataAreaRowNumber))
                                    {
                                        cell.SetCellValue(valueStr);
                                    }
                                }
                                continue;
                            }
                            if (value is DateTime)
                            {
                                DateTime date = (DateTime)value;
                                foreach (var cell in cellsDic[item])
                                {
                                    if ((cell.RowIndex < HeadRowIndex) || (cell.RowIndex >= HeadRowIndex + DataAreaRowNumber))
                                    {
                                        cell.SetCellValue(date);
                                    }
                                }
                                continue;
                            }
                        }
                        if (item == "Now")
                        {
                            foreach (var cell in cellsDic[item])
                            {
                                if ((cell.RowIndex < HeadRowIndex) || (cell.RowIndex >= HeadRowIndex + DataAreaRowNumber))
                                {
                                    // Every cell named Now outside the data band gets the time at
                                    // which the report is built.
                                    cell.SetCellValue(DateTime.Now);
                                }
                            }
                        }
                    }



                    // The template block itself is page 1, so copying starts at page index 1. Each
                    // row of the block is copied to the same offset in the new page; with 28 rows,
                    // page index 2 receives rows 0 to 27 at rows 56 to 83.
                    for (int pageIndex = 1; pageIndex < PageNumber; pageIndex++)
                    {
                        for (int i = 0; i < singelPageWellNumber; i++)
                        {
                            int per = Convert.ToInt32(Math.Ceiling((pageIndex * singelPageWellNumber + i) * 100.0 / (PageNumber * singelPageWellNumber)));
                            ShowProgress("正在创建数据表格,第" + (pageIndex + 1).ToString("D" + PageNumber.ToString().Length) + "页,共" + PageNumber + "页", per, per * 0.3 + 30);
                            ExcelHelper.CopyRow(xssfWorkbook, SheetData, i, pageIndex * singelPageWellNumber + i);
                        }
                        // Merged regions are handled in a second pass, after all rows of the page
                        // exist, using the same pairs of source and target rows.
                        for (int i = 0; i < singelPageWellNumber; i++)
                        {
                            ExcelHelper.MergeRowCell(xssfWorkbook, SheetData, i, pageIndex * singelPageWellNumber + i);
                        }
                    }

                    List<string> itemNameList = cellsDic.Keys.ToList();
                    // Only these names get per-record values inside the data band; cells of any
                    // other name in the band stay blank.
                    string[] tuyangItemNames = new string[] { "Xuhao", "PageNo", "ZuankongBianhao", "TuyangBianhao", "TuyangMingcheng", "QutuShendu", "Midu", "ShiyanRiqi", "CurveYingliYingbian" };


                    // One entry is added for each chart, in the order the charts are created. The
                    // Spire pass pairs the i-th chart with the i-th entry to scale its axes.
                    List<Model.Wucexian.Wucexian_Txt_Tuyang> usedTuyangList = new List<Model.Wucexian.Wucexian_Txt_Tuyang>();

                    // Names form the outer loop, so each name is written across all pages and
                    // slots before the next one starts. Progress counts names and runs from 60 to
                    // 90 overall.
                    foreach (string itemName in itemNameList)
                    {
                        int per = Convert.ToInt32(Math.Ceiling((itemNameList.IndexOf(itemName) + 1) * 100.0 / itemNameList.Count));
                        ShowProgress("正在写入数据", per, per * 0.3 + 60);

                        for (int pageIndex = 0; pageIndex < PageNumber; pageIndex++)
                        {
                            for (int h = 0; h < DataNumberOfHorizontal; h++)
                            {
                                for (int v = 0; v < DataNumberOfVertical; v++)
                                {
                                    // The default order fills each column of slots from top to
                                    // bottom before moving right, using h × V + v. With H = 2 and
                                    // V = 3 on page 0, the slot at h = 1, v = 0 holds record 3.
                                    int indexOfTuyangTxt = pageIndex * DataNumberOfHorizontal * DataNumberOfVertical + h * DataNumberOfVertical + v;
                                    // Direction Z fills each row of slots from left to right
                                    // first, using v × H + h. The same slot at h = 1, v = 0 then
                                    // holds record 1.
                                    if (DataPlaceDirection == "Z")
                                    {
                                        indexOfTuyangTxt = pageIndex * DataNumberOfHorizontal * DataNumberOfVertical + v * DataNumberOfHorizontal + h;
                                    }
                                    // Slots past the last record on the final page are left blank.
                                    if (indexOfTuyangTxt < gongcheng.TuyangZongshu)
                                    {
                                        foreach (ICell cell in cellsDic[itemName])
                                        {
                                            // Only cells inside the data band are repeated per
                                            // slot. The template cell's own position is slot 0 on
                                            // the first page.
                                            if ((cell.RowIndex >= HeadRowIndex) && (cell.RowIndex < HeadRowIndex + DataAreaRowNumber))
                                            {
                                                if (!tuyangItemNames.Contains(itemName))
                                                    continue;
                                                // The target row shifts by the page block and by the
                                                // vertical slot spacing, and the target column
                                                // shifts by the horizontal slot spacing. Example:
                                                // with a 28-row block, page index 1, template row 6,
                                                // spacing 8 and v = 2, the row is 28 + 6 + 16 = 50.
                                                // The copied row and cell at that position must
                                                // exist.
                                                int indexOfExcelRow = singelPageWellNumber * pageIndex + cell.RowIndex + DataSpaceVertical * v;
                                                int indexOfExcelColumn = cell.ColumnIndex + DataSpaceHorizontal * h;
                                                string value = valuesDic[itemName][cellsDic[itemName].IndexOf(cell)];
                                                var excelCell = SheetData.GetRow(indexOfExcelRow).GetCell(indexOfExcelColumn);
                                                {
                                                    Model.Wucexian.Wucexian_Txt_Tuyang tuyangData = gongcheng.Txt_Tuyangs[indexOfTuyangTxt];
                                                    switch (itemName)
                                                    {
                                                        case "Xuhao":
                                                            // The sequence number is the 1-based position in the
                                                            // sorted record list and continues across pages.
                                                            excelCell.SetCellValue(indexOfTuyangTxt + 1);
                                                            break;
                                                        case "PageNo":
                                                            excelCell.SetCellValue(pageIndex + 1);
                                                            break;
                                                        case "ZuankongBianhao":
                                                        case "Midu":
                                                        case "TuyangBianhao":
                                                        case "TuyangMingcheng":
                                                        case "ShiyanRiqi":
                                                            // These fields are read from the record by
                                                            // reflection, using the defined name as the property
                                                            // name. A float is written only when it is above
                                                            // zero, so zero or negative values leave the cell
                                                            // blank. A string is written as it is, and any other
                                                            // type or a missing property writes nothing. The
                                                            // continue statements move on to the next template
                                                            // cell.
                                                            PropertyInfo ppi = tuyangData.GetType().GetProperty(itemName);
                                                            if (ppi != null)
                                                            {
                                                                object propertyValue = ppi.GetValue(tuyangData, null);
                                                                if (propertyValue is float)
                                                                {
                                                                    float floatValue = (float)propertyValue;
                                                                    if (floatValue > 0)
                                                                        excelCell.SetCellValue(floatValue);
                                                                    continue;
                                                                }
                                                                if (propertyValue is string)
                                                                {
                                                                    string strValue = propertyValue as string;
                                                                    excelCell.SetCellValue(strValue);

                                                                    continue;
                                                                }
                                                            }


                                                            break;
                                                        case "QutuShendu":
                                                            // Nothing is written for QutuShendu, so its slot
                                                            // keeps the blanked template cell.
                                                            break;
                                                        case "CurveYingliYingbian":
                                                            {
                                                                // The chart is anchored to the area that
                                                                // GetMergedCellAnchor returns for the target cell.
                                                                // The corner text shapes below reuse the same
                                                                // anchor, which is how the Spire pass finds them
                                                                // again by matching Left and Top.
                                                                XSSFDrawing patriarch = SheetData.CreateDrawingPatriarch() as XSSFDrawing;
                                                                XSSFClientAnchor anchor = GetMergedCellAnchor(SheetData, patriarch, excelCell) as XSSFClientAnchor;
                                                                XSSFChart chart = patriarch.CreateChart(anchor) as XSSFChart;

                                                                chart.SetTitle("轴向应力与轴向应变关系曲线");

                                                                // The chart is a scatter chart with value axes at
                                                                // the bottom and on the left, and the left axis
                                                                // crosses at AutoZero.
                                                                var lineData = chart.ChartDataFactory.CreateScatterChartData<double, double>();
                                                                var bottomAxis = chart.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Bottom);
                                                                bottomAxis.IsVisible = true;

                                                                var leftAxis = chart.ChartAxisFactory.CreateValueAxis(NPOI.SS.UserModel.Charts.AxisPosition.Left);
                                                                leftAxis.Crosses = NPOI.SS.UserModel.Charts.AxisCrosses.AutoZero;
                                                                leftAxis.IsVisible = true;

                                                                // Each curve starts at the origin and then takes
                                                                // points in order until the first zero in the
                                                                // Jianyinglis array. Example: Jianyinglis_Yuanzhuang
                                                                // = {3.2, 5.1, 0, 7} gives the points (0,0), (x0,
                                                                // 3.2) and (x1, 5.1), and the 7 is never used.
                                                                // Yingbians_Yuanzhuang must be at least as long as
                                                                // the number of points taken.
                                                                List<double> xvalues = new List<double> { 0 };
                                                                List<double> yvalues = new List<double> { 0 };

                                                                for (int ch = 0; ch < tuyangData.Jianyinglis_Yuanzhuang.Length; ch++)
                                                                {
                                                                    if (tuyangData.Jianyinglis_Yuanzhuang[ch] == 0)
                                                                        break;
                                                                    xvalues.Add(tuyangData.Yingbians_Yuanzhuang[ch]);
                                                                    yvalues.Add(tuyangData.Jianyinglis_Yuanzhuang[ch]);
                                                                }
                                                                // A series is added only when at least one point
                                                                // beyond the origin was found. Its title prefix
                                                                // yingliyingbian is what the Spire pass checks
                                                                // before it styles the series and scales the axes.
                                                                if (xvalues.Count > 1)
                                                                {
                                                                    var xs = NPOI.SS.UserModel.Charts.DataSources.FromArray(xvalues.ToArray());
                                                                    var ys = NPOI.SS.UserModel.Charts.DataSources.FromArray(yvalues.ToArray());

                                                                    var series1 = lineData.AddSeries(xs, ys);
                                                                    series1.SetTitle("yingliyingbian1");

                                                                }

                                                                // Fresh lists are used for the second curve, again
                                                                // starting at the origin and stopping at the first
                                                                // zero in Jianyinglis_Raodong.
                                                                xvalues = new List<double> { 0 };
                                                                yvalues = new List<double> { 0 };


                                                                for (int ch = 0; ch < tuyangData.Jianyinglis_Raodong.Length; ch++)
                                                                {
                                                                    if (tuyangData.Jianyinglis_Raodong[ch] == 0)
                                                                        break;
                                                                    xvalues.Add(tuyangData.Yingbians_Raodong[ch]);
                                                                    yvalues.Add(tuyangData.Jianyinglis_Raodong[ch]);
                                                                }
                                                                if (xvalues.Count > 1)
                                                                {
                                                                    var xs = NPOI.SS.UserModel.Charts.DataSources.FromArray(xvalues.ToArray());
                                                                    var ys = NPOI.SS.UserModel.Charts.DataSources.FromArray(yvalues.ToArray());
                                                                    var series1 = lineData.AddSeries(xs, ys);
                                                                    series1.SetTitle("yingliyingbian2");

                                                                }

                                                                // The record is added once per chart even when both
                                                                // series came out empty, which keeps the list in
                                                                // step with the charts created.
                                                                usedTuyangList.Add(tuyangData);

                                                                chart.Plot(lineData, bottomAxis, leftAxis);

                                                                {
                                                                    // The saved template text of this cell is the
                                                                    // corner-text specification. It holds one directive
                                                                    // per line, each written as TYPE@content.
                                                                    string cellStringData = valuesDic[itemName][cellsDic[itemName].IndexOf(cell)];
                                                                    string[] Strs = cellStringData.Split('\n');

                                                                    StringBuilder RT = new StringBuilder();
                                                                    StringBuilder RB = new StringBuilder();
                                                                    StringBuilder LT = new StringBuilder();
                                                                    StringBuilder LB = new StringBuilder();

                                                                    StringBuilder ToStringBuilder =null;
                                                                    foreach (string item in Strs)
                                                                    {

                                                                        // Every line must contain '@', because the content
                                                                        // part is indexed directly. The content is split on
                                                                        // commas: a single element is literal text, while
                                                                        // several elements are a parameter name followed by
                                                                        // format parts.
                                                                        string[] Stritms = item.Split('@');
                                                                        string cTP = Stritms[1];
                                                                        string[] TElements = cTP.Split(',');
                                                                        string TType = Stritms[0];


                                                                        // RT, RB, LT and LB select the builder for that
                                                                        // chart corner. Any other type leaves
                                                                        // ToStringBuilder unchanged, so the line's text goes
                                                                        // to the corner chosen by the previous line.
                                                                        switch (TType)
                                                                        {
                                                                            case "RT":
                                                                                ToStringBuilder = RT;
                                                                                break;
                                                                            case "RB":
                                                                                ToStringBuilder = RB;
                                                                                break;
                                                                            case "LT":
                                                                                ToStringBuilder = LT;
                                                                                break;
                                                                            case "LB":
                                                                                ToStringBuilder = LB;
                                                                                break;
                                                                            // A Curve line carries key:value as its content and
                                                                            // sets a display flag to true only when the value is
                                                                            // 1. These flags are shared by the whole workbook,
                                                                            // so the last curve cell parsed decides them for
                                                                            // every chart.
                                                                            case "Curve":
                                                                                {
                                                                                    ToStringBuilder = null;
                                                                                    string cParam = Stritms[1];
                                                                                    string[] cParamParts = cParam.Split(':');
                                                                                    switch (cParamParts[0])
                                                                                    {
                                                                                        case "显示标题":
                                                                                            {
                                                                                                ShowTitle = cParamParts[1] == "1";
                                                                                                break;
                                                                                            }
                                                                                        case "角落数据背景透明":
                                                                                            {
                                                                                                ShowBackGround = cParamParts[1] == "1";
                                                                                                break;
                                                                                            }
                                                                                        case "网格线":
                                                                                            {
                                                                                                ShowGrid = cParamParts[1] == "1";
                                                                                                break;
                                                                                            }
                                                                                    }
                                                                                    break;
                                                                                }

                                                                        }
                                                                        if (ToStringBuilder != null)
                                                                        {
                                                                            // Several lines in one corner are separated by line
                                                                            // breaks.
                                                                            if (ToStringBuilder.Length > 0)
                                                                                ToStringBuilder.AppendLine();
                                                                            string cParam = TElements[0];
                                                                            if (TElements.Length > 1)
                                                                            {
                                                                                List<string> cPs1 = new List<string>();
                                                                                List<string> cPs2 = new List<string>();
                                                                                List<string> cPs3 = new List<string>();
                                                                                // Each element after the first is split on '$' into
                                                                                // up to three parts, and missing parts become empty
                                                                                // strings. Example: the content Midu,A$B,C yields
                                                                                // cParam Midu, cPs1 {A, C}, cPs2 {B, ""} and cPs3
                                                                                // {"", ""}, three parallel lists with one slot per
                                                                                // element.
                                                                                for (int typeIndex = 1; typeIndex < TElements.Length; typeIndex++)
                                                                                {
                                                                                    string cp1 = "";
                                                                                    string cp2 = "";
                                                                                    string cParamTy = TElements[typeIndex];
                                                                                    string[] cParamParts = cParamTy.Split('$');
                                                                                    cp1 = cParamParts[0];
                                                                                    if (cParamParts.Length > 1)
                                                                                    {
                                                                                        cp2 = cParamParts[1];
                                                                                    }
                                                                                    string cp3 = "";
                                                                                    if (cParamParts.Length > 2)
                                                                                    {
                                                                                        cp3 = cParamParts[2];
                                                                                    }
                                                                                    cPs1.Add(cp1);
                                                                                    cPs2.Add(cp2);
                                                                                    cPs3.Add(cp3);
                                                                                }
                                                                                // GetItemDataString receives the record, the
                                                                                // parameter name and the three parallel lists, and
                                                                                // the text it returns is appended to the corner.
                                                                                ToStringBuilder.Append(GetItemDataString(tuyangData, cParam, cPs1, cPs2, cPs3));
                                                                            }
                                                                            else
                                                                            {
                                                                                // Content without format parts is appended as
                                                                                // literal text.
                                                                                ToStringBuilder.Append(cParam);
                                                                            }
                                                                        }
                                                                    }
                                                                    // Each non-empty corner gets its tag as a final
                                                                    // line and its own shape. The tag is the text
                                                                    // that GetEnd2Code later receives, and its
                                                                    // result is matched against these same four tags.
                                                                    XSSFRichTextString richTextString = null;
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

                                                                    // richTextString only marks that at least one corner
                                                                    // has text; each corner is then written from its own
                                                                    // builder.
                                                                    if (richTextString != null)
                                                                    {
                                                                        foreach (var cornerSb in new[] { RT, RB, LT, LB })
                                                                        {
                                                                            if (cornerSb.Length == 0)
                                                                                continue;
                                                                            // Every corner shape uses the chart's anchor, so all
                                                                            // of them start at the chart's top-left corner. The
                                                                            // Spire pass later moves each one into its own
                                                                            // corner.
                                                                            XSSFSimpleShape shape = patriarch.CreateSimpleShape(anchor);
                                                                            shape.ShapeType = 5;
                                                                            shape.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                        }
                                                                    }

                                                                }
                                                                // This is set once any curve cell has been
                                                                // processed, and it decides whether the Spire
                                                                // post-pass runs at all.
                                                                hasCurveData = true;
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


                    }

                    // The name list is built first so that names are not removed while GetAllNames
                    // is being enumerated. After this, every defined name is removed, the
                    // placement names included.
                    foreach (var item in xssfWorkbook.GetAllNames().Select(p => p.NameName).ToList())
                    {
                        xssfWorkbook.RemoveName(item);
                    }

                    // The "设置" sheet and the "标记说明" sheet are removed. Each index is looked up by
                    // name right before its removal, because removing a sheet shifts the indexes
                    // of the sheets after it.
                    xssfWorkbook.RemoveSheetAt(xssfWorkbook.GetSheetIndex("设置"));
                    xssfWorkbook.RemoveSheetAt(xssfWorkbook.GetSheetIndex("标记说明"));

                    // The data sheet is made active because the Spire pass works on
                    // workbook.ActiveSheet.
                    xssfWorkbook.SetActiveSheet(xssfWorkbook.GetSheetIndex(SheetData.SheetName));

                    // Output goes into a folder named after the project number, and the folder is
                    // created when it does not exist.
                    string strOutResult = OutExcelWucexianDirectory+CommonTools.GetTargetFileName(gongcheng.GongchengBianhao)+"\\";
                    if (!Directory.Exists(strOutResult))
                    {
                        Directory.CreateDirectory(strOutResult);
                    }

                    int pindex = 0;
                    string strResult = strOutResult + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    // An existing file is never overwritten: while the name is taken, a counter is
                    // appended. With P.xlsx and P(1).xlsx already present, the new file becomes
                    // P(2).xlsx.
                    while (File.Exists(strResult))
                    {
                        pindex += 1;
                        strResult = strOutResult + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + pindex + ").xlsx";
                    }
                    strOutResult = strResult;
                    ShowProgress("正在生成文件", null, 90);
                    // The path is new, so OpenOrCreate creates the file. The second argument to
                    // Write keeps the stream open so it can then be flushed and closed here.
                    FileStream fileStream = new FileStream(strOutResult, FileMode.OpenOrCreate);
                    xssfWorkbook.Write(fileStream, true);
                    fileStream.Flush();
                    fileStream.Close();
                    ShowProgress("Excel文件已生成", 100, 90);

                    // The file is reopened with Spire.Xls, restyled and saved over itself only
                    // when at least one chart was built.
                    if (hasCurveData)
                    {
                        ShowProgress("正在优化曲线", 0, 90);
                        Workbook workbook = new Workbook();
                        workbook.LoadFromFile(strOutResult);
                        Worksheet worksheet = workbook.ActiveSheet;

                        Spire.Xls.Core.IFont tFont = null;
                        // Without a CurveTextFont setting, corner text uses 宋体 at 8 points;
                        // otherwise it uses the template font's name and point height.
                        if (DataTextFont == null)
                        {
                            tFont = workbook.CreateFont(new Font("宋体", 8));
                        }
                        else
                        {
                            tFont = workbook.CreateFont(new Font(DataTextFont.FontName, Convert.ToSingle(DataTextFont.FontHeightInPoints)));
                        }

                        // Each text shape gets the chosen font and a size fitted to its text, with
                        // progress running from 90 to 95.
                        for (int i = 0; i < worksheet.RectangleShapes.Count; i++)
                        {
                            double per1 = (i + 1) * 100.0 / worksheet.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", per1, per1 * 0.05 + 90);
                            Spire.Xls.Core.IRectangleShape textBox = worksheet.RectangleShapes[i];
                            // With ShowBackGround off, the shape gets a white fill and a solid
                            // black outline.
                            if (!ShowBackGround)
                            {
                                textBox.Fill.ForeColor = System.Drawing.Color.White;
                                textBox.Line.DashStyle = Spire.Xls.ShapeDashLineStyleType.Solid;
                                textBox.Line.ForeColor = System.Drawing.Color.Black;
                            }
                            // The font is applied, the HTML string is reassigned to itself, and
                            // the font is applied again, so the final rich text still carries
                            // tFont after the reassignment.
                            textBox.RichText.SetFont(0, textBox.RichText.Text.Length - 1, tFont);
                            textBox.HtmlString = textBox.HtmlString;
                            textBox.RichText.SetFont(0, textBox.RichText.Text.Length - 1, tFont);
                            int tempStrW = textBox.Width;
                            int tempStrH = textBox.Height;
                            // MeasureRichText returns a size for the text. Width and height are
                            // scaled by 130/90, and a fixed margin is added.
                            Model.HKPoint richTextSize = MeasureRichText(textBox.RichText);

                            // Example: a measured size of 90 by 45 gives a width of 22 + 130 = 152
                            // and a height of 10 + 65 = 75.
                            int tempNewW = Convert.ToInt32(22 + richTextSize.X * 130 / 90.0);
                            textBox.Width = tempNewW;
                            int tempNewH = Convert.ToInt32(10 + richTextSize.Y * 130 / 90.0);
                            textBox.Height = tempNewH;


                        }

                        // Each chart is finished in turn, with progress running from 95 to 100. i
                        // indexes both worksheet.Charts and usedTuyangList, so the two must be in
                        // the same order.
                        for (int i = 0; i < worksheet.Charts.Count; i++)
                        {
                            double per1 = (i + 1) * 100.0 / worksheet.Charts.Count;
                            ShowProgress("正在优化曲线", per1, per1 * 0.05 + 95);
                            Spire.Xls.Chart chart = worksheet.Charts[i];
                            List<Spire.Xls.Core.IRectangleShape> textBoxs = new List<Spire.Xls.Core.IRectangleShape>();

                            // A shape belongs to this chart when its Left and Top equal the
                            // chart's, since both were placed with the same anchor. This matching
                            // has to happen before the chart is moved a few lines below.
                            for (int j = 0; j < worksheet.RectangleShapes.Count; j++)
                            {
                                if (worksheet.RectangleShapes[j].Left == chart.Left && worksheet.RectangleShapes[j].Top == chart.Top)
                                {
                                    textBoxs.Add(worksheet.RectangleShapes[j]);
                                }
                            }

                            // ShowTitle keeps the title, set to 18 points in 宋体; otherwise the
                            // title text is cleared.
                            if (ShowTitle)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }
                            // The chart is shrunk by 3 and shifted by 2 in each direction, and its
                            // border is made transparent.
                            chart.Width = chart.Width - 3;
                            chart.Height = chart.Height - 3;
                            chart.Top = chart.Top + 2;
                            chart.Left = chart.Left + 2;
                            chart.ChartArea.Border.Color = Color.Transparent;

                            string firstSeriesName = chart.Series.Count > 0 ? chart.Series[0].Name : null;
                            // Axis scaling applies only to charts whose first series title starts
                            // with yingliyingbian, which are the charts built from curve cells.
                            if (firstSeriesName != null && firstSeriesName.StartsWith("yingliyingbian"))
                            {
                                // The value axis maximum is the larger of the two rounded-up
                                // Jianyinglis maxima, multiplied by 1.2 and rounded up to a
                                // multiple of 10. Example: a maximum of 43.2 gives 44, then 52.8,
                                // then 60. Max throws on an empty array, so both arrays must hold
                                // values.
                                var m1 = Math.Ceiling((double)usedTuyangList[i].Jianyinglis_Yuanzhuang.Max());
                                var m2 = Math.Ceiling((double)usedTuyangList[i].Jianyinglis_Raodong.Max());
                                var m = m1 > m2 ? m1 : m2;
                                m = Math.Ceiling(m * 1.2 / 10) * 10;

                                var n1 = Math.Ceiling((double)usedTuyangList[i].Yingbians_Yuanzhuang.Max());
                                var n2 = Math.Ceiling((double)usedTuyangList[i].Yingbians_Raodong.Max());
                                var n = n1 > n2 ? n1 : n2;


                                (chart.PrimaryValueAxis).MaxValue = m;
                                chart.PrimaryValueAxis.MinValue = 0;



                                // The category axis maximum is 20 when the larger rounded-up
                                // Yingbians maximum exceeds 15, and 15 otherwise. A maximum of 12
                                // gives 15, and 16 gives 20.
                                chart.PrimaryCategoryAxis.MaxValue = n > 15 ?20:15;
                                chart.PrimaryCategoryAxis.MinValue = 0;
                            }

                            chart.PrimaryValueAxis.NumberFormat = "0.00";
                            // Only yingliyingbian series are restyled: they become smoothed
                            // scatter lines with no markers and narrow solid black lines.
                            for (int j = 0; j < chart.Series.Count; j++)
                            {
                                string seriesName = chart.Series[j].Name;
                                if (seriesName != null && seriesName.StartsWith("yingliyingbian"))
                                {
                                    chart.Series[j].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLineMarkers;

                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = Spire.Xls.ChartMarkerType.None;
                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;

                                    chart.Series[j].Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;
                                    chart.Series[j].Format.LineProperties.Color = Color.Black;
                                    chart.Series[j].Format.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                }
                            }

                            // With ShowGrid on, both axes get narrow light gray major gridlines
                            // and no tick marks. The value axis also gets minor gridlines when it
                            // uses a log scale or the chart was built from a curve cell.
                            if (ShowGrid)
                            {
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                chart.PrimaryValueAxis.HasMajorGridLines = true;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                chart.PrimaryCategoryAxis.HasMajorGridLines = true;

                                chart.PrimaryValueAxis.MajorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
                                chart.PrimaryValueAxis.MinorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MajorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MinorTickMark = Spire.Xls.TickMarkType.TickMarkNone;
                                if (chart.PrimaryValueAxis.IsLogScale || (firstSeriesName != null && firstSeriesName.StartsWith("yingliyingbian")))
                                {
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                    chart.PrimaryValueAxis.HasMinorGridLines = true;
                                }

                            }

                            // Each matched shape is placed according to its corner tag.
                            // GetEnd2Code receives the shape's rich text, and its result is
                            // compared with LT, LB, RT and RB; any other result leaves the
                            // position at 0, 0. Positions are measured from the chart after its
                            // shift.
                            foreach (var textBox in textBoxs)
                            {
                                string TextGravityType = GetEnd2Code(textBox.RichText);
                                int tempX = 0;
                                int tempY = 0;
                                switch (TextGravityType)
                                {
                                    case "LT":
                                    case "LB":
                                        {
                                            // Left corners sit 58 in from the chart's left edge,
                                            // and right corners end 25 inside its right edge.
                                            // Example: with chart Left 100 and Width 400 and a box
                                            // Width of 120, a right corner gets 100 + 400 - 120 -
                                            // 25 = 355.
                                            tempX = chart.Left + 58;
                                            break;
                                        }
                                    case "RT":
                                    case "RB":
                                        {
                                            tempX = chart.Width + chart.Left - textBox.Width - 25;
                                            break;
                                        }
                                }


                                textBox.Left = tempX;

                                // If the Left read back is greater than the target, the requested
                                // value is lowered one step at a time until the reported Left is
                                // at or below the target. Example: with a target of 355 read back
                                // as 356, the code requests 354, then 353, and so on until it
                                // reads 355 or less.
                                int tempX0 = tempX;
                                while (textBox.Left > tempX)
                                {
                                    textBox.Left = --tempX0;
                                }

                                switch (TextGravityType)
                                {
                                    case "LT":
                                    case "RT":
                                        {
                                            // Top corners sit 14 below the chart's top edge, and
                                            // bottom corners end 34 above its bottom edge. The
                                            // same step-down correction follows the Top
                                            // assignment.
                                            tempY = chart.Top + 14;
                                            break;
                                        }
                                    case "RB":
                                    case "LB":
                                        {
                                            tempY = chart.Height + chart.Top - textBox.Height - 34;
                                            break;
                                        }
                                }


                                textBox.Top = tempY;
                                int tempY0 = tempY;
                                while (textBox.Top > tempY)
                                {
                                    textBox.Top = --tempY0;
                                }



                            }
                        }

                        // The Spire changes are saved back to the same output file.
                        workbook.Save();
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    return strOutResult;
                }
                else
                {
                    // This is thrown when the txt gave no sample records, so no report is written.
                    throw new Exception("数据库中没有和模板匹配的数据");
                }
            }
            // This is reached only when one of the two input files is missing.
            return null;
        }
    }
}
