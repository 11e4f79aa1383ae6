namespace LorbeRia.Model
{
    /// <summary>
    /// 邮件已删除（收件箱删除的邮件，列与收件箱相同）
    /// </summary>
    public class MailDeletedBox : MailInBox
    {
    }
}
