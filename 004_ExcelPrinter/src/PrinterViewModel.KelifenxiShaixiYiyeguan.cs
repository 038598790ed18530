/*
 * Builds a filled Excel report for sieve and pipette particle analysis from three inputs: a binary
 * sample file, a result file and an xlsx template. Sample records are read in parallel tasks,
 * sorted, and paired with their results. The template's defined names locate the data cells, the
 * layout settings and the header fields. The page block on the 数据 sheet is copied once per page
 * and then filled with values, scatter charts and corner text boxes, and the workbook is saved
 * under a unique name. If any chart was drawn, the saved file is reopened with Spire.Xls to size
 * the text boxes, style the charts and place the boxes, then saved again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.ComponentModel.Composition;
using Core;
using System.IO;
using ExcelPrinter.Tools;
using System.Windows;
using System.Windows.Controls;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;
using NPOI.SS.Util;
using NPOI.HSSF.Util;
using ExcelPrinter.BLL;
using System.IO.Compression;
using PM.Metro.Controls;
using System.Threading.Tasks;
using Spire.Xls;
using System.Drawing;
using NPOI.SS.UserModel.Charts;
using ExcelPrinter.Model;
using ExcelPrinter.Model.Kelifenxi;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {

        #region 颗粒分析筛析移液管Excel打印，NPOI库


        /// <summary>
        /// Returns the path of the written xlsx, or null when any of the three input files is
        /// missing. Throws when the sample file holds no records. Progress runs 0–30 for loading,
        /// 30–60 for copying pages, 60–90 for writing data, and 90–100 for the chart pass.
        /// </summary>
        private string ToKelifenxiShaixiYiyeguanExcel()
        {
            //获取文字编码
            Encoding encode = Encoding.GetEncoding("GB2312");
            // All three paths must exist; otherwise nothing is read and the method falls through
            // to return null.
            if (File.Exists(FileDatPath) && File.Exists(FileTxtPath) && File.Exists(FileExcelPath))
            {
                // Set once any curve cell is drawn; only then does the second Spire.Xls pass run
                // after the first save.
                bool hasCurve = false;
                //Dat文件字节数组
                var fileBytes = File.ReadAllBytes(FileDatPath).ToList();
                // The header is read from offset 0 of the sample file; its TuyangZongshu sets how
                // many record tasks start and how many records the wait loop expects.
                var gongcheng = ByteToModel.GetKelifenxi_Dat_Base<Kelifenxi_Dat_Tuyang_ShaixiYiyeguan>(encode, fileBytes, 0);
                // Sample records follow the header at fixed-length strides, so record n starts at
                // 0x01F4 + n * 0x02B7; record 2, for example, begins two strides past the first.
                int indexP = 0x01F4;
                //每一个数据样本写入时，一次性需要多少个数据
                int dataLength = 0x02B7;
                ShowProgress("txt文件加载中...", 0, 0);
                List<Task> taskList = new List<Task>();
                //开启异步线程获取图样数据
                for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                {
                    // The index is passed as the task state rather than captured from the loop, so
                    // each task reads its own value of i and not the loop variable's later value.
                    taskList.Add(Task.Factory.StartNew(delegate(object obj)
                    {
                        int temp = Convert.ToInt32(obj);
                        //ByteList中的索引
                        int p = indexP + temp * dataLength;
                        // The lock covers the whole statement, parsing included, so records are
                        // parsed and added one at a time; Datas fills in completion order, not
                        // index order, which is why it is sorted below.
                        lock (gongcheng)
                            gongcheng.AddTuyangShaixiYiyeguan(ByteToModel.GetKelifenxi_Dat_ShaixiYiyeguan(encode, fileBytes, p, temp));
                    }, i));
                }
                // Polls without pausing until every task has RanToCompletion and Datas holds
                // TuyangZongshu records. A faulted task's AggregateException is rethrown here and
                // ends the method.
                while (taskList.Exists(p => p.Status != TaskStatus.RanToCompletion) || gongcheng.Datas.Count < gongcheng.TuyangZongshu)
                {
                    var faultedTask = taskList.Find(p => p.IsFaulted);
                    if (faultedTask != null) throw faultedTask.Exception;
                    int taskCount = taskList.Count(p => p.Status == TaskStatus.RanToCompletion);
                    // Share of finished tasks, rounded up: 3 of 8 gives 37.5, shown as 38, and the
                    // overall bar gets 38 * 0.3 = 11.4, because loading fills the first 30.
                    int show = Convert.ToInt32(Math.Ceiling(taskCount * 100.0 / taskList.Count));
                    // The counter is zero-padded to the width of the total, so with 120 tasks the
                    // format is D3 and the label reads 007/120.
                    ShowProgress("txt加载中..." + taskCount.ToString("D" + taskList.Count.ToString().Length) + "/" + taskList.Count, show, show * 0.3);
                }
                ShowProgress("txt文件加载中...", 0x064, 30);
                // Restores sample order by ShunxuIndex ascending. Every later index kk addresses
                // Datas in this sorted order.
                gongcheng.Datas.Sort(new StringNumberComparer<Kelifenxi_Dat_Tuyang_ShaixiYiyeguan>(p => p.ShunxuIndex, StringNumberComparer<Kelifenxi_Dat_Tuyang_ShaixiYiyeguan>.DirectionType.ASC));
                ShowProgress("CGO文件加载中...", 0x064, 30);
                //Cgo文件字节数组
                fileBytes = File.ReadAllBytes(FileTxtPath).ToList();
                // The result records come from FileTxtPath, reusing the fileBytes variable; they
                // are kept on gongcheng and matched to each sample below.
                var chengguo = ByteToModel.GetKelifenxi_Cgo(encode, fileBytes);
                gongcheng.Chengguo = chengguo;
                foreach (var data in gongcheng.Datas)
                {
                    // Each sample gets the first result with the same TuyangBianhao, or null when
                    // none matches.
                    data.Chengguo = chengguo.Datas.Find(p => p.TuyangBianhao == data.TuyangBianhao);
                }
                ShowProgress("数据模板加载中...", null, 30);
                //加载Excel数据见模板
                XSSFWorkbook workbook = null;
                // The template is read into memory, so the template file itself is never written;
                // output goes to a new path later.
                workbook = new XSSFWorkbook(new MemoryStream(File.ReadAllBytes(FileExcelPath)));
                //Excel中数据所在区域
                System.Collections.Generic.Dictionary<string, List<ICell>> cellM = new Dictionary<string, List<ICell>>();
                Dictionary<string, List<string>> cellValues = new Dictionary<string, List<string>>();
                Dictionary<string, ICell> cellS = new Dictionary<string, ICell>();
                for (int nn = 0; nn < workbook.NumberOfNames; nn++)
                {
                    var name = workbook.GetNameAt(nn);
                    // A name whose SheetName cannot be read is treated as belonging to the 数据
                    // sheet.
                    string sheetName = "数据";
                    try
                    {
                        sheetName = name.SheetName;
                    }
                    catch 
                    {
                    }
                    if (sheetName == "数据" || sheetName == "设置")
                    {
                        List<ICell> cells = new List<ICell>();
                        List<string> values = new List<string>();
                        // A name may list several cells separated by commas; each part is parsed
                        // as one cell reference on the sheet it names.
                        var items = name.RefersToFormula.Split(new char[] { ',' });
                        foreach (var item in items)
                        {
                            CellReference c = new CellReference(item);
                            var a1 = workbook.GetSheet(c.SheetName).GetRow(c.Row).GetCell(c.Col);
                            cells.Add(a1);
                            values.Add(a1.ToString());
                            // Data cells are cleared after their text is saved, so template
                            // markers never reach the output; settings cells keep their values
                            // because they are read as layout numbers below.
                            if (sheetName == "数据") a1.SetCellValue("");
                        }
                        //将Excel引用汇总成字典“名称-单元格”
                        if (sheetName == "数据")
                        {
                            // Dictionary.Add throws on a repeated key, so each name may appear
                            // only once per sheet.
                            cellM.Add(name.NameName, cells);
                            cellValues.Add(name.NameName, values);
                        }
                        else if (sheetName == "设置")
                        {
                            // Only the first cell of a settings name is used.
                            cellS.Add(name.NameName, cells[0]);
                        }
                    }
                }
               

                XSSFSheet sheetD = (workbook.GetSheet("数据") as XSSFSheet);
                // With no sample records, the else branch throws instead of writing a file.
                if (gongcheng.Datas.Count > 0)
                {
                    //复制工程数据区域中的所有行，直接从左上角开始复制，知道填满所有数据
                    int gongchengRow = 0;
                    // Layout values stay 0 when the 设置 sheet lacks the matching name.
                    int gongchengRowNumber = 0;
                    int oneRowTuyangCount = 0;
                    int caozuoRow = 0;
                    int oneColumAreaTuyangCount = 0;
                    int oneRowAreaTuyangCount = 0;
                    int oneRowAreaGap = 0;
                    IFont dataFont = null;

                    bool showHeng = true;
                    bool showShu = true;
                    bool showBG = true;

                    string direc = "";

                    // Reads the layout: header, data-area and footer row counts, samples across
                    // and down per page, fill direction, column step between areas side by side,
                    // row step between stacked areas, and the font for curve text.
                    foreach (var item in cellS.Keys)
                    {
                        var cell = cellS[item];
                        switch (item)
                        {
                            case "LineNumberHeader": gongchengRow = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataAreaRowNumber": gongchengRowNumber = Convert.ToInt32(cell.NumericCellValue); break;
                            case "LineNumberFooter": caozuoRow = Convert.ToInt32(cell.NumericCellValue); break;
                            // Samples per page is this count times DataNumberOfVertical. With 2
                            // across and 3 down, 25 records need ceil(25 / 6) = 5 pages, each
                            // spanning header plus data plus footer rows.
                            case "DataNumberOfHorizontal": oneRowTuyangCount = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataNumberOfVertical": oneColumAreaTuyangCount = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataPlaceDirection": direc = cell.StringCellValue; break;
                            case "DataSpaceHorizontal": oneRowAreaTuyangCount = Convert.ToInt32(cell.NumericCellValue); break;
                            case "DataSpaceVertical": oneRowAreaGap = Convert.ToInt32(cell.NumericCellValue); break;
                            case "CurveTextFont": dataFont = cell.CellStyle.GetFont(workbook); break;
                        }
                    }

                    //每页记录行数
                    int pageRowCount = gongchengRow + gongchengRowNumber + caozuoRow;
                    //多少页
                    int excelPageCount = Convert.ToInt32(Math.Ceiling(gongcheng.Datas.Count * 1.0 / (oneRowTuyangCount * oneColumAreaTuyangCount)));

                    // Project fields are written into the header and footer rows of the first page
                    // before pages are copied, so every copy carries them.
                    foreach (var item in cellM.Keys)
                    {
                        if (item.Equals("GongchengBianhao") || item.Equals("ShiyanRiqi") || item.Equals("Caozuozhe"))
                        {
                            // The defined name doubles as a property name on gongcheng, read by
                            // reflection; only string and DateTime values are written.
                            var value = gongcheng.GetType().GetProperty(item).GetValue(gongcheng, null);
                            if (value is string)
                            {
                                var strValue = value as string;
                                foreach (var cc in cellM[item])
                                {
                                    // Cells inside the data-area rows are skipped here because
                                    // they belong to individual samples.
                                    if (cc.RowIndex < gongchengRow || cc.RowIndex >= gongchengRow + gongchengRowNumber)
                                        cc.SetCellValue(strValue);
                                }
                            }
                            else if (value is DateTime)
                            {
                                var datetimeValue = (DateTime)value;
                                foreach (var cc in cellM[item])
                                {
                                    if (cc.RowIndex < gongchengRow || cc.RowIndex >= gongchengRow + gongchengRowNumber)
                                        cc.SetCellValue(datetimeValue);
                                }
                            }
                        }
                        else if (item.Equals("Now"))
                        {
                            // The current time fills every Now cell outside the data area.
                            foreach (var cc in cellM[item])
                            {
                                if (cc.RowIndex < gongchengRow || cc.RowIndex >= gongchengRow + gongchengRowNumber)
                                    cc.SetCellValue(DateTime.Now);
                            }
                        }
                    }


                    //建立所有的数据表格
                    for (int i = 1; i < excelPageCount; i++)
                    {
                        //复制 行，将Sheet的第1行[索引从0开始]复制到第2行[索引从0开始]
                        //source：表示需要被复制的行
                        //target:目标行
                        for (int j = 0; j < pageRowCount; j++)
                        {
                            // Page 0 is the template block itself, so copying starts at page 1.
                            // With 4 pages of 40 rows, page i=2 and row j=5 give (80 + 5) * 100 /
                            // 160 = 53.1, shown as 54, and an overall value of 54 * 0.3 + 30 =
                            // 46.2.
                            int show = Convert.ToInt32(Math.Ceiling((i * pageRowCount + j) * 100.0 / (excelPageCount * pageRowCount)));
                            ShowProgress("正在创建数据表格,第" + (i + 1).ToString("D" + excelPageCount.ToString().Length) + "页,共" + excelPageCount + "页", show, show * 0.3 + 30);
                            // Row j of the first page goes to the same offset on page i, so a
                            // template cell's RowIndex plus pageRowCount * i finds its copy.
                            ExcelHelper.CopyRow(workbook, sheetD, j, i * pageRowCount + j);
                        }
                        // Merged regions are copied in a second pass, after every row of the page
                        // exists.
                        for (int j = 0; j < pageRowCount; j++)
                            ExcelHelper.MergeRowCell(workbook, sheetD, j, i * pageRowCount + j);
                    }

                    // Progress here advances once per defined name, in the 60–90 range.
                    List<string> names = cellM.Keys.ToList();
                    List<Kelifenxi_Dat_Tuyang_ShaixiYiyeguan> images = new List<Kelifenxi_Dat_Tuyang_ShaixiYiyeguan>();
                    foreach (var item in names)
                    {
                        //写入数据
                        int show = Convert.ToInt32(Math.Ceiling((names.IndexOf(item) + 1) * 100.0 / (names.Count)));
                        ShowProgress("正在写入数据", show, show * 0.3 + 60);
                        for (int i = 0; i < excelPageCount; i++)
                        {
                            //图样数据
                            for (int j = 0; j < oneRowTuyangCount; j++)
                                for (int k = 0; k < oneColumAreaTuyangCount; k++)
                                {
                                    //多个数据区域绘图方向数据
                                    int kk = i * oneRowTuyangCount * oneColumAreaTuyangCount + j * oneColumAreaTuyangCount + k;
                                    // By default kk fills the areas down each column first; Z
                                    // fills across first. With 2 across and 3 down on page 0, the
                                    // area j=1, k=0 gets kk=3 by default but kk=1 with Z.
                                    if (direc == "Z") kk = i * oneRowTuyangCount * oneColumAreaTuyangCount + k * oneRowTuyangCount + j;
                                    // Slots past the last sample stay empty, since their template
                                    // text was already cleared.
                                    if (kk >= gongcheng.TuyangZongshu) continue;
                                    foreach (var cell in cellM[item])
                                    {
                                        // Only cells inside the data-area rows are filled per
                                        // sample.
                                        if (cell.RowIndex < gongchengRow || cell.RowIndex >= gongchengRow + gongchengRowNumber) continue;
                                        // Only these five names are filled per sample; other
                                        // data-area names stay cleared.
                                        if (item == "Xuhao" || item == "PageNo" || item == "TuyangBianhao" || item == "ShiyanRiqi" || item == "CurveLijingHanliang")
                                        {
                                            var value = cellValues[item][cellM[item].IndexOf(cell)];

                                            // Target position for this sample's copy of the
                                            // template cell. A cell at row 5, column 2, with 40
                                            // rows per page, a row step of 12 and a column step of
                                            // 6, lands for page 1, j=1, k=2 at row 40 + 5 + 24 =
                                            // 69 and column 8.
                                            int row = pageRowCount * i + cell.RowIndex + oneRowAreaGap * k;
                                            int column = cell.ColumnIndex + oneRowAreaTuyangCount * j;
                                            var targetO = sheetD.GetRow(row).GetCell(column);
                                            var tuyang = gongcheng.Datas[kk];

                                            if (item == "Xuhao")
                                            {
                                                // The sequence number is 1-based and runs across all
                                                // pages, not per page.
                                                targetO.SetCellValue(kk + 1);
                                                continue;
                                            }
                                            else if (item == "PageNo")
                                            {
                                                targetO.SetCellValue(i + 1);
                                                continue;
                                            }
                                            if (item == "TuyangBianhao" || item == "ShiyanRiqi")
                                            {
                                                var target = tuyang;
                                                // The record property with the same name is read;
                                                // when there is none, the cell is left empty.
                                                var pro = target.GetType().GetProperty(item);
                                                if (pro == null) continue;
                                                var valueA = pro.GetValue(target, null);
                                                // A float is written only when positive. A zero or
                                                // negative float is not a string either, so the cell
                                                // stays empty.
                                                if (valueA is float)
                                                {
                                                    var floatValue = (float)valueA;
                                                    if (floatValue > 0)
                                                    {
                                                        targetO.SetCellValue(floatValue);
                                                        continue;
                                                    }
                                                }
                                                var strValueA = valueA as string;
                                                if (strValueA == null) continue;
                                                else targetO.SetCellValue(strValueA);
                                                continue;
                                            }
                                            else if (item == "CurveLijingHanliang")
                                            {
                                                // The chart and its corner boxes share this anchor,
                                                // which GetMergedCellAnchor derives from the target
                                                // cell. Their shared position is how the second pass
                                                // pairs boxes with charts.
                                                XSSFDrawing patriarch = (sheetD.CreateDrawingPatriarch() as XSSFDrawing);
                                                XSSFClientAnchor anchor = GetMergedCellAnchor(sheetD, patriarch, targetO) as XSSFClientAnchor;
                                                XSSFChart chart = (XSSFChart)patriarch.CreateChart(anchor);
                                                chart.SetTitle("粒径含量与粒径关系曲线");
                                                var data = chart.ChartDataFactory.CreateScatterChartData<double, double>();
                                                var bottomAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Bottom);
                                                bottomAxis.Crosses = AxisCrosses.AutoZero;
                                                bottomAxis.Orientation = AxisOrientation.MinToMax;
                                                // A base-10 log scale on the x axis; the left axis
                                                // crosses at its maximum.
                                                bottomAxis.LogBase = 10;
                                                bottomAxis.IsVisible = true;
                                                var leftAxis = chart.ChartAxisFactory.CreateValueAxis(AxisPosition.Left);
                                                leftAxis.Crosses = AxisCrosses.Max;
                                                leftAxis.IsVisible = true;
                                                var list1 = tuyang.CurveX_Lijings;
                                                var list2 = tuyang.CurveY_Baifenhanliangs;
                                                
                                                // A series is added only when there are at least two
                                                // x points; otherwise the chart is plotted with no
                                                // series and gets no axis limits in the second pass.
                                                if (list1.Count > 1)
                                                {
                                                    IChartDataSource<double> xs = DataSources.FromArray<double>(list1.ToArray());
                                                    IChartDataSource<double> ys = DataSources.FromArray<double>(list2.ToArray());
                                                    IScatterChartSeries<double, double> series1 = data.AddSeries(xs, ys) as IScatterChartSeries<double, double>;
                                                    // This title is the marker the second pass checks
                                                    // with StartsWith to find curve charts and their
                                                    // series.
                                                    series1.SetTitle("lijinghanliang");
                                                }
                                                images.Add(tuyang);
                                                chart.Plot(data, new IChartAxis[] { bottomAxis, leftAxis });

                                                // The cell's original template text holds one
                                                // instruction per line as TAG@params. RT, RB, LT and
                                                // LB append text to that corner's buffer; Curve sets
                                                // an option written as key:value.
                                                var valueA = cellValues[item][cellM[item].IndexOf(cell)];
                                                var datas = valueA.Split(new char[] { '\n' });
                                                StringBuilder RTsb = new StringBuilder();
                                                StringBuilder RBsb = new StringBuilder();
                                                StringBuilder LTsb = new StringBuilder();
                                                StringBuilder LBsb = new StringBuilder();
                                                StringBuilder temp = null;
                                                foreach (var d in datas)
                                                {
                                                    var d1 = d.Split(new char[] { '@' });
                                                    // For a line such as LT@d60=,D60$0.000$-, v becomes
                                                    // "d60=" and the single item is D60 with format
                                                    // 0.000 and blank text "-".
                                                    var params1 = d1[1].Split(new char[] { ',' });
                                                    switch (d1[0])
                                                    {
                                                        case "RT": temp = RTsb; break;
                                                        case "RB": temp = RBsb; break;
                                                        case "LT": temp = LTsb; break;
                                                        case "LB": temp = LBsb; break;
                                                        case "Curve":
                                                            temp = null;
                                                            var paramss = d1[1].Split(new char[] { ':' });
                                                            switch (paramss[0])
                                                            {
                                                                // These three flags are shared by all charts; the
                                                                // last Curve line read wins, and the flags only take
                                                                // effect in the second pass.
                                                                case "显示标题": showHeng = paramss[1] == "1"; break;
                                                                case "角落数据背景透明": showBG = paramss[1] == "1"; break;
                                                                case "网格线": showShu = paramss[1] == "1"; break;
                                                            }
                                                            break;
                                                    }
                                                    if (temp != null)
                                                    {
                                                        // A newline separates entries for the same corner,
                                                        // so several lines tagged LT stack in one box.
                                                        if(temp.Length > 0 && !temp.ToString().EndsWith("\n"))
                                                            temp.AppendLine();
                                                        string v = params1[0];
                                                        // With items, GetItemDataString builds the text from
                                                        // the sample record; without items, the literal text
                                                        // is used as is.
                                                        if (params1.Length > 1) 
                                                        {
                                                            #region
                                                            List<string> itemList = new List<string>();
                                                            List<string> formatList = new List<string>();
                                                            List<string> blankList = new List<string>();
                                                            // Each item is written name$format$blank; the format
                                                            // and blank parts are optional and default to empty
                                                            // strings.
                                                            for (int nnn = 1; nnn < params1.Length; nnn++)
                                                            {
                                                                string jsonA = "";
                                                                string jsonF = "";
                                                                string jsonB = "";
                                                                var parsB = params1[nnn].Split(new char[] { '$' });
                                                                jsonA = parsB[0];
                                                                if (parsB.Length > 1) jsonF = parsB[1];
                                                                if (parsB.Length > 2) jsonB = parsB[2];
                                                                itemList.Add(jsonA);
                                                                formatList.Add(jsonF);
                                                                blankList.Add(jsonB);
                                                            }                                                                                                               
                                                            temp.Append(GetItemDataString(tuyang, v ,itemList,formatList,blankList));
                                                            #endregion
                                                        }
                                                        else
                                                        {
                                                            temp.Append(v);
                                                        }
                                                    }
                                                }
                                                // Each corner with text gets its own label box. Each box
                                                // ends with its corner tag on its own line, and the
                                                // second pass places the box by the value
                                                // GetEnd2Code reads from that text.
                                                XSSFRichTextString rstr = null;

                                                // rstr only marks that at least one corner has text;
                                                // each non-empty buffer also gains its tag on a
                                                // final line.
                                                if (RTsb.Length > 0)
                                                {
                                                    RTsb.AppendLine();
                                                    RTsb.Append("RT");
                                                    rstr = new XSSFRichTextString(RTsb.ToString());
                                                }
                                                if (RBsb.Length > 0)
                                                {
                                                    RBsb.AppendLine();
                                                    RBsb.Append("RB");
                                                    rstr = new XSSFRichTextString(RBsb.ToString());
                                                }
                                                if (LTsb.Length > 0)
                                                {
                                                    LTsb.AppendLine();
                                                    LTsb.Append("LT");
                                                    rstr = new XSSFRichTextString(LTsb.ToString());
                                                }
                                                if (LBsb.Length > 0)
                                                {
                                                    LBsb.AppendLine();
                                                    LBsb.Append("LB");
                                                    rstr = new XSSFRichTextString(LBsb.ToString());
                                                }
                                                if (rstr != null)
                                                {
                                                    foreach (var cornerSb in new[] { RTsb, RBsb, LTsb, LBsb })
                                                    {
                                                        if (cornerSb.Length == 0)
                                                            continue;
                                                        // Each box sits on the chart's anchor, so its Left
                                                        // and Top start equal to the chart's; the second
                                                        // pass depends on that equality.
                                                        var shape = patriarch.CreateSimpleShape(anchor);
                                                        shape.ShapeType = 5;
                                                        shape.SetText(new XSSFRichTextString(cornerSb.ToString()));
                                                    }
                                                }
                                                // Set even when the chart has no series, so the
                                                // second pass still runs to style it.
                                                hasCurve = true;
                                            }
                                        }
                                    }
                                }
                        }
                    }
                    // All defined names are removed so the output carries none of the template's
                    // names. The names are listed first, so the loop does not remove items from
                    // the collection it is reading.
                    var allName = workbook.GetAllNames();
                    var names1 = allName.Select(p => p.NameName).ToList();
                    foreach (var item in names1)
                    {
                        workbook.RemoveName(item);
                    }

                    // The helper sheets 设置 and 标记说明 are dropped, and the data sheet becomes the
                    // active sheet that the second pass opens.
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("设置"));
                    workbook.RemoveSheetAt(workbook.GetSheetIndex("标记说明"));
                    workbook.SetActiveSheet(workbook.GetSheetIndex(sheetD.SheetName));
                    // Output goes into a folder named after the project number under the report
                    // directory; the folder is created when missing.
                    string file = OutExcelKelifenxiShaixiYiyeguanDirectory + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "\\";
                    if (!Directory.Exists(file))
                        Directory.CreateDirectory(file);
                    int suffix = 0;
                    string target1 = file + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + ".xlsx";
                    // Picks the first free name: if X.xlsx exists, X(1).xlsx is tried, then
                    // X(2).xlsx, and so on.
                    while (File.Exists(target1))
                    {
                        suffix++;
                        target1 = file + CommonTools.GetTargetFileName(gongcheng.GongchengBianhao) + "(" + suffix +").xlsx";
                    }
                    file = target1;
                    ShowProgress("正在生成文件", null, 90);
                    FileStream sw = new FileStream(file, FileMode.OpenOrCreate);
                    // The second argument keeps the stream open, so it is flushed and closed
                    // explicitly after writing.
                    workbook.Write(sw, true);
                    sw.Flush();
                    sw.Close();
                    ShowProgress("Excel文件已生成", 100, 90);


                    // The Spire.Xls pass reopens the saved file and works on its active sheet,
                    // which is the data sheet set above.
                    if (hasCurve)
                    {

                        ShowProgress("正在优化曲线", 0, 90);
                        Workbook workbook1 = new Workbook();
                        workbook1.LoadFromFile(file);
                        var worksheet1 = workbook1.ActiveSheet;
                        Spire.Xls.Core.IFont dataFont1 = null;
                        // Box text uses the template's CurveTextFont when one is set, otherwise 宋体
                        // at 8 points.
                        if (dataFont == null) dataFont1 = workbook1.CreateFont(new System.Drawing.Font("宋体", 8));
                        else dataFont1 = workbook1.CreateFont(new System.Drawing.Font(dataFont.FontName, Convert.ToSingle(dataFont.FontHeightInPoints)));

                        // Progress here runs from 90 to 95 across all rectangle shapes.
                        for (int i = 0; i < worksheet1.RectangleShapes.Count; i++)
                        {
                            var show2 = (i + 1) * 100.0 / worksheet1.RectangleShapes.Count;
                            ShowProgress("正在优化曲线", show2, show2 * 0.05 + 90);
                            var txt = worksheet1.RectangleShapes[i];
                            // When the corner-background option read 0, boxes get a white fill and
                            // a solid black border; otherwise their fill is left unchanged.
                            if (!showBG)
                            {
                                txt.Fill.ForeColor = System.Drawing.Color.White;
                                txt.Line.DashStyle = Spire.Xls.ShapeDashLineStyleType.Solid;
                                txt.Line.ForeColor = System.Drawing.Color.Black;
                            }
                            // The font is applied both before and after HtmlString is reassigned
                            // to itself, so the final text carries dataFont1.
                            txt.RichText.SetFont(0, txt.RichText.Text.Length - 1, dataFont1);
                            txt.HtmlString = txt.HtmlString;
                            txt.RichText.SetFont(0, txt.RichText.Text.Length - 1, dataFont1);

                            var width = txt.Width;
                            var height = txt.Height;

                            // Box size grows with the measured text. A measured X of 90 gives a
                            // width of 22 + 130 = 152, and a Y of 45 gives a height of 10 + 65 =
                            // 75.
                            var point = MeasureRichText(txt.RichText);
                            var width1 = Convert.ToInt32(22 + point.X * 130.0 / 90.0);
                            txt.Width = width1;

                            var height1 = Convert.ToInt32(10 + point.Y * 130.0 / 90.0);
                            txt.Height = height1;
                        }
                        // Progress here runs from 95 to 100, one step per chart.
                        for (int i = 0; i < worksheet1.Charts.Count; i++)
                        {
                            var show2 = (i + 1) * 100.0 / worksheet1.Charts.Count;
                            ShowProgress("正在优化曲线", show2, show2 * 0.05 + 95);
                            var chart = worksheet1.Charts[i];
                            List<Spire.Xls.Core.IRectangleShape> txts = new List<Spire.Xls.Core.IRectangleShape>();
                            for (int j = 0; j < worksheet1.RectangleShapes.Count; j++)
                            {
                                // Boxes are matched to this chart by identical Left and Top, from
                                // the shared anchor. The match has to happen before the chart is
                                // shifted a few lines below, or no box would match.
                                if (worksheet1.RectangleShapes[j].Left == chart.Left && worksheet1.RectangleShapes[j].Top == chart.Top)
                                {
                                    txts.Add(worksheet1.RectangleShapes[j]);
                                }
                            }
                            // With titles on, the title is set to 宋体 at 18 points; with titles
                            // off, the title is cleared.
                            if (showHeng)
                            {
                                chart.ChartTitleArea.Font.Size = 18;
                                chart.ChartTitleArea.Font.FontName = "宋体";
                            }
                            else chart.ChartTitle = "";

                            // The chart shrinks by 3 and moves 2 right and down inside its anchor
                            // area, and its outer border is made transparent.
                            chart.Width = chart.Width - 3;
                            chart.Height = chart.Height - 3;
                            chart.Top = chart.Top + 2;
                            chart.Left = chart.Left + 2;
                            chart.ChartArea.Border.Color = System.Drawing.Color.Transparent;

                            // A chart without series gets no axis limits. Curve charts
                            // get y fixed at 0–105 in steps of 10 and x at 0.001–300.
                            string seriesName = chart.Series.Count > 0 ? chart.Series[0].Name : null;
                            if (seriesName != null && seriesName.StartsWith("lijinghanliang"))
                            {
                                chart.PrimaryValueAxis.MaxValue = 105;
                                chart.PrimaryValueAxis.MinValue = 0;
                                chart.PrimaryValueAxis.MajorUnit = 10;
                                // Curve charts show x from 0.001 to 300 with minor grid lines on
                                // x, whether or not the grid-line option is on.
                                chart.PrimaryCategoryAxis.MaxValue = 300;
                                chart.PrimaryCategoryAxis.MinValue = 0.001;
                                chart.PrimaryCategoryAxis.HasMinorGridLines = true;
                            }

                            // Every marker-named series becomes a smoothed black line, narrow
                            // weight, with black-edged hollow circle markers of size 4.
                            for (int j = 0; j < chart.Series.Count; j++)
                            {
                                seriesName = chart.Series[j].Name;
                                if (seriesName != null && seriesName.StartsWith("lijinghanliang"))
                                {
                                    chart.Series[j].SerieType = ExcelChartType.ScatterSmoothedLineMarkers;
                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerForegroundColor = System.Drawing.Color.Black;
                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerStyle = ChartMarkerType.Circle;
                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerBackgroundColor = System.Drawing.Color.Transparent;
                                    chart.Series[j].DataPoints.DefaultPointFormat.MarkerSize = 4;
                                    chart.Series[j].Format.LineProperties.Pattern = ChartLinePatternType.Solid;
                                    chart.Series[j].Format.LineProperties.Color = System.Drawing.Color.Black;
                                    chart.Series[j].Format.LineProperties.Weight = ChartLineWeightType.Narrow;
                                }
                            }

                            // With grid lines on, both axes get light-gray narrow major grid lines
                            // and no tick marks; minor grid lines are added only to log-scale
                            // axes.
                            if (showShu)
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
                            foreach (var txt in txts)
                            {
                                // The corner tag comes from the end of the box text, where the tag
                                // line was appended in the first pass.
                                string v = GetEnd2Code(txt.RichText);
                                int left = 0;
                                int top = 0;
                                // Left-corner boxes sit 58 right of the chart's left edge;
                                // right-corner boxes end 25 short of its right edge. With Left
                                // 100, Width 400 and a box width of 152, that is 100 + 400 - 152 -
                                // 25 = 323. An unknown tag leaves left at 0.
                                if (v == "LT" || v == "LB") left = chart.Left + 58;
                                else if (v == "RT" || v == "RB") left = chart.Width + chart.Left - txt.Width - 25;
                                txt.Left = left;
                                // If the stored Left ends up above the target, it is stepped down
                                // one unit at a time until it is no greater than the target.
                                for (int j = left; txt.Left > left; txt.Left = --j) ;

                                // Top-corner boxes sit 14 below the chart top; bottom-corner boxes
                                // end 34 above its bottom. With Top 50, Height 300 and a box
                                // height of 75, that is 50 + 300 - 75 - 34 = 241.
                                if (v == "LT" || v == "RT") top = chart.Top + 14;
                                else if (v == "RB" || v == "LB") top = chart.Height + chart.Top - txt.Height - 34;
                                txt.Top = top;
                                // The same stepping applies to Top, lowering it until it is no
                                // greater than the target.
                                for (int j = top; txt.Top > top; txt.Top = --j) ;
                            }

                        }
                        // Saves back over the file loaded above, so the returned path holds the
                        // styled version.
                        workbook1.Save();
                        ShowProgress("Excel文件已生成", 100, 100);
                    }
                    else
                    {
                        ShowProgress("Excel文件已生成", 100, 100);
                    }




                    // Returns the final xlsx path, chosen with the numbered suffix when needed.
                    return file;
                }
                else
                {
                    // Thrown when the sample file yields no records, after the template has been
                    // read but before any output is written.
                    throw new Exception ("数据库中没有和模板匹配的数据");
                }

            }

            // Reached only when one of the three input files is missing.
            return null;
        }







        #endregion

    }
}
