/*
 * Declares a serializable exception whose parameterless constructor takes its message from the
 * IncompleteMetadataError resource string.
 */
using System;
using System.Runtime.Serialization;

using SelsaRen.DataDiff.Properties;

namespace SelsaRen.DataDiff.Engine.Backup
{
    [Serializable]
    class IncompleteMetadataException : Exception
    {
        protected IncompleteMetadataException(SerializationInfo info, StreamingContext context)
        { }

        private IncompleteMetadataException()
            : base(strings.IncompleteMetadataError) { }
    }
}
