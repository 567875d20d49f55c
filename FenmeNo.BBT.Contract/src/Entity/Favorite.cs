/*
 * Defines the Favorite entity, bound by attributes to the T_Favorite table, with a primary key, a
 * resource id, a user id, a state byte, a timestamp and a spare text column. Every property setter
 * follows one pattern. It ignores an assignment equal to the current value; otherwise it stores
 * the value, moves an entity in Original state to Modify and, when FlagUpdate is set, reports the
 * column name and new value through SaveChangeField from BaseEntity. Copies and string forms both
 * go through the binary serializer helper: ToString serializes, CreateInstance(string)
 * deserializes, and Clone chains the two.
 */
using System;
using System.Runtime.Serialization;
using EWS.Utility;
using Utility = EWS.Utility;

namespace FenmeNo.BBT.Contract.Entity
{
    /// <summary>
    /// 实体类 Favorite 。(属性说明自动提取数据库字段的描述信息)
    /// </summary>
    [Serializable, DataContract]
    [EWS.Utility.Attributes.DataTable("T_Favorite")]
    public class Favorite : BaseEntity, ICloneable
    {

        #region 序列化参数

        #region 字段变量

        /// <summary>
        /// 编号
        /// </summary>
        private long _FavoriteID;

        /// <summary>
        /// 资源ID
        /// </summary>
        private long _ResID;

        /// <summary>
        /// 用户
        /// </summary>
        private long _UserID;

        /// <summary>
        /// 状态
        /// </summary>
        private byte _State;

        /// <summary>
        /// 收藏时间
        /// </summary>
        private DateTime _AddDate;

        /// <summary>
        /// 备用
        /// </summary>
        private string _Extend;
        #endregion

        #region 属性变量
        /// <summary>
        /// 编号
        /// </summary>
        [EWS.Utility.Attributes.PrimaryKey]
        [EWS.Utility.Attributes.DataField("FavoriteID")]
        [DataMember]
        public long FavoriteID
        {
            get { return _FavoriteID; }
            set
            {
                // Only a real change goes further. Setting 5 over 5 leaves EntityState and the
                // change record untouched, while 5 to 7 runs both steps below.
                if (_FavoriteID != value)
                {
                    _FavoriteID = value;
                    // Only Original becomes Modify; any other state is left as it is, so filling
                    // in a fresh entity does not mark it modified.
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        // The string passed is the same as this property's DataField name, so a
                        // rename of the column has to be made in both places.
                        SaveChangeField("FavoriteID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 资源ID
        /// </summary>
        [EWS.Utility.Attributes.DataField("ResID")]
        [DataMember]
        public long ResID
        {
            get { return _ResID; }
            set
            {
                if (_ResID != value)
                {
                    _ResID = value;
                    if (this.EntityState == Utility.Enumerations.EntityState.Original)
                    {
                        this.EntityState = Utility.Enumerations.EntityState.Modify;
                    }

                    if (this.FlagUpdate)
                    {
                        SaveChangeField("ResID", value);
                    }
                }
            }
        }

        /// <summary>
        /// 用户
        /// </summary>
        [EWS.Utility.Attributes.DataField("UserID")]
        [DataMember]
        public long UserID
        {
            get { return _UserID; }
            set
            {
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
        /// 收藏时间
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("AddDate")]
        public DateTime AddDate
        {
            get { return _AddDate; }
            set
            {
                // DateTime inequality compares ticks only. A value with the same ticks but a
                // different Kind counts as unchanged and is neither stored nor recorded.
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
        /// 状态
        /// </summary>
        [EWS.Utility.Attributes.DataField("State")]
        [DataMember]
        public byte State
        {
            get { return _State; }
            set
            {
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
        /// 备用
        /// </summary>
        [DataMember]
        [EWS.Utility.Attributes.DataField("Extend")]
        public string Extend
        {
            get { return _Extend; }
            set
            {
                // String != compares contents, so an equal string from another instance is no
                // change, while null against an empty string is one.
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
        #endregion
        #endregion

        #region 对象克隆

        public object Clone()
        {
            // Clone is a round trip through ToString and CreateInstance(string), so the copy is a
            // separate object rebuilt from serialized data. Whatever the binary serializer does
            // not write is not copied, and any change to ToString changes Clone too.
            return Favorite.CreateInstance(this.ToString());
        }
        #endregion


        #region 反序列化

        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static Favorite CreateInstance()
        {
            // The new entity has default field values: zero ids and state, DateTime.MinValue for
            // AddDate, and a null Extend.
            return new Favorite();
        }
        /// <summary>
        /// CreateInstance 。
        /// </summary>
        public static Favorite CreateInstance(string strInfo)
        {
            // Expects a string in the form ToString produces; the result is whatever the helper's
            // BinaryDeserialize yields for that input.
            Favorite info = Utility.ToolBox.SerializableHelper.BinaryDeserialize<Favorite>(strInfo);
            return info;
        }
        #endregion

        #region 序列化

        /// <summary>
        /// 序列化对象为string类型
        /// </summary>
        public override string ToString()
        {
            // Returns the serialized form rather than a readable description, so logging or
            // concatenating this entity yields that form, and CreateInstance(string) relies on it.
            return Utility.ToolBox.SerializableHelper.BinarySerialize(this);
        }
        #endregion

    }
}
