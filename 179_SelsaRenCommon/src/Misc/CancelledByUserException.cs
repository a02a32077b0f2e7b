/*
 * Exception that marks an operation cancelled by the user, always with one fixed message.
 */
using System;

namespace SelsaRen.Common.Misc
{
    public class CancelledByUserException : Exception
    {
        public CancelledByUserException():
            base("Operation was cancelled by user.")
        {
        }
    }
}
