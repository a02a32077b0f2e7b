namespace SelsaRen.Defrag.UI.Controls
{
	/// <summary>
	/// Contract for objects that supports SQL object context.
	/// This is used to get and set selected object on control that implements it
	/// </summary>
	public interface ISupportsSqlObjectContext
	{
		/// <summary>
		/// Returns a object that represent selected row
		/// </summary>
		SqlObjectInfo TargetObjectInfo { get; set; }
	}
}
