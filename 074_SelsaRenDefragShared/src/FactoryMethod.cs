/*
 * Adapts a delegate to IFactory<T>: each Create call invokes the stored function, so whether
 * instances are new depends on the delegate.
 */
using System;

namespace SelsaRen.Defrag.Shared
{
    public class FactoryMethod<T> : IFactory<T>
    {
        private readonly Func<T> m_factoryMethod;

        public FactoryMethod(Func<T> factoryMethod)
        {
            // Rejecting null here means Create never invokes a null delegate.
            if (factoryMethod == null)
            {
                throw new ArgumentNullException("factoryMethod");
            }

            m_factoryMethod = factoryMethod;
        }

        public T Create()
        {
            return m_factoryMethod();
        }
    }
}
