namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 计数器类型
    /// </summary>
    public enum CounterType : int
    {
        /// <summary>
        /// 推荐校数量
        /// </summary>
        推荐校资源 = 1,
        /// <summary>
        /// 推荐区数量
        /// </summary>
        推荐区资源 = 2,
        /// <summary>
        /// 资源下载次数
        /// </summary>
        资源下载数 = 3,
        /// <summary>
        /// 个人上传资源数量
        /// </summary>
        用户上传数 = 4

    }
}
