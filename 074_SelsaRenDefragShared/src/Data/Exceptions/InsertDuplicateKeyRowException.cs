/*
 * Signals an insert rejected for a duplicate key; its only constructor requires the underlying
 * cause.
 */
using System;

namespace SelsaRen.Defrag.Shared.Data.Exceptions
{
    public class InsertDuplicateKeyRowException : RepositoryException
    {
        public InsertDuplicateKeyRowException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
