// Stand-in for the Actipro SyntaxEditor dynamic language's lexical states (not served on NuGet): the states of a language definition with their pattern groups (explicit words or regex patterns), read from the definition and edited by the callers.
using System.Collections.Generic;
using System.Linq;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
	public enum LexicalPatternType
	{
		Explicit,
		Regex
	}

	public class LexicalPattern
	{
		public LexicalPattern(string pattern)
		{
			Pattern = pattern;
		}

		public string Pattern { get; set; }
	}

	public class LexicalPatternGroup : List<LexicalPattern>
	{
		public LexicalPatternGroup(LexicalPatternType patternType, string tokenKey, HighlightingStyle highlightingStyle)
		{
			PatternType = patternType;
			TokenKey = tokenKey;
			HighlightingStyle = highlightingStyle;
		}

		public string Key { get; set; }

		public LexicalPatternType PatternType { get; private set; }

		public string TokenKey { get; private set; }

		public HighlightingStyle HighlightingStyle { get; private set; }

		public string LookAheadPattern { get; set; }
	}

	public class LexicalPatternGroupCollection : List<LexicalPatternGroup>
	{
		public bool Contains(string key)
		{
			return this.Any(x => x.Key == key);
		}

		public LexicalPatternGroup this[string key]
		{
			get { return this.FirstOrDefault(x => x.Key == key); }
		}
	}

	public class DynamicLexicalState
	{
		public DynamicLexicalState(string key)
		{
			Key = key;
		}

		public string Key { get; private set; }

		public LexicalPatternGroupCollection LexicalPatternGroups { get; } = new LexicalPatternGroupCollection();
	}
}
