/*
 * Wraps one SQL Server default object from SMO, and the same type serves two sources: a live SMO
 * object given to the internal constructor, or a snapshot read through a SnapReader that FromXml
 * stores. Each property getter first calls InternalLoad. When a reader is present, that call loads
 * all snapshot values once and the getter then fetches its entry by name. Otherwise the getter
 * falls back to GetProperty on the wrapped SMO object. ToXml writes the attribute names
 * InternalLoad reads back, then the optional script and the Urn, extended properties and property
 * collection as children keyed by UniqId.
 */
using SelsaRen.Common.Shared;
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public class Default : SqlScriptableObject<global::Microsoft.SqlServer.Management.Smo.Default>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live SMO default together with its parent object; getters read from it through
        /// GetProperty whenever InternalLoad finds no reader.
        /// </summary>
        internal Default(Microsoft.SqlServer.Management.Smo.Default OriginalObject, SqlObjectBase Parent)
          : base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance with no wrapped SMO object, to be filled from a snapshot through
        /// FromXml.
        /// </summary>
        public Default()
        {
        }

        public DateTime CreateDate
        {
            get
            {
                // InternalLoad returns true only when a reader is set, and it loads the whole
                // snapshot on the first such call; the fixed lazy-load options are used here
                // rather than the options passed to FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                }
                else
                {
                    // Live path: reads the value from the wrapped SMO default.
                    return GetProperty(x => x.CreateDate);
                }
            }
        }

        public ExtendedPropertyCollection ExtendedProperties
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // A null factory is passed here; the factory that builds an empty collection
                    // is given only in InternalLoad, which the condition above has already run.
                    return XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExtendedProperties", null);
                }
                else
                {
                    // The live path builds a new wrapper around the SMO collection on every
                    // access, so two reads return two distinct wrapper objects.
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

        public string TextBody
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextBody", true);
                }
                else
                {
                    return GetProperty(x => x.TextBody);
                }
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
                else
                {
                    return GetProperty(x => x.TextHeader);
                }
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
                else
                {
                    return GetProperty(x => x.TextMode);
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
        /// Script output comes from the base GenerateScript with its default options; ToXml calls
        /// this overload when IncludeScript is set.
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
        /// Only stores the reader and parent id; without ForceLoad the snapshot is read later, on
        /// the first property access, so the reader must still be readable then.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;

            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        /// <summary>
        /// Goes through the Name getter, so on a snapshot instance the first ToString triggers the
        /// one-time load.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }

        /// <summary>
        /// Values are read through the getters, so a snapshot instance loads itself here and a live
        /// one queries its SMO object.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            // Attribute names here must match the names InternalLoad reads, or a written snapshot
            // will not load back; renaming TextBody here alone, for example, leaves that value out
            // of the load.
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "TextBody", this.GetValueSafe(() => TextBody));
            XmlSerializationHelper.WriteAttributeString(w, "TextHeader", this.GetValueSafe(() => TextHeader));
            XmlSerializationHelper.WriteAttributeString(w, "TextMode", this.GetValueSafe(() => TextMode));
            XmlSerializationHelper.WriteAttributeString(w, "Schema", this.GetValueSafe(() => Schema));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData));

            WriteEndElement(w);

            // Script lines are written under AxScript with UniqId as their parent id, and only
            // when the caller's options ask for them.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", UniqId);

            // Children are written after the element is closed, with this object's UniqId as their
            // parent id, while the element itself used the parentId passed in.
            if (Urn != null)
                Urn.ToXml(w, UniqId, options);
            // On a live instance each ExtendedProperties access builds its own wrapper, so the
            // check and the write use two separate instances.
            if (ExtendedProperties != null)
                ExtendedProperties.ToXml(w, UniqId, options);
            if (Properties != null)
                Properties.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Loads every snapshot value in one pass and reports whether a reader is available; each
        /// getter uses the result to choose between the snapshot and the live SMO object.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // No reader means a live instance, and returning false sends the caller to
            // GetProperty.
            if (reader == null)
            {
                return false;
            }

            if (!m_loaded)
            {
                // The flag is set before the reads, so every later call skips them and returns
                // true at once.
                m_loaded = true;

                // UniqId is the only value assigned directly and the only one read with false as
                // the last argument; ToXml uses it as the parent id for the children it writes.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                // Results are discarded, so these nine scalar reads, CreateDate through UserData,
                // serve only to fill what the getters later fetch with GetPropertyCached under the
                // same names and object.
                XmlSerializationHelper.GetPropertyCached<DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextBody", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextHeader", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TextMode", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Schema", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // The Urn gets no factory, while the two collections get factories that build
                // empty ones over a null SMO collection.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<ExtendedPropertyCollection>(reader, this, options, "ExtendedProperties", () => new ExtendedPropertyCollection((Microsoft.SqlServer.Management.Smo.ExtendedPropertyCollection)null, this));
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

            }

            // Returns true whenever a reader exists, whether this call did the loading or an
            // earlier one did.
            return true;
        }
    }
}
