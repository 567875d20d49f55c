/*
 * Holds one row of table T_Log as a serializable entity. LogID is marked as the primary key, and
 * nine more columns are exposed through properties with DataField attributes. Every setter follows
 * one sequence: compare with the backing field, and return if the value is equal. Otherwise store
 * it, switch a Persistent entity to Dirty, and, while FlagUpdate is true, record the column name
 * and value through the base class's SaveChangeField. Serialization ties the rest together.
 * ToString yields the binary-serialized string, CreateInstance(string) rebuilds an entity from it,
 * and Clone runs the two in sequence to produce a copy.
 */
using System;
using System.Data;
using System.Runtime.Serialization;
using EWS.Utility.ToolBox;
using EWS.Utility.Enumerations;
using EWS.Utility.Validator;
using EWS.Utility.Attributes;

namespace FenmeNo.BBT.Contract.Entity
{
    /// <summary>
    /// 实体类 Log 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable, DataTable("T_Log"), DataContract()]
    public class Log : EWS.Utility.BaseEntity, ICloneable
    {

        #region Model
        /// <summary>
        /// Backing fields for the ten properties, declared on one line; each setter compares
        /// against its field before doing anything else. AddTime alone has an explicit initializer,
        /// DateTime.MinValue. The byte fields ModuleID, State and LogType hold values from 0 to
        /// 255.
        /// </summary>
        private long _LogID;private byte _ModuleID;private long _MkeyID;private string _Content;private DateTime _AddTime = DateTime.MinValue;private long _SchoolID;private long _UserID;private byte _State;private byte _LogType;private string _Extend;
        /// <summary>
        /// LogID
        /// </summary>
        [PrimaryKey, DataField("LogID"), DataMember()]
        public long LogID
        {
            get { return _LogID; }
            set
            {
                // A new LogID equal to the current one is ignored, so reassigning a key read from
                // the database does not mark the entity Dirty.
                if (_LogID != value)
                {
                    _LogID = value;

                    // Only the Persistent state is changed; a new or otherwise non-persistent
                    // entity keeps its state when its fields are filled.
                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    // The change is reported to SaveChangeField only when FlagUpdate is set; the
                    // name passed, "LogID", matches the DataField column.
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("LogID", value);
                    }
                }
            }
        }

        /// <summary>
        /// ModuleID
        /// </summary>
        [DataField("ModuleID"), DataMember()]
        public byte ModuleID
        {
            get { return _ModuleID; }
            set
            {
                // Comparing bytes, so setting ModuleID to its current number, for example 3 to 3,
                // leaves the entity untouched.
                if (_ModuleID != value)
                {
                    _ModuleID = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("ModuleID", value);
                    }
                }
            }
        }

        /// <summary>
        /// MkeyID
        /// </summary>
        [DataField("MkeyID"), DataMember()]
        public long MkeyID
        {
            get { return _MkeyID; }
            set
            {
                if (_MkeyID != value)
                {
                    _MkeyID = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("MkeyID", value);
                    }
                }
            }
        }

        /// <summary>
        /// Content
        /// </summary>
        [DataField("Content"), DataMember()]
        public string Content
        {
            get { return _Content; }
            set
            {
                // String != compares contents, so assigning equal text is skipped, while going
                // from null to an empty string, or back, is treated as a change.
                if (_Content != value)
                {
                    _Content = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("Content", value);
                    }
                }
            }
        }

        /// <summary>
        /// AddTime
        /// </summary>
        [DataField("AddTime"), DataMember()]
        public DateTime AddTime
        {
            get { return _AddTime; }
            set
            {
                if (_AddTime != value)
                {
                    // DateTime equality compares the exact value, so a time that differs only in
                    // fractions of a second still counts as a change and marks the entity Dirty.
                    _AddTime = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("AddTime", value);
                    }
                }
            }
        }

        /// <summary>
        /// SchoolID
        /// </summary>
        [DataField("SchoolID"), DataMember()]
        public long SchoolID
        {
            get { return _SchoolID; }
            set
            {
                if (_SchoolID != value)
                {
                    _SchoolID = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("SchoolID", value);
                    }
                }
            }
        }

        /// <summary>
        /// UserID
        /// </summary>
        [DataField("UserID"), DataMember()]
        public long UserID
        {
            get { return _UserID; }
            set
            {
                if (_UserID != value)
                {
                    _UserID = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("UserID", value);
                    }
                }
            }
        }

        /// <summary>
        /// State
        /// </summary>
        [DataField("State"), DataMember()]
        public byte State
        {
            get { return _State; }
            set
            {
                if (_State != value)
                {
                    _State = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("State", value);
                    }
                }
            }
        }

        /// <summary>
        /// LogType
        /// </summary>
        [DataField("LogType"), DataMember()]
        public byte LogType
        {
            get { return _LogType; }
            set
            {
                // LogType follows the same rule as the other byte fields: only a different number
                // triggers the Dirty transition and the change record.
                if (_LogType != value)
                {
                    _LogType = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("LogType", value);
                    }
                }
            }
        }

        /// <summary>
        /// Extend
        /// </summary>
        [DataField("Extend"), DataMember()]
        public string Extend
        {
            get { return _Extend; }
            set
            {
                // Like Content, Extend is compared by string content; a null and an empty value
                // are different here.
                if (_Extend != value)
                {
                    _Extend = value;

                    if (this.EntityState == EntityState.Persistent) this.EntityState = EntityState.Dirty;
                    if (FlagUpdate)
                    {
                        base.SaveChangeField("Extend", value);
                    }
                }
            }
        }
        #endregion

        #region "扩展方法"

        #region 生成实体实现的扩展方法

        /// <summary>
        /// 复制一个新的实体。
        /// </summary>
        public object Clone()
        {
            // Makes the copy by serializing through ToString and deserializing with
            // CreateInstance(string), so the clone holds whatever the serialized string carries.
            return CreateInstance(this.ToString());
        }
        /// <summary>
        /// 创建实体对象。
        /// </summary>
        public static Log CreateInstance()
        {
            // Returns a fresh entity whose fields hold their defaults, with AddTime at
            // DateTime.MinValue.
            return new Log();
        }
        /// <summary>
        /// 创建实体对象。（参数：实体对象的序列化字符串）
        /// </summary>
        /// <param name="strInfo">实体对象的序列化字符串</param>
        public static Log CreateInstance(string strInfo)
        {
            // strInfo must be a string produced by ToString on a Log; BinaryDeserialize rebuilds
            // the entity from it.
            return SerializableHelper.BinaryDeserialize<Log>(strInfo);
        }
        /// <summary>
        /// 重写 Object 的方法 ToString ，将对象序列化一个字符串。
        /// </summary>
        public override string ToString()
        {
            // With ToString overridden this way, string formatting or logging of a Log yields the
            // serialized text.
            return EWS.Utility.ToolBox.SerializableHelper.BinarySerialize(this);
        }
        #endregion

        #endregion

    }
}
