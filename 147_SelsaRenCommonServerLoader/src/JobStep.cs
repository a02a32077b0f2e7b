/*
 * Wraps a SQL Server Agent job step from SMO and lets it be saved to and restored from a snapshot
 * XML format. Each property getter first tries the snapshot reader stored by FromXml; when there
 * is none, it reads the wrapped SMO object instead. The snapshot is loaded once, on the first
 * getter call (or at once when ForceLoad is set), and InternalLoad guards this with m_loaded.
 * ToXml writes the attributes through those same getters, so a step that was itself loaded from a
 * snapshot writes back its loaded values rather than live server data.
 */
#pragma warning disable 1591

namespace SelsaRen.Common.ServerLoader
{

    /// <summary>
    /// The class exposes one read-only property per job-step setting, and every getter follows the
    /// same two-branch pattern. Any new property needs a matching attribute write in ToXml and a
    /// matching read in InternalLoad, under the same key string, or the value will not survive a
    /// round trip.
    /// </summary>
    public class JobStep : SqlScriptableObject<global::Microsoft.SqlServer.Management.Smo.Agent.JobStep>, ISqlScriptableObject
    {
        /// <summary>
        /// Wraps a live SMO job step owned by Parent; getters read from it for as long as no
        /// snapshot reader has been assigned.
        /// </summary>
        internal JobStep(global::Microsoft.SqlServer.Management.Smo.Agent.JobStep OriginalObject, SqlObjectBase Parent)
            : base(OriginalObject, Parent)
        { }

        /// <summary>
        /// Passes no SMO object to the base. Values for such an instance have to come from a reader
        /// given to FromXml, since otherwise the getters fall through to GetProperty on the wrapped
        /// object.
        /// </summary>
        public JobStep()
            : base()
        { }

        public string Command
        {
            get
            {
                // InternalLoad returns false only when m_reader is null, and that decides the
                // branch. The lazy-load options template is passed here, not the options given to
                // FromXml, so a load started by a getter always uses that template.
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Command", true);

                // Fallback branch: reads the value straight from the wrapped SMO job step.
                return GetProperty(x => x.Command);
            }
        }

        public int CommandExecutionSuccessCode
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CommandExecutionSuccessCode", true);

