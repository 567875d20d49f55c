/*
 * Declares the WCF contract for favorites. It has one add operation plus overloaded delete and
 * lookup operations that select rows by ID, ID array, user ID or condition string.
 */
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
    /// 用户最爱相关
    /// </summary>
    [ServiceContract]
    public interface IFavorite
    {
        [OperationContract]
        void AddFavorite(Favorite favorite);
        /// <summary>
        /// The suffixed Name values keep the three DelFavorite overloads distinct in the contract;
        /// GetFavorite1 to GetFavorite3 follow the same rule.
        /// </summary>
        [OperationContract(Name="DelFavorite1")]
        void DelFavorite(long id);
        [OperationContract(Name="DelFavorite2")]
        void DelFavorite(long[] arrIDs);
        [OperationContract(Name="DelFavorite3")]
        void DelFavorite(string condition);

        [OperationContract(Name="GetFavorite1")]
        IList<Favorite> GetFavorite(long userID, int pageSize, int page);
        [OperationContract(Name="GetFavorite2")]
        IList<Favorite> GetFavorite(string condition, int pageSize, int page);
        [OperationContract(Name="GetFavorite3")]
        Favorite GetFavorite(long id);
        [OperationContract]
        int GetCount(string condition);
    }
}
