/*
 * Serves test endpoints under LorbeRiaApi/Test for a form and flow front end. Some return made-up
 * option lists and a table as JSON, and others read and write the RF_Test table through
 * DataContext. Six methods have no HTTP attribute and take a FlowRunModel.EventParam. Each writes
 * a log entry and returns a string used as a flow event result, such as a handler, a skip flag, a
 * submit message, a branch value or a subflow instance. TestSaveCustomForm returns the row id
 * under "id", and TestGetCustomForm expects that value as its id query value to read the same row
 * back.
 */
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Mapper;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers
{
    /// <summary>
    /// The [controller] token takes the class name without its Controller suffix, so every action
    /// route here starts with LorbeRiaApi/Test.
    /// </summary>
    [Route("LorbeRiaApi/[controller]")]
    [ApiController]
    public class TestController : ControllerBase
    {
        /// <summary>
        /// 测试表单异步请求
        /// </summary>
        /// <returns></returns>
        [HttpPost("TestFormAjaxValid")]
        public string TestFormAjaxValid()
        {
            var value = Request.Forms("value");
            var id = Request.Querys("id");
            // Reports success and echoes the posted value back as the message.
            return Tools.GetReturnJsonString(true, value);
        }

        /// <summary>
        /// 测试获取选项
        /// </summary>
        /// <returns></returns>
        [HttpGet("TestGetOptions")]
        public string TestGetOptions()
        {
            var parentvalue = Request.Querys("parentvalue");
            var value = Request.Querys("value");
            var array = new JArray();
            // Builds five options, with values "0" to "4" and titles 选项0 to 选项4.
            for (var i = 0; i < 5; i++)
            {
                array.Add(new JObject()
                {
                    { "value",i.ToString() },
                    { "title","选项" + i.ToString() }
                });
            }
            // Formatting.None writes the array as compact single-line JSON.
            return array.ToString(Formatting.None);
        }

        /// <summary>
        /// 测试获取选项（从后端数据库中获取）
        /// </summary>
        /// <returns></returns>
        [HttpGet("TestGetOptions1")]
        public string TestGetOptions1()
        {
            var parentvalue = Request.Querys("parentvalue");
            var value = Request.Querys("value");
            // Options are the children of the dictionary entry whose id is the parentvalue query
            // string converted with ToGuid. Each child's Id and Title become value and title.
            var dicData = new Business.Dictionary().GetChilds(parentvalue.ToGuid());
            var array = new JArray();
            foreach (var dicModel in dicData)
            {
                array.Add(new JObject()
                {
                    { "value",dicModel.Id.ToString() },
                    { "title", dicModel.Title }
                });
            }
            return array.ToString(Formatting.None);
        }

        /// <summary>
        /// 测试获取表格数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("TestGetDataTable")]
        public string TestGetDataTable()
        {
            var json = new JObject();
            var cols = new JArray();
            // Both outer loops run i from 1 to 4, giving four columns col_1 to col_4 and four
            // rows. Each row uses the column names as keys, so the cell at row 2 under col_3 reads
            // "行2 - 列3".
            for (var i = 1; i < 5; i++)
            {
                cols.Add(new JObject() { { "name", "col_" + i.ToString() }, { "title", "列" + i.ToString() } });
            }
            var rows = new JArray();
            for (int i = 1; i < 5; i++)
            {
                var row = new JObject();
                for (var j = 1; j < 5; j++)
                {
                    row.Add("col_" + j.ToString(),"行" + i.ToString() + " - 列" + j.ToString());
                }

                rows.Add(row);
            }
            json.Add("cols", cols);
            json.Add("rows", rows);
            return json.ToString(Formatting.None);
        }

        /// <summary>
        /// 获取流程步骤处理人用测试方法
        /// </summary>
        /// <returns></returns>
        public string TestGetFlowHandler(FlowRunModel.EventParam eventParam)
        {
            // Logs the event parameters under Log.Type.系统异常, and the empty strings fill the
            // remaining log arguments.
            Log.Add("调用了测试流程步骤用方法返回处理人",eventParam.ToString(), Log.Type.系统异常, "", "", "", "", "", "", "", "");
            // Returns the same handler string on every call, whatever the event parameters hold.
            return "u_143164FC-054E-4C3A-BF39-4CFD86019149";
        }

        /// <summary>
        /// 测试步骤跳过用方法
        /// </summary>
        /// <returns></returns>
        public string TestStepSkip(FlowRunModel.EventParam eventParam)
        {
            Log.Add("调用了测试流程步骤用方法跳过", eventParam.ToString(), Log.Type.系统异常, "", "", "", "", "", "", "", "");
            return "1";//跳过
        }

        /// <summary>
        /// 流程提交前事件测试事件（作演示用）
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestFlowSubmitBefore(FlowRunModel.EventParam eventParam)
        {
            Log.Add("进入了流程提交事件", eventParam.ToString(), Log.Type.系统异常, "", "", "", "", "", "", "", "");
            return "不能提交！";//返回非空字符串将会阻止提交并提示该字符串内容，返回空字符串将不会阻止。
        }

        /// <summary>
        /// 测试分支流程条件（作演示用）
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string TestBranchingCondition(FlowRunModel.EventParam eventParam)
        {
            Log.Add("进入了测试分支条件", eventParam.ToString(), Log.Type.系统异常, "", "", "", "", "", "", "", "");
            // Always returns "1" as the branch condition result.
            return "1";
        }

        /// <summary>
        /// 子流程开始后方法
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string SubFlowActive(FlowRunModel.EventParam eventParam)
        {
            Log.Add("进入了子流程激活事件", eventParam.ToString(), Log.Type.系统异常, "", "", "", "", "", "", "", "");
            // The id is made before the insert, so the stored row and the returned instanceId
            // carry the same value.
            var id = GuidExtensions.NewGuid().ToString();
            var title = "子流程测试-" + eventParam.TaskTitle;
            // Execute fills {0} and {1} from its arguments in order, and f16 is written as the
            // literal 0.
            var sql = "insert into RF_Test(Id,f1,f16) values({0},{1},0)";
            using(var dc = new DataContext())
            {
                dc.Execute(sql, id, title);
                // SaveChanges runs after Execute inside the using block, before the context is
                // disposed.
                dc.SaveChanges();
            }
            var json = new JObject() { {"instanceId",id }, {"title",title } };
            // ToString without Formatting.None writes indented JSON, unlike the other methods
            // here.
            return json.ToString();
        }

        /// <summary>
        /// 子流程完成后方法
        /// </summary>
        /// <param name="eventParam"></param>
        /// <returns></returns>
        public string SubFlowCompleted(FlowRunModel.EventParam eventParam)
        {
            Log.Add("进入了子流程完成后事件", eventParam.ToString(), Log.Type.系统异常, "", "", "", "", "", "", "", "");
            // Returns an empty string after logging.
            return "";
        }

        /// <summary>
        /// 保存表单数据
        /// </summary>
        /// <returns></returns>
        [HttpPost("TestSaveCustomForm")]
        public string TestSaveCustomForm()
        {
            var f1 = Request.Forms("RF_TEST-F1");
            var f2 = Request.Forms("RF_TEST-F2");
            var f3 = Request.Forms("RF_TEST-F3");
            var f4 = Request.Forms("RF_TEST-F4");
            var instanceId = Request.Forms("form_instanceid");
            // When form_instanceid parses as a Guid, the parsed value lands in id and the update
            // branch uses it.
            if (!instanceId.IsGuid(out var id))//没有实例ID的是新建表单
            {
                var sql = "insert into RF_Test(Id,f1,f2,f3,f4) values({0},{1},{2},{3},{4})";
                using (var dc = new DataContext())
                {
                    // instanceId is overwritten before the insert, so the id in the response
                    // matches the inserted row.
                    instanceId = Guid.NewGuid().ToString();
                    dc.Execute(sql, instanceId, f1, f2, f3, f4);
                    dc.SaveChanges();
                }
            }
            else
            {
                var sql = "update RF_Test set f1={0},f2={1},f3={2},f4={3} where Id={4}";
                using (var dc = new DataContext())
                {
                    // The argument order must follow the placeholders: f1 to f4 fill {0} to {3},
                    // and id fills {4} in the where clause.
                    dc.Execute(sql, f1, f2, f3, f4, id);
                    dc.SaveChanges();
                }
            }
            // On update, the returned id is the form_instanceid string exactly as posted.
            return Tools.GetReturnJsonString(true,"",null,new JObject() { { "msg", "保存成功！" },{ "id",instanceId } });
        }

        /// <summary>
        /// 获取表单数据
        /// </summary>
        /// <returns></returns>
        [HttpGet("TestGetCustomForm")]
        public string TestGetCustomForm()
        {
            var id = Request.Querys("id");
            // The using declaration disposes the context when the method exits, on either return
            // path.
            using var dc = new DataContext();
            var dataTable = dc.GetDataTable("select * from RF_Test where Id={0}", id);
            // Only the first matching row is read. DBNull cells become empty strings through
            // ToString.
            if (dataTable.Rows.Count > 0)
            {
                var json = new JObject()
                {
                    { "Id", dataTable.Rows[0]["Id"].ToString() },
                    { "f1", dataTable.Rows[0]["f1"].ToString() },
                    { "f2", dataTable.Rows[0]["f2"].ToString() },
                    { "f3", dataTable.Rows[0]["f3"].ToString() },
                    { "f4", dataTable.Rows[0]["f4"].ToString() },
                };
                return Tools.GetReturnJsonString(true, "",null,json);
            }
            // When no row matches, the call reports failure with an empty object.
            return Tools.GetReturnJsonString(false, "", null, new JObject());
        }
    }
}
