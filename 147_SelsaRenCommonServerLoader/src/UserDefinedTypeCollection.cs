/*
 * Exposes user-defined types from either a live SMO collection or a snapshot read through a
 * SnapReader. FromXml stores the reader. InternalLoad, called at the start of every lookup, count,
 * containment check and enumeration, loads the snapshot into m_snapCollection the first time it
 * sees a reader and then tells callers to answer from it. With no reader, these members ask the
 * live collection through GetProperty and wrap what comes back. ToXml writes this collection's
 * attributes, Urn and Properties, then each type it enumerates.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using MsUserDefinedTypeCollection = Microsoft.SqlServer.Management.Smo.UserDefinedTypeCollection;
using MsUserDefinedType = Microsoft.SqlServer.Management.Smo.UserDefinedType;
namespace SelsaRen.Common.ServerLoader
{
    public class UserDefinedTypeCollection : SqlObjectsCollection<MsUserDefinedTypeCollection, MsUserDefinedType, UserDefinedType>, ISqlObjectCollection, ISqlObjectCollection<UserDefinedType>
    {
        #region Constructors

        internal UserDefinedTypeCollection(MsUserDefinedTypeCollection OriginalCollection, SqlObjectBase Parent) :
        base(OriginalCollection, Parent)
        {

        }

        /// <summary>
        /// Nothing is passed to the base here; data can come from a snapshot once FromXml supplies
        /// a reader.
        /// </summary>
        public UserDefinedTypeCollection()
        {

        }
      
        #endregion

        public new UserDefinedType this[string Name, string Schema]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Both fields are compared with ordinal, case-sensitive string ==, so "Money"
                    // in "dbo" does not match "money" in "dbo". No match yields null.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name && x.Schema == Schema);
                }

                MsUserDefinedType OriginalUserDefinedType = GetProperty(x => x[Name, Schema]);
                if (OriginalUserDefinedType != null)
                {
                    // Every live hit creates a new UserDefinedType, so two lookups of one type
                    // give two distinct objects.
                    return new UserDefinedType(OriginalUserDefinedType, Parent);
                }
                return null;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// The body is deferred until the first MoveNext. Snapshot items are yielded when a reader
        /// is set, and live items follow whenever OriginalCollection is non-null.
        /// </summary>
        public new IEnumerator<UserDefinedType> GetEnumerator()
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (UserDefinedType ThisUserDefinedType in m_snapCollection)
                {
                    yield return ThisUserDefinedType;
                }
            }

            if (OriginalCollection != null)
            {
                // Count repeats the snapshot-or-live choice. With a reader it reports
                // m_snapCollection's size, so an empty snapshot ends here; without one, a live
                // count of zero skips the foreach.
                if (Count == 0)
                {
                    yield break;
                }

                foreach (object UserDefinedType in OriginalCollection)
                {
                    // A non-MsUserDefinedType item turns into null through the as cast and is
                    // still passed to GetDestinationObject.
                    MsUserDefinedType ThisUserDefinedType = UserDefinedType as MsUserDefinedType;
                    yield return GetDestinationObject(ThisUserDefinedType);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Schema is ignored here, so one type name present in any schema makes the result
                // true.
                return m_snapCollection.Any(X => X.Name == Name);
            }

            return GetProperty(X => X.Contains(Name));
        }

        public new int Count {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return m_snapCollection.Count;
                }
                else
                {
                    return GetProperty(x => x.Count);
                }
            }
        }

        public new string Name => "UserDefinedTypes";

        public bool Refresh()
        {
            return RefreshCollection();
        }

        public new UserDefinedType this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // If several schemas hold the same type name, the snapshot path returns the
                    // first one stored.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                MsUserDefinedType OriginalUserDefinedType = GetProperty(x => x[Name]);

                if (OriginalUserDefinedType != null)
                {
                    return new UserDefinedType(OriginalUserDefinedType, Parent);
                }

                return null;
            }
        }

        public new UserDefinedType this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Out-of-range handling is left to m_snapCollection's own indexer.
                    return m_snapCollection[Index];
                }

                MsUserDefinedType OriginalUserDefinedType = GetProperty(x => x[Index]);    

                if (OriginalUserDefinedType != null)
                {
                    return new UserDefinedType(OriginalUserDefinedType, Parent);
                }

                return null;
            }
        }

        public bool Contains(string Name, string Schema)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return m_snapCollection.Any(X => X.Name == Name && X.Schema == Schema);
            }

            return GetProperty(X => X.Contains(Name, Schema));
        }

        #region XML serialization / deserialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // With ForceLoad off, the load is postponed to the first call that reaches
            // InternalLoad, which uses OptionsTemplateLazyLoad instead of these options.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            // write properties
            Urn?.ToXml(w, UniqId, options);
            // The Urn, Properties and children follow the end element and each takes this
            // collection's UniqId as its parentId.
            Properties?.ToXml(w, UniqId, options);
            try
            {
                // Enumerating may trigger a snapshot load or a server query.
                foreach (var obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (System.Exception e)
            {
                // An exception from enumerating or writing a child is passed to
                // ExceptionHandler.Handle, so types already written remain and later ones are
                // skipped.
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means false and the live path. Any reader means true, even when the load
            // happened on an earlier call.
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag goes up before reading, so a call that re-enters skips the reads and a
                // throwing read is not tried again. Children are made with a null original type
                // and this collection's Parent.
                m_loaded = true;
                // load properties
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Only the UniqId read is assigned here; this method keeps neither the State
                // result nor the UserData result.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options,
                    "Properties", () => new SqlPropertyCollection(this, null));

                // load child objects
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new UserDefinedType(null, Parent));
            }

            return true;
        }

        #endregion
    }
}
