using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.SYSAFEN.Contract.IService
{
    /// <summary>
    /// IUserRole 的摘要说明
    /// </summary>
    [ServiceContract]
    public interface IUserRole
    {
        /// <summary>
        /// 增加一条数据
        /// </summary>
        [OperationContract]
        void Add(UserRole entity);

        /// <summary>
        /// 更新一条数据
        /// </summary>
        [OperationContract]
        void Update(UserRole entity);

        /// <summary>
        /// 删除一条数据
        /// </summary>
        [OperationContract]
        void Delete(long UserID, int RoleID);

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="condition">删除条件</param>
        [OperationContract]
        void DeleteByCase(string condition);

        /// <summary>
        /// 获取集合
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="column">指定返回列(用逗号","隔开)</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="page">页次</param>
        /// <param name="orderby">排序</param>
        /// <returns></returns>
        [OperationContract]
        IList<UserRole> GetList(string condition, string column, int pageSize, int page, string orderby);

        /// <summary>
        /// 获取所有集合
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        [OperationContract]
        IList<UserRole> GetAllList(string condition);

        /// <summary>
        /// 获取一个实体对象
        /// </summary>
        /// <returns></returns>
        [OperationContract(Name = "GetEntity1")]
        UserRole GetEntity(long UserID, int RoleID);

        /// <summary>
        /// 获取一个实体对象
        /// </summary> 
        [OperationContract(Name = "GetEntity2")]
        UserRole GetEntity(string condition);

        /// <summary>
        /// 查询总条数
        /// </summary>
        [OperationContract]
        int CountAll(string where);
    }
}
