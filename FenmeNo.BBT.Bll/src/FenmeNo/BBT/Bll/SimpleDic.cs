/*
 * Base for cached code-to-name lookups. Each subclass sets level in InitParam, and the first
 * GetValue call fetches that level's entries from the service once and keeps them for the life of
 * the object.
 */
using System.Collections.Generic;
using FenmeNo.BBT.API.Contract;
using FenmeNo.BBT.API.Contract.Entity;

namespace FenmeNo.BBT.Bll
{
    public abstract class SimpleDic
    {
        /// <summary>字典的级别（学科=1…知识点=6）</summary>
        protected int level;

        private Dictionary<int, string> values = null;

        protected SimpleDic()
        {
            InitParam();
        }

        protected abstract void InitParam();

        /// <summary>取编号的名称，没有时返回空串</summary>
        public string GetValue(int key)
        {
            lock (this)
            {
                // Loading happens under the lock, so concurrent first callers fetch only once. If
                // GetDictionary throws, values stays null and the next call tries again.
                if (values == null)
                {
                    Dictionary<int, string> dic = new Dictionary<int, string>();
                    foreach (KeyValue item in WCFHelper.Instance.APIService.GetDictionary(level))
                    {
                        // A key that is repeated in the reply keeps its last value.
                        dic[item.Key] = item.Value;
                    }
                    values = dic;
                }
            }
            string value;
            return values.TryGetValue(key, out value) ? value : string.Empty;
        }
    }
}
