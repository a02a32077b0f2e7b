/*
 * Supplies product data to the activation and update code: name and version come from the
 * executing assembly, and the update manifest address comes from a manifest.txt beside it, or else
 * the fixed URL. Instance creates one shared object lazily and registers the executing assembly
 * both on it and with ProductInfo at that moment.
 */
using SelsaRen.Activation;
using SelsaRen.Activation.UI;
using SelsaRen.Activation.UI.Misc;
using SelsaRen.Common.Misc;
using System;
using System.Reflection;

namespace SelsaRen.Complete
{
    public class AddinInfo : IProductInfo
    {

        private static Assembly s_assembly;

        /// <summary>
        /// The whole unchanged text of this file, looked up in the assembly's folder, replaces
        /// MANIFEST_LOCATION.
        /// </summary>
        public const string TEST_MANIFEST_FILE = "manifest.txt";

        public const string MANIFEST_LOCATION = "http://updates.example/manifest/complete/manifest.xml";

        /// <summary>
        /// Holds the singleton instance
        /// </summary>
        private static AddinInfo s_instance;

        private ActivationManager m_activationManager;

        public AddinInfo()
        {
            m_activationManager = null;
        }

        public ActivationManager ActivationManagerWrapper
        {
            get { return m_activationManager; }
        }

        public override string ProductName
        {
            get
            {
                object[] attributes = System.Reflection.Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(System.Reflection.AssemblyProductAttribute), false);
                // Only the first AssemblyProductAttribute is used; without one the name is an
                // empty string.
                return attributes.Length == 0 ? "" : ((System.Reflection.AssemblyProductAttribute)attributes[0]).Product;
            }
        }

        /// <summary>
        /// Get whether the application is activated or not
        /// </summary>
        public bool isAppActivated { get; private set; }

        public override string UpdateManifestLocation
        {
            get
            {
                try
                {
                    // For an assembly loaded from C:\Addin this gives C:\Addin\manifest.txt.
                    var path = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\" + TEST_MANIFEST_FILE;
                    if(System.IO.File.Exists(path))
                    {
                        return System.IO.File.ReadAllText(path);
                    }

                }
                catch(Exception ex)
                {
                    // Failures reading the override are only logged, so the getter falls back to
                    // the fixed address instead of throwing.
                    AddinLogger.Instance.Info("Error while retrieving test manifest location: {0}", ex.Message);
                }
                return MANIFEST_LOCATION;
            }
        }

        public override System.Version Version
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }

        public static AddinInfo Instance
        {
            get
            {
                //Not thread safe implementation. It's assumed that no more than a single usage.
                if (s_instance == null)
                {
                    // s_instance is assigned before the nested Instance call below, so that call
                    // returns this object instead of recursing.
                    s_instance = new AddinInfo();

                    //Note: Update assembly to use
                    AddinInfo.Instance.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                    ProductInfo.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                }
                return s_instance;
            }

        }

        public void SetApplicationAssembly(System.Reflection.Assembly asm)
        {
            // The field is static, so a later call replaces the assembly for every instance.
            s_assembly = asm;
        }
    }
}
