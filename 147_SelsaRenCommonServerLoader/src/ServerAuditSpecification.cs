/*
 * Wraps an SMO server audit specification, giving read access to its audit name, dates, enabled
 * flag, Guid, ID and name, either from the live object or from a snapshot read through a
 * SnapReader. FromXml stores the reader, and the first getter call triggers InternalLoad, which
 * caches every attribute plus the Urn and Properties objects in one pass; the getters then read
 * their own entry by name. ToXml writes those same attribute names, then an optional script and
 * the Urn and Properties entries.
 */
#pragma warning disable 1591
#pragma warning disable CS8019
#nullable disable

using System;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Specialized;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using System.Reflection;
using System.Security.Permissions;
using SelsaRen.Common.ServerLoader;
using Microsoft.SqlServer.Management.Sdk.Sfc;
using Microsoft.SqlServer.Management.Smo;
using AxDB = Microsoft.SqlServer.Management.Smo;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The base type argument is what lets the GetProperty lambdas reach SMO members such as
    /// AuditName and CreateDate.
    /// </summary>
    public class ServerAuditSpecification
       : SqlScriptableObject<AxDB.ServerAuditSpecification>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live specification under its parent; getters read from it until a reader is
        /// supplied through FromXml.
        /// </summary>
        internal ServerAuditSpecification(AxDB.ServerAuditSpecification OriginalObject, SqlObjectBase Parent) : base (OriginalObject, Parent) 
        {
        }
        public ServerAuditSpecification() 
        {
        }
        public string AuditName
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AuditName");
                }
                else
                {
                    return this.GetProperty<string>(x => x.AuditName);
                }
            }
        }
        /// <summary>
        /// With a snapshot, both dates come from the cache as System.DateTime through the same
        /// generic call used for every other type; without one they are read from the wrapped
        /// object.
        /// </summary>
        public System.DateTime CreateDate
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate");
                }
                else
                {
                    return this.GetProperty<System.DateTime>(x => x.CreateDate);
                }
            }
        }
        public System.DateTime DateLastModified
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified");
                }
                else
                {
                    return this.GetProperty<System.DateTime>(x => x.DateLastModified);
                }
            }
        }
        public bool Enabled
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Enabled");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.Enabled);
                }
            }
        }
        /// <summary>
        /// Guid and ID share the pattern: if FromXml was given a reader, reading Guid first runs
        /// the full load, so a following read of ID skips the load block, since m_loaded is already
        /// true, and only looks up the ID entry.
        /// </summary>
        public System.Guid Guid
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<System.Guid>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Guid");
                }
                else
                {
                    return this.GetProperty<System.Guid>(x => x.Guid);
                }
            }
        }
        public int ID
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID");
                }
                else
                {
                    return this.GetProperty<int>(x => x.ID);
                }
            }
        }
        /// <summary>
        /// Name feeds ToString and the Name attribute in ToXml, so it follows the snapshot once one
        /// is loaded.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                }
                else
                {
                    return this.GetProperty<string>(x => x.Name);
                }
            }
        }
        /// <summary>
        /// Generates the script of the object
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return this.GenerateScript();
        }

        /// <summary>
        /// Generates the script of the object with the specified ScriptGeneratorOptions
        /// </summary>
        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return this.GenerateScript(Options);
        }

        /// <summary>
        /// Method FromXml is generated from ISqlObject interface. This method reads the 
        /// state of the object from the specified reader
        /// </summary>
        /// <param name="reader">Reader which is used to initialize state of the object</param>
        /// <param name="options">Options which tell how to serialize/deserialize object</param>
        /// <param name="parentId">Id of the instance of the parent</param>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            // Nothing is read here unless ForceLoad is set; otherwise the first getter call does
            // the load with the lazy-load template.
            this.m_reader = reader;
            this.m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(this.m_reader, options);
            }
        }

        /// <summary>
        /// Converts name of the object to its string presentation
        /// </summary>
        public override string ToString()
        {
            // Calls the Name getter, so it may load this object's whole snapshot on first use.
            return this.Name;
        }

        /// <summary>
        /// Method ToXml is generated from ISqlObject interface. This method writes the 
        /// state of the object using the specified writer
        /// </summary>
        /// <param name="w">XmlWriter to use</param>
        /// <param name="parentId">Id of the instance of the parent</param>
        /// <param name="options">Options which tell how to serialize/deserialize object</param>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // Each name written here is the key InternalLoad and the getters read back, so the
            // names must stay identical in both places for a snapshot to round-trip.
            this.WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "AuditName", this.GetValueSafe<string>(() => { return this.AuditName; }));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", this.GetValueSafe<System.DateTime>(() => { return this.CreateDate; }));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe<System.DateTime>(() => { return this.DateLastModified; }));
            XmlSerializationHelper.WriteAttributeString(w, "Enabled", this.GetValueSafe<bool>(() => { return this.Enabled; }));
            XmlSerializationHelper.WriteAttributeString(w, "Guid", this.GetValueSafe<System.Guid>(() => { return this.Guid; }));
            XmlSerializationHelper.WriteAttributeString(w, "ID", this.GetValueSafe<int>(() => { return this.ID; }));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => { return this.Name; }));
            // State and UserData are written and cached even though this class has no getter for
            // them.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => { return this.State; }));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<Object>(() => { return this.UserData; }));
            this.WriteEndElement(w);
            if (options.IncludeScript)
            {
                // Written only when IncludeScript is set, after the element is closed, and keyed
                // by UniqId.
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }

            // Null-conditional calls skip an absent Urn or Properties, so an object without them
            // still produces its element.
            this.Urn?.ToXml(w, this.UniqId, options);  
            this.Properties?.ToXml(w, this.UniqId, options);  
        }
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            // With no reader there is nothing to load, and the false result sends the getters to
            // the wrapped SMO object.
            if (reader == null) return false;
            if (!this.m_loaded)
            {
                // Set first, so any InternalLoad reached during the reads below returns true
                // without looping, and a failed read leaves the object marked as loaded.
                this.m_loaded = true;
                // The extra false argument is passed only for UniqId; the result becomes the id
                // ToXml uses to key the script, Urn and Properties entries.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AuditName");
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate");
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "Enabled");
                XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "Guid");
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");

                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                // Properties gets a factory that builds a SqlPropertyCollection owned by this
                // object, while Urn gets null in that slot.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",   
                    () => { return new SqlPropertyCollection(this, null); } );
                
            }
            // True means the cache is usable, whether it was filled by this call or an earlier
            // one.
            return true;
        }
    }
}
