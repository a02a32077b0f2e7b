// Stand-in for the Actipro SyntaxEditor dynamic language (not served on NuGet): a language read from its XML definition, with its lexical states and pattern groups, styles and key-press triggers.
using System.IO;

namespace ActiproSoftware.SyntaxEditor.Addons.Dynamic
{
	public class DynamicSyntaxLanguage : SyntaxLanguage
	{
		public static DynamicSyntaxLanguage LoadFromXml(Stream stream, int encryptionKey)
		{
			using (var reader = new StreamReader(stream))
			{
				var language = new DynamicSyntaxLanguage { Definition = reader.ReadToEnd() };
				language.ReadStates();
				return language;
			}
		}

		public bool IsUpdating { get; set; }

		public HighlightingStyleCollection HighlightingStyles { get; } = new HighlightingStyleCollection();

		public System.Collections.Generic.List<DynamicLexicalState> LexicalStates { get; } = new System.Collections.Generic.List<DynamicLexicalState>();

		public DynamicLexicalState DefaultLexicalState
		{
			get { return LexicalStates.Count > 0 ? LexicalStates[0] : null; }
		}

		public TriggerCollection Triggers { get; } = new TriggerCollection();

		// the definition's states with their pattern groups: a group's PatternValue, or each word of its ExplicitPatterns, as its patterns
		private void ReadStates()
		{
			System.Xml.Linq.XElement root;
			try
			{
				root = System.Xml.Linq.XElement.Parse(Definition);
			}
			catch (System.Xml.XmlException)
			{
				return;
			}
			foreach (var stateElement in System.Linq.Enumerable.Where(root.Descendants(), x => x.Name.LocalName == "State"))
			{
				var state = new DynamicLexicalState((string)stateElement.Attribute("Key"));
				foreach (var groupElement in System.Linq.Enumerable.Where(stateElement.Descendants(), x => x.Name.LocalName == "ExplicitPatternGroup" || x.Name.LocalName == "RegexPatternGroup"))
				{
					var group = new LexicalPatternGroup(groupElement.Name.LocalName == "RegexPatternGroup" ? LexicalPatternType.Regex : LexicalPatternType.Explicit, (string)groupElement.Attribute("TokenKey"), null);
					group.Key = (string)groupElement.Attribute("Key");
					if (groupElement.Attribute("PatternValue") != null)
						group.Add(new LexicalPattern((string)groupElement.Attribute("PatternValue")));
					foreach (var patterns in System.Linq.Enumerable.Where(groupElement.Elements(), x => x.Name.LocalName == "ExplicitPatterns"))
						foreach (string word in patterns.Value.Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
							group.Add(new LexicalPattern(word));
					state.LexicalPatternGroups.Add(group);
				}
				LexicalStates.Add(state);
			}
		}
	}
}
