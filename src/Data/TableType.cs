namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The kind of a table, from the Type attribute of a Server table.
    /// </summary>
    public enum TableType
    {
        Parent,
        Child,
        Association,
        Reference,
        Unknown
    }
}
