/*
 * Wraps an SMO user-defined function parameter collection so one API serves either a live server
 * collection or a snapshot read back from XML. Most members first call InternalLoad with the
 * stored reader. When FromXml has supplied a reader, the cached state is loaded once and answers
 * come from m_snapCollection. Otherwise the call goes to the SMO collection through GetProperty,
 * and results are wrapped in new UserDefinedFunctionParameter objects. ToXml writes the
 * collection's attributes, Urn, Properties and items, while FromXml only records the reader and
 * loads at once when ForceLoad is set.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a collection of SqlObjectBase
    /// instances: UserDefinedFunctionParameters
    /// </summary>
    public class UserDefinedFunctionParameterCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameterCollection, Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameter, UserDefinedFunctionParameter>, ISqlObjectCollection, ISqlObjectCollection<UserDefinedFunctionParameter>, System.Collections.IEnumerable, System.Collections.Generic.IEnumerable<UserDefinedFunctionParameter>
    {
        //---------------------------
        #region CONSTRUCTION FOLLOWS
        //---------------------------

        internal UserDefinedFunctionParameterCollection(Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameterCollection OriginalCollection, SqlObjectBase Parent) : base (OriginalCollection, Parent) { }

        public UserDefinedFunctionParameterCollection() { }

        #endregion

        //-------------------------
        #region METHODS FOLLOW
        //-------------------------

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }

        /// <summary>
        /// Enumerates the cached objects, then the objects of the original collection.
        /// </summary>
        public System.Collections.Generic.IEnumerator<SelsaRen.Common.ServerLoader.UserDefinedFunctionParameter> GetEnumerator()
        {
            // InternalLoad returns true whenever a reader is set, so snapshot items come first; an
            // instance holding both a reader and an original collection yields both sets in turn.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                foreach (UserDefinedFunctionParameter Item in m_snapCollection)
                    yield return Item;

            // There is no Count check here, so enumeration goes straight to the SMO collection,
            // and each SMO item is turned into a wrapper by GetDestinationObject.
            if (OriginalCollection != null)
                foreach (Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameter Item in (Microsoft.SqlServer.Management.Smo.ISmoCollection)OriginalCollection)
                    yield return GetDestinationObject(Item);
        }

        /// <summary>
        /// Checks if an object with the given name is in the cache or collection
        /// </summary>
        public bool Contains(string Name)
        {
            // The snapshot path compares names with ==, an ordinal, case-sensitive match, while
            // the live path leaves matching to SMO's Contains.
            return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ?
                   m_snapCollection.Any(X => X.Name == Name) :
                   GetProperty(obj => obj.Contains(Name));
        }

        /// <summary>
        /// Count elements
        /// </summary>
        public int Count
        {
            get
            {
                // Reading Count runs the one-time snapshot load if a reader is set.
                return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) ?
                       m_snapCollection.Count :
                       GetProperty(obj => obj.Count);
            }
        }

        /// <summary>
        /// Get collection name (always the same)
        /// </summary>
        public string Name
        {
            // This is a fixed label and does not depend on the collection's contents.
            get { return "UserDefinedFunctionParameters"; }
        }

        /// <summary>
        /// Refresh the collection
        /// </summary>
        public bool Refresh()
        {
            return RefreshCollection();
        }

        /// <summary>
        /// Returns object with the specified name from the collection.
        /// </summary>
        /// <param name="Name">Object name.</param>
        public SelsaRen.Common.ServerLoader.UserDefinedFunctionParameter this[string Name]
        {
            get
            {
                // FirstOrDefault yields null for an unknown name, which matches the live path's
                // null result.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    //Ensure we are getting the selected object from the original collection
                    Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameter Result = GetProperty(obj => obj[Name]);
                    // A new wrapper is built on every call, so two lookups of the same name return
                    // distinct instances.
                    return (Result != null ? new UserDefinedFunctionParameter(Result, Parent) : null);
                }
            }
        }

        /// <summary>
        /// Returns object at the specified index from the collection.
        /// </summary>
        /// <param name="Index">Object index.</param>
        public SelsaRen.Common.ServerLoader.UserDefinedFunctionParameter this[int Index]
        {
            get
            {
                // The index is passed on unchecked, so an out-of-range value fails in the
                // snapshot's indexer.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    //Ensure we are getting the selected object from the original collection
                    Microsoft.SqlServer.Management.Smo.UserDefinedFunctionParameter Result = GetProperty(obj => obj[Index]);
                    return (Result != null ? new UserDefinedFunctionParameter(Result, Parent) : null);
                }
            }
        }
        #endregion

        #region STREAMING FOLLOWS
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // The reader and parent id are only stored here. Loading is deferred to the first
            // member access, and that access uses OptionsTemplateLazyLoad rather than these
            // options.
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Each attribute read goes through GetValueSafe before it is written between the start
            // and end element.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() =>  State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            // Child elements carry this collection's UniqId as their parent id, which lets a
            // reader relate them back to this collection.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            // Any exception thrown while enumerating silently ends the item list. Items already
            // written stay in the output.
            try
            {
                foreach (UserDefinedFunctionParameter item in this)
                {
                    item?.ToXml(w, UniqId, options);
                }
            }
            //probably was dropped meanwhile during streaming
            catch (System.Exception ) { }
        }

        //internal loading routine
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            // The flag is set before the reads run, so the load happens at most once per instance,
            // even if a read throws. A failed load is not retried.
            if (!m_loaded)
            {
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));

                // Items are created with a null SMO object and this collection's Parent, so their
                // data comes only from the snapshot.
                XmlSerializationHelper.GetCollectionCached<UserDefinedFunctionParameter>(reader, this, options, "Item", m_snapCollection, () => new UserDefinedFunctionParameter(null, Parent));
            }

            // True means callers should answer from the snapshot, whether this call loaded it or
            // an earlier one did.
            return true;
        }
        #endregion
    }
}
