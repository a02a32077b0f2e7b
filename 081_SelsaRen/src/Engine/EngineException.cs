/*
 * Abstract serializable base for engine errors; each constructor passes straight to Exception,
 * including the protected one that rebuilds an instance during deserialization.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;

namespace SelsaRen.Engine
{
  [Serializable]
	[Obfuscation(Exclude = true, ApplyToMembers = true)]
	public abstract class EngineException : Exception
  {
    public EngineException(String message, Exception innerException) : base(message, innerException)
    {            
    }

    public EngineException(String message) : base(message)
    {
    }

    public EngineException()
    {
    }

    protected EngineException(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
  }
}
