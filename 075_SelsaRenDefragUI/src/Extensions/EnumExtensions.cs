/*
 * Converts enum values to display strings through one shared EnumDisplayStringProvider. It also
 * builds KeyValue pairs of value and display string, which the lookup editors use as their value
 * and display members.
 */
using System;
using System.Linq;

using SelsaRen.Common.Logging;
using SelsaRen.Defrag.UI.Helpers;

namespace SelsaRen.Defrag.UI.Extensions
{
    static class EnumExtensions
    {
        private static readonly EnumDisplayStringProvider Provider = new EnumDisplayStringProvider();

        public static string ToDisplayString(this Enum value)
        {
            return Provider.GetDisplayString(value);
        }

        public static T[] GetValues<T>()
        {
            return Enum.GetValues(typeof(T)).Cast<T>().ToArray();
        }

        public static KeyValue<T, string> GetKeyValue<T>(this T value)
        {
            // T is unconstrained, so the enum check happens at run time; a non-enum T is logged
            // and throws an ArgumentException naming value.
            if (!typeof(T).IsEnum)
            {
                Logger.Error(Properties.Resources.MustBeOfEnumType);
                throw new ArgumentException(Properties.Resources.MustBeOfEnumType, nameof(value));
            }

            return new KeyValue<T, string>(value, (value as Enum).ToDisplayString());
        }

        public static KeyValue<T, string>[] GetKeyValues<T>()
        {
            // Produces one pair for each value that Enum.GetValues returns for T.
            return Enum.GetValues(typeof(T))
                .Cast<T>()
                .Select(t => t.GetKeyValue()).ToArray();
        }
    }
}
