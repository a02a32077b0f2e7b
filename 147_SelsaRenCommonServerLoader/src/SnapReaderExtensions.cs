using System;
using System.Collections.Generic;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// The cached snapshot reads of XmlSerializationHelper, called on the reader itself.
    /// </summary>
    public static class SnapReaderExtensions
    {
        public static T GetPropertyCached<T>(this SnapReader reader, IXmlSerializable obj, SnapOptions options, string name, bool isBase64 = true)
        {
            return XmlSerializationHelper.GetPropertyCached<T>(reader, obj, options, name, isBase64);
        }

        public static T GetPropertyObjectCached<T>(this SnapReader reader, IXmlSerializable obj, SnapOptions options, string name, Func<T> creator = null)
            where T : IXmlSerializable, new()
        {
            return XmlSerializationHelper.GetPropertyObjectCached(reader, obj, options, name, creator);
        }

        public static void GetCollectionCached<T>(this SnapReader reader, IXmlSerializable obj, SnapOptions options, string name, List<T> res, Func<T> creator = null)
            where T : IXmlSerializable, new()
        {
            XmlSerializationHelper.GetCollectionCached(reader, obj, options, name, res, creator);
        }
    }
}
