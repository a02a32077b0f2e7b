namespace SelsaRen.Diff.Common
{
    using System;

    /// <summary>
    /// Defines {@link System.ApplicationException} helper (to simplify serialization)
    /// </summary>
    [Serializable]
    public class DiffApplicationException : ApplicationException
    {

        /// <summary> 
        ///	Constructor for DiffApplicationException
        ///	</summary> 
        ///	<param name="message">Message to generate exception with.</param> 
        public DiffApplicationException(string message)
            : base(message)
        {
        }

        /// <summary> 
        ///	Constructor for DiffApplicationException
        ///	</summary> 
        ///	<param name="message">Message to generate exception with.</param> 
        ///	<param name="ex">Original exception (inner exception).</param> 
        public DiffApplicationException(string message, Exception ex)
            : base(message, ex)
        {
        }
    }
}
