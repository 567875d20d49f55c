/*
 * Saves the open courseware and publishes it from a background worker. Each file in
 * ResourceManager.UploadingList is uploaded first, and its new ID and URL are recorded through
 * FileUploaded. The .tbk and ResourceList are then written into the .tbt, and the user confirms
 * the name and whether to cover. The .tbt is then uploaded either over targetCoursewareID or as a
 * new resource whose ID becomes the new target. currentTransfered and fileAllBytes are shared
 * between the setup for each file and the progress handler, which turns block counts into a
 * percentage.
 */
using System;
using System.Linq;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.Client.UI;
using System.Windows.Forms;
using FenmeNo.BBT.Bll;
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.Communication;
using System.ComponentModel;
using FenmeNo.BBT.Net.Ftp;
using System.Drawing;
namespace FenmeNo.BBT.Client.Process
{
    public static class UploadingProcess
    {
        private static BackgroundWorker worker;
        /// <summary>
        /// Running sum of the bytes sent for the current file. It is reset to 0 before each upload
        /// because ApiBLL reports a count for each block, not a total.
        /// </summary>
        private static long currentTransfered=0;
        /// <summary>
        /// Size of the file being uploaded; it is the denominator of the displayed percentage.
        /// </summary>
        private static long fileAllBytes=0;
        /// <summary>
        /// Raised with a null sender, and only after the courseware itself uploads successfully.
        /// </summary>
        public static event EventHandler UploadCompleted;

        static UploadingProcess()
        {
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;
            worker.DoWork += new DoWorkEventHandler(worker_DoWork);

            // The handler is added once, when the type is initialised, so InfoForm must already
            // exist in ApplicationCache when this class is first used.
            ApplicationCache.Instance.InfoForm.CancelRequest += new EventHandler(InfoForm_CancelRequest);
        }

        public static void ExecuteAsync()
        {
            // A second call while a run is in progress is ignored.
            if (worker.IsBusy)
                return;
            worker.RunWorkerAsync();
        }

