// Stand-in for the DevExpress options base and serialization attribute (DevExpress.Utils, not served by NuGet): an options object raises Changed when a setting changes
using System;

namespace DevExpress.Utils.Controls
{
    public delegate void BaseOptionChangedEventHandler(object sender, BaseOptionChangedEventArgs e);

    public class BaseOptionChangedEventArgs : EventArgs
    {
        public BaseOptionChangedEventArgs(string name, object oldValue, object newValue)
        {
            Name = name;
            OldValue = oldValue;
            NewValue = newValue;
        }

        public string Name { get; }
        public object OldValue { get; }
        public object NewValue { get; }
    }

    public class BaseOptions
    {
        public event BaseOptionChangedEventHandler Changed;

        protected virtual void OnChanged(BaseOptionChangedEventArgs e)
        {
            Changed?.Invoke(this, e);
        }

        public virtual void Assign(BaseOptions options)
        {
        }
    }
}

namespace DevExpress.Utils.Serializing
{
    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyAttribute : Attribute
    {
    }
}
