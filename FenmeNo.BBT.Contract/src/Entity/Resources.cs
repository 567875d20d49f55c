/*
 * Holds one row of the T_Resources table as a serializable entity whose properties track their own
 * changes. Each property setter writes its backing field only when the new value differs. It then
 * moves the inherited EntityState from Original to Modify and, while the inherited FlagUpdate is
 * set, hands the column name and new value to SaveChangeField. The DataField attributes tie each
 * property to a column, and ResID is marked as the primary key. CreateInstance(string) and
 * ToString form a round trip through the binary serializer, and Clone is built on that round trip.
 */
using System;
using System.Runtime.Serialization;
using EWS.Utility;
using Utility = EWS.Utility;

namespace FenmeNo.BBT.Contract.Entity
{
    /// <summary>
    /// 实体类 Resources 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable, DataContract]
    [EWS.Utility.Attributes.DataTable("T_Resources")]
    public class Resources : BaseEntity, ICloneable
    {

        #region 序列化参数

        #region 字段变量

        /// <summary>
        /// 资源ID
        /// </summary>
        private long _ResID;

        /// <summary>
        /// 名称
        /// </summary>
        private string _Name;

        /// <summary>
        /// 作者
        /// </summary>
        private string _Author;

        /// <summary>
        /// 学科
        /// </summary>
        private int _Subject;

        /// <summary>
        /// 年级
        /// </summary>
        private int _Grade;

        /// <summary>
        /// 版本
        /// </summary>
        private int _Version;

        /// <summary>
        /// 单
        /// </summary>
        private int _Dan;

        /// <summary>
        /// 节
        /// </summary>
        private int _Jie;

        /// <summary>
        /// 点
        /// </summary>
        private int _Dian;

        /// <summary>
        /// 类别
        /// </summary>
        private int _CateID;

        /// <summary>
        /// 用户ID
        /// </summary>
        private long _UserID;

        /// <summary>
        /// 学校ID
        /// </summary>
        private long _SchoolID;

        /// <summary>
        /// 资源地址
        /// </summary>
        private string _FilePath;

        /// <summary>
        /// 资源说明
        /// </summary>
        private string _Describe;

        /// <summary>
        /// 评分
        /// </summary>
        private int _Score;

        /// <summary>
        /// 目录ID
        /// </summary>
        private long _SortID;

        /// <summary>
        /// 状态
        /// 0:审核中
        /// 1:已审核
        /// 2:被拒绝
        /// 3:已禁用
        /// </summary>
        private byte _State;

        /// <summary>
        /// 在线信息类型0试题1课件
        /// </summary>
        private byte _InfoType;

        /// <summary>
        /// 资源大小
        /// </summary>
        private long _ResSize;

        /// <summary>
        /// 资源类型
        /// </summary>
        private int _FileType;

        /// <summary>
        /// 文件名
        /// </summary>
        private string _FileName;

        /// <summary>
        /// 预览资源地址
        /// </summary>
        private string _Preview;

        /// <summary>
        /// 是否共享
        /// </summary>
        private byte _Share;

        /// <summary>
        /// 上传时间
        /// </summary>
        private DateTime _AddDate;
        #endregion

