namespace ExcelPrinter.Model.Zhijian
{
    /// <summary>
    /// 直剪图样
    /// </summary>
    public class Zhijian_Txt_Tuyang
    {
        /// <summary>
        /// 索引
        /// </summary>
        public int ShunxuIndex { get; set; }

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
        /// 试验方法
        /// </summary>
        public SHIYANFANGFAENUM ShiyanFangfa { get; set; }

        /// <summary>
        /// 强度
        /// </summary>
        public float[] Qiangdus { get; set; } = new float[4];

        /// <summary>
        /// 钢环系数
        /// </summary>
        public int[] GanghuanXishus { get; set; } = new int[4];

        /// <summary>
        /// 垂直压力
        /// </summary>
        public int[] ChuizhiYalis { get; set; } = new int[4];

        /// <summary>
        /// 剪切历时
        /// </summary>
        public float[,] JianqieWeiyis { get; set; } = new float[4, 30];

        /// <summary>
        /// 剪应力
        /// </summary>
        public int[,] Jianyinglis { get; set; } = new int[4, 30];

        /// <summary>
        /// 剪切、残余剪应力
        /// </summary>
        public int[,] Weiyis { get; set; } = new int[4, 30];
    }
}
