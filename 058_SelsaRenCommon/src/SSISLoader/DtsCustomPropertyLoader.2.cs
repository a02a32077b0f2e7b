/*
 * Loads custom properties of the 90 and 100 interface kinds. The shared base stores a non-null
 * "Value" as its string form with TypeCode.String, so values of any runtime type end up as text.
 * The two subclasses only pick the interface type.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class DtsCustomPropertyLoader : ObjectElementLoader
    {
        public DtsCustomPropertyLoader(SsisVersion version)
            : base(version)
        {
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // A null Value keeps its original type code and passes through unchanged, as do all
            // other properties.
            if (propertyName == "Value" && value != null)
                base.AddProperty(element, propertyName, TypeCode.String, value.ToString(), obj, collectionKeys);
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class DtsCustomProperty90Loader : DtsCustomPropertyLoader
    {
        public DtsCustomProperty90Loader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsCustomProperty90Type;
        }
    }

    class DtsCustomProperty100Loader : DtsCustomPropertyLoader
    {
        public DtsCustomProperty100Loader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsCustomProperty100Type;
        }
    }
}
