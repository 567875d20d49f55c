namespace TraceBook
{
	/// <summary>
	/// 播放器控制条：MediaPlayer按此类型名(TraceBook.MediaControl.resources)取按钮图片
	/// </summary>
	public class MediaControl
	{
	}
}
