/*
 * Serves the organization-management screens over HTTP: each action reads query or form values,
 * works mostly through Business-layer objects created inside that action, and returns the string
 * built by Tools.GetReturnJsonString. Tree actions emit nodes of one shape (id, parentId, title,
 * type, current, ico, plus open/childs/leaf when expandable), using type 4 for users, 5 for work
 * groups, 6 for organize-user relations and -1 for made-up roots. An expandable node is sent with
 * an empty childs array, which the matching *Childs action fills later. Selection values are comma
 * lists where a bare Guid names an organize and the u_, w_ and r_ prefixes name a user, work group
 * or relation. Sort saves write multiples of 5, and Current.GetUser supplies the signed-in user.
 */
using Microsoft.AspNetCore.Mvc;
using Newtonsoft.Json.Linq;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Localization;
using LorbeRia.Model;
using System;
using System.Collections.Generic;
using LorbeRia.WebApi.LorbeRiaCommon;
using LorbeRia.Utility;
using System.Drawing;
using System.Linq;
using System.IO;
using Tools = LorbeRia.WebApi.LorbeRiaCommon.Tools;

namespace LorbeRia.WebApi.Areas.LorbeRiaApi.Controllers;

/// <summary>
/// 组织结构控制器
/// </summary>
[Route("LorbeRiaApi/[controller]")]
[ApiController]
public class OrganizeController : ControllerBase
{
    /// <summary>
    /// Gives the localized texts for result messages and for labels such as the part-time suffix;
    /// it is the only instance state and is set once by the constructor.
    /// </summary>
    private readonly IStringLocalizer<OrganizeController> localizer;

    public OrganizeController(IStringLocalizer<OrganizeController> _localizer)
    {
        localizer = _localizer;
    }

    /// <summary>
    /// Builds the first level of a tree for one or more roots. For each comma-separated root id it
    /// builds a top node and a list holding the root's organize children and, if asked for, its
    /// users. With showroot the top node wraps that list and opens it; without it the children are
    /// added straight to the result, so several roots merge into one flat list. An id that matches
    /// no branch leaves the node null and both lists empty, so it adds nothing.
    /// </summary>
    [HttpPost("GetTreeJson")]
    [ApiValidate]
    public string GetTreeJson()
    {
        Business.Organize organizeBll = new Business.Organize();
        Business.User userBll = new Business.User();
        Business.WorkGroup groupBll = new Business.WorkGroup();
        Business.OrganizeUser ouBll = new Business.OrganizeUser();
        string rootid = Request.Querys("rootid");
        // With no rootid both flags are forced true, so the default tree always shows the organize
        // root and its users; once rootid is given, each flag is only on when its query value is
        // exactly "1".
        bool showroot = rootid.IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showroot"));
        bool showuser = rootid.IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showuser"));
        if (rootid.IsNullOrWhiteSpace())
        {
            // Without a rootid the single organize root returned by GetRootId becomes the only id
            // in the loop.
            rootid = organizeBll.GetRootId().ToString();
        }
        else
        {
            // A supplied rootid is run through Business.Wildcard.Filter with the current user
            // before being split, so the loop works on the filtered string and not on the raw
            // query value.
            rootid = Business.Wildcard.Filter(rootid, Current.GetUser(Request));
        }
        JArray returnArray = new JArray();
        foreach (string id in rootid.Split(','))
        {
            JObject? jo = null;
            // ParentId stays Guid.Empty for user and relation roots and is only set for organize
            // and work-group roots; it becomes the parentId of every user node below and is part
            // of the part-time lookup.
            Guid ParentId = Guid.Empty;
            List<Organize> childs = new List<Organize>();
            List<User> users = new List<User>();
            // A bare Guid is treated as an organize and is checked before any prefix.
            if (id.IsGuid(out Guid rootId))
            {
                Organize? organizeModel = organizeBll.Get(rootId);
                // A stale id is skipped with continue, so neither a node nor children for it reach
                // the output.
                if (organizeModel == null) continue;
                jo = new JObject{
                        {"id",organizeModel.Id},
                        {"parentId",organizeModel.ParentId},
                        {"title",organizeModel.Name},
                        {"type",organizeModel.Type},
                        {"current",false},
                        {"ico",organizeModel.ParentId.IsEmptyGuid()?"icon-sitemap":string.Empty}
                    };
                ParentId = organizeModel.Id;
                // Organize children are always loaded for an organize root; users are only loaded
                // when showuser is on, so with it off the users block below is skipped.
                childs = organizeBll.GetChilds(organizeModel.Id);
                if (showuser)
                {
                    users = organizeBll.GetUsers(organizeModel.Id);
                }
            }
            else if (id.StartsWith("u_"))
            {
                // A u_ root yields a single user node; childs stays empty, so with showroot it is
                // marked leaf and otherwise it contributes nothing.
                User? userModel = userBll.Get(id.RemoveUserPrefix().ToGuid());
                if (userModel == null) continue;
                jo = new JObject{
                    {"id",userModel.Id},
                    {"parentId",Guid.Empty},
                    {"title",userModel.Name},
                    {"type",4},
                    {"sex",userModel.Sex},
                    {"current",false},
                    {"ico",userModel.Sex==1?"icon-face-woman":"icon-account-tie"}
                };
            }
            else if (id.StartsWith("w_"))
            {
                // A w_ root has no organize children; its members come from GetAllUsers and are
                // listed with the group id as their parentId.
                WorkGroup? groupModel = groupBll.Get(id.RemoveWorkGroupPrefix().ToGuid());
                if (groupModel == null) continue;
                jo = new JObject{
                    {"id",groupModel.Id},
                    {"parentId",Guid.Empty},
                    {"title",groupModel.Name},
                    {"type",5},
                    {"current",false},
                    {"ico",string.Empty}
                };
                ParentId = groupModel.Id;
                if (showuser)
                {
                    users = groupBll.GetAllUsers(groupModel.Id);
                }
            }
            else if (id.StartsWith("r_"))
            {
                // An r_ root needs both the relation and its user to exist; the node keeps the
                // relation id so later lookups by that id find the relation again.
                OrganizeUser? rouModel = ouBll.Get(id.RemoveUserRelationPrefix().ToGuid());
                if (rouModel == null)
                    continue;
                User? user = userBll.Get(rouModel.UserId);
                if (user == null)
                    continue;
                jo = new JObject{
                    {"id",rouModel.Id},
                    {"parentId",Guid.Empty},
                    {"title",user.Name},
                    {"type",6},
                    {"current",false},
                    {"ico",user.Sex==1?"icon-face-woman":"icon-account-tie"},
                    {"sex",user.Sex}
                };
            }
            // Each organize child is marked expandable when it has sub-organizes or, with showuser
            // on, users. Such a node gets open false, an empty childs array and leaf false, so the
            // client asks GetTreeChildsJson for its contents; any other child is a leaf.
            JArray childsArray = new JArray();
            foreach (var item in childs)
            {
                JObject child = new JObject{
                    {"id",item.Id},
                    {"parentId",item.ParentId},
                    {"title",item.Name},
                    {"type",item.Type},
                    {"current",false},
                    {"ico",string.Empty}
                };
                if (organizeBll.HasChilds(item.Id) || (showuser && organizeBll.HasUsers(item.Id)))
                {
                    child.Add("open", false);
                    child.Add("childs", new JArray());
                    child.Add("leaf", false);
                }
                else
                {
                    child.Add("leaf", true);
                }
                childsArray.Add(child);
            }
            if (users.Count > 0)
            {
                // All relations are loaded once per root and then searched in memory for each
                // user, instead of one query per user.
                List<OrganizeUser> orgusers = ouBll.GetAll();
                foreach (User userModel in users)
                {
                    // A user counts as part-time under this root when a relation links the user to
                    // ParentId with IsMain other than 1. Example: a user with a main relation in
                    // organize A and an IsMain 0 relation in B appears under A as type 4 with the
                    // user id, and under B as type 6 with the relation id and the localized
                    // suffix. The emptiness guard stops an empty ParentId from matching.
                    OrganizeUser? ouModel = orgusers.Find(p => ParentId.IsNotEmptyGuid() && p.UserId == userModel.Id && p.OrganizeId == ParentId);
                    bool isparttime = ouModel != null && ouModel.IsMain != 1;
                    // Part-time entries carry the relation id, which is the id GetUser falls back
                    // to and the one the r_ branches look up.
                    JObject child = new JObject{
                        {"id",isparttime?ouModel!.Id:userModel.Id},
                        {"parentId",ParentId},
                        {"title",userModel.Name+(isparttime?" ["+localizer["Parttime"].Value+"]":"")},
                        {"type",isparttime?6:4},
                        {"current",false},
                        {"ico",userModel.Sex==1?"icon-face-woman":"icon-account-tie"},
                        {"sex",userModel.Sex},
                        {"leaf",true}
                    };
                    childsArray.Add(child);
                }
            }
            // jo can still be null here when the id matched no branch; then the else path adds the
            // (empty) children. With showroot on, leaf is true only when the root has no children
            // and no users.
            if (showroot && jo != null)
            {
                jo.Add("open", true);
                jo.Add("childs", childsArray);
                jo.Add("leaf", childsArray.Count == 0);
                returnArray.Add(jo);
            }
            else
            {
                // Without showroot the root node is dropped and its children are added one by one
                // to the flat result.
                foreach (var item in childsArray)
                {
                    returnArray.Add(item);
                }
            }

        }
        return Tools.GetReturnJsonString(0, "", returnArray);
    }

