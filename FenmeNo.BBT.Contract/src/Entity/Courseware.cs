/*
 * Maps one row of table T_Courseware, with CourseID tagged PrimaryKey, onto a serializable entity
 * whose twelve properties all follow one setter pattern. An equal value is ignored; a different
 * one is stored, a KeepOriginal entity becomes Modify, and with FlagUpdate on, the column name and
 * new value go to SaveChangeField. ToString produces a binary serialized string,
 * CreateInstance(string) turns such a string back into an object, and Clone chains the two.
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
	[DataTable("T_Courseware")]
	public class Courseware : BaseEntity ,ICloneable
	{
		#region 属性
		private long _CourseID;
		/// <summary>
		/// 课件ID
		/// </summary>
		[PrimaryKey]
		[DataMember]
		[DataField("CourseID")]
		public long CourseID
		{
			get { return _CourseID; }
			set
			{
				// Because values are compared first, writing back an unchanged CourseID neither
				// flips EntityState nor records a change.
				if( _CourseID != value )
				{
					_CourseID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					// The string passed here is the same as the DataField column name, and each
					// setter below passes its own column in the same way.
					if( FlagUpdate ) SaveChangeField("CourseID",value);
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

		private int _Dan;
		/// <summary>
		/// 册
		/// </summary>
		[DataMember]
		[DataField("Dan")]
		public int Dan
		{
			get { return _Dan; }
			set
			{
				if( _Dan != value )
				{
					_Dan = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Dan",value);
				}
			}
		}

		private int _Jie;
		/// <summary>
		/// 讲
		/// </summary>
		[DataMember]
		[DataField("Jie")]
		public int Jie
		{
			get { return _Jie; }
			set
			{
				if( _Jie != value )
				{
					_Jie = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Jie",value);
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

		/// <summary>
		/// Type and State are bytes, so they hold 0 to 255; a wider integer must be cast before
		/// assignment, and a cast of 300 gives 44 in an unchecked context or throws in a checked
		/// one.
		/// </summary>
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

		private byte _State;
		/// <summary>
		/// 状态
		/// </summary>
		[DataMember]
		[DataField("State")]
		public byte State
		{
			get { return _State; }
			set
			{
				if( _State != value )
				{
					_State = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("State",value);
				}
			}
		}

		/// <summary>
		/// Starts at DateTime.MinValue because DateTime is a value type; on a fresh instance,
		/// assigning DateTime.MinValue counts as no change and records nothing.
		/// </summary>
		private DateTime _AddDate=DateTime.MinValue;
		/// <summary>
		/// 开始时间
		/// </summary>
		[DataMember]
		[DataField("AddDate")]
		public DateTime AddDate
		{
			get { return _AddDate; }
			set
			{
				if( _AddDate != value )
				{
					_AddDate = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("AddDate",value);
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
				// String != compares contents, so assigning an equal string from another source is
				// ignored, while switching between null and an empty string counts as a change.
				if( _Name != value )
				{
					_Name = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Name",value);
				}
			}
		}

		private string _Extend;
		/// <summary>
		/// 扩展
		/// </summary>
		[DataMember]
		[DataField("Extend")]
		public string Extend
		{
			get { return _Extend; }
			set
			{
				if( _Extend != value )
				{
					_Extend = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("Extend",value);
				}
			}
		}
		#endregion

		#region ICloneable 成员

		public object Clone()
		{
			// Relies on ToString and CreateInstance(string) being exact inverses; changing either
			// format breaks cloning.
			return Courseware.CreateInstance( this.ToString() );
		}

		public static Courseware CreateInstance()
		{
			return new Courseware();
		}

		public static Courseware CreateInstance( string strInfo )
		{
			// Expects a string produced by ToString on a Courseware; what happens with other input
			// is left to SerializableHelper.
			return SerializableHelper.BinaryDeserialize<Courseware>(strInfo);
		}

		public override string ToString()
		{
			// Overrides ToString with the serialized form, so concatenating or logging a
			// Courseware yields that encoded text rather than a readable description.
			return SerializableHelper.BinarySerialize( this );
		}

		#endregion
	}
}
