/*
 * Gathers the general and shared settings for a settings form from two stores. Most values come
 * from the local Program.Services.Settings object, while ShowSystemDatabases and the SMTP values
 * come from an array of key/value Setting rows passed to the constructor. Keyed lookups go through
 * two FindSetting helpers, which take the first row whose Key matches exactly and fall back to a
 * default when it is absent or cannot be parsed. SaveGeneralSettingsAsync writes
 * ShowSystemDatabases through a data context, then copies the local values back and saves them.
 * SaveSharedSettingsAsync writes only the SMTP values through the data context.
 */
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Data.Extensions;
using System.ComponentModel.DataAnnotations;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Threading;

namespace SelsaRen.Defrag.UI.ViewModels
{
    /// <summary>
    /// Every value is copied in at construction, so later changes to either source are not seen
    /// until a new instance is built.
    /// </summary>
    internal class SettingsViewModel
    {
        /// <summary>
        /// The dbSettings array must not be null, since AsQueryable below throws on a null source.
        /// An empty array gives every keyed value its fallback: false, null, or 25 for the port.
        /// </summary>
        public SettingsViewModel(Setting[] dbSettings)
        {
            this.RepositoryHealthCheckInterval = Program.Services.Settings.RepositoryHealthCheckInterval;
            this.AgentHealthCheckInterval = Program.Services.Settings.AgentHealthCheckInterval;
            this.Skin = Program.Services.Settings.Skin;
            this.MediumFragmentationStart = Program.Services.Settings.MediumFragmentationStart;
            this.HighFragmentationStart = Program.Services.Settings.HighFragmentationStart;
            this.LowFragmentationColor = Program.Services.Settings.LowFragmentationColor;
            this.MediumFragmentationColor = Program.Services.Settings.MediumFragmentationColor;
            this.HighFragmentationColor = Program.Services.Settings.HighFragmentationColor;
            this.ShowLowFragmentation = Program.Services.Settings.ShowLowFragmentation;
            this.ShowMediumFragmentation = Program.Services.Settings.ShowMediumFragmentation;
            this.ShowHighFragmentation = Program.Services.Settings.ShowHighFragmentation;
            this.AutoCheckIndexes = Program.Services.Settings.AutoCheckIndexes;
            this.AutoCheckIndexesAbove = Program.Services.Settings.AutoCheckIndexesAbove;
            this.IncludeColumnHeaders = Program.Services.Settings.IncludeColumnHeaders;
            this.Author = Program.Services.Settings.Author;
            this.DateToHeader = Program.Services.Settings.DateToHeader;
            this.Legal = Program.Services.Settings.Legal;
            this.AuthorText = Program.Services.Settings.AuthorText;
            this.LegalText = Program.Services.Settings.LegalText;
            this.DateFormatType = Program.Services.Settings.DateFormatType;
            this.DateFormatType1 = Program.Services.Settings.DateFormatType1;
            this.PagesAbove = Program.Services.Settings.PagesAbove;
            this.ShowPages = Program.Services.Settings.ShowPages;
            this.ShowDuplicate = Program.Services.Settings.ShowDuplicate;
            this.ShowUnused = Program.Services.Settings.ShowUnused;
            this.NeedRebuild = Program.Services.Settings.NeedRebuild;
            // The view-model property NeedReorganize is paired with the settings member
            // NeedReogranize here, in SetDefaults and in SaveGeneralSettingsAsync.
            this.NeedReorganize = Program.Services.Settings.NeedReogranize;

            // Wraps the in-memory array as a queryable so both FindSetting overloads share one
            // input type. The queries still run over the array in memory.
            var settings = dbSettings.AsQueryable();
            this.ShowSystemDatabases = FindSetting<bool>(
                settings,
                "ShowSystemDatabases",
                bool.TryParse,
                false);
            this.SmtpHost = FindSetting(settings, "SmtpHost");
            // Example: a row "SmtpPort" = "587" gives 587. A value of "abc", or no such row, gives
            // 25.
            this.SmtpPort = FindSetting(
                settings,
                "SmtpPort",
                int.TryParse,
                25);
            // The property is SmtpUseSsl but the stored key is "SmtpEnableSsl".
            // SaveSharedSettingsAsync writes the same key, so reads and writes stay paired.
            this.SmtpUseSsl = FindSetting(
                settings,
                "SmtpEnableSsl",
                bool.TryParse,
                false);
            this.SmtpLogin = FindSetting(settings, "SmtpLogin");
            this.SmtpPassword = FindSetting(settings, "SmtpPassword");
            this.SmtpSubject  = FindSetting(settings, "SmtpSubject");
        }

        /// <summary>
        /// Matches the method-group shape of bool.TryParse and int.TryParse, so the constructor can
        /// pass them directly as the parser for each setting.
        /// </summary>
        private delegate bool TryParseDelegate<T>(string input, out T value);

