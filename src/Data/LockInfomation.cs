/*
 * Holds a form's five lock settings as strings, each "" until it is read.
 */
namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The form's LockInfomation settings.
    /// </summary>
    public class LockInfomation
    {
        public string FormLockID = "";
        public string FormLockNO = "";
        public string FormSearchFunction = "";
        public string FormLockAudit = "";
        public string FormLockBlank = "";
    }
}
