/*
 * Loads data-flow paths and hides ID and IdentificationString. In the 90 and 100 subclasses, the
 * StartPoint and EndPoint object references are replaced with the Name of the referenced object.
 * The two subclasses are the same apart from the interface types they use for matching and for
 * reading Name.
 */
using System;

namespace SelsaRen.Common.SsisLoader
{
    internal class DtsPathLoader : ObjectElementLoader
    {
        /// <summary>
        /// Hidden for both path versions, because IsEnabledProperty is defined only here.
        /// </summary>
        private static readonly string[] hiddenProperties = { "ID", "IdentificationString" };

        public DtsPathLoader(SsisVersion version) : base(version)
        {
        }

        internal override bool IsEnabledProperty(object obj, string propertyName, string elementTypeName, string[] collectionKeys)
        {
            return base.IsEnabledProperty(obj, propertyName, elementTypeName, collectionKeys) &&
                Array.IndexOf(hiddenProperties, propertyName) < 0;
        }
    }

    internal class DtsPath90Loader : DtsPathLoader
    {
        public DtsPath90Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsPath90Type;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // The endpoint object itself is not stored. Its Name is read through IDtsObject90Type
            // and stored as a string, or as an empty string when no Name is found.
            if (propertyName == "StartPoint" || propertyName == "EndPoint")
            {
                element.Properties.Remove(propertyName);
                object objValue = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsObject90Type, value, "Name"); 
                if (objValue == null)
                    base.AddProperty(element, propertyName, TypeCode.String, string.Empty, obj, collectionKeys);
                else
                    base.AddProperty(element, propertyName, TypeCode.String, objValue, obj, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }

    internal class DtsPath100Loader : DtsPathLoader
    {
        public DtsPath100Loader(SsisVersion version) : base(version)
        {
        }

        public override Type GetObjectType()
        {
            return SsisLibraryManager.GetInstance(Version).IDtsPath100Type;
        }

        protected override void AddProperty(Element element, string propertyName, TypeCode type, object value, object obj, string[] collectionKeys)
        {
            // Same as the 90 loader, except that Name is read through IDtsObject100Type.
            if (propertyName == "StartPoint" || propertyName == "EndPoint")
            {
                element.Properties.Remove(propertyName);
                object objValue = SsisLibraryManager.GetPropertyValue(SsisLibraryManager.GetInstance(Version).IDtsObject100Type, value, "Name"); 
                if (objValue == null)
                    base.AddProperty(element, propertyName, TypeCode.String, string.Empty, obj, collectionKeys);
                else
                    base.AddProperty(element, propertyName, TypeCode.String, objValue, obj, collectionKeys);
            }
            else
                base.AddProperty(element, propertyName, type, value, obj, collectionKeys);
        }
    }
}
