namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 用户状态
    /// </summary>
    public enum UserState : int
    {
        锁定 = 0,
        正常 = 1
    }
}
