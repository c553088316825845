namespace Support.InstInfoNS
{
    /// <summary>
    /// 指令 输入 输出
    /// </summary>
    public enum InstTypeEnum
    {

        None,
        Input,
        Output,
        Label,
        Descrip
    }
}
