using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;

namespace TORVARIA
{
    /// <summary>
    /// One sample of a 总表 .dat file as the two interfaces read it. Each property is copied from
    /// the record field of the same name: text up to its first NUL, trimmed, never null; the
    /// StringN arrays become lists that keep every slot. A field the record version lacks gives
    /// "" or an empty list.
    /// </summary>
    public class ChuliZongbiaoClass
    {
        #region Property
        public string GongchengBianhao { get; set; }
        public string GongchengMingcheng { get; set; }
        public string TuyangBianhao { get; set; }
        public string ZuankongBianhao { get; set; }
        public string QutuShendu { get; set; }
        public string Hanshuilv { get; set; }
        public string Midu { get; set; }
        public string GanMidu { get; set; }
        public string Bizhong { get; set; }
        public string Baohedu { get; set; }
        public string Kongxibi { get; set; }
        public string Kongxidu { get; set; }
        public string Yexian { get; set; }
        public string Suxian { get; set; }
        public string SuxingZhishu { get; set; }
        public string YexingZhishu { get; set; }
        public string ZizhongYali { get; set; }
        public string XianqiGujieYali { get; set; }
        public string YasuoZhishu { get; set; }
        public string HuitanZhishu { get; set; }
        public string ZhijianKuaijianNianjuli { get; set; }
        public string ZhijianKuaijianMocajiao { get; set; }
        public string ZhijianGujieKuaijianNianjuli { get; set; }
        public string ZhijianGujieKuaijianMocajiao { get; set; }
        public string ZhijianManjianNianjuli { get; set; }
        public string ZhijianManjianMocajiao { get; set; }
        public string WucexianYuanzhuang { get; set; }
        public string WucexianChongsu { get; set; }
        public string WucexianLingmindu { get; set; }
        public string KefenD10 { get; set; }
        public string KefenD30 { get; set; }
        public string KefenD50 { get; set; }
        public string KefenD60 { get; set; }
        public string KefenD70 { get; set; }
        public string KefenBujunyunXishu { get; set; }
        public string KefenQulvXishu { get; set; }
        public string XiangduiMidu { get; set; }
        public string TianranPojiaoGan { get; set; }
        public string TianranPojiaoShuixia { get; set; }
        public string YoujizhiHanliang { get; set; }
        public string CyrivexUUNianjuli { get; set; }
        public string CyrivexUUMocajiao { get; set; }
        public string CyrivexNianjuli1 { get; set; }
        public string CyrivexMocajiao1 { get; set; }
        public string CyrivexNianjuli2 { get; set; }
        public string CyrivexMocajiao2 { get; set; }
        public string CyrivexCDNianjuli { get; set; }
        public string CyrivexCDMocajiao { get; set; }
        public string ShentouXishuChuizhi { get; set; }
        public string ShentouXishuShuiping { get; set; }
        public string ZuidaGanmidu { get; set; }
        public string ZuiyouHanshuilv { get; set; }
        public string JingzhiCeyaliXishu { get; set; }
        public string TuyangDingming1 { get; set; }
        public string TuYanse { get; set; }
        public string Beizhu { get; set; }
        public string GuifanMingcheng1 { get; set; }

        public List<string> KefenLijingHanliang { get; set; }
        public List<string> YasuoMoliang { get; set; }
        public List<string> KeliZucheng { get; set; }
        public List<string> KangjianQiangdu { get; set; }
        public List<string> GujieCv { get; set; }
        public List<string> GujieCh { get; set; }
        public List<string> CiGujieXishu { get; set; }
        public List<string> GujieYasuoXishu { get; set; }
        public List<string> GujieYasuoMoliang { get; set; }
        public List<string> GujieHezhong { get; set; }
        public List<string> GujieKongxibi { get; set; }
        public List<string> YuanshiShujuShiyanYali { get; set; }

        /// <summary>
        /// Sort keys: the text before the trailing number and that number, so ZK9 sorts before ZK12.
        /// </summary>
        public string ZuankongBianhao_Title { get { return GetTitle(ZuankongBianhao); } }

        public int ZuankongBianhao_Num { get { return GetNumber(ZuankongBianhao); } }

        public string TuyangBianhao_Title { get { return GetTitle(TuyangBianhao); } }

        public int TuyangBianhao_Number { get { return GetNumber(TuyangBianhao); } }
        #endregion

        #region Method
        public static ChuliZongbiaoClass GetObject(ChuliZongbiaoStruct s)
        {
            return Copy(s);
        }

        public static ChuliZongbiaoClass GetObject(ChuliZongbiaoStruct_1_0 s)
        {
            return Copy(s);
        }

        public static ChuliZongbiaoClass GetObject(ChuliZongbiaoStruct_2_0 s)
        {
            return Copy(s);
        }

        private static ChuliZongbiaoClass Copy(object record)
        {
            var zongbiao = new ChuliZongbiaoClass();
            foreach (PropertyInfo property in typeof(ChuliZongbiaoClass).GetProperties().Where(p => p.CanWrite))
            {
                FieldInfo field = record.GetType().GetField(property.Name);
                object value = field == null ? null : field.GetValue(record);
                if (property.PropertyType == typeof(string))
                {
                    property.SetValue(zongbiao, GetString(value));
                }
                else
                {
                    property.SetValue(zongbiao, value == null ? new List<string>() : ((Array)value).Cast<object>().Select(GetString).ToList());
                }
            }
            return zongbiao;
        }

        /// <summary>
        /// byte[] is GB2312 text; a marshalled string or a StringN gives its own text.
        /// </summary>
        internal static string GetString(object value)
        {
            var bytes = value as byte[];
            if (bytes != null)
            {
                int length = Array.IndexOf(bytes, (byte)0);
                value = Encoding.GetEncoding("GB2312").GetString(bytes, 0, length < 0 ? bytes.Length : length);
            }
            return value == null ? "" : value.ToString().Trim();
        }

        private static string GetTitle(string bianhao)
        {
            return bianhao.Substring(0, bianhao.Length - bianhao.Reverse().TakeWhile(c => c >= '0' && c <= '9').Count());
        }

        private static int GetNumber(string bianhao)
        {
            int number;
            int.TryParse(bianhao.Substring(GetTitle(bianhao).Length), out number);
            return number;
        }
        #endregion
    }
}
