namespace SelsaRen.Trigger.Core
{
    /// <summary>
    /// Offers a collection of miscellaneous constants
    /// </summary>
    public class Misc
    {
        /// <summary>
        /// An <see cref="System.String"/> indicating the value zero
        /// </summary>
        public const string DefaultLeftMargin = "0";

        /// <summary>
        /// An <see cref="System.String"/> indicating the value one
        /// </summary>
        public const string DefaultLineNumbers = "1";

        /// <summary>
        /// An <see cref="System.String"/> indicating the form template prefix
        /// </summary>
        public const string FormTemplatePrefix = "Template_";

        /// <summary>
        /// An <see cref="System.String"/> indicating VB
        /// </summary>
        public const string LanguageVB = "VBScript";

        /// <summary>
        /// An <see cref="System.String"/> indicating a template left margin
        /// </summary>
        public const string LeftMargin = "leftmargin";

        /// <summary>
        /// An <see cref="System.String"/> indicating the left script bracket
        /// </summary>
        public const string LeftScriptingBracket = "{%";

        /// <summary>
        /// An <see cref="System.String"/> indicating a template line number
        /// </summary>
        public const string LineNumbers = "linenumbers";

        /// <summary>
        /// An <see cref="System.String"/> indicating the product id
        /// </summary>
        public const string ProductId = "2";

        /// <summary>
        /// An <see cref="System.String"/> indicating a property page
        /// </summary>
        public const string PropertyPage = "propertypage";

        /// <summary>
        /// An <see cref="System.String"/> indicating a quote
        /// </summary>
        public const string Quote = "\"";

        /// <summary>
        /// An <see cref="System.String"/> indicating the right script bracket
        /// </summary>
        public const string RightScriptingBracket = "%}";

        /// <summary>
        /// An <see cref="System.String"/> indicating the visual style
        /// </summary>
        public const string VisualStyle = "VisualStyle";
    }
}
