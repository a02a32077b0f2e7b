/*
 * Converts between enum values and strings, and picks random enum values, using reflection over
 * the enum type T. ToEnum matches member names without regard to case. GetEnumFromDescription
 * matches DescriptionAttribute text and falls back to member names. GetDescriptionFromEnum goes
 * the other way, from a value to its description or its name. NextEnum draws uniformly from the
 * members left after an exclusion list is removed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace SelsaRen.Comply
{
    public static class EnumHelper
    {
        public static T ToEnum<T>(this string value)
        {
            // The declared name is found first, ignoring case, so "red" resolves to a member named
            // Red; a value matching no name, null included, falls through to the generic Exception
            // below.
            var name = Enum.GetNames(typeof(T)).FirstOrDefault(n => string.Compare(n, value, StringComparison.InvariantCultureIgnoreCase) == 0);
            if (name != null)
            {
                return (T)Enum.Parse(typeof(T), name);
            }
            throw new Exception(string.Format("Can't convert value \"{0}\" to enum of type \"{1}\"", value, typeof(T).Name));
        }

        public static T GetEnumFromDescription<T>(string description)
        {
            if (!typeof(T).IsEnum)
                throw new InvalidOperationException();

            // A field with a DescriptionAttribute matches only its description text, never its
            // name; fields without one match by exact, case-sensitive name; no match returns
            // default(T), the zero value.
            foreach (var field in typeof(T).GetFields())
            {
                var attribute = Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) as DescriptionAttribute;
                if (attribute != null)
                {
                    if (attribute.Description == description)
                        return (T)field.GetValue(null);
                }
                else
                {
                    if (field.Name == description)
                        return (T)field.GetValue(null);
                }
            }

            return default(T);
        }

        public static T NextEnum<T>(this System.Random random, IEnumerable<T> excludedValues) where T: struct, IConvertible
        {
            // Except also yields distinct values, so members sharing one numeric value count once
            // and each distinct value has the same chance.
            var inputValues = (from item in Enum.GetValues(typeof (T)).Cast<T>()
                select item).Except(excludedValues).ToList();
            if (inputValues.Count == 0)
            {
                throw new Exception("Cannot determine next random enum value - all values have been excluded. Enum type: " + typeof(T).Name);
            }
            int selection = random.Next(inputValues.Count);
            return inputValues[selection];
        }

        public static string GetDescriptionFromEnum(this Enum value)
        {
            var enumType = value.GetType();
            var fieldInfo = enumType.GetField(value.ToString());

            var attributes = fieldInfo?.GetCustomAttributes(typeof(DescriptionAttribute), false) ?? new object[0];

            // SingleOrDefault throws if a field carries more than one DescriptionAttribute; with
            // none, or for a value that is not a named member (fieldInfo is then null), the
            // ToString text is returned.
            return attributes.Cast<DescriptionAttribute>().SingleOrDefault() is DescriptionAttribute attribute ? attribute.Description : value.ToString();
        }
    }
}
