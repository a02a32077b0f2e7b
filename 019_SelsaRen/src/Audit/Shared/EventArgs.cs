/*
 * Wraps one value of any type in an EventArgs, set once at construction, so an event can carry a
 * typed payload.
 */
using System;

namespace SelsaRen.Audit.Shared
{
    public class EventArgs<T> : EventArgs
    {
        #region ctor

        public EventArgs(T value)
        {
            Value = value;
        }

        #endregion

        #region Properties
        public T Value
        {
            get;
            private set;
        }
        #endregion
    }
}
