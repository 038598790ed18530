/*
 * Reads a binary dat file of one project header plus its sample records, fills an Excel template
 * with them, and saves the result as a paginated workbook, returning the saved path. The header's
 * version picks where the records start and how long each one is. Each record is decoded on its
 * own task and the list is then sorted back into order. Defined names in the template mark which
 * cells receive which field, and the text those cells held serves as a per-cell parameter. The
 * first block of rows on the 数据 sheet is copied once for each extra page before any record is
 * written, and ShowProgress moves overall from 0–40 (loading) to 40–70 (copying rows) to 70–100
 * (writing).
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;
using ExcelPrinter.BLL;
using ExcelPrinter.Model;
using NPOI.XSSF.UserModel;
using NPOI.SS.UserModel;
using ExcelPrinter.Tools;
using System.Threading.Tasks;
using System.ComponentModel.Composition;
using Core;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Returns null when either FileDatPath or FileExcelPath does not exist. Otherwise it
        /// writes a new .xlsx under OutExcelZongbiaoDirectory and returns that file's full path.
        /// Reads FileDatPath, FileExcelPath, OutExcelZongbiaoDirectory and lockObject from the rest
        /// of the class.
        /// </summary>
        private string ToZongbiaoExcel()
        {
            // Turns a project number into something usable as a folder or file name by swapping
            // each reserved path character for its full-width form, so "A/B:1" becomes "A／B：1" and
            // no extra directory level or invalid name is produced.
            Func<string, string> GetTargetFileName = (filename) =>
                {
                    // The two arrays are matched by position, so sources[i] is always replaced by
                    // targets[i]; any pair added must keep both arrays the same length.
                    string[] sources = new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };
                    string[] targets = new string[] { "＼", "／", "：", "＊", "？", "＂", "＜", "＞", "｜" };
                    string result = filename;
                    for (int i = 0; i < sources.Length; i++)
                    {
                        result = result.Replace(sources[i], targets[i]);
                    }
                    return result;
                };
            // Text fields inside the dat file are decoded with this encoding by the ByteToModel
            // readers it is passed to.
            System.Text.Encoding encode = System.Text.Encoding.GetEncoding("GB2312");
            // Both inputs are required; if either is missing nothing is read, no progress is shown
            // and the method falls through to return null.
            if (File.Exists(FileDatPath) && File.Exists(FileExcelPath))
            {
                // The whole dat file is loaded once into a list and shared read-only by every
                // record-parsing task below; the tasks only read from it.
                var fileBytes = File.ReadAllBytes(FileDatPath).ToList();
                var gongchengInfo = ByteToModel.GetZongbiao_Dat_Gongcheng(encode, fileBytes);

                // indexP is the byte offset of the first sample record and dataLength is the size
                // of one record, so record n starts at indexP + n * dataLength. Only version 104
                // moves the start offset.
                int indexP = 22699;
                int dataLength = 0;
                // An unknown version leaves dataLength at 0 here; the record loop below then
                // throws "文件版本错误" on its first pass, which only happens if TuyangZongshu is above
                // zero.
                switch (gongchengInfo.Version)
                {
                    case 100:
                        dataLength = 2074; break;
                    case 101:
                        dataLength = 2303; break;
                    case 102:
                        dataLength = 2965; break;
                    case 103:
                        dataLength = 3701; break;
                    case 104:
                        dataLength = 7086;
                        indexP = 230000;
                        break;
                    default: break;
                }
                ShowProgress("Dat文件加载中...", 0, 0);
                // One task per record; the tasks list is also what the progress loop polls to
                // count finished records.
                List<Task> taskList = new List<Task>();
                // The loop index is handed to StartNew as the state argument rather than captured.
                // A captured for-loop variable is shared by all lambdas and would be read after it
                // had already moved on.
                for (int index = 0; index < gongchengInfo.TuyangZongshu; index++)
                {
                    switch (gongchengInfo.Version)
                    {
                        case 100:
                            taskList.Add(
                            Task.Factory.StartNew
                                ((shunxu) =>
                                {
                                    // Worked example for version 101: record 3 starts at 22699 + 3
                                    // * 2303 = 29608.
                                    int _shunxu = Convert.ToInt32(shunxu);
                                    int dataIndex = indexP + _shunxu * dataLength;
                                    var tuyang_Dat = ByteToModel.GetZongbiao_Dat_Tuyang_v100(encode, fileBytes, dataIndex, _shunxu);
                                    // Dat_Tuyangs is a plain list written from many tasks at once,
                                    // so every Add goes through lockObject. Records arrive in
                                    // completion order, not file order, which is why the list is
                                    // sorted after all tasks finish.
                                    lock (lockObject)
                                    {
                                        gongchengInfo.Dat_Tuyangs.Add(tuyang_Dat);
                                    }
                                }, index)
                            ); break;
                        case 101:
                            taskList.Add(
                            Task.Factory.StartNew
                                ((shunxu) =>
                                {
                                    int _shunxu = Convert.ToInt32(shunxu);
                                    int dataIndex = indexP + _shunxu * dataLength;
                                    var tuyang_Dat = ByteToModel.GetZongbiao_Dat_Tuyang_v101(encode, fileBytes, dataIndex, _shunxu);
                                    lock (lockObject)
                                    {
                                        gongchengInfo.Dat_Tuyangs.Add(tuyang_Dat);
                                    }
                                }, index)
                            ); break;
                        case 102:
                            taskList.Add(
                            Task.Factory.StartNew
                                ((shunxu) =>
                                {
                                    int _shunxu = Convert.ToInt32(shunxu);
                                    int dataIndex = indexP + _shunxu * dataLength;
                                    var tuyang_Dat = ByteToModel.GetZongbiao_Dat_Tuyang_v102(encode, fileBytes, dataIndex, _shunxu);
                                    lock (lockObject)
                                    {
                                        gongchengInfo.Dat_Tuyangs.Add(tuyang_Dat);
                                    }
                                }, index)
                            ); break;
                        case 103:
                            taskList.Add(
                            Task.Factory.StartNew
                                ((shunxu) =>
                                {
                                    int _shunxu = Convert.ToInt32(shunxu);
                                    int dataIndex = indexP + _shunxu * dataLength;
                                    var tuyang_Dat = ByteToModel.GetZongbiao_Dat_Tuyang_v103(encode, fileBytes, dataIndex, _shunxu);
                                    lock (lockObject)
                                    {
                                        gongchengInfo.Dat_Tuyangs.Add(tuyang_Dat);
                                    }
                                }, index)
                            ); break;
                        case 104:
                            taskList.Add(
                            Task.Factory.StartNew
                                ((shunxu) =>
                                {
                                    int _shunxu = Convert.ToInt32(shunxu);
                                    int dataIndex = indexP + _shunxu * dataLength;
                                    var tuyang_Dat = ByteToModel.GetZongbiao_Dat_Tuyang_v104(encode, fileBytes, dataIndex, _shunxu);
                                    lock (lockObject)
                                    {
                                        gongchengInfo.Dat_Tuyangs.Add(tuyang_Dat);
                                    }
                                }, index)
                            ); break;
                        // Raised during scheduling, so any tasks already started for earlier
                        // records keep running while the exception leaves the method.
                        default:
                            throw new Exception("文件版本错误");
                    }
                }
                // This waits until every task has run to completion or faulted. Loading takes
                // 0–40% of the overall progress.
                while (taskList.Exists(s => (s.Status != TaskStatus.RanToCompletion && s.Status != TaskStatus.Faulted)))
                {
                    // Counts finished tasks, faulted ones included, and turns them into a
                    // percentage. With 30 of 120 done this is 25%, overall 25 * 0.4 = 10, and the
                    // counter is zero-padded to the width of the total, giving "030/120".
                    var jindu = taskList.Count(s => s.Status == TaskStatus.Faulted || s.Status == TaskStatus.RanToCompletion);
                    var _jindu = (Convert.ToInt32(Math.Ceiling(jindu * 100.0 / taskList.Count)));
                    ShowProgress("Dat文件加载中..." + jindu.ToString("D" + taskList.Count.ToString().Length) + "/" + taskList.Count, _jindu, _jindu * 0.4);
                }
                // Once the polling loop ends every task is already finished. WaitAll is still
                // needed because it rethrows, as an AggregateException, any exception a faulted
                // task raised; the polling loop does not.
                Task.WaitAll(taskList.ToArray());
                ShowProgress("Dat文件加载中...", 100, 40);
                // Restores file order by ShunxuIndex, the record's position number, because the
                // tasks added records in whatever order they completed.
                gongchengInfo.Dat_Tuyangs.Sort(new StringNumberComparer<Model.Zongbiao.Zongbiao_Dat_Tuyang>(p => p.ShunxuIndex, StringNumberComparer<Model.Zongbiao.Zongbiao_Dat_Tuyang>.DirectionType.ASC));
                ShowProgress("数据模板加载中...", null, 40);
                // The template is read fully into memory, so the template file on disk is never
                // modified; all edits below happen on this in-memory copy.
                var wookbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
                Dictionary<string, List<ICell>> _Names_Cells = new Dictionary<string, List<ICell>>();
                Dictionary<string, List<string>> _Names_Valus = new Dictionary<string, List<string>>();
                Dictionary<string, ICell> _Names_SZ = new Dictionary<string, ICell>();
                // Collects the template's defined names. Names on 数据 record their target cells and
                // each cell's original text; names on 设置 give the page layout numbers. Names
                // scoped to any other sheet are ignored.
                for (int i = 0; i < wookbook.NumberOfNames; i++)
                {
                    var name = wookbook.GetNameAt(i);
                    string namespacename = "数据";
                    // If reading SheetName throws, the default above applies and the name is
                    // treated as a 数据 name.
                    try { namespacename = name.SheetName; }
                    catch { }
                    if (namespacename == "数据" || namespacename == "设置")
                    {
                        var cells = new List<ICell>();
                        var text = new List<string>();
                        // A name may refer to several comma-separated cells; each reference is
                        // resolved to its cell, which must already exist in the template.
                        foreach (var strRef in name.RefersToFormula.Split(','))
                        {
                            var refer = new NPOI.SS.Util.CellReference(strRef);
                            var cell = wookbook.GetSheet(refer.SheetName).GetRow(refer.Row).GetCell(refer.Col);
                            cells.Add(cell);
                            text.Add(cell.ToString());
                            // The text is captured before the cell is blanked, so placeholder text
                            // never reaches the output while still serving as that cell's
                            // parameter (for example "U", "P2" or a pair of limits).
                            if (namespacename == "数据")
                            {
                                cell.SetCellValue("");
                            }
                        }
                        switch (namespacename)
                        {
                            case "数据":
                                // Dictionary.Add throws on a repeated key, so each 数据 name may
                                // appear only once among the names read here.
                                _Names_Cells.Add(name.NameName, cells); _Names_Valus.Add(name.NameName, text);
                                break;
                            case "设置":
                                // Only the first referenced cell of a 设置 name is used, and it must
                                // hold a number because the loop below reads NumericCellValue.
                                _Names_SZ.Add(name.NameName, cells[0]);
                                break;
                            default: break;
                        }
                    }
                }
                // All record rows are written into this sheet, at the column index of each named
                // cell.
                ISheet LjjSheet = wookbook.GetSheet("数据");
                int LineNumberofHeader = 0;//表头行数
                int LineNumberPerPage = 0;//数据行行数
                int LineNumberFooter = 0;//表尾行数
                // A missing setting leaves its count at 0. Unrecognised 设置 names are ignored.
                foreach (var key in _Names_SZ.Keys)
                {
                    var cell = _Names_SZ[key];
                    switch (key)
                    {
                        case "LineNumberofHeader":
                            LineNumberofHeader = Convert.ToInt32(cell.NumericCellValue);
                            break;
                        case "LineNumberPerPage":
                            LineNumberPerPage = Convert.ToInt32(cell.NumericCellValue);
                            break;
                        case "LineNumberFooter":
                            LineNumberFooter = Convert.ToInt32(cell.NumericCellValue);
                            break;
                        default: break;
                    }
                }
                // LineNumber is the height of one printed page block. For example, 3 header rows +
                // 20 data rows + 2 footer rows gives 25.
                int LineNumber = LineNumberofHeader + LineNumberPerPage + LineNumberFooter;
                // Pages are rounded up, so 45 records at 20 per page give 3 pages, the last
                // holding 5 records.
                int PageCount = Convert.ToInt32(Math.Ceiling(gongchengInfo.Dat_Tuyangs.Count * 1.0 / LineNumberPerPage));
                // These project-level values are written into the template rows before pages are
                // copied, so each copied page carries them. The later writing loop skips these
                // keys through its default branch.
                foreach (var key in _Names_Cells.Keys)
                {
                    switch (key)
                    {
                        case "BaocunRiqi":
                            foreach (var cell in _Names_Cells[key]) { cell.SetCellValue(gongchengInfo.BaocunRiqi); }
                            break;
                        case "Danganhao":
                            foreach (var cell in _Names_Cells[key]) { cell.SetCellValue(gongchengInfo.Danganhao); }
                            break;
                        case "GongchengBianhao":
                            foreach (var cell in _Names_Cells[key]) { cell.SetCellValue(gongchengInfo.GongchengBianhao); }
                            break;
                        case "GongchengMingcheng":
                            foreach (var cell in _Names_Cells[key]) { cell.SetCellValue(gongchengInfo.GongchengMingcheng); }
                            break;
                        default: break;
                    }
                }
                // Page 0 is the template block itself, so copying starts at page 1. Rows 0 to
                // LineNumber-1 go to index*LineNumber onward; with LineNumber 25, page 2 occupies
                // rows 50–74.
                for (int index = 1; index < PageCount; index++)
                {
                    for (int line = 0; line < LineNumber; line++)
                    {
                        var jindu = (Convert.ToInt32(Math.Ceiling((index * LineNumber + line) * 100.0 / (PageCount * LineNumber))));
                        ShowProgress("正在创建数据表格,第" + (index + 1).ToString("D" + PageCount.ToString().Length) + "页,共" + PageCount + "页", jindu, jindu * 0.3 + 40);
                        ExcelHelper.CopyRow(wookbook, LjjSheet, line, index * LineNumber + line);
                    }
                    // Merged regions are applied in a second pass, after every row of the page has
                    // been copied.
                    for (int line = 0; line < LineNumber; line++)
                    {
                        ExcelHelper.MergeRowCell(wookbook, LjjSheet, line, index * LineNumber + line);
                    }
                }
                // Keys are processed one name at a time; progress is the share of names done,
                // mapped onto 70–100 overall.
                var allCellList = _Names_Cells.Keys.ToList();
                foreach (var key in allCellList)
                {
                    var jindu = Convert.ToInt32(Math.Ceiling((allCellList.IndexOf(key) + 1) * 100.0 / allCellList.Count));
                    ShowProgress("正在写入数据", jindu, jindu * 0.3 + 70);
                    for (int page = 0; page < PageCount; page++)//行为页码
                    {
                        for (int line = 0; line < LineNumberPerPage; line++)//列为当前页的行号
                        {
                            Console.WriteLine(key + ":" + page + "," + line);
                            int tuyangIndex = page * LineNumberPerPage + line;//当前钻孔序号
                            int LineIndex = LineNumber * page + LineNumberofHeader + line;//当前写入行序号
                            // Once the records run out the rest of this page is skipped. Every
                            // later page has even higher indexes, so it stops at once too.
                            if (tuyangIndex >= gongchengInfo.TuyangZongshu) { break; }
                            foreach (var cell in _Names_Cells[key])
                            {
                                // The original text of the template cell that this output cell was
                                // copied from supplies the per-column parameter for the cases
                                // below.
                                string text = _Names_Valus[key][_Names_Cells[key].IndexOf(cell)];
                                int ColIndex = cell.ColumnIndex;
                                var writeCell = LjjSheet.GetRow(LineIndex).GetCell(ColIndex);
                                var tuyang = gongchengInfo.Dat_Tuyangs[tuyangIndex];
                                switch (key)
                                {
                                    // Sums grain-size percentages between two size limits taken
                                    // from the template cell's text.
                                    case "KefenLijingBaifenHanliang":
                                        var dj = new KefenLijingBaifenHanliangData();
                                        Dictionary<float, float> values = new Dictionary<float, float>();
                                        // Pairs each size standard with this record's percentage
                                        // at the same position. It stops at the first size that is
                                        // not positive or that repeats, so only the leading valid
                                        // run is used.
                                        for (int i = 0; i < gongchengInfo.KefenBiaozhun.Length; i++)
                                        {
                                            if (gongchengInfo.KefenBiaozhun[i] > 0 && !values.ContainsKey(gongchengInfo.KefenBiaozhun[i]))
                                            {
                                                values.Add(gongchengInfo.KefenBiaozhun[i], tuyang.KefenLijingBaifenHanliang[i]);
                                            }
                                            else { break; }
                                        }
                                        // Points are sorted by size ascending, so the range sums
                                        // below work on an ordered curve whatever order the
                                        // standards were stored in.
                                        var points = values.OrderBy(s => s.Key).Select(s => new HKPoint(s.Key, s.Value)).ToList();
                                        // The text is "upper,lower". Prefixing "0" lets an empty
                                        // side parse as 0: ",0.075" gives an upper limit of 0 and
                                        // a lower limit of 0.075, and "2" gives "02" = 2. The text
                                        // must contain a comma, or limits[1] does not exist.
                                        var limits = text.Split(',').Select(s => Convert.ToSingle("0" + s)).ToList();
                                        dj.limitUp = limits[0]; dj.limitDown = limits[1];
                                        // With no lower limit, the cell receives 100 minus the
                                        // percentages at and above the point chosen by
                                        // MatchNoLowerLimit. A result of 0 or less leaves the cell
                                        // blank.
                                        if (dj.limitDown == 0)//填写最小值
                                        {
                                            var point = points.Find(dj.MatchNoLowerLimit);
                                            if (point == null) { continue; }
                                            // For example, points (0.075,10), (0.25,20), (0.5,30),
                                            // (2,40) and a matched point at 0.5 give 100 - (30 +
                                            // 40) = 30.
                                            double result = 100.0 - points.Where(s => s.X >= point.X).Sum(s => s.Y);
                                            if (result > 0)
                                            {
                                                writeCell.SetCellValue(result);
                                            }
                                        }
                                        else
                                        {
                                            // An upper limit of 0 means open-ended and is replaced
                                            // by 10000 before matching.
                                            if (dj.limitUp == 0)
                                            {
                                                dj.limitUp = 10000;
                                            }
                                            // The cell is skipped unless both limits match a point
                                            // and the lower point is strictly below the upper one.
                                            var pointDown = points.Find(dj.MatchLowerLimit);
                                            var pointUp = points.Find(dj.MatchUpperLimit);
                                            if (pointUp == null || pointDown == null || pointDown.X >= pointUp.X)
                                            {
                                                continue;
                                            }
                                            // Half-open range: sizes from pointDown inclusive up
                                            // to pointUp exclusive. With pointDown 0.25 and
                                            // pointUp 2 in the example above, this is 20 + 30 =
                                            // 50.
                                            double result = points.Where(s => s.X >= pointDown.X && s.X < pointUp.X).Sum(s => s.Y);
                                            if (result > 0)
                                            {
                                                writeCell.SetCellValue(result);
                                            }
                                        }
                                        break;
                                    // The stored depth has the form "from-to": text "U" writes the
                                    // part before the dash, "D" the part after it, and any other
                                    // text writes the raw string. "1.5-2.0" gives 1.5 and 2.0.
                                    case "QutuShendu"://取土深度0-x
                                        string[] strs = tuyang.QutuShendu.Split('-');
                                        float fl = 0;
                                        switch (text)
                                        {
                                            case "U":
                                                if (!float.TryParse(strs[0], out fl)) { continue; }
                                                writeCell.SetCellValue(fl);
                                                break;
                                            case "D":
                                                // A depth with no dash has only one part, so a "D"
                                                // cell is left blank rather than indexing past the
                                                // array.
                                                if (strs.Length <= 1 || !float.TryParse(strs[1], out fl)) { continue; }
                                                writeCell.SetCellValue(fl);
                                                break;
                                            default: writeCell.SetCellValue(tuyang.QutuShendu); break;
                                        }
                                        break;
                                    case "YangpinBaozhuang":
                                        // Writes "袋" when either the TuyangBianhao or the
                                        // DizhizuBianhao contains "扰", and "盒" otherwise.
                                        writeCell.SetCellValue(tuyang.TuyangBianhao.Contains("扰") || tuyang.DizhizuBianhao.Contains("扰") ? "袋" : "盒"); break;
                                    // Text "P1" to "P4" selects the 1-based position in
                                    // ZhijianChuiya. Any other text, an index outside 1–4, or a
                                    // value of 0 or less leaves the cell blank.
                                    case "ZhijianChuiya":
                                        if (!text.StartsWith("P"))
                                        {
                                            continue;
                                        }
                                        int ZhijianChuiya_index;
                                        if (!int.TryParse(text.Substring(1), out ZhijianChuiya_index)
                                            || ZhijianChuiya_index <= 0
                                            || ZhijianChuiya_index >= 5
                                            || tuyang.ZhijianChuiya[ZhijianChuiya_index - 1] <= 0)
                                        { continue; }

                                        writeCell.SetCellValue(tuyang.ZhijianChuiya[ZhijianChuiya_index - 1]);
                                        break;
                                    // "P1"–"P4" selects ZhijianFengzhi by position as above.
                                    // Otherwise the text is read as a ZhijianChuiya value, and the
                                    // ZhijianFengzhi at the same position is written.
                                    case "ZhijianFengzhi":
                                        if (text.StartsWith("P"))
                                        {
                                            int ZhijianFengzhi_index;
                                            if (!int.TryParse(text.Substring(1), out ZhijianFengzhi_index)
                                                || ZhijianFengzhi_index <= 0
                                                || ZhijianFengzhi_index >= 5
                                                || tuyang.ZhijianFengzhi[ZhijianFengzhi_index - 1] <= 0)
                                            { continue; }
                                            writeCell.SetCellValue(tuyang.ZhijianFengzhi[ZhijianFengzhi_index - 1]);
                                            break;
                                        }
                                        else
                                        {
                                            float cz = 0;
                                            if (!float.TryParse(text, out cz))
                                            {
                                                continue;
                                            };
                                            // Exact float match: text "100" with ZhijianChuiya
                                            // [50, 100, 200, 300] finds position 1 and writes
                                            // ZhijianFengzhi[1]. If there is no match, or the
                                            // value is 0 or less, the cell stays blank.
                                            var czIndex = tuyang.ZhijianChuiya.ToList().IndexOf(cz);
                                            if (czIndex > -1 && tuyang.ZhijianFengzhi[czIndex] > 0)
                                            {
                                                writeCell.SetCellValue(tuyang.ZhijianFengzhi[czIndex]);
                                            }
                                        }
                                        break;
                                    // Each key in this list must equal a public property name on
                                    // the record type, because the value is fetched by reflection
                                    // using the key as the property name.
                                    case "ZhijianMocajiao":
                                    case "ZhijianNianjuli":
                                    case "YasuoXishu_1":
                                    case "YasuoMoliang_1":
                                    case "YasuoXishu12":
                                    case "YasuoMoliang12":
                                    case "Baohedu":
                                    case "Beizhu":
                                    case "BHMJNJL":
                                    case "BHMJMCJ":
                                    case "BHFFJNJL":
                                    case "BHFFJMCJ":
                                    case "Bizhong":
                                    case "BujunyunXishu":
                                    case "CAV":
                                    case "CES":
                                    case "Chengzaibi":
                                    case "ChuizhiShentouXishu":
                                    case "D15":
                                    case "D30":
                                    case "D60":
                                    case "D70":
                                    case "DaibiaoGaodu":
                                    case "DaibiaoShendu":
                                    case "DanweiChenjiangliang2":
                                    case "DizhizuBianhao":
                                    case "Flag":
                                    case "GanMidu":
                                    case "GanZhongdu":
                                    case "GongdiTuyangMiaoshu":
                                    case "GujieYaliJishu":
                                    case "Hanshuilv":
                                    case "HuangtuTezheng":
                                    case "HTML":
                                    case "HTSXYALI":
                                    case "HTXS":
                                    case "HTZS":
                                    case "HTZYSML":
                                    case "HuitanZhishu":
                                    case "Jishifangfa":
                                    case "K0":
                                    case "KongkouBiaogao":
                                    case "Kongxibi":
                                    case "Kongxibi20":
                                    case "Kongxidu":
                                    case "KongYaXishu":
                                    case "LixinHanshuiDangliang":
                                    case "Midu":
                                    case "Mv":
                                    case "Pingjunlijing":
                                    case "QulvXishu":
                                    case "QuyangDidianLicheng":
                                    case "RenyiYaliShixianXishu":
                                    case "RonglvBianxingXishu":
                                    case "ShiMidu":
                                    case "ShiZhongdu":
                                    case "Suxian":
                                    case "SuxingZhishu":
                                    case "ShuipingShentouXishu":
                                    case "CyrivexNianjuli":
                                    case "CyrivexMocajiao":
                                    case "CyrivexNianjuli1":
                                    case "CyrivexMocajiao1":
                                    case "ShihuaShijian":
                                    case "ShihuaBengjieliang":
                                    case "ShiyangZhuangtai":
                                    case "ShixianQishiYali":
                                    case "CyrivexShiyanFangfa":
                                    case "ShousuoXishu":
                                    case "Suoxian":
                                    case "Shuoming":
                                    case "SHZCL":
                                    case "SHNZL":
                                    case "SCBGJS":
                                    case "CyrivexMocajiaoCD":
                                    case "CyrivexMocajiaoCU":
                                    case "CyrivexMocajiaoCU_":
                                    case "CyrivexMocajiaoUU":
                                    case "CyrivexNianjuliCD":
                                    case "CyrivexNianjuliCU":
                                    case "CyrivexNianjuliCU_":
                                    case "CyrivexNianjuliUU":
                                    case "ShangchuanCishu":
                                    case "Suxian10":
                                    case "Suxian17":
                                    case "SuxingZhishu10":
                                    case "SuxingZhishu17":
                                    case "Tanjinghao":
                                    case "TianranChoudu":
                                    case "TianranPodujiao":
                                    case "TianranPodujiaoShuixia":
                                    case "Tisuolv":
                                    case "TudeFenleiFuhao":
                                    case "TudeYanse":
                                    case "TuyangBianhao":
                                    case "TuyangDingming":
                                    case "TuyangDingming2":
                                    case "TuyangDingming3":
                                    case "TuyangDingming4":
                                    case "WucexianChongsuFengzhi":
                                    case "WucexianKangyaQiangdu":
                                    case "WucexianLingmindu":
                                    case "WucexianYuanzhuangFengzhi":
                                    case "XiangduiMidu":
                                    case "XianqiGujieYali":
                                    case "XiaosanXishu":
                                    case "Xuhao":
                                    case "YasuoMoliang":
                                    case "YasuoXishu":
                                    case "YasuoZhishu":
                                    case "Yexian":
                                    case "YexingZhishu":
                                    case "Yexian10":
                                    case "Yexian17":
                                    case "YexingZhishu10":
                                    case "YexingZhishu17":
                                    case "YewaiDingming":
                                    case "YLJS2":
                                    case "YoujizhiHanliang":
                                    case "YouxiaoLijing":
                                    case "YouzaiPengzhanglv":
                                    case "YPBZ":
                                    case "YasuoQuxian":
                                    case "ZC0":
                                    case "ZCGK":
                                    case "ZCK":
                                    case "ZhijianShiyanFangfa":
                                    case "ZiyouPengzhangli":
                                    case "ZiyouPengzhanglv":
                                    case "ZizhongShixianXishu":
                                    case "ZizhongYali":
                                    case "ZK0":
                                    case "ZOGK":
                                    case "ZOK":
                                    case "ZuankongBianhao":
                                    case "ZuidaGanmidu":
                                    case "ZuidaJixianKongxibi":
                                    case "ZuixiaoJixianKongxibi":
                                    case "ZuiyouHanshuilv":
                                    case "ZhouweiYali":
                                        object value = tuyang.GetType().GetProperty(key).GetValue(tuyang, null);
                                        // Floats are written only when positive, so 0 and negative
                                        // values leave the cell empty. Strings are written as they
                                        // are, and values of any other type are ignored.
                                        switch (value)
                                        {
                                            case float fValue:
                                                if (fValue > 0)
                                                {
                                                    writeCell.SetCellValue(fValue);
                                                }
                                                break;
                                            case string sValue:
                                                writeCell.SetCellValue(sValue);
                                                break;
                                        }
                                        break;
                                    // A 数据 name with no case here, including the project-level
                                    // keys written earlier, leaves its record rows untouched.
                                    default: continue;
                                }

                            }
                        }
                    }
                }

                //移除名称表
                foreach (var name in wookbook.GetAllNames().Select(s => s.NameName).ToList())
                {
                    // Names are collected into a list first, because removing them while
                    // enumerating the workbook's own name collection would change it mid-loop.
                    wookbook.RemoveName(name);
                }
                //移除设置表&标记说明表
                wookbook.RemoveSheetAt(wookbook.GetSheetIndex("设置"));
                // 设置 and 标记说明 are removed by looking up their current index, so both sheets must
                // exist in the template.
                wookbook.RemoveSheetAt(wookbook.GetSheetIndex("标记说明"));

                // Output goes into a folder named after the cleaned project number, created on
                // demand.
                var exportPath = OutExcelZongbiaoDirectory + GetTargetFileName(gongchengInfo.GongchengBianhao) + "\\";
                if (!System.IO.Directory.Exists(exportPath))
                {
                    Directory.CreateDirectory(exportPath);
                }
                //生成路径
                int docIndex = 0;
                string pathfile = exportPath + GetTargetFileName(gongchengInfo.GongchengBianhao) + ".xlsx";
                // An existing file is never overwritten. The name gains "(1)", "(2)" and so on
                // until it is free, so a second export of project "X" becomes "X(1).xlsx".
                while (File.Exists(pathfile))
                {
                    docIndex++;
                    pathfile = exportPath + GetTargetFileName(gongchengInfo.GongchengBianhao) + "(" + docIndex.ToString() + ").xlsx";
                }
                exportPath = pathfile;
                ShowProgress("正在生成文件", null, 100);
                // The chosen path does not exist yet, so OpenOrCreate always creates a new file
                // here. The stream is flushed and closed before the path is returned.
                var fileStream = new FileStream(exportPath, FileMode.OpenOrCreate);
                wookbook.Write(fileStream, true);
                fileStream.Flush();
                fileStream.Close();
                ShowProgress("Excel文件已生成", 100, 100);
                return exportPath;
            }
            // Reached only when one of the two input files is missing.
            return null;
        }
    }
}
