// Tests of classroom mode: TraceBook started with `bbt <mode> <user> <password> <lessonID> <lessonName> [<courseware>]`
// against the stand-in server BBTServer, which runs in-process on a port of its own.
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FenmeNo.BBT.Client.Application;
using FenmeNo.BBT.Client.Process;
using FenmeNo.BBT.Client.UI;
using SVGLib;
using TraceBook;
using Xunit;

namespace Tests.TraceBook
{
    // The server, with a copy of its shipped data, and the program's config (TraceBook.exe.config as shipped) with
    // APIServiceUrl pointed at it.
    public class ClassroomServer : IDisposable
    {
        public const int Port = 8741;
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "classroom-" + Guid.NewGuid().ToString("N"));
        public readonly string Config;
        private readonly BBTServer.Server server;

        public ClassroomServer()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BBTServer", "data");
            foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                string target = DataDir + f.Substring(shipped.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target);
            }
            server = BBTServer.Server.Start(Port, DataDir);
            Config = Path.Combine(DataDir, "TraceBook.exe.config");
            File.WriteAllText(Config, Regex.Replace(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TraceBook.exe.config")),
                "key=\"APIServiceUrl\" value=\"[^\"]*\"", "key=\"APIServiceUrl\" value=\"" + server.ServiceUrl + "\""));
        }

        public void Dispose()
        {
            server.Dispose();
            Directory.Delete(DataDir, true);
        }
    }

    // Each start is a program of its own, as a process is: the client keeps one user, one explorer and one set of
    // workers (ApplicationCache, WorkingHandler) for the life of its domain, so every test starts TraceBook in a fresh
    // AppDomain configured by the program's config.
    [Collection("TraceBook MainForm")]
    public class ClassroomTests : IDisposable
    {
        // A server of its own per test: an upload covers the lesson's courseware in the server's data.
        private readonly ClassroomServer server = new ClassroomServer();

        private readonly System.Collections.Generic.List<Classroom> programs = new System.Collections.Generic.List<Classroom>();
        private readonly Classroom program;

        public ClassroomTests()
        {
            program = Launch();
        }

        private Classroom Launch()
        {
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = server.Config };
            AppDomain domain = AppDomain.CreateDomain("classroom", null, setup);
            programs.Add((Classroom)domain.CreateInstanceAndUnwrap(typeof(Classroom).Assembly.FullName, typeof(Classroom).FullName));
            return programs[programs.Count - 1];
        }

        public void Dispose()
        {
            foreach (Classroom p in programs)
                p.Close();
            // The domains are not unloaded: Mono's domain unload can free its tables twice and abort the process.
            server.Dispose();
        }

        [Fact]
        public void BbtStartListsTheLessonsResourcesInTheExplorer()
        {
            program.Start("bbt", "1", "teacher", "pw", "1001", "春");

            Assert.Equal("当前课程（春）", program.LessonCaption());
            Assert.Equal(new[] { "春 教学设计", "春 白板课件", "春景图" }, program.CurrentLesson().OrderBy(s => s, StringComparer.Ordinal));
        }

        [Fact]
        public void ResourceDroppedOnTheBoardLandsInBBTResourcesAndOnThePage()
        {
            program.Start("bbt", "1", "teacher", "pw", "1001", "春");
            program.LessonCaption();
            program.CurrentLesson();

            string[] drawn = program.DropResource("春景图");

            Assert.Equal(File.ReadAllBytes(Path.Combine(server.DataDir, "files", "spring.png")), File.ReadAllBytes(Path.Combine(Application.StartupPath, "BBT_Resources", "spring.png")));
            Assert.Equal(new[] { "SvgImage" }, drawn);
        }

        [Fact]
        public void CoursewareChangedAndUploadedIsOpenedFromTheServerAtTheNextStart()
        {
            program.Start("bbt", "2", "teacher", "pw", "1001", "春", "5005");
            Assert.Equal(2, program.Pages());
            program.CurrentLesson();
            program.AddPage();

            // Opening a courseware over the changed board offers to upload it first; in Save mode it covers the original,
            // under the name typed in the upload dialog.
            program.LoadByMenu("春 白板课件");
            Assert.Contains("是否上传当前课件？", program.Answer("Yes", null));
            Assert.Equal("上传课件", program.Answer("上传", "春 第二课时"));
            Assert.Contains("spring.tbt上传完成", program.Answer("OK", null));
            Assert.True(program.UploadWindowsOnTheWindowsThread());

            Classroom next = Launch();
            next.Start("bbt", "3", "teacher", "pw", "1001", "春", "5005");
            Assert.Equal(3, next.Pages());
            Assert.Contains("春 第二课时", next.CurrentLesson());
        }

        [Fact]
        public void WrongPasswordIsRefusedAndTheLoginDialogSignsIn()
        {
            program.Start("bbt", "1", "teacher", "wrong", "1001", "春");

            Assert.Equal("登录用户失败，是否重新登录？", program.Answer("Yes", null));
            Assert.Equal("登录", program.Answer("登录", "pw"));
            Assert.Equal("当前课程（春）", program.LessonCaption());
        }
    }

    // The program in its domain, driven through its own handlers.
    public class Classroom : MarshalByRefObject
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
        private MainForm form;

        private static Explorer explorer
        {
            get { return ApplicationCache.Instance.ExplorerPanel.Explorer; }
        }

        // Main: the startup parameter from the command line, then the window is shown.
        public void Start(params string[] args)
        {
            ApplicationCache.Instance.StartupParameter = ApplicationStartupParameter.Parse(args);
            form = new MainForm();
            form.Show();
        }

        // Ends the program once its workers have done what they were handing to the window.
        public void Close()
        {
            Pump(() => false, 2);
            form.Dispose();
        }

        private static bool Pump(Func<bool> done, int seconds = 30)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!done())
            {
                if (DateTime.Now > end)
                    return false;
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
            return true;
        }

        // Start-up has signed in when the current-lesson root carries the lesson's name.
        public string LessonCaption()
        {
            Pump(() => explorer.CurrentLessonNode.Text != "当前课程");
            return explorer.CurrentLessonNode.Text;
        }

        // The pages of the board once start-up has ended.
        public int Pages()
        {
            LessonCaption();
            return form.traceBookDoc.m_SvgList.Count;
        }

        public void AddPage()
        {
            form.ToolBarUpInsertPage();
        }

        // The explorer's menu item that puts the selected resource on the board.
        public void LoadByMenu(string name)
        {
            explorer.SelectedNode = Resources(explorer.CurrentLessonNode).First(n => n.Text == name);
            typeof(Explorer).GetMethod("loadResource_Click", All).Invoke(explorer, new object[] { explorer, EventArgs.Empty });
        }

        // A click on a node, as the tree raises it.
        private static void Click(TreeNode node, MouseButtons button)
        {
            typeof(Explorer).GetMethod("Explorer_NodeMouseClick", All).Invoke(explorer, new object[] { explorer, new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0) });
        }

        // The explorer takes a request only while its worker is idle, as its busy circle shows a user.
        private static void Idle()
        {
            BackgroundWorker worker = (BackgroundWorker)typeof(WorkingHandler).GetField("worker", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            Pump(() => !worker.IsBusy);
        }

        private static ResourceNode[] Resources(TreeNode root)
        {
            return root.Nodes.Cast<TreeNode>().SelectMany(n => (n is ResourceNode ? new[] { (ResourceNode)n } : new ResourceNode[0]).Concat(Resources(n))).ToArray();
        }

        public string[] CurrentLesson()
        {
            Click(explorer.CurrentLessonNode, MouseButtons.Left);
            Pump(() => Resources(explorer.CurrentLessonNode).Length > 0);
            Idle();
            return Resources(explorer.CurrentLessonNode).Select(n => n.Text).ToArray();
        }

        // Drops the current lesson's resource on the board; returns the types of what the page gained.
        public string[] DropResource(string name)
        {
            ResourceNode node = Resources(explorer.CurrentLessonNode).First(n => n.Text == name);
            int before = Elements().Length;
            Point at = form.tracePanel.PointToScreen(new Point(100, 100));
            typeof(Control).GetMethod("OnDragDrop", All).Invoke(form.tracePanel, new object[] { new DragEventArgs(new DataObject(node), 0, at.X, at.Y, DragDropEffects.Link, DragDropEffects.Link) });
            Pump(() => Elements().Length > before);
            return Elements().Skip(before).Select(e => e.GetType().Name).ToArray();
        }

        private SvgElement[] Elements()
        {
            System.Collections.Generic.List<SvgElement> list = new System.Collections.Generic.List<SvgElement>();
            for (SvgElement e = form.traceBookDoc.m_svg.GetSvgTopGroup().getChild(); e != null; e = e.getNext())
                list.Add(e);
            return list.ToArray();
        }

        // Answers the dialog a worker shows by its button, as a user does; a text typed first goes into the login
        // dialog's password or the dialog's text box. Returns the dialog's message or title. A timer looks for it, so
        // a dialog modal in the window's own thread is answered too.
        public string Answer(string button, string typed)
        {
            string text = null;
            Timer answer = new Timer();
            answer.Interval = 50;
            answer.Tick += delegate
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    Form dialog = f;
                    Button target = Controls(f).OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == button);
                    if (f == form || !f.Visible || target == null)
                        continue;
                    answer.Stop();
                    FieldInfo message = dialog.GetType().GetField("msgbox_text", All);
                    string title = message != null ? (string)message.GetValue(dialog) : dialog.Text;
                    dialog.Invoke((MethodInvoker)delegate
                    {
                        if (typed != null && dialog is LoginForm)
                            ((LoginForm)dialog).Password = typed;
                        else if (typed != null)
                            Controls(dialog).OfType<TextBox>().Single().Text = typed;
                        target.PerformClick();
                    });
                    text = title;
                    return;
                }
            };
            answer.Start();
            Pump(() => text != null);
            answer.Dispose();
            return text;
        }

        // Whether the upload's dialog and progress window belong to the window's thread.
        public bool UploadWindowsOnTheWindowsThread()
        {
            return !ApplicationCache.Instance.UploadingConfirmForm.InvokeRequired && !ApplicationCache.Instance.WaitingForm.InvokeRequired;
        }

        private static Control[] Controls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x))).ToArray();
        }
    }
}
