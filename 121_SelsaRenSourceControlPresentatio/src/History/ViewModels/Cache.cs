/*
 * Keeps one lazily created value per string key: GetItem returns the stored value, or on a key's
 * first request builds one with the creator and stores it; entries are never removed.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace SelsaRen.SourceControl.Presentation.History.ViewModels
{
    public class Cache<T> where T : new()
    {
        Dictionary<string, T> Storage { get; }
        Expression<Func<T>> Creator { get; }
        
        public Cache(Expression<Func<T>> creator)
        {
            Storage = new Dictionary<string, T>();
            Creator = creator;
        }

        public T GetItem(string key)
        {
            if (!Storage.ContainsKey(key))
                return Add(key, CreateItem());

            return Storage[key];
        }

        T CreateItem()
        {
            // The expression is compiled on each miss, and the creator receives no key, so it must
            // read other state to know which key it is filling.
            return Creator.Compile()();
        }

        T Add(string key, T item)
        {
            Storage.Add(key, item);
            return item;
        }
    }
}
