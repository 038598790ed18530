// Stand-in for the commercial spreadsheet library that 004 uses to restyle its saved reports:
// a chart of the drawing, its scatter series and its two axes, each property written into the
// chart XML.
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Chart;
using NPOI.XSSF.UserModel;
using Spire.Xls.Core;
using Spire.Xls.Core.Spreadsheet.Charts;
using ChartShapeProperties = NPOI.OpenXmlFormats.Dml.Chart.CT_ShapeProperties;
using ChartTextBody = NPOI.OpenXmlFormats.Dml.Chart.CT_TextBody;

namespace Spire.Xls
{
    public class Chart
    {
        private readonly XSSFChart chart;
        private readonly SheetAnchor anchor;

        internal Chart(XSSFChart chart, SheetAnchor anchor)
        {
            this.chart = chart;
            this.anchor = anchor;
            CT_PlotArea plotArea = chart.GetCTChart().plotArea;
            // Only the series of scatter and line chart groups are gathered; series of any other
            // chart type in the plot area are left out, unlike Spire.Xls, where the chart's Series
            // lists every series.
            Series = plotArea.scatterChart.SelectMany(s => s.ser.Select(ser => new ChartSerie(ser.tx,
                    () => ser.spPr ?? (ser.spPr = new ChartShapeProperties()), () => ser.marker ?? (ser.marker = new CT_Marker()),
                    smooth => ser.smooth = new CT_Boolean { val = smooth ? 1 : 0 }, () => ser.dLbls ?? (ser.dLbls = new CT_DLbls()), s)))
                .Concat(plotArea.lineChart.SelectMany(l => l.ser.Select(ser => new ChartSerie(ser.tx,
                    () => ser.spPr ?? (ser.spPr = new ChartShapeProperties()), () => ser.marker ?? (ser.marker = new CT_Marker()),
                    smooth => ser.smooth = new CT_Boolean { val = smooth ? 1 : 0 }, () => ser.dLbls ?? (ser.dLbls = new CT_DLbls()), null)))).ToList();
            // The value axis stands left or right; the other axis is the category (x) axis.
            var axes = plotArea.valAx.Select(a => new XlsChartValueAxis(a)).Concat(plotArea.catAx.Select(a => new XlsChartValueAxis(a))).ToList();
            foreach (var axis in axes)
            {
                axis.seriesWithCategories.AddRange(plotArea.lineChart.SelectMany(l => l.ser));
            }
            PrimaryValueAxis = axes.FirstOrDefault(a => a.IsVertical) ?? axes.FirstOrDefault();
            PrimaryCategoryAxis = axes.FirstOrDefault(a => a != PrimaryValueAxis) ?? PrimaryValueAxis;
            ChartTitleArea = new ChartTextArea(() =>
            {
                CT_Title title = chart.GetCTChart().title ?? (chart.GetCTChart().title = new CT_Title());
                if (title.tx == null) title.tx = new CT_Tx();
                return title.tx.rich ?? (title.tx.rich = new ChartTextBody { bodyPr = new CT_TextBodyProperties() });
            });
            ChartArea = new ChartFrame(() => chart.GetCTChartSpace().spPr ?? (chart.GetCTChartSpace().spPr = new ChartShapeProperties()));
            PlotArea = new ChartFrame(() => plotArea.spPr ?? (plotArea.spPr = new ChartShapeProperties()));
        }

        public List<ChartSerie> Series { get; }

        public XlsChartValueAxis PrimaryValueAxis { get; }

        public XlsChartValueAxis PrimaryCategoryAxis { get; }

        public ChartTextArea ChartTitleArea { get; }

        public ChartFrame ChartArea { get; }

        public ChartFrame PlotArea { get; }

        /// <summary>
        /// Setting "" deletes the title.
        /// </summary>
        public string ChartTitle
        {
            get { return chart.Title?.String ?? ""; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    chart.GetCTChart().title = null;
                    chart.GetCTChart().autoTitleDeleted = new CT_Boolean { val = 1 };
                }
                else
                {
                    chart.SetTitle(value);
                }
            }
        }

        public int Left { get { return anchor.Left; } set { anchor.Left = value; } }

        public int Top { get { return anchor.Top; } set { anchor.Top = value; } }

        public int Width { get { return anchor.Width; } set { anchor.Width = value; } }

