/*
 * Wraps an SMO SOAP payload for the snapshot model, exposing its database, namespace, session and
 * batch settings plus its collection of payload methods. Each getter asks InternalLoad first. With
 * a stored SnapReader the value comes from the snapshot; with none it is read from the wrapped SMO
 * object through GetProperty. ToXml skips system objects when asked, writes the scalar settings as
 * attributes, then emits the Urn, the method collection and the Properties as separate entries
 * that point back through this object's UniqId. InternalLoad reads every value once per object,
 * reached either through FromXml with ForceLoad or through the first getter call.
 */
using System.Xml;
using System.Xml.Schema;
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class SoapPayload : SqlObject<Microsoft.SqlServer.Management.Smo.SoapPayload>, ISqlObject
    {
        internal SoapPayload(Microsoft.SqlServer.Management.Smo.SoapPayload OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        public SoapPayload() : base()
        {
        }

        public string DefaultDatabase
        {
            get
            {
                // Example: an object filled by FromXml without ForceLoad does its one-time load
                // here, on the first property read, using OptionsTemplateLazyLoad. Later reads
                // skip the batch because m_loaded is already set.
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultDatabase", true);
                }
                else
                {
                    return this.GetProperty<string>(X => X.DefaultDatabase);
                }
            }
        }

        public string DefaultNamespace
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DefaultNamespace", true);
                }
                else
                {
                    return this.GetProperty<string>(X => X.DefaultNamespace);
                }
            }
        }

        public bool IsSessionEnabled
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSessionEnabled", true);
                }
                else
                {
                    return this.GetProperty<bool>(X => X.IsSessionEnabled);
                }
            }
        }

        public bool IsSqlBatchesEnabled
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSqlBatchesEnabled", true);
                }
                else
                {
                    return this.GetProperty<bool>(X => X.IsSqlBatchesEnabled);
                }
            }
        }

        public bool IsSystemObject
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                }
                else
                {
                    return this.GetProperty<bool>(X => X.IsSystemObject);
                }
            }
        }

        public bool SessionNeverTimesOut
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SessionNeverTimesOut", true);
                }
                else
                {
                    return this.GetProperty<bool>(X => X.SessionNeverTimesOut);
                }
            }
        }

        public int SessionTimeout
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SessionTimeout", true);
                }
                else
                {
                    return this.GetProperty<int>(X => X.SessionTimeout);
                }
            }
        }

        public global::SelsaRen.Common.ServerLoader.SoapPayloadMethodCollection SoapPayloadMethods
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The factory passed here is null. InternalLoad in the condition above runs
                    // first, and it is the call that supplies a factory building an empty wrapper
                    // collection.
                    return XmlSerializationHelper.GetPropertyObjectCached<global::SelsaRen.Common.ServerLoader.SoapPayloadMethodCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SoapPayloadMethods", null);
                }
                else
                {
                    // A new wrapper collection is built around the SMO collection on every
                    // live-mode read, so two reads return different wrapper instances.
                    return new global::SelsaRen.Common.ServerLoader.SoapPayloadMethodCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.SoapPayloadMethodCollection>(x => x.SoapPayloadMethods), this);
                }
            }
        }


        public string Name
        {
            get
            {
                // The name is fixed and not taken from the snapshot or from SMO, and ToXml does
                // not write it.
                return "SoapPayload";
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            // Only ForceLoad loads here; otherwise the stored reader waits for the first getter.
            if (options.ForceLoad)
            {
                this.InternalLoad(this.m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // When system objects are ignored and this is one, nothing is written, including the
            // Urn, methods and Properties. Reading IsSystemObject here may itself perform the
            // one-time snapshot load.
            if (options.IgnoreSystemObject && this.IsSystemObject)
            {
                return;
            }

            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "DefaultDatabase", this.GetValueSafe<string>(() => this.DefaultDatabase));
            XmlSerializationHelper.WriteAttributeString(w, "DefaultNamespace", this.GetValueSafe<string>(() => this.DefaultNamespace));
            XmlSerializationHelper.WriteAttributeString(w, "IsSessionEnabled", this.GetValueSafe<bool>(() => this.IsSessionEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsSqlBatchesEnabled", this.GetValueSafe<bool>(() => this.IsSqlBatchesEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe<bool>(() => this.IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "SessionNeverTimesOut", this.GetValueSafe<bool>(() => this.SessionNeverTimesOut));
            XmlSerializationHelper.WriteAttributeString(w, "SessionTimeout", this.GetValueSafe<int>(() => this.SessionTimeout));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
            this.WriteEndElement(w);
            
            // The child entries follow WriteEndElement and receive this.UniqId as their parent id,
            // linking them by id instead of nesting.
            if (this.Urn != null) this.Urn.ToXml(w, this.UniqId, options); 
              
            // The method collection is left out when its object type is marked ignored, and the
            // null-conditional call skips it when the getter yields null.
            if (!options.IgnoreObjectType[SnapObjectType.SOAPPAYLOADMETHOD])
            this.SoapPayloadMethods?.ToXml(w, this.UniqId, options); 
              
            if (this.Properties != null) this.Properties.ToXml(w, this.UniqId, options); 
              
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Returning false here is what makes each getter fall back to the live SMO object.
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded) 
            {
                // The flag is raised before any read, so the batch runs at most once, and a nested
                // call during it returns true without repeating it.
                m_loaded = true;
                // UniqId is the only result stored; the others are discarded and read again by
                // name in the getters.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultDatabase", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DefaultNamespace", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSessionEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSqlBatchesEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SessionNeverTimesOut", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "SessionTimeout", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Unlike the getter, this call passes a factory that builds an empty wrapper
                // around a null SMO collection, with this object as its parent.
                XmlSerializationHelper.GetPropertyObjectCached<global::SelsaRen.Common.ServerLoader.SoapPayloadMethodCollection>(reader, this, options, "SoapPayloadMethods", () => new global::SelsaRen.Common.ServerLoader.SoapPayloadMethodCollection((Microsoft.SqlServer.Management.Smo.SoapPayloadMethodCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, ((Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null)));
            } 
            return true;
        }
    }
}
