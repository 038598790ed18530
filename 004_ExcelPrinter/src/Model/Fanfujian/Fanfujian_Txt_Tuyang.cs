using System.Linq;

namespace ExcelPrinter.Model.Fanfujian
{
    /// <summary>
    /// 抗拔桩图样
    /// </summary>
    public class Fanfujian_Txt_Tuyang
    {
        public Fanfujian_Txt_Tuyang(int version)
        {
        }

        /// <summary>
        /// Always seven slots, all initially null. TuyangBianhao reads slot 0, so that slot must be
        /// filled before the property is read, or it throws NullReferenceException.
        /// </summary>
        public Fanfujian_Txt_TuyangItem[] TuyangItems = new Fanfujian_Txt_TuyangItem[7];

        /// <summary>
        /// 图样编号
        /// </summary>
        public string TuyangBianhao { get { return TuyangItems.First().TuyangBianhao; } }

        /// <summary>
        /// 年均距
        /// </summary>
        public float Nianjuli_Fengzhi { get; set; }

        /// <summary>
        /// 年均距
        /// </summary>
        public float Nianjuli_Canzhi { get; set; }

        /// <summary>
        /// 莫氏角
        /// </summary>
        public double Mocajiao_Fengzhi { get; set; }

        /// <summary>
        /// 莫氏角
        /// </summary>
        public double Mocajiao_Canzhi { get; set; }

        /// <summary>
        /// 剪切次数
        /// </summary>
        public int JianqieCishu { get; set; }
        /// <summary>
        /// Four entries each, matching the first dimension of four used by the per-item arrays in
        /// Fanfujian_Txt_TuyangItem.
        /// </summary>
        public float[] Yalis { get; set; } = new float[4];
        public float[] Fengzhis { get; set; } = new float[4];
        public float[] Canzhis { get; set; } = new float[4];
        /// <summary>
        /// Typed as object with an internal setter, so only this assembly can assign it and readers
        /// must cast.
        /// </summary>
        public object ShunxuIndex { get; internal set; }
    }

    /// <summary>
    /// 抗拔桩图样
    /// </summary>
    public class Fanfujian_Txt_TuyangItem
    {
        /// <summary>
        /// 工程编号
        /// </summary>
        public string GongchengBianhao { get; set; }

        /// <summary>
        /// 图样编号
        /// </summary>
        public string TuyangBianhao { get; set; }

        /// <summary>
        /// 温度
        /// </summary>
        public int Wendu { get; set; }

        /// <summary>
        /// 湿度
        /// </summary>
        public int Shidu { get; set; }

        /// <summary>
        /// 年均距
        /// </summary>
        public float Nianjuli { get; set; }

        /// <summary>
        /// 莫氏角
        /// </summary>
        public double Mocajiao { get; set; }

        /// <summary>
        /// 补偿
        /// </summary>
        public float Buchang { get; set; }

        /// <summary>
        /// 强度
        /// </summary>
        public int[] Qiangdus { get; set; } = new int[4];

        /// <summary>
        /// 钢环系数
        /// </summary>
        public int[] GanghuanXishus { get; set; } = new int[4];

        /// <summary>
        /// 垂直压力
        /// </summary>
        public int[] ChuizhiYalis { get; set; } = new int[4];

        /// <summary>
        /// 剪切位移
        /// </summary>
        public float[,] JianqieWeiyis { get; set; } = new float[4, 30];

        /// <summary>
        /// 剪应力
        /// </summary>
        public int[,] Jianyinglis { get; set; } = new int[4, 30];

        /// <summary>
        /// 位移
        /// </summary>
        public int[,] Weiyis { get; set; } = new int[4, 30];
    }
}
