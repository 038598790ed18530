/*
 * Measures the on-screen size of Spire.Xls rich text and builds tab-separated text records from
 * Zongbiao_Dat_Tuyang data. The three MeasureRichText variants walk the text one character at a
 * time, size each character in its own run font through WPF FormattedText, and return the widest
 * line and the summed line heights as an HKPoint. The GetEnd2Code variants cut a trailing code off
 * the text. Every Generate* method fills a fixed-length string array and writes it into the
 * caller's StringBuilder through AppendLine, as a #XX# header record or a %XX% detail record.
 */
namespace ExcelPrinter
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.ComponentModel.Composition.Hosting;
    using System.Linq;
    using System.Windows;
    using System.Windows.Media;
    using Microsoft.Win32;
    using Core;
    using NPOI.HSSF.UserModel;
    using NPOI.SS.UserModel;
    using ExcelPrinter.Model.Cyrivex;
    using ExcelPrinter.Model.Gujie;
    using ExcelPrinter.Model.Zongbiao;
    using ExcelPrinter.Model;

    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// Each character is measured on its own and the widths are summed, so kerning between
        /// characters is not counted. A line's height is its tallest character, and lines stack by
        /// adding those heights. The last four characters are never measured. Example: "ab\ncd|12"
        /// (length 8) measures only 'a', 'b', the break and 'c'. It gives lines of width a+b and c,
        /// so 'd' is left out. A "\r\n" pair adds an empty line of zero width and height.
        /// </summary>
        internal static HKPoint MeasureRichText(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> lineWidths = new List<double>();
            double maxHeight = 0;

            double tempWidth = 0;
            double tempMaxHeight = 0;

            // The bound Length-4 keeps the tail out of the measurement. With fewer than five
            // characters the loop does not run, lineWidths stays empty and Max() throws
            // InvalidOperationException.
            for (int i = 0; i < richText.Text.Length-4; i++)
            {
                // Both '\r' and '\n' close a line. The current width and height are recorded, then
                // the counters are reset for the next line.
                if (richText.Text[i] == '\r' || richText.Text[i] == '\n')
                {
                    lineWidths.Add(tempWidth);
                    maxHeight += tempMaxHeight;

                    tempWidth = 0;
                    tempMaxHeight = 0;
                }
                else
                {
                    // The font is read per character index, so runs with different sizes or
                    // families within one line are each measured in their own font.
                    Spire.Xls.Core.IFont font = richText.GetFont(i);
                    HKPoint point = MeasureText(richText.Text[i].ToString(), font.Size, font.FontName);
                    tempWidth += point.X;
                    tempMaxHeight = tempMaxHeight > point.Y ? tempMaxHeight : point.Y;

                    // A line closes here only when the last measured character is not a line
                    // break. If that character is a break, the line is already recorded in the
                    // branch above.
                    if (i == richText.Text.Length-5)
                    {
                        lineWidths.Add(tempWidth);
                        maxHeight += tempMaxHeight;
                    }
                }
            }

            // X is the widest line and Y is the total height of all recorded lines.
            return new HKPoint(lineWidths.Max(), maxHeight);
        }

        /// <summary>
        /// Lays out the text with WPF FormattedText in the given family and size. It returns the
        /// width, trailing spaces included, so a single space measured alone still has a width,
        /// together with the line height.
        /// </summary>
        internal static HKPoint MeasureText(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize,
                Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace, ft.Height);
        }

        /// <summary>
        /// Returns the last two characters of the text and shortens the text in place by three, so
        /// the character just before the code is dropped as well. Example: "ab\ncd|12" returns "12"
        /// and leaves "ab\ncd". The text needs at least three characters, or Substring throws.
        /// </summary>
        internal static string GetEnd2Code(Spire.Xls.Core.IRichTextString richText)
        {
            string end2Code = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);

            return end2Code;
        }

        /// <summary>
        /// Performs the same per-character computation as MeasureRichText, calling
        /// MeasureText_Verdana for each character. Each character still uses its run's own
        /// FontName.
        /// </summary>
        internal static HKPoint MeasureRichText_Verdana(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> lineWidths = new List<double>();
            double maxHeight = 0;

            double tempWidth = 0;
            double tempMaxHeight = 0;

            // The same tail rule applies here: the final four characters are skipped, and text
            // shorter than five characters leaves lineWidths empty, so Max() throws.
            for (int i = 0; i < richText.Text.Length - 4; i++)
            {
                if (richText.Text[i] == '\r' || richText.Text[i] == '\n')
                {
                    lineWidths.Add(tempWidth);
                    maxHeight += tempMaxHeight;

                    tempWidth = 0;
                    tempMaxHeight = 0;
                }
                else
                {
                    Spire.Xls.Core.IFont font = richText.GetFont(i);
                    HKPoint point = MeasureText_Verdana(richText.Text[i].ToString(), font.Size, font.FontName);
                    tempWidth += point.X;
                    tempMaxHeight = tempMaxHeight > point.Y ? tempMaxHeight : point.Y;

                    if (i == richText.Text.Length - 5)
                    {
                        lineWidths.Add(tempWidth);
                        maxHeight += tempMaxHeight;
                    }
                }
            }

            return new HKPoint(lineWidths.Max(), maxHeight);
        }

        /// <summary>
        /// This matches MeasureText line for line. The typeface comes from the fontFamily argument,
        /// not from a fixed family.
        /// </summary>
        internal static HKPoint MeasureText_Verdana(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize,
                Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace, ft.Height);
        }

        /// <summary>
        /// Returns the final two characters and removes the final three from the text, the same way
        /// GetEnd2Code does.
        /// </summary>
        internal static string GetEnd2Code_Verdana(Spire.Xls.Core.IRichTextString richText)
        {
            string end2Code = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);

            return end2Code;
        }

        /// <summary>
        /// Another copy of the per-character line measurement. It sizes each character through
        /// MeasureText2 and has the same four-character tail exclusion.
        /// </summary>
        internal static HKPoint MeasureRichText2(Spire.Xls.Core.IRichTextString richText)
        {
            List<double> lineWidths = new List<double>();
            double maxHeight = 0;

            double tempWidth = 0;
            double tempMaxHeight = 0;

            for (int i = 0; i < richText.Text.Length - 4; i++)
            {
                if (richText.Text[i] == '\r' || richText.Text[i] == '\n')
                {
                    lineWidths.Add(tempWidth);
                    maxHeight += tempMaxHeight;

                    tempWidth = 0;
                    tempMaxHeight = 0;
                }
                else
                {
                    Spire.Xls.Core.IFont font = richText.GetFont(i);
                    HKPoint point = MeasureText2(richText.Text[i].ToString(), font.Size, font.FontName);
                    tempWidth += point.X;
                    tempMaxHeight = tempMaxHeight > point.Y ? tempMaxHeight : point.Y;

                    if (i == richText.Text.Length - 5)
                    {
                        lineWidths.Add(tempWidth);
                        maxHeight += tempMaxHeight;
                    }
                }
            }

            return new HKPoint(lineWidths.Max(), maxHeight);
        }

        /// <summary>
        /// Performs the same FormattedText measurement as MeasureText.
        /// </summary>
        internal static HKPoint MeasureText2(string text, double fontSize, string fontFamily)
        {
            FormattedText ft = new FormattedText(text,
                System.Globalization.CultureInfo.InvariantCulture,
                FlowDirection.LeftToRight,
                new Typeface(fontFamily.ToString()),
                fontSize,
                Brushes.Black);
            return new HKPoint(ft.WidthIncludingTrailingWhitespace, ft.Height);
        }

        /// <summary>
        /// Takes the two-character code off the end and trims three characters from the text, as
        /// GetEnd2Code does.
        /// </summary>
        internal static string GetEnd2Code2(Spire.Xls.Core.IRichTextString richText)
        {
            string end2Code = richText.Text.Substring(richText.Text.Length - 2);
            richText.Text = richText.Text.Substring(0, richText.Text.Length - 3);

            return end2Code;
        }

        /// <summary>
        /// Fields of one record are appended with isReturnBefore false, so they stay on the same
        /// line. A new record starts with a newline, except when the builder is still empty, so the
        /// output never begins with a blank line.
        /// </summary>
        internal static void AppendLine(System.Text.StringBuilder stringBuilder, string text, bool isReturnBefore)
        {
            if (isReturnBefore && stringBuilder.Length > 0)
            {
                stringBuilder.AppendLine();
            }

            stringBuilder.Append(text);
        }

        /// <summary>
        /// Writes a 15-field #ZK# record with only the first field filled. Example: "ZK1" becomes
        /// "#ZK#ZK1" followed by fourteen tabs.
        /// </summary>
        internal static void GenerateZuankongxinxi(System.Text.StringBuilder stringBuilder, string zuankongBianhao) 
        {
            string[] line = new string[15] { zuankongBianhao,
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "" };

            AppendLine(stringBuilder, string.Format("#ZK#{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        internal static void GenerateQuyangxinxi(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang)
        {
            // Builds 30 fields. The depth field keeps the text before the first '-', so
            // "3.20-3.40" gives "3.20", and text with no '-' is kept whole. The third field is
            // always "0.20". Midu, Bizhong and Hanshuilv use two decimals, Kv and Kh use three,
            // and the remaining values use one.
            string[] line = new string[30] { tuyang.Quyanghao.ToString(), tuyang.QutuShendu.Split(new char[1] { '-' })[0], "0.20", "", tuyang.Midu.ToString("F2"), tuyang.Bizhong.ToString("F2"), tuyang.Hanshuilv.ToString("F2"), tuyang.Yexian.ToString("F1"), tuyang.Suxian.ToString("F1"),
                "", "", "", "",
                tuyang.Kv.ToString("F3"), tuyang.Kh.ToString("F3"),
                "", "", "",
                tuyang.WucexianYuanzhuangFengzhi.ToString("F1"), tuyang.WucexianChongsuFengzhi.ToString("F1"), tuyang.WucexianLingmindu.ToString("F1"),
                "", "", "", "", "", "", "", "", "" };

            // Field 0 goes into the #QY# header, and every later field is written after a tab on
            // the same line.
            AppendLine(stringBuilder, string.Format("#QY#{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        internal static void GenerateGujiezhibiao(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang)
        {
            // 112 fields: 2 leading, 50 blank, 25 void ratios (indices 52-76), 3 blank, 3 indices
            // (80-82), 4 blank, then 25 consolidation coefficients (87-111). GujieKongxibi and
            // ChuizhiGujieXishu have 22 slots below version 104; the slots past them stay blank.
            Func<float[], int, string> f3 = (values, i) => i < values.Length ? values[i].ToString("F3") : "";
            // The leading fields are the fixed label "常规" and "20". Array slots past a source
            // array's length go through f3 and become empty strings, not an index error.
            string[] line = new string[112] { "常规", "20",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                "", "", "", "", "", "", "", "", "", "",
                f3(tuyang.GujieKongxibi, 0), f3(tuyang.GujieKongxibi, 1), f3(tuyang.GujieKongxibi, 2), f3(tuyang.GujieKongxibi, 3), f3(tuyang.GujieKongxibi, 4), f3(tuyang.GujieKongxibi, 5), f3(tuyang.GujieKongxibi, 6), f3(tuyang.GujieKongxibi, 7), f3(tuyang.GujieKongxibi, 8), f3(tuyang.GujieKongxibi, 9), f3(tuyang.GujieKongxibi, 10), f3(tuyang.GujieKongxibi, 11), f3(tuyang.GujieKongxibi, 12), f3(tuyang.GujieKongxibi, 13), f3(tuyang.GujieKongxibi, 14), f3(tuyang.GujieKongxibi, 15), f3(tuyang.GujieKongxibi, 16), f3(tuyang.GujieKongxibi, 17), f3(tuyang.GujieKongxibi, 18), f3(tuyang.GujieKongxibi, 19), f3(tuyang.GujieKongxibi, 20), f3(tuyang.GujieKongxibi, 21), f3(tuyang.GujieKongxibi, 22), f3(tuyang.GujieKongxibi, 23), f3(tuyang.GujieKongxibi, 24),
                "", "", "",
                tuyang.YasuoZhishu.ToString("F3"), tuyang.HuitanZhishu.ToString("F3"), tuyang.XianqiGujieYali.ToString("F3"),
                "", "", "", "",
                f3(tuyang.ChuizhiGujieXishu, 0), f3(tuyang.ChuizhiGujieXishu, 1), f3(tuyang.ChuizhiGujieXishu, 2), f3(tuyang.ChuizhiGujieXishu, 3), f3(tuyang.ChuizhiGujieXishu, 4), f3(tuyang.ChuizhiGujieXishu, 5), f3(tuyang.ChuizhiGujieXishu, 6), f3(tuyang.ChuizhiGujieXishu, 7), f3(tuyang.ChuizhiGujieXishu, 8), f3(tuyang.ChuizhiGujieXishu, 9), f3(tuyang.ChuizhiGujieXishu, 10), f3(tuyang.ChuizhiGujieXishu, 11), f3(tuyang.ChuizhiGujieXishu, 12), f3(tuyang.ChuizhiGujieXishu, 13), f3(tuyang.ChuizhiGujieXishu, 14), f3(tuyang.ChuizhiGujieXishu, 15), f3(tuyang.ChuizhiGujieXishu, 16), f3(tuyang.ChuizhiGujieXishu, 17), f3(tuyang.ChuizhiGujieXishu, 18), f3(tuyang.ChuizhiGujieXishu, 19), f3(tuyang.ChuizhiGujieXishu, 20), f3(tuyang.ChuizhiGujieXishu, 21), f3(tuyang.ChuizhiGujieXishu, 22), f3(tuyang.ChuizhiGujieXishu, 23), f3(tuyang.ChuizhiGujieXishu, 24) };

            // Writes the 112-field #GJ# record: the label goes after the tag, and fields 1 to 111
            // are tab-prefixed.
            AppendLine(stringBuilder, string.Format("#GJ#{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        /// <summary>
        /// Writes one %GJ% detail line for a single pressure step, numbered from 1. The pressure
        /// uses default formatting and DeltaH uses three decimals. There is no bounds check here,
        /// so yaliIndex must be valid for both GujieYali and GujieDeltaH.
        /// </summary>
        internal static void GenerateGujieMingxi(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang, int yaliIndex)
        {
            string[] line = new string[] { (yaliIndex + 1).ToString(), tuyang.GujieYali[yaliIndex].ToString(), tuyang.GujieDeltaH[yaliIndex].ToString("F3") };

            AppendLine(stringBuilder, string.Format("%GJ%{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        internal static void GenerateZhijianzhibiao(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang)
        {
            // This placeholder holds eight nulls. It stays in use when ZhijianShiyanFangfa is not
            // 1, 2 or 3, and string.Format prints a null as empty, so the record becomes "#ZJ#"
            // followed by seven tabs.
            string[] line = new string[8];
            // The method code picks which pair of columns gets the friction angle and cohesion:
            // fields 2-3 for code 1, fields 4-5 for code 2, and fields 6-7 for code 3. The other
            // pairs stay blank.
            switch (tuyang.ZhijianShiyanFangfa)
            {
                case 1:
                    line = new string[] { "快剪", "30", tuyang.ZhijianMocajiao.ToString("F1"), tuyang.ZhijianNianjuli.ToString("F1"), "", "", "", "" };
                    break;
                case 2:
                    line = new string[] { "固结快剪", "30", "", "", tuyang.ZhijianMocajiao.ToString("F1"), tuyang.ZhijianNianjuli.ToString("F1"), "", "" };
                    break;
                case 3:
                    line = new string[] { "慢剪", "30", "", "", "", "", tuyang.ZhijianMocajiao.ToString("F1"), tuyang.ZhijianNianjuli.ToString("F1") };
                    break;
            }

            AppendLine(stringBuilder, string.Format("#ZJ#{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        /// <summary>
        /// Builds a five-field %ZJ% line with a 1-based step number, the normal pressure in field 1
        /// and the peak value in field 4.
        /// </summary>
        internal static void GenerateZhijianMingxi(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang, int yaliIndex)
        {
            string[] line = new string[5];
            line[0] = (yaliIndex + 1).ToString();
            // Each array is checked on its own. If the step goes past one array, that slot stays
            // null and prints as empty. Example: with four ZhijianChuiya values and yaliIndex 4,
            // the line starts "%ZJ%5" and field 1 is blank.
            if (yaliIndex < tuyang.ZhijianChuiya.Length)
            {
                line[1] = tuyang.ZhijianChuiya[yaliIndex].ToString("F1");
            }

            line[2] = "";
            line[3] = "";
            if (yaliIndex < tuyang.ZhijianFengzhi.Length)
            {
                line[4] = tuyang.ZhijianFengzhi[yaliIndex].ToString("F1");
            }

            AppendLine(stringBuilder, string.Format("%ZJ%{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        /// <summary>
        /// Writes an 18-field #SZ# record with only the test-method text filled in.
        /// </summary>
        internal static void GenerateCyrivexzhibiao(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang)
        {
            string[] line = new string[18] { tuyang.CyrivexShiyanFangfa, "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

            AppendLine(stringBuilder, string.Format("#SZ#{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        /// <summary>
        /// Writes a 13-field %SZ% detail line. Field 0 is empty, so the tag is followed directly by
        /// a tab, and field 1 holds the 1-based yaliIndex.
        /// </summary>
        internal static void GenerateCyrivexMingxik0(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang, int yaliIndex, int dataIndex)
        {
            string[] line = new string[13] { "", (yaliIndex + 1).ToString(), "", "", "", "", "", "", "", "", "", "", "" };

            AppendLine(stringBuilder, string.Format("%SZ%{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        /// <summary>
        /// Writes a #KF# record of 33 fields, all of them empty: the tag followed by 32 tabs.
        /// </summary>
        internal static void GenerateQieliqumian(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang)
        {
            string[] line = new string[33] { "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

            AppendLine(stringBuilder, string.Format("#KF#{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }

        /// <summary>
        /// Writes a %KF% detail line holding the 1-based dataIndex and two empty fields.
        /// </summary>
        internal static void GenerateQieliqumianMingxi(System.Text.StringBuilder stringBuilder, Zongbiao_Dat_Tuyang tuyang, int dataIndex)
        {
            string[] line = new string[3] { (dataIndex + 1).ToString(), "", "" };

            AppendLine(stringBuilder, string.Format("%KF%{0}", line[0]), true);
            for (int j = 1; j < line.Length; j++)
            {
                AppendLine(stringBuilder, string.Format("\t{0}", line[j]), false);
            }
        }
    }
}
