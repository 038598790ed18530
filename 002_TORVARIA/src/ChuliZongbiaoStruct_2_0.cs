/*
 * Defines one fixed-size binary record of soil-test results that is converted to and from
 * unmanaged memory by the interop marshaler. The record holds project and sample identifiers,
 * physical indices, and shear, consolidation and swelling results. Almost every value is an inline
 * byte array or an inline array of the StringN structs, with its length fixed by SizeConst.
 * Because a C# struct is laid out sequentially by default, the declaration order together with the
 * SizeConst values sets the byte offset of every field. Adding, removing, reordering or resizing
 * any field shifts every later field, so the layout no longer matches data written with the old
 * one.
 */
using System.Runtime.InteropServices;

namespace TORVARIA
{
    /// <summary>
    /// The four leading byte arrays show how offsets follow from order and size: GongchengBianhao
    /// starts at 0, GongchengMingcheng at 50, Danganhao at 170 (50+120) and BaogaoBianhao at 230
    /// (170+60). That block ends at byte 250, with no padding because byte arrays need no
    /// alignment. From ShenheJiaoyan onward, offsets also depend on the marshaled size of the
    /// StringN types, which are declared elsewhere. Text and numbers are kept as raw bytes, and the
    /// struct does no encoding or parsing, so callers must convert text with a consistent encoding
    /// and fit it into each width. Hanshuilv, for example, holds 5 bytes, which is exactly "23.45"
    /// with nothing left over. IsShowYasuoQuxianFutu is the only scalar field. In a default
    /// instance every array field is null. Copying the struct copies only the array references, so
    /// a copy and its original share and modify the same buffers. When a record is read back from
    /// unmanaged memory, each array is created with exactly its SizeConst length.
    /// </summary>
    public struct ChuliZongbiaoStruct_2_0
    {
        //工程编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] GongchengBianhao;

