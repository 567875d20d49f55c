/*
 * Numbers four module categories for log entries, 1 to 4.
 */
namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 日志模块
    /// </summary>
    public enum LogModule : int
    {
        资源模块 = 1,
        学校模块 = 2,
        角色模块 = 3,
        系统配置 = 4
    }
}
