// Tests of classroom mode: TraceBook started with `bbt <mode> <user> <password> <lessonID> <lessonName> [<courseware>]`
// against the stand-in server BBTServer, which runs in-process on a port of its own.
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using FenmeNo.BBT.Client.Application;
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
            File.WriteAllText(Config, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "TraceBook.exe.config"))
                .Replace("127.0.0.1:" + BBTServer.Server.DefaultPort + "/", "127.0.0.1:" + Port + "/"));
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
    public class ClassroomTests : IClassFixture<ClassroomServer>, IDisposable
    {
        private readonly ClassroomServer server;
        private readonly AppDomain domain;
        private readonly Classroom program;

        public ClassroomTests(ClassroomServer server)
        {
            this.server = server;
            AppDomainSetup setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = server.Config };
            domain = AppDomain.CreateDomain("classroom", null, setup);
            program = (Classroom)domain.CreateInstanceAndUnwrap(typeof(Classroom).Assembly.FullName, typeof(Classroom).FullName);
        }

        public void Dispose()
        {
            program.Close();
            AppDomain.Unload(domain);
        }

        [Fact]
        public void BbtStartListsTheLessonsResourcesInTheExplorer()
        {
            program.Start("bbt", "1", "teacher", "pw", "1001", "春");

            Assert.Equal("当前课程（春）", program.LessonCaption());
            Assert.Equal(new[] { "春 白板课件", "春 教学设计", "春景图" }, program.CurrentLesson().OrderBy(s => s));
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

        public void Close()
        {
            form.Dispose();
        }

        private static bool Pump(Func<bool> done)
        {
            DateTime end = DateTime.Now.AddSeconds(30);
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

        // A click on a node, as the tree raises it.
        private static void Click(TreeNode node, MouseButtons button)
        {
            typeof(Explorer).GetMethod("Explorer_NodeMouseClick", All).Invoke(explorer, new object[] { explorer, new TreeNodeMouseClickEventArgs(node, button, 1, 0, 0) });
        }

        private static ResourceNode[] Resources(TreeNode root)
        {
            return root.Nodes.Cast<TreeNode>().SelectMany(n => (n is ResourceNode ? new[] { (ResourceNode)n } : new ResourceNode[0]).Concat(Resources(n))).ToArray();
        }

        public string[] CurrentLesson()
        {
            Click(explorer.CurrentLessonNode, MouseButtons.Left);
            Pump(() => Resources(explorer.CurrentLessonNode).Length > 0);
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

        // Answers the dialog a worker shows by its button, as a user does; a password typed first goes into the login
        // dialog. Returns the dialog's message or title.
        public string Answer(string button, string password)
        {
            Form dialog = null;
            Button target = null;
            Pump(() =>
            {
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                {
                    Button b = Controls(f).OfType<Button>().FirstOrDefault(c => c.Text.Replace("&", "") == button);
                    if (f != form && f.Visible && b != null)
                    {
                        dialog = f;
                        target = b;
                        return true;
                    }
                }
                return false;
            });
            FieldInfo message = dialog.GetType().GetField("msgbox_text", All);
            string text = message != null ? (string)message.GetValue(dialog) : dialog.Text;
            dialog.Invoke((MethodInvoker)delegate
            {
                if (password != null)
                    ((LoginForm)dialog).Password = password;
                target.PerformClick();
            });
            return text;
        }

        private static Control[] Controls(Control c)
        {
            return c.Controls.Cast<Control>().SelectMany(x => new[] { x }.Concat(Controls(x))).ToArray();
        }
    }
}
