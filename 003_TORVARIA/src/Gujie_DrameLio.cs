using System.Collections.Generic;

namespace TORVARIA
{
    /// <summary>
    /// One 固结 test in the 上海顺凯 interface file. Property names are the JSON names, and the merge
    /// reads them back, so renaming one changes the file.
    /// </summary>
    class Gujie_DrameLio
    {
        public string TestDate { get; set; }
        public string StartTime { get; set; }
        public string TestNo { get; set; }
        public string HoleNo { get; set; }
        public string SoilSampNo { get; set; }
        public string AppCode { get; set; }

        /// <summary>
        /// 试验方法
        /// </summary>
        public string TestMethod { get; set; }

        public List<Gujie_DrameLio_MeasureData> MeasureData { get; set; }
    }

    /// <summary>
    /// One load step; the lower-case names are serialized as they are.
    /// </summary>
    class Gujie_DrameLio_MeasureData
    {
        public float LoadValue { get; set; }

        public float deformation { get; set; }

        public List<Gujie_DrameLio_MeasureValue> measureList { get; set; }
    }

    class Gujie_DrameLio_MeasureValue
    {
        public int Times { get; set; }

        public float Value { get; set; }
    }
}
