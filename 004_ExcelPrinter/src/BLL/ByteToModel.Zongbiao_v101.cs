/*
 * Reads one fixed-layout record out of a byte list and fills a Zongbiao_Dat_Tuyang model that is
 * built with the value 101. Every field sits at a fixed offset from indexP. Text fields are
 * decoded with the given Encoding through ValueTools.GetString. Numbers stored as text go through
 * GetStringFloat or GetStringInt32. Binary numbers go through GetInt16 or GetFloat, and a few
 * single bytes are copied as they are. Array fields are filled in loops whose counts come from the
 * model's own array lengths, so those lengths must match the spacing of the offsets used here.
 */
using System.Text;
using System.Collections.Generic;
using System.Linq;
using ExcelPrinter.Tools;
using System.Data;
using System.Data.Common;
using ExcelPrinter.Model;
using ExcelPrinter.Model.Zongbiao;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        public static Zongbiao_Dat_Tuyang GetZongbiao_Dat_Tuyang_v101(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            // The constructor argument 101 and the model set every array length used by the loops
            // below; this method never sizes an array itself.
            Zongbiao_Dat_Tuyang mc = new Zongbiao_Dat_Tuyang(101);

            //数据总表类
            mc.ShunxuIndex = shunxuIndex;

            // Offsets are relative to indexP, and each field starts where the one before it ends:
            // 0 plus 4 gives 4, 4 plus 15 gives 19, 19 plus 15 gives 34, and 34 plus 15 gives 49,
            // where the first array begins.
            mc.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP + 0, 4);
            mc.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 4, 15);
            mc.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 19, 15);
            mc.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 34, 15);
            for (int i = 0; i < mc.KefenLijingBaifenHanliang.Length; i++)
            {
                // Each slot is 5 bytes of text parsed as a float, so slot i starts at 49 + 5i; for
                // example, i = 2 starts at 59. The next fixed field starts at 154, which leaves
                // 105 bytes, room for 21 slots.
                mc.KefenLijingBaifenHanliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 49 + (i * 5), 5);
            }
            for (int i = 0; i < mc.KefenLijingBaifenshuGuding.Length; i++)
            {
                // The slots from 154 to 189 give 35 bytes, room for 7 five-byte slots, before the
                // scalar fields resume.
                mc.KefenLijingBaifenshuGuding[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 154 + (i * 5), 5);
            }
            mc.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 189, 5);
            // From here the text-number width changes from 5 to 7 bytes, so each later offset
            // grows by 7.
            mc.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 194, 7);
            mc.ShiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 201, 7);
            mc.GanMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 208, 7);
            mc.ShiZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 215, 7);
            mc.GanZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 222, 7);
            mc.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 229, 7);
            mc.Baohedu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 236, 7);
            mc.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 243, 7);
            mc.Yexian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 250, 7);
            mc.Suxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 257, 7);
            mc.SuxingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 264, 7);
            mc.YexingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 271, 7);
            mc.ChuizhiShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 278, 7);
            mc.ShuipingShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 285, 7);
            mc.ZhijianNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 292, 7);
            mc.ZhijianMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 299, 7);
            // This is a 2-byte text integer, not a 7-byte float, which is why the next field
            // starts at 308 rather than 313.
            mc.GujieYaliJishu = ValueTools.GetStringInt32(encode, fileBytes, indexP + 306, 2);
            mc.WucexianKangyaQiangdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 308, 7);
            mc.CyrivexNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 315, 7);
            mc.CyrivexMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 322, 7);
            mc.CyrivexNianjuli1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 329, 7);
            mc.CyrivexMocajiao1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 336, 7);
            mc.XianqiGujieYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 343, 7);
            mc.YasuoZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 350, 7);
            mc.HuitanZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 357, 7);
            // This is a 30-byte text field inside the numeric run, so the floats resume at 364
            // plus 30, which is 394.
            mc.TuyangDingming = ValueTools.GetString(encode, fileBytes, indexP + 364, 30);
            mc.ZuidaJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 394, 7);
            mc.ZuixiaoJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 401, 7);
            mc.XiangduiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 408, 7);
            mc.TianranChoudu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 415, 7);
            mc.ShihuaShijian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 422, 7);
            mc.ShihuaBengjieliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 429, 7);
            mc.YouxiaoLijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 436, 7);
            mc.Pingjunlijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 443, 7);
            mc.BujunyunXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 450, 7);
            mc.QulvXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 457, 7);
            for (int i = 0; i < mc.GujieYali.Length; i++)
            {
                // Slot i starts at 464 + 7i. The next block starts at 618, which leaves 154 bytes,
                // room for 22 seven-byte slots.
                mc.GujieYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 464 + (i * 7), 7);
            }
            for (int i = 0; i < mc.GujieKongxibi.Length; i++)
            {
                mc.GujieKongxibi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 618 + (i * 7), 7);
            }
            for (int i = 0; i < mc.GujieDanweiChenjiangliang.Length; i++)
            {
                // This block takes the same 154-byte span as the two blocks before it, ending at
                // 926.
                mc.GujieDanweiChenjiangliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 772 + (i * 7), 7);
            }
            mc.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 926, 7);
            mc.Kongxibi20 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 933, 7);
            for (int i = 0; i < mc.Kongxibi100.Length; i++)
            {
                // This block runs from 940 up to the scalar at 1094, another 154-byte span of
                // 7-byte slots.
                mc.Kongxibi100[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 940 + (i * 7), 7);
            }
            mc.DanweiChenjiangliang2 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1094, 7);
            for (int i = 0; i < mc.GujieShuipingYali.Length; i++)
            {
                // These are binary 16-bit integers, not text, so the Encoding is not used. The
                // span from 1101 to 1139 holds 19 two-byte values.
                mc.GujieShuipingYali[i] = ValueTools.GetInt16(fileBytes, indexP + 1101 + (i * 2));
            }
            for (int i = 0; i < mc.HCV.Length; i++)
            {
                // These are binary 4-byte floats. The span from 1139 to 1211 gives 72 bytes, room
                // for 18 values, before the text fields start.
                mc.HCV[i] = ValueTools.GetFloat(fileBytes, indexP + 1139 + (i * 4));
            }

            // The text fields that follow have mixed widths (6, 30, 30 and 20 bytes), each
            // starting where the last ends.
            mc.DizhizuBianhao = ValueTools.GetString(encode, fileBytes, indexP + 1211, 6);
            mc.QuyangDidianLicheng = ValueTools.GetString(encode, fileBytes, indexP + 1217, 30);
            mc.GongdiTuyangMiaoshu = ValueTools.GetString(encode, fileBytes, indexP + 1247, 30);
            mc.TuyangDingming2 = ValueTools.GetString(encode, fileBytes, indexP + 1277, 20);
            // These three numeric fields are 6 bytes wide, not 7, so 1297 plus 6 gives 1303, and
            // so on up to 1315.
            mc.DaibiaoShendu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1297, 6);
            mc.DaibiaoGaodu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1303, 6);
            mc.KongkouBiaogao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1309, 6);
            mc.ShiyangZhuangtai = ValueTools.GetString(encode, fileBytes, indexP + 1315, 6);
            mc.YasuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1321, 7);
            mc.YasuoMoliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1328, 7);
            for (int i = 0; i < mc.ChuizhiGujieXishu.Length; i++)
            {
                // The span from 1335 to 1489 holds 22 seven-byte slots, matching the earlier
                // 154-byte blocks.
                mc.ChuizhiGujieXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1335 + (i * 7), 7);
            }
            for (int i = 0; i < mc.ShixianXishu.Length; i++)
            {
                // The span from 1489 to 1566 gives 77 bytes, room for 11 seven-byte slots.
                mc.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1489 + (i * 7), 7);
            }
            mc.RonglvBianxingXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1566, 7);
            mc.ShixianQishiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1573, 7);
            mc.ZizhongShixianXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1580, 7);
            mc.ZhouweiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1587, 7);
            mc.KongYaXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1594, 7);
            mc.XiaosanXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1601, 7);
            mc.Jishifangfa = ValueTools.GetString(encode, fileBytes, indexP + 1608, 20);
            mc.ZuidaGanmidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1628, 7);
            mc.ZuiyouHanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1635, 7);
            mc.WucexianYuanzhuangFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1642, 7);
            mc.WucexianChongsuFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1649, 7);
            mc.WucexianLingmindu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1656, 7);
            mc.TianranPodujiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1663, 7);
            mc.TianranPodujiaoShuixia = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1670, 7);
            // This is a 7-byte text field read as a string, unlike the 7-byte numbers around it.
            mc.CyrivexShiyanFangfa = ValueTools.GetString(encode, fileBytes, indexP + 1677, 7);
            // One raw byte is stored without any decoding, and the array after it starts at the
            // very next byte, 1685.
            mc.ZhijianShiyanFangfa = fileBytes[indexP + 1684];
            for (int i = 0; i < mc.ZhijianChuiya.Length; i++)
            {
                // The span from 1685 to 1713 gives 28 bytes, room for 4 seven-byte slots.
                mc.ZhijianChuiya[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1685 + (i * 7), 7);
            }
            mc.ZiyouPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1713, 7);
            // This field is 6 bytes wide, so the array after it starts at 1726, not 1727.
            mc.YouzaiPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1720, 6);
            for (int i = 0; i < mc.WuzaiPengzhanglv.Length; i++)
            {
                // The span from 1726 to 1776 gives 50 bytes, which fits at most 7 seven-byte
                // slots.
                mc.WuzaiPengzhanglv[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1726 + (i * 7), 7);
            }
            mc.ZiyouPengzhangli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1776, 7);
            mc.ShousuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1783, 7);
            mc.Tisuolv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1790, 7);
            mc.Suoxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1797, 7);
            mc.YoujizhiHanliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1804, 7);
            mc.Chengzaibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1811, 7);
            mc.LixinHanshuiDangliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1818, 7);
            mc.TudeFenleiFuhao = ValueTools.GetString(encode, fileBytes, indexP + 1825, 15);
            mc.TudeYanse = ValueTools.GetString(encode, fileBytes, indexP + 1840, 30);
            mc.Beizhu = ValueTools.GetString(encode, fileBytes, indexP + 1870, 16);
            // This is an 11-byte text field. K0 follows at 1886 plus 11, which is 1897.
            mc.Shuoming = ValueTools.GetString(encode, fileBytes, indexP + 1886, 11);
            mc.K0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1897, 5);
            // This is a single raw byte taken directly from the list, between two text-number
            // fields.
            mc.HuangtuTezheng = fileBytes[indexP + 1902];
            mc.Kongxidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1903, 7);
            for (int i = 0; i < mc.ZhijianFengzhi.Length; i++)
            {
                // The slots here are 4-byte text numbers, so 1910 + 4i for 4 slots reaches 1926,
                // where D70 begins.
                mc.ZhijianFengzhi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1910 + (i * 4), 4);
            }
            mc.D70 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1926, 7);
            mc.Mv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1933, 7);
            // These two fields are 10 bytes wide, the widest numeric text in the record.
            mc.YasuoXishu_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1940, 10);
            mc.YasuoMoliang_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1950, 10);
            mc.SHZCL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1960, 5);
            mc.SHNZL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1965, 5);
            mc.D60 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1970, 7);
            mc.ZCK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1977, 5);
            mc.ZOK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1982, 5);
            mc.ZCGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1987, 5);
            mc.ZOGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1992, 5);
            // This is a raw byte flag, followed by a 3-byte text field at 1998.
            mc.YasuoQuxian = fileBytes[indexP + 1997];
            mc.SCBGJS = ValueTools.GetString(encode, fileBytes, indexP + 1998, 3);
            // GetRange copies 2 bytes into a new array, so later changes to fileBytes do not reach
            // SS.
            mc.SS = fileBytes.GetRange(indexP + 2001, 2).ToArray();
            // This is another raw byte. The eight 5-byte text floats that follow run from 2004 to
            // 2044.
            mc.Flag = fileBytes[indexP + 2003];
            mc.CyrivexNianjuliUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2004, 5);
            mc.CyrivexMocajiaoUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2009, 5);
            mc.CyrivexNianjuliCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2014, 5);
            mc.CyrivexMocajiaoCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2019, 5);
            mc.CyrivexNianjuliCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2024, 5);
            mc.CyrivexMocajiaoCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2029, 5);
            mc.CyrivexNianjuliCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2034, 5);
            mc.CyrivexMocajiaoCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2039, 5);
            for (int i = 0; i < mc.CyrivexBadaCanshu.Length; i++)
            {
                // The slots here are 6-byte text numbers, and the span from 2044 to 2080 fits 6 of
                // them.
                mc.CyrivexBadaCanshu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2044 + (i * 6), 6);
            }
            mc.YasuoMoliang12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2080, 7);
            mc.YasuoXishu12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2087, 7);
            // These are two adjacent raw bytes, copied as they are.
            mc.CES = fileBytes[indexP + 2094];
            mc.CAV = fileBytes[indexP + 2095];
            for (int i = 0; i < mc.BXLH.Length; i++)
            {
                // These are binary 4-byte floats. The span from 2096 to 2140 fits 11 of them.
                mc.BXLH[i] = ValueTools.GetFloat(fileBytes, indexP + 2096 + (i * 4));
            }
            for (int i = 0; i < mc.FUJIA.Length; i++)
            {
                // Each entry is 10 bytes of decoded text. The span from 2140 to 2200 fits 6
                // entries.
                mc.FUJIA[i] = ValueTools.GetString(encode, fileBytes, indexP + 2140 + (i * 10), 10);
            }
            // This is a raw byte between the text block and the binary float block.
            mc.YLJS2 = fileBytes[indexP + 2200];
            for (int i = 0; i < mc.HCCV.Length; i++)
            {
                // These are binary 4-byte floats from 2201. The span up to 2285 gives 84 bytes,
                // room for 21 values.
                mc.HCCV[i] = ValueTools.GetFloat(fileBytes, indexP + 2201 + (i * 4));
            }
            mc.ZC0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2285, 5);
            // This is the last field, and it ends at 2290 plus 4, so the record spans 2294 bytes
            // from indexP. The direct indexer and GetRange reads throw if fileBytes holds fewer
            // than indexP plus their offset.
            mc.ZK0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2290, 4);

            // A new model is returned on each call, and fileBytes is only read, never changed.
            return mc;
        }
    }
}
