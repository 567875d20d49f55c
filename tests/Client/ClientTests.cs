// Tests of the lesson/resource client parts (008-014): their jobs run against the stand-in server BBTServer, started in-process on 127.0.0.1.
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading;
using System.Windows.Forms;
using FenmeNo.BBT.API.Contract;
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.Bll;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.Communication;
using FenmeNo.BBT.Client.Process;
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.Client.UI;
using Xunit;

namespace Tests.Client
{
    public class BBTServerFixture : IDisposable
    {
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "bbtserver-test-" + Guid.NewGuid().ToString("N"));
        private readonly BBTServer.Server server;

        public BBTServerFixture()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BBTServer", "data");
            foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string target = DataDir + f.Substring(shipped.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target);
            }
            // The port of the APIServiceUrl in TraceBook's config.
            server = BBTServer.Server.Start(BBTServer.Server.DefaultPort, DataDir);
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(DataDir, true);
        }
    }

    /// <summary>The board and main window as the client parts see them.</summary>
    class Board : ITRACEPanel, IMainForm
    {
        /// <summary>Set when a job hides the busy circle, its last step.</summary>
        public readonly ManualResetEvent Done = new ManualResetEvent(false);
        public string DrawnFile;

        public IMainForm MainFormRef { get { return this; } }
        public bool Exists(string filePath) { return File.Exists(filePath); }
        public readonly ManualResetEvent Opened = new ManualResetEvent(false);
        public string OpenedFile;
        public void OpenTBK(string tbkFile) { OpenedFile = tbkFile; Opened.Set(); }
        public void SaveToTBK(string tbkFile) { }
        public void DrawObject(string file, Point location, Size size) { DrawnFile = file; }
        public Point PanelLocation { get { return Point.Empty; } }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool AllowDrop { get; set; }
        public event DragEventHandler DragDrop;
        public event DragEventHandler DragOver;
        public event TRACEPanelObjectDrawingEventHandler ObjectAdded;
        public event TRACEPanelObjectDrawingEventHandler ObjectRemoved;
        public void ShowCircle() { }
        public void HideCircle() { Done.Set(); }
        public bool IsDirty { get { return false; } }

        public void Drop(object data)
        {
            DragDrop(this, new DragEventArgs(new DataObject(data), 0, 10, 10, DragDropEffects.Link, DragDropEffects.Link));
        }
    }

    public class ClientTests : IClassFixture<BBTServerFixture>
    {
        private readonly BBTServerFixture fixture;

        public ClientTests(BBTServerFixture fixture)
        {
            this.fixture = fixture;
            // The program talks to the server from worker threads. Making the client's forms (ApplicationCache) puts a
            // WinForms context on this thread; a service call waiting on this thread must not depend on that context.
            ApplicationCache cache = ApplicationCache.Instance;
            SynchronizationContext.SetSynchronizationContext(null);
        }

        [Fact]
        public void ExplorerTreeIsFilledFromTheServersLessons()
        {
            ApplicationCache.Instance.User = CommunicationAgent.Instance.Login("teacher", "pw");
            ResourceIndex[] subjects = CommunicationAgent.Instance.GetResourceIndexes(null);
            ResourceIndex[] lessons = CommunicationAgent.Instance.GetResourceIndexes(new Lesson { Subject = 1, Grade = 7, Edition = 1, Unit = 1 });
            Resource[] resources = CommunicationAgent.Instance.GetResources(LessonHelper.Single(1001));
            Explorer explorer = new Explorer();

            explorer.SetResourceIndexesToWebResource(subjects);
            ResourceIndexNode chinese = (ResourceIndexNode)explorer.WebResourceNode.Nodes[0];
            explorer.SetResourceIndexes(chinese, lessons);
            explorer.SetResourcesToCurrentLesson(resources);

            Assert.Equal(new[] { "语文", "数学" }, explorer.WebResourceNode.Nodes.Cast<TreeNode>().Select(n => n.Text));
            Assert.Equal(new[] { "春", "济南的冬天" }, chinese.Nodes.Cast<TreeNode>().Select(n => n.Text));
            TreeNode picture = explorer.CurrentLessonNode.Nodes.Find("比喻与拟人", false)[0].Nodes.Find("图片素材", false)[0];
            Assert.Equal("春景图", picture.Nodes.Cast<TreeNode>().Single(n => n is ResourceNode).Text);
            Assert.Equal("春 教学设计", explorer.CurrentLessonNode.Nodes.Find("文档", false)[0].Nodes[0].Text);
        }

        [Fact]
        public void DroppedServerResourceIsDownloadedIntoBBTResourcesAndLinked()
        {
            Resource spring = CommunicationAgent.Instance.GetResources(LessonHelper.Single(1001)).Single(r => r.ID == 5001);
            Board board = new Board();
            ApplicationCache.Instance.StartupParameter = ApplicationStartupParameter.Parse(new[] { "bbt", "1", "teacher", "pw", "1001", "春" });
            ApplicationCache.Instance.ExplorerPanel = new ExplorerPanel();
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel = board;
            WorkingHandler.Excute();
            string target = Path.Combine(Application.StartupPath, "BBT_Resources", "spring.png");
            File.Delete(target);

            board.Drop(new ResourceNode { Resource = spring });

            Assert.True(board.Done.WaitOne(30000));
            Assert.Equal(target, board.DrawnFile.Replace('\\', '/'));
            Assert.Equal(File.ReadAllBytes(Path.Combine(fixture.DataDir, "files", "spring.png")), File.ReadAllBytes(target));
            Assert.Contains(ApplicationCache.Instance.ResourceManager.ResourceList, r => r is ServiceLinkedResource && r.ID == 5001 && r.URL == spring.Url);
        }

        [Fact]
        public void CoursewareNamedOnTheCommandLineIsDownloadedWithItsLinkedResourcesAndOpened()
        {
            // A .tbt courseware on the server that links one server picture.
            string dir = Path.Combine(Path.GetTempPath(), "tbt-start-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            byte[] tbk = Enumerable.Range(0, 3000).Select(i => (byte)(i * 7)).ToArray();
            File.WriteAllBytes(Path.Combine(dir, "a.tbk"), tbk);
            Resource winter = CommunicationAgent.Instance.GetSingelResource(5003);
            ServiceLinkedResource linked = LinkedResource.NewServiceResource();
            linked.ID = winter.ID;
            linked.URL = winter.Url;
            linked.Size = winter.Size;
            linked.LocalPath = Path.Combine(dir, "linked", "winter.png");
            LinkedResourceList list = new LinkedResourceList();
            list.List.Add(linked);
            TBTFileFormatProvider.SaveToTBT(Path.Combine(dir, "第一课.tbt"), Path.Combine(dir, "a.tbk"), list);
            long id;
            Assert.True(new ApiBLL().UploadUserResource(CommunicationAgent.Instance.Login("teacher", "pw"),
                new Resource { Name = "第一课", FileName = "第一课.tbt", ResourceType = 250, Lesson = LessonHelper.Single(1001) },
                new ResourceDetail(), Path.Combine(dir, "第一课.tbt"), "", "", "", 0, out id));

            Board board = new Board();
            ApplicationCache.Instance.StartupParameter = ApplicationStartupParameter.Parse(new[] { "bbt", "3", "teacher", "pw", "1001", "春", id.ToString() });
            ApplicationCache.Instance.ExplorerPanel = new ExplorerPanel();
            ApplicationCache.Instance.ExplorerPanel.Explorer.TRACEPanel = board;
            InitializingProcess.ExecuteAsync();

            Assert.True(board.Opened.WaitOne(30000));
            Assert.Equal(Path.Combine(Application.StartupPath, "TBK", "第一课.tbk"), board.OpenedFile.Replace('\\', '/'));
            Assert.Equal(tbk, File.ReadAllBytes(board.OpenedFile));
            Assert.Equal(File.ReadAllBytes(Path.Combine(fixture.DataDir, "files", "winter.png")), File.ReadAllBytes(linked.LocalPath));
            // The start-up job ends by captioning the current-lesson root with the lesson from the command line.
            Assert.True(SpinWait.SpinUntil(() => ApplicationCache.Instance.ExplorerPanel.Explorer.CurrentLessonNode.Text == "当前课程（春）", 30000));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void UploadedResourceIsListedBackAsPrivateResource()
        {
            User user = CommunicationAgent.Instance.Login("teacher", "pw");
            string file = Path.Combine(Path.GetTempPath(), "课堂练习.txt");
            File.WriteAllText(file, "1. 找出课文中的比喻句。");
            long sent = 0, id;
            ApiBLL bll = new ApiBLL();
            bll.OnTransferProgress += (s, e) => sent += e.BytesTransferred;

            Resource resource = new Resource { Name = "课堂练习", FileName = "课堂练习.txt", ResourceType = 120, Lesson = LessonHelper.Single(1001) };
            Assert.True(bll.UploadUserResource(user, resource, new ResourceDetail { Author = user.Name }, file, "", "", "", 0, out id));

            Assert.Equal(new FileInfo(file).Length, sent);
            Resource listed = CommunicationAgent.Instance.GetPrivateResources(user, LessonHelper.Single(1001)).Single(r => r.ID == id);
            Assert.Equal("课堂练习.txt", listed.FileName);
            Assert.Equal(File.ReadAllBytes(file), new WebClient().DownloadData(listed.Url));
            Assert.DoesNotContain(CommunicationAgent.Instance.GetResources(LessonHelper.Single(1001)), r => r.ID == id);
        }

        [Fact]
        public void WrongPasswordIsRefused()
        {
            Assert.Null(CommunicationAgent.Instance.Login("teacher", "wrong"));
        }
    }

    public class ClientFormatTests
    {
        [Fact]
        public void StartupParameterIsParsedFromABbtCommandLine()
        {
            ApplicationStartupParameter p = ApplicationStartupParameter.Parse(new[] { "BBT", "2", "teacher", "pw", "1001", "春", "5001" });
            Assert.Equal(ApplicationStartupMode.Save, p.Mode);
            Assert.Equal("teacher", p.UserName);
            Assert.Equal("pw", p.Password);
            Assert.Equal(1001, p.CurrentLessonID);
            Assert.Equal("春", p.CurrentLessonName);
            Assert.Equal(5001, p.targetCoursewareID);

            // A new courseware (mode 1) carries no target, even when one is given.
            Assert.Equal(0, ApplicationStartupParameter.Parse(new[] { "bbt", "1", "teacher", "pw", "1001", "春", "5001" }).targetCoursewareID);
        }

        [Fact]
        public void CommandLineThatIsNotBbtGivesNoParameter()
        {
            Assert.Null(ApplicationStartupParameter.Parse(new[] { "lesson.tbk" }));
            Assert.Null(ApplicationStartupParameter.Parse(new[] { "bbt", "2", "teacher" }));
        }

        [Fact]
        public void TbtKeepsTheTbkAndItsLinkedResources()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tbt-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string tbk = Path.Combine(dir, "a.tbk");
            byte[] content = Enumerable.Range(0, 5000).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(tbk, content);
            LinkedResourceList list = new LinkedResourceList();
            LocalLinkedResource local = LinkedResource.NewLocalResource();
            local.LocalPath = "/tmp/x.png";
            local.Size = 12;
            ServiceLinkedResource service = LinkedResource.NewServiceResource();
            service.ID = 5001;
            service.URL = "http://127.0.0.1:8732/files/spring.png";
            list.List.Add(local);
            list.List.Add(service);

            TBTFileFormatProvider.SaveToTBT(Path.Combine(dir, "a.tbt"), tbk, list);
            TBTFileFormatProvider read = new TBTFileFormatProvider(Path.Combine(dir, "a.tbt"), Path.Combine(dir, "out", "b.tbk"));

            Assert.Equal(content, File.ReadAllBytes(Path.Combine(dir, "out", "b.tbk")));
            Assert.Equal("/tmp/x.png", Assert.IsType<LocalLinkedResource>(read.LinkedResourceList.List[0]).LocalPath);
            Assert.Equal(service.URL, Assert.IsType<ServiceLinkedResource>(read.LinkedResourceList.List[1]).URL);
            Directory.Delete(dir, true);
        }

        [Fact]
        public void EntityIsClonedThroughSerializableHelperAndTracksChanges()
        {
            FenmeNo.BBT.Contract.Entity.Lesson lesson = new FenmeNo.BBT.Contract.Entity.Lesson { ID = 7, UserID = 3, Grade = 7, Subject = 1 };
            lesson.EntityState = EWS.Utility.Enumerations.EntityState.KeepOriginal;

            FenmeNo.BBT.Contract.Entity.Lesson clone = (FenmeNo.BBT.Contract.Entity.Lesson)lesson.Clone();

            Assert.NotSame(lesson, clone);
            Assert.Equal(new object[] { 7L, 3L, 7, 1 }, new object[] { clone.ID, clone.UserID, clone.Grade, clone.Subject });
            clone.Grade = 8;
            Assert.Equal(EWS.Utility.Enumerations.EntityState.Modify, clone.EntityState);
            Assert.Equal(7, lesson.Grade);
        }
    }
}
