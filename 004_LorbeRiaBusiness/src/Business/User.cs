/*
 * Handles people: lookups, password hashing, adding, updating and deleting, organization and
 * work-group display text, sign and head-image files, and handing one person's work to another.
 * Writes open a DataContext, save, and then clear the cached user and organize-user data so later
 * reads see the change. Adding or deleting also refreshes the menu users. Sign images live under
 * wwwroot/lorberia-files/user-signs as lower-case id .png files; a missing sign is drawn from the
 * person's name on first request. JobGoto moves records in several tables within one context and
 * saves once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 人员
    /// </summary>
    public class User
    {
        public Model.User Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.User>(id);
            }
        }

        /// <summary>
        /// 按帐号查询
        /// </summary>
        public Model.User GetByAccount(string account)
        {
            using (var dataContext = new DataContext())
            {
                // If several rows share the account, the first one returned is used; if there are
                // none, the result is null.
                return dataContext.Query<Model.User>("SELECT * FROM RF_User WHERE Account={0}", account).FirstOrDefault();
            }
        }

        public string GetName(Guid id)
        {
            // Returns an empty string when no user has this id or the name is null.
            return Get(id)?.Name ?? string.Empty;
        }

        /// <summary>
        /// 人员主职所在组织
        /// </summary>
        /// <param name="showFullPath">true显示从根开始的全路径，false只显示所在组织</param>
        public string GetOrganizeMainShowHtml(Guid userId, bool showFullPath)
        {
            var main = new OrganizeUser().GetMainByUserId(userId);
            if (main == null)
            {
                return string.Empty;
            }
            var organize = new Organize();
            // The full path joins the names from GetParents with " / " in the order they are
            // returned. Otherwise only the main organization's own name is shown, or an empty
            // string if it is not found.
            return showFullPath ? string.Join(" / ", organize.GetParents(main.OrganizeId).Select(p => p.Name)) : organize.Get(main.OrganizeId)?.Name ?? string.Empty;
        }

        /// <summary>
        /// 密码以人员ID加盐后MD5存储
        /// </summary>
        public string GetMD5Password(Guid userId, string password)
        {
            // The lower-case id string is prefixed to the password before hashing. So two people
            // with the same password get different hashes, and the stored form is upper-case hex
            // as produced by Convert.ToHexString.
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(userId.ToString().ToLower() + password)));
        }

        /// <summary>
        /// 初始密码（配置InitUserPassword）
        /// </summary>
        public string GetInitPassword(Guid userId)
        {
            return GetMD5Password(userId, Config.InitUserPassword);
        }

        /// <summary>
        /// 添加人员及其所在组织
        /// </summary>
        public int Add(Model.User user, Model.OrganizeUser organizeUser)
        {
            // The person and the organization link are saved together, so the user is added with
            // an organization.
            using (var dataContext = new DataContext())
            {
                dataContext.Add(user);
                dataContext.Add(organizeUser);
                dataContext.SaveChanges();
            }
            // The caches are cleared after saving so that GetAll and the organization lookups see
            // the new person. The return value is 1 whatever SaveChanges reports.
            new Data.User().ClearCache();
            new Data.OrganizeUser().ClearCache();
            new MenuUser().RefreshUsers();
            return 1;
        }

        /// <summary>
        /// 登录令牌过期后延期：唯一标识仍在线时返回新令牌，否则返回空
        /// </summary>
        public static string DelayLoginToken(string uniqueId)
        {
            // A blank unique id never matches. A session flagged with IsLoginout 1 counts as
            // signed out and gets no new token.
            var onlineUser = uniqueId.IsNullOrWhiteSpace() ? null : OnlineUser.GetOnlineUsers().FirstOrDefault(p => p.UniqueId == uniqueId && p.IsLoginout != 1);
            // The new token keeps the session's user and login type and expires TokenExpireMinutes
            // from now.
            return onlineUser == null ? string.Empty
                : WebApiToken.GetToken(onlineUser.UserId, uniqueId, DateExtensions.Now.AddMinutes(Config.TokenExpireMinutes), onlineUser.LoginType);
        }

        /// <summary>
        /// 全部人员
        /// </summary>
        public List<Model.User> GetAll()
        {
            return new Data.User().GetAll();
        }

        /// <summary>
        /// 帐号是否已被其他人员使用
        /// </summary>
        /// <param name="userId">排除的人员（自己）</param>
        public bool CheckAccount(string account, Guid userId = default)
        {
            // The account is trimmed and compared without regard to case. The default Guid.Empty
            // excludes no real person, which suits checking a new account.
            return GetAll().Exists(p => p.Id != userId && p.Account.EqualsIgnoreCase(account?.Trim()));
        }

        /// <summary>
        /// 人员所在的所有组织（主职在前，兼职注明）
        /// </summary>
        /// <param name="showFullPath">是否显示从根开始的全路径</param>
        /// <param name="isHtml">是否每个组织一行（HTML换行）</param>
        public string GetOrganizesShowHtml(Guid userId, bool showFullPath, bool isHtml = false)
        {
            var organize = new Organize();
            // Ordering by IsMain descending puts the main organization first, and every other one
            // gets the "[兼职]" suffix. For example, main A and part-time B give "A、B[兼职]".
            var names = new OrganizeUser().GetListByUserId(userId).OrderByDescending(p => p.IsMain).Select(p =>
                (showFullPath ? string.Join(" / ", organize.GetParents(p.OrganizeId).Select(o => o.Name)) : organize.Get(p.OrganizeId)?.Name)
                + (p.IsMain == 1 ? string.Empty : "[兼职]"));
            return string.Join(isHtml ? "<br/>" : "、", names);
        }

        /// <summary>
        /// 人员所在的工作组名称
        /// </summary>
        public string GetWorkGroupsName(Guid userId)
        {
            var workGroup = new WorkGroup();
            // Each work group's full member list is resolved separately, so the cost grows with
            // the number of groups.
            return string.Join("、", workGroup.GetAll().Where(p => workGroup.GetAllUsers(p.Id).Exists(u => u.Id == userId)).Select(p => p.Name));
        }

        private static string GetSignFile(string userId)
        {
            // The id is lower-cased so that the same person always maps to one file, whatever case
            // the caller passes.
            return Path.Combine(Config.ContentRootPath, "wwwroot", "lorberia-files", "user-signs", userId.ToLower() + ".png");
        }

        /// <summary>
        /// 人员签章图片地址，没有时以人员姓名生成
        /// </summary>
        public string GetSignSrcVue(string userId, string userName)
        {
            var file = GetSignFile(userId);
            if (!File.Exists(file))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                // The width grows with the name: a 3-character name gives 3*30+20 = 110 by 40
                // pixels, and an empty or null name gives the 60-pixel minimum.
                using (var bitmap = new Bitmap(Math.Max(60, (userName ?? string.Empty).Length * 30 + 20), 40))
                using (var graphics = Graphics.FromImage(bitmap))
                using (var font = new Font(FontFamily.GenericSerif, 20, FontStyle.Bold))
                {
                    graphics.Clear(Color.Transparent);
                    graphics.DrawString(userName, font, Brushes.Red, 6, 4);
                    bitmap.Save(file, ImageFormat.Png);
                }
            }
            // This URL points to the file written above under wwwroot.
            return "/lorberia-files/user-signs/" + userId.ToLower() + ".png";
        }

        /// <summary>
        /// 恢复默认签章（以姓名重新生成）
        /// </summary>
        public void ResetSignSrcVue(string userId, string userName)
        {
            // Deleting first makes GetSignSrcVue find no file and redraw from the name, which
            // discards any uploaded sign.
            File.Delete(GetSignFile(userId));
            GetSignSrcVue(userId, userName);
        }

        /// <summary>
        /// 上传的图片保存为人员签章（PNG）
        /// </summary>
        public void SaveSign(string userId, Stream stream)
        {
            // The upload is written to the same path that GetSignSrcVue checks, so it replaces the
            // generated sign from then on.
            var file = GetSignFile(userId);
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            // Any image format the decoder accepts is re-encoded as PNG to match the .png name.
            using (var image = Image.FromStream(stream))
            {
                image.Save(file, ImageFormat.Png);
            }
        }

        /// <summary>
        /// 人员头像地址：最近上传的头像，否则人员的HeadImg，都没有时为空
        /// </summary>
        public string GetHeadImageSrcVue(Model.User user, string contentRootPath)
        {
            if (user == null)
            {
                return string.Empty;
            }
            var dir = Path.Combine(contentRootPath, "wwwroot", "lorberia-files", "user-headers", user.Id.ToLowerString());
            // Among header-*.png files, the one whose name sorts last as a string is chosen. If
            // the folder is missing or empty, HeadImg is used instead.
            var file = Directory.Exists(dir) ? Directory.GetFiles(dir, "header-*.png").OrderByDescending(p => p).FirstOrDefault() : null;
            return file != null ? "/lorberia-files/user-headers/" + user.Id.ToLowerString() + "/" + Path.GetFileName(file) : user.HeadImg ?? string.Empty;
        }

        public int Update(Model.User user)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(user);
                dataContext.SaveChanges();
            }
            // Only the user cache is cleared here, because organization links are not touched.
            new Data.User().ClearCache();
            return 1;
        }

        /// <summary>
        /// 删除人员及其所在组织关系
        /// </summary>
        public int Delete(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                // The person and all of their organization links are removed in the same context
                // and saved together.
                dataContext.Execute("DELETE FROM RF_User WHERE Id={0}", id);
                dataContext.Execute("DELETE FROM RF_OrganizeUser WHERE UserId={0}", id);
                dataContext.SaveChanges();
            }
            new Data.User().ClearCache();
            new Data.OrganizeUser().ClearCache();
            new MenuUser().RefreshUsers();
            return 1;
        }

        /// <summary>
        /// 重置为初始密码
        /// </summary>
        public int InitUserPassword(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                // The password becomes the hash of the configured initial password, salted with
                // this person's id as in GetMD5Password.
                dataContext.Execute("UPDATE RF_User SET Password={0} WHERE Id={1}", GetInitPassword(id), id);
                dataContext.SaveChanges();
            }
            new Data.User().ClearCache();
            return 1;
        }

        /// <summary>
        /// 工作移交
        /// </summary>
        /// <param name="jobs">逗号分隔：todo待办 completeditems已办 docs文档 flowmanage管理的流程 flowinstancemanage管理实例的流程 formmanage管理的表单 flowentrusts未结束的委托</param>
        public bool JobGoto(Guid userId, Guid receiveId, string jobs)
        {
            // The receiver's name is looked up once and written next to the id. It is empty if the
            // receiver doesn't exist.
            var receiveName = GetName(receiveId);
            // Lower-case id strings are used for the text replacements in ManageUser and in flow
            // designer JSON.
            var from = userId.ToString().ToLower();
            var to = receiveId.ToString().ToLower();
            var jobList = jobs.Split(',');
            using (var dataContext = new DataContext())
            {
                foreach (var job in jobList)
                {
                    // Job names are trimmed, and unknown names fall through to 0 and are ignored.
                    // Each result is discarded, and the method returns true whatever was changed.
                    _ = job.Trim() switch
                    {
                        "todo" => dataContext.Execute("UPDATE RF_FlowTask SET ReceiveId={0},ReceiveName={1} WHERE ReceiveId={2} AND Status IN(0,1)", receiveId, receiveName, userId),
                        "completeditems" => dataContext.Execute("UPDATE RF_FlowTask SET ReceiveId={0},ReceiveName={1} WHERE ReceiveId={2} AND Status=2", receiveId, receiveName, userId),
                        "docs" => dataContext.Execute("UPDATE RF_Doc SET WriteUserID={0},WriteUserName={1} WHERE WriteUserID={2}", receiveId, receiveName, userId),
                        "formmanage" => dataContext.Execute("UPDATE RF_Form SET ManageUser=REPLACE(LOWER(ManageUser),{0},{1}) WHERE LOCATE({0},LOWER(ManageUser))>0", from, to),
                        "flowentrusts" => dataContext.Execute("UPDATE RF_FlowEntrust SET UserId={0} WHERE UserId={1} AND EndTime>={2}", receiveId, userId, DateExtensions.Now),
                        "flowmanage" => GiveFlowMember(dataContext, userId, "manager", from, to),
                        "flowinstancemanage" => GiveFlowMember(dataContext, userId, "instanceManager", from, to),
                        _ => 0
                    };
                }
                dataContext.SaveChanges();
            }
            return true;
        }

        /// <summary>
        /// 流程设计JSON中的成员项从一人换为另一人
        /// </summary>
        private static int GiveFlowMember(DataContext dataContext, Guid userId, string memberName, string from, string to)
        {
            var count = 0;
            var organize = new Organize();
            // Every flow is loaded and its designer JSON parsed. Only flows whose member list,
            // with organizations expanded, includes the user are rewritten.
            foreach (var flow in dataContext.Query<Model.Flow>("SELECT * FROM RF_Flow"))
            {
                var json = flow.DesignerJSON.ToJObject();
                if (!organize.GetAllUsers(json.Value<string>(memberName)).Exists(p => p.Id == userId))
                {
                    continue;
                }
                // The member string is lower-cased and the "u_" entry for the old id is replaced
                // with the new one. The rest of the JSON is re-serialized without indentation.
                json[memberName] = json.Value<string>(memberName).ToLower().Replace("u_" + from, "u_" + to);
                count += dataContext.Execute("UPDATE RF_Flow SET DesignerJSON={0} WHERE Id={1}", json.ToString(Newtonsoft.Json.Formatting.None), flow.Id);
            }
            return count;
        }

        /// <summary>
        /// 成员字符串（逗号分隔，u_人员ID，组织ID）中各成员的名称
        /// </summary>
        public string GetNames(string members)
        {
            // Names are resolved through Organize and joined with commas.
            return new Organize().GetNames(members, ",");
        }

        /// <summary>
        /// 人员是否在成员字符串（u_人员ID，组织ID，含下级组织）中
        /// </summary>
        public bool IsIn(string userId, string members)
        {
            // Organizations in the member string are expanded to their people, and ids are
            // compared as strings without regard to case.
            return new Organize().GetAllUsers(members).Exists(p => p.Id.ToString().EqualsIgnoreCase(userId));
        }

        /// <summary>
        /// 人员签章图片地址（没有时以姓名生成）
        /// </summary>
        public string GetSignSrc(string userId)
        {
            // The name for a generated sign is looked up from the id, so callers need only the id.
            return GetSignSrcVue(userId, GetName(userId.ToGuid()));
        }
    }
}
