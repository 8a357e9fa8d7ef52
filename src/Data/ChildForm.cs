/*
 * Holds one child form of a form as plain string attributes plus two ordered lists. The Add
 * methods append to the lists, and the string fields stay "" when their attribute is absent.
 */
using System.Collections;

namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// One child form of a form, with its grid lists and return mappings.
    /// </summary>
    public class ChildForm
    {
        public string Name = "";
        public string DataSource = "";
        public string SearchFunction = "";
        public string SearchFunctionStandby = "";
        public string SearchFunctionCondition = "";
        public string ShowCheckBox = "";
        public string SearchFunctionByNo = "";
        public string MappingName = "";
        public string ReturnDataSource = "";
        /// <summary>
        /// Holds ChildFormlistColumn items in the order they were added; ArrayList is untyped, so
        /// readers must cast.
        /// </summary>
        public ArrayList DataGridLists = new ArrayList();
        /// <summary>
        /// Holds ChildFormMpList items, one for each ReturnFieldMapping added.
        /// </summary>
        public ArrayList ReturnFieldMps = new ArrayList();

        public void AddDataGridList(ChildFormlistColumn list)
        {
            DataGridLists.Add(list);
        }

        public void AddReturnFieldMp(ChildFormMpList list)
        {
            ReturnFieldMps.Add(list);
        }
    }
}
