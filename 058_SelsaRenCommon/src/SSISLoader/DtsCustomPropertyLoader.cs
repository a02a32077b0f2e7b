/*
 * Loads custom properties of data-flow objects and stores any non-null Value as its string form.
 * The 90 and 100 subclasses only supply the interface type each one matches.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsCustomPropertyLoader : ObjectElementLoader
    {
        public DtsCustomPropertyLoader(SsisVersion version) : base(version)
        {
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // A non-null Value is recorded as TypeCode.String using ToString() of the value,
            // whatever its original type. A null Value keeps its reported type code.
            if (propertyName == "Value" && value != null) 
                base.AddProperty(element, propertyName, TypeCode.String, value.ToString(), obj, collectionKeys);
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    internal class DtsCustomProperty90Loader : DtsCustomPropertyLoader
    {
        public DtsCustomProperty90Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsCustomProperty90Type;
        }
    }

    internal class DtsCustomProperty100Loader : DtsCustomPropertyLoader
    {
        public DtsCustomProperty100Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsCustomProperty100Type;
        }
    }
}
