using System;

namespace FenmeNo.BBT.Contract.Enum
{
    /// <summary>
    /// 分组常量值
    /// </summary>
    public static class GroupConst
    {
        /// <summary>
        /// 年份
        /// </summary>
        public static readonly string 年份 = "年份";
        /// <summary>
        /// 资源类型
        /// </summary>
        public static readonly string 资源类型 = "资源类型";
        /// <summary>
        /// 类别
        /// </summary>
        public static readonly string 资源类别 = "资源类别";
        /// <summary>
        /// 资源版本
        /// </summary>
        public static readonly string 资源版本 = "资源版本";
        /// <summary>
        /// 年级
        /// </summary>
        public static readonly string 年级 = "年级";
        /// <summary>
        /// 学科
        /// </summary>
        public static readonly string 学科 = "学科";
        /// <summary>
        /// 地区
        /// </summary>
        public static readonly string 地区 = "地区";
        /// <summary>
        /// 资源标注
        /// </summary>
        public static readonly string 资源标注 = "资源标注";
        /// <summary>
        /// 学历
        /// </summary>
        public static readonly string 学历 = "学历";
        /// <summary>
        /// 单元
        /// </summary>
        public static readonly string 单元 = "单元";

        public static readonly string 节点 = "节点";

        public static readonly string 知识点 = "知识点";

        public static readonly string 栏目 = "栏目";
        /// <summary>
        /// 资源标签
        /// </summary>
        public static readonly string 资源标签 = "RES_LABLE";
        /// <summary>
        /// 资源格式
        /// </summary>
        public static readonly string 资源文件类型 = "RES_FILETYPE";
    }
}
