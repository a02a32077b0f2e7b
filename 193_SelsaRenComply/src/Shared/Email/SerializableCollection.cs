/*
 * Holds string key/value pairs in a plain dictionary so they survive binary serialization, copying
 * them in from a NameValueCollection or StringDictionary and back out again. A caller builds one
 * from the source collection, serializes it, then calls the matching CopyTo overload on the target
 * collection to restore the entries.
 */
using System;
using System.Collections.Generic;
using System.Net.Mail;
using System.Net.Mime;
using System.Collections;
using System.Collections.Specialized;

namespace SelsaRen.Comply.Shared.Email
{
    [Serializable]
    public class SerializableCollection
    {
        IDictionary<string, string> Collection = new Dictionary<string, string>();

        public SerializableCollection() { }
        
        public SerializableCollection(NameValueCollection coll)
        {
            foreach (var key in coll.Keys)
            {
                // The NameValueCollection indexer joins several values under one key with commas,
                // so each key arrives once with a single combined string.
                Collection.Add((string)key, (string)coll[(string)key]);
            }
        }

        public SerializableCollection(StringDictionary coll)
        {
            foreach (var key in coll.Keys)
            {
                Collection.Add((string)key, (string)coll[(string)key]);
            }
        }

        public void CopyTo(NameValueCollection scol)
        {
            foreach (var key in Collection.Keys)
            {
                // NameValueCollection.Add appends to any values already under the key instead of
                // replacing them.
                scol.Add(key, Collection[key]);
            }
        }


        public void CopyTo(StringDictionary scol)
        {
            foreach (var key in Collection.Keys)
            {
                // StringDictionary.Add throws on an existing key, so existing keys are overwritten
                // instead.
                if(scol.ContainsKey(key))
                    scol[key] = Collection[key];
                else
                    scol.Add(key, Collection[key]);
            }
        }
    }
}
