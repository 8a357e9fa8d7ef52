using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The server-side description of one form, as read by XmlUtility.GetServerDescript.
    /// </summary>
    public class ServerDescript
    {
        public Hashtable Tables = new Hashtable();
        public Hashtable Searches = new Hashtable();

        public void AddTable(string name, TableProperty table)
        {
            Tables[name] = table;
        }

        public void AddSearch(string name, SearchProperty search)
        {
            Searches[name] = search;
        }
    }
}
