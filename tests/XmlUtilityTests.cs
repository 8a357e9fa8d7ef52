/*
 * Writes one XML document with two forms to a temp file for each test and checks what XmlUtility
 * reads for the form "Order". Labels are resolved from the form being read, nested markup is
 * flattened to text, and attributes become string fields. Element names become event, mode,
 * operation and search keys. Nameless or comment-made entries appear under the key "". A missing
 * file yields empty results.
 */
using System;
using System.Collections;
using System.IO;
using Daldara.BizPeri.Common.Utility;
using EvtaDor.BizPeri.Common.Data;
using Xunit;

public class XmlUtilityTests : IDisposable
{
    // Two forms share the label name L1, so a label must be taken from the form that is read.
    private const string FormXml = @"<Forms>
  <Form Name='Other'>
    <Lables><L1>Wrong form</L1></Lables>
    <Client><Events><Save><Lable name='L1'/></Save></Events></Client>
  </Form>
  <Form Name='Order'>
    <Lables><L1>Order saved</L1><L2>Pick one</L2></Lables>
    <Client>
      <Events><Save>Done: <Lable name='L1'/></Save><Close/></Events>
      <Mode><Edit><Lable name='L2'/></Edit></Mode>
      <Controls>
        <!-- a comment between controls -->
        <TextBox name='txtNo' DataIn='Orders.No' DataOut='No' DefualtDataSourceItem='1'/>
        <ToolBar name='tbMain'>
          <Events>
            <ButtonClick>
              <ToolBarButton name='btnSave' index='0'>Saving <Lable name='L1'/></ToolBarButton>
              <ToolBarButton name='btnExit' index='1'>Bye</ToolBarButton>
            </ButtonClick>
          </Events>
        </ToolBar>
        <DataGrid name='dgLines' DataSource='Lines' TableStyleIndex='0'>
          <Events><DoubleClick>Open</DoubleClick></Events>
          <DataColumn Index='2' DataSource='Products'>
            <ComboBox DataSourceEx='Products' DisplayMemberEx='Name' ValueMemberEx='Id'>
              <Events><Changed>Changed: <Lable name='L2'/></Changed></Events>
            </ComboBox>
          </DataColumn>
        </DataGrid>
      </Controls>
      <Tables>
        <Table name='Lines'>
          <Events>
            <Deleting>Really delete?</Deleting>
            <Validating><Qty>Quantity: <Lable name='L2'/></Qty><Price>Price needed</Price></Validating>
          </Events>
        </Table>
      </Tables>
      <ChildForms>
        <!-- a comment gives a child form without a name -->
        <ChildForm name='Customer' DataSource='Customers' SearchFunction='FindCustomer' ShowCheckBox='1'>
          <Column Index='0' HeaderText='Code' MappingName='Code' Width='80' Format='ignored'/>
          <DataGridIndex name='Grid1' DataSource='CustomerGrid'>
            <Column Index='1' HeaderText='Name' ReadOnly='1' Format='N0'/>
          </DataGridIndex>
          <ReturnFieldMapping>
            <Map Index='0' MappingName='Code' ReturnPath='Orders' ReturnMappingName='CustomerCode'/>
          </ReturnFieldMapping>
        </ChildForm>
      </ChildForms>
      <LockInfomation LockID='Id' LockNO='No' LockSearchFunction='FindLock' LockAudit='Audit' LockBlank='Blank'/>
      <LogInfomation RecordFormField='1' RecordDataGridField='0' LogNO='LogNo'/>
      <FormatString><Format name='Amount'>#,##0.00</Format><Format name='Date'>yyyy-MM-dd</Format><Format/></FormatString>
      <ImportedInfo>Imported from <b>legacy</b></ImportedInfo>
      <ChildFormsCheck ChildForm='Customer' Value='1' Error='Pick a customer'/>
      <ChildFormsCheck ChildForm='Product' Value='2' Warning='Pick a product'/>
    </Client>
    <Server>
      <Tables>
        <Table name='Orders' Type='Parent'>
          <Insert CmdType='Text' CmdText='insert into Orders values (?)' ConnectDB='Main' ErrorMessage='Cannot insert'>
            <Params><Param name='@No' type='Orders.No.Part' sourceColumn='No'/></Params>
            <DefaultColumns><Column name='Created'/><Column/></DefaultColumns>
          </Insert>
        </Table>
        <Table name='Lines' Type='CHILD'/>
        <Table name='Notes' Type='Memo'/>
        <Table Type='Reference'/>
      </Tables>
      <Search>
        <FindCustomer CmdType='StoredProcedure' CmdText='sp_FindCustomer' ConnectDB='Main'>
          <Params><Param name='@Code' type='Customers.Code' Index='0'/></Params>
          <Tables><Table name='Customers'/><Table name='Areas'/></Tables>
        </FindCustomer>
      </Search>
    </Server>
  </Form>
</Forms>";

