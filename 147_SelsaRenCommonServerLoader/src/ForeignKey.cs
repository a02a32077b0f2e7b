/*
 * Wraps an SMO foreign key so its metadata can be snapshotted to XML and read back, with every
 * public property served from one of two sources. Once FromXml attaches a SnapReader, each getter
 * first calls InternalLoad. On first use that reads all scalar attributes plus the Urn, Columns,
 * ExtendedProperties and Properties children through XmlSerializationHelper. The getter then
 * returns the value for its own key. With no reader, values come from GetProperty, which is given
 * a selector over the SMO ForeignKey. ToXml reads every value back through those same getters, so
 * it serializes either a live key or a loaded snapshot: one element of attributes, then the
 * optional script and the child objects, each tied back by this object's UniqId.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ForeignKey : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.ForeignKey>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Used to wrap a live SMO key; the SMO object and parent wrapper are both handed to the
        /// base class.
        /// </summary>
        internal ForeignKey(Microsoft.SqlServer.Management.Smo.ForeignKey OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
        {
        }

        public ForeignKey()
        {
        }

        public ForeignKeyColumnCollection Columns
        {
            get
            {
                // Every getter follows this pattern. A load triggered here uses the shared
                // lazy-load template options, not the ones given to FromXml. The key string must
                // match the one used in InternalLoad and ToXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // InternalLoad has already requested this key with a factory that builds a
                    // collection wrapper; this call passes no factory.
                    return XmlSerializationHelper.GetPropertyObjectCached<ForeignKeyColumnCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Columns", null);
                }
                // In live mode a new collection wrapper is built on every access, around whatever
                // GetProperty returns for the SMO Columns.
                return new ForeignKeyColumnCollection(GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.Columns), this);
            }
        }


        public DateTime CreateDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                }
                return GetProperty(x => x.CreateDate);
            }
        }


        public DateTime DateLastModified
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                }
                return GetProperty(x => x.DateLastModified);
            }
        }


        public ForeignKeyAction DeleteAction
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<ForeignKeyAction>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DeleteAction", true);
                }
                // The SMO value is explicitly cast to the ForeignKeyAction type this property
                // returns; UpdateAction does the same.
                return (ForeignKeyAction)GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.DeleteAction);
            }
        }


        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                // Like Columns, live access builds a fresh wrapper around the SMO
                // extended-property collection each time.
                return new ExtendedPropertyCollection(GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.ExtendedProperties), this);
            }
        }


        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.ID);
            }
        }


        public bool IsChecked
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsChecked", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.IsChecked);
            }
        }


        public bool IsEnabled
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.IsEnabled);
            }
        }


        public bool IsFileTableDefined
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsFileTableDefined", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.IsFileTableDefined);
            }
        }


        public bool IsMemoryOptimized
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsMemoryOptimized", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.IsMemoryOptimized);
            }
        }


        public bool IsSystemNamed
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemNamed", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.IsSystemNamed);
            }
        }


        public bool NotForReplication
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NotForReplication", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.NotForReplication);
            }
        }


        public string ReferencedKey
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReferencedKey", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.ReferencedKey);
            }
        }


        public string ReferencedTable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReferencedTable", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.ReferencedTable);
            }
        }


        public string ReferencedTableSchema
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ReferencedTableSchema", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.ReferencedTableSchema);
            }
        }


        public string ScriptReferencedTable
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ScriptReferencedTable", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.ScriptReferencedTable);
            }
        }


        public string ScriptReferencedTableSchema
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ScriptReferencedTableSchema", true);
                }
                return GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.ScriptReferencedTableSchema);
            }
        }


        public ForeignKeyAction UpdateAction
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<ForeignKeyAction>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UpdateAction", true);
                }
                return (ForeignKeyAction)GetProperty((Microsoft.SqlServer.Management.Smo.ForeignKey x) => x.UpdateAction);
            }
        }


        /// <summary>
        /// Overrides the base Name so it follows the same reader-or-SMO choice as the other
        /// properties; ToString returns this value.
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
        /// Both overloads delegate to the inherited GenerateScript; ToXml uses the parameterless
        /// one when options.IncludeScript is set.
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
        /// Stores the reader and parent id. With ForceLoad, everything is read now using the given
        /// options; otherwise the first getter triggers the read.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// The attribute names here, the keys the getters read and the key list in InternalLoad
        /// must stay in step. A value written under a name that InternalLoad and the getters never
        /// read will not come back from a snapshot.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // WriteStartElement assigns this object's UniqId, which every child write below
            // receives as its parent id.
            WriteStartElement(w, parentId);
            // Each value goes through GetValueSafe, so a getter that throws writes its type's
            // encoded default (false for bool, 0 for ID, null for strings) instead of aborting the
            // element.
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "DeleteAction", GetValueSafe(() => DeleteAction));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsChecked", GetValueSafe(() => IsChecked));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", GetValueSafe(() => IsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsFileTableDefined", GetValueSafe(() => IsFileTableDefined));
            XmlSerializationHelper.WriteAttributeString(w, "IsMemoryOptimized", GetValueSafe(() => IsMemoryOptimized));
            XmlSerializationHelper.WriteAttributeString(w, "NotForReplication", GetValueSafe(() => NotForReplication));
            XmlSerializationHelper.WriteAttributeString(w, "ReferencedKey", GetValueSafe(() => ReferencedKey));
            XmlSerializationHelper.WriteAttributeString(w, "ReferencedTable", GetValueSafe(() => ReferencedTable));
            XmlSerializationHelper.WriteAttributeString(w, "ReferencedTableSchema", GetValueSafe(() => ReferencedTableSchema));
            XmlSerializationHelper.WriteAttributeString(w, "UpdateAction", GetValueSafe(() => UpdateAction));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemNamed", GetValueSafe(() => IsSystemNamed));
            XmlSerializationHelper.WriteAttributeString(w, "ScriptReferencedTable", GetValueSafe(() => ScriptReferencedTable));
            XmlSerializationHelper.WriteAttributeString(w, "ScriptReferencedTableSchema", GetValueSafe(() => ScriptReferencedTableSchema));
            // State and UserData come from the base class; InternalLoad reads them back as
            // SQLState and object.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // WriteEndElement is called before any child, so the script, Urn, columns and
            // properties follow this element and are linked to it only through UniqId.
            WriteEndElement(w);
            if (options.IncludeScript)
            {
                // Script lines are stored under the name AxScript, keyed to this object's UniqId.
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }
            if (this.Urn != null)
            {
                this.Urn.ToXml(w, UniqId, options);
            }
            // Columns are left out when the options ignore the FOREIGNKEYCOLUMN object type;
            // extended and general properties are written whenever they are non-null.
            if (!options.IgnoreObjectType[SnapObjectType.FOREIGNKEYCOLUMN])
            {
                Columns?.ToXml(w, UniqId, options);
            }
            ExtendedProperties?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false only when no reader is attached, which tells the getter to use the SMO
        /// object instead.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }
            if (m_loaded == false)
            {
                // Setting the flag first means later getters get true straight away, with every
                // key below already requested once.
                m_loaded = true;
                // UniqId is the only value assigned here; the remaining calls are made for their
                // cache entries and their results are discarded.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<ForeignKeyAction>(reader, this, options, "DeleteAction", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsChecked", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsFileTableDefined", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsMemoryOptimized", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NotForReplication", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ReferencedKey", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ReferencedTable", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ReferencedTableSchema", true);
                XmlSerializationHelper.GetPropertyCached<ForeignKeyAction>(reader, this, options, "UpdateAction", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemNamed", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ScriptReferencedTable", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ScriptReferencedTableSchema", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                // Child objects go through GetPropertyObjectCached. Urn gets no factory, while the
                // three collections get one that builds a wrapper with a null SMO collection and
                // this key as parent.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ForeignKeyColumnCollection>(reader, this, options, "Columns", () => new ForeignKeyColumnCollection((Microsoft.SqlServer.Management.Smo.ForeignKeyColumnCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }
            return true;
        }
    }
}
