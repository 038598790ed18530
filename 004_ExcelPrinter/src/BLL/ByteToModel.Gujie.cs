/*
 * Turns one fixed-layout record inside a byte list, starting at indexP, into a Gujie_Txt_Tuyang
 * model, with one reader for each of two layouts; the model is constructed with the number that
 * matches the reader. Each reader first copies the fields shared by all records. Those are
 * fixed-width text fields decoded through ValueTools with the given encoding, flag bytes that
 * count as true only when equal to 1, and binary floats and integers. It then reads the
 * ShiyanLeixing byte, which decides how several shared byte ranges are read (2, 3, or any other
 * value). Array lengths come from the model and every offset assumes them, so a layout and the
 * model's array sizes must change together.
 */
using System.Collections.Generic;
using System.Text;
using ExcelPrinter.Model.Gujie;
using ExcelPrinter.Tools;
using ExcelPrinter.Model;


namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        /// <summary>
        /// Reads the layout tied to 123456, with all offsets relative to indexP. The highest fixed
        /// offset is the Shijian block at 6691, so the record must reach at least that far plus
        /// four bytes per Shijian entry. shunxuIndex is stored unchanged in ShunxuIndex1, which is
        /// separate from the ShunxuIndex text read from the bytes.
        /// </summary>
        public static Gujie_Txt_Tuyang GetGujie_Txt_Tuyang_v123456(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            var model = new Gujie_Txt_Tuyang(123456)
            {
                ShunxuIndex1 = shunxuIndex
            };

            #region logic

            // The text fields are fixed width and follow one another: Xuhao uses bytes 0–5,
            // ZuankongBianhao 6–25, ShunxuIndex 26–45 and QutuShendu 46–64, so each start is the
            // previous start plus its width.
            model.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP, 6);
            model.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 6, 20);
            model.ShunxuIndex = ValueTools.GetString(encode, fileBytes, indexP + 26, 20);
            model.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 46, 19);
            // The byte at 65 is cast straight to the enum, so a value with no named member is kept
            // as that number.
            model.ShiyanPanwenFangfa = (Gujie_Txt_Tuyang.ShiyanPanwenFangfaEnum)fileBytes[indexP + 65];
            model.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 66, 6);
            // The flag is true only for the byte value 1; any other nonzero byte gives false.
            model.IsCH = fileBytes[indexP + 73] == 1;
            // Kongxibi starts at 250 because the range from 74 up to it holds eight-byte Yalis
            // slots. Those slots are read later in the switch, since how many are taken depends on
            // ShiyanLeixing.
            model.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 250, 6);
            // Each deformation value is a 7-character text field, so entry n starts at 256 + 7n;
            // for n = 3 that is byte 277.
            for (int n = 0; n < model.Bianxingliangs.Length; n++)
                model.Bianxingliangs[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 256 + n * 7, 7);
            for (int n = 0; n < model.Kongxibis.Length; n++)
                model.Kongxibis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5184 + n * 6, 6);
            // One byte per flag, read as true only when equal to 1.
            for (int n = 0; n < model.IsT50Tiaozheng.Length; n++)
                model.IsT50Tiaozheng[n] = fileBytes[indexP + 5316 + n] == 1;
            // Es and Av use 7-byte text slots and SI uses 6-byte slots; the Es, Av and SI blocks
            // start 168 bytes apart (5338, 5506, 5674).
            for (int n = 0; n < model.Es.Length; n++)
                model.Es[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5338 + n * 7, 7);
            for (int n = 0; n < model.Av.Length; n++)
                model.Av[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5506 + n * 7, 7);
            for (int n = 0; n < model.SI.Length; n++)
                model.SI[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5674 + n * 6, 6);
            model.IsShuiping = fileBytes[indexP + 5806] == 1;
            // Kv is a 13-character text field ending at 5823, and Hanshuilv begins at 5828, so
            // bytes 5824–5827 are not read.
            model.Kv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5811, 13);
            model.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5828, 4);
            model.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5832, 4);
            model.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5836, 4);

            // From here values are binary 4-byte floats read by GetFloat, so each entry steps by
            // 4. The 88 bytes from 5840 to 5927 are read inside the switch.
            for (int n = 0; n < model.T90Xielv.Length; n++)
                model.T90Xielv[n] = ValueTools.GetFloat(fileBytes, indexP + 5928 + n * 4);
            for (int n = 0; n < model.T90Jieju.Length; n++)
                model.T90Jieju[n] = ValueTools.GetFloat(fileBytes, indexP + 6016 + n * 4);
            for (int n = 0; n < model.T50Xielv1.Length; n++)
                model.T50Xielv1[n] = ValueTools.GetFloat(fileBytes, indexP + 6104 + n * 4);
            for (int n = 0; n < model.T50Jieju1.Length; n++)
                model.T50Jieju1[n] = ValueTools.GetFloat(fileBytes, indexP + 6192 + n * 4);
            for (int n = 0; n < model.T50Xielv2.Length; n++)
                model.T50Xielv2[n] = ValueTools.GetFloat(fileBytes, indexP + 6280 + n * 4);
            for (int n = 0; n < model.T50Jieju2.Length; n++)
                model.T50Jieju2[n] = ValueTools.GetFloat(fileBytes, indexP + 6368 + n * 4);
            for (int n = 0; n < model.IsT90Tiaozheng.Length; n++)
                model.IsT90Tiaozheng[n] = fileBytes[indexP + 6456 + n] == 1;

            // ShiyanLeixing has to be read before the switch below, because its value decides how
            // the ranges at 74, 410, 5840 and 6499–6506 are interpreted.
            model.ShiyanLeixing = fileBytes[indexP + 6478];
            // The point is built from the floats at 6479 and 6483, passed in that order. The two
            // floats at 6499 and 6503, which lie between ElogPQiexianXielv and Cs, are assigned
            // inside the switch.
            model.ElogPQiedian = new HKPoint(ValueTools.GetFloat(fileBytes, indexP + 6479), ValueTools.GetFloat(fileBytes, indexP + 6483));
            model.ElogPJieju = ValueTools.GetFloat(fileBytes, indexP + 6487);
            model.ElogPXielv = ValueTools.GetFloat(fileBytes, indexP + 6491);
            model.ElogPQiexianXielv = ValueTools.GetFloat(fileBytes, indexP + 6495);
            model.Cs = ValueTools.GetFloat(fileBytes, indexP + 6507);
            for (int n = 0; n < model.Cv.Length; n++)
                model.Cv[n] = ValueTools.GetFloat(fileBytes, indexP + 6511 + n * 4);
            for (int n = 0; n < model.Ccv.Length; n++)
                model.Ccv[n] = ValueTools.GetFloat(fileBytes, indexP + 6599 + n * 4);
            // The two 16-bit counts are stored as read and do not limit the loop that follows,
            // which always takes Shijian.Length 32-bit values.
            model.YaliJishu = ValueTools.GetInt16(fileBytes, indexP + 6687);
            model.ShijianJishu = ValueTools.GetInt16(fileBytes, indexP + 6689);
            for (int n = 0; n < model.Shijian.Length; n++)
                model.Shijian[n] = ValueTools.GetInt32(fileBytes, indexP + 6691 + n * 4);

            // Each branch fills a different set of members from the same bytes. The floats at 6499
            // and 6503 become ShixianXishu and RonglvBianxingXishu for 2, ShixianXishu and
            // ZizhongShixianXishu for 3, and Pc and Cc otherwise. Members a branch does not set
            // keep the values the model starts with.
            switch (model.ShiyanLeixing)
            {
                // Case 2 treats the second index as the outer block, so entry [n, m] is at 410 +
                // 154m + 7n; for example, [1, 2] is at 410 + 308 + 7 = 725.
                case 2:
                    for (int n = 0; n < model.T90.Length; n++)
                        model.T90[n] = ValueTools.GetFloat(fileBytes, indexP + 5840 + n * 4);
                    for (int n = 0; n < model.Yalis.Length; n++)
                        model.Yalis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 74 + n * 8, 8);
                    model.RonglvBianxingXishu = ValueTools.GetFloat(fileBytes, indexP + 6503);
                    model.ShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 6499);
                    for (int n = 0; n < model.T90Bianxingliangs.GetLength(0); n++)
                        for (int m = 0; m < model.T90Bianxingliangs.GetLength(1); m++)
                            model.T90Bianxingliangs[n, m] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 410 + m * 154 + n * 7, 7);
                    break;
                case 3:
                    // Every Yalis slot except the last is read as a number. The last slot this
                    // loop fills is read again below as raw text.
                    for (int n = 0; n < model.Yalis.Length - 1; n++)
                        model.Yalis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 74 + n * 8, 8);
                    // Row 0 is skipped because its bytes hold the ShuixiaBianxingliangs read
                    // below. Here the first index steps by 217 and the second by 7.
                    for (int n = 1; n < model.T90Bianxingliangs.GetLength(0); n++)
                        for (int m = 0; m < model.T90Bianxingliangs.GetLength(1); m++)
                            model.T90Bianxingliangs[n, m] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 410 + n * 217 + m * 7, 7);

                    // These are the same eight bytes as the last Yalis entry filled above, kept
                    // here as text. If Yalis had 22 entries, both reads would start at 74 + 20 × 8
                    // = 234.
                    model.ShixianQishiYali = ValueTools.GetString(encode, fileBytes, indexP + 74 + (model.Yalis.Length - 2) * 8, 8);
                    // The loop bound comes from the grid's second dimension, so
                    // ShuixiaBianxingliangs needs at least that many entries.
                    for (int n = 0; n < model.T90Bianxingliangs.GetLength(1); n++)
                        model.ShuixiaBianxingliangs[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 410 + n * 7, 7);
                    model.ShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 6499);
                    model.ZizhongShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 6503);

                    // In this case the 5840 range holds four-character text values for
                    // ShixianXishus, while the other cases read the same bytes as binary T90
                    // floats.
                    for (int n = 0; n < model.ShixianXishus.Length; n++)
                        model.ShixianXishus[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 5840 + n * 4, 4);

                    break;
                // Any other ShiyanLeixing, including 0 and 1, uses a row-major grid with [n, m] at
                // 410 + 217n + 7m. For example, [1, 2] is at 641, which is 84 bytes before the
                // position case 2 gives it.
                default:
                    for (int n = 0; n < model.T90.Length; n++)
                        model.T90[n] = ValueTools.GetFloat(fileBytes, indexP + 5840 + n * 4);
                    for (int n = 0; n < model.Yalis.Length; n++)
                        model.Yalis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 74 + n * 8, 8);
                    model.Pc = ValueTools.GetFloat(fileBytes, indexP + 6499);
                    model.Cc = ValueTools.GetFloat(fileBytes, indexP + 6503);
                    for (int n = 0; n < model.T90Bianxingliangs.GetLength(0); n++)
                        for (int m = 0; m < model.T90Bianxingliangs.GetLength(1); m++)
                            model.T90Bianxingliangs[n, m] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 410 + n * 217 + m * 7, 7);

                    break;
            }

            #endregion

            return model;
        }


        /// <summary>
        /// Reads the layout tied to 234567. Fields up to byte 73 sit where the other reader has
        /// them. After that every block starts later: Bianxingliangs begins at 336 instead of 256,
        /// and the grid starts at 560 with 224-byte blocks.
        /// </summary>
        public static Gujie_Txt_Tuyang GetGujie_Txt_Tuyang_v234567(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            var model = new Gujie_Txt_Tuyang(234567)
            {
                ShunxuIndex1 = shunxuIndex
            };

            #region logic

            model.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP, 6);
            model.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 6, 20);
            model.ShunxuIndex = ValueTools.GetString(encode, fileBytes, indexP + 26, 20);
            model.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 46, 19);
            model.ShiyanPanwenFangfa = (Gujie_Txt_Tuyang.ShiyanPanwenFangfaEnum)fileBytes[indexP + 65];
            model.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 66, 6);
            model.IsCH = fileBytes[indexP + 73] == 1;
            // The gap from 74 to Kongxibi at 330 is 256 bytes, room for 32 eight-byte Yalis slots,
            // against 176 bytes in the other layout.
            model.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 330, 6);
            for (int n = 0; n < model.Bianxingliangs.Length; n++)
                model.Bianxingliangs[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 336 + n * 7, 7);
            // Block starts differ from the other layout, but each entry keeps its width: 6 bytes
            // for Kongxibis, 1 for the flags, 7 for Es and Av, and 6 for SI.
            for (int n = 0; n < model.Kongxibis.Length; n++)
                model.Kongxibis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 7504 + n * 6, 6);
            for (int n = 0; n < model.IsT50Tiaozheng.Length; n++)
                model.IsT50Tiaozheng[n] = fileBytes[indexP + 7696 + n] == 1;
            for (int n = 0; n < model.Es.Length; n++)
                model.Es[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 7728 + n * 7, 7);
            for (int n = 0; n < model.Av.Length; n++)
                model.Av[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 7966 + n * 7, 7);
            for (int n = 0; n < model.SI.Length; n++)
                model.SI[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 8204 + n * 6, 6);
            // Unlike the other layout, Kv starts right after the flag byte, at 8401, with no gap
            // between them.
            model.IsShuiping = fileBytes[indexP + 8400] == 1;
            model.Kv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 8401, 13);
            model.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 8418, 4);
            model.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 8422, 4);
            model.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 8426, 4);

            // Binary floats again. The 128 bytes from 8430 to 8557, room for 32 floats, are read
            // as T90 inside the switch.
            for (int n = 0; n < model.T90Xielv.Length; n++)
                model.T90Xielv[n] = ValueTools.GetFloat(fileBytes, indexP + 8558 + n * 4);
            for (int n = 0; n < model.T90Jieju.Length; n++)
                model.T90Jieju[n] = ValueTools.GetFloat(fileBytes, indexP + 8686 + n * 4);
            for (int n = 0; n < model.T50Xielv1.Length; n++)
                model.T50Xielv1[n] = ValueTools.GetFloat(fileBytes, indexP + 8814 + n * 4);
            for (int n = 0; n < model.T50Jieju1.Length; n++)
                model.T50Jieju1[n] = ValueTools.GetFloat(fileBytes, indexP + 8942 + n * 4);
            for (int n = 0; n < model.T50Xielv2.Length; n++)
                model.T50Xielv2[n] = ValueTools.GetFloat(fileBytes, indexP + 9070 + n * 4);
            for (int n = 0; n < model.T50Jieju2.Length; n++)
                model.T50Jieju2[n] = ValueTools.GetFloat(fileBytes, indexP + 9198 + n * 4);
            for (int n = 0; n < model.IsT90Tiaozheng.Length; n++)
                model.IsT90Tiaozheng[n] = fileBytes[indexP + 9326 + n] == 1;

            // As in the other reader, this byte has to be read before the switch that depends on
            // it.
            model.ShiyanLeixing = fileBytes[indexP + 9358];
            model.ElogPQiedian = new HKPoint(ValueTools.GetFloat(fileBytes, indexP + 9359), ValueTools.GetFloat(fileBytes, indexP + 9363));
            model.ElogPJieju = ValueTools.GetFloat(fileBytes, indexP + 9367);
            model.ElogPXielv = ValueTools.GetFloat(fileBytes, indexP + 9371);
            model.ElogPQiexianXielv = ValueTools.GetFloat(fileBytes, indexP + 9375);
            model.Cs = ValueTools.GetFloat(fileBytes, indexP + 9387);
            for (int n = 0; n < model.Cv.Length; n++)
                model.Cv[n] = ValueTools.GetFloat(fileBytes, indexP + 9391 + n * 4);
            for (int n = 0; n < model.Ccv.Length; n++)
                model.Ccv[n] = ValueTools.GetFloat(fileBytes, indexP + 9519 + n * 4);
            // The counts are stored as read; the Shijian loop still takes Shijian.Length values
            // starting at 9651.
            model.YaliJishu = ValueTools.GetInt16(fileBytes, indexP + 9647);
            model.ShijianJishu = ValueTools.GetInt16(fileBytes, indexP + 9649);
            for (int n = 0; n < model.Shijian.Length; n++)
                model.Shijian[n] = ValueTools.GetInt32(fileBytes, indexP + 9651 + n * 4);

            switch (model.ShiyanLeixing)
            {
                case 2:
                    for (int n = 0; n < model.T90.Length; n++)
                        model.T90[n] = ValueTools.GetFloat(fileBytes, indexP + 8430 + n * 4);
                    for (int n = 0; n < model.Yalis.Length; n++)
                        model.Yalis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 74 + n * 8, 8);
                    model.RonglvBianxingXishu = ValueTools.GetFloat(fileBytes, indexP + 9383);
                    model.ShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 9379);
                    // Values are 7-byte fields inside 224-byte blocks, one block per m, with room
                    // for 32 fields each. The inner loop is fixed at 22 blocks rather than the
                    // grid's second dimension. For example, n = 22, m = 3 reads 560 + 672 + 154 =
                    // 1386, and that value goes to T50[3].
                    for (int n = 0; n < model.T90Bianxingliangs.GetLength(0); n++)
                    {
                        for (int m = 0; m < 22; m++)
                        {
                            var v = ValueTools.GetStringFloat(encode, fileBytes, indexP + 560 + m * 224 + n * 7, 7);
                            // Rows 21, 22 and 27 to 30 carry other series. Their values go to Kvs,
                            // T50, T100, D50, Ds and D100 at index m, and those rows of
                            // T90Bianxingliangs are left unset. These routed rows are reached only
                            // if the grid's first dimension exceeds their numbers, and then each
                            // target array needs at least 22 entries.
                            switch (n)
                            {
                                case 21:
                                    model.Kvs[m] = v;
                                    break;
                                case 22:
                                    model.T50[m] = v;
                                    break;
                                case 27:
                                    model.T100[m] = v;
                                    break;
                                case 28:
                                    model.D50[m] = v;
                                    break;
                                case 29:
                                    model.Ds[m] = v;
                                    break;
                                case 30:
                                    model.D100[m] = v;
                                    break;
                                default:
                                    model.T90Bianxingliangs[n, m] = v;
                                    break;
                            }
                        }
                    }
                    break;
                case 3:
                    for (int n = 0; n < model.Yalis.Length - 1; n++)
                        model.Yalis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 74 + n * 8, 8);
                    // Row 0 is skipped here too, because its field in each block is read into
                    // ShuixiaBianxingliangs below. Unlike case 2, the number of blocks comes from
                    // the grid's second dimension and no rows are sent to other arrays.
                    for (int n = 1; n < model.T90Bianxingliangs.GetLength(0); n++)
                        for (int m = 0; m < model.T90Bianxingliangs.GetLength(1); m++)
                            model.T90Bianxingliangs[n, m] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 560 + m * 224 + n * 7, 7);

                    // These are the same eight bytes as the last Yalis entry read above, kept as
                    // text.
                    model.ShixianQishiYali = ValueTools.GetString(encode, fileBytes, indexP + 74 + (model.Yalis.Length - 2) * 8, 8);
                    // Entry n is the first 7-byte field of block n, at 560 + 224n, which is the
                    // row-0 slot that the grid loop skipped.
                    for (int n = 0; n < model.ShuixiaBianxingliangs.Length; n++)
                        model.ShuixiaBianxingliangs[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 560 + n * 224, 7);
                    model.ShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 9379);
                    model.ZizhongShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 9383);

                    // ShixianXishus are computed here instead of read. Entry n is
                    // (ShuixiaBianxingliangs[n + 1] − Bianxingliangs[n + 1]) / 20; for example,
                    // 3.5 and 1.5 give 0.1. The loop stops at the first ShuixiaBianxingliangs
                    // value that is not above zero, leaving the later entries unchanged. Because
                    // it reaches index n + 1, both source arrays need one more entry than
                    // ShixianXishus.
                    for (int n = 0; n < model.ShixianXishus.Length; n++)
                    {
                        if (!(model.ShuixiaBianxingliangs[n + 1] > 0))
                            break;
                        model.ShixianXishus[n] = (model.ShuixiaBianxingliangs[n + 1] - model.Bianxingliangs[n + 1]) / 20;
                    }

                    break;
                // Any other ShiyanLeixing reads the grid the same way case 2 does, including the
                // routed rows. The only differences from case 2 are that the floats at 9379 and
                // 9383 become Pc and Cc.
                default:
                    for (int n = 0; n < model.T90.Length; n++)
                        model.T90[n] = ValueTools.GetFloat(fileBytes, indexP + 8430 + n * 4);
                    for (int n = 0; n < model.Yalis.Length; n++)
                        model.Yalis[n] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 74 + n * 8, 8);
                    model.Pc = ValueTools.GetFloat(fileBytes, indexP + 9379);
                    model.Cc = ValueTools.GetFloat(fileBytes, indexP + 9383);
                    for (int n = 0; n < model.T90Bianxingliangs.GetLength(0); n++)
                    {
                        for (int m = 0; m < 22; m++)
                        {
                            var v = ValueTools.GetStringFloat(encode, fileBytes, indexP + 560 + m * 224 + n * 7, 7);
                            switch (n)
                            {
                                case 21:
                                    model.Kvs[m] = v;
                                    break;
                                case 22:
                                    model.T50[m] = v;
                                    break;
                                case 27:
                                    model.T100[m] = v;
                                    break;
                                case 28:
                                    model.D50[m] = v;
                                    break;
                                case 29:
                                    model.Ds[m] = v;
                                    break;
                                case 30:
                                    model.D100[m] = v;
                                    break;
                                default:
                                    model.T90Bianxingliangs[n, m] = v;
                                    break;
                            }
                        }
                    }
                    break;
            }

            #endregion

            return model;
        }

    }
}