    /// <summary>
    /// xUnit creates one instance of the class for each test, so each test gets its own temp file.
    /// </summary>
    private readonly string path = Path.GetTempFileName();

    public XmlUtilityTests()
    {
        // The fixture file is written before each test, and Dispose deletes it after.
        File.WriteAllText(path, FormXml);
    }

    public void Dispose()
    {
        File.Delete(path);
    }

    [Fact]
    public void FormLevelSettingsAreRead()
    {
        FormProperty form = XmlUtility.GetFormExtProperty(path, "Order");

        Assert.Equal("Order", form.FormName);
        // The Lable element is replaced by the text of L1 in this form's Lables and joined to the
        // text around it, giving "Done: " + "Order saved".
        Assert.Equal("Done: Order saved", form.Events["Save"]);
        // An empty event element gives "", not null.
        Assert.Equal("", form.Events["Close"]);
        Assert.Equal("Pick one", form.Modes["Edit"]);
        Assert.Equal("Id|No|FindLock|Audit|Blank", string.Join("|", form.FormLockInfomation.FormLockID, form.FormLockInfomation.FormLockNO,
            form.FormLockInfomation.FormSearchFunction, form.FormLockInfomation.FormLockAudit, form.FormLockInfomation.FormLockBlank));
        Assert.Equal("1|0|LogNo", string.Join("|", form.FormLogInfomation.RecordFormField, form.FormLogInfomation.RecordDataGridField,
            form.FormLogInfomation.FormLogNo));
        Assert.Equal("#,##0.00", form.FormatStrings["Amount"]);
        Assert.Equal("yyyy-MM-dd", form.FormatStrings["Date"]);
        // The b element's markup is dropped and only its text is kept, giving "Imported from
        // legacy".
        Assert.Equal("Imported from legacy", form.ImportedInfo);

        // Checks are keyed by their ChildForm attribute, and each keeps only the message attribute
        // it was given.
        Assert.Equal(2, form.ChildFormChecks.Count);
        ChildFormCheck customer = (ChildFormCheck)form.ChildFormChecks["Customer"];
        Assert.Equal("1", customer.Value);
        Assert.Equal("Pick a customer", customer.Error);
        ChildFormCheck product = (ChildFormCheck)form.ChildFormChecks["Product"];
        Assert.Equal("2", product.Value);
        Assert.Equal("Pick a product", product.Warning);
    }

    [Fact]
    public void FormsReadAtTheSameTimeKeepTheirOwnLabels()
    {
        int[] wrong = new int[2];
        // The other thread reads "Other", whose L1 says "Wrong form". Any label text taken from
        // the wrong form makes a Save message differ and is counted.
        System.Threading.Thread other = new System.Threading.Thread(() =>
        {
            for (int i = 0; i < 300; i++)
            {
                if ((string)XmlUtility.GetFormExtProperty(path, "Other").Events["Save"] != "Wrong form")
                {
                    wrong[0]++;
                }
            }
        });
        other.Start();
        // 300 reads on each thread overlap, so a label lookup shared between calls would show up
        // as a nonzero count.
        for (int i = 0; i < 300; i++)
        {
            if ((string)XmlUtility.GetFormExtProperty(path, "Order").Events["Save"] != "Done: Order saved")
            {
                wrong[1]++;
            }
        }
        other.Join();

        Assert.Equal(new[] { 0, 0 }, wrong);
    }

