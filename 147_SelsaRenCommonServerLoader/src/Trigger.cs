/*
 * Wraps a SQL Server SMO trigger so its properties can be read either from a live SMO object or
 * from a saved XML snapshot read through a SnapReader. Every property getter first calls
 * InternalLoad, which returns false when no reader is attached; with a reader, the value comes
 * from XmlSerializationHelper's cache under the property's name, and without one it comes from the
 * wrapped SMO object through GetProperty. FromXml attaches the reader and parent id, and loads at
 * once only when ForceLoad is set. Otherwise the cache is filled on the first property read, once,
 * guarded by m_loaded. ToXml writes the same names back as attributes, followed by optional script
 * lines and the Urn, extended-property and property collections, so a written snapshot can be
 * loaded again.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using SelsaRen.Common;
using Smo = Microsoft.SqlServer.Management.Smo;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader 
{ 
    /// <summary>
    /// Trigger wrapper whose properties are all read-only. Each getter repeats the same two-way
    /// choice between snapshot and live object, so a new property needs a getter, a ToXml attribute
    /// and an InternalLoad entry under the same name string.
    /// </summary>
    public class Trigger: SqlScriptableObject<Smo.Trigger>
    { 
        
        
        
        /// <summary>
        /// Wraps a live SMO trigger. As long as m_reader stays null, the getters read from this
        /// object.
        /// </summary>
        internal Trigger(Smo.Trigger OriginalObject, SqlObjectBase Parent): 
                base(OriginalObject, Parent)
        { 
        } 
        
        /// <summary>
        /// Builds a wrapper without an SMO object. Such an instance can only answer property reads
        /// after FromXml has attached a reader, because the getters fall back to GetProperty
        /// otherwise.
        /// </summary>
        public Trigger(): 
                base()
        { 
        } 
        
        public bool AnsiNullsStatus
        { 
            get
            { 
                // InternalLoad returns false when m_reader is null, which sends the read to the
                // live object below. The lazy load it may start uses OptionsTemplateLazyLoad, not
                // the options passed to FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsStatus", true);
                // Live path: the lambda selects the member on the wrapped SMO trigger, and
                // GetProperty performs the read.
                return GetProperty(x => x.AnsiNullsStatus); 
            } 
        } 
        
        public string AssemblyName
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AssemblyName", true);
                return GetProperty(x => x.AssemblyName); 
            } 
        } 
        
        public string ClassName
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClassName", true);
                return GetProperty(x => x.ClassName); 
            } 
        } 
        
        public DateTime CreateDate
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                return GetProperty(x => x.CreateDate); 
            } 
        } 
        
        public DateTime DateLastModified
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                return GetProperty(x => x.DateLastModified); 
            } 
        } 
        
        public bool Delete
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Delete", true);
                return GetProperty(x => x.Delete); 
            } 
        } 
        
        public ActivationOrder DeleteOrder
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<ActivationOrder>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DeleteOrder", true);
                // The cast turns the value returned by GetProperty into the ActivationOrder type
                // this getter declares. The snapshot path above needs no cast because it is read
                // generically as ActivationOrder.
                return (ActivationOrder)GetProperty(x => x.DeleteOrder); 
            } 
        } 
        
        public string ExecutionContextPrincipal
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExecutionContextPrincipal", true);
                return GetProperty(x => x.ExecutionContextPrincipal); 
            } 
        } 
        
        public ExtendedPropertyCollection ExtendedProperties
        { 
            get
            { 
                // Snapshot path uses the object variant of the cache with a null default here. The
                // empty-collection factory is registered only in InternalLoad, which has already
                // run by this point.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                // Live path builds a new ExtendedPropertyCollection around the SMO collection on
                // each access, so two reads return different wrapper instances.
                return new ExtendedPropertyCollection(GetProperty(x => x.ExtendedProperties), this); 
            } 
        } 
        
        public int ID
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                return GetProperty(x => x.ID); 
            } 
        } 
        
        public ImplementationType ImplementationType
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<ImplementationType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ImplementationType", true);
                return GetProperty(x => x.ImplementationType); 
            } 
        } 
        
        public bool Insert
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Insert", true);
                return GetProperty(x => x.Insert); 
            } 
        } 
        
        public ActivationOrder InsertOrder
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<ActivationOrder>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "InsertOrder", true);
                return (ActivationOrder)GetProperty(x => x.InsertOrder); 
            } 
        } 
        
        public bool InsteadOf
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "InsteadOf", true);
                return GetProperty(x => x.InsteadOf); 
            } 
        } 
        
        public bool IsEnabled
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
                return GetProperty(x => x.IsEnabled); 
            } 
        } 
        
        public bool IsEncrypted
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEncrypted", true);
                return GetProperty(x => x.IsEncrypted); 
            } 
        } 
        
        public bool IsNativelyCompiled
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsNativelyCompiled", true);
                return GetProperty(x => x.IsNativelyCompiled); 
            } 
        } 
        
        public bool IsSchemaBound
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaBound", true);
                return GetProperty(x => x.IsSchemaBound); 
            } 
        } 
        
        public bool IsSystemObject
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                return GetProperty(x => x.IsSystemObject); 
            } 
        } 
        
        public string MethodName
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MethodName", true);
                return GetProperty(x => x.MethodName); 
            } 
        } 
        
        public bool NotForReplication
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NotForReplication", true);
                return GetProperty(x => x.NotForReplication); 
            } 
        } 
        
        public bool QuotedIdentifierStatus
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifierStatus", true);
                return GetProperty(x => x.QuotedIdentifierStatus); 
            } 
        } 
        
        public string TextBody
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextBody", true);
                return GetProperty(x => x.TextBody); 
            } 
        } 
        
        public string TextHeader
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextHeader", true);
                return GetProperty(x => x.TextHeader); 
            } 
        } 
        
        public bool TextMode
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextMode", true);
                return GetProperty(x => x.TextMode); 
            } 
        } 
        
        public bool Update
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Update", true);
                return GetProperty(x => x.Update); 
            } 
        } 
        
        public ActivationOrder UpdateOrder
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<ActivationOrder>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UpdateOrder", true);
                return (ActivationOrder)GetProperty(x => x.UpdateOrder); 
            } 
        } 
        
        /// <summary>
        /// Overrides the base Name so that ToString and ToXml get the snapshot name when a reader
        /// is attached, rather than the base member's value.
        /// </summary>
        public override string Name
        { 
            get
            { 
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                     return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                return GetProperty(x => x.Name); 
            } 
        } 
        
        /// <summary>
        /// Script output always comes from base.GenerateScript. Unlike the property getters, it
        /// never checks for a snapshot reader.
        /// </summary>
        public StringCollection Script()
        { 
            return base.GenerateScript();
        } 
        
        /// <summary>
        /// Same as Script() but passes caller-chosen ScriptGeneratorOptions through to the base
        /// generator.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        { 
            return base.GenerateScript(Options);
        } 
        
        /// <summary>
        /// Binds this wrapper to a snapshot. After this call every property getter takes the
        /// snapshot path, because m_reader is no longer null.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        { 
            // Storing the reader is what switches the getters away from the live object. It must
            // happen before any InternalLoad call, since InternalLoad returns false for a null
            // reader.
            m_reader = reader;
            // Kept alongside the reader as the id of the parent element this trigger was read
            // under.
            m_parentId = parentId;
            
            // Without ForceLoad nothing is read here. The first property access performs the load
            // instead, and it uses OptionsTemplateLazyLoad rather than the options passed in.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        } 
        
        /// <summary>
        /// Returns Name, so printing a wrapper may trigger the lazy snapshot load or a live SMO
        /// read.
        /// </summary>
        public override string ToString()
        { 
            return Name;
        } 
        
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        { 
            // System triggers are left out entirely when IgnoreSystemObject is set. Reading
            // IsSystemObject here can itself start the lazy load from a snapshot.
            if (options.IgnoreSystemObject && IsSystemObject)
                return ;
            // Opens this trigger's element under parentId. All attributes below must be written
            // before WriteEndElement, since XmlWriter accepts attributes only on an open start
            // tag.
            base.WriteStartElement(w, parentId);
            // Each attribute value is read through a lambda handed to GetValueSafe, so the getter
            // runs inside that helper. The attribute names match the keys InternalLoad reads back.
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsStatus", GetValueSafe(() => AnsiNullsStatus));
            XmlSerializationHelper.WriteAttributeString(w, "AssemblyName", GetValueSafe(() => AssemblyName));
            XmlSerializationHelper.WriteAttributeString(w, "ClassName", GetValueSafe(() => ClassName));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "Delete", GetValueSafe(() => Delete));
            XmlSerializationHelper.WriteAttributeString(w, "DeleteOrder", GetValueSafe(() => DeleteOrder));
            XmlSerializationHelper.WriteAttributeString(w, "ExecutionContextPrincipal", GetValueSafe(() => ExecutionContextPrincipal));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "ImplementationType", GetValueSafe(() => ImplementationType));
            XmlSerializationHelper.WriteAttributeString(w, "Insert", GetValueSafe(() => Insert));
            XmlSerializationHelper.WriteAttributeString(w, "InsertOrder", GetValueSafe(() => InsertOrder));
            XmlSerializationHelper.WriteAttributeString(w, "InsteadOf", GetValueSafe(() => InsteadOf));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", GetValueSafe(() => IsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsEncrypted", GetValueSafe(() => IsEncrypted));
            XmlSerializationHelper.WriteAttributeString(w, "IsNativelyCompiled", GetValueSafe(() => IsNativelyCompiled));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaBound", GetValueSafe(() => IsSchemaBound));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "MethodName", GetValueSafe(() => MethodName));
            XmlSerializationHelper.WriteAttributeString(w, "NotForReplication", GetValueSafe(() => NotForReplication));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifierStatus", GetValueSafe(() => QuotedIdentifierStatus));
            XmlSerializationHelper.WriteAttributeString(w, "Update", GetValueSafe(() => Update));
            XmlSerializationHelper.WriteAttributeString(w, "UpdateOrder", GetValueSafe(() => UpdateOrder));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "TextBody", GetValueSafe(() => TextBody));
            XmlSerializationHelper.WriteAttributeString(w, "TextHeader", GetValueSafe(() => TextHeader));
            XmlSerializationHelper.WriteAttributeString(w, "TextMode", GetValueSafe(() => TextMode));
            // State and UserData come from inherited members and have no getter in this class.
            // InternalLoad still caches them under these same names.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element is closed before the nested data. The script, Urn, extended properties
            // and Properties are written after it, each tagged with UniqId as their parent id,
            // which is how they are tied back to this trigger.
            WriteEndElement(w);
            // Script lines are written only on request, under the name "AxScript". Script() runs
            // the base generator, which reads the live or snapshot state.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            // The null-conditional calls skip whichever of the three members is null instead of
            // writing an empty entry.
            Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        } 
        
        /// <summary>
        /// Loads every snapshot value for this trigger into the helper's cache on the first call.
        /// Later calls do nothing but return true, so the getters' result only tells whether a
        /// reader exists.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        { 
            // A missing reader is the signal to the getters to use the live SMO object instead.
            if (reader == null)
                return false;
            
            // The cache is filled only once per wrapper. A later FromXml with a different reader
            // does not clear m_loaded, so it does not reload.
            if (!m_loaded)
            { 
                // The flag is set before the reads. A nested InternalLoad call made during loading
                // therefore returns true at once instead of starting over, and if a read throws,
                // the load is not retried.
                m_loaded = true;
                // UniqId is the only value assigned to a field here, and its flag argument differs
                // from the rest. ToXml uses it as the parent id for the nested script, Urn and
                // collections.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Each remaining call only warms the cache under its name. The getters later fetch
                // the same key with the same type argument, so a type mismatch between the two
                // places would break the read.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsStatus", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AssemblyName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ClassName", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Delete", true);
                XmlSerializationHelper.GetPropertyCached<ActivationOrder>(reader, this, options, "DeleteOrder", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ExecutionContextPrincipal", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<ImplementationType>(reader, this, options, "ImplementationType", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Insert", true);
                XmlSerializationHelper.GetPropertyCached<ActivationOrder>(reader, this, options, "InsertOrder", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "InsteadOf", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEncrypted", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsNativelyCompiled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaBound", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MethodName", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NotForReplication", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifierStatus", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Update", true);
                XmlSerializationHelper.GetPropertyCached<ActivationOrder>(reader, this, options, "UpdateOrder", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextBody", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextHeader", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TextMode", true);
                // State and UserData are cached here for the inherited members that ToXml also
                // writes.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn has no default, so a snapshot without it leaves the value null, and ToXml's
                // Urn?. then skips it.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // When the snapshot has no entry, the factory supplies an empty
                // ExtendedPropertyCollection owned by this trigger. This differs from the null
                // default used in the ExtendedProperties getter.
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => { return new ExtendedPropertyCollection(null, this); });
                // Same fallback for Properties, but the SqlPropertyCollection constructor takes
                // the owner first and null second, the reverse of the call above.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => { return new SqlPropertyCollection(this, null); });
            } 
            // Reached on every call with a non-null reader, loaded or not, so the getters always
            // use the snapshot once a reader is attached.
            return true;
        } 
    } 
} 
