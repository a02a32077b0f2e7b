using System;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Attribute specifying how to create the argument upon the property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class CliSwitchAttribute : Attribute
    {
        private readonly string r_argName;
        private readonly string r_categoryKey;
        private readonly string r_fullName;
        private readonly string r_shortName;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shortName">Specifies the short name <em>value</em> of the program argument.</param> 
        /// <param name="fullName">Specifies the long name <em>value</em> of the program argument.</param> 
        /// <param name="category">Specifies the sectin <em>value</em> of the program argument.</param> 
        /// <param name="argumentName">Name of the argument used for the Description.</param> 
        public CliSwitchAttribute(string fullName, string shortName, string category, string argumentName)
        {
            // The full name comes first in every constructor, before the short name.
            r_fullName = fullName;
            r_shortName = shortName;
            r_categoryKey = category;
            r_argName = argumentName;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shortName">Specifies the short name <em>value</em> of the program argument.</param> 
        /// <param name="fullName">Specifies the long name <em>value</em> of the program argument.</param> 
        /// <param name="category">Specifies the sectin <em>value</em> of the program argument.</param> 
        public CliSwitchAttribute(string fullName, string shortName, string category)
            : this(fullName, shortName, category, string.Empty)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="shortName">Specifies the short name <em>value</em> of the program argument.</param> 
        /// <param name="fullName">Specifies the long name <em>value</em> of the program argument.</param> 
        public CliSwitchAttribute(string fullName, string shortName)
            : this(fullName, shortName, string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// Gets the name of the argument used for the <see cref="CliSwitch.Description"/>.
        /// </summary>
        public string ArgumentName
        {
            get { return r_argName; }
        }

        /// <summary>
        /// Gets the name of the section the argument will be shown with in -Help use case.
        /// </summary>
        public string Category
        {
            get { return r_categoryKey; }
        }

        /// <summary>
        /// Gets the long name of the console argument.
        /// </summary>
        public string FullName
        {
            get { return r_fullName; }
        }

        /// <summary>
        /// Gets the short name of the console argument.
        /// </summary>
        public string ShortName
        {
            get { return r_shortName; }
        }
    }
}
