using System;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Garbages.Types;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Properties;


namespace SelsaRen.Common.GrammarParser.Garbages
{
  /// <summary>
  /// One run of a single whitespace or line break character repeated Length times; Text rebuilds it
  /// on each call.
  /// </summary>
  public class GarbageCharSequence 
  {
    #region Data Members

    private readonly char m_symbol;
    private int m_length;

    #endregion 

    #region Constructors, Destructor

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="symbol">Symbol type</param>
    /// <param name="length">Length</param>
    /// <since>3.0.1</since>
    public GarbageCharSequence(char symbol, int length)
    {
      // Only tab, line feed, carriage return and space are accepted; anything else throws
      // InvalidArgumentException with the character as the format argument.
      if (symbol != '\t' 
        && symbol != '\n'
        && symbol != '\r'
        && symbol != ' ')
      {
        throw new InvalidArgumentException(Resources.WRONGCHARTOINITIALIZE, symbol);
      }

      m_symbol = symbol;
      // Length is not checked; a zero or negative value makes Text throw, and a zero length makes
      // IsLineBreak false.
      m_length = length;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="garbageType">Garbage type</param>
    /// <param name="length">Length</param>
    /// <since>3.0.1</since>
    public GarbageCharSequence(GarbageType garbageType, int length)
      : this((char)garbageType, length)
    {
    }
    #endregion

    #region Properties

    /// <summary>
    /// Gets the type of the symbol.
    /// </summary>
    /// <since>3.0.1</since>
    public char CharSymbol
    { 
      get { return m_symbol; } 
    }

    /// <summary>
    /// Gets the length.
    /// </summary>
    /// <since>3.0.1</since>
    public int Length
    { 
      get { return m_length; } 
    }

    /// <summary>
    /// Gets the text.
    /// </summary>
    /// <since>3.0.1</since>
    public string Text
    {
      get
      {
        return new string(m_symbol, m_length);
      }
    }

    /// <summary>
    /// Gets a value indicating whether the symbol is line break.
    /// </summary>
    /// <value><c>true</c> if this instance is line break; otherwise, <c>false</c>.</value>
    /// <since>3.0.4</since>
    public bool IsLineBreak
    {
      get
      {
        // A line break run counts only when it has at least one character.
        return (m_symbol == '\n' || m_symbol == '\r') && m_length > 0;
      }
    }

    #endregion 

    #region Methods

    /// <summary>
    /// Adds the next (after m_length) garbage symbol.
    /// </summary>
    /// <since>3.0.1</since>
    public void Add()
    {
      // Grows the run by one character of the same symbol; the symbol itself never changes after
      // construction.
      m_length++;
    }

    /// <summary>
    /// Creates a new object that is a copy of the current instance.
    /// </summary>
    /// <returns>A new object that is a copy of this instance.</returns>
    /// <since>3.0.4</since>
    public object Clone()
    {
      return new GarbageCharSequence(m_symbol, m_length);
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/> for debugging purpose.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    /// <since>3.0.68</since>
    public override string ToString()
    {
      return StringHelper.GetPrintableText(Text);
    }

    #endregion 
  }
}
