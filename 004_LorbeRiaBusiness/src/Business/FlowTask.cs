/*
 * Runs the life cycle of flow tasks in RF_FlowTask: inbox and history queries, permission checks,
 * next-step and back-step selection, and the processing pipeline. Execute takes a lock per
 * instance group. ExecuteInGroup then changes tasks only in memory through the updateTasks,
 * addTasks and sqls lists and writes them with one Update call at the end. After that,
 * SubFlowExecuted starts sub-flows for the new tasks and, once a group has finished, auto-submits
 * the parent flow's task. New tasks for other users are mostly built through NextTask, which
 * reroutes them to a delegate who is active.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Data;
using System.Text;
using Microsoft.Extensions.Localization;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using static LorbeRia.Model.FlowRunModel;

namespace LorbeRia.Business
{
    /// <summary>
    /// 流程任务
    /// </summary>
    public class FlowTask
    {
        /// <summary>
        /// 步骤的默认处理人（成员字符串），流程或步骤不存在时为空
        /// </summary>
        public string GetStepDefaultMembers(Guid flowId, Guid stepId, Guid taskId, string instanceId)
        {
            // A null flow, a missing step or a missing StepBase all end in the empty string
            // through the null-conditional chain.
            var step = new Flow().GetFlowRunModel(flowId)?.Steps.FirstOrDefault(p => p.Id == stepId);
            return step?.StepBase?.DefaultHandler ?? string.Empty;
        }

        /// <summary>
        /// 一个流程实例组的所有任务
        /// </summary>
        public List<Model.FlowTask> GetListByGroupId(Guid groupId)
        {
            using (var dataContext = new DataContext())
            {
                // Rows are sorted by Sort. NewTask sets Sort to the previous task's Sort plus one,
                // so list order roughly follows how deep each task is in the send chain.
                return dataContext.Query<Model.FlowTask>("SELECT * FROM RF_FlowTask WHERE GroupId={0} ORDER BY Sort", groupId);
            }
        }

        /// <summary>
        /// 删除一个流程的所有任务
        /// </summary>
        public int DeleteByFlowId(Guid flowId)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_FlowTask WHERE FlowId={0}", flowId);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 待办任务（状态0未处理、1处理中），条件为空时不过滤
        /// </summary>
        public DataTable GetWaitTask(int size, int number, Guid userId, string flowId, string title, string date1, string date2, string order, out int total, int type = 0)
        {
            // Status 0 (new) and 1 (opened or saved) are the open states. The placeholders are
            // fixed as {0} receiver, {1} flow, {2} title, {3} start date and {4} end date,
            // matching the order of the arguments below.
            var sql = new StringBuilder("SELECT Id,FlowId,StepId,InstanceId,GroupId,Title,TaskType,FlowName,StepName,SenderName,ReceiveTime,CompletedTime FROM RF_FlowTask WHERE ReceiveId={0} AND Status IN(0,1)");
            if (flowId.IsGuid())
            {
                sql.Append(" AND FlowId={1}");
            }
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({2},Title)>0");
            }
            if (date1.IsDateTime(out DateTime d1))
            {
                sql.Append(" AND ReceiveTime>={3}");
            }
            if (date2.IsDateTime(out DateTime d2))
            {
                sql.Append(" AND ReceiveTime<{4}");
            }
            using (var dataContext = new DataContext())
            {
                // d2 plus one day with "<" takes in the whole end day only when date2 has no time
                // part; a date2 with a time moves the bound to that time a day later.
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, userId, flowId, title, d1, d2.AddDays(1));
            }
        }

        /// <summary>
        /// 任务类型的标题，语言包中没有该类型（如普通任务）时为空
        /// </summary>
        public string GetTaskTypeTitle(int taskType, IStringLocalizer localizer)
        {
            var title = localizer["TaskType" + taskType];
            // IStringLocalizer returns the key itself when an entry is missing. Checking
            // ResourceNotFound makes a missing key such as "TaskType0" give an empty title
            // instead.
            return title.ResourceNotFound ? string.Empty : title.Value;
        }

        /// <summary>
        /// 人员的待办数（Status 0未打开 1已打开）
        /// </summary>
        public int GetWaitTaskCount(Guid userId)
        {
            using (var dataContext = new Mapper.DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_FlowTask WHERE ReceiveId={0} AND Status IN(0,1)", userId));
            }
        }

        /// <summary>
        /// 人员的已办数（Status 2）
        /// </summary>
        public int GetCompletedTaskCount(Guid userId)
        {
            using (var dataContext = new Mapper.DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_FlowTask WHERE ReceiveId={0} AND Status=2", userId));
            }
        }

        /// <summary>
        /// 每个实例组一个锁，同一组的处理依次进行
        /// </summary>
        private static readonly ConcurrentDictionary<Guid, FlowTaskLock> groupLocks = new ConcurrentDictionary<Guid, FlowTaskLock>();

        public Model.FlowTask Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.FlowTask>(id);
            }
        }

        /// <summary>
        /// 子流程实例组所属的主流程任务
        /// </summary>
        public List<Model.FlowTask> GetListBySubFlowGroupId(Guid subFlowGroupId)
        {
            using (var dataContext = new DataContext())
            {
                // SubFlowGroupId is matched as a substring of the stored text, not by equality, so
                // the Guid is passed in string form.
                return dataContext.Query<Model.FlowTask>("SELECT * FROM RF_FlowTask WHERE LOCATE({0},SubFlowGroupId)>0", subFlowGroupId.ToString());
            }
        }

        /// <summary>
        /// 实例组的任务：确定运行模型的任务（动态步骤时为带BeforeStepId的任务）、当前任务、组内所有任务
        /// </summary>
        public (Model.FlowTask minTask, Model.FlowTask maxTask, List<Model.FlowTask> sameStepTask) GetDynamicTask(Guid groupId, Guid taskId = default)
        {
            if (groupId.IsEmptyGuid())
            {
                // Without a group, only the current task can be found, and it is loaded directly
                // by id. The first and third items of the tuple are null.
                return (null, taskId.IsEmptyGuid() ? null : Get(taskId), null);
            }
            var tasks = GetListByGroupId(groupId);
            var task = tasks.Find(p => p.Id == taskId);
            // The last task in Sort order that carries a BeforeStepId wins, which is the newest
            // task created inside a dynamic expansion. When there is none, the current task is
            // used, and it can itself be null.
            var minTask = tasks.LastOrDefault(p => p.BeforeStepId.HasValue) ?? task;
            return (minTask, task, tasks);
        }

        /// <summary>
        /// 人员能否打开任务，-1不能。新发起（任务为空）时可以，调试人员可以打开所有任务
        /// </summary>
        public int IsOpenTask(Guid userId, Model.FlowTask task, Model.FlowRun flowRun)
        {
            // A null task means a new start, which anyone may open. The receiver can always open
            // their own task.
            if (task == null || task.ReceiveId == userId)
            {
                return 1;
            }
            // A debug user is matched by a case-insensitive substring search for the Guid text in
            // DebugUserIds, and only while Debug is positive.
            if (flowRun != null && flowRun.Debug > 0 && (flowRun.DebugUserIds ?? string.Empty).ContainsIgnoreCase(userId.ToString()))
            {
                return 1;
            }
            return -1;
        }

        /// <summary>
        /// 人员能否查看处理过程，-1不能：须是该组的发送者、接收者或委托人（我的委托列表查看过程）
        /// </summary>
        public int IsOpenProcess(Guid userId, List<Model.FlowTask> tasks)
        {
            // One task in the list where the user is receiver, sender or original delegator is
            // enough to allow access. An empty list returns -1.
            return tasks.Exists(p => p.ReceiveId == userId || p.SenderId == userId || p.EntrustUserId == userId) ? 1 : -1;
        }

        /// <summary>
        /// 更新任务状态，openTime为空时不改打开时间
        /// </summary>
        public void UpdateStatus(Guid taskId, int status, int executeType, DateTime? openTime)
        {
            using (var dataContext = new DataContext())
            {
                // IFNULL keeps the stored OpenTime when openTime is null, so a later status change
                // does not clear the first open time.
                dataContext.Execute("UPDATE RF_FlowTask SET Status={0},ExecuteType={1},OpenTime=IFNULL({2},OpenTime) WHERE Id={3}", status, executeType, openTime, taskId);
                dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 已办任务能否催办（后续任务未完成），isWithdraw为能否收回（后续任务都还未打开）
        /// </summary>
        public bool IsHasten(Guid taskId, out bool isWithdraw)
        {
            var task = Get(taskId);
            isWithdraw = false;
            // Only completed tasks (Status 2) can be hastened or withdrawn. A missing task answers
            // false for both.
            if (task == null || task.Status != 2)
            {
                return false;
            }
            // Follow-up tasks of type 5 (copy-for) and 11 (opinion) are ignored, so pending copies
            // never make a task hastenable.
            var nextTasks = GetListByGroupId(task.GroupId).FindAll(p => p.PrevId == taskId && p.TaskType != 5 && p.TaskType != 11);
            // Withdrawal needs at least one follow-up, and all follow-ups still at Status 0.
            // Example: follow-ups at Status 0 and 1 allow hastening but not withdrawal.
            isWithdraw = nextTasks.Count > 0 && nextTasks.TrueForAll(p => p.Status == 0);
            return nextTasks.Exists(p => p.Status == 0 || p.Status == 1);
        }

        /// <summary>
        /// 能否作废：第一步的任务（没有上一任务）
        /// </summary>
        public bool IsDelete(Guid taskId)
        {
            var task = Get(taskId);
            // NewFirstTask never sets PrevId, so a first-step task has the empty Guid there.
            // TaskType 0 limits the check to ordinary tasks.
            return task != null && task.PrevId.IsEmptyGuid() && task.TaskType == 0;
        }

        /// <summary>
        /// 委托出去的任务能否收回（受托人还未处理）
        /// </summary>
        public bool IsEntrustWithdraw(Guid taskId)
        {
            var task = Get(taskId);
            // NextTask sets EntrustUserId only when it rerouted a task to a delegate. Status 0
            // means the delegate has not opened the task yet.
            return task != null && task.EntrustUserId.HasValue && task.Status == 0;
        }

        /// <summary>
        /// 处理类型的标题
        /// </summary>
        public string GetExecuteTypeTitle(int executeType, IStringLocalizer localizer = null)
        {
            // The index is the ExecuteType value used by this class: for example 2 completed, 3
            // returned, 4 handled by others, 6 redirected, 9 designated, 10 jumped and 13
            // add-write. An out-of-range value returns an empty string.
            var titles = new[] { "未处理", "处理中", "已完成", "已退回", "他人已处理", "他人已退回", "已转交", "已委托", "已阅知", "已指派", "已跳转", "已终止", "他人已终止", "已加签", "自动提交" };
            if (executeType < 0 || executeType >= titles.Length)
            {
                return string.Empty;
            }
            var title = localizer?["ExecuteType" + executeType.ToString()];
            // A localizer entry "ExecuteType{n}" overrides the built-in text. With no localizer,
            // or no entry, the default text at that index is used.
            return title == null || title.ResourceNotFound ? titles[executeType] : title.Value;
        }

        /// <summary>
        /// 步骤名称
        /// </summary>
        public string GetStepName(Model.FlowRun flowRun, Guid stepId)
        {
            return flowRun?.Steps.Find(p => p.Id == stepId)?.Name ?? string.Empty;
        }

        /// <summary>
        /// 已办任务（Status 2，非抄送完成外的所有类型）
        /// </summary>
        public DataTable GetCompletedTask(int size, int number, Guid userId, string flowId, string title, string date1, string date2, string order, out int total)
        {
            // CompletedTime1 is the date filter here because SetStatus stamps it when a task is
            // finished.
            return GetUserTasks("ReceiveId={0} AND Status=2", "CompletedTime1", size, number, userId, flowId, title, date1, date2, order, out total);
        }

        /// <summary>
        /// 我委托给他人的任务
        /// </summary>
        public DataTable GetEntrustTask(int size, int number, Guid userId, string flowId, string title, string date1, string date2, string order, out int total)
        {
            return GetUserTasks("EntrustUserId={0}", "ReceiveTime", size, number, userId, flowId, title, date1, date2, order, out total);
        }

        private DataTable GetUserTasks(string where, string dateField, int size, int number, Guid userId, string flowId, string title, string date1, string date2, string order, out int total)
        {
            // The caller's where clause must use {0} for the user id, because AppendFilter
            // reserves {1}–{4} and the arguments below are passed in that order.
            var sql = new StringBuilder("SELECT Id,FlowId,StepId,InstanceId,GroupId,Title,TaskType,FlowName,StepName,SenderName,ReceiveName,ReceiveTime,CompletedTime,CompletedTime1,Status,ExecuteType,Note FROM RF_FlowTask WHERE " + where);
            AppendFilter(sql, string.Empty, dateField, flowId, title, date1, date2, out var d1, out var d2);
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, userId, flowId, title, d1, d2.AddDays(1));
            }
        }

        /// <summary>
        /// 列表的流程、标题、日期条件（参数{1}-{4}）
        /// </summary>
        private static void AppendFilter(StringBuilder sql, string prefix, string dateField, string flowId, string title, string date1, string date2, out DateTime d1, out DateTime d2)
        {
            // The prefix qualifies column names when the query aliases the table, as "T." does in
            // the list queries. The empty string is used for unaliased queries.
            if (flowId.IsGuid())
            {
                sql.Append(" AND " + prefix + "FlowId={1}");
            }
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({2}," + prefix + "Title)>0");
            }
            if (date1.IsDateTime(out d1))
            {
                sql.Append(" AND " + prefix + dateField + ">={3}");
            }
            if (date2.IsDateTime(out d2))
            {
                sql.Append(" AND " + prefix + dateField + "<{4}");
            }
        }

        /// <summary>
        /// 实例组的发起任务：第一步上转交、指派、前加签返回的任务也没有上一任务，发起任务在其中排在最前（顺序号、接收时间，同一秒时发送者即接收者）
        /// </summary>
        private const string StartTaskOfGroup = " AND T.Id=(SELECT S.Id FROM RF_FlowTask S WHERE S.GroupId=T.GroupId AND S.PrevId=T.PrevId ORDER BY S.Sort,S.ReceiveTime,S.SenderId<>S.ReceiveId LIMIT 1)";

        /// <summary>
        /// 我发起的流程（每个实例组一行），status 0未完成 1已完成，CurrentStepName为当前未完成的步骤
        /// </summary>
        public DataTable GetMyStartList(int size, int number, Guid userId, string flowId, string title, string date1, string date2, string status, string order, out int total)
        {
            // Each group gives one row: a task the user sent with an empty PrevId ({5} is
            // Guid.Empty), narrowed by StartTaskOfGroup to the earliest such task. Candidates are
            // ordered by Sort, then ReceiveTime, then by whether sender equals receiver. False
            // sorts before true, so among ties the task the user sent to themselves comes first.
            // CurrentStepName lists the distinct step names of the group's open tasks, leaving out
            // copy-for and opinion tasks.
            var sql = new StringBuilder("SELECT T.Id,T.FlowId,T.StepId,T.InstanceId,T.GroupId,T.Title,T.FlowName,T.ReceiveTime,"
                + "(SELECT GROUP_CONCAT(DISTINCT S.StepName) FROM RF_FlowTask S WHERE S.GroupId=T.GroupId AND S.Status IN(0,1) AND S.TaskType NOT IN(5,11)) AS CurrentStepName"
                + " FROM RF_FlowTask T WHERE T.SenderId={0} AND T.PrevId={5}" + StartTaskOfGroup);
            AppendFilter(sql, "T.", "ReceiveTime", flowId, title, date1, date2, out var d1, out var d2);
            // Status "0" keeps groups that still have an open task, and "1" keeps groups without
            // one. Any other value shows both.
            if ("0".Equals(status) || "1".Equals(status))
            {
                sql.Append(("0".Equals(status) ? " AND " : " AND NOT ") + "EXISTS(SELECT 1 FROM RF_FlowTask S WHERE S.GroupId=T.GroupId AND S.Status IN(0,1) AND S.TaskType NOT IN(5,11))");
            }
            using (var dataContext = new DataContext())
            {
                // Guid.Empty is passed last, as {5}, because AppendFilter uses {1}–{4}.
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, userId, flowId, title, d1, d2.AddDays(1), Guid.Empty);
            }
        }

        /// <summary>
        /// 我发起的流程实例数
        /// </summary>
        public int GetMyStartTaskCount(Guid userId)
        {
            using (var dataContext = new DataContext())
            {
                // The start-task rule is the same as in GetMyStartList, so this count equals that
                // list's total when no filters are set.
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_FlowTask T WHERE T.SenderId={0} AND T.PrevId={1}" + StartTaskOfGroup, userId, Guid.Empty));
            }
        }

        /// <summary>
        /// 后续任务里预设的各步骤处理人：步骤ID -> 成员
        /// </summary>
        public Dictionary<Guid, string> GetNextStepsHandle(List<Model.FlowTask> tasks)
        {
            var handles = new Dictionary<Guid, string>();
            // Tasks are applied in Sort order, and later tasks overwrite earlier entries for the
            // same step, so the most recent preset wins. Entries whose stepId is not a Guid are
            // skipped.
            foreach (var task in tasks.Where(p => p.NextStepsHandle.IsNotNullOrWhiteSpace()).OrderBy(p => p.Sort))
            {
                foreach (var item in task.NextStepsHandle.ToJArray())
                {
                    if (item.Value<string>("stepId").IsGuid(out var stepId))
                    {
                        handles[stepId] = item.Value<string>("handle");
                    }
                }
            }
            return handles;
        }

        public int Update(Model.FlowTask task)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(task);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Guid taskId)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_FlowTask WHERE Id={0}", taskId);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 删除实例组的所有任务
        /// </summary>
        public int DeleteByGroupId(Guid groupId)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_FlowTask WHERE GroupId={0}", groupId);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 在一个事务中删除、更新、添加任务并执行SQL（when 0在更改任务前，1在之后）
        /// </summary>
        public int Update(List<Model.FlowTask> deleteTasks, List<Model.FlowTask> updateTasks, List<Model.FlowTask> addTasks, List<(string sql, object[] parameters, int when)> sqls)
        {
            using (var dataContext = new DataContext())
            {
                foreach (var (sql, parameters, _) in (sqls ?? new List<(string, object[], int)>()).Where(p => p.when == 0))
                {
                    dataContext.Execute(sql, parameters);
                }
                (deleteTasks ?? new List<Model.FlowTask>()).ForEach(p => dataContext.Remove(p));
                (updateTasks ?? new List<Model.FlowTask>()).ForEach(p => dataContext.Update(p));
                (addTasks ?? new List<Model.FlowTask>()).ForEach(p => dataContext.Add(p));
                foreach (var (sql, parameters, _) in (sqls ?? new List<(string, object[], int)>()).Where(p => p.when == 1))
                {
                    dataContext.Execute(sql, parameters);
                }
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 给任务的接收者发催办消息（type为逗号分隔的方式：0站内消息）
        /// </summary>
        public void SendMessage(List<Model.FlowTask> tasks, Model.User sender, string type, string contents)
        {
            var message = new Model.Message
            {
                Id = GuidExtensions.NewGuid(),
                Contents = contents,
                ReceiverIdString = string.Join(",", tasks.Select(p => "u_" + p.ReceiveId.ToString()).Distinct()),
                SenderId = sender?.Id,
                SenderName = sender?.Name,
                SendType = type,
                SendTime = DateExtensions.Now
            };
            new Message().VueSend(message);
        }

        /// <summary>
        /// 步骤的后续步骤（满足连线条件的），及每步的默认处理人（RunDefaultMembers）
        /// </summary>
        public (string selectSteps, string message, List<Step> steps) GetNextSteps(Model.FlowRun flowRun, Guid stepId, Guid groupId, Guid taskId, string instanceId, Guid userId, bool freeSend = false, bool isAddWrite = false, object other = null, IStringLocalizer localizer = null)
        {
            var steps = new List<Step>();
            var lines = flowRun.Lines.FindAll(p => p.From == stepId);
            var tasks = groupId.IsEmptyGuid() ? new List<Model.FlowTask>() : GetListByGroupId(groupId);
            // A free send offers every step of the flow except the current one. Otherwise only the
            // targets of outgoing lines whose conditions pass are offered.
            var stepIds = freeSend ? flowRun.Steps.Where(p => p.Id != stepId).Select(p => p.Id).ToList()
                : lines.Where(p => IsLinePass(flowRun, p, instanceId, userId, tasks, groupId, taskId)).Select(p => p.To).ToList();
            var handles = GetNextStepsHandle(tasks);
            foreach (var id in stepIds.Distinct())
            {
                var step = flowRun.Steps.Find(p => p.Id == id);
                if (step == null)
                {
                    continue;
                }
                // Each step is deep-copied through JSON before RunDefaultMembers is set, so the
                // flow model held by the caller is not changed.
                var runStep = Newtonsoft.Json.JsonConvert.DeserializeObject<Step>(Newtonsoft.Json.JsonConvert.SerializeObject(step));
                // A preset from an earlier task's NextStepsHandle takes precedence over the step's
                // own rule for default handlers.
                runStep.RunDefaultMembers = handles.TryGetValue(id, out var handle) ? handle : GetStepHandler(flowRun, runStep, tasks, userId);
                steps.Add(runStep);
            }
            // The message is set only when outgoing lines exist but none passed. A step with no
            // outgoing lines returns no steps and no message.
            var message = steps.Count == 0 && lines.Count > 0 ? "没有满足条件的后续步骤" : string.Empty;
            return ("{}", message, steps);
        }

        /// <summary>
        /// 步骤的默认处理人：上次选择的（LastHadler 1），否则步骤设置的默认处理人
        /// </summary>
        private string GetStepHandler(Model.FlowRun flowRun, Step step, List<Model.FlowTask> tasks, Guid userId)
        {
            // With LastHadler 1, the members this user chose the last time they sent to this step
            // of this flow are reused, taken from the newest RF_FlowReceive row. With no such row,
            // the configured default is used.
            if (step.StepBase.LastHadler == 1)
            {
                using (var dataContext = new DataContext())
                {
                    var receive = dataContext.Query<Model.FlowReceive>("SELECT * FROM RF_FlowReceive WHERE FlowId={0} AND StepId={1} AND SenderId={2} ORDER BY SendTime DESC LIMIT 1", flowRun.Id, step.Id, userId).FirstOrDefault();
                    if (receive != null)
                    {
                        return receive.Members;
                    }
                }
            }
            return Wildcard.Filter(step.StepBase.DefaultHandler ?? string.Empty);
        }

        /// <summary>
        /// 连线条件：SQL（主表中该实例满足条件）、组织架构、自定义方法，judagType 1时都要满足，否则满足一个即可；没有条件时通过
        /// </summary>
        private bool IsLinePass(Model.FlowRun flowRun, Line line, string instanceId, Guid userId, List<Model.FlowTask> tasks, Guid groupId, Guid taskId)
        {
            var results = new List<bool>();
            if (line.Sql.IsNotNullOrWhiteSpace() && flowRun.Databases.Count > 0)
            {
                var db = flowRun.Databases.First();
                // Only the first database of the flow is used. Example: with PrimaryKey Id, Table
                // Orders and line SQL "Amount>100", the query is SELECT Id FROM Orders WHERE
                // Id=@instanceid AND (Amount>100), and the condition passes when that row exists.
                var sql = "SELECT " + db.PrimaryKey + " FROM " + db.Table + " WHERE " + db.PrimaryKey + "=@instanceid AND (" + Wildcard.Filter(line.Sql) + ")";
                results.Add(new DbConnection().GetDataTable(db.Link, sql, new Dictionary<string, object> { { "@instanceid", instanceId } }).Rows.Count > 0);
            }
            if (line.Organize != null && line.Organize.Count > 0)
            {
                results.Add(IsOrganizePass(line.Organize, userId, tasks));
            }
            if (line.CustomMethod.IsNotNullOrWhiteSpace())
            {
                var eventParam = new EventParam { FlowId = flowRun.Id, GroupId = groupId, TaskId = taskId, InstanceId = instanceId, StepId = line.From, FlowRunModel = flowRun, Other = line };
                var (result, ex) = Utility.Tools.ExecuteMethod(line.CustomMethod.Trim(), new object[] { eventParam });
                // A custom method passes only when it runs without an exception and returns
                // something whose text is "1" or, ignoring case, "true".
                results.Add(ex == null && result != null && ("1".Equals(result.ToString()) || "true".EqualsIgnoreCase(result.ToString())));
            }
            // A line with no conditions passes. JudagType "1" needs every result to be true; any
            // other value needs one. Example: SQL true and organization false pass with "0" but
            // fail with "1".
            return results.Count == 0 || ("1".Equals(line.JudagType) ? results.TrueForAll(p => p) : results.Exists(p => p));
        }

        /// <summary>
        /// 组织架构条件：发送者(usertype 0)或发起者(1) 属于(in1 0)/不属于 所选成员，条件之间按tjand组合（括号不计）
        /// </summary>
        private bool IsOrganizePass(JArray conditions, Guid userId, List<Model.FlowTask> tasks)
        {
            var user = new User();
            bool? pass = null;
            foreach (JObject condition in conditions)
            {
                // A usertype of "1" checks the flow starter, taken as the sender of the
                // lowest-Sort task in the group, or the current user when the group has no tasks.
                // Any other value checks the current user.
                var checkUserId = "1".Equals(condition.Value<string>("usertype")) ? tasks.OrderBy(p => p.Sort).FirstOrDefault()?.SenderId ?? userId : userId;
                var isIn = user.IsIn(checkUserId.ToString(), condition.Value<string>("selectorganize") ?? string.Empty);
                var result = "1".Equals(condition.Value<string>("in1")) ? !isIn : isIn;
                // Conditions are folded left to right. The first sets the result, and each later
                // one is OR-ed in when its own tjand is "or", otherwise AND-ed. Example: results
                // true, false, true with tjand x, "and", "or" give (true AND false) OR true =
                // true; the first condition's tjand is never read.
                pass = pass == null ? result : "or".EqualsIgnoreCase(condition.Value<string>("tjand")) ? pass.Value || result : pass.Value && result;
            }
            // An empty condition array passes.
            return pass ?? true;
        }

        /// <summary>
        /// 动态步骤：主表中该实例DynamicField字段值（成员字符串）的每个成员一个步骤，beforestepid为该步骤；
        /// flowtype、runedit为步骤的流转类型和运行时选择。未启用、没有字段或没有值时步骤为空
        /// </summary>
        public JObject GetDynamicStepFromFieldValue(Model.FlowRun flowRun, Step step, string instanceId)
        {
            var result = new JObject { { "flowtype", -1 }, { "runedit", -1 }, { "steps", new JArray() } };
            // When the feature is off, the step has no DynamicField, the flow has no database or
            // there is no instance id, the result keeps flowtype and runedit at -1 and has no
            // steps.
            if (!Config.EnableDynamicStep || step.DynamicField.IsNullOrWhiteSpace() || flowRun.Databases.Count == 0 || instanceId.IsNullOrWhiteSpace())
            {
                return result;
            }
            var db = flowRun.Databases.First();
            // Only the first column of the first matching row is read. No row means no members.
            var table = new DbConnection().GetDataTable(db.Link, "SELECT " + step.DynamicField + " FROM " + db.Table + " WHERE " + db.PrimaryKey + "=@instanceid", new Dictionary<string, object> { { "@instanceid", instanceId } });
            var members = table.Rows.Count == 0 ? string.Empty : table.Rows[0][0].ToString();
            var organize = new Organize();
            var steps = new JArray();
            // Example: a field value "m1, ,m2" gives two steps. Empty entries are dropped and the
            // rest are trimmed. Each step gets a new random id, the step name with the resolved
            // member names in parentheses, and this step as beforestepid.
            foreach (var member in members.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries))
            {
                steps.Add(new JObject { { "id", GuidExtensions.NewGuid().ToString() }, { "name", step.Name + "(" + organize.GetNames(member) + ")" }, { "members", member }, { "beforestepid", step.Id.ToString() }, { "setTime", step.SendSetWorkTime }, { "time", "" }, { "dynamic", 0 }, { "parallelorserial", "0" } });
            }
            result["flowtype"] = step.StepBase.FlowType;
            result["runedit"] = step.StepBase.RunSelect;
            result["steps"] = steps;
            return result;
        }

        /// <summary>
        /// 可退回的步骤：当前任务的上一任务所在步骤，处理人为上一任务的接收者
        /// </summary>
        public (string selectMembers, string message, List<Step> steps) GetBackSteps(Guid flowId, Guid stepId, Guid groupId, Guid taskId, string instanceId, Guid userId)
        {
            var flowRun = new Flow().GetFlowRunModel(flowId, groupId);
            var task = Get(taskId);
            if (flowRun == null || task == null)
            {
                return ("0", "未找到当前任务", new List<Step>());
            }
            // The candidates are the previous task itself. When the current task has no previous
            // task, they are instead its siblings at PrevStepId that share the empty PrevId.
            // Example: task C with PrevId P yields only P's step, with P's receiver.
            var prevTasks = GetListByGroupId(task.GroupId).FindAll(p => p.Id == task.PrevId || (p.PrevId == task.PrevId && p.StepId == task.PrevStepId && p.Id != task.Id && task.PrevId.IsEmptyGuid()));
            var steps = new List<Step>();
            // Tasks on the current step are skipped. Grouping by step merges several previous
            // receivers into one back step, with their ids joined by commas as "u_" members.
            foreach (var group in prevTasks.Where(p => p.StepId != task.StepId).GroupBy(p => p.StepId))
            {
                var step = flowRun.Steps.Find(p => p.Id == group.Key);
                if (step != null)
                {
                    var runStep = Newtonsoft.Json.JsonConvert.DeserializeObject<Step>(Newtonsoft.Json.JsonConvert.SerializeObject(step));
                    runStep.RunDefaultMembers = string.Join(",", group.Select(p => "u_" + p.ReceiveId.ToString()).Distinct());
                    steps.Add(runStep);
                }
            }
            return ("0", steps.Count == 0 ? "当前步骤没有可退回的步骤" : string.Empty, steps);
        }

        /// <summary>
        /// 加签可选择的人员范围（步骤的选择范围，空为全部）
        /// </summary>
        public string GetStepAddWriteMembersRange(Guid flowId, Guid stepId, Guid taskId, string instanceId)
        {
            // A null flow or a missing step gives the empty string, which the summary treats as no
            // limit on the range.
            return new Flow().GetFlowRunModel(flowId)?.Steps.Find(p => p.Id == stepId)?.StepBase.SelectRange ?? string.Empty;
        }

        /// <summary>
        /// 处理流程：保存、发送、自由发送、退回、完成、转交、加签、抄送完成、终止。同一实例组的处理依次进行
        /// </summary>
        public ExecuteResult Execute(Model.FlowRunModel.Execute executeModel, Model.FlowRun flowRun, IStringLocalizer localizer)
        {
            // One lock object per group id stays for the process lifetime in the static
            // dictionary. Requests for the same group run one after another here, and different
            // groups run in parallel. For a new start the GroupId can still be empty, so such
            // starts share the Guid.Empty lock.
            var groupLock = groupLocks.GetOrAdd(executeModel.GroupId, p => new FlowTaskLock { GroupId = p.ToString() });
            ExecuteResult result;
            lock (groupLock)
            {
                result = ExecuteInGroup(executeModel, flowRun, localizer);
            }
            // SubFlowExecuted runs after the lock is released. It can enter Execute again through
            // AutoSubmit for a parent group's task.
            return SubFlowExecuted(result, flowRun);
        }

        private ExecuteResult ExecuteInGroup(Model.FlowRunModel.Execute executeModel, Model.FlowRun flowRun, IStringLocalizer localizer)
        {
            var result = new ExecuteResult();
            var step = flowRun.Steps.Find(p => p.Id == executeModel.StepId);
            if (step == null)
            {
                result.Messages = localizer["NotFoundFlowStep"].Value;
                return result;
            }
            // An empty TaskId means a new start, and only flows with Status 1 may be started.
            var isNew = executeModel.TaskId.IsEmptyGuid();
            if (isNew && flowRun.Status != 1)
            {
                result.Messages = localizer["CannotStart"].Value + flowRun.Name + localizer["CannotStartFlow"].Value;
                return result;
            }
            var tasks = executeModel.GroupId.IsEmptyGuid() ? new List<Model.FlowTask>() : GetListByGroupId(executeModel.GroupId);
            // For a new start, NewFirstTask also fills executeModel.GroupId and TaskId. Otherwise
            // the task object is taken from the group list, so later edits and CloseOthers act on
            // the same instances. It is loaded directly only when the list lacks it.
            var currentTask = isNew ? NewFirstTask(executeModel, flowRun, step) : tasks.Find(p => p.Id == executeModel.TaskId) ?? Get(executeModel.TaskId);
            if (currentTask == null)
            {
                result.Messages = localizer["NotFoundCurrentTask"].Value;
                return result;
            }
            if (currentTask.Status == 2)
            {
                result.Messages = localizer["TaskHasBeenHandled"].Value;
                return result;
            }
            // IsAutoSubmit bypasses the check that the sender is the task's receiver.
            if (currentTask.ReceiveId != executeModel.Sender.Id && !executeModel.IsAutoSubmit)
            {
                result.Messages = localizer["YourCannotHandleTask"].Value;
                return result;
            }
            currentTask.Comments = executeModel.Comment;
            currentTask.IsSign = executeModel.IsSign;
            currentTask.Attachment = executeModel.Attachment;
            // A blank InstanceId or Title in the request keeps the stored value. A title that is
            // still blank falls back to the flow name.
            currentTask.InstanceId = executeModel.InstanceId.IsNullOrWhiteSpace() ? currentTask.InstanceId : executeModel.InstanceId;
            currentTask.Title = executeModel.Title.IsNullOrWhiteSpace() ? currentTask.Title : executeModel.Title;
            if (currentTask.Title.IsNullOrWhiteSpace())
            {
                currentTask.Title = flowRun.Name;
            }
            var eventParam = new EventParam { FlowId = flowRun.Id, GroupId = currentTask.GroupId, TaskId = currentTask.Id, StepId = step.Id, InstanceId = currentTask.InstanceId, TaskTitle = currentTask.Title, FlowRunModel = flowRun, Other = step };
            var updateTasks = new List<Model.FlowTask>();
            var addTasks = new List<Model.FlowTask>();
            var sqls = new List<(string sql, object[] parameters, int when)>();
            string message;
            // Each branch changes only in-memory tasks and the three lists. Nothing from them is
            // written until the single Update near the end, so an early return stores none of
            // these changes.
            switch (executeModel.ExecuteType)
            {
                case Model.FlowRunModel.Execute.Type.Save:
                    SetStatus(currentTask, 1, 1, false);
                    message = localizer["SaveSuccessfully"].Value;
                    break;
                case Model.FlowRunModel.Execute.Type.Submit:
                case Model.FlowRunModel.Execute.Type.FreeSubmit:
                    // Non-empty text from the before-send event stops the send and becomes the
                    // message. A "[sql]" event instead queues a statement that runs before the
                    // task changes.
                    var before = RunEvent(step.StepEvent?.SubmitBefore, eventParam, sqls, 0);
                    if (before.IsNotNullOrWhiteSpace())
                    {
                        result.Messages = before;
                        return result;
                    }
                    message = Submit(executeModel, flowRun, currentTask, tasks, updateTasks, addTasks, localizer);
                    break;
                case Model.FlowRunModel.Execute.Type.Back:
                    var backBefore = RunEvent(step.StepEvent?.BackBefore, eventParam, sqls, 0);
                    if (backBefore.IsNotNullOrWhiteSpace())
                    {
                        result.Messages = backBefore;
                        return result;
                    }
                    message = Back(executeModel, flowRun, currentTask, tasks, updateTasks, addTasks, localizer);
                    RunEvent(step.StepEvent?.BackAfter, eventParam, sqls, 1);
                    break;
                case Model.FlowRunModel.Execute.Type.Completed:
                    // Completing first settles any pending add-write round. A null result means
                    // nothing is pending, so the task finishes and every other open task in the
                    // group is marked as handled by others (4).
                    message = AddWriteSubmit(executeModel, currentTask, tasks, updateTasks, addTasks, localizer);
                    if (message == null)
                    {
                        SetStatus(currentTask, 2, 2, true);
                        CloseOthers(tasks, currentTask, p => p.Status != 2, 4, updateTasks);
                        message = localizer["FlowCompleted"].Value;
                    }
                    break;
                case Model.FlowRunModel.Execute.Type.TaskEnd:
                    // Ending the task closes every other open task in the group with type 12,
                    // including copy-for and opinion tasks.
                    SetStatus(currentTask, 2, 11, true);
                    CloseOthers(tasks, currentTask, p => p.Status != 2, 12, updateTasks);
                    message = localizer["TaskEndSuccessfully"].Value;
                    break;
                case Model.FlowRunModel.Execute.Type.CopyForCompleted:
                    SetStatus(currentTask, 2, 8, true);
                    message = localizer["HandleSuccess"].Value;
                    break;
                case Model.FlowRunModel.Execute.Type.Redirect:
                    message = Redirect(executeModel, currentTask, addTasks, localizer);
                    break;
                case Model.FlowRunModel.Execute.Type.AddWrite:
                    message = AddWrite(executeModel, currentTask, addTasks, localizer);
                    break;
                default:
                    message = localizer["NotFoundExecType"].Value;
                    break;
            }
            if (message == null)
            {
                return result;
            }
            // Success means the current task reached Status 2, or the action was a save, or an
            // add-write that created tasks. Example: a send that stops with NoReceiver leaves
            // Status 1, so its text is returned as an error and nothing is saved.
            result.IsSuccess = currentTask.Status == 2 || executeModel.ExecuteType == Model.FlowRunModel.Execute.Type.Save || (executeModel.ExecuteType == Model.FlowRunModel.Execute.Type.AddWrite && addTasks.Count > 0);
            if (!result.IsSuccess)
            {
                result.Messages = message;
                return result;
            }
            // The current task is always written, and only once, even when no branch queued it.
            if (!updateTasks.Contains(currentTask))
            {
                updateTasks.Add(currentTask);
            }
            // A new start's task does not exist in the table yet, so it is inserted at the head of
            // the added tasks and dropped from the updates.
            var newTasks = isNew ? addTasks.Prepend(currentTask).ToList() : addTasks;
            Update(null, isNew ? updateTasks.Where(p => p != currentTask).ToList() : updateTasks, newTasks, sqls);
            result.Messages = message;
            result.CurrentTask = currentTask;
            // NextTasks includes the current task while it stays open (a save, or add-write type
            // 3), so callers see every task still waiting.
            result.NextTasks = currentTask.Status == 2 ? addTasks : addTasks.Prepend(currentTask).ToList();
            return result;
        }

        /// <summary>
        /// 新发起流程的第一个任务（发送者和接收者都是当前人员）
        /// </summary>
        private static Model.FlowTask NewFirstTask(Model.FlowRunModel.Execute executeModel, Model.FlowRun flowRun, Step step)
        {
            // An existing GroupId is kept. The new ids are written back into executeModel, where
            // the caller reads them later.
            if (executeModel.GroupId.IsEmptyGuid())
            {
                executeModel.GroupId = GuidExtensions.NewGuid();
            }
            executeModel.TaskId = GuidExtensions.NewGuid();
            var now = DateExtensions.Now;
            // The starter is both sender and receiver, and the task starts already opened (Status
            // 1) with no PrevId. IsDelete and the start-list queries rely on that empty PrevId.
            return new Model.FlowTask
            {
                Id = executeModel.TaskId,
                FlowId = flowRun.Id,
                FlowName = flowRun.Name,
                StepId = step.Id,
                StepName = step.Name,
                GroupId = executeModel.GroupId,
                InstanceId = executeModel.InstanceId,
                Title = executeModel.Title,
                SenderId = executeModel.Sender.Id,
                SenderName = executeModel.Sender.Name,
                ReceiveId = executeModel.Sender.Id,
                ReceiveName = executeModel.Sender.Name,
                ReceiveTime = now,
                OpenTime = now,
                Status = 1,
                ExecuteType = 1
            };
        }

        private static void SetStatus(Model.FlowTask task, int status, int executeType, bool isCompleted)
        {
            task.Status = status;
            task.ExecuteType = executeType;
            // CompletedTime1 is stamped only when isCompleted is true. Otherwise it keeps its old
            // value, so a save leaves it unchanged.
            task.CompletedTime1 = isCompleted ? DateExtensions.Now : task.CompletedTime1;
        }

        /// <summary>
        /// 组内其它满足条件的未完成任务置为完成，处理类型为executeType
        /// </summary>
        private static void CloseOthers(List<Model.FlowTask> tasks, Model.FlowTask currentTask, Func<Model.FlowTask, bool> where, int executeType, List<Model.FlowTask> updateTasks)
        {
            // The current task and tasks already at Status 2 are skipped whatever the predicate
            // says. Each closed task is added to updateTasks.
            foreach (var task in tasks.Where(p => p.Id != currentTask.Id && p.Status != 2 && where(p)))
            {
                SetStatus(task, 2, executeType, true);
                updateTasks.Add(task);
            }
        }

        /// <summary>
        /// 发送：给每个后续步骤的接收人添加任务，同一步骤的其他处理人置为他人已处理。没有后续步骤时流程完成
        /// </summary>
        private string Submit(Model.FlowRunModel.Execute executeModel, Model.FlowRun flowRun, Model.FlowTask currentTask, List<Model.FlowTask> tasks, List<Model.FlowTask> updateTasks, List<Model.FlowTask> addTasks, IStringLocalizer localizer)
        {
            // Pending add-write rounds are settled first. Non-null text means this submit only
            // finished the current task within the round, or returned it to the adder.
            var addWriteMessage = AddWriteSubmit(executeModel, currentTask, tasks, updateTasks, addTasks, localizer);
            if (addWriteMessage != null)
            {
                return addWriteMessage;
            }
            // When outgoing lines exist or the send is free, at least one step must be chosen.
            // With no lines and no choices, the loop adds nothing and the flow completes.
            var hasNextLines = executeModel.ExecuteType == Model.FlowRunModel.Execute.Type.FreeSubmit || flowRun.Lines.Exists(p => p.From == currentTask.StepId);
            if (hasNextLines && executeModel.Steps.Count == 0)
            {
                return localizer["NoReceiver"].Value;
            }
            foreach (var (nextStepId, name, beforeStepId, parallelOrSerial, receiveUsers, completedTime) in executeModel.Steps)
            {
                // A chosen step without receivers stops before the current task changes. Any tasks
                // already added are dropped, because success is not reached.
                if (receiveUsers.Count == 0)
                {
                    return name + localizer["NoReceiver"].Value;
                }
                var step = flowRun.Steps.Find(p => p.Id == nextStepId);
                foreach (var user in receiveUsers)
                {
                    // The step name from the flow model wins over the submitted name whenever the
                    // step exists.
                    addTasks.Add(NextTask(executeModel, flowRun, currentTask, nextStepId, step?.Name ?? name, user, completedTime, beforeStepId));
                }
            }
            SetStatus(currentTask, 2, 2, true);
            // Parallel receivers of the same step and the same previous task are closed as handled
            // by others (4), leaving copy-for and opinion tasks open. Example: three people got
            // this step from one send, and the first to submit closes the other two.
            CloseOthers(tasks, currentTask, p => p.StepId == currentTask.StepId && p.PrevId == currentTask.PrevId && p.TaskType != 5 && p.TaskType != 11, 4, updateTasks);
            // No added tasks means there is no next step, so the flow counts as complete.
            // Otherwise the message lists each "step(receiver)", joined by "、".
            return addTasks.Count == 0 ? localizer["FlowCompleted"].Value : localizer["SendTo"].Value + string.Join("、", addTasks.Select(p => p.StepName + "(" + p.ReceiveName + ")"));
        }

        /// <summary>
        /// 退回：给所选步骤的处理人添加任务，同一步骤的其他处理人置为他人已退回
        /// </summary>
        private string Back(Model.FlowRunModel.Execute executeModel, Model.FlowRun flowRun, Model.FlowTask currentTask, List<Model.FlowTask> tasks, List<Model.FlowTask> updateTasks, List<Model.FlowTask> addTasks, IStringLocalizer localizer)
        {
            var steps = executeModel.Steps;
            // With no chosen steps, the default targets from GetBackSteps are used, and their
            // receivers are resolved from the RunDefaultMembers text. A message from GetBackSteps
            // ends the back.
            if (steps.Count == 0)
            {
                var (_, message, backSteps) = GetBackSteps(flowRun.Id, currentTask.StepId, currentTask.GroupId, currentTask.Id, currentTask.InstanceId, executeModel.Sender.Id);
                if (message.IsNotNullOrWhiteSpace())
                {
                    return message;
                }
                var organize = new Organize();
                steps = backSteps.Select(p => (p.Id, p.Name, (Guid?)null, (int?)null, organize.GetAllUsers(p.RunDefaultMembers), (DateTime?)null)).ToList();
            }
            foreach (var (nextStepId, name, _, _, receiveUsers, completedTime) in steps)
            {
                foreach (var user in receiveUsers)
                {
                    addTasks.Add(NextTask(executeModel, flowRun, currentTask, nextStepId, flowRun.Steps.Find(p => p.Id == nextStepId)?.Name ?? name, user, completedTime, null));
                }
            }
            if (addTasks.Count == 0)
            {
                return localizer["NoReceiver"].Value;
            }
            SetStatus(currentTask, 2, 3, true);
            // Siblings on the same step are closed with type 5 (returned by others) instead of 4.
            CloseOthers(tasks, currentTask, p => p.StepId == currentTask.StepId && p.PrevId == currentTask.PrevId && p.TaskType != 5 && p.TaskType != 11, 5, updateTasks);
            return localizer["BackTo"].Value + string.Join("、", addTasks.Select(p => p.StepName + "(" + p.ReceiveName + ")"));
        }

        /// <summary>
        /// 转交：当前步骤给所选人员添加任务
        /// </summary>
        private string Redirect(Model.FlowRunModel.Execute executeModel, Model.FlowTask currentTask, List<Model.FlowTask> addTasks, IStringLocalizer localizer)
        {
            // The current receiver is dropped from the list, so redirecting only to oneself counts
            // as having no receiver. SameStepTask gives the new tasks this task's PrevId, Sort and
            // TaskType, and the current task closes as redirected (6).
            var users = executeModel.Steps.SelectMany(p => p.receiveUsers).Where(p => p.Id != currentTask.ReceiveId).ToList();
            if (users.Count == 0)
            {
                return localizer["NoReceiver"].Value;
            }
            addTasks.AddRange(users.Select(user => SameStepTask(executeModel, currentTask, user)));
            SetStatus(currentTask, 2, 6, true);
            return localizer["RedirectSuccessfully"].Value;
        }

        /// <summary>
        /// 加签：参数addwrite的member为加签人员，在当前步骤添加加签任务（TaskType 6，OtherType为加签类型addtype*10+审批方式writetype）；
        /// 按顺序审批（writetype 3）时只有第一个加签人的任务可处理，其余的Status为-1。前加签、后加签时当前任务置为已加签，并签时当前任务仍由当前处理人处理
        /// </summary>
        private string AddWrite(Model.FlowRunModel.Execute executeModel, Model.FlowTask currentTask, List<Model.FlowTask> addTasks, IStringLocalizer localizer)
        {
            // addwrite is read from ParamsJSON. When it is missing, there are no users, so
            // NoReceiver is returned before addWrite is dereferenced.
            var addWrite = executeModel.ParamsJSON.ToJObject()?.Value<JObject>("addwrite");
            var users = new Organize().GetAllUsers(addWrite?.Value<string>("member") ?? string.Empty);
            if (users.Count == 0)
            {
                return localizer["NoReceiver"].Value;
            }
            // A missing or unreadable addtype or writetype falls back to 1.
            var addType = addWrite.Value<string>("addtype").ToInt(1);
            var writeType = addWrite.Value<string>("writetype").ToInt(1);
            foreach (var user in users)
            {
                var task = NextTask(executeModel, null, currentTask, currentTask.StepId, currentTask.StepName, user, currentTask.CompletedTime, currentTask.BeforeStepId);
                task.TaskType = 6;
                // OtherType packs both values. Example: addtype 2 with writetype 3 becomes 23,
                // which AddWriteSubmit splits again with /10 and %10.
                task.OtherType = addType * 10 + writeType;
                // Sort grows per user, so the user order becomes the processing order. With
                // NextTask's Sort+1 as base, the first three users get base+0, base+1 and base+2.
                task.Sort += addTasks.Count;
                // In sequential mode (3), only the first user's task starts at 0. The others wait
                // at -1 until AddWriteSubmit activates them in Sort order.
                task.Status = writeType == 3 && addTasks.Count > 0 ? -1 : 0;
                addTasks.Add(task);
            }
            // Add type 3 keeps the current task open, so its receiver also takes part in the
            // round. Any other add type closes it as add-write (13).
            if (addType != 3)
            {
                SetStatus(currentTask, 2, 13, true);
            }
            return localizer["AddWriteSuccessfully"].Value;
        }

        /// <summary>
        /// 加签任务或有未完成并签任务的任务提交：审批方式1所有加签人都提交、2一个加签人提交（其他人置为他人已处理）、3按顺序（下一个加签人收到任务）都提交后本轮完成，
        /// 并签时加签人自己的任务也在本轮中。本轮未完成时只完成当前任务；前加签完成时任务回到加签人；后加签、并签完成时返回null，由发送到后续步骤（完成时结束流程）
        /// </summary>
        private string AddWriteSubmit(Model.FlowRunModel.Execute executeModel, Model.FlowTask currentTask, List<Model.FlowTask> tasks, List<Model.FlowTask> updateTasks, List<Model.FlowTask> addTasks, IStringLocalizer localizer)
        {
            // For an add-write task (6), the adder is the task that created it, found through
            // PrevId. For an ordinary task, the task itself acts as adder, which covers a receiver
            // whose own task stayed open under add type 3.
            var adder = currentTask.TaskType == 6 ? tasks.Find(p => p.Id == currentTask.PrevId) : currentTask;
            var others = tasks.FindAll(p => p.TaskType == 6 && p.PrevId == adder?.Id && p.Status != 2 && p.Id != currentTask.Id);
            // Null means nothing to settle. That happens when the adder is missing, or when an
            // ordinary task has no open add-write tasks under it.
            if (adder == null || (currentTask.TaskType != 6 && others.Count == 0))
            {
                return null;
            }
            // The packed type comes from the add-write task being submitted, or else from the
            // first open add-write task under the current task.
            var type = currentTask.TaskType == 6 ? currentTask.OtherType : others[0].OtherType;
            // An adder that is still open (add type 3) joins the round as one more task to wait
            // for.
            if (adder != currentTask && adder.Status != 2)
            {
                others.Add(adder);
            }
            // Write type 2 needs only one submit, so the rest of the round is closed as handled by
            // others (4).
            if (type % 10 == 2)
            {
                CloseOthers(others, currentTask, p => true, 4, updateTasks);
            }
            // In sequential mode, the waiting (-1) task with the lowest Sort is activated and gets
            // a fresh ReceiveTime. Only the submit of an add-write task moves the sequence
            // forward.
            var next = others.Where(p => p.Status == -1).OrderBy(p => p.Sort).FirstOrDefault();
            if (next != null && currentTask.TaskType == 6)
            {
                next.Status = 0;
                next.ReceiveTime = DateExtensions.Now;
                updateTasks.Add(next);
            }
            var waiting = others.Exists(p => p.Status != 2);
            // When the round is finished and the add type is not 1, null tells the caller to
            // continue with the normal send or completion.
            if (!waiting && type / 10 != 1)
            {
                return null;
            }
            SetStatus(currentTask, 2, 2, true);
            if (waiting)
            {
                return localizer["AddWriteWait"].Value;
            }
            // Add type 1: once everyone has submitted, a new task at the adder's step goes back to
            // the adder's receiver. Example: type 11 with two signers; the second submit finds no
            // one waiting and returns the task to the adder.
            var back = SameStepTask(executeModel, adder, new Model.User { Id = adder.ReceiveId, Name = adder.ReceiveName });
            // Sort is set past the current task, so the returned task comes after the round in
            // Sort order.
            back.Sort = currentTask.Sort + 1;
            addTasks.Add(back);
            return localizer["SendTo"].Value + back.StepName + "(" + back.ReceiveName + ")";
        }

        /// <summary>
        /// 与任务同一步骤、同一上一任务的新任务（转交、指派）
        /// </summary>
        private static Model.FlowTask SameStepTask(Model.FlowRunModel.Execute executeModel, Model.FlowTask task, Model.User user)
        {
            var newTask = NextTask(executeModel, null, task, task.StepId, task.StepName, user, task.CompletedTime, task.BeforeStepId);
            // The new task sits beside the original, with the same PrevId, PrevStepId, Sort and
            // TaskType. CloseOthers, which matches by StepId and PrevId, therefore treats them as
            // siblings.
            newTask.PrevId = task.PrevId;
            newTask.PrevStepId = task.PrevStepId;
            newTask.Sort = task.Sort;
            newTask.TaskType = task.TaskType;
            return newTask;
        }

        /// <summary>
        /// 新任务；接收人有生效中的委托（全部流程或该流程）时改为受托人，EntrustUserId记原接收人
        /// </summary>
        private static Model.FlowTask NextTask(Model.FlowRunModel.Execute executeModel, Model.FlowRun flowRun, Model.FlowTask currentTask, Guid stepId, string stepName, Model.User user, DateTime? completedTime, Guid? beforeStepId)
        {
            // When the receiver has an active delegation, the task goes to the delegate and
            // EntrustUserId keeps the original receiver. IsEntrustWithdraw and GetEntrustTask read
            // that field.
            var entrustUser = GetEntrustUser(user.Id, currentTask.FlowId);
            var task = NewTask(executeModel, flowRun, currentTask, stepId, stepName, entrustUser ?? user, completedTime, beforeStepId);
            if (entrustUser != null)
            {
                task.EntrustUserId = user.Id;
                task.Note = user.Name + "委托";
            }
            return task;
        }

        private static Model.User GetEntrustUser(Guid userId, Guid flowId)
        {
            using (var dataContext = new DataContext())
            {
                var now = DateExtensions.Now;
                // Only delegations active now are considered, covering all flows (FlowId NULL) or
                // this flow. When several match, the newest WriteTime wins.
                var entrust = dataContext.Query<Model.FlowEntrust>("SELECT * FROM RF_FlowEntrust WHERE UserId={0} AND (FlowId IS NULL OR FlowId={1}) AND StartTime<={2} AND EndTime>={2} ORDER BY WriteTime DESC LIMIT 1", userId, flowId, now).FirstOrDefault();
                // ToUserId is resolved to users, and the first one other than the delegator is
                // taken. When there is none, null keeps the task with the original receiver.
                return entrust == null ? null : new Organize().GetAllUsers(entrust.ToUserId).FirstOrDefault(p => p.Id != userId);
            }
        }

        private static Model.FlowTask NewTask(Model.FlowRunModel.Execute executeModel, Model.FlowRun flowRun, Model.FlowTask currentTask, Guid stepId, string stepName, Model.User user, DateTime? completedTime, Guid? beforeStepId)
        {
            // The new task points back to currentTask through PrevId and PrevStepId, inherits its
            // group, instance and title, starts unopened (Status 0), and sorts one deeper than
            // currentTask.
            return new Model.FlowTask
            {
                Id = GuidExtensions.NewGuid(),
                PrevId = currentTask.Id,
                PrevStepId = currentTask.StepId,
                FlowId = currentTask.FlowId,
                FlowName = flowRun?.Name ?? currentTask.FlowName,
                StepId = stepId,
                StepName = stepName,
                GroupId = currentTask.GroupId,
                InstanceId = currentTask.InstanceId,
                Title = currentTask.Title,
                SenderId = executeModel.Sender.Id,
                SenderName = executeModel.Sender.Name,
                ReceiveId = user.Id,
                ReceiveName = user.Name,
                ReceiveTime = DateExtensions.Now,
                CompletedTime = completedTime,
                BeforeStepId = beforeStepId,
                Status = 0,
                ExecuteType = 0,
                Sort = currentTask.Sort + 1
            };
        }

        /// <summary>
        /// 执行步骤事件：[sql]开头的加入sqls在事务中执行（参数TaskId、InstanceId、GroupId），否则按方法名执行，返回方法的文本结果
        /// </summary>
        private static string RunEvent(string eventText, EventParam eventParam, List<(string sql, object[] parameters, int when)> sqls, int when)
        {
            if (eventText.IsNullOrWhiteSpace())
            {
                return string.Empty;
            }
            // Example: "[sql]UPDATE ..." loses its five-character prefix, passes through
            // Wildcard.Filter, and is queued with TaskId, InstanceId and GroupId as its three
            // parameters. It runs inside the later Update call, before or after the task changes
            // according to when.
            if (eventText.Trim().StartsWith("[sql]", StringComparison.OrdinalIgnoreCase))
            {
                sqls.Add((Wildcard.Filter(eventText.Trim().Substring(5), null, eventParam), new object[] { eventParam.TaskId, eventParam.InstanceId, eventParam.GroupId }, when));
                return string.Empty;
            }
            var (result, ex) = Utility.Tools.ExecuteMethod(eventText.Trim(), new object[] { eventParam });
            // An exception is logged and its message returned. The before-event checks in
            // ExecuteInGroup treat any returned text as a reason to stop.
            if (ex != null)
            {
                Log.Add(ex, eventText);
                return ex.Message;
            }
            return result?.ToString() ?? string.Empty;
        }

        /// <summary>
        /// 自动提交任务（发送到后续步骤的默认处理人；executeType为completed时完成，back时退回到上一步的处理人）
        /// </summary>
        public ExecuteResult AutoSubmit(Guid taskId, string executeType = "submit", string comment = "")
        {
            var task = Get(taskId);
            var result = new ExecuteResult();
            // A missing task and a missing flow model give the same message.
            var flowRun = task == null ? null : new Flow().GetFlowRunModel(task.FlowId, task.GroupId);
            if (flowRun == null)
            {
                result.Messages = "未找到任务";
                return result;
            }
            var organize = new Organize();
            var sender = new User().Get(task.ReceiveId);
            // Next steps and their default members are computed as the task's receiver would see
            // them.
            var (_, _, steps) = GetNextSteps(flowRun, task.StepId, task.GroupId, task.Id, task.InstanceId, task.ReceiveId);
            // For "back", the step list is emptied so that Back falls through to GetBackSteps. Any
            // text other than "completed" or "back" means a normal submit. IsAutoSubmit lets
            // Execute skip the receiver check.
            var executeModel = new Model.FlowRunModel.Execute
            {
                ExecuteType = "completed".Equals(executeType) ? Model.FlowRunModel.Execute.Type.Completed : "back".Equals(executeType) ? Model.FlowRunModel.Execute.Type.Back : Model.FlowRunModel.Execute.Type.Submit,
                IsAutoSubmit = true,
                Comment = comment,
                FlowId = task.FlowId,
                GroupId = task.GroupId,
                TaskId = task.Id,
                StepId = task.StepId,
                InstanceId = task.InstanceId,
                Title = task.Title,
                Sender = sender ?? new Model.User { Id = task.ReceiveId, Name = task.ReceiveName },
                Steps = steps.Where(p => !"back".Equals(executeType)).Select(p => (p.Id, p.Name, (Guid?)null, (int?)null, organize.GetAllUsers(p.RunDefaultMembers), (DateTime?)null)).ToList()
            };
            // AutoSubmit receives no localizer, so one for the FlowRunController resources is
            // created here.
            return Execute(executeModel, flowRun, new WebApi.LorbeRiaCommon.LangStringLocalizer("FlowRunController"));
        }

        /// <summary>
        /// 按JSON处理流程：{type, flowid, stepid, taskid, groupid, instanceid, title, comment, senderid, steps:[{id, member, completedtime}]}
        /// </summary>
        public ExecuteResult ExecuteFromJSON(string json, IStringLocalizer localizer)
        {
            var jObject = json.ToJObject();
            var result = new ExecuteResult();
            // Input that is not JSON, an unknown flow, an unknown sender, or a type that names no
            // Execute.Type (case is ignored) all end in ExecPramEmpty.
            var flowRun = jObject == null ? null : new Flow().GetFlowRunModel(jObject.Value<string>("flowid").ToGuid());
            var sender = flowRun == null ? null : new User().Get(jObject.Value<string>("senderid").ToGuid());
            if (sender == null || !Enum.TryParse<Model.FlowRunModel.Execute.Type>(jObject.Value<string>("type"), true, out var type))
            {
                result.Messages = localizer["ExecPramEmpty"].Value;
                return result;
            }
            var organize = new Organize();
            // A stepid that is not a Guid falls back to the flow's first step, and a completedtime
            // that does not parse becomes null. ParamsJSON keeps the whole input, so an addwrite
            // object in it reaches AddWrite.
            var executeModel = new Model.FlowRunModel.Execute
            {
                ExecuteType = type,
                Comment = jObject.Value<string>("comment") ?? string.Empty,
                FlowId = flowRun.Id,
                GroupId = jObject.Value<string>("groupid").ToGuid(),
                TaskId = jObject.Value<string>("taskid").ToGuid(),
                StepId = jObject.Value<string>("stepid").IsGuid(out var stepId) ? stepId : flowRun.FirstStepId,
                InstanceId = jObject.Value<string>("instanceid"),
                Title = jObject.Value<string>("title"),
                Sender = sender,
                ParamsJSON = json,
                Steps = (jObject.Value<JArray>("steps") ?? new JArray()).Select(p => (p.Value<string>("id").ToGuid(), flowRun.Steps.Find(s => s.Id == p.Value<string>("id").ToGuid())?.Name,
                    (Guid?)null, (int?)null, organize.GetAllUsers(p.Value<string>("member")), p.Value<string>("completedtime").IsDateTime(out var time) ? (DateTime?)time : null)).ToList()
            };
            return Execute(executeModel, flowRun, localizer);
        }

        /// <summary>
        /// 抄送：给人员添加当前步骤的抄送任务（TaskType 5），成功返回1
        /// </summary>
        public string CopyFor(Model.FlowTask currentTask, List<Model.User> users, IStringLocalizer localizer)
        {
            return AddTasksFrom(currentTask, users, 5, 0, null, localizer);
        }

        /// <summary>
        /// 征求意见：给人员添加征求意见任务（TaskType 11，OtherType为可见范围，Note为说明），成功返回1
        /// </summary>
        public string SolicitOpinion(Model.FlowTask currentTask, List<Model.User> users, int visibility, string note, IStringLocalizer localizer)
        {
            return AddTasksFrom(currentTask, users, 11, visibility, note, localizer);
        }

        private string AddTasksFrom(Model.FlowTask currentTask, List<Model.User> users, int taskType, int otherType, string note, IStringLocalizer localizer)
        {
            if (currentTask == null)
            {
                return localizer["NotFoundCurrentTask"].Value;
            }
            if (users.Count == 0)
            {
                return localizer["NoReceiver"].Value;
            }
            // The current receiver becomes the sender of the new tasks. NextTask reads only Sender
            // from this Execute.
            var sender = new Model.FlowRunModel.Execute { Sender = new Model.User { Id = currentTask.ReceiveId, Name = currentTask.ReceiveName } };
            var tasks = users.Select(user =>
            {
                // The new tasks have no completed time and keep the current BeforeStepId. NextTask
                // still reroutes them to delegates.
                var task = NextTask(sender, null, currentTask, currentTask.StepId, currentTask.StepName, user, null, currentTask.BeforeStepId);
                task.TaskType = taskType;
                task.OtherType = otherType;
                task.Note = note;
                return task;
            }).ToList();
            // The tasks are inserted in one call and the current task is left unchanged. "1" is
            // the success marker; any other return is an error message.
            Update(null, null, tasks, null);
            return "1";
        }

        /// <summary>
        /// 删除任务（实例组的任务）
        /// </summary>
        public int DeleteByGroupId(Model.FlowTask[] tasks)
        {
            // Removes exactly the given task objects in one Update call; no group id is read.
            return Update(tasks.ToList(), null, null, null);
        }

        /// <summary>
        /// 实例列表（每个实例组最新的一个非抄送、非征求意见任务），flowIdsIn为已连接的流程ID列表，receiveId为接收人ID
        /// </summary>
        public DataTable GetInstanceList(int size, int number, string flowIdsIn, string title, string receiveId, string date1, string date2, string order, out int total)
        {
            // flowIdsIn is inserted into the SQL text as given, and when it is blank, IN('')
            // matches only an empty FlowId. For each group, the subquery picks the task with the
            // highest Sort, then the lowest Status, then the newest ReceiveTime.
            var sql = new StringBuilder("SELECT T.Id,T.FlowId,T.StepId,T.GroupId,T.Title,T.FlowName,T.StepName,T.ReceiveName,T.ReceiveTime,T.ExecuteType FROM RF_FlowTask T WHERE T.TaskType NOT IN(5,11)"
                + " AND T.FlowId IN(" + (flowIdsIn.IsNullOrWhiteSpace() ? "''" : flowIdsIn) + ")"
                + " AND T.Id=(SELECT S.Id FROM RF_FlowTask S WHERE S.GroupId=T.GroupId AND S.TaskType NOT IN(5,11) ORDER BY S.Sort DESC,S.Status,S.ReceiveTime DESC LIMIT 1)");
            // An empty flowId makes AppendFilter add no flow condition, because the IN list above
            // already limits the flows.
            AppendFilter(sql, "T.", "ReceiveTime", string.Empty, title, date1, date2, out var d1, out var d2);
            if (receiveId.IsGuid())
            {
                // receiveId fills {0} and keeps instances where that user received any task in the
                // group.
                sql.Append(" AND EXISTS(SELECT 1 FROM RF_FlowTask R WHERE R.GroupId=T.GroupId AND R.ReceiveId={0})");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out total, sql.ToString(), size, number, order, receiveId, string.Empty, title, d1, d2.AddDays(1));
            }
        }

        /// <summary>
        /// 指派：任务改由所选人员处理（原任务置为已指派），成功返回1
        /// </summary>
        public string Designate(Model.FlowTask task, List<Model.User> users, IStringLocalizer localizer)
        {
            if (task == null)
            {
                return localizer["NotFoundCurrentTask"].Value;
            }
            if (users.Count == 0)
            {
                return localizer["NoSelectDesignateUser"].Value;
            }
            // The designated task's own sender stays the sender of the new tasks.
            var sender = new Model.FlowRunModel.Execute { Sender = new Model.User { Id = task.SenderId, Name = task.SenderName } };
            var addTasks = users.Select(user => SameStepTask(sender, task, user)).ToList();
            // The designated task closes as designated (9), and SameStepTask puts the new tasks in
            // its place.
            SetStatus(task, 2, 9, true);
            Update(null, new List<Model.FlowTask> { task }, addTasks, null);
            return "1";
        }

        /// <summary>
        /// 跳转：实例组的未完成任务置为已跳转，给所选步骤的人员添加任务，成功返回1
        /// </summary>
        public string GoTo(Model.FlowTask task, Dictionary<Guid, List<Model.User>> steps, IStringLocalizer localizer)
        {
            var flowRun = task == null ? null : new Flow().GetFlowRunModel(task.FlowId, task.GroupId);
            if (flowRun == null)
            {
                return localizer["NotFoundCurrentTask"].Value;
            }
            if (steps.Count == 0 || steps.Values.All(p => p.Count == 0))
            {
                return localizer["NoReceiver"].Value;
            }
            var sender = new Model.FlowRunModel.Execute { Sender = new Model.User { Id = task.ReceiveId, Name = task.ReceiveName } };
            // Each user of each chosen step gets a task that points back at this task. The step
            // name comes from the flow model and is empty when the step is unknown.
            var addTasks = steps.SelectMany(step => step.Value.Select(user => NextTask(sender, flowRun, task, step.Key, GetStepName(flowRun, step.Key), user, null, null))).ToList();
            // Every open task of the group except copy-for and opinion tasks closes as jumped
            // (10), including the given task if it is still open.
            var updateTasks = GetListByGroupId(task.GroupId).FindAll(p => p.Status != 2 && p.TaskType != 5 && p.TaskType != 11);
            updateTasks.ForEach(p => SetStatus(p, 2, 10, true));
            Update(null, updateTasks, addTasks, null);
            return "1";
        }

        /// <summary>
        /// 征求我意见的任务（TaskType 11），isReturn 0未回复 1已回复
        /// </summary>
        public DataTable GetSolicitOpinionTask(int size, int number, Guid userId, string flowId, string title, string date1, string date2, string isReturn, string order, out int total)
        {
            // isReturn "0" keeps unanswered tasks (Status below 2, which also includes waiting
            // -1), and "1" keeps answered ones. Any other value keeps both.
            var where = "ReceiveId={0} AND TaskType=11" + ("0".Equals(isReturn) ? " AND Status<2" : "1".Equals(isReturn) ? " AND Status=2" : string.Empty);
            return GetUserTasks(where, "ReceiveTime", size, number, userId, flowId, title, date1, date2, order, out total);
        }

        /// <summary>
        /// 处理后：新任务的步骤（当前步骤以外的，加签、转交不再启动）设有子流程时启动子流程；实例组的任务已全部完成时，启动它的主流程任务继续（自动提交）
        /// </summary>
        private ExecuteResult SubFlowExecuted(ExecuteResult result, Model.FlowRun flowRun)
        {
            // Only successful runs that produced a current task go on.
            if (!result.IsSuccess || result.CurrentTask == null)
            {
                return result;
            }
            // New tasks on the current step, such as add-write, redirect or the still-open current
            // task, are skipped. Sub-flows start only when a send reaches a different step.
            foreach (var task in (result.NextTasks ?? new List<Model.FlowTask>()).Where(p => p.StepId != result.CurrentTask.StepId))
            {
                var subFlow = flowRun.Steps.Find(p => p.Id == task.StepId)?.StepSubFlow;
                if (subFlow != null && subFlow.SubFlowId.IsNotEmptyGuid())
                {
                    StartSubFlow(task, subFlow, flowRun);
                }
            }
            // The parent is resumed only when nothing but copy-for and opinion tasks is still open
            // in this group.
            if (GetListByGroupId(result.CurrentTask.GroupId).Exists(p => p.Status != 2 && p.TaskType != 5 && p.TaskType != 11))
            {
                return result;
            }
            // Parent tasks are found by SubFlowGroupId. Each one still open runs its
            // completed-after event and is then sent on by AutoSubmit, which enters Execute again
            // and can cascade up several levels.
            foreach (var mainTask in GetListBySubFlowGroupId(result.CurrentTask.GroupId).Where(p => p.Status != 2))
            {
                var mainFlowRun = new Flow().GetFlowRunModel(mainTask.FlowId);
                var sqls = new List<(string sql, object[] parameters, int when)>();
                RunEvent(mainFlowRun?.Steps.Find(p => p.Id == mainTask.StepId)?.StepSubFlow.SubFlowCompletedAfter, SubFlowEventParam(mainTask, mainFlowRun), sqls, 1);
                // The event's SQL is written in its own call, before the parent task is submitted.
                Update(null, null, null, sqls);
                AutoSubmit(mainTask.Id);
            }
            return result;
        }

        /// <summary>
        /// 启动子流程：任务的接收人收到子流程第一步的任务（实例ID和标题取激活前事件返回的{instanceId, title}），任务的SubFlowGroupId记子流程实例组
        /// </summary>
        private void StartSubFlow(Model.FlowTask task, StepSubFlow subFlow, Model.FlowRun flowRun)
        {
            var subFlowRun = new Flow().GetFlowRunModel(subFlow.SubFlowId);
            // When the sub-flow model or its first step is missing, nothing starts.
            var firstStep = subFlowRun?.Steps.Find(p => p.Id == subFlowRun.FirstStepId);
            if (firstStep == null)
            {
                return;
            }
            var sqls = new List<(string sql, object[] parameters, int when)>();
            // The text from the before-activation event is read as JSON. When it gives no object,
            // the instance id is empty and the parent task's title is kept.
            var active = RunEvent(subFlow.SubFlowActiveBefore, SubFlowEventParam(task, flowRun), sqls, 0).ToJObject();
            var execute = new Model.FlowRunModel.Execute
            {
                Sender = new Model.User { Id = task.SenderId, Name = task.SenderName },
                InstanceId = active?.Value<string>("instanceId") ?? string.Empty,
                Title = active?.Value<string>("title") ?? task.Title
            };
            // NewFirstTask creates a new group and task id, because execute has none. The task is
            // then given to the parent task's receiver and reset to unopened with Status 0.
            var subTask = NewFirstTask(execute, subFlowRun, firstStep);
            subTask.ReceiveId = task.ReceiveId;
            subTask.ReceiveName = task.ReceiveName;
            subTask.OpenTime = null;
            SetStatus(subTask, 0, 0, false);
            // The parent task records the sub-flow's group, and GetListBySubFlowGroupId finds it
            // through that value when the sub-flow ends.
            task.SubFlowGroupId = subTask.GroupId.ToString();
            Update(null, new List<Model.FlowTask> { task }, new List<Model.FlowTask> { subTask }, sqls);
        }

        private static EventParam SubFlowEventParam(Model.FlowTask task, Model.FlowRun flowRun)
        {
            return new EventParam { FlowId = task.FlowId, GroupId = task.GroupId, TaskId = task.Id, StepId = task.StepId, InstanceId = task.InstanceId, TaskTitle = task.Title, FlowRunModel = flowRun, Other = flowRun?.Steps.Find(p => p.Id == task.StepId) };
        }
    }
}
