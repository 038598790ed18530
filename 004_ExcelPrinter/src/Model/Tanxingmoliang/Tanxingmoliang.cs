/*
 * Data model for a Tanxingmoliang project: a header with a list of per-sample records. The sample
 * type also has a constructor that decodes one fixed-size binary record from a byte list at a
 * given offset. That parser fills only the identifiers, the two 21 by 11 tables and three doubles.
 * Every other property and array keeps its default, so values such as Weiyas, Zhuyinglis or
 * QishiGaodu must be assigned by other code.
 */
using System;
using System.Collections.Generic;

namespace ExcelPrinter.Model.Tanxingmoliang
{
    public class Tanxingmoliang_Txt_Gongcheng
    {
        public int TuyangZongshu { get; set; }
        public string GongchengBianhao { get; set; }
        public DateTime? WenjianChuangjianRiqi { get; set; }
        public DateTime? BaocunRiqi { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public string Caozuozhe { get; set; }
        public int Version { get; set; }

        public List<Tanxingmoliang_Txt_Tuyang> Txt_Tuyangs { get; set; } = new List<Tanxingmoliang_Txt_Tuyang>();
    }

    public class Tanxingmoliang_Txt_Tuyang
    {
        public float[] Weiyas { get; set; } = new float[101];
        public float[] Zhuyinglis { get; set; } = new float[101];
        public float[] GujieKongyas { get; set; } = new float[101];
        public float[] GujiePaishuis { get; set; } = new float[101];
        public float[] ZhouxiangWeiyis { get; set; } = new float[250];
        public float[,] Yalis { get; set; } = new float[21, 11];
        public float[,] Bianxingliangs { get; set; } = new float[21, 11];
        public int ShunxuIndex { get; set; }
        public string GongchengBianhao { get; set; }
        public string TuyangBianhao { get; set; }
        public DateTime? ShiyanRiqi { get; set; }
        public float Weiya { get; set; }
        public float QishiGaodu { get; set; }
        public float GuhouGaodu { get; set; }
        public float QishiMianji { get; set; }
        public float GuhouMianji { get; set; }
        public float GujiePaishuiliang { get; set; }
        public float QishiKongya { get; set; }
        public float GuhouKongya { get; set; }
        public double TanxingMoliang { get; set; }
        public float DYali { get; set; }
        public double Xielv { get; set; }
        public double Jieju { get; set; }
        public bool IsShuiping { get; set; }
        /// <summary>
        /// The version argument is ignored, so every array keeps its default size for any version.
        /// </summary>
        public Tanxingmoliang_Txt_Tuyang(int version = 0)
        {

        }

        /// <summary>
        /// One 2430-byte record of a 弹性模量 .txt file, at indexP:
        ///    0 GongchengBianhao  text 15
        ///   15 TuyangBianhao     text 15
        ///   30 ShiyanRiqi        text 10
        ///   40 Yalis             int16 x 21 x 11, tenths of kPa, (i, j) at 40 + (i * 11 + j) * 2
        ///  502 Bianxingliangs    int16 x 21 x 11, thousandths of mm, the same order
        ///  964 Xielv             double
        ///  972 Jieju             double
        ///  980 TanxingMoliang    double
        ///  988 .. 2429           not read
        /// </summary>
        public Tanxingmoliang_Txt_Tuyang(System.Text.Encoding encode, List<byte> fileBytes, int indexP)
        {
            GongchengBianhao = Tools.ValueTools.GetString(encode, fileBytes, indexP, 15);
            TuyangBianhao = Tools.ValueTools.GetString(encode, fileBytes, indexP + 15, 15);
            ShiyanRiqi = Tools.ValueTools.GetStringDateTime(encode, fileBytes, indexP + 30, 10);
            // Loop bounds come from Yalis, but the offsets hard-code 11 columns, so both tables
            // and all later offsets depend on the [21, 11] shape. One table takes 21 * 11 * 2 =
            // 462 bytes, so Yalis ends at 40 + 462 = 502, where Bianxingliangs begins; that table
            // ends at 964, where Xielv begins. Example: cell (2, 3) is read at indexP + 40 + 25 *
            // 2 = indexP + 90 and at indexP + 552.
            for (int i = 0; i < Yalis.GetLength(0); i++)
            {
                for (int j = 0; j < Yalis.GetLength(1); j++)
                {
                    // Dividing by a float literal keeps the fraction: a raw 1234 becomes 123.4
                    // here and 1.234 in Bianxingliangs.
                    Yalis[i, j] = Tools.ValueTools.GetInt16(fileBytes, indexP + 40 + (i * 11 + j) * 2) / 10f;
                    Bianxingliangs[i, j] = Tools.ValueTools.GetInt16(fileBytes, indexP + 502 + (i * 11 + j) * 2) / 1000f;
                }
            }
            // The three doubles sit back to back at 8-byte steps. The last read starts at indexP +
            // 980, so fileBytes must hold a full double past that point.
            Xielv = Tools.ValueTools.GetDouble(fileBytes, indexP + 964);
            Jieju = Tools.ValueTools.GetDouble(fileBytes, indexP + 972);
            TanxingMoliang = Tools.ValueTools.GetDouble(fileBytes, indexP + 980);
        }
    }
}
