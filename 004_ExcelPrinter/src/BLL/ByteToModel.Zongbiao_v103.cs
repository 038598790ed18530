/*
 * Decodes one fixed-layout record from a byte list into a Zongbiao_Dat_Tuyang model built for
 * layout 103. Every field sits at a constant offset from indexP with a constant width, so the
 * offsets below form the record's map. Most numbers and strings are text in the given Encoding and
 * are read through ValueTools, while a few fields are binary Int16 or float values, single raw
 * bytes, or a raw byte copy. Array fields are filled by loops that take their length from the
 * model's own arrays and step by the field width. The method is static, keeps no state between
 * calls, and only reads fileBytes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ExcelPrinter.Tools;
using ExcelPrinter.Model.Zongbiao;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        /// <summary>
        /// indexP must point at the first byte of a record, and every read adds a fixed offset to
        /// it. The last field ends at indexP + 3513, so fileBytes needs at least that many bytes
        /// from indexP. shunxuIndex is not read from the bytes; it is copied onto the model
        /// unchanged.
        /// </summary>
        public static Zongbiao_Dat_Tuyang GetZongbiao_Dat_Tuyang_v103(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            // The model is built with 103 before any field is read, so the array fields used by
            // the loops below already exist with their lengths set by the model.
            Zongbiao_Dat_Tuyang model = new Zongbiao_Dat_Tuyang(103)
            {
                ShunxuIndex = shunxuIndex
            };

            // The first four bytes hold a number as text, decoded with the caller's Encoding. The
            // next three string fields are each 50 bytes wide, so they end at offset 154.
            model.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP + 0, 4);
            model.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 4, 50);
            model.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 54, 50);
            model.Tanjinghao = ValueTools.GetString(encode, fileBytes, indexP + 104, 50);
            model.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 154, 20);
            for (int i = 0; i < model.KefenLijingBaifenHanliang.Length; i++)
            {
                // Entries are 5 bytes apart starting at 174. For example, i = 2 reads offset 184
                // to 188. The span up to the next block at 279 holds 105 bytes, room for 21 such
                // entries.
                model.KefenLijingBaifenHanliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 174 + i * 5, 5);
            }
            for (int i = 0; i < model.KefenLijingBaifenshuGuding.Length; i++)
            {
                // This block also uses 5-byte entries, starting at 279. The 35 bytes before
                // Hanshuilv at 314 hold 7 entries.
                model.KefenLijingBaifenshuGuding[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 279 + i * 5, 5);
            }
            // Hanshuilv is 5 bytes wide. From Midu on, the scalar float fields are 7 bytes wide,
            // so each offset is the previous one plus 7 (319, 326, 333 and so on).
            model.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 314, 5);
            model.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 319, 7);
            model.ShiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 326, 7);
            
            model.GanMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 333, 7);
            model.ShiZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 340, 7);
            model.GanZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 347, 7);
            model.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 354, 7);
            model.Baohedu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 361, 7);
            model.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 368, 7);
            model.Yexian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 375, 7);
            model.Suxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 382, 7);
            model.SuxingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 389, 7);
            model.YexingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 396, 7);
            model.ChuizhiShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 403, 7);
            model.ShuipingShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 410, 7);
            model.ZhijianNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 417, 7);
            model.ZhijianMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 424, 7);
            // This field breaks the 7-byte pattern. It is a 2-byte text integer at 431, so the
            // next field starts at 433.
            model.GujieYaliJishu = ValueTools.GetStringInt32(encode, fileBytes, indexP + 431, 2);
            model.WucexianKangyaQiangdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 433, 7);
            model.CyrivexNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 440, 7);
            model.CyrivexMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 447, 7);
            model.CyrivexNianjuli1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 454, 7);
            model.CyrivexMocajiao1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 461, 7);
            model.XianqiGujieYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 468, 7);
            model.YasuoZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 475, 7);
            model.HuitanZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 482, 7);
            // A 30-byte text name sits between the 7-byte numbers and moves the next offset from
            // 489 to 519.
            model.TuyangDingming = ValueTools.GetString(encode, fileBytes, indexP + 489, 30);
            model.ZuidaJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 519, 7);
            model.ZuixiaoJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 526, 7);
            model.XiangduiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 533, 7);
            model.TianranChoudu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 540, 7);
            model.ShihuaShijian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 547, 7);
            model.ShihuaBengjieliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 554, 7);
            model.YouxiaoLijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 561, 7);
            model.Pingjunlijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 568, 7);
            model.BujunyunXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 575, 7);
            model.QulvXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 582, 7);
            for (int i = 0; i < model.GujieYali.Length; i++)
            {
                // GujieYali, GujieKongxibi and GujieDanweiChenjiangliang each start 154 bytes
                // apart (589, 743, 897). Each block is 7 bytes per entry, which gives 22 entries
                // per block.
                model.GujieYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 589 + i * 7, 7);
            }
            for (int i = 0; i < model.GujieKongxibi.Length; i++)
            {
                model.GujieKongxibi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 743 + i * 7, 7);
            }
            for (int i = 0; i < model.GujieDanweiChenjiangliang.Length; i++)
            {
                model.GujieDanweiChenjiangliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 897 + i * 7, 7);
            }
            model.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1051, 7);
            model.Kongxibi20 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1058, 7);
            for (int i = 0; i < model.Kongxibi100.Length; i++)
            {
                // Kongxibi100 starts at 1065 and runs to DanweiChenjiangliang2 at 1219. That is
                // 154 bytes, the same 22-entry, 7-byte layout as the blocks above.
                model.Kongxibi100[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1065 + i * 7, 7);
            }
            model.DanweiChenjiangliang2 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1219, 7);
            for (int i = 0; i < model.GujieShuipingYali.Length; i++)
            {
                // These values are binary 16-bit integers, not text, so no Encoding is passed.
                // Each one takes 2 bytes from 1226; i = 3 reads offset 1232. The 38 bytes up to
                // 1264 hold 19 values.
                model.GujieShuipingYali[i] = ValueTools.GetInt16(fileBytes, indexP + 1226 + i * 2);
            }
            for (int i = 0; i < model.HCV.Length; i++)
            {
                // These are binary 4-byte floats starting at 1264. For example, i = 5 reads offset
                // 1284. The 72 bytes before DizhizuBianhao at 1336 hold 18 values.
                model.HCV[i] = ValueTools.GetFloat(fileBytes, indexP + 1264 + i * 4);
            }
            // From here to 1440, the text fields have mixed widths of 6, 30 and 20 bytes. The
            // three depth and elevation numbers at 1422 to 1434 are 6 bytes wide, not 7.
            model.DizhizuBianhao = ValueTools.GetString(encode, fileBytes, indexP + 1336, 6);
            model.QuyangDidianLicheng = ValueTools.GetString(encode, fileBytes, indexP + 1342, 30);
            model.GongdiTuyangMiaoshu = ValueTools.GetString(encode, fileBytes, indexP + 1372, 30);
            model.TuyangDingming2 = ValueTools.GetString(encode, fileBytes, indexP + 1402, 20);
            model.DaibiaoShendu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1422, 6);
            model.DaibiaoGaodu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1428, 6);
            model.KongkouBiaogao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1434, 6);
            model.ShiyangZhuangtai = ValueTools.GetString(encode, fileBytes, indexP + 1440, 6);
            model.YasuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1446, 7);
            model.YasuoMoliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1453, 7);
            for (int i = 0; i < model.ChuizhiGujieXishu.Length; i++)
            {
                // ChuizhiGujieXishu starts at 1460 and uses 22 entries of 7 bytes, ending at 1614,
                // where ShixianXishu begins.
                model.ChuizhiGujieXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1460 + i * 7, 7);
            }
            for (int i = 0; i < 11; i++)
            {
                // The bound is the constant 11, not the array length, because only the first 11
                // ShixianXishu entries are stored here (1614 to 1690). The rest come from a second
                // block at 2403. The array must hold at least 11 elements, or this loop throws.
                model.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1614 + i * 7, 7);
            }
            model.RonglvBianxingXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1691, 7);
            model.ShixianQishiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1698, 7);
            model.ZizhongShixianXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1705, 7);
            model.ZhouweiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1712, 7);
            model.KongYaXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1719, 7);
            model.XiaosanXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1726, 7);
            // Jishifangfa is a 20-byte text field, so the numeric fields after it resume at 1753.
            model.Jishifangfa = ValueTools.GetString(encode, fileBytes, indexP + 1733, 20);
            model.ZuidaGanmidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1753, 7);
            model.ZuiyouHanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1760, 7);
            model.WucexianYuanzhuangFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1767, 7);
            model.WucexianChongsuFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1774, 7);
            model.WucexianLingmindu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1781, 7);

            model.TianranPodujiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1788, 7);
            model.TianranPodujiaoShuixia = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1795, 7);
            // This method field is 7 bytes of text. The byte right after it, at 1809, is stored
            // raw with no decoding.
            model.CyrivexShiyanFangfa = ValueTools.GetString(encode, fileBytes, indexP + 1802, 7);
            model.ZhijianShiyanFangfa = fileBytes[indexP + 1809];
            for (int i = 0; i < model.ZhijianChuiya.Length; i++)
            {
                // ZhijianChuiya has 4 entries of 7 bytes, from 1810 up to ZiyouPengzhanglv at
                // 1838.
                model.ZhijianChuiya[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1810 + i * 7, 7);
            }
            model.ZiyouPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1838, 7);
            // This field is 6 bytes wide, unlike its 7-byte neighbours. Because of that, the
            // WuzaiPengzhanglv block starts at 1851 instead of 1852.
            model.YouzaiPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1845, 6);
            for (int i = 0; i < model.WuzaiPengzhanglv.Length; i++)
            {
                // Entries are 7 bytes apart from 1851, and ZiyouPengzhangli follows at 1901. For
                // example, i = 6 reads offset 1893 to 1899.
                model.WuzaiPengzhanglv[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1851 + i * 7, 7);
            }
            model.ZiyouPengzhangli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1901, 7);
            model.ShousuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1908, 7);
            model.Tisuolv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1915, 7);
            model.Suoxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1922, 7);
            model.YoujizhiHanliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1929, 7);
            model.Chengzaibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1936, 7);
            model.LixinHanshuiDangliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1943, 7);

            // These three text fields are 15, 30 and 11 bytes wide, covering 1950 to 2005. After
            // them comes the 5-byte K0 and a raw byte at 2011.
            model.TudeFenleiFuhao = ValueTools.GetString(encode, fileBytes, indexP + 1950, 15);
            model.TudeYanse = ValueTools.GetString(encode, fileBytes, indexP + 1965, 30);
            model.Shuoming = ValueTools.GetString(encode, fileBytes, indexP + 1995, 11);
            model.K0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2006, 5);
            model.HuangtuTezheng = fileBytes[indexP + 2011];
            model.Kongxidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2012, 7);
            for (int i = 0; i < model.ZhijianFengzhi.Length; i++)
            {
                // ZhijianFengzhi entries are 4 bytes wide, starting at 2019. The 16 bytes up to
                // D70 at 2035 hold 4 entries.
                model.ZhijianFengzhi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2019 + i * 4, 4);
            }
            model.D70 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2035, 7);
            model.Mv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2042, 7);
            // These two fields are 10 bytes wide. The short codes that follow are 5 bytes each,
            // except D60, which is 7 bytes wide.
            model.YasuoXishu_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2049, 10);
            model.YasuoMoliang_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2059, 10);
            model.SHZCL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2069, 5);
            model.SHNZL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2074, 5);
            model.D60 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2079, 7);
            model.ZCK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2086, 5);
            model.ZOK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2091, 5);
            model.ZCGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2096, 5);
            model.ZOGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2101, 5);
            // The bytes at 2106, 2112, 2203, 2204 and 2309 are copied as single raw byte values,
            // with no text or binary decoding.
            model.YasuoQuxian = fileBytes[indexP + 2106];
            model.SCBGJS = ValueTools.GetString(encode, fileBytes, indexP + 2107, 3);
            // The two bytes at 2110 and 2111 are copied into a new array through GetRange and
            // ToArray. Later changes to fileBytes do not affect SS.
            model.SS = fileBytes.GetRange(indexP + 2110, 2).ToArray();
            model.Flag = fileBytes[indexP + 2112];
            // Eight 5-byte text floats follow, at 2113 to 2148. They are paired by the UU, CU, CD
            // and CU_ suffixes, one pair per group.
            model.CyrivexNianjuliUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2113, 5);
            model.CyrivexMocajiaoUU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2118, 5);
            model.CyrivexNianjuliCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2123, 5);
            model.CyrivexMocajiaoCU = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2128, 5);
            model.CyrivexNianjuliCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2133, 5);
            model.CyrivexMocajiaoCD = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2138, 5);
            model.CyrivexNianjuliCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2143, 5);
            model.CyrivexMocajiaoCU_ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2148, 5);
            for (int i = 0; i < model.CyrivexBadaCanshu.Length; i++)
            {
                // CyrivexBadaCanshu entries are 6 bytes apart, from 2153 up to 2189, which gives 6
                // entries.
                model.CyrivexBadaCanshu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2153 + i * 6, 6);
            }
            model.YasuoMoliang12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2189, 7);
            model.YasuoXishu12 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2196, 7);
            model.CES = fileBytes[indexP + 2203];
            model.CAV = fileBytes[indexP + 2204];
            for (int i = 0; i < model.BXLH.Length; i++)
            {
                // BXLH holds binary 4-byte floats like HCV. The 44 bytes from 2205 to 2249 hold 11
                // values.
                model.BXLH[i] = ValueTools.GetFloat(fileBytes, indexP + 2205 + i * 4);
            }
            for (int i = 0; i < model.FUJIA.Length; i++)
            {
                // FUJIA entries are 10-byte text strings. The 60 bytes from 2249 to 2309 hold 6
                // strings.
                model.FUJIA[i] = ValueTools.GetString(encode, fileBytes, indexP + 2249 + i * 10, 10);
            }
            model.YLJS2 = fileBytes[indexP + 2309];
            for (int i = 0; i < model.HCCV.Length; i++)
            {
                // HCCV holds binary 4-byte floats from 2310 up to 2394, which gives 21 values.
                model.HCCV[i] = ValueTools.GetFloat(fileBytes, indexP + 2310 + i * 4);
            }
            // ZC0 is 5 bytes and ZK0 is 4 bytes, so the second ShixianXishu block starts at 2403.
            model.ZC0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2394, 5);
            model.ZK0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2399, 4);
            // This loop continues ShixianXishu from index 11, and (i - 11) restarts the offset at
            // the block start. So i = 11 reads 2403 and i = 12 reads 2410. The 147 bytes before
            // Beizhu at 2550 hold 21 entries, so the array can reach 32 elements.
            for (int i = 11; i < model.ShixianXishu.Length; i++)
            {
                model.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2403 + (i - 11) * 7, 7);
            }

            model.Beizhu = ValueTools.GetString(encode, fileBytes, indexP + 2550, 40);
            // ShangchuanCishu is a binary 16-bit integer at 2590 and takes 2 bytes. The
            // upload-name block that follows starts at 2592.
            model.ShangchuanCishu = ValueTools.GetInt16(fileBytes, indexP + 2590);
            for (int i = 0; i < model.Shangchuanren.Length; i++)
            {
                // Each name is 10 bytes of text. The 210 bytes from 2592 to 2802 hold 21 names.
                model.Shangchuanren[i] = ValueTools.GetString(encode, fileBytes, indexP + 2592 + i * 10, 10);
            }
            for (int i = 0; i < model.ShangchuanShijian.Length; i++)
            {
                // Each entry is 19 bytes of text. The 399 bytes from 2802 up to 3201 hold 21
                // entries, so i = 20 reads offset 3182 to 3200.
                model.ShangchuanShijian[i] = ValueTools.GetString(encode, fileBytes, indexP + 2802 + i * 19, 19);
            }

            for (int i = 0; i < model.PengzhangShiyanYali.Length; i++)
            {
                // PengzhangShiyanYali entries are 6 bytes apart. The 60 bytes from 3201 to 3261
                // hold 10 entries.
                model.PengzhangShiyanYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3201 + i * 6, 6);
            }
            model.RenyiYaliShixianXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3261, 7);

            model.YewaiDingming = ValueTools.GetString(encode, fileBytes, indexP + 3268, 30);
            // Two sets of four 7-byte limit values follow, at 3298 to 3319 and at 3326 to 3347.
            // The two sets use the same order.
            model.Yexian10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3298, 7);
            model.Suxian10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3305, 7);
            model.SuxingZhishu10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3312, 7);
            model.YexingZhishu10 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3319, 7);
            model.Yexian17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3326, 7);
            model.Suxian17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3333, 7);
            model.SuxingZhishu17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3340, 7);
            model.YexingZhishu17 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3347, 7);

            model.TuyangDingming3 = ValueTools.GetString(encode, fileBytes, indexP + 3354, 30);
            model.TuyangDingming4 = ValueTools.GetString(encode, fileBytes, indexP + 3384, 30);
            model.HTSXYALI = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3414, 7);
            model.D15 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3421, 7);
            model.D30 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3428, 7);

            // These four fields are 9 bytes wide, covering 3435 to 3470.
            model.HTXS = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3435, 9);
            model.HTML = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3444, 9);
            model.HTZS = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3453, 9);
            model.HTZYSML = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3462, 9);

            // These four fields are 8 bytes wide, covering 3471 to 3502.
            model.BHMJNJL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3471, 8);
            model.BHMJMCJ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3479, 8);
            model.BHFFJNJL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3487, 8);
            model.BHFFJMCJ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3495, 8);
            // YPBZ is 10 bytes wide at 3503 and is the last field read, so the record ends at
            // indexP + 3513.
            model.YPBZ = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3503, 10);


            // The model is fully filled and returned. It keeps no reference back to fileBytes; SS
            // is copied, and the other fields hold decoded or single-byte values.
            return model;
        }
    }


}
