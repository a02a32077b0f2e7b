/*
 * Maps enum values to display text and back through DescriptionAttribute. GetDescription reads the
 * attribute from the value's member, falling back to its name, while GetEnumFromDescription walks
 * the enum's fields and accepts a case-insensitive match on either description or field name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

namespace SelsaRen.SourceControl.Presentation.UI.Options.Enums
{
    public static class EnumExtensionMethods
    {
        public static string GetDescription(this Enum genericEnum)
        {
            // A combined or undefined value, such as flags printing "A, B", has no member, so it
            // falls through to ToString.
            MemberInfo[] memInfo = genericEnum.GetType().GetMember(genericEnum.ToString());
            if(memInfo.Any())
            {
                var attributes = memInfo[0].GetCustomAttributes(typeof(DescriptionAttribute), false);
                if(attributes.Any())
                {
                    return ((DescriptionAttribute)attributes.ElementAt(0)).Description;
                }
            }
            return genericEnum.ToString();
        }

        public static TEnum GetEnumFromDescription<TEnum>(this string description) where TEnum : struct, Enum
        {
            var stringComparison = StringComparison.OrdinalIgnoreCase;

            // Fields are checked in declaration order, so the first field whose description or
            // name matches wins.
            foreach (var field in typeof(TEnum).GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (string.Compare(attribute.Description, description, stringComparison) == 0)
                        return (TEnum)field.GetValue(null);
                }

                if (string.Compare(field.Name, description, stringComparison) == 0)
                    return (TEnum)field.GetValue(null);
            }
            // With no match the result is zero, which may not be a named member.
            return default(TEnum);
        }
    }
}
