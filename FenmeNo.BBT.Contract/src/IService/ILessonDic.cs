/*
 * Declares the WCF contract for LessonDic entries, with int IDs, condition-string queries and
 * paging.
 */
using System.Collections.Generic;
using System.ServiceModel;
using FenmeNo.BBT.Contract.Entity;

namespace FenmeNo.BBT.Contract.IService
{
    [ServiceContract]
    public interface ILessonDic
    {
        [OperationContract]
        int Add(LessonDic entity);
        [OperationContract]
        void Update(LessonDic entity);
        [OperationContract]
        void UpdateByCase(string updatestatement, string condition);
        [OperationContract]
        void DeleteByID(int ID);
        [OperationContract]
        void DeleteByCase(string condition);
        [OperationContract]
		IList<LessonDic> GetList(string condition, string column, int pageSize, int page, string orderby);        
        [OperationContract]
        IList<LessonDic> GetAllList(string condition);
        [OperationContract(Name="GetEntity1")]
        LessonDic GetEntity(int ID);
        [OperationContract(Name="GetEntity2")]
        LessonDic GetEntity(string condition);
        [OperationContract]
        int CountAll(string where);
        /// <summary>
        /// Takes the six hierarchy levels in DictRelation's column order (Subject, Grade, Version,
        /// Dan, Jie, Dian) plus a category ID, and returns a path as a string.
        /// </summary>
        [OperationContract]
        string GetDicUpfilePath(int subject,int grade,int version,int dan,int jie,int dian,int cateid);
    }   
}
