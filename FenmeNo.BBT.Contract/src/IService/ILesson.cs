/*
 * Declares the WCF contract for Lesson records, which use long IDs and can be selected by user ID
 * or by condition strings.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.BBT.Contract.IService
{
    [ServiceContract]
    public interface ILesson
    {
        /// <summary>
        /// Add returns nothing, so a caller that needs the stored record has to look it up
        /// afterwards.
        /// </summary>
        [OperationContract]
        void Add(Lesson entity);
        [OperationContract]
        void UpdateByCase(string updatestatement, string condition);
        [OperationContract]
        void DeleteByID(long id);
        [OperationContract]
        void DeleteByCase(string condition);
        [OperationContract]
        IList<Lesson> GetList(string condition, string column, int pageSize, int page, string orderby);
        //__本人课件列表
        [OperationContract]
        IList<Lesson> GetUserLessonList(Int64 userid, string column, int pageSize, int page, string orderby);
        [OperationContract]
        IList<Lesson> GetAllLessonList(string condition);
        [OperationContract]
        IList<Lesson> GetUserAllLesson(Int64 userid);
        /// <summary>
        /// GetEntity returns a single Lesson for a condition string; this contract has no lookup by
        /// ID.
        /// </summary>
        [OperationContract]
        Lesson GetEntity(string condition);
        [OperationContract]
        int CountAll(string where);
    }
}
