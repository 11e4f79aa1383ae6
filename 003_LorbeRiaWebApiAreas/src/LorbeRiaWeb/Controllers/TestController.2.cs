/*
 * Test actions that exercise other parts of the system: reshaping a DataRow field, counting a
 * user's unread mails with SQL, and updating rows through the mapper's DataContext.
 */
using Microsoft.AspNetCore.Cors;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;
using LorbeRia.Business;
using LorbeRia.Model;
using LorbeRia.Utility;

namespace LorbeRia.WebApi.Areas.LorbeRiaWeb.Controllers
{
    [Area("LorbeRiaWeb")]
    public class TestController : Controller
    {


        public IActionResult Index()
        {
            return View();
        }

        public string TestProgramCustomOut(DataRow dr)
        {

            // Replaces each "undefined," in field f11 with the word for "unknown".
            return dr["f11"].ToString().Replace("undefined,", "未知");
        }


        public string TestHomeMethod(User userModel)
        {
            // Counts the user's RF_MailInBox rows with IsRead=0.
            var sql = "select COUNT(*) from RF_MailInBox where UserId='" + userModel.Id.ToString() + "' and IsRead=0";

            return new DbConnection().GetFieldValue(sql);
        }


        public IActionResult TestAddIdentity()
        {
            List<Test1> test1s = new List<Test1>();

            // Builds fifteen Test1 objects with Id 1 to 15.
            for (int i = 1; i < 16; i++)
            {
                Test1 test1 = new Test1();
                test1.Title = "test";
                test1.F1 = "111";
                test1.F2 = "222";
                test1.F3 = "333";
                test1.F4 = "xxxxxx";
                test1.Id = i;
                test1s.Add(test1);
            }
            using (var dbc = new LorbeRia.Mapper.DataContext())
            {
                var sql = dbc.UpdateRange(test1s);
                var id = dbc.GetIdentity("");
                // The queued updates are written only when SaveChanges runs.
                dbc.SaveChanges();
                return new ContentResult() { Content = id.ToString() };
            }
        }
    }
}
