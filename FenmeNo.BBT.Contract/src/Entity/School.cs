/*
 * Defines the School entity, mapped to the T_School table. It has a long key, name and code
 * strings, an int city id, several contact and description strings, a state byte, a creation time,
 * an IP string, a spare column and a long XSID. All fourteen setters share one pattern. An
 * assignment equal to the stored value is dropped. A differing value is stored; an entity in
 * Original state is moved to Modify; and if FlagUpdate is set, the column name and new value go to
 * SaveChangeField in BaseEntity. ToString, CreateInstance(string) and Clone form one serialization
 * path: the first writes the object to a string through the binary helper, the second reads it
 * back, and Clone runs the two in sequence.
 */
using System;
using System.Runtime.Serialization;
using EWS.Utility;
using Utility = EWS.Utility;

namespace FenmeNo.BBT.Contract.Entity
{
    /// <summary>
    /// 实体类 School 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable, DataContract]
    [EWS.Utility.Attributes.DataTable("T_School")]
    public class School : BaseEntity, ICloneable
    {

        #region 序列化参数

        #region 字段变量

        /// <summary>
        /// 学校ID
        /// </summary>
        private long _SchoolID;

        /// <summary>
        /// 名称
        /// </summary>
        private string _Name;

        /// <summary>
        /// 学校代码
        /// </summary>
        private string _SchoolNum;

        /// <summary>
        /// 所属市 
        /// </summary>
        private int _CityID;

        /// <summary>
        /// 电话
        /// </summary>
        private string _Tel;

        /// <summary>
        /// 邮编
        /// </summary>
        private string _ZipCode;

        /// <summary>
        /// 通讯地址
        /// </summary>
        private string _Address;

        /// <summary>
        /// 简单描述
        /// </summary>
        private string _Describe;

        /// <summary>
        /// 联系人
        /// </summary>
        private string _Person;

        /// <summary>
        /// 状态
        /// 0.正常使用
        /// 1.撤消
        /// </summary>
        private byte _State;

        /// <summary>
        /// 创建时间
        /// </summary>
        private DateTime _AddDate;

        /// <summary>
        /// 创建IP
        /// </summary>
        private string _IP;

        /// <summary>
        /// 备用
        /// </summary>
        private string _Extend;

        /// <summary>
        /// XSID
        /// </summary>
        private long _XSID;
        #endregion

        #region 属性变量
        /// <summary>
        /// 学校ID
        /// </summary>
        [EWS.Utility.Attributes.PrimaryKey]
        [DataMember]
        [EWS.Utility.Attributes.DataField("SchoolID")]
        public long SchoolID
        {
            get { return _SchoolID; }
            set
            {
                // The key setter follows the same guard as the rest. Assigning 10 over 10 is
                // ignored, so reloading the same key does not mark the entity changed.
                if (_SchoolID != value)
                {
                    _SchoolID = value;
                    // Only Original is promoted to Modify. An entity in any other state keeps that
                    // state, so setting fields on a new School leaves it as it was.
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        // The column name is a literal equal to the DataField value above.
                        // Renaming the column means editing both strings so the recorded change
                        // names the right field.
                        SaveChangeField("SchoolID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("Name")]
        public string Name
        {
            get { return _Name; }
            set
            {
                // String comparison is by content. Assigning an equal name from another instance
                // changes nothing, while replacing null with an empty name is a change.
                if (_Name != value)
                {
                    _Name = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Name", value);
                    }
                }
            }
        }

        /// <summary>
        /// 学校代码
        /// </summary>
        [EWS.Utility.Attributes.DataField("SchoolNum")]
        [DataMember]
        public string SchoolNum
        {
            get { return _SchoolNum; }
            set
            {
                // The code is held as a string, so leading zeros and any formatting are compared
                // exactly. For example, "007" and "7" differ and the assignment is recorded.
                if (_SchoolNum != value)
                {
                    _SchoolNum = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("SchoolNum", value);
                    }
                }
            }
        }

        /// <summary>
        /// 所属市 
        /// </summary>
        [EWS.Utility.Attributes.DataField("CityID")]
        [DataMember]
        public int CityID
        {
            get { return _CityID; }
            set
            {
                // CityID is an int and compared by value. Setting 0 on a new entity, whose default
                // is already 0, does nothing.
                if (_CityID != value)
                {
                    _CityID = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("CityID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 电话
        /// </summary>
        [EWS.Utility.Attributes.DataField("Tel")]
        [DataMember]
        public string Tel
        {
            get { return _Tel; }
            set
            {
                // Tel, like the other text columns, is stored as given: no trimming or validation
                // takes place before the comparison.
                if (_Tel != value)
                {
                    _Tel = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Tel", value);
                    }
                }
            }
        }

        /// <summary>
        /// 邮编
        /// </summary>
        [EWS.Utility.Attributes.DataField("ZipCode")]
        [DataMember]
        public string ZipCode
        {
            get { return _ZipCode; }
            set
            {
                // ZipCode is a string, so a value such as "010" keeps its leading zero and
                // compares unequal to "10".
                if (_ZipCode != value)
                {
                    _ZipCode = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("ZipCode", value);
                    }
                }
            }
        }

        /// <summary>
        /// 通讯地址
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("Address")]
        public string Address
        {
            get { return _Address; }
            set
            {
                // An Address differing only in case or whitespace still counts as a change,
                // because string != is an ordinal, case-sensitive comparison.
                if (_Address != value)
                {
                    _Address = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Address", value);
                    }
                }
            }
        }

        /// <summary>
        /// 简单描述
        /// </summary>
        [EWS.Utility.Attributes.DataField("Describe")]
        [DataMember]
        public string Describe
        {
            get { return _Describe; }
            set
            {
                // Describe follows the shared pattern. Only when its contents differ does the
                // entity move from Original to Modify and the change get recorded.
                if (_Describe != value)
                {
                    _Describe = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Describe", value);
                    }
                }
            }
        }

        /// <summary>
        /// 联系人
        /// </summary>
        [EWS.Utility.Attributes.DataField("Person")]
        [DataMember]
        public string Person
        {
            get { return _Person; }
            set
            {
                // Person is compared and stored like the other strings; reassigning the same text
                // leaves EntityState unchanged.
                if (_Person != value)
                {
                    _Person = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Person", value);
                    }
                }
            }
        }