        public int Height { get { return anchor.Height; } set { anchor.Height = value; } }
    }

    public class ChartTextArea
    {
        internal ChartTextArea(System.Func<ChartTextBody> body)
        {
            Font = new TextBodyFont(body);
        }

        public IFont Font { get; }
    }

    public class ChartFrame
    {
        internal ChartFrame(System.Func<ChartShapeProperties> properties)
        {
            Border = new ChartBorder(properties);
            Fill = new ChartFill(properties);
        }

        public ChartBorder Border { get; }

        public ChartFill Fill { get; }
    }

    public class ChartBorder
    {
        private readonly System.Func<ChartShapeProperties> properties;

        internal ChartBorder(System.Func<ChartShapeProperties> properties)
        {
            this.properties = properties;
        }

        public Color Color
        {
            get { return ChartFormat.GetColor(ChartFormat.Line(properties()).solidFill); }
            set { ChartFormat.SetLineColor(ChartFormat.Line(properties()), value); }
        }
    }

    public class ChartFill
    {
        private readonly System.Func<ChartShapeProperties> properties;

        internal ChartFill(System.Func<ChartShapeProperties> properties)
        {
            this.properties = properties;
        }

        public ShapeFillType FillType
        {
            get { return properties().noFill != null ? ShapeFillType.NoFill : ShapeFillType.SolidColor; }
            set
            {
                // Only NoFill is written. Any other fill type is ignored by this stub, whereas
                // Spire.Xls applies the fill type it is given.
                if (value == ShapeFillType.NoFill)
                {
                    ChartFormat.SetFill(properties(), Color.Transparent);
                }
            }
        }
    }

    public class ChartSerie
    {
        private readonly CT_ScatterChart group;
        private readonly CT_SerTx tx;
        private readonly System.Func<ChartShapeProperties> properties;
        private readonly System.Func<CT_Marker> marker;
        private readonly System.Action<bool> smooth;

        internal ChartSerie(CT_SerTx tx, System.Func<ChartShapeProperties> properties, System.Func<CT_Marker> marker,
            System.Action<bool> smooth, System.Func<CT_DLbls> labels, CT_ScatterChart group)
        {
            this.tx = tx;
            this.properties = properties;
            this.marker = marker;
            this.smooth = smooth;
            this.group = group;
            DataPoints = new ChartDataPoints(this, labels);
            Format = new ChartSerieFormat(() => ChartFormat.Line(properties()));
        }

        /// <summary>
        /// The series title as NPOI wrote it, a literal or a reference's cached text.
        /// </summary>
        public string Name
        {
            get { return tx?.v ?? tx?.strRef?.strCache?.pt.FirstOrDefault()?.v ?? ""; }
        }

        public ExcelChartType SerieType
        {
            // The getter returns ScatterLineMarkers whatever was set, unlike Spire.Xls, whose
            // getter gives the series' current type. The setter writes only the smoothing, the
            // scatter style of a scatter series and, for the two line-only types, an empty marker
            // symbol.
            get { return ExcelChartType.ScatterLineMarkers; }
            set
            {
                bool smoothed = value == ExcelChartType.ScatterSmoothedLine || value == ExcelChartType.ScatterSmoothedLineMarkers;
                smooth(smoothed);
                if (group != null)
                {
                    group.scatterStyle = new CT_ScatterStyle { val = smoothed ? ST_ScatterStyle.smoothMarker : ST_ScatterStyle.lineMarker };
                }
                if (value == ExcelChartType.ScatterLine || value == ExcelChartType.ScatterSmoothedLine)
                {
                    marker().symbol = new CT_MarkerStyle { val = ST_MarkerStyle.none };
                }
            }
        }

        public ChartDataPoints DataPoints { get; }

        public ChartSerieFormat Format { get; }

        internal CT_Marker Marker { get { return marker(); } }
    }

    public class ChartDataPoints
    {
        private readonly System.Func<CT_DLbls> labels;

        internal ChartDataPoints(ChartSerie serie, System.Func<CT_DLbls> labels)
        {
            this.labels = labels;
            DefaultPointFormat = new ChartPointFormat(serie);
        }

        public ChartPointFormat DefaultPointFormat { get; }

        public ChartDataPoint this[int index]
        {
            get { return new ChartDataPoint(labels(), index); }
        }
    }

    public class ChartDataPoint
    {
        internal ChartDataPoint(CT_DLbls labels, int index)
        {
            labels.dLbl = labels.dLbl ?? new List<CT_DLbl>();
            CT_DLbl label = labels.dLbl.FirstOrDefault(l => l.idx.val == index);
            if (label == null)
            {
                label = new CT_DLbl { idx = new CT_UnsignedInt { val = (uint)index } };
                labels.dLbl.Add(label);
            }
            DataLabels = new ChartDataLabels(labels, label);
        }

        public ChartDataLabels DataLabels { get; }
    }

    /// <summary>
    /// The label of one point: its own text at the left or right of the point.
    /// </summary>
    public class ChartDataLabels
    {
        private readonly CT_DLbls labels;
        private readonly CT_DLbl label;

        internal ChartDataLabels(CT_DLbls labels, CT_DLbl label)
        {
            this.labels = labels;
            this.label = label;
        }

        /// <summary>
        /// IsXMode, X and HasWedgeCallout are held in memory only and never reach the chart XML, so
        /// the saved file ignores them, unlike Spire.Xls, where these settings change the label.
        /// </summary>
        public bool IsXMode { get; set; }

        public int X { get; set; }

        public bool HasWedgeCallout { get; set; }

        public bool ShowLeaderLines
        {
            get { return labels.showLeaderLines != null && labels.showLeaderLines.val != 0; }
            set { labels.showLeaderLines = new CT_Boolean { val = value ? 1 : 0 }; }
        }

        /// <summary>
        /// The chart XML that NPOI writes has no text of a label's own, so the label shows the
        /// point's value; the text is kept here.
        /// </summary>
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                label.showVal = new CT_Boolean { val = 1 };
            }
        }

        private string text = "";

        public DataLabelPositionType Position
        {
            get { return label.dLblPos?.val == ST_DLblPos.l ? DataLabelPositionType.Left : DataLabelPositionType.Right; }
            set { label.dLblPos = new CT_DLblPos { val = value == DataLabelPositionType.Left ? ST_DLblPos.l : ST_DLblPos.r }; }
        }
    }

    public class ChartPointFormat
    {
        private readonly ChartSerie serie;

        internal ChartPointFormat(ChartSerie serie)
        {
            this.serie = serie;
        }

        private ChartShapeProperties Properties
        {
            get { return serie.Marker.spPr ?? (serie.Marker.spPr = new ChartShapeProperties()); }
        }

        public ChartMarkerType MarkerStyle
        {
            get { return serie.Marker.symbol?.val == ST_MarkerStyle.circle ? ChartMarkerType.Circle : ChartMarkerType.None; }
            // Every marker type but Circle is written as no marker, unlike Spire.Xls, which also
            // draws its other marker shapes.
            set { serie.Marker.symbol = new CT_MarkerStyle { val = value == ChartMarkerType.Circle ? ST_MarkerStyle.circle : ST_MarkerStyle.none }; }
        }

        public int MarkerSize
        {
            get { return serie.Marker.size?.val ?? 5; }
            set { serie.Marker.size = new CT_MarkerSize { val = (byte)value }; }
        }

        public Color MarkerForegroundColor
        {
            get { return ChartFormat.GetColor(ChartFormat.Line(Properties).solidFill); }
            set { ChartFormat.SetLineColor(ChartFormat.Line(Properties), value); }
        }

        public Color MarkerBackgroundColor
        {
            get { return ChartFormat.GetColor(Properties.solidFill); }
            set { ChartFormat.SetFill(Properties, value); }
        }
    }

    public class ChartSerieFormat
    {
        internal ChartSerieFormat(System.Func<CT_LineProperties> line)
        {
            LineProperties = new ChartLineProperties(line);
        }

        public ChartLineProperties LineProperties { get; }
    }

    public class ChartLineProperties
    {
        private readonly System.Func<CT_LineProperties> line;

        internal ChartLineProperties(System.Func<CT_LineProperties> line)
        {
            this.line = line;
        }

        public Color Color
        {
            get { return ChartFormat.GetColor(line().solidFill); }
            set { ChartFormat.SetLineColor(line(), value); }
        }

        /// <summary>
        /// Hairline is 0.25 pt, Narrow 0.75 pt.
        /// </summary>
        public ChartLineWeightType Weight
        {
            get { return line().w <= 3175 ? ChartLineWeightType.Hairline : ChartLineWeightType.Narrow; }
            // Every weight except Hairline is written as 9525 EMU (0.75 pt), so heavier Spire.Xls
            // weights come out as Narrow here. The getter likewise reads any width above 3175 as
            // Narrow.
            set { line().w = value == ChartLineWeightType.Hairline ? 3175 : 9525; }
        }

        public ChartLinePatternType Pattern
        {
            get { return line().noFill != null ? ChartLinePatternType.None : line().prstDash?.val == ST_PresetLineDashVal.dash ? ChartLinePatternType.Dash : ChartLinePatternType.Solid; }
            set
            {
                CT_LineProperties ln = line();
                if (value == ChartLinePatternType.None)
                {
                    ln.noFill = new CT_NoFillProperties();
                    ln.solidFill = null;
                    return;
                }
                ln.noFill = null;
                // Every pattern except Dash and None is written as a solid line, whereas Spire.Xls
                // draws its other dash patterns as chosen.
                ln.prstDash = new CT_PresetLineDashProperties { val = value == ChartLinePatternType.Dash ? ST_PresetLineDashVal.dash : ST_PresetLineDashVal.solid };
            }
        }
    }
}
