using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Properties;

namespace SelsaRen.Common.GrammarParser.Garbages
{
	/// <summary>
	/// A run of one repeated whitespace character: only tab, line feed, carriage return or space,
	/// stored as the character and a repeat count.
	/// </summary>
	public class GarbageCharSequence
	{
		/// <summary>
		/// Constructs a new instance of <see cref="GarbageCharSequence"/> class.
		/// </summary>
		/// <param name="symbol">Garbage symbol (new line, tab, etc.).</param>
		/// <param name="length">The number of times the symbol is repeated.</param>
		public GarbageCharSequence(char symbol, int length)
		{
			// Any other character is rejected here, so CharSymbol is always one of these four.
			if (symbol != '\t' && symbol != '\n' && symbol != '\r' && symbol != ' ')
			{
				throw new InvalidArgumentException(Resources.WRONGCHARTOINITIALIZE, symbol);
			}
			CharSymbol = symbol;
			Length = length;
		}

		/// <summary>
		/// The enum value is cast straight to a char, so it must equal one of the four accepted
		/// characters or the other constructor throws.
		/// </summary>
		public GarbageCharSequence(GarbageType garbageType, int length) : this((char) garbageType, length)
		{
		}

		#region Properties

		/// <summary>
		/// Gets symbol of garbage character sequence.
		/// </summary>
		public char CharSymbol
		{
			get;
		}

		/// <summary>
		/// Gets value that indicates whether garbage is line break.
		/// </summary>
		public bool IsLineBreak
		{
			get
			{
				// A run of zero line feeds does not count as a line break.
				return (CharSymbol == '\n' || CharSymbol == '\r') && Length > 0;
			}
		}

		/// <summary>
		/// Gets length of garbage symbols in sequence.
		/// </summary>
		public int Length
		{
			get;
			private set;
		}

		/// <summary>
		/// Gets text of symbol sequence.
		/// </summary>
		public string Text
		{
			get
			{
				return new string(CharSymbol, Length);
			}
		}

		#endregion

		#region Methods

		/// <summary>
		/// Adds character into sequence.
		/// </summary>
		public void Add()
		{
			// Grows the run by one more copy of the same character; the character itself never
			// changes.
			Length++;
		}

		public object Clone()
		{
			return new GarbageCharSequence(CharSymbol, Length);
		}

		public override string ToString()
		{
			// Whitespace is shown escaped, so a run of two spaces prints as \x20\x20.
			return StringHelper.GetPrintableText(Text);
		}

		#endregion
	}
}
