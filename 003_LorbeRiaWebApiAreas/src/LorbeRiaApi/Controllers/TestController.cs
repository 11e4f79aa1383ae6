/*
 * Hosts sample endpoints under LorbeRiaApi/Test, plus plain public methods that take a
 * FlowRunModel.EventParam and return strings; most of these write a workflow log entry and return
 * a fixed value. The HTTP actions read values through Request.Forms and Request.Querys. They
 * answer with JSON strings, either built by LorbeRiaCommon.Tools.GetReturnJsonString or serialized
 * straight from a JArray or JObject. Most data goes through the Business classes, but the RF_Test
 * table is read and written with placeholder SQL. Each of those writes uses a short-lived
 * DataContext and calls SaveChanges. The class declares no fields, so each call works only on its
 * own locals.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Mapper;
using LorbeRia.Model;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// 测试控制器;
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class TestController : ControllerBase
    {
        #region 生成测试用户

        /// <summary>
        /// 批量生成测试用户;
        /// </summary>
        /// <returns></returns>
        [HttpGet(nameof(Index))]
        public string Index()
        {
            // Each GUID in this list is an organization that receives its own batch of 1000 users.
            List<Guid> orgids = new List<Guid> { new Guid("7AA58DA8-5883-4CB3-8BBF-F68BB3A62545") };
            // r counts organizations starting at 1 and sets the number suffix; with the single
            // organization here r stays 1, so no equals i.
            int r = 1;
            Business.User bll = new Business.User();
            foreach (Guid org in orgids)
            {
                // Runs i from 1 to 1000, which gives 1000 users per organization.
                for (int i = 1; i < 1001; i++)
                {
                    // Example: on the second organization r is 2, so i = 7 gives no = 14 and the
                    // name 测试_14.
                    var no = r * i;
                    // The id is created before the objects so the same value serves as the user
                    // Id, as the argument to GetInitPassword and as the link's UserId.
                    Guid newid = Guid.NewGuid();
                    Model.User user = new Model.User
                    {
                        Id = newid,
                        Name = "测试_" + no.ToString(),
                        Account = "road" + LorbeRia.Utility.Tools.GetRandomString(8) + no,
                        Password = bll.GetInitPassword(newid),
                        Sex = 0,
                        Status = 0,
                    };
                    // Links the new user to the organization as its main organization; Sort runs
                    // from 6 to 1005 because of the +5 offset.
                    Model.OrganizeUser ou = new Model.OrganizeUser
                    {
                        Id = Guid.NewGuid(),
                        OrganizeId = org,
                        UserId = newid,
                        IsMain = 1,
                        Sort = i + 5
                    };
                    // Each user is saved together with its organization link, one Add call per
                    // iteration, so 1000 calls per organization.
                    bll.Add(user, ou);
                }
                r++;
            }
            // The literal "success" is returned only after every loop iteration has finished.
            return "success";
        }

        #endregion

        #region Api接口

        [HttpPost(nameof(Test))]
        public string Test()
        {
            // Returns a fixed success payload carrying "1", with no input read.
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, "1");
        }

        /// <summary>
        /// 自定义表单AJAX验证;
        /// </summary>
        /// <returns></returns>
        [HttpPost(nameof(TestFormAjaxValid))]
        public string TestFormAjaxValid()
        {
            string value = Request.Forms("value");

            string id = Request.Querys("id");

            // Echoes the posted value back inside a success payload, so the form check sees its
            // own input returned.
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, value);
        }

        /// <summary>
        /// 取应用库项目
        /// </summary>
        /// <returns></returns>
        [HttpPost(nameof(GetList))]
        [ApiValidate]
        public string GetList()
        {
            string searchTitle = Request.Forms("title"); //搜索的标题;
            string searchType = Request.Forms("type"); //搜索的类别;
            string searchAddress = Request.Forms("address"); //搜索的地址;

            // ToInt is given int.MinValue as its argument, for both the page number here and the
            // page size below.
            int currentPage = Request.Forms("number").ToInt(int.MinValue); //当前第几页;
            int pageSize = Request.Forms("size").ToInt(int.MinValue); //每页多少行;
            string sort = Request.Forms("order"); //排序字；

            // An empty or whitespace order value falls back to sorting by Title ascending.
            if (sort.IsNullOrWhiteSpace())
            {
                sort = "Title asc";
            }
            //如果传来的是类别Id,则搜索类别及子类目录的url;
            Business.Dictionary dictionarybll = new Business.Dictionary();
            // Only a GUID type filter is used: it is expanded to that dictionary entry and all its
            // descendants, joined by JoinSqlIn into a single string.
            if (Guid.TryParse(searchType, out Guid dictionaryid))
            {
                List<Guid> ids = dictionarybll.GetAllChildsId(dictionaryid, true);
                searchType = ids.JoinSqlIn(true);
            }
            else
            {
                // Any type value that is not a GUID, including an empty one, is replaced with an
                // empty string before the search.
                searchType = string.Empty;
            }

            Business.AppLibrary abll = new Business.AppLibrary();
            string language = LorbeRia.Utility.Tools.GetCurrentLanguage(HttpContext);
            // The title column name depends on the request language and is used below to read each
            // row's localized title.
            string titleField = abll.GetLanguageTitleField(language);
            // total comes back through the out parameter alongside the page's rows and is sent as
            // the "total" field.
            DataTable dt = abll.GetPagerList(out int total, pageSize, currentPage, searchTitle, searchAddress, searchType, sort);

            JArray jarr = new JArray();
            // The URL template holds a {<UserId>} placeholder, and the current user's id from the
            // request is passed with it. Item1 becomes the top-level buttons array, and the names
            // in Item2 are copied into every row.
            var buttonsTuple = new Business.Menu().GetUseApplibraryButtons("/test/index?userid={<UserId>}", Current.GetUserId(Request));

            foreach (DataRow row in dt.Rows)
            {
                string title = row[titleField].ToString();
                JArray buttons = new JArray();
                // The same Item2 name list is rebuilt for each row, so every row carries identical
                // button names.
                foreach (var item in buttonsTuple.Item2)
                {
                    buttons.Add(item.Name);
                }
                // The Title falls back to the Title column when the localized column is empty;
                // Type is replaced with the dictionary title for that GUID in the current
                // language.
                JObject item1 = new JObject
                {
                    { "Id", row["Id"].ToString()},
                    { "Title", title.IsNullOrEmpty() ? row["Title"].ToString() : title },
                    { "Address", row["Address"].ToString() },
                    { "Type", dictionarybll.GetTitle(row["Type"].ToString().ToGuid(),language) },
                    {
                        "Opation",
                        new JObject
                        {
                            {"buttons",buttons}
                        }
                    }
                };
                jarr.Add(item1);
            }

            JObject obj = new JObject
            {
                { "total", total },
            };
            // The response shape is { total, rows, buttons }.
            obj.Add("rows", jarr);
            obj.Add("buttons", buttonsTuple.Item1.ToJArray());

            // This call passes 0 rather than true as its first argument, unlike the other actions.
            return LorbeRiaCommon.Tools.GetReturnJsonString(0, "", null, obj);
        }

        #region 测试联动下拉选项

        /// <summary>
        /// 联动select返回选项数据
        /// </summary>
        /// <returns></returns>
        [HttpGet(nameof(TestGetOptions))]
        public string TestGetOptions()
        {
            //父级下拉的值;
            var parentValue = Request.Querys("parentvalue");
            //当前下拉的默认值;
            string value = Request.Querys("value");

            // parentValue and value are read but not used, so the same five options come back for
            // any parent.
            JArray array = new JArray();

            // Produces values "0" to "4" with titles 选项0 to 选项4.
            for (int i = 0; i < 5; i++)
            {
                array.Add(new JObject
                {
                    {"value",i.ToString()},
                    {"title","选项"+i.ToString() }
                });
            }
            // Formatting.None serializes the array on one line with no indentation.
            return array.ToString(Formatting.None);
        }

        /// <summary>
        /// 联动select返回选项数据
        /// </summary>
        /// <returns></returns>
        [HttpGet(nameof(TestGetOptions1))]
        public string TestGetOptions1()
        {
            //父级下拉的值;
            var parentValue = Request.Querys("parentvalue");
            //当前下拉的默认值;
            string value = Request.Querys("value");

            // The parentvalue text is turned into a GUID, and the child dictionary entries of that
            // GUID become options, with each entry's Id as the value and its Title as the title.
            List<Model.Dictionary> list = new Business.Dictionary().GetChilds(parentValue.ToGuid());
            JArray array = new JArray();
            foreach (var item in list)
            {
                array.Add(new JObject { { "value", item.Id.ToString() }, { "title", item.Title } });
            }
            return array.ToString(Formatting.None);
        }


        #endregion


        #region 测试表格
        /// <summary>
        /// 测试表格取数据接口;
        /// </summary>
        /// <returns></returns>
        [HttpGet(nameof(TestGetDataTable))]
        public string TestGetDataTable()
        {
            //列;
            JObject obj = new JObject();
            JArray cols = new JArray();
            // Loops from 1 to 4, so there are four columns, col_1 to col_4.
            for (int i = 1; i < 5; i++)
            {
                cols.Add(new JObject
                {
                    { "name","col_"+i.ToString()},
                    {"title","列"+i.ToString() }
                });
            }

            JArray rows = new JArray();
            for (int row = 1; row < 5; row++)
            {
                // Each row object uses the same col_N keys as the column names; for example, row
                // 2, column 3 holds "行2 - 列3".
                JObject rowitem = new JObject();
                for (int col = 1; col < 5; col++)
                {
                    rowitem.Add("col_" + col.ToString(), "行" + row.ToString() + " - 列" + col.ToString());
                }
                rows.Add(rowitem);
            }

            // The result shape is { cols, rows }, giving a 4 by 4 grid.
            obj.Add("cols", cols);
            obj.Add("rows", rows);
            return obj.ToString(Formatting.None);
        }
        #endregion





        #region 测试表流程自定义方法与事件

        /// <summary>
        /// 测试流程自定义处理人方法
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestGetFlowHandler(FlowRunModel.EventParam eventParam)
        {
            // Logs the event parameters under the workflow log type before returning a fixed
            // handler string.
            Business.Log.Add("调用了测试流程步骤用方法返回处理人", eventParam.ToString(), Business.Log.Type.工作流);
            //“u_”前缀代表用户;
            return "u_143164FC-054E-4C3A-BF39-4CFD86019149";
        }

        /// <summary>
        /// 测试流程步骤跳过方法;
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestStepSkip(FlowRunModel.EventParam eventParam)
        {
            Business.Log.Add("调用了测试流程步骤用方法跳过", eventParam.ToString(), Business.Log.Type.工作流);
            // Always returns "1" after logging.
            return "1";
        }

        /// <summary>
        /// 测试表单默认值方法;
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestFormDefaultValue(FlowRunModel.EventParam eventParam)
        {
            Business.Log.Add("调用了测试表单默认值方法", eventParam.ToString(), Business.Log.Type.工作流);
            // Always returns the fixed default value "1213".
            return "1213";
        }

        /// <summary>
        /// 测试流程提交前事件;
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestFlowSubmitBefore(FlowRunModel.EventParam eventParam)
        {
            Business.Log.Add("进入了流程提交事件", eventParam.ToString(), Business.Log.Type.工作流);
            // Returns the fixed text "不能提交！" for every call.
            return "不能提交！";
        }

        /// <summary>
        /// 测试分支方法;
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestBranchingCondition(FlowRunModel.EventParam eventParam)
        {
            Business.Log.Add("进入了测试分支条件", eventParam.ToString(), Business.Log.Type.工作流);
            // Always returns "1" after logging the parameters.
            return "1";
        }

        /// <summary>
        /// 子流程激活时事件;
        /// 返回的JSON字符串，可以确定子流程实例ID,和子流程标题;
        /// 必须是这个格式;
        /// </summary>
        /// <returns></returns>
        public string SubFlowActive(FlowRunModel.EventParam eventParam)
        {
            Business.Log.Add("进入了子流程激活事件", eventParam.ToString(), Business.Log.Type.工作流);
            // A new id is made for the subflow instance; it is inserted into RF_Test and then
            // returned as instanceId.
            string instanceid = GuidExtensions.NewGuid().ToString();
            // Example: a task titled "报销" gives the subflow title "子流程测试-报销", which is stored in
            // f1.
            string title = "子流程测试-" + eventParam.TaskTitle;
            string sql = "insert into RF_Test(Id,f1,f16) values({0},{1},0)";
            using (DataContext dc = new DataContext())
            {
                // The {0} and {1} placeholders take the instance id and title in that order, and
                // f16 is written as 0.
                dc.Execute(sql, instanceid, title);
                dc.SaveChanges();
            }
            JObject obj = new JObject
            {
                { "instanceId",instanceid},
                { "title",title }
            };
            // ToString without arguments gives indented JSON, unlike the single-line output of the
            // table and option actions.
            return obj.ToString();
        }

        /// <summary>
        /// 子流程完成后事件;
        /// </summary>
        /// <returns></returns>
        public string SubFlowCompleted(FlowRunModel.EventParam eventParam)
        {
            Business.Log.Add("进入了子流程完成后事件", eventParam.ToString(), Business.Log.Type.工作流);
            // Returns an empty string after logging.
            return "";
        }

        /// <summary>
        /// 测试人员不存在时跳过;
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestNotMemberSkip(FlowRunModel.EventParam eventParam)
        {
            // The step comes from eventParam.Other through an as cast; if Other is not a Step,
            // step is null and reading step.Id throws.
            FlowRunModel.Step step = eventParam.Other as FlowRunModel.Step;
            //得到此步骤的默认参与者
            string defaultMembers = new Business.FlowTask().GetStepDefaultMembers(eventParam.FlowId, step.Id, eventParam.TaskId, eventParam.InstanceId);
            // The result is "0" when the step already has default members and "1" when there are
            // none.
            if (!defaultMembers.IsNullOrWhiteSpace())
            {
                return "0";
            }
            else
            {
                return "1";
            }
        }

        #endregion


        /// <summary>
        /// 带表单的流程，设计按钮隐藏事件;
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public bool TestProgramDesignButtonHide(object obj)
        {
            // The direct cast throws InvalidCastException when obj is not a DataRow.
            var row = (DataRow)obj;
            // The result is true when the f1 text contains the substring "433".
            return row["f1"].ToString().Contains("433");
        }

        /// <summary>
        /// 保存自定义表单;
        /// </summary>
        /// <returns></returns>
        [HttpPost(nameof(TestSaveCustomForm))]
        public string TestSaveCustomForm()
        {
            // The form fields use the names RF_TEST-F1 to RF_TEST-F4, and the instance id comes
            // from form_instanceid.
            string f1 = Request.Forms("RF_TEST-F1");
            string f2 = Request.Forms("RF_TEST-F2");
            string f3 = Request.Forms("RF_TEST-F3");
            string f4 = Request.Forms("RF_TEST-F4");
            string instanceId = Request.Forms("form_instanceid");
            //新增实例;
            if (!Guid.TryParse(instanceId, out Guid dataid))
            {
                // A missing, empty or non-GUID instance id takes this branch: a new GUID is made
                // and the row is inserted.
                string sql = "insert into RF_Test(Id,f1,f2,f3,f4) values({0},{1},{2},{3},{4})";
                using (DataContext dc = new DataContext())
                {
                    instanceId = Guid.NewGuid().ToString();
                    dc.Execute(sql, instanceId, f1, f2, f3, f4);
                    dc.SaveChanges();
                }
            }
            else//更新实例；
            {
                // A valid GUID updates that row; an update that matches no row still returns the
                // success message.
                string sql = "update RF_Test set f1={0},f2={1},f3={2},f4={3} where Id={4}";
                using (DataContext dc = new DataContext())
                {
                    dc.Execute(sql, f1, f2, f3, f4, dataid);
                    dc.SaveChanges();
                }
            }
            // The id returned is either the newly generated id or the one that was posted, so the
            // caller can save again as an update.
            return LorbeRiaCommon.Tools.GetReturnJsonString(true, "", null, new JObject { { "msg", "保存成功！" }, { "id", instanceId } });
        }

        /// <summary>
        /// 取自定义表单数据;
        /// </summary>
        /// <returns></returns>
        [HttpGet(nameof(TestGetCustomForm))]
        public string TestGetCustomForm()
        {
            string id = Request.Querys("id");
            using (DataContext dc = new DataContext())
            {
                // The id is passed as a placeholder argument, and only the first matching row is
                // read.
                DataTable dt = dc.GetDataTable("select * from RF_Test where Id={0}", id);
                if (dt.Rows.Count > 0)
                {
                    JObject obj = new JObject
                    {
                        { "Id", dt.Rows[0]["Id"].ToString()},
                        { "f1", dt.Rows[0]["f1"].ToString() },
                        { "f2", dt.Rows[0]["f2"].ToString() },
                        { "f3", dt.Rows[0]["f3"].ToString() },
                        { "f4", dt.Rows[0]["f4"].ToString() }
                    };
                    return LorbeRiaCommon.Tools.GetReturnJsonString(true, "", null, obj);
                }
                else
                {
                    // When no row is found, a false result with an empty object is returned.
                    return LorbeRiaCommon.Tools.GetReturnJsonString(false, "", null, new JObject());
                }
            }
        }

        #endregion
    }//Class_end
}
