/*
 * Converts binary .dat test records found in the In folder next to the executable into export
 * files under the Out folder, one per GongchengBianhao group, and reports progress through
 * bindable properties. MainWindowView only hands itself to the static MainWindowViewModel.Window
 * once loaded, and every dialog and dispatcher call in the view model goes through that field, so
 * both jobs need the window loaded first. ToInterface1 writes a tab-separated GB2312 text file and
 * ToInterface2 writes a JSON file with a version line. Both decode records with
 * StructToObjectClass into GujieClass objects and delete the source files they recognise. After
 * the closing message the window closes, and MetroWindow_Closing empties the In folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;
using System.IO;
using PM.Metro.Controls;
using PM.Metro.Controls.Dialogs;
using System.Data;
using Core;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;
using Newtonsoft.Json;
using Path = System.IO.Path;

namespace TORVARIA
{
    /// <summary>
    /// MainWindowView.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindowView : MetroWindow
    {
        public MainWindowView()
        {
            InitializeComponent();


        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Until this runs, the view model has no window from here to dispatch work to or to
            // show dialogs on.
            MainWindowViewModel.Window = this;
        }
    }

    /// <summary>
    /// Exported under its own type so the bootstrapper's GetInstance can find it by contract name
    /// when the root view is requested.
    /// </summary>
    [Export(typeof(MainWindowViewModel))]
    public class MainWindowViewModel : PropertyChangedBase
    {
        /// <summary>
        /// 全局静态windows对象的属性
        /// </summary>
        static public MainWindowView Window { get; set; }
        /// <summary>
        /// Two progress bars, each with a min, max and value. Every setter raises change
        /// notification so bound controls refresh. Only bar 2 is advanced per group during an
        /// export, and both values are reset to 0 after the closing message.
        /// </summary>
        private double progressBarMin1 = 0;
        public double ProgressBarMin1
        {
            get { return progressBarMin1; }
            set
            {
                progressBarMin1 = value;
                NotifyOfPropertyChange(() => ProgressBarMin1);
            }
        }
        private double progressBarMax1 = 100;
        public double ProgressBarMax1
        {
            get { return progressBarMax1; }
            set
            {
                progressBarMax1 = value;
                NotifyOfPropertyChange(() => ProgressBarMax1);
            }
        }
        private double progressBarValue1 = 0;
        public double ProgressBarValue1
        {
            get { return progressBarValue1; }
            set
            {
                progressBarValue1 = value;
                NotifyOfPropertyChange(() => ProgressBarValue1);
            }
        }
        private double progressBarMin2 = 0;
        public double ProgressBarMin2
        {
            get { return progressBarMin2; }
            set
            {
                progressBarMin2 = value;
                NotifyOfPropertyChange(() => ProgressBarMin2);
            }
        }
        private double progressBarMax2 = 100;
        public double ProgressBarMax2
        {
            get { return progressBarMax2; }
            set
            {
                progressBarMax2 = value;
                NotifyOfPropertyChange(() => ProgressBarMax2);
            }
        }
        private double progressBarValue2 = 0;
        public double ProgressBarValue2
        {
            get { return progressBarValue2; }
            set
            {
                progressBarValue2 = value;
                NotifyOfPropertyChange(() => ProgressBarValue2);
            }
        }
        bool isButtonPanelEnabled = true;
        public bool IsButtonPanelEnabled
        {
            get { return isButtonPanelEnabled; }
            set
            {
                isButtonPanelEnabled = value;
                NotifyOfPropertyChange(() => IsButtonPanelEnabled);
            }
        }
        /// <summary>
        /// Builds the text export. The work is started with Task.Factory.StartNew, but the whole
        /// body is marshalled back with Dispatcher.Invoke. As a result, file reading, grouping and
        /// writing all run on the UI thread while the pool task waits on that call.
        /// </summary>
        public void ToInterface1()
        {

            Task.Factory.StartNew(() =>
            {
                Window.Dispatcher.Invoke(new ThreadStart(() =>
                {
                    var basePath = AppDomain.CurrentDomain.BaseDirectory;
                    //文件所在目录
                    var sourceFilePath = basePath + "In\\";
                    //输出目录
                    var outFilePath = basePath + "Out\\";
                    // Only .dat files at the top level of In are read. A missing In folder makes
                    // GetFiles throw, and that exception travels out of Invoke into the
                    // faulted-task continuation.
                    var xpFiles = Directory.GetFiles(sourceFilePath, "*.dat", SearchOption.TopDirectoryOnly);
                    //文件所有数据
                    var datas = new List<GujieClass>();
                    for (int i = 0; i < xpFiles.Length; i++)
                    {
                        // The first line, read as text, decides the format: a line starting with
                        // VER in any case marks a headed file, anything else the older headerless
                        // layout.
                        string Str = File.ReadLines(xpFiles[i]).First();
                        if (Str.ToUpper().StartsWith("VER"))
                        {
                            // Headed files skip a fixed 20-byte prefix before the records; a
                            // headed file shorter than 20 bytes makes GetRange throw.
                            var tmpBytes = File.ReadAllBytes(xpFiles[i]).ToList();
                            var bytes = tmpBytes.GetRange(20, tmpBytes.Count - 20).ToArray();
                            // The three header letters are cut from the original line, so a first
                            // line of Ver1.0 leaves 1.0. Only that exact text is decoded and
                            // deleted; any other version stays in In untouched.
                            Str = Str.Substring(3);
                            if (Str == "1.0")
                            {
                                var filedata = StructToObjectClass<GujieStruct_1_0>.ByteToStruct(bytes);
                                datas.AddRange(filedata.Select(s => GujieClass.GetObject(s)));
                                File.Delete(xpFiles[i]);
                            }
                            // Skips the headerless branch so a headed file is never decoded a
                            // second time as the older layout.
                            continue;
                        }
                        // Headerless files are decoded from byte 0 and then deleted.
                        var xpfileData = StructToObjectClass<GujieStruct_0_0>.ByteToStruct(File.ReadAllBytes(xpFiles[i]));
                        datas.AddRange(xpfileData.Select(s => GujieClass.GetObject(s)));
                        File.Delete(xpFiles[i]);
                    }
                    //按照工程编号归类
                    var datasDic = datas.GroupBy(s => s.GongchengBianhao).ToDictionary(s => s.Key, s => s.ToList());
                    //工程编号
                    var keys = datasDic.Keys.ToList();
                    // The grouping above compares the raw GongchengBianhao case-sensitively, so
                    // keys differing only by case become separate groups and separate files. Bar 2
                    // counts groups, e.g. 3 groups set its maximum to 3 and its value to 1, 2,
                    // then 3.
                    ProgressBarMax2 = keys.Count;
                    // Holds the last file written so the closing dialog can show it in Explorer;
                    // it stays empty when nothing was written.
                    string lastPath = "";
                    for (int i = 0; i < keys.Count; i++)
                    {
                        ProgressBarValue2 = i + 1;
                        var gongCheng = keys[i];
                        var gongList = datasDic[gongCheng];
                        if (gongList.Count > 0)
                        {
                            var writeStr = new StringBuilder();//每个工程 文件内容

                            foreach (var g in gongList)
                            {
                                // Each record becomes a block: a header line, then P, d(1h), d(mm)
                                // and c(mm) lines of tab-prefixed values, then a blank line.
                                writeStr.Append(g.GongchengBianhao + "," + g.ShiyangBianhao + "," + g.ShiyanFangfa.ToString() + ",");
                                // Two boolean fields are written as one of two fixed labels each:
                                // KaituFangxiang picks the direction text, and ShiyangMianji picks
                                // (50cm2) or (30cm2).
                                writeStr.Append((g.KaituFangxiang ? "水平向" : "垂直向") + ",");
                                // Tongdaohao is padded to two digits, e.g. 7 becomes 07.
                                writeStr.Append(g.Tongdaohao.ToString("00") + "->");
                                writeStr.Append((g.ShiyangMianji ? "(50cm2)" : "(30cm2)") + ",");
                                // The digit chosen here is followed directly by the 0 that starts
                                // the next line's text, so the first listed case writes 00 and the
                                // third writes 40. A value not listed adds no digit and leaves a
                                // lone 0.
                                switch (g.HuangtuShuangxianTezheng)
                                {
                                    case GujieClass.HUANGTUTEZHENG.非黄土:
                                        writeStr.Append("0");
                                        break;
                                    case GujieClass.HUANGTUTEZHENG.黄双水上:
                                        writeStr.Append("3");
                                        break;
                                    case GujieClass.HUANGTUTEZHENG.黄双水下:
                                        writeStr.Append("4");
                                        break;
                                    default:
                                        break;
                                }
                                // The date and time of ShiyanRiqi go into two comma-separated
                                // fields, the time on a 24-hour clock.
                                writeStr.AppendLine("0," + g.ShiyanRiqi.ToString("yyyy-MM-dd") + "," + g.ShiyanRiqi.ToString("HH:mm:ss"));
                                writeStr.Append("P(kPa)=");
                                foreach (var y in g.Yali)
                                {
                                    writeStr.Append("\t" + y.ToString());
                                }
                                writeStr.AppendLine();
                                writeStr.Append("d(1h)=");


                                foreach (var val in g.CaijiShuju)
                                {
                                    // Only the last sample of each CaijiShuju series is written;
                                    // an empty series makes Last throw.
                                    writeStr.Append("\t" + val.Last().ToString());
                                }

                                writeStr.AppendLine();
                                writeStr.Append("d(mm)=");
                                foreach (var val in g.WendingShuju)
                                {
                                    writeStr.Append("\t" + val.ToString());
                                }
                                writeStr.AppendLine();
                                writeStr.Append("c(mm)=");
                                foreach (var val in g.YiqiBianxingliang)
                                {
                                    writeStr.Append("\t" + val.ToString());
                                }
                                writeStr.AppendLine();
                                writeStr.AppendLine();
                            }
                            // GetTargetFileName replaces characters Windows rejects in file names.
                            // The same cleaned name is used for both the folder and the .txt file,
                            // so a later run for the same group overwrites that file.
                            var outDir = outFilePath + GetTargetFileName(gongCheng) + "\\";
                            if (!Directory.Exists(outDir))
                            {
                                Directory.CreateDirectory(outDir);
                            }
                            lastPath = outDir + GetTargetFileName(gongCheng) + ".txt";
                            // The text export is written in GB2312, while the JSON export uses
                            // UTF-8.
                            File.WriteAllText(lastPath, writeStr.ToString(), Encoding.GetEncoding("GB2312"));
                        }
                    }
                    // ShowMessageAsync returns at once, and its continuation runs later on a pool
                    // thread. That is why closing the window goes back through the dispatcher.
                    DialogManager.ShowMessageAsync(Window, "接口", "南京智龙接口已生成",
                                                        MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings
                                                        {
                                                            AffirmativeButtonText = "确定",
                                                            NegativeButtonText = "打开接口路径"
                                                        }).ContinueWith(r =>
                                                        {
                                                            // The negative button is the one offering to open
                                                            // the output path; it opens Explorer with the last
                                                            // written file selected.
                                                            if (r.Result == MessageDialogResult.Negative && lastPath != null)
                                                            {
                                                                SelectFile(lastPath);
                                                            }
                                                            // Progress is reset and the window closed whichever
                                                            // button was pressed.
                                                            ProgressBarValue1 = 0;
                                                            ProgressBarValue2 = 0;
                                                            Window.Dispatcher.Invoke(new ThreadStart(() =>
                                                            {
                                                                Window.Close();
                                                                return;
                                                            }));
                                                            return;

                                                        });

                    return;
                }));

            }).ContinueWith(t => Window.Dispatcher.Invoke(new ThreadStart(() =>
                // A job that throws (an empty or cut .dat file, say) ends with its message shown.
                DialogManager.ShowMessageAsync(Window, "接口", t.Exception.GetBaseException().Message, MessageDialogStyle.Affirmative,
                    new MetroDialogSettings() { AffirmativeButtonText = "确定" }))), TaskContinuationOptions.OnlyOnFaulted);
        }

        /// <summary>
        /// Builds the JSON export. Unlike ToInterface1, parsing and record building run on the pool
        /// thread, and only dialogs go through Window.Dispatcher. This thread blocks on task.Wait
        /// until each dialog's follow-up has run, which keeps the writes in step with the user's
        /// answers.
        /// </summary>
        public void ToInterface2()
        {

            Task.Factory.StartNew(new Action(() =>
            {
                //原始数据
                var xpDatas = new List<GujieClass>();

                var basePath = AppDomain.CurrentDomain.BaseDirectory;
                //文件所在目录
                var sourceFilePath = basePath + "In\\";
                //输出目录
                var outFilePath = basePath + "Out\\";
                var xpFiles = Directory.GetFiles(sourceFilePath, "*.dat", SearchOption.TopDirectoryOnly);
                for (int i = 0; i < xpFiles.Length; i++)
                {
                    string Str = File.ReadLines(xpFiles[i]).First();
                    if (Str.ToUpper().StartsWith("VER"))
                    {
                        var tmpBytes = File.ReadAllBytes(xpFiles[i]).ToList();
                        var bytes = tmpBytes.GetRange(20, tmpBytes.Count - 20).ToArray();
                        // The version text is parsed as a number, so 1.0, 1 and 1.00 all match
                        // 1.0f. Text that is not a number makes Convert.ToSingle throw, and other
                        // versions are left in In.
                        var ver = Convert.ToSingle(Str.Substring(3));
                        if (1.0f.Equals(ver))
                        {
                            var filedata = StructToObjectClass<GujieStruct_1_0>.ByteToStruct(bytes);
                            xpDatas.AddRange(filedata.Select(s => GujieClass.GetObject(s)));
                            File.Delete(xpFiles[i]);
                        }

                    }
                    else
                    {
                        var xpfileData = StructToObjectClass<GujieStruct_0_0>.ByteToStruct(File.ReadAllBytes(xpFiles[i]));
                        xpDatas.AddRange(xpfileData.Select(s => GujieClass.GetObject(s)));
                        File.Delete(xpFiles[i]);
                    }
                }



                //按照工程编号归类
                var datasDic = xpDatas.GroupBy(s => s.GongchengBianhao.ToUpper()).ToDictionary(s => s.Key, s => s.ToList());
                //原始工程编号
                var dkeys = datasDic.Keys.ToList();
                // Keys are upper-cased here, so ab1 and AB1 share one group and one file, while
                // the folder and file names still use the first record's own spelling.
                ProgressBarMax2 = dkeys.Count;
                var lastPath = "";
                // task is assigned inside dispatcher callbacks and waited on from this thread,
                // carrying each dialog's follow-up back to the loop.
                Task task = null;
                for (int i = 0; i < dkeys.Count; i++)
                {
                    ProgressBarValue2 = i + 1;

                    var gongChengPrefix = dkeys[i];

                    var xp = datasDic[dkeys[i]];
                    if (xp.Count > 0)
                    {
                        var xpSample = xp[0];

                        var outDir = outFilePath + GetTargetFileName(xpSample.GongchengBianhao) + "\\";
                        if (!Directory.Exists(outDir))
                        {
                            Directory.CreateDirectory(outDir);
                        }

                        // The file name is the cleaned group name plus a yyyyMMddHHmmss stamp and
                        // .Json, so each run proposes a new name in the same folder.
                        var fileName = GetTargetFileName(xpSample.GongchengBianhao) + DateTime.Now.ToString("yyyyMMddHHmmss") + ".Json";

                        var path = outDir + fileName;
                        var datas = new List<Gujie_DrameLio>();


                        foreach (var xpi in xp)
                        {
                            // TestNo joins the upper-cased key and ShiyangBianhao with an
                            // underscore, and it is the identity used when merging. AppCode joins
                            // ShebeiTaihao, Tongdaohao and 50 or 30 with hyphens. TestMethod is
                            // the numeric code from m.
                            var tmp = new Gujie_DrameLio() { TestDate = xpi.ShiyanRiqi.ToString("yyyy-MM-dd"), StartTime = xpi.ShiyanRiqi.ToString("HH:mm:ss"), TestNo = gongChengPrefix + "_" + xpi.ShiyangBianhao, HoleNo = xpi.ZuankongBianhao, SoilSampNo = xpi.ShiyangBianhao, AppCode = xpi.ShebeiTaihao + "-" + xpi.Tongdaohao + "-" + (xpi.ShiyangMianji ? "50" : "30"), TestMethod = (m(xpi.ShiyanFangfa)).ToString(), MeasureData = new List<Gujie_DrameLio_MeasureData>() };
                            // Loads at or below 0 are left out. Yali, YiqiBianxingliang,
                            // CaijiShuju, CaijiShijian, Panwen, WendingShuju and
                            // WendingShujuShijian are all read at the same index j, so they need
                            // matching lengths.
                            for (int j = 0; j < xpi.Yali.Count; j++)
                            {
                                var mm = xpi.Yali[j];
                                if (mm > 0)
                                {
                                    var dmv = new Gujie_DrameLio_MeasureData() { LoadValue = mm, deformation = xpi.YiqiBianxingliang[j], measureList = new List<Gujie_DrameLio_MeasureValue>() };
                                    for (int k = 0; k < xpi.CaijiShuju[j].Count; k++)
                                    {
                                        // A sample value at or below 0 ends this load's series,
                                        // while a sample whose time is at or below 0 is only
                                        // skipped. For values 5, 6, 0, 7, the 7 is never read.
                                        if (!(xpi.CaijiShuju[j][k] > 0))
                                            break;
                                        var times = xpi.CaijiShijian[j][k];
                                        if (times > 0)
                                        {
                                            dmv.measureList.Add(new Gujie_DrameLio_MeasureValue() { Times = times, Value = xpi.CaijiShuju[j][k] });
                                        }


                                    }
                                    // When Panwen is set for this load, the stable reading is
                                    // appended with its time span rounded to whole seconds.
                                    if (xpi.Panwen[j])
                                    {
                                        dmv.measureList.Add(new Gujie_DrameLio_MeasureValue() { Times = Convert.ToInt32(xpi.WendingShujuShijian[j].TotalSeconds), Value = xpi.WendingShuju[j] });
                                    }

                                    tmp.MeasureData.Add(dmv);
                                }


                            }
                            datas.Add(tmp);
                        }

                        // The save dialog must run on the UI thread, so the pool thread blocks
                        // until it returns the chosen path, or an empty string when cancelled. A
                        // cancelled dialog skips this group without writing. OverwritePrompt is
                        // off because an existing file gets the merge question below instead.
                        path = (string)Window.Dispatcher.Invoke(new Func<string>(() =>
                        {
                            var dlg = new Microsoft.Win32.SaveFileDialog
                            {
                                Title = "保存固结接口文件",
                                DefaultExt = ".Json",
                                FileName = fileName,
                                InitialDirectory = outDir,
                                OverwritePrompt = false,
                                Filter = "*.Json|*.Json"
                            };

                            bool? dr = dlg.ShowDialog(Window);
                            if (dr == true)
                            {
                                return dlg.FileName;
                            }
                            else
                                return "";
                        }));
                        if (path != "")
                        {
                            if (File.Exists(path))
                            {

                                // The question is shown through the dispatcher, but its answer
                                // arrives through the continuation stored in task. This thread
                                // waits on that continuation before writing, so datas is final by
                                // then.
                                Window.Dispatcher.Invoke(new Action(() =>
                                {
                                    var ret = DialogManager.ShowMessageAsync(Window, "接口", "接口文件已经存在，覆盖或合并数据文件？",
                                        MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings
                                        {
                                            AffirmativeButtonText = "合并",
                                            NegativeButtonText = "覆盖"
                                        });

                                    task = ret.ContinueWith(r =>
                                    {
                                        // Merge drops the file's first line (the version header)
                                        // and parses the rest as a JSON list. New entries whose
                                        // TestNo is already stored are discarded, and all stored
                                        // entries are appended, so stored data wins on clashes.
                                        // Overwrite keeps only the new entries.
                                        if (r.Result == MessageDialogResult.Affirmative)
                                        {
                                            var dataStr = File.ReadAllLines(path, Encoding.UTF8).ToList();
                                            dataStr.RemoveAt(0);
                                            var dataJson = new StringBuilder();
                                            foreach (var str in dataStr)
                                            {
                                                dataJson.AppendLine(str);
                                            }
                                            var oldData = JsonConvert.DeserializeObject<List<Gujie_DrameLio>>(dataJson.ToString());
                                            var testNos = oldData.Select(s => s.TestNo).ToList();
                                            datas.RemoveAll(s => testNos.Contains(s.TestNo));
                                            datas.AddRange(oldData);
                                        }
                                    });

                                }));
                                task.Wait();
                            }

                            var serizlizer = new JsonSerializer();
                            var dataJson2 = JsonConvert.SerializeObject(datas.ToArray());
                            var writeStr = new StringBuilder();//每个工程 文件内容
                            // The output is the line Ver:1.0 followed by the JSON array, which is
                            // the layout the merge step reads back by dropping the first line.
                            writeStr.AppendLine("Ver:1.0");
                            writeStr.Append(dataJson2);
                            File.WriteAllText(path, writeStr.ToString(), Encoding.UTF8);
                            lastPath = path;
                        }

                    }


                }
                // A single final message after all groups. Waiting on task keeps the background
                // job alive until the user answers and the window closes.
                Window.Dispatcher.Invoke(new Action(() =>
                {
                    var ret = DialogManager.ShowMessageAsync(Window, "接口", "上海顺凯接口已生成",
                                            MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings
                                            {
                                                AffirmativeButtonText = "确定",
                                                NegativeButtonText = "打开接口路径"
                                            });

                    task = ret.ContinueWith(r =>
                    {
                        if (r.Result == MessageDialogResult.Negative && lastPath != null)
                        {
                            SelectFile(lastPath);
                        }
                        ProgressBarValue1 = 0;
                        ProgressBarValue2 = 0;
                        Window.Dispatcher.Invoke(new ThreadStart(() =>
                        {
                            Window.Close();
                            return;
                        }));
                        return;

                    });
                }));
                task.Wait();
                return;
            })).ContinueWith(t => Window.Dispatcher.Invoke(new ThreadStart(() =>
                // A job that throws (an empty or cut .dat file, say) ends with its message shown.
                DialogManager.ShowMessageAsync(Window, "接口", t.Exception.GetBaseException().Message, MessageDialogStyle.Affirmative,
                    new MetroDialogSettings() { AffirmativeButtonText = "确定" }))), TaskContinuationOptions.OnlyOnFaulted);

        }
        /// <summary>
        /// Opens Explorer with the given file highlighted via its /select switch; quoting the path
        /// keeps names with spaces intact.
        /// </summary>
        private void SelectFile(string filePath)
        {
            ProcessStartInfo psi = new ProcessStartInfo("Explorer.exe");
            psi.Arguments = "/select,\"" + filePath + "\"";
            Process.Start(psi);
        }

        /// <summary>
        /// The two arrays are paired by index: each character in the first is replaced by the
        /// full-width form at the same position in the second, so both must keep the same length
        /// and order.
        /// </summary>
        private static string[] fileNoExistWords = { "\\" ,"/",":","*","?","\"","<",">","|"};
        private static string[] fileReplaceWords = { "＼","／","：","＊","？","＂","＜","＞","｜" };

        /// <summary>
        /// Looks up an embedded resource named with this type's namespace as prefix, e.g. x.png
        /// becomes TORVARIA.x.png. GetManifestResourceStream returns null when no such resource
        /// exists.
        /// </summary>
        private Stream GetResourceStream(string resourceName)
        {
            var type = System.Reflection.MethodBase.GetCurrentMethod().DeclaringType;
            var nameSpace = type.Namespace;
            //获取Assembly  
            var assm = System.Reflection.Assembly.GetExecutingAssembly();
            var file = nameSpace + "." + resourceName;
            return assm.GetManifestResourceStream(file);
        }

        /// <summary>
        /// Deletes every file directly in In, including .dat files an export left because of an
        /// unrecognised version. Subfolders are not touched, and a missing In folder makes GetFiles
        /// throw.
        /// </summary>
        public void MetroWindow_Closing()
        {
            var dirPath = AppDomain.CurrentDomain.BaseDirectory + "In\\";
            var fileNames = Directory.GetFiles(dirPath);
            foreach (var file in fileNames)
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Replacements run in array order over the whole string, e.g. A/B?1 becomes A／B？1.
        /// </summary>
        public static string GetTargetFileName(string filename)
        {
            var rfile = filename;
            for (int i = 0; i < fileNoExistWords.Length; i++)
            {
                rfile = rfile.Replace(fileNoExistWords[i], fileReplaceWords[i]);
            }
            return rfile;
        }

        /// <summary>
        /// Maps the test method to the code written as TestMethod: 2, 1 and 3 for the three listed
        /// values, and 4 for any other value.
        /// </summary>
        internal static int m(GujieClass.SHIYANFANGFA ff)
        {
            switch (ff)
            {
                case GujieClass.SHIYANFANGFA.快速固结:
                    return 2;

                case GujieClass.SHIYANFANGFA.标准固结:
                    return 1;

                case GujieClass.SHIYANFANGFA.黄土单线:
                    return 3;
                default:
                    return 4;

            }
        }
    }



}
