/*
 * Positions of the tool box tabs the main window fills: templates, pictures and page thumbnails.
 */
namespace ToolBoxLib
{
	public enum PanelIndex
	{
		TAB_TEMPLE = 0,
		TAB_PIC_INFO = 1,
		TAB_THUMBNAIL = 2,
	}
}
