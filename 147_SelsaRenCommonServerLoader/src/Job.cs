/*
 * Wraps a SQL Server Agent job from SMO so its settings can be read either from a live server
 * object or from an XML snapshot, and written out again as such a snapshot. Each property getter
 * first asks InternalLoad whether a snapshot reader is attached. If one is, the value comes from
 * XmlSerializationHelper's cache, which that reader fills. If not, the value comes from the
 * wrapped SMO job through GetProperty. FromXml attaches the reader and parent id, and loads at
 * once only when ForceLoad is set; otherwise the first getter triggers a single full load. ToXml
 * writes the job as one element of attributes, followed by optional script, Urn, steps, schedules
 * and properties, each keyed to the job's UniqId.
 */
namespace SelsaRen.Common.ServerLoader
{
	using Microsoft.SqlServer.Management.Common;
	using Microsoft.SqlServer.Management.Smo;
	using Microsoft.SqlServer.Management.Smo.Agent;
	using System;
	using System.Collections.Specialized;
	using System.Xml;
	using System.Linq;
	using SelsaRen.Common.ScriptHelper;
	
	
	
	/// <summary>
	/// Job sql scriptable object class
	/// </summary>
	public class Job : SqlScriptableObject<Microsoft.SqlServer.Management.Smo.Agent.Job>, ISqlScriptableObject, ISqlObject
	{
		/// <summary>
		/// Wraps an existing SMO job; both the SMO object and Parent are handed straight to the
		/// base constructor.
		/// </summary>
		internal Job(Microsoft.SqlServer.Management.Smo.Agent.Job OriginalObject, SqlObjectBase Parent) : base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Passes no SMO object to the base, so FromXml is the member here that gives such an
		/// instance a reader to draw its property values from.
		/// </summary>
		public Job() : base()
		{
		}

		
		#region Properties