                return GetProperty(x => x.CommandExecutionSuccessCode);
            }
        }

        public string DatabaseName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseName", true);

                return GetProperty(x => x.DatabaseName);
            }
        }

        public string DatabaseUserName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DatabaseUserName", true);

                return GetProperty(x => x.DatabaseUserName);
            }
        }

        public int ID
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ID", true);

                return GetProperty(x => x.ID);
            }
        }

        public SelsaRen.Common.ServerLoader.JobStepFlags JobStepFlags
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.JobStepFlags>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobStepFlags", true);

                // The SMO value is converted to this library's enum by its underlying number, so
                // the two enum types must keep matching numeric values. The same holds for
                // LastRunOutcome, OnFailAction, OnSuccessAction, OSRunPriority and SubSystem
                // below.
                return (JobStepFlags)GetProperty(x => x.JobStepFlags);
            }
        }

        public System.DateTime LastRunDate
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<System.DateTime>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRunDate", true);

                return GetProperty(x => x.LastRunDate);
            }
        }

        public int LastRunDuration
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRunDuration", true);

                return GetProperty(x => x.LastRunDuration);
            }
        }

        public SelsaRen.Common.ServerLoader.CompletionResult LastRunOutcome
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.CompletionResult>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRunOutcome", true);

                return (CompletionResult)GetProperty(x => x.LastRunOutcome);
            }
        }

        public int LastRunRetries
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRunRetries", true);

                return GetProperty(x => x.LastRunRetries);
            }
        }

        /// <summary>
        /// Overrides the base Name so that, in snapshot mode, the name also comes from the "Name"
        /// attribute instead of the wrapped object.
        /// </summary>
        public override string Name
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);

                return GetProperty(x => x.Name);
            }
        }

        public SelsaRen.Common.ServerLoader.StepCompletionAction OnFailAction
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.StepCompletionAction>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OnFailAction", true);

                // For example, if the SMO action has numeric value 3, the result is whichever
                // StepCompletionAction member has value 3, whatever its name.
                return (StepCompletionAction)GetProperty(x => x.OnFailAction);
            }
        }

        public int OnFailStep
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OnFailStep", true);

                return GetProperty(x => x.OnFailStep);
            }
        }

        public SelsaRen.Common.ServerLoader.StepCompletionAction OnSuccessAction
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.StepCompletionAction>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OnSuccessAction", true);

                return (StepCompletionAction)GetProperty(x => x.OnSuccessAction);
            }
        }

        public int OnSuccessStep
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OnSuccessStep", true);

                return GetProperty(x => x.OnSuccessStep);
            }
        }

        public SelsaRen.Common.ServerLoader.OSRunPriority OSRunPriority
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.OSRunPriority>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OSRunPriority", true);

                return (OSRunPriority)GetProperty(x => x.OSRunPriority);
            }
        }

        public string OutputFileName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OutputFileName", true);

                return GetProperty(x => x.OutputFileName);
            }
        }

        public string ProxyName
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "ProxyName", true);

                return GetProperty(x => x.ProxyName);
            }
        }

        public int RetryAttempts
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RetryAttempts", true);

                return GetProperty(x => x.RetryAttempts);
            }
        }

        public int RetryInterval
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<int>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "RetryInterval", true);

                return GetProperty(x => x.RetryInterval);
            }
        }

        public string Server
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<string>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Server", true);

                return GetProperty(x => x.Server);
            }
        }

        public SelsaRen.Common.ServerLoader.AgentSubSystem SubSystem
        {
            get
            {
                if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
                    return XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.AgentSubSystem>(m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "SubSystem", true);

                return (AgentSubSystem)GetProperty(x => x.SubSystem);
            }
        }

        /// <summary>
        /// Both Script overloads hand off to the base GenerateScript. ToXml calls this
        /// parameterless one when options.IncludeScript is set.
        /// </summary>
        public System.Collections.Specialized.StringCollection Script()
        {
            return GenerateScript();
        }

        public System.Collections.Specialized.StringCollection Script(ScriptGeneratorOptions Options)
        {
            return GenerateScript(Options);
        }

        #region "FromXml"
        /// <summary>
        /// Only stores the reader and the parent id; no data is read unless ForceLoad is set.
        /// Without ForceLoad, the first property access triggers the load through InternalLoad,
        /// using the lazy-load template.
        /// </summary>
        public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
        {
            m_reader = reader;
            // m_parentId is stored here but is not read anywhere in this class.
            m_parentId = parentId;

            // The InternalLoad result is ignored here because m_reader has just been assigned; a
            // null reader simply makes this a no-op.
            if (options.ForceLoad)
                InternalLoad(m_reader, options);
        }
        #endregion "FromXml"

        /// <summary>
        /// Returns Name, so calling ToString on a step that has not been loaded yet can trigger the
        /// full snapshot load.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        #region "ToXml"
        /// <summary>
        /// Writes one element for the step with every setting as an attribute, then optionally its
        /// script, then its Urn and property collection. Each value is read through the public
        /// getter, so output comes from the snapshot when a reader is set and from SMO otherwise.
        /// </summary>
        public override void ToXml(System.Xml.XmlWriter w, int parentId, SnapOptions options)
        {
            // WriteStartElement receives parentId, which ties this element to its owner in the
            // snapshot. The following attribute writes must come before WriteEndElement.
            this.WriteStartElement(w, parentId);
            // Each getter call is wrapped in GetValueSafe rather than called directly. The
            // attribute names here must match the key strings used in InternalLoad and in the
            // getters exactly, or reloading will not find them.
            XmlSerializationHelper.WriteAttributeString(w, "Command", GetValueSafe(() => Command));
            XmlSerializationHelper.WriteAttributeString(w, "CommandExecutionSuccessCode", GetValueSafe(() => CommandExecutionSuccessCode));
            XmlSerializationHelper.WriteAttributeString(w, "DatabaseName", GetValueSafe(() => DatabaseName));
            XmlSerializationHelper.WriteAttributeString(w, "DatabaseUserName", GetValueSafe(() => DatabaseUserName));
            XmlSerializationHelper.WriteAttributeString(w, "ID", GetValueSafe(() => ID));
            XmlSerializationHelper.WriteAttributeString(w, "JobStepFlags", GetValueSafe(() => JobStepFlags));
            XmlSerializationHelper.WriteAttributeString(w, "LastRunDate", GetValueSafe(() => LastRunDate));
            XmlSerializationHelper.WriteAttributeString(w, "LastRunDuration", GetValueSafe(() => LastRunDuration));
            XmlSerializationHelper.WriteAttributeString(w, "LastRunOutcome", GetValueSafe(() => LastRunOutcome));
            XmlSerializationHelper.WriteAttributeString(w, "LastRunRetries", GetValueSafe(() => LastRunRetries));
            XmlSerializationHelper.WriteAttributeString(w, "OnFailAction", GetValueSafe(() => OnFailAction));
            XmlSerializationHelper.WriteAttributeString(w, "OnFailStep", GetValueSafe(() => OnFailStep));
            XmlSerializationHelper.WriteAttributeString(w, "OnSuccessAction", GetValueSafe(() => OnSuccessAction));
            XmlSerializationHelper.WriteAttributeString(w, "OnSuccessStep", GetValueSafe(() => OnSuccessStep));
            XmlSerializationHelper.WriteAttributeString(w, "OSRunPriority", GetValueSafe(() => OSRunPriority));
            XmlSerializationHelper.WriteAttributeString(w, "OutputFileName", GetValueSafe(() => OutputFileName));
            XmlSerializationHelper.WriteAttributeString(w, "ProxyName", GetValueSafe(() => ProxyName));
            XmlSerializationHelper.WriteAttributeString(w, "RetryAttempts", GetValueSafe(() => RetryAttempts));
            XmlSerializationHelper.WriteAttributeString(w, "RetryInterval", GetValueSafe(() => RetryInterval));
            XmlSerializationHelper.WriteAttributeString(w, "Server", GetValueSafe(() => Server));
            XmlSerializationHelper.WriteAttributeString(w, "SubSystem", GetValueSafe(() => SubSystem));
            XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => Name));
            // State and UserData are written and read back in InternalLoad, but this class has no
            // getters of its own for them; they come from the base class.
            XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => State));
            XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => UserData));
            // The element is closed before the script, Urn and Properties are written, and those
            // receive UniqId as their parent id. They therefore refer back to this step by id.
            this.WriteEndElement(w);
            // The script is generated only when requested. For a live SMO-backed step this means
            // running GenerateScript during serialization.
            if (options.IncludeScript)
                XmlSerializationHelper.ToXmlStringCollection(w, Script(), "AxScript", UniqId);

            // Either member may be null, in which case nothing is written for it; the
            // null-conditional call skips it.
            Urn?.ToXml(w, UniqId, options);
            Properties?.ToXml(w, UniqId, options);
        }
        #endregion

        #region "InternalLoad"
        /// <summary>
        /// Called by every getter and by FromXml. It returns false only for a null reader, and true
        /// otherwise, whether or not this call did the load. The actual read happens at most once
        /// per instance.
        /// </summary>
        protected override bool InternalLoad(SnapReader reader, SnapOptions options)
        {
            if (reader == null)
                return false;

            if (!m_loaded)
            {
                // m_loaded is set before any value is read. GetPropertyCached receives this, so a
                // getter reached during the load re-enters InternalLoad, sees m_loaded true and
                // returns without recursing. The flag also stays set if a read throws, so the load
                // is not retried.
                m_loaded = true;

                // UniqId is read first and assigned to this instance, so it is available before
                // the other values are requested. Its final argument is false, while every other
                // call passes true.
                UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);

                // The p_ locals are never used after assignment, so these calls matter only for
                // what GetPropertyCached does with the reader and this. The getters later read the
                // same keys through GetPropertyCached again.
                string p_Command = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Command", true);
                int p_CommandExecutionSuccessCode = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CommandExecutionSuccessCode", true);
                string p_DatabaseName = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DatabaseName", true);
                string p_DatabaseUserName = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "DatabaseUserName", true);
                int p_ID = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "ID", true);
                SelsaRen.Common.ServerLoader.JobStepFlags p_JobStepFlags = XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.JobStepFlags>(reader, this, options, "JobStepFlags", true);
                System.DateTime p_LastRunDate = XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastRunDate", true);
                int p_LastRunDuration = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LastRunDuration", true);
                SelsaRen.Common.ServerLoader.CompletionResult p_LastRunOutcome = XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.CompletionResult>(reader, this, options, "LastRunOutcome", true);
                int p_LastRunRetries = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "LastRunRetries", true);
                SelsaRen.Common.ServerLoader.StepCompletionAction p_OnFailAction = XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.StepCompletionAction>(reader, this, options, "OnFailAction", true);
                int p_OnFailStep = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "OnFailStep", true);
                SelsaRen.Common.ServerLoader.StepCompletionAction p_OnSuccessAction = XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.StepCompletionAction>(reader, this, options, "OnSuccessAction", true);
                int p_OnSuccessStep = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "OnSuccessStep", true);
                SelsaRen.Common.ServerLoader.OSRunPriority p_OSRunPriority = XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.OSRunPriority>(reader, this, options, "OSRunPriority", true);
                string p_OutputFileName = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "OutputFileName", true);
                string p_ProxyName = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "ProxyName", true);
                int p_RetryAttempts = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "RetryAttempts", true);
                int p_RetryInterval = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "RetryInterval", true);
                string p_Server = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Server", true);
                SelsaRen.Common.ServerLoader.AgentSubSystem p_SubSystem = XmlSerializationHelper.GetPropertyCached<SelsaRen.Common.ServerLoader.AgentSubSystem>(reader, this, options, "SubSystem", true);
                string p_Name = XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
                // State and UserData are requested here so that the two extra attributes ToXml
                // writes are also read back.
                SQLState p_State = XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
                object p_UserData = XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

                // The Urn is requested with null as its last argument, while Properties below is
                // given a factory; the result of neither call is kept here.
                XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

                // The factory builds a SqlPropertyCollection owned by this step, with a null SMO
                // collection passed in, because a snapshot-backed step has no live property set.
                XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties"
                    , () => new SqlPropertyCollection(this, (global::Microsoft.SqlServer.Management.Smo.SqlPropertyCollection)null));
            }

            // Returning true tells the calling getter to take its value from the reader, even when
            // the load itself happened earlier.
            return true;
        }
        #endregion
    }
}

#pragma warning restore 1591
