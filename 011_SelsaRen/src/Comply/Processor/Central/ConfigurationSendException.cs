/*
 * Exception type that carries only a message, passed to the base Exception.
 */
using System;

namespace SelsaRen.Comply.Processor.Central
{
    public class ConfigurationSendException : Exception
    {
        public ConfigurationSendException(string message) : base(message)
        {
            
        }
    }
}
