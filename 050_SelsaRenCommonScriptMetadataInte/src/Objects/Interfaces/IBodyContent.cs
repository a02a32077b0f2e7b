namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// 'Algroups' all objects that have body definition
	/// </summary>
	internal interface IBodyContent
	{
		/// <summary>
		/// Current object's body definition
		/// </summary>
		string Definition { get; set; }
	}
}
