using System.Diagnostics;
using System.Windows;
using PM.Metro.Controls;

namespace ExcelPrinter.Tools
{
    /// <summary>
    /// The main window as owner of the dialogs, Explorer, and file names made from project numbers.
    /// </summary>
    public static class CommonTools
    {
        private static MetroWindow dialogWindow;

        public static void SetDialogWindow(MetroWindow window)
        {
            dialogWindow = window;
        }

        public static Window GetDialogWindow()
        {
            return dialogWindow;
        }

        /// <summary>
        /// 选中文件: Explorer's /select opens the folder with the file highlighted; the quotes keep
        /// paths with spaces whole.
        /// </summary>
        public static void SelectFile(string filePath)
        {
            Process.Start(new ProcessStartInfo("Explorer.exe")
            {
                Arguments = "/select,\"" + filePath + "\""
            });
        }

        /// <summary>
        /// The two arrays pair by index. Each reserved character maps to its full-width form, e.g.
        /// "A/B:1" becomes "A／B：1".
        /// </summary>
        static readonly string[] fileNoExistWords = new string[] { "\\", "/", ":", "*", "?", "\"", "<", ">", "|" };
        static readonly string[] fileReplaceWords = new string[] { "＼", "／", "：", "＊", "？", "＂", "＜", "＞", "｜" };

        /// <summary>
        /// 将不合规的文件名变为合规文件名
        /// </summary>
        public static string GetTargetFileName(string filename)
        {
            var fileName2 = filename;
            for (int i = 0; i < fileNoExistWords.Length; i++)
            {
                fileName2 = fileName2.Replace(fileNoExistWords[i], fileReplaceWords[i]);
            }
            return fileName2;
        }
    }
}
