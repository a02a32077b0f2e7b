using System.IO;
using SelsaRen.Common.Formatting.ClientCode;
using SelsaRen.Refactor.Options;

namespace SelsaRen.Refactor
{
    /// <summary>
    /// For the older Refactor add-ins: the "copy code as" languages. The languages live in the
    /// options file of 105's ApplicationOptions (Helper.OptionsFilePathCurrent, the path the callers give), which reads
    /// older layouts of that file too; the copy itself is AddinWrapper.CopySqlCodeAs.
    /// </summary>
    internal class CopySqlCode
    {
        private static readonly CopySqlCode s_instance = new CopySqlCode();

        internal static CopySqlCode Instance
        {
            get { return s_instance; }
        }

        internal LanguageSettingsCollection LangSettingList
        {
            get { return ApplicationOptions.Instance.Public.LanguageColl; }
        }

        internal static string CopySql(string text, LanguageSettings lang)
        {
            return AddinWrapper.CopySqlCodeAs(text, lang);
        }

        internal bool LoadSettingsFromFile(string path)
        {
            // Without the file nothing is read (ApplicationOptions would write its defaults there), so the callers'
            // own migration of older files still finds it missing.
            if (!File.Exists(path))
                return false;
            ApplicationOptions.Instance.Load();
            return LangSettingList.Count > 0;
        }

        internal bool LoadOldSettingsFromFile(string path)
        {
            return LoadSettingsFromFile(path);
        }

        internal void SaveSettingsToFile(string path)
        {
            ApplicationOptions.Instance.Save();
        }

        internal void SetDefaultLanguages()
        {
            LangSettingList.SetDefaultLanguages();
        }
    }
}
