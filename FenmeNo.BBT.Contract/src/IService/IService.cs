/*
 * Declares a generic WCF contract for any BaseEntity type, with long IDs, condition-string
 * filtering, paging and counting.
 */
using System.Collections.Generic;
using System.ServiceModel;
using EWS.Utility;

namespace FenmeNo.BBT.Contract.IService
{
    /// <summary>
    /// 业务服务接口
    /// </summary>
    [ServiceContract]
    public interface IService<T> where T : BaseEntity
    {
        /// <summary>
        /// Add returns a long, and DeleteByID and GetEntity1 take a long, so this contract suits
        /// long-keyed entities. IFunction, ILocal and IRoles declare the same operations with int
        /// IDs instead.
        /// </summary>
        [OperationContract]
        long Add(T entity);
        [OperationContract]
        void Update(T entity);
        [OperationContract]
        void UpdateByCase(string updatestatement, string condition);
        /// <summary>
        /// 根据id删除资源
        /// </summary>
        /// <param name="ID">ID</param>
        [OperationContract]
        void DeleteByID(long ID);
        [OperationContract]
        void DeleteByCase(string condition);
        /// <summary>
        /// 获取实体列表
        /// </summary>
        /// <param name="condition">过滤条件</param>
        /// <param name="column">需要的字段</param>
        /// <param name="pageSize">每页条数</param>
        /// <param name="page">指定需要得到页码</param>
        /// <param name="orderby">排序字段</param>
        [OperationContract]
        IList<T> GetList(string condition, string column, int pageSize, int page, string orderby);        
        [OperationContract]
        IList<T> GetAllList(string condition);
        /// <summary>
        /// The generic GetEntity overloads get the distinct names GetEntity1 and GetEntity2, as in
        /// the non-generic contracts.
        /// </summary>
        [OperationContract(Name="GetEntity1")]
        T GetEntity(long ID);
        [OperationContract(Name="GetEntity2")]
        T GetEntity(string condition);
        
        /// <summary>
        /// 计算记录数
        /// </summary>
        /// <param name="where">过滤条件</param>
        /// <returns>记录数</returns>
        [OperationContract]
        int CountAll(string where);
    }
}