    [Fact]
    public void ControlsAreReadWithTheirEventsAndColumns()
    {
        FormProperty form = XmlUtility.GetFormExtProperty(path, "Order");

        // The XML comment between controls is not counted as a control.
        Assert.Equal(3, form.Ctrls.Count);
        CtrlProperty textBox = (CtrlProperty)form.Ctrls["txtNo"];
        // CtrlType is the element name of the control.
        Assert.Equal("TextBox", textBox.CtrlType);
        Assert.Equal("Orders.No", textBox.DataIn);
        Assert.Equal("No", textBox.DataOut);
        Assert.Equal("1", textBox.DefualtDataSourceItem);

        // A tool bar's ButtonClick event holds a ToolBarButtonEventsProperty instead of a string.
        // Buttons are keyed by name to an (index, text) pair, with labels resolved inside the
        // text.
        ToolBarButtonEventsProperty buttons = (ToolBarButtonEventsProperty)((CtrlProperty)form.Ctrls["tbMain"]).Events["ButtonClick"];
        Assert.Equal(new DictionaryEntry("0", "Saving Order saved"), buttons.SubControls["btnSave"]);
        Assert.Equal(new DictionaryEntry("1", "Bye"), buttons.SubControls["btnExit"]);

        CtrlProperty grid = (CtrlProperty)form.Ctrls["dgLines"];
        Assert.Equal("Lines", grid.DataSource);
        Assert.Equal("0", grid.TableStyleIndex);
        Assert.Equal("Open", grid.Events["DoubleClick"]);
        // The DataColumn gives Index and DataSource, and its nested ComboBox gives the Ex
        // attributes.
        DataGridColumnProperty column = (DataGridColumnProperty)Assert.Single(grid.DataColumnList);
        Assert.Equal("2|Products|Products|Name|Id", string.Join("|", column.Index, column.DataSource, column.DataSourceEx,
            column.DisplayMemberEx, column.ValueMemberEx));
        // The column's events come from the ComboBox's Events, with L2 resolved to "Pick one".
        Assert.Equal("Changed: Pick one", column.Events["Changed"]);
    }

    [Fact]
    public void TablesAreReadForTheForm()
    {
        FormProperty form = XmlUtility.GetFormExtProperty(path, "Order");

        // Type is matched without regard to case, so "CHILD" gives Child. "Memo" matches no kind
        // and gives Unknown, and a table with no name attribute keeps "" with its Reference type.
        Assert.Equal(new[] { "Orders:Parent", "Lines:Child", "Notes:Unknown", ":Reference" },
            Array.ConvertAll(form.Tables.ToArray(), t => ((TablePro)t).tablename + ":" + ((TablePro)t).type));

        TableEventsProperty lines = (TableEventsProperty)form.TableEvents["Lines"];
        Assert.Equal("Really delete?", lines.Events["Deleting"]);
        // An event with child elements becomes a ColumnProperty keyed by those element names;
        // plain text such as Deleting stays a string.
        ColumnProperty validating = (ColumnProperty)lines.Events["Validating"];
        Assert.Equal("Quantity: Pick one", validating.ColumnValues["Qty"]);
        Assert.Equal("Price needed", validating.ColumnValues["Price"]);
    }

