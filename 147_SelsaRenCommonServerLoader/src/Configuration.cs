/*
 * Wraps a SQL Server SMO server configuration object and exposes each server option as a
 * ConfigProperty, taken either from the live SMO object or from a previously written XML snapshot.
 * Every getter first calls InternalLoad. Once FromXml has attached a snapshot reader, that call
 * returns true and the value is read from the snapshot under the option's name, keyed to this
 * object's UniqId; with no reader it returns false and the value is wrapped from the SMO object
 * through GetProperty. ToXml writes the other way: a header element with Urn, UserData, State and
 * Name, then the property collection, then each option with UniqId as its parent id. The snapshot
 * reads in InternalLoad run at most once per instance, guarded by m_loaded, and FromXml starts
 * them at once only when ForceLoad is set.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using SelsaRen.Common;
using SelsaRen.Common.ServerLoader;
using Microsoft.SqlServer.Management.Smo;
using Microsoft.SqlServer.Management.Sdk.Sfc;
namespace SelsaRen.Common.ServerLoader
{
	/// <summary>
	/// Derives from PropertyGrabber over the SMO Configuration type, whose GetProperty calls below
	/// take a selector over that type. Because this class is itself named Configuration and sits in
	/// a namespace that has its own ConfigProperty, the bare names bind to the types of this
	/// namespace ahead of those brought in by the using directives. That is why the SMO types are
	/// spelled out in full wherever they are meant. An instance is in one of two modes per read:
	/// with no reader every getter goes to the live object, and with a reader every getter goes to
	/// the snapshot.
	/// </summary>
	public class Configuration : PropertyGrabber<Microsoft.SqlServer.Management.Smo.Configuration>, ISqlObject, IXmlSerializable
	{
		/// <summary>
		/// Cache for the live branch of Properties only. It is filled on the first read with no
		/// reader, keyed by each option's DisplayName, and reused by every later read. The snapshot
		/// branch never touches it, and nothing in this class clears or rebuilds it once it is
		/// assigned.
		/// </summary>
		private System.Collections.Generic.Dictionary<string, SqlProperty> m_PropertiesValues;

		/// <summary>
		/// Shape shared by every option getter in this class: InternalLoad picks the source, the
		/// snapshot branch looks the value up by the literal option name under this object's
		/// UniqId, and the live branch wraps the SMO value for this.Parent. The literal is also the
		/// name ToXml writes the option under and the name InternalLoad pre-reads, so the three
		/// must stay equal for a written snapshot to be found again under the same key.
		/// </summary>
		public ConfigProperty AdHocDistributedQueriesEnabled
		{
			get 
			{
				// FromXml keeps none of its options. When it did not force a load, the one-time
				// load in InternalLoad therefore runs with these lazy-load options the first time
				// any getter is read, whichever getter that happens to be.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "AdHocDistributedQueriesEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.AdHocDistributedQueriesEnabled));
			}
		}

		/// <summary>
		/// On the live branch a new ConfigProperty wrapper is built on every read. Two reads of the
		/// same option give distinct objects, so reference equality between them is always false.
		/// </summary>
		public ConfigProperty Affinity64IOMask
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "Affinity64IOMask", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.Affinity64IOMask));
			}
		}

		public ConfigProperty Affinity64Mask
		{
			get 
			{
				// When no reader is set, InternalLoad returns false before it looks at m_loaded.
				// An instance built from a live SMO object therefore never runs the snapshot
				// reads, and each getter stays on the GetProperty branch.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "Affinity64Mask", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.Affinity64Mask));
			}
		}

		public ConfigProperty AffinityIOMask
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "AffinityIOMask", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.AffinityIOMask));
			}
		}

		public ConfigProperty AffinityMask
		{
			get 
			{
				// On the snapshot branch the same key is requested again on each read, with the
				// same helper, name, UniqId and trailing null that InternalLoad already passed
				// once during the one-time load.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "AffinityMask", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.AffinityMask));
			}
		}

		public ConfigProperty AgentXPsEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "AgentXPsEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.AgentXPsEnabled));
			}
		}

		public ConfigProperty AllowUpdates
		{
			get 
			{
				// ToXml reads this getter like every other option getter. Serializing a live
				// instance therefore queries every option from the SMO object in the order ToXml
				// lists them, not in the alphabetical order of these declarations.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "AllowUpdates", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.AllowUpdates));
			}
		}

		public ConfigProperty BlockedProcessThreshold
		{
			get 
			{
				// The wrapper is given this.Parent, the parent passed to this object's
				// constructor, and not this Configuration itself. All option wrappers from one
				// instance therefore share that one parent.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "BlockedProcessThreshold", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.BlockedProcessThreshold));
			}
		}

		public ConfigProperty C2AuditMode
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "C2AuditMode", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.C2AuditMode));
			}
		}

		public ConfigProperty CommonCriteriaComplianceEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "CommonCriteriaComplianceEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.CommonCriteriaComplianceEnabled));
			}
		}

		/// <summary>
		/// The only option getter whose live branch catches an exception; the snapshot branch is
		/// the same as for every other option.
		/// </summary>
		public ConfigProperty ContainmentEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ContainmentEnabled", null);
				else
				{
					try
					{
						// The direct read of ContainmentEnabled on the wrapped object is the step
						// the catch below is there for. When it succeeds, the wrapper is built
						// through GetProperty exactly as for the other options.
						var value = OriginalObject.ContainmentEnabled;
						return new ConfigProperty(this.Parent, GetProperty(x => x.ContainmentEnabled));
					}
					catch (Exception exc)
					{
						// A failure is passed to ExceptionHandler.Handle with Parent as context
						// and not rethrown. The getter then still calls GetProperty rather than
						// returning null; an exception from that second call is not caught here
						// and reaches the caller, including ToXml.
						ExceptionHandler.Handle(exc, Parent);
						return new ConfigProperty(this.Parent, GetProperty(x => x.ContainmentEnabled));
					}
				}
			}
		}

		/// <summary>
		/// ToXml writes each option with ?., so a null result is skipped. The live branch here can
		/// never yield null because it always constructs a wrapper, so only a null from the
		/// snapshot branch can leave an option out of the output.
		/// </summary>
		public ConfigProperty CostThresholdForParallelism
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "CostThresholdForParallelism", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.CostThresholdForParallelism));
			}
		}

		public ConfigProperty CrossDBOwnershipChaining
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "CrossDBOwnershipChaining", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.CrossDBOwnershipChaining));
			}
		}

		public ConfigProperty CursorThreshold
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "CursorThreshold", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.CursorThreshold));
			}
		}

		public ConfigProperty DatabaseMailEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DatabaseMailEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.DatabaseMailEnabled));
			}
		}

		public ConfigProperty DefaultBackupCompression
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DefaultBackupCompression", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.DefaultBackupCompression));
			}
		}

		public ConfigProperty DefaultFullTextLanguage
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DefaultFullTextLanguage", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.DefaultFullTextLanguage));
			}
		}

		public ConfigProperty DefaultLanguage
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DefaultLanguage", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.DefaultLanguage));
			}
		}

		public ConfigProperty DefaultTraceEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DefaultTraceEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.DefaultTraceEnabled));
			}
		}

		public ConfigProperty DisallowResultsFromTriggers
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "DisallowResultsFromTriggers", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.DisallowResultsFromTriggers));
			}
		}

		public ConfigProperty ExtensibleKeyManagementEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ExtensibleKeyManagementEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.ExtensibleKeyManagementEnabled));
			}
		}

		public ConfigProperty FilestreamAccessLevel
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "FilestreamAccessLevel", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.FilestreamAccessLevel));
			}
		}

		public ConfigProperty FillFactor
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "FillFactor", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.FillFactor));
			}
		}

		public ConfigProperty FullTextCrawlBandwidthMax
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "FullTextCrawlBandwidthMax", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.FullTextCrawlBandwidthMax));
			}
		}

		public ConfigProperty FullTextCrawlBandwidthMin
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "FullTextCrawlBandwidthMin", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.FullTextCrawlBandwidthMin));
			}
		}

		public ConfigProperty FullTextCrawlRangeMax
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "FullTextCrawlRangeMax", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.FullTextCrawlRangeMax));
			}
		}

		public ConfigProperty FullTextNotifyBandwidthMax
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "FullTextNotifyBandwidthMax", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.FullTextNotifyBandwidthMax));
			}
		}

		public ConfigProperty FullTextNotifyBandwidthMin
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "FullTextNotifyBandwidthMin", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.FullTextNotifyBandwidthMin));
			}
		}

		public ConfigProperty IndexCreateMemory
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "IndexCreateMemory", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.IndexCreateMemory));
			}
		}

		public ConfigProperty InDoubtTransactionResolution
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "InDoubtTransactionResolution", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.InDoubtTransactionResolution));
			}
		}

		public ConfigProperty IsSqlClrEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "IsSqlClrEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.IsSqlClrEnabled));
			}
		}

		public ConfigProperty LightweightPooling
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "LightweightPooling", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.LightweightPooling));
			}
		}

		public ConfigProperty Locks
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "Locks", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.Locks));
			}
		}

		public ConfigProperty MaxDegreeOfParallelism
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "MaxDegreeOfParallelism", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.MaxDegreeOfParallelism));
			}
		}

		/// <summary>
		/// The snapshot key is the string literal and not the property name. Renaming this property
		/// or the SMO member in the lambda does not change how the option is stored, as long as the
		/// literal here, in ToXml and in InternalLoad stays the same.
		/// </summary>
		public ConfigProperty MaxServerMemory
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "MaxServerMemory", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.MaxServerMemory));
			}
		}

		public ConfigProperty MaxWorkerThreads
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "MaxWorkerThreads", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.MaxWorkerThreads));
			}
		}

		public ConfigProperty MediaRetention
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "MediaRetention", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.MediaRetention));
			}
		}

		public ConfigProperty MinMemoryPerQuery
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "MinMemoryPerQuery", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.MinMemoryPerQuery));
			}
		}

		public ConfigProperty MinServerMemory
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "MinServerMemory", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.MinServerMemory));
			}
		}

		public ConfigProperty NestedTriggers
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "NestedTriggers", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.NestedTriggers));
			}
		}

		public ConfigProperty NetworkPacketSize
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "NetworkPacketSize", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.NetworkPacketSize));
			}
		}

		public ConfigProperty OleAutomationProceduresEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "OleAutomationProceduresEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.OleAutomationProceduresEnabled));
			}
		}

		public ConfigProperty OpenObjects
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "OpenObjects", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.OpenObjects));
			}
		}

		public ConfigProperty OptimizeAdhocWorkloads
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "OptimizeAdhocWorkloads", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.OptimizeAdhocWorkloads));
			}
		}

		public ConfigProperty PrecomputeRank
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "PrecomputeRank", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.PrecomputeRank));
			}
		}

		public ConfigProperty PriorityBoost
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "PriorityBoost", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.PriorityBoost));
			}
		}

		public ConfigProperty ProtocolHandlerTimeout
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ProtocolHandlerTimeout", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.ProtocolHandlerTimeout));
			}
		}

		public ConfigProperty QueryGovernorCostLimit
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "QueryGovernorCostLimit", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.QueryGovernorCostLimit));
			}
		}

		public ConfigProperty QueryWait
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "QueryWait", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.QueryWait));
			}
		}

		public ConfigProperty RecoveryInterval
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "RecoveryInterval", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.RecoveryInterval));
			}
		}

		public ConfigProperty RemoteAccess
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "RemoteAccess", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.RemoteAccess));
			}
		}

		public ConfigProperty RemoteDacConnectionsEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "RemoteDacConnectionsEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.RemoteDacConnectionsEnabled));
			}
		}

		public ConfigProperty RemoteLoginTimeout
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "RemoteLoginTimeout", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.RemoteLoginTimeout));
			}
		}

		public ConfigProperty RemoteProcTrans
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "RemoteProcTrans", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.RemoteProcTrans));
			}
		}

		public ConfigProperty RemoteQueryTimeout
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "RemoteQueryTimeout", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.RemoteQueryTimeout));
			}
		}

		public ConfigProperty ReplicationMaxTextSize
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ReplicationMaxTextSize", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.ReplicationMaxTextSize));
			}
		}

		public ConfigProperty ReplicationXPsEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ReplicationXPsEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.ReplicationXPsEnabled));
			}
		}

		public ConfigProperty ScanForStartupProcedures
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ScanForStartupProcedures", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.ScanForStartupProcedures));
			}
		}

		public ConfigProperty ServerTriggerRecursionEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ServerTriggerRecursionEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.ServerTriggerRecursionEnabled));
			}
		}

		public ConfigProperty SetWorkingSetSize
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "SetWorkingSetSize", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.SetWorkingSetSize));
			}
		}

		public ConfigProperty ShowAdvancedOptions
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "ShowAdvancedOptions", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.ShowAdvancedOptions));
			}
		}

		public ConfigProperty SmoAndDmoXPsEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "SmoAndDmoXPsEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.SmoAndDmoXPsEnabled));
			}
		}

		public ConfigProperty SqlMailXPsEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "SqlMailXPsEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.SqlMailXPsEnabled));
			}
		}

		public ConfigProperty TransformNoiseWords
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "TransformNoiseWords", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.TransformNoiseWords));
			}
		}

		public ConfigProperty TwoDigitYearCutoff
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "TwoDigitYearCutoff", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.TwoDigitYearCutoff));
			}
		}

		public ConfigProperty UserConnections
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "UserConnections", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.UserConnections));
			}
		}

		public ConfigProperty UserInstancesEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "UserInstancesEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.UserInstancesEnabled));
			}
		}

		public ConfigProperty UserInstanceTimeout
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "UserInstanceTimeout", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.UserInstanceTimeout));
			}
		}

		public ConfigProperty UserOptions
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "UserOptions", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.UserOptions));
			}
		}

		public ConfigProperty WebXPsEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "WebXPsEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.WebXPsEnabled));
			}
		}

		public ConfigProperty XPCmdShellEnabled
		{
			get 
			{
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(
						m_reader, this, UniqId, SnapOptions.OptionsTemplateLazyLoad, "XPCmdShellEnabled", null);
				else
					return new ConfigProperty(this.Parent, GetProperty(x => x.XPCmdShellEnabled));
			}
		}

		/// <summary>
		/// Constant, so the Name attribute ToXml writes is the same for every instance, and
		/// GetValueSafe never reaches its catch branch for it.
		/// </summary>
		public string Name
		{
			get 
			{
				return "Configuration";
			}
		}

		/// <summary>
		/// All server options as SqlProperty entries keyed by display name, as opposed to the named
		/// getters, which each return a single option.
		/// </summary>
		public SqlPropertyCollection Properties
		{
			get 
			{
				// Read with the same non-Sub helper and arguments that InternalLoad uses for
				// Properties. These take no UniqId, unlike the per-option reads, which go through
				// the Sub helper with UniqId.
				if (InternalLoad(m_reader, SnapOptions.OptionsTemplateLazyLoad))
					return XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(
						m_reader, this, SnapOptions.OptionsTemplateLazyLoad, "Properties", null);
				else
				{
					// Built only once per instance. Later reads reuse the dictionary even if the
					// server options have changed in the meantime, and each call still returns a
					// new SqlPropertyCollection around that same dictionary.
					if (m_PropertiesValues == null)
					{
						m_PropertiesValues = new System.Collections.Generic.Dictionary<string, SqlProperty>();
						// One GetProperty call fetches the whole SMO property list, and each
						// element is then wrapped on its own in the loop below.
						var list = GetProperty(x => x.Properties);
						foreach (var item in list)
						{
							// Each SMO item is wrapped in this namespace's ConfigProperty, the
							// same type the named option getters return, so an entry here and a
							// named getter hand out the same kind of wrapper.
							var t = new SelsaRen.Common.ServerLoader.ConfigProperty(this.Parent, item as Microsoft.SqlServer.Management.Smo.ConfigProperty);
							// Keyed by the wrapper's DisplayName through Dictionary.Add, which
							// throws ArgumentException if two items share a display name. The
							// SqlPropertyValuesHolder pairs that same name with the wrapper, and
							// the SqlProperty gets this.Parent as its parent.
							m_PropertiesValues.Add(t.DisplayName, new SqlProperty(new SqlPropertyValuesHolder(t.DisplayName, t), this.Parent));
						}
					}
					// A new collection object is created on every read, always around the one
					// cached dictionary and this.Parent.
					return new SqlPropertyCollection(m_PropertiesValues, this.Parent);
				}
			}
		}

		/// <summary>
		/// Always reports Existing, whatever the source. It is written as the State attribute and
		/// that key is read back in InternalLoad, but this getter does not consult the reader.
		/// </summary>
		public SQLState State
		{
			get 
			{
				return SQLState.Existing;
			}
		}

		/// <summary>
		/// Returns the Empty value for every instance. ToXml still writes it as the Urn attribute
		/// and InternalLoad reads that key back, but this getter ignores the reader.
		/// </summary>
		public Urn Urn
		{
			get 
			{
				return SelsaRen.Common.ServerLoader.Urn.Empty;
			}
		}

		/// <summary>
		/// A fresh Object on every read, so two reads are never the same reference. What ToXml
		/// writes for it depends only on how the helper encodes a plain Object.
		/// </summary>
		public object UserData
		{
			get 
			{
				return new Object();
			}
		}

		/// <summary>
		/// Attaches a snapshot: it stores the reader, after which every getter takes the snapshot
		/// branch, and the parent id. Without ForceLoad nothing is read yet, and the one-time load
		/// waits for the first getter, which runs it with OptionsTemplateLazyLoad.
		/// </summary>
		public override void FromXml(SnapReader reader, SnapOptions options, int parentId)
		{
			m_reader = reader;
			m_parentId = parentId;
			// With ForceLoad the load runs now with the caller's options, and m_loaded then keeps
			// any getter from repeating it. If an earlier load already set m_loaded, attaching a
			// new reader does not rerun it, though getters do use the new m_reader for their own
			// reads.
			if (options.ForceLoad)
				InternalLoad(m_reader, options);
		}

		/// <summary>
		/// Writes this object and then its options. Each option is given UniqId as its parent id,
		/// the same UniqId that InternalLoad and the getters pass when reading them back. The
		/// header element itself is written with the parentId supplied by the caller.
		/// </summary>
		public override void ToXml(XmlWriter w, int parentId, SnapOptions options)
		{
			// The header carries only the four attributes below. Option values are not attributes
			// of it; they are separate writes made after WriteEndElement.
			WriteStartElement(w, parentId);
			// Each attribute value goes through GetValueSafe, so an exception from one of these
			// getters becomes null or an encoded default instead of stopping the write.
			XmlSerializationHelper.WriteAttributeString(w, "Urn", GetValueSafe(() => this.Urn));
			XmlSerializationHelper.WriteAttributeString(w, "UserData", GetValueSafe(() => this.UserData));
			XmlSerializationHelper.WriteAttributeString(w, "State", GetValueSafe(() => this.State));
			XmlSerializationHelper.WriteAttributeString(w, "Name", GetValueSafe(() => this.Name));
			WriteEndElement(w);

			// Properties uses ?. but on the live branch always returns a new collection, so only
			// the snapshot branch can cause it to be skipped.
			Properties?.ToXml(w, UniqId, options);

			// Options are written under the same names and in the same order that InternalLoad
			// reads them. A getter missing from this list is never written. One missing from
			// InternalLoad is not pre-read during the one-time load, though its own getter still
			// reads it on demand.
			ContainmentEnabled?.ToXml(w, UniqId, options, "ContainmentEnabled");

			RecoveryInterval?.ToXml(w, UniqId, options, "RecoveryInterval");

			AllowUpdates?.ToXml(w, UniqId, options, "AllowUpdates");

			UserConnections?.ToXml(w, UniqId, options, "UserConnections");

			Locks?.ToXml(w, UniqId, options, "Locks");

			OpenObjects?.ToXml(w, UniqId, options, "OpenObjects");

			FillFactor?.ToXml(w, UniqId, options, "FillFactor");

			NestedTriggers?.ToXml(w, UniqId, options, "NestedTriggers");

			RemoteAccess?.ToXml(w, UniqId, options, "RemoteAccess");

			DefaultLanguage?.ToXml(w, UniqId, options, "DefaultLanguage");

			DefaultTraceEnabled?.ToXml(w, UniqId, options, "DefaultTraceEnabled");

			// When this instance has a reader, each of these getter calls goes back to the
			// snapshot rather than to SMO, so a loaded snapshot can be written out again without a
			// live SMO object.
			CrossDBOwnershipChaining?.ToXml(w, UniqId, options, "CrossDBOwnershipChaining");

			MaxWorkerThreads?.ToXml(w, UniqId, options, "MaxWorkerThreads");

			NetworkPacketSize?.ToXml(w, UniqId, options, "NetworkPacketSize");

			ShowAdvancedOptions?.ToXml(w, UniqId, options, "ShowAdvancedOptions");

			RemoteProcTrans?.ToXml(w, UniqId, options, "RemoteProcTrans");

			C2AuditMode?.ToXml(w, UniqId, options, "C2AuditMode");

			DefaultFullTextLanguage?.ToXml(w, UniqId, options, "DefaultFullTextLanguage");

			TwoDigitYearCutoff?.ToXml(w, UniqId, options, "TwoDigitYearCutoff");

			IndexCreateMemory?.ToXml(w, UniqId, options, "IndexCreateMemory");

			PriorityBoost?.ToXml(w, UniqId, options, "PriorityBoost");

			RemoteLoginTimeout?.ToXml(w, UniqId, options, "RemoteLoginTimeout");

			RemoteQueryTimeout?.ToXml(w, UniqId, options, "RemoteQueryTimeout");

			CursorThreshold?.ToXml(w, UniqId, options, "CursorThreshold");

			SetWorkingSetSize?.ToXml(w, UniqId, options, "SetWorkingSetSize");

			UserOptions?.ToXml(w, UniqId, options, "UserOptions");

			AffinityMask?.ToXml(w, UniqId, options, "AffinityMask");

			ReplicationMaxTextSize?.ToXml(w, UniqId, options, "ReplicationMaxTextSize");

			MediaRetention?.ToXml(w, UniqId, options, "MediaRetention");

			CostThresholdForParallelism?.ToXml(w, UniqId, options, "CostThresholdForParallelism");

			// Each option is written by its own ConfigProperty.ToXml with the literal name passed
			// in, so the element name in the output comes from this string and not from the
			// wrapper.
			MaxDegreeOfParallelism?.ToXml(w, UniqId, options, "MaxDegreeOfParallelism");

			MinMemoryPerQuery?.ToXml(w, UniqId, options, "MinMemoryPerQuery");

			QueryWait?.ToXml(w, UniqId, options, "QueryWait");

			MinServerMemory?.ToXml(w, UniqId, options, "MinServerMemory");

			MaxServerMemory?.ToXml(w, UniqId, options, "MaxServerMemory");

			QueryGovernorCostLimit?.ToXml(w, UniqId, options, "QueryGovernorCostLimit");

			LightweightPooling?.ToXml(w, UniqId, options, "LightweightPooling");

			ScanForStartupProcedures?.ToXml(w, UniqId, options, "ScanForStartupProcedures");

			Affinity64Mask?.ToXml(w, UniqId, options, "Affinity64Mask");

			AffinityIOMask?.ToXml(w, UniqId, options, "AffinityIOMask");

			TransformNoiseWords?.ToXml(w, UniqId, options, "TransformNoiseWords");

			PrecomputeRank?.ToXml(w, UniqId, options, "PrecomputeRank");

			ProtocolHandlerTimeout?.ToXml(w, UniqId, options, "ProtocolHandlerTimeout");

			IsSqlClrEnabled?.ToXml(w, UniqId, options, "IsSqlClrEnabled");

			RemoteDacConnectionsEnabled?.ToXml(w, UniqId, options, "RemoteDacConnectionsEnabled");

			CommonCriteriaComplianceEnabled?.ToXml(w, UniqId, options, "CommonCriteriaComplianceEnabled");

			ExtensibleKeyManagementEnabled?.ToXml(w, UniqId, options, "ExtensibleKeyManagementEnabled");

			DefaultBackupCompression?.ToXml(w, UniqId, options, "DefaultBackupCompression");

			FilestreamAccessLevel?.ToXml(w, UniqId, options, "FilestreamAccessLevel");

			OptimizeAdhocWorkloads?.ToXml(w, UniqId, options, "OptimizeAdhocWorkloads");

			AgentXPsEnabled?.ToXml(w, UniqId, options, "AgentXPsEnabled");

			AdHocDistributedQueriesEnabled?.ToXml(w, UniqId, options, "AdHocDistributedQueriesEnabled");

			XPCmdShellEnabled?.ToXml(w, UniqId, options, "XPCmdShellEnabled");

			SmoAndDmoXPsEnabled?.ToXml(w, UniqId, options, "SmoAndDmoXPsEnabled");

			SqlMailXPsEnabled?.ToXml(w, UniqId, options, "SqlMailXPsEnabled");

			DatabaseMailEnabled?.ToXml(w, UniqId, options, "DatabaseMailEnabled");

			OleAutomationProceduresEnabled?.ToXml(w, UniqId, options, "OleAutomationProceduresEnabled");

			ReplicationXPsEnabled?.ToXml(w, UniqId, options, "ReplicationXPsEnabled");

			WebXPsEnabled?.ToXml(w, UniqId, options, "WebXPsEnabled");

			BlockedProcessThreshold?.ToXml(w, UniqId, options, "BlockedProcessThreshold");

			Affinity64IOMask?.ToXml(w, UniqId, options, "Affinity64IOMask");

			DisallowResultsFromTriggers?.ToXml(w, UniqId, options, "DisallowResultsFromTriggers");

			FullTextCrawlBandwidthMin?.ToXml(w, UniqId, options, "FullTextCrawlBandwidthMin");

			FullTextCrawlBandwidthMax?.ToXml(w, UniqId, options, "FullTextCrawlBandwidthMax");

			FullTextNotifyBandwidthMin?.ToXml(w, UniqId, options, "FullTextNotifyBandwidthMin");

			FullTextNotifyBandwidthMax?.ToXml(w, UniqId, options, "FullTextNotifyBandwidthMax");

			InDoubtTransactionResolution?.ToXml(w, UniqId, options, "InDoubtTransactionResolution");

			FullTextCrawlRangeMax?.ToXml(w, UniqId, options, "FullTextCrawlRangeMax");

			ServerTriggerRecursionEnabled?.ToXml(w, UniqId, options, "ServerTriggerRecursionEnabled");

			UserInstanceTimeout?.ToXml(w, UniqId, options, "UserInstanceTimeout");

			// Last option written. A new option needs a line here, a matching read in InternalLoad
			// and its own getter before it round-trips through a snapshot.
			UserInstancesEnabled?.ToXml(w, UniqId, options, "UserInstancesEnabled");
		}

		/// <summary>
		/// Turns a getter's result into the encoded string ToXml writes as an attribute, and never
		/// lets the getter's exception escape.
		/// </summary>
		public string GetValueSafe<PropertyType>(Func<PropertyType> func)
		{
			try
			{
				var val = func.Invoke();
				// A null result is written as null rather than encoded. For a non-nullable value
				// type the comparison is always false, so this branch only applies to reference
				// and nullable types.
				if (val == null)
					return null;
				return XmlSerializationHelper.GetEncodedValue(val);
			}
			catch (Exception)
			{
				// On failure a reference or nullable type gives null, while a value type gives the
				// encoding of its default. For example, an int getter that throws is written as
				// the encoding of 0, and a bool getter as the encoding of false.
				if (default(PropertyType) == null)
					return null;
				return XmlSerializationHelper.GetEncodedValue(default(PropertyType));
			}
		}

		/// <summary>
		/// Returns whether a snapshot reader is available. The first time one is, it also reads
		/// every key this class knows about from that reader before returning.
		/// </summary>
		protected override bool InternalLoad(SnapReader reader, SnapOptions options)
		{
			// A null reader means live mode: returning false sends each getter to GetProperty.
			// m_loaded is left untouched, so a later FromXml can still trigger the load.
			if (reader == null)
				return false;
			if (!m_loaded)
			{
				// Set before any read, so that a getter called back during the reads below, or a
				// second caller, sees the load as started and does not begin it again. If a read
				// throws, the flag stays true and the load is not retried.
				m_loaded = true;
				// UniqId has to be read first. Every per-option read below passes it, and so do
				// the getters; reading it later would key those reads with the value it had
				// before.
				UniqId = XmlSerializationHelper.GetPropertyCached<int>(
					reader, this, options, "UniqId", false);
				// These header reads mirror the four attributes ToXml writes and use the reader
				// parameter. The getters for Urn, UserData, State and Name compute their values
				// without the reader.
				XmlSerializationHelper.GetPropertyObjectCached<Urn>(reader, this,
					options, "Urn", null);
				XmlSerializationHelper.GetPropertyCached<Object>(
					reader, this, options, "UserData", true);
				XmlSerializationHelper.GetPropertyCached<SQLState>(
					reader, this, options, "State", true);
				XmlSerializationHelper.GetPropertyCached<string>(
					reader, this, options, "Name", true);

				// Properties is read like the header values, without UniqId, whereas each option
				// below is read with UniqId through the Sub helper.
				XmlSerializationHelper.GetPropertyObjectCached<SqlPropertyCollection>(
					reader, this, options, "Properties", null);

				// The option reads use the m_reader field, while the header reads above use the
				// reader parameter. Every caller in this class passes m_reader, so both refer to
				// the same reader. The options are those passed in, which for a load started by a
				// getter are OptionsTemplateLazyLoad.
				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ContainmentEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"RecoveryInterval", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"AllowUpdates", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"UserConnections", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"Locks", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"OpenObjects", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"FillFactor", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"NestedTriggers", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"RemoteAccess", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"DefaultLanguage", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"DefaultTraceEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"CrossDBOwnershipChaining", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"MaxWorkerThreads", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"NetworkPacketSize", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ShowAdvancedOptions", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"RemoteProcTrans", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"C2AuditMode", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"DefaultFullTextLanguage", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"TwoDigitYearCutoff", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"IndexCreateMemory", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"PriorityBoost", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"RemoteLoginTimeout", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"RemoteQueryTimeout", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"CursorThreshold", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"SetWorkingSetSize", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"UserOptions", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"AffinityMask", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ReplicationMaxTextSize", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"MediaRetention", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"CostThresholdForParallelism", null);

				// Same pattern for each remaining option: one read per name, in the order ToXml
				// writes them, with the literal matching the one in that option's getter.
				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"MaxDegreeOfParallelism", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"MinMemoryPerQuery", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"QueryWait", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"MinServerMemory", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"MaxServerMemory", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"QueryGovernorCostLimit", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"LightweightPooling", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ScanForStartupProcedures", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"Affinity64Mask", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"AffinityIOMask", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"TransformNoiseWords", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"PrecomputeRank", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ProtocolHandlerTimeout", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"IsSqlClrEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"RemoteDacConnectionsEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"CommonCriteriaComplianceEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ExtensibleKeyManagementEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"DefaultBackupCompression", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"FilestreamAccessLevel", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"OptimizeAdhocWorkloads", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"AgentXPsEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"AdHocDistributedQueriesEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"XPCmdShellEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"SmoAndDmoXPsEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"SqlMailXPsEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"DatabaseMailEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"OleAutomationProceduresEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ReplicationXPsEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"WebXPsEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"BlockedProcessThreshold", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"Affinity64IOMask", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"DisallowResultsFromTriggers", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"FullTextCrawlBandwidthMin", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"FullTextCrawlBandwidthMax", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"FullTextNotifyBandwidthMin", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"FullTextNotifyBandwidthMax", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"InDoubtTransactionResolution", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"FullTextCrawlRangeMax", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"ServerTriggerRecursionEnabled", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"UserInstanceTimeout", null);

				XmlSerializationHelper.GetPropertyObjectCachedSub<ConfigProperty>(m_reader, this, UniqId, options,
					"UserInstancesEnabled", null);

			}
			// Returns true whether or not this call did the loading, so once a reader is set every
			// getter takes the snapshot branch on every read.
			return true;
		}

		/// <summary>
		/// Live-mode constructor: it hands the SMO object and parent to the base and sets no
		/// reader, so the getters read from the SMO object until FromXml attaches one.
		/// </summary>
		internal Configuration(Microsoft.SqlServer.Management.Smo.Configuration OriginalObject, SqlObjectBase Parent)
			: base(OriginalObject, Parent)
		{
		}

		/// <summary>
		/// Builds an instance with no SMO object and no parent. Such an instance gets its values
		/// when FromXml attaches a reader; after that InternalLoad returns true and every getter
		/// takes the snapshot branch.
		/// </summary>
		public Configuration()
			: base(null, null)
		{
		}
	}
}
