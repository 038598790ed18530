using System.Runtime.InteropServices;

namespace TORVARIA
{
    /// <summary>
    /// One 直剪 record of a .dat file: one sample at one vertical load. A "VER1.0" file holds
    /// these back to back after its 20-byte header line; a file with no VER line holds them from
    /// byte 0. Packed to the byte, text in the ANSI code page (ByValTStr keeps SizeConst - 1
    /// characters), numbers little-endian. 418 bytes:
    ///   0 GongchengBianhao   text 50
    ///  50 ZuankongBianhao    text 50
    /// 100 ShiyangBianhao     text 50   sample number
    /// 150 ShiyangBianhaoEnd  int32     order of this record among the sample's records at one load
    /// 154 ShiyanFangfa       int32     ZhijianClass.SHIYANFANGFA, 1-8
    /// 158 ShiyanRiqi         text 20   test date, yyyy-MM-dd HH:mm:ss
    /// 178 ChuizhiYali        float32   vertical load, kPa
    /// 182 LianglihuanXishu   float32   proving ring coefficient
    /// 186 JianqieSulv        float32   shear rate, mm/min
    /// 190 CaijiShijian       float32   reading interval, s
    /// 194 CaijiShujuShu      int32     number of readings used, at most 55
    /// 198 CaijiShuju         float32 x 55 readings
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct ZhijianStruct_1_0
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string GongchengBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string ZuankongBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string ShiyangBianhao;
        public int ShiyangBianhaoEnd;
        public int ShiyanFangfa;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string ShiyanRiqi;
        public float ChuizhiYali;
        public float LianglihuanXishu;
        public float JianqieSulv;
        public float CaijiShijian;
        public int CaijiShujuShu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 55)] public float[] CaijiShuju;
    }
}
