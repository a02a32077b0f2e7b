/*
 * Maps lookup values to their database ids, inserting a row when a value is unknown. GetValue
 * checks a one-entry memo of the last resolved value, then the dictionary, then the entity set
 * named by the constructor's expression, and inserts the value as a last resort. LoadAll preloads
 * the whole table. ChangedOn records construction and each insert, and Values lists the cached
 * keys as strings. The byte-array subclass swaps in a content comparer for hashed keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Comply.Shared.DotNet;
using SelsaRen.Comply.Shared.Types;


namespace SelsaRen.Comply.Crd.Api {
    public interface ILookupCache {
        IEnumerable<string> Values { get; }
        DateTime ChangedOn { get; }
    }
    public class LookupCache<TLookupEntity, TValue, TId> :  ILookupCache
        where TLookupEntity : IBaseEntity, ILookupEntityGeneric<TValue>, new()
        where TId : struct {

        #region Private members

        /// <summary>
        /// The limit is enforced only in TryGetFromCrd; InsertLookupValue and LoadAll add entries
        /// without checking it.
        /// </summary>
        protected const int MAX_CACHE_SIZE = 100000;
        protected Dictionary<TValue, TId> m_cache;
        protected ComplyDbManager m_manager;
        protected string m_entitySetName;
        #endregion // Private members

        #region Protected members

        /// <summary>
        /// These hold the last value resolved through the database and its id.
        /// m_canTestPreviousValue guards them until the first such resolution.
        /// </summary>
        protected TId m_previousId;
        protected TValue m_previousValue;
        protected bool m_canTestPreviousValue;
        #endregion // Protected membmers

        #region Protected properties

        protected Expression<Func<TLookupEntity, object>> ValuePropertyName { get; set; }

        #endregion // Protected properties


        public LookupCache(ComplyDbManager manager, Expression<Func<ComplyDbManager, FluentApi.IEntitySet>> expression, Expression<Func<TLookupEntity, object>> valuePropertyName)
        {
            m_manager = manager;
            // The name taken from the expression later indexes m_manager to fetch the entity set
            // for each query and insert.
            m_entitySetName = Meta.GetName(expression);
            m_cache = new Dictionary<TValue, TId>();
            ValuePropertyName = valuePropertyName;
            ChangedOn = DateTime.Now;
        }

        #region Public members

        public void Clear() {
            m_cache.Clear();
            // Disabling the memo keeps GetValue from returning the last id after the cache has
            // been emptied.
            m_canTestPreviousValue = false;
        }
        /// <summary>
        /// Only the manager is replaced; the ids already cached are kept.
        /// </summary>
        public void SetManager(ComplyDbManager manager) {
            m_manager = manager;
        }


        #endregion

        /// <summary>
        /// A null value gives null instead of the ArgumentNullException that GetValue throws.
        /// </summary>
        public TId? GetSafeValue(TValue value) {
            if (value == null) {
                return null;
            }
            return (TId?)GetValue(value);
        }

        /// <summary>
        /// For example, if "dbo" is in neither the cache nor the table, it is inserted and gets,
        /// say, id 7, which the memo remembers. A second "dbo" call then returns 7 without a
        /// dictionary lookup. Dictionary hits return early and leave the memo unchanged.
        /// </summary>
        public TId GetValue(TValue value) {
            if (value == null) {
                throw new ArgumentNullException("value");
            }

            // if value is the same as in last fetch, we don't test dictonary
            // but return desired value
            if (m_canTestPreviousValue == true && m_previousValue.Equals(value) == true) {
                return m_previousId;
            }

            TId valueToReturn;
            // test cache first
            if (m_cache.TryGetValue(value, out valueToReturn) == true) {
                return valueToReturn;
            }
            // then try to get value
            TLookupEntity entity;
            if (TryGetFromCrd(value, out entity) == true) {
                // ObjectID is boxed and unboxed to TId, so its runtime type must be exactly TId or
                // an InvalidCastException is thrown.
                valueToReturn = (TId)(object)entity.ObjectID;
            } else {
                // the value doesn't eixts in CRD so we need to insert it
                valueToReturn = InsertLookupValue(value);
            }

            m_previousValue = value;
            m_previousId = valueToReturn;
            m_canTestPreviousValue = true;
            return valueToReturn;
        }

        /// <summary>
        /// The value is saved through its own entity set, and only then are ChangedOn and the cache
        /// updated. Dictionary.Add throws if the key is already cached.
        /// </summary>
        protected virtual TId InsertLookupValue(TValue value) {
            // if entity is not in the cache, and it doesn't exists in the database, add it
            TLookupEntity entity = new TLookupEntity();
            entity.LookupValue = value;
            var entitySet = (FluentApi.EntitySet<TLookupEntity>)m_manager[m_entitySetName];
            entitySet.Add(entity);
            m_manager.Save(entitySet);
            ChangedOn = DateTime.Now;
            m_cache.Add(entity.LookupValue, (TId)(object)entity.ObjectID);

            return (TId)(object)entity.ObjectID;
        }

        /// <summary>
        /// The set is reset, filtered on ValuePropertyName equal to value, and its first match
        /// taken. A hit is also cached.
        /// </summary>
        protected virtual bool TryGetFromCrd(TValue value, out TLookupEntity entity) {
            var entitySet = (FluentApi.EntitySet<TLookupEntity>)m_manager[m_entitySetName];
            entitySet.Reset();
            entitySet.AppendFilter(ValuePropertyName, EntitySetFilterConstants.Equal, value);
            entity = entitySet.FirstOrDefault();

            if (entity != null) {
                // When full, one entry is evicted: the first key the dictionary enumerates, not
                // the oldest or least used.
                if (m_cache.Count >= MAX_CACHE_SIZE) {
                    m_cache.Remove(m_cache.FirstOrDefault().Key);
                }
                m_cache[entity.LookupValue] = (TId)(object)entity.ObjectID;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The indexer overwrites existing keys, so reloading is harmless. This leaves ChangedOn
        /// and the memo unchanged.
        /// </summary>
        public void LoadAll() {
            LogHelper.Debug("Loading all lookup values for ", m_entitySetName);
            var entitySet = (FluentApi.EntitySet<TLookupEntity>)m_manager[m_entitySetName];
            entitySet.Reset();
            foreach (var result in entitySet) {
                m_cache[result.LookupValue] = (TId)(object)result.ObjectID;
            }
        }

        public IEnumerable<string> Values {
            get {
                return m_cache.Keys.Select(v => v.ToString());
            }
        }
        public DateTime ChangedOn {
            get;
            private set;
        }
    }

    /// <summary>
    /// Customized lookup cache which uses `byte[]` as data key (HashedValue)
    /// </summary>
    public class LookupCacheWithByteArrayKey<TLookupEntity, TId> : LookupCache<TLookupEntity, byte[], TId>
        where TLookupEntity : BaseEntity<TId>, ILookupEntityGeneric<byte[]>, new()
        where TId : struct {

        public LookupCacheWithByteArrayKey(ComplyDbManager manager, Expression<Func<ComplyDbManager, FluentApi.IEntitySet>> expression, Expression<Func<TLookupEntity, object>> valuePropertyName)
            : base(manager, expression, valuePropertyName) {

            // This replaces the base dictionary. Arrays compare by reference by default, so
            // without the comparer two arrays with equal bytes would be separate keys.
            m_cache = new Dictionary<byte[], TId>(new ByteArrayComparer());
        }

        public string Value {
            get { throw new NotImplementedException("This isn't implemented on lookups of byte arrays."); }
        }
    }
}
