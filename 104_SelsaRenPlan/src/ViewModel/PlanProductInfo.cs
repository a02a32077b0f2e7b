/*
 * Supplies product details for the Plan application. The name and version come from reflection on
 * the executing assembly, and the release notes and update manifest locations are fixed constants.
 * A lazily created shared instance is available through Instance, which also records the executing
 * assembly on first access. The state is kept in static fields, so every instance shares the same
 * activation manager and assembly references.
 */
using System;
using System.Linq;
using System.Reflection;
using SelsaRen.Common.Misc;
using SelsaRen.Activation;

namespace SelsaRen.Plan.ViewModel
{
    public class PlanProductInfo : IProductInfo
    {
        #region Constants
        public const string RELEASE_NOTES_LOCATION = "http://www.toolvendor.example/sql_tools_readme.aspx?Product=Plan";
        public const string MANIFEST_LOCATION = "http://www.toolvendor.example/manifest/doc/manifest.xml";
        #endregion

        private static ActivationManager s_activationManager = null;
        private static PlanProductInfo s_instance = null;
        private static System.Reflection.Assembly s_assembly = null;

        public PlanProductInfo()
        {
            // s_activationManager is static, so constructing any instance clears it for all
            // instances.
            s_activationManager = null;
        }

        public ActivationManager ActivationManager
        {
            get
            {
                return s_activationManager;
            }
        }

        public static PlanProductInfo Instance
        {
            get
            {
                // The first access creates the instance and stores the executing assembly; later
                // accesses return the same object.
                if (s_instance == null)
                {
                    s_instance = new PlanProductInfo();
                    s_instance.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                }
                return s_instance;
            }
        }

        public override string ProductName
        {
            get 
            {
                object[] attributes =
                    System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(
                        typeof (System.Reflection.AssemblyProductAttribute), false);
                // Returns an empty string when the assembly carries no AssemblyProductAttribute;
                // otherwise it returns the Product text of the first attribute found.
                return attributes.Length == 0
                           ? String.Empty
                           : ((AssemblyProductAttribute) attributes[0]).Product;
            }
        }


        public override string UpdateManifestLocation
        {
            get { return MANIFEST_LOCATION; }
        }

        /// <summary>
        /// Current version from assembly reference
        /// </summary>
        public override Version Version
        {
            get
            {
                // The version is read from the executing assembly's name, which holds its
                // AssemblyVersion, for example 1.2.0.0.
                return System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        /// <summary>
        /// Specifies URL of help page for current product
        /// </summary>
        public string HelpUrl { get; set; }

        public bool isAppActivated
        {
            get
            {
                return true;
            }
        }

        public void SetApplicationAssembly(System.Reflection.Assembly asm)
        {
            s_assembly = asm;
        }
    }
}
