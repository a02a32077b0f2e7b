using System;

namespace SelsaRen.Audit.Crd.Api.FluentApi
{
    /// <summary>
    /// Data integrity check event arguments class
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class DataIntegrityCheckEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Creates an instance of the data integrity check event arguments
        /// </summary>
        /// <param name="entity"></param>
        public DataIntegrityCheckEventArgs(T entity)
        {
            // Carries the entity being checked to the event handlers.
            Entity = entity;
        }

        /// <summary>
        /// The private setter makes the entity fixed once the args are created.
        /// </summary>
        public T Entity { get; private set; }
    }
}
