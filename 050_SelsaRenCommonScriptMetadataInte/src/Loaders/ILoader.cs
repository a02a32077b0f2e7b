using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
	/// <summary>Basic interface for object loader</summary>
	internal interface ILoader
	{
		/// <summary>Load SQL script for given object</summary>
		/// <param name="root">SQL script that creates the object</param>
		void LoadObject(NonterminalToken root);
	}

	/// <summary>
	/// Interface for object loader whose loaded client can get loaded information
	/// </summary>
	internal interface ILoaderEx : ILoader
	{
		/// <summary>Gets loaded data</summary>
		/// <param name="root">SQL script that creates the object</param>
		Objects.DataObject GetDataObject(NonterminalToken root);
	}
}
