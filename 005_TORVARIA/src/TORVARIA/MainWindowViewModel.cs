/*
 * Turns binary shear-test .dat files from the In folder into one JSON interface file. ToInterface1
 * runs on a background task. It reads the .dat files and deletes the ones it converts, then groups
 * their records by test method, project, sample and vertical load, and builds one Zhijian_DrameLio
 * per sample. On the UI thread it asks for a save path and, if the file exists, whether to merge
 * or overwrite, then writes the result. Progress properties change from that task, and dialogs go
 * through the static Window, which the view sets when it loads.
 */
namespace TORVARIA
{
    using Core;
    using Newtonsoft.Json;
    using PM.Metro.Controls;
    using PM.Metro.Controls.Dialogs;
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Data;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using System.Windows;

    /// <summary>
    /// The export lets the bootstrapper's MEF container supply this view model when the root view
    /// is shown.
    /// </summary>
    [Export(typeof(MainWindowViewModel))]
    public class MainWindowViewModel : PropertyChangedBase
    {
        #region FootNote
        /// <summary>
        /// Both maxima start at 100 and are replaced from group counts once a conversion runs.
        /// </summary>
        double progressBarMax1 = 100;
        double progressBarMax2 = 100;
        /// <summary>
        /// 按钮区域是否可用
        /// </summary>
        bool isButtonPanelEnabled = true;
        #endregion

        #region Construct

        /// <summary>
        /// This stays null until MainWindowView's Loaded handler runs, so a conversion started
        /// earlier would fail on the first dialog call.
        /// </summary>
        public static MainWindowView Window { get; set; }
        #endregion
        #region Property

        double progressBarMin1;

        /// <summary>
        /// Each progress setter stores the value and raises NotifyOfPropertyChange, so bound
        /// progress bars follow the updates made from the background task.
        /// </summary>
        public double ProgressBarMin1
        {
            get { return progressBarMin1; }
            set
            {
                progressBarMin1 = value;
                NotifyOfPropertyChange(() => ProgressBarMin1);
            }
        }

        public double ProgressBarMax1
        {
            get { return progressBarMax1; }
            set
            {
                progressBarMax1 = value;
                NotifyOfPropertyChange(() => ProgressBarMax1);
            }
        }

        double progressBarValue1 = 0;

        public double ProgressBarValue1
        {
            get { return progressBarValue1; }
            set
            {
                progressBarValue1 = value;
                NotifyOfPropertyChange(() => ProgressBarValue1);
            }
        }

        double progressBarMin2;

        public double ProgressBarMin2
        {
            get { return progressBarMin2; }
            set
            {
                progressBarMin2 = value;
                NotifyOfPropertyChange(() => ProgressBarMin2);
            }
        }

        public double ProgressBarMax2
        {
            get { return progressBarMax2; }
            set
            {
                progressBarMax2 = value;
                NotifyOfPropertyChange(() => ProgressBarMax2);
            }
        }

        double progressBarValue2 = 0;

        public double ProgressBarValue2
        {
            get { return progressBarValue2; }
            set
            {
                progressBarValue2 = value;
                NotifyOfPropertyChange(() => ProgressBarValue2);
            }
        }

        /// <summary>
        /// 按钮区域是否可用
        /// </summary>
        public bool IsButtonPanelEnabled
        {
            // Raises a change notification so the bound button area can be enabled or disabled.
            get { return isButtonPanelEnabled; }
            set
            {
                isButtonPanelEnabled = value;
                NotifyOfPropertyChange(() => IsButtonPanelEnabled);
            }
        }

        #endregion

