using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// The ReturnFieldMapping of a child form.
    /// </summary>
    public class ChildFormMpList
    {
        public ArrayList MpListInfos = new ArrayList();

        public void AddMpListInfo(MpListInfo info)
        {
            MpListInfos.Add(info);
        }
    }
}
