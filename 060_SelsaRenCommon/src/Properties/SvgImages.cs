namespace SelsaRen.Common.UI.Properties
{
    /// <summary>
    /// The SVG icon resources, one byte[] entry per Icons name.
    /// </summary>
    internal class SvgImages
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("SelsaRen.Common.UI.Properties.SvgImages", typeof(SvgImages).Assembly);
                }
                return resourceMan;
            }
        }
    }
}
