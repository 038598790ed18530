/*
 * Turns test data files into Excel workbooks built from templates, either through a WPF window or
 * directly from five command-line arguments. Assigning DataType decides which file pickers are
 * shown and reloads the template list from the matching folder under the app's Excel模板 directory,
 * and that reload makes the first template found the new FileExcelPath. With five arguments the
 * constructor fills every path and Loaded starts the conversion at once. Otherwise the user picks
 * the files and calls SaveAs or SaveAsAndPrint. Both run the work on a background task and shut
 * the application down through the window's dispatcher, so Loaded must have stored Window first.
 */
namespace ExcelPrinter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Threading;

    using ExcelPrinter.Tools;

    using Microsoft.Win32;

    using PM.Metro.Controls;
    using Core;


    [Export(typeof(PrinterViewModel))]
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Backing field for DataType. Assign it through the property so the picker flags and the
        /// template list are refreshed.
        /// </summary>
        private DataTypeEnum dataType;
        /// <summary>
        /// Backing field for Moban. SetMobanList writes it directly on failure, which bypasses the
        /// setter's copy into FileExcelPath.
        /// </summary>
        private FileInfo moban;

        public string FileDatPath { get; set; }
        /// <summary>
        /// False only when the app was started with exactly five arguments. Then the path controls
        /// are hidden and Loaded starts the conversion without user input.
        /// </summary>
        public bool IsShowPathSelect { get; set; }

        /// <summary>
        /// These progress values are plain auto-properties, so a bound view sees a change only when
        /// NotifyOfPropertyChange is raised for that property.
        /// </summary>
        public double ProgressValue1 { get; set; }
        public double ProgressValue2 { get; set; }
        public bool IsProgress1Indeterminate { get; set; }
        public bool IsProgress2Indeterminate { get; set; }
        public string ProgressText { get; set; }

        /// <summary>
        /// Null until Loaded runs. The background tasks in SaveAs and SaveAsAndPrint use its
        /// Dispatcher to run Shutdown on the UI thread.
        /// </summary>
        public MetroWindow Window { get; set; }
        /// <summary>
        /// The selected template. A non-null value also becomes FileExcelPath. Neither property
        /// raises a change notification here; SetMobanList raises them afterwards.
        /// </summary>
        public FileInfo Moban {
            get
            {
                return moban;
            }

            set
            {
                moban = value;
                // A null template, such as from an empty folder, leaves FileExcelPath at its
                // previous value.
                if(moban != null)
                {
                    FileExcelPath = moban.FullName;
                }
            }
        }

        /// <summary>
        /// Rebuilds MobanList from the template folder for the current DataType and selects its
        /// first file. All three bound properties are announced at the end, whether or not the
        /// folder could be read.
        /// </summary>
        private void SetMobanList()
        {
            // Example: 固结txt文件 gives BaseDirectory + "Excel模板\固结". A type without a case keeps the
            // bare Excel模板 folder.
            string dir = AppDomain.CurrentDomain.BaseDirectory + @"Excel模板\";
            switch (DataType)
            {
                case DataTypeEnum.总表dat文件:
                    dir += "总表";
                    break;
                case DataTypeEnum.固结txt文件:
                    dir += "固结";
                    break;
                case DataTypeEnum.三轴txt文件:
                    dir += "三轴";
                    break;
                // The K0 variant of the triaxial test shares the 三轴 templates.
                case DataTypeEnum.三轴K0txt文件:
                    dir += "三轴";
                    break;
                case DataTypeEnum.无侧限txt文件:
                    dir += "无侧限";
                    break;
                case DataTypeEnum.直剪txt文件:
                    dir += "直剪";
                    break;
                case DataTypeEnum.K0txt文件:
                    dir += "K0";
                    break;
                // 联合测定 reuses the 总表 templates.
                case DataTypeEnum.联合测定txt文件:
                    dir += "总表";
                    break;
                case DataTypeEnum.反复剪txt文件:
                    dir += "反复剪";
                    break;
                case DataTypeEnum.基床系数txt文件:
                    dir += "基床系数";
                    break;
                case DataTypeEnum.弹性模量txt文件:
                    dir += "弹性模量";
                    break;
                case DataTypeEnum.颗粒分析筛析dat文件:
                    dir += "颗粒分析\\筛析";
                    break;
                case DataTypeEnum.颗粒分析比重计dat文件:
                    dir += "颗粒分析\\比重计";
                    break;
                case DataTypeEnum.颗粒分析筛析比重计dat文件:
                    dir += "颗粒分析\\筛析比重计";
                    break;
                case DataTypeEnum.颗粒分析筛析移液管dat文件:
                    dir += "颗粒分析\\筛析移液管";
                    break;
                default:
                    break;
            }

            // The list is cleared before the try block, so it stays empty if reading the folder
            // fails.
            MobanList.Clear();
            try
            {
                // Throws if the folder does not exist; the catch below handles that. Only
                // top-level files are listed, in the order the file system returns them, and that
                // order decides which template comes first.
                string[] files = Directory.GetFiles(dir);
                foreach (var item in files)
                {
                    if (File.Exists(item))
                    {
                        MobanList.Add(new FileInfo(item));
                    }
                }
                // Assigned through the property so FileExcelPath follows the first template.
                // FirstOrDefault gives null when the folder is empty.
                Moban = MobanList.FirstOrDefault();
            }
            catch (Exception)
            {
                // Writes the field rather than the property, so a failed read clears the selection
                // but keeps the old FileExcelPath.
                moban = null;
            }

            // These notifications are required because MobanList, Moban and FileExcelPath are
            // auto-properties that raise no events of their own.
            NotifyOfPropertyChange(() => MobanList);
            NotifyOfPropertyChange(() => Moban);
            NotifyOfPropertyChange(() => FileExcelPath);
        }

        /// <summary>
        /// Setting the type switches the visible pickers, hides the Lizheng option and reloads the
        /// templates. Each assignment therefore also replaces FileExcelPath with the first template
        /// of the new folder, when that folder has one.
        /// </summary>
        public DataTypeEnum DataType
        {
            get
            {
                return dataType;
            }

            set
            {
                dataType = value;

                switch (dataType)
                {
                    // 总表 reads a dat file and shows the dat picker; the 颗粒分析 types read a dat
                    // file and its results file (.cgo) from the txt picker. Every other type shows
                    // the txt picker.
                    case DataTypeEnum.总表dat文件:
                        IsShowSelectDatFile = true;
                        IsShowSelectTxtFile = false;
                        break;
                    case DataTypeEnum.颗粒分析筛析dat文件:
                    case DataTypeEnum.颗粒分析比重计dat文件:
                    case DataTypeEnum.颗粒分析筛析比重计dat文件:
                    case DataTypeEnum.颗粒分析筛析移液管dat文件:
                        IsShowSelectDatFile = true;
                        IsShowSelectTxtFile = true;
                        break;
                    default:
                        IsShowSelectDatFile = false;
                        IsShowSelectTxtFile = true;
                        break;
                }

                NotifyOfPropertyChange(() => IsShowSelectDatFile);
                NotifyOfPropertyChange(() => IsShowSelectTxtFile);

                // Every type change resets this flag to false, even though its initial value is
                // true.
                IsShowLizheng = false;
                NotifyOfPropertyChange(() => IsShowLizheng);

                // The templates are loaded last. In the five-argument start this runs before
                // argument 4 is applied, so the explicit template path still wins.
                SetMobanList();
            }
        }
        public bool IsShowSelectTxtFile { get; set; }

        /// <summary>
        /// Each OutExcel…Directory getter creates 模板输出 and its subfolder when they are missing and
        /// returns the path with a trailing backslash, so a file name can be appended directly.
        /// Reading the property therefore touches the disk.
        /// </summary>
        private string OutExcelZongbiaoDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"总表\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelGujieDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"固结\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelCyrivexDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"三轴\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelK0Directory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"K0\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelWucexianDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"无侧限\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelZhijianDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"直剪\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelFanfujianDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"反复剪\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelJichuangxishuDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"基床系数\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelTanxingmoliangDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"弹性模量\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        /// <summary>
        /// The 颗粒分析 variants nest one level deeper and create each of the three folders in turn.
        /// </summary>
        private string OutExcelKelifenxiShaixiDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"颗粒分析\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"筛析\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelKelifenxiBizhongjiDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"颗粒分析\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"比重计\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelKelifenxiShaixiBizhongjiDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"颗粒分析\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"筛析比重计\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        private string OutExcelKelifenxiShaixiYiyeguanDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"颗粒分析\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"移液管比重计\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }
        /// <summary>
        /// The 成果 folder under 颗粒分析 is created the same way as the other output folders.
        /// </summary>
        private string OutExcelKelifenxiDirectory
        {
            get
            {
                string dir = AppDomain.CurrentDomain.BaseDirectory + @"模板输出\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"颗粒分析\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                dir += @"成果\";
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }
                return dir;
            }
        }

        /// <summary>
        /// Set only from the first command-line argument. It chooses between printing and saving
        /// when Loaded starts the work.
        /// </summary>
        public bool IsToPrint { get; set; }
        /// <summary>
        /// The types offered for selection. The command line picks a type by casting its number to
        /// the enum, not by position in this list.
        /// </summary>
        public List<DataTypeEnum> DataTypeList { get; set; } = new List<DataTypeEnum>()
                                                                   {
                                                                       DataTypeEnum.总表dat文件,
                                                                       DataTypeEnum.固结txt文件,
                                                                       DataTypeEnum.三轴txt文件,
                                                                       DataTypeEnum.三轴K0txt文件,
                                                                       DataTypeEnum.无侧限txt文件,
                                                                       DataTypeEnum.直剪txt文件,
                                                                       DataTypeEnum.K0txt文件,
                                                                       DataTypeEnum.联合测定txt文件,
                                                                       DataTypeEnum.反复剪txt文件,
                                                                       DataTypeEnum.基床系数txt文件,
                                                                       DataTypeEnum.弹性模量txt文件,
                                                                       DataTypeEnum.颗粒分析筛析dat文件,
                                                                       DataTypeEnum.颗粒分析比重计dat文件,
                                                                       DataTypeEnum.颗粒分析筛析比重计dat文件,
                                                                       DataTypeEnum.颗粒分析筛析移液管dat文件,
                                                                   };

        /// <summary>
        /// These start-up paths are replaced by the file pickers or by the command-line arguments.
        /// </summary>
        public string FileTxtPath { get; set; } = @"C:\Users\tester\Desktop\DALVABEX\HGJS\KGJTG2018-108.txt";
        public string FileExcelPath { get; set; } = @"E:\固结模板.xlsx";

        /// <summary>
        /// True only until the first DataType assignment clears it.
        /// </summary>
        public bool IsShowLizheng { get; set; } = true;

        /// <summary>
        /// A bindable collection, so the view sees SetMobanList's Clear and Add calls as they
        /// happen.
        /// </summary>
        public BindableCollection<FileInfo> MobanList { get; set; } = new BindableCollection<FileInfo>();

        /// <summary>
        /// Shows the dat picker until a DataType assignment sets it.
        /// </summary>
        public bool IsShowSelectDatFile { get; set; } = true;

        /// <summary>
        /// Reads AppBootstrapper.AppArgs. Exactly five arguments mean an unattended run, in order:
        /// mode, type number, txt path, dat path and template path.
        /// </summary>
        public PrinterViewModel()
        {
            IsShowPathSelect = !(AppBootstrapper.AppArgs.Length == 5);

            if (AppBootstrapper.AppArgs.Length == 5)
            {
                // ToUpper makes the comparison case-insensitive. Any other first argument leads to
                // SaveAs instead of printing.
                IsToPrint = AppBootstrapper.AppArgs[0].ToUpper() == "TOPRINT";
                // The "0" prefix makes an empty argument parse as 0, and "3" becomes "03", which
                // is 3. A non-numeric argument throws a FormatException out of the constructor.
                // Assigning the property runs the full setter, including the template reload.
                DataType = (DataTypeEnum)Convert.ToInt32("0" + AppBootstrapper.AppArgs[1]);
                FileTxtPath = AppBootstrapper.AppArgs[2];
                FileDatPath = AppBootstrapper.AppArgs[3];
                // Assigned after DataType so the given template replaces the one the reload
                // picked.
                FileExcelPath = AppBootstrapper.AppArgs[4];
            }
            else
            {
                // Interactive start: loads the templates for the field's default type. The
                // DataType setter does not run, so the picker flags keep their initial values.
                SetMobanList();
            }

            NotifyOfPropertyChange(() => IsShowPathSelect);
        }

        public void Loaded(MetroWindow window)
        {
            // Registers the window as the owner that the file pickers obtain through
            // CommonTools.GetDialogWindow().
            CommonTools.SetDialogWindow(window);

            // Stored before the conversion starts because the background task shuts down through
            // this window's dispatcher.
            this.Window = window;

            if (!IsShowPathSelect)
            {
                if (IsToPrint)
                {
                    SaveAsAndPrint();
                }
                else
                {
                    SaveAs();
                }
            }
        }

        /// <summary>
        /// The FileOk handler stores and announces the chosen path. Cancelling the dialog leaves
        /// FileExcelPath unchanged. The dialog's owner comes from the window registered in Loaded.
        /// </summary>
        public void SetExcelFilePath()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "模板",
                DefaultExt = ".xlsx",
                Filter = "*.xlsx|*.xlsx",
            };

            dialog.FileOk += (sender, e) =>
                {
                    FileExcelPath = (sender as OpenFileDialog).FileName;
                    NotifyOfPropertyChange(() => FileExcelPath);
                };

            dialog.ShowDialog(CommonTools.GetDialogWindow());
        }

        /// <summary>
        /// Accepts .txt and .cgo files, since the 颗粒分析 types read their results file through this
        /// picker.
        /// </summary>
        public void SetTxtFilePath()
        {
            OpenFileDialog dialog = new OpenFileDialog
                                        {
                                            Title = "试验txt文件",
                                            DefaultExt = ".txt",
                                            Filter = "*.txt;*.cgo|*.txt;*.cgo",
                                        };

            dialog.FileOk += (sender, e) =>
                {
                    FileTxtPath = (sender as OpenFileDialog).FileName;
                    NotifyOfPropertyChange(() => FileTxtPath);
                };

            dialog.ShowDialog(CommonTools.GetDialogWindow());
        }

        /// <summary>
        /// The FileOk handler stores and announces the chosen dat path; cancelling leaves
        /// FileDatPath unchanged.
        /// </summary>
        public void SetDatFilePath()
        {
            OpenFileDialog dialog = new OpenFileDialog
            {
                Title = "总表dat文件",
                DefaultExt = ".dat",
                Filter = "*.dat|*.dat",
            };

            dialog.FileOk += (sender, e) =>
            {
                FileDatPath = (sender as OpenFileDialog).FileName;
                NotifyOfPropertyChange(() => FileDatPath);
            };

            dialog.ShowDialog(CommonTools.GetDialogWindow());
        }

        /// <summary>
        /// Runs the conversion for the current DataType on a background task, selects the produced
        /// file when a path comes back, and then closes the application.
        /// </summary>
        public void SaveAs()
        {
            Task.Factory.StartNew(
                () =>
                    {
                        try
                        {
                            string path = null;

                            // 联合测定txt文件 has no case here, so path stays null, no file is selected
                            // and the application still shuts down.
                            switch (DataType)
                            {
                                case DataTypeEnum.总表dat文件:
                                    path = ToZongbiaoExcel();
                                    break;
                                case DataTypeEnum.固结txt文件:
                                    path = ToGujieExcel();
                                    break;
                                case DataTypeEnum.三轴txt文件:
                                    path = ToCyrivexExcel();
                                    break;
                                case DataTypeEnum.三轴K0txt文件:
                                    path = ToCyrivexK0Excel();
                                    break;
                                case DataTypeEnum.无侧限txt文件:
                                    path = ToWucexianExcel();
                                    break;
                                case DataTypeEnum.直剪txt文件:
                                    path = ToZhijianExcel();
                                    break;
                                case DataTypeEnum.K0txt文件:
                                    path = ToK0Excel();
                                    break;
                                case DataTypeEnum.反复剪txt文件:
                                    path = ToFanfujianExcel();
                                    break;
                                case DataTypeEnum.基床系数txt文件:
                                    path = ToJichuangxishuExcel();
                                    break;
                                case DataTypeEnum.弹性模量txt文件:
                                    path = ToTanxingmoliangExcel();
                                    break;
                                case DataTypeEnum.颗粒分析筛析dat文件:
                                    path = ToKelifenxiShaixiExcel();
                                    break;
                                case DataTypeEnum.颗粒分析比重计dat文件:
                                    path = ToKelifenxiBizhongjiExcel();
                                    break;
                                case DataTypeEnum.颗粒分析筛析比重计dat文件:
                                    path = ToKelifenxiShaixiBizhongjiExcel();
                                    break;
                                case DataTypeEnum.颗粒分析筛析移液管dat文件:
                                    path = ToKelifenxiShaixiYiyeguanExcel();
                                    break;
                            }

                            if (!string.IsNullOrEmpty(path))
                            {
                                CommonTools.SelectFile(path);
                            }
                            
                            // Shutdown must run on the UI thread. Invoke blocks the task until the
                            // dispatcher has run it.
                            this.Window.Dispatcher.Invoke(
                                new Action(() =>
                                    {
                                        Application.Current.Shutdown();
                                    }));
                        }
                        catch (Exception e)
                        {
                            // On any exception the message is shown and Shutdown is skipped, so
                            // the window stays open.
                            MessageBox.Show(e.Message);
                        }
                    });
        }

        /// <summary>
        /// Runs ToPrint on a background task; a continuation shuts the application down when the
        /// task's result is true.
        /// </summary>
        public void SaveAsAndPrint()
        {
            Task.Factory.StartNew(
                () =>
                    {
                        try
                        {
                            // The bool returned by ToPrint decides whether the application closes.
                            return ToPrint();
                        }
                        catch (Exception e)
                        {
                            MessageBox.Show(e.Message);
                            // Returning true closes the application once the blocking message box
                            // is dismissed. SaveAs, by contrast, stays open after an error.
                            return true;
                        }
                        
                    }).ContinueWith(
                t =>
                    {
                        // Reading Result does not throw here because the first task catches every
                        // exception. A false result leaves the application running.
                        if (t.Result)
                        {
                            this.Window.Dispatcher.Invoke(
                                new Action(() =>
                                    {
                                        Application.Current.Shutdown();
                                    }));
                        }
                    });
        }
    }
}
