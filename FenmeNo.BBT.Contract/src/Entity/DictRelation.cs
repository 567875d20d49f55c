/*
 * Represents one row of the T_DictRelation table as a serializable entity, with eight integer
 * columns kept in private fields behind change-tracking properties. Each setter does nothing when
 * the new value equals the current one. On a real change it stores the value, moves EntityState
 * from Unchanged to Changed and, only while the inherited FlagUpdate is true, passes the column
 * name and boxed value to SaveChangeField. ToString serializes the whole object with
 * SerializableHelper, CreateInstance(string) reverses that, and Clone chains the two, so these
 * three methods must stay consistent.
 */
namespace FenmeNo.BBT.Contract.Entity
{
    #region Using Directives

    using System;
    using System.Runtime.Serialization;
    using EWS.Utility;
    using EWS.Utility.Attributes;
    using EWS.Utility.ToolBox;

    #endregion

    /// <summary>
    /// 业务实体-DictRelation
    /// </summary>
    [Serializable]
    [DataContract]
    [DataTable("T_DictRelation")]
    public class DictRelation : BaseEntity, ICloneable
    {        
       #region Model

        /// <summary>
        /// Backing fields start at 0, and setters skip equal values, so assigning 0 to a fresh
        /// instance neither changes EntityState nor reaches SaveChangeField.
        /// </summary>
        private int _RID;
        private int _ID;
        private int _Subject;
        private int _Grade;
        private int _Version;
        private int _Dan;
        private int _Jie;
        private int _Dian;

        /// <summary>
        /// RID is the only member marked PrimaryKey. The DataField text must match the column name,
        /// and the setter passes the same text to SaveChangeField.
        /// </summary>
        [DataField("RID")]
        [DataMember()]
        [PrimaryKey()]
        public int RID
        {
            set
            {
                // The inequality guard stops a repeated assignment from marking a clean entity
                // dirty: setting RID from 5 to 5 leaves EntityState Unchanged, while 5 to 6 moves
                // it to Changed.
                if (this._RID != value)
                {
                    this._RID = value;
                    // Only Unchanged is promoted; the setter leaves any other EntityState value as
                    // it is.
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    // The state change above happens regardless of FlagUpdate; this flag only
                    // decides whether the column and its new value are reported.
                    if (this.FlagUpdate)
                        this.SaveChangeField("RID", (object)value);
                }
            }
            get { return this._RID; }
        }
        /// <summary>
        /// ID and the six properties after it follow the RID pattern but carry no PrimaryKey
        /// attribute.
        /// </summary>
        [DataField("ID")]
        [DataMember()]
        public int ID
        {
            set
            {
                if (this._ID != value)
                {
                    this._ID = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("ID", (object)value);
                }
            }
            get { return this._ID; }
        }
        /// <summary>
        /// Subject, Grade, Version, Dan, Jie and Dian follow the order of the six integer
        /// parameters that open ILessonDic.GetDicUpfilePath and the GetResource2 and
        /// SourceCountAll2 operations of IResources.
        /// </summary>
        [DataField("Subject")]
        [DataMember()]
        public int Subject
        {
            set
            {
                if (this._Subject != value)
                {
                    this._Subject = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Subject", (object)value);
                }
            }
            get { return this._Subject; }
        }
        [DataField("Grade")]
        [DataMember()]
        public int Grade
        {
            set
            {
                if (this._Grade != value)
                {
                    this._Grade = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Grade", (object)value);
                }
            }
            get { return this._Grade; }
        }
        [DataField("Version")]
        [DataMember()]
        public int Version
        {
            set
            {
                if (this._Version != value)
                {
                    this._Version = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Version", (object)value);
                }
            }
            get { return this._Version; }
        }
        [DataField("Dan")]
        [DataMember()]
        public int Dan
        {
            set
            {
                if (this._Dan != value)
                {
                    this._Dan = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Dan", (object)value);
                }
            }
            get { return this._Dan; }
        }
        [DataField("Jie")]
        [DataMember()]
        public int Jie
        {
            set
            {
                if (this._Jie != value)
                {
                    this._Jie = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Jie", (object)value);
                }
            }
            get { return this._Jie; }
        }
        [DataField("Dian")]
        [DataMember()]
        public int Dian
        {
            set
            {
                if (this._Dian != value)
                {
                    this._Dian = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Dian", (object)value);
                }
            }
            get { return this._Dian; }
        }
        #endregion Model

        #region Methods
        
        /// <summary>
        /// Clone builds a separate DictRelation object by passing ToString's output straight to
        /// CreateInstance(string), so changing how either one serializes breaks cloning.
        /// </summary>
        public object Clone()
        {
            return CreateInstance(this.ToString());
        }

        /// <summary>
        /// The new instance has every column at 0 and has not been through any setter.
        /// </summary>
        public static DictRelation CreateInstance()
        {
            return new DictRelation();
        }

        /// <summary>
        /// Expects the string that ToString produces; the text goes to the binary deserializer with
        /// DictRelation as the target type.
        /// </summary>
        public static DictRelation CreateInstance(string strInfo)
        {
            return SerializableHelper.BinaryDeserialize<DictRelation>(strInfo);
        }

        /// <summary>
        /// Returns the serialized form rather than readable text, so logging or concatenating a
        /// DictRelation yields that serialized string.
        /// </summary>
        public override string ToString()
        {
            return SerializableHelper.BinarySerialize(this);
        }

        #endregion Methods
	}
}
