/*
 * Reads fixed-offset binary test files into model objects, for four record kinds. Each
 * Get*_Gongcheng method reads the file header from offset 0. Each Get*_Tuyang method reads one
 * record starting at the caller's indexP and stamps it with the caller's shunxuIndex, so the
 * caller must step indexP from record to record. Fields are either fixed-width text, decoded
 * through ValueTools with the given encoding, or raw Int16, Double and byte values. A Fanfujian
 * record is built from several GetFanfujian_Txt_TuyangItem sub-records, then summarised.
 */
using ExcelPrinter.Model.Fanfujian;
using ExcelPrinter.Model.Jichuangxishu;
using ExcelPrinter.Model.Wucexian;
using ExcelPrinter.Model.Zhijian;
using ExcelPrinter.Tools;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        #region wucexian_txt
        /// <summary>
        /// Every array is a run of 6-character text numbers. The six large blocks start 306 bytes
        /// apart (30, 336, 642, 948, 1254, 1560), which leaves room for 51 values each. Byte 29,
        /// between the second string and the first block, is not read.
        /// </summary>
        public static Wucexian_Txt_Tuyang GetWucexian_Txt_Tuyang_v2(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            var tuyang = new Wucexian_Txt_Tuyang(0x02) { ShunxuIndex = shunxuIndex };
            tuyang.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP, 15);
            tuyang.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 15, 14);
            for (int i = 0; i < tuyang.Jianyinglis_Yuanzhuang.Length; i++)
            {
                tuyang.Jianyinglis_Yuanzhuang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 30 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.Jianyinglis_Raodong.Length; i++)
            {
                tuyang.Jianyinglis_Raodong[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 336 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.Yingbians_Yuanzhuang.Length; i++)
            {
                tuyang.Yingbians_Yuanzhuang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 642 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.Yingbians_Raodong.Length; i++)
            {
                tuyang.Yingbians_Raodong[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 948 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.GanghuanBianxingliangs_Yuanzhuang.Length; i++)
            {
                tuyang.GanghuanBianxingliangs_Yuanzhuang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1254 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.GanghuanBianxingliangs_Raodong.Length; i++)
            {
                tuyang.GanghuanBianxingliangs_Raodong[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1560 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.Gaodus.Length; i++)
            {
                tuyang.Gaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1866 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.Mianjis.Length; i++)
            {
                tuyang.Mianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1878 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.Lingmindus.Length; i++)
            {
                tuyang.Lingmindus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1890 + i * 6, 6);
            }
            tuyang.Qu0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1894, 6);
            tuyang.Qu1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1900, 6);
            tuyang.Lingmindu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1906, 6);

            return tuyang;
        }
        #endregion

        #region zhijian_txt
        /// <summary>
        /// Header layout: a 4-character count at 0, a 15-character string at 4, three 10-character
        /// dates at 19, 29 and 39, and a 10-character string at 49. Bytes 59 to 64 are skipped, and
        /// two 7-character numbers sit at 65 and 72. GetFanfujian_Txt_Gongcheng reads the same
        /// layout.
        /// </summary>
        public static Zhijian_Txt_Gongcheng GetZhijian_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            return new Zhijian_Txt_Gongcheng()
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 4),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 4, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),
                Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),
                Wendu = ValueTools.GetStringFloat(encode, fileBytes, 65, 7),
                Shidu = ValueTools.GetStringFloat(encode, fileBytes, 72, 7)
            };
        }
        /// <summary>
        /// Unlike the text-based readers, this record is binary. Int16 values start at 15, 30 and
        /// 32, and an 8-byte Double at 34. The three one-dimensional blocks start 8 bytes apart at
        /// 42, 50 and 58, which leaves room for four Int16 values each.
        /// </summary>
        public static Zhijian_Txt_Tuyang GetZhijian_Txt_Tuyang_v1(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            var tuyang = new Zhijian_Txt_Tuyang() { ShunxuIndex = shunxuIndex };
            // The first byte is read as 0 to 255. Values below 50 get 256 added before dividing by
            // 1000, so the result runs from 0.050 to 0.305. For example, byte 200 gives 0.200, and
            // byte 20 gives 276 / 1000 = 0.276.
            tuyang.Buchang = (fileBytes[indexP] < 50 ? fileBytes[indexP] + 256 : fileBytes[indexP]) / 1000f;
            // The raw byte is cast straight to the enum, so a value with no named member is kept
            // as a bare number.
            tuyang.ShiyanFangfa = (SHIYANFANGFAENUM)fileBytes[indexP + 1];
            tuyang.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP + 2, 13);
            tuyang.Wendu = ValueTools.GetInt16(fileBytes, indexP + 15);
            tuyang.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 17, 13);
            tuyang.Shidu = ValueTools.GetInt16(fileBytes, indexP + 30);
            // Here the Int16 is divided by 10. The matching field in GetFanfujian_Txt_TuyangItem
            // keeps the raw Int16.
            tuyang.Nianjuli = ValueTools.GetInt16(fileBytes, indexP + 32) / 10f;
            tuyang.Mocajiao = ValueTools.GetDouble(fileBytes, indexP + 34);
            // Strengths are stored in tenths, as cohesion is. For example, 125 gives 12.5.
            for (int i = 0; i < tuyang.Qiangdus.Length; i++)
            {
                tuyang.Qiangdus[i] = ValueTools.GetInt16(fileBytes, indexP + 42 + i * 2) / 10f;
            }
            for (int i = 0; i < tuyang.GanghuanXishus.Length; i++)
            {
                tuyang.GanghuanXishus[i] = ValueTools.GetInt16(fileBytes, indexP + 50 + i * 2);
            }
            for (int i = 0; i < tuyang.ChuizhiYalis.Length; i++)
            {
                tuyang.ChuizhiYalis[i] = ValueTools.GetInt16(fileBytes, indexP + 58 + i * 2);
            }
            // Each row of the two 2D blocks spans 120 bytes. Jianyinglis takes the first 60 bytes
            // of a row, from 126, and Weiyis takes the next 60, from 186. So row 1, column 0 is at
            // 246 for Jianyinglis and at 306 for Weiyis.
            for (int i = 0; i < tuyang.Jianyinglis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.Jianyinglis.GetLength(1); j++)
                {
                    tuyang.Jianyinglis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 126 + i * 120 + j * 2);
                }
            }
            for (int i = 0; i < tuyang.Weiyis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.Weiyis.GetLength(1); j++)
                {
                    tuyang.Weiyis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 186 + i * 120 + j * 2);
                }
            }
            // This loop must run after Buchang and Weiyis are filled. It uses the same row and
            // column indexes as Weiyis, so it assumes JianqieWeiyis is no larger than Weiyis.
            for (int i = 0; i < tuyang.JianqieWeiyis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.JianqieWeiyis.GetLength(1); j++)
                {
                    // The value is the step times the 1-based column count, minus the stored
                    // value. For example, with Buchang 0.276, j = 2 and Weiyis 0.5: 0.276 × 3 −
                    // 0.5 = 0.328.
                    tuyang.JianqieWeiyis[i, j] = tuyang.Buchang * (j + 1) - tuyang.Weiyis[i, j];
                }
            }
            return tuyang;
        }
        #endregion

        #region fanfujian_txt
        /// <summary>
        /// Same header offsets and widths as GetZhijian_Txt_Gongcheng.
        /// </summary>
        public static Fanfujian_Txt_Gongcheng GetFanfujian_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            return new Fanfujian_Txt_Gongcheng()
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 4),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 4, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),
                Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),
                Wendu = ValueTools.GetStringFloat(encode, fileBytes, 65, 7),
                Shidu = ValueTools.GetStringFloat(encode, fileBytes, 72, 7)
            };
        }
        /// <summary>
        /// Reads the item sub-records back to back at a stride of 607 bytes, so item i starts at
        /// indexP + 607 × i. It then derives summary fields from item 0 and from the last item that
        /// has any positive Qiangdus value.
        /// </summary>
        public static Fanfujian_Txt_Tuyang GetFanfujian_Txt_Tuyang(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            var tuyang = new Fanfujian_Txt_Tuyang(0x01) { ShunxuIndex = shunxuIndex };
            for (int i = 0; i < tuyang.TuyangItems.Length; i++)
            {
                // The sub-records must be read before any summary below, because each summary
                // indexes into TuyangItems.
                tuyang.TuyangItems[i] = GetFanfujian_Txt_TuyangItem(encode, fileBytes, indexP + i * 607);
            }
            // Yalis and Fengzhis always come from item 0, whatever the later items hold.
            tuyang.Yalis = tuyang.TuyangItems[0].ChuizhiYalis.Select((s) => Convert.ToSingle(s)).ToArray();
            tuyang.Fengzhis = tuyang.TuyangItems[0].Qiangdus.Select((s) => Convert.ToSingle(s)).ToArray();
            // Finds the last item, in array order, with at least one Qiangdus value above zero.
            // FindLastIndex returns −1 when no item qualifies.
            var index = tuyang.TuyangItems.ToList().FindLastIndex((s) => s.Qiangdus.Count((d) => d > 0) > 0);
            // Canzhis is only replaced when that item is not item 0. If index is 0 or −1, Canzhis
            // keeps whatever the constructor set.
            if(index > 0)
            {
                tuyang.Canzhis = tuyang.TuyangItems[index].Qiangdus.Select((s) => Convert.ToSingle(s)).ToArray(); ;
            }
            tuyang.Nianjuli_Fengzhi = tuyang.TuyangItems[0].Nianjuli;
            tuyang.Mocajiao_Fengzhi = tuyang.TuyangItems[0].Mocajiao;
            // This test is >= 0 rather than > 0. So when item 0 is the only qualifying item, the
            // Canzhi values are copied from item 0 and match the Fengzhi values. When no item
            // qualifies, both Canzhi fields keep their defaults.
            if (index >= 0)
            {
                tuyang.Nianjuli_Canzhi = tuyang.TuyangItems[index].Nianjuli;
                tuyang.Mocajiao_Canzhi = tuyang.TuyangItems[index].Mocajiao;
            }
            // This counts the items up to and including the last qualifying one. For example, if
            // items 0 to 3 exist and item 2 is the last with a positive value, index is 2 and
            // JianqieCishu is 3. If none qualify, it is 0.
            tuyang.JianqieCishu = index + 1;
            return tuyang;
        }
        /// <summary>
        /// The layout matches GetZhijian_Txt_Tuyang_v1, with three differences. Byte 1 is not read.
        /// Nianjuli is not divided by 10. Qiangdus are stored as raw Int16 values, not tenths.
        /// </summary>
        public static Fanfujian_Txt_TuyangItem GetFanfujian_Txt_TuyangItem(Encoding encode, List<byte> fileBytes, int indexP)
        {
            var tuyang = new Fanfujian_Txt_TuyangItem();
            // Same byte mapping as in GetZhijian_Txt_Tuyang_v1. Bytes below 50 get 256 added, then
            // the result is divided by 1000.
            tuyang.Buchang = (fileBytes[indexP] < 50 ? fileBytes[indexP] + 256 : fileBytes[indexP]) / 1000f;
            tuyang.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP + 2, 13);
            tuyang.Wendu = ValueTools.GetInt16(fileBytes, indexP + 15);
            tuyang.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 17, 13);
            tuyang.Shidu = ValueTools.GetInt16(fileBytes, indexP + 30);
            tuyang.Nianjuli = ValueTools.GetInt16(fileBytes, indexP + 32);
            tuyang.Mocajiao = ValueTools.GetDouble(fileBytes, indexP + 34);
            for (int i = 0; i < tuyang.Qiangdus.Length; i++)
            {
                tuyang.Qiangdus[i] = ValueTools.GetInt16(fileBytes, indexP + 42 + i * 2);
            }
            for (int i = 0; i < tuyang.GanghuanXishus.Length; i++)
            {
                tuyang.GanghuanXishus[i] = ValueTools.GetInt16(fileBytes, indexP + 50 + i * 2);
            }
            for (int i = 0; i < tuyang.ChuizhiYalis.Length; i++)
            {
                tuyang.ChuizhiYalis[i] = ValueTools.GetInt16(fileBytes, indexP + 58 + i * 2);
            }
            for (int i = 0; i < tuyang.Jianyinglis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.Jianyinglis.GetLength(1); j++)
                {
                    tuyang.Jianyinglis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 126 + i * 120 + j * 2);
                }
            }
            for (int i = 0; i < tuyang.Weiyis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.Weiyis.GetLength(1); j++)
                {
                    tuyang.Weiyis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 186 + i * 120 + j * 2);
                }
            }
            for (int i = 0; i < tuyang.JianqieWeiyis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.JianqieWeiyis.GetLength(1); j++)
                {
                    // Same formula as in GetZhijian_Txt_Tuyang_v1. It relies on Weiyis already
                    // being filled above.
                    tuyang.JianqieWeiyis[i, j] = tuyang.Buchang * (j + 1) - tuyang.Weiyis[i, j];
                }
            }
            return tuyang;
        }
        #endregion

        #region jichuangxishu_txt
        /// <summary>
        /// The count here is 5 characters wide, not 4, so every later field sits one byte further
        /// on than in the other two headers.
        /// </summary>
        public static Jichuangxishu_Txt_Gongcheng GetJichuangxishu_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            // Version is set to 2 when the 10 characters at 50 contain "V1.0", and to 1 otherwise,
            // including when the text is blank.
            return new Jichuangxishu_Txt_Gongcheng()
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 5),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 5, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 20, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 30, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 40, 10),
                Version = ValueTools.GetString(encode, fileBytes, 50, 10).Contains("V1.0") ? 2 : 1,
            };
        }
        /// <summary>
        /// Two 15-character strings sit at 0 and 15, and bytes 30 and 31 are skipped. Single-byte
        /// values start at 32, then a date at 37, which leaves room for five bytes. The nine text
        /// blocks of 6-character numbers run from 47 to 287, each 30 bytes apart, so each holds up
        /// to five values.
        /// </summary>
        public static Jichuangxishu_Txt_Tuyang GetJichuangxishu_Txt_Tuyang_v1(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            var tuyang = new Jichuangxishu_Txt_Tuyang(0x01) { ShunxuIndex = shunxuIndex };
            tuyang.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP, 15);
            tuyang.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 15, 15);
            for (int i = 0; i < tuyang.KongzhiBizhi.Length; i++)
            {
                // Each raw byte becomes tenths. For example, byte 15 gives 1.5.
                tuyang.KongzhiBizhi[i] = fileBytes[indexP + 32 + i] / 10f;
            }
            tuyang.ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, indexP + 37, 10);
            for (int i = 0; i < tuyang.Weiyas.Length; i++)
            {
                tuyang.Weiyas[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 47 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.QishiGaodus.Length; i++)
            {
                tuyang.QishiGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 77 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.GuhouGaodus.Length; i++)
            {
                tuyang.GuhouGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 107 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.QishiMianjis.Length; i++)
            {
                tuyang.QishiMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 137 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.GuhouMianjis.Length; i++)
            {
                tuyang.GuhouMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 167 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.Paishuiliangs.Length; i++)
            {
                tuyang.Paishuiliangs[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 197 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.JianqieSulvs.Length; i++)
            {
                tuyang.JianqieSulvs[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 227 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.QishiKongyas.Length; i++)
            {
                tuyang.QishiKongyas[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 257 + i * 6, 6);
            }
            for (int i = 0; i < tuyang.GuhouKongyas.Length; i++)
            {
                tuyang.GuhouKongyas[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 287 + i * 6, 6);
            }
            // The 2D blocks are stored column by column. The element [i, j] is at base + (j × rows
            // + i) × 2. For example, with 5 rows, [1, 2] sits at base + 22. The blocks start 1010
            // bytes apart, from 317 to 6377, which leaves room for 505 Int16 values each.
            for (int i = 0; i < tuyang.K0Weiyas.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.K0Weiyas.GetLength(1); j++)
                {
                    tuyang.K0Weiyas[i, j] = ValueTools.GetInt16(fileBytes, indexP + 317 + j * tuyang.K0Weiyas.GetLength(0) * 2 + i * 2) / 10f;
                }
            }
            for (int i = 0; i < tuyang.K0Zhuyinglis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.K0Zhuyinglis.GetLength(1); j++)
                {
                    tuyang.K0Zhuyinglis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 1327 + j * tuyang.K0Zhuyinglis.GetLength(0) * 2 + i * 2) / 10f;
                }
            }
            for (int i = 0; i < tuyang.GujieKongyas.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.GujieKongyas.GetLength(1); j++)
                {
                    tuyang.GujieKongyas[i, j] = ValueTools.GetInt16(fileBytes, indexP + 2337 + j * tuyang.GujieKongyas.GetLength(0) * 2 + i * 2) / 10f;
                }
            }
            for (int i = 0; i < tuyang.GujiePaishuis.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.GujiePaishuis.GetLength(1); j++)
                {
                    // Unlike the other 2D blocks, which use tenths, this one is scaled by 100.
                    tuyang.GujiePaishuis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 3347 + j * tuyang.GujiePaishuis.GetLength(0) * 2 + i * 2) / 100f;
                }
            }
            for (int i = 0; i < tuyang.JianqieWeiyaZengliangs.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.JianqieWeiyaZengliangs.GetLength(1); j++)
                {
                    tuyang.JianqieWeiyaZengliangs[i, j] = ValueTools.GetInt16(fileBytes, indexP + 4357 + j * tuyang.JianqieWeiyaZengliangs.GetLength(0) * 2 + i * 2) / 10f;
                }
            }
            for (int i = 0; i < tuyang.JianqieZhuyingliZengliangs.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.JianqieZhuyingliZengliangs.GetLength(1); j++)
                {
                    tuyang.JianqieZhuyingliZengliangs[i, j] = ValueTools.GetInt16(fileBytes, indexP + 5367 + j * tuyang.JianqieZhuyingliZengliangs.GetLength(0) * 2 + i * 2) / 10f;
                }
            }
            for (int i = 0; i < tuyang.JianqieKongyas.GetLength(0); i++)
            {
                for (int j = 0; j < tuyang.JianqieKongyas.GetLength(1); j++)
                {
                    tuyang.JianqieKongyas[i, j] = ValueTools.GetInt16(fileBytes, indexP + 6377 + j * tuyang.JianqieKongyas.GetLength(0) * 2 + i * 2) / 10f;
                }
            }
            // These are Int16 values in hundredths from 7387, then 8-byte Doubles from 7397 and
            // 7437. The starts are 10 and 40 bytes apart, which leaves room for five values per
            // array.
            for (int i = 0; i < tuyang.Yingbians.Length; i++)
            {
                tuyang.Yingbians[i] = ValueTools.GetInt16(fileBytes, indexP + 7387 + i * 2) / 100f;
            }
            for (int i = 0; i < tuyang.Xielvs.Length; i++)
            {
                tuyang.Xielvs[i] = ValueTools.GetDouble(fileBytes, indexP + 7397 + i * 8);
            }
            for (int i = 0; i < tuyang.Jiejus.Length; i++)
            {
                tuyang.Jiejus[i] = ValueTools.GetDouble(fileBytes, indexP + 7437 + i * 8);
            }
            for (int i = 0; i < tuyang.IsShuipings.Length; i++)
            {
                // Any non-zero byte becomes true, and only 0 gives false.
                tuyang.IsShuipings[i] = fileBytes[indexP + 7477 + i] > 0;
            }
            return tuyang;
        }
        #endregion
    }
}
