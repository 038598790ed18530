using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace TORVARIA
{
    /// <summary>
    /// 固结 test as the interfaces read it; the lists hold the load steps used.
    /// </summary>
    public class GujieClass
    {
        /// <summary>
        /// 试验方法; the names are written into the 南京智龙 text, the values are those of the record.
        /// </summary>
        public enum SHIYANFANGFA
        {
            标准固结 = 1,
            快速固结 = 2,
            黄土单线 = 3
        }

        /// <summary>
        /// 黄土双线特征; the value is the digit the 南京智龙 text gives it.
        /// </summary>
        public enum HUANGTUTEZHENG
        {
            非黄土 = 0,
            黄双水上 = 3,
            黄双水下 = 4
        }

        #region Property
        public string GongchengBianhao { get; set; }

        public string ZuankongBianhao { get; set; }

        public string ShiyangBianhao { get; set; }

        /// <summary>
        /// 设备台号
        /// </summary>
        public int ShebeiTaihao { get; set; }

        /// <summary>
        /// 通道号
        /// </summary>
        public int Tongdaohao { get; set; }

        /// <summary>
        /// 开土方向: true 水平向, false 垂直向
        /// </summary>
        public bool KaituFangxiang { get; set; }

        /// <summary>
        /// 试样面积: true 50cm2, false 30cm2
        /// </summary>
        public bool ShiyangMianji { get; set; }

        public SHIYANFANGFA ShiyanFangfa { get; set; }

        public HUANGTUTEZHENG HuangtuShuangxianTezheng { get; set; }

        public DateTime ShiyanRiqi { get; set; }

        /// <summary>
        /// 压力 per load step, kPa
        /// </summary>
        public List<float> Yali { get; set; }

        /// <summary>
        /// 仪器变形量 per load step
        /// </summary>
        public List<float> YiqiBianxingliang { get; set; }

        /// <summary>
        /// 采集数据: the readings of each load step
        /// </summary>
        public List<List<float>> CaijiShuju { get; set; }

        /// <summary>
        /// 采集时间 of each reading, s
        /// </summary>
        public List<List<int>> CaijiShijian { get; set; }

        /// <summary>
        /// 稳定数据 per load step
        /// </summary>
        public List<float> WendingShuju { get; set; }

        public List<TimeSpan> WendingShujuShijian { get; set; }

        /// <summary>
        /// 判稳: the step was judged stable
        /// </summary>
        public List<bool> Panwen { get; set; }
        #endregion

        #region Method
        public static GujieClass GetObject(GujieStruct_0_0 s)
        {
            return GetObject(s.GongchengBianhao, s.ZuankongBianhao, s.ShiyangBianhao, s.ShebeiTaihao, s.Tongdaohao, s.KaituFangxiang, s.ShiyangMianji,
                s.ShiyanFangfa, s.HuangtuShuangxianTezheng, s.ShiyanRiqi, s.YaliJishu, s.Yali, s.YiqiBianxingliang, s.WendingShuju,
                s.WendingShujuShijian, s.Panwen, s.CaijiShujuShu, s.CaijiShuju, s.CaijiShijian);
        }

        public static GujieClass GetObject(GujieStruct_1_0 s)
        {
            return GetObject(s.GongchengBianhao, s.ZuankongBianhao, s.ShiyangBianhao, s.ShebeiTaihao, s.Tongdaohao, s.KaituFangxiang, s.ShiyangMianji,
                s.ShiyanFangfa, s.HuangtuShuangxianTezheng, s.ShiyanRiqi, s.YaliJishu, s.Yali, s.YiqiBianxingliang, s.WendingShuju,
                s.WendingShujuShijian, s.Panwen, s.CaijiShujuShu, s.CaijiShuju, s.CaijiShijian);
        }

        /// <summary>
        /// The readings of step j stand at j * (readings per step) in the flat arrays.
        /// </summary>
        private static GujieClass GetObject(string gongchengBianhao, string zuankongBianhao, string shiyangBianhao, int shebeiTaihao, int tongdaohao,
            bool kaituFangxiang, bool shiyangMianji, int shiyanFangfa, int huangtuTezheng, string shiyanRiqi, int yaliJishu, float[] yali,
            float[] yiqiBianxingliang, float[] wendingShuju, int[] wendingShujuShijian, bool[] panwen, int[] caijiShujuShu, float[] caijiShuju, int[] caijiShijian)
        {
            int steps = Math.Max(0, Math.Min(yaliJishu, yali.Length));
            int perStep = caijiShuju.Length / yali.Length;
            DateTime riqi;
            DateTime.TryParse(shiyanRiqi, CultureInfo.InvariantCulture, DateTimeStyles.None, out riqi);
            var g = new GujieClass
            {
                GongchengBianhao = gongchengBianhao.Trim(),
                ZuankongBianhao = zuankongBianhao.Trim(),
                ShiyangBianhao = shiyangBianhao.Trim(),
                ShebeiTaihao = shebeiTaihao,
                Tongdaohao = tongdaohao,
                KaituFangxiang = kaituFangxiang,
                ShiyangMianji = shiyangMianji,
                ShiyanFangfa = (SHIYANFANGFA)shiyanFangfa,
                HuangtuShuangxianTezheng = (HUANGTUTEZHENG)huangtuTezheng,
                ShiyanRiqi = riqi,
                Yali = yali.Take(steps).ToList(),
                YiqiBianxingliang = yiqiBianxingliang.Take(steps).ToList(),
                WendingShuju = wendingShuju.Take(steps).ToList(),
                WendingShujuShijian = wendingShujuShijian.Take(steps).Select(t => TimeSpan.FromSeconds(t)).ToList(),
                Panwen = panwen.Take(steps).ToList(),
                CaijiShuju = new List<List<float>>(),
                CaijiShijian = new List<List<int>>()
            };
            for (int j = 0; j < steps; j++)
            {
                int count = Math.Max(0, Math.Min(caijiShujuShu[j], perStep));
                g.CaijiShuju.Add(caijiShuju.Skip(j * perStep).Take(count).ToList());
                g.CaijiShijian.Add(caijiShijian.Skip(j * perStep).Take(count).ToList());
            }
            return g;
        }
        #endregion
    }
}
