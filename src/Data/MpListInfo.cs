namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One entry of a ReturnFieldMapping.
    /// </summary>
    public class MpListInfo
    {
        public string Index = "";
        public string MappingName = "";
        public string ReturnPath = "";
        public string ReturnMappingName = "";
    }
}
