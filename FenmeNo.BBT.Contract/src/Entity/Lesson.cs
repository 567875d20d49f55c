/*
 * Maps a row of table T_Lesson onto a serializable entity with six tracked properties. Each setter
 * stores only a differing value, moves KeepOriginal to Modify and, with FlagUpdate on, hands the
 * column and value to SaveChangeField. The ICloneable region converts the entity to and from its
 * binary string form.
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
	[DataTable("T_Lesson")]
	public class Lesson : BaseEntity ,ICloneable
	{
		#region 属性
		private long _ID;
		/// <summary>
		/// ID
		/// </summary>
		[DataMember]
		[DataField("ID")]
		public long ID
		{
			get { return _ID; }
			set
			{
				// Because of this comparison, assigning the current ID again leaves the entity's
				// state and its change record as they were.
				if( _ID != value )
				{
					_ID = value;
					// A state other than KeepOriginal is not overwritten here, so this line only
					// marks an unmodified entity as edited.
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("ID",value);
				}
			}
		}

		private long _UserID;
		/// <summary>
		/// 用户ID
		/// </summary>
		[DataMember]
		[DataField("UserID")]
		public long UserID
		{
			get { return _UserID; }
			set
			{
				if( _UserID != value )
				{
					_UserID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("UserID",value);
				}
			}
		}

		private int _Grade;
		/// <summary>
		/// 年级
		/// </summary>
		[DataMember]
		[DataField("Grade")]
		public int Grade
		{
			get { return _Grade; }
			set
			{
				if( _Grade != value )
				{
					_Grade = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Grade",value);
				}
			}
		}

		private int _Version;
		/// <summary>
		/// 版本
		/// </summary>
		[DataMember]
		[DataField("Version")]
		public int Version
		{
			get { return _Version; }
			set
			{
				if( _Version != value )
				{
					_Version = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Version",value);
				}
			}
		}

		/// <summary>
		/// Defaults to DateTime.MinValue, so a Lesson whose AddTime was never set carries that
		/// minimum date into serialization.
		/// </summary>
		private DateTime _AddTime=DateTime.MinValue;
		/// <summary>
		/// 创建时间
		/// </summary>
		[DataMember]
		[DataField("AddTime")]
		public DateTime AddTime
		{
			get { return _AddTime; }
			set
			{
				if( _AddTime != value )
				{
					_AddTime = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("AddTime",value);
				}
			}
		}

		private int _Subject;
		/// <summary>
		/// 科目
		/// </summary>
		[DataMember]
		[DataField("Subject")]
		public int Subject
		{
			get { return _Subject; }
			set
			{
				if( _Subject != value )
				{
					_Subject = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Subject",value);
				}
			}
		}
		#endregion

		#region ICloneable 成员

		public object Clone()
		{
			// The clone is rebuilt from ToString's output, which only works while ToString returns
			// the serialized form.
			return Lesson.CreateInstance( this.ToString() );
		}

		public static Lesson CreateInstance()
		{
			return new Lesson();
		}

		public static Lesson CreateInstance( string strInfo )
		{
			return SerializableHelper.BinaryDeserialize<Lesson>(strInfo);
		}

		/// <summary>
		/// Returns the serialized string instead of readable text; both Clone and
		/// CreateInstance(string) depend on this format.
		/// </summary>
		public override string ToString()
		{
			return SerializableHelper.BinarySerialize( this );
		}

		#endregion
	}
}
