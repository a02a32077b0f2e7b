/*
 * Statistics object extended with an optional filter definition; HasFilter is true whenever that
 * text is non-empty.
 */
namespace SelsaRen.Common.Scripting
{
	public class Sql2008Statistics : SqlStatistics
	{
		private string filterDefinition = string.Empty;

		[XmlSerializable]
		public string FilterDefinition
		{
			get { return filterDefinition; }
			set { filterDefinition = value; }
		}

		public bool HasFilter
		{
			get { return !string.IsNullOrEmpty(filterDefinition);  }
		}
	}
}
