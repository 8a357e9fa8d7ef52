/*
 * Turns a form definition file into in-memory descriptions. GetFormExtProperty builds a
 * FormProperty from the Client part, and the server table list, of one Forms/Form element chosen
 * by its Name attribute; GetServerDescript builds a ServerDescript of server tables, their
 * operations and searches. Both resolve the file path, load an XmlDocument, run one XPath query
 * per section and pass the first match to a private reader that walks children and attributes with
 * cloned navigators. Text in event, mode and column elements is joined with referenced label texts
 * looked up by GetAllLablesInfo, which reads the thread-static expLables that GetFormExtProperty
 * sets first.
 */
namespace Daldara.BizPeri.Common.Utility
{
    using EvtaDor.BizPeri.Common.Data;
    using System;
    using System.Xml;
    using System.Xml.XPath;
    using System.Web;

    /// <summary>
    /// Has only static members; the instance constructor adds nothing. Each reader receives the
    /// loaded XmlDocument so it can resolve label references against the same file. Each reader
    /// writes its results into the FormProperty or ServerDescript passed by ref.
    /// </summary>
    public class XmlUtility
    {
        [ThreadStatic]
        private static string expLables;

        public XmlUtility()
        {
        }

        /// <summary>
        /// Loads formXmlfile and gathers the client-side settings of the form named formname, plus
        /// the name and type of its server tables, into a new FormProperty. A section that is
        /// absent, or present without the attributes or children its reader needs, is not read, and
        /// that part of FormProperty keeps its initial state. A load failure is caught here, and
        /// parsing then runs over whatever the document holds.
        /// </summary>
        public static FormProperty GetFormExtProperty(string formXmlfile, string formname)
        {
            XmlDocument document = new XmlDocument();
            // Whitespace-only nodes such as indentation are not kept on load, so the
            // text-gathering loops below see content text and not the layout between tags.
            document.PreserveWhitespace = false;
            string filePath = "";
            try
            {
                // Inside a web request the file is looked up in the Form XML folder under the
                // mapped root of the virtual server, so formXmlfile "Orders.xml" ends up as that
                // folder path plus Orders.xml. Outside a request HttpContext.Current is null and
                // the dereference throws.
                filePath = HttpContext.Current.Server.MapPath("/" + ServerName.VirtualServerName) + @"\Form XML\" + formXmlfile;
            }
            catch
            {
                // The fallback uses formXmlfile exactly as given, so non-web callers pass a full
                // or relative file path.
                filePath = formXmlfile;
            }
            try
            {
                // A failed load is caught, and only its message is read, so execution continues.
                // The document is new, so a file that could not be opened leaves it empty, and
                // every query below then finds nothing.
                document.Load(filePath);
            }
            catch (Exception exception)
            {
                exception.Message.ToString();
            }
            // The navigator starts at the document root node, so the relative queries below begin
            // by matching the Forms root element.
            XPathNavigator navigator = document.CreateNavigator();
            XPathNodeIterator iterator = null;
            XPathNodeIterator modeIterator = null;
            XPathNodeIterator eventsIterator = null;
            XPathNodeIterator serTablesIterator = null;
            XPathNodeIterator lockInfoIterator = null;
            XPathNodeIterator tablesIterator = null;
            XPathNodeIterator formatStringIterator = null;
            XPathNodeIterator childFormIterator = null;
            XPathNodeIterator logInfoIterator = null;
            XPathNodeIterator importedInfoIterator = null;
            XPathNodeIterator childFormCheckIterator = null;
            XPathNavigator navigator2 = null;
            FormProperty frmProperty = new FormProperty();
            // The [1] steps take the first Controls, Mode, Events or Tables element under Client
            // and the first Server element. For the other queries only the first match is read
            // anyway, because each iterator is advanced just once. formname is placed between
            // single quotes inside each expression.
            string expFormName = string.Format("Forms/Form[@Name='{0}']", formname);
            string expControls = string.Format("Forms/Form[@Name='{0}']/Client/Controls[1]", formname);
            string expMode = string.Format("Forms/Form[@Name='{0}']/Client/Mode[1]", formname);
            string expEvents = string.Format("Forms/Form[@Name='{0}']/Client/Events[1]", formname);
            string expTables = string.Format("Forms/Form[@Name='{0}']/Client/Tables[1]", formname);
            string expLockInfo = string.Format("Forms/Form[@Name='{0}']/Client/LockInfomation", formname);
            string expLogInfo = string.Format("Forms/Form[@Name='{0}']/Client/LogInfomation", formname);
            string expSerTables = string.Format("Forms/Form[@Name='{0}']/Server[1]/Tables", formname);
            string expChildForm = string.Format("Forms/Form[@Name='{0}']/Client/ChildForms", formname);
            string expFormatString = string.Format("Forms/Form[@Name='{0}']/Client/FormatString", formname);
            string expImportedInfomation = string.Format("Forms/Form[@Name='{0}']/Client/ImportedInfo", formname);
            string expChildFormCheck = string.Format("Forms/Form[@Name='{0}']/Client", formname);
            // This is stored in a static field, one for each thread, because GetAllLablesInfo
            // reads it. It must be set before any of the readers below that resolve Lable
            // references, or they look up labels for the form of the previous call.
            expLables = string.Format("Forms/Form[@Name='{0}']/Lables", formname);
            // Copies the Name attribute of the matched Form element. The query already requires
            // Name to equal formname, so FormName ends up equal to formname when the form exists
            // and keeps its initial value when it does not.
            iterator = navigator.Select(expFormName);
            if (iterator.MoveNext())
            {
                navigator2 = iterator.Current;
                for (bool notend = navigator2.MoveToFirstAttribute(); notend; notend = navigator2.MoveToNextAttribute())
                {
                    if (navigator2.Name == "Name")
                    {
                        frmProperty.FormName = navigator2.Value;
                    }
                }
            }
            // Lock and log settings are held entirely in attributes, so these sections are read
            // only when the element has at least one attribute.
            lockInfoIterator = navigator.Select(expLockInfo);
            if (lockInfoIterator.MoveNext())
            {
                navigator2 = lockInfoIterator.Current;
                if (navigator2.HasAttributes)
                {
                    GetLockInfomation(navigator2, ref frmProperty, document);
                }
            }
            logInfoIterator = navigator.Select(expLogInfo);
            if (logInfoIterator.MoveNext())
            {
                navigator2 = logInfoIterator.Current;
                if (navigator2.HasAttributes)
                {
                    GetLogInfomation(navigator2, ref frmProperty, document);
                }
            }
            // The event, mode, control and table sections consist of child elements and are passed
            // on only when they have children.
            eventsIterator = navigator.Select(expEvents);
            if (eventsIterator.MoveNext())
            {
                navigator2 = eventsIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllEvents(navigator2, ref frmProperty, document);
                }
            }
            modeIterator = navigator.Select(expMode);
            if (modeIterator.MoveNext())
            {
                navigator2 = modeIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllMode(navigator2, ref frmProperty, document);
                }
            }
            // GetAllControlProperty moves the navigator it receives through the controls itself,
            // without cloning it, so navigator2 is left somewhere inside Controls. The next
            // section reassigns navigator2 before using it.
            iterator = navigator.Select(expControls);
            if (iterator.MoveNext())
            {
                navigator2 = iterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllControlProperty(navigator2, ref frmProperty, document);
                }
            }
            // Here the server Tables section is read only for each table's name and Type, which
            // become TablePro entries. GetServerDescript reads the same section again for
            // operations and parameters.
            serTablesIterator = navigator.Select(expSerTables);
            if (serTablesIterator.MoveNext())
            {
                navigator2 = serTablesIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllTablesAttributeForForm(navigator2, ref frmProperty, document);
                }
            }
            // The client Tables section holds per-table event handlers, not table metadata;
            // GetAllTablesEvents reads it.
            tablesIterator = navigator.Select(expTables);
            if (tablesIterator.MoveNext())
            {
                navigator2 = tablesIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllTablesEvents(navigator2, ref frmProperty, document);
                }
            }
            childFormIterator = navigator.Select(expChildForm);
            if (childFormIterator.MoveNext())
            {
                navigator2 = childFormIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllChildForms(navigator2, ref frmProperty, document);
                }
            }
            // ImportedInfo is taken as the element's Value, which for an element is the joined
            // text of all its descendants, including text inside nested elements. The query's last
            // step names ImportedInfo, so the name check passes for every match.
            importedInfoIterator = navigator.Select(expImportedInfomation);
            if (importedInfoIterator.MoveNext())
            {
                XPathNavigator navigator3 = importedInfoIterator.Current.Clone();
                if (navigator3.Name == "ImportedInfo")
                {
                    frmProperty.ImportedInfo = navigator3.Value;
                }
            }
            // This query selects the Client element itself, not a ChildFormsCheck element.
            // GetChildFormCheck scans Client's direct children and picks out the ones named
            // ChildFormsCheck.
            childFormCheckIterator = navigator.Select(expChildFormCheck);
            if (childFormCheckIterator.MoveNext())
            {
                navigator2 = childFormCheckIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetChildFormCheck(navigator2, ref frmProperty, document);
                }
            }
            formatStringIterator = navigator.Select(expFormatString);
            if (formatStringIterator.MoveNext())
            {
                navigator2 = formatStringIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllFormatString(navigator2, ref frmProperty, document);
                }
            }
            // The FormProperty is returned on every path. When the form is missing, the object
            // holds nothing added by this method.
            return frmProperty;
        }

        /// <summary>
        /// Builds the server-side description of the form named formname: its tables, each with its
        /// command operations and parameters, and its search definitions. It finds and loads the
        /// file the same way as GetFormExtProperty but does not set expLables. None of the readers
        /// it calls resolves Lable references.
        /// </summary>
        public static ServerDescript GetServerDescript(string formXmlfile, string formname)
        {
            XmlDocument document = new XmlDocument();
            document.PreserveWhitespace = false;
            string filePath = "";
            try
            {
                filePath = HttpContext.Current.Server.MapPath("/" + ServerName.VirtualServerName) + @"\Form XML\" + formXmlfile;
            }
            catch
            {
                filePath = formXmlfile;
            }
            try
            {
                document.Load(filePath);
            }
            catch (Exception exception)
            {
                exception.Message.ToString();
            }
            XPathNavigator navigator = document.CreateNavigator();
            XPathNodeIterator tablesIterator = null;
            XPathNodeIterator searchesIterator = null;
            XPathNavigator navigator2 = null;
            ServerDescript serverDes = new ServerDescript();
            // Both queries go to the Tables and Search elements under the form's first Server
            // element, and only the first match of each is read.
            string expTables = string.Format("Forms/Form[@Name='{0}']/Server[1]/Tables", formname);
            string expSearches = string.Format("Forms/Form[@Name='{0}']/Server[1]/Search", formname);
            tablesIterator = navigator.Select(expTables);
            if (tablesIterator.MoveNext())
            {
                navigator2 = tablesIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllTables(navigator2, ref serverDes, document);
                }
            }
            searchesIterator = navigator.Select(expSearches);
            if (searchesIterator.MoveNext())
            {
                navigator2 = searchesIterator.Current;
                if (navigator2.HasChildren)
                {
                    GetAllSearchInfo(navigator2, ref serverDes, document);
                }
            }
            return serverDes;
        }

        /// <summary>
        /// Reads the client Events section. Each element child is an event whose body can mix
        /// literal text with Lable elements; it is stored under its element name, with the text and
        /// resolved label texts joined in document order. Example: an OnSave element holding the
        /// text "Saved: " followed by a Lable with name Ok, where Lables has an Ok element with
        /// text "done", gives AddEvent("OnSave", "Saved: done").
        /// </summary>
        private static bool GetAllEvents(XPathNavigator navEvents, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            string nodeName = "";
            string exceptionMessageValue = "";
            bool hasChild = false;
            bool hasAttr = false;
            navigator2 = navEvents.Clone();
            // navigator2 is a clone, so the caller's navigator stays on the Events element.
            for (bool notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                // Comments and other non-element children of Events are skipped because they are
                // not events.
                if (navigator2.NodeType != XPathNodeType.Element)
                {
                    continue;
                }
                nodeName = navigator2.Name;
                navigator3 = navigator2.Clone();
                // hasChild drives this loop and is false once the walk over the event's children
                // ends. The check after the loop therefore passes for each event element. An event
                // with no children is added with an empty string.
                for (hasChild = navigator3.MoveToFirstChild(); hasChild; hasChild = navigator3.MoveToNext())
                {
                    switch (navigator3.NodeType)
                    {
                        case XPathNodeType.Element:
                            navigator4 = navigator3.Clone();
                            // A label reference counts only when its first attribute is called
                            // name; if another attribute comes first, the Lable adds nothing.
                            // Other child elements are ignored. navigator4 is a clone, so moving
                            // it onto the attributes leaves navigator3 on the element for the next
                            // MoveToNext.
                            if (navigator3.HasAttributes && (navigator3.Name == "Lable"))
                            {
                                hasAttr = navigator4.MoveToFirstAttribute();
                                if (hasAttr && (navigator4.Name == "name"))
                                {
                                    exceptionMessageValue = exceptionMessageValue + GetAllLablesInfo(navigator4.Value, doc);
                                }
                            }
                            break;

                        case XPathNodeType.Text:
                            exceptionMessageValue = exceptionMessageValue + navigator3.Value;
                            break;
                    }
                }
                if (!hasChild)
                {
                    frmProperty.AddEvent(nodeName, exceptionMessageValue);
                    exceptionMessageValue = "";
                }
            }
            return true;
        }

        /// <summary>
        /// Copies the LockInfomation attributes into frmProperty.FormLockInfomation, so that object
        /// must already exist on the FormProperty. Attributes with other names are ignored. This
        /// reader moves the passed navigator itself, not a clone, and leaves it on the last
        /// attribute.
        /// </summary>
        private static bool GetLockInfomation(XPathNavigator navLockInfo, ref FormProperty frmProperty, XmlDocument doc)
        {
            for (bool notend = navLockInfo.MoveToFirstAttribute(); notend; notend = navLockInfo.MoveToNextAttribute())
            {
                switch (navLockInfo.Name)
                {
                    case "LockID":
                        frmProperty.FormLockInfomation.FormLockID = navLockInfo.Value;
                        break;

                    case "LockNO":
                        frmProperty.FormLockInfomation.FormLockNO = navLockInfo.Value;
                        break;

                    case "LockSearchFunction":
                        frmProperty.FormLockInfomation.FormSearchFunction = navLockInfo.Value;
                        break;

                    case "LockAudit":
                        frmProperty.FormLockInfomation.FormLockAudit = navLockInfo.Value;
                        break;

                    case "LockBlank":
                        frmProperty.FormLockInfomation.FormLockBlank = navLockInfo.Value;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Follows the same pattern as GetLockInfomation for the LogInfomation attributes. It
        /// recognises only RecordFormField, RecordDataGridField and LogNO and writes them into
        /// frmProperty.FormLogInfomation, which must already exist.
        /// </summary>
        private static bool GetLogInfomation(XPathNavigator navLogInfo, ref FormProperty frmProperty, XmlDocument doc)
        {
            for (bool notend = navLogInfo.MoveToFirstAttribute(); notend; notend = navLogInfo.MoveToNextAttribute())
            {
                switch (navLogInfo.Name)
                {
                    case "RecordFormField":
                        frmProperty.FormLogInfomation.RecordFormField = navLogInfo.Value;
                        break;

                    case "RecordDataGridField":
                        frmProperty.FormLogInfomation.RecordDataGridField = navLogInfo.Value;
                        break;

                    case "LogNO":
                        frmProperty.FormLogInfomation.FormLogNo = navLogInfo.Value;
                        break;
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the client Mode section the same way GetAllEvents reads Events. Each element child
        /// becomes one entry, named after the element, whose value is its text and resolved Lable
        /// texts joined in order, and is stored with AddMode.
        /// </summary>
        private static bool GetAllMode(XPathNavigator navMode, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            string nodeName = "";
            string exceptionMessageValue = "";
            bool hasChild = false;
            bool hasAttr = false;
            navigator2 = navMode.Clone();
            for (bool notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                if (navigator2.NodeType != XPathNodeType.Element)
                {
                    continue;
                }
                nodeName = navigator2.Name;
                navigator3 = navigator2.Clone();
                for (hasChild = navigator3.MoveToFirstChild(); hasChild; hasChild = navigator3.MoveToNext())
                {
                    switch (navigator3.NodeType)
                    {
                        case XPathNodeType.Element:
                            navigator4 = navigator3.Clone();
                            if (navigator3.HasAttributes && (navigator3.Name == "Lable"))
                            {
                                hasAttr = navigator4.MoveToFirstAttribute();
                                if (hasAttr && (navigator4.Name == "name"))
                                {
                                    exceptionMessageValue = exceptionMessageValue + GetAllLablesInfo(navigator4.Value, doc);
                                }
                            }
                            break;

                        case XPathNodeType.Text:
                            exceptionMessageValue = exceptionMessageValue + navigator3.Value;
                            break;
                    }
                }
                if (!hasChild)
                {
                    frmProperty.AddMode(nodeName, exceptionMessageValue);
                    exceptionMessageValue = "";
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the Controls section. Each non-comment child becomes a CtrlProperty whose CtrlType
        /// is the element name. The CtrlProperty is filled from known attributes, from an Events
        /// child holding event handlers or tool bar button handlers, and from DataColumn children
        /// describing grid columns. Each control is stored in frmProperty under its name attribute.
        /// </summary>
        private static bool GetAllControlProperty(XPathNavigator navCtrl, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            XPathNavigator navigator5;
            XPathNavigator navigator6;
            XPathNavigator navigator7;
            XPathNavigator navigator8;
            XPathNavigator navigator9;
            string eventName = "";
            // ctrlName is declared once for all controls and changes only when a name attribute is
            // read. A control element without a name attribute is therefore stored under the
            // previous control's name, or under the empty string if it is the first.
            string ctrlName = "";
            string exceptionMessageValue = "";
            bool notend = false;
            bool hasAttr = false;
            bool hasChild = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            bool flag8 = false;
            DataGridColumnProperty dataGridColumnProperty = null;
            ToolBarButtonEventsProperty toolBarButtonEventsProperty = null;

            notend = navCtrl.MoveToFirstChild();
            while (notend)
            {
                // Comment nodes are stepped over. Every other child, element or not, produces a
                // CtrlProperty.
                if (navCtrl.NodeType == XPathNodeType.Comment)
                {
                    notend = navCtrl.MoveToNext();
                }
                else
                {
                    CtrlProperty property = new CtrlProperty();
                    // hasToolBarButton is created per control and is also reset after each event
                    // that set it. It tells the event loop whether the current event contained a
                    // ToolBarButton.
                    bool hasToolBarButton = false;
                    property.CtrlType = navCtrl.Name;
                    if (navCtrl.HasAttributes)
                    {
                        navigator2 = navCtrl.Clone();
                        hasAttr = navigator2.MoveToFirstAttribute();
                        while (hasAttr)
                        {
                            if (navigator2.NodeType == XPathNodeType.Comment)
                            {
                                hasAttr = navigator2.MoveToNextAttribute();
                            }
                            else
                            {
                                // Attribute names are matched case-sensitively and unknown ones
                                // are ignored. The name attribute is kept in ctrlName instead of
                                // on the CtrlProperty because it is the key passed to AddCtrl.
                                switch (navigator2.Name)
                                {
                                    case "name":
                                        ctrlName = navigator2.Value;
                                        break;

                                    case "DataIn":
                                        property.DataIn = navigator2.Value;
                                        break;

                                    case "DataOut":
                                        property.DataOut = navigator2.Value;
                                        break;

                                    case "DataSource":
                                        property.DataSource = navigator2.Value;
                                        break;

                                    case "DisplaySource":
                                        property.DisplaySource = navigator2.Value;
                                        break;

                                    case "ValueSource":
                                        property.ValueSource = navigator2.Value;
                                        break;

                                    case "DisplayMember":
                                        property.DisplayMember = navigator2.Value;
                                        break;

                                    case "ValueMember":
                                        property.ValueMember = navigator2.Value;
                                        break;

                                    case "TableStyleIndex":
                                        property.TableStyleIndex = navigator2.Value;
                                        break;

                                    case "NoMember":
                                        property.NoMember = navigator2.Value;
                                        break;

                                    case "FocusMember":
                                        property.FocusMember = navigator2.Value;
                                        break;

                                    case "NoSource":
                                        property.NoSource = navigator2.Value;
                                        break;

                                    case "SuspendMember":
                                        property.SuspendMember = navigator2.Value;
                                        break;

                                    case "SubjectValueMember":
                                        property.SubjectValueMember = navigator2.Value;
                                        break;

                                    case "DefualtDataSourceItem":
                                        property.DefualtDataSourceItem = navigator2.Value;
                                        break;
                                }
                                hasAttr = navigator2.MoveToNextAttribute();
                            }
                        }
                    }
                    if (navCtrl.HasChildren)
                    {
                        navigator2 = navCtrl.Clone();
                        hasChild = navigator2.MoveToFirstChild();
                        while (hasChild)
                        {
                            if (navigator2.NodeType == XPathNodeType.Comment)
                            {
                                hasChild = navigator2.MoveToNext();
                            }
                            else
                            {
                                // An Events child holds one element per event. Each event ends up
                                // as one of two things. Usually it is a plain string of joined
                                // text and label texts. When it contains at least one
                                // ToolBarButton element with attributes, it is a
                                // ToolBarButtonEventsProperty holding per-button handlers.
                                if ((navigator2.Name == "Events") && navigator2.HasChildren)
                                {
                                    navigator3 = navigator2.Clone();
                                    for (flag3 = navigator3.MoveToFirstChild(); flag3; flag3 = navigator3.MoveToNext())
                                    {
                                        if (navigator3.NodeType != XPathNodeType.Element)
                                        {
                                            continue;
                                        }
                                        // A fresh ToolBarButtonEventsProperty is made for every
                                        // event element, but it is stored only when a
                                        // ToolBarButton was found.
                                        toolBarButtonEventsProperty = new ToolBarButtonEventsProperty();
                                        eventName = navigator3.Name;
                                        navigator4 = navigator3.Clone();
                                        for (flag4 = navigator4.MoveToFirstChild(); flag4; flag4 = navigator4.MoveToNext())
                                        {
                                            switch (navigator4.NodeType)
                                            {
                                                case XPathNodeType.Element:
                                                    navigator5 = navigator4.Clone();
                                                    // Direct Lable references are resolved as in
                                                    // GetAllEvents: only a Lable whose first attribute
                                                    // is called name is used.
                                                    if (navigator4.HasAttributes && (navigator4.Name == "Lable"))
                                                    {
                                                        flag5 = navigator5.MoveToFirstAttribute();
                                                        if (flag5 && (navigator5.Name == "name"))
                                                        {
                                                            exceptionMessageValue = exceptionMessageValue + GetAllLablesInfo(navigator5.Value, doc);
                                                        }
                                                    }
                                                    else if (navigator4.HasAttributes && (navigator4.Name == "ToolBarButton"))
                                                    {
                                                        // A ToolBarButton is recognised only when it has at
                                                        // least one attribute. Its name and index attributes
                                                        // identify the button and stay empty strings when
                                                        // absent. Its own text and Lable children make up
                                                        // the handler. Example: index "2", name "Save" and
                                                        // text "doSave()" give AddSubControlName("2",
                                                        // "Save", "doSave()").
                                                        hasToolBarButton = true;
                                                        string name = "";
                                                        string index = "";
                                                        for (flag5 = navigator5.MoveToFirstAttribute(); flag5; flag5 = navigator5.MoveToNextAttribute())
                                                        {
                                                            switch (navigator5.Name)
                                                            {
                                                                case "name":
                                                                    name = navigator5.Value;
                                                                    break;

                                                                case "index":
                                                                    index = navigator5.Value;
                                                                    break;
                                                            }
                                                        }
                                                        navigator7 = navigator4.Clone();
                                                        // A button is recorded only if it has child nodes.
                                                        // flag7 is false once that walk ends, so
                                                        // AddSubControlName runs exactly when the walk took
                                                        // place. exceptionMessageValue is shared with the
                                                        // enclosing event, so event text gathered before
                                                        // this button becomes part of the button's handler.
                                                        if (navigator7.HasChildren)
                                                        {
                                                            for (flag7 = navigator7.MoveToFirstChild(); flag7; flag7 = navigator7.MoveToNext())
                                                            {
                                                                switch (navigator7.NodeType)
                                                                {
                                                                    case XPathNodeType.Element:
                                                                        // navigator5 is reused here for the label attributes
                                                                        // of the button's children. The button's own
                                                                        // attributes were already read above.
                                                                        navigator5 = navigator7.Clone();
                                                                        if (navigator7.HasAttributes && (navigator7.Name == "Lable"))
                                                                        {
                                                                            flag5 = navigator5.MoveToFirstAttribute();
                                                                            if (flag5 && (navigator5.Name == "name"))
                                                                            {
                                                                                exceptionMessageValue = exceptionMessageValue + GetAllLablesInfo(navigator5.Value, doc);
                                                                            }
                                                                        }
                                                                        break;

                                                                    case XPathNodeType.Text:
                                                                        exceptionMessageValue = exceptionMessageValue + navigator7.Value;
                                                                        break;
                                                                }
                                                            }
                                                            if (!flag7)
                                                            {
                                                                toolBarButtonEventsProperty.AddSubControlName(index, name, exceptionMessageValue);
                                                                exceptionMessageValue = "";
                                                            }
                                                        }
                                                    }
                                                    break;

                                                case XPathNodeType.Text:
                                                    exceptionMessageValue = exceptionMessageValue + navigator4.Value;
                                                    break;
                                            }
                                        }
                                        // With a button, the event maps to the button list, and
                                        // the accumulated string is not cleared at this point.
                                        // Without one, the joined text becomes the handler and is
                                        // cleared for the next event.
                                        if (hasToolBarButton)
                                        {
                                            property.AddEvent(eventName, toolBarButtonEventsProperty);
                                            hasToolBarButton = false;
                                        }
                                        else
                                        {
                                            property.AddEvent(eventName, exceptionMessageValue);
                                            exceptionMessageValue = "";
                                        }
                                    }
                                }
                                // A DataColumn element describes one grid column. Its Index and
                                // DataSource attributes are read first. Then each element child
                                // supplies its DataSourceEx, DisplaySourceEx, ValueSourceEx,
                                // DisplayMemberEx and ValueMemberEx attributes and its own Events.
                                // All children write into the same DataGridColumnProperty, so when
                                // two children set the same attribute the later one wins.
                                if ((navigator2.Name == "DataColumn") && (navigator2.NodeType == XPathNodeType.Element))
                                {
                                    dataGridColumnProperty = new DataGridColumnProperty();
                                    navigator6 = navigator2.Clone();
                                    for (flag6 = navigator6.MoveToFirstAttribute(); flag6; flag6 = navigator6.MoveToNextAttribute())
                                    {
                                        switch (navigator6.Name)
                                        {
                                            case "Index":
                                                dataGridColumnProperty.Index = navigator6.Value;
                                                break;

                                            case "DataSource":
                                                dataGridColumnProperty.DataSource = navigator6.Value;
                                                break;
                                        }
                                    }
                                    // The column is added to the control even if it has no
                                    // children.
                                    navigator8 = navigator2.Clone();
                                    if (navigator8.HasChildren)
                                    {
                                        for (flag8 = navigator8.MoveToFirstChild(); flag8; flag8 = navigator8.MoveToNext())
                                        {
                                            if (navigator8.NodeType != XPathNodeType.Element)
                                            {
                                                continue;
                                            }
                                            navigator9 = navigator8.Clone();
                                            for (flag2 = navigator9.MoveToFirstAttribute(); flag2; flag2 = navigator9.MoveToNextAttribute())
                                            {
                                                switch (navigator9.Name)
                                                {
                                                    case "DataSourceEx":
                                                        dataGridColumnProperty.DataSourceEx = navigator9.Value;
                                                        break;

                                                    case "DisplaySourceEx":
                                                        dataGridColumnProperty.DisplaySourceEx = navigator9.Value;
                                                        break;

                                                    case "ValueSourceEx":
                                                        dataGridColumnProperty.ValueSourceEx = navigator9.Value;
                                                        break;

                                                    case "DisplayMemberEx":
                                                        dataGridColumnProperty.DisplayMemberEx = navigator9.Value;
                                                        break;

                                                    case "ValueMemberEx":
                                                        dataGridColumnProperty.ValueMemberEx = navigator9.Value;
                                                        break;
                                                }
                                            }
                                            // Each element child of DataColumn can carry its own
                                            // Events. OperationSubEvents adds them to the same
                                            // column property.
                                            OperationSubEvents(navigator8, ref dataGridColumnProperty, doc);
                                        }
                                    }
                                    property.AddDataColumnList(dataGridColumnProperty);
                                }
                                hasChild = navigator2.MoveToNext();
                            }
                        }
                    }
                    // Runs for every non-comment child of Controls, including one with neither
                    // attributes nor children. A second control with the same name reaches AddCtrl
                    // again with that key.
                    frmProperty.AddCtrl(ctrlName, property);
                    notend = navCtrl.MoveToNext();
                }
            }
            return true;
        }

        /// <summary>
        /// Reads the server Tables section for FormProperty. Every child except comments adds one
        /// TablePro holding the table's name and its Type mapped to a TableType. Operations under a
        /// table are not examined here.
        /// </summary>
        private static bool GetAllTablesAttributeForForm(XPathNavigator navTable, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            bool hasAttr = false;
            navigator2 = navTable.Clone();
            for (bool notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                // The TablePro is created before the node type is checked, so a child that is
                // neither element nor comment still adds an entry with nothing set.
                TablePro pro = new TablePro();
                switch (navigator2.NodeType)
                {
                    case XPathNodeType.Element:
                        navigator3 = navigator2.Clone();
                        if (navigator3.HasAttributes)
                        {
                            hasAttr = navigator3.MoveToFirstAttribute();
                            while (hasAttr)
                            {
                                if (navigator3.NodeType == XPathNodeType.Comment)
                                {
                                    hasAttr = navigator3.MoveToNextAttribute();
                                }
                                else
                                {
                                    switch (navigator3.Name)
                                    {
                                        case "name":
                                            pro.tablename = navigator3.Value;
                                            break;

                                        case "Type":
                                            // Type is compared in lower case, so Parent, PARENT
                                            // and parent all give TableType.Parent. A value other
                                            // than the four known ones gives TableType.Unknown. A
                                            // table without a Type attribute keeps TablePro's
                                            // initial type.
                                            if (navigator3.Value.ToLower() == "parent")
                                            {
                                                pro.type = TableType.Parent;
                                            }
                                            else if (navigator3.Value.ToLower() == "child")
                                            {
                                                pro.type = TableType.Child;
                                            }
                                            else if (navigator3.Value.ToLower() == "association")
                                            {
                                                pro.type = TableType.Association;
                                            }
                                            else if (navigator3.Value.ToLower() == "reference")
                                            {
                                                pro.type = TableType.Reference;
                                            }
                                            else
                                            {
                                                pro.type = TableType.Unknown;
                                            }
                                            break;
                                    }
                                    hasAttr = navigator3.MoveToNextAttribute();
                                }
                            }
                        }
                        break;

                    // This continue applies to the for loop, so comments are skipped without
                    // reaching AddTable.
                    case XPathNodeType.Comment:
                        continue;
                }
                frmProperty.AddTable(pro);
            }
            return true;
        }

        /// <summary>
        /// Reads the server Tables section for ServerDescript. Each table element contributes its
        /// name and its Type as a string. Each non-comment child of the table is an operation,
        /// keyed by its element name, with command attributes and optional Params and
        /// DefaultColumns lists. Tables are stored under their name attribute.
        /// </summary>
        private static bool GetAllTables(XPathNavigator navTable, ref ServerDescript serverDes, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            XPathNavigator navigator5;
            XPathNavigator navigator6;
            XPathNavigator navigator7;
            XPathNavigator navigator8;
            TableProperty property;
            OperationProperty operation;
            ParamsDescript description;
            bool notend = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            string defaultColumnName = "";
            string typeName;
            int index;
            navigator2 = navTable.Clone();
            // A new TableProperty is made for each child. The continue below skips comment
            // children and moves on to the next sibling.
            for (notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                property = new TableProperty();
                switch (navigator2.NodeType)
                {
                    case XPathNodeType.Element:
                        navigator3 = navigator2.Clone();
                        if (navigator3.HasAttributes)
                        {
                            flag2 = navigator3.MoveToFirstAttribute();
                            while (flag2)
                            {
                                if (navigator3.NodeType == XPathNodeType.Comment)
                                {
                                    flag2 = navigator3.MoveToNextAttribute();
                                }
                                else
                                {
                                    switch (navigator3.Name)
                                    {
                                        case "name":
                                            property.Name = navigator3.Value;
                                            break;

                                        case "Type":
                                            property.type = navigator3.Value;
                                            break;
                                    }
                                    flag2 = navigator3.MoveToNextAttribute();
                                }
                            }
                        }
                        break;

                    case XPathNodeType.Comment:
                        continue;
                }
                // Every non-comment child of a table is treated as an operation, whatever its
                // element name. That name becomes the key in AddOperation.
                if (navigator2.HasChildren)
                {
                    navigator4 = navigator2.Clone();
                    for (flag3 = navigator4.MoveToFirstChild(); flag3; flag3 = navigator4.MoveToNext())
                    {
                        operation = new OperationProperty();
                        if (navigator4.NodeType == XPathNodeType.Comment)
                        {
                            continue;
                        }
                        if (navigator4.NodeType == XPathNodeType.Element)
                        {
                            navigator5 = navigator4.Clone();
                            // Params and DefaultColumns are read only inside this check. An
                            // operation element without attributes is therefore added with no
                            // parameters or default columns, even if it has those children.
                            if (navigator5.HasAttributes)
                            {
                                flag4 = navigator5.MoveToFirstAttribute();
                                while (flag4)
                                {
                                    if (navigator5.NodeType == XPathNodeType.Comment)
                                    {
                                        flag4 = navigator5.MoveToNextAttribute();
                                    }
                                    else
                                    {
                                        switch (navigator5.Name)
                                        {
                                            case "CmdType":
                                                operation.CmdType = navigator5.Value;
                                                break;

                                            case "CmdText":
                                                operation.CmdText = navigator5.Value;
                                                break;

                                            case "ConnectDB":
                                                operation.ConnectDB = navigator5.Value;
                                                break;

                                            case "ErrorMessage":
                                                operation.ErrorMessage = navigator5.Value;
                                                break;
                                        }
                                        flag4 = navigator5.MoveToNextAttribute();
                                    }
                                }
                                if (navigator4.HasChildren)
                                {
                                    navigator6 = navigator4.Clone();
                                    for (flag5 = navigator6.MoveToFirstChild(); flag5; flag5 = navigator6.MoveToNext())
                                    {
                                        if (navigator6.NodeType != XPathNodeType.Element)
                                        {
                                            continue;
                                        }
                                        // Each non-comment child of Params becomes one
                                        // ParamsDescript. It is added in document order, even when
                                        // it has no attributes.
                                        if ((navigator6.Name == "Params") && navigator6.HasChildren)
                                        {
                                            navigator7 = navigator6.Clone();
                                            for (flag6 = navigator7.MoveToFirstChild(); flag6; flag6 = navigator7.MoveToNext())
                                            {
                                                description = new ParamsDescript();
                                                if (navigator7.NodeType == XPathNodeType.Comment)
                                                {
                                                    continue;
                                                }
                                                if (navigator7.NodeType == XPathNodeType.Element)
                                                {
                                                    navigator8 = navigator7.Clone();
                                                    flag7 = navigator8.MoveToFirstAttribute();
                                                    while (flag7)
                                                    {
                                                        if (navigator8.NodeType == XPathNodeType.Comment)
                                                        {
                                                            flag7 = navigator8.MoveToNextAttribute();
                                                        }
                                                        else
                                                        {
                                                            switch (navigator8.Name)
                                                            {
                                                                case "name":
                                                                    description.Name = navigator8.Value;
                                                                    break;

                                                                case "type":
                                                                    typeName = navigator8.Value;
                                                                    // The type attribute must have the form table.field
                                                                    // and is split at the first dot. "Orders.CustomerId"
                                                                    // gives index 6, so TableName is "Orders" and
                                                                    // TableField is "CustomerId"; "a.b.c" gives "a" and
                                                                    // "b.c". Without a dot, IndexOf returns -1 and
                                                                    // Substring(0, -1) throws
                                                                    // ArgumentOutOfRangeException, which nothing in this
                                                                    // class catches.
                                                                    index = typeName.IndexOf(".");
                                                                    description.Type.TableName = typeName.Substring(0, index);
                                                                    description.Type.TableField = typeName.Substring(index + 1);
                                                                    break;

                                                                case "sourceColumn":
                                                                    description.SourceColumn = navigator8.Value;
                                                                    break;
                                                            }
                                                            flag7 = navigator8.MoveToNextAttribute();
                                                        }
                                                    }
                                                }
                                                operation.AddParams(description);
                                            }
                                        }
                                        else if ((navigator6.Name == "DefaultColumns") && navigator6.HasChildren)
                                        {
                                            // Each non-comment child of DefaultColumns adds one
                                            // column name through AddDefaultValue.
                                            // defaultColumnName is shared across all children and
                                            // operations and changes only when a name attribute is
                                            // read, so a child without one repeats the previous
                                            // name.
                                            navigator7 = navigator6.Clone();
                                            for (flag6 = navigator7.MoveToFirstChild(); flag6; flag6 = navigator7.MoveToNext())
                                            {
                                                if (navigator7.NodeType == XPathNodeType.Comment)
                                                {
                                                    continue;
                                                }
                                                if (navigator7.NodeType == XPathNodeType.Element)
                                                {
                                                    navigator8 = navigator7.Clone();
                                                    flag7 = navigator8.MoveToFirstAttribute();
                                                    while (flag7)
                                                    {
                                                        if (navigator8.NodeType == XPathNodeType.Comment)
                                                        {
                                                            flag7 = navigator8.MoveToNextAttribute();
                                                        }
                                                        else
                                                        {
                                                            if (navigator8.Name == "name")
                                                            {
                                                                defaultColumnName = navigator8.Value;
                                                            }
                                                            flag7 = navigator8.MoveToNextAttribute();
                                                        }
                                                    }
                                                }
                                                operation.AddDefaultValue(defaultColumnName);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Runs for every non-comment child of the table, so an operation is added
                        // even when it has no attributes.
                        property.AddOperation(navigator4.Name, operation);
                    }
                }
                // Tables are keyed by their name attribute. A table without one is added under
                // TableProperty's initial Name.
                serverDes.AddTable(property.Name, property);
            }
            return true;
        }

        /// <summary>
        /// Reads the server Search section. Each non-comment child is one search, keyed by its
        /// element name. A search has CmdType, CmdText and ConnectDB attributes and a Params list
        /// shaped like the table operations, but with an Index attribute where operations have
        /// sourceColumn. It can also have a Tables list of table names.
        /// </summary>
        private static bool GetAllSearchInfo(XPathNavigator navSearch, ref ServerDescript serverDes, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            XPathNavigator navigator5;
            XPathNavigator navigator6;
            ParamsDescript description;
            SearchProperty property;
            bool notend = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            string typeName;
            int index;
            navigator2 = navSearch.Clone();
            for (notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                property = new SearchProperty();
                switch (navigator2.NodeType)
                {
                    case XPathNodeType.Element:
                        navigator3 = navigator2.Clone();
                        // No HasAttributes check is needed here: MoveToFirstAttribute returns
                        // false when there are no attributes, so the loop does not run.
                        flag2 = navigator3.MoveToFirstAttribute();
                        while (flag2)
                        {
                            if (navigator3.NodeType == XPathNodeType.Comment)
                            {
                                flag2 = navigator3.MoveToNextAttribute();
                            }
                            else
                            {
                                switch (navigator3.Name)
                                {
                                    case "CmdType":
                                        property.CmdType = navigator3.Value;
                                        break;

                                    case "CmdText":
                                        property.CmdText = navigator3.Value;
                                        break;

                                    case "ConnectDB":
                                        property.ConnectDB = navigator3.Value;
                                        break;
                                }
                                flag2 = navigator3.MoveToNextAttribute();
                            }
                        }
                        break;

                    case XPathNodeType.Comment:
                        continue;
                }
                if (navigator2.HasChildren)
                {
                    navigator4 = navigator2.Clone();
                    for (flag3 = navigator4.MoveToFirstChild(); flag3; flag3 = navigator4.MoveToNext())
                    {
                        if (navigator4.NodeType != XPathNodeType.Element)
                        {
                            continue;
                        }
                        // Params and Tables are independent children, and any other element under
                        // a search is ignored. The type attribute has the same table.field
                        // requirement as in GetAllTables.
                        if ((navigator4.Name == "Params") && navigator4.HasChildren)
                        {
                            navigator5 = navigator4.Clone();
                            for (flag4 = navigator5.MoveToFirstChild(); flag4; flag4 = navigator5.MoveToNext())
                            {
                                description = new ParamsDescript();
                                if (navigator5.NodeType == XPathNodeType.Comment)
                                {
                                    continue;
                                }
                                if (navigator5.NodeType == XPathNodeType.Element)
                                {
                                    navigator6 = navigator5.Clone();
                                    flag5 = navigator6.MoveToFirstAttribute();
                                    while (flag5)
                                    {
                                        if (navigator6.NodeType == XPathNodeType.Comment)
                                        {
                                            flag5 = navigator6.MoveToNextAttribute();
                                        }
                                        else
                                        {
                                            switch (navigator6.Name)
                                            {
                                                case "name":
                                                    description.Name = navigator6.Value;
                                                    break;

                                                case "type":
                                                    typeName = navigator6.Value;
                                                    index = typeName.IndexOf(".");
                                                    description.Type.TableName = typeName.Substring(0, index);
                                                    description.Type.TableField = typeName.Substring(index + 1);
                                                    break;

                                                case "Index":
                                                    description.Index = navigator6.Value;
                                                    break;
                                            }
                                            flag5 = navigator6.MoveToNextAttribute();
                                        }
                                    }
                                }
                                property.AddParams(description);
                            }
                        }
                        else if ((navigator4.Name == "Tables") && navigator4.HasChildren)
                        {
                            // Each element child of Tables contributes the value of its name
                            // attribute through AddTable. A child without name adds nothing.
                            navigator5 = navigator4.Clone();
                            for (flag4 = navigator5.MoveToFirstChild(); flag4; flag4 = navigator5.MoveToNext())
                            {
                                if (navigator5.NodeType != XPathNodeType.Element)
                                {
                                    continue;
                                }
                                navigator6 = navigator5.Clone();
                                flag5 = navigator6.MoveToFirstAttribute();
                                while (flag5)
                                {
                                    if (navigator6.NodeType == XPathNodeType.Comment)
                                    {
                                        flag5 = navigator6.MoveToNextAttribute();
                                    }
                                    else
                                    {
                                        if (navigator6.Name == "name")
                                        {
                                            property.AddTable(navigator6.Value);
                                        }
                                        flag5 = navigator6.MoveToNextAttribute();
                                    }
                                }
                            }
                        }
                    }
                }
                // Each search is keyed by its element name, so two searches with the same element
                // name reach AddSearch with the same key.
                serverDes.AddSearch(navigator2.Name, property);
            }
            return true;
        }

        /// <summary>
        /// Reads the client Tables section. For each table with a name attribute, its Events child
        /// lists events. Each event is stored either as a string or as a ColumnProperty that maps
        /// column names to handler text. Text and Lable elements directly under an event make it a
        /// string event. Other elements under an event name columns, whose own text and Lable
        /// children give that column's value.
        /// </summary>
        private static bool GetAllTablesEvents(XPathNavigator navTable, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            XPathNavigator navigator5;
            XPathNavigator navigator6;
            XPathNavigator navigator7;
            XPathNavigator navigator8;
            ColumnProperty columns;
            TableEventsProperty tableEvents;
            bool notend = false;
            bool flag2 = false;
            bool flag3 = false;
            bool flag4 = false;
            bool flag5 = false;
            bool flag6 = false;
            bool flag7 = false;
            // columnName and eventName are not reset per table or event. Each is overwritten
            // before use only when the matching element or attribute is present. name is reset
            // per table, so a table without one is skipped.
            string columnName = "";
            string eventName = "";
            string name = "";
            string exceptionMessageValue = "";
            bool hasValue = false;
            navigator2 = navTable.Clone();
            // Children are not filtered by node type here. A comment node has no attributes, so
            // name stays empty and the check at the end skips it.
            for (notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                tableEvents = new TableEventsProperty();
                name = "";
                if (navigator2.HasAttributes)
                {
                    navigator3 = navigator2.Clone();
                    flag2 = navigator3.MoveToFirstAttribute();
                    while (flag2)
                    {
                        if (navigator3.NodeType == XPathNodeType.Comment)
                        {
                            flag2 = navigator3.MoveToNextAttribute();
                        }
                        else
                        {
                            if (navigator3.Name == "name")
                            {
                                name = navigator3.Value;
                            }
                            flag2 = navigator3.MoveToNextAttribute();
                        }
                    }
                }
                if (navigator2.HasChildren)
                {
                    navigator4 = navigator2.Clone();
                    for (flag3 = navigator4.MoveToFirstChild(); flag3; flag3 = navigator4.MoveToNext())
                    {
                        if (navigator4.NodeType != XPathNodeType.Element)
                        {
                            continue;
                        }
                        // Element children of a table other than Events are ignored.
                        if ((navigator4.Name == "Events") && navigator4.HasChildren)
                        {
                            navigator5 = navigator4.Clone();
                            for (flag4 = navigator5.MoveToFirstChild(); flag4; flag4 = navigator5.MoveToNext())
                            {
                                if (navigator5.NodeType != XPathNodeType.Element)
                                {
                                    continue;
                                }
                                // A new ColumnProperty is made for each event, but it is stored
                                // only when the event ends up as a column event.
                                eventName = navigator5.Name;
                                columns = new ColumnProperty();
                                navigator6 = navigator5.Clone();
                                for (flag5 = navigator6.MoveToFirstChild(); flag5; flag5 = navigator6.MoveToNext())
                                {
                                    switch (navigator6.NodeType)
                                    {
                                        case XPathNodeType.Element:
                                            // An element child of an event is read as a column
                                            // named after the element. Example: an OnChange event
                                            // holding a Qty element with text "check()" gives
                                            // AddColumnValue("Qty", "check()") and then
                                            // AddEvents("OnChange", columns).
                                            columnName = navigator6.Name;
                                            navigator7 = navigator6.Clone();
                                            for (flag6 = navigator7.MoveToFirstChild(); flag6; flag6 = navigator7.MoveToNext())
                                            {
                                                // hasValue is cleared for each child node of the
                                                // column. After walking a column that has children
                                                // it is therefore false, and the column value is
                                                // stored just below.
                                                hasValue = false;
                                                switch (navigator7.NodeType)
                                                {
                                                    case XPathNodeType.Text:
                                                        exceptionMessageValue = exceptionMessageValue + navigator7.Value;
                                                        break;

                                                    case XPathNodeType.Element:
                                                        navigator8 = navigator7.Clone();
                                                        if (navigator8.HasAttributes && (navigator8.Name == "Lable"))
                                                        {
                                                            flag7 = navigator8.MoveToFirstAttribute();
                                                            if (flag7 && (navigator8.Name == "name"))
                                                            {
                                                                exceptionMessageValue = exceptionMessageValue + GetAllLablesInfo(navigator8.Value, doc);
                                                            }
                                                        }
                                                        break;
                                                }
                                            }
                                            // flag6 is false once the walk ends, so this test
                                            // depends only on hasValue. A column element with no
                                            // children leaves hasValue as it was before, set by an
                                            // earlier column or text node.
                                            if (!flag6 && !hasValue)
                                            {
                                                columns.AddColumnValue(columnName, exceptionMessageValue);
                                                exceptionMessageValue = "";
                                            }
                                            // A Lable element placed directly under the event is
                                            // also handled here. It marks the event as a string
                                            // event and appends the label's text, the same as
                                            // direct text does below.
                                            navigator8 = navigator6.Clone();
                                            if (navigator8.HasAttributes && (navigator8.Name == "Lable"))
                                            {
                                                hasValue = true;
                                                flag7 = navigator8.MoveToFirstAttribute();
                                                if (flag7 && (navigator8.Name == "name"))
                                                {
                                                    exceptionMessageValue = exceptionMessageValue + GetAllLablesInfo(navigator8.Value, doc);
                                                }
                                            }
                                            break;

                                        case XPathNodeType.Text:
                                            // Example: an OnChange event whose only child is the
                                            // text "recalc()" sets hasValue and collects that
                                            // text, so the event is stored through
                                            // AddEvents("OnChange", "recalc()").
                                            hasValue = true;
                                            exceptionMessageValue = exceptionMessageValue + navigator6.Value;
                                            break;
                                    }
                                }
                                // flag5 is false after the walk, so the string form is stored
                                // whenever hasValue is true when the event's children end. The
                                // text is then cleared.
                                if (!flag5)
                                {
                                    if (hasValue)
                                    {
                                        tableEvents.AddEvents(eventName, exceptionMessageValue);
                                        exceptionMessageValue = "";
                                    }
                                }
                                // Otherwise the event is stored as its ColumnProperty. The form
                                // chosen therefore follows the last direct text, direct Lable or
                                // column-with-children in the event.
                                if (!hasValue)
                                {
                                    tableEvents.AddEvents(eventName, columns);
                                }
                            }
                        }
                    }
                }
                if (name == "")
                {
                    continue;
                }
                frmProperty.AddTableEvents(name, tableEvents);
            }
            return true;
        }

        /// <summary>
        /// Reads the ChildForms section. Each child becomes a ChildForm filled from its attributes.
        /// DataGridIndex children become grid column lists and ReturnFieldMapping children become
        /// return field mappings. Any other element child is treated as a column of one extra grid
        /// list. Each form is stored under its name attribute.
        /// </summary>
        private static bool GetAllChildForms(XPathNavigator navChild, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2 = navChild.Clone();
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            XPathNavigator navigator;
            XPathNavigator navigator5;
            XPathNavigator n;
            bool columnHasAttr = false;
            bool hasChild = false;
            bool hasAttr = false;
            bool columnDescriptionLoaded = false;
            // Children are taken as they come, without skipping comments or other non-element
            // nodes. Such a node gives a ChildForm with no attributes.
            bool notend = navigator2.MoveToFirstChild();
            while (notend)
            {
                navigator3 = navigator2.Clone();
                ChildForm form = new ChildForm();
                for (hasAttr = navigator3.MoveToFirstAttribute(); hasAttr; hasAttr = navigator3.MoveToNextAttribute())
                {
                    switch (navigator3.Name)
                    {
                        case "name":
                            form.Name = navigator3.Value;
                            break;

                        case "DataSource":
                            form.DataSource = navigator3.Value;
                            break;

                        case "SearchFunction":
                            form.SearchFunction = navigator3.Value;
                            break;

                        case "SearchFunctionStandby":
                            form.SearchFunctionStandby = navigator3.Value;
                            break;

                        case "SearchFunctionCondition":
                            form.SearchFunctionCondition = navigator3.Value;
                            break;

                        case "ShowCheckBox":
                            form.ShowCheckBox = navigator3.Value;
                            break;

                        case "SearchFunctionByNo":
                            form.SearchFunctionByNo = navigator3.Value;
                            break;

                        case "MappingName":
                            form.MappingName = navigator3.Value;
                            break;

                        case "ReturnDataSource":
                            form.ReturnDataSource = navigator3.Value;
                            break;
                    }
                }
                navigator4 = navigator2.Clone();
                bool flag2 = navigator4.MoveToFirstChild();
                // column collects this form's loose columns, meaning those not inside
                // DataGridIndex or ReturnFieldMapping. It is created for each form and added once
                // all of that form's children have been read.
                ChildFormlistColumn column = new ChildFormlistColumn();
                while (flag2)
                {
                    if (navigator4.NodeType == XPathNodeType.Element)
                    {
                        navigator = navigator4.Clone();
                        // A DataGridIndex element yields its own ChildFormlistColumn: first its
                        // list-level attributes, then one ColumnInfo per child node, added in
                        // order. Example: two column children with Index "0" and "1" give two
                        // ColumnInfo entries in that order.
                        if (navigator.Name == "DataGridIndex")
                        {
                            ChildFormlistColumn list = new ChildFormlistColumn();
                            navigator5 = navigator.Clone();
                            for (columnHasAttr = navigator5.MoveToFirstAttribute(); columnHasAttr; columnHasAttr = navigator5.MoveToNextAttribute())
                            {
                                switch (navigator5.Name)
                                {
                                    case "name":
                                        list.Name = navigator5.Value;
                                        break;

                                    case "DataSource":
                                        list.DataSource = navigator5.Value;
                                        break;

                                    case "SearchFunction":
                                        list.SearchFunction = navigator5.Value;
                                        break;

                                    case "SearchFunctionStandby":
                                        list.SearchFunctionStandby = navigator5.Value;
                                        break;

                                    case "SearchFunctionByNo":
                                        list.SearchFunctionByNo = navigator5.Value;
                                        break;

                                    case "MappingName":
                                        list.MappingName = navigator5.Value;
                                        break;

                                    case "ReturnDataSource":
                                        list.ReturnDataSource = navigator5.Value;
                                        break;
                                }
                            }
                            // navigator is a clone and is moved straight into the DataGridIndex
                            // children. Those children are not filtered by node type, so each
                            // child node adds a ColumnInfo.
                            hasChild = navigator.MoveToFirstChild();
                            while (hasChild)
                            {
                                n = navigator.Clone();
                                ColumnInfo gridColumnInfo = new ColumnInfo();
                                for (columnHasAttr = n.MoveToFirstAttribute(); columnHasAttr; columnHasAttr = n.MoveToNextAttribute())
                                {
                                    switch (n.Name)
                                    {
                                        case "Index":
                                            gridColumnInfo.Index = n.Value;
                                            break;

                                        case "HeaderText":
                                            gridColumnInfo.HeaderText = n.Value;
                                            break;

                                        case "ReadOnly":
                                            gridColumnInfo.ReadOnly = n.Value;
                                            break;

                                        case "MappingName":
                                            gridColumnInfo.MappingName = n.Value;
                                            break;

                                        case "Width":
                                            gridColumnInfo.Width = n.Value;
                                            break;

                                        case "ColumnType":
                                            gridColumnInfo.ColumnType = n.Value;
                                            break;

                                        case "ReturnPath":
                                            gridColumnInfo.ReturnPath = n.Value;
                                            break;

                                        case "ReturnMappingName":
                                            gridColumnInfo.ReturnMappingName = n.Value;
                                            break;

                                        case "Format":
                                            gridColumnInfo.Format = n.Value;
                                            break;
                                    }
                                }
                                list.AddColumnInof(gridColumnInfo);
                                // Moves on to the next sibling column; the walk ends when there is
                                // none.
                                hasChild = navigator.MoveToNext();
                            }
                            form.AddDataGridList(list);
                        }
                        else if (navigator.Name == "ReturnFieldMapping")
                        {
                            // ReturnFieldMapping yields a ChildFormMpList with one MpListInfo per
                            // child node, read from the Index, MappingName, ReturnPath and
                            // ReturnMappingName attributes.
                            ChildFormMpList mpList = new ChildFormMpList();
                            hasChild = navigator.MoveToFirstChild();
                            while (hasChild)
                            {
                                n = navigator.Clone();
                                MpListInfo info = new MpListInfo();
                                for (columnHasAttr = n.MoveToFirstAttribute(); columnHasAttr; columnHasAttr = n.MoveToNextAttribute())
                                {
                                    switch (n.Name)
                                    {
                                        case "Index":
                                            info.Index = n.Value;
                                            break;

                                        case "MappingName":
                                            info.MappingName = n.Value;
                                            break;

                                        case "ReturnPath":
                                            info.ReturnPath = n.Value;
                                            break;

                                        case "ReturnMappingName":
                                            info.ReturnMappingName = n.Value;
                                            break;
                                    }
                                }
                                mpList.AddMpListInfo(info);
                                hasChild = navigator.MoveToNext();
                            }
                            form.AddReturnFieldMp(mpList);
                        }
                        else
                        {
                            // Any other element is a loose column. Fewer attributes are read than
                            // for DataGridIndex columns: ReadOnly, ReturnPath and Format are not
                            // copied here. The flag makes the collected list get added once after
                            // the loop.
                            columnDescriptionLoaded = true;
                            ColumnInfo looseColumnInfo = new ColumnInfo();
                            n = navigator.Clone();
                            for (columnHasAttr = n.MoveToFirstAttribute(); columnHasAttr; columnHasAttr = n.MoveToNextAttribute())
                            {
                                switch (n.Name)
                                {
                                    case "Index":
                                        looseColumnInfo.Index = n.Value;
                                        break;

                                    case "HeaderText":
                                        looseColumnInfo.HeaderText = n.Value;
                                        break;

                                    case "MappingName":
                                        looseColumnInfo.MappingName = n.Value;
                                        break;

                                    case "Width":
                                        looseColumnInfo.Width = n.Value;
                                        break;

                                    case "ColumnType":
                                        looseColumnInfo.ColumnType = n.Value;
                                        break;

                                    case "ReturnMappingName":
                                        looseColumnInfo.ReturnMappingName = n.Value;
                                        break;
                                }
                            }
                            column.AddColumnInof(looseColumnInfo);
                        }
                    }
                    flag2 = navigator4.MoveToNext();
                }
                // The loose-column list reaches AddDataGridList after any DataGridIndex lists of
                // the same form. The flag is cleared so the next form starts without one.
                if (columnDescriptionLoaded)
                {
                    form.AddDataGridList(column);
                    columnDescriptionLoaded = false;
                }
                // Stored under the name attribute. A child without one is stored under ChildForm's
                // initial Name.
                frmProperty.AddChildForm(form.Name, form);
                notend = navigator2.MoveToNext();
            }
            return true;
        }

        /// <summary>
        /// Reads the ChildFormsCheck elements among Client's direct children. Each becomes a
        /// ChildFormCheck filled from its attributes and is keyed by its ChildForm attribute. Other
        /// children of Client are passed over.
        /// </summary>
        private static bool GetChildFormCheck(XPathNavigator navbCheckInfo, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            navigator2 = navbCheckInfo.Clone();
            for (bool notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                bool booleanValue;
                if (navigator2.Name == "ChildFormsCheck")
                {
                    ChildFormCheck check = new ChildFormCheck();
                    // This moves navigator2 itself onto the attributes, so it is moved back to the
                    // element afterwards and the scan goes on to the next ChildFormsCheck.
                    XPathNavigator element = navigator2.Clone();
                    for (booleanValue = navigator2.MoveToFirstAttribute(); booleanValue; booleanValue = navigator2.MoveToNextAttribute())
                    {
                        switch (navigator2.Name)
                        {
                            case "Value":
                                check.Value = navigator2.Value;
                                break;

                            case "ChildForm":
                                check.ChildForm = navigator2.Value;
                                break;

                            case "Error":
                                check.Error = navigator2.Value;
                                break;

                            case "Warning":
                                check.Warning = navigator2.Value;
                                break;

                            case "Message":
                                check.Message = navigator2.Value;
                                break;

                            case "Asterisk":
                                check.Asterisk = navigator2.Value;
                                break;

                            case "Exclamation":
                                check.Exclamation = navigator2.Value;
                                break;

                            case "Hand":
                                check.Hand = navigator2.Value;
                                break;

                            case "Information":
                                check.Information = navigator2.Value;
                                break;

                            case "None":
                                check.None = navigator2.Value;
                                break;

                            case "Question":
                                check.Question = navigator2.Value;
                                break;

                            case "Stop":
                                check.Stop = navigator2.Value;
                                break;
                        }
                    }
                    navigator2.MoveTo(element);
                    // Keyed by the ChildForm attribute, not by a name attribute. A check without
                    // ChildForm uses the property's initial value as its key.
                    frmProperty.AddChildFormCheck(check.ChildForm, check);
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the text of the label named LableName from the current form's Lables section. A
        /// label is a child element of Lables whose element name is the label name, such as an Ok
        /// element with text "done" for the name "Ok". Names are compared exactly, case included.
        /// An unknown name or a missing Lables section gives an empty string.
        /// </summary>
        private static string GetAllLablesInfo(string LableName, XmlDocument doc)
        {
            XPathNavigator navigator;
            XPathNavigator navigator2;
            string value = "";
            bool notend = false;
            bool flag2 = false;
            // A fresh navigator and XPath query are made for every label reference, so each lookup
            // scans the Lables section from the start.
            XPathNavigator navigator3 = doc.CreateNavigator();
            // This depends on the static expLables set by GetFormExtProperty, so it resolves
            // labels for the form most recently requested on this thread.
            XPathNodeIterator iterator = navigator3.Select(expLables);
            if (iterator.MoveNext())
            {
                navigator = iterator.Current.Clone();
                if (navigator.HasChildren)
                {
                    for (notend = navigator.MoveToFirstChild(); notend; notend = navigator.MoveToNext())
                    {
                        // Every matching child that has children is used, so duplicate label
                        // elements are joined in document order. A label element without children
                        // adds nothing.
                        if ((navigator.Name != LableName) || !navigator.HasChildren)
                        {
                            continue;
                        }
                        navigator2 = navigator.Clone();
                        for (flag2 = navigator2.MoveToFirstChild(); flag2; flag2 = navigator2.MoveToNext())
                        {
                            // Only direct text children count; text inside nested elements of a
                            // label is not included.
                            if (navigator2.NodeType == XPathNodeType.Text)
                            {
                                value = value + navigator2.Value;
                            }
                        }
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Reads the FormatString section. Each child's name attribute is the key and its direct
        /// text is the format. If an element has several text children the last one is kept,
        /// because formatString is assigned, not appended.
        /// </summary>
        private static bool GetAllFormatString(XPathNavigator navbFormatString, ref FormProperty frmProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            string formatName = "";
            string formatString = "";
            bool notend = false;
            bool flag2 = false;
            bool flag3 = false;
            navigator2 = navbFormatString.Clone();
            for (notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
            {
                navigator3 = navigator2.Clone();
                // The element's text is read only when its name attribute is found. It is read
                // inside the attribute loop, on a separate clone of the element.
                flag2 = navigator3.MoveToFirstAttribute();
                while (flag2)
                {
                    if (navigator3.Name == "name")
                    {
                        formatName = navigator3.Value;
                        XPathNavigator navigator4 = navigator2.Clone();
                        for (flag3 = navigator4.MoveToFirstChild(); flag3; flag3 = navigator4.MoveToNext())
                        {
                            if (navigator4.NodeType == XPathNodeType.Text)
                            {
                                formatString = navigator4.Value;
                            }
                        }
                    }
                    flag2 = navigator3.MoveToNextAttribute();
                }
                // AddFormatString is called once for each child node. formatName and formatString
                // are shared across children and change only when a name attribute is found. A
                // child without one, such as a comment, adds the previous pair again, or two empty
                // strings if it comes first.
                frmProperty.AddFormatString(formatName, formatString);
            }
            return true;
        }

        /// <summary>
        /// Collects the event handlers for one child of a DataColumn. Every Events element among
        /// navboot's children contributes one entry per event element. Each entry's value is the
        /// event's text and resolved Lable texts joined in order, added to the
        /// DataGridColumnProperty.
        /// </summary>
        private static bool OperationSubEvents(XPathNavigator navboot, ref DataGridColumnProperty dataGridColumnProperty, XmlDocument doc)
        {
            XPathNavigator navigator2;
            XPathNavigator navigator3;
            XPathNavigator navigator4;
            XPathNavigator navigator5;
            string eventName = "";
            string exceptionMessageValue = "";
            bool notend = false;
            bool flag2 = false;
            bool flag3 = false;
            bool hasAttr = false;
            if (navboot.HasChildren)
            {
                navigator2 = navboot.Clone();
                for (notend = navigator2.MoveToFirstChild(); notend; notend = navigator2.MoveToNext())
                {
                    // Only Events elements that have children are considered, and all other
                    // children are skipped.
                    if ((navigator2.NodeType != XPathNodeType.Element) || (navigator2.Name != "Events") || !navigator2.HasChildren)
                    {
                        continue;
                    }
                    navigator3 = navigator2.Clone();
                    for (flag2 = navigator3.MoveToFirstChild(); flag2; flag2 = navigator3.MoveToNext())
                    {
                        if (navigator3.NodeType != XPathNodeType.Element)
                        {
                            continue;
                        }
                        eventName = navigator3.Name;
                        navigator4 = navigator3.Clone();
                        for (flag3 = navigator4.MoveToFirstChild(); flag3; flag3 = navigator4.MoveToNext())
                        {
                            switch (navigator4.NodeType)
                            {
                                case XPathNodeType.Element:
                                    navigator5 = navigator4.Clone();
                                    if (navigator4.HasAttributes && (navigator4.Name == "Lable"))
                                    {
                                        hasAttr = navigator5.MoveToFirstAttribute();
                                        if (hasAttr && (navigator5.Name == "name"))
                                        {
                                            exceptionMessageValue = exceptionMessageValue + GetAllLablesInfo(navigator5.Value, doc);
                                        }
                                    }
                                    break;

                                case XPathNodeType.Text:
                                    exceptionMessageValue = exceptionMessageValue + navigator4.Value;
                                    break;
                            }
                        }
                        // Every event element is added, one without children as an empty string.
                        // The text is then cleared for the next event.
                        dataGridColumnProperty.AddEvent(eventName, exceptionMessageValue);
                        exceptionMessageValue = "";
                    }
                }
            }
            return true;
        }
    }
}
