/*
 * Links one user to one menu entry as a shortcut, with a sort order; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 人员快捷菜单
    /// </summary>
    public class UserShortcut
    {
        public Guid Id { get; set; }

        public Guid MenuId { get; set; }

        public Guid UserId { get; set; }

        public int Sort { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
