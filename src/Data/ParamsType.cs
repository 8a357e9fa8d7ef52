namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The "Table.Field" type of a parameter.
    /// </summary>
    public class ParamsType
    {
        public string TableName = "";
        public string TableField = "";
    }
}