        #region Method
        /// <summary>
        /// Returns at once, because all work runs on a thread-pool task. If that task throws, the
        /// OnlyOnFaulted continuation at the end shows the base exception's message on the UI
        /// thread.
        /// </summary>
        public void ToInterface1()
        {
            Task.Factory.StartNew(() =>
                {
                    #region 生成直剪数据接口
                    var dir1 = AppDomain.CurrentDomain.BaseDirectory;

                    var inDir = dir1 + "In\\";
                    var outDir = dir1 + "Out\\";

                    // Only .dat files directly in In are read, not those in subfolders. GetFiles
                    // throws if In does not exist, and that error ends in the error dialog.
                    var files = Directory.GetFiles(inDir, "*.dat", SearchOption.TopDirectoryOnly);

                    List<ZhijianClass> alist = new List<ZhijianClass>();

                    string path = "";

                    //读取数据
                    for (int i = 0; i < files.Length; i++)
                    {
                        // The first line is read as text to check for a header. A file whose first
                        // line starts with VER, in any case, has 20 bytes skipped before its
                        // structs are parsed. The text after the first three characters is the
                        // version, so "VER1.0" gives 1.
                        var firstdate = File.ReadLines(files[i]).First();
                        if (firstdate.ToUpper().StartsWith("VER"))
                        {
                            var fileList = File.ReadAllBytes(files[i]).ToList();
                            var properties = fileList.GetRange(20, fileList.Count - 20).ToArray();
                            var filever = Convert.ToSingle(firstdate.Substring(3));
                            // Only version 1 is converted. A file with another version is neither
                            // read nor deleted, so it stays in In and is met again on the next
                            // run.
                            if (1f.Equals(filever))
                            {
                                var klist1 = StructToObjectClass<ZhijianStruct_1_0>.ByteToStruct(properties);
                                // Each struct parsed from the bytes becomes one ZhijianClass
                                // record through GetObject.
                                alist.AddRange(klist1.Select(s => ZhijianClass.GetObject(s)));
                                File.Delete(files[i]);
                            }
                        }
                        else
                        {
                            // A file without a header is parsed whole as version 1.0 structs and
                            // then deleted.
                            var klist1 = StructToObjectClass<ZhijianStruct_1_0>.ByteToStruct(File.ReadAllBytes(files[i]));
                            alist.AddRange(klist1.Select(s => ZhijianClass.GetObject(s)));
                            //删除已经打开过的文件
                            File.Delete(files[i]);
                        }


                    }

                    //分组
                    var dic1 = alist
                        .GroupBy(a => a.ShiyanFangfa)
                        .ToDictionary(a => a.Key,
                        a => a.GroupBy(s => s.GongchengBianhao.Trim()).ToDictionary(s => s.Key,
                            s => s.GroupBy(d => d.ShiyangBianhaoReal).ToDictionary(d => d.Key,
                                d => d.GroupBy(m => m.ChuizhiYali).ToDictionary(m => m.Key, m => m.OrderBy(k => k.ShiyangBianhaoEnd).ToList()))));

                    // dic1 nests four levels: test method, then project number, then sample
                    // number, then vertical load, ending in records ordered by ShiyangBianhaoEnd.
                    // Project numbers are trimmed first, so numbers that differ only in
                    // surrounding spaces share a group.
                    var f1List = dic1.Keys.ToList();


                    // Bar 1 counts project groups summed over all methods and advances once per
                    // project below. Two methods with 3 and 2 projects give a maximum of 5.
                    ProgressBarMax1 = dic1.Sum(s => s.Value.Count);
                    ProgressBarValue1 = 0;

                    List<Zhijian_DrameLio> shanghaiList = new List<Zhijian_DrameLio>();
                    for (int i = 0; i < f1List.Count; i++)
                    {
                        var testMethod = f1List[i];

                        // Any method value outside these four cases leaves the code empty, and
                        // that empty code then appears in TestNo and TestMethod.
                        string testMethod1 = "";
                        switch (testMethod)
                        {
                            case ZhijianClass.SHIYANFANGFA.快剪: testMethod1 = "Q"; break;
                            case ZhijianClass.SHIYANFANGFA.固结快剪: testMethod1 = "Cq"; break;
                            case ZhijianClass.SHIYANFANGFA.慢剪: testMethod1 = "S"; break;
                            case ZhijianClass.SHIYANFANGFA.反复剪: testMethod1 = "Rs"; break;
                        }

                        var dic2 = dic1[testMethod];
                        var goungcheng1 = dic1[testMethod].Keys.ToList();
                        for (int j = 0; j < goungcheng1.Count; j++)
                        {
                            ProgressBarValue1 += 1;
                            var toughName1 = goungcheng1[j];

                            // The dictionary keys are trimmed, so the untrimmed project number is
                            // taken from the group's first record. That value is used for folders,
                            // ProjectNo and TestNo.
                            var toughName2 = dic2[toughName1].First().Value.First().Value.First().GongchengBianhao;
                            //将试验数据分文件存储
                            if (!Directory.Exists(outDir + GetTargetFileName(toughName2) + "\\"))
                            {
                                // Each project gets a folder under Out, named through
                                // GetTargetFileName so that reserved characters cannot break the
                                // path.
                                Directory.CreateDirectory(outDir + GetTargetFileName(toughName2) + "\\");
                            }
                            // path is overwritten for each project, so after the loops it holds
                            // the timestamped name of the last project. It only serves as the save
                            // dialog's default, while shanghaiList gathers every project. If it is
                            // still empty afterwards, no group was found.
                            path = outDir + GetTargetFileName(toughName2) + "\\" + GetTargetFileName(toughName2) + DateTime.Now.ToString("yyyyMMddHHmmss") + ".Json";

                            var holeDic1 = dic2[toughName1];
                            var holeDic1Keys = holeDic1.Keys.ToList();
                            // Bar 2 restarts for each project and counts that project's samples.
                            ProgressBarMax2 = holeDic1Keys.Count;
                            ProgressBarValue2 = 0;

                            for (int k = 0; k < holeDic1Keys.Count; k++)
                            {
                                ProgressBarValue2 = k + 1;
                                var key1 = holeDic1Keys[k];

                                var pDic1 = holeDic1[key1];
                                var pDic1Keys = pDic1.Keys.ToList();

                                Zhijian_DrameLio s1;
                                // TestNo joins project, sample and method code; project P1, sample
                                // 3 and code Q give P1_3_Q. The merge step matches records by this
                                // value.
                                s1 = new Zhijian_DrameLio() { ProjectNo = toughName2, SoilSampNo = key1, TestNo = toughName2 + "_" + key1 + "_" + testMethod1, TestMethod = testMethod1 };

                                for (int s = 0; s < pDic1Keys.Count; s++)
                                {
                                    var pm = pDic1Keys[s];
                                    var zhijianClassList = pDic1[pm];

                                    // Records sharing one load are joined. The readings of the
                                    // later records, in ShiyangBianhaoEnd order, are appended to
                                    // the first record's CaijiShuju, which is changed in place.
                                    // All other fields come from the first record alone.
                                    for (int i1 = 1; i1 < zhijianClassList.Count; i1++)
                                    {
                                        zhijianClassList[0].CaijiShuju.AddRange(zhijianClassList[i1].CaijiShuju);
                                    }

                                    var item = zhijianClassList[0];

                                    // LoadValue is the vertical-load key of this group, and the
                                    // calibration comes from the group's first record.
                                    var h1 = new Zhijian_DrameLioData() { LoadValue = pm, Calibration = item.LianglihuanXishu };

                                    // With JianqieSulv 0.8 and CaijiShijian 15, the third reading
                                    // gets Weiyi 0.8 × 15 × 3 / 60 = 0.6. The list count read
                                    // before each Add supplies the 1-based index.
                                    foreach (var c1 in item.CaijiShuju)
                                    {
                                        // Reading n (from 1) is taken n intervals into the shear: rate (mm/min) x n x interval (s) / 60.
                                        h1.measureList.Add(new Zhijian_DrameLioDetail() { Value = c1, Weiyi = item.JianqieSulv * item.CaijiShijian * (h1.measureList.Count + 1) / 60 });
                                    }

                                    // The hole number and gather time are taken from the first
                                    // load group's record. Its ShiyanRiqi is stored as text in
                                    // yyyy-MM-dd HH:mm:ss form.
                                    if (s == 0)
                                    {
                                        s1.HoleNo = item.ZuankongBianhao;
                                        s1.GatherTime = item.ShiyanRiqi.ToString("yyyy-MM-dd HH:mm:ss");
                                    }

                                    s1.MeasureData.Add(h1);

                                }

                                shanghaiList.Add(s1);
                            }
                        }

                    }

                    // This is assigned inside the dispatcher calls below and waited on from this
                    // background thread.
                    Task task = null;

                    // An empty path means no record was grouped, so only a message is shown and
                    // nothing is written.
                    if (path == "")
                    {
                        Window.Dispatcher.Invoke(new Action(() =>
                        {
                            DialogManager.ShowMessageAsync(Window, "接口", "没有可转换的数据",
                                 MessageDialogStyle.Affirmative, new MetroDialogSettings() { AffirmativeButtonText = "确定" });
                        }));
                        return;
                    }

                    // The save dialog must run on the UI thread, and Invoke blocks the background
                    // task until the dialog closes. Cancelling sets path to empty, which skips
                    // writing altogether.
                    Window.Dispatcher.Invoke(new Action(() =>
                        {
                            var dialog = new Microsoft.Win32.SaveFileDialog();
                            dialog.Title = "保存直剪接口文件";
                            dialog.DefaultExt = ".Json";
                            dialog.FileName = path;
                            dialog.Filter = "*.Json|*.Json";

                            var dialogResult = dialog.ShowDialog(Window);
                            if (dialogResult ?? false)
                            {
                                path = dialog.FileName;
                            }
                            else
                            {
                                path = "";
                            }
                        }));


                    if (path != "")
                    {
                        // For an existing file, the user picks merge (affirmative) or overwrite
                        // (negative). The merge runs in the dialog task's continuation, and
                        // waiting on it holds the write back until the user has answered.
                        if (File.Exists(path))
                        {
                            Window.Dispatcher.Invoke(new Action(() =>
                            {
                                var result = DialogManager.ShowMessageAsync(Window, "接口", "接口文件已经存在，覆盖或合并数据文件？",
                                   MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings() { AffirmativeButtonText = "合并", NegativeButtonText = "覆盖" });
                                task = result.ContinueWith(r =>
                                    {
                                        if (r.Result == MessageDialogResult.Affirmative)
                                        {
                                            // The first line, which is the version header this
                                            // method writes, is dropped, and the rest is parsed as
                                            // the JSON array.
                                            var fileList = File.ReadAllLines(path, Encoding.UTF8).ToList();
                                            fileList.RemoveAt(0);
                                            var fileString = new StringBuilder();
                                            foreach (var item in fileList)
                                            {
                                                fileString.AppendLine(item);
                                            }

                                            var list2 = JsonConvert.DeserializeObject<List<Zhijian_DrameLio>>(fileString.ToString());

                                            // Records already in the file win. New records whose
                                            // TestNo appears there are dropped, and the file's
                                            // list is appended. New A and B plus file B and C
                                            // gives A, then the file's B and C.
                                            var testNos = list2.Select(s => s.TestNo).ToList();
                                            shanghaiList.RemoveAll(s => testNos.Contains(s.TestNo));
                                            shanghaiList.AddRange(list2);
                                        }
                                    });
                            }));
                            task.Wait();
                        }

                        var jsonSerializer = new JsonSerializer { };
                        string shanghaiString = JsonConvert.SerializeObject(shanghaiList.ToArray());

                        StringBuilder str1 = new StringBuilder();
                        // The output is one version header line followed by the whole list as a
                        // single JSON array. It is written as UTF-8 and replaces any existing
                        // content.
                        str1.AppendLine("Ver:1.0");
                        str1.Append(shanghaiString);




                        File.WriteAllText(path, str1.ToString(), Encoding.UTF8);

                        Window.Dispatcher.Invoke(new Action(() =>
                        {
                            // The negative button opens Explorer at the file. Either answer resets
                            // both bars and closes the window, and waiting keeps the task running
                            // until the user has answered.
                            var result = DialogManager.ShowMessageAsync(Window, "接口", "上海顺凯接口已生成",
                               MessageDialogStyle.AffirmativeAndNegative, new MetroDialogSettings() { AffirmativeButtonText = "确定", NegativeButtonText = "打开接口路径" });
                            task = result.ContinueWith(r =>
                                {
                                    if (r.Result == MessageDialogResult.Negative)
                                    {
                                        SelectFile(path);
                                    }



                                    ProgressBarValue1 = 0;
                                    ProgressBarValue2 = 0;
                                    Window.Dispatcher.Invoke(new ThreadStart(() =>
                                        {
                                            Window.Close();
                                        }));


                                });
                        }));
                        task.Wait();


                    }



                    #endregion
                }).ContinueWith(t => Window.Dispatcher.Invoke(new Action(() =>
                    // A job that throws (an empty or cut .dat file, say) ends with its message shown.
                    DialogManager.ShowMessageAsync(Window, "接口", t.Exception.GetBaseException().Message, MessageDialogStyle.Affirmative,
                        new MetroDialogSettings() { AffirmativeButtonText = "确定" }))), TaskContinuationOptions.OnlyOnFaulted);

        }

