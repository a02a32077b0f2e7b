/*
 * Wraps a stored procedure's parameters, reading them from a SnapReader snapshot when one is set
 * and from a live SMO parameter collection otherwise. InternalLoad performs the snapshot read
 * once, on the first call after FromXml, and reports true for as long as a reader is present. Each
 * member's snapshot branch therefore takes precedence. Unlike the server branches, the snapshot
 * branch never creates wrappers on demand: wrappers are made for the server results only, one per
 * lookup or enumerated item. ToXml emits the header, Urn, Properties and each parameter, tied
 * together by UniqId.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using SelsaRen.Common.ServerLoader;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.ServerLoader
{
    [CollectionBuilder("{{namespace}}.StoredProcedureParameter", "StoredProcedureParameter", "StoredProcedureParameter")]
    [Serializable]
    public class StoredProcedureParameterCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.StoredProcedureParameterCollection, Microsoft.SqlServer.Management.Smo.StoredProcedureParameter, StoredProcedureParameter>, ISqlObjectCollection, ISqlObjectCollection<StoredProcedureParameter>
    {
        #region Constructors

        /// <inheritdoc />
        internal StoredProcedureParameterCollection(Microsoft.SqlServer.Management.Smo.StoredProcedureParameterCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent)
        { }

        /// <inheritdoc />
        public StoredProcedureParameterCollection()
        { }

        #endregion

        #region Methods
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public System.Collections.Generic.IEnumerator<StoredProcedureParameter> GetEnumerator()
        {
            // Snapshot items are yielded when a reader is set; otherwise the server parameters
            // are yielded when a server collection is attached.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var j in m_snapCollection)
                {
                    yield return j;
                }
                // Ending here keeps the server collection out of the enumeration entirely once
                // snapshot data is in use, so each parameter is yielded once from a single source.
                yield break;
            }

            // Server items are enumerated only when no snapshot reader is set.
            if (OriginalCollection != null)
            {
                // No Count check precedes this loop, so an empty SMO collection simply yields
                // nothing.
                foreach (var i in OriginalCollection)
                {
                    Microsoft.SqlServer.Management.Smo.StoredProcedureParameter Original = i as Microsoft.SqlServer.Management.Smo.StoredProcedureParameter;
                    // The as cast produces null for any element that is not an SMO parameter, and
                    // GetDestinationObject receives that null unchanged.
                    yield return GetDestinationObject(Original);
                }
            }
        }

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // Snapshot matching uses case-sensitive equality on the parameter name; the SMO
                // branch delegates to the SMO collection's Contains.
                return m_snapCollection.Any(X => X.Name == Name);
            }
            else
            {
                return GetProperty((X) => X.Contains(Name));
            }
        }
        #endregion

        #region Properties
        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Once a reader is present, the count is the number of snapshot parameters,
                    // never the server's count.
                    return m_snapCollection.Count;
                }
                return GetProperty((x) => x.Count);
            }
        }

        /// <summary>
        /// A constant label for the collection; unlike the sibling collections it is the singular
        /// item name.
        /// </summary>
        public string Name => "StoredProcedureParameter";

        public bool Refresh()
        {
            return RefreshCollection();
        }
        #endregion

        #region Indexers
        public StoredProcedureParameter this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Positions follow the snapshot's load order; out-of-range handling is left to
                    // m_snapCollection.
                    return m_snapCollection[Index];
                }
                Microsoft.SqlServer.Management.Smo.StoredProcedureParameter Result = GetProperty((x) => x[Index]);
                if (Result != null)
                {
                    // A new StoredProcedureParameter wraps each SMO hit, so repeated reads of one
                    // index give distinct wrappers.
                    return new StoredProcedureParameter(Result, Parent);
                }
                return null;
            }
        }

        public StoredProcedureParameter this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Returns null for an unknown name and the first loaded match if a name
                    // repeats.
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                }

                Microsoft.SqlServer.Management.Smo.StoredProcedureParameter Result = GetProperty((x) => x[Name]);
                if (Result != null)
                {
                    return new StoredProcedureParameter(Result, Parent);
                }
                return null;
            }
        }

        #endregion

        #region Serialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // ForceLoad reads everything now; otherwise only the reader and parent id are stored
            // until first use.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // The header element holds State and UserData and is closed first; Urn, Properties and
            // each parameter are then written with UniqId as their parent id.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            WriteEndElement(w);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
            try
            {
                // Iterating this calls GetEnumerator, so a set reader loads the snapshot here if
                // no earlier member has.
                foreach (StoredProcedureParameter obj in this)
                {
                    obj?.ToXml(w, UniqId, options);
                }
            }
            catch (Exception e)
            {
                // Errors are handed to ExceptionHandler.Handle rather than thrown, and the
                // parameters already written remain.
                ExceptionHandler.Handle(e, this);
            }
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                // A null reader makes every member use its SMO branch.
                return false;
            }

            if (m_loaded == false)
            {
                // The flag is set ahead of the reads, so re-entrant and later calls return true at
                // once and the snapshot is read only once.
                m_loaded = true;
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SelsaRen.Common.ServerLoader.SqlPropertyCollection(this, null));
                // Each Item entry becomes a parameter wrapper with no SMO object and this
                // collection's Parent, and is added to m_snapCollection.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new StoredProcedureParameter(null, Parent));
            }

            return true;
        }

        #endregion
    }
}
