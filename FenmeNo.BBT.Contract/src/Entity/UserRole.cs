/*
 * Maps a row of table T_UserRole that links a long UserID to an int RoleID, both tagged
 * PrimaryKey, as a change-tracked, serializable entity. Setters record only real changes, and
 * Clone rebuilds the object from the binary string that ToString returns.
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
	[DataTable("T_UserRole")]
	public class UserRole : BaseEntity ,ICloneable
	{
		#region 属性
		private long _UserID;
		/// <summary>
		/// 用户ID
		/// </summary>
		[PrimaryKey]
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
					// Only an unmodified KeepOriginal entity is switched to Modify; other states
					// stay as they are.
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("UserID",value);
				}
			}
		}

		private int _RoleID;
		/// <summary>
		/// 角色ID
		/// </summary>
		[PrimaryKey]
		[DataMember]
		[DataField("RoleID")]
		public int RoleID
		{
			get { return _RoleID; }
			set
			{
				if( _RoleID != value )
				{
					_RoleID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("RoleID",value);
				}
			}
		}
		#endregion

		#region ICloneable 成员

		public object Clone()
		{
			return UserRole.CreateInstance( this.ToString() );
		}

		public static UserRole CreateInstance()
		{
			return new UserRole();
		}

		public static UserRole CreateInstance( string strInfo )
		{
			return SerializableHelper.BinaryDeserialize<UserRole>(strInfo);
		}

		public override string ToString()
		{
			// This string is the input that CreateInstance(string) and Clone expect, not a
			// readable description.
			return SerializableHelper.BinarySerialize( this );
		}

		#endregion
	}
}
