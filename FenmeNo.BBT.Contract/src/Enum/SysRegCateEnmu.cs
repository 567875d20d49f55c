/*
 * Three registration categories numbered 1 to 3, with 其他 at 3.
 */
namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 系统注册分类
    /// </summary>
    public enum SysRegCateEnmu : int
    {
        用户系统 = 1,
        资源系统 = 2,
        其他 = 3
    }
}
