/*
 * Describes one role row tied to a school by SchoolID, with the same self-tracking setters as the
 * other entities. A setter that gets a new value stores it and promotes an Unchanged role to
 * Modified. If FlagUpdate is on, it also hands the column name and value to SaveChangeField.
 * ToString serializes the whole role to binary text, and Clone and CreateInstance(string) read
 * that text back.
 */
using System;
using System.Runtime.Serialization;
using System.ServiceModel;
using EWS.Utility;
using EWS.Utility.Attributes;
using FenmeNo.BBT.Contract;

namespace FenmeNo.BBT.Contract.Entity
{
	/// <summary>
	///  角色
	/// </summary>
	[DataTable("T_Roles")]
	[DataContract]
    [Serializable()]
	public class Roles:BaseEntity, ICloneable
	{
		#region 创建实体
		/// <summary>
		/// 创建实体实例
		/// </summary>
		public static Roles CreateInstance()
		{
			// No setter runs, so the new role's AddTime stays at DateTime.MinValue until it is
			// assigned.
			return new Roles();
		}

		/// <summary>
		/// 通过字符串信息创建实体的实例
		/// </summary>
		/// <param name="strInfo">字符串信息</param>
		public static Roles CreateInstance(string strInfo)
		{
			return EWS.Utility.ToolBox.SerializableHelper.BinaryDeserialize<Roles>(strInfo);
		}

		#endregion

		#region 成员变量
		private int _RoleID;
		private long _SchoolID;
		private string _RoleName;
		private string _Description;
		/// <summary>
		/// Starts at default(DateTime), i.e. DateTime.MinValue, so assigning DateTime.MinValue to a
		/// fresh role matches the stored value and the setter ignores it.
		/// </summary>
		private DateTime _AddTime = default(DateTime);
		private byte _State;
		#endregion

		#region 成员属性
		
		/// <summary>
		/// 角色ID
		/// </summary>
		[DataField("RoleID")]
		[PrimaryKey]
		[DataMember]
		public int RoleID{
			get{ return _RoleID;}
			set
			{
				if (_RoleID != value)
				{
					_RoleID = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("RoleID", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 学校ID
		/// </summary>
		[DataField("SchoolID")]
		[DataMember]
		public long SchoolID{
			get{ return _SchoolID;}
			set
			{
				// An Unchanged role whose SchoolID goes from 10 to 12 becomes Modified, and with
				// FlagUpdate on, SaveChangeField receives "SchoolID" with 12.
				if (_SchoolID != value)
				{
					_SchoolID = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("SchoolID", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 角色名称
		/// </summary>
		[DataField("RoleName")]
		[DataMember]
		public string RoleName{
			get{ return _RoleName;}
			set
			{
				// Null and empty names differ under !=, so changing a null RoleName to an empty
				// string still marks the role modified.
				if (_RoleName != value)
				{
					_RoleName = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("RoleName", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 描述
		/// </summary>
		[DataField("Description")]
		[DataMember]
		public string Description{
			get{ return _Description;}
			set
			{
				if (_Description != value)
				{
					_Description = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Description", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 添加时间
		/// </summary>
		[DataField("AddTime")]
		[DataMember]
		public DateTime AddTime{
			get{ return _AddTime;}
			set
			{
				// DateTime inequality compares ticks and ignores Kind, so a value with the same
				// ticks but a different Kind counts as no change and is not recorded.
				if (_AddTime != value)
				{
					_AddTime = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("AddTime", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 状态  2隐藏 1显示
		/// </summary>
		[DataField("State")]
		[DataMember]
		public byte State{
			get{ return _State;}
			set
			{
				if (_State != value)
				{
					_State = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("State", value);
					}
				}
			}
		}
		#endregion

		#region 成员方法
		/// <summary>
		/// 克隆实体
		/// </summary>
		/// <returns>实体</returns>
		public object Clone()
		{
			// Depends on ToString returning the serialized form; overriding ToString for display
			// would stop cloning from working.
			return CreateInstance(this.ToString());
		}

		/// <summary>
		/// 序列化为字符串
		/// </summary>
		/// <returns>序列化字符串</returns>
		public override string ToString()
		{
			return EWS.Utility.ToolBox.SerializableHelper.BinarySerialize(this);
		}
		#endregion
	}

}
