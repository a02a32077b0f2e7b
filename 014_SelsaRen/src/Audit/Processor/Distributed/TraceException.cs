/*
 * Exception type that the trace manager catches when starting or closing traces.
 */
using System;

namespace SelsaRen.Audit.Processor.Distributed
{
    public class TraceException : Exception
    {
        public TraceException()
        {
        }

        public TraceException(string message) 
            : base(message)
        {
        }
    }
}
