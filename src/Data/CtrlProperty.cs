using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One control of a form: its attributes, its events and its grid columns.
    /// </summary>
    public class CtrlProperty
    {
        public string CtrlType = "";
        public string DataIn = "";
        public string DataOut = "";
        public string DataSource = "";
        public string DisplaySource = "";
        public string ValueSource = "";
        public string DisplayMember = "";
        public string ValueMember = "";
        public string TableStyleIndex = "";
        public string NoMember = "";
        public string FocusMember = "";
        public string NoSource = "";
        public string SuspendMember = "";
        public string SubjectValueMember = "";
        public string DefualtDataSourceItem = "";
        /// <summary>
        /// Event name to its message, or to a ToolBarButtonEventsProperty for a tool bar event.
        /// </summary>
        public Hashtable Events = new Hashtable();
        public ArrayList DataColumnList = new ArrayList();

        public void AddEvent(string name, string text)
        {
            Events[name] = text;
        }

        public void AddEvent(string name, ToolBarButtonEventsProperty buttons)
        {
            Events[name] = buttons;
        }

        public void AddDataColumnList(DataGridColumnProperty column)
        {
            DataColumnList.Add(column);
        }
    }
}
