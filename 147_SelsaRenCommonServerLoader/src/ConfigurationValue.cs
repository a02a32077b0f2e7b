/*
 * Wraps an SMO mail ConfigurationValue so its Description, Name and Value can be read either from
 * the live SMO object or from a saved XML snapshot, and writes it back out as XML. Each property
 * getter first calls InternalLoad with the lazy-load template. That call returns false while no
 * SnapReader has been stored, so the getter falls back to GetProperty on the wrapped object.
 * FromXml stores the reader and parent id, which moves later getter reads to the snapshot. ToXml
 * writes the element, then the optional script, the Urn and the Properties as separate entries
 * keyed to this object's UniqId.
 */
using System.Xml;
using Microsoft.SqlServer.Management.Smo.Mail;
namespace SelsaRen.Common.ServerLoader
{
    public class ConfigurationValue : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Mail.ConfigurationValue>, ISqlScriptableObject
    {
        internal ConfigurationValue(Microsoft.SqlServer.Management.Smo.Mail.ConfigurationValue OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        public ConfigurationValue() : base()
        {
        }

        public string Description
        {
            get
            {
                // Example: after FromXml with a reader, this call loads the snapshot once and
                // returns true, so Description comes from the snapshot. On an object built from
                // SMO with no reader, it returns false and the live value is used instead.
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description", true);
                }
                else
                {
                    return this.GetProperty<string>(x => x.Description);
                }
            }
        }

        public override string Name
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                else
                {
                    return this.GetProperty<string>(x => x.Name);
                }
            }
        }

        public string Value
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Value", true);
                }
                else
                {
                    return this.GetProperty<string>(x => x.Value);
                }
            }
        }

        /// <summary>
        /// Both overloads hand off to GenerateScript; ToXml calls the one without options when
        /// IncludeScript is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return this.GenerateScript();
        }

        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return this.GenerateScript(Options);
        }
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Only the reader and parent id are kept. The options passed here are used only for a
            // forced load, and later lazy loads use SnapOptions.OptionsTemplateLazyLoad instead.
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad)
            {
                this.InternalLoad(this.m_reader, options);
            }
        }

        public override string ToString()
        {
            // Reading Name here may trigger the one-time snapshot load.
            return this.Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "Description", this.GetValueSafe<string>(() => this.Description));
            XmlSerializationHelper.WriteAttributeString(w, "Value", this.GetValueSafe<string>(() => this.Value));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
            this.WriteEndElement(w);
            // The script, Urn and Properties are written after WriteEndElement and get this.UniqId
            // as their parent id, so they follow this element and are tied back to it by id rather
            // than nested inside it.
            if (options.IncludeScript) XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId); 

            if (this.Urn != null) this.Urn.ToXml(w, this.UniqId, options); 
              
            if (this.Properties != null) this.Properties.ToXml(w, this.UniqId, options); 
              
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is no snapshot, and the false result sends every getter to the
            // live SMO object.
            if (reader == null)
            {
                return false;
            }
            // m_loaded is set before the reads, so the batch runs at most once per object, and a
            // call reached again during the batch returns true without restarting it.
            if (!m_loaded) 
            {
                m_loaded = true;
                // Only UniqId is kept from this batch; the other results are discarded, and the
                // getters fetch them again by the same names.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Value", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, ((Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null)));
            } 
            return true;
        }
    }
}
