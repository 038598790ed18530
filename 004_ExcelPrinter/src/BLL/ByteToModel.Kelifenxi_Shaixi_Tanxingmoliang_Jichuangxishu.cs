using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ExcelPrinter.Tools;
using ExcelPrinter.Model.Jichuangxishu;
using ExcelPrinter.Model.Kelifenxi;
using ExcelPrinter.Model.Tanxingmoliang;
using ExcelPrinter.Model.Yali;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        #region kelifenxi dat

        /// <summary>
        /// The cover block of a 颗粒分析 .dat file, laid out as the .cgo cover, at fileBytesIndexP;
        /// the samples are added to Datas by the caller.
        /// </summary>
        public static Kelifenxi_Tuyang<T> GetKelifenxi_Dat_Base<T>(Encoding encode, List<byte> fileBytes, int fileBytesIndexP = 0)
        {
            Kelifenxi_Cgo cover = GetKelifenxi_Cgo(encode, fileBytes, fileBytesIndexP);
            return new Kelifenxi_Tuyang<T>()
            {
                GongchengBianhao = cover.GongchengBianhao,
                ShiyanRiqi = cover.ShiyanRiqi,
                ShiyanLeixing = cover.ShiyanLeixing,
                BizhongjiLeixing = cover.BizhongjiLeixing,
                BizhongjiBianhao = cover.BizhongjiBianhao,
                IsBiaozhun = cover.IsBiaozhun,
                GuoshaiLijing = cover.GuoshaiLijing,
                WanyemianJiaozheng = cover.WanyemianJiaozheng,
                FensanjiJiaozheng = cover.FensanjiJiaozheng,
                FenleiBiaozhunIndex = cover.FenleiBiaozhunIndex,
                TuyangZongshu = cover.TuyangZongshu,
                RengongFenleiBiaozhun = cover.RengongFenleiBiaozhun,
                Version1 = cover.Version1,
                Version2 = cover.Version2,
            };
        }

        /// <summary>
        /// 读入筛析试样: one sieve record at fileBytesIndexP, 57 + 36 x N bytes. A file whose cover
        /// has Version1 "A" holds N = 21 sieves a record (813 bytes), any other N = 9 (381 bytes):
        ///   0 TuyangBianhao text 15, 15 ShiyanRiqi text 10, 25 Shiyanzhe text 8,
        ///  33 FengganZhiliang, ZongtuZhiliangBaifenshu_Less01mm, ShaishangtuZhiliang_2mm,
        ///     ZongtuZhiliangBaifenshu_Less2mm, ShaixiatuZhiliang_2mm, XishaiShiyangZhiliang (float32),
        ///  57 Kongjings text N x 8, then float32 x N each: LiushaituZhiliangs, LeijiLiushaituZhiliangs,
        ///     XiaoyuKongjingtuZhiliangs, XiaoyuKongjingtuZhiliangBaifenshus,
        ///     XiaoyuKongjingtuZhiliangZongtuBaifenshus, QuxianCharudianXs, QuxianCharudianYs.
        /// The curve is percentage (of the whole soil) passing against sieve size, for the sieves
        /// with both above 0, with the interpolated points (QuxianCharudianXs are base-10 exponents)
        /// and after (0, 100) when no percentage reaches 100, as its siblings do.
        /// </summary>
        public static Kelifenxi_Dat_Tuyang_Shaixi GetKelifenxi_Dat_Tuyang_Shaixi(Encoding encode, List<byte> fileBytes, int fileBytesIndexP, int shunxuIndex)
        {
            var model = new Kelifenxi_Dat_Tuyang_Shaixi(ValueTools.GetString(encode, fileBytes, 353, 1) == "A" ? 0 : 1)
            {
                ShunxuIndex = shunxuIndex,
            };
            model.TuyangBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 15);
            model.ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, fileBytesIndexP + 15, 10);
            model.Shiyanzhe = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 25, 8);
            model.FengganZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 33);
            model.ZongtuZhiliangBaifenshu_Less01mm = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 37);
            model.ShaishangtuZhiliang_2mm = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 41);
            model.ZongtuZhiliangBaifenshu_Less2mm = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 45);
            model.ShaixiatuZhiliang_2mm = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 49);
            model.XishaiShiyangZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 53);
            int n = model.Kongjings.Length;
            for (int i = 0; i < n; i++)
            {
                model.Kongjings[i] = ValueTools.GetStringFloat(encode, fileBytes, fileBytesIndexP + 57 + i * 8, 8);
            }
            var arrays = new[] { model.LiushaituZhiliangs, model.LeijiLiushaituZhiliangs, model.XiaoyuKongjingtuZhiliangs, model.XiaoyuKongjingtuZhiliangBaifenshus,
                model.XiaoyuKongjingtuZhiliangZongtuBaifenshus, model.QuxianCharudianXs, model.QuxianCharudianYs };
            for (int a = 0; a < arrays.Length; a++)
            {
                for (int i = 0; i < n; i++)
                {
                    arrays[a][i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 57 + n * 8 + (a * n + i) * 4);
                }
            }
            var kept = Enumerable.Range(0, n).Where(i => model.Kongjings[i] > 0 && model.XiaoyuKongjingtuZhiliangZongtuBaifenshus[i] > 0).ToList();
            double xMaxOriginal = kept.Count > 0 ? kept.Max(i => model.Kongjings[i]) : 1;
            double yMaxOriginal = kept.Count > 0 ? kept.Max(i => model.XiaoyuKongjingtuZhiliangZongtuBaifenshus[i]) : 0;
            bool xLinkPoint = Math.Pow(10, model.QuxianCharudianXs.Max()) > xMaxOriginal;
            if (!(yMaxOriginal >= 100 || model.QuxianCharudianYs.Max() >= 100))
            {
                model.CurveX_Lijings.Add(0);
                model.CurveY_Baifenhanliangs.Add(100);
            }
            void AddPoint(double x, double y)
            {
                model.CurveX_Lijings.Add(x);
                model.CurveY_Baifenhanliangs.Add(Math.Min(100, y));
            }
            void AddCharudian(int k)
            {
                if (model.QuxianCharudianXs[k] > 0) AddPoint(Math.Pow(10, model.QuxianCharudianXs[k]), model.QuxianCharudianYs[k]);
            }
            // The k-th kept sieve pairs with the k-th interpolated point, which goes first when the
            // interpolated curve reaches a larger size than any sieve.
            for (int k = 0; k < kept.Count; k++)
            {
                if (xLinkPoint) AddCharudian(k);
                AddPoint(model.Kongjings[kept[k]], model.XiaoyuKongjingtuZhiliangZongtuBaifenshus[kept[k]]);
                if (!xLinkPoint) AddCharudian(k);
            }
            return model;
        }
        #endregion

        #region tanxingmoliang_txt
        public static Tanxingmoliang_Txt_Gongcheng GetTanxingmoliang_Txt_Gongcheng(Encoding encode, List<byte> fileBytes)
        {
            return new Tanxingmoliang_Txt_Gongcheng()
            {
                TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 5),
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, 5, 15),
                WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 20, 10),
                BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 30, 10),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 40, 10),
            };
        }
        #endregion

        #region jichuangxishu_txt
        /// <summary>
        /// The last 100 bytes of a 基床系数 record (both versions) hold the curve choices: IsSelecteds1
        /// byte x 5, IsSelecteds2 byte x 5, QiexianGexianDians int16 x 5 x 4 (1-based point numbers,
        /// stage by stage), K01K02s float32 x 5 x 2, 10 bytes not read.
        /// </summary>
        private static void GetJichuangxishu_Txt_Xuanze(Jichuangxishu_Txt_Tuyang tuyang, List<byte> fileBytes, int indexP)
        {
            for (int i = 0; i < 5; i++)
            {
                tuyang.IsSelecteds1[i] = fileBytes[indexP + i] > 0;
                tuyang.IsSelecteds2[i] = fileBytes[indexP + 5 + i] > 0;
                for (int j = 0; j < 4; j++)
                {
                    tuyang.QiexianGexianDians[i, j] = ValueTools.GetInt16(fileBytes, indexP + 10 + (i * 4 + j) * 2);
                }
                for (int j = 0; j < 2; j++)
                {
                    tuyang.K01K02s[i, j] = ValueTools.GetFloat(fileBytes, indexP + 50 + (i * 2 + j) * 4);
                }
            }
        }

        /// <summary>
        /// A version-1 基床系数 sample (宏观压机, 7582-byte records: the 7482 bytes that
        /// GetJichuangxishu_Txt_Tuyang_v1 reads and the 100-byte curve choices) at
        /// indexP + index * dataLength, added to the project's samples.
        /// </summary>
        public static void GetHongguanyaji_Txt_Tuyang_V1(Encoding encode, Jichuangxishu_Txt_Gongcheng gongcheng, int indexP, int dataLength, int index,
            out Hongguanyaji_Txt_Tuyang tuyang, List<byte> cachefileBytes = null)
        {
            Jichuangxishu_Txt_Tuyang read = GetJichuangxishu_Txt_Tuyang_v1(encode, cachefileBytes, indexP + index * dataLength, index);
            tuyang = new Hongguanyaji_Txt_Tuyang();
            foreach (var property in typeof(Jichuangxishu_Txt_Tuyang).GetProperties())
            {
                property.SetValue(tuyang, property.GetValue(read, null), null);
            }
            GetJichuangxishu_Txt_Xuanze(tuyang, cachefileBytes, indexP + index * dataLength + 7482);
            lock (PrinterViewModel.lockObject)
            {
                gongcheng.Txt_Tuyangs.Add(tuyang);
            }
        }

        /// <summary>
        /// A version-2 基床系数 sample, 16592-byte records at indexP + index * dataLength, added to
        /// the project's samples. The layout is version 1's with 201 readings a stage:
        ///     0 .. 316 as version 1 (numbers, date and the ten 5-stage text arrays),
        ///   317 eight int16 blocks of 5 stages x 201 readings, 2010 bytes each, stored reading by
        ///       reading: K0Weiyas, K0Zhuyinglis, GujieKongyas (tenths), GujiePaishuis (hundredths),
        ///       JianqieWeiyaZengliangs, JianqieZhuyingliZengliangs, JianqieKongyas (tenths),
        ///       JianqiePaishuis (hundredths),
        /// 16397 Yingbians int16 x 5 (hundredths), 16407 Xielvs double x 5, 16447 Jiejus double x 5,
        /// 16487 IsShuipings byte x 5, 16492 the 100-byte curve choices.
        /// </summary>
        public static void GetJichuangxishu_Txt_Tuyang_V1(Encoding encode, Jichuangxishu_Txt_Gongcheng gongcheng, int indexP, int dataLength, int index,
            out Jichuangxishu_Txt_Tuyang tuyang, List<byte> cachefileBytes = null)
        {
            int p = indexP + index * dataLength;
            Jichuangxishu_Txt_Tuyang head = GetJichuangxishu_Txt_Tuyang_v1(encode, cachefileBytes, p, index);
            tuyang = new Jichuangxishu_Txt_Tuyang()
            {
                ShunxuIndex = index,
                GongchengBianhao = head.GongchengBianhao,
                TuyangBianhao = head.TuyangBianhao,
                KongzhiBizhi = head.KongzhiBizhi,
                ShiyanRiqi = head.ShiyanRiqi,
                Weiyas = head.Weiyas,
                QishiGaodus = head.QishiGaodus,
                GuhouGaodus = head.GuhouGaodus,
                QishiMianjis = head.QishiMianjis,
                GuhouMianjis = head.GuhouMianjis,
                Paishuiliangs = head.Paishuiliangs,
                JianqieSulvs = head.JianqieSulvs,
                QishiKongyas = head.QishiKongyas,
                GuhouKongyas = head.GuhouKongyas,
            };
            var blocks = new[] { tuyang.K0Weiyas, tuyang.K0Zhuyinglis, tuyang.GujieKongyas, tuyang.GujiePaishuis,
                tuyang.JianqieWeiyaZengliangs, tuyang.JianqieZhuyingliZengliangs, tuyang.JianqieKongyas, tuyang.JianqiePaishuis };
            var scales = new[] { 10f, 10f, 10f, 100f, 10f, 10f, 10f, 100f };
            for (int b = 0; b < blocks.Length; b++)
            {
                int stages = blocks[b].GetLength(0);
                for (int i = 0; i < stages; i++)
                {
                    for (int j = 0; j < blocks[b].GetLength(1); j++)
                    {
                        blocks[b][i, j] = ValueTools.GetInt16(cachefileBytes, p + 317 + b * 2010 + j * stages * 2 + i * 2) / scales[b];
                    }
                }
            }
            for (int i = 0; i < tuyang.Yingbians.Length; i++)
            {
                tuyang.Yingbians[i] = ValueTools.GetInt16(cachefileBytes, p + 16397 + i * 2) / 100f;
                tuyang.Xielvs[i] = ValueTools.GetDouble(cachefileBytes, p + 16407 + i * 8);
                tuyang.Jiejus[i] = ValueTools.GetDouble(cachefileBytes, p + 16447 + i * 8);
                tuyang.IsShuipings[i] = cachefileBytes[p + 16487 + i] > 0;
            }
            GetJichuangxishu_Txt_Xuanze(tuyang, cachefileBytes, p + 16492);
            lock (PrinterViewModel.lockObject)
            {
                gongcheng.Txt_Tuyangs.Add(tuyang);
            }
        }
        #endregion
    }
}