		/// <summary>
		/// Gets value of Category property
		/// </summary>
		public string Category
		{
			get 
			{
				// InternalLoad returns false when no reader is attached, which sends the getter to
				// the live SMO path. Otherwise it loads every cached value on its first call and
				// returns true. The getters pass the lazy-load options template rather than the
				// options given to FromXml, so a deferred load always runs with that template.
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// The attribute name here must match the name used in InternalLoad and in
					// ToXml; renaming it in only one of the three places breaks the round trip for
					// that property.
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Category", true);
				}
				// Live path: the selector runs against the wrapped SMO job each time the property
				// is read, and nothing is cached.
				return this.GetProperty<String>(x=>x.Category);
			}
		}
		
		
		/// <summary>
		/// Gets value of CategoryID property
		/// </summary>
		public int CategoryID
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// CategoryID is stored as its own attribute, separate from Category, so a
					// snapshot carries the category name and the category id independently.
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CategoryID", true);
				}
				return this.GetProperty<Int32>(x=>x.CategoryID);
			}
		}
		
		
		/// <summary>
		/// Gets value of CategoryType property
		/// </summary>
		public byte CategoryType
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// The generic argument decides how the stored attribute is converted, so it
					// must stay byte to match the byte value that ToXml writes under CategoryType.
					return XmlSerializationHelper.GetPropertyCached<byte>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CategoryType", true);
				}
				return this.GetProperty<Byte>(x=>x.CategoryType);
			}
		}
		
		
		/// <summary>
		/// Gets value of CurrentRunRetryAttempt property
		/// </summary>
		public int CurrentRunRetryAttempt
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CurrentRunRetryAttempt", true);
				}
				return this.GetProperty<Int32>(x=>x.CurrentRunRetryAttempt);
			}
		}
		
		
		/// <summary>
		/// Gets value of CurrentRunStatus property
		/// </summary>
		public JobExecutionStatus CurrentRunStatus
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// Enum-typed values such as JobExecutionStatus are converted from the stored
					// attribute through the generic argument, just as the scalars are.
					return XmlSerializationHelper.GetPropertyCached<JobExecutionStatus>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CurrentRunStatus", true);
				}
				return this.GetProperty<JobExecutionStatus>(x=>x.CurrentRunStatus);
			}
		}
		
		
		/// <summary>
		/// Gets value of CurrentRunStep property
		/// </summary>
		public string CurrentRunStep
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "CurrentRunStep", true);
				}
				return this.GetProperty<String>(x=>x.CurrentRunStep);
			}
		}
		
		
		/// <summary>
		/// Gets value of DateCreated property
		/// </summary>
		public System.DateTime DateCreated
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// DateTime attributes are written and read back through the same helper pair,
					// so any format change must be made on both sides.
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateCreated", true);
				}
				return this.GetProperty<DateTime>(x=>x.DateCreated);
			}
		}
		
		
		/// <summary>
		/// Gets value of DateLastModified property
		/// </summary>
		public System.DateTime DateLastModified
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DateLastModified", true);
				}
				return this.GetProperty<DateTime>(x=>x.DateLastModified);
			}
		}
		
		
		/// <summary>
		/// Gets value of DeleteLevel property
		/// </summary>
		public CompletionAction DeleteLevel
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<CompletionAction>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "DeleteLevel", true);
				}
				return this.GetProperty<CompletionAction>(x=>x.DeleteLevel);
			}
		}
		
		
		/// <summary>
		/// Gets value of Description property
		/// </summary>
		public string Description
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Description", true);
				}
				return this.GetProperty<String>(x=>x.Description);
			}
		}
		
		
		/// <summary>
		/// Gets value of EmailLevel property
		/// </summary>
		public CompletionAction EmailLevel
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<CompletionAction>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EmailLevel", true);
				}
				return this.GetProperty<CompletionAction>(x=>x.EmailLevel);
			}
		}
		
		
		/// <summary>
		/// Gets value of EventLogLevel property
		/// </summary>
		public CompletionAction EventLogLevel
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<CompletionAction>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "EventLogLevel", true);
				}
				return this.GetProperty<CompletionAction>(x=>x.EventLogLevel);
			}
		}
		
		
		/// <summary>
		/// Gets value of HasSchedule property
		/// </summary>
		public bool HasSchedule
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// HasSchedule is kept as a stored flag, separate from the JobSchedules
					// collection, so in snapshot mode the two are read independently.
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasSchedule", true);
				}
				return this.GetProperty<Boolean>(x=>x.HasSchedule);
			}
		}
		
		
		/// <summary>
		/// Gets value of HasServer property
		/// </summary>
		public bool HasServer
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasServer", true);
				}
				return this.GetProperty<Boolean>(x=>x.HasServer);
			}
		}
		
		
		/// <summary>
		/// Gets value of HasStep property
		/// </summary>
		public bool HasStep
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "HasStep", true);
				}
				return this.GetProperty<Boolean>(x=>x.HasStep);
			}
		}
		
		
		/// <summary>
		/// Gets value of IsEnabled property
		/// </summary>
		public bool IsEnabled
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<bool>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "IsEnabled", true);
				}
				return this.GetProperty<Boolean>(x=>x.IsEnabled);
			}
		}
		
		
		/// <summary>
		/// Gets value of JobID property
		/// </summary>
		public System.Guid JobID
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// JobID is cached as a Guid under the name JobID, like every other scalar.
					return XmlSerializationHelper.GetPropertyCached<System.Guid>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobID", true);
				}
				return this.GetProperty<Guid>(x=>x.JobID);
			}
		}
		
		
		/// <summary>
		/// Gets value of JobSchedules property
		/// </summary>
		public JobScheduleCollection JobSchedules
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// This call passes no factory. It relies on InternalLoad having already run
					// the same lookup for JobSchedules with a factory that builds an empty
					// collection.
					return XmlSerializationHelper.GetPropertyObjectCached<JobScheduleCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobSchedules", null);
				}
				// The live path builds a new wrapper around the SMO schedule collection on every
				// access, so two reads return two distinct wrapper objects, each with this job as
				// parent.
				return new JobScheduleCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.ISmoCollection>(x=>x.JobSchedules), this);
			}
		}
		
		
		/// <summary>
		/// Gets value of JobSteps property
		/// </summary>
		public JobStepCollection JobSteps
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// The snapshot path mirrors JobSchedules: it passes no factory and relies on
					// the earlier InternalLoad lookup, which did supply one.
					return XmlSerializationHelper.GetPropertyObjectCached<JobStepCollection>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobSteps", null);
				}
				// The live path wraps the SMO JobStepCollection in a fresh JobStepCollection on
				// every read.
				return new JobStepCollection(this.GetProperty<Microsoft.SqlServer.Management.Smo.Agent.JobStepCollection>(x=>x.JobSteps), this);
			}
		}
		
		
		/// <summary>
		/// Gets value of JobType property
		/// </summary>
		public JobType JobType
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<JobType>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "JobType", true);
				}
				return this.GetProperty<JobType>(x=>x.JobType);
			}
		}
		
		
		/// <summary>
		/// Gets value of LastRunDate property
		/// </summary>
		public System.DateTime LastRunDate
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRunDate", true);
				}
				return this.GetProperty<DateTime>(x=>x.LastRunDate);
			}
		}
		
		
		/// <summary>
		/// Gets value of LastRunOutcome property
		/// </summary>
		public CompletionResult LastRunOutcome
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<CompletionResult>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "LastRunOutcome", true);
				}
				// The live value is passed through a CompletionResult cast inside the selector,
				// and the snapshot side reads the same enum type under LastRunOutcome.
				return this.GetProperty<CompletionResult>(x=>(CompletionResult)x.LastRunOutcome);
			}
		}
		
		
		/// <summary>
		/// Gets value of NetSendLevel property
		/// </summary>
		public CompletionAction NetSendLevel
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<CompletionAction>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NetSendLevel", true);
				}
				return this.GetProperty<CompletionAction>(x=>x.NetSendLevel);
			}
		}
		
		
		/// <summary>
		/// Gets value of NextRunDate property
		/// </summary>
		public System.DateTime NextRunDate
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<System.DateTime>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NextRunDate", true);
				}
				return this.GetProperty<DateTime>(x=>x.NextRunDate);
			}
		}
		
		
		/// <summary>
		/// Gets value of NextRunScheduleID property
		/// </summary>
		public int NextRunScheduleID
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					// NextRunScheduleID is a plain int here, with no link to any entry of
					// JobSchedules.
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "NextRunScheduleID", true);
				}
				return this.GetProperty<Int32>(x=>x.NextRunScheduleID);
			}
		}
		
		
		/// <summary>
		/// Gets value of OperatorToEmail property
		/// </summary>
		public string OperatorToEmail
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OperatorToEmail", true);
				}
				return this.GetProperty<String>(x=>x.OperatorToEmail);
			}
		}
		
		
		/// <summary>
		/// Gets value of OperatorToNetSend property
		/// </summary>
		public string OperatorToNetSend
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OperatorToNetSend", true);
				}
				return this.GetProperty<String>(x=>x.OperatorToNetSend);
			}
		}
		
		
		/// <summary>
		/// Gets value of OperatorToPage property
		/// </summary>
		public string OperatorToPage
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OperatorToPage", true);
				}
				return this.GetProperty<String>(x=>x.OperatorToPage);
			}
		}
		
		
		/// <summary>
		/// Gets value of OriginatingServer property
		/// </summary>
		public string OriginatingServer
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OriginatingServer", true);
				}
				return this.GetProperty<String>(x=>x.OriginatingServer);
			}
		}
		
		
		/// <summary>
		/// Gets value of OwnerLoginName property
		/// </summary>
		public string OwnerLoginName
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "OwnerLoginName", true);
				}
				return this.GetProperty<String>(x=>x.OwnerLoginName);
			}
		}
		
		
		/// <summary>
		/// Gets value of PageLevel property
		/// </summary>
		public CompletionAction PageLevel
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<CompletionAction>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "PageLevel", true);
				}
				return this.GetProperty<CompletionAction>(x=>x.PageLevel);
			}
		}
		
		
		/// <summary>
		/// Gets value of StartStepID property
		/// </summary>
		public int StartStepID
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "StartStepID", true);
				}
				return this.GetProperty<Int32>(x=>x.StartStepID);
			}
		}
		
		
		/// <summary>
		/// Gets value of VersionNumber property
		/// </summary>
		public int VersionNumber
		{
			get 
			{
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<int>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "VersionNumber", true);
				}
				return this.GetProperty<Int32>(x=>x.VersionNumber);
			}
		}
		
		
		/// <summary>
		/// Gets value of Name property
		/// </summary>
		public override string Name
		{
			get 
			{
				// Name overrides the base member, so any base code that reads Name also goes
				// through the snapshot-or-live choice, and ToString depends on it.
				if (InternalLoad(this.m_reader, SnapOptions.OptionsTemplateLazyLoad)) 
				{
					return XmlSerializationHelper.GetPropertyCached<string>(this.m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Name", true);
				}
				return this.GetProperty<String>(x=>x.Name);
			}
		}
		
		#endregion
		#region Methods
		
		
		
		/// <summary>
		/// Scripts the job through the base GenerateScript with its default options; ToXml calls
		/// this overload when IncludeScript is set.
		/// </summary>
		public StringCollection Script()
		{
		    return GenerateScript();
		}
        
        
        /// <summary>
        /// Same as the parameterless Script, but hands the caller's options to GenerateScript.
        /// </summary>
        public StringCollection Script(ScriptGeneratorOptions Options)
		{
		    return GenerateScript(Options);
		}
        
        
        #endregion
		
		#region ISerializable members
		/// <summary>
		/// Stores the reader and parent id but reads nothing unless options.ForceLoad is set.
		/// Calling FromXml a second time replaces the reader but does not reload, because
		/// InternalLoad returns early once m_loaded is set.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			// The parent id from the snapshot is kept in m_parentId, whereas ToXml takes its
			// parent id as a parameter and does not read this field.
			m_parentId = parentId;

			// With ForceLoad, the caller's options drive the load. Without it, the first property
			// read loads with the lazy-load template instead.
			if (options.ForceLoad)
				InternalLoad(m_reader, options);
		}


	    /// <summary>
	    /// Returns Name, so in snapshot mode the first ToString call can trigger the one-time load.
	    /// </summary>
	    public override string ToString()
		{
		    return this.Name;
		}
		
		/// <summary>
		/// Reads every value through the public getters, so a snapshot-loaded job writes back its
		/// cached values and a live job reads them from SMO. The job element is closed before any
		/// child data is written, so steps, schedules, Urn and properties follow it and carry
		/// this.UniqId as their parent id, which ties them back to this job.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// parentId is the caller's value, which links this job element to the object that owns
			// it in the snapshot.
			WriteStartElement(w, parentId);
			// Each attribute name matches the name that InternalLoad reads. Every read is wrapped
			// in GetValueSafe rather than calling the getter directly.
			XmlSerializationHelper.WriteAttributeString(w, "Category", this.GetValueSafe<String>(() => this.Category));
			XmlSerializationHelper.WriteAttributeString(w, "CategoryType", this.GetValueSafe<Byte>(() => this.CategoryType));
			XmlSerializationHelper.WriteAttributeString(w, "CurrentRunRetryAttempt", this.GetValueSafe<Int32>(() => this.CurrentRunRetryAttempt));
			XmlSerializationHelper.WriteAttributeString(w, "CurrentRunStatus", this.GetValueSafe<JobExecutionStatus>(() => this.CurrentRunStatus));
			XmlSerializationHelper.WriteAttributeString(w, "CurrentRunStep", this.GetValueSafe<String>(() => this.CurrentRunStep));
			XmlSerializationHelper.WriteAttributeString(w, "DateCreated", this.GetValueSafe<DateTime>(() => this.DateCreated));
			XmlSerializationHelper.WriteAttributeString(w, "DateLastModified", this.GetValueSafe<DateTime>(() => this.DateLastModified));
			XmlSerializationHelper.WriteAttributeString(w, "DeleteLevel", this.GetValueSafe<CompletionAction>(() => this.DeleteLevel));
			XmlSerializationHelper.WriteAttributeString(w, "Description", this.GetValueSafe<String>(() => this.Description));
			XmlSerializationHelper.WriteAttributeString(w, "EmailLevel", this.GetValueSafe<CompletionAction>(() => this.EmailLevel));
			XmlSerializationHelper.WriteAttributeString(w, "EventLogLevel", this.GetValueSafe<CompletionAction>(() => this.EventLogLevel));
			XmlSerializationHelper.WriteAttributeString(w, "HasSchedule", this.GetValueSafe<Boolean>(() => this.HasSchedule));
			XmlSerializationHelper.WriteAttributeString(w, "HasServer", this.GetValueSafe<Boolean>(() => this.HasServer));
			XmlSerializationHelper.WriteAttributeString(w, "HasStep", this.GetValueSafe<Boolean>(() => this.HasStep));
			XmlSerializationHelper.WriteAttributeString(w, "IsEnabled", this.GetValueSafe<Boolean>(() => this.IsEnabled));
			XmlSerializationHelper.WriteAttributeString(w, "JobID", this.GetValueSafe<Guid>(() => this.JobID));
			XmlSerializationHelper.WriteAttributeString(w, "JobType", this.GetValueSafe<JobType>(() => this.JobType));
			XmlSerializationHelper.WriteAttributeString(w, "LastRunDate", this.GetValueSafe<DateTime>(() => this.LastRunDate));
			XmlSerializationHelper.WriteAttributeString(w, "LastRunOutcome", this.GetValueSafe<CompletionResult>(() => this.LastRunOutcome));
			XmlSerializationHelper.WriteAttributeString(w, "NetSendLevel", this.GetValueSafe<CompletionAction>(() => this.NetSendLevel));
			XmlSerializationHelper.WriteAttributeString(w, "NextRunDate", this.GetValueSafe<DateTime>(() => this.NextRunDate));
			XmlSerializationHelper.WriteAttributeString(w, "NextRunScheduleID", this.GetValueSafe<Int32>(() => this.NextRunScheduleID));
			XmlSerializationHelper.WriteAttributeString(w, "OperatorToEmail", this.GetValueSafe<String>(() => this.OperatorToEmail));
			XmlSerializationHelper.WriteAttributeString(w, "OperatorToNetSend", this.GetValueSafe<String>(() => this.OperatorToNetSend));
			XmlSerializationHelper.WriteAttributeString(w, "OperatorToPage", this.GetValueSafe<String>(() => this.OperatorToPage));
			XmlSerializationHelper.WriteAttributeString(w, "OriginatingServer", this.GetValueSafe<String>(() => this.OriginatingServer));
			XmlSerializationHelper.WriteAttributeString(w, "OwnerLoginName", this.GetValueSafe<String>(() => this.OwnerLoginName));
			XmlSerializationHelper.WriteAttributeString(w, "PageLevel", this.GetValueSafe<CompletionAction>(() => this.PageLevel));
			XmlSerializationHelper.WriteAttributeString(w, "StartStepID", this.GetValueSafe<Int32>(() => this.StartStepID));
			XmlSerializationHelper.WriteAttributeString(w, "VersionNumber", this.GetValueSafe<Int32>(() => this.VersionNumber));
			// CategoryID is written after VersionNumber rather than next to Category; InternalLoad
			// reads it in the same relative place.
			XmlSerializationHelper.WriteAttributeString(w, "CategoryID", this.GetValueSafe<Int32>(() => this.CategoryID));
			XmlSerializationHelper.WriteAttributeString(w, "Name", this.GetValueSafe<String>(() => this.Name));
			// State and UserData are not declared in this class; they are written with the job's
			// own values and read back under the same names in InternalLoad.
			XmlSerializationHelper.WriteAttributeString(w, "State", this.GetValueSafe<SQLState>(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", this.GetValueSafe<Object>(() => this.UserData));
			WriteEndElement(w);
			// include script
			if (options.IncludeScript)
			{
				// The generated script lines are written under the name AxScript, keyed by UniqId;
				// no entry of that name is read back in InternalLoad.
				XmlSerializationHelper.ToXmlStringCollection(w, this.Script(), "AxScript", this.UniqId);
			}
			// include extra information
			if (this.Urn != null)
				this.Urn.ToXml(w, this.UniqId, options);
			// Steps are written only when JOBSTEP is not set in IgnoreObjectType. The collection
			// then writes its own entries under this job's UniqId.
			if (!options.IgnoreObjectType[SnapObjectType.JOBSTEP])
			{
				if (this.JobSteps != null)
					this.JobSteps.ToXml(w, this.UniqId, options);
			}
			// Schedules follow the same rule as steps, but keyed on JOBSCHEDULE, so either kind
			// can be left out of a snapshot independently.
			if (!options.IgnoreObjectType[SnapObjectType.JOBSCHEDULE])
			{
				if (this.JobSchedules != null)
					this.JobSchedules.ToXml(w, this.UniqId, options);
			}
			// Properties are written last. InternalLoad reads them back with a factory that builds
			// an empty SqlPropertyCollection.
			if (this.Properties != null)
				this.Properties.ToXml(w, this.UniqId, options);
		}
		
		/// <summary>
		/// Performs the one-time load from the snapshot and reports whether snapshot values are
		/// available. Every getter calls it, so it must stay cheap after the first call.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// With no reader there is no snapshot, and a false result makes each getter fall back
			// to the live SMO object.
			if (reader == null)
				return false;
			// ignore all but first call 
			if (m_loaded)
				return true;
			// The flag is set before any value is read, so a getter reached during the load sees
			// it and returns true instead of starting a second load. A load that throws partway is
			// not retried, because the flag is already set.
			m_loaded = true;

			// load properties from xml
			this.UniqId = XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "UniqId", false);
			
			// Each call caches one attribute; the returned value is discarded because the getters
			// later read it back from the cache by the same name.
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Category", true);
			XmlSerializationHelper.GetPropertyCached<byte>(reader, this, options, "CategoryType", true);
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CurrentRunRetryAttempt", true);
			XmlSerializationHelper.GetPropertyCached<JobExecutionStatus>(reader, this, options, "CurrentRunStatus", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "CurrentRunStep", true);
			XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateCreated", true);
			XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "DateLastModified", true);
			XmlSerializationHelper.GetPropertyCached<CompletionAction>(reader, this, options, "DeleteLevel", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Description", true);
			XmlSerializationHelper.GetPropertyCached<CompletionAction>(reader, this, options, "EmailLevel", true);
			XmlSerializationHelper.GetPropertyCached<CompletionAction>(reader, this, options, "EventLogLevel", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasSchedule", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasServer", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "HasStep", true);
			XmlSerializationHelper.GetPropertyCached<bool>(reader, this, options, "IsEnabled", true);
			XmlSerializationHelper.GetPropertyCached<System.Guid>(reader, this, options, "JobID", true);
			XmlSerializationHelper.GetPropertyCached<JobType>(reader, this, options, "JobType", true);
			XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "LastRunDate", true);
			XmlSerializationHelper.GetPropertyCached<CompletionResult>(reader, this, options, "LastRunOutcome", true);
			XmlSerializationHelper.GetPropertyCached<CompletionAction>(reader, this, options, "NetSendLevel", true);
			XmlSerializationHelper.GetPropertyCached<System.DateTime>(reader, this, options, "NextRunDate", true);
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "NextRunScheduleID", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "OperatorToEmail", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "OperatorToNetSend", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "OperatorToPage", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "OriginatingServer", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "OwnerLoginName", true);
			XmlSerializationHelper.GetPropertyCached<CompletionAction>(reader, this, options, "PageLevel", true);
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "StartStepID", true);
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "VersionNumber", true);
			XmlSerializationHelper.GetPropertyCached<int>(reader, this, options, "CategoryID", true);
			XmlSerializationHelper.GetPropertyCached<string>(reader, this, options, "Name", true);
			// State and UserData are cached here even though their getters are not declared in
			// this class.
			XmlSerializationHelper.GetPropertyCached<SQLState>(reader, this, options, "State", true);
			XmlSerializationHelper.GetPropertyCached<object>(reader, this, options, "UserData", true);

			// Urn is fetched with no factory, whereas the three collections below each supply one
			// that builds an empty collection with no SMO source and this job as its owner.
			XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this, options, "Urn", null);

			// The JobSteps getter's snapshot path relies on this lookup having run first.
			XmlSerializationHelper.GetPropertyObjectCached<JobStepCollection>(reader, this, options, "JobSteps", () => new JobStepCollection(null, this));

			XmlSerializationHelper.GetPropertyObjectCached<JobScheduleCollection>(reader, this, options, "JobSchedules", () => new JobScheduleCollection(null, this));

			// SqlPropertyCollection takes this job as its first argument and null as its second,
			// the reverse of the argument order used for the job collections above.
			XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(reader, this, options, "Properties", () => new SqlPropertyCollection(this, null));
			// Returning true tells the calling getter to read its value from the snapshot cache.
			return true;
		}
	#endregion
	}
}
