using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The buttons of a tool bar event.
    /// </summary>
    public class ToolBarButtonEventsProperty
    {
        /// <summary>
        /// Button name to a DictionaryEntry of its index and its message.
        /// </summary>
        public Hashtable SubControls = new Hashtable();

        public void AddSubControlName(string index, string name, string text)
        {
            SubControls[name] = new DictionaryEntry(index, text);
        }
    }
}
