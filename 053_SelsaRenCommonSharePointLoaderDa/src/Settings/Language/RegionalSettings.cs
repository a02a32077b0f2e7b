/*
 * Wraps regional settings: installed languages and time zones at both global and local level, the
 * locales, the server language at both levels, and the current time zone, all held as Language and
 * TimeZone wrappers.
 */
using SelsaRen.Common.SharePointLoader.Data.Metadata;
using Microsoft.SharePoint.Administration;
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.SharePointLoader.Data.Settings.Language
{
    public class RegionalSettings : BaseMetadata
    {
        #region Constructor

        internal RegionalSettings(object spObject) : base (spObject)
        {
        }

        #endregion

        #region Properties

        public List<Settings.Language.Language> GlobalInstalledLanguages { get; internal set; }

        public Settings.Language.Language GlobalServerLanguage { get; internal set; }

        public List<Settings.Language.TimeZone> GlobalTimeZones { get; internal set; }

        public List<Settings.Language.Language> InstalledLanguages { get; internal set; }
        
        public List<Settings.Language.Language> Locales { get; internal set; }

        public Settings.Language.Language ServerLanguage { get; internal set; }

        /// <summary>
        /// TimeZone here resolves to Settings.Language.TimeZone, not System.TimeZone, because types
        /// in the enclosing namespace take precedence over the using System import.
        /// </summary>
        public TimeZone TimeZone { get; internal set; }

        public List<Settings.Language.TimeZone> TimeZones { get; internal set; }

        #endregion
    }
}
