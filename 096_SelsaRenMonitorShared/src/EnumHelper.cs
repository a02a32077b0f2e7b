/*
 * Reflection helpers that turn an enum value into the text of its DescriptionAttribute or
 * DescriptionMultipleAttribute, and turn a description back into the enum value. When a member has
 * no description, its name is used.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Reflection;

namespace SelsaRen.Monitor.Shared
{
    public static class EnumHelper
    {
        public static string GetEnumDescription(this object value)
        {
            // The value must be a single defined member, because its ToString text is used as the
            // field name to look up.
            var fi = value.GetType().GetField(value.ToString());

            DescriptionAttribute[] attributes = (DescriptionAttribute[])fi.GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Any())
                return attributes[0].Description;
            else
                return value.ToString();
        }

        public static IEnumerable<string> GetEnumDescriptions(this object value)
        {
            var fi = value.GetType().GetField(value.ToString());

            var attributes = (DescriptionMultipleAttribute[])fi.GetCustomAttributes(typeof(DescriptionMultipleAttribute), false);

            if (attributes != null && attributes.Any())
                return attributes[0].Values;
            else
                return new List<string>();
        }

        /// <summary>
        /// Checks every public field of T. A field with a DescriptionAttribute is matched only by
        /// that text and never by its name. Returns default(T) when nothing matches.
        /// </summary>
        public static T GetEnumFromDescription<T>(string description)
        {
            var type = typeof(T);
            var fields = type.GetFields();

            foreach (var field in fields)
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }

            return default;
        }
    }

    public class DescriptionMultipleAttribute: Attribute
    {
        public string[] Values { get; private set; }

        public DescriptionMultipleAttribute(params string[] values)
        {
            Values = values;
        }
    }
}
