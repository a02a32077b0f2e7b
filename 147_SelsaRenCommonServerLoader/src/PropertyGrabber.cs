/*
 * Abstract base for wrappers around a value of any type T. It carries the same snapshot fields and
 * XML element helpers as SqlObjectBase but none of its SQL-specific properties. FromXml, ToXml and
 * InternalLoad do nothing by default, and InternalLoad returns false, so callers fall back to the
 * live OriginalObject. GetProperty is the guarded way to read from that object.
 */
using System;

using Microsoft.SqlServer.Management.Common;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Broker;
using Microsoft.SqlServer.Management.Smo.Agent;
using System.Xml.Serialization;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    public abstract class PropertyGrabber<T> : IXmlSerializable
    {
        #region Fields

        protected bool m_loaded = false;
        protected int m_parentId = 0;
        protected SnapReader m_reader;
        protected SnapOptions m_snapOptions;

        #endregion

        #region Constructor
        internal PropertyGrabber(T OriginalObject, SqlObjectBase Parent)
        {
            this.OriginalObject = OriginalObject;
            this.Parent = Parent;
        }
        #endregion

        #region Methods - internal
        internal T OriginalObject { get; }
        internal SqlObjectBase Parent
        {
            get; set;
        }
        #endregion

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
            get
            {
                // The element name is the runtime type's simple name with spaces and dots
                // stripped, so each subclass gets its own tag unless it overrides this.
                return GetType().Name.Replace(" ", string.Empty).Replace(".", string.Empty);
            }
        }

        public int XmlItemIndex
        {
            get;
            set;
        }

        public virtual void WriteEndElement(XmlWriter w)
        {
            w.WriteEndElement();
        }

        public virtual void WriteStartElement(XmlWriter w, int parentId)
        {
            // A fresh id is drawn on every call. Writing the same object twice therefore produces
            // two different UniqId values, and anything written as its child must use the id from
            // this call.
            UniqId = XmlSerializationHelper.GetUniId();
            w.WriteStartElement(XmlElementName);
            XmlSerializationHelper.WriteAttributeString(w, "UniqId", UniqId.ToString());
            XmlSerializationHelper.WriteAttributeString(w, "ParentId", parentId.ToString());
        }
        #endregion

        #region Internal methods

        /// <summary>
        /// The default of false means no snapshot, so readers of this object use OriginalObject.
        /// </summary>
        protected virtual bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            return false;
        }

        internal PropertyType GetProperty<PropertyType>(Func<T, PropertyType> Func)
        {
            try
            {
                // Returns default(PropertyType) when there is no original object. It also returns
                // the default when Func throws, after passing the exception to ExceptionHandler
                // with Parent as context, since this type is not itself a SqlObjectBase.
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
                ExceptionHandler.Handle(e, Parent);
                PropertyType pvh = default(PropertyType);
                return pvh;
            }
        }
        #endregion
    }

}