    /// <summary>
    /// Lazy loader for one expanded organize node: returns its organize children, marked as
    /// expandable or leaf as in GetTreeJson, followed by its users. An invalid parentid yields an
    /// empty array with code 0 rather than an error.
    /// </summary>
    [HttpGet("GetTreeChildsJson")]
    [ApiValidate]
    public string GetTreeChildsJson()
    {
        Business.Organize organizeBll = new Business.Organize();
        string parentid = Request.Querys("parentid");
        // Unlike GetTreeJson, users are shown by default here: an absent showuser counts as on,
        // and only a value other than "1" turns it off.
        bool showuser = Request.Querys("showuser").IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showuser"));
        if (!parentid.IsGuid(out Guid parentGuid))
        {
            return Tools.GetReturnJsonString(0, "", new JArray());
        }
        List<Organize> organizes = organizeBll.GetChilds(parentGuid);
        JArray returnArray = new JArray();
        foreach (Organize item in organizes)
        {
            JObject child = new JObject{
                    {"id",item.Id},
                    {"parentId",item.ParentId},
                    {"title",item.Name},
                    {"type",item.Type},
                    {"current",false},
                    {"ico",string.Empty}
                };
            if (organizeBll.HasChilds(item.Id) || (showuser && organizeBll.HasUsers(item.Id)))
            {
                child.Add("open", false);
                child.Add("childs", new JArray());
                child.Add("leaf", false);
            }
            else
            {
                child.Add("leaf", true);
            }
            returnArray.Add(child);
        }
        if (showuser)
        {
            List<User> users = organizeBll.GetUsers(parentGuid);
            if (users.Count > 0)
            {
                Business.OrganizeUser ouBll = new Business.OrganizeUser();
                List<OrganizeUser> orgusers = ouBll.GetAll();
                foreach (User userModel in users)
                {
                    // parentGuid is already known to be a valid Guid, so no emptiness guard is
                    // needed in the part-time match.
                    OrganizeUser? ouModel = orgusers.Find(p => p.UserId == userModel.Id && p.OrganizeId == parentGuid);
                    bool isparttime = ouModel != null && ouModel.IsMain != 1;
                    JObject child = new JObject{
                        {"id",isparttime?ouModel!.Id:userModel.Id},
                        {"parentId",parentGuid},
                        {"title",userModel.Name+(isparttime?" ["+localizer["Parttime"].Value+"]":"")},
                        {"type",isparttime?6:4},
                        {"current",false},
                        {"ico",userModel.Sex==1?"icon-face-woman":"icon-account-tie"},
                        {"sex",userModel.Sex},
                        {"leaf",true}
                    };
                    returnArray.Add(child);
                }
            }
        }
        return Tools.GetReturnJsonString(0, "", returnArray);
    }

    /// <summary>
    /// Turns stored ids back into display text: each non-blank piece of the posted comma list is
    /// paired with the names from GetNames, joined by "、". Blank pieces from ",," or a trailing
    /// comma are skipped, and an empty value gives an empty array. showfullname defaults to 0 when
    /// absent or not a number.
    /// </summary>
    [HttpPost("GetText")]
    [ApiValidate]
    public string GetText()
    {
        string value = Request.Forms("value");
        int showfullname = Request.Querys("showfullname").ToInt(0);
        JArray jarray = new JArray();
        Business.Organize organizeBll = new Business.Organize();
        foreach (string id in value.Split(','))
        {
            if (!id.IsNullOrWhiteSpace())
            {
                jarray.Add(new JObject
                {
                    {
                        "value",
                        id
                    },
                    {
                        "title",
                        organizeBll.GetNames(id, "、", showfullname, localizer)
                    }
                });
            }
        }
        return Tools.GetReturnJsonString(0, "", jarray);
    }

    /// <summary>
    /// Rebuilds leaf node objects for a saved selection so a picker can show it again. Each comma
    /// piece is routed by form (bare Guid, u_, r_, w_), missing records are skipped silently, and
    /// the output keeps the input order.
    /// </summary>
    [HttpPost("GetSelectedDatas")]
    [ApiValidate]
    public string GetSelectedDatas()
    {
        string value = Request.Forms("value");
        JArray jarray = new JArray();
        Business.Organize organizeBll = new Business.Organize();
        Business.User userBll = new Business.User();
        Business.WorkGroup workgroupBll = new Business.WorkGroup();
        Business.OrganizeUser orgUserBll = new Business.OrganizeUser();
        foreach (var item in value.Split(','))
        {
            if (item.IsGuid(out Guid id))
            {
                Organize? organizeModel = organizeBll.Get(id);
                if (organizeModel != null)
                {
                    JObject jo = new JObject{
                        {"id",organizeModel.Id},
                        {"parentId",organizeModel.ParentId},
                        {"title",organizeModel.Name},
                        {"type",organizeModel.Type},
                        {"current",false},
                        {"ico",string.Empty},
                        {"leaf",true}
                    };
                    jarray.Add(jo);
                }
            }
            else if (item.StartsWith("u_"))
            {
                User? userModel = userBll.Get(item.RemoveUserPrefix().ToGuid());
                if (userModel != null)
                {
                    // A user's parentId is the organize of the relation GetMainByUserId returns,
                    // or Guid.Empty when there is none.
                    OrganizeUser? ouModel = orgUserBll.GetMainByUserId(userModel.Id);
                    JObject jo = new JObject{
                        {"id",userModel.Id},
                        {"parentId",ouModel == null?Guid.Empty: ouModel.OrganizeId},
                        {"title",userModel.Name},
                        {"type",4},
                        {"current",false},
                        {"ico",string.Empty},
                        {"leaf",true}
                    };
                    jarray.Add(jo);
                }
            }
            else if (item.StartsWith("r_"))
            {
                // For an r_ value the emitted id is the user's id, not the relation id, while
                // parentId is the relation's organize; the part-time suffix is added without
                // consulting IsMain.
                OrganizeUser? ouModel = orgUserBll.Get(item.RemoveUserRelationPrefix().ToGuid());
                if (ouModel != null)
                {
                    User? userModel = userBll.Get(ouModel.UserId);
                    if (userModel != null)
                    {
                        JObject jo = new JObject{
                            {"id",userModel.Id},
                            {"parentId",ouModel.OrganizeId},
                            {"title",userModel.Name+" ["+localizer["Parttime"].Value+"]"},
                            {"type",6},
                            {"current",false},
                            {"ico",string.Empty},
                            {"leaf",true}
                        };
                        jarray.Add(jo);
                    }
                }
            }
            else if (item.StartsWith("w_"))
            {
                WorkGroup? workGroupModel = workgroupBll.Get(item.RemoveWorkGroupPrefix().ToGuid());
                if (workGroupModel != null)
                {
                    JObject jo = new JObject{
                            {"id",workGroupModel.Id},
                            {"parentId",Guid.Empty},
                            {"title",workGroupModel.Name},
                            {"type",5},
                            {"current",false},
                            {"ico",string.Empty},
                            {"leaf",true}
                        };
                    jarray.Add(jo);
                }
            }
        }
        return Tools.GetReturnJsonString(0, "", jarray);
    }

