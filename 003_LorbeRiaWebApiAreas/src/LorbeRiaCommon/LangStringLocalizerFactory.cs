/*
 * Creates localizers for ASP.NET Core localization. A type's short class name, or the given base
 * name, becomes the language group, and location is ignored.
 */
using System;
using Microsoft.Extensions.Localization;

namespace LorbeRia.WebApi.LorbeRiaCommon
{
    /// <summary>
    /// 语言包文本：IStringLocalizer&lt;T&gt;取语言包中当前语言下以类名为组的文本
    /// </summary>
    public class LangStringLocalizerFactory : IStringLocalizerFactory
    {
        public IStringLocalizer Create(Type resourceSource)
        {
            return new LangStringLocalizer(resourceSource.Name);
        }

        public IStringLocalizer Create(string baseName, string location)
        {
            return new LangStringLocalizer(baseName);
        }
    }
}