        /// <summary>
        /// Returns the parsed value of the first row whose Key equals key (an exact, case-sensitive
        /// string comparison). Otherwise it returns defaultValue. If keys are duplicated, only the
        /// first matching row is tried: when that row fails to parse, the default is returned even
        /// if a later row would parse.
        /// </summary>
        private T FindSetting<T>(
            IQueryable<Setting> settings,
            string key,
            TryParseDelegate<T> tryParse,
            T defaultValue = default)
        {
            var dbValue = settings.FirstOrDefault(s => s.Key == key);
            if (dbValue != null)
            {
                T value;
                string input = dbValue.Value;
                // A null or malformed Value makes TryParse return false, and control falls through
                // to the default. bool.TryParse accepts "true" and "false" in any letter case.
                if (tryParse(input, out value))
                {
                    return value;
                }
            }

            return defaultValue;
        }

        /// <summary>
        /// String settings need no parsing. This returns the first matching row's Value as stored,
        /// including null, or null when no row has the key.
        /// </summary>
        private string FindSetting(IQueryable<Setting> settings, string key)
        {
            return settings.Where(s => s.Key == key).Select(s => s.Value).FirstOrDefault();
        }

        /// <summary>
        /// Resets the local settings object first and then copies from it, so the properties show
        /// the defaults rather than the previous values. The SMTP properties are not touched.
        /// ShowSystemDatabases is set to false, matching the constructor's fallback when the key is
        /// missing. Nothing is written to the database here.
        /// </summary>
        internal void SetDefaults()
        {
            Program.Services.Settings.SetDefaults();
            this.RepositoryHealthCheckInterval = Program.Services.Settings.RepositoryHealthCheckInterval;
            this.AgentHealthCheckInterval = Program.Services.Settings.AgentHealthCheckInterval;
            this.Skin = Program.Services.Settings.Skin;
            this.MediumFragmentationStart = Program.Services.Settings.MediumFragmentationStart;
            this.HighFragmentationStart = Program.Services.Settings.HighFragmentationStart;
            this.LowFragmentationColor = Program.Services.Settings.LowFragmentationColor;
            this.MediumFragmentationColor = Program.Services.Settings.MediumFragmentationColor;
            this.HighFragmentationColor = Program.Services.Settings.HighFragmentationColor;
            this.ShowLowFragmentation = Program.Services.Settings.ShowLowFragmentation;
            this.ShowMediumFragmentation = Program.Services.Settings.ShowMediumFragmentation;
            this.ShowHighFragmentation = Program.Services.Settings.ShowHighFragmentation;
            this.AutoCheckIndexes = Program.Services.Settings.AutoCheckIndexes;
            this.AutoCheckIndexesAbove = Program.Services.Settings.AutoCheckIndexesAbove;
            this.IncludeColumnHeaders = Program.Services.Settings.IncludeColumnHeaders;
            this.Author = Program.Services.Settings.Author;
            this.DateToHeader = Program.Services.Settings.DateToHeader;
            this.Legal = Program.Services.Settings.Legal;
            this.AuthorText = Program.Services.Settings.AuthorText;
            this.LegalText = Program.Services.Settings.LegalText;
            this.DateFormatType1 = Program.Services.Settings.DateFormatType1;
            this.DateFormatType = Program.Services.Settings.DateFormatType;
            this.ShowSystemDatabases = false;
            this.PagesAbove = Program.Services.Settings.PagesAbove;
            this.ShowPages = Program.Services.Settings.ShowPages;
            this.ShowDuplicate = Program.Services.Settings.ShowDuplicate;
            this.ShowUnused = Program.Services.Settings.ShowUnused;
            this.NeedRebuild = Program.Services.Settings.NeedRebuild;
            this.NeedReorganize = Program.Services.Settings.NeedReogranize;
        }

        public int RepositoryHealthCheckInterval { get; set; }
        public int AgentHealthCheckInterval { get; set; }
        public bool ShowSystemDatabases { get; set; }
        public string Skin { get; set; }
        public string SmtpHost { get; set; }
        public int SmtpPort { get; set; }
        public bool SmtpUseSsl { get; set; }
        public string SmtpLogin { get; set; }
        public string SmtpPassword { get; set; }
        public string SmtpSubject { get; set; }
        public int MediumFragmentationStart { get; set; }
        public int HighFragmentationStart { get; set; }
        public int LowFragmentationColor { get; set; }
        public int MediumFragmentationColor { get; set; }
        public int HighFragmentationColor { get; set; }
        public bool AutoCheckIndexes { get; set; }
        public int AutoCheckIndexesAbove { get; set; }
        public bool ShowLowFragmentation { get; set; }
        public bool ShowMediumFragmentation { get; set; }
        public bool ShowHighFragmentation { get; set; }
        public bool IncludeColumnHeaders { get; set; }
        public bool Author { get; set; }
        public bool DateToHeader { get; set; }
        public bool Legal { get; set; }
        [DisplayFormat(NullDisplayText = "First Name")]
        public string AuthorText { get; set; }
        [DisplayFormat(NullDisplayText = "First Name")]
        public string LegalText { get; set; }
        public int DateFormatType1 { get; set; }
        public string DateFormatType { get; set; }
        public int PagesAbove { get; set; }
        public bool ShowPages { get; set; }
        public bool ShowDuplicate { get; set; }
        public bool ShowUnused { get; set; }
        public bool NeedRebuild { get; set; }
        public bool NeedReorganize { get; set; }


