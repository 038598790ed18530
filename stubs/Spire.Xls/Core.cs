// Stand-in for the commercial spreadsheet library that 004 uses to restyle its saved reports:
// fonts, rich text and rectangle shapes, each working on the drawing of the .xlsx through NPOI.
using System.Drawing;
using System.Linq;
using NPOI.OpenXmlFormats.Dml;
using NPOI.SS.UserModel;
using NPOI.XSSF.UserModel;

namespace Spire.Xls.Core
{
    public interface IFont
    {
        double Size { get; set; }

        string FontName { get; set; }

        Color Color { get; set; }
    }

    public interface IRichTextString
    {
        string Text { get; set; }

        IFont GetFont(int index);

        void SetFont(int startIndex, int endIndex, IFont font);
    }

    public interface IRectangleShape
    {
        int Left { get; set; }

        int Top { get; set; }

        int Width { get; set; }

        int Height { get; set; }

        IRichTextString RichText { get; }

        string HtmlString { get; set; }

        ShapeFill Fill { get; }

        ShapeLine Line { get; }
    }

    /// <summary>
    /// A font held by value, as Workbook.CreateFont makes it.
    /// </summary>
    internal class XlsFont : IFont
    {
        public double Size { get; set; }

        public string FontName { get; set; }

        public Color Color { get; set; } = Color.Black;
    }

    public class ShapeFill
    {
        private readonly XSSFSimpleShape shape;

        internal ShapeFill(XSSFSimpleShape shape)
        {
            this.shape = shape;
        }

        public Color ForeColor
        {
            get { return Color.FromArgb(shape.FillColor); }
            set { shape.SetFillColor(value.R, value.G, value.B); }
        }
    }

    public class ShapeLine
    {
        private readonly XSSFSimpleShape shape;

        internal ShapeLine(XSSFSimpleShape shape)
        {
            this.shape = shape;
        }

        public ShapeDashLineStyleType DashStyle
        {
            get { return shape.LineStyle == LineStyle.Solid ? ShapeDashLineStyleType.Solid : ShapeDashLineStyleType.Dashed; }
            set { shape.LineStyle = value == ShapeDashLineStyleType.Solid ? LineStyle.Solid : LineStyle.DashSys; }
        }

        public Color ForeColor
        {
            get { return Color.FromArgb(shape.LineStyleColor); }
            set { shape.SetLineStyleColor(value.R, value.G, value.B); }
        }
    }

    /// <summary>
    /// A text box or rectangle of the drawing. Positions and sizes are pixels from the sheet's
    /// top left corner.
    /// </summary>
    internal class RectangleShape : IRectangleShape, IRichTextString
    {
        private readonly XSSFSimpleShape shape;
        private readonly SheetAnchor anchor;

        internal RectangleShape(XSSFSimpleShape shape, XSSFSheet sheet)
        {
            this.shape = shape;
            anchor = new SheetAnchor(sheet, shape);
            Fill = new ShapeFill(shape);
            Line = new ShapeLine(shape);
        }

        public int Left { get { return anchor.Left; } set { anchor.Left = value; } }

        public int Top { get { return anchor.Top; } set { anchor.Top = value; } }

        public int Width { get { return anchor.Width; } set { anchor.Width = value; } }

        public int Height { get { return anchor.Height; } set { anchor.Height = value; } }

        public IRichTextString RichText { get { return this; } }

        /// <summary>
        /// The text with its paragraphs; setting it keeps the runs' fonts.
        /// </summary>
        public string HtmlString
        {
            get { return Text; }
            set
            {
                if (value != Text)
                {
                    Text = value;
                }
            }
        }

        public ShapeFill Fill { get; }

        public ShapeLine Line { get; }

        public string Text
        {
            get { return shape.Text; }
            set
            {
                CT_TextCharacterProperties properties = Runs().Select(r => r.rPr).FirstOrDefault(p => p != null);
                shape.SetText(value);
                if (properties != null)
                {
                    foreach (CT_RegularTextRun run in Runs())
                    {
                        run.rPr = properties;
                    }
                }
            }
        }

        public IFont GetFont(int index)
        {
            int start = 0;
            foreach (CT_RegularTextRun run in Runs())
            {
                start += run.t.Length;
                if (index < start)
                {
                    return ReadFont(run.rPr);
                }
            }
            return ReadFont(Runs().Select(r => r.rPr).LastOrDefault());
        }

        /// <summary>
        /// Sets the font of every run that holds a character from startIndex to endIndex.
        /// </summary>
        public void SetFont(int startIndex, int endIndex, IFont font)
        {
            // This stub changes whole runs that touch the range and writes only their name and
            // size, so font.Color is ignored. Spire.Xls sets the font, colour included, on just
            // the characters in the range.
            int start = 0;
            foreach (CT_RegularTextRun run in Runs())
            {
                int end = start + run.t.Length - 1;
                if (end >= startIndex && start <= endIndex)
                {
                    run.rPr = run.rPr ?? new CT_TextCharacterProperties();
                    TextBodyFont.Write(run.rPr, font.FontName, font.Size);
                }
                start = end + 1;
            }
        }

        private System.Collections.Generic.IEnumerable<CT_RegularTextRun> Runs()
        {
            var body = shape.GetCTShape().txBody;
            return body == null ? Enumerable.Empty<CT_RegularTextRun>() : body.p.Where(p => p.r != null).SelectMany(p => p.r);
        }

        private static IFont ReadFont(CT_TextCharacterProperties properties)
        {
            return new XlsFont
            {
                FontName = properties?.latin?.typeface ?? properties?.ea?.typeface ?? "Calibri",
                Size = properties != null && properties.sz > 0 ? properties.sz / 100.0 : 11
            };
        }
    }
}
