/*
 * Numbers six levels of a subject hierarchy, from 1 (学科) to 6 (知识点).
 */
namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 学科模型(科目、年级、版本、单元、节点、知识点)
    /// </summary>
    public enum LessonLevel:int
    {
        学科 = 1,
        年级 = 2,
        版本 = 3,
        单元 = 4,
        节点 = 5,
        知识点 = 6
    }
}
