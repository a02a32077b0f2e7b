/*
 * Event data carrying the single object an action concerns, fixed at construction.
 */
using System;

namespace SelsaRen.Comply.Shared.DotNet
{
    public class ObjectActionEventArgs<T> : EventArgs
    {
        public ObjectActionEventArgs(T currentObject)
        {
            CurrentObject = currentObject;
        }

        public T CurrentObject { get; private set; }
    }
}
