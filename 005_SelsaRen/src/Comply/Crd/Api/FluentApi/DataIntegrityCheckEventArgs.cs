/*
 * Carries one entity of any type as event data; it is set at construction and read-only afterward.
 */
namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    using System;

    public class DataIntegrityCheckEventArgs<T> : EventArgs
    {
        public T Entity { get; private set; }

        public DataIntegrityCheckEventArgs(T entity)
        {
            Entity = entity;
        }
    }
}
