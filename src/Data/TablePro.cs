namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// A Server table as the form side sees it: its name and kind.
    /// </summary>
    public class TablePro
    {
        public string tablename = "";
        public TableType type = TableType.Unknown;
    }
}
