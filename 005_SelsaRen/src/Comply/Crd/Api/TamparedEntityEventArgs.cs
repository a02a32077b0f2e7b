/*
 * Wraps a single TamperedEntity as event data; the entity is fixed at construction and exposed
 * read-only.
 */
namespace SelsaRen.Comply.Crd.Api
{
    using System;
    using SelsaRen.Comply.Shared.Types.Entities;

    public class TamparedEntityEventArgs : EventArgs
    {
        public TamperedEntity Entity { get; private set; }

        public TamparedEntityEventArgs(TamperedEntity entity)
        {
            Entity = entity;
        }
    }
}
