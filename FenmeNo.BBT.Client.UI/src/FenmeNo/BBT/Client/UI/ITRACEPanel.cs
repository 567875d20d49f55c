/*
 * What the explorer and the client parts need of the drawing board (TraceBook's TracePanel
 * implements it).
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.UI
{
    public interface ITRACEPanel
    {
        /// <summary>主窗体</summary>
        IMainForm MainFormRef { get; }

        /// <summary>文件是否已链接在当前文档中</summary>
        bool Exists(string filePath);

        void OpenTBK(string tbkFile);

        void SaveToTBK(string tbkFile);

        /// <summary>把文件画到面板上</summary>
        void DrawObject(string file, Point location, Size size);

        /// <summary>面板左上角的屏幕坐标</summary>
        Point PanelLocation { get; }

        int Width { get; set; }

        int Height { get; set; }

        bool AllowDrop { get; set; }

        event DragEventHandler DragDrop;

        event DragEventHandler DragOver;

        /// <summary>文档中加入了链接文件</summary>
        event TRACEPanelObjectDrawingEventHandler ObjectAdded;

        /// <summary>文档中移除了链接文件</summary>
        event TRACEPanelObjectDrawingEventHandler ObjectRemoved;
    }

    /// <summary>
    /// Represents the method that handles a file linked into or removed from the board.
    /// </summary>
    public delegate void TRACEPanelObjectDrawingEventHandler(object sender, string filePath);
}
