/*
 * Prepares the managed side of the installer. InitializeInstaller registers product info,
 * configures the logger from it, writes host details, and then sets process-wide HTTP settings.
 * InitializeResolver lets dependencies load from this assembly's own folder. InnoSetupOptions is a
 * lazily created shared options object that telemetry receives for its on/off switch.
 */
using System;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.InteropServices;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Misc;
using SelsaRen.Common.ReactiveTelemetry;

namespace SelsaRen.InnoSetup
{
    [ComVisible(true)]
    public class Initializer
    {
        public static void InitializeInstaller([MarshalAs(UnmanagedType.LPWStr)] string version)
        {
            // Must run before InitLogger, which reads the app-data folder and product name from
            // ProductInfo. Version.Parse throws on a malformed version string.
            ProductInfo.Instance.Initialize(SelsaRenProductId.Installer, Version.Parse(version));
            InitLogger();

            LogHostInfo();

            // These ServicePointManager settings apply to the whole process and restrict later
            // connections to TLS 1.2.
            ServicePointManager.Expect100Continue = true;
            ServicePointManager.DefaultConnectionLimit = 9999;
            ServicePointManager.SecurityProtocol =
            SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Each call adds another handler, so call this once, before any type that needs a
        /// separately shipped assembly is loaded.
        /// </summary>
        public static void InitializeResolver()
        {
            AppDomain.CurrentDomain.AssemblyResolve += ResolveEventHandler;
        }

        private static void InitLogger()
        {
            Logger.LogFolder = Path.Combine(ProductInfo.Instance.ApplicationAppDataFolder, "Log");
            // Spaces are removed, so a product name "A B" gives "AB.log".
            Logger.LogFileName = ProductInfo.Instance.ProductName.Replace(" ", "") + ".log";
            Logger.Level = LoggingLevel.Debug;
            Logger.MaxLogSize = 10485760; //10M
        }

        private static void LogHostInfo()
        {
            Logger.Info("Starting SelsaRen Installer " + ProductInfo.Instance.FormatVersion);
            var archType = Environment.Is64BitOperatingSystem ? "x64" : "x86";
            Logger.Info(string.Format("{0} ({1}) {2}, {3} processor cores", Environment.OSVersion, Environment.OSVersion.Platform, archType, Environment.ProcessorCount));
        }

        private static Assembly ResolveEventHandler(object sender, ResolveEventArgs args)
        {
            var executingAssemblyLocation = Assembly.GetExecutingAssembly().Location;
            var assemblyName = new AssemblyName(args.Name);
            var libraryPath = Path.Combine(Path.GetDirectoryName(executingAssemblyLocation), assemblyName.Name + ".dll");

            return File.Exists(libraryPath) ? Assembly.LoadFrom(libraryPath) : null;
        }
    }

    [ComVisible(true)]
    public class InnoSetupOptions : ITelemetryOptions
    {
        private static readonly Lazy<InnoSetupOptions> s_instance = new Lazy<InnoSetupOptions>(() => new InnoSetupOptions());

        public static InnoSetupOptions Instance => s_instance.Value;

        public InnoSetupOptions()
        {
            TelemetryOn = true;
        }
        public bool TelemetryOn { get; set; }

        public event Action TelemetryOptionsChanged;

        /// <summary>
        /// Setting TelemetryOn does not call this, so code that changes the flag must raise the
        /// event itself.
        /// </summary>
        public virtual void OnTelemetryOptionsChanged()
        {
            TelemetryOptionsChanged?.Invoke();
        }
    }
}
