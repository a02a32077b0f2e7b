using SelsaRen.Common.SharePointLoader.Code;
using Microsoft.SharePoint;
using System;
using System.Diagnostics.CodeAnalysis;

namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.Lists
{
    /// <summary>
    /// Represents basic information about a list's Web page for viewing or displaying items in the list.
    /// </summary>
    public class Form : BaseMetadata
    {

        /// <summary>
        /// Reads only the ID. A failed read is swallowed and leaves Guid.Empty.
        /// </summary>
        public Form(object spObject) : base(spObject)
        {
            SPForm form = spObject as SPForm;
            if (form != null)
            {
                try
                {
                    ID = form.ID;
                }
                catch { }
            }
        }

        /// <summary>Gets the ID of the current SPForm object.</summary>
        /// <returns>A GUID that represents the ID of the current form.</returns>
        [Ignore]
        public Guid ID { get; internal set; }
        /// <summary>
        /// Not serialised and only used internally.
        /// </summary>
        [ExcludeFromCodeCoverage]
        [Ignore]
        internal object ParentList { get; set; }
        /// <summary>Gets the type of the current SPForm object.</summary>
        /// <returns>A string that can contain any of the strings "NewForm", "DispForm", or "EditForm".</returns>
        public PAGETYPE Type { get; internal set; }
    }
}
