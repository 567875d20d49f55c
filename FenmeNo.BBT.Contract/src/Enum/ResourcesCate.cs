/*
 * Numbers seven resource categories from 1 to 7; 0 matches no member.
 */
namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 资源分类
    /// </summary>
    public enum ResourcesCate : int
    {
        白板专用课件 = 1,
        白板应用课例 = 2,
        教学设计 = 3,
        试题试卷 = 4,
        视频素材 = 5,
        图片素材 = 6,
        音频素材 = 7
    }
}
