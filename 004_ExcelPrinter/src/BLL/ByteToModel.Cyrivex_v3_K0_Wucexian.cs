/*
 * Reads fixed-layout records out of a loaded file's bytes and fills model objects, with one static
 * method per header or record version across the Cyrivex, Cyrivex K0, K0 and Wucexian models. Each
 * Gongcheng method reads a header at absolute offset 0. Each Tuyang method reads one record
 * starting at the caller's indexP and stores the caller's shunxuIndex unchanged, so the caller
 * decides where records begin and how they are numbered. Every field sits at a hard-coded byte
 * offset from that start, while loop counts come from array lengths set by the model objects, so
 * an array length and the next field's offset must change together. The methods keep no state
 * between calls, and the private GetK0_Txt_TuyangItem is shared by both K0 Tuyang versions.
 */
using System.Collections.Generic;
using System.Text;
using ExcelPrinter.Tools;
using ExcelPrinter.Model.Cyrivex;
using ExcelPrinter.Model.Wucexian;
using ExcelPrinter.Model.K0;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        public static Cyrivex_Txt_Tuyang GetCyrivex_Txt_Tuyang_v3(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            // Array lengths come from the model object built here, and every offset below assumes
            // those lengths, so a layout change needs both the model and these offsets updated.
            Cyrivex_Txt_Tuyang item = new Cyrivex_Txt_Tuyang(3)
            {
                ShunxuIndex = shunxuIndex
            };

            #region 初始有效数据
            // The three text fields sit back to back: 200 bytes at 0, 100 at 200 and 100 at 300,
            // filling bytes 0 to 399 of the record.
            item.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP, 200);
            item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 200, 100);
            item.Shiyanzhe = ValueTools.GetString(encode, fileBytes, indexP + 300, 100);
            // Only a byte equal to 1 gives true; 0 or any other value gives false.
            item.isUUTuizhou = fileBytes[indexP + 400] == 1;
            // The raw byte is cast straight to the enum, so a value the enum does not name still
            // casts without error and has to be handled wherever the enum is used.
            item.ShiyanFangfa = (Cyrivex_Txt_Tuyang.ShiyanFangfaEnum)fileBytes[indexP + 401];
            // This flag is true only when byte 402 equals 2, unlike the flag at 400, which tests
            // for 1.
            item.isDuojijian = fileBytes[indexP + 402] == 2;
            for (int i = 0; i < item.jianqieSulvs.Length; i++)
            {
                // Int16 values at a 2-byte stride from 405, with bytes 403 and 404 not read; the
                // next field starts at 417, so more than six entries would run into it.
                item.jianqieSulvs[i] = ValueTools.GetInt16(fileBytes, indexP + 405 + i * 2);
            }
            item.Mocajiao_Zhu = ValueTools.GetFloat(fileBytes, indexP + 417);
            item.Mocajiao_Youxiao = ValueTools.GetFloat(fileBytes, indexP + 423);
            for (int i = 0; i < item.Weiyas.Length; i++)
            {
                // Each of the five blocks starting at 427, 457, 487, 517 and 547 is 30 bytes long,
                // room for five 6-byte text slots, so a longer array would read into the next
                // block; for i = 2 this loop reads bytes 439 to 444.
                item.Weiyas[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 427 + i * 6, 6);
            }
            for (int i = 0; i < item.QishiGaodus.Length; i++)
            {
                item.QishiGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 457 + i * 6, 6);
            }
            for (int i = 0; i < item.GuhouGaodus.Length; i++)
            {
                item.GuhouGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 487 + i * 6, 6);
            }
            for (int i = 0; i < item.QishiMianjis.Length; i++)
            {
                item.QishiMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 517 + i * 6, 6);
            }
            for (int i = 0; i < item.GuhouMianjis.Length; i++)
            {
                item.GuhouMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 547 + i * 6, 6);
            }
            for (int i = 0; i < item.MoeryuanBanjing_Zhus.Length; i++)
            {
                // These 5-byte slots run from 577 up to the single Midu field at 607, room for six
                // entries.
                item.MoeryuanBanjing_Zhus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 577 + i * 5, 5);
            }
            item.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 607, 5);
            for (int i = 0; i < item.MoeryuanBanjing_Youxiaos.Length; i++)
            {
                // This array uses 4-byte slots from 613, and its block ends 30 bytes later at 643,
                // so seven entries fit.
                item.MoeryuanBanjing_Youxiaos[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 613 + i * 4, 4);
            }
            for (int i = 0; i < item.MoeryuanYuanxin_Zhus.Length; i++)
            {
                // Both of these arrays use 5-byte slots in 30-byte blocks at 643 and 673, room for
                // six entries each.
                item.MoeryuanYuanxin_Zhus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 643 + i * 5, 5);
            }
            for (int i = 0; i < item.MoeryuanYuanxin_Youxiaos.Length; i++)
            {
                item.MoeryuanYuanxin_Youxiaos[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 673 + i * 5, 5);
            }
            // The 15-byte text field ends at 718, and bytes 718 to 742 are not read.
            item.TuyangMingcheng = ValueTools.GetString(encode, fileBytes, indexP + 703, 15);
            for (int i = 0; i < item.FengzhiIndex.Length; i++)
            {
                // Single raw bytes are copied without conversion, one per entry from 743, ahead of
                // the block at 748.
                item.FengzhiIndex[i] = fileBytes[indexP + 743 + i];
            }
            for (int i = 0; i < item.Paishuiliangs.Length; i++)
            {
                // From 748 to 818 there are 70 bytes, room for eleven 6-byte slots; the three
                // arrays after it each get a 35-byte block (818, 853, 888), room for five slots.
                item.Paishuiliangs[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 748 + i * 6, 6);
            }
            for (int i = 0; i < item.PohuaishiZhuyinglis_Zhu.Length; i++)
            {
                item.PohuaishiZhuyinglis_Zhu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 818 + i * 6, 6);
            }
            for (int i = 0; i < item.PohuaishiZhuyinglis_Youxiao.Length; i++)
            {
                item.PohuaishiZhuyinglis_Youxiao[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 853 + i * 6, 6);
            }
            for (int i = 0; i < item.PohuaishiWeiyas_Youxiao.Length; i++)
            {
                item.PohuaishiWeiyas_Youxiao[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 888 + i * 6, 6);
            }
            for (int k = 0; k < item.JianqieZhuyinglichas.GetLength(0); k++)
            {
                for (int j = 0; j < item.JianqieZhuyinglichas.GetLength(1); j++)
                {
                    // The 2D blocks are laid out column by column: the second index j picks a run
                    // of GetLength(0) consecutive slots and k picks the slot inside it, so with
                    // GetLength(0) = R entry [2, 1] is read at 923 + R*6 + 12. The next block
                    // starts at 7283, leaving 6360 bytes, room for 1060 slots of 6 bytes.
                    item.JianqieZhuyinglichas[k, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 923 + j * item.JianqieZhuyinglichas.GetLength(0) * 6 + k * 6, 6);
                }
            }
            for (int k = 0; k < item.ZhuyingliPies.GetLength(0); k++)
            {
                for (int j = 0; j < item.ZhuyingliPies.GetLength(1); j++)
                {
                    // Same column-by-column layout from 7283, again 6360 bytes before the next
                    // block.
                    item.ZhuyingliPies[k, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 7283 + j * item.ZhuyingliPies.GetLength(0) * 6 + k * 6, 6);
                }
            }
            for (int k = 0; k < item.WeiyaPies.GetLength(0); k++)
            {
                for (int j = 0; j < item.WeiyaPies.GetLength(1); j++)
                {
                    // Same layout from 13643, also 6360 bytes long.
                    item.WeiyaPies[k, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 13643 + j * item.WeiyaPies.GetLength(0) * 6 + k * 6, 6);
                }
            }
            for (int i = 0; i < item.JianqieKongyas.GetLength(0); i++)
            {
                for (int j = 0; j < item.JianqieKongyas.GetLength(1); j++)
                {
                    // Same layout from 20003, with 6360 bytes until the Int32 block at 26363.
                    item.JianqieKongyas[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 20003 + j * item.JianqieKongyas.GetLength(0) * 6 + i * 6, 6);
                }
            }
            for (int i = 0; i < item.JianqieShijians.GetLength(0); i++)
            {
                for (int j = 0; j < item.JianqieShijians.GetLength(1); j++)
                {
                    // Int32 values at a 4-byte stride in the same column-by-column order; the
                    // block spans 3020 bytes up to 29383, room for 755 entries.
                    item.JianqieShijians[i, j] = ValueTools.GetInt32(fileBytes, indexP + 26363 + j * item.JianqieShijians.GetLength(0) * 4 + i * 4);
                }
            }
            for (int i = 0; i < item.GujieKongyas.GetLength(0); i++)
            {
                for (int j = 0; j < item.GujieKongyas.GetLength(1); j++)
                {
                    // The Int16 blocks use a 2-byte stride: 1510 bytes from 29383 and again from
                    // 30893, room for 755 entries each, the same count as the Int32 block.
                    item.GujieKongyas[i, j] = ValueTools.GetInt16(fileBytes, indexP + 29383 + j * item.GujieKongyas.GetLength(0) * 2 + i * 2);
                }
            }
            for (int i = 0; i < item.GujiePaishuis.GetLength(0); i++)
            {
                for (int j = 0; j < item.GujiePaishuis.GetLength(1); j++)
                {
                    item.GujiePaishuis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 30893 + j * item.GujiePaishuis.GetLength(0) * 2 + i * 2);
                }
            }
            for (int i = 0; i < item.Tibianliangs.GetLength(0); i++)
            {
                for (int j = 0; j < item.Tibianliangs.GetLength(1); j++)
                {
                    // This Int16 block runs 2120 bytes from 32403 to 34523, room for 1060 entries,
                    // the same count as the 6-byte blocks.
                    item.Tibianliangs[i, j] = ValueTools.GetInt16(fileBytes, indexP + 32403 + j * item.Tibianliangs.GetLength(0) * 2 + i * 2);
                }
            }
            for (int i = 0; i < item.JianqieYingbians.GetLength(0); i++)
            {
                for (int j = 0; j < item.JianqieYingbians.GetLength(1); j++)
                {
                    // Floats at a 4-byte stride from 34523, with 4242 bytes before 38765, so 1060
                    // entries fit and two bytes stay unread.
                    item.JianqieYingbians[i, j] = ValueTools.GetFloat(fileBytes, indexP + 34523 + j * item.JianqieYingbians.GetLength(0) * 4 + i * 4);
                }
            }
            // Two floats 4 bytes apart, at 38765 and 38769.
            item.YingliLujingXielv = ValueTools.GetFloat(fileBytes, indexP + 38765);
            item.YingliLujingJieju = ValueTools.GetFloat(fileBytes, indexP + 38769);
            for (int i = 0; i < item.ChushiKongxiYaliXishus.Length; i++)
            {
                // Each of the two float arrays has a 20-byte block (38773 and 38793), room for
                // five entries at a 4-byte stride.
                item.ChushiKongxiYaliXishus[i] = ValueTools.GetFloat(fileBytes, indexP + 38773 + i * 4);
            }
            for (int i = 0; i < item.PohuaishiKongxiYaliXishus.Length; i++)
            {
                item.PohuaishiKongxiYaliXishus[i] = ValueTools.GetFloat(fileBytes, indexP + 38793 + i * 4);
            }
            // The trailing fields are back to back: a 10-byte date, two 9-byte numbers, then 80,
            // 30 and 30 bytes of text, so the last byte read is at indexP + 38980.
            item.ShiyanRiqi=ValueTools.GetStringDateTime(encode,fileBytes,indexP+38813,10);
            item.Nianjuli_Zhu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 38823, 9);
            item.Nianjuli_Youxiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 38832, 9);
            item.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 38841, 80);
            item.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 38921, 30);
            item.QuyangDidian = ValueTools.GetString(encode, fileBytes, indexP + 38951, 30);
            #endregion

            return item;
        }
        /// <summary>
        /// Reads the header from offset 0 whatever record position the caller is at: a 4-character
        /// integer, a 15-byte text field, three 10-character dates at 19, 29 and 39, and a 10-byte
        /// text field at 49, ending at byte 58.
        /// </summary>
        public static Cyrivex_K0_Txt_Gongcheng GetCyrivexK0_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            return new Cyrivex_K0_Txt_Gongcheng()
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 4),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 4, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),
                Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),
            };
        }

        /// <summary>
        /// Two text fields of 15 and 14 bytes with byte 29 skipped, then three arrays of 6-byte
        /// text slots in 60-byte blocks at 30, 90 and 150, room for ten slots each.
        /// </summary>
        public static Cyrivex_K0_Txt_Tuyang GetCyrivexK0_Txt_Tuyang_v1(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            Cyrivex_K0_Txt_Tuyang item = new Cyrivex_K0_Txt_Tuyang()
            {
                ShunxuIndex = shunxuIndex
            };
            item.GongchengBianhao=ValueTools.GetString(encode, fileBytes, indexP, 15);
            item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP+15, 14);
            for (int i = 0; i < item.Weiyis.Length; i++)
            {
                item.Weiyis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 30 + i * 6, 6);
            }
            for (int i = 0; i < item.Zhouxianglis.Length; i++)
            {
                item.Zhouxianglis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 90 + i * 6, 6);
            }
            for (int i = 0; i < item.Ceyalis.Length; i++)
            {
                item.Ceyalis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 150 + i * 6, 6);
            }
            // Xielv and Jieju are 6-byte slots at 210 and 216, then come 15 bytes at 222 and a
            // 5-byte field at 237, so v1 reads bytes 0 to 241.
            item.Xielv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 210, 6);
            item.Jieju = ValueTools.GetStringFloat(encode, fileBytes, indexP + 216, 6);
            item.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 222, 15);
            item.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 237, 5);
            return item;
        }
        /// <summary>
        /// v2 repeats the v1 layout for bytes 0 to 241 and appends two 2D tables and the trailing
        /// arrays from byte 242.
        /// </summary>
        public static Cyrivex_K0_Txt_Tuyang GetCyrivexK0_Txt_Tuyang_v2(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            Cyrivex_K0_Txt_Tuyang item = new Cyrivex_K0_Txt_Tuyang()
            {
                ShunxuIndex = shunxuIndex
            };
            #region 初始有效数据
            item.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP, 15);
            item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 15, 14);
            for (int i = 0; i < item.Weiyis.Length; i++)
            {
                item.Weiyis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 30 + i * 6, 6);
            }
            for (int i = 0; i < item.Zhouxianglis.Length; i++)
            {
                item.Zhouxianglis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 90 + i * 6, 6);
            }
            for (int i = 0; i < item.Ceyalis.Length; i++)
            {
                item.Ceyalis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 150 + i * 6, 6);
            }
            item.Xielv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 210, 6);
            item.Jieju = ValueTools.GetStringFloat(encode, fileBytes, indexP + 216, 6);
            item.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 222, 15);
            item.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 237, 5);
            for (int i = 0; i < item.YaliDatas.GetLength(0); i++)
            {
                for (int j = 0; j < item.YaliDatas.GetLength(1); j++)
                {
                    // The offsets hard-code 31 rows of 7 characters per column instead of using
                    // GetLength(1). The array's second dimension must stay 31 to match the file.
                    // With 10 columns this block spans 31 * 7 * 10 = 2170 bytes (242 to 2411).
                    item.YaliDatas[i, j] = ValueTools.GetStringFloat(encode,fileBytes, indexP + 242 + i * 31 * 7 +j * 7, 7);
                }
            }
            for (int i = 0; i < item.WeiyiDatas.GetLength(0); i++)
            {
                for (int j = 0; j < item.WeiyiDatas.GetLength(1); j++)
                {
                    // The second table starts right after the first, at 242 + 2170 = 2412, uses
                    // the same layout of 31 slots of 7 bytes per first index, and ends at 4581.
                    item.WeiyiDatas[i, j] = ValueTools.GetStringFloat(encode,fileBytes, indexP + 242 + 31 * 7 * 10 + i * 31 * 7 + j * 7, 7);
                }
            }
            for (int i = 0; i < item.T90Xielvs.Length; i++)
            {
                // The doubles start at 4582 with an 8-byte stride, and the offsets hard-code ten
                // slots (10 * 8), so T90Jiejus begins at 4662 and more than ten entries here would
                // overlap it.
                item.T90Xielvs[i] = ValueTools.GetDouble(fileBytes, indexP + 242 + 31 * 7 * 10 + 31 * 7 * 10 + i * 8);
            }
            for (int i = 0; i < item.T90Jiejus.Length; i++)
            {
                item.T90Jiejus[i] = ValueTools.GetDouble(fileBytes, indexP + 242 + 31 * 7 * 10 + 31 * 7 * 10 + 10 * 8 + i * 8);
            }
            for (int i = 0; i < item.T90Biaojis.Length; i++)
            {
                // The raw bytes start at 4582 + 160 = 4742, and the Int16 fields after them are
                // placed 10 bytes later, so at most ten entries fit.
                item.T90Biaojis[i] = fileBytes[indexP + 242 + 31 * 7 * 10 + 31 * 7 * 10 + 10 * 8 * 2 + i];
            }
            // Two Int16 fields sit at 4752 and 4754, just after the ten flag bytes.
            item.YaliJishu = ValueTools.GetInt16(fileBytes, indexP + 242 + 31 * 7 * 10 + 31 * 7 * 10 + 10 * 8 * 2 + 10);
            item.ShijianJishu = ValueTools.GetInt16(fileBytes, indexP + 242 + 31 * 7 * 10 + 31 * 7 * 10 + 10 * 8 * 2 + 10 + 2);
            for (int i = 0; i < item.Shijians.Length; i++)
            {
                // Int32 values from 4756 at a 4-byte stride; no later field read here limits their
                // count.
                item.Shijians[i] = ValueTools.GetInt32(fileBytes, indexP + 242 + 31 * 7 * 10 + 31 * 7 * 10 + 10 * 8 * 2 + 14 + i * 4);
            }
            #endregion 

            return item;
        }

        /// <summary>
        /// The layout matches the other headers: a 4-character count and then fixed text fields from byte 4.
        /// </summary>
        public static K0_Txt_Gongcheng GetK0_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            return new K0_Txt_Gongcheng()
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 4),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 4, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),
                Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),
            };
        }

        public static K0_Txt_Tuyang GetK0_Txt_Tuyang_v1(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            K0_Txt_Tuyang item = new K0_Txt_Tuyang(1){  ShunxuIndex = shunxuIndex };
            for (int i = 0; i < item.TuyangItems.Length; i++)
            {
                // Items sit at a 1666-byte stride, so item 2 begins at indexP + 3332;
                // GetK0_Txt_TuyangItem reads no further than offset 1665 of its slot, so the items
                // never overlap.
                item.TuyangItems[i] = GetK0_Txt_TuyangItem(encode, fileBytes, indexP + 1666 * i);
            }
            // The one item holds every curve: measured and fitted, total and effective.
            item.IsNihe = item.IsYouxiao = item.IsZhu = true;
            return item;
        }
        public static K0_Txt_Tuyang GetK0_Txt_Tuyang_v2(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            K0_Txt_Tuyang item = new K0_Txt_Tuyang(2) { ShunxuIndex = shunxuIndex };
            for (int i = 0; i < item.TuyangItems.Length; i++)
            {
                item.TuyangItems[i] = GetK0_Txt_TuyangItem(encode, fileBytes, indexP + 1666 * i);
            }
            // The flags come from the first three items in this fixed order, so the array built
            // for v2 must hold at least three items or this line throws IndexOutOfRangeException.
            item.IsNihe = item.TuyangItems[0].FuxuanBiaoji;
            item.IsYouxiao = item.TuyangItems[1].FuxuanBiaoji;
            item.IsZhu = item.TuyangItems[2].FuxuanBiaoji;
            return item;
        }
        /// <summary>
        /// Reads one 1666-byte item: text and date fields up to 116, Int16 curves scaled by 10 or
        /// 100, four doubles from 1533, and two flag bytes. indexP is the item's own start, not the
        /// record's.
        /// </summary>
        private static K0_Txt_TuyangItem GetK0_Txt_TuyangItem(Encoding encode, List<byte> fileBytes, int indexP)
        {
            K0_Txt_TuyangItem item = new K0_Txt_TuyangItem();
            item.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP, 25);
            item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 25, 14);
            // One raw byte divided by 100, so it covers 0 to 2.55 in steps of 0.01, and a byte of
            // 85 gives 0.85; bytes 39 to 51 are not read.
            item.KongzhiBizhi = fileBytes[indexP + 52] / 100f;
            item.ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, indexP + 53, 10);
            // Nine 6-byte text fields follow one another from 63 to 116.
            item.Weiya = ValueTools.GetStringFloat(encode, fileBytes, indexP + 63, 6);
            item.QishiGaodu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 69, 6);
            item.GuhouGaodu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 75, 6);
            item.QishiMianji = ValueTools.GetStringFloat(encode, fileBytes, indexP + 81, 6);
            item.GuhouMianji = ValueTools.GetStringFloat(encode, fileBytes, indexP + 87, 6);
            item.Paishuiliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 93, 6);
            item.Sulv= ValueTools.GetStringFloat(encode, fileBytes, indexP + 99, 6); ;
            item.QishiKongya = ValueTools.GetStringFloat(encode, fileBytes, indexP + 105, 6);
            item.GuhouKongya = ValueTools.GetStringFloat(encode, fileBytes, indexP + 111, 6);
            for (int i = 0; i < item.Weiyas1.Length; i++)
            {
                // Int16 values divided by 10, so a stored 1234 becomes 123.4 and the values are
                // limited to -3276.8 through 3276.7.
                item.Weiyas1[i] = ValueTools.GetInt16(fileBytes, indexP + 117 + i * 2) / 10f;
            }
            for (int i = 0; i < item.Zhuyinglis1.Length; i++)
            {
                // The offsets hard-code 101 entries of 2 bytes per array, so this array starts at
                // 117 + 202 = 319 and the next at 521; these arrays must keep 101 or fewer entries
                // to avoid overlap.
                item.Zhuyinglis1[i] = ValueTools.GetInt16(fileBytes, indexP + 117 + 2 * 101 + i * 2) / 10f;
            }
            for (int i = 0; i < item.Kongyas1.Length; i++)
            {
                item.Kongyas1[i] = ValueTools.GetInt16(fileBytes,  indexP + 117 + 2 * 101 * 2 + i * 2) / 10f;
            }
            for (int i = 0; i < item.Paishuiliangs.Length; i++)
            {
                // Divided by 100 rather than 10, so a stored 1234 becomes 12.34; the block runs
                // from 723 to 1530, room for 404 entries.
                item.Paishuiliangs[i] = ValueTools.GetInt16(fileBytes, indexP + 723 + i * 2) / 100f;
            }
            for (int i = 0; i < item.Weiyas2.Length; i++)
            {
                // Each entry is computed, not read: the matching Weiyas1 entry minus GuhouKongya,
                // for example 200.0 - 50.0 = 150.0. Both must already be read, and Weiyas2 must
                // not be longer than Weiyas1.
                item.Weiyas2[i] = item.Weiyas1[i] - item.GuhouKongya;
            }
            for (int i = 0; i < item.Zhuyinglis2.Length; i++)
            {
                // The same subtraction applies here, and Zhuyinglis2 must not be longer than
                // Zhuyinglis1.
                item.Zhuyinglis2[i] = item.Zhuyinglis1[i] - item.GuhouKongya;
            }
            // An Int16 scaled by 10 at 1531, followed by four doubles 8 bytes apart from 1533 to
            // 1564.
            item.Yingbian = ValueTools.GetInt16(fileBytes, indexP + 1531) / 10f;
            item.Xielv1 = ValueTools.GetDouble(fileBytes, indexP + 1533);
            item.Jieju1 = ValueTools.GetDouble(fileBytes, indexP + 1541);
            item.Xielv2 = ValueTools.GetDouble(fileBytes, indexP + 1549);
            item.Jieju2 = ValueTools.GetDouble(fileBytes, indexP + 1557);
            // Taken as a raw value from the last byte of the 1666-byte item.
            item.SelectedItemIndex = fileBytes[indexP + 1665];
            // Any byte other than 1 gives true, so 0 sets the flag and only 1 clears it.
            item.FuxuanBiaoji = fileBytes[indexP + 1567] == 1 ? false : true;

            return item;
        }

        /// <summary>
        /// Same header layout as the two other Gongcheng readers, and each copy has to be changed
        /// separately.
        /// </summary>
        public static Wucexian_Txt_Gongcheng GetWucexian_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            return new Wucexian_Txt_Gongcheng()
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 4),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 4, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),
                Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),
            };
        }

        /// <summary>
        /// After the 15- and 14-byte text fields come six arrays of 6-byte text slots in 138-byte
        /// blocks at 30, 168, 306, 444, 582 and 720, room for 23 entries each.
        /// </summary>
        public static Wucexian_Txt_Tuyang GetWucexian_Txt_Tuyang_v1(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            Wucexian_Txt_Tuyang item = new Wucexian_Txt_Tuyang(1)
            {
                ShunxuIndex =shunxuIndex
            };
            item.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP, 15);
            item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP+15, 14);
            for (int i = 0; i < item.Yingbians_Yuanzhuang.Length; i++)
            {
                item.Yingbians_Yuanzhuang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 30 + i * 6, 6);
            }
            for (int i = 0; i < item.Yingbians_Raodong.Length; i++)
            {
                item.Yingbians_Raodong[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 168 + i * 6, 6);
            }
            for (int i = 0; i < item.Jianyinglis_Yuanzhuang.Length; i++)
            {
                item.Jianyinglis_Yuanzhuang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 306 + i * 6, 6);
            }
            for (int i = 0; i < item.Jianyinglis_Raodong.Length; i++)
            {
                item.Jianyinglis_Raodong[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 444 + i * 6, 6);
            }
            for (int i = 0; i < item.GanghuanBianxingliangs_Yuanzhuang.Length; i++)
            {
                item.GanghuanBianxingliangs_Yuanzhuang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 582 + i * 6, 6);
            }
            for (int i = 0; i < item.GanghuanBianxingliangs_Raodong.Length; i++)
            {
                item.GanghuanBianxingliangs_Raodong[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 720 + i * 6, 6);
            }
            for (int i = 0; i < item.Gaodus.Length; i++)
            {
                // Gaodus and Mianjis each get a 12-byte block, at 858 and 870, room for two slots.
                item.Gaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 858 + i * 6, 6);
            }
            for (int i = 0; i < item.Mianjis.Length; i++)
            {
                item.Mianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 870 + i * 6, 6);
            }
            for (int i = 0; i < item.Lingmindus.Length; i++)
            {
                item.Lingmindus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 882 + i * 6, 6);
            }
            // Three 6-byte text fields follow one another from 886, so the record is read up to
            // byte 903.
            item.Qu0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 886, 6);
            item.Qu1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 892, 6);
            item.Lingmindu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 898, 6);
            return item;
        }

    }
}
