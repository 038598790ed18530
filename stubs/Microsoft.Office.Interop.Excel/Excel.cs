// Stand-in for Excel's automation interface. Excel is a host program and is not rebuilt here:
// Workbooks.Open opens the file with NPOI (a file Excel could not open fails here too), and
// PrintPreview writes one line naming the file and its sheets to the console.
using System;
using System.IO;
using System.Linq;
using NPOI.SS.UserModel;

namespace Microsoft.Office.Interop.Excel
{
    public class Application
    {
        public bool Visible { get; set; }

        public Workbooks Workbooks { get; } = new Workbooks();
    }

    public class Workbooks
    {
        public Workbook Open(object Filename, object UpdateLinks, object ReadOnly, object Format, object Password,
            object WriteResPassword, object IgnoreReadOnlyRecommended, object Origin, object Delimiter, object Editable,
            object Notify, object Converter, object AddToMru, object Local, object CorruptLoad)
        {
            string path = (string)Filename;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
            {
                return new Workbook(path, WorkbookFactory.Create(stream));
            }
        }
    }

    public class Workbook
    {
        private readonly string path;
        private readonly IWorkbook workbook;

        internal Workbook(string path, IWorkbook workbook)
        {
            this.path = path;
            this.workbook = workbook;
        }

        public void PrintPreview(object EnableChanges)
        {
            var sheets = Enumerable.Range(0, workbook.NumberOfSheets).Select(i => workbook.GetSheetName(i));
            Console.WriteLine("Print preview: " + path + " [" + string.Join(", ", sheets) + "]");
        }
    }
}
