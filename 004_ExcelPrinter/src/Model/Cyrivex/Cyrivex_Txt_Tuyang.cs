/*
 * Holds the readings and results of one triaxial sample in fixed-size arrays that other code fills
 * in. The first dimension of each array, or its only dimension, has five slots, one per level. The
 * constructor chooses the second dimension of several two-dimensional arrays by format version, so
 * code that walks these arrays has to use their actual lengths rather than a fixed count.
 */
using System;

namespace ExcelPrinter.Model.Cyrivex
{
    /// <summary>
    /// 三轴图样
    /// </summary>
    public class Cyrivex_Txt_Tuyang
    {

        /// <summary>
        /// Version 1 swaps in shorter rows. Any other value, including the default 0, keeps the
        /// sizes set by the property initializers.
        /// </summary>
        public Cyrivex_Txt_Tuyang(int version = 0)
        {
            if (version == 1)
            {
                // Five levels, as in the one-dimensional arrays. In version 1 each level gets 52
                // shear readings, against 212 by default.
                int 级数 = 5;
                int 数量 = 52;
                JianqieZhuyinglichas = new float[级数, 数量];
                ZhuyingliPies = new float[级数, 数量];
                WeiyaPies = new float[级数, 数量];
                JianqieKongyas = new float[级数, 数量];
                // In version 1 the two consolidation series get 25 columns instead of 151.
                // JianqieShijians and JianqieYingbians are not replaced here, so they stay at [5,
                // 151] and [5, 212] whatever the version.
                GujieKongyas = new float[级数, 25];
                GujiePaishuis = new float[级数, 25];
                Tibianliangs = new float[级数, 数量];
            }
        }

        /// <summary>
        /// 工程编号
        /// </summary>
        public string GongchengBianhao { get; set; }

        /// <summary>
        /// 图样编号
        /// </summary>
        public string TuyangBianhao { get; set; }

        /// <summary>
        /// UU及退直剪
        /// </summary>
        public bool isUUTuizhou { get; set; }

        /// <summary>
        /// Members start at 1, so CU is 2 and CD is 3. A new object's ShiyanFangfa holds 0, which
        /// matches no named member, until it is set.
        /// </summary>
        public enum ShiyanFangfaEnum { UU = 1, CU, CD }

        /// <summary>
        /// 实验方法
        /// </summary>
        public ShiyanFangfaEnum ShiyanFangfa { get; set; }

        /// <summary>
        /// 多级荷重剪切
        /// </summary>
        public bool isDuojijian { get; set; }

        /// <summary>
        /// 年均距
        /// </summary>
        public float Nianjuli_Zhu { get; set; }

        /// <summary>
        /// 莫擦角
        /// </summary>
        public float Mocajiao_Zhu { get; set; }

        /// <summary>
        /// 年均距
        /// </summary>
        public float Nianjuli_Youxiao { get; set; }

        /// <summary>
        /// 莫擦角
        /// </summary>
        public float Mocajiao_Youxiao { get; set; }

        /// <summary>
        /// 密度
        /// </summary>
        public float Midu { get; set; }

        /// <summary>
        /// 土样名称
        /// </summary>
        public string TuyangMingcheng { get; set; }

        /// <summary>
        /// 应力路径（斜率）
        /// </summary>
        public float YingliLujingXielv { get; set; }

        /// <summary>
        /// 应力路径（截距）
        /// </summary>
        public float YingliLujingJieju { get; set; }

        /// <summary>
        /// 试验日期
        /// </summary>
        public DateTime? ShiyanRiqi { get; set; }

        /// <summary>
        /// 试验者
        /// </summary>
        public string Shiyanzhe { get; set; }

        /// <summary>
        /// 钻孔编号
        /// </summary>
        public string ZuankongBianhao { get; set; }

        /// <summary>
        /// 取土深度
        /// </summary>
        public string QutuShendu { get; set; }

        /// <summary>
        /// 取样地点
        /// </summary>
        public string QuyangDidian { get; set; }

        /// <summary>
        /// Per-level values: index i, from 0 to 4, holds level i and matches row i of the
        /// two-dimensional arrays below.
        /// </summary>
        public float[] jianqieSulvs { get; set; } = new float[5];
        public float[] Weiyas { get; set; } = new float[5];
        public float[] QishiGaodus { get; set; } = new float[5];
        public float[] GuhouGaodus { get; set; } = new float[5];
        public float[] QishiMianjis { get; set; } = new float[5];
        public float[] GuhouMianjis { get; set; } = new float[5];
        public float[] MoeryuanBanjing_Zhus { get; set; } = new float[5];
        public float[] MoeryuanBanjing_Youxiaos { get; set; } = new float[5];
        public float[] MoeryuanYuanxin_Zhus { get; set; } = new float[5];
        public float[] MoeryuanYuanxin_Youxiaos { get; set; } = new float[5];
        public float[] Paishuiliangs { get; set; } = new float[5];
        public float[] PohuaishiZhuyinglis_Zhu { get; set; } = new float[5];
        public float[] PohuaishiZhuyinglis_Youxiao { get; set; } = new float[5];
        public float[] PohuaishiWeiyas_Youxiao { get; set; } = new float[5];
        /// <summary>
        /// Rows are levels and columns are readings. The 212-column default becomes 52 when the
        /// constructor receives version 1.
        /// </summary>
        public float[,] JianqieZhuyinglichas { get; set; } = new float[5, 212];
        public float[,] ZhuyingliPies { get; set; } = new float[5, 212];
        public float[,] WeiyaPies { get; set; } = new float[5, 212];
        public float[,] JianqieKongyas { get; set; } = new float[5, 212];
        /// <summary>
        /// Has 151 columns by default, and the constructor never resizes it.
        /// </summary>
        public float[,] JianqieShijians { get; set; } = new float[5, 151];
        public float[,] GujieKongyas { get; set; } = new float[5, 151];
        public float[,] GujiePaishuis { get; set; } = new float[5, 151];
        /// <summary>
        /// 电平
        /// </summary>
        public float[,] Tibianliangs { get; set; } = new float[5, 212];
        /// <summary>
        /// 剪切应变
        /// </summary>
        public float[,] JianqieYingbians { get; set; } = new float[5, 212];
        public float[] ChushiKongxiYaliXishus { get; set; } = new float[5];
        public float[] PohuaishiKongxiYaliXishus { get; set; } = new float[5];
        /// <summary>
        /// Holds one byte per level, five in all.
        /// </summary>
        public byte[] FengzhiIndex { get; set; } = new byte[5];
        /// <summary>
        /// Typed as object and settable only from within this assembly, so code elsewhere can read
        /// it but not assign it.
        /// </summary>
        public object ShunxuIndex { get; internal set; }
    }
}