        #region 属性变量
        /// <summary>
        /// 资源ID
        /// </summary>
        [EWS.Utility.Attributes.PrimaryKey]
        [DataMember]
        [EWS.Utility.Attributes.DataField("ResID")]
        public long ResID
        {
            // ResID carries the PrimaryKey attribute, yet its setter follows the same tracking
            // path as every other column. Assigning a new key to a loaded entity therefore marks
            // it Modify and, with FlagUpdate on, records ResID as a changed field like any other.
            get { return _ResID; }
            set
            {
                // The guard makes assigning the same value again a no-op. An Original entity with
                // ResID 42 stays Original when 42 is assigned again, and nothing reaches
                // SaveChangeField.
                if (_ResID != value)
                {
                    _ResID = value;
                    // Only the Original state is promoted to Modify. Any other EntityState value
                    // is left as it was, so an entity already in another state keeps it however
                    // many fields change.
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    // Recording is separate from the state change. With FlagUpdate false the
                    // entity still becomes Modify but no field is recorded, so the two can
                    // disagree about whether anything changed.
                    if (this.FlagUpdate)
                    {
                        // The literal passed here is the same text as the DataField column name
                        // above, and every setter in this class pairs them the same way, so a
                        // column rename touches both the attribute and this string.
                        SaveChangeField("ResID", value);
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
                // For strings, != compares contents, so assigning a different string instance with
                // the same characters changes nothing. Null to null is also no change, while null
                // to an empty string counts as a change and marks the entity.
                if (_Name != value)
                {
                    // The field is written before EntityState and SaveChangeField are touched, so
                    // by the time the change is recorded the getter already returns the new value.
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
        /// 作者
        /// </summary>
        [EWS.Utility.Attributes.DataField("Author")]
        [DataMember]
        public string Author
        {
            get { return _Author; }
            set
            {
                // The string comparison is ordinal and case-sensitive, so replacing "abc" with
                // "ABC" passes the guard and is tracked as a real change.
                if (_Author != value)
                {
                    _Author = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Author", value);
                    }
                }
            }
        }

        /// <summary>
        /// 学科
        /// </summary>
        [EWS.Utility.Attributes.DataField("Subject")]
        [DataMember]
        public int Subject
        {
            get { return _Subject; }
            set
            {
                // Example: an Original entity with Subject 3 and FlagUpdate true is set to 5. The
                // field becomes 5, EntityState becomes Modify, and SaveChangeField receives
                // "Subject" and 5; setting 5 again afterward skips all three steps.
                if (_Subject != value)
                {
                    _Subject = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Subject", value);
                    }
                }
            }
        }

        /// <summary>
        /// 年级
        /// </summary>
        [EWS.Utility.Attributes.DataField("Grade")]
        [DataMember]
        public int Grade
        {
            get { return _Grade; }
            set
            {
                // No range check is made on int columns such as Grade; zero or negative values are
                // stored and tracked like any other.
                if (_Grade != value)
                {
                    _Grade = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Grade", value);
                    }
                }
            }
        }

        /// <summary>
        /// 版本
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("Version")]
        public int Version
        {
            get { return _Version; }
            set
            {
                // Version is an ordinary tracked column here; the setter compares it only with the
                // current field value and uses it for nothing else.
                if (_Version != value)
                {
                    _Version = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Version", value);
                    }
                }
            }
        }

