/*
 * Wraps a SQL Server Management Objects database DDL trigger so its properties can come either
 * from a live SMO object or from a saved XML snapshot. Each property getter first asks
 * InternalLoad whether a snapshot reader is attached. If one is, all values are read into the
 * cache once and the getter returns the cached copy; if not, the getter reads the wrapped SMO
 * object through GetProperty. FromXml attaches the reader and parent id, and it loads at once only
 * when ForceLoad is set, so by default loading waits for the first property read. ToXml goes the
 * other way: it writes the values as attributes of one element, then adds the script, Urn,
 * extended properties and property collection as children tied to UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;
using System.Reflection;

using SMO = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The state shared between loading and saving is m_reader, m_parentId, m_loaded and UniqId,
    /// and all of it is set by FromXml and InternalLoad rather than by the constructors.
    /// </summary>
    public class DatabaseDdlTrigger : SqlScriptableObject<SMO.DatabaseDdlTrigger>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps an SMO trigger already fetched from a server under the given parent; with no
        /// reader attached, every getter here falls through to GetProperty on this object.
        /// </summary>
        internal DatabaseDdlTrigger(SMO.DatabaseDdlTrigger OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) {}

        /// <summary>
        /// Builds a wrapper for the snapshot path; m_reader stays unset until FromXml runs, so
        /// until then InternalLoad returns false and getters take the GetProperty branch.
        /// </summary>
        public DatabaseDdlTrigger() { }

        public bool AnsiNullsStatus {
        get {
            // Every getter in this class follows this pattern: InternalLoad returns true only when
            // a reader is attached, and on its first such call it fills the cache for all
            // properties, so the GetPropertyCached call below always runs after the full load.
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsStatus", /*isValueType=*/true);
            }
            // Live path: the lambda picks the member off the wrapped SMO trigger, so with no
            // reader this value is whatever the server object reports.
            return GetProperty(o => o.AnsiNullsStatus);
        }
        }


        public string AssemblyName {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AssemblyName", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.AssemblyName);
        }
        }

        public int BodyStartIndex {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BodyStartIndex", /*isValueType=*/true);
            }
            return GetProperty<int>(o => o.BodyStartIndex);
        }
        }

        public string ClassName {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClassName", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.ClassName);
        }
        }

        public DateTime CreateDate {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", /*isValueType=*/true);
            }
            return GetProperty<DateTime>(o => o.CreateDate);
        }
        }

        public DateTime DateLastModified {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", /*isValueType=*/true);
            }
            return GetProperty<DateTime>(o => o.DateLastModified);
        }
        }

        public DatabaseDdlTriggerExecutionContext ExecutionContext {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            // The execution context enum goes through the same cached path as plain values, with
            // isValueType true.
            return XmlSerializationHelper.GetPropertyCached<DatabaseDdlTriggerExecutionContext>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExecutionContext", /*isValueType=*/true);
            }
            return GetProperty(o => o.ExecutionContext);
        }
        }

        public string ExecutionContextUser {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExecutionContextUser", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.ExecutionContextUser);
        }
        }

        public ExtendedPropertyCollection ExtendedProperties {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            // This call passes a null default, but InternalLoad has already run by this point and
            // passed a factory that builds an empty collection instead.
            return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", /*defaultValue=*/null);
            }
            // Each read on the live path builds a new wrapper around the SMO collection, so two
            // reads return different instances and state put on one wrapper is not seen through
            // the next.
            return new ExtendedPropertyCollection(GetProperty<SMO.ExtendedPropertyCollection>(o => o.ExtendedProperties), this);        }
        }

        public int ID {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", /*isValueType=*/true);
            }
            return GetProperty<int>(o => o.ID);
        }
        }

        public ImplementationType ImplementationType {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            // The snapshot key is the bare name ImplementationType, while the live branch asks
            // explicitly for the SMO enum.
            return XmlSerializationHelper.GetPropertyCached<ImplementationType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ImplementationType", /*isValueType=*/true);
            }
            return GetProperty<SMO.ImplementationType>(o => o.ImplementationType);
        }
        }

        public bool IsEnabled {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", /*isValueType=*/true);
            }
            return GetProperty<bool>(o => o.IsEnabled);
        }
        }

        public bool IsEncrypted {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEncrypted", /*isValueType=*/true);
            }
            return GetProperty<bool>(o => o.IsEncrypted);
        }
        }

        public bool IsSystemObject {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", /*isValueType=*/true);
            }
            return GetProperty<bool>(o => o.IsSystemObject);
        }
        }

        public string MethodName {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MethodName", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.MethodName);
        }
        }

        public bool NotForReplication {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NotForReplication", /*isValueType=*/true);
            }
            return GetProperty<bool>(o => o.NotForReplication);
        }
        }

        public bool QuotedIdentifierStatus {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifierStatus", /*isValueType=*/true);
            }
            return GetProperty<bool>(o => o.QuotedIdentifierStatus);
        }
        }

        public string Text {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Text", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.Text);
        }
        }

        public string TextBody {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextBody", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.TextBody);
        }
        }

        public string TextHeader {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextHeader", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.TextHeader);
        }
        }

        public bool TextMode {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextMode", /*isValueType=*/true);
            }
            return GetProperty<bool>(o => o.TextMode);
        }
        }

        /// <summary>
        /// Overrides the base Name so that ToString and ToXml get the trigger's name through the
        /// same reader-or-SMO choice as the other properties.
        /// </summary>
        public override string Name {
        get {
            if(InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad)) {
            return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", /*isValueType=*/true);
            }
            return GetProperty<String>(o => o.Name);
        }
        }

        /// <summary>
        /// Scripts with default options; ToXml also calls this overload when IncludeScript is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return GenerateScript();
        }

        /// <summary>
        /// Passes the caller's options straight to GenerateScript.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Storing the reader is what switches every getter to the snapshot path; the parent id
            // is kept for later use by the base class.
            m_reader = reader;
            m_parentId = parentId;
            // Without ForceLoad nothing is read here, and the first getter call triggers
            // InternalLoad instead; with it, the whole object is cached before FromXml returns.
            if(options.ForceLoad) {
                InternalLoad(m_reader, options);
            }
        }

        public override String ToString()
        {
            // In snapshot mode this read can be the one that triggers the full load.
            return Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Reading IsSystemObject here may itself load the snapshot; a skipped object writes no
            // element and none of the children below.
            if(options.IgnoreSystemObject && IsSystemObject) {
                return;
            }
            WriteStartElement(w, parentId);
            // The attribute names match the keys that InternalLoad reads back, so renaming one
            // side without the other loses that value when the snapshot is reloaded.
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsStatus", GetValueSafe<bool>(() => this.AnsiNullsStatus));
            XmlSerializationHelper.WriteAttributeString(w, "AssemblyName", GetValueSafe<string>(() => this.AssemblyName));
            XmlSerializationHelper.WriteAttributeString(w, "BodyStartIndex", GetValueSafe<int>(() => this.BodyStartIndex));
            XmlSerializationHelper.WriteAttributeString(w, "ClassName", GetValueSafe<string>(() => this.ClassName));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe<DateTime>(() => this.CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe<DateTime>(() => this.DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ExecutionContext", GetValueSafe<DatabaseDdlTriggerExecutionContext>(() => this.ExecutionContext));
            XmlSerializationHelper.WriteAttributeString(w, "ExecutionContextUser", GetValueSafe<string>(() => this.ExecutionContextUser));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "ImplementationType", GetValueSafe<ImplementationType>(() => this.ImplementationType));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", GetValueSafe<bool>(() => this.IsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsEncrypted", GetValueSafe<bool>(() => this.IsEncrypted));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe<bool>(() => this.IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "MethodName", GetValueSafe<string>(() => this.MethodName));
            XmlSerializationHelper.WriteAttributeString(w, "NotForReplication", GetValueSafe<bool>(() => this.NotForReplication));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifierStatus", GetValueSafe<bool>(() => this.QuotedIdentifierStatus));
            XmlSerializationHelper.WriteAttributeString(w, "Text", GetValueSafe<string>(() => this.Text));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "TextBody", GetValueSafe<string>(() => this.TextBody));
            XmlSerializationHelper.WriteAttributeString(w, "TextHeader", GetValueSafe<string>(() => this.TextHeader));
            XmlSerializationHelper.WriteAttributeString(w, "TextMode", GetValueSafe<bool>(() => this.TextMode));
            // State and UserData are not declared in this class, but they are written and reloaded
            // like the other values.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => this.UserData));
            WriteEndElement(w);

            if(options.IncludeScript) {
                // The script lines are stored as a string collection named AxScript under this
                // object's UniqId, so they are produced only when the snapshot is written with
                // IncludeScript.
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }

            // Children get UniqId as their parent id, which ties them to this element rather than
            // to this trigger's own parent.
            if(Urn != null) {
                Urn.ToXml(w, UniqId, options);
            }

            // ExtendedProperties is read twice here; on the live path each read creates a fresh
            // wrapper, so the one written is not the one tested.
            if(ExtendedProperties != null) {
                ExtendedProperties.ToXml(w, UniqId, options);
            }

            if(Properties != null) {
                Properties.ToXml(w, UniqId, options);
            }
        }
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader means live mode: returning false sends the calling getter to
            // GetProperty.
            if(reader == null) {
                return false;
            }
            // m_loaded is set before any read, so a nested call made while loading, and every
            // later call, returns true without reading again; if a read throws partway through,
            // later calls still return true and no retry happens.
            if(!m_loaded) {
                m_loaded = true;
                // UniqId is the only value kept in a member here and the only one read with
                // isValueType false; the other calls discard their results, so they matter only
                // for what GetPropertyCached keeps for the getters.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", /*isValueType=*/false);
                // The value keys follow the attribute order used in ToXml, which makes it easier
                // to check that both sides stay in step.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsStatus", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AssemblyName", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "BodyStartIndex", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ClassName", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<DatabaseDdlTriggerExecutionContext>(reader, this, options, "ExecutionContext", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ExecutionContextUser", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<ImplementationType>(reader, this, options, "ImplementationType", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEncrypted", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MethodName", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NotForReplication", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifierStatus", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Text", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextBody", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextHeader", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TextMode", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", /*isValueType=*/true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", /*isValueType=*/true);
                // Urn gets a null default, so a snapshot without one leaves no placeholder object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", /*defaultValue=*/null);
                // The factory builds an empty extended property collection with no SMO source,
                // owned by this trigger.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));

                // The property collection is built the same way, with this trigger first and no
                // SMO source, matching that constructor's argument order.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            // Returns true whether this call did the load or an earlier one did; the getters only
            // need to know that a reader is attached.
            return true;
        }
    }
}
