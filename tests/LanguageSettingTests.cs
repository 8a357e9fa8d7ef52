/*
 * Checks that SwitchLanguage sets both the culture and the UI culture of the current thread for
 * each SystemLanguage value.
 */
using System.Globalization;
using System.Threading;
using Daldara.BizPeri.Common.Utility;
using EvtaDor.BizPeri.Common.Data;
using Xunit;

public class LanguageSettingTests
{
    [Fact]
    public void SwitchLanguageSetsBothCultures()
    {
        // Both cultures are saved and restored in finally, so later tests on the same thread keep
        // their culture.
        CultureInfo culture = Thread.CurrentThread.CurrentCulture;
        CultureInfo uiCulture = Thread.CurrentThread.CurrentUICulture;
        try
        {
            // Each pair holds an enum value and the culture name it must produce.
            foreach (var pair in new[] { (SystemLanguage.ZH_CN, "zh-CN"), (SystemLanguage.ZH_TW, "zh-TW"), (SystemLanguage.EN_US, "en-US") })
            {
                LanguageSetting.SwitchLanguage(pair.Item1);
                Assert.Equal(pair.Item2, Thread.CurrentThread.CurrentUICulture.Name);
                Assert.Equal(pair.Item2, Thread.CurrentThread.CurrentCulture.Name);
            }
        }
        finally
        {
            Thread.CurrentThread.CurrentCulture = culture;
            Thread.CurrentThread.CurrentUICulture = uiCulture;
        }
    }
}
