namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The form's LogInfomation settings.
    /// </summary>
    public class LogInfomation
    {
        public string RecordFormField = "";
        public string RecordDataGridField = "";
        public string FormLogNo = "";
    }
}
