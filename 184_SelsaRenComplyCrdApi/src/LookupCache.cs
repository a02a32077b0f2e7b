/*
 * Translates lookup values into their database ids and adds a new lookup row when a value is
 * unknown. GetValue checks, in order, the last value it resolved, an in-memory dictionary, a
 * database query filtered on ValuePropertyName, and finally inserts a new entity into the
 * manager's entity set named in the constructor. LoadAll prefills the dictionary, Clear empties
 * it, and ChangedOn records the time of the last insert. The byte-array subclass swaps in a
 * dictionary with a custom key comparer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Comply.Crd.Api.FluentApi;
using SelsaRen.Comply.Shared;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Types;

namespace SelsaRen.Comply.Crd.Api
{
    // for effectivenes (reading one big table, instead of many hits into database)
    public class LookupCache<TLookupEntity, TValue, TId> : ILookupCache
        where TLookupEntity : IBaseEntity, ILookupEntityGeneric<TValue>, new()
        where TId : struct
    {
        /// <summary>
        /// This cap is checked only when a value found in the database is added to the cache.
        /// </summary>
        protected const Int32 MAX_CACHE_SIZE = 100000;

        protected Dictionary<TValue, TId> m_cache;
        protected ComplyDbManager m_manager;
        protected String m_entitySetName;

        protected Expression<Func<TLookupEntity, Object>> ValuePropertyName
        {
            get; set;
        }

        // store last value/id (to prevent using cache at all)
        protected TId m_previousId;
        /// <summary>
        /// A one-entry shortcut: repeated calls with the same value return the stored id without a
        /// dictionary lookup. Clear turns it off.
        /// </summary>
        protected TValue m_previousValue;
        protected bool m_canTestPreviousValue;

        #region Public Methods

        public LookupCache(ComplyDbManager manager, Expression<Func<ComplyDbManager, IEntitySet>> expression, Expression<Func<TLookupEntity, Object>> valuePropertyName)
        {
            m_manager = manager;
            m_entitySetName = Meta.GetName(expression);
            m_cache = new Dictionary<TValue, TId>();
            ValuePropertyName = valuePropertyName;
            ChangedOn = DateTime.Now;
        }

        public DateTime ChangedOn { get; private set; }

        public void Clear()
        {
            m_cache.Clear();
            m_canTestPreviousValue = false;
        }

        public void SetManager(ComplyDbManager manager)
        {
            m_manager = manager;
        }

        public TId? GetSafeValue(TValue value)
        {
            // Unlike GetValue, a null value yields null here instead of throwing.
            if(value == null)
                return null;

            return GetValue(value);
        }

        public TId GetValue(TValue value)
        {
            if(value == null)
                throw new ArgumentNullException("value");

            if(m_canTestPreviousValue && m_previousValue.Equals(value))
            {
                return m_previousId;
            }

            TId id;

            if(m_cache.TryGetValue(value, out id))
                return id;

            TLookupEntity l;

            // A cache miss costs one database query. If no row matches, a new row is inserted, so
            // an unknown value always ends up with an id.
            if(TryGetFromCrd(value, out l))
            {
                id = (TId) l.ObjectID;
            }
            else
            {
                id = InsertLookupValue(value);                
            }

            m_previousValue = value;
            m_previousId = id;
            m_canTestPreviousValue = true;

            return id;
        }

        #endregion

        #region Protected Methods

        protected virtual TId InsertLookupValue(TValue value)
        {
            var item = new TLookupEntity { LookupValue = value }; 
            var es = (EntitySet<TLookupEntity>)(m_manager[m_entitySetName]);

            es.Add(item);
            m_manager.Save(es);
            ChangedOn = DateTime.Now;

            // ObjectID is read only after Save, and the new pair is cached so the next lookup of
            // this value skips the database.
            m_cache.Add(item.LookupValue, (TId)item.ObjectID);
            return (TId)item.ObjectID;
        }

        protected virtual bool TryGetFromCrd(TValue value, out TLookupEntity entity)
        {
            var es = (EntitySet<TLookupEntity>) (m_manager[m_entitySetName]);

            // Reset runs before the filter is appended, so the shared entity set is queried for
            // this value's equality filter.
            es.Reset();
            es.AppendFilter(ValuePropertyName, EntitySetFilterConstants.Equal, value);

            entity = es.FirstOrDefault();
            if(entity != null)
            {
                // With 100000 entries already cached, one entry (the first in dictionary
                // enumeration order) is removed before the new one is added, so the count stays at
                // 100000.
                if(m_cache.Count >= MAX_CACHE_SIZE)
                {
                    // cache to big simply remove one item
                    m_cache.Remove(m_cache.FirstOrDefault().Key);
                }

                m_cache[entity.LookupValue] = (TId)entity.ObjectID;

                return true;
            }
            return false;
        }

        public void LoadAll()
        {
            LogHelper.Log("Loading all lookup values for ", m_entitySetName);
            var es = (EntitySet<TLookupEntity>)(m_manager[m_entitySetName]);
            es.Reset();

            foreach(var e in es)
            {
                // The indexer overwrites existing keys, so loading on top of a filled cache does
                // not throw on duplicates.
                m_cache[e.LookupValue] = (TId)e.ObjectID;
            }
        }

        public IEnumerable<string> Values
        {
            get { return m_cache.Keys.Select(v => v.ToString()); }
        }
        #endregion
    }

    public class LookupCacheWithByteArrayKey<TLookupEntity, TId>:LookupCache<TLookupEntity, byte[],TId>
        where TLookupEntity : BaseEntity<TId>, ILookupEntityGeneric<byte[]>, new()
        where TId : struct
    {
        public LookupCacheWithByteArrayKey(ComplyDbManager manager, Expression<Func<ComplyDbManager, IEntitySet>> expression, Expression<Func<TLookupEntity, Object>> valuePropertyName) : base(manager, expression, valuePropertyName)
        {
            // Replaces the dictionary the base constructor created. Default equality for byte[]
            // compares references, so this comparer is used for the keys instead.
            m_cache = new Dictionary<byte[], TId>(new Shared.DotNet.ByteArrayComparer());
        }

        public String Value {get {throw new NotImplementedException("This isn't implemented on lookups of byte arrays.");}}
    }
}
