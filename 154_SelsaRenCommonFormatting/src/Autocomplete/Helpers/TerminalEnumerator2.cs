/*
 * Extends the terminal enumerator with a flag that tells whether the current terminal starts a
 * line. The flag is set from the terminal that came before it and is saved on a stack alongside
 * the base recovery points, so a rollback restores it.
 */
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers
{
	internal class TerminalEnumerator2 : TerminalEnumerator
	{
		#region Fields

		/// <summary>
		/// Holds one entry per open recovery point. Each Add must be matched by one Commit or
		/// Rollback, or Pop throws on an empty stack.
		/// </summary>
		private readonly Stack<bool> terminalOnNewLineStack = new Stack<bool>();
		#endregion

		#region Constructors and destructors

		internal TerminalEnumerator2(string text, Location baseLocation) : base(text, baseLocation)
		{
			// The first terminal counts as being on a new line.
			TerminalOnNewLine = true;
		}

		#endregion

		#region Properties

		internal bool TerminalOnNewLine
		{
			get;
			private set;
		}

		#endregion

		#region Methods

		public override bool MoveNext()
		{
			// Current is still the previous terminal here. Symbol 2 sets the flag only when its
			// text holds CR or LF and otherwise leaves it unchanged, symbol 4 always sets it, and
			// any other symbol clears it.
			if (Current != null)
			{
				switch (Current.Symbol.Index)
				{
					case 2:
						if (Current.Text.IndexOfAny(new char[] { '\r', '\n' }) >= 0)
						{
							TerminalOnNewLine = true;
						}
						break;
					case 4:
						TerminalOnNewLine = true;
						break;
					default:
						TerminalOnNewLine = false;
						break;
				}
			}

			return base.MoveNext();
		}

		public override void Reset()
		{
			base.Reset();
			TerminalOnNewLine = true;
		}

		internal override void AddRecoveryPoint()
		{
			base.AddRecoveryPoint();
			// Pushed after the base call so the saved flag pairs with the recovery point just
			// added.
			terminalOnNewLineStack.Push(TerminalOnNewLine);
		}

		internal override void CommitToRecoveryPoint()
		{
			base.CommitToRecoveryPoint();
			terminalOnNewLineStack.Pop();
		}

		internal override void RollbackToRecoveryPoint()
		{
			base.RollbackToRecoveryPoint();
			// Restores the flag saved when the recovery point was added, matching the rolled-back
			// position.
			TerminalOnNewLine = terminalOnNewLineStack.Pop();
		}
		#endregion
	}
}
