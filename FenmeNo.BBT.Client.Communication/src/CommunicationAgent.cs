/*
 * Exposes the teacher client's calls to the rest of the application through one shared instance.
 * Each method hands its arguments straight to a helper and returns that helper's result unchanged.
 * Login goes through UserHelper, both uploads go through PrivageResourceHelper, index lookups go
 * through ResourceIndexHelper, and the remaining resource and favourite queries call the remote
 * service at WCFHelper.Instance.APIService. The agent keeps no state of its own apart from the
 * singleton, but some index lookups read the user held in ApplicationCache.
 */
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.API.Contract;
using FenmeNo.BBT.Bll;
using FenmeNo.BBT.Client.Application;

namespace FenmeNo.BBT.Client.Communication
{
    /// <summary>
    /// 通信代理类
    /// </summary>
    public sealed class CommunicationAgent
    {
        #region 类变量

        //类锁
        static object asyncObj = new object();
        //唯一实例
        static CommunicationAgent instance = null;

        #endregion

        #region 类属性

        /// <summary>
        /// 获取唯一实例
        /// </summary>
        public static CommunicationAgent Instance
        {
            // The whole check-and-create runs while asyncObj is held, so threads calling this
            // together for the first time all receive the same instance; every later read also
            // takes the lock.
            get
            {
                lock (asyncObj)
                {
                    if (instance == null)
                    {
                        lock (asyncObj)
                        {
                            instance = new CommunicationAgent();
                        }
                    }
                    return instance;
                }
            }
        }

        #endregion
        #region 构造函数

        /// <summary>
        /// 阻止外部构造对象
        /// </summary>
        private CommunicationAgent() { }

        #endregion

        #region 教师客户端接口

        /// <summary>
        /// 用户登陆
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <param name="password">密码</param>
        /// <returns></returns>
        public User Login(string userName, string password)
        {
            // The user object from UserHelper is passed back as is, so however UserHelper signals
            // a failed login is what the caller sees.
            var user = UserHelper.Login(userName, password);
            return user;
        }

        #region 资源检索

        /// <summary>
        /// 获取资源索引
        /// </summary>
        /// <param name="lesson">课程</param>
        /// <returns></returns>
        public ResourceIndex[] GetResourceIndexes(Lesson lesson)
        {
            // Unlike the neighbouring queries, this one does not call the remote service directly:
            // ResourceIndexHelper picks the index level from the lesson's nonzero fields, and a
            // null lesson yields the subject list.
            return ResourceIndexHelper.LoadResourceIndex(lesson);
        }

        /// <summary>
        /// 获取资源
        /// </summary>
        /// <param name="node">课程</param>
        /// <returns></returns>
        public Resource[] GetResources(Lesson node)
        {
            return WCFHelper.Instance.APIService.GetResources(node);
        }

        /// <summary>
        /// 获取资源详细信息
        /// </summary>
        /// <param name="resourceID">资源ID</param>
        /// <returns></returns>
        public ResourceDetail GetResourceDetail(long resourceID)
        {
            return WCFHelper.Instance.APIService.GetResourceDetail(resourceID);
        }

        //获取该课程的资源
        public Resource[] GetLessonResources(Lesson lesson)
        {
            return WCFHelper.Instance.APIService.GetCoursewareResource(lesson);
        }

        #endregion

        #region 资源筐

        /// <summary>
        /// 获取收藏资源
        /// </summary>
        ///<param name="user">教师</param>
        /// <returns></returns>
        public Resource[] GetFavResource(User user, Lesson lesson)
        {
            // The service expects an array of lessons, so the single lesson is wrapped in a
            // one-element array; a null lesson is sent as an array holding null.
            return WCFHelper.Instance.APIService.LoadFavResource(user, new Lesson[] { lesson });
        }

        /// <summary>
        /// 加载个人资源
        /// </summary>
        /// <param name="user">教师</param>
        /// <returns></returns>
        public Resource[] GetPrivateResources(User user, Lesson lesson)
        {
            return WCFHelper.Instance.APIService.GetPrivateResource(user, lesson);
        }

        /// <summary>
        /// 上传资源
        /// </summary>
        /// <param name="user">用户</param>
        /// <param name="resource">资源信息</param>
        /// <param name="resourceDetail">资源详细信息</param>
        /// <param name="filePath">上传文件路径</param>
        public void UploadResource(User user, Resource resource, ResourceDetail resourceDetail, string filePath, string hostIP, string ftpUserName, string ftpPassword, int port)
        {
            PrivageResourceHelper.Upload(user, resource, resourceDetail, filePath, hostIP, ftpUserName, ftpPassword, port);
        }

        //上传和提交资源并返回资源编号
        public long UploadAndGetID(User user, Resource resource, ResourceDetail resourceDetail, string filePath, string hostIP, string ftpUserName, string ftpPassword, int port)
        {
            // Takes the same arguments as UploadResource, but also returns the long resource
            // number produced by the helper so the caller can refer to the uploaded resource
            // afterwards.
            return PrivageResourceHelper.UploadAndGetID(user, resource, resourceDetail, filePath, hostIP, ftpUserName, ftpPassword, port);
        }

        /// <summary>
        /// 依据编号获取单个资源
        /// </summary>
        /// <param name="resourceID">资源ID</param>
        /// <returns></returns>
        public Resource GetSingelResource(long resourceID)
        {
            return WCFHelper.Instance.APIService.ResourceSingle(resourceID);
        }
        #endregion

        #endregion
    }
}
