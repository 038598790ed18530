/*
 * Builds a GB2312 text export from a binary .dat file on a background task once the save dialog
 * confirms a path, and provides rich-text measuring helpers. Dialog_FileOk reads the header record
 * and derives each record's byte offset from the file version. It parses the records in parallel
 * tasks that append to a shared list under the static lockObject, and polls the tasks for
 * progress. It then groups the records by ZuankongNO and calls the Generate* writers in a fixed
 * order per group and per record. The ten Binding*RichText methods sum per-character sizes from
 * their matching MeasureString* method over all but the last four characters of a Spire rich text,
 * the ten GetEnterRichText* methods split off its tail, and the ten sets differ only in which
 * helper they call.
 */
using ExcelPrinter.Model;
using ExcelPrinter.Model.Zongbiao;
using ExcelPrinter.Tools;
using Microsoft.Win32;
using NPOI.HSSF.UserModel;
using NPOI.XSSF.UserModel;
using Core;
using PM.Metro.Controls.Dialogs;
using Spire.Xls;
using Spire.Xls.Core;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Runs after the save dialog accepts a file name. The work moves to a Task so the handler
        /// returns at once, and the try/catch inside the task turns any failure (version, parse or
        /// write) into a message box.
        /// </summary>
        private void Dialog_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The sender is cast with as, so a sender that is not a SaveFileDialog makes this line
            // throw NullReferenceException before any task starts.
            var path = (sender as SaveFileDialog).FileName;
            Task.Factory.StartNew(() =>
            {
                try
                {
                    // Wait blocks this background thread until the returned task completes, so the
                    // progress call finishes before parsing begins.
                    ProgressBarTools.ShowProgress("理政接口", "正在生成接口", true).Wait();
                    StringBuilder hkExcel = new StringBuilder();
                    // The same GB2312 encoding decodes strings from the .dat bytes and encodes the
                    // output file at the end.
                    Encoding encode = Encoding.GetEncoding("GB2312");
                    // When FileDatPath does not exist the whole parse is skipped and hkExcel stays
                    // empty, so an empty file is still written below.
                    if (File.Exists(FileDatPath))
                    {
                        // The bytes are read once into a List that every parse task is given.
                        var fileBytes = File.ReadAllBytes(FileDatPath).ToList();

                        Zongbiao_Dat_Gongcheng gongcheng = BLL.ByteToModel.GetZongbiao_Dat_Gongcheng(encode, fileBytes);
                        // index is the byte offset of the first record and gap the size of one
                        // record, so record i starts at index + i * gap. Example: version 102, i =
                        // 2 gives 22699 + 2 * 2965 = 28629; version 104, i = 1 gives 230000 + 7086
                        // = 237086.
                        int index = 22699;
                        int gap = 0;
                        switch (gongcheng.Version)
                        {
                            case 101:
                                gap = 2303;
                                break;
                            case 102:
                                gap = 2965;
                                break;
                            case 103:
                                gap = 3701;
                                break;
                            case 104:
                                gap = 7086;
                                index = 230000;
                                break;
                            // Versions 100 and below use 2074. A version above 104 leaves gap at
                            // 0, but if there is at least one record that version throws on the
                            // loop's first pass, before any task is created.
                            default:
                                if (gongcheng.Version <= 100)
                                {
                                    gap = 2074;
                                }
                                break;
                        }
                        ShowProgress("Dat文件加载中...", 0d, 0d);
                        List<Task> taskList = new List<Task>();
                        // One task per record counted by TuyangZongshu in the header; tasks finish
                        // in any order, which is why the list is sorted after loading.
                        for (int i = 0; i < gongcheng.TuyangZongshu; i++)
                        {
                            // iCopy is copied inside the loop because a lambda in a for loop would
                            // otherwise capture the single shared variable i and see its later
                            // values.
                            int indexCopy = index + (i * gap);
                            int iCopy = i;
                            switch (gongcheng.Version)
                            {
                                case 101:
                                    taskList.Add(Task.Factory.StartNew(() =>
                                    {
                                        Zongbiao_Dat_Tuyang tuyang = BLL.ByteToModel.GetZongbiao_Dat_Tuyang_v101(encode, fileBytes, indexCopy, iCopy);
                                        // Dat_Tuyangs is appended from several tasks at once, so
                                        // every Add in this switch goes through the static
                                        // lockObject.
                                        lock (lockObject)
                                        {
                                            gongcheng.Dat_Tuyangs.Add(tuyang);
                                        }
                                    }));

                                    break;
                                case 102:
                                    taskList.Add(Task.Factory.StartNew(() =>
                                    {
                                        Zongbiao_Dat_Tuyang tuyang = BLL.ByteToModel.GetZongbiao_Dat_Tuyang_v102(encode, fileBytes, indexCopy, iCopy);
                                        lock (lockObject)
                                        {
                                            gongcheng.Dat_Tuyangs.Add(tuyang);
                                        }
                                    }));
                                    break;
                                case 103:
                                    taskList.Add(Task.Factory.StartNew(() =>
                                    {
                                        Zongbiao_Dat_Tuyang tuyang = BLL.ByteToModel.GetZongbiao_Dat_Tuyang_v103(encode, fileBytes, indexCopy, iCopy);
                                        lock (lockObject)
                                        {
                                            gongcheng.Dat_Tuyangs.Add(tuyang);
                                        }
                                    }));
                                    break;
                                case 104:
                                    taskList.Add(Task.Factory.StartNew(() =>
                                    {
                                        Zongbiao_Dat_Tuyang tuyang = BLL.ByteToModel.GetZongbiao_Dat_Tuyang_v104(encode, fileBytes, indexCopy, iCopy);
                                        lock (lockObject)
                                        {
                                            gongcheng.Dat_Tuyangs.Add(tuyang);
                                        }
                                    }));
                                    break;
                                // Reached for any version other than 101 to 104; a version above
                                // 100 here has no parser, and the exception ends the whole export
                                // through the catch below.
                                default:
                                    if (gongcheng.Version > 100)
                                    {
                                        throw new Exception("文件版本错误");
                                    }
                                    taskList.Add(Task.Factory.StartNew(() =>
                                    {
                                        Zongbiao_Dat_Tuyang tuyang = BLL.ByteToModel.GetZongbiao_Dat_Tuyang_v100(encode, fileBytes, indexCopy, iCopy);
                                        lock (lockObject)
                                        {
                                            gongcheng.Dat_Tuyangs.Add(tuyang);
                                        }
                                    }));
                                    break;
                            }
                        }

                        // The loop keeps polling while any task has neither completed nor faulted, or,
                        // while no task has faulted, while fewer records have been added than the
                        // header count. With zero records
                        // no task exists and both tests fail, so the loop is skipped and the division
                        // below never sees a zero count.
                        while (taskList.Exists(s => s.Status != TaskStatus.RanToCompletion && s.Status != TaskStatus.Faulted) || (gongcheng.Dat_Tuyangs.Count < gongcheng.TuyangZongshu && !taskList.Exists(s => s.Status == TaskStatus.Faulted)))
                        {
                            // Faulted tasks count as finished here, so the counter still reaches
                            // the total when some parses fail.
                            var index2 = taskList.Count(s => s.Status == TaskStatus.Faulted || s.Status == TaskStatus.RanToCompletion);
                            // Percent finished, rounded up: 3 of 7 done gives ceil(300 / 7) =
                            // ceil(42.86) = 43.
                            var zongshu2 = Convert.ToInt32(Math.Ceiling((index2 * 100d) / taskList.Count));
                            // The counter is zero-padded to the digit count of the total, so 7 of
                            // 120 shows as 007/120. The last argument scales the percent by 0.4,
                            // which lines up with the 40 reported once loading ends.
                            ShowProgress("Dat文件加载中..." + index2.ToString("D" + taskList.Count.ToString().Length) + "/" + taskList.Count, zongshu2, zongshu2 * 0.4);
                        }
                        // WaitAll rethrows as an AggregateException if any task faulted, and the
                        // catch reduces that to its innermost message.
                        Task.WaitAll(taskList.ToArray());
                        ShowProgress("Dat文件加载中...", 100d, 40d);

                        // Sorting by ShunxuIndex first matters because OrderBy below is stable:
                        // records with equal Quyanghao keep this order inside their group.
                        gongcheng.Dat_Tuyangs.Sort(new Tools.StringNumberComparer<Zongbiao_Dat_Tuyang>(p => p.ShunxuIndex, Tools.StringNumberComparer<Zongbiao_Dat_Tuyang>.DirectionType.ASC));
                        //按照钻孔组合孔
                        var dictionary = gongcheng.Dat_Tuyangs.GroupBy(s => s.ZuankongNO).ToDictionary(s => s.Key, s => s.OrderBy(d => d.Quyanghao).ToList());
                        // For each ZuankongNO key, GenerateZuankongxinxi writes a header. Each
                        // record of that group, in Quyanghao order, then gets GenerateQuyangxinxi
                        // followed by its optional sections, all appended to hkExcel in call
                        // order.
                        foreach (var item1 in dictionary.Keys)
                        {
                            GenerateZuankongxinxi(hkExcel, item1);
                            for (var index2 = 0; index2 < dictionary[item1].Count; index2++)
                            {
                                Zongbiao_Dat_Tuyang tuyang = dictionary[item1][index2];
                                GenerateQuyangxinxi(hkExcel, tuyang);

                                // The GujieYaliJishu section is written only for a positive count,
                                // with one detail call for each index from 0 to count − 1.
                                if (tuyang.GujieYaliJishu > 0)
                                {
                                    GenerateGujiezhibiao(hkExcel, tuyang);
                                    for (int index3 = 0; index3 < tuyang.GujieYaliJishu; index3++)
                                    {
                                        GenerateGujieMingxi(hkExcel, tuyang, index3);
                                    }
                                }

                                // The KefenLijingBaifenHanliang section needs at least one element
                                // whose Convert.ToSingle value is above zero. Once it qualifies,
                                // details are written for every element, zeros included; for
                                // example {0, 12.5, 0} gives one header and three detail calls.
                                if (tuyang.KefenLijingBaifenHanliang.Length > 0 && tuyang.KefenLijingBaifenHanliang.Count(s => System.Convert.ToSingle(s) > 0) > 0)
                                {
                                    GenerateQieliqumian(hkExcel, tuyang);
                                    for (int index3 = 0; index3 < tuyang.KefenLijingBaifenHanliang.Length; index3++)
                                    {
                                        GenerateQieliqumianMingxi(hkExcel, tuyang, index3);
                                    }
                                }
                                // ZhijianShiyanFangfa must be positive, and ZhijianNianjuli or
                                // ZhijianMocajiao must also be positive. The number of detail
                                // calls is taken from the length of ZhijianChuiya.
                                if (tuyang.ZhijianShiyanFangfa > 0)
                                {
                                    if (tuyang.ZhijianNianjuli > 0 || tuyang.ZhijianMocajiao > 0)
                                    {
                                        GenerateZhijianzhibiao(hkExcel, tuyang);
                                        for (int index3 = 0; index3 < tuyang.ZhijianChuiya.Length; index3++)
                                        {
                                            GenerateZhijianMingxi(hkExcel, tuyang, index3);
                                        }
                                    }
                                }
                                // A whitespace-only CyrivexShiyanFangfa counts as empty and skips the
                                // block. The value must not be null, since Trim is called before the
                                // check.
                                if (!string.IsNullOrEmpty(tuyang.CyrivexShiyanFangfa.Trim()))
                                {
                                    GenerateCyrivexzhibiao(hkExcel, tuyang);
                                }
                            }
                        }
                    }

                    // Reached after a successful parse or when no .dat file exists.
                    ProgressBarTools.ShowProgress("理政接口", "请选择存储路径", true).Wait();
                    // The (int?)null form is the same call the catch path makes before its message
                    // box, so both exits pass through it before a dialog is shown.
                    ProgressBarTools.ShowProgress("理政接口", "请选择存储路径", (int?)null).Wait();
                    // The builder text is encoded in GB2312 and replaces any existing file at
                    // path.
                    File.WriteAllText(path, hkExcel.ToString(), Encoding.GetEncoding("GB2312"));
                    MessageBoxTools.ShowMessage("理政接口", "理政接口文件生成成功", MessageDialogStyle.Affirmative, "确定", "取消", "", "").Wait();
                    // Runs only after Wait returns on the success message above.
                    CommonTools.SelectFile(path);
                }
                catch (Exception ex)
                {
                    // Catches the version exception, the AggregateException from WaitAll and I/O
                    // errors. GetBaseException unwraps nested exceptions so the user sees the
                    // innermost message.
                    ProgressBarTools.ShowProgress("理政接口", "正在生成接口", (int?)null).Wait();
                    MessageBoxTools.ShowMessage("理政接口", ex.GetBaseException().Message, MessageDialogStyle.Affirmative, "确定", "取消", "", "").Wait();
                }
            });
        }
        /// <summary>
        /// Static, so a single lock is shared by every PrinterViewModel instance; it guards
        /// Dat_Tuyangs while parse tasks add to it.
        /// </summary>
        public static object lockObject = new object();

        /// <summary>
        /// Returns (widest line, sum of line heights) for a rich text. Each character is measured
        /// with its own font from GetFont, so mixed fonts and sizes are counted, and only indices
        /// below Text.Length − 4 are measured.
        /// </summary>
        internal static HKPoint BindingTextRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            // Example: "AB\nCD" followed by four more characters (length 9) measures indices 0 to
            // 4, giving the lines A+B and C+D; width is the larger sum, height the two line
            // heights added.
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                // A line break closes the current line. A \r\n pair closes two lines, the second
                // with width 0 and height 0, so it changes neither the maximum nor the total.
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    // A line's height is its tallest character, not the sum of its characters.
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    // The last measured index closes the final line, since no break follows it; if
                    // that index is itself a break, the branch above has already closed the line.
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            // Text of four characters or fewer leaves hengList empty, and Max then throws
            // InvalidOperationException.
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Measures a string with WPF FormattedText, left to right in the invariant culture.
        /// fontSize is passed as the em size with no unit conversion, and fontFamily must not be
        /// null because ToString is called on it.
        /// </summary>
        internal static HKPoint MeasureString(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            // WidthIncludingTrailingWhitespace is used because callers measure one character at a
            // time, and Width leaves trailing whitespace out, so a lone space would measure 0
            // wide.
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Splits the tail off a rich text in place. It returns the last two characters and sets
        /// Text to everything before the last three, so the third-from-last character is dropped
        /// from both; "abc|12" returns "12" and leaves Text as "abc".
        /// </summary>
        internal static string GetEnterRichText(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            // This assignment changes the caller's object. Text shorter than three characters
            // makes one of the Substring calls throw ArgumentOutOfRangeException.
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Same line-by-line measurement as BindingTextRichText, leaving out the last four
        /// characters, but each character goes through MeasureString2.
        /// </summary>
        internal static HKPoint BindingKefenlijingDRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString2(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Same FormattedText measurement as MeasureString, width including trailing whitespace,
        /// used by BindingKefenlijingDRichText.
        /// </summary>
        internal static HKPoint MeasureString2(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Same split as GetEnterRichText: returns the last two characters and cuts Text to its
        /// length minus three.
        /// </summary>
        internal static string GetEnterRichText2(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Returns the widest line and summed height the same way as BindingTextRichText, measuring
        /// through MeasureString3; text of four characters or fewer still makes Max throw.
        /// </summary>
        internal static HKPoint BindingDynamicToPenetrateTestRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString3(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString; it serves BindingDynamicToPenetrateTestRichText.
        /// </summary>
        internal static HKPoint MeasureString3(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Returns the last two characters and shortens the caller's Text by three, like
        /// GetEnterRichText.
        /// </summary>
        internal static string GetEnterRichText3(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Repeats the BindingTextRichText loop, with MeasureString4 measuring each character
        /// against its own font.
        /// </summary>
        internal static HKPoint BindingZhijianyanjiaoRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString4(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString and called by BindingZhijianyanjiaoRichText.
        /// </summary>
        internal static HKPoint MeasureString4(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Same tail split as GetEnterRichText; Text shorter than three characters throws.
        /// </summary>
        internal static string GetEnterRichText4(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Same measurement as BindingTextRichText through MeasureString5: widest line and total of
        /// the per-line tallest heights.
        /// </summary>
        internal static HKPoint BindingCyrivexyanjiaoRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString5(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString; it serves BindingCyrivexyanjiaoRichText.
        /// </summary>
        internal static HKPoint MeasureString5(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Returns the last two characters and leaves Text without its last three, as
        /// GetEnterRichText does.
        /// </summary>
        internal static string GetEnterRichText5(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Same loop as BindingTextRichText, measuring through MeasureString6 and skipping the last
        /// four characters.
        /// </summary>
        internal static HKPoint BindingKuaisuguankuijianRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString6(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString and called by BindingKuaisuguankuijianRichText.
        /// </summary>
        internal static HKPoint MeasureString6(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Same in-place tail split as GetEnterRichText.
        /// </summary>
        internal static string GetEnterRichText6(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Same measurement as BindingTextRichText, using MeasureString7 for each character.
        /// </summary>
        internal static HKPoint BindingZonghepanxingdatanRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString7(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString; it serves BindingZonghepanxingdatanRichText.
        /// </summary>
        internal static HKPoint MeasureString7(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Returns the last two characters and cuts three from Text, like GetEnterRichText.
        /// </summary>
        internal static string GetEnterRichText7(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Repeats the BindingTextRichText loop with MeasureString8; a \r\n pair adds nothing to
        /// width or height.
        /// </summary>
        internal static HKPoint BindingAnjianqianrozeRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString8(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString and called by BindingAnjianqianrozeRichText.
        /// </summary>
        internal static HKPoint MeasureString8(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Same tail split as GetEnterRichText, changing the caller's Text.
        /// </summary>
        internal static string GetEnterRichText8(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Same measurement as BindingTextRichText through MeasureString9, separate from
        /// BindingCyrivexyanjiaoRichText though the body is the same.
        /// </summary>
        internal static HKPoint BindingCyrivexyanjiaoRichText2(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString9(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString; it serves BindingCyrivexyanjiaoRichText2.
        /// </summary>
        internal static HKPoint MeasureString9(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Returns the last two characters and shortens Text by three, as GetEnterRichText does.
        /// </summary>
        internal static string GetEnterRichText9(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }

        /// <summary>
        /// Same line-by-line measurement as BindingTextRichText, using MeasureString10 for each
        /// character.
        /// </summary>
        internal static HKPoint BindingCyrivexyanjiaosuanshuiRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> hengList = new List<double>();
            double hei = 0;
            double hengWidth = 0;
            double hengMaxHeight = 0;
            int difference = 4;
            for (int index = 0; index < richText.Text.Length - difference; index++)
            {
                if (richText.Text[index] == '\r' || richText.Text[index] == '\n')
                {
                    hengList.Add(hengWidth);
                    hei += hengMaxHeight;
                    hengWidth = 0;
                    hengMaxHeight = 0;
                }
                else
                {
                    var font = richText.GetFont(index);
                    var size = MeasureString10(richText.Text[index].ToString(), font.Size,
                        font.FontName);
                    hengWidth += size.X;
                    hengMaxHeight = hengMaxHeight > size.Y ? hengMaxHeight : size.Y;
                    if (index == richText.Text.Length - (difference + 1))
                    {
                        hengList.Add(hengWidth);
                        hei += hengMaxHeight;
                    }
                }
            }
            return new HKPoint(hengList.Max(), hei);
        }

        /// <summary>
        /// Identical to MeasureString and called by BindingCyrivexyanjiaosuanshuiRichText.
        /// </summary>
        internal static HKPoint MeasureString10(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                System.Windows.FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize, Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace,
                ft.Height);
        }

        /// <summary>
        /// Same in-place split as GetEnterRichText; Text shorter than three characters makes
        /// Substring throw.
        /// </summary>
        internal static string GetEnterRichText10(Spire.Xls.Core.IRichTextString richText)
        {
            string result = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);
            return result;
        }
    }
}
