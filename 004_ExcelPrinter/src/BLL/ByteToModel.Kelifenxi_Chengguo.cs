/*
 * Decodes result records and their header from a raw byte list into model objects by reading each
 * field at a computed byte offset. Both methods are static and fill the item they are given in
 * place. Neither one returns a next read position, because the offset parameter is a copy, so
 * callers must already know where each record starts and how long it is. Result records are
 * decoded by layout version, while the header has a single layout.
 */
using ExcelPrinter.Model.Kelifenxi;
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
        /// Fills item from the record at fileBytesIndexP and picks the layout by item.Version. The
        /// index only advances locally, so the caller's position is unchanged after return.
        /// </summary>
        public static void SetKelifenxi_Cgo_Chengguo(Kelifenxi_Cgo_Tuyang_Chengguo item, Encoding encode, List<byte> fileBytes, int fileBytesIndexP)
        {
            #region 赋值
            switch (item.Version)
            {
                case 1:
                    // Version 1 stores the code in 6 bytes, and every later field is a 4-byte
                    // float. For example, with 3 entries in Baifenshus the four trailing floats
                    // start at offset 6 + 12 = 18, and Type is the single byte at 34.
                    item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 6); fileBytesIndexP += 6;

                    for (int j = 0; j < item.Baifenshus.Length; j++)
                    {
                        item.Baifenshus[j] = ValueTools.GetFloat(fileBytes, fileBytesIndexP);
                        fileBytesIndexP = fileBytesIndexP + 4;
                    }

                    item.YouxiaoLijing = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.BujunyuXishu = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.PingjunLijing = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.QulvXishu = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.Type = fileBytes[fileBytesIndexP];
                    break;
                case 2:
                    // Version 2 differs from version 1 only in its 15-byte code field, which
                    // shifts every later offset by 9.
                    item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 15); fileBytesIndexP += 15;

                    for (int j = 0; j < item.Baifenshus.Length; j++)
                    {
                        item.Baifenshus[j] = ValueTools.GetFloat(fileBytes, fileBytesIndexP);
                        fileBytesIndexP = fileBytesIndexP + 4;
                    }

                    item.YouxiaoLijing = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.BujunyuXishu = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.PingjunLijing = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.QulvXishu = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.Type = fileBytes[fileBytesIndexP];
                    break;

                // Any other version reads the version 2 prefix, then reads extra paired data
                // relative to the position after the four floats without advancing fileBytesIndexP
                // any further.
                default:
                    item.TuyangBianhao = ValueTools.GetString(encode, fileBytes, fileBytesIndexP, 15); fileBytesIndexP += 15;

                    for (int j = 0; j < item.Baifenshus.Length; j++)
                    {
                        item.Baifenshus[j] = ValueTools.GetFloat(fileBytes, fileBytesIndexP);
                        fileBytesIndexP = fileBytesIndexP + 4;
                    }

                    item.YouxiaoLijing = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.BujunyuXishu = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.PingjunLijing = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;
                    item.QulvXishu = ValueTools.GetFloat(fileBytes, fileBytesIndexP); fileBytesIndexP += 4;

                    // Scans 21 slots: slot n keeps the value at +108+4n and its pair at +24+4n, so
                    // n = 3 reads +120 and +36. Only positive values are kept, and Ns and Ds stay
                    // aligned by index because they are always appended together.
                    for (int n = 0; n < 21; n++)
                    {
                        float n_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 108 + 4 * n);
                        if (n_ > 0)
                        {
                            item.Ns.Add(n_);
                            float d_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 24 + 4 * n);
                            item.Ds.Add(d_);
                        }
                    }

                    //必须保证五种都有数据
                    if (!item.Ns.Contains(5))
                    {
                        // Each required key missing from Ns is appended with its Ds value from a
                        // fixed offset: 5 at +0, 15 at +4, and so on up to 70 at +20, just before
                        // the slot block at +24. Contains compares floats exactly. These entries
                        // follow the scanned ones, so Ns is not kept sorted.
                        float d_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP);
                        item.Ns.Add(5);
                        item.Ds.Add(d_);
                    }
                    if (!item.Ns.Contains(15))
                    {
                        float d_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 4);
                        item.Ns.Add(15);
                        item.Ds.Add(d_);
                    }
                    if (!item.Ns.Contains(20))
                    {
                        float d_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 8);
                        item.Ns.Add(20);
                        item.Ds.Add(d_);
                    }
                    if (!item.Ns.Contains(30))
                    {
                        float d_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 12);
                        item.Ns.Add(30);
                        item.Ds.Add(d_);
                    }
                    if (!item.Ns.Contains(60))
                    {
                        float d_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 16);
                        item.Ns.Add(60);
                        item.Ds.Add(d_);
                    }
                    if (!item.Ns.Contains(70))
                    {
                        float d_ = ValueTools.GetFloat(fileBytes, fileBytesIndexP + 20);
                        item.Ns.Add(70);
                        item.Ds.Add(d_);
                    }

                    // Type sits at a fixed +192, directly after the last slot, which ends at +108
                    // + 84 = 192.
                    item.Type = fileBytes[fileBytesIndexP + 192];
                    break;
            } 
        }
        #endregion

        /// <summary>
        /// Each Lijings entry is 6 bytes of encoded text parsed to a float, so entry j = 2 covers
        /// bytes +12 to +17.
        /// </summary>
        public static void SetKelifenxi_Cgo_Chengguo_Biaotou(Kelifenxi_Cgo item, Encoding encode, List<byte> fileBytes, int fileBytesIndexP)
        {
            #region 赋值
            for (int j=0; j < item.Lijings.Length; j++)
            {
                item.Lijings[j] = ValueTools.GetStringFloat(encode, fileBytes, fileBytesIndexP + j * 6, 6);
            }

            // Read at a fixed +126, which equals 21 six-byte entries, whatever the length of
            // Lijings is.
            item.FenleiBiaozhunGeshu = ValueTools.GetInt16(fileBytes, fileBytesIndexP + 126);
        }
        #endregion
    }
}
