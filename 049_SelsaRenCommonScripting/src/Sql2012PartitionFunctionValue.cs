using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Class, that encapsulates Partition Function Value
	/// </summary>
    public class Sql2012PartitionFunctionValue : Sql2008PartitionFunctionValue
	{
		/// <summary>
		/// Prevent constructing this instance outside the assembly
		/// </summary>
		internal Sql2012PartitionFunctionValue() : base()
		{
		}
	}
}
