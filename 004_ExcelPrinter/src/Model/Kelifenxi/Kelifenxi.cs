/*
 * Data model for Kelifenxi tests. Kelifenxi_Cgo holds a header, a 21-slot Lijings array and a list
 * of per-sample Kelifenxi_Cgo_Tuyang_Chengguo results, whose Baifenshus arrays also have 21 slots.
 * Kelifenxi_Tuyang<T> repeats the header fields for a collection of one raw record type and can
 * link to a Kelifenxi_Cgo. Each of the four raw record types has its own Chengguo link, fixed-size
 * reading arrays and two growable curve lists. The only logic is GetDn's lookup and the Shaixi
 * constructor's version-based sizing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ExcelPrinter.Model.Kelifenxi
{
    /// <summary>
    /// Every header field of Kelifenxi_Tuyang&lt;T&gt; also appears here, with the same two enum
    /// defaults. Nothing copies values between the two, so each object must be filled on its own.
    /// </summary>
    public class Kelifenxi_Cgo
    {
        public int ShiyangShuliang { get; set; }
        public int FenleiBiaozhunGeshu { get; set; }
        /// <summary>
        /// LijingJishu is stored apart from Lijings, whose length is fixed at 21, so a count above
        /// 21 would index past the array.
        /// </summary>
        public int LijingJishu { get; set; }
        public int Version { get; set; }

        public float[] Lijings { get; set; } = new float[21];
        public string GongchengBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        /// <summary>
        /// With these defaults, a fresh object reports 筛析 and 甲TM85 even if the source never sets
        /// them.
        /// </summary>
        public SHIYANLEIXING ShiyanLeixing { get; set; } = SHIYANLEIXING.筛析;
        public BIZHONGJILEIXING BizhongjiLeixing { get; set; } = BIZHONGJILEIXING.甲TM85;
        public string BizhongjiBianhao { get; set; }
        public bool IsBiaozhun { get; set; }
        public float GuoshaiLijing { get; set; }
        public float WanyemianJiaozheng { get; set; }
        public float FensanjiJiaozheng { get; set; }
        public byte FenleiBiaozhunIndex { get; set; }
        public int TuyangZongshu { get; set; }
        public string RengongFenleiBiaozhun { get; set; }
        public string Version1 { get; set; }
        public byte Version2 { get; set; }

        public List<Kelifenxi_Cgo_Tuyang_Chengguo> Datas { get; set; } = new List<Kelifenxi_Cgo_Tuyang_Chengguo>();
    }

    /// <summary>
    /// T is unconstrained, so a collection can hold any of the four raw record types, but only one
    /// type per instance.
    /// </summary>
    public class Kelifenxi_Tuyang<T>
    {
        public string GongchengBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public SHIYANLEIXING ShiyanLeixing { get; set; } = SHIYANLEIXING.筛析;
        public BIZHONGJILEIXING BizhongjiLeixing { get; set; } = BIZHONGJILEIXING.甲TM85;
        public string BizhongjiBianhao { get; set; }
        public bool IsBiaozhun { get; set; }
        public float GuoshaiLijing { get; set; }
        public float WanyemianJiaozheng { get; set; }
        public float FensanjiJiaozheng { get; set; }
        public byte FenleiBiaozhunIndex { get; set; }
        public int TuyangZongshu { get; set; }
        public string RengongFenleiBiaozhun { get; set; }
        public string Version1 { get; set; }
        public byte Version2 { get; set; }

        public List<T> Datas { get; set; } = new List<T>();
        /// <summary>
        /// Null until assigned; nothing here builds it from Datas.
        /// </summary>
        public Kelifenxi_Cgo Chengguo { get; set; }

        /// <summary>
        /// Appends tuyang to the end of Datas whatever T is, despite the method name. It makes no
        /// duplicate check and, for a reference T, accepts null.
        /// </summary>
        public void AddTuyangShaixiYiyeguan(T tuyang)
        {
            Datas.Add(tuyang);
        }
    }

    public class Kelifenxi_Cgo_Tuyang_Chengguo
    {
        public string TuyangBianhao { get; set; }
        public float YouxiaoLijing { get; set; }
        public float[] Baifenshus { get; set; } = new float[21];
        public float BujunyuXishu { get; set; }
        public float PingjunLijing { get; set; }
        public float QulvXishu { get; set; }
        public byte Type { get; set; }
        public int Version { get; set; }
        public List<float> Ds { get; set; } = new List<float>();
        public List<float> Ns { get; set; } = new List<float>();

        /// <summary>
        /// Only Version is set. Baifenshus keeps its 21 slots whatever the version, and Ds and Ns
        /// start empty.
        /// </summary>
        public Kelifenxi_Cgo_Tuyang_Chengguo(int version)
        {
            Version = version;
        }

        /// <summary>
        /// Looks up n in Ns by exact float equality and returns the Ds entry at the first matching
        /// index, or null if n is absent. Example: with Ns = [10, 30, 60] and Ds = [0.02, 0.07,
        /// 0.25], GetDn(30) finds index 1 and returns 0.07, while GetDn(50) returns null. Ds must
        /// have an entry at every index Ns can match, or the read throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal float? GetDn(float n)
        {
            if (Ns.Contains(n))
            {
                // Contains and IndexOf each scan Ns, and with duplicate values the earliest wins.
                // Because equality is exact, 29.999f does not match 30f.
                var d= Ns.IndexOf(n);
                return Ds[d];
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// The four-slot and eight-slot arrays are sized independently, and QuxianCharudianXs and Ys
    /// hold 16 points. CurveX_Lijings and CurveY_Baifenhanliangs start empty and grow; no version
    /// changes any size.
    /// </summary>
    public class Kelifenxi_Dat_Tuyang_ShaixiYiyeguan
    {
        /// <summary>
        /// Object-typed with an internal setter: only code in this assembly assigns it, and it
        /// holds null until then.
        /// </summary>
        public object ShunxuIndex { get; internal set; }
        public string TuyangBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Bizhongjihao { get; set; }
        public string Shiyanzhe { get; set; }
        public float XuanyeZongtiji { get; set; }
        public float XiguanTiji { get; set; }
        public float Hanshuilv { get; set; }
        public float XiguanfaTuZhiliang { get; set; }
        public float ShaixifaTuZhiliang { get; set; }
        public float GantuZhiliang { get; set; }
        public float TuliBizhong { get; set; }
        public float ZongtuZhiliang { get; set; }
        public Kelifenxi_Cgo_Tuyang_Chengguo Chengguo { get; set; }

        public float[] Lijings { get; set; } = new float[4];
        public string[] Beihaos { get; set; } = new string[4];
        public float[] BeiTuZhiliangs { get; set; } = new float[4];
        public float[] BeiZhiliangs { get; set; } = new float[4];
        public float[] XiguanneiTuZhiliangs { get; set; } = new float[4];
        public float[] LiangtongneiTuZhiliangs { get; set; } = new float[4];
        public float[] TuzhiliangBaifenshus { get; set; } = new float[4];
        public float[] Kongjings { get; set; } = new float[8];
        public float[] LiushaituZhiliangs { get; set; } = new float[8];
        public float[] LeijiLiushaituZhiliangs { get; set; } = new float[8];
        public float[] XiaoyuKongjingTuZhiliangs { get; set; } = new float[8];
        public float[] XiaoyuKongjingTuZhiliangBaifenshus { get; set; } = new float[8];
        public float[] XiaoyuKongjingZongtuZhiliangBaifenshus { get; set; } = new float[8];
        public float[] QuxianCharudianXs { get; set; } = new float[16];
        public float[] QuxianCharudianYs { get; set; } = new float[16];
        public List<double> CurveX_Lijings { get; set; } = new List<double>();
        public List<double> CurveY_Baifenhanliangs { get; set; } = new List<double>();
    }

    /// <summary>
    /// Each per-reading array has 10 slots and the two Quxian arrays have 20, with no version
    /// sizing. BizhongJiaozhengXishu is a double here but a float in
    /// Kelifenxi_Dat_Tuyang_Bizhongji.
    /// </summary>
    public class Kelifenxi_Dat_Tuyang_ShaixiBizhongji
    {
        public object ShunxuIndex { get; internal set; }
        public string TuyangBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Bizhongjihao { get; set; }
        public string Liangtonghao { get; set; }
        public float LiangtongGaodu { get; set; }
        public string BizhongjiLeixing { get; set; }
        public double BizhongJiaozhengXishu { get; set; }
        public float Zongtuzhong { get; set; }
        public float FengganZhiliang { get; set; }
        public float Hanshuilv { get; set; }
        public float TuliBizhong { get; set; }
        public float XishaiFenxituZhiliang { get; set; }
        public float BizhongjifaGantuZhiliang { get; set; }
        public float FensanjiJiaozhengzhi { get; set; }
        public Kelifenxi_Cgo_Tuyang_Chengguo Chengguo { get; set; }
        public float[] XiachenShijians { get; set; } = new float[10];
        public float[] XuanyeWendus { get; set; } = new float[10];
        public float[] WeijiaozhengDushus { get; set; } = new float[10];
        public float[] WanyemianJiaozhengs { get; set; } = new float[10];
        public float[] WenduJiaozhengs { get; set; } = new float[10];
        public float[] Lijings { get; set; } = new float[10];
        public float[] BizhongjiTuzhongBaifenshus { get; set; } = new float[10];
        public float[] Kongjings { get; set; } = new float[10];
        public float[] LiushaituZhiliangs { get; set; } = new float[10];
        public float[] ShaixiTuzhongBaifenshus { get; set; } = new float[10];
        public float[] QuxianCharudianXs { get; set; } = new float[20];
        public float[] QuxianCharudianYs { get; set; } = new float[20];
        public List<double> CurveX_Lijings { get; set; } = new List<double>();
        public List<double> CurveY_Baifenhanliangs { get; set; } = new List<double>();
    }
    /// <summary>
    /// Unlike the Kelifenxi_Dat_Tuyang_ShaixiBizhongji record, its QuxianCharudianXs and Ys have
    /// the same 10 slots as its readings.
    /// </summary>
    public class Kelifenxi_Dat_Tuyang_Bizhongji
    {
        public object ShunxuIndex { get; internal set; }
        public string TuyangBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Bizhongjihao { get; set; }
        public string Liangtonghao { get; set; }
        public float LiangtongGaodu { get; set; }
        public string BizhongjiLeixing { get; set; }
        public float ZongtuZhiliangBaifenshu_Less01mm { get; set; }
        public float ShituZhiliang { get; set; }
        public float Hanshuilv { get; set; }
        public float BizhongjifaGantuZhiliang { get; set; }
        public float TuliBizhong { get; set; }
        public float FensanjiJiaozhengzhi { get; set; }
        public float BizhongJiaozhengXishu { get; set; }
        public Kelifenxi_Cgo_Tuyang_Chengguo Chengguo { get; set; }

        public float[] XiachenShijians { get; set; } = new float[10];
        public float[] XuanyeWendus { get; set; } = new float[10];
        public float[] WeijiaozhengDushus { get; set; } = new float[10];
        public float[] WanyemianJiaozhengs { get; set; } = new float[10];
        public float[] WenduJiaozhengs { get; set; } = new float[10];
        public float[] JiaozhenghouCsxRs { get; set; } = new float[10];
        public float[] TuliLuojus { get; set; } = new float[10];
        public float[] Lijings { get; set; } = new float[10];
        public float[] TuzhongBaifenshus { get; set; } = new float[10];
        public float[] QuxianCharudianXs { get; set; } = new float[10];
        public float[] QuxianCharudianYs { get; set; } = new float[10];
        public List<double> CurveX_Lijings { get; set; } = new List<double>();
        public List<double> CurveY_Baifenhanliangs { get; set; } = new List<double>();
    }

    /// <summary>
    /// The only raw record type here with an int ShunxuIndex and a public setter, and the only one
    /// sized by version.
    /// </summary>
    public class Kelifenxi_Dat_Tuyang_Shaixi
    {

        public int ShunxuIndex { get; set; }
        public string TuyangBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Shiyanzhe { get; set; }
        public float FengganZhiliang { get; set; }
        public float ZongtuZhiliangBaifenshu_Less01mm { get; set; }
        public float ShaishangtuZhiliang_2mm { get; set; }
        public float ZongtuZhiliangBaifenshu_Less2mm { get; set; }
        public float ShaixiatuZhiliang_2mm { get; set; }
        public float XishaiShiyangZhiliang { get; set; }
        public int Version { get; set; }
        public float[] Kongjings { get; set; } = new float[21];
        public float[] LiushaituZhiliangs { get; set; } = new float[21];
        public float[] LeijiLiushaituZhiliangs { get; set; } = new float[21];
        public float[] XiaoyuKongjingtuZhiliangs { get; set; } = new float[21];
        public float[] XiaoyuKongjingtuZhiliangBaifenshus { get; set; } = new float[21];
        public float[] XiaoyuKongjingtuZhiliangZongtuBaifenshus { get; set; } = new float[21];
        public float[] QuxianCharudianXs { get; set; } = new float[21];
        public float[] QuxianCharudianYs { get; set; } = new float[21];
        public List<double> CurveX_Lijings { get; set; } = new List<double>();
        public List<double> CurveY_Baifenhanliangs { get; set; } = new List<double>();

        /// <summary>
        /// Version is stored before the switch, so the property matches the argument. Only 1
        /// shrinks the eight arrays to 9 slots; any other value, including 0, keeps 21. The two
        /// curve lists are unaffected.
        /// </summary>
        public Kelifenxi_Dat_Tuyang_Shaixi(int version = 0)
        {
            Version = version;
            switch (Version)
            {
                case 1:
                    Kongjings = new float[9];                                                                        
                    LiushaituZhiliangs = new float[9];                                                                       
                    LeijiLiushaituZhiliangs = new float[9];                                                                  
                    XiaoyuKongjingtuZhiliangs = new float[9];                                                                
                    XiaoyuKongjingtuZhiliangBaifenshus = new float[9];                                                       
                    XiaoyuKongjingtuZhiliangZongtuBaifenshus = new float[9];                                                 
                    QuxianCharudianXs = new float[9];                                                                        
                    QuxianCharudianYs = new float[9];
                    break;
            }
        }

        /// <summary>
        /// Declared after the constructor but behaves like the other properties: null until set.
        /// </summary>
        public Kelifenxi_Cgo_Tuyang_Chengguo Chengguo { get; set; }
    }
}