        /// <summary>
        /// 状态
        /// 0.正常使用
        /// 1.撤消
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("State")]
        public byte State
        {
            get { return _State; }
            set
            {
                // State is a byte, so any value from 0 to 255 is accepted here; nothing restricts
                // it to the listed codes.
                if (_State != value)
                {
                    _State = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("State", value);
                    }
                }
            }
        }

        /// <summary>
        /// 创建时间
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("AddDate")]
        public DateTime AddDate
        {
            get { return _AddDate; }
            set
            {
                // DateTime equality looks only at ticks, so the same instant with a different Kind
                // is treated as no change and is not recorded.
                if (_AddDate != value)
                {
                    _AddDate = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("AddDate", value);
                    }
                }
            }
        }

        /// <summary>
        /// 创建IP
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("IP")]
        public string IP
        {
            get { return _IP; }
            set
            {
                // IP is kept as plain text with no format check; any string, including null, is
                // stored if it differs from the current one.
                if (_IP != value)
                {
                    _IP = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("IP", value);
                    }
                }
            }
        }

        /// <summary>
        /// 备用
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("Extend")]
        public string Extend
        {
            get { return _Extend; }
            set
            {
                // Extend is compared by content like the other text fields; null and empty strings
                // count as different values.
                if (_Extend != value)
                {
                    _Extend = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Extend", value);
                    }
                }
            }
        }

        /// <summary>
        /// XSID
        /// </summary>
        [EWS.Utility.Attributes.DataField("XSID")]
        [DataMember]
        public long XSID
        {
            get { return _XSID; }
            set
            {
                // XSID is compared as a long. Moving from 0 to any other number is a change, and
                // the name "XSID" goes to SaveChangeField.
                if (_XSID != value)
                {
                    _XSID = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    // FlagUpdate only controls whether the change is recorded; the field and
                    // EntityState have already been updated whether it is set or not.
                    if (this.FlagUpdate)
                    {
                        SaveChangeField("XSID", value);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region 对象克隆

        public object Clone()
        {
            // The copy comes from a serialize-and-deserialize round trip, so it is a separate
            // object holding whatever the binary serializer writes. Changing ToString would also
            // change what Clone returns.
            return School.CreateInstance(this.ToString());
        }
        #endregion


        #region 反序列化

        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static School CreateInstance()
        {
            // The new School has default fields: zero ids, CityID and State, DateTime.MinValue for
            // AddDate, and null for every string.
            return new School();
        }
        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static School CreateInstance(string strInfo)
        {
            // Reads back a string in the form ToString writes. How other input is handled is left
            // to the helper's BinaryDeserialize.
            School info = Utility.ToolBox.SerializableHelper.BinaryDeserialize<School>(strInfo);
            return info;
        }
        #endregion

        #region 序列化

        /// <summary>
        /// 序列化对象为string类型
        /// </summary>
        public override string ToString()
        {
            // Overrides the usual ToString output with the serialized form. Any logging or string
            // building that includes a School gets this text, and CreateInstance(string) and Clone
            // depend on it.
            return Utility.ToolBox.SerializableHelper.BinarySerialize(this);
        }
        #endregion

    }
}
