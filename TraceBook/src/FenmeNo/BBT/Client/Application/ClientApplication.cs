using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.Application
{
	/// <summary>
	/// This class offers common operations to run a .NET application.
	/// It is used in all example applications.
	/// </summary>
	public class ClientApplication
    {
		/// <summary>
		/// Handles the ThreadException event of the Application object.
		/// 
		/// Shows a message box to the user to inform about the exception and forces
		/// the application to exit.
		/// </summary>
		/// <param name="sender">Sender object of the event.</param>
		/// <param name="e">Event arguments</param>
		public static void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
		{
			Debug.Print(e.Exception.ToString());
			MessageBox.Show(e.Exception.Message, "Message", MessageBoxButtons.OK);
			System.Windows.Forms.Application.Exit();
		}
	}
}
