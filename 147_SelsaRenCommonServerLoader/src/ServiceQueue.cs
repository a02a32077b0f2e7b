/*
 * Wraps an SMO Service Broker queue so that its settings can be read from a live server object or
 * from a saved XML snapshot. These settings include the activation procedure, reader limit,
 * enqueue, retention and poison-message flags, row counts and dates. The queue can also be written
 * back out as XML or as a creation script. The internal constructor binds a live SMO queue, which
 * getters reach through GetProperty; the public one is used with FromXml, which keeps the
 * SnapReader. Every getter calls InternalLoad first, which loads all values into the cache once
 * when a reader exists.
 */
using System;

namespace SelsaRen.Common.ServerLoader
{
    public class ServiceQueue : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue>, ISqlObject, ISqlScriptableObject
    {
        #region Constructors

        /// <summary>
        /// Used to wrap a live SMO queue; getters reach it through GetProperty whenever
        /// InternalLoad has no reader to work from.
        /// </summary>
        internal ServiceQueue(Microsoft.SqlServer.Management.Smo.Broker.ServiceQueue OriginalObject, SqlObjectBase Parent)
        : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Used when the queue is rebuilt from a snapshot, with FromXml then supplying the reader
        /// that the getters load from.
        /// </summary>
        public ServiceQueue()
            : base()
        {
        }

        #endregion

        #region Object Properties

        public ActivationExecutionContext ActivationExecutionContext
        { 
            get
            {
                // Lazy loading always uses the OptionsTemplateLazyLoad options, not whatever
                // options were passed to FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<ActivationExecutionContext>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ActivationExecutionContext");
                else
                    return (ActivationExecutionContext)GetProperty<Microsoft.SqlServer.Management.Smo.ActivationExecutionContext>(x => x.ActivationExecutionContext);
            }
        }

