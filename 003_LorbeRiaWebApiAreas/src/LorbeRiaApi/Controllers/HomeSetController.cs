using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Cache;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;
using LogType = LorbeRia.Business.Log.Type;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 首页设置控制器
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class HomeSetController : ControllerBase
    {
        private readonly IStringLocalizer<HomeSetController> localizer;

        /// <summary>
        /// 控制器构造函数
        /// </summary>
        /// <param name="_localizer"></param>
        public HomeSetController(IStringLocalizer<HomeSetController> _localizer)
        {
            localizer = _localizer;
        }

        /// <summary>
        /// 获取列表
        /// </summary>
        /// <returns></returns>
        [HttpPost("GetList")]
        [ApiValidate(Url = "/system/homeset/index")]
        public string GetList()
        {
            string name = Request.Forms("Name");
            string title = Request.Forms("Title");
            string type = Request.Forms("Type");
            int number = Request.Forms("number").ToInt(1);
            int size = Request.Forms("size").ToInt(int.MinValue);
            string order = Request.Forms("order");
            if (order.IsNullOrWhiteSpace())
            {
                order = "Type asc, Sort asc";
            }
            HomeSet busHomeSet = new HomeSet();
            System.Data.DataTable dt = busHomeSet.GetPagerData(out int totalCount, size, number, name, title, type, order);
            JArray rows = new JArray();
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                JObject item = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "Name", dr["Name"].ToString() },
                    { "Title", dr["Title"].ToString() },
                    { "Type",  dr["Type"].ToString().ToInt(int.MinValue) == 0 ? localizer["index_typetop"].Value :dr["Type"].ToString().ToInt(int.MinValue) == 1 ? localizer["index_typeleft"].Value : localizer["index_typeright"].Value },
                    { "DataSourceType", dr["DataSourceType"].ToString().ToInt(int.MinValue) == 0 ? localizer["edit_sql"].Value : dr["DataSourceType"].ToString().ToInt(int.MinValue) == 1 ? localizer["edit_c"].Value: localizer["edit_vue"].Value  },
                    { "Note", dr["Note"].ToString() },
                    { "Sort", dr["Sort"].ToString() }
                };
                rows.Add(item);
            }
            JObject result = new JObject
            {
                { "total", totalCount }
            };
            result.Add("rows", rows);
            return Tools.GetReturnJsonString(0, "", null, result);
        }

        /// <summary>
        /// 获取详情
        /// </summary>
        /// <returns></returns>
        [HttpGet("Get")]
        [ApiValidate]
        public string Get()
        {
            string setId = Request.Querys("setid");
            JObject json = new JObject();

            LorbeRia.Model.HomeSet m = null;
            if (setId.IsGuid(out Guid id))
            {
                m = new HomeSet().Get(id);
            }
            if (m != null)
            {
                json = m.ToJObject();
            }
            else
            {
                json.Add("Sort", new HomeSet().GetMaxSort());
            }
            json.Add("ConnOptions", new DbConnection().GetOptionJArray());
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 保存设置
        /// </summary>
        /// <returns></returns>
        [HttpPost("Save")]
        [ApiValidate(Url = "/system/homeset/index")]
        public string Save()
        {
            string id = Request.Querys("setid");
            string name = Request.Forms("Name");
            string title = Request.Forms("Title");
            string type = Request.Forms("Type");
            string dataSourceType = Request.Forms("DataSourceType");
            string dbConnId = Request.Forms("DbConnId");
            string dataSource = Request.Forms("DataSource");
            string linkUrl = Request.Forms("LinkURL");
            string ico = Request.Forms("Ico");
            string backgroundColor = Request.Forms("BackgroundColor");
            string useOrganizes = Request.Forms("UseOrganizes");
            string sort = Request.Forms("Sort");
            string note = Request.Forms("Note");
            string oldValue = string.Empty;

            HomeSet bus = new HomeSet();
            LorbeRia.Model.HomeSet current = null;
            bool isAdd = false;
            if (id.IsGuid(out Guid guid))
            {
                current = bus.Get(guid);
            }

            if (current == null)
            {
                isAdd = true;
                current = new LorbeRia.Model.HomeSet
                {
                    Id = GuidExtensions.NewGuid()
                };
            }
            else
            {
                oldValue = current.ToString();
            }

            current.Name = name;
            current.Title = title;
            current.Type = type.ToInt(0);
            current.DataSourceType = dataSourceType.ToInt(0);
            current.DbConnId = dbConnId.IsGuid(out Guid _guid) ? _guid : (Guid?)null;
            current.DataSource = dataSource;
            current.LinkURL = linkUrl.IsNullOrWhiteSpace() ? null : linkUrl;
            current.Ico = ico.IsNullOrWhiteSpace() ? null : ico;
            current.BackgroundColor = backgroundColor.IsNullOrWhiteSpace() ? null : backgroundColor;
            current.UseOrganizes = useOrganizes.IsNullOrWhiteSpace() ? null : useOrganizes;
            current.Sort = sort.ToInt(5);
            current.Note = note.IsNullOrWhiteSpace() ? null : note;
            if (!isAdd)
            {
                bus.Update(current);
                Log.Add("修改了首页设置 - " + current.Name, "", LogType.系统日志, oldValue, current.ToString(), "", "", "", "", "", "");
            }
            else
            {
                bus.Add(current);
                Log.Add("添加了首页设置 - " + current.Name, current.ToString(), LogType.系统日志, "", "", "", "", "", "", "", "");
            }
            return Tools.GetReturnJsonString(true, localizer["SaveSuccessfully"].Value);
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <returns></returns>
        [HttpPost("Remove")]
        [ApiValidate(Url = "/system/homeset/index")]
        public string Remove()
        {
            string ids = Request.Forms("ids");
            List<LorbeRia.Model.HomeSet> list = new List<LorbeRia.Model.HomeSet>();
            HomeSet bus = new HomeSet();
            foreach (string sid in ids.Split(','))
            {
                if (sid.IsGuid(out Guid id))
                {
                    LorbeRia.Model.HomeSet m = bus.Get(id);
                    if (m != null)
                    {
                        list.Add(m);
                    }
                }
            }
            Log.Add("删除了首页设置", list.Serialize(), LogType.系统日志, "", "", "", "", "", "", "", "");
            bus.Delete(list.ToArray());
            return Tools.GetReturnJsonString(true, localizer["DeleteSuccessfully"].Value);
        }

        /// <summary>
        /// 获取数据用于绑定到首页
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetData")]
        [ApiValidate]
        public string GetData()
        {
            JObject json = new JObject();
            LorbeRia.Model.User userModel = Current.GetUser(Request);
            DbConnection busConn = new DbConnection();
            IEnumerable<LorbeRia.Model.HomeSet> list = new HomeSet().GetAll().Where(p => p.UseUsers.IsNullOrWhiteSpace() || p.UseUsers.ContainsIgnoreCase(userModel.Id.ToString()));
            JArray arrCounts = new JArray();
            JArray arrLeft = new JArray();
            JArray arrRight = new JArray();
            if (list.Any())
            {
                #region 计数
                var counts = list.Where(p => p.Type == 0);
                foreach (LorbeRia.Model.HomeSet m in counts)
                {
                    string sum = string.Empty;
                    if (m.DataSourceType == 0)
                    {
                        if (m.DbConnId.HasValue)
                        {
                            sum = busConn.GetFieldValue(m.DbConnId.Value, Wildcard.Filter(m.DataSource, userModel, null));
                        }
                    }
                    else if (m.DataSourceType == 1)
                    {
                        var (value, exception) = LorbeRia.Utility.Tools.ExecuteMethod(m.DataSource, new object[] { Current.GetUser(Request) });
                        if (exception == null)
                        {
                            sum = value?.ToString();
                        }
                    }
                    JObject item = new JObject
                    {
                        { "id", m.Id },
                        { "title", m.Title },
                        { "ico", m.Ico },
                        { "color", m.BackgroundColor },
                        { "url", m.LinkURL },
                        { "sum", sum.IsNullOrEmpty() ? "0" : sum }
                    };
                    arrCounts.Add(item);
                }
                #endregion
                #region 左侧组件
                var left = list.Where(p => p.Type == 1);
                foreach (LorbeRia.Model.HomeSet m in left)
                {
                    JObject item = new JObject
                    {
                        { "id", m.Id },
                        { "title", m.Title },
                        { "ico", m.Ico },
                        { "color", m.BackgroundColor },
                        { "url", m.LinkURL },
                        { "component", m.DataSource }
                    };
                    arrLeft.Add(item);
                }
                #endregion
                #region 右侧组件
                var right = list.Where(p => p.Type == 2);
                foreach (LorbeRia.Model.HomeSet m in right)
                {
                    JObject item = new JObject
                    {
                        { "id", m.Id },
                        { "title", m.Title },
                        { "ico", m.Ico },
                        { "color", m.BackgroundColor },
                        { "url", m.LinkURL },
                        { "component", m.DataSource }
                    };
                    arrRight.Add(item);
                }
                #endregion
            }
            json.Add("counts", arrCounts);
            json.Add("left", arrLeft);
            json.Add("right", arrRight);
            return Tools.GetReturnJsonString(0, "", null, json);
        }

        /// <summary>
        /// 获取待办任务
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetWaitTask")]
        [ApiValidate]
        public string GetWaitTask()
        {
            JArray arr = new JArray();
            Guid userId = Current.GetUserId(Request);
            FlowTask busTask = new FlowTask();
            var dt = busTask.GetWaitTask(5, 1, userId, string.Empty, string.Empty, string.Empty, string.Empty, "ReceiveTime DESC", out int total, 0);
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                string dateOverdue = string.Empty;
                if (dr["CompletedTime"].ToString().IsDateTime(out DateTime completedTime))
                {
                    DateTime now = DateExtensions.Now;
                    if (now > completedTime)
                    {
                        dateOverdue = "<span class=\"roadui_new_red\">" + localizer["Todo_Expire"].Value + "</span>";
                    }
                    else if ((completedTime - now).Days < 3)
                    {
                        double totalDay = Math.Ceiling((completedTime - now).TotalDays);
                        string overdue = totalDay == 0 ? (completedTime - now).Hours + localizer["Todo_Hour"].Value : totalDay + localizer["Todo_Day"].Value;
                        dateOverdue = "<span class=\"roadui_new_warning\">" + overdue + localizer["Todo_Within"].Value + "</span>";
                    }
                }
                var taskTypeTitle = busTask.GetTaskTypeTitle(dr["TaskType"].ToString().ToInt(int.MinValue), localizer);
                string taskType = taskTypeTitle.IsNullOrWhiteSpace() ? string.Empty : ("<span class=\"roadui_new\">" + taskTypeTitle + "</span>");
                JObject item = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "FlowId", dr["FlowId"].ToString() },
                    { "StepId", dr["StepId"].ToString() },
                    { "InstanceId", dr["InstanceId"].ToString() },
                    { "GroupId", dr["GroupId"].ToString() },
                    { "Title", dr["Title"].ToString() },
                    { "TaskType", taskType + dateOverdue } ,
                    { "FlowName", dr["FlowName"].ToString() },
                    { "StepName", dr["StepName"].ToString() },
                    { "SenderName", dr["SenderName"].ToString() },
                    { "ReceiveTime", dr["ReceiveTime"].ToString().ToDateTime().ToShortDateTimeString() }
                };
                arr.Add(item);
            }
            return Tools.GetReturnJsonString(0, "", arr);
        }

        /// <summary>
        /// 获取新文档
        /// </summary>
        /// <returns></returns>
        [HttpGet("GetUnReadDoc")]
        [ApiValidate]
        public string GetUnReadDoc()
        {
            JArray arr = new JArray();
            Guid userId = Current.GetUserId(Request);
            LorbeRia.Business.Dictionary busDictionary = new LorbeRia.Business.Dictionary();
            var dt = new Doc().GetPagerList(out int total, 5, 1, userId, string.Empty, string.Empty, string.Empty, string.Empty, "DocRank DESC,WriteTime DESC", -1);
            foreach (System.Data.DataRow dr in dt.Rows)
            {
                string noRead = string.Empty;
                if (dr["IsRead"].ToString().ToInt(int.MinValue) == 0)
                {
                    noRead = "<span class=\"roadui_new\">" + localizer["NoRead"].Value + "</span>";
                }
                JObject item = new JObject
                {
                    { "Id", dr["Id"].ToString() },
                    { "DirId", dr["DirId"].ToString() },
                    { "Title", dr["Title"].ToString() },
                    { "NoRead", noRead } ,
                    { "WriteUserName", dr["WriteUserName"].ToString() },
                    { "DocRank", busDictionary.GetTitle("system_documentrank", dr["DocRank"].ToString(), "") },
                    { "WriteTime", dr["WriteTime"].ToString().ToDateTime().ToShortDateTimeString() }
                };
                arr.Add(item);
            }
            return Tools.GetReturnJsonString(0, "", arr);
        }
    }
}
