namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for ISqlTriggeredObject.
	/// </summary>
	public interface ISqlTriggeredObject
	{
		/// <summary>
		/// Objects that own triggers.
		/// </summary>
		bool HasTriggers {get;set;}
		ObjectsCollection Triggers{get;}		
	}
}
