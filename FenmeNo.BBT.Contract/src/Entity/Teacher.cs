/*
 * Carries one teacher account: login data, a recovery question and answer, personal and contact
 * details, a school link, timestamps, state and an FTP size figure. Every property uses the same
 * setter pattern. A differing value is stored, an Unchanged entity becomes Modified and, while
 * FlagUpdate is true, SaveChangeField gets the column name and new value. The three DateTime
 * fields start at DateTime.MinValue, so an unset date is that value rather than null. Cloning and
 * string reconstruction go through the binary text that ToString produces.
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
	///  教师实体
	/// </summary>
	[DataTable("T_Teacher")]
	[DataContract]
    [Serializable()]
	public class Teacher:BaseEntity, ICloneable
	{
		#region 创建实体
		/// <summary>
		/// 创建实体实例
		/// </summary>
		public static Teacher CreateInstance()
		{
			// Every field starts at its default: UserID 0, Sex false, the strings null and the
			// dates DateTime.MinValue; none of these pass through a setter.
			return new Teacher();
		}

		/// <summary>
		/// 通过字符串信息创建实体的实例
		/// </summary>
		/// <param name="strInfo">字符串信息</param>
		public static Teacher CreateInstance(string strInfo)
		{
			// Expects text from ToString on a Teacher; Clone is the caller inside this class.
			return EWS.Utility.ToolBox.SerializableHelper.BinaryDeserialize<Teacher>(strInfo);
		}

		#endregion

		#region 成员变量
		private long _UserID;
		private string _UserName;
		/// <summary>
		/// Holds whatever string the caller assigns; the setter compares and stores it as given
		/// and, with FlagUpdate on, passes that same string to SaveChangeField.
		/// </summary>
		private string _Password;
		private string _Email;
		private string _Question;
		private string _Answer;
		private string _RegIP;
		private string _TrueName;
		/// <summary>
		/// A bool has only two values, so every toggle flips between them and each toggle is a
		/// recorded change.
		/// </summary>
		private bool _Sex;
		private string _Photo;
		/// <summary>
		/// The DataField text and the SaveChangeField name both read "Brithday"; renaming the
		/// property alone would leave them as they are.
		/// </summary>
		private DateTime _Brithday = default(DateTime);
		private string _IM;
		private string _Mobile;
		private string _OfficeTel;
		private string _Address;
		private long _SchoolID;
		private DateTime _AddTime = default(DateTime);
		private DateTime _LoginTime = default(DateTime);
		private string _Describe;
		private byte _State;
		/// <summary>
		/// A long, so sizes beyond the int range fit; this class fixes no unit for it.
		/// </summary>
		private long _FtpSize;
		private string _Extend;
		#endregion

		#region 成员属性
		
		/// <summary>
		/// 用户ID
		/// </summary>
		[DataField("UserID")]
		[PrimaryKey]
		[DataMember]
		public long UserID{
			get{ return _UserID;}
			set
			{
				// UserID is the primary key; changing it on a tracked entity marks it Modified
				// and, with FlagUpdate set, records the key itself as a changed field.
				if (_UserID != value)
				{
					_UserID = value;
					// Only Unchanged is promoted; an entity already in another state keeps it, so
					// later edits leave the state as the first one set it.
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("UserID", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 用户名
		/// </summary>
		[DataField("UserName")]
		[DataMember]
		public string UserName{
			get{ return _UserName;}
			set
			{
				if (_UserName != value)
				{
					// No trimming or case folding happens, so "abc" and "ABC" differ and switching
					// between them counts as a change.
					_UserName = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("UserName", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 用户密码
		/// </summary>
		[DataField("Password")]
		[DataMember]
		public string Password{
			get{ return _Password;}
			set
			{
				// String inequality is by value, so an equal password string held in a different
				// instance is skipped and causes no SaveChangeField call.
				if (_Password != value)
				{
					_Password = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Password", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 用户邮箱
		/// </summary>
		[DataField("Email")]
		[DataMember]
		public string Email{
			get{ return _Email;}
			set
			{
				if (_Email != value)
				{
					_Email = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Email", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 问题
		/// </summary>
		[DataField("Question")]
		[DataMember]
		public string Question{
			get{ return _Question;}
			set
			{
				if (_Question != value)
				{
					// Question and Answer are stored independently; changing one neither touches
					// nor checks the other.
					_Question = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Question", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 答案
		/// </summary>
		[DataField("Answer")]
		[DataMember]
		public string Answer{
			get{ return _Answer;}
			set
			{
				if (_Answer != value)
				{
					_Answer = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Answer", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 注册IP
		/// </summary>
		[DataField("RegIP")]
		[DataMember]
		public string RegIP{
			get{ return _RegIP;}
			set
			{
				if (_RegIP != value)
				{
					// Kept as plain text in whatever form the caller supplies; no parsing happens
					// here.
					_RegIP = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("RegIP", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 真实姓名
		/// </summary>
		[DataField("TrueName")]
		[DataMember]
		public string TrueName{
			get{ return _TrueName;}
			set
			{
				if (_TrueName != value)
				{
					_TrueName = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("TrueName", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 性别
		/// </summary>
		[DataField("Sex")]
		[DataMember]
		public bool Sex{
			get{ return _Sex;}
			set
			{
				if (_Sex != value)
				{
					_Sex = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Sex", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 头像
		/// </summary>
		[DataField("Photo")]
		[DataMember]
		public string Photo{
			get{ return _Photo;}
			set
			{
				// Holds a string in whatever format callers use; the setter does not check it.
				if (_Photo != value)
				{
					_Photo = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Photo", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 生日
		/// </summary>
		[DataField("Brithday")]
		[DataMember]
		public DateTime Brithday{
			get{ return _Brithday;}
			set
			{
				// A fresh teacher holds DateTime.MinValue here, so setting a real birth date is a
				// change, while setting DateTime.MinValue again is not.
				if (_Brithday != value)
				{
					_Brithday = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Brithday", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// IM
		/// </summary>
		[DataField("IM")]
		[DataMember]
		public string IM{
			get{ return _IM;}
			set
			{
				if (_IM != value)
				{
					_IM = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("IM", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 手机号码
		/// </summary>
		[DataField("Mobile")]
		[DataMember]
		public string Mobile{
			get{ return _Mobile;}
			set
			{
				if (_Mobile != value)
				{
					// Phone numbers are plain strings, so leading zeros and signs are kept exactly
					// as assigned.
					_Mobile = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Mobile", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 办公电话
		/// </summary>
		[DataField("OfficeTel")]
		[DataMember]
		public string OfficeTel{
			get{ return _OfficeTel;}
			set
			{
				if (_OfficeTel != value)
				{
					_OfficeTel = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("OfficeTel", value);
					}
				}
			}
		}
		
		
		
		/// <summary>
		/// 地址
		/// </summary>
		[DataField("Address")]
		[DataMember]
		public string Address{
			get{ return _Address;}
			set
			{
				if (_Address != value)
				{
					_Address = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("Address", value);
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
				// A loaded teacher moved from SchoolID 3 to 7 becomes Modified, and with
				// FlagUpdate true, SaveChangeField receives "SchoolID" with 7.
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
		/// 注册时间
		/// </summary>
		[DataField("AddTime")]
		[DataMember]
		public DateTime AddTime{
			get{ return _AddTime;}
			set
			{
				// AddTime and LoginTime compare by ticks and ignore Kind, so reassigning the same
				// ticks with another Kind is skipped.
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
		/// 最后登录时间
		/// </summary>
		[DataField("LoginTime")]
		[DataMember]
		public DateTime LoginTime{
			get{ return _LoginTime;}
			set
			{
				// Setting LoginTime alone is enough to turn an Unchanged teacher into Modified;
				// this setter treats it like every other field.
				if (_LoginTime != value)
				{
					_LoginTime = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("LoginTime", value);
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
		
		
		
		/// <summary>
		/// 状态
		/// </summary>
		[DataField("State")]
		[DataMember]
		public byte State{
			get{ return _State;}
			set
			{
				// Any byte is stored; this class gives no meaning to particular State values.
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
		/// FtpSize
		/// </summary>
		[DataField("FtpSize")]
		[DataMember]
		public long FtpSize{
			get{ return _FtpSize;}
			set
			{
				// Setting FtpSize to 1048576 twice in a row records one change, because the second
				// assignment equals the stored value.
				if (_FtpSize != value)
				{
					_FtpSize = value;
					if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
					{
						this.EntityState = EWS.Utility.Enumerations.EntityState.Modified;
					}
					if (this.FlagUpdate)
					{
						this.SaveChangeField("FtpSize", value);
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
				// Replacing a null Extend with "" (or the reverse) is a change under string !=, so
				// normalizing empty values marks the entity modified.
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
		#endregion

		#region 成员方法
		/// <summary>
		/// 克隆实体
		/// </summary>
		/// <returns>实体</returns>
		public object Clone()
		{
			// Round-trips through ToString and CreateInstance(string); a change to either
			// serializer call must be mirrored in the other.
			return CreateInstance(this.ToString());
		}

		/// <summary>
		/// 序列化为字符串
		/// </summary>
		/// <returns>序列化字符串</returns>
		public override string ToString()
		{
			// Produces the binary-serialized text that Clone uses, not a display string, so
			// concatenating or logging a teacher emits that encoding.
			return EWS.Utility.ToolBox.SerializableHelper.BinarySerialize(this);
		}
		#endregion
	}

}
