/*
 * Wraps the kernel32 GetDriveType call and its fixed-drive result code.
 */
using System.Security;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace TreeViewComponent
{
    public class PlatformInvokeKernel32
    {
        public const int DRIVE_FIXED = 3;

        /// <summary>
        /// Takes a drive root path such as C:\ and returns a drive type code.
        /// </summary>
        [DllImport("KERNEL32", CharSet = CharSet.Auto)]
        public static extern int GetDriveType(string lpRootPathName);
    }//PlatformInvokeKernel32
}//TreeViewComponent
