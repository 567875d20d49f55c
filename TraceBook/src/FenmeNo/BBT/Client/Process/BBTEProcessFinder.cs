using System;
using System.Diagnostics;
using System.Management;

namespace FenmeNo.BBT.Client.Process
{
	/// <summary>
	/// This class provide methods to get Process list
	/// </summary>
	public class BBTEProcessFinder
	{
		private ManagementClass myWin32Process;
		private ManagementObject myProcess;
		private ManagementObjectCollection collectProcesses;
		private ManagementObjectCollection.ManagementObjectEnumerator enumProcesses;

		/// <summary>
		/// Constructor force to query all windows process 
		/// </summary>
		public BBTEProcessFinder()
		{
			// query the ManagementClass object for Win32_Process 
			myWin32Process = new ManagementClass("Win32_Process");
			// use the Get method of ManagementClass to retrieve 
			// all instances of the Win32_Process WMI class
			// this returns a list of all objects on the machine
			collectProcesses = myWin32Process.GetInstances();
			// retrieve a instance of the managementobjectenumerator 
			enumProcesses = collectProcesses.GetEnumerator();
		}

		/// <summary>
		/// Query whether the application is already running
		/// </summary>
		/// <param name="sExecPath">Executable file path</param>
		/// <returns></returns>
		public bool IsAppRunning(string sExecPath)
		{
			string sProcessPath, sAppPath;
			if(collectProcesses.Count > 0)
			{
				enumProcesses.Reset();
				// loop through each object
				while(enumProcesses.MoveNext())
				{
					myProcess = (ManagementObject)enumProcesses.Current; 
					try
					{
						sProcessPath = myProcess.Properties["ExecutablePath"].Value.ToString();
						sAppPath = sExecPath;

						// Check the executable path and file name
						if(System.String.Compare(sProcessPath,sAppPath,true) == 0)
						{
							System.Diagnostics.Debug.WriteLine("成功找到:"+sProcessPath);

							return true;
						}
					}
					catch (Exception)
					{
						continue;
					}
				}
					
			}
			return false;
		}

		/// <summary>
		/// Query whether the application is already running
		/// </summary>
		/// <param name="sExecName">Executable file name</param>
		/// <returns></returns>
		public bool IsAppRunning(string sExecName,byte b)
		{
			string sProcessName, sAppName;
			if(collectProcesses.Count > 0)
			{
				enumProcesses.Reset();
				// loop through each object
				while(enumProcesses.MoveNext())
				{
					myProcess = (ManagementObject)enumProcesses.Current; 
					try
					{
						sProcessName = myProcess.Properties["Caption"].Value.ToString();
						sAppName = sExecName;

						// Check the executable path and file name
						if(System.String.Compare(sProcessName,sAppName,true) == 0)
						{
							System.Diagnostics.Debug.WriteLine("成功找到:"+sProcessName);

							return true;
						}
					}
					catch (Exception)
					{
						continue;
					}
				}
					
			}
			return false;
		}
	}
}
