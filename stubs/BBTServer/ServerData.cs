// Stand-in for the lesson/resource server: the records of its data file (data/server.xml) and of its uploads (uploads.xml).
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace BBTServer
{
    [XmlRoot("BBTServer")]
    public class ServerData
    {
        [XmlElement("User")]
        public List<UserRecord> Users = new List<UserRecord>();

        /// <summary>字典：Level 学科=1、年级=2、版本=3、单元=4、知识点=6（知识点带 Lesson）</summary>
        [XmlElement("Dic")]
        public List<DicRecord> Dic = new List<DicRecord>();

        [XmlElement("Lesson")]
        public List<LessonRecord> Lessons = new List<LessonRecord>();

        [XmlElement("Resource")]
        public List<ResourceRecord> Resources = new List<ResourceRecord>();

        public static ServerData Load(string file)
        {
            if (!File.Exists(file))
                return new ServerData();
            using (FileStream fs = File.OpenRead(file))
                return (ServerData)new XmlSerializer(typeof(ServerData)).Deserialize(fs);
        }

        public void Save(string file)
        {
            using (FileStream fs = File.Create(file))
                new XmlSerializer(typeof(ServerData)).Serialize(fs, this);
        }
    }

    public class UserRecord
    {
        [XmlAttribute] public string Name;
        [XmlAttribute] public string Password;
        [XmlAttribute] public string SchoolName;
        [XmlElement("TeachClass")] public List<TeachClassRecord> TeachClass = new List<TeachClassRecord>();
    }

    public class TeachClassRecord
    {
        [XmlAttribute] public int Subject;
        [XmlAttribute] public int Grade;
        [XmlAttribute] public int Edition;
    }

    public class DicRecord
    {
        [XmlAttribute] public int Level;
        [XmlAttribute] public int Key;
        [XmlAttribute] public string Value;
        [XmlAttribute] public int Lesson;
    }

    public class LessonRecord
    {
        [XmlAttribute] public int ID;
        [XmlAttribute] public string Name;
        [XmlAttribute] public int Subject;
        [XmlAttribute] public int Grade;
        [XmlAttribute] public int Edition;
        [XmlAttribute] public int Unit;
    }

    public class ResourceRecord
    {
        [XmlAttribute] public long ID;
        [XmlAttribute] public int Lesson;
        [XmlAttribute] public string Name;
        /// <summary>文件在数据目录下的相对路径</summary>
        [XmlAttribute] public string File;
        [XmlAttribute] public int Type;
        [XmlAttribute] public int CoursewareType;
        [XmlAttribute] public string Directory;
        [XmlAttribute] public string Point;
        /// <summary>私有资源的所有者（空 = 公开资源）</summary>
        [XmlAttribute] public string Owner = "";
        /// <summary>收藏了它的用户（空格分隔）</summary>
        [XmlAttribute] public string FavoriteOf = "";
        [XmlAttribute] public string Author;
        [XmlAttribute] public string School;
        [XmlAttribute] public string CreateTime;
        /// <summary>预览图在数据目录下的相对路径</summary>
        [XmlAttribute] public string Preview;
    }
}
