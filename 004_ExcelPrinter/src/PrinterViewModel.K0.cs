/*
 * Builds a filled-in .xlsx report from a binary K0 txt export and an Excel template. The header
 * and every sample record are parsed from the txt bytes, with one parallel task per record. The
 * records are then sorted, and the template is opened with NPOI so that its named cells on the
 * "数据" and "设置" sheets can be collected. The "数据" page block is copied once per page, and each
 * slot gets the values of one record: scalars, square-rooted series, and a scatter chart with
 * corner text boxes. The workbook is saved. If any chart was drawn, the file is reopened with
 * Spire.Xls to size the boxes, style the charts and place the boxes in the chart corners.
 * ShowProgress is called throughout, and the written path is returned.
 */
using Core;
using ExcelPrinter.BLL;
using ExcelPrinter.Model;
using ExcelPrinter.Model.K0;
using ExcelPrinter.Tools;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using PM.Metro;
using Spire.Xls;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : Core.PropertyChangedBase
    {
        /// <summary>
        /// Reads FileTxtPath and FileExcelPath and writes the result under OutExcelK0Directory.
        /// Returns the full output path, or null when either input file is missing. Throws when the
        /// txt file yields no sample records. Any fault in a parsing task ends the method through
        /// the exception that Task.WaitAll rethrows.
        /// </summary>
        private string ToK0Excel()
        {
            // Text fields in the txt file are decoded with code page GB2312. Encoding.GetEncoding
            // throws if the runtime cannot supply that code page.
            var encode = Encoding.GetEncoding("GB2312");


            // Both inputs must exist. Otherwise nothing is reported through ShowProgress and the
            // method falls through to return null.
            if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                // Set once a chart has been drawn into a slot. It decides whether the Spire.Xls
                // post-processing pass runs after the NPOI save.
                bool isCurveHasCutArea = false;
                // The whole txt file is held as one byte list, which every parsing task reads from
                // concurrently without modifying it.
                var fileBytes = File.ReadAllBytes(FileTxtPath).ToList();

                // Parses the fixed header at the start of the byte list. Its TuyangZongshu gives
                // the number of records to read, and the header also supplies GongchengBianhao and
                // the other properties used to fill header and footer cells later.
                K0_Txt_Gongcheng gongcheng = ByteToModel.GetK0_Txt_Gongcheng(encode, fileBytes);


                // The record layout version comes only from the file name. A name starting with
                // "W" selects version 2, and any other name selects version 1, replacing whatever
                // the header parse set.
                if (new FileInfo(FileTxtPath).Name.StartsWith("W"))
                {
                    gongcheng.Version = 2;
                }
                else
                {
                    gongcheng.Version = 1;
                }

                int indexP = 82; //开始下标
                // Size of one record in bytes: 1666 for version 1, 9996 for version 2. Records are
                // packed back to back after the 82-byte header area.
                int dataLength = 0;//长度
                switch (gongcheng.Version)
                {
                    case 1: dataLength = 1666; break;
                    case 2: dataLength = 9996; break;
                }

                // The third ShowProgress argument moves through phases on a 0–100 scale: txt
                // loading up to 30, page copying 30–60, data writing 60–90, and the Spire pass
                // 90–100.
                ShowProgress("txt文件加载中...", 0, 0);

                var tasks = new List<Task>();
                // One task is started per record. The loop index is passed as the task's state
                // object, so each task gets its own copy instead of sharing the changing loop
                // variable.
                for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                {
                    tasks.Add(Task.Factory.StartNew(t =>
                    {
                        var indexed = Convert.ToInt32(t);
                        // Byte offset of record n is 82 + dataLength × n. For example, record 3 of
                        // a version 2 file starts at 82 + 29988 = 30070.
                        int k0tuyangLength = dataLength * indexed;
                        // Picks the v1 or v2 parser by version. The record index is passed along,
                        // and the parser is expected to store it in ShunxuIndex for the sort
                        // below.
                        var tuyang = gongcheng.Version == 1 ? ByteToModel.GetK0_Txt_Tuyang_v1(encode, fileBytes, 82 + k0tuyangLength, indexed) : ByteToModel.GetK0_Txt_Tuyang_v2(encode, fileBytes, 82 + k0tuyangLength, indexed);
                        // List<T>.Add is not thread-safe, so adds are serialised on the list
                        // itself. Tasks finish in any order, so the list order here is arbitrary
                        // until the sort at the end of loading.
                        lock (gongcheng.Txt_Tuyangs)
                        {
                            gongcheng.Txt_Tuyangs.Add(tuyang);
                        }
                    }, i));
                }
                // Polls until every task has completed and the list holds TuyangZongshu records.
                // With zero records both sides are zero and the loop is skipped, so the division
                // by tasks.Count below is never reached.
                while (tasks.Where(p => p.IsCompleted).Count() < tasks.Count || gongcheng.Txt_Tuyangs.Count < gongcheng.TuyangZongshu)
                {
                    // A faulted task counts as completed but adds no record, so the loop would
                    // otherwise never end. Task.WaitAll rethrows the fault as an
                    // AggregateException and leaves the method.
                    if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());
                    var count = tasks.Where(p => p.IsCompleted).Count();
                    var per = Convert.ToInt32(Math.Ceiling(count * 100.0d / tasks.Count));
                    // The count is zero-padded to the digit width of the total. For example, 7 of
                    // 120 shows "007/120", with percent ceil(700/120) = 6 and an overall value of
                    // 1.8.
                    ShowProgress("txt加载中..." + count.ToString("D" + tasks.Count.ToString().Length) + "/" + tasks.Count, per, per * 0.3);
                    Thread.Sleep(10);
                }
                ShowProgress("txt文件加载中...", 100, 30);
                // Restores a fixed order by ordering on ShunxuIndex through StringNumberComparer,
                // ascending. The record index cnt used for placement below refers to this sorted
                // order.
                gongcheng.Txt_Tuyangs.Sort(new Tools.StringNumberComparer<K0_Txt_Tuyang>(p => p.ShunxuIndex, Tools.StringNumberComparer<K0_Txt_Tuyang>.DirectionType.ASC));

                //加载图样模板

                ShowProgress("数据模板加载中...", null, 30);
                IWorkbook workbook = null;
                // The template is loaded from an in-memory copy of its bytes. All edits happen in
                // this workbook, and the template file is not held open or written by it.
                workbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));

                //加载Excel中的命名行
                Dictionary<string, List<ICell>> dic_Cells = new Dictionary<string, List<ICell>>();
                // dic_Cells maps each name on "数据" to its cells in reference order.
                // dic_CellsStrings holds those cells' original text at the same positions, which
                // serves as a per-cell directive later. dic_PropertyCells maps each name on "设置"
                // to its first cell.
                Dictionary<string, List<string>> dic_CellsStrings = new Dictionary<string, List<string>>();
                Dictionary<string, ICell> dic_PropertyCells = new Dictionary<string, ICell>();

                for (int i = 0; i < workbook.NumberOfNames; i++)
                {
                    var defined = workbook.GetNameAt(i);
                    // If reading SheetName throws, the exception is swallowed and the name keeps
                    // the default "数据", so it is processed as a data-sheet name.
                    var sheetName = "数据";
                    try
                    {
                        sheetName = defined.SheetName;
                    }
                    catch (Exception ex) { }
                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        List<ICell> cells = new List<ICell>();
                        List<string> cellstr = new List<string>();
                        // A name may refer to several cells separated by commas, for example two
                        // single cells on the same sheet. Each piece is parsed as one cell
                        // reference.
                        string[] arrays = defined.RefersToFormula.Split(',');
                        for (int j = 0; j < arrays.Length; j++)
                        {
                            CellReference cr = new CellReference(arrays[j]);
                            // GetRow and GetCell return null for rows or cells that were never
                            // created. Every referenced template cell must therefore exist, or the
                            // next lines fail.
                            var cell = workbook.GetSheet(cr.SheetName).GetRow(cr.Row).GetCell(cr.Col);
                            cells.Add(cell);
                            // The cell text is captured before the cell is cleared. Data-sheet
                            // placeholders vanish from the output, while their text stays
                            // available as formatting directives.
                            cellstr.Add(cell.ToString());
                            if (sheetName == "数据")
                            {
                                cell.SetCellValue("");
                            }
                        }

                        if (sheetName == "数据")
                        {
                            dic_Cells.Add(defined.NameName, cells);
                            dic_CellsStrings.Add(defined.NameName, cellstr);
                        }
                        else if (sheetName == "设置")
                        {
                            // Only the first referenced cell of a settings name is kept. Its
                            // numeric value, string or font configures the layout.
                            dic_PropertyCells.Add(defined.NameName, cells[0]);
                        }
                    }
                }

                // The "数据" sheet is the page that is copied, filled and charted. The other sheets
                // are removed or left untouched.
                ISheet sheet = workbook.GetSheet("数据") as XSSFSheet;


                //获取单个图样模板的行数和列数

                if (gongcheng.Txt_Tuyangs.Count > 0)
                {
                    int rows = 0;
                    int cols = 0;
                    int footerRows = 0;
                    int repeatCols = 0;
                    int repeatRows = 0;
                    int repeatColsOffset = 0;
                    int repeatRowsOffset = 0;
                    IFont followFont = null;
                    // The three chart option flags default to on. They can be switched off only by
                    // "Curve@" directive lines in a chart cell's text, and the last line read for
                    // an option applies to every chart in the Spire pass.
                    bool isTitle = true;
                    bool isCutBackground = true;
                    bool isGridLined = true;
                    string placeDirection = "";

                    // The settings names give the page layout: header rows (rows), data-area rows
                    // (cols), footer rows, slots per page across and down, the column and row
                    // spacing between slots, the placement order, and the font for chart text
                    // boxes. Names not listed are ignored.
                    foreach (string key in dic_PropertyCells.Keys)
                    {
                        var cell = dic_PropertyCells[key];
                        switch (key)
                        {
                            case "LineNumberHeader":
                                {
                                    // NumericCellValue expects a numeric cell, so these settings
                                    // cells must hold numbers rather than text.
                                    rows = Convert.ToInt32(cell.NumericCellValue);
                                    break;
                                }
                            case "DataAreaRowNumber":
                                cols = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "LineNumberFooter":
                                footerRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfHorizontal":
                                repeatCols = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataNumberOfVertical":
                                repeatRows = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataPlaceDirection":
                                // Only the value "Z" changes the placement order below. Any other
                                // text, or a missing setting, keeps the default order.
                                placeDirection = cell.StringCellValue;
                                break;
                            case "DataSpaceHorizontal":
                                repeatColsOffset = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "DataSpaceVertical":
                                repeatRowsOffset = Convert.ToInt32(cell.NumericCellValue);
                                break;
                            case "CurveTextFont":
                                // The font of the CurveTextFont cell is kept and later used to
                                // build the Spire font for the chart text boxes. Without this
                                // setting, 宋体 8 pt is used.
                                followFont = cell.CellStyle.GetFont(workbook);
                                break;
                        }
                    }

                    // Height of one page block in rows. For example, 4 header rows, 20 data rows
                    // and 2 footer rows give 26.
                    var rowCols = rows + cols + footerRows;
                    // Pages needed = ceil(records ÷ slots per page). For example, 10 records with
                    // 2 × 3 slots give ceil(10/6) = 2. Both slot counts must be non-zero, because
                    // a zero produces infinity and Convert.ToInt32 throws.
                    var repeatColsCount = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1.0d / (repeatCols * repeatRows)));

                    // Header and footer values are written before the page block is copied, so
                    // every copied page carries them. Only cells outside the data band, rows below
                    // rows or at rows + cols and beyond, are touched.
                    foreach (string key in dic_Cells.Keys)
                    {
                        if (key == "GongchengBianhao" || key == "ShiyanRiqi" || key == "Caozuozhe")
                        {
                            // The name is looked up as a property on the header model by
                            // reflection. Values that are neither string nor DateTime leave the
                            // cells as cleared.
                            var value = gongcheng.GetType().GetProperty(key).GetValue(gongcheng, null);


                            if (value is string str)
                            {
                                foreach (var cell in dic_Cells[key])
                                {
                                    if (cell.RowIndex < rows || cell.RowIndex >= rows + cols)
                                        cell.SetCellValue(str);
                                }
                            }
                            else if (value is DateTime date)
                            {
                                foreach (var cell in dic_Cells[key])
                                {
                                    if (cell.RowIndex < rows || cell.RowIndex >= rows + cols)
                                        cell.SetCellValue(date);
                                }
                            }
                        }
                        else if (key == "Now")
                        {
                            // "Now" stamps the current local time into each header or footer cell
                            // carrying that name.
                            foreach (var cell in dic_Cells[key])
                            {
                                if (cell.RowIndex < rows || cell.RowIndex >= rows + cols)
                                    cell.SetCellValue(DateTime.Now);
                            }
                        }
                    }

                    //复制单个表格

                    for (int i = 1; i < repeatColsCount; i++)
                    {
                        for (int row = 0; row < rowCols; row++)
                        {
                            // Progress counts copied rows across all pages, mapped into the 30–60
                            // overall range.
                            var per = Convert.ToInt32(Math.Ceiling(((i * rowCols + row)) * 100.0d / (repeatColsCount * rowCols)));
                            ShowProgress("正在创建数据表格," + "第" + (i + 1).ToString("D" + repeatColsCount.ToString().Length) + "页,共" + repeatColsCount + "页", per, (per) * 0.3 + 30);
                            ExcelHelper.CopyRow(workbook, sheet, row, i * rowCols + row);
                        }
                        // Merged regions are recreated only after all rows of the page have been
                        // copied, so each merge maps onto rows that already exist.
                        for (int row = 0; row < rowCols; row++)
                        {
                            ExcelHelper.MergeRowCell(workbook, sheet, row, i * rowCols + row);
                        }
                    }

                    //生成结果存到cells中
                    List<string> keys = dic_Cells.Keys.ToList();
                    // Holds the item of each chart in drawing order. The Spire pass pairs its i-th
                    // chart with the i-th entry here when setting axis ranges.
                    List<Model.K0.K0_Txt_TuyangItem> k0tuyangs = new List<K0_Txt_TuyangItem>();
                    foreach (string key in keys)
                    {
                        // Progress advances once per name, not per cell, in the 60–90 overall
                        // range.
                        var per = Convert.ToInt32(Math.Ceiling((keys.IndexOf(key) + 1.0d) * 100.0d / keys.Count));
                        ShowProgress("正在写入数据", per, (per) * 0.3 + 60);
                        for (int i = 0; i < repeatColsCount; i++)
                        {
                            for (int c = 0; c < repeatCols; c++)
                            {
                                for (int r = 0; r < repeatRows; r++)
                                {
                                    // Maps page i, slot column c and slot row r to a record index.
                                    // By default slots fill down a column first. With "Z" they
                                    // fill across a row first. With 2 across and 3 down, page 1, c
                                    // = 1, r = 0 gives 9 by default and 7 with "Z".
                                    int cnt = i * repeatRows * repeatCols + c * repeatRows + r;

                                    if (placeDirection == "Z")
                                    {
                                        cnt = i * repeatRows * repeatCols + r * repeatCols + c;
                                    }

                                    // Slots past the last record are skipped and keep the cleared
                                    // template cells.
                                    if (cnt < gongcheng.TuyangZongshu)
                                    {
                                        foreach (var cell in dic_Cells[key])
                                        {
                                            // Only template cells in the data area (the rows after
                                            // the header) are handled. Page and slot placement
                                            // comes from the offsets computed below.
                                            if (cell.RowIndex >= rows && cell.RowIndex < rows + cols)
                                            {
                                                // Only the listed names are written. Any other name
                                                // on "数据" stays cleared.
                                                switch (key)
                                                {
                                                    case "Xuhao":
                                                    case "PageNo":
                                                    case "KongzhiBizhi":
                                                    case "QishiGaodu":
                                                    case "GuhouGaodu":
                                                    case "QishiMianji":
                                                    case "GuhouMianji":
                                                    case "Paishuiliang":
                                                    case "QishiKongya":
                                                    case "GuhouKongya":
                                                    case "TuyangBianhao":
                                                    case "Weiyas1":
                                                    case "Zhuyinglis1":
                                                    case "Kongyas1":
                                                    case "Paishuiliangs":
                                                    case "Weiyas2":
                                                    case "Zhuyinglis2":
                                                    case "Kongyas2":
                                                    case "CurveWeiyaZhuyingli":
                                                        {
                                                            // columnOffset holds the target row: page base +
                                                            // template row + vertical slot spacing × r.
                                                            // rowOffset holds the target column. For example,
                                                            // rowCols 26, i = 1, template row 6, spacing 8, r =
                                                            // 2 give row 48, and column 1 with spacing 5, c = 1
                                                            // gives column 6.
                                                            var columnOffset = rowCols * i + cell.RowIndex + repeatRowsOffset * r;
                                                            var rowOffset = cell.ColumnIndex + repeatColsOffset * c;
                                                            // The template text of this cell, at the same
                                                            // position in dic_CellsStrings. Series names read it
                                                            // as "start$end", and the chart name reads it as
                                                            // corner directive lines.
                                                            var regexs = dic_CellsStrings[key][dic_Cells[key].IndexOf(cell)];
                                                            // The target row and cell must exist in the copied
                                                            // page block, since GetRow and GetCell return null
                                                            // otherwise.
                                                            var cellToWrite = sheet.GetRow(columnOffset).GetCell(rowOffset);
                                                            var item = gongcheng.Txt_Tuyangs[cnt];

                                                            // The record's active item is the entry of
                                                            // TuyangItems at the index stored in the first
                                                            // item's SelectedItemIndex. It supplies every value
                                                            // written for this slot.
                                                            var ktuyangitem = item.TuyangItems[item.TuyangItems.First().SelectedItemIndex];

                                                            switch (key)
                                                            {
                                                                case "Xuhao":
                                                                    {
                                                                        // Serial number is 1-based across all pages, so slot
                                                                        // cnt = 0 prints 1.
                                                                        cellToWrite.SetCellValue(cnt + 1);
                                                                        break;
                                                                    }
                                                                case "PageNo":
                                                                    {
                                                                        // Page number is 1-based.
                                                                        cellToWrite.SetCellValue(i + 1);
                                                                        break;
                                                                    }
                                                                case "KongzhiBizhi":
                                                                case "QishiGaodu":
                                                                case "GuhouGaodu":
                                                                case "QishiMianji":
                                                                case "GuhouMianji":
                                                                case "Paishuiliang":
                                                                case "QishiKongya":
                                                                case "GuhouKongya":
                                                                case "TuyangBianhao":
                                                                    {
                                                                        // The property is read by reflection on the item. A
                                                                        // float is written only when above zero, and a
                                                                        // string is always written. Other types, zero and
                                                                        // negative floats leave the cell empty. The continue
                                                                        // statements move straight on to the next template
                                                                        // cell.
                                                                        var property = ktuyangitem.GetType().GetProperty(key);
                                                                        if (property != null)
                                                                        {
                                                                            var value = property.GetValue(ktuyangitem, null);
                                                                            switch (value)
                                                                            {
                                                                                case float fl when fl > 0:
                                                                                    cellToWrite.SetCellValue(fl);
                                                                                    continue;
                                                                                case string str:
                                                                                    cellToWrite.SetCellValue(str);
                                                                                    continue;
                                                                                default:
                                                                                    continue;
                                                                            }
                                                                        }
                                                                        break;
                                                                    }
                                                                case "Weiyas1":
                                                                    {

                                                                        var length1 = 0;
                                                                        // Index of the last positive element, or -1 when
                                                                        // there is none, in which case nothing is written.
                                                                        // Values are written as square roots down
                                                                        // consecutive rows from the target cell.
                                                                        var length2 = ktuyangitem.Weiyas1.ToList().FindLastIndex(p => p > 0.0d);
                                                                        // Template text "a$b" slices the series. When the
                                                                        // last positive index is above 0, writing starts at
                                                                        // element a, and the end is capped at b. For
                                                                        // example, last index 15 and "2$10" write elements
                                                                        // 2–10 into 9 rows. Empty parts parse as 0 through
                                                                        // the "0" prefix.
                                                                        if (!string.IsNullOrEmpty(regexs))
                                                                        {
                                                                            var reg = regexs.Split('$');
                                                                            var regLength = Convert.ToInt32("0" + reg[0]);
                                                                            if (length2 > length1) length1 = regLength;
                                                                            regLength = Convert.ToInt32("0" + reg[1]);
                                                                            if (length2 > regLength) length2 = regLength;
                                                                        }

                                                                        // Element rIndex goes to row columnOffset + rIndex −
                                                                        // start, so the first written element always lands
                                                                        // on the template cell's row.
                                                                        for (int rIndex = length1; rIndex < length2 + 1; rIndex++)
                                                                        {
                                                                            sheet.GetRow(columnOffset + rIndex - length1).GetCell(rowOffset).SetCellValue(Math.Sqrt(ktuyangitem.Weiyas1[rIndex]));
                                                                        }

                                                                        break;
                                                                    }
                                                                case "Zhuyinglis1":
                                                                    {
                                                                        var length1 = 0;
                                                                        // Same slicing and square-root rule as Weiyas1,
                                                                        // applied to Zhuyinglis1.
                                                                        var length2 = ktuyangitem.Zhuyinglis1.ToList().FindLastIndex(p => p > 0.0d);
                                                                        if (!string.IsNullOrEmpty(regexs))
                                                                        {
                                                                            var reg = regexs.Split('$');
                                                                            var regLength = Convert.ToInt32("0" + reg[0]);
                                                                            if (length2 > length1) length1 = regLength;
                                                                            regLength = Convert.ToInt32("0" + reg[1]);
                                                                            if (length2 > regLength) length2 = regLength;
                                                                        }
                                                                        for (int rIndex = length1; rIndex < length2 + 1; rIndex++)
                                                                        {
                                                                            sheet.GetRow(columnOffset + rIndex - length1).GetCell(rowOffset).SetCellValue(Math.Sqrt(ktuyangitem.Zhuyinglis1[rIndex]));
                                                                        }
                                                                        break;
                                                                    }
                                                                case "Kongyas1":
                                                                    {
                                                                        var length1 = 0;
                                                                        // Same slicing and square-root rule as Weiyas1,
                                                                        // applied to Kongyas1.
                                                                        var length2 = ktuyangitem.Kongyas1.ToList().FindLastIndex(p => p > 0.0d);
                                                                        if (!string.IsNullOrEmpty(regexs))
                                                                        {
                                                                            var reg = regexs.Split('$');
                                                                            var regLength = Convert.ToInt32("0" + reg[0]);
                                                                            if (length2 > length1) length1 = regLength;
                                                                            regLength = Convert.ToInt32("0" + reg[1]);
                                                                            if (length2 > regLength) length2 = regLength;
                                                                        }
                                                                        for (int rIndex = length1; rIndex < length2 + 1; rIndex++)
                                                                        {
                                                                            sheet.GetRow(columnOffset + rIndex - length1).GetCell(rowOffset).SetCellValue(Math.Sqrt(ktuyangitem.Kongyas1[rIndex]));
                                                                        }
                                                                        break;
                                                                    }
                                                                case "Paishuiliangs":
                                                                    {
                                                                        var length1 = 0;
                                                                        // Same slicing and square-root rule as Weiyas1,
                                                                        // applied to Paishuiliangs.
                                                                        var length2 = ktuyangitem.Paishuiliangs.ToList().FindLastIndex(p => p > 0.0d);
                                                                        if (!string.IsNullOrEmpty(regexs))
                                                                        {
                                                                            var reg = regexs.Split('$');
                                                                            var regLength = Convert.ToInt32("0" + reg[0]);
                                                                            if (length2 > length1) length1 = regLength;
                                                                            regLength = Convert.ToInt32("0" + reg[1]);
                                                                            if (length2 > regLength) length2 = regLength;
                                                                        }
                                                                        for (int rIndex = length1; rIndex < length2 + 1; rIndex++)
                                                                        {
                                                                            sheet.GetRow(columnOffset + rIndex - length1).GetCell(rowOffset).SetCellValue(Math.Sqrt(ktuyangitem.Paishuiliangs[rIndex]));
                                                                        }
                                                                        break;
                                                                    }
                                                                case "Weiyas2":
                                                                    {
                                                                        var length1 = 0;
                                                                        // Same slicing and square-root rule as Weiyas1,
                                                                        // applied to Weiyas2.
                                                                        var length2 = ktuyangitem.Weiyas2.ToList().FindLastIndex(p => p > 0.0d);
                                                                        if (!string.IsNullOrEmpty(regexs))
                                                                        {
                                                                            var reg = regexs.Split('$');
                                                                            var regLength = Convert.ToInt32("0" + reg[0]);
                                                                            if (length2 > length1) length1 = regLength;
                                                                            regLength = Convert.ToInt32("0" + reg[1]);
                                                                            if (length2 > regLength) length2 = regLength;
                                                                        }
                                                                        for (int rIndex = length1; rIndex < length2 + 1; rIndex++)
                                                                        {
                                                                            sheet.GetRow(columnOffset + rIndex - length1).GetCell(rowOffset).SetCellValue(Math.Sqrt(ktuyangitem.Weiyas2[rIndex]));
                                                                        }
                                                                        break;
                                                                    }
                                                                case "Zhuyinglis2":
                                                                    {
                                                                        var length1 = 0;
                                                                        // Same slicing and square-root rule as Weiyas1,
                                                                        // applied to Zhuyinglis2.
                                                                        var length2 = ktuyangitem.Zhuyinglis2.ToList().FindLastIndex(p => p > 0.0d);
                                                                        if (!string.IsNullOrEmpty(regexs))
                                                                        {
                                                                            var reg = regexs.Split('$');
                                                                            var regLength = Convert.ToInt32("0" + reg[0]);
                                                                            if (length2 > length1) length1 = regLength;
                                                                            regLength = Convert.ToInt32("0" + reg[1]);
                                                                            if (length2 > regLength) length2 = regLength;
                                                                        }
                                                                        for (int rIndex = length1; rIndex < length2 + 1; rIndex++)
                                                                        {
                                                                            sheet.GetRow(columnOffset + rIndex - length1).GetCell(rowOffset).SetCellValue(Math.Sqrt(ktuyangitem.Zhuyinglis2[rIndex]));
                                                                        }
                                                                        break;
                                                                    }
                                                                case "Kongyas2":
                                                                    {
                                                                        var length1 = 0;
                                                                        // Same slicing and square-root rule as Weiyas1,
                                                                        // applied to Kongyas2.
                                                                        var length2 = ktuyangitem.Kongyas2.ToList().FindLastIndex(p => p > 0.0d);
                                                                        if (!string.IsNullOrEmpty(regexs))
                                                                        {
                                                                            var reg = regexs.Split('$');
                                                                            var regLength = Convert.ToInt32("0" + reg[0]);
                                                                            if (length2 > length1) length1 = regLength;
                                                                            regLength = Convert.ToInt32("0" + reg[1]);
                                                                            if (length2 > regLength) length2 = regLength;
                                                                        }
                                                                        for (int rIndex = length1; rIndex < length2 + 1; rIndex++)
                                                                        {
                                                                            sheet.GetRow(columnOffset + rIndex - length1).GetCell(rowOffset).SetCellValue(Math.Sqrt(ktuyangitem.Kongyas2[rIndex]));
                                                                        }
                                                                        break;
                                                                    }
                                                                case "CurveWeiyaZhuyingli":
                                                                    {
                                                                        // The chart and its corner boxes are drawn on the
                                                                        // sheet's drawing object, which the Spire pass later
                                                                        // reads back as Charts and RectangleShapes.
                                                                        var patriarch = sheet.CreateDrawingPatriarch() as XSSFDrawing;

                                                                        // The chart anchor is derived from the target cell.
                                                                        // The same anchor is reused for the corner boxes, so
                                                                        // boxes and chart share a top-left corner, and the
                                                                        // Spire pass matches them on exactly that.
                                                                        var anchor = GetMergedCellAnchor(sheet as XSSFSheet, patriarch, cellToWrite) as XSSFClientAnchor;
                                                                        var chart = patriarch.CreateChart(anchor) as XSSFChart;
                                                                        chart.SetTitle("σ1～σ3关系曲线");

                                                                        // A scatter chart with a double-valued x and y is
                                                                        // used so that both the measured series and the
                                                                        // straight reference lines are plotted against
                                                                        // numeric axes.
                                                                        var chartData = chart.ChartDataFactory.CreateScatterChartData<double, double>();

                                                                        IValueAxis bottomAxis; //X轴
                                                                        IValueAxis leftAxis; //Y轴 
                                                                        bottomAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                                        bottomAxis.IsVisible = true;
                                                                        leftAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                                        leftAxis.Crosses = AxisCrosses.AutoZero;
                                                                        leftAxis.IsVisible = true;
                                                                        // Measured series are drawn only for fitted records
                                                                        // (IsNihe). IsZhu and IsYouxiao then choose the set
                                                                        // 1 and set 2 series.
                                                                        if (item.IsNihe)
                                                                        {
                                                                            if (item.IsZhu)
                                                                            {
                                                                                // Each measured series starts at the origin. It then
                                                                                // takes every index where either array is positive,
                                                                                // with x from Zhuyinglis1 and y from Weiyas1. The
                                                                                // loop runs over Weiyas1.Length and indexes both
                                                                                // arrays.
                                                                                List<double> x1 = new List<double>() { 0.0d }, y1 = new List<double>() { 0.0d };//XY数据源  
                                                                                for (int n = 0; n < ktuyangitem.Weiyas1.Length; n++)
                                                                                {
                                                                                    if (ktuyangitem.Weiyas1[n] > 0 || ktuyangitem.Zhuyinglis1[n] > 0)
                                                                                    {
                                                                                        x1.Add(ktuyangitem.Zhuyinglis1[n]);
                                                                                        y1.Add(ktuyangitem.Weiyas1[n]);
                                                                                    }
                                                                                }
                                                                                // A series is added only if it has at least one
                                                                                // point besides the origin.
                                                                                if (x1.Count > 1)
                                                                                {
                                                                                    var yhyl1 = DataSources.FromArray(x1.ToArray());
                                                                                    var yhwy1 = DataSources.FromArray(y1.ToArray());
                                                                                    // Series titles begin with "weiyazhuyingli". The
                                                                                    // Spire pass uses the first series name to pick
                                                                                    // charts for axis fitting, and the full names to
                                                                                    // choose line styles.
                                                                                    chartData.AddSeries(yhyl1, yhwy1).SetTitle("weiyazhuyingli_zhu");
                                                                                }
                                                                            }
                                                                            if (item.IsYouxiao)
                                                                            {
                                                                                List<double> x2 = new List<double>() { 0.0d }, y2 = new List<double>() { 0.0d };//XY数据源  
                                                                                for (int n = 0; n < ktuyangitem.Weiyas2.Length; n++)
                                                                                {
                                                                                    if (ktuyangitem.Weiyas2[n] > 0 || ktuyangitem.Zhuyinglis2[n] > 0)
                                                                                    {
                                                                                        x2.Add(ktuyangitem.Zhuyinglis2[n]);
                                                                                        y2.Add(ktuyangitem.Weiyas2[n]);
                                                                                    }
                                                                                }
                                                                                if (x2.Count > 1)
                                                                                {
                                                                                    var yhyl2 = DataSources.FromArray(x2.ToArray());
                                                                                    var yhwy2 = DataSources.FromArray(y2.ToArray());
                                                                                    chartData.AddSeries(yhyl2, yhwy2).SetTitle("weiyazhuyingli_youxiao");
                                                                                }
                                                                            }
                                                                        }
                                                                        if (item.IsZhu)
                                                                        {
                                                                            // The reference line runs from (0, Jieju1) to (maxX,
                                                                            // Xielv1 × maxX + Jieju1). It is drawn whenever
                                                                            // IsZhu is set, regardless of IsNihe.
                                                                            List<double> x11 = new List<double>() { 0.0d }, y11 = new List<double>() { ktuyangitem.Jieju1 };//XY数据源  
                                                                            var maxX1 = (double)ktuyangitem.Zhuyinglis1.Max();
                                                                            // The x end is rounded up to the next hundred, with
                                                                            // a floor of 200. For example, 237 becomes 300, and
                                                                            // 85 becomes 100 and is then raised to 200.
                                                                            maxX1 = Math.Ceiling(maxX1 / 100) * 100;
                                                                            if (maxX1 < 200) maxX1 = 200;
                                                                            x11.Add(maxX1);
                                                                            y11.Add(ktuyangitem.Xielv1 * maxX1 + ktuyangitem.Jieju1);

                                                                            var yhyl11 = DataSources.FromArray(x11.ToArray());
                                                                            var yhwy11 = DataSources.FromArray(y11.ToArray());
                                                                            chartData.AddSeries(yhyl11, yhwy11).SetTitle("weiyazhuyingli_fuzhu_zhu");
                                                                        }
                                                                        if (item.IsYouxiao)
                                                                        {
                                                                            List<double> x22 = new List<double>() { 0.0d }, y22 = new List<double>() { ktuyangitem.Jieju2 };//XY数据源     
                                                                            // The set 2 line also takes its x end from
                                                                            // Zhuyinglis1. This matches the x-axis maximum the
                                                                            // Spire pass later sets from the same array.
                                                                            var maxX1 = (double)ktuyangitem.Zhuyinglis1.Max();
                                                                            maxX1 = Math.Ceiling(maxX1 / 100) * 100;
                                                                            if (maxX1 < 200) maxX1 = 200;
                                                                            x22.Add(maxX1);
                                                                            y22.Add(ktuyangitem.Xielv2 * maxX1 + ktuyangitem.Jieju2);

                                                                            var yhyl22 = DataSources.FromArray(x22.ToArray());
                                                                            var yhwy22 = DataSources.FromArray(y22.ToArray());
                                                                            chartData.AddSeries(yhyl22, yhwy22).SetTitle("weiyazhuyingli_fuzhu_youxiao");
                                                                        }
                                                                        // Plots all series onto the two value axes. A chart
                                                                        // with no series added is still plotted and counted.
                                                                        chart.Plot(chartData, bottomAxis, leftAxis); //图表 


                                                                        // Appended once per drawn chart, which fixes the
                                                                        // chart-to-item pairing used by index in the Spire
                                                                        // pass.
                                                                        k0tuyangs.Add(ktuyangitem);

                                                                        var regexsText = dic_CellsStrings[key][dic_Cells[key].IndexOf(cell)];

                                                                        // Each line of the chart cell text has the form
                                                                        // "TAG@values". RT, RB, LT and LB choose a corner
                                                                        // box, and Curve sets an option. Every line must
                                                                        // contain '@', since the part after it is read
                                                                        // unconditionally.
                                                                        var cutLines = regexsText.Split('\n');
                                                                        var rtStr = new StringBuilder();
                                                                        var rbStr = new StringBuilder();
                                                                        var ltStr = new StringBuilder();
                                                                        var lbStr = new StringBuilder();
                                                                        StringBuilder stb = null;

                                                                        foreach (var cut in cutLines)
                                                                        {
                                                                            var cutsplites = cut.Split('@');
                                                                            var cutValues = cutsplites[1].Split(',');
                                                                            var cutString = cutsplites[0];

                                                                            switch (cutString)
                                                                            {
                                                                                case "RT": stb = rtStr; break;
                                                                                case "RB": stb = rbStr; break;
                                                                                case "LT": stb = ltStr; break;
                                                                                case "LB": stb = lbStr; break;
                                                                                case "Curve":
                                                                                    stb = null;
                                                                                    var curvechart = cutsplites[1].Split(':');

                                                                                    switch (curvechart[0])
                                                                                    {
                                                                                        case "显示标题":
                                                                                            // Options take "name:value", and only "1" turns an
                                                                                            // option on. The flags are shared by every chart, so
                                                                                            // the last value read governs them all in the Spire
                                                                                            // pass.
                                                                                            isTitle = curvechart[1] == "1";
                                                                                            break;
                                                                                        case "角落数据背景透明":
                                                                                            isCutBackground = curvechart[1] == "1";
                                                                                            break;
                                                                                        case "网格线":
                                                                                            isGridLined = curvechart[1] == "1";
                                                                                            break;
                                                                                        default:
                                                                                            break;
                                                                                    }

                                                                                    break;
                                                                            }

                                                                            if (stb != null)
                                                                            {
                                                                                // Successive entries for the same corner are
                                                                                // separated by a line break.
                                                                                if (stb.Length > 0) stb.AppendLine();
                                                                                var v1 = cutValues[0];
                                                                                // A single value is appended literally. Otherwise
                                                                                // each further comma part is split on '$' into an
                                                                                // expression and up to two extra parts, and
                                                                                // GetItemDataString builds the text from the item.
                                                                                // For example, "abc,X$2$5" passes "abc", [X], [2]
                                                                                // and [5].
                                                                                if (cutValues.Length > 1)
                                                                                {
                                                                                    var regs = new List<string>();
                                                                                    var regLength = new List<string>();
                                                                                    var regWidth = new List<string>();
                                                                                    for (int cutIndex = 1; cutIndex < cutValues.Length; cutIndex++)
                                                                                    {
                                                                                        var cRight = "";
                                                                                        var cLeft = "";
                                                                                        var cutVs = cutValues[cutIndex].Split('$');
                                                                                        var cutReg = cutVs[0];
                                                                                        if (cutVs.Length > 1)
                                                                                        {
                                                                                            cRight = cutVs[1];
                                                                                        }

                                                                                        if (cutVs.Length > 2)
                                                                                        {
                                                                                            cLeft = cutVs[2];
                                                                                        }

                                                                                        regs.Add(cutReg);
                                                                                        regLength.Add(cRight);
                                                                                        regWidth.Add(cLeft);

                                                                                    }
                                                                                    stb.Append(GetItemDataString(ktuyangitem, v1, regs, regLength, regWidth));
                                                                                }
                                                                                else
                                                                                {
                                                                                    stb.Append(v1);
                                                                                }
                                                                            }
                                                                        }

                                                                        // rstr only records whether at least one corner
                                                                        // collected text. The shapes themselves are built
                                                                        // from the corner builders in the loop below.
                                                                        XSSFRichTextString rstr = null;
                                                                        // The corner tag is appended as the last line so the
                                                                        // Spire pass can read back which corner the box
                                                                        // belongs to. Each corner with text gets its own box.
                                                                        if (rtStr.Length > 0)
                                                                        {
                                                                            rtStr.AppendLine();
                                                                            rtStr.Append("RT");
                                                                            rstr = new XSSFRichTextString(rtStr.ToString());
                                                                        }
                                                                        if (rbStr.Length > 0)
                                                                        {
                                                                            rbStr.AppendLine();
                                                                            rbStr.Append("RB");
                                                                            rstr = new XSSFRichTextString(rbStr.ToString());
                                                                        }
                                                                        if (ltStr.Length > 0)
                                                                        {
                                                                            ltStr.AppendLine();
                                                                            ltStr.Append("LT");
                                                                            rstr = new XSSFRichTextString(ltStr.ToString());
                                                                        }
                                                                        if (lbStr.Length > 0)
                                                                        {
                                                                            lbStr.AppendLine();
                                                                            lbStr.Append("LB");
                                                                            rstr = new XSSFRichTextString(lbStr.ToString());
                                                                        }
                                                                        if (rstr != null)
                                                                        {
                                                                            // One simple shape is created per non-empty corner,
                                                                            // all on the chart's anchor. This gives them the
                                                                            // chart's Left and Top, which the Spire pass uses to
                                                                            // find them before moving them.
                                                                            foreach (var cornerSb in new[] { rtStr, rbStr, ltStr, lbStr })
                                                                            {
                                                                                if (cornerSb.Length == 0)
                                                                                    continue;
                                                                                var shapereg = patriarch.CreateSimpleShape(anchor) as XSSFSimpleShape;
                                                                                shapereg.ShapeType = 5;
                                                                                shapereg.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                                            }
                                                                        }

                                                                        // A drawn chart triggers the Spire post-processing
                                                                        // even when no corner box was created.
                                                                        isCurveHasCutArea = true;

                                                                        break;
                                                                    }

                                                                default:
                                                                    break;
                                                            }
                                                            break;
                                                        }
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

                    // All defined names are removed, so none of the template's named cells remain
                    // in the output.
                    foreach (string key in workbook.GetAllNames().Select(p => p.NameName).ToList())
                    {
                        workbook.RemoveName(key);
                    }

                    // The settings sheet and the "标记说明" sheet are dropped from the output, and the
                    // template is expected to contain both.
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("设置"));
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("标记说明"));
                    // The data sheet is made active. The Spire pass reads book.ActiveSheet, so
                    // this choice decides which sheet it processes.
                    workbook.SetActiveSheet(workbook.GetSheetIndex(sheet.SheetName));


                    // The folder is built by plain string concatenation from OutExcelK0Directory
                    // and the project number as returned by GetTargetFileName, followed by a
                    // backslash. OutExcelK0Directory is expected to end with a separator.
                    var outpath = OutExcelK0Directory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(outpath))
                    {
                        Directory.CreateDirectory(outpath);
                    }
                    int fileIndexed = 0;
                    var title = outpath + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    // Existing files are never replaced. The name becomes X.xlsx, then X(1).xlsx,
                    // X(2).xlsx and so on until a free one is found.
                    while (File.Exists(title))
                    {
                        fileIndexed++;
                        title = outpath + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + fileIndexed + ").xlsx";
                    }

                    outpath = title;


                    ShowProgress("正在生成文件", null, 90);
                    FileStream file = new FileStream(outpath, FileMode.OpenOrCreate);

                    // The workbook is written to the new file, then flushed and closed, before
                    // Spire opens the same path.
                    workbook.Write(file, true);
                    file.Flush();
                    file.Close();


                    ShowProgress("Excel文件已生成", 100, 90);
                    // The Spire pass runs only when a chart was drawn. Otherwise the NPOI output
                    // is final.
                    if (isCurveHasCutArea)
                    {
                        ShowProgress("正在优化曲线", 0, 90);
                        Spire.Xls.Workbook book = new Spire.Xls.Workbook();
                        book.LoadFromFile(outpath);
                        Spire.Xls.Worksheet sh = book.ActiveSheet;

                        Spire.Xls.Core.IFont font = null;
                        // Box font: 宋体 8 pt by default, otherwise the name and point size of the
                        // CurveTextFont cell's font.
                        if (followFont == null)
                        {
                            font = book.CreateFont(new Font("宋体", 8));
                        }
                        else
                        {
                            font = book.CreateFont(new Font(followFont.FontName, Convert.ToSingle(followFont.FontHeightInPoints)));
                        }

                        for (int i = 0; i < sh.RectangleShapes.Count; i++)
                        {
                            var per = (i + 1) * 100.0d / sh.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", per, per * 0.05 + 90);
                            var sp = sh.RectangleShapes[i];

                            // With the corner-background option off, boxes get a white fill and a
                            // solid black border. With it on, their fill and line are left as
                            // created.
                            if (!isCutBackground)
                            {
                                sp.Fill.ForeColor = Color.White;
                                sp.Line.DashStyle = Spire.Xls.ShapeDashLineStyleType.Solid;
                                sp.Line.ForeColor = Color.Black;
                            }

                            // The font is applied to the whole text range both before and after
                            // HtmlString is reassigned to itself.
                            sp.RichText.SetFont(0, sp.RichText.Text.Length - 1, font);
                            sp.HtmlString = sp.HtmlString;
                            sp.RichText.SetFont(0, sp.RichText.Text.Length - 1, font);

                            // Box size comes from the measured text. For example, a measured 90 ×
                            // 45 gives width 22 + 130 = 152 and height 10 + 65 = 75.
                            var sp2 = MeasureRichText(sp.RichText);
                            int width = Convert.ToInt32(22.0 + sp2.X * 130.0 / 90.0);
                            sp.Width = width;
                            int height = Convert.ToInt32(10.0 + sp2.Y * 130.0 / 90.0);
                            sp.Height = height;

                        }
                        for (int i = 0; i < sh.Charts.Count; i++)
                        {
                            var per = (i + 1) * 100.0d / sh.Charts.Count;
                            ShowProgress("正在优化曲线", per, per * 0.05 + 95);
                            var chart = sh.Charts[i];

                            // A chart's boxes are those whose Left and Top equal the chart's. This
                            // must run before the chart is shifted a few lines below, or no box
                            // would match.
                            List<Spire.Xls.Core.IRectangleShape> pl = new List<Spire.Xls.Core.IRectangleShape>();
                            for (int xlsindex = 0; xlsindex < sh.RectangleShapes.Count; xlsindex++)
                            {
                                if (sh.RectangleShapes[xlsindex].Left == chart.Left && sh.RectangleShapes[xlsindex].Top == chart.Top)
                                {
                                    pl.Add(sh.RectangleShapes[xlsindex]);
                                }
                            }

                            // With titles on, the title is set to 宋体 18. With titles off, it is
                            // cleared.
                            if (isTitle)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }
                            // Shrinks the chart by 3 and shifts it by 2 in each direction, inside
                            // its anchor area.
                            chart.Width = chart.Width - 3;
                            chart.Height = chart.Height - 3;
                            chart.Top += 2;
                            chart.Left += 2;

                            chart.ChartArea.Border.Color = Color.Transparent;

                            var strs = chart.Series.Count > 0 ? chart.Series[0].Name : null;
                            // Charts whose first series name starts with "weiyazhuyingli" are
                            // forced to a 2:1 width-to-height ratio by shrinking the larger side.
                            // 600 × 400 becomes 600 × 300, and 600 × 200 becomes 400 × 200.
                            if (strs != null && strs.StartsWith("weiyazhuyingli"))
                            {
                                if (chart.Height * 2 > chart.Width)
                                {
                                    chart.Height = chart.Width / 2;
                                }
                                else
                                {
                                    chart.Width = chart.Height * 2;
                                }

                                // The item is taken by chart position i. This assumes Spire lists
                                // the charts in the order they were drawn, which is the order of
                                // k0tuyangs. The x maximum repeats the rounding used for the
                                // reference lines.
                                double maxX = k0tuyangs[i].Zhuyinglis1.Max();
                                maxX = Math.Ceiling(maxX / 100) * 100;
                                if (maxX < 200) maxX = 200;
                                chart.PrimaryCategoryAxis.MaxValue = maxX;
                                chart.PrimaryCategoryAxis.MinValue = 0;
                                chart.PrimaryCategoryAxis.MinorUnit = 10;
                                chart.PrimaryCategoryAxis.MajorUnit = 50;

                                double maxY = k0tuyangs[i].Weiyas1.Max();
                                double lineY = k0tuyangs[i].Xielv1 * maxX + k0tuyangs[i].Jieju1;
                                maxY = maxY > lineY ? maxY : lineY;
                                maxY = Math.Ceiling(maxY / 100) * 100;
                                if (maxY < 200) maxY = 200;
                                chart.PrimaryValueAxis.MaxValue = maxY;
                                chart.PrimaryValueAxis.MinValue = 0;
                                chart.PrimaryValueAxis.MinorUnit = 10;
                                chart.PrimaryValueAxis.MajorUnit = 50;
                            }

                            // Value-axis labels use two decimals on every chart, whether or not
                            // its axis ranges were fitted above.
                            chart.PrimaryValueAxis.NumberFormat = "0.00";
                            for (var si = 0; si < chart.Series.Count; si++)
                            {

                                // Measured series become smoothed scatter lines and reference
                                // lines straight scatter lines. Both are drawn as narrow solid
                                // black lines with markers off. Series with other names keep their
                                // default style.
                                switch (chart.Series[si].Name)
                                {
                                    case "weiyazhuyingli_zhu":
                                    case "weiyazhuyingli_youxiao":
                                        {
                                            chart.Series[si].SerieType = Spire.Xls.ExcelChartType.ScatterSmoothedLineMarkers;//散点图 
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                            chart.Series[si].Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;//线型  
                                            chart.Series[si].Format.LineProperties.Color = Color.Black;//线颜色 
                                            chart.Series[si].Format.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;

                                            break;
                                        }
                                    case "weiyazhuyingli_fuzhu_zhu":
                                    case "weiyazhuyingli_fuzhu_youxiao":
                                        {
                                            chart.Series[si].SerieType = Spire.Xls.ExcelChartType.ScatterLineMarkers;//XY散点图
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                            chart.Series[si].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                            chart.Series[si].Format.LineProperties.Pattern = Spire.Xls.ChartLinePatternType.Solid;//线型  
                                            chart.Series[si].Format.LineProperties.Color = Color.Black;//线颜色 
                                            chart.Series[si].Format.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;

                                            break;
                                        }
                                }

                            }

                            // With gridlines on, major gridlines are light grey and narrow on both
                            // axes, and all tick marks are removed. Minor gridlines are added only
                            // on an axis that uses a log scale.
                            if (isGridLined)
                            {
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                chart.PrimaryValueAxis.HasMajorGridLines = true;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                chart.PrimaryCategoryAxis.HasMajorGridLines = true;
                                chart.PrimaryValueAxis.MajorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryValueAxis.MinorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MajorTickMark = TickMarkType.TickMarkNone;
                                chart.PrimaryCategoryAxis.MinorTickMark = TickMarkType.TickMarkNone;

                                if (chart.PrimaryValueAxis.IsLogScale)
                                {
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                    chart.PrimaryValueAxis.HasMinorGridLines = true;

                                }
                                if (chart.PrimaryCategoryAxis.IsLogScale)
                                {
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Weight = Spire.Xls.ChartLineWeightType.Narrow;
                                    chart.PrimaryCategoryAxis.HasMinorGridLines = true;

                                }
                            }

                            foreach (var p in pl)
                            {
                                // Reads the corner tag from the box text, the last line appended
                                // before the box was created. An unrecognised tag leaves left and
                                // top at 0.
                                var poi = GetEnd2Code(p.RichText);
                                int left = 0;
                                int top = 0;


                                switch (poi)
                                {
                                    case "LT":
                                    case "LB":
                                        {
                                            // Left corners sit 58 units inside the chart's left
                                            // edge. Right corners end 25 units inside the right
                                            // edge after subtracting the box width.
                                            left = chart.Left + 58;//文字试图在方框起始位置
                                            break;
                                        }
                                    case "RT":
                                    case "RB":
                                        {
                                            left = chart.Width + chart.Left - p.Width - 25;//文字试图在方框结尾位置
                                            break;
                                        }
                                    default:
                                        break;
                                }

                                p.Left = left;

                                // After setting Left, the requested value is stepped down by one
                                // until the stored Left no longer exceeds the target.
                                int leftValue = left;
                                while (p.Left > left)
                                {
                                    p.Left = --leftValue;
                                }

                                switch (poi)
                                {
                                    case "LT":
                                    case "RT":
                                        {
                                            // Top corners sit 14 units below the chart top. Bottom
                                            // corners end 34 units above its bottom. For example,
                                            // top 100, height 300 and a box 60 high give 306.
                                            top = chart.Top + 14;//文字试图在方框起始位置
                                            break;
                                        }

                                    case "RB":
                                    case "LB":
                                        {
                                            top = chart.Height + chart.Top - p.Height - 34;//文字试图在方框结尾位置
                                            break;
                                        }

                                    default:
                                        break;
                                }

                                p.Top = top;

                                // Same step-down adjustment as for Left, applied to Top.
                                int topValue = top;
                                while (p.Top > top)
                                {
                                    p.Top = --topValue;
                                }
                            }
                        }

                        // Saves the adjusted charts and boxes back to outpath, the file they were
                        // loaded from.
                        book.Save();
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    // The same path is returned whether or not the Spire pass ran.
                    return outpath;
                }
                else
                    throw new Exception("数据库中没有和模板匹配的数据");
            }
            // Reached only when either input file is missing.
            return null;
        }
    }

}
