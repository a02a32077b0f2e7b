/*
 * Internal character source contract: peek or read characters, mark token start and acceptance,
 * report position and length.
 */
using System;

namespace SelsaRen.Common.GrammarParser
{
    internal interface ITokenizerReader
        : IDisposable
    {
        long CurrentPosition { get; }
        string Text { get; }
        long TextLength { get; }

        void AcceptTokenRead();
        void Close();
        char Peek();
        char Read();
        void StartTokenRead();
    }
}
