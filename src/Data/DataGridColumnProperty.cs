/*
 * Describes one DataColumn of a grid control: its index and source, the Ex members taken from a
 * nested combo box, and its event messages by name.
 */
using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One DataColumn of a grid control.
    /// </summary>
    public class DataGridColumnProperty
    {
        public string Index = "";
        public string DataSource = "";
        public string DataSourceEx = "";
        public string DisplaySourceEx = "";
        public string ValueSourceEx = "";
        public string DisplayMemberEx = "";
        public string ValueMemberEx = "";
        /// <summary>
        /// AddEvent stores through the indexer, so a repeated event name replaces the earlier
        /// message.
        /// </summary>
        public Hashtable Events = new Hashtable();

        public void AddEvent(string name, string text)
        {
            Events[name] = text;
        }
    }
}
