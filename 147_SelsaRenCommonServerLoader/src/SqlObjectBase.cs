/*
 * Root of the wrapper hierarchy; every wrapped SQL object has one of two sources. When a
 * subclass's InternalLoad returns true because a reader was stored by FromXml, State, Urn,
 * UserData and Properties come from that snapshot through XmlSerializationHelper. Otherwise they
 * are read from the live OriginalObject, and only when it is an SMO type. WriteStartElement and
 * WriteEndElement bracket each object's XML element and assign its UniqId. GetValueSafe turns a
 * property read into an encoded attribute string without letting exceptions escape.
 */
using System;
using System.Xml;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    public abstract class SqlObjectBase: IXmlSerializable
    {
        #region Consructor
        internal SqlObjectBase(SqlObjectBase Parent, Object OriginalObject)
        {
            this.Parent = Parent;
            this.OriginalObject = OriginalObject;
        }

        public SqlObjectBase() { }
        #endregion
        #region Properties
        /// <summary>
        /// Untyped holder of the live object. SqlObject&lt;T&gt; and collection classes set it
        /// through their constructors.
        /// </summary>
        internal virtual Object OriginalObject { get; set; }

        public SqlObjectBase Parent { get; internal set; }
        public SqlPropertyCollection Properties
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The null passed where other property reads pass a flag or factory is handed
                    // straight to the helper for this cached lookup.
                    return XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Properties", null);
                }
                if (OriginalObject != null && OriginalObject is SqlSmoObject)
                {
                    // The lambda ignores its argument and reads OriginalObject directly.
                    // GetProperty still contributes the null check and the exception handling.
                    Microsoft.SqlServer.Management.Smo.SqlPropertyCollection pvh = GetProperty<Microsoft.SqlServer.Management.Smo.SqlPropertyCollection>(x => ((SqlSmoObject)OriginalObject).Properties);
                    return new SqlPropertyCollection(this, pvh);
                }
                else
                    return null;
            }
        }

        internal SnapReader Reader
        {
            get
            {
                return m_reader;
            }
        }

        public SQLState State
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<SQLState>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "State");
                }
                if (OriginalObject != null && OriginalObject is SmoObjectBase)
                {
                    // The live SMO state is converted to SQLState by a numeric cast.
                    return (SQLState)((SmoObjectBase)OriginalObject).State;
                }
                else
                    return SQLState.Existing;
            }
        }

        public Urn Urn
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyObjectCached<Urn>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Urn", null);
                }
                if (OriginalObject != null && OriginalObject is SqlSmoObject)
                {
                    // A new Urn is constructed from the live one on each read.
                    return new Urn(
                        GetProperty(x => ((SqlSmoObject)OriginalObject).Urn)
                        );
                }
                else
                    return null;
            }
        }

        public Object UserData
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<Object>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "UserData", true);
                }
                if (OriginalObject != null && OriginalObject is SmoObjectBase)
                {
                    return ((SmoObjectBase)OriginalObject).UserData;
                }
                else
                    return null;
            }
        }

        #region IXmlSerializable members
        public virtual void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
        }

        public int ParentId
        {
            get
            {
                return m_parentId;
            }
            set
            {
                m_parentId = value;
            }
        }

        public virtual void ToXml(XmlWriter xmlWriter, int parentId, SnapOptions options)
        {
        }

        public int UniqId
        {
            get;
            set;
        }

        public virtual string XmlElementName
        {
            get {
                return GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty);
            }
        }

        public int XmlItemIndex
        {
            get;
            set;
        }
        #endregion

        #endregion
        #region Methods

        public SqlObjectBase GetTopLevelParent()
        {
            // Walks the Parent chain to its end. For example, an object with Parent B, where B's
            // Parent is null, returns B, and an object with no Parent returns itself.
            SqlObjectBase r = this;
            while (r.Parent != null)
                r = r.Parent;
            return r;
        }

        // Use lambda to access property
        public string GetValueSafe<PropertyType>(Func<PropertyType> func)
        {
            // A null value gives null, and anything else is encoded by XmlSerializationHelper. If
            // func throws, the fallback is the type's default: null for reference types, and for
            // an int property the encoding of 0.
            try
            {
                var value = func();
                if (value == null)
                {
                    return null;
                }

                return XmlSerializationHelper.GetEncodedValue(value);
            }
            catch (Exception)
            {
                if (default(PropertyType) == null)
                {
                    return null;
                }

                return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
            }

        }

        public virtual void WriteEndElement(System.Xml.XmlWriter w)
        {
            w.WriteEndElement();
        }

        public virtual void WriteStartElement(System.Xml.XmlWriter w, int parentId)
        {
            // A new id is assigned on every write, and the children written afterwards must carry
            // this value as their parent id.
            UniqId = XmlSerializationHelper.GetUniId();
            w.WriteStartElement(XmlElementName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
        }

        /// <summary>
        /// The base returns false, so all accessors use the live object unless a subclass overrides
        /// this.
        /// </summary>
        protected virtual bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            return false;
        }

        internal virtual PropertyType GetProperty<PropertyType>(Func<Object, PropertyType> Func)
        {
            try
            {
                // Returns default(PropertyType) when there is no live object or when Func throws.
                // Exceptions are reported through ExceptionHandler with this object as context.
                if (OriginalObject == null)
                {
                    PropertyType pvh = default(PropertyType);
                    return pvh;
                }
                else
                {
                    PropertyType result = Func(OriginalObject);
                    return result;
                }
            }
            catch (Exception e)
            {
                ExceptionHandler.Handle(e, this);
                PropertyType pvh = default(PropertyType);
                return pvh;
            }
        }

        #endregion
        #region Fields

        /// <summary>
        /// Snapshot state: m_reader is stored by subclasses' FromXml, and m_loaded records that
        /// InternalLoad has already read from it.
        /// </summary>
        protected bool m_loaded;
        protected int m_parentId;
        protected SnapReader m_reader;
        protected SnapOptions m_snapOptions;

        #endregion
    }
}
