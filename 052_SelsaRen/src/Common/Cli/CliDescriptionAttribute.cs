using System;
using System.Reflection;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Resource type and name must be known
    /// Field must be string with property name for provided resource type
    /// Parameter for description must have explicit name in properties file
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class CliDescriptionAttribute : Attribute
    {
        #region Fields
        private readonly string r_name;
        private readonly Type r_type;
        #endregion Fields
        #region Constructors
        public CliDescriptionAttribute(string resourceKeyName, Type type)
        {
            r_name = resourceKeyName;
            r_type = type;
        }
        #endregion Constructors
        #region Properties
        public string Description
        {
            get
            {
                // Reads a static property named r_name declared directly on r_type. Inherited
                // members are not found, and a non-string value makes the cast throw.
                return (string)r_type.InvokeMember(
                    r_name,
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly | BindingFlags.GetProperty,
                    null,
                    null,
                    null);
            }
        }
        #endregion Properties
    }
}
