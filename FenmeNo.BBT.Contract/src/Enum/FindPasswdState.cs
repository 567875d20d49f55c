namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 找回密码状态
    /// </summary>
    public enum FindPasswdState : int
    {
        /// <summary>
        /// 邮箱地址不正确
        /// </summary>
        安全邮箱错误 = 0,

        /// <summary>
        /// 问题回答不正确
        /// </summary>
        问题回答错误 = 1,

        /// <summary>
        /// 异常
        /// </summary>
        其它 = 2,

        /// <summary>
        /// 正确
        /// </summary>
        正确 = 3,

        /// <summary>
        /// 用户名不存在
        /// </summary>
        用户名不存在=4

    }
}
