using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.SYSAFEN.Contract.IService
{
    /// <summary>
    /// ISysRegedit 的摘要说明
    /// </summary>
    [ServiceContract]
    public interface ISysRegedit
    {
        /// <summary>
        /// 添加配置项
        /// </summary>
        /// <param name="item">对象模型</param>
        [OperationContract]
        int AddItem(SysRegedit item);

        /// <summary>
        /// 删除配置项
        /// </summary>
        /// <param name="id">编号</param>
        [OperationContract]
        void DelItem(int id);

        /// <summary>
        /// 更新配置项
        /// </summary>
        /// <param name="item">对象模型</param>
        [OperationContract]
        void UpdateItem(SysRegedit item);

        /// <summary>
        /// 获取配置项类型对象
        /// </summary>
        /// <param name="id">编号</param>
        /// <returns></returns>
        [OperationContract(Name = "GetItem1")]
        SysRegedit GetItem(int id);

        /// <summary>
        /// 获取配置项类型对象集合
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="page">页次</param>
        /// <returns></returns>
        [OperationContract(Name = "GetItem2")]
        IList<SysRegedit> GetItem(string condition, int pageSize, int page);

        /// <summary>
        /// 获取配置项类型对象集合
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        [OperationContract]
        IList<SysRegedit> GetAllItem(string condition);


        /// <summary>
        /// 获取配置项类型对象集合
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="page">页次</param>
        /// <param name="orderby">排序</param>
        /// <returns></returns>
        [OperationContract(Name = "GetItem3")]
        IList<SysRegedit> GetItem(string condition, int pageSize, int page, string orderby);

        /// <summary>
        /// 获取值
        /// </summary>
        /// <param name="key">键</param>
        /// <returns>值</returns>
        [OperationContract]
        string GetValue(string key);

        /// <summary>
        /// 获取数量
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        [OperationContract]
        int GetCount(string condition);
    }
}
