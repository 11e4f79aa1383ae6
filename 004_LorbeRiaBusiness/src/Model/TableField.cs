/*
 * Describes one column of a database table: name, type, size, comment and whether it is an
 * identity column.
 */
namespace LorbeRia.Model
{
    /// <summary>
    /// 数据表字段
    /// </summary>
    public class TableField
    {
        public string FieldName { get; set; }

        /// <summary>
        /// 数据库的类型名（小写）
        /// </summary>
        public string Type { get; set; }

        public int Size { get; set; }

        public string Comment { get; set; }

        public bool IsIdentity { get; set; }
    }
}
