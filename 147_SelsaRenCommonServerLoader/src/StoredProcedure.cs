/*
 * Wraps one SQL Server stored procedure so its properties can be read from either of two sources:
 * a live SMO object, or a snapshot reader attached through FromXml. Every property getter first
 * calls InternalLoad with the lazy-load options; when a reader is present, the first such call
 * caches all snapshot values at once and the getter reads from that cache, otherwise it asks the
 * wrapped SMO object. ToXml writes the same properties back out as attributes, then writes script
 * lines, the URN and the child collections, each keyed by UniqId. The shared state is m_reader,
 * m_parentId and the m_loaded flag, which together decide which source answers a read.
 */
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.ServerLoader
{
/// <summary>
/// Each public property here follows the same two-branch shape, so adding a property means adding a
/// getter, an attribute line in ToXml and a matching load line in InternalLoad; leaving out the
/// InternalLoad line means the value is not fetched in the eager pass.
/// </summary>
public class StoredProcedure : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.StoredProcedure>, ISqlObject, ISqlScriptableObject
{
    /// <summary>
    /// Binds the wrapper to an existing SMO stored procedure and its parent; the live branch of
    /// every getter reads through this object while m_reader stays null.
    /// </summary>
    internal StoredProcedure(Microsoft.SqlServer.Management.Smo.StoredProcedure OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
    { }

    /// <summary>
    /// No SMO object is supplied here; FromXml is the shown way to give such an instance a data
    /// source.
    /// </summary>
    public StoredProcedure()
    {

    }

    public bool AnsiNullsStatus
    {
        get
        {
            // Two paths. If m_reader is null, InternalLoad returns false and the value comes from
            // the SMO object through GetProperty. If a reader is set, the first getter call runs
            // the full snapshot load, and this and later calls take the cached branch. For
            // example, after FromXml(reader, options with ForceLoad false, 5), reading
            // AnsiNullsStatus triggers the one-time load, then returns the cached snapshot value.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsStatus", true);
            }
            // Reached only when no reader is attached, so a snapshot-backed instance never touches
            // the SMO object here.
            return GetProperty(x => x.AnsiNullsStatus);
        }
    }

    public string AssemblyName
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AssemblyName", true);
            }
            return GetProperty(x => x.AssemblyName);
        }
    }

    public string ClassName
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClassName", true);
            }
            return GetProperty(x => x.ClassName);
        }
    }

    public System.DateTime CreateDate
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
            }
            return GetProperty(x => x.CreateDate);
        }
    }

    public System.DateTime DateLastModified
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
            }
            return GetProperty(x => x.DateLastModified);
        }
    }

    public string ExecutionContextPrincipal
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExecutionContextPrincipal", true);
            }
            return GetProperty(x => x.ExecutionContextPrincipal);
        }
    }

    public ExtendedPropertyCollection ExtendedProperties
    {
        get
        {
            // The collection is a child object, not a scalar, so the snapshot branch uses the
            // object-valued cache call instead of the typed one.
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
            }
            // The live branch builds a new wrapper around the SMO collection on each read, so two
            // reads return different collection objects over the same SMO data.
            return new ExtendedPropertyCollection(this.GetProperty(x => x.ExtendedProperties), this);
        }
    }

    public bool ForReplication
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ForReplication", true);
            }
            return GetProperty(x => x.ForReplication);
        }
    }

    /// <summary>
    /// ID is the procedure's own identifier as reported by the source; ToXml uses UniqId, not ID,
    /// as the parent id for child elements.
    /// </summary>
    public int ID
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
            }
            return GetProperty(x => x.ID);
        }
    }

    public Microsoft.SqlServer.Management.Smo.ImplementationType ImplementationType
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.ImplementationType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ImplementationType", true);
            }
            return GetProperty(x => x.ImplementationType);
        }
    }

    public bool IsEncrypted
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEncrypted", true);
            }
            return GetProperty(x => x.IsEncrypted);
        }
    }

    public bool IsNativelyCompiled
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsNativelyCompiled", true);
            }
            return GetProperty(x => x.IsNativelyCompiled);
        }
    }

    public bool IsSchemaBound
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaBound", true);
            }
            return GetProperty(x => x.IsSchemaBound);
        }
    }

    public bool IsSchemaOwned
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSchemaOwned", true);
            }
            return GetProperty(x => x.IsSchemaOwned);
        }
    }

    /// <summary>
    /// ToXml reads this first, so with IgnoreSystemObject set, a true value here suppresses all
    /// output for the procedure.
    /// </summary>
    public bool IsSystemObject
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
            }
            return GetProperty(x => x.IsSystemObject);
        }
    }

    public string MethodName
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MethodName", true);
            }
            return GetProperty(x => x.MethodName);
        }
    }

    public string Owner
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
            }
            return GetProperty(x => x.Owner);
        }
    }

    /// <summary>
    /// As with ExtendedProperties, the live branch wraps the SMO parameter list in a new collection
    /// on each read, with this procedure as its parent.
    /// </summary>
    public StoredProcedureParameterCollection Parameters
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyObjectCached<StoredProcedureParameterCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Parameters", null);
            }
            return new StoredProcedureParameterCollection(this.GetProperty(x => x.Parameters), this);
        }
    }

    public bool QuotedIdentifierStatus
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifierStatus", true);
            }
            return GetProperty(x => x.QuotedIdentifierStatus);
        }
    }

    public bool Recompile
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Recompile", true);
            }
            return GetProperty(x => x.Recompile);
        }
    }

    public string Schema
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Schema", true);
            }
            return GetProperty(x => x.Schema);
        }
    }

    public bool Startup
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Startup", true);
            }
            return GetProperty(x => x.Startup);
        }
    }

    /// <summary>
    /// The procedure body text; on the live path it comes straight from SMO, on the snapshot path
    /// from the cached attribute of the same name.
    /// </summary>
    public string TextBody
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextBody", true);
            }
            return GetProperty(x => x.TextBody);
        }
    }

    public string TextHeader
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextHeader", true);
            }
            return GetProperty(x => x.TextHeader);
        }
    }

    public bool TextMode
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextMode", true);
            }
            return GetProperty(x => x.TextMode);
        }
    }

    /// <summary>
    /// Overrides the base name so it follows the same reader-or-SMO choice; ToString depends on it,
    /// so printing a snapshot-backed instance can trigger the one-time load.
    /// </summary>
    public override string Name
    {
        get
        {
            if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
            {
                return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
            }
            return GetProperty(x => x.Name);
        }
    }

            /// <summary>
            /// Generates the script with the base's default options; ToXml uses this overload when
            /// IncludeScript is set.
            /// </summary>
            public StringCollection Script() {
            return GenerateScript();
        }
        /// <summary>
        /// Lets the caller choose script options; the result is passed through from GenerateScript
        /// unchanged.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options) {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Attaches a snapshot reader and parent id without reading anything by default; values are
        /// then pulled lazily on the first property access.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // With ForceLoad, the load runs now with the caller's options rather than the lazy
            // template. Because m_loaded is then set, later getter calls skip the load even though
            // they pass the lazy-load options.
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Returns Name, so the result comes from whichever source Name uses.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Writes the procedure as one element carrying scalar attributes, followed by its script,
        /// URN and child collections, each handed UniqId as its parent id.
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // A filtered system procedure writes nothing: no element, no script and no children.
            if (options.IgnoreSystemObject && IsSystemObject)
            {
                return;
            }
            this.WriteStartElement(w, parentId);

            // Each value is read through its public getter, so on a snapshot-backed instance the
            // first of these calls performs the full load before any attribute is written.
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsStatus", GetValueSafe(() => AnsiNullsStatus));
            XmlSerializationHelper.WriteAttributeString(w, "AssemblyName", GetValueSafe(() => AssemblyName));
            XmlSerializationHelper.WriteAttributeString(w, "ClassName", GetValueSafe(() => ClassName));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ExecutionContextPrincipal", GetValueSafe(() => ExecutionContextPrincipal));
            XmlSerializationHelper.WriteAttributeString(w, "ForReplication", GetValueSafe(() => ForReplication));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "ImplementationType", GetValueSafe(() => ImplementationType));
            XmlSerializationHelper.WriteAttributeString(w, "IsEncrypted", GetValueSafe(() => IsEncrypted));
            XmlSerializationHelper.WriteAttributeString(w, "IsNativelyCompiled", GetValueSafe(() => IsNativelyCompiled));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaBound", GetValueSafe(() => IsSchemaBound));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", GetValueSafe(() => IsSchemaOwned));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "MethodName", GetValueSafe(() => MethodName));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => Owner));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifierStatus", GetValueSafe(() => QuotedIdentifierStatus));
            XmlSerializationHelper.WriteAttributeString(w, "Recompile", GetValueSafe(() => Recompile));
            XmlSerializationHelper.WriteAttributeString(w, "Startup", GetValueSafe(() => Startup));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", GetValueSafe(() => Schema));
            XmlSerializationHelper.WriteAttributeString(w, "TextBody", GetValueSafe(() => TextBody));
            XmlSerializationHelper.WriteAttributeString(w, "TextHeader", GetValueSafe(() => TextHeader));
            XmlSerializationHelper.WriteAttributeString(w, "TextMode", GetValueSafe(() => TextMode));
            // State and UserData have no getters in this class; they come from the base and are
            // written alongside the others so InternalLoad can read them back.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            this.WriteEndElement(w);

            // The script is written only when IncludeScript is set, and it is regenerated here on
            // every call rather than taken from the snapshot.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }
            // These children are written after WriteEndElement, with UniqId as their parent id;
            // the null-conditional calls skip any of them that come back null.
            Urn?.ToXml(w, UniqId, options);
            ExtendedProperties?.ToXml(w, UniqId, options);
            // Parameters can be left out through IgnoreObjectType, yet InternalLoad still reads
            // them from a snapshot, so this filter affects only output.
            if (!options.IgnoreObjectType[SnapObjectType.STOREDPROCEDUREPARAMETER])
            {
                Parameters?.ToXml(w, UniqId, options);
            }
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns true whenever a reader is given, which makes every getter take its cached
        /// branch. It reads the snapshot values only once per instance, however many times it is
        /// called.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader the caller falls back to the SMO object; m_loaded stays false, so a
            // reader attached later will still be loaded.
            if (reader == null)
            {
                return false;
            }
            if (!m_loaded)
            {
                // The flag is set before the reads, so any nested call to InternalLoad made while
                // they run returns true at once instead of starting the load again.
                m_loaded = true;

                // UniqId is read first and stored on the instance; ToXml uses it as the parent id
                // for every child it writes.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // The typed reads below fill the cache and ignore the return values; each name
                // must match the attribute name used in ToXml and in the getter, or that getter
                // reads a value that was never cached here.
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsStatus", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AssemblyName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ClassName", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ExecutionContextPrincipal", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "ForReplication", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<Microsoft.SqlServer.Management.Smo.ImplementationType>(reader, this, options, "ImplementationType", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEncrypted", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsNativelyCompiled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaBound", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MethodName", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifierStatus", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Recompile", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Startup", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextBody", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextHeader", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TextMode", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Object-valued entries come last. For the three collections, a factory creates an
                // empty collection owned by this procedure; no factory is passed for Urn.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<StoredProcedureParameterCollection>(reader, this, options, "Parameters", () => new StoredProcedureParameterCollection(null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null) );
            }
            // This is reached on both the first load and every later call, so a non-null reader
            // always means the cached path.
            return true;
        }
}
}
