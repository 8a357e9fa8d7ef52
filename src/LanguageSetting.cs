/*
 * Sets the current thread's UI culture from a SystemLanguage value, then makes the thread's
 * formatting culture the same.
 */
using EvtaDor.BizPeri.Common.Data;
using System.Globalization;
using System.Threading;

namespace Daldara.BizPeri.Common.Utility
{
    /// <summary>
    /// 语言环境设置类。
    /// </summary>
    public class LanguageSetting
    {
        /// <summary>
        /// 语种切换。
        /// </summary>
        /// <param name="language">系统语种。</param>
        public static void SwitchLanguage(SystemLanguage language)
        {
            switch (language)
            {
                case SystemLanguage.ZH_CN:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("zh-CN");
                    break;
                case SystemLanguage.ZH_TW:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("zh-TW");
                    break;
                case SystemLanguage.EN_US:
                    Thread.CurrentThread.CurrentUICulture = CultureInfo.CreateSpecificCulture("en-US");
                    break;
            }
            // This runs for every value, so a language without a case keeps the existing UI
            // culture and copies it here as well. Both settings affect only the calling thread.
            Thread.CurrentThread.CurrentCulture = Thread.CurrentThread.CurrentUICulture;
        }
    }
}
