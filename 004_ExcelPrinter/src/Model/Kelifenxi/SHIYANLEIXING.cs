/*
 * Enumerates four test types; only the first is explicit, so values run 1–4.
 */
namespace ExcelPrinter.Model.Kelifenxi
{
    /// <summary>
    /// 试验类型(采用同一个通用类)
    /// </summary>
    public enum SHIYANLEIXING
    {
        筛析 = 1,
        比重,
        比重含筛析,
        移液管含筛析
    }
}
