/*
 * Wraps an SMO user-defined message as a scriptable object whose fields come from the live server
 * or from an XML snap. Each getter calls InternalLoad, returning the cached attribute when a snap
 * reader is attached and otherwise reading the SMO object through GetProperty. The Script
 * overloads delegate to the base GenerateScript, and ToXml can embed that script as an AxScript
 * block when the snap options ask for it. InternalLoad reads back every attribute ToXml writes,
 * including Name, and the Urn and property children follow the element.
 */
using System;
using System.Xml;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader
{
    public class UserDefinedMessage : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.UserDefinedMessage>, ISqlObject, ISqlScriptableObject
    {
        
        /// <summary>
        /// Chains to the base constructor, which receives the SMO object and the parent.
        /// </summary>
        internal UserDefinedMessage(Microsoft.SqlServer.Management.Smo.UserDefinedMessage OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }
        
        public UserDefinedMessage()
        {
        }
        
        public int ID
        {
            get
            {
                // Passing the lazy template means the first access on a snapped object runs the
                // single full read; after that only the cache is consulted.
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
                // The live path returns SMO's severity as an int; the snap path reads the Severity
                // attribute that ToXml wrote.
                return GetProperty<int>(x => x.Severity);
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
        
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                }
                // A live object reports the fixed text "UserDefinedMessage" rather than a
                // server-side name, and ToXml writes that text as the Name attribute, which a
                // later snap load returns.
                return "UserDefinedMessage";
            }

        }
        
        /// <summary>
        /// Hides the base Script with new, so calls made through a base-typed reference do not
        /// reach this method.
        /// </summary>
        public new System.Collections.Specialized.StringCollection Script()
        {
            return GenerateScript();
        }
        
        /// <summary>
        /// Passes the caller's options through; the parameterless overload uses whatever defaults
        /// GenerateScript applies.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }
        
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            // With ForceLoad false, the reader is only stored, and reading waits for the first
            // property access.
            if (options.ForceLoad == true)
            {
                InternalLoad(m_reader, options);
            }
        }
        
        public override string ToString()
        {
            // For Language "us_english" and Text "Disk full" the result is "(us_english)Disk
            // full"; Name is not part of it.
            return "(" + this.Language + ")" + this.Text;
        }
        
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "IsLogged", GetValueSafe<bool>(() => this.IsLogged));
            XmlSerializationHelper.WriteAttributeString(w, "LanguageID", GetValueSafe<int>(() => this.LanguageID));
            XmlSerializationHelper.WriteAttributeString(w, "Severity", GetValueSafe<int>(() => this.Severity));
            XmlSerializationHelper.WriteAttributeString(w, "Text", GetValueSafe<string>(() => this.Text));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Language", GetValueSafe<string>(() => this.Language));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(() => this.UserData));
            WriteEndElement(w);
            // The script is generated during serialization, so IncludeScript makes ToXml depend on
            // scripting this object; the lines go under AxScript with UniqId.
            if (options.IncludeScript == true)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", this.UniqId);
            }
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
            // Returning false sends every getter to the live SMO object.
            if (reader == null)
            {
                return false;
            }
            // cant load anything if nothing was serilized
            if (m_loaded == false)
            {
                // The flag is set before the reads, so the full read happens once per instance; a
                // failure midway still leaves the object marked loaded.
                this.m_loaded = true;
                #region Property/Object Deserialization
                // Read with the extra false argument and stored on the object, because ToXml
                // passes UniqId as the parent id for the child elements.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsLogged");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LanguageID");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "Severity");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Text");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Language");
                // Name is read here, unlike in the system message wrapper, matching the Name
                // attribute this class writes.
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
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
