/*
 * Returns a type's public fields or properties ordered by name, using a SortedDictionary keyed by
 * member name. Properties also include those declared on the type's interfaces, with members found
 * on the type itself taking precedence.
 */
using System;
using System.Collections.Generic;
using System.Reflection;


namespace SelsaRen.Common.SsisLoader
{
    internal static class TypeMembersAccessor
    {
        public static ICollection<FieldInfo> GetTypeFields(Type type)
        {
            var result = new SortedDictionary<string, FieldInfo>();

            var fields = type.GetFields();

            foreach (var field in fields)
            {
                // Add throws ArgumentException if two public fields share a name, for example a
                // field hidden by a derived class.
                result.Add(field.Name, field);
            }

            return result.Values;
        }

        public static ICollection<PropertyInfo> GetTypeProperties(Type type)
        {
            var result = new SortedDictionary<string, PropertyInfo>();

            var properties = type.GetProperties();

            foreach (var property in properties)
            {
                result.Add(property.Name, property);
            }

            // Type.GetProperties on an interface does not return members of the interfaces it
            // extends, and explicitly implemented properties are not public on a class. Scanning
            // GetInterfaces picks up both kinds.
            var interfaces = type.GetInterfaces();

            foreach (var item in interfaces)
            {
                var itfProperties = item.GetProperties();

                foreach (var property in itfProperties)
                {
                    // Only names not yet present are added, so a property already taken from the
                    // type, or from an earlier interface, keeps its entry and later duplicates are
                    // skipped.
                    if (result.ContainsKey(property.Name) == false)
                    {
                        result.Add(property.Name, property);
                    }
                }
            }

            return result.Values;
        }
    }
}