    /// <summary>
    /// Searches by a case-insensitive substring of the name and returns a single made-up parent
    /// node whose children are the matches. A blank key returns an empty array. showType 1 searches
    /// only work groups and returns at once; otherwise organizes are searched, either all of them
    /// or those under the given roots, and users are added when showUser is "1".
    /// </summary>
    [HttpPost("SearchOrganize")]
    [ApiValidate]
    public string SearchOrganize()
    {
        string key = Request.Forms("key");
        int showType = Request.Forms("showType").ToInt(0);
        bool showUser = "1".Equals(Request.Forms("showUser"));
        string? root = Request.Forms("root");
        if (key.IsNullOrWhiteSpace())
        {
            return Tools.GetReturnJsonString(0, "", new JArray());
        }
        // The parent node's id is new on each call, so it is never stable across requests; every
        // match is parented to it.
        Guid id = Guid.NewGuid();
        JObject pmodel = new JObject{
            {"id",id},
            {"parentId",Guid.Empty},
            {"title",localizer["Query"].Value+key+localizer["Result"].Value},
            {"type",-1},
            {"current",false},
            {"ico","icon-magnify"}
        };
        JArray returnArray = new JArray();
        if (showType == 1)
        {
            List<WorkGroup> all = new Business.WorkGroup().GetAll();
            List<WorkGroup> searchList = all.FindAll(p => p.Name.ContainsIgnoreCase(key));
            foreach (var item in searchList)
            {
                JObject jo = new JObject{
                    {"id",item.Id},
                    {"parentId",id},
                    {"title",item.Name},
                    {"type",5},
                    {"current",false},
                    {"ico",string.Empty}
                };
                returnArray.Add(jo);
            }
            // In the work-group path the parent always gets childs, even an empty array, but never
            // the open flag.
            pmodel.Add("childs", returnArray);
            return Tools.GetReturnJsonString(0, "", new JArray { pmodel });
        }
        Business.Organize organizeBll = new Business.Organize();
        List<Organize> organizes = new List<Organize>();
        if (root.IsNullOrWhiteSpace())
        {
            organizes = organizeBll.GetAll();
        }
        else
        {
            // The root list is filtered through Business.Wildcard.Filter and replaces root, so the
            // user search below also sees the filtered value.
            root = Business.Wildcard.Filter(root, Current.GetUser(Request));
            foreach (var rootId in root.Split(','))
            {
                if (rootId.IsGuid(out Guid rootIdGuid))
                {
                    // Each valid root adds the organizes GetAllChilds returns for it, passing
                    // true; pieces that are not Guids are ignored.
                    organizes.AddRange(organizeBll.GetAllChilds(rootIdGuid, true));
                }
            }
        }
        List<Organize> searchOrgList = organizes.FindAll(p => p.Name.ContainsIgnoreCase(key));
        foreach (var item in searchOrgList)
        {
            JObject jo = new JObject{
                {"id",item.Id},
                {"parentId",id},
                {"title",item.Name},
                {"type",item.Type},
                {"current",false},
                {"ico",string.Empty}
            };
            // Matches with sub-organizes or users get an empty childs array for lazy loading but
            // no leaf key; users are counted here even when showUser is off.
            if (organizeBll.HasChilds(item.Id) || organizeBll.HasUsers(item.Id))
            {
                jo.Add("open", false);
                jo.Add("childs", new JArray());
            }
            returnArray.Add(jo);
        }
        if (showUser)
        {
            Business.User userBll = new Business.User();
            List<User> users = new List<User>();
            if (root.IsNullOrWhiteSpace())
            {
                // Without a root all users are searched; with one, only those GetAllUsers returns
                // for the filtered root string.
                users = userBll.GetAll().FindAll(p => p.Name.ContainsIgnoreCase(key));
            }
            else
            {
                users = organizeBll.GetAllUsers(root).FindAll(p => p.Name.ContainsIgnoreCase(key));
            }
            foreach (var item in users)
            {
                JObject jo = new JObject{
                    {"id",item.Id},
                    {"parentId",id},
                    {"title",item.Name},
                    {"title1",userBll.GetOrganizeMainShowHtml(item.Id,false)},
                    {"type",4},
                    {"sex",item.Sex},
                    {"current",false},
                    {"ico",item.Sex==1?"icon-face-woman":"icon-face"}
                };
                returnArray.Add(jo);
            }
        }
        // When nothing matched, the parent node is returned alone, with no childs and no open
        // flag.
        if (returnArray.Count > 0)
        {
            pmodel.Add("open", true);
            pmodel.Add("childs", returnArray);
        }
        return Tools.GetReturnJsonString(0, "", new JArray { pmodel });
    }
    /// <summary>
    /// Returns one organize as JSON with extra display fields: LeaderText and ChargeLeaderText pair
    /// each id in the comma lists with its names, and WorkRoleDictionary lists every work-role
    /// dictionary entry with the organizes assigned to it. An invalid or unknown id gives code 0
    /// with no data.
    /// </summary>
    [HttpGet("Get")]
    [ApiValidate]
    public string Get()
    {
        string id = Request.Querys("id");
        if (!id.IsGuid(out Guid idGuid))
        {
            return Tools.GetReturnJsonString(0, "");
        }
        Organize? organizeModel = new Business.Organize().Get(idGuid);
        if (organizeModel == null)
        {
            return Tools.GetReturnJsonString(0, "");
        }
        Business.Organize organizeBll = new Business.Organize();
        JObject jo = JObject.FromObject(organizeModel);
        JArray leaderArray = new JArray();
        foreach (string guid in organizeModel.Leader.Split(','))
        {
            if (!guid.IsNullOrWhiteSpace())
            {
                leaderArray.Add(new JObject
                {
                    {
                        "value",
                        guid
                    },
                    {
                        "title",
                        organizeBll.GetNames(guid, "、")
                    }
                });
            }
        }
        JArray chargeLeaderArray = new JArray();
        foreach (string guid in organizeModel.ChargeLeader.Split(','))
        {
            if (!guid.IsNullOrWhiteSpace())
            {
                chargeLeaderArray.Add(new JObject
                {
                    {
                        "value",
                        guid
                    },
                    {
                        "title",
                        organizeBll.GetNames(guid, "、")
                    }
                });
            }
        }
        jo.Add("LeaderText", leaderArray);
        jo.Add("ChargeLeaderText", chargeLeaderArray);
        Business.Dictionary dicBll = new Business.Dictionary();
        // The role list comes from the dictionary children under "Organize_Work_Role"; the
        // organize's WorkRole JSON only supplies values for those entries.
        List<Dictionary> dictionaryList = dicBll.GetChilds("Organize_Work_Role");
        JArray workRoleArray = organizeModel.WorkRole.ToJArray();
        JArray dictionaryArray = new JArray();
        string lang = Utility.Tools.GetCurrentLanguage();
        foreach (Dictionary dictionary in dictionaryList)
        {
            string title = dicBll.GetLanguageTitle(dictionary, lang);
            string orgValue = string.Empty;
            if (!workRoleArray.IsEmptyJArray())
            {
                foreach (JObject jObject in workRoleArray)
                {
                    // Ids are compared as lowercase strings with a case-sensitive Equals, so a
                    // stored id only matches when it was saved in lowercase. Example: a stored
                    // entry {"id": lowercase dictionary id, "orgValue": "a,b"} gives orgValue
                    // "a,b" and two orgName items.
                    if (dictionary.Id.ToLowerString().Equals(jObject.Value<string>("id")))
                    {
                        // The first match wins; a role with no stored entry keeps an empty
                        // orgValue and an empty orgName array.
                        orgValue = jObject.Value<string>("orgValue")!;
                        break;
                    }
                }
            }
            JArray orgNameArray = new JArray();
            foreach (var og in orgValue.Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                orgNameArray.Add(new JObject
                {
                    {
                        "value",
                        og
                    },
                    {
                        "title",
                        organizeBll.GetNames(og, "、")
                    }
                });
            }
            dictionaryArray.Add(new JObject{
                {"id",dictionary.Id.ToLowerString()},
                {"title",title},
                {"orgValue",orgValue},
                {"orgName",orgNameArray}
            });
        }
        jo.Add("WorkRoleDictionary", (JToken)dictionaryArray);
        return Tools.GetReturnJsonString(0, "", null, jo);
    }

    /// <summary>
    /// Adds or updates an organize posted as a form-bound model. The type query picks the path: 1
    /// makes a new child of the posted organize, 0 with a valid id query updates, and anything
    /// else, including a missing type (parsed as int.MinValue), adds the model as posted.
    /// </summary>
    [HttpPost("Save")]
    [ApiValidate(Url = "/system/organize/index")]
    public string Save([FromForm] Organize organizeModel)
    {
        var Organize = new Business.Organize();
        int type = Request.Querys("type").ToInt(int.MinValue);
        var id = Request.Querys("id");
        if (type == 1)
        {
            // For type 1 the posted Id becomes the parent, so the client posts the selected node
            // and receives a new child under it; IntId is reset to 0 and Sort comes from
            // GetMaxSort of the parent.
            organizeModel.ParentId = organizeModel.Id;
            organizeModel.Id = Guid.NewGuid();
            organizeModel.IntId = 0;
            organizeModel.Sort = Organize.GetMaxSort(organizeModel.ParentId);
        }
        if (id.IsGuid(out Guid idGuid) && type == 0)
        {
            // The old record is read before Update so the log entry can hold both the before and
            // after text; a missing old record logs an empty string.
            Organize? oldOrgModel = Organize.Get(idGuid);
            Organize.Update(organizeModel);
            // 添加系统日志
            Business.Log.Add("修改了组织架构-" + organizeModel.Name, "", Business.Log.Type.系统日志, oldOrgModel?.ToString() ?? "", organizeModel.ToString()
            , ""
            , ""
            , ""
            , ""
            , ""
            , "");
        }
        else
        {
            Organize.Add(organizeModel);
            // 添加系统日志
            Business.Log.Add("添加了组织架构-" + organizeModel.Name, organizeModel.ToString(), Business.Log.Type.系统日志
            , ""
            , ""
            , ""
            , ""
            , ""
            , ""
            , ""
            , ""
            , "");
        }
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }

