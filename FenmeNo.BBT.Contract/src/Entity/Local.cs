/*
 * Defines the Local entity, mapped to the T_Local table. It has an int key, an int Pid, name, path
 * and directory strings, and a byte Depth. Each setter stores only a differing value, turns an
 * Original entity into Modify, and passes the column name and value to SaveChangeField when
 * FlagUpdate is on. Cloning and text conversion share one route through the binary serializer:
 * ToString writes the object, CreateInstance(string) reads it back, and Clone calls one after the
 * other.
 */
using System;
using System.Runtime.Serialization;
using EWS.Utility;
using Utility = EWS.Utility;

namespace FenmeNo.BBT.Contract.Entity
{
    /// <summary>
    /// 实体类 Local 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable, DataContract]
    [EWS.Utility.Attributes.DataTable("T_Local")]
    public class Local : BaseEntity, ICloneable
    {

        #region 序列化参数

        #region 字段变量

        /// <summary>
        /// LocalID
        /// </summary>
        private int _LocalID;

        /// <summary>
        /// 父ID
        /// </summary>
        private int _Pid;

        /// <summary>
        /// 名称
        /// </summary>
        private string _LocalName;

        /// <summary>
        /// 路径
        /// </summary>
        private string _FullPath;

        /// <summary>
        /// 目录名称
        /// </summary>
        private string _DirName;

        /// <summary>
        /// 深度
        /// </summary>
        private byte _Depth;
        #endregion

        #region 属性变量
        /// <summary>
        /// LocalID
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.PrimaryKey]
        [EWS.Utility.Attributes.DataField("LocalID")]
        public int LocalID
        {
            get { return _LocalID; }
            set
            {
                // An equal assignment is a no-op. Writing 3 over 3 neither changes EntityState nor
                // records anything, so only true edits reach the change record.
                if (_LocalID != value)
                {
                    _LocalID = value;
                    // Entities in any state other than Original keep their state here; only a
                    // loaded, unchanged entity becomes Modify.
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        // The recorded name matches the DataField attribute on this property and
                        // is written as a literal, so both have to be changed together.
                        SaveChangeField("LocalID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 父ID
        /// </summary>
        [EWS.Utility.Attributes.DataField("Pid")]
        [DataMember]
        public int Pid
        {
            get { return _Pid; }
            set
            {
                if (_Pid != value)
                {
                    _Pid = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Pid", value);
                    }
                }
            }
        }

        /// <summary>
        /// 名称
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("LocalName")]
        public string LocalName
        {
            get { return _LocalName; }
            set
            {
                // For strings the comparison is by content. Null over null is no change, but null
                // replaced by an empty string counts as an edit and is recorded.
                if (_LocalName != value)
                {
                    _LocalName = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("LocalName", value);
                    }
                }
            }
        }

        /// <summary>
        /// 路径
        /// </summary>
        [EWS.Utility.Attributes.DataField("FullPath")]
        [DataMember]
        public string FullPath
        {
            get { return _FullPath; }
            set
            {
                if (_FullPath != value)
                {
                    _FullPath = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("FullPath", value);
                    }
                }
            }
        }

        /// <summary>
        /// 目录名称
        /// </summary>
        [EWS.Utility.Attributes.DataField("DirName")]
        [DataMember]
        public string DirName
        {
            get { return _DirName; }
            set
            {
                if (_DirName != value)
                {
                    _DirName = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("DirName", value);
                    }
                }
            }
        }

        /// <summary>
        /// 深度
        /// </summary>
        [EWS.Utility.Attributes.DataField("Depth")]
        [DataMember]
        public byte Depth
        {
            get { return _Depth; }
            set
            {
                // Depth is a byte, so callers can only pass 0 to 255; a wider number must be cast
                // before assignment.
                if (_Depth != value)
                {
                    _Depth = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("Depth", value);
                    }
                }
            }
        }
        #endregion
        #endregion

        #region 对象克隆

        public object Clone()
        {
            // Produces an independent copy by serializing and deserializing, so the result shares
            // no references with this instance. It holds only what the binary serializer writes.
            return Local.CreateInstance(this.ToString());
        }
        #endregion


        #region 反序列化

        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static Local CreateInstance()
        {
            // Gives a new entity whose fields are at their defaults: zero LocalID, Pid and Depth,
            // and null strings.
            return new Local();
        }
        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static Local CreateInstance(string strInfo)
        {
            // The input must come from ToString on a Local. The helper's BinaryDeserialize decides
            // what happens with any other string.
            Local info = Utility.ToolBox.SerializableHelper.BinaryDeserialize<Local>(strInfo);
            return info;
        }
        #endregion

        #region 序列化

        /// <summary>
        /// 序列化对象为string类型
        /// </summary>
        public override string ToString()
        {
            // The serialized text replaces the usual type-name output of ToString, so any code
            // that prints or concatenates the entity receives this form.
            return Utility.ToolBox.SerializableHelper.BinarySerialize(this);
        }
        #endregion

    }
}
