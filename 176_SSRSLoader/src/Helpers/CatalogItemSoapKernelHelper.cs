/*
 * Holds the item type filters for the SOAP report server catalog. Service version 2010 filters by
 * type name strings, while versions 2005 and 2006 use the generated enum values.
 */
namespace SSRSLoader.Helpers
{
    internal static class CatalogItemSoapKernelHelper
    {
        /// <summary>
        /// Lists the 2010 type names to request. Site is included even though the item factory has
        /// no branch that builds a site.
        /// </summary>
        public static readonly string[] RequiredTypeNames2010 =
        {
            TypeName2010.FOLDER,
            TypeName2010.REPORT,
            TypeName2010.SHARED_DATA_SET,
            TypeName2010.DATA_SOURCE,
            TypeName2010.SITE
        };

        /// <summary>
        /// The 2005 set has no Site entry and no shared data set entry.
        /// </summary>
        public static readonly SoapSvc2005.ItemTypeEnum[] RequiredTypes2005 =
        {
            SoapSvc2005.ItemTypeEnum.Folder,
            SoapSvc2005.ItemTypeEnum.DataSource,
            SoapSvc2005.ItemTypeEnum.Report
        };

        public static readonly SoapSvc2006.ItemTypeEnum[] RequiredTypes2006 =
        {
            SoapSvc2006.ItemTypeEnum.Folder,
            SoapSvc2006.ItemTypeEnum.DataSource,
            SoapSvc2006.ItemTypeEnum.Report,
            SoapSvc2006.ItemTypeEnum.Site
        };

        public static class TypeName2010
        {
            public const string DATA_SOURCE = "DataSource";
            public const string FOLDER = "Folder";
            public const string REPORT = "Report";
            /// <summary>
            /// The shared data set constant uses the name DataSet, so its constant name and its
            /// string value differ.
            /// </summary>
            public const string SHARED_DATA_SET = "DataSet";
            public const string SITE = "Site";
        }
    }
}
