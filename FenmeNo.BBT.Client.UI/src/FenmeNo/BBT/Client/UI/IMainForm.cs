/*
 * What the client parts need of the main window (TraceBook's MainForm implements it).
 */
namespace FenmeNo.BBT.Client.UI
{
    public interface IMainForm
    {
        /// <summary>显示等待圈</summary>
        void ShowCircle();

        /// <summary>隐藏等待圈</summary>
        void HideCircle();

        /// <summary>当前文档是否已修改</summary>
        bool IsDirty { get; }
    }
}
