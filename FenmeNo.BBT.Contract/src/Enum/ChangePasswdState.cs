namespace FenmeNo.BBT.Contract.Enum
{ 
    /// <summary>
    /// 修改密码状态
    /// </summary>
    public enum ChangePasswdState : int
    {
        //成功用1表示
        成功 = 1,
        //旧密码不正确
        旧密码不正确 = 2,
        //账号被锁定
        账号被锁定 = 3,
        //其它
        其它 = 4
    }
}
