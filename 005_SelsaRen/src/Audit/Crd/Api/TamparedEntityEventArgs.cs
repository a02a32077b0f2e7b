/*
 * Carries one TamperedEntity as event data; it is set in the constructor and is read-only
 * afterwards.
 */
using System;
using SelsaRen.Audit.Shared.Types.Entities;

namespace SelsaRen.Audit.Crd.Api
{
    public class TamparedEntityEventArgs : EventArgs
    {
        public TamperedEntity Entity { get; private set; }

        public TamparedEntityEventArgs(TamperedEntity entity)
        {
            Entity = entity;
        }
    }
}
