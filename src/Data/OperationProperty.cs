/*
 * Describes one database operation of a Server table: the command, the database name and its error
 * text, plus ordered lists of parameters and default column names.
 */
using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One database operation of a Server table.
    /// </summary>
    public class OperationProperty
    {
        public string CmdType = "";
        public string CmdText = "";
        public string ConnectDB = "";
        public string ErrorMessage = "";
        /// <summary>
        /// Holds ParamsDescript items in the order added; both lists are untyped ArrayLists.
        /// </summary>
        public ArrayList Params = new ArrayList();
        public ArrayList DefaultValues = new ArrayList();

        public void AddParams(ParamsDescript param)
        {
            Params.Add(param);
        }

        public void AddDefaultValue(string name)
        {
            DefaultValues.Add(name);
        }
    }
}
