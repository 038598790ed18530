using System;
using System.Collections.Generic;

namespace ExcelPrinter.Model.Zongbiao
{
    /// <summary>
    /// 总表工程
    /// </summary>
    public class Zongbiao_Dat_Gongcheng
    {
        /// <summary>
        /// 工程编号
        /// </summary>
        public string GongchengBianhao { get; set; }

        /// <summary>
        /// 保存日期
        /// </summary>
        public DateTime BaocunRiqi { get; set; }

        /// <summary>
        /// 工程名称
        /// </summary>
        public string GongchengMingcheng { get; set; }

        /// <summary>
        /// 档案号
        /// </summary>
        public string Danganhao { get; set; }

        /// <summary>
        /// 格式版本
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// 图样总数
        /// </summary>
        public int TuyangZongshu { get; set; }

        /// <summary>
        /// Always 22 entries, whatever Version holds.
        /// </summary>
        public float[] KefenBiaozhun { get; set; } = new float[22];

        /// <summary>
        /// Starts empty so samples can be appended without creating the list first. Each sample
        /// sizes its own arrays from the version passed to its constructor.
        /// </summary>
        public List<Zongbiao_Dat_Tuyang> Dat_Tuyangs { get; set; } = new List<Zongbiao_Dat_Tuyang>();
    }
}
