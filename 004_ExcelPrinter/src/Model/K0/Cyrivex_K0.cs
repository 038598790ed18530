/*
 * Data model for a Cyrivex_K0 project: a header with a list of per-sample records. Each sample's
 * arrays have ten slots in the first dimension. YaliDatas and WeiyiDatas carry 31 readings per
 * slot, the same count as Shijians. There is no constructor taking a version, so these sizes hold
 * whatever Version says.
 */
using System;
using System.Collections.Generic;

namespace ExcelPrinter.Model.K0
{
    public class Cyrivex_K0_Txt_Gongcheng
    {
        public int TuyangZongshu { get; set; }
        public string GongchengBianhao { get; set; }
        public DateTime? WenjianChuangjianRiqi { get; set; }
        public DateTime? BaocunRiqi { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Caozuozhe { get; set; }
        public int Version { get; set; }

        public List<Cyrivex_K0_Txt_Tuyang> Txt_Tuyangs { get; set; } = new List<Cyrivex_K0_Txt_Tuyang>();
    }

    public class Cyrivex_K0_Txt_Tuyang
    {
        public float[] Weiyis { get; set; } = new float[10];
        public float[] Zhouxianglis { get; set; } = new float[10];
        public float[] Ceyalis { get; set; } = new float[10];
        public float[,] YaliDatas { get; set; } = new float[10, 31];
        public float[,] WeiyiDatas { get; set; } = new float[10, 31];
        public double[] T90Xielvs { get; set; } = new double[10];
        public double[] T90Jiejus { get; set; } = new double[10];
        public byte[] T90Biaojis { get; set; } = new byte[10];
        public string GongchengBianhao { get; set; }
        public string TuyangBianhao { get; set; }
        public float Xielv { get; set; }
        public float Jieju { get; set; }
        public string QutuShendu { get; set; }
        public float Midu { get; set; }
        public int YaliJishu { get; set; }
        public int ShijianJishu { get; set; }
        public int[] Shijians { get; set; } = new int[31];
        /// <summary>
        /// Typed as object, so readers must cast it or call ToString. Nothing here sets it, and a
        /// new sample holds null.
        /// </summary>
        public object ShunxuIndex { get; set; }
    }
}
