/*
 * Decodes one soil-sample record of a version 102 总表 data file into a Zongbiao_Dat_Tuyang model.
 * Every field sits at a fixed offset from indexP, the record's first byte. Most fields are text
 * numbers or text read through ValueTools with the given encoding, and a few are raw bytes, binary
 * shorts or binary floats. Each read stands alone, so the order of statements doesn't follow byte
 * order, and moving one doesn't change the result. The caller chooses indexP for each record, and
 * shunxuIndex is stored in the model unchanged.
 */
using ExcelPrinter.Tools;
using System.Text;

namespace ExcelPrinter.BLL
{
    /// <summary>
    /// Maps one fixed-width sample record onto a sample model and keeps no state between calls.
    /// </summary>
    public partial class ByteToModel
    {
        /// <summary>
        /// 岩土及土工合成料试验项目规范数据文件转白皮书模型
        /// </summary>
        public static ExcelPrinter.Model.Zongbiao.Zongbiao_Dat_Tuyang GetZongbiao_Dat_Tuyang_v102(System.Text.Encoding encode, System.Collections.Generic.List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            // Loop counts below come from the model's array lengths, not from the file. Each array
            // must therefore fit the gap before the next fixed offset.
            var model = new Model.Zongbiao.Zongbiao_Dat_Tuyang(102)
            {
                ShunxuIndex = shunxuIndex
            };

            // Offsets 0 to 49 hold a 4-byte text integer and then three 15-byte text fields, each
            // starting where the previous one ends.
            model.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP + 0, 4);
            model.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 4, 15);//15字节,编号
            model.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 19, 15);//15字节
            // Depth is kept as text, so a range such as 1.5-2.0 stays one string.
            model.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 34, 15);//15字节,取土深度

            // 21 slots of 5 bytes fit between offsets 49 and 154, a span of 105 bytes.
            for (int i = 0; i < model.KefenLijingBaifenHanliang.Length; i++)
            {
                // Slot i starts at 49 + 5i, so i = 3 reads bytes 64 to 68.
                model.KefenLijingBaifenHanliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 49 + i * 5, 5);//5字节,浮点数,可粉粒径百分含量
            }

            // 7 slots of 5 bytes fit between 154 and 189, a span of 35 bytes.
            for (int i = 0; i < model.KefenLijingBaifenshuGuding.Length; i++)
            {
                // The last slot, i = 6, reads bytes 184 to 188, just before the water content at
                // 189.
                model.KefenLijingBaifenshuGuding[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 154 + i * 5, 5);//5字节,浮点数,可粉粒径百分数固定
            }

            model.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 189, 5); ;//5字节，浮点数,含水量
            // From 194 the width becomes 7, and each float below starts 7 bytes after the previous
            // one: 194, 201, 208 and so on.
            model.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 194, 7);//7字节,浮点数,密度
            model.ShiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 201, 7);//7字节,浮点数,湿密度
            model.GanMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 208, 7);//7字节,浮点数,干密度
            model.ShiZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 215, 7);//7字节,浮点数,湿重度
            model.GanZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 222, 7);//7字节,浮点数,干重度
            model.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 229, 7);//7字节,浮点数,比重
            model.Baohedu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 236, 7);//7字节,浮点数,饱和度
            model.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 243, 7);//7字节,浮点数,空隙比
            model.Yexian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 250, 7);//7字节,浮点数,液限
            model.Suxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 257, 7);//7字节,浮点数,塑限
            model.SuxingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 264, 7);//7字节,浮点数,塑性指数
            model.YexingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 271, 7);//7字节,浮点数,液性指数
            model.ChuizhiShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 278, 7);//7字节,浮点数,垂直渗透系数
            model.ShuipingShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 285, 7);//7字节,浮点数,水平渗透系数
            model.ZhijianNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 292, 7);//7字节,浮点数,直剪粘聚力
            model.ZhijianMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 299, 7);//7字节,浮点数,直剪摩擦角

            // This is the only 2-byte text integer in the record, and it sits between the 7-byte
            // floats at 299 and 308. The consolidation loops below don't consult it.
            model.GujieYaliJishu = ValueTools.GetStringInt32(encode, fileBytes, indexP + 306, 2);//2字节,整数,固结压力级数

            model.WucexianKangyaQiangdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 308, 7);//7字节,浮点数,无侧限抗压强度
            model.CyrivexNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 315, 7);//7字节,浮点数,三轴粘聚力
            model.CyrivexMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 322, 7);//7字节,浮点数,三轴摩擦角
            model.CyrivexNianjuli1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 329, 7);//7字节,浮点数,三轴粘聚力1
            model.CyrivexMocajiao1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 336, 7);//7字节,浮点数,三轴摩擦角1
            model.XianqiGujieYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 343, 7);//7字节,浮点数,先期固结压力
            model.YasuoZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 350, 7);//7字节,浮点数,压缩指数
            model.HuitanZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 357, 7);//7字节,浮点数,回弹指数
            // A 30-byte text name breaks the 7-byte rhythm: 364 + 30 = 394, where the next float
            // starts.
            model.TuyangDingming = ValueTools.GetString(encode, fileBytes, indexP + 364, 30);//30字节,土样定名
            model.ZuidaJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 394, 7);//7字节,浮点数,最大极限空隙比
            model.ZuixiaoJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 401, 7);//7字节,浮点数,最小极限空隙比
            model.XiangduiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 408, 7);//7字节,浮点数,相对密度
            model.TianranChoudu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 415, 7);//7字节,浮点数,天然稠度
            model.ShihuaShijian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 422, 7);//7字节,浮点数,石灰剂量
            model.ShihuaBengjieliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 429, 7);//7字节,浮点数,石灰剂量
            model.YouxiaoLijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 436, 7);//7字节,浮点数,有效粒径
            model.Pingjunlijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 443, 7);//7字节,浮点数,平均粒径
            model.BujunyunXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 450, 7);//7字节,浮点数,不均匀系数
            model.QulvXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 457, 7);//7字节,浮点数,曲率系数

            // The three consolidation blocks are each 154 bytes, or 22 slots of 7, ending at 618,
            // 772 and 926 in turn.
            for (int i = 0; i < model.GujieYali.Length; i++)
            {
                // The last of 22 slots, i = 21, starts at 464 + 147 = 611 and ends at 617.
                model.GujieYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 464 + i * 7, 7);//7字节,浮点数,固结压力
            }

            for (int i = 0; i < model.GujieKongxibi.Length; i++)
            {
                model.GujieKongxibi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 618 + i * 7, 7);//7字节,浮点数,固结空隙比
            }

            for (int i = 0; i < model.GujieDanweiChenjiangliang.Length; i++)
            {
                model.GujieDanweiChenjiangliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 772 + i * 7, 7);//7字节,浮点数,固结单位沉降量S100x1000
            }

            model.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 926, 7);//7字节,浮点数,自重压力
            // Kongxibi20 at 933 ends at 940, exactly where the Kongxibi100 block begins.
            model.Kongxibi20 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 933, 7);//7字节,浮点数,空隙比20

            // 22 slots of 7 fit between 940 and 1094.
            for (int i = 0; i < model.Kongxibi100.Length; i++)
            {
                model.Kongxibi100[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 940 + i * 7, 7);//7字节,浮点数,空隙比100
            }

            // This field ends at 1101, the first byte of the binary GujieShuipingYali block.
            model.DanweiChenjiangliang2 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1094, 7);//7字节,浮点数,单位沉降量2

            // Read with GetInt16 at a 2-byte stride, unlike the text-number fields around it. 19
            // slots fit before 1139.
            for (int i = 0; i < model.GujieShuipingYali.Length; i++)
            {
                model.GujieShuipingYali[i] = ValueTools.GetInt16(fileBytes, indexP + 1101 + i * 2);//2字节,短整数,固结水平压力
            }

            // Read with GetFloat at a 4-byte stride. 18 slots fit between 1139 and 1211.
            for (int i = 0; i < model.HCV.Length; i++)
            {
                // Slot i covers bytes 1139 + 4i to 1142 + 4i, so the eighteenth slot ends at 1210.
                model.HCV[i] = ValueTools.GetFloat(fileBytes, indexP + 1139 + i * 4);//4字节,浮点数,回弹指数(修正)
            }

            // The text fields from 1211 are 6, 30, 30 and 20 bytes wide and end at 1297, where
            // three 6-byte floats begin.
            model.DizhizuBianhao = ValueTools.GetString(encode, fileBytes, indexP + 1211, 6); ;//6字节,地质组编号
            model.QuyangDidianLicheng = ValueTools.GetString(encode, fileBytes, indexP + 1217, 30);//30字节,取样地点里程
            model.GongdiTuyangMiaoshu = ValueTools.GetString(encode, fileBytes, indexP + 1247, 30);//30字节,工地土样描述
            model.TuyangDingming2 = ValueTools.GetString(encode, fileBytes, indexP + 1277, 20);//20字节,土样定名
            model.DaibiaoShendu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1297, 6);//6字节,浮点数,代表深度
            model.DaibiaoGaodu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1303, 6);//6字节,浮点数,代表高度
            model.KongkouBiaogao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1309, 6);//6字节,浮点数,孔口标高
            // ShiyangZhuangtai is text, although it sits among 6- and 7-byte numbers.
            model.ShiyangZhuangtai = ValueTools.GetString(encode, fileBytes, indexP + 1315, 6);//6字节,字符串,试样状态
            model.YasuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1321, 7);//7字节,浮点数,压缩系数
            model.YasuoMoliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1328, 7);//7字节,浮点数,压缩模量

            // 22 slots of 7 fit between 1335 and 1489.
            for (int i = 0; i < model.ChuizhiGujieXishu.Length; i++)
            {
                // The last slot, i = 21, starts at 1335 + 147 = 1482.
                model.ChuizhiGujieXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1335 + i * 7, 7);//7字节,浮点数,固结系数
            }

            // Only the first 11 entries are stored here, and 11 slots of 7 exactly fill offsets
            // 1489 to 1566. The remaining entries are read from offset 2278 further down.
            for (int i = 0; i < 11; i++)
            {
                // This loop indexes ShixianXishu directly, so the array needs at least 11 entries
                // or it throws IndexOutOfRangeException.
                model.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1489 + i * 7, 7);//7字节,浮点数
            }

            // The fixed fields resume at 1566, right after the eleventh ShixianXishu slot.
            model.RonglvBianxingXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1566, 7);//7字节,浮点数,容量变形系数
            model.ShixianQishiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1573, 7);//7字节,浮点数
            model.ZizhongShixianXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1580, 7);//7字节,浮点数
            model.ZhouweiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1587, 7);//7字节,浮点数
            model.KongYaXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1594, 7);//7字节,浮点数
            model.XiaosanXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1601, 7);//7字节,浮点数
            // Jishifangfa is 20 bytes of text at 1608, followed by two 7-byte floats that end at
            // 1642.
            model.Jishifangfa = ValueTools.GetString(encode, fileBytes, indexP + 1608, 20);//20字节,最大干密度测试方法
            model.ZuidaGanmidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1628, 7);//7字节,浮点数,最大干密度
            model.ZuiyouHanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1635, 7);//7字节,浮点数,最优含水率

            model.WucexianYuanzhuangFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1642, 7);//7字节,浮点数,无侧限峰值
            model.WucexianChongsuFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1649, 7);//7字节,浮点数
            model.WucexianLingmindu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1656, 7);//7字节,浮点数
            model.TianranPodujiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1663, 7);//7字节,浮点数
            model.TianranPodujiaoShuixia = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1670, 7);//7字节,浮点数
            // Seven bytes of text at 1677 end at 1684, which is the single method byte read next.
            model.CyrivexShiyanFangfa = ValueTools.GetString(encode, fileBytes, indexP + 1677, 7);//7字节,三轴试验方法

            // Kept as the raw byte value with no text decoding, unlike the neighbouring fields.
            model.ZhijianShiyanFangfa = fileBytes[indexP + 1684];//1字节,直剪试验方法,0:快剪,1:固结快剪,2:慢剪

            // 4 slots of 7 fit between 1685 and 1713.
            for (int i = 0; i < model.ZhijianChuiya.Length; i++)
            {
                // The last slot, i = 3, starts at 1685 + 21 = 1706 and ends at 1712.
                model.ZhijianChuiya[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1685 + i * 7, 7);//7字节,浮点数,直剪垂压
            }

            model.ZiyouPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1713, 7);//7字节,浮点数,自由膨胀率
            // This field is only 6 bytes wide, so the next block starts at 1726 rather than 1727.
            model.YouzaiPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1720, 6);//6字节,浮点数,有载膨胀率

            // 7 slots of 7 fit between 1726 and 1776, leaving one unused byte.
            for (int i = 0; i < model.WuzaiPengzhanglv.Length; i++)
            {
                // The last slot, i = 6, reads 1768 to 1774, and byte 1775 belongs to no field.
                model.WuzaiPengzhanglv[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1726 + i * 7, 7);//7字节,浮点数,无载膨胀率
            }

            model.ZiyouPengzhangli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1776, 7);//7字节,浮点数
            model.ShousuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1783, 7);//7字节,浮点数
            model.Tisuolv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1790, 7);//7字节,浮点数
            model.Suoxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1797, 7);//7字节,浮点数
            model.YoujizhiHanliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1804, 7);//7字节,浮点数
            model.Chengzaibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1811, 7);//7字节,浮点数
            // The seven floats from 1776 end at 1825, where two text fields of 15 and 30 bytes
            // follow.
            model.LixinHanshuiDangliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1818, 7);//7字节,浮点数

            model.TudeFenleiFuhao = ValueTools.GetString(encode, fileBytes, indexP + 1825, 15);
            model.TudeYanse = ValueTools.GetString(encode, fileBytes, indexP + 1840, 30);

            // Shuoming ends at 1881, where the 5-byte K0 starts.
            model.Shuoming = ValueTools.GetString(encode, fileBytes, indexP + 1870, 11);//11字节,限定的文件名

            // K0 ends at 1886. The byte at 1886 and the float at 1887 are read further down, after
            // the 直剪 peaks.
            model.K0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1881, 5);//5字节,浮点数,K0

            for (int i = 0; i < model.ZhijianFengzhi.Length; i++)
            {
                // These are 4-byte text slots: i = 3 covers 1906 to 1909, just before D70 at 1910.
                model.ZhijianFengzhi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1894 + i * 4, 4);//4字节,浮点数,直剪峰值
            }

            model.D70 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1910, 7);//7字节,浮点数
            model.Mv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1917, 7);//7字节,浮点数

            // Two 10-byte floats, wider than any other number in the record, fill 1924 to 1944.
            model.YasuoXishu_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1924, 10);//10字节,浮点数,压缩系数1
            model.YasuoMoliang_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1934, 10);//10字节,浮点数,压缩模量1

            // This byte fills the gap after K0, so Kongxidu runs from 1887 to 1893 and
            // ZhijianFengzhi begins at 1894.
            model.HuangtuTezheng = fileBytes[indexP + 1886];//1字节,黄土特征
            model.Kongxidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1887, 7);//7字节,浮点数

            // SCBGJS (1982, 3 bytes), SS (1985, 2 bytes) and Flag (1987) sit back to back. The
            // fields at 1944 to 1981 are read later, although they come first in the record.
            model.SCBGJS = ValueTools.GetString(encode, fileBytes, indexP + 1982, 3); //说明文件存储格式
            // GetRange plus ToArray gives the model its own 2-byte array, detached from fileBytes.
            model.SS = fileBytes.GetRange(indexP + 1985, 2).ToArray();

            // CES and CAV are single raw bytes at 2078 and 2079, between YasuoXishu12 and the BXLH
            // floats.
            model.CES = fileBytes[indexP + 2078];//1字节
            model.CAV = fileBytes[indexP + 2079];//1字节

            // These seven fields and YasuoQuxian cover 1944 to 1981, starting where YasuoMoliang_1
            // ends.
            model.SHZCL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1944, 5);//5字节,浮点数
            model.SHNZL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1949, 5);//5字节,浮点数
            model.D60 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1954, 7);//7字节,浮点数,D60
            model.ZCK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1961, 5);//5字节,浮点数
            model.ZOK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1966, 5);//5字节,浮点数
            model.ZCGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1971, 5);//5字节,浮点数
            model.ZOGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1976, 5);//5字节,浮点数
            // This raw byte at 1981 fills the gap between ZOGK (1976 + 5) and SCBGJS at 1982.
            model.YasuoQuxian = fileBytes[indexP + 1981];//1字节

            model.Flag = fileBytes[indexP + 1987];//1字节

            // Eight 5-byte floats, read in pairs, run from 1988 to 2028.
            model.CyrivexNianjuliUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1988, 5);//5字节,浮点数,三轴粘聚力UU
            model.CyrivexMocajiaoUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1993, 5);//5字节,浮点数,三轴摩擦角UU
            model.CyrivexNianjuliCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1998, 5);//5字节,浮点数,三轴粘聚力CU
            model.CyrivexMocajiaoCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2003, 5);//5字节,浮点数,三轴摩擦角CU
            model.CyrivexNianjuliCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2008, 5);//5字节,浮点数,三轴粘聚力CD
            model.CyrivexMocajiaoCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2013, 5);//5字节,浮点数,三轴摩擦角CD

            model.CyrivexNianjuliCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2018, 5);//5字节,浮点数,粘聚力CU
            model.CyrivexMocajiaoCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2023, 5);//5字节,浮点数,摩擦角CU

            // 6 slots of 6 fit between 2028 and 2064.
            for (int i = 0; i < model.CyrivexBadaCanshu.Length; i++)
            {
                // The last slot, i = 5, covers 2058 to 2063, so the block ends just before
                // YasuoMoliang12 at 2064.
                model.CyrivexBadaCanshu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2028 + i * 6, 6);//6字节,三轴八大参数
            }

            model.YasuoMoliang12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2064, 7);//7字节,浮点数,压缩模量12
            model.YasuoXishu12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2071, 7);//7字节,浮点数,压缩系数12

            // 11 floats of 4 bytes fit between 2080 and 2124.
            for (int i = 0; i < model.BXLH.Length; i++)
            {
                // These binary floats are read without the text encoding; i = 10 covers 2120 to
                // 2123.
                model.BXLH[i] = ValueTools.GetFloat(fileBytes, indexP + 2080 + i * 4);
            }

            // 6 text slots of 10 bytes fill 2124 to 2184.
            for (int i = 0; i < model.FUJIA.Length; i++)
            {
                // These are 10-byte text slots; i = 5 covers 2174 to 2183.
                model.FUJIA[i] = ValueTools.GetString(encode, fileBytes, indexP + 2124 + i * 10, 10);
            }

            // This raw byte sits between FUJIA, which ends at 2184, and the HCCV floats at 2185.
            model.YLJS2 = fileBytes[indexP + 2184];

            // 21 floats of 4 bytes fit between 2185 and 2269.
            for (int i = 0; i < model.HCCV.Length; i++)
            {
                // The last slot, i = 20, covers 2265 to 2268, so ZC0 starts at 2269.
                model.HCCV[i] = ValueTools.GetFloat(fileBytes, indexP + 2185 + i * 4);
            }

            model.ZC0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2269, 5);//5字节,浮点数
            // ZK0 is only 4 bytes wide and ends at 2278, where the second ShixianXishu run begins.
            model.ZK0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2274, 4);//4字节,浮点数

            // Continues ShixianXishu from index 11, so entry 11 sits at 2278 and entry 12 at 2285.
            // At most 21 such entries, 32 in total, fit before Beizhu at 2425.
            for (int i = 11; i < model.ShixianXishu.Length; i++)
            {
                model.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2278 + (i - 11) * 7, 7);//7字节,浮点数
            }

            // Beizhu's 40 bytes end at 2465, the first PengzhangShiyanYali slot.
            model.Beizhu = ValueTools.GetString(encode, fileBytes, indexP + 2425, 40);

            // Only indices 11 and up are read here, and lower entries keep whatever the model gave
            // them. Slots are 7 bytes apart but only 6 bytes are parsed, so entry 11 covers 2465
            // to 2470 and 2471 is skipped.
            for (int i = 11; i < model.PengzhangShiyanYali.Length; i++)
            {
                model.PengzhangShiyanYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2465 + (i - 11) * 7, 6);//6字节,浮点数
            }

            // The model is returned without checks. The direct fileBytes indexer and the GetRange
            // call throw ArgumentOutOfRangeException if the record runs past the end of the list.
            return model;
        }
    }
}
