/*
 * Defines the engine's exception type, which carries only a message and an optional inner
 * exception. It also has the protected serialization constructor, so [Serializable] instances can
 * be rebuilt from SerializationInfo.
 */
namespace SelsaRen.Engine
{
	using System;
	using System.Runtime.Serialization;

	/// <summary>
    /// Engine Exception - exception serializable class
    /// </summary>
    [Serializable()]
    public class EngineException : Exception
    {
        #region Construction...
        public EngineException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
        public EngineException(string message)
            : base(message)
        {
        }
        /// <summary>
        /// Leaves the message to the default that base Exception supplies.
        /// </summary>
        public EngineException()
        {
        }
        #endregion

        /// <summary>
        /// Serialization constructor
        /// </summary>
        protected EngineException(SerializationInfo info, StreamingContext context)
            : base (info, context)
        {
        }
    }
}