    [Fact]
    public void ChildFormsAreReadWithTheirListsAndMappings()
    {
        FormProperty form = XmlUtility.GetFormExtProperty(path, "Order");

        // The XML comment inside ChildForms is read as a second child form, stored under the key
        // "".
        Assert.Equal(2, form.ChildForms.Count);
        ChildForm child = (ChildForm)form.ChildForms["Customer"];
        Assert.Equal("Customers|FindCustomer|1", string.Join("|", child.DataSource, child.SearchFunction, child.ShowCheckBox));

        // The DataGridIndex list comes first; the loose columns form a list added after all children.
        Assert.Equal(2, child.DataGridLists.Count);
        ChildFormlistColumn grid = (ChildFormlistColumn)child.DataGridLists[0];
        Assert.Equal("Grid1|CustomerGrid", grid.Name + "|" + grid.DataSource);
        ColumnInfo gridColumn = (ColumnInfo)Assert.Single(grid.ColumnInfos);
        // A column inside DataGridIndex keeps its Format attribute, here "N0".
        Assert.Equal("1|Name|1|N0", string.Join("|", gridColumn.Index, gridColumn.HeaderText, gridColumn.ReadOnly, gridColumn.Format));
        ColumnInfo looseColumn = (ColumnInfo)Assert.Single(((ChildFormlistColumn)child.DataGridLists[1]).ColumnInfos);
        // The loose column's Format attribute is not read, so its last field is "" even though the
        // XML says "ignored".
        Assert.Equal("0|Code|Code|80|", string.Join("|", looseColumn.Index, looseColumn.HeaderText, looseColumn.MappingName,
            looseColumn.Width, looseColumn.Format));

        // One ReturnFieldMapping gives one ChildFormMpList holding one MpListInfo for its Map
        // element.
        ChildFormMpList mappings = (ChildFormMpList)Assert.Single(child.ReturnFieldMps);
        MpListInfo map = (MpListInfo)Assert.Single(mappings.MpListInfos);
        Assert.Equal("0|Code|Orders|CustomerCode", string.Join("|", map.Index, map.MappingName, map.ReturnPath, map.ReturnMappingName));
    }

    [Fact]
    public void MissingFileGivesEmptyDescriptions()
    {
        // A fresh GUID name in the temp folder makes sure no such file exists.
        string missing = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xml");

        FormProperty form = XmlUtility.GetFormExtProperty(missing, "Order");
        // FormName stays at its default "", so nothing was read and no exception was thrown.
        Assert.Equal("", form.FormName);
        Assert.Empty(form.Ctrls);
        Assert.Empty(XmlUtility.GetServerDescript(missing, "Order").Tables);
    }

    [Fact]
    public void ServerDescriptionHoldsOperationsAndSearches()
    {
        ServerDescript server = XmlUtility.GetServerDescript(path, "Order");

        TableProperty orders = (TableProperty)server.Tables["Orders"];
        // On the server side, Type stays the raw attribute string; TableType is not applied here.
        Assert.Equal("Parent", orders.type);
        OperationProperty insert = (OperationProperty)orders.Operations["Insert"];
        Assert.Equal("Text|insert into Orders values (?)|Main|Cannot insert", string.Join("|", insert.CmdType, insert.CmdText,
            insert.ConnectDB, insert.ErrorMessage));
        ParamsDescript param = (ParamsDescript)Assert.Single(insert.Params);
        // The type "Orders.No.Part" is split at its first dot, giving table "Orders" and field
        // "No.Part".
        Assert.Equal("@No|Orders|No.Part|No", string.Join("|", param.Name, param.Type.TableName, param.Type.TableField, param.SourceColumn));
        Assert.Equal(new object[] { "Created", "Created" }, insert.DefaultValues.ToArray());
        // A table with no operation elements still appears, with an empty Operations table.
        Assert.Empty(((TableProperty)server.Tables["Lines"]).Operations);
        // The table with no name is stored under "" and keeps its Type.
        Assert.Equal("Reference", ((TableProperty)server.Tables[""]).type);

        SearchProperty search = (SearchProperty)server.Searches["FindCustomer"];
        Assert.Equal("StoredProcedure|sp_FindCustomer|Main", string.Join("|", search.CmdType, search.CmdText, search.ConnectDB));
        ParamsDescript searchParam = (ParamsDescript)Assert.Single(search.Params);
        Assert.Equal("@Code|Customers|Code|0", string.Join("|", searchParam.Name, searchParam.Type.TableName, searchParam.Type.TableField,
            searchParam.Index));
        // Table names of a search keep their document order.
        Assert.Equal(new object[] { "Customers", "Areas" }, search.Tables.ToArray());
    }
}
