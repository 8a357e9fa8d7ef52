namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The virtual folder under the web root that holds "Form XML"; "" until the web application
    /// that hosts the library sets it.
    /// </summary>
    public class ServerName
    {
        public static string VirtualServerName = "";
    }
}
