/*
 * Wraps one login mapping of a linked server with the same two sources as the server wrapper.
 * Getters read from a snapshot reader once FromXml has set one, and from the wrapped SMO login
 * otherwise. InternalLoad fills the cache on first use, guarded by m_loaded, and ToXml writes the
 * same attributes back with the Urn and property collection as children.
 */
using Microsoft.SqlServer.Management.Smo;
using System;
using System.Collections.Specialized;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Implements ISqlObject only, yet exposes the same Script overloads as the server wrapper.
    /// </summary>
    public class LinkedServerLogin : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.LinkedServerLogin>, ISqlObject
    {
        /// <summary>
        /// Live-mode constructor; with no reader set, every getter reads from the given SMO login.
        /// </summary>
        internal LinkedServerLogin(Microsoft.SqlServer.Management.Smo.LinkedServerLogin OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent) { }

        public LinkedServerLogin() : base()
        {
        }
        public System.DateTime DateLastModified
        {
            // Same pattern as the server getters: a null m_reader makes InternalLoad return false,
            // and the value then comes from the SMO login.
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true) 	: GetProperty<System.DateTime>((Microsoft.SqlServer.Management.Smo.LinkedServerLogin x) => x.DateLastModified); }
        }
        public bool Impersonate
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.Boolean>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Impersonate", true) 	: GetProperty<System.Boolean>((Microsoft.SqlServer.Management.Smo.LinkedServerLogin x) => x.Impersonate); }
        }
        public string RemoteUser
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RemoteUser", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServerLogin x) => x.RemoteUser); }
        }
        public override string Name
        {
            get { 	return InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad) 	? XmlSerializationHelper.GetPropertyCached<System.String>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true) 	: GetProperty<System.String>((Microsoft.SqlServer.Management.Smo.LinkedServerLogin x) => x.Name); }
        }
        /// <summary>
        /// Stores the reader and parent id; with ForceLoad the attributes are read now using the
        /// given options, otherwise on the first getter call.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
                InternalLoad(m_reader,options);
        }
        public StringCollection Script()
        {
            return GenerateScript();
        }
        public StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }
        public override string ToString()
        {
            // Reads both Name and RemoteUser, so it may trigger the snapshot load or two SMO
            // reads; Name "loginA" and RemoteUser "remoteB" give "Name:loginA,RemoteUser:remoteB".
            return string.Format("Name:{0},RemoteUser:{1}", Name, RemoteUser);
        }
        /// <summary>
        /// Unlike the server wrapper there is no child login collection; only script lines, the Urn
        /// and the properties follow the element, each under UniqId.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe<System.DateTime>(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "Impersonate", GetValueSafe<System.Boolean>(() => Impersonate));
            XmlSerializationHelper.WriteAttributeString(w, "RemoteUser", GetValueSafe<System.String>(() => RemoteUser));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<System.String>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<System.Object>(() => UserData));
            WriteEndElement(w);
            
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            
            Urn?.ToXml(w, UniqId, options);
            
            Properties?.ToXml(w, UniqId, options);
            
        }
        /// <summary>
        /// Returns false only without a reader. The flag is set before the reads, so a call made
        /// during them returns true without restarting the load.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;
            if (!m_loaded)
            {
                m_loaded = true;
                // UniqId is assigned rather than only cached, because ToXml writes this login's
                // children under it; the other reads just fill the cache for the getters.
                UniqId = XmlSerializationHelper.GetPropertyCached<Int32>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<System.Boolean>(reader, this, options, "Impersonate", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "RemoteUser", true);
                XmlSerializationHelper.GetPropertyCached<System.String>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<System.Object>(reader, this, options, "UserData", true);
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
            }
            return true;
        }
    }
}
