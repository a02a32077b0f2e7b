/*
 * Wraps an AsyncOperation so that a parameterless action can be posted to the synchronization
 * context captured when the operation was created.
 */
using System.ComponentModel;

namespace SelsaRen.Common.Util
{
    public class AsyncOperationEx
    {
        private AsyncOperation m_asyncOperation;

        public AsyncOperationEx(AsyncOperation asyncOperation)
        {
            m_asyncOperation = asyncOperation;           
        }

        public void Post(System.Action action)
        {
            m_asyncOperation.Post((arg) =>
            {
                action();
            }, null);
        } 
    }
}
