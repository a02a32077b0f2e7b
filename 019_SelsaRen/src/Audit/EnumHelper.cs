using System;
using System.Linq;
using System.ComponentModel;
using System.Runtime.CompilerServices;


namespace SelsaRen.Audit
{
    public static class EnumHelper
    {
        /// <summary>
        /// Gets enum description attribute if set. Example:
        /// 
        /// enum SampleEnum
        /// {
        ///   [Description("Very good staff")]
        ///   VeryGoodStaff,
        /// }
        ///  
        /// returns "Very good staff" (if showing enum defined description).
        /// 
        /// Otherwise returns 
        /// 
        /// returns "VeryGoodStaff" (if showing enum name). 
        /// 
        /// </summary>
        /// <param name = "value" ></ param >
        ///< returns></returns> 
        public static string GetDescriptionFromEnum(this Enum value)
        {
            // GetField returns null for values that are not defined names, such as combined flags
            // or numbers that were cast; those fall back to the name below.
            DescriptionAttribute attribute = value.GetType()
                .GetField(value.ToString())
                ?.GetCustomAttributes(typeof(DescriptionAttribute), false)
                .SingleOrDefault() as DescriptionAttribute;

            if (attribute != null)
                return attribute.Description;

            return value.ToString();
        }



        /// <summary>
        /// Gets an enum equivalent for a string.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="value"></param>
        /// <returns></returns>
        public static T ToEnum<T>(this string value)
        {
            // The match ignores case, but only names are matched, so numeric strings like "1"
            // throw.
            var result = Enum.GetNames(typeof(T))
                                .FirstOrDefault(n => string.Compare(n, value, StringComparison.InvariantCultureIgnoreCase) == 0);

            if (result != null)
                return (T)Enum.Parse(typeof(T), result);

            throw new Exception(string.Format("Can't convert value \"{0}\" to enum of type \"{1}\"", value, typeof(T).Name));
        }
    }
}
