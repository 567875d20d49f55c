/*
 * Holds one producer row as a serializable data-contract entity that tracks its own edits. Each
 * property setter ignores a value equal to the current one. Otherwise it stores the value, moves
 * an Unchanged entity to Modified and, while FlagUpdate is set, passes the column name and new
 * value to SaveChangeField. Clone and the string overload of CreateInstance both go through
 * ToString, so copying an entity is a binary serialize followed by a deserialize of that text.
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
	///  出品方
	/// </summary>
	[DataTable("T_Factory")]
	[DataContract]
    [Serializable()]
	public class Factory:BaseEntity, ICloneable
	{
		#region 创建实体
		/// <summary>
		/// 创建实体实例
		/// </summary>
		public static Factory CreateInstance()
		{
			// Returns a bare instance whose fields hold their defaults (0 for the numbers, null
			// for the strings); none of this class's setters run, so no change is recorded.
			return new Factory();
		}

		/// <summary>
		/// 通过字符串信息创建实体的实例
		/// </summary>
		/// <param name="strInfo">字符串信息</param>
		public static Factory CreateInstance(string strInfo)
		{
			// Expects text produced by ToString on a Factory, since that is the only producer of
			// this format in the class.
			return EWS.Utility.ToolBox.SerializableHelper.BinaryDeserialize<Factory>(strInfo);
		}

		#endregion

		#region 成员变量
		private int _FactoryID;
		private long _SortID;
		private string _Name;
		private string _Logo;
		private string _Describe;
		#endregion

		#region 成员属性
		
		/// <summary>
		/// 制造商ID
		/// </summary>
		[DataField("FactoryID")]
		[PrimaryKey]
		[DataMember]
		public int FactoryID{
			get{ return _FactoryID;}
			set
			{
				// An equal assignment returns early, so writing back the value just read
				// (FactoryID 5 over 5) leaves both EntityState and the change list untouched.
				if (_FactoryID != value)
				{
					_FactoryID = value;
					// Only Unchanged is promoted; an entity in any other state keeps that state,
					// so further edits do not alter it.
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("FactoryID", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 排序ID
		/// </summary>
		[DataField("SortID")]
		[DataMember]
		public long SortID{
			get{ return _SortID;}
			set
			{
				if (_SortID != value)
				{
					_SortID = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("SortID", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 名称
		/// </summary>
		[DataField("Name")]
		[DataMember]
		public string Name{
			get{ return _Name;}
			set
			{
				if (_Name != value)
				{
					_Name = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Name", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// Logo
		/// </summary>
		[DataField("Logo")]
		[DataMember]
		public string Logo{
			get{ return _Logo;}
			set
			{
				if (_Logo != value)
				{
					_Logo = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Logo", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 描述
		/// </summary>
		[DataField("Describe")]
		[DataMember]
		public string Describe{
			get{ return _Describe;}
			set
			{
				if (_Describe != value)
				{
					_Describe = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Describe", value);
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
