/*
 * Stores the design of one configurable list page: the data connection and SQL behind it, the form
 * it edits with, grid size and paging options, export settings, client script and status. Its list
 * fields, buttons, query fields, export fields and checks sit in separate records that carry this
 * Id as ProgramId; ToString gives JSON.
 */
using System;
using Newtonsoft.Json;

namespace LorbeRia.Model
{
    /// <summary>
    /// 应用程序设计
    /// </summary>
    public class Program
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid Type { get; set; }

        public Guid ConnId { get; set; }

        public string SqlString { get; set; }

        /// <summary>
        /// Flags such as IsAdd, IsPager, SelectColumn and RowNumber are ints rather than bools.
        /// </summary>
        public int IsAdd { get; set; }

        /// <summary>
        /// FormId is a string, unlike the Guid ids beside it.
        /// </summary>
        public string FormId { get; set; }

        public int EditModel { get; set; }

        /// <summary>
        /// Width and Height are strings, so they can hold units as well as numbers.
        /// </summary>
        public string Width { get; set; }

        public string Height { get; set; }

        public int ButtonLocation { get; set; }

        public int IsPager { get; set; }

        public int SelectColumn { get; set; }

        public int RowNumber { get; set; }

        public string ClientScript { get; set; }

        public string ExportHeaderText { get; set; }

        public string ExportFileName { get; set; }

        public string ExportTemplate { get; set; }

        public string TableHead { get; set; }

        public string DefaultSort { get; set; }

        public string EditEvents { get; set; }

        public string TableWidth { get; set; }

        public string TableHeight { get; set; }

        public string TableStyle { get; set; }

        /// <summary>
        /// 表头分组（jqGrid setGroupHeaders的脚本）
        /// </summary>
        public string GroupHeaders { get; set; }

        /// <summary>
        /// 导入数据时记录导入批次的字段
        /// </summary>
        public string InDataNumberFiledName { get; set; }

        public DateTime CreateTime { get; set; }

        public Guid CreateUserId { get; set; }

        public int Status { get; set; }

        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
