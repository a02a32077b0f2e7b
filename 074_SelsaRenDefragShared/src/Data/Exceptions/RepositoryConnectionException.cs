/*
 * Repository exception type with no members of its own; it can be thrown bare, with a message, or
 * wrapping an inner exception.
 */
using System;

namespace SelsaRen.Defrag.Shared.Data.Exceptions
{
    public class RepositoryConnectionException : RepositoryException
    {
        public RepositoryConnectionException()
        {
        }

        public RepositoryConnectionException(string message) : base(message)
        {
        }

        public RepositoryConnectionException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
