/*
 * Writes three keys in two sections, reads them into a new XMLProfile, and checks the defaults for
 * missing keys, a missing section and a missing file.
 */
using System.IO;
using Daldara.BizPeri.Common.Utility;
using Xunit;

public class XMLProfileTests
{
    [Fact]
    public void WrittenProfileReadsBack()
    {
        string path = Path.GetTempFileName();
        XMLProfile profile = new XMLProfile();
        profile.WriteProfileString("Db", "Server", "srv1");
        profile.WriteProfileString("Db", "Port", "5432");
        profile.WriteProfileString("Ui", "Lang", "zh-CN");
        profile.WriteFile(path);

        XMLProfile read = new XMLProfile();
        read.ReadFile(path);
        Assert.Equal("srv1", read.GetProfileString("Db", "Server", ""));
        Assert.Equal("5432", read.GetProfileString("Db", "Port", ""));
        Assert.Equal("zh-CN", read.GetProfileString("Ui", "Lang", ""));
        // An absent key in an existing section returns the default passed in.
        Assert.Equal("none", read.GetProfileString("Db", "User", "none"));
        // An absent section also returns the default.
        Assert.Equal("none", read.GetProfileString("Log", "Lang", "none"));

        File.Delete(path);
        // Reading a deleted path leaves none of the earlier values, so the default comes back for
        // a key that was set before.
        read.ReadFile(path);
        Assert.Equal("none", read.GetProfileString("Db", "Server", "none"));
    }
}