        #region 文件压缩实现

        /// <summary>
        /// 选中文件
        /// </summary>
        /// <param name="filePath"></param>
        private void SelectFile(string filePath)
        {
            // Explorer's /select opens the containing folder with the file highlighted. The quotes
            // keep a path that contains spaces together as one argument.
            System.Diagnostics.Process.Start(new ProcessStartInfo("Explorer.exe")
             {
                 Arguments = "/select,\"" + filePath + "\""
             });
        }



        /// <summary>
        /// 读取资源流
        /// </summary>
        /// <param name="resourceName">资源名称</param>
        /// <returns></returns>
        Stream GetResourceStream(string resourceName)
        {
            // The name is this class's namespace, a dot, then resourceName; "Data.bin" looks up
            // TORVARIA.Data.bin. GetManifestResourceStream returns null when no resource has that
            // name.
            string z1 = System.Reflection.MethodInfo.GetCurrentMethod().DeclaringType.Namespace;

            var myAssembly = System.Reflection.Assembly.GetExecutingAssembly();

            string resource = z1 + "." + resourceName;

            return myAssembly.GetManifestResourceStream(resource);

        }
        #endregion
        /// <summary>
        /// 关闭窗体时删除in文件夹内所有文件
        /// </summary>
        public void MetroWindow_Closing()
        {
            // Every file in In is deleted regardless of extension, including .dat files of other
            // versions that ToInterface1 left there. GetFiles throws if In is missing.
            var files = Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory + "In\\");
            foreach (var file in files)
            {
                File.Delete(file);
            }
        }
        #endregion


