// Stand-in for the Jet OLE DB provider with its Excel 8.0 driver, which is a Windows component
// and is not implemented by Mono. It is compiled into the library only off Windows, where it takes
// the place of System.Data's OleDb types, and holds only what ExcelExport calls: CREATE TABLE adds
// a sheet with the column names as its first row, INSERT adds the next row, and the workbook is
// read and written as an Excel 97-2003 file by NPOI. As with Jet, a name with other than letters,
// digits and _ must stand in [ ], a column type must be one of Jet's, and a sheet holds 65536 rows.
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
        private const string Name = @"(\[[^\]]+\]|\w+)";
        private static readonly Regex CreateTable = new Regex(@"^\s*CREATE\s+TABLE\s+" + Name + @"\s*\((.*)\)\s*$", RegexOptions.IgnoreCase);
        private static readonly Regex Column = new Regex(@"^\s*" + Name + @"\s+(\w+)\s*$");
        private static readonly Regex InsertInto = new Regex(@"^\s*INSERT\s+INTO\s+" + Name + @"\s+VALUES\s*\(", RegexOptions.IgnoreCase);
        private static readonly ArrayList JetTypes = new ArrayList(new string[] { "TEXT", "CHAR", "VARCHAR", "CHARACTER", "STRING",
            "ALPHANUMERIC", "MEMO", "LONGTEXT", "NOTE", "DECIMAL", "NUMERIC", "DEC", "INTEGER", "INT", "LONG", "INTEGER4", "SMALLINT",
            "SHORT", "INTEGER2", "TINYINT", "BYTE", "INTEGER1", "BIT", "BOOLEAN", "LOGICAL", "LOGICAL1", "YESNO", "REAL", "SINGLE",
            "FLOAT4", "IEEESINGLE", "FLOAT", "DOUBLE", "FLOAT8", "IEEEDOUBLE", "NUMBER", "DATETIME", "DATE", "TIME", "TIMESTAMP",
            "GUID", "UNIQUEIDENTIFIER", "MONEY", "CURRENCY" });

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            HSSFWorkbook workbook = Connection.Workbook;
            Match match = CreateTable.Match(CommandText);
            if (match.Success)
            {
                string name = Unquote(match.Groups[1].Value);
                if (workbook.GetSheet(name) != null)
                {
                    throw new InvalidOperationException("Table '" + name + "' already exists.");
                }
                IRow header = workbook.CreateSheet(name).CreateRow(0);
                string[] columns = match.Groups[2].Value.Split(',');
                for (int i = 0; i < columns.Length; i++)
                {
                    // Each column is "name type".
                    Match column = Column.Match(columns[i]);
                    if (!column.Success || !JetTypes.Contains(column.Groups[2].Value.ToUpperInvariant()))
                    {
                        throw new InvalidOperationException("Syntax error in field definition: " + columns[i]);
                    }
                    header.CreateCell(i).SetCellValue(Unquote(column.Groups[1].Value));
                }
                return 0;
            }
            match = InsertInto.Match(CommandText);
            if (match.Success)
            {
                string name = Unquote(match.Groups[1].Value);
                ISheet sheet = workbook.GetSheet(name);
                if (sheet == null)
                {
                    throw new InvalidOperationException("Table '" + name + "' does not exist.");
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

        private static string Unquote(string name)
        {
            return name.StartsWith("[") ? name.Substring(1, name.Length - 2) : name;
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
