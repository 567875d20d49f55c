/*
 * Declares the WCF contract for the lesson and resource service, and the client calls each method
 * through the channel that WCFHelper builds. A lesson is found by its id or by subject, grade and
 * edition, and its resources are then listed per lesson. A private file is uploaded in blocks
 * through UploadBlock, and the stored name that call returns is then passed to AddUserResource or
 * CoverResource to register it.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.API.Contract
{
    /// <summary>
    /// The lesson/resource service the teacher client calls (through WCFHelper.Instance.APIService).
    /// </summary>
    [ServiceContract]
    public interface IAPIService
    {
        /// <summary>用户登陆，用户名或密码不对时返回 null</summary>
        [OperationContract]
        User Login(string userName, string password);

        /// <summary>某一级（学科=1…知识点=6）的字典</summary>
        [OperationContract]
        List<KeyValue> GetDictionary(int level);

        [OperationContract]
        Lesson LessonSingle(int lessonID);

        /// <summary>
        /// The three parameters have the same meaning as the Subject, Grade and Edition of a
        /// TeachClass, so each class in a User's list can drive one call.
        /// </summary>
        [OperationContract]
        Lesson[] LoadLesson(int subject, int grade, int edition);

        /// <summary>课程的网络资源</summary>
        [OperationContract]
        Resource[] GetResources(Lesson lesson);

        /// <summary>课程的白板课件</summary>
        [OperationContract]
        Resource[] GetCoursewareResource(Lesson lesson);

        /// <summary>教师在课程下的私有资源</summary>
        [OperationContract]
        Resource[] GetPrivateResource(User user, Lesson lesson);

        /// <summary>教师在这些课程下收藏的资源</summary>
        [OperationContract]
        Resource[] LoadFavResource(User user, Lesson[] lessons);

        /// <summary>
        /// Details are fetched separately by resource ID, and their Preview is Base64 text rather
        /// than an image object.
        /// </summary>
        [OperationContract]
        ResourceDetail GetResourceDetail(long resourceID);

        [OperationContract]
        Resource ResourceSingle(long resourceID);

        /// <summary>
        /// Takes five integers, the last two named dan and jie, and returns id/name pairs in the
        /// same KeyValue form as GetDictionary.
        /// </summary>
        [OperationContract]
        List<KeyValue> GetDianList(int subject, int grade, int version, int dan, int jie);

        /// <summary>上传文件的一块，返回文件的存放名（首块传 null）</summary>
        [OperationContract]
        string UploadBlock(string storedName, string fileName, byte[] block);

        /// <summary>登记已上传的私有资源，返回资源编号</summary>
        [OperationContract]
        long AddUserResource(User user, Resource resource, ResourceDetail detail, string storedName);

        /// <summary>以已上传的文件覆盖资源</summary>
        [OperationContract]
        bool CoverResource(long resourceID, User user, Resource resource, ResourceDetail detail, string storedName);
    }
}
