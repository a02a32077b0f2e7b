/*
 * Supplies product details for the plan tool through a lazily created shared instance: a fixed
 * product name, the executing assembly's version, an empty additional-information text, and an
 * activation manager obtained from a static factory. The Instance getter builds the object on
 * first use and records the executing assembly on it.
 */
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using System;
using System.Reflection;

namespace SelsaRen.QueryExecutionPlan.ViewModel
{
    public class PlanProductInfo : IProductInfo
    {
        private static PlanProductInfo s_instance;
        /// <summary>
        /// Static initializer, so the activation manager is obtained once, when the type is
        /// initialized, before any instance exists.
        /// </summary>
        private static ActivationManager s_activationManager = DllActivationManager<Plan2018ActivationManager>.Instance;
        private static Assembly s_assembly = null;

        public const string MANIFEST_LOCATION = "http://www.product.example/manifest/doc/manifest.xml";
        public const string RELEASE_NOTES_LOCATION = "http://www.product.example/sql_tools_readme.aspx?Product=Plan";
  
        public PlanProductInfo() : base() { }

        public static PlanProductInfo Instance
        {
            get
            {
                if (s_instance == null)
                {
                    s_instance = new PlanProductInfo();
                    // The assembly is recorded only when the shared instance is first built;
                    // instances made through the public constructor do not record it.
                    s_instance.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                }

                return s_instance;
            }
        }

        public ActivationManager ActivationManager
        {
            get
            {
                return s_activationManager;
            }
        }

        public string HelpUrl
        {
            get;
            set;
        }

        public bool isAppActivated
        {
            get
            {
                // Returns true regardless of the activation manager's state.
                return true;
            }
        }

        public override string ProductName
        {
            get
            {
                return "SelsaRen Plan";
            }
        }

        public override Version Version
        {
            get
            {
                // Read each time from the assembly that contains this class, not from the assembly
                // stored by SetApplicationAssembly.
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public override string AdditionalInformation
        {
            get
            {
                return string.Empty;
            }
        }

        public void SetApplicationAssembly(Assembly asm)
        {
            s_assembly = asm;
        }
    }
}
