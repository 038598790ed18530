using System;
using Core;

namespace ExcelPrinter
{
    public partial class PrinterViewModel : PropertyChangedBase
    {
        /// <summary>
        /// 三轴 report, called by SaveAs and ToPrint for 三轴txt文件: the path of the written
        /// workbook, or null. Its body is not written yet; until it is, the caller's message box
        /// says so.
        /// </summary>
        private string ToCyrivexExcel()
        {
            throw new NotImplementedException("三轴txt文件的报表尚未实现");
        }
    }
}
