/*
 * Holds one grid list of a child form: its names, data sources and search functions as strings,
 * plus its ColumnInfo entries in the order they were added.
 */
using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// A grid list of a child form and its columns.
    /// </summary>
    public class ChildFormlistColumn
    {
        public string Name = "";
        public string DataSource = "";
        public string SearchFunction = "";
        public string SearchFunctionStandby = "";
        public string SearchFunctionByNo = "";
        public string MappingName = "";
        public string ReturnDataSource = "";
        public ArrayList ColumnInfos = new ArrayList();

        /// <summary>
        /// Appends to ColumnInfos with no check for null or duplicates, so the columns keep their
        /// call order.
        /// </summary>
        public void AddColumnInof(ColumnInfo column)
        {
            ColumnInfos.Add(column);
        }
    }
}
