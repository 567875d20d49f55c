/*
 * Runs client startup on a background worker. It signs in and, in Save or Open mode, fetches the
 * target courseware record and brings the file to disk before opening it. A .tbk file is
 * downloaded and opened directly. Any other file is downloaded as a .tbt, parsed into a .tbk path
 * plus a linked-resource list, and its linked resources are fetched before the .tbk is opened. The
 * steps share state only through ApplicationCache.Instance: the download and parse steps set
 * CurrentTBKFile and CurrentTBTFile, which openTBK reads.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Net;
using System.ComponentModel;
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.Communication;

namespace FenmeNo.BBT.Client.Process
{
    public static class InitializingProcess
    {
        /// <summary>
        /// Created once in the static constructor and reused for every run.
        /// </summary>
        private static BackgroundWorker worker;

        static InitializingProcess()
        {
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);
            worker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(worker_RunWorkerCompleted);
        }

        /// <summary>
        /// There is no busy check here: calling this while a run is still in progress makes
        /// RunWorkerAsync throw InvalidOperationException.
        /// </summary>
        public static void ExecuteAsync()
        {
            worker.RunWorkerAsync();
        }

        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {
            // When sign-in fails nothing else happens, not even the lesson info update.
            if (login())
            {

                // Save and Open are aliases of PrepareExist and Teach, and EduTraceExplorer equals
                // Teach, so those modes download. PrepareNew goes straight to the lesson info.
                if (ApplicationCache.Instance.StartupParameter.Mode == ApplicationStartupMode.Save
                    || ApplicationCache.Instance.StartupParameter.Mode == ApplicationStartupMode.Open)
                {
                    ApplicationCache.Instance.ResCouresware = CommunicationAgent.Instance.GetSingelResource(ApplicationCache.Instance.StartupParameter.targetCoursewareID);
                    if (ApplicationCache.Instance.ResCouresware == null)
                    {
                        MessageBox.Show("未能找到此课件，无法下载");
                    }
                    else if (ApplicationCache.Instance.ResCouresware.FileName.EndsWith(".tbk",StringComparison.CurrentCultureIgnoreCase))
                    {
                        bool s = downloadTBK();
                        if (s)
                            openTBK();
                    }
                    else
                    {
                        bool s = downloadTBT();
                        if (s)
                        {
                            // parseTBT fills ResourceManager.ResourceList before downloadResources
                            // reads DownloadingList. A failed parse skips both the downloads and
                            // the open, while the result of downloadResources is ignored.
                            if (parseTBT())
                            {
                                downloadResources();
                                openTBK();
                            }
                        }
                    }
                }

                // Runs after any successful sign-in, whatever the mode or the outcome of the
                // downloads.
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetCurrentLessonInfo(
                    ApplicationCache.Instance.StartupParameter.CurrentLessonName
                    , ApplicationCache.Instance.StartupParameter.CurrentLessonID);
            }
            
        }

        private static void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {

        }

        /// <summary>
        /// Returns true only once the service returns a user. On a null user the user may retry:
        /// the login form opens prefilled, any edits are written back to StartupParameter, and
        /// login calls itself, so each further failure asks again. An exception shows its message
        /// and returns false without offering a retry.
        /// </summary>
        private static bool login()
        {
            bool result = false;
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            try
            {
                ApplicationCache.Instance.User = CommunicationAgent.Instance.Login(ApplicationCache.Instance.StartupParameter.UserName, ApplicationCache.Instance.StartupParameter.Password);
                if (ApplicationCache.Instance.User == null) 
                {
                    if (MessageBox.Show("登录用户失败，是否重新登录？", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        LoginForm loginForm = new LoginForm();
                        loginForm.UserName = ApplicationCache.Instance.StartupParameter.UserName;
                        loginForm.Password = ApplicationCache.Instance.StartupParameter.Password;
                        loginForm.TopMost = true;
                        // The busy circle is hidden before the modal dialog opens; the recursive
                        // call shows it again.
                        ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                        if (loginForm.ShowDialog() == DialogResult.OK)
                        { 
                            ApplicationCache.Instance.StartupParameter.UserName = loginForm.UserName;
                            ApplicationCache.Instance.StartupParameter.Password = loginForm.Password;
                            result = login();
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = false;
                    }
                    
                }
                else
                {
                    result = true;
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法登录到服务器！" + ex.Message, "严重错误", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                result = false;
            }
            finally
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            }
            return result;
        }

        private static bool downloadTBK()
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            // Both paths come from the record's file name: "a.tbk" gives TBKFilePath\a.tbk and
            // TBTFilePath\a.tbt. CurrentTBTFile is set here too, although only the .tbk is
            // downloaded.
            ApplicationCache.Instance.CurrentTBKFile = ApplicationCache.Instance.DirectoryManager.TBKFilePath + "\\" + ApplicationCache.Instance.ResCouresware.FileName;
            ApplicationCache.Instance.CurrentTBTFile = ApplicationCache.Instance.DirectoryManager.TBTFilePath + "\\" + ApplicationCache.Instance.ResCouresware.FileName.Replace(".tbk", ".tbt");
            if (File.Exists(ApplicationCache.Instance.CurrentTBKFile))
            {
                File.Delete(ApplicationCache.Instance.CurrentTBKFile);
            }
            using (WebClient client = new WebClient())
            try
            {
                // Any failure, from the network or the file system, is reported together with the
                // URL and lesson ID and returns false, so openTBK is not called.
                client.DownloadFile(ApplicationCache.Instance.ResCouresware.Url, ApplicationCache.Instance.CurrentTBKFile);
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("下载课件出错！\n" + ex.Message + "\n" + ApplicationCache.Instance.ResCouresware.Url + "\n" + ApplicationCache.Instance.StartupParameter.CurrentLessonID);
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                return false;
            }
        }

        private static bool downloadTBT()
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            // Only CurrentTBTFile is set here; parseTBT derives CurrentTBKFile afterwards.
            ApplicationCache.Instance.CurrentTBTFile = ApplicationCache.Instance.DirectoryManager.TBTFilePath + "\\" + ApplicationCache.Instance.ResCouresware.FileName;
            if (File.Exists(ApplicationCache.Instance.CurrentTBTFile))
            {
                File.Delete(ApplicationCache.Instance.CurrentTBTFile);
            }
            using (WebClient client = new WebClient())

            try
            {
                client.DownloadFile(ApplicationCache.Instance.ResCouresware.Url, ApplicationCache.Instance.CurrentTBTFile);
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show("下载课件出错错误！\n" + ex.Message + "\n" + ApplicationCache.Instance.ResCouresware.Url + "\n" + ApplicationCache.Instance.StartupParameter.CurrentLessonID);
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                return false;
            }

        }

        private static bool parseTBT()
        {
            bool success = false;
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            // The .tbk path is the .tbt name with ".tbt" replaced, so "a.tbt" gives
            // TBKFilePath\a.tbk. An existing file at that path is removed before the provider
            // runs.
            ApplicationCache.Instance.CurrentTBKFile = ApplicationCache.Instance.DirectoryManager.TBKFilePath + "\\" + ApplicationCache.Instance.ResCouresware.FileName.Replace(".tbt", ".tbk");
            if (File.Exists(ApplicationCache.Instance.CurrentTBKFile))
            {
                File.Delete(ApplicationCache.Instance.CurrentTBKFile);
            }

            try
            {
                // The provider receives both paths. Its LinkedResourceList becomes
                // ResourceManager.ResourceList, which UploadingProcess later passes to SaveToTBT.
                TBTFileFormatProvider tbtFormat = new TBTFileFormatProvider(ApplicationCache.Instance.CurrentTBTFile, ApplicationCache.Instance.CurrentTBKFile);
                ApplicationCache.Instance.ResourceManager.ResourceList = tbtFormat.LinkedResourceList;
                success = true;
            }
            catch
            {
                MessageBox.Show("无法分析班班通课件！");
                success = false;

            }
            finally
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            }
            return success;
        }

        /// <summary>
        /// Downloads each entry of DownloadingList to its LocalPath, creating missing folders
        /// first. A null list returns at once, without showing the busy circle. A failing entry is
        /// skipped without a message and the loop continues, so the result is true in every case.
        /// </summary>
        private static bool downloadResources()
        {
            LinkedResource[] downloadingList = ApplicationCache.Instance.ResourceManager.DownloadingList;
            if (downloadingList == null)
            {
                return true;
            }
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            int i = 0;
            using (WebClient client = new WebClient())
            foreach (LinkedResource element in downloadingList)
            {
                i++;
                try
                {
                    createDir(element.LocalPath);
                    client.DownloadFile(element.URL, element.LocalPath);
                }
                catch
                {
                }
            }
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            return true;
        }


        /// <summary>
        /// Makes sure the folder that will hold filePath exists; for x\y\f.mp3 that folder is x\y.
        /// </summary>
        private static void createDir(string filePath)
        {
            FileInfo filInfo = new FileInfo(filePath);
            DirectoryInfo filDir = filInfo.Directory;
            createDirectory(filDir);
        }

        /// <summary>
        /// Creates Info and any missing ancestors, walking up until it finds an existing parent.
        /// Example: with only A present, A\B\C finds B missing, recurses to create B under A, and
        /// then creates C. A folder that already exists returns unchanged.
        /// </summary>
        private static void createDirectory(DirectoryInfo Info)
        {
            if (!Info.Exists && Info.Parent.Exists)
            {
                Info.Create();
                return;
            }
            else if (!Info.Parent.Exists)
            {
                createDirectory(Info.Parent);
                Info.Create();
            }
            else
            {
                return;
            }

        }

        /// <summary>
        /// Opens the CurrentTBKFile set earlier by downloadTBK or parseTBT.
        /// </summary>
        private static void openTBK()
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.OpenTBK(ApplicationCache.Instance.CurrentTBKFile);
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
        }
    }
}
