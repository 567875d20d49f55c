/*
 * Maps a row of the T_Function table to a serializable entity with nine columns of mixed type:
 * integers, strings, a DateTime and a byte. Every property setter compares the new value against
 * its backing field. On a real change it stores the value, promotes EntityState from Unchanged to
 * Changed and, while FlagUpdate is set, passes the column name and boxed value to SaveChangeField.
 * ToString, CreateInstance(string) and Clone share one binary serialization round trip, and the
 * IFunction service contract takes and returns this type.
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
    /// 业务实体-Function
    /// </summary>
    [Serializable]
    [DataContract]
    [DataTable("T_Function")]
    public class Function : BaseEntity, ICloneable
    {        
       #region Model

        /// <summary>
        /// Fields start at their defaults: 0 for the numbers, null for the strings and
        /// DateTime.MinValue for AddTime. A fresh instance assigned those same values therefore
        /// stays Unchanged.
        /// </summary>
        private int _MID;
        private int _PID;
        private string _Name;
        private string _PageUrl;
        private string _Remark;
        private string _Code;
        private DateTime _AddTime;
        private byte _State;
        private int _SortID;

        /// <summary>
        /// MID is the only PrimaryKey column here. IFunction's Add, DeleteByID and GetEntity1 use
        /// int, the same type as MID.
        /// </summary>
        [DataField("MID")]
        [DataMember()]
        [PrimaryKey()]
        public int MID
        {
            set
            {
                if (this._MID != value)
                {
                    this._MID = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("MID", (object)value);
                }
            }
            get { return this._MID; }
        }
        /// <summary>
        /// PID is a plain int; nothing in this class checks that its value matches any other row's
        /// MID.
        /// </summary>
        [DataField("PID")]
        [DataMember()]
        public int PID
        {
            set
            {
                if (this._PID != value)
                {
                    this._PID = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("PID", (object)value);
                }
            }
            get { return this._PID; }
        }
        [DataField("Name")]
        [DataMember()]
        public string Name
        {
            set
            {
                // String != compares contents, not references, so assigning an equal string from
                // another source is ignored. Null and the empty string differ, so switching
                // between them counts as a change and is reported.
                if (this._Name != value)
                {
                    this._Name = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Name", (object)value);
                }
            }
            get { return this._Name; }
        }
        [DataField("PageUrl")]
        [DataMember()]
        public string PageUrl
        {
            set
            {
                if (this._PageUrl != value)
                {
                    this._PageUrl = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("PageUrl", (object)value);
                }
            }
            get { return this._PageUrl; }
        }
        [DataField("Remark")]
        [DataMember()]
        public string Remark
        {
            set
            {
                if (this._Remark != value)
                {
                    this._Remark = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Remark", (object)value);
                }
            }
            get { return this._Remark; }
        }
        [DataField("Code")]
        [DataMember()]
        public string Code
        {
            set
            {
                if (this._Code != value)
                {
                    this._Code = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("Code", (object)value);
                }
            }
            get { return this._Code; }
        }
        [DataField("AddTime")]
        [DataMember()]
        public DateTime AddTime
        {
            set
            {
                // DateTime inequality compares only the tick count, so a value with the same ticks
                // but a different Kind is treated as unchanged and is not reported.
                if (this._AddTime != value)
                {
                    this._AddTime = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("AddTime", (object)value);
                }
            }
            get { return this._AddTime; }
        }
        /// <summary>
        /// State is a byte, so values range from 0 through 255; the setter accepts any of them
        /// without further checks.
        /// </summary>
        [DataField("State")]
        [DataMember()]
        public byte State
        {
            set
            {
                if (this._State != value)
                {
                    this._State = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("State", (object)value);
                }
            }
            get { return this._State; }
        }
        /// <summary>
        /// SortID is stored and reported like the other integers; nothing in this class orders
        /// instances by it.
        /// </summary>
        [DataField("SortID")]
        [DataMember()]
        public int SortID
        {
            set
            {
                if (this._SortID != value)
                {
                    this._SortID = value;
                    if (this.EntityState == EWS.Utility.Enumerations.EntityState.Unchanged)
                    {
                        this.EntityState = EWS.Utility.Enumerations.EntityState.Changed;
                    }
                    if (this.FlagUpdate)
                        this.SaveChangeField("SortID", (object)value);
                }
            }
            get { return this._SortID; }
        }
        #endregion Model

        #region Methods
        
        /// <summary>
        /// Clone builds a separate Function by feeding ToString's output to CreateInstance(string),
        /// so both must use the same serializer.
        /// </summary>
        public object Clone()
        {
            return CreateInstance(this.ToString());
        }

        /// <summary>
        /// Returns a Function with numbers at 0, strings null and AddTime at DateTime.MinValue.
        /// </summary>
        public static Function CreateInstance()
        {
            return new Function();
        }

        /// <summary>
        /// The argument must be the serialized form that a Function's ToString returns; it goes
        /// straight to the binary deserializer typed as Function.
        /// </summary>
        public static Function CreateInstance(string strInfo)
        {
            return SerializableHelper.BinaryDeserialize<Function>(strInfo);
        }

        /// <summary>
        /// Returns serialized data instead of a readable description, so string concatenation or
        /// logging of a Function yields that data.
        /// </summary>
        public override string ToString()
        {
            return SerializableHelper.BinarySerialize(this);
        }

        #endregion Methods
	}
}
