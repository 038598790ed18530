/*
 * Plain data holders for 固结 results: a project header owning a list of per-sample records, each
 * carrying fixed-size arrays indexed by step and by reading. Nothing here reads a file or computes
 * a value; other code fills the properties and arrays. The only logic is the sample constructor,
 * which picks array lengths from a version code. Code that creates a sample must therefore pass
 * the version before filling any array, and should bound its loops by each array's Length rather
 * than by a fixed count.
 */
using System;
using System.Collections.Generic;

namespace ExcelPrinter.Model.Gujie
{
    /// <summary>
    /// Version and TuyangZongshu are not linked to anything in this class. Setting Version does not
    /// resize samples already in Txt_Tuyangs, and TuyangZongshu is not kept equal to
    /// Txt_Tuyangs.Count.
    /// </summary>
    public class Gujie_Txt_Gongcheng
    {
        public int TuyangZongshu { get; set; }
        public string GongchengBianhao { get; set; }
        public DateTime? WenjianChuangjianRiqi { get; set; }
        public DateTime? BaocunRiqi { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Caozuozhe { get; set; }
        public string PshBiaozhun { get; set; }
        public int Version { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can Add without a null check; a project with no
        /// samples has Count 0, not null.
        /// </summary>
        public List<Gujie_Txt_Tuyang> Txt_Tuyangs { get; set; } = new List<Gujie_Txt_Tuyang>();
    }

    /// <summary>
    /// Default layout gives 22 slots to the step arrays such as Yalis and 31 to Shijian. The
    /// version code 234567 widens the listed step arrays to 32 slots and Shijian to 51; 103
    /// keeps 22 readings a step (Shijian and the rows of T90Bianxingliangs).
    /// </summary>
    public class Gujie_Txt_Tuyang
    {
        /// <summary>
        /// Flags the 固结 report filters samples on (试验次数 and four change markers; 0 keeps a
        /// sample). No reader gives their place in the record, so they stay 0 as read.
        /// </summary>
        public byte ShiyanCishu { get; set; }
        public byte BizhongBianhua { get; set; }
        public byte KongxibiBianhua { get; set; }
        public byte ShixianQushixian { get; set; }
        public byte ChanShixianQushixian { get; set; }
        public float[] Yalis { get; set; } = new float[22];
        public float[] ShixianXishus { get; set; } = new float[22];
        public float[] Bianxingliangs { get; set; } = new float[22];
        public float[] ShuixiaBianxingliangs { get; set; } = new float[31];
        /// <summary>
        /// Rows follow the step index and columns the reading index. Under 234567 the rows grow to
        /// 32 but the columns stay 31, so the column count is not tied to Shijian.Length.
        /// </summary>
        public float[,] T90Bianxingliangs { get; set; } = new float[22, 31];
        public float[] Kongxibis { get; set; } = new float[22];
        public bool[] IsT50Tiaozheng { get; set; } = new bool[22];
        /// <summary>
        /// Es and Av always hold two more slots than the step arrays: 24 against 22 by default, and
        /// 34 against 32 under version 234567.
        /// </summary>
        public float[] Es = new float[24];
        public float[] Av = new float[24];
        public float[] SI = new float[22];
        public float[] T90 { get; set; } = new float[22];
        public float[] T50 { get; set; } = new float[22];
        public float[] Kvs { get; set; } = new float[22];
        public float[] T90Xielv { get; set; } = new float[22];
        public float[] T90Jieju { get; set; } = new float[22];
        public float[] T50Xielv1 { get; set; } = new float[22];
        public float[] T50Jieju1 { get; set; } = new float[22];
        public float[] T50Xielv2 { get; set; } = new float[22];
        public float[] T50Jieju2 { get; set; } = new float[22];
        /// <summary>
        /// The constructor never touches Ds, D100, T100 or D50, so they stay at 22 slots even when
        /// version 234567 gives the other step arrays 32. Indexing them with a step above 21 throws
        /// IndexOutOfRangeException.
        /// </summary>
        public float[] Ds { get; set; } = new float[22];
        public float[] D100 { get; set; } = new float[22];
        public float[] T100 { get; set; } = new float[22];
        public float[] D50 { get; set; } = new float[22];
        public bool[] IsT90Tiaozheng { get; set; } = new bool[22];
        /// <summary>
        /// A public field rather than a property, as are Es, Av and SI, so it can be replaced
        /// outright. Three lengths occur, so take the reading count from Shijian.Length.
        /// </summary>
        public int[] Shijian = new int[31];
        public int ShunxuIndex1 { get; set; }
        public int Xuhao { get; set; }
        public string ZuankongBianhao { get; set; }
        public string ShunxuIndex { get; set; }
        public string QutuShendu { get; set; }
        public ShiyanPanwenFangfaEnum ShiyanPanwenFangfa { get; set; }
        public float ZizhongYali { get; set; }
        public bool IsCH { get; set; }
        public float Kongxibi { get; set; }
        public string ShixianQishiYali { get; set; }
        public float ShixianXishu { get; set; }
        public float ZizhongShixianXishu { get; set; }
        public float RonglvBianxingXishu { get; set; }
        public bool IsShuiping { get; set; }
        public float Kv { get; set; }
        public float Hanshuilv { get; set; }
        public float Midu { get; set; }
        public float Bizhong { get; set; }
        public byte ShiyanLeixing { get; set; }
        public HKPoint ElogPQiedian { get; set; }
        public float ElogPJieju { get; set; }
        public float ElogPXielv { get; set; }
        public float ElogPQiexianXielv { get; set; }

        public float Pc { get; set; }
        public float Cc { get; set; }
        public float Cs { get; set; }
        /// <summary>
        /// Cv and Ccv have 22 slots, or 32 under version 234567.
        /// </summary>
        public float[] Cv { get; set; } = new float[22];
        public float[] Ccv { get; set; } = new float[22];
        public int YaliJishu { get; set; }
        public int ShijianJishu { get; set; }

        /// <summary>
        /// Numbering starts at 1, so 0 names no member. A sample whose ShiyanPanwenFangfa is never
        /// set holds (ShiyanPanwenFangfaEnum)0, which matches none of the three names. 末级判稳 is 2
        /// and 不判稳 is 3.
        /// </summary>
        public enum ShiyanPanwenFangfaEnum
        {
            每级判稳 = 1,
            末级判稳,
            不判稳
        }

        /// <summary>
        /// Only the exact values 234567 and 103 resize. Any other version, including the default 0,
        /// keeps the 22-slot layout.
        /// </summary>
        public Gujie_Txt_Tuyang(int version = 0)
        {
            // Field and property initializers run before this body, so each case discards the
            // default-sized arrays and puts new zero-filled ones in their place.
            switch (version)
            {
                case 234567:
                    Yalis = new float[32];
                    Bianxingliangs = new float[32];
                    ShuixiaBianxingliangs = new float[32];
                    T90Bianxingliangs = new float[32, 31];
                    Kongxibis = new float[32];
                    ShixianXishus = new float[32];
                    IsT50Tiaozheng = new bool[32];
                    Es = new float[34];
                    Av = new float[34];
                    SI = new float[32];
                    T90 = new float[32];
                    T50 = new float[32];
                    Kvs = new float[32];
                    T90Xielv = new float[32];
                    T90Jieju = new float[32];
                    T50Xielv1 = new float[32];
                    T50Jieju1 = new float[32];
                    T50Xielv2 = new float[32];
                    T50Jieju2 = new float[32];
                    IsT90Tiaozheng = new bool[32];
                    Cv = new float[32];
                    Ccv = new float[32];
                    Shijian = new int[51];
                    break;
                case 103:
                    // Under 103 only the reading dimension shrinks; the step arrays, Es and Av
                    // keep their default 22 and 24 slots.
                    T90Bianxingliangs = new float[22, 22];
                    Shijian = new int[22];
                    break;
            }
        }
    }
}
