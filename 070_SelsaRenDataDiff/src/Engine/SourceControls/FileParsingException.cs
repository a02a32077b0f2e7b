/*
 * Carries a file parsing failure message; the SerializationInfo constructor lets this serializable
 * exception be rebuilt on deserialization.
 */
using System;
using System.Runtime.Serialization;

namespace SelsaRen.DataDiff.Engine.SourceControls
{
    [Serializable]
    internal class FileParsingException : Exception
    {
        public FileParsingException(string message) : base(message)
        {
        }

        public FileParsingException(SerializationInfo info, StreamingContext context) : base(info, context)
        {
        }
    }
}
