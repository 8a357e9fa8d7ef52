namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One column of a child form's grid list.
    /// </summary>
    public class ColumnInfo
    {
        public string Index = "";
        public string HeaderText = "";
        public string ReadOnly = "";
        public string MappingName = "";
        public string Width = "";
        public string ColumnType = "";
        public string ReturnPath = "";
        public string ReturnMappingName = "";
        public string Format = "";
    }
}
