using EWS.Utility.Provider;
using FenmeNo.BBT.Contract.Entity;
using FenmeNo.BBT.Contract.Enum;

namespace FenmeNo.SYSAFEN.Contract.Provider
{
    /// <summary>
    /// ISysDictionaryDAL 的摘要说明
    /// </summary>
    public interface ISysDictionaryDAL : IDAL<SysDictionary>
    {
        /// <summary>
        /// 取最大值
        /// </summary>
        /// <param name="condition">条件</param>
        /// <returns></returns>
        int GetMaxValue(string condition);
    }
}
