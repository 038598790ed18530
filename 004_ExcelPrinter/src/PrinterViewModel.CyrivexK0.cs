/*
 * Turns a binary K0 test file and an Excel template into a finished report workbook, and can
 * optionally restyle the saved report's charts and text boxes. ToCyrivexK0Excel decodes the file
 * header, then parses each fixed-size sample record on its own task and sorts the results. It
 * reads the layout settings from the template's "设置" names, copies the "数据" page block once per
 * extra page, and fills each named data cell for every sample on every page. Finally it strips the
 * helper names and sheets and saves under a unique name. YouhuaQuxian reopens that saved file with
 * Spire.Xls to restyle its shapes and charts. Progress goes through ShowProgress, whose third
 * argument climbs from 0 to 100 across these stages.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

using System.Threading.Tasks;
using ExcelPrinter.Model;
using ExcelPrinter.BLL;

using NPOI.XSSF.UserModel;
using Spire.Xls;
using NPOI.SS.Util;
using NPOI.SS.UserModel;
using ExcelPrinter.Model.K0;
using ExcelPrinter.Tools;

using Core;
using System.Reflection;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Returns the path of the written .xlsx, or null when the data file or the template is
        /// missing. It throws when the data file holds no samples.
        /// </summary>
        private String ToCyrivexK0Excel()
        {
            // Every text field in the binary data file is decoded with this GB2312 encoding, in
            // both the header and the sample records.
            Encoding encode = Encoding.GetEncoding("GB2312");
            if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                bool optimizeCharts = false;
                List<Byte> fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                Cyrivex_K0_Txt_Gongcheng gongcheng = ByteToModel.GetCyrivexK0_Txt_Gongcheng(encode, fileBytes);
                // The record layout is chosen from the file name alone: names starting with "TK0"
                // use the version 2 layout, and all other names use version 1.
                if (new FileInfo(FileTxtPath).Name.StartsWith("TK0"))
                {
                    gongcheng.Version = 2;
                }
                else
                {
                    gongcheng.Version = 1;
                }
                // The sample records start right after an 81-byte header. Record i begins at 81 +
                // i * dataLength; for example, the third version-1 record (index 2) starts at byte
                // 81 + 2 * 242 = 565.
                int indexP = 81;
                int dataLength = 0;
                switch (gongcheng.Version)
                {
                    case 1:
                        dataLength = 242;
                        break;
                    case 2:
                        dataLength = 4880;
                        break;
                }
                ShowProgress("txt文件加载中...", 0, 0);
                List<Task> tasks = new List<Task>();
                // One task is queued per sample count taken from the header. The index goes in as
                // the task state so that each lambda gets its own value rather than the shared
                // loop variable.
                for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                {
                    switch (gongcheng.Version)
                    {
                        case 1:
                            tasks.Add(Task.Factory.StartNew((o) =>
                            {
                                int index = (int)o;
                                byte[] bytes = new byte[dataLength];
                                int start2 = index * dataLength + indexP;
                                // If the file is shorter than the header claims, this copy throws.
                                // The task then faults, and the wait loop below raises that fault.
                                fileBytes.CopyTo(start2, bytes, 0, dataLength);
                                // Tasks finish in any order, so the shared list is changed only
                                // under lockObject, and its order is put right by the sort after
                                // the wait.
                                lock (lockObject)
                                    gongcheng.Txt_Tuyangs.Add(ByteToModel.GetCyrivexK0_Txt_Tuyang_v1(encode, bytes.ToList(), 0, index));
                            }, i));
                            break;
                        case 2:
                            tasks.Add(Task.Factory.StartNew((o) =>
                            {
                                int index = (int)o;
                                byte[] bytes = new byte[dataLength];
                                int start2 = index * dataLength + indexP;
                                fileBytes.CopyTo(start2, bytes, 0, dataLength);
                                lock (lockObject)
                                    gongcheng.Txt_Tuyangs.Add(ByteToModel.GetCyrivexK0_Txt_Tuyang_v2(encode, bytes.ToList(), 0, index));
                            }, i));
                            break;
                    }
                }
                // Polls without sleeping until every task has finished and the list holds as many
                // samples as the header declared. With zero samples the loop is skipped at once.
                while (tasks.Exists(p => !p.IsCompleted) || gongcheng.Txt_Tuyangs.Count < gongcheng.TuyangZongshu)
                {
                    // WaitAll blocks until all tasks end and then throws an AggregateException
                    // holding the failure. This stops the export instead of polling forever.
                    if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());
                    int taskCount = tasks.Count(p => p.IsCompleted);
                    // Example: 7 of 120 tasks done gives ceil(5.83) = 6 percent. The label pads to
                    // the width of the total, so it reads "007/120", and the overall bar covers
                    // 0–30.
                    int percentage = Convert.ToInt32(Math.Ceiling((double)taskCount / tasks.Count * 100));
                    ShowProgress("txt加载中..." + taskCount.ToString("D" + tasks.Count.ToString().Length) + "/" + tasks.Count, percentage, percentage * 0.3);
                }
                ShowProgress("txt文件加载中...", 100, 30);

                // Restores the file's record order, since the parallel adds finished in an
                // arbitrary order.
                gongcheng.Txt_Tuyangs.Sort(new StringNumberComparer<Cyrivex_K0_Txt_Tuyang>(p => p.ShunxuIndex, StringNumberComparer<Cyrivex_K0_Txt_Tuyang>.DirectionType.ASC));

                ShowProgress("数据模板加载中...", null, 30);
                XSSFWorkbook book = null;
                // The template is loaded from a memory copy of the file, so the template file on
                // disk is never written.
                book = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
                Dictionary<String, List<ICell>> dictionary_arg_cell = new Dictionary<string, List<ICell>>();
                Dictionary<String, List<String>> dictionary_arg_str = new Dictionary<string, List<string>>();
                Dictionary<String, ICell> dictionary_value_cell = new Dictionary<string, ICell>();
                // Sorts the template's defined names into two groups. Names on "数据" mark cells to
                // be filled per sample or per page. Names on "设置" hold single layout settings.
                for (int i = 0; i < book.NumberOfNames; i++)
                {
                    IName name = book.GetNameAt(i);
                    string sheetName = "数据";
                    // If SheetName cannot be read, the name keeps the default "数据" and is treated
                    // as a data field.
                    try
                    {
                        sheetName = name.SheetName;
                    }
                    catch { }
                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        List<ICell> list_cell = new List<ICell>();
                        List<string> list_str = new List<string>();
                        // A name may refer to several cells joined by commas. Each one is resolved
                        // separately, and the resulting lists keep the same order as the formula.
                        foreach (string formula in name.RefersToFormula.Split(','))
                        {
                            CellReference myCell = new CellReference(formula);
                            ICell cell = book.GetSheet(myCell.SheetName).GetRow(myCell.Row).GetCell(myCell.Col);
                            list_cell.Add(cell);
                            list_str.Add(cell.ToString());
                            //设置值为""
                            if (sheetName == "数据")
                            {
                                // Data cells are blanked on the template, so any cell that gets no
                                // value below ends up empty on every page.
                                cell.SetCellValue("");
                            }
                        }
                        if (sheetName == "数据")
                        {
                            // Adding a name that is already present throws. Each name is expected
                            // only once.
                            dictionary_arg_cell.Add(name.NameName, list_cell);
                            dictionary_arg_str.Add(name.NameName, list_str);
                        }
                        else if (sheetName == "设置")
                        {
                            // Only the first referenced cell of a setting name is read.
                            dictionary_value_cell.Add(name.NameName, list_cell[0]);
                        }
                    }
                }
                XSSFSheet mySheet = book.GetSheet("数据") as XSSFSheet;
                if (gongcheng.Txt_Tuyangs.Count > 0)
                {
                    int HeaderRows = 0;
                    int DataRows = 0;
                    int FooterRows = 0;
                    int DataHCount = 0;
                    int DataVCount = 0;
                    int DataHSpace = 0;
                    int DataVSpace = 0;
                    string DataPlaceDirection = "";
                    IFont wenziFont = null;
                    // These three chart flags start as true and are not changed in this method.
                    // They are only passed on to YouhuaQuxian.
                    bool HasChartTitle = true;
                    bool HasDashedLine = true;
                    bool HasGridLine = true;
                    // Setting names not matched here are ignored, and any setting that is missing
                    // keeps its value of zero or empty.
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
                                wenziFont = cell.CellStyle.GetFont(book);
                                break;
                        }
                    }
                    // One page block is the header rows, then the data band, then the footer rows.
                    // The block is repeated down the sheet once per page.
                    int totalRows = HeaderRows + DataRows + FooterRows;
                    // Example: 25 samples in a 2 × 3 grid fill 6 per page, so ceil(25 / 6) = 5
                    // pages. A zero grid count makes the divisor zero, and converting the
                    // resulting infinity throws.
                    int pageCount = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1.0 / (DataHCount * DataVCount)));
                    foreach (String key in dictionary_arg_cell.Keys)
                    {
                        // These fields are read from the header object by reflection, using the
                        // defined name as the property name. Only string and DateTime values are
                        // written.
                        if (key == "GongchengBianhao" || key == "ShiyanRiqi" || key == "Caozuozhe")
                        {
                            var value = gongcheng.GetType().GetProperty(key).GetValue(gongcheng, null);
                            if (value is String)
                            {
                                String str = value as String;
                                foreach (ICell cell in dictionary_arg_cell[key])
                                {
                                    // Header and footer values go only to cells outside the data
                                    // band. They are written before the page copy, so every copied
                                    // page carries them too.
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
                            // "Now" stamps the export time into each header or footer cell that
                            // refers to it.
                            foreach (ICell cell in dictionary_arg_cell[key])
                            {
                                if (cell.RowIndex < HeaderRows || cell.RowIndex >= HeaderRows + DataRows)
                                {
                                    cell.SetCellValue(DateTime.Now);
                                }
                            }
                        }
                    }
                    // Page 0 is the template block itself, so copying starts at page 1. With a
                    // single page, nothing is copied.
                    for (int page = 1; page < pageCount; page++)
                    {
                        for (int row = 0; row < totalRows; row++)
                        {
                            // Example: totalRows 40 and pageCount 3 give page 1, row 5 as ceil(45
                            // * 100 / 120) = 38 percent, shown on the overall bar as 30 + 38 *
                            // 0.3.
                            int percentage1 = Convert.ToInt32(Math.Ceiling(((page * totalRows + row) * 100.0) / (pageCount * totalRows)));
                            ShowProgress("正在创建数据表格,第" + (page + 1).ToString("D" + pageCount.ToString().Length) + "页,共" + pageCount + "页", percentage1, percentage1 * 0.3 + 30);
                            // Template row r is copied to row page * totalRows + r. For example,
                            // row 5 of page 2 in a 40-row block lands on row 85.
                            ExcelHelper.CopyRow(book, mySheet, row, page * totalRows + row);
                        }
                        for (int i = 0; i < totalRows; i++)
                        {
                            // Merged regions are recreated once all of the page's rows exist.
                            ExcelHelper.MergeRowCell(book, mySheet, i, page * totalRows + i);
                        }
                    }
                    //写数据
                    List<String> fieldNames = dictionary_arg_cell.Keys.ToList();
                    List<Cyrivex_K0_Txt_Tuyang> list_add = new List<Cyrivex_K0_Txt_Tuyang>();
                    foreach (String fieldname in fieldNames)
                    {
                        // Progress here counts finished field names rather than cells, and it
                        // covers 60–90 on the overall bar.
                        int percentage = Convert.ToInt32(Math.Ceiling((fieldNames.IndexOf(fieldname) + 1) * 100.0 / fieldNames.Count));
                        ShowProgress("正在写入数据", percentage, percentage * 0.3 + 60);
                        for (int page = 0; page < pageCount; page++)
                        {
                            for (int i = 0; i < DataHCount; i++)
                            {
                                for (int j = 0; j < DataVCount; j++)
                                {
                                    // By default, samples fill a block column downward first. With
                                    // H = 2 and V = 3, position i = 1, j = 0 holds sample 3.
                                    int index = page * DataHCount * DataVCount + i * DataVCount + j;
                                    if (DataPlaceDirection == "Z")
                                    {
                                        // "Z" fills across first instead: the same position i = 1,
                                        // j = 0 holds sample 1.
                                        index = page * DataHCount * DataVCount + j * DataHCount + i;
                                    }
                                    // Grid slots after the last sample on the final page are left
                                    // blank.
                                    if (index < gongcheng.TuyangZongshu)
                                    {
                                        foreach (ICell cell in dictionary_arg_cell[fieldname])
                                        {
                                            if (cell.RowIndex >= HeaderRows && cell.RowIndex < HeaderRows + DataRows)
                                            {
                                                // Only these seven fields are filled per sample. For
                                                // any other data name, continue moves on to the next
                                                // cell, and that cell stays cleared.
                                                switch (fieldname)
                                                {
                                                    case "Xuhao":
                                                    case "PageNo":
                                                    case "ZuankongBianhao":
                                                    case "TuyangBianhao":
                                                    case "TuyangMingcheng":
                                                    case "QutuShendu":
                                                    case "Midu":
                                                        break;
                                                    default:
                                                        continue;
                                                }
                                                // Each grid step moves the template cell down by
                                                // DataVSpace rows and right by DataHSpace columns,
                                                // inside the page's block. Example: template row 5
                                                // on page 1 of a 40-row block, with j = 2 and
                                                // DataVSpace 10, gives row 40 + 5 + 20 = 65.
                                                int rowIndex = totalRows * page + cell.RowIndex + DataVSpace * j;
                                                int columnIndex = cell.ColumnIndex + DataHSpace * i;
                                                string argStr = dictionary_arg_str[fieldname][dictionary_arg_cell[fieldname].IndexOf(cell)];
                                                ICell curCell = mySheet.GetRow(rowIndex).GetCell(columnIndex);
                                                //数据跳转
                                                Cyrivex_K0_Txt_Tuyang tuyang = gongcheng.Txt_Tuyangs[index];
                                                switch (fieldname)
                                                {
                                                    case "Xuhao":
                                                        // The sequence number is the 1-based position in the
                                                        // sorted list, and it counts on across pages.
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
                                                        // The value comes from the sample property whose
                                                        // name matches the field. If no such property
                                                        // exists, the cell stays blank.
                                                        PropertyInfo property = tuyang.GetType().GetProperty(fieldname);
                                                        if (property != null)
                                                        {
                                                            object value = property.GetValue(tuyang, null);
                                                            if (value is float)
                                                            {
                                                                float floatValue = (float)value;
                                                                // A float is written only when it is positive. Zero
                                                                // or negative values fall through, match no string
                                                                // case and leave the cell empty. Here, continue
                                                                // moves on to the next cell.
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
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }



                    // Every defined name is removed, including those that point into the settings
                    // sheet deleted next, so the output keeps only the filled sheet.
                    foreach (String str in book.GetAllNames().Select(p => p.NameName).ToList())
                    {
                        book.RemoveName(str);
                    }
                    book.RemoveSheetAt(book.GetSheetIndex("设置"));
                    book.RemoveSheetAt(book.GetSheetIndex("标记说明"));
                    book.SetActiveSheet(book.GetSheetIndex(mySheet.SheetName));

                    // Output goes to a folder derived from the project number, which is created
                    // when it does not exist yet.
                    String targetDir = OutExcelK0Directory + ExcelPrinter.Tools.CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(targetDir))
                    {
                        Directory.CreateDirectory(targetDir);
                    }
                    int index2 = 0;
                    string targetFilePath = targetDir + ExcelPrinter.Tools.CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    // Existing files are never overwritten. If "X.xlsx" is taken, the name becomes
                    // "X(1).xlsx", then "X(2).xlsx", and so on until a free name is found.
                    while (File.Exists(targetFilePath))
                    {
                        index2++;
                        targetFilePath = targetDir + ExcelPrinter.Tools.CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + index2 + ").xlsx";
                    }
                    // From here on, targetDir holds the full file path, which is also the return
                    // value.
                    targetDir = targetFilePath;
                    ShowProgress("正在生成文件", null, 90);
                    FileStream fileStream = new FileStream(targetDir, System.IO.FileMode.OpenOrCreate);
                    // The true argument leaves the stream open after writing, so it is flushed and
                    // closed here.
                    book.Write(fileStream, true);
                    fileStream.Flush();
                    fileStream.Close();
                    ShowProgress("Excel文件已生成", 100, 90);
                    // When optimizeCharts is set, YouhuaQuxian reopens the saved file and reports
                    // the final 100. Otherwise the progress is completed here.
                    if (optimizeCharts)
                    {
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
                    throw new Exception("数据库中没有和模板匹配的数据");
                }
            }
            // Reached only when the data file or the template file does not exist.
            return null;
        }

        /// <summary>
        /// The Spire pass over a saved 三轴 or 三轴K0 report: corner boxes in the curve font and
        /// placed at their corners, and each chart styled by its series names.
        /// </summary>
        private void YouhuaQuxian(string targetDir, IFont wenziFont, bool HasChartTitle, bool HasDashedLine, bool HasGridLine)
        {
            ShowProgress("正在优化曲线", 0, 90);
            Workbook spireWorkbook = new Workbook();
            // This works on the file just saved. Its active sheet is the "数据" sheet that
            // ToCyrivexK0Excel made active.
            spireWorkbook.LoadFromFile(targetDir);
            Worksheet spireSheet = spireWorkbook.ActiveSheet;
            Spire.Xls.Core.IFont font = null;
            // Without a template font, the boxes use 宋体 at 8 points. Otherwise they take the name
            // and point size of the template's curve text font.
            if (wenziFont == null)
            {
                font = spireWorkbook.CreateFont(new System.Drawing.Font("宋体", 8));
            }
            else
            {
                font = spireWorkbook.CreateFont(new System.Drawing.Font(wenziFont.FontName, Convert.ToSingle(wenziFont.FontHeightInPoints)));
            }
            for (int i = 0; i < spireSheet.RectangleShapes.Count; i++)
            {
                double percentage = (i + 1) * 100.0 / spireSheet.RectangleShapes.Count;
                ShowProgress("正在优化曲线", percentage, percentage * 0.05 + 90);
                Spire.Xls.Core.IRectangleShape rectangleShape = spireSheet.RectangleShapes[i];
                // With dashed lines off, each box gets a white fill and a solid black border.
                if (!HasDashedLine)
                {
                    rectangleShape.Fill.ForeColor = System.Drawing.Color.White;
                    rectangleShape.Line.DashStyle = ShapeDashLineStyleType.Solid;
                    rectangleShape.Line.ForeColor = System.Drawing.Color.Black;
                }
                // The font is applied to the whole text both before and after the text is rebuilt
                // from its own HTML, so it ends up on the rebuilt runs as well.
                rectangleShape.RichText.SetFont(0, rectangleShape.RichText.Text.Length - 1, font);
                rectangleShape.HtmlString = rectangleShape.HtmlString;
                rectangleShape.RichText.SetFont(0, rectangleShape.RichText.Text.Length - 1, font);
                var width = rectangleShape.Width;
                var height = rectangleShape.Height;
                var cellSize = MeasureRichText(rectangleShape.RichText);
                // Boxes are resized from the measured text, scaled by 130/90 plus padding.
                // Example: a measured size of 90 × 45 gives 22 + 130 = 152 wide and 10 + 65 = 75
                // high.
                int width2 = Convert.ToInt32(22 + cellSize.X * 130.0 / 90.0);
                rectangleShape.Width = width2;
                int height2 = Convert.ToInt32(10 + cellSize.Y * 130.0 / 90.0);
                rectangleShape.Height = height2;
            }
            for (int i = 0; i < spireSheet.Charts.Count; i++)
            {
                double percentage = (i + 1) * 100.0 / spireSheet.Charts.Count;
                ShowProgress("正在优化曲线", percentage, percentage * 0.05 + 95);
                Spire.Xls.Chart chart = spireSheet.Charts[i];
                List<Spire.Xls.Core.IRectangleShape> list_attach = new List<Spire.Xls.Core.IRectangleShape>();
                // Boxes belong to a chart when they share its exact top-left corner. The match
                // must run here, before the chart is moved 2 units below.
                for (int j = 0; j < spireSheet.RectangleShapes.Count; j++)
                {
                    if (spireSheet.RectangleShapes[j].Left == chart.Left && spireSheet.RectangleShapes[j].Top == chart.Top)
                    {
                        list_attach.Add(spireSheet.RectangleShapes[j]);
                    }
                }
                // With titles on, the title is set to 宋体 at 18 points. With titles off, the title
                // text is cleared.
                if (HasChartTitle)
                {
                    chart.ChartTitleArea.Font.Size = 18;
                    chart.ChartTitleArea.Font.FontName = "宋体";
                }
                else
                {
                    chart.ChartTitle = "";
                }
                // Shrinking by 3 and shifting by 2 pulls the plot slightly inside its original
                // frame, whose border is then made transparent.
                chart.Width -= 3;
                chart.Height -= 3;
                chart.Top += 2;
                chart.Left += 2;
                chart.ChartArea.Border.Color = System.Drawing.Color.Transparent;
                chart.PrimaryValueAxis.NumberFormat = "0.00";
                // Series are styled by name, and series with no name or an unmatched name keep
                // their existing format. Every matched series gets black narrow lines with no
                // markers.
                for (int j = 0; j < chart.Series.Count; j++)
                {
                    if (chart.Series[j].Name != null)
                    {
                        switch (chart.Series[j].Name)
                        {
                            // The straight envelope lines come before the prefix cases, which would
                            // take their names too.
                            case "yinglichaqiangdubaoxian_zhu_fuzhu":
                                // The two exact envelope names become straight scatter lines:
                                // "_zhu_fuzhu" is solid and "_youxiao_fuzhu" is dashed.
                                chart.Series[j].SerieType = ExcelChartType.ScatterLineMarkers;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                break;
                            case "yinglichaqiangdubaoxian_youxiao_fuzhu":
                                chart.Series[j].SerieType = ExcelChartType.ScatterLineMarkers;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Dash;
                                chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                break;
                            case string serieName when serieName.StartsWith("yingliyingbian") || serieName.StartsWith("yinglichaqiangdubaoxian_zhu") || serieName.StartsWith("yinglilujing") || serieName.StartsWith("kongxiyaliyingbian") || serieName.StartsWith("yinglibiyingbian"):
                                // Series whose names start with one of these prefixes become
                                // smoothed scatter lines with a solid stroke.
                                chart.Series[j].SerieType = ExcelChartType.ScatterSmoothedLineMarkers;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                break;
                            case string serieName when serieName.StartsWith("yinglichaqiangdubaoxian_youxiao"):
                                // Names starting with "yinglichaqiangdubaoxian_youxiao" become
                                // smoothed lines with a dashed stroke.
                                chart.Series[j].SerieType = ExcelChartType.ScatterSmoothedLineMarkers;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Dash;
                                chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                break;
                            }
                    }
                }
                // With grid lines on, both axes get light gray major grid lines and lose their
                // tick marks.
                if (HasGridLine)
                {
                    chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                    chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                    chart.PrimaryValueAxis.HasMajorGridLines = true;
                    chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                    chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                    chart.PrimaryCategoryAxis.HasMajorGridLines = true;
                    chart.PrimaryValueAxis.MajorTickMark = TickMarkType.None;
                    chart.PrimaryValueAxis.MinorTickMark = TickMarkType.None;
                    chart.PrimaryCategoryAxis.MajorTickMark = TickMarkType.None;
                    chart.PrimaryCategoryAxis.MinorTickMark = TickMarkType.None;
                    // This reads the first series' name, so it expects every chart to have at
                    // least one named series. Minor grid lines are added on log axes, and on both
                    // axes when the first series starts with "yingliyingbian".
                    if (chart.PrimaryValueAxis.IsLogScale || chart.Series[0].Name.StartsWith("yingliyingbian"))
                    {
                        chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                        chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                        chart.PrimaryValueAxis.HasMinorGridLines = true;
                    }
                    if (chart.PrimaryCategoryAxis.IsLogScale || chart.Series[0].Name.StartsWith("yingliyingbian"))
                    {
                        chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Color = System.Drawing.Color.LightGray;
                        chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Narrow;
                        chart.PrimaryCategoryAxis.HasMinorGridLines = true;
                    }
                }
                foreach (Spire.Xls.Core.IRectangleShape rectangle in list_attach)
                {
                    // The code returned for the box's text chooses its corner. Any code other than
                    // LT, RT, LB or RB leaves left and top at 0.
                    string pos = GetEnd2Code(rectangle.RichText);
                    int left = 0;
                    int top = 0;
                    switch (pos)
                    {
                        case "LT":
                        case "LB":
                            // Left-side boxes sit 58 units inside the chart's left edge.
                            // Right-side boxes end 25 units short of its right edge, measured on
                            // the already shrunk and shifted chart.
                            left = chart.Left + 58;
                            break;
                        case "RT":
                        case "RB":
                            left = chart.Width + chart.Left - rectangle.Width - 25;
                            break;
                    }
                    // Sets Left, then steps the requested value down by one until the position
                    // read back is no greater than the target. For example, if 100 reads back as
                    // 101, it tries 99.
                    for (int newLeft = rectangle.Left = left; rectangle.Left > left; rectangle.Left = --newLeft) ;
                    switch (pos)
                    {
                        case "LT":
                        case "RT":
                            // Top boxes sit 14 units below the chart's top. Bottom boxes end 34
                            // units above its bottom edge.
                            top = chart.Top + 14;
                            break;
                        case "RB":
                        case "LB":
                            top = chart.Height + chart.Top - rectangle.Height - 34;
                            break;
                    }
                    // Applies the same read-back correction as for Left, this time to Top.
                    for (int newTop = rectangle.Top = top; rectangle.Top > top; rectangle.Top = --newTop) ;
                }
            }
            // Saves over the same file that was loaded, so the returned path now points at the
            // restyled workbook.
            spireWorkbook.Save();
            ShowProgress("Excel文件已生成", 100, 100);
        }
    }
}
