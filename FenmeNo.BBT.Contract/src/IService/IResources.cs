/*
 * Declares the WCF contract for resources and two related record sets, download logs and audit
 * entries. Resource IDs are long throughout, and every overloaded operation carries an explicit
 * Name so that no two operations share a name. Lookups take either free-form condition strings or
 * the six hierarchy levels Subject to Dian plus ResourcesCate and ResourcesSate values.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;
using FenmeNo.BBT.Contract.Enum;

namespace FenmeNo.BBT.Contract.IService
{
    /// <summary>
    /// 资源相关
    /// </summary>
    [ServiceContract]
    public interface IResources
    {
        [OperationContract]
        long AddResource(Resources res);
        /// <summary>
        /// AddTuiResource has the same signature as AddResource, so clients tell the two apart only
        /// by operation name.
        /// </summary>
        [OperationContract]
        long AddTuiResource(Resources res);
        [OperationContract(Name="DeleteResourceByID")]
        void DeleteResource(long resID);
        [OperationContract(Name = "DeleteResourceByIDs")]
        void DeleteResource(long[] resIDs);
        [OperationContract(Name = "DeleteResourceByCase")]
        void DeleteResource(string condtion);
        [OperationContract]
        void AuditResource(long resID);
        [OperationContract]
        void NoPassResource(long resID);
        [OperationContract]
        void RecommendResource(long resID);
        [OperationContract]
        void NoRecommendResource(long resID);
        [OperationContract(Name="UpdateResource1")]
        void UpdateResource(Resources res);
        [OperationContract(Name="UpdateResource2")]
        void UpdateResource(string updatestatement, string condition);
        [OperationContract(Name="GetResource1")]
        IList<Resources> GetResource(string condition, string columns, int pageSize, int page, string orderby);
        /// <summary>
        /// Filters by the six hierarchy integers in DictRelation's column order, plus a category, a
        /// state and a key string, and pages like GetResource1. SourceCountAll2 takes the same
        /// filters without the paging and column arguments.
        /// </summary>
        [OperationContract(Name="GetResource2")]
        IList<Resources> GetResource(int Subject,int grade,int version,int Dan,int Jie,int Dian,
            ResourcesCate CateID, ResourcesSate state, string columns, int pageSize, int page, string orderby,
            string key);

        [OperationContract(Name="GetResource3")]
        Resources GetResource(long resID);
        [OperationContract(Name="SourceCountAll1")]
        int SourceCountAll(string condition);
        [OperationContract(Name="SourceCountAll2")]
        int SourceCountAll(int Subject,int grade,int version,int Dan,int Jie,int Dian,
            ResourcesCate CateID, ResourcesSate state, string key);

        [OperationContract]
        bool DownloadRes(long resID);

        [OperationContract]
        void AddDownLog(DownloadLog log);
        /// <summary>
        /// The operation is spelled UpdatDownLog, and that spelling is the operation name clients
        /// see.
        /// </summary>
        [OperationContract]
        void UpdatDownLog(string updatestatement, string condition);
        [OperationContract]
        int DownLogCountAll(string condition);
        [OperationContract(Name="DelDownLog1")]
        void DelDownLog(long ID);
        [OperationContract(Name = "DelDownLog2")]
        void DelDownLog(long[] arrIDs);
        [OperationContract]
        DownloadLog GetDownLog(string condition);
    

        [OperationContract]
        IList<DownloadLog> GetDownLogList(string condition, string columns, int pageSize, int page, string orderby);

        [OperationContract]
        IList<DownloadLog> GetAllDownLog(string condition);

        [OperationContract]
        void AddAuditResource(AuditResource res);
        [OperationContract]
        void DelAuditResource(string condition);
        [OperationContract]
        void DelAuditQID(long QRID);
        /// <summary>
        /// DelAuditXID takes both a resource ID and a school ID, while DelAuditQID takes only an
        /// ID.
        /// </summary>
        [OperationContract]
        void DelAuditXID(long XRID, long schoolID);
        [OperationContract]
        void UpdateAuditResource(string updatestatement, string condition);
        [OperationContract]
        AuditResource GetAuditResource(string condition);
        [OperationContract]
        int AuditResourceCountAll(string condition);
    }
}
