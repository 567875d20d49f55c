/*
 * Declares the WCF contract for RoleFunction rows, which are addressed by a pair of ints, rid and
 * fid, rather than by a single ID.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.BBT.Contract.IService
{
    [ServiceContract]
    public interface IRoleFunction
    {
        [OperationContract]
        void Add(RoleFunction entity);
        [OperationContract]
        void Update(RoleFunction entity);
        /// <summary>
        /// Delete and GetEntity1 both require the rid and fid pair. Add returns void, so no
        /// generated key comes back.
        /// </summary>
        [OperationContract]
        void Delete(int rid, int fid);
        [OperationContract]
        void DeleteByCase(string condition);
        [OperationContract]
		IList<RoleFunction> GetList(string condition, string column, int pageSize, int page, string orderby);        
        [OperationContract]
        IList<RoleFunction> GetAllList(string condition);
        [OperationContract(Name="GetEntity1")]
        RoleFunction GetEntity(int rid, int fid);
        [OperationContract(Name="GetEntity2")]
        RoleFunction GetEntity(string condition);
        [OperationContract]
        int CountAll(string where);
    }
}
