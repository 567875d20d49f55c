namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 登陆状态
    /// </summary>
    public enum LoginState : int
    {
        //账户不存在
        账户不存在 = 0,
        //密码不正确
        密码不正确 = 1,
        //账户被锁定
        账户被锁定 = 2,
        //其他原因
        其他原因 = 3, 
        //登陆成功
        登陆成功=4

    }
}
