/*
 * Wraps a Service Broker message type mapping, serving MessageSource and Name from a saved XML
 * snapshot when a reader is attached and from the live SMO object otherwise. The getters, FromXml
 * and InternalLoad follow the same lazy, load-once pattern as the other broker wrappers, guarded
 * by m_loaded. ToXml writes the attributes, then the URN and property bag as separate entries
 * keyed by UniqId, with no system-object filter and no script.
 */
using System.Xml;
using AxLib = SelsaRen.Common.ServerLoader;
using SmoObj = Microsoft.SqlServer.Management.Smo.Broker.MessageTypeMapping;
using Microsoft.SqlServer.Management.Smo.Broker;

namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
    ///OBJ_BROKER_MESSAGE_TYPE_MAPPING	Service Broker message type mapping
    /// </summary>
    public class MessageTypeMapping: SqlNamedObject<SmoObj> 
    {
        /// <summary>
        /// Wraps a live SMO mapping; its getters read from it while no reader is attached.
        /// </summary>
        internal MessageTypeMapping(SmoObj OriginalObject,SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        public MessageTypeMapping()
            : base() {}
		/// <summary>
	    /// Gets the value of the MessageSource property
	    /// </summary><returns>Value of the MessageSource property</returns>
	    public MessageSource MessageSource 
	    {
		    get 
            {
                // InternalLoad returns true only with a reader attached, after caching every
                // snapshot field on its first call.
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    return XmlSerializationHelper.GetPropertyCached<MessageSource>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MessageSource", true);
                }
                // Live path: the value is read straight from the SMO mapping.
                return this.GetProperty<MessageSource>(x => x.MessageSource);
            }
        }
	    /// <summary>
	    /// Gets the value of the Name property
	    /// </summary><returns>Value of the Name property</returns>
	    public override string Name 
	    {
		    get 
            {
                if( InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) )
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return this.GetProperty<string>(x => x.Name);
            }
        }
       
        /// <summary>
        /// Keeps the reader and parent id; loading waits for the first property access unless
        /// ForceLoad is set.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                this.InternalLoad(m_reader, options);
            }
        }

        public override string ToString()
        {
            return this.Name;
        }
          public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // Written on every call, since this type has no IgnoreSystemObject check.
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "MessageSource", this.GetValueSafe<MessageSource>(() => this.MessageSource));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => this.UserData));
            WriteEndElement(w);
            // The URN and property bag follow the closed element as separate entries whose
            // parentId is UniqId.
            this.Urn?.ToXml(w, this.UniqId, options);
            this.Properties?.ToXml(w, this.UniqId, options);
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) { return false; }
            if (!this.m_loaded)
            {
                this.m_loaded = true;
                // UniqId is the only value assigned here and the only one read with false as the
                // last argument.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<MessageSource>(reader, this, options, "MessageSource", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // Returns true whenever a reader exists, including after the first load.
            return true;
        }
	}
}
