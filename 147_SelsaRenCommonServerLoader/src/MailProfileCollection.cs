using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo.Mail;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// A collection of <see cref="MailProfile"/> objects.
    /// Represents a wrapped version of a Microsoft.SqlServer.Management.Smo.Mail.MailProfileCollection.
    /// </summary>
    public class MailProfileCollection : 
        SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.Mail.MailProfileCollection, Microsoft.SqlServer.Management.Smo.Mail.MailProfile, MailProfile>,
        ISqlObjectCollection, ISqlObjectCollection<MailProfile>, IEnumerable, IEnumerable<MailProfile>
    {
        /// <summary>
        /// Internal constructor based on another SMO collection object
        /// </summary>
        /// <param name="parent">SqlObjectBase</param>
        /// <param name="originalCollection"> Microsoft.SqlServer.Management.Smo.Mail.MailProfileCollection</param>
        internal MailProfileCollection(
            Microsoft.SqlServer.Management.Smo.Mail.MailProfileCollection originalCollection,
            SqlObjectBase parent)
            : base(originalCollection, parent)
        {}

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MailProfileCollection()
        { }

        #region IEnumerable<MailProfile> Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }        

        /// <summary>
        /// Gets the enumerator for the collection.
        /// </summary>
        /// <returns>IEnumerator{MailProfile}</returns>
        public IEnumerator<MailProfile> GetEnumerator()
        {
            // When a reader and a live collection are both present, snapshot items are yielded and
            // then followed by the live ones.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                foreach (MailProfile mailProfile in m_snapCollection)
                    yield return mailProfile;
            }

            if (OriginalCollection != null)
            {
                foreach (var smoObject in OriginalCollection)
                {
                    // The as cast gives null for any item that is not an SMO MailProfile.
                    Microsoft.SqlServer.Management.Smo.Mail.MailProfile smoCollection = smoObject as Microsoft.SqlServer.Management.Smo.Mail.MailProfile;
                    yield return GetDestinationObject(smoCollection);
                }
            }
        }

        #endregion

        #region ISqlObjectCollection Members

        /// <summary>
        /// Checks to see if the collection contains the mail profile with the specified name.
        /// </summary>
        /// <param name="Name">Name of the profile.</param>
        /// <returns>True if the profile was found, False otherwise.</returns>
        public bool Contains(string Name)
        {
            // A snapshot, once attached, answers alone; the live collection is asked only when
            // there is no reader.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            else
                return GetProperty(X => X.Contains(Name));
        }


        #endregion

        #region ISqlObjectCollection Members

        /// <summary>
        /// Retrieves the count of mail profiles.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get 
            {
                // This is the count of parsed snapshot items when a reader is set; otherwise it is
                // the count of the live collection.
                if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;
                else 
                    return GetProperty(x => x.Count);
            }
        }

        /// <summary>
        /// Gets the name of the collection.
        /// </summary>
        /// <value>The name.</value>
        public string Name 
        {
            get { return "MailProfiles"; }
        }

        /// <summary>
        /// Refreshes collection.
        /// </summary>
        /// <returns>True if collection has been successfully refreshed, False otherwise.</returns>
        public bool Refresh()
        {
            // This returns RefreshCollection's result even for a collection that is only a
            // snapshot.
            return RefreshCollection();
        }


        /// <summary>
        /// Retrieves mail profile by name.
        /// </summary>
        /// <value>The profile with the specified name.</value>
        public MailProfile this[string Name]
        {
            get 
            {
                // Null if no profile has that name; in the snapshot path the first match wins.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);
                else
                {
                    Microsoft.SqlServer.Management.Smo.Mail.MailProfile mailProfile = GetProperty(x => x[Name]);

                    if (mailProfile != null)
                        return new MailProfile(mailProfile, Parent);

                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves mail profile by index.
        /// </summary>
        /// <value>The profile with the specified index.</value>
        public MailProfile this[int Index]
        {
            get 
            {
                // An out-of-range index throws in the snapshot path instead of returning null.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];
                else
                {
                    Microsoft.SqlServer.Management.Smo.Mail.MailProfile mailProfile = GetProperty(x => x[Index]);

                    if (mailProfile != null)
                        return new MailProfile(mailProfile, Parent);

                    return null;
                }
            }
        }
        #endregion

        #region ISqlSerializable Members

        /// <summary>
        /// Serializes the <see cref="MailProfileCollection"/> from the specified XML reader.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <param name="parentId">Parent unique ID.</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Parsing is deferred until first access unless ForceLoad requests it now.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Serializes the <see cref="MailProfileCollection"/> to the specified XML writer.
        /// </summary>
        /// <param name="w">XmlWriter.</param>
        /// <param name="parentId">Parent unique ID.</param>
        /// <param name="options">SnapOptions.</param>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => this.UserData));
            WriteEndElement(w);

            // Serialize all the mail profile properties
            this.Urn?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);

            // Now write child mail profiles
            try
            {
                // Errors while enumerating are swallowed, so the XML may lack some or all of the
                // child profiles.
                foreach (MailProfile mailProfile in this)
                    mailProfile?.ToXml(w, this.UniqId, options);
            }
            catch (System.Exception)
            {
                // This implies that the mail profile collection is not initialized
            }
        }

        /// <summary>
        /// Loads into this profile collection from the specified reader and options.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <returns>True if the collection has been successfully loaded, False otherwise.</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            // m_loaded is set before parsing, so a failed parse is never retried.
            if (!m_loaded)
            {
                m_loaded = true;
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Deserialize Urn
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // Deserialize properties
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, null));

                // Deserialize mail profiles
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection,
                            () => new MailProfile(null, Parent));
            }
            // True once a reader exists, regardless of how many items were parsed.
            return true;
        }
        #endregion
    }
}
