/*
 * Review states start at 0, so a default value means 审核中.
 */
namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 推荐资源审核状态
    /// </summary>
    public enum TuiResState : int
    {
        审核中 = 0,
        审核通过 = 1,
        审核拒绝 = 2
    }
}
