namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers a collection of the strings used throughout the application
    /// </summary>
    public class MessageConstants
    {
        /// <summary>
        /// An <see cref="System.String"/> indicating the select architecture string
        /// </summary>
        public const string SelectArchitecture = "You must select a valid SelsaRen Trigger architecture file first";
    }
}
