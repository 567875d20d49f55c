/*
 * Declares the WCF contract for reading and writing Function entities. Add returns an int, the
 * same type as Function's MID key. The two GetEntity overloads are exposed as GetEntity1 and
 * GetEntity2 so that every operation name in the contract is unique.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.BBT.Contract.IService
{
    [ServiceContract]
    public interface IFunction
    {
        [OperationContract]
        int Add(Function entity);
        [OperationContract]
        void Update(Function entity);
        [OperationContract]
        void UpdateByCase(string updatestatement, string condition);
        [OperationContract]
        void DeleteByID(int ID);
        [OperationContract]
        void DeleteByCase(string condition);
        [OperationContract]
		IList<Function> GetList(string condition, string column, int pageSize, int page, string orderby);        
        [OperationContract]
        IList<Function> GetAllList(string condition);
        [OperationContract(Name="GetEntity1")]
        Function GetEntity(int ID);
        [OperationContract(Name="GetEntity2")]
        Function GetEntity(string condition);
        [OperationContract]
        int CountAll(string where);
    }
}
