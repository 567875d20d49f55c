using System;
using System.Collections;
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;
using FenmeNo.BBT.Contract.Enum;

namespace FenmeNo.SYSAFEN.Contract.IService
{
    /// <summary>
    /// ISysDictionary 的摘要说明
    /// </summary>
    [ServiceContract]
    public interface ISysDictionary
    {
        #region 操作SysDictionary
        /// <summary>
        /// 添加新配置数据记录
        /// </summary>
        /// <param name="dic">对象模型</param>
        /// <returns></returns>
        [OperationContract]
        int AddDic(SysDictionary dic);

        /// <summary>
        /// 更新配置数据记录
        /// </summary>
        /// <param name="dic">对象模型</param>
        [OperationContract]
        void UpdateDic(SysDictionary dic);

        /// <summary>
        /// 删除配置数据记录
        /// </summary>
        /// <param name="dicID">编号</param>
        [OperationContract(Name = "DelDic1")]
        void DelDic(int dicID);

        /// <summary>
        /// 删除组配置信息
        /// </summary>
        /// <param name="group">组名称</param>
        [OperationContract(Name = "DelDic2")]
        void DelDic(string group);

        /// <summary>
        /// 获取配置字典表
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="page">页次</param>
        /// <returns></returns>
        [OperationContract(Name = "GetDic1")]
        IList<SysDictionary> GetDic(string condition, int pageSize, int page);

        /// <summary>
        /// 获取配置字典表
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="page">页次</param>
        /// <param name="orderby">排序</param>
        /// <returns></returns>
        [OperationContract(Name = "GetDic2")]
        IList<SysDictionary> GetDic(string condition, int pageSize, int page, string orderby);

        /// <summary>
        /// 获得配置数据记录
        /// </summary>
        /// <param name="group">组名</param>
        /// <returns>Object</returns>
        [OperationContract(Name = "GetDic3")]
        IList<SysDictionary> GetDic(string group);

        /// <summary>
        /// 获得配置数据记录
        /// </summary>
        /// <param name="dicID">记录ID</param>
        /// <returns></returns>
        [OperationContract(Name = "GetDic4")]
        SysDictionary GetDic(int dicID);

        /// <summary>
        /// 分页获得记录
        /// </summary>
        /// <param name="pageSize">每页大小</param>
        /// <param name="page">页次</param>
        /// <returns></returns>
        [OperationContract(Name = "GetDic5")]
        IList<SysDictionary> GetDic(int pageSize, int page);

        /// <summary>
        /// 获取配置列表
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        [OperationContract(Name = "GetAllDic1")]
        IList<SysDictionary> GetAllDic(string condition);

        /// <summary>
        /// 获取配置列表
        /// </summary>
        /// <param name="arrID">ID数组</param>
        /// <returns></returns>
        [OperationContract(Name = "GetAllDic2")]
        IList<SysDictionary> GetAllDic(int[] arrID);

        /// <summary>
        /// 获取配置信息记录数
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        [OperationContract]
        int GetDictCount(string condition);

        /// <summary>
        /// 获取一组数据里的最值
        /// </summary>
        /// <param name="group">组</param>
        /// <returns></returns>
        [OperationContract]
        int GetMaxValueByGroup(string group);


        /// <summary>
        /// 根据值得到名称
        /// </summary>
        /// <param name="group">组</param>
        /// <param name="value">值</param>
        /// <returns></returns>
        [OperationContract]
        string GetNameByValue(string group, int value);

        [OperationContract(Name = "GetDicValue1")]
        int GetDicValue(int dicid);

        [OperationContract(Name = "GetDicValue2")]
        int GetDicValue(string name, string group);

        /// <summary>
        /// 根据组名和值获取DicID
        /// </summary>
        /// <param name="group">组名</param>
        /// <param name="value">值</param>
        /// <returns>组名和值的DicID</returns>
        [OperationContract(Name = "GetDicID1")]
        int GetDicID(string group, int value);

        /// <summary>
        /// 根据组名和值获取DicID
        /// </summary>
        /// <param name="group">组名</param>
        /// <param name="name">值名</param>
        /// <returns>组名和值的DicID</returns>
        [OperationContract(Name = "GetDicID2")]
        int GetDicID(string group, string name);

        #endregion

        #region 操作DictRelation

        /// <summary>
        /// 添加新的配置明细数据记录
        /// </summary>
        /// <param name="Dict">对象模型</param>
        [OperationContract]
        void AddDictRelation(DictRelation Dict);

        /// <summary>
        /// 删除数据记录
        /// </summary>
        /// <param name="condition">条件</param>
        [OperationContract]
        void DeleteDictRelation(string condition);

        /// <summary>
        /// 获取某一个DictionaryGroup.
        /// </summary>
        /// <param name="condition">条件</param>       
        /// <returns>DictRelation</returns>
        [OperationContract(Name = "GetDictRelation1")]
        DictRelation GetDictRelation(string condition);

        /// <summary>
        /// 获取配置列表
        /// </summary>
        /// <param name="condition">条件</param>
        /// <param name="pageSize">分页大小</param>
        /// <param name="pageNum">页次</param>
        /// <returns>IList<DictRelation></returns>
        [OperationContract(Name = "GetDictRelation2")]
        IList<DictRelation> GetDictRelation(string condition, int pageSize, int pageNum);

        /// <summary>
        /// 获取配置信息列表
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns>IList<DictRelation></returns>
        [OperationContract]
        IList<DictRelation> GetAllDictRelation(string condition);

        /// <summary>
        /// 获取记录数
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns>int</returns>
        [OperationContract]
        int GetRelationCount(string condition);
        #endregion
    }
}
