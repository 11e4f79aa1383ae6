/*
 * Stores workflow definitions in RF_Flow and turns their designer JSON into the runtime model used
 * to start and run instances. Save writes the designer JSON. Install saves, validates and builds
 * RunJSON, registers an app-library entry and clears the cached model. UnInstall changes the
 * status in both the row and RunJSON. Runtime models are cached per flow id for a day under the
 * flowrun_ prefix, so paths that change RunJSON or delete a flow clear that entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Text;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程
    /// </summary>
    public class Flow
    {
        private const string CACHEKEY = "flowrun_";

        public Model.Flow Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.Flow>(id);
            }
        }

        /// <summary>
        /// 已发布流程的运行时模型，未发布时为null
        /// </summary>
        public Model.FlowRun GetFlowRunModel(Guid flowId)
        {
            // Only non-null models are cached, so a flow without RunJSON is re-read from the
            // database on every call.
            if (Cache.IO.Get(CACHEKEY + flowId.ToString()) is Model.FlowRun flowRun)
            {
                return flowRun;
            }
            // RunJSON is used as stored, regardless of the row's Status. A flow changed by
            // UnInstall still yields a model, whose Status is 2 or 3.
            var runJSON = Get(flowId)?.RunJSON;
            flowRun = string.IsNullOrWhiteSpace(runJSON) ? null : JsonConvert.DeserializeObject<Model.FlowRun>(runJSON);
            if (flowRun != null)
            {
                // The entry expires one day after DateExtensions.Now. Changes are seen sooner only
                // through ClearCache.
                Cache.IO.Insert(CACHEKEY + flowId.ToString(), flowRun, DateExtensions.Now.AddDays(1));
            }
            return flowRun;
        }

        /// <summary>
        /// 清除流程运行时模型缓存
        /// </summary>
        public void ClearCache(Guid flowId)
        {
            Cache.IO.Remove(CACHEKEY + flowId.ToString());
        }

        public List<Model.Flow> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.Flow>("SELECT * FROM RF_Flow");
            }
        }

        public string GetName(Guid id)
        {
            return Get(id)?.Name ?? string.Empty;
        }

        public int Add(Model.Flow flow)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(flow);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.Flow flow)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(flow);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.Flow flow)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Remove(flow);
                // The SaveChanges count is not returned; the method returns 1 once the row is
                // removed and the cache entry cleared.
                dataContext.SaveChanges();
            }
            ClearCache(flow.Id);
            return 1;
        }

        /// <summary>
        /// 人员可以管理的流程（设计JSON中manager包含该人员）
        /// </summary>
        public List<Guid> GetManageFlowIds(Guid userId)
        {
            var user = new User();
            // Every flow is loaded, and each flow's "manager" value is tested with User.IsIn
            // against the user id.
            return GetAll().FindAll(p => user.IsIn(userId.ToString(), p.DesignerJSON.ToJObject().Value<string>("manager"))).Select(p => p.Id).ToList();
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="flowIds">在这些流程中查询</param>
        /// <param name="typeIn">分类ID列表（已连接为IN语句的值）</param>
        /// <param name="status">状态，-1为未删除的</param>
        public DataTable GetPagerList(out int count, int size, int number, List<Guid> flowIds, string name, string typeIn, string order, int status = -1)
        {
            // An empty id list becomes IN(''), which matches no GUID id, so a user with no flows
            // gets an empty page.
            var sql = new StringBuilder("SELECT * FROM RF_Flow WHERE Id IN(" + (flowIds.Count == 0 ? "''" : flowIds.JoinSqlIn()) + ")");
            // The default of -1 hides deleted flows (status 3). Any other value keeps only flows
            // with exactly that status, bound as {1}.
            sql.Append(status == -1 ? " AND Status<>3" : " AND Status={1}");
            if (name.IsNotNullOrWhiteSpace())
            {
                // LOCATE({0},Name)>0 keeps names containing the trimmed search text.
                sql.Append(" AND LOCATE({0},Name)>0");
            }
            if (typeIn.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND FlowType IN(" + typeIn + ")");
            }
            using (var dataContext = new DataContext())
            {
                // name and status are always passed as {0} and {1}, even when the SQL uses
                // neither.
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, name?.Trim(), status);
            }
        }

        /// <summary>
        /// 状态标题
        /// </summary>
        public string GetStatusTitle(int status, IStringLocalizer localizer)
        {
            return status switch
            {
                0 => localizer["Designing"].Value,
                1 => localizer["Installed"].Value,
                2 => localizer["Uninstalled"].Value,
                3 => localizer["Deleted"].Value,
                _ => string.Empty
            };
        }

        /// <summary>
        /// 保存设计JSON，成功返回1，否则返回错误信息
        /// </summary>
        public string Save(string json, IStringLocalizer localizer)
        {
            var jObject = json.ToJObject();
            // The designer supplies the id, and whether a row with that id exists decides between
            // add and update.
            if (!jObject.Value<string>("id").IsGuid(out var flowId))
            {
                return localizer["Save_FlowIdError"].Value;
            }
            var name = jObject.Value<string>("name");
            if (name.IsNullOrWhiteSpace())
            {
                return localizer["Save_FlowNameEmpty"].Value;
            }
            var flow = Get(flowId);
            var isAdd = flow == null;
            if (isAdd)
            {
                // The creator is taken from the current HTTP request when there is one; outside a
                // request it stays null.
                var context = Utility.Tools.HttpContext;
                flow = new Model.Flow { Id = flowId, Status = 0, CreateDate = DateExtensions.Now };
                flow.CreateUser = context == null ? (Guid?)null : WebApi.LorbeRiaCommon.Current.GetUserId(context.Request);
            }
            flow.Name = name.Trim();
            // A type or systemId that is absent or not a GUID is stored as null.
            flow.FlowType = jObject.Value<string>("type").IsGuid(out var type) ? type : (Guid?)null;
            flow.SystemId = jObject.Value<string>("systemId").IsGuid(out var systemId) ? systemId : (Guid?)null;
            flow.Note = jObject.Value<string>("note");
            // The whole designer object is stored in compact form, including the fields also
            // copied into columns above.
            flow.DesignerJSON = jObject.ToString(Formatting.None);
            if (isAdd)
            {
                Add(flow);
            }
            else
            {
                Update(flow);
            }
            Log.Add((isAdd ? "添加了流程-" : "保存了流程-") + flow.Name, flow.DesignerJSON, Log.Type.工作流);
            return "1";
        }

        /// <summary>
        /// 发布流程：保存，生成运行时JSON，添加或更新代码为流程ID的应用程序库项。成功返回1，否则返回错误信息
        /// </summary>
        public string Install(string json, IStringLocalizer localizer)
        {
            var result = Save(json, localizer);
            if (!"1".Equals(result))
            {
                return result;
            }
            // Re-read after Save so that the flow carries the designer JSON just written. Save has
            // already validated the id.
            var flow = Get(json.ToJObject().Value<string>("id").ToGuid());
            // A flow type is required because it becomes the app-library entry's Type.
            if (!flow.FlowType.HasValue)
            {
                return localizer["Install_FlowTypeEmpty"].Value;
            }
            Model.FlowRun flowRun;
            try
            {
                // The designer JSON deserializes straight into the runtime model. Malformed JSON
                // returns a validation message instead of throwing.
                flowRun = JsonConvert.DeserializeObject<Model.FlowRun>(flow.DesignerJSON);
            }
            catch (JsonException)
            {
                return localizer["DataValidError"].Value;
            }
            // The first step is the earliest step in the list that no line points to; for example,
            // with lines A->B and B->C, it is A. If every step is a line target, installing stops
            // here.
            var firstStep = flowRun.Steps.Find(p => !flowRun.Lines.Exists(q => q.To == p.Id));
            if (firstStep == null)
            {
                return localizer["Install_NoFirstStep"].Value;
            }
            flowRun.Name = flow.Name;
            flowRun.Status = 1;
            flowRun.FirstStepId = firstStep.Id;
            // RunJSON is the designer content plus Name, Status 1 and FirstStepId. Later designer
            // saves therefore leave the running version unchanged until the flow is installed
            // again.
            flow.RunJSON = JsonConvert.SerializeObject(flowRun);
            flow.Status = 1;
            Update(flow);
            SaveAppLibrary(flow);
            // Cleared after the row and the app entry are written, so the next GetFlowRunModel
            // loads the new RunJSON.
            ClearCache(flow.Id);
            Log.Add("发布了流程-" + flow.Name, flow.RunJSON, Log.Type.工作流);
            return "1";
        }

        /// <summary>
        /// 添加或更新流程的应用程序库项（代码为流程ID）
        /// </summary>
        private void SaveAppLibrary(Model.Flow flow)
        {
            var appLibrary = new AppLibrary();
            // The flow id string serves as the app code, so installing again updates the same
            // entry rather than adding one.
            var app = appLibrary.GetByCode(flow.Id.ToString());
            var isAdd = app == null;
            app ??= new Model.AppLibrary { Id = GuidExtensions.NewGuid(), Code = flow.Id.ToString(), OpenMode = 0 };
            app.Title = flow.Name;
            app.Address = "/LorbeRiaCore/FlowRun/Index?flowid=" + flow.Id.ToString();
            app.Type = flow.FlowType.Value;
            if (isAdd)
            {
                appLibrary.Add(app);
            }
            else
            {
                appLibrary.Update(app);
            }
        }

        /// <summary>
        /// 卸载（status 2）或删除（status 3）流程，运行时JSON的状态随之改变（不能再发起），成功返回1，否则返回错误信息
        /// </summary>
        public string UnInstall(string json, int status, IStringLocalizer localizer)
        {
            // Only the id is read from the posted JSON; the rest of the designer content is
            // ignored.
            if (!json.ToJObject().Value<string>("id").IsGuid(out var flowId))
            {
                return localizer["Save_FlowIdError"].Value;
            }
            var flow = Get(flowId);
            if (flow == null)
            {
                return localizer["NotFoundOpenFlow"].Value;
            }
            flow.Status = status;
            if (flow.RunJSON.IsNotNullOrWhiteSpace())
            {
                var runJObject = flow.RunJSON.ToJObject();
                // The status is patched in place without rebuilding RunJSON, so the runtime model
                // keeps its steps but reports the new status.
                runJObject["Status"] = status;
                flow.RunJSON = runJObject.ToString(Formatting.None);
            }
            Update(flow);
            // Cleared so that cached models do not keep reporting the old status.
            ClearCache(flowId);
            Log.Add((status == 2 ? "卸载了流程-" : "删除了流程-") + flow.Name, flowId.ToString(), Log.Type.工作流);
            return "1";
        }

        /// <summary>
        /// 另存为新流程（设计中状态），返回新流程ID，否则返回错误信息
        /// </summary>
        public string SaveAs(Guid flowId, string newFlowName)
        {
            var flow = Get(flowId);
            if (flow == null)
            {
                return "未找到流程";
            }
            // The loaded entity is changed and added under a new id, so the original row is left
            // as it was. The designer id and name are rewritten to match.
            var designer = flow.DesignerJSON.ToJObject();
            flow.Id = GuidExtensions.NewGuid();
            flow.Name = newFlowName;
            designer["id"] = flow.Id.ToString();
            designer["name"] = newFlowName;
            flow.DesignerJSON = designer.ToString(Formatting.None);
            // The copy starts unpublished, with no RunJSON and status 0 (designing).
            flow.RunJSON = null;
            flow.Status = 0;
            flow.CreateDate = DateExtensions.Now;
            Add(flow);
            Log.Add("另存了流程-" + newFlowName, flowId.ToString() + "->" + flow.Id.ToString(), Log.Type.工作流);
            return flow.Id.ToString();
        }

        /// <summary>
        /// 导出的流程JSON（流程数组）
        /// </summary>
        public string GetExportFlowString(IEnumerable<Guid> flowIds)
        {
            // Ids with no matching flow are skipped. Whole entities are exported, including
            // RunJSON and Status.
            return JsonConvert.SerializeObject(flowIds.Select(Get).Where(p => p != null));
        }

        /// <summary>
        /// 导入导出的流程JSON，已有的流程被覆盖，成功返回1，否则返回错误信息
        /// </summary>
        /// <param name="isNewId">是否作为新流程导入（新ID，设计中状态）</param>
        public string ImportFlow(string json, bool isNewId)
        {
            var flows = json.ToJArray();
            // An empty array is rejected before anything is written.
            if (flows.Count == 0)
            {
                return "导入的文件不是流程";
            }
            foreach (var flow in flows.ToObject<List<Model.Flow>>())
            {
                // With isNewId, each flow gets a new id and becomes an unpublished draft.
                // Otherwise ids, status and RunJSON are kept, and an existing row with the same id
                // is overwritten.
                if (isNewId)
                {
                    var designer = flow.DesignerJSON.ToJObject();
                    flow.Id = GuidExtensions.NewGuid();
                    designer["id"] = flow.Id.ToString();
                    flow.DesignerJSON = designer.ToString(Formatting.None);
                    flow.RunJSON = null;
                    flow.Status = 0;
                }
                if (Get(flow.Id) == null)
                {
                    Add(flow);
                }
                else
                {
                    Update(flow);
                }
                // Only flows imported as published get an app-library entry.
                if (flow.Status == 1)
                {
                    SaveAppLibrary(flow);
                }
                // Cleared for every imported flow, so an overwritten published flow is not served
                // from the old cache.
                ClearCache(flow.Id);
                Log.Add("导入了流程-" + flow.Name, flow.ToString(), Log.Type.工作流);
            }
            return "1";
        }

        /// <summary>
        /// 人员管理的流程数
        /// </summary>
        public int GetManageCount(Guid userId)
        {
            // Counts through GetListByMember, which expands "manager" with Organize.GetAllUsers.
            return GetListByMember(userId, "manager").Count;
        }

        /// <summary>
        /// 人员管理实例的流程数
        /// </summary>
        public int GetInstanceManageCount(Guid userId)
        {
            return GetListByMember(userId, "instanceManager").Count;
        }

        /// <summary>
        /// 设计JSON中该成员项（manager/instanceManager）包含该人员的流程
        /// </summary>
        public List<Model.Flow> GetListByMember(Guid userId, string memberName)
        {
            using (var dataContext = new DataContext())
            {
                var organize = new Organize();
                // Loads every flow row, expands each designer's member value into users with
                // Organize.GetAllUsers, and keeps the flows whose users include userId.
                return dataContext.Query<Model.Flow>("SELECT * FROM RF_Flow").FindAll(p =>
                    organize.GetAllUsers(p.DesignerJSON.ToJObject().Value<string>(memberName)).Exists(u => u.Id == userId));
            }
        }

        /// <summary>
        /// 导出流程的JSON，ids为逗号分隔的流程ID
        /// </summary>
        public string GetExportFlowString(string ids)
        {
            // Pieces that are not GUIDs are skipped; for example, "x,<guid>" exports one flow.
            return GetExportFlowString((ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).Select(p => p.ToGuid()));
        }

        /// <summary>
        /// 步骤连线指向的所有后续步骤（不判断条件）
        /// </summary>
        public List<Model.FlowRunModel.Step> GetAllNextSteps(Model.FlowRun flowRun, Guid stepId)
        {
            // Every line leaving stepId is followed, whatever its condition. Targets missing from
            // Steps are dropped, and line order is kept.
            return flowRun.Lines.FindAll(p => p.From == stepId).Select(p => flowRun.Steps.Find(s => s.Id == p.To)).Where(p => p != null).ToList();
        }

        /// <summary>
        /// 人员可以管理实例的流程（设计JSON中instanceManager包含该人员）
        /// </summary>
        public List<Guid> GetManageInstanceFlowIds(Guid userId)
        {
            return GetListByMember(userId, "instanceManager").Select(p => p.Id).ToList();
        }

        /// <summary>
        /// 人员可以发起的已发布流程（第一步没有默认处理人，或默认处理人包含该人员）
        /// </summary>
        public List<Model.FlowRun> GetStartFlows(Guid userId)
        {
            var user = new User();
            // Only flows with status 1 and a loadable runtime model are offered.
            return GetAll().FindAll(p => p.Status == 1).Select(p => GetFlowRunModel(p.Id)).Where(p => p != null).Where(p =>
            {
                var handler = p.Steps.Find(s => s.Id == p.FirstStepId)?.StepBase?.DefaultHandler;
                // A first step without a default handler can be started by anyone; otherwise
                // User.IsIn decides whether userId is included.
                return handler.IsNullOrWhiteSpace() || user.IsIn(userId.ToString(), handler);
            }).ToList();
        }

        /// <summary>
        /// 运行时模型：isRun为false时取设计JSON；任务属于动态步骤（有BeforeStepId）时取该组的动态流程
        /// </summary>
        public Model.FlowRun GetFlowRunModel(Guid flowId, bool isRun, Model.FlowTask task = null)
        {
            // With isRun false, the designer JSON is read directly, bypassing the cache, so
            // unpublished edits are visible.
            if (!isRun)
            {
                var designerJSON = Get(flowId)?.DesignerJSON;
                return designerJSON.IsNullOrWhiteSpace() ? null : JsonConvert.DeserializeObject<Model.FlowRun>(designerJSON);
            }
            // The dynamic flow is used only when dynamic steps are enabled in config and the task
            // has a BeforeStepId. A missing dynamic record or an empty FlowJSON falls back to the
            // published model.
            if (Config.EnableDynamicStep && task != null && task.BeforeStepId.HasValue)
            {
                var dynamicFlow = new FlowDynamic().Get(task.BeforeStepId.Value, task.GroupId);
                if (dynamicFlow != null && dynamicFlow.FlowJSON.IsNotNullOrWhiteSpace())
                {
                    return JsonConvert.DeserializeObject<Model.FlowRun>(dynamicFlow.FlowJSON);
                }
            }
            return GetFlowRunModel(flowId);
        }

        /// <summary>
        /// 实例组的运行时模型：组有动态步骤时为该组的动态流程
        /// </summary>
        public Model.FlowRun GetFlowRunModel(Guid flowId, Guid groupId)
        {
            // Uses the minTask from the group's dynamic-task lookup. When that task is null or has
            // no BeforeStepId, the published model is returned.
            return GetFlowRunModel(flowId, true, new FlowTask().GetDynamicTask(groupId).minTask);
        }
    }
}
