using System;

namespace SelsaRen.Common.GrammarParser
{
  /// <summary>
  /// Defines the reader, dedicated to tokenizer needs.
  /// </summary>
  /// <since>3.0.1</since>
  internal interface ITokenizerReader : IDisposable
  {
    #region Properties 

    /// <summary>
    /// Gets a text.
    /// </summary>
    /// <since>3.0.1</since>
    string Text { get; }

    /// <summary>
    /// Gets a text length.
    /// </summary>
    /// <since>3.0.20</since>
    long TextLength { get; }

    /// <summary>
    /// Gets the current position of the reader.
    /// </summary>
    /// <since>3.0.20</since>
    long CurrentPosition { get; }

    #endregion 

    #region Methods

    /// <summary>
    /// Reads the next character in sequence.
    /// </summary>
    /// <returns>Character.</returns>
    /// <since>3.0.1</since>
    char Read();

    /// <summary>
    /// Peeks by one character.
    /// </summary>
    /// <returns>Character.</returns>
    /// <since>3.0.1</since>
    char Peek();

    /// <summary>
    /// Starts the token read.
    /// </summary>
    /// <since>3.0.1</since>
    void StartTokenRead();

    /// <summary>
    /// Accepts the token read, e.g. copies the temporary buffer to token.
    /// </summary>
    /// <since>3.0.1</since>
    void AcceptTokenRead();

    /// <summary>
    /// Closes the reader.
    /// </summary>
    /// <since>4.1.0</since>
    void Close();

    #endregion
  }
}
