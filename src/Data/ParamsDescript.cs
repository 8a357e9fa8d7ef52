namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One parameter of an operation or a search.
    /// </summary>
    public class ParamsDescript
    {
        public string Name = "";
        public string SourceColumn = "";
        public string Index = "";
        public ParamsType Type = new ParamsType();
    }
}
