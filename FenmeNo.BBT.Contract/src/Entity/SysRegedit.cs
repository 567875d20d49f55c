/*
 * Represents one row of table T_SysRegedit, with ID tagged PrimaryKey, as a change-tracked,
 * serializable entity whose Value is a string kept beside a byte DataType. Every setter follows
 * the same steps: skip equal values, assign, promote KeepOriginal to Modify, then report the
 * column to SaveChangeField when FlagUpdate is set. Clone serializes the entity to the ToString
 * string and reads it back.
 */
using System;

using EWS.Utility.Attributes;
using EWS.Utility;
using EWS.Utility.ToolBox;
using EWS.Utility.Enumerations;
using System.Runtime.Serialization;

namespace FenmeNo.BBT.Contract.Entity
{
	[Serializable]
	[DataContract]
	[DataTable("T_SysRegedit")]
	public class SysRegedit : BaseEntity ,ICloneable
	{
		#region 属性
		private int _ID;
		/// <summary>
		/// ID
		/// </summary>
		[PrimaryKey]
		[DataMember]
		[DataField("ID")]
		public int ID
		{
			get { return _ID; }
			set
			{
				// Without this check, every write, even an identical one, would mark the entity
				// modified and record a change.
				if( _ID != value )
				{
					_ID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("ID",value);
				}
			}
		}

		private string _Cate;
		/// <summary>
		/// 分类
		/// </summary>
		[DataMember]
		[DataField("Cate")]
		public string Cate
		{
			get { return _Cate; }
			set
			{
				if( _Cate != value )
				{
					_Cate = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Cate",value);
				}
			}
		}

		private string _Key;
		/// <summary>
		/// 标识
		/// </summary>
		[DataMember]
		[DataField("Key")]
		public string Key
		{
			get { return _Key; }
			set
			{
				if( _Key != value )
				{
					_Key = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Key",value);
				}
			}
		}

		/// <summary>
		/// DataType is a byte, so it holds 0 to 255; it is stored independently of Value, and
		/// neither setter checks one against the other.
		/// </summary>
		private byte _DataType;
		/// <summary>
		/// 数据类型
		/// </summary>
		[DataMember]
		[DataField("DataType")]
		public byte DataType
		{
			get { return _DataType; }
			set
			{
				if( _DataType != value )
				{
					_DataType = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("DataType",value);
				}
			}
		}

		private string _Value;
		/// <summary>
		/// 值
		/// </summary>
		[DataMember]
		[DataField("Value")]
		public string Value
		{
			get { return _Value; }
			set
			{
				// Comparison is by string content, so null and an empty string count as different
				// values.
				if( _Value != value )
				{
					_Value = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Value",value);
				}
			}
		}

		private string _Remark;
		/// <summary>
		/// 说明
		/// </summary>
		[DataMember]
		[DataField("Remark")]
		public string Remark
		{
			get { return _Remark; }
			set
			{
				if( _Remark != value )
				{
					_Remark = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Remark",value);
				}
			}
		}
		#endregion

		#region ICloneable 成员

		public object Clone()
		{
			// Clone goes through ToString, so the override below must keep returning the
			// serialized form.
			return SysRegedit.CreateInstance( this.ToString() );
		}

		public static SysRegedit CreateInstance()
		{
			return new SysRegedit();
		}

		public static SysRegedit CreateInstance( string strInfo )
		{
			// Expects text from ToString; any other input is handled however
			// SerializableHelper.BinaryDeserialize handles it.
			return SerializableHelper.BinaryDeserialize<SysRegedit>(strInfo);
		}

		public override string ToString()
		{
			return SerializableHelper.BinarySerialize( this );
		}

		#endregion
	}
}
