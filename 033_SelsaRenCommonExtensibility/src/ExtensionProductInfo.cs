using SelsaRen.Common.CommonLib;
using SelsaRen.Common.Exceptions;
using SelsaRen.Common.Misc;
using System;
using System.Reflection;

namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// Extension class for product information handling
    /// </summary>
    public class ExtensionProductInfo : IProductInfo
    {
        /// <summary>Backfield value for the version</summary>
        private Version m_version;

        /// <summary>
        /// Get or set instance of the class 
        /// </summary>
        public static IProductInfo Instance { get; set; }

        /// <summary>
        /// Get the product name
        /// </summary>
        public override string ProductName
        {
            get
            {
                // Instance must be set before this is read, or a NullReferenceException is thrown.
                return Instance.ProductName;
            }
        }

        /// <summary>
        /// Get the update manifest location
        /// </summary>
        public override string UpdateManifestLocation
        {
            get
            {
                // Like ProductName, this depends on Instance already being assigned.
                return Instance.UpdateManifestLocation;
            }
        }

        /// <summary>
        /// Get the product version
        /// </summary>
        public override Version Version
        {
            get 
            {
                // Assembly.GetExecutingAssembly() gives the version of the assembly holding this
                // class. It is read on first use and then cached. Concurrent first reads may each
                // compute it, but they store the same value.
                if (m_version == null)
                    m_version = Assembly.GetExecutingAssembly().GetName().Version;
                return m_version;
            }
        }
    }
}
