extern alias Printer;

using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using AppBootstrapper = Printer::ExcelPrinter.AppBootstrapper;
using PrinterViewModel = Printer::ExcelPrinter.PrinterViewModel;

namespace Program.Tests
{
    /// <summary>
    /// Runs ExcelPrinter's report methods as SaveAs does, and builds the binary data files they read.
    /// </summary>
    internal static class PrinterJobs
    {
        internal static readonly Encoding Gb2312 = Encoding.GetEncoding("GB2312");

        /// <summary>The shipped template of a type, as the build copies it beside the code.</summary>
        internal static string Template(string folder, string name)
        {
            return Path.Combine(TestSetup.RepoRoot, "004_ExcelPrinter", "Excel模板", folder, name);
        }

        /// <summary>
        /// Calls the private report method on a thread; a loader that spins counts as a failure.
        /// Returns the method's result (the report path) or rethrows what it threw.
        /// </summary>
        internal static string Run(string method, string txtPath = null, string datPath = null, string templatePath = null)
        {
            AppBootstrapper.AppArgs = new string[0];
            var model = new PrinterViewModel { FileTxtPath = txtPath, FileDatPath = datPath, FileExcelPath = templatePath };
            string result = null;
            Exception error = null;
            var thread = new Thread(() =>
            {
                CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
                try
                {
                    result = (string)typeof(PrinterViewModel).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(model, null);
                }
                catch (TargetInvocationException e)
                {
                    error = e.InnerException;
                }
            }) { IsBackground = true };
            thread.Start();
            if (!thread.Join(TimeSpan.FromSeconds(60)))
            {
                throw new TimeoutException(method + " did not return");
            }
            if (error != null)
            {
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        /// <summary>A file of the given length filled with spaces, written into by Put.</summary>
        internal static byte[] Blank(int length)
        {
            var bytes = new byte[length];
            Array.Fill(bytes, (byte)' ');
            return bytes;
        }

        internal static void Put(byte[] bytes, int offset, string text)
        {
            Gb2312.GetBytes(text).CopyTo(bytes, offset);
        }

        internal static void Put(byte[] bytes, int offset, float value)
        {
            BitConverter.GetBytes(value).CopyTo(bytes, offset);
        }

        internal static void Put(byte[] bytes, int offset, short value)
        {
            BitConverter.GetBytes(value).CopyTo(bytes, offset);
        }

        internal static string Write(byte[] bytes, string name)
        {
            string path = Path.Combine(TestSetup.NewTempFolder(), name);
            File.WriteAllBytes(path, bytes);
            return path;
        }
    }
}
