/*
 * Serves the sign-in flow. Index sends visitors with an empty user id to the login page, Login
 * renders the form, VCode issues a captcha image, and CheckLogin checks a posted account. The
 * captcha text and a per-IP failure counter live in LorbeRia.Cache.IO for 30 minutes. Once a
 * client has failed at least once, both Login and CheckLogin ask for a captcha. A successful
 * CheckLogin writes a token cookie, records the online user, clears the failure counter, logs the
 * event and answers with a JSON status.
 */
using System;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;
using LorbeRia.WebApi.LorbeRiaCommon;

namespace LorbeRia.WebApi.Controllers
{
    /// <summary>
    /// 登录
    /// </summary>
    public class HomeController : Controller
    {
        /// <summary>
        /// This cookie ties a browser to its captcha: it holds the random id under which VCode
        /// cached the code, not the code itself.
        /// </summary>
        private const string VCodeCookie = "rf_vcode_id";

        /// <summary>
        /// 首页：登录人员的首页设置，未登录时转到登录页
        /// </summary>
        public IActionResult Index()
        {
            return Current.GetUserId(Request).IsEmptyGuid() ? Redirect("/Home/Login") : View("Home");
        }

        /// <summary>
        /// 登录页：登录已过期时不显示演示帐号提示，登录失败过的客户端一开始就显示验证码
        /// </summary>
        public IActionResult Login()
        {
            // This is "1" when the login info already carries a unique id, meaning an earlier
            // session existed; the view uses it to hide the demo-account hint.
            ViewData["isSession"] = Current.GetLoginInfo(Request).uniqueId.IsNotNullOrWhiteSpace() ? "1" : "0";
            ViewData["isVcode"] = FailCount() > 0 ? "1" : "0";
            return View();
        }

        /// <summary>
        /// 验证码图片，验证码缓存30分钟
        /// </summary>
        public IActionResult VCode()
        {
            // Each image gets a fresh id, so each request replaces the cookie and only the latest
            // captcha can be checked.
            var id = GuidExtensions.NewGuid().ToString();
            using (var stream = LorbeRia.Utility.Tools.GetValidateImg(out string code, LorbeRia.Utility.Tools.GetWebRootPath() + "/vcodebg.png"))
            {
                // The code is cached before the image is returned, so it is in the cache by the
                // time the user can type it.
                LorbeRia.Cache.IO.Insert("rf_vcode_" + id, code, DateExtensions.Now.AddMinutes(30));
                Response.Cookies.Append(VCodeCookie, id, new CookieOptions { HttpOnly = true });
                return File(stream.ToArray(), "image/png");
            }
        }

        /// <summary>
        /// 登录：status 0失败 1成功 2已在别处登录（Force=1时强制登录）
        /// </summary>
        [HttpPost]
        [ValidateAntiForgeryToken]
        public IActionResult CheckLogin()
        {
            var account = Request.Forms("Account").Trim();
            var password = Request.Forms("Password");
            if (account.IsNullOrWhiteSpace() || password.IsNullOrEmpty())
            {
                return LoginResult(0, "帐号或密码不能为空!");
            }
            // The captcha is only required after a failure from this IP, so the first attempt from
            // a new address skips it.
            if (FailCount() > 0 && !CheckVCode(Request.Forms("VCode")))
            {
                return LoginResult(0, "验证码错误!");
            }
            var userBll = new Business.User();
            var user = userBll.GetByAccount(account);
            if (user == null || !userBll.GetMD5Password(user.Id, password).Equals(user.Password))
            {
                // Only a wrong account or password raises the counter; for example, two bad tries
                // make it 2, and each insert restarts the 30-minute window. Empty fields, a bad
                // captcha or a frozen account leave the counter unchanged.
                LorbeRia.Cache.IO.Insert(FailKey(), FailCount() + 1, DateExtensions.Now.AddMinutes(30));
                return LoginResult(0, "帐号或密码错误!");
            }
            // The frozen status is checked after the password, so it is only revealed to someone
            // who knows the password.
            if (user.Status == 1)
            {
                return LoginResult(0, "帐号已被冻结!");
            }
            var online = Business.OnlineUser.GetUser(user.Id, 0);
            // Status 2 lets the client ask the user and repost with Force=1. An online record
            // flagged IsLoginout=1 counts as signed out and does not block the login.
            if (online != null && online.IsLoginout != 1 && !"1".Equals(Request.Forms("Force")))
            {
                return LoginResult(2, "该帐号已在" + online.IP + "登录，是否强制登录?");
            }
            // The same unique id goes into both the token and the online-user record, which links
            // this session to its record.
            var uniqueId = GuidExtensions.NewGuid().ToString();
            var token = WebApiToken.GetToken(user.Id, uniqueId, DateExtensions.Now.AddMinutes(Config.TokenExpireMinutes), 0);
            Response.Cookies.Append(Current.TokenName, token, new CookieOptions { HttpOnly = true });
            Business.OnlineUser.AddUser(new Model.OnlineUser
            {
                UserId = user.Id,
                UserName = user.Name,
                UserOrganize = userBll.GetOrganizeMainShowHtml(user.Id, false),
                LoginTime = DateExtensions.Now,
                LastTime = DateExtensions.Now,
                LoginType = 0,
                IP = LorbeRia.Utility.Tools.GetIP(HttpContext),
                UniqueId = uniqueId,
                BrowseAgent = LorbeRia.Utility.Tools.GetBrowseAgent()
            });
            // Clearing the counter on success means the next login from this IP starts without a
            // captcha.
            LorbeRia.Cache.IO.Remove(FailKey());
            Business.Log.Add("用户登录(" + user.Name + ")", "帐号：" + account, userId: user.Id.ToString(), userName: user.Name);
            return LoginResult(1, "登录成功!");
        }

        /// <summary>
        /// Every CheckLogin answer has the shape {"status":n,"msg":"..."}, serialized without
        /// indentation.
        /// </summary>
        private IActionResult LoginResult(int status, string msg)
        {
            return Content(new JObject { { "status", status }, { "msg", msg } }.ToString(Newtonsoft.Json.Formatting.None), "application/json");
        }

        /// <summary>
        /// The key is built from the client IP, so all users behind one address share a failure
        /// count.
        /// </summary>
        private string FailKey()
        {
            return "rf_loginfail_" + LorbeRia.Utility.Tools.GetIP(HttpContext);
        }

        private int FailCount()
        {
            // A missing or non-int cache entry reads as 0.
            return LorbeRia.Cache.IO.Get(FailKey()) as int? ?? 0;
        }

        /// <summary>
        /// 检查验证码，每个验证码只能用一次
        /// </summary>
        private bool CheckVCode(string vcode)
        {
            var key = "rf_vcode_" + Request.Cookies[VCodeCookie];
            var code = LorbeRia.Cache.IO.Get(key) as string;
            // The code is removed before comparing, so a wrong guess also consumes it and the
            // client must load a new image. The comparison ignores case and surrounding spaces in
            // the input.
            LorbeRia.Cache.IO.Remove(key);
            return code != null && code.EqualsIgnoreCase(vcode.Trim());
        }
    }
}
