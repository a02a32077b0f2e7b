using System;

namespace SelsaRen.Ssc.Communication
{
    /// <summary>
    /// WCF related retrying exception thrown when all retry attempts are exhausted
    /// </summary>
    public class RetryCountExceededException : Exception
    {
        public RetryCountExceededException(Exception lastException, Int32 retryCount)
            : base(string.Format("WCF retry count exceeded ({0})", retryCount)
            , lastException)
        { 
            
        }
    }
}
