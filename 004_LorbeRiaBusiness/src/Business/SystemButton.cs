using System.Linq;
using Newtonsoft.Json.Linq;
using LorbeRia.Mapper;

namespace LorbeRia.Business
{
    /// <summary>
    /// 系统按钮
    /// </summary>
    public class SystemButton
    {
        /// <summary>
        /// 全部按钮的下拉选项（value、title、events、ico）
        /// </summary>
        public JArray GetOptionsJArray()
        {
            using (var dataContext = new DataContext())
            {
                return new JArray(dataContext.Query<Model.SystemButton>("SELECT * FROM RF_SystemButton ORDER BY Sort")
                    .Select(p => new JObject { { "value", p.Id.ToString() }, { "title", p.Name }, { "events", p.Events }, { "ico", p.Ico } }));
            }
        }
    }
}
