/*
 * Fills the text of Excel template cells with values from parsed soil-test samples, then prints
 * the finished workbook, as part of the printer window's view model. Each GetItemDataString
 * overload takes a cell's format string and a list of placeholder names in which name i belongs to
 * {i}. It builds one argument per name, either by reading the sample property of that name through
 * reflection or by computing a value from the sample's series, and then calls string.Format. Some
 * overloads return null when no placeholder got data. ToPrint picks the exporter for the current
 * DataType and opens the exported file in Excel's print preview. GetMergedCellAnchor, ShowProgress
 * and SaveAsLizheng cover picture placement, progress bar state and the save dialog.
 */
using Microsoft.Win32;
using ExcelPrinter.Tools;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Core;
using ExcelPrinter.Model.Gujie;
using ExcelPrinter.Model.Cyrivex;
using Microsoft.Office.Interop.Excel;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;
using PM.Metro.Controls;
using ExcelPrinter.Model.K0;
using ExcelPrinter.Model.Wucexian;
using ExcelPrinter.Model.Zhijian;
using ExcelPrinter.Model.Fanfujian;
using ExcelPrinter.Model.Jichuangxishu;
using ExcelPrinter.Model.Tanxingmoliang;
using ExcelPrinter.Model.Kelifenxi;
using System.Windows;

namespace ExcelPrinter
{
    #region 打印机界面对应的ViewModel
    /// <summary>
    /// 打印机界面对应的ViewModel
    /// </summary>
    public partial class PrinterViewModel : PropertyChangedBase
    {
        #region 私有方法

        #region 获取每项数据

