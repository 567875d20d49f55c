/*
 * Holds one row of table T_DownloadLog as a serializable entity; ID is marked as the primary key,
 * and seven more properties map to columns through DataField attributes. Each setter skips a value
 * equal to the current one. Otherwise it stores the value, turns a Persistent entity Dirty, and,
 * when FlagUpdate is set, reports the column name and value to SaveChangeField in the base class.
 * ToString serializes the entity to a string through SerializableHelper, CreateInstance(string)
 * reverses that, and Clone chains the two.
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
    /// 实体类 DownloadLog 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
	[Serializable, DataTable("T_DownloadLog"), DataContract()]
	public class DownloadLog : EWS.Utility.BaseEntity, ICloneable
	{
			
		private long _ID;
		private long _ResID;
		private long _UserID;
		/// <summary>
		/// Defaults to DateTime.MinValue, so an entity whose download date was never set reports
		/// that value.
		/// </summary>
		private DateTime _DownDate = DateTime.MinValue;
		private long _SchoolID;
		private string _FtpIP;
		private string _FilePath;
		private byte _State;
        /// <summary>
        /// ID
        /// </summary>
        [PrimaryKey,DataField("ID"), DataMember()]
        public long ID
		{
			get{ return _ID; }
			set{
				// The key property behaves like the others: giving a persistent entity a different
				// ID marks it Dirty and, with FlagUpdate on, records the change under "ID".
				if(_ID != value)
				{
					_ID = value;

					// Entities in any state other than Persistent keep their state here, so only
					// an already persisted entity is flagged Dirty by a change.
					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					// SaveChangeField is reached only after the value actually changed and only
					// while FlagUpdate is true; otherwise the change is just stored in the field.
					if(FlagUpdate)
					{
						base.SaveChangeField("ID",value);
					}
				}
			}
		}
        /// <summary>
        /// ResID
        /// </summary>
        [DataField("ResID"), DataMember()]
        public long ResID
		{
			get{ return _ResID; }
			set{
				if(_ResID != value)
				{
					_ResID = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("ResID",value);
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
        /// DownDate
        /// </summary>
        [DataField("DownDate"), DataMember()]
        public DateTime DownDate
		{
			get{ return _DownDate; }
			set{
				if(_DownDate != value)
				{
					_DownDate = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("DownDate",value);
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
        /// FtpIP
        /// </summary>
        [DataField("FtpIP"), DataMember()]
        public string FtpIP
		{
			get{ return _FtpIP; }
			set{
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
        /// <summary>
        /// FilePath
        /// </summary>
        [DataField("FilePath"), DataMember()]
        public string FilePath
		{
			get{ return _FilePath; }
			set{
				// String comparison is by content, so setting an equal path is ignored, while null
				// versus an empty string counts as a change.
				if(_FilePath != value)
				{
					_FilePath = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("FilePath",value);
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
					// State is a byte, so the values it can hold run from 0 to 255.
					_State = value;

					if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
					if(FlagUpdate)
					{
						base.SaveChangeField("State",value);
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
			// Produces the copy by serializing this entity with ToString and handing that string
			// to CreateInstance(string); the result is typed as object.
			return CreateInstance(this.ToString());
		}
		/// <summary>
		/// 创建实体对象。
		/// </summary>
		public static DownloadLog CreateInstance()
		{
			return new DownloadLog();
		}

		/// <summary>
		/// 创建实体对象。（参数：实体对象的序列化字符串）
		/// </summary>
		/// <param name="strInfo">实体对象的序列化字符串</param>
		public static DownloadLog CreateInstance(string strInfo)
		{
			// Expects a string produced by ToString; the entity returned is whatever
			// BinaryDeserialize reconstructs from it.
			return SerializableHelper.BinaryDeserialize<DownloadLog>(strInfo);
		}

		/// <summary>
		/// 重写 Object 的方法 ToString ，将对象序列化一个字符串。
		/// </summary>
		public override string ToString()
		{
			// Because ToString is overridden to serialize, any string formatting of a DownloadLog
			// yields the serialized text.
			return EWS.Utility.ToolBox.SerializableHelper.BinarySerialize(this);
		}
		#endregion

		#endregion

	}
}
