// Tests of the lesson/resource client parts (008-014): their jobs run against the stand-in server BBTServer, started in-process on 127.0.0.1.
using System;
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
using FenmeNo.BBT.Client.TBTAgent;
using FenmeNo.BBT.Client.UI;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// One instance is shared by all tests of ClientTests through IClassFixture. It copies the
    /// server data shipped beside the test binaries into a fresh temp directory, so that uploads
    /// made by tests land in the copy and not in the shipped files.
    /// </summary>
    public class BBTServerFixture : IDisposable
    {
        public readonly string DataDir = Path.Combine(Path.GetTempPath(), "bbtserver-test-" + Guid.NewGuid().ToString("N"));
        private readonly BBTServer.Server server;

        public BBTServerFixture()
        {
            string shipped = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "BBTServer", "data");
            foreach (string f in Directory.GetFiles(shipped, "*", SearchOption.AllDirectories))
            {
                // Substring keeps the leading separator of the relative path: with shipped
                // ".../data" and f ".../data/files/a.png", this gives DataDir + "/files/a.png".
                string target = DataDir + f.Substring(shipped.Length);
                // File.Copy does not create folders, so each file's subdirectory is made first.
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(f, target);
            }
            // The port of the APIServiceUrl in TraceBook's config.
            server = BBTServer.Server.Start(BBTServer.Server.DefaultPort, DataDir);
        }

        public void Dispose()
        {
            // The server is stopped before its data directory is deleted, so it no longer uses
            // those files when they are removed.
            server.Dispose();
            Directory.Delete(DataDir, true);
        }
    }

    public class ClientTests : IClassFixture<BBTServerFixture>
    {
        /// <summary>
        /// xUnit builds a new ClientTests for every test, so the context is cleared again before
        /// each one.
        /// </summary>
        public ClientTests()
        {
            // The program talks to the server from worker threads. Making the client's forms (ApplicationCache) puts a
            // WinForms context on this thread; a service call waiting on this thread must not depend on that context.
            ApplicationCache cache = ApplicationCache.Instance;
            SynchronizationContext.SetSynchronizationContext(null);
        }

        [Fact]
        public void UploadedResourceIsListedBackAsPrivateResource()
        {
            // This login has to be accepted by the server data copied in the fixture.
            User user = CommunicationAgent.Instance.Login("teacher", "pw");
            // A non-ASCII file name and content check that both survive the upload and the
            // listing.
            string file = Path.Combine(Path.GetTempPath(), "课堂练习.txt");
            File.WriteAllText(file, "1. 找出课文中的比喻句。");
            long sent = 0, id;
            ApiBLL bll = new ApiBLL();
            // Each progress event adds its BytesTransferred to sent, so the equality below holds
            // only if events report increments, not running totals.
            bll.OnTransferProgress += (s, e) => sent += e.BytesTransferred;

            Resource resource = new Resource { Name = "课堂练习", FileName = "课堂练习.txt", ResourceType = 120, Lesson = LessonHelper.Single(1001) };
            // The out id is the server's ID for the new resource, used below to find it again.
            Assert.True(bll.UploadUserResource(user, resource, new ResourceDetail { Author = user.Name }, file, "", "", "", 0, out id));

            Assert.Equal(new FileInfo(file).Length, sent);
            // Single throws unless exactly one private resource of the lesson has that ID.
            Resource listed = CommunicationAgent.Instance.GetPrivateResources(user, LessonHelper.Single(1001)).Single(r => r.ID == id);
            Assert.Equal("课堂练习.txt", listed.FileName);
            // The bytes served at the listed Url must equal the uploaded file byte for byte.
            Assert.Equal(File.ReadAllBytes(file), new WebClient().DownloadData(listed.Url));
            // A private upload must not show up in the lesson's public resource list.
            Assert.DoesNotContain(CommunicationAgent.Instance.GetResources(LessonHelper.Single(1001)), r => r.ID == id);
        }
    }

    public class ClientFormatTests
    {
        [Fact]
        public void StartupParameterIsParsedFromABbtCommandLine()
        {
            // Arguments in order: marker, mode, user name, password, lesson ID, lesson name and
            // target courseware ID; mode "2" parses as Save.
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
            // A line without the marker and a marker line cut short both give null rather than an
            // exception.
            Assert.Null(ApplicationStartupParameter.Parse(new[] { "lesson.tbk" }));
            Assert.Null(ApplicationStartupParameter.Parse(new[] { "bbt", "2", "teacher" }));
        }

        [Fact]
        public void TbtKeepsTheTbkAndItsLinkedResources()
        {
            string dir = Path.Combine(Path.GetTempPath(), "tbt-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            string tbk = Path.Combine(dir, "a.tbk");
            // Casting i to byte repeats 0 to 255, so the 5000 bytes are not uniform (byte 256 is 0
            // again) and a shift or truncation shows up in the comparison.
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
            // One local and one service resource in a fixed order, so the read-back checks both
            // the type and the position of each.
            list.List.Add(service);

            // Each file is open for reading elsewhere (as by a viewer) while it is read here.
            using (new FileStream(tbk, FileMode.Open, FileAccess.Read, FileShare.Read))
                TBTFileFormatProvider.SaveToTBT(Path.Combine(dir, "a.tbt"), tbk, list);
            TBTFileFormatProvider read;
            // The constructor extracts the kept .tbk to out/b.tbk. As with SaveToTBT above, it
            // must open its file in a way compatible with another reader that allows only reading.
            using (new FileStream(Path.Combine(dir, "a.tbt"), FileMode.Open, FileAccess.Read, FileShare.Read))
                read = new TBTFileFormatProvider(Path.Combine(dir, "a.tbt"), Path.Combine(dir, "out", "b.tbk"));

            Assert.Equal(content, File.ReadAllBytes(Path.Combine(dir, "out", "b.tbk")));
            Assert.Equal("/tmp/x.png", Assert.IsType<LocalLinkedResource>(read.LinkedResourceList.List[0]).LocalPath);
            Assert.Equal(service.URL, Assert.IsType<ServiceLinkedResource>(read.LinkedResourceList.List[1]).URL);
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Flattens the tree into its ResourceNodes, descending through other nodes such as folders
        /// but not into the children of a ResourceNode.
        /// </summary>
        static ResourceNode[] ResourceNodes(TreeNode node)
        {
            return node.Nodes.Cast<TreeNode>().SelectMany(n => n is ResourceNode ? new[] { (ResourceNode)n } : ResourceNodes(n)).ToArray();
        }

        [Fact]
        public void ResourceOfATypeWithoutAnIconShowsTheUnknownIconAlsoInTheFilterResult()
        {
            using (Explorer explorer = new Explorer())
            {
                explorer.SetResourcesToCurrentLesson(new[] {
                    new Resource { ID = 1, Name = "春 课件", ResourceType = 151 },   // xap: no icon of its own
                    new Resource { ID = 2, Name = "春 朗读", ResourceType = 55 },    // audio
                    new Resource { ID = 3, Name = "春 资料", ResourceType = 0 } });  // unknown
                ResourceNode[] shown = ResourceNodes(explorer.CurrentLessonNode);
                ResourceNode xap = shown.Single(n => n.Resource.ID == 1), audio = shown.Single(n => n.Resource.ID == 2);
                // The icon-less xap type must reuse the unknown type's icon, and that icon must
                // differ from the audio icon.
                Assert.Equal(shown.Single(n => n.Resource.ID == 3).ImageIndex, xap.ImageIndex);
                Assert.NotEqual(audio.ImageIndex, xap.ImageIndex);

                // The filter result's copies keep the icons.
                explorer.Filter("春");
                // Filter puts its results under the explorer's first root node. All three names
                // contain the filter text, so three copies are expected, each with the icon of the
                // node it copies.
                ResourceNode[] found = ResourceNodes(explorer.Nodes[0]);
                Assert.Equal(3, found.Length);
                foreach (ResourceNode copy in found)
                    Assert.Equal(shown.Single(n => n.Resource.ID == copy.Resource.ID).ImageIndex, copy.ImageIndex);
            }
        }

        [Fact]
        public void EntityIsClonedThroughSerializableHelperAndTracksChanges()
        {
            FenmeNo.BBT.Contract.Entity.Lesson lesson = new FenmeNo.BBT.Contract.Entity.Lesson { ID = 7, UserID = 3, Grade = 7, Subject = 1 };
            // The state is set to KeepOriginal before cloning, so the Modify state checked below
            // can only come from the change to Grade.
            lesson.EntityState = EWS.Utility.Enumerations.EntityState.KeepOriginal;

            FenmeNo.BBT.Contract.Entity.Lesson clone = (FenmeNo.BBT.Contract.Entity.Lesson)lesson.Clone();

            Assert.NotSame(lesson, clone);
            // Assert.Equal compares the boxed values with their types, so ID and UserID must be
            // long (7L, 3L) and Grade and Subject int.
            Assert.Equal(new object[] { 7L, 3L, 7, 1 }, new object[] { clone.ID, clone.UserID, clone.Grade, clone.Subject });
            clone.Grade = 8;
            Assert.Equal(EWS.Utility.Enumerations.EntityState.Modify, clone.EntityState);
            // The original keeps Grade 7, so the clone shares no state with it for this field.
            Assert.Equal(7, lesson.Grade);
        }
    }
}