        public DateTime CreateDate
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                else
                    return GetProperty<DateTime>(x => x.CreateDate);
            }
        }

        public DateTime DateLastModified
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                else
                    return GetProperty<DateTime>(x => x.DateLastModified);
            }
        }

        public string ExecutionContextPrincipal
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExecutionContextPrincipal", true);
                else
                    return GetProperty<string>(x => x.ExecutionContextPrincipal);
            }
        }

        public ExtendedPropertyCollection ExtendedProperties
        { 
            get
            {
                // InternalLoad has already called GetPropertyObjectCached for this key with a
                // factory that creates an empty collection; this call passes none.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                else
                    return new ExtendedPropertyCollection(GetProperty<Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection>(x => x.ExtendedProperties), this);
            }
        }

        public string FileGroup
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FileGroup", true);
                else
                    return GetProperty<string>(x => x.FileGroup);
            }
        }

        public int ID
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return GetProperty<int>(x => x.ID);
            }
        }

        public bool IsActivationEnabled
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsActivationEnabled", true);
                else
                    return GetProperty<bool>(x => x.IsActivationEnabled);
            }
        }

        public bool IsEnqueueEnabled
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnqueueEnabled", true);
                else
                    return GetProperty<bool>(x => x.IsEnqueueEnabled);
            }
        }

        public bool IsPoisonMessageHandlingEnabled
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsPoisonMessageHandlingEnabled", true);
                else
                    return GetProperty<bool>(x => x.IsPoisonMessageHandlingEnabled);
            }
        }

        public bool IsRetentionEnabled
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsRetentionEnabled", true);
                else
                    return GetProperty<bool>(x => x.IsRetentionEnabled);
            }
        }

        public bool IsSystemObject
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                else
                    return GetProperty<bool>(x => x.IsSystemObject);
            }
        }

        public short MaxReaders
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<short>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MaxReaders", true);
                else
                    return GetProperty<short>(x => x.MaxReaders);
            }
        }

        public string ProcedureDatabase
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProcedureDatabase", true);
                else
                    return GetProperty<string>(x => x.ProcedureDatabase);
            }
        }

        public string ProcedureName
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProcedureName", true);
                else
                    return GetProperty<string>(x => x.ProcedureName);
            }
        }

        public string ProcedureSchema
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProcedureSchema", true);
                else
                    return GetProperty<string>(x => x.ProcedureSchema);
            }
        }

        public long RowCount
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<long>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RowCount", true);
                else
                    return GetProperty<long>(x => x.RowCount);
            }
        }

        public double RowCountAsDouble
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<double>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RowCountAsDouble", true);
                else
                    return GetProperty<double>(x => x.RowCountAsDouble);
            }
        }

        public string Schema
        { 
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
                else
                    return GetProperty<string>(x => x.Schema);
            }
        }

        public override string Name
        { 
            get
            {
                // Name is what ToString returns, so printing a snapshot object can trigger the
                // full InternalLoad pass.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return GetProperty<string>(x => x.Name);
            }
        }

        #endregion

        #region Object Queries
        #endregion

        #region Object Scripting

        /// <summary>
        /// Returns a STringCollection containing the script to create this object.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            // Both overloads hand off to GenerateScript; ToXml calls this parameterless one when
            // IncludeScript is set, so script output in XML always uses default generator options.
            return GenerateScript();
        }

        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            // Lets a caller choose generator options; ToXml does not use this overload.
            return GenerateScript(Options);
        }

        #endregion

        #region Object Deserialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // save the reader, to load some values from it later...
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad nothing is read here; the first getter call, ToString or ToXml
            // triggers the single InternalLoad pass.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region Object Serialization

        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // Reading IsSystemObject here can itself trigger InternalLoad. When this option is
            // set, a system queue writes nothing at all: no element, script, Urn, extended
            // properties or properties.
            if (options.IgnoreSystemObject && IsSystemObject)
                return;

            WriteStartElement(w, parentId);

            // Each attribute name here matches a key that InternalLoad reads back, so adding a
            // property means adding it here, in InternalLoad and in a getter, all under one name.
            XmlSerializationHelper.WriteAttributeString(w, "ActivationExecutionContext", GetValueSafe(() =>this.ActivationExecutionContext));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ExecutionContextPrincipal", GetValueSafe(() => ExecutionContextPrincipal));
            XmlSerializationHelper.WriteAttributeString(w, "FileGroup", GetValueSafe(() =>this.FileGroup));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsActivationEnabled", GetValueSafe(() => IsActivationEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnqueueEnabled", GetValueSafe(() => IsEnqueueEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsPoisonMessageHandlingEnabled", GetValueSafe(() => IsPoisonMessageHandlingEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsRetentionEnabled", GetValueSafe(() => IsRetentionEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "MaxReaders", GetValueSafe(() => MaxReaders));
            XmlSerializationHelper.WriteAttributeString(w, "ProcedureDatabase", GetValueSafe(() => ProcedureDatabase));
            XmlSerializationHelper.WriteAttributeString(w, "ProcedureName", GetValueSafe(() => ProcedureName));
            XmlSerializationHelper.WriteAttributeString(w, "ProcedureSchema", GetValueSafe(() => ProcedureSchema));
            XmlSerializationHelper.WriteAttributeString(w, "RowCount", GetValueSafe(() => RowCount));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", GetValueSafe(() =>Schema));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            // RowCountAsDouble is written separately from RowCount, so a snapshot carries both and
            // each getter returns its own stored value.
            XmlSerializationHelper.WriteAttributeString(w, "RowCountAsDouble", GetValueSafe(() => RowCountAsDouble));
            // State and UserData are inherited members, serialized and loaded under the same names
            // as the rest.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            // The 'AxScript' element is an addition to the Microsoft SMO XML serialization.
            // It represents the results of script generation operation on the current object.
            // It is only included in SMO XML when the relevant {Options.IncludeScript} property is set to true.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            // Child objects are written after the element closes and carry UniqId as their parent
            // id, the same UniqId that InternalLoad reads back first.
            Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        #endregion

        #region Object Internal Load

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // A null reader is the case of a live-wrapped queue; returning false sends every
            // getter to GetProperty on the SMO object.
            if (reader == null) return false;

            if (!m_loaded)
            {
                // The flag is set before the reads, so if anything below re-enters InternalLoad it
                // returns true at once instead of starting a second pass. Nothing in this class
                // clears the flag, so a later FromXml with a new reader does not reread values
                // already cached.
                m_loaded = true;

                // read in all the properties...

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                // Each call loads one attribute into this object's cache. The return value is
                // discarded because the getters fetch it again from the cache under the same key
                // and type.
                XmlSerializationHelper.GetPropertyCached<ActivationExecutionContext>(reader, this, options, "ActivationExecutionContext", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ExecutionContextPrincipal", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FileGroup", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsActivationEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnqueueEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsPoisonMessageHandlingEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsRetentionEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<short>(reader, this, options, "MaxReaders", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ProcedureDatabase", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ProcedureName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ProcedureSchema", true);
                XmlSerializationHelper.GetPropertyCached<long>(reader, this, options, "RowCount", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<double>(reader, this, options, "RowCountAsDouble", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Urn is loaded with no factory, while the two collections below are given
                // factories for empty instances tied to this queue.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }

            // Once a reader is present this returns true on every call, keeping all getters on the
            // snapshot cache for the object's lifetime.
            return true;
        }

        #endregion
    }
}
