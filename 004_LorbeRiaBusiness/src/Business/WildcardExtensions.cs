namespace LorbeRia.Business
{
    /// <summary>
    /// 字符串替换通配符
    /// </summary>
    public static class WildcardExtensions
    {
        public static string Filter(this string str, Model.User user)
        {
            return Wildcard.Filter(str, user);
        }

        public static string Filter(this string str, Model.User user, object obj)
        {
            return Wildcard.Filter(str, user, obj);
        }
    }
}
