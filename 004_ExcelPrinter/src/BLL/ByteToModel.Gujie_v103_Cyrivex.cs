/*
 * Turns fixed-layout byte records held in a List<byte> into Gujie and Cyrivex model objects,
 * reading each field at a hard-coded offset. Text fields are decoded with the caller's Encoding at
 * a fixed width through the ValueTools string readers. Binary numbers go through GetInt16,
 * GetInt32 and GetFloat, and flags are found by comparing one byte with a set value. The project
 * header is read from the start of the buffer, and its layout is chosen by a version number.
 * Sample records start at a caller-supplied indexP, with one method per record format. The Gujie
 * reader takes part of its layout from a test-type byte inside the record, so that byte is read
 * before the switch that depends on it.
 */
using ExcelPrinter.Model;
using ExcelPrinter.Model.Gujie;
using ExcelPrinter.Model.Cyrivex;
using ExcelPrinter.Tools;
using System;
using System.Collections.Generic;
using System.Text;

namespace ExcelPrinter.BLL
{
    public partial class ByteToModel
    {
        /// <summary>
        /// Reads one Gujie sample record that starts at indexP, and every offset below is relative
        /// to it. shunxuIndex goes into ShunxuIndex1, while ShunxuIndex is a separate 20-byte text
        /// field taken from the record itself. Nothing is caught here, so a read past the end of
        /// fileBytes reaches the caller as an exception.
        /// </summary>
        public static Gujie_Txt_Tuyang GetGujie_Txt_Tuyang(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            Gujie_Txt_Tuyang m = new Gujie_Txt_Tuyang(103) { ShunxuIndex1 = shunxuIndex };
            // Each start is the previous start plus its width: 0 + 6 = 6 for the second field, 6 +
            // 20 = 26, 26 + 20 = 46, and the fixed 66 follows from 46 + 20.
            m.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP, 6);       //序号             文本/6
            m.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 6 * 1, 20);         //钻孔编号         文本/20
            m.ShunxuIndex = ValueTools.GetString(encode, fileBytes, indexP + 6 + 20, 20);       //顺序索引         文本/20
            m.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 26 + 20, 20);       //取土深度(始末)   文本/20
            m.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 66, 6);       //自重压力         文本/6(1位小数)       6/9
            // A flag is true only when the byte equals 1, and 0 or any other value gives false.
            m.IsCH = (fileBytes[indexP + 79] == 1);        //扩容            逻辑量/1
            m.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 256, 6);       //天然孔隙比=(Gs(1+w)/rho)-1 文本/6（4位小数）
            #region 数据表
            for (int i = 0; i < m.Bianxingliangs.Length; i++)
            {
                // Each loop runs to the length of its model array, so the model sets how many
                // cells are read, not the file. Cell i sits at base + i * width, e.g.
                // Bianxingliangs[3] at indexP + 262 + 21 = indexP + 283.
                m.Bianxingliangs[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 262 + i * 7, 7);    //压缩变形量  文本/28*7=197
            }
            for (int i = 0; i < m.Kongxibis.Length; i++)
            {
                // Same pattern with 6-byte cells: Kongxibis[2] is at indexP + 3804 + 12 = indexP +
                // 3816.
                m.Kongxibis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3804 + i * 6, 6);   //孔隙比        文本/28*6=168
            }
            for (int i = 0; i < m.IsT50Tiaozheng.Length; i++)
            {
                // One byte per entry, true only for the value 1.
                m.IsT50Tiaozheng[i] = (fileBytes[indexP + 3936 + i] == 1);   //2块表皆用  是否调整荷载      逻辑量/28*1=28
            }
            #endregion
            for (int i = 0; i < m.Es.Length; i++)
            {
                m.Es[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3958 + i * 7, 7);        //Es            文本/28*7=196
            }
            for (int i = 0; i < m.Av.Length; i++)
            {
                m.Av[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4112 + i * 7, 7);        //Av     压缩系数 文本/28 * 7            
            }
            for (int i = 0; i < m.SI.Length; i++)
            {
                m.SI[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4266 + i * 6, 6);        //Si      视结压缩 文本/28 * 6      
            }
            // The three soil values are 4-character texts placed back to back at 4420, 4424 and
            // 4428, ending at 4432, where the block whose meaning depends on the test type begins.
            m.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4420, 4);      //含水量         文本/4
            m.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4424, 4);           //密度           文本/4
            m.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4428, 4);        //比重           文本/4
            for (int i = 0; i < m.T90Xielv.Length; i++)
            {
                // From here most values are binary: GetFloat takes 4 bytes with no encoding, so
                // T90Xielv[5] is at indexP + 4520 + 20 = indexP + 4540.
                m.T90Xielv[i] = ValueTools.GetFloat(fileBytes, indexP + 4520 + i * 4);     //90斜率  4*28=112
            }
            for (int i = 0; i < m.T90Jieju.Length; i++)
            {
                m.T90Jieju[i] = ValueTools.GetFloat(fileBytes, indexP + 4608 + i * 4);     //90截距  4*28=112
            }
            for (int i = 0; i < m.IsT90Tiaozheng.Length; i++)
            {
                // A second flag table, again one byte per entry and true only for 1.
                m.IsT90Tiaozheng[i] = (fileBytes[indexP + 4696 + i] == 1);   //二块表皆用   是否调整荷载      逻辑量*28=28
            }
            // ShiyanLeixing is one raw byte, and its value selects the switch branch below. The
            // default branch takes every value other than 2 and 3.
            m.ShiyanLeixing = fileBytes[indexP + 4718];                                      //试验类型    字节
            // Two consecutive 4-byte floats at 4719 and 4723 become the first and second HKPoint
            // arguments.
            m.ElogPQiedian = new HKPoint(ValueTools.GetFloat(fileBytes, indexP + 4719), ValueTools.GetFloat(fileBytes, indexP + 4723));  //P-e曲线始切点    4+4
            m.ElogPJieju = ValueTools.GetFloat(fileBytes, indexP + 4727);                     //P-e曲线始切点截距     4
            m.ElogPXielv = ValueTools.GetFloat(fileBytes, indexP + 4731);                     //P-e曲线斜率           4
            m.ElogPQiexianXielv = ValueTools.GetFloat(fileBytes, indexP + 4735);              //切线斜率             4
            // Cs is at 4747, not 4739, because the floats at 4739 and 4743 are read inside the
            // switch, where their meaning depends on ShiyanLeixing.
            m.Cs = ValueTools.GetFloat(fileBytes, indexP + 4747);                             //Cs                   4
            for (int i = 0; i < m.Cv.Length; i++)
            {
                m.Cv[i] = ValueTools.GetFloat(fileBytes, indexP + 4751 + i * 4);                 //Cv                   4*28=112
            }
            // Two 2-byte Int16 counts, then Int32 times from 4843 in 4-byte steps.
            m.YaliJishu = ValueTools.GetInt16(fileBytes, indexP + 4839);
            m.ShijianJishu = ValueTools.GetInt16(fileBytes, indexP + 4841);
            for (int i = 0; i < m.Shijian.Length; i++)
            {
                m.Shijian[i] = ValueTools.GetInt32(fileBytes, indexP + 4843 + i * 4);
            }

            // Every branch reads a deformation table starting at indexP + 416 and fills Yalis,
            // fully or all but its last entry, from 8-character cells at indexP + 80 + 8i. The
            // branches differ in what 4432, 4739 and 4743 hold and in how the table is walked.
            switch (m.ShiyanLeixing)
            {
                // Type 2 reads T90 as binary floats at 4432 and stores the floats at 4739 and 4743
                // as ShixianXishu and RonglvBianxingXishu. Its formula indexP + 416 + j*154 + i*7
                // places cell [1, 2] at indexP + 416 + 308 + 7 = indexP + 731.
                case 2:
                    for (int i = 0; i < m.T90.Length; i++)
                        m.T90[i] = ValueTools.GetFloat(fileBytes, indexP + 4432 + i * 4);//固结速率法数据
                    for (int i = 0; i < m.Yalis.Length; i++)
                        m.Yalis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 80 + i * 8, 8);//荷载值
                    m.ShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 4739);//试现系数
                    m.RonglvBianxingXishu = ValueTools.GetFloat(fileBytes, indexP + 4743);//容量变形系数

                    // In this branch j steps by 154 bytes and i by 7, the reverse of the other two
                    // branches, so the same cell [i, j] comes from different bytes here.
                    for (int i = 0; i < m.T90Bianxingliangs.GetLength(0); i++)
                        for (int j = 0; j < m.T90Bianxingliangs.GetLength(1); j++)
                            m.T90Bianxingliangs[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 416 + j * 154 + i * 7, 7);//压缩变形量
                    break;
                // Type 3 reads one fewer load value than Yalis holds, so the last Yalis entry is
                // not assigned in this branch.
                case 3:
                    for (int i = 0; i < m.Yalis.Length - 1; i++)
                        m.Yalis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 80 + i * 8, 8);//荷载值
                    // Row 0 is skipped; its bytes (from indexP + 416) go into
                    // ShuixiaBianxingliangs below. Example: [2, 3] is at indexP + 416 + 2*154 +
                    // 3*7 = indexP + 745.
                    for (int i = 1; i < m.T90Bianxingliangs.GetLength(0); i++)
                        for (int j = 0; j < m.T90Bianxingliangs.GetLength(1); j++)
                            m.T90Bianxingliangs[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 416 + i * 154 + j * 7, 7);//压缩变形量
                    // ShixianQishiYali is raw text from slot Length - 2, the same 8 bytes the loop
                    // above parsed into the last Yalis entry it filled. With 4 entries it would
                    // read indexP + 80 + 2*8 = indexP + 96.
                    m.ShixianQishiYali = ValueTools.GetString(encode, fileBytes, indexP + 80 + (m.Yalis.Length - 2) * 8, 8);
                    // The count follows the column count of T90Bianxingliangs, and entry i is at
                    // indexP + 416 + 7i. These are the row-0 bytes that the table loop skipped.
                    for (int i = 0; i < m.T90Bianxingliangs.GetLength(1); i++)
                        m.ShuixiaBianxingliangs[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 416 + i * 7, 7);//水下变形量
                    m.ShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 4739);//试线系数
                    // The float at 4743 becomes ZizhongShixianXishu here, where type 2 stores it
                    // as RonglvBianxingXishu and the default branch as Cc.
                    m.ZizhongShixianXishu = ValueTools.GetFloat(fileBytes, indexP + 4743);//自重试现系数
                    for (int i = 0; i < m.ShixianXishus.Length; i++)
                    {
                        // In this branch the bytes from 4432 are parsed as 4-character text into
                        // ShixianXishus, where the other branches read binary T90 floats from the
                        // same offset. T90 is not assigned here.
                        m.ShixianXishus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 4432 + i * 4, 4);
                    }
                    break;
                // Any other type, such as 0 or 1, reads T90 like type 2 but stores 4739 and 4743
                // as Pc and Cc. It walks the table row by row, so [1, 2] is at indexP + 416 + 154
                // + 14 = indexP + 584.
                default:
                    for (int i = 0; i < m.T90.Length; i++)
                        m.T90[i] = ValueTools.GetFloat(fileBytes, indexP + 4432 + i * 4);//固结速率法数据
                    m.Pc = ValueTools.GetFloat(fileBytes, indexP + 4739);
                    m.Cc = ValueTools.GetFloat(fileBytes, indexP + 4743);
                    for (int i = 0; i < m.Yalis.Length; i++)
                        m.Yalis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 80 + i * 8, 8);//荷载值
                    for (int i = 0; i < m.T90Bianxingliangs.GetLength(0); i++)
                        for (int j = 0; j < m.T90Bianxingliangs.GetLength(1); j++)
                            m.T90Bianxingliangs[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 416 + i * 154 + j * 7, 7);//压缩变形量
                    break;
            }
            return m;
        }
        /// <summary>
        /// Reads the project header from the very start of fileBytes, with no record offset.
        /// Versions 1 and 2 share one layout and version 3 uses another. For any other ver no case
        /// matches and null is returned, so callers must check the result.
        /// </summary>
        public static Cyrivex_Txt_Gongcheng GetCyrivex_Txt_Gongcheng(Encoding encode, List<byte> fileBytes, int ver)
        {
            Cyrivex_Txt_Gongcheng m = null;
            switch (ver)
            {
                case 1:
                case 2:
                    // The sample count and project number take bytes 0 to 18 (4 + 15), so the
                    // three 10-byte dates follow at 19, 29 and 39 and the operator at 49.
                    m = new Cyrivex_Txt_Gongcheng()        //工程基本信息
                    {
                        TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 0, 4),            //样品总数         文本/4
                        GongchengBianhao = ValueTools.GetString(encode, fileBytes, 4, 15),          //工程编号         文本/15
                        WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),    //文件创建日期     文本/10
                        BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),            //保存日期         文本/10
                        ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),            //试验日期         文本/10
                        Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),                //操作者           文本/10
                        Version = ver
                    };
                    break;
                case 3:
                    // Version 3 keeps the dates and operator at the same offsets but moves the
                    // count to 69 and widens the project number to 200 bytes at 75. The next field
                    // then starts at 75 + 200 = 275 and ends at 375. Bytes 0 to 18 and 59 to 68
                    // are not read in this layout.
                    m = new Cyrivex_Txt_Gongcheng()
                    {
                        WenjianChuangjianRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 19, 10),    //文件创建日期     文本/10
                        BaocunRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 29, 10),            //保存日期         文本/10
                        ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, 39, 10),            //试验日期         文本/10
                        Caozuozhe = ValueTools.GetString(encode, fileBytes, 49, 10),                //操作者           文本/10
                        TuyangZongshu = ValueTools.GetStringInt32(encode, fileBytes, 69, 6),            //样品总数         文本/6
                        GongchengBianhao = ValueTools.GetString(encode, fileBytes, 75, 200),          //工程编号         文本/200
                        ShoukongWenjianhao = ValueTools.GetString(encode, fileBytes, 275, 100),          //受控文件号         文本/100
                        Version = ver
                    };
                    break;
            }

            // Version holds whichever ver filled the object, or the whole result is null for an
            // unmatched ver.
            return m;
        }

        /// <summary>
        /// Reads a version-1 Cyrivex sample record from indexP and stores shunxuIndex as given.
        /// Scalar fields and one-dimensional arrays come first, then two-dimensional tables stored
        /// as consecutive blocks.
        /// </summary>
        public static Cyrivex_Txt_Tuyang GetCyrivex_Txt_Tuyang_v1(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            Cyrivex_Txt_Tuyang m = new Cyrivex_Txt_Tuyang(1) { ShunxuIndex = shunxuIndex };
            m.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP + 0, 15);       //工程编号    文本/15
            m.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 15, 14);      //样品编号    文本/14
            // isUUTuizhou is true only for byte value 1, while isDuojijian two lines below is true
            // only for 2, so a 1 in that byte reads as false.
            m.isUUTuizhou = (fileBytes[indexP + 29] == 1);     //是否UU椎             逻辑量/1
            // Casting a byte to the enum accepts any value from 0 to 255, including ones with no
            // named member, so an unexpected method code raises no error here.
            m.ShiyanFangfa = (Cyrivex_Txt_Tuyang.ShiyanFangfaEnum)fileBytes[indexP + 32];   //试验方法      整数/1字节(0固结、1直剪、2压缩、3球剪、4无侧限)
            m.isDuojijian = (fileBytes[indexP + 33] == 2);     //是否多级剪 逻辑量/1（定为值2，代表true）
            for (int i = 0; i < m.jianqieSulvs.Length; i++)
                m.jianqieSulvs[i] = ValueTools.GetInt16(fileBytes, indexP + 34 + (i * 2)); //剪切速率 最多支持16级，支持1---65535   2字节  
            // Version 1 keeps the two cohesion values as Int16 at 44 and 50, each followed by a
            // 4-byte float angle at 46 and 52.
            m.Nianjuli_Zhu = ValueTools.GetInt16(fileBytes, indexP + 44);      //粘着力计算主应力  整数/                                    2字节 
            m.Mocajiao_Zhu = ValueTools.GetFloat(fileBytes, indexP + 46);      //摩擦角计算主应力                                            4   
            m.Nianjuli_Youxiao = ValueTools.GetInt16(fileBytes, indexP + 50);      //粘着力计算有效主应力                                      2 
            m.Mocajiao_Youxiao = ValueTools.GetFloat(fileBytes, indexP + 52);      //摩擦角计算有效主应力                                       4
            for (int i = 0; i < m.Weiyas.Length; i++)
                m.Weiyas[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 56 + i * 6, 6);   //围压              文本/30个*6字节
            for (int i = 0; i < m.QishiGaodus.Length; i++)
                m.QishiGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 86 + i * 6, 6);   //起始高度值         文本/30个*6字节
            for (int i = 0; i < m.GuhouGaodus.Length; i++)
                m.GuhouGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 116 + i * 6, 6);  //固结后高度值        文本/30个*6字节
            for (int i = 0; i < m.QishiMianjis.Length; i++)
                m.QishiMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 146 + i * 6, 6);  //起始面积值           文本/30个*6字节
            for (int i = 0; i < m.GuhouMianjis.Length; i++)
                m.GuhouMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 176 + i * 6, 6);  //固结后面积值        文本/30个*6字节
            for (int i = 0; i < m.MoeryuanBanjing_Zhus.Length; i++)
                m.MoeryuanBanjing_Zhus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 206 + i * 6, 6);  //莫尔圆半径_主        文本/30个*6字节
            m.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 231, 5);   //总密度               文本/5
            for (int i = 0; i < m.MoeryuanBanjing_Youxiaos.Length; i++)
                m.MoeryuanBanjing_Youxiaos[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 236 + i * 6, 6);  //莫尔圆半径_主_有效   文本/30个*6字节
            for (int i = 0; i < m.MoeryuanYuanxin_Zhus.Length; i++)
                m.MoeryuanYuanxin_Zhus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 256 + i * 6, 6);  //莫尔圆圆心_主         文本/30个*6字节
            for (int i = 0; i < m.MoeryuanYuanxin_Youxiaos.Length; i++)
                m.MoeryuanYuanxin_Youxiaos[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 281 + i * 6, 6);  //莫尔圆圆心_主_有效    文本/30个*6字节
            m.TuyangMingcheng = ValueTools.GetString(encode, fileBytes, indexP + 306, 20);    //试验样品名称          文本/20
            for (int i = 0; i < m.Paishuiliangs.Length; i++)
                m.Paishuiliangs[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 326 + i * 6, 6);  //排水量                文本/30个*6字节

            // Here j picks a block and i a cell inside it. A block is a fixed 52 cells of 4 bytes,
            // or 208 bytes, whatever the array's dimensions, so [3, 1] is at indexP + 476 + 208 +
            // 12 = indexP + 696.
            for (int i = 0; i < m.JianqieZhuyinglichas.GetLength(0); i++)
                for (int j = 0; j < m.JianqieZhuyinglichas.GetLength(1); j++)
                    m.JianqieZhuyinglichas[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 476 + j * 52 * 4 + i * 4, 4);  //剪切主应力力
            // Same block layout as the table above, starting at 3596.
            for (int i = 0; i < m.JianqieKongyas.GetLength(0); i++)
                for (int j = 0; j < m.JianqieKongyas.GetLength(1); j++)
                    m.JianqieKongyas[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 3596 + j * 52 * 4 + i * 4, 4);  //剪切孔压
            // Binary Int16 cells in blocks of 25 * 2 = 50 bytes: [2, 1] is at indexP + 4896 + 50 +
            // 4 = indexP + 4950.
            for (int i = 0; i < m.GujieKongyas.GetLength(0); i++)
                for (int j = 0; j < m.GujieKongyas.GetLength(1); j++)
                    m.GujieKongyas[i, j] = ValueTools.GetInt16(fileBytes, indexP + 4896 + j * 25 * 2 + i * 2);  //固结孔压           整数/25*30*2字节
            for (int i = 0; i < m.GujiePaishuis.GetLength(0); i++)
                for (int j = 0; j < m.GujiePaishuis.GetLength(1); j++)
                    m.GujiePaishuis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 5146 + j * 25 * 2 + i * 2);  //固结排水量         整数/25*30*2字节
            // Blocks here are 52 * 2 = 104 bytes, so [0, 1] is at indexP + 5500.
            for (int i = 0; i < m.Tibianliangs.GetLength(0); i++)
                for (int j = 0; j < m.Tibianliangs.GetLength(1); j++)
                    m.Tibianliangs[i, j] = ValueTools.GetInt16(fileBytes, indexP + 5396 + j * 52 * 2 + i * 2);  //剪切剔变量
            // Two binary floats, 4 bytes each, at 5918 and 5922.
            m.YingliLujingXielv = ValueTools.GetFloat(fileBytes, indexP + 5918);    //应力路径斜率     float
            m.YingliLujingJieju = ValueTools.GetFloat(fileBytes, indexP + 5922);    //应力路径截距     float
            return m;

        }

        /// <summary>
        /// Reads a version-2 Cyrivex sample record from indexP. It shares the leading fields with
        /// version 1 but narrows some widths, adds more arrays and tables, and moves cohesion to
        /// text near the end. The body sits in a try with an empty catch, so if any read throws,
        /// the model is still returned. Fields read before the throw are set, and the rest keep
        /// their constructor values.
        /// </summary>
        public static Cyrivex_Txt_Tuyang GetCyrivex_Txt_Tuyang_v2(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            Cyrivex_Txt_Tuyang m = new Cyrivex_Txt_Tuyang(2) { ShunxuIndex = shunxuIndex };
            try
            {
                m.GongchengBianhao = ValueTools.GetString(encode, fileBytes, indexP + 0, 15);       //工程编号    文本/15
                m.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 15, 14);      //样品编号    文本/14
                m.isUUTuizhou = (fileBytes[indexP + 29] == 1);     //是否UU椎             逻辑量/1
                m.ShiyanFangfa = (Cyrivex_Txt_Tuyang.ShiyanFangfaEnum)fileBytes[indexP + 32];   //试验方法      整数/1字节(0固结、1直剪、2压缩、3球剪、4无侧限)
                m.isDuojijian = (fileBytes[indexP + 33] == 2);     //是否多级剪 逻辑量/1（定为值2，代表true）
                for (int i = 0; i < m.jianqieSulvs.Length; i++)
                    m.jianqieSulvs[i] = ValueTools.GetInt16(fileBytes, indexP + 34 + (i * 2));//剪切速率 最多支持16级，支持1---65535   2字节  
                // Unlike version 1, the Int16 values at 44 and 50 are skipped and only the angles
                // at 46 and 52 are read. Cohesion comes later from 38376 and 38385.
                m.Mocajiao_Zhu = ValueTools.GetFloat(fileBytes, indexP + 46);      //摩擦角计算主应力                                            4   
                m.Mocajiao_Youxiao = ValueTools.GetFloat(fileBytes, indexP + 52);      //摩擦角计算有效主应力                                       4
                for (int i = 0; i < m.Weiyas.Length; i++)
                    m.Weiyas[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 56 + i * 6, 6);   //围压              文本/30个*6字节
                for (int i = 0; i < m.QishiGaodus.Length; i++)
                    m.QishiGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 86 + i * 6, 6);   //起始高度值         文本/30个*6字节
                for (int i = 0; i < m.GuhouGaodus.Length; i++)
                    m.GuhouGaodus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 116 + i * 6, 6);  //固结后高度值        文本/30个*6字节
                for (int i = 0; i < m.QishiMianjis.Length; i++)
                    m.QishiMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 146 + i * 6, 6);  //起始面积值           文本/30个*6字节
                for (int i = 0; i < m.GuhouMianjis.Length; i++)
                    m.GuhouMianjis[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 176 + i * 6, 6);  //固结后面积值        文本/30个*6字节
                // These Mohr-circle arrays use 5- and 4-character cells, against 6 in version 1,
                // at the same start offsets.
                for (int i = 0; i < m.MoeryuanBanjing_Zhus.Length; i++)
                    m.MoeryuanBanjing_Zhus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 206 + i * 5, 5);  //莫尔圆半径_主        文本/30个*5字节
                m.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 231, 5);   //总密度               文本/5
                for (int i = 0; i < m.MoeryuanBanjing_Youxiaos.Length; i++)
                    m.MoeryuanBanjing_Youxiaos[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 236 + i * 4, 4);  //莫尔圆半径_主_有效   文本/30个*4字节
                for (int i = 0; i < m.MoeryuanYuanxin_Zhus.Length; i++)
                    m.MoeryuanYuanxin_Zhus[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 256 + i * 5, 5);  //莫尔圆圆心_主         文本/30个*5字节
                for (int i = 0; i < m.MoeryuanYuanxin_Youxiaos.Length; i++)
                    m.MoeryuanYuanxin_Youxiaos[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 281 + i * 5, 5);  //莫尔圆圆心_主_有效    文本/30个*5字节
                // The sample name is 15 characters here, against 20 in version 1.
                m.TuyangMingcheng = ValueTools.GetString(encode, fileBytes, indexP + 306, 15);    //试验样品名称          文本/15
                for (int i = 0; i < m.Paishuiliangs.Length; i++)
                    m.Paishuiliangs[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 326 + i * 6, 6);  //排水量                文本/30个*6字节
                // Three arrays at 386, 416 and 446 with 6-character cells that version 1 does not
                // read.
                for (int i = 0; i < m.PohuaishiZhuyinglis_Zhu.Length; i++)
                    m.PohuaishiZhuyinglis_Zhu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 386 + i * 6, 6);  //破坏时主应力力主     文本/30个*6字节
                for (int i = 0; i < m.PohuaishiZhuyinglis_Youxiao.Length; i++)
                    m.PohuaishiZhuyinglis_Youxiao[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 416 + i * 6, 6);  //破坏时主应力力有效     文本/30个*6字节
                for (int i = 0; i < m.PohuaishiWeiyas_Youxiao.Length; i++)
                    m.PohuaishiWeiyas_Youxiao[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 446 + i * 6, 6);  //破坏时围压有效     文本/30个*6字节
                // Block size follows the array here: [i, j] is at indexP + 476 + (j * rows + i) *
                // 6, with rows = GetLength(0). If rows were 30, [2, 1] would be at indexP + 476 +
                // 180 + 12 = indexP + 668. The table starts are fixed, so a different row count
                // changes where each cell is read from.
                for (int i = 0; i < m.JianqieZhuyinglichas.GetLength(0); i++)
                    for (int j = 0; j < m.JianqieZhuyinglichas.GetLength(1); j++)
                        m.JianqieZhuyinglichas[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 476 + j * m.JianqieZhuyinglichas.GetLength(0) * 6 + i * 6, 6);  //剪切主应力力         文本/30*30*6字节
                for (int i = 0; i < m.ZhuyingliPies.GetLength(0); i++)
                    for (int j = 0; j < m.ZhuyingliPies.GetLength(1); j++)
                        m.ZhuyingliPies[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 6836 + j * m.ZhuyingliPies.GetLength(0) * 6 + i * 6, 6);  //应力坡度         文本/30*30*6字节
                for (int i = 0; i < m.WeiyaPies.GetLength(0); i++)
                    for (int j = 0; j < m.WeiyaPies.GetLength(1); j++)
                        m.WeiyaPies[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 13196 + j * m.WeiyaPies.GetLength(0) * 6 + i * 6, 6);  //围压坡度         文本/30*30*6字节
                for (int i = 0; i < m.JianqieKongyas.GetLength(0); i++)
                    for (int j = 0; j < m.JianqieKongyas.GetLength(1); j++)
                        m.JianqieKongyas[i, j] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 19556 + j * m.JianqieKongyas.GetLength(0) * 6 + i * 6, 6);  //剪切孔压         文本/30*30*6字节
                // Shear times are binary Int32 cells, 4 bytes each, in blocks of rows * 4 bytes.
                for (int i = 0; i < m.JianqieShijians.GetLength(0); i++)
                    for (int j = 0; j < m.JianqieShijians.GetLength(1); j++)
                        m.JianqieShijians[i, j] = ValueTools.GetInt32(fileBytes, indexP + 25916 + j * m.JianqieShijians.GetLength(0) * 4 + i * 4);  //剪切时间         整数/30*30*4字节
                // Binary Int16 cells in blocks of rows * 2 bytes, with the same indexing as the
                // tables above.
                for (int i = 0; i < m.GujieKongyas.GetLength(0); i++)
                    for (int j = 0; j < m.GujieKongyas.GetLength(1); j++)
                        m.GujieKongyas[i, j] = ValueTools.GetInt16(fileBytes, indexP + 28936 + j * m.GujieKongyas.GetLength(0) * 2 + i * 2);  //固结孔压           整数/25*30*2字节
                for (int i = 0; i < m.GujiePaishuis.GetLength(0); i++)
                    for (int j = 0; j < m.GujiePaishuis.GetLength(1); j++)
                        m.GujiePaishuis[i, j] = ValueTools.GetInt16(fileBytes, indexP + 30446 + j * m.GujiePaishuis.GetLength(0) * 2 + i * 2);  //固结排水量         整数/25*30*2字节
                for (int i = 0; i < m.Tibianliangs.GetLength(0); i++)
                    for (int j = 0; j < m.Tibianliangs.GetLength(1); j++)
                        m.Tibianliangs[i, j] = ValueTools.GetInt16(fileBytes, indexP + 31956 + j * m.Tibianliangs.GetLength(0) * 2 + i * 2);  //剪切剔变量         整数/30*30*2字节
                // Binary 4-byte float cells, indexed the same way from 34076.
                for (int i = 0; i < m.JianqieYingbians.GetLength(0); i++)
                    for (int j = 0; j < m.JianqieYingbians.GetLength(1); j++)
                        m.JianqieYingbians[i, j] = ValueTools.GetFloat(fileBytes, indexP + 34076 + j * m.JianqieYingbians.GetLength(0) * 4 + i * 4);  //剪切应变         float/30*30*4字节
                // Two binary floats at 38318 and 38322.
                m.YingliLujingXielv = ValueTools.GetFloat(fileBytes, indexP + 38318);    //应力路径斜率     float
                m.YingliLujingJieju = ValueTools.GetFloat(fileBytes, indexP + 38322);    //应力路径截距     float
                // Two float arrays starting at 38326 and 38346, 4 bytes per entry.
                for (int i = 0; i < m.ChushiKongxiYaliXishus.Length; i++)
                    m.ChushiKongxiYaliXishus[i] = ValueTools.GetFloat(fileBytes, indexP + 38326 + i * 4);
                for (int i = 0; i < m.PohuaishiKongxiYaliXishus.Length; i++)
                    m.PohuaishiKongxiYaliXishus[i] = ValueTools.GetFloat(fileBytes, indexP + 38346 + i * 4);
                // A 10-character date, then cohesion as 9-character text at 38376 and 38376 + 9 =
                // 38385.
                m.ShiyanRiqi = ValueTools.GetStringDateTime(encode, fileBytes, indexP + 38366, 10);
                m.Nianjuli_Zhu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 38376, 9);
                m.Nianjuli_Youxiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 38385, 9);
            }
            catch (Exception)
            {
            }
            // Reached both on success and after a swallowed exception, so m may be only partly
            // filled.
            return m;
        }
    }
}
