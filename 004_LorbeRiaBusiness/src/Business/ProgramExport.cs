namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序设计导出字段
    /// </summary>
    public class ProgramExport : ProgramItem<Model.ProgramExport>
    {
    }
}
