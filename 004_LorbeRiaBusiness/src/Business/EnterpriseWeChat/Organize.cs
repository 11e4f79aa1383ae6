/*
 * Pushes the local organization tree and users into the enterprise WeChat address book. Each
 * public sync first takes an access token, then loops over the local records. For each record it
 * asks the API what already exists and chooses create or update, stopping at the first record the
 * API rejects. Call is the blocking HTTP helper used for every request. Results use the
 * "1"-or-error-text convention, and any exception, including a failed token request, is returned
 * as its message.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using LorbeRia.Utility;

namespace LorbeRia.Business.EnterpriseWeChat
{
    /// <summary>
    /// 组织机构同步到企业微信（接口地址为配置EnterpriseWeChatApiUrl，同消息发送；部门ID为组织的IntId，成员userid为人员帐号）
    /// </summary>
    public class Organize
    {
        private static readonly HttpClient httpClient = new HttpClient();

        /// <summary>
        /// 调用企业微信接口，data为空时GET，否则POST JSON
        /// </summary>
        private static JObject Call(string path, JObject data = null)
        {
            // The trailing slash is trimmed because every path passed in starts with '/'.
            var url = Config.EnterpriseWeChatApiUrl.TrimEnd('/') + path;
            var response = data == null ? httpClient.GetAsync(url).Result
                : httpClient.PostAsync(url, new StringContent(data.ToString(), Encoding.UTF8, "application/json")).Result;
            return response.Content.ReadAsStringAsync().Result.ToJObject();
        }

        /// <summary>
        /// 通讯录接口的access_token
        /// </summary>
        private static string GetAccessToken()
        {
            var json = Call("/gettoken?corpid=" + Uri.EscapeDataString(Config.EnterpriseWeChatCorpId ?? string.Empty)
                + "&corpsecret=" + Uri.EscapeDataString(Config.EnterpriseWeChatSecret ?? string.Empty));
            // A token failure throws, so the public method's catch turns errmsg into its return
            // value.
            return json.Value<int>("errcode") == 0 ? json.Value<string>("access_token") : throw new InvalidOperationException(json.Value<string>("errmsg"));
        }

        /// <summary>
        /// Maps a reply to "1" when errcode is 0, otherwise to the API's errmsg.
        /// </summary>
        private static string Result(JObject json)
        {
            return json.Value<int>("errcode") == 0 ? "1" : json.Value<string>("errmsg");
        }

        /// <summary>
        /// 同步全部组织为部门，已有的更新，没有的创建
        /// </summary>
        /// <returns>成功返回"1"，否则为错误信息</returns>
        public string DeptBatchUpdate()
        {
            try
            {
                var token = GetAccessToken();
                // Ids of departments already in WeChat. A reply without a department array counts
                // as none, so every organization is then created.
                var existIds = (Call("/department/list?access_token=" + token)["department"] as JArray ?? new JArray()).Select(p => p.Value<int>("id")).ToList();
                var all = new Business.Organize().GetAll();
                foreach (var organize in all)
                {
                    var parent = all.Find(p => p.Id == organize.ParentId);
                    // The department id is the organization's IntId. An organization whose parent
                    // is not found in the list gets parentid 0.
                    var data = new JObject { { "id", organize.IntId }, { "name", organize.Name }, { "parentid", parent?.IntId ?? 0 }, { "order", organize.Sort } };
                    // Organizations are sent in the order GetAll returns them. The first rejection
                    // stops the loop, leaving earlier organizations already synced, and returns
                    // the organization's name with the errmsg.
                    var result = Result(Call((existIds.Contains(organize.IntId) ? "/department/update" : "/department/create") + "?access_token=" + token, data));
                    if (result != "1")
                    {
                        return organize.Name + "：" + result;
                    }
                }
                return "1";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        /// <summary>
        /// 同步全部人员为成员（所在部门为主职及兼职组织），已有的更新，没有的创建
        /// </summary>
        /// <returns>成功返回"1"，否则为错误信息</returns>
        public string UserBatchUpdate()
        {
            try
            {
                var token = GetAccessToken();
                var organizes = new Business.Organize().GetAll();
                var relations = new OrganizeUser().GetAll();
                foreach (var user in new User().GetAll())
                {
                    // Department ids are the IntIds of the user's organizations, sorted by IsMain
                    // descending so that the main organization comes first. Relations pointing at
                    // an organization missing from the list are dropped.
                    var departments = relations.FindAll(p => p.UserId == user.Id).OrderByDescending(p => p.IsMain)
                        .Select(p => organizes.Find(o => o.Id == p.OrganizeId)).Where(p => p != null).Select(p => p.IntId);
                    // Sex 1 is sent as gender "2" and any other value as "1". Only Status 0 is
                    // sent as enabled. A null mobile or email is sent as an empty string.
                    var data = new JObject
                    {
                        { "userid", user.Account }, { "name", user.Name }, { "mobile", user.Mobile ?? string.Empty }, { "email", user.Email ?? string.Empty },
                        { "gender", user.Sex == 1 ? "2" : "1" }, { "department", new JArray(departments) }, { "enable", user.Status == 0 ? 1 : 0 }
                    };
                    // One lookup per user: errcode 0 from user/get means the account exists and is
                    // updated; any other code means it is created.
                    var exist = Call("/user/get?access_token=" + token + "&userid=" + Uri.EscapeDataString(user.Account)).Value<int>("errcode") == 0;
                    var result = Result(Call((exist ? "/user/update" : "/user/create") + "?access_token=" + token, data));
                    // The first rejection stops the sync, and users already processed stay synced.
                    if (result != "1")
                    {
                        return user.Name + "：" + result;
                    }
                }
                return "1";
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }
    }
}
