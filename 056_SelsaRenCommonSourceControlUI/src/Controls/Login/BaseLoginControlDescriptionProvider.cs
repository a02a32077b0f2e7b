using System;
using System.ComponentModel;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login
{
    /// <summary>
    /// Lets the designer show an abstract control as its concrete base type.
    /// </summary>
    internal class BaseLoginControlDescriptionProvider<TAbstract, TBase> : TypeDescriptionProvider
    {
        public BaseLoginControlDescriptionProvider() : base(TypeDescriptor.GetProvider(typeof(TAbstract)))
        {
        }

        public override Type GetReflectionType(Type objectType, object instance)
        {
            return objectType == typeof(TAbstract) ? typeof(TBase) : base.GetReflectionType(objectType, instance);
        }

        public override object CreateInstance(IServiceProvider provider, Type objectType, Type[] argTypes, object[] args)
        {
            if (objectType == typeof(TAbstract))
                objectType = typeof(TBase);
            return base.CreateInstance(provider, objectType, argTypes, args);
        }
    }
}
