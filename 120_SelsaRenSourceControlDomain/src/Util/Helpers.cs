namespace SelsaRen.SourceControl.Domain.Util
{
    public static class Helpers
    {
        /// <summary>
        /// Gets the current machine name and user name
        /// </summary>
        /// <returns>The computer and current user name</returns>
        public static string GetLocalUser()
        {
            // Example: machine "PC1" and user "anna" give "PC1\anna".
            return (System.Environment.MachineName + "\\" + System.Environment.UserName);
        }
    }
}
