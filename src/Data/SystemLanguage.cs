/*
 * Lists the languages that LanguageSetting.SwitchLanguage maps to zh-CN, zh-TW and en-US.
 */
namespace EvtaDor.BizPeri.Common.Data
{
    /// <summary>
    /// 系统语种。
    /// </summary>
    public enum SystemLanguage
    {
        ZH_CN,
        ZH_TW,
        EN_US
    }
}
