using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Prisavia.Utilities;

namespace Prisavia.Ormapping
{
    /// <summary>
    /// An entity: one table (class name less "Entity"; a subclass maps to its base's table), a column per property,
    /// text key Id. A setter records that its property was set, and an update writes only those.
    /// </summary>
    [Serializable]
    public abstract class Entity
    {
        private readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        private readonly HashSet<string> _set = new HashSet<string>();
        private readonly HitTestClip _clip;

        protected Entity()
        {
            _clip = new HitTestClip(this);
        }

        public string Id { get { return Get<string>(); } set { Set(value); } }

        public HitTestClip HitTestClip { get { return _clip; } }

        protected T Get<T>([CallerMemberName] string name = null)
        {
            object value;
            return _values.TryGetValue(name, out value) && value != null ? (T)value : default(T);
        }

        protected void Set(object value, [CallerMemberName] string name = null)
        {
            _values[name] = value;
            _set.Add(name);
        }

        internal IEnumerable<string> SetProperties { get { return _set; } }

        /// <summary>Every property that holds a value, read or set.</summary>
        internal IEnumerable<string> ValueProperties { get { return _values.Keys; } }

        internal void Load(string name, object value)
        {
            _values[name] = value;
        }

        internal void ClearSet()
        {
            _set.Clear();
        }
    }

    /// <summary>How an entity is saved: its mode, and whether its Id is given by the caller.</summary>
    [Serializable]
    public class HitTestClip
    {
        private readonly Entity _entity;
        private ProcessMode? _mode;

        public HitTestClip(Entity entity)
        {
            _entity = entity;
        }

        /// <summary>Insert when Id is empty, else Update, unless set.</summary>
        public ProcessMode ProcessMode
        {
            get { return _mode ?? (string.IsNullOrEmpty(_entity.Id) ? ProcessMode.Insert : ProcessMode.Update); }
            set { _mode = value; }
        }

        /// <summary>The unit the entity's data belongs to.</summary>
        public string DataHosCode { get; set; }

        /// <summary>The Id is given (e.g. a unit code): an insert keeps it.</summary>
        public bool IsOpenIdHolder { get; set; }

        /// <summary>Takes a new Id now, so that other entities can refer to it before the insert.</summary>
        public void OpenIdHolder()
        {
            _entity.Id = Db.NewId();
            IsOpenIdHolder = true;
            _mode = ProcessMode.Insert;
        }
    }
}
