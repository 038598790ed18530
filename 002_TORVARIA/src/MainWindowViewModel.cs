/*
 * Reads binary .dat records from the In folder beside the program and writes .xls workbooks to the
 * Out folder, one workbook per project number, by filling sheets of templates embedded in the
 * assembly. ToInterface1 and ToInterface2 both decode every input with ByteToStruct, group the
 * records, write rows through SetCellValue, and finish with a dialog that can open Explorer on the
 * first file written before the window closes. Both hand their work to the static Window's
 * dispatcher, so Window must be set before either is called. The six cell-style fields are shared
 * state: ToInterface2 rebuilds them for each workbook before any row is written, and SetCellValue
 * falls back to one of them when no style is passed. Progress is reported through two pairs of
 * bindable progress-bar properties, one for records and one for projects.
 */
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using Core;
using PM.Metro.Controls;
using PM.Metro.Controls.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace TORVARIA
{
    /// <summary>
    /// MEF exports the view model under its own type, so a composition container can supply it to
    /// any part that imports MainWindowViewModel.
    /// </summary>
    [Export(typeof(MainWindowViewModel))]
    public class MainWindowViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Static, so every instance shares it. Both conversion methods run their job through its
        /// Dispatcher, make it the owner or host of their dialogs, and close it after the final
        /// message. It is assigned outside this class and must be non-null when a conversion
        /// starts, or the first Dispatcher access throws inside the task.
        /// </summary>
        public static MainWindowView Window { get; set; }

        /// <summary>
        /// Does no setup. The progress bars start from the field initialisers (minimum 0, maximum
        /// 100, value 0) and the button flag starts true.
        /// </summary>
        public MainWindowViewModel()
        {

        }

        #region 进度条
        /// <summary>
        /// First bar tracks the records of the project being written. Its maximum is reset to that
        /// project's record count, and its value climbs from 1 to that count once for each sheet
        /// that is filled.
        /// </summary>
        private double progressBarMin1;
        private double progressBarMax1 = 100;
        private double progressBarValue1;

        /// <summary>
        /// Second bar tracks projects. Its maximum becomes the number of project keys. While
        /// project i (counted from 0) is being written, its value sits at i + 1 or a fraction above
        /// it.
        /// </summary>
        private double progressBarMin2;
        private double progressBarMax2 = 100;
        private double progressBarValue2;

        /// <summary>
        /// Each setter stores the value and then calls NotifyOfPropertyChange with the property's
        /// own expression. No equality check comes first, so writing the same value again still
        /// notifies.
        /// </summary>
        public double ProgressBarMin1
        {
            get { return progressBarMin1; }
            set
            {
                progressBarMin1 = value;
                this.NotifyOfPropertyChange(() => ProgressBarMin1);
            }
        }
        public double ProgressBarMax1
        {
            get { return progressBarMax1; }
            set
            {
                progressBarMax1 = value;
                this.NotifyOfPropertyChange(() => ProgressBarMax1);
            }
        }
        /// <summary>
        /// Written once per record and reset to 0 at the start of each sheet, always from code that
        /// the dispatcher runs on the UI thread.
        /// </summary>
        public double ProgressBarValue1
        {
            get { return progressBarValue1; }
            set
            {
                progressBarValue1 = value;
                this.NotifyOfPropertyChange(() => ProgressBarValue1);
            }
        }

        public double ProgressBarMin2
        {
            get { return progressBarMin2; }
            set
            {
                progressBarMin2 = value;
                this.NotifyOfPropertyChange(() => ProgressBarMin2);
            }
        }
        public double ProgressBarMax2
        {
            get { return progressBarMax2; }
            set
            {
                progressBarMax2 = value;
                this.NotifyOfPropertyChange(() => ProgressBarMax2);
            }
        }
        /// <summary>
        /// Takes fractional values during a run. For project i and record j, both counted from 0,
        /// it is set to i + 1 + (j + 1) / 10, so the fifth record of the first project gives 1 +
        /// 5/10 = 1.5.
        /// </summary>
        public double ProgressBarValue2
        {
            get { return progressBarValue2; }
            set
            {
                progressBarValue2 = value;
                this.NotifyOfPropertyChange(() => ProgressBarValue2);
            }
        }
        #endregion

        /// <summary>
        /// Bindable flag that starts true. Its setter notifies the same way as the progress
        /// properties.
        /// </summary>
        private bool isButtonPanelEnabled = true;
        public bool IsButtonPanelEnabled
        {
            get
            {
                return isButtonPanelEnabled;
            }
            set
            {
                isButtonPanelEnabled = value;
                this.NotifyOfPropertyChange(() => IsButtonPanelEnabled);
            }
        }

        /// <summary>
        /// 转换成接口1
        /// </summary>
        public void ToInterface1()
        {
            // The task does no work of its own. It immediately passes the whole job to the
            // window's dispatcher with a synchronous Invoke, so file reading, workbook building
            // and progress updates all run on the UI thread while the pool thread waits. An
            // exception thrown inside Invoke comes back to the task, which then runs the
            // OnlyOnFaulted continuation at the end of the method.
            Task.Factory.StartNew(() =>
            {
                Window.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    // Both folders are fixed relative to the program's base directory, which ends
                    // with a separator, so In\ and Out\ are its direct subfolders. Out must
                    // already exist, because the FileStream that writes each workbook does not
                    // create folders.
                    string BasicPath = AppDomain.CurrentDomain.BaseDirectory;
                    string InPath = BasicPath + @"In\";
                    string OutPath = BasicPath + @"Out\";
                    // Only .dat files directly inside In are read, and subfolders are ignored.
                    // With no matching files, every loop below is skipped, no workbook is written,
                    // and the finishing dialog still appears with firstPath left null.
                    var InFiles = Directory.GetFiles(InPath, "*.dat", SearchOption.TopDirectoryOnly);

                    // Collects one decoded record per accepted input file, across all projects.
                    // Grouping by project happens only after every file has been read.
                    List<ChuliZongbiaoClass> Zongbiaos = new List<ChuliZongbiaoClass>();
                    foreach (var InFile in InFiles)
                    {
                        // Reads the first line as text to test for a version header. A first line
                        // of VER2.0 is treated as versioned, and the text after its first three
                        // characters, 2.0, chooses the layout. An empty file makes First throw.
                        string ver = File.ReadLines(InFile).First();
                        // ToUpper makes the test case-insensitive, so a header written as ver1.0
                        // is accepted too.
                        if (ver.ToUpper().StartsWith("VER"))
                        {
                            // For a versioned file, the first 20 bytes are dropped and decoding
                            // starts at byte 20. A 120-byte file leaves 100 bytes, and
                            // ByteToStruct uses only as many of them as the struct's marshalled
                            // size.
                            List<byte> bytes1 = File.ReadAllBytes(InFile).ToList();
                            byte[] bytes2 = bytes1.GetRange(20, bytes1.Count - 20).ToArray();
                            // Parses the rest of the header as a float. The switch compares it
                            // exactly with 1.0f and 2.0f, so text such as 1.00 also lands in the
                            // 1.0f case, while any other number falls to default.
                            float VER = Convert.ToSingle(ver.Substring(3));
                            switch (VER)
                            {
                                case 1.0f:
                                    // A version 1.0 struct maps straight to the shared record
                                    // class with no reordering of its lists.
                                    ChuliZongbiaoStruct_1_0 ZongbiaoStruct_1_0 = (ChuliZongbiaoStruct_1_0)ByteToStruct(bytes2, typeof(ChuliZongbiaoStruct_1_0));
                                    Zongbiaos.Add(ChuliZongbiaoClass.GetObject(ZongbiaoStruct_1_0));
                                    break;
                                case 2.0f:
                                    // A version 2.0 struct is converted to the shared record class
                                    // first. Three of its list fields are then rearranged before
                                    // the record is kept.
                                    ChuliZongbiaoStruct_2_0 ZongbiaoStruct_2_0 = (ChuliZongbiaoStruct_2_0)ByteToStruct(bytes2, typeof(ChuliZongbiaoStruct_2_0));
                                    ChuliZongbiaoClass Zongbiao = ChuliZongbiaoClass.GetObject(ZongbiaoStruct_2_0);
                                    // Removing at Count - 2 twice drops the two entries just
                                    // before the last one and keeps the last. For example, [a, b,
                                    // c, d, e] becomes [a, b, c, e] and then [a, b, e]. A list
                                    // with fewer than three entries makes one of the two calls
                                    // throw.
                                    Zongbiao.KeliZucheng.RemoveAt(Zongbiao.KeliZucheng.Count - 2);
                                    Zongbiao.KeliZucheng.RemoveAt(Zongbiao.KeliZucheng.Count - 2);

                                    // Inserting a copy of the last entry at index 2 and then
                                    // removing the final slot moves the last value into third
                                    // place: [a, b, c, d, e] becomes [a, b, e, c, d]. An empty
                                    // list makes Last throw, and a one-entry list makes Insert at
                                    // index 2 throw.
                                    Zongbiao.GujieYasuoMoliang.Insert(2, Zongbiao.GujieYasuoMoliang.Last());
                                    Zongbiao.GujieYasuoMoliang.RemoveAt(Zongbiao.GujieYasuoMoliang.Count - 1);

                                    // The same move is applied to the coefficient list, so
                                    // GujieYasuoXishu and GujieYasuoMoliang keep matching
                                    // positions for each k used when the rows are written.
                                    Zongbiao.GujieYasuoXishu.Insert(2, Zongbiao.GujieYasuoXishu.Last());
                                    Zongbiao.GujieYasuoXishu.RemoveAt(Zongbiao.GujieYasuoXishu.Count - 1);

                                    // Only the rearranged record is stored, so every later step
                                    // sees version 2.0 lists in their moved order.
                                    Zongbiaos.Add(Zongbiao);
                                    break;
                                // A version other than 1.0 or 2.0 adds no record, but the file is
                                // still deleted after the switch.
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // A file without the header is decoded from byte 0 into the older
                            // struct layout. A file shorter than that struct makes ByteToStruct
                            // return null, and the cast then throws.
                            ChuliZongbiaoStruct ZongbiaoStruct = (ChuliZongbiaoStruct)ByteToStruct(File.ReadAllBytes(InFile), typeof(ChuliZongbiaoStruct));
                            Zongbiaos.Add(ChuliZongbiaoClass.GetObject(ZongbiaoStruct));
                        }

                        // Each file is deleted right after it is decoded, before any workbook is
                        // built, so the files handled so far leave In even if a later step throws.
                        File.Delete(InFile);
                    }

                    // Groups the records by project number. Each key becomes one workbook named
                    // key.xls, so records from different files that share a project number end up
                    // on the same sheet. Within a group, GroupBy keeps the order in which the
                    // records were read.
                    var groupZongbiao = Zongbiaos.GroupBy(s => s.GongchengBianhao).ToDictionary(s => s.Key, s => s.ToList());
                    var Keys = groupZongbiao.Keys.ToList();

                    // The second bar's maximum is the number of projects, so three project numbers
                    // give a range from 0 to 3.
                    ProgressBarMax2 = Keys.Count;
                    // Remembers the path of the first workbook written, so the final dialog can
                    // point Explorer at it. It stays null when no project is written.
                    string firstPath = null;
                    for (int i = 0; i < Keys.Count; i++)
                    {
                        // Sets the bar to the whole number for this project before any of its
                        // records are written.
                        ProgressBarValue2 = i + 1;
                        var key = Keys[i];

                        var gongcheng = groupZongbiao[key];
                        // GroupBy never yields an empty group, so this test passes for every key.
                        // It also keeps gongcheng[0] valid for the header cells.
                        if (gongcheng.Count > 0)
                        {
                            // A fresh workbook is loaded from the embedded template for each
                            // project, so nothing written for one project carries over into the
                            // next file.
                            HSSFWorkbook WorkBook = new HSSFWorkbook(GetResourceStream("北勘院接口模板.xls"));
                            // This layout fills only the first sheet of the template.
                            ISheet ActiveSheet = WorkBook.GetSheetAt(0);

                            // Row 2 holds the header. Column 0 gets a label followed by the
                            // project name from the group's first record, and column 11 gets a
                            // label followed by today's date in the year.month.day pattern without
                            // leading zeros. Both cells must already exist in the template,
                            // because GetRow and GetCell results are used directly.
                            ActiveSheet.GetRow(2).GetCell(0).SetCellValue("工程名称:" + gongcheng[0].GongchengMingcheng);
                            ActiveSheet.GetRow(2).GetCell(11).SetCellValue("报告日期:" + DateTime.Now.ToString("yyyy.M.d"));

                            // The first bar restarts for each project and counts that project's
                            // records.
                            ProgressBarValue1 = 0;
                            ProgressBarMax1 = gongcheng.Count;
                            for (int j = 0; j < gongcheng.Count; j++)
                            {
                                // Moves the project bar a tenth past i + 1 for each record. For i
                                // = 1 and j = 2 it becomes 2 + 3/10 = 2.3.
                                ProgressBarValue2 = i + 1 + (j + 1) / ((float)10);
                                ProgressBarValue1 = j + 1;

                                // Data rows start at row 10, one per record. Record 0 goes to row
                                // 10 and record 4 to row 14, with no page breaks in this layout.
                                var row = ActiveSheet.CreateRow(j + 10);
                                var zongbiao = gongcheng[j];



                                // No style is passed in this layout, so SetCellValue gives each
                                // cell the normalCellStyle field. The value's runtime type decides
                                // whether the cell holds text or a number.
                                SetCellValue(row, 0, zongbiao.TuyangBianhao);
                                SetCellValue(row, 1, zongbiao.QutuShendu);

                                // KefenLijingHanliang holds strings of the form range:value. Each
                                // entry is found by its range prefix, and the part after the colon
                                // goes into the cell, so an entry 20～2:35.1 writes 35.1 into
                                // column 3. When no entry has the prefix, the cell is left
                                // untouched.
                                string item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("～20:"));
                                if (item != null)
                                    SetCellValue(row, 2, item.Split(':')[1]);

                                // The colon is part of every prefix, so a prefix matches only an
                                // entry whose range text is exactly that, not a longer range that
                                // begins with the same characters.
                                item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("20～2:"));
                                if (item != null)
                                    SetCellValue(row, 3, item.Split(':')[1]);

                                item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("2～0.5:"));
                                if (item != null)
                                    SetCellValue(row, 4, item.Split(':')[1]);

                                item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("0.5～0.25:"));
                                if (item != null)
                                    SetCellValue(row, 5, item.Split(':')[1]);

                                item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("0.25～0.075:"));
                                if (item != null)
                                    SetCellValue(row, 6, item.Split(':')[1]);

                                item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("0.075～0.05:"));
                                if (item != null)
                                    SetCellValue(row, 7, item.Split(':')[1]);

                                item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("0.05～0.005:"));
                                if (item != null)
                                    SetCellValue(row, 8, item.Split(':')[1]);

                                // The last range is open-ended. Split(':')[1] keeps only the text
                                // between the first and second colon, so a value that itself
                                // contains a colon is cut at that point.
                                item = zongbiao.KefenLijingHanliang.Find(s => s.StartsWith("0.005～:"));
                                if (item != null)
                                    SetCellValue(row, 9, item.Split(':')[1]);

                                // Columns 10 to 20 take the record's single-valued fields, one per
                                // column. Each value is written as it comes, and its runtime type
                                // chooses the cell's text or numeric form.
                                SetCellValue(row, 10, zongbiao.Hanshuilv);
                                SetCellValue(row, 11, zongbiao.Midu);
                                SetCellValue(row, 12, zongbiao.GanMidu);
                                SetCellValue(row, 13, zongbiao.Bizhong);
                                SetCellValue(row, 14, zongbiao.Kongxibi);
                                SetCellValue(row, 15, zongbiao.Baohedu);
                                SetCellValue(row, 16, zongbiao.Yexian);
                                SetCellValue(row, 17, zongbiao.Suxian);

                                SetCellValue(row, 18, zongbiao.SuxingZhishu);
                                SetCellValue(row, 19, zongbiao.YexingZhishu);
                                SetCellValue(row, 20, zongbiao.ZizhongYali);
                                // YasuoMoliang uses the same prefix:value pattern. The eight
                                // prefixes from Po～Po+0.1: to Po～Po+0.8: fill columns 21 to 28 in
                                // order, and a missing prefix leaves its cell untouched.
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.1:"));
                                if (item != null)
                                    SetCellValue(row, 21, item.Split(':')[1]);
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.2:"));
                                if (item != null)
                                    SetCellValue(row, 22, item.Split(':')[1]);
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.3:"));
                                if (item != null)
                                    SetCellValue(row, 23, item.Split(':')[1]);
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.4:"));
                                if (item != null)
                                    SetCellValue(row, 24, item.Split(':')[1]);
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.5:"));
                                if (item != null)
                                    SetCellValue(row, 25, item.Split(':')[1]);
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.6:"));
                                if (item != null)
                                    SetCellValue(row, 26, item.Split(':')[1]);
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.7:"));
                                if (item != null)
                                    SetCellValue(row, 27, item.Split(':')[1]);
                                item = zongbiao.YasuoMoliang.Find(s => s.StartsWith("Po～Po+0.8:"));
                                if (item != null)
                                    SetCellValue(row, 28, item.Split(':')[1]);

                                // Columns 29 to 31 finish the row, and nothing is written beyond
                                // column 31.
                                SetCellValue(row, 29, zongbiao.ZhijianKuaijianNianjuli);
                                SetCellValue(row, 30, zongbiao.ZhijianKuaijianMocajiao);

                                SetCellValue(row, 31, zongbiao.TuyangDingming1);
                            }

                            // Resets the selected cell to A1, so the saved file opens at the
                            // top-left corner of the sheet.
                            ActiveSheet.ActiveCell = new CellAddress(0, 0);

                            // Only the first project written sets firstPath. Later projects leave
                            // it unchanged.
                            if (firstPath == null)
                                firstPath = OutPath + key + ".xls";

                            // FileMode.Create replaces any existing key.xls in Out, and the key is
                            // used as the file name unchanged. Flush and Close write the file and
                            // release it before the next project starts.
                            FileStream OutFile = new FileStream(OutPath + key + ".xls", FileMode.Create);
                            WorkBook.Write(OutFile);
                            OutFile.Flush();
                            OutFile.Close();
                        }
                    }

                    // Once every project is saved, a two-button dialog reports completion. Its
                    // negative button is labelled to open the output location. ShowMessageAsync
                    // returns a task, and the continuation runs when the user picks a button.
                    DialogManager.ShowMessageAsync(Window, "接口", "接口已生成", MessageDialogStyle.AffirmativeAndNegative,
                                new MetroDialogSettings()
                                {
                                    AffirmativeButtonText = "确定",
                                    NegativeButtonText = "打开接口路径",
                                }).ContinueWith((r) =>
                                {
                                    // The continuation is not tied to the UI thread. Explorer
                                    // opens only when the negative button was chosen and at least
                                    // one workbook was written.
                                    if (r.Result == MessageDialogResult.Negative)
                                    {
                                        if (firstPath != null)
                                            SelectFile(firstPath);
                                    }

                                    // Both bars are reset whichever button was pressed. The window
                                    // is then closed through its dispatcher, because this
                                    // continuation does not run on the UI thread.
                                    ProgressBarValue1 = 0;
                                    ProgressBarValue2 = 0;

                                    Window.Dispatcher.Invoke(new ThreadStart(() =>
                                    {
                                        Window.Close();
                                    }));
                                });
                }));
            }).ContinueWith(t => Window.Dispatcher.Invoke(new ThreadStart(() =>
                // A job that throws (an empty or cut .dat file, say) ends with its message shown.
                DialogManager.ShowMessageAsync(Window, "接口", t.Exception.GetBaseException().Message, MessageDialogStyle.Affirmative,
                    new MetroDialogSettings() { AffirmativeButtonText = "确定" }))), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// 转换成接口2
        /// </summary>
        public void ToInterface2()
        {
            // Same input handling as ToInterface1, except that headerless files stop the run, the
            // user may pick boreholes, and the inputs are deleted only after that pick. Each
            // project gets the main sheet, and for version 2
            // also a second summary sheet, a consolidation sheet and a physical-properties sheet.
            Task.Factory.StartNew(() =>
            {
                // Same hand-off as in ToInterface1: the task invokes the job on the UI thread at
                // once. That is why the modal selection dialog further down can be created and
                // shown directly from inside the job.
                Window.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    string BasicPath = AppDomain.CurrentDomain.BaseDirectory;
                    string InPath = BasicPath + @"In\";
                    string OutPath = BasicPath + @"Out\";
                    // As in ToInterface1, only top-level .dat files in In are read. An empty
                    // folder goes straight to the finishing dialog with nothing written.
                    var InFiles = Directory.GetFiles(InPath, "*.dat", SearchOption.TopDirectoryOnly);

                    List<ChuliZongbiaoClass> Zongbiaos = new List<ChuliZongbiaoClass>();
                    // Holds the version of the last versioned file read. After the loop it chooses
                    // the template and the number of sheets for every workbook in the run, so all
                    // workbooks of one run follow that single value.
                    float VER = 0;
                    // Files read are deleted once the boreholes are settled, so a run that ends
                    // before that leaves every input in place.
                    List<string> readFiles = new List<string>();
                    foreach (var InFile in InFiles)
                    {
                        // The header test matches ToInterface1: the first line must start with VER
                        // in any letter case, and the text after its first three characters is
                        // parsed as a float.
                        string ver = File.ReadLines(InFile).First();
                        if (ver.ToUpper().StartsWith("VER"))
                        {
                            List<byte> bytes1 = File.ReadAllBytes(InFile).ToList();
                            // Versioned files drop their first 20 bytes before decoding, the same
                            // offset that ToInterface1 uses.
                            byte[] bytes2 = bytes1.GetRange(20, bytes1.Count - 20).ToArray();
                            VER = Convert.ToSingle(ver.Substring(3));
                            switch (VER)
                            {
                                case 1.0f:
                                    ChuliZongbiaoStruct_1_0 ZongbiaoStruct_1_0 = (ChuliZongbiaoStruct_1_0)ByteToStruct(bytes2, typeof(ChuliZongbiaoStruct_1_0));
                                    Zongbiaos.Add(ChuliZongbiaoClass.GetObject(ZongbiaoStruct_1_0));
                                    break;
                                case 2.0f:
                                    ChuliZongbiaoStruct_2_0 ZongbiaoStruct_2_0 = (ChuliZongbiaoStruct_2_0)ByteToStruct(bytes2, typeof(ChuliZongbiaoStruct_2_0));
                                    ChuliZongbiaoClass Zongbiao = ChuliZongbiaoClass.GetObject(ZongbiaoStruct_2_0);
                                    // Same reshaping as in ToInterface1 for version 2.0. The two
                                    // entries before the last are dropped from KeliZucheng, and
                                    // the last entry of GujieYasuoMoliang and of GujieYasuoXishu
                                    // moves to index 2.
                                    Zongbiao.KeliZucheng.RemoveAt(Zongbiao.KeliZucheng.Count - 2);
                                    Zongbiao.KeliZucheng.RemoveAt(Zongbiao.KeliZucheng.Count - 2);

                                    Zongbiao.GujieYasuoMoliang.Insert(2, Zongbiao.GujieYasuoMoliang.Last());
                                    Zongbiao.GujieYasuoMoliang.RemoveAt(Zongbiao.GujieYasuoMoliang.Count - 1);

                                    Zongbiao.GujieYasuoXishu.Insert(2, Zongbiao.GujieYasuoXishu.Last());
                                    Zongbiao.GujieYasuoXishu.RemoveAt(Zongbiao.GujieYasuoXishu.Count - 1);

                                    Zongbiaos.Add(Zongbiao);
                                    break;
                                // A version other than 1.0 or 2.0 adds no record, but the file
                                // still reaches readFiles and is deleted with the others.
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // A file without a version header ends the whole run. Every input
                            // file stays in the folder. No workbook is written, and the window is
                            // not closed.
                            DialogManager.ShowMessageAsync(Window, "接口", "处理软件需要升级", MessageDialogStyle.Affirmative,
                                new MetroDialogSettings()
                                {
                                    AffirmativeButtonText = "确定"
                                });
                            // Returning here also skips the fault continuation, because the job
                            // itself completed without an exception.
                            return;
                        }

                        readFiles.Add(InFile);
                    }

                    // Builds the distinct list of ZuankongBianhao values for the selection dialog,
                    // sorted first by ZuankongBianhao_Title and then by ZuankongBianhao_Num.
                    // Distinct keeps first occurrences, so the sort order carries into the list.
                    var ZongbaioBianhaos = Zongbiaos.OrderBy(s => s.ZuankongBianhao_Title).ThenBy(s => s.ZuankongBianhao_Num).Select(s => s.ZuankongBianhao).Distinct().ToList();



                    Dictionary<string, List<ChuliZongbiaoClass>> groupZongbiao;
                    // The dialog appears only when there are at least two distinct values. With
                    // one value, or with none, every record is kept without asking.
                    if (ZongbaioBianhaos.Count > 1)
                    {
                        // ShowDialog is modal, so the job waits here on the UI thread until the
                        // dialog closes. Setting Owner keeps the dialog in front of the main
                        // window.
                        SelectZuankongBianhaoDialog dialog = new SelectZuankongBianhaoDialog(ZongbaioBianhaos);
                        dialog.Owner = Window;
                        dialog.ShowDialog();
                        // The selection is read from a static member of the dialog. A null or
                        // empty selection ends the run before any workbook is written, and every
                        // input file stays in the folder.
                        if (SelectZuankongBianhaoDialog.SelectedBianhaoList != null && SelectZuankongBianhaoDialog.SelectedBianhaoList.Count > 0)
                            groupZongbiao = Zongbiaos.Where(s => SelectZuankongBianhaoDialog.SelectedBianhaoList.Contains(s.ZuankongBianhao)).GroupBy(s => s.GongchengBianhao).ToDictionary(s => s.Key, s => s.OrderBy(d => d.TuyangBianhao_Title).ThenBy(d => d.TuyangBianhao_Number).ToList());
                        else
                            return;
                    }
                    else
                        groupZongbiao = Zongbiaos.GroupBy(s => s.GongchengBianhao).ToDictionary(s => s.Key, s => s.OrderBy(d => d.TuyangBianhao_Title).ThenBy(d => d.TuyangBianhao_Number).ToList());
                    // Deletion happens only after the records to write have been settled. It
                    // removes every file read, including files whose records were left out by the
                    // selection.
                    readFiles.ForEach(File.Delete);


                    // Each key is a project number and yields one workbook. Within a group,
                    // records are sorted by TuyangBianhao_Title and then TuyangBianhao_Number, and
                    // that order sets the row order on every sheet.
                    var Keys = groupZongbiao.Keys.ToList();

                    // As in ToInterface1, the second bar counts projects.
                    ProgressBarMax2 = Keys.Count;
                    string firstPath = null;
                    for (int i = 0; i < Keys.Count; i++)
                    {
                        ProgressBarValue2 = i + 1;
                        var key = Keys[i];

                        var gongcheng = groupZongbiao[key];
                        // GroupBy groups are never empty, so gongcheng[0] is always available for
                        // the header cells.
                        if (gongcheng.Count > 0)
                        {
                            // Version 1.0 loads the first template resource and version 2.0 the
                            // second one, which carries the extra sheets. The sheets filled
                            // afterwards follow the same VER test.
                            HSSFWorkbook WorkBook = null;
                            if (VER == 1.0f)
                                WorkBook = new HSSFWorkbook(GetResourceStream("三航院接口模板.xls"));
                            else if (VER == 2.0f)
                                WorkBook = new HSSFWorkbook(GetResourceStream("三航院接口模板2.xls"));

                            // The six styles are created on this workbook because an NPOI cell
                            // style belongs to the workbook that created it. The fields are
                            // overwritten for every project, and the row writers read them through
                            // local variables of the same names.
                            normalCellStyle = WorkBook.CreateCellStyle();
                            // All six styles centre text both horizontally and vertically and draw
                            // thin borders. They differ only in which sides get a medium border.
                            normalCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                            normalCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                            normalCellStyle.BorderLeft = normalCellStyle.BorderTop = normalCellStyle.BorderBottom = normalCellStyle.BorderRight = BorderStyle.Thin;
                            // Medium left border, used for the first column (the sequence number)
                            // on rows that are not the last slot of a page.
                            leftCellStyle = WorkBook.CreateCellStyle();
                            leftCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                            leftCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                            leftCellStyle.BorderLeft = BorderStyle.Medium;
                            leftCellStyle.BorderTop = leftCellStyle.BorderBottom = leftCellStyle.BorderRight = BorderStyle.Thin;
                            // Medium right border, used for the last column written on each sheet.
                            rightCellStyle = WorkBook.CreateCellStyle();
                            rightCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                            rightCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                            rightCellStyle.BorderTop = rightCellStyle.BorderBottom = rightCellStyle.BorderLeft = BorderStyle.Thin;
                            rightCellStyle.BorderRight = BorderStyle.Medium;
                            // Medium bottom border, used for the middle columns on the last data
                            // slot of a page.
                            bottomCellStyle = WorkBook.CreateCellStyle();
                            bottomCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                            bottomCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                            bottomCellStyle.BorderTop = bottomCellStyle.BorderLeft = bottomCellStyle.BorderRight = BorderStyle.Thin;
                            bottomCellStyle.BorderBottom = BorderStyle.Medium;
                            // Medium left and bottom borders, the corner style for the first
                            // column on a page's last slot.
                            leftBottomCellStyle = WorkBook.CreateCellStyle();
                            leftBottomCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                            leftBottomCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                            leftBottomCellStyle.BorderBottom = leftBottomCellStyle.BorderLeft = BorderStyle.Medium;
                            leftBottomCellStyle.BorderTop = leftBottomCellStyle.BorderRight = BorderStyle.Thin;
                            // Medium right and bottom borders, the corner style for the last
                            // column on a page's last slot.
                            rightBottomCellStyle = WorkBook.CreateCellStyle();
                            rightBottomCellStyle.VerticalAlignment = NPOI.SS.UserModel.VerticalAlignment.Center;
                            rightBottomCellStyle.Alignment = NPOI.SS.UserModel.HorizontalAlignment.Center;
                            rightBottomCellStyle.BorderBottom = rightBottomCellStyle.BorderRight = BorderStyle.Medium;
                            rightBottomCellStyle.BorderTop = rightBottomCellStyle.BorderLeft = BorderStyle.Thin;

                            #region
                            {
                                // Sheet 0 is filled for both versions.
                                ISheet ActiveSheet = WorkBook.GetSheetAt(0);
                                {
                                    // On each page, template rows 0 to 7 form the header, and
                                    // records start at row 8 of the page.
                                    int beginRowIndex = 8;

                                    {
                                        // The header cells in rows 1, 2 and 5 are filled before
                                        // pages are copied, so every later page receives the
                                        // filled project number and name as well. These cells must
                                        // exist in the template, because GetRow and GetCell
                                        // results are used directly.
                                        ActiveSheet.GetRow(1).GetCell(1).SetCellValue(gongcheng[0].GongchengBianhao);
                                        ActiveSheet.GetRow(2).GetCell(1).SetCellValue(gongcheng[0].GongchengMingcheng);
                                        ActiveSheet.GetRow(5).GetCell(166).SetCellValue("分类标准:" + gongcheng[0].GuifanMingcheng1);
                                    }

                                    ProgressBarValue1 = 0;
                                    ProgressBarMax1 = gongcheng.Count;

                                    #region 每页行数
                                    {
                                        // One printed page spans 41 sheet rows, and 32 of them
                                        // hold records, at rows 8 to 39 of the page.
                                        int perRow = 41;
                                        double pernum = 32;
                                        #region
                                        {
                                            // Reads the height of the first data row from the
                                            // template before any data row is created. The loop
                                            // after the records applies this height to every row
                                            // of every page.
                                            short height = ActiveSheet.GetRow(beginRowIndex).Height;

                                            // Number of pages needed at 32 records per page: 1 or
                                            // 32 records give one page, 33 give two, and 65 give
                                            // three. The group is never empty here, so Count - 1
                                            // is at least 0.
                                            int pageCount = Convert.ToInt32(Math.Floor((gongcheng.Count - 1) / pernum)) + 1;
                                            // Creates empty rows for page 2 onward, from index 41
                                            // up to pageCount * 41 - 1. With one page, nothing is
                                            // created. The copy below needs these rows, because it
                                            // fetches them with GetRow.
                                            for (int rowIndex = 41; rowIndex < pageCount * 41; rowIndex++)
                                            {
                                                ActiveSheet.CreateRow(rowIndex);
                                            }

                                            #region 创建新行
                                            {
                                                // Copies each template row of the first page, 0 to
                                                // 40, to the same offset on every later page, so
                                                // each page gets its own copy of the header.
                                                for (int templateRowIndex = 0; templateRowIndex < perRow; templateRowIndex++)
                                                {
                                                    IRow row1 = ActiveSheet.GetRow(templateRowIndex);
                                                    // LastCellNum is one past the last cell index, so
                                                    // the column loop covers every cell the template row
                                                    // holds.
                                                    short LastCellNum = row1.LastCellNum;

                                                    // j starts at 1 because page 0 is the template
                                                    // itself.
                                                    for (int j = 1; j < pageCount; j++)
                                                    {
                                                        // Template row r on page j maps to row j * 41 + r.
                                                        // For example, template row 8 on page index 2 is row
                                                        // 90.
                                                        IRow row2 = ActiveSheet.GetRow(j * perRow + templateRowIndex);
                                                        if (row1.RowStyle != null)
                                                            row2.RowStyle = row1.RowStyle;
                                                        // The row height is copied here, but the final loop
                                                        // later sets every row to the data-row height.
                                                        row2.Height = row1.Height;

                                                        for (int k = 0; k < LastCellNum; k++)
                                                        {
                                                            // Template cells that do not exist are skipped, so
                                                            // the copy has no cell in that position either.
                                                            ICell cell1 = row1.GetCell(k);
                                                            if (cell1 != null)
                                                            {
                                                                ICell cell2 = row2.GetCell(k);
                                                                if (cell2 == null)
                                                                    cell2 = row2.CreateCell(k);

                                                                // Type, style and value are copied so the header
                                                                // reads the same on every page. The style object is
                                                                // shared with the template cell, not cloned.
                                                                cell2.SetCellType(cell1.CellType);
                                                                cell2.CellStyle = cell1.CellStyle;
                                                                // Sets the font of the shared style from the source
                                                                // style, which is the same style object once the
                                                                // previous assignment has run.
                                                                cell2.CellStyle.SetFont(cell1.CellStyle.GetFont(WorkBook));
                                                                switch (cell1.CellType)
                                                                {
                                                                    case NPOI.SS.UserModel.CellType.Blank:
                                                                        break;
                                                                    case NPOI.SS.UserModel.CellType.Boolean:
                                                                        cell2.SetCellValue(cell1.BooleanCellValue);
                                                                        break;
                                                                    case NPOI.SS.UserModel.CellType.Error:
                                                                        cell2.SetCellErrorValue(cell1.ErrorCellValue);
                                                                        break;
                                                                    // The formula text is copied unchanged, so any
                                                                    // references inside it still point at the same cells
                                                                    // and are not moved to the new page.
                                                                    case NPOI.SS.UserModel.CellType.Formula:
                                                                        cell2.SetCellFormula(cell1.CellFormula);
                                                                        break;
                                                                    case NPOI.SS.UserModel.CellType.Numeric:
                                                                        cell2.SetCellValue(cell1.NumericCellValue);
                                                                        break;
                                                                    case NPOI.SS.UserModel.CellType.Unknown:
                                                                    case NPOI.SS.UserModel.CellType.String:
                                                                        // Rich text is rebuilt one character at a time. Each
                                                                        // character's font index is looked up in the
                                                                        // workbook and applied when it is above 0, so
                                                                        // characters that use font 0 keep the cell's default
                                                                        // font.
                                                                        HSSFRichTextString newText = new HSSFRichTextString(cell1.StringCellValue);
                                                                        var sourceText = cell1.RichStringCellValue as HSSFRichTextString;
                                                                        for (int l = 0; l < sourceText.Length; l++)
                                                                        {
                                                                            IFont font = WorkBook.GetFontAt(sourceText.GetFontAtIndex(l));
                                                                            if (font.Index > 0)
                                                                                newText.ApplyFont(l, l + 1, font);
                                                                        }
                                                                        cell2.SetCellValue(newText);
                                                                        break;
                                                                    default:
                                                                        break;
                                                                }
                                                            }
                                                        }
                                                    }
                                                }

                                                // The count is read once before any region is added,
                                                // so only the template's own merged regions are
                                                // copied. Each one moves down 41 rows per page and
                                                // keeps its columns: a region over rows 0 to 1
                                                // becomes rows 41 to 42 on the second page.
                                                int mergedCount = ActiveSheet.NumMergedRegions;
                                                for (int m = 1; m < pageCount; m++)
                                                    for (int n = 0; n < mergedCount; n++)
                                                    {
                                                        CellRangeAddress CellRange = ActiveSheet.GetMergedRegion(n);
                                                        ActiveSheet.AddMergedRegion(new CellRangeAddress(CellRange.FirstRow + perRow * m, CellRange.LastRow + perRow * m, CellRange.FirstColumn, CellRange.LastColumn));
                                                    }
                                            }
                                            #endregion



                                            // Writes one row per record. j runs over the whole
                                            // group, and the page arithmetic below places each
                                            // record.
                                            for (int j = 0; j < gongcheng.Count; j++)
                                            {
                                                // True for the last slot of each page, where j % 32
                                                // == 31, so records 31, 63 and 95 get the medium
                                                // bottom border. A page that is not full has no row
                                                // with that border.
                                                bool isBottom = j % pernum == pernum - 1;

                                                // Zero-based page of record j: records 0 to 31 are
                                                // on page 0 and records 32 to 63 on page 1.
                                                int pageIndex = Convert.ToInt32(Math.Floor(j / pernum));

                                                ProgressBarValue2 = i + 1 + (j + 1) / ((float)10);
                                                ProgressBarValue1 = j + 1;

                                                // The sheet row for record j is page * 41 + j % 32 +
                                                // 8. Record 0 goes to row 8, record 31 to row 39,
                                                // and record 33 to 41 + 1 + 8 = 50.
                                                IRow row = ActiveSheet.CreateRow(pageIndex * perRow + j % Convert.ToInt32(pernum) + beginRowIndex);
                                                var zongbiao = gongcheng[j];

                                                // These locals shadow the style fields for this row
                                                // only, choosing the bottom-border variants on a
                                                // page's last slot.
                                                var leftCellStyle = isBottom ? leftBottomCellStyle : this.leftCellStyle;
                                                var rightCellStyle = isBottom ? rightBottomCellStyle : this.rightCellStyle;
                                                var normalCellStyle = isBottom ? bottomCellStyle : this.normalCellStyle;

                                                // The YuanshiShujuShiyanYali values arrive as
                                                // strings. Prefixing a 0 lets an empty string parse
                                                // as 0 and leaves a value like 12.5 unchanged, since
                                                // 012.5 parses to 12.5.
                                                List<float> YuanshiShijianzhuangtaiyali = zongbiao.YuanshiShujuShiyanYali.Select(s => Convert.ToSingle("0" + s)).ToList();
                                                List<int> YuanshiShijianzhuangtaiyaliIndex = new List<int>();
                                                // For each of these 13 values, records where it
                                                // appears among the record's parsed values, or -1
                                                // when it does not appear. The match uses exact
                                                // float equality. Position n of the index list
                                                // refers to the n-th value of the array, so position
                                                // 4 refers to 200.
                                                foreach (var yali in new float[] { 12.5f, 25, 50, 100, 200, 300, 400, 600, 800, 1000, 1200, 1600, 3200 })
                                                {
                                                    YuanshiShijianzhuangtaiyaliIndex.Add(YuanshiShijianzhuangtaiyali.FindIndex(s => s == yali));
                                                }

                                                // Column 0 holds the 1-based sequence number within
                                                // the whole project, not within the page, and
                                                // carries the left-border style.
                                                SetCellValue(row, 0, j + 1, leftCellStyle);
                                                SetCellValue(row, 1, zongbiao.TuyangBianhao, normalCellStyle);
                                                SetCellValue(row, 2, zongbiao.QutuShendu, normalCellStyle);//取土深度

                                                SetCellValue(row, 3, zongbiao.Hanshuilv, normalCellStyle);
                                                SetCellValue(row, 4, zongbiao.Midu, normalCellStyle);
                                                SetCellValue(row, 5, zongbiao.Bizhong, normalCellStyle);
                                                SetCellValue(row, 6, zongbiao.Baohedu, normalCellStyle);
                                                SetCellValue(row, 7, zongbiao.Kongxibi, normalCellStyle);
                                                SetCellValue(row, 8, zongbiao.Kongxidu, normalCellStyle);
                                                SetCellValue(row, 9, zongbiao.Yexian, normalCellStyle);
                                                SetCellValue(row, 10, zongbiao.Suxian, normalCellStyle);

                                                SetCellValue(row, 11, zongbiao.SuxingZhishu, normalCellStyle);
                                                SetCellValue(row, 12, zongbiao.YexingZhishu, normalCellStyle);

                                                #region
                                                // Entry 5 of each list, taken after the version 2.0
                                                // reordering, fills columns 13 and 14. A list with
                                                // fewer than six entries makes the indexing throw.
                                                SetCellValue(row, 13, zongbiao.GujieYasuoXishu[5], normalCellStyle);
                                                SetCellValue(row, 14, zongbiao.GujieYasuoMoliang[5], normalCellStyle);
                                                #endregion

                                                SetCellValue(row, 15, zongbiao.ZhijianGujieKuaijianNianjuli, normalCellStyle);
                                                SetCellValue(row, 16, zongbiao.ZhijianGujieKuaijianMocajiao, normalCellStyle);
                                                SetCellValue(row, 17, zongbiao.ZhijianKuaijianNianjuli, normalCellStyle);
                                                SetCellValue(row, 18, zongbiao.ZhijianKuaijianMocajiao, normalCellStyle);
                                                SetCellValue(row, 19, zongbiao.ZhijianManjianNianjuli, normalCellStyle);
                                                SetCellValue(row, 20, zongbiao.ZhijianManjianMocajiao, normalCellStyle);

                                                // KangjianQiangdu fills columns from 21 onward, one
                                                // cell per entry. Columns 29 and 30 are then set
                                                // blank, so a ninth or tenth entry would be
                                                // overwritten by those blanks.
                                                for (int k = 0; k < zongbiao.KangjianQiangdu.Count; k++)
                                                {
                                                    SetCellValue(row, 21 + k, zongbiao.KangjianQiangdu[k], normalCellStyle);
                                                }

                                                // Empty strings still create the cell and give it
                                                // the border style, so the grid is drawn across
                                                // columns that hold no data.
                                                SetCellValue(row, 29, "", normalCellStyle);
                                                SetCellValue(row, 30, "", normalCellStyle);

                                                SetCellValue(row, 31, zongbiao.WucexianYuanzhuang, normalCellStyle);
                                                SetCellValue(row, 32, zongbiao.WucexianChongsu, normalCellStyle);
                                                SetCellValue(row, 33, zongbiao.WucexianLingmindu, normalCellStyle);
                                                // KeliZucheng starts at column 34. The fixed columns
                                                // resume at 48, which leaves room for 14 entries.
                                                for (int k = 0; k < zongbiao.KeliZucheng.Count; k++)
                                                {
                                                    SetCellValue(row, 34 + k, zongbiao.KeliZucheng[k], normalCellStyle);
                                                }

                                                SetCellValue(row, 48, zongbiao.KefenD10, normalCellStyle);
                                                SetCellValue(row, 49, "", normalCellStyle);
                                                SetCellValue(row, 50, zongbiao.KefenD30, normalCellStyle);
                                                SetCellValue(row, 51, zongbiao.KefenD50, normalCellStyle);
                                                SetCellValue(row, 52, zongbiao.KefenD60, normalCellStyle);
                                                SetCellValue(row, 53, zongbiao.KefenD70, normalCellStyle);
                                                SetCellValue(row, 54, "", normalCellStyle);
                                                SetCellValue(row, 55, "", normalCellStyle);
                                                SetCellValue(row, 56, "", normalCellStyle);
                                                SetCellValue(row, 57, zongbiao.KefenBujunyunXishu, normalCellStyle);
                                                SetCellValue(row, 58, zongbiao.KefenQulvXishu, normalCellStyle);

                                                SetCellValue(row, 59, zongbiao.XiangduiMidu, normalCellStyle);
                                                SetCellValue(row, 60, zongbiao.TianranPojiaoGan, normalCellStyle);
                                                SetCellValue(row, 61, zongbiao.TianranPojiaoShuixia, normalCellStyle);

                                                SetCellValue(row, 62, zongbiao.YoujizhiHanliang, normalCellStyle);
                                                SetCellValue(row, 63, "", normalCellStyle);
                                                SetCellValue(row, 64, "", normalCellStyle);
                                                SetCellValue(row, 65, "", normalCellStyle);
                                                SetCellValue(row, 66, "", normalCellStyle);
                                                SetCellValue(row, 67, zongbiao.XianqiGujieYali, normalCellStyle);
                                                SetCellValue(row, 68, zongbiao.YasuoZhishu, normalCellStyle);
                                                SetCellValue(row, 69, zongbiao.HuitanZhishu, normalCellStyle);

                                                SetCellValue(row, 70, zongbiao.CyrivexUUNianjuli, normalCellStyle);
                                                SetCellValue(row, 71, zongbiao.CyrivexUUMocajiao, normalCellStyle);
                                                SetCellValue(row, 72, zongbiao.CyrivexNianjuli1, normalCellStyle);
                                                SetCellValue(row, 73, zongbiao.CyrivexMocajiao1, normalCellStyle);
                                                SetCellValue(row, 74, zongbiao.CyrivexNianjuli2, normalCellStyle);
                                                SetCellValue(row, 75, zongbiao.CyrivexMocajiao2, normalCellStyle);
                                                SetCellValue(row, 76, zongbiao.CyrivexCDNianjuli, normalCellStyle);
                                                SetCellValue(row, 77, zongbiao.CyrivexCDMocajiao, normalCellStyle);

                                                SetCellValue(row, 78, zongbiao.ShentouXishuChuizhi, normalCellStyle);
                                                SetCellValue(row, 79, zongbiao.ShentouXishuShuiping, normalCellStyle);

                                                // GujieCv takes columns 80 to 87 and GujieCh takes
                                                // 88 to 95. Eight entries each fit before the next
                                                // fixed column, 96.
                                                for (int k = 0; k < zongbiao.GujieCv.Count; k++)
                                                {
                                                    SetCellValue(row, 80 + k, zongbiao.GujieCv[k], normalCellStyle);
                                                }

                                                for (int k = 0; k < zongbiao.GujieCh.Count; k++)
                                                {
                                                    SetCellValue(row, 88 + k, zongbiao.GujieCh[k], normalCellStyle);
                                                }

                                                SetCellValue(row, 96, zongbiao.ZuidaGanmidu, normalCellStyle);
                                                SetCellValue(row, 97, zongbiao.ZuiyouHanshuilv, normalCellStyle);
                                                SetCellValue(row, 98, zongbiao.JingzhiCeyaliXishu, normalCellStyle);

                                                // CiGujieXishu starts at column 99. The interleaved
                                                // band begins at 106, which leaves seven columns for
                                                // it.
                                                for (int k = 0; k < zongbiao.CiGujieXishu.Count; k++)
                                                {
                                                    SetCellValue(row, 99 + k, zongbiao.CiGujieXishu[k], normalCellStyle);
                                                }

                                                #region 固结压缩系数
                                                // Coefficients and moduli share one column band.
                                                // Entry k of GujieYasuoXishu goes to column 106 +
                                                // 2k, and entry k of GujieYasuoMoliang goes to 107 +
                                                // 2k. So k = 3 uses columns 112 and 113, and k = 16
                                                // reaches columns 138 and 139, right before the
                                                // block at 140.
                                                for (int k = 0; k < zongbiao.GujieYasuoXishu.Count; k++)
                                                {
                                                    bool canColum = false;
                                                    // Entry k is left blank when a value it depends on
                                                    // is missing from the record, according to the index
                                                    // list. Entry 0 needs the first value, entry 2 the
                                                    // second, and entry 1 both. Entries 3 to 8 need the
                                                    // values at k - 2 and k - 1. From entry 9 on, the
                                                    // pair widens step by step up to k - 5 and k - 4 for
                                                    // entries 14 to 16. Entries beyond 16 fall to
                                                    // default and are always written.
                                                    switch (k)
                                                    {
                                                        case 0:
                                                            // Example: when 12.5 is not among the record's
                                                            // values, position 0 is -1, so entries 0 and 1 are
                                                            // blank, while entry 2 depends only on position 1.
                                                            if (YuanshiShijianzhuangtaiyaliIndex[0] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 1:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[0] == -1 || YuanshiShijianzhuangtaiyaliIndex[1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 2:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 3:
                                                        case 4:
                                                        case 5:
                                                        case 6:
                                                        case 7:
                                                        case 8:
                                                            // For k = 5 this checks positions 3 and 4, the
                                                            // values 100 and 200, so the entry is written only
                                                            // when both appear in the record.
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 9:
                                                            // k = 9 checks positions 6 and 8, the values 400 and
                                                            // 800, and does not look at 600 at position 7.
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 3] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 10:
                                                        case 11:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 3] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 12:
                                                            // k = 12 checks positions 8 and 10 (800 and 1200).
                                                            // The next case, k = 13, checks positions 8 and 11
                                                            // (800 and 1600).
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 4] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 13:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 5] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 14:
                                                        case 15:
                                                        case 16:
                                                            // Entries 14 to 16 check positions k - 5 and k - 4:
                                                            // entry 14 uses 1000 and 1200, and entry 16 uses
                                                            // 1600 and 3200.
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 5] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 4] == -1)
                                                                canColum = true;
                                                            break;
                                                        default:
                                                            break;
                                                    }

                                                    // A blanked entry still gets the cell style, so the
                                                    // bordered grid stays complete.
                                                    if (canColum)
                                                        SetCellValue(row, 106 + k * 2, "", normalCellStyle);
                                                    else
                                                        SetCellValue(row, 106 + k * 2, zongbiao.GujieYasuoXishu[k], normalCellStyle);
                                                }
                                                #endregion

                                                #region 固结压缩模量
                                                // The modulus band repeats the rules of the
                                                // coefficient band one column to the right. For any
                                                // k present in both lists, a blank coefficient
                                                // therefore sits next to a blank modulus.
                                                for (int k = 0; k < zongbiao.GujieYasuoMoliang.Count; k++)
                                                {
                                                    bool canColum = false;
                                                    switch (k)
                                                    {
                                                        case 0:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[0] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 1:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[0] == -1 || YuanshiShijianzhuangtaiyaliIndex[1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 2:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 3:
                                                        case 4:
                                                        case 5:
                                                        case 6:
                                                        case 7:
                                                        case 8:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 9:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 3] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 1] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 10:
                                                        case 11:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 3] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 12:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 4] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 13:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 5] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 2] == -1)
                                                                canColum = true;
                                                            break;
                                                        case 14:
                                                        case 15:
                                                        case 16:
                                                            if (YuanshiShijianzhuangtaiyaliIndex[k - 5] == -1 || YuanshiShijianzhuangtaiyaliIndex[k - 4] == -1)
                                                                canColum = true;
                                                            break;
                                                        default:
                                                            break;
                                                    }

                                                    if (canColum)
                                                        SetCellValue(row, 107 + k * 2, "", normalCellStyle);
                                                    else
                                                        SetCellValue(row, 107 + k * 2, zongbiao.GujieYasuoMoliang[k], normalCellStyle);
                                                }
                                                #endregion

                                                // Entry k of GujieHezhong is written only when value
                                                // k of the 13 appears in the record. A record
                                                // without 3200 leaves column 152 blank. The index
                                                // list has 13 entries, so a GujieHezhong list longer
                                                // than that makes the lookup throw.
                                                for (int k = 0; k < zongbiao.GujieHezhong.Count; k++)
                                                {
                                                    if (YuanshiShijianzhuangtaiyaliIndex[k] > -1)
                                                    {//固结后g / cm3
                                                        SetCellValue(row, 140 + k, zongbiao.GujieHezhong[k], normalCellStyle);
                                                    }
                                                    else
                                                    {
                                                        SetCellValue(row, 140 + k, "", normalCellStyle);
                                                    }
                                                }

                                                // Same rule for GujieKongxibi, in columns 153 to
                                                // 165.
                                                for (int k = 0; k < zongbiao.GujieKongxibi.Count; k++)
                                                {
                                                    if (YuanshiShijianzhuangtaiyaliIndex[k] > -1)
                                                    {
                                                        SetCellValue(row, 153 + k, zongbiao.GujieKongxibi[k], normalCellStyle);
                                                    }
                                                    else
                                                    {
                                                        SetCellValue(row, 153 + k, "", normalCellStyle);
                                                    }
                                                }

                                                // Columns 166 and 167 follow the two 13-column
                                                // blocks, and column 168 closes the row with the
                                                // right-border style.
                                                SetCellValue(row, 166, zongbiao.TuyangDingming1, normalCellStyle);
                                                SetCellValue(row, 167, zongbiao.TuYanse, normalCellStyle);
                                                SetCellValue(row, 168, zongbiao.Beizhu, rightCellStyle);

                                            }

                                            // After all records are written, every row of every
                                            // page, header rows included, gets the data-row height
                                            // that was read before the loop.
                                            for (int templateRowIndex = 0; templateRowIndex < perRow; templateRowIndex++)
                                                for (int j = 0; j < pageCount; j++)
                                                {
                                                    ActiveSheet.GetRow(j * perRow + templateRowIndex).Height = height;
                                                }

                                            // Resets the selected cell to A1, as in ToInterface1.
                                            ActiveSheet.ActiveCell = new CellAddress(0, 0);
                                        }
                                        #endregion

                                        // Version 2.0 workbooks get three more sheets. Each one is
                                        // paged the same way as sheet 0 and has its own columns.
                                        if (VER == 2.0f)
                                        {
                                            #region 模式二
                                            {
                                                // Sheet 1 uses the same 41-row page with 32 records
                                                // starting at row 8.
                                                ISheet ActiveSheet2 = WorkBook.GetSheetAt(1);
                                                int beginRowIndex2 = 8;

                                                {
                                                    // Same header rows as sheet 0, except that the
                                                    // classification label goes into column 39 of row 5.
                                                    // As on sheet 0, these cells are filled before the
                                                    // pages are copied.
                                                    ActiveSheet2.GetRow(1).GetCell(1).SetCellValue(gongcheng[0].GongchengBianhao);
                                                    ActiveSheet2.GetRow(2).GetCell(1).SetCellValue(gongcheng[0].GongchengMingcheng);
                                                    ActiveSheet2.GetRow(5).GetCell(39).SetCellValue("分类标准:" + gongcheng[0].GuifanMingcheng1);
                                                }

                                                // The first bar restarts for this sheet, so within
                                                // one project it runs from 0 to the record count
                                                // once per sheet.
                                                ProgressBarValue1 = 0;
                                                ProgressBarMax1 = gongcheng.Count;

                                                int perRow2 = 41;
                                                double pernum2 = 32;

                                                short height = ActiveSheet2.GetRow(beginRowIndex2).Height;

                                                // This sheet uses the same 32-record pages, so its
                                                // page count equals that of sheet 0 for the same
                                                // group.
                                                int pageCount = Convert.ToInt32(Math.Floor((gongcheng.Count - 1) / pernum2)) + 1;
                                                for (int rowIndex = 41; rowIndex < pageCount * 41; rowIndex++)
                                                {
                                                    ActiveSheet2.CreateRow(rowIndex);
                                                }

                                                #region 创建新行
                                                {
                                                    // The template copy works as on sheet 0, except that
                                                    // the shared style's font is not set again here.
                                                    for (int templateRowIndex = 0; templateRowIndex < perRow2; templateRowIndex++)
                                                    {
                                                        IRow row1 = ActiveSheet2.GetRow(templateRowIndex);
                                                        short LastCellNum = row1.LastCellNum;

                                                        for (int j = 1; j < pageCount; j++)
                                                        {
                                                            IRow row2 = ActiveSheet2.GetRow(j * perRow2 + templateRowIndex);
                                                            if (row1.RowStyle != null)
                                                                row2.RowStyle = row1.RowStyle;
                                                            row2.Height = row1.Height;

                                                            for (int k = 0; k < LastCellNum; k++)
                                                            {
                                                                ICell cell1 = row1.GetCell(k);
                                                                if (cell1 != null)
                                                                {
                                                                    ICell cell2 = row2.GetCell(k);
                                                                    if (cell2 == null)
                                                                        cell2 = row2.CreateCell(k);

                                                                    cell2.SetCellType(cell1.CellType);
                                                                    cell2.CellStyle = cell1.CellStyle;
                                                                    switch (cell1.CellType)
                                                                    {
                                                                        case NPOI.SS.UserModel.CellType.Blank:
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Boolean:
                                                                            cell2.SetCellValue(cell1.BooleanCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Error:
                                                                            cell2.SetCellErrorValue(cell1.ErrorCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Formula:
                                                                            cell2.SetCellFormula(cell1.CellFormula);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Numeric:
                                                                            cell2.SetCellValue(cell1.NumericCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Unknown:
                                                                        case NPOI.SS.UserModel.CellType.String:
                                                                            HSSFRichTextString newText = new HSSFRichTextString(cell1.StringCellValue);
                                                                            var sourceText = cell1.RichStringCellValue as HSSFRichTextString;
                                                                            for (int l = 0; l < sourceText.Length; l++)
                                                                            {
                                                                                IFont font = WorkBook.GetFontAt(sourceText.GetFontAtIndex(l));
                                                                                if (font.Index > 0)
                                                                                    newText.ApplyFont(l, l + 1, font);
                                                                            }
                                                                            cell2.SetCellValue(newText);
                                                                            break;
                                                                        default:
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Merged regions are duplicated per page exactly as
                                                    // on sheet 0, 41 rows apart.
                                                    int mergedCount = ActiveSheet2.NumMergedRegions;
                                                    for (int m = 1; m < pageCount; m++)
                                                        for (int n = 0; n < mergedCount; n++)
                                                        {
                                                            CellRangeAddress CellRange = ActiveSheet2.GetMergedRegion(n);
                                                            ActiveSheet2.AddMergedRegion(new CellRangeAddress(CellRange.FirstRow + perRow2 * m, CellRange.LastRow + perRow2 * m, CellRange.FirstColumn, CellRange.LastColumn));
                                                        }
                                                }
                                                #endregion

                                                for (int j = 0; j < gongcheng.Count; j++)
                                                {
                                                    bool isBottom = j % pernum2 == pernum2 - 1;

                                                    int pageIndex = Convert.ToInt32(Math.Floor(j / pernum2));

                                                    ProgressBarValue2 = i + 1 + (j + 1) / ((float)10);
                                                    ProgressBarValue1 = j + 1;

                                                    // Row placement matches sheet 0. Record 40 lands on
                                                    // page 1 in slot 8, at row 41 + 8 + 8 = 57.
                                                    IRow row = ActiveSheet2.CreateRow(pageIndex * perRow2 + j % Convert.ToInt32(pernum2) + beginRowIndex2);
                                                    var zongbiao = gongcheng[j];

                                                    var leftCellStyle = isBottom ? leftBottomCellStyle : this.leftCellStyle;
                                                    var rightCellStyle = isBottom ? rightBottomCellStyle : this.rightCellStyle;
                                                    var normalCellStyle = isBottom ? bottomCellStyle : this.normalCellStyle;

                                                    List<float> YuanshiShijianzhuangtaiyali = zongbiao.YuanshiShujuShiyanYali.Select(s => Convert.ToSingle("0" + s)).ToList();
                                                    List<int> YuanshiShijianzhuangtaiyaliIndex = new List<int>();
                                                    foreach (var yali in new float[] { 12.5f, 25, 50, 100, 200, 300, 400, 600, 800, 1000, 1200, 1600, 3200 })
                                                    {
                                                        YuanshiShijianzhuangtaiyaliIndex.Add(YuanshiShijianzhuangtaiyali.FindIndex(s => s == yali));
                                                    }

                                                    SetCellValue(row, 0, j + 1, leftCellStyle);
                                                    SetCellValue(row, 1, zongbiao.TuyangBianhao, normalCellStyle);
                                                    // Column 2 holds one of two labels, chosen by
                                                    // whether Midu is empty after trimming. A null Midu
                                                    // makes Trim throw.
                                                    SetCellValue(row, 2, zongbiao.Midu.Trim() == "" ? "扰动" : "原状", normalCellStyle);
                                                    SetCellValue(row, 3, zongbiao.QutuShendu, normalCellStyle);
                                                    SetCellValue(row, 4, zongbiao.Hanshuilv, normalCellStyle);
                                                    SetCellValue(row, 5, zongbiao.Midu, normalCellStyle);
                                                    SetCellValue(row, 6, zongbiao.Bizhong, normalCellStyle);
                                                    SetCellValue(row, 7, zongbiao.Baohedu, normalCellStyle);
                                                    SetCellValue(row, 8, zongbiao.Kongxibi, normalCellStyle);
                                                    SetCellValue(row, 9, zongbiao.Kongxidu, normalCellStyle);
                                                    SetCellValue(row, 10, zongbiao.Yexian, normalCellStyle);
                                                    SetCellValue(row, 11, zongbiao.Suxian, normalCellStyle);
                                                    SetCellValue(row, 12, zongbiao.SuxingZhishu, normalCellStyle);
                                                    SetCellValue(row, 13, zongbiao.YexingZhishu, normalCellStyle);

                                                    // Entry 5 of the reordered coefficient and modulus
                                                    // lists again, here in columns 14 and 15.
                                                    SetCellValue(row, 14, zongbiao.GujieYasuoXishu[5], normalCellStyle);
                                                    SetCellValue(row, 15, zongbiao.GujieYasuoMoliang[5], normalCellStyle);

                                                    SetCellValue(row, 16, zongbiao.ZhijianGujieKuaijianNianjuli, normalCellStyle);
                                                    SetCellValue(row, 17, zongbiao.ZhijianGujieKuaijianMocajiao, normalCellStyle);
                                                    SetCellValue(row, 18, zongbiao.ZhijianKuaijianNianjuli, normalCellStyle);
                                                    SetCellValue(row, 19, zongbiao.ZhijianKuaijianMocajiao, normalCellStyle);
                                                    SetCellValue(row, 20, zongbiao.ZhijianManjianNianjuli, normalCellStyle);
                                                    SetCellValue(row, 21, zongbiao.ZhijianManjianMocajiao, normalCellStyle);

                                                    SetCellValue(row, 22, zongbiao.WucexianYuanzhuang, normalCellStyle);
                                                    SetCellValue(row, 23, zongbiao.WucexianChongsu, normalCellStyle);
                                                    SetCellValue(row, 24, zongbiao.WucexianLingmindu, normalCellStyle);

                                                    // KeliZucheng fills columns from 25 onward. The next
                                                    // fixed column is 39, so 14 entries fit, as on sheet
                                                    // 0.
                                                    for (int k = 0; k < zongbiao.KeliZucheng.Count; k++)
                                                    {
                                                        SetCellValue(row, 25 + k, zongbiao.KeliZucheng[k], normalCellStyle);
                                                    }

                                                    SetCellValue(row, 39, zongbiao.JingzhiCeyaliXishu, normalCellStyle);
                                                    SetCellValue(row, 40, "", normalCellStyle);
                                                    SetCellValue(row, 41, zongbiao.TuyangDingming1, normalCellStyle);
                                                    SetCellValue(row, 42, zongbiao.TuYanse, normalCellStyle);
                                                    // Column 43 is this sheet's last column and gets the
                                                    // right-border style, or the corner style on a
                                                    // page's last slot.
                                                    SetCellValue(row, 43, zongbiao.Beizhu, rightCellStyle);
                                                }

                                                // Heights are set the same way as on sheet 0, using
                                                // this sheet's own data-row height.
                                                for (int templateRowIndex = 0; templateRowIndex < perRow2; templateRowIndex++)
                                                    for (int j = 0; j < pageCount; j++)
                                                    {
                                                        ActiveSheet2.GetRow(j * perRow2 + templateRowIndex).Height = height;
                                                    }

                                                ActiveSheet2.ActiveCell = new CellAddress(0, 0);
                                            }
                                            #endregion

                                            #region 固结
                                            {
                                                // Sheet 2 has no label cell in row 5. Only the
                                                // project number and name are filled.
                                                ISheet ActiveSheet3 = WorkBook.GetSheetAt(2);
                                                int beginRowIndex3 = 8;

                                                {
                                                    ActiveSheet3.GetRow(1).GetCell(1).SetCellValue(gongcheng[0].GongchengBianhao);
                                                    ActiveSheet3.GetRow(2).GetCell(1).SetCellValue(gongcheng[0].GongchengMingcheng);
                                                }

                                                ProgressBarValue1 = 0;
                                                ProgressBarMax1 = gongcheng.Count;

                                                int perRow3 = 41;
                                                double pernum3 = 32;

                                                short height = ActiveSheet3.GetRow(beginRowIndex3).Height;

                                                // Again 32 records per 41-row page, so 70 records
                                                // need three pages.
                                                int pageCount = Convert.ToInt32(Math.Floor((gongcheng.Count - 1) / pernum3)) + 1;
                                                for (int rowIndex = 41; rowIndex < pageCount * 41; rowIndex++)
                                                {
                                                    ActiveSheet3.CreateRow(rowIndex);
                                                }

                                                #region 创建新行
                                                {
                                                    for (int templateRowIndex = 0; templateRowIndex < perRow3; templateRowIndex++)
                                                    {
                                                        IRow row1 = ActiveSheet3.GetRow(templateRowIndex);
                                                        short LastCellNum = row1.LastCellNum;

                                                        for (int j = 1; j < pageCount; j++)
                                                        {
                                                            // Template row r on page j is row j * 41 + r, the
                                                            // same mapping used on sheets 0 and 1.
                                                            IRow row2 = ActiveSheet3.GetRow(j * perRow3 + templateRowIndex);
                                                            if (row1.RowStyle != null)
                                                                row2.RowStyle = row1.RowStyle;
                                                            row2.Height = row1.Height;

                                                            for (int k = 0; k < LastCellNum; k++)
                                                            {
                                                                ICell cell1 = row1.GetCell(k);
                                                                if (cell1 != null)
                                                                {
                                                                    ICell cell2 = row2.GetCell(k);
                                                                    if (cell2 == null)
                                                                        cell2 = row2.CreateCell(k);

                                                                    cell2.SetCellType(cell1.CellType);
                                                                    cell2.CellStyle = cell1.CellStyle;
                                                                    switch (cell1.CellType)
                                                                    {
                                                                        case NPOI.SS.UserModel.CellType.Blank:
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Boolean:
                                                                            cell2.SetCellValue(cell1.BooleanCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Error:
                                                                            cell2.SetCellErrorValue(cell1.ErrorCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Formula:
                                                                            cell2.SetCellFormula(cell1.CellFormula);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Numeric:
                                                                            cell2.SetCellValue(cell1.NumericCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Unknown:
                                                                        case NPOI.SS.UserModel.CellType.String:
                                                                            HSSFRichTextString newText = new HSSFRichTextString(cell1.StringCellValue);
                                                                            var sourceText = cell1.RichStringCellValue as HSSFRichTextString;
                                                                            for (int l = 0; l < sourceText.Length; l++)
                                                                            {
                                                                                IFont font = WorkBook.GetFontAt(sourceText.GetFontAtIndex(l));
                                                                                if (font.Index > 0)
                                                                                    newText.ApplyFont(l, l + 1, font);
                                                                            }
                                                                            cell2.SetCellValue(newText);
                                                                            break;
                                                                        default:
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    int mergedCount = ActiveSheet3.NumMergedRegions;
                                                    for (int m = 1; m < pageCount; m++)
                                                        for (int n = 0; n < mergedCount; n++)
                                                        {
                                                            CellRangeAddress CellRange = ActiveSheet3.GetMergedRegion(n);
                                                            // Each template merged region is repeated 41 rows
                                                            // further down for every extra page.
                                                            ActiveSheet3.AddMergedRegion(new CellRangeAddress(CellRange.FirstRow + perRow3 * m, CellRange.LastRow + perRow3 * m, CellRange.FirstColumn, CellRange.LastColumn));
                                                        }
                                                }
                                                #endregion

                                                for (int j = 0; j < gongcheng.Count; j++)
                                                {
                                                    bool isBottom = j % pernum3 == pernum3 - 1;

                                                    int pageIndex = Convert.ToInt32(Math.Floor(j / pernum3));

                                                    ProgressBarValue2 = i + 1 + (j + 1) / ((float)10);
                                                    ProgressBarValue1 = j + 1;

                                                    // Record 31 goes to row 39 and takes the
                                                    // bottom-border styles chosen through isBottom.
                                                    IRow row = ActiveSheet3.CreateRow(pageIndex * perRow3 + j % Convert.ToInt32(pernum3) + beginRowIndex3);
                                                    var zongbiao = gongcheng[j];

                                                    var leftCellStyle = isBottom ? leftBottomCellStyle : this.leftCellStyle;
                                                    var rightCellStyle = isBottom ? rightBottomCellStyle : this.rightCellStyle;
                                                    var normalCellStyle = isBottom ? bottomCellStyle : this.normalCellStyle;

                                                    List<float> YuanshiShijianzhuangtaiyali = zongbiao.YuanshiShujuShiyanYali.Select(s => Convert.ToSingle("0" + s)).ToList();
                                                    List<int> YuanshiShijianzhuangtaiyaliIndex = new List<int>();

                                                    #region 参数转换
                                                    foreach (var yali in new float[] { 12.5f, 25, 50, 100, 200, 300, 400, 600, 800, 1000, 1200, 1600, 3200 })
                                                    {
                                                        YuanshiShijianzhuangtaiyaliIndex.Add(YuanshiShijianzhuangtaiyali.FindIndex(s => s == yali));
                                                    }
                                                    #endregion

                                                    SetCellValue(row, 0, j + 1, leftCellStyle);
                                                    SetCellValue(row, 1, zongbiao.TuyangBianhao, normalCellStyle);
                                                    SetCellValue(row, 2, zongbiao.QutuShendu, normalCellStyle);
                                                    SetCellValue(row, 3, zongbiao.XianqiGujieYali, normalCellStyle);
                                                    SetCellValue(row, 4, zongbiao.YasuoZhishu, normalCellStyle);
                                                    SetCellValue(row, 5, zongbiao.HuitanZhishu, normalCellStyle);

                                                    SetCellValue(row, 6, zongbiao.CyrivexUUNianjuli, normalCellStyle);
                                                    SetCellValue(row, 7, zongbiao.CyrivexUUMocajiao, normalCellStyle);
                                                    SetCellValue(row, 8, zongbiao.CyrivexNianjuli1, normalCellStyle);
                                                    SetCellValue(row, 9, zongbiao.CyrivexMocajiao1, normalCellStyle);
                                                    SetCellValue(row, 10, zongbiao.CyrivexNianjuli2, normalCellStyle);
                                                    SetCellValue(row, 11, zongbiao.CyrivexMocajiao2, normalCellStyle);
                                                    SetCellValue(row, 12, zongbiao.CyrivexCDNianjuli, normalCellStyle);
                                                    SetCellValue(row, 13, zongbiao.CyrivexCDMocajiao, normalCellStyle);

                                                    SetCellValue(row, 14, zongbiao.ShentouXishuChuizhi, normalCellStyle);
                                                    SetCellValue(row, 15, zongbiao.ShentouXishuShuiping, normalCellStyle);

                                                    // Writes GujieCv entries 1 to Count - 4, skipping
                                                    // the first entry and the last three. With 8
                                                    // entries, entries 1 to 4 fill columns 16 to 19. A
                                                    // list of three or fewer writes nothing.
                                                    for (int k = 0; k < zongbiao.GujieCv.Count - 3; k++)
                                                    {
                                                        SetCellValue(row, 16 + k, zongbiao.GujieCv[k + 1], normalCellStyle);
                                                    }

                                                    // Same slice of GujieCh, starting at column 21; an
                                                    // 8-entry list fills columns 21 to 24.
                                                    for (int k = 0; k < zongbiao.GujieCh.Count - 3; k++)
                                                    {
                                                        SetCellValue(row, 21 + k, zongbiao.GujieCh[k + 1], normalCellStyle);
                                                    }

                                                    //固结系数            
                                                    for (int k = 0; k < zongbiao.CiGujieXishu.Count; k++)
                                                    {
                                                        // CiGujieXishu fills columns from 26 onward. The
                                                        // fixed columns resume at 31, so five entries fit.
                                                        SetCellValue(row, 26 + k, zongbiao.CiGujieXishu[k], normalCellStyle);
                                                    }

                                                    SetCellValue(row, 31, zongbiao.XiangduiMidu, normalCellStyle);

                                                    SetCellValue(row, 32, zongbiao.ZuidaGanmidu, normalCellStyle);
                                                    SetCellValue(row, 33, zongbiao.ZuiyouHanshuilv, normalCellStyle);

                                                    SetCellValue(row, 34, zongbiao.TianranPojiaoGan, normalCellStyle);
                                                    // Column 35 ends this sheet's row and gets the
                                                    // right-border style.
                                                    SetCellValue(row, 35, zongbiao.TianranPojiaoShuixia, rightCellStyle);
                                                }

                                                for (int templateRowIndex = 0; templateRowIndex < perRow3; templateRowIndex++)
                                                    for (int j = 0; j < pageCount; j++)
                                                    {
                                                        ActiveSheet3.GetRow(j * perRow3 + templateRowIndex).Height = height;
                                                    }

                                                ActiveSheet3.ActiveCell = new CellAddress(0, 0);
                                            }
                                            #endregion

                                            #region 物理
                                            {
                                                // Sheet 3 uses a 40-row page with data starting at
                                                // row 7, unlike the 41-row pages with data at row 8
                                                // on the other sheets.
                                                ISheet ActiveSheet4 = WorkBook.GetSheetAt(3);
                                                int beginRowIndex4 = 7;

                                                {
                                                    ActiveSheet4.GetRow(1).GetCell(1).SetCellValue(gongcheng[0].GongchengBianhao);
                                                    ActiveSheet4.GetRow(2).GetCell(1).SetCellValue(gongcheng[0].GongchengMingcheng);
                                                }

                                                ProgressBarValue1 = 0;
                                                ProgressBarMax1 = gongcheng.Count;

                                                int perRow4 = 40;
                                                // Still 32 records per page, so rows 7 to 38 of each
                                                // page hold data.
                                                double pernum4 = 32;

                                                short height = ActiveSheet4.GetRow(beginRowIndex4).Height;

                                                int pageCount = Convert.ToInt32(Math.Floor((gongcheng.Count - 1) / pernum4)) + 1;
                                                // Extra rows start at 40 here, which matches this
                                                // sheet's page length.
                                                for (int rowIndex = perRow4; rowIndex < pageCount * perRow4; rowIndex++)
                                                {
                                                    ActiveSheet4.CreateRow(rowIndex);
                                                }

                                                #region 创建新行
                                                {
                                                    for (int templateRowIndex = 0; templateRowIndex < perRow4; templateRowIndex++)
                                                    {
                                                        IRow row1 = ActiveSheet4.GetRow(templateRowIndex);
                                                        short LastCellNum = row1.LastCellNum;

                                                        for (int j = 1; j < pageCount; j++)
                                                        {
                                                            // Template row r on page j maps to row j * 40 + r,
                                                            // so template row 7 on page 1 is row 47.
                                                            IRow row2 = ActiveSheet4.GetRow(j * perRow4 + templateRowIndex);
                                                            if (row1.RowStyle != null)
                                                                row2.RowStyle = row1.RowStyle;
                                                            row2.Height = row1.Height;

                                                            for (int k = 0; k < LastCellNum; k++)
                                                            {
                                                                ICell cell1 = row1.GetCell(k);
                                                                if (cell1 != null)
                                                                {
                                                                    ICell cell2 = row2.GetCell(k);
                                                                    if (cell2 == null)
                                                                        cell2 = row2.CreateCell(k);

                                                                    cell2.SetCellType(cell1.CellType);
                                                                    cell2.CellStyle = cell1.CellStyle;
                                                                    switch (cell1.CellType)
                                                                    {
                                                                        case NPOI.SS.UserModel.CellType.Blank:
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Boolean:
                                                                            cell2.SetCellValue(cell1.BooleanCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Error:
                                                                            cell2.SetCellErrorValue(cell1.ErrorCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Formula:
                                                                            cell2.SetCellFormula(cell1.CellFormula);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Numeric:
                                                                            cell2.SetCellValue(cell1.NumericCellValue);
                                                                            break;
                                                                        case NPOI.SS.UserModel.CellType.Unknown:
                                                                        case NPOI.SS.UserModel.CellType.String:
                                                                            HSSFRichTextString newText = new HSSFRichTextString(cell1.StringCellValue);
                                                                            var sourceText = cell1.RichStringCellValue as HSSFRichTextString;
                                                                            for (int l = 0; l < sourceText.Length; l++)
                                                                            {
                                                                                IFont font = WorkBook.GetFontAt(sourceText.GetFontAtIndex(l));
                                                                                if (font.Index > 0)
                                                                                    newText.ApplyFont(l, l + 1, font);
                                                                            }
                                                                            cell2.SetCellValue(newText);
                                                                            break;
                                                                        default:
                                                                            break;
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }

                                                    int mergedCount = ActiveSheet4.NumMergedRegions;
                                                    for (int m = 1; m < pageCount; m++)
                                                        for (int n = 0; n < mergedCount; n++)
                                                        {
                                                            CellRangeAddress CellRange = ActiveSheet4.GetMergedRegion(n);
                                                            // Merged regions move by 40 rows per page on this
                                                            // sheet.
                                                            ActiveSheet4.AddMergedRegion(new CellRangeAddress(CellRange.FirstRow + perRow4 * m, CellRange.LastRow + perRow4 * m, CellRange.FirstColumn, CellRange.LastColumn));
                                                        }
                                                }
                                                #endregion

                                                for (int j = 0; j < gongcheng.Count; j++)
                                                {
                                                    bool isBottom = j % pernum4 == pernum4 - 1;

                                                    int pageIndex = Convert.ToInt32(Math.Floor(j / pernum4));

                                                    ProgressBarValue2 = i + 1 + (j + 1) / ((float)10);
                                                    ProgressBarValue1 = j + 1;

                                                    // Record 33 lands on page 1 at row 40 + 1 + 7 = 48.
                                                    IRow row = ActiveSheet4.CreateRow(pageIndex * perRow4 + j % Convert.ToInt32(pernum4) + beginRowIndex4);
                                                    var zongbiao = gongcheng[j];

                                                    var leftCellStyle = isBottom ? leftBottomCellStyle : this.leftCellStyle;
                                                    var rightCellStyle = isBottom ? rightBottomCellStyle : this.rightCellStyle;
                                                    var normalCellStyle = isBottom ? bottomCellStyle : this.normalCellStyle;

                                                    List<float> YuanshiShijianzhuangtaiyali = zongbiao.YuanshiShujuShiyanYali.Select(s => Convert.ToSingle("0" + s)).ToList();
                                                    List<int> YuanshiShijianzhuangtaiyaliIndex = new List<int>();

                                                    #region 参数转换
                                                    foreach (var yali in new float[] { 12.5f, 25, 50, 100, 200, 300, 400, 600, 800, 1000, 1200, 1600, 3200 })
                                                    {
                                                        YuanshiShijianzhuangtaiyaliIndex.Add(YuanshiShijianzhuangtaiyali.FindIndex(s => s == yali));
                                                    }

                                                    SetCellValue(row, 0, j + 1, leftCellStyle);
                                                    SetCellValue(row, 1, zongbiao.TuyangBianhao, normalCellStyle);
                                                    SetCellValue(row, 2, zongbiao.QutuShendu, normalCellStyle);

                                                    // GujieHezhong fills columns 3 to 15 and
                                                    // GujieKongxibi fills columns 19 to 31. In both,
                                                    // entry k is blanked when value k of the 13 is
                                                    // missing, as on sheet 0.
                                                    for (int k = 0; k < zongbiao.GujieHezhong.Count; k++)
                                                    {
                                                        if (YuanshiShijianzhuangtaiyaliIndex[k] > -1)
                                                        {
                                                            SetCellValue(row, 3 + k, zongbiao.GujieHezhong[k], normalCellStyle);
                                                        }
                                                        else
                                                        {
                                                            SetCellValue(row, 3 + k, "", normalCellStyle);
                                                        }
                                                    }

                                                    // Columns 16 to 18 sit between the two 13-column
                                                    // blocks.
                                                    SetCellValue(row, 16, zongbiao.Hanshuilv, normalCellStyle);
                                                    SetCellValue(row, 17, zongbiao.Midu, normalCellStyle);
                                                    SetCellValue(row, 18, zongbiao.Bizhong, normalCellStyle);

                                                    for (int k = 0; k < zongbiao.GujieKongxibi.Count; k++)
                                                    {
                                                        if (YuanshiShijianzhuangtaiyaliIndex[k] > -1)
                                                        {
                                                            SetCellValue(row, 19 + k, zongbiao.GujieKongxibi[k], normalCellStyle);
                                                        }
                                                        else
                                                        {
                                                            SetCellValue(row, 19 + k, "", normalCellStyle);
                                                        }
                                                    }

                                                    // Columns 32 and 33 end the row, and column 33 gets
                                                    // the right-border style.
                                                    SetCellValue(row, 32, zongbiao.GujieYasuoXishu[5], normalCellStyle);
                                                    SetCellValue(row, 33, zongbiao.GujieYasuoMoliang[5], rightCellStyle);
                                                    #endregion
                                                }

                                                for (int templateRowIndex = 0; templateRowIndex < perRow4; templateRowIndex++)
                                                    for (int j = 0; j < pageCount; j++)
                                                    {
                                                        ActiveSheet4.GetRow(j * perRow4 + templateRowIndex).Height = height;
                                                    }

                                                ActiveSheet4.ActiveCell = new CellAddress(0, 0);
                                            }
                                            #endregion
                                        }
                                    }
                                    #endregion
                                }
                            }
                            #endregion




                            // As in ToInterface1, the first workbook written is remembered for the
                            // Explorer button.
                            if (firstPath == null)
                                firstPath = OutPath + key + ".xls";

                            // Writes one .xls per project key into Out, replacing any existing
                            // file of the same name. The stream is closed before the next
                            // project's workbook is built.
                            FileStream OutFile = new FileStream(OutPath + key + ".xls", FileMode.Create);
                            WorkBook.Write(OutFile);
                            OutFile.Flush();
                            OutFile.Close();
                        }

                    }

                    // The finishing dialog and its continuation behave as in ToInterface1,
                    // including closing the window whichever button is chosen.
                    DialogManager.ShowMessageAsync(Window, "接口", "接口已生成", MessageDialogStyle.AffirmativeAndNegative,
                                new MetroDialogSettings()
                                {
                                    AffirmativeButtonText = "确定",
                                    NegativeButtonText = "打开接口路径",
                                }).ContinueWith((r) =>
                                {
                                    if (r.Result == MessageDialogResult.Negative)
                                    {
                                        if (firstPath != null)
                                            SelectFile(firstPath);
                                    }

                                    ProgressBarValue1 = 0;
                                    ProgressBarValue2 = 0;
                                    Window.Dispatcher.Invoke(new ThreadStart(() =>
                                    {
                                        Window.Close();
                                    }));
                                });
                }));

            }).ContinueWith(t => Window.Dispatcher.Invoke(new ThreadStart(() =>
                // A job that throws (an empty or cut .dat file, say) ends with its message shown.
                DialogManager.ShowMessageAsync(Window, "接口", t.Exception.GetBaseException().Message, MessageDialogStyle.Affirmative,
                    new MetroDialogSettings() { AffirmativeButtonText = "确定" }))), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Styles for the workbook being built, assigned by ToInterface2 for each project. The row
        /// writers choose among them by column position and by whether the row is the last slot of
        /// a page.
        /// </summary>
        private ICellStyle normalCellStyle;
        private ICellStyle leftCellStyle;
        private ICellStyle rightCellStyle;
        private ICellStyle bottomCellStyle;
        private ICellStyle leftBottomCellStyle;
        private ICellStyle rightBottomCellStyle;

        /// <summary>
        /// value is dynamic, so the cell's SetCellValue overload is picked at run time from the
        /// value's type: strings become text cells, and numbers such as the int sequence counter go
        /// to the numeric overload. An existing cell is reused and has its style replaced;
        /// otherwise the cell is created. Without a style argument, the normalCellStyle field is
        /// used.
        /// </summary>
        private void SetCellValue(IRow row, int columnIndex, dynamic value, ICellStyle cellStyle = null)
        {
            if (cellStyle == null)
                cellStyle = normalCellStyle;

            var cell = row.GetCell(columnIndex);
            if (cell == null)
                cell = row.CreateCell(columnIndex);
            cell.CellStyle = cellStyle;
            cell.SetCellValue(value);
        }

        /// <summary>
        /// Reads the first Marshal.SizeOf(type) bytes as the struct's marshalled layout. They are
        /// copied into a block of unmanaged memory, PtrToStructure builds the struct from that
        /// block, and the block is freed. Bytes past that size are ignored. An array that is too
        /// short returns null, and the callers' cast to a struct type then throws.
        /// </summary>
        private static Object ByteToStruct(Byte[] bytes, Type type)
        {
            int size = Marshal.SizeOf(type);
            if (size > bytes.Length) return null;
            IntPtr structPtr = Marshal.AllocHGlobal(size);

            Marshal.Copy(bytes, 0, structPtr, size);

            Object obj = Marshal.PtrToStructure(structPtr, type);

            Marshal.FreeHGlobal(structPtr);

            return obj; 
        }

        /// <summary>
        /// Looks up an embedded resource by the namespace of the declaring class, then a dot, then
        /// the file name, so a template named X.xls is found as that namespace followed by .X.xls.
        /// GetManifestResourceStream returns null when no resource has that name.
        /// </summary>
        private Stream GetResourceStream(string resourceName)
        {
            var Namespace = MethodInfo.GetCurrentMethod().DeclaringType.Namespace;
            var assembly = System.Reflection.Assembly.GetExecutingAssembly();
            string resourcepath = $"{Namespace}.{resourceName}";
            return assembly.GetManifestResourceStream(resourcepath);
        }
        
        /// <summary>
        /// Starts Explorer with /select, which opens the folder containing filePath with that file
        /// highlighted. The path is quoted so that spaces in it are kept.
        /// </summary>
        private void SelectFile(string filePath)
        {
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("Explorer.exe")
            {
                Arguments = "/select,\"" + filePath + "\""
            });
        }
    }
}
