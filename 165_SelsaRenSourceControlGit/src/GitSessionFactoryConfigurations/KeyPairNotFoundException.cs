using System;

namespace SelsaRen.SourceControl.Git.GitSessionFactoryConfigurations
{
    /// <summary>
    /// KeyPairNotFoundException
    /// </summary>
    public class KeyPairNotFoundException : Exception
    {
        /// <summary>
        /// The constructor accept message about the exception
        /// </summary>
        /// <param name="message">The exception message</param>
        public KeyPairNotFoundException(string message) : base(message)
        {
        }
    }
}
