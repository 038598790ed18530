/*
 * Turns raw bytes from data files into model objects. One method reads a single soil-sample record
 * at a base offset the caller gives. Another reads the project header of the summary file, whose
 * layout depends on a version byte. The third reads the header of a consolidation text file. Every
 * field sits at a fixed offset and width: most are text parsed through ValueTools into numbers or
 * strings, and a few are binary integers, floats or raw bytes. The methods keep no shared state
 * and only read from fileBytes, so they can be called in any order.
 */
using ExcelPrinter.Model.Gujie;
using ExcelPrinter.Model.Zongbiao;
using ExcelPrinter.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        /// <summary>
        /// 根据地址转ZongBiao_Dat_Tuyang
        /// </summary>
        /// <param name="encode"></param>
        /// <param name="fileBytes"></param>
        /// <param name="indexP"></param>
        /// <returns></returns>
        public static Zongbiao_Dat_Tuyang GetZongbiao_Dat_Tuyang_v104(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            // Every offset below is relative to indexP, and the record runs from indexP to
            // indexP+7085, which ends with the 818-byte BB block read last. The loops take their
            // counts from the array lengths this object allocates. Each array is followed by a
            // fixed offset for the next field, which leaves room for a set number of entries. A
            // record cut short anywhere before that end makes an indexer or GetRange call throw
            // instead of returning a partial object.
            Zongbiao_Dat_Tuyang zongbiao_Dat_Tuyang = new Zongbiao_Dat_Tuyang(104);
            // 排序号
            zongbiao_Dat_Tuyang.ShunxuIndex = shunxuIndex;
            // 序号
            zongbiao_Dat_Tuyang.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP + 0, 6);
            // 土样编号
            zongbiao_Dat_Tuyang.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 6, 200);
            // 钻孔编号
            zongbiao_Dat_Tuyang.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 206, 200);
            // 探井号
            zongbiao_Dat_Tuyang.Tanjinghao = ValueTools.GetString(encode, fileBytes, indexP + 406, 200);
            // 取土深度
            zongbiao_Dat_Tuyang.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 606, 40);
            // 可分 k%
            for (int i = 0; i < zongbiao_Dat_Tuyang.KefenLijingBaifenHanliang.Length; i++)
            {
                // Entry i is the 8-character field at 646+i*8; for i=2 that is bytes 648..655 of
                // the record after the base, i.e. indexP+662..669. The next field starts at 902,
                // so this region holds 256 bytes, room for 32 entries.
                zongbiao_Dat_Tuyang.KefenLijingBaifenHanliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 646 + i * 8, 8);
            }
            // 可分 固定 百分数
            for (int i = 0; i < zongbiao_Dat_Tuyang.KefenLijingBaifenshuGuding.Length; i++)
            {
                // This array starts at 902 and Hanshuilv begins at 958, which leaves 56 bytes,
                // room for 7 eight-byte entries.
                zongbiao_Dat_Tuyang.KefenLijingBaifenshuGuding[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 902 + i * 8, 8);
            }
            // 含水率
            zongbiao_Dat_Tuyang.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 958, 8);
            // 密度
            zongbiao_Dat_Tuyang.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 966, 8);
            // 湿密度
            zongbiao_Dat_Tuyang.ShiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 974, 8);
            // 干密度
            zongbiao_Dat_Tuyang.GanMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 982, 8);
            // 湿重度
            zongbiao_Dat_Tuyang.ShiZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 990, 8);
            // 干重度
            zongbiao_Dat_Tuyang.GanZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 998, 8);
            // 比重
            zongbiao_Dat_Tuyang.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1006, 8);
            // 饱合度
            zongbiao_Dat_Tuyang.Baohedu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1014, 8);
            // 孔隙比
            zongbiao_Dat_Tuyang.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1022, 8);
            // 液限
            zongbiao_Dat_Tuyang.Yexian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1030, 8);
            // 塑限
            zongbiao_Dat_Tuyang.Suxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1038, 8);
            // 塑性指数
            zongbiao_Dat_Tuyang.SuxingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1046, 8);
            // 液性指数
            zongbiao_Dat_Tuyang.YexingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1054, 8);
            // 垂直渗透系数
            zongbiao_Dat_Tuyang.ChuizhiShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1062, 8);
            // 水平参透系数
            zongbiao_Dat_Tuyang.ShuipingShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1070, 8);
            // 直接剪 内聚力
            zongbiao_Dat_Tuyang.ZhijianNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1078, 8);
            // 直接剪 摩擦角
            zongbiao_Dat_Tuyang.ZhijianMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1086, 8);
            // 固结压力级数
            zongbiao_Dat_Tuyang.GujieYaliJishu = ValueTools.GetStringInt32(encode, fileBytes, indexP + 1094, 2);
            // 无侧限抗压强度
            zongbiao_Dat_Tuyang.WucexianKangyaQiangdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1096, 8);
            // 三轴内聚力 固结不排水
            zongbiao_Dat_Tuyang.CyrivexNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1104, 8);
            // The angle paired with the cohesion just above, taken from the next 8 bytes; one
            // comment covers both fields of the pair.
            zongbiao_Dat_Tuyang.CyrivexMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1112, 8);
            // 三轴内聚力 固结快剪
            zongbiao_Dat_Tuyang.CyrivexNianjuli1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1120, 8);
            // The angle for the second cohesion value, again stored in the 8 bytes right after it.
            zongbiao_Dat_Tuyang.CyrivexMocajiao1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1128, 8);
            // 现期固结压力
            zongbiao_Dat_Tuyang.XianqiGujieYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1136, 8);
            // 压缩指数
            zongbiao_Dat_Tuyang.YasuoZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1144, 8);
            // 回弹指数
            zongbiao_Dat_Tuyang.HuitanZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1152, 8);
            // 土样定名
            zongbiao_Dat_Tuyang.TuyangDingming = ValueTools.GetString(encode, fileBytes, indexP + 1160, 60);
            // 最大极限孔隙比
            zongbiao_Dat_Tuyang.ZuidaJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1220, 8);
            // 最小极限孔隙比
            zongbiao_Dat_Tuyang.ZuixiaoJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1228, 8);
            // 相对密实度
            zongbiao_Dat_Tuyang.XiangduiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1236, 8);
            // 天然坡度角
            zongbiao_Dat_Tuyang.TianranChoudu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1244, 8);
            // 试化试间
            zongbiao_Dat_Tuyang.ShihuaShijian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1252, 8);
            // 试化破片量
            zongbiao_Dat_Tuyang.ShihuaBengjieliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1260, 8);
            // 有效粒径
            zongbiao_Dat_Tuyang.YouxiaoLijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1268, 8);
            // 平均砾径粒
            zongbiao_Dat_Tuyang.Pingjunlijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1276, 8);
            // 不均匀系数
            zongbiao_Dat_Tuyang.BujunyunXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1284, 10);
            // 曲率系数
            zongbiao_Dat_Tuyang.QulvXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1294, 10);
            // 固结压力
            for (int i = 0; i < zongbiao_Dat_Tuyang.GujieYali.Length; i++)
            {
                // Entry i sits at 1304+i*8, so i=3 reads indexP+1328..1335. GujieKongxibi starts
                // at 1560, which caps this block at 256 bytes, or 32 entries.
                zongbiao_Dat_Tuyang.GujieYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1304 + i * 8, 8);
            }
            // 高结压力 固结孔隙比
            for (int i = 0; i < zongbiao_Dat_Tuyang.GujieKongxibi.Length; i++)
            {
                // Same 8-byte stride as the pressures above, in the next 256-byte block
                // (1560..1815), so entry i here lines up with pressure entry i by position.
                zongbiao_Dat_Tuyang.GujieKongxibi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1560 + i * 8, 8);
            }
            // 固结单位 沉降量
            for (int i = 0; i < zongbiao_Dat_Tuyang.GujieDanweiChenjiangliang.Length; i++)
            {
                // Third parallel block of 32 eight-byte slots (1816..2071). It is followed by two
                // single values before the next array at 2088.
                zongbiao_Dat_Tuyang.GujieDanweiChenjiangliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1816 + i * 8, 8);
            }
            // 最终压力
            zongbiao_Dat_Tuyang.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2072, 8);
            // 孔隙比20
            zongbiao_Dat_Tuyang.Kongxibi20 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2080, 8);
            // 孔隙比 100
            for (int i = 0; i < zongbiao_Dat_Tuyang.Kongxibi100.Length; i++)
            {
                // Block at 2088..2343, ending where DanweiChenjiangliang2 begins at 2344.
                zongbiao_Dat_Tuyang.Kongxibi100[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2088 + i * 8, 8);
            }
            // 单位沉降量2
            zongbiao_Dat_Tuyang.DanweiChenjiangliang2 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2344, 8);
            // 固结压力级数2
            zongbiao_Dat_Tuyang.YLJS2 = fileBytes[indexP + 2352];
            // 固结 水平压力
            for (int i = 0; i < zongbiao_Dat_Tuyang.GujieShuipingYali.Length; i++)
            {
                // Unlike the text fields above, these are read without the encoding at a 2-byte
                // stride starting at 2353. That is one byte past the single raw byte YLJS2 taken
                // at 2352. BXLH begins at 2417, so the block is 64 bytes, room for 32 values.
                zongbiao_Dat_Tuyang.GujieShuipingYali[i] = ValueTools.GetInt16(fileBytes, indexP + 2353 + i * 2);
            }
            // BXLH
            for (int i = 0; i < zongbiao_Dat_Tuyang.BXLH.Length; i++)
            {
                // Four-byte values read without the encoding, at 2417+i*4. HCCV starts at 2545,
                // which gives 128 bytes, room for 32 entries.
                zongbiao_Dat_Tuyang.BXLH[i] = ValueTools.GetFloat(fileBytes, indexP + 2417 + i * 4);
            }
            // HCCV
            for (int i = 0; i < zongbiao_Dat_Tuyang.HCCV.Length; i++)
            {
                // Same 4-byte layout as BXLH, covering 2545..2672.
                zongbiao_Dat_Tuyang.HCCV[i] = ValueTools.GetFloat(fileBytes, indexP + 2545 + i * 4);
            }
            // HCV
            for (int i = 0; i < zongbiao_Dat_Tuyang.HCV.Length; i++)
            {
                // Last of the three 4-byte blocks, 2673..2800. The text field DizhizuBianhao
                // follows at 2801.
                zongbiao_Dat_Tuyang.HCV[i] = ValueTools.GetFloat(fileBytes, indexP + 2673 + i * 4);
            }
            // 地质组 编号
            zongbiao_Dat_Tuyang.DizhizuBianhao = ValueTools.GetString(encode, fileBytes, indexP + 2801, 30);
            // 取样地点里程
            zongbiao_Dat_Tuyang.QuyangDidianLicheng = ValueTools.GetString(encode, fileBytes, indexP + 2831, 60);
            // 公第 土样描述
            zongbiao_Dat_Tuyang.GongdiTuyangMiaoshu = ValueTools.GetString(encode, fileBytes, indexP + 2891, 60);
            // 土样定名
            zongbiao_Dat_Tuyang.TuyangDingming2 = ValueTools.GetString(encode, fileBytes, indexP + 2951, 60);
            // 代表性深度
            zongbiao_Dat_Tuyang.DaibiaoShendu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3011, 8);
            // 代表性高度
            zongbiao_Dat_Tuyang.DaibiaoGaodu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3019, 8);
            // 孔口标高
            zongbiao_Dat_Tuyang.KongkouBiaogao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3027, 8);
            // 试样状态
            zongbiao_Dat_Tuyang.ShiyangZhuangtai = ValueTools.GetString(encode, fileBytes, indexP + 3035, 16);
            // 压缩系数
            zongbiao_Dat_Tuyang.YasuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3051, 8);
            // 压缩模量
            zongbiao_Dat_Tuyang.YasuoMoliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3059, 8);
            // 垂直固结系数
            for (int i = 0; i < zongbiao_Dat_Tuyang.ChuizhiGujieXishu.Length; i++)
            {
                // Text values at 3067+i*8, up to 3322; the first part of ShixianXishu starts right
                // after at 3323.
                zongbiao_Dat_Tuyang.ChuizhiGujieXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3067 + i * 8, 8);
            }
            // 饰线系数
            for (int i = 0; i < 32; i++)
            {
                // Only the first 32 entries live here (3323..3578), which is why the bound is a
                // literal and not the array length. RonglvBianxingXishu follows at 3579. The
                // remaining entries are filled later from a second block at 4706, so the array
                // must hold at least 32 elements or this loop throws.
                zongbiao_Dat_Tuyang.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3323 + i * 8, 8);
            }
            // 溶蚀变性系数
            zongbiao_Dat_Tuyang.RonglvBianxingXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3579, 8);
            // 饰线起始压力
            zongbiao_Dat_Tuyang.ShixianQishiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3587, 8);
            // 自重饰线系数
            zongbiao_Dat_Tuyang.ZizhongShixianXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3595, 8);
            // 周围压力
            zongbiao_Dat_Tuyang.ZhouweiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3603, 8);
            // 空压系数
            zongbiao_Dat_Tuyang.KongYaXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3611, 8);
            // 校跳系数
            zongbiao_Dat_Tuyang.XiaosanXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3619, 8);
            // 极示方法
            zongbiao_Dat_Tuyang.Jishifangfa = ValueTools.GetString(encode, fileBytes, indexP + 3627, 20);
            // 最大干密度
            zongbiao_Dat_Tuyang.ZuidaGanmidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3647, 8);
            // 最优含水率
            zongbiao_Dat_Tuyang.ZuiyouHanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3655, 8);
            // 五侧限 原状峰值
            zongbiao_Dat_Tuyang.WucexianYuanzhuangFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3663, 8);
            // 五侧限 重塑峰值
            zongbiao_Dat_Tuyang.WucexianChongsuFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3671, 8);
            // 五侧限 灵敏度
            zongbiao_Dat_Tuyang.WucexianLingmindu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3679, 8);
            // 天然 坡杜角
            zongbiao_Dat_Tuyang.TianranPodujiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3687, 8);
            // 天然 坡杜角 水下
            zongbiao_Dat_Tuyang.TianranPodujiaoShuixia = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3695, 8);
            // 三轴试验方法
            zongbiao_Dat_Tuyang.CyrivexShiyanFangfa = ValueTools.GetString(encode, fileBytes, indexP + 3703, 8);
            // 直剪试验方法
            zongbiao_Dat_Tuyang.ZhijianShiyanFangfa = fileBytes[indexP + 3711];
            // 直剪 垂压
            for (int i = 0; i < zongbiao_Dat_Tuyang.ZhijianChuiya.Length; i++)
            {
                // Starts at 3712, right after the raw method byte at 3711. ZiyouPengzhanglv begins
                // at 3744, so this is a 32-byte block, room for 4 entries.
                zongbiao_Dat_Tuyang.ZhijianChuiya[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3712 + i * 8, 8);
            }
            // 自由膨胀率
            zongbiao_Dat_Tuyang.ZiyouPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3744, 8);
            // 有载膨胀率
            zongbiao_Dat_Tuyang.YouzaiPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3752, 8);
            // 无载膨胀率
            for (int i = 0; i < zongbiao_Dat_Tuyang.WuzaiPengzhanglv.Length; i++)
            {
                // Block from 3760 to 4015 (256 bytes, 32 slots); ZiyouPengzhangli follows at 4016.
                zongbiao_Dat_Tuyang.WuzaiPengzhanglv[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3760 + i * 8, 8);
            }
            // 自由膨胀力
            zongbiao_Dat_Tuyang.ZiyouPengzhangli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4016, 8);
            // 收缩系数
            zongbiao_Dat_Tuyang.ShousuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4024, 8);
            // 体缩比
            zongbiao_Dat_Tuyang.Tisuolv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4032, 8);
            // 缩线
            zongbiao_Dat_Tuyang.Suoxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4040, 8);
            // 有机质含量
            zongbiao_Dat_Tuyang.YoujizhiHanliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4048, 8);
            // 承载比
            zongbiao_Dat_Tuyang.Chengzaibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4056, 8);
            // 理新含水当量
            zongbiao_Dat_Tuyang.LixinHanshuiDangliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4064, 8);
            // 土的分类符号
            zongbiao_Dat_Tuyang.TudeFenleiFuhao = ValueTools.GetString(encode, fileBytes, indexP + 4072, 30);
            // 土的颜色
            zongbiao_Dat_Tuyang.TudeYanse = ValueTools.GetString(encode, fileBytes, indexP + 4102, 30);
            // 说明/备注工
            zongbiao_Dat_Tuyang.Shuoming = ValueTools.GetString(encode, fileBytes, indexP + 4132, 40);
            // K0
            zongbiao_Dat_Tuyang.K0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4172, 8);
            // 孔洞度
            zongbiao_Dat_Tuyang.Kongxidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4180, 8);
            // 直剪 峰值
            for (int i = 0; i < zongbiao_Dat_Tuyang.ZhijianFengzhi.Length; i++)
            {
                // 4188..4219 is 32 bytes, room for 4 entries, before D70 at 4220.
                zongbiao_Dat_Tuyang.ZhijianFengzhi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4188 + i * 8, 8);
            }
            // D70
            zongbiao_Dat_Tuyang.D70 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4220, 8);
            // mv
            zongbiao_Dat_Tuyang.Mv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4228, 8);
            // 压缩系数
            zongbiao_Dat_Tuyang.YasuoXishu_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4236, 8);
            // 压缩模量
            zongbiao_Dat_Tuyang.YasuoMoliang_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4244, 8);
            // SHZCL
            zongbiao_Dat_Tuyang.SHZCL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4252, 8);
            // SHNZL
            zongbiao_Dat_Tuyang.SHNZL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4260, 8);
            // D60
            zongbiao_Dat_Tuyang.D60 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4268, 8);
            // ZCK
            zongbiao_Dat_Tuyang.ZCK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4276, 8);
            // ZOK
            zongbiao_Dat_Tuyang.ZOK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4284, 8);
            // ZCGK
            zongbiao_Dat_Tuyang.ZCGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4292, 8);
            // ZOGK
            zongbiao_Dat_Tuyang.ZOGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4300, 8);
            // 压缩曲线
            zongbiao_Dat_Tuyang.YasuoQuxian = fileBytes[indexP + 4308];
            // SCBGJS
            zongbiao_Dat_Tuyang.SCBGJS = ValueTools.GetString(encode, fileBytes, indexP + 4309, 8);
            // SS
            zongbiao_Dat_Tuyang.SS = fileBytes.GetRange(indexP + 4317, 2).ToArray();
            // Flag
            zongbiao_Dat_Tuyang.Flag = fileBytes[indexP + 4319];
            // 三轴 内聚力 固结不排水 超固结土
            zongbiao_Dat_Tuyang.CyrivexNianjuliUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4320, 8);
            // Angle partner of the cohesion read just above at 4320.
            zongbiao_Dat_Tuyang.CyrivexMocajiaoUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4328, 8);
            // 三轴 内聚力 固结快剪 正常固结土
            zongbiao_Dat_Tuyang.CyrivexNianjuliCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4336, 8);
            // Angle partner of the cohesion at 4336.
            zongbiao_Dat_Tuyang.CyrivexMocajiaoCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4344, 8);
            // 三轴 内聚力 固结快剪 超固结土
            zongbiao_Dat_Tuyang.CyrivexNianjuliCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4352, 8);
            // Angle partner of the cohesion at 4352.
            zongbiao_Dat_Tuyang.CyrivexMocajiaoCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4360, 8);
            // 3轴 内聚力 固结快剪 正常固结土
            zongbiao_Dat_Tuyang.CyrivexNianjuliCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4368, 8);
            // Angle partner of the cohesion at 4368; the array that follows starts at 4384.
            zongbiao_Dat_Tuyang.CyrivexMocajiaoCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4376, 8);
            // 三轴参数
            for (int i = 0; i < zongbiao_Dat_Tuyang.CyrivexBadaCanshu.Length; i++)
            {
                // Covers 4384..4431, which is 48 bytes, room for 6 eight-byte values, ending
                // before YasuoMoliang12 at 4432.
                zongbiao_Dat_Tuyang.CyrivexBadaCanshu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4384 + i * 8, 8);
            }
            // 压缩模量12
            zongbiao_Dat_Tuyang.YasuoMoliang12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4432, 8);
            // 压缩系数12s
            zongbiao_Dat_Tuyang.YasuoXishu12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4440, 8);
            // 重塑判定
            zongbiao_Dat_Tuyang.CES = fileBytes[indexP + 4448];
            // 出土状态
            zongbiao_Dat_Tuyang.CAV = fileBytes[indexP + 4449];
            // Fujia[6]
            for (int i = 0; i < zongbiao_Dat_Tuyang.FUJIA.Length; i++)
            {
                // Each text field is 40 bytes wide, so entry i starts at 4450+i*40. Six entries
                // fill 4450..4689, and ZC0 begins at 4690.
                zongbiao_Dat_Tuyang.FUJIA[i] = ValueTools.GetString(encode, fileBytes, indexP + 4450 + i * 40, 40);
            }
            // ZC0
            zongbiao_Dat_Tuyang.ZC0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4690, 8);
            // ZK0
            zongbiao_Dat_Tuyang.ZK0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4698, 8);

            // Picks up ShixianXishu where the first loop stopped. Index i maps to 4706+(i-32)*8,
            // so element 32 reads 4706..4713 and element 33 reads 4714..4721. Beizhu starts at
            // 4962, which leaves 256 bytes here, room for 32 more entries (elements 32..63).
            for (int i = 32; i < zongbiao_Dat_Tuyang.ShixianXishu.Length; i++)
            {
                // Subtracting 32 rebases the index so that this second block starts at its own
                // first slot.
                zongbiao_Dat_Tuyang.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4706 + (i - 32) * 8, 8);
            }

            // 备注
            zongbiao_Dat_Tuyang.Beizhu = ValueTools.GetString(encode, fileBytes, indexP + 4962, 40);
            // 上传次数   
            zongbiao_Dat_Tuyang.ShangchuanCishu = ValueTools.GetInt16(fileBytes, indexP + 5002);
            // 上传人
            for (int i = 0; i < zongbiao_Dat_Tuyang.Shangchuanren.Length; i++)
            {
                // Name slots are 10 bytes each from 5004. ShangchuanShijian begins at 5214, which
                // leaves 210 bytes, room for 21 names.
                zongbiao_Dat_Tuyang.Shangchuanren[i] = ValueTools.GetString(encode, fileBytes, indexP + 5004 + i * 10, 10);
            }
            // 上传时间
            for (int i = 0; i < zongbiao_Dat_Tuyang.ShangchuanShijian.Length; i++)
            {
                // Time slots are 19 characters each from 5214. The 399 bytes up to 5613 give room
                // for 21 entries, one per name slot above.
                zongbiao_Dat_Tuyang.ShangchuanShijian[i] = ValueTools.GetString(encode, fileBytes, indexP + 5214 + i * 19, 19);
            }
            // 膨胀试验压力
            for (int i = 0; i < zongbiao_Dat_Tuyang.PengzhangShiyanYali.Length; i++)
            {
                // 5613..5692 is 80 bytes, room for 10 eight-byte pressures, before
                // RenyiYaliShixianXishu at 5693.
                zongbiao_Dat_Tuyang.PengzhangShiyanYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5613 + i * 8, 8);
            }

            // 扰期土 剪切 破坏时强度 起始压力
            zongbiao_Dat_Tuyang.RenyiYaliShixianXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5693, 8);
            // 野外定名
            zongbiao_Dat_Tuyang.YewaiDingming = ValueTools.GetString(encode, fileBytes, indexP + 5701, 60);
            // 液限10
            zongbiao_Dat_Tuyang.Yexian10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5761, 8);
            // 塑限10
            zongbiao_Dat_Tuyang.Suxian10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5769, 8);
            // 塑性指数10
            zongbiao_Dat_Tuyang.SuxingZhishu10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5777, 8);
            // 液性指数10
            zongbiao_Dat_Tuyang.YexingZhishu10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5785, 8);
            // 液限17
            zongbiao_Dat_Tuyang.Yexian17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5793, 8);
            // 塑限17
            zongbiao_Dat_Tuyang.Suxian17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5801, 8);
            // 塑性指数17
            zongbiao_Dat_Tuyang.SuxingZhishu17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5809, 8);
            // 液性指数17
            zongbiao_Dat_Tuyang.YexingZhishu17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5817, 8);
            // 土样定名
            zongbiao_Dat_Tuyang.TuyangDingming3 = ValueTools.GetString(encode, fileBytes, indexP + 5825, 60);
            // 土样定名4
            zongbiao_Dat_Tuyang.TuyangDingming4 = ValueTools.GetString(encode, fileBytes, indexP + 5885, 60);
            // HTSXYALI
            zongbiao_Dat_Tuyang.HTSXYALI = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5946, 8);
            // D15
            zongbiao_Dat_Tuyang.D15 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5954, 8);
            // D30
            zongbiao_Dat_Tuyang.D30 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5962, 8);
            // 回弹系数
            zongbiao_Dat_Tuyang.HTXS = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5970, 10);
            // 回弹模量
            zongbiao_Dat_Tuyang.HTML = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5980, 10);
            // 回弹指数
            zongbiao_Dat_Tuyang.HTZS = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5990, 10);
            // 再压缩模量
            zongbiao_Dat_Tuyang.HTZYSML = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6000, 10);
            // 再压缩系数
            zongbiao_Dat_Tuyang.HTZYSXS = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6010, 10);
            // BHMJNJL
            zongbiao_Dat_Tuyang.BHMJNJL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6020, 8);
            // BHMJMCJ
            zongbiao_Dat_Tuyang.BHMJMCJ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6028, 8);
            // BHFFJNJL
            zongbiao_Dat_Tuyang.BHFFJNJL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6036, 8);
            // BHFFJMCJ
            zongbiao_Dat_Tuyang.BHFFJMCJ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6044, 8);
            // YPBZ
            zongbiao_Dat_Tuyang.YPBZ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6052, 10);
            // DRXS
            zongbiao_Dat_Tuyang.DRXS = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6062, 8);
            // BRR
            zongbiao_Dat_Tuyang.BRR = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6070, 8);
            // DWXS
            zongbiao_Dat_Tuyang.DWXS = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6078, 8);
            // Kv
            zongbiao_Dat_Tuyang.Kv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6086, 11);
            // Kh
            zongbiao_Dat_Tuyang.Kh = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6097, 11);
            // ZJLI
            for (int i = 0; i < zongbiao_Dat_Tuyang.ZJLI.Length; i++)
            {
                // 5 through 6187 hold 10 eight-byte slots; the ZJJIAO array starts right after.
                zongbiao_Dat_Tuyang.ZJLI[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6108 + i * 8, 8);
            }
            // ZJJIAO
            for (int i = 0; i < zongbiao_Dat_Tuyang.ZJJIAO.Length; i++)
            {
                // 6188..6267, ten 8-byte slots, directly before the BB block at 6268.
                zongbiao_Dat_Tuyang.ZJJIAO[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6188 + i * 8, 8);
            }
            // BB
            zongbiao_Dat_Tuyang.BB = fileBytes.GetRange(indexP + 6268, 818).ToArray();

            // The object goes back fully populated. Any field whose text fails to parse holds
            // whatever ValueTools yields for it, and no check is done here.
            return zongbiao_Dat_Tuyang;
        }

        /// <summary>
        /// 根据地址转换ZongBiao_Dat_Gongcheng
        /// </summary>
        /// <param name="encode"></param>
        /// <param name="fileBytes"></param>
        /// <returns></returns>
        public static Zongbiao_Dat_Gongcheng GetZongbiao_Dat_Gongcheng(Encoding encode, List<byte> fileBytes)
        {


            // Unlike the record reader, this one uses absolute offsets from the start of the
            // buffer, so fileBytes must be the whole file. The date is built from year at 69 (5
            // wide), month at 89 (5 wide) and day at 109 (3 wide). The DateTime constructor throws
            // if these do not form a valid date, for example a month of 0 or 13 or a day of 31 in
            // a 30-day month.
            Zongbiao_Dat_Gongcheng zongbiao_Dat_Gongcheng = new Zongbiao_Dat_Gongcheng
            {
                BaocunRiqi = new DateTime(ValueTools.GetStringInt32(encode, fileBytes, 69, 5), ValueTools.GetStringInt32(encode, fileBytes, 89, 5), ValueTools.GetStringInt32(encode, fileBytes, 109, 3)),
                Version = fileBytes[9],
                Danganhao = ValueTools.GetString(encode, fileBytes, 259, 120),
                TuyangZongshu = ValueTools.GetInt16(fileBytes, 49)
            };
            // The version byte read from offset 9 picks where the project number and name are
            // stored.
            switch (zongbiao_Dat_Gongcheng.Version)
            {
                // This is the same 104 that the record reader passes to its model.
                case 104:
                    // At version 104 the number and name move far into the file as 200-byte
                    // fields. A buffer shorter than 228400 bytes will fail here.
                    zongbiao_Dat_Gongcheng.GongchengBianhao = ValueTools.GetString(encode, fileBytes, 228000, 200);
                    // Sits directly after the 200-byte number field.
                    zongbiao_Dat_Gongcheng.GongchengMingcheng = ValueTools.GetString(encode, fileBytes, 228200, 200);
                    break;
                // Every other version uses the compact header layout.
                default:
                    // Number at 19..33 and name at 129..258; the name ends where Danganhao begins
                    // at 259.
                    zongbiao_Dat_Gongcheng.GongchengBianhao = ValueTools.GetString(encode, fileBytes, 19, 15);
                    zongbiao_Dat_Gongcheng.GongchengMingcheng = ValueTools.GetString(encode, fileBytes, 129, 130);
                    break;
            }
            // Read for every version, at 4-byte steps from 399 and without the encoding; the count
            // comes from the model's array length.
            for (int i = 0; i < zongbiao_Dat_Gongcheng.KefenBiaozhun.Length; i++)
            {
                // Entry i reads bytes 399+i*4 to 402+i*4, so i=5 covers 419..422.
                zongbiao_Dat_Gongcheng.KefenBiaozhun[i] = ValueTools.GetFloat(fileBytes, 399 + i * 4);
            }

            // TuyangZongshu is a 2-byte value from offset 49, read without the encoding and
            // separate from the text fields. Nothing here compares it with how many records the
            // buffer really holds.
            return zongbiao_Dat_Gongcheng;
        }

        /// <summary>
        /// gujie得到Gujie_Txt_Gongcheng
        /// </summary>
        /// <param name="encode"></param>
        /// <param name="fileBytes"></param>
        /// <returns></returns>
        public static Gujie_Txt_Gongcheng GetGujie_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            // The consolidation header is all text, packed without gaps: count 0..3, number 4..18,
            // three 10-character dates at 19, 29 and 39, operator at 49, standard at 59 and an
            // 8-character version at 69. The version here is parsed text, while the summary file
            // stores it as a single raw byte.
            return new Gujie_Txt_Gongcheng
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 4),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 4, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),
                Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),
                PshBiaozhun = ValueTools.GetString(encode, fileBytes, 59, 10),
                Version = ValueTools.GetStringInt32(encode, fileBytes, 69, 8),
            };
        }
    }
}