        private static void worker_DoWork(object sender, DoWorkEventArgs e)
        {     
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
            long lessonId = 0;
            try
            {
                // When neither path is set yet, both names come from the lesson name: lesson
                // "Fractions" gives TBKFilePath\Fractions.tbk and TBTFilePath\Fractions.tbt.
                if (ApplicationCache.Instance.CurrentTBKFile == null && ApplicationCache.Instance.CurrentTBTFile == null)
                {
                    ApplicationCache.Instance.CurrentTBKFile =
                        ApplicationCache.Instance.DirectoryManager.TBKFilePath + "\\"
                        + ApplicationCache.Instance.StartupParameter.CurrentLessonName + ".tbk";

                    ApplicationCache.Instance.CurrentTBTFile =
                        ApplicationCache.Instance.DirectoryManager.TBTFilePath + "\\"
                        + ApplicationCache.Instance.StartupParameter.CurrentLessonName + ".tbt";
                }
                // The .tbk saved here is the one passed to SaveToTBT further down.
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.SaveToTBK(ApplicationCache.Instance.CurrentTBKFile);
                string Info = "";//传送资源信息
                if (ApplicationCache.Instance.ResourceManager.UploadingList != null)
                {
                    foreach (LinkedResource lres in ApplicationCache.Instance.ResourceManager.UploadingList)
                    {
                        // CancelAsync only raises this flag, so a cancel takes effect between
                        // files and never during one.
                        if (worker.CancellationPending)
                        {
                            e.Cancel = true;
                            return;
                        }
                        // Files of 100000000 bytes or more need confirmation. Answering No returns
                        // from DoWork, which ends the whole run with no courseware upload and no
                        // summary.
                        if (lres.Size >= 100000000)
                        {
                            if (MessageBox.Show(lres.LocalPath + "\n" + "该链接资源文件很大，上传需要花一些时间，是否继续上传？", "", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                            {
                                return;
                            }
                        }
                        try
                        {
                            Resource resource = new Resource();

                            resource.FileName = lres.LocalPath.Substring(lres.LocalPath.LastIndexOf("\\") + 1);
                            resource.Lesson = LessonHelper.Single((int)ApplicationCache.Instance.StartupParameter.CurrentLessonID);
                            // Example: d\report.final.docx gives FileName "report.final.docx",
                            // Name "report.final" and extension ".docx", which maps to Office. A
                            // name without a dot keeps the whole file name as Name and gets type
                            // Unknow.
                            int dotIndex = resource.FileName.LastIndexOf(".");
                            resource.Name = dotIndex < 0 ? resource.FileName : resource.FileName.Substring(0, dotIndex);
                            resource.ResourceType = (int)getResType(dotIndex < 0 ? string.Empty : resource.FileName.Substring(dotIndex));
                            resource.CoursewareType = 0;
                            resource.Size = lres.Size;
                            resource.Directory = getResDirectory((ResourceType)resource.ResourceType);


                            ResourceDetail resDetail = new ResourceDetail();
                            resDetail.Author = ApplicationCache.Instance.User.Name;
                            resDetail.CreateTime = DateTime.Now.ToString();
                            resDetail.School = ApplicationCache.Instance.User.SchoolName;

                            long resId = 0;
                            // Reset before each file so the percentage starts again from zero.
                            // fileAllBytes takes the size recorded in the list, not the size of
                            // the file on disk.
                            currentTransfered = 0;
                            fileAllBytes = lres.Size;
                            ApiBLL apiBll = new ApiBLL();
                            apiBll.OnTransferProgress += new ApiBLL.ftp_TransferProgress(bll_OnTransferProgress);
                            // The centre of the screen's working area is passed to the waiting
                            // form.
                            Point p = new Point(SystemInformation.WorkingArea.Width / 2, SystemInformation.WorkingArea.Height / 2);
                            ApplicationCache.Instance.WaitingForm.SetLocation(p);
                            onUI(ApplicationCache.Instance.WaitingForm.ShowForm);
                            bool result = apiBll.UploadUserResource(ApplicationCache.Instance.User, resource, resDetail, lres.LocalPath, string.Empty, string.Empty, string.Empty, 0, out resId);
                            onUI(ApplicationCache.Instance.WaitingForm.Hide);

                            // On success only the ID comes back, so the record is fetched again to
                            // learn its URL before FileUploaded records the path, URL and ID.
                            if (result)
                            {
                                lres.ID = resId;
                                Info = Info + "\n" + resource.FileName + "上传完成";
                                Resource res = CommunicationAgent.Instance.GetSingelResource(lres.ID);
                                lres.URL = res.Url;

                                ApplicationCache.Instance.ResourceManager.FileUploaded(lres.LocalPath, lres.URL, lres.ID);
                            }
                            else
                            {
                                Info = Info + "\n" + resource.FileName + "上传失败";
                            }
                            

                        }
                        catch (Exception ex)
                        {
                            // A failure in one file is shown and the loop moves on; that file adds
                            // no line to the summary.
                            MessageBox.Show(ex.Message);
                        }
                    }
                }

                if (worker.CancellationPending)
                {
                    e.Cancel = true;
                    return;
                }

                // This runs after all the resource uploads, so every FileUploaded call has been
                // made before ResourceList is written.
                TBTFileFormatProvider.SaveToTBT(ApplicationCache.Instance.CurrentTBTFile,
                    ApplicationCache.Instance.CurrentTBKFile, ApplicationCache.Instance.ResourceManager.ResourceList);

                Resource resCw = new Resource();

                resCw.FileName = ApplicationCache.Instance.CurrentTBTFile.Substring(ApplicationCache.Instance.CurrentTBTFile.LastIndexOf("\\") + 1);
                resCw.Lesson = LessonHelper.Single((int)ApplicationCache.Instance.StartupParameter.CurrentLessonID);
                // Example: "Fractions.tbt" gives Name "Fractions" and extension ".tbt", which maps
                // to Courseware.
                resCw.Name = resCw.FileName.Substring(0, resCw.FileName.LastIndexOf("."));
                resCw.ResourceType = (int)getResType(resCw.FileName.Substring(resCw.FileName.LastIndexOf(".")));
                resCw.CoursewareType = 2;
                // The size is read from the file that SaveToTBT has just written.
                resCw.Size = new System.IO.FileInfo(ApplicationCache.Instance.CurrentTBTFile).Length;
                resCw.Directory = getResDirectory((ResourceType)resCw.ResourceType);


                ResourceDetail resDetailCw = new ResourceDetail();
                resDetailCw.Author = ApplicationCache.Instance.User.Name;
                resDetailCw.CreateTime = DateTime.Now.ToString();
                resDetailCw.School = ApplicationCache.Instance.User.SchoolName;

                // A target of 0 means there is nothing to cover, so covering is disabled.
                // Otherwise covering is preselected only in Save mode.
                if (ApplicationCache.Instance.StartupParameter.targetCoursewareID == 0)
                {
                    ApplicationCache.Instance.UploadingConfirmForm.CanCover = false;
                }
                else
                {
                    ApplicationCache.Instance.UploadingConfirmForm.Cover = ApplicationCache.Instance.StartupParameter.Mode == ApplicationStartupMode.Save;
                }
                ApplicationCache.Instance.UploadingConfirmForm.ResName = resCw.Name;
                ApplicationCache.Instance.UploadingConfirmForm.ResSize = resCw.Size.ToString();
                ApplicationCache.Instance.UploadingConfirmForm.ResLocalPath = ApplicationCache.Instance.CurrentTBTFile;

                DialogResult confirmed = DialogResult.None;
                // Invoke runs the dialog on the UI thread and waits for it, so confirmed holds the
                // result when the next line runs.
                onUI(delegate { confirmed = ApplicationCache.Instance.UploadingConfirmForm.ShowDialog(); });
                // Anything other than OK ends the run with no courseware upload. An empty name
                // keeps the name taken from the file.
                if (confirmed == DialogResult.OK)
                {
                    if (!string.IsNullOrEmpty(ApplicationCache.Instance.UploadingConfirmForm.ResName))
                    {
                        resCw.Name = ApplicationCache.Instance.UploadingConfirmForm.ResName;
                    }
                }
                else
                {
                    return;
                }

                currentTransfered = 0;
                fileAllBytes = resCw.Size;
                ApiBLL apiBllCw = new ApiBLL();
                apiBllCw.OnTransferProgress += new ApiBLL.ftp_TransferProgress(bll_OnTransferProgress);
                Point pCw = new Point(SystemInformation.WorkingArea.Width / 2, SystemInformation.WorkingArea.Height / 2);
                ApplicationCache.Instance.WaitingForm.SetLocation(pCw);
                onUI(ApplicationCache.Instance.WaitingForm.ShowForm);

                bool resultCw = false;
                // Cover is read after the dialog closes, so it reflects the user's choice.
                if (ApplicationCache.Instance.UploadingConfirmForm.Cover)
                {
                    resultCw = apiBllCw.UploadResourceAanCoverFile(ApplicationCache.Instance.StartupParameter.targetCoursewareID,ApplicationCache.Instance.User
                        ,resCw,resDetailCw,ApplicationCache.Instance.CurrentTBTFile,string.Empty,string.Empty,string.Empty,0);
                }
                else
                {
                    // lessonId receives the ID of the newly created resource. Storing it as
                    // targetCoursewareID means a later run sees a nonzero target and skips the
                    // branch that disables covering.
                    resultCw = apiBllCw.UploadUserResource(ApplicationCache.Instance.User, resCw, resDetailCw, ApplicationCache.Instance.CurrentTBTFile, string.Empty, string.Empty, string.Empty, 0, out lessonId);
                    if (lessonId != 0)
                    {
                        ApplicationCache.Instance.StartupParameter.targetCoursewareID = lessonId;
                    }
                }
                onUI(ApplicationCache.Instance.WaitingForm.Hide);

                if (resultCw)
                {
                    Info = Info + "\n" + resCw.FileName + "上传完成";
                    if (UploadCompleted != null)
                        UploadCompleted(null, EventArgs.Empty);
                }
                else
                    Info = Info + "\n" + resCw.FileName + "上传失败";

                // The summary has one line per file result: the resources first, then the
                // courseware.
                MessageBox.Show("上传过程结束！"+Info);
            }
            catch (Exception ex)
            {
                MessageBox.Show("无法上传目标课件\n" + ex.Message + "\n" + ApplicationCache.Instance.CurrentTBTFile);
            }
            finally
            {
                // Runs on every exit, including a cancel, a declined large-file prompt and a
                // declined dialog, so the waiting form and the circle are hidden each time.
                onUI(ApplicationCache.Instance.WaitingForm.Hide);
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            }
        }

        // The forms belong to the window's thread: the worker hands their showing and hiding to it.
        private static void onUI(MethodInvoker action)
        {
            // Invoke blocks the worker until the action has run.
            ApplicationCache.Instance.ExplorerPanel.Invoke(action);
        }

        static void InfoForm_CancelRequest(object sender, EventArgs e)
        {
            // Only a running worker is asked to stop. The request is honoured at the next
            // CancellationPending check.
            if (isBusy)
                worker.CancelAsync();
        }

        static bool isBusy
        {
            get
            {
                return worker != null && worker.IsBusy;
            }
        }

        /// <summary>
        /// Maps an extension, including its dot, to a category and ignores case: ".JPG" gives
        /// Picture. An empty string or an unlisted extension gives Unknow.
        /// </summary>
        private static ResourceType getResType(string extension)
        {
            if (extension.ToLower() == ".tbk" || extension.ToLower() == ".tbt" || extension.ToLower() == ".tgk" || extension.ToLower() == ".tmk")
            {
                return ResourceType.Courseware;
            }
            else if (extension.ToLower() == ".png" || extension.ToLower() == ".jpeg" || extension.ToLower() == ".jpg" || extension.ToLower() == ".gif"
                || extension.ToLower() == ".bmp" || extension.ToLower() == ".emf" || extension.ToLower() == ".wmf")
            {
                return ResourceType.Picture;
            }
            else if (extension.ToLower() == ".wmv" || extension.ToLower() == ".avi" || extension.ToLower() == ".dat" || extension.ToLower() == ".mpg"
                || extension.ToLower() == ".asf" || extension.ToLower() == ".mp4" || extension.ToLower() == ".rmvb"
                || extension.ToLower() == ".mkv")
            {
                return ResourceType.Video;
            }
            else if (extension.ToLower() == ".wav" || extension.ToLower() == ".mp3"
                || extension.ToLower() == ".mid")
            {
                return ResourceType.Audio;
            }
            else if (extension.ToLower() == ".doc" || extension.ToLower() == ".docx" || extension.ToLower() == ".xls"
                || extension.ToLower() == ".ppt" || extension.ToLower() == ".vsd")
            {
                return ResourceType.Office;
            }
            else if (extension.ToLower() == ".txt" || extension.ToLower() == ".html" || extension.ToLower() == ".htm" || extension.ToLower() == ".rtf"
                || extension.ToLower() == ".pdf")
            {
                return ResourceType.Plain;
            }
            else
            {
                return ResourceType.Unknow;
            }
        }

        /// <summary>
        /// Plain and Office share one folder name; Unknow and any other type get an empty string.
        /// </summary>
        private static string getResDirectory(FenmeNo.BBT.API.Contract.Entity.ResourceType resType)
        {
            string resDir;
            switch (resType)
            {
                case ResourceType.Picture:
                    resDir = "图片素材";
                    break;
                case ResourceType.Audio:
                    resDir = "音频素材";
                    break;
                case ResourceType.Video:
                    resDir = "视频素材";
                    break;
                case ResourceType.Plain:
                    resDir = "教学设计";
                    break;
                case ResourceType.Office:
                    resDir = "教学设计";
                    break;
                case ResourceType.Courseware:
                    resDir = "白板专用课件";
                    break;
                default:
                    resDir = "";
                    break;
            }

            return resDir;
        }

        private static void bll_OnTransferProgress(object sender, TransferProgressEventArgs e)
        {
            // Block counts are summed here. Example: three 1048576-byte blocks of a 5242880-byte
            // file show 60.00%. Convert.ToInt64 rounds the seconds to a whole number.
            currentTransfered += e.BytesTransferred;
            showStates(currentTransfered, Convert.ToInt64(e.ElapsedTime.TotalSeconds));
        }

        private static void showStates(long transfered, long elapsedTime)
        {
            // When fileAllBytes is zero, the float division gives NaN or infinity instead of
            // throwing.
            ApplicationCache.Instance.WaitingForm.Message = "完成:" + ((float)transfered / (float)fileAllBytes * 100f).ToString("0.00") + "% 用时:" + elapsedTime + " 秒";
        }

    }
}
