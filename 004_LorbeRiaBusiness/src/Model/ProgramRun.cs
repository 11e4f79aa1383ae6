using System.Collections.Generic;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序运行时模型：应用程序设置和由列表字段、查询字段、按钮生成的内容
    /// </summary>
    public class ProgramRun : Program
    {
        /// <summary>
        /// 查询栏HTML
        /// </summary>
        public string QueryHtml { get; set; }

        /// <summary>
        /// 取查询字段值的JS对象（控件名: 控件值）
        /// </summary>
        public string QueryData { get; set; }

        /// <summary>
        /// jqGrid列标题（JS数组）
        /// </summary>
        public string GridColNames { get; set; }

        /// <summary>
        /// jqGrid列（JS数组：name、index、width、align、sortable）
        /// </summary>
        public string GridColModels { get; set; }

        /// <summary>
        /// 列表列（JSON数组：field、title、width、align、sort）
        /// </summary>
        public string Cols { get; set; }

        /// <summary>
        /// 工具栏按钮HTML
        /// </summary>
        public string Button_Toolbar { get; set; }

        /// <summary>
        /// 普通按钮HTML
        /// </summary>
        public string Button_Normal { get; set; }

        /// <summary>
        /// 列表按钮（JSON数组：id、name、ico、script、hideCondition）
        /// </summary>
        public string Button_List { get; set; }

        /// <summary>
        /// 显示的列表字段
        /// </summary>
        public List<ProgramField> ProgramFields { get; set; }
    }
}
