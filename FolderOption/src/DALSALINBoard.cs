/*
 * Toggles a two-state value, OpenFlag/ClickCounts in an INI file beside the executable. For each
 * state it silently imports the matching registry file and restarts explorer.exe, and the single
 * button shows that state in a localized string. When the window handle is created, a language
 * index is read from HKCU\SOFTWARE\Really, or derived from the UI culture and saved there.
 * SwitchLanguage then loads the matching embedded resource set into the static resource field.
 * SwitchResource and the click handler both reread the INI value and take the button text from
 * that set, so resource must be assigned before either runs.
 */
using System;
using System.Drawing;
using System.Resources;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using Microsoft.Win32;
using System.Windows.Forms;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
namespace FolderOption
{
	/// <summary>
	/// Single-window form whose only control is BtnModify; the state it toggles lives outside the
	/// process, in the INI file and the registry, so every click rereads it instead of caching it.
	/// </summary>
	public class DALSALINBoard : System.Windows.Forms.Form
	{
        /// <summary>
        /// Its text comes from the resource set via SwitchResource and BtnModify_Click, and stays
        /// "Modify" while the INI holds neither "1" nor "2".
        /// </summary>
        private System.Windows.Forms.Button BtnModify;

        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.Container components = null;

        /// <summary>
        /// WritePrivateProfileString creates the file, section or key as needed when writing.
        /// </summary>
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string lpAppName, string lpKeyName,
            string lpString, string lpFileName);

