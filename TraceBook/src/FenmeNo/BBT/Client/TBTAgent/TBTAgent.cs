using System.Drawing;
using System.Drawing.Imaging;
using System.Threading;
using System.Windows.Forms;
using TraceBrushLib;
using FenmeNo.BBT.Client.Application;
using TraceUtil;

namespace FenmeNo.BBT.Client.TBTAgent
{
	/// <summary>
	/// Summary description for TBTAgent.
	/// 
	/// It is Agent part of Fenmeno
	/// </summary>
	public sealed class TBTAgent
	{
		/// <summary>
		/// Constructor
		/// </summary>
		private TBTAgent()
		{
		}

		/// <summary>
		/// Inital BBTE client application and run it by enter principal
		/// </summary>
		public static void Main(string[] args)
		{
			// Add the event handler for handling UI thread exceptions to the event.
			System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(ClientApplication.Application_ThreadException);
			Bitmap bmpCursor = new Bitmap(TraceAgent.Properties.Resources._5700yellow);
			TBT_PEN_INFO penInfo = new TBT_PEN_INFO(); 
			penInfo.SetValue(8,new System.Drawing.Size(80,80),TBT_PEN_TYPE.T_NONE , ref bmpCursor);
			using(TraceBrushAgent agent = new TraceBrushAgent(penInfo))
			{
				agent.Run();
			}

		
		}
	}
}
