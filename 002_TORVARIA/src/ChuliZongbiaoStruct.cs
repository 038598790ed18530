/*
 * Declares a fixed-layout record of text fields so a whole record can be copied to or from a block
 * of unmanaged bytes with the Marshal class. Each single value is an inline ANSI text buffer of
 * fixed width, numbers included, and repeated values are inline arrays of fixed-width string
 * structs. A field's byte offset follows from the declaration order and the sizes of every field
 * before it, so the declarations must match the binary data exactly.
 */
using System.Runtime.InteropServices;

namespace TORVARIA
{
    /// <summary>
    /// With no StructLayout attribute, the struct uses sequential layout and the default Ansi
    /// character set, so each ByValTStr field takes exactly SizeConst bytes at its place in the
    /// sequence. Adding, removing or reordering a field, or changing any SizeConst, moves every
    /// later field and makes existing binary records read as garbage.
    /// </summary>
    public struct ChuliZongbiaoStruct {
        /// <summary>
        /// A ByValTStr buffer keeps room for a terminating null, so this 50-byte field holds at
        /// most 49 single-byte characters, and a longer string is cut short when marshalled out. In
        /// a multi-byte ANSI code page, each double-byte character uses two of those bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string GongchengBianhao;//3
        /// <summary>
        /// With 120 bytes and one byte kept for the terminator, this field holds 119 single-byte
        /// characters. Text made only of double-byte characters fits at most 59 of them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)] public string GongchengMingcheng;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)] public string Danganhao;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string BaogaoBianhao;//6
        //审核、校验、报告、打字，30个字符长度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)] public String30[] ShenheJiaoyan;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] public string DingmingGuifan1;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] public string DingmingGuifan2;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string TuyangBianhao;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string ZuankongBianhao;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)] public string TanjingBianhao;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string QutuShendu;//7
        //土样的基本物理指标
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string Hanshuilv;//1
        /// <summary>
        /// Each 7-byte field keeps up to 6 characters: "1.9876" fits whole, and "1.98765" loses its
        /// last digit.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Midu;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShiMidu;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string GanMidu;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShiZhongdu;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string GanZhongdu;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Bizhong;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Baohedu;//8
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Kongxibi;//9
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Yexian;//10
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Suxian;//11
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string SuxingZhishu;//12
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string YexingZhishu;//13
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShentouXishuChuizhi;//14
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShentouXishuShuiping;//1
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string XianqiGujieYali;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string YasuoZhishu;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string HuitanZhishu;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string TuyangDingming1;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string TuyangDingming2;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZuidaJixianKongxibi;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZuixiaoJixianKongxibi;//8
        //土样相对密度、天然抽度、石化时间、石化棒搅拌速度
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string XiangduiMidu;//1
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string TianranChoudu;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShihuaShijian;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShihuaBengjieliang;//4
        //自重压力
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZizhongYali;//1
        /// <summary>
        /// Six bytes hold five characters plus the terminator.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string DizhizuBianhao;//1
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string QuyangDidianJiLicheng;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string GongdiTuyangMiaoshu;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string DaibiaoShendu;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string DaibiaoBiaogao;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string KongkouBiaogao;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ShiyangZhuangtai;//7
        /// <summary>
        /// Two bytes leave room for a single character.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)] public string YangpinBaozhuang;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string RonglvBianxingXishu;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShixianQishiYali;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZizhongShixianXishu;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZhouweiYali;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KongxiYaliXishu;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string XiaosanXishu;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)] public string JishiFangfa;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZuidaGanmidu;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZuiyouHanshuilv;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string WucexianKangjianQiangdu;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string WucexianYuanzhuang;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string WucexianChongsu;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string WucexianLingmindu;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string TianranPojiaoGan;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string TianranPojiaoShuixia;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KefenD10;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KefenD30;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KefenD50;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KefenD60;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KefenD70;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KefenBujunyunXishu;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string KefenQulvXishu;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string CyrivexShiyanFangfa;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string CyrivexNianjuli1;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string CyrivexMocajiao1;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string CyrivexNianjuli2;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string CyrivexMocajiao2;//5
        /// <summary>
        /// Five-byte fields keep four characters, for example "12.5".
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexUUNianjuli;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexUUMocajiao;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexCUNianjuli;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexCUMocajiao;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexCDNianjuli;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexCDMocajiao;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexCUNianjuli1;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string CyrivexCUMocajiao1;//7
        /// <summary>
        /// Six String6 elements are laid out back to back at this offset.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)] public String6[] CyrivexBadaCanshu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)] public string ZhijianShiyanFangfa;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZhijianChuiya1;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZhijianChuiya2;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZhijianChuiya3;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ZhijianChuiya4;//5
        /// <summary>
        /// Only three characters fit here, for example "125". A fourth character would be dropped.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)] public string ZhijianJianyingli1;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)] public string ZhijianJianyingli2;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)] public string ZhijianJianyingli3;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)] public string ZhijianJianyingli4;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianNianjuli;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianMocajiao;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianKuaijianNianjuli;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianKuaijianMocajiao;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianGujieKuaijianNianjuli;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianGujieKuaijianMocajiao;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianFanfujianNianjuli;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianFanfujianMocajiao;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianBaoheGujieKuaijianNianjuli;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianBaoheGujieKuaijianMocajiao;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianBaoheKuaijianNianjuli;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string ZhijianBaoheKuaijianMocajiao;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string PengzhangZiyouPengzhanglv;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)] public string PengzhangYouzaiPengzhanglv; //5
        /// <summary>
        /// Ten String5 elements sit inline. The array holds ten entries, the same count as the
        /// String6 array declared further down, so one index from 0 to 9 can address both.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public String5[] PengzhangWuzaiPengzhanglv;  //6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string PengzhangZiyouPengzhangli;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShousuoShousuoXishu;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShousuoTijiShousuolv;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string ShousuoSuoxian;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string YoujizhiHanliang;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Chengzaibi;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string LixinHanshuiDangliang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)] public string TuFenleiFuhao;//3
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)] public string TuYanse;//4
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)] public string Shuoming;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string JingzhiCeyaliXishu;//6
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)] public string Kongxidu;//7
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string Zhuichenliang;//2
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)] public string Fuzhuoli;//3
        /// <summary>
        /// A plain byte is blittable and is copied as one raw byte with no conversion. It takes a
        /// single byte between the text buffers around it.
        /// </summary>
        public byte IsShowYasuoQuxianFutu;//4
        /// <summary>
        /// Three bytes leave room for two characters.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)] public string ShiceBiaoguanJishu;//5
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)] public string Beizhu;//6
        /// <summary>
        /// Ten String6 elements, the same count as the String5 array declared above.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public String6[] PengzhangShiyanYali;//7
        /// <summary>
        /// This field and the eight String20 arrays after it each hold 26 elements, so a single
        /// index from 0 to 25 can step through all nine in parallel. Each array adds 26 String20
        /// elements inline to the record size.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] KefenLijingHanliang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] YasuoXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] YasuoMoliang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] TijiYasuoXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] ShixianXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] JichuangXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] JichuangXishuH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] GejiYaliKongxibi;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)] public String20[] GejiYaliDanweiChenjianliang;
        /// <summary>
        /// Ten String30 elements, embedded in the same inline way as the 4-element array near the
        /// top of the record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)] public String30[] FujiaShuoming;//10个30长度
        /// <summary>
        /// The two bytes are copied raw. The marshaller does not join them into a number or handle
        /// byte order, so any code that reads them must do that itself.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)] public byte[] ShangchuanCishu;//占2个字节//1
        /// <summary>
        /// The record has room for 21 String10 entries. Pass an array of exactly 21 elements when
        /// marshalling out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)] public String10[] ShangchuanZhe;//2
        /// <summary>
        /// Twenty-one String19 entries, the same count as the array above, so index i in one can be
        /// paired with index i in the other.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)] public String19[] ShangchuanShijian;//3
    };
}
