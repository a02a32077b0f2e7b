namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Microsoft Sql2008 object Index partition.
	/// </summary>
	public class Sql2008Partition : SqlSubObject
	{
		#region Fields

		/// <summary>
		/// This is also the key in Sql2008PhysicalPartitionsCollection, so it should not change
		/// after the partition is added.
		/// </summary>
		private int partitionNumber = 0;

		/// <summary>
		/// Compared case-insensitively with NONE; any other value is scripted as DATA_COMPRESSION.
		/// </summary>
		private string dataCompression = string.Empty;

		#endregion Fields 

		#region Constructor
		public Sql2008Partition()
		{}
		#endregion

		#region Properties.
		/// <summary>
		/// Index partition number.
		/// </summary>
		[XmlSerializable]
		public int PartitionNumber
		{
			get { return partitionNumber; }
			set { partitionNumber = value; }
		}

		[XmlSerializable]
		public string DataCompression
		{
			get { return dataCompression; }
			set { dataCompression = value; }
		}

		/// <summary>
		/// Sql2008Partition's class name
		/// </summary>
		public override string ObjectClassName
		{
			get { return "Partition"; }
		}
		#endregion Properties
    }
}
