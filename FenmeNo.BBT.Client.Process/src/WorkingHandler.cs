/*
 * Routes the resource explorer's requests (root clicks, node refreshes, previews, details and
 * drags onto the board) to handlers, and runs the slow ones on one shared BackgroundWorker. Each
 * request handler drops the request if that worker is busy; otherwise it attaches a single work
 * method to DoWork and starts the worker. Every work method detaches itself before it returns, so
 * the next run executes only the method attached for it. A work method shows the busy circle,
 * fetches from the communication agent or the file system, fills the explorer and sets or clears
 * the node's error mark. Local file drags, file previews and file details run directly in the
 * caller instead. A courseware download can stop to upload the current courseware, and the parked
 * arguments are replayed when UploadingProcess reports completion.
 */
using System;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.UI;
using FenmeNo.BBT.Client.Communication;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.API.Contract.Entity;
using System.Collections.Generic;
using System.ComponentModel;
using FenmeNo.BBT.Bll;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FenmeNo.BBT.Client.Process
{
    /// <summary>
    /// All state is static and shared by every request, so at most one background job is in flight
    /// at a time.
    /// </summary>
    public static class WorkingHandler
    {       
        /// <summary>
        /// Written by loadResource for every resource drag before the download decision; nothing in
        /// this class reads it back.
        /// </summary>
        private static ExplorerNodeBase targetNode;
        /// <summary>
        /// Drop point of the last resource drag, copied from the drag arguments so the drawing step
        /// after the download uses the same location.
        /// </summary>
        private static Point targetLocation = new Point(0, 0);
        /// <summary>
        /// The single worker shared by all background requests, created once in the static
        /// constructor.
        /// </summary>
        private static BackgroundWorker worker;

        /// <summary>
        /// True only inside UploadingProcess_UploadCompleted while the parked download is replayed,
        /// so loadResource does not ask to upload a second time.
        /// </summary>
        private static bool areadlyUploaded = false;
        /// <summary>
        /// Holds the DoWorkEventArgs of a courseware download that waits for an upload;
        /// loadResource sets it back to null once it goes past the prompts, so a later upload
        /// completion replays nothing.
        /// </summary>
        private static DoWorkEventArgs eventArgs = null;

        /// <summary>
        /// Has no body; calling it or any other static member triggers the static constructor,
        /// which is where every listener gets attached.
        /// </summary>
        public static void Excute()
        {
        }

        /// <summary>
        /// Runs once, on first use of the class, and needs ApplicationCache.Instance.ExplorerPanel
        /// to exist by then, because it reads the explorer and its TRACEPanel and subscribes to all
        /// of their events.
        /// </summary>
        static WorkingHandler()
        {
            //初始化背景工具
            worker = new BackgroundWorker();
            worker.WorkerSupportsCancellation = true;

            //为各种查看资源节点加监听器           
            Explorer explorer = ApplicationCache.Instance.ExplorerPanel.Explorer;
            ITRACEPanel panel = explorer.TRACEPanel;

            //菜单标题节点被点击事件
            explorer.WebResourceNodeClicked += new EventHandler(exp_WebResourceNodeClicked);
            explorer.CurrentLessonNodeClicked += new EventHandler(exp_CurrentLessonNodeClicked);
            explorer.SelectedResourceNodeClicked += new EventHandler(exp_SelectedResourceNodeClicked);
            explorer.LocalResourceNodeClicked += new EventHandler(exp_LocalResourceNodeClicked);
            explorer.PrivateResourceNodeClicked += new EventHandler(exp_PrivateResourceNodeClicked);
            explorer.MyFavResourceNodeClicked += new EventHandler(exp_MyFavResourceNodeClicked);

            //资源节点刷新请求事件
            explorer.ResourceIndexNodeRefreshRequest += new ResourceIndexNodeEventHandler(exp_ResourceIndexNodeRefreshRequest);

            //资源节点请求预览事件
            explorer.ResourcePreviewRequest += new ResourceNodeEventHandler(exp_ResourcePreviewRequest);

            //资源节点请求详细信息事件
            explorer.ResourceDetailRequest += new ResourceNodeEventHandler(exp_ResourceDetailRequest);

            //资源节点请求拖拽事件
            explorer.ResourceDrawingRequest += new ResourceDrawEventHandler(exp_ResourceDrawingRequest);

            //系统驱动请求刷新事件
            explorer.DriverNodeRefreshRequest += new DriverNodeEventHandler(exp_DriverNodeRefreshRequest);

            //本地目录请求刷新事件
            explorer.DirectoryNodeRefreshRequest += new DirectoryNodeEventHandler(exp_DirectoryNodeRefreshRequest);

            //文件节点请求拖拽事件
            explorer.FileDrawingRequest += new ResourceDrawEventHandler(exp_FileDrawingRequest);

            //文件请求预览事件
            explorer.FilePreviewRequest += new FileNodeEventHandler(exp_FilePreviewRequest);

            //文件请求详细信息事件
            explorer.FileDetailRequest += new FileNodeEventHandler(exp_FileDetailRequest);

            //特效添加对象监听
            panel.ObjectAdded += new TRACEPanelObjectDrawingEventHandler(tracePanel_ObjectAdded);
            panel.ObjectRemoved += new TRACEPanelObjectDrawingEventHandler(tracePanel_ObjectRemoved);

            //监听上传事件完成
            UploadingProcess.UploadCompleted += new EventHandler(UploadingProcess_UploadCompleted);
        }

        /// <summary>
        /// Null-safe check used by every request handler; a request that arrives while a job runs
        /// is dropped and is not queued.
        /// </summary>
        private static bool isBusy
        {
            get
            {
                return worker != null && worker.IsBusy;
            }
        }

        //菜单标题节点被点击事件
        static void exp_WebResourceNodeClicked(object sender, EventArgs e)
        {
            // A dropped click leaves the root unloaded until the user clicks it again.
            if (isBusy)
            {
                return;
            }

            // Only one work method may be attached at a time; the method removes itself at its
            // end, otherwise every later RunWorkerAsync would run it again along with the newly
            // attached one.
            worker.DoWork += new DoWorkEventHandler(loadWebResourceNode);
            worker.RunWorkerAsync();
        }

        static void exp_CurrentLessonNodeClicked(object sender, EventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(loadCurrentLessonNode);
            worker.RunWorkerAsync();
        }
        static void exp_SelectedResourceNodeClicked(object sender, EventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(loadSelectedResourceNode);
            worker.RunWorkerAsync();
        }

        /// <summary>
        /// The local root lists the machine's drives rather than asking the server.
        /// </summary>
        static void exp_LocalResourceNodeClicked(object sender, EventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(loadDrivers);
            worker.RunWorkerAsync();
        }

        static void exp_PrivateResourceNodeClicked(object sender, EventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(loadPrivateResourceNode);
            worker.RunWorkerAsync();
        }

        static void exp_MyFavResourceNodeClicked(object sender, EventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(loadMyFavResources);
            worker.RunWorkerAsync();
        }

        //资源节点刷新请求事件
        static void exp_ResourceIndexNodeRefreshRequest(object sender, ResourceIndexNodeEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(loadResourceIndex);
            // The clicked node goes in as the worker argument and comes back out as e.Argument in
            // loadResourceIndex.
            worker.RunWorkerAsync(e.Node);
        }

        //资源节点请求预览事件
        static void exp_ResourcePreviewRequest(object sender, ResourceNodeEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(resourcePreview);
            worker.RunWorkerAsync(e.Node);
        }

        //资源节点请求详细信息事件
        static void exp_ResourceDetailRequest(object sender, ResourceNodeEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(resourceDetail);
            worker.RunWorkerAsync(e.Node);
        }

        //资源节点请求拖拽事件
        static void exp_ResourceDrawingRequest(object sender, ResourceDrawEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(loadResource);
            // The whole drag arguments are passed, because loadResource needs both the node and
            // the drop location.
            worker.RunWorkerAsync(e);
        }

        //系统驱动请求刷新事件
        static void exp_DriverNodeRefreshRequest(object sender, DriverNodeEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(driveNodeLoad);
            worker.RunWorkerAsync(e.Node);
        }

        //本地目录请求刷新事件
        static void exp_DirectoryNodeRefreshRequest(object sender, DirectoryNodeEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            worker.DoWork += new DoWorkEventHandler(directoryNodeLoad);
            worker.RunWorkerAsync(e.Node);
        }

        //文件节点请求拖拽事件
        static void exp_FileDrawingRequest(object sender, ResourceDrawEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            // Local files are handled on the calling thread and not on the worker; only the busy
            // check is shared with the background requests.
            try
            {
                FileNode node = e.Node as FileNode;

                //应对拖拽的文件正在被其他进程占用着
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
                //相应的源文件拷贝至临时资源目录
                string targetPath = ApplicationCache.Instance.DirectoryManager.TempResourcePath + "\\" + node.FileInfo.Name;
                // Copying over any file of the same name in the temporary folder means the board
                // always gets the latest content, and the board then points at the copy, not at
                // the user's original.
                node.FileInfo.CopyTo(targetPath, true);

                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                //临时资源目录中的拷贝文件插入到画布
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.DrawObject(targetPath, e.Location, e.Size);
                //将临时拷贝资源注册到本地资源管理器
                ApplicationCache.Instance.ResourceManager.LocalFileAdded(targetPath);

                //清除当前节点失败标记
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(e.Node, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                //设置当前失败标记
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(e.Node, true);
                return;
            }
        }

        //文件请求预览事件
        static void exp_FilePreviewRequest(object sender, FileNodeEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            try
            {
                //显示预览
                Image image = Image.FromFile(e.Node.FileInfo.FullName);
                // Any file that GDI+ cannot read as an image makes Image.FromFile throw, which
                // lands in the catch and marks the node as failed.
                ApplicationCache.Instance.ExplorerPanel.PreviewImage = image;

                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(e.Node, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(e.Node, true);
                return;
            }
        }

        //文件请求详细信息事件
        static void exp_FileDetailRequest(object sender, FileNodeEventArgs e)
        {
            if (isBusy)
            {
                return;
            }

            try
            {
                // Shows the full path, creation time and length in bytes.
                MessageBox.Show("文件信息：\n文件名路径" + e.Node.FileInfo.FullName + "\n创建时间：" + e.Node.FileInfo.CreationTime + "\n文件大小：" + e.Node.FileInfo.Length);
            }
            catch
            {
                //文件可能被删除了，所以不进行错误标记
            }
        }

        //特效添加对象监听
        static void tracePanel_ObjectAdded(object sender, string filePath)
        {
            // Every object added to the board is registered as a local file, whatever its source.
            ApplicationCache.Instance.ResourceManager.LocalFileAdded(filePath);
        }

        static void tracePanel_ObjectRemoved(object sender, string filePath)
        {
            //如果还保持着，就不再考虑了
            if (ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.Exists(filePath))
            {
                // Several board objects can share one file path, so the file stays registered
                // while any of them remains.
                return;
            }

            // Once the last object using the path is gone, the file is unregistered from both the
            // local and the service lists.
            ApplicationCache.Instance.ResourceManager.LocalFileRemoved(filePath);
            ApplicationCache.Instance.ResourceManager.ServiceFileRemoved(filePath);
        }


        /// <summary>
        /// Worker job for dragging a server resource onto the board. It picks the local target
        /// path, decides whether to download, may ask the user about unsaved work or large files,
        /// downloads with WebClient, draws the file and registers it as a service file. It is also
        /// called directly by UploadingProcess_UploadCompleted to replay a parked courseware
        /// download.
        /// </summary>
        private static void loadResource(object sender, DoWorkEventArgs e)
        {
            ResourceDrawEventArgs eArgs = e.Argument as ResourceDrawEventArgs;
            string url = "";

            try
            {
                ResourceNode node = eArgs.Node as ResourceNode;
                string filePath = "";
                // Resource type 250 is the courseware case the prompts below warn about; its .tbk
                // and .tbt files go to their own folders, and every other type goes to the
                // temporary resource folder.
                if (node.Resource.ResourceType == 250)
                {
                    // The extension check is case-insensitive, because the name is lowered first.
                    if (node.Resource.FileName.ToLower().EndsWith(".tbk") == true)
                        filePath = getLocalPath(ApplicationCache.Instance.DirectoryManager.TBKFilePath, node.Resource.FileName);
                    else if (node.Resource.FileName.ToLower().EndsWith(".tbt") == true)
                        filePath = getLocalPath(ApplicationCache.Instance.DirectoryManager.TBTFilePath, node.Resource.FileName);
                }
                else
                {
                    // getLocalPath throws IOException when the server file name would resolve
                    // outside the folder; the catch below then shows the message and marks the
                    // node.
                    filePath = getLocalPath(ApplicationCache.Instance.DirectoryManager.TempResourcePath, node.Resource.FileName);
                }

                // Both fields are filled before any prompt, so a replay after an upload draws at
                // the location of the original drag.
                targetNode = node;
                targetLocation = eArgs.Location;

                // Type 250 always downloads again. Other types download only when the local copy
                // is missing or has another length; for example, an existing 2048-byte file for a
                // resource of Size 2048 is drawn straight away without a request.
                if (!isFileExist(filePath, node.Resource.Size) ||
                    (node.Resource.ResourceType == 250))//删除原来的课件，在新的路径
                {
                    //读取资源URL

                    // 防止在存在未上传的状况下继续下载课件
                    // 这样存入临时文件夹的资源相对应的课件ID会发生变化
                    // 再次打开时不能对应相关报表和回看，此外添加的文字还没上传，将会导致数据丢失
                    if (node.Resource.ResourceType == 250 && ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.IsDirty &&
                        ApplicationCache.Instance.StartupParameter.targetCoursewareID != 0 && !areadlyUploaded)
                    {
                        // Reached when the board is dirty, the courseware being edited has a
                        // nonzero target ID and this is not an upload replay.
                        DialogResult res = DialogResult.None;

                        // Yes uploads first and continues later, No discards the unsaved work and
                        // downloads now, and Cancel aborts the drag.
                        res = MessageBox.Show("您正要下载并打开一个白板课件资源，如果您还没有保存并上传您当前的课件，未保存的信息将丢失！\n是否上传当前课件？", "警告",
                        MessageBoxButtons.YesNoCancel);

                        if (res == DialogResult.Yes)
                        {
                            // The upload runs asynchronously; this job ends now and
                            // UploadingProcess_UploadCompleted picks the download up again.
                            UploadingProcess.ExecuteAsync();
                            // Parks these arguments so the completion handler can call
                            // loadResource again with the same node and location.
                            eventArgs = e;
                            // Each early return must detach the handler itself, because the detach
                            // at the end of the method is not reached.
                            worker.DoWork -= new DoWorkEventHandler(loadResource);

                            return;
                        }
                        else if (res == DialogResult.No)
                        {
                            // Clearing the target ID detaches the board from the courseware being
                            // edited before the new one is opened.
                            ApplicationCache.Instance.StartupParameter.targetCoursewareID = 0;
                        }
                        else
                        {
                            worker.DoWork -= new DoWorkEventHandler(loadResource);
                            return;
                        }
                    }
                    else if (node.Resource.ResourceType == 250 && ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.IsDirty &&
                        ApplicationCache.Instance.StartupParameter.targetCoursewareID == 0)
                    {
                        // Dirty board with a zero target ID: nothing can be uploaded, so the user
                        // can only continue and lose the edits or stop.
                        DialogResult res = DialogResult.None;

                        res = MessageBox.Show("您正要下载并打开一个白板课件资源，此操作将会使当前当前正在编辑的信息丢失！\n是否继续？", "警告",
                        MessageBoxButtons.YesNo);

                        if (res == DialogResult.Yes)
                        {
                            // After a replay the target ID is already 0, so if the board still
                            // reports unsaved work this prompt appears during the replay too.
                            ApplicationCache.Instance.StartupParameter.targetCoursewareID = 0;                           
                        }
                        else
                        {
                            worker.DoWork -= new DoWorkEventHandler(loadResource);
                            return;
                        }
                    }

                    // Past all prompts, so nothing is waiting for an upload any more.
                    eventArgs = null;

                    //控制非常大的资源文件的下载
                    if (node.Resource.Size >= 100000000)
                    {
                        // Resource.Size is compared with file lengths in isFileExist, so this is a
                        // byte threshold: 150,000,000 asks for confirmation and 99,999,999 does
                        // not.
                        if(MessageBox.Show("目标资源文件很大，下载需要花一些时间，是否继续下载？","",
                            MessageBoxButtons.YesNo,MessageBoxIcon.Question) == DialogResult.No)
                        {
                            worker.DoWork -= new DoWorkEventHandler(loadResource);
                            return;
                        }
                    }
                    
                    // The circle is shown only after the last prompt, so the early returns above
                    // have nothing to hide.
                    ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();
                    System.Net.WebClient client = new System.Net.WebClient();
                    // Kept in url so the catch can show it; it stays empty if the failure happens
                    // before this line.
                    url = node.Resource.Url;
                    //下载相应的资源文件至临时资源目录

                    client.DownloadFile(url, filePath);
                }

                //临时资源文件插入TRACEPanel
                ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.DrawObject(filePath, targetLocation,
                    new Size(400, 300));

                //注册到本地管理器和服务器管理器
                FileInfo file = new FileInfo(filePath);

                // Checks whether a registered resource already has the same file name and length,
                // taking the name after the last backslash of LocalPath; for example,
                // "C:\tmp\a.png" gives "a.png".
                bool exitFile = false;

                foreach (LinkedResource lr in ApplicationCache.Instance.ResourceManager.ResourceList)
                {
                    if (lr.LocalPath.Substring(lr.LocalPath.LastIndexOf(@"\") + 1) == file.Name && lr.Size == file.Length)
                        exitFile = true;
                }

                // Only a file with no such match is added as a service file, with its resource ID
                // and URL, so downloading the same file again does not register it twice.
                if (exitFile == false)
                {
                    ApplicationCache.Instance.ResourceManager.ServiceFileAdded(filePath, node.Resource.ID, node.Resource.Url);
                }


                //清除当前节点失败标记
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, false);
            }
            catch (Exception ex)
            {
                // Any failure (bad path, network, drawing) is shown together with the URL that was
                // tried.
                MessageBox.Show(ex.Message + "\n" + url);
                //加载失败时
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(eArgs.Node, true);
                
            }
            
            // Runs on success and on failure alike; when no download happened the circle was never
            // shown.
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            // Removing a delegate that is not attached, as during a replay from the upload
            // handler, does nothing.
            worker.DoWork -= new DoWorkEventHandler(loadResource);
        }
        ///加载网络资源菜单文件夹
        private static void loadWebResourceNode(object sender, DoWorkEventArgs e)
        {
            // Worker job for the web root: fetches the resource indexes with a null lesson and
            // places them under WebResourceNode.
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            try
            {
                // The private and favourite roots request this same list and differ only in the
                // node that gets it; their resources are told apart later in loadResourceIndex by
                // the root node's text.
                ResourceIndex[] results = CommunicationAgent.Instance.GetResourceIndexes(null);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetResourceIndexesToWebResource(results);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.WebResourceNode, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.WebResourceNode, true);
            }

            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();

            // Detaching here pairs with the attach in exp_WebResourceNodeClicked.
            worker.DoWork -= new DoWorkEventHandler(loadWebResourceNode);
        }

        ///加载当前课程文件夹
        private static void loadCurrentLessonNode(object sender, DoWorkEventArgs e)
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();


            try
            {
                // The startup lesson ID is cast to int and resolved through LessonHelper before
                // asking for its resources.
                Lesson currentLesson = LessonHelper.Single((int)ApplicationCache.Instance.StartupParameter.CurrentLessonID);
                Resource[] results = CommunicationAgent.Instance.GetResources(currentLesson);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetResourcesToCurrentLesson(results);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.CurrentLessonNode, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.CurrentLessonNode, true);
            }

            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            worker.DoWork -= new DoWorkEventHandler(loadCurrentLessonNode);
        }

        ///加载当前课程授权资源文件夹
        private static void loadSelectedResourceNode(object sender, DoWorkEventArgs e)
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            try
            {
                Lesson currentLesson = LessonHelper.Single((int)ApplicationCache.Instance.StartupParameter.CurrentLessonID);
                // Same lesson lookup as for the current-lesson root, but GetLessonResources is
                // called and the result goes under SelectedResourceNode.
                Resource[] results = CommunicationAgent.Instance.GetLessonResources(currentLesson);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetResourcesToSelectedResource(results);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.SelectedResourceNode, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.SelectedResourceNode, true);
            }

            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();

            worker.DoWork -= new DoWorkEventHandler(loadSelectedResourceNode);
        }

        ///加载本地资源菜单文件夹
        private static void loadDrivers(object sender, DoWorkEventArgs e)
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            try
            {
                // Any error from GetDrives or SetDrivers marks the local root as failed.
                DriveInfo[] results = DriveInfo.GetDrives();
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetDrivers(results);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.LocalResourceNode, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.LocalResourceNode, true);
            }


            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            worker.DoWork -= new DoWorkEventHandler(loadDrivers);
        }

        ///加载私有资源菜单文件夹
        private static void loadPrivateResourceNode(object sender, DoWorkEventArgs e)
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            try
            {
                // Filled into PrivateResourceNode; its children are expanded later by
                // loadResourceIndex.
                ResourceIndex[] results = CommunicationAgent.Instance.GetResourceIndexes(null);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetResourceIndexesToPrivateResource(results);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.PrivateResourceNode, false);
            }
            catch (Exception )
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.PrivateResourceNode, true);
            }

            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            worker.DoWork -= new DoWorkEventHandler(loadPrivateResourceNode);
        }

        private static void loadMyFavResources(object sender, DoWorkEventArgs e)
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            try
            {
                // Filled into MyFavResourceNode; a level-4 child later fetches favourites through
                // GetFavResource.
                ResourceIndex[] results = CommunicationAgent.Instance.GetResourceIndexes(null);

                ApplicationCache.Instance.ExplorerPanel.Explorer.SetResourceIndexesToMyFavResource(results);

                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.MyFavResourceNode, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(ApplicationCache.Instance.ExplorerPanel.Explorer.MyFavResourceNode, true);
            }

            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            worker.DoWork -= new DoWorkEventHandler(loadMyFavResources);
        }

        ///加载资源项
        private static void loadResourceIndex(object sender, DoWorkEventArgs e)
        {
            // Worker job for refreshing one index node. Below level 4 it fetches child indexes for
            // the lesson built from the node's ancestors; at level 4 it fetches resources from the
            // source named by the root of the node's path.
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            ResourceIndexNode node = null;

            try
            {
                node = e.Argument as ResourceIndexNode;

                ResourceIndex resIndex = node.ResourceIndex;

                // initLesson must run before either branch, because both the index query and the
                // resource queries take this lesson.
                Lesson lesson = initLesson(node);

                // Level 4 is the deepest index level in initLesson, so only there are resources
                // listed instead of further indexes.
                if (resIndex.Level != 4)
                {
                    ResourceIndex[] results = CommunicationAgent.Instance.GetResourceIndexes(lesson);
                    ApplicationCache.Instance.ExplorerPanel.Explorer.SetResourceIndexes(node, results);
                }
                else
                {
                    // The first segment of FullPath is the root node's text; for example, a path
                    // beginning "Favourites\..." gives "Favourites". A path without a backslash
                    // makes Substring throw and marks the node as failed.
                    string category = node.FullPath.Substring(0, node.FullPath.IndexOf(@"\"));

                    // A root text that matches none of the three roots loads nothing, yet the
                    // node's error mark is still cleared.
                    if (category == ApplicationCache.Instance.ExplorerPanel.Explorer.PrivateResourceNode.Text)
                    {
                        Resource[] results = CommunicationAgent.Instance.GetPrivateResources(
                            ApplicationCache.Instance.User, lesson);
                        ApplicationCache.Instance.ExplorerPanel.Explorer.SetResources(node, results);
                    }
                    else if (category == ApplicationCache.Instance.ExplorerPanel.Explorer.MyFavResourceNode.Text)
                    {
                        Resource[] results = CommunicationAgent.Instance.GetFavResource(
                            ApplicationCache.Instance.User, lesson);
                        ApplicationCache.Instance.ExplorerPanel.Explorer.SetResources(node, results);

                    }
                    else if (category == ApplicationCache.Instance.ExplorerPanel.Explorer.WebResourceNode.Text)
                    {
                        Resource[] results = CommunicationAgent.Instance.GetResources(lesson);
                        ApplicationCache.Instance.ExplorerPanel.Explorer.SetResources(node, results);
                    }
                }
                // node can be null in the catch if the argument was not a ResourceIndexNode, and
                // SetNodeError then receives null.
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, true);
            }

            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            worker.DoWork -= new DoWorkEventHandler(loadResourceIndex);
        }

        ///加载资源缩略图
        private static void resourcePreview(object sender, DoWorkEventArgs e)
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            // Worker job for a resource preview: the cached detail comes first, then the server;
            // the base64 preview in the detail is decoded into the preview pane.
            ResourceNode node = e.Argument as ResourceNode;
            try
            {

                Resource resource = node.Resource;

                // The cache is keyed by resource ID and shared with resourceDetail, so one fetch
                // serves both preview and details.
                ResourceDetail detail = ApplicationCache.Instance.ResourceCache.GetDetail(resource.ID);

                if (detail == null)
                {
                    // Only a non-null result is cached; a null one leads to a
                    // NullReferenceException on detail.Preview, which marks the node as failed.
                    detail = CommunicationAgent.Instance.GetResourceDetail(resource.ID);

                    if (detail != null)
                    {
                        ApplicationCache.Instance.ResourceCache.AddCache(resource.ID, detail);
                    }
                }
                // A detail with an empty preview string gives an empty ImageType from
                // getImageType, not an exception.
                ApplicationCache.Instance.ExplorerPanel.PreviewImage = getImageType(detail.Preview).GetImage();
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, true);
            }
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();

            worker.DoWork -= new DoWorkEventHandler(resourcePreview);
        }

        ///加载资源详细信息
        private static void resourceDetail(object sender, DoWorkEventArgs e)
        {
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.ShowCircle();

            ResourceNode node = e.Argument as ResourceNode;

            try
            {
                Resource resource = node.Resource;

                // Same cache-then-server lookup as resourcePreview.
                ResourceDetail detail = ApplicationCache.Instance.ResourceCache.GetDetail(resource.ID);

                if (detail == null)
                {
                    detail = CommunicationAgent.Instance.GetResourceDetail(resource.ID);

                    if (detail != null)
                    {
                        ApplicationCache.Instance.ResourceCache.AddCache(resource.ID, detail);
                    }
                }

                // With no detail there is no dialog, yet the node's error mark is still cleared.
                if (resource != null && detail != null)
                {
                    ResourceDetailForm form = new ResourceDetailForm();
                    form.SetInfo(resource, detail);
                    // Hidden before the modal dialog so the busy circle does not stay up while the
                    // user reads it; the worker thread waits in ShowDialog until the dialog
                    // closes.
                    ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
                    form.ShowDialog();
                }
                // Reached only after the dialog is closed, so the worker counts as busy for the
                // whole time it is open.
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, false);
            }
            catch
            {
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, true);
            }

            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel.MainFormRef.HideCircle();
            worker.DoWork -= new DoWorkEventHandler(resourceDetail);
        }

        ///加载系统磁盘下文件列表
        private static void driveNodeLoad(object sender, DoWorkEventArgs e)
        {


            // Unlike the server jobs, the drive and directory loads show no busy circle.
            DriverNode node = null;

            try
            {
                //初始化节点
                node = e.Argument as DriverNode;

                // Only the top level of the root directory is listed, files and folders
                // separately; a drive that is not ready or a denied folder throws, and the node is
                // marked as failed.
                DirectoryInfo dir = node.DriveInfo.RootDirectory;

                //获取文件列表和文件夹列表
                FileInfo[] files = dir.GetFiles();
                DirectoryInfo[] dirs = dir.GetDirectories();

                //处理节点
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetFiles(node, files, dirs);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, false);
            }
            catch
            {

                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, true);
            }

            // Detaching here pairs with the attach in exp_DriverNodeRefreshRequest.
            worker.DoWork -= new DoWorkEventHandler(driveNodeLoad);
        }

        ///加载文件夹下的文件列表
        private static void directoryNodeLoad(object sender, DoWorkEventArgs e)
        {

            DirectoryNode node = null;

            try
            {
                //初始化节点
                node = e.Argument as DirectoryNode;

                // Same listing as driveNodeLoad, but it starts from the node's own directory, so
                // each expansion lists one more level.
                DirectoryInfo dir = node.DirectoryInfo;

                //获取文件列表和文件夹列表
                FileInfo[] files = dir.GetFiles();
                DirectoryInfo[] dirs = dir.GetDirectories();

                //处理节点
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetFiles(node, files, dirs);
                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, false);
            }
            catch
            {

                ApplicationCache.Instance.ExplorerPanel.Explorer.SetNodeError(node, true);
            }
            // Detaching here pairs with the attach in exp_DirectoryNodeRefreshRequest.
            worker.DoWork -= new DoWorkEventHandler(directoryNodeLoad);
        }

        // 监听上传事件完成
        static void UploadingProcess_UploadCompleted(object sender, EventArgs e)
        {
            // Set before the replay so the upload prompt in loadResource is skipped.
            areadlyUploaded = true;
           
            // Null when no download was parked, for example when the upload was started from
            // somewhere else.
            if(eventArgs != null)
            {
                // The current courseware is uploaded, so the target ID is cleared before the new
                // courseware is opened.
                ApplicationCache.Instance.StartupParameter.targetCoursewareID = 0;
                 // Calls loadResource directly and not through the worker, with the parked
                 // DoWorkEventArgs; loadResource clears eventArgs once it passes the prompts.
                 loadResource(sender,eventArgs);
            }
            // Reset so the next courseware drag asks about unsaved work again.
            areadlyUploaded = false;
        }

        //拼接资源在本地目录中的路径，路径必须位于该目录之内
        private static string getLocalPath(string directory, string fileName)
        {
            // Builds the path by plain concatenation; the check below decides whether it is
            // accepted.
            string path = directory + @"\" + fileName;
            // The trailing separator makes the root a folder prefix, so "C:\Temp" does not accept
            // "C:\TempOther\x".
            string root = Path.GetFullPath(directory + @"\");

            // GetFullPath resolves ".." segments before the case-insensitive prefix test; with
            // directory "C:\Temp" and file name "..\x.png" the full path is "C:\x.png", which is
            // outside "C:\Temp\", so IOException is thrown.
            if (!Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                throw new IOException("资源文件名无效：" + fileName);
            }

            return path;
        }

        //判断文件是否相同
        private static bool isFileExist(string file, long size)
        {
            // A local file counts as the same resource only when it exists and its length equals
            // the expected size; no content is compared.
            FileInfo fileInfo = new FileInfo(file);

            return fileInfo.Exists && (fileInfo.Length == size);
        }

        //根据资源索引决定资源对应的课程。
        private static Lesson initLesson(ResourceIndexNode node)
        {
            // Builds a lesson filter by walking up from the node: the node's own level fills its
            // field and each parent fills the next higher one, up to Subject at level 0.
            ResourceIndex resIndex = node.ResourceIndex;
            Lesson lesson = new Lesson();

            ResourceIndexNode temp = node;
            // For example, a level-4 node gives ID from itself, Unit from its parent, Edition from
            // the grandparent, then Grade and Subject further up. The node is expected to have
            // that many ResourceIndexNode ancestors; a missing or different parent throws when its
            // ResourceIndex is read.
            if (resIndex.Level == 4)
            {
                lesson.ID = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Unit = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Edition = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Grade = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Subject = (int)temp.ResourceIndex.ID;
            }
            else if (resIndex.Level == 3)
            {
                lesson.Unit = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Edition = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Grade = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Subject = (int)temp.ResourceIndex.ID;
            }
            else if (resIndex.Level == 2)
            {
                lesson.Edition = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Grade = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Subject = (int)temp.ResourceIndex.ID;
            }
            else if (resIndex.Level == 1)
            {
                lesson.Grade = (int)temp.ResourceIndex.ID;
                temp = temp.Parent as ResourceIndexNode;

                lesson.Subject = (int)temp.ResourceIndex.ID;
            }
            else if (resIndex.Level == 0)
            {
                lesson.Subject = (int)temp.ResourceIndex.ID;
            }

            // A level outside 0 to 4 returns the lesson without setting any of these fields.
            return lesson;
        }

        /// <summary>
        /// Builds one level-0 index per teaching class of the current user, with the subject code
        /// as ID and the name from SubjectDic.
        /// </summary>
        private static ResourceIndex[] getSubjects()
        {
            List<ResourceIndex> items = new List<ResourceIndex>();

            TeachClass[] teachClasses = TeachClassHelper.Load(ApplicationCache.Instance.User);

            foreach (TeachClass tc in teachClasses)
            {
                string subject = SubjectDic.Instance.GetValue(tc.Subject);

                ResourceIndex item = new ResourceIndex();
                // One index is added per teaching class, so two classes with the same subject give
                // two entries.
                item.ID = tc.Subject;
                item.Name = subject;
                item.Level = 0;

                items.Add(item);
            }

            return items.ToArray();
        }

        //字符串转换成图片
        private static ImageType getImageType(string str)
        {
            // A null or empty preview string gives an empty ImageType, which resourcePreview still
            // passes to the preview pane.
            if (string.IsNullOrEmpty(str))
                return new ImageType();

            // Invalid base64 throws FormatException, and resourcePreview's catch then marks the
            // node as failed.
            byte[] byt = Convert.FromBase64String(str);
            
            MemoryStream ms = new MemoryStream(byt);
            ms.Position = 0;
            
            
            // Bytes that do not form an image make Image.FromStream throw ArgumentException, which
            // ends in the same catch.
            Image source = Image.FromStream(ms);
            Image image = new Bitmap(source);
            source.Dispose();
            ImageType type = new ImageType(image);
            // The ImageType wraps a copy of the image decoded from this stream, and the stream is
            // closed here before it is returned.
            ms.Close();
            return type;
        }
    }
}
