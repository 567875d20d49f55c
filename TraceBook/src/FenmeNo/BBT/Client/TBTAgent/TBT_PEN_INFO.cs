using System.Drawing;

namespace TraceUtil
{
	public enum TBT_PEN_TYPE
	{
		T_NONE
	}

	/// <summary>
	/// A pen for TraceBrushAgent: stroke width, the size its picture is shown at, its type and the picture.
	/// </summary>
	public class TBT_PEN_INFO
	{
		public int Width;
		public Size CursorSize;
		public TBT_PEN_TYPE PenType;
		public Bitmap Cursor;

		/// <summary>
		/// Keeps the values; the picture is scaled to size and handed back scaled.
		/// </summary>
		public void SetValue(int width, Size size, TBT_PEN_TYPE type, ref Bitmap cursor)
		{
			Width = width;
			CursorSize = size;
			PenType = type;
			cursor = new Bitmap(cursor, size);
			Cursor = cursor;
		}
	}
}
