using System;

namespace ExcelPrinter.Model.Zongbiao
{
    /// <summary>
    /// 总表图样
    /// </summary>
    public class Zongbiao_Dat_Tuyang
    {
        /// <summary>
        /// The default lengths below apply to versions 102, 103 and above 104. The constructor
        /// replaces several of them for 101, 104 and 100 or below. Size loops by Length, not by
        /// these numbers.
        /// </summary>
        public float[] KefenLijingBaifenHanliang { get; set; } = new float[21];
        /// <summary>
        /// Seven entries in every version. The constructor never resizes it.
        /// </summary>
        public float[] KefenLijingBaifenshuGuding { get; set; } = new float[7];
        public float[] GujieYali { get; set; } = new float[22];
        public float[] GujieKongxibi { get; set; } = new float[22];
        public float[] GujieDanweiChenjiangliang { get; set; } = new float[22];
        public float[] Kongxibi100 { get; set; } = new float[22];
        public float[] DanweiChenjiangliang100 { get; set; } = new float[22];
        /// <summary>
        /// Holds ints, unlike its neighbours. It has 19 entries by default and 32 for version 104.
        /// </summary>
        public int[] GujieShuipingYali { get; set; } = new int[19];
        public float[] ShuipingGujieXishu { get; set; } = new float[22];
        /// <summary>
        /// 18 entries by default, 32 for version 104.
        /// </summary>
        public float[] HCV { get; set; } = new float[18];
        public float[] ChuizhiGujieXishu { get; set; } = new float[22];
        /// <summary>
        /// Length by version: 11 for 100 or below, 21 for 101 and the default, 32 for 104.
        /// </summary>
        public float[] ShixianXishu { get; set; } = new float[21];
        /// <summary>
        /// ZhijianChuiya and ZhijianFengzhi keep four entries in every version.
        /// </summary>
        public float[] ZhijianChuiya { get; set; } = new float[4];
        /// <summary>
        /// WuzaiPengzhanglv starts at the same 10 entries as PengzhangShiyanYali, ZJLI and ZJJIAO.
        /// Only WuzaiPengzhanglv grows to 32 for version 104, so these arrays can differ in length.
        /// </summary>
        public float[] WuzaiPengzhanglv { get; set; } = new float[10];
        public float[] ZhijianFengzhi { get; set; } = new float[4];
        public byte[] SS { get; set; } = new byte[2];
        public float[] CyrivexBadaCanshu { get; set; } = new float[6];
        public float[] BXLH { get; set; } = new float[11];
        /// <summary>
        /// Elements of this string array start null and stay null until a reader fills them. The
        /// same holds for Shangchuanren and ShangchuanShijian.
        /// </summary>
        public string[] FUJIA { get; set; } = new string[6];
        public float[] HCCV { get; set; } = new float[21];
        /// <summary>
        /// Fixed at 32 entries in every version, independent of ShixianXishu.
        /// </summary>
        public int[] ShixianXishuJishu { get; set; } = new int[32];
        public string[] Shangchuanren { get; set; } = new string[21];
        public string[] ShangchuanShijian { get; set; } = new string[21];
        public float[] PengzhangShiyanYali { get; set; } = new float[10];
        public float[] ZJLI { get; set; } = new float[10];
        public float[] ZJJIAO { get; set; } = new float[10];
        /// <summary>
        /// A public field, not a property. It is 818 bytes in every version.
        /// </summary>
        public byte[] BB = new byte[818];

