/*
 * Exception for an operation the user canceled, always carrying one fixed message.
 */
namespace SelsaRen.SourceControlTool
{
    using System;

    public class CanceledByUserException : Exception
    {
        public CanceledByUserException()
            : base("Operation was canceled by user.")
        {
        }
    }
}
