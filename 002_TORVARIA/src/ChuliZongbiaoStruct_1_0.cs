using System;
using System.Runtime.InteropServices;

namespace TORVARIA
{
    /// <summary>
    /// 试验数据结构体
    /// 岩石综合参数处理软件输出数据表格(DataTable)的格式对接XP处理软件时,被编码成本结构体数据,再传入WPF中
    /// 变量按声明顺序排列,可以从上到下顺序赋值
    /// 每一个结构体变量声明前,需要声明结构体长度,[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)](必须要!)
    /// ②int占4字节,long占8字节
    /// ③char占2字节,string默认1字节的char
    /// </summary>
    public struct ChuliZongbiaoStruct_1_0
    {
        /// <summary>
        /// C# gives a struct sequential layout with the Ansi character set by default, so the
        /// marshalled bytes follow the declaration order exactly and each ByValTStr field becomes a
        /// fixed buffer of SizeConst bytes. The MarshalAs sizes take effect only when the struct is
        /// marshalled; in managed code any string field can hold text of any length. Inserting,
        /// removing, reordering or resizing a field moves the offset of every field after it, and
        /// the receiving side must use the same layout. Worked offsets: the four project fields
        /// take 50 + 120 + 60 + 20 = 250 bytes, so ShenheJiaoyan starts at byte 250.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        /// <summary>
        /// 工程编号
        /// </summary>
        public string GongchengBianhao;
        /// <summary>
        /// The marshaller keeps the last byte of a ByValTStr buffer for the terminating null, so
        /// this 120-byte field carries at most 119 bytes of text. Under a double-byte ANSI code
        /// page each Chinese character takes two of those bytes, which leaves room for 59
        /// characters. Longer text is cut off when marshalled.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 120)]
        /// <summary>
        /// 工程名称
        /// </summary>
        public string GongchengMingcheng;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 60)]
        /// <summary>
        /// 档案号
        /// </summary>
        public string Danganhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        /// <summary>
        /// 报告编号
        /// </summary>
        public string BaogaoBianhao;
        /// <summary>
        /// The 4 elements are laid out inline, one after another, each at the size declared by
        /// String30. Even if nothing reads the array, it keeps its slot in the layout, and dropping
        /// it would shift every later field.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 4)]
        public String30[] ShenheJiaoyan;//底层代码不要求处理(仅作修改记录用)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        /// <summary>
        /// 定名规范1
        /// </summary>
        public string DingmingGuifan1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        /// <summary>
        /// 定名规范2
        /// </summary>
        public string DingmingGuifan2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        /// <summary>
        /// 土样编号
        /// </summary>
        public string TuyangBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        /// <summary>
        /// 钻孔编号
        /// </summary>
        public string ZuankongBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 50)]
        /// <summary>
        /// 探井编号
        /// </summary>
        public string TanjingBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        /// <summary>
        /// 取土深度
        /// </summary>
        public string QutuShendu;
        /// <summary>
        /// Numeric results travel as text. With the null terminator, a SizeConst of 5 leaves 4
        /// characters: "23.5" fits, while "23.56" arrives as "23.5". A value therefore has to be
        /// formatted to the field width before it is assigned.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 含水率
        /// </summary>
        public string Hanshuilv;
        /// <summary>
        /// Most indices from here on use SizeConst 7, which allows at most 6 characters, such as
        /// "1.9850" or "0.0012".
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 密度
        /// </summary>
        public string Midu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 湿密度
        /// </summary>
        public string ShiMidu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 干密度
        /// </summary>
        public string GanMidu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 湿重度
        /// </summary>
        public string ShiZhongdu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 干重度
        /// </summary>
        public string GanZhongdu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 比重
        /// </summary>
        public string Bizhong;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 饱和度
        /// </summary>
        public string Baohedu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 孔隙比
        /// </summary>
        public string Kongxibi;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 液限
        /// </summary>
        public string Yexian;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 塑限
        /// </summary>
        public string Suxian;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 塑性指数
        /// </summary>
        public string SuxingZhishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 液性指数
        /// </summary>
        public string YexingZhishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 渗透系数垂直
        /// </summary>
        public string ShentouXishuChuizhi;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 渗透系数水平
        /// </summary>
        public string ShentouXishuShuiping;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 先期固结压力
        /// </summary>
        public string XianqiGujieYali;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 压缩指数
        /// </summary>
        public string YasuoZhishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 回弹指数
        /// </summary>
        public string HuitanZhishu;
        /// <summary>
        /// 30 bytes leave 29 bytes of text, which is 14 Chinese characters under a double-byte code
        /// page.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        /// <summary>
        /// 土样定名1
        /// </summary>
        public string TuyangDingming1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        /// <summary>
        /// 土样定名2
        /// </summary>
        public string TuyangDingming2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 最大极限孔隙比
        /// </summary>
        public string ZuidaJixianKongxibi;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 最小极限孔隙比
        /// </summary>
        public string ZuixiaoJixianKongxibi;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 相对密度
        /// </summary>
        public string XiangduiMidu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 天然稠度
        /// </summary>
        public string TianranChoudu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 湿化时间
        /// </summary>
        public string ShihuaShijian;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 湿化崩解量
        /// </summary>
        public string ShihuaBengjieliang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 自重压力
        /// </summary>
        public string ZizhongYali;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 地质组编号
        /// </summary>
        public string DizhizuBianhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        /// <summary>
        /// 取样地点及里程
        /// </summary>
        public string QuyangDidianJiLicheng;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        /// <summary>
        /// 工地土样描述
        /// </summary>
        public string GongdiTuyangMiaoshu;
        /// <summary>
        /// SizeConst 6 leaves 5 characters, for example "12.50" or "-3.20". The same limit applies
        /// to DaibiaoBiaogao and KongkouBiaogao.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 代表深度
        /// </summary>
        public string DaibiaoShendu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 代表标高
        /// </summary>
        public string DaibiaoBiaogao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 孔口标高
        /// </summary>
        public string KongkouBiaogao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 试样状态
        /// </summary>
        public string ShiyangZhuangtai;
        /// <summary>
        /// A 2-byte buffer carries a single byte of text, which is one ASCII character but not a
        /// Chinese character under a double-byte code page.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 2)]
        /// <summary>
        /// 样品包装
        /// </summary>
        public string YangpinBaozhuang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 溶滤变形系数
        /// </summary>
        public string RonglvBianxingXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 湿陷起始压力
        /// </summary>
        public string ShixianQishiYali;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 自重湿陷系数
        /// </summary>
        public string ZizhongShixianXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 周围压力
        /// </summary>
        public string ZhouweiYali;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 孔隙压力系数
        /// </summary>
        public string KongxiYaliXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 消散系数
        /// </summary>
        public string XiaosanXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 20)]
        /// <summary>
        /// 击实方法
        /// </summary>
        public string JishiFangfa;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 最大干密度
        /// </summary>
        public string ZuidaGanmidu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 最优含水率
        /// </summary>
        public string ZuiyouHanshuilv;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 无侧限抗剪强度
        /// </summary>
        public string WucexianKangjianQiangdu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 无侧限原状
        /// </summary>
        public string WucexianYuanzhuang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 无侧限重塑
        /// </summary>
        public string WucexianChongsu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 无侧限灵敏度
        /// </summary>
        public string WucexianLingmindu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 天然坡角干
        /// </summary>
        public string TianranPojiaoGan;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 天然坡角水下
        /// </summary>
        public string TianranPojiaoShuixia;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 颗分D10,D10小于某粒径的土占土总重的10%
        /// </summary>
        public string KefenD10;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 颗分D30
        /// </summary>
        public string KefenD30;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 颗分D50
        /// </summary>
        public string KefenD50;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 颗分D60
        /// </summary>
        public string KefenD60;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 颗分D70
        /// </summary>
        public string KefenD70;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 颗分不均匀系数
        /// </summary>
        public string KefenBujunyunXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 颗分曲率系数
        /// </summary>
        public string KefenQulvXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 三轴试验方法
        /// </summary>
        public string CyrivexShiyanFangfa;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 三轴凝聚力1
        /// </summary>
        public string CyrivexNianjuli1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 三轴摩擦角1
        /// </summary>
        public string CyrivexMocajiao1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 三轴凝聚力2
        /// </summary>
        public string CyrivexNianjuli2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 三轴摩擦角2
        /// </summary>
        public string CyrivexMocajiao2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴UU凝聚力
        /// </summary>
        public string CyrivexUUNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴UU摩擦角
        /// </summary>
        public string CyrivexUUMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴CU凝聚力
        /// </summary>
        public string CyrivexCUNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴CU摩擦角
        /// </summary>
        public string CyrivexCUMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴CD凝聚力
        /// </summary>
        public string CyrivexCDNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴CD摩擦角
        /// </summary>
        public string CyrivexCDMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴CU凝聚力1
        /// </summary>
        public string CyrivexCUNianjuli1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 三轴CU摩擦角1
        /// </summary>
        public string CyrivexCUMocajiao1;
        /// <summary>
        /// The 6 String6 elements are stored inline and keep their bytes in the layout whether or
        /// not they are read, so this array cannot be removed without moving everything after it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
        public String6[] CyrivexBadaCanshu;//底层代码不要求处理(仅作修改记录用)
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 1)]
        /// <summary>
        /// 直剪试验方法
        /// </summary>
        public string ZhijianShiyanFangfa;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 直剪垂压1
        /// </summary>
        public string ZhijianChuiya1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 直剪垂压2
        /// </summary>
        public string ZhijianChuiya2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 直剪垂压3
        /// </summary>
        public string ZhijianChuiya3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 直剪垂压4
        /// </summary>
        public string ZhijianChuiya4;
        /// <summary>
        /// SizeConst 4 leaves 3 characters, for example "125". These four fields are narrower than
        /// the 7-byte normal-pressure fields above them.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        /// <summary>
        /// 直剪剪应力1
        /// </summary>
        public string ZhijianJianyingli1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        /// <summary>
        /// 直剪剪应力2
        /// </summary>
        public string ZhijianJianyingli2;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        /// <summary>
        /// 直剪剪应力3
        /// </summary>
        public string ZhijianJianyingli3;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 4)]
        /// <summary>
        /// 直剪剪应力4
        /// </summary>
        public string ZhijianJianyingli4;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪凝聚力
        /// </summary>
        public string ZhijianNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪摩擦角
        /// </summary>
        public string ZhijianMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪快剪凝聚力
        /// </summary>
        public string ZhijianKuaijianNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪快剪摩擦角
        /// </summary>
        public string ZhijianKuaijianMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪固结快剪凝聚力
        /// </summary>
        public string ZhijianGujieKuaijianNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪固结快剪摩擦角
        /// </summary>
        public string ZhijianGujieKuaijianMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪反复剪凝聚力
        /// </summary>
        public string ZhijianFanfujianNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪反复剪摩擦角
        /// </summary>
        public string ZhijianFanfujianMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪饱和固结快剪凝聚力
        /// </summary>
        public string ZhijianBaoheGujieKuaijianNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪饱和固结快剪摩擦角
        /// </summary>
        public string ZhijianBaoheGujieKuaijianMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪饱和快剪凝聚力
        /// </summary>
        public string ZhijianBaoheKuaijianNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 直剪饱和快剪摩擦角
        /// </summary>
        public string ZhijianBaoheKuaijianMocajiao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 膨胀自由膨胀率
        /// </summary>
        public string PengzhangZiyouPengzhanglv;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 6)]
        /// <summary>
        /// 膨胀有载膨胀率
        /// </summary>
        public string PengzhangYouzaiPengzhanglv;
        /// <summary>
        /// This array has ten inline String5 elements, the same count as PengzhangShiyanYali.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public String5[] PengzhangWuzaiPengzhanglv;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 膨胀自由膨胀力
        /// </summary>
        public string PengzhangZiyouPengzhangli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 收缩系数
        /// </summary>
        public string ShousuoShousuoXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 收缩体积收缩率
        /// </summary>
        public string ShousuoTijiShousuolv;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 收缩线缩率
        /// </summary>
        public string ShousuoSuoxian;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 有机质含量
        /// </summary>
        public string YoujizhiHanliang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 承载比
        /// </summary>
        public string Chengzaibi;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 离心含水当量
        /// </summary>
        public string LixinHanshuiDangliang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 15)]
        /// <summary>
        /// 土分类符号
        /// </summary>
        public string TuFenleiFuhao;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 30)]
        /// <summary>
        /// 土颜色
        /// </summary>
        public string TuYanse;
        /// <summary>
        /// 12 bytes leave 11 bytes of text, which is 5 Chinese characters under a double-byte code
        /// page.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 12)]
        /// <summary>
        /// 特殊土说明
        /// </summary>
        public string Shuoming;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 静止侧压力系数
        /// </summary>
        public string JingzhiCeyaliXishu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 7)]
        /// <summary>
        /// 孔隙度
        /// </summary>
        public string Kongxidu;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 锥沉量
        /// </summary>
        public string Zhuichenliang;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
        /// <summary>
        /// 附着力
        /// </summary>
        public string Fuzhuoli;
        /// <summary>
        /// This is a single raw byte with no MarshalAs, not a text field. Its neighbours are
        /// byte-sized character buffers, so no padding is added around it and it starts right where
        /// Fuzhuoli ends. Moving it shifts every later field by one byte.
        /// </summary>
        public Byte IsShowYasuoQuxianFutu;
        /// <summary>
        /// SizeConst 3 leaves 2 characters, for example "35".
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 3)]
        /// <summary>
        /// 实测标贯击数
        /// </summary>
        public string ShiceBiaoguanJishu;
        /// <summary>
        /// 40 bytes leave 39 bytes of text, which is 19 Chinese characters under a double-byte code
        /// page.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        /// <summary>
        /// 备注
        /// </summary>
        public string Beizhu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        /// <summary>
        /// 膨胀实验压力
        /// </summary>
        public String6[] PengzhangShiyanYali;
        /// <summary>
        /// This array and the eight after it each hold 26 String20 elements, 234 elements in all.
        /// Changing the count of one of them changes only that array, but it still moves every
        /// field declared after it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 颗粒粒径含量
        /// </summary>
        public String20[] KefenLijingHanliang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 压缩系数
        /// </summary>
        public String20[] YasuoXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 压缩模量
        /// </summary>
        public String20[] YasuoMoliang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 体积压缩系数
        /// </summary>
        public String20[] TijiYasuoXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 湿陷系数
        /// </summary>
        public String20[] ShixianXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 基床系数
        /// </summary>
        public String20[] JichuangXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 基床系数H
        /// </summary>
        public String20[] JichuangXishuH;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 各级压力孔隙比
        /// </summary>
        public String20[] GejiYaliKongxibi;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 26)]
        /// <summary>
        /// 各级压力单位沉降量
        /// </summary>
        public String20[] GejiYaliDanweiChenjianliang;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        /// <summary>
        /// 附加说明
        /// </summary>
        public String30[] FujiaShuoming;
        /// <summary>
        /// These are two raw bytes rather than a text field; the marshaller copies them without any
        /// character conversion.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 2)]
        /// <summary>
        /// 上传次数
        /// </summary>
        public Byte[] ShangchuanCishu;
        /// <summary>
        /// ShangchuanZhe and ShangchuanShijian both hold 21 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        /// <summary>
        /// 上传者
        /// </summary>
        public String10[] ShangchuanZhe;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        /// <summary>
        /// 上传时间
        /// </summary>
        public String19[] ShangchuanShijian;
        /// <summary>
        /// SizeConst 8 leaves 7 characters, one more than the other direct-shear strength fields,
        /// which use SizeConst 6.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        /// <summary>
        /// 直剪慢剪凝聚力
        /// </summary>
        public string ZhijianManjianNianjuli;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 8)]
        /// <summary>
        /// 直剪慢剪摩擦角
        /// </summary>
        public string ZhijianManjianMocajiao;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        /// <summary>
        /// 抗剪强度
        /// </summary>
        public String8[] KangjianQiangdu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 15)]
        /// <summary>
        /// 颗粒组成
        /// </summary>
        public String8[] KeliZucheng;
        /// <summary>
        /// GujieCv and GujieCh both hold 8 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        /// <summary>
        /// 固结Cv
        /// </summary>
        public String8[] GujieCv;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
        /// <summary>
        /// 固结Ch
        /// </summary>
        public String8[] GujieCh;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 7)]
        /// <summary>
        /// 次固结系数
        /// </summary>
        public String8[] CiGujieXishu;
        /// <summary>
        /// GujieYasuoXishu and GujieYasuoMoliang both hold 16 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        /// <summary>
        /// 固结压缩系数
        /// </summary>
        public String8[] GujieYasuoXishu;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
        /// <summary>
        /// 固结压缩模量
        /// </summary>
        public String8[] GujieYasuoMoliang;
        /// <summary>
        /// GujieHezhong and GujieKongxibi both hold 13 elements.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        /// <summary>
        /// 固结荷重
        /// </summary>
        public String8[] GujieHezhong;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 13)]
        /// <summary>
        /// 固结孔隙比
        /// </summary>
        public String8[] GujieKongxibi;


        /// <summary>
        /// These two fields come last. Adding fields after them leaves every earlier offset
        /// unchanged and only grows the total size, while adding one anywhere else shifts the
        /// fields that follow it.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        /// <summary>
        /// 规范名称1
        /// </summary>
        public string GuifanMingcheng1;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 40)]
        /// <summary>
        /// 定名规范名称2
        /// </summary>
        public string DingmingMingcheng2;
    }
}
