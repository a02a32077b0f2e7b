using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// A collection of <see cref="Login"/> objects.
    /// Represents a wrapped version of a Microsoft.SqlServer.Management.Smo.LoginCollection.
    /// </summary>
    public class LoginCollection : 
        SqlObjectsCollection<Microsoft.SqlServer.Management.Smo.LoginCollection, Microsoft.SqlServer.Management.Smo.Login, Login>,
        ISqlObjectCollection, ISqlObjectCollection<Login>, IEnumerable, IEnumerable<Login>
    {
        /// <summary>
        /// Internal constructor based on another SMO collection object
        /// </summary>
        /// <param name="parent">SqlObjectBase.</param>
        /// <param name="originalCollection">Microsoft.SqlServer.Management.Smo.LoginCollection.</param>
        internal LoginCollection(
            Microsoft.SqlServer.Management.Smo.LoginCollection originalCollection, 
            SqlObjectBase parent)
            : base(originalCollection, parent)
        {
        }

        /// <summary>
        /// Holds the list of loaded <see cref="Login"/> objects. Null if no method was invoked.
        /// </summary>
        List<Login> m_Logins;

        /// <summary>
        /// Internal constructor used for lazy loading.
        /// </summary>
        internal LoginCollection(List<Login> loginsList, SqlObjectBase parent)
        {
            // Only Parent is set, so OriginalCollection stays unset and every member falls through
            // to the m_Logins branches unless a snapshot reader is attached later.
            Parent = parent;

            // The list is kept by reference, not copied, so later changes to it by the caller show
            // up in Count, Contains and enumeration.
            m_Logins = loginsList;
        }

        /// <summary>
        /// Default constructor.
        /// </summary>
        public LoginCollection()
        { }

        #region IEnumerable<Login> Members

        System.Collections.IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }        

        /// <summary>
        /// Get all the <see cref="Login"/> objects in the collection.
        /// </summary>
        public IEnumerator<Login> GetEnumerator()
        {
            //snapshot is loaded
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                // There is no else between the snapshot block and the lazy-loaded block, so if a
                // reader is attached and m_Logins or OriginalCollection is also set, enumeration
                // yields the snapshot items and then those items as well.
                foreach (Login login in m_snapCollection)
                    yield return login;
            }

            //lazy loaded
            if (m_Logins != null)
            {
                foreach (var login in m_Logins)
                    yield return login;
            }
            else if (OriginalCollection != null)
            {
                //live object is wraped
                foreach (var smoObject in OriginalCollection)
                {
                    // The as cast gives null for any item that is not an SMO Login, and that null
                    // is passed on to GetDestinationObject.
                    Microsoft.SqlServer.Management.Smo.Login smoCollection = smoObject as Microsoft.SqlServer.Management.Smo.Login;
                    yield return GetDestinationObject(smoCollection);
                }
            }
        }

        #endregion

        #region ISqlObjectCollection Members

        /// <summary>
        /// Checks to see if the collection contains a login with the specified name.
        /// </summary>
        /// <param name="Name">Name of the login.</param>
        /// <returns>True if the login was found, False otherwise.</returns>
        public bool Contains(string Name)
        {
            // Lookup order is snapshot, then live SMO collection, then the lazy list; with none of
            // them set the result is false rather than an exception.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                return m_snapCollection.Any(X => X.Name == Name);
            else if (OriginalCollection != null)
                return GetProperty(X => X.Contains(Name));
            else
                return this.m_Logins != null && this.m_Logins.Where(x => x.Name == Name).Any();
        }               

        #endregion

        #region ISqlObjectCollection Members


        /// <summary>
        /// Retrieves the count of logins.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get 
            {
                // Unlike Contains, this goes to the lazy list before the live collection, and with
                // neither set it falls through to GetProperty.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.Count;

                else if(this.m_Logins != null)
                    return this.m_Logins.Count();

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
            get { return "Logins"; }
        }

        /// <summary>
        /// Refreshes loaded collection
        /// </summary>
        /// <returns>True if collection is refreshed, False otherwise</returns>
        public bool Refresh()
        {
            // A lazily loaded list cannot be reloaded, so it reports true without doing anything;
            // a snapshot-only collection reports false.
            if(OriginalCollection != null)
                return RefreshCollection();
            else if (this.m_Logins != null)
                return true;
            else 
                return false;
        }


        /// <summary>
        /// Retrieves login by name.
        /// </summary>
        public Login this[string Name]
        {
            get 
            {
                // A name that matches no item gives null on every path; in the snapshot and lazy
                // paths, when names repeat, the first match wins.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection.FirstOrDefault(x => x.Name == Name);

                else if(this.m_Logins != null)
                    return this.m_Logins.Where(x => x.Name == Name).FirstOrDefault();
                
                else
                {
                    Microsoft.SqlServer.Management.Smo.Login status = GetProperty(x => x[Name]);

                    if (status != null)
                        return new Login(status, Parent);

                    return null;
                }
            }
        }

        /// <summary>
        /// Retrieves login by index.
        /// </summary>
        public Login this[int Index]
        {
            get 
            {
                // The snapshot path has no bounds check, so an out-of-range index throws here,
                // while the lazy path checks the upper bound and falls through to the live
                // collection instead.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return m_snapCollection[Index];

                else if (this.m_Logins != null && Index < this.m_Logins.Count)
                    return m_Logins[Index];

                else
                {
                    Microsoft.SqlServer.Management.Smo.Login status = GetProperty(x => x[Index]);

                    if (status != null)
                        return new Login(status, Parent);

                    return null;
                }
            }
        }
        #endregion

        #region ISqlSerializable Members

        /// <summary>
        /// Serializes the <see cref="LoginCollection"/> from the specified XML reader.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <param name="parentId">Parent unique ID.</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are stored; parsing waits until the first member
            // access unless ForceLoad is set.
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Serializes the <see cref="LoginCollection"/> to the specified XML writer.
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

            // Serialize all the collection properties
            this.Urn?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);

            // Enumerating may call the live server or parse the snapshot, and any failure is
            // swallowed, so the XML can end after Urn and Properties with no child items.
            try
            {
                // Now write child logins
                foreach (Login login in this)
                    login?.ToXml(w, this.UniqId, options);
            }
            catch (System.Exception)
            {
                // This implies that the login collection is not initialized
            }
        }

        /// <summary>
        /// Loads into this login collection from the specified reader and options.
        /// </summary>
        /// <param name="reader">SnapReader.</param>
        /// <param name="options">SnapOptions.</param>
        /// <returns>True if the collection has been successfully loaded, False otherwise..</returns>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            // m_loaded is set before parsing, so a parse that throws is not retried and later
            // calls work on whatever was read up to that point.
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
                
                // Deserialize logins
                XmlSerializationHelper.GetCollectionCached(reader, this, options, "Item", m_snapCollection,
                        () => new Login(null, Parent));
            }

            // This returns true once any reader has been attached, whether or not parsing found
            // items; callers use it to mean "snapshot mode".
            return true;
        }
        #endregion
    }
}
