// Stand-in for the oreas layout library's exception: a message and the library's error code.
using System;

namespace oreas_layout_api
{
    public class CException : Exception
    {
        private readonly int m_errorCode;

        public CException(int errorCode, string message)
            : base(message)
        {
            m_errorCode = errorCode;
        }

        public int errorCode()
        {
            return m_errorCode;
        }
    }
}
