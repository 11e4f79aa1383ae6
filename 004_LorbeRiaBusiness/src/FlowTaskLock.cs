/*
 * Plain data holder with one mutable string and no logic.
 */
namespace LorbeRia.Business
{
    public class FlowTaskLock
    {
        /// <summary>
        /// Defaults to null until a caller assigns it.
        /// </summary>
        public string GroupId;
    }
}
