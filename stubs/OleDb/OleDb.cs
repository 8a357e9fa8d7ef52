// Stand-in for the Jet OLE DB provider with its Excel 8.0 driver, which is a Windows component
// and is not implemented by Mono. It is compiled into the library only off Windows, where it takes
// the place of System.Data's OleDb types, and holds only what ExcelExport calls: CREATE TABLE adds
// a sheet with the column names as its first row, INSERT adds the next row, and the workbook is
// read and written as an Excel 97-2003 file by NPOI.
using System.Collections;
using System.Data.Common;
using System.IO;
using System.Text.RegularExpressions;
using NPOI.HSSF.UserModel;
using NPOI.SS.UserModel;

namespace System.Data.OleDb
{
    public class OleDbConnection
    {
        public string ConnectionString { get; set; }
        internal HSSFWorkbook Workbook;
        private string dataSource;

        public void Open()
        {
            DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
            builder.ConnectionString = ConnectionString;
            dataSource = (string)builder["Data Source"];
            if (File.Exists(dataSource))
            {
                using (FileStream stream = File.OpenRead(dataSource))
                {
                    Workbook = new HSSFWorkbook(stream);
                }
            }
            else
            {
                Workbook = new HSSFWorkbook();
            }
        }

        public void Close()
        {
            using (FileStream stream = File.Create(dataSource))
            {
                Workbook.Write(stream);
            }
        }
    }

    public class OleDbCommand
    {
        private static readonly Regex CreateTable = new Regex(@"^\s*CREATE\s+TABLE\s+(\S+)\s*\((.*)\)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex InsertInto = new Regex(@"^\s*INSERT\s+INTO\s+(\S+)\s+VALUES\s*\(", RegexOptions.IgnoreCase);

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            HSSFWorkbook workbook = Connection.Workbook;
            Match match = CreateTable.Match(CommandText);
            if (match.Success)
            {
                string name = match.Groups[1].Value;
                if (workbook.GetSheet(name) != null)
                {
                    throw new InvalidOperationException("Table '" + name + "' already exists.");
                }
                IRow header = workbook.CreateSheet(name).CreateRow(0);
                string[] columns = match.Groups[2].Value.Split(',');
                for (int i = 0; i < columns.Length; i++)
                {
                    // Each column is "name type": the name is all before the type word.
                    string column = columns[i].Trim();
                    header.CreateCell(i).SetCellValue(column.Substring(0, column.LastIndexOf(' ')).Trim());
                }
                return 0;
            }
            match = InsertInto.Match(CommandText);
            if (match.Success)
            {
                ISheet sheet = workbook.GetSheet(match.Groups[1].Value);
                if (sheet == null)
                {
                    throw new InvalidOperationException("Table '" + match.Groups[1].Value + "' does not exist.");
                }
                IRow row = sheet.CreateRow(sheet.LastRowNum + 1);
                for (int i = 0; i < Parameters.Values.Count; i++)
                {
                    row.CreateCell(i).SetCellValue(Convert.ToString(Parameters.Values[i]));
                }
                return 1;
            }
            throw new NotSupportedException("Not a CREATE TABLE or INSERT INTO command: " + CommandText);
        }
    }

    public class OleDbParameterCollection
    {
        internal ArrayList Values = new ArrayList();

        public void Clear()
        {
            Values.Clear();
        }

        public void AddWithValue(string parameterName, object value)
        {
            Values.Add(value);
        }
    }
}
