/*
 * Abstract keyed collection of model objects, keyed by each item's ModelObject.Key; subclasses
 * load and save their items through a DataSet.
 */
using System;
using System.Collections.ObjectModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Enforce.Engine.Model
{
    /// <summary>
    /// Summary description for ModelCollection.
    /// </summary>
    public abstract class ModelCollection<TKey, TItem> : KeyedCollection<String, TItem>
    {
        #region construction

        internal ModelCollection()
        {
        }

        #endregion construction

        public abstract TItem NewItem { get; }

        #region properties

        protected Controller dc = Controller.Instance;

        #endregion properties

        #region abstract methods

        abstract internal void Load(DataSet ds);

        abstract internal void Save(DataSet ds);

        #endregion abstract methods

        #region public methods

        /// <summary>
        /// Returns default(TItem), which is null for reference types, instead of throwing when no
        /// item has that key.
        /// </summary>
        public TItem GetByName(string aName)
        {
            if (Contains(aName))
            {
                return base[aName];
            }
            else
            {
                return default(TItem);
            }
        }

        #endregion public methods

        #region overrides

        /// <summary>
        /// Items must derive from ModelObject; otherwise the as cast yields null and reading Key
        /// throws.
        /// </summary>
        protected override string GetKeyForItem(TItem item)
        {
            return (item as ModelObject).Key;
        }

        #endregion overrides

        /// <summary>
        /// Must be called when an item's Name changes, because the lookup keeps the old key
        /// otherwise.
        /// </summary>
        internal void ChangeItemKey(TItem item, string newKey)
        {
            base.ChangeItemKey(item, newKey);
        }
    }
}
