/*
 * Maintains the document directory tree in RF_DocDir and decides which users may read, publish in
 * or manage each directory. Permission checks build on each other: managing is inherited from any
 * ancestor, publishing includes managing, and reading includes publishing. Membership is resolved
 * by Organize.GetAllUsers from the member strings. Tree methods load all directories through
 * GetAll and filter in memory, while the upward walks call Get once per level. The tree JSON is
 * built lazily: the root node carries its first level, and deeper nodes that have children get
 * only an empty childs array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 文档栏目：阅读、发布和管理人员为成员字符串，管理人员可管理下级栏目
    /// </summary>
    public class DocDir
    {
        public Model.DocDir Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.DocDir>(id);
            }
        }

        public List<Model.DocDir> GetAll()
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.DocDir>("SELECT * FROM RF_DocDir ORDER BY Sort");
            }
        }

        /// <summary>
        /// 根栏目
        /// </summary>
        public Model.DocDir GetRoot()
        {
            // The first directory in Sort order with an empty ParentId is the root.
            return GetAll().FirstOrDefault(p => p.ParentId.IsEmptyGuid());
        }

        public string GetName(Guid id)
        {
            return Get(id)?.Name ?? string.Empty;
        }

        public int Add(Model.DocDir model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Add(model);
                return dataContext.SaveChanges();
            }
        }

        public int Update(Model.DocDir model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Update(model);
                return dataContext.SaveChanges();
            }
        }

        public int Delete(Model.DocDir model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Remove(model);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 栏目下是否有文档
        /// </summary>
        public bool HasDoc(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return Convert.ToInt32(dataContext.ExecuteScalar("SELECT COUNT(*) FROM RF_Doc WHERE DirId={0}", id)) > 0;
            }
        }

        /// <summary>
        /// 下级栏目的最大排序加5
        /// </summary>
        public int GetMaxSort(Guid parentId)
        {
            var childs = GetAll().Where(p => p.ParentId == parentId).ToList();
            // No children gives 5; otherwise the result is the largest Sort plus 5, so children at
            // 5 and 10 give 15.
            return childs.Count == 0 ? 5 : childs.Max(p => p.Sort) + 5;
        }

        /// <summary>
        /// 栏目及其所有下级栏目的ID
        /// </summary>
        public List<Guid> GetAllChildsId(Guid id)
        {
            var all = GetAll();
            var ids = new List<Guid> { id };
            // Breadth-first: ids grows while it is scanned, so each added id is visited in turn.
            // For example, A with child B and grandchild C gives A, B, C. The starting id is
            // included even if no such directory exists.
            for (var i = 0; i < ids.Count; i++)
            {
                ids.AddRange(all.Where(p => p.ParentId == ids[i]).Select(p => p.Id));
            }
            return ids;
        }

        /// <summary>
        /// 从根到该栏目的名称
        /// </summary>
        /// <param name="isSelf">是否包含该栏目</param>
        /// <param name="isRoot">是否包含根栏目</param>
        public string GetAllParentNames(Guid id, bool isSelf = true, bool isRoot = true, string separator = " / ")
        {
            var names = new List<string>();
            // Walks upward with one query per level and ends when Get finds no parent.
            for (var dir = Get(id); dir != null; dir = Get(dir.ParentId))
            {
                // Names are inserted at the front so the result reads from the root down. The
                // directory itself is kept only with isSelf, and the root only with isRoot.
                if ((dir.Id != id || isSelf) && (dir.ParentId.IsNotEmptyGuid() || isRoot))
                {
                    names.Insert(0, dir.Name);
                }
            }
            return string.Join(separator, names);
        }

        /// <summary>
        /// 人员是否为栏目或其上级栏目的管理人员
        /// </summary>
        public bool IsManage(Model.DocDir dir, Guid userId)
        {
            // Checks the directory and then each ancestor, so a manager of a directory can manage
            // every directory beneath it.
            for (; dir != null; dir = Get(dir.ParentId))
            {
                if (IsMember(dir.ManageUsers, userId))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// 人员是否可在栏目中发布文档（发布人员或管理人员）
        /// </summary>
        public bool IsPublish(Model.DocDir dir, Guid userId)
        {
            return dir != null && (IsMember(dir.PublishUsers, userId) || IsManage(dir, userId));
        }

        /// <summary>
        /// 人员是否可阅读栏目（阅读、发布或管理人员）
        /// </summary>
        public bool IsRead(Model.DocDir dir, Guid userId)
        {
            // Reading includes publishing, which includes managing, so a parent's manager can read
            // and publish in every subdirectory.
            return dir != null && (IsMember(dir.ReadUsers, userId) || IsPublish(dir, userId));
        }

        /// <summary>
        /// 人员可阅读的栏目
        /// </summary>
        public List<Model.DocDir> GetReadDirs(Guid userId)
        {
            // Each directory runs its own permission checks, which may call Organize and walk up
            // the parents.
            return GetAll().Where(p => IsRead(p, userId)).ToList();
        }

        /// <summary>
        /// 人员可阅读的栏目树（从根栏目开始）
        /// </summary>
        public JArray GetTreeJArray(Guid userId)
        {
            var root = GetRoot();
            var array = new JArray();
            if (root != null)
            {
                var json = GetTreeNode(root, true);
                // The root's first level is filled in now, and the root is marked open and
                // current; deeper levels come from later GetRefreshJArray calls.
                json["childs"] = GetRefreshJArray(root.Id, userId);
                array.Add(json);
            }
            return array;
        }

        /// <summary>
        /// 人员可阅读的下级栏目（树节点，有下级时带空的childs）
        /// </summary>
        public JArray GetRefreshJArray(Guid parentId, Guid userId)
        {
            var all = GetAll();
            var array = new JArray();
            // Directories the user cannot read are left out of this level.
            foreach (var dir in all.Where(p => p.ParentId == parentId && IsRead(p, userId)))
            {
                var json = GetTreeNode(dir, false);
                // childs is added when any directory has this one as its parent, whether or not
                // the user may read that child.
                if (all.Exists(p => p.ParentId == dir.Id))
                {
                    json.Add("childs", new JArray());
                }
                array.Add(json);
            }
            return array;
        }

        private static JObject GetTreeNode(Model.DocDir dir, bool isRoot)
        {
            // Only the root gets the open-folder icon and is flagged open and current.
            return new JObject
            {
                { "id", dir.Id.ToString() },
                { "parentId", dir.ParentId.ToString() },
                { "title", dir.Name },
                { "ico", isRoot ? "fa-folder-open" : "fa-folder" },
                { "open", isRoot },
                { "current", isRoot }
            };
        }

        private static bool IsMember(string members, Guid userId)
        {
            // Blank member strings match nobody without calling Organize.
            return members.IsNotNullOrWhiteSpace() && new Organize().GetAllUsers(members).Exists(p => p.Id == userId);
        }
    }
}
