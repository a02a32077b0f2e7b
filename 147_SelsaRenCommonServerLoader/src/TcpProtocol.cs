/*
 * Wraps an SMO TCP protocol setting for the snapshot model, giving its listener address, port,
 * dynamic-port flag and system-object flag. Each getter calls InternalLoad first. It reads from
 * the snapshot when FromXml has stored a SnapReader, or from the wrapped SMO object when none has
 * been stored. ToXml skips the object entirely when system objects are ignored and this is one.
 * Otherwise it writes the settings as attributes, then the Urn and Properties as separate entries
 * tied to this object's UniqId.
 */
using System.Xml;
using System.Xml.Schema;
using Microsoft.SqlServer.Management.Smo;
namespace SelsaRen.Common.ServerLoader
{
    public class TcpProtocol : SqlObject<Microsoft.SqlServer.Management.Smo.TcpProtocol>, ISqlObject
    {
        internal TcpProtocol(Microsoft.SqlServer.Management.Smo.TcpProtocol OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        public TcpProtocol() : base()
        {
        }

        public bool IsDynamicPort
        {
            get
            {
                // InternalLoad returns false only when no reader is stored. Otherwise it loads the
                // snapshot at most once and returns true, so this branch picks snapshot or live on
                // each call.
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsDynamicPort", true);
                }
                else
                {
                    return this.GetProperty<bool>(x => x.IsDynamicPort);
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
                    return this.GetProperty<bool>(x => x.IsSystemObject);
                }
            }
        }

        public System.Net.IPAddress ListenerIPAddress
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The address is requested from the snapshot as a System.Net.IPAddress, the
                    // same type the live GetProperty call returns, so both paths give the same
                    // kind of value.
                    return XmlSerializationHelper.GetPropertyCached<System.Net.IPAddress>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ListenerIPAddress", true);
                }
                else
                {
                    return this.GetProperty<System.Net.IPAddress>(x => x.ListenerIPAddress);
                }
            }
        }

        public int ListenerPort
        {
            get
            {
                if (this.InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ListenerPort", true);
                }
                else
                {
                    return this.GetProperty<int>(x => x.ListenerPort);
                }
            }
        }


        public string Name
        {
            get
            {
                // This is fixed text, not read from SMO or the snapshot, and ToXml does not write
                // it.
                return "TcpProtocol";
            }
        }

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            this.m_parentId = parentId;
            // Without ForceLoad the reader is only stored. The load happens on the first getter
            // call and uses OptionsTemplateLazyLoad rather than these options.
            if (options.ForceLoad)
            {
                this.InternalLoad(this.m_reader, options);
            }
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Example: with IgnoreSystemObject set and IsSystemObject true, the method returns
            // before WriteStartElement, so no element, Urn or Properties entry is written for this
            // protocol.
            if (options.IgnoreSystemObject && this.IsSystemObject)
            {
                return;
            }

            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "IsDynamicPort", this.GetValueSafe<bool>(() => this.IsDynamicPort));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe<bool>(() => this.IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "ListenerIPAddress", this.GetValueSafe<System.Net.IPAddress>(() => this.ListenerIPAddress));
            XmlSerializationHelper.WriteAttributeString(w, "ListenerPort", this.GetValueSafe<int>(() => this.ListenerPort));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
            this.WriteEndElement(w);
            
            // These are written after WriteEndElement with this.UniqId as their parent id, so they
            // follow the element rather than nest in it.
            if (this.Urn != null) this.Urn.ToXml(w, this.UniqId, options); 
              
            if (this.Properties != null) this.Properties.ToXml(w, this.UniqId, options); 
              
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded) 
            {
                // m_loaded is set before the reads, so the batch runs once per object, and any
                // nested call during it returns true immediately.
                m_loaded = true;
                // Only UniqId is kept; the remaining results are dropped, and the getters fetch
                // them again by name.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsDynamicPort", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<System.Net.IPAddress>(reader, this, options, "ListenerIPAddress", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ListenerPort", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, ((Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null)));
            } 
            return true;
        }
    }
}
