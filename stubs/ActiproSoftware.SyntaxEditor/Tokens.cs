// Stand-in for the Actipro SyntaxEditor tokens (not served on NuGet): the document's text split into tokens by the loaded language definition (its scopes' start, default and end tokens, its word lists' tokens; other text is the state's default token), read backwards through a token stream.
using System.Collections.Generic;
using System.Linq;

namespace ActiproSoftware.SyntaxEditor
{
	public interface IToken
	{
		string Key { get; }

		int StartOffset { get; }

		int EndOffset { get; }
	}

	internal class Token : IToken
	{
		public string Key { get; set; }

		public int StartOffset { get; set; }

		public int EndOffset { get; set; }
	}

	public class TokenCollection
	{
		private readonly List<IToken> m_tokens;

		internal TokenCollection(List<IToken> tokens)
		{
			m_tokens = tokens;
		}

		public int Count
		{
			get { return m_tokens.Count; }
		}

		public IToken this[int index]
		{
			get { return m_tokens[index]; }
		}

		/// <summary>
		/// The index of the token holding the offset; -1 when none does
		/// </summary>
		public int IndexOf(int offset)
		{
			return m_tokens.FindIndex(x => x.StartOffset <= offset && offset < x.EndOffset);
		}
	}

	public class TokenStream
	{
		private readonly List<IToken> m_tokens;

		internal TokenStream(List<IToken> tokens, int position)
		{
			m_tokens = tokens;
			Position = position;
		}

		public int Position { get; set; }

		/// <summary>
		/// Moves back to the previous token and returns it
		/// </summary>
		public IToken ReadReverse()
		{
			Position--;
			return m_tokens[Position];
		}
	}

	public partial class Document
	{
		public TokenCollection Tokens
		{
			get { return new TokenCollection(Lex(Text)); }
		}

		public TokenStream GetTokenStream(int index)
		{
			return new TokenStream(Lex(Text), index);
		}

		public string GetTokenText(IToken token)
		{
			return Text.Substring(token.StartOffset, token.EndOffset - token.StartOffset);
		}

		private class TokenScope
		{
			public string Start;
			public string End;
			public string StartKey;
			public string DefaultKey;
			public string EndKey;
		}

		private List<IToken> Lex(string text)
		{
			var tokens = new List<IToken>();
			var words = new Dictionary<string, string>(System.StringComparer.OrdinalIgnoreCase);
			var scopes = new List<TokenScope>();
			string defaultKey = "DefaultToken";
			try
			{
				System.Xml.Linq.XElement root = System.Xml.Linq.XElement.Parse(LanguageDefinition);
				var states = root.Descendants().Where(x => x.Name.LocalName == "State").ToDictionary(x => (string)x.Attribute("Key"));
				System.Xml.Linq.XElement defaultState = states.Values.First();
				defaultKey = (string)defaultState.Attribute("TokenKey") ?? defaultKey;
				foreach (var group in defaultState.Descendants().Where(x => x.Name.LocalName == "ExplicitPatternGroup"))
				{
					var patterns = group.Elements().FirstOrDefault(x => x.Name.LocalName == "ExplicitPatterns");
					if (patterns != null)
						foreach (string word in patterns.Value.Split(new[] { ' ', '\t', '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries))
							words[word] = (string)group.Attribute("TokenKey");
				}
				foreach (var child in defaultState.Descendants().Where(x => x.Name.LocalName == "ChildState"))
				{
					System.Xml.Linq.XElement state = states[(string)child.Attribute("Key")];
					var groups = state.Descendants().Where(x => x.Name.LocalName.EndsWith("PatternGroup")).ToList();
					var start = groups.First(x => (string)x.Attribute("Type") == "StartScope");
					var end = groups.First(x => (string)x.Attribute("Type") == "EndScope");
					scopes.Add(new TokenScope
					{
						Start = (string)start.Attribute("PatternValue"),
						End = (string)end.Attribute("PatternValue") == "{LineTerminatorMacro}" ? "\n" : (string)end.Attribute("PatternValue"),
						StartKey = (string)start.Attribute("TokenKey"),
						DefaultKey = (string)state.Attribute("TokenKey"),
						EndKey = (string)end.Attribute("TokenKey")
					});
				}
			}
			catch (System.Exception e) when (e is System.Xml.XmlException || e is System.InvalidOperationException || e is System.Collections.Generic.KeyNotFoundException || e is System.NullReferenceException || e is System.ArgumentException)
			{
				words.Clear();
				scopes.Clear();
			}

			int plainStart = -1;
			int pos = 0;
			System.Action<int> flush = upTo =>
			{
				if (plainStart >= 0 && upTo > plainStart)
					tokens.Add(new Token { Key = defaultKey, StartOffset = plainStart, EndOffset = upTo });
				plainStart = -1;
			};
			while (pos < text.Length)
			{
				TokenScope scope = scopes.FirstOrDefault(x => string.CompareOrdinal(text, pos, x.Start, 0, x.Start.Length) == 0);
				if (scope != null)
				{
					flush(pos);
					int contentStart = pos + scope.Start.Length;
					tokens.Add(new Token { Key = scope.StartKey, StartOffset = pos, EndOffset = contentStart });
					int contentEnd = scope.End == "\n" ? text.IndexOfAny(new[] { '\r', '\n' }, contentStart) : text.IndexOf(scope.End, contentStart, System.StringComparison.Ordinal);
					if (contentEnd < 0)
						contentEnd = text.Length;
					if (contentEnd > contentStart)
						tokens.Add(new Token { Key = scope.DefaultKey, StartOffset = contentStart, EndOffset = contentEnd });
					pos = contentEnd;
					if (contentEnd < text.Length)
					{
						int endLength = scope.End == "\n" ? (text[contentEnd] == '\r' && contentEnd + 1 < text.Length && text[contentEnd + 1] == '\n' ? 2 : 1) : scope.End.Length;
						tokens.Add(new Token { Key = scope.EndKey, StartOffset = contentEnd, EndOffset = contentEnd + endLength });
						pos = contentEnd + endLength;
					}
					continue;
				}
				if (char.IsLetter(text[pos]) || text[pos] == '_' || text[pos] == '@')
				{
					int end = pos;
					while (end < text.Length && (char.IsLetterOrDigit(text[end]) || "_@#$".IndexOf(text[end]) >= 0))
						end++;
					string key;
					if (words.TryGetValue(text.Substring(pos, end - pos), out key))
					{
						flush(pos);
						tokens.Add(new Token { Key = key, StartOffset = pos, EndOffset = end });
					}
					else if (plainStart < 0)
						plainStart = pos;
					pos = end;
					continue;
				}
				if (plainStart < 0)
					plainStart = pos;
				pos++;
			}
			flush(text.Length);
			return tokens;
		}
	}
}