        /// <summary>
        /// Field initializers run first, then this switch swaps in arrays sized for the file
        /// version. The argument is not stored, so Version has to be set separately.
        /// </summary>
        public Zongbiao_Dat_Tuyang(int version)
        {
            switch (version)
            {
                // Version 101 changes only ShixianXishu. Every other array keeps its default
                // length.
                case 101:
                    {
                        ShixianXishu = new float[21 /*ini中 g_ KEFEN*/];
                        break;
                    }
                // Version 104 widens the consolidation, settlement, coefficient and swelling
                // arrays to 32 entries. KefenLijingBaifenshuGuding, the Zhijian arrays and the
                // byte and string arrays keep their defaults.
                case 104:
                    {
                        ShixianXishu = new float[64 /*ini中 g_ KEFEN*/];

                        KefenLijingBaifenHanliang = new float[32 /*ini中 g_ KEFEN*/];
                        GujieYali = new float[32 /*ini中 g_ KEFEN*/];
                        GujieKongxibi = new float[32 /*ini中 g_ KEFEN*/];
                        GujieDanweiChenjiangliang = new float[32 /*ini中 g_ KEFEN*/];
                        Kongxibi100 = new float[32 /*ini中 g_ KEFEN*/];
                        DanweiChenjiangliang100 = new float[32 /*ini中 g_ KEFEN*/];
                        GujieShuipingYali = new int[32 /*ini中 g_ KEFEN*/];
                        ShuipingGujieXishu = new float[32 /*ini中 g_ KEFEN*/];
                        HCV = new float[32 /*ini中 g_ KEFEN*/];
                        ChuizhiGujieXishu = new float[32 /*ini中 g_ KEFEN*/];
                        ShixianXishu = new float[32 /*ini中 g_ KEFEN*/];
                        WuzaiPengzhanglv = new float[32 /*ini中 g_ KEFEN*/];
                        break;
                    }
                // Versions 102, 103 and above 104 keep every default length. Versions 100 and
                // below shrink only ShixianXishu.
                default:
                    {
                        if (version <= 100)
                            ShixianXishu = new float[11 /*ini中 g_ KEFEN*/];
                        break;
                    }
            }
        }

        /// <summary>
        /// Nothing in this class assigns ShunxuIndex, Version or Xuhao. Callers set them.
        /// </summary>
        public int ShunxuIndex { get; set; }
        public int Version { get; set; }
        public int Xuhao { get; set; }
        /// <summary>
        /// 图样编号
        /// </summary>
        public string TuyangBianhao { get; set; }

        /// <summary>
        /// 钻孔编号
        /// </summary>
        public string ZuankongBianhao { get; set; }

        /// <summary>
        /// 钻孔编号Part1
        /// </summary>
        public string ZuankongNO { get { return ZuankongBianhao.Split('-')[0]; } }

        /// <summary>
        /// 取样号
        /// </summary>
        public int Quyanghao { get { var ss = ZuankongBianhao.Split('-'); if (ss.Length > 1)return Convert.ToInt32("0" + ss[1]); else return 0; } }

        /// <summary>
        /// 探井号
        /// </summary>
        public string Tanjinghao { get; set; }

        /// <summary>
        /// 取土深度
        /// </summary>
        public string QutuShendu { get; set; }

        /// <summary>
        /// 含水量
        /// </summary>
        public float Hanshuilv { get; set; }

        /// <summary>
        /// 密度
        /// </summary>
        public float Midu { get; set; }

        /// <summary>
        /// 湿密度
        /// </summary>
        public float ShiMidu { get; set; }

        /// <summary>
        /// 干密度
        /// </summary>
        public float GanMidu { get; set; }

        /// <summary>
        /// 湿重量
        /// </summary>
        public float ShiZhongdu { get; set; }

        /// <summary>
        /// 干重量
        /// </summary>
        public float GanZhongdu { get; set; }

        /// <summary>
        /// 比重
        /// </summary>
        public float Bizhong { get; set; }

        /// <summary>
        /// 饱和度
        /// </summary>
        public float Baohedu { get; set; }

        /// <summary>
        /// 孔隙比
        /// </summary>
        public float Kongxibi { get; set; }

        /// <summary>
        /// 液限
        /// </summary>
        public float Yexian { get; set; }

        /// <summary>
        /// 塑限
        /// </summary>
        public float Suxian { get; set; }

