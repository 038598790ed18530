/*
 * Builds one soil-sample record object from a fixed-width byte layout that starts at indexP within
 * fileBytes. The single static method walks the layout field by field. For most fields it hands
 * the encoding, the absolute offset and the byte width to a ValueTools reader. A few single bytes
 * and one two-byte span are taken raw instead. The offsets are contiguous: each field starts where
 * the previous one ends, so the record occupies indexP through indexP + 2073. Array-valued fields
 * are filled by loops whose bounds come from the arrays the model object already holds, and the
 * populated object is returned to the caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ExcelPrinter.Tools;
using ExcelPrinter.Model.Zongbiao;

namespace ExcelPrinter.BLL
{
    /// <summary>
    /// 用于将字节文件数组转换成模型对象
    /// </summary>
    public partial class ByteToModel
    {
        /// <summary>
        /// 获取综标数据模型
        /// </summary>
        /// <param name="encode"></param>
        /// <param name="fileBytes"></param>
        /// <param name="indexP"></param>
        /// <returns></returns>
        public static Zongbiao_Dat_Tuyang GetZongbiao_Dat_Tuyang_v100(Encoding encode, List<byte> fileBytes, int indexP, int shunxuIndex)
        {
            // The value 100 passed to the constructor matches the v100 suffix of this method. The
            // arrays iterated below are supplied by the constructed object, so their lengths come
            // from the model and not from the bytes.
            Zongbiao_Dat_Tuyang zongbiao = new Zongbiao_Dat_Tuyang(100);
            // The sequence index comes from the caller rather than from the record bytes, so it is
            // the only field here that does not depend on indexP.
            zongbiao.ShunxuIndex = shunxuIndex;
            // Every offset below is relative to indexP. This first field covers indexP through
            // indexP + 3 and the next begins at indexP + 4, so changing any width shifts every
            // later offset.
            zongbiao.Xuhao = ValueTools.GetStringInt32(encode, fileBytes, indexP + 0, 4);//图样序号
            zongbiao.TuyangBianhao = ValueTools.GetString(encode, fileBytes, indexP + 4, 15);//内部编号
            zongbiao.ZuankongBianhao = ValueTools.GetString(encode, fileBytes, indexP + 19, 15);//钻孔编号
            zongbiao.QutuShendu = ValueTools.GetString(encode, fileBytes, indexP + 34, 15);//取土深度
            // Entry i starts at 49 + i * 5; for example, i = 2 reads the five bytes at indexP + 59
            // through indexP + 63. The next block begins at 154, which leaves 105 bytes, room for
            // 21 five-byte entries.
            for (int i = 0; i < zongbiao.KefenLijingBaifenHanliang.Length; i++)//可分粒径各百分比含量 每个5字节 
            {
                zongbiao.KefenLijingBaifenHanliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 49 + (i * 5), 5);
            }
            // This block starts at 154 and must end by 189, where the water content field begins.
            // That 35-byte span fits seven five-byte entries.
            for (int i = 0; i < zongbiao.KefenLijingBaifenshuGuding.Length; i++)//可分粒径百分比数固定值 
            {
                zongbiao.KefenLijingBaifenshuGuding[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 154 + (i * 5), 5);
            }
            zongbiao.Hanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 189, 5);//含水量
            zongbiao.Midu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 194, 7);//密度
            zongbiao.ShiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 201, 7);//湿密度
            zongbiao.GanMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 208, 7);//干密度
            zongbiao.ShiZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 215, 7);//湿重度
            zongbiao.GanZhongdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 222, 7);//干重度
            zongbiao.Bizhong = ValueTools.GetStringFloat(encode, fileBytes, indexP + 229, 7);//比重
            zongbiao.Baohedu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 236, 7);//饱和度
            zongbiao.Kongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 243, 7);//孔隙比
            zongbiao.Yexian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 250, 7);//液限
            zongbiao.Suxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 257, 7);//塑限
            zongbiao.SuxingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 264, 7);//塑性指数
            zongbiao.YexingZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 271, 7);//液性指数
            zongbiao.ChuizhiShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 278, 7);//垂直渗透系数
            zongbiao.ShuipingShentouXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 285, 7);//水平渗透系数
            zongbiao.ZhijianNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 292, 7);//直剪凝聚力
            zongbiao.ZhijianMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 299, 7);//直剪摩擦角
            // This field is two bytes wide, unlike its seven-byte neighbours, which is why the
            // next field starts at 308 rather than 313.
            zongbiao.GujieYaliJishu = ValueTools.GetStringInt32(encode, fileBytes, indexP + 306, 2);//固结压力级数
            zongbiao.WucexianKangyaQiangdu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 308, 7);//无侧限抗压强度
            // A second cohesion and friction-angle pair follows at 329 and 336 and is stored in
            // separate properties with a 1 suffix.
            zongbiao.CyrivexNianjuli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 315, 7);//三轴凝聚力
            zongbiao.CyrivexMocajiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 322, 7);//三轴内摩擦角
            zongbiao.CyrivexNianjuli1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 329, 7);//三轴凝聚力 
            zongbiao.CyrivexMocajiao1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 336, 7);//三轴内摩擦角 
            zongbiao.XianqiGujieYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 343, 7);//先期固结压力
            zongbiao.YasuoZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 350, 7);//压缩指数
            zongbiao.HuitanZhishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 357, 7);//回弹指数
            // The sample name is a 30-byte text field, so the next numeric field starts at 394
            // instead of 371.
            zongbiao.TuyangDingming = ValueTools.GetString(encode, fileBytes, indexP + 364, 30);//图样定名
            zongbiao.ZuidaJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 394, 7);//最大极限孔隙比
            zongbiao.ZuixiaoJixianKongxibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 401, 7);//最小极限孔隙比
            zongbiao.XiangduiMidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 408, 7);//相对密度
            zongbiao.TianranChoudu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 415, 7);//天然稠度
            zongbiao.ShihuaShijian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 422, 7);//石化时间
            zongbiao.ShihuaBengjieliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 429, 7);//石化崩解量
            zongbiao.YouxiaoLijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 436, 7);//有效粒径
            zongbiao.Pingjunlijing = ValueTools.GetStringFloat(encode, fileBytes, indexP + 443, 7);//平均粒径
            zongbiao.BujunyunXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 450, 7);//不均匀系数
            zongbiao.QulvXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 457, 7);//曲率系数
            // Three consecutive 154-byte blocks of seven-byte entries follow, starting at 464, 618
            // and 772, and each span fits 22 entries. For example, entry 3 of this block reads
            // indexP + 485 through indexP + 491.
            for (int i = 0; i < zongbiao.GujieYali.Length; i++)//固结压力
            {
                zongbiao.GujieYali[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 464 + (i * 7), 7);
            }
            for (int i = 0; i < zongbiao.GujieKongxibi.Length; i++)//固结孔隙比
            {
                zongbiao.GujieKongxibi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 618 + (i * 7), 7);
            }
            for (int i = 0; i < zongbiao.GujieDanweiChenjiangliang.Length; i++)//固结单位沉降量
            {
                zongbiao.GujieDanweiChenjiangliang[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 772 + (i * 7), 7);
            }
            zongbiao.ZizhongYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 926, 7);//自重压力
            zongbiao.Kongxibi20 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 933, 7);//孔隙比 20 
            // Kongxibi20 is a single value at 933, while this block starts at 940 and runs 154
            // bytes up to 1094, where the single twenty-level settlement value sits.
            for (int i = 0; i < zongbiao.Kongxibi100.Length; i++)//孔隙比 100
            {
                zongbiao.Kongxibi100[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 940 + (i * 7), 7);
            }
            zongbiao.DanweiChenjiangliang2 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1094, 7);//单位沉降量 20  
            // These entries are ten bytes wide, not seven. Entry i starts at 1101 + i * 10, and
            // the span up to 1211 holds eleven of them; for example, entry 10 reads indexP + 1201
            // through indexP + 1210.
            for (int i = 0; i < zongbiao.DanweiChenjiangliang100.Length; i++)//单位沉降量 100
            {
                zongbiao.DanweiChenjiangliang100[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1101 + (i * 10), 10);
            }
            // From here several text fields are read with widths of 6, 30, 30 and 20 bytes,
            // followed by three six-byte numeric fields ending at 1315.
            zongbiao.DizhizuBianhao = ValueTools.GetString(encode, fileBytes, indexP + 1211, 6);//地质组编号
            zongbiao.QuyangDidianLicheng = ValueTools.GetString(encode, fileBytes, indexP + 1217, 30);//取样地点里程
            zongbiao.GongdiTuyangMiaoshu = ValueTools.GetString(encode, fileBytes, indexP + 1247, 30);//工地图样描述
            zongbiao.TuyangDingming2 = ValueTools.GetString(encode, fileBytes, indexP + 1277, 20);//图样定名2
            zongbiao.DaibiaoShendu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1297, 6);//代表深度
            zongbiao.DaibiaoGaodu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1303, 6);//代表高度
            zongbiao.KongkouBiaogao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1309, 6);//孔口标高
            zongbiao.ShiyangZhuangtai = ValueTools.GetString(encode, fileBytes, indexP + 1315, 6);//图样状态
            zongbiao.YasuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1321, 7);//压缩系数
            zongbiao.YasuoMoliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1328, 7);//压缩模量
            // Like the blocks at 464 through 940, this one spans 154 bytes, from 1335 to 1489,
            // which fits 22 seven-byte entries.
            for (int i = 0; i < zongbiao.ChuizhiGujieXishu.Length; i++)//垂直固结系数
            {
                zongbiao.ChuizhiGujieXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1335 + (i * 7), 7);
            }
            // This block starts at 1489 and runs to 1636, a 147-byte span that fits 21 seven-byte
            // entries, one fewer than the block before it.
            for (int i = 0; i < zongbiao.ShixianXishu.Length; i++)//剪切系数时间系数
            {
                zongbiao.ShixianXishu[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1489 + (i * 7), 7);
            }
            zongbiao.RonglvBianxingXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1636, 7);//容量变形曲线
            zongbiao.ShixianQishiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1643, 7);//剪切起始压力值
            zongbiao.ZizhongShixianXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1650, 7);//自重和剪切系数
            zongbiao.ZhouweiYali = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1657, 7);//轴向压力
            zongbiao.KongYaXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1664, 7);//孔压系数
            zongbiao.XiaosanXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1671, 7);//消散系数
            zongbiao.Jishifangfa = ValueTools.GetString(encode, fileBytes, indexP + 1678, 20);//计算方法
            zongbiao.ZuidaGanmidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1698, 7);//最大干密度
            zongbiao.ZuiyouHanshuilv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1705, 7);//最优含水量
            zongbiao.WucexianYuanzhuangFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1712, 7);//无侧限原装风值
            zongbiao.WucexianChongsuFengzhi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1719, 7);//无侧限重塑风值
            zongbiao.WucexianLingmindu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1726, 7);//无侧限灵敏度
            zongbiao.TianranPodujiao = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1733, 7);//天然坡角
            zongbiao.TianranPodujiaoShuixia = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1740, 7);//天然坡角水下
            zongbiao.CyrivexShiyanFangfa = ValueTools.GetString(encode, fileBytes, indexP + 1747, 7);//三轴试验方法
            // This single byte is copied as-is without passing through the encoding, and the
            // layout moves on by exactly one byte to 1755.
            zongbiao.ZhijianShiyanFangfa = fileBytes[indexP + 1754];//直剪试验方法
            // The 28 bytes from 1755 to 1783 fit four seven-byte entries.
            for (int i = 0; i < zongbiao.ZhijianChuiya.Length; i++)//直剪垂压
            {
                zongbiao.ZhijianChuiya[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1755 + (i * 7), 7);
            }
            zongbiao.ZiyouPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1783, 7);//自由膨胀率
            // This field is six bytes wide, so the following block starts at 1796 rather than
            // 1797.
            zongbiao.YouzaiPengzhanglv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1790, 6);//有载膨胀率
            // Entry i starts at 1796 + i * 7, and the next field begins at 1846, which bounds this
            // block to a 50-byte span.
            for (int i = 0; i < zongbiao.WuzaiPengzhanglv.Length; i++)//无载膨胀率
            {
                zongbiao.WuzaiPengzhanglv[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1796 + (i * 7), 7);
            }
            zongbiao.ZiyouPengzhangli = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1846, 7);//自由膨胀力
            zongbiao.ShousuoXishu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1853, 7);//收缩系数
            zongbiao.Tisuolv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1860, 7);//体缩率
            zongbiao.Suoxian = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1867, 7);//缩限
            zongbiao.YoujizhiHanliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1874, 7);//有机质含量
            zongbiao.Chengzaibi = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1881, 7);//承载比CBR
            zongbiao.LixinHanshuiDangliang = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1888, 7);//离心含水当量
            zongbiao.TudeFenleiFuhao = ValueTools.GetString(encode, fileBytes, indexP + 1895, 15);//土的分类符号
            zongbiao.TudeYanse = ValueTools.GetString(encode, fileBytes, indexP + 1910, 30);//土的颜色
            zongbiao.Beizhu = ValueTools.GetString(encode, fileBytes, indexP + 1940, 16);//备注
            zongbiao.Shuoming = ValueTools.GetString(encode, fileBytes, indexP + 1956, 11);//说明
            // K0 is five bytes wide, ending at 1971, so the raw byte below lands at 1972.
            zongbiao.K0 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1967, 5);//K0 
            // This is another raw single byte taken directly from the list, sitting between K0 and
            // the porosity field at 1973.
            zongbiao.HuangtuTezheng = fileBytes[indexP + 1972];//黄土特征
            zongbiao.Kongxidu = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1973, 7);//孔隙度 
            // These entries are four bytes wide: entry i starts at 1980 + i * 4, and the 16 bytes
            // up to 1996 fit four of them.
            for (int i = 0; i < zongbiao.ZhijianFengzhi.Length; i++)//直剪峰值
            {
                zongbiao.ZhijianFengzhi[i] = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1980 + (i * 4), 4);
            }
            zongbiao.D70 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 1996, 7);//D70
            zongbiao.Mv = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2003, 7);//Mv
            // The second compression coefficient and modulus use ten-byte fields, wider than the
            // seven-byte versions read at 1321 and 1328.
            zongbiao.YasuoXishu_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2010, 10);//压缩系数
            zongbiao.YasuoMoliang_1 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2020, 10);//压缩模量 
            zongbiao.SHZCL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2030, 5); //SH-正超量
            zongbiao.SHNZL = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2035, 5); //SH-内正量
            zongbiao.D60 = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2040, 7);//D60
            zongbiao.ZCK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2047, 5);//ZC-K 
            zongbiao.ZOK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2052, 5);//ZO-K 
            zongbiao.ZCGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2057, 5);//ZC-GK
            zongbiao.ZOGK = ValueTools.GetStringFloat(encode, fileBytes, indexP + 2062, 5);//ZO-GK 
            // This raw byte at 2067 is not decoded, and the three-byte text field follows at 2068.
            zongbiao.YasuoQuxian = fileBytes[indexP + 2067];//压缩曲线                                                                
            zongbiao.SCBGJS = ValueTools.GetString(encode, fileBytes, indexP + 2068, 3);//计算格式
            // GetRange takes the two bytes at indexP + 2071 and indexP + 2072, and ToArray copies
            // them into a new array, so the model does not share storage with fileBytes.
            zongbiao.SS = fileBytes.GetRange(indexP + 2071, 2).ToArray();
            // This is the last byte of the record, at indexP + 2073. List indexing and GetRange
            // throw ArgumentOutOfRangeException when fileBytes holds fewer than indexP + 2074
            // bytes, so the caller must supply a complete record.
            zongbiao.Flag = fileBytes[indexP + 2073];//标志 
            return zongbiao;
        }
    }
}
