/*
 * Wraps a SQL Server full-text stop list and follows the same lazy snapshot pattern as the
 * full-text catalog wrapper, but with only ID, Owner and Name as its own fields. Getters read from
 * the SnapReader cache once FromXml has set a reader, and fall back to the wrapped SMO object
 * otherwise. ToXml writes those fields plus State and UserData, then the optional script, the Urn
 * and the Properties.
 */
using Microsoft.SqlServer.Management.Smo;
using System.Xml;
using System.Collections.Specialized;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Gives read-only access to a stop list's identity and ownership, and adds scripting and XML
    /// round-tripping.
    /// </summary>
    public class FullTextStopList : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.FullTextStopList>
    {
        internal FullTextStopList(Microsoft.SqlServer.Management.Smo.FullTextStopList OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        {
        }

        public FullTextStopList()
        {
        }

        public int ID
        {
			get
			{
                // A true result means a reader exists and the cache has been filled, so the
                // snapshot value is returned. A false result means the live SMO value is used
                // instead.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                else
				    return GetProperty<int>(x => x.ID);
			}
        }


        public string Owner
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Owner", true);
                else
				    return GetProperty<string>(x => x.Owner);
			}
        }

        public override string Name
        {
			get
			{
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
				    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                else
				    return GetProperty<string>(x => x.Name);
			}
        }
		
        public StringCollection Script()
        {
            return GenerateScript();
        }

        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Keeps the reader and parent id for later lazy reads. It loads immediately only when
        /// ForceLoad is set.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }

        public override string ToString()
        {
            return Name;
        }




        /// <summary>
        /// The attribute keys written here are the same ones InternalLoad reads, so a saved stop
        /// list can be loaded back.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);

            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => this.ID));
            XmlSerializationHelper.WriteAttributeString(w, "Owner", GetValueSafe(() => this.Owner));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => this.Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
            WriteEndElement(w);

            if(options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);


        }

        /// <summary>
        /// With no reader this returns false. Otherwise it loads every key once, with the flag set
        /// before any read, and returns true from then on.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
			if(reader == null)
				return false;

            if (!m_loaded)
            {
                m_loaded = true;
                // UniqId is kept on the object because ToXml uses it to link the script, Urn and
                // Properties children back to this element.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Owner", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, (Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));

            }

            return true;
        }


	}
}
