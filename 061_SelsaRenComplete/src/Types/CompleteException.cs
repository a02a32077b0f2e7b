using System;

namespace SelsaRen.Complete.Types
{
    public class CompleteException : Exception
    {
        public CompleteException(Exception innerException)
            : base(innerException.Message, innerException)
        {
        }
    }
}
