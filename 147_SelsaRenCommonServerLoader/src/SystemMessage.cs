/*
 * Wraps an SMO system message so its fields can be read either live from SQL Server or from a
 * previously written XML snap. Every property getter first tries InternalLoad. When a snap reader
 * is attached, the value comes from the per-object cache that InternalLoad fills; otherwise it is
 * fetched through GetProperty from the wrapped SMO object. FromXml attaches the reader and, with
 * ForceLoad, fills the cache at once. ToXml writes the same attributes back, followed by the Urn
 * and the property collection as child elements under UniqId. Whenever a reader is set, it takes
 * precedence over the live object.
 */
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class SystemMessage : SqlObject<Microsoft.SqlServer.Management.Smo.SystemMessage>, ISqlObject
    {
        
        /// <summary>
        /// This constructor chains to the base constructor, so the original SMO object and
        /// parent passed here are stored by it.
        /// </summary>
        internal SystemMessage(Microsoft.SqlServer.Management.Smo.SystemMessage OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }
        
        /// <summary>
        /// The parameterless constructor sets no SMO object or parent here; FromXml is the method
        /// in this class that gives such an instance a data source.
        /// </summary>
        public SystemMessage()
        {
        }
        
        public int ID
        {
            get
            {
                // Passing the lazy-load template means the first getter call on a snapped object
                // triggers the single full read; later calls only hit the cache.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
                }
                return GetProperty<int>(x => x.ID);
            }

        }
        
        public bool IsLogged
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsLogged");
                }
                return GetProperty<bool>(x => x.IsLogged);
            }

        }
        
        public string Language
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Language");
                }
                return GetProperty<string>(x => x.Language);
            }

        }
        
        public int LanguageID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LanguageID");
                }
                return GetProperty<int>(x => x.LanguageID);
            }

        }
        
        public int Severity
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Severity");
                }
                // The live path reads SMO's byte severity and widens it to int, so it ranges from
                // 0 to 255, while the snap path reads an int attribute.
                return GetProperty<byte>(x => x.Severity);
            }

        }
        
        public string Text
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Text");
                }
                return GetProperty<string>(x => x.Text);
            }

        }
        
        public string Name
        {
            get
            {
                // Constant name: it is neither read from the snap nor written by ToXml.
                return "SystemMessage";
            }

        }
        
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad == true)
            {
                InternalLoad(m_reader, options);
            }
        }
        
        public override string ToString()
        {
            // For Language "us_english" and Text "Disk full" this returns "(us_english)Disk full";
            // both parts go through the getters, so on a snapped object this can trigger the load.
            return "(" + this.Language + ")" + this.Text;
        }
        
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Attribute names written here must match the names InternalLoad reads back, or the
            // value will not survive a round trip.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "IsLogged", GetValueSafe<bool>(() => this.IsLogged));
            XmlSerializationHelper.WriteAttributeString(w, "LanguageID", GetValueSafe<int>(() => this.LanguageID));
            XmlSerializationHelper.WriteAttributeString(w, "Severity", GetValueSafe<int>(() => this.Severity));
            XmlSerializationHelper.WriteAttributeString(w, "Text", GetValueSafe<string>(() => this.Text));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Language", GetValueSafe<string>(() => this.Language));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(() => this.UserData));
            WriteEndElement(w);
            // Child elements are written after this element is closed, with UniqId passed as their
            // parent id.
            if (this.Urn != null)
            {
                Urn.ToXml(w, this.UniqId, options);
            }
            if (this.Properties != null)
            {
                Properties.ToXml(w, this.UniqId, options);
            }
        }
        
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Returning false tells every getter to fall back to the live SMO object.
            if (reader == null)
            {
                return false;
            }
            // cant load anything if nothing was serilized
            if (m_loaded == false)
            {
                // The flag is set before reading, so the full read happens once per instance even
                // if a later step throws; nested getter calls during the read return true without
                // re-entering.
                this.m_loaded = true;
                #region Property/Object Deserialization
                // UniqId is read with the extra false argument, unlike the other attributes, and
                // is assigned directly rather than only cached.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsLogged");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LanguageID");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Severity");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Text");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Language");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData");
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    ()=>new SqlPropertyCollection(this)); 
                #endregion Property/Object Deserialization
            }
            return true;
        }
    }
}
