namespace SelsaRen.QueryExecutionPlan.DataModel.Enums
{
	/// <summary>
	/// Layout of the plan diagram. The viewer names the layouts after their providers, the web API
	/// and the diagram builder by what they look like: both names stand for one layout.
	/// </summary>
	public enum ModeEnum
	{
		Normal,
		Alt1,
		Bus,
		Centered,
		Flipped,
		Regular = Normal,
		Default = Normal,
		Alternate = Alt1,
		Center = Centered,
		VMirror = Flipped,
	}
}
