/*
 * Collects everything read for one form on the client side. Most parts are Hashtables keyed by
 * name and filled through the Add methods, which store through the indexer, so a repeated name
 * replaces the earlier entry instead of throwing. Tables is the one ordered list, so it keeps
 * document order and duplicates. Lock and log settings come as ready-made objects, and every
 * string starts as "".
 */
using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The client-side description of one form, as read by XmlUtility.GetFormExtProperty.
    /// </summary>
    public class FormProperty
    {
        public string FormName = "";
        public string ImportedInfo = "";
        public LockInfomation FormLockInfomation = new LockInfomation();
        public LogInfomation FormLogInfomation = new LogInfomation();
        public Hashtable Events = new Hashtable();
        public Hashtable Modes = new Hashtable();
        public Hashtable Ctrls = new Hashtable();
        /// <summary>
        /// Holds TablePro items in document order; the tests show a table with no name kept here as
        /// an entry whose name is "".
        /// </summary>
        public ArrayList Tables = new ArrayList();
        public Hashtable TableEvents = new Hashtable();
        public Hashtable ChildForms = new Hashtable();
        /// <summary>
        /// Keyed by each check's ChildForm attribute, so two checks for the same child form keep
        /// only the last.
        /// </summary>
        public Hashtable ChildFormChecks = new Hashtable();
        public Hashtable FormatStrings = new Hashtable();

        public void AddEvent(string name, string text)
        {
            Events[name] = text;
        }

        public void AddMode(string name, string text)
        {
            Modes[name] = text;
        }

        public void AddCtrl(string name, CtrlProperty ctrl)
        {
            Ctrls[name] = ctrl;
        }

        public void AddTable(TablePro table)
        {
            Tables.Add(table);
        }

        public void AddTableEvents(string name, TableEventsProperty events)
        {
            TableEvents[name] = events;
        }

        public void AddChildForm(string name, ChildForm form)
        {
            ChildForms[name] = form;
        }

        public void AddChildFormCheck(string name, ChildFormCheck check)
        {
            ChildFormChecks[name] = check;
        }

        public void AddFormatString(string name, string format)
        {
            FormatStrings[name] = format;
        }
    }
}
