/*
 * Orders objects by a text key split into a prefix and a trailing run of digits. Prefixes compare
 * as strings, and on a tie the digits compare as numbers, so "A-9" sorts before "A-10". The key
 * comes either from the object itself or from a property named in the constructor's lambda and
 * read by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace ExcelPrinter.Tools
{
    class StringNumberComparer<T> : IComparer<T>
    {
        public enum DirectionType { ASC, DESC };
        public StringNumberComparer(Expression<Func<T, object>> property, DirectionType directionType = DirectionType.ASC)
        {
            string propertyName = "";
            // A value-type property such as int is boxed to object, so the lambda body is a
            // Convert node wrapping the member access.
            if (property.Body is UnaryExpression)
            {
                propertyName = ((MemberExpression)((UnaryExpression)property.Body).Operand).Member.Name;
            }
            else if (property.Body is MemberExpression)
            {
                propertyName = ((MemberExpression)property.Body).Member.Name;
            }
            else if (property.Body is ParameterExpression)
            {
                // For x => x, the type name is stored instead of a property name.
                propertyName = ((ParameterExpression)property.Body).Type.Name;
            }
            Direction = directionType;
            PropertyName = propertyName;
        }

        public DirectionType Direction { get; set; }
        public string PropertyName { get; set; }

        public int Compare(T x, T y)
        {
            Func<string, string[]> SplitString = (s) =>
            {
                string[] ss = { "", "" };
                if (s.Length > 0)
                {
                    // Finds the last non-digit. It returns -1 when the string is all digits, which
                    // leaves the prefix empty and the whole string as the number.
                    int index = s.ToArray().ToList().FindLastIndex(bs => bs < '0' || bs > '9');
                    if (index + 1 > 0)
                    {
                        ss[0] = s.Substring(0, index + 1);
                    }
                    ss[1] = s.Substring(index + 1);
                }
                return ss;
            };
            double discount = 0;
            // Value types skip the splitting and compare as doubles.
            if (typeof(T).IsValueType)//x类型与y都是数值类型
            {
                discount = Convert.ToDouble(x) - Convert.ToDouble(y);
            }
            else
            {
                if (typeof(T) == typeof(string)
                    || PropertyName == "")//x类型与y都是字符串类型
                {
                    string[] xs = SplitString(x.ToString());
                    string[] ys = SplitString(y.ToString());
                    discount = string.Compare(xs[0], ys[0]);
                    if (discount == 0)
                    {
                        // Prepending "0" makes an empty digit run count as 0. A run beyond int
                        // range makes Convert.ToInt32 throw.
                        discount = Convert.ToInt32("0" + xs[1]) - Convert.ToInt32("0" + ys[1]);
                    }
                }
                else
                {
                    string[] xs = SplitString(typeof(T).GetProperty(PropertyName).GetValue(x, null).ToString());
                    string[] ys = SplitString(typeof(T).GetProperty(PropertyName).GetValue(y, null).ToString());
                    discount = string.Compare(xs[0], ys[0]);
                    if (discount == 0)
                    {
                        discount = Convert.ToInt32("0" + xs[1]) - Convert.ToInt32("0" + ys[1]);
                    }
                }
            }
            if (Direction == DirectionType.DESC)
            {
                discount *= -1;
            }
            // Only the sign is returned, so a difference of 5 becomes 1.
            if (discount > 0)
            {
                return 1;
            }
            else if (discount < 0)
            {
                return -1;
            }
            else
            {
                return 0;
            }
        }
    }
}
