/*
 * Data model for a K0 project. Each sample is a fixed array of K0_Txt_TuyangItem slots, six by
 * default or one under version 1. Each item holds scalar results plus seven 101-reading series. A
 * sample's own TuyangBianhao is read through from its first item, so items must be filled before
 * the sample is asked for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelPrinter.Model.K0
{
    public class K0_Txt_Gongcheng
    {
        public int TuyangZongshu { get; set; }
        public string GongchengBianhao { get; set; }
        public DateTime? WenjianChuangjianRiqi { get; set; }
        public DateTime? BaocunRiqi { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Caozuozhe { get; set; }
        public int Version { get; set; }

        public List<K0_Txt_Tuyang> Txt_Tuyangs { get; set; } = new List<K0_Txt_Tuyang>();
    }

    public class K0_Txt_Tuyang
    {
        /// <summary>
        /// Slots start as null; the array only reserves room, so the caller must construct and
        /// assign each item.
        /// </summary>
        public K0_Txt_TuyangItem[] TuyangItems = new K0_Txt_TuyangItem[6];
        /// <summary>
        /// The version argument has no default, so every construction must pass one; any value
        /// other than 1 leaves six slots.
        /// </summary>
        public K0_Txt_Tuyang(int version)
        {
            if (version == 1) TuyangItems = new K0_Txt_TuyangItem[1];
        }

        public string TuyangBianhao
        {
            get
            {
                // First() on an array of length 1 or 6 returns slot 0 and never fails for
                // emptiness. If slot 0 is still null, however, this line throws
                // NullReferenceException.
                return TuyangItems.First().TuyangBianhao;
            }
        }
        public bool IsNihe { set; get; }
        public bool IsYouxiao { set; get; }
        public bool IsZhu { set; get; }
        /// <summary>
        /// The setter is internal, so only code in this assembly can assign it; a new sample holds
        /// null.
        /// </summary>
        public object ShunxuIndex { get; internal set; }
    }

    public class K0_Txt_TuyangItem
    {
        public string GongchengBianhao { get; set; }
        public string TuyangBianhao { get; set; }
        public float KongzhiBizhi { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public float Weiya { get; set; }
        public float QishiGaodu { get; set; }
        public float GuhouGaodu { get; set; }
        public float QishiMianji { get; set; }
        public float GuhouMianji { get; set; }
        public float Paishuiliang { get; set; }
        public float Sulv { get; set; }
        public float QishiKongya { get; set; }
        public float GuhouKongya { get; set; }
        public float Yingbian { get; set; }
        public double Xielv1 { get; set; }
        public double Jieju1 { get; set; }
        public double Xielv2 { get; set; }
        public double Jieju2 { get; set; }
        public byte SelectedItemIndex { get; set; }
        public bool FuxuanBiaoji { get; set; }
        public float[] Weiyas1 { get; set; } = new float[101];
        public float[] Zhuyinglis1 { get; set; } = new float[101];
        public float[] Kongyas1 { get; set; } = new float[101];
        public float[] Paishuiliangs { get; set; } = new float[101];
        public float[] Weiyas2 { get; set; } = new float[101];
        public float[] Zhuyinglis2 { get; set; } = new float[101];
        public float[] Kongyas2 { get; set; } = new float[101];
    }
}
