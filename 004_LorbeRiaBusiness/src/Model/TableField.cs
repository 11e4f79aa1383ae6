namespace LorbeRia.Model
{
    /// <summary>
    /// 数据表字段
    /// </summary>
    public class TableField
    {
        public string FieldName { get; set; }

        /// <summary>
        /// 字段类型，如varchar、char、int
        /// </summary>
        public string Type { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// 是否自增
        /// </summary>
        public bool IsIdentity { get; set; }
    }
}
