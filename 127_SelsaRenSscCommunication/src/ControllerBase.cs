/*
 * Wraps a WCF ClientBase client for derived controllers, which only supply GetClient. Calls go
 * through Execute, which gets the cached client from GetClientInternal, runs the caller's code
 * block and retries on communication failures. The cached client and the recreate flag are shared
 * by every call. Any failure sets the flag, so the next call closes the old client and builds a
 * fresh one; RefreshClient forces the same from outside.
 */
using System;
using System.ServiceModel;
using System.Threading;
using SelsaRen.Common.Logging;

namespace SelsaRen.Ssc.Communication
{
    public abstract class ControllerBase<T, U> where T : ClientBase<U> where U : class
    {
        protected T m_client = null;
        /// <summary>
        /// Set after any failed call or by RefreshClient; the next GetClientInternal then closes
        /// the cached client and builds a new one.
        /// </summary>
        protected bool m_forceRecreateClient = false;

        
        protected abstract T GetClient();
        
        /// <summary>
        /// Errors from Close are swallowed. If Close throws, m_client keeps its old value, but
        /// GetClientInternal overwrites it right afterwards.
        /// </summary>
        protected void CloseClient()
        {
            try
            {
                if (m_client != null)
                {
                    m_client.Close();
                    m_client = null;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Runs codeBlock up to retryCount times. Fault, communication and timeout exceptions are
        /// logged, the client is aborted, the method sleeps msToSleep and marks the client for
        /// recreation before the next try. Any other exception aborts the client and is rethrown at
        /// once, with no retry. With the defaults, three failures cost about three seconds of sleep
        /// before RetryCountExceededException is thrown with the last exception. With retryCount 0
        /// the loop never runs and that exception carries null.
        /// </summary>
        protected R Execute<R>(Func<T,R> codeBlock, int retryCount = 3, int msToSleep = 1000)
        {
            Exception lastException = null;
            var client = default(T);

            for (var i = 0; i < retryCount; i++)
            {
                lastException = null;
                client = GetClientInternal();

                try
                {
                    return codeBlock(client);
                }
                catch (FaultException fe)
                {
                    lastException = fe;
                }
                catch (ChannelTerminatedException channelException)
                {
                    lastException = channelException;
                }
                catch (EndpointNotFoundException endpointException)
                {
                    lastException = endpointException;
                }
                catch (ServerTooBusyException serverBusyException)
                {
                    lastException = serverBusyException;
                }
                catch (TimeoutException timeoutException)
                {
                    lastException = timeoutException;
                }
                catch (CommunicationException communicationException)
                {
                    lastException = communicationException;
                }
                catch (Exception ex)
                {
                    try
                    {
                        client.Abort();
                    }
                    catch
                    {
                    }

                    m_forceRecreateClient = true;
                    throw ex;
                }

                if (lastException != null)
                {
                    Logger.Error("WCF Communication error: {0}", lastException.Message);
                    try
                    {
                        client.Abort();
                    }catch { }

                    Thread.Sleep(msToSleep);
                    m_forceRecreateClient = true;
                }
            }

            // Exceptions here are ignored, which also covers the null client left when retryCount
            // is 0.
            try
            {
                client.Abort();
            }
            catch { }

            m_forceRecreateClient = true;
            throw new RetryCountExceededException(lastException, retryCount);
        }


        protected void RefreshClient()
        {
            m_forceRecreateClient = true;
        }
        
        private T GetClientInternal()
        {
            if (m_client == null || m_forceRecreateClient)
            {
                if (m_client != null)
                {
                    CloseClient();
                }

                m_client = GetClient();
                m_forceRecreateClient = false;
            }

            return m_client;
        }
    }
}
