// Stand-in for the commercial spreadsheet library that 004 uses to restyle its saved reports:
// a chart axis, its scale, grid lines, tick marks, number format and label font, written into
// the axis element of the chart XML.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Chart;
using Spire.Xls.Core;
using ChartShapeProperties = NPOI.OpenXmlFormats.Dml.Chart.CT_ShapeProperties;
using ChartTextBody = NPOI.OpenXmlFormats.Dml.Chart.CT_TextBody;

namespace Spire.Xls.Core.Spreadsheet.Charts
{
    /// <summary>
    /// One axis of a chart: a value axis (both axes of a scatter chart) or a category axis.
    /// </summary>
    public class XlsChartAxis
    {
        private readonly CT_ValAx valueAxis;
        private readonly CT_CatAx categoryAxis;

        internal XlsChartAxis(CT_ValAx axis)
        {
            valueAxis = axis;
            Font = new TextBodyFont(() => TextProperties);
        }

        internal XlsChartAxis(CT_CatAx axis)
        {
            categoryAxis = axis;
            Font = new TextBodyFont(() => TextProperties);
        }

        internal bool IsVertical
        {
            get
            {
                var position = valueAxis != null ? valueAxis.axPos : categoryAxis.axPos;
                return position != null && (position.val == ST_AxPos.l || position.val == ST_AxPos.r);
            }
        }

        internal CT_Scaling Scaling
        {
            get
            {
                if (valueAxis != null) return valueAxis.scaling ?? (valueAxis.scaling = new CT_Scaling());
                return categoryAxis.scaling ?? (categoryAxis.scaling = new CT_Scaling());
            }
        }

        private ChartTextBody TextProperties
        {
            get
            {
                ChartTextBody body = valueAxis != null ? valueAxis.txPr : categoryAxis.txPr;
                if (body == null)
                {
                    body = new ChartTextBody { bodyPr = new CT_TextBodyProperties(), p = new List<CT_TextParagraph>() };
                    if (valueAxis != null) valueAxis.txPr = body; else categoryAxis.txPr = body;
                }
                return body;
            }
        }

        public IFont Font { get; }

        public string NumberFormat
        {
            get { return (valueAxis != null ? valueAxis.numFmt : categoryAxis.numFmt)?.formatCode ?? "General"; }
            set
            {
                var format = new CT_NumFmt { formatCode = value, sourceLinked = false };
                if (valueAxis != null) valueAxis.numFmt = format; else categoryAxis.numFmt = format;
            }
        }

        private CT_ChartLines GetGridLines(bool major)
        {
            if (valueAxis != null) return major ? valueAxis.majorGridlines : valueAxis.minorGridlines;
            return major ? categoryAxis.majorGridlines : categoryAxis.minorGridlines;
        }

        private void SetGridLines(bool major, CT_ChartLines lines)
        {
            if (valueAxis != null)
            {
                if (major) valueAxis.majorGridlines = lines; else valueAxis.minorGridlines = lines;
            }
            else
            {
                if (major) categoryAxis.majorGridlines = lines; else categoryAxis.minorGridlines = lines;
            }
        }

        public bool HasMajorGridLines
        {
            get { return GetGridLines(true) != null; }
            set { SetGridLines(true, value ? GetGridLines(true) ?? new CT_ChartLines() : null); }
        }

        public bool HasMinorGridLines
        {
            get { return GetGridLines(false) != null; }
            set { SetGridLines(false, value ? GetGridLines(false) ?? new CT_ChartLines() : null); }
        }

        /// <summary>
        /// Styling the grid lines adds them; Delete removes them.
        /// </summary>
        public ChartGridLines MajorGridLines
        {
            get { return new ChartGridLines(() => GetGridLines(true) ?? (HasMajorGridLines = true, GetGridLines(true)).Item2, () => HasMajorGridLines = false); }
        }

        public ChartGridLines MinorGridLines
        {
            get { return new ChartGridLines(() => GetGridLines(false) ?? (HasMinorGridLines = true, GetGridLines(false)).Item2, () => HasMinorGridLines = false); }
        }

        private static ST_TickMark ToTickMark(TickMarkType type)
        {
            switch (type)
            {
                case TickMarkType.TickMarkInside: return ST_TickMark.@in;
                case TickMarkType.TickMarkOutside: return ST_TickMark.@out;
                case TickMarkType.TickMarkCross: return ST_TickMark.cross;
                default: return ST_TickMark.none;
            }
        }

        private static TickMarkType FromTickMark(CT_TickMark mark)
        {
            if (mark == null) return TickMarkType.TickMarkCross;
            switch (mark.val)
            {
                case ST_TickMark.@in: return TickMarkType.TickMarkInside;
                case ST_TickMark.@out: return TickMarkType.TickMarkOutside;
                case ST_TickMark.cross: return TickMarkType.TickMarkCross;
                default: return TickMarkType.TickMarkNone;
            }
        }

