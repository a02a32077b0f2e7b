namespace SelsaRen.Trigger.Core
{
	/// <summary>
	/// Represents lookup relationship between base and target table.
	/// </summary>
	public class LookupRelationship  
	{
		[Intellisence()]
		public string BaseColumn = string.Empty;
		[Intellisence()]
		public string RelatedColumn = string.Empty;
		public LookupRelationship()
		{
		}

	}
}
