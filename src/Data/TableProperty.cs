using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// A Server table with its operations, keyed by operation name.
    /// </summary>
    public class TableProperty
    {
        public string Name = "";
        public string type = "";
        public Hashtable Operations = new Hashtable();

        public void AddOperation(string name, OperationProperty operation)
        {
            Operations[name] = operation;
        }
    }
}
