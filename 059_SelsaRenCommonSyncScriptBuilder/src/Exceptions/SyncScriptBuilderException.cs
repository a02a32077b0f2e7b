using System;

namespace SelsaRen.Common.SyncScriptBuilder.Exceptions
{
    /// <summary>
    /// Represent the main library exception that can occur during the code execution
    /// </summary>
	public class SyncScriptBuilderException : ApplicationException
	{
        #region " Constructors "

        /// <summary>
        /// Constructor which creates instance of <see cref="SyncScriptBuilderException"/> class using it's message
        /// </summary>
        /// <param name="message">Exception message</param>
        internal SyncScriptBuilderException(string message) : base(message)
        {
        }

        /// <summary>
        /// Constructor which creates instance of <see cref="SyncScriptBuilderException"/> class using it's source exception
        /// </summary>
        /// <param name="ex">Source exception</param>
        internal SyncScriptBuilderException(Exception ex) : base(ex.Message, ex)
        {
        }

        #endregion
	}
}
