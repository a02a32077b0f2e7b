/*
 * Wraps the SMO statistics collection of a parent object, using the same two sources as Statistic:
 * a snapshot read through a SnapReader, or the live SMO collection. When FromXml has set a reader,
 * InternalLoad fills m_snapCollection once with Statistic items built against this collection's
 * Parent, and Count, Contains and both indexers then read that list. Without a reader, they query
 * the live collection. ToXml writes the collection's own attributes and children, then each item
 * with UniqId as its parent id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class StatisticCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.StatisticCollection, Microsoft.SqlServer.Management.Smo.Statistic, Statistic>, ISqlObjectCollection, ISqlObjectCollection<Statistic>
    {
        internal StatisticCollection(Microsoft.SqlServer.Management.Smo.StatisticCollection OriginalCollection, SqlObjectBase Parent) : base (OriginalCollection, Parent)
        {
        }

        public StatisticCollection()
        {
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        /// <summary>
        /// This is an iterator, so nothing runs until the first MoveNext. Snapshot items come
        /// first, and live items follow whenever OriginalCollection is also set.
        /// </summary>
        public new IEnumerator<Statistic> GetEnumerator()
        {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach(Statistic x in m_snapCollection)
                {
                    yield return x;
                }
            }
            if(OriginalCollection != null)
            {
                foreach(object o in (Microsoft.SqlServer.Management.Smo.StatisticCollection)OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.Statistic x = o as Microsoft.SqlServer.Management.Smo.Statistic;

                    // Live items go through the base GetDestinationObject, while the indexers
                    // create a new Statistic directly.
                    yield return GetDestinationObject(x);
                }
            }
        }

        public bool Contains(string Name)
        {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Compares names with string ==, which is ordinal and case-sensitive, and returns
                // false when nothing matches.
                return (from x in m_snapCollection
                    where x.Name == Name
                    select x).Any();
            }
            else
            {
                return GetProperty<bool>(X =>  X.Contains(Name));
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Uses the same load-once pattern as Statistic.InternalLoad: it returns false only when
        /// there is no reader.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                // Each item is created with the collection's Parent, not the collection itself,
                // which matches the live indexers below.
                XmlSerializationHelper.GetCollectionCached<Statistic>(reader, this, options, "Item", m_snapCollection, () => new Statistic(null, this.Parent));
            }

            return true;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => UserData));
            WriteEndElement(w);

            if (Urn != null)
                Urn.ToXml(w, UniqId, options);
            if (Properties != null)
                Properties.ToXml(w, UniqId, options);

            // An exception during enumeration ends the item loop and is reported through
            // ExceptionHandler.
            // Items already written stay in the output, and the remaining items are not written.
            try
            {

                // Enumerates through GetEnumerator, so in snapshot mode only the loaded items are
                // written, plus live items if both sources exist.
                foreach (Statistic x in this)
                {
                    if (x != null)
                        x.ToXml(w, UniqId, options);
                }
            }
            catch (System.Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else
                    return GetProperty<int>(x => x.Count);
            }
        }

        public Statistic this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns the first entry with an exactly matching name, or null when there is
                    // none.
                    return (from x in m_snapCollection
                            where x.Name == Name
                            select x).FirstOrDefault();
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.Statistic x = GetProperty<Microsoft.SqlServer.Management.Smo.Statistic>(X => X[Name]);

                    if (x != null)
                    {
                        // Builds a new wrapper on every access, so repeated lookups give different
                        // instances of the same SMO object.
                        return new Statistic(x, Parent);
                    }

                    return null;
                }
            }
        }

        public Statistic this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                        // Indexes the loaded list directly, with no range check of its own.
                        return m_snapCollection[Index];
                }
                else
                {
                    Microsoft.SqlServer.Management.Smo.Statistic x = GetProperty<Microsoft.SqlServer.Management.Smo.Statistic>(X => X[Index]);

                    if (x != null)
                    {
                        return new Statistic(x, Parent);
                    }
                }
                    return null;
            }
        }

        public string Name
        {
            get
            {
                // A fixed name, returned the same way in both modes.
                return "Statistics";
            }
        }

        public bool Refresh()
        {
            return RefreshCollection();
        }
    }
}
