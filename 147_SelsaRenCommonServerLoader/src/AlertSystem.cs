/*
 * Wraps a SQL Server Agent alert-system object so that its settings can be read either from a live
 * SMO object or from a saved XML snapshot. Each property getter calls InternalLoad with the stored
 * reader. When FromXml has supplied a reader, the value comes from the snapshot cache; otherwise
 * it comes from the wrapped SMO object through GetProperty. ToXml writes every setting as an
 * attribute of one element, then optionally the generated script, then the Urn and Properties
 * entries keyed by UniqId. FromXml stores the reader and parent id, loading at once only when
 * ForceLoad is set; m_loaded keeps the full load to a single pass.
 */
using System.Collections.Specialized;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Smo.Agent;
      
namespace SelsaRen.Common.ServerLoader
{
    public  class AlertSystem: SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Agent.AlertSystem>
    {
        /// <summary>
        /// Wraps a live SMO alert system under its parent, so getters read from that object while
        /// no reader has been set.
        /// </summary>
        internal AlertSystem(Microsoft.SqlServer.Management.Smo.Agent.AlertSystem OriginalObject, SqlObjectBase Parent): base(OriginalObject, Parent)
        {
        }
      
        /// <summary>
        /// Passes nothing to the base class; once FromXml sets a reader, the getters answer from
        /// that snapshot instead.
        /// </summary>
        public AlertSystem()
        {
        }
      
        /// <summary>
        /// Every getter below follows the same pattern. InternalLoad returns true whenever a reader
        /// is held, even after the first load, so snapshot values always win over the SMO object.
        /// For example, after FromXml without ForceLoad, the first getter call runs the full load;
        /// later calls skip it and only read the cache.
        /// </summary>
        public string FailSafeEmailAddress
        {
            get
            {
                // The lazy-load template options are used here no matter which options were passed
                // to FromXml.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FailSafeEmailAddress");
                }
                // Reached only when m_reader is null, meaning the value is read from the wrapped
                // SMO object.
                return this.GetProperty(X => X.FailSafeEmailAddress);
            }
        }
      
