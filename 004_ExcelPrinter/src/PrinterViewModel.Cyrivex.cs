/*
 * Builds the 三轴 Excel report and returns the saved workbook's path. It reads the binary txt file,
 * picks a record layout from the file length, and parses each sample record in its own task into a
 * shared list guarded by lockObject. It then waits for every task and sorts the samples. Next it
 * collects the template's named cells, copies the template page once for each further page, and
 * fills each data slot with values or a scatter chart plus corner text boxes. It saves the
 * workbook and runs YouhuaQuxian only if a chart was drawn. Progress runs from 0 to 30 for
 * loading, 30 to 60 for pages, 60 to 90 for data, then on to 100.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading.Tasks;
using Core;
using ExcelPrinter.BLL;
using ExcelPrinter.Model.Cyrivex;
using ExcelPrinter.Tools;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// 三轴 report, called by SaveAs and ToPrint for 三轴txt文件, in the shape of
        /// ToCyrivexK0Excel: the samples' values and curves in their slots of the 三轴 template,
        /// saved to 模板输出\三轴\ and restyled by the Spire pass; returns the path of the
        /// workbook, or null when a file is missing.
        /// </summary>
        private string ToCyrivexExcel()
        {
            // Every header and record read below decodes its text with this encoding.
            Encoding encode = Encoding.GetEncoding("GB2312");
            // Both the data file and the template must exist; otherwise nothing is read and the
            // method returns null at the end.
            if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                // The whole file is held in memory as one list. All tasks copy from it and none
                // write to it.
                List<Byte> fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                // The version is told by the file length, as for 无侧限: records of 14224 (version
                // 1) or 38394 bytes (version 2) from byte 81, or of 38981 bytes (version 3) from
                // byte 400, after its longer header. Any other length is read as version 1.
                int version = 1;
                int indexP = 81;
                int dataLength = 14224;
                // Version 2 is tested first. For example, 81 + 2 × 38394 = 76869 bytes is read as
                // two version-2 records. A file of exactly 81 bytes also gives a zero remainder
                // here and so counts as version 2.
                if ((fileBytes.Count - 81) % 38394 == 0)
                {
                    version = 2;
                    dataLength = 38394;
                }
                else if ((fileBytes.Count - 81) % 14224 != 0 && (fileBytes.Count - 400) % 38981 == 0)
                {
                    version = 3;
                    indexP = 400;
                    dataLength = 38981;
                }
                // The record count TuyangZongshu comes from this header, not from the file length.
                // It sets both the number of tasks and the count the wait loop expects.
                Cyrivex_Txt_Gongcheng gongcheng = ByteToModel.GetCyrivex_Txt_Gongcheng(encode, fileBytes, version);
                ShowProgress("txt文件加载中...", 0, 0);
                // One task per sample. The index is passed as the task's state object, so each
                // task reads its own record number rather than the shared loop variable.
                List<Task> tasks = new List<Task>();
                for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                {
                    tasks.Add(Task.Factory.StartNew((o) =>
                    {
                        int index = (int)o;
                        // Each record is read from its own copy: the binary reads copy the list
                        // they are given.
                        byte[] bytes = new byte[dataLength];
                        // A record starts at index × dataLength + indexP. For example, record 2 of
                        // a version-2 file starts at 2 × 38394 + 81 = 76869. If the header claims
                        // more records than the file holds, CopyTo throws and that task faults.
                        fileBytes.CopyTo(index * dataLength + indexP, bytes, 0, dataLength);
                        List<byte> record = bytes.ToList();
                        // Each parser reads from offset 0 of its own copy and gets the record's
                        // index.
                        Cyrivex_Txt_Tuyang tuyang = version == 3 ? ByteToModel.GetCyrivex_Txt_Tuyang_v3(encode, record, 0, index)
                            : version == 2 ? ByteToModel.GetCyrivex_Txt_Tuyang_v2(encode, record, 0, index)
                            : ByteToModel.GetCyrivex_Txt_Tuyang_v1(encode, record, 0, index);
                        // List.Add is not thread-safe, so the adds are serialized. Samples arrive
                        // in the order the tasks finish, which is why they are sorted afterwards.
                        lock (lockObject)
                            gongcheng.Txt_Tuyangs.Add(tuyang);
                    }, i));
                }
                // This polls on the calling thread and updates progress on every pass. It waits
                // until all tasks are done and all samples have been added.
                while (tasks.Exists(p => !p.IsCompleted) || gongcheng.Txt_Tuyangs.Count < gongcheng.TuyangZongshu)
                {
                    // A faulted task never adds its sample, so the count would never reach
                    // TuyangZongshu. WaitAll rethrows the fault as an AggregateException, which
                    // ends the method instead of looping forever.
                    if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());
                    int taskCount = tasks.Count(p => p.IsCompleted);
                    // Example: 3 of 8 tasks done gives ceil(37.5) = 38 for this stage and 38 × 0.3
                    // = 11.4 overall, so loading fills the first 30 points.
                    int percentage = Convert.ToInt32(Math.Ceiling((double)taskCount / tasks.Count * 100));
                    // The count is zero-padded to the width of the total, so 3 of 12 shows as
                    // "03/12".
                    ShowProgress("txt加载中..." + taskCount.ToString("D" + tasks.Count.ToString().Length) + "/" + tasks.Count, percentage, percentage * 0.3);
                }
                ShowProgress("txt文件加载中...", 100, 30);

                // Puts the samples in ascending ShunxuIndex order; slot index k later takes the
                // k-th sample of this order.
                gongcheng.Txt_Tuyangs.Sort(new StringNumberComparer<Cyrivex_Txt_Tuyang>(p => p.ShunxuIndex, StringNumberComparer<Cyrivex_Txt_Tuyang>.DirectionType.ASC));

                ShowProgress("数据模板加载中...", null, 30);
                XSSFWorkbook book = null;
                // The template is read into a memory stream, so the template file itself is never
                // written. The output goes to a new file below.
                book = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
                // Maps each name on 数据 to its cells, in the order the name's reference lists them.
                Dictionary<String, List<ICell>> dictionary_arg_cell = new Dictionary<string, List<ICell>>();
                // Holds the template text of those same cells, position for position. It is
                // captured before the cells are blanked, and chart cells keep their corner-text
                // layout here.
                Dictionary<String, List<String>> dictionary_arg_str = new Dictionary<string, List<string>>();
                // Maps each name on 设置 to its first cell only, which holds a layout setting.
                Dictionary<String, ICell> dictionary_value_cell = new Dictionary<string, ICell>();
                for (int i = 0; i < book.NumberOfNames; i++)
                {
                    IName name = book.GetNameAt(i);
                    // If reading SheetName throws, the name is treated as one on 数据.
                    string sheetName = "数据";
                    try
                    {
                        sheetName = name.SheetName;
                    }
                    catch { }
                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        List<ICell> list_cell = new List<ICell>();
                        List<string> list_str = new List<string>();
                        // One name may refer to several cells separated by commas, and each
                        // becomes a slot template. Each part must be a single cell that already
                        // exists on its sheet, since GetRow and GetCell are used without checks.
                        foreach (string formula in name.RefersToFormula.Split(','))
                        {
                            CellReference myCell = new CellReference(formula);
                            ICell cell = book.GetSheet(myCell.SheetName).GetRow(myCell.Row).GetCell(myCell.Col);
                            list_cell.Add(cell);
                            list_str.Add(cell.ToString());
                            //设置值为""
                            if (sheetName == "数据")
                            {
                                // Blanking every data cell means slots without a sample, and
                                // fields that are not written, stay empty on every copied page.
                                cell.SetCellValue("");
                            }
                        }
                        if (sheetName == "数据")
                        {
                            dictionary_arg_cell.Add(name.NameName, list_cell);
                            dictionary_arg_str.Add(name.NameName, list_str);
                        }
                        else if (sheetName == "设置")
                        {
                            // Only the first cell of a settings name is used.
                            dictionary_value_cell.Add(name.NameName, list_cell[0]);
                        }
                    }
                }
                XSSFSheet mySheet = book.GetSheet("数据") as XSSFSheet;
                if (gongcheng.Txt_Tuyangs.Count > 0)
                {
                    // These come from the 设置 sheet. The slot counts must be present and positive:
                    // with DataHCount or DataVCount at zero, the page count below divides by zero,
                    // gives infinity, and Convert.ToInt32 throws.
                    int HeaderRows = 0;
                    int DataRows = 0;
                    int FooterRows = 0;
                    int DataHCount = 0;
                    int DataVCount = 0;
                    int DataHSpace = 0;
                    int DataVSpace = 0;
                    string DataPlaceDirection = "";
                    IFont wenziFont = null;
                    // These three flags are shared by the whole workbook. They start true, any
                    // chart's "Curve@" line can change them, and the last value read is what
                    // YouhuaQuxian gets.
                    bool HasChartTitle = true;
                    bool HasDashedLine = true;
                    bool HasGridLine = true;
                    bool optimizeCharts = false;
                    foreach (String key in dictionary_value_cell.Keys)
                    {
                        ICell cell = dictionary_value_cell[key];
                        switch (key)
                        {
                            case "LineNumberHeader":
                                HeaderRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataAreaRowNumber":
                                DataRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "LineNumberFooter":
                                FooterRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfHorizontal":
                                DataHCount = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfVertical":
                                DataVCount = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataPlaceDirection":
                                DataPlaceDirection = cell.StringCellValue;
                                break;
                            case "DataSpaceHorizontal":
                                DataHSpace = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataSpaceVertical":
                                DataVSpace = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "CurveTextFont":
                                // The font of the CurveTextFont settings cell is passed to
                                // YouhuaQuxian for chart text.
                                wenziFont = cell.CellStyle.GetFont(book);
                                break;
                        }
                    }
                    // One printed page is header, data area and footer rows stacked. Page p starts
                    // at row p × totalRows.
                    int totalRows = HeaderRows + DataRows + FooterRows;
                    // Example: 10 samples in 2 × 2 slots gives ceil(10 / 4) = 3 pages.
                    int pageCount = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1.0 / (DataHCount * DataVCount)));
                    foreach (String key in dictionary_arg_cell.Keys)
                    {
                        // Project-level values are read by reflection, so each of these names must
                        // be a property of the project object. They are written only to header and
                        // footer cells, and before the pages are copied, so every copy carries
                        // them.
                        if (key == "GongchengBianhao" || key == "ShiyanRiqi" || key == "Caozuozhe")
                        {
                            var value = gongcheng.GetType().GetProperty(key).GetValue(gongcheng, null);
                            if (value is String)
                            {
                                String str = value as String;
                                foreach (ICell cell in dictionary_arg_cell[key])
                                {
                                    // The row test keeps these values out of the data area, whose
                                    // cells are per sample.
                                    if (cell.RowIndex < HeaderRows || cell.RowIndex >= HeaderRows + DataRows)
                                    {
                                        cell.SetCellValue(str);
                                    }
                                }
                            }
                            else if(value is DateTime)
                            {
                                DateTime dateTime = (DateTime)value;
                                foreach (ICell cell in dictionary_arg_cell[key])
                                {
                                    if (cell.RowIndex < HeaderRows || cell.RowIndex >= HeaderRows + DataRows)
                                    {
                                        cell.SetCellValue(dateTime);
                                    }
                                }
                            }
                        }
                        else if(key == "Now")
                        {
                            foreach (ICell cell in dictionary_arg_cell[key])
                            {
                                if (cell.RowIndex < HeaderRows || cell.RowIndex >= HeaderRows + DataRows)
                                {
                                    // The print time goes into header and footer cells only, like
                                    // the project values.
                                    cell.SetCellValue(DateTime.Now);
                                }
                            }
                        }
                    }
                    // Page 0 is the template itself. Pages 1 onward are row copies below it.
                    // Example: with 40 rows a page, template row 5 of page 2 becomes row 85.
                    for (int page = 1; page < pageCount; page++)
                    {
                        for (int row = 0; row < totalRows; row++)
                        {
                            // Example: 3 pages of 40 rows, page 1 row 0 gives ceil(4000 / 120) =
                            // 34 for this stage and 34 × 0.3 + 30 = 40.2 overall.
                            int percentage1 = Convert.ToInt32(Math.Ceiling(((page * totalRows + row) * 100.0) / (pageCount * totalRows)));
                            ShowProgress("正在创建数据表格,第" + (page + 1).ToString("D" + pageCount.ToString().Length) + "页,共" + pageCount + "页", percentage1, percentage1 * 0.3 + 30);
                            ExcelHelper.CopyRow(book, mySheet, row, page * totalRows + row);
                        }
                        // MergeRowCell is called for each template row and its copy, only after
                        // all rows of that page exist.
                        for (int i = 0; i < totalRows; i++)
                        {
                            ExcelHelper.MergeRowCell(book, mySheet, i, page * totalRows + i);
                        }
                    }
                    //写数据
                    List<String> fieldNames = dictionary_arg_cell.Keys.ToList();
                    List<Cyrivex_Txt_Tuyang> list_add = new List<Cyrivex_Txt_Tuyang>();
                    // The loops run field by field, and each field goes over every page and slot.
                    // Progress therefore advances once per field name.
                    foreach (String fieldname in fieldNames)
                    {
                        int percentage = Convert.ToInt32(Math.Ceiling((fieldNames.IndexOf(fieldname) + 1) * 100.0 / fieldNames.Count));
                        ShowProgress("正在写入数据", percentage, percentage * 0.3 + 60);
                        for (int page = 0; page < pageCount; page++)
                        {
                            for (int i = 0; i < DataHCount; i++)
                            {
                                for (int j = 0; j < DataVCount; j++)
                                {
                                    // By default consecutive samples go down the vertical slots
                                    // first, then across. "Z" fills across first. Example with 2
                                    // across and 3 down on page 0: slot i = 1, j = 0 gets index 3
                                    // by default and index 1 with "Z".
                                    int index = page * DataHCount * DataVCount + i * DataVCount + j;
                                    if (DataPlaceDirection == "Z")
                                    {
                                        index = page * DataHCount * DataVCount + j * DataHCount + i;
                                    }
                                    // TuyangZongshu equals the list length once the wait loop has
                                    // ended. Slots past the last sample keep their blanked cells.
                                    if (index < gongcheng.TuyangZongshu)
                                    {
                                        foreach (ICell cell in dictionary_arg_cell[fieldname])
                                        {
                                            // Only template-page data cells are used as slot
                                            // templates; their copies on later pages are reached
                                            // through the page offset.
                                            if (cell.RowIndex >= HeaderRows && cell.RowIndex < HeaderRows + DataRows)
                                            {
                                                // The "continue" in the default branch goes on to
                                                // the next cell of the foreach, so fields not listed
                                                // here are never written.
                                                switch (fieldname)
                                                {
                                                    case "Xuhao":
                                                    case "PageNo":
                                                    case "ZuankongBianhao":
                                                    case "TuyangBianhao":
                                                    case "TuyangMingcheng":
                                                    case "QutuShendu":
                                                    case "Midu":
                                                    case "CurveYingliYingbian":
                                                    case "CurveKongxiyaliYingbian":
                                                    case "CurveYingliBiYingbian":
                                                    case "CurveYingliLujing":
                                                    case "CurveQiangduBaoxian":
                                                        break;
                                                    default:
                                                        continue;
                                                }
                                                // Example: a template cell at row 6, column 2 with
                                                // DataVSpace 12, DataHSpace 7 and 40 rows a page. On
                                                // page 1 in slot i = 1, j = 2 it lands at row 40 + 6
                                                // + 24 = 70, column 9. That row and cell must exist
                                                // in the sheet.
                                                int rowIndex = totalRows * page + cell.RowIndex + DataVSpace * j;
                                                int columnIndex = cell.ColumnIndex + DataHSpace * i;
                                                // The template text is matched to this cell by its
                                                // position in the name's cell list.
                                                string argStr = dictionary_arg_str[fieldname][dictionary_arg_cell[fieldname].IndexOf(cell)];
                                                ICell curCell = mySheet.GetRow(rowIndex).GetCell(columnIndex);
                                                //数据跳转
                                                Cyrivex_Txt_Tuyang tuyang = gongcheng.Txt_Tuyangs[index];
                                                switch (fieldname)
                                                {
                                                    case "Xuhao":
                                                        // Numbering is 1-based across all pages.
                                                        curCell.SetCellValue(index + 1);
                                                        break;
                                                    case "PageNo":
                                                        curCell.SetCellValue(page + 1);
                                                        break;
                                                    case "ZuankongBianhao":
                                                    case "Midu":
                                                    case "TuyangBianhao":
                                                    case "TuyangMingcheng":
                                                    case "QutuShendu":
                                                        // The field name must match a sample property, or
                                                        // the cell stays blank. A float is written only when
                                                        // positive, then the loop moves to the next cell, so
                                                        // zero or negative values print blank. Strings are
                                                        // written as they are, and other types are not
                                                        // written.
                                                        PropertyInfo property = tuyang.GetType().GetProperty(fieldname);
                                                        if (property != null)
                                                        {
                                                            object value = property.GetValue(tuyang, null);
                                                            if (value is float)
                                                            {
                                                                float floatValue = (float)value;
                                                                if (floatValue > 0)
                                                                {
                                                                    curCell.SetCellValue(floatValue);
                                                                    continue;
                                                                }
                                                            }
                                                            if (value is String)
                                                            {
                                                                String stringValue = value as String;
                                                                curCell.SetCellValue(stringValue);
                                                            }
                                                        }
                                                        break;
                                                    case "CurveYingliYingbian":
                                                    case "CurveKongxiyaliYingbian":
                                                    case "CurveYingliBiYingbian":
                                                    case "CurveYingliLujing":
                                                    case "CurveQiangduBaoxian":
                                                        // The chart goes only into the slot's cell; its
                                                        // title comes from the same lookup as the series.
                                                        var seriesList = GetCyrivexSeries(fieldname, tuyang, out string title);
                                                        // A chart with no curve is left out, as the Spire pass
                                                        // reads each chart's first series.
                                                        if (seriesList.Count == 0)
                                                        {
                                                            break;
                                                        }
                                                        XSSFDrawing drawing = mySheet.CreateDrawingPatriarch() as XSSFDrawing;
                                                        // The chart and all corner boxes share this one
                                                        // anchor, so the boxes lie over the chart's area.
                                                        XSSFClientAnchor anchor = GetMergedCellAnchor(mySheet, drawing, curCell) as XSSFClientAnchor;
                                                        XSSFChart chart = drawing.CreateChart(anchor) as XSSFChart;
                                                        chart.SetTitle(title);
                                                        IScatterChartData<double, double> chartData = chart.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis.IsVisible = true;
                                                        IValueAxis leftAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        // The vertical axis crosses at the automatic zero
                                                        // point of the bottom axis.
                                                        leftAxis.Crosses = AxisCrosses.AutoZero;
                                                        leftAxis.IsVisible = true;
                                                        // The series names are what the Spire pass styles them by.
                                                        foreach (var series in seriesList)
                                                        {
                                                            chartData.AddSeries(DataSources.FromArray(series.X.ToArray()), DataSources.FromArray(series.Y.ToArray())).SetTitle(series.Name);
                                                        }
                                                        chart.Plot(chartData, bottomAxis, leftAxis);
                                                        // Each line of the template text is "POS@text" or
                                                        // "POS@text,name$a$b,…" with POS one of RT, RB, LT and LB;
                                                        // the names' values go into text through GetItemDataString.
                                                        // A "Curve@option:1|0" line sets a chart option instead.
                                                        // Every line must hold '@'.
                                                        Dictionary<string, StringBuilder> corners = new Dictionary<string, StringBuilder>();
                                                        // Example: "LT@text" puts "text" as it is.
                                                        // "RB@fmt,A$x$y,B" passes "fmt" to GetItemDataString
                                                        // with names [A, B], second parts [x, ""] and third
                                                        // parts [y, ""]. Lines whose code is none of these
                                                        // are ignored.
                                                        foreach (string line in argStr.Split('\n'))
                                                        {
                                                            string[] parts = line.Split('@');
                                                            string[] values = parts[1].Split(',');
                                                            switch (parts[0])
                                                            {
                                                                case "RT":
                                                                case "RB":
                                                                case "LT":
                                                                case "LB":
                                                                    // Several lines for the same corner are joined with
                                                                    // line breaks, in template order.
                                                                    if (corners.ContainsKey(parts[0]))
                                                                    {
                                                                        corners[parts[0]].AppendLine();
                                                                    }
                                                                    else
                                                                    {
                                                                        corners.Add(parts[0], new StringBuilder());
                                                                    }
                                                                    List<string[]> items = values.Skip(1).Select(v => v.Split('$')).ToList();
                                                                    corners[parts[0]].Append(values.Length == 1 ? values[0] : GetItemDataString(tuyang, values[0], items.Select(v => v[0]).ToList(),
                                                                        items.Select(v => v.Length > 1 ? v[1] : "").ToList(), items.Select(v => v.Length > 2 ? v[2] : "").ToList()));
                                                                    break;
                                                                case "Curve":
                                                                    string[] option = parts[1].Split(':');
                                                                    switch (option[0])
                                                                    {
                                                                        case "显示标题":
                                                                            // An option only counts as on when its value is
                                                                            // exactly "1"; any other value turns it off.
                                                                            HasChartTitle = option[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明":
                                                                            HasDashedLine = option[1] == "1";
                                                                            break;
                                                                        case "网格线":
                                                                            HasGridLine = option[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                        }
                                                        // One box a corner that has text, ended by its position code.
                                                        foreach (string corner in new[] { "RT", "RB", "LT", "LB" }.Where(corners.ContainsKey))
                                                        {
                                                            XSSFSimpleShape shape = drawing.CreateSimpleShape(anchor);
                                                            shape.ShapeType = 5;
                                                            shape.SetText(new XSSFRichTextString(corners[corner].AppendLine().Append(corner).ToString()));
                                                        }
                                                        // Drawing any chart is what makes the YouhuaQuxian
                                                        // pass run after saving.
                                                        optimizeCharts = true;
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }



                    // The names are gathered into a list first because they are removed while
                    // going through them. The output keeps none of the template's names.
                    foreach (String str in book.GetAllNames().Select(p => p.NameName).ToList())
                    {
                        book.RemoveName(str);
                    }
                    // Removal happens only after every setting has been read. Both sheets are
                    // expected in the template.
                    book.RemoveSheetAt(book.GetSheetIndex("设置"));
                    book.RemoveSheetAt(book.GetSheetIndex("标记说明"));
                    // The sheet index is looked up again because the removals shift the sheet
                    // positions.
                    book.SetActiveSheet(book.GetSheetIndex(mySheet.SheetName));

                    // One folder per project number. OutExcelCyrivexDirectory is joined by plain
                    // concatenation, so it has to end with a separator.
                    String targetDir = OutExcelCyrivexDirectory + ExcelPrinter.Tools.CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(targetDir))
                    {
                        Directory.CreateDirectory(targetDir);
                    }
                    int index2 = 0;
                    // An existing file is never overwritten. If X.xlsx and X(1).xlsx exist, the
                    // workbook goes to X(2).xlsx.
                    string targetFilePath = targetDir + ExcelPrinter.Tools.CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    while (File.Exists(targetFilePath))
                    {
                        index2++;
                        targetFilePath = targetDir + ExcelPrinter.Tools.CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + index2 + ").xlsx";
                    }
                    // From here targetDir holds the full file path, which is written to and
                    // returned.
                    targetDir = targetFilePath;
                    ShowProgress("正在生成文件", null, 90);
                    FileStream fileStream = new FileStream(targetDir, System.IO.FileMode.OpenOrCreate);
                    // The second argument keeps the stream open after writing, so it is flushed
                    // and closed explicitly.
                    book.Write(fileStream, true);
                    fileStream.Flush();
                    fileStream.Close();
                    ShowProgress("Excel文件已生成", 100, 90);
                    // The Spire pass runs once a chart is drawn.
                    if (optimizeCharts)
                    {
                        // YouhuaQuxian reopens the saved file and carries progress on from 90.
                        YouhuaQuxian(targetDir, wenziFont, HasChartTitle, HasDashedLine, HasGridLine);
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    return targetDir;
                }
                else
                {
                    // Reached when the header gave no samples, so there is nothing to place in the
                    // template.
                    throw new Exception("数据库中没有和模板匹配的数据");
                }
            }
            // Returned only when the data file or the template is missing.
            return null;
        }

        /// <summary>
        /// The title and series of one 三轴 chart of a sample, by its template name. The curves
        /// against axial strain (deviator stress, pore pressure, effective principal stress ratio
        /// σ1′/σ3′) and the effective stress path (p′ = (σ1′ + σ3′) / 2, q = (σ1′ − σ3′) / 2) have one
        /// series a cell pressure, over its readings up to the last of positive strain. The Mohr
        /// chart has a half circle a cell pressure, total and effective, each with its strength
        /// envelope c + σ·tanφ up to the largest circle.
        /// </summary>
        private static List<(string Name, List<double> X, List<double> Y)> GetCyrivexSeries(string key, Cyrivex_Txt_Tuyang tuyang, out string title)
        {
            // Each series is a name, which later styling goes by, plus matching X and Y lists.
            var seriesList = new List<(string Name, List<double> X, List<double> Y)>();
            string[] titles = { "主应力差与轴向应变关系曲线", "孔隙水压力与轴向应变关系曲线", "有效主应力比与轴向应变关系曲线", "有效应力路径曲线", "摩尔圆及强度包线" };
            string[] keys = { "CurveYingliYingbian", "CurveKongxiyaliYingbian", "CurveYingliBiYingbian", "CurveYingliLujing", "CurveQiangduBaoxian" };
            string[] prefixes = { "yingliyingbian", "kongxiyaliyingbian", "yinglibiyingbian", "yinglilujing" };
            // The four curve kinds index titles and prefixes by position. The Mohr chart, index 4,
            // has a title but no prefix because it returns early below.
            int kind = Array.IndexOf(keys, key);
            title = titles[kind];
            if (key == "CurveQiangduBaoxian")
            {
                // Total and effective circles are added to the same chart, told apart by their
                // name prefixes.
                AddMoeryuan(seriesList, "yinglichaqiangdubaoxian_zhu", tuyang.Weiyas, tuyang.MoeryuanYuanxin_Zhus, tuyang.MoeryuanBanjing_Zhus, tuyang.Nianjuli_Zhu, tuyang.Mocajiao_Zhu);
                AddMoeryuan(seriesList, "yinglichaqiangdubaoxian_youxiao", tuyang.Weiyas, tuyang.MoeryuanYuanxin_Youxiaos, tuyang.MoeryuanBanjing_Youxiaos, tuyang.Nianjuli_Youxiao, tuyang.Mocajiao_Youxiao);
                return seriesList;
            }
            // The reading count is bounded by the shorter of the strain and deviator arrays. The
            // other arrays read at the same indices must be at least that long.
            int readings = Math.Min(tuyang.JianqieYingbians.GetLength(1), tuyang.JianqieZhuyinglichas.GetLength(1));
            // The first dimension is the cell-pressure stage; each stage gives at most one series.
            for (int s = 0; s < tuyang.JianqieYingbians.GetLength(0); s++)
            {
                var x = new List<double>();
                var y = new List<double>();
                // Trailing readings without positive strain are dropped, but zero readings before
                // the last positive one are kept. Example: strains [0.1, 0.5, 0, 0.9, 0, 0] give
                // last = 3, and readings 0 to 3 are plotted. With no positive strain, last is −1
                // and no point is added.
                int last = Enumerable.Range(0, readings).Where(k => tuyang.JianqieYingbians[s, k] > 0).DefaultIfEmpty(-1).Last();
                for (int k = 0; k <= last; k++)
                {
                    double yingbian = tuyang.JianqieYingbians[s, k];
                    double zhuyingli = tuyang.ZhuyingliPies[s, k];
                    double weiya = tuyang.WeiyaPies[s, k];
                    switch (kind)
                    {
                        case 0:
                            x.Add(yingbian);
                            y.Add(tuyang.JianqieZhuyinglichas[s, k]);
                            break;
                        case 1:
                            x.Add(yingbian);
                            y.Add(tuyang.JianqieKongyas[s, k]);
                            break;
                        case 2:
                            // Readings with σ3′ not above zero are skipped, so the ratio never
                            // divides by zero.
                            if (weiya > 0)
                            {
                                x.Add(yingbian);
                                y.Add(zhuyingli / weiya);
                            }
                            break;
                        case 3:
                            // Readings where both stresses are zero or negative are skipped.
                            // Example: σ1′ = 300 and σ3′ = 100 give p′ = 200 and q = 100.
                            if (zhuyingli > 0 || weiya > 0)
                            {
                                x.Add((zhuyingli + weiya) / 2);
                                y.Add((zhuyingli - weiya) / 2);
                            }
                            break;
                    }
                }
                if (x.Count > 0)
                {
                    // Series are numbered by stage, so a skipped first stage still leaves the
                    // second named "…2".
                    seriesList.Add((prefixes[kind] + (s + 1), x, y));
                }
            }
            return seriesList;
        }

        /// <summary>
        /// Half circles from 37 points, one for each cell pressure with a radius, then the envelope
        /// "_fuzhu" from (0, c) to the right end of the largest circle, φ in degrees.
        /// </summary>
        private static void AddMoeryuan(List<(string Name, List<double> X, List<double> Y)> seriesList, string prefix, float[] weiyas, float[] yuanxins, float[] banjings, float nianjuli, float mocajiao)
        {
            double maxX = 0;
            // weiyas and yuanxins are read at the same indices as banjings, so they must be at
            // least as long. Stages with no cell pressure or no radius draw no circle.
            for (int s = 0; s < banjings.Length; s++)
            {
                if (weiyas[s] > 0 && banjings[s] > 0)
                {
                    // 37 angles from 0 to π in 5° steps. Example with centre 200 and radius 100: 0
                    // gives (100, 0), π/2 gives (200, 100), and π gives (300, 0).
                    var points = Enumerable.Range(0, 37).Select(n => n * Math.PI / 36).ToList();
                    seriesList.Add((prefix + (s + 1), points.Select(a => yuanxins[s] - banjings[s] * Math.Cos(a)).ToList(), points.Select(a => banjings[s] * Math.Sin(a)).ToList()));
                    // maxX is the right end of the furthest-reaching circle, where the envelope
                    // stops.
                    maxX = Math.Max(maxX, yuanxins[s] + banjings[s]);
                }
            }
            if (maxX > 0)
            {
                // Example: c = 10, φ = 30° and maxX = 300 end the line at 10 + 300 × tan 30° ≈
                // 183.2. When no circle was drawn, no envelope is added.
                seriesList.Add((prefix + "_fuzhu", new List<double> { 0, maxX }, new List<double> { nianjuli, nianjuli + maxX * Math.Tan(mocajiao * Math.PI / 180d) }));
            }
        }
    }
}
