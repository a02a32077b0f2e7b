/*
 * Describes one document converter: its id, source and target formats, language culture, size
 * limit, retry count, timeout and whether it shows in the UI. It builds on PersistedBaseItem, so
 * it also carries that type's id, name, status and property table. Every value can be read from
 * anywhere but set only from inside this assembly.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Administration
{
    public class DocumentConverter : PersistedBaseItem
    {
        internal DocumentConverter(object spObject) : base(spObject)
        {
        }

        [ExcludeFromCodeCoverage]
        public System.Guid ConverterId
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ConvertFrom
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public string ConvertTo
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public bool DisplayInUI
        {
            get;
            internal set;
        }

        /// <summary>
        /// Turns the size limit into display text: -1 gives "Not specified", while any other value,
        /// say 2048, gives its number text "2048".
        /// </summary>
        public string FriendlyMaxFileSize
        {
            get
            {
                if (MaxFileSize == -1)
                    return "Not specified";

                return MaxFileSize.ToString();
            }
        }

        [ExcludeFromCodeCoverage]
        public CultureInfo LanguageCulture
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int MaxFileSize
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int Retries
        {
            get;
            internal set;
        }

        [ExcludeFromCodeCoverage]
        public int Timeout
        {
            get;
            internal set;
        }
    }
}
