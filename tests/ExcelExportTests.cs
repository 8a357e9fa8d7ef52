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

        new ExcelExport(path, dataSet, new[] { "编号", "数量" }).Execute();

        HSSFWorkbook workbook;
        using (FileStream stream = File.OpenRead(path))
        {
            workbook = new HSSFWorkbook(stream);
        }
        File.Delete(path);
        Assert.Equal(2, workbook.NumberOfSheets);
        Assert.Equal(new[] { "编号|数量", "A1|12.5", "A2|3" }, Rows(workbook.GetSheet("Orders")));
        Assert.Equal(new[] { "编号|数量", "Tea|4" }, Rows(workbook.GetSheet("Lines")));

        Exception error = Assert.Throws<Exception>(() => new ExcelExport(path, dataSet, new[] { "编号" }).Execute());
        Assert.Contains("number of columns", error.Message);
    }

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
