/*
 * Wraps language preferences as six lists of Language wrappers: client languages and their
 * override, and preferred content, display, display without client, and search languages.
 */
using System.Collections.Generic;
using SelsaRen.Common.SharePointLoader.Data.Metadata;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Language
{
    public class LanguageSettings : BaseMetadata
    {
        #region Constructor

        public LanguageSettings(object spObject) : base(spObject)
        {

        }

        #endregion

        #region Properties

        /// <summary>
        /// None of the lists is created here; each stays null until this assembly assigns it.
        /// </summary>
        public List<Settings.Language.Language> ClientLanguages { get; internal set; }

        public List<Settings.Language.Language> ClientLanguagesOverride { get; internal set; }

        public List<Settings.Language.Language> PreferredContentLanguages { get; internal set; }

        public List<Settings.Language.Language> PreferredDisplayLanguages { get; internal set; }

        public List<Settings.Language.Language> PreferredDisplayLanguagesNoClient { get; internal set; }

        public List<Settings.Language.Language> PreferredSearchLanguages { get; internal set; }

        #endregion
    }
}
