/*
 * A TreeView subclass that shows six fixed root nodes (current lesson, selected, local, web,
 * private and favourite resources), fills them from arrays the caller supplies, and raises events
 * so the host can load, refresh, preview or draw an item. Each public setter moves itself onto the
 * UI thread through Invoke, then rebuilds the target node's children. Resources and files are
 * sorted under seven type groups: getChineseName names each group, and Nodes.Find locates it again
 * by that name. Icons come from imgList through fileExternDic and imageDic, which initDic fills
 * once; the image add order must match the index constants. Clicks, context menus and drags onto
 * the attached ITRACEPanel all end in raiseClickEventsByNode or a raise method, and keyword
 * filtering scans the trees on the UI thread and rebuilds a result node at the top.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Client.UI
{
    /// <summary>
    /// 资源浏览器树型控件
    /// </summary>
    public class Explorer : TreeView
    {
        #region Constructors

        /// <summary>
        /// default Explorer
        /// </summary>
        public Explorer()
        {
            // Lets a click anywhere on a row hit that row's node, not only its label and icon.
            this.FullRowSelect = true;

            // Fills fileExternDic and imageDic. getType and getImage read them for every file,
            // resource and group node that the setters create later.
            this.initDic();

            #region ImageList

            imgList = new ImageList();
            // Icons are scaled to 24 by 24 pixels; the size takes the numeric value of the
            // POWERPOINT constant, which is 24.
            imgList.ImageSize = new System.Drawing.Size(POWERPOINT, POWERPOINT);
            // The add order fixes each image's index, and the constants at the end of the class
            // (AUDIO = 0 through PRIVATE_RESOURCE = 40) assume exactly this order. Inserting,
            // removing or reordering an image here shifts every icon after it to the wrong node.
            imgList.Images.Add(Properties.Resources.Audio);
            imgList.Images.Add(Properties.Resources.AVI);
            imgList.Images.Add(Properties.Resources.Bitmap);
            imgList.Images.Add(Properties.Resources.Dat);
            imgList.Images.Add(Properties.Resources.Document);
            imgList.Images.Add(Properties.Resources.error);
            imgList.Images.Add(Properties.Resources.Excel);
            imgList.Images.Add(Properties.Resources.Gif);
            imgList.Images.Add(Properties.Resources.Html);
            imgList.Images.Add(Properties.Resources.Image);
            imgList.Images.Add(Properties.Resources.Jepg);
            imgList.Images.Add(Properties.Resources.LocalDriver);
            imgList.Images.Add(Properties.Resources.LocalFolder);
            imgList.Images.Add(Properties.Resources.LocalFolder_open);
            imgList.Images.Add(Properties.Resources.Mid);
            imgList.Images.Add(Properties.Resources.Mp3);
            imgList.Images.Add(Properties.Resources.Mp4);
            imgList.Images.Add(Properties.Resources.Mpg);
            imgList.Images.Add(Properties.Resources.MyFav);
            imgList.Images.Add(Properties.Resources.MyFav_error);
            imgList.Images.Add(Properties.Resources.MyFav_open);
            imgList.Images.Add(Properties.Resources.OfficeDocument);
            imgList.Images.Add(Properties.Resources.PDF);
            imgList.Images.Add(Properties.Resources.Png);
            imgList.Images.Add(Properties.Resources.PowerPoint);
            imgList.Images.Add(Properties.Resources.RichText);
            imgList.Images.Add(Properties.Resources.RomDriver);
            imgList.Images.Add(Properties.Resources.Text);
            imgList.Images.Add(Properties.Resources.TRACEBook);
            imgList.Images.Add(Properties.Resources.Unknown);
            imgList.Images.Add(Properties.Resources.USBDriver);
            imgList.Images.Add(Properties.Resources.Video);
            imgList.Images.Add(Properties.Resources.Wav);
            imgList.Images.Add(Properties.Resources.WebFolder);
            imgList.Images.Add(Properties.Resources.WebFolder_error);
            imgList.Images.Add(Properties.Resources.WebFolder_open);
            imgList.Images.Add(Properties.Resources.WMV);
            imgList.Images.Add(Properties.Resources.Word);
            imgList.Images.Add(Properties.Resources.LocalResource);
            imgList.Images.Add(Properties.Resources.WebResource);
            imgList.Images.Add(Properties.Resources.PrivateResource);

            // Nodes pick icons by position in this list through ImageIndex and SelectedImageIndex,
            // so every index used below refers to the order above.
            this.ImageList = imgList;

            #endregion

            #region popFolderMenu

            popFolderMenu = new ContextMenuStrip();

            // The ampersand makes R the access key. The item appears for folder-like nodes (chosen
            // in Explorer_NodeMouseClick) and re-raises the selected node's load or refresh event
            // through refresh_Click.
            ToolStripMenuItem tsmiRefresh = new ToolStripMenuItem("刷新(&R)", Properties.Resources.refresh, new EventHandler(refresh_Click));

            this.popFolderMenu.Items.Add(tsmiRefresh);

            #endregion

            #region popResourceMenu

            popResourceMenu = new ContextMenuStrip();

            // Both items appear only for ResourceNode and FileNode. Load sends the selected leaf
            // to the drawing request events; the detail item raises ResourceDetailRequest or
            // FileDetailRequest.
            ToolStripMenuItem tsmiLoadResource = new ToolStripMenuItem("加载资源(&L)", Properties.Resources.load, new EventHandler(loadResource_Click));
            ToolStripMenuItem tsmiPreviewResource = new ToolStripMenuItem("显示资源详细信息(&P)", null, new EventHandler(previewResource_Click));

            this.popResourceMenu.Items.AddRange(new ToolStripItem[] { tsmiLoadResource, tsmiPreviewResource });

            #endregion

            #region Explorer

            //搜索结果节点
            this.filterResultNode = new ResourceIndexNode();
            // Level 4 is the value SetResources demands before it fills a node. The result node is
            // created here but is added to Nodes only once a filter run finds at least one match.
            this.filterResultNode.ResourceIndex.Level = 4;
            this.filterResultNode.ImageIndex = WEBFOLDER;
            this.filterResultNode.SelectedImageIndex = this.filterResultNode.ImageIndex;
            this.filterResultNode.Text = "搜索结果";

            //当前课程根节点
            this.currentLessonNode = new ResourceIndexNode();
            // Level 4 lets SetResourcesToCurrentLesson pass the level check in SetResources;
            // SetCurrentLessonInfo sets the same level again along with the lesson ID and name.
            this.currentLessonNode.ResourceIndex.Level = 4;
            this.currentLessonNode.ImageIndex = WEBFOLDER;
            this.currentLessonNode.SelectedImageIndex = this.currentLessonNode.ImageIndex;
            this.currentLessonNode.Text = "当前课程";

            //已选资源根节点
            this.selectedResourceNode = new ResourceIndexNode();
            // Given the same level as the lesson root so SetResourcesToSelectedResource can fill
            // it through SetResources.
            this.selectedResourceNode.ResourceIndex.Level = 4;
            this.selectedResourceNode.ImageIndex = WEBFOLDER;
            this.selectedResourceNode.SelectedImageIndex = this.currentLessonNode.ImageIndex;
            this.selectedResourceNode.Text = "已选资源";

            //本地资源根节点
            this.localResourceNode = new ExplorerNodeBase();
            // The four plain ExplorerNodeBase roots are told apart by reference in getImageIndex
            // and raiseClickEventsByNode, not by type, so these fields must keep pointing at the
            // nodes placed in the tree.
            this.localResourceNode.ImageIndex = LOCAL_RESOURCE;
            this.localResourceNode.SelectedImageIndex = this.localResourceNode.ImageIndex;
            this.localResourceNode.Text = "本地资源";

            //网络资源根节点
            this.webResourceNode = new ExplorerNodeBase();
            this.webResourceNode.ImageIndex = WEB_RESOURCE;
            this.webResourceNode.SelectedImageIndex = this.webResourceNode.ImageIndex;
            this.webResourceNode.Text = "网络资源";

            //私有资源根节点
            this.privateResourceNode = new ExplorerNodeBase();
            this.privateResourceNode.ImageIndex = PRIVATE_RESOURCE;
            this.privateResourceNode.SelectedImageIndex = this.privateResourceNode.ImageIndex;
            this.privateResourceNode.Text = "私有资源";

            //我的收藏
            this.myFavResourceNode = new ExplorerNodeBase();
            this.myFavResourceNode.ImageIndex = MYFAV;
            this.myFavResourceNode.SelectedImageIndex = this.myFavResourceNode.ImageIndex;
            this.myFavResourceNode.Text = "我的收藏";

            // Fixes the order of the roots. When the search result node is shown, it is inserted
            // at index 0, ahead of all of these.
            this.Nodes.Add(this.currentLessonNode);
            this.Nodes.Add(this.selectedResourceNode);
            this.Nodes.Add(this.localResourceNode);
            this.Nodes.Add(this.webResourceNode);
            this.Nodes.Add(this.privateResourceNode);
            this.Nodes.Add(this.myFavResourceNode);

            // Node clicks drive selection, loading and the menus. The three mouse handlers
            // together arm, start and disarm dragging a leaf onto the board.
            this.NodeMouseClick += new TreeNodeMouseClickEventHandler(this.Explorer_NodeMouseClick);
            this.MouseDown += new MouseEventHandler(this.Explorer_MouseDown);
            this.MouseMove += new MouseEventHandler(this.Explorer_MouseMove);
            this.MouseUp += new MouseEventHandler(this.Explorer_MouseUp);
            // Both Opening handlers are attached here, and the menus are shown explicitly from
            // Explorer_NodeMouseClick rather than through ContextMenuStrip.
            this.popFolderMenu.Opening += new CancelEventHandler(this.popFolderMenu_Opening);
            this.popResourceMenu.Opening += new CancelEventHandler(this.popResourceMenu_Opening);

            // Cancellation is enabled so Filter and Dispose can call CancelAsync. Its DoWork and
            // completion handlers perform the same scan and rebuild as doFilter and setFilterNode.
            this.filterWorker = new BackgroundWorker();
            this.filterWorker.WorkerSupportsCancellation = true;
            this.filterWorker.DoWork += new DoWorkEventHandler(this.filterWorker_DoWork);
            this.filterWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.filterWorker_RunWorkerCompleted);

            #endregion
        }
        #endregion

        #region Properties

        /// <summary>
        /// Set the property TRACEPanel of Explorer,,default = null
        /// </summary>
        public ITRACEPanel TRACEPanel
        {
            get { return tracePanel; }
            set
            {
                // A null value is ignored, so the current panel stays attached. Before a new panel
                // is taken, the handlers are removed from the old one, so drops on the old panel
                // stop raising drawing requests and the new panel never receives a second pair of
                // handlers.
                if (value != null)
                {
                    if (this.tracePanel != null)
                    {
                        this.tracePanel.DragDrop -= new DragEventHandler(this.tracePanel_DragDrop);
                        this.tracePanel.DragOver -= new DragEventHandler(this.tracePanel_DragOver);
                    }

                    tracePanel = value;
                    // AllowDrop must be on for the panel to receive the DragOver and DragDrop
                    // events started by DoDragDrop in Explorer_MouseMove.
                    tracePanel.AllowDrop = true;
                    tracePanel.DragDrop += new DragEventHandler(this.tracePanel_DragDrop);
                    tracePanel.DragOver += new DragEventHandler(this.tracePanel_DragOver);
                }
            }
        }

        /// <summary>
        /// WebResourceNode,readonly
        /// </summary>
        public ExplorerNodeBase WebResourceNode
        {
            get
            {
                // The root getters all lock asyncObj. The root fields are assigned only in the
                // constructor, so each getter always returns the same node object.
                lock (this.asyncObj)
                {
                    return this.webResourceNode;
                }
            }
        }

        /// <summary>
        /// CurrentLessonNode,readonly
        /// </summary>
        public ResourceIndexNode CurrentLessonNode
        {
            get
            {
                lock (this.asyncObj)
                {
                    return this.currentLessonNode;
                }
            }
        }

        /// <summary>
        /// SelectedResourceNode
        /// </summary>
        public ResourceIndexNode SelectedResourceNode
        {
            get
            {
                lock (this.asyncObj)
                {
                    return this.selectedResourceNode;
                }
            }
        }

        /// <summary>
        /// LocalResourceNode
        /// </summary>
        public ExplorerNodeBase LocalResourceNode
        {
            get
            {
                lock (this.asyncObj)
                {
                    return this.localResourceNode;
                }
            }
        }

        /// <summary>
        /// PrivateResourceNode
        /// </summary>
        public ExplorerNodeBase PrivateResourceNode
        {
            get
            {
                lock (this.asyncObj)
                {
                    return this.privateResourceNode;
                }
            }
        }

        /// <summary>
        /// MyFavResourceNode
        /// </summary>
        public ExplorerNodeBase MyFavResourceNode
        {
            get
            {
                lock (this.asyncObj)
                {
                    return this.myFavResourceNode;
                }
            }
        }

        /// <summary>
        /// is filter Worker busy
        /// </summary>
        private bool isFilterBusy
        {
            get 
            {
                // Filter reads this to cancel a worker pass that is still running before it starts
                // a new scan.
                return this.filterWorker.IsBusy;
            }
        }

        #endregion Properties

        #region Methods

        #region Public Methods

        /// <summary>
        /// initResourceIndexes
        /// </summary>
        /// <param name="node"></param>
        /// <param name="indexes"></param>
        public void InitResourceIndexes(ExplorerNodeBase node, ResourceIndex[] indexes)
        {
            // The delegate lets the method re-enter itself on the UI thread. Called from another
            // thread, Invoke runs the same call there and blocks until it returns, and then this
            // call returns without touching the tree.
            initResourceIndexesDelegate d = new initResourceIndexesDelegate(this.InitResourceIndexes);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { node, indexes });

                return;
            }

            // A null or empty array returns before Nodes.Clear, so the node keeps its previous
            // children rather than being emptied.
            if (node == null || indexes == null || indexes.Length == 0)
            {
                return;
            }

            node.Nodes.Clear();

            ResourceIndexNode resIndexNode;

            // Each index becomes a ResourceIndexNode captioned with its name. getImageIndex gives
            // it WEBFOLDER because error is false.
            foreach (ResourceIndex ri in indexes)
            {
                resIndexNode = new ResourceIndexNode();
                resIndexNode.ResourceIndex = ri;
                resIndexNode.Text = ri.Name;
                resIndexNode.ImageIndex = this.getImageIndex(resIndexNode, false);
                resIndexNode.SelectedImageIndex = resIndexNode.ImageIndex;
                node.Nodes.Add(resIndexNode);
            }

            // Selecting and expanding the filled node brings the new children into view at once.
            this.SelectedNode = node;
            node.Expand();
        }

        /// <summary>
        /// setResourceIndexes
        /// </summary>
        /// <param name="node"></param>
        /// <param name="indexes"></param>
        public void SetResourceIndexes(ResourceIndexNode node, ResourceIndex[] indexes)
        {
            // Same marshalling, empty-input rule and fill as InitResourceIndexes, but the target
            // is typed as a ResourceIndexNode.
            setResourceIndexesDelegate d = new setResourceIndexesDelegate(this.SetResourceIndexes);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { node, indexes });

                return;
            }

            if (node == null || indexes == null || indexes.Length == 0)
            {
                return;
            }

            node.Nodes.Clear();

            ResourceIndexNode resIndexNode;

            foreach (ResourceIndex ri in indexes)
            {
                resIndexNode = new ResourceIndexNode();
                resIndexNode.ResourceIndex = ri;
                resIndexNode.Text = ri.Name;
                resIndexNode.ImageIndex = this.getImageIndex(resIndexNode, false);
                resIndexNode.SelectedImageIndex = resIndexNode.ImageIndex;
                node.Nodes.Add(resIndexNode);
            }

            this.SelectedNode = node;
            node.Expand();
        }

        /// <summary>
        /// SetResourceIndexesToWebResource
        /// </summary>
        /// <param name="indexes"></param>
        public void SetResourceIndexesToWebResource(ResourceIndex[] indexes)
        {
            // Web indexes go through InitResourceIndexes, so an empty array leaves the old web
            // children in place.
            this.InitResourceIndexes(this.webResourceNode, indexes);
        }

        /// <summary>
        /// setResources
        /// </summary>
        /// <param name="node"></param>
        /// <param name="resources"></param>
        public void SetResources(ResourceIndexNode node, Resource[] resources)
        {
            setResourcesDelegate d = new setResourcesDelegate(this.SetResources);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { node, resources });

                return;
            }

            // As in the other setters, null or empty input leaves the node's current children
            // untouched.
            if (node == null || resources == null || resources.Length == 0)
            {
                return;
            }

            // Only nodes at level 4 take resources. The three roots created with Level 4 pass; any
            // index node whose ResourceIndex holds another level is returned from unchanged and
            // not cleared.
            if (node.ResourceIndex.Level != 4)
            {
                return;
            }

            // The node is cleared before the groups are created, so every Find below searches only
            // the nodes built in this call.
            node.Nodes.Clear();

            string[] points = null;
            ResourceType[] types = null;

            // points receives the distinct non-empty Point values in sorted order. types always
            // receives seven representatives, one for each group name getChineseName can return.
            this.getPointsAndTypes(resources, out points, out types);

            if (types == null || types.Length == 0)
            {
                return;
            }

            // Each point becomes a folder node whose Name is the point text, so that Find(r.Point)
            // can locate it. Each point folder gets its own set of seven type groups.
            if (points != null && points.Length > 0)
            {
                foreach (string s in points)
                {
                    TreeNode tn = new TreeNode(s);
                    tn.Name = s;
                    tn.ImageIndex = WEBFOLDER;
                    tn.SelectedImageIndex = tn.ImageIndex;
                    node.Nodes.Add(tn);

                    this.createByTypes(tn, types);
                }
            }

            // The node's own seven groups are added after the point folders; they hold resources
            // that have no Point.
            this.createByTypes(node, types);

            TreeNode parentNode;
            ResourceNode resNode;
            foreach (Resource r in resources)
            {
                // Example: a resource with Point "P1" and ResourceType 52 lands at node, then
                // "P1", then 音频素材, because 52 lies in 32–55. Without a Point it lands at node,
                // then 音频素材. Every point was collected from these same resources, and any type
                // maps to one of the seven names created above, so each Find returns at least one
                // node.
                parentNode = node;
                if (!string.IsNullOrEmpty(r.Point))
                {
                    parentNode = node.Nodes.Find(r.Point, false)[0];

                    parentNode = parentNode.Nodes.Find(this.getChineseName((ResourceType)r.ResourceType), false)[0];
                }
                else
                {
                    parentNode = node.Nodes.Find(this.getChineseName((ResourceType)r.ResourceType), false)[0];
                }

                // The resource's type chooses its icon through imageDic in getImageIndex.
                resNode = new ResourceNode();
                resNode.Resource = r;
                resNode.Text = r.Name;
                resNode.ImageIndex = this.getImageIndex(resNode, false);
                resNode.SelectedImageIndex = resNode.ImageIndex;
                parentNode.Nodes.Add(resNode);
            }

            this.SelectedNode = node;
            node.Expand();
        }

        /// <summary>
        /// SetResourcesToCurrentLesson
        /// </summary>
        /// <param name="resources"></param>
        public void SetResourcesToCurrentLesson(Resource[] resources)
        {
            // The lesson root is one of the Level 4 roots, so it passes the level check in
            // SetResources.
            this.SetResources(this.currentLessonNode, resources);
        }

        /// <summary>
        /// SetCurrentLessonInfo
        /// </summary>
        /// <param name="currentLessonName"></param>
        /// <param name="currentLessonID"></param>
        public void SetCurrentLessonInfo(string currentLessonName, long currentLessonID)
        {
            setCurrentClassNameDelegate d = new setCurrentClassNameDelegate(this.SetCurrentLessonInfo);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { currentLessonName, currentLessonID });

                return;
            }

            // A null or empty name leaves the caption, ID and level as they were.
            if (string.IsNullOrEmpty(currentLessonName))
            {
                return;
            }

            // Example: the name "Math" gives the caption 当前课程（Math）, written with full-width
            // brackets.
            this.currentLessonNode.Text = "当前课程（" + currentLessonName + "）";
            this.currentLessonNode.ResourceIndex.ID = currentLessonID;
            // The level is reassigned so the lesson root keeps passing the Level 4 check in
            // SetResources after its index changes.
            this.currentLessonNode.ResourceIndex.Level = 4;
            this.currentLessonNode.ResourceIndex.Name = currentLessonName;
        }

        /// <summary>
        /// setDrivers
        /// </summary>
        /// <param name="drivers"></param>
        public void SetDrivers(DriveInfo[] drivers)
        {
            setDriversDelegate d = new setDriversDelegate(this.SetDrivers);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { drivers });

                return;
            }

            // Null or empty input keeps the drive nodes already listed.
            if (drivers == null || drivers.Length == 0)
            {
                return;
            }

            this.localResourceNode.Nodes.Clear();

            DriverNode driverNode;

            foreach (DriveInfo di in drivers)
            {
                driverNode = new DriverNode();
                driverNode.DriveInfo = di;
                // The caption is the drive's root directory name, such as "C:\"; getImageIndex
                // gives every DriverNode the LOCALDRIVER icon.
                driverNode.Text = di.RootDirectory.Name;
                driverNode.ImageIndex = this.getImageIndex(driverNode, false);
                driverNode.SelectedImageIndex = driverNode.ImageIndex;
                this.localResourceNode.Nodes.Add(driverNode);
            }

            this.SelectedNode = this.localResourceNode;
            this.localResourceNode.Expand();
        }

        /// <summary>
        /// setFiles
        /// </summary>
        /// <param name="node"></param>
        /// <param name="files"></param>
        public void SetFiles(DirectoryNode node, FileInfo[] files, DirectoryInfo[] subDirectories)
        {
            setFilesDelegate d = new setFilesDelegate(this.SetFiles);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { node, files, subDirectories });

                return;
            }

            // Unlike the other setters, null or empty files and subDirectories still clear the
            // node and add the seven type groups, so an empty folder shows empty groups.
            if (node == null)
            {
                return;
            }

            node.Nodes.Clear();

            #region 加载子目录

            // Subfolders are added first, above the type groups, and take the folder icon directly
            // rather than through getImageIndex.
            if (subDirectories != null && subDirectories.Length > 0)
            {
                DirectoryNode directoryNode;

                foreach (DirectoryInfo childDirectoryInfo in subDirectories)
                {
                    directoryNode = new DirectoryNode();
                    directoryNode.DirectoryInfo = childDirectoryInfo;
                    directoryNode.Text = childDirectoryInfo.Name;
                    directoryNode.ImageIndex = LOCALFOLDER;
                    directoryNode.SelectedImageIndex = directoryNode.ImageIndex;
                    node.Nodes.Add(directoryNode);
                }
            }

            #endregion

            #region 添加类别子节点

            // getTypes supplies the same seven group representatives that getPointsAndTypes uses,
            // one for each group name.
            ResourceType[] types = null;
            this.getTypes(out types);

            if (types == null || types.Length == 0)
            {
                return;
            }

            this.createByTypes(node, types);

            #endregion

            #region 加载文件

            if (files != null && files.Length > 0)
            {
                FileNode fileNode;
                ResourceType fileType;
                TreeNode parentNode;

                foreach (FileInfo fileInfo in files)
                {
                    fileNode = new FileNode();
                    fileNode.FileInfo = fileInfo;
                    fileNode.Text = fileInfo.Name;
                    // Example: for "Notes.TXT", Extension is ".TXT"; getType turns it into "txt"
                    // and type 120, which getChineseName files under 文档, and getImageIndex maps it
                    // to the TEXT icon. An unlisted extension gives type 0, which falls into the
                    // Internet应用程序 group, so the Find below always has a match.
                    fileType = this.getType(fileInfo.Extension);
                    fileNode.ImageIndex = this.getImageIndex(fileNode, false);
                    fileNode.SelectedImageIndex = fileNode.ImageIndex;
                    parentNode = node.Nodes.Find(this.getChineseName(fileType), false)[0];
                    parentNode.Nodes.Add(fileNode);
                }
            }
            #endregion

            this.SelectedNode = node;
            node.Expand();
        }

        /// <summary>
        /// setNodeError
        /// </summary>
        /// <param name="node"></param>
        /// <param name="error"></param>
        public void SetNodeError(ExplorerNodeBase node, bool error)
        {
            // A null node returns before any marshalling or icon change.
            if (node == null)
            {
                return;
            }

            setNodeErrorDelegate d = new setNodeErrorDelegate(this.SetNodeError);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { node, error });

                return;
            }

            if (node != null)
            {
                // Explorer_NodeMouseClick reads HasError, so that a left click on an errored node
                // raises its request again even while the node still has children.
                node.HasError = error;
            }

            // Error icons depend on the node kind: index nodes get WEBFOLDER_ERROR; files,
            // resources and the web root get ERROR; drives, folders and the other roots keep their
            // usual icon.
            node.ImageIndex = this.getImageIndex(node, error);
            node.SelectedImageIndex = node.ImageIndex;

            // Clearing the children on error means the next left click finds an empty node and
            // raises its load or refresh request. Clearing the flag restores the icon but keeps
            // whatever children exist.
            if (error)
            {
                node.Nodes.Clear();
            }
        }

        /// <summary>
        /// SetResourcesToSelectedResource
        /// </summary>
        /// <param name="resources"></param>
        public void SetResourcesToSelectedResource(Resource[] resources)
        {
            // The selected-resources root is a Level 4 node, so SetResources fills it the same way
            // it fills the lesson root.
            this.SetResources(this.selectedResourceNode, resources);
        }

        /// <summary>
        /// SetResourceIndexesToPrivateResource
        /// </summary>
        /// <param name="indexes"></param>
        public void SetResourceIndexesToPrivateResource(ResourceIndex[] indexes)
        {
            // Private indexes go through InitResourceIndexes, so null or empty input keeps the
            // current children.
            this.InitResourceIndexes(this.privateResourceNode, indexes);
        }

        /// <summary>
        /// SetResourceIndexesToMyFavResource
        /// </summary>
        /// <param name="indexes"></param>
        public void SetResourceIndexesToMyFavResource(ResourceIndex[] indexes)
        {
            this.InitResourceIndexes(this.myFavResourceNode, indexes);
        }

        /// <summary>
        /// Filter
        /// </summary>
        /// <param name="keyword"></param>
        public void Filter(string keyword)
        {
            // A null or empty keyword does nothing; any results already shown stay as they are.
            if (string.IsNullOrEmpty(keyword))
            {
                return;
            }

            // Cancels a worker pass that is still running. Its completion handler returns early
            // when cancelled, so it does not overwrite the newer results.
            if (this.isFilterBusy)
            {
                this.filterWorker.CancelAsync();
            }

            // doFilter runs on the UI thread, so the scan never overlaps a setter rebuilding the
            // tree and each call's results replace those of the call before it.
            FilterHandler fh = new FilterHandler(this.doFilter);
            ResourceNode[] resNodeList = this.InvokeRequired ? (ResourceNode[])this.Invoke(fh, new object[] { keyword }) : fh(keyword);
            this.setFilterNode(resNodeList);

            // The caption changes after the results are rebuilt. Example: the keyword "math" gives
            // “math”筛选结果, with the keyword inside Chinese quotation marks.
            this.filterResultNode.Text = "“" + keyword + "”筛选结果";
        }

        /// <summary>
        /// remove FilterResult node
        /// </summary>
        public void RemoveFilterResult()
        {
            // The node object and its children stay in the field, so the next filter that finds
            // matches clears it and inserts it again at the top.
            this.Nodes.Remove(this.filterResultNode);
        }

        /// <summary>
        /// free resources
        /// </summary>
        /// <param name="disposing">dispose managed resources or not</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Cancellation is requested before the worker is disposed, so a running pass is
                // asked to stop first.
                this.filterWorker.CancelAsync();
                this.filterWorker.Dispose();
                this.imgList.Dispose();
                this.popFolderMenu.Dispose();
                this.popResourceMenu.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion Public Methods

        #region Private Methods

        /// <summary>
        /// Node kinds are tested first and the fixed roots are compared by reference last. The
        /// lesson, selected and search roots are ResourceIndexNodes, so they take the folder icons
        /// from the ResourceIndexNode branch, not a root branch. A null node yields -1.
        /// </summary>
        private int getImageIndex(ExplorerNodeBase node, bool error)
        {
            if (node == null)
            {
                return -1;
            }

            if (node is DirectoryNode)
            {
                return LOCALFOLDER;
            }
            if (node is DriverNode)
            {
                return LOCALDRIVER;
            }
            else if (node is FileNode)
            {
                // A file's icon follows its extension: the extension gives a ResourceType through
                // fileExternDic, and that type gives an image index through imageDic.
                if (!error)
                {
                    FileNode fn = node as FileNode;
                    return this.getImage(this.getType(fn.FileInfo.Extension));
                }
                else
                {
                    return ERROR;
                }
            }
            else if (node is ResourceIndexNode)
            {
                if (!error)
                {
                    return WEBFOLDER;
                }
                else
                {
                    return WEBFOLDER_ERROR;
                }
            }
            else if (node is ResourceNode)
            {
                // A resource's icon comes from its stored ResourceType number, cast and looked up
                // in imageDic.
                if (!error)
                {
                    ResourceNode rn = node as ResourceNode;
                    return this.getImage((ResourceType)rn.Resource.ResourceType);
                }
                else
                {
                    return ERROR;
                }
            }
            else if (node == this.localResourceNode)
            {
                return LOCAL_RESOURCE;
            }
            else if (node == this.webResourceNode)
            {
                if (!error)
                {
                    return WEB_RESOURCE;
                }
                else
                {
                    return ERROR;
                }
            }
            else if (node == this.privateResourceNode)
            {
                return PRIVATE_RESOURCE;
            }
            else if (node == this.myFavResourceNode)
            {
                return MYFAV;
            }
            else
            {
                return UNKNOWN;
            }
        }

        /// <summary>
        /// initDic
        /// </summary>
        private void initDic()
        {
            // Keys are lower-case extensions without the dot, which is the form getType produces.
            // Dictionary.Add throws on a duplicate key, so each extension can appear only once.
            this.fileExternDic = new Dictionary<string, ResourceType>();

            // Several values are image index constants cast to ResourceType, and only their
            // numbers matter. For example, jpg maps to 11 (LOCALDRIVER), which getChineseName
            // files under 图片素材 because 11 lies in 1–31.
            this.fileExternDic.Add("bmp", (ResourceType)JEPG);
            this.fileExternDic.Add("jpg", (ResourceType)LOCALDRIVER);
            this.fileExternDic.Add("jepg", (ResourceType)LOCALDRIVER);
            this.fileExternDic.Add("png", (ResourceType)LOCALFOLDER);
            this.fileExternDic.Add("gif", (ResourceType)LOCALFOLDER_OPEN);
            this.fileExternDic.Add("wav", (ResourceType)50);
            this.fileExternDic.Add("wmv", (ResourceType)51);
            this.fileExternDic.Add("mp3", (ResourceType)52);
            this.fileExternDic.Add("mid", (ResourceType)53);
            this.fileExternDic.Add("avi", (ResourceType)80);
            this.fileExternDic.Add("dat", (ResourceType)81);
            this.fileExternDic.Add("mpg", (ResourceType)82);
            this.fileExternDic.Add("asf", (ResourceType)83);
            this.fileExternDic.Add("mp4", (ResourceType)84);
            // Different extensions may share a type: doc and docx both give 100, which
            // getChineseName files under 试题试卷 (88–103).
            this.fileExternDic.Add("doc", (ResourceType)100);
            this.fileExternDic.Add("docx", (ResourceType)100);
            this.fileExternDic.Add("xls", (ResourceType)101);
            this.fileExternDic.Add("xlsx", (ResourceType)101);
            this.fileExternDic.Add("ppt", (ResourceType)102);
            this.fileExternDic.Add("vsd", (ResourceType)103);
            this.fileExternDic.Add("txt", (ResourceType)120);
            this.fileExternDic.Add("htm", (ResourceType)121);
            this.fileExternDic.Add("html", (ResourceType)121);
            this.fileExternDic.Add("rtf", (ResourceType)122);
            this.fileExternDic.Add("pdf", (ResourceType)123);
            this.fileExternDic.Add("swf", (ResourceType)150);
            this.fileExternDic.Add("xap", (ResourceType)151);
            this.fileExternDic.Add("tbk", (ResourceType)250);

            // imageDic turns a ResourceType into an imgList index. It serves file and resource
            // icons through getImageIndex, and group node icons through createByTypes.
            this.imageDic = new Dictionary<ResourceType, int>();
            // Example: the group representative 31 (the VIDEO constant used as a type) maps to 9,
            // the IMAGE icon, while types 83 and 87 map to the icon at index 31, the Video image.
            this.imageDic.Add((ResourceType)83, VIDEO);
            this.imageDic.Add((ResourceType)55, 0);
            this.imageDic.Add((ResourceType)80, 1);
            this.imageDic.Add((ResourceType)JEPG, 2);
            this.imageDic.Add((ResourceType)81, 3);
            this.imageDic.Add((ResourceType)123, 4);
            this.imageDic.Add((ResourceType)101, 6);
            this.imageDic.Add((ResourceType)150, 9);
            this.imageDic.Add((ResourceType)LOCALFOLDER_OPEN, 7);
            this.imageDic.Add((ResourceType)121, 8);

            this.imageDic.Add((ResourceType)VIDEO, 9);
            // Keys written as constants are plain numbers here: LOCALDRIVER is key 11, the type
            // that jpg and jepg get, and JEPG supplies icon index 10.
            this.imageDic.Add((ResourceType)LOCALDRIVER, JEPG); // "jpg"
            this.imageDic.Add((ResourceType)53, MID); // "Midi"
            this.imageDic.Add((ResourceType)52, MP3); // "Mp3"
            this.imageDic.Add((ResourceType)84, MP4); // "MP4"
            this.imageDic.Add((ResourceType)82, MPG); // "MPG"
            this.imageDic.Add((ResourceType)103, OFFICEDOCUMENT); //"OfficeDocument"
            this.imageDic.Add((ResourceType)LOCALFOLDER, PNG); // "png"
            this.imageDic.Add((ResourceType)102, POWERPOINT); //"powerpoint
            this.imageDic.Add((ResourceType)122, RICHTEXT); // "RTF"
            this.imageDic.Add((ResourceType)120, TEXT); // "txt"
            this.imageDic.Add((ResourceType)250, TRACEBOOK);
            this.imageDic.Add((ResourceType)0, UNKNOWN);
            this.imageDic.Add((ResourceType)87, VIDEO);
            this.imageDic.Add((ResourceType)50, WAV); // "wav"
            this.imageDic.Add((ResourceType)51, WMV); // "wmv"
            this.imageDic.Add((ResourceType)100, WORD); // "WORD"
        }

        /// <summary>
        /// 根据扩展名取得对应的ResourceType，若没找到则返回默认值
        /// </summary>
        /// <param name="fileExtern"></param>
        /// <returns></returns>
        public ResourceType getType(string fileExtern)
        {
            // Example: ".JPG" is lower-cased and loses its first character, giving "jpg" and type
            // 11. An empty extension, or one missing from fileExternDic, gives type 0.
            if (string.IsNullOrEmpty(fileExtern))
            {
                return (ResourceType)0;
            }

            // Substring(1) assumes the dot-prefixed form that FileInfo.Extension returns; a value
            // without the dot would lose its first letter instead.
            string str = fileExtern.ToLower().Substring(1);
            ResourceType type = (ResourceType)0;
            this.fileExternDic.TryGetValue(str, out type);

            return type;
        }

        /// <summary>
        /// getImage
        /// </summary>
        /// <param name="rt"></param>
        /// <returns></returns>
        private int getImage(ResourceType rt)
        {
            // TryGetValue is used, so a type with no entry in imageDic never throws here.
            int image = UNKNOWN;
            if (!this.imageDic.TryGetValue(rt, out image))
            {
                image = UNKNOWN;
            }
            return image;
        }

        /// <summary>
        /// 取得资源的知识点列表和类别列表
        /// </summary>
        /// <param name="resources"></param>
        /// <param name="points"></param>
        /// <param name="types"></param>
        private void getPointsAndTypes(Resource[] resources, out string[] points, out ResourceType[] types)
        {
            // Empty input leaves both outputs null; SetResources returns early when types comes
            // back null.
            if (resources == null || resources.Length == 0)
            {
                points = null;
                types = null;
                return;
            }

            List<string> pointsList = new List<string>();

            // One representative per group: 31 for 图片素材, 55 for 音频素材, 87 for 视频素材, 151 for
            // Internet应用程序, 123 for 文档, 103 for 试题试卷 and 250 for 白板课件. This order is the order in
            // which group nodes appear under a point folder or a root.
            List<ResourceType> typeList = new List<ResourceType>();
            typeList.Add((ResourceType)VIDEO);
            typeList.Add((ResourceType)55);
            typeList.Add((ResourceType)87);
            typeList.Add((ResourceType)151);
            typeList.Add((ResourceType)123);
            typeList.Add((ResourceType)103);
            typeList.Add((ResourceType)250);

            // Null and empty points are skipped, and a duplicate is added only once. The list is
            // re-sorted after each new point, so the result is distinct and sorted.
            foreach (Resource r in resources)
            {
                if (!string.IsNullOrEmpty(r.Point) && !pointsList.Contains(r.Point))
                {
                    pointsList.Add(r.Point);
                    pointsList.Sort();
                }
            }

            points = pointsList.ToArray();
            types = typeList.ToArray();
        }

        /// <summary>
        /// getTypes
        /// </summary>
        /// <param name="types"></param>
        private void getTypes(out ResourceType[] types)
        {
            // Must stay the same list as in getPointsAndTypes, setFilterNode and the worker
            // completion handler, because nodes are later found by the group names these types
            // produce.
            List<ResourceType> typeList = new List<ResourceType>();
            typeList.Add((ResourceType)VIDEO);
            typeList.Add((ResourceType)55);
            typeList.Add((ResourceType)87);
            typeList.Add((ResourceType)151);
            typeList.Add((ResourceType)123);
            typeList.Add((ResourceType)103);
            typeList.Add((ResourceType)250);

            types = typeList.ToArray();
        }

        /// <summary>
        /// Returns without change when the target or the list is missing or empty.
        /// </summary>
        private void createByTypes(TreeNode tn, ResourceType[] types)
        {
            if (tn == null || types == null || types.Length == 0)
            {
                return;
            }

            TreeNode tempTN;

            #region 添加类别子节点

            foreach (ResourceType rt in types)
            {
                tempTN = new TreeNode();
                // The group's Name is set to its Chinese text, which is the key the setters pass
                // to Nodes.Find. Its icon comes from imageDic for the representative type.
                tempTN.Text = this.getChineseName(rt);
                tempTN.Name = tempTN.Text;
                tempTN.ImageIndex = this.getImage(rt);
                tempTN.SelectedImageIndex = tempTN.ImageIndex;

                tn.Nodes.Add(tempTN);
            }
            #endregion
        }

        /// <summary>
        /// 资源类型的中文名
        /// </summary>
        /// <param name="type"></param>
        /// <returns></returns>
        private string getChineseName(ResourceType type)
        {
            // Groups by integer value: 1–31 give 图片素材, 32–55 音频素材, 56–87 视频素材, 88–103 试题试卷,
            // 104–123 文档, exactly 250 gives 白板课件, and everything else, including 0 and negatives,
            // gives Internet应用程序. Example: 84 gives 视频素材.
            if ((int)type > 0 && (int)type <= 31)
            {
                return "图片素材";
            }
            if ((int)type > 31 && (int)type <= 55)
            {
                return "音频素材";
            }
            if ((int)type > 55 && (int)type <= 87)
            {
                return "视频素材";
            }
            if ((int)type > 87 && (int)type <= 103)
            {
                return "试题试卷";
            }
            if ((int)type > 103 && (int)type <= 123)
            {
                return "文档";
            }
            if (type == (ResourceType)250)
            {
                return "白板课件";
            }
            return "Internet应用程序";
        }

        /// <summary>
        /// 由资源类型的中文名得到资源类型
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        private ResourceType getTypeByChineseName(string name)
        {
            // Reverses getChineseName by returning each group's representative type, the same
            // values createByTypes receives. Any name not listed, including Internet应用程序, gives
            // 151.
            if (name == "音频素材")
            {
                return (ResourceType)55;
            }
            if (name == "视频素材")
            {
                return (ResourceType)87;
            }
            if (name == "图片素材")
            {
                return (ResourceType)VIDEO;
            }
            if (name == "文档")
            {
                return (ResourceType)123;
            }
            if (name == "试题试卷")
            {
                return (ResourceType)103;
            }
            if (name == "白板课件")
            {
                return (ResourceType)250;
            }

            return (ResourceType)151;
        }

        /// <summary>
        /// Collects depth-first: a ResourceNode is taken without looking inside it, and any other
        /// node (point folder, type group or index node) is searched recursively. Example: a root
        /// holding 音频素材 with two ResourceNodes yields both.
        /// </summary>
        private List<ResourceNode> getResourceNodes(TreeNode node)
        {
            List<ResourceNode> nodes = new List<ResourceNode>();

            foreach (TreeNode tn in node.Nodes)
            {
                if (tn is ResourceNode)
                {
                    nodes.Add((ResourceNode)tn);
                }
                else
                {
                    nodes.AddRange(this.getResourceNodes(tn));
                }
            }

            return nodes;
        }

        /// <summary>
        /// Signature of setFilterNode, used to marshal the call onto the UI thread.
        /// </summary>
        private delegate void SetFilterNodeHandler(ResourceNode[] resNodeList);

        /// <summary>
        /// 设置搜索
        /// </summary>
        /// <param name="resNodeList"></param>
        private void setFilterNode(ResourceNode[] resNodeList)
        {
            // May be called off the UI thread, so Invoke moves the rebuild onto the UI
            // thread and waits for it to finish.
            SetFilterNodeHandler d = new SetFilterNodeHandler(this.setFilterNode);

            if (this.InvokeRequired)
            {
                this.Invoke(d, new object[] { resNodeList });

                return;
            }

            try
            {
                // Old results are dropped and the seven groups rebuilt on every run, even when
                // nothing matched.
                this.filterResultNode.Nodes.Clear();

                #region 添加类别子节点

                List<ResourceType> typeList = new List<ResourceType>();
                typeList.Add((ResourceType)VIDEO);
                typeList.Add((ResourceType)55);
                typeList.Add((ResourceType)87);
                typeList.Add((ResourceType)151);
                typeList.Add((ResourceType)123);
                typeList.Add((ResourceType)103);
                typeList.Add((ResourceType)250);
                ResourceType[] types = typeList.ToArray();

                this.createByTypes(this.filterResultNode, types);
                #endregion

                if (resNodeList != null && resNodeList.Length > 0)
                {
                    TreeNode parentNode;
                    ResourceNode clonedResNode;

                    foreach (ResourceNode resNode in resNodeList)
                    {
                        // The Find by group name always hits one of the seven groups just created.
                        // A new ResourceNode is built because a TreeNode can belong to only one
                        // parent collection, and the original must stay in its source tree. The
                        // copy shares the same Resource object.
                        parentNode = this.filterResultNode.Nodes.Find(this.getChineseName((ResourceType)resNode.Resource.ResourceType), false)[0];
                        clonedResNode = new ResourceNode();
                        clonedResNode.Name = resNode.Name;
                        clonedResNode.Text = resNode.Text;
                        clonedResNode.Resource = resNode.Resource;
                        clonedResNode.ImageIndex = resNode.ImageIndex;
                        clonedResNode.SelectedImageIndex = resNode.SelectedImageIndex;
                        parentNode.Nodes.Add(clonedResNode);
                    }

                    // The result node is inserted at the top only when something matched. With no
                    // matches, a hidden node stays hidden and a shown node stays with empty
                    // groups.
                    if (!this.Nodes.Contains(this.filterResultNode))
                    {
                        this.Nodes.Insert(0, this.filterResultNode);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception in the rebuild is shown in a message box instead of propagating
                // back to the Invoke caller.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Signature of doFilter; Filter uses it to run the scan on the UI thread.
        /// </summary>
        private delegate ResourceNode[] FilterHandler(string keyword);

        /// <summary>
        /// doFilter
        /// </summary>
        /// <param name="keyword"></param>
        private ResourceNode[] doFilter(string keyword)
        {
            // Roots are scanned in a fixed order: lesson, selected, web, private, favourites. A
            // resource ID already seen is skipped, so the first root holding a resource supplies
            // the match. String.Contains compares ordinally and case-sensitively, and only
            // ResourceNodes are collected, so local drives and files are never matched.
            List<ResourceNode> nodeList = new List<ResourceNode>();
            List<long> listResIDs = new List<long>();

            foreach (ResourceNode node in this.getResourceNodes(this.currentLessonNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.selectedResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.webResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.privateResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.myFavResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }

            return nodeList.ToArray();
        }

        /// <summary>
        /// Runs on the thread that completed the asynchronous call. EndInvoke returns doFilter's
        /// array or rethrows any exception doFilter raised.
        /// </summary>
        private void filterCallback(IAsyncResult ar)
        {
            FilterHandler d = (FilterHandler)ar.AsyncState;

            ResourceNode[] resNodeList = d.EndInvoke(ar);

            this.setFilterNode(resNodeList);
        }

        /// <summary>
        /// scan raise proper event
        /// </summary>
        /// <param name="theNode"></param>
        private void raiseClickEventsByNode(ExplorerNodeBase theNode, bool preview)
        {
            // Root checks must come before the ResourceIndexNode test, because the lesson and
            // selected roots are ResourceIndexNodes. Moving the type test up would make them raise
            // an index refresh instead of their own clicked events.
            if (theNode == this.currentLessonNode)
            {
                this._raiseCurrentLessonNodeClicked();
            }
            else if (theNode == this.selectedResourceNode)
            {
                this._raiseSelectedResourceNodeClicked();
            }
            else if (theNode == this.localResourceNode)
            {
                this._raiseLocalResourceNodeClicked();
            }
            else if (theNode == this.webResourceNode)
            {
                this._raiseWebResourceNodeClicked();
            }
            else if (theNode == this.privateResourceNode)
            {
                this._raisePrivateResourceNodeClicked();
            }
            else if (theNode == this.myFavResourceNode)
            {
                this._raiseMyFavResourceNodeClicked();
            }
            else if (theNode is ResourceIndexNode)
            {
                // Index, drive and directory nodes always ask for a refresh of their children,
                // whatever the preview flag says.
                this._raiseResourceIndexNodeRefreshRequest((ResourceIndexNode)theNode);
            }
            else if (theNode is DriverNode)
            {
                this._raiseDriverNodeRefreshRequest((DriverNode)theNode);
            }
            else if (theNode is DirectoryNode)
            {
                this._raiseDirectoryNodeRefreshRequest((DirectoryNode)theNode);
            }
            else if (preview)
            {
                if (theNode is ResourceNode)
                {
                    this._raiseResourcePreviewRequest((ResourceNode)theNode);
                }
                else if (theNode is FileNode)
                {
                    this._raiseFilePreviewRequest((FileNode)theNode);
                }
            }
            else
            {
                // With preview false a leaf is drawn at the panel's PanelLocation with a zero
                // size. tracePanel must be non-null here; loadResource_Click checks that before
                // calling.
                Point location = this.tracePanel.PanelLocation;
                int width = this.tracePanel.Width;

                if (theNode is ResourceNode)
                {
                    this._raiseResourceDrawingRequest((ResourceNode)theNode, location, new Size(0, 0));
                }
                else if (theNode is FileNode)
                {
                    this._raiseFileDrawingRequest((FileNode)theNode, location, new Size(0, 0));
                }
            }
        }
        #endregion Private Methods

        #endregion Methods

        #region  aboutRaiseEvents

        #region WebResourceNodeClicked

        /// <summary>
        /// WebResourceNodeClickedHandler
        /// </summary>
        public event EventHandler WebResourceNodeClicked;

        /// <summary>
        /// _raiseWebResourceNodeClicked
        /// </summary>
        private void _raiseWebResourceNodeClicked()
        {
            // Each raise method does nothing when no handler is attached, and passes this control
            // as the sender.
            if (this.WebResourceNodeClicked != null)
            {
                this.WebResourceNodeClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region CurrentLessonNodeClicked

        /// <summary>
        /// CurrentLessonNodeClickedHandler
        /// </summary>
        public event EventHandler CurrentLessonNodeClicked;

        /// <summary>
        /// _raiseCurrentLessonNodeClicked
        /// </summary>
        private void _raiseCurrentLessonNodeClicked()
        {
            if (this.CurrentLessonNodeClicked != null)
            {
                this.CurrentLessonNodeClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region SelectedResourceNodeClicked

        /// <summary>
        /// SelectedResourceNodeClickedHandler
        /// </summary>
        public event EventHandler SelectedResourceNodeClicked;

        /// <summary>
        /// _raiseSelectedResourceNodeClicked
        /// </summary>
        private void _raiseSelectedResourceNodeClicked()
        {
            if (this.SelectedResourceNodeClicked != null)
            {
                this.SelectedResourceNodeClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region LocalResourceNodeClicked

        /// <summary>
        /// LocalResourceNodeClickedHandler
        /// </summary>
        public event EventHandler LocalResourceNodeClicked;

        /// <summary>
        /// _raiseLocalResourceNodeClicked
        /// </summary>
        private void _raiseLocalResourceNodeClicked()
        {
            if (this.LocalResourceNodeClicked != null)
            {
                this.LocalResourceNodeClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region PrivateResourceNodeClicked

        /// <summary>
        /// PrivateResourceNodeClickedHandler
        /// </summary>
        public event EventHandler PrivateResourceNodeClicked;

        /// <summary>
        /// _raisePrivateResourceNodeClicked
        /// </summary>
        private void _raisePrivateResourceNodeClicked()
        {
            if (this.PrivateResourceNodeClicked != null)
            {
                this.PrivateResourceNodeClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region MyFavResourceNodeClicked

        /// <summary>
        /// MyFavResourceNodeClickedHandler
        /// </summary>
        public event EventHandler MyFavResourceNodeClicked;

        /// <summary>
        /// _raiseMyFavResourceNodeClicked
        /// </summary>
        private void _raiseMyFavResourceNodeClicked()
        {
            if (this.MyFavResourceNodeClicked != null)
            {
                this.MyFavResourceNodeClicked(this, EventArgs.Empty);
            }
        }

        #endregion

        #region ResourceIndexNodeRefreshRequest

        /// <summary>
        /// ResourceIndexNodeEventHandler
        /// </summary>
        public event ResourceIndexNodeEventHandler ResourceIndexNodeRefreshRequest;

        /// <summary>
        /// _raiseResourceIndexNodeRefreshRequest
        /// </summary>
        private void _raiseResourceIndexNodeRefreshRequest(ResourceIndexNode node)
        {
            if (this.ResourceIndexNodeRefreshRequest != null)
            {
                // Handlers receive the index node to reload inside ResourceIndexNodeEventArgs.
                this.ResourceIndexNodeRefreshRequest(this, new ResourceIndexNodeEventArgs(node));
            }
        }

        #endregion

        #region ResourcePreviewRequest

        /// <summary>
        /// ResourceNodeEventHandler
        /// </summary>
        public event ResourceNodeEventHandler ResourcePreviewRequest;

        /// <summary>
        /// _raiseResourcePreviewRequest
        /// </summary>
        private void _raiseResourcePreviewRequest(ResourceNode node)
        {
            if (this.ResourcePreviewRequest != null)
            {
                this.ResourcePreviewRequest(this, new ResourceNodeEventArgs(node));
            }
        }

        #endregion

        #region ResourceDetailRequest

        /// <summary>
        /// ResourceDetailRequest
        /// </summary>
        public event ResourceNodeEventHandler ResourceDetailRequest;

        /// <summary>
        /// _raiseResourceDetailRequest
        /// </summary>
        private void _raiseResourceDetailRequest(ResourceNode node)
        {
            if (this.ResourceDetailRequest != null)
            {
                this.ResourceDetailRequest(this, new ResourceNodeEventArgs(node));
            }
        }

        #endregion

        #region ResourceDrawingRequest

        /// <summary>
        /// ResourceNodeDrawEventHandler
        /// </summary>
        public event ResourceDrawEventHandler ResourceDrawingRequest;

        /// <summary>
        /// _raiseResourceDrawingRequest
        /// </summary>
        private void _raiseResourceDrawingRequest(ResourceNode node, Point location, Size size)
        {
            if (this.ResourceDrawingRequest != null)
            {
                // Drawing requests from a menu click carry PanelLocation and size 0×0; drops carry
                // the drop point and a size of 400×300.
                this.ResourceDrawingRequest(this, new ResourceDrawEventArgs(node, location, size));
            }
        }

        #endregion

        #region DriverNodeRefreshRequest

        /// <summary>
        /// DriverNodeEventHandler
        /// </summary>
        public event DriverNodeEventHandler DriverNodeRefreshRequest;

        /// <summary>
        /// _raiseDriverNodeRefreshRequest
        /// </summary>
        private void _raiseDriverNodeRefreshRequest(DriverNode node)
        {
            if (this.DriverNodeRefreshRequest != null)
            {
                // Handlers receive the DriverNode to reload, and can then fill it through
                // SetFiles.
                this.DriverNodeRefreshRequest(this, new DriverNodeEventArgs(node));
            }
        }

        #endregion

        #region DirectoryNodeRefreshRequest

        /// <summary>
        /// DirectoryNodeEventHandler
        /// </summary>
        public event DirectoryNodeEventHandler DirectoryNodeRefreshRequest;

        /// <summary>
        /// _raiseDirectoryNodeRefreshRequest
        /// </summary>
        private void _raiseDirectoryNodeRefreshRequest(DirectoryNode node)
        {
            if (this.DirectoryNodeRefreshRequest != null)
            {
                this.DirectoryNodeRefreshRequest(this, new DirectoryNodeEventArgs(node));
            }
        }

        #endregion

        #region FileDrawingRequest

        /// <summary>
        /// ResourceDrawEventHandler
        /// </summary>
        public event ResourceDrawEventHandler FileDrawingRequest;

        /// <summary>
        /// _raiseFileDrawingRequest
        /// </summary>
        private void _raiseFileDrawingRequest(FileNode node, Point location, Size size)
        {
            if (this.FileDrawingRequest != null)
            {
                // File drawing reuses ResourceDrawEventArgs, passing the FileNode in place of a
                // ResourceNode.
                this.FileDrawingRequest(this, new ResourceDrawEventArgs(node, location, size));
            }
        }

        #endregion

        #region FilePreviewRequest

        /// <summary>
        /// FileNodeEventHandler
        /// </summary>
        public event FileNodeEventHandler FilePreviewRequest;

        /// <summary>
        /// _raiseFilePreviewRequest
        /// </summary>
        private void _raiseFilePreviewRequest(FileNode node)
        {
            if (this.FilePreviewRequest != null)
            {
                // Raised for a left click on a FileNode, which has no children and so is never
                // stopped by the toggle check.
                this.FilePreviewRequest(this, new FileNodeEventArgs(node));
            }
        }

        #endregion

        #region FileDetailRequest

        /// <summary>
        /// FileDetailRequest
        /// </summary>
        public event FileNodeEventHandler FileDetailRequest;

        /// <summary>
        /// _raiseFileDetailRequest
        /// </summary>
        private void _raiseFileDetailRequest(FileNode node)
        {
            if (this.FileDetailRequest != null)
            {
                this.FileDetailRequest(this, new FileNodeEventArgs(node));
            }
        }

        #endregion

        #endregion

        #region Events

        #region popFolderMenu
        /// <summary>
        /// refresh current node
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void refresh_Click(object sender, EventArgs e)
        {
            // Re-raises the selected node's click events with preview false, so folder-like nodes
            // request a reload of their children.
            TreeNode node = this.SelectedNode;

            if (node == null)
            {
                return;
            }

            this.raiseClickEventsByNode((ExplorerNodeBase)node, false);
        }
        #endregion

        #region popResourceMenu

        /// <summary>
        /// add resource to the board.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loadResource_Click(object sender, EventArgs e)
        {
            // Without an attached board there is nowhere to draw, so the load item does nothing.
            if (this.tracePanel == null)
            {
                return;
            }

            TreeNode node = this.SelectedNode;

            if (node == null)
            {
                return;
            }

            // With preview false, a leaf goes down the drawing request branch of
            // raiseClickEventsByNode.
            this.raiseClickEventsByNode((ExplorerNodeBase)node, false);
        }

        /// <summary>
        /// preview resource
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void previewResource_Click(object sender, EventArgs e)
        {
            TreeNode node = this.SelectedNode;

            if (node == null)
            {
                return;
            }

            // Detail is separate from preview: the detail item raises ResourceDetailRequest or
            // FileDetailRequest, and any other node kind is ignored.
            if (node is ResourceNode)
            {
                this._raiseResourceDetailRequest((ResourceNode)node);
            }
            else if (node is FileNode)
            {
                this._raiseFileDetailRequest((FileNode)node);
            }
        }

        #endregion

        #region Explorer

        private void Explorer_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            // The clicked node is selected and toggled first, for any button, so a right click
            // also expands or collapses a node before its menu opens.
            if (e.Node != null)
            {
                this.SelectedNode = e.Node;
                e.Node.Toggle();
            }

            ExplorerNodeBase node = null;

            // Type group and point folder nodes are plain TreeNodes, so they stop here after being
            // toggled.
            if (e.Node != null && e.Node is ExplorerNodeBase)
            {
                node = e.Node as ExplorerNodeBase;
            }
            else
            {
                return;
            }

            if (e.Button == MouseButtons.Left)
            {
                // A left click on a node with children and no error only toggles it. A childless
                // or errored node raises its load, refresh or preview request. Example: a drive
                // clicked once gets a refresh request; once SetFiles has filled it, later clicks
                // just expand or collapse.
                if (node.Nodes.Count > 0 && !node.HasError)
                {
                    return;
                }

                this.raiseClickEventsByNode(node, true);
            }
            else if (e.Button == MouseButtons.Right)
            {
                // Leaves get the load and detail menu, and every other ExplorerNodeBase gets the
                // refresh menu, shown at the click point in this control's coordinates.
                if (node is ResourceNode || node is FileNode)
                {
                    this.popResourceMenu.Show(this, e.Location);
                }
                else
                {
                    this.popFolderMenu.Show(this, e.Location);
                }
            }
        }

        /// <summary>
        /// The area around the press point inside which movement does not start a drag;
        /// Rectangle.Empty means no drag is armed.
        /// </summary>
        private Rectangle dragRec = Rectangle.Empty;

        private void Explorer_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Only ResourceNode and FileNode arm a drag; a press on anything else, or on empty
                // space, disarms it.
                TreeNode node = this.GetNodeAt(e.X, e.Y);

                if (node != null)
                {
                    if (node is ResourceNode || node is FileNode)
                    {
                        this.SelectedNode = node;
                        Size dragSize = SystemInformation.DragSize;
                        // Example: with a 4×4 drag size and a press at (100, 50), the rectangle
                        // starts at (98, 48) and Contains accepts x 98–101 and y 48–51.
                        this.dragRec = new Rectangle(new Point(e.X - (dragSize.Width / 2), e.Y - (dragSize.Height / 2)), dragSize);
                        return;
                    }
                }

                this.dragRec = Rectangle.Empty;
            }
        }


        private void Explorer_MouseMove(object sender, MouseEventArgs e)
        {
            // A drag starts only while the left button is held, the selected node has no children,
            // a drag is armed and the pointer has left dragRec.
            if (this.SelectedNode != null && (e.Button & MouseButtons.Left) == MouseButtons.Left && this.SelectedNode.GetNodeCount(false) == 0 && dragRec != Rectangle.Empty)
            {
                if (!this.dragRec.Contains(e.X, e.Y))
                {
                    // The node object itself is the drag data, and tracePanel_DragDrop reads it
                    // back by its type. DoDragDrop does not return until the drag ends.
                    this.DoDragDrop(this.SelectedNode, DragDropEffects.Link);
                }
            }
        }

        private void Explorer_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing any button disarms the drag until the next press on a leaf.
            this.dragRec = Rectangle.Empty;
        }

        #region tracePanel

        /// <summary>
        /// tracePanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tracePanel_DragDrop(object sender, DragEventArgs e)
        {
            // The data object wraps the dragged node, so it is requested under the node's own
            // type: ResourceNode first, then FileNode. Data of any other type yields null and no
            // request.
            ExplorerNodeBase EN = e.Data.GetData(typeof(ResourceNode)) as ExplorerNodeBase;

            if (EN == null)
            {
                EN = e.Data.GetData(typeof(FileNode)) as ExplorerNodeBase;
            }

            if (EN != null)
            {
                if (EN is ResourceNode)
                {
                    // The X and Y of a drag event are screen coordinates; they are passed on
                    // unchanged, together with a fixed size of 400×300.
                    this._raiseResourceDrawingRequest((ResourceNode)EN, new Point(e.X, e.Y), new Size(400, 300));
                }
                if (EN is FileNode)
                {
                    this._raiseFileDrawingRequest((FileNode)EN, new Point(e.X, e.Y), new Size(400, 300));
                }
            }
        }

        /// <summary>
        /// tracePanel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tracePanel_DragOver(object sender, DragEventArgs e)
        {
            // Explorer_MouseMove offers only Link, so drags from this tree show the link cursor
            // and are allowed to drop.
            if ((e.AllowedEffect & DragDropEffects.Link) == DragDropEffects.Link)
            {
                e.Effect = DragDropEffects.Link;
            }
        }
        #endregion

        #endregion

        #region popFolderMenu

        private void popFolderMenu_Opening(object sender, CancelEventArgs e)
        {

        }

        #endregion

        #region popResourceMenu

        private void popResourceMenu_Opening(object sender, CancelEventArgs e)
        {

        }

        #endregion

        #region filterWorker
        /// <summary>
        /// filterWorker_DoWork
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Argument is the keyword handed to the worker. The scan matches doFilter: the same
            // root order, case-sensitive Contains and removal of duplicates by Resource.ID.
            string keyword = e.Argument.ToString();
            List<ResourceNode> nodeList = new List<ResourceNode>();
            List<long> listResIDs = new List<long>();

            foreach (ResourceNode node in this.getResourceNodes(this.currentLessonNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.selectedResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.webResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.privateResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }
            foreach (ResourceNode node in this.getResourceNodes(this.myFavResourceNode))
            {
                if (node.Text.Contains(keyword) && !listResIDs.Contains(node.Resource.ID))
                {
                    nodeList.Add(node);
                    listResIDs.Add(node.Resource.ID);
                }
            }

            // The array travels to filterWorker_RunWorkerCompleted through e.Result.
            e.Result = nodeList.ToArray();
        }

        /// <summary>
        /// filterWorker_RunWorkerCompleted
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void filterWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // A cancelled pass leaves the results already shown, so it cannot replace a newer
            // pass's output.
            if (e.Cancelled)
            {
                return;
            }

            // An exception thrown in DoWork arrives in e.Error, and reading e.Result in that case
            // would throw, so the handler returns after showing the message.
            if (e.Error != null)
            {
                MessageBox.Show(e.Error.Message);
                return;
            }

            try
            {
                // From here the rebuild mirrors setFilterNode: fresh groups, copies of each
                // matched node, and insertion at index 0 only when something matched.
                this.filterResultNode.Nodes.Clear();

                #region 添加类别子节点

                List<ResourceType> typeList = new List<ResourceType>();
                typeList.Add((ResourceType)VIDEO);
                typeList.Add((ResourceType)55);
                typeList.Add((ResourceType)87);
                typeList.Add((ResourceType)151);
                typeList.Add((ResourceType)123);
                typeList.Add((ResourceType)103);
                typeList.Add((ResourceType)250);
                ResourceType[] types = typeList.ToArray();

                this.createByTypes(this.filterResultNode, types);
                #endregion

                ResourceNode[] resNodeList = e.Result as ResourceNode[];

                if (resNodeList != null && resNodeList.Length > 0)
                {
                    TreeNode parentNode;
                    ResourceNode clonedResNode;

                    foreach (ResourceNode resNode in resNodeList)
                    {
                        parentNode = this.filterResultNode.Nodes.Find(this.getChineseName((ResourceType)resNode.Resource.ResourceType), false)[0];
                        clonedResNode = new ResourceNode();
                        clonedResNode.Name = resNode.Name;
                        clonedResNode.Text = resNode.Text;
                        clonedResNode.Resource = resNode.Resource;
                        clonedResNode.ImageIndex = resNode.ImageIndex;
                        clonedResNode.SelectedImageIndex = resNode.SelectedImageIndex;
                        parentNode.Nodes.Add(clonedResNode);
                    }

                    if (!this.Nodes.Contains(this.filterResultNode))
                    {
                        this.Nodes.Insert(0, this.filterResultNode);
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        #endregion

        #endregion

        #region Fields

        #region Constants

        /// <summary>
        /// Indices into imgList, valid only while the constructor adds the images in this same
        /// order. Several are also cast to ResourceType in initDic and the type lists, where only
        /// the number counts.
        /// </summary>
        private const int AUDIO = 0;
        private const int AVI = 1;
        private const int BITMAP = 2;
        private const int DAT = 3;
        private const int DOCUMENT = 4;
        private const int ERROR = 5;
        private const int EXCEL = 6;
        private const int GIF = 7;
        private const int HTML = 8;
        private const int IMAGE = 9;
        private const int JEPG = 10;
        private const int LOCALDRIVER = 11;
        private const int LOCALFOLDER = 12;
        private const int LOCALFOLDER_OPEN = 13;
        private const int MID = 14;
        private const int MP3 = 15;
        private const int MP4 = 16;
        private const int MPG = 17;
        private const int MYFAV = 18;
        private const int MYFAV_ERROR = 19;
        private const int MYFAV_OPEN = 20;
        private const int OFFICEDOCUMENT = 21;
        private const int PDF = 22;
        private const int PNG = 23;
        private const int POWERPOINT = 24;
        private const int RICHTEXT = 25;
        private const int ROMDRIVER = 26;
        private const int TEXT = 27;
        private const int TRACEBOOK = 28;
        private const int UNKNOWN = 29;
        private const int USBDRIVER = 30;
        private const int VIDEO = 31;
        private const int WAV = 32;
        private const int WEBFOLDER = 33;
        private const int WEBFOLDER_ERROR = 34;
        private const int WEBFOLDER_OPEN = 35;
        private const int WMV = 36;
        private const int WORD = 37;
        private const int LOCAL_RESOURCE = 38;
        private const int WEB_RESOURCE = 39;
        private const int PRIVATE_RESOURCE = 40;
        #endregion

        #region imgList
        private ImageList imgList;
        #endregion

        #region popFolderMenu
        private ContextMenuStrip popFolderMenu;
        #endregion

        #region popResourceMenu
        private ContextMenuStrip popResourceMenu;
        #endregion

        #region Explorer

        /// <summary>
        /// Lock object shared by the root node getters.
        /// </summary>
        private object asyncObj = new object();

        /// <summary>
        /// 搜索结果节点
        /// </summary>
        private ResourceIndexNode filterResultNode;
        /// <summary>
        /// 当前课程根节点
        /// </summary>
        private ResourceIndexNode currentLessonNode;
        /// <summary>
        /// 已选资源根节点
        /// </summary>
        private ResourceIndexNode selectedResourceNode;
        /// <summary>
        /// 本地资源根节点
        /// </summary>
        private ExplorerNodeBase localResourceNode;
        /// <summary>
        /// 网络资源根节点
        /// </summary>
        private ExplorerNodeBase webResourceNode;
        /// <summary>
        /// 私有资源节点
        /// </summary>
        private ExplorerNodeBase privateResourceNode;
        /// <summary>
        /// 我的收藏节点
        /// </summary>
        private ExplorerNodeBase myFavResourceNode;
        /// <summary>
        /// 白板对象
        /// </summary>
        private ITRACEPanel tracePanel;

        /// <summary>
        /// 根据扩展名，获得资源类型的字典
        /// </summary>
        private Dictionary<string, ResourceType> fileExternDic;

        /// <summary>
        /// 根据资源类型，获取图像列表的字典
        /// </summary>
        private Dictionary<ResourceType, int> imageDic;
        #endregion

        /// <summary>
        /// BackgroundWorker
        /// </summary>
        private BackgroundWorker filterWorker;

        #endregion Fields

        #region Delegate

        #region initResourceIndexesDelegate

        /// <summary>
        /// initResourceIndexesDelegate
        /// </summary>
        /// <param name="node"></param>
        /// <param name="indexes"></param>
        private delegate void initResourceIndexesDelegate(ExplorerNodeBase node, ResourceIndex[] indexes);
        #endregion

        #region setResourceIndexesDelegate

        /// <summary>
        /// setResourceIndexesDelegate
        /// </summary>
        /// <param name="node"></param>
        /// <param name="indexes"></param>
        private delegate void setResourceIndexesDelegate(ResourceIndexNode node, ResourceIndex[] indexes);
        #endregion

        #region setResourcesDelegate

        /// <summary>
        /// setResourcesDelegate
        /// </summary>
        /// <param name="node"></param>
        /// <param name="resources"></param>
        private delegate void setResourcesDelegate(ResourceIndexNode node, Resource[] resources);
        #endregion

        #region setCurrentClassNameDelegate

        /// <summary>
        /// setCurrentClassNameDelegate
        /// </summary>
        /// <param name="currentClassName"></param>
        /// <param name="id"></param>
        private delegate void setCurrentClassNameDelegate(string currentClassName, long id);
        #endregion

        #region setDriversDelegate

        /// <summary>
        /// setDriversDelegate
        /// </summary>
        /// <param name="drivers"></param>
        private delegate void setDriversDelegate(DriveInfo[] drivers);
        #endregion

        #region setFilesDelegate

        /// <summary>
        /// setFilesDelegate
        /// </summary>
        /// <param name="node"></param>
        /// <param name="files"></param>
        private delegate void setFilesDelegate(DirectoryNode node, FileInfo[] files, DirectoryInfo[] subDirectories);
        #endregion

        #region setNodeErrorDelegate

        /// <summary>
        /// setNodeErrorDelegate
        /// </summary>
        /// <param name="node"></param>
        /// <param name="error"></param>
        private delegate void setNodeErrorDelegate(ExplorerNodeBase node, bool error);
        #endregion

        #endregion Delegate
    }
}
