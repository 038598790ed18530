/*
 * Data model for a Jichuangxishu project: a header owning a list of per-sample records. Every
 * per-sample array has a first dimension of 5, and the two-dimensional series add a second
 * dimension of 201 readings, or 101 under version 1. Nothing here parses or computes; the sample
 * constructor, which chooses the series length, is the only logic.
 */
using System;
using System.Collections.Generic;

namespace ExcelPrinter.Model.Jichuangxishu
{
    /// <summary>
    /// Version here does not resize samples; only the argument given to the
    /// Jichuangxishu_Txt_Tuyang constructor does. TuyangZongshu is not kept equal to
    /// Txt_Tuyangs.Count, and the list starts empty rather than null.
    /// </summary>
    public class Jichuangxishu_Txt_Gongcheng
    {
        public int TuyangZongshu { get; set; }
        public string GongchengBianhao { get; set; }
        public DateTime? WenjianChuangjianRiqi { get; set; }
        public DateTime? BaocunRiqi { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Caozuozhe { get; set; }
        public int Version { get; set; }

        public List<Jichuangxishu_Txt_Tuyang> Txt_Tuyangs { get; set; } = new List<Jichuangxishu_Txt_Tuyang>();
    }

    public class Jichuangxishu_Txt_Tuyang
    {
        public float[] KongzhiBizhi { get; set; } = new float[5];
        public float[] Weiyas { get; set; } = new float[5];
        public float[] QishiGaodus { get; set; } = new float[5];
        public float[] GuhouGaodus { get; set; } = new float[5];
        public float[] QishiMianjis { get; set; } = new float[5];
        public float[] GuhouMianjis { get; set; } = new float[5];
        public float[] Paishuiliangs { get; set; } = new float[5];
        public float[] JianqieSulvs { get; set; } = new float[5];
        public float[] QishiKongyas { get; set; } = new float[5];
        public float[] GuhouKongyas { get; set; } = new float[5];
        public float[,] K0Weiyas { get; set; } = new float[5, 201];
        public float[,] K0Zhuyinglis { get; set; } = new float[5, 201];
        public float[,] GujieKongyas { get; set; } = new float[5, 201];
        public float[,] GujiePaishuis { get; set; } = new float[5, 201];
        public float[,] JianqieWeiyaZengliangs { get; set; } = new float[5, 201];
        public float[,] JianqieZhuyingliZengliangs { get; set; } = new float[5, 201];
        public float[,] JianqieKongyas { get; set; } = new float[5, 201];
        public float[,] JianqiePaishuis { get; set; } = new float[5, 201];
        public float[] Yingbians { get; set; } = new float[5];
        public double[] Xielvs { get; set; } = new double[5];
        public double[] Jiejus { get; set; } = new double[5];
        public bool[] IsShuipings { get; set; } = new bool[5];
        /// <summary>
        /// Four ints per slot here and two floats per slot in K01K02s; neither size depends on the
        /// version.
        /// </summary>
        public int[,] QiexianGexianDians { get; set; } = new int[5, 4];
        public int ShunxuIndex { get; set; }
        public string GongchengBianhao { get; set; }
        public string TuyangBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public float[,] K01K02s { get; set; } = new float[5, 2];
        public bool[] IsSelecteds1 { get; set; } = new bool[5];
        public bool[] IsSelecteds2 { get; set; } = new bool[5];
        public Jichuangxishu_Txt_Tuyang(int version = 0)
        {
            // Only version 1 shrinks anything; any other value, including the default 0, keeps 201
            // readings. Seven series become [5, 101], but JianqiePaishuis is not among them and
            // stays [5, 201]. Loops over it must therefore use GetLength(1), not the size of its
            // neighbours.
            if (version == 1)
            {
                K0Weiyas = new float[5, 101];
                K0Zhuyinglis = new float[5, 101];
                GujieKongyas = new float[5, 101];
                GujiePaishuis = new float[5, 101];
                JianqieWeiyaZengliangs = new float[5, 101];
                JianqieZhuyingliZengliangs = new float[5, 101];
                JianqieKongyas = new float[5, 101];
            }
        }
    }
}