        /// <summary>
        /// 单
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("Dan")]
        public int Dan
        {
            get { return _Dan; }
            set
            {
                if (_Dan != value)
                {
                    _Dan = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Dan", value);
                    }
                }
            }
        }

        /// <summary>
        /// 节
        /// </summary>
        [EWS.Utility.Attributes.DataField("Jie")]
        [DataMember]
        public int Jie
        {
            get { return _Jie; }
            set
            {
                // Each setter is independent. Assigning Dan, Jie and Dian in sequence gives up to
                // three separate SaveChangeField calls, one for each column whose value actually
                // changed.
                if (_Jie != value)
                {
                    _Jie = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Jie", value);
                    }
                }
            }
        }

        /// <summary>
        /// 点
        /// </summary>
        [EWS.Utility.Attributes.DataField("Dian")]
        [DataMember]
        public int Dian
        {
            get { return _Dian; }
            set
            {
                if (_Dian != value)
                {
                    _Dian = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Dian", value);
                    }
                }
            }
        }

        /// <summary>
        /// 类别
        /// </summary>
        [EWS.Utility.Attributes.DataField("CateID")]
        [DataMember]
        public int CateID
        {
            get { return _CateID; }
            set
            {
                if (_CateID != value)
                {
                    _CateID = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("CateID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 用户ID
        /// </summary>
        [EWS.Utility.Attributes.DataField("UserID")]
        [DataMember]
        public long UserID
        {
            get { return _UserID; }
            set
            {
                // A change here is recorded under its own column name only; related columns such
                // as SchoolID are not adjusted alongside it.
                if (_UserID != value)
                {
                    _UserID = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("UserID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 学校ID
        /// </summary>
        [EWS.Utility.Attributes.DataField("SchoolID")]
        [DataMember]
        public long SchoolID
        {
            get { return _SchoolID; }
            set
            {
                if (_SchoolID != value)
                {
                    _SchoolID = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("SchoolID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 资源地址
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("FilePath")]
        public string FilePath
        {
            get { return _FilePath; }
            set
            {
                // The path text is stored as given, neither checked nor normalized, so two
                // spellings of the same location count as different values and mark a change.
                if (_FilePath != value)
                {
                    _FilePath = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("FilePath", value);
                    }
                }
            }
        }

        /// <summary>
        /// 资源说明
        /// </summary>
        [EWS.Utility.Attributes.DataField("Describe")]
        [DataMember]
        public string Describe
        {
            get { return _Describe; }
            set
            {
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
        /// 评分
        /// </summary>
        [EWS.Utility.Attributes.DataField("Score")]
        [DataMember]
        public int Score
        {
            get { return _Score; }
            set
            {
                if (_Score != value)
                {
                    _Score = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Score", value);
                    }
                }
            }
        }

        /// <summary>
        /// 目录ID
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("SortID")]
        public long SortID
        {
            get { return _SortID; }
            set
            {
                // SortID is compared and tracked exactly like the int columns; only the width of
                // the field differs.
                if (_SortID != value)
                {
                    _SortID = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("SortID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 状态
        /// 0:审核中
        /// 1:已审核
        /// 2:被拒绝
        /// 3:已禁用
        /// </summary>
        [EWS.Utility.Attributes.DataField("State")]
        [DataMember]
        public byte State
        {
            get { return _State; }
            set
            {
                // State is a byte, so any value from 0 to 255 passes the setter; values outside
                // the documented 0 to 3 set are stored and recorded the same way.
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
        /// 是否共享
        /// </summary>
        [EWS.Utility.Attributes.DataField("Share")]
        [DataMember]
        public byte Share
        {
            get { return _Share; }
            set
            {
                // Share is a byte rather than a bool, so the setter compares raw numbers; any
                // difference, such as 1 to 2, counts as a change.
                if (_Share != value)
                {
                    _Share = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Share", value);
                    }
                }
            }
        }

        /// <summary>
        /// 在线信息类型0试题1课件
        /// </summary>
        [EWS.Utility.Attributes.DataField("InfoType")]
        [DataMember]
        public byte InfoType
        {
            get { return _InfoType; }
            set
            {
                // The guard compares the raw byte, so InfoType accepts any value up to 255 and
                // tracks it whether or not it is one of the two listed types.
                if (_InfoType != value)
                {
                    _InfoType = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("InfoType", value);
                    }
                }
            }
        }

        /// <summary>
        /// 资源大小
        /// </summary>
        [EWS.Utility.Attributes.DataField("ResSize")]
        [DataMember]
        public long ResSize
        {
            get { return _ResSize; }
            set
            {
                // ResSize accepts any long, including zero and negatives; nothing here ties it to
                // the file named by FilePath or FileName.
                if (_ResSize != value)
                {
                    _ResSize = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("ResSize", value);
                    }
                }
            }
        }

        /// <summary>
        /// 资源类型
        /// </summary>
        [EWS.Utility.Attributes.DataField("FileType")]
        [DataMember]
        public int FileType
        {
            get { return _FileType; }
            set
            {
                if (_FileType != value)
                {
                    _FileType = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("FileType", value);
                    }
                }
            }
        }

        /// <summary>
        /// 文件名
        /// </summary>
        [EWS.Utility.Attributes.DataField("FileName")]
        [DataMember]
        public string FileName
        {
            get { return _FileName; }
            set
            {
                if (_FileName != value)
                {
                    _FileName = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("FileName", value);
                    }
                }
            }
        }

        /// <summary>
        /// 预览资源地址
        /// </summary>
        [EWS.Utility.Attributes.DataField("Preview")]
        [DataMember]
        public string Preview
        {
            get { return _Preview; }
            set
            {
                // Preview and FilePath are tracked separately; changing one does not touch the
                // other, so both must be assigned when both locations change.
                if (_Preview != value)
                {
                    _Preview = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Preview", value);
                    }
                }
            }
        }

        /// <summary>
        /// 上传时间
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("AddDate")]
        public DateTime AddDate
        {
            get { return _AddDate; }
            set
            {
                // DateTime inequality compares only ticks, so a value with the same ticks but a
                // different Kind (local versus UTC) is not seen as a change and is not recorded.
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
        #endregion
        #endregion

        #region 对象克隆

        /// <summary>
        /// Builds the copy by serializing this entity to text and deserializing it, so the copy
        /// holds whatever the binary serializer writes and reads back. Callers must cast the object
        /// result back to Resources.
        /// </summary>
        public object Clone()
        {
            // This relies on ToString and CreateInstance(string) being exact inverses; if ToString
            // returned any other text form, cloning would no longer work.
            return Resources.CreateInstance(this.ToString());
        }
        #endregion


        #region 反序列化

        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static Resources CreateInstance()
        {
            // Returns a fresh entity with every field at its default: zero for numbers, null for
            // strings and DateTime.MinValue for AddDate. Its EntityState is whatever the base
            // constructor sets.
            return new Resources();
        }
        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static Resources CreateInstance(string strInfo)
        {
            // Expects text produced by ToString on a Resources. No exception is caught here, so a
            // failure in SerializableHelper on null, empty or foreign text reaches the caller
            // unchanged.
            Resources info = Utility.ToolBox.SerializableHelper.BinaryDeserialize<Resources>(strInfo);
            return info;
        }
        #endregion

        #region 序列化

        /// <summary>
        /// 序列化对象为string类型
        /// </summary>
        public override string ToString()
        {
            // Because ToString is overridden, any string conversion of a Resources, such as
            // interpolation, concatenation or logging, runs the binary serializer instead of
            // giving a readable summary.
            return Utility.ToolBox.SerializableHelper.BinarySerialize(this);
        }
        #endregion

    }
}
