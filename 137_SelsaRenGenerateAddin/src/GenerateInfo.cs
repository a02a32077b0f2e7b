/*
 * Supplies the add-in's product details: its name and version come from the executing assembly's
 * metadata, and its update manifest location comes from a file or a fixed default. A single shared
 * instance is created on first access to Instance, which also records the executing assembly.
 */
using System;
using System.IO;
using System.Reflection;
using SelsaRen.Activation;
using SelsaRen.Common.Misc;
using SelsaRen.Common.CommonLib.Common;
using SelsaRen.Common.Logging;

namespace SelsaRen.Generate.Addin
{
    public class GenerateInfo : IProductInfo
    {
        /// <summary>
        /// Name of an optional file next to the assembly; if it exists, its whole text is used as
        /// the manifest location.
        /// </summary>
        public const string TEST_MANIFEST_FILE = "manifest.txt";
        public const string MANIFEST_LOCATION = "http://www.vendor.example/manifest/generate/manifest.xml";

        private static Assembly s_assembly;
        private static GenerateInfo s_instance;
        private ActivationManager m_activationManager;

        public ActivationManager ActivationManagerWrapper
        {
            get
            {
                return this.m_activationManager;
            }
        }

        public override string ProductName
        {
            get
            {
                // Returns the Product value of the first AssemblyProductAttribute, or an empty
                // string when the assembly has none.
                object[] customAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyProductAttribute), false);
                if (customAttributes.Length == 0)
                    return "";
                return ((AssemblyProductAttribute)customAttributes[0]).Product;
            }
        }

        public bool isAppActivated { get; private set; }

        public override string UpdateManifestLocation
        {
            get
            {
                try
                {
                    // Joins the assembly's directory and the file name with a backslash, so an
                    // assembly in C:\App is checked for C:\App\manifest.txt.
                    string path = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\" + GenerateInfo.TEST_MANIFEST_FILE;
                    if (File.Exists(path))
                        return File.ReadAllText(path);
                }
                catch (Exception ex)
                {
                    // Path or read errors are only logged, and the fixed MANIFEST_LOCATION is
                    // returned instead.
                    Logger.Info(ex.Message);
                }
                return GenerateInfo.MANIFEST_LOCATION;
            }
        }

        public override Version Version
        {
            get
            {
                return Assembly.GetExecutingAssembly().GetName().Version;
            }
        }

        public static GenerateInfo Instance
        {
            get
            {
                // The instance is created only on the first access, and later calls return the
                // same object.
                if (GenerateInfo.s_instance == null)
                {
                    GenerateInfo.s_instance = new GenerateInfo();
                    // This call goes through Instance, which now finds s_instance already set and
                    // returns it without creating another.
                    GenerateInfo.Instance.SetApplicationAssembly(Assembly.GetExecutingAssembly());
                }
                return GenerateInfo.s_instance;
            }
        }

        public void SetApplicationAssembly(Assembly asm)
        {
            GenerateInfo.s_assembly = asm;
        }

        public GenerateInfo()
        {
            // ActivationManagerWrapper returns this field, so it yields null until the field is
            // assigned.
            this.m_activationManager = null;
        }
    }
}
