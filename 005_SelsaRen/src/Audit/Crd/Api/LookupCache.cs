using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using SelsaRen.Audit.Shared.Types;
using SelsaRen.Audit.Shared.Types.Entities;
using SelsaRen.Common.Logging;
using SelsaRen.Audit.Crd.Api.FluentApi;

namespace SelsaRen.Audit.Crd.Api
{
  /// <summary>
  /// Generic implementation of LookupCache with most common members.  Can be used as is for value entities (e.g SchemaEntity, LoginEntity)
  /// or be subclassed for more specific beahvior (e.g. MSAppInfoPropertiesCache, ProcedureCache).
  /// </summary>
  /// <typeparam name="TLookupEntity">Type of lookup entity.</typeparam>
  /// <typeparam name="TValue">Type of lookup value</typeparam>
  /// <typeparam name="TId">Type of lookup entity identity.</typeparam>
  public class LookupCache<TLookupEntity, TValue, TId>
    where TLookupEntity : IBaseEntity, ILookupEntityGeneric<TValue>, new()
    where TId: struct
  {
    /// <summary>
    /// When this size is reached, an entry is removed on a load from the database before the new
    /// one is added. Inserts and LoadAll do not check the limit.
    /// </summary>
    protected const Int32 MAX_CACHE_SIZE = 100000;

    protected Dictionary<TValue, TId> m_cache;

    protected Boolean m_canTestPreviousValue = false;

    protected String m_entitySetName;

    protected DatabaseManager m_manager;

    protected TId m_previousId;

    protected TValue m_previousValue;

    /// <summary>
    /// Creates new LookupCache instance.
    /// <param name="manager">Instance of DatabaseManager to operate on.</param>
    /// <param name="expression">Function that returns proper EntitySet when appied to instance of DatabaseManager.</param>
    /// <param name="valuePropertyName">Expression that select data member (value) from lookup entity.</param>
    /// <remarks>
    /// Client code should try to avoid declaring this type and instead declare more specific cache.  For example, use
    /// SchemaCache instead of LookupCache&lt;SchemaEntity, String, Int64&gt;.
    /// </remarks>
    /// </summary>
    public LookupCache(DatabaseManager manager, Expression<Func<DatabaseManager, IEntitySet>> expression, Expression<Func<TLookupEntity, Object>> valuePropertyName)
    {
      m_manager = manager;
      m_entitySetName = Meta.GetName(expression);
      m_cache = new Dictionary<TValue, TId>();

      ValuePropertyName = valuePropertyName;
      ChangedOn = DateTime.Now;
    }

    public DateTime ChangedOn { get; private set; }

    public IEnumerable<String> Values
    {
      get
      {
        return m_cache.Keys.Select(v => v.ToString());
      }
    }

    protected Expression<Func<TLookupEntity, Object>> ValuePropertyName { get; set; }

    public void Clear()
    {
      m_cache.Clear();
      m_canTestPreviousValue = false;
    }

    /// <summary>
    /// Tries to resolve value of type TValue to its id.  If value is null will return null
    /// </summary>
    /// <param name="value">Entity name.</param>
    /// <returns>ObjectID of entity.</returns>
    /// <remarks>Will add value lookup entity if value does not exist.</remarks>
    public TId? GetSafeValue(TValue value)
    {
      if (value == null)
      {
        return null;
      }

      return GetValue(value);
    }

    /// <summary>
    /// Tries to resolve value of type TValue to its id.  
    /// </summary>
    /// <param name="value">Entity name.</param>
    /// <returns>ObjectID of entity.</returns>
    /// <exception cref="ArgumentNullException">Throws ArgumentNullException if value is not valid value.</exception>
    /// <remarks>Will add value lookup entity if value does not exist.</remarks>
    public TId GetValue(TValue value)
    {
      if (value == null)
      {
        throw new ArgumentNullException("value");
      }

      // A one-entry shortcut for repeated lookups of the same value. The flag keeps the default
      // m_previousValue from being compared before any lookup has run.
      if (m_canTestPreviousValue && m_previousValue.Equals(value))
      {
        return m_previousId;
      }

      TId result;

      if (m_cache.TryGetValue(value, out result))
      {
        return result;
      }

      TLookupEntity entity;

      if (TryGetFromCrd(value, out entity))
      {
        // The double cast through object is needed because the generic TId cannot be converted
        // directly from the entity's ObjectID type. It throws if the runtime types differ.
        result = (TId)(object)entity.ObjectID;
      }
      else
      {
        result = InsertLookupValue(value);
      }

      m_previousValue = value;
      m_previousId = result;
      m_canTestPreviousValue = true;

      return result;
    }

    public void LoadAll()
    {
      var items = (EntitySet<TLookupEntity>)m_manager[m_entitySetName];
      items.Reset();

      // Indexer assignment means duplicate values in the table overwrite earlier ones instead of
      // throwing.
      foreach (var item in items)
      {
        m_cache[item.LookupValue] = (TId)(object)item.ObjectID;
      }
    }

    public void SetManager(DatabaseManager manager)
    {
      m_manager = manager;
    }

    /// <summary>
    /// Inserts new lookup entity.
    /// </summary>
    /// <param name="value">Lookup value.</param>
    /// <returns>ObjectID of new entity.</returns>
    protected virtual TId InsertLookupValue(TValue value)
    {
      TLookupEntity entity = new TLookupEntity();
      entity.LookupValue = value;

      EntitySet<TLookupEntity> entitySet = (EntitySet<TLookupEntity>)m_manager[m_entitySetName];
      entitySet.Add(entity);
      m_manager.Save(entitySet);
      ChangedOn = DateTime.Now;

      // Add throws if the value is already cached, so this method relies on GetValue having missed
      // both the cache and the database.
      m_cache.Add(entity.LookupValue, (TId)(object)entity.ObjectID);

      return (TId)(object)entity.ObjectID;
    }

    protected virtual bool TryGetFromCrd(TValue value, out TLookupEntity entity)
    {
      EntitySet<TLookupEntity> entitySet = (EntitySet<TLookupEntity>)m_manager[m_entitySetName];
      // Reset clears any earlier filter, so only this value's filter applies.
      entitySet.Reset();
      entitySet.AppendFilter(ValuePropertyName, EntitySetFilterConstants.Equal, value);

      entity = entitySet.FirstOrDefault();

      if (entity != null)
      {
        if (m_cache.Count >= MAX_CACHE_SIZE)
        {
          // Dictionary order is not guaranteed, so the entry removed is arbitrary rather than the
          // oldest.
          m_cache.Remove(m_cache.FirstOrDefault().Key);
        }
        
        m_cache[entity.LookupValue] = (TId)(object)entity.ObjectID;
        return true;
      }

      return false;
    }
  }
}
