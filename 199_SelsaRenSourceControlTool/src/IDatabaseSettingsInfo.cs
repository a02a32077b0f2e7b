/*
 * Declares settings kept for one database, including a Loaded flag and Save, which takes another
 * settings instance.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.SourceControlTool
{
    public interface IDatabaseSettingsInfo
    {
        string Collation { get; }

        ScriptCompatibilityLevel ServerVersion { get; set; }

        string ServerName { get; }

        string DatabaseName { get; }

        string FilePath { get; }

        int DatabaseVersionInfo { get; set; }

        bool Loaded { get; }

        void Save(IDatabaseSettingsInfo databaseSettingsInfo);
    }
}
