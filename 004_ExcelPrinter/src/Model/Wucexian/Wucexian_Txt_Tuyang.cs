namespace ExcelPrinter.Model.Wucexian
{
    /// <summary>
    /// 无侧限图样
    /// </summary>
    public class Wucexian_Txt_Tuyang
    {
        /// <summary>
        /// Version 2 enlarges the six curve arrays from 23 to 51 entries, and any other version
        /// keeps 23. Gaodus, Mianjis and Lingmindus stay at two entries in every version.
        /// </summary>
        public Wucexian_Txt_Tuyang(int verision)
        {
            if (verision == 2)
            {
                // The length of these curves differs by version, so loops over them should use
                // Length rather than a fixed count.
                Yingbians_Yuanzhuang = new float[51 /*g_ KEFEN*/];
                Yingbians_Raodong = new float[51 /*g_ KEFEN*/];
                Jianyinglis_Yuanzhuang = new float[51 /*g_ KEFEN*/];
                Jianyinglis_Raodong = new float[51 /*g_ KEFEN*/];
                GanghuanBianxingliangs_Yuanzhuang = new float[51 /*g_ KEFEN*/];
                GanghuanBianxingliangs_Raodong = new float[51 /*g_ KEFEN*/];
            }
        }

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
        /// 剪应变 
        /// </summary>
        public float Qu0 { get; set; }

        /// <summary>
        /// 剪应力 
        /// </summary>
        public float Qu1 { get; set; }

        /// <summary>
        /// 灵敏度系统 
        /// </summary>
        public float Lingmindu { get; set; }

        /// <summary>
        /// 剪应力 
        /// </summary>
        public float[] Yingbians_Yuanzhuang { get; set; } = new float[23];

        /// <summary>
        /// 剪应力_扰动 
        /// </summary>
        public float[] Yingbians_Raodong { get; set; } = new float[23];

        /// <summary>
        /// 剪应力 
        /// </summary>
        public float[] Jianyinglis_Yuanzhuang { get; set; } = new float[23];

        /// <summary>
        /// 剪应力_扰动 
        /// </summary>
        public float[] Jianyinglis_Raodong { get; set; } = new float[23];

        /// <summary>
        /// 钢环变形量 
        /// </summary>
        public float[] GanghuanBianxingliangs_Yuanzhuang { get; set; } = new float[23];

        /// <summary>
        /// 钢环变形量 
        /// </summary>
        public float[] GanghuanBianxingliangs_Raodong { get; set; } = new float[23];

        /// <summary>
        /// 含水率高度 
        /// </summary>
        public float[] Gaodus { get; set; } = new float[2];

        /// <summary>
        /// 面积  
        /// </summary>
        public float[] Mianjis { get; set; } = new float[2];

        /// <summary>
        /// 灵敏度  
        /// </summary>
        public float[] Lingmindus { get; set; } = new float[2];
    }
}
