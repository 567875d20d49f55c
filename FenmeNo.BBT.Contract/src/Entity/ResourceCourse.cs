/*
 * Holds one row of table T_ResourceCourse as a serializable entity with two long columns, CourseID
 * and RID; neither is marked as the primary key. Each setter ignores an unchanged value; otherwise
 * it turns a Persistent entity Dirty and, with FlagUpdate on, records the change through
 * SaveChangeField. Clone copies by serializing with ToString and deserializing with
 * CreateInstance(string).
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using EWS.Utility.ToolBox;
using EWS.Utility.Enumerations;
using EWS.Utility.Validator;
using EWS.Utility.Attributes;

namespace FenmeNo.BBT.Contract.Entity
{
    /// <summary>
    /// 实体类 ResourceCourse 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
	[Serializable, DataTable("T_ResourceCourse"), DataContract()]
	public class ResourceCourse : EWS.Utility.BaseEntity, ICloneable
	{
			
		private long _CourseID;
		private long _RID;
        /// <summary>
        /// CourseID
        /// </summary>
        [DataField("CourseID"), DataMember()]
        public long CourseID
		{
			get{ return _CourseID; }
			set{
				// Assigning the current CourseID returns without touching EntityState or recording
				// a change.
				if(_CourseID != value)
				{
					_CourseID = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("CourseID",value);
					}
				}
			}
		}
        /// <summary>
        /// RID
        /// </summary>
        [DataField("RID"), DataMember()]
        public long RID
		{
			get{ return _RID; }
			set{
				if(_RID != value)
				{
					_RID = value;

					// Only a Persistent entity is switched to Dirty; other states are kept.
					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("RID",value);
					}
				}
			}
		}

		#region "扩展方法"

		#region 生成实体实现的扩展方法

		/// <summary>
		/// 复制一个新的实体。
		/// </summary>
		public object Clone()
		{
			// The copy is produced by a serialize and deserialize round trip, not by copying
			// fields directly.
			return CreateInstance(this.ToString());
		}
		/// <summary>
		/// 创建实体对象。
		/// </summary>
		public static ResourceCourse CreateInstance()
		{
			return new ResourceCourse();
		}

		/// <summary>
		/// 创建实体对象。（参数：实体对象的序列化字符串）
		/// </summary>
		/// <param name="strInfo">实体对象的序列化字符串</param>
		public static ResourceCourse CreateInstance(string strInfo)
		{
			return SerializableHelper.BinaryDeserialize<ResourceCourse>(strInfo);
		}

		/// <summary>
		/// 重写 Object 的方法 ToString ，将对象序列化一个字符串。
		/// </summary>
		public override string ToString()
		{
			return EWS.Utility.ToolBox.SerializableHelper.BinarySerialize(this);
		}
		#endregion

		#endregion

	}
}
