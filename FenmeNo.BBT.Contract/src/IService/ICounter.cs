namespace FenmeNo.BBT.Contract.IService
{
    #region Using Directives

    using System.Collections.Generic;
    using System.ServiceModel;

    using FenmeNo.BBT.Contract.Entity;    
    using EWS.Utility;
    using EWS.Utility.Attributes;
    using EWS.Utility.ToolBox;
    using FenmeNo.BBT.Contract.Enum;

    #endregion

    /// <summary>
    /// 计数器
    /// </summary>
    [ServiceContract]
    public interface ICounter
    {

        /// <summary>
        /// 增加一个计数。
        /// </summary>
        /// <param name="key">资源ID。</param>
        /// <param name="type">类型。</param>
        [OperationContract]
        void AddOne(string key, CounterType type);

        /// <summary>
        /// 增加指定数目的计数。
        /// </summary>
        /// <param name="count">增加的数目。</param>
        [OperationContract]
        void AddCount(string key, CounterType type,int count);

        /// <summary>
        /// 获取指定资源的某个计数器的当前计数。
        /// </summary>
        /// <returns>计数。</returns>
        [OperationContract(Name="GetCounter1")]
        long GetCounter(string key, CounterType type);

        /// <summary>
        /// 获取指定资源列表、指定类型的计数器的计数。
        /// </summary>
        /// <returns>键值对。键：指定的资源列表；值：指定的资源列表、指定的类型计数器的计数</returns>
        [OperationContract(Name="GetCounter2")]
        IDictionary<string, Counter> GetCounter(object[] keys, CounterType type);

    }
}
