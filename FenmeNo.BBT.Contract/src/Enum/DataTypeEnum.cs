namespace FenmeNo.BBT.Contract.Enum
{
    
    /// <summary>
    /// 资源目录-资源类型
    /// </summary>
    public enum DataTypeEnum : int
    {
        /// <summary>
        /// 数字型
        /// </summary>
        数字型 = 1,
        /// <summary>
        /// 字符型
        /// </summary>
        字符型 =2
    }
}
