/*
 * Holds a row of table T_SysDictionary as an entity with six properties, of which only ID is
 * tagged PrimaryKey. Each setter returns early on an unchanged value; otherwise it marks the
 * entity as modified and reports the column through SaveChangeField. The ICloneable region moves
 * the entity through its binary serialized string.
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
	[DataTable("T_SysDictionary")]
	public class SysDictionary : BaseEntity ,ICloneable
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
				// Comparing before assigning keeps a same-value write from marking the entity
				// modified.
				if( _ID != value )
				{
					_ID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("ID",value);
				}
			}
		}

		private int _PID;
		/// <summary>
		/// 父ID
		/// </summary>
		[DataMember]
		[DataField("PID")]
		public int PID
		{
			get { return _PID; }
			set
			{
				if( _PID != value )
				{
					_PID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("PID",value);
				}
			}
		}

		private string _Name;
		/// <summary>
		/// 名称
		/// </summary>
		[DataMember]
		[DataField("Name")]
		public string Name
		{
			get { return _Name; }
			set
			{
				// Setting Name to null when it is already null is ignored, but changing null to an
				// empty string is recorded as a change.
				if( _Name != value )
				{
					_Name = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Name",value);
				}
			}
		}

		private int _Value;
		/// <summary>
		/// 值
		/// </summary>
		[DataMember]
		[DataField("Value")]
		public int Value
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

		private string _Group;
		/// <summary>
		/// 类型
		/// </summary>
		[DataMember]
		[DataField("Group")]
		public string Group
		{
			get { return _Group; }
			set
			{
				if( _Group != value )
				{
					_Group = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Group",value);
				}
			}
		}

		/// <summary>
		/// SortID is a long while ID and PID are int, so sort numbers beyond the int range fit here
		/// but not in those two columns.
		/// </summary>
		private long _SortID;
		/// <summary>
		/// 排序
		/// </summary>
		[DataMember]
		[DataField("SortID")]
		public long SortID
		{
			get { return _SortID; }
			set
			{
				if( _SortID != value )
				{
					_SortID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("SortID",value);
				}
			}
		}
		#endregion

		#region ICloneable 成员

		public object Clone()
		{
			return SysDictionary.CreateInstance( this.ToString() );
		}

		public static SysDictionary CreateInstance()
		{
			return new SysDictionary();
		}

		public static SysDictionary CreateInstance( string strInfo )
		{
			// Reads the string written by ToString; the two must stay in step for Clone to work.
			return SerializableHelper.BinaryDeserialize<SysDictionary>(strInfo);
		}

		public override string ToString()
		{
			// Makes ToString return the binary serialized form, so the text is meant for
			// CreateInstance(string) rather than for display.
			return SerializableHelper.BinarySerialize( this );
		}

		#endregion
	}
}
