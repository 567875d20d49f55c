/*
 * Five resource states numbered 1 to 5, with no member for 0.
 */
namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 资源状态
    /// </summary>
    public enum ResourcesSate : int
    {
        私有 = 1,
        共享待审 = 2,
        共享通过 = 3,
        校私有 = 4,
        远程共享 = 5
    }
}
