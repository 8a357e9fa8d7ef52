namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One ChildFormsCheck of a form: the value, the child form it checks and its messages.
    /// </summary>
    public class ChildFormCheck
    {
        public string Value = "";
        public string ChildForm = "";
        public string Error = "";
        public string Warning = "";
        public string Message = "";
        public string Asterisk = "";
        public string Exclamation = "";
        public string Hand = "";
        public string Information = "";
        public string None = "";
        public string Question = "";
        public string Stop = "";
    }
}
