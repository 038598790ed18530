using System;
using System.Collections.Generic;

namespace ExcelPrinter.Model.Tanxingmoliang
{
    /// <summary>
    /// Header of one file. TuyangZongshu is stored on its own, and nothing here keeps it equal to
    /// Txt_Tuyangs.Count.
    /// </summary>
    public class Tanxingmoliang_Txt_Gongcheng
    {
        public int TuyangZongshu { get; set; }
        public string GongchengBianhao { get; set; }
        public DateTime? WenjianChuangjianRiqi { get; set; }
        public DateTime? BaocunRiqi { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Caozuozhe { get; set; }
        public int Version { get; set; }

        public List<Tanxingmoliang_Txt_Tuyang> Txt_Tuyangs { get; set; } = new List<Tanxingmoliang_Txt_Tuyang>();
    }

    /// <summary>
    /// Every array here has a fixed size that does not depend on the version passed to the
    /// constructor.
    /// </summary>
    public class Tanxingmoliang_Txt_Tuyang
    {
        /// <summary>
        /// These four series share a length of 101, while ZhouxiangWeiyis has its own length of
        /// 250.
        /// </summary>
        public float[] Weiyas { get; set; } = new float[101];
        public float[] Zhuyinglis { get; set; } = new float[101];
        public float[] GujieKongyas { get; set; } = new float[101];
        public float[] GujiePaishuis { get; set; } = new float[101];
        public float[] ZhouxiangWeiyis { get; set; } = new float[250];
        /// <summary>
        /// Yalis and Bianxingliangs share a 21 by 11 shape.
        /// </summary>
        public float[,] Yalis { get; set; } = new float[21, 11];
        public float[,] Bianxingliangs { get; set; } = new float[21, 11];
        public int ShunxuIndex { get; set; }
        public string GongchengBianhao { get; set; }
        public string TuyangBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public float Weiya { get; set; }
        public float QishiGaodu { get; set; }
        public float GuhouGaodu { get; set; }
        public float QishiMianji { get; set; }
        public float GuhouMianji { get; set; }
        public float GujiePaishuiliang { get; set; }
        public float QishiKongya { get; set; }
        public float GuhouKongya { get; set; }
        public double TanxingMoliang { get; set; }
        public float DYali { get; set; }
        public double Xielv { get; set; }
        public double Jieju { get; set; }
        public bool IsShuiping { get; set; }
        /// <summary>
        /// The constructor body is empty, so the field initializers above alone set every array
        /// size.
        /// </summary>
        public Tanxingmoliang_Txt_Tuyang(int version = 0)
        {

        }
    }
}
