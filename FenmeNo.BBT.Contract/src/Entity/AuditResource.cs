/*
 * Holds one row of table T_AuditResource as a serializable entity with seven properties, each
 * mapped to a column through its DataField attribute. Every setter follows the same path. It
 * ignores a value equal to the current one; otherwise it stores the value, moves a Persistent
 * entity to Dirty, and, when FlagUpdate is on, passes the column name and value to the base
 * class's SaveChangeField. ToString and CreateInstance(string) turn the entity into a string and
 * back, and Clone relies on that pair. No property here carries the PrimaryKey attribute.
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
    /// 实体类 AuditResource 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
	[Serializable, DataTable("T_AuditResource"), DataContract()]
	public class AuditResource : EWS.Utility.BaseEntity, ICloneable
	{
			
		private long _QRID;
		private long _SRID;
		private long _SchoolID;
		/// <summary>
		/// Starts at DateTime.MinValue, so an entity that was never given a time reports that
		/// value.
		/// </summary>
		private DateTime _AddTime = DateTime.MinValue;
		private long _UserID;
		private byte _State;
		private string _FtpIP;
        /// <summary>
        /// QRID
        /// </summary>
        [DataField("QRID"), DataMember()]
        public long QRID
		{
			get{ return _QRID; }
			set{
				// Assigning the value already held exits here, so EntityState is left alone and no
				// change is recorded for the field.
				if(_QRID != value)
				{
					_QRID = value;

					// Only the Persistent state becomes Dirty; an entity in any other state keeps
					// it, so filling in a fresh entity does not mark it Dirty.
					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					// The name passed to SaveChangeField is the same string as the property's
					// DataField column, and every setter keeps the two identical.
					if(FlagUpdate)
					{
						base.SaveChangeField("QRID",value);
					}
				}
			}
		}
        /// <summary>
        /// SRID
        /// </summary>
        [DataField("SRID"), DataMember()]
        public long SRID
		{
			get{ return _SRID; }
			set{
				if(_SRID != value)
				{
					_SRID = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("SRID",value);
					}
				}
			}
		}
        /// <summary>
        /// SchoolID
        /// </summary>
        [DataField("SchoolID"), DataMember()]
        public long SchoolID
		{
			get{ return _SchoolID; }
			set{
				if(_SchoolID != value)
				{
					_SchoolID = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("SchoolID",value);
					}
				}
			}
		}
        /// <summary>
        /// AddTime
        /// </summary>
        [DataField("AddTime"), DataMember()]
        public DateTime AddTime
		{
			get{ return _AddTime; }
			set{
				if(_AddTime != value)
				{
					_AddTime = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("AddTime",value);
					}
				}
			}
		}
        /// <summary>
        /// UserID
        /// </summary>
        [DataField("UserID"), DataMember()]
        public long UserID
		{
			get{ return _UserID; }
			set{
				if(_UserID != value)
				{
					_UserID = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("UserID",value);
					}
				}
			}
		}
        /// <summary>
        /// State
        /// </summary>
        [DataField("State"), DataMember()]
        public byte State
		{
			get{ return _State; }
			set{
				if(_State != value)
				{
					_State = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("State",value);
					}
				}
			}
		}
        /// <summary>
        /// FtpIP
        /// </summary>
        [DataField("FtpIP"), DataMember()]
        public string FtpIP
		{
			get{ return _FtpIP; }
			set{
				// For strings, != compares contents, so an equal string is ignored, while a change
				// between null and an empty string counts as a new value.
				if(_FtpIP != value)
				{
					_FtpIP = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("FtpIP",value);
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
			// Copies by round-tripping through ToString and CreateInstance(string); the clone is
			// whatever BinaryDeserialize rebuilds from that string, returned as object.
			return CreateInstance(this.ToString());
		}
		/// <summary>
		/// 创建实体对象。
		/// </summary>
		public static AuditResource CreateInstance()
		{
			return new AuditResource();
		}

		/// <summary>
		/// 创建实体对象。（参数：实体对象的序列化字符串）
		/// </summary>
		/// <param name="strInfo">实体对象的序列化字符串</param>
		public static AuditResource CreateInstance(string strInfo)
		{
			return SerializableHelper.BinaryDeserialize<AuditResource>(strInfo);
		}

		/// <summary>
		/// 重写 Object 的方法 ToString ，将对象序列化一个字符串。
		/// </summary>
		public override string ToString()
		{
			// ToString returns the binary-serialized form, so formatting or logging the entity
			// yields that serialized text, not a readable description.
			return EWS.Utility.ToolBox.SerializableHelper.BinarySerialize(this);
		}
		#endregion

		#endregion

	}
}
