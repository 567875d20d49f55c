/*
 * Sets up three working folders next to the program's executable. The constructor empties TBT and
 * TBK by deleting them with all their contents and creating them again. BBT_Resources is only
 * created when missing, so files in it survive from one run to the next.
 */
using System.IO;

namespace FenmeNo.BBT.Client.Application
{
    public class DirectoryManager
    {
        private string tbtFilePath;
        private string tbkFilePath;
        private string tempResourcePath;

        public string TBTFilePath
        {
            get { return tbtFilePath; }
        }

        public string TBKFilePath
        {
            get { return tbkFilePath; }
        }

        public string TempResourcePath
        {
            get { return tempResourcePath; }
        }

        public DirectoryManager()
        {
            tbtFilePath = System.Windows.Forms.Application.StartupPath + "\\TBT";
            tbkFilePath = System.Windows.Forms.Application.StartupPath + "\\TBK";
            tempResourcePath = System.Windows.Forms.Application.StartupPath + "\\BBT_Resources";
            
            DirectoryInfo TBTDirectory = new DirectoryInfo(tbtFilePath);
            if (TBTDirectory.Exists)
            {
                // A recursive delete removes all files and subfolders; it throws if any file
                // inside is in use, which aborts the constructor.
                TBTDirectory.Delete(true);
            }
            DirectoryInfo TBKDirectory = new DirectoryInfo(tbkFilePath);
            if (TBKDirectory.Exists)
            {
                TBKDirectory.Delete(true);
            }

            // Just after the deletes above these checks are always true for TBT and TBK; they
            // matter mainly for the resource folder.
            if (!System.IO.Directory.Exists(tbtFilePath))
            {
                System.IO.Directory.CreateDirectory(tbtFilePath);
            }
            if (!System.IO.Directory.Exists(tbkFilePath))
            {
                System.IO.Directory.CreateDirectory(tbkFilePath);
            }
            if (!System.IO.Directory.Exists(tempResourcePath))
            {
                System.IO.Directory.CreateDirectory(tempResourcePath);
            }
        }
    }
}
