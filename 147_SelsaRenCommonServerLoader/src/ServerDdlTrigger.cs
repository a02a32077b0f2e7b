/*
 * Wraps a SQL Server DDL trigger so that each of its properties is read either from a live SMO
 * object or from an XML snapshot. Every getter first calls InternalLoad with the stored reader.
 * When FromXml has supplied a reader, the value comes from the snapshot cache through
 * XmlSerializationHelper; otherwise it comes from the wrapped SMO object through GetProperty.
 * ToXml writes the same property names as attributes, then the optional script, Urn and Properties
 * children, all keyed by UniqId. InternalLoad reads those names back, so the two methods must list
 * matching keys.
 */
using System;
using System.Collections.Specialized;
using Microsoft.SqlServer.Management.Smo;
using System.Xml;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The base type argument is fully qualified because, inside this namespace, the bare name
    /// ServerDdlTrigger resolves to this class and not to the SMO type.
    /// </summary>
    public class ServerDdlTrigger : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.ServerDdlTrigger>, ISqlScriptableObject, ISqlObject
    {
        /// <summary>
        /// Wraps a live SMO trigger under its parent. The getters use this object whenever no
        /// snapshot reader has been set.
        /// </summary>
        internal ServerDdlTrigger(Microsoft.SqlServer.Management.Smo.ServerDdlTrigger OriginalObject, SqlObjectBase Parent):base(OriginalObject, Parent)
        {
        }

        /// <summary>
        /// Creates an instance without an SMO object. Its getters can serve snapshot values only
        /// after FromXml has stored a reader.
        /// </summary>
        public ServerDdlTrigger()
        {
        }

        public bool AnsiNullsStatus {
            get
            {
                // InternalLoad returns true whenever a reader is present, and on its first call it
                // caches every snapshot value. So this branch is the snapshot path, and it reads
                // with the lazy-load options template rather than the options given to FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AnsiNullsStatus", true);
                }
                // Reached only when no reader is set, so the value comes from the wrapped SMO
                // object.
                return GetProperty<bool>(x => x.AnsiNullsStatus);
            }
        }

        public string AssemblyName {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "AssemblyName", true);
                }
                return GetProperty<string>(x => x.AssemblyName);
            }
        }

        public int BodyStartIndex {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "BodyStartIndex", true);
                }
                return GetProperty<int>(x => x.BodyStartIndex);
            }
        }

        public string ClassName {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ClassName", true);
                }
                return GetProperty<string>(x => x.ClassName);
            }
        }

        public System.DateTime CreateDate {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CreateDate", true);
                }
                return GetProperty<System.DateTime>(x => x.CreateDate);
            }
        }

        public System.DateTime DateLastModified {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
                }
                return GetProperty<System.DateTime>(x => x.DateLastModified);
            }
        }

        public ServerDdlTriggerExecutionContext ExecutionContext {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<ServerDdlTriggerExecutionContext>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExecutionContext", true);
                }
                // The live path names the SMO enum explicitly, while the snapshot path and the
                // return type use the unqualified name.
                return GetProperty<Microsoft.SqlServer.Management.Smo.ServerDdlTriggerExecutionContext>(x => x.ExecutionContext);
            }
        }

        public string ExecutionContextLogin {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ExecutionContextLogin", true);
                }
                return GetProperty<string>(x => x.ExecutionContextLogin);
            }
        }

        public int ID {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);
                }
                return GetProperty<int>(x => x.ID);
            }
        }

        public ImplementationType ImplementationType {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<ImplementationType>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ImplementationType", true);
                }
                // As with ExecutionContext, the live read names the SMO enum type explicitly.
                return GetProperty<Microsoft.SqlServer.Management.Smo.ImplementationType>(x => x.ImplementationType);
            }
        }

        public bool IsEnabled {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
                }
                return GetProperty<bool>(x => x.IsEnabled);
            }
        }

        public bool IsEncrypted {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEncrypted", true);
                }
                return GetProperty<bool>(x => x.IsEncrypted);
            }
        }

        public bool IsSystemObject {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsSystemObject", true);
                }
                return GetProperty<bool>(x => x.IsSystemObject);
            }
        }

        public string MethodName {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "MethodName", true);
                }
                return GetProperty<string>(x => x.MethodName);
            }
        }

        public bool QuotedIdentifierStatus {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "QuotedIdentifierStatus", true);
                }
                return GetProperty<bool>(x => x.QuotedIdentifierStatus);
            }
        }

        /// <summary>
        /// Text is cached as its own value alongside TextHeader and TextBody. The snapshot path
        /// returns exactly what was saved, not a value rebuilt from the parts.
        /// </summary>
        public string Text {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Text", true);
                }
                return GetProperty<string>(x => x.Text);
            }
        }

        public string TextBody {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextBody", true);
                }
                return GetProperty<string>(x => x.TextBody);
            }
        }

        public string TextHeader {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextHeader", true);
                }
                return GetProperty<string>(x => x.TextHeader);
            }
        }

        public bool TextMode {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "TextMode", true);
                }
                return GetProperty<bool>(x => x.TextMode);
            }
        }

        /// <summary>
        /// ToString and the Name attribute written by ToXml both come through this getter, so they
        /// follow the same snapshot-or-live choice.
        /// </summary>
        public override string Name {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
                }
                return GetProperty<string>(x => x.Name);
            }
        }

        /// <summary>
        /// The new modifier hides the base Script. Calls made through a base-typed reference do not
        /// reach this method.
        /// </summary>
        public new StringCollection Script()
        {
            return GenerateScript();
        }

        /// <summary>
        /// Same as the parameterless overload, but passes the caller's options to GenerateScript.
        /// </summary>
        public new StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        /// <summary>
        /// Stores the reader and parent id only; no data is read unless ForceLoad is set. With
        /// ForceLoad, the caller's options drive the load. Because InternalLoad then marks the
        /// object as loaded, later getters do not reload it with the lazy template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            if (options.ForceLoad)
            {
                InternalLoad(m_reader, options);
            }
        }

        /// <summary>
        /// Returns Name, which may trigger the full snapshot load on first use.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Serialises this trigger as one element of attributes, followed by optional children.
        /// Reading IsSystemObject for the skip test can itself trigger a load or a live SMO read.
        /// </summary>
        public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
        {
            // A skipped system object writes nothing at all: no element, no script, no Urn and no
            // Properties.
            if (options.IgnoreSystemObject && IsSystemObject)
            {
                return;
            }
            // Every attribute name below must match a key read in InternalLoad. For example,
            // renaming "TextMode" here alone would leave that value missing when the snapshot is
            // read back.
            WriteStartElement(w, parentId);
            // Each value is read through GetValueSafe with a lambda, not by calling the getter
            // directly.
            XmlSerializationHelper.WriteAttributeString(w, "AnsiNullsStatus", GetValueSafe<bool>(() => AnsiNullsStatus));
            XmlSerializationHelper.WriteAttributeString(w, "AssemblyName", GetValueSafe<string>(() => AssemblyName));
            XmlSerializationHelper.WriteAttributeString(w, "BodyStartIndex", GetValueSafe<int>(() => BodyStartIndex));
            XmlSerializationHelper.WriteAttributeString(w, "ClassName", GetValueSafe<string>(() => ClassName));
            XmlSerializationHelper.WriteAttributeString(w, "CreateDate", GetValueSafe<System.DateTime>(() => CreateDate));
            XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", GetValueSafe<System.DateTime>(() => DateLastModified));
            XmlSerializationHelper.WriteAttributeString(w, "ExecutionContext", GetValueSafe<ServerDdlTriggerExecutionContext>(() => ExecutionContext));
            XmlSerializationHelper.WriteAttributeString(w, "ExecutionContextLogin", GetValueSafe<string>(() => ExecutionContextLogin));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe<int>(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "ImplementationType", GetValueSafe<ImplementationType>(() => this.ImplementationType));
            XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", GetValueSafe<bool>(() => IsEnabled));
            XmlSerializationHelper.WriteAttributeString(w, "IsEncrypted", GetValueSafe<bool>(() => IsEncrypted));
            XmlSerializationHelper.WriteAttributeString(w, "IsSystemObject", GetValueSafe<bool>(() => IsSystemObject));
            XmlSerializationHelper.WriteAttributeString(w, "MethodName", GetValueSafe<string>(() => MethodName));
            XmlSerializationHelper.WriteAttributeString(w, "QuotedIdentifierStatus", GetValueSafe<bool>(() => QuotedIdentifierStatus));
            XmlSerializationHelper.WriteAttributeString(w, "Text", GetValueSafe<string>(() => Text));
            XmlSerializationHelper.WriteAttributeString(w, "TextBody", GetValueSafe<string>(() => TextBody));
            XmlSerializationHelper.WriteAttributeString(w, "TextHeader", GetValueSafe<string>(() => TextHeader));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe<string>(() => Name));
            XmlSerializationHelper.WriteAttributeString(w, "TextMode", GetValueSafe<bool>(() => TextMode));
            // State and UserData have no getters in this class, yet they are still written here
            // and read back in InternalLoad.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe<object>(() => UserData));
            WriteEndElement(w);
            // The script is written after the element is closed, under the "AxScript" key. UniqId
            // ties those entries back to this trigger.
            if (options.IncludeScript)
            {
                // Uses the parameterless Script, so no caller-supplied ScriptGeneratorOptions
                // reach this output.
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }

            // The null-conditional calls skip Urn and Properties when they are null. Each child is
            // written with this object's UniqId as its parent key.
            this.Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }

        /// <summary>
        /// Returns false only when there is no reader, which sends the getters to the live SMO
        /// object. Any non-null reader yields true, whether the values were just loaded or already
        /// cached.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if ((reader == null))
            {
                return false;
            }
            if ((m_loaded == false))
            {
                // The flag is set before any value is read, so a getter called during this load
                // does not start a second one. If a read throws, the flag stays set and the load
                // is not retried.
                m_loaded = true;
                // UniqId is the only value assigned to a field here, and the only one read with
                // false as the last argument. The other calls just fill the cache that the getters
                // read later.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "AnsiNullsStatus", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "AssemblyName", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "BodyStartIndex", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ClassName", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "CreateDate", true);
                XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
                XmlSerializationHelper.GetPropertyCached<ServerDdlTriggerExecutionContext>(reader, this, options, "ExecutionContext", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ExecutionContextLogin", true);
                XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                XmlSerializationHelper.GetPropertyCached<ImplementationType>(reader, this, options, "ImplementationType", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEncrypted", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsSystemObject", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "MethodName", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "QuotedIdentifierStatus", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Text", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextBody", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "TextHeader", true);
                XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "TextMode", true);
                // State and UserData are cached together with the trigger's own properties,
                // matching the attributes written in ToXml.
                XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // Urn is given no factory, while Properties gets one that builds an empty
                // collection owned by this trigger. The two therefore differ when the snapshot
                // holds no entry for them.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", ()=>new SqlPropertyCollection(this, null));
            }
            return true;
        }
    }
}
