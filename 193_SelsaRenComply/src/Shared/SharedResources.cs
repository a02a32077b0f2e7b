/*
 * Exposes the embedded Comply icon as a stream. It is found by the executing assembly's name
 * followed by ".Comply.ico".
 */
using System.IO;
using System.Reflection;
using SelsaRen.Common.Misc;



namespace SelsaRen.Comply.Shared
{
    public class SharedResources
    {
        #region comply icon, used by plugin config dialog
    
        public static Stream GetComplyIcon()
        {
            // The resource name depends on the assembly name, so renaming the assembly changes
            // which resource is looked up.
            return Resources.GetEmbeddedResource(Assembly.GetExecutingAssembly().GetName().Name + ".Comply.ico");
        }


        #endregion       
    }
}
