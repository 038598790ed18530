// Stand-in for the commercial spreadsheet library that 004 uses to restyle its saved reports:
// shared pieces that turn pixel positions, colours, lines and fonts into the drawing XML.
using System;
using System.Drawing;
using NPOI.OpenXmlFormats.Dml;
using NPOI.OpenXmlFormats.Dml.Spreadsheet;
using NPOI.XSSF.UserModel;
using Spire.Xls.Core;
using ChartShapeProperties = NPOI.OpenXmlFormats.Dml.Chart.CT_ShapeProperties;

namespace Spire.Xls
{
    /// <summary>
    /// A two-cell anchor read and written in pixels: column widths and row heights of the sheet
    /// plus the offsets inside the cells (9525 EMU a pixel).
    /// </summary>
    internal class SheetAnchor
    {
        private const int EmuPerPixel = 9525;
        private readonly XSSFSheet sheet;
        private readonly CT_Marker from;
        private readonly CT_Marker to;

        /// <summary>
        /// The anchor of a shape as it stands in the drawing XML.
        /// </summary>
        internal SheetAnchor(XSSFSheet sheet, XSSFShape shape)
        {
            this.sheet = sheet;
            var anchor = (CT_TwoCellAnchor)shape.cellanchor;
            from = anchor.from;
            to = anchor.to;
        }

        private double ColumnWidth(int column)
        {
            return sheet.GetColumnWidthInPixels(column);
        }

        private double RowHeight(int row)
        {
            var r = sheet.GetRow(row);
            return (r == null ? sheet.DefaultRowHeightInPoints : r.HeightInPoints) * 96 / 72;
        }

        private double Position(int cell, long offset, Func<int, double> size)
        {
            double position = 0;
            for (int i = 0; i < cell; i++)
            {
                position += size(i);
            }
            return position + (double)offset / EmuPerPixel;
        }

        /// <summary>
        /// The cell that holds the pixel position, and the offset in it.
        /// </summary>
        private void Locate(double position, Func<int, double> size, out int cell, out int offset)
        {
            cell = 0;
            position = Math.Max(0, position);
            while (position >= size(cell) && size(cell) > 0)
            {
                position -= size(cell);
                cell++;
            }
            offset = (int)Math.Round(position * EmuPerPixel);
        }

        public int Left
        {
            get { return (int)Math.Round(Position(from.col, from.colOff, ColumnWidth)); }
            set
            {
                int width = Width;
                Locate(value, ColumnWidth, out int col, out int dx);
                from.col = col;
                from.colOff = dx;
                Width = width;
            }
        }

        public int Top
        {
            get { return (int)Math.Round(Position(from.row, from.rowOff, RowHeight)); }
            set
            {
                int height = Height;
                Locate(value, RowHeight, out int row, out int dy);
                from.row = row;
                from.rowOff = dy;
                Height = height;
            }
        }

        public int Width
        {
            get { return (int)Math.Round(Position(to.col, to.colOff, ColumnWidth)) - Left; }
            set
            {
                Locate(Position(from.col, from.colOff, ColumnWidth) + value, ColumnWidth, out int col, out int dx);
                to.col = col;
                to.colOff = dx;
            }
        }

        public int Height
        {
            get { return (int)Math.Round(Position(to.row, to.rowOff, RowHeight)) - Top; }
            set
            {
                Locate(Position(from.row, from.rowOff, RowHeight) + value, RowHeight, out int row, out int dy);
                to.row = row;
                to.rowOff = dy;
            }
        }
    }

    /// <summary>
    /// Colour, fill and line of the chart XML's shape properties.
    /// </summary>
    internal static class ChartFormat
    {
        internal static CT_SolidColorFillProperties Solid(Color color)
        {
            return new CT_SolidColorFillProperties { srgbClr = new CT_SRgbColor { val = new[] { color.R, color.G, color.B } } };
        }

        internal static CT_LineProperties Line(ChartShapeProperties properties)
        {
            return properties.ln ?? (properties.ln = new CT_LineProperties());
        }

        /// <summary>
        /// A transparent colour is no fill.
        /// </summary>
        internal static void SetLineColor(CT_LineProperties line, Color color)
        {
            line.noFill = color.A == 0 ? new CT_NoFillProperties() : null;
            line.solidFill = color.A == 0 ? null : Solid(color);
        }

        internal static Color GetColor(CT_SolidColorFillProperties fill)
        {
            byte[] rgb = fill?.srgbClr?.val;
            return rgb == null ? Color.Empty : Color.FromArgb(rgb[0], rgb[1], rgb[2]);
        }

        internal static void SetFill(ChartShapeProperties properties, Color color)
        {
            properties.noFill = color.A == 0 ? new CT_NoFillProperties() : null;
            properties.solidFill = color.A == 0 ? null : Solid(color);
        }
    }

    /// <summary>
    /// The font of a chart text (title, axis labels): size and typeface of its runs and defaults.
    /// </summary>
    internal class TextBodyFont : IFont
    {
        private readonly Func<NPOI.OpenXmlFormats.Dml.Chart.CT_TextBody> body;

        internal TextBodyFont(Func<NPOI.OpenXmlFormats.Dml.Chart.CT_TextBody> body)
        {
            this.body = body;
        }

        private System.Collections.Generic.IEnumerable<CT_TextCharacterProperties> Properties()
        {
            var textBody = body();
            textBody.p = textBody.p ?? new System.Collections.Generic.List<CT_TextParagraph>();
            if (textBody.p.Count == 0)
            {
                textBody.p.Add(new CT_TextParagraph());
            }
            foreach (CT_TextParagraph p in textBody.p)
            {
                p.pPr = p.pPr ?? new CT_TextParagraphProperties();
                yield return p.pPr.defRPr ?? (p.pPr.defRPr = new CT_TextCharacterProperties());
                if (p.r != null)
                {
                    foreach (CT_RegularTextRun r in p.r)
                    {
                        yield return r.rPr ?? (r.rPr = new CT_TextCharacterProperties());
                    }
                }
            }
        }

        internal static void Write(CT_TextCharacterProperties properties, string fontName, double size)
        {
            if (fontName != null)
            {
                properties.latin = new CT_TextFont { typeface = fontName };
                properties.ea = new CT_TextFont { typeface = fontName };
            }
            if (size > 0)
            {
                properties.sz = (int)Math.Round(size * 100);
            }
        }

        public double Size
        {
            get
            {
                foreach (var p in Properties())
                {
                    if (p.sz > 0) return p.sz / 100.0;
                }
                return 10;
            }
            set
            {
                foreach (var p in Properties()) Write(p, null, value);
            }
        }

        public string FontName
        {
            get
            {
                foreach (var p in Properties())
                {
                    if (p.latin != null) return p.latin.typeface;
                }
                return "Calibri";
            }
            set
            {
                foreach (var p in Properties()) Write(p, value, 0);
            }
        }

        public Color Color
        {
            get
            {
                foreach (var p in Properties())
                {
                    if (p.solidFill != null) return ChartFormat.GetColor(p.solidFill);
                }
                return Color.Black;
            }
            set
            {
                foreach (var p in Properties())
                {
                    p.noFill = value.A == 0 ? new CT_NoFillProperties() : null;
                    p.solidFill = value.A == 0 ? null : ChartFormat.Solid(value);
                }
            }
        }
    }
}
