using System.Collections.Generic;
using SelsaRen.Discover.UI.Properties;

namespace SelsaRen.Discover.UI.Classes
{
    /// <summary>
    /// Settings passed to the report exporter: the header text, what to include, and the XML
    /// element names.
    /// </summary>
    public class ExporterOptions
    {
        /// <summary>
        /// Legal notice
        /// </summary>
        public string Legal { get; set; }

        /// <summary>
        /// Author who generated the report
        /// </summary>
        public string Author { get; set; }

        /// <summary>
        /// Date of export file
        /// </summary>
        public string Date { get; set; }

        /// <summary>
        /// True if to export headers in output file
        /// </summary>
        public bool ExportHeaders { get; set; }

        /// <summary>
        /// True if to export details in output file
        /// </summary>
        public bool ExportDetails { get; set; }

        public bool ExportSelectedOnly { get; set; }

        /// <summary>
        /// XML file header. This will be rot element name
        /// </summary>
        public string XmlHeader { get; set; }
        /// <summary>
        /// A public field rather than a property, created empty for every instance.
        /// </summary>
        public IList<string> Servers = new List<string>();

        /// <summary>
        /// This will be collection name element
        /// </summary>
        public string XmlCollectionRootName { get; set; }

        /// <summary>
        /// Each collection element name, that is representing items from results list
        /// </summary>
        public string XmlCollectionItemName { get; set; }       

        /// <summary>
        /// Export defaults: placeholder author and company text, headers on, today's date as
        /// M/dd/yyyy, and the elements Report, Items and Item.
        /// </summary>
        public static ExporterOptions Default()
        {
            return new ExporterOptions()
            {
                Author = Resources.InsertAuthorName,
                Legal =  Resources.InsertCompanyName,
                ExportHeaders = true,
                Date =  System.DateTime.Now.ToString("M/dd/yyyy"),
                XmlHeader = "Report",
                XmlCollectionRootName = "Items",
                XmlCollectionItemName = "Item"
            };
        }
    }
}
