/*
 * Collects summary lines, each tagged with a script action and either a top object or a
 * sub-object, and returns them as an array or as one string.
 */
using System.Collections;
using System.Collections.Generic;

namespace SelsaRen.Common.Scripting 
{
	public interface ISummaryCollection
	{
		void Add(string summary, ScriptActionType action, SqlObject topObject);
		void Add(string summary, ScriptActionType action, 
			SqlSubObject subObject);	
		int Count{get;}
		void Clear();
		System.Collections.IEnumerator GetEnumerator();
		string[] GetSummariesList();
		string GetSummaries();
	}
}