        public TickMarkType MajorTickMark
        {
            get { return FromTickMark(valueAxis != null ? valueAxis.majorTickMark : categoryAxis.majorTickMark); }
            set
            {
                var mark = new CT_TickMark { val = ToTickMark(value) };
                if (valueAxis != null) valueAxis.majorTickMark = mark; else categoryAxis.majorTickMark = mark;
            }
        }

        public TickMarkType MinorTickMark
        {
            get { return FromTickMark(valueAxis != null ? valueAxis.minorTickMark : categoryAxis.minorTickMark); }
            set
            {
                var mark = new CT_TickMark { val = ToTickMark(value) };
                if (valueAxis != null) valueAxis.minorTickMark = mark; else categoryAxis.minorTickMark = mark;
            }
        }

        /// <summary>
        /// Whether a value axis crosses between categories (a category axis' own labels sit between
        /// tick marks when true).
        /// </summary>
        public bool AxisBetweenCategories
        {
            get { return valueAxis == null || valueAxis.crossBetween == null || valueAxis.crossBetween.val == ST_CrossBetween.between; }
            set
            {
                // On an axis built from a category axis element the value is dropped, and the
                // getter keeps returning true. In Spire.Xls the category axis setting does take
                // effect.
                if (valueAxis != null)
                {
                    valueAxis.crossBetween = new CT_CrossBetween { val = value ? ST_CrossBetween.between : ST_CrossBetween.midCat };
                }
            }
        }

        /// <summary>
        /// Labels given directly: they become the literal categories of every line series that
        /// this axis carries.
        /// </summary>
        public object[] EnteredDirectlyCategoryLabels
        {
            get { return labels; }
            set
            {
                labels = value;
                foreach (var ser in seriesWithCategories)
                {
                    var literal = new CT_StrData { ptCount = new CT_UnsignedInt { val = (uint)value.Length }, pt = new List<CT_StrVal>() };
                    for (int i = 0; i < value.Length; i++)
                    {
                        literal.pt.Add(new CT_StrVal { idx = (uint)i, v = System.Convert.ToString(value[i]) });
                    }
                    ser.cat = new CT_AxDataSource { strLit = literal };
                }
            }
        }

        private object[] labels = new object[0];

        internal List<CT_LineSer> seriesWithCategories = new List<CT_LineSer>();

        /// <summary>
        /// Every how many categories a label is shown.
        /// </summary>
        public int LabelFrequency
        {
            get { return categoryAxis?.tickLblSkip?.val ?? 1; }
            set
            {
                if (categoryAxis != null)
                {
                    categoryAxis.tickLblSkip = new CT_Skip { val = (ushort)value };
                }
            }
        }
    }

    public class XlsChartValueAxis : XlsChartAxis
    {
        private readonly CT_ValAx valueAxis;

        internal XlsChartValueAxis(CT_ValAx axis) : base(axis)
        {
            valueAxis = axis;
        }

        internal XlsChartValueAxis(CT_CatAx axis) : base(axis)
        {
        }

        public double MaxValue
        {
            get { return Scaling.max?.val ?? 0; }
            set { Scaling.max = new CT_Double { val = value }; }
        }

        public double MinValue
        {
            get { return Scaling.min?.val ?? 0; }
            set { Scaling.min = new CT_Double { val = value }; }
        }

        public double MajorUnit
        {
            get { return valueAxis?.majorUnit?.val ?? 0; }
            set
            {
                if (valueAxis != null) valueAxis.majorUnit = new CT_AxisUnit { val = value };
            }
        }

        public double MinorUnit
        {
            get { return valueAxis?.minorUnit?.val ?? 0; }
            set
            {
                if (valueAxis != null) valueAxis.minorUnit = new CT_AxisUnit { val = value };
            }
        }

        /// <summary>
        /// A logarithmic axis has base 10.
        /// </summary>
        public bool IsLogScale
        {
            get { return Scaling.logBase != null; }
            // Turning the log scale on always writes base 10, and this stub has no way to choose
            // another base, unlike Spire.Xls, whose value axis takes a base of its own.
            set { Scaling.logBase = value ? Scaling.logBase ?? new CT_LogBase { val = 10 } : null; }
        }
    }

    public class ChartGridLines
    {
        private readonly System.Action delete;

        internal ChartGridLines(System.Func<CT_ChartLines> lines, System.Action delete)
        {
            this.delete = delete;
            LineProperties = new ChartLineProperties(() =>
            {
                CT_ChartLines l = lines();
                return ChartFormat.Line(l.spPr ?? (l.spPr = new ChartShapeProperties()));
            });
        }

        public ChartLineProperties LineProperties { get; }

        public void Delete()
        {
            delete();
        }
    }
}
