using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TORVARIA
{
    /// <summary>
    /// 直剪 record as the interface reads it: one sample at one vertical load.
    /// </summary>
    public class ZhijianClass
    {
        /// <summary>
        /// 试验方法; the values are those of the record.
        /// </summary>
        public enum SHIYANFANGFA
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

        #region Property
        public SHIYANFANGFA ShiyanFangfa { get; set; }

        public string GongchengBianhao { get; set; }

        public string ZuankongBianhao { get; set; }

        /// <summary>
        /// 试样编号
        /// </summary>
        public string ShiyangBianhaoReal { get; set; }

        /// <summary>
        /// Order of the record among the sample's records at one load.
        /// </summary>
        public int ShiyangBianhaoEnd { get; set; }

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime ShiyanRiqi { get; set; }

        /// <summary>
        /// 垂直压力, kPa
        /// </summary>
        public float ChuizhiYali { get; set; }

        /// <summary>
        /// 量力环系数
        /// </summary>
        public float LianglihuanXishu { get; set; }

        /// <summary>
        /// 剪切速率, mm/min
        /// </summary>
        public float JianqieSulv { get; set; }

        /// <summary>
        /// 采集时间, s
        /// </summary>
        public float CaijiShijian { get; set; }

        /// <summary>
        /// 采集数据
        /// </summary>
        public List<float> CaijiShuju { get; set; }
        #endregion

        #region Method
        public static ZhijianClass GetObject(ZhijianStruct_1_0 s)
        {
            DateTime riqi;
            DateTime.TryParse(s.ShiyanRiqi, CultureInfo.InvariantCulture, DateTimeStyles.None, out riqi);
            return new ZhijianClass
            {
                ShiyanFangfa = (SHIYANFANGFA)s.ShiyanFangfa,
                GongchengBianhao = s.GongchengBianhao,
                ZuankongBianhao = s.ZuankongBianhao.Trim(),
                ShiyangBianhaoReal = s.ShiyangBianhao.Trim(),
                ShiyangBianhaoEnd = s.ShiyangBianhaoEnd,
                ShiyanRiqi = riqi,
                ChuizhiYali = s.ChuizhiYali,
                LianglihuanXishu = s.LianglihuanXishu,
                JianqieSulv = s.JianqieSulv,
                CaijiShijian = s.CaijiShijian,
                CaijiShuju = s.CaijiShuju.Take(Math.Max(0, Math.Min(s.CaijiShujuShu, s.CaijiShuju.Length))).ToList()
            };
        }
        #endregion
    }
}
