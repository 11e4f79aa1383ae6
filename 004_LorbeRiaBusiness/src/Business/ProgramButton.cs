namespace LorbeRia.Business
{
    /// <summary>
    /// 应用程序设计按钮
    /// </summary>
    public class ProgramButton : ProgramItem<Model.ProgramButton>
    {
    }
}
