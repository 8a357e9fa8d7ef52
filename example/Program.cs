/*
 * Runs each job of the library once and prints what comes back. It reads the client and server
 * descriptions of one form from an XML file, writes a profile to a temp file and reads it into a
 * fresh object, and round-trips a string through EncodeTools. It then switches the thread's
 * languages, exports a two-row DataSet to an .xls file in the temp folder, and talks to a clock
 * through KQUtil. Only the clock calls share state and need an order: the handle from OpenComm
 * goes into each later call and is closed last.
 */
using System;
using System.Collections;
using System.Data;
using System.IO;
using System.Text;
using System.Threading;
using Daldara.BizPeri.Common.Utility;
using EvtaDor.BizPeri.Common.Data;

/// <summary>
/// Uses each job of the library once. Arguments: [form XML file] [form name], Order.xml and
/// "Order" by default.
/// </summary>
class Program
{
    static void Main(string[] args)
    {
        string formFile = args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Order.xml");
        string formName = args.Length > 1 ? args[1] : "Order";
        // A missing file gives an empty FormProperty with no controls rather than an exception, as
        // the tests show, so the counts print as 0.
        FormProperty form = XmlUtility.GetFormExtProperty(formFile, formName);
        Console.WriteLine("Form {0}: {1} controls, {2} child form checks", form.FormName, form.Ctrls.Count, form.ChildFormChecks.Count);
        foreach (DictionaryEntry formEvent in form.Events)
            Console.WriteLine("  event {0}: {1}", formEvent.Key, formEvent.Value);
        ServerDescript server = XmlUtility.GetServerDescript(formFile, formName);
        foreach (DictionaryEntry table in server.Tables)
            foreach (DictionaryEntry operation in ((TableProperty)table.Value).Operations)
                Console.WriteLine("  {0}.{1}: {2}", table.Key, operation.Key, ((OperationProperty)operation.Value).CmdText);
        foreach (DictionaryEntry search in server.Searches)
            Console.WriteLine("  search {0}: {1}", search.Key, ((SearchProperty)search.Value).CmdText);

        string profileFile = Path.Combine(Path.GetTempPath(), "example-profile.xml");
        XMLProfile profile = new XMLProfile();
        profile.WriteProfileString("Db", "Server", "localhost");
        profile.WriteProfileString("Ui", "Language", "zh-CN");
        profile.WriteFile(profileFile);
        // A fresh object is read from the file so the printed values come from the file and not
        // from the writes above; a key it lacks would print "?".
        profile = new XMLProfile();
        profile.ReadFile(profileFile);
        Console.WriteLine("Profile {0}: Db/Server={1}, Ui/Language={2}", profileFile,
            profile.GetProfileString("Db", "Server", "?"), profile.GetProfileString("Ui", "Language", "?"));

        string encoded = EncodeTools.EncodeString("secret", false);
        Console.WriteLine("\"secret\" encoded: {0}, decoded: {1}", encoded, EncodeTools.DecodeString(encoded));

        LanguageSetting.SwitchLanguage(SystemLanguage.ZH_CN);
        Console.WriteLine("Language: {0}", Thread.CurrentThread.CurrentUICulture.Name);

        DataSet dataSet = new DataSet();
        DataTable orders = dataSet.Tables.Add("Orders");
        orders.Columns.Add("OrderNo", typeof(string));
        orders.Columns.Add("Amount", typeof(decimal));
        orders.Rows.Add("SO-001", 120.5m);
        orders.Rows.Add("SO-002", 80m);
        string excelFile = Path.Combine(Path.GetTempPath(), "example-orders.xls");
        // Without this delete, a second run would open the existing workbook, where the Orders
        // sheet already exists and CREATE TABLE throws. File.Delete does nothing when the file is
        // absent.
        File.Delete(excelFile);
        new ExcelExport(excelFile, dataSet, new[] { "OrderNo", "Amount" }).Execute();
        Console.WriteLine("Exported {0} orders to {1}", orders.Rows.Count, excelFile);

        IntPtr clock = KQUtil.OpenComm(1);
        // One 256-character buffer receives both the clock time and each record's text, so each
        // print shows only the latest value.
        StringBuilder buffer = new StringBuilder(256);
        int[] node = { 1 };
        Console.WriteLine("Clock handshake: {0}", KQUtil.Hand_Shake_N(clock, 1));
        KQUtil.Set_NodeTime(clock, new StringBuilder(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss")));
        KQUtil.Get_NodeTime(clock, buffer);
        Console.WriteLine("Clock time: {0}, {1} records", buffer, KQUtil.GetRecord(clock));
        // Get_Curr_Record fills buffer with the first record, and the loop goes on with
        // Get_Next_Record while the return is 1. The tests show 0 once no record remains, which
        // ends the loop.
        for (int found = KQUtil.Get_Curr_Record(clock, node, buffer); found == 1; found = KQUtil.Get_Next_Record(clock, node, buffer))
            Console.WriteLine("  record {0}", buffer);
        KQUtil.CloseComm(clock);
    }
}
