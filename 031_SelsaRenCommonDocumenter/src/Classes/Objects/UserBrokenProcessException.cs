/*
 * Thrown when status reporting signals StopProcess, as UserCollection does, to end the run. The
 * parameterless form uses the localized break-documenting text, and the protected constructor
 * supports standard serialization.
 */
using System;
using System.Runtime.Serialization;
using SelsaRen.Common.Documenter.Properties;

namespace SelsaRen.Common.Documenter.Classes.Objects
{
    public class UserBrokenProcessException : Exception
    {
        public UserBrokenProcessException(string message, Exception innerException)
            : base(message, innerException)
        {
        }

        public UserBrokenProcessException(string message)
            : base(message)
        {
        }

        public UserBrokenProcessException()
            : base(DocCommon.UpdateStrings(strings.BreakDocumenting))
        {
        }

        protected UserBrokenProcessException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
