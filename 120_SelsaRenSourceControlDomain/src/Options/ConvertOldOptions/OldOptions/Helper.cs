/*
 * Caches the repository working copy folder, filling it from the default application data folder
 * on a read that finds it null or empty.
 */
namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    public static class Helper
    {
        private static string s_repositoryWorkingCopy;
        public static string RepositoryWorkingCopy
        {
            get
            {
                if (string.IsNullOrEmpty(s_repositoryWorkingCopy))
                {
                    s_repositoryWorkingCopy = FileUtility.DefaultApplicationAppDataFolder;
                }

                return s_repositoryWorkingCopy;
            }
        } 
    }
}
