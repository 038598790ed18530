using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ExcelPrinter.Tools
{
    public class  ValueTools
    {
        /// <summary>
        /// 获取字符串
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static string GetString(System.Text.Encoding encoding, List<byte> bytes, int index, int count)
        {
            // Decodes exactly count bytes starting at index, drops NUL padding, then trims
            // whitespace. GetRange throws ArgumentException when the range runs past the end of
            // the list.
            return encoding.GetString(bytes.GetRange(index, count).ToArray(), 0, count).Replace("\0", "").Trim();
        }

        /// <summary>
        /// 获取int值
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static int GetStringInt32(System.Text.Encoding encoding, List<byte> bytes, int index, int count)
        {
            string str = GetString(encoding, bytes, index, count);
            int result = 0;
            // Blank or unparsable text yields 0, which cannot be told apart from a stored zero.
            if (int.TryParse(str, out result))
                return result;

            return 0;
        }

        /// <summary>
        /// 获取float值
        /// </summary>
        /// <param name="encoding"></param>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static float GetStringFloat(System.Text.Encoding encoding, List<byte> bytes, int index, int count)
        {
            string str = GetString(encoding, bytes, index, count);
            float result = 0;
            // Parsing follows the current culture's decimal separator. Failure yields 0.
            if (float.TryParse(str, out result))
                return result;
            return 0;
        }

        /// <summary>
        /// 获取int值
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int GetInt32(List<byte> bytes, int index)
        {
            // Copies the whole list on every call. Byte order is the machine's, which is
            // little-endian on x86.
            return BitConverter.ToInt32(bytes.ToArray(), index);
        }

        /// <summary>
        /// 获取16位整数
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static int GetInt16(List<byte> bytes, int index)
        {
            // The 16-bit value is sign-extended into the returned int.
            return BitConverter.ToInt16(bytes.ToArray(), index);
        }

        /// <summary>
        /// 获取float值
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static float GetFloat(List<byte> bytes, int index)
        {
            return BitConverter.ToSingle(bytes.ToArray(), index);
        }

        /// <summary>
        /// 获取double值
        /// </summary>
        /// <param name="bytes"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public static double GetDouble(List<byte> bytes, int index)
        {
            return BitConverter.ToDouble(bytes.ToArray(), index);
        }

        /// <summary>
        /// 获取DateTime值
        /// </summary>
        /// <param name="encode"></param>
        /// <param name="fileBytes"></param>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <returns></returns>
        public static DateTime? GetStringDateTime(System.Text.Encoding encode, List<byte> fileBytes, int index, int count)
        {
            DateTime dt = new DateTime();
            // Parsed with the current culture. Returns null when the text is not a date.
            if (DateTime.TryParse(GetString(encode, fileBytes, index, count), out dt))
            {
                return dt;
            }
            return null;
        }
    }
}
