/*
 * Writes every table of a DataSet into an Excel workbook through the Jet OLE DB provider, treating
 * each table as a sheet made with CREATE TABLE and filled row by row with parameterized INSERTs.
 * The caller gives the file path, the data and one header name per column. Execute opens one
 * connection, builds each sheet's columns from the .NET column types, then sends each row's values
 * as text. Tables longer than a sheet spill into numbered overflow sheets, tracked by two counters
 * that the insert builder reads.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
namespace Daldara.BizPeri.Common.Utility
{
	public class ExcelExport
	{
		private string FilePath;
		private System.Data.DataSet dataSet;
		/// <summary>
		/// Header names, matched to columns by position; every table in the set must have exactly
		/// this many columns.
		/// </summary>
		private string[] Ch_Name;
		private int nLastPos=0;
		/// <summary>
		/// Overflow sheets made so far for the current table; zero means rows still go to the sheet
		/// named after the table.
		/// </summary>
		private int nFullSheetNo=0;
		private ExcelExport()
        {}
		
		public ExcelExport(string strFilePath,DataSet dsdataSet,string[] ChineseName)
		{

			this.dataSet = dsdataSet ;
			FilePath = strFilePath ;
			Ch_Name = ChineseName;
		}

		/// <summary>
		/// Maps a .NET type's full name to a Jet column type, padded with spaces for direct
		/// concatenation; Int64 becomes Double and any unlisted type yields Empty.
		/// </summary>
		private string GetColumnType(string strType)
		{
			switch (strType)
			{
				case "System.String" :
					return " Text " ;

				case "System.Decimal" :
					return " DECIMAL " ;

				case "System.Int32" :
					return " Integer " ;

				case "System.Int64" :
					return " Double " ;

				case "System.Int16" :
					return " SmallInt " ;

				case "System.Boolean" :
					return " Bit " ;

				case "System.Single" :
					return " Real " ;

				case "System.Double" :
					return " Double " ;

				case "System.DateTime" :
					return " DateTime " ;

				case "System.Guid" :
					return " Guid " ;

				default :
					return " Empty " ;
			}


		}

		/// <summary>
		/// Commas follow every column but the last, which closes the list: a string column A and an
		/// Int32 column B give CREATE TABLE [T] ( [A] Text ,[B] Integer ).
		/// </summary>
		private string GenerateCreatTableSQL(System.Data.DataTable table)
		{
			if (table.Columns.Count != Ch_Name.Length)
			{
				throw new Exception("The table number of columns is not equal to the number of Array your provided ");
			}

			// The table name becomes the sheet name and the names become column headers, both
			// quoted in [ ].
			string strsql = " CREATE TABLE [" + table.TableName + "] ( " ;

			for (int i=0;i<table.Columns.Count-1;i++)
			{
				strsql = strsql + "[" + Ch_Name[i] + "]" + GetColumnType(table.Columns[i].DataType.ToString())  + "," ;
			}

			strsql = strsql + "[" + Ch_Name[Ch_Name.Length-1] + "]" + GetColumnType(table.Columns[table.Columns.Count-1].DataType.ToString())  + ")" ;

			return strsql;
		}

		/// <summary>
		/// Overflow sheets are built with every column as VARCHAR, unlike the typed first sheet.
		/// </summary>
		private string GenerateCreatTableSQL(System.Data.DataTable table ,string strTableName)
		{
			if (table.Columns.Count != Ch_Name.Length)
			{
				throw new Exception("The table number of columns is not equal to the number of Array your provided ");
			}

			string strsql = " CREATE TABLE [" + strTableName + "] ( " ;

			for (int i=0;i<Ch_Name.Length-1;i++)
			{
				strsql = strsql + "[" + Ch_Name[i] + "]" + " VARCHAR " + "," ;
			}

			strsql = strsql + "[" + Ch_Name[Ch_Name.Length-1] + "]" + " VARCHAR " + ")" ;

			return strsql;
		}
		private string GenerateInsertSQL(System.Data.DataTable table,int nIndex)
		{
			// One placeholder per column, filled in order by AddInsertParameters. Once a sheet is
			// full, rows go to the overflow sheet that Execute created last.
			string strTableName = table.TableName;
			if (nFullSheetNo > 0)
			{
				strTableName = table.TableName + "(" + nFullSheetNo.ToString() + ")";
			}
			string strsql = "Insert into [" + strTableName + "] values (" ;

			for (int i=0;i<table.Columns.Count-1;i++)
			{
				strsql = strsql + "?" + "," ;
			}

			strsql = strsql + "?" + ")" ;

			return strsql;
		}

		/// <summary>
		/// Parameters are cleared because Execute reuses one command for every row; OleDb matches
		/// them to the ? marks by position, not by name.
		/// </summary>
		private void AddInsertParameters(OleDbCommand cmd,System.Data.DataTable table,int nIndex)
		{
			System.Data.DataRow row = table.Rows[nIndex];
			cmd.Parameters.Clear();
			for (int i=0;i<table.Columns.Count;i++)
			{
				// Every value but a null is sent as text, whatever the column type.
				cmd.Parameters.AddWithValue("@p" + i.ToString(), row.IsNull(i) ? (object)DBNull.Value : row[i].ToString());
			}
		}

		public void Execute()
		{

			string Constring = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + FilePath + "; Extended Properties=Excel 8.0;";

			OleDbConnection ac = new OleDbConnection() ;

			ac.ConnectionString =Constring;
			ac.Open();

			try
			{
				DateTime t1 = System.DateTime.Now ;
				for (int i=0;i<dataSet.Tables.Count;i++)
				{

					System.Data.DataTable ttable = dataSet.Tables[i] ;
					OleDbCommand cmd = new OleDbCommand() ;
			
					cmd.Connection = ac;
					cmd.CommandText = GenerateCreatTableSQL(ttable) ;

					cmd.ExecuteNonQuery();
					// Reset per table so each table's overflow sheets start again at (1).
					nFullSheetNo = 0;
					nLastPos = 0;
					for(int j=0;j<ttable.Rows.Count;j++)
					{
						//处理超过excle行数的挡住: a sheet holds the header and 65535 rows, and
						// each further 65535 go to a new sheet, the table's name with its number.
						if (j - nLastPos == 65535)
						{
							// At j = 65535 this gives sheet 1 and nLastPos 65535, making sheet
							// T(1); at j = 131070 it gives sheet 2 and nLastPos 131070.
							nFullSheetNo++;
							nLastPos = nFullSheetNo * 65535;
							cmd.CommandText = GenerateCreatTableSQL(ttable,ttable.TableName + "(" + nFullSheetNo.ToString() + ")");
							cmd.Parameters.Clear();
							cmd.ExecuteNonQuery();
						}
						// Built after the counters change so the row lands in the newest sheet.
						cmd.CommandText = GenerateInsertSQL(ttable,j);
						AddInsertParameters(cmd,ttable,j);
						cmd.ExecuteNonQuery();
					}
				}
				TimeSpan t2 =System.DateTime.Now - t1;
				Trace.WriteLine("用时:" + t2.ToString());
			}
			finally
			{
				// Runs even when a column-count mismatch or a failed insert throws.
				ac.Close();
			}

		}
		
	}
}
