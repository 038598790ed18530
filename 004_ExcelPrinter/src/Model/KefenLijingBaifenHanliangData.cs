using System;

namespace ExcelPrinter.Model
{
    /// <summary>
    /// A grain-size range of the 总表 template, "upper,lower" in mm, and the three tests that find
    /// its end points among a sample's (size, percentage) points. Sizes are floats widened to
    /// double, so they match within a small tolerance.
    /// </summary>
    public class KefenLijingBaifenHanliangData
    {
        private const double Tolerance = 1e-4;

        public float limitUp;
        public float limitDown;

        /// <summary>
        /// A range with no lower limit ends at the upper size.
        /// </summary>
        public bool MatchNoLowerLimit(HKPoint point)
        {
            return Math.Abs(point.X - limitUp) < Tolerance;
        }

        public bool MatchLowerLimit(HKPoint point)
        {
            return Math.Abs(point.X - limitDown) < Tolerance;
        }

        public bool MatchUpperLimit(HKPoint point)
        {
            return Math.Abs(point.X - limitUp) < Tolerance;
        }
    }
}
