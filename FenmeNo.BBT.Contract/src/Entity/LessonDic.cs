/*
 * Represents one entry of a textbook outline. Subject, Grade, Version, Dan, Jie and Dian place it
 * in the outline, and Level says which depth it sits at. Its tracking matches the other entities:
 * a setter that gets a different value stores it, turns an Unchanged entry into Modified and, when
 * FlagUpdate is true, reports the column name and value through SaveChangeField. Copies and string
 * round trips both use the binary text that ToString produces.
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
	///  课本典(章节目录)
	/// </summary>
	[DataTable("T_LessonDic")]
	[DataContract]
    [Serializable()]
	public class LessonDic:BaseEntity, ICloneable
	{
		#region 创建实体
		/// <summary>
		/// 创建实体实例
		/// </summary>
		public static LessonDic CreateInstance()
		{
			// Fields start at zero or null, so a fresh entry has Level 0, which is outside the 1
			// to 4 range listed on Level until a caller sets it.
			return new LessonDic();
		}

		/// <summary>
		/// 通过字符串信息创建实体的实例
		/// </summary>
		/// <param name="strInfo">字符串信息</param>
		public static LessonDic CreateInstance(string strInfo)
		{
			// Rebuilds an entry from the text ToString returns; Clone relies on this overload.
			return EWS.Utility.ToolBox.SerializableHelper.BinaryDeserialize<LessonDic>(strInfo);
		}

		#endregion

		#region 成员变量
		private int _LID;
		private int _Subject;
		private int _Grade;
		private int _Version;
		/// <summary>
		/// _Dan, _Jie and _Dian are the three position numbers below Version; together with
		/// Subject, Grade and Version they describe where the row sits in the outline.
		/// </summary>
		private int _Dan;
		private int _Jie;
		private int _Dian;
		/// <summary>
		/// Byte fields hold 0 to 255; since the setters take a byte, any wider value has to be
		/// narrowed by the caller before assignment.
		/// </summary>
		private byte _Level;
		private string _Name;
		private byte _State;
		private string _Extend;
		private long _SortID;
		/// <summary>
		/// IsOpen is a byte flag rather than a bool, so any nonzero value passes the setter's
		/// inequality check and is stored as given.
		/// </summary>
		private byte _IsOpen;
		#endregion

		#region 成员属性
		
		/// <summary>
		/// 课程标识
		/// </summary>
		[DataField("LID")]
		[PrimaryKey]
		[DataMember]
		public int LID{
			get{ return _LID;}
			set
			{
				// The comparison is by value, so reassigning the same LID is a no-op and does not
				// mark the entry modified.
				if (_LID != value)
				{
					_LID = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					// The change reaches SaveChangeField only while FlagUpdate is true; with it
					// false the state still flips, but no field/value pair is recorded.
					if (this.FlagUpdate)
					{
						this.SaveChangeField("LID", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 学科标识
		/// </summary>
		[DataField("Subject")]
		[DataMember]
		public int Subject{
			get{ return _Subject;}
			set
			{
				if (_Subject != value)
				{
					_Subject = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Subject", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 年级标识
		/// </summary>
		[DataField("Grade")]
		[DataMember]
		public int Grade{
			get{ return _Grade;}
			set
			{
				if (_Grade != value)
				{
					_Grade = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Grade", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 版本标识
		/// </summary>
		[DataField("Version")]
		[DataMember]
		public int Version{
			get{ return _Version;}
			set
			{
				if (_Version != value)
				{
					_Version = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Version", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 本
		/// </summary>
		[DataField("Dan")]
		[DataMember]
		public int Dan{
			get{ return _Dan;}
			set
			{
				if (_Dan != value)
				{
					_Dan = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Dan", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 单元(章)
		/// </summary>
		[DataField("Jie")]
		[DataMember]
		public int Jie{
			get{ return _Jie;}
			set
			{
				if (_Jie != value)
				{
					// A loaded entry in Unchanged state whose Jie goes from 2 to 3 becomes
					// Modified below; a second edit finds it already Modified and skips that step.
					_Jie = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Jie", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 课(节)
		/// </summary>
		[DataField("Dian")]
		[DataMember]
		public int Dian{
			get{ return _Dian;}
			set
			{
				if (_Dian != value)
				{
					_Dian = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Dian", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 等级 1书本 2单元 3课题 4知识点
		/// </summary>
		[DataField("Level")]
		[DataMember]
		public byte Level{
			get{ return _Level;}
			set
			{
				if (_Level != value)
				{
					_Level = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Level", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 标题
		/// </summary>
		[DataField("Name")]
		[DataMember]
		public string Name{
			get{ return _Name;}
			set
			{
				// String != uses value equality, so an equal string held in a separate instance
				// changes nothing, while replacing null with an empty string counts as a change.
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
		/// 状态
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
		
		
		
		/// <summary>
		/// 扩展字段
		/// </summary>
		[DataField("Extend")]
		[DataMember]
		public string Extend{
			get{ return _Extend;}
			set
			{
				if (_Extend != value)
				{
					_Extend = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Extend", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 自定义排序ID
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
		/// 是否开放
		/// </summary>
		[DataField("IsOpen")]
		[DataMember]
		public byte IsOpen{
			get{ return _IsOpen;}
			set
			{
				if (_IsOpen != value)
				{
					_IsOpen = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("IsOpen", value);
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
			// Copies by round-tripping through ToString and CreateInstance(string); both must keep
			// using the same serializer format or cloning fails.
			return CreateInstance(this.ToString());
		}

		/// <summary>
		/// 序列化为字符串
		/// </summary>
		/// <returns>序列化字符串</returns>
		public override string ToString()
		{
			// Returns serialized binary text rather than a readable label, so logging or
			// displaying an entry prints that encoding.
			return EWS.Utility.ToolBox.SerializableHelper.BinarySerialize(this);
		}
		#endregion
	}

}
