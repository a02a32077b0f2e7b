/*
 * Wraps an SMO Service Broker service contract mapping so that its name, state and user data come
 * either from a live SMO object or from a saved XML snapshot. The internal constructor binds a
 * live object. The public constructor is used with FromXml, which keeps a SnapReader. Each getter
 * tries InternalLoad first, which reads all values from the reader in one pass. When there is no
 * reader, the getter reads the wrapped SMO object instead.
 */
using System;

namespace SelsaRen.Common.ServerLoader
{
    public class ServiceContractMapping : SqlNamedObject<Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMapping>, ISqlObject
    {
        #region Constructors

        internal ServiceContractMapping(Microsoft.SqlServer.Management.Smo.Broker.ServiceContractMapping OriginalObject, SqlObjectBase Parent)
        : base(OriginalObject, Parent)
        {
        }

        public ServiceContractMapping()
            : base()
        {
        }

        #endregion

        #region Object Properties

        public override string Name
        { 
            get
            {
                // InternalLoad returns false only when no reader is stored, so an object built
                // around a live SMO mapping reads Name from that object instead.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
                    return GetProperty<string>(x => x.Name);
            }
        }

        #endregion

        #region Object Queries
        #endregion

        #region Object Deserialization

        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // save the reader, to load some values from it later...
            m_reader = reader;
            m_parentId = parentId;

            // Without ForceLoad nothing is read here; the first getter call or ToXml triggers the
            // single load pass.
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
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));

            WriteEndElement(w);

            // Urn and Properties are written after this element closes and are tied to it only
            // through UniqId as their parent id.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        #endregion

        #region Object Internal Load

        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;

            if (!m_loaded)
            {
                // Set before the reads, so every later call from any getter skips them and just
                // returns true.
                m_loaded = true;

                // read in all the properties...

                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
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
