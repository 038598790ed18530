// Stand-in for the commercial spreadsheet library that 004 uses to restyle its saved reports:
// the workbook is the saved .xlsx opened with NPOI, its sheet's rectangle shapes and charts are
// those of the drawing, and Save writes the changed XML back to the same file.
using System.Collections.Generic;
using System.IO;
using System.Linq;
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

        public void Save()
        {
            using (var stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                workbook.Write(stream);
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
            // The charts and their frames stand in the same order in the drawing.
            var frames = shapes.OfType<XSSFGraphicFrame>().ToList();
            var charts = drawing == null ? new List<XSSFChart>() : drawing.GetCharts();
            Charts = charts.Select((c, i) => new Chart(c, new SheetAnchor(sheet, frames[i]))).ToList();
        }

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
