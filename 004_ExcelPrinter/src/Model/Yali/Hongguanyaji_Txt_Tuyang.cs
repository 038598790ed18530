using ExcelPrinter.Model.Jichuangxishu;

namespace ExcelPrinter.Model.Yali
{
    /// <summary>
    /// A sample of a version-1 基床系数 file (宏观压机): the same fields as a 基床系数 sample, so it
    /// joins the project's list of those.
    /// </summary>
    public class Hongguanyaji_Txt_Tuyang : Jichuangxishu_Txt_Tuyang
    {
    }
}
