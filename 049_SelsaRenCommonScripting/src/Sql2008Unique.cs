#region Using

using System;
using System.Xml;

#endregion

namespace SelsaRen.Common.Scripting
{
    /// <summary>
    /// Class that represents SQL2008 Unique
    /// </summary>
    public class Sql2008Unique : Sql2005Unique, ISql2008IndexedConstraint
    {
        #region Fields

        /// <summary>
        /// Filegroup is default for this index
        /// </summary>
        [XmlSerializable]
        bool fileGroupIsDefault;

        /// <summary>
        /// WHERE clause for filtered indexes in SQL 2008.
        /// </summary>
        protected string filterDefinition = string.Empty;

        /// <summary>
        /// Holds collection of physical partitions
        /// </summary>
        protected Sql2008PhysicalPartitionsCollection physicalPartitions = new Sql2008PhysicalPartitionsCollection();

        #endregion fields
        #region Constructor

        /// <summary>
        /// Public class constructor
        /// </summary>
        public Sql2008Unique()
        {
            // Partitions restored from XML go through AddToPartitions, which sets Formater and
            // Parent on each one.
            physicalPartitions.OnAddToCollection2 += AddToPartitions;
        }

        #endregion

        #region Properties overrides

        /// <summary>
        /// Represents filter definition for indexes
        /// </summary>
        [XmlSerializable]
        public string FilterDefinition
        {
            get
            {
                return filterDefinition;
            }

            set
            {
                filterDefinition = value;
            }
        }

        /// <summary>
        /// Represents partitions belonging to this index
        /// </summary>
        [XmlSerializableMember]
        public SubObjectsCollection PhysicalPartitions
        {
            get { return physicalPartitions; }
        }

        /// <summary>
        /// Return default state of filegroup
        /// </summary>
        internal bool FileGroupIsDefault
        {
            // A real filegroup's IsDefault overrides the stored flag. The flag only matters, and
            // can only be set, while FileGroup is null.
            get
            {
                if (FileGroup == null)
                    return fileGroupIsDefault;

                return FileGroup.IsDefault;
            }
            set
            {
                if (FileGroup == null)
                    fileGroupIsDefault = value;
            }
        }


        #endregion Property overrides

        #region Public Methods

        /// <summary>
        /// Add physical partition
        /// </summary>
        /// <param name="physicalPartitions">Physical partition</param>
        public void AddPartition(Sql2008Partition physicalPartitions)
        {
            // Partitions are keyed by PartitionNumber, so a duplicate number is ignored and the
            // first one added is kept.
            if (!this.physicalPartitions.Contains(physicalPartitions.PartitionNumber))
            {
                this.physicalPartitions.Add(physicalPartitions.PartitionNumber, physicalPartitions);
            }
        }

        internal virtual Sql2008Partition CreatePartition() => new Sql2008Partition();
        /// <summary>
        /// Add subobject from xml node
        /// column from xml node
        /// </summary>
        /// <param name="objectToAdd">Object to be added.</param>
        /// <param name="xmlReader">Input Xml reader</param>
        /// <returns>Object added</returns>
        private object AddToPartitions(object objectToAdd, XmlReader xmlReader)
        {
            // A partition takes this constraint's Parent rather than the constraint itself, so
            // partitions attach to the owning object.
            Sql2008Partition partition = objectToAdd as Sql2008Partition ?? CreatePartition();

            partition.Formater = Formater;
            partition.Parent = Parent;

            partition.FromXml(xmlReader);

            AddPartition(partition);

            return partition;
        }

        #endregion Public Methods

        #region Private and Protected Methods
        internal override SqlIndexColumn CreateIndexColumn() => new Sql2008IndexColumn();
        #endregion Private and Protected Methods
        internal override string DataCompressionOption()
        {
            // Compression options are scripted only from 2008 R2 compatibility; earlier targets
            // get an empty string.
            if (Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008R2)
            {
                physicalPartitions.Formater = Formater;

                // Per-filegroup output is requested unless there is exactly one partition on a
                // known, default filegroup. For example, 1 partition with FileGroupId 3 and the
                // default filegroup gives false, while 2 partitions give true.
                bool onFileGroup = physicalPartitions.Count != 1 || this.FileGroupId <= 0 || !this.FileGroupIsDefault;

                return physicalPartitions.DataCompressionOption(onFileGroup);
            }

            return string.Empty;
        }


    }
}
