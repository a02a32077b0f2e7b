/*
 * Lets an object write its create and drop scripts to a stream and be matched against another
 * object.
 */
using System.IO;
using SelsaRen.Common.Scripting.Metadata;

namespace SelsaRen.Common.Scripting 
{
	public interface IScriptableObject
	{
		bool ScriptCreate(StreamWriter script);
		bool ScriptDrop(StreamWriter script);
		bool Matches(object obj);
		bool Matched { get; set; }
	}
}
