/*
 * Drives KQUtil through a full clock session. The records come from a temp file named by
 * DASCOMM_RECORDS, which is set before OpenComm. The test sets and reads the time, walks the
 * records, empties them, and in every case closes the handle and deletes the file.
 */
using System;
using System.IO;
using System.Text;
using Daldara.BizPeri.Common.Utility;
using Xunit;

public class KQUtilTests
{
    [Fact]
    public void ClockTimeAndRecordsAreReadThroughTheDriver()
    {
        string records = Path.GetTempFileName();
        File.WriteAllLines(records, new[] { "0001,2026-12-14 08:01:00", "0002,2026-12-14 08:05:00" });
        Environment.SetEnvironmentVariable("DASCOMM_RECORDS", records);
        int[] node = { 1 };
        StringBuilder buffer = new StringBuilder(256);

        IntPtr handle = KQUtil.OpenComm(1);
        Assert.NotEqual(IntPtr.Zero, handle);
        try
        {
            // Each successful call returns 1.
            Assert.Equal(1, KQUtil.Hand_Shake_N(handle, 1));
            Assert.Equal(1, KQUtil.Set_NodeTime(handle, new StringBuilder("2026-12-14 09:30:00")));
            Assert.Equal(1, KQUtil.Get_NodeTime(handle, buffer));
            Assert.Equal("2026-12-14 09:30:00", buffer.ToString());

            // GetRecord counts the two lines of the file.
            Assert.Equal(2, KQUtil.GetRecord(handle));
            Assert.Equal(1, KQUtil.Get_Curr_Record(handle, node, buffer));
            Assert.Equal("0001,2026-12-14 08:01:00", buffer.ToString());
            Assert.Equal(1, KQUtil.Get_Next_Record(handle, node, buffer));
            Assert.Equal("0002,2026-12-14 08:05:00", buffer.ToString());
            // Once the last record has been read, Get_Next_Record returns 0 and leaves the walk.
            Assert.Equal(0, KQUtil.Get_Next_Record(handle, node, buffer));

            // Empty_Record clears the records: the count drops to 0, Get_Curr_Record returns 0,
            // and the backing file is left empty.
            Assert.Equal(1, KQUtil.Empty_Record(handle, 1));
            Assert.Equal(0, KQUtil.GetRecord(handle));
            Assert.Equal(0, KQUtil.Get_Curr_Record(handle, node, buffer));
            Assert.Equal("", File.ReadAllText(records));
        }
        finally
        {
            KQUtil.CloseComm(handle);
            File.Delete(records);
        }
    }
}
