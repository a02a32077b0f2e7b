using System;

namespace SelsaRen.Common.ServerLoader
{
    /// <summary>
    /// Marks a class as a wrapper of one server object.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class SqlObjectAttribute : Attribute
    {
    }

    /// <summary>
    /// Names the properties of the wrapped object that are not read from the server.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class DoNotRetrievePropertiesAttribute : Attribute
    {
        public DoNotRetrievePropertiesAttribute(params string[] properties)
        {
            Properties = properties;
        }

        public string[] Properties { get; }
    }

    /// <summary>
    /// Names the item type, the element and the item name of a wrapper collection.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class CollectionBuilderAttribute : Attribute
    {
        public CollectionBuilderAttribute(string itemType, string elementName, string itemName)
        {
            ItemType = itemType;
            ElementName = elementName;
            ItemName = itemName;
        }

        public string ItemType { get; }

        public string ElementName { get; }

        public string ItemName { get; }
    }
}