        //工程名称
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 120)]
        public byte[] GongchengMingcheng;

        //档案号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 60)]
        public byte[] Danganhao;

        //报告编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] BaogaoBianhao;

        //审核校验
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public String30[] ShenheJiaoyan;

        //定名规范1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] DingmingGuifan1;

        //定名规范2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] DingmingGuifan2;

        //土样编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] TuyangBianhao;

        //钻孔编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] ZuankongBianhao;

        //探井编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 50)]
        public byte[] TanjingBianhao;

        //取土深度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] QutuShendu;

        //含水率
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Hanshuilv;

        //密度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Midu;

        //湿密度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShiMidu;

        //干密度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] GanMidu;

        //湿重度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShiZhongdu;

        //干重度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] GanZhongdu;

        //比重
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Bizhong;

        //饱和度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Baohedu;

        //孔隙比
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Kongxibi;

        //液限
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Yexian;

        //塑限
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Suxian;

        //塑性指数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] SuxingZhishu;

        //液性指数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] YexingZhishu;

        //渗透系数（垂直）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShentouXishuChuizhi;

        //渗透系数（水平）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShentouXishuShuiping;

        //先期固结压力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] XianqiGujieYali;

        //压缩指数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] YasuoZhishu;

        //回弹指数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] HuitanZhishu;

        //土样定名1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] TuyangDingming1;

        //土样定名2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] TuyangDingming2;

        //最大极限孔隙比
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZuidaJixianKongxibi;

        //最小极限孔隙比
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZuixiaoJixianKongxibi;

        //相对密度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] XiangduiMidu;

        //天然稠度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] TianranChoudu;

        //湿化时间
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShihuaShijian;

        //湿化崩解量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShihuaBengjieliang;

        //自重压力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZizhongYali;

        //地质组编号
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] DizhizuBianhao;

        //取样地点及里程
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] QuyangDidianJiLicheng;

        //工地土样描述
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] GongdiTuyangMiaoshu;

        //代表深度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] DaibiaoShendu;

        //代表标高
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] DaibiaoBiaogao;

        //孔口标高
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] KongkouBiaogao;

        //试样状态
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ShiyangZhuangtai;

        //样品包装
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] YangpinBaozhuang;

        //溶滤变形系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] RonglvBianxingXishu;

        //湿陷起始压力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShixianQishiYali;

        //自重湿陷系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZizhongShixianXishu;

        //周围压力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZhouweiYali;

        //孔隙压力系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KongxiYaliXishu;

        //小三轴系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] XiaosanXishu;

        //计算方法
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 20)]
        public byte[] JishiFangfa;

        //最大干密度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZuidaGanmidu;

        //最优含水率
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZuiyouHanshuilv;

        //无侧限抗压强度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] WucexianKangjianQiangdu;

        //无侧限原状
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] WucexianYuanzhuang;

        //无侧限重塑
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] WucexianChongsu;

        //无侧限灵敏度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] WucexianLingmindu;

        //天然坡角（干）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] TianranPojiaoGan;

        //天然坡角（水下）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] TianranPojiaoShuixia;
        //颗分D10
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KefenD10;

        //颗分D30
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KefenD30;

        //颗分D50
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KefenD50;

        //颗分D60
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KefenD60;

        //颗分D70
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KefenD70;

        //颗分不均匀系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KefenBujunyunXishu;

        //颗分曲率系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] KefenQulvXishu;

        //三轴方法
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CyrivexShiyanFangfa;

        //黏聚力(CU)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CyrivexNianjuli1;

        //摩擦角(CU)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CyrivexMocajiao1;

        //黏聚力(CU')
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CyrivexNianjuli2;

        //摩擦角(CU')
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] CyrivexMocajiao2;

        //黏聚力(UU)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexUUNianjuli;

        //摩擦角(UU)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexUUMocajiao;

        //黏聚力(CU)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexCUNianjuli;

        //摩擦角(CU)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexCUMocajiao;

        //黏聚力(CD)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexCDNianjuli;

        //摩擦角(CD)
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexCDMocajiao;

        //黏聚力(CU')
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexCUNianjuli1;

        //摩擦角(CU')
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] CyrivexCUMocajiao1;

        //三轴八大参数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public String6[] CyrivexBadaCanshu;

        //直剪方法
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
        public byte[] ZhijianShiyanFangfa;

        //直剪垂压力1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZhijianChuiya1;

        //直剪垂压力2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZhijianChuiya2;

        //直剪垂压力3
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZhijianChuiya3;

        //直剪垂压力4
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ZhijianChuiya4;

        //直剪剪应力1
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ZhijianJianyingli1;

        //直剪剪应力2
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ZhijianJianyingli2;

        //直剪剪应力3
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ZhijianJianyingli3;

        //直剪剪应力4
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public byte[] ZhijianJianyingli4;

        //直剪黏聚力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianNianjuli;

        //直剪摩擦角
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianMocajiao;

        //直剪快剪黏聚力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianKuaijianNianjuli;

        //直剪快剪摩擦角
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianKuaijianMocajiao;

        //直剪固结快剪黏聚力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianGujieKuaijianNianjuli;

        //直剪固结快剪摩擦角
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianGujieKuaijianMocajiao;

        //直剪反复剪黏聚力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianFanfujianNianjuli;

        //直剪反复剪摩擦角
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianFanfujianMocajiao;

        //直剪饱和固结快剪黏聚力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianBaoheGujieKuaijianNianjuli;

        //直剪饱和固结快剪摩擦角
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianBaoheGujieKuaijianMocajiao;

        //直剪饱和快剪黏聚力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianBaoheKuaijianNianjuli;

        //直剪饱和快剪摩擦角
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] ZhijianBaoheKuaijianMocajiao;

        //膨胀-自由膨胀率
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] PengzhangZiyouPengzhanglv;

        //膨胀-有载膨胀率
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public byte[] PengzhangYouzaiPengzhanglv;

        //膨胀-无载膨胀率
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public String5[] PengzhangWuzaiPengzhanglv;

        //膨胀-膨胀力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] PengzhangZiyouPengzhangli;

        //收缩-收缩系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShousuoShousuoXishu;

        //收缩-体积收缩率
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShousuoTijiShousuolv;

        //收缩-缩限
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] ShousuoSuoxian;

        //有机质含量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] YoujizhiHanliang;

        //承载比
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Chengzaibi;

        //粒晰含水率
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] LixinHanshuiDangliang;

        //物理描述（符号一）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        public byte[] TuFenleiFuhao;

        //物理描述（颜色二）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 30)]
        public byte[] TuYanse;

        //物理概述（其它三）
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 12)]
        public byte[] Shuoming;

        //静止侧压力系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] JingzhiCeyaliXishu;

        //孔隙度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public byte[] Kongxidu;

        //锥沉量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Zhuichenliang;

        //附着力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
        public byte[] Fuzhuoli;
        //是否显示"压缩曲线附图"

        public byte IsShowYasuoQuxianFutu;

        //湿陷标贯击数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] ShiceBiaoguanJishu;

        //备注
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] Beizhu;
        

        //膨胀实验压力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public String6[] PengzhangShiyanYali;

        //颗分粒径含量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] KefenLijingHanliang;

        //压缩系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] YasuoXishu;

        //压缩模量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] YasuoMoliang;

        //体积压缩系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] TijiYasuoXishu;

        //湿陷系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] ShixianXishu;

        //击穿系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] JichuangXishu;

        //击穿系数H
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] JichuangXishuH;

        //各级压力孔隙比
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] GejiYaliKongxibi;

        //各级压力单位沉降量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String20[] GejiYaliDanweiChenjianliang;
        

        //附加说明
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public String30[] FujiaShuoming;

        //上传次数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] ShangchuanCishu;

        //上传者
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public String10[] ShangchuanZhe;

        //上传时间
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public String19[] ShangchuanShijian;

        //直剪慢剪黏聚力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] ZhijianManjianNianjuli;

        //直剪慢剪摩擦角
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public byte[] ZhijianManjianMocajiao;

        //抗剪强度
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public String8[] KangjianQiangdu;

        //颗粒组成
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        public String8[] KeliZucheng;

        //固结-Cv
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public String8[] GujieCv;

        //固结-Ch
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        public String8[] GujieCh;

        //次固结系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        public String8[] CiGujieXishu;

        //固结-压缩系数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public String8[] GujieYasuoXishu;

        //固结-压缩模量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 17)]
        public String8[] GujieYasuoMoliang;

        //固结-荷重
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public String8[] GujieHezhong;

        //固结-孔隙比
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        public String8[] GujieKongxibi;

        /// <summary>
        /// This field and the next are 40 bytes wide, the same as DingmingGuifan1 and
        /// DingmingGuifan2. They still occupy their own slots after GujieKongxibi, so a value
        /// written here does not appear in those earlier fields. Their position after the
        /// consolidation arrays fixes where the raw-data fields below begin.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] GuifanMingcheng1;
        /// <summary>
        /// The three fields after this one close the record. YuanshiShujuYaliJishu is a 2-byte
        /// field, followed by two 26-entry String8 arrays. That count matches the 26-entry
        /// per-level arrays earlier in the record, such as GejiYaliKongxibi and YasuoXishu.
        /// Changing either count breaks that matching count and also changes the total size of the
        /// record.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 40)]
        public byte[] DingmingMingcheng2;
        //原始数据压力级数
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        public byte[] YuanshiShujuYaliJishu;
        //原始数据 试验压力
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String8[] YuanshiShujuShiyanYali;
        //原始数据 试验变形量
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        public String8[] YuanshiShujuShiyanBianxingliang;
    }
}
