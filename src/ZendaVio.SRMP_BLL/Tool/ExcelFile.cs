/*
 * Turns an uploaded workbook's first sheet into a DataTable of strings, using the first row as
 * column names and skipping rows whose cells are all null.
 */
using System;
using System.Data;
using System.IO;
using ExcelDataReader;
using ExcelDataReader.Exceptions;

namespace ZendaVio.SRMP_BLL.Tool
{
    /// <summary>
    /// 读取上传的 Excel 文件：第一个工作表，首行为列名，值为文本（原 Jet OleDb 的 HDR=YES; IMEX=1）。
    /// </summary>
    public static class ExcelFile
    {
        public static DataTable Read(string path, string tableName)
        {
            DataTable table = new DataTable(tableName);
            try
            {
                using (FileStream stream = File.OpenRead(path))
                using (IExcelDataReader reader = ExcelReaderFactory.CreateReader(stream))
                {
                    // A file with no rows yields a table with no columns.
                    if (!reader.Read()) return table;
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = Convert.ToString(reader.GetValue(i)).Trim();
                        // A blank header gets a positional name, so an empty third header becomes
                        // "F3"; two equal headers make Columns.Add throw.
                        table.Columns.Add(name == "" ? "F" + (i + 1) : name);
                    }
                    while (reader.Read())
                    {
                        DataRow row = table.NewRow();
                        bool empty = true;
                        // Cells beyond the header row's width are dropped.
                        for (int i = 0; i < table.Columns.Count && i < reader.FieldCount; i++)
                        {
                            row[i] = Convert.ToString(reader.GetValue(i));
                            // Only null cells count as empty, so a row whose cells hold empty
                            // strings is still kept.
                            empty = empty && reader.GetValue(i) == null;
                        }
                        if (!empty) table.Rows.Add(row);
                    }
                }
            }
            catch (ExcelReaderException)
            {
                // Format errors from the reader surface as InvalidDataException; other exceptions
                // pass through unchanged.
                throw new InvalidDataException("外部表不是预期的格式。");
            }
            return table;
        }
    }
}
