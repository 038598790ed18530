/*
 * Checks how PrinterViewModel reads the static AppBootstrapper.AppArgs when it is built: five
 * arguments start an unattended run of one data type on the given files, and no arguments show the
 * path pickers, whose template list follows DataType. Each test sets AppArgs before making the
 * model. The shared "PrinterViewModel" collection keeps these tests from running alongside the
 * report tests, which use the same static state.
 */
extern alias Printer;

using System;
using System.IO;
using System.Linq;
using Xunit;
using AppBootstrapper = Printer::ExcelPrinter.AppBootstrapper;
using DataTypeEnum = Printer::ExcelPrinter.DataTypeEnum;
using PrinterViewModel = Printer::ExcelPrinter.PrinterViewModel;

namespace Program.Tests
{
    /// <summary>004 ExcelPrinter: the command line and the data-type pickers of PrinterViewModel.</summary>
    [Collection("PrinterViewModel")]
    public class ExcelPrinterStartTests
    {
        /// <summary>
        /// The mode is matched regardless of case: TOPRINT and toprint both print, while save only
        /// saves. The number picks the data type: 0 gives 总表dat文件, 5 gives 直剪txt文件 and 14 gives
        /// 颗粒分析筛析移液管dat文件.
        /// </summary>
        [Theory]
        [InlineData("TOPRINT", "0", DataTypeEnum.总表dat文件, true)]
        [InlineData("save", "5", DataTypeEnum.直剪txt文件, false)]
        [InlineData("toprint", "14", DataTypeEnum.颗粒分析筛析移液管dat文件, true)]
        public void FiveArgumentsStartAnUnattendedRunOfTheNumberedType(string mode, string number, DataTypeEnum type, bool toPrint)
        {
            AppBootstrapper.AppArgs = new[] { mode, number, "in.txt", "in.dat", "template.xlsx" };

            var model = new PrinterViewModel();

            Assert.False(model.IsShowPathSelect);
            Assert.Equal(type, model.DataType);
            Assert.Equal(toPrint, model.IsToPrint);
            // The last three arguments are taken in order as the .txt path, the .dat path and the
            // template path.
            Assert.Equal(("in.txt", "in.dat", "template.xlsx"), (model.FileTxtPath, model.FileDatPath, model.FileExcelPath));
        }

        [Fact]
        public void DataTypeShowsItsPickerAndListsItsTemplateFolder()
        {
            // The code joins the folders with backslashes, which are plain file-name characters here.
            string baseDirectory = AppDomain.CurrentDomain.BaseDirectory;
            Directory.CreateDirectory(baseDirectory + @"Excel模板\总表");
            Directory.CreateDirectory(baseDirectory + @"Excel模板\固结");
            File.WriteAllText(baseDirectory + @"Excel模板\总表" + Path.DirectorySeparatorChar + "总表模板.xlsx", "");
            File.WriteAllText(baseDirectory + @"Excel模板\固结" + Path.DirectorySeparatorChar + "固结模板.xlsx", "");
            // With no arguments the model starts on the 总表 type, which uses a .dat file.
            AppBootstrapper.AppArgs = new string[0];

            var model = new PrinterViewModel();

            Assert.True(model.IsShowPathSelect);
            Assert.True(model.IsShowSelectDatFile);
            // Only the templates in the current type's folder are listed, and the one found there
            // becomes FileExcelPath.
            Assert.Equal(new[] { "总表模板.xlsx" }, model.MobanList.Select(f => f.Name));
            Assert.EndsWith("总表模板.xlsx", model.FileExcelPath);

            // Changing DataType switches the file pickers and lists the new type's folder again.
            model.DataType = DataTypeEnum.固结txt文件;

            Assert.True(model.IsShowSelectTxtFile);
            Assert.False(model.IsShowSelectDatFile);
            Assert.False(model.IsShowLizheng);
            Assert.Equal(new[] { "固结模板.xlsx" }, model.MobanList.Select(f => f.Name));
            Assert.EndsWith("固结模板.xlsx", model.FileExcelPath);
        }
    }
}
