/*
 * Wraps one SQL Server extended stored procedure from SMO, read either from a live SMO object
 * given to the internal constructor or from a snapshot whose SnapReader FromXml stores. Each
 * getter calls InternalLoad. With a reader, the first call loads UniqId, eleven scalar values and
 * three child objects, and the getter then fetches its entry by name. Without a reader, the getter
 * asks the wrapped SMO object through GetProperty. ToXml writes the attributes under the names
 * InternalLoad reads and appends the Urn, extended properties and property collection as children
 * of UniqId. It skips system objects entirely when the options ask for that, and it writes no
 * script for this type.
 */
using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class ExtendedStoredProcedure : SqlNamedObject<Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure>, ISqlObject
    {
        /// <summary>
        /// Wraps a live SMO extended stored procedure with its parent; getters use it through
        /// GetProperty whenever InternalLoad finds no reader.
        /// </summary>
        internal ExtendedStoredProcedure(Microsoft.SqlServer.Management.Smo.ExtendedStoredProcedure OriginalObject, SqlObjectBase Parent)
          : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance without a wrapped SMO object, to be filled from a snapshot by
        /// FromXml.
        /// </summary>
        public ExtendedStoredProcedure()
        {
        }

        public DateTime CreateDate
        {
            get
            {
                // The fixed lazy-load options, not those given to FromXml, are used for both the
                // load and the lookup; the first getter called on a snapshot instance triggers
                // loading every value.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                }
                else
                {
                    // Live path: reads the value from the wrapped SMO object.
                    return GetProperty(x => x.CreateDate);
                }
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
                else
                {
                    return GetProperty(x => x.DateLastModified);
                }
            }
        }

        public string DllLocation
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DllLocation", true);
                }
                else
                {
                    return GetProperty(x => x.DllLocation);
                }
            }
        }

        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The null factory here pairs with InternalLoad, already run by the condition,
                    // which is where the empty-collection factory for this entry is supplied.
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                else
                {
                    // A fresh wrapper is built on each access, so callers that hold or compare it
                    // get a new object every time.
                    return new ExtendedPropertyCollection(GetProperty(x => x.ExtendedProperties), this);
                }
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
                else
                {
                    return GetProperty(x => x.ID);
                }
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
                else
                {
                    return GetProperty(x => x.IsSchemaOwned);
                }
            }
        }

        public bool IsSystemObject
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // ToXml reads this before writing anything when system objects are to be
                    // skipped, so on a snapshot instance that check alone triggers the full load.
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                }
                else
                {
                    return GetProperty(x => x.IsSystemObject);
                }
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
                else
                {
                    return GetProperty(x => x.Owner);
                }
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
                else
                {
                    return GetProperty(x => x.Schema);
                }
            }
        }

        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                else
                {
                    return GetProperty(x => x.Name);
                }
            }
        }

        /// <summary>
        /// Records only the reader and parent id; with ForceLoad false the snapshot is read on the
        /// first property access, which needs the reader still readable then.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            // ForceLoad reads everything now with the caller's options, whereas a later lazy load
            // uses the fixed lazy-load template instead.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Goes through the Name getter, so on a snapshot instance the first ToString loads all
        /// values.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Because of &&, IsSystemObject is read only when the option is set; when both hold,
            // nothing at all is written, neither the element nor its Urn, extended properties or
            // property collection.
            if (options.IgnoreSystemObject && IsSystemObject)
                return;

            // The element gets the caller's parentId, while the children written below get this
            // object's UniqId.
            WriteStartElement(w, parentId);

            // Each value goes through its getter inside GetValueSafe, and each name must match the
            // one InternalLoad reads for a written snapshot to load back; writing DllLocation
            // under another name, for example, would leave it out of the load.
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "DllLocation", this.GetValueSafe(() => DllLocation));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsSchemaOwned", this.GetValueSafe(() => IsSchemaOwned));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", this.GetValueSafe(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", this.GetValueSafe(() => Owner));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe(() => Schema));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
            // State and UserData come from the base object and are written and loaded here like
            // the rest.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));

            WriteEndElement(w);

            // Children are written after the element is closed, each taking UniqId as its parent
            // id.
            if (Urn != null)
                Urn.ToXml(w, UniqId, options);
            // On a live instance this check and the write each build a separate
            // ExtendedPropertyCollection wrapper.
            if (ExtendedProperties != null)
                ExtendedProperties.ToXml(w, UniqId, options);
            if (Properties != null)
                Properties.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Reports whether a reader is present and, on its first call with one, loads the whole
        /// snapshot for this object; the getters branch on the result.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Without a reader the object is live, and false sends the getter to GetProperty.
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // Setting the flag first means every later call skips the reads and returns true
                // at once.
                m_loaded = true;

                // UniqId alone is assigned here and read with false as the last argument; ToXml
                // uses it as the parent id for the three child objects.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Results are discarded, so these eleven reads matter only for what they leave for
                // the getters' GetPropertyCached calls made with the same names and object.
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DllLocation", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSchemaOwned", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Urn gets no factory, while the two collections get factories that build empty
                // wrappers over a null SMO collection.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

            }

            // True means a reader exists, whether this call loaded the values or an earlier one
            // did.
            return true;
        }      
    }
}
