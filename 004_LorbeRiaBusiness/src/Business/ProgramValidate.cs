/*
 * Validation rules reuse the shared detail store but sort by table and then field name. Saving
 * replaces all of a program's existing rules.
 */
namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序设计表单字段验证
    /// </summary>
    public class ProgramValidate : ProgramItem<Model.ProgramValidate>
    {
        protected override string Order => "TableName,FieldName";

        /// <summary>
        /// 以这些验证替换应用程序原有的验证
        /// </summary>
        public int Add(Model.ProgramValidate[] models)
        {
            return DeleteAndAdd(models);
        }
    }
}