        /// <summary>
        /// 塑性指数
        /// </summary>
        public float SuxingZhishu { get; set; }

        /// <summary>
        /// 液性指数
        /// </summary>
        public float YexingZhishu { get; set; }

        /// <summary>
        /// 垂直渗透系数
        /// </summary>
        public float ChuizhiShentouXishu { get; set; }

        /// <summary>
        /// 水平渗透系数
        /// </summary>
        public float ShuipingShentouXishu { get; set; }

        /// <summary>
        /// 直剪年均距
        /// </summary>
        public float ZhijianNianjuli { get; set; }

        /// <summary>
        /// 直剪莫氏角
        /// </summary>
        public float ZhijianMocajiao { get; set; }

        /// <summary>
        /// 固结压力级数
        /// </summary>
        public float GujieYaliJishu { get; set; }

        /// <summary>
        /// 无侧限抗压强度
        /// </summary>
        public float WucexianKangyaQiangdu { get; set; }

        /// <summary>
        /// 三轴年均距
        /// </summary>
        public float CyrivexNianjuli { get; set; }

        /// <summary>
        /// 三轴莫氏角
        /// </summary>
        public float CyrivexMocajiao { get; set; }

        public float CyrivexNianjuli1 { get; set; }
        public float CyrivexMocajiao1 { get; set; }


        /// <summary>
        /// 先期固结压力
        /// </summary>
        public float XianqiGujieYali { get; set; }

        /// <summary>
        /// 压缩指数
        /// </summary>
        public float YasuoZhishu { get; set; }

        /// <summary>
        /// 回弹指数
        /// </summary>
        public float HuitanZhishu { get; set; }

        /// <summary>
        /// 土样定名
        /// </summary>
        public string TuyangDingming { get; set; }

        /// <summary>
        /// 最大极限孔隙比
        /// </summary>
        public float ZuidaJixianKongxibi { get; set; }

        /// <summary>
        /// 最小极限孔隙比
        /// </summary>
        public float ZuixiaoJixianKongxibi { get; set; }

        /// <summary>
        /// 相对密度
        /// </summary>
        public float XiangduiMidu { get; set; }

        /// <summary>
        /// 天然稠度
        /// </summary>
        public float TianranChoudu { get; set; }

        /// <summary>
        /// 湿化试验时间
        /// </summary>
        public float ShihuaShijian { get; set; }

        /// <summary>
        /// 湿化崩解量
        /// </summary>
        public float ShihuaBengjieliang { get; set; }

        /// <summary>
        /// 有效粒径
        /// </summary>
        public float YouxiaoLijing { get; set; }

        /// <summary>
        /// 平均粒径
        /// </summary>
        public float Pingjunlijing { get; set; }

        /// <summary>
        /// 不均匀系数
        /// </summary>
        public float BujunyunXishu { get; set; }

        /// <summary>
        /// 曲率系数
        /// </summary>
        public float QulvXishu { get; set; }

        /// <summary>
        /// 孔隙比差值
        /// </summary>
        public float[] GujieDeltaH
        {
            // Recomputed into a new array on every read, with GujieKongxibi's length (22 or 32).
            // Edits to the returned array are lost.
            get
            {
                var zz = new float[GujieKongxibi.Length];
                // A Kongxibi of -1 makes the divisor 0. Float division then yields infinity or NaN
                // instead of throwing.
                for (int i = 0; i < GujieKongxibi.Length; i++)
                {
                    // Non-positive entries count as empty stages and stay 0. Example: Kongxibi 0.8
                    // and GujieKongxibi[i] 0.71 give (0.09 / 1.8) × 20 = 1.0.
                    if (GujieKongxibi[i] > 0)
                        zz[i] = ((Kongxibi - GujieKongxibi[i] /*初始孔隙比 - 固 结后孔隙比at(i)*/) / (1 + Kongxibi /*初始 孔隙比*/)) * 20;
                }
                return zz;
            }
        }

