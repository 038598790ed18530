/*
 * Enumerates eight shear test methods, explicitly numbered 1 through 8.
 */
namespace ExcelPrinter.Model.Zhijian
{
    public enum SHIYANFANGFAENUM
    {
        快剪 = 1,
        固结快剪 = 2,
        慢剪 = 3,
        反复剪 = 4,
        固结慢件 = 5,
        饱和快剪 = 6,
        饱和固结快剪 = 7, 
        饱和慢剪 = 8
    }
}
