/*
 * Stores a 2D point as either double or float, fixed by which constructor built it, and exposes
 * both forms through double-typed X and Y.
 */
using System;

namespace ExcelPrinter.Model
{
    /// <summary>
    /// 坐标点
    /// </summary>
    public class HKPoint
    {
        /// <summary>
        /// True only when the double constructor ran. The float constructor leaves it false, so X
        /// and Y then read and write FX and FY.
        /// </summary>
        private bool isDouble;

        public HKPoint(double x = 0, double y = 0)
        {
            isDouble = true;
            DX = Convert.ToSingle(x);
            DY = Convert.ToSingle(y);
        }

        public HKPoint(float x = 0, float y = 0)
        {
            FX = x;
            FY = y;
        }

        public double X
        {
            get
            {
                if (isDouble)
                    return DX;
                return FX;
            }
            set
            {
                if (isDouble)
                {
                    DX = value;
                    return;
                }
                // In float mode the assigned double is narrowed, so 0.1 reads back as about
                // 0.100000001.
                FX = Convert.ToSingle(value);
            }
        }

        public double Y
        {
            get
            {
                if (isDouble)
                    return DY;
                return FY;
            }
            set
            {
                if (isDouble)
                {
                    DY = value;
                    return;
                }
                FY = Convert.ToSingle(value);
            }
        }

        private float FX { get; set; }
        private float FY { get; set; }
        private double DX { get; set; }
        private double DY { get; set; }
    }
}