        /// <summary>
        /// 获取固结每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Gujie_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            // par holds one argument per placeholder name, so names[i], canshu1s[i] and
            // canshu2s[i] all describe placeholder {i}. Both parameter lists are indexed by i and
            // must be at least as long as names. A slot whose name is not handled, or whose
            // condition fails, stays null, and string.Format writes a null argument as an empty
            // string, so that spot in the cell is left blank.
            object[] par = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "ZuankongBianhao":
                    case "Pc":
                    case "Cc":
                    case "Cs":
                    case "Kongxibi":
                    case "ZizhongYali":
                        // Reflection reads the sample property whose name equals the placeholder
                        // name, so every case listed here must match a public property on the
                        // sample type exactly. A name with no such property makes GetProperty
                        // return null and the call fail.
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang,null);
                        break;
                    case "Ocr":
                        // Without a positive ZizhongYali the ratio is skipped and the slot stays
                        // blank, so there is no division by zero or negative value. For example,
                        // Pc 200 and ZizhongYali 80 give 2.5.
                        if (tuyang.ZizhongYali > 0)
                        {
                            par[i] = tuyang.Pc / tuyang.ZizhongYali;
                        }
                        break;
                    case "Av":
                        List<float> yalis = tuyang.Yalis.ToList();
                        // Putting "0" in front lets an empty parameter parse as 0 and leaves
                        // ordinary numbers unchanged: "" becomes "0" = 0, "100" becomes "0100" =
                        // 100 and ".5" becomes "0.5".
                        float canshu1 = Convert.ToSingle("0" + canshu1s[i]);
                        float canshu2 = Convert.ToSingle("0" + canshu2s[i]);
                        // IndexOf needs an exact float match and takes the first occurrence, so
                        // the parameter must equal one of the loaded pressures exactly. If either
                        // pressure is missing, the result is -1 and the value is left blank.
                        int index1 = yalis.IndexOf(canshu1);
                        int index2 = yalis.IndexOf(canshu2);
                        if (index1 > -1 & index2 > -1)
                        {
                            // Kongxibis is read at the same positions as Yalis, so the two arrays
                            // are parallel. With Yalis [50, 100, 200, 400], Kongxibis [0.90, 0.86,
                            // 0.82, 0.78] and parameters "100" and "200", the indexes are 1 and 2,
                            // and the result is (0.86 − 0.82) / (200 − 100) = 0.0004.
                            float kxb1 = tuyang.Kongxibis[index1];
                            float kxb2 = tuyang.Kongxibis[index2];
                            //a=(e0-e1)/(p1-p0)
                            par[i] = (kxb1 - kxb2) / (canshu2 - canshu1);
                        }
                        break;
                    case "Es":
                        List<float> yalis1 = tuyang.Yalis.ToList();
                        float canshu3 = Convert.ToSingle("0" + canshu1s[i]);
                        float canshu4 = Convert.ToSingle("0" + canshu2s[i]);
                        int index3 = yalis1.IndexOf(canshu3);
                        int index4 = yalis1.IndexOf(canshu4);
                        if (index3 > -1 & index4 > -1)
                        {
                            float kxb1 = tuyang.Kongxibis[index3];
                            float kxb2 = tuyang.Kongxibis[index4];
                            // Uses the same slope between the two chosen pressures as the Av case
                            // and divides (1 + the sample's Kongxibi) by it. With the slope of
                            // 0.0004 above and Kongxibi 0.9, this gives 1.9 / 0.0004 = 4750. If
                            // the two void ratios are equal, the slope is 0 and float division
                            // gives infinity.
                            par[i] = (1 + tuyang.Kongxibi) / ((kxb1 - kxb2) / (canshu4 - canshu3));
                        }
                        break;
                    case "d0":
                        {
                            int beginIndex = -1;
                            // Finds the first place where two neighbouring pressures equal the two
                            // parameters in order. The step's value sits at the second position (j
                            // + 1). With Yalis [50, 100, 200, 400] and parameters "100" and "200",
                            // the match is at j = 1, so index 2 is read. These parameters are
                            // converted without the "0" prefix, so they must not be empty.
                            for (int j = 0; j < tuyang.Yalis.Length - 1; j++)
                            {
                                if (tuyang.Yalis[j] == Convert.ToSingle(canshu1s[i]) && tuyang.Yalis[j + 1] == Convert.ToSingle(canshu2s[i]))
                                {
                                    beginIndex = j + 1;
                                    break;
                                }
                            }
                            if (beginIndex > -1)
                            {
                                // T90Jieju is indexed like Yalis. If no neighbouring pair matches,
                                // beginIndex stays -1 and the slot stays blank.
                                par[i] = tuyang.T90Jieju[beginIndex];
                                break;
                            }
                        }
                        break;
                    case "t90":
                        {
                            int beginIndex1 = -1;
                            // Uses the same neighbouring-pressure search as d0, but reads T90 at
                            // the second pressure of the matched step.
                            for (int j = 0; j < tuyang.Yalis.Length - 1; j++)
                            {
                                if (tuyang.Yalis[j] == Convert.ToSingle(canshu1s[i]) && tuyang.Yalis[j + 1] == Convert.ToSingle(canshu2s[i]))
                                {
                                    beginIndex1 = j + 1;
                                    break;
                                }
                            }
                            if (beginIndex1 > -1)
                            {
                                par[i] = tuyang.T90[beginIndex1];
                                break;
                            }
                        }
                        break;
                    case "Cv":
                        // For a sample marked IsShuiping, the literal text "Cv" in the cell
                        // becomes "CH". Only the local copy of format changes, so later cells
                        // still get the template's own text. The coefficient itself still comes
                        // from the Cv array.
                        if (tuyang.IsShuiping)
                        {
                            format = format.Replace("Cv", "CH");
                        }
                        int beginIndex2 = -1;
                        // Uses the same neighbouring-pressure search as d0 and t90. The
                        // coefficient is taken at the second pressure of the matched step.
                        for (int j = 0; j < tuyang.Yalis.Length - 1; j++)
                        {
                            if (tuyang.Yalis[j] == Convert.ToSingle(canshu1s[i]) && tuyang.Yalis[j + 1] == Convert.ToSingle(canshu2s[i]))
                            {
                                beginIndex2 = j + 1;
                                break;
                            }
                        }
                        if (beginIndex2 > -1)
                        {
                            par[i] = tuyang.Cv[beginIndex2];
                        }
                        break;
                    default:
                        break;
                }
            }
            return string.Format(format, par);
        }

        /// <summary>
        /// 获取三轴每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Cyrivex_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                    case "ZuankongBianhao":
                    case "Nianjuli_Zhu":
                    case "Nianjuli_Youxiao":
                    case "Mocajiao_Zhu":
                    case "Mocajiao_Youxiao":
                        // These six names are read as they are from the sample. The two
                        // stress-path values below are derived from the path's slope and intercept
                        // instead.
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        break;
                    case "LujingNianjuli_Youxiao":
                        // The stress path (p′, q) has slope sin φ′ and intercept c′·cos φ′, so the
                        // effective cohesion is the intercept over cos φ′. For example, slope 0.5
                        // and intercept 10 give 10 / 0.866 ≈ 11.55.
                        par[i] = tuyang.YingliLujingJieju / Math.Cos(Math.Asin(tuyang.YingliLujingXielv));
                        break;
                    case "LujingMocajiao_Youxiao":
                        // The stress-path slope is sin φ′, turned into an angle in degrees. For
                        // example, a slope of 0.5 gives asin(0.5) = 30°.
                        par[i] = Math.Asin(tuyang.YingliLujingXielv) * 180 / Math.PI;
                        break;
                    default:
                        break;
                }
            }
            return string.Format(format, par);
        }

        /// <summary>
        /// 获取三轴K0每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Cyrivex_K0_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            // Only the sample and borehole numbers are filled in. Every other placeholder name in
            // the cell stays blank.
            object[] par = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                    case "ZuankongBianhao":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        break;
                    default:
                        break;
                }
            }
            return string.Format(format, par);
        }

        /// <summary>
        /// 获取无侧限每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Wucexian_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                    case "Lingmindu":
                    case "Qu0":
                    case "Qu1":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        break;
                    default:
                        break;
                }
            }
            return string.Format(format, par);
        }

        /// <summary>
        /// 获取直剪每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Zhijian_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                    case "Mocajiao":
                    case "Nianjuli":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        break;
                    default:
                        break;
                }
            }
            return string.Format(format, par);
        }

        /// <summary>
        /// 获取反复剪每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Fanfujian_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                    case "Mocajiao_Fengzhi":
                    case "Nianjuli_Fengzhi":
                    case "Mocajiao_Canzhi":
                    case "Nianjuli_Canzhi":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        break;
                    default:
                        break;
                }
            }
            return string.Format(format, par);
        }

        /// <summary>
        /// 获取K0每项数据
        /// </summary>
        /// <param name="item">试样项</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(K0_Txt_TuyangItem item, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                        par[i] = item.GetType().GetProperty(str).GetValue(item, null);
                        break;
                    case "K0":
                        // The item has no K0 property of its own. Placeholder "K0" shows the first
                        // slope, Xielv1, and "K01" shows the second, Xielv2.
                        par[i] = item.Xielv1;
                        break;
                    case "K01":
                        par[i] = item.Xielv2;
                        break;
                    default:
                        break;
                }
            }
            return string.Format(format, par);
        }

        /// <summary>
        /// 获取基床系数每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Jichuangxishu_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            // isAllEmpty stays true until some placeholder gets data. When it is still true at the
            // end, the method returns null instead of a formatted string. A TuyangBianhao
            // placeholder always clears it, so a cell that has one never yields null.
            bool isAllEmpty = true;
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        isAllEmpty = false;
                        break;
                    case "K01":
                        // An empty parameter asks for the mean of column 0 over the rows flagged
                        // in IsSelecteds2. For example, selected values 20 and 30 give 25. Any
                        // selected row counts as data, even one whose value is 0.
                        if (canshu1s[i] == "")
                        {
                            //求平均值
                            float val = 0;
                            float num = 0;
                            for (int j = 0; j < tuyang.IsSelecteds2.Length; j++)
                            {
                                if (tuyang.IsSelecteds2[j])
                                {
                                    val += tuyang.K01K02s[j, 0];
                                    num++;
                                    isAllEmpty = false;
                                }
                            }
                            par[i] = val / num;
                        }
                        else
                        {
                            // A non-empty parameter is a 1-based row number, so "2" reads row
                            // index 1. The number must fall inside IsSelecteds2, or the array
                            // access throws.
                            int index = Convert.ToInt32(canshu1s[i]) - 1;
                            // An unselected row leaves the slot blank. A selected row is always
                            // written, but it only counts as data when its value is above 0.
                            if (tuyang.IsSelecteds2[index])
                            {
                                par[i] = tuyang.K01K02s[index, 0];
                                if (tuyang.K01K02s[index, 0] > 0)
                                {
                                    isAllEmpty = false;
                                }
                            }
                        }
                        break;
                    case "K02":
                        // Same as K01, but reads column 1 of K01K02s: an empty parameter averages
                        // the selected rows, and a number picks one 1-based row.
                        if (canshu1s[i] == "")
                        {
                            //求平均值
                            float val = 0;
                            float num = 0;
                            for (int j = 0; j < tuyang.IsSelecteds2.Length; j++)
                            {
                                if (tuyang.IsSelecteds2[j])
                                {
                                    val += tuyang.K01K02s[j, 1];
                                    num++;
                                    isAllEmpty = false;
                                }
                            }
                            par[i] = val / num;
                        }
                        else
                        {
                            int index = Convert.ToInt32(canshu1s[i]) - 1;
                            if (tuyang.IsSelecteds2[index])
                            {
                                par[i] = tuyang.K01K02s[index, 1];
                                if (tuyang.K01K02s[index, 1] > 0)
                                {
                                    isAllEmpty = false;
                                }
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
            if (!isAllEmpty)
            {
                return string.Format(format, par);
            }
            // Null tells the caller that the cell had no usable data for this sample, which is
            // different from a cell written with blanks.
            return null;
        }

        /// <summary>
        /// 获取弹性模量每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Tanxingmoliang_Txt_Tuyang tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            // Both handled names clear isAllEmpty even if the property value is null, so null
            // comes back only when the cell has neither name.
            bool isAllEmpty = true;
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                    case "TanxingMoliang":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        isAllEmpty = false;
                        break;
                    default:
                        break;
                }
            }
            if (!isAllEmpty)
            {
                return string.Format(format, par);
            }
            return null;
        }

        /// <summary>
        /// 获取颗粒分析筛析每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Kelifenxi_Dat_Tuyang_Shaixi tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            // Both handled names clear isAllEmpty. Null is returned only when the cell has neither
            // TuyangBianhao nor Dn, so a Dn value still counts as data.
            bool isAllEmpty = true;
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        isAllEmpty = false;
                        break;
                    case "Dn":
                        // Each Dn placeholder takes its percentage from its own parameter.
                        par[i] = tuyang.Chengguo.GetDn(Convert.ToSingle(canshu1s[i]));
                        isAllEmpty = false;
                        break;
                    default:
                        break;
                }
            }
            if (!isAllEmpty)
            {
                return string.Format(format, par);
            }
            return null;
        }

        /// <summary>
        /// 获取颗粒分析比重计每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Kelifenxi_Dat_Tuyang_Bizhongji tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            bool isAllEmpty = true;
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        isAllEmpty = false;
                        break;
                    case "Dn":
                        // As with sieve analysis, each Dn placeholder passes its own parsed
                        // canshu1s[i] to GetDn on the sample's Chengguo.
                        par[i] = tuyang.Chengguo.GetDn(Convert.ToSingle(canshu1s[i]));
                        isAllEmpty = false;
                        break;
                    default:
                        break;
                }
            }
            if (!isAllEmpty)
            {
                return string.Format(format, par);
            }
            return null;
        }

        /// <summary>
        /// 获取颗粒分析筛析比重计每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Kelifenxi_Dat_Tuyang_ShaixiBizhongji tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            bool isAllEmpty = true;
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        isAllEmpty = false;
                        break;
                    case "Dn":
                        // When Chengguo is missing, the Dn slot stays blank but still counts as
                        // data, so the cell is written with an empty value rather than skipped.
                        if (tuyang.Chengguo != null)
                        {
                            par[i] = tuyang.Chengguo.GetDn(Convert.ToSingle(canshu1s[i]));
                        }
                        isAllEmpty = false;
                        break;
                    default:
                        break;
                }
            }
            if (!isAllEmpty)
            {
                return string.Format(format, par);
            }
            return null;
        }

        /// <summary>
        /// 获取颗粒分析筛析移液管每项数据
        /// </summary>
        /// <param name="tuyang">试样</param>
        /// <param name="format">excel的单元格</param>
        /// <param name="names">属性名称</param>
        /// <param name="canshu1s">参数1s</param>
        /// <param name="canshu2s">参数2s</param>
        private string GetItemDataString(Kelifenxi_Dat_Tuyang_ShaixiYiyeguan tuyang, string format, List<string> names, List<string> canshu1s, List<string> canshu2s)
        {
            object[] par = new object[names.Count];
            bool isAllEmpty = true;
            for (int i = 0; i < names.Count; i++)
            {
                string str = names[i];
                switch (str)
                {
                    case "TuyangBianhao":
                        par[i] = tuyang.GetType().GetProperty(str).GetValue(tuyang, null);
                        isAllEmpty = false;
                        break;
                    case "Dn":
                        // Reads Dn in the same way as the other particle-analysis overloads, using
                        // the value parsed from canshu1s[i] for this placeholder.
                        par[i] = tuyang.Chengguo.GetDn(Convert.ToSingle(canshu1s[i]));
                        isAllEmpty = false;
                        break;
                    default:
                        break;
                }
            }
            if (!isAllEmpty)
            {
                return string.Format(format, par);
            }
            return null;
        }
        #endregion

        /// <summary>
        /// 获取单元格(含合并单元格)的锚点
        /// </summary>
        private NPOI.SS.UserModel.IClientAnchor GetMergedCellAnchor(XSSFSheet sheet, NPOI.SS.UserModel.IDrawing drawing, NPOI.SS.UserModel.ICell cell)
        {
            // A merged cell gets an anchor spanning its whole region only when it is the region's
            // top-left cell. Any other cell in a region, or a cell matching no region, falls back
            // to the single-cell anchor below.
            if (cell.IsMergedCell)
            {
                for (int i = 0; i < sheet.NumMergedRegions; ++i)
                {
                    CellRangeAddress mergedRegion = sheet.GetMergedRegion(i);
                    if (mergedRegion.FirstRow == cell.RowIndex && mergedRegion.FirstColumn == cell.ColumnIndex)
                    {
                        // The column and row end points are exclusive, hence the + 1, and all
                        // offsets are 0, so the picture covers exactly the merged block. For
                        // example, rows 3–5 and columns 1–2 give an anchor from (col 1, row 3) to
                        // (col 3, row 6).
                        return drawing.CreateAnchor(0, 0, 0, 0, mergedRegion.FirstColumn, mergedRegion.FirstRow, mergedRegion.LastColumn + 1, mergedRegion.LastRow + 1);
                    }
                }
            }
            // Covers just this one cell, from its own column and row to the next ones.
            return drawing.CreateAnchor(0, 0, 0, 0, cell.ColumnIndex, cell.RowIndex, cell.ColumnIndex + 1, cell.RowIndex + 1);
        }

        /// <summary>
        /// 显示进度条
        /// </summary>
        /// <param name="progressText">第二个进度条的文本信息</param>
        /// <param name="progressValue1">第一个进度条的值</param>
        /// <param name="progressValue2">第二个进度条的值</param>
        private void ShowProgress(string progressText, double? progressValue1, double? progressValue2)
        {
            ProgressText = progressText;
            // A null value switches that bar to indeterminate and keeps its last numeric value, so
            // callers pass null when no progress fraction is known.
            if (progressValue1.HasValue)
            {
                IsProgress1Indeterminate = false;
                ProgressValue1 = progressValue1.Value;
            }
            else
            {
                IsProgress1Indeterminate = true;
            }
            if (progressValue2.HasValue)
            {
                IsProgress2Indeterminate = false;
                ProgressValue2 = progressValue2.Value;
            }
            else
            {
                IsProgress2Indeterminate = true;
            }
            // All five properties are announced each time, so the bound bars pick up both the new
            // values and any change in indeterminate mode.
            this.NotifyOfPropertyChange(() => ProgressText);
            this.NotifyOfPropertyChange(() => ProgressValue1);
            this.NotifyOfPropertyChange(() => ProgressValue2);
            this.NotifyOfPropertyChange(() => IsProgress1Indeterminate);
            this.NotifyOfPropertyChange(() => IsProgress2Indeterminate);
        }


        /// <summary>
        /// 打印
        /// </summary>
        private bool ToPrint()
        {
            string fileName = null;
            // Each case calls the exporter for the loaded data type, which returns the path of the
            // Excel file it wrote. A type with no exporter leaves fileName null, and nothing is
            // printed.
            switch (DataType)
            {
                case DataTypeEnum.总表dat文件:
                    fileName = ToZongbiaoExcel();
                    break;
                case DataTypeEnum.固结txt文件:
                    fileName = ToGujieExcel();
                    break;
                case DataTypeEnum.三轴txt文件:
                    fileName = ToCyrivexExcel();
                    break;
                case DataTypeEnum.三轴K0txt文件:
                    fileName = ToCyrivexK0Excel();
                    break;
                case DataTypeEnum.无侧限txt文件:
                    fileName = ToWucexianExcel();
                    break;
                case DataTypeEnum.直剪txt文件:
                    fileName = ToZhijianExcel();
                    break;
                case DataTypeEnum.K0txt文件:
                    fileName = ToK0Excel();
                    break;
                case DataTypeEnum.反复剪txt文件:
                    fileName = ToFanfujianExcel();
                    break;
                case DataTypeEnum.基床系数txt文件:
                    fileName = ToJichuangxishuExcel();
                    break;
                case DataTypeEnum.弹性模量txt文件:
                    fileName = ToTanxingmoliangExcel();
                    break;
                case DataTypeEnum.颗粒分析筛析dat文件:
                    fileName = ToKelifenxiShaixiExcel();
                    break;
                case DataTypeEnum.颗粒分析比重计dat文件:
                    fileName = ToKelifenxiBizhongjiExcel();
                    break;
                case DataTypeEnum.颗粒分析筛析比重计dat文件:
                    fileName = ToKelifenxiShaixiBizhongjiExcel();
                    break;
                case DataTypeEnum.颗粒分析筛析移液管dat文件:
                    fileName = ToKelifenxiShaixiYiyeguanExcel();
                    break;
                default:
                    break;
            }
            // A null or empty path means there is nothing to print, so no Excel instance is
            // started.
            if (!string.IsNullOrEmpty(fileName))
            {
                //最小化窗口
                Window.Dispatcher.Invoke(new System.Action(() =>
                {
                    // The window changes run through its Dispatcher because WPF window properties
                    // may only be changed on the thread that owns the window. Turning off Topmost
                    // before minimizing lets the Excel window come to the front.
                    Window.Topmost = false;
                    Window.WindowState = System.Windows.WindowState.Minimized;

                }), new object[0]);
                //直接打开打印预览
                Microsoft.Office.Interop.Excel.Application excelApp = new Microsoft.Office.Interop.Excel.Application();
                // A new Excel instance is started through COM interop and made visible, so the
                // user sees the preview and can print from it.
                excelApp.Visible = true;
                string dafaultexcel = fileName;
                // Type.Missing stands for each optional Open argument, so Excel uses its own
                // defaults for them.
                Workbook wb = excelApp.Workbooks.Open(dafaultexcel,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing,
                Type.Missing, Type.Missing, Type.Missing, Type.Missing);
                // PrintPreview shows the workbook's preview in the visible Excel window.
                wb.PrintPreview(Type.Missing);
            }
            // The return value depends only on IsShowPathSelect, not on whether a file was
            // produced or printed.
            return !IsShowPathSelect;
        }
        #endregion
        /// <summary>
        /// 另存为理政接口文件
        /// </summary>
        public void SaveAsLizheng()
        {
            // The dialog only offers .txt files, and DefaultExt fills in that extension when the
            // user types a name without one.
            SaveFileDialog Dialog = new SaveFileDialog
            {
                Title = "保存理政接口文件",
                Filter = "理政接口文件|*.txt",
                DefaultExt = "*.txt"
            };
            //点击确认按钮时
            Dialog.FileOk += new System.ComponentModel.CancelEventHandler(Dialog_FileOk);
            // The file is written in Dialog_FileOk, which runs when the user confirms and, through
            // its CancelEventArgs, can keep the dialog open. The dialog is shown modally, owned by
            // MessageBoxTools.Window.
            Dialog.ShowDialog(MessageBoxTools.Window);
        }
    }

    #endregion

}
