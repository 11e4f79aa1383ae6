using System;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 数据字典页面（树）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class DictionaryController : Controller
    {
        /// <summary>
        /// 树的JSON：root为根的ID或代码，ischild为1时带下级；tempitemid/tempitem在根下附加一个节点
        /// </summary>
        [ApiValidate]
        public string Tree1()
        {
            var dictionary = new Business.Dictionary();
            var root = Request.Querys("root");
            var model = dictionary.Get(root.IsGuid(out Guid rootId) ? rootId : dictionary.GetIdByCode(root.Trim()));
            if (model == null)
            {
                return "[]";
            }
            var childs = "1".Equals(Request.Querys("ischild")) ? GetChilds(dictionary, model.Id) : new JArray();
            if (Request.Querys("tempitemid").IsGuid(out Guid tempId))
            {
                childs.Add(new JObject { { "id", tempId }, { "parentID", model.Id }, { "title", Request.Querys("tempitem") }, { "type", "2" }, { "hasChilds", 0 }, { "childs", new JArray() } });
            }
            return new JArray(new JObject
            {
                { "id", model.Id }, { "parentID", model.ParentId }, { "title", model.Title }, { "type", "0" },
                { "hasChilds", childs.Count }, { "childs", childs }
            }).ToString(Newtonsoft.Json.Formatting.None);
        }

        /// <summary>
        /// 刷新节点：refreshid的下级
        /// </summary>
        [ApiValidate]
        public string TreeRefresh()
        {
            return GetChilds(new Business.Dictionary(), Request.Querys("refreshid").ToGuid()).ToString(Newtonsoft.Json.Formatting.None);
        }

        private static JArray GetChilds(Business.Dictionary dictionary, Guid parentId)
        {
            return new JArray(dictionary.GetChilds(parentId).Select(p =>
            {
                var count = dictionary.GetChilds(p.Id).Count;
                return new JObject
                {
                    { "id", p.Id }, { "parentID", p.ParentId }, { "title", p.Title }, { "type", count > 0 ? "1" : "2" },
                    { "hasChilds", count }, { "childs", new JArray() }
                };
            }));
        }
    }
}
