/*
 * Four modes that control whether owners are included; IScriptingOptions.IncludingOwnersType holds
 * the one selected.
 */
namespace SelsaRen.Common.Scripting 
{
	public enum IncludingOwners
	{	
		Include,
		ExcludeAlways,
		ExcludeIfDifferentFromConnected,
		ExcludeIfDifferentFromDbo
	}
}
