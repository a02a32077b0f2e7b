namespace SelsaRen.Defrag.Shared.Data
{
	/// <summary>
	/// Repository entity: a key/value setting.
	/// </summary>
	public class Setting : IEntityBase
	{
		public int Id { get; set; }

		public string Key { get; set; }

		public string Value { get; set; }
	}
}