    /// <summary>
    /// Deletes an organize by the form id; only the id format is checked here, and the reply is the
    /// success message whatever Delete found.
    /// </summary>
    [HttpPost("Delete")]
    [ApiValidate(Url = "/system/organize/index")]
    public string Delete()
    {
        var id = Request.Forms("id");
        if (!id.IsGuid(out var idGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["OrgIdError"].Value);
        }
        new Business.Organize().Delete(idGuid);
        return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value);
    }

    /// <summary>
    /// Moves an organize under another one. Checks run in order: both ids valid, not moving onto
    /// itself, not the root, the source exists, it is not already under the target, and the target
    /// exists; each failure returns its own localized message. On success the source gets the new
    /// ParentId and a Sort from GetMaxSort of the target, and the move is logged.
    /// </summary>
    [HttpPost("SaveMove")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveMove()
    {
        string id = Request.Forms("id");
        string toId = Request.Forms("toid");
        if (!id.IsGuid(out Guid guid) || !toId.IsGuid(out Guid toGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
        }
        else if (guid == toGuid)
        {
            return Tools.GetReturnJsonString(false, localizer["CanNotMoveSelf"].Value);
        }
        Business.Organize organizeBll = new Business.Organize();
        if (guid == organizeBll.GetRootId())
        {
            return Tools.GetReturnJsonString(false, localizer["CanNotMoveRoot"].Value);
        }
        Organize organizeModel = organizeBll.Get(guid);
        if (organizeModel == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundMoveOrg"].Value);
        }
        if (organizeModel.ParentId == toGuid)
        {
            return Tools.GetReturnJsonString(false, organizeModel.Name + localizer["DoNotMove"].Value);
        }
        Organize? toOrgModel = organizeBll.Get(toGuid);
        if (toOrgModel == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundMoveToOrg"].Value);
        }
        organizeModel.ParentId = toGuid;
        organizeModel.Sort = organizeBll.GetMaxSort(toGuid);
        organizeBll.Update(organizeModel);
        Business.Log.Add("移动了组织架构-" + organizeModel.Name + "到" + toOrgModel.Name, organizeModel.Id.ToString() + " - " + toOrgModel.Id.ToString(), Business.Log.Type.系统日志);
        return Tools.GetReturnJsonString(true, localizer["MoveSuccess"].Value);

    }

    /// <summary>
    /// Lists the organize children of an id as id/title pairs for a sort dialog whose result goes
    /// back through SaveSort.
    /// </summary>
    [HttpGet("GetSortItems")]
    [ApiValidate]
    public string GetSortItems()
    {
        string id = Request.Querys("id");
        if (!id.IsGuid(out Guid idGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["IdError"].Value);
        }
        List<Organize> organizes = new Business.Organize().GetChilds(idGuid);
        JArray returnArray = new JArray();
        foreach (Organize item in organizes)
        {
            JObject jo = new JObject{
                {"id",item.Id},
                {"title",item.Name}
            };
            returnArray.Add(jo);
        }
        return Tools.GetReturnJsonString(0, "", returnArray);
    }

    /// <summary>
    /// Sorts organizes in the posted order with Sort = (i + 1) * 5, where i counts every piece of
    /// the list, so skipped pieces leave gaps. Example: "a,x,b" with x not a Guid gives a 5 and b
    /// 15. All found organizes are saved in one Update call.
    /// </summary>
    [HttpPost("SaveSort")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveSort()
    {
        Business.Organize organizeBll = new Business.Organize();
        string ids = Request.Forms("ids");
        List<Organize> organizes = new List<Organize>();
        string[] idsStr = ids.Split(',');
        for (int i = 0; i < idsStr.Length; i++)
        {
            string? item = idsStr[i];
            if (item.IsGuid(out Guid guid))
            {
                Organize? organizeModel = organizeBll.Get(guid);
                if (organizeModel != null)
                {
                    organizeModel.Sort = (i + 1) * 5;
                    organizes.Add(organizeModel);
                }
            }
        }
        organizeBll.Update(organizes.ToArray());
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }

    /// <summary>
    /// Pushes organizes and then users to Enterprise WeChat, but only when both config switches are
    /// on. Each sync step reports "1" for success and any other text is its error message.
    /// </summary>
    [HttpGet("SyncToEnterpriseWeChat")]
    [ApiValidate]
    public string SyncToEnterpriseWeChat()
    {
        if (!Config.EnterpriseWeChatIsUse)
        {
            return Tools.GetReturnJsonString(false, localizer["NoEnabledWeChat"].Value);
        }
        if (!Config.EnterpriseWeChatIsSyncOrganize)
        {
            return Tools.GetReturnJsonString(false, localizer["NoEnabledWeChatSync"].Value);
        }
        Business.EnterpriseWeChat.Organize organizeBll = new Business.EnterpriseWeChat.Organize();
        string result = organizeBll.DeptBatchUpdate();
        // Users are only synced after the department sync returned "1"; otherwise that step's text
        // is returned as the failure message.
        if (!"1".Equals(result))
        {
            return Tools.GetReturnJsonString(false, result);
        }
        // The final success flag is whether the user sync returned "1", and its raw result text is
        // the message either way.
        string result1 = organizeBll.UserBatchUpdate();
        return Tools.GetReturnJsonString("1".Equals(result1), result1);
    }

    /// <summary>
    /// Returns a user with InOrg and InWorkGroup display fields. The id may be a user id or a
    /// relation id, since part-time tree nodes carry relation ids; when no user has the id, the
    /// relation's user is used.
    /// </summary>
    [HttpGet("GetUser")]
    [ApiValidate]
    public string GetUser()
    {
        string id = Request.Querys("id");
        if (!id.IsGuid(out var idGuid))
        {
            return Tools.GetReturnJsonString(0, "");
        }
        Business.User userBll = new Business.User();
        User? userModel = userBll.Get(idGuid);
        if (userModel == null)
        {
            OrganizeUser? ouModel = new Business.OrganizeUser().Get(idGuid);
            if (ouModel != null)
            {
                userModel = userBll.Get(ouModel.UserId);
            }
        }
        if (userModel == null)
        {
            return Tools.GetReturnJsonString(0, "");
        }
        JObject jo = JObject.FromObject(userModel);
        jo.Add("InOrg", userBll.GetOrganizesShowHtml(userModel.Id, false, false));
        jo.Add("InWorkGroup", userBll.GetWorkGroupsName(userModel.Id));
        return Tools.GetReturnJsonString(0, "", null, jo);
    }

    /// <summary>
    /// Returns the signed-in user as data, or an empty object when there is none, always with code
    /// 0.
    /// </summary>
    [HttpGet("GetCurrentUser")]
    [ApiValidate]
    public string GetCurrentUser()
    {
        User? user = Current.GetUser(Request);
        if (user == null)
        {
            return Tools.GetReturnJsonString(0, "", null, new JObject());
        }
        return Tools.GetReturnJsonString(0, "", null, user.ToJObject());
    }

    /// <summary>
    /// Gives the signature image source for the userid query, or for the signed-in user when userid
    /// is not a Guid. The source travels in the message field and the user id in the data.
    /// </summary>
    [HttpGet("GetUserSignImgSrc")]
    [ApiValidate]
    public string GetUserSignImgSrc()
    {
        string userId = Request.Querys("userid");
        Business.User userBll = new Business.User();
        User? userModel;
        if (userId.IsGuid(out Guid userIdGuid))
        {
            userModel = userBll.Get(userIdGuid);
        }
        else
        {
            userModel = Current.GetUser(Request);
        }
        if (userModel == null)
        {
            return Tools.GetReturnJsonString(false, string.Empty);
        }
        string src = userBll.GetSignSrcVue(userModel.Id.ToString(), userModel.Name);
        return Tools.GetReturnJsonString(true, src, null, new JObject {
            { "value",userModel.Id.ToString()}
        });
    }

    /// <summary>
    /// Resets the signature image of the signed-in user, passing the user's id and name to
    /// ResetSignSrcVue.
    /// </summary>
    [HttpGet("ResetUserSignImg")]
    [ApiValidate]
    public string ResetUserSignImg()
    {
        User user = Current.GetUser(Request);
        new Business.User().ResetSignSrcVue(user.Id.ToString(), user.Name);
        return Tools.GetReturnJsonString(true, localizer["ResetSuccess"].Value);
    }

    /// <summary>
    /// Success is true only when GetHeadImageSrcVue returned a non-blank source for the signed-in
    /// user.
    /// </summary>
    [HttpGet("GetUserHeaderImgSrc")]
    [ApiValidate]
    public string GetUserHeaderImgSrc()
    {
        string imgsrc = new Business.User().GetHeadImageSrcVue(Current.GetUser(Request), Config.ContentRootPath);
        return Tools.GetReturnJsonString(!imgsrc.IsNullOrWhiteSpace(), imgsrc);
    }


    /// <summary>
    /// Saves an uploaded avatar for the signed-in user. The img field is expected as a data URL,
    /// text then a comma then base64, so the piece after the first comma is decoded. Each save
    /// writes a new timestamped file into a folder named after the user's lowercase id; older files
    /// stay.
    /// </summary>
    [HttpPost("SaveUserHeaderImg")]
    [ApiValidate]
    public string SaveUserHeaderImg()
    {
        Guid userId = Current.GetUserId(Request);
        if (userId.IsEmptyGuid())
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
        }
        string img = Request.Forms("img");
        var imgarr = img.Split(',');
        // A value without a comma makes imgarr[1] throw, and bad base64 makes FromBase64String
        // throw; neither is caught here.
        byte[] arr = Convert.FromBase64String(imgarr[1]);
        using MemoryStream ms2 = new MemoryStream(arr, 0, arr.Length);
        ms2.Write(arr, 0, arr.Length);

        using System.Drawing.Image headImage = System.Drawing.Image.FromStream(ms2);

        // The timestamp only goes down to seconds, so two saves within the same second write the
        // same file name.
        string fileName = "header-" + DateTime.Now.ToString("yyMMddHHmmss");
        string filePath = Config.ContentRootPath + "/wwwroot/lorberia-files/user-headers/" + userId.ToLowerString() + "/";
        Directory.CreateDirectory(filePath);
        headImage.Save(filePath + fileName + ".png");
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }

    /// <summary>
    /// Clears the signed-in user's avatars by deleting the per-user folder and everything in it; a
    /// missing folder is still reported as success.
    /// </summary>
    [HttpGet("ResetUserHeaderImg")]
    [ApiValidate]
    public string ResetUserHeaderImg()
    {
        Guid userId = Current.GetUserId(Request);
        if (userId.IsEmptyGuid())
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
        }
        string filePath = Config.ContentRootPath + "/wwwroot/lorberia-files/user-headers/" + userId.ToLowerString() + "/";
        if (Directory.Exists(filePath))
        {
            Directory.Delete(filePath, true);
        }

        return Tools.GetReturnJsonString(true, localizer["OperationSuccess"].Value);
    }

    /// <summary>
    /// Suggests a free account name from the posted name converted with ToPinYing. CheckAccount
    /// returning true means taken, so digits 1, 2, … are appended until a free one is found.
    /// Example: if the base and base1 are taken, base2 is returned.
    /// </summary>
    [HttpPost("GetInitAccount")]
    [ApiValidate(Url = "/system/organize/index")]
    public string GetInitAccount()
    {
        string name = Request.Forms("name");

        string initAccount = name.ToPinYing();
        string account = initAccount;
        Business.User userBll = new Business.User();
        int n = 0;
        while (userBll.CheckAccount(account))
        {
            account = initAccount + (++n).ToString();
        }
        return Tools.GetReturnJsonString(true, account);
    }

    /// <summary>
    /// Adds or updates a user posted as a form-bound model. Update runs when isadd is not "1" and
    /// the id query is a Guid. Otherwise a parentid Guid is needed, and the user is added with a
    /// main relation to that organize. Both paths reject an account already held by another user.
    /// </summary>
    [HttpPost("SaveUser")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveUser([FromForm] User userModel)
    {
        Business.User userBll = new Business.User();
        bool isAdd = "1".Equals(Request.Querys("isadd"));
        string id = Request.Querys("id");
        string parentId = Request.Querys("parentid");
        if (!isAdd && id.IsGuid(out Guid idGuid))
        {
            // The uniqueness check excludes the posted Id, so keeping the user's own account
            // passes.
            if (userBll.CheckAccount(userModel.Account, userModel.Id))
            {
                return Tools.GetReturnJsonString(false, localizer["AccountUsed"].Value);
            }
            User? oldUserModel = userBll.Get(idGuid);
            userBll.Update(userModel);
            Business.Log.Add("修改了人员-" + userModel.Name, "", Business.Log.Type.系统日志, oldUserModel?.ToString() ?? "", userModel.ToString()
            , ""
            , ""
            , ""
            , ""
            , ""
            , "");
        }
        else if (parentId.IsGuid(out Guid parentIdGuid))
        {
            // A new Id is made before the account check, so the exclusion matches no existing
            // user, and before GetInitPassword, which takes the Id as input.
            userModel.Id = Guid.NewGuid();
            if (userBll.CheckAccount(userModel.Account, userModel.Id))
            {
                return Tools.GetReturnJsonString(false, localizer["AccountUsed"].Value);
            }
            // The new relation has IsMain 1, which makes this organize the user's main one for the
            // part-time checks elsewhere; its Sort comes from GetMaxSort of the organize.
            userModel.Password = userBll.GetInitPassword(userModel.Id);
            OrganizeUser relationModel = new OrganizeUser
            {
                Id = Guid.NewGuid(),
                IsMain = 1,
                OrganizeId = parentIdGuid,
                Sort = new Business.OrganizeUser().GetMaxSort(parentIdGuid),
                UserId = userModel.Id
            };
            userBll.Add(userModel, relationModel);
            Business.Log.Add("添加了人员-" + userModel.Name, userModel.ToString(), Business.Log.Type.系统日志, "", "", "", "", "", "", "", "");
        }
        else
        {
            return Tools.GetReturnJsonString(false, localizer["UserSaveFailIdError"].Value);
        }
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }

    /// <summary>
    /// Checks whether an account name is free for the user in the id query. The outcome is in the
    /// inner success/msg object, while the outer code is always 0; only a blank value fails at the
    /// outer level. The value is trimmed just for the check.
    /// </summary>
    [HttpPost("ValidAccount")]
    [ApiValidate]
    public string ValidAccount()
    {
        string id = Request.Querys("id");
        string account = Request.Forms("value");
        if (account.IsNullOrWhiteSpace())
        {
            return Tools.GetReturnJsonString(false, localizer["AccountNotEmpty"].Value);
        }
        JObject jo = new JObject();
        if (!new Business.User().CheckAccount(account.Trim(), id.ToGuid()))
        {
            jo.Add("success", true);
            jo.Add("msg", string.Empty);

        }
        else
        {
            jo.Add("success", false);
            jo.Add("msg", localizer["AccountUsed"].Value);
        }

        return Tools.GetReturnJsonString(0, "", null, jo);
    }

    /// <summary>
    /// Deletes a user by the form id; only the id format is checked here.
    /// </summary>
    [HttpPost("DeleteUser")]
    [ApiValidate(Url = "/system/organize/index")]
    public string DeleteUser()
    {
        string id = Request.Forms("id");
        if (!id.IsGuid(out Guid idGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["UserIdError"].Value);
        }
        new Business.User().Delete(idGuid);
        return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value);
    }

    /// <summary>
    /// Moves a user to another organize. With parttiem "1" it adds an IsMain 0 relation in the
    /// target and leaves the existing relations as they are. Otherwise every main relation is
    /// pointed at the target with a new Sort. Both ids must parse and both records exist before
    /// anything is written.
    /// </summary>
    [HttpPost("SaveMoveUser")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveMoveUser()
    {
        string id = Request.Forms("id");
        string toid = Request.Forms("toid");
        bool parttiem = "1".Equals(Request.Forms("parttiem"));
        if (!id.IsGuid(out Guid idGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["UserIdError"].Value);
        }
        if (!toid.IsGuid(out Guid toidGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["TransforToOrgIdError"].Value);
        }
        Business.User userBll = new Business.User();
        User? userModel = userBll.Get(idGuid);
        if (userModel == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundTransforUser"].Value);
        }
        Business.Organize organizeBll = new Business.Organize();
        Organize? organizeModel = organizeBll.Get(toidGuid);
        if (organizeModel == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundTransforOrg"].Value);
        }
        Business.OrganizeUser ouBll = new Business.OrganizeUser();
        if (parttiem)
        {
            OrganizeUser relationModel = new OrganizeUser()
            {
                Id = Guid.NewGuid(),
                IsMain = 0,
                OrganizeId = toidGuid,
                Sort = ouBll.GetMaxSort(toidGuid),
                UserId = idGuid
            };
            ouBll.Add(relationModel);
        }
        else
        {
            // Every relation of the user goes to Update with an int flag: 2 for a rewritten main
            // relation and 0 for the others. What the flags do is up to Update.
            List<Tuple<OrganizeUser, int>> users = new List<Tuple<OrganizeUser, int>>();
            List<OrganizeUser> ous = ouBll.GetListByUserId(idGuid);
            foreach (OrganizeUser ou in ous)
            {
                if (ou.IsMain == 1)
                {
                    ou.OrganizeId = toidGuid;
                    ou.Sort = ouBll.GetMaxSort(toidGuid);
                    users.Add(new Tuple<OrganizeUser, int>(ou, 2));
                }
                else
                {
                    users.Add(new Tuple<OrganizeUser, int>(ou, 0));
                }
            }
            ouBll.Update(users);
        }
        Business.Log.Add("调动了人员-" + idGuid + "-" + userModel.Name + (parttiem ? "-兼任" : ""), "调往：" + organizeModel.ToString()
            , Business.Log.Type.系统日志, "", "", "", "", "", "", "", "");
        return Tools.GetReturnJsonString(true, localizer["TransforSuccess"].Value);
    }

    /// <summary>
    /// Resets a user's password through InitUserPassword; the reply shows Config.InitUserPassword
    /// after the localized prefix.
    /// </summary>
    [HttpPost("InitPassword")]
    [ApiValidate(Url = "/system/organize/index")]
    public string InitPassword()
    {
        string id = Request.Forms("id");
        if (!id.IsGuid(out Guid idGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["UserIdError"].Value);
        }
        new Business.User().InitUserPassword(idGuid);
        return Tools.GetReturnJsonString(true, localizer["PasswordInitAs"].Value + Config.InitUserPassword);
    }
    /// <summary>
    /// Changes the signed-in user's password: the old password is hashed with GetMD5Password for
    /// the user's id and must equal the stored value. The new one is hashed the same way before
    /// saving.
    /// </summary>
    [HttpPost("SaveEditPass")]
    [ApiValidate]
    public string SaveEditPass()
    {
        string oldPass = Request.Forms("OldPass");
        string newPass = Request.Forms("NewPass");
        User? user = Current.GetUser(Request);
        if (user == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
        }
        Business.User userBll = new Business.User();
        if (!user.Password.Equals(userBll.GetMD5Password(user.Id, oldPass)))
        {
            return Tools.GetReturnJsonString(false, localizer["OldPasswordError"].Value);
        }
        user.Password = userBll.GetMD5Password(user.Id, newPass);
        userBll.Update(user);
        return Tools.GetReturnJsonString(true, localizer["PasswordModifySuccess"].Value);
    }

    /// <summary>
    /// Updates only the six contact fields of the signed-in user, each trimmed; every other field
    /// keeps its loaded value.
    /// </summary>
    [HttpPost("SaveUserInfo")]
    [ApiValidate]
    public string SaveUserInfo()
    {
        User? user = Current.GetUser(Request);
        if (user == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundCurrentUser"].Value);
        }
        user.Tel = Request.Forms("Tel").Trim();
        user.Mobile = Request.Forms("Mobile").Trim();
        user.Fax = Request.Forms("Fax").Trim();
        user.Email = Request.Forms("Email").Trim();
        user.QQ = Request.Forms("QQ").Trim();
        user.OtherTel = Request.Forms("OtherTel").Trim();
        new Business.User().Update(user);
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }

    /// <summary>
    /// Lists the work a user can hand over, with a count for each kind in the title and a fixed key
    /// in value. An unknown userid returns failure before any count is queried.
    /// </summary>
    [HttpGet("GetWorkGivetoInfo")]
    [ApiValidate(Url = "/system/organize/index")]
    public string GetWorkGivetoInfo()
    {
        string userid = Request.Querys("userid");
        Business.User userBll = new Business.User();
        User? userModel = userBll.Get(userid.ToGuid());
        JObject jo = new JObject();
        if (userModel == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundUser"].Value);
        }
        jo.Add("UserName", userModel.Name);
        JArray jarray = new JArray{
            new JObject{
                {"value","todo"},
                {"title",localizer["Todo"].Value+"（"+new Business.FlowTask().GetWaitTaskCount(userModel.Id)+"）"}
            },
            new JObject{
                {"value","completeditems"},
                {"title",localizer["Completed"].Value+"（"+new Business.FlowTask().GetCompletedTaskCount(userModel.Id)+"）"}
            },
            new JObject{
                {"value","docs"},
                {"title",localizer["Documents"].Value+"（"+new Business.Doc().GetDocCount(userModel.Id)+"）"}
            },
            new JObject{
                {"value","flowmanage"},
                {"title",localizer["ManagementFlows"].Value+"（"+new Business.Flow().GetManageCount(userModel.Id)+"）"}
            },
            new JObject{
                {"value","flowinstancemanage"},
                {"title",localizer["ManagementFlowInstances"].Value+"（"+new Business.Flow().GetInstanceManageCount(userModel.Id)+"）"}
            },
            new JObject{
                {"value","formmanage"},
                {"title",localizer["ManagementForms"].Value+"（"+new Business.Form().GetManageCount(userModel.Id)+"）"}
            },
            new JObject{
                {"value","flowentrusts"},
                {"title",localizer["NoEndFlowAgent"].Value+"（"+new Business.FlowEntrust().GetNoEndEntrustCount(userModel.Id)+"）"}
            }
        };
        jo.Add("WorkItems", jarray);
        return Tools.GetReturnJsonString(true, string.Empty, null, jo);
    }

    /// <summary>
    /// Hands a user's work to a receiver. The receiver value may carry the u_ prefix, which is
    /// removed before parsing; the Jobs1 list must not be blank and goes as posted to JobGoto,
    /// whose bool result picks the message.
    /// </summary>
    [HttpPost("SaveUserWorkGiveto")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveUserWorkGiveto()
    {
        string userId = Request.Forms("UserId");
        string receiveId = Request.Forms("Receiver");
        string joblist = Request.Forms("Jobs1");
        if (!userId.IsGuid(out Guid userIdGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["TransforUserIdError"].Value);
        }
        if (!receiveId.RemoveUserPrefix().IsGuid(out Guid receiveIdGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["ReceiverIdError"].Value);
        }
        if (joblist.IsNullOrWhiteSpace())
        {
            return Tools.GetReturnJsonString(false, localizer["TransforWorkEmpty"].Value);
        }
        bool result = new Business.User().JobGoto(userIdGuid, receiveIdGuid, joblist);
        return Tools.GetReturnJsonString(result, result ? localizer["TransforSuccess1"].Value : localizer["TransforFail"].Value);
    }

    /// <summary>
    /// Builds the work-group tree: one root node and, under it, every group from GetAll. The root
    /// is the group named by rootid when it exists, and otherwise a made-up node with the localized
    /// title. With loadusers, groups whose Members are not blank get an empty childs array so
    /// GetWorkGroupTreeChildsJson can fill them.
    /// </summary>
    [HttpPost("GetWorkGroupTreeJson")]
    [ApiValidate]
    public string GetWorkGroupTreeJson()
    {
        Business.WorkGroup groupBll = new Business.WorkGroup();
        string rootId = Request.Querys("rootid");
        bool loadusers = "1".Equals(Request.Querys("loadusers"));
        bool showroot = rootId.IsNullOrWhiteSpace() || "1".Equals(Request.Querys("showroot"));
        WorkGroup? groupModel = null;
        JObject? rootModel = null;
        if (rootId.IsGuid(out Guid rootGuid))
        {
            groupModel = groupBll.Get(rootGuid);
        }
        else
        {
            // Only an unparseable rootid gets a fresh Guid; a valid but unknown rootid keeps its
            // value, so the children still point at it under the made-up title.
            rootGuid = Guid.NewGuid();
        }
        if (groupModel == null)
        {
            rootModel = new JObject{
                    {"id",rootGuid},
                    {"parentId",Guid.Empty},
                    {"title",localizer["Wrokgroup"].Value},
                    {"type",-1},
                    {"current",false},
                    {"ico","icon-account-multiple"}
                };
        }
        else
        {
            rootModel = new JObject{
                    {"id",groupModel.Id},
                    {"parentId",Guid.Empty},
                    {"title",groupModel.Name},
                    {"type",5},
                    {"current",false},
                    {"ico","icon-account-multiple"}
                };
        }
        List<WorkGroup> gAll = groupBll.GetAll();
        JArray jchilds = new JArray();
        foreach (WorkGroup item in gAll)
        {
            JObject jChild = new JObject {
                {"id",item.Id},
                {"parentId",rootGuid},
                {"title",item.Name},
                {"type",5},
                {"current",false},
                {"ico",string.Empty}
            };
            if (loadusers && !item.Members.IsNullOrWhiteSpace())
            {
                jChild.Add("open", false);
                jChild.Add("childs", new JArray());
            }
            jchilds.Add(jChild);
        }
        JArray returnArray = new JArray();
        // Without showroot the group list itself is returned and the root node is dropped.
        if (showroot)
        {
            rootModel.Add("open", true);
            rootModel.Add("childs", jchilds);
            returnArray.Add(rootModel);
        }
        else
        {
            returnArray = jchilds;
        }
        return Tools.GetReturnJsonString(0, "", returnArray);
    }

    /// <summary>
    /// Lazy loader for a work group: returns its users from GetAllUsers as user nodes without a
    /// leaf key; an invalid parentid gives an empty array.
    /// </summary>
    [HttpGet("GetWorkGroupTreeChildsJson")]
    [ApiValidate]
    public string GetWorkGroupTreeChildsJson()
    {
        Business.WorkGroup groupBll = new Business.WorkGroup();
        string parentid = Request.Querys("parentid");
        if (!parentid.IsGuid(out Guid parentGuid))
        {
            return Tools.GetReturnJsonString(0, "", new JArray());
        }
        List<User> users = groupBll.GetAllUsers(parentGuid);
        JArray returnArray = new JArray();
        if (users.Count > 0)
        {
            foreach (User userModel in users)
            {
                JObject child = new JObject{
                    {"id",userModel.Id},
                    {"parentId",parentGuid},
                    {"title",userModel.Name},
                    {"type",4},
                    {"current",false},
                    {"ico",userModel.Sex==1?"icon-face-woman":"icon-account-tie"}
                };
                returnArray.Add(child);
            }
        }
        return Tools.GetReturnJsonString(0, "", returnArray);
    }
    /// <summary>
    /// Lists an organize's relations for a user sort dialog. Item ids are relation ids, not user
    /// ids, which is what SaveUserSort expects back.
    /// </summary>
    [HttpGet("GetUserSortItems")]
    [ApiValidate]
    public string GetUserSortItems()
    {
        string id = Request.Querys("id");
        if (!id.IsGuid(out Guid organizeid))
        {
            return Tools.GetReturnJsonString(false, localizer["OrderOrgIdError"].Value);
        }
        Business.OrganizeUser ouBll = new Business.OrganizeUser();
        Business.User userBll = new Business.User();
        List<OrganizeUser> ouModel = ouBll.GetListByOrganizeId(organizeid);
        JArray returnArray = new JArray();
        foreach (OrganizeUser item in ouModel)
        {
            JObject jo = new JObject{
                {"id",item.Id},
                {"title",userBll.GetName(item.UserId)}
            };
            returnArray.Add(jo);
        }
        return Tools.GetReturnJsonString(0, "", returnArray);
    }

    /// <summary>
    /// Sorts relations in the posted order. n only grows for relations that exist, so the values
    /// have no gaps: "r1,bad,r2" gives r1 5 and r2 10. The raw ids string is logged.
    /// </summary>
    [HttpPost("SaveUserSort")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveUserSort()
    {
        string ids = Request.Forms("ids");
        Business.OrganizeUser ouBll = new Business.OrganizeUser();
        List<OrganizeUser> ouModels = new List<OrganizeUser>();
        int n = 0;
        foreach (string item in ids.Split(','))
        {
            if (item.IsGuid(out Guid guid))
            {
                OrganizeUser? ouModel = ouBll.Get(guid);
                if (ouModel != null)
                {
                    ouModel.Sort = (++n) * 5;
                    ouModels.Add(ouModel);
                }
            }
        }
        ouBll.Update(ouModels.ToArray());
        Business.Log.Add("保存了人员排序", ids, Business.Log.Type.系统日志);
        return Tools.GetReturnJsonString(true, localizer["SaveOrderSuccess"].Value);
    }

    /// <summary>
    /// Sorts an organize's users by posted user ids, not relation ids. Each id is matched against
    /// the relations of that organize, loaded first, and a match gets the next multiple of 5.
    /// Relations not named keep their old Sort and are still passed to Update, since the list was
    /// loaded whole.
    /// </summary>
    [HttpPost("SaveUserSortEle")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveUserSortEle()
    {
        string organizeid = Request.Querys("organizeid");
        string ids = Request.Forms("ids");
        if (!organizeid.IsGuid(out Guid organizeidGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["OrderOrgIdError"].Value);
        }
        Business.OrganizeUser ouBll = new Business.OrganizeUser();
        List<OrganizeUser> ouModels = ouBll.GetListByOrganizeId(organizeidGuid);
        int n = 0;
        foreach (string item in ids.Split(','))
        {
            if (item.IsGuid(out Guid userId))
            {
                OrganizeUser? ouModel = ouModels.Find(p => p.UserId == userId);
                if (ouModel != null)
                {
                    ouModel.Sort = (++n) * 5;
                    ouModels.Add(ouModel);
                }
            }
        }
        ouBll.Update(ouModels.ToArray());
        Business.Log.Add("保存了人员排序", ids, Business.Log.Type.系统日志);
        return Tools.GetReturnJsonString(true, localizer["SaveOrderSuccess"].Value);
    }

    /// <summary>
    /// Returns a work group with OrgTitle, which pairs each non-blank piece of its Members list
    /// with the names from GetNames.
    /// </summary>
    [HttpGet("GetWorkGroup")]
    [ApiValidate]
    public string GetWorkGroup()
    {
        string id = Request.Querys("id");
        if (!id.IsGuid(out Guid idGuid))
        {
            return Tools.GetReturnJsonString(0, "");
        }
        Business.WorkGroup groupBll = new Business.WorkGroup();
        WorkGroup? groupModel = groupBll.Get(idGuid);
        if (groupModel == null)
        {
            return Tools.GetReturnJsonString(0, "");
        }
        JObject jo = JObject.FromObject(groupModel);
        JArray jarray = new JArray();
        Business.Organize organizeBll = new Business.Organize();
        foreach (string members in groupModel.Members.Split(','))
        {
            if (!members.IsNullOrWhiteSpace())
            {
                JObject jchild = new JObject{
                    {"value",members},
                    {"title",organizeBll.GetNames(members,"、")}
                };
                jarray.Add(jchild);
            }

        }
        jo.Add("OrgTitle", jarray);
        return Tools.GetReturnJsonString(0, "", null, jo);
    }
    /// <summary>
    /// Adds or updates a work group posted as a form-bound model. Update runs when isadd is not "1"
    /// and id is a Guid. Otherwise the group gets a new Id, a Sort from GetMaxSort and an IntId
    /// from ToInt on the new Id before Add.
    /// </summary>
    [HttpPost("SaveWorkGroup")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveWorkGroup([FromForm] WorkGroup workGroupModel)
    {
        Business.WorkGroup groupBll = new Business.WorkGroup();

        bool isAdd = "1".Equals(Request.Querys("isadd"));
        string id = Request.Querys("id");
        if (!isAdd && id.IsGuid(out Guid idGuid))
        {
            WorkGroup? oldModel = groupBll.Get(idGuid);
            groupBll.Update(workGroupModel);
            Business.Log.Add("修改了工作组-" + workGroupModel.Name, "", Business.Log.Type.系统日志, oldModel?.ToString() ?? "", workGroupModel.ToString());
        }
        else
        {
            workGroupModel.Id = Guid.NewGuid();
            workGroupModel.Sort = groupBll.GetMaxSort();
            workGroupModel.IntId = workGroupModel.Id.ToInt();
            groupBll.Add(workGroupModel);
            Business.Log.Add("添加了工作组-" + workGroupModel.Name, workGroupModel.ToString(), Business.Log.Type.系统日志);
        }
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }

    [HttpPost("DeleteWorkGroup")]
    [ApiValidate(Url = "/system/organize/index")]
    public string DeleteWorkGroup()
    {
        string id = Request.Forms("id");
        if (!id.IsGuid(out Guid idGuid))
        {
            return Tools.GetReturnJsonString(false, localizer["WorkgroupIdError"].Value);
        }
        Business.WorkGroup groupBll = new Business.WorkGroup();
        // The group is read first so that a missing one returns its own message and the log can
        // hold the deleted record's text.
        WorkGroup? delModel = groupBll.Get(idGuid);
        if (delModel == null)
        {
            return Tools.GetReturnJsonString(false, localizer["NotFoundDeleteWorkgroup"].Value);
        }
        new Business.WorkGroup().Delete(delModel);
        Business.Log.Add("删除了工作组-" + delModel.Name, delModel.ToString(), Business.Log.Type.系统日志);
        return Tools.GetReturnJsonString(true, localizer["DeleteSuccess"].Value);
    }
    /// <summary>
    /// Same ordering rule as SaveUserSort: only found groups advance n, so the Sort values are 5,
    /// 10, 15 and so on with no gaps.
    /// </summary>
    [HttpPost("SaveWorkGroupSort")]
    [ApiValidate(Url = "/system/organize/index")]
    public string SaveWorkGroupSort()
    {
        string ids = Request.Forms("ids");
        Business.WorkGroup groupBll = new Business.WorkGroup();
        List<WorkGroup> groupModels = new List<WorkGroup>();
        int n = 0;
        foreach (string item in ids.Split(','))
        {
            if (item.IsGuid(out Guid guid))
            {
                WorkGroup? groupModel = groupBll.Get(guid);
                if (groupModel != null)
                {
                    groupModel.Sort = (++n) * 5;
                    groupModels.Add(groupModel);
                }
            }
        }
        groupBll.Update(groupModels.ToArray());
        Business.Log.Add("保存了工作组排序", ids, Business.Log.Type.系统日志);
        return Tools.GetReturnJsonString(true, localizer["SaveOrderSuccess"].Value);
    }
    /// <summary>
    /// Returns a user's menu. A valid id query gives that user's menu in manage mode; otherwise the
    /// signed-in user's menu is given with manage mode off, and an empty user id gives an empty
    /// array.
    /// </summary>
    [HttpGet("GetUserMenu")]
    [ApiValidate]
    public string GetUserMenu()
    {
        string userId = Request.Querys("id");
        bool isManage = true;
        if (!userId.IsGuid(out Guid userGuid))
        {
            userGuid = Current.GetUserId(Request);
            isManage = false;
        }
        if (userGuid.IsEmptyGuid())
        {
            return Tools.GetReturnJsonString(0, "", new JArray());
        }
        JArray jarray = new Business.Menu().GetUserMenuJson(userGuid, "", isManage);
        return Tools.GetReturnJsonString(0, "", jarray);
    }

    /// <summary>
    /// Stores the signed-in user's shortcut list from the menus JSON array. Each element must be an
    /// object with an id; non-Guid ids are skipped. Bad JSON or a non-object element makes
    /// JArray.Parse or the JObject cast throw.
    /// </summary>
    [HttpPost("SaveUserShortuct")]
    [ApiValidate]
    public string SaveUserShortuct()
    {
        string menus = Request.Forms("menus");
        JArray jarray = JArray.Parse(menus);
        Business.UserShortcut bll = new Business.UserShortcut();
        List<UserShortcut> datas = new List<UserShortcut>();
        Guid userId = Current.GetUserId(Request);
        int n = 1;
        foreach (JObject item in jarray)
        {
            string idStr = item.Value<string>("id")!;
            if (idStr.IsGuid(out Guid id))
            {
                // n only advances for valid ids, so stored Sort values run 5, 10, 15 in the posted
                // order; Add takes the whole array together with the user id.
                datas.Add(new UserShortcut
                {
                    Id = Guid.NewGuid(),
                    MenuId = id,
                    UserId = userId,
                    Sort = (n++) * 5
                });
            }
        }
        bll.Add(datas.ToArray(), userId);
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }


    /// <summary>
    /// Lists the signed-in user's shortcuts with menu titles in the current request language; a
    /// shortcut whose menu no longer exists is left out.
    /// </summary>
    [HttpGet("GetUserShortuct")]
    [ApiValidate]
    public string GetUserShortuct()
    {
        Guid userId = Current.GetUserId(Request);
        List<UserShortcut> uss = new Business.UserShortcut().GetListByUserId(userId);
        string lang= Utility.Tools.GetCurrentLanguage(HttpContext); 
        Business.Menu menuBLL = new Business.Menu();
        JArray jarray = new JArray();
        foreach (UserShortcut item in uss)
        {
            var menuModel= menuBLL.Get(item.MenuId);
            if(menuModel != null){
            jarray.Add(new JObject{
                {"id",item.MenuId.ToString()},
                {"title",menuBLL.GetLanguageTitle(menuModel,lang)}
            });
            }
        }
        return Tools.GetReturnJsonString(0, "", jarray);
    }


    /// <summary>
    /// Returns the child menus under parentid for a user; both ids must be Guids, or an empty array
    /// comes back.
    /// </summary>
    [HttpGet("GetChildsUserMenu")]
    [ApiValidate]
    public string GetChildsUserMenu()
    {
        string userid = Request.Querys("id");
        string parentid = Request.Querys("parentid");
        if (!userid.IsGuid(out Guid userGuid) || !parentid.IsGuid(out Guid parentGuid))
        {
            return Tools.GetReturnJsonString(0, "", new JArray());
        }
        JArray jarray = new Business.Menu().GetUserMenuChildJson(userGuid, parentGuid);
        return Tools.GetReturnJsonString(0, "", jarray);
    }

    /// <summary>
    /// Lists year options from the earliest stored work-date year up to and including next year.
    /// Example: if the earliest stored year is two before the current one, four years are listed.
    /// </summary>
    [HttpGet("GetWorkDateYearOptions")]
    [ApiValidate]
    public string GetWorkDateYearOptions()
    {
        Business.WorkDate workDateBll = new Business.WorkDate();
        int minYear = workDateBll.GetMinYear();
        JArray returnArray = new JArray();
        for (int y = minYear; y < DateExtensions.Now.Year + 2; y++)
        {
            returnArray.Add(new JObject
            {
                {"value",y},
                {"title",y}
            });
        }
        return Tools.GetReturnJsonString(0, "", returnArray);
    }

    /// <summary>
    /// Builds a calendar for one year: 12 months, each 6 rows of 7 cells with Monday as column 1
    /// and Sunday as column 7. Cells before the first day and after the last hold {"day": ""}, and
    /// real days carry iswork. A year of 0 or a non-number returns an empty object.
    /// </summary>
    [HttpGet("GetWorkDateDays")]
    [ApiValidate]
    public string GetWorkDateDays()
    {
        int year = Request.Querys("year").ToInt(0);
        if (year == 0)
        {
            return Tools.GetReturnJsonString(0, "", null, new JObject());
        }
        List<WorkDate> workDates = new Business.WorkDate().GetYearList(year);
        JArray returnArray = new JArray();
        for (int m = 1; m <= 12; m++)
        {
            JObject monthObj = new JObject();
            JArray monthArray = new JArray();
            DateTime mdt = new DateTime(year, m, 1);
            // Last day of the month: step to the same day next month, then back one day. Example:
            // February in a non-leap year gives 28.
            int monthDays = mdt.AddMonths(1).AddDays(-1).Day;
            int nextdays = 1;
            // Six rows always fit: a 31-day month that starts on a Sunday puts day 1 in the first
            // row and days 2–31 in the next five.
            for (int w = 1; w <= 6; w++)
            {
                JArray daysArray = new JArray();
                for (int d = 1; d <= 7; d++)
                {
                    if (nextdays > monthDays)
                    {
                        daysArray.Add(new JObject { { "day", "" } });
                        continue;
                    }
                    DateTime date = new DateTime(year, m, nextdays);
                    // DayOfWeek formatted with "d" gives its number, Sunday 0 to Saturday 6;
                    // Sunday is moved to 7 so the numbers line up with the columns.
                    int week = date.DayOfWeek.ToString("d").ToInt(int.MinValue);
                    if (week == 0) week = 7;
                    // A day is only placed when its weekday equals the column; otherwise the cell
                    // stays blank and nextdays does not advance. Example: a month starting on a
                    // Wednesday leaves columns 1 and 2 blank and places day 1 in column 3.
                    if (week != d)
                    {
                        daysArray.Add(new JObject { { "day", "" } });
                        continue;
                    }
                    int workday = 1;
                    // With nothing stored for the year, Saturdays and Sundays are shown as days
                    // off and all other days as working days.
                    if (workDates.Count == 0)
                    {
                        if (week == 6 || week == 7)
                        {
                            workday = 0;
                        }
                    }
                    else
                    {
                        // Once any date is stored for the year, each day uses its stored IsWork
                        // and unstored days count as working. The match is exact DateTime
                        // equality, so stored values need a midnight time to match.
                        WorkDate? workDateModel = workDates.Find(p => p.WorkDay == date);
                        workday = workDateModel != null ? workDateModel.IsWork : 1;
                    }
                    daysArray.Add(new JObject { { "day", nextdays }, { "iswork", workday } });
                    nextdays++;
                }
                monthArray.Add(new JObject { { "days", daysArray } });
            }
            monthObj.Add("month", m);
            monthObj.Add("days", monthArray);
            returnArray.Add(monthObj);
        }
        // workdaycount only counts stored rows with IsWork 1, so it is 0 for a year with nothing
        // stored even though weekdays are shown as working.
        return Tools.GetReturnJsonString(0, "", null, new JObject { { "workdaycount", workDates.Count(p => p.IsWork == 1) }, { "days", returnArray } });
    }
    /// <summary>
    /// Saves a year's work dates from the days JSON array of {day, iswork}. Entries whose day is
    /// not a date are skipped, and iswork falls back to 1 when it cannot be read as a number. The
    /// list and the year go to Add in one call.
    /// </summary>
    [HttpPost("SaveWorkDate")]
    [ApiValidate(Url = "/system/organize/setworkdate")]
    public string SaveWorkDate()
    {
        int year = Request.Forms("year").ToInt(0);
        if (year == 0)
        {
            return Tools.GetReturnJsonString(false, localizer["YearError"].Value);
        }
        JArray daysArray = JArray.Parse(Request.Forms("days"));
        Business.WorkDate workDateBll = new Business.WorkDate();
        List<WorkDate> workDates = new List<WorkDate>();
        foreach (JObject item in daysArray)
        {
            string day = item.Value<string>("day")!;
            int isWork = item.Value<string>("iswork").ToInt(1);
            if (day.IsDateTime(out DateTime dayDateTime))
            {
                workDates.Add(new WorkDate
                {
                    WorkDay = dayDateTime,
                    IsWork = isWork
                });
            }
        }
        workDateBll.Add(workDates.ToArray(), year);
        Business.Log.Add("设置了工作日", workDates.Serialize(), Business.Log.Type.系统日志);
        return Tools.GetReturnJsonString(true, localizer["SaveSuccess"].Value);
    }

    /// <summary>
    /// Lists online users, optionally filtered by a case-insensitive match on name or organize.
    /// Each row id is "userId_loginType", the format ClearOnlineUser splits. Entries with
    /// IsLoginout 1 are left out of rows.
    /// </summary>
    [HttpPost("GetOnlineUserList")]
    [ApiValidate(Url = "/system/organize/onlineuser")]
    public string GetOnlineUserList()
    {
        string name = Request.Forms("name");
        var onlineUsers = Business.OnlineUser.GetOnlineUsers();
        if (!name.IsNullOrWhiteSpace())
        {
            onlineUsers = onlineUsers.Where(p => p.UserName.ContainsIgnoreCase(name) || p.UserOrganize.ContainsIgnoreCase(name));
        }
        JArray sqljArray = new JArray();
        foreach (var item in onlineUsers)
        {
            if (item.IsLoginout != 1)
            {
                DateTime? lastTime = Business.OnlineUser.GetUserLastTime(item.UserId, item.LoginType);
                JObject tmp = new JObject
                {
                    {"Id",item.UserId.ToString()+"_"+item.LoginType.ToString() },
                    {"Name",item.UserName},
                    {"Organize",item.UserOrganize},
                    {"LoginTime",item.LoginTime.ToDateTimeString()},
                    {"LastTime",lastTime.ToDateTimeString()},
                    {"IP",item.IP},
                    {"LoginType",Business.OnlineUser.GetLoginTypeTitle(item.LoginType,localizer)},
                };
                sqljArray.Add(tmp);
            }
        }
        // total counts the distinct filtered entries, logged-out ones included, so it can be
        // larger than the number of rows.
        JObject jsonObj = new JObject { { "total", onlineUsers.Distinct().Count() }, { "rows", sqljArray } };
        return Tools.GetReturnJsonString(0, "", null, jsonObj);
    }
    /// <summary>
    /// Marks sessions as logged out for each "userId_loginType" piece; pieces whose first part is
    /// not a Guid are skipped. The reply is success whatever matched.
    /// </summary>
    [HttpPost("ClearOnlineUser")]
    [ApiValidate(Url = "/system/organize/onlineuser")]
    public string ClearOnlineUser()
    {
        string ids = Request.Forms("ids");
        foreach (string item in ids.Split(','))
        {
            var arr = item.Split('_');
            string guidStr = arr[0];
            if (guidStr.IsGuid(out Guid guid))
            {
                // A piece with no "_" passes -1 as the login type, and an unparseable suffix
                // passes 0.
                int loginType = arr.Length > 1 ? arr[1].ToInt(0) : -1;
                Business.OnlineUser.MarkUserLogout(guid, loginType);
            }
        }
        return Tools.GetReturnJsonString(true, localizer["OperationSuccess"].Value);
    }
}
