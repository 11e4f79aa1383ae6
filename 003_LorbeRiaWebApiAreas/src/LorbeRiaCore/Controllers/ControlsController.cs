using Microsoft.AspNetCore.Mvc;
using LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

namespace LorbeRia.WebApi.Areas.LorbeRiaCore.Controllers
{
    /// <summary>
    /// 控件页面
    /// </summary>
    [Area("LorbeRiaCore")]
    public class ControlsController : Controller
    {
        /// <summary>
        /// 显示文件：下载链接和显示文件的框架
        /// </summary>
        [ApiValidate]
        public IActionResult ShowFile1()
        {
            ViewData["query"] = Request.QueryString.Value;
            return View();
        }

        /// <summary>
        /// 显示文件（转到文件显示地址，参数原样带上）
        /// </summary>
        [ApiValidate]
        public IActionResult ShowFile()
        {
            return Redirect("/LorbeRiaWeb/Files/Show" + Request.QueryString.Value);
        }
    }
}
