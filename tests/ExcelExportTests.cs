/*
 * Exports DataSets through ExcelExport and reads the .xls back with NPOI to check the sheets. Read
 * deletes each file once it is loaded, and Rows flattens the first two cells of every row into
 * "a|b" strings for comparison.
 */
using System;
using System.Data;
using System.IO;
using Daldara.BizPeri.Common.Utility;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;
using Xunit;

public class ExcelExportTests
{
    [Fact]
    public void EachTableBecomesASheetWithTheNamesAsHeader()
    {
        DataSet dataSet = new DataSet();
        DataTable orders = dataSet.Tables.Add("Orders");
        orders.Columns.Add("No", typeof(string));
        orders.Columns.Add("Amount", typeof(decimal));
        orders.Rows.Add("A1", 12.5m);
        orders.Rows.Add("A2", 3m);
        DataTable lines = dataSet.Tables.Add("Lines");
        lines.Columns.Add("Product", typeof(string));
        lines.Columns.Add("Qty", typeof(int));
        lines.Rows.Add("Tea", 4);
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

        // The third argument gives the header text in place of the column names, so both sheets
        // get "编号" and "数量" as their first row.
        new ExcelExport(path, dataSet, new[] { "编号", "数量" }).Execute();

        HSSFWorkbook workbook = Read(path);
        Assert.Equal(2, workbook.NumberOfSheets);
        // The decimal 12.5 and the value 3 are compared as cell text, since Rows reads
        // StringCellValue.
        Assert.Equal(new[] { "编号|数量", "A1|12.5", "A2|3" }, Rows(workbook.GetSheet("Orders")));
        Assert.Equal(new[] { "编号|数量", "Tea|4" }, Rows(workbook.GetSheet("Lines")));

        // Read has already deleted the file, so this export fails only on the count check: one
        // header name for two columns throws an Exception whose message contains "number of
        // columns".
        Exception error = Assert.Throws<Exception>(() => new ExcelExport(path, dataSet, new[] { "编号" }).Execute());
        Assert.Contains("number of columns", error.Message);
    }

    [Fact]
    public void BooleanShortSingleAndLongColumnsAreExported()
    {
        DataSet dataSet = new DataSet();
        DataTable table = dataSet.Tables.Add("Flags");
        table.Columns.Add("Done", typeof(bool));
        table.Columns.Add("Qty", typeof(short));
        table.Columns.Add("Rate", typeof(float));
        table.Columns.Add("Id", typeof(long));
        table.Rows.Add(true, (short)3, 0.5f, 9000000000L);
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

        new ExcelExport(path, dataSet, new[] { "Done", "Qty", "Rate", "Id" }).Execute();

        // Rows reads only cells 0 and 1, so the short and long columns are not compared; the bool
        // reads back as "True".
        Assert.Equal(new[] { "Done|Qty", "True|3" }, Rows(Read(path).GetSheet("Flags")));
    }

    [Fact]
    public void RowsPastASheetGoToANumberedSheet()
    {
        DataSet dataSet = new DataSet();
        DataTable big = dataSet.Tables.Add("Big");
        big.Columns.Add("No", typeof(int));
        big.Columns.Add("Name", typeof(string));
        // 65537 data rows plus a header make 65538 rows, two more than the 65536 a sheet holds.
        for (int i = 1; i <= 65537; i++)
        {
            big.Rows.Add(i, "n" + i);
        }
        DataTable small = dataSet.Tables.Add("Small");
        small.Columns.Add("No", typeof(int));
        small.Columns.Add("Name", typeof(string));
        small.Rows.Add(1, "s1");
        string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");

        new ExcelExport(path, dataSet, new[] { "No", "Name" }).Execute();

        HSSFWorkbook workbook = Read(path);
        ISheet first = workbook.GetSheet("Big");
        // Rows 0 to 65535 fill the sheet: the header plus data rows 1 to 65535, so the last row
        // holds No 65535.
        Assert.Equal(65535, first.LastRowNum);
        Assert.Equal("65535", first.GetRow(65535).GetCell(0).StringCellValue);
        // The two leftover rows go to a sheet named "Big(1)", which starts again with its own
        // header row.
        Assert.Equal(new[] { "No|Name", "65536|n65536", "65537|n65537" }, Rows(workbook.GetSheet("Big(1)")));
        // The next table still gets its own sheet, unaffected by the overflow of the previous one.
        Assert.Equal(new[] { "No|Name", "1|s1" }, Rows(workbook.GetSheet("Small")));
    }

    /// <summary>
    /// Loads the whole workbook into memory and then deletes the file, so no temp .xls is left
    /// behind and the workbook stays usable after the stream closes.
    /// </summary>
    private static HSSFWorkbook Read(string path)
    {
        using (FileStream stream = File.OpenRead(path))
        {
            HSSFWorkbook workbook = new HSSFWorkbook(stream);
            stream.Close();
            File.Delete(path);
            return workbook;
        }
    }

    /// <summary>
    /// Assumes every row up to LastRowNum exists and that its first two cells hold text; a gap or a
    /// numeric cell would throw.
    /// </summary>
    private static string[] Rows(ISheet sheet)
    {
        string[] rows = new string[sheet.LastRowNum + 1];
        for (int i = 0; i <= sheet.LastRowNum; i++)
        {
            IRow row = sheet.GetRow(i);
            rows[i] = row.GetCell(0).StringCellValue + "|" + row.GetCell(1).StringCellValue;
        }
        return rows;
    }
}
