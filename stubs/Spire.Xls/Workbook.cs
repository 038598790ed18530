// Stand-in for the commercial spreadsheet library that 004 uses to restyle its saved reports:
// the workbook is the saved .xlsx opened with NPOI, its sheet's rectangle shapes and charts are
// those of the drawing, and Save writes the changed XML back to the same file.
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml.Linq;
using NPOI.OpenXmlFormats.Dml.Spreadsheet;
using NPOI.XSSF.UserModel;
using Spire.Xls.Core;

namespace Spire.Xls
{
    public class Workbook
    {
        private string fileName;
        private XSSFWorkbook workbook;
        private Worksheet activeSheet;

        public void LoadFromFile(string fileName)
        {
            this.fileName = fileName;
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                workbook = new XSSFWorkbook(stream);
            }
            activeSheet = null;
        }

        public Worksheet ActiveSheet
        {
            get { return activeSheet ?? (activeSheet = new Worksheet((XSSFSheet)workbook.GetSheetAt(workbook.ActiveSheetIndex))); }
        }

        public IFont CreateFont(System.Drawing.Font font)
        {
            return new XlsFont { FontName = font.Name, Size = font.SizeInPoints };
        }

        /// <summary>
        /// Writes the workbook back. NPOI leaves out an axis minimum's val when it is 0 (the schema
        /// requires it, and Excel would take the limit as automatic), so the charts get it here.
        /// </summary>
        public void Save()
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.ReadWrite))
            {
                workbook.Write(stream, true);
                using (var zip = new ZipArchive(stream, ZipArchiveMode.Update))
                {
                    foreach (var entry in zip.Entries.Where(e => e.FullName.StartsWith("xl/charts/")).ToList())
                    {
                        string xml;
                        using (var reader = new StreamReader(entry.Open()))
                        {
                            xml = reader.ReadToEnd();
                        }
                        using (var writer = new StreamWriter(entry.Open()))
                        {
                            writer.BaseStream.SetLength(0);
                            writer.Write(xml.Replace("<c:min/>", "<c:min val=\"0\"/>"));
                        }
                    }
                }
            }
        }
    }

    public class Worksheet
    {
        internal Worksheet(XSSFSheet sheet)
        {
            var drawing = sheet.GetDrawingPatriarch() as XSSFDrawing;
            var shapes = drawing == null ? new List<XSSFShape>() : drawing.GetShapes();
            RectangleShapes = shapes.OfType<XSSFSimpleShape>().Select(s => (IRectangleShape)new RectangleShape(s, sheet)).ToList();
            // Each frame names its chart by relation id; the charts stand in the order of their frames.
            Charts = shapes.OfType<XSSFGraphicFrame>()
                .Select(f => new { Frame = f, Chart = drawing.GetRelationById(ChartRelationId(f)) as XSSFChart })
                .Where(p => p.Chart != null)
                .Select(p => new Chart(p.Chart, new SheetAnchor(sheet, p.Frame))).ToList();
        }

        /// <summary>
        /// The r:id of the chart element in the frame's graphic data.
        /// </summary>
        private static string ChartRelationId(XSSFGraphicFrame frame)
        {
            var data = ((CT_TwoCellAnchor)frame.cellanchor).graphicFrame.graphic.graphicData;
            return data.Any.Select(x => (string)XElement.Parse(x).Attribute(XName.Get("id", RelationshipsNamespace))).FirstOrDefault(id => id != null);
        }

        private const string RelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";

        public List<IRectangleShape> RectangleShapes { get; }

        public List<Chart> Charts { get; }
    }

    public enum ExcelChartType
    {
        ScatterLine,
        ScatterLineMarkers,
        ScatterSmoothedLine,
        ScatterSmoothedLineMarkers
    }

    public enum ChartMarkerType
    {
        None,
        Circle
    }

    public enum ChartLinePatternType
    {
        Solid,
        Dash,
        None
    }

    public enum ChartLineWeightType
    {
        Hairline,
        Narrow
    }

    public enum ShapeDashLineStyleType
    {
        Solid,
        Dashed
    }

    public enum ShapeFillType
    {
        SolidColor,
        NoFill
    }

    public enum DataLabelPositionType
    {
        Left,
        Right
    }

    public enum TickMarkType
    {
        None,
        TickMarkNone,
        TickMarkInside,
        TickMarkOutside,
        TickMarkCross
    }
}