        /// <summary>
        /// The database write is awaited first. If it throws or is cancelled, the local values
        /// below are neither copied nor saved. SMTP values are not written here.
        /// </summary>
        public async Task SaveGeneralSettingsAsync(IDataContext db, CancellationToken cancellationToken)
        {
            await db.Settings.SetValueAsync(
                "ShowSystemDatabases",
                this.ShowSystemDatabases,
                cancellationToken);
            Program.Services.Settings.RepositoryHealthCheckInterval = this.RepositoryHealthCheckInterval;
            Program.Services.Settings.AgentHealthCheckInterval = this.AgentHealthCheckInterval;
            Program.Services.Settings.Skin = this.Skin;
            Program.Services.Settings.MediumFragmentationStart = this.MediumFragmentationStart;
            Program.Services.Settings.HighFragmentationStart = this.HighFragmentationStart;
            Program.Services.Settings.LowFragmentationColor = this.LowFragmentationColor;
            Program.Services.Settings.MediumFragmentationColor = this.MediumFragmentationColor;
            Program.Services.Settings.HighFragmentationColor = this.HighFragmentationColor;
            Program.Services.Settings.ShowLowFragmentation = this.ShowLowFragmentation;
            Program.Services.Settings.ShowMediumFragmentation = this.ShowMediumFragmentation;
            Program.Services.Settings.ShowHighFragmentation = this.ShowHighFragmentation;
            Program.Services.Settings.AutoCheckIndexes = this.AutoCheckIndexes;
            Program.Services.Settings.AutoCheckIndexesAbove = this.AutoCheckIndexesAbove;
            Program.Services.Settings.IncludeColumnHeaders = this.IncludeColumnHeaders;
            Program.Services.Settings.Author = this.Author;
            Program.Services.Settings.DateToHeader = this.DateToHeader;
            Program.Services.Settings.Legal = this.Legal;
            Program.Services.Settings.DateFormatType1 = this.DateFormatType1;
            Program.Services.Settings.DateFormatType = this.DateFormatType;
            Program.Services.Settings.AuthorText = this.AuthorText;
            Program.Services.Settings.LegalText = this.LegalText;
            Program.Services.Settings.PagesAbove = this.PagesAbove;
            Program.Services.Settings.ShowPages = this.ShowPages;
            Program.Services.Settings.ShowDuplicate = this.ShowDuplicate;
            Program.Services.Settings.ShowUnused = this.ShowUnused;
            Program.Services.Settings.NeedRebuild = this.NeedRebuild;
            Program.Services.Settings.NeedReogranize = this.NeedReorganize;
            // Every property except the database-backed ones is copied just above, so the values
            // saved here are exactly what the form holds.
            Program.Services.Settings.Save(true);
        }

        /// <summary>
        /// Writes the six SMTP values one key at a time, in sequence. If one write fails or the
        /// token is cancelled, the keys written before it are not rolled back by this method. Null
        /// strings are passed through to SetValueAsync unchanged.
        /// </summary>
        public async Task SaveSharedSettingsAsync(IDataContext db, CancellationToken cancellationToken)
        {
            await db.Settings.SetValueAsync(
                "SmtpHost",
                this.SmtpHost,
                cancellationToken);
            await db.Settings.SetValueAsync(
                "SmtpPort",
                this.SmtpPort,
                cancellationToken);
            // Uses the "SmtpEnableSsl" key that the constructor reads, not the property name.
            await db.Settings.SetValueAsync(
                "SmtpEnableSsl",
                this.SmtpUseSsl,
                cancellationToken);
            await db.Settings.SetValueAsync(
                "SmtpLogin",
                this.SmtpLogin,
                cancellationToken);
            await db.Settings.SetValueAsync(
                "SmtpPassword",
                this.SmtpPassword,
                cancellationToken);
            await db.Settings.SetValueAsync(
                "SmtpSubject",
                this.SmtpSubject,
                cancellationToken);
        }
    }
}
