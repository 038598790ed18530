/*
 * Copies one template row to another row of the same sheet in two independent steps. CopyRow takes
 * the row height and each cell's style and content, and MergeRowCell rebuilds, at the same row
 * offset, the merged regions that begin on the source row. Neither method does the other's work,
 * so a row copied by CopyRow alone keeps no merges.
 */
using System.Collections.Generic;
using NPOI.SS.UserModel;
using NPOI.SS.Util;

namespace ExcelPrinter.Tools
{
    /// <summary>
    /// Copies template rows to make further pages of a report.
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// Copies the cells of one row (values, formulas, styles) and its height to another row of
        /// the same sheet.
        /// </summary>
        public static void CopyRow(IWorkbook workbook, ISheet sheet, int sourceRowIndex, int targetRowIndex)
        {
            IRow sourceRow = sheet.GetRow(sourceRowIndex);
            // A source row that was never created (GetRow gives null) copies nothing, and the
            // target row is left as it was.
            if (sourceRow == null)
            {
                return;
            }
            // An existing target row is reused, so cells it has in columns that the source lacks
            // keep their old contents.
            IRow targetRow = sheet.GetRow(targetRowIndex) ?? sheet.CreateRow(targetRowIndex);
            targetRow.Height = sourceRow.Height;
            foreach (ICell sourceCell in sourceRow.Cells)
            {
                ICell targetCell = targetRow.GetCell(sourceCell.ColumnIndex) ?? targetRow.CreateCell(sourceCell.ColumnIndex);
                // The target gets the same style object of the workbook, not a clone, so changing
                // that style later affects both cells.
                targetCell.CellStyle = sourceCell.CellStyle;
                switch (sourceCell.CellType)
                {
                    case CellType.String:
                        // The rich string keeps any formatting runs inside the text, not just the
                        // plain characters.
                        targetCell.SetCellValue(sourceCell.RichStringCellValue);
                        break;
                    case CellType.Numeric:
                        targetCell.SetCellValue(sourceCell.NumericCellValue);
                        break;
                    case CellType.Boolean:
                        targetCell.SetCellValue(sourceCell.BooleanCellValue);
                        break;
                    case CellType.Formula:
                        // The formula text is set as it stands, so relative references are not
                        // shifted by the row offset and still point at the source rows.
                        targetCell.SetCellFormula(sourceCell.CellFormula);
                        break;
                    case CellType.Error:
                        targetCell.SetCellErrorValue(sourceCell.ErrorCellValue);
                        break;
                    default:
                        targetCell.SetBlank();
                        break;
                }
            }
        }

        /// <summary>
        /// Re-creates, shifted to the target row, the merged regions that start on the source row.
        /// </summary>
        public static void MergeRowCell(IWorkbook workbook, ISheet sheet, int sourceRowIndex, int targetRowIndex)
        {
            // Matching regions are collected before any is added, so regions added below are not
            // seen by this loop and cannot change its bound.
            var regions = new List<CellRangeAddress>();
            for (int i = 0; i < sheet.NumMergedRegions; i++)
            {
                CellRangeAddress region = sheet.GetMergedRegion(i);
                // Only regions whose first row is the source row are copied; a region that starts
                // above the source row and covers it is skipped.
                if (region.FirstRow == sourceRowIndex)
                {
                    regions.Add(region);
                }
            }
            // For example, source 5 and target 25 give shift 20, so a region over rows 5–6,
            // columns 0–3 is added again over rows 25–26, columns 0–3.
            int shift = targetRowIndex - sourceRowIndex;
            foreach (CellRangeAddress region in regions)
            {
                sheet.AddMergedRegion(new CellRangeAddress(region.FirstRow + shift, region.LastRow + shift, region.FirstColumn, region.LastColumn));
            }
        }
    }
}
