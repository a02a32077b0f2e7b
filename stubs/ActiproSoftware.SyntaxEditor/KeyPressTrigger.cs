// Stand-in for the Actipro SyntaxEditor key-press trigger (not served on NuGet): a trigger the editor raises when its character is typed.
using System.Collections.Generic;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace ActiproSoftware.SyntaxEditor
{
	public class KeyPressTrigger : Trigger
	{
		public KeyPressTrigger(string key, bool requireNonWordAfterWord, char character) : base(key)
		{
			Character = character;
		}

		public char Character { get; private set; }

		public List<DynamicLexicalState> ValidLexicalStates { get; } = new List<DynamicLexicalState>();
	}

	public class TriggerCollection : List<Trigger>
	{
	}
}
