/*
 * Event argument that hands one entity of type T to handlers of data integrity checks.
 */
using System;

namespace SelsaRen.Comply.Crd.Api.FluentApi
{
    public class DataIntegrityCheckEventArgs<T> : EventArgs
    {
        public T Entity { get; private set; }

        public DataIntegrityCheckEventArgs(T entity)
        {
            Entity = entity;
        }
    }
}
