/*
 * Wraps a server's SMO credentials so they can be read live from SMO, from an in-memory list of
 * Credential objects, or from a saved XML snapshot, and writes them as XML. Each member first
 * calls InternalLoad, which loads the snapshot once and reports whether a reader was given;
 * snapshot items then take precedence over everything else. Without a snapshot, Count and the
 * indexers prefer the list. Contains and Refresh prefer the SMO collection and use the list only
 * when no SMO collection is set.
 */
namespace SelsaRen.Common.ServerLoader
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using System.Xml.Serialization;
    using SelsaRen.Common.Shared;
    using Microsoft.SqlServer.Management.Smo;
    using Microsoft.SqlServer.Management.Smo.Mail;

    public class CredentialCollection : SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.CredentialCollection, Microsoft.SqlServer.Management.Smo.Credential, Credential>, ISqlObjectCollection<Credential>
    {

        /// <summary>
        /// Live SMO source; m_CredentialsList stays null, so every fallback goes to SMO.
        /// </summary>
        internal CredentialCollection(Microsoft.SqlServer.Management.Smo.CredentialCollection OriginalCollection, SqlObjectBase Parent) : base(OriginalCollection, Parent) { }

        /// <summary>
        /// Optional in-memory source filled only by the list constructor; when it is set, Count and
        /// the indexers read it before SMO.
        /// </summary>
        private List<Credential> m_CredentialsList;

        /// <summary>
        /// Builds the collection over an existing list with no SMO collection or reader; the list
        /// reference is kept, so later changes to that list show through here.
        /// </summary>
        internal CredentialCollection(List<Credential> Credentials, SqlObjectBase Parent)
        {
            this.Parent = Parent;
            m_CredentialsList = Credentials;
        }

        public CredentialCollection() { }

        #region System.Collections.IEnumerable interface implementation

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public new IEnumerator<Credential> GetEnumerator()
        {
            // With a snapshot, only its items are yielded; the yield break keeps SMO and list
            // items out.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (var item in m_snapCollection)
                    yield return item;
                yield break;
            }

            // Count gives precedence to the list and to the snapshot. When the list is set, SMO
            // items are enumerated according to its count, and the list is used only if SMO
            // yields nothing.
            if (OriginalCollection is not null && Count > 0)
                foreach (var item in OriginalCollection)
                    yield return GetDestinationObject(item as Microsoft.SqlServer.Management.Smo.Credential);
            else if (m_CredentialsList is not null)
                foreach (var item in m_CredentialsList)
                    yield return item;
        }

        #endregion System.Collections.IEnumerable interface implementation

        #region ISelsaRenSmoObjectCollection interface implementation

        public bool Contains(string Name)
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);

            // Contains asks SMO before the list, the reverse of the order used by Count and the
            // indexers.
            if (OriginalCollection is not null)
                return GetProperty(X => X.Contains(Name));

            // Names are matched with ==, so the match is case-sensitive; a null list gives false.
            return m_CredentialsList != null && m_CredentialsList.Where(X => X.Name == Name).Any();
        }

        public int Count
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                if (m_CredentialsList != null)
                    return m_CredentialsList.Count;

                return GetProperty(x => x.Count);
            }
        }

        public new string Name => "Credentials";

        public new bool Refresh()
        {
            // Without SMO nothing is reloaded; the result only tells whether a list is present.
            if (OriginalCollection is not null)
                return RefreshCollection();

            return m_CredentialsList is not null;
        }

        public new Credential this[string Name]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                // FirstOrDefault returns null when no list item has that name.
                if (m_CredentialsList != null)
                    return m_CredentialsList.Where(x => x.Name == Name).FirstOrDefault();

                var value = GetProperty(x => x[Name]);
                // Each SMO hit is wrapped in a new Credential tied to Parent, so repeated reads
                // give distinct objects.
                return value != null ? new(value, Parent) : null;
            }
        }

        public new Credential this[int Index]
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                // The index goes straight to List<T>, which throws ArgumentOutOfRangeException
                // outside 0..Count-1.
                if (m_CredentialsList != null)
                    return m_CredentialsList[Index];

                var value = GetProperty(x => x[Index]);
                return value != null ? new(value, Parent) : null;
            }
        }

        #endregion ISelsaRenSmoObjectCollection interface implementation

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Loading is deferred to the first member access, which uses the lazy-load template
            // options; the options passed here only matter when ForceLoad loads at once.
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // No IgnoreObjectType check is made here, so credentials are always written; the
            // element carries State and UserData and is closed before its children.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            WriteEndElement(w);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);

            try
            {
                // Iterating this goes through GetEnumerator, so snapshot, SMO or list items are
                // written by the same precedence; an exception stops the loop and goes to
                // ExceptionHandler.
                foreach (var item in this)
                    item?.ToXml(w, UniqId, options);
            }
            catch (System.Exception e)
            {
                ExceptionHandler.Handle(e, this);
            }
        }
        #region Private members

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader is null)
                return false;

            if (!m_loaded)
            {
                // Set before reading, so a failed load is not repeated.
                m_loaded = true;

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this));

                // Each snapshot Item becomes a Credential with no SMO object, parented to Parent.
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection, () => new Credential(null, Parent));
            }

            return true;
        }

        #endregion Private members
    }
}
