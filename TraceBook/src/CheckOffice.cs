/*
 * Detects an installed office suite by trying registry keys under HKEY_LOCAL_MACHINE, read-only
 * and in a fixed order; the first key that opens is turned into a version label. IsInstalled
 * returns true, with that label, only when the label is non-empty.
 */
using System;

namespace TraceBook
{
	public class CheckOffice
	{
		public static bool IsInstalled(out string version)
		{
			bool isInstall = false;
			string OfficePath = "";
			string OfficeVer= "";
			version = "";
			GetOfficePath(out OfficePath,out OfficeVer);
			// An empty label from GetOfficePath means that no key path matched.
			if(OfficeVer != "")
			{
				isInstall = true;
				version = OfficeVer;
			}
			return isInstall;
		}

		/// <summary>
		/// The paths are tried in order and the first existing key wins, so if several are present
		/// the earliest listed one is reported. A missing key returns null rather than throwing;
		/// any exception is rethrown wrapped, with the original as the inner exception.
		/// </summary>
		public static void GetOfficePath(out string officePath,out string officeVersion)
		{
			string strPath = "";
			string strPathValue = "";

			Microsoft.Win32.RegistryKey HKLM = null;
			Microsoft.Win32.RegistryKey key = null;

			try
			{
				HKLM = Microsoft.Win32.Registry.LocalMachine;
				if(key == null)
				{
					key = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Office\\8.0\\Common\\InstallRoot",false);
					strPathValue = "office97";
				}
				if(key == null)
				{
					key = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Office\\9.0\\Common\\InstallRoot",false);
					strPathValue = "office2000";
				}
				if(key == null)
				{
					key = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Office\\10.0\\Common\\InstallRoot",false);
					strPathValue = "officeXP";
				}
				if(key == null)
				{
					key = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Office\\11.0\\Common\\InstallRoot",false);
					strPathValue = "Office2003";
				}
				if(key == null)
				{
					key = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Office\\12.0\\Common\\InstallRoot",false);
					strPathValue = "Office2007";
				}
				if(key == null)
				{
					key = HKLM.OpenSubKey("SOFTWARE\\Microsoft\\Office\\14.0\\Common\\InstallRoot",false);
					strPathValue = "Office2010";
				}

				if(key == null)
				{
					// Clears the label left by the last failed probe, so no match yields an empty
					// version.
					strPathValue = "";
				}
				else
				{
					strPath = key.GetValue("Path", "").ToString();
				}

			}
			catch(Exception e)
			{
				throw new Exception("Read Regedit error!",e);
			}
			finally
			{
				if(HKLM != null)
				{
					HKLM.Close();
					HKLM = null;
				}
				if(key != null)
				{
					key.Close();
					key = null;
				}
				officePath = strPath;
				officeVersion = strPathValue;
			}
		}
	}
}