        /// <summary>
        /// GetPrivateProfileString copies at most size characters, terminator included, into
        /// retVal, and falls back to def when the key or file is missing.
        /// </summary>
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section,string keyname,string def,
            StringBuilder retVal,int size, string filePath);

        /// <summary>
        /// StartupPath has no trailing backslash, hence the leading separator; the file sits in the
        /// executable's folder and is shared by every user running that copy.
        /// </summary>
        private string IniPath = Application.StartupPath + @"\FenmeNoMulti.ini";

        private bool m_bFlags = true;
        /// <summary>
        /// Static and null until the first SwitchLanguage call; reading strings through it before
        /// then would throw NullReferenceException.
        /// </summary>
        public static ResourceManager resource;

	    public DALSALINBoard()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
            // Runs the language setup when the window handle is created, which happens before the
            // form is shown, so resource is assigned before the button can be clicked.
            this.HandleCreated += new System.EventHandler(FenmeNo_HandleCreated);
		}

		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				// components is never assigned by InitializeComponent, so this check keeps
				// disposal from throwing.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows 窗体设计器生成的代码
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DALSALINBoard));
            this.BtnModify = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnModify
            // 
            this.BtnModify.Font = new System.Drawing.Font("Arial Narrow", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnModify.Location = new System.Drawing.Point(48, 16);
            this.BtnModify.Name = "BtnModify";
            this.BtnModify.Size = new System.Drawing.Size(291, 48);
            this.BtnModify.TabIndex = 0;
            this.BtnModify.Text = "Modify";
            this.BtnModify.Click += new System.EventHandler(this.BtnModify_Click);
            // 
            // DALSALINBoard
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
            this.ClientSize = new System.Drawing.Size(398, 80);
            this.Controls.Add(this.BtnModify);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "DALSALINBoard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "DALSALIN Board";
            this.TopMost = true;
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// 应用程序的主入口点。
		/// </summary>
		[STAThread]
		static void Main() 
		{
            // Run shows the form and pumps messages until it is closed.
            System.Windows.Forms.Application.Run(new DALSALINBoard());
		}

        private void WriteFlags(string section, String Key, string value)
        {
            // The return value is ignored, so a write that fails, for example in a read-only
            // folder, goes unnoticed and the next GetFlags still returns the old value.
            WritePrivateProfileString(section, Key, value, IniPath);
        }

        private string GetFlags(String Section, string key)
        {
            // A missing key yields "" because of the empty default; values longer than 499
            // characters come back truncated.
            StringBuilder sb = new StringBuilder(500);
            GetPrivateProfileString(Section, key, "", sb, 500, IniPath);
            return sb.ToString();
        }

        private void BtnModify_Click(object sender, System.EventArgs e)
        {
            string filename;
            // Example: stored "1" writes "2", imports Modify.reg and shows the DoubleOpen text;
            // the next click reads "2" and reverses all three. Any other value, including "" for a
            // missing file, leaves the INI untouched, so the state never advances.
            string clickCounts = GetFlags("OpenFlag", "ClickCounts");
            if (clickCounts == "1")
            {
                WriteFlags("OpenFlag", "ClickCounts", "2");
                filename = @"C:\WINDOWS\Modify.reg";
                BtnModify.Text = resource.GetString("book_mainmenu_DoubleOpen");
            }
            else if (clickCounts == "2")
            {
                WriteFlags("OpenFlag", "ClickCounts", "1");
                filename = @"C:\WINDOWS\Org.reg";
                BtnModify.Text = resource.GetString("book_mainmenu_SingleOpen");
            }
            else
            {
                filename = "";
                return;
            }
            // /s makes regedit import without a confirmation prompt; the import is waited for so
            // it completes before the explorer restart below.
            Process.Start("regedit.exe", "/s " + filename).WaitForExit();

            // cmd is started hidden with redirected input so commands can be written to it; the
            // redirected output and error streams are never read.
            Process myProc = new Process( );
            myProc.StartInfo.FileName = "cmd.exe";
            myProc.StartInfo.UseShellExecute = false;
            myProc.StartInfo.RedirectStandardInput = true;
            myProc.StartInfo.RedirectStandardOutput = true;
            myProc.StartInfo.RedirectStandardError = true;
            myProc.StartInfo.CreateNoWindow = true;

            myProc.Start( ) ;
            // Forcibly ends every explorer.exe instance so the shell starts afresh from the next
            // command.
            myProc.StandardInput.WriteLine("taskkill /f /im:explorer.exe");
            // This pause blocks the UI thread for 100 ms between the two commands; cmd executes
            // its input lines in order either way.
            System.Threading.Thread.Sleep(100);
            myProc.StandardInput.WriteLine(@"explorer.exe");
            // Close releases the Process object and its streams without ending cmd, which still
            // runs the lines already written and exits once its input ends.
            myProc.Close( ) ;
        }


        private void FenmeNo_HandleCreated(object sender, EventArgs e)
        {
            // CreateSubKey opens the key or creates it, so SoftKey is never null here; the key
            // lives under the current user, so each user keeps their own language.
            RegistryKey SoftKey = Registry.CurrentUser.CreateSubKey(@"SOFTWARE\Really");
            object LanguageValue = SoftKey.GetValue("language");
            // Only on the first run for this user is the index derived from the culture and saved,
            // so later starts skip the switch.
            if (LanguageValue == null)
            {
                // The LCID is taken from the UI culture, not the formatting culture; each case
                // group below maps a set of LCIDs to one index in 0..20 that SwitchLanguage
                // understands.
                int lcid = CultureInfo.CurrentUICulture.LCID;
                // This initial value is always overwritten, since every branch, default included,
                // assigns language.
                int language = 2;

                switch (lcid)
                {
                    case 0x4:
                    case 0x804:
                        SwitchLanguage(0);
                        language = 0;		//简体中文
                        break;
                    case 0x404:
                    case 0xC04:
                    case 0x1004:
                    case 0x1404:
                    case 0x7C04:
                        SwitchLanguage(1);
                        language = 1;		//繁体中文
                        break;
                    case 0x0009:
                    case 0x0409:
                    case 0x0809:
                    case 0x0C09:
                    case 0x1009:
                    case 0x1409:
                    case 0x1809:
                    case 0x1C09:
                    case 0x2009:
                    case 0x2409:
                    case 0x2809:
                    case 0x2C09:
                    case 0x3009:
                    case 0x3409:
                        SwitchLanguage(2);
                        language = 2;		//English
                        break;
                    case 0x19:
                    case 0x419:
                        SwitchLanguage(3);
                        language = 3;		//Russian
                        break;
                    case 0x13:
                    case 0x813:
                    case 0x413:
                        SwitchLanguage(4);
                        language = 4;		//Dutch
                        break;
                    case 0x1F:
                    case 0x41F:
                        SwitchLanguage(5);
                        language = 5;		//Turkish
                        break;
                    case 0x1:
                    case 0x401:
                    case 0x801:
                    case 0xC01:
                    case 0x1001:
                    case 0x1801:
                    case 0x1C01:
                    case 0x2001:
                    case 0x2401:
                    case 0x2801:
                    case 0x2C01:
                    case 0x3001:
                    case 0x3401:
                    case 0x3801:
                    case 0x3C01:
                    case 0x4001:
                        SwitchLanguage(6);
                        language = 6;		/*Arabic*/
                        break;
                    case 0x7:
                    case 0x407:
                    case 0x807:
                    case 0xC07:
                    case 0x1007:
                    case 0x1407:
                        SwitchLanguage(7);
                        language = 7;		//German
                        break;
                    case 0xE:
                    case 0x40E:
                        SwitchLanguage(8);
                        language = 8;		//Hungarian
                        break;
                    case 0x12:
                    case 0x412:
                        SwitchLanguage(9);
                        language = 9;		//Korean
                        break;
                    case 0x10:
                    case 0x410:
                    case 0x810:
                        SwitchLanguage(10);
                        language = 10;		//Italian
                        break;
                    case 0xA:
                    case 0x80A:
                    case 0xC0A:
                    case 0x100A:
                    case 0x140A:
                    case 0x180A:
                    case 0x1C0A:
                    case 0x200A:
                    case 0x280A:
                    case 0x2C0A:
                    case 0x300A:
                    case 0x380A:
                    case 0x3C0A:
                    case 0x400A:
                    case 0x440A:
                    case 0x480A:
                    case 0x4C0A:
                    case 0x500A:
                        SwitchLanguage(11);
                        language = 11;		//Spanish
                        break;
                    case 0x16:
                    case 0x816:
                    case 0x416:
                        SwitchLanguage(12);
                        language = 12;		//Portuguese
                        break;
                    case 0x11:
                    case 0x411:
                        SwitchLanguage(13);
                        language = 13;		//Japanese
                        break;
                    case 0x415:
                        SwitchLanguage(14);
                        language = 14;		//Polish
                        break;
                    case 0x41D:
                    case 0x81D:
                        SwitchLanguage(15);
                        language = 15;		//Swedish
                        break;
                    case 0x240A:

                        SwitchLanguage(16);
                        language = 16;		//Spanish - Colombia
                        break;
                    case 0x000C:
                    case 0x040C:
                    case 0x080C:
                    case 0x0C0C:
                    case 0x100C:
                    case 0x140C:
                        SwitchLanguage(17);
                        language = 17;		//French
                        break;
                    case 0x0008:
                    case 0x0408:
                        SwitchLanguage(18);
                        language = 18;		//Greek
                        break;
                    case 0x340A:
                        SwitchLanguage(19);
                        language = 19;		//Spanish - Chile
                        break;
                    case 0x0425:
                        SwitchLanguage(20);
                        language = 20;		//Estonian
                        break;
                    // Any LCID not listed falls back to index 2, the same fallback SwitchLanguage
                    // uses for out-of-range indexes.
                    default:
                        SwitchLanguage(2);
                        language = 2;		//英语
                        break;
                }
                // An int is stored as a REG_DWORD, which is what the (int) cast on later runs
                // expects.
                SoftKey.SetValue("language", language);
            }
            else
            {
                // The stored value is used as-is; one outside 0..20 is mapped to 2 inside
                // SwitchLanguage, while a value of another registry type makes this cast throw
                // InvalidCastException.
                SwitchLanguage((int)LanguageValue);
            }
            // Reached on both paths, so the key handle is released whether the language was read
            // or newly stored.
            SoftKey.Close();
        }


        /// <summary>
        /// Replaces the static resource manager with one bound to the embedded set for index, then
        /// refreshes the button text; releasing the previous manager first lets its loaded sets be
        /// dropped.
        /// </summary>
        private void SwitchLanguage(int index)
        {
            if (resource != null)
                resource.ReleaseAllResources();

            // Example: -1 or 21 both become 2.
            if ((index < 0) || index > 20)
            {
                index = 2;
            }	//出错时默认为英语

            if (index == 0)
            {
                // A ResourceManager loads nothing until a string is requested, so a base name with
                // no matching embedded resource surfaces later as MissingManifestResourceException
                // in SwitchResource.
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-CHS",
                    System.Reflection.Assembly.GetExecutingAssembly());		//中文
                SwitchResource();
            }
            else if (index == 1)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-CHT",
                    System.Reflection.Assembly.GetExecutingAssembly());	//繁体中文
                SwitchResource();
            }
            else if (index == 2)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-ENG",
                    System.Reflection.Assembly.GetExecutingAssembly());	//英文
                SwitchResource();

            }
            else if (index == 3)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-RUS",
                    System.Reflection.Assembly.GetExecutingAssembly());	//俄语
                SwitchResource();
            }
            else if (index == 4)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-DUT",
                    System.Reflection.Assembly.GetExecutingAssembly());	//荷兰语
                SwitchResource();
            }
            else if (index == 5)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-TUR",
                    System.Reflection.Assembly.GetExecutingAssembly());	//土耳其语
                SwitchResource();
            }
            else if (index == 6)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-ARA",
                    System.Reflection.Assembly.GetExecutingAssembly());	//阿拉伯语
                SwitchResource();
            }
            else if (index == 7)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-GER",
                    System.Reflection.Assembly.GetExecutingAssembly());	//德语
                SwitchResource();
            }
            else if (index == 8)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-HUN",
                    System.Reflection.Assembly.GetExecutingAssembly());	//匈牙利语
                SwitchResource();
            }
            else if (index == 9)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-KOR",
                    System.Reflection.Assembly.GetExecutingAssembly());	//朝鲜语
                SwitchResource();
            }
            else if (index == 10)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-ITA",
                    System.Reflection.Assembly.GetExecutingAssembly());	//意大利
                SwitchResource();
            }
            else if (index == 11)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-SPA",
                    System.Reflection.Assembly.GetExecutingAssembly());	//西班牙语
                SwitchResource();
            }
            else if (index == 12)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-POR",
                    System.Reflection.Assembly.GetExecutingAssembly());	//葡萄牙
                SwitchResource();
            }
            else if (index == 13)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-JPN",
                    System.Reflection.Assembly.GetExecutingAssembly());	//日本
                SwitchResource();
            }
            else if (index == 14)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-POL",
                    System.Reflection.Assembly.GetExecutingAssembly());	//波兰
                SwitchResource();
            }
            else if (index == 15)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-SWE",
                    System.Reflection.Assembly.GetExecutingAssembly());	//瑞典语
                SwitchResource();
            }
            else if (index == 16)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-SPA-COL",
                    System.Reflection.Assembly.GetExecutingAssembly());	//哥伦比亚西班牙语
                SwitchResource();
            }
            else if (index == 17)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-FRA",
                    System.Reflection.Assembly.GetExecutingAssembly());	//法语
                SwitchResource();
            }
            else if (index == 18)
            {
                resource = new System.Resources.ResourceManager("FolderOption.UI-zh-GRK",
                    System.Reflection.Assembly.GetExecutingAssembly());	//希腊语
                SwitchResource();
            }
            else if (index == 19)
            {
                resource = new System.Resources.ResourceManager("TraceTools.UI-zh-SPA-CHILE",
                    System.Reflection.Assembly.GetExecutingAssembly());	//智利西班牙语
                SwitchResource();
            }
            else if (index == 20)
            {
                resource = new System.Resources.ResourceManager("TraceTools.UI-zh-EST",
                    System.Reflection.Assembly.GetExecutingAssembly());	//爱沙尼亚语
                SwitchResource();
            }
        }

        /// <summary>
        /// Uses the same mapping the click handler leaves behind, "1" to SingleOpen and "2" to
        /// DoubleOpen, so the text matches the stored state after a language change; any other
        /// value leaves the text as it was.
        /// </summary>
        private void SwitchResource()
        {
            string clickCounts = GetFlags("OpenFlag", "ClickCounts");

            if (clickCounts == "1")
            {
                BtnModify.Text = resource.GetString("book_mainmenu_SingleOpen");
            }
            else if (clickCounts == "2")
            {
                BtnModify.Text = resource.GetString("book_mainmenu_DoubleOpen");
            }
        }
     

	}
}
