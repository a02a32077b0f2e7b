/*
 * Sql2008-level primary key carrying a filter definition, a filegroup-default flag and a
 * collection of physical partitions. The partitions are loaded from XML through AddToPartitions in
 * the same way Sql2008Index loads its own. ScriptOptions extends the 2005 option list with
 * DATA_COMPRESSION text from the partition collection at Sql2008 or above.
 */
using System;

namespace SelsaRen.Common.Scripting
{
	public class Sql2008PrimaryKey : Sql2005PrimaryKey, ISql2008IndexedConstraint 
    {
		#region Fields

		/// <summary>
		/// Read by FileGroupIsDefault only while FileGroup is null.
		/// </summary>
		[XmlSerializable]
		private bool fileGroupIsDefault;

		protected string filterDefinition = string.Empty;

		protected Sql2008PhysicalPartitionsCollection physicalPartitions = new Sql2008PhysicalPartitionsCollection();

		#endregion Fields

		#region Constructor
		public Sql2008PrimaryKey()
		{
			physicalPartitions.OnAddToCollection2 += AddToPartitions;
		}
		#endregion

		#region Properties

		public string FilterDefinition
		{
			get { return this.filterDefinition; }
			set { this.filterDefinition = value; }
		}

		[XmlSerializableMember]
		public SubObjectsCollection PhysicalPartitions
		{
			get { return physicalPartitions; }
		}

		internal bool FileGroupIsDefault
		{
			get { return FileGroup == null ? fileGroupIsDefault : FileGroup.IsDefault; }
			set { if (FileGroup == null) fileGroupIsDefault = value; }
		}
		#endregion Properties

		#region Implementation Methods
		/// <summary>
		/// The first partition with a given number wins; later duplicates are ignored.
		/// </summary>
		public void AddPartition(Sql2008Partition physicalPartitions)
		{
			if (!this.physicalPartitions.Contains(physicalPartitions.PartitionNumber))
			{
				this.physicalPartitions.Add(physicalPartitions.PartitionNumber, physicalPartitions);
			}
		}

		#endregion Methods

		#region Sql2008PrimaryKey Specific Methods
		internal virtual Sql2008Partition CreatePartition()
		{
			return new Sql2008Partition();
		}

		/// <summary>
		/// XML callback: it reuses or creates the partition, gives it this key's Formater and
		/// Parent, reads it from XML, then files it by number.
		/// </summary>
		private object AddToPartitions(object objectToAdd, System.Xml.XmlReader xmlReader)
		{
			Sql2008Partition newSql2008Partition = (objectToAdd as Sql2008Partition) ?? CreatePartition();
			newSql2008Partition.Formater = this.Formater;
			newSql2008Partition.Parent = this.Parent;
			newSql2008Partition.FromXml(xmlReader);
			AddPartition(newSql2008Partition);

			return newSql2008Partition;
		}
		#endregion

		#region Sql2005IndexSubObject Specific
		internal override SqlIndexColumn CreateIndexColumn()
		{
			return new Sql2008IndexColumn();
		}
		#endregion

		#region Database operation
        protected override string ScriptOptions()
        {
            // Starts from the 2005 options, so compression is appended after them with a comma.
            System.Text.StringBuilder sbOpt = new System.Text.StringBuilder(base.ScriptOptions());

            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008)
            {
                physicalPartitions.Formater = Formater;
                //Include partition number if only there are more then 1 partition or no filegrups available
                physicalPartitions.Formater = Formater;
                // Partition numbers are left out only for a single partition on a default
                // filegroup with an id above 0. Example: one partition on default filegroup 1
                // gives a plain DATA_COMPRESSION = PAGE. Two partitions, or a non-default
                // filegroup, allow ON PARTITIONS.
                bool bIncludePartitionNumber =
                    ((physicalPartitions.Count == 1 && FileGroupId > 0 && FileGroupIsDefault) == false) ? true : false;
                string dataCompression = physicalPartitions.DataCompressionOption(bIncludePartitionNumber);
                if (!string.IsNullOrEmpty(dataCompression))
                {
                    sbOpt.AppendFormat(", {0}", dataCompression);
                }
            }

            return sbOpt.ToString();
        }

		#endregion
	}
}
