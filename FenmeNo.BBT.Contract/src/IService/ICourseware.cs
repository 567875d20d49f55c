/*
 * Declares the WCF service contract for Courseware records and for links between a courseware ID
 * and resource IDs. Overloads that share a C# name get distinct Name values such as AddTraceClass1
 * and AddTraceClass2, because a WCF contract cannot expose two operations with the same name.
 * Renaming one of these changes the operation clients call.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.BBT.Contract.IService
{
    [ServiceContract]
    public interface ICourseware
    {
        [OperationContract]
        long Add(Courseware entity);
        /// <summary>
        /// Both arguments are plain strings, so the caller supplies the update text and the filter
        /// text directly.
        /// </summary>
        [OperationContract]
        void UpdateByCase(string updatestatement, string condition);
        [OperationContract]
        void DeleteByID(long id);
        [OperationContract]
        void DeleteByCase(string condition);
        [OperationContract]
        IList<Courseware> GetList(string condition, string column, int pageSize, int page, string orderby);
        //__本人课件列表
        [OperationContract]
        IList<Courseware> GetUserCoursewareList(long userid, string column, int pageSize, int page, string orderby);
        [OperationContract]
        IList<Courseware> GetAllCoursewareList(string condition);
        [OperationContract]
        IList<Courseware> GetUserAllCourseware(Int64 userid);
        [OperationContract]
        Courseware GetEntity(string condition);
        [OperationContract]
        int CountAll(string where);


        [OperationContract(Name="AddTraceClass1")]
        void AddTraceClass(long CourseID, long resid);
        [OperationContract(Name = "AddTraceClass2")]
        void AddTraceClass(long CourseID, long[] RIDs);
        [OperationContract(Name = "DelTraceClass1")]
        void DelTraceClass(long CourseID);
        [OperationContract(Name = "DelTraceClass2")]
        void DelTraceClass(long[] CourseIDS);
        [OperationContract]
        int CountTraceClass(string condition);
        /// <summary>
        /// GetResourceIDS1 takes one courseware ID and GetResourceIDS2 an array of them; both
        /// return a flat array of long resource IDs.
        /// </summary>
        [OperationContract(Name = "GetResourceIDS1")]
        long[] GetResourceIDS(long CourseID);
        [OperationContract(Name = "GetResourceIDS2")]
        long[] GetResourceIDS(long[] CourseIDs);
    }
}
