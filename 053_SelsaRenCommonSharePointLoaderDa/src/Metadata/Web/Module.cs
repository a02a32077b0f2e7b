using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web
{
    /// <summary>
    /// Part of a Web Page Provisioning (WPP) structure that contains data to be merged with a single Web page.
    /// This type supports the .NET Framework infrastructure and is not intended to be used directly from your code.
    /// </summary>
    public class Module : BaseMetadata
    {
        /// <summary>
        /// Built only inside this library, like the other metadata types.
        /// </summary>
        internal Module(object spObject) : base(spObject)
        {
        }

        /// <summary>
        /// Gets a value that indicates whether the module is enabled in the Web part page.
        /// </summary>
        public bool Enabled { get; internal set; }
        /// <summary>
        /// Gets the name of the module.
        /// </summary>
        public string Name { get; internal set; }
        /// <summary>
        /// Gets a reference to the parent SPWeb object that contains the module.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal WebMetadata ParentWeb { get; set; }
        /// <summary>
        /// Gets or sets the properties of the module.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal Dictionary<string, object> Properties { get; set; }
        /// <summary>
        /// Gets the URL for the module.
        /// </summary>
        public string Url { get; internal set; }
    }
}
