namespace SelsaRen.Diff.Common
{
    using System;

    /// <summary>
    /// Defines {@link System.Exception} helper (to simplify serialization)
    /// </summary>
    [Serializable]
    public class ProjectException : Exception
    {
        /// <summary> 
        /// Constructor for ProjectException 
        /// </summary> 
        /// <param name="message">Message to generate exception with.</param> 
        public ProjectException(string message)
            : base(message)
        {
        }
    }
}
