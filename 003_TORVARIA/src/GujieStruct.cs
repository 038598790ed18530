using System.Runtime.InteropServices;

namespace TORVARIA
{
    /// <summary>
    /// One 固结 test of a .dat file without a VER line (records from byte 0, back to back).
    /// Packed to the byte, text in the ANSI code page (ByValTStr keeps SizeConst - 1 characters),
    /// numbers little-endian, 12 load steps of at most 20 readings. 2364 bytes:
    ///    0 GongchengBianhao          text 50
    ///   50 ZuankongBianhao           text 50
    ///  100 ShiyangBianhao            text 50
    ///  150 ShebeiTaihao              int32     device number
    ///  154 Tongdaohao                int32     channel
    ///  158 KaituFangxiang            byte      1 = 水平向, 0 = 垂直向
    ///  159 ShiyangMianji             byte      1 = 50 cm2, 0 = 30 cm2
    ///  160 ShiyanFangfa              int32     GujieClass.SHIYANFANGFA
    ///  164 HuangtuShuangxianTezheng  int32     GujieClass.HUANGTUTEZHENG
    ///  168 ShiyanRiqi                text 20   yyyy-MM-dd HH:mm:ss
    ///  188 YaliJishu                 int32     load steps used
    ///  192 Yali                      float32 x 12, kPa
    ///  240 YiqiBianxingliang         float32 x 12, mm
    ///  288 WendingShuju              float32 x 12, stable reading
    ///  336 WendingShujuShijian       int32 x 12, s
    ///  384 Panwen                    byte x 12, 1 = the step was judged stable
    ///  396 CaijiShujuShu             int32 x 12, readings used per step
    ///  444 CaijiShuju                float32 x 12 x 20, step by step
    /// 1404 CaijiShijian              int32 x 12 x 20, s
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct GujieStruct_0_0
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string GongchengBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string ZuankongBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string ShiyangBianhao;
        public int ShebeiTaihao;
        public int Tongdaohao;
        [MarshalAs(UnmanagedType.I1)] public bool KaituFangxiang;
        [MarshalAs(UnmanagedType.I1)] public bool ShiyangMianji;
        public int ShiyanFangfa;
        public int HuangtuShuangxianTezheng;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string ShiyanRiqi;
        public int YaliJishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)] public float[] Yali;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)] public float[] YiqiBianxingliang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)] public float[] WendingShuju;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)] public int[] WendingShujuShijian;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12, ArraySubType = UnmanagedType.I1)] public bool[] Panwen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)] public int[] CaijiShujuShu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 240)] public float[] CaijiShuju;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 240)] public int[] CaijiShijian;
    }

    /// <summary>
    /// One 固结 test of a "VER1.0" .dat file (records back to back after the 20-byte header line).
    /// The fields of GujieStruct_0_0 in the same order, with 16 load steps of at most 30 readings.
    /// 4368 bytes:
    ///    0 .. 187 as GujieStruct_0_0
    ///  188 YaliJishu                 int32
    ///  192 Yali                      float32 x 16
    ///  256 YiqiBianxingliang         float32 x 16
    ///  320 WendingShuju              float32 x 16
    ///  384 WendingShujuShijian       int32 x 16
    ///  448 Panwen                    byte x 16
    ///  464 CaijiShujuShu             int32 x 16
    ///  528 CaijiShuju                float32 x 16 x 30
    /// 2448 CaijiShijian              int32 x 16 x 30
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1, CharSet = CharSet.Ansi)]
    public struct GujieStruct_1_0
    {
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string GongchengBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string ZuankongBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string ShiyangBianhao;
        public int ShebeiTaihao;
        public int Tongdaohao;
        [MarshalAs(UnmanagedType.I1)] public bool KaituFangxiang;
        [MarshalAs(UnmanagedType.I1)] public bool ShiyangMianji;
        public int ShiyanFangfa;
        public int HuangtuShuangxianTezheng;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string ShiyanRiqi;
        public int YaliJishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public float[] Yali;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public float[] YiqiBianxingliang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public float[] WendingShuju;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public int[] WendingShujuShijian;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16, ArraySubType = UnmanagedType.I1)] public bool[] Panwen;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)] public int[] CaijiShujuShu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 480)] public float[] CaijiShuju;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 480)] public int[] CaijiShijian;
    }
}
