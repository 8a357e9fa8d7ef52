using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The messages of one table event, by column.
    /// </summary>
    public class ColumnProperty
    {
        public Hashtable ColumnValues = new Hashtable();

        public void AddColumnValue(string column, string text)
        {
            ColumnValues[column] = text;
        }
    }
}