        /// <summary>
        /// These arrays are parallel: the entry at index i of the first is replaced by the entry at
        /// index i of the second, so both must keep the same length and order.
        /// </summary>
        static readonly string[] fileNoExistWords = new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };
        static readonly string[] fileReplaceWords = new string[] { "＼", "／", "：", "＊", "？", "＂", "＜", "＞", "｜" };
        /// <summary>
        /// 将不合规的文件名变为合规文件名
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        public static string GetTargetFileName(string filename)
        {
            // Each reserved character becomes its full-width form, which Windows accepts in names,
            // so "A/B:1" becomes "A／B：1".
            var fileName2 = filename;
            for (int i = 0; i < fileNoExistWords.Length; i++)
            {
                fileName2 = fileName2.Replace(fileNoExistWords[i], fileReplaceWords[i]);
            }
            return fileName2;
        }

    }

    /// <summary>
    /// Json.NET writes these property names as keys. Renaming one changes the file format and what
    /// the merge step reads back from existing files.
    /// </summary>
    class Zhijian_DrameLio
    {
        public string GatherTime { get; set; }
        public string ProjectNo { get; set; }
        public string TestNo { get; set; }
        public string HoleNo { get; set; }
        public string SoilSampNo { get; set; }

        /// <summary>
        /// 试验方法
        /// </summary>
        public string TestMethod { get; set; }


        public List<Zhijian_DrameLioData> MeasureData { get; set; } = new List<Zhijian_DrameLioData>();
    }

    /// <summary>
    /// One vertical-load level of a sample. The lowercase measureList name also appears as-is as a
    /// JSON key.
    /// </summary>
    class Zhijian_DrameLioData
    {
        public float LoadValue { get; set; }

        public float Calibration { get; set; } = 1;

        public List<Zhijian_DrameLioDetail> measureList { get; set; } = new List<Zhijian_DrameLioDetail>();
    }

    /// <summary>
    /// Weiyi is the displacement computed from the shear rate and interval, and Value is the raw
    /// reading.
    /// </summary>
    class Zhijian_DrameLioDetail
    {
        public float Weiyi { get; set; }

        public float Value { get; set; }
    }
}
