using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The events of a client table: event name to a message, or to a ColumnProperty of messages by column.
    /// </summary>
    public class TableEventsProperty
    {
        public Hashtable Events = new Hashtable();

        public void AddEvents(string name, string text)
        {
            Events[name] = text;
        }

        public void AddEvents(string name, ColumnProperty columns)
        {
            Events[name] = columns;
        }
    }
}
