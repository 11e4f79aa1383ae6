using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 通配符
    /// </summary>
    public static class Wildcard
    {
        /// <summary>
        /// 替换文本中的通配符。尚未定义通配符，文本原样返回
        /// </summary>
        public static string Filter(this string text, Model.User user = null, object data = null)
        {
            return text ?? string.Empty;
        }
    }
}
