/*
 * Maps one row of table T_RoleFunction, pairing an int RoleID with an int FunctionID, and both
 * properties are tagged PrimaryKey. Setters track edits through EntityState and SaveChangeField,
 * and Clone copies the entity through the binary string form returned by ToString.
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
	[DataTable("T_RoleFunction")]
	public class RoleFunction : BaseEntity ,ICloneable
	{
		#region 属性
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
				// Equal values are ignored, so reassigning the same RoleID records no change and
				// leaves EntityState as it was.
				if( _RoleID != value )
				{
					_RoleID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("RoleID",value);
				}
			}
		}

		private int _FunctionID;
		/// <summary>
		/// 功能ID
		/// </summary>
		[PrimaryKey]
		[DataMember]
		[DataField("FunctionID")]
		public int FunctionID
		{
			get { return _FunctionID; }
			set
			{
				if( _FunctionID != value )
				{
					_FunctionID = value;
					if( EntityState == EntityState.KeepOriginal ) EntityState = EntityState.Modify;
					if( FlagUpdate ) SaveChangeField("FunctionID",value);
				}
			}
		}
		#endregion

		#region ICloneable 成员

		public object Clone()
		{
			// This works only while ToString returns what CreateInstance(string) reads.
			return RoleFunction.CreateInstance( this.ToString() );
		}

		public static RoleFunction CreateInstance()
		{
			return new RoleFunction();
		}

		public static RoleFunction CreateInstance( string strInfo )
		{
			return SerializableHelper.BinaryDeserialize<RoleFunction>(strInfo);
		}

		public override string ToString()
		{
			return SerializableHelper.BinarySerialize( this );
		}

		#endregion
	}
}