        /// <summary>
        /// 自重压力
        /// </summary>
        public float ZizhongYali { get; set; }

        /// <summary>
        /// 20 英尺处孔隙比
        /// </summary>
        public float Kongxibi20 { get; set; }

        /// <summary>
        /// 单位沉降量4(cm/m)
        /// </summary>
        public float DanweiChenjiangliang2 { get; set; }

        /// <summary>
        /// 地址组编号
        /// </summary>
        public string DizhizuBianhao { get; set; }

        /// <summary>
        /// 取样地点里程
        /// </summary>
        public string QuyangDidianLicheng { get; set; }

        /// <summary>
        /// 工地土样描述
        /// </summary>
        public string GongdiTuyangMiaoshu { get; set; }

        /// <summary>
        /// 土样定名2(室内定名)
        /// </summary>
        public string TuyangDingming2 { get; set; }

        /// <summary>
        /// 代表深度(标高)
        /// </summary>
        public float DaibiaoShendu { get; set; }

        /// <summary>
        /// 代表荷载
        /// </summary>
        public float DaibiaoGaodu { get; set; }

        /// <summary>
        /// 孔口标高
        /// </summary>
        public float KongkouBiaogao { get; set; }

        /// <summary>
        /// 试样状态
        /// </summary>
        public string ShiyangZhuangtai { get; set; }

        /// <summary>
        /// 压缩系数
        /// </summary>
        public float YasuoXishu { get; set; }

        /// <summary>
        /// 压缩模量
        /// </summary>
        public float YasuoMoliang { get; set; }

        /// <summary>
        /// 容量变形系数
        /// </summary>
        public float RonglvBianxingXishu { get; set; }

        /// <summary>
        /// 施加起始压力
        /// </summary>
        public float ShixianQishiYali { get; set; }

        /// <summary>
        /// 自重施加系数
        /// </summary>
        public float ZizhongShixianXishu { get; set; }

        /// <summary>
        /// 周围压力
        /// </summary>
        public float ZhouweiYali { get; set; }

        /// <summary>
        /// 孔隙压力系数
        /// </summary>
        public float KongYaXishu { get; set; }

        /// <summary>
        /// 侧向膨胀系数
        /// </summary>
        public float XiaosanXishu { get; set; }

        /// <summary>
        /// 计算方法
        /// </summary>
        public string Jishifangfa { get; set; }

        /// <summary>
        /// 最大干密度
        /// </summary>
        public float ZuidaGanmidu { get; set; }

        /// <summary>
        /// 最优含水率
        /// </summary>
        public float ZuiyouHanshuilv { get; set; }

        /// <summary>
        /// 无侧限试验原装干密度
        /// </summary>
        public float WucexianYuanzhuangFengzhi { get; set; }

        /// <summary>
        /// 无侧限试验原装干密度
        /// </summary>
        public float WucexianChongsuFengzhi { get; set; }

        /// <summary>
        /// 无侧限试验灵敏度
        /// </summary>
        public float WucexianLingmindu { get; set; }

        /// <summary>
        /// 土极限侧阻力
        /// </summary>
        public float TianranPodujiao { get; set; }

        /// <summary>
        /// 土极限侧阻力_水下
        /// </summary>
        public float TianranPodujiaoShuixia { get; set; }

        /// <summary>
        /// 三轴试验方 法
        /// </summary>
        public string CyrivexShiyanFangfa { get; set; }

        /// <summary>
        /// 直剪试验方法
        /// </summary>
        public byte ZhijianShiyanFangfa { get; set; }

        /// <summary>
        /// 自由膨胀率
        /// </summary>
        public float ZiyouPengzhanglv { get; set; }

        /// <summary>
        /// 有荷膨胀率
        /// </summary>
        public float YouzaiPengzhanglv { get; set; }

        /// <summary>
        /// 自由膨胀力
        /// </summary>
        public float ZiyouPengzhangli { get; set; }

