/*
 * Represents a Service Broker queue and scripts CREATE QUEUE and DROP QUEUE. For compatibility
 * levels below 2005, both return true without writing anything. ScriptCreate writes STATUS and
 * RETENTION, and adds an ACTIVATION block only when an activation procedure is named. It then
 * calls a poison-message hook, which is empty here and overridable, and writes an optional ON
 * filegroup clause. Authorization and the base create run last. FromXml provides a filegroup
 * object for deserialization to fill and discards it if its Id stays 0.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	public class Sql2005Queue : Sql2005SchemaScopedObject
	{
		private int maxReaders;
		private string activationProcedure = string.Empty;
		private int executeAsPrincipalId;
		private ISql2005DatabasePrincipal executeAsPrincipal;

		private bool isActivationEnabled;
		private bool isReceiveEnabled;
		private bool isEnqueueEnabled;
		private bool isRetentionEnabled;

		protected SqlFileGroup fileGroup;
		private string dataSpaceName = string.Empty;
		[XmlSerializable]
		private string executeAsPrincipalName;

		internal Sql2005Queue()
		{
			objectClass = SqlObjClass.Queue;
			InitOrder();
		}

		[XmlSerializable]
		public int MaxReaders
		{
			get
			{
				return maxReaders;
			}
			set
			{
				maxReaders = value;
			}
		} //MaxReaders
		
		[XmlSerializable]
		public string ActivationProcedure
		{
			get
			{
				return activationProcedure;
			}
			set
			{
				activationProcedure = value;
			}
		} //ActivationProcedure

		[XmlSerializable]
		public int ExecuteAsPrincipalId
		{
			get
			{
				return executeAsPrincipalId;
			}
			set
			{
				executeAsPrincipalId = value;
			}
		} //ExecuteAsPrincipalId
		
		public ISql2005DatabasePrincipal ExecuteAsPrincipal
		{
			get
			{
				return executeAsPrincipal;
			}
			set
			{
				executeAsPrincipal = value;
			}
		} //ExecuteAsPrincipal
		
		public string ExecuteAsPrincipalName
		{
			get
			{
				// An attached principal's name wins. Otherwise the stored name is returned, with
				// null mapped to an empty string.
				return executeAsPrincipal == null ? this.executeAsPrincipalName ?? string.Empty : executeAsPrincipal.Name;
			}
			set
			{
				// Ignored while a principal object is attached, because the getter would not read
				// the stored name.
				if(executeAsPrincipal == null)
				{
					this.executeAsPrincipalName = value;
				}
			}
		} //ExecuteAsPrincipalName

		[XmlSerializable]
		public bool IsActivationEnabled
		{
			get
			{
				return isActivationEnabled;
			}
			set
			{
				isActivationEnabled = value;
			}
		} //IsActivationEnabled
		
		[XmlSerializable]
		public bool IsReceiveEnabled
		{
			get
			{
				return isReceiveEnabled;
			}
			set
			{
				isReceiveEnabled = value;
			}
		} //IsReceiveEnabled
		
		[XmlSerializable]
		public bool IsEnqueueEnabled
		{
			get
			{
				return isEnqueueEnabled;
			}
			set
			{
				isEnqueueEnabled = value;
			}
		} //IsEnqueueEnabled
		
		[XmlSerializable]
		public bool IsRetentionEnabled
		{
			get
			{
				return isRetentionEnabled;
			}
			set
			{
				isRetentionEnabled = value;
			}
		} //IsRetentionEnabled

		[XmlSerializable]
		public string DataSpaceName
		{
			get
			{
				// An attached filegroup overrides dataSpaceName. The setter still writes the
				// field, but this getter does not return it while fileGroup is set.
				if (fileGroup != null)
				{
					return fileGroup.Name;
				}
				else
				{
					return dataSpaceName;
				}
			}
			set
			{
				dataSpaceName = value;
			}
		} //DataSpaceName

		[XmlSerializableMember]
		public SqlFileGroup FileGroup { get { return fileGroup; } set { fileGroup = value; } }

		public override string ObjectClassName
		{
			get
			{
				return "Queue";
			}
		} //ObjectClassName

		public override SqlObjClass ObjectClass
		{
			get
			{
				return SqlObjClass.Queue;
			}
		} //ObjectClass

		public override bool ScriptCreate(StreamWriter script)
		{
			// Below 2005 nothing is written and success is reported.
			if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
			{
				return true;
			}
            script.Write(Formater.ProcessSummary(ScriptActionType.Create, this));
			ScriptCheckBeforeCreate(script);
			script.Write("CREATE QUEUE {0}", QualifiedName);
			script.Write("{0}{1}WITH", Formater.Cr, Formater.Tab);
			// The queue-level STATUS comes from IsEnqueueEnabled; IsActivationEnabled only feeds
			// the STATUS inside ACTIVATION.
			script.Write("{0}{1}{2}STATUS = {3},", Formater.Cr, Formater.Tab, Formater.Tab, this.IsEnqueueEnabled ? "ON" : "OFF");
			// RETENTION has no trailing comma, because each optional clause after it starts with
			// its own comma.
			script.Write("{0}{1}{2}RETENTION = {3}", Formater.Cr, Formater.Tab, Formater.Tab, this.IsRetentionEnabled ? "ON" : "OFF");
			if(this.ActivationProcedure.Length > 0)
			{
				script.Write(",{0}{1}{2}ACTIVATION (", Formater.Cr, Formater.Tab, Formater.Tab);
				script.Write("{0}{1}{2}{3}STATUS = {4},", Formater.Cr, Formater.Tab, Formater.Tab, Formater.Tab, this.IsActivationEnabled ? "ON" : "OFF");
				// The procedure name is written as stored, without any quoting.
				script.Write("{0}{1}{2}{3}PROCEDURE_NAME = {4},", Formater.Cr, Formater.Tab, Formater.Tab, Formater.Tab, this.ActivationProcedure);
				script.Write("{0}{1}{2}{3}MAX_QUEUE_READERS = {4}", Formater.Cr, Formater.Tab, Formater.Tab, Formater.Tab, this.MaxReaders);
				// An ExecuteAsPrincipalId of -2 writes EXECUTE AS OWNER. Otherwise a non-empty
				// principal name is written SQL-quoted, and with no name the EXECUTE AS clause is
				// left out.
				if(this.ExecuteAsPrincipalId == -2)
				{
					script.Write(",{0}{1}{2}{3}EXECUTE AS {4}", Formater.Cr, Formater.Tab, Formater.Tab, Formater.Tab, "OWNER");
				}
				else
				{
					if (!String.IsNullOrEmpty(this.ExecuteAsPrincipalName))
					{
						script.Write(",{0}{1}{2}{3}EXECUTE AS {4}", Formater.Cr, Formater.Tab, Formater.Tab, Formater.Tab, Formater.SqlQuoted(this.ExecuteAsPrincipalName));
					}

				}
				script.Write("{0}{1}{2}{3})", Formater.Cr, Formater.Tab, Formater.Tab, Formater.Tab);
			}
			ScriptPoisonMessageHandling(script);
			// The ON clause needs a data space name, plus either file groups not being ignored or
			// IgnoreOptions being set.
			if (!String.IsNullOrEmpty(this.DataSpaceName) && ((!Formater.Options.IgnoreFileGroups) || Formater.Options.IgnoreOptions))
			{
				script.Write("{0}ON {1}", Formater.Cr, Formater.SquareQuoted(this.DataSpaceName));
			}
			script.Write(Formater.Delimiter);
			// Ownership is written after the CREATE delimiter. The base ScriptCreate result
			// becomes this method's result.
			AlterAuthorization(script);
			script.Flush();
			return base.ScriptCreate(script);
        }

        public override string ExistsStatement
        {
            get
            {
                return string.Format("EXISTS(SELECT * FROM sys.service_queues WHERE [object_id] = OBJECT_ID(N{0}))", Formater.SqlQuoted(QualifiedName));
            }
        }


		protected internal virtual void ScriptPoisonMessageHandling(StreamWriter script)
		{
		}

		public override bool ScriptDrop(StreamWriter script)
		{
			if (Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2005)
			{
				return true;
			}
            // The compatibility check comes before the base drop. A false result from the base
            // drop stops the DROP QUEUE statement.
            if (!base.ScriptDrop(script))
                return false;

            script.Write(Formater.ProcessSummary(ScriptActionType.Drop, this));
            ScriptCheckBeforeDrop(script);
			script.Write("DROP QUEUE {0}", QualifiedName);
			script.Write(Formater.Delimiter);
			script.Flush();
			return true;
		}

		public override void FromXml(XmlReader xmlReader)
		{
			// Gives base.FromXml an existing filegroup object to populate.
			if (fileGroup == null)
			{
				fileGroup = CreateFileGroup();
			}
			base.FromXml(xmlReader);
			// An Id still 0 after reading means no filegroup was loaded, so the placeholder is
			// dropped and DataSpaceName falls back to its own field.
			if (fileGroup.Id == 0)
			{
				fileGroup = null;
			}
		}

		/// <summary>
		/// Overridable factory for the filegroup object that FromXml creates.
		/// </summary>
		internal virtual Sql2005FileGroup CreateFileGroup()
		{
			return (new Sql2005FileGroup());
		}
    }
}
