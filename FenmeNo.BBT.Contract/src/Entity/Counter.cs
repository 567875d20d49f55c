/*
 * Represents one row of table T_Counter as an entity that records its own edits, and gives it a
 * string form used for copying. Each setter acts only when the new value differs from the current
 * one. The string that ToString produces is the one CreateInstance(string) reads back, so Clone is
 * a serialize-then-deserialize round trip.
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
	[DataTable("T_Counter")]
	public class Counter : BaseEntity ,ICloneable
	{
		#region 属性
		private long _ID;
		/// <summary>
		/// 用户
		/// </summary>
		[PrimaryKey]
		[DataMember]
		[DataField("ID")]
		public long ID
		{
			get { return _ID; }
			set
			{
				if( _ID != value )
				{
					_ID = value;
					// Only KeepOriginal is promoted to Modify; any other EntityState value stays
					// unchanged.
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					// This runs after the field is assigned, so SaveChangeField receives the new
					// value together with the same column name used in DataField.
					if( FlagUpdate ) SaveChangeField("ID",value);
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

		private byte _Type;
		/// <summary>
		/// 类型
		/// </summary>
		[DataMember]
		[DataField("Type")]
		public byte Type
		{
			get { return _Type; }
			set
			{
				if( _Type != value )
				{
					_Type = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Type",value);
				}
			}
		}

		private long _Value;
		/// <summary>
		/// 值
		/// </summary>
		[DataMember]
		[DataField("Value")]
		public long Value
		{
			get { return _Value; }
			set
			{
				if( _Value != value )
				{
					_Value = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Value",value);
				}
			}
		}
		#endregion

		#region ICloneable 成员

		public object Clone()
		{
			// The copy is built from the serialized string, so it works only while ToString stays
			// the exact inverse of CreateInstance(string).
			return Counter.CreateInstance( this.ToString() );
		}

		public static Counter CreateInstance()
		{
			return new Counter();
		}

		public static Counter CreateInstance( string strInfo )
		{
			return SerializableHelper.BinaryDeserialize<Counter>(strInfo);
		}

		public override string ToString()
		{
			return SerializableHelper.BinarySerialize( this );
		}

		#endregion
	}
}
