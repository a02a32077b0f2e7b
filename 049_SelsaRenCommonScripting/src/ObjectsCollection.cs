/*
 * Stores the keyed child items of a SQL object model and serializes and scripts them as one unit.
 * Items are added by key but enumerated, copied and scripted as values. ToXml delegates to each
 * value, while FromXml passes each direct child element to the OnAddToCollection2 handler, which
 * builds and stores the item. Drop scripts run in the reverse of create order.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
    public class ObjectsCollection : IObjectsCollection
    {
        /// <summary>
        /// Backing store, which subclass constructors may replace; callers pick the keys, such as a
        /// body Number or a ColumnId.
        /// </summary>
        protected Dictionary<object, object> objects;
        /// <summary>
        /// One static lock object shared by every instance; SyncRoot hands it out, so callers
        /// locking on any collection's SyncRoot serialize against all collections.
        /// </summary>
        public readonly static object objectsCollectionLock = new object();

        public string Caption
        {
            get { return caption; }
            set { caption = value; }
        }
        /// <summary>
        /// Default caption; it doubles as the XML element name and as the identity that Matches
        /// compares.
        /// </summary>
        string caption = "objects";

        internal ObjectsCollection()
        {
            objects = new Dictionary<object, object>();
        }

        internal ObjectsCollection(string caption)
        {
            objects = new Dictionary<object, object>();
            this.caption = caption;
        }

        internal ObjectsCollection(string caption, int capacity)
        {
            objects = new Dictionary<object, object>();
            this.caption = caption;
        }

        public bool Contains(object key)
        {
            return objects.ContainsKey(key);
        }

        /// <summary>
        /// Dictionary throws ArgumentException on a duplicate key; use the indexer setter to
        /// replace an existing item.
        /// </summary>
        public void Add(object key, object value)
        {
            objects.Add(key, value);
        }

        public void Clear()
        {
            objects.Clear();
        }

        public void Remove(object key)
        {
            if (objects.ContainsKey(key))
            {
                objects.Remove(key);
            }
        }

        /// <summary>
        /// Reading a missing key yields null because TryGetValue leaves result at its default;
        /// writing adds the key or overwrites its value.
        /// </summary>
        public object this[object key]
        {
            get
            {
                object result = null;
                objects.TryGetValue(key, out result);
                return result;
            }
            set
            {
                objects[key] = value;
            }
        }

        public event OnAddToCollectionDelegate2 OnAddToCollection2;

        public string XmlElementName
        {
            get { return Caption; }
        }

        public void ToXml(XmlWriter xmlWriter)
        {
            ToXml(xmlWriter, XmlElementName);
        }

        /// <summary>
        /// The element is named by xmlElementName, or by Caption when that is empty, with spaces
        /// removed either way, so a caption of "My Items" gives &lt;MyItems&gt;. The foreach casts
        /// each value, so a value that does not implement IXmlSerializable throws
        /// InvalidCastException.
        /// </summary>
        public virtual void ToXml(XmlWriter xmlWriter, string xmlElementName) 
        {
            string name = (!string.IsNullOrEmpty(xmlElementName) ? xmlElementName : Caption.Replace(" ", string.Empty));
            name = name.Replace(" ", string.Empty);

            xmlWriter.WriteStartElement(name);

            foreach (IXmlSerializable obj in this)
                obj.ToXml(xmlWriter);

            xmlWriter.WriteEndElement();
        }

        /// <summary>
        /// Expects the reader on the collection's start element and returns without reading
        /// anything when no OnAddToCollection2 handler is subscribed. For
        /// &lt;Params&gt;&lt;P/&gt;&lt;P/&gt;&lt;/Params&gt; at depth 0, the handler gets each
        /// &lt;P&gt; at depth 1 and must move the reader past it. Other nodes are skipped with Read
        /// until the depth falls back to 0, where ReadEndElement consumes &lt;/Params&gt;.
        /// </summary>
        public void FromXml(XmlReader xmlReader)
        {
            if (this.OnAddToCollection2 == null)
                return;

            int originalDepth = xmlReader.Depth;
            if (!xmlReader.IsEmptyElement)
            {
                xmlReader.ReadStartElement();
                do
                {
                    if (xmlReader.NodeType == XmlNodeType.Element)
                    {
                        if (originalDepth == xmlReader.Depth - 1)
                        {
                            OnAddToCollection2(null, xmlReader);
                        }
                    }
                    else if (originalDepth <= xmlReader.Depth - 1)
                        xmlReader.Read();
                }
                while (originalDepth <= xmlReader.Depth - 1);
                xmlReader.ReadEndElement();
            }
            else
                xmlReader.Read();
        }

        /// <summary>
        /// Exposes the live backing dictionary, so changes made through it change this collection.
        /// </summary>
        public IDictionary AsIDictionary
        {
            get { return objects; }
        }

        public ICollection AsICollection
        {
            get { return this; }
        }

        public bool IsSynchronized
        {
            get { return false; }
        }

        public int Count
        {
            get { return objects.Count; }
        }

        public void CopyTo(Array array, int index)
        {
            ((ICollection)objects.Values).CopyTo(array, index);
        }

        public object SyncRoot
        {
            get { return ObjectsCollection.objectsCollectionLock; }
        }

        public IEnumerator GetEnumerator()
        {
            return objects.Values.GetEnumerator();
        }

        /// <summary>
        /// Looks each key up through the indexer and scripts only values that implement
        /// IScriptableObject; always returns true.
        /// </summary>
        public bool ScriptCreate(StreamWriter script)
        {
            foreach (object key in objects.Keys)
            {
                IScriptableObject obj = this[key] as IScriptableObject;
                if (obj != null)
                    obj.ScriptCreate(script);
            }

            return true;
        }

        public bool ScriptCreate(StreamWriter script, Predicate<IScriptableObject> condition)
        {
            foreach (object key in objects.Keys)
            {
                IScriptableObject obj = this[key] as IScriptableObject;
                if (obj != null && condition(obj))
                    obj.ScriptCreate(script);
            }

            return true;
        }

        /// <summary>
        /// Collects the scriptable values first and then drops them from last to first: if A, B and
        /// C were created in that order, they are dropped as C, B, A.
        /// </summary>
        public bool ScriptDrop(StreamWriter script)
        {
            ArrayList objs = new ArrayList(objects.Count);
            foreach (object key in objects.Keys)
            {
                IScriptableObject obj = this[key] as IScriptableObject;
                if (obj != null)
                    objs.Add(obj);
            }

            for (int i = objs.Count - 1; i >= 0; i--)
            {
                IScriptableObject obj = objs[i] as IScriptableObject;
                if (obj != null)
                    obj.ScriptDrop(script);
            }

            return true;
        }

        public bool ScriptDrop(StreamWriter script, Predicate<IScriptableObject> condition)
        {
            List<IScriptableObject> objs = new List<IScriptableObject>(objects.Count);
            foreach (object key in objects.Keys)
            {
                IScriptableObject obj = this[key] as IScriptableObject;
                if (obj != null && condition(obj))
                    objs.Add(obj);
            }

            for (int i = objs.Count - 1; i >= 0; i--)
                objs[i].ScriptDrop(script);

            return true;
        }

        /// <summary>
        /// Compares only the type and Caption, using case-sensitive string equality; the items are
        /// ignored, so any two "Bodies" collections match.
        /// </summary>
        public bool Matches(object obj)
        {
            ObjectsCollection coll = obj as ObjectsCollection;

            if (coll != null && Caption == coll.Caption)
                return true;
            else
                return false;
        }

        bool matched = false;
        public bool Matched
        {
            get { return matched; }
            set { matched = value; }
        }
    }
}
