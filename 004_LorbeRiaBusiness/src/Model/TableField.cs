namespace LorbeRia.Model
{
    /// <summary>
    /// 数据表字段
    /// </summary>
    public class TableField
    {
        public string FieldName { get; set; }

        public string Type { get; set; }

        public int Size { get; set; }

        public string Comment { get; set; }
    }
}
