/*
 * Enumerates four instrument types, with explicit values 1 through 4.
 */
namespace ExcelPrinter.Model.Kelifenxi
{
    /// <summary>
    /// 比重仪器类型
    /// </summary>
    public enum BIZHONGJILEIXING
    {
        甲TM85 = 1,
        乙TM85 = 2,
        甲其他 =3,
        乙其他 =4,
    }
}
