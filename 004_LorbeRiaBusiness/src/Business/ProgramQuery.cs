namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序设计查询字段
    /// </summary>
    public class ProgramQuery : ProgramItem<Model.ProgramQuery>
    {
    }
}
