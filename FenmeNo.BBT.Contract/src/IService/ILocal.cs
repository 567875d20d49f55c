/*
 * Declares the WCF contract for Local entities, shaped like IFunction: int IDs, add, update,
 * delete by ID or by condition, paged and full lists, and a count.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.BBT.Contract.IService
{
    [ServiceContract]
    public interface ILocal
    {
        [OperationContract]
        int Add(Local entity);
        [OperationContract]
        void Update(Local entity);
        [OperationContract]
        void UpdateByCase(string updatestatement, string condition);
        [OperationContract]
        void DeleteByID(int ID);
        [OperationContract]
        void DeleteByCase(string condition);
        [OperationContract]
        IList<Local> GetList(string condition, string column, int pageSize, int page, string orderby);        
        [OperationContract]
        IList<Local> GetAllList(string condition);
        /// <summary>
        /// GetEntity1 and GetEntity2 give the two overloads distinct contract names.
        /// </summary>
        [OperationContract(Name="GetEntity1")]
        Local GetEntity(int ID);
        [OperationContract(Name="GetEntity2")]
        Local GetEntity(string condition);
        [OperationContract]
        int CountAll(string where);
    }
}