        /// <summary>
        /// 收缩系数
        /// </summary>
        public float ShousuoXishu { get; set; }

        /// <summary>
        /// 体收缩率
        /// </summary>
        public float Tisuolv { get; set; }

        /// <summary>
        /// 缩限
        /// </summary>
        public float Suoxian { get; set; }

        /// <summary>
        /// 有机质含率
        /// </summary>
        public float YoujizhiHanliang { get; set; }

        /// <summary>
        /// 承载比
        /// </summary>
        public float Chengzaibi { get; set; }

        /// <summary>
        /// 理想含水当量
        /// </summary>
        public float LixinHanshuiDangliang { get; set; }

        /// <summary>
        /// 土的分类符号
        /// </summary>
        public string TudeFenleiFuhao { get; set; }

        /// <summary>
        /// 土的颜色
        /// </summary>
        public string TudeYanse { get; set; }

        /// <summary>
        /// 土样描述
        /// </summary>
        public string Shuoming { get; set; }

        /// <summary>
        /// 静止侧压力
        /// </summary>
        public float K0 { get; set; }

        /// <summary>
        /// 孔隙度
        /// </summary>
        public float Kongxidu { get; set; }

        /// <summary>
        /// 有效粒径
        /// </summary>
        public float D70 { get; set; }

        /// <summary>
        /// 体积压缩系数
        /// </summary>
        public float Mv { get; set; }

        /// <summary>
        /// 压缩系数.*10
        /// </summary>
        public float YasuoXishu_1 { get; set; }

        /// <summary>
        /// 压缩模量*10
        /// </summary>
        public float YasuoMoliang_1 {get; set;}

        /// <summary>
        /// 恒体积含水量
        /// </summary>
        public float SHZCL { get; set; }

        /// <summary>
        /// 恒体积分值 
        /// </summary>
        public float SHNZL { get; set; }

        /// <summary>
        /// 有效粒径
        /// </summary>
        public float D60 { get; set; }

        /// <summary>
        /// 不均匀系数
        /// </summary>
        public float ZCK { get; set; }

        /// <summary>
        /// 不均匀系数
        /// </summary>
        public float ZOK { get; set; }

        /// <summary>
        ///  曲率系数
        /// </summary>
        public float ZCGK { get; set; }

        /// <summary>
        ///  曲率系数
        /// </summary>
        public float ZOGK { get; set; }

        /// <summary>
        ///  压缩曲线
        /// </summary>
        public byte YasuoQuxian { get; set; }

        /// <summary>
        /// 颗粒比重计算公式
        /// </summary>
        public string SCBGJS { get; set; }

        /// <summary>
        /// 标志
        /// </summary>
        public byte Flag { get; set; }

        /// <summary>
        /// 三轴年均距UU
        /// </summary>
        public float CyrivexNianjuliUU { get; set; }
        /// <summary>
        /// 三轴莫氏角UU
        /// </summary>
        public float CyrivexMocajiaoUU { get; set; }
        /// <summary>
        ///三轴年均距CU
        /// </summary>
        public float CyrivexNianjuliCU { get; set; }
        /// <summary>
        /// 三轴莫氏角CU
        /// </summary>
        public float CyrivexMocajiaoCU { get; set; }
        /// <summary>
        /// 三轴年均距CD
        /// </summary>
        public float CyrivexNianjuliCD { get; set; }
        /// <summary>
        /// 三轴莫氏角CD
        /// </summary>
        public float CyrivexMocajiaoCD { get; set; }
        /// <summary>
        /// 三轴年均距CU'
        /// </summary>
        public float CyrivexNianjuliCU_ { get; set; }
        /// <summary>
        /// 三轴莫氏角CU'
        /// </summary>
        public float CyrivexMocajiaoCU_ { get; set; }
        /// <summary>
        /// 压缩模量12
        /// </summary>
        public float YasuoMoliang12 { get; set; }
        /// <summary>
        /// 压缩系数12
        /// </summary>
        public float YasuoXishu12 { get; set; }

