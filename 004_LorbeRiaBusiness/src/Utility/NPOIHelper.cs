/*
 * Reads the first worksheet of an xls or xlsx file into a DataTable of strings, and builds xlsx
 * bytes from a DataTable, optionally appended after the content of a template's first sheet.
 * ReadToDataTable takes column names from one title row and turns each later non-blank row into
 * string values through GetCellString. Export writes an optional merged heading row, a column-name
 * row and one row per DataRow, converting each value through SetCellValue. ExportByWeb sends those
 * bytes to an HTTP response as a download.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using Microsoft.AspNetCore.Http;
using NPOI.SS.UserModel;
using NPOI.SS.Util;
using NPOI.XSSF.UserModel;

namespace LorbeRia.Utility
{
    /// <summary>
    /// Excel读写（xls、xlsx）
    /// </summary>
    public static class NPOIHelper
    {
        /// <summary>
        /// 读取第一个工作表为DataTable
        /// </summary>
        /// <param name="filePath">文件路径</param>
        /// <param name="titleRowNumber">列名所在行（从1开始），其后各行为数据</param>
        public static DataTable ReadToDataTable(string filePath, int titleRowNumber)
        {
            using (var stream = File.OpenRead(filePath))
            {
                var sheet = WorkbookFactory.Create(stream).GetSheetAt(0);
                var dataTable = new DataTable();
                // titleRowNumber is 1-based while GetRow is 0-based, so 3 reads row index 2; a
                // missing title row gives a table with no columns and no rows.
                var titleRow = sheet.GetRow(titleRowNumber - 1);
                if (titleRow == null)
                {
                    return dataTable;
                }
                // LastCellNum is one past the last cell, so a title row with cells A to D yields
                // four columns; an empty title cell becomes a name such as Column2, and titles
                // must be distinct for Columns.Add to accept them.
                for (int i = 0; i < titleRow.LastCellNum; i++)
                {
                    dataTable.Columns.Add(titleRow.GetCell(i)?.ToString()?.Trim() ?? "Column" + i.ToString());
                }
                // Starts at the 0-based index equal to titleRowNumber, which is the row right
                // after the title row; rows absent from the sheet or whose cells are all blank are
                // skipped.
                for (int r = titleRowNumber; r <= sheet.LastRowNum; r++)
                {
                    var row = sheet.GetRow(r);
                    if (row == null || row.Cells.All(p => p.CellType == CellType.Blank))
                    {
                        continue;
                    }
                    // Cell i is paired with column i, so cells past the last title column are
                    // dropped and missing cells become empty strings.
                    dataTable.Rows.Add(dataTable.Columns.Cast<DataColumn>().Select((p, i) => (object)GetCellString(row.GetCell(i))).ToArray());
                }
                return dataTable;
            }
        }

        private static string GetCellString(ICell cell)
        {
            if (cell == null)
            {
                return string.Empty;
            }
            // Date-formatted numeric cells are rendered as yyyy-MM-dd HH:mm:ss text instead of
            // their serial number.
            if (cell.CellType == CellType.Numeric && DateUtil.IsCellDateFormatted(cell))
            {
                return cell.DateCellValue?.ToString("yyyy-MM-dd HH:mm:ss") ?? string.Empty;
            }
            // Formula cells return their cached numeric result; all other cells use NPOI's own
            // ToString.
            return cell.CellType == CellType.Formula ? cell.NumericCellValue.ToString() : cell.ToString();
        }

        /// <summary>
        /// 导出为xlsx写入响应（下载）
        /// </summary>
        /// <param name="headerText">表头标题，为空时不加标题行</param>
        /// <param name="fileName">下载文件名</param>
        /// <param name="templatePath">模板文件，存在时在模板第一个工作表已有内容之后写入</param>
        public static void ExportByWeb(DataTable dataTable, string headerText, string fileName, HttpResponse response, string templatePath)
        {
            var bytes = Export(dataTable, headerText, templatePath);
            response.ContentType = "application/vnd.openxmlformats-officedocument.spreadsheetml.sheet";
            // The file name is percent-escaped, so spaces or non-ASCII characters reach the header
            // as escape sequences; the same value also goes into the custom Server-FileName
            // header.
            response.Headers["Content-Disposition"] = "attachment; filename=" + Uri.EscapeDataString(fileName);
            response.Headers["Server-FileName"] = Uri.EscapeDataString(fileName);
            response.ContentLength = bytes.Length;
            // Blocks until the whole array is written; ContentLength was set above to match
            // bytes.Length.
            response.Body.WriteAsync(bytes).AsTask().GetAwaiter().GetResult();
        }

        /// <summary>
        /// 导出为xlsx
        /// </summary>
        public static byte[] Export(DataTable dataTable, string headerText, string templatePath)
        {
            IWorkbook workbook;
            // The template is used only when the path is non-blank and the file exists; otherwise
            // a new workbook with one sheet is made. Either way only the first sheet is written
            // to.
            if (templatePath.IsNotNullOrWhiteSpace() && File.Exists(templatePath))
            {
                using (var stream = File.OpenRead(templatePath))
                {
                    // The template stream is closed once the workbook is loaded, and output goes
                    // to memory, so the template file on disk is not changed.
                    workbook = new XSSFWorkbook(stream);
                }
            }
            else
            {
                workbook = new XSSFWorkbook();
                workbook.CreateSheet("Sheet1");
            }
            var sheet = workbook.GetSheetAt(0);
            // An empty sheet starts at row 0; otherwise writing begins right after the last row,
            // so template rows 0 to 4 mean new rows start at 5.
            var rowIndex = sheet.PhysicalNumberOfRows == 0 ? 0 : sheet.LastRowNum + 1;
            if (headerText.IsNotNullOrWhiteSpace())
            {
                sheet.CreateRow(rowIndex).CreateCell(0).SetCellValue(headerText);
                if (dataTable.Columns.Count > 1)
                {
                    // The heading cell is merged across one cell per column; a single-column table
                    // gets no merged region.
                    sheet.AddMergedRegion(new CellRangeAddress(rowIndex, rowIndex, 0, dataTable.Columns.Count - 1));
                }
                rowIndex++;
            }
            var titleRow = sheet.CreateRow(rowIndex++);
            for (int i = 0; i < dataTable.Columns.Count; i++)
            {
                titleRow.CreateCell(i).SetCellValue(dataTable.Columns[i].ColumnName);
            }
            foreach (DataRow dataRow in dataTable.Rows)
            {
                var row = sheet.CreateRow(rowIndex++);
                for (int i = 0; i < dataTable.Columns.Count; i++)
                {
                    SetCellValue(row.CreateCell(i), dataRow[i]);
                }
            }
            using (var output = new MemoryStream())
            {
                // The second argument leaves the MemoryStream open so ToArray can still read it
                // after Write.
                workbook.Write(output, true);
                return output.ToArray();
            }
        }

        private static void SetCellValue(ICell cell, object value)
        {
            switch (value)
            {
                // All listed numeric types are stored as double so the cell holds a number rather
                // than text.
                case int or long or short or decimal or double or float:
                    cell.SetCellValue(Convert.ToDouble(value));
                    break;
                case DateTime dateTime:
                    // Dates are written as formatted text, not as Excel date values.
                    cell.SetCellValue(dateTime.ToString("yyyy-MM-dd HH:mm:ss"));
                    break;
                default:
                    // DBNull becomes empty text; every other value, including bool, is written
                    // through ToString.
                    cell.SetCellValue(value == DBNull.Value ? string.Empty : value?.ToString());
                    break;
            }
        }
    }
}
