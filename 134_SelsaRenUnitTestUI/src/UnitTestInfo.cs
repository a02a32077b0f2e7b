/*
 * Supplies product details for the shared product-info base, taking the version from the assembly
 * containing this code, and holds constant names for an update manifest location and a test
 * manifest file.
 */
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.Misc;

namespace SelsaRen.UnitTest.UI
{
    public class UnitTestInfo : IProductInfo
    {
        public override string ProductName => "SelsaRen Unit Test";

        /// <summary>
        /// Gets the version of the product.
        /// </summary>
        /// <returns></returns>
        public override System.Version Version => Assembly.GetExecutingAssembly().GetName().Version;

        public override string AdditionalInformation { get; }

        /// <summary>
        /// As a const, this value is compiled into every assembly that reads it, so changing it
        /// means rebuilding those assemblies too.
        /// </summary>
        public const string MANIFEST_LOCATION = @"http://www.updates.example/manifest/UnitTest/manifest.xml";

        public const string TEST_MANIFEST_FILE = "manifest.txt";
    }
}