        public byte CES { get; set; }
        public byte CAV { get; set; }
        public byte YLJS2 { get; set; }
        public float ZC0 { get; set; }
        public float ZK0 { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string Beizhu { get; set; }
        /// <summary>
        /// 上传次数
        /// </summary>
        public int ShangchuanCishu { get; set; }

        /// <summary>
        /// 人为制样饱和系数
        /// </summary>
        public float RenyiYaliShixianXishu { get; set; }

        /// <summary>
        /// 野外定名
        /// </summary>
        public string YewaiDingming { get; set; }

        /// <summary>
        /// 液限(10)
        /// </summary>
        public float Yexian10 { get; set; }

        /// <summary>
        /// 塑限(10)
        /// </summary>
        public float Suxian10 { get; set; }

        /// <summary>
        /// 塑性指数(10)
        /// </summary>
        public float SuxingZhishu10 { get; set; }

        /// <summary>
        ///  液性指数(10)
        /// </summary>
        public float YexingZhishu10 { get; set; }

        /// <summary>
        /// 液限(17)
        /// </summary>
        public float Yexian17 { get; set; }

        /// <summary>
        /// 塑限(17)
        /// </summary>
        public float Suxian17 { get; set; }

        /// <summary>
        /// 塑性指数(17)
        /// </summary>
        public float SuxingZhishu17 { get; set; }

        /// <summary>
        /// 液性指数(17)
        /// </summary>
        public float YexingZhishu17 { get; set; }

        /// <summary>
        /// 土样定名3
        /// </summary>
        public string TuyangDingming3 { get; set; }

        /// <summary>
        /// 土样定名4
        /// </summary>
        public string TuyangDingming4 { get; set; }


        //湿化
        /// <summary>
        /// 黄土特征
        /// </summary>
        public byte HuangtuTezheng { get; set; }
        /// <summary>
        /// 湿化试验压力
        /// </summary>
        public float HTSXYALI { get; set; }
        /// <summary>
        /// 15  浸水时间
        /// </summary>
        public float D15 { get; set; }
        /// <summary>
        /// 30  浸水时间
        /// </summary>
        public float D30 { get; set; }
        /// <summary>
        /// 湿陷系数
        /// </summary>
        public float HTXS { get; set; }
        /// <summary>
        /// 湿陷性
        /// </summary>
        public float HTML { get; set; }
        /// <summary>
        /// 自重湿陷性
        /// </summary>
        public float HTZS { get; set; }
        /// <summary>
        /// 自重湿陷系数
        /// </summary>
        public float HTZYSXS { get; set; }
        /// <summary>
        /// 自重膨胀模量
        /// </summary>
        public float HTZYSML { get; set; }
        //被膜
        /// <summary>
        /// 被膜膨胀力
        /// </summary>
        public float BHMJNJL { get; set; }
        /// <summary>
        /// 被膜膨胀系数
        /// </summary>
        public float BHMJMCJ { get; set; }
        /// <summary>
        /// 放风降年均距
        /// </summary>
        public float BHFFJNJL { get; set; }
        /// <summary>
        /// 放风降莫擦角
        /// </summary>
        public float BHFFJMCJ { get; set; }
        /// <summary>
        /// 饱和度
        /// </summary>
        public float YPBZ { get; set; }

        //渗透
        /// <summary>
        /// 渗透数
        /// </summary>
        public float DRXS { get; set; }
        /// <summary>
        /// 本容器
        /// </summary>
        public float BRR { get; set; }
        /// <summary>
        /// 刀片系数
        /// </summary>
        public float DWXS { get; set; }
        /// <summary>
        /// 垂直渗透系数
        /// </summary>
        public float Kv { get; set; }
        /// <summary>
        /// 水平渗透系数
        /// </summary>
        public float Kh { get; set; }
    }
}
