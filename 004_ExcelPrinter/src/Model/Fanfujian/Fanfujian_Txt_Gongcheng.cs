using System;
using System.Collections.Generic;

namespace ExcelPrinter.Model.Fanfujian
{
    /// <summary>
    /// 抗拔桩工程
    /// </summary>
    public class Fanfujian_Txt_Gongcheng
    {
        /// <summary>
        /// 图样总数
        /// </summary>
        public int TuyangZongshu { get; set; }

        /// <summary>
        /// 工程编号
        /// </summary>
        public string GongchengBianhao { get; set; }

        /// <summary>
        /// 文件创建日期
        /// </summary>
        public DateTime? WenjianChuangjianRiqi { get; set; }

        /// <summary>
        /// 保存日期
        /// </summary>
        public DateTime? BaocunRiqi { get; set; }

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? ShiyanRiqi { get; set; }

        /// <summary>
        /// 操作者
        /// </summary>
        public string Caozuozhe { get; set; }

        /// <summary>
        /// 温度
        /// </summary>
        public float Wendu { get; set; }

        /// <summary>
        /// 湿度
        /// </summary>
        public float Shidu { get; set; }

        /// <summary>
        /// 版本号
        /// </summary>
        public int Version { get; set; }

        /// <summary>
        /// Starts empty rather than null, so readers can add samples straight away. Nothing here
        /// keeps TuyangZongshu equal to the list's Count.
        /// </summary>
        public List<Fanfujian_Txt_Tuyang> Txt_Tuyangs { get; set; } = new List<Fanfujian_Txt_Tuyang>();
    }
}
