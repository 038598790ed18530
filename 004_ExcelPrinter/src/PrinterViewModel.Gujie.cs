/*
 * Builds a printable workbook from a binary sample file and an .xlsx template. ToGujieExcel parses
 * the file's header, then its fixed-size sample records in parallel. It reads the named cells on
 * the template's 数据 and 设置 sheets to learn where each value goes and how pages are laid out. It
 * filters the samples and places each one's values into a grid of blocks, repeated over as many
 * copied pages as needed, and draws NPOI scatter charts with corner text boxes. The workbook is
 * written under OutExcelGujieDirectory; when any chart exists, it is reopened with Spire.Xls to
 * restyle charts and size and place the text boxes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Core;
using System.IO;
using NPOI.SS.UserModel;
using NPOI.SS.UserModel.Charts;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.XSSF;
using NPOI.HSSF;
using NPOI.SS.Util;
using System.Drawing;
using System.Reflection;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using Spire.Xls;
using ExcelPrinter.BLL;
using ExcelPrinter.Tools;
using ExcelPrinter.Model;
using ExcelPrinter.Model.Gujie;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// 生成固结Excel
        /// </summary>
        /// <returns>生成的Excel路径</returns>
        private string ToGujieExcel()
        {
            // GB2312 is passed to every ByteToModel parser below, so text fields in the header and
            // in each sample record are decoded with this one code page. On .NET Core and later,
            // GetEncoding finds this code page only after a code-pages encoding provider has been
            // registered; .NET Framework has it built in.
            var encode = Encoding.GetEncoding("GB2312");
            // Both input paths must exist. Otherwise nothing is built and control falls through to
            // the final return of null, which a caller can tell apart from the exception thrown
            // when no record survives filtering.
            if (File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                // hasCurve is set by each chart case that actually creates a chart. Only then is
                // the written file reopened with Spire.Xls for the styling pass; otherwise
                // progress goes straight to 100 once the NPOI output is saved.
                bool hasCurve = false;
                // The whole file is held as a List<byte> and only read by all the parser tasks
                // below. The header is parsed first because it supplies Version and TuyangZongshu,
                // which decide the record layout and the number of tasks.
                var fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                var gongcheng = ByteToModel.GetGujie_Txt_Gongcheng(encode, fileBytes);
                // indexP is the byte offset of the first sample record. Record n starts at indexP
                // + n × dataLength, so with dataLength 4931 the third record (n = 2) starts at 81
                // + 9862 = 9943.
                int indexP = 81;
                int dataLength = 0;
                // The record stride depends on the header's Version; the trailing comments give
                // each hex constant's decimal value. A Version matching none of the cases leaves
                // dataLength at 0, so every task would start reading at offset 81, and such files
                // go through the default parser below.
                switch (gongcheng.Version)
                {
                    case 0x067: //103
                        dataLength = 4931;
                        break;
                    case 0x01E240: //123456
                        dataLength = 6815;
                        break;
                    case 0x039447: //234567
                        dataLength = 9855;
                        break;
                }
                // Progress calls pass a message, a phase percentage and an overall value. The
                // overall value stays in 0–30 while loading, 30–60 while copying pages, 60–90
                // while writing data, and 90–100 during the Spire pass.
                ShowProgress("txt文件加载中...", 0, 0);
                // One task per sample record. The record index goes in as StartNew's state
                // argument and is read back through o. A for-loop variable is a single variable
                // shared by all iterations, so capturing tuyangIndex directly could hand several
                // tasks the same or a later index.
                var tasks = new List<Task>();
                for (int tuyangIndex = 0; tuyangIndex < gongcheng.TuyangZongshu; tuyangIndex++)
                {
                    // Versions 123456 and 234567 have their own record parsers; 103 and any other
                    // value use GetGujie_Txt_Tuyang. Each parser gets the encoding, the whole byte
                    // list, the record's start offset and its index. Results are appended to
                    // Txt_Tuyangs under lockObject because List<T> does not support concurrent Add
                    // calls.
                    switch (gongcheng.Version)
                    {
                        case 0x01E240: //123456
                            // For Version 123456 each record is dataLength 6815 bytes, so record 1
                            // starts at 81 + 6815 = 6896.
                            tasks.Add(Task.Factory.StartNew(o => { var t = ByteToModel.GetGujie_Txt_Tuyang_v123456(encode, fileBytes, indexP + (int)o * dataLength, (int)o); lock (lockObject) gongcheng.Txt_Tuyangs.Add(t); }, tuyangIndex));
                            break;
                        case 0x039447: //234567
                            // For Version 234567 each record is dataLength 9855 bytes, so record 1
                            // starts at 81 + 9855 = 9936.
                            tasks.Add(Task.Factory.StartNew(o => { var t = ByteToModel.GetGujie_Txt_Tuyang_v234567(encode, fileBytes, indexP + (int)o * dataLength, (int)o); lock (lockObject) gongcheng.Txt_Tuyangs.Add(t); }, tuyangIndex));
                            break;
                        default:
                            // The default parser handles Version 103 with stride 4931, and also
                            // any unlisted Version, with the stride left at 0.
                            tasks.Add(Task.Factory.StartNew(o => { var t = ByteToModel.GetGujie_Txt_Tuyang(encode, fileBytes, indexP + (int)o * dataLength, (int)o); lock (lockObject) gongcheng.Txt_Tuyangs.Add(t); }, tuyangIndex));
                            break;
                    }
                }
                // Polls until no task is pending or running and Txt_Tuyangs has reached
                // TuyangZongshu entries, refreshing progress on every pass. The loop does not wait
                // between passes, so it repeats as fast as the status checks allow.
                while (tasks.Exists(t => t.Status == TaskStatus.Running || t.Status == TaskStatus.WaitingForActivation || t.Status == TaskStatus.WaitingForChildrenToComplete || t.Status == TaskStatus.WaitingToRun) || gongcheng.Txt_Tuyangs.Count < gongcheng.TuyangZongshu)
                {
                    // When any task has faulted, Task.WaitAll blocks for the remaining tasks and
                    // then throws an AggregateException carrying the parser's error. A bad record
                    // therefore aborts the whole method, rather than leaving the poll waiting for
                    // a count that can no longer be reached.
                    if (tasks.Any(p => p.IsFaulted)) Task.WaitAll(tasks.ToArray());
                    // Progress counts the finished tasks. The counter is zero-padded to the width
                    // of the total: with 7 of 120 done, the format is D3, giving 007/120, a phase
                    // of ceil(700 / 120) = 6 and an overall value of 6 × 0.3 = 1.8.
                    int endedCount = tasks.Count(p => p.Status == TaskStatus.RanToCompletion);
                    int p0 = Convert.ToInt32(Math.Ceiling(endedCount * 100d / tasks.Count));
                    ShowProgress("txt文件加载中..." + endedCount.ToString("D" + tasks.Count.ToString().Length) + "/" + tasks.Count, p0, p0 * 0.3);
                }
                // After the poll ends, the loading phase is reported as complete at the top of its
                // 0–30 band.
                ShowProgress("txt文件加载中...", 100, 30);
                // Tasks finish in any order, so records arrive in completion order. Sorting
                // ascending by ShunxuIndex restores record order, which then decides Xuhao
                // numbering and which block each record fills.
                gongcheng.Txt_Tuyangs.Sort(new StringNumberComparer<Gujie_Txt_Tuyang>(p => p.ShunxuIndex, StringNumberComparer<Gujie_Txt_Tuyang>.DirectionType.ASC));
                ShowProgress("数据模板加载中...", null, 30);
                XSSFWorkbook templateBook = null;
                // The template is read into memory in full before parsing, so the template file is
                // not kept open. Every change below goes to this in-memory workbook, which is
                // written to a new path at the end.
                templateBook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
                //标签字典
                Dictionary<string, List<ICell>> labelCellsDic = new Dictionary<string, List<ICell>>();
                // labelCellsDic maps each defined name on 数据 to all cells it refers to.
                // labelFormatDic keeps, at the same positions, each cell's text as read before it
                // was cleared, and that text later serves as a per-cell option string. setCellDic
                // keeps only the first cell of each 设置 name.
                Dictionary<string, List<string>> labelFormatDic = new Dictionary<string, List<string>>();
                //设置标签
                Dictionary<string, ICell> setCellDic = new Dictionary<string, ICell>();
                // Every defined name in the template is inspected, but only names whose sheet is
                // 数据 or 设置 are used. Names scoped to any other sheet are ignored.
                for (int i = 0; i < templateBook.NumberOfNames; i++)
                {
                    // Names are reached by position, from 0 up to NumberOfNames − 1.
                    IName name = templateBook.GetNameAt(i);
                    string sheetName = "数据";
                    try
                    {
                        // If reading SheetName throws, the catch keeps the preset 数据, so such a
                        // name is treated as a data label.
                        sheetName = name.SheetName;
                    }
                    catch
                    {
                    }
                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        List<ICell> labelCells = new List<ICell>();
                        List<string> labelFormat = new List<string>();
                        // A name may refer to several cells separated by commas; for example, a
                        // formula listing three sheet-qualified cells yields three references.
                        // Each reference is parsed on its own, and its sheet, row and column are
                        // resolved.
                        string[] refers = name.RefersToFormula.Split(',');
                        foreach (var refer in refers)
                        {
                            // CellReference reads the sheet part of each reference, so a reference
                            // is looked up on the sheet it names.
                            CellReference cref = new CellReference(refer);
                            ISheet itsSheet = templateBook.GetSheet(cref.SheetName);
                            // Every referenced row and cell has to exist in the template. GetRow
                            // and GetCell return null for ones that were never created, and the
                            // next call would then fail on null.
                            IRow itsRow = itsSheet.GetRow(cref.Row);
                            ICell itsCell = itsRow.GetCell((int)cref.Col);
                            labelCells.Add(itsCell);
                            // The cell's current text is captured before it is cleared, so
                            // labelFormatDic keeps the option text written into the template
                            // placeholder. That text later becomes ranges split on '$', the U or D
                            // choice for QutuShendu, or the multi-line chart text.
                            labelFormat.Add(itsCell.ToString());
                            if (sheetName == "数据")
                            {
                                // Data placeholders are emptied so their option text does not
                                // print. 设置 cells keep their values because the settings loop
                                // reads them.
                                itsCell.SetCellValue("");
                            }
                        }
                        // The cell and text lists stay in step by position, so IndexOf on a cell
                        // later finds that cell's option text.
                        if (sheetName == "数据")
                        {
                            // Dictionary.Add throws ArgumentException on a repeated key, so each
                            // name can be registered only once per dictionary.
                            labelCellsDic.Add(name.NameName, labelCells);
                            labelFormatDic.Add(name.NameName, labelFormat);
                        }
                        else if (sheetName == "设置")
                        {
                            // Only the first referenced cell of a 设置 name is kept. Its numeric
                            // value, text or font is read in the settings loop.
                            setCellDic.Add(name.NameName, labelCells[0]);
                        }
                    }
                }
                // All data and charts go into this one sheet. Further pages are made by copying
                // its first page of rows further down, not by adding sheets.
                XSSFSheet dataSheetTemplate = templateBook.GetSheet("数据") as XSSFSheet;
                // canDrawYali becomes true only when the template carries a ShixianQushixian or
                // ChanShixianQushixian label. It relaxes the repeated-pressure stop rule in
                // several column writers, and makes the Spire pass draw every chart series as a
                // smoothed line with markers.
                bool canDrawYali = false;
                //处理txt无数据
                IEnumerable<Gujie_Txt_Tuyang> txtTuyangs = gongcheng.Txt_Tuyangs;
                // Filtering depends on which label names the template defines: the presence of a
                // name switches on its filter. The Where clauses are deferred and chained, so all
                // active filters apply together when ToList runs.
                List<string> setStrings = labelCellsDic.Keys.ToList();
                if (setStrings.Exists(p => p == "ShiyanLeixing"))
                {
                    // With a ShiyanLeixing label, a record is kept when ShiyanLeixing is 0, or is
                    // 2 with ShiyanCishu 1, and its BizhongBianhua is not 1, 4, 5, 6 or 7. For
                    // example, ShiyanLeixing 2 with ShiyanCishu 2 is dropped, while ShiyanLeixing
                    // 0 with BizhongBianhua 3 is kept.
                    txtTuyangs = txtTuyangs.Where(p => ((p.ShiyanLeixing == 2 && p.ShiyanCishu == 1) || (p.ShiyanLeixing == 0)) && (p.BizhongBianhua != 1 && p.BizhongBianhua != 4 && p.BizhongBianhua != 5 && p.BizhongBianhua != 6 && p.BizhongBianhua != 7));
                }
                // This filter stacks on the previous one when both labels exist, so a record must
                // pass both.
                if (setStrings.Exists(p => p == "BizhongBianhua"))
                {
                    // With a BizhongBianhua label, a record is dropped when its BizhongBianhua or
                    // its KongxibiBianhua is 1, 4, 5, 6 or 7. For example, BizhongBianhua 2 with
                    // KongxibiBianhua 5 is dropped.
                    txtTuyangs = txtTuyangs.Where(p => p.BizhongBianhua != 1 && p.BizhongBianhua != 4 && p.BizhongBianhua != 5 && p.BizhongBianhua != 6 && p.BizhongBianhua != 7).Where(p => p.KongxibiBianhua != 1 && p.KongxibiBianhua != 4 && p.KongxibiBianhua != 5 && p.KongxibiBianhua != 6 && p.KongxibiBianhua != 7);
                }
                // ShixianQushixian takes precedence. When both labels exist, only ShixianQushixian
                // == 0 is required, and ChanShixianQushixian is not tested at all.
                if (setStrings.Exists(p => p == "ShixianQushixian"))
                {
                    txtTuyangs = txtTuyangs.Where(p => p.ShixianQushixian == 0);
                    canDrawYali = true;
                }
                else if (setStrings.Exists(p => p == "ChanShixianQushixian"))
                {
                    // Reached only without a ShixianQushixian label. Records with a non-zero
                    // ChanShixianQushixian are dropped, and canDrawYali is switched on as in the
                    // branch above.
                    txtTuyangs = txtTuyangs.Where(p => p.ChanShixianQushixian == 0);
                    canDrawYali = true;
                }
                // Txt_Tuyangs is replaced by the filtered list, and TuyangZongshu is reset to its
                // count. The placement loop bounds record indices by TuyangZongshu, so both must
                // change together or indices would run past the list.
                gongcheng.Txt_Tuyangs = txtTuyangs.ToList();
                gongcheng.TuyangZongshu = gongcheng.Txt_Tuyangs.Count;
                // If no record survives, the else branch throws instead of writing a workbook with
                // empty blocks.
                if (gongcheng.Txt_Tuyangs.Count > 0)
                {
                    // Each layout value stays 0 when the template lacks its 设置 name. guishu counts
                    // header rows, zhqDataRow the data band height and curveRow the footer rows.
                    // hengxiangSpace × shuxiangSpace blocks fit on a page, and zhqDataCol and
                    // curveCol are the column and row steps between blocks.
                    int guishu = 0, zhqDataRow = 0, zhqDataCol = 0, hengxiangSpace = 0, shuxiangSpace = 0, curveRow = 0, curveCol = 0;
                    IFont curveFont = null;
                    // These chart flags start true and are overwritten by each Curve@key:value
                    // line met while parsing chart text. They are shared by all charts and applied
                    // only in the Spire pass, after every chart is built, so the last such line
                    // parsed in any chart decides them for the whole workbook.
                    bool biaoti = true, alertNav = true, lineGridLine = true;
                    string fangxiang = "";
                    // byKeyCell is reused for each setting cell in turn; setting names that match
                    // no case are ignored.
                    XSSFCell byKeyCell;
                    //读取设置数据
                    foreach (var name in setCellDic.Keys)
                    {
                        // The cast assumes the 设置 cells come from this XSSF workbook, which holds
                        // because templateBook is an XSSFWorkbook.
                        byKeyCell = setCellDic[name] as XSSFCell;
                        switch (name)
                        {
                            case "LineNumberHeader":
                                // NumericCellValue throws on a text cell, so numeric settings must
                                // be stored as numbers. Convert.ToInt32 rounds half to even: 2.5
                                // becomes 2 and 3.5 becomes 4.
                                guishu = Convert.ToInt32(byKeyCell.NumericCellValue);
                                break;
                            case "DataAreaRowNumber":
                                zhqDataRow = Convert.ToInt32(byKeyCell.NumericCellValue);
                                break;
                            case "LineNumberFooter":
                                curveRow = Convert.ToInt32(byKeyCell.NumericCellValue);
                                break;
                            case "DataNumberOfHorizontal":
                                hengxiangSpace = Convert.ToInt32(byKeyCell.NumericCellValue);
                                break;
                            case "DataNumberOfVertical":
                                shuxiangSpace = Convert.ToInt32(byKeyCell.NumericCellValue);
                                break;
                            case "DataPlaceDirection":
                                // fangxiang Z makes blocks fill row by row; any other text,
                                // including empty, fills them column by column.
                                fangxiang = byKeyCell.StringCellValue;
                                break;
                            case "DataSpaceHorizontal":
                                // DataSpaceHorizontal feeds zhqDataCol, the column step between
                                // neighbouring block columns.
                                zhqDataCol = Convert.ToInt32(byKeyCell.NumericCellValue);
                                break;
                            case "DataSpaceVertical":
                                // DataSpaceVertical feeds curveCol, the row step between
                                // neighbouring block rows on a page.
                                curveCol = Convert.ToInt32(byKeyCell.NumericCellValue);
                                break;
                            case "CurveTextFont":
                                // Only the font of this cell's style matters. Its name and point
                                // size style the chart text boxes in the Spire pass; without it,
                                // 宋体 at 8 pt is used.
                                curveFont = byKeyCell.CellStyle.GetFont(templateBook);
                                break;
                        }
                    }
                    // sheetZhq is the height of one page in rows. For example, 5 header, 20 data
                    // and 3 footer rows give 28, so page 2 starts at row 28 and page 3 at row 56.
                    int sheetZhq = guishu + zhqDataRow + curveRow;
                    // Pages needed = ceil(records / blocks per page); for example, 13 records with
                    // 2 × 3 blocks gives ceil(13 / 6) = 3. Both block counts must be positive,
                    // because a zero product makes the quotient infinite and Convert.ToInt32 then
                    // throws OverflowException.
                    int sheetCount = Convert.ToInt32(Math.Ceiling(gongcheng.Txt_Tuyangs.Count * 1.0 / (hengxiangSpace * shuxiangSpace)));
                    //首先生成所有的标签
                    foreach (var labelKey in labelCellsDic.Keys)
                    {
                        // Header and footer labels are filled before pages are copied, so every
                        // copied page carries the same project values. Only GongchengBianhao,
                        // ShiyanRiqi and Caozuozhe are read from the header object, by reflection
                        // on the label name.
                        if (labelKey == "GongchengBianhao" || labelKey == "ShiyanRiqi" || labelKey == "Caozuozhe")
                        {
                            // The property's runtime type decides the cell type: a string is
                            // written as text, a DateTime as a date value, and any other type
                            // writes nothing.
                            object obj = gongcheng.GetType().GetProperty(labelKey).GetValue(gongcheng, null);
                            if (obj is string)
                            {
                                string sValue = obj as string;
                                foreach (var label in labelCellsDic[labelKey])
                                {
                                    // A label counts as header or footer when its row is above the
                                    // data band, or at or below the band's end. With guishu 5 and
                                    // zhqDataRow 20, rows 0–4 and rows 25 onward qualify.
                                    if (label.RowIndex < guishu || label.RowIndex >= guishu + zhqDataRow)
                                    {
                                        label.SetCellValue(sValue);
                                    }
                                }
                            }
                            else if (obj is DateTime)
                            {
                                DateTime tValue = (DateTime)obj;
                                foreach (var label in labelCellsDic[labelKey])
                                {
                                    if (label.RowIndex < guishu || label.RowIndex >= guishu + zhqDataRow)
                                    {
                                        // DateTime values go in as numeric date cells, so the
                                        // template cell's own number format decides how the date
                                        // is shown.
                                        label.SetCellValue(tValue);
                                    }
                                }
                            }
                        }
                        else if (labelKey == "Now")
                        {
                            foreach (var label in labelCellsDic[labelKey])
                            {
                                if (label.RowIndex < guishu || label.RowIndex >= guishu + zhqDataRow)
                                {
                                    // Now stamps the current local time into each header or footer
                                    // cell of that name, once, when the workbook is generated.
                                    label.SetCellValue(DateTime.Now);
                                }
                            }
                        }
                    }
                    //复制数据空表
                    for (int i = 1; i < sheetCount; i++)
                    {
                        // Page i (from 1) receives rows 0 to sheetZhq − 1 of the template page,
                        // copied to i × sheetZhq + j; page 0 is the template itself. All rows of a
                        // page are copied before MergeRowCell runs on the same rows, so it works
                        // on rows that already exist.
                        for (int j = 0; j < sheetZhq; j++)
                        {
                            // Copy progress: with 3 pages of 28 rows, page index 1 at row 0 gives
                            // ceil(2800 / 84) = 34, reported overall as 34 × 0.3 + 30 = 40.2.
                            int p = Convert.ToInt32(Math.Ceiling((i * sheetZhq + j) * 100.0 / (sheetCount * sheetZhq)));
                            ShowProgress("正在创建数据表格,第" + (i + 1).ToString("D" + sheetCount.ToString().Length) + "页,共" + sheetCount + "页", p, p * 0.3 + 30);
                            // CopyRow takes the workbook, the sheet, the source row and the target
                            // row. Header and footer labels were already filled, so they travel
                            // with the copy.
                            ExcelHelper.CopyRow(templateBook, dataSheetTemplate, j, i * sheetZhq + j);//复制表头
                        }
                        for (int j = 0; j < sheetZhq; j++)
                        {
                            // The second pass over the same row pairs hands MergeRowCell each
                            // source and target row once copying of the page is complete.
                            ExcelHelper.MergeRowCell(templateBook, dataSheetTemplate, j, i * sheetZhq + j);
                        }
                    }
                    var lineNames = labelCellsDic.Keys.ToList();
                    // Chart data is collected per chart in creation order. The Spire pass reads
                    // both lists by chart index, so each chart case that creates a chart adds
                    // exactly one entry to each list, and cases that break early add none.
                    List<Tuple<List<double>, List<double>>> curveDatas = new List<Tuple<List<double>, List<double>>>();
                    List<Tuple<List<double>, List<double>>> curveDatasT90 = new List<Tuple<List<double>, List<double>>>();
                    // Writing is label-major: for each label name the whole grid of pages × block
                    // columns × block rows is walked before the next label starts.
                    foreach (var lineName in lineNames)
                    {
                        // Progress here moves once per label name; the 3rd of 12 labels gives
                        // ceil(300 / 12) = 25, reported overall as 25 × 0.3 + 60 = 67.5.
                        int p = Convert.ToInt32(Math.Ceiling((lineNames.IndexOf(lineName) + 1) * 100.0 / lineNames.Count));
                        ShowProgress("正在写入数据", p, p * 0.3 + 60);
                        for (int sheetIndex = 0; sheetIndex < sheetCount; sheetIndex++)
                        {
                            for (int hengColumn = 0; hengColumn < hengxiangSpace; hengColumn++)
                            {
                                for (int shuRow = 0; shuRow < shuxiangSpace; shuRow++)
                                {
                                    // Record index inside a page is column-first by default. With
                                    // 2 columns × 3 rows, column 1, row 0 holds index 3 on page 0;
                                    // with fangxiang Z it is row-first, so the same slot holds
                                    // index 1. Each page adds 6.
                                    int tuyangIndex = sheetIndex * hengxiangSpace * shuxiangSpace + hengColumn * shuxiangSpace + shuRow;
                                    if (fangxiang == "Z")
                                    {
                                        tuyangIndex = sheetIndex * hengxiangSpace * shuxiangSpace + shuRow * hengxiangSpace + hengColumn;
                                    }
                                    // Slots past the last record stay blank, which is how the
                                    // final page can end part-way through its grid.
                                    if (tuyangIndex < gongcheng.TuyangZongshu)
                                    {
                                        // A label may have several cells; each one in the data
                                        // band is written for the current record, each with its
                                        // own option text.
                                        foreach (var setCell in labelCellsDic[lineName])
                                        {
                                            // Only cells inside the data band are written here;
                                            // header and footer cells of the same name were filled
                                            // earlier.
                                            if (setCell.RowIndex >= guishu && setCell.RowIndex < guishu + zhqDataRow)
                                            {
                                                // This switch only filters names. Listed names fall
                                                // through to the writer, while any other name
                                                // reaches continue, which moves to the next cell of
                                                // the enclosing foreach. Header-only names such as
                                                // GongchengBianhao and Now end up there.
                                                switch (lineName)
                                                {
                                                    case "Xuhao":
                                                    case "ZuankongBianhao":
                                                    case "TuyangBianhao":
                                                    case "ZizhongYali":
                                                    case "Pc":
                                                    case "Cc":
                                                    case "Cs":
                                                    case "Hanshuilv":
                                                    case "Bizhong":
                                                    case "Kongxibi":
                                                    case "Midu":
                                                    case "ShiyanFangfa":
                                                    case "QutuShendu":
                                                    case "KaituFangxiang":
                                                    case "Yalis":
                                                    case "Bianxingliangs":
                                                    case "HuangtuBianxingliangs":
                                                    case "ShuixiaBianxingliangs":
                                                    case "ShiyangGaodus":
                                                    case "Kongxibis":
                                                    case "Avs":
                                                    case "Ess":
                                                    case "Cvs":
                                                    case "Chs":
                                                    case "Kvs":
                                                    case "HuangtuAvs":
                                                    case "HuangtuEss":
                                                    case "ShixianXishu":
                                                    case "ZizhongShixianXishu":
                                                    case "ShixianQishiYali":
                                                    case "ShixianXishus":
                                                    case "ShuangxianYalis":
                                                    case "T90Shijians":
                                                    case "T90Bianxingliangs":
                                                    case "T50Shijians":
                                                    case "CurveEP":
                                                    case "CurveElogP":
                                                    case "CurveSP":
                                                    case "CurveDanxian":
                                                    case "CurveShuangxian":
                                                    case "CurveShixianXishu":
                                                    case "CurveT90":
                                                    case "CurveT50":
                                                        break;
                                                    default:
                                                        continue;
                                                }
                                                // Target position of this cell for the current
                                                // record: the template row shifts by whole pages and
                                                // by curveCol rows per block row, and the column by
                                                // zhqDataCol per block column. Row 6, column 2 on
                                                // page 1 (sheetZhq 28), block row 2 (curveCol 6),
                                                // block column 1 (zhqDataCol 4) lands at row 46,
                                                // column 6.
                                                int dataPianyi = sheetIndex * sheetZhq + setCell.RowIndex + curveCol * shuRow;
                                                int colPianyi = setCell.ColumnIndex + zhqDataCol * hengColumn;
                                                // xishu is the text this template cell held before
                                                // it was cleared, found through the cell's position
                                                // in its name's cell list.
                                                string xishu = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)];
                                                // The target row and cell must already exist on the
                                                // template page or a copied page, because GetRow and
                                                // GetCell return null for ones that were never
                                                // created.
                                                var itsCell = dataSheetTemplate.GetRow(dataPianyi).GetCell(colPianyi);
                                                // The record comes from the filtered, sorted list,
                                                // so the index matches the numbering written by
                                                // Xuhao.
                                                var tuyang = gongcheng.Txt_Tuyangs[tuyangIndex];
                                                switch (lineName)
                                                {
                                                    case "Xuhao":
                                                        // Xuhao is the 1-based position in the filtered,
                                                        // sorted list, so numbering has no gaps even when
                                                        // records were filtered out.
                                                        itsCell.SetCellValue(tuyangIndex + 1);
                                                        break;
                                                    case "ZuankongBianhao":
                                                    case "TuyangBianhao"://编号
                                                    case "ZizhongYali"://自重应力
                                                    case "Pc"://先期固结压力
                                                    case "Cc":
                                                    case "Cs":
                                                    case "Hanshuilv"://含水率
                                                    case "Bizhong"://比重
                                                    case "Kongxibi"://孔隙比
                                                    case "Midu"://密度
                                                    case "ShixianXishu":
                                                    case "ZizhongShixianXishu":
                                                    case "ShixianQishiYali":
                                                        // Scalar labels are read by reflection, using the
                                                        // label name as the property name. A missing
                                                        // property, or a value that is neither float nor
                                                        // string, writes nothing.
                                                        var property = tuyang.GetType().GetProperty(lineName);
                                                        if (property != null)
                                                        {
                                                            var val = property.GetValue(tuyang, null);
                                                            if (val is float)
                                                            {
                                                                // A float is written only when positive, so a 0 or
                                                                // negative value leaves the cell blank instead of
                                                                // printing 0.
                                                                float valFloat = (float)val;
                                                                if (valFloat > 0)
                                                                {
                                                                    itsCell.SetCellValue(valFloat);
                                                                }
                                                            }
                                                            else if (val is string)
                                                            {
                                                                string valString = (string)val;
                                                                // Strings are written as they are, including empty
                                                                // ones.
                                                                itsCell.SetCellValue(valString);
                                                            }
                                                        }
                                                        break;
                                                    case "T90Shijians":
                                                        int t90Start = 0, t90End = 0;
                                                        // t90End starts at the last index with a positive
                                                        // Shijian, so trailing zero times are never written.
                                                        // FindLastIndex gives −1 when no time is positive,
                                                        // and the write loop then runs no times.
                                                        var t90Times = tuyang.Shijian.ToList();
                                                        t90End = t90Times.FindLastIndex(p1 => p1 > 0);
                                                        // Non-empty option text is read as start$end, and a
                                                        // 0 is prefixed so that an empty part parses as 0.
                                                        // For example, $12 gives start 0 and end min(last
                                                        // index, 12). The text must contain a $, because the
                                                        // second part is read by index.
                                                        if (!string.IsNullOrEmpty(xishu))
                                                        {
                                                            var xishus = xishu.Split('$');
                                                            int t90Start1 = Convert.ToInt32("0" + xishus[0]);
                                                            // Because t90Start is still 0 here, the option's
                                                            // start is taken only when some positive time lies
                                                            // beyond index 0.
                                                            if (t90End > t90Start)
                                                            {
                                                                t90Start = t90Start1;
                                                            }
                                                            var t90End1 = Convert.ToInt32("0" + xishus[1]);
                                                            // The option's end can only shorten the range: 12
                                                            // against a last positive index of 9 keeps 9, while
                                                            // 5 narrows it to 5.
                                                            if (t90End > t90End1)
                                                            {
                                                                t90End = t90End1;
                                                            }
                                                        }
                                                        // Times from start to end fill one row each down the
                                                        // same column, beginning at the block's own row, as
                                                        // sqrt(Shijian / 60); a time of 360 gives sqrt(6) ≈
                                                        // 2.449.
                                                        for (int k = t90Start; k < t90End + 1; k++)
                                                        {
                                                            dataSheetTemplate.GetRow(dataPianyi + k - t90Start).GetCell(colPianyi).SetCellValue(Math.Sqrt(tuyang.Shijian[k] / 60.0));
                                                        }
                                                        break;
                                                    case "T50Shijians":
                                                        int t50Start = 0, t50End = 0;
                                                        var t50Times = tuyang.Shijian.ToList();
                                                        // T50Shijians uses the same range rules as
                                                        // T90Shijians: the last positive time sets the end,
                                                        // and start$end option text narrows the range.
                                                        t50End = t50Times.FindLastIndex(p1 => p1 > 0);
                                                        if (!string.IsNullOrEmpty(xishu))
                                                        {
                                                            var xishus = xishu.Split('$');
                                                            int t50Start1 = Convert.ToInt32("0" + xishus[0]);
                                                            if (t50End > t50Start)
                                                            {
                                                                t50Start = t50Start1;
                                                            }
                                                            var t50End1 = Convert.ToInt32("0" + xishus[1]);
                                                            // As for T90Shijians, an option end past the last
                                                            // positive index leaves the end unchanged.
                                                            if (t50End > t50End1)
                                                            {
                                                                t50End = t50End1;
                                                            }
                                                        }
                                                        for (int k = t50Start; k < t50End + 1; k++)
                                                        {
                                                            // Values are written as Shijian / 60 with no square
                                                            // root, so a time of 360 gives 6.
                                                            dataSheetTemplate.GetRow(dataPianyi + k - t50Start).GetCell(colPianyi).SetCellValue(tuyang.Shijian[k] / 60.0);
                                                        }
                                                        break;
                                                    case "T90Bianxingliangs":
                                                        // Without option text this label writes nothing.
                                                        if (string.IsNullOrEmpty(xishu))
                                                        {
                                                            break;
                                                        }
                                                        // The first two $-separated parts are two pressures.
                                                        // The load step used is k + 1 for the first k where
                                                        // Yalis[k] and Yalis[k + 1] equal them, so pressures
                                                        // 100 and 200 against Yalis {50, 100, 200, …} give
                                                        // step 2.
                                                        var xishus2 = xishu.Split('$');
                                                        float yali2 = Convert.ToSingle("0" + xishus2[0]);
                                                        float yali3 = Convert.ToSingle("0" + xishus2[1]);
                                                        int yaliIndex = -1;
                                                        for (int k = 0; k < tuyang.Yalis.Length - 1; k++)
                                                        {
                                                            if (tuyang.Yalis[k] == yali2 && tuyang.Yalis[k + 1] == yali3)
                                                            {
                                                                yaliIndex = k + 1;
                                                                break;
                                                            }
                                                        }
                                                        // If no consecutive pair matches, nothing is written
                                                        // for this record.
                                                        if (yaliIndex > -1)
                                                        {
                                                            int level1 = 0, level2 = 0;
                                                            var t90SoftList = new List<float>();
                                                            // Row yaliIndex of the two-dimensional
                                                            // T90Bianxingliangs array is copied into a list.
                                                            // level2 starts at the list's last positive entry,
                                                            // and the third and fourth comma-separated parts of
                                                            // the option text narrow the range in the same way
                                                            // start and end do for T90Shijians.
                                                            for (int k = 0; k < tuyang.T90Bianxingliangs.GetLength(1); k++)
                                                            {
                                                                t90SoftList.Add(tuyang.T90Bianxingliangs[yaliIndex, k]);
                                                            }
                                                            level2 = t90SoftList.FindLastIndex(p1 => p1 > 0);
                                                            var xishus1 = xishu.Split(',');
                                                            var level22 = Convert.ToInt32("0" + xishus1[2]);
                                                            if (level2 > level1)
                                                            {
                                                                level1 = level22;
                                                            }
                                                            var level23 = Convert.ToInt32("0" + xishus1[3]);
                                                            if (level2 > level23)
                                                            {
                                                                level2 = level23;
                                                            }
                                                            for (int k = level1; k < level2 + 1; k++)
                                                            {
                                                                // Entries from level1 to level2 are written one row
                                                                // each, down the column from the block's row.
                                                                dataSheetTemplate.GetRow(dataPianyi + k - level1).GetCell(colPianyi).SetCellValue((double)t90SoftList[k]);
                                                            }
                                                        }
                                                        break;
                                                    case "ShiyanFangfa":
                                                        // Only the 末级判稳 value of ShiyanPanwenFangfa writes
                                                        // 快速固结; every other value writes 常规固结.
                                                        string sfStr = "常规固结";
                                                        if (tuyang.ShiyanPanwenFangfa == Gujie_Txt_Tuyang.ShiyanPanwenFangfaEnum.末级判稳)
                                                        {
                                                            sfStr = "快速固结";
                                                        }
                                                        itsCell.SetCellValue(sfStr);
                                                        break;
                                                    case "QutuShendu":
                                                        // QutuShendu is split on '-'. Option U writes the
                                                        // first part as a number, D the second part, and any
                                                        // other option the raw text. 3.5-3.7 gives 3.5 for U
                                                        // and 3.7 for D; 3.5 with D writes nothing, and a
                                                        // part TryParse rejects is skipped.
                                                        var qutushendus = tuyang.QutuShendu.Split('-');
                                                        float qutushendu = 0;
                                                        switch (xishu)
                                                        {
                                                            case "U":
                                                                if (float.TryParse(qutushendus[0], out qutushendu))
                                                                {
                                                                    itsCell.SetCellValue(qutushendu);
                                                                }
                                                                break;
                                                            case "D":
                                                                if (qutushendus.Length > 1 && float.TryParse(qutushendus[1], out qutushendu))
                                                                {
                                                                    itsCell.SetCellValue(qutushendu);
                                                                }
                                                                break;
                                                            default:
                                                                itsCell.SetCellValue(tuyang.QutuShendu);
                                                                break;
                                                        }
                                                        break;
                                                    case "KaituFangxiang":
                                                        // IsShuiping chooses between the two fixed texts 水平
                                                        // and 垂直.
                                                        itsCell.SetCellValue(tuyang.IsShuiping ? "水平" : "垂直");
                                                        break;
                                                    case "Yalis":
                                                        // The block's cell is set to 0 first. Since the loop
                                                        // then writes Yalis[0] to that same cell, the 0
                                                        // remains only when the first pressure is 0 or the
                                                        // array is empty.
                                                        itsCell.SetCellValue(0);
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Yalis.Length; yangbenIndex++)
                                                        {
                                                            // Pressures are listed down the column until the
                                                            // first 0. When canDrawYali is false and
                                                            // ShiyanLeixing is 2 or 3, listing also stops at the
                                                            // first pressure equal to the one before, so {50,
                                                            // 100, 200, 200, 100} writes 50, 100, 200. The
                                                            // following per-step columns reuse this stop rule so
                                                            // their rows line up with the pressures.
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (!canDrawYali && yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Yalis[yangbenIndex]);
                                                        }
                                                        break;
                                                    case "Bianxingliangs":
                                                        // Bianxingliangs is indexed in step with Yalis, so
                                                        // Yalis must be at least as long.
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Bianxingliangs.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (!canDrawYali && yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            // A non-positive entry leaves that row blank rather
                                                            // than shifting later values up, so row k always
                                                            // belongs to step k.
                                                            if (tuyang.Bianxingliangs[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Bianxingliangs[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "Cvs":
                                                        // Cvs and Chs both write the Cv array but exclude
                                                        // each other: Cvs writes only when IsShuiping is
                                                        // false, and Chs only when it is true. This lets a
                                                        // template place the same values in different
                                                        // columns depending on orientation.
                                                        if (tuyang.IsShuiping)
                                                        {
                                                            break;
                                                        }
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Cv.Length; yangbenIndex++)
                                                        {
                                                            // Cv entries follow the same stop rule and row
                                                            // alignment as the pressure column.
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (!canDrawYali && yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Cv[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Cv[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "Chs":
                                                        // Chs is the IsShuiping counterpart of Cvs and reads
                                                        // the same Cv array with the same stop rule.
                                                        if (!tuyang.IsShuiping)
                                                        {
                                                            break;
                                                        }
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Cv.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (!canDrawYali && yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Cv[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Cv[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "Kvs":
                                                        // Kvs uses the same stop rule and row alignment as
                                                        // Bianxingliangs, and positive entries only.
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Kvs.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (!canDrawYali && yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Kvs[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Kvs[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "ShiyangGaodus":
                                                        // ShiyangGaodus walks the Bianxingliangs positions
                                                        // with the shared stop rule.
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Bianxingliangs.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (!canDrawYali && yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Bianxingliangs[yangbenIndex] > 0)
                                                            {
                                                                // Writes 20 minus each positive entry, so 1.25
                                                                // becomes 18.75; zero or negative entries leave the
                                                                // row blank.
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(20 - tuyang.Bianxingliangs[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "Kongxibis":
                                                        // Kongxibis uses the same stop rule, with
                                                        // non-positive entries left blank.
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Kongxibis.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (!canDrawYali && yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Kongxibis[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Kongxibis[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "Avs":
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Av.Length; yangbenIndex++)
                                                        {
                                                            // Unlike the columns above, Avs and Ess stop at a
                                                            // repeated pressure for ShiyanLeixing 2 or 3
                                                            // whatever canDrawYali holds.
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Av[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Av[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "HuangtuAvs":
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Av.Length; yangbenIndex++)
                                                        {
                                                            // HuangtuAvs stops only at the first zero pressure,
                                                            // so steps with repeated pressures still get rows.
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Av[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Av[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "Ess":
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Es.Length; yangbenIndex++)
                                                        {
                                                            // Ess uses the same stop rule as Avs, ignoring
                                                            // canDrawYali, applied to the Es array.
                                                            if (tuyang.Yalis[yangbenIndex] == 0 || (yangbenIndex > 0 && (tuyang.ShiyanLeixing == 2 || tuyang.ShiyanLeixing == 3) && tuyang.Yalis[yangbenIndex] == tuyang.Yalis[yangbenIndex - 1]))
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Es[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Es[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "HuangtuEss":
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Es.Length; yangbenIndex++)
                                                        {
                                                            // HuangtuEss, like HuangtuAvs, stops only at the
                                                            // first zero pressure.
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Es[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.Es[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "ShixianXishus":
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.ShixianXishus.Length; yangbenIndex++)
                                                        {
                                                            // ShixianXishus is not tied to Yalis: it stops at
                                                            // its own first zero and fills one row per entry
                                                            // from the block's row.
                                                            if (tuyang.ShixianXishus[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.ShixianXishus[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.ShixianXishus[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "HuangtuBianxingliangs":
                                                        // This loop starts at index 1 and writes one row
                                                        // higher, so entry 1 lands on the block's own row
                                                        // and entry 0 is never written. It stops at the
                                                        // first zero pressure from index 1 on.
                                                        for (int yangbenIndex = 1; yangbenIndex < tuyang.Bianxingliangs.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Bianxingliangs[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex - 1).GetCell(colPianyi).SetCellValue(tuyang.Bianxingliangs[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "ShuixiaBianxingliangs":
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.ShuixiaBianxingliangs.Length; yangbenIndex++)
                                                        {
                                                            // ShuixiaBianxingliangs stops only at the first zero
                                                            // pressure and skips non-positive values, keeping
                                                            // row k for step k.
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.ShuixiaBianxingliangs[yangbenIndex] > 0)
                                                            {
                                                                dataSheetTemplate.GetRow(dataPianyi + yangbenIndex).GetCell(colPianyi).SetCellValue(tuyang.ShuixiaBianxingliangs[yangbenIndex]);
                                                            }
                                                        }
                                                        break;
                                                    case "CurveEP":
                                                        // Each chart is made on the data sheet's drawing,
                                                        // anchored by GetMergedCellAnchor on the label cell
                                                        // at its shifted position. Its scatter data and both
                                                        // value axes come from NPOI's chart factories, and
                                                        // everything is drawn by Plot.
                                                        XSSFDrawing patriarch1 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        XSSFClientAnchor anchor1 = GetMergedCellAnchor(dataSheetTemplate, patriarch1, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart1 = patriarch1.CreateChart(anchor1) as XSSFChart;
                                                        chart1.SetTitle("e～p关系曲线");
                                                        IScatterChartData<double, double> data1 = chart1.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis1 = chart1.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis1.IsVisible = true;
                                                        IValueAxis leftAxis1 = chart1.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        // The left axis crosses the bottom axis
                                                        // automatically at zero, and both axes are made
                                                        // visible.
                                                        leftAxis1.Crosses = AxisCrosses.AutoZero;
                                                        leftAxis1.IsVisible = true;
                                                        // The e～p series begins at the point (0, Kongxibi),
                                                        // then adds (Yalis[k], Kongxibis[k]) for each
                                                        // positive Kongxibis entry until the first zero
                                                        // pressure. Kongxibi 0.95 with steps (50, 0.91) and
                                                        // (100, 0.88) gives three points.
                                                        List<double> xEP = new List<double>();
                                                        xEP.Add(0);
                                                        List<double> yEP = new List<double>();
                                                        yEP.Add(tuyang.Kongxibi);
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Yalis.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            // A step with a non-positive Kongxibis value is
                                                            // skipped, so the curve connects its neighbours
                                                            // directly.
                                                            if (tuyang.Kongxibis[yangbenIndex] > 0)
                                                            {
                                                                xEP.Add(tuyang.Yalis[yangbenIndex]);
                                                                yEP.Add(tuyang.Kongxibis[yangbenIndex]);
                                                            }
                                                        }
                                                        // The same tuple goes into both lists. The Spire
                                                        // pass takes the larger maximum of the two, which
                                                        // for this chart is just this series' maximum.
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xEP, yEP));
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xEP, yEP));
                                                        var seriesEPX = DataSources.FromArray(xEP.ToArray());
                                                        var seriesEPY = DataSources.FromArray(yEP.ToArray());
                                                        // Series title ep is also the key by which the Spire
                                                        // pass recognises this chart through its first
                                                        // series.
                                                        data1.AddSeries(seriesEPX, seriesEPY).SetTitle("ep");
                                                        chart1.Plot(data1, bottomAxis1, leftAxis1);
                                                        //生成文本区域
                                                        string[] labels11 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // The label's option text becomes corner text. Each
                                                        // line is CODE@body: RT, RB, LT and LB select a
                                                        // corner buffer, while Curve sets a chart flag from
                                                        // key:value and selects no buffer. Any other code
                                                        // keeps the previously selected buffer, and every
                                                        // line must contain @ because the body is read by
                                                        // index.
                                                        var stringRT11 = new StringBuilder();
                                                        var stringRB11 = new StringBuilder();
                                                        var stringLT11 = new StringBuilder();
                                                        var stringLB11 = new StringBuilder();
                                                        StringBuilder appendStringBuilder11 = null;
                                                        foreach (var label in labels11)
                                                        {
                                                            string[] labels111 = label.Split('@');
                                                            string[] menuStrings11 = labels111[1].Split(',');
                                                            // A line whose code is not one of the five still has
                                                            // its body appended to whichever corner buffer was
                                                            // selected last; after a Curve line, it is dropped.
                                                            switch (labels111[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder11 = stringRT11;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder11 = stringRB11;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder11 = stringLT11;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder11 = stringLB11;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    appendStringBuilder11 = null;
                                                                    // Curve bodies are split on ':' and compare the
                                                                    // value with 1; an unknown key changes nothing, and
                                                                    // a key without ':' throws when its value is read.
                                                                    string[] curveSettingStrings1 = labels111[1].Split(':');
                                                                    switch (curveSettingStrings1[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings1[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings1[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings1[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder11 != null)
                                                            {
                                                                // Lines for one corner are joined by line breaks. A
                                                                // body with one item is appended as literal text;
                                                                // with more items, the first is passed to
                                                                // GetItemDataString as the name.
                                                                if (appendStringBuilder11.Length > 0)
                                                                {
                                                                    appendStringBuilder11.AppendLine();
                                                                }
                                                                string shuchuObjectName1 = menuStrings11[0];
                                                                if (menuStrings11.Length > 1)
                                                                {
                                                                    List<string> outObjecs1 = new List<string>();
                                                                    List<string> outObjecTitle1 = new List<string>();
                                                                    List<string> outObjecUnit1 = new List<string>();
                                                                    for (int menuIndex1 = 1; menuIndex1 < menuStrings11.Length; menuIndex1++)
                                                                    {
                                                                        string objecTitle1 = "";
                                                                        string objecUnit1 = "";
                                                                        // Each further item is field$title$unit, with a
                                                                        // missing title or unit left empty. A,B$Title,C$T$U
                                                                        // gives fields B and C, titles Title and T, and
                                                                        // units empty and U.
                                                                        string[] outObjecStrings1 = menuStrings11[menuIndex1].Split('$');
                                                                        string outObjec1 = outObjecStrings1[0];
                                                                        if (outObjecStrings1.Length > 1)
                                                                        {
                                                                            objecTitle1 = outObjecStrings1[1];
                                                                        }
                                                                        if (outObjecStrings1.Length > 2)
                                                                        {
                                                                            objecUnit1 = outObjecStrings1[2];
                                                                        }
                                                                        outObjecs1.Add(outObjec1);
                                                                        outObjecTitle1.Add(objecTitle1);
                                                                        outObjecUnit1.Add(objecUnit1);
                                                                    }
                                                                    // The text GetItemDataString builds from the record
                                                                    // and the three parallel lists is appended to the
                                                                    // selected corner.
                                                                    appendStringBuilder11.Append(GetItemDataString(tuyang, shuchuObjectName1, outObjecs1, outObjecTitle1, outObjecUnit1));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder11.Append(shuchuObjectName1);
                                                                }
                                                            }
                                                        }
                                                        // richTextString11 only serves as a flag: it is
                                                        // non-null when at least one corner has text, and
                                                        // then one box per non-empty corner is created.
                                                        XSSFRichTextString richTextString11 = null;
                                                        // A closing line with the corner code is appended to
                                                        // each text, and each corner with text gets its own text
                                                        // box.
                                                        if (stringRT11.Length > 0)
                                                        {
                                                            stringRT11.AppendLine();
                                                            stringRT11.Append("RT");
                                                            richTextString11 = new XSSFRichTextString(stringRT11.ToString());
                                                        }
                                                        if (stringRB11.Length > 0)
                                                        {
                                                            stringRB11.AppendLine();
                                                            stringRB11.Append("RB");
                                                            richTextString11 = new XSSFRichTextString(stringRB11.ToString());
                                                        }
                                                        if (stringLT11.Length > 0)
                                                        {
                                                            stringLT11.AppendLine();
                                                            stringLT11.Append("LT");
                                                            richTextString11 = new XSSFRichTextString(stringLT11.ToString());
                                                        }
                                                        if (stringLB11.Length > 0)
                                                        {
                                                            stringLB11.AppendLine();
                                                            stringLB11.Append("LB");
                                                            richTextString11 = new XSSFRichTextString(stringLB11.ToString());
                                                        }
                                                        if (richTextString11 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT11, stringRB11, stringLT11, stringLB11 })
                                                            {
                                                                // Empty corners are skipped, so at most four boxes
                                                                // are made per chart.
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                // Every box uses the chart's own anchor, so it
                                                                // starts at the chart's top-left corner. The Spire
                                                                // pass pairs boxes with charts by this shared
                                                                // position, then moves each box to the corner named
                                                                // by its last line.
                                                                XSSFSimpleShape shape11 = patriarch1.CreateSimpleShape(anchor1);
                                                                shape11.ShapeType = 5;
                                                                shape11.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // Setting hasCurve schedules the Spire styling pass
                                                        // after the file is written.
                                                        hasCurve = true;
                                                        break;
                                                    case "CurveElogP":
                                                        XSSFDrawing patriarch2 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        XSSFClientAnchor anchor2 = GetMergedCellAnchor(dataSheetTemplate, patriarch2, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart2 = patriarch2.CreateChart(anchor2) as XSSFChart;
                                                        // The e～logP chart uses a base-10 bottom axis fixed
                                                        // to 10–4000, and a left axis with two decimals
                                                        // crossing at its maximum. Its main series has no
                                                        // leading point.
                                                        chart2.SetTitle("e～logP关系曲线");
                                                        IScatterChartData<double, double> data2 = chart2.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis2 = chart2.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis2.LogBase = 10;
                                                        bottomAxis2.Maximum = 4000;
                                                        bottomAxis2.Minimum = 10;
                                                        bottomAxis2.IsVisible = true;
                                                        IValueAxis leftAxis2 = chart2.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        leftAxis2.NumberFormat = "0.00";
                                                        leftAxis2.Crosses = AxisCrosses.Max;
                                                        leftAxis2.IsVisible = true;
                                                        List<double> xElogP = new List<double>();
                                                        List<double> yElogP = new List<double>();
                                                        // Points are (Yalis, Kongxibis) for positive
                                                        // Kongxibis entries, up to the first zero pressure.
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Yalis.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Kongxibis[yangbenIndex] > 0)
                                                            {
                                                                xElogP.Add(tuyang.Yalis[yangbenIndex]);
                                                                yElogP.Add(tuyang.Kongxibis[yangbenIndex]);
                                                            }
                                                        }
                                                        // With more than two points, a point at pressure 10
                                                        // is put in front, by quadratic Lagrange
                                                        // interpolation through the first three points. For
                                                        // (50, 0.90), (100, 0.85) and (200, 0.80), the three
                                                        // terms are 0.192, −1.292 and 2.052, summing to
                                                        // 0.952.
                                                        if (xElogP.Count > 2)
                                                        {
                                                            double xx = 10;
                                                            var xx1 = xElogP[0];
                                                            var xx2 = xElogP[1];
                                                            var xx3 = xElogP[2];
                                                            var yy1 = yElogP[0];
                                                            var yy2 = yElogP[1];
                                                            var yy3 = yElogP[2];
                                                            double yy = (xx - xx1) * (xx - xx2) * yy3 / (xx3 - xx1) / (xx3 - xx2) + (xx - xx1) * (xx - xx3) * yy2 / (xx2 - xx1) / (xx2 - xx3) + (xx - xx2) * (xx - xx3) * yy1 / (xx1 - xx2) / (xx1 - xx3);
                                                            xElogP.Insert(0, xx);
                                                            yElogP.Insert(0, yy);
                                                        }
                                                        // The list with the inserted point goes into both
                                                        // curve lists, so the Spire axis range includes it.
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xElogP, yElogP));
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xElogP, yElogP));
                                                        var seriesElogPX = DataSources.FromArray(xElogP.ToArray());
                                                        var seriesElogPY = DataSources.FromArray(yElogP.ToArray());
                                                        data2.AddSeries(seriesElogPX, seriesElogPY).SetTitle("elogp");
                                                        // maxP2 and minP2 bound the tail line: 1.5 times the
                                                        // maximum rounded up to hundredths, and the minimum
                                                        // rounded down to hundredths, never below 0. Max
                                                        // 0.952 gives ceil(95.2) = 96 and 1.44; min 0.80
                                                        // gives 0.80. curveDatas.Last() is the tuple just
                                                        // added.
                                                        double maxP2 = Math.Ceiling(curveDatas.Last().Item2.Max() * 100);
                                                        maxP2 = maxP2 * 0.015;
                                                        double minP2 = Math.Floor(curveDatas.Last().Item2.Min() * 100);
                                                        minP2 = minP2 * 0.01;
                                                        if (minP2 < 0)
                                                        {
                                                            minP2 = 0;
                                                        }
                                                        //获取拐点
                                                        var tishidian = tuyang.ElogPQiedian;
                                                        // The construction uses straight lines in log space,
                                                        // y = slope × log10(p) + intercept. ElogPQiedian
                                                        // supplies the point, with its X used as a log10
                                                        // value; the tangent intercept and a second line at
                                                        // half the tangent slope are both made to pass
                                                        // through it.
                                                        var qiexianXielv = tuyang.ElogPQiexianXielv;
                                                        var qiexianJieju = tishidian.Y - qiexianXielv * tishidian.X;
                                                        var qiexianXielv2 = qiexianXielv / 2.0;
                                                        var qiexianJieju2 = tishidian.Y - qiexianXielv2 * tishidian.X;
                                                        var qiexian22 = tishidian.Y;
                                                        // ElogPXielv and ElogPJieju give the slope and
                                                        // intercept of the tail line in the same log10 form.
                                                        var xiaoduanxielv = tuyang.ElogPXielv;
                                                        var xiaoduanjieju = tuyang.ElogPJieju;
                                                        // xielvdian is where the half-slope line meets the
                                                        // tail line. Solving s/2 × L + b2 = s_t × L + b_t
                                                        // gives L = (b_t − b2) / (s/2 − s_t), and the
                                                        // pressure is 10^L; xielvdianY is its height on the
                                                        // half-slope line.
                                                        var xielvdian = Math.Pow(10, (xiaoduanjieju - qiexianJieju2) / (qiexianXielv2 - xiaoduanxielv));
                                                        var xielvdianY = qiexianXielv2 * Math.Log10(xielvdian) + qiexianJieju2;
                                                        // cdian1 and cdian are the tail line's pressures at
                                                        // heights maxP2 and minP2, found by inverting the
                                                        // log10 form, so the drawn tail spans that height
                                                        // range.
                                                        var cdian1 = new HKPoint(Math.Pow(10, (maxP2 - xiaoduanjieju) / xiaoduanxielv), maxP2);
                                                        var cdian = new HKPoint(Math.Pow(10, (minP2 - xiaoduanjieju) / xiaoduanxielv), minP2);
                                                        // The three short lines from the point end at one
                                                        // pressure just past the intersection: xielvdian
                                                        // plus twice its power of ten. So 350 gives 350 + 2
                                                        // × 100 = 550, and 0.35 gives 0.35 + 0.2 = 0.55.
                                                        var qiexian22White = xielvdian + Math.Pow(10, Math.Floor(Math.Log10(xielvdian))) * 2;
                                                        // The end points at that pressure lie on the
                                                        // half-slope line, on the full tangent, and on a
                                                        // horizontal line at the point's height.
                                                        var qieXian22 = new HKPoint(qiexian22White, qiexianXielv2 * Math.Log10(qiexian22White) + qiexianJieju2);
                                                        var qieXian2 = new HKPoint(qiexian22White, qiexianXielv * Math.Log10(qiexian22White) + qiexianJieju);
                                                        var qieXian2ShuiPing = new HKPoint(qiexian22White, qiexian22);
                                                        // Each of these x values below 0.1 is raised to 0.1,
                                                        // and its y is recomputed on the same line so the
                                                        // point stays on it.
                                                        if (cdian1.X < 0.1f)
                                                        {
                                                            cdian1.X = 0.1f;
                                                            cdian1.Y = xiaoduanxielv * Math.Log10(cdian1.X) + xiaoduanjieju;
                                                        }
                                                        if (cdian.X < 0.1f)
                                                        {
                                                            cdian.X = 0.1f;
                                                            cdian.Y = xiaoduanxielv * Math.Log10(cdian.X) + xiaoduanjieju;
                                                        }
                                                        if (tishidian.X < 0.1f)
                                                        {
                                                            tishidian.X = 0.1f;
                                                            tishidian.Y = qiexianXielv2 * Math.Log10(tishidian.X) + qiexianJieju2;
                                                        }
                                                        if (qieXian22.X < 0.1f)
                                                        {
                                                            qieXian22.X = 0.1f;
                                                            qieXian22.Y = qiexianXielv2 * Math.Log10(qieXian22.X) + qiexianJieju2;
                                                        }
                                                        // Five construction series follow the data: three
                                                        // from the point, the tail segment, and a vertical
                                                        // drop at the intersection pressure from its height
                                                        // down to minP2. Unless canDrawYali is set, the
                                                        // Spire pass turns all of them into marker-free
                                                        // construction lines.
                                                        data2.AddSeries(DataSources.FromArray(new double[] { Math.Pow(10, tishidian.X), qieXian22.X }), DataSources.FromArray(new double[] { tishidian.Y, qieXian22.Y })).SetTitle("拐点切线1/2");
                                                        data2.AddSeries(DataSources.FromArray(new double[] { Math.Pow(10, tishidian.X), qieXian2.X }), DataSources.FromArray(new double[] { tishidian.Y, qieXian2.Y })).SetTitle("拐点切线");
                                                        data2.AddSeries(DataSources.FromArray(new double[] { Math.Pow(10, tishidian.X), qieXian2ShuiPing.X }), DataSources.FromArray(new double[] { tishidian.Y, qieXian2ShuiPing.Y })).SetTitle("拐点水平线");
                                                        data2.AddSeries(DataSources.FromArray(new double[] { cdian1.X, cdian.X }), DataSources.FromArray(new double[] { cdian1.Y, cdian.Y })).SetTitle("尾段切线");
                                                        // Both x values equal xielvdian, so this series is a
                                                        // vertical segment from the intersection down to
                                                        // minP2.
                                                        data2.AddSeries(DataSources.FromArray(new double[] { xielvdian, xielvdian }), DataSources.FromArray(new double[] { xielvdianY, minP2 })).SetTitle("尾段切线");
                                                        // Plot takes every series added so far; series added
                                                        // afterwards would not be drawn.
                                                        chart2.Plot(data2, bottomAxis2, leftAxis2);
                                                        //生成文本区域
                                                        string[] labels2 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // Corner text and Curve flags are parsed as for the
                                                        // e～p chart, from this label's own option text.
                                                        var stringRT2 = new StringBuilder();
                                                        var stringRB2 = new StringBuilder();
                                                        var stringLT2 = new StringBuilder();
                                                        var stringLB2 = new StringBuilder();
                                                        StringBuilder appendStringBuilder2 = null;
                                                        foreach (var label in labels2)
                                                        {
                                                            string[] labels22 = label.Split('@');
                                                            string[] menuStrings2 = labels22[1].Split(',');
                                                            switch (labels22[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder2 = stringRT2;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder2 = stringRB2;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder2 = stringLT2;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder2 = stringLB2;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    // A Curve line here also writes the shared flags, so
                                                                    // later charts can override what earlier charts set.
                                                                    appendStringBuilder2 = null;
                                                                    string[] curveSettingStrings2 = labels22[1].Split(':');
                                                                    switch (curveSettingStrings2[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings2[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings2[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings2[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder2 != null)
                                                            {
                                                                if (appendStringBuilder2.Length > 0)
                                                                {
                                                                    appendStringBuilder2.AppendLine();
                                                                }
                                                                string shuchuObjectName2 = menuStrings2[0];
                                                                // Bodies with several comma items go through
                                                                // GetItemDataString for this record; single-item
                                                                // bodies are literal text.
                                                                if (menuStrings2.Length > 1)
                                                                {
                                                                    List<string> outObjecs2 = new List<string>();
                                                                    List<string> outObjecTitle2 = new List<string>();
                                                                    List<string> outObjecUnit2 = new List<string>();
                                                                    for (int menuIndex2 = 1; menuIndex2 < menuStrings2.Length; menuIndex2++)
                                                                    {
                                                                        string objecTitle2 = "";
                                                                        string objecUnit2 = "";
                                                                        string[] outObjecStrings2 = menuStrings2[menuIndex2].Split('$');
                                                                        string outObjec2 = outObjecStrings2[0];
                                                                        if (outObjecStrings2.Length > 1)
                                                                        {
                                                                            objecTitle2 = outObjecStrings2[1];
                                                                        }
                                                                        if (outObjecStrings2.Length > 2)
                                                                        {
                                                                            objecUnit2 = outObjecStrings2[2];
                                                                        }
                                                                        outObjecs2.Add(outObjec2);
                                                                        outObjecTitle2.Add(objecTitle2);
                                                                        outObjecUnit2.Add(objecUnit2);
                                                                    }
                                                                    appendStringBuilder2.Append(GetItemDataString(tuyang, shuchuObjectName2, outObjecs2, outObjecTitle2, outObjecUnit2));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder2.Append(shuchuObjectName2);
                                                                }
                                                            }
                                                        }
                                                        // As with the e～p chart, this variable only signals
                                                        // that some corner has text.
                                                        XSSFRichTextString richTextString2 = null;
                                                        if (stringRT2.Length > 0)
                                                        {
                                                            stringRT2.AppendLine();
                                                            stringRT2.Append("RT");
                                                            richTextString2 = new XSSFRichTextString(stringRT2.ToString());
                                                        }
                                                        if (stringRB2.Length > 0)
                                                        {
                                                            stringRB2.AppendLine();
                                                            stringRB2.Append("RB");
                                                            richTextString2 = new XSSFRichTextString(stringRB2.ToString());
                                                        }
                                                        if (stringLT2.Length > 0)
                                                        {
                                                            stringLT2.AppendLine();
                                                            stringLT2.Append("LT");
                                                            richTextString2 = new XSSFRichTextString(stringLT2.ToString());
                                                        }
                                                        if (stringLB2.Length > 0)
                                                        {
                                                            stringLB2.AppendLine();
                                                            stringLB2.Append("LB");
                                                            richTextString2 = new XSSFRichTextString(stringLB2.ToString());
                                                        }
                                                        if (richTextString2 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT2, stringRB2, stringLT2, stringLB2 })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                // Boxes share anchor2 with the e～logP chart, which
                                                                // is how the Spire pass pairs them with it.
                                                                XSSFSimpleShape shape2 = patriarch2.CreateSimpleShape(anchor2);
                                                                shape2.ShapeType = 5;
                                                                shape2.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // Even when no corner has text, the chart itself
                                                        // sets hasCurve.
                                                        hasCurve = true;
                                                        break;
                                                    case "CurveSP":
                                                        XSSFDrawing patriarch3 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        XSSFClientAnchor anchor3 = GetMergedCellAnchor(dataSheetTemplate, patriarch3, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart3 = patriarch3.CreateChart(anchor3) as XSSFChart;
                                                        // The s～p chart reverses the left axis (MaxToMin)
                                                        // with two decimals and crosses it at its maximum,
                                                        // while the bottom axis crosses at its minimum.
                                                        chart3.SetTitle("s～p关系曲线");
                                                        IScatterChartData<double, double> data3 = chart3.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis3 = chart3.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis3.Crosses = AxisCrosses.Min;
                                                        bottomAxis3.IsVisible = true;
                                                        IValueAxis leftAxis3 = chart3.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        leftAxis3.NumberFormat = "0.00";
                                                        leftAxis3.Orientation = AxisOrientation.MaxToMin;
                                                        leftAxis3.Crosses = AxisCrosses.Max;
                                                        leftAxis3.IsVisible = true;
                                                        // The series begins at (10, Kongxibi), then pairs
                                                        // each pressure with SI[k] wherever Kongxibis[k] is
                                                        // positive, until the first zero pressure. SI must
                                                        // therefore be at least as long as the steps used.
                                                        List<double> xSP = new List<double>();
                                                        xSP.Add(10);
                                                        List<double> ySP = new List<double>();
                                                        ySP.Add(tuyang.Kongxibi);
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Yalis.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            if (tuyang.Kongxibis[yangbenIndex] > 0)
                                                            {
                                                                xSP.Add(tuyang.Yalis[yangbenIndex]);
                                                                ySP.Add(tuyang.SI[yangbenIndex]);
                                                            }
                                                        }
                                                        // For the series named sp, the Spire pass fixes the
                                                        // axis minimum at 0 and sets the maximum to 110% of
                                                        // this list's largest value.
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xSP, ySP));
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xSP, ySP));
                                                        var seriesSPX = DataSources.FromArray(xSP.ToArray());
                                                        var seriesSPY = DataSources.FromArray(ySP.ToArray());
                                                        // The title sp is the key the Spire pass uses for
                                                        // this chart's axis settings.
                                                        data3.AddSeries(seriesSPX, seriesSPY).SetTitle("sp");
                                                        chart3.Plot(data3, bottomAxis3, leftAxis3);
                                                        //生成文本区域
                                                        string[] labels3 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // Corner text parsing repeats the e～p scheme, with
                                                        // this chart's own buffers and the shared flags.
                                                        var stringRT3 = new StringBuilder();
                                                        var stringRB3 = new StringBuilder();
                                                        var stringLT3 = new StringBuilder();
                                                        var stringLB3 = new StringBuilder();
                                                        StringBuilder appendStringBuilder3 = null;
                                                        foreach (var label in labels3)
                                                        {
                                                            string[] labels33 = label.Split('@');
                                                            string[] menuStrings3 = labels33[1].Split(',');
                                                            switch (labels33[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder3 = stringRT3;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder3 = stringRB3;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder3 = stringLT3;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder3 = stringLB3;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    // Selecting no buffer on a Curve line keeps chart
                                                                    // settings out of the printed corner text.
                                                                    appendStringBuilder3 = null;
                                                                    string[] curveSettingStrings3 = labels33[1].Split(':');
                                                                    switch (curveSettingStrings3[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings3[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings3[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings3[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder3 != null)
                                                            {
                                                                if (appendStringBuilder3.Length > 0)
                                                                {
                                                                    appendStringBuilder3.AppendLine();
                                                                }
                                                                // The first comma item is the object name given to
                                                                // GetItemDataString, or the literal text when it
                                                                // stands alone.
                                                                string shuchuObjectName3 = menuStrings3[0];
                                                                if (menuStrings3.Length > 1)
                                                                {
                                                                    List<string> outObjecs3 = new List<string>();
                                                                    List<string> outObjecTitle3 = new List<string>();
                                                                    List<string> outObjecUnit3 = new List<string>();
                                                                    for (int menuIndex3 = 1; menuIndex3 < menuStrings3.Length; menuIndex3++)
                                                                    {
                                                                        string objecTitle3 = "";
                                                                        string objecUnit3 = "";
                                                                        string[] outObjecStrings3 = menuStrings3[menuIndex3].Split('$');
                                                                        string outObjec3 = outObjecStrings3[0];
                                                                        if (outObjecStrings3.Length > 1)
                                                                        {
                                                                            objecTitle3 = outObjecStrings3[1];
                                                                        }
                                                                        if (outObjecStrings3.Length > 2)
                                                                        {
                                                                            objecUnit3 = outObjecStrings3[2];
                                                                        }
                                                                        outObjecs3.Add(outObjec3);
                                                                        outObjecTitle3.Add(objecTitle3);
                                                                        outObjecUnit3.Add(objecUnit3);
                                                                    }
                                                                    appendStringBuilder3.Append(GetItemDataString(tuyang, shuchuObjectName3, outObjecs3, outObjecTitle3, outObjecUnit3));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder3.Append(shuchuObjectName3);
                                                                }
                                                            }
                                                        }
                                                        // Non-null here means at least one of the four
                                                        // corners has text for this chart.
                                                        XSSFRichTextString richTextString3 = null;
                                                        if (stringRT3.Length > 0)
                                                        {
                                                            stringRT3.AppendLine();
                                                            stringRT3.Append("RT");
                                                            richTextString3 = new XSSFRichTextString(stringRT3.ToString());
                                                        }
                                                        if (stringRB3.Length > 0)
                                                        {
                                                            stringRB3.AppendLine();
                                                            stringRB3.Append("RB");
                                                            richTextString3 = new XSSFRichTextString(stringRB3.ToString());
                                                        }
                                                        if (stringLT3.Length > 0)
                                                        {
                                                            stringLT3.AppendLine();
                                                            stringLT3.Append("LT");
                                                            richTextString3 = new XSSFRichTextString(stringLT3.ToString());
                                                        }
                                                        if (stringLB3.Length > 0)
                                                        {
                                                            stringLB3.AppendLine();
                                                            stringLB3.Append("LB");
                                                            richTextString3 = new XSSFRichTextString(stringLB3.ToString());
                                                        }
                                                        if (richTextString3 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT3, stringRB3, stringLT3, stringLB3 })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                XSSFSimpleShape shape3 = patriarch3.CreateSimpleShape(anchor3);
                                                                shape3.ShapeType = 5;
                                                                shape3.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // hasCurve is set once this chart exists, whether or
                                                        // not it has corner boxes.
                                                        hasCurve = true;
                                                        break;
                                                    case "CurveDanxian":
                                                        //曲线绘制区域
                                                        XSSFDrawing patriarch4 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        // The h～p chart draws the steps split into up to
                                                        // three series: steps before the first repeated
                                                        // pressure, the pair around that repeat, and
                                                        // everything from the repeat on.
                                                        XSSFClientAnchor anchor4 = GetMergedCellAnchor(dataSheetTemplate, patriarch4, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart4 = patriarch4.CreateChart(anchor4) as XSSFChart;
                                                        chart4.SetTitle("h～p关系曲线");
                                                        IScatterChartData<double, double> data4 = chart4.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis4 = chart4.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis4.Crosses = AxisCrosses.Min;
                                                        bottomAxis4.IsVisible = true;
                                                        IValueAxis leftAxis4 = chart4.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        // The left axis is reversed (MaxToMin), so larger
                                                        // Bianxingliangs values plot lower, while the bottom
                                                        // axis crosses at its minimum.
                                                        leftAxis4.Orientation = AxisOrientation.MaxToMin;
                                                        leftAxis4.IsVisible = true;
                                                        // The full list and danxian1 both begin at (0, 0);
                                                        // the other series begin empty.
                                                        List<double> xDanxian = new List<double>();
                                                        xDanxian.Add(0);
                                                        List<double> yDanxian = new List<double>();
                                                        yDanxian.Add(0);
                                                        List<double> xDanxian1 = new List<double>();
                                                        xDanxian1.Add(0);
                                                        List<double> yDanxian1 = new List<double>();
                                                        yDanxian1.Add(0);
                                                        // Take Yalis {50, 100, 200, 200, 400} with all
                                                        // Kongxibis positive. Indices 0–2 go to danxian1
                                                        // after its (0, 0) start. At index 3 the pressure
                                                        // repeats, so (200, h2) and (200, h3) form danxian2
                                                        // and index 3 starts danxian3; index 4 then joins
                                                        // danxian3 directly.
                                                        List<double> x = new List<double>(), xshuiping = new List<double>(), y = new List<double>(), yshuiping = new List<double>();
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Yalis.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            // Only steps with a positive Kongxibis value are
                                                            // plotted, but the repeat test still compares with
                                                            // the raw previous step.
                                                            if (tuyang.Kongxibis[yangbenIndex] > 0)
                                                            {
                                                                xDanxian.Add(tuyang.Yalis[yangbenIndex]);
                                                                yDanxian.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                if (xshuiping.Count > 0)
                                                                {
                                                                    xshuiping.Add(tuyang.Yalis[yangbenIndex]);
                                                                    yshuiping.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                }
                                                                else
                                                                {
                                                                    // Index 0 cannot repeat a previous step, which keeps
                                                                    // the index − 1 read in range.
                                                                    if (yangbenIndex == 0 || tuyang.Yalis[yangbenIndex] != tuyang.Yalis[yangbenIndex - 1])
                                                                    {
                                                                        xDanxian1.Add(tuyang.Yalis[yangbenIndex]);
                                                                        yDanxian1.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                    }
                                                                    else
                                                                    {
                                                                        // Only the first repeat fills danxian2, because
                                                                        // after it danxian3 is non-empty and this branch is
                                                                        // never reached again.
                                                                        x.Add(tuyang.Yalis[yangbenIndex - 1]);
                                                                        y.Add(tuyang.Bianxingliangs[yangbenIndex - 1]);
                                                                        x.Add(tuyang.Yalis[yangbenIndex]);
                                                                        y.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                        xshuiping.Add(tuyang.Yalis[yangbenIndex]);
                                                                        yshuiping.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        // The full list, starting at (0, 0), goes into both
                                                        // curve lists, so the axis range covers all three
                                                        // series.
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xDanxian, yDanxian));
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xDanxian, yDanxian));
                                                        var seriesxy = DataSources.FromArray(xDanxian1.ToArray());
                                                        var seriesxy1 = DataSources.FromArray(yDanxian1.ToArray());
                                                        data4.AddSeries(seriesxy, seriesxy1).SetTitle("danxian1");
                                                        // danxian2 and danxian3 appear only after a repeated
                                                        // pressure was seen; danxian3 then always has at
                                                        // least the repeat's own point.
                                                        if (x.Count > 0)
                                                        {
                                                            var seriesxy2 = DataSources.FromArray(x.ToArray());
                                                            var seriesxy3 = DataSources.FromArray(y.ToArray());
                                                            data4.AddSeries(seriesxy2, seriesxy3).SetTitle("danxian2");
                                                            if (xshuiping.Count > 0)
                                                            {
                                                                var seriesxy4 = DataSources.FromArray(xshuiping.ToArray());
                                                                var seriesxy5 = DataSources.FromArray(yshuiping.ToArray());
                                                                data4.AddSeries(seriesxy4, seriesxy5).SetTitle("danxian3");
                                                            }
                                                        }
                                                        chart4.Plot(data4, bottomAxis4, leftAxis4);
                                                        //生成文本区域
                                                        string[] labels4 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // Corner text for this chart is parsed with the same
                                                        // scheme as the other charts.
                                                        var stringRT4 = new StringBuilder();
                                                        var stringRB4 = new StringBuilder();
                                                        var stringLT4 = new StringBuilder();
                                                        var stringLB4 = new StringBuilder();
                                                        StringBuilder appendStringBuilder4 = null;
                                                        foreach (var label in labels4)
                                                        {
                                                            string[] labels44 = label.Split('@');
                                                            string[] menuStrings4 = labels44[1].Split(',');
                                                            switch (labels44[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder4 = stringRT4;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder4 = stringRB4;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder4 = stringLT4;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder4 = stringLB4;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    // As elsewhere, Curve lines only set the shared
                                                                    // flags and add no text.
                                                                    appendStringBuilder4 = null;
                                                                    string[] curveSettingStrings4 = labels44[1].Split(':');
                                                                    switch (curveSettingStrings4[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings4[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings4[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings4[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder4 != null)
                                                            {
                                                                if (appendStringBuilder4.Length > 0)
                                                                {
                                                                    appendStringBuilder4.AppendLine();
                                                                }
                                                                string shuchuObjectName4 = menuStrings4[0];
                                                                if (menuStrings4.Length > 1)
                                                                {
                                                                    List<string> outObjecs4 = new List<string>();
                                                                    List<string> outObjecTitle4 = new List<string>();
                                                                    List<string> outObjecUnit4 = new List<string>();
                                                                    for (int menuIndex4 = 1; menuIndex4 < menuStrings4.Length; menuIndex4++)
                                                                    {
                                                                        string objecTitle4 = "";
                                                                        string objecUnit4 = "";
                                                                        string[] outObjecStrings4 = menuStrings4[menuIndex4].Split('$');
                                                                        string outObjec4 = outObjecStrings4[0];
                                                                        if (outObjecStrings4.Length > 1)
                                                                        {
                                                                            objecTitle4 = outObjecStrings4[1];
                                                                        }
                                                                        if (outObjecStrings4.Length > 2)
                                                                        {
                                                                            objecUnit4 = outObjecStrings4[2];
                                                                        }
                                                                        outObjecs4.Add(outObjec4);
                                                                        outObjecTitle4.Add(objecTitle4);
                                                                        outObjecUnit4.Add(objecUnit4);
                                                                    }
                                                                    appendStringBuilder4.Append(GetItemDataString(tuyang, shuchuObjectName4, outObjecs4, outObjecTitle4, outObjecUnit4));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder4.Append(shuchuObjectName4);
                                                                }
                                                            }
                                                        }
                                                        // Non-null here means at least one corner has text,
                                                        // and then one box is created per non-empty corner.
                                                        XSSFRichTextString richTextString4 = null;
                                                        if (stringRT4.Length > 0)
                                                        {
                                                            stringRT4.AppendLine();
                                                            stringRT4.Append("RT");
                                                            richTextString4 = new XSSFRichTextString(stringRT4.ToString());
                                                        }
                                                        if (stringRB4.Length > 0)
                                                        {
                                                            stringRB4.AppendLine();
                                                            stringRB4.Append("RB");
                                                            richTextString4 = new XSSFRichTextString(stringRB4.ToString());
                                                        }
                                                        if (stringLT4.Length > 0)
                                                        {
                                                            stringLT4.AppendLine();
                                                            stringLT4.Append("LT");
                                                            richTextString4 = new XSSFRichTextString(stringLT4.ToString());
                                                        }
                                                        if (stringLB4.Length > 0)
                                                        {
                                                            stringLB4.AppendLine();
                                                            stringLB4.Append("LB");
                                                            richTextString4 = new XSSFRichTextString(stringLB4.ToString());
                                                        }
                                                        if (richTextString4 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT4, stringRB4, stringLT4, stringLB4 })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                XSSFSimpleShape shape4 = patriarch4.CreateSimpleShape(anchor4);
                                                                shape4.ShapeType = 5;
                                                                shape4.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // The single-line chart is now in the drawing and
                                                        // recorded in both curve lists.
                                                        hasCurve = true;
                                                        break;
                                                    case "CurveShuangxian":
                                                        //曲线绘制区域
                                                        XSSFDrawing patriarch5 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        // This h～p chart holds two families: shuishang
                                                        // series from Bianxingliangs and shuixia series from
                                                        // ShuixiaBianxingliangs. Each family is split at the
                                                        // first repeated pressure, as in the single-line
                                                        // chart.
                                                        XSSFClientAnchor anchor5 = GetMergedCellAnchor(dataSheetTemplate, patriarch5, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart5 = patriarch5.CreateChart(anchor5) as XSSFChart;
                                                        chart5.SetTitle("h～p关系曲线");
                                                        IScatterChartData<double, double> data5 = chart5.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis5 = chart5.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis5.Crosses = AxisCrosses.Min;
                                                        bottomAxis5.IsVisible = true;
                                                        IValueAxis leftAxis5 = chart5.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        // Axes are set as in the single-line chart: reversed
                                                        // left axis, bottom axis crossing at its minimum.
                                                        leftAxis5.Orientation = AxisOrientation.MaxToMin;
                                                        leftAxis5.IsVisible = true;
                                                        // Both the shuishang full list and shuishang1 start
                                                        // at (0, 0).
                                                        List<double> xShuangxian = new List<double>();
                                                        xShuangxian.Add(0);
                                                        List<double> yShuangxian = new List<double>();
                                                        yShuangxian.Add(0);
                                                        List<double> xShuangxian1 = new List<double>();
                                                        xShuangxian1.Add(0);
                                                        List<double> yShuangxian1 = new List<double>();
                                                        yShuangxian1.Add(0);
                                                        List<double> x1 = new List<double>(), xshuiping1 = new List<double>(), y1 = new List<double>(), yshuiping1 = new List<double>();
                                                        // The first family starts at step 1 and stops at the
                                                        // first zero pressure.
                                                        for (int yangbenIndex = 1; yangbenIndex < tuyang.Yalis.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            // Only steps at or before the last zero entry of
                                                            // Bianxingliangs are used; later steps are skipped
                                                            // with continue. The index is recomputed each pass,
                                                            // and with no zero entry at all it is −1, which
                                                            // skips every step.
                                                            var danxianbiaoji = tuyang.Bianxingliangs.ToList().FindLastIndex(p1 => p1 == 0); //控制单线截止
                                                            if (yangbenIndex > danxianbiaoji)
                                                            {
                                                                continue;
                                                            }
                                                            xShuangxian.Add(tuyang.Yalis[yangbenIndex]);
                                                            yShuangxian.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                            if (xshuiping1.Count > 0)
                                                            {
                                                                xshuiping1.Add(tuyang.Yalis[yangbenIndex]);
                                                                yshuiping1.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                            }
                                                            else
                                                            {
                                                                // Step 1 counts as the first step here, so it goes
                                                                // to shuishang1 even when its pressure equals step
                                                                // 0's.
                                                                if (yangbenIndex == 1 || tuyang.Yalis[yangbenIndex] != tuyang.Yalis[yangbenIndex - 1])
                                                                {
                                                                    xShuangxian1.Add(tuyang.Yalis[yangbenIndex]);
                                                                    yShuangxian1.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                }
                                                                else
                                                                {
                                                                    // The first repeat contributes the previous and
                                                                    // current steps to shuishang2 and starts shuishang3.
                                                                    x1.Add(tuyang.Yalis[yangbenIndex - 1]);
                                                                    y1.Add(tuyang.Bianxingliangs[yangbenIndex - 1]);
                                                                    x1.Add(tuyang.Yalis[yangbenIndex]);
                                                                    y1.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                    xshuiping1.Add(tuyang.Yalis[yangbenIndex]);
                                                                    yshuiping1.Add(tuyang.Bianxingliangs[yangbenIndex]);
                                                                }
                                                            }
                                                        }
                                                        // Only the shuishang full list goes into curveDatas,
                                                        // and only the shuixia full list into curveDatasT90.
                                                        // Each list still gains one entry for this chart,
                                                        // and the Spire pass takes the larger maximum of the
                                                        // two families.
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xShuangxian, yShuangxian));
                                                        var seriesxs = DataSources.FromArray(xShuangxian1.ToArray());
                                                        var seriesxs1 = DataSources.FromArray(yShuangxian1.ToArray());
                                                        data5.AddSeries(seriesxs, seriesxs1).SetTitle("shuishang1");
                                                        // shuishang2 always has two points once a repeat was
                                                        // seen, since points are added in pairs. shuishang3
                                                        // is added only with at least two points.
                                                        if (x1.Count > 1)
                                                        {
                                                            var seriesxs2 = DataSources.FromArray(x1.ToArray());
                                                            var seriesxs3 = DataSources.FromArray(y1.ToArray());
                                                            data5.AddSeries(seriesxs2, seriesxs3).SetTitle("shuishang2");
                                                            if (xshuiping1.Count > 1)
                                                            {
                                                                var seriesxs4 = DataSources.FromArray(xshuiping1.ToArray());
                                                                var seriesxs5 = DataSources.FromArray(yshuiping1.ToArray());
                                                                data5.AddSeries(seriesxs4, seriesxs5).SetTitle("shuishang3");
                                                            }
                                                        }
                                                        // The second family restarts from (0, 0) in its own
                                                        // lists.
                                                        List<double> xShuangxian2 = new List<double>();
                                                        xShuangxian2.Add(0);
                                                        List<double> yShuangxian2 = new List<double>();
                                                        yShuangxian2.Add(0);
                                                        List<double> xShuangxian22 = new List<double>();
                                                        xShuangxian22.Add(0);
                                                        List<double> yShuangxian22 = new List<double>();
                                                        yShuangxian22.Add(0);
                                                        List<double> x2 = new List<double>(), xshuiping2 = new List<double>(), y2 = new List<double>(), yshuiping2 = new List<double>();
                                                        // The second family starts at step 0 and stops at
                                                        // the first zero pressure.
                                                        for (int yangbenIndex = 0; yangbenIndex < tuyang.Yalis.Length; yangbenIndex++)
                                                        {
                                                            if (tuyang.Yalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            // As above, only steps up to the last zero entry of
                                                            // ShuixiaBianxingliangs are used.
                                                            var danxianbiaoji = tuyang.ShuixiaBianxingliangs.ToList().FindLastIndex(p1 => p1 == 0); //控制单线截止
                                                            if (yangbenIndex > danxianbiaoji)
                                                            {
                                                                continue;
                                                            }
                                                            xShuangxian2.Add(tuyang.Yalis[yangbenIndex]);
                                                            yShuangxian2.Add(tuyang.ShuixiaBianxingliangs[yangbenIndex]);
                                                            // Once shuixia3 has started, a later step joins it
                                                            // only when its pressure differs from the step
                                                            // before, so a run of equal pressures after the
                                                            // repeat adds one point.
                                                            if (xshuiping2.Count > 0)
                                                            {
                                                                if (tuyang.Yalis[yangbenIndex] != tuyang.Yalis[yangbenIndex - 1])
                                                                {
                                                                    xshuiping2.Add(tuyang.Yalis[yangbenIndex]);
                                                                    yshuiping2.Add(tuyang.ShuixiaBianxingliangs[yangbenIndex]);
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Step 0, or a step whose pressure differs from the
                                                                // step before, goes to shuixia1 until the first
                                                                // repeat.
                                                                if (yangbenIndex == 0 || tuyang.Yalis[yangbenIndex] != tuyang.Yalis[yangbenIndex - 1])
                                                                {
                                                                    xShuangxian22.Add(tuyang.Yalis[yangbenIndex]);
                                                                    yShuangxian22.Add(tuyang.ShuixiaBianxingliangs[yangbenIndex]);
                                                                }
                                                                else
                                                                {
                                                                    x2.Add(tuyang.Yalis[yangbenIndex - 1]);
                                                                    y2.Add(tuyang.ShuixiaBianxingliangs[yangbenIndex - 1]);
                                                                    x2.Add(tuyang.Yalis[yangbenIndex]);
                                                                    y2.Add(tuyang.ShuixiaBianxingliangs[yangbenIndex]);
                                                                    xshuiping2.Add(tuyang.Yalis[yangbenIndex]);
                                                                    yshuiping2.Add(tuyang.ShuixiaBianxingliangs[yangbenIndex]);
                                                                }
                                                            }
                                                        }
                                                        // This entry keeps curveDatasT90 aligned by chart
                                                        // index with curveDatas.
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xShuangxian2, yShuangxian2));
                                                        var seriesxs6 = DataSources.FromArray(xShuangxian22.ToArray());
                                                        var seriesxs7 = DataSources.FromArray(yShuangxian22.ToArray());
                                                        data5.AddSeries(seriesxs6, seriesxs7).SetTitle("shuixia1");
                                                        // shuixia2 needs at least one pair, and shuixia3
                                                        // needs at least two points before it is added.
                                                        if (x2.Count > 0)
                                                        {
                                                            var seriesxs8 = DataSources.FromArray(x2.ToArray());
                                                            var seriesxs9 = DataSources.FromArray(y2.ToArray());
                                                            data5.AddSeries(seriesxs8, seriesxs9).SetTitle("shuixia2");
                                                            if (xshuiping2.Count > 1)
                                                            {
                                                                var seriesxs10 = DataSources.FromArray(xshuiping2.ToArray());
                                                                var seriesxs11 = DataSources.FromArray(yshuiping2.ToArray());
                                                                data5.AddSeries(seriesxs10, seriesxs11).SetTitle("shuixia3");
                                                            }
                                                        }
                                                        // Both families go to one Plot call, so they share
                                                        // this chart's axes.
                                                        chart5.Plot(data5, bottomAxis5, leftAxis5);
                                                        //生成文本区域
                                                        string[] labels5 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // Corner text parsing again follows the shared
                                                        // scheme.
                                                        var stringRT5 = new StringBuilder();
                                                        var stringRB5 = new StringBuilder();
                                                        var stringLT5 = new StringBuilder();
                                                        var stringLB5 = new StringBuilder();
                                                        StringBuilder appendStringBuilder5 = null;
                                                        foreach (var label in labels5)
                                                        {
                                                            string[] labels55 = label.Split('@');
                                                            string[] menuStrings5 = labels55[1].Split(',');
                                                            switch (labels55[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder5 = stringRT5;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder5 = stringRB5;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder5 = stringLT5;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder5 = stringLB5;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    // A Curve line selects no buffer, so the next text
                                                                    // line needs its own corner code to be printed.
                                                                    appendStringBuilder5 = null;
                                                                    string[] curveSettingStrings5 = labels55[1].Split(':');
                                                                    switch (curveSettingStrings5[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings5[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings5[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings5[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder5 != null)
                                                            {
                                                                if (appendStringBuilder5.Length > 0)
                                                                {
                                                                    appendStringBuilder5.AppendLine();
                                                                }
                                                                string shuchuObjectName5 = menuStrings5[0];
                                                                if (menuStrings5.Length > 1)
                                                                {
                                                                    List<string> outObjecs5 = new List<string>();
                                                                    List<string> outObjecTitle5 = new List<string>();
                                                                    List<string> outObjecUnit5 = new List<string>();
                                                                    for (int menuIndex5 = 1; menuIndex5 < menuStrings5.Length; menuIndex5++)
                                                                    {
                                                                        string objecTitle5 = "";
                                                                        string objecUnit5 = "";
                                                                        string[] outObjecStrings5 = menuStrings5[menuIndex5].Split('$');
                                                                        string outObjec5 = outObjecStrings5[0];
                                                                        if (outObjecStrings5.Length > 1)
                                                                        {
                                                                            objecTitle5 = outObjecStrings5[1];
                                                                        }
                                                                        if (outObjecStrings5.Length > 2)
                                                                        {
                                                                            objecUnit5 = outObjecStrings5[2];
                                                                        }
                                                                        outObjecs5.Add(outObjec5);
                                                                        outObjecTitle5.Add(objecTitle5);
                                                                        outObjecUnit5.Add(objecUnit5);
                                                                    }
                                                                    appendStringBuilder5.Append(GetItemDataString(tuyang, shuchuObjectName5, outObjecs5, outObjecTitle5, outObjecUnit5));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder5.Append(shuchuObjectName5);
                                                                }
                                                            }
                                                        }
                                                        // Non-null here means some corner has text; one box
                                                        // is then created per non-empty corner.
                                                        XSSFRichTextString richTextString5 = null;
                                                        if (stringRT5.Length > 0)
                                                        {
                                                            stringRT5.AppendLine();
                                                            stringRT5.Append("RT");
                                                            richTextString5 = new XSSFRichTextString(stringRT5.ToString());
                                                        }
                                                        if (stringRB5.Length > 0)
                                                        {
                                                            stringRB5.AppendLine();
                                                            stringRB5.Append("RB");
                                                            richTextString5 = new XSSFRichTextString(stringRB5.ToString());
                                                        }
                                                        if (stringLT5.Length > 0)
                                                        {
                                                            stringLT5.AppendLine();
                                                            stringLT5.Append("LT");
                                                            richTextString5 = new XSSFRichTextString(stringLT5.ToString());
                                                        }
                                                        if (stringLB5.Length > 0)
                                                        {
                                                            stringLB5.AppendLine();
                                                            stringLB5.Append("LB");
                                                            richTextString5 = new XSSFRichTextString(stringLB5.ToString());
                                                        }
                                                        if (richTextString5 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT5, stringRB5, stringLT5, stringLB5 })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                XSSFSimpleShape shape5 = patriarch5.CreateSimpleShape(anchor5);
                                                                shape5.ShapeType = 5;
                                                                shape5.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // The two-family chart is recorded with one entry in
                                                        // each curve list.
                                                        hasCurve = true;
                                                        break;
                                                    case "CurveShixianXishu":
                                                        XSSFDrawing patriarch6 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        XSSFClientAnchor anchor6 = GetMergedCellAnchor(dataSheetTemplate, patriarch6, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart6 = patriarch6.CreateChart(anchor6) as XSSFChart;
                                                        // The δs～p chart uses a plain bottom axis, and a
                                                        // left axis that crosses it automatically at zero.
                                                        chart6.SetTitle("δs～p关系曲线");
                                                        IScatterChartData<double, double> data6 = chart6.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        IValueAxis bottomAxis6 = chart6.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis6.IsVisible = true;
                                                        IValueAxis leftAxis6 = chart6.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        leftAxis6.Crosses = AxisCrosses.AutoZero;
                                                        leftAxis6.IsVisible = true;
                                                        List<double> xSLPXs = new List<double>();
                                                        xSLPXs.Add(0);
                                                        List<double> ySLPXs = new List<double>();
                                                        ySLPXs.Add(0);
                                                        // Pressures are de-duplicated first, and the k-th
                                                        // distinct pressure is paired with ShixianXishus[k].
                                                        // Yalis {50, 100, 100, 200, 0} gives four distinct
                                                        // values, so at most three points follow the (0, 0)
                                                        // start.
                                                        var distinctYalis = tuyang.Yalis.ToList().Distinct().ToList();
                                                        for (int yangbenIndex = 0; yangbenIndex < distinctYalis.Count; yangbenIndex++)
                                                        {
                                                            // The walk stops at the first distinct pressure
                                                            // equal to 0.
                                                            if (distinctYalis[yangbenIndex] == 0)
                                                            {
                                                                break;
                                                            }
                                                            // A pair with a non-positive ShixianXishus entry is
                                                            // left out, and the remaining points stay in order.
                                                            if (tuyang.ShixianXishus[yangbenIndex] > 0)
                                                            {
                                                                xSLPXs.Add(distinctYalis[yangbenIndex]);
                                                                ySLPXs.Add(tuyang.ShixianXishus[yangbenIndex]);
                                                            }
                                                        }
                                                        // The same list feeds both curve lists, and its
                                                        // series title δsp keys the Spire axis settings.
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xSLPXs, ySLPXs));
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xSLPXs, ySLPXs));
                                                        var seriesLPXSX = DataSources.FromArray(xSLPXs.ToArray());
                                                        var seriesLPXSY = DataSources.FromArray(ySLPXs.ToArray());
                                                        data6.AddSeries(seriesLPXSX, seriesLPXSY).SetTitle("δsp");
                                                        chart6.Plot(data6, bottomAxis6, leftAxis6);
                                                        //生成文本区域
                                                        string[] labels6 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // Corner text parsing follows the shared scheme for
                                                        // this chart.
                                                        var stringRT6 = new StringBuilder();
                                                        var stringRB6 = new StringBuilder();
                                                        var stringLT6 = new StringBuilder();
                                                        var stringLB6 = new StringBuilder();
                                                        StringBuilder appendStringBuilder6 = null;
                                                        foreach (var label in labels6)
                                                        {
                                                            string[] labels66 = label.Split('@');
                                                            string[] menuStrings6 = labels66[1].Split(',');
                                                            switch (labels66[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder6 = stringRT6;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder6 = stringRB6;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder6 = stringLT6;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder6 = stringLB6;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    // Here too, a Curve line changes only the shared
                                                                    // flags.
                                                                    appendStringBuilder6 = null;
                                                                    string[] curveSettingStrings6 = labels66[1].Split(':');
                                                                    switch (curveSettingStrings6[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings6[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings6[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings6[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder6 != null)
                                                            {
                                                                if (appendStringBuilder6.Length > 0)
                                                                {
                                                                    appendStringBuilder6.AppendLine();
                                                                }
                                                                string shuchuObjectName6 = menuStrings6[0];
                                                                if (menuStrings6.Length > 1)
                                                                {
                                                                    List<string> outObjecs6 = new List<string>();
                                                                    List<string> outObjecTitle6 = new List<string>();
                                                                    List<string> outObjecUnit6 = new List<string>();
                                                                    for (int menuIndex6 = 1; menuIndex6 < menuStrings6.Length; menuIndex6++)
                                                                    {
                                                                        string objecTitle6 = "";
                                                                        string objecUnit6 = "";
                                                                        string[] outObjecStrings6 = menuStrings6[menuIndex6].Split('$');
                                                                        string outObjec6 = outObjecStrings6[0];
                                                                        if (outObjecStrings6.Length > 1)
                                                                        {
                                                                            objecTitle6 = outObjecStrings6[1];
                                                                        }
                                                                        if (outObjecStrings6.Length > 2)
                                                                        {
                                                                            objecUnit6 = outObjecStrings6[2];
                                                                        }
                                                                        outObjecs6.Add(outObjec6);
                                                                        outObjecTitle6.Add(objecTitle6);
                                                                        outObjecUnit6.Add(objecUnit6);
                                                                    }
                                                                    appendStringBuilder6.Append(GetItemDataString(tuyang, shuchuObjectName6, outObjecs6, outObjecTitle6, outObjecUnit6));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder6.Append(shuchuObjectName6);
                                                                }
                                                            }
                                                        }
                                                        // As with the other charts, only this variable's
                                                        // non-null state is used.
                                                        XSSFRichTextString richTextString6 = null;
                                                        if (stringRT6.Length > 0)
                                                        {
                                                            stringRT6.AppendLine();
                                                            stringRT6.Append("RT");
                                                            richTextString6 = new XSSFRichTextString(stringRT6.ToString());
                                                        }
                                                        if (stringRB6.Length > 0)
                                                        {
                                                            stringRB6.AppendLine();
                                                            stringRB6.Append("RB");
                                                            richTextString6 = new XSSFRichTextString(stringRB6.ToString());
                                                        }
                                                        if (stringLT6.Length > 0)
                                                        {
                                                            stringLT6.AppendLine();
                                                            stringLT6.Append("LT");
                                                            richTextString6 = new XSSFRichTextString(stringLT6.ToString());
                                                        }
                                                        if (stringLB6.Length > 0)
                                                        {
                                                            stringLB6.AppendLine();
                                                            stringLB6.Append("LB");
                                                            richTextString6 = new XSSFRichTextString(stringLB6.ToString());
                                                        }
                                                        if (richTextString6 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT6, stringRB6, stringLT6, stringLB6 })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                XSSFSimpleShape shape6 = patriarch6.CreateSimpleShape(anchor6);
                                                                shape6.ShapeType = 5;
                                                                shape6.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // The δs～p chart counts toward hasCurve like the
                                                        // others.
                                                        hasCurve = true;
                                                        break;
                                                    case "CurveT90":
                                                        //生成曲线
                                                        var itsT90Line1 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n').FirstOrDefault(p1 => p1.StartsWith("Curve"));
                                                        // The pressure pair comes from the first option line
                                                        // starting with Curve, read as Curve@p1,p2. Without
                                                        // such a line, or when no consecutive Yalis pair
                                                        // matches, the case breaks before any chart is made,
                                                        // so nothing is added to the curve lists and
                                                        // hasCurve is unchanged.
                                                        List<float> softT90 = new List<float>();
                                                        if (string.IsNullOrEmpty(itsT90Line1))
                                                        {
                                                            break;
                                                        }
                                                        var softT90Menus1 = itsT90Line1.Split('@')[1].Split(',');
                                                        // A 0 is prefixed before parsing, so an empty part
                                                        // reads as 0.
                                                        var softT90Yalis1 = Convert.ToSingle("0" + softT90Menus1[0]);
                                                        var softT90Yalis2 = Convert.ToSingle("0" + softT90Menus1[1]);
                                                        // The step used is k + 1 for the first consecutive
                                                        // Yalis pair equal to the two pressures, as in the
                                                        // T90Bianxingliangs column.
                                                        int t90yaliIndex = -1;
                                                        for (int k = 0; k < tuyang.Yalis.Length - 1; k++)
                                                        {
                                                            if (tuyang.Yalis[k] == softT90Yalis1 && tuyang.Yalis[k + 1] == softT90Yalis2)
                                                            {
                                                                t90yaliIndex = k + 1;
                                                                break;
                                                            }
                                                        }
                                                        if (t90yaliIndex <= -1)
                                                        {
                                                            break;
                                                        }
                                                        // Row t90yaliIndex of T90Bianxingliangs supplies the
                                                        // readings, indexed in step with Shijian.
                                                        for (int k = 0; k < tuyang.T90Bianxingliangs.GetLength(1); k++)
                                                        {
                                                            softT90.Add(tuyang.T90Bianxingliangs[t90yaliIndex, k]);
                                                        }
                                                        XSSFDrawing patriarch8 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        XSSFClientAnchor anchor8 = GetMergedCellAnchor(dataSheetTemplate, patriarch8, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart8 = patriarch8.CreateChart(anchor8) as XSSFChart;
                                                        chart8.SetTitle("d～√t关系曲线");
                                                        IScatterChartData<double, double> data8 = chart8.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        // The d～√t chart caps its bottom axis at 8, and
                                                        // reverses its left axis so readings grow downward.
                                                        IValueAxis bottomAxis8 = chart8.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis8.Maximum = 8;
                                                        bottomAxis8.Crosses = AxisCrosses.Min;
                                                        bottomAxis8.IsVisible = true;
                                                        IValueAxis leftAxis8 = chart8.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        leftAxis8.Orientation = AxisOrientation.MaxToMin;
                                                        leftAxis8.Crosses = AxisCrosses.AutoZero;
                                                        leftAxis8.IsVisible = true;
                                                        List<double> xSoft8 = new List<double>();
                                                        List<double> ySoft8 = new List<double>();
                                                        // Point 0 is always kept; a later point needs both a
                                                        // positive time and a positive reading. x is
                                                        // sqrt(Shijian / 60), so 240 gives 2.
                                                        for (int k = 0; k < softT90.Count; k++)//只有第一点为0的时候才显示
                                                        {
                                                            if (k == 0 || (tuyang.Shijian[k] > 0 && softT90[k] > 0))
                                                            {
                                                                xSoft8.Add(Math.Sqrt(tuyang.Shijian[k] / 60.0));
                                                                ySoft8.Add(softT90[k]);
                                                            }
                                                        }
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xSoft8, ySoft8));
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xSoft8, ySoft8));
                                                        var seriesSoft8 = DataSources.FromArray(xSoft8.ToArray());
                                                        var seriesSoft10 = DataSources.FromArray(ySoft8.ToArray());
                                                        data8.AddSeries(seriesSoft8, seriesSoft10).SetTitle("t90");
                                                        // maxX8 is the series maximum rounded up to
                                                        // hundredths plus 0.005, so 1.234 gives 1.24 and
                                                        // then 1.245. It is the height where the helper
                                                        // lines end.
                                                        double maxX8 = Math.Ceiling(ySoft8.Max() * 100);
                                                        maxX8 = maxX8 * 0.01;
                                                        maxX8 = maxX8 + 0.005;
                                                        var xielv8 = tuyang.T90Xielv[t90yaliIndex];
                                                        var jieju8 = tuyang.T90Jieju[t90yaliIndex];
                                                        // With positive T90Xielv and T90Jieju for this step,
                                                        // t90fuzhu1 runs from (0, intercept) to where y =
                                                        // intercept + slope × x reaches maxX8, at x = (maxX8
                                                        // − intercept) / slope. t90fuzhu2 ends at 1.15 times
                                                        // that x; intercept 0.2, slope 0.5 and maxX8 1.245
                                                        // give 2.09 and 2.4035.
                                                        if (xielv8 > 0 && jieju8 > 0)
                                                        {
                                                            //画固结系数拐线
                                                            double x18Gouxian8 = 0;
                                                            double y18Gouxian8 = jieju8;
                                                            double x28Gouxian8 = maxX8;
                                                            double y28Gouxian8 = (maxX8 - jieju8) / xielv8;
                                                            // The first list holds the two x values and the
                                                            // second the two y values, whatever the variable
                                                            // names suggest.
                                                            xSoft8 = new List<double>() { x18Gouxian8, y28Gouxian8 };
                                                            ySoft8 = new List<double>() { y18Gouxian8, x28Gouxian8 };
                                                            var seriesSoft18Gouxian8 = DataSources.FromArray(xSoft8.ToArray());
                                                            var seriesSoft28Gouxian = DataSources.FromArray(ySoft8.ToArray());
                                                            data8.AddSeries(seriesSoft18Gouxian8, seriesSoft28Gouxian).SetTitle("t90fuzhu1");
                                                            // The y series of t90fuzhu1 is reused, so both
                                                            // helpers share their heights and differ only in end
                                                            // x.
                                                            xSoft8 = new List<double>() { x18Gouxian8, 1.15 * y28Gouxian8 };
                                                            seriesSoft18Gouxian8 = DataSources.FromArray(xSoft8.ToArray());
                                                            data8.AddSeries(seriesSoft18Gouxian8, seriesSoft28Gouxian).SetTitle("t90fuzhu2");
                                                        }
                                                        // The data series and up to two helpers are plotted
                                                        // together.
                                                        chart8.Plot(data8, bottomAxis8, leftAxis8);
                                                        //生成文本区域
                                                        string[] labels8 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // Corner text parsing is the shared scheme. The
                                                        // Curve@p1,p2 line found above matches no flag key,
                                                        // so it changes no setting.
                                                        var stringRT8 = new StringBuilder();
                                                        var stringRB8 = new StringBuilder();
                                                        var stringLT8 = new StringBuilder();
                                                        var stringLB8 = new StringBuilder();
                                                        StringBuilder appendStringBuilder8 = null;
                                                        foreach (var label in labels8)
                                                        {
                                                            string[] labels88 = label.Split('@');
                                                            string[] menuStrings8 = labels88[1].Split(',');
                                                            switch (labels88[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder8 = stringRT8;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder8 = stringRB8;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder8 = stringLT8;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder8 = stringLB8;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    appendStringBuilder8 = null;
                                                                    string[] curveSettingStrings8 = labels88[1].Split(':');
                                                                    switch (curveSettingStrings8[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings8[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings8[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings8[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder8 != null)
                                                            {
                                                                if (appendStringBuilder8.Length > 0)
                                                                {
                                                                    appendStringBuilder8.AppendLine();
                                                                }
                                                                string shuchuObjectName8 = menuStrings8[0];
                                                                if (menuStrings8.Length > 1)
                                                                {
                                                                    List<string> outObjecs8 = new List<string>();
                                                                    List<string> outObjecTitle8 = new List<string>();
                                                                    List<string> outObjecUnit8 = new List<string>();
                                                                    for (int menuIndex8 = 1; menuIndex8 < menuStrings8.Length; menuIndex8++)
                                                                    {
                                                                        string objecTitle8 = "";
                                                                        string objecUnit8 = "";
                                                                        string[] outObjecStrings8 = menuStrings8[menuIndex8].Split('$');
                                                                        string outObjec8 = outObjecStrings8[0];
                                                                        if (outObjecStrings8.Length > 1)
                                                                        {
                                                                            objecTitle8 = outObjecStrings8[1];
                                                                        }
                                                                        if (outObjecStrings8.Length > 2)
                                                                        {
                                                                            objecUnit8 = outObjecStrings8[2];
                                                                        }
                                                                        outObjecs8.Add(outObjec8);
                                                                        outObjecTitle8.Add(objecTitle8);
                                                                        outObjecUnit8.Add(objecUnit8);
                                                                    }
                                                                    appendStringBuilder8.Append(GetItemDataString(tuyang, shuchuObjectName8, outObjecs8, outObjecTitle8, outObjecUnit8));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder8.Append(shuchuObjectName8);
                                                                }
                                                            }
                                                        }
                                                        XSSFRichTextString richTextString8 = null;
                                                        if (stringRT8.Length > 0)
                                                        {
                                                            stringRT8.AppendLine();
                                                            stringRT8.Append("RT");
                                                            richTextString8 = new XSSFRichTextString(stringRT8.ToString());
                                                        }
                                                        if (stringRB8.Length > 0)
                                                        {
                                                            stringRB8.AppendLine();
                                                            stringRB8.Append("RB");
                                                            richTextString8 = new XSSFRichTextString(stringRB8.ToString());
                                                        }
                                                        if (stringLT8.Length > 0)
                                                        {
                                                            stringLT8.AppendLine();
                                                            stringLT8.Append("LT");
                                                            richTextString8 = new XSSFRichTextString(stringLT8.ToString());
                                                        }
                                                        if (stringLB8.Length > 0)
                                                        {
                                                            stringLB8.AppendLine();
                                                            stringLB8.Append("LB");
                                                            richTextString8 = new XSSFRichTextString(stringLB8.ToString());
                                                        }
                                                        if (richTextString8 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT8, stringRB8, stringLT8, stringLB8 })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                XSSFSimpleShape shape8 = patriarch8.CreateSimpleShape(anchor8);
                                                                shape8.ShapeType = 5;
                                                                shape8.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // hasCurve is set only when this chart was actually
                                                        // created.
                                                        hasCurve = true;
                                                        break;
                                                    case "CurveT50":
                                                        //生成曲线
                                                        var itsT50Line1 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n').FirstOrDefault(p1 => p1.StartsWith("Curve"));
                                                        // Pressure matching and the early exits work as in
                                                        // the T90 chart, and the readings come from the same
                                                        // T90Bianxingliangs row.
                                                        List<float> softT50 = new List<float>();
                                                        if (string.IsNullOrEmpty(itsT50Line1))
                                                        {
                                                            break;
                                                        }
                                                        var softT50Menus1 = itsT50Line1.Split('@')[1].Split(',');
                                                        var softT50Yalis1 = Convert.ToSingle("0" + softT50Menus1[0]);
                                                        var softT50Yalis2 = Convert.ToSingle("0" + softT50Menus1[1]);
                                                        int t50yaliIndex = -1;
                                                        for (int k = 0; k < tuyang.Yalis.Length - 1; k++)
                                                        {
                                                            if (tuyang.Yalis[k] == softT50Yalis1 && tuyang.Yalis[k + 1] == softT50Yalis2)
                                                            {
                                                                t50yaliIndex = k + 1;
                                                                break;
                                                            }
                                                        }
                                                        if (t50yaliIndex <= -1)
                                                        {
                                                            break;
                                                        }
                                                        for (int k = 0; k < tuyang.T90Bianxingliangs.GetLength(1); k++)
                                                        {
                                                            softT50.Add(tuyang.T90Bianxingliangs[t50yaliIndex, k]);
                                                        }
                                                        XSSFDrawing patriarch9 = dataSheetTemplate.CreateDrawingPatriarch() as XSSFDrawing;
                                                        XSSFClientAnchor anchor9 = GetMergedCellAnchor(dataSheetTemplate, patriarch9, itsCell) as XSSFClientAnchor;
                                                        XSSFChart chart9 = patriarch9.CreateChart(anchor9) as XSSFChart;
                                                        chart9.SetTitle("t50关系曲线");
                                                        IScatterChartData<double, double> data9 = chart9.ChartDataFactory.CreateScatterChartData<double, double>();
                                                        // Maximum is first set to 8 and then replaced by
                                                        // 2000, so the bottom axis ends up base 10 from 0.1
                                                        // to 2000.
                                                        IValueAxis bottomAxis9 = chart9.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                        bottomAxis9.Maximum = 8;
                                                        bottomAxis9.Crosses = AxisCrosses.Min;
                                                        bottomAxis9.IsVisible = true;
                                                        bottomAxis9.LogBase = 10;
                                                        bottomAxis9.Maximum = 2000;
                                                        bottomAxis9.Minimum = 0.1;
                                                        // The left axis is reversed and crosses the bottom
                                                        // axis at its maximum.
                                                        IValueAxis leftAxis9 = chart9.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                        leftAxis9.Orientation = AxisOrientation.MaxToMin;
                                                        leftAxis9.Crosses = AxisCrosses.Max;
                                                        leftAxis9.IsVisible = true;
                                                        List<double> xSoft9 = new List<double>();
                                                        List<double> ySoft9 = new List<double>();
                                                        // Points start at index 1 and need a positive time
                                                        // and reading, with x = Shijian / 60. At least one
                                                        // point is needed, because Max and Min of the
                                                        // readings are taken next and throw on an empty
                                                        // list.
                                                        for (int k = 1; k < softT50.Count; k++)
                                                        {
                                                            if (tuyang.Shijian[k] > 0 && softT50[k] > 0)
                                                            {
                                                                xSoft9.Add(tuyang.Shijian[k] / 60.0);
                                                                ySoft9.Add(softT50[k]);
                                                            }
                                                        }
                                                        curveDatas.Add(new Tuple<List<double>, List<double>>(xSoft9, ySoft9));
                                                        curveDatasT90.Add(new Tuple<List<double>, List<double>>(xSoft9, ySoft9));
                                                        var seriesSoft91 = DataSources.FromArray(xSoft9.ToArray());
                                                        var seriesSoft92 = DataSources.FromArray(ySoft9.ToArray());
                                                        data9.AddSeries(seriesSoft91, seriesSoft92).SetTitle("t50");
                                                        // maxX9 rounds the series maximum as maxX8 does: up
                                                        // to hundredths, plus 0.005.
                                                        double maxX9 = Math.Ceiling(ySoft9.Max() * 100);
                                                        maxX9 = maxX9 * 0.01;
                                                        maxX9 = maxX9 + 0.005;
                                                        var xielv9 = tuyang.T50Xielv1[t50yaliIndex];
                                                        var jieju9 = tuyang.T50Jieju1[t50yaliIndex];
                                                        // When T50Xielv1 or T50Jieju1 is positive, t50fuzhu1
                                                        // inverts y = slope × log10(x) + intercept at the
                                                        // data minimum and at maxX9, so it spans from the
                                                        // lowest reading to the top.
                                                        if (xielv9 > 0 || jieju9 > 0)
                                                        {
                                                            //画固结系数拐线
                                                            double x18Gouxian9 = Math.Pow(10, (ySoft9.Min() - jieju9) / xielv9);
                                                            double y18Gouxian9 = Math.Pow(10, (maxX9 - jieju9) / xielv9);
                                                            xSoft9 = new List<double>() { x18Gouxian9, y18Gouxian9 };
                                                            // ySoft9.Min() still reads the data list here,
                                                            // because the initializer is evaluated before ySoft9
                                                            // is replaced.
                                                            ySoft9 = new List<double>() { ySoft9.Min(), maxX9 };
                                                            seriesSoft91 = DataSources.FromArray(xSoft9.ToArray());
                                                            seriesSoft92 = DataSources.FromArray(ySoft9.ToArray());
                                                            data9.AddSeries(seriesSoft91, seriesSoft92).SetTitle("t50fuzhu1");
                                                        }
                                                        var xielv92 = tuyang.T50Xielv2[t50yaliIndex];
                                                        var jieju92 = tuyang.T50Jieju2[t50yaliIndex];
                                                        if (xielv92 > 0 || jieju92 > 0)
                                                        {
                                                            // t50fuzhu2 is a segment of the second fitted line,
                                                            // symmetric in height about D100. Its ends sit at
                                                            // maxX9 and 2 × D100 − maxX9, so D100 1.0 and maxX9
                                                            // 1.245 give 0.755, with both x values found by
                                                            // inverting that line.
                                                            var tds = tuyang.D100[t50yaliIndex];
                                                            var yW12 = maxX9;
                                                            var xW12 = Math.Pow(10, (yW12 - jieju92) / xielv92);
                                                            var yW22 = tds * 2 - yW12;
                                                            var xW22 = Math.Pow(10, (yW22 - jieju92) / xielv92);
                                                            xSoft9 = new List<double>() { xW22, xW12 };
                                                            ySoft9 = new List<double>() { yW22, yW12 };
                                                            seriesSoft91 = DataSources.FromArray(xSoft9.ToArray());
                                                            seriesSoft92 = DataSources.FromArray(ySoft9.ToArray());
                                                            data9.AddSeries(seriesSoft91, seriesSoft92).SetTitle("t50fuzhu2");
                                                        }
                                                        // A single point marks Ds at the axis minimum, which
                                                        // is 0.1 here and never 0. The points (T50, D50) and
                                                        // (T100, D100) follow when those times are non-zero,
                                                        // and the Spire pass labels them ds, d50 and d100.
                                                        if (bottomAxis9.Minimum != 0)
                                                        {
                                                            xSoft9 = new List<double>() { bottomAxis9.Minimum };
                                                            seriesSoft91 = DataSources.FromArray(xSoft9.ToArray());
                                                            ySoft9 = new List<double>() { tuyang.Ds[t50yaliIndex] };
                                                            seriesSoft92 = DataSources.FromArray(ySoft9.ToArray());
                                                            data9.AddSeries(seriesSoft91, seriesSoft92).SetTitle("t50ds");
                                                        }
                                                        if (tuyang.T50[t50yaliIndex] != 0)
                                                        {
                                                            xSoft9 = new List<double>() { tuyang.T50[t50yaliIndex] };
                                                            seriesSoft91 = DataSources.FromArray(xSoft9.ToArray());
                                                            ySoft9 = new List<double>() { tuyang.D50[t50yaliIndex] };
                                                            seriesSoft92 = DataSources.FromArray(ySoft9.ToArray());
                                                            data9.AddSeries(seriesSoft91, seriesSoft92).SetTitle("t50d50");
                                                        }
                                                        if (tuyang.T100[t50yaliIndex] != 0)
                                                        {
                                                            xSoft9 = new List<double>() { tuyang.T100[t50yaliIndex] };
                                                            seriesSoft91 = DataSources.FromArray(xSoft9.ToArray());
                                                            ySoft9 = new List<double>() { tuyang.D100[t50yaliIndex] };
                                                            seriesSoft92 = DataSources.FromArray(ySoft9.ToArray());
                                                            data9.AddSeries(seriesSoft91, seriesSoft92).SetTitle("t50d100");
                                                        }
                                                        // All t50 series, including the single points, are
                                                        // plotted on the log bottom axis.
                                                        chart9.Plot(data9, bottomAxis9, leftAxis9);
                                                        //生成文本区域
                                                        string[] labels9 = labelFormatDic[lineName][labelCellsDic[lineName].IndexOf(setCell)].Split('\n');
                                                        // Corner text parsing follows the shared scheme; the
                                                        // Curve pressure line again sets no flag.
                                                        var stringRT9 = new StringBuilder();
                                                        var stringRB9 = new StringBuilder();
                                                        var stringLT9 = new StringBuilder();
                                                        var stringLB9 = new StringBuilder();
                                                        StringBuilder appendStringBuilder9 = null;
                                                        foreach (var label in labels9)
                                                        {
                                                            string[] labels99 = label.Split('@');
                                                            string[] menuStrings9 = labels99[1].Split(',');
                                                            switch (labels99[0])
                                                            {
                                                                case "RT":
                                                                    appendStringBuilder9 = stringRT9;
                                                                    break;
                                                                case "RB":
                                                                    appendStringBuilder9 = stringRB9;
                                                                    break;
                                                                case "LT":
                                                                    appendStringBuilder9 = stringLT9;
                                                                    break;
                                                                case "LB":
                                                                    appendStringBuilder9 = stringLB9;
                                                                    break;
                                                                case "Curve": //曲线设置
                                                                    // Curve lines select no buffer, so they never reach
                                                                    // the printed corner text.
                                                                    appendStringBuilder9 = null;
                                                                    string[] curveSettingStrings9 = labels99[1].Split(':');
                                                                    switch (curveSettingStrings9[0])
                                                                    {
                                                                        case "显示标题": //是否显示标题 
                                                                            biaoti = curveSettingStrings9[1] == "1";
                                                                            break;
                                                                        case "角落数据背景透明": //各种文字背景透明
                                                                            alertNav = curveSettingStrings9[1] == "1";
                                                                            break;
                                                                        case "网格线": //网格线
                                                                            lineGridLine = curveSettingStrings9[1] == "1";
                                                                            break;
                                                                    }
                                                                    break;
                                                            }
                                                            //列表数据处理
                                                            if (appendStringBuilder9 != null)
                                                            {
                                                                if (appendStringBuilder9.Length > 0)
                                                                {
                                                                    appendStringBuilder9.AppendLine();
                                                                }
                                                                string shuchuObjectName9 = menuStrings9[0];
                                                                if (menuStrings9.Length > 1)
                                                                {
                                                                    List<string> outObjecs9 = new List<string>();
                                                                    List<string> outObjecTitle9 = new List<string>();
                                                                    List<string> outObjecUnit9 = new List<string>();
                                                                    for (int menuIndex9 = 1; menuIndex9 < menuStrings9.Length; menuIndex9++)
                                                                    {
                                                                        string objecTitle9 = "";
                                                                        string objecUnit9 = "";
                                                                        string[] outObjecStrings9 = menuStrings9[menuIndex9].Split('$');
                                                                        string outObjec9 = outObjecStrings9[0];
                                                                        if (outObjecStrings9.Length > 1)
                                                                        {
                                                                            objecTitle9 = outObjecStrings9[1];
                                                                        }
                                                                        if (outObjecStrings9.Length > 2)
                                                                        {
                                                                            objecUnit9 = outObjecStrings9[2];
                                                                        }
                                                                        outObjecs9.Add(outObjec9);
                                                                        outObjecTitle9.Add(objecTitle9);
                                                                        outObjecUnit9.Add(objecUnit9);
                                                                    }
                                                                    appendStringBuilder9.Append(GetItemDataString(tuyang, shuchuObjectName9, outObjecs9, outObjecTitle9, outObjecUnit9));
                                                                }
                                                                else
                                                                {
                                                                    appendStringBuilder9.Append(shuchuObjectName9);
                                                                }
                                                            }
                                                        }
                                                        // Non-null here means some corner has text, and then
                                                        // one box is made per non-empty corner.
                                                        XSSFRichTextString richTextString9 = null;
                                                        if (stringRT9.Length > 0)
                                                        {
                                                            stringRT9.AppendLine();
                                                            stringRT9.Append("RT");
                                                            richTextString9 = new XSSFRichTextString(stringRT9.ToString());
                                                        }
                                                        if (stringRB9.Length > 0)
                                                        {
                                                            stringRB9.AppendLine();
                                                            stringRB9.Append("RB");
                                                            richTextString9 = new XSSFRichTextString(stringRB9.ToString());
                                                        }
                                                        if (stringLT9.Length > 0)
                                                        {
                                                            stringLT9.AppendLine();
                                                            stringLT9.Append("LT");
                                                            richTextString9 = new XSSFRichTextString(stringLT9.ToString());
                                                        }
                                                        if (stringLB9.Length > 0)
                                                        {
                                                            stringLB9.AppendLine();
                                                            stringLB9.Append("LB");
                                                            richTextString9 = new XSSFRichTextString(stringLB9.ToString());
                                                        }
                                                        if (richTextString9 != null)
                                                        {
                                                            foreach (var cornerSb in new[] { stringRT9, stringRB9, stringLT9, stringLB9 })
                                                            {
                                                                if (cornerSb.Length == 0)
                                                                    continue;
                                                                XSSFSimpleShape shape9 = patriarch9.CreateSimpleShape(anchor9);
                                                                shape9.ShapeType = 5;
                                                                shape9.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                            }
                                                        }
                                                        // This is the last chart kind, and it too marks the
                                                        // file for the Spire pass.
                                                        hasCurve = true;
                                                        break;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    //删除名称
                    var names = templateBook.GetAllNames();
                    // Names are copied to a list before removal, so the workbook's name collection
                    // is not changed while it is enumerated. Afterwards no defined name points at
                    // cleared placeholders or removed sheets.
                    foreach (var name in names.Select(p => p.NameName).ToList())
                    {
                        templateBook.RemoveName(name);
                    }
                    // The 设置 and 标记说明 sheets are both expected to exist. GetSheetIndex gives −1
                    // for a missing sheet, and RemoveSheetAt then throws.
                    templateBook.RemoveSheetAt(templateBook.GetSheetIndex("设置"));
                    templateBook.RemoveSheetAt(templateBook.GetSheetIndex("标记说明"));
                    // The data sheet is made active because the Spire pass opens the saved file
                    // and works only on its ActiveSheet.
                    templateBook.SetActiveSheet(templateBook.GetSheetIndex(dataSheetTemplate.SheetName));
                    //写入数据区
                    FileStream fs = null;
                    // Output goes to a folder named from GongchengBianhao through
                    // CommonTools.GetTargetFileName, under OutExcelGujieDirectory, created if
                    // absent. The path is built by plain concatenation, so OutExcelGujieDirectory
                    // has to end with a separator.
                    string fileName = OutExcelGujieDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(fileName))
                    {
                        Directory.CreateDirectory(fileName);
                    }
                    // An existing file is never overwritten: with X.xlsx and X(1).xlsx present,
                    // the loop picks X(2).xlsx.
                    int fileIndex = 0;
                    string fileName2 = fileName + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    while (File.Exists(fileName2))
                    {
                        fileIndex++;
                        fileName2 = fileName + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + fileIndex + ").xlsx";
                    }
                    fileName = fileName2;
                    ShowProgress("正在生成文件", null, 90);
                    // The file is written, flushed and closed before Spire opens the same path.
                    // When hasCurve is false, this file is the final result.
                    fs = new FileStream(fileName, FileMode.OpenOrCreate);
                    templateBook.Write(fs, true);
                    fs.Flush();
                    fs.Close();
                    ShowProgress("Excel文件已生成", 100, 90);
                    if (hasCurve)
                    {
                        // The Spire pass reports progress from 90 upward: 90–95 for text boxes and
                        // 95–100 for charts.
                        ShowProgress("正在优化曲线", 0, 90);

                        //纠正错误曲线图
                        Spire.Xls.Workbook testBook5 = new Workbook();
                        // Spire reloads the just-written file so the NPOI charts and boxes can be
                        // restyled. Save at the end writes back to this same path.
                        testBook5.LoadFromFile(fileName);
                        Spire.Xls.Worksheet testSheet5 = testBook5.ActiveSheet;
                        Spire.Xls.Core.IFont font = null;
                        // Without a CurveTextFont setting the boxes use 宋体 at 8 pt; otherwise the
                        // template font's name and point size are used.
                        if (curveFont == null)
                        {
                            font = testBook5.CreateFont(new System.Drawing.Font("宋体", 8));
                        }
                        else
                        {
                            font = testBook5.CreateFont(new System.Drawing.Font(curveFont.FontName, Convert.ToSingle(curveFont.FontHeightInPoints)));
                        }

                        // Each shape in RectangleShapes gets the chosen font over its text, and
                        // its size is then set from the measured text.
                        for (int shenIndex = 0; shenIndex < testSheet5.RectangleShapes.Count; shenIndex++)
                        {
                            double p = (shenIndex + 1) * 100.0 / testSheet5.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", p, p * 0.05 + 90);

                            var rangeShape = testSheet5.RectangleShapes[shenIndex];
                            // When the last 角落数据背景透明 setting was anything but 1, boxes get a white
                            // fill and a solid black border. Otherwise their fill and border are
                            // left as created.
                            if (alertNav == false)
                            {
                                rangeShape.Fill.ForeColor = Color.White;
                                rangeShape.Line.DashStyle = ShapeDashLineStyleType.Solid;
                                rangeShape.Line.ForeColor = Color.Black;
                            }
                            // The font is applied, HtmlString is assigned back to itself, and the
                            // font is applied again; the box is then sized from MeasureRichText's
                            // result.
                            rangeShape.RichText.SetFont(0, rangeShape.RichText.Text.Length - 1, font);
                            rangeShape.HtmlString = rangeShape.HtmlString;
                            rangeShape.RichText.SetFont(0, rangeShape.RichText.Text.Length - 1, font);
                            var w = rangeShape.Width;
                            var h = rangeShape.Height;
                            var point = MeasureRichText(rangeShape.RichText);
                            // Box size is a fixed margin plus the measured text scaled by 130/90:
                            // width 22 + X × 130 / 90 and height 10 + Y × 130 / 90. A measured 90
                            // × 45 gives 152 × 75.
                            int ww = Convert.ToInt32(22 + point.X * 130.0 / 90);
                            rangeShape.Width = ww;
                            int hh = Convert.ToInt32(10 + point.Y * 130.0 / 90);
                            rangeShape.Height = hh;
                        }

                        // Charts are taken in sheet order and matched to curveDatas and
                        // curveDatasT90 by index. This relies on both lists holding one entry per
                        // chart, in creation order.
                        for (int chartIndex = 0; chartIndex < testSheet5.Charts.Count; chartIndex++)
                        {
                            double p = (chartIndex + 1) * 100.0 / testSheet5.Charts.Count;
                            ShowProgress("正在优化曲线", p, p * 0.05 + 95);
                            var chart = testSheet5.Charts[chartIndex];
                            var shapes = new List<Spire.Xls.Core.IRectangleShape>();
                            // A box belongs to a chart when its Left and Top equal the chart's,
                            // since both were placed from the same anchor. The match is made
                            // before the chart is shifted below, which would otherwise break it.
                            for (int i = 0; i < testSheet5.RectangleShapes.Count; i++)
                            {
                                if (testSheet5.RectangleShapes[i].Left == chart.Left && testSheet5.RectangleShapes[i].Top == chart.Top)
                                {
                                    shapes.Add(testSheet5.RectangleShapes[i]);
                                }
                            }
                            // When the last 显示标题 setting was not 1, every chart's title is
                            // cleared; otherwise titles use 宋体 at size 18.
                            if (biaoti)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else
                            {
                                chart.ChartTitle = "";
                            }
                            // The chart is shrunk by 3 and moved by 2 in both directions, and its
                            // outer border is made transparent.
                            chart.Width = chart.Width - 3;
                            chart.Height = chart.Height - 3;
                            chart.Top = chart.Top + 2;
                            chart.Left = chart.Left + 2;
                            chart.ChartArea.Border.Color = Color.Transparent;
                            // The axis top is the larger maximum of the two curve lists plus 10%
                            // headroom, rounded up to hundredths; 0.952 gives ceil(104.72) = 105,
                            // so 1.05. The name of series 0 decides which charts receive it.
                            double k1Max = Math.Ceiling(curveDatas[chartIndex].Item2.Max() * 110);
                            double k2Max = Math.Ceiling(curveDatasT90[chartIndex].Item2.Max() * 110);
                            double k90 = k1Max > k2Max ? k1Max : k2Max;
                            k90 = k90 * 0.01;
                            switch (chart.Series[0].Name)
                            {
                                case "elogp":
                                case "ep":
                                    chart.PrimaryValueAxis.MaxValue = k90;
                                    break;
                                case "t90":
                                    // The t90 chart also gets a major unit of 1 on its bottom
                                    // axis.
                                    chart.PrimaryCategoryAxis.MajorUnit = 1;
                                    chart.PrimaryValueAxis.MaxValue = k90;
                                    break;
                                case "t50":
                                case "sp":
                                case "δsp":
                                case "shuishang1":
                                case "danxian1":
                                    chart.PrimaryValueAxis.MaxValue = k90;
                                    break;
                            }
                            // The axis bottom is the minimum rounded down to hundredths and
                            // clamped at 0. For t50 the minimum is first lowered by 10% of the
                            // range, so min 0.80 and max 1.00 give 0.78; the sp chart always
                            // starts at 0.
                            double k1Min = 0;
                            if (chart.Series[0].Name == "t50")
                            {
                                k1Min = Math.Floor((curveDatas[chartIndex].Item2.Min() - (curveDatas[chartIndex].Item2.Max() - curveDatas[chartIndex].Item2.Min()) * 0.1) * 100);
                            }
                            else
                            {
                                k1Min = Math.Floor(curveDatas[chartIndex].Item2.Min() * 100);
                            }
                            k1Min = k1Min * 0.01;
                            if (k1Min < 0)
                            {
                                k1Min = 0;
                            }
                            // Every chart's value axis shows three decimals, overriding the 0.00
                            // format set through NPOI.
                            chart.PrimaryValueAxis.NumberFormat = "0.000";
                            switch (chart.Series[0].Name)
                            {
                                case "ep":
                                case "elogp":
                                case "δsp":
                                case "t90":
                                case "t50":
                                case "shuishang1":
                                case "danxian1":
                                    chart.PrimaryValueAxis.MinValue = k1Min;
                                    break;
                                case "sp":
                                    chart.PrimaryValueAxis.MinValue = 0;
                                    break;
                            }
                            // Series 0, and every series when canDrawYali is set, becomes a
                            // smoothed line with 4-pt circle markers. The rest are construction
                            // lines: solid for the t90/t50 helpers and single points, dashed
                            // otherwise, with no markers.
                            for (int serieIndex = 0; serieIndex < chart.Series.Count; serieIndex++)
                            {
                                if (serieIndex == 0 || canDrawYali)
                                {
                                    chart.Series[serieIndex].SerieType = ExcelChartType.ScatterSmoothedLineMarkers;
                                    chart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerForegroundColor = Color.Black;
                                    chart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.Circle;
                                    chart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerBackgroundColor = Color.Transparent;
                                    chart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                }
                                else
                                {
                                    switch (chart.Series[serieIndex].Name)
                                    {
                                        case "t90fuzhu1":
                                        case "t90fuzhu2":
                                        case "t50fuzhu1":
                                        case "t50fuzhu2":
                                        case "t50ds":
                                        case "t50d50":
                                        case "t50d100":
                                            chart.Series[serieIndex].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                            break;
                                        default:
                                            chart.Series[serieIndex].Format.LineProperties.Pattern = ChartLinePatternType.Dash;
                                            break;
                                    }
                                    // Each construction series gets a data label on its first
                                    // point, with X set to 1200 in X mode and leader lines on.
                                    // Only the three single-point series get label text and a
                                    // side: ds to the right, d50 and d100 to the left.
                                    var labelDC6 = chart.Series[serieIndex].DataPoints[0].DataLabels;
                                    labelDC6.IsXMode = true;
                                    labelDC6.X = 1200;
                                    labelDC6.ShowLeaderLines = true;
                                    labelDC6.HasWedgeCallout = false;
                                    switch (chart.Series[serieIndex].Name)
                                    {
                                        case "t50ds":
                                            labelDC6.Text = "ds";
                                            labelDC6.Position = DataLabelPositionType.Right;
                                            break;
                                        case "t50d50":
                                            labelDC6.Text = "d50";
                                            labelDC6.Position = DataLabelPositionType.Left;
                                            break;
                                        case "t50d100":
                                            labelDC6.Text = "d100";
                                            labelDC6.Position = DataLabelPositionType.Left;
                                            break;
                                    }
                                    // Construction series become plain scatter lines, so they show
                                    // as straight segments between their points.
                                    chart.Series[serieIndex].SerieType = ExcelChartType.ScatterLine;
                                    chart.Series[serieIndex].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.None;
                                }
                                // All series, data or construction, are drawn black at hairline
                                // weight.
                                chart.Series[serieIndex].Format.LineProperties.Color = Color.Black;
                                chart.Series[serieIndex].Format.LineProperties.Weight = ChartLineWeightType.Hairline;
                            }
                            //显示网格线
                            if (lineGridLine)
                            {
                                // With gridlines on (the default), light grey hairline major
                                // gridlines are added on both axes and tick marks are removed. An
                                // axis that reports a log scale also gets minor gridlines.
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryValueAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Hairline;
                                chart.PrimaryValueAxis.HasMajorGridLines = true;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Color = Color.LightGray;
                                chart.PrimaryCategoryAxis.MajorGridLines.LineProperties.Weight = ChartLineWeightType.Hairline;
                                chart.PrimaryCategoryAxis.HasMajorGridLines = true;
                                chart.PrimaryValueAxis.MajorTickMark = TickMarkType.None;
                                chart.PrimaryValueAxis.MinorTickMark = TickMarkType.None;
                                chart.PrimaryCategoryAxis.MajorTickMark = TickMarkType.None;
                                chart.PrimaryCategoryAxis.MinorTickMark = TickMarkType.None;
                                if (chart.PrimaryValueAxis.IsLogScale)
                                {
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryValueAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Hairline;
                                    chart.PrimaryValueAxis.HasMinorGridLines = true;
                                }
                                if (chart.PrimaryCategoryAxis.IsLogScale)
                                {
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Color = Color.LightGray;
                                    chart.PrimaryCategoryAxis.MinorGridLines.LineProperties.Weight = ChartLineWeightType.Hairline;
                                    chart.PrimaryCategoryAxis.HasMinorGridLines = true;
                                }
                            }

                            //调整文字位置
                            foreach (var shape in shapes)
                            {
                                // Each box's corner code is read back from its text by GetEnd2Code
                                // and decides its spot. Left boxes go to chart.Left + 51, right
                                // boxes to the right edge minus the box width and 25; top boxes to
                                // chart.Top + 14, bottom boxes to the bottom edge minus the box
                                // height and 34.
                                string curveLabelType = GetEnd2Code(shape.RichText);
                                int left = 0, top = 0;
                                // For a chart at Left 100 and Width 500, a right-corner box 152
                                // wide gets Left 100 + 500 − 152 − 25 = 423.
                                switch (curveLabelType)
                                {
                                    case "LT":
                                    case "LB":
                                        left = chart.Left + 51;
                                        break;
                                    case "RT":
                                    case "RB":
                                        left = chart.Width + chart.Left - shape.Width - 25;
                                        break;
                                }
                                shape.Left = left;
                                // After Left is set, the requested value is lowered one unit at a
                                // time until the shape reports a Left no greater than the target.
                                // An unknown corner code leaves the target at 0.
                                for (int i = left; shape.Left > left; shape.Left = --i) ;
                                switch (curveLabelType)
                                {
                                    case "LT":
                                    case "RT":
                                        top = chart.Top + 14;
                                        break;
                                    case "RB":
                                    case "LB":
                                        top = chart.Height + chart.Top - shape.Height - 34;
                                        break;
                                }
                                shape.Top = top;
                                // Top is settled the same way, stepping the requested value down
                                // until the reported Top is at or below the target.
                                for (int i = top; shape.Top > top; shape.Top = --i) ;
                            }

                        }

                        // Save writes the styled workbook over the NPOI output at the same path.
                        testBook5.Save();
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    else
                    {
                        // Without charts, the NPOI output is already final, so only the progress
                        // is completed.
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    // The returned path is the de-duplicated file name, holding the styled version
                    // when charts exist.
                    return fileName;
                }
                else
                {
                    // Reached when filtering leaves no record, including when the file held no
                    // records at all.
                    throw new Exception("数据库中没有和模板匹配的数据");
                }
            }
            // Reached only when the txt path or the template path does not exist.
            return null;
        }
    }
}
