using Microsoft.AspNetCore.Mvc;
using LorbeRia.Utility;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 数据库连接页面（连线条件的SQL测试）
    /// </summary>
    [Area("LorbeRiaCore")]
    public class DbConnectionController : Controller
    {
        /// <summary>
        /// 在连接上试执行SQL，能执行返回1，否则返回错误信息
        /// </summary>
        [HttpPost]
        [ApiValidate]
        public string TestSql()
        {
            return new Business.DbConnection().TestSql(Request.Forms("connid").ToGuid(), Request.Forms("sql"));
        }
    }
}
