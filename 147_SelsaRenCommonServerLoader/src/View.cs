using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Represents a database view object that can be read either from server metadata or from an XML snapshot
    /// </summary>
    public class View : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.View>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live SMO view. Its getters query the server until FromXml attaches a snapshot
        /// reader.
        /// </summary>
        internal View(Microsoft.SqlServer.Management.Smo.View OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Parameterless constructor for snapshot loading. Until FromXml supplies a reader,
        /// property getters go to GetProperty with no wrapped server object.
        /// </summary>
        public View()
        {
        }

        /// <summary>
        /// Returns a value that indicates whether ANSI SQL language rules apply to NULL expressions. SQL Server returns a Boolean value.
        /// </summary>
        public bool AnsiNullsStatus
        {
            get
            {
                // Every getter follows the same rule: the snapshot wins whenever a reader is
                // attached, and otherwise the value is read from SMO.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsStatus", true);

                return GetProperty(x => x.AnsiNullsStatus);
            }
        }

        public ColumnCollection Columns
        {
            get
            {
                // In snapshot mode, the collection instance cached during the load is returned, so
                // repeated reads give back the same object. In server mode, each read builds a new
                // wrapper.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ColumnCollection>(
                        m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Columns", null);

                // A new wrapper is created on every access in server mode. Callers should hold on
                // to the result rather than re-read the property in a loop.
                return new ColumnCollection(GetProperty(x => x.Columns), this);
            }
        }

        /// <summary>
        /// Returns the date and time when the view was created. SQL Server returns the data type datetime.
        /// </summary>
        public System.DateTime CreateDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);

                return GetProperty(x => x.CreateDate);
            }
        }

        /// <summary>
        /// Returns the date and time when the view was last modified. SQL Server returns the data type datetime.
        /// </summary>
        public System.DateTime DateLastModified
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);

                return GetProperty(x => x.DateLastModified);
            }
        }

        /// <summary>
        /// Extended properties of the object.
        /// </summary>
        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(
                        m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);

                return new ExtendedPropertyCollection(GetProperty(x => x.ExtendedProperties), this);
            }
        }

        /// <summary>
        /// Returns the FullTextIndex object that is the full-text index for the view.
        /// </summary>
        public FullTextIndex FullTextIndex
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<FullTextIndex>(
                        m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FullTextIndex", null);

                // In server mode this always returns a wrapper, even when the underlying SMO index
                // is null.
                return new FullTextIndex(GetProperty(x => x.FullTextIndex), this);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view has at least one AFTER trigger. SQL Server returns a Boolean value.
        /// </summary>
        public bool HasAfterTrigger
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasAfterTrigger", true);

                return GetProperty(x => x.HasAfterTrigger);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether a column has been specified explicitly for the view. SQL Server returns a Boolean value.
        /// </summary>
        public bool HasColumnSpecification
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasColumnSpecification", true);

                return GetProperty(x => x.HasColumnSpecification);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view has at least one DELETE trigger. SQL Server returns a Boolean value.
        /// </summary>
        public bool HasDeleteTrigger
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasDeleteTrigger", true);

                return GetProperty(x => x.HasDeleteTrigger);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view has at least one index. SQL Server returns a Boolean value.
        /// </summary>
        public bool HasIndex
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasIndex", true);

                return GetProperty(x => x.HasIndex);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view has at least one INSERT trigger. SQL Server returns a Boolean value.
        /// </summary>
        public bool HasInsertTrigger
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasInsertTrigger", true);

                return GetProperty(x => x.HasInsertTrigger);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view has at least one INSTEAD OF trigger. SQL Server returns a Boolean value.
        /// </summary>
        public bool HasInsteadOfTrigger
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasInsteadOfTrigger", true);

                return GetProperty(x => x.HasInsteadOfTrigger);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view has at least one UPDATE trigger. SQL Server returns a Boolean value.
        /// </summary>
        public bool HasUpdateTrigger
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasUpdateTrigger", true);

                return GetProperty(x => x.HasUpdateTrigger);
            }
        }

        /// <summary>
        /// Returns the ID of the view on the server. SQL Server returns the data type int.
        /// </summary>
        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);

                return GetProperty(x => x.ID);
            }
        }

        public IndexCollection Indexes
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<IndexCollection>(
                        m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Indexes", null);

                return new IndexCollection(GetProperty(x => x.Indexes), this);
            }
        }

        /// <summary>
        /// Indicates whether the view was created with the ENCRYPTION option. SQL Server returns the data type Boolean.
        /// </summary>
        public bool IsEncrypted
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEncrypted", true);

                return GetProperty(x => x.IsEncrypted);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether a clustered index has been created for the view. SQL Server returns a Boolean value.
        /// </summary>
        public bool IsIndexable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsIndexable", true);

                return GetProperty(x => x.IsIndexable);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view is created with the SCHEMABINDING option. SQL Server returns a Boolean value.
        /// </summary>
        public bool IsSchemaBound
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaBound", true);

                return GetProperty(x => x.IsSchemaBound);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the Schema property value is the schema-level principal for the database object. 
        /// A schema-level principal is the first principal (schema) that Microsoft SQL Server searches to resolve a name. 
        /// For more information about principals and names resolution, see Building Names through Resolution in SQL Server Books Online.
        /// SQL Server returns a Boolean value.
        /// 
        /// NOTE: Not supported by SQL Server version 7.0 or earlier.
        /// </summary>
        public bool IsSchemaOwned
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned", true);

                return GetProperty(x => x.IsSchemaOwned);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view is marked as a system object. SQL Server returns a Boolean value.
        /// </summary>
        public bool IsSystemObject
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);

                return GetProperty(x => x.IsSystemObject);
            }
        }

        /// <summary>
        /// Owner of the object.
        /// </summary>
        public string Owner
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);

                return GetProperty(x => x.Owner);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether double quotation marks can be used.
        /// SQL Server returns a Boolean value.
        /// </summary>
        public bool QuotedIdentifierStatus
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifierStatus", true);

                return GetProperty(x => x.QuotedIdentifierStatus);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether SQL Server 2005 returns metadata information about the view
        /// to the client-side DB-Library, OLE DB, or ODBC APIs instead of the base table metadata. 
        /// 
        /// SQL Server returns a Boolean value.
        /// 
        /// When ReturnsViewMetadata is true, the metadata used to describe the fully updatable result set
        /// includes the view name for the fields FromSchemaName, FromTableName, FromObjectName, and BaseObjectName,
        /// as well as the field CatalogName.
        /// 
        /// NOTE: This property is not supported for versions of SQL Server earlier than version 9.0
        /// </summary>
        public bool ReturnsViewMetadata
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReturnsViewMetadata", true);

                return GetProperty(x => x.ReturnsViewMetadata);
            }
        }

        /// <summary>
        /// Returns the schema to which the object belongs.
        /// 
        /// NOTE: Not supported by SQL Server version 7.0 or earlier.
        /// </summary>
        public string Schema
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);

                return GetProperty(x => x.Schema);
            }
        }

        public StatisticCollection Statistics
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<StatisticCollection>(
                        m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Statistics", null);

                return new StatisticCollection(GetProperty(x => x.Statistics), this);
            }
        }

        /// <summary>
        /// Returns the text body of the view. SQL Server returns the data type nvarchar(max).
        /// </summary>
        public string TextBody
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextBody", true);

                return GetProperty(x => x.TextBody);
            }
        }

        /// <summary>
        /// Returns the text header of the view. SQL Server returns the data type nvarchar(400).
        /// </summary>
        public string TextHeader
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextHeader", true);

                return GetProperty(x => x.TextHeader);
            }
        }

        /// <summary>
        /// Returns a value that indicates whether the view is retrieved in text mode. SQL Server returns a Boolean value.
        /// </summary>
        public bool TextMode
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextMode", true);

                return GetProperty(x => x.TextMode);
            }
        }

        public TriggerCollection Triggers
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached<TriggerCollection>(
                        m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Triggers", null);

                return new TriggerCollection(GetProperty(x => x.Triggers), this);
            }
        }

        /// <summary>
        /// Returns the name of the object. SQL Server returns the data type nvarchar(256).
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
        /// Scripts with the default generator options.
        /// </summary>
        public StringCollection Script()
        {
            return GenerateScript();
        }

        /// <summary>
        /// The given options control what the generated creation script includes.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Only stores the reader and parent id. Reading is deferred to the first property access
        /// unless ForceLoad asks for it now. After this call the view is bound to the snapshot, and
        /// getters no longer consult the server object.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // ForceLoad pays the whole parsing cost up front instead of on the first getter call.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Uses Name, so in snapshot mode a call to ToString can trigger the lazy load.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Writes the view element with its scalar attributes, then the optional script, and then
        /// the child elements keyed by UniqId. InternalLoad reads these same names back, so an
        /// attribute renamed here must be renamed there as well.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // With IgnoreSystemObject set, a system view writes nothing at all, not even an empty
            // element. Reading IsSystemObject here can trigger a lazy load or a server query.
            if (options.IgnoreSystemObject && IsSystemObject)
                return;

            WriteStartElement(w, parentId);

            // Each value goes through GetValueSafe so that one failing property read does not
            // abort the whole element.
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsStatus", this.GetValueSafe(() => AnsiNullsStatus));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "HasAfterTrigger", this.GetValueSafe(() => HasAfterTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasColumnSpecification", this.GetValueSafe(() => HasColumnSpecification));
            XmlSerializationHelper.WriteAttributeString(w, "HasDeleteTrigger", this.GetValueSafe(() => HasDeleteTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasIndex", this.GetValueSafe(() => HasIndex));
            XmlSerializationHelper.WriteAttributeString(w, "HasInsertTrigger", this.GetValueSafe(() => HasInsertTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasInsteadOfTrigger", this.GetValueSafe(() => HasInsteadOfTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "HasUpdateTrigger", this.GetValueSafe(() => HasUpdateTrigger));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsEncrypted", this.GetValueSafe(() => IsEncrypted));
            XmlSerializationHelper.WriteAttributeString(w, "IsIndexable", this.GetValueSafe(() => IsIndexable));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaBound", this.GetValueSafe(() => IsSchemaBound));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", this.GetValueSafe(() => IsSchemaOwned));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => Owner));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifierStatus", this.GetValueSafe(() => QuotedIdentifierStatus));
            XmlSerializationHelper.WriteAttributeString(w, "ReturnsViewMetadata", this.GetValueSafe(() => ReturnsViewMetadata));
            XmlSerializationHelper.WriteAttributeString(w, "TextBody", this.GetValueSafe(() => TextBody));
            XmlSerializationHelper.WriteAttributeString(w, "TextHeader", this.GetValueSafe(() => TextHeader));
            XmlSerializationHelper.WriteAttributeString(w, "TextMode", this.GetValueSafe(() => TextMode));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe(() => Schema));
            // State and UserData are written and read back in InternalLoad, but this class exposes
            // no getter for them of its own.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));

            WriteEndElement(w);

            // The script is generated only when the options ask for it, because that needs a live
            // server object or cached script text.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            // The null-conditional calls skip children that are absent. In snapshot mode,
            // InternalLoad's factories supply empty collections for everything except Urn, so only
            // Urn can be null there.
            Urn?.ToXml(w, UniqId, options);
            Indexes?.ToXml(w, UniqId, options);
            Triggers?.ToXml(w, UniqId, options);
            Statistics?.ToXml(w, UniqId, options);
            FullTextIndex?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            Columns?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Loads the snapshot element once and returns whether the snapshot, rather than the
        /// server, is the source. With no reader, every getter falls through to the wrapped SMO
        /// object. With a reader, the first call caches all scalar attributes and child
        /// collections, so later getters read from the cache and not from the XML.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // The flag is set before any reading starts. A getter that runs while the load is
                // still going sees it as loaded and does not start a second load.
                m_loaded = true;

                // UniqId is read first and assigned directly, because children in the snapshot are
                // keyed by this id. It is read with the flag set to false, while every other
                // scalar uses true.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsStatus", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasAfterTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasColumnSpecification", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasDeleteTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasIndex", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasInsertTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasInsteadOfTrigger", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasUpdateTrigger", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEncrypted", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsIndexable", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaBound", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifierStatus", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ReturnsViewMetadata", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextBody", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextHeader", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TextMode", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Child objects are resolved after the scalars. Each factory builds an empty
                // collection that wraps a null SMO collection and is parented to this view, so a
                // snapshot without that child element still gives a usable object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<IndexCollection>(reader, this, options, "Indexes",
                    () => new IndexCollection((Microsoft.SqlServer.Management.Smo.IndexCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<TriggerCollection>(reader, this, options, "Triggers",
                    () => new TriggerCollection((Microsoft.SqlServer.Management.Smo.TriggerCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<StatisticCollection>(reader, this, options, "Statistics",
                    () => new StatisticCollection((Microsoft.SqlServer.Management.Smo.StatisticCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<FullTextIndex>(reader, this, options, "FullTextIndex",
                    () => new FullTextIndex((Microsoft.SqlServer.Management.Smo.FullTextIndex)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties",
                    () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ColumnCollection>(reader, this, options, "Columns",
                    () => new ColumnCollection((Microsoft.SqlServer.Management.Smo.ColumnCollection)null, this));
                // The argument order differs from the other collections: the parent comes first
                // and the SMO collection second.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",
                    () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }

            // Returns true even when the load already ran, so every getter keeps reading from the
            // snapshot for as long as a reader is attached.
            return true;
        }
    }
}
