using System;

namespace SelsaRen.SourceControl.StaticData
{
    /// <summary>
    /// Exception thrown in static data scripting
    /// </summary>
    public class StaticDataException : ArgumentException
    {
        public StaticDataException(string message) : base(message)
        {
        }

        public StaticDataException(string message, Exception ex) : base(message, ex)
        {
        }
    }

}
