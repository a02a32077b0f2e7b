using System.Globalization;
using System.IO;
using System.Xml;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// SQL Server 2008 table: adds physical partitions, lock escalation, change tracking and change
	/// data capture to the 2005 table.
	/// </summary>
	public class Sql2008Table : Sql2005Table, ISql2008Object
	{
		private readonly SubObjectsCollection physicalPartitions = new SubObjectsCollection("PhysicalPartitions");
		private readonly ObjectsCollection cdcInformations = new ObjectsCollection("CDCInformations");
		private string lockEscalation = string.Empty;
		private bool changeTrackingEnabled;
		private bool trackColumnsUpdatedEnabled;
		private bool isCDCEnabled;
		private bool fileGroupIsDefault;

		public Sql2008Table()
		{
			PhysicalPartitions.OnAddToCollection2 += new OnAddToCollectionDelegate2(AddToPartitions);
		}

		[XmlSerializableMember]
		public SubObjectsCollection PhysicalPartitions
		{
			get { return physicalPartitions; }
		}

		public ObjectsCollection CDCInformations
		{
			get { return cdcInformations; }
		}

		/// <summary>
		/// LOCK_ESCALATION of the table (TABLE, AUTO or DISABLE); empty when not loaded.
		/// </summary>
		[XmlSerializableAttribute]
		public string LockEscalation
		{
			get { return lockEscalation; }
			set { lockEscalation = value ?? string.Empty; }
		}

		[XmlSerializableAttribute]
		public bool ChangeTrackingEnabled
		{
			get { return changeTrackingEnabled; }
			set { changeTrackingEnabled = value; }
		}

		[XmlSerializableAttribute]
		public bool TrackColumnsUpdatedEnabled
		{
			get { return trackColumnsUpdatedEnabled; }
			set { trackColumnsUpdatedEnabled = value; }
		}

		[XmlSerializableAttribute]
		public bool IsCDCEnabled
		{
			get { return isCDCEnabled; }
			set { isCDCEnabled = value; }
		}

		[XmlSerializableAttribute]
		public bool FileGroupIsDefault
		{
			get { return fileGroupIsDefault; }
			set { fileGroupIsDefault = value; }
		}

		public string FileStreamFileGroup
		{
			get { return FileStreamGroupName; }
		}

		internal virtual Sql2008CDCInformation CreateCdcInformation()
		{
			return new Sql2008CDCInformation();
		}

		internal virtual Sql2008Partition CreatePartition()
		{
			return new Sql2008Partition();
		}

		public void AddPartition(Sql2008Partition partition)
		{
			partition.Parent = this;
			partition.Formater = Formater;
			PhysicalPartitions.Add(partition.PartitionNumber, partition);
		}

		private object AddToPartitions(object objectToAdd, XmlReader xmlReader)
		{
			Sql2008Partition partition = objectToAdd as Sql2008Partition ?? CreatePartition();
			partition.Formater = Formater;
			partition.Parent = this;
			partition.FromXml(xmlReader);
			AddPartition(partition);
			return partition;
		}

		public void AddCDCInformation(Sql2008CDCInformation information)
		{
			CDCInformations[information.CaptureInstance ?? string.Empty] = information;
		}

		public Sql2008CDCInformation GetCDCInformationById(int objectId)
		{
			foreach (Sql2008CDCInformation information in CDCInformations)
				if (information.ObjectId == objectId)
					return information;
			return null;
		}

		public override bool ScriptCreate(StreamWriter script)
		{
			if (!base.ScriptCreate(script))
				return false;
			ScriptTableOptions2008(script);
			return true;
		}

		public override bool ScriptCreate(StreamWriter script, out string foreignKeyPart)
		{
			if (!base.ScriptCreate(script, out foreignKeyPart))
				return false;
			ScriptTableOptions2008(script);
			return true;
		}

		/// <summary>
		/// Writes the table options that CREATE TABLE cannot hold: a lock escalation other than the
		/// default TABLE, change tracking (unless IgnoreChangeTracking) and change data capture.
		/// </summary>
		protected virtual void ScriptTableOptions2008(StreamWriter script)
		{
			if (StopScriptSystemObject || Formater.Options.ScriptCompatibility < ScriptCompatibilityLevel.Sql2008R2 && !IsScriptForAzure)
				return;
			if (!string.IsNullOrEmpty(LockEscalation) && !string.Equals(LockEscalation, "TABLE", System.StringComparison.OrdinalIgnoreCase))
			{
				script.Write(string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} SET (LOCK_ESCALATION = {1})", QualifiedName, LockEscalation.ToUpperInvariant()));
				script.Write(Formater.Delimiter);
			}
			if (ChangeTrackingEnabled && !Formater.Options.IgnoreChangeTracking)
			{
				script.Write(string.Format(CultureInfo.InvariantCulture, "ALTER TABLE {0} ENABLE CHANGE_TRACKING WITH (TRACK_COLUMNS_UPDATED = {1})", QualifiedName, TrackColumnsUpdatedEnabled ? "ON" : "OFF"));
				script.Write(Formater.Delimiter);
			}
			if (IsCDCEnabled && !IsScriptForAzure)
			{
				foreach (Sql2008CDCInformation information in CDCInformations)
				{
					information.ScriptEnable(script, this);
				}
			}
			script.Flush();
		}
	}
}
