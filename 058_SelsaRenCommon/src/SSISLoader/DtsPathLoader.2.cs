/*
 * Loads data-flow paths of the 90 and 100 kinds. The shared base hides "ID" and
 * "IdentificationString". Each subclass replaces the "StartPoint" and "EndPoint" objects with the
 * names of the objects they refer to, read through the matching 90 or 100 object interface. A path
 * is therefore stored as a pair of names rather than two nested objects.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    class DtsPathLoader : ObjectElementLoader
    {
        static readonly string[] hiddenProperties = { "ID", "IdentificationString" };

        public DtsPathLoader(SsisVersion version)
            : base(version)
        {
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) && Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }

    class DtsPath90Loader : DtsPathLoader
    {
        public DtsPath90Loader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsPath90Type;
        }

        /// <summary>
        /// Any earlier entry under the endpoint name is removed before the string is added. When
        /// the endpoint gives no Name, the property is still written with an empty string, so both
        /// endpoint names are added whenever they reach this method. Other properties go to the
        /// base unchanged.
        /// </summary>
        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            if (propertyName == "StartPoint" || propertyName == "EndPoint")
            {
                element.Properties.Remove(propertyName);
                var name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsObject90Type, value, "Name");
                if (name == null)
                    base.AddProperty(element, propertyName, TypeCode.String, string.Empty, obj, collectionKeys);
                else
                    base.AddProperty(element, propertyName, TypeCode.String, name, obj, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    class DtsPath100Loader : DtsPathLoader
    {
        public DtsPath100Loader(SsisVersion version)
            : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsPath100Type;
        }

        /// <summary>
        /// Same endpoint handling as the 90 loader, but Name is read through the 100 object
        /// interface.
        /// </summary>
        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            if (propertyName == "StartPoint" || propertyName == "EndPoint")
            {
                element.Properties.Remove(propertyName);
                var name = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsObject100Type, value, "Name");
                if (name == null)
                    base.AddProperty(element, propertyName, TypeCode.String, string.Empty, obj, collectionKeys);
                else
                    base.AddProperty(element, propertyName, TypeCode.String, name, obj, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
