/*
 * Declares the WCF contract for Roles with int IDs. Add returns an int, deletes and lookups work
 * by ID or by condition string, and lists come paged or whole.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.BBT.Contract.IService
{
    [ServiceContract]
    public interface IRoles
    {
        [OperationContract]
        int Add(Roles entity);
        [OperationContract]
        void Update(Roles entity);
        [OperationContract]
        void UpdateByCase(string updatestatement, string condition);
        [OperationContract]
        void DeleteByID(int ID);
        [OperationContract]
        void DeleteByCase(string condition);
        [OperationContract]
		IList<Roles> GetList(string condition, string column, int pageSize, int page, string orderby);        
        [OperationContract]
        IList<Roles> GetAllList(string condition);
        [OperationContract(Name="GetEntity1")]
        Roles GetEntity(int ID);
        [OperationContract(Name="GetEntity2")]
        Roles GetEntity(string condition);
        /// <summary>
        /// Takes a filter string named where and returns the count as an int.
        /// </summary>
        [OperationContract]
        int CountAll(string where);
    }
}