        public string FailSafeNetSendAddress
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FailSafeNetSendAddress");
                }
                return this.GetProperty(X => X.FailSafeNetSendAddress);
            }
        }
      
        public string FailSafeOperator
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FailSafeOperator");
                }
                return this.GetProperty(X => X.FailSafeOperator);
            }
        }
      
        public string FailSafePagerAddress
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "FailSafePagerAddress");
                }
                return this.GetProperty(X => X.FailSafePagerAddress);
            }
        }
      
        public string ForwardingServer
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ForwardingServer");
                }
                return this.GetProperty(X => X.ForwardingServer);
            }
        }
      
        public int ForwardingSeverity
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // Typed as int in the cache, so the snapshot attribute has to hold a value
                    // readable as an integer.
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ForwardingSeverity");
                }
                return this.GetProperty(X => X.ForwardingSeverity);
            }
        }
      
        public bool IsForwardedAlways
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsForwardedAlways");
                }
                return this.GetProperty(X => X.IsForwardedAlways);
            }
        }
      
        public NotifyMethods NotificationMethod
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    // The enum type is passed to the cache read, so the snapshot text must map
                    // back to a NotifyMethods value.
                    return XmlSerializationHelper.GetPropertyCached<NotifyMethods>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NotificationMethod");
                }
                return this.GetProperty(X => X.NotificationMethod);
            }
        }
      
        public string PagerCCTemplate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PagerCCTemplate");
                }
                return this.GetProperty(X => X.PagerCCTemplate);
            }
        }
      
        public bool PagerSendSubjectOnly
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<bool>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PagerSendSubjectOnly");
                }
                return this.GetProperty(X => X.PagerSendSubjectOnly);
            }
        }
      
        public string PagerSubjectTemplate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PagerSubjectTemplate");
                }
                return this.GetProperty(X => X.PagerSubjectTemplate);
            }
        }
      
        public string PagerToTemplate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PagerToTemplate");
                }
                return this.GetProperty(X => X.PagerToTemplate);
            }
        }
      
        /// <summary>
        /// Overrides the base Name with the same snapshot-or-SMO lookup; ToString and ToXml both go
        /// through it.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                {
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name");
                }
                return this.GetProperty(x => x.Name);
            }
        }
      
        /// <summary>
        /// Delegates to the base GenerateScript with its default options; ToXml calls this overload
        /// when IncludeScript is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return GenerateScript();
        }
      
        /// <summary>
        /// Same as the overload above, but passes the caller's generator options through to
        /// GenerateScript.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }


        /// <summary>
        /// Stores only the reader and parent id, not the options. Later lazy loads from the getters
        /// use OptionsTemplateLazyLoad instead.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            m_parentId = parentId;
            // With ForceLoad, every cached value is read now; otherwise nothing is read until the
            // first getter or ToString call.
            if (options.ForceLoad == true)
            {
                InternalLoad(m_reader, options);
            }
        }

        public override string ToString()
        {
            // Can trigger the lazy snapshot load, because Name goes through InternalLoad.
            return Name;
        }

        /// <summary>
        /// The attribute names written here must match the names read in InternalLoad and the
        /// getters, or a round trip loses those values. Script, Urn and Properties are written
        /// after the element is closed and tied to it by UniqId rather than by nesting.
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            WriteStartElement(w, parentId);
            XmlSerializationHelper.WriteAttributeString(w, "FailSafeEmailAddress", this.GetValueSafe<string>(() => FailSafeEmailAddress));
            XmlSerializationHelper.WriteAttributeString(w, "FailSafeNetSendAddress", this.GetValueSafe<string>(() => FailSafeNetSendAddress));
            XmlSerializationHelper.WriteAttributeString(w, "FailSafeOperator", this.GetValueSafe<string>(() => FailSafeOperator));
            XmlSerializationHelper.WriteAttributeString(w, "FailSafePagerAddress", this.GetValueSafe<string>(() => FailSafePagerAddress));
            XmlSerializationHelper.WriteAttributeString(w, "ForwardingServer", this.GetValueSafe<string>(() => ForwardingServer));
            XmlSerializationHelper.WriteAttributeString(w, "ForwardingSeverity", this.GetValueSafe<int>(() => ForwardingSeverity));
            XmlSerializationHelper.WriteAttributeString(w, "IsForwardedAlways", this.GetValueSafe<bool>(() => IsForwardedAlways));
            XmlSerializationHelper.WriteAttributeString(w, "NotificationMethod", this.GetValueSafe<NotifyMethods>(() => NotificationMethod));
            XmlSerializationHelper.WriteAttributeString(w, "PagerCCTemplate", this.GetValueSafe<string>(() => PagerCCTemplate));
            XmlSerializationHelper.WriteAttributeString(w, "PagerSendSubjectOnly", this.GetValueSafe<bool>(() => PagerSendSubjectOnly));
            XmlSerializationHelper.WriteAttributeString(w, "PagerSubjectTemplate", this.GetValueSafe<string>(() => PagerSubjectTemplate));
            XmlSerializationHelper.WriteAttributeString(w, "PagerToTemplate", this.GetValueSafe<string>(() => PagerToTemplate));
            XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<string>(() => Name));
            // State and UserData belong to the base class but are saved and restored alongside
            // this type's own settings.
            XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<object>(() => UserData));
            
            WriteEndElement(w);

           // Script generation only runs when it is asked for. When it runs, it may read from the
           // SMO object or the snapshot depending on the base class.
           if (options.IncludeScript == true)
            {
                // The script lines are saved under the AxScript name and keyed with this object's
                // UniqId.
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);
            }

            // The null-conditional calls skip a missing Urn or property collection instead of
            // writing an empty entry.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
         }

        /// <summary>
        /// Returns false only when there is no reader, which sends getters to the SMO object. With
        /// a reader it returns true whether or not this call did any loading.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
            {
                return false;
            }

            if (m_loaded == false)
            {
                // The flag is set before the reads, so if one of them throws, the flag stays true
                // and the load is not retried on later calls.
                m_loaded = true;

                    // UniqId is assigned to this instance because ToXml keys the script, Urn and
                    // Properties entries by it.
                    UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
                    // These results are discarded on purpose: each call fills the cache that the
                    // matching getter later reads under the same name.
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FailSafeEmailAddress");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FailSafeNetSendAddress");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FailSafeOperator");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "FailSafePagerAddress");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ForwardingServer");
                    XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ForwardingSeverity");
                    XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsForwardedAlways");
                    XmlSerializationHelper.GetPropertyCached<NotifyMethods>(reader, this, options, "NotificationMethod");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PagerCCTemplate");
                    XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "PagerSendSubjectOnly");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PagerSubjectTemplate");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "PagerToTemplate");
                    XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name");
                    XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State");
                    XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData");
                    // Urn and Properties are read as whole objects, not attribute values.
                    // Properties comes with a factory that builds a collection owned by this
                    // instance.
                    XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn");
                    XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
                }
            return true;
        }
    }
}
