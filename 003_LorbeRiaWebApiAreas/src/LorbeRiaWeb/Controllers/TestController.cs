/*
 * Example handlers whose parameters are shaped for callers elsewhere. One formats a column value
 * from a DataRow. Another counts unread RF_MailInBox rows for a user. A third reads an
 * event-parameter dictionary, logs it and returns "1". TestAddIdentity writes 15 Test1 rows
 * through DataContext and returns its GetIdentity value as text.
 */
using Microsoft.AspNetCore.Mvc;
using LorbeRia.Business;
using LorbeRia.Mapper;
using LorbeRia.Model;
using LorbeRia.Utility;
using System;
using System.Collections.Generic;
using System.Data;
using DbConnection = LorbeRia.Business.DbConnection;
using Log = LorbeRia.Business.Log;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    [Area("LorbeRiaWeb")]
    public class TestController : Controller
    {
        public IActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 程序设计列表中状态列的自定义输出，将值为undefined,的文字改为未知
        /// </summary>
        /// <param name="dr"></param>
        /// <returns></returns>
        public string TestProgramCustomOut(DataRow dr)
        {
            // Only the column "f11" is read, so "undefined,1" becomes "未知1".
            return dr["f11"].ToString().Replace("undefined,", "未知");
        }

        /// <summary>
        /// 首页自定义方法，读取用户未读邮件的数目
        /// </summary>
        /// <param name="userModel"></param>
        /// <returns></returns>
        public string TestHomeMethod(Model.User userModel)
        {
            // The count comes back as text from DbConnection.GetFieldValue.
            string sql = "select COUNT(*) from RF_MailInBox where UserId='" + userModel.Id.ToString() + "' and IsRead=0";
            return new DbConnection().GetFieldValue(sql);
        }

        public IActionResult TestAddIdentity()
        {
            List<Test1> list = new List<Test1>();
            // The loop runs with i from 1 to 15, so the list holds 15 rows with Ids 1 to 15.
            for (int i = 1; i < 16; i++)
            {
                Test1 m = new Test1();
                m.Title = "test";
                m.F1 = "111";
                m.F2 = "222";
                m.F3 = "333";
                m.F4 = "xxxxxx";
                m.Id = i;
                list.Add(m);
            }
            using (var context = new DataContext())
            {
                var r = context.UpdateRange(list);
                // GetIdentity is read after UpdateRange but before SaveChanges, and its value is
                // returned as the content.
                var ident = context.GetIdentity();
                context.SaveChanges();
                return new ContentResult()
                {
                    Content = ident.ToString()
                };
            }
        }

        public string TestProgramEdit(Dictionary<string, object> eventParams)
        {
            Guid id = Guid.Empty;
            string instanceId = string.Empty;
            int editModel = 0;
            if (eventParams != null)
            {
                // Missing keys fall back to Guid.Empty, an empty string and 0. Present values are
                // unboxed directly, so ProgramId must hold a Guid and EditModel an int, or an
                // InvalidCastException is thrown.
                id = eventParams.ContainsKey("ProgramId") ? (Guid)eventParams["ProgramId"] : Guid.Empty;
                instanceId = eventParams.ContainsKey("InstanceId") ? eventParams["InstanceId"].ToString() : string.Empty;
                editModel = eventParams.ContainsKey("EditModel") ? (int)eventParams["EditModel"] : 0;
            }
            Log.Add("执行了程序设计保存后事件", "程序ID：" + id.ToString() + " 实例ID：" + instanceId + " 编辑方式：" + editModel.ToString(), Log.Type.Program);
            return "1";
        }
    }
}
