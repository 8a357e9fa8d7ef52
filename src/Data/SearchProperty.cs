/*
 * Describes one search query: command type, text and database, with its parameters and the names
 * of the tables it fills, all in the order added.
 */
using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One search query of a form's Server.
    /// </summary>
    public class SearchProperty
    {
        public string CmdType = "";
        public string CmdText = "";
        public string ConnectDB = "";
        public ArrayList Params = new ArrayList();
        /// <summary>
        /// Holds plain table-name strings, not TableProperty objects.
        /// </summary>
        public ArrayList Tables = new ArrayList();

        public void AddParams(ParamsDescript param)
        {
            Params.Add(param);
        }

        public void AddTable(string name)
        {
            Tables.Add(name);
        }
    }
}
