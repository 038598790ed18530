/*
 * Decodes fixed-layout binary records from a byte list into model objects, reading each field at a
 * hard-coded offset from a start index the caller supplies. The three dat readers each fill scalar
 * fields and fixed-stride float or text arrays. Each then merges its measured points with a set of
 * stored curve points into CurveX_Lijings and CurveY_Baifenhanliangs, in an order chosen by
 * comparing the largest x of each set. The cgo reader decodes the cover block first, because its
 * Version2 byte picks the per-record size, then reads the sample count and walks the records one
 * after another. No method advances a cursor, so callers must pass the correct start index for
 * every record.
 */
using ExcelPrinter.Model;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using ExcelPrinter.Tools;
using ExcelPrinter.Model.Kelifenxi;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        #region dat

        //读入图样筒或系统比重计结果
        public static Kelifenxi_Dat_Tuyang_Bizhongji GetKelifenxi_Dat_Bizhongji(Encoding encode, List<byte> fileBytes, int fileBytesIndexP, int shunxuIndex)
        {
            // Reads one hydrometer record starting at fileBytesIndexP, and every offset below is
            // relative to that start. ShunxuIndex is stored exactly as passed in and is not read
            // from the bytes.
            Kelifenxi_Dat_Tuyang_Bizhongji model = new Kelifenxi_Dat_Tuyang_Bizhongji()
            {
                ShunxuIndex = shunxuIndex,
            };
            // Text fields are fixed-width and decoded with the caller's encoding: 15 bytes for the
            // number, 10 for the date, then 10-byte strings. Each float takes 4 bytes, so the
            // offsets step 0, 15, 25, 35, 45, 49, 59 and so on.
            model.TuyangBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 15);
            model.ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, fileBytesIndexP + 15, 10);
            model.Bizhongjihao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 25, 10);
            model.Liangtonghao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 35, 10);
            model.LiangtongGaodu = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 45);
            model.BizhongjiLeixing = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 49, 10);
            model.ZongtuZhiliangBaifenshu_Less01mm = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 59);
            model.ShituZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 63);
            model.Hanshuilv = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 67);
            model.BizhongjifaGantuZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 71);
            model.TuliBizhong = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 75);
            model.FensanjiJiaozhengzhi = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 79);
            model.BizhongJiaozhengXishu = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 83);

            #region Float数组4字节循环赋值
            // Array blocks start 40 bytes apart, from 87 up to 487, which leaves room for ten
            // 4-byte floats each. Element i of a block sits at its start plus i * 4, so
            // XuanyeWendus[2] is read at 127 + 8 = 135.
            for (int i = 0; i < model.XiachenShijians.Length; i++)
            {
                model.XiachenShijians[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 87 + i * 4);
            }
            for (int i = 0; i < model.XuanyeWendus.Length; i++)
            {
                model.XuanyeWendus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 127 + i * 4);
            }
            for (int i = 0; i < model.WeijiaozhengDushus.Length; i++)
            {
                model.WeijiaozhengDushus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 167 + i * 4);
            }
            for (int i = 0; i < model.WanyemianJiaozhengs.Length; i++)
            {
                model.WanyemianJiaozhengs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 207 + i * 4);
            }
            for (int i = 0; i < model.WenduJiaozhengs.Length; i++)
            {
                model.WenduJiaozhengs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 247 + i * 4);
            }
            for (int i = 0; i < model.JiaozhenghouCsxRs.Length; i++)
            {
                model.JiaozhenghouCsxRs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 287 + i * 4);
            }
            for (int i = 0; i < model.TuliLuojus.Length; i++)
            {
                model.TuliLuojus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 327 + i * 4);
            }
            for (int i = 0; i < model.Lijings.Length; i++)
            {
                model.Lijings[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 367 + i * 4);
            }
            for (int i = 0; i < model.TuzhongBaifenshus.Length; i++)
            {
                model.TuzhongBaifenshus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 407 + i * 4);
            }
            for (int i = 0; i < model.QuxianCharudianXs.Length; i++)
            {
                model.QuxianCharudianXs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 447 + i * 4);
            }
            for (int i = 0; i < model.QuxianCharudianYs.Length; i++)
            {
                model.QuxianCharudianYs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 487 + i * 4);
            }
            #endregion

            #region 图像数据
            //图样试验结果-比重计数据
            List<double> xOriginal = new List<double>();
            List<double> yOriginal = new List<double>();
            // Only pairs where both the diameter and the percentage are positive are kept.
            // xOriginal and yOriginal therefore always have equal length, but their indexes stop
            // matching the source arrays once an entry is skipped.
            for (int i = 0; i < model.Lijings.Length; i++)
            {
                if (model.Lijings[i] > 0 && model.TuzhongBaifenshus[i] > 0)
                {
                    xOriginal.Add(model.Lijings[i]);
                    yOriginal.Add(model.TuzhongBaifenshus[i]);
                }
            }
            // With no diameter that has a positive percentage, xMaxOriginal is 1 and yMaxOriginal
            // is 0, since Max throws on an empty list.
            double xMaxOriginal = xOriginal.Count > 0 ? xOriginal.Max() : 1;
            // Curve x values are treated as base-10 exponents, so the largest one is raised back
            // before comparing. A stored maximum of 0.3 gives about 1.995; against a measured
            // maximum of 2.0 that makes xLinkPoint false.
            double xMaxCharudian = Math.Pow(10, model.QuxianCharudianXs.Max());
            double yMaxOriginal = yOriginal.Count > 0 ? yOriginal.Max() : 0;
            double yMaxCharudian = model.QuxianCharudianYs.Max();
            // xLinkPoint decides, at every index of the merge loop below, whether the curve point
            // or the measured point is added first.
            bool xLinkPoint = xMaxCharudian > xMaxOriginal; //插点X轴交汇点
            //没有任何点超过100,增加默认点
            if (!(yMaxOriginal >= 100 || yMaxCharudian >= 100))
            {
                // Prepends (0, 100) only when neither set reaches 100. For example, maxima of 95
                // and 98 add it, while a single 100 in either set skips it.
                model.CurveX_Lijings.Add(0);
                model.CurveY_Baifenhanliangs.Add(100);
            }
            // Walks the filtered measured points and reads the curve arrays at the same index i,
            // so each step can emit up to two points. The x and y lists are always appended
            // together, which keeps them the same length.
            for (int i = 0; i < xOriginal.Count; i++)
            {
                if (xOriginal[i] > 0)
                {
                    // When the curve reaches beyond the largest measured x, the curve point at i
                    // goes before the measured one; otherwise the measured point comes first.
                    if (xLinkPoint)
                    {
                        // A curve point is added only when its exponent is positive, meaning 10^x
                        // is above 1. Its y is capped at 100, so 103.5 becomes 100.
                        if (model.QuxianCharudianXs[i] > 0)
                        {
                            model.CurveX_Lijings.Add(Math.Pow(10, model.QuxianCharudianXs[i]));
                            if (model.QuxianCharudianYs[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(model.QuxianCharudianYs[i]);
                            }
                        }
                        // Measured y values above 100 are capped to 100 the same way, so no
                        // plotted percentage exceeds 100.
                        if (yOriginal[i] > 0)
                        {
                            model.CurveX_Lijings.Add(xOriginal[i]);
                            if (yOriginal[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(yOriginal[i]);
                            }
                        }
                    }
                    else
                    {
                        // Measured point first in this branch, with the same cap at 100.
                        if (yOriginal[i] > 0)
                        {
                            model.CurveX_Lijings.Add(xOriginal[i]);
                            if (yOriginal[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(yOriginal[i]);
                            }
                        }
                        // Same curve-point rule as in the other branch, only placed after the
                        // measured point.
                        if (model.QuxianCharudianXs[i] > 0)
                        {
                            model.CurveX_Lijings.Add(Math.Pow(10, model.QuxianCharudianXs[i]));
                            if (model.QuxianCharudianYs[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(model.QuxianCharudianYs[i]);
                            }
                        }
                    }
                }
            }
            #endregion

            return model;
        }

        //读入筛细系统比重计结果
        public static Kelifenxi_Dat_Tuyang_ShaixiBizhongji GetKelifenxi_Dat_ShaixiBizhongji(Encoding encode, List<byte> fileBytes, int fileBytesIndexP, int shunxuIndex)
        {
            // Follows the same pattern as the hydrometer reader but with a different layout. The
            // type string moves to 45, ahead of the height float at 55, and BizhongJiaozhengXishu
            // is an 8-byte double at 59, which shifts every later field by four bytes.
            Kelifenxi_Dat_Tuyang_ShaixiBizhongji model = new Kelifenxi_Dat_Tuyang_ShaixiBizhongji()
            {
                ShunxuIndex = shunxuIndex,
            };
            model.TuyangBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 15);
            model.ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, fileBytesIndexP + 15, 10);
            model.Bizhongjihao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 25, 10);
            model.Liangtonghao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 35, 10);
            model.BizhongjiLeixing = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 45, 10);
            model.LiangtongGaodu = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 55);
            model.BizhongJiaozhengXishu = ValueTools.GetDouble(fileBytes, fileBytesIndexP + 59);
            model.Zongtuzhong = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 67);
            model.FengganZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 71);
            model.Hanshuilv = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 75);
            model.TuliBizhong = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 79);
            model.XishaiFenxituZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 83);
            model.BizhongjifaGantuZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 87);
            model.FensanjiJiaozhengzhi = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 91);

            #region Float数组4字节循环赋值
            // The float blocks start 40 bytes apart, from 95 up to 335, with room for ten floats
            // each.
            for (int i = 0; i < model.XiachenShijians.Length; i++)
            {
                model.XiachenShijians[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 95 + i * 4);
            }
            for (int i = 0; i < model.XuanyeWendus.Length; i++)
            {
                model.XuanyeWendus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 135 + i * 4);
            }
            for (int i = 0; i < model.WeijiaozhengDushus.Length; i++)
            {
                model.WeijiaozhengDushus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 175 + i * 4);
            }
            for (int i = 0; i < model.WanyemianJiaozhengs.Length; i++)
            {
                model.WanyemianJiaozhengs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 215 + i * 4);
            }
            for (int i = 0; i < model.WenduJiaozhengs.Length; i++)
            {
                model.WenduJiaozhengs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 255 + i * 4);
            }
            for (int i = 0; i < model.Lijings.Length; i++)
            {
                model.Lijings[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 295 + i * 4);
            }
            for (int i = 0; i < model.BizhongjiTuzhongBaifenshus.Length; i++)
            {
                model.BizhongjiTuzhongBaifenshus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 335 + i * 4);
            }
            #endregion

            #region Float筛孔数组2*4字节循环赋值
            // Each Kongjings entry is an 8-byte text field parsed as a number, not a binary float.
            // The block from 375 to 455 therefore holds ten of them.
            for (int i = 0; i < model.Kongjings.Length; i++)
            {
                model.Kongjings[i] = ValueTools.GetStringFloat(encode, fileBytes, fileBytesIndexP + 375 + i * 8, 8);
            }
            #endregion

            #region Float数组4字节循环赋值
            for (int i = 0; i < model.LiushaituZhiliangs.Length; i++)
            {
                model.LiushaituZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 455 + i * 4);
            }
            for (int i = 0; i < model.ShaixiTuzhongBaifenshus.Length; i++)
            {
                model.ShaixiTuzhongBaifenshus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 495 + i * 4);
            }
            // QuxianCharudianXs gets 80 bytes, from 535 to 615, which is room for twenty floats
            // and twice the size of the other blocks; QuxianCharudianYs follows at 615.
            for (int i = 0; i < model.QuxianCharudianXs.Length; i++)
            {
                model.QuxianCharudianXs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 535 + i * 4);
            }
            for (int i = 0; i < model.QuxianCharudianYs.Length; i++)
            {
                model.QuxianCharudianYs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 615 + i * 4);
            }
            #endregion

            #region 图像数据
            //图样试验结果-比重计数据
            List<double> xOriginal = new List<double>();
            List<double> yOriginal = new List<double>();
            //图样试验结果-筛孔法紧贴在流筛土前面（筛孔为X轴）
            for (int i = 0; i < model.Kongjings.Length; i++)
            {
                if (model.Kongjings[i] > 0 && model.ShaixiTuzhongBaifenshus[i] > 0)
                {
                    xOriginal.Add(model.Kongjings[i]);
                    yOriginal.Add(model.ShaixiTuzhongBaifenshus[i]);
                }
            }
            //比重计部分追加到后面
            for (int i = 0; i < model.Lijings.Length; i++)
            {
                if (model.Lijings[i] > 0 && model.BizhongjiTuzhongBaifenshus[i] > 0)
                {
                    // Each hydrometer percentage is rescaled by BizhongjifaGantuZhiliang /
                    // Zongtuzhong before it joins the list. For example, 80 with 30 and 50 gives
                    // 80 * 30 / 50 = 48.
                    xOriginal.Add(model.Lijings[i]);
                    yOriginal.Add(model.BizhongjiTuzhongBaifenshus[i] * model.BizhongjifaGantuZhiliang / model.Zongtuzhong); //比重计含筛底总通过百分数 /总图重 =通过百分数
                }
            }
            double xMaxOriginal = xOriginal.Count > 0 ? xOriginal.Max() : 1; //防止图样试验结果所有筛结果为0导致异常
            // As in the hydrometer reader, the largest stored exponent is raised to a power of ten
            // and then compared with the largest measured x.
            double xMaxCharudian = Math.Pow(10, model.QuxianCharudianXs.Max());
            double yMaxOriginal = yOriginal.Count > 0 ? yOriginal.Max() : 0;
            double yMaxCharudian = model.QuxianCharudianYs.Max();
            bool xLinkPoint = xMaxCharudian > xMaxOriginal; //插点X轴交汇点

            //没有任何点超过100,增加默认点
            if (!(yMaxOriginal >= 100 || yMaxCharudian >= 100))
            {
                // Adds the default start point (0, 100) only if no measured or curve y reaches
                // 100.
                model.CurveX_Lijings.Add(0);
                model.CurveY_Baifenhanliangs.Add(100);
            }

            // This merge matches the hydrometer reader's. Index i runs over the combined sieve and
            // hydrometer list while reading the curve arrays at the same i, so those arrays need
            // at least xOriginal.Count entries or the indexer throws.
            for (int i = 0; i < xOriginal.Count; i++)
            {
                if (xOriginal[i] > 0)
                {
                    // The curve point is added first here because the curve extends past every
                    // measured x.
                    if (xLinkPoint)
                    {
                        if (model.QuxianCharudianXs[i] > 0)
                        {
                            model.CurveX_Lijings.Add(Math.Pow(10, model.QuxianCharudianXs[i]));
                            if (model.QuxianCharudianYs[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(model.QuxianCharudianYs[i]);
                            }
                        }
                        // The measured point follows, with y capped at 100.
                        if (yOriginal[i] > 0)
                        {
                            model.CurveX_Lijings.Add(xOriginal[i]);
                            if (yOriginal[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(yOriginal[i]);
                            }
                        }
                    }
                    else
                    {
                        // Measured point first, capped at 100.
                        if (yOriginal[i] > 0)
                        {
                            model.CurveX_Lijings.Add(xOriginal[i]);
                            if (yOriginal[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(yOriginal[i]);
                            }
                        }
                        // The curve point follows, added only for a positive exponent and capped
                        // at 100.
                        if (model.QuxianCharudianXs[i] > 0)
                        {
                            model.CurveX_Lijings.Add(Math.Pow(10, model.QuxianCharudianXs[i]));
                            if (model.QuxianCharudianYs[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(model.QuxianCharudianYs[i]);
                            }
                        }
                    }
                }
            }
            #endregion

            return model;
        }

        //读入筛细系统移液法结果
        public static Kelifenxi_Dat_Tuyang_ShaixiYiyeguan GetKelifenxi_Dat_ShaixiYiyeguan(Encoding encode, List<byte> fileBytes, int fileBytesIndexP, int shunxuIndex)
        {
            // Reads the pipette-method layout. After the 15-byte number and the 10-byte date come
            // a 10-byte and an 8-byte string, then eight floats at 43 through 71.
            Kelifenxi_Dat_Tuyang_ShaixiYiyeguan model = new Kelifenxi_Dat_Tuyang_ShaixiYiyeguan()
            {
                ShunxuIndex = shunxuIndex,
            };
            model.TuyangBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 15);
            model.ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, fileBytesIndexP + 15, 10);
            model.Bizhongjihao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 25, 10);
            model.Shiyanzhe = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 35, 8);
            model.XuanyeZongtiji = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 43);
            model.XiguanTiji = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 47);
            model.Hanshuilv = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 51);
            model.XiguanfaTuZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 55);
            model.ShaixifaTuZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 59);
            model.GantuZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 63);
            model.TuliBizhong = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 67);
            model.ZongtuZhiliang = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 71);

            #region Float数组4字节循环赋值
            // The blocks here are smaller than in the other readers. Lijings spans 16 bytes, room
            // for four floats, and Beihaos holds four 8-byte strings from 91 to 123.
            for (int i = 0; i < model.Lijings.Length; i++)
            {
                model.Lijings[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 75 + i * 4);
            }
            #endregion

            #region String数组8字节循环赋值
            for (int i = 0; i < model.Beihaos.Length; i++)
            {
                model.Beihaos[i] = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 91 + i * 8, 8);
            }
            #endregion

            #region Float数组4字节循环赋值
            // Five 16-byte blocks of four floats each follow back to back, from 123 to 203.
            for (int i = 0; i < model.BeiTuZhiliangs.Length; i++)
            {
                model.BeiTuZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 123 + i * 4);
            }
            for (int i = 0; i < model.BeiZhiliangs.Length; i++)
            {
                model.BeiZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 139 + i * 4);
            }
            for (int i = 0; i < model.XiguanneiTuZhiliangs.Length; i++)
            {
                model.XiguanneiTuZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 155 + i * 4);
            }
            for (int i = 0; i < model.LiangtongneiTuZhiliangs.Length; i++)
            {
                model.LiangtongneiTuZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 171 + i * 4);
            }
            for (int i = 0; i < model.TuzhiliangBaifenshus.Length; i++)
            {
                model.TuzhiliangBaifenshus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 187 + i * 4);
            }
            #endregion

            #region Float筛孔数组2*4字节循环赋值
            // Eight 8-byte text entries parsed as numbers, from 203 to 267.
            for (int i = 0; i < model.Kongjings.Length; i++)
            {
                model.Kongjings[i] = ValueTools.GetStringFloat(encode, fileBytes, fileBytesIndexP + 203 + i * 8, 8);
            }
            #endregion

            #region Float数组4字节循环赋值
            // Five 32-byte blocks of eight floats each run from 267 to 427.
            for (int i = 0; i < model.LiushaituZhiliangs.Length; i++)
            {
                model.LiushaituZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 267 + i * 4);
            }
            for (int i = 0; i < model.LeijiLiushaituZhiliangs.Length; i++)
            {
                model.LeijiLiushaituZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 299 + i * 4);
            }
            for (int i = 0; i < model.XiaoyuKongjingTuZhiliangs.Length; i++)
            {
                model.XiaoyuKongjingTuZhiliangs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 331 + i * 4);
            }
            for (int i = 0; i < model.XiaoyuKongjingTuZhiliangBaifenshus.Length; i++)
            {
                model.XiaoyuKongjingTuZhiliangBaifenshus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 363 + i * 4);
            }
            for (int i = 0; i < model.XiaoyuKongjingZongtuZhiliangBaifenshus.Length; i++)
            {
                model.XiaoyuKongjingZongtuZhiliangBaifenshus[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 395 + i * 4);
            }
            // The curve exponents take 64 bytes, which is room for sixteen floats; the y values
            // start at 491.
            for (int i = 0; i < model.QuxianCharudianXs.Length; i++)
            {
                model.QuxianCharudianXs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 427 + i * 4);
            }
            for (int i = 0; i < model.QuxianCharudianYs.Length; i++)
            {
                model.QuxianCharudianYs[i] = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 491 + i * 4);
            }
            #endregion

            #region 图像数据
            //图样试验结果-筛孔法数据
            List<double> xOriginal = new List<double>();
            List<double> yOriginal = new List<double>();
            //图样试验结果-筛孔法紧贴在流筛土前面（筛孔为X轴）
            for (int i = 0; i < model.Kongjings.Length; i++)
            {
                // Sieve points use XiaoyuKongjingZongtuZhiliangBaifenshus as y without rescaling,
                // unlike the combined sieve and hydrometer reader, which scales its second set.
                if (model.Kongjings[i] > 0 && model.XiaoyuKongjingZongtuZhiliangBaifenshus[i] > 0)
                {
                    xOriginal.Add(model.Kongjings[i]);
                    yOriginal.Add(model.XiaoyuKongjingZongtuZhiliangBaifenshus[i]);
                }
            }
            //图样试验结果-移液管部分追加到筛孔部分后面（粒径为X轴）
            for (int i = 0; i < model.Lijings.Length; i++)
            {
                // Pipette points are appended after the sieve points, with TuzhiliangBaifenshus
                // taken as-is.
                if (model.Lijings[i] > 0 && model.TuzhiliangBaifenshus[i] > 0)
                {
                    xOriginal.Add(model.Lijings[i]);
                    yOriginal.Add(model.TuzhiliangBaifenshus[i]);
                }
            }

            // With no sieve or pipette point that has a positive percentage, xMaxOriginal is 1 and
            // yMaxOriginal is 0, since Max throws on an empty list.
            double xMaxOriginal = xOriginal.Count > 0 ? xOriginal.Max() : 1;
            // For example, a stored exponent maximum of 1.0 gives 10. With a largest measured x of
            // 2, xLinkPoint is true and the curve point is placed first at each index.
            double xMaxCharudian = Math.Pow(10, model.QuxianCharudianXs.Max());
            double yMaxOriginal = yOriginal.Count > 0 ? yOriginal.Max() : 0;
            double yMaxCharudian = model.QuxianCharudianYs.Max();
            bool xLinkPoint = xMaxCharudian > xMaxOriginal; //插点X轴交汇点
            //没有任何点超过100,增加默认点
            if (!(yMaxOriginal >= 100 || yMaxCharudian >= 100))
            {
                // The default start point is added only when no y in either set reaches 100.
                model.CurveX_Lijings.Add(0);
                model.CurveY_Baifenhanliangs.Add(100);
            }

            // The same merge as the other two readers, indexing the curve arrays by position in
            // the combined list, with every y capped at 100.
            for (int i = 0; i < xOriginal.Count; i++)
            {
                if (xOriginal[i] > 0)
                {
                    // Curve point before measured point.
                    if (xLinkPoint)
                    {
                        if (model.QuxianCharudianXs[i] > 0)
                        {
                            model.CurveX_Lijings.Add(Math.Pow(10, model.QuxianCharudianXs[i]));
                            if (model.QuxianCharudianYs[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(model.QuxianCharudianYs[i]);
                            }
                        }
                        if (yOriginal[i] > 0)
                        {
                            model.CurveX_Lijings.Add(xOriginal[i]);
                            if (yOriginal[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(yOriginal[i]);
                            }
                        }
                    }
                    else
                    {
                        // Measured point before curve point.
                        if (yOriginal[i] > 0)
                        {
                            model.CurveX_Lijings.Add(xOriginal[i]);
                            if (yOriginal[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(yOriginal[i]);
                            }
                        }
                        if (model.QuxianCharudianXs[i] > 0)
                        {
                            model.CurveX_Lijings.Add(Math.Pow(10, model.QuxianCharudianXs[i]));
                            if (model.QuxianCharudianYs[i] > 100)
                            {
                                model.CurveY_Baifenhanliangs.Add(100);
                            }
                            else
                            {
                                model.CurveY_Baifenhanliangs.Add(model.QuxianCharudianYs[i]);
                            }
                        }
                    }
                }
            }
            #endregion

            return model;
        }

        #endregion

        #region cgo

        //读入*.cgo封面部分内容
        private static Kelifenxi_Cgo GetKelifenxi_Cgo(Encoding encode, List<byte> fileBytes, int fileBytesIndexP)
        {
            // Reads the cover block. Two single bytes are cast straight to the SHIYANLEIXING and
            // BIZHONGJILEIXING enums, so a byte outside the defined members gives an unnamed enum
            // value rather than an error. IsBiaozhun is true only for byte 1. GuoshaiLijing is 6
            // bytes of text parsed as a number, and RengongFenleiBiaozhun is 298 bytes of text.
            // Version1 is a one-byte string at 353 and Version2 is the raw byte at 354, so the
            // cover spans 355 bytes.
            Kelifenxi_Cgo model = new Kelifenxi_Cgo()
            {
                GongchengBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 15),
                ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, fileBytesIndexP + 15, 10),
                ShiyanLeixing = (SHIYANLEIXING)fileBytes[fileBytesIndexP + 25],
                BizhongjiLeixing = (BIZHONGJILEIXING)fileBytes[fileBytesIndexP + 26],
                BizhongjiBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 27, 10),
                IsBiaozhun = fileBytes[fileBytesIndexP + 37] == 1 ? true : false,
                GuoshaiLijing = ValueTools.GetStringFloat(encode, fileBytes, fileBytesIndexP + 38, 6),
                WanyemianJiaozheng = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 44),
                FensanjiJiaozheng = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 48),
                FenleiBiaozhunIndex = fileBytes[fileBytesIndexP + 52],
                TuyangZongshu = ValueTools.GetInt16(fileBytes, fileBytesIndexP + 53),
                RengongFenleiBiaozhun = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 55, 298),
                Version1 = ValueTools.GetString(encode, fileBytes, fileBytesIndexP + 353, 1),
                Version2 = fileBytes[fileBytesIndexP + 354],
            };
            return model;
        }

        //读入*.cgo全部封面+数据
        public static Kelifenxi_Cgo GetKelifenxi_Cgo(Encoding encode, List<byte> fileBytes)
        {
            // The cover starts at byte 199 and must be read before the records, because its
            // Version2 byte sets the record size below.
            var model = GetKelifenxi_Cgo(encode, fileBytes, 199);
            // The sample count and LijingJishu are 16-bit values near the start of the file and do
            // not depend on the cover.
            model.ShiyangShuliang = ValueTools.GetInt16(fileBytes, 0);//样品数量
            model.LijingJishu = ValueTools.GetInt16(fileBytes, 9);//粒径计数，颗粒大小（用于首批多级筛析统计粒径数量）
            // The result header is read from offset 49 into the same model, before any record is
            // read.
            SetKelifenxi_Cgo_Chengguo_Biaotou(model, encode, fileBytes, 49);
            int tuyangltsj = 0;//图样*.cgo每条图样筛余试验数据存储字节数
            // Version2 20 maps to version 2 with 116-byte records, and 30 maps to version 3 with
            // 308 bytes. Any other value, 0 included, maps to version 1 with 107 bytes.
            switch (model.Version2)
            {
                case 20:
                    model.Version = 2;
                    tuyangltsj = 116;
                    break;
                case 30:
                    model.Version = 3;
                    tuyangltsj = 308;
                    break;
                default:
                    model.Version = 1;
                    tuyangltsj = 107;
                    break;
            }
            // Records start at 599 and follow one another with no gap. With version 3, sample i =
            // 2 begins at 599 + 2 * 308 = 1215. A zero or negative count reads no record.
            for (int i = 0; i < model.ShiyangShuliang; i++)//读入每个图样计算结果
            {
                // Each record model's constructor gets the same version value that set tuyangltsj.
                var tuyangmodel = new Kelifenxi_Cgo_Tuyang_Chengguo(model.Version);
                SetKelifenxi_Cgo_Chengguo(tuyangmodel, encode, fileBytes, 599 + i * tuyangltsj);
                model.Datas.Add(tuyangmodel);
            }
            return model;
        }
        #endregion
    }
}
