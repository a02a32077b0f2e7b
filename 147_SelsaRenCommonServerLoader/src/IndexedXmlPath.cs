/*
 * Represents one SMO IndexedXmlPath and answers each of its properties either from a saved XML
 * snapshot or from the live SMO object. Every getter first calls InternalLoad with the lazy-load
 * template options. If FromXml supplied a reader, the value comes from XmlSerializationHelper
 * under the property's attribute key. Otherwise it comes from the wrapped SMO object through
 * GetProperty. InternalLoad does its reads only on its first call with a reader, pulling every
 * attribute plus the DataType, Urn and Properties child objects. ToXml writes the same values back
 * as attributes, then the child objects with UniqId as their parent id.
 */
using System.Xml;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public class IndexedXmlPath : SqlNamedObject<Microsoft.SqlServer.Management.Smo.IndexedXmlPath>
                                        , ISqlObject
    {
        /// <summary>
        /// Wraps a live SMO path. Parent is the owning object, and the snapshot reader stays unset,
        /// so getters take the live branch.
        /// </summary>
        internal IndexedXmlPath(Microsoft.SqlServer.Management.Smo.IndexedXmlPath OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent){ }

        public IndexedXmlPath(){}

        #region Properties

        /// <summary>
        /// The snapshot branch gets the DataType through a factory that creates DataType(null,
        /// this) with this path as parent. The live branch wraps the SMO data type in a new
        /// DataType on every read, so two reads return distinct objects.
        /// </summary>
        public DataType DataType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyObjectCached(m_reader, 
                                            this, SnapOptions.OptionsTemplateLazyLoad, "DataType", 
                                            () => new DataType(null, this));
                else
                    return new DataType(this.GetProperty(x => x.DataType), this);
            }
        }

        public int ID
        {
            get
            {
                // This is the shape every scalar getter below follows. The attribute key passed
                // here must match the one used in InternalLoad and ToXml, or a written snapshot
                // cannot be read back under that name.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
                    return this.GetProperty(x => x.ID);
            }
        }

        public bool IsNode
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsNode", true);
                else
                    return this.GetProperty(x => x.IsNode);
            }
        }

        public bool IsSingleton
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSingleton", true);
                else
                    return this.GetProperty(x => x.IsSingleton);
            }
        }

        /// <summary>
        /// The lowercase l in "IsXQueryMaxlengthInferred" is part of the key used in all three
        /// places. Changing it in only one of them splits the written and read attribute names.
        /// </summary>
        public bool IsXQueryMaxlengthInferred
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsXQueryMaxlengthInferred", true);
                else
                    return this.GetProperty(x => x.IsXQueryMaxlengthInferred);
            }
        }

        public bool IsXQueryTypeInferred
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsXQueryTypeInferred", true);
                else
                    return this.GetProperty(x => x.IsXQueryTypeInferred);
            }
        }

        public string Path
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Path", true);
                else
                    return this.GetProperty(x => x.Path);
            }
        }

        /// <summary>
        /// Both branches return the SMO IndexedXmlPathType enum, so snapshot and live values share
        /// one type. The text form is kept separately in PathTypeDesc.
        /// </summary>
        public IndexedXmlPathType PathType
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<IndexedXmlPathType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PathType", true);
                else
                    return this.GetProperty(x => x.PathType);
            }
        }

        public string PathTypeDesc
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PathTypeDesc", true);
                else
                    return this.GetProperty(x => x.PathTypeDesc);
            }
        }

        public string SqlTypeCollationName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlTypeCollationName", true);
                else
                    return this.GetProperty(x => x.SqlTypeCollationName);
            }
        }

        public int XmlComponentID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "XmlComponentID", true);
                else
                    return this.GetProperty(x => x.XmlComponentID);
            }
        }

        /// <summary>
        /// The snapshot branch reads the value as int, the same type the live SMO property returns.
        /// </summary>
        public int XQueryMaxLength
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "XQueryMaxLength", true);
                else
                    return this.GetProperty(x => x.XQueryMaxLength);
            }
        }

        public string XQueryTypeDescription
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "XQueryTypeDescription", true);
                else
                    return this.GetProperty(x => x.XQueryTypeDescription);
            }
        }

        /// <summary>
        /// Overrides the base Name so that names follow the same snapshot-or-live rule as every
        /// other property.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return this.GetProperty(x => x.Name);
            }
        }
        #endregion

        #region ISqlSnapable Members

        /// <summary>
        /// Only the reader and parentId are stored here. The actual reads happen on the first
        /// property access, or immediately when options.ForceLoad is set.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            this.m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad) 
                this.InternalLoad(this.m_reader, options);
        }
        #endregion

        /// <summary>
        /// Reads through Name, so calling ToString on a snapshot-backed object can trigger the
        /// first InternalLoad.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #region ISqlObject Members

        /// <summary>
        /// Each attribute is read through its own property inside GetValueSafe. On a
        /// snapshot-backed object this replays the loaded values, and on a live object each
        /// attribute is a separate SMO read through GetProperty.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "IsNode", this.GetValueSafe(() => IsNode));
            XmlSerializationHelper.WriteAttributeString(w, "IsSingleton", this.GetValueSafe(() => IsSingleton));
            XmlSerializationHelper.WriteAttributeString(w, "IsXQueryMaxlengthInferred", this.GetValueSafe(() => IsXQueryMaxlengthInferred));
            XmlSerializationHelper.WriteAttributeString(w, "IsXQueryTypeInferred", this.GetValueSafe(() => IsXQueryTypeInferred));
            XmlSerializationHelper.WriteAttributeString(w, "Path", this.GetValueSafe(() => Path));
            XmlSerializationHelper.WriteAttributeString(w, "PathType", this.GetValueSafe(() => PathType));
            XmlSerializationHelper.WriteAttributeString(w, "PathTypeDesc", this.GetValueSafe(() => PathTypeDesc));
            XmlSerializationHelper.WriteAttributeString(w, "SqlTypeCollationName", this.GetValueSafe(() => SqlTypeCollationName));
            XmlSerializationHelper.WriteAttributeString(w, "XmlComponentID", this.GetValueSafe(() => XmlComponentID));
            XmlSerializationHelper.WriteAttributeString(w, "XQueryMaxLength", this.GetValueSafe(() => XQueryMaxLength));
            XmlSerializationHelper.WriteAttributeString(w, "XQueryTypeDescription", this.GetValueSafe(() => XQueryTypeDescription));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe(() => State));
            // WriteEndElement shares the last attribute's line, so any new attribute must be
            // written before it.
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe(() => UserData)); WriteEndElement(w);
            // Child objects are written after the element closes and receive UniqId rather than
            // parentId, which links them back to this path.
            DataType?.ToXml(w, UniqId, options);
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // Without a reader, every getter uses the wrapped SMO object, so returning false is
            // the signal for that branch.
            if (reader == null) 
                return false;
            if (!m_loaded)
            {
                // Setting the flag first means any later call returns true at once and never reads
                // again.
                m_loaded = true;
                // Only UniqId is stored on the object here. The other results are discarded, and
                // each getter calls the same helper again with its key when read.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsNode", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSingleton", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsXQueryMaxlengthInferred", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsXQueryTypeInferred", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Path", true);
                XmlSerializationHelper.GetPropertyCached<IndexedXmlPathType>(reader, this, options, "PathType", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PathTypeDesc", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "SqlTypeCollationName", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "XmlComponentID", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "XQueryMaxLength", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "XQueryTypeDescription", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                // The DataType factory matches the getter's, DataType(null, this), so both paths
                // build the child with this path as its parent.
                XmlSerializationHelper.GetPropertyObjectCached<DataType>(reader, this, options, "DataType", () => new DataType(null, this));
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }

        #endregion
    }
}
