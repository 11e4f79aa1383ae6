using System;
using System.Data;
using System.Linq;
using System.Text;
using LorbeRia.Mapper;
using LorbeRia.Utility;

namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序库
    /// </summary>
    public class AppLibrary
    {
        /// <summary>
        /// 按地址查询（不区分大小写）
        /// </summary>
        public Model.AppLibrary GetByAddress(string address)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.AppLibrary>("SELECT * FROM RF_AppLibrary WHERE LOWER(Address)=LOWER({0})", address.Trim()).FirstOrDefault();
            }
        }

        /// <summary>
        /// 语言对应的标题字段
        /// </summary>
        public string GetLanguageTitleField(string language)
        {
            return language switch
            {
                "en-US" => "Title_en",
                "zh" => "Title_zh",
                _ => "Title"
            };
        }

        /// <summary>
        /// 分页查询
        /// </summary>
        /// <param name="typeIn">类别ID列表（已连接为IN语句的值）</param>
        public DataTable GetPagerList(out int count, int size, int number, string title, string address, string typeIn, string order)
        {
            var sql = new StringBuilder("SELECT * FROM RF_AppLibrary WHERE 1=1");
            if (title.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND (LOCATE({0},Title)>0 OR LOCATE({0},Title_en)>0 OR LOCATE({0},Title_zh)>0)");
            }
            if (address.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND LOCATE({1},Address)>0");
            }
            if (typeIn.IsNotNullOrWhiteSpace())
            {
                sql.Append(" AND Type IN(" + typeIn + ")");
            }
            using (var dataContext = new DataContext())
            {
                return dataContext.GetPagerTable(out count, sql.ToString(), size, number, order, title?.Trim(), address?.Trim());
            }
        }

        public Model.AppLibrary Get(Guid id)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Find<Model.AppLibrary>(id);
            }
        }

        /// <summary>
        /// 按代码查询（应用程序设计、表单设计发布的应用以其ID为代码）
        /// </summary>
        public Model.AppLibrary GetByCode(string code)
        {
            using (var dataContext = new DataContext())
            {
                return dataContext.Query<Model.AppLibrary>("SELECT * FROM RF_AppLibrary WHERE Code={0}", code).FirstOrDefault();
            }
        }

        /// <summary>
        /// 删除应用及其按钮
        /// </summary>
        public int Delete(Model.AppLibrary model)
        {
            using (var dataContext = new DataContext())
            {
                dataContext.Execute("DELETE FROM RF_AppLibraryButton WHERE AppLibraryId={0}", model.Id);
                dataContext.Remove(model);
                return dataContext.SaveChanges();
            }
        }

        /// <summary>
        /// 应用的分类ID，应用不存在时为Guid.Empty
        /// </summary>
        public Guid GetTypeId(Guid id)
        {
            return Get(id)?.Type ?? Guid.Empty;
        }

        /// <summary>
        /// 导出应用（多个ID以逗号分隔）为JSON数组，每项为应用的全部字段
        /// </summary>
        public string GetExportString(string ids)
        {
            var idList = (ids ?? string.Empty).Split(',').Where(p => p.IsGuid()).ToList();
            using (var dataContext = new DataContext())
            {
                return Newtonsoft.Json.JsonConvert.SerializeObject(idList.Count == 0 ? new DataTable() : dataContext.GetDataTable("SELECT * FROM RF_AppLibrary WHERE Id IN(" + idList.JoinSqlIn() + ")"));
            }
        }
    }
}
