using System;

namespace SelsaRen.Comply.Shared
{
    public class EventArgs<T> : EventArgs
    {
        public EventArgs(T value)
        {
            Value = value;
        }

        public T Value
        {
            get;
            private set;
        }
    }
}
