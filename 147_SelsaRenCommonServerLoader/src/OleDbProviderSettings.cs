/*
 * Wraps an SMO OLE DB provider settings object so its provider flags, description and name can be
 * read either live from the wrapped object or from a cached XML snapshot. Each getter calls
 * InternalLoad with the lazy-load template. When FromXml has stored a reader, the first such call
 * pulls every value into the cache at once, and the getter then reads its own entry by name;
 * otherwise it falls back to GetProperty on the wrapped object. ToXml writes the same names as
 * attributes, then an optional script and the Urn and Properties entries, so a written snapshot
 * can be read back through FromXml.
 */
#pragma warning disable 1591
#pragma warning disable CS8019
#nullable disable

using System;
using System.Xml;
using System.Xml.Serialization;
using System.ComponentModel;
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
    /// The base class is parameterized on AxDB.OleDbProviderSettings, which is what lets the
    /// getters' lambdas such as x =&gt; x.AllowInProcess select members of the SMO type.
    /// </summary>
    public class OleDbProviderSettings
       : SqlScriptableObject<AxDB.OleDbProviderSettings>, ISqlObject, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live SMO object under its parent in the object tree; nothing in this class sets
        /// a reader here, so the getters go to the wrapped object until FromXml supplies one.
        /// </summary>
        internal OleDbProviderSettings(AxDB.OleDbProviderSettings OriginalObject, SqlObjectBase Parent) : base (OriginalObject, Parent) 
        {
        }
        /// <summary>
        /// Passes no SMO object to the base class; an instance made this way can serve values once
        /// FromXml has stored a reader for it.
        /// </summary>
        public OleDbProviderSettings() 
        {
        }
        /// <summary>
        /// Every getter in this class follows one pattern. Example: after FromXml without
        /// ForceLoad, the first read of AllowInProcess makes InternalLoad cache every attribute
        /// plus the Urn and Properties objects and return true, then the named entry is looked up;
        /// a later read of Description finds m_loaded already set, skips the load block and goes
        /// straight to its cache entry.
        /// </summary>
        public bool AllowInProcess
        {
            get
            {
                // False here only when m_reader is null, such as before any FromXml call.
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AllowInProcess");
                }
                else
                {
                    // Live path: the lambda picks the matching member of the wrapped SMO object,
                    // so the value comes from it and not from a snapshot.
                    return this.GetProperty<bool>(x => x.AllowInProcess);
                }
            }
        }
        public string Description
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description");
                }
                else
                {
                    return this.GetProperty<string>(x => x.Description);
                }
            }
        }
        public bool DisallowAdHocAccess
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DisallowAdHocAccess");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.DisallowAdHocAccess);
                }
            }
        }
        public bool DynamicParameters
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DynamicParameters");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.DynamicParameters);
                }
            }
        }
        public bool IndexAsAccessPath
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IndexAsAccessPath");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.IndexAsAccessPath);
                }
            }
        }
        public bool LevelZeroOnly
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LevelZeroOnly");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.LevelZeroOnly);
                }
            }
        }
        public bool NestedQueries
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NestedQueries");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.NestedQueries);
                }
            }
        }
        public bool NonTransactedUpdates
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NonTransactedUpdates");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.NonTransactedUpdates);
                }
            }
        }
        public bool SqlServerLike
        {
            get
            {
                if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SqlServerLike");
                }
                else
                {
                    return this.GetProperty<bool>(x => x.SqlServerLike);
                }
            }
        }
        /// <summary>
        /// Overrides the base Name with the same cache-or-live lookup as the other getters, so
        /// ToString and the written Name attribute follow the snapshot when one is loaded.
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
            // Only the reader and parent id are stored; reading is deferred to the first getter
            // call unless ForceLoad asks for it now.
            this.m_reader = reader;
            this.m_parentId = parentId;
            // With ForceLoad the cache is filled at once using the caller's options, not the
            // lazy-load template the getters pass.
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
            // Goes through the Name getter, so on a snapshot-backed object printing it can trigger
            // the full InternalLoad.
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
            // The attribute names written here are the keys InternalLoad and the getters read, so
            // renaming one side alone would leave that value missing when the snapshot is read
            // back.
            this.WriteStartElement(w, parentId);
            // Each value is fetched through GetValueSafe with a lambda, so the getter, and any
            // InternalLoad it triggers, runs inside that call.
            XmlSerializationHelper.WriteAttributeString(w, "AllowInProcess", this.GetValueSafe<bool>(() => { return this.AllowInProcess; }));
            XmlSerializationHelper.WriteAttributeString(w, "Description", this.GetValueSafe<string>(() => { return this.Description; }));
            XmlSerializationHelper.WriteAttributeString(w, "DisallowAdHocAccess", this.GetValueSafe<bool>(() => { return this.DisallowAdHocAccess; }));
            XmlSerializationHelper.WriteAttributeString(w, "DynamicParameters", this.GetValueSafe<bool>(() => { return this.DynamicParameters; }));
            XmlSerializationHelper.WriteAttributeString(w, "IndexAsAccessPath", this.GetValueSafe<bool>(() => { return this.IndexAsAccessPath; }));
            XmlSerializationHelper.WriteAttributeString(w, "LevelZeroOnly", this.GetValueSafe<bool>(() => { return this.LevelZeroOnly; }));
            XmlSerializationHelper.WriteAttributeString(w, "NestedQueries", this.GetValueSafe<bool>(() => { return this.NestedQueries; }));
            XmlSerializationHelper.WriteAttributeString(w, "NonTransactedUpdates", this.GetValueSafe<bool>(() => { return this.NonTransactedUpdates; }));
            XmlSerializationHelper.WriteAttributeString(w, "SqlServerLike", this.GetValueSafe<bool>(() => { return this.SqlServerLike; }));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => { return this.Name; }));
            // State and UserData have no getter in this class but are written and cached like the
            // others, so they round-trip too.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => { return this.State; }));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<Object>(() => { return this.UserData; }));
            this.WriteEndElement(w);
            // The script is written after WriteEndElement and carries UniqId to tie it to this
            // object.
            if (options.IncludeScript)
            {
                XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
            }

            // Urn and Properties are skipped when null and otherwise written keyed by UniqId,
            // under the names InternalLoad reads back with GetPropertyObjectCached.
            this.Urn?.ToXml(w, this.UniqId, options);  
            this.Properties?.ToXml(w, this.UniqId, options);  
        }
        /// <summary>
        /// Returns true whenever a reader exists, whether this call or an earlier one did the
        /// loading; the getters use that result only to choose the cache over the wrapped object.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null) return false;
            if (!this.m_loaded)
            {
                // The flag is set before any read, so a nested InternalLoad during these reads
                // returns true at once, and if one read throws, the load is not retried on later
                // calls.
                this.m_loaded = true;
                // UniqId is assigned to the object directly, unlike the other values whose results
                // are discarded here and fetched again by name from the cache later.
                this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AllowInProcess");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DisallowAdHocAccess");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "DynamicParameters");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IndexAsAccessPath");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "LevelZeroOnly");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NestedQueries");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "NonTransactedUpdates");
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "SqlServerLike");
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");

                // Urn is read with null in the factory position, while Properties gets a factory
                // building a SqlPropertyCollection owned by this object.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties",   
                    () => { return new SqlPropertyCollection(this, null); } );
                
            }
            return true;
        }
    }
}
