using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EWS.Utility.Enumerations;

namespace EWS.Utility
{
    /// <summary>
    /// The base of the contract entities; keeps the entity's state and the fields changed since it was loaded.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class BaseEntity
    {
        private EntityState _EntityState;
        private Dictionary<string, object> _ChangeFields = new Dictionary<string, object>();

        /// <summary>
        /// 实体状态（新建时为 0，读出后为未改，改过后为已改）
        /// </summary>
        public EntityState EntityState
        {
            get { return _EntityState; }
            set { _EntityState = value; }
        }

        /// <summary>
        /// 是否记录改过的字段（读出的实体才记录）
        /// </summary>
        public bool FlagUpdate
        {
            get { return _EntityState != 0; }
        }

        /// <summary>
        /// 记录改过的字段及其新值
        /// </summary>
        protected void SaveChangeField(string field, object value)
        {
            if (_ChangeFields == null) _ChangeFields = new Dictionary<string, object>();
            _ChangeFields[field] = value;
        }
    }
}
