// The part's string resource class, with the one string its code reads.
namespace SelsaRen.SourceControl.SC.Properties
{
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager s_resourceManager;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                {
                    s_resourceManager = new global::System.Resources.ResourceManager("SelsaRen.SourceControl.SC.Properties.Resources", typeof(Resources).Assembly);
                }
                return s_resourceManager;
            }
        }

        internal static string VERSION_DOES_NOT_EXIST
        {
            get { return ResourceManager.GetString("VERSION_DOES_NOT_EXIST"); }
        }
    }
}
