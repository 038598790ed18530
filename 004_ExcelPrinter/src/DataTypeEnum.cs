namespace ExcelPrinter
{
    /// <summary>
    /// The data types, in the order of DataTypeList; the command line passes the value as a
    /// number, so each member's value is its place in that list.
    /// </summary>
    public enum DataTypeEnum
    {
        总表dat文件 = 0,
        固结txt文件 = 1,
        三轴txt文件 = 2,
        三轴K0txt文件 = 3,
        无侧限txt文件 = 4,
        直剪txt文件 = 5,
        K0txt文件 = 6,
        联合测定txt文件 = 7,
        反复剪txt文件 = 8,
        基床系数txt文件 = 9,
        弹性模量txt文件 = 10,
        颗粒分析筛析dat文件 = 11,
        颗粒分析比重计dat文件 = 12,
        颗粒分析筛析比重计dat文件 = 13,
        颗粒分析筛析移液管dat文件 = 14,
    }
}
