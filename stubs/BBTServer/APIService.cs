// Stand-in for the lesson/resource server: IAPIService answered from the data file, with uploads kept in uploads/ and uploads.xml.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.ServiceModel;
using FenmeNo.BBT.API.Contract;
using FenmeNo.BBT.API.Contract.Entity;

namespace BBTServer
{
    // Calls run on the service's own threads, whatever synchronization context the host was opened in.
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple, UseSynchronizationContext = false)]
    public class APIService : IAPIService
    {
        private readonly object sync = new object();
        private readonly string dataDir;
        private readonly string filesUrl;
        private readonly ServerData data;
        private readonly ServerData uploads;

        public APIService(string dataDir, string filesUrl)
        {
            this.dataDir = dataDir;
            this.filesUrl = filesUrl;
            data = ServerData.Load(Path.Combine(dataDir, "server.xml"));
            uploads = ServerData.Load(uploadsFile);
            foreach (ResourceRecord r in uploads.Resources)
            {
                data.Resources.RemoveAll(x => x.ID == r.ID);
                data.Resources.Add(r);
            }
        }

        private string uploadsFile
        {
            get { return Path.Combine(dataDir, "uploads.xml"); }
        }

        public User Login(string userName, string password)
        {
            UserRecord u = data.Users.FirstOrDefault(x => x.Name == userName && x.Password == password);
            if (u == null)
                return null;
            User user = new User { Name = u.Name, SchoolName = u.SchoolName };
            user.TeachClass = u.TeachClass.Select(t => new TeachClass { Subject = t.Subject, Grade = t.Grade, Edition = t.Edition }).ToList();
            return user;
        }

        public List<KeyValue> GetDictionary(int level)
        {
            return data.Dic.Where(d => d.Level == level).Select(d => new KeyValue { Key = d.Key, Value = d.Value }).ToList();
        }

        public Lesson LessonSingle(int lessonID)
        {
            return toLesson(data.Lessons.FirstOrDefault(l => l.ID == lessonID));
        }

        public Lesson[] LoadLesson(int subject, int grade, int edition)
        {
            return data.Lessons.Where(l => l.Subject == subject && l.Grade == grade && l.Edition == edition).Select(toLesson).ToArray();
        }

        public Resource[] GetResources(Lesson lesson)
        {
            return find(r => r.Lesson == lesson.ID && r.Owner == "");
        }

        public Resource[] GetCoursewareResource(Lesson lesson)
        {
            return find(r => r.Lesson == lesson.ID && r.Owner == "" && r.Type == (int)ResourceType.Courseware);
        }

        public Resource[] GetPrivateResource(User user, Lesson lesson)
        {
            return find(r => r.Lesson == lesson.ID && r.Owner == user.Name);
        }

        public Resource[] LoadFavResource(User user, Lesson[] lessons)
        {
            return find(r => lessons.Any(l => l.ID == r.Lesson) && r.FavoriteOf.Split(' ').Contains(user.Name));
        }

        public ResourceDetail GetResourceDetail(long resourceID)
        {
            lock (sync)
            {
                ResourceRecord r = data.Resources.FirstOrDefault(x => x.ID == resourceID);
                if (r == null)
                    return null;
                string preview = string.IsNullOrEmpty(r.Preview) ? null : Convert.ToBase64String(File.ReadAllBytes(Path.Combine(dataDir, r.Preview)));
                return new ResourceDetail { Author = r.Author, School = r.School, CreateTime = r.CreateTime, Preview = preview };
            }
        }

        public Resource ResourceSingle(long resourceID)
        {
            return find(r => r.ID == resourceID).FirstOrDefault();
        }

        public List<KeyValue> GetDianList(int subject, int grade, int version, int dan, int jie)
        {
            var lessons = data.Lessons.Where(l => l.Subject == subject && l.Grade == grade && l.Edition == version && l.Unit == dan && l.ID == jie).Select(l => l.ID);
            return data.Dic.Where(d => d.Level == 6 && lessons.Contains(d.Lesson)).Select(d => new KeyValue { Key = d.Key, Value = d.Value }).ToList();
        }

        public string UploadBlock(string storedName, string fileName, byte[] block)
        {
            if (storedName == null)
            {
                storedName = "uploads/" + DateTime.Now.Ticks + "/" + Path.GetFileName(fileName);
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(dataDir, storedName)));
            }
            using (FileStream fs = new FileStream(Path.Combine(dataDir, storedName), FileMode.Append))
                fs.Write(block, 0, block.Length);
            return storedName;
        }

        public long AddUserResource(User user, Resource resource, ResourceDetail detail, string storedName)
        {
            lock (sync)
            {
                ResourceRecord r = new ResourceRecord { ID = data.Resources.Select(x => x.ID).DefaultIfEmpty(0).Max() + 1, Owner = user.Name };
                store(r, user, resource, detail, storedName);
                return r.ID;
            }
        }

        public bool CoverResource(long resourceID, User user, Resource resource, ResourceDetail detail, string storedName)
        {
            lock (sync)
            {
                ResourceRecord r = data.Resources.FirstOrDefault(x => x.ID == resourceID);
                if (r == null)
                    return false;
                store(r, user, resource, detail, storedName);
                return true;
            }
        }

        // Files the uploaded file as resource r and keeps it in uploads.xml.
        private void store(ResourceRecord r, User user, Resource resource, ResourceDetail detail, string storedName)
        {
            r.Lesson = resource.Lesson != null ? resource.Lesson.ID : 0;
            r.Name = resource.Name;
            r.File = storedName;
            r.Type = resource.ResourceType;
            r.CoursewareType = resource.CoursewareType;
            r.Directory = resource.Directory;
            r.Point = resource.Point;
            r.Author = detail.Author;
            r.School = detail.School;
            r.CreateTime = detail.CreateTime;
            r.Preview = null;
            if (!string.IsNullOrEmpty(detail.Preview))
            {
                r.Preview = storedName + ".preview";
                File.WriteAllBytes(Path.Combine(dataDir, r.Preview), Convert.FromBase64String(detail.Preview));
            }
            if (!data.Resources.Contains(r))
                data.Resources.Add(r);
            if (!uploads.Resources.Contains(r))
                uploads.Resources.Add(r);
            uploads.Save(uploadsFile);
        }

        private Resource[] find(Func<ResourceRecord, bool> match)
        {
            lock (sync)
            {
                return data.Resources.Where(match).Select(toResource).ToArray();
            }
        }

        private Resource toResource(ResourceRecord r)
        {
            string path = Path.Combine(dataDir, r.File);
            return new Resource
            {
                ID = r.ID,
                Name = r.Name,
                FileName = Path.GetFileName(r.File),
                Url = filesUrl + string.Join("/", r.File.Split('/').Select(Uri.EscapeDataString)),
                Directory = r.Directory,
                Point = r.Point,
                Lesson = LessonSingle(r.Lesson),
                ResourceType = r.Type,
                CoursewareType = r.CoursewareType,
                Size = File.Exists(path) ? new FileInfo(path).Length : 0
            };
        }

        private static Lesson toLesson(LessonRecord l)
        {
            if (l == null)
                return null;
            return new Lesson { ID = l.ID, Name = l.Name, Subject = l.Subject, Grade = l.Grade, Edition = l.Edition, Unit = l.Unit };
        }
    }
}
