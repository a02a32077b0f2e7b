using SelsaRen.Trigger.Core;

namespace SelsaRen.Trigger.Helpers
{
    /// <summary>
    /// Opens the project the main form works on
    /// </summary>
    public static class ProjectHelper
    {
        /// <summary>
        /// The project saved in the file, or a new project when no file is given
        /// </summary>
        public static TriggerProject OpenProject(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return new TriggerProject();
            return new TriggerProject(fileName);
        }
    }
}
