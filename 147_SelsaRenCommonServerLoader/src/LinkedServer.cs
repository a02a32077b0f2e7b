/*
 * Wraps a linked-server definition whose values come either from a wrapped SMO object or from a
 * saved XML snapshot, and writes it back out as XML. Each property getter first calls InternalLoad
 * with the lazy-load options. When FromXml has supplied a snapshot reader, that call reads every
 * attribute once and the getter returns the cached value by attribute name; otherwise the getter
 * falls back to GetProperty on the wrapped object. ToXml reads the same properties back through
 * GetValueSafe, so a snapshot is written from whichever source the instance has. The state shared
 * across these calls is m_reader, m_parentId and the m_loaded flag, and FromXml must set the
 * reader before snapshot values can be read.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The generic base argument is the SMO type whose properties GetProperty reads whenever no
    /// snapshot reader is set.
    /// </summary>
    public class LinkedServer : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.LinkedServer>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Live-mode constructor: the SMO object and parent go to the base, and unless FromXml
        /// later sets a reader, every getter reads from that object.
        /// </summary>
        internal LinkedServer(Microsoft.SqlServer.Management.Smo.LinkedServer OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }

        /// <summary>
        /// Takes no original object or parent, unlike the internal constructor; FromXml is what
        /// then gives such an instance a reader to take its values from.
        /// </summary>
        public LinkedServer() : base()
        {
        }
        public string Catalog
        {
            // InternalLoad returns false only when m_reader is null. An instance built from a live
            // object therefore reads Catalog through the lambda on the SMO object, while one given
            // a reader gets the value cached under "Catalog". That string is the same one ToXml
            // writes and InternalLoad reads, and every getter below repeats this pattern with its
            // own name and type.
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Catalog", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.Catalog); }
        }
        public bool CollationCompatible
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CollationCompatible", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.CollationCompatible); }
        }
        public string CollationName
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CollationName", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.CollationName); }
        }
        public int ConnectTimeout
        {
            // The generic argument to GetPropertyCached matches the property type because its
            // result is returned directly as the property value.
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ConnectTimeout", true) 	: GetProperty<System.Int32>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.ConnectTimeout); }
        }
        public bool DataAccess
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataAccess", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.DataAccess); }
        }
        public string DataSource
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DataSource", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.DataSource); }
        }
        public System.DateTime DateLastModified
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true) 	: GetProperty<System.DateTime>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.DateLastModified); }
        }
        public bool DistPublisher
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DistPublisher", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.DistPublisher); }
        }
        public bool Distributor
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Distributor", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.Distributor); }
        }
        public bool IsPromotionofDistributedTransactionsForRPCEnabled
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsPromotionofDistributedTransactionsForRPCEnabled", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.IsPromotionofDistributedTransactionsForRPCEnabled); }
        }
        public bool LazySchemaValidation
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LazySchemaValidation", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.LazySchemaValidation); }
        }
        public LinkerServerLoginCollection LinkedServerLogins
        {
            // Through the snapshot no factory is passed here; the factory that builds a collection
            // for this server is supplied only in InternalLoad, which the condition runs first. In
            // live mode each read builds a new LinkerServerLoginCollection around the SMO
            // collection with this server as parent, so repeated reads return different wrapper
            // instances.
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyObjectCached<LinkerServerLoginCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LinkedServerLogins",  null) 	: new LinkerServerLoginCollection(GetProperty<Microsoft.SqlServer.Management.Smo.LinkedServerLoginCollection>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.LinkedServerLogins), this); }
        }
        public string Location
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Location", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.Location); }
        }
        public string ProductName
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProductName", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.ProductName); }
        }
        public string ProviderName
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProviderName", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.ProviderName); }
        }
        public string ProviderString
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProviderString", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.ProviderString); }
        }
        public bool Publisher
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Publisher", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.Publisher); }
        }
        public int QueryTimeout
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Int32>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QueryTimeout", true) 	: GetProperty<System.Int32>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.QueryTimeout); }
        }
        public bool Rpc
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Rpc", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.Rpc); }
        }
        public bool RpcOut
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RpcOut", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.RpcOut); }
        }
        public bool Subscriber
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Subscriber", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.Subscriber); }
        }
        public bool UseRemoteCollation
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UseRemoteCollation", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.UseRemoteCollation); }
        }
        public override string Name
        {
            // Overrides the base Name so it follows the same snapshot-or-live rule as the other
            // properties; ToString returns it.
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServer x) => x.Name); }
        }
        /// <summary>
        /// Both overloads hand off to the base GenerateScript; ToXml calls the parameterless one
        /// when options.IncludeScript is set.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }
        /// <summary>
        /// Only records the reader and parent id; values are read later by the first getter call
        /// unless ForceLoad asks for them now.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // A forced load uses the options passed in rather than the lazy-load template the
            // getters pass, and m_loaded then makes later getter calls skip the load.
            if (options.ForceLoad)
                InternalLoad(m_reader,options);
        }
        public override string ToString()
        {
            // Returns Name only, so calling it can trigger the snapshot load or an SMO property
            // read.
            return Name;
        }
        /// <summary>
        /// Writes this server's own element with one attribute per property, then its child content
        /// under UniqId: optional script lines, the Urn, the logins and the property collection.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "Catalog", GetValueSafe<System.String>(() => Catalog));
            XmlSerializationHelper.WriteAttributeString(w, "CollationCompatible", GetValueSafe<System.Boolean>(() => CollationCompatible));
            XmlSerializationHelper.WriteAttributeString(w, "CollationName", GetValueSafe<System.String>(() => CollationName));
            XmlSerializationHelper.WriteAttributeString(w, "ConnectTimeout", GetValueSafe<System.Int32>(() => ConnectTimeout));
            XmlSerializationHelper.WriteAttributeString(w, "DataAccess", GetValueSafe<System.Boolean>(() => DataAccess));
            XmlSerializationHelper.WriteAttributeString(w, "DataSource", GetValueSafe<System.String>(() => DataSource));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe<System.DateTime>(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "DistPublisher", GetValueSafe<System.Boolean>(() => DistPublisher));
            XmlSerializationHelper.WriteAttributeString(w, "Distributor", GetValueSafe<System.Boolean>(() => Distributor));
            XmlSerializationHelper.WriteAttributeString(w, "IsPromotionofDistributedTransactionsForRPCEnabled", GetValueSafe<System.Boolean>(() => IsPromotionofDistributedTransactionsForRPCEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "LazySchemaValidation", GetValueSafe<System.Boolean>(() => LazySchemaValidation));
            XmlSerializationHelper.WriteAttributeString(w, "Location", GetValueSafe<System.String>(() => Location));
            XmlSerializationHelper.WriteAttributeString(w, "ProductName", GetValueSafe<System.String>(() => ProductName));
            XmlSerializationHelper.WriteAttributeString(w, "ProviderName", GetValueSafe<System.String>(() => ProviderName));
            XmlSerializationHelper.WriteAttributeString(w, "Publisher", GetValueSafe<System.Boolean>(() => Publisher));
            XmlSerializationHelper.WriteAttributeString(w, "QueryTimeout", GetValueSafe<System.Int32>(() => QueryTimeout));
            XmlSerializationHelper.WriteAttributeString(w, "Rpc", GetValueSafe<System.Boolean>(() => Rpc));
            XmlSerializationHelper.WriteAttributeString(w, "RpcOut", GetValueSafe<System.Boolean>(() => RpcOut));
            XmlSerializationHelper.WriteAttributeString(w, "Subscriber", GetValueSafe<System.Boolean>(() => Subscriber));
            XmlSerializationHelper.WriteAttributeString(w, "UseRemoteCollation", GetValueSafe<System.Boolean>(() => UseRemoteCollation));
            XmlSerializationHelper.WriteAttributeString(w, "ProviderString", GetValueSafe<System.String>(() => ProviderString));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<System.String>(() => Name));
            // State and UserData come from the base class rather than from the SMO linked server,
            // and InternalLoad reads both back under these same names.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(() => UserData));
            WriteEndElement(w);
            
            // Script lines are written only when requested, and generating them goes through the
            // base GenerateScript.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            
            // The children from here on are written with UniqId as their parent id, the value
            // InternalLoad reads back from the snapshot; a null Urn or collection is skipped.
            Urn?.ToXml(w, UniqId, options);
            
            // Logins are left out when the options mark LINKEDSERVERLOGIN as ignored; in live
            // mode, reading LinkedServerLogins here builds a new wrapper.
            if (!options.IgnoreObjectType[SnapObjectType.LINKEDSERVERLOGIN])
                LinkedServerLogins?.ToXml(w, UniqId, options);
            
            Properties?.ToXml(w, UniqId, options);
            
        }
        /// <summary>
        /// Returns false only when there is no reader, which is what sends getters to the SMO
        /// object. With a reader it reads every attribute into the cache on the first call and
        /// returns true on every call.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                // The flag is set before any read, so a call to InternalLoad made while the reads
                // run returns true at once instead of starting them again. It also means that if a
                // read throws, later calls do not retry the load.
                m_loaded = true;
                // UniqId is the one value assigned here rather than only cached, and it passes
                // false as the last argument where the other scalars pass true; ToXml writes child
                // elements under this id.
                UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
                // These reads only fill the cache and their results are dropped; getters later ask
                // for them by the same attribute names.
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Catalog", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "CollationCompatible", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "CollationName", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "ConnectTimeout", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "DataAccess", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "DataSource", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "DistPublisher", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "Distributor", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "IsPromotionofDistributedTransactionsForRPCEnabled", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "LazySchemaValidation", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Location", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "ProductName", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "ProviderName", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "Publisher", true);
                XmlSerializationHelper.GetPropertyCached<System.Int32>(reader, this, options, "QueryTimeout", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "Rpc", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "RpcOut", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "Subscriber", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "UseRemoteCollation", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "ProviderString", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
                // Object-valued entries: Urn has no factory, while LinkedServerLogins and
                // Properties each get a factory that builds a collection tied to this object, with
                // null for the remaining argument.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "LinkedServerLogins", () => new LinkerServerLoginCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // Reached even when m_loaded was already set, so getters keep reading the cache after
            // the first load.
            return true;
        }
    }
}
