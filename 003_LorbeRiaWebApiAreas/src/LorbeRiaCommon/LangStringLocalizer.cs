/*
 * Supplies localized strings from the language configuration, keyed by language, then group, then
 * name. The indexer tries the current language first, then falls back to zh-CN, and finally
 * returns the name itself with ResourceNotFound set. The formatting indexer builds on that lookup.
 * GetAllStrings lists only the current language's group, with no fallback.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Extensions.Localization;
using LorbeRia.Utility;

namespace LorbeRia.WebApi.LorbeRiaCommon
{
    /// <summary>
    /// 一个组的语言包文本：当前语言没有的键取zh-CN的文本，都没有时返回键名
    /// </summary>
    public class LangStringLocalizer : IStringLocalizer
    {
        private readonly string group;

        public LangStringLocalizer(string group)
        {
            this.group = group;
        }

        public LocalizedString this[string name]
        {
            get
            {
                // For example, group Login and name Title in en-US reads en-US:Login:Title first,
                // then zh-CN:Login:Title.
                var value = Config.LangConf?.GetSection(LorbeRia.Utility.Tools.GetCurrentLanguage()).GetSection(group).GetSection(name).Value
                    ?? Config.LangConf?.GetSection("zh-CN").GetSection(group).GetSection(name).Value;
                return new LocalizedString(name, value ?? name, value == null);
            }
        }

        /// <summary>
        /// When no text is found, string.Format is applied to the name itself.
        /// </summary>
        public LocalizedString this[string name, params object[] arguments] => new LocalizedString(name, string.Format(this[name].Value, arguments));

        public IEnumerable<LocalizedString> GetAllStrings(bool includeParentCultures)
        {
            return (Config.LangConf?.GetSection(LorbeRia.Utility.Tools.GetCurrentLanguage()).GetSection(group).GetChildren()
                ?? Enumerable.Empty<Microsoft.Extensions.Configuration.IConfigurationSection>()).Select(p => new LocalizedString(p.Key, p.Value));
        }
    }
}
