/*
 * Provides one shared PointDic that sets the inherited level to 6 and passes point-list lookups
 * straight through to the remote API service.
 */
using System.Collections.Generic;
using FenmeNo.BBT.API.Contract.Entity;
using FenmeNo.BBT.API.Contract;

namespace FenmeNo.BBT.Bll
{
    public class PointDic : SimpleDic
    {
        protected override void InitParam()
        {
            level = 6;
        }

        public static PointDic Instance
        {
            get { return instance; }
        }

        public List<KeyValue> GetDianList(int subject, int grade, int version, int dan, int jie)
        {
            // Returns the service result unchanged, with no caching or argument checks here.
            return WCFHelper.Instance.APIService.GetDianList(subject, grade, version, dan, jie);
        }

        /// <summary>
        /// Built once when the type initializes, so Instance always returns this same object.
        /// </summary>
        private static readonly PointDic instance = new PointDic();
    }
}
