using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;
using FenmeNo.BBT.Contract.Enum;

namespace FenmeNo.SYSAFEN.Contract.IService
{
    /// <summary>
    /// ITeacher 的摘要说明
    /// </summary>
    [ServiceContract]
    public interface ITeacher
    {
        /// <summary>
        /// 添加管理员
        /// </summary>
        /// <param name="teacher">对象模型</param>
        /// <returns></returns>
        [OperationContract]
        long AddTeacher(Teacher teacher);

        /// <summary>
        /// 删除管理员
        /// </summary>
        /// <param name="userID">用户编号</param>
        [OperationContract]
        void DelTeacher(long userID);

        /// <summary>
        /// 更新管理员
        /// </summary>
        /// <param name="teacher">对象模型</param>
        [OperationContract(Name = "UpdateTeacher1")]
        void UpdateTeacher(Teacher teacher);

        /// <summary>
        /// 更新后台用户信息
        /// </summary>
        /// <param name="updatestatement">要更新的字段sql</param>
        /// <param name="condition">更新条件</param>
        [OperationContract(Name = "UpdateTeacher2")]
        void UpdateTeacher(string updatestatement, string condition);

        /// <summary>
        /// 获取所有管理员对象
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="page">页次</param>
        /// <param name="orderby">排序</param>
        /// <returns></returns>
        [OperationContract(Name = "GetTeacher1")]
        IList<Teacher> GetTeacher(string condition, int pageSize, int page, string orderby);

        /// <summary>
        /// 获取所有用户
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        [OperationContract]
        IList<Teacher> GetAllTeacher(string condition);

        /// <summary>
        /// 根据用户ID数组获取后台用户集合
        /// </summary>
        /// <param name="userIDs">用户ID数组</param>
        /// <returns></returns>
        [OperationContract]
        IList<Teacher> GetTeachers(long[] userIDs);

        /// <summary>
        /// 获取一个用户
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <returns></returns>
        [OperationContract(Name = "GetTeacher2")]
        Teacher GetTeacher(long userID);

        /// <summary>
        /// 获取一个用户
        /// </summary>
        /// <param name="userName">用户名</param>
        /// <returns></returns>
        [OperationContract]
        Teacher GetTeacherByUserName(string userName);

        /// <summary>
        /// 获取一个用户
        /// </summary>
        /// <param name="email">邮箱</param>
        /// <returns></returns>
        [OperationContract]
        Teacher GetTeacherByUserEmail(string email);

        /// <summary>
        /// 检测用户是否存在
        /// </summary>
        /// <param name="username">用户名</param>
        /// <returns></returns>
        [OperationContract]
        bool CheckTeacherNameExist(string username);

        /// <summary>
        /// 检测用户Email是否存在
        /// </summary>
        /// <param name="email">email</param>
        /// <returns></returns>
        [OperationContract]
        bool CheckTeacherEmailExist(string email);

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="userName">用户</param>
        /// <param name="password">密码</param>
        /// <param name="userID">用户编号</param>
        /// <returns></returns>
        [OperationContract(Name = "Login1")]
        LoginState Login(string userName, string password,out long userID);

        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="userName">用户</param>
        /// <param name="password">密码</param>
        /// <param name="entity">用户实体</param>
        /// <returns></returns>
        [OperationContract(Name = "Login2")]
        LoginState Login(string userName, string password, out Teacher entity);

        /// <summary>
        /// 用户找回密码
        /// </summary>
        /// <param name="userName">用户</param>
        /// <param name="safeEmail">安全邮箱</param>
        /// <param name="answer">安全答案</param>
        /// <returns></returns>
        [OperationContract]
        FindPasswdState FindPasswd(string userName, string safeEmail, string answer);

        /// <summary>
        /// 用户修改密码
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="oldPasswd">原密码</param>
        /// <param name="newPasswd">新密码</param>
        /// <returns></returns>
        [OperationContract(Name = "ChangePasswd1")]
        ChangePasswdState ChangePasswd(long userID, string oldPasswd, string newPasswd);

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="newPasswd">新密码</param>
        /// <returns></returns>
        [OperationContract(Name = "ChangePasswd2")]
        ChangePasswdState ChangePasswd(long userID, string newPasswd);

        /// <summary>
        /// 用户锁定
        /// </summary>
        /// <param name="userID">用户编号</param>
        [OperationContract]
        void SetUserLock(long userID);

        /// <summary>
        /// 用户解除锁定
        /// </summary>
        /// <param name="userID">用户编号</param>
        [OperationContract]
        void SetUserUnLock(long userID);

        /// <summary>
        /// 设置用户状态
        /// </summary>
        /// <param name="userID">用户编号</param>
        /// <param name="userState">状态</param>
        [OperationContract]
        void SetUserState(long userID, UserState userState);

        /// <summary>
        /// 安全信息加密设置
        /// </summary>
        /// <param name="userID">用户ID</param>
        /// <param name="safeEmail">安全Email</param>
        /// <param name="question">安全问题</param>
        /// <param name="answer">安全答案</param>
        [OperationContract]
        void SetSafe(long userID, string safeEmail, string question, string answer);

        /// <summary>
        /// 获取用户数量
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        [OperationContract]
        int GetCount(string condition);
    }
}
