/*
 * Grants a menu to a set of organizations and lists the users, buttons and parameters for it, all
 * as plain strings; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 菜单权限（Users为Organizes展开后的人员ID，Buttons为允许的按钮ID）
    /// </summary>
    public class MenuUser
    {
        public Guid Id { get; set; }

        public Guid MenuId { get; set; }

        public string Organizes { get; set; }

        public string Users { get; set; }

        public string Buttons { get; set; }

        public string Params { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
